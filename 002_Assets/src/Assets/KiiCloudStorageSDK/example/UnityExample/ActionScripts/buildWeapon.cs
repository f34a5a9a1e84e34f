/*
 * Builds a weapon model and its stat totals from a text code. A coroutine clears the previous
 * build, then parses the code one token group per frame. Each part is instantiated under a
 * connector of the part it hangs from, and its figures are added into the shared weaponSystem.
 * Parse position and nesting depth live in fields between frames, so they must be zeroed before
 * any rebuild. For the player's own weapon, a build that fails the regulation check is swapped for
 * a preset code and rebuilt; otherwise results go to static playerParameter values and the UI is
 * refreshed.
 */
using UnityEngine;
using System.Collections;

//武器を組み立てるスクリプト
public class buildWeapon : MonoBehaviour {

	public  string			_partsCode;		//武器コード
	/// <summary>
	/// Indexed by nesting depth _cp. Slot 0 holds the root object, and each deeper slot holds the
	/// part whose connectors receive the next children. With 35 slots, the code can nest at most 34
	/// levels below the root.
	/// </summary>
	private GameObject[]	_parentTargetList = new GameObject[35];	//親のオブジェクトへの参照リスト
	public  GameObject		_rootObj;		//ルートオブジェクトへの参照
	public	weaponSystem	_wepSys;		//武器データ
	public	autoWeaponControl _awc;			//自動発射データ
	public	bool			_rebuildSw;		//再合成フラグ
	private bool			_once;			//初回
	private float			_delayTimer;	//ディレイタイマー
	/// <summary>
	/// Character offset into _partsCode; tokens are four characters long, so it advances by 4 per
	/// token read.
	/// </summary>
	private int				_c;				//武器コード読み込み位置
	/// <summary>
	/// Current nesting depth: MVCD raises it by one, MVPR lowers it, and 0 means parts attach to
	/// the root object.
	/// </summary>
	private int				_cp;			//コネクタ深度
	private GameObject		_loadObj;		//配置するオブジェクトの参照
	public	GameObject[]	_cover = new GameObject[2];				//覆いのモデル
	private Transform		_targetConnector;	//取り付けるコネクタ
	private partsData		_targetPd;		//コネクタのデータ
	public GameObject[]		_covBase = new GameObject[2];			//覆いの土台
	public bool				_isAssemble;	//自由組み立てフラグ
	public	bool			_autoBuildLock;	//組み立て後の自動更新を制止するフラグ
	public	machineBuilderUI _buildUI;		//外からの武器ビルドスクリプトの設定
	public	machineDesign	_machineDesign;	//デザイン情報
	public	bool			_isComplete;	//ビルド完了フラグ
	public	MeshRenderer[]	_connectorObj;	//コネクタマーカー

	void Update () {
		// The automatic first build waits for one second of accumulated frame time and runs only
		// once; free assembly mode and the lock flag suppress it.
		if(!_once && !_isAssemble && !_autoBuildLock){
			_delayTimer += Time.deltaTime;
			if(_delayTimer >= 1.0f){
				StartCoroutine("weaponBuilder");
				_once = true;
			}
		}

		// Setting _rebuildSw from outside requests a rebuild. Read position and depth are reset
		// here because analyzeCode continues from whatever values they hold.
		if(_rebuildSw){
			_rebuildSw = false;
			_c = 0;
			_cp = 0;
			StartCoroutine("weaponBuilder");
		}
	}
	
