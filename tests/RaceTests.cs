using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The offline races as the player plays them: the race scene built by the host, keys through cInput, checkpoints by position
// or by the trigger command, the results, the grand prix result.
public class RaceTests
{
	Host h = new Host();

	// the menus' part (singleData.playRace): a race of racers machines (CPUs "001".."005"), then loading and the start sequence
	void race(int course, int mode = 2, int racers = 2, int laps = 1, int raceCount = 1, bool toStart = true, string dir = null)
	{
		h.Start(dir ?? Directory.CreateTempSubdirectory("race").FullName);
		h.Run("frames 2");
		config._isGameSaving = true; config._trialMode = false; config._usingDebug = false; config._language = 1;
		playerParameter._networkName = "Tester";
		PhotonNetwork.offlineMode = true;
		commonVariables._isOnline = false;
		commonVariables._singleSelectLv = commonVariables._singleSelectNum = 1;
		commonVariables._fleezeControl = 0;
		commonVariables._onlinePlayerBuildingData = new string[6, 5];
		commonVariables._raceMode = mode;
		commonVariables._maxRaceCount = raceCount;
		commonVariables._cpuUsing = new string[6];
		for (int i = 1; i < racers; i++) { commonVariables._cpuUsing[i] = "00" + i; commonVariables._cpuLevel[i - 1] = 10; }
		commonVariables._currentRacingPlayerNumbers = racers;
		commonVariables._basePrize = 500;
		commonVariables._maxLap = laps;
		commonVariables._currentCourseNumber = course;
		commonVariables._courseNumbers = new int[9];
		for (int i = 0; i < raceCount; i++) commonVariables._courseNumbers[i] = course + i;
		commonVariables._raceCurrentProgress = 0;
		commonVariables._playerGpPoints = new int[6];
		commonVariables._gpPlayerRanks = new int[3];
		commonVariables._otherPlayers = new GameObject[6];
		commonVariables._showRacingTutorial = false;
		commonVariables._lockRank = 0;
		commonVariables._defaultPositions = "153555";
		commonVariables._offlineTatkSelectNum = 1;
		commonVariables._loadSceneName = "raceC0" + course;
		SceneManager.LoadScene("loading");
		if (toStart) until(() => commonVariables._cv_raceStatus == 2, 40);
	}

