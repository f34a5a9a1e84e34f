using UnityEngine;
using System.Collections;
#if !UNITY_IPHONE && !UNITY_ANDROID 
using XInputDotNetPure; // Required in C#
#endif
public class buildMachine : MonoBehaviour {
	
	public string _partsCode;
	public GameObject[] _leftLegConnector;
	public GameObject[] _rightLegConnector;
	public GameObject[] _leftArmConnector;
	public GameObject[] _rightArmConnector;
	public GameObject[] _bodyConnector;
	public GameObject _breastCover;
	public GameObject _neck;
	GameObject[] _parentTargetList = new GameObject[71];
	int _c;
	int _cp;
	Transform _targetConnector;
	GameObject _loadObj;
	public bool _rebuildSw;
	bool _once;
	float _delayTimer;

	public bool _isMine;
	public bool _autoBuildLock;
	public machineBuilderUI _buildUI;
	public machineStatus _status;
	public machineDesign _machineDesign;
	public buildWeapon _buildWepL;
	public buildWeapon _buildWepR;
	public autoCruise _autoCruise;
	public bool _isComplete;

	public static bool _statusCalcLock = false;
	public MeshRenderer _connectorObj;
	
	void Awake(){
		_statusCalcLock = false;
	}
	// Update is called once per frame
	void Update () {
		if(!_once && !_autoBuildLock){
			_delayTimer += Time.deltaTime;
			if(_delayTimer>=1.0f){
				StartCoroutine("machineBuilder");
				_once = true;
			}
		}
		if(_rebuildSw){
			_rebuildSw = false;
			_c = 0;
			_cp = 0;
			StartCoroutine("machineBuilder");
		}
	}
	IEnumerator machineBuilder(){
		Debug.Log ("Start Building...");
		commonVariables._fleezeControl++;
		commonVariables._buildRefreshing++;
		retryBuild: 

		_isComplete = false;
		yield return null;
		initializeBuild();
		yield return null;
		yield return null;

		GameObject head = null;
		_breastCover.SetActive(true);
		_connectorObj.enabled = false;
		string _e4c = _partsCode.Substring(_partsCode.Length - 4);
		if(_e4c != "EDAL"){
			_status._winPose = int.Parse(_e4c.Substring(2));
			head = Instantiate(Resources.Load("models/parts/main/head"+_e4c.Substring(0,2))
					                        , _neck.transform
			                                                        ) as GameObject;
			machineDesign._currentSelectHead = "head"+_e4c.Substring(0,2);
		}
		else{
			_status._winPose = 1;
			head = Instantiate(Resources.Load("models/parts/main/head01")
			                   , _neck.transform
			                   ) as GameObject;
			machineDesign._currentSelectHead = "head01";
		}
		head.transform.localScale = new Vector3(1,1,1);
		head.transform.localRotation = Quaternion.Euler(0,90,-90);
		head.transform.localPosition = new Vector3(0.0047f,0.0004f,-0.0116f);
		
		
		yield return null;

		for (int i=0; i<38; i++) {
			while(true){
				bool _chkEnd = analyzeCode(i);
				if(_chkEnd == true)break;
				yield return null;
			}
		}
		limitParam();
		yield return new WaitForSeconds(1.0f);
		if(!_buildWepL._isComplete || !_buildWepR._isComplete)yield return null;
		_connectorObj.enabled = true;
		if(!_statusCalcLock){
			_status._maxHealth += Mathf.RoundToInt(_buildWepL._wepSys._wepShield) + Mathf.RoundToInt(_buildWepR._wepSys._wepShield);
		}
		if(_isMine){
			if(checkRegulation()){
			_c = 0;
			_cp = 0;
				if(playerParameter._partsCodeMain == _partsCode){
					playerParameter._partsCodeMain = presets.presetN[0,4];
					playerParameter._wepLCodeMain = presets.presetN[0,3];
					playerParameter._wepRCodeMain = presets.presetN[0,3];
				}
				else{
					playerParameter._partsCodeSub = presets.presetN[0,4];
					playerParameter._wepLCodeSub = presets.presetN[0,3];
					playerParameter._wepRCodeSub = presets.presetN[0,3];
				}
				_partsCode = presets.presetN[0,4];
				_buildWepL._partsCode = presets.presetN[0,3];
				_buildWepR._partsCode = presets.presetN[0,3];
				_buildWepL._rebuildSw = true;
				_buildWepR._rebuildSw = true;
			goto retryBuild;
			}
		setPlayerParameter();
		}
		yield return null;
		yield return null;
		if(_machineDesign != null){
			Debug.Log("Complete Building mNum = "+_machineDesign._moduleNum);
		}
		else{
			Debug.Log("Complete Building");
		}
		commonVariables._fleezeControl--;
		commonVariables._buildRefreshing--;
		_isComplete = true;
		if(_buildUI != null){
			_buildUI.refreshRightUnderStatus();
		}
		yield return null;
	}
	bool analyzeCode(int baseNum){
		string _codeTop = _partsCode.Substring(_c,4);
		_c+=4;
		if(_codeTop == "EDAL"){
			_cp = 0;
			return true;
		}
		if(_codeTop == "MVPR"){
			if(_cp > 1){
				_cp--;
				partsData _parentPartsData = _parentTargetList[_cp].GetComponent<partsData>();
				_targetConnector = _parentPartsData._connectors[0];
			}
		}
		if(_codeTop == "MVCD"){
			_cp++;
			partsData _loadPartsData = _loadObj.GetComponent<partsData>();
			_targetConnector = _loadPartsData._connectors[0];
			_parentTargetList[_cp] = _loadObj;
			_codeTop = _partsCode.Substring(_c,4);
			_c+=4;
		}
		if(_codeTop == "EDAL"){
			_cp = 0;
			return true;
		}
		if(_codeTop.Substring(0,1) == "C"){
			int _connectorNum = int.Parse(_codeTop.Substring(1,1));
			partsData _parentPartsData = _parentTargetList[_cp].GetComponent<partsData>();
			_targetConnector = _parentPartsData._connectors[_connectorNum-1];
			_codeTop = _partsCode.Substring(_c,4);
			_c+=4;
		}
		
		if(_cp == 0){
			if(baseNum < 10){
				_targetConnector = _leftLegConnector[baseNum].transform;
			}
			else if(baseNum < 20){
				_targetConnector = _rightLegConnector[baseNum-10].transform;
			}
			else if(baseNum < 24){
				_targetConnector = _leftArmConnector[baseNum-20].transform;
			}
			else if(baseNum < 28){
				_targetConnector = _rightArmConnector[baseNum-24].transform;
			}
			else{
				_targetConnector = _bodyConnector[baseNum-28].transform;
			}
			_parentTargetList[0] = _targetConnector.gameObject;
		}
		
		if(_codeTop.Substring(0,1) == "A" || _codeTop.Substring(0,1) == "T" || _codeTop.Substring(0,1) == "S" || _codeTop.Substring(0,1) == "J" || _codeTop.Substring(0,1) == "I"){
			guideMarkerManager _guideMarkerManager = _targetConnector.GetComponent<guideMarkerManager>();
			if(_guideMarkerManager != null){
				_guideMarkerManager._markerEnable = false;
			}
			if(baseNum == 35)_breastCover.SetActive(false);
			
			loadParts(_codeTop,0);
		}
		else if(_codeTop.Substring(0,1) == "M" && _codeTop.Substring(0,2) != "MV"){
			guideMarkerManager _guideMarkerManager = _targetConnector.GetComponent<guideMarkerManager>();
			if(_guideMarkerManager != null){
				_guideMarkerManager._markerEnable = false;
			}
			if(baseNum == 35)_breastCover.SetActive(false);
			loadParts(_codeTop,1);
		}
		else if(_codeTop.Substring(0,1) == "B"){
			guideMarkerManager _guideMarkerManager = _targetConnector.GetComponent<guideMarkerManager>();
			if(_guideMarkerManager != null){
				_guideMarkerManager._markerEnable = false;
			}
			if(baseNum == 35)_breastCover.SetActive(false);
			loadParts(_codeTop,2);
		}
		
		
		
		
		return false;
	}
	void loadParts(string code, int type){
		int _angleInt = int.Parse(code.Substring(1,3));
		if(type == 0){
			string _thickness =  _partsCode.Substring(_c,2);
			string _sub = _partsCode.Substring(_c+2,2);
			string _loadPathStr = code.Substring(0,1) + _thickness;
			if(_sub != "00"){
				_loadPathStr = _loadPathStr + "_" + _sub;
			}
			_loadObj = Instantiate(Resources.Load("models/parts/main/"+_loadPathStr)
			                       , Vector3.zero
			                       , Quaternion.identity
			                       , _targetConnector)
			as GameObject;
			_loadObj.transform.localPosition = Vector3.zero;
			_loadObj.transform.localRotation = Quaternion.Euler(0,0,_angleInt);
			_loadObj.name = _loadPathStr;
			partsData _loadPartsData = _loadObj.GetComponent<partsData>();
			if(!_statusCalcLock){
				_status._currentWeight += (_loadPartsData._armor + _loadPartsData._energyCapcity + _loadPartsData._generation
			                         + _loadPartsData._processing + _loadPartsData._lockRange
			                         + _loadPartsData._maxSpeed + _loadPartsData._maxWeight + _loadPartsData._corneringForce
			                         + _loadPartsData._bstForce + _loadPartsData._sbstForce + _loadPartsData._etc
				                         + _loadPartsData._absorbEnergy) * config._pbWeight;
				_status._maxWeight += config._pbMaxWeight * _loadPartsData._maxWeight;
				_status._maxHealth += config._pbArmor * _loadPartsData._armor;
				_status._maxEnergy += config._pbEnergyCapcity * _loadPartsData._energyCapcity;
				_status._thrust += config._pbMaxSpeed * _loadPartsData._maxSpeed;
				_status._defaultGenerator += config._pbGeneration * _loadPartsData._generation;
				_status._processingSpeed += config._pbProcessing * _loadPartsData._processing;
				_status._lockonRange += config._pbLockRange * _loadPartsData._lockRange;
				_status._boostForce += config._pbBstForce * _loadPartsData._bstForce;
				_status._sideBoostForce += config._pbSbstForce * _loadPartsData._sbstForce;
				_status._corneringForce += config._pbCorneringForce * _loadPartsData._corneringForce;
				_status._absorbEnergy += config._pbAbsorbEn * _loadPartsData._absorbEnergy;
				if(_loadPartsData._extraAbility == 1)_status._brakingCoe += 0.2f;
			}
			if(_loadPartsData._extraAbility == 2){
				_status._errBst += 5;
			}
			else if(_loadPartsData._extraAbility == 3){
				_status._errDam += 5;
			}
			else if(_loadPartsData._extraAbility == 4){
				_status._errOr += 5;
			}
			else if(_loadPartsData._extraAbility == 5){
				if(_isMine)commonVariables._showPlayerMoreInfo = true;
			}
			else if(_loadPartsData._extraAbility == 6){
				if(_isMine)_autoCruise._enabledAssistCruise = true;
			}
			if(_loadPartsData._isUsableAst){
				_c+=4;
				assistSystem _assistSystem = _loadObj.GetComponent<assistSystem>();
				_assistSystem._usingKeyNum = int.Parse(_partsCode.Substring(_c+3,1));
				if(_machineDesign != null){
					_machineDesign._assistNum++;
					_machineDesign._astUsingKeySlot[_assistSystem._usingKeyNum-1]++;
				}
			}
			_c+=4;
		}
		else if(type == 1){
			
			string _thicknessV =  _partsCode.Substring(_c,2);
			string _subV = _partsCode.Substring(_c+2,2);
			_c+=4;
			int _rS =  int.Parse(_partsCode.Substring(_c,3));
			string _actionCodeL = _partsCode.Substring(_c+3,1);
			_c+=4;
			int _ass = 0;
			if(_partsCode.Substring(_c,1) == "a"){
				_ass = -1;
			}
			else if(_partsCode.Substring(_c,1) == "b"){
				_ass = -2;
			}
			else if(_partsCode.Substring(_c,1) == "c"){
				_ass = -3;
			}
			else if(_partsCode.Substring(_c,1) == "d"){
				_ass = -4;
			}
			else if(_partsCode.Substring(_c,1) == "e"){
				_ass = -5;
			}
			else if(_partsCode.Substring(_c,1) == "f"){
				_ass = -6;
			}
			else if(_partsCode.Substring(_c,1) == "g"){
				_ass = -7;
			}
			else if(_partsCode.Substring(_c,1) == "h"){
				_ass = -8;
			}
			else if(_partsCode.Substring(_c,1) == "i"){
				_ass = -9;
			}
			else{
				_ass = int.Parse(_partsCode.Substring(_c,1));
			}
			int _aV =  int.Parse(_partsCode.Substring(_c+1,3));
			
			string _loadPathStrV = "M" + _thicknessV;
			if(_subV != "00"){
				_loadPathStrV = _loadPathStrV + "_" + _subV;
			}
			_loadObj = Instantiate(Resources.Load("models/parts/main/"+_loadPathStrV)
			                       , Vector3.zero
			                       , Quaternion.identity
			                       , _targetConnector)
			as GameObject;
			_loadObj.transform.localPosition = Vector3.zero;
			_loadObj.transform.localRotation = Quaternion.Euler(0,0,_angleInt);
			_loadObj.name = _loadPathStrV;
			partsAnimControl _loadAnimControl = _loadObj.GetComponent<partsAnimControl>();
			_loadAnimControl._startVal = _rS;
			_loadAnimControl._actVal = _aV;
			_loadAnimControl._animationSpd = _ass;
			if(_actionCodeL == "B"){
				_loadAnimControl.actBst = true;
			}
			else if(_actionCodeL == "R"){
				_loadAnimControl.actReload = true;
				_loadAnimControl.isLeft = true;
			}
			else if(_actionCodeL == "r"){
				_loadAnimControl.actReload = true;
				_loadAnimControl.isRight = true;
			}
			else if(_actionCodeL == "A"){
				_loadAnimControl.actAlways = true;
			}
			else if(_actionCodeL == "K"){
				_loadAnimControl.actKamae = true;
				_loadAnimControl.isLeft = true;
			}
			else if(_actionCodeL == "k"){
				_loadAnimControl.actKamae = true;
				_loadAnimControl.isRight = true;
			}
			else if(_actionCodeL == "F"){
				_loadAnimControl.actFire = true;
				_loadAnimControl.isLeft = true;
			}
			else if(_actionCodeL == "f"){
				_loadAnimControl.actFire = true;
				_loadAnimControl.isRight = true;
			}
			else if(_actionCodeL == "O"){
				_loadAnimControl.actOr = true;
			}
			else if(_actionCodeL == "E"){
				_loadAnimControl.actBrk = true;
			}
			_c+=4;
		}
		else if(type == 2){
			string _thicknessS =  _partsCode.Substring(_c,2);
			string _subS = _partsCode.Substring(_c+2,2);
			string _loadPathStrS = code.Substring(0,1) + _thicknessS;
			if(_subS != "00"){
				_loadPathStrS = _loadPathStrS + "_" + _subS;
			}
			_loadObj = Instantiate(Resources.Load("models/parts/main/"+_loadPathStrS)
			                       , Vector3.zero
			                       , Quaternion.identity
			                       , _targetConnector)
			as GameObject;
			_loadObj.transform.localPosition = Vector3.zero;
			_loadObj.transform.localRotation = Quaternion.Euler(0,0,_angleInt);
			_loadObj.name = _loadPathStrS;
			partsData _loadPartsData = _loadObj.GetComponent<partsData>();
			_c+=4;
			int _isT =  int.Parse(_partsCode.Substring(_c,1));
			if(_isT == 1){
				_loadPartsData._trail.SetActive(true);
			}
			if(!_statusCalcLock){
				_status._currentWeight += (_loadPartsData._armor + _loadPartsData._energyCapcity + _loadPartsData._generation
			                         + _loadPartsData._processing + _loadPartsData._lockRange
			                         + _loadPartsData._maxSpeed + _loadPartsData._maxWeight + _loadPartsData._corneringForce
			                         + _loadPartsData._bstForce + _loadPartsData._sbstForce + _loadPartsData._etc) * config._pbWeight;
				_status._maxWeight += config._pbMaxWeight * _loadPartsData._maxWeight;
				_status._maxHealth += config._pbArmor * _loadPartsData._armor;
				_status._maxEnergy += config._pbEnergyCapcity * _loadPartsData._energyCapcity;
				_status._thrust += config._pbMaxSpeed * _loadPartsData._maxSpeed;
				_status._defaultGenerator += config._pbGeneration * _loadPartsData._generation;
				_status._processingSpeed += config._pbProcessing * _loadPartsData._processing;
				_status._lockonRange += config._pbLockRange * _loadPartsData._lockRange;
				_status._boostForce += config._pbBstForce * _loadPartsData._bstForce;
				_status._sideBoostForce += config._pbSbstForce * _loadPartsData._sbstForce;
				_status._corneringForce += config._pbCorneringForce * _loadPartsData._corneringForce;
			}
			_c+=4;
		}

		if(_machineDesign != null && commonVariables._currentPlace == 3)_machineDesign._moduleNum ++;
	}

