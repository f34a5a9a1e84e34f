/*
 * Runs the main menu scene: it loads the player's saved machine into the builders, shows localized
 * descriptions as the pointer hovers over menu buttons, and opens the single-player, garage,
 * settings and scene-change actions. Start refreshes the stats labels, unlocks achievements from
 * class progress, then runs one coroutine that may show a single grade-up or unlock popup before
 * writing the grade and capital label. Every Update keeps one changeMachineMainSub coroutine
 * alive, and every ten seconds it swaps the displayed machine between the main and sub loadouts.
 * It also redraws the name and weight labels and shows the loading indicator while
 * commonVariables._fleezeControl is positive.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class menuManageMain : MonoBehaviour {

	public static int _currentSelection;
	public static int _currentSelectionChild = 1;

	public UILabel _playerInfomationLabel;
	public UILabel _mydataTimepast;
	public UILabel _mydataBreak;
	public UILabel _mydataSpeed;

	public TweenAlpha _lvWidgetTw;
	public GameObject _lvLvuObj;
	public GameObject _lvEarnGP;
	public GameObject _lvExrace;
	public GameObject _lvSecret01Obj;
	public GameObject _lvSecret02Obj;

	public TweenAlpha _usingAIcontrolPanel;
	public GameObject _usingAIcontrolSSA;
	public GameObject _usingAIcontrolAFA;
	public GameObject _usingAIcontrolAnno;

	public GameObject [] _titleMenuCursors;
	public GameObject [] _garageMenuCursors;
	public GameObject [] _settingMenuCursors;

	public TweenAlpha _titleTweenAlpha;
	public UIButton _grandprixBtn;

	public TweenAlpha _singlePlayTw;
	public UILabel _singleTitleLabel;
	public UILabel _singleTitleUnder;
	public UILabel _singleRaceMachineName;
	public UILabel _singleRaceMachineWeight;

	public GameObject [] _descriptionBoxes;
	public UILabel [] _descriptionLabels;
	/// <summary>
	/// Points at one of the five per-language arrays, chosen by refreshDescriptionTextData. The
	/// hover handlers index it directly, so it must be set before any of them run.
	/// </summary>
	string [] _descriptionTexts;
	/// <summary>
	/// True while a changeMachineMainSub coroutine is pending. Update starts a new one only when
	/// this is false, so at most one swap timer runs at a time.
	/// </summary>
	bool _runningMachineChange;

	public MeshExploder _exploder;
	public buildMachine _buildMachine;
	public machineBuildingData _buildData;
	public buildWeapon _buildLwep;
	public buildWeapon _buildRwep;
	public machineStatus _status;

	public UILabel _versionLabel;

	public GameObject _trialMes;

	public GameObject _loadingObj;
	public TweenAlpha _svPanel;

	/// <summary>
	/// Indexed by playerParameter._currentGrade, 1 to 10. Index 0 is shown only in trial mode.
	/// </summary>
	private string[] _playerRankCodes = { "TRIAL MODE","01-Novice","02-Fragment","03-Breaker","04-Painter","05-Scluptor",
		"06-Artist","07-Wizard","08-Genius","09-Iris",
		"BREAK ARTIST"};

	/// <summary>
	/// Each of the three subtitle arrays holds five entries and is indexed directly by
	/// config._language, in the same order as refreshDescriptionTextData uses: JP, EN, CT, CS, KR.
	/// </summary>
	private string[] _singleTitleUnderGpRaceTexts = {
		"複数のレースからなるグランプリ。総合順位が３位以上でクリアとなる",
		"Grand Prix made up of several races. Win, place, or show to clear this mode.",
		"格蘭披治大賽是由數項競賽組成，只要獲得綜合排名前三名就能通過。",
		"格兰披治是由数项竞赛组成，只要获得综合排名前三名就能通过。",
		"복수의 레이스로 구성된 그랑프리입니다.  클리어하려면 종합 순위가 3위 이상이 되어야 합니다."
	};

	private string[] _singleTitleUnderRaceTexts = {
		"手軽にレースをプレイしよう！ 3位以内にゴールすればクリアとなる",
		"Enter races at your leisure! Win, place, or show to clear this mode.",
		"隨時參加比賽吧！只要獲得排名前三名就能通過。",
		"随时参加比赛吧！只要获得排名前三名就能通过。",
		"가볍게 즐기는 레이스!  클리어하려면 3위 이내로 골인해야 합니다."
	};

	private string[] _singleTitleUnderTatkTexts = {
		"好きなコースを選んでタイムアタック！ 機体を撃破するとボーナスタイムが獲得できます",
		"Choose your favorite course and take on Time Attack mode! Score extra bonus time by destroying other units.",
		"選擇你最喜歡的賽道進行時間挑戰賽吧！摧毀其他機甲可以獲得額外時間及分數。",
		"选择你最喜欢的赛道进行时间挑战赛吧！摧毁其他机甲可以获得额外时间及分数。",
		"원하는 코스의 타임어택 모드! 다른 유닛을 격파하면 보너스 타임을 획득할 수 있습니다."
	};

	/// <summary>
	/// Nineteen entries per language. The title, garage and setting hover handlers pick them by a
	/// fixed index, so entries must keep the same positions across all five arrays.
	/// </summary>
	private string[] _descriptionTextsJP = { 
		"オンラインマルチプレイを行います。", 
		"複数のレースで構成されるメインモードです。", 
		"非公式の野良レースです。手軽に賞金を稼ぐならこちら。", 
		"タイムアタックモードです。ブレイクアーツ最速を目指せ。",
		"マシンのカスタマイズや自分の情報を確認できます。",
		"ゲームの設定を行います。",
		"問答無用でゲームを終了します。",
		"マシンの作成を行います。",
		"様々なデータを確認します。",
		"",
		"グラフィックに関する設定を行います。重いと思ったらまずこちら。",
		"サウンドボリュームの設定を行います。", 
		"キーコンフィグを行います。",
		"その他、ゲームに関する設定",
		"",
		"",
		"",
		"",
		""
	};
	
	private string[] _descriptionTextsEN = { 
		"Play online multiplayer mode.",
		"The main game mode, comprising multiple races.", 
		"An unofficial, unauthorized race. A good place to make some quick prize money.", 
		"Time Attack mode. Try to become the fastest artist in BreakArts.",
		"Here you can customize your machine and check your own information.",
		"Configure game settings.",
		"Simulation Shutdown Routine: Disconnect from Neo-Cerebral VR.",
		"Create your machine.",
		"Check various data.",
		"",
		"Configure graphics settings. If the game feels slow, try here.",
		"Configure sound and volume settings.", 
		"Configure controls.",
		"Other game-related settings.",
		"",
		"",
		"",
		"",
		""
	};
	
	private string[] _descriptionTextsCT = { 
		"多人線上模式。", 
		"主要遊戲模式包含多種競賽。", 
		"參加非官方、非正式的競賽，可快捷賺取獎金。", 
		"時間挑戰賽模式。挑戰成為BreakArts中速度最快的機甲駕駛員。",
		"這裡可以自創獨特的機器人，以及查看個人資訊。",
		"配置遊戲設定。",
		"直接離開遊戲。",
		"創建個人機器人。",
		"檢查各種數據。",
		"",
		"圖形顯示設定，如果遊戲速度過慢，可以試著從這裡調整。",
		"調整聲音與音量設定。", 
		"执行键盘配置",
		"其他遊戲相關設定。",
		"",
		"",
		"",
		"",
		""
	};
	
	private string[] _descriptionTextsCS = { 
		"多人在线模式。", 
		"主要游戏模式，包括多人竞赛。", 
		"参加非官方、非正式的竞赛，可快捷赚取奖金。", 
		"时间挑战赛模式。 挑战成为BreakArts中速度最快的机甲驾驶员。",
		"自定个人的机体及检索个人信息。",
		"配置游戏设置。",
		"直接退出游戏。",
		"创造你的机甲。",
		"检查各种数据。",
		"",
		"配置图形设置。如果游戏时感觉很慢，可以试着从这里调整。",
		"配置声音和音量设置。", 
		"執行鍵盤配置",
		"其他游戏相关设置。",
		"",
		"",
		"",
		"",
		""
	};
	
	private string[] _descriptionTextsKR = { 
		"온라인 멀티플레이 모드입니다.", 
		"복수의 레이스로 구성된 메인 모드입니다.", 
		"비공식 레이스입니다. 빠르게 상금을 벌기 위한 모드.", 
		"브레이크아츠에서 가장 빠른 아티스트를 가리는 모드입니다.",
		"탑승할 머신의 커스터마이즈, 플레이어 정보등을 확인할 수 있습니다.",
		"게임 옵션을 설정합니다.",
		"즉시 게임을 종료합니다.",
		"탑승 기체를 제작합니다.",
		"여러가지 데이터를 확인할 수 있습니다.",
		"",
		"그래픽 관련 설정을 조정할 수 있습니다. 게임이 느린 것 같다면, 먼저 이곳을 체크해보세요.",
		"사운 볼륨을 설정합니다.", 
		"키를 설정합니다.",
		"그외 게임에 관련된 설정을 조정합니다.",
		"",
		"",
		"",
		"",
		""
	};

	/// <summary>
	/// Tells whether the preview currently shows the main or the sub loadout. Update reads it for
	/// the name label, and changeMachineMainSub flips it.
	/// </summary>
	private bool _currentlyShowMain = true;

	// Use this for initialization
	void Awake () {

		// Set Builder DataSet
		this._versionLabel.text = config._gameVersion;
		// Offline mode lets the Photon calls made in this scene run without a server connection.
		PhotonNetwork.offlineMode = true;
		commonVariables._currentPlace = 0;
		commonVariables._cv_raceStatus = 0;
		// The preview always starts on the main loadout, so the builders get the main parts,
		// weapons and color here, matching _currentlyShowMain = true.
		this._buildMachine._partsCode = playerParameter._partsCodeMain;
		this._buildLwep._partsCode = playerParameter._wepLCodeMain;
		this._buildRwep._partsCode = playerParameter._wepRCodeMain;
		this._buildData._colorCode = playerParameter._colorMain;
		this._currentlyShowMain = true;
		SoundManager.Instance.PlayBGM (-1);
		forcefeedbackManage.stopVibration ();
	}

	// Use this for initialization
	void Start () {
	
		// DescriptionTexture
		this.refreshDescriptionTextData();
		
		// Mydata Refresh
		this.refreshMydata ();
		// Runs after refreshMydata, so the achievement data is already loaded when the class
		// checks read it.
		this.checkAchieve ();
		
		// LvUp Check
		StartCoroutine(lvupAndSecretCheck());
		
		// New Digital Control check
		if(playerParameter._currentGrade == 1 && SaveData.GetInt("chkAutoControl",0) == 0 && config._usingAssistControl == true){
			// The assist-control intro is offered only to grade-1 players who have not yet
			// dismissed it (chkAutoControl still 0) and only when assist control is enabled.
			// uacClose later stores chkAutoControl = 1 so the intro does not appear again.
			this._usingAIcontrolPanel.PlayForward();
		}
	}
	
	/// <summary>
	/// Language 0 to 4 selects the JP, EN, CT, CS or KR array. Any other value leaves
	/// _descriptionTexts unchanged.
	/// </summary>
	public void refreshDescriptionTextData(){
		if(config._language == 0){
			this._descriptionTexts = this._descriptionTextsJP;
		}else if(config._language == 1){
			this._descriptionTexts = this._descriptionTextsEN;
		}else if(config._language == 2){
			this._descriptionTexts = this._descriptionTextsCT;
		}else if(config._language == 3){
			this._descriptionTexts = this._descriptionTextsCS;
		}else if(config._language == 4){
			this._descriptionTexts = this._descriptionTextsKR;
		}
	}

	private void checkAchieve(){
		// Final Achieve Check
		int _mainAchieve = playerParameter.checkPlayableClass(true);
		int _subAchieve = playerParameter.checkPlayableClass (false);
		if(_mainAchieve >= 27){
			SteamAchievements.UnlockAchievement ("ACHIEVEMENT_16");
		}
		if(_mainAchieve == 30){
			SteamAchievements.UnlockAchievement ("ACHIEVEMENT_18");
		}
		if(_subAchieve >= 108){
			SteamAchievements.UnlockAchievement ("ACHIEVEMENT_15");
		}
		if(_subAchieve == 120){
			SteamAchievements.UnlockAchievement ("ACHIEVEMENT_17");
		}
		
		// Arrive all achievement
		bool isAchieved;
		bool _notAllArrived = false;
		// Builds IDs ACHIEVEMENT_01 to ACHIEVEMENT_18 with the two-digit "d2" format. If any one
		// is not achieved, or its lookup fails, ACHIEVEMENT_20 stays locked.
		for(int i=1;i<= 18;i++){
			if(SteamAchievements.GetAchievement ("ACHIEVEMENT_"+i.ToString("d2"),out isAchieved)){
				if(!isAchieved){
					_notAllArrived = true;
				}
			}else{
				// Not Unlock in this environment
				_notAllArrived = true;
			}
		}
		
		// Arrive All achievement
		if(!_notAllArrived){
			SteamAchievements.UnlockAchievement ("ACHIEVEMENT_20");
		}
	}

	/// <summary>
	/// The else-if chain shows at most one popup per menu visit, in this priority: grade up, GP
	/// unlock, secret 01, secret 02, extra race. Each popup fades in, waits 4 seconds and fades
	/// out. The info label is written only after that, so it shows the grade that results from any
	/// promotion.
	/// </summary>
	private IEnumerator lvupAndSecretCheck () {
		// Money needed to leave grade g is g³·3500 + (g−1)³·3500. For g=1 that is 3500 + 0 = 3500,
		// and for g=2 it is 28000 + 3500 = 31500. Only one grade is gained per visit, even if the
		// money covers more.
		int _tMoney = playerParameter._currentGrade * playerParameter._currentGrade * playerParameter._currentGrade * 3500
			+ Mathf.RoundToInt(Mathf.Pow(playerParameter._currentGrade - 1, 3) * 3500);
		if(_tMoney <= playerParameter._currentMoney && playerParameter._currentGrade != 10){
			playerParameter._currentGrade ++;
			// Recomputed for the new grade so the progress percentage further down measures toward
			// the next promotion.
			_tMoney = playerParameter._currentGrade * playerParameter._currentGrade * playerParameter._currentGrade * 3500
			+ Mathf.RoundToInt(Mathf.Pow(playerParameter._currentGrade - 1, 3) * 3500);
			this._lvWidgetTw.PlayForward();
			this._lvLvuObj.SetActive(true);
			yield return new WaitForSeconds(4.0f);
			this._lvWidgetTw.PlayReverse();
			
			// Achieve for artist grade
			if(playerParameter._currentGrade == 10){
				SteamAchievements.UnlockAchievement ("ACHIEVEMENT_06");
				SteamAchievements.UnlockAchievement ("ACHIEVEMENT_05");
				SteamAchievements.UnlockAchievement ("ACHIEVEMENT_04");
			}else if(playerParameter._currentGrade >= 7){
				SteamAchievements.UnlockAchievement ("ACHIEVEMENT_04");
				SteamAchievements.UnlockAchievement ("ACHIEVEMENT_05");
			}else if(playerParameter._currentGrade >=4){
				SteamAchievements.UnlockAchievement ("ACHIEVEMENT_04");
			}
		}else if (playerParameter._currentGrade > 1 && SaveData.GetInt ("RGP", 0) == 0) {
			// Get Gp event
			if(config._isGameSaving){
				// The GP popup flag is written only when saving is on. Otherwise the popup shows
				// again on the next visit.
				SaveData.SetInt ("RGP", 1);
			}
			this._lvWidgetTw.PlayForward();
			this._lvEarnGP.SetActive(true);
			yield return new WaitForSeconds(4.0f);
			this._lvWidgetTw.PlayReverse();
		} else if (SaveData.GetInt ("secret01", 0) == 0 && playerParameter.checkSecretParts01 ()) {
			// Get Secret01
			this._lvWidgetTw.PlayForward();
			this._lvSecret01Obj.SetActive(true);
			yield return new WaitForSeconds(4.0f);
			this._lvWidgetTw.PlayReverse();
		} else if (SaveData.GetInt ("secret02", 0) == 0 && playerParameter.checkSecretParts02 ()) {
			// Get Secret02
			this._lvWidgetTw.PlayForward();
			this._lvSecret02Obj.SetActive(true);
			yield return new WaitForSeconds(4.0f);
			this._lvWidgetTw.PlayReverse();
		} else if (SaveData.GetInt ("exrace", 0) == 0 && playerParameter.checkExrace ()) {
			// Get Exrace
			this._lvWidgetTw.PlayForward();
			this._lvExrace.SetActive(true);
			yield return new WaitForSeconds(4.0f);
			this._lvWidgetTw.PlayReverse();
		}
		// Check Cu
		int _ctm;
		if(playerParameter._currentGrade == 1){
			_ctm = 0;
		}else{
			// _ctm is the threshold of the previous grade, (g−1)³·3500 + (g−2)³·3500. Grade 1 is
			// set to 0 explicitly because the formula would give −3500. For example, at g=2 _ctm
			// is 3500 and _tMoney is 31500, so 17500 money gives (14000/28000)·100 = 50%.
			_ctm = Mathf.RoundToInt(Mathf.Pow (playerParameter._currentGrade - 1, 3) * 3500 + Mathf.Pow (playerParameter._currentGrade - 2, 3) * 3500 );
		}
		float _ngp = (float)(playerParameter._currentMoney - _ctm) / (float)(_tMoney - _ctm) * 100.0f;
		if(!config._trialMode){
			// Grade 10 has no next threshold, so its label leaves out the percentage.
			if(playerParameter._currentGrade == 10){
				this._playerInfomationLabel.text = "[ARTIST GRADE] " + this._playerRankCodes[playerParameter._currentGrade] + "   [CAPITAL] $" + playerParameter._currentMoney;
			}else{
				this._playerInfomationLabel.text = "[ARTIST GRADE] " + this._playerRankCodes[playerParameter._currentGrade] + "   [CAPITAL] $" + playerParameter._currentMoney
					+ " ( " + _ngp.ToString ("f0") + "% )";
			}
		}else{
			this._playerInfomationLabel.text = "[ARTIST GRADE] " + this._playerRankCodes[0] + "   [CAPITAL] $-----";
		}
		if (playerParameter._currentGrade == 1&&!config._usingDebug) {
			// At grade 1 the Grand Prix button stays disabled unless debug mode is on.
			this._grandprixBtn.isEnabled = false;
		}
	}
	
	
	/// <summary>
	/// Writes preset column 4 into both the main body (row 0) and the sub body (row 1). The choice
	/// is saved by saveLastPlayerMachine in uacClose.
	/// </summary>
	public void uacSSAenable(){
		// Deploy Small Scaled Autonomous Loader
		playerParameter._partsCodeMain = presets.firstMachinePlus[0,4];
		playerParameter._partsCodeSub = presets.firstMachinePlus[1,4];
	}
	
	/// <summary>
	/// The intro runs in order: closing the SSA step reveals the AFA step, and closing AFA starts
	/// uacClose.
	/// </summary>
	public void uacSSAclose(){
		// Disable SSA panel
		this._usingAIcontrolSSA.SetActive(false);
		this._usingAIcontrolAFA.SetActive(true);
	}

	/// <summary>
	/// Both arms of a loadout get the same preset weapon: row 0 for main and row 1 for sub, both
	/// from column 2.
	/// </summary>
	public void uacAFAenable(){
		// Deploy Assist First Weapon
		playerParameter._wepLCodeMain = presets.firstMachinePlus[0,2];
		playerParameter._wepRCodeMain = presets.firstMachinePlus[0,2];
		playerParameter._wepLCodeSub = presets.firstMachinePlus[1,2];
		playerParameter._wepRCodeSub = presets.firstMachinePlus[1,2];
	}
	
	public void uacAFAclose(){
		// Disable AFA panel
		this._usingAIcontrolAFA.SetActive(false);
		this._usingAIcontrolAnno.SetActive(true);
		StartCoroutine(this.uacClose());
	}
	
	/// <summary>
	/// Stores the dismissal flag and the machine right away, then leaves the closing message up for
	/// 4 seconds before fading the panel out.
	/// </summary>
	private IEnumerator uacClose(){
		SaveData.SetInt("chkAutoControl",1);
		playerParameter.saveLastPlayerMachine();
		yield return new WaitForSeconds(4.0f);
		this._usingAIcontrolPanel.PlayReverse();
	}

	void Update () {
	
		// Machine changing sw
		if(!this._runningMachineChange){
			this._runningMachineChange = true;
			// Restarted on the first frame where no swap is pending, so the ten-second period
			// begins after the previous swap (or skipped swap) finishes.
			StartCoroutine(this.changeMachineMainSub());
		}

		// Show Machine Status
		if (this._currentlyShowMain) {
			this._singleRaceMachineName.text = "[MAIN] " + playerParameter._machineNameMain;
		} else {
			this._singleRaceMachineName.text = "[SUB] " + playerParameter._machineNameSub;
		}
		// Shown weight is the body's current weight from machineStatus plus both weapon weights.
		this._singleRaceMachineWeight.text = "WEIGHT " + (this._status._currentWeight + playerParameter._wWeightL + playerParameter._wWeightR);
		
		// Loading Control
		if(commonVariables._fleezeControl > 0 && this._svPanel.value >= 1){
			this._loadingObj.SetActive(true);
		}else{
			this._loadingObj.SetActive(false);
		}
		
		// DEBUG
		if(config._usingDebug){
			// Refresh Save Data
			if(Input.GetKeyDown(KeyCode.F4)&&Input.GetKey(KeyCode.LeftControl)){
				playerParameter.deletePlayerData();
				// Rewritten right after deletion with a fixed "(0%)" instead of the computed
				// progress.
				this._playerInfomationLabel.text = "[ARTIST GRADE] " + this._playerRankCodes[playerParameter._currentGrade] + "   [CAPITAL] $" + playerParameter._currentMoney
							+ " (0%)";
			}
			
			// Up Rating
			if(Input.GetKeyDown(KeyCode.F1)){
				playerParameter._currentRating += 100;
				Debug.Log("Set Rating: " + playerParameter._currentRating);			
			}
			
			// Down Rating
			if(Input.GetKeyDown(KeyCode.F2)){
				playerParameter._currentRating -= 100;
				Debug.Log("Set Rating: " + playerParameter._currentRating);			
			}
			
			// Voice Always
			if(Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.F9)){
				config._alwaysSpVoice = true;
			}
		}
	}

	/// <summary>
	/// After ten seconds, the swap is skipped if controls are frozen or loading is showing. In that
	/// case the flag is cleared, and Update starts a fresh ten-second wait.
	/// </summary>
	private IEnumerator changeMachineMainSub(){
		yield return new WaitForSeconds(10); // changing per 10seconds
		if(commonVariables._fleezeControl <= 0 && !commonVariables._isShowLoading){
			// Change Main => Sub
			this._currentlyShowMain = !this._currentlyShowMain;
			if(this._currentlyShowMain){
				this._buildMachine._partsCode = playerParameter._partsCodeMain;
				this._buildData._colorCode = playerParameter._colorMain;
				this._buildLwep._partsCode = playerParameter._wepLCodeMain;
				this._buildRwep._partsCode = playerParameter._wepRCodeMain;
			}else{
				this._buildMachine._partsCode = playerParameter._partsCodeSub;
				this._buildData._colorCode = playerParameter._colorSub;
				this._buildLwep._partsCode = playerParameter._wepLCodeSub;
				this._buildRwep._partsCode = playerParameter._wepRCodeSub;
			}
			// Machine Changing Out effect
			this._exploder.Explode(null);
			this._buildMachine._rebuildSw = true;
			this._buildLwep._rebuildSw = true;
			this._buildRwep._rebuildSw = true;
			commonVariables._alwaysRepaintMode = true;
			// Repaint mode stays on until the rebuild no longer freezes controls, plus one more
			// second, and is turned off only then.
			while(commonVariables._fleezeControl > 0){
				yield return null;
			}
			yield return new WaitForSeconds(1.0f);
			commonVariables._alwaysRepaintMode = false;
		}
		this._runningMachineChange = false;
	}

	public void currentlyShowedMain(){
		this._currentlyShowMain = true;
	}

	public void currentlyShowedSub(){
		this._currentlyShowMain = false;
	}

	/// <summary>
	/// Each title hover handler first clears every title cursor so only one is lit. It then fills
	/// and shows a description box and plays select sound 3. Button 00 uses cursor and box 6, while
	/// buttons 01 to 06 use cursor and box NN−1 with description text NN.
	/// </summary>
	public void titleBtn00over(){
		this.resetTitleCursor ();
		this._titleMenuCursors [6].SetActive (true);
		this._descriptionLabels [6].text = this._descriptionTexts [0];
		this._descriptionBoxes [6].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}

	/// <summary>
	/// The out handlers hide the box but keep its label text. The next over handler overwrites that
	/// text anyway.
	/// </summary>
	public void titleBtn00out(){
		this.resetTitleCursor ();
		this._descriptionBoxes [6].SetActive (false);
	}
	
	public void titleBtn01over(){
		this.resetTitleCursor ();
		this._titleMenuCursors [0].SetActive (true);
		this._descriptionLabels [0].text = this._descriptionTexts [1];
		this._descriptionBoxes [0].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}
	
	public void titleBtn01out(){
		this.resetTitleCursor ();
		this._descriptionBoxes [0].SetActive (false);
	}

	public void titleBtn02over(){
		this.resetTitleCursor ();
		this._titleMenuCursors [1].SetActive (true);
		this._descriptionLabels [1].text = this._descriptionTexts [2];
		this._descriptionBoxes [1].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}

	public void titleBtn02out(){
		this.resetTitleCursor ();
		this._descriptionBoxes [1].SetActive (false);
	}
	
	public void titleBtn03over(){
		this.resetTitleCursor ();
		this._titleMenuCursors [2].SetActive (true);
		this._descriptionLabels [2].text = this._descriptionTexts [3];
		this._descriptionBoxes [2].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}
	
	public void titleBtn03out(){
		this.resetTitleCursor ();
		this._descriptionBoxes [2].SetActive (false);
	}
	
	public void titleBtn04over(){
		this.resetTitleCursor ();
		this._titleMenuCursors [3].SetActive (true);
		this._descriptionLabels [3].text = this._descriptionTexts [4];
		this._descriptionBoxes [3].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}
	
	public void titleBtn04out(){
		this.resetTitleCursor ();
		this._descriptionBoxes [3].SetActive (false);
	}
	
	public void titleBtn05over(){
		this.resetTitleCursor ();
		this._titleMenuCursors [4].SetActive (true);
		this._descriptionLabels [4].text = this._descriptionTexts [5];
		this._descriptionBoxes [4].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}
	
	public void titleBtn05out(){
		this.resetTitleCursor ();
		this._descriptionBoxes [4].SetActive (false);
	}
	
	public void titleBtn06over(){
		this.resetTitleCursor ();
		this._titleMenuCursors [5].SetActive (true);
		this._descriptionLabels [5].text = this._descriptionTexts [6];
		this._descriptionBoxes [5].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}
	
	public void titleBtn06out(){
		this.resetTitleCursor ();
		this._descriptionBoxes [5].SetActive (false);
	}
	
	private void resetTitleCursor(){
		for(int i=0;i<this._titleMenuCursors.Length;i++){
			this._titleMenuCursors[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Garage hover handlers share the description boxes and labels with the title menu, using box
	/// and label index 1 to 4 and description texts 6 to 9.
	/// </summary>
	public void garageBtn00over(){
		this.garageTitleCursor ();
		this._garageMenuCursors [0].SetActive (true);
		this._descriptionLabels [1].text = this._descriptionTexts [6];
		this._descriptionBoxes [1].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}
	
	public void garageBtn00out(){
		this.garageTitleCursor ();
		this._descriptionBoxes [1].SetActive (false);
	}
	
	public void garageBtn01over(){
		this.garageTitleCursor ();
		this._garageMenuCursors [1].SetActive (true);
		this._descriptionLabels [2].text = this._descriptionTexts [7];
		this._descriptionBoxes [2].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}
	
	public void garageBtn01out(){
		this.garageTitleCursor ();
		this._descriptionBoxes [2].SetActive (false);
	}
	
	public void garageBtn02over(){
		this.garageTitleCursor ();
		this._garageMenuCursors [2].SetActive (true);
		this._descriptionLabels [3].text = this._descriptionTexts [8];
		this._descriptionBoxes [3].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}
	
	public void garageBtn02out(){
		this.garageTitleCursor ();
		this._descriptionBoxes [3].SetActive (false);
	}
	
	public void garageBtn03over(){
		this.garageTitleCursor ();
		this._garageMenuCursors [3].SetActive (true);
		this._descriptionLabels [4].text = this._descriptionTexts [9];
		this._descriptionBoxes [4].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}
	
	public void garageBtn03out(){
		this.garageTitleCursor ();
		this._descriptionBoxes [4].SetActive (false);
	}
	
	private void garageTitleCursor(){
		for(int i=0;i<this._garageMenuCursors.Length;i++){
			this._garageMenuCursors[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Setting hover handlers follow the same pattern with their own cursor array, reusing
	/// description boxes 1 to 4 and description texts from 10 on.
	/// </summary>
	public void settingBtn00over(){
		this.settingTitleCursor ();
		this._settingMenuCursors [0].SetActive (true);
		this._descriptionLabels [1].text = this._descriptionTexts [10];
		this._descriptionBoxes [1].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}
	
	public void settingBtn00out(){
		this.settingTitleCursor ();
		this._descriptionBoxes [1].SetActive (false);
	}
	
	public void settingBtn01over(){
		this.settingTitleCursor ();
		this._settingMenuCursors [1].SetActive (true);
		this._descriptionLabels [2].text = this._descriptionTexts [11];
		this._descriptionBoxes [2].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}
	
	public void settingBtn01out(){
		this.settingTitleCursor ();
		this._descriptionBoxes [2].SetActive (false);
	}
	
	public void settingBtn02over(){
		this.settingTitleCursor ();
		this._settingMenuCursors [2].SetActive (true);
		this._descriptionLabels [3].text = this._descriptionTexts [12];
		this._descriptionBoxes [3].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}
	
	public void settingBtn02out(){
		this.settingTitleCursor ();
		this._descriptionBoxes [3].SetActive (false);
	}
	
	public void settingBtn03over(){
		this.settingTitleCursor ();
		this._settingMenuCursors [2].SetActive (true);
		this._descriptionLabels [3].text = this._descriptionTexts [13];
		this._descriptionBoxes [3].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}
	
	public void settingBtn03out(){
		this.settingTitleCursor ();
		this._descriptionBoxes [3].SetActive (false);
	}

	public void settingBtn04over(){
		this.settingTitleCursor ();
		this._settingMenuCursors [3].SetActive (true);
		this._descriptionLabels [4].text = this._descriptionTexts[12];
		this._descriptionBoxes [4].SetActive (true);
		SoundManager.Instance.PlaySE(3);
	}
	
	public void settingBtn04out(){
		this.settingTitleCursor ();
		this._descriptionBoxes [4].SetActive (false);
	}
	
	private void settingTitleCursor(){
		for(int i=0;i<this._settingMenuCursors.Length;i++){
			this._settingMenuCursors[i].SetActive(false);
		}
	}

	public void showKeyAssign(){
		// The key-assignment scene is loaded additively on top of the menu, and only if it is not
		// already loaded, so repeated clicks don't stack copies.
		if(!SceneManager.GetSceneByName("keyAssign").isLoaded){
			SceneManager.LoadScene("keyAssign",LoadSceneMode.Additive);
		}
	}

	/// <summary>
	/// The three single-play openers differ only in title and subtitle. Each fades out the title
	/// menu, fades in the single-play panel and indexes its subtitle array by config._language, so
	/// the language must be 0 to 4.
	/// </summary>
	public void loadSingleTatk(){
		this._titleTweenAlpha.PlayForward ();
		this._singlePlayTw.PlayForward ();
		this._singleTitleLabel.text = "TIME ATTACK MODE";
		this._singleTitleUnder.text = this._singleTitleUnderTatkTexts [config._language];
		SoundManager.Instance.PlaySE(0);
	}

	public void loadSingleRaceGp(){
		this._titleTweenAlpha.PlayForward ();
		this._singlePlayTw.PlayForward ();
		this._singleTitleLabel.text = "BREAKARTS GRAND PRIX";
		this._singleTitleUnder.text = this._singleTitleUnderGpRaceTexts [config._language];
		SoundManager.Instance.PlaySE(0);
	}

	public void loadSingleRaceUr(){
		this._titleTweenAlpha.PlayForward ();
		this._singlePlayTw.PlayForward ();
		this._singleTitleLabel.text = "QUICK RACE MODE";
		this._singleTitleUnder.text = this._singleTitleUnderRaceTexts [config._language];
		SoundManager.Instance.PlaySE(0);
	}

	/// <summary>
	/// Only the title tween is reversed here. The single-play panel's tween is not touched.
	/// </summary>
	public void closeSingleMenu(){
		this._titleTweenAlpha.PlayReverse ();
		SoundManager.Instance.PlaySE(2);
	}

	/// <summary>
	/// loadAcvData must run first because the three labels read the playerParameter fields it
	/// fills. Speed and design time are rounded to whole numbers with "f0".
	/// </summary>
	private void refreshMydata(){
		// Check All Achieve
		playerParameter.loadAcvData ();
		this._mydataBreak.text = playerParameter._acvBreakCount.ToString ();
		this._mydataSpeed.text = playerParameter._acvMaxSpeed.ToString ("f0");
		this._mydataTimepast.text = playerParameter._acvDesignPastTime.ToString ("f0")+"m";
	}

	public void trialMesClose(){
		this._trialMes.SetActive (false);
	}

	public void trialJumpGoodspage(){
		Application.OpenURL ("https://shop.example/");
	}

	public void garageMvDesign(){
		// MV section
		SoundManager.Instance.PlaySE(1);
		// The destination scene name goes into commonVariables._loadSceneName before switching to
		// the "loading" scene, so it has to be set first.
		commonVariables._loadSceneName = "machineBuilder";
		SceneManager.LoadScene ("loading");
	}

	public void onlineMultiPlay(){
		// MV section
		SoundManager.Instance.PlaySE(1);
		commonVariables._loadSceneName = "omLobby";
		SceneManager.LoadScene ("loading");
	}
	
	public void endGame(){
		Application.Quit ();
	}

	/// <summary>
	/// The four helpers let UI events play sound effects 3, 0, 2 and 1, the same numbers the hover
	/// and open handlers above use.
	/// </summary>
	public void selectSE(){
		SoundManager.Instance.PlaySE(3);
	}
	
	public void decideSE(){
		SoundManager.Instance.PlaySE(0);
	}
	
	public void canselSE(){
		SoundManager.Instance.PlaySE(2);
	}
	
	public void decideLargeSE(){
		SoundManager.Instance.PlaySE(1);
	}
}
