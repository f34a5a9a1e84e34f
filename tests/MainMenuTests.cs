using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The main menu (and its additive key assignment) from the start, one test per job, driven by the host's commands.
public class MainMenuTests : HostTests, IDisposable
{
	public void Dispose() { PhotonNetwork.ResetServer(); }	// the lobby's connection is not left to the next test
	static string achievements(string dir) { string f = Path.Combine(dir, "steam", "achievements.txt"); return File.Exists(f) ? File.ReadAllText(f) : ""; }

	// a run on the data folder (with this saved data), up to the main menu; the statics the menu reads set after Start
	string start(string saveJson = null, int language = 1)
	{
		if (saveJson != null) File.WriteAllText(Path.Combine(_dir, "savedata.json"), saveJson);
		PhotonNetwork.ResetServer();
		_host.Start(_dir);
		config._language = language; config._trialMode = false; config._isGameSaving = true; config._usingDebug = false; config._keepSecret = false;
		return run("wait 2");
	}

	[Fact]
	public void NavigationHoverTextsPanelsBuilderLobbyKeyAssignAndQuit()
	{
		start(null, 4);
		Assert.Contains("label _descriptionLabels2: 브레이크아츠에서 가장 빠른 아티스트를 가리는 모드입니다.", run("hover menuManageMain.titleBtn03over", "show"));
		Assert.DoesNotContain("_descriptionLabels2", run("hover menuManageMain.titleBtn03out", "show"));
		string s = run("click menuManageMain.loadSingleRaceUr", "show");
		Assert.Contains("tween _singlePlayTw 1", s);
		Assert.Contains("label _singleTitleLabel: QUICK RACE MODE", s);
		Assert.Contains("is disabled", run("click menuManageMain.loadSingleRaceGp"));	// grade 1: no grand prix yet
		Assert.DoesNotContain("tween _titleTweenAlpha", run("click menuManageMain.closeSingleMenu", "show"));
		Assert.Contains("scenes: mainMenu, keyAssign", run("click menuManageMain.showKeyAssign", "frames 1", "scene"));
		Assert.Contains("scenes: loading", run("click menuManageMain.garageMvDesign", "scene"));
		Assert.Contains("(active: machineBuilder)", run("wait 3", "scene"));
		start();
		run("click menuManageMain.onlineMultiPlay", "wait 3");
		Assert.Equal("omLobby", SceneManager.GetActiveScene().name);
		start();
		Assert.Contains("application quit", run("click menuManageMain.endGame"));
	}

