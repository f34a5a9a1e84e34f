// Scene "machineBuilder": the builder (machineDesign, machineBuilderUI), painting (colorSelect, colorChanger, effectsColorChanger), the parts
// palette (sumbnailLoader) and slot browser (sumbnailLoaderSvld), the tutorial (buildTutorial), test play (testplayUI), the orbit camera
// (camController), the machine being built (the rig of Prefabs.MachineRig) and the edit weapon.
using UnityEngine;

public static partial class Scenes {
	public static void machineBuilder() {
		// the stage: orbit camera, the machine, the edit weapon (shown in weapon design), the copy holder
		Transform stage = Wiring.Obj("stage").transform;
		GameObject rotate = Wiring.Obj("camRotate", stage), pivot = Wiring.Obj("camPivot", rotate.transform);
		camController cam = Wiring.Make<camController>("mainCamera", pivot.transform);
		Camera mainCam = Wiring.Get<Camera>(cam.gameObject);
		cam.gameObject.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0f, 0f, -5f);
		cam._rotateObj = rotate;
		cam._camPivot = pivot;
		GameObject machineObj = Wiring.Obj("machineObj");	// a root whose child "Player3" the joints look up at place 2
		buildMachine bm = Prefabs.MachineRig(machineObj.transform);
		bm._isMine = true;
		bm._buildWepL._wepSys._isMine = bm._buildWepR._wepSys._isMine = true;
		machineStatus status = bm._status;
		machineBuildingData data = bm.GetComponent<machineBuildingData>();
		Transform units = bm.transform.Find("allUnits"), model = units.Find("model");
		MeshRenderer paint = Wiring.Make<MeshRenderer>("bodyMesh", units);	// the base model's paint: materials color1..color5
		Material[] mats = new Material[5];
		for (int i = 0; i < 5; i++) mats[i] = new Material { name = "color" + (i + 1) };
		paint.materials = mats;
		Wiring.Get<colorChanger>(paint.gameObject);
		Transform effects = Wiring.Obj("effects", units).transform;
		Wiring.Make<ParticleSystem>("boostParticle", effects).gameObject.AddComponent<effectsColorChanger>()._type = 2;
		GameObject wepObj = Wiring.Obj("wepObj", null, false);
		buildWeapon edit = Prefabs.WeaponRig("wepEdit", wepObj.transform, true);
		edit._isAssemble = true;
		edit._awc._machineStatus = edit._wepSys._machineStatus = status;

		Transform ui = Wiring.Make<UIPanel>("machineBuilderPanel").transform;
		GameObject vanish = Wiring.Obj("vanishUI", ui);
		machineDesign md = Wiring.Make<machineDesign>("machineDesign", ui);
		machineBuilderUI mb = Wiring.Make<machineBuilderUI>("machineBuilderUI", ui);
		colorSelect cs = Wiring.Make<colorSelect>("colorSelect", ui);
		sumbnailLoader sl = Wiring.Make<sumbnailLoader>("sumbnailLoader", ui);
		sumbnailLoaderSvld sls = Wiring.Make<sumbnailLoaderSvld>("sumbnailLoaderSvld", ui);
		buildTutorial bt = Wiring.Make<buildTutorial>("buildTutorial", ui);
		testplayUI tp = Wiring.Make<testplayUI>("testplayUI", ui);
		foreach (Component c in new Component[] { md, mb, cs, sl, sls, bt, tp }) Wiring.Buttons(c, vanish.transform);

		bm._buildUI = edit._buildUI = mb;
		bm._machineDesign = edit._machineDesign = md;