	void initializeBuild(){
		if(_isMine)commonVariables._showPlayerMoreInfo = false;

		if(!_statusCalcLock){
		_status._maxWeight = config._fMaxWeight;
		_status._currentWeight = config._fWeight;
		_status._maxHealth = config._fArmor;
		_status._maxEnergy = config._fEnergy;
		_status._thrust = config._fSpeed;
		_status._defaultGenerator = config._fGenerator;
		_status._processingSpeed = config._fProcessing;
		_status._lockonRange = config._fLockrange;
		_status._boostForce = config._fBoost;
		_status._sideBoostForce = config._fSboost;
		_status._corneringForce = config._fCornering;
		_status._absorbEnergy = 0;
		_status._brakingCoe = 1.0f;
		}
		_status._errBst = 0;
		_status._errDam = 0;
		_status._errOr = 0;
		if(_machineDesign != null){
			_machineDesign._moduleNum = 0;
			_machineDesign._assistNum = 0;
			_machineDesign._astUsingKeySlot = new int[3]{0,0,0};
		}
		commonVariables._astNames = new string[3];
		_autoCruise._enabledAssistCruise = false;
		_autoCruise._movingPlayer._assistCruiseVal = 0;
		// remove body parts
		GameObject _rParent = null;
		for(int i=0;i<38;i++){
			if(i<10){
				_rParent = _leftLegConnector[i];
			}
			else if(i<20){
				_rParent = _rightLegConnector[i-10];
			}
			else if(i<24){
				_rParent = _leftArmConnector[i-20];
			}
			else if(i<28){
				_rParent = _rightArmConnector[i-24];
			}
			else{
				_rParent = _bodyConnector[i-28];
			}
			for(int j=0;j<_rParent.transform.childCount;j++){
				if(_rParent.transform.GetChild(j).name != "partsConnectGuide"){
					Destroy(_rParent.transform.GetChild(j).gameObject);
					break;
				}
			}
		}
		
		// remove head
		for(int i=0;i<_neck.transform.childCount;i++){
			GameObject target = _neck.transform.GetChild(i).gameObject;
			if(target.name.Substring(0,4) == "head"){
				Destroy(target);
				break;
			}
		}
	}
	void limitParam(){
		if(_status._lockonRange > config._maxLockrange){
			_status._lockonRange = config._maxLockrange;
		}
	}