	[Fact]
	public void ProfileGradeUpUnlockNoticesAndClassAchievements()
	{
		string s = start("{\"pLv\":\"3\",\"pMoney\":\"130000\"}") + run("show");
		Assert.Contains("tween _lvWidgetTw 1", s);
		Assert.Contains("panel _lvLvuObj", s);
		s = run("wait 4", "show");
		Assert.DoesNotContain("tween _lvWidgetTw", s);
		Assert.Contains("label _playerInfomationLabel: [ARTIST GRADE] 04-Painter   [CAPITAL] $130000 ( 4% )", s);
		Assert.Contains("ACHIEVEMENT_04", achievements(_dir));
		// every class cleared first: achievements 15-18, then one notice per start
		SaveData.SetInt("pLv", 2); SaveData.SetInt("pMoney", 0);
		for (int i = 1; i <= 10; i++) for (int j = 0; j <= 4; j++) SaveData.SetInt(j == 0 ? "gp_" + i + "_1" : "ur_" + i + "_" + j, 1);
		Assert.Contains("panel _lvEarnGP", start() + run("show"));
		Assert.Equal(new[] { "ACHIEVEMENT_15", "ACHIEVEMENT_16", "ACHIEVEMENT_17", "ACHIEVEMENT_18" }, achievements(_dir).Split('\n').Where(a => a.Length > 0).Skip(1));
		Assert.Contains("panel _lvSecret01Obj", start() + run("show"));
		Assert.Contains("panel _lvExrace", start() + run("show"));
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "RGP", "secret01", "exrace" }.Select(k => SaveData.GetInt(k, 0)));
		Assert.DoesNotContain("panel _lv", start() + run("show"));
	}

	[Fact]
	public void FirstRunAssistControlOffer()
	{
		string s = start() + run("show");
		Assert.Contains("tween _usingAIcontrolPanel 1", s);
		Assert.Contains("panel _usingAIcontrolSSA", s);
		playerParameter._partsCodeSub = playerParameter._partsCodeMain; playerParameter._wepRCodeMain = playerParameter._wepRCodeSub; playerParameter._wepLCodeSub = playerParameter._wepLCodeMain;
		s = run("click menuManageMain.uacSSAenable", "click menuManageMain.uacSSAclose", "show");
		Assert.Equal(presets.firstMachinePlus[1, 4], playerParameter._partsCodeSub);
		Assert.Contains("panel _usingAIcontrolAFA", s);
		Assert.Contains("panel _usingAIcontrolAnno", run("click menuManageMain.uacAFAenable", "click menuManageMain.uacAFAclose", "show"));
		Assert.Equal(presets.firstMachinePlus[0, 2], playerParameter._wepRCodeMain);
		Assert.Equal(1, SaveData.GetInt("chkAutoControl", 0));
		Assert.Equal(presets.firstMachinePlus[0, 4], SaveData.GetString("lpd_code_main", null));
		Assert.DoesNotContain("tween _usingAIcontrolPanel", run("wait 4", "show"));
		Assert.DoesNotContain("tween _usingAIcontrolPanel", start() + run("show"));	// offered once; the machines come back
		Assert.Equal(presets.firstMachinePlus[1, 2], playerParameter._wepLCodeSub);
	}

	[Fact]
	public void AcceptedAssistOfferIsSavedAndRacesWithAssistSteeringAndAutoFire()
	{
		start();
		run("click menuManageMain.uacSSAenable", "click menuManageMain.uacSSAclose", "click menuManageMain.uacAFAenable", "click menuManageMain.uacAFAclose");
		start();	// the saved machines come back
		run("click singleData.setDefaultUr", "click singleData.setCurrentLv01", "click singleData.setCurrentStage01", "click singleData.playRace", "wait 22");
		Assert.True(commonVariables._myPlayer.GetComponent<autoCruise>()._enabledAssistCruise);
		Assert.Equal(2, commonVariables._myPlayer.GetComponentsInChildren<autoWeaponControl>().Count(a => a._isPlayerAutoFire && a.enabled));
	}

	[Fact]
	public void PreviewWeightIsTheBuildersDataLoad()
	{
		start();
		string menu = run("wait 4", "show"), builder = run("click menuManageMain.garageMvDesign", "wait 6", "show");
		Assert.Contains("label _singleRaceMachineWeight: WEIGHT " + Regex.Match(builder, "Data Load: \\S+ ([0-9]+) /").Groups[1].Value + "\n", menu);
	}

	[Fact]
	public void PreviewSwapsMainAndSubEveryTenSeconds()
	{
		start();
		string main = run("wait 3", "show"), sub = run("wait 10", "show");
		Assert.Contains("label _singleRaceMachineName: [MAIN] CRITERIA - Type01", main);
		Assert.Contains("label _singleRaceMachineName: [SUB] CRITERIA - Type02", sub);
		Assert.Equal(playerParameter._partsCodeSub, find<buildMachine>("Player3")._partsCode);
		Func<string, string> weight = t => t.Split('\n').First(l => l.StartsWith("label _singleRaceMachineWeight: WEIGHT "));
		Assert.NotEqual(weight(main), weight(sub));
		Assert.Contains("[MAIN] CRITERIA - Type01", run("wait 12", "show"));
	}

	[Fact]
	public void EverySettingChangesConfigAndLabelAndSaveSettingsIsReadBackAfterRestart()
	{
		start();
		config._gShadow = 1;
		Assert.Contains("label _gT02C04value: Simple", run("click settingGroup.saveSettings", "show"));
		Assert.Equal(1, config._gShadow);	// a refresh of the labels keeps shadow level 1
		string s = run("click settingGroup.gSwitchTab02", "click settingGroup.gT01C01left", "click settingGroup.gT02C02left", "click settingGroup.gT02C03left",
			"click settingGroup.gT02C04right", "click settingGroup.gT02C05left", "click settingGroup.gT02C06left", "click settingGroup.gT02C07left", "click settingGroup.gT02C08left",
			"click settingGroup.gResLeft", "click settingGroup.gWinLeft", "click settingGroup.gApplyResolution", "click settingGroup.sC01left", "click settingGroup.sC02left",
			"click settingGroup.sC03left", "click settingGroup.mC02right", "click settingGroup.mC03right", "click settingGroup.mC04left", "click settingGroup.mC01right", "show");
		foreach (string l in new[] { "_gT01C01value: Good", "_gT02C02value: Simple", "_gT02C03value: Disabled", "_gT02C04value: Beautiful", "_gT02C05value: Disabled",
			"_gT02C06value: Complex", "_gT02C07value: Disabled", "_gT02C08value: Weak", "_gResLabel: 1600*900", "_gWinLabel: Window", "_sC01value: 3", "_sC02value: 9",
			"_sC03value: 9", "_mC02value: 1 (JP)", "_mC03value: type-02(Large)", "_mC04value: Disabled", "_mC01value: 繁體中文" })
			Assert.Contains("label " + l, s);
		Assert.Contains("buttons: _gTab01Btn", s);
		Assert.Equal((1600, false), (Screen.width, Screen.fullScreen));
		Assert.Equal(0.3f, SoundManager.Instance.volume.BGM, 3);
		run("click settingGroup.saveSettings");
		Assert.Equal(new[] { 2, 1, 2, 1, 1, 0, 2, 0, 0, 0, 3, 9, 9, 0 }, new[] { "cfgLang", "cfgVoiceType", "cfgUi", "cfgBaseQuality", "cfgBlur", "cfgAntialias", "cfgShadow",
			"cfgSsao", "cfgSeff", "cfgBeff", "cfgBgm", "cfgSe", "cfgVoice", "cfgVib" }.Select(k => PlayerPrefs.GetInt(k, -9)));
		_host.Start(_dir);
		s = run("wait 2", "show");
		Assert.Equal((2, 1, 1, 2, 3, false), (config._language, config._gBaseQuality, config._gMotionBlur, config._gShadow, config._sBGMvol, config._forcefeedback));
		Assert.Contains("label _gT02C02value: 簡化", s);
		Assert.Contains("label _mC03value: type-02(Large)", s);
		// Korean: the effects label says what the setting is
		config._language = 4; config._gAlwaysSimple = true;
		Assert.Contains("label _gT02C06value: Simple", run("frames 1", "click settingGroup.saveSettings", "show"));
		// the base quality on the basic tab sets the details: the detail tab shows them
		s = run("click settingGroup.gT01C01right", "click settingGroup.gSwitchTab02", "show");
		foreach (string l in new[] { "_gT02C02value: Beautiful", "_gT02C03value: Enabled", "_gT02C05value: FXAA", "_gT02C06value: Complex", "_gT02C07value: Enabled" })
			Assert.Contains("label " + l, s);
	}

	[Fact]
	public void TheAppliedResolutionAndWindowModeAreKeptAfterARestart()
	{
		start();
		run("click settingGroup.gResLeft", "click settingGroup.gWinLeft", "click settingGroup.gApplyResolution");
		string s = start() + run("show");
		Assert.Contains("label _gResLabel: 1600*900", s);
		Assert.Contains("label _gWinLabel: Window", s);
		// a window of a size not in the list: the next smaller size
		Screen.SetResolution(1700, 956, false);
		Assert.Contains("label _gResLabel: 1600*900", start() + run("click settingGroup.gResLeft", "show"));
	}

	[Fact]
	public void KeyAssignmentLabelsRebindResetAndClose()
	{
		start();
		string s = run("click menuManageMain.showKeyAssign", "frames 2", "show");
		Assert.Contains("label _bst0: W", s);
		Assert.Contains("label _css0: F11", s);
		Assert.Contains("panel waitScreen", run("click keyAssignSc.setKey06p", "show"));
		s = run("press Q", "frames 4", "show");
		Assert.Contains("label _bst0: Q", s);
		Assert.DoesNotContain("panel waitScreen", s);
		Assert.Contains("update key setting", run("log"));
		Assert.Contains("label _bst0: W", run("click keyAssignSc.resetKey", "frames 1", "show"));
		Assert.Contains("scenes: mainMenu (active: mainMenu)", run("click keyAssignSc.unloadCurrentScene", "frames 2", "scene"));
	}

	[Fact]
	public void LoadASavedSlotAsSubMachine()
	{
		string code = playerParameter._partsCodeMain;
		Directory.CreateDirectory(Path.Combine(_dir, "save"));
		foreach (int n in new[] { 1, 2 }) File.WriteAllBytes(Path.Combine(_dir, "save", "slot" + n + ".png"), new byte[] { 1 });
		start("{\"slot_1_name\":\"ALPHA\",\"slot_1_machine\":\"" + playerParameter._partsCodeSub + "\",\"slot_2_name\":\"BRAVO\",\"slot_2_machine\":\"" + code
			+ "\",\"slot_2_color\":\"000100000080080080040040040100085030020075100\",\"slot_2_Lwep\":\"\",\"slot_2_Rwep\":\"\"}");
		string s = run("click dataloadStandalone.openWin", "click sumbnailLoaderSvld.openSvld", "wait 1", "show");
		Assert.Contains("label _dataName: Slot 1: ALPHA", s);
		Assert.Contains("label _dataName: Slot 2: BRAVO", s);
		Assert.DoesNotContain("Slot 3", s);
		Assert.Equal(1, commonVariables._currentSelectedSaveSlot);	// the page's first slot
		run("click 2/svldSumbBtn.svSumbDown", "click dataloadStandalone.loadMachineDataSub", "click menuManageMain.currentlyShowedSub", "wait 6");
		Assert.Equal((code, "BRAVO"), (playerParameter._partsCodeSub, playerParameter._machineNameSub));
		Assert.Equal((code, "000100000080080080040040040100085030020075100"), (find<buildMachine>("Player3")._partsCode, find<machineBuildingData>("Player3")._colorCode));
		Assert.Contains("label _singleRaceMachineName: [SUB] BRAVO", run("show"));
		Assert.Equal(("BRAVO", 0), (SaveData.GetString("lpd_name_sub", null), commonVariables._fleezeControl));
		commonVariables._currentSelectedSaveSlot = 3;	// an empty slot loads nothing
		run("click dataloadStandalone.loadMachineDataMain", "wait 3");
		Assert.Equal("CRITERIA - Type01", playerParameter._machineNameMain);
	}

	[Fact]
	public void SinglePlayerMenuRecordsPrizesGatesAndRaceStart()
	{
		start("{\"pLv\":\"2\",\"RGP\":\"1\",\"gp_1_1\":\"1\",\"ur_1_1\":\"2\"}");
		run("click menuManageMain.loadSingleRaceGp", "click singleData.setDefaultGp");
		UIButton[] lv = find<singleData>("singleData")._lvSelectBtns;
		Assert.Equal(new[] { true, true, false, false }, lv.Take(3).Append(lv[9]).Select(b => b.isEnabled));
		Assert.Contains("label _stageSelectBtnLabels0: GRAND PRIX - Beginner's Summit", run("click singleData.setCurrentLv01", "show"));
		Assert.True(find<UISprite>("_stageSelectSimpleRecords0").enabled);	// a gold medal
		string s = run("click singleData.setCurrentStage01", "show");
		Assert.Contains("label _raceTitle: GRAND PRIX - Beginner's Summit [Record: 1st]", s);
		Assert.Contains("label _prize1st: $10500", s);
		Assert.Contains("[Course] Memoried Ocean, for RacerV27", s);
		run("click singleData.playRace");
		Assert.Equal((2, 2, 3, "raceC03", "loading"), (commonVariables._raceMode, commonVariables._maxRaceCount, commonVariables._currentCourseNumber,
			commonVariables._loadSceneName, SceneManager.GetActiveScene().name));
		Assert.Equal(new[] { 3, 1, 0 }, commonVariables._courseNumbers.Take(3));
		run("wait 3");
		Assert.Equal("raceC03", SceneManager.GetActiveScene().name);
		// quick race: level 1 race 2; time attack stage 2
		start();
		s = run("click singleData.setDefaultUr", "click singleData.setCurrentLv01", "click singleData.setCurrentStage02", "show");
		Assert.Contains("label _raceTitle: Mt.SCRAP vol.01 [No Record]", s);
		Assert.Contains("label _prize3rd: $2000", s);
		run("click singleData.playRace");
		Assert.Equal((2, 1, "raceC05"), (commonVariables._raceMode, commonVariables._maxRaceCount, commonVariables._loadSceneName));
		start();
		Assert.Contains("label _raceInformation: Lap: 3\\nBonus Targets: 4\\nResult: $2000", run("click singleData.setDefaultTatk", "click singleData.setCurrentStage02", "show"));
		run("click singleData.playRace");
		Assert.Equal((3, "10203040", 2, "raceC02"), (commonVariables._raceMode, commonVariables._defaultPositions, commonVariables._offlineTatkSelectNum, commonVariables._loadSceneName));
		Assert.Contains("ACHIEVEMENT_03", achievements(_dir));
	}

	[Fact]
	public void TimeAttackLeaderboardOnlineAndOffline()
	{
		start();
		KiiBucket bucket = Kii.Bucket("course1");
		long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		for (int i = 0; i <= 6; i++) {
			KiiObject o = bucket.NewKiiObject();
			o["name"] = "r" + i; o["time"] = 60.0 - i * 5; o["date"] = i == 6 ? now - 31L * 86400000 : now - i * 1000; o["sid"] = "x";
			o.Save();
		}
		run("click singleData.setDefaultTatk", "frames 6");
		Assert.True(PlayerPrefs.HasKey("id") && PlayerPrefs.HasKey("ps"));
		Assert.Contains("label _tatkGlobalTime: [global time]\\n01 r5 - 35.00s\\n02 r4 - 40.00s\\n03 r3 - 45.00s\\n04 r2 - 50.00s\\n05 r1 - 55.00s",
			run("click singleData.setCurrentStage01", "frames 6", "show"));
		Assert.Contains("Login complete ID: " + PlayerPrefs.GetString("id"), run("log"));
		// offline (trial): the local records, the debug clear and the name box before the race
		config._trialMode = true;
		PlayerPrefs.SetString("otak_name_1_1", "me"); PlayerPrefs.SetFloat("otak_time_1_1", 55.5f);
		Assert.Contains("label _tatkGlobalTime: [global time]\\n01 me - 55.50s\\n02 - no record", run("click singleData.setCurrentStage01", "show"));
		Assert.Contains("label _tatkGlobalTime: [global time]\\n01 - no record", run("hold RightShift", "press D", "release RightShift", "show"));
		Assert.False(PlayerPrefs.HasKey("otak_time_1_1"));
		Assert.Contains("tween _offlineTatkInputName 1", run("click singleData.playRace", "show"));
		run("type singleData._offlineTatkInputValue me", "click singleData.offlineTatkGotoRace");
		Assert.Equal(("me", "loading"), (commonVariables._offlineTatkPlayerName, SceneManager.GetActiveScene().name));
	}

	[Fact]
	public void ScreenshotKeyWritesAFileAndShowsTheSavedPanel()
	{
		start();
		string s = run("press F11", "wait 1", "show");
		string[] files = Directory.GetFiles(Path.Combine(_dir, "screenshot"), "*.png");
		Assert.Single(files);
		Assert.Contains("panel _savedPanel", s);
		Assert.Contains("text _savedText: [SS saved]" + _dir + "/screenshot/" + Path.GetFileName(files[0]), s);
		Assert.Contains("captured", run("log"));
		Assert.DoesNotContain("_savedPanel", run("wait 3", "show"));
		s = run("hold LeftShift", "press F11", "release LeftShift", "wait 1", "show", "log");
		Assert.Contains("panel _savedPanel", s);
		Assert.DoesNotContain("captured", s);	// the 2x capture
		byte[] png = File.ReadAllBytes(Directory.GetFiles(Path.Combine(_dir, "screenshot"), "*.png").OrderBy(File.GetLastWriteTimeUtc).Last());
		Assert.Equal(Screen.width * 2, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
	}
}
