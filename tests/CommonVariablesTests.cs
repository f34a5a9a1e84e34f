using System.IO;
using UnityEngine;
using Xunit;

public class CommonVariablesTests
{
	public CommonVariablesTests()
	{
		EngineHost.Reset(Directory.CreateTempSubdirectory("mecha").FullName);
	}

	// what the single-player menu sets for a grand prix of three races (singleData.startGp), now at race 2
	static void gpInProgress()
	{
		commonVariables._raceMode = 2;
		commonVariables._isOnline = false;
		commonVariables._maxRaceCount = 3;
		commonVariables._raceCurrentProgress = 1;
		commonVariables._courseNumbers = new int[] { 3, 1, 5, 0, 0, 0, 0, 0, 0 };
		commonVariables._currentCourseNumber = 1;
		commonVariables._maxLap = 2;
		commonVariables._currentRacingPlayerNumbers = 4;
		commonVariables._cpuUsing = new string[] { null, "001", "013", "211", null, null };
		commonVariables._cpuLevel = new int[] { 10, 14, 12, 0, 0, 0 };
		commonVariables._playerGpPoints = new int[] { 25, 15, 10, 0, 0, 0 };
		commonVariables._gpPointsTmp = new int[] { 25, 15, 10, 0, 0, 0 };
		commonVariables._gpPlayerRanks = new int[] { 0, 1, 2 };
		commonVariables._basePrize = 3500;
		commonVariables._singleSelectLv = 1;
		commonVariables._singleSelectNum = 2;
		commonVariables._useReverseshift = true;
		commonVariables._onlinePlayerBuildingData = new string[6, 5];
		commonVariables._onlinePlayerBuildingData[2, 4] = "2N-013";
	}

	// a race that has just ended, with every per-race flag up
	static void raceEnded()
	{
		commonVariables._cv_raceStatus = 4;
		commonVariables._raceStartUIstate = 4;
		commonVariables._goalMe = true;
		commonVariables._completeWpLoad = true;
		commonVariables._isPause = true;
		commonVariables._tatkTime = 83.5f;
		commonVariables._currentLap = 3;
		commonVariables._currentPos = 7;
		commonVariables._currentRank = 2;
		commonVariables._enabledOverride = true;
		commonVariables._preOverride = true;
		commonVariables._isTurned = true;
		commonVariables._enabledBst = true;
		commonVariables._jkrState = 2;
		commonVariables._lockTarget = new GameObject("1N-001");
		commonVariables._lockProgress = 1f;
		commonVariables._uiHit = true;
		commonVariables._uiDam = true;
		commonVariables._rsProgress = 0.5f;
		commonVariables._astAutoDriveRemaining = 4f;
		commonVariables._timePlayer[0, 0] = 95.2f;
		commonVariables._timePlayer[2, 7] = 40.1f;
		commonVariables._lapPlayer[1] = 3;
		commonVariables._endDistance[3] = 120f;
		commonVariables._systemErrorAmounts[1] = 0.7f;
		commonVariables._wepEnergyVal[0] = 0.2f;
		commonVariables._astNames[0] = "mine";
		commonVariables._astRemanings[0] = 2;
	}

	static void assertRaceStateReset()
	{
		Assert.Equal(0, commonVariables._cv_raceStatus);
		Assert.Equal(0, commonVariables._raceStartUIstate);
		Assert.False(commonVariables._goalMe);
		Assert.False(commonVariables._completeWpLoad);
		Assert.False(commonVariables._isPause);
		Assert.Equal(0f, commonVariables._tatkTime);
		Assert.Equal(1, commonVariables._currentLap);
		Assert.Equal(1, commonVariables._currentPos);
		Assert.Equal(1, commonVariables._currentRank);
		Assert.False(commonVariables._enabledOverride || commonVariables._preOverride || commonVariables._isTurned || commonVariables._enabledBst);
		Assert.Equal(0, commonVariables._jkrState);
		Assert.Null(commonVariables._lockTarget);
		Assert.Equal(0f, commonVariables._lockProgress);
		Assert.False(commonVariables._uiHit || commonVariables._uiDam);
		Assert.Equal(0f, commonVariables._rsProgress);
		Assert.Equal(0f, commonVariables._astAutoDriveRemaining);
	}

