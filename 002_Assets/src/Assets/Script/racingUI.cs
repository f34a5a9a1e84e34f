/*
 * Drives the in-race HUD from shared static state: each frame Update reads commonVariables,
 * playerParameter and config and writes them into labels, fill sprites and active flags. Control
 * follows commonVariables._cv_raceStatus: at 1 a timed intro reveals the HUD and starts the
 * start-signal coroutine, which itself moves the race to status 2. From status 2 the gauges, name
 * tags and messages update every frame; at 3 a countdown runs until status 4, when the result or
 * grand-prix score screen is filled once. The coroutines and the public pause and exit handlers
 * set static flags and scene names that other scripts read, and they load the "loading" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using XInputDotNetPure;

/// <summary>
/// Two HUD layouts exist side by side (_rootUI01 and _rootUI02), and only the one picked by
/// config._uiType equal to 1 (layout 2) or anything else (layout 1) is ever switched on, but Update
/// writes both every frame, so both sets of references must be assigned in the scene.
/// </summary>
public class racingUI : MonoBehaviour
{
	//#ui
	public GameObject _root;
	public GameObject _uiCommonRoot;
	public UILabel _uiSpd;
	public UILabel _uiPoslap;
	public UILabel _uiPlayers;
	public GameObject _uiReloadL;
	public UISprite _uiReloadHeatL;
	public UISprite _uiReloadEnergyL;
	public GameObject _uiReloadR;
	public UISprite _uiReloadHeatR;
	public UISprite _uiReloadEnergyR;
	public GameObject _uiHit;
	public GameObject _uiDam;
	/// <summary>
	/// Counts up while commonVariables._uiHit is set; its exact zero value marks the first frame of
	/// a hit, which is when the hit voice plays, so it must be reset to 0 after each hit.
	/// </summary>
	private float _uiHitTimer;
	private float _uiDamTimer;
	/// <summary>
	/// Counts the one-second flash of the position/lap label in state 1; it is only cleared when
	/// state 2 resets the cycle.
	/// </summary>
	private float _uiPoslapTimer;
	/// <summary>
	/// Flash cycle for the position/lap label: 0 watches for a text change, 1 runs the alpha tween
	/// for a second, 2 restores full alpha and returns to 0.
	/// </summary>
	private int _uiPoslapState;
	/// <summary>
	/// Last position/lap text seen in state 0; a mismatch with the freshly built text is what
	/// starts a flash and the lap sound.
	/// </summary>
	private string _uiPoslapLog;
	
	public GameObject _uiSpdObj;
	public GameObject _uiErrBst;
	public GameObject _uiErrOr;
	public GameObject _uiErrDam;
	public GameObject _uiSelfDrive;
	public UISprite _uiErrBstPrg;
	public UISprite _uiErrOrPrg;
	public UISprite _uiErrDamPrg;
	public UISprite _uiSelfDrivePrg;
	public UISprite _rsRing;
	
	public GameObject _uiPoslapLeft;
	public GameObject _overrideStart;
	public GameObject _jkrStart;
	public GameObject _jkrRedMask;
	
	//#UIレイアウト1
	public GameObject _rootUI01;
	public UILabel _ui01EnergyPer;
	public UISprite _ui01EnergyBarLeft;
	public UISprite _ui01EnergyBarRight;
	public UILabel _ui01HealthPer;
	public UISprite _ui01HealthBarLeft;
	public UISprite _ui01HealthBarRight;
	public UILabel _ui01OrPer;
	public UISprite _ui01OrBarLeft;
	public UISprite _ui01OrBarRight;
	public UILabel _ui01Assist;
	public UIWidget _ui01OrContainer;
	public TweenAlpha _ui01OrAlpha;
	
	public TweenAlpha _uiPoslapTween;
	
	//#UIレイアウト2
	public GameObject _rootUI02;
	public UILabel _ui02EnergyPer;
	public UISprite _ui02EnergyBarLeft;
	public UISprite _ui02EnergyBarRight;
	public UILabel _ui02HealthPer;
	public UISprite _ui02HealthBarLeft;
	public UISprite _ui02HealthBarRight;
	public UILabel _ui02OrPer;
	public UISprite _ui02OrBarLeft;
	public UISprite _ui02OrBarRight;
	public UILabel _ui02Assist;
	public UIWidget _ui02OrContainer;
	public TweenAlpha _ui02OrAlpha;
	
	//#プレイヤーネームタグ
	public Transform[] _playerNameTag;
	/// <summary>
	/// Indexed in step with the six slots of commonVariables._otherPlayers, as are the tag
	/// transforms, lock-on rings and extra-info objects; each array needs at least six elements.
	/// </summary>
	public UILabel[] _playerNameLabel;	
	public UISprite[] _playerNameLockon;
	private bool _playerNameTagOnce;
	public GameObject[] _playerNameMoreInfo;
	
	//#BreakableTag
	public Transform _breakableTag;
	public UILabel _breakableLabel;	
	public UISprite _breakableLockon;
	public GameObject _breakableMoreInfo;
	private bool _breakOnce;
	
	//#スタート演出
	public GameObject _stLoadingObj;
	private bool _stOnce;
	private float _stTimer;
	public GameObject _stSignObj;
	public TweenAlpha _stSignTween;
	public TweenAlpha _stObj01;
	public TweenAlpha _stObj02;
	public TweenAlpha _stObj03;
	public UISprite _stCircle;
	
	//#メッセージ案内
	public TweenAlpha _mesTw;
	public UILabel _mesLabel;
	/// <summary>
	/// Static, so it outlives scene loads; other code sets it to 1 to 4 to ask showMessage for a
	/// message, and showMessage puts it back to 0 once that message has faded out.
	/// </summary>
	public static int _mesNumber;
	private bool _mesRunning;
	
	/// <summary>
	/// Name placed in front of the text of message 1; it is read when showMessage builds that
	/// message.
	/// </summary>
	public static string _mesTargetName;
	
	//テキスト表示ラベル
	public UILabel _info2label;
	
	//終了タイマー
	private float _endTimer;
	
	//#ゴール演出
	public GameObject _resultUI;
	/// <summary>
	/// Filled once in status 4: the rank line and, for single races, the capital earned.
	/// </summary>
	public UILabel _resultRankLabel;
	public UILabel _resultExpLabel;
	public GameObject _loadingObj;
	public GameObject _raceEndBtn;
	public GameObject _raceAgainBtn;
	public GameObject _raceEndWaitText;
	public GameObject _resultCam;
	/// <summary>
	/// Keeps the result screen and its money, rating and save side effects to a single run per
	/// race, since status 4 persists for many frames.
	/// </summary>
	private bool _resultMenuProcessOnce;
	
	//#ポーズメニュー
	public GameObject _poseMenuObj;
	/// <summary>
	/// True while the pause menu is open; stops Escape or the pause button from pausing a second
	/// time before poseContinue clears it.
	/// </summary>
	private bool _isPose;
	//#ポーズヘルプ
	public GameObject _poseMenuGamepad;
	public GameObject _poseMenuKeyboard;
	
	//#GPスコア
	public GameObject _gpScoreObj;
	/// <summary>
	/// Slots 0 to 2 hold the top three grand-prix scorers; the rest of the players fill from index
	/// 3 in slot order, so the array needs at least six entries.
	/// </summary>
	public UILabel[] _gpPlayerScore;
	public UILabel[] _gpPlayerName;
	
	//#アナウンス
	private bool _uiloadSndOnce;
	
	/// <summary>
	/// Lets the low-energy voice play once per dip below 15 percent; it is cleared whenever energy
	/// climbs back above that line.
	/// </summary>
	private bool _enAlertVoiceOnce;
	/// <summary>
	/// Stops jkrStartUI from being started again on every frame while commonVariables._jkrState
	/// stays at 1.
	/// </summary>
	private bool _jkrOnce;
	
	//#ゲーム豆知識表示
	public UILabel _tipsText;
	
	#region 初期処理
	/// <summary>
	/// The static message number is reset here because static fields keep their value from the
	/// previous race scene, and a stale value would show a message as soon as the race starts.
	/// </summary>
	void Start()
	{
		this._playerNameTagOnce = false;
		this._breakOnce = false;
		this._uiPoslapState = 0;
		this._stOnce = false;
		racingUI._mesNumber = 0;
		
		Cursor.visible = false;
		this.setPlayerNameList();
		
		//ゲーム豆知識
		StartCoroutine(this.tipsLoad());
	}
	
	/// <summary>
	/// Online, lists each player whose nickname does not start with "#" (shown without its first
	/// character) and adds one "AI PLAYER" line per non-empty CPU slot; offline the list is left
	/// empty. The voice plays in both cases.
	/// </summary>
	void setPlayerNameList()
	{
		if(!PhotonNetwork.offlineMode)
		{
			for(int rlCnt = 0;rlCnt < PhotonNetwork.playerList.Length;rlCnt++)
			{
				if(PhotonNetwork.playerList[rlCnt].NickName.Substring(0,1) != "#")
				{
					this._uiPlayers.text += PhotonNetwork.playerList[rlCnt].NickName.Substring(1) + "\n";
				}
			}
			
			// Six CPU slots are checked no matter how many humans joined, so with two humans and
			// three filled CPU slots the list has five lines.
			for(int rlCnt = 0;rlCnt < 6;rlCnt++)
			{
				if(commonVariables._cpuUsing[rlCnt] != string.Empty)
				{
					this._uiPlayers.text += "AI PLAYER\n";
				}
			}
		}
		else
		{
			this._uiPlayers.text = string.Empty;
		}
		
		//-----音声
		SoundManager.Instance.PlayVoice(config._voiceType,1);
	}
	#endregion
	
	#region 更新処理
	/// <summary>
	/// The race-status branch comes first and the pause check runs after it on every frame,
	/// whatever the status.
	/// </summary>
	void Update()
	{
		// Status 1 is the pre-race intro, run through commonVariables._raceStartUIstate: 0 waits,
		// 1 plays the HUD boot sequence, 2 starts the signal coroutine, 3 waits for it, and the
		// coroutine sets 4.
		if(commonVariables._cv_raceStatus == 1)
		{
			// State 0 waits 2.5 seconds of game time before the HUD boot begins.
			if(commonVariables._raceStartUIstate == 0)
			{
				this._stTimer += Time.deltaTime;
				if(this._stTimer > 2.5f)
				{
					this._stTimer = 0f;
					commonVariables._raceStartUIstate = 1;
				}
			}
			else if(commonVariables._raceStartUIstate == 1)
			{
				// Runs once at the start of state 1 to show the common HUD and the chosen layout
				// in place of the loading screen.
				if(!this._stOnce)
				{
					this._stOnce = true;
					
					this._uiCommonRoot.SetActive(true);
					if(config._uiType == 1)
					{
						this._rootUI02.SetActive(true);
					}
					else
					{
						this._rootUI01.SetActive(true);
					}
					this._stLoadingObj.SetActive(false);
				}
				
				// _stTimer was zeroed at the end of state 0, so the thresholds below are measured
				// from the start of the boot; they are checked from the largest down, so each
				// later window takes over from the earlier ones.
				this._stTimer += Time.deltaTime;
				// After 4.7 seconds the boot ends: indicators shown during the test are hidden,
				// camera effects are switched, the labels get their starting values and the state
				// moves to 2, so this block runs once.
				if(this._stTimer > 4.7f)
				{
					this._uiDam.SetActive(false);
					this._uiHit.SetActive(false);
					this._uiErrBst.SetActive(false);
					this._uiErrDam.SetActive(false);
					this._uiErrOr.SetActive(false);
					this._uiSelfDrive.SetActive(false);
					
					this._stTimer = 0f;
					camFlash._noiseSw = true;
					camFlash._grayOff = true;
					
					//---ナビ準備完了
					SoundManager.Instance.PlaySE(9);
					
					//順位と周
					if(commonVariables._raceMode == 3)
					{
						// Race mode 3 has no rank, so the rank half shows "-/-"; mode 0 has no
						// laps, so the lap half does.
						this._uiPoslap.text = "-/-\n" + commonVariables._currentLap + "/" + commonVariables._maxLap;
					}
					else if(commonVariables._raceMode == 0)
					{
						this._uiPoslap.text = commonVariables._currentRank + "/"  + commonVariables._currentRacingPlayerNumbers + "\n-/-";
					}
					else if(commonVariables._raceMode >= 1)
					{
						this._uiPoslap.text = commonVariables._currentRank + "/"  + commonVariables._currentRacingPlayerNumbers + "\n" + commonVariables._currentLap + "/" + commonVariables._maxLap;
					}
					
					//エネルギー
					if(config._language == 0)
						this._ui01EnergyPer.text = "0%";
					else if(config._language == 4)
						this._ui01EnergyPer.text = "0%";
					else
						this._ui01EnergyPer.text = "0%";
					this._ui01EnergyBarRight.fillAmount = 0f;
					this._ui01EnergyBarLeft.fillAmount = 1f;
					
					//ボディ
					this._ui01HealthPer.text = playerParameter._maxHealth.ToString();
					
					if(config._language == 0)
						this._ui02EnergyPer.text = "0%";
					else if(config._language == 4)
						this._ui02EnergyPer.text = "0%";
					else
						this._ui02EnergyPer.text = "0%";
					// Layout 2 fills its bars in the opposite direction to layout 1, so an empty
					// gauge there is right at 1 and left at 0.
					this._ui02EnergyBarRight.fillAmount = 1f;
					this._ui02EnergyBarLeft.fillAmount = 0f;
					
					
					
					this._ui02HealthPer.text = playerParameter._maxHealth.ToString();
					
					//オーバードライブゲージ
					if(config._language == 0)
						this._ui01OrPer.text = "0%";
					else if(config._language == 4)
						this._ui01OrPer.text = "0%";
					else
						this._ui01OrPer.text = "0%";
					this._ui01OrBarRight.fillAmount = 0f;
					this._ui01OrBarLeft.fillAmount = 1f;
					
					if(config._language == 0)
						this._ui02OrPer.text = "0%";
					else if(config._language == 4)
						this._ui02OrPer.text = "0%";
					else
						this._ui02OrPer.text = "0%";
					this._ui02OrBarRight.fillAmount = 1f;
					this._ui02OrBarLeft.fillAmount = 0f;
					
					//アシスト武器状態
					string _as = string.Empty;
					// Builds three lines, one per assist slot, as "[ A1 ] name remaining/max", or
					// "none" for a null name; for example a slot holding 2 of 3 gives "[ A1 ] name
					// 2/3".
					for(int astCnt = 0;astCnt < 3;astCnt++)
					{
						if(commonVariables._astNames[astCnt] == null)
						{
							_as += "[ A" + (astCnt + 1) + " ] none";
						}
						else
						{
							_as += "[ A" + (astCnt + 1) + " ] " + commonVariables._astNames[astCnt] + " " + 
									commonVariables._astRemanings[astCnt] + "/" + 
									commonVariables._astMaxNum[astCnt];
						}
						
						// A newline goes after slots 0 and 1 only, so the text has no trailing
						// blank line.
						if(astCnt != 2)
						{
							_as += "\n";
						}
					}
					this._ui01Assist.text = _as;
					this._ui02Assist.text = _as;
					
					// Moving to state 2 hands the start over to the signal coroutine on the next
					// frame.
					commonVariables._raceStartUIstate = 2;
				}
				else if(this._stTimer > 3f)
				{
					// Between 3 and 4.7 seconds the reload gauges are hidden again after their
					// test pulse.
					this._uiReloadL.SetActive(false);
					this._uiReloadR.SetActive(false);
				}
				else if(this._stTimer > 2.5f)
				{
					// Between 2.5 and 3 seconds the boot sound plays once; the flag is never
					// cleared, so it does not repeat within this scene.
					if(!this._uiloadSndOnce)
					{
						this._uiloadSndOnce = true;
						
						SoundManager.Instance.PlaySE(11);
					}
				}
				else if(this._stTimer > 1.5f)
				{
					// Between 1.5 and 2.5 seconds every warning and reload widget is switched on
					// as a test.
					this._uiReloadL.SetActive(true);
					this._uiReloadR.SetActive(true);
					this._uiDam.SetActive(true);
					this._uiHit.SetActive(true);
					this._uiErrBst.SetActive(true);
					this._uiErrDam.SetActive(true);
					this._uiErrOr.SetActive(true);
					this._uiSelfDrive.SetActive(true);
					
					// The reload gauges pulse with |sin(2t)|, t being seconds into this window; at
					// _stTimer 2.0 this gives |sin(1.0)|, about 0.84.
					float _sp = Mathf.Abs(Mathf.Sin((this._stTimer - 1.5f) * 2f));
					this._uiReloadEnergyL.fillAmount = _sp;
					this._uiReloadHeatL.fillAmount = _sp;
					this._uiReloadEnergyR.fillAmount = _sp;
					this._uiReloadHeatR.fillAmount = _sp;
					
				}
			}
			else if(commonVariables._raceStartUIstate == 2)
			{
				// Started by name, so StopCoroutine("startSignController") could halt it; the
				// state changes to 3 right away, so it starts once.
				StartCoroutine("startSignController");
				//ゲージ類の更新ストップ
				buildMachine._statusCalcLock = true;
				// State 3 only waits: startSignController sets state 4 and race status 2 when the
				// signal reaches them.
				commonVariables._raceStartUIstate = 3;
			}
		}
		else if(commonVariables._cv_raceStatus >= 2)
		{
			//速度表示
			int _spd = Mathf.RoundToInt(commonVariables._currentVelocity);
			// Speed is rounded to the nearest whole number, so 99.5 shows as "100".
			this._uiSpd.text = _spd.ToString();
			
			//ランキングと周回数
			if(commonVariables._raceMode < 3)
			{
				// Modes below 3 show rank and lap. The text is rebuilt every frame in state 0, and
				// only a change from the logged value, such as a new lap or rank, starts the
				// flash.
				if(this._uiPoslapState == 0)
				{
					// Rank and lap are written as they are stored in commonVariables, with no
					// offset added here.
					this._uiPoslap.text = commonVariables._currentRank + "/" + commonVariables._currentRacingPlayerNumbers + "\n" + commonVariables._currentLap + "/" + commonVariables._maxLap;
					
					if(commonVariables._raceMode == 0)
					{
						this._uiPoslap.text = commonVariables._currentRank + "/"  + commonVariables._currentRacingPlayerNumbers + "\n-/-";
					}
					
					// The first pass in state 0 always differs from the null log, so the lap sound
					// and flash also play once when racing begins.
					if(this._uiPoslapLog != this._uiPoslap.text)
					{
						this._uiPoslapLog = this._uiPoslap.text;
						this._uiPoslapState = 1;
						
						//---ラップカウント表示
						SoundManager.Instance.PlaySE(10);
					}
				}
				else if(this._uiPoslapState == 1)
				{
					// While the flash runs the label text is not updated, so a rank change within
					// that second shows once the cycle is back in state 0.
					this._uiPoslapTimer += Time.deltaTime;
					this._uiPoslapTween.enabled = true;
					
					if(this._uiPoslapTimer >= 1f)
					{
						this._uiPoslapState = 2;
					}
				}
				else
				{
					// Turning the tween off leaves the widget at whatever alpha it had reached, so
					// alpha is set back to 1 by hand.
					this._uiPoslapTween.enabled = false;
					this._uiPoslapTween.gameObject.GetComponent<UIWidget>().alpha = 1f;
					this._uiPoslapState = 0;
					this._uiPoslapTimer = 0f;
				}
			}
			else
			{
				// Mode 3 has no rank, and while racing (status 2) _info2label shows the value of
				// commonVariables._tatkTime to two decimals.
				this._uiPoslap.text = "-/-\n" + commonVariables._currentLap + "/" + commonVariables._maxLap;
				
				if(commonVariables._cv_raceStatus == 2)
				{
					this._info2label.text = commonVariables._tatkTime.ToString("f2");
				}
			}
			
			//アシスト武器状態
			string _as = string.Empty;
			// Same three-line assist text as at the race start, with " - Reloading N%" added while
			// a slot's reload value is not exactly 100.
			for(int astCnt = 0;astCnt < 3;astCnt++)
			{
				if(commonVariables._astNames[astCnt] == null)
				{
					_as += "[ A" + (astCnt + 1) + " ] none";
				}
				else if(commonVariables._astReloading[astCnt] != 100)
				{
					_as += "[ A" + (astCnt + 1) + " ] " + commonVariables._astNames[astCnt] + " " + 
						commonVariables._astRemanings[astCnt] + "/" + commonVariables._astMaxNum[astCnt] + 
						" - Reloading " + commonVariables._astReloading[astCnt] + "%";
				}
				else
				{
					_as += "[ A" + (astCnt + 1) + " ] " + commonVariables._astNames[astCnt] + " " + 
						commonVariables._astRemanings[astCnt] + "/" + commonVariables._astMaxNum[astCnt];
				}
				
				if(astCnt != 2)
				{
					_as += "\n";
				}
			}
			this._ui01Assist.text = _as;
			this._ui02Assist.text = _as;
			
			//エネルギー状態
			float _energyPer = playerParameter._currentEnergy / playerParameter._maxEnergy;
			// The label is floored and capped at 100 percent, but the fill amounts use the
			// unrounded ratio; for example 30 of 200 energy gives 0.15 and "15%".
			int _energyPerRound = Mathf.FloorToInt(_energyPer * 100f);
			if(_energyPerRound > 100)
				_energyPerRound = 100;
			// Layout 2 again mirrors the bar direction, so its left bar grows with energy where
			// layout 1 uses the right one.
			this._ui01EnergyPer.text = _energyPerRound + "%";
			this._ui01EnergyBarRight.fillAmount = _energyPer;
			this._ui01EnergyBarLeft.fillAmount = 1f - _energyPer;
			
			this._ui02EnergyPer.text = _energyPerRound + "%";
			this._ui02EnergyBarRight.fillAmount = 1f - _energyPer;
			this._ui02EnergyBarLeft.fillAmount = _energyPer;
			
			// At or below 15 percent the label and the growing bar turn red; at 0.15 exactly, as
			// in the 30 of 200 example, the warning shows.
			if(_energyPer <= 0.15f)
			{
				this._ui01EnergyPer.color = Color.red;
				this._ui01EnergyBarRight.color = Color.red;
				this._ui02EnergyPer.color = Color.red;
				this._ui02EnergyBarLeft.color = Color.red;
				
				//---エネルギー残量・おそらくない
				if(!this._enAlertVoiceOnce)
				{
					// Voice 3 plays on the first frame below the threshold only; without the flag
					// it would restart on every frame.
					this._enAlertVoiceOnce = true;
					SoundManager.Instance.PlayVoice(config._voiceType,3);
				}
			}
			else
			{
				this._ui01EnergyPer.color = Color.white;
				this._ui01EnergyBarRight.color = Color.white;
				this._ui02EnergyPer.color = Color.white;
				this._ui02EnergyBarLeft.color = Color.white;
				
				// Clearing the flag means a second drop below 15 percent plays the voice again.
				this._enAlertVoiceOnce = false;
			}
			
			//ボディ状態
			
			float _healthPer = (float)playerParameter._currentHealth / (float)playerParameter._maxHealth;
			// The health labels show the raw current health rather than a percentage, while the
			// bars use the health ratio.
			int _healthPerRound = Mathf.FloorToInt(_healthPer * 100f);
			if(_healthPerRound > 100)
				_healthPerRound = 100;
			// Both layouts fill the right health bar with the ratio, unlike energy, where the
			// layouts are mirrored.
			this._ui01HealthPer.text = playerParameter._currentHealth.ToString();
			this._ui01HealthBarRight.fillAmount = _healthPer;
			this._ui01HealthBarLeft.fillAmount = 1f - _healthPer;
			
			this._ui02HealthPer.text = playerParameter._currentHealth.ToString();
			this._ui02HealthBarRight.fillAmount = _healthPer;
			this._ui02HealthBarLeft.fillAmount = 1f - _healthPer;
			
			// Below 15 percent health the label and the right bar of each layout turn red.
			if(_healthPer <= 0.15f)
			{
				this._ui01HealthPer.color = Color.red;
				this._ui01HealthBarRight.color = Color.red;
				this._ui02HealthPer.color = Color.red;
				this._ui02HealthBarRight.color = Color.red;
			}
			else
			{
				this._ui01HealthPer.color = Color.white;
				this._ui01HealthBarRight.color = Color.white;
				this._ui02HealthPer.color = Color.white;
				this._ui02HealthBarRight.color = Color.white;
			}
			
			//オーバードライブゲージ
			float _orPer = playerParameter._currentOrGage / 100f;
			// The overdrive gauge is read on a 0 to 100 scale, so a stored 45.9 gives 0.459 and
			// "45%".
			int _orPerRound = Mathf.FloorToInt(_orPer * 100f);
			if(_orPerRound > 100)
				_orPerRound = 100;
			
			this._ui01OrPer.text = _orPerRound + "%";
			this._ui01OrBarRight.fillAmount = _orPer;
			this._ui01OrBarLeft.fillAmount = 1f - _orPer;
			
			this._ui02OrPer.text = _orPerRound + "%";
			this._ui02OrBarRight.fillAmount = 1f - _orPer;
			this._ui02OrBarLeft.fillAmount = _orPer;
			
			// The gauge container blinks through its alpha tween while the gauge is full or
			// override is active; when the tween stops, alpha is set back to 1 so the gauge is not
			// left faded.
			if(playerParameter._currentOrGage >= 100f || commonVariables._enabledOverride)
			{
				this._ui01OrAlpha.enabled = true;
				this._ui02OrAlpha.enabled = true;
			}
			else
			{
				this._ui01OrAlpha.enabled = false;
				this._ui02OrAlpha.enabled = false;
				this._ui01OrContainer.alpha = 1f;
				this._ui02OrContainer.alpha = 1f;
			}
			
			//オーバードライブ
			if(commonVariables._preOverride && commonVariables._cv_raceStatus != 4)
			{
				// The override start banner is hidden once the race reaches status 4, even if
				// _preOverride is still set.
				this._overrideStart.SetActive(true);
			}
			else
			{
				this._overrideStart.SetActive(false);
			}
			
			#region 自爆状態
			// State 1 of commonVariables._jkrState starts jkrStartUI, which moves it to 2; in
			// state 2 the red mask stays on, and any other value hides it.
			if(commonVariables._jkrState == 1)
			{
				if(!this._jkrOnce)
				{
					this._jkrOnce = true;
					
					// The coroutine is only started once while the state stays at 1, because
					// _jkrOnce is cleared only after state 2 has been reached.
					StartCoroutine(this.jkrStartUI());
				}
			}
			else if(commonVariables._jkrState == 2)
			{
				this._jkrOnce = false;
				
				this._jkrRedMask.SetActive(true);
			}
			else
			{
				this._jkrRedMask.SetActive(false);
			}
			#endregion
			
			#region リロード
			// Index 0 is the left weapon and 1 the right; a gauge is hidden only when cooling has
			// reached 0 and energy is full, otherwise it shows both values.
			if(commonVariables._wepCoolingVal[0] <= 0f && commonVariables._wepEnergyVal[0] >= 1f)
			{
				this._uiReloadL.SetActive(false);
			}
			else
			{
				this._uiReloadEnergyL.fillAmount = commonVariables._wepEnergyVal[0];
				this._uiReloadHeatL.fillAmount = commonVariables._wepCoolingVal[0];
				this._uiReloadL.SetActive(true);
			}
			
			if(commonVariables._wepCoolingVal[1] <= 0f && commonVariables._wepEnergyVal[1] >= 1f)
			{
				this._uiReloadR.SetActive(false);
			}
			else
			{
				this._uiReloadEnergyR.fillAmount = commonVariables._wepEnergyVal[1];
				this._uiReloadHeatR.fillAmount = commonVariables._wepCoolingVal[1];
				this._uiReloadR.SetActive(true);
			}
			#endregion
			
			#region error
			// The self-drive ring fills by the remaining value over 12, so a remaining value of 6
			// shows half a ring.
			if(commonVariables._astAutoDriveRemaining > 0)
			{
				this._uiSelfDrive.SetActive(true);
				this._uiSelfDrivePrg.fillAmount = commonVariables._astAutoDriveRemaining / 12f;
			}
			else
			{
				this._uiSelfDrive.SetActive(false);
			}
			
			// Each error indicator shows while its amount is above 0, and its ring shows the
			// amount directly: index 1 drives the damage indicator, 2 the overdrive one and 0 the
			// boost one.
			if(commonVariables._systemErrorAmounts[1] > 0f)
			{
				this._uiErrDam.SetActive(true);
				this._uiErrDamPrg.fillAmount = commonVariables._systemErrorAmounts[1];
			}
			else
			{
				this._uiErrDam.SetActive(false);
			}
			
			if(commonVariables._systemErrorAmounts[2] > 0f)
			{
				this._uiErrOr.SetActive(true);
				this._uiErrOrPrg.fillAmount = commonVariables._systemErrorAmounts[2];
			}
			else
			{
				this._uiErrOr.SetActive(false);
			}
			
			if(commonVariables._systemErrorAmounts[0] > 0f)
			{
				this._uiErrBst.SetActive(true);
				this._uiErrBstPrg.fillAmount = commonVariables._systemErrorAmounts[0];
			}
			else
			{
				this._uiErrBst.SetActive(false);
			}
			#endregion
			
			#region リコメンドシステム
			// The ring drains by one unit every 1.5 seconds of game time, so a full ring at 1
			// empties in 1.5 seconds and is clamped at 0; other code raises the value.
			if(commonVariables._rsProgress > 0f)
			{
				commonVariables._rsProgress -= Time.deltaTime / 1.5f;
				if(commonVariables._rsProgress < 0f)
				{
					commonVariables._rsProgress = 0f;
				}
				this._rsRing.fillAmount = commonVariables._rsProgress;
			}
			#endregion
			
			#region プレイヤーネームタグ
			// Name tags are only drawn in status 2 and 3, so in status 4 the tags keep whatever
			// state they had last.
			if(commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3)
			{
				// Six player slots are walked; an empty slot hides its tag.
				for(int playerTagCnt = 0;playerTagCnt < 6;playerTagCnt++)
				{
					// Null slots are skipped before any position work, so each non-null entry must
					// have a live transform.
					if(commonVariables._otherPlayers[playerTagCnt] == null)
					{
						this._playerNameTag[playerTagCnt].gameObject.SetActive(false);
					}
					else
					{
						// The world position is projected to screen pixels, then scaled to a
						// 1920x1080 reference space so the tag lands on the same spot at any
						// resolution.
						Vector3 _pos = Camera.main.WorldToScreenPoint(commonVariables._otherPlayers[playerTagCnt].transform.position);//キャラの足元の座標を取る
						//1920x1080の空間でオブジェクトが映る座標を算出
						float _tx = 1920f / Screen.width;
						// On a 1280x720 screen the factors are 1.5 each, so pixel (640, 360)
						// becomes (960, 540).
						float _ty = 1080f / Screen.height;
						float _px = _pos.x * _tx;
						float _py = _pos.y * _ty;
						
						_pos = new Vector3(_px,_py,_pos.z);
						
						// The projected z is the distance in front of the camera, so tags show
						// only for targets more than 20 units away and less than the lock-on range
						// plus 10.
						if(_pos.z > 20f && _pos.z < playerParameter._lockonRange + 10)
						{
							// Tags also hide while the local player's own health is 0, unless
							// override is active.
							if(playerParameter._currentHealth > 0 || commonVariables._enabledOverride)
							{
								//プレイヤー名
								this._playerNameLabel[playerTagCnt].text = commonVariables._otherPlayers[playerTagCnt].name.Substring(1);
								this._playerNameTag[playerTagCnt].gameObject.SetActive(true);
								// The reference position is moved so the screen centre is the
								// origin; continuing the 1280x720 example, 960 minus 1280 times
								// 1.5 over 2 gives 0, the centre.
								this._playerNameTag[playerTagCnt].localPosition = new Vector3(_pos.x - (Screen.width * _tx / 2f),_pos.y - (Screen.height * _ty / 2f),0);
								
								//ロックオン状態の表示
								if(commonVariables._lockTarget == commonVariables._otherPlayers[playerTagCnt])
								{
									this._playerNameLockon[playerTagCnt].gameObject.SetActive(true);
									this._playerNameLockon[playerTagCnt].fillAmount = commonVariables._lockProgress;
									
									// Full lock turns the ring red and, if the setting allows,
									// shows the target's extra info; below full the ring is white
									// and the extra info is hidden.
									if(commonVariables._lockProgress >= 1f)
									{
										this._playerNameLockon[playerTagCnt].color = Color.red;
										
										//移動速度等の情報を表示する
										if(commonVariables._showPlayerMoreInfo)
										{
											this._playerNameMoreInfo[playerTagCnt].SetActive(true);
										}
									}
									else if(commonVariables._lockProgress < 1f)
									{
										this._playerNameLockon[playerTagCnt].color = Color.white;
										this._playerNameMoreInfo[playerTagCnt].SetActive(false);
									}
								}
								else
								{
									this._playerNameLockon[playerTagCnt].gameObject.SetActive(false);
									this._playerNameLockon[playerTagCnt].fillAmount = 0f;
									this._playerNameMoreInfo[playerTagCnt].SetActive(false);
								}
								
							}
							else
							{
								this._playerNameTag[playerTagCnt].gameObject.SetActive(false);
								this._playerNameLockon[playerTagCnt].fillAmount = 0f;
								this._playerNameMoreInfo[playerTagCnt].SetActive(false);
							}
						}
						else
						{
							this._playerNameTag[playerTagCnt].gameObject.SetActive(false);
							this._playerNameLockon[playerTagCnt].fillAmount = 0f;
							this._playerNameMoreInfo[playerTagCnt].SetActive(false);
						}
					}
				}
				
				//----BREAKABLE
				if(commonVariables._lockTarget == null || commonVariables._lockTarget.tag != "breakable")
				{
					// The breakable tag shows only while the lock target exists and carries the
					// "breakable" tag; it uses the same projection, range and health checks as the
					// player tags.
					this._breakableTag.gameObject.SetActive(false);
				}
				else
				{
					// Same conversion to 1920x1080 reference space and centring as for player
					// tags.
					Vector3 _pos = Camera.main.WorldToScreenPoint(commonVariables._lockTarget.transform.position);//キャラの足元の座標を取る
					//1920x1080の空間でオブジェクトが映る座標を算出
					float _tx = 1920f / Screen.width;
					float _ty = 1080f / Screen.height;
					float _px = _pos.x * _tx;
					float _py = _pos.y * _ty;
					
					_pos = new Vector3(_px,_py,_pos.z);
					
					if(_pos.z > 20f && _pos.z < playerParameter._lockonRange + 10)
					{
						if(playerParameter._currentHealth > 0 || commonVariables._enabledOverride)
						{
							//プレイヤー名
							this._breakableLabel.text = commonVariables._lockTarget.name.Substring(1);
							this._breakableTag.gameObject.SetActive(true);
							this._breakableTag.localPosition = new Vector3(_pos.x - (Screen.width * _tx / 2f),_pos.y - (Screen.height * _ty / 2f),0);
							
							//ロックオン状態の表示
							if(commonVariables._lockTarget.tag == "breakable")
							{
								this._breakableLockon.gameObject.SetActive(true);
								this._breakableLockon.fillAmount = commonVariables._lockProgress;
								
								if(commonVariables._lockProgress >= 1f)
								{
									this._breakableLockon.color = Color.red;
									
									//移動速度等の情報を表示する
									if(commonVariables._showPlayerMoreInfo)
									{
										this._breakableMoreInfo.SetActive(true);
									}
								}
								else if(commonVariables._lockProgress < 1f)
								{
									this._breakableLockon.color = Color.white;
									this._breakableMoreInfo.SetActive(false);
								}
							}
							else
							{
								Debug.Log("#pt 01");
								this._breakableTag.gameObject.SetActive(false);
								this._breakableLockon.fillAmount = 0f;
								this._breakableMoreInfo.SetActive(false);
							}
							
						}
						else
						{
							Debug.Log("#pt 02");
							this._breakableTag.gameObject.SetActive(false);
							this._breakableLockon.fillAmount = 0f;
							this._breakableMoreInfo.SetActive(false);
						}
					}
					else
					{
						Debug.Log("#pt 02");
						this._breakableTag.gameObject.SetActive(false);
						this._breakableLockon.fillAmount = 0f;
						this._breakableMoreInfo.SetActive(false);
					}
				}
			}
			#endregion
			
			#region 被弾ビビっと
			// commonVariables._uiHit is set elsewhere; this block shows the hit effect for 2
			// seconds and then clears the flag itself.
			if(commonVariables._uiHit)
			{
				if(this._uiHitTimer == 0f)
				{
					// The integer form of Random.Range excludes its maximum, so the voice picked
					// is 7 or 8.
					SoundManager.Instance.PlayVoice(config._voiceType,UnityEngine.Random.Range(7,9));
				}
				
				this._uiHitTimer += Time.deltaTime;
				this._uiHit.SetActive(true);
				// After 2 seconds the timer goes back to 0 for the next hit and the flag is
				// cleared, so a hit raised during the 2 seconds adds no extra time.
				if(this._uiHitTimer > 2f)
				{
					this._uiHitTimer = 0f;
					this._uiHit.SetActive(false);
					commonVariables._uiHit = false;
				}
			}
			
			// Damage flash follows the same 2-second show-then-clear pattern as the hit flash,
			// without a voice.
			if(commonVariables._uiDam)
			{
				this._uiDamTimer += Time.deltaTime;
				this._uiDam.SetActive(true);
				if(this._uiDamTimer > 2f)
				{
					this._uiDamTimer = 0f;
					this._uiDam.SetActive(false);
					commonVariables._uiDam = false;
				}
			}
			#endregion
			
			#region ブレイクしてしまったら
			// When health reaches 0 without override or pre-override, the gauges and speed are
			// hidden once; _breakOnce keeps this from repeating and lets the next block put them
			// back.
			if(playerParameter._currentHealth <= 0 && !this._breakOnce && !commonVariables._enabledOverride && !commonVariables._preOverride)
			{
				this._breakOnce = true;
				this._rootUI01.SetActive(false);
				this._rootUI02.SetActive(false);
				this._uiSpdObj.SetActive(false);
			}
			else if(playerParameter._currentHealth > 0 && this._breakOnce)
			{
				// Health above 0 after a break shows the layout picked by config._uiType again, as
				// at the race start.
				this._breakOnce = false;
				if(config._uiType == 1)
				{
					this._rootUI02.SetActive(true);
				}
				else
				{
					this._rootUI01.SetActive(true);
				}
				this._uiSpdObj.SetActive(true);
			}
			#endregion
			
			#region 演出
			
			// showMessage loops by itself, so it is started only once; after it ends in status 3
			// the flag stays set and it is not started again in this scene.
			if(!this._mesRunning)
			{
				this._mesRunning = true;
				StartCoroutine("showMessage");
			}
			#endregion
			
			#region ゴール処理
			// Status 3 counts down to the end of the race. The wait is 15 seconds, or 5 offline
			// once the local player has reached the goal.
			if(commonVariables._cv_raceStatus == 3)
			{
				float _endTime = 15f;
				// Online the full 15 seconds is always used.
				if(PhotonNetwork.offlineMode)
				{
					if(commonVariables._goalMe)
					{
						_endTime = 5f;
					}
				}
				this._endTimer += Time.deltaTime;
				// The remaining time is rounded to tenths; at 3.27 seconds elapsed of 15 it is
				// RoundToInt(117.3) = 117, shown as "11.7".
				float _remaining = Mathf.RoundToInt((_endTime - this._endTimer) * 10) * 0.1f;
				if(_remaining < 0f)
				{
					_remaining = 0f;
				}
				
				if(config._language == 0)
				{
					this._info2label.text = "レース終了まで：残り " + _remaining.ToString("f1") + " s";
				}
				else if(config._language == 1)
				{
					this._info2label.text = "Race ending in " + _remaining.ToString("f1") + " sec";
				}
				else if(config._language == 2)
				{
					this._info2label.text = "競賽剩餘時間：" + _remaining.ToString("f1") + " s";
				}
				else if(config._language == 3)
				{
					this._info2label.text = "剩余比赛时间：" + _remaining.ToString("f1") + " s";
				}
				else if(config._language == 4)
				{
					this._info2label.text = "남은 레이스 시간: " + _remaining.ToString("f1") + " s";
				}
				
				// When the time is up the race moves to status 4 and the countdown text is
				// cleared.
				if(this._endTimer >= _endTime)
				{
					commonVariables._cv_raceStatus = 4;
					this._info2label.text = string.Empty;
				}
			}
			else if(commonVariables._cv_raceStatus == 4)
			{
				//バイブストップ
				forcefeedbackManage.stopVibration();
				
				// The result is held back until commonVariables._completeWpLoad is set; until then
				// the loading object shows and the HUD and tags are hidden.
				if(!commonVariables._completeWpLoad)
				{
					this._loadingObj.SetActive(true);
					this._rootUI01.SetActive(false);
					this._rootUI02.SetActive(false);
					this._uiCommonRoot.SetActive(false);
					// The parent of the first name tag is hidden, which also hides every tag under
					// the same parent.
					this._playerNameTag[0].gameObject.transform.parent.gameObject.SetActive(false);
				}
				else if(!this._resultMenuProcessOnce)
				{
					// Runs one time per race once loading is complete: sets the labels, pays the
					// prize, changes the rating, saves and shows the result camera.
					this._resultMenuProcessOnce = true;
					
					//リザルトラベル
					if(commonVariables._raceMode == 3)
					{
						// In mode 3 a rank of 999999 or more is shown as an error; otherwise the
						// label shows the rank with the _tatkTime value. In trial mode a rank of 6
						// shows "FAILED TO RANK".
						if(commonVariables._currentRank >= 999999)
						{
							this._resultRankLabel.text = "Rank: Error (" + commonVariables._tatkTime.ToString("f2") + "s)";
						}
						else if(!config._trialMode)
						{
							this._resultRankLabel.text = "Rank: " + commonVariables._currentRank + " (" + commonVariables._tatkTime.ToString("f2") + "s)";
						}
						else
						{
							if(commonVariables._currentRank == 6)
							{
								this._resultRankLabel.text = "FAILED TO RANK";
							}
							else
							{
								this._resultRankLabel.text = "Rank: " + commonVariables._currentRank + " (" + commonVariables._tatkTime.ToString("f2") + "s)";
							}
						}
					}
					else
					{
						// In the other modes rank is 0-based: 0, 1 and 2 become 1st, 2nd and 3rd,
						// and any other rank counts as not placed.
						if(commonVariables._currentRank == 0)
						{
							this._resultRankLabel.text = "YOUR RECORD - 1st";
						}
						else if(commonVariables._currentRank == 1)
						{
							this._resultRankLabel.text = "YOUR RECORD - 2nd";
						}
						else if(commonVariables._currentRank == 2)
						{
							this._resultRankLabel.text = "YOUR RECORD - 3rd";
						}
						else
						{
							this._resultRankLabel.text = "YOUR RECORD - FAILED TO RANK";
						}
					}
					
					// Online the exit and retry buttons are replaced by a waiting text.
					if(!PhotonNetwork.offlineMode)
					{
						this._raceEndBtn.SetActive(false);
						this._raceAgainBtn.SetActive(false);
						this._raceEndWaitText.SetActive(true);
					}
						
					// Prize, rating and saving apply only to single races; grand-prix races show
					// no prize text.
					if(commonVariables._maxRaceCount == 1)
					{
						
						int _prize = commonVariables._basePrize;
						// Mode 3 or 3rd place doubles the base prize, 2nd gives 2.5 times, 1st 3
						// times, and anything else halves it with integer division; a base of 1000
						// gives 2000, 2500, 3000 or 500.
						if(commonVariables._raceMode == 3 || commonVariables._currentRank == 2)
						{
							_prize = Mathf.RoundToInt(_prize * 2f);
						}
						else if(commonVariables._currentRank == 1)
						{
							_prize = Mathf.RoundToInt(_prize * 2.5f);
						}
						else if(commonVariables._currentRank == 0)
						{
							_prize = _prize * 3;
						}
						else
						{
							_prize = _prize / 2;
						}
						this._resultExpLabel.text = "Capital: +" + _prize;
						
						//キャピタル獲得
						playerParameter._currentMoney += _prize;
						
						//マルチの場合、プレイヤー人数と着順でレーティング増減
						if(!PhotonNetwork.offlineMode)
						{
							// Counts the players whose nickname does not start with "#", the same
							// rule as the player list.
							int _playerNum = 0;
							foreach(PhotonPlayer _pr in PhotonNetwork.playerList)
							{
								if(_pr.NickName.Substring(0,1) != "#")
								{
									_playerNum++;
								}
							}
							// The rating change is ten times half the player count (integer
							// division) minus the 0-based rank, with a floor of -20; with 6
							// players 1st gets +30, 4th gets 0 and 6th gets -20, and with 5
							// players 1st gets +20.
							int _spA = (_playerNum / 2 - commonVariables._currentRank) * 10;
							if(_spA < -20)
							{
								_spA = -20;
							}
							
							playerParameter._currentRating += _spA;
						}
						
						
						
						//-----記録保存
						playerParameter.savePlayerData();
						// Mode 2 also stores the 1-based rank under a "level_number" key built
						// from the selected single-race level and number.
						if(commonVariables._raceMode == 2)
						{
							Debug.Log("#save single race result " + commonVariables._singleSelectLv + "_" + commonVariables._singleSelectNum + " rank: " + (commonVariables._currentRank + 1));
							playerParameter.saveSingleData(false,commonVariables._singleSelectLv + "_" + commonVariables._singleSelectNum,commonVariables._currentRank + 1);
						}
						
					}
					else
					{
						this._resultExpLabel.text = string.Empty;
					}
					
					//GPスコア
					if(commonVariables._maxRaceCount > 1)
					{
						// Grand-prix ranking: three passes each pick the highest points among
						// slots not yet picked, and the remaining players follow in slot order.
						this._gpScoreObj.SetActive(true);
						
						// -10 starts below any score, so the first non-null slot is always taken;
						// 99 in _bestRanks means the place is still empty.
						int _p1Score = -10;
						int[] _bestRanks = new int[]{99,99,99};
						
						// A later slot replaces the leader only with more points; on a tie it
						// takes the place only if the current holder is the local player, so the
						// local player loses ties.
						for(int _sc = 0;_sc < 6;_sc++)
						{
							if(commonVariables._otherPlayers[_sc] != null)
							{
								int _sp = commonVariables._playerGpPoints[_sc];
								if(_p1Score < _sp)
								{
									this._gpPlayerName[0].text = commonVariables._otherPlayers[_sc].name.Substring(1);
									this._gpPlayerScore[0].text = _sp + "pts";
									_bestRanks[0] = _sc;
									_p1Score = _sp;
								}
								else if(_p1Score == _sp)
								{
									// For example, if the local player in slot 0 and slot 1 both
									// have 10 points, slot 1 takes 1st here and the local player
									// is then picked in the 2nd-place pass.
									if(_bestRanks[0] != 99)
									{
										// On a tie only the name label changes; the score label
										// already shows the same points.
										if(commonVariables._myPlayer == commonVariables._otherPlayers[_bestRanks[0]])
										{
											this._gpPlayerName[0].text = commonVariables._otherPlayers[_sc].name.Substring(1);
											_bestRanks[0] = _sc;
										}
									}
								}
							}
						}
						
						//1位確定
						
						//2位検索
						_p1Score = -10;
						// Second place is sought the same way, skipping the slot already taken for
						// first.
						for(int _sc = 0;_sc < 6;_sc++)
						{
							if(commonVariables._otherPlayers[_sc] != null)
							{
								int _sp = commonVariables._playerGpPoints[_sc];
								if(_bestRanks[0] != _sc)
								{
									if(_p1Score < _sp)
									{
										this._gpPlayerName[1].text = commonVariables._otherPlayers[_sc].name.Substring(1);
										this._gpPlayerScore[1].text = _sp + "pts";
										_bestRanks[1] = _sc;
										_p1Score = _sp;
									}
									else if(_p1Score == _sp)
									{
										if(_bestRanks[1] != 99)
										{
											if(commonVariables._myPlayer == commonVariables._otherPlayers[_bestRanks[1]])
											{
												this._gpPlayerName[1].text = commonVariables._otherPlayers[_sc].name.Substring(1);
												_bestRanks[1] = _sc;
											}
										}
									}
								}
							}
						}
						
						//3位検索
						_p1Score = -10;
						// Third place is only filled when at least three racers took part;
						// otherwise it stays at 99.
						for(int _sc = 0;_sc < 6;_sc++)
						{
							if(commonVariables._otherPlayers[_sc] != null)
							{
								int _sp = commonVariables._playerGpPoints[_sc];
								// The racer-count check is inside the loop, so with fewer than
								// three racers no slot is considered here at all.
								if(_bestRanks[0] != _sc && _bestRanks[1] != _sc && commonVariables._currentRacingPlayerNumbers >= 3)
								{
									if(_p1Score < _sp)
									{
										this._gpPlayerName[2].text = commonVariables._otherPlayers[_sc].name.Substring(1);
										this._gpPlayerScore[2].text = _sp + "pts";
										_bestRanks[2] = _sc;
										_p1Score = _sp;
									}
									else if(_p1Score == _sp)
									{
										if(_bestRanks[2] != 99)
										{
											if(commonVariables._myPlayer == commonVariables._otherPlayers[_bestRanks[2]])
											{
												this._gpPlayerName[2].text = commonVariables._otherPlayers[_sc].name.Substring(1);
												_bestRanks[2] = _sc;
											}
										}
									}
								}
							}
						}
						
						// The chosen slot indexes, or 99 for an unfilled place, are stored for use
						// elsewhere.
						commonVariables._gpPlayerRanks[0] = _bestRanks[0];
						commonVariables._gpPlayerRanks[1] = _bestRanks[1];
						commonVariables._gpPlayerRanks[2] = _bestRanks[2];
						
						// The other players take label slots from index 3 onward, in slot order,
						// not by score.
						int _cnt = 3;
						for(int _sc = 0;_sc < 6;_sc++)
						{
							if(commonVariables._otherPlayers[_sc] != null)
							{
								if(_bestRanks[0] != _sc && _bestRanks[1] != _sc && _bestRanks[2] != _sc)
								{
									this._gpPlayerName[_cnt].text = commonVariables._otherPlayers[_sc].name.Substring(1);
									this._gpPlayerScore[_cnt].text = commonVariables._playerGpPoints[_sc] + "pts";
									
									_cnt++;
								}
							}
						}
					}
					// The result screen and camera are shown and the cursor comes back for the
					// result buttons.
					this._resultUI.SetActive(true);
					this._loadingObj.SetActive(false);
					this._resultCam.SetActive(true);
					Cursor.visible = true;
				}
			}
			#endregion
			
			//UI表示切替
			if(cInput.GetKeyDown("ui"))
			{
				// The HUD key toggles the whole root; this is only read from status 2 onward.
				this._root.SetActive(!this._root.activeInHierarchy);
			}
		}
		
		//ポーズメニュー
		if(!commonVariables._isOnline)
		{
			// Pausing exists only when not online; it stops game time by setting timeScale to 0,
			// which also freezes any WaitForSeconds in these coroutines until poseContinue or
			// another pause handler sets it back to 1.
			if(Input.GetKeyDown(KeyCode.Escape) || cInput.GetButtonDown("pause"))
			{
				if(!this._isPose)
				{
					this._isPose = true;
					this._poseMenuObj.SetActive(true);
					Cursor.visible = true;
					Time.timeScale = 0f;
					forcefeedbackManage.stopVibration();
					
					commonVariables._isPause = true;
				}
			}
		}
	}
	#endregion
	
	#region スタートシグナル
	/// <summary>
	/// Plays the start signal on a fixed timeline of about 6.6 seconds. It sets _raceStartUIstate
	/// to 4 about 3.7 seconds in and race status 2 about 4.9 seconds in, and that status change is
	/// what lets Update start driving the in-race HUD.
	/// </summary>
	IEnumerator startSignController()
	{
		yield return new WaitForSeconds(2.5f);
		
		this._stSignObj.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		
		//---カウントダウン音開始
		SoundManager.Instance.PlaySE(12);
		
		yield return new WaitForSeconds(1f);
		this._stObj01.PlayForward();
		this._stObj02.PlayForward();
		// Setting state 4 marks for other code that the countdown is under way.
		commonVariables._raceStartUIstate = 4;
		
		yield return new WaitForSeconds(1.2f);
		this._stObj02.PlayReverse();
		this._stObj03.PlayForward();
		
		//---スタート音
		SoundManager.Instance.PlaySE(6);
		SoundManager.Instance.PlayVoice(config._voiceType,2);
		
		// The race begins here, together with the start sound and voice; the remaining steps only
		// fade the signal out.
		commonVariables._cv_raceStatus = 2;
		
		yield return new WaitForSeconds(1.2f);
		this._stSignTween.PlayReverse();
		
		yield return new WaitForSeconds(0.5f);
		this._stSignObj.SetActive(false);
		
		yield break;
	}
	#endregion
	
	#region メッセージ案内
	/// <summary>
	/// Runs without end: each frame it waits for a non-zero _mesNumber, shows that message for 3
	/// seconds, fades it out over 1 second, then clears the number. Numbers other than 1 to 4 keep
	/// the previous label text.
	/// </summary>
	IEnumerator showMessage()
	{
		while(true)
		{
			// While a message is showing, a new number is not read until the current one finishes;
			// a number set in that time is overwritten when it is cleared to 0.
			if(racingUI._mesNumber != 0)
			{
				//メッセージ設定
				if(racingUI._mesNumber == 1)
				{
					if(config._language == 0)
					{
						this._mesLabel.text = racingUI._mesTargetName + " がブレイク！";
					}
					else if(config._language == 1)
					{
						this._mesLabel.text = racingUI._mesTargetName + " has broken down!";
					}
					else if(config._language == 2)
					{
						this._mesLabel.text = racingUI._mesTargetName + " 已經故障！";
					}
					else if(config._language == 3)
					{
						this._mesLabel.text = racingUI._mesTargetName + " 发生故障！";
					}
					else if(config._language == 4)
					{
						this._mesLabel.text = racingUI._mesTargetName + " 이 브레이크 당했습니다！";
					}
				}
				else if(_mesNumber == 2)
				{
					if(config._language == 0)
					{
						this._mesLabel.text = "先頭がゴールしました！";
					}
					else if(config._language == 1)
					{
						this._mesLabel.text = "Leading unit has reached the goal!";
					}
					else if(config._language == 2)
					{
						this._mesLabel.text = "第一名機器人已抵達終點！";
					}
					else if(config._language == 3)
					{
						this._mesLabel.text = "第一名机甲已经抵达终点！";
					}
					else if(config._language == 4)
					{
						this._mesLabel.text = "선두 주자가 목표 지점에 도달하였습니다！";
					}
				}
				else if(racingUI._mesNumber == 3)
				{
					if(config._language == 0)
					{
						this._mesLabel.text = "ファイナルラップ";
					}
					else if(config._language == 1)
					{
						this._mesLabel.text = "Final Lap";
					}
					else if(config._language == 2)
					{
						this._mesLabel.text = "最後一圈";
					}
					else if(config._language == 3)
					{
						this._mesLabel.text = "最后一圈";
					}
					else if(config._language == 4)
					{
						this._mesLabel.text = "파이널 랩";
					}
				}
				else if(racingUI._mesNumber == 4)
				{
					if(config._language == 0)
					{
						this._mesLabel.text = "ゴールしました！";
					}
					else if(config._language == 1)
					{
						this._mesLabel.text = "You've reached the goal!";
					}
					else if(config._language == 2)
					{
						this._mesLabel.text = "你已抵達終點了！";
					}
					else if(config._language == 3)
					{
						this._mesLabel.text = "你已经抵达终点！";
					}
					else if(config._language == 4)
					{
						this._mesLabel.text = "목표 지점에 도달하였습니다！";
					}
				}
				// The sound and fade-in run for every non-zero number, including one that matched
				// none of the texts above.
				SoundManager.Instance.PlaySE(7);
				this._mesTw.PlayForward();
				
				yield return new WaitForSeconds(3f);
				this._mesTw.PlayReverse();
				
				yield return new WaitForSeconds(1f);
				// Clearing to 0 happens only after the fade-out, so other code can tell a message
				// is still playing by a non-zero value.
				racingUI._mesNumber = 0;
				
				// In status 3 the coroutine ends after the current message, and since _mesRunning
				// stays true Update does not start it again.
				if(commonVariables._cv_raceStatus == 3)
				{
					yield break;
				}
			}
			else
			{
				// Waits one frame before checking _mesNumber again.
				yield return null;
			}
		}
	}
	#endregion
	
	#region 自爆スイッチ
	/// <summary>
	/// Blinks the HUD root twice, 0.2 seconds apart, shows the start banner for 3 seconds, and sets
	/// commonVariables._jkrState to 2, which Update reads to show the red mask and allow the next
	/// start.
	/// </summary>
	IEnumerator jkrStartUI()
	{
		SoundManager.Instance.PlaySE(9);
		
		this._overrideStart.SetActive(false);
		// Two toggles return the root to its first state; it is then forced on in case the UI key
		// had hidden it.
		for(int _cnt = 0;_cnt < 2;_cnt++)
		{
			this._root.SetActive(!this._root.activeInHierarchy);
			yield return new WaitForSeconds(0.2f);
		}
		
		SoundManager.Instance.StopVoice();
		// The root is forced on so the banner below can be seen.
		this._root.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		
		SoundManager.Instance.StopVoice();
		this._jkrStart.SetActive(true);
		SoundManager.Instance.PlaySE(14);
		commonVariables._jkrState = 2;
		
		yield return new WaitForSeconds(3.0f);
		this._jkrStart.SetActive(false);
	}
	#endregion
	
	#region ゲーム豆知識
	/// <summary>
	/// Shows a tip right away and a new one every 6 seconds while the loading object is active; it
	/// ends at the first check after the HUD boot hides that object, so one more tip may appear
	/// after it is hidden.
	/// </summary>
	IEnumerator tipsLoad()
	{
		this._tipsText.text = loadingScenes.getTips();
		while(true)
		{
			if(!this._stLoadingObj.activeInHierarchy)
			{
				yield break;
			}
			
			yield return new WaitForSeconds(6.0f);
			this._tipsText.text = loadingScenes.getTips();
		}
	}
	#endregion
	
	#region 終了処理
	/// <summary>
	/// Offline this clears race state, picks the next scene in commonVariables._loadSceneName,
	/// saves and loads the "loading" scene; online it only plays the button sound.
	/// </summary>
	public void exitRace()
	{
		if(commonVariables._isOnline)
		{
		}
		else
		{
			
			commonVariables.initVarAfterRace();
			// A single race goes back to the main menu.
			if(commonVariables._maxRaceCount == 1)
			{
				commonVariables._loadSceneName = "mainMenu";
				commonVariables._currentPlace = 0;
			}
			else
			{
				// In a grand prix, when the race count reached equals the total, the grand-prix
				// result comes next; otherwise the next course is picked from _courseNumbers at
				// the current progress index.
				if(commonVariables._maxRaceCount == commonVariables._raceCurrentProgress)
				{
					commonVariables._loadSceneName = "gpResult";
				}
				else
				{
					//次コースをロード
					commonVariables._currentCourseNumber = commonVariables._courseNumbers[commonVariables._raceCurrentProgress];
					// The scene name is "raceC0" plus the course number, so course 3 gives
					// "raceC03".
					commonVariables._loadSceneName = "raceC0" + commonVariables._currentCourseNumber;
				}
			}
			Cursor.visible = true;
			
			//-----記録保存
			playerParameter.saveAcvData();
			
			Debug.Log (commonVariables._loadSceneName);
			SceneManager.LoadScene("loading");
		}
		SoundManager.Instance.PlaySE(3);
	}
	#endregion
	
	#region ポーズメニュー
	/// <summary>
	/// Undoes what the pause in Update set: hides the cursor and menu, clears both pause flags and
	/// sets time back to 1.
	/// </summary>
	public void poseContinue()
	{
		Cursor.visible = false;
		this._isPose = false;
		commonVariables._isPause = false;
		this._poseMenuObj.SetActive(false);
		Time.timeScale = 1f;
		
		SoundManager.Instance.PlaySE(3);
	}
	
	/// <summary>
	/// Unpauses, rolls back grand-prix progress if the race had already ended, resets race state
	/// and reloads the current scene through the "loading" scene.
	/// </summary>
	public void poseRetry()
	{
		this._isPose = false;
		commonVariables._isPause = false;
		this._poseMenuObj.SetActive(false);
		Time.timeScale = 1f;
		
		//GP途中でのやり直しは進行カウントを戻す
		if(commonVariables._maxRaceCount != 1)
		{
			// Only a finished grand-prix race (status 4) is rolled back: progress goes down by one
			// and the points from the last race, held in _gpPointsTmp, are taken off each of the
			// six slots, so the race can be run again without scoring twice.
			if(commonVariables._cv_raceStatus == 4)
			{
				commonVariables._raceCurrentProgress--;
				for(int _cnt = 0;_cnt < 6;_cnt++)
				{
					commonVariables._playerGpPoints[_cnt] -= commonVariables._gpPointsTmp[_cnt];
				}
			}
		}
		
		// initRetry runs before initVarBeforeRace; this order is kept as written.
		commonVariables.initRetry();
		commonVariables.initVarBeforeRace();
		
		//-----プレイ記録保存
		playerParameter.saveAcvData();
		
		// The active scene's name is stored before leaving it, so it becomes the next scene after
		// the loading scene.
		commonVariables._loadSceneName = SceneManager.GetActiveScene().name;
		SceneManager.LoadScene("loading");
		
		SoundManager.Instance.PlaySE(3);
	}
	
	/// <summary>
	/// Unpauses, picks the machine builder for mode 0 or the main menu otherwise, saves, clears
	/// race state and loads the "loading" scene.
	/// </summary>
	public void poseExitrace()
	{
		this._isPose = false;
		commonVariables._isPause = false;
		this._poseMenuObj.SetActive(false);
		Time.timeScale = 1f;
		
		// Mode 0 returns to the machine builder rather than the main menu.
		if(commonVariables._raceMode == 0)
		{
			//マシンビルダーに戻る
			commonVariables._loadSceneName = "machineBuilder";
		}
		else
		{
			//メインメニューに戻る
			commonVariables._loadSceneName = "mainMenu";
		}
		
		//-----プレイ記録保存
		playerParameter.saveAcvData();
		
		commonVariables.initVarAfterRace();
		commonVariables._currentPlace = 0;
		
		SceneManager.LoadScene("loading");
		
		SoundManager.Instance.PlaySE(2);
	}
	
	/// <summary>
	/// Shows the gamepad help and hides the keyboard help; poseShowKeyboard below does the reverse,
	/// so exactly one is visible.
	/// </summary>
	public void poseShowGamepad()
	{
		this._poseMenuGamepad.SetActive(true);
		this._poseMenuKeyboard.SetActive(false);
		
		SoundManager.Instance.PlaySE(0);
	}
	
	public void poseShowKeyboard()
	{
		this._poseMenuGamepad.SetActive(false);
		this._poseMenuKeyboard.SetActive(true);
		
		SoundManager.Instance.PlaySE(0);
	}
	
	//キーアサイン表示
	public void showKeyAssign()
	{
		SoundManager.Instance.PlaySE(0);
		// The key assignment scene is loaded on top of the race scene, and only if it is not
		// already loaded, so repeated presses do not stack copies.
		if(!SceneManager.GetSceneByName("keyAssign").isLoaded)
		{
			SceneManager.LoadScene("keyAssign",LoadSceneMode.Additive);
		}
	}
	#endregion
}
