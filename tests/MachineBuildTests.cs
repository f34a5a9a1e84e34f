using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Machines and weapons built from parts codes: the part prefabs come from the parts data file, the stats from the parts.
public class MachineBuildTests : IDisposable
{
	// playerParameter's default main and sub machines and weapons (presets rows 0 and 1 hold the same codes; other tests change playerParameter's)
	static readonly string[] _codes = { presets.presetN[0, 4], presets.presetN[1, 4], presets.presetN[0, 2], presets.presetN[0, 3], presets.presetN[1, 2], presets.presetN[1, 3] };

	public MachineBuildTests()
	{
		EngineHost.ResourceLoader = Prefabs.Load;
		EngineHost.Reset(Directory.CreateTempSubdirectory("mecha").FullName);
		Host.FreshStatics();
		PhotonNetwork.ResetServer();
		Dispose();
	}

	// the shared state as a session starts: the default codes, the menus
	public void Dispose()
	{
		commonVariables._currentPlace = 0;
		commonVariables._fleezeControl = 0;
		commonVariables._buildRefreshing = 0;
		commonVariables._cv_raceStatus = 0;
		buildMachine._statusCalcLock = false;
		PhotonNetwork.offlineMode = true;
		playerParameter._partsCodeMain = _codes[0]; playerParameter._partsCodeSub = _codes[1];
		playerParameter._wepLCodeMain = _codes[2]; playerParameter._wepRCodeMain = _codes[3];
		playerParameter._wepLCodeSub = _codes[4]; playerParameter._wepRCodeSub = _codes[5];
	}

	static buildMachine rig(string parts, string wepL, string wepR)
	{
		buildMachine bm = Prefabs.MachineRig(null);
		Wiring.Activate();
		bm._autoBuildLock = bm._buildWepL._autoBuildLock = bm._buildWepR._autoBuildLock = true;
		build(bm, parts, wepL, wepR);
		return bm;
	}

	static void build(buildMachine bm, string parts, string wepL, string wepR)
	{
		bm._partsCode = parts; bm._buildWepL._partsCode = wepL; bm._buildWepR._partsCode = wepR;
		bm._rebuildSw = bm._buildWepL._rebuildSw = bm._buildWepR._rebuildSw = true;
		EngineHost.Frame();
		while (!bm._isComplete || !bm._buildWepL._isComplete || !bm._buildWepR._isComplete) EngineHost.Frame();
	}

	// the parts placed on the body (not the head, not the weapons)
	static partsData[] bodyParts(buildMachine bm)
	{
		return bm.GetComponentsInChildren<partsData>(true).Where(p => !p.name.StartsWith("head") && p.gameObject.GetComponentInParent<weaponSystem>() == null).ToArray();
	}

	static float weightOf(partsData p)
	{
		return p._armor + p._energyCapcity + p._generation + p._processing + p._lockRange + p._maxSpeed + p._maxWeight + p._corneringForce + p._bstForce + p._sbstForce + p._etc + p._absorbEnergy;
	}

	static partsData prefab(string path) { return ((GameObject)Resources.Load(path)).GetComponent<partsData>(); }

	[Fact]
	public void TheDefaultMainMachineBuildsWithStatsThatFollowItsParts()
	{
		buildMachine bm = rig(_codes[0], _codes[2], _codes[3]);
		machineStatus st = bm._status;
		partsData[] parts = bodyParts(bm);
		Assert.Equal(38, parts.Length);
		Assert.Equal(5, parts.First(p => p.name == "J14_01")._connectors.Count(c => c.childCount > 1));
		Assert.NotNull(bm._neck.transform.Cast<Transform>().FirstOrDefault(t => t.name == "head01(Clone)"));
		Assert.Equal(config._fWeight + config._pbWeight * parts.Sum(weightOf), st._currentWeight, 2);
		Assert.Equal(config._fMaxWeight + config._pbMaxWeight * parts.Sum(p => p._maxWeight), st._maxWeight, 2);
		float shields = Mathf.RoundToInt(bm._buildWepL._wepSys._wepShield) + Mathf.RoundToInt(bm._buildWepR._wepSys._wepShield);
		Assert.Equal(config._fArmor + config._pbArmor * parts.Sum(p => p._armor) + shields, st._maxHealth);
		Assert.Equal(config._fEnergy + config._pbEnergyCapcity * parts.Sum(p => p._energyCapcity), st._maxEnergy, 2);
		Assert.Equal(config._fSpeed + config._pbMaxSpeed * parts.Sum(p => p._maxSpeed), st._thrust, 2);
		Assert.Equal(config._fGenerator + config._pbGeneration * parts.Sum(p => p._generation), st._defaultGenerator, 2);
		Assert.Equal(config._fProcessing + config._pbProcessing * parts.Sum(p => p._processing), st._processingSpeed, 2);
		Assert.Equal(config._fLockrange + config._pbLockRange * parts.Sum(p => p._lockRange), st._lockonRange, 2);
		Assert.Equal(config._fBoost + config._pbBstForce * parts.Sum(p => p._bstForce), st._boostForce, 2);
		Assert.Equal(config._fSboost + config._pbSbstForce * parts.Sum(p => p._sbstForce), st._sideBoostForce, 2);
		Assert.Equal(config._fCornering + config._pbCorneringForce * parts.Sum(p => p._corneringForce), st._corneringForce, 2);
		Assert.True(st._thrust > config._fSpeed && st._lockonRange > config._fLockrange && st._boostForce > config._fBoost && st._corneringForce > config._fCornering);

		// the first left-leg thruster T03_01 swapped for T01_03: the weight moves by the difference of the two parts
		float before = st._currentWeight;
		build(bm, "T1800103" + _codes[0].Substring(8), _codes[2], _codes[3]);
		Assert.Equal(before + config._pbWeight * (weightOf(prefab("models/parts/main/T01_03")) - weightOf(prefab("models/parts/main/T03_01"))), st._currentWeight, 2);
		Assert.NotEqual(before, st._currentWeight);
		Assert.Equal("T01_03", bm._leftLegConnector[0].GetComponentInChildren<partsData>().name);
	}