		// machineDesign
		md._buildMachine = bm; md._buildWepL = bm._buildWepL; md._buildWepR = bm._buildWepR; md._buildWepEdit = edit;
		md._buildData = data; md._buildUI = mb; md._neck = bm._neck; md._machineObj = machineObj; md._wepObj = wepObj; md._sumbLoader = sls;
		md._partsMenu = Wiring.Make<TweenPosition>("_partsMenu", vanish.transform);
		md._partsMenu.from = md._partsMenu.transform.localPosition = new Vector3(-400f, 0f, 0f);	// closed at the left: parts can be picked up
		md._partsConfigWindow = Panel("_partsConfigWindow", vanish.transform, md, "_pcStartVal", "_pcEndVal", "_pcCondition", "_pcSpd");
		md._pcStartAndEndObj = Wiring.Objs("_pcStartAndEndObj", 2, md._partsConfigWindow.transform);
		md._partsConfigWindow2 = Panel("_partsConfigWindow2", vanish.transform, md, "_pc2TrailVal");
		md._partsConfigWindowAst = Panel("_partsConfigWindowAst", vanish.transform, md, "_pcwaVal");
		md._partsAngleViewer = Panel("_partsAngleViewer", vanish.transform, md, "_partsAngleViewerLabel");
		md._detailRoot = Panel("_detailRoot", vanish.transform, md, "_detailName", "_detailMainText");
		md._noImageText = Wiring.Obj("_noImageText", md._detailRoot.transform, false);
		md._detailCamera = Wiring.Make<Camera>("_detailCamera", stage).gameObject;
		md._detailObjPivot = Wiring.Obj("_detailObjPivot", stage);
		md._svConfirmTw = Wiring.Make<TweenAlpha>("_svConfirmTw", vanish.transform);
		md._svComfirmLabel = Wiring.Make<UILabel>("_svComfirmLabel", md._svConfirmTw.transform);
		md._presetConfirmTw = Wiring.Make<TweenAlpha>("_presetConfirmTw", vanish.transform);
		md._capParent = Wiring.Obj("_capParent", stage);
		md._vanishUI = vanish;
		md._mask = (1 << 22) | (1 << 23) | (1 << 24);
		md._outlineMat = new Material { name = "outline" };
		Wiring.Fill(md);

		// machineBuilderUI
		mb._machineDesign = md; mb._status = status; mb._bData = data; mb._vanishUI = vanish; mb._mainCam = mainCam;
		mb._myAnim = Wiring.Get<Animator>(model.gameObject);
		mb._alertList = new bool[14];	// the 14 alerts Update indexes (the scene's value; the initialiser says 9)
		mb._machineStatus = Wiring.Obj("_machineStatus", vanish.transform);
		mb._weaponStatus = Wiring.Obj("_weaponStatus", vanish.transform, false);
		for (int i = 0; i < 21; i++) {
			mb._machineStatusLabels[i] = Wiring.Make<UILabel>("machineStat" + i, mb._machineStatus.transform);
			mb._machineStatusBars[i] = Wiring.Make<UISprite>("machineBar" + i, mb._machineStatus.transform);
			mb._weaponStatusLabels[i] = Wiring.Make<UILabel>("weaponStat" + i, mb._weaponStatus.transform);
			mb._weaponStatusBars[i] = Wiring.Make<UISprite>("weaponBar" + i, mb._weaponStatus.transform);
		}
		mb._partsMenuMachine = Wiring.Obj("_partsMenuMachine", vanish.transform);
		mb._partsMenuWep = Wiring.Obj("_partsMenuWep", vanish.transform, false);
		mb._mainSubIcons = new[] { Wiring.Obj("mainIcon", vanish.transform), Wiring.Obj("subIcon", vanish.transform, false) };
		mb._machineNameInput = Panel("_machineNameInput", vanish.transform, mb, "_machineNameInputLabel");
		mb._machineNameInputSc = Wiring.Get<UIInput>(mb._machineNameInput);
		mb._machineNameInputSc.label = mb._machineNameInputLabel;
		mb._wepNameInput = Panel("_wepNameInput", vanish.transform, mb, "_wepNameInputLabel");
		mb._wepNameInputSc = Wiring.Get<UIInput>(mb._wepNameInput);
		mb._wepNameInputSc.label = mb._wepNameInputLabel;
		mb._helpBox = Panel("_helpBox", vanish.transform, mb, "_helpLabel");
		mb._helpPanel = Wiring.Obj("_helpPanel", vanish.transform, false);
		mb._loadingObj = Wiring.Obj("_loadingObj", ui, false);
		mb._currentConditionObj = Panel("_currentConditionObj", ui, mb);
		mb._currentAnimEnabledMarker = Wiring.Objs("animMarker", 6, mb._currentConditionObj.transform, false);
		foreach (string m in new[] { "animationCheckNone", "animationCheckBst", "animationCheckReload", "animationCheckAtk", "animationCheckKamae", "animationCheckOr", "animationCheckBrk" })
			Btn(vanish, mb, m).transform.SetParent(mb._currentConditionObj.transform, false);
		mb._cameraSettingPanel = Panel("_cameraSettingPanel", ui, mb, "_camSettingBgLabel", "_camSettingDofModeLabel", "_camSettingDofDistLabel", "_camSettingLightLabel");
		foreach (string m in new[] { "camSettingBgCol", "camSettingDofMode", "camSettingDofDist", "camSettingLightPos", "camSettingClose" })	// its buttons: shown with it in photo mode
			Btn(vanish, mb, m).transform.SetParent(mb._cameraSettingPanel.transform, false);
		mb._dbgPartsCode = Wiring.Obj("_dbgPartsCode", ui, false);
		mb._daizaMat = new Material { name = "daiza" };
		mb._daizaMat2 = new Material { name = "daiza2" };
		mb._mDesignExitBtn = Btn(vanish, md, "rebuildcode");
		mb._wDesignExitBtn = Btn(vanish, md, "rebuildcodeWep");
		mb._alertLockBtns = new[] { Btn(vanish, mb, "moveMainmenu"), Btn(vanish, mb, "switchMainSub"), Btn(vanish, tp, "playStart"), Btn(vanish, md, "saveCurrently") };
		mb._dof = Wiring.Get<UnityStandardAssets.CinematicEffects.DepthOfField>(cam.gameObject);
		mb._mainLight = Wiring.Make<Light>("_mainLight", stage);
		mb._exploder = Wiring.Get<MeshExploder>(model.gameObject);
		Wiring.Fill(mb);