	IEnumerator weaponBuilder () {//製作開始
		Debug.Log("Start Weapon Building...");
		// These shared counters are raised once per build and lowered once at the end, even when
		// the regulation loop rebuilds several times.
		commonVariables._fleezeControl++;//プレイヤー制御凍結
		commonVariables._buildRefreshing++;
		while(true){//規定違反ならプリセットで作り直す
			_isComplete = false;
			yield return new WaitForSeconds(0.2f);

			// Only the first marker slot is checked for null, so all three renderers are expected
			// to be set together.
			if(_connectorObj[0] != null){
				_connectorObj[0].enabled = false;
				_connectorObj[1].enabled = false;
				_connectorObj[2].enabled = false;
			}
			initializeBuild();//データを初期化する
			// Destroy calls in initializeBuild take effect at the end of the frame, so two frames
			// pass before new parts are attached to the cleared connectors.
			yield return null;
			yield return null;
			// One token group is parsed per frame, so a long code spreads its instantiation over
			// several frames.
			while(true){//ループしながらコードを解析する
				bool _chkEnd = analyzeCode();
				if(_chkEnd){
					break;
				}
				yield return null;
			}
			if(_isAssemble){//プレイヤーに情報を反映する
				setPlayerParameter();
			}
			if(_connectorObj[0] != null){//コネクタマーカー表示
				_connectorObj[0].enabled = true;
				_connectorObj[1].enabled = true;
				_connectorObj[2].enabled = true;
			}

			// Only the player's own weapon is checked; other weapons leave the loop after one
			// pass.
			if(_wepSys._isMine){
				// True means the build broke the rules. On this side, the stored main code is
				// replaced by the preset if it matches _partsCode, otherwise the sub code is; the
				// loop then restarts from a fresh initializeBuild.
				if(checkRegulation()){
					_c = 0;
					_cp = 0;
					if(_wepSys._isLeft){
						if(playerParameter._wepLCodeMain == _partsCode){
							playerParameter._wepLCodeMain = presets.presetN[0,3];
						}else{
							playerParameter._wepLCodeSub = presets.presetN[0,3];
						}
					}else{
						if(playerParameter._wepRCodeMain == _partsCode){
							playerParameter._wepRCodeMain = presets.presetN[0,3];
						}else{
							playerParameter._wepRCodeSub = presets.presetN[0,3];
						}
					}
					_partsCode = presets.presetN[0,3];
					continue;
				}else{
					if(_wepSys._isLeft){
						playerParameter._wWeightL = _wepSys._wepWeight;
					}else{
						playerParameter._wWeightR = _wepSys._wepWeight;
					}
				}
			}
			break;
		}

		Debug.Log("Complete Weapon Building");
		commonVariables._fleezeControl--;
		commonVariables._buildRefreshing--;
		// Set only after the counters are released and all tokens are parsed, so a caller polling
		// it sees the final totals.
		_isComplete = true;
		if(_buildUI != null){
			_buildUI.refreshRightUnderStatusWep();
		}

		yield return null;
		if(commonVariables._currentPlace == 1){
			_wepSys.startSetParam();
		}
	}