	[Fact]
	public void AWeaponBuildsWithStatsFromItsParts()
	{
		buildMachine bm = rig(_codes[0], _codes[2], _codes[4]);
		weaponSystem left = bm._buildWepL._wepSys, right = bm._buildWepR._wepSys;
		partsData[] parts = bm._buildWepL._rootObj.GetComponentsInChildren<partsData>(true).Where(p => p.gameObject != bm._buildWepL._rootObj).ToArray();
		Assert.Equal(new[] { "E01_01", "A01_01", "A01_01", "A02_01", "F01_01", "G01_01", "S01_01", "G05_01", "A01_02", "A01_03" }, parts.Select(p => p.name).ToArray());
		Assert.Equal(config._wbWeight * parts.Sum(p => p._wArmor + p._wCapacity + p._wCooling + p._wGeneration + p._wEtc + p._wAddSpd + p._wAddTime + p._wAddWeight), left._wepWeight, 2);
		Assert.Equal(config._wbCapacity * parts.Sum(p => p._wCapacity), left._wepCapacity, 2);
		Assert.Equal(prefab("models/parts/weapon/E01_01")._wPow, left._wepPowBase);
		Assert.True(left._wepLockonable);
		Assert.True(bm._buildWepL._cover[0].activeInHierarchy && bm._buildWepL._cover[1].activeInHierarchy);
		Assert.False(bm._buildWepR._cover[0].activeInHierarchy || bm._buildWepR._cover[1].activeInHierarchy);
		Assert.NotEqual(left._wepWeight, right._wepWeight);
		Assert.True(right._wepWeight >= 500 && right._wepWeight <= 4000 && left._wepWeight >= 500);
	}

	[Fact]
	public void InARaceAMachineOutsideTheRegulationIsReplacedByTheFirstPreset()
	{
		// the player's racing machine: its sub form is empty (too light), its main form is the default
		string empty = string.Concat(Enumerable.Repeat("EDAL", 38)) + "0101";
		playerParameter._partsCodeSub = empty;
		commonVariables._currentPlace = 1;
		commonVariables._raceMode = 2;
		commonVariables._otherPlayers = new GameObject[6];
		commonVariables._onlinePlayerBuildingData = new string[6, 5];
		GameObject machine = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Player3"));
		machineInitialize init = machine.GetComponent<machineInitialize>();
		init._isMine = true;
		init._fixedTransform = true;
		EngineHost.Post(init.initMachine);	// as racingSystem does, inside a frame
		machineStatus st = machine.GetComponent<machineStatus>();
		for (int i = 0; i < 60 * 20 && st._rsParamBackupMain == null; i++) EngineHost.Frame();
		Assert.Equal(presets.presetN[0, 4], playerParameter._partsCodeSub);
		Assert.Equal(presets.presetN[0, 3], playerParameter._wepLCodeSub);
		float sub = st._rsParamBackupSub[1] + st._rsParamBackupSub[2] + st._rsParamBackupSub[3];
		Assert.InRange(sub, 8000f, st._rsParamBackupSub[0]);
		Assert.Equal(_codes[0], playerParameter._partsCodeMain);
		Assert.Equal(_codes[0], init._buildMachine._partsCode);
		Assert.Equal(playerParameter._currentWeight, st._currentWeight);
		Assert.Same(machine, commonVariables._otherPlayers[0]);
		Assert.Contains("Offline Init Player Machine", EngineHost.Log);
	}
}