		// painting
		cs._buildData = data;
		cs._paintBtns = new[] { Btn(vanish, cs, "paintMain"), Btn(vanish, cs, "paintSub"), Btn(vanish, cs, "paintJoint"), Btn(vanish, cs, "paintAccent"), Btn(vanish, cs, "paintLight") };
		cs._rgbSlider = new[] { Wiring.Make<UISlider>("sliderR", vanish.transform), Wiring.Make<UISlider>("sliderG", vanish.transform), Wiring.Make<UISlider>("sliderB", vanish.transform) };
		Wiring.Fill(cs);

		// the parts palette and the slot browser
		sl._scrollview = Wiring.Make<UIPanel>("partsScrollView", vanish.transform).gameObject;
		sls._scrollview = Wiring.Make<UIPanel>("slotScrollView", vanish.transform).gameObject;
		sls._svScrollView = Wiring.Get<UIScrollView>(sls._scrollview);

		// the tutorial
		bt._tutorialRoot = Panel("_tutorialRoot", vanish.transform, bt, "_titleLabel", "_detailLabel");
		bt._movRoot = Wiring.Obj("_movRoot", bt._tutorialRoot.transform);
		bt._movPlace = Wiring.Make<UITexture>("_movPlace", bt._movRoot.transform);
		bt._statusDetailTexts = Wiring.Objs("_statusDetailTexts", 4, bt._tutorialRoot.transform, false);
		bt._confirmHelp = Wiring.Objs("_confirmHelp", 2, vanish.transform, false);
		bt._movTex = new MovieTexture[16];	// no movies here: each page shows the no-image texture
		bt._noImgTexture = new Texture2D(1, 1) { name = "noImage" };
		Wiring.Fill(bt);

		// test play settings
		Wiring.Fill(tp);
		tp._value01.text = singleData._courseData[1, 0];
		tp._value02.text = tp._value05.text = "none";
		tp._value03.text = "20";
	}

	// the button Wiring.Buttons made for c's method under the UI root
	static UIButton Btn(GameObject vanish, Component c, string method) { return Wiring.Button(c, method, vanish.transform); }

	// a panel (inactive) with labels that are also c's fields of those names
	static GameObject Panel(string name, Transform parent, Component c, params string[] labels) {
		GameObject go = Wiring.Obj(name, parent, false);
		Put(c, go.transform, true, labels);
		return go;
	}
}