	bool analyzeCode(){//コードを読み込む
		string loadStr;
		// A code that runs out before an EDAL token makes Substring throw
		// ArgumentOutOfRangeException.
		loadStr = _partsCode.Substring(_c,4);//最初の4文字を切り出して状態を確認
		_c+=4;

		if(loadStr == "EDAL"){ //まともに生成出来てたら抜ける
			_cp = 0;
			return true;
		}

		// MVPR climbs one level and targets the parent's first connector; at depth 0 it only
		// leaves the target at the root. The token is not a part, so this call then returns false.
		if(loadStr == "MVPR" && _cp >= 1){//コードが親参照ならば親コネクタを参照
			_cp--;
			partsData pd = _parentTargetList[_cp].GetComponent<partsData>();
			_targetConnector = pd._connectors[0];
		}
		
		// MVCD makes the most recently loaded part the parent at the next depth, so it must follow
		// a part token. The token after it is read at once and handled below.
		if(loadStr == "MVCD"){//コードが子生成なら生成動作を行う
			_cp++;
			partsData pd = _loadObj.GetComponent<partsData>();
			_targetConnector = pd._connectors[0];
			_parentTargetList[_cp] = _loadObj;
			loadStr = _partsCode.Substring(_c,4);//最初の4文字を切り出して状態を確認
			_c+=4;//次の文字を読む
		}
		
		// At depth 0 the target defaults to the root transform, which is also stored in slot 0 so
		// that C tokens can find its connectors.
		if(_cp == 0){//ルートオブジェクトの時
			_targetConnector = _rootObj.transform;
			_parentTargetList[0] = _targetConnector.gameObject;
		}

		// Connector token "Cn" uses only its second character, a single 1-based digit; for example
		// "C2xx" selects _connectors[1] of the current parent. The next token is then read as the
		// part to place there.
		if(loadStr.Substring(0,1) == "C"){//コードがコネクタ参照ならばコネクタを参照
			int posId = int.Parse(loadStr.Substring(1,1));
			partsData pd = _parentTargetList[_cp].GetComponent<partsData>();
			_targetPd = pd;
			_targetConnector = pd._connectors[posId-1];//コネクタ番号は1から始まるので-1
			loadStr = _partsCode.Substring(_c,4);//最初の4文字を切り出して状態を確認
			_c+=4;//次の文字を読む
		}

		// Normal parts start with A, E, S, F, J or G. Before placing one, the connector's guide
		// marker is turned off, and at the root the front or back cover is hidden if the connector
		// is that cover's base.
		if(loadStr.Substring(0,1) == "A" || loadStr.Substring(0,1) == "E" || loadStr.Substring(0,1) == "S" || loadStr.Substring(0,1) == "F" || loadStr.Substring(0,1) == "J" || loadStr.Substring(0,1) == "G"){//装甲/武器パーツあるいは特殊パーツかつ本体パーツかジョイント
			
			guideMarkerManager gmm = _targetConnector.GetComponent<guideMarkerManager>();
			if(gmm != null){
				gmm._markerEnable = false;//ガイドマーカー消去
			}

			if(_cp == 0){//もしルート部分に配置していたら
				if(_covBase[0].transform == _targetConnector){//前面なら
					_cover[0].SetActive(false);//覆いを消す
				}else if(_covBase[1].transform == _targetConnector){//背面なら
					_cover[1].SetActive(false);//覆いを消す
				}
			}
			loadParts(loadStr,false);//パーツを生成

		}else if(loadStr.Substring(0,1) == "M" && loadStr.Substring(0,2) != "MV"){//コードがモジュールあるいはジョイントならば本体パーツかジョイント
			
			// Tokens starting with M but not MV are modules or joints; they carry extra animation
			// fields and are loaded with isJoints true.
			guideMarkerManager gmm = _targetConnector.GetComponent<guideMarkerManager>();
			if(gmm != null){
				gmm._markerEnable = false;//ガイドマーカー消去
			}

			if(_cp == 0){//もしルート部分に配置していたら
				if(_covBase[0].transform == _targetConnector){//前面なら
					_cover[0].SetActive(false);//覆いを消す
				}else if(_covBase[1].transform == _targetConnector){//背面なら
					_cover[1].SetActive(false);//覆いを消す
				}
			}
			loadParts(loadStr,true);//モジュール/ジョイントを生成
			
		}
		// Returns true only when the part slot itself read EDAL, such as a C or MVCD token
		// followed directly by EDAL; otherwise parsing continues next frame.
		if(loadStr == "EDAL"){ //まともに生成出来てたら抜ける
			_cp = 0;
			return true;
		}else{ //もしくはまだ生成の途中なら
			return false;//抜けない
		}
	}