	static void assertGrandPrixKept()
	{
		Assert.Equal(2, commonVariables._raceMode);
		Assert.False(commonVariables._isOnline);
		Assert.Equal(3, commonVariables._maxRaceCount);
		Assert.Equal(new int[] { 3, 1, 5, 0, 0, 0, 0, 0, 0 }, commonVariables._courseNumbers);
		Assert.Equal(4, commonVariables._currentRacingPlayerNumbers);
		Assert.Equal("013", commonVariables._cpuUsing[2]);
		Assert.Equal(14, commonVariables._cpuLevel[1]);
		Assert.Equal(new int[] { 0, 1, 2 }, commonVariables._gpPlayerRanks);
		Assert.Equal(3500, commonVariables._basePrize);
		Assert.Equal(1, commonVariables._singleSelectLv);
		Assert.Equal(2, commonVariables._singleSelectNum);
		Assert.True(commonVariables._useReverseshift);
		Assert.Equal("2N-013", commonVariables._onlinePlayerBuildingData[2, 4]);
	}

	[Fact]
	public void BeforeARaceTheRaceStartsFromScratchWithTheGrandPrixAndTestSettingsKept()
	{
		gpInProgress();
		commonVariables._lockRank = 3;
		raceEnded();

		commonVariables.initVarBeforeRace();

		assertRaceStateReset();
		Assert.Equal(new float[6, 12], commonVariables._timePlayer);
		Assert.Equal(new int[] { 1, 1, 1, 1, 1, 1 }, commonVariables._lapPlayer);
		Assert.Equal(new float[6], commonVariables._endDistance);
		Assert.Equal(new float[3], commonVariables._systemErrorAmounts);
		Assert.Equal(new float[] { 1f, 1f }, commonVariables._wepEnergyVal);
		Assert.Equal(new string[3], commonVariables._astNames);
		Assert.Equal(new int[3], commonVariables._astRemanings);

		assertGrandPrixKept();
		Assert.Equal(1, commonVariables._raceCurrentProgress);
		Assert.Equal(1, commonVariables._currentCourseNumber);
		Assert.Equal(2, commonVariables._maxLap);
		Assert.Equal(new int[] { 25, 15, 10, 0, 0, 0 }, commonVariables._playerGpPoints);
		Assert.Equal(3, commonVariables._lockRank);
	}

	[Fact]
	public void AfterARaceTheFlagsGoDownAndTheGrandPrixGoesOnToTheNextRaceAndTheResult()
	{
		gpInProgress();
		commonVariables._lockRank = 3;
		raceEnded();
		commonVariables._raceCurrentProgress = 2;
		Time.timeScale = 0.2f;

		commonVariables.initVarAfterRace();

		assertRaceStateReset();
		assertGrandPrixKept();
		Assert.Equal(2, commonVariables._raceCurrentProgress);
		Assert.Equal(new int[] { 25, 15, 10, 0, 0, 0 }, commonVariables._playerGpPoints);
		Assert.Equal(0, commonVariables._lockRank);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ARetryStartsTheRaceAgainAndCannotTakeItsPointsBackTwice()
	{
		gpInProgress();
		raceEnded();

		// racingUI.poseRetry has taken this race's points back (_gpPointsTmp) before it calls these
		commonVariables.initRetry();
		commonVariables.initVarBeforeRace();

		assertRaceStateReset();
		assertGrandPrixKept();
		Assert.Equal(new int[6], commonVariables._gpPointsTmp);
		Assert.Equal(new int[] { 25, 15, 10, 0, 0, 0 }, commonVariables._playerGpPoints);
	}
}
