using UnityEngine;

public class config : MonoBehaviour
{
    #region ゲーム設定
    public static string _gameVersion = "v1.1.0.7";
	public static int _language = 1;
	public static int _uiType = 1;
	public static int _gBaseQuality = 2;
	public static int _gMotionBlur = 2;
	public static bool _gAntialias = true;
	public static bool _gSSAO = true;
	public static int _gShadow = 2;
	public static bool _gAlwaysSimple = true;
	public static bool _gBreakEffects = true;
	public static bool _gLightEffects = true;
	public static int _sBGMvol = 4;
	public static int _sSEvol = 10;
	public static int _sVOICEvol = 10;
	public static int _voiceType = 0;
    public static bool _forcefeedback = true;
	public static bool _gSSRR = true;
	public static int _cameraPositionType = 0;
    public static bool _usingDebug = false;
    public static bool _debugRaceMode = false;
    public static bool _trialMode = false;
	public static bool _keepSecret = false;
	public static bool _alwaysSpVoice = false;
    public static bool _allSingleRaceOpen = false;
    #endregion

    #region 機体性能設定
    public static float _pbWeight = 75.0f;
	public static int _pbArmor = 1800;
	public static float _pbEnergyCapcity = 30.0f;
	public static float _pbGeneration = 9.5f;
	public static float _pbProcessing = 12.0f;
	public static float _pbLockRange = 50.0f;
	public static float _pbMaxSpeed = 27.0f;

	public static float _pbMaxWeight = 560.0f;
	public static float _pbCorneringForce = 75.0f;
	public static float _pbBstForce = 112.0f;
	public static float _pbSbstForce = 90.0f;
	public static float _pbAbsorbEn = 1.0f;
	#endregion

	#region 武器性能
	public static float _wbWeight = 25.0f;
	public static int _wbArmor = 600;
	public static float _wbCapacity = 40.0f;
	public static float _wbGeneration = 60.0f;
	public static float _wbCooling = 25.0f;
	public static float _wbAddPow = 0.05f;
	public static float _wbAddSpd = 0.05f;
	public static float _wbAddWeight = 0.05f;
	public static float _wbAddTime = 0.5f;
    #endregion

    #region パーツステータス
    public static int _fArmor = 5000;
	public static float _fMaxWeight = 6600f;
	public static float _fWeight = 500.0f;
	public static float _fEnergy = 200.0f;
	public static float _fGenerator = 20.0f;
	public static float _fProcessing = 50.0f;
	public static float _fLockrange = 250.0f;
	public static float _fSpeed = 50.0f;
	public static float _fCornering = 100.0f;
	public static float _fBoost = 50.0f;
	public static float _fSboost = 60.0f;
	public static int _maxLockrange = 999;
    #endregion

    #region デバック設定
	public static bool _usingAssistControl = true;
	public static bool _isGameSaving = true;
    #endregion
}
