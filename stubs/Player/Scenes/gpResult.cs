// Scene "gpResult": the grand prix podium (gpResultSystem): the top three machines rebuilt from the race's building data,
// their names, the prize and record, and the button back to the menu.
using UnityEngine;

public static partial class Scenes {
	public static void gpResult() {
		gpResultSystem gp = Wiring.Make<gpResultSystem>("gpResultSystem");
		gp._photonview = Wiring.Get<PhotonView>(gp.gameObject);
		gp._resultObj = Wiring.Obj("_resultObj", gp.transform, false);
		gp._Players = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			buildMachine bm = Prefabs.MachineRig(gp._resultObj.transform);
			GameObject m = bm.gameObject;
			m.transform.position = Podium(i);
			machineInitialize mi = Wiring.Get<machineInitialize>(m);
			mi._gpInit = true;
			mi._machineStatus = bm._status;
			mi._buildMachine = bm;
			mi._buildWepL = bm._buildWepL;
			mi._buildWepR = bm._buildWepR;
			mi._buildData = Wiring.Get<machineBuildingData>(m);
			mi._autoCruise = bm._autoCruise;
			Wiring.Get<Rigidbody>(m).isKinematic = true;
			bm._buildWepL._wepSys._sound = bm._buildWepR._wepSys._sound = Wiring.Get<battleSoundsController>(m);	// as the racing machine's weapons
			Wiring.Fill(bm._buildWepL._wepSys._sound);
			gp._Players[i] = m;
		}
		Transform ui = Wiring.Make<UIPanel>("gpResultPanel").transform;
		gp._connectingSysObj = Wiring.Obj("_connectingSysObj", ui);
		gp._mainCam = Wiring.Make<Camera>("_mainCam", ui, false).gameObject;
		gp._resultUI = Wiring.Obj("_resultUI", ui, false);
		Transform r = gp._resultUI.transform;
		gp._nameLabel = new UILabel[3];
		for (int i = 0; i < 3; i++) gp._nameLabel[i] = Wiring.Make<UILabel>("_nameLabel" + i, r);
		gp._myResultLabel = Wiring.Make<UILabel>("_myResultLabel", r);
		gp._myRankLabel = Wiring.Make<UILabel>("_myRankLabel", r);
		gp._nextBtn = Wiring.Make<UIButton>("gpResultSystem.endRace", r).gameObject;
		gp._againBtn = Wiring.Obj("_againBtn", r);
		gp._nextLoadingText = Wiring.Obj("_nextLoadingText", r, false);
	}
}
