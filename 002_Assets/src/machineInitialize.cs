/*
 * Sets up one racing machine when its scene object starts: the local player, a remote human
 * player, an offline CPU, a networked CPU, or a rebuild for the result screen. Each path picks a
 * slot number, records the machine in commonVariables._otherPlayers and copies its build codes
 * into row _myNumber of commonVariables._onlinePlayerBuildingData. Each path hands part codes to
 * the three builders (body, left and right weapon) and sets _rebuildSw. It then polls _isComplete
 * on all three before setting off the explosion effects and releasing the kinematic Rigidbody.
 * Player paths build the sub form first and then the main form.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One instance sits on each machine object; the inspector fields link it to the components that it
/// switches on or feeds with build data.
/// </summary>
public class machineInitialize : MonoBehaviour {
	public bool _isMine;
	public bool _isOnlinePlayer;
	public autoCruise _autoCruise;
	public aiMaster _aiMaster;
	public movingPlayer _movingPlayer;
	public GameObject _minimapPlayer;
	public GameObject _minimapOthers;
	public GameObject _camera;
	public attitudeControl _attitudeControl;
	public distortionControler _distortionControler;
	public statusManagement _statusManagement;
	public myAnimControl _myAnimControl;
	public lockonSystem _lockonSystem;
	public weaponSystem _weaponSystemL;
	public weaponSystem _weaponSystemR;
	public breakExplosion _breakExplosion;
	public MeshExploder _rsExplosion;
	/// <summary>
	/// initMyPlayerMachine turns on indices 0 to 8, so this array needs at least nine entries.
	/// </summary>
	public GameObject[]  _effects;
	public machineStatus _machineStatus;
	public GameObject _refProbe;
	public machineBuildingData _buildData;
	public buildMachine _buildMachine;
	/// <summary>
	/// Read by quality level: level 2 uses indices 0 and 1, level 1 uses only index 0.
	/// </summary>
	public GameObject[]  _subLights;
	public buildWeapon _buildWepL;
	public buildWeapon _buildWepR;
	public GameObject _audioListener;
	public PhotonView _photonview;
	/// <summary>
	/// Sent by the scene-view owner through the initNetworkCPU RPC, where it becomes the slot
	/// number.
	/// </summary>
	public int _onlineAInum;
	/// <summary>
	/// Sent with _onlineAInum; initNetworkCPU uses it directly as the zero-based preset row.
	/// </summary>
	public int _onlineAIrnd;
	/// <summary>
	/// When true, the Rigidbody stays kinematic, and the movement components are not enabled for
	/// the local player or the AI.
	/// </summary>
	public bool  _fixedTransform;
	/// <summary>
	/// Selects the result-screen path in Start; it also skips the first build wait in
	/// initMyPlayerMachine and blocks the CPU and network-player coroutines in initMachine.
	/// </summary>
	public bool  _gpInit;

	/// <summary>
	/// Starts the networked setup only when online and commonVariables._currentPlace is 1; in
	/// offline mode, nothing here runs unless _gpInit is set.
	/// </summary>
	void Start () {
		if(_gpInit)
		{
			StartCoroutine(initGpResult());
		}
		else
		{
			if(	!PhotonNetwork.offlineMode && commonVariables._currentPlace == 1 && !_gpInit){
				// A remote player's own object: its name becomes the owner's nickname, whose first
				// character initMachine later reads as the slot.
				if(!_photonview.isMine){
					if(!_photonview.isSceneView){
						_isOnlinePlayer = true;
						this.gameObject.name = _photonview.owner.NickName;
						initMachine();
					}
				}else{
					// For the local non-scene object, Start only sets the name here; initMachine
					// is not called in this method for that case.
					if(!_photonview.isSceneView){
						this.gameObject.name = _photonview.owner.NickName;
					}else{
						_isOnlinePlayer = false;
						// A scene-owned object whose view is ours is an online CPU; sending to All
						// runs initNetworkCPU on every client, including this one, so all clients
						// agree on its slot and build.
						_photonview.RPC("initNetworkCPU",PhotonTargets.All,_onlineAInum,_onlineAIrnd);				
					}
				}
			}
		}
	}

	/// <summary>
	/// Chooses the slot and the init coroutine; it must run after _isMine and _isOnlinePlayer are
	/// set.
	/// </summary>
	public void initMachine(){
		if(_isMine){
			StartCoroutine(initMyPlayerMachine());
		}else{
			if(!PhotonNetwork.offlineMode && _isOnlinePlayer){
				// The slot comes from the nickname's first digit minus one, so nickname "3abc"
				// gives slot 2; a non-digit first character makes int.Parse throw.
				_machineStatus._myNumber = int.Parse(_photonview.owner.NickName.Substring(0,1))-1;
				commonVariables._otherPlayers[_machineStatus._myNumber] = this.gameObject;
			}else{
				// Offline machines take the first empty slot from 1 upward; slot 0 is left for the
				// local player. If every slot is full, _myNumber keeps its previous value.
				for(int i=1;i<commonVariables._currentRacingPlayerNumbers;i++){
					if(commonVariables._otherPlayers[i] == null){
						commonVariables._otherPlayers[i] = this.gameObject;
						_machineStatus._myNumber = i;
						break;
					}
				}
			}
			if(PhotonNetwork.offlineMode && !_gpInit){
				StartCoroutine(initCPU());
				_minimapOthers.SetActive(true);
			}else if(!_gpInit && _isOnlinePlayer){
				_minimapOthers.SetActive(true);
				StartCoroutine(initNetworkPlayer());
			}
		}
	}

	/// <summary>
	/// Builds the local machine twice, first with the sub codes and then with the main codes, and
	/// only then turns on the camera and physics.
	/// </summary>
	IEnumerator initMyPlayerMachine () {
		_audioListener.SetActive(true);
		// Waits one frame after enabling the listener before the Rigidbody and the other
		// components are touched.
		yield return null;
		Rigidbody _rigid = this.GetComponent<Rigidbody>();
		_rigid.isKinematic = true;
		if(!_fixedTransform){
			_movingPlayer.enabled = true;
			_attitudeControl._isMine = true;
			_minimapPlayer.SetActive(true);
			_autoCruise._isMine = true;
			_autoCruise._enebledAutocruise = false;
			_autoCruise.enabled = true;
		}
		_effects[0].SetActive(true);
		_effects[1].SetActive(true);
		_effects[2].SetActive(true);
		_effects[3].SetActive(true);
		_effects[4].SetActive(true);
		_effects[5].SetActive(true);
		_effects[6].SetActive(true);
		_effects[7].SetActive(true);
		_effects[8].SetActive(true);
		_distortionControler._isMine = true;
		_statusManagement._isMine = true;
		_statusManagement._currentFormIsMain = false;
		_myAnimControl._isMine = true;
		_lockonSystem._isMine = true;
		_weaponSystemL._isMine = true;
		_weaponSystemR._isMine = true;
		_breakExplosion._isMine = true;
		if(PhotonNetwork.offlineMode){
			Debug.Log ("Offline Init Player Machine");
			_machineStatus._myNumber = 0;
			commonVariables._otherPlayers[0] = this.gameObject;
		}else{
			// Uses the same nickname rule as initMachine; the offline branch above fixes the slot
			// at 0.
			_machineStatus._myNumber = int.Parse(_photonview.owner.NickName.Substring(0,1))-1;
		}
		commonVariables._otherPlayers[_machineStatus._myNumber] = this.gameObject;
		// Columns 0 to 4 hold body, left weapon, right weapon, color and name; initGpResult reads
		// the same row back.
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,0] = playerParameter._partsCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,1] = playerParameter._wepLCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,2] = playerParameter._wepRCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,3] = playerParameter._colorMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,4] = gameObject.name;
		// Trial mode in race mode 3 builds from preset row 1 first; the check at the second phase
		// is the exact negation, so row 0 is then used.
		if(config._trialMode && commonVariables._raceMode==3){
			_buildMachine._partsCode = presets.presetN[1,4];
			_buildWepL._partsCode = presets.presetN[1,2];
			_buildWepR._partsCode = presets.presetN[1,3];
		}else{
			_buildData._colorCode = playerParameter._colorMain;
			_buildMachine._partsCode = playerParameter._partsCodeSub;
			_buildWepL._partsCode = playerParameter._wepLCodeSub;
			_buildWepR._partsCode = playerParameter._wepRCodeSub;
		}
		_buildMachine._isMine = true;
		if(config._gBaseQuality == 2){
			_subLights[0].SetActive(true);
			_subLights[1].SetActive(true);
		}else if(config._gBaseQuality == 1){
			_subLights[0].SetActive(true);
		}
		// Layer 8 marks this object as the local player's.
		this.gameObject.layer = 8;
		commonVariables._myPlayer = this.gameObject;
		// A shared counter raised while any machine builds and lowered once it finishes; the other
		// init paths use the same increment and decrement pair.
		commonVariables._fleezeControl++;
		// The one-second wait lets the builders react to the new codes before _isComplete is
		// polled, so a stale true from an earlier build is not taken as finished.
		yield return new WaitForSeconds(1f);
		if(!_gpInit){
			while(!_buildMachine._isComplete || !_buildWepL._isComplete || !_buildWepR._isComplete){
				yield return null;
			}
		}
		// The false flag comes before the first-form explosion and true after the main rebuild;
		// _maxHealthSub takes the health read between the two builds.
		_machineStatus.setStatusBackup(false);
		_breakExplosion._meshExploder.Explode();
		yield return new WaitForSeconds(0.3f);
		_rsExplosion.Explode ();
		_machineStatus._maxHealthSub = _machineStatus._maxHealth;
		if(!config._trialMode || commonVariables._raceMode!=3){
			_buildMachine._partsCode = playerParameter._partsCodeMain;
			_buildWepL._partsCode = playerParameter._wepLCodeMain;
			_buildWepR._partsCode = playerParameter._wepRCodeMain;
		}else{
			Debug.Log ("#TRIAL MODE_FIXED MACHINE");
			_buildMachine._partsCode = presets.presetN[0,4];
			_buildWepL._partsCode = presets.presetN[0,2];
			_buildWepR._partsCode = presets.presetN[0,3];
		}
		// Set before the main rebuild so status handling treats the second build as the main form.
		_statusManagement._currentFormIsMain = true;
		_buildMachine._rebuildSw = true;
		_buildWepR._rebuildSw = true;
		_buildWepL._rebuildSw = true;
		yield return new WaitForSeconds(1f);
		while(!_buildMachine._isComplete || !_buildWepL._isComplete || !_buildWepR._isComplete){
			yield return null;
		}
		_machineStatus.setStatusBackup(true);
		_camera.SetActive(true);
		commonVariables._fleezeControl--;
		if(!_fixedTransform){
			_rigid.isKinematic = false;
		}
		// Physics is released and stats are loaded only after the main build reports complete.
		_machineStatus.statusLoader();
	}

	/// <summary>
	/// Runs the same two-phase build for a remote human, reading every code from the owner's Photon
	/// custom properties.
	/// </summary>
	IEnumerator initNetworkPlayer () {
		Rigidbody _rigid = this.GetComponent<Rigidbody>();
		_rigid.isKinematic = true;
		_autoCruise._enebledAutocruise = false;
		ExitGames.Client.Photon.Hashtable _hash = _photonview.owner.CustomProperties; 
		// Each value is cast straight to string, so the owner must have set all eight keys before
		// this runs.
		_buildData._partsCodeMain = (string)_hash["pcm"];
		_buildData._partsCodeSub = (string)_hash["pcs"];
		_buildData._wepLCodeMain = (string)_hash["wlm"];
		_buildData._wepLCodeSub = (string)_hash["wls"];
		_buildData._wepRCodeMain = (string)_hash["wrm"];
		_buildData._wepRCodeSub = (string)_hash["wrs"];
		_buildData._colorMain = (string)_hash["crm"];
		_buildData._colorSub = (string)_hash["crs"];
		// The main color is used for both forms; the sub color is stored but not applied here.
		_buildData._colorCode = _buildData._colorMain;
		_buildMachine._partsCode = _buildData._partsCodeSub;
		_buildWepL._partsCode = _buildData._wepLCodeSub;
		_buildWepR._partsCode = _buildData._wepRCodeSub;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,0] = _buildData._partsCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,1] = _buildData._wepLCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,2] = _buildData._wepRCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,3] = _buildData._colorMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,4] = gameObject.name;
		commonVariables._fleezeControl++;
		yield return new WaitForSeconds(1f);
		while(!_buildMachine._isComplete || !_buildWepL._isComplete || !_buildWepR._isComplete){
			yield return null;
		}
		_machineStatus.setStatusBackup(false);
		_breakExplosion._meshExploder.Explode();
		yield return new WaitForSeconds(0.3f);
		_rsExplosion.Explode ();
		_machineStatus._maxHealthSub = _machineStatus._maxHealth;
		_buildMachine._partsCode = _buildData._partsCodeMain;
		_buildWepL._partsCode = _buildData._wepLCodeMain;
		_buildWepR._partsCode = _buildData._wepRCodeMain;
		_buildMachine._rebuildSw = true;
		_buildWepR._rebuildSw = true;
		_buildWepL._rebuildSw = true;
		yield return new WaitForSeconds(1f);
		while(!_buildMachine._isComplete || !_buildWepL._isComplete || !_buildWepR._isComplete){
			yield return null;
		}
		_machineStatus.setStatusBackup(true);
		commonVariables._fleezeControl--;
		_rigid.isKinematic = false;
		_machineStatus.statusLoader();
		yield return null;
		Debug.Log ("network player init");
	}
		
	/// <summary>
	/// Two frame waits come first so that initMachine has assigned _machineStatus._myNumber in
	/// every slot before the table lookups.
	/// </summary>
	IEnumerator initCPU () {
		yield return null;
		yield return null;
		// A _cpuUsing entry is a type digit followed by a one-based row: "012" gives type 0 and
		// row 11. Types 0, 1 and 2 pick their tables, and any other digit picks presetT.
		int _type = int.Parse(commonVariables._cpuUsing[_machineStatus._myNumber].Substring(0,1));
		int _n = int.Parse (commonVariables._cpuUsing [_machineStatus._myNumber].Substring (1)) - 1;
		string[,] _cpr = null;
		if(_type == 0){
			_cpr = presets.presetN;
		}else if(_type == 1){
			_cpr = presets.presetS;
		}else if(_type == 2){
			_cpr = presets.presetB;
		}else{
			_cpr = presets.presetT;
		}
		gameObject.name = _cpr[_n,6];
		// Replaces the preset name's first character with the slot number; for slot 2, "9Name"
		// becomes "2Name", which keeps the leading-digit convention used for nicknames.
		gameObject.name = _machineStatus._myNumber + gameObject.name.Substring(1);
		if(_type == 0 && _n == 37){
			_aiMaster._isJkr = true;
		}
		// Offline CPU levels start at slot 1, so slot 1 reads index 0.
		_aiMaster._cpuLevel = commonVariables._cpuLevel[_machineStatus._myNumber-1];
		// Column 1 packs fixed-width digits. For "51234056071", accuracy is 5, boost is 12,
		// priority "34" becomes 3.4, side boost is 5, brake "60" becomes 6.0, override is on (7 is
		// not 0) and character is 1. The string needs at least 11 characters.
		_aiMaster._pAccuracy = float.Parse(_cpr[_n,1].Substring(0,1));
		_aiMaster._pBstEn = float.Parse(_cpr[_n,1].Substring(1,2));
		_aiMaster._pBstPriority = float.Parse(_cpr[_n,1].Substring(3,2)) * 0.1f;
		_aiMaster._pSidebstEn = float.Parse(_cpr[_n,1].Substring(5,2));
		_aiMaster._pBrake = float.Parse(_cpr[_n,1].Substring(7,2)) * 0.1f;
		bool _or = true;
		if(int.Parse(_cpr[_n,1].Substring(9,1)) == 0){
			_or = false;
		}
		_aiMaster._pUseOverride = _or;
		_aiMaster._pAiCharacter = int.Parse(_cpr[_n,1].Substring(10,1));

		// Columns 2 to 5 give left weapon, right weapon, body and color; a CPU builds only once,
		// with its main codes.
		_buildData._partsCodeMain = _cpr[_n,4];
		_buildData._wepLCodeMain = _cpr[_n,2];
		_buildData._wepRCodeMain = _cpr[_n,3];
		_buildData._colorMain = _cpr[_n,5];
		_buildData._colorCode = _buildData._colorMain;
		_buildMachine._partsCode = _buildData._partsCodeMain;
		_buildWepL._partsCode = _buildData._wepLCodeMain;
		_buildWepR._partsCode = _buildData._wepRCodeMain;
		// Set before _rebuildSw is raised a frame later, so only this explicit rebuild request
		// applies.
		_buildMachine._autoBuildLock = true;
		_buildWepL._autoBuildLock = true;
		_buildWepR._autoBuildLock = true;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,0] = _buildData._partsCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,1] = _buildData._wepLCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,2] = _buildData._wepRCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,3] = _buildData._colorMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,4] = gameObject.name;
		yield return null;
		Rigidbody _rigid = this.GetComponent<Rigidbody>();
		_rigid.isKinematic = true;
		_autoCruise._enebledAutocruise = false;
		_buildMachine._rebuildSw = true;
		_buildWepR._rebuildSw = true;
		_buildWepL._rebuildSw = true;
		yield return new WaitForSeconds(1f);
		while(!_buildMachine._isComplete || !_buildWepL._isComplete || !_buildWepR._isComplete){
			yield return null;
		}
		_breakExplosion._meshExploder.Explode();
		yield return new WaitForSeconds(1f);
		if(commonVariables._raceMode == 3){
			// Race mode 3 reads a two-digit start position per slot from _defaultPositions: slot 1
			// uses characters 0 and 1, slot 2 uses 2 and 3. statusLoader is skipped in that mode.
			_aiMaster._autoCruise._startPosition = int.Parse (commonVariables._defaultPositions.Substring(_machineStatus._myNumber*2-2, 2));
			yield return null;
		}else{
			_machineStatus.statusLoader();
		}
		if(!_fixedTransform){
			_rigid.isKinematic = false;
			_aiMaster.enabled = true;
			_autoCruise._enebledAutocruise = true;
		}
	}

	/// <summary>
	/// Runs on every client. It differs from initCPU: the row is the _ait argument taken as
	/// zero-based, the level comes from characters 1 and 2 of the _cpuUsing entry, and
	/// _pAiCharacter is not set.
	/// </summary>
	[PunRPC]
	public void initNetworkCPU(int _myNum, int _ait,PhotonMessageInfo info) {
		_machineStatus._myNumber = _myNum;
		commonVariables._otherPlayers[_machineStatus._myNumber] = this.gameObject;
		// _myNum 2 gives "3AI PLAYER # 3"; the leading digit is the slot plus one, matching the
		// nickname rule.
		this.gameObject.name = (_myNum+1) + "AI PLAYER # " + (_myNum+1);
		int _n = _ait;
		int _type = int.Parse(commonVariables._cpuUsing[_myNum].Substring(0,1));
		string[,] _cpr = null;
		if(_type == 0){
			_cpr = presets.presetN;
		}else if(_type == 1){
			_cpr = presets.presetS;
		}else if(_type == 2){
			_cpr = presets.presetB;
		}else{
			_cpr = presets.presetT;
		}
		if(_type == 0 && _n == 37){
			_aiMaster._isJkr = true;
		}
		_aiMaster._cpuLevel = int.Parse(commonVariables._cpuUsing[_myNum].Substring(1,2));
		_aiMaster._pAccuracy = float.Parse(_cpr[_n,1].Substring(0,1));
		_aiMaster._pBstEn = float.Parse(_cpr[_n,1].Substring(1,2));
		_aiMaster._pBstPriority = float.Parse(_cpr[_n,1].Substring(3,2)) * 0.1f;
		_aiMaster._pSidebstEn = float.Parse(_cpr[_n,1].Substring(5,2));
		_aiMaster._pBrake = float.Parse(_cpr[_n,1].Substring(7,2)) * 0.1f;
		bool _or = true;
		if(int.Parse(_cpr[_n,1].Substring(9,1)) == 0){
			_or = false;
		}
		_aiMaster._pUseOverride = _or;

		_buildData._partsCodeMain = _cpr[_n,4];
		_buildData._wepLCodeMain = _cpr[_n,2];
		_buildData._wepRCodeMain = _cpr[_n,3];
		_buildData._colorMain = _cpr[_n,5];
		_buildData._colorCode = _buildData._colorMain;
		_buildMachine._partsCode = _buildData._partsCodeMain;
		_buildWepL._partsCode = _buildData._wepLCodeMain;
		_buildWepR._partsCode = _buildData._wepRCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,0] = _buildData._partsCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,1] = _buildData._wepLCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,2] = _buildData._wepRCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,3] = _buildData._colorMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,4] = gameObject.name;
		_buildMachine._autoBuildLock = true;
		_buildWepL._autoBuildLock = true;
		_buildWepR._autoBuildLock = true;
		StartCoroutine(setNetworkCPU());
	}

	/// <summary>
	/// Shares the build-wait-explode sequence with initCPU, but only the view owner turns on
	/// autocruise, while every client enables _aiMaster and calls startInitSys.
	/// </summary>
	IEnumerator setNetworkCPU () {
		Rigidbody _rigid = this.GetComponent<Rigidbody>();
		_rigid.isKinematic = true;
		_buildMachine._rebuildSw = true;
		_buildWepR._rebuildSw = true;
		_buildWepL._rebuildSw = true;
		yield return new WaitForSeconds(1f);
		while(!_buildMachine._isComplete || !_buildWepL._isComplete || !_buildWepR._isComplete){
			yield return null;
		}
		_breakExplosion._meshExploder.Explode();
		yield return new WaitForSeconds(1f);
		_rigid.isKinematic = false;
		_aiMaster.enabled = true;
		_minimapOthers.SetActive(true);
		_machineStatus.statusLoader();
		yield return null;
		if(_photonview.isMine){
			_autoCruise._enebledAutocruise = true;
		}
		_aiMaster.startInitSys();
	}
		

	
	
	
	
	
	
	
	
	
	
	
	
	
	/****************** RESULT GAME *********************/
	IEnumerator initGpResult () {
		// Two frames pass before the stored build row for _machineStatus._myNumber is read, so the
		// slot must already be set and the row filled by an earlier init.
		yield return null;
		yield return null;
		_buildData._partsCodeMain = commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,0];
		_buildData._wepLCodeMain = commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,1];
		_buildData._wepRCodeMain = commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,2];
		_buildData._colorMain = commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,3];
		_buildData._colorCode = _buildData._colorMain;
		// Column 4 holds the name stored when the machine was first set up.
		gameObject.name = commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber,4];
		_buildMachine._partsCode = _buildData._partsCodeMain;
		_buildWepL._partsCode = _buildData._wepLCodeMain;
		_buildWepR._partsCode = _buildData._wepRCodeMain;
		_buildMachine._autoBuildLock = true;
		_buildWepL._autoBuildLock = true;
		_buildWepR._autoBuildLock = true;
		yield return null;
		// Ends after requesting the rebuild; it does not wait for _isComplete or release the
		// kinematic Rigidbody.
		Rigidbody _rigid = this.GetComponent<Rigidbody>();
		_rigid.isKinematic = true;
		_autoCruise._enebledAutocruise = false;
		_buildMachine._rebuildSw = true;
		_buildWepR._rebuildSw = true;
		_buildWepL._rebuildSw = true;
	}
}
