/*
 * Loads the machine saved in the selected save slot into the machine and weapon builders and into
 * either the main or the sub loadout in playerParameter. openWin and openClose hide or show two
 * optional objects and set shared loading flags. Both public load methods check that the slot
 * holds a machine, fade the UI out and start loadMD only when no load is already running. loadMD
 * waits for the shared _fleezeControl counter to reach zero and holds it while the builders
 * rebuild.
 */
using UnityEngine;
using System.Collections;

public class dataloadStandalone : MonoBehaviour {
	public buildMachine _buildMachine;
	public buildWeapon _buildWepL;
	public buildWeapon _buildWepR;
	public machineBuildingData _buildData;
	public TweenAlpha _uiAlpha;
	/// <summary>
	/// Set before loadMD starts and cleared only at its end, so a second press cannot start a
	/// parallel load.
	/// </summary>
	private bool _running;
	public GameObject _misc;
	public GameObject _misc2;


	public void openWin() {
		if(_misc != null) {
			_misc.SetActive(false);
		}
		if(_misc2 != null) {
			_misc2.SetActive(false);
		}
		
		commonVariables._isShowLoading = true;
		
		SoundManager.Instance.PlaySE(3);
	}
	
	public void openClose() {
		if(_misc != null) {
			_misc.SetActive(true);
		}
		if(_misc2 != null) {
			_misc2.SetActive(true);
		}
		
		commonVariables._isShowLoading = false;
		
		commonVariables._cameraActionStop = false;
		
		SoundManager.Instance.PlaySE(2);
	}



	public void loadMachineDataMain() {
		string _tempKey = "slot_" + commonVariables._currentSelectedSaveSlot + "_machine";
		// The "none" default marks an empty slot: the method plays sound 2 and returns before any
		// fade or load.
		if(SaveData.GetString(_tempKey, "none") == "none") {
			SoundManager.Instance.PlaySE(2);
			return;
		}
		_uiAlpha.PlayReverse();


		// A press during a running load still fades the UI and plays sound 0, but starts no second
		// coroutine.
		if(!_running) {
			_running = true;


			StartCoroutine(loadMD(true));


		}

		SoundManager.Instance.PlaySE(0);
	}

	public void loadMachineDataSub() {
		string _tempKey = "slot_" + commonVariables._currentSelectedSaveSlot + "_machine";
		if(SaveData.GetString(_tempKey, "none") == "none") {
			SoundManager.Instance.PlaySE(2);
			return;
		}
		_uiAlpha.PlayReverse();


		if(!_running) {
			_running = true;


			StartCoroutine(loadMD(false));


		}

		SoundManager.Instance.PlaySE(0);
	}


	IEnumerator loadMD(bool _isMain) {
		Debug.Log("fCtrl: " + commonVariables._fleezeControl);

		yield return new WaitForSeconds(0.2f);


		// Waits until no other holder has the counter; a negative value is reset to 0, so after
		// the increment it is 1.
		while(true) {
			if(commonVariables._fleezeControl <= 0) {
				commonVariables._fleezeControl = 0;
				break;
			}
			yield return null;
		}
		commonVariables._fleezeControl++;

		yield return new WaitForSeconds(0.2f);


		string _tempKey = "slot_" + commonVariables._currentSelectedSaveSlot + "_machine";
		_buildMachine._partsCode = SaveData.GetString(_tempKey, string.Empty);
		if(_isMain) {
			playerParameter._partsCodeMain = _buildMachine._partsCode;
		}else {
			playerParameter._partsCodeSub = _buildMachine._partsCode;
		}
		yield return null;


		string _tempKey2 = "slot_" + commonVariables._currentSelectedSaveSlot + "_color";
		_buildData._colorCode = SaveData.GetString(_tempKey2, string.Empty);
		if(_isMain) {
			playerParameter._colorMain = _buildData._colorCode;
		}else {
			playerParameter._colorSub = _buildData._colorCode;
		}
		Debug.Log("ld: " + _buildData._colorCode);
		yield return null;


		string _tempKey3 = "slot_" + commonVariables._currentSelectedSaveSlot + "_Lwep";
		string _tempWepCode = SaveData.GetString(_tempKey3, string.Empty);
		// An empty weapon code keeps the previous weapon code, while machine and color codes are
		// assigned even when empty.
		if(_tempWepCode != string.Empty) {
			_buildWepL._partsCode = _tempWepCode;
			if(_isMain) {
				playerParameter._wepLCodeMain = _tempWepCode;
			}else {
				playerParameter._wepLCodeSub = _tempWepCode;
			}
		}
		yield return null;
		string _tempKey4 = "slot_" + commonVariables._currentSelectedSaveSlot + "_Rwep";
		string _tempWepCode2 = SaveData.GetString(_tempKey4, string.Empty);
		if(_tempWepCode2 != string.Empty) {
			_buildWepR._partsCode = _tempWepCode2;
			if(_isMain) {
				playerParameter._wepRCodeMain = _tempWepCode2;
			}else {
				playerParameter._wepRCodeSub = _tempWepCode2;
			}
		}


		yield return null;
		string _tempKey5 = "slot_" + commonVariables._currentSelectedSaveSlot + "_name";
		if(_isMain) {
			playerParameter._machineNameMain = SaveData.GetString(_tempKey5, string.Empty);
		}else {
			playerParameter._machineNameSub = SaveData.GetString(_tempKey5, string.Empty);
		}



		// Each builder is flagged, and the loop below waits until all three report _isComplete.
		_buildMachine._rebuildSw = true;
		_buildWepL._rebuildSw = true;
		_buildWepR._rebuildSw = true;
		yield return null;

		commonVariables._alwaysRepaintMode = true;
		while(!_buildMachine._isComplete || !_buildWepL._isComplete || !_buildWepR._isComplete) {
			yield return null;
		}
		yield return new WaitForSeconds(1.5f);
		commonVariables._alwaysRepaintMode = false;

		// Releases the counter taken before loading, so waiting loaders can continue.
		commonVariables._fleezeControl--;


		_running = false;



		playerParameter.saveLastPlayerMachine();
	}
}
