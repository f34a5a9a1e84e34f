// Scene "showroom": the online pre-race room (showroomSc with its PhotonView): six racer names, the countdown, the skip button and the
// shown racer's main [0] and sub [1] machines, each a machine rig (built when showroomSc asks) whose model poses through myAnimControl.
using UnityEngine;

public static partial class Scenes {
	public static void showroom() {
		Transform ui = Wiring.Make<UIPanel>("showroomPanel").transform;
		showroomSc sr = Wiring.Make<showroomSc>("showroomSc", ui);
		sr._photonview = Wiring.Get<PhotonView>(sr.gameObject);
		Wiring.Buttons(sr);
		sr._skipBtn = Wiring.Button(sr, "sendSkipRequest");
		sr._playerName = new UILabel[6];
		for (int i = 0; i < 6; i++) sr._playerName[i] = Wiring.Make<UILabel>("_playerName" + i, sr.transform);
		sr._baseObj = Wiring.Obj("_baseObj", null, false);
		sr._buildMachine = new buildMachine[2];
		sr._buildLwep = new buildWeapon[2];
		sr._buildRwep = new buildWeapon[2];
		sr._buildData = new machineBuildingData[2];
		sr._machineStatus = new machineStatus[2];
		sr._myAnimControl = new myAnimControl[2];
		for (int k = 0; k < 2; k++) {
			buildMachine bm = Prefabs.MachineRig(sr._baseObj.transform);
			bm.name = k == 0 ? "main" : "sub";
			bm._autoBuildLock = bm._buildWepL._autoBuildLock = bm._buildWepR._autoBuildLock = true;	// built only when showroomSc asks
			sr._buildMachine[k] = bm;
			sr._buildLwep[k] = bm._buildWepL;
			sr._buildRwep[k] = bm._buildWepR;
			sr._buildData[k] = bm.GetComponent<machineBuildingData>();
			sr._machineStatus[k] = bm._status;
			Transform model = bm.transform.Find("allUnits/model");
			myAnimControl anim = sr._myAnimControl[k] = Wiring.Get<myAnimControl>(model.gameObject);
			anim._forcePoseMode = true;
			anim.myAnim = Wiring.Get<Animator>(model.gameObject);
			anim._playerModelInner = model.gameObject;
			anim._machineStatus = bm._status;
			anim._photonview = Wiring.Get<PhotonView>(bm.gameObject);
			anim._sound = Wiring.Get<battleSoundsController>(bm.gameObject);
			Wiring.Fill(anim._sound);
			Wiring.Fill(anim);
		}
		Wiring.Fill(sr);
	}
}