	void loadParts(string code,bool isJoints){//最初の4文字を切り出して渡してパーツを生成させる

		// The three characters after the type letter give a z-axis angle in degrees; for example,
		// "A090" places the part at 90°.
		int rot = int.Parse(code.Substring(1,3));

		if(isJoints == false){//もしジョイントやモジュールじゃない一般パーツだったら
			// A normal part reads one more token: a two-digit id, then a two-digit option. So
			// "A090"+"0302" loads models/parts/weapon/A03_02, while option "00" loads A03.
			string partsId = _partsCode.Substring(_c,2);
			string partsIdOption = _partsCode.Substring(_c+2,2);
			string loadPartsStr = code.Substring(0,1) + partsId;//装甲ならA 武器ならE + パーツID
			if(partsIdOption != "00"){//オプションがあるならオプションを付加したファイルを読む
				loadPartsStr += "_" + partsIdOption;
			}
			// The part is parented to the current connector; its position and rotation are then
			// reset in local space so it sits on the connector.
			_loadObj = Instantiate( Resources.Load("models/parts/weapon/" + loadPartsStr), Vector3.zero, Quaternion.identity , _targetConnector ) as GameObject;//パーツを読み込む

			_loadObj.transform.localPosition = Vector3.zero;//位置を修正
			_loadObj.transform.localRotation = Quaternion.Euler(0,0, rot);//回転を修正
			_loadObj.name = loadPartsStr;//名前を修正

			partsData loadPd = _loadObj.GetComponent<partsData>();
			// Weight adds up eight partsData fields and then scales the sum by config._wbWeight.
			_wepSys._wepWeight += (loadPd._wArmor + loadPd._wCapacity + loadPd._wCooling + loadPd._wGeneration + loadPd._wEtc + loadPd._wAddSpd + loadPd._wAddTime + loadPd._wAddWeight) * config._wbWeight;//ロードしたパーツの重量を積算する

			// Cooling and generation are rounded to whole numbers after scaling.
			_wepSys._wepCooling += Mathf.RoundToInt( loadPd._wCooling * config._wbCooling );//ロードしたパーツのクールを積算する
			_wepSys._wepHeat += loadPd._wHeat;//ロードしたパーツの熱を積算する
			_wepSys._wepGeneration += Mathf.RoundToInt(loadPd._wGeneration * config._wbGeneration);//ロードしたパーツの発生量を積算する
			_wepSys._wepUsage += loadPd._wUsage;//ロードしたパーツの通常消費量を積算する
			_wepSys._wepCapacity += loadPd._wCapacity * config._wbCapacity;//ロードしたパーツの容量を積算する

			_wepSys._wepAddPow += loadPd._wAddPow * config._wbAddPow;//ロードしたパーツのパワー係数を積算する
			_wepSys._wepAddSpd += loadPd._wAddSpd * config._wbAddSpd;//ロードしたパーツの速度係数を積算する
			_wepSys._wepAddWeight += loadPd._wAddWeight * config._wbAddWeight;//ロードしたパーツの重量係数を積算する
			_wepSys._wepAddTime += loadPd._wAddTime * config._wbAddTime;//ロードしたパーツの持続時間係数を積算する

			_wepSys._wepShield += loadPd._wArmor * config._wbArmor;//ロードしたパーツの装甲量を積算する

			// A homing field of at least 1, or an S01/S02 id below, turns on lock-on or homing.
			// Nothing in this method turns them off, so one such part is enough.
			if(loadPd._wHomingHalf >= 1){
				_wepSys._wepLockonable = true;//ロックオン可能
			}
			if(loadPd._wHomingFull >= 1){
				_wepSys._wepHomingable = true;//ホーミング可能
			}
			_wepSys._wepType += loadPd._wType;//武器の属性値を加算

			loadPd._selfHierarchy = _cp;//親構造の情報を渡す
			if(_isAssemble == false){
				loadPd._hitCol = null;//ダメージ量書き換え
			}

			if(loadPartsStr.Substring(0,3) == "S01"){//特殊パーツS01ならロックオン可能
				_wepSys._wepLockonable = true;
			}else if(loadPartsStr.Substring(0,3) == "S02"){//特殊パーツS02ならホーミング可能
				_wepSys._wepHomingable = true;
			}

			// Emitter base values are overwritten, not summed, so with several emitters the last
			// one in the code decides; _emitterNum counts them.
			if(loadPartsStr.Substring(0,1) == "E"){//エミッターならパワーと速度と寿命とヒートを参照する
				_wepSys._wepPowBase = loadPd._wPow;//ロードしたパーツのパワーを参照する
				_wepSys._wepTimeBase = loadPd._wTime;//ロードしたパーツのエネルギー持続時間を参照する
				_wepSys._wepSizeBase = loadPd._wBulletSize;//ロードしたパーツの弾体直径を参照する
				_wepSys._wepBulletWeightBase = loadPd._wBulletWeight;//ロードしたパーツの弾体質量を参照する
				_wepSys._wepSpdBase = loadPd._wSpd;//ロードしたパーツの速度を参照する
				_wepSys._wepHeatCoe = loadPd._wHeatCoe;//ロードしたパーツのヒート係数を定数に合成する
				_wepSys._isJkr = loadPd._isJkr;
				if(loadPd._wExtraAbility == 2){
					_wepSys._wepSpBullet = 1;//特殊弾シールドに設定
				}
				if(_machineDesign != null){
					_machineDesign._emitterNum++;
				}
			}
			// Auto-fire is turned on only for the player's own weapon when a part has extra
			// ability 1; initializeBuild turns it off again on each rebuild.
			if(loadPd._wExtraAbility == 1 && _wepSys._isMine){//オートガン使用情報を渡す
				_awc._isPlayerAutoFire = true;
				_awc.enabled = true;
			}



			//パーツアニメーション処理
			partsAnimControl pac = _loadObj.GetComponent<partsAnimControl>();
			if(pac != null){//もしアニメーションコントローラを持っていたら
				if(_wepSys._isLeft){
					pac.isLeft = true;
				}else{
					pac.isRight = true;
				}
			}



			_c += 4;//次の文字を読む


		}else{//モジュールやジョイントだったら

			string partsId = _partsCode.Substring(_c,2);
			string partsIdOption = _partsCode.Substring(_c+2,2);
			_c += 4;//次の文字を読む
			// A module reads three more tokens: id and option, then a three-digit start value plus
			// an action-kind letter, then a speed character plus a three-digit action value. For
			// example, "M000"+"0100"+"045F"+"b030" gives start 45, kind F, speed -2 and value 30.
			int startVal = int.Parse(_partsCode.Substring(_c,3));
			string actKind = _partsCode.Substring(_c+3,1);
			_c += 4;//次の文字を読む
			// Letters a to i stand for speeds -1 to -9; any other character must be a digit from 0
			// to 9.
			int actSpd = 0;
			if(_partsCode.Substring(_c,1) == "a"){
				actSpd = -1;
			}else if(_partsCode.Substring(_c,1) == "b"){
				actSpd = -2;
			}else if(_partsCode.Substring(_c,1) == "c"){
				actSpd = -3;
			}else if(_partsCode.Substring(_c,1) == "d"){
				actSpd = -4;
			}else if(_partsCode.Substring(_c,1) == "e"){
				actSpd = -5;
			}else if(_partsCode.Substring(_c,1) == "f"){
				actSpd = -6;
			}else if(_partsCode.Substring(_c,1) == "g"){
				actSpd = -7;
			}else if(_partsCode.Substring(_c,1) == "h"){
				actSpd = -8;
			}else if(_partsCode.Substring(_c,1) == "i"){
				actSpd = -9;
			}else{
				actSpd = int.Parse(_partsCode.Substring(_c,1));
			}
			int actVal = int.Parse(_partsCode.Substring(_c+1,3));


			string loadPartsStr = "M" + partsId;//モジュールならMから始まり
			if(partsIdOption != "00"){//オプションがあるならオプションを付加したファイルを読む
				loadPartsStr += "_" + partsIdOption;
			}
			_loadObj = Instantiate( Resources.Load("models/parts/weapon/" + loadPartsStr), Vector3.zero, Quaternion.identity , _targetConnector ) as GameObject;//パーツを読み込む

			_loadObj.transform.localPosition = Vector3.zero;//位置を修正
			_loadObj.transform.localRotation = Quaternion.Euler(0,0, rot);//回転を修正
			_loadObj.name = loadPartsStr;//名前を修正

			partsData loadPd = _loadObj.GetComponent<partsData>();
			loadPd._selfHierarchy = _cp;//親構造の情報を渡す
			if(_isAssemble == false){
				loadPd._hitCol = null;//ダメージ量書き換え
			}



			//パーツアニメーション処理
			partsAnimControl pac = _loadObj.GetComponent<partsAnimControl>();
			pac._startVal = startVal;
			pac._actVal = actVal;
			pac._animationSpd = actSpd;
			// Kinds B, R, A, K, F, O and E each set one flag; any other letter sets none.
			if(actKind == "B"){
				pac.actBst = true;
			}else if(actKind == "R"){
				pac.actReload = true;
			}else if(actKind == "A"){
				pac.actAlways = true;
			}else if(actKind == "K"){
				pac.actKamae = true;
			}else if(actKind == "F"){
				pac.actFire = true;
			}else if(actKind == "O"){
				pac.actOr = true;
			}else if(actKind == "E"){
				pac.actBrk = true;
			}
			if(_wepSys._isLeft){
				pac.isLeft = true;
			}else{
				pac.isRight = true;
			}



			_c += 4;//次の文字を読む


		}
		// The module count grows for parts of both kinds, but only when _currentPlace is 4 or
		// more, unlike _emitterNum.
		if(_machineDesign != null && commonVariables._currentPlace >= 4){
			_machineDesign._moduleNum++;
		}
	}

