// Scene "mainMenu": the title menu (menuManageMain), settings (settingGroup), single play (singleData), the load window
// (dataloadStandalone) and the machine preview.
using UnityEngine;

public static partial class Scenes {
	public static void mainMenu() {
		Transform ui = Wiring.Make<UIPanel>("mainMenuPanel").transform;
		Preview preview = new Preview(Wiring.Obj("machinePreview").transform);

		menuManageMain menu = Wiring.Make<menuManageMain>("menuManageMain", ui);
		menu._titleMenuCursors = Wiring.Objs("_titleMenuCursors", 7, menu.transform, false);
		menu._garageMenuCursors = Wiring.Objs("_garageMenuCursors", 4, menu.transform, false);
		menu._settingMenuCursors = Wiring.Objs("_settingMenuCursors", 4, menu.transform, false);
		menu._descriptionBoxes = Wiring.Objs("_descriptionBoxes", 7, menu.transform, false);
		menu._descriptionLabels = new UILabel[7];
		for (int i = 0; i < 7; i++) menu._descriptionLabels[i] = Wiring.Make<UILabel>("_descriptionLabels" + i, menu._descriptionBoxes[i].transform);
		foreach (string n in new[] { "_lvLvuObj", "_lvEarnGP", "_lvExrace", "_lvSecret01Obj", "_lvSecret02Obj", "_trialMes", "_loadingObj" })
			typeof(menuManageMain).GetField(n).SetValue(menu, Wiring.Obj(n, menu.transform, false));
		menu._usingAIcontrolPanel = Wiring.Make<TweenAlpha>("_usingAIcontrolPanel", menu.transform);
		menu._usingAIcontrolSSA = Wiring.Obj("_usingAIcontrolSSA", menu._usingAIcontrolPanel.transform);
		menu._usingAIcontrolAFA = Wiring.Obj("_usingAIcontrolAFA", menu._usingAIcontrolPanel.transform, false);
		menu._usingAIcontrolAnno = Wiring.Obj("_usingAIcontrolAnno", menu._usingAIcontrolPanel.transform, false);
		Wiring.Buttons(menu);
		menu._grandprixBtn = Wiring.Button(menu, "loadSingleRaceGp");
		menu._buildMachine = preview.machine;
		menu._buildLwep = preview.wepL;
		menu._buildRwep = preview.wepR;
		menu._buildData = preview.data;
		menu._status = preview.status;
		Wiring.Fill(menu);

		settingGroup settings = Wiring.Make<settingGroup>("settingGroup", ui);
		Wiring.Fill(settings);
		Wiring.Buttons(settings);

		singleData single = Wiring.Make<singleData>("singleData", ui);
		Wiring.Buttons(single);
		single._lvSelectBtns = new UIButton[10];
		for (int i = 0; i < 10; i++) single._lvSelectBtns[i] = Wiring.Button(single, "setCurrentLv" + (i + 1).ToString("d2"));
		single._stageSelectBtns = Wiring.Objs("_stageSelectBtns", 6, single.transform, false);
		single._stageSelectBtnLabels = new UILabel[6];
		single._stageSelectSimpleRecords = new UISprite[6];
		for (int i = 0; i < 6; i++) {
			single._stageSelectBtnLabels[i] = Wiring.Make<UILabel>("_stageSelectBtnLabels" + i, single._stageSelectBtns[i].transform);
			single._stageSelectSimpleRecords[i] = Wiring.Make<UISprite>("_stageSelectSimpleRecords" + i, single._stageSelectBtns[i].transform);
		}
		Wiring.Fill(single);

		dataloadStandalone load = Wiring.Make<dataloadStandalone>("dataloadStandalone", ui);
		load._buildMachine = preview.machine;
		load._buildWepL = preview.wepL;
		load._buildWepR = preview.wepR;
		load._buildData = preview.data;
		Wiring.Fill(load);
		Wiring.Buttons(load);
	}

	// the machine shown on the menus: builder, weapons, colours and status (the full rig comes with the part prefabs)
	public class Preview {
		public buildMachine machine;
		public buildWeapon wepL, wepR;
		public machineBuildingData data;
		public machineStatus status;
		public Preview(Transform parent) {
			machine = Wiring.Make<buildMachine>("machine", parent);
			status = Wiring.Get<machineStatus>(machine.gameObject);
			data = Wiring.Get<machineBuildingData>(machine.gameObject);
			wepL = Wiring.Make<buildWeapon>("wepL", machine.transform);
			wepR = Wiring.Make<buildWeapon>("wepR", machine.transform);
			machine._status = status;
			machine._buildWepL = wepL;
			machine._buildWepR = wepR;
			foreach (buildWeapon w in new[] { wepL, wepR }) { w._wepSys = Wiring.Get<weaponSystem>(w.gameObject); Wiring.Fill(w, 3); }
			Wiring.Fill(machine, 10);
		}
	}
}