	void setPlayerParameter(){
		if(!PhotonNetwork.offlineMode && commonVariables._usingHnd){
			_status._maxHealth = Mathf.RoundToInt(_status._maxHealth + _status._maxHealth * commonVariables._currentHndPer * 0.01f);
			_status._boostForce = _status._boostForce + _status._boostForce * commonVariables._currentHndPer * 0.01f;
			_status._thrust = _status._thrust + _status._thrust * commonVariables._currentHndPer * 0.01f;
			_status._defaultGenerator = _status._defaultGenerator + _status._defaultGenerator * commonVariables._currentHndPer * 0.02f;
			if(_status._boostForce < 10f)_status._boostForce = 10f;
			if(_status._thrust < 10f)_status._thrust = 10f;
			if(_status._defaultGenerator < 10f)_status._defaultGenerator = 10f;
		}
		playerParameter._maxWeight = _status._maxWeight;
		playerParameter._currentWeight = _status._currentWeight;
		playerParameter._maxHealth = _status._maxHealth;
		playerParameter._maxEnergy = _status._maxEnergy;
		if(commonVariables._cv_raceStatus <= 1){
			_status._currentEnergy = _status._maxEnergy;
			playerParameter._currentEnergy = _status._currentEnergy;
		}
		playerParameter._thrust = _status._thrust;
		playerParameter._defaultGenerator = _status._defaultGenerator;
		playerParameter._processingSpeed = _status._processingSpeed;
		playerParameter._lockonRange = _status._lockonRange;
		playerParameter._boostForce = _status._boostForce;
		playerParameter._sideBoostForce = _status._sideBoostForce;
		playerParameter._corneringForce = _status._corneringForce;
		playerParameter._absorbEnergy = _status._absorbEnergy;
	}
	bool checkRegulation(){
		if(commonVariables._currentPlace != 1)return false;
		if((_status._currentWeight + _status._wepLweight + _status._wepRweight) < 8000f){
			return true;
		}
		else if((_status._currentWeight + _status._wepLweight + _status._wepRweight) > _status._maxWeight){
			return true;
		}
		else{
			return false;
		}
	}
}