	void initializeBuild(){//データを初期化する
		// Only index 0 of the array-valued stats is cleared.
		_wepSys._wepPow[0] = 0;//武器威力
		_wepSys._wepCooling = 0;//武器クール量
		_wepSys._wepGeneration = 0;//武器の発生量
		_wepSys._wepCapacity = 0;//武器エネルギー容量
		_wepSys._wepFireHeat = 0;//瞬間ヒート量
		_wepSys._wepFireEnergy = 0;//発射エネルギー量
		_wepSys._wepLifetime[0] = 0;//武器弾体持続時間
		_wepSys._wepSpd[0] = 0;//武器弾体速度
		_wepSys._wepSize[0] = 0;//武器弾体サイズ
		_wepSys._wepBulletWeight[0] = 0;//武器弾体重量

		_wepSys._wepLockonable = false;//ロックオン可能かどうか
		_wepSys._wepHomingable = false;//ホーミング可能かどうか
		
		_wepSys._wepAddPow = 0;//ロードしたパーツのパワー係数を積算する
		_wepSys._wepAddSpd = 0;//ロードしたパーツの速度係数を積算する
		_wepSys._wepAddTime = 0;//ロードしたパーツの持続時間係数を積算する
		_wepSys._wepAddWeight = 0;//ロードしたパーツの重量係数を積算する
		_wepSys._wepHeatCoe = 0;//ロードしたパーツのヒート係数を定数に合成する
		_wepSys._wepHeat = 0;//武器のヒート量
		_wepSys._wepUsage = 0;//武器の使用量
		_wepSys._wepShield = 0;//武器のシールド量
		_wepSys._wepWeight = 0;//武器の重量
		_wepSys._wepType = 0;//武器の属性値
		
		_wepSys._wepPowBase = 0;//エミッターのパワー
		_wepSys._wepSpdBase = 0;//エミッターのスピード
		_wepSys._wepTimeBase = 0;//エミッターのエネルギー持続時間
		_wepSys._wepSizeBase = 0;//エミッターの弾体直径
		_wepSys._wepBulletWeightBase = 0;//エミッターの弾体質量

		_wepSys._isJkr = false;//条文データ

		_wepSys._wepSpBullet = 0;//特殊弾設定
		if(_machineDesign != null){
			_machineDesign._emitterNum = 0;//エミッター数
			_machineDesign._moduleNum = 0;//モジュール数
		}
		_awc._isPlayerAutoFire = false;//自動射撃設定
		if(_wepSys._isMine){
			_awc.enabled = false;//自分の自動射撃スクリプトを切る
		}

		//以前ロードした全てのパーツを削除
		for(int i = 0;i<4;i++){
			// Each of the first four root connectors loses only its first child not named
			// partsConnectGuide; that part's own children are destroyed with it.
			GameObject targetObj = _rootObj.GetComponent<partsData>()._connectors[i].gameObject;
			for(int j =0; j< targetObj.transform.childCount;j++){
				if(targetObj.transform.GetChild(j).name != "partsConnectGuide"){
					Destroy(targetObj.transform.GetChild(j).gameObject);
					break;
				}
			}
		}

		//覆いを表示
		_cover[0].SetActive(true);
		// Both covers are shown again; analyzeCode hides one whenever a part is placed on its
		// base.
		_cover[1].SetActive(true);
	}

