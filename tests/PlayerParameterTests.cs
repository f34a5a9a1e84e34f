using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerParameterTests
{
	public PlayerParameterTests()
	{
		EngineHost.Reset(Directory.CreateTempSubdirectory("mecha").FullName);
		config._isGameSaving = true;
		config._keepSecret = false;
	}

	static void restart()
	{
		// a new session on the same save folder
		EngineHost.Reset(Application.persistentDataPath);
		playerParameter.loadPlayerData();
	}

	[Fact]
	public void StatusIsSavedWithTheRatingKeptInRange()
	{
		playerParameter._currentGrade = 4;
		playerParameter._currentMoney = 123456;
		playerParameter._currentRating = 4200;
		playerParameter.savePlayerData();
		restart();
		Assert.Equal(4, playerParameter._currentGrade);
		Assert.Equal(123456, playerParameter._currentMoney);
		Assert.Equal(3000, playerParameter._currentRating);

		playerParameter._currentRating = 100;
		playerParameter.savePlayerData();
		restart();
		Assert.Equal(500, playerParameter._currentRating);
	}

	[Fact]
	public void NothingIsWrittenWhenSavingIsOff()
	{
		config._isGameSaving = false;
		playerParameter._currentMoney = 999;
		playerParameter.savePlayerData();
		playerParameter.saveSingleData(false, "1_1", 1);
		restart();
		Assert.Equal(0, playerParameter._currentMoney);
		Assert.Equal("[No Record]", playerParameter.loadSingleDataText(false, "1_1"));
	}

	[Fact]
	public void SingleRecordsKeepOnlyImprovementsOfThePodium()
	{
		playerParameter.saveSingleData(false, "2_3", 4);
		Assert.Equal("[No Record]", playerParameter.loadSingleDataText(false, "2_3"));
		playerParameter.saveSingleData(false, "2_3", 3);
		Assert.Equal("[Record: 3rd]", playerParameter.loadSingleDataText(false, "2_3"));
		playerParameter.saveSingleData(false, "2_3", 2);
		Assert.Equal("[Record: 2nd]", playerParameter.loadSingleDataText(false, "2_3"));
		playerParameter.saveSingleData(false, "2_3", 3);
		Assert.Equal("[Record: 2nd]", playerParameter.loadSingleDataText(false, "2_3"));
		playerParameter.saveSingleData(true, "2_1", 1);
		Assert.Equal("[Record: 1st]", playerParameter.loadSingleDataText(true, "2_1"));
		Assert.Equal("[No Record]", playerParameter.loadSingleDataText(true, "2_3"));
	}

	[Fact]
	public void LastMachinesComeBackAfterARestart()
	{
		playerParameter.loadLastPlayerMachine();
		Assert.Contains("Not set last machine data.", EngineHost.Log);
		string code = playerParameter._partsCodeSub;
		playerParameter._machineNameMain = "TEST-01";
		playerParameter._partsCodeMain = code;
		playerParameter.saveLastPlayerMachine();
		playerParameter._machineNameMain = "";
		playerParameter._partsCodeMain = "";
		restart();
		playerParameter.loadLastPlayerMachine();
		Assert.Equal("TEST-01", playerParameter._machineNameMain);
		Assert.Equal(code, playerParameter._partsCodeMain);
	}

	[Fact]
	public void ClassPointsOpenTheSecretsUnlessKeptSecret()
	{
		playerParameter.saveSingleData(false, "1_4", 1);
		Assert.False(playerParameter.checkSecretParts01());
		playerParameter.saveSingleData(true, "2_1", 1);
		config._keepSecret = true;
		Assert.False(playerParameter.checkSecretParts01());
		config._keepSecret = false;
		Assert.True(playerParameter.checkSecretParts01());
		Assert.Equal(1, SaveData.GetInt("secret01", 0));
		Assert.Equal(3, playerParameter.checkPlayableClass(false));

		for (int i = 1; i <= 10; i++)
		{
			playerParameter.saveSingleData(true, i + "_1", i == 10 ? 3 : 1);
			for (int j = 1; j <= 4; j++) playerParameter.saveSingleData(false, i + "_" + j, j == 4 && i > 5 ? 2 : 1);
		}
		Assert.Equal(28, playerParameter.checkPlayableClass(true));
		Assert.Equal(115, playerParameter.checkPlayableClass(false));
		config._keepSecret = true;
		Assert.False(playerParameter.checkExrace());
		config._keepSecret = false;
		Assert.True(playerParameter.checkExrace());
		playerParameter.saveSingleData(true, "10_1", 2);
		Assert.Equal(29, playerParameter.checkPlayableClass(true));
		SaveData.SetInt("gp_9_1", 0);
		SaveData.SetInt("gp_8_1", 0);
		Assert.Equal(23, playerParameter.checkPlayableClass(true));
		Assert.False(playerParameter.checkExrace());
	}
}
