using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The machine builder reached from the main menu, driven by the host's commands as a player would.
public class MachineBuilderTests : HostTests
{
	static readonly string[] _codes = { playerParameter._partsCodeMain, playerParameter._partsCodeSub, playerParameter._wepLCodeMain, playerParameter._wepRCodeMain, playerParameter._wepLCodeSub, playerParameter._wepRCodeSub, playerParameter._colorMain, playerParameter._colorSub };

	public MachineBuilderTests()
	{
		playerParameter._partsCodeMain = _codes[0]; playerParameter._partsCodeSub = _codes[1];
		playerParameter._wepLCodeMain = _codes[2]; playerParameter._wepRCodeMain = _codes[3];
		playerParameter._wepLCodeSub = _codes[4]; playerParameter._wepRCodeSub = _codes[5];
		playerParameter._colorMain = _codes[6]; playerParameter._colorSub = _codes[7];
		playerParameter._machineNameMain = "CRITERIA - Type01"; playerParameter._machineNameSub = "CRITERIA - Type02";
		playerParameter._currentGrade = 1;
		playerParameter._wName = string.Empty;
		config._language = 1; config._usingDebug = false; config._keepSecret = false; config._isGameSaving = true;
		commonVariables._partsCollisionError = 0;
		commonVariables._assemHelpShowOnce = false;
		commonVariables._currentSelectedSaveSlot = 0;
		commonVariables._currentSelectPartsName = string.Empty;
		sumbnailLoaderSvld._currentSelectSlot = 0;
		_host.Start(_dir);
		run("wait 8", "click menuManageMain.garageMvDesign", "wait 6");
		Assert.Equal("machineBuilder", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	static machineDesign design { get { return find<machineDesign>("machineDesign"); } }

	[Fact]
	public void StatsPanelsLiveDeltasWeaponStatsAndTheAlertsThatLockTheExits()
	{
		string shown = run("show");
		Assert.Contains("label machineStat0: Shield Endurance: ", shown);
		Assert.Contains("label machineStat1: Data Load: ", shown);
		Assert.True(playerParameter._maxSpeed > 0 && playerParameter._currentWeight > 8000);
		Assert.Equal("", find<UILabel>("_alertLabel").text);
		// a part added in design shows "total ( delta )"
		run("click machineBuilderUI.currentlyMachineDesign", "click sumbnailLoader.loadMachineArmor", "click A02_01/partsSelectBtn.selectParts", "frames 5",
			"ray model/body0/partsConnectGuide", "frames 2", "press Mouse0", "ray model/body0/A02_01/hitCol", "frames 3");
		Assert.True(playerParameter._addCurrentWeight > 0);
		Assert.Contains("[00ccff]", find<UILabel>("machineStat0").text);
		Assert.Contains("MODULES 1 / 80", run("show"));
		// overweight: only the exits out of the builder lock; a collision locks the design exit too
		playerParameter._addCurrentWeight += 100000;
		run("frames 1");
		Assert.Contains("[Data Load exceeds maximum limit]", find<UILabel>("_alertLabel").text);
		Assert.True(find<UIButton>("machineDesign.rebuildcode").isEnabled);
		Assert.Contains("is disabled", run("click machineBuilderUI.moveMainmenu"));
		// the placed armour touches the left leg's first part: each hit collider counts the other
		string a = "model/body0/A02_01/hitCol", b = "model/legL0/T03_01/hitCol";
		run("trigger " + a + " " + b, "trigger " + b + " " + a, "frames 1");
		Assert.Equal(2, commonVariables._partsCollisionError);
		Assert.False(find<UIButton>("machineDesign.rebuildcode").isEnabled);
		playerParameter._addCurrentWeight -= 100000;
		run("trigger " + a + " " + b + " exit", "trigger " + b + " " + a + " exit", "frames 1");
		Assert.True(find<UIButton>("machineDesign.rebuildcode").isEnabled && find<UIButton>("machineBuilderUI.moveMainmenu").isEnabled);
		// the weapon's stats after its build in weapon design
		run("ray none", "click machineDesign.rebuildcode", "wait 4", "click machineBuilderUI.currentlyWeaponDesignL", "wait 3");
		Assert.True(playerParameter._wPow > 0);
		Assert.Contains("label weaponStat0: ", run("show"));
	}

	[Fact]
	public void ModesAndTheMainSubSwitch()
	{
		run("click machineBuilderUI.currentlyMachineDesign");
		Assert.Equal(3, commonVariables._currentPlace);
		Assert.Contains("MODULES 0 / 80", run("show"));
		run("click machineBuilderUI.backMain", "click machineBuilderUI.currentlyWeaponDesignR", "wait 3");
		Assert.Equal(5, commonVariables._currentPlace);
		Assert.True(obj("wepObj").activeInHierarchy && !obj("machineObj").activeInHierarchy && obj("_partsMenuWep").activeInHierarchy && obj("_weaponStatus").activeInHierarchy);
		Assert.Equal(playerParameter._wepRCodeMain, design._buildWepEdit._partsCode);
		Assert.Contains("label _machineName: R-WEAPON", run("show"));
		run("click machineDesign.rebuildcodeWep", "click machineBuilderUI.currentlyBase", "wait 6");	// the loading mark is gone: the rebuilds are done
		Assert.Equal(2, commonVariables._currentPlace);
		Assert.Equal(0, commonVariables._fleezeControl);
		Assert.True(obj("machineObj").activeInHierarchy && obj("_machineStatus").activeInHierarchy);
		run("click machineBuilderUI.switchMainSub", "wait 8");
		Assert.False(commonVariables._asmCurrentBuildingIsMain);
		Assert.Equal(playerParameter._partsCodeSub, design._buildMachine._partsCode);
		Assert.Equal(playerParameter._wepLCodeSub, design._buildWepL._partsCode);
		Assert.True(obj("subIcon").activeInHierarchy && !obj("mainIcon").activeInHierarchy);
		Assert.Contains("label _machineName: CRITERIA - Type02", run("show"));
		Assert.Equal(0, commonVariables._fleezeControl);
	}

	[Fact]
	public void ThePaletteGradeLocksSecretsPickingAndTheHoverDetail()
	{
		run("click machineBuilderUI.currentlyMachineDesign", "click sumbnailLoader.loadMachineHead");
		Assert.Contains("label _unlockLabel: UNLOCK GRADE\\n02", run("show"));
		Assert.Null(GameObject.Find("head09"));
		run("click head04/partsSelectBtn.selectParts", "frames 2");
		Assert.False(machineDesign._headRefresh);
		Assert.DoesNotContain(design._neck.transform.Cast<Transform>(), t => t.name.StartsWith("head04"));
		// at grade 10 with the first secret: every head, head09 too; picking head04 puts it on the neck
		playerParameter._currentGrade = 10;
		SaveData.SetInt("secret01", 1);
		run("click sumbnailLoader.loadMachineHead", "frames 1", "click head04/partsSelectBtn.selectParts", "frames 2");
		Assert.NotNull(GameObject.Find("head09"));
		Assert.Contains(design._neck.transform.Cast<Transform>(), t => t.name.StartsWith("head04"));
		// the hover detail: name and stat lines
		run("click sumbnailLoader.loadMachineArmor", "hover A02_01/partsSelectBtn.OnMouseAct", "frames 2");
		string shown = run("show");
		Assert.Contains("label _detailName: A02_01", shown);
		Assert.Contains("Shield: [00ccff]+ ", shown);
		run("hover A02_01/partsSelectBtn.OutMouseAct", "frames 1");
		Assert.False(obj("_detailRoot").activeInHierarchy);
		// a preset asks first, then loads
		run("click sumbnailLoader.loadMachinePreset", "click preset002/partsSelectBtn.selectParts", "frames 2");
		Assert.Equal(1f, find<TweenAlpha>("_presetConfirmTw").tweenFactor);
		run("click machineDesign.designPresetSwitch", "wait 4");
		Assert.Equal(presets.presetN[1, 4], design._buildMachine._partsCode);
		Assert.Equal(presets.presetN[1, 0], playerParameter._machineNameMain);
		Assert.Equal(presets.presetN[1, 5], playerParameter._colorMain);
	}

	[Fact]
	public void PlaceRotatePickUpDeleteCopyPasteConfigureCommitClear()
	{
		run("click machineBuilderUI.currentlyMachineDesign", "click sumbnailLoader.loadMachineArmor", "click A02_01/partsSelectBtn.selectParts", "frames 5",
			"ray model/body0/partsConnectGuide", "frames 2", "press D", "hold LeftShift", "press D", "release LeftShift", "press Mouse0", "ray model/body0/A02_01/hitCol", "frames 3");
		Assert.Contains("label _partsAngleViewerLabel: 60°", run("show"));
		// pick it up, copy it, drop it (Delete), paste the copy on the next connector
		run("press Mouse0", "frames 3", "press C", "press Delete", "frames 2", "press V", "frames 5", "ray model/body1/partsConnectGuide", "frames 2", "press Mouse0", "ray none", "frames 3");
		Assert.Null(GameObject.Find("model/body0/A02_01"));
		Assert.NotNull(GameObject.Find("model/body1/A02_01"));
		// a joint's configuration: right click opens it, the speed steps up
		run("ray M04_01/hitCol", "press Mouse1", "frames 1");
		Assert.True(obj("_partsConfigWindow").activeInHierarchy);
		string before = find<UILabel>("_pcSpd").text;
		run("click machineDesign.pcColumn04Right", "ray none");
		Assert.Equal(int.Parse(before) + 1, int.Parse(find<UILabel>("_pcSpd").text));
		// commit: the code (body slot 29 holds the part) goes to playerParameter and the machine is rebuilt from it
		run("click machineDesign.rebuildcode", "wait 4");
		string[] slots = playerParameter._partsCodeMain.Substring(0, playerParameter._partsCodeMain.Length - 4).Split("EDAL");
		Assert.Equal("", slots[28]);
		Assert.Equal("A0000201MVPR", slots[29]);
		Assert.Equal(playerParameter._partsCodeMain, design._buildMachine._partsCode);
		Assert.Equal(2, commonVariables._currentPlace);
		Assert.Contains(playerParameter._partsCodeMain, run("log"));
		// clear the design
		run("click machineBuilderUI.currentlyMachineDesign", "click machineDesign.designInitializeSwitch", "wait 3");
		Assert.Equal(string.Concat(Enumerable.Repeat("EDAL", 38)), design._buildMachine._partsCode);
		buildMachine bm = design._buildMachine;
		Assert.All(new[] { bm._leftLegConnector, bm._rightLegConnector, bm._leftArmConnector, bm._rightArmConnector, bm._bodyConnector }.SelectMany(c => c), c => Assert.Null(c.GetComponentInChildren<partsData>()));
	}

	[Fact]
	public void RenameTheMachine()
	{
		run("click machineBuilderUI.showRenameBox", "type machineBuilderUI._machineNameInputSc Falcon", "click machineBuilderUI.submitNewName");
		Assert.Equal("Falcon", playerParameter._machineNameMain);
		Assert.Contains("label _machineName: Falcon", run("show"));
		Assert.False(obj("_machineNameInput").activeInHierarchy);
	}

	[Fact]
	public void SaveAndLoadMachineAndWeaponSlots()
	{
		run("click sumbnailLoaderSvld.openSvld", "wait 2");
		Assert.Contains("label _dataName: Slot 1: no data", run("show"));
		run("click 1/svldSumbBtn.svSumbDown", "click machineDesign.saveCurrently", "click machineDesign.svCurrentlyPre", "wait 5");
		Assert.Equal(playerParameter._partsCodeMain, SaveData.GetString("slot_1_machine", null));
		Assert.Equal("CRITERIA - Type01", SaveData.GetString("slot_1_name", null));
		Assert.True(File.Exists(Path.Combine(_dir, "save", "slot1.png")));
		Assert.Contains("label _dataName: Slot 1: CRITERIA - Type01", run("show"));
		// the second page starts at slot 51
		run("click sumbnailLoaderSvld.openSvldSlot2", "click sumbnailLoaderSvld.openSvld", "wait 2");
		Assert.Contains("label _dataName: Slot 51: no data", run("show"));
		// a weapon: named, then saved
		run("click machineBuilderUI.currentlyWeaponDesignL", "wait 3", "click sumbnailLoaderSvld.openSvldSlot1", "click sumbnailLoaderSvld.openSvld", "wait 2",
			"click 1/svldSumbBtn.svSumbDown", "click machineDesign.saveCurrently", "click machineDesign.svCurrentlyPre");
		Assert.Equal("new weapon", find<UIInput>("_wepNameInput").value);
		run("type machineBuilderUI._wepNameInputSc Lance", "click machineBuilderUI.submitNewNameWep", "wait 8");
		Assert.Equal("[L]Lance", SaveData.GetString("wepSlot_1_name", null));
		Assert.Equal(playerParameter._wepLCodeMain, SaveData.GetString("wepSlot_1_code", null));
		Assert.True(File.Exists(Path.Combine(_dir, "save", "wepSlot1.png")));
		Assert.Contains("label _dataName: 1: [L]Lance (" + SaveData.GetString("wepSlot_1_weight", null) + ")", run("show"));
		// load the machine slot back after a change
		run("click machineDesign.rebuildcodeWep", "click machineBuilderUI.currentlyBase", "wait 6");
		playerParameter._machineNameMain = "other";
		run("click sumbnailLoaderSvld.openSvld", "wait 2", "click 1/svldSumbBtn.svSumbDown", "click machineDesign.loadCurrently", "click machineDesign.svCurrentlyPre", "wait 5");
		Assert.Equal("CRITERIA - Type01", playerParameter._machineNameMain);
		Assert.Equal(playerParameter._partsCodeMain, SaveData.GetString("lpd_code_main", null));
	}

	[Fact]
	public void PaintFiveSlotsWithTheSliders()
	{
		run("click machineBuilderUI.showPaint", "click colorSelect.initPaint", "click colorSelect.paintSub", "type sliderR/UISlider.value 0.5", "type sliderB/UISlider.value 0.07", "wait 2");
		Assert.False(find<UIButton>("colorSelect.paintSub").isEnabled);
		Assert.Contains("label _selectColorTitle: SUB COLOR", run("show"));
		string code = design._buildData._colorCode;
		Assert.Equal("050" + _codes[6].Substring(12, 3) + "007", code.Substring(9, 9));
		Assert.Equal(0.5f, obj("bodyMesh").GetComponent<MeshRenderer>().materials[1].color.r, 3);
		run("click colorSelect.saveColor", "click machineBuilderUI.exitPaint");
		Assert.Equal(code, playerParameter._colorMain);
		Assert.False(commonVariables._alwaysRepaintMode);
	}

	[Fact]
	public void PosesPhotoModeCameraHelpAndTheTutorial()
	{
		run("click machineBuilderUI.setPose05", "wait 1", "click machineBuilderUI.savePose");
		Assert.EndsWith("0105", playerParameter._partsCodeMain);
		Assert.Equal(playerParameter._partsCodeMain, design._buildMachine._partsCode);
		// photo mode: Tab hides the UI, N opens the camera settings
		run("press Tab", "press N", "click machineBuilderUI.camSettingBgCol", "click machineBuilderUI.camSettingDofMode");
		Assert.False(obj("vanishUI").activeInHierarchy);
		string shown = run("show");
		Assert.Contains("label _camSettingBgLabel: Dark", shown);
		Assert.Contains("label _camSettingDofModeLabel: Low", shown);
		Assert.DoesNotContain("error", run("press B", "click machineBuilderUI.animationCheckAtk", "ray animMarker2", "ray animMarker3"));	// B: the animation panel
		run("press Tab", "click machineBuilderUI.showHelpBox01");
		Assert.True(obj("_helpBox").activeInHierarchy && find<UILabel>("_helpLabel").text.Length > 0);
		// the tutorial prompt on the first visit, with its saved flag
		Assert.Equal(1, SaveData.GetInt("SBT", 0));
		Assert.True(obj("_confirmHelp0").activeInHierarchy);
		run("click buildTutorial.confirmShowHelp", "click buildTutorial.btn02");
		Assert.True(obj("_tutorialRoot").activeInHierarchy);
		Assert.NotEqual("", find<UILabel>("_titleLabel").text);
		Assert.Equal("noImage", find<UITexture>("_movPlace").mainTexture.name);
	}

	[Fact]
	public void TestPlaySettingsThenTheRace()
	{
		run("click testplayUI.courseRight", "click testplayUI.cpuNumRight", "click testplayUI.cpuNumRight", "click testplayUI.cpuLevelRight", "click testplayUI.fixedRankRight");
		string shown = run("show");
		Assert.Contains("label _value01: " + singleData._courseData[2, 0], shown);
		Assert.Contains("label _value02: 2", shown);
		Assert.Contains("label _value03: 22", shown);
		run("click testplayUI.playStart");
		Assert.Equal(0, commonVariables._raceMode);
		Assert.Equal(1, commonVariables._currentPlace);
		Assert.Equal(3, commonVariables._currentRacingPlayerNumbers);
		Assert.Equal(22, commonVariables._cpuLevel[0]);
		Assert.Equal(1, commonVariables._lockRank);
		Assert.Equal("raceC02", commonVariables._loadSceneName);
		Assert.Contains("scenes: loading", run("scene"));
	}

	[Fact]
	public void AnAssistPartFittedOnKey2FiresOnThatKeyInTheTestRace()
	{
		run("click machineBuilderUI.currentlyMachineDesign", "click sumbnailLoader.loadMachineAssist", "click I01_01/partsSelectBtn.selectParts", "frames 5",
			"ray model/body0/partsConnectGuide", "frames 2", "press Mouse0", "ray model/body0/I01_01/hitCol", "frames 3", "press Mouse1", "frames 2",
			"click machineDesign.pcaRight", "ray none", "click machineDesign.rebuildcode", "wait 4");
		Assert.Contains("I0000101key2", playerParameter._partsCodeMain);
		Assert.DoesNotContain("[Error]", run("log"));
		run("click testplayUI.playStart", "wait 20");
		for (int i = 0; i < 20 && commonVariables._astReloading[1] < 100; i++) run("wait 1");
		run("press Alpha2", "frames 2");
		Assert.Contains("[ A2 ] CANNON I01_01 0/1", run("show"));
		Assert.Contains(EngineHost.AllObjects(), g => g.name == "ast_cannon(Clone)");
	}

	[Fact]
	public void LeavingForTheMainMenuSavesTheLastMachines()
	{
		run("click machineBuilderUI.moveMainmenu", "wait 6");
		Assert.Equal(playerParameter._partsCodeMain, SaveData.GetString("lpd_code_main", null));
		Assert.Equal(playerParameter._machineNameSub, SaveData.GetString("lpd_name_sub", null));
		Assert.Contains("scenes: mainMenu", run("scene"));
	}
}