	void setPlayerParameter(){//プレイヤーにパラメータを送る
		// Copies the summed stats into static playerParameter fields; weaponBuilder calls this
		// only in free assembly mode.
		playerParameter._wBasePow = _wepSys._wepPowBase;//ロードした武器の基本威力
		playerParameter._wUsage = _wepSys._wepUsage;//ロードした武器の消費量
		playerParameter._wHeat = _wepSys._wepHeat;//ロードした武器のヒート量
		playerParameter._wGeneration = _wepSys._wepGeneration;//ロードした武器の発生量
		playerParameter._wBaseCooling = _wepSys._wepCooling;//ロードした武器のクール
		playerParameter._wCapacity = _wepSys._wepCapacity;//ロードした武器の容量
		playerParameter._wBaseTime = _wepSys._wepTimeBase;//ロードした武器の持続時間
		playerParameter._wBaseSpd = _wepSys._wepSpdBase;//ロードした武器の基本速度
		playerParameter._wBaseBulletSize = _wepSys._wepSizeBase;//ロードした武器の弾体直径
		playerParameter._wBaseBulletWeight = _wepSys._wepBulletWeightBase;//ロードした武器の弾体質量
		playerParameter._wPowCoe = _wepSys._wepAddPow;//ロードした武器のパワー係数
		playerParameter._wSpdCoe = _wepSys._wepAddSpd;//ロードした武器の速度係数
		playerParameter._wWeightCoe = _wepSys._wepAddWeight;//ロードした武器の重量係数
		playerParameter._wTimeCoe = _wepSys._wepAddTime;//ロードした武器の持続時間係数
		playerParameter._wShield = _wepSys._wepShield;//ロードした武器の展開装甲値
		playerParameter._wHeatCoe = _wepSys._wepHeatCoe;//ロードした武器のヒート係数の合計
		playerParameter._wType = _wepSys._wepType;//ロードした武器の属性値
		
		// Homing outranks lock-on. When both are set, lock-on is cleared here, so the second
		// ranking below yields the same type.
		if(_wepSys._wepHomingable){//ホーミング
			playerParameter._wHomingType = 2;
			_wepSys._wepLockonable = false;
		}else if(_wepSys._wepLockonable){//ロックオン
			playerParameter._wHomingType = 1;
		}else{//なし
			playerParameter._wHomingType = 0;
		}

		//システム情報への登録
		if(commonVariables._currentPlace == 4){
			// Place 4 writes weight and shield to the left slots; every other place writes to the
			// right slots.
			playerParameter._wWeightL = _wepSys._wepWeight;//ロードした武器の重量
			playerParameter._wShieldL = _wepSys._wepShield;//ロードした武器の展開装甲値
		}else{
			playerParameter._wWeightR = _wepSys._wepWeight;//ロードした武器の重量
			playerParameter._wShieldR = _wepSys._wepShield;//ロードした武器の展開装甲値
		}
		
		if(_wepSys._wepLockonable){//ロックオン
			playerParameter._wHomingType = 1;
		}else if(_wepSys._wepHomingable){//ホーミング
			playerParameter._wHomingType = 2;
		}else{//なし
			playerParameter._wHomingType = 0;
		}
	}

	private bool checkRegulation(){
		// Returns true for a violation. The rules apply only in place 1: weight must lie between
		// 500 and 4000 inclusive (4200 fails, for example), and _isJkr parts are refused when not
		// offline and in race mode 3.
		if(commonVariables._currentPlace != 1){return false;}
		if(_wepSys._wepWeight > 4000){ return true; }
		if(_wepSys._wepWeight < 500 ){ return true; }
		if(!PhotonNetwork.offlineMode && _wepSys._isJkr){ return true; }
		if(commonVariables._raceMode == 3 && _wepSys._isJkr){ return true; }
		return false;
	}
}
