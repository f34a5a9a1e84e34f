using UnityEngine;

// The game's shared state between scenes and scripts (all static).
public static class commonVariables {

	#region scene flow and UI state
	public static string _loadSceneName = string.Empty;	// scene that the loading scene goes to
	public static int _currentPlace;					// 0 menu/lobby/result, 1 race, 2 builder, 3..5 builder sub-screens
	public static int _cv_raceStatus;					// 0 loading machines, 1 start signal, 2 racing, 3 a goal reached, 4 race over
	public static int _raceStartUIstate;				// start signal UI phase 0..4
	public static int _fleezeControl;					// builds / loads in progress (>0 freezes the UI)
	public static bool _fleezeBuilding;
	public static bool _isShowLoading;
	public static bool _alwaysRepaintMode;
	public static int _buildRefreshing;
	public static bool _welcomeVoiceOnce;
	public static bool _assemHelpShowOnce;
	public static bool _cameraActionStop;
	#endregion

	#region machine builder
	public static string _currentOnMousePartsName = string.Empty;
	public static string _currentSelectPartsName = string.Empty;
	public static bool _currentSelectPartsIsSmall;
	public static bool _markerReady;
	public static bool _partsCollisionEnable = true;
	public static int _partsCollisionError;
	public static bool _asmCurrentBuildingIsMain = true;
	public static int _currentSelectedSaveSlot;
	public static svldSumbBtn _sumbBtn;
	public static machineStatus _machineStatus;
	public static machineBuildingData _buildingData;
	#endregion

	#region online lobby
	public static string _channelName = string.Empty;
	public static bool _isOnline;
	public static int _regionCode;
	public static int _errNumber;
	public static bool _usingHnd;
	public static float _currentHndPer;
	#endregion

	#region race setup (set by the menus, kept across the races of a grand prix)
	public static int _raceMode;						// 0 test, 1 online, 2 single (GP / race), 3 time attack
	public static int _maxRaceCount = 1;
	public static int _raceCurrentProgress;
	public static int[] _courseNumbers = new int[9];
	public static int _currentCourseNumber;
	public static int _maxLap;
	public static int _maxChkPoints;
	public static int _currentRacingPlayerNumbers;
	public static string[] _cpuUsing = new string[]{string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};
	public static int[] _cpuLevel = new int[6];
	public static int[] _playerGpPoints = new int[6];
	public static int[] _gpPointsTmp = new int[6];
	public static int[] _gpPlayerRanks = new int[3];
	public static GameObject[] _otherPlayers = new GameObject[6];
	public static string[,] _onlinePlayerBuildingData = new string[6, 5];
	public static bool _useReverseshift;
	public static int _basePrize;
	public static int _singleSelectLv;
	public static int _singleSelectNum;
	public static int _lockRank;						// test play: forced rank of the player (0 off)
	public static bool _showRacingTutorial;
	public static bool _spVoiceFlag;
	public static string _serverTime = string.Empty;
	public static string _defaultPositions = string.Empty;
	public static string[,] _offlineTatkData = new string[,]{{string.Empty, "9999"}, {string.Empty, "9999"}, {string.Empty, "9999"}, {string.Empty, "9999"}, {string.Empty, "9999"}};
	public static string _offlineTatkPlayerName = string.Empty;
	public static int _offlineTatkSelectNum;
	#endregion

	#region race state (per race)
	public static GameObject _myPlayer;
	public static bool _goalMe;
	public static bool _completeWpLoad;
	public static bool _isPause;
	public static float _tatkTime;
	public static int _currentRank = 1;
	public static int _currentLap = 1;
	public static int _currentPos = 1;
	public static float[,] _timePlayer = new float[6, 12];	// [machine, checkpoint]; column 0 is the finish time
	public static int[] _lapPlayer = new int[]{1, 1, 1, 1, 1, 1};
	public static float[] _endDistance = new float[6];
	public static float _currentVelocity;
	public static float _xAxis;
	public static float _yAxis;
	public static float _xAxis2Delay;
	public static float _sbstLR;
	public static bool _enabledBst;
	public static bool _enabledSbst;
	public static bool _enabledOverride;
	public static bool _preOverride;
	public static bool _isTurned;
	public static bool _isTurnStart;
	public static int _jkrState;
	public static float _returnTimer;
	public static GameObject _lockTarget;
	public static float _lockProgress;
	#endregion

	#region HUD feeds (per race)
	public static bool _uiHit;
	public static bool _uiDam;
	public static bool _showPlayerMoreInfo;
	public static float _rsProgress;
	public static float _astAutoDriveRemaining;
	public static string[] _astNames = new string[3];
	public static int[] _astRemanings = new int[3];
	public static int[] _astMaxNum = new int[3];
	public static int[] _astReloading = new int[3];
	public static float[] _systemErrorAmounts = new float[3];
	public static float[] _wepCoolingVal = new float[2];
	public static float[] _wepEnergyVal = new float[]{1f, 1f};
	#endregion

	// Before a race (race scene Awake, test play, retry): the race starts from scratch.
	// Keeps what the menus set for it: mode, courses, laps, CPUs, GP points and progress, test settings.
	public static void initVarBeforeRace(){
		resetRaceState();
		_timePlayer = new float[6, 12];
		_lapPlayer = new int[]{1, 1, 1, 1, 1, 1};
		_endDistance = new float[6];
		_astNames = new string[3];
		_astRemanings = new int[3];
		_astMaxNum = new int[3];
		_astReloading = new int[3];
		_systemErrorAmounts = new float[3];
		_wepCoolingVal = new float[2];
		_wepEnergyVal = new float[]{1f, 1f};
	}

	// After a race (to the next race, the GP result, the menu or the lobby): the race flags go down.
	// Keeps the grand prix (progress, courses, points, ranks, prize, racers, building data) for gpResult and the next race.
	public static void initVarAfterRace(){
		resetRaceState();
		_lockRank = 0;
		Time.timeScale = 1f;
	}

	// Retry of the current race: the caller has taken back the points of a finished race; they are not taken twice.
	public static void initRetry(){
		_gpPointsTmp = new int[6];
	}

	static void resetRaceState(){
		_cv_raceStatus = 0;
		_raceStartUIstate = 0;
		_goalMe = false;
		_completeWpLoad = false;
		_isPause = false;
		_tatkTime = 0f;
		_currentRank = 1;
		_currentLap = 1;
		_currentPos = 1;
		_currentVelocity = 0f;
		_xAxis = 0f;
		_yAxis = 0f;
		_xAxis2Delay = 0f;
		_sbstLR = 0f;
		_enabledBst = false;
		_enabledSbst = false;
		_enabledOverride = false;
		_preOverride = false;
		_isTurned = false;
		_isTurnStart = false;
		_jkrState = 0;
		_returnTimer = 0f;
		_lockTarget = null;
		_lockProgress = 0f;
		_uiHit = false;
		_uiDam = false;
		_showPlayerMoreInfo = false;
		_rsProgress = 0f;
		_astAutoDriveRemaining = 0f;
	}
}
