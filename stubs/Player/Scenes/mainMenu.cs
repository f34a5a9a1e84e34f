// Scene "mainMenu": the title menu (menuManageMain), settings (settingGroup), single play (singleData), the load window
// (dataloadStandalone with its slot browser sumbnailLoaderSvld) and the machine preview (the rig of Prefabs).
using UnityEngine;

public static partial class Scenes {
	public static void mainMenu() {
		Transform ui = Wiring.Make<UIPanel>("mainMenuPanel").transform;
		buildMachine machine = Prefabs.MachineRig(null);
		machine._buildWepL._wepSys._isMine = machine._buildWepR._wepSys._isMine = true;	// the player's weapons: their weights go to playerParameter

		menuManageMain menu = Wiring.Make<menuManageMain>("menuManageMain", ui);
		menu._titleMenuCursors = Wiring.Objs("_titleMenuCursors", 7, menu.transform, false);
		menu._garageMenuCursors = Wiring.Objs("_garageMenuCursors", 4, menu.transform, false);
		menu._settingMenuCursors = Wiring.Objs("_settingMenuCursors", 4, menu.transform, false);
		menu._descriptionBoxes = Wiring.Objs("_descriptionBoxes", 7, menu.transform, false);
		menu._descriptionLabels = new UILabel[7];
		for (int i = 0; i < 7; i++) menu._descriptionLabels[i] = Wiring.Make<UILabel>("_descriptionLabels" + i, menu._descriptionBoxes[i].transform);
		// the grade-up / unlock notices: panels in the widget that fades in for 4 s
		menu._lvWidgetTw = Wiring.Make<TweenAlpha>("_lvWidgetTw", menu.transform);
		foreach (string n in new[] { "_lvLvuObj", "_lvEarnGP", "_lvExrace", "_lvSecret01Obj", "_lvSecret02Obj" })
			typeof(menuManageMain).GetField(n).SetValue(menu, Wiring.Make<UIPanel>(n, menu._lvWidgetTw.transform, false).gameObject);
		menu._trialMes = Wiring.Obj("_trialMes", menu.transform, false);
		menu._loadingObj = Wiring.Obj("_loadingObj", menu.transform, false);
		// the first-run offer of assist control: its three pages
		menu._usingAIcontrolPanel = Wiring.Make<TweenAlpha>("_usingAIcontrolPanel", menu.transform);
		menu._usingAIcontrolSSA = Wiring.Make<UIPanel>("_usingAIcontrolSSA", menu._usingAIcontrolPanel.transform).gameObject;
		menu._usingAIcontrolAFA = Wiring.Make<UIPanel>("_usingAIcontrolAFA", menu._usingAIcontrolPanel.transform, false).gameObject;
		menu._usingAIcontrolAnno = Wiring.Make<UIPanel>("_usingAIcontrolAnno", menu._usingAIcontrolPanel.transform, false).gameObject;
		Wiring.Buttons(menu);
		menu._grandprixBtn = Wiring.Button(menu, "loadSingleRaceGp");
		menu._buildMachine = machine;
		menu._buildLwep = machine._buildWepL;
		menu._buildRwep = machine._buildWepR;
		menu._buildData = machine.GetComponent<machineBuildingData>();
		menu._status = machine._status;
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

		dataloadStandalone load = LoadWindow(ui, machine);

		// the load window's slot browser (a place-0 scene: it lists the saved slots up to the first empty one)
		sumbnailLoaderSvld slots = Wiring.Make<sumbnailLoaderSvld>("sumbnailLoaderSvld", load.transform);
		slots._scrollview = Wiring.Make<UIPanel>("slotScrollView", slots.transform).gameObject;
		slots._svScrollView = Wiring.Get<UIScrollView>(slots._scrollview);
		Wiring.Buttons(slots);
	}

}