	void until(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++) EngineHost.Frame();
		Assert.True(done(), "not reached in " + seconds + " s; status " + commonVariables._cv_raceStatus);
	}

	static T find<T>() where T : Component { return EngineHost.AllObjects().Select(g => g.GetComponent<T>()).First(c => c != null); }
	static GameObject machine(int n) { return commonVariables._otherPlayers[n]; }
	string show() { return h.Run("show"); }

	// the player passes every checkpoint of course 2 (7) and chk01 once per lap
	void lap() { for (int i = 2; i <= 7; i++) h.Run("trigger 0Tester chk0" + i); h.Run("trigger 0Tester chk01"); }

	[Fact]
	public void TheStartSequenceBuildsThePlayerAndTheCpusAndCountsDown()
	{
		race(2, racers: 3, toStart: false);
		until(() => commonVariables._cv_raceStatus == 1, 20);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Player").Length);
		Assert.Equal("0Tester", machine(0).name);
		Assert.Equal("1N-001", machine(1).name);
		Assert.InRange(machine(2).GetComponent<aiMaster>()._cpuLevel, 8f, 13f);
		until(() => commonVariables._raceStartUIstate == 3, 10);
		Assert.Contains("label _uiPoslap: 1/3\\n1/1", show());
		until(() => commonVariables._cv_raceStatus == 2, 6);
		Assert.Equal(1f, find<racingUI>()._stObj03.tweenFactor);
	}

	[Fact]
	public void TheBoundKeysDriveTheMachine()
	{
		race(2);
		XInputDotNetPure.GamePad.Connected = true;
		h.Run("hold D");
		h.Run("wait 0.5");
		Assert.True(commonVariables._xAxis > 0.9f);
		h.Run("release D");
		h.Run("wait 2");
		float energy = playerParameter._currentEnergy;
		h.Run("hold W");
		h.Run("wait 0.4");
		Assert.True(commonVariables._enabledBst);
		Assert.True(playerParameter._currentEnergy < energy);
		Assert.Matches("vibration: [0-9.]+ [0-9.]*[1-9]", show());
		h.Run("release W");
		energy = playerParameter._currentEnergy;
		h.Run("wait 1");
		Assert.True(playerParameter._currentEnergy > energy);
		Assert.Matches("label _uiSpd: [1-9][0-9]*", show());
		h.Run("press Space");
		Assert.True(commonVariables._enabledSbst);
		playerParameter._currentOrGage = 100f;
		h.Run("press T");
		Assert.True(commonVariables._preOverride);
		until(() => commonVariables._enabledOverride, 2);
		h.Run("press LeftControl");
		until(() => commonVariables._isTurned, 2);
		until(() => commonVariables._returnTimer <= 0f, 5);
		h.Run("press Z");
		Assert.True(commonVariables._returnTimer > 2f);
	}

	[Fact]
	public void CpusDriveTheCourseThroughItsCheckpoints()
	{
		race(2, racers: 3, laps: 2);
		commonVariables._lockRank = 1;	// the player held first (test play's fixed rank): the CPUs level up
		Vector3 from = machine(1).transform.position;
		h.Run("wait 40");
		Assert.True((machine(1).transform.position - from).magnitude > 500f);
		Assert.True(machine(1).GetComponent<chkPointReceiver>()._currentPos > 1 || machine(1).GetComponent<chkPointReceiver>()._currentLap > 1);
		Assert.Equal(10.8f, machine(2).GetComponent<aiMaster>()._cpuLevel, 3);
		Assert.True(machine(2).GetComponent<autoCruise>()._cpuLevel > 0f);
	}

	// the CPU stopped where it is (on its course, as a time attack's targets keep to theirs), the player braked to a stop 100 behind it
	GameObject cpuAhead()
	{
		GameObject me = machine(0), cpu = machine(1);
		cpu.GetComponent<autoCruise>()._enebledAutocruise = false;
		h.Run("hold S");
		h.Run("wait 3");
		cpu.GetComponent<Rigidbody>().velocity = Vector3.zero;
		me.transform.rotation = cpu.transform.rotation;
		me.transform.position = cpu.transform.position - cpu.transform.forward * 100f;
		return cpu;
	}

	// the player's main machine with assist parts on the free body connectors 28.. (code "I" angle, part, "key"n)
	void withAssists(params string[] parts)
	{
		string[] seg = playerParameter._partsCodeMain.Split("EDAL");
		for (int i = 0; i < parts.Length; i++) seg[28 + i] = parts[i] + "MVPR";
		playerParameter._partsCodeMain = string.Join("EDAL", seg);
	}

	[Fact]
	public void TheLockOnFindsTheCpuAheadAndTheShotsHurtIt()
	{
		race(2, racers: 3, toStart: false);
		playerParameter._wepRCodeMain = playerParameter._wepRCodeMain.Replace("S0000101", "S0000201");	// the right weapon homes (S02)
		until(() => commonVariables._cv_raceStatus == 2, 40);
		GameObject cpu = cpuAhead(), far = machine(2);
		far.GetComponent<autoCruise>()._enebledAutocruise = false;	// a second CPU further ahead: the nearer one is locked
		far.GetComponent<Rigidbody>().velocity = Vector3.zero;
		far.transform.position = cpu.transform.position + cpu.transform.forward * 100f;
		h.Run("wait 1.5");
		Assert.Same(cpu, commonVariables._lockTarget);
		Assert.True(commonVariables._lockProgress > 0f);
		Assert.DoesNotContain("panel _uiHit", show());
		h.Run("hold Mouse0");
		h.Run("wait 1");
		string shown = show();
		Assert.Contains("[ A1 ] none", shown);
		Assert.Contains("panel _uiHit", shown);
		machineStatus st = cpu.GetComponent<machineStatus>();
		Assert.InRange(st._currentHealth, 1, st._maxHealth - 100);
		h.Run("release Mouse0");
		machine(0).transform.position += cpu.transform.TransformDirection(Vector3.right) * 50f;	// the CPU off the line of fire: a homing shot turns to it gradually
		h.Run("hold Mouse1");
		bulletSystem shot = null;
		until(() => (shot = EngineHost.AllObjects().Select(g => g.GetComponent<bulletSystem>()).FirstOrDefault(b => b != null && b._wepHomingable && b._targetObj != null)) != null, 2);
		h.Run("frames 2");
		Assert.True(Vector3.Dot(shot.transform.forward, (shot._targetObj.transform.position - shot.transform.position).normalized) < 0.995f);
	}

	[Fact]
	public void TwoGravityCannonsBreakTheCpuAndItComesBackAfterTheRespawnTime()
	{
		race(2, toStart: false);
		withAssists("I0000401key1", "I0000301key2");
		until(() => commonVariables._cv_raceStatus == 2, 40);
		machineStatus st = cpuAhead().GetComponent<machineStatus>();
		h.Run("wait 10");	// the cannons reload (8 s, 13 s)
		h.Run("press Alpha1");
		h.Run("wait 1");
		h.Run("press Alpha2");
		until(() => st._currentHealth < st._maxHealth, 6);	// charged, each laser hits once
		until(() => st._currentHealth == 0, 2);
		h.Run("wait 0.5");
		Assert.Contains("label _mesLabel: N-001 has broken down!", show());
		h.Run("wait 5");
		Assert.Equal(0, st._currentHealth);
		until(() => st._currentHealth == st._maxHealth, 1);
		h.Run("wait 2");	// the second cannon reloads
		h.Run("press Alpha2");	// and its next shot hits the same machine again
		machine(1).transform.rotation = machine(0).transform.rotation;	// level (it comes back tilted)
		cpuAhead();
		until(() => st._currentHealth < st._maxHealth, 6);
	}

	[Fact]
	public void ASelfDestructBlastHurtsTheMachinesNear()
	{
		race(3, racers: 3, toStart: false);
		withAssists("I0000801key1");
		until(() => commonVariables._cv_raceStatus == 2, 40);
		GameObject near = cpuAhead(), far = machine(2), me = machine(0);
		far.GetComponent<autoCruise>()._enebledAutocruise = false;
		h.Run("wait 4");
		me.transform.position = near.transform.position - near.transform.forward * 20f;
		int nearHealth = near.GetComponent<machineStatus>()._currentHealth, farHealth = far.GetComponent<machineStatus>()._currentHealth;
		h.Run("press Alpha1");
		h.Run("wait 1");
		Assert.True(near.GetComponent<machineStatus>()._currentHealth < nearHealth);
		Assert.Equal(farHealth, far.GetComponent<machineStatus>()._currentHealth);
		Assert.True(playerParameter._currentHealth < playerParameter._maxHealth);	// the blast spares no one
	}

	[Fact]
	public void ThePlayerBrokenByTheCpusFireLosesTheHudAndComesBackWithFullHealth()
	{
		race(2, racers: 6);
		GameObject me = machine(0);
		h.Run("hold S");
		for (int t = 0; t < 30 && playerParameter._currentHealth > 0; t++) {	// stopped in front of the stopped CPUs, abreast (each locks the nearest ahead)
			Vector3 front = machine(3).transform.position, side = machine(3).transform.TransformDirection(Vector3.right);
			for (int n = 1; n < 6; n++) { machine(n).GetComponent<autoCruise>()._enebledAutocruise = false; machine(n).GetComponent<Rigidbody>().velocity = Vector3.zero; machine(n).transform.rotation = machine(3).transform.rotation; machine(n).transform.position = front + side * (n - 3) * 40f; }
			me.transform.rotation = machine(3).transform.rotation;
			me.transform.position = front + me.transform.forward * 120f;
			h.Run("wait 1");
		}
		Assert.Equal(0, playerParameter._currentHealth);
		h.Run("wait 0.5");
		string shown = show();
		Assert.DoesNotContain("_ui02HealthPer", shown);
		Assert.Contains("panel _uiDam", shown);
		until(() => playerParameter._currentHealth > 0, 8);
		h.Run("frames 1");
		Assert.Contains("label _ui02HealthPer: " + playerParameter._maxHealth, show());
		Assert.DoesNotContain("[Error]", h.Run("log"));
	}

	[Fact]
	public void CheckpointsCountTheLapsAndTheFinishEndsTheRace()
	{
		race(2, racers: 2, laps: 2);
		h.Run("trigger 0Tester chk02");
		Assert.Equal(2, commonVariables._currentPos);
		for (int i = 3; i <= 7; i++) h.Run("trigger 0Tester chk0" + i);
		h.Run("trigger 0Tester chk01");
		Assert.Equal(2, commonVariables._currentLap);
		Assert.Equal(1, commonVariables._currentRank);
		h.Run("wait 0.5");
		Assert.Contains("label _mesLabel: Final Lap", show());
		lap();
		Assert.Equal(3, commonVariables._cv_raceStatus);
		Assert.True(commonVariables._goalMe);
		h.Run("wait 4.5");
		Assert.Matches("label _info2label: Race ending in [0-9.]+ sec", show());
		until(() => commonVariables._cv_raceStatus == 4, 2);
	}

	[Fact]
	public void TheResultShowsThePodiumPaysThePrizeAndSavesTheRecord()
	{
		race(2, racers: 2);
		playerParameter._currentMoney = 1000;
		lap();
		until(() => commonVariables._completeWpLoad, 30);
		h.Run("frames 2");
		string s = show();
		Assert.Contains("label _resultPlayerNames0: Tester", s);
		Assert.Contains("label _resultRankLabel: YOUR RECORD - 1st", s);
		Assert.Contains("label _resultExpLabel: Capital: +1500", s);
		Assert.Contains("buttons racingUI: exitRace poseRetry", s);
		Assert.Equal(2500, playerParameter._currentMoney);
		Assert.Equal(1, playerParameter.loadSingleData(false, "1_1"));
		Assert.Contains("\"pMoney\":\"2500\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "savedata.json")));
	}

	[Fact]
	public void AGrandPrixAddsPointsGoesToTheNextRaceAndEndsOnTheGpResult()
	{
		race(2, racers: 2, raceCount: 2);
		playerParameter._currentMoney = 0;
		lap();
		until(() => commonVariables._completeWpLoad, 30);
		h.Run("frames 2");
		Assert.Contains("label _gpPlayerScore0: 25pts", show());
		Assert.Equal(new[] { 25, 15 }, commonVariables._playerGpPoints.Take(2));
		h.Run("click racingUI.poseRetry");	// the finished race again: its points and its place in the grand prix are taken back, once
		Assert.Equal(new[] { 0, 0 }, commonVariables._playerGpPoints.Take(2));
		until(() => commonVariables._cv_raceStatus == 2, 40);
		Assert.Equal(0, commonVariables._raceCurrentProgress);
		lap();
		until(() => commonVariables._completeWpLoad, 30);
		Assert.Equal(new[] { 25, 15 }, commonVariables._playerGpPoints.Take(2));
		h.Run("frames 2");
		h.Run("click racingUI.exitRace");
		until(() => SceneManager.GetActiveScene().name == "raceC03" && commonVariables._cv_raceStatus == 2, 40);
		Assert.Equal(1, commonVariables._currentLap);
		for (int n = 0; n < 2; n++) {	// the grand prix's second race has 2 laps
			for (int i = 2; i <= 9; i++) h.Run("trigger 0Tester chk0" + i);
			h.Run("trigger 0Tester chk01");
		}
		until(() => commonVariables._completeWpLoad, 30);
		h.Run("frames 2");
		Assert.Contains("label _gpPlayerName0: Tester", show());
		h.Run("log");
		h.Run("click racingUI.exitRace");
		until(() => SceneManager.GetActiveScene().name == "gpResult", 10);
		until(() => find<gpResultSystem>()._resultUI.activeInHierarchy, 20);
		Assert.DoesNotContain("[Error]", h.Run("log"));
		string s = show();
		Assert.Contains("label _nameLabel0: Tester", s);
		Assert.Contains("label _myRankLabel: YOUR RECORD - 1st", s);
		Assert.Contains("label _myResultLabel: Capital: +1500", s);
		Assert.Equal(1, playerParameter.loadSingleData(true, "1_1"));
		h.Run("click gpResultSystem.endRace");
		until(() => SceneManager.GetActiveScene().name == "mainMenu", 10);
	}

	[Fact]
	public void TimeAttackKeepsTheClockAndRanksLocallyOrThroughKii()
	{
		race(2, mode: 3, racers: 1);
		config._trialMode = true;
		commonVariables._offlineTatkPlayerName = "Tester";
		h.Run("wait 2");
		Assert.Matches("label _info2label: [0-9]+\\.[0-9]{2}", show());
		lap();
		until(() => commonVariables._completeWpLoad, 30);
		h.Run("frames 2");
		Assert.Matches("label _resultRankLabel: Rank: 1 \\([0-9.]+s\\)", show());
		Assert.Equal("Tester", PlayerPrefs.GetString("otak_name_1_1"));
		race(2, mode: 3, racers: 1);
		commonVariables._serverTime = "1700000000000";
		lap();
		until(() => commonVariables._completeWpLoad, 30);
		Assert.Equal(1, commonVariables._currentRank);
		int saved = 0;
		KiiCorp.Cloud.Storage.Kii.Bucket("course2").Count(new KiiCorp.Cloud.Storage.KiiQuery(KiiCorp.Cloud.Storage.KiiClause.Equals("name", "Tester")), (b, q, n, e) => saved = n);
		h.Run("frames 2");
		Assert.Equal(1, saved);
	}

	[Fact]
	public void ATimeAttackTargetBrokenByTheGravityCannonIsGoneAndTakesTenSecondsOff()
	{
		race(2, mode: 3, racers: 2, toStart: false);
		commonVariables._defaultPositions = "02";	// the target on the second cruise target
		withAssists("I0000401key1");
		until(() => commonVariables._cv_raceStatus == 2, 40);
		GameObject cpu = cpuAhead();
		h.Run("wait 6");
		float clock = commonVariables._tatkTime - Time.time;
		h.Run("press Alpha1");
		until(() => cpu.GetComponent<machineStatus>()._currentHealth == 0, 6);
		Assert.Contains("label _mesLabel: N-001 has broken down!", show());
		until(() => cpu == null, 7);
		Assert.Equal(clock + Time.time - 10f, commonVariables._tatkTime, 0.1f);
	}

	[Fact]
	public void ASlowerSecondPlayerOnTheSameDataRanksSecondOnline()
	{
		string dir = Directory.CreateTempSubdirectory("race").FullName;
		foreach (var (name, late) in new[] { ("Alice", "1"), ("Bob", "2.23") }) {	// Bob's time reads back from the bucket above its float
			race(2, mode: 3, racers: 1, dir: dir);
			playerParameter._networkName = name;
			commonVariables._serverTime = "1700000000000";
			KiiCorp.Cloud.Storage.Kii.Latency = name == "Bob" ? 1.5f : 0f;	// Bob's answers come slowly
			h.Run("wait " + late);
			lap();
			until(() => commonVariables._completeWpLoad, 30);
		}
		KiiCorp.Cloud.Storage.Kii.Latency = 0f;
		h.Run("frames 2");
		Assert.Matches("label _resultRankLabel: Rank: 2 \\([0-9.]+s\\)", show());
	}

	[Fact]
	public void PauseContinuesRetriesExitsAndShowsTheHelp()
	{
		race(2, toStart: false);
		commonVariables._showRacingTutorial = true;
		until(() => commonVariables._cv_raceStatus == 2, 40);
		h.Run("frames 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("buttons racingTutorial: confirmShowHelp confirmCloseHelp", show());
		h.Run("click racingTutorial.confirmCloseHelp");
		Assert.Equal(1f, Time.timeScale);
		h.Run("trigger 0Tester chk02");
		Assert.Equal(2, commonVariables._currentPos);
		h.Run("press Escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("poseContinue poseRetry poseExitrace", show());
		h.Run("click racingTutorial.openPanel");
		h.Run("click racingTutorial.btn02");
		Assert.Contains("label _titleLabel: Boosts and Energy", show());
		h.Run("click racingTutorial.closePanel");
		h.Run("click racingUI.showKeyAssign");
		h.Run("frames 1");
		Assert.Contains("keyAssign", h.Run("scene"));
		h.Run("click racingUI.poseContinue");
		Assert.Equal(1f, Time.timeScale);
		h.Run("press Escape");
		h.Run("click racingUI.poseRetry");
		until(() => SceneManager.GetActiveScene().name == "raceC02" && commonVariables._cv_raceStatus == 2, 40);
		Assert.Equal(1, commonVariables._currentPos);
		commonVariables._raceMode = 0;
		h.Run("press Escape");
		h.Run("click racingUI.poseExitrace");
		Assert.Equal("machineBuilder", commonVariables._loadSceneName);
		Assert.Equal(0, commonVariables._currentPlace);
	}

	[Fact]
	public void TheFpsLabelCountsTheFrames()
	{
		race(2);
		h.Run("wait 1");
		Assert.InRange(float.Parse(find<getFPS>().dbgText.text.Substring(5), System.Globalization.CultureInfo.InvariantCulture), 59.5f, 60.5f);
	}

	[Fact]
	public void ADirectLoadStartsTheDebugRace()
	{
		h.Start(Directory.CreateTempSubdirectory("race").FullName);
		h.Run("frames 2");
		playerParameter._networkName = "Tester";
		PhotonNetwork.offlineMode = false;
		commonVariables._currentRacingPlayerNumbers = 0;
		SceneManager.LoadScene("raceC03");
		h.Run("frames 2");
		Assert.NotNull(find<testScene>());
		Assert.True(config._debugRaceMode && PhotonNetwork.offlineMode);
		until(() => commonVariables._cv_raceStatus == 2, 40);
		Assert.Equal("0Tester", machine(0).name);
	}
}
