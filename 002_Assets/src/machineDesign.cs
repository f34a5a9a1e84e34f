/*
 * Runs the editor where parts are picked up, attached, rotated, configured and turned into a text
 * code for the machine or for a weapon. While commonVariables._currentPlace is 3 or more and
 * building is not frozen, Update raycasts from the mouse each frame. It moves the held part
 * (_selectPartsObj), snaps it to connectors, attaches it through partsSetProcessing or picks up a
 * placed part, and statusManager adds or subtracts each affected part's stats in playerParameter.
 * rebuildcode and rebuildcodeWep walk the attached parts depth-first into a string of part tokens
 * plus MVCD, MVPR and EDAL markers, which the builders read back. Coroutines raise
 * commonVariables._fleezeControl while they run and lower it when done, which blocks editing
 * input. Save, load and preset loading write or apply these codes and wait for each builder's
 * _isComplete.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class machineDesign : MonoBehaviour {

    /// <summary>
    /// Preset id read by dbgLoadPreset: its first character picks the preset table and the rest is
    /// a 1-based row number.
    /// </summary>
    public string _dbgPresetCode;
    /// <summary>
    /// Update resets this flag to false and starts dbgLoadPreset, so setting it once triggers a
    /// single load.
    /// </summary>
    public bool _dbgLoadPresetMachine;

    public TweenPosition _sideMenuTw;
    public TweenPosition _sideMenuTw2;
    public TweenPosition _partsMenu;
    public TweenPosition _partsMenuAssist;
    /// <summary>
    /// When true, Update no longer plays the assist menu tween forward on the right half of the
    /// screen; sideMenuOpen clears it and sideMenuClose sets it.
    /// </summary>
    private bool _pmaLock = false;
    private bool _sideMenuOpenDelay = false;
    /// <summary>
    /// Static request flag. When it is true and no coroutine holds _fleezeControl, Update clears
    /// it, destroys any held part and spawns a new one from
    /// commonVariables._currentSelectPartsName.
    /// </summary>
    public static bool _partsSelecting = false;

    //meny01 elements
    public GameObject _partsConfigWindow;
    public UILabel _pcStartVal;
    public UILabel _pcEndVal;
    public UILabel _pcCondition;
    public UILabel _pcSpd;
    public GameObject[] _pcStartAndEndObj;
    /// <summary>
    /// Index order matters. In machine mode the condition numbers 0 to 10 from openMjointConfig and
    /// pcColumn01 show indices 0, 1, 3, 6, 7, 8, 9, 10, 11, 12, 13. In weapon mode the numbers 0 to
    /// 7 show indices 0 to 7 directly. The other language arrays must keep this order.
    /// </summary>
    private string[] _conditionJp = new string[] {"なし", "ブースト", "リロード", "常時", "攻撃", "構え", "オーバーライド", "ブレーキ", "左腕リロード", "右腕リロード", "左腕攻撃", "右腕攻撃", "左腕構え", "右腕構え"};
    private string[] _conditionEn = new string[] { "None", "Boost", "Reload", "Cruising", "Attack", "En Garde", "Override", "Brake", "L-Reload", "R-Reload", "L-Attack", "R-Attack", "L-En Garde", "R-En Garde" };
    private string[] _conditionCt = new string[] { "無", "推進", "重裝", "常態", "攻擊", "備戰", "壓制", "煞車", "左手裝彈", "右手裝彈", "左手攻擊", "右手攻擊", "左手備戰", "右手備戰" };
    private string[] _conditionCs = new string[] { "无", "提升", "填装", "恒定", "攻击", "备战", "压制", "煞车", "左臂填装", "右臂填装", "左臂攻击", "右臂攻击", "左臂备战", "右臂备战" };
    private string[] _conditionKr = new string[] { "없음", "부스트", "리로드", "상시", "공격", "준비", "오버 라이드", "브레이크", "좌완 재장전", "우완 재장전", "좌완 공격", "우완 공격", "좌완 준비", "우완 준비" };
    /// <summary>
    /// Set only in openMjointConfig from config._language, so the pcColumn01 handlers rely on that
    /// window having been opened first. For a language value outside 0 to 4 it keeps whatever it
    /// held before.
    /// </summary>
    private string[] _conditionTexts;
    //meny02 elements
    public GameObject _partsConfigWindow2;
    public UILabel _pc2TrailVal;
    /// <summary>
    /// Boost part whose trail is being edited; set by openBoostConfig and read by pc2bstLeft and
    /// pc2bstRight.
    /// </summary>
    private partsData _pc2pd;
    //save screen elements
    public GameObject _vanishUI;
    public TweenAlpha _svConfirmTw;
    public UILabel _svComfirmLabel;
    /// <summary>
    /// false means the pending confirmation is a save and true means a load; saveCurrently and
    /// loadCurrently set it, svCurrentlyPre and svCurrently read it.
    /// </summary>
    private bool _svSorL;
    /// <summary>
    /// Index 0 is the overwrite prompt used by saveCurrently and index 1 the discard prompt used by
    /// loadCurrently, in every language array.
    /// </summary>
    private string[] _svTextsJP = new string[] { "データを上書きします\nよろしいですか？", "編集中のデータは破棄されます\nよろしいですか？" };
    private string[] _svTextsEN = new string[] { "Data will be overwritten.\nProceed?", "Unsaved edits will be lost.\nProceed?" };
    private string[] _svTextsCT = new string[] { "資料將會被覆蓋，\n確定嗎？", "尚未儲存的編輯將會遺失，確定嗎？" };
    private string[] _svTextsCS = new string[] { "数据将会覆盖。\n继续吗？", "未保存的编辑将会丢失。\n继续吗？" };
    private string[] _svTextsKR = new string[] { "데이터를 덮어씁니다. \n진행하시겠습니까?", "편집중인 데이터가 파기됩니다.\n진행하시겠습니까?" };
    //partsAngleViewer
    public GameObject _partsListHelp;
    public GameObject _partsAngleViewer;
    public UILabel _partsAngleViewerLabel;
    /// <summary>
    /// Set to 1 when the angle changes. showCurrentAngle counts it down by frame time and hides the
    /// viewer at 0 or below, so the label stays about one second after the last key press.
    /// </summary>
    private float _partsAngleViewerTimer;
    //meny03 elements
    public GameObject _partsConfigWindowAst;
    public UILabel _pcwaVal;
    /// <summary>
    /// Assist component of the part whose config window is open; set by openAssistConfig and
    /// changed by pcaLeft and pcaRight.
    /// </summary>
    private assistSystem _astSys;
    /// <summary>
    /// Number of assist parts per key slot, indexed by key number minus one, so valid key numbers
    /// are 1 to 3. statusManager changes it when parts are added or removed, and pcaLeft and
    /// pcaRight move counts between slots.
    /// </summary>
    public int[] _astUsingKeySlot = new int[3];
    //detailMenu
    public GameObject _detailRoot;
    public UILabel _detailName;
    public UILabel _detailMainText;
    public GameObject _detailCamera;
    /// <summary>
    /// Preview copy of the hovered part. It is destroyed when the detail panel closes or before a
    /// new preview is made.
    /// </summary>
    private GameObject _detailObj;
    public GameObject _detailObjPivot;
    /// <summary>
    /// Name of the last previewed part; Update only rebuilds the preview while the panel is hidden
    /// or the hovered name differs from this.
    /// </summary>
    private string _detailNameBack;
    /// <summary>
    /// openPartsDetail uses fixed indices into these arrays: 0 to 10 and 24 for machine parts, and
    /// 0, 1, 3, 5 and 11 to 23 for weapon parts, so every language array must keep the same order
    /// and length.
    /// </summary>
    private string[] _detailParamTextJP = new string[] { "データ重量: ", "シールド追加: ", "最大データ重量: ", "エネルギー容量: ", "推力: ", "ジェネレータ出力: ", "演算速度: ", "ロックオン距離: ", "ブースト推力: ", "サイドブースト推力: ", "旋回推力: ", "攻撃力: ", "弾速: ", "弾丸の大きさ: ", "弾丸重量: ", "冷却性能: ", "発熱: ", "消費エネルギー: ", "攻撃力補正: ", "弾速補正: ", "弾丸重量補正: ", "攻撃時の発熱: ", "弾丸消失時間補正: ", "弾丸消失時間: ", "被弾エネルギー吸収: " };
    private string[] _detailParamTextEN = new string[] { "Data Load: ", "Shield: ", "Maximum Data Load: ", "Energy Reserves: ", "Thrust: ", "Generator Output: ", "Throughput: ", "Lock-on Range: ", "Boost Thrust: ", "Side Boost Thrust: ", "Turning Thrust: ", "Attack Power: ", "Shot Speed: ", "Shot Size: ", "Shot Load: ", "Cooldown Ability: ", "Heat: ", "Energy Consumption: ", "Attack Power Offset: ", "Shot Speed Offset: ", "Shot Load Offset: ", "Attack Heat: ", "Shot Half-Life Offset: ", "Shot Half-life: ", "Hit Energy Absorption: " };
    private string[] _detailParamTextCT = new string[] { "數據負荷: ", "追加護盾: ", "最大數據重量: ", "能量槽: ", "推力: ", "能量儀產量: ", "演算速度: ", "鎖定範圍: ", "提升推力: ", "側面推進推力: ", "迴旋推力: ", "攻擊力: ", "射擊速度: ", "砲彈口徑: ", "砲彈重量: ", "冷卻性能: ", "熱度: ", "能量消耗: ", "攻擊力修補: ", "砲彈速度修補: ", "砲彈重量修補: ", "攻擊時熱度: ", "砲彈消失時間修補: ", "砲彈消失時間: ", "受到攻擊的能量吸收率: " };
    private string[] _detailParamTextCS = new string[] { "数据负载: ", "追加护盾: ", "最大数据重量: ", "能量容量: ", "推力: ", "发电机输出: ", "演算速度: ", "锁定范围: ", "提升推力: ", "侧面提升推力: ", "转向推力: ", "攻击力: ", "射击速度: ", "弹丸尺寸: ", "弹丸重量: ", "冷却性能: ", "热量: ", "能量消耗: ", "攻击力修正: ", "弹丸速度修正: ", "弹丸重量修正: ", "攻击热量: ", "弹丸消失时间修正: ", "弹丸消失时间: ", "中弹能量吸收率: " };
    private string[] _detailParamTextKR = new string[] { "데이터 중량: ", "실드 추가: ", "최대 데이터 중량: ", "에너지 합계: ", "추력: ", "제너레이터 출력: ", "연산 속도: ", "록온 거리: ", "부스트 추력: ", "사이드 부스트 추력: ", "선회시 추력: ", "공격력: ", "탄속: ", "탄환 크기: ", "탄환 중량: ", "냉각성능: ", "발열량: ", "에너지 소비량: ", "공격력 보정: ", "탄속 보정: ", "탄환 중량 보정: ", "공격시 발열량: ", "탄환 소실 시간 보정: ", "탄환 소실 시간: ", "피탄 에너지 흡수율: " };
    private string[] _detailParamText;
    public GameObject _noImageText;
    //core parts
    private bool _partsSelecting2 = false;
    /// <summary>
    /// Part currently following the cursor, or null when nothing is held. Most branches of Update
    /// and the copy, paste, delete and head-swap handling test this first.
    /// </summary>
    private GameObject _selectPartsObj;
    public LayerMask _mask;
    public Material _outlineMat;
    /// <summary>
    /// Set when a left click starts an attach and cleared at the end of partsSetProcessing, so a
    /// second click cannot start another attach while one is running.
    /// </summary>
    private bool _setOnce = false;
    /// <summary>
    /// Connector under the cursor, taken as the parent of the hit collider on layer 22;
    /// partsSetProcessing parents the held part to it.
    /// </summary>
    private GameObject _targetConnecter;
    private GameObject _connectorObj;
    /// <summary>
    /// Placed part under the cursor, taken as the parent of a hit collider on other layers.
    /// Pick-up, the config windows and the angle label position all use it.
    /// </summary>
    private GameObject _targetParts;
    private partsData _targetPartsData;
    /// <summary>
    /// Z rotation in degrees given to the held part; Update keeps it strictly between -360 and 360,
    /// and it resets to 0 when a new part is spawned or pasted.
    /// </summary>
    private int _currentSetAngle = 0;
    private bool _focusOnce = false;
    private partsAnimControl _targetPac;
    /// <summary>
    /// Resource name of the head model. Update loads it from models/parts/main/, and
    /// buildCodeGenerator2 appends everything after its first four characters to the machine code,
    /// so it must be at least four characters long.
    /// </summary>
    public static string _currentSelectHead;
    /// <summary>
    /// Static request flag consumed by Update, which swaps the head under _neck for
    /// _currentSelectHead.
    /// </summary>
    public static bool _headRefresh = false;
    public GameObject _neck;
    /// <summary>
    /// True from partsSet until partsSetProcessing finishes; Delete or R do not drop the held part
    /// during that time.
    /// </summary>
    private bool _partsSetRunning;
    private bool _partsDeleteRunning;
    public buildMachine _buildMachine;
    public buildWeapon _buildWepL, _buildWepR, _buildWepEdit;
    public machineBuildingData _buildData;
    public machineBuilderUI _buildUI;
    /// <summary>
    /// Toggled as a pair so only one is visible: initBuildWeapon shows the weapon and
    /// rebuildcodeWep shows the machine again.
    /// </summary>
    public GameObject _machineObj, _wepObj;
    //sumbnailLoader
    public sumbnailLoaderSvld _sumbLoader;
    //scrnshot
    public GameObject _capParent;
    /// <summary>
    /// Clipboard copies made with the C key: _capObj for machine parts (place 3) and _capObjWep for
    /// weapon parts. They are kept inactive under _capParent so they neither render nor collide
    /// until pasted.
    /// </summary>
    private GameObject _capObj;
    private GameObject _capObjWep;
    /// <summary>
    /// Counters kept by statusManager: emitters, all attached parts, and assist parts. Start sets
    /// _emitterNum to 1.
    /// </summary>
    public int _emitterNum;
    public int _moduleNum;
    public int _assistNum;
    public TweenAlpha _presetConfirmTw;
    /// <summary>
    /// Static trigger set from outside; Update clears it and shows the preset confirmation tween.
    /// </summary>
    public static bool _presetLoadTrigger = false;
    /// <summary>
    /// Preset id used by the loaders: for machines a table digit followed by a 1-based row, for
    /// weapons only the 1-based row.
    /// </summary>
    public static string _presetLoadName;
    //acvTime
    private float _acvTimer;
    //partsConfig
    private int _pcCurrentConditionNum;
    //wep code finish wait;
    private bool _wepCodeGenerationIsFinished;

    /// <summary>
    /// Resets shared editing state to place 2, where Update does nothing, and gives the builders
    /// the saved main machine code, both weapon codes and the colour before anything is built.
    /// </summary>
    private void Awake() {
        commonVariables._currentPlace = 2;
        commonVariables._asmCurrentBuildingIsMain = true;
        commonVariables._fleezeControl = 0;
        commonVariables._buildRefreshing = 0;
        commonVariables._fleezeBuilding = false;
        commonVariables._currentOnMousePartsName = string.Empty;
        // Builders read _partsCode when rebuilt, so these must be assigned before any rebuild is
        // requested.
        _buildMachine._partsCode = playerParameter._partsCodeMain;
        _buildWepL._partsCode = playerParameter._wepLCodeMain;
        _buildWepR._partsCode = playerParameter._wepRCodeMain;
        _buildData._colorCode = playerParameter._colorMain;
        _wepCodeGenerationIsFinished = false;
        
        SoundManager.Instance.PlayBGM(BGM.SETTING);
    }

    private int _screenWidth;

    // Use this for initialization
    void Start () {
        // Fits the detail preview camera's viewport to the screen shape. The x origin is 0.675
        // times height/width; at 1920x1080 that is 0.675 × 0.5625 ≈ 0.38.
        Camera _tc = _detailCamera.GetComponent<Camera>();
        float _ar = (float)Screen.height / (float)Screen.width;
        float _carx = 0.675f * _ar;
        _tc.rect = new Rect(_carx, 0.745f, 0.148f, 0.18f);

        // Cached once here, so the half-screen test in Update uses the width at start-up even if
        // the window is resized later.
        _screenWidth = Screen.width;
        // Begins at 1 and goes up or down as emitter parts are added or removed by statusManager.
        _emitterNum = 1;
    }
	
	// Update is called once per frame
	void Update () {
        //dbg
        if (_dbgLoadPresetMachine) {
            // Cleared first so the preset loads only once per request.
            _dbgLoadPresetMachine = false;
            StartCoroutine("dbgLoadPreset");
        }

        //acv
        _acvTimer += Time.deltaTime;
        // Each 60 s of frame time adds one to _acvDesignPastTime and saves it, so that value
        // counts minutes.
        if (_acvTimer >= 60) {
            _acvTimer = 0;
            playerParameter._acvDesignPastTime += 1;
            playerParameter.saveAcvData();
            // Thresholds in minutes: 5940, 1800, 600 and 60. The else-if chain unlocks only the
            // highest one reached on each tick; at 600 minutes, for example, only the third
            // achievement is requested.
            if (playerParameter._acvDesignPastTime >= 60 * 60 * 1.65f) {
                SteamAchievements.UnlockAchievement("ACHIEVEMENT_10");
            } else if (playerParameter._acvDesignPastTime >= 60 * 60 * 0.5f) {
                SteamAchievements.UnlockAchievement("ACHIEVEMENT_09");
            } else if (playerParameter._acvDesignPastTime >= 60 * 10) {
                SteamAchievements.UnlockAchievement("ACHIEVEMENT_08");
            } else if (playerParameter._acvDesignPastTime >= 60) {
                SteamAchievements.UnlockAchievement("ACHIEVEMENT_07");
            }
        }
        //acv DBG
        if (config._usingDebug && Input.GetKeyDown(KeyCode.F4)) {
            // Debug shortcut: F4 adds 300 minutes to the counter, which is checked at the next
            // one-minute tick.
            playerParameter._acvDesignPastTime += 60 * 5;
        }

        //anounce pivotObj vanish
        if (_detailObjPivot != null) _detailObjPivot.SetActive(_vanishUI.activeInHierarchy);

        // Editing runs only at place 3 (machine) or higher (weapons) and only while building is
        // not frozen.
        if (commonVariables._currentPlace >= 3 && !commonVariables._fleezeBuilding) {
            // Cursor x as a fraction of the cached width; above 0.5 is the right half of the
            // screen, where the parts menu closes and the assist menu opens unless _pmaLock is
            // set.
            float _posX = Input.mousePosition.x / _screenWidth;
            if (_posX > 0.5f) {
                _partsMenu.PlayReverse();
                if (!_pmaLock) _partsMenuAssist.PlayForward();
            }
            //parts check
            if (commonVariables._currentOnMousePartsName != string.Empty && commonVariables._fleezeControl <= 0) {
                if (!_detailRoot.activeInHierarchy || _detailNameBack != commonVariables._currentOnMousePartsName) {
                    openPartsDetail();
                } else {
                    Debug.Log("openPartsDetail Failed.");
                }
            } else {
                if (_detailRoot.activeInHierarchy) {
                    _detailRoot.SetActive(false);
                    if(_detailObj != null) Destroy(_detailObj);
                }
            }

            //collision Check
            if (commonVariables._partsCollisionError > 0) {
                // Any collision error turns the shared outline material red, which affects every
                // outlined part.
                _outlineMat.SetColor("_OutlineColor", Color.red);
            }

            //release on Holdng parts
            if (_partsSelecting && commonVariables._fleezeControl <= 0) {
                _partsSelecting = false;
                Destroy(_selectPartsObj);
                _outlineMat.SetColor("_OutlineColor", Color.green);
                loadPartsAssist();
                _partsMenu.PlayReverse();
                _partsMenuAssist.PlayForward();
            }

            //parts dispose and deleteIt
            if ((Input.GetKeyDown(KeyCode.Delete) || Input.GetKeyDown(KeyCode.R))) {
                if (_selectPartsObj != null && !_partsSetRunning) {
                    commonVariables._currentSelectPartsName = string.Empty;
                    commonVariables._markerReady = false;
                    commonVariables._partsCollisionEnable = true;
                    Destroy(_selectPartsObj);
                    SoundManager.Instance.PlaySE(SE.CANCEL);
                    return;
                }
            }

            //save copy parts
            if (Input.GetKeyDown(KeyCode.C) && _selectPartsObj != null) {
                if (commonVariables._currentPlace == 3) {
                    Destroy(_capObj);
                    _capObj = Instantiate(_selectPartsObj, Vector3.zero, Quaternion.identity, _capParent.transform);
                    _capObj.transform.localPosition = Vector3.zero;
                    _capObj.name = _selectPartsObj.name;
                    _capObj.SetActive(false);
                } else {
                    Destroy(_capObjWep);
                    _capObjWep = Instantiate(_selectPartsObj, Vector3.zero, Quaternion.identity, _capParent.transform);
                    _capObjWep.transform.localPosition = Vector3.zero;
                    _capObjWep.name = _selectPartsObj.name;
                    _capObjWep.SetActive(false);
                }
            }
            //paste copy parts
            if (Input.GetKeyDown(KeyCode.V) && !_buildUI._loadingObj.activeInHierarchy) {
                if ((commonVariables._currentPlace == 3 && _capObj != null)
                || (commonVariables._currentPlace >= 4 && _capObjWep != null)) {
                    if (_selectPartsObj != null) Destroy(_selectPartsObj);
                    pasteParts();
                }
            }

            //mouseCursor processing
            Vector3 _mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 4));
            RaycastHit _hit;
            Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The hit layer decides the case: 22 is a connector to snap to, 24 lets the held part
            // float as over empty space, and any other layer is treated as a placed part.
            if (Physics.Raycast(_ray, out _hit, 30f, _mask)) {
                if (_hit.collider.gameObject.layer == 22) {
                    _targetConnecter = _hit.collider.gameObject.transform.parent.gameObject;
                    // While _focusOnce is false this runs on every frame the cursor is over a
                    // connector. It re-parents the held part there at zero local offset with the
                    // current angle, so it sits on the connector before the click.
                    if (!_focusOnce) {
                        _focusOnce = false;
                        _selectPartsObj.transform.parent = _targetConnecter.transform;
                        _selectPartsObj.transform.localPosition = Vector3.zero;
                        _selectPartsObj.transform.localRotation = Quaternion.Euler(0f, 0f, _currentSetAngle);
                    }
                    //partsset
                    if (Input.GetMouseButtonDown(0) && !_setOnce) {
                        Debug.Log("partsSet Running...");
                        _setOnce = true;
                        commonVariables._markerReady = false;
                        commonVariables._partsCollisionEnable = true;
                        partsSet();
                        //se
                        SoundManager.Instance.PlaySE(SE.DECIDE);
                    }


                    //set angle changes
                    if(_selectPartsObj != null) {
                        // In weapon mode small parts cannot be rotated (&& binds tighter than ||),
                        // but the rotation at the end is still applied so they keep the stored
                        // angle.
                        partsData _pData = _selectPartsObj.GetComponent<partsData>();
                        if (commonVariables._currentPlace == 3 || commonVariables._currentPlace >= 4 && !_pData._isSmall) {
                            // Left Shift turns A/D into 45° steps and Left Control into 5° steps;
                            // otherwise they step 15°. Shift is checked first, so it wins when
                            // both are held.
                            if (Input.GetKey(KeyCode.LeftShift)) {
                                if (Input.GetKeyDown(KeyCode.A)) {
                                    _currentSetAngle -= 45;
                                    _partsAngleViewerTimer = 1;
                                } else if (Input.GetKeyDown(KeyCode.D)) {
                                    _currentSetAngle += 45;
                                    _partsAngleViewerTimer = 1;
                                }
                            } else if (Input.GetKey(KeyCode.LeftControl)) {
                                if (Input.GetKeyDown(KeyCode.A)) {
                                    _currentSetAngle -= 5;
                                    _partsAngleViewerTimer = 1;
                                } else if (Input.GetKeyDown(KeyCode.D)) {
                                    _currentSetAngle += 5;
                                    _partsAngleViewerTimer = 1;
                                }
                            } else {
                                if (Input.GetKeyDown(KeyCode.A)) {
                                    _currentSetAngle -= 15;
                                    _partsAngleViewerTimer = 1;
                                } else if (Input.GetKeyDown(KeyCode.D)) {
                                    _currentSetAngle += 15;
                                    _partsAngleViewerTimer = 1;
                                }
                            }
                            // Wraps at ±360: 345 + 15 gives 360 and becomes 0, and -345 - 15 gives
                            // -360 and becomes 0, so the value stays strictly between -360 and
                            // 360.
                            if (_currentSetAngle >= 360) {
                                _currentSetAngle -= 360;
                            } else if (_currentSetAngle <= -360) {
                                _currentSetAngle += 360;
                            }
                        }
                        _selectPartsObj.transform.localRotation = Quaternion.Euler(0f, 0f, _currentSetAngle);
                    }

                    // Removes the hover outline from the last placed part while a connector is
                    // targeted instead.
                    if (_targetPartsData != null) _targetPartsData.outlineCtrl(false);
                }else if (_hit.collider.gameObject.layer == 24) {
                    if (_selectPartsObj != null) {
                        // Moves 20% of the remaining distance each frame: a part one unit away is
                        // 0.8 away after one frame and about 0.11 after ten. The world rotation is
                        // reset so the floating part faces the same way.
                        Vector3 _mouseVec = _mousePos - _selectPartsObj.transform.position;
                        _selectPartsObj.transform.position += _mouseVec * 0.2f;
                        _selectPartsObj.transform.rotation = Quaternion.Euler(0, 180, 0);
                    }
                }else {
                    // With nothing held, hovering a placed part lets it be picked up or
                    // configured.
                    if (_selectPartsObj == null) {
                        //outlineDisable
                        if (_targetPartsData != null && commonVariables._partsCollisionError == 0) _targetPartsData.outlineCtrl(false);

                        //update outline
                        _targetParts = _hit.collider.gameObject.transform.parent.gameObject;
                        //dragstart
                        if (Input.GetMouseButtonDown(0) 
                            && !_partsConfigWindow.activeInHierarchy
                            && !_partsConfigWindow2.activeInHierarchy
                            && !_partsConfigWindowAst.activeInHierarchy
                            && _partsMenu.transform.localPosition.x < 0f) {
                            if (_hit.collider.gameObject.tag != "partsMask") {
                                // The outline turns green again for the part that is now held.
                                _outlineMat.SetColor("_OutlineColor", Color.green);
                                deletePartsSelect();
                            }
                        }else if (Input.GetMouseButtonDown(1)) {
                            //部品設定が開かれていて、かつどこかクリックされたらclose
                            if (commonVariables._currentPlace == 3) {
                                if (_targetParts.name.Substring(0, 1) == "M") {
                                    openMjointConfig();
                                } else if (_targetParts.name.Substring(0, 1) == "B") {
                                    openBoostConfig();
                                } else if (_targetParts.name.Substring(0, 1) == "I") {
                                    openAssistConfig();
                                } else {
                                    _partsConfigWindow.SetActive(false); _partsConfigWindow2.SetActive(false); _partsConfigWindowAst.SetActive(false);
                                }
                            } else if (commonVariables._currentPlace >= 4) {
                                if (_targetParts.name.Substring(0, 1) == "M") {
                                    openMjointConfig();
                                }else {
                                    _partsConfigWindow.SetActive(false); _partsConfigWindow2.SetActive(false); _partsConfigWindowAst.SetActive(false);
                                }
                            }
                        }else {
                            // Hovering without clicking outlines the hovered part, but only while
                            // there is no collision error. The shared outline colour is set to red
                            // for placed parts, while held parts use green.
                            if (_targetParts != null && commonVariables._partsCollisionError == 0) {
                                _targetPartsData = _targetParts.GetComponent<partsData>();
                                if (_targetPartsData != null) {
                                    _targetPartsData.outlineCtrl(true);
                                }
                            }
                            _outlineMat.SetColor("_OutlineColor", Color.red);
                        }
                    }else {
                        // Hovering a placed part while holding one just keeps the held part easing
                        // toward the cursor.
                        Vector3 _mouseVec = _mousePos - _selectPartsObj.transform.position;
                        _selectPartsObj.transform.position += _mouseVec * 0.2f;
                        _selectPartsObj.transform.rotation = Quaternion.Euler(0, 180, 0);
                    }
                }
            } else {
                //bad places...
                if (_selectPartsObj != null) {
                    if (_focusOnce) {
                        _focusOnce = false;
                        _selectPartsObj.transform.parent = null;
                    }
                    Vector3 _mouseVec = _mousePos - _selectPartsObj.transform.position;
                    _selectPartsObj.transform.position += _mouseVec * 0.2f;
                    _selectPartsObj.transform.rotation = Quaternion.Euler(0, 180, 0);
                    //CancelParts
                    if (Input.GetMouseButtonDown(1)) {
                        //部品設定が開かれていて、かつどこかクリックされたらclose
                        _partsConfigWindow.SetActive(false);
                        _partsConfigWindow2.SetActive(false);
                        _partsConfigWindowAst.SetActive(false);
                    }
                } else {
                    // Nothing is held and the ray hit nothing: the last hover outline is cleared
                    // unless a collision error is shown, and a right click closes the config
                    // windows.
                    if (_focusOnce) {
                        _focusOnce = false;
                        _selectPartsObj.transform.parent = null;
                    }
                    //outlineDisable
                    if (_targetPartsData != null && commonVariables._partsCollisionError == 0) _targetPartsData.outlineCtrl(false);
                    //部品設定が開かれていて、かつどこかクリックされたらclose
                    if (Input.GetMouseButtonDown(1)) {
                        _partsConfigWindow.SetActive(false);
                        _partsConfigWindow2.SetActive(false);
                        _partsConfigWindowAst.SetActive(false);
                    }
                }
            }

            //datarefresh headchange timing
            if (_headRefresh) {
                // A head swap first discards any held part the same way as Delete.
                if (_selectPartsObj != null) {
                    commonVariables._currentSelectPartsName = string.Empty;
                    commonVariables._markerReady = false;
                    commonVariables._partsCollisionEnable = true;
                    Destroy(_selectPartsObj);
                    SoundManager.Instance.PlaySE(SE.CANCEL);
                }
                _headRefresh = false;
                // Destroys only the first child of _neck whose name starts with head; each child
                // name must be at least four characters or Substring throws.
                for (int i = 0; i < _neck.transform.childCount; i++) {
                    GameObject _target = _neck.transform.GetChild(i).gameObject;
                    if (_target.name.Substring(0, 4) == "head") {
                        Destroy(_target);
                        break;
                    }
                }
                // The new head is loaded by name from models/parts/main/ and given a fixed local
                // scale, rotation and position under _neck.
                GameObject _hBuild = Instantiate(Resources.Load("models/parts/main/" + _currentSelectHead), _neck.transform) as GameObject;
                _hBuild.transform.localScale = new Vector3(1, 1, 1);
                _hBuild.transform.localRotation = Quaternion.Euler(0, 90, -90);
                _hBuild.transform.localPosition = new Vector3(0.0047f, 0.0004f, -0.0116f);
            }
            //angleviewer
            showCurrentAngle();

            //prechk
            if (_presetLoadTrigger) {
                // Cleared before showing the confirmation so the tween plays only once per
                // request.
                _presetLoadTrigger = false;
                _presetConfirmTw.PlayForward();
            }

        }
    }

    /// <summary>
    /// Unlocks the assist menu so Update may slide it in again.
    /// </summary>
    public void sideMenuOpen() {
        _pmaLock = false;
    }
    /// <summary>
    /// Locks the assist menu so Update no longer slides it in on the right half of the screen.
    /// </summary>
    public void sideMenuClose() {
        _pmaLock = true;
    }

    //save initialize.
    public void initBuild() {
        // Rebuilds the machine from its current _partsCode and re-enables part collision checks.
        _buildMachine._rebuildSw = true;
        commonVariables._partsCollisionEnable = true;
    }
    /// <summary>
    /// Loads the weapon being edited into _buildWepEdit: place 4 takes the left weapon and any
    /// other place the right, each from the main or sub set. It then rebuilds it and shows the
    /// weapon object instead of the machine.
    /// </summary>
    public void initBuildWeapon() {
        //init asmling
        if (commonVariables._currentPlace == 4) {
            if (commonVariables._asmCurrentBuildingIsMain) {
                _buildWepEdit._partsCode = playerParameter._wepLCodeMain;
            } else {
                _buildWepEdit._partsCode = playerParameter._wepLCodeSub;
            }
        } else {
            if (commonVariables._asmCurrentBuildingIsMain) {
                _buildWepEdit._partsCode = playerParameter._wepRCodeMain;
            } else {
                _buildWepEdit._partsCode = playerParameter._wepRCodeSub;
            }
        }
        _buildWepEdit._rebuildSw = true;
        commonVariables._partsCollisionEnable = true;
        _machineObj.SetActive(false);
        _wepObj.SetActive(true);
    }

    /// <summary>
    /// Spawns a new held part from commonVariables._currentSelectPartsName, from the weapon folder
    /// at place 4 or higher and the main folder otherwise.
    /// </summary>
    private void loadPartsAssist() {
        string _tmpPath = "models/parts/main/";
        if (commonVariables._currentPlace >= 4) {
            _tmpPath = "models/parts/weapon/";
        }
        _selectPartsObj = Instantiate(Resources.Load(_tmpPath + commonVariables._currentSelectPartsName), Vector3.zero, Quaternion.Euler(0, 180, 0)) as GameObject;
        partsData _pData = _selectPartsObj.GetComponent<partsData>();
        // Outline on and hit collider off, so the cursor ray does not hit the held part itself.
        // Markers are enabled and then hidden, and markerEnableDelay makes them ready a few frames
        // later.
        _pData.outlineCtrl(true);
        _pData._hitCol.SetActive(false);
        _pData.enabledAllMarker();
        _pData.hideAllMarker();
        _selectPartsObj.name = commonVariables._currentSelectPartsName;
        StartCoroutine("markerEnableDelay", _pData._isSmall);
        // Collision checks stay off while a part is held and are turned back on when it is
        // attached or dropped.
        commonVariables._partsCollisionEnable = false;
        _currentSetAngle = 0;
    }
    /// <summary>
    /// Keeps _markerReady false for about two frames, then publishes whether the held part is
    /// small, and sets _markerReady true only after two more frames, so markers see the size flag
    /// before they become ready.
    /// </summary>
    private IEnumerator markerEnableDelay(bool _isSmall) {
        commonVariables._markerReady = false;
        yield return null;
        yield return new WaitForEndOfFrame();
        commonVariables._currentSelectPartsIsSmall = _isSmall;
        yield return null;
        yield return new WaitForEndOfFrame();
        commonVariables._markerReady = true;
    }

    /// <summary>
    /// Picks up a placed part. The held angle is read from its z rotation (Unity reports 0 to 360,
    /// so a part at -30° comes back as 330). Its old connector's marker is re-enabled because the
    /// spot is now free.
    /// </summary>
    private void deletePartsSelect() {
        _currentSetAngle = Mathf.RoundToInt(_targetParts.transform.localRotation.eulerAngles.z);
        _targetParts.transform.parent.gameObject.GetComponent<guideMarkerManager>()._markerEnable = true;
        _selectPartsObj = _targetParts;
        partsData _pData = _selectPartsObj.GetComponent<partsData>();
        StartCoroutine("delayCollisionDelete", _pData);
        _pData.hideAllMarker();
        // Subtracts the stats of the part and of everything attached below it, since they move
        // together.
        statusManager(false, _pData);
        commonVariables._currentSelectPartsName = _selectPartsObj.name;
        commonVariables._currentSelectPartsIsSmall = _pData._isSmall;
        commonVariables._markerReady = true;
        // Cleared so the next hover starts from a fresh target.
        _targetPartsData = null;
    }

    /// <summary>
    /// Turns collision checks off three frames after a pick-up; the part data argument is not read.
    /// </summary>
    private IEnumerator delayCollisionDelete(partsData pd) {
        yield return null;
        yield return null;
        yield return null;
        commonVariables._partsCollisionEnable = false;
    }

    /// <summary>
    /// The clipboard copy is activated only while it is cloned, so the clone starts active, and is
    /// deactivated again right after.
    /// </summary>
    private void pasteParts() {
        if(commonVariables._currentPlace == 3) {
            _capObj.SetActive(true);
            _selectPartsObj = Instantiate(_capObj, Vector3.zero, Quaternion.Euler(0, 180, 0));
            _selectPartsObj.name = _capObj.name;
            _capObj.SetActive(false);
        } else {
            _capObjWep.SetActive(true);
            _selectPartsObj = Instantiate(_capObjWep, Vector3.zero, Quaternion.Euler(0, 180, 0));
            _selectPartsObj.name = _capObjWep.name;
            _capObjWep.SetActive(false);
        }
        // After that the pasted part is set up like a newly spawned part: outline on, hit collider
        // off, markers hidden then readied after a delay, collision off and angle reset to 0.
        _selectPartsObj.transform.localScale = new Vector3(1, 1, 1);
        partsData _pData = _selectPartsObj.GetComponent<partsData>();
        _pData.outlineCtrl(true);
        _pData._hitCol.SetActive(false);
        _pData.enabledAllMarker();
        _pData.hideAllMarker();
        commonVariables._currentSelectPartsName = _selectPartsObj.name;
        _selectPartsObj.name = commonVariables._currentSelectPartsName;
        StartCoroutine("markerEnableDelay", _pData._isSmall);
        commonVariables._partsCollisionEnable = false;
        _currentSetAngle = 0;
    }

    /// <summary>
    /// Shows the current angle near the hovered part while the timer runs. Screen coordinates are
    /// turned into UI coordinates with the screen centre as origin and shifted 80 left and 30 down;
    /// at 1920x1080 a part at the centre gives (-80, -30).
    /// </summary>
    private void showCurrentAngle() {
        if (_partsAngleViewerTimer > 0) {
            if (_targetParts != null) {
                _partsAngleViewer.SetActive(true);
                _partsAngleViewerLabel.text = _currentSetAngle + "°";
                Vector3 _t = Camera.main.WorldToScreenPoint(_targetParts.transform.position);
                _t = new Vector3(_t.x - Screen.width / 2 + -80f, _t.y - Screen.height / 2 - 30, 0f);
                _partsAngleViewer.transform.localPosition = _t;
            }
            _partsAngleViewerTimer -= Time.deltaTime;
            if (_partsAngleViewerTimer <= 0) {
                _partsAngleViewer.SetActive(false);
            }

        }
    }

    //parts装着直接
    private void partsSet() {
        // Marks the attach as running, which blocks Delete or R, until partsSetProcessing
        // finishes.
        _partsSetRunning = true;
        StartCoroutine("partsSetProcessing");
    }
    private IEnumerator partsSetProcessing() {
        // Raises the freeze counter and waits one frame so Update's input handling pauses before
        // the part is moved.
        commonVariables._fleezeControl++;
        yield return null;
        GameObject _tmp = _selectPartsObj;
        // _selectPartsObj is cleared before parenting so Update stops moving the part from this
        // frame on.
        _selectPartsObj = null;
        // The connector's marker is disabled because the connector is now taken.
        _targetConnecter.GetComponent<guideMarkerManager>()._markerEnable = false;
        _tmp.transform.parent = _targetConnecter.transform;
        _tmp.transform.localPosition = Vector3.zero;
        _tmp.transform.localRotation = Quaternion.Euler(0, 0, _currentSetAngle);
        _tmp.transform.localScale = new Vector3(1, 1, 1);
        partsData _tpd = _tmp.GetComponent<partsData>();
        // Outline off, hit collider on so the part can be hovered and picked up again, markers
        // released; then its stats and those of any parts attached under it are added.
        _tpd.outlineCtrl(false);
        _tpd._hitCol.SetActive(true);
        _tpd.releaseAllMarker();
        statusManager(true, _tpd);
        yield return null;
        // Clears the attach guards only after another frame, then lowers the freeze counter and
        // clears the hover name.
        _setOnce = false;
        commonVariables._fleezeControl--;
        commonVariables._currentOnMousePartsName = string.Empty;
        _partsSetRunning = false;
    }

    /// <summary>
    /// Adds (true) or subtracts (false) the stats of a part and of every part under it, since
    /// GetComponentsInChildren includes the part itself. Picking up a part with two attached
    /// children lowers _moduleNum by 3. Emitters, assist parts and their key-slot counts change by
    /// one each, then the status panel for the current mode is refreshed.
    /// </summary>
    private void statusManager(bool _isAddition, partsData _data) {
        int inv = 1;
        if (!_isAddition) inv = -1;
        partsData[] _pds = _data.transform.GetComponentsInChildren<partsData>();
        foreach(partsData _tpd in _pds) {
            statusManagerSub(_tpd, inv);
            if (_tpd._isEmitter) {
                _emitterNum += inv;
            }
            //asistant slot calc
            if (_tpd._isUsableAst) {
                _assistNum += inv;
                assistSystem _tAst = _tpd.gameObject.GetComponent<assistSystem>();
                // Index is the assist part's key number minus one, so every assist part needs a
                // key number from 1 to 3.
                _astUsingKeySlot[_tAst._usingKeyNum - 1] += inv;
            }
        }
        //module num
        _moduleNum += _pds.Length * inv;

        //refresh
        if (commonVariables._currentPlace == 3) {
            _buildUI.refreshRightUnderStatusAssemble();
        } else {
            _buildUI.refreshRightUnderStatusAssembleWep();
        }
    }

    /// <summary>
    /// Applies one part's stats times inv (+1 or -1) to the totals in playerParameter: machine
    /// stats at place 3, weapon stats otherwise.
    /// </summary>
    private void statusManagerSub(partsData _data, int _inv) {
        if (commonVariables._currentPlace == 3) {
            //機体パラメータ
            playerParameter._addCurrentWeight += Mathf.RoundToInt((_data._armor +
                _data._energyCapcity + _data._generation + _data._processing + _data._lockRange + _data._maxSpeed + _data._maxWeight + _data._corneringForce + _data._bstForce + _data._sbstForce + _data._etc + _data._absorbEnergy) * config._pbWeight * _inv);
            // Each other machine stat is the part's own value scaled by its matching config
            // coefficient.
            playerParameter._addMaxWeight += config._pbMaxWeight * (_data._maxWeight * _inv);
            playerParameter._addMaxHealth += config._pbArmor * (_data._armor * _inv);
            playerParameter._addMaxEnergy += config._pbEnergyCapcity * (_data._energyCapcity * _inv);
            playerParameter._addThrust += config._pbMaxSpeed * (_data._maxSpeed * _inv);
            playerParameter._addDefaultGenerator += config._pbGeneration * (_data._generation * _inv);
            playerParameter._addProcessingSpeed += config._pbProcessing * (_data._processing * _inv);
            playerParameter._addLockonRange += config._pbLockRange * (_data._lockRange * _inv);
            playerParameter._addBoostForce += config._pbBstForce * (_data._bstForce * _inv);
            playerParameter._addSideBoostForce += config._pbSbstForce * (_data._sbstForce * _inv);
            playerParameter._addCorneringForce += config._pbCorneringForce * (_data._corneringForce * _inv);
            playerParameter._addAbsorbEnergy += config._pbAbsorbEn * (_data._absorbEnergy * _inv);
        } else {
            //武器パラメータ
            playerParameter._wAddWeight += (_data._wArmor + _data._wCapacity + _data._wCooling + _data._wGeneration + _data._wEtc + _data._wAddSpd + _data._wAddTime + _data._wAddWeight) * config._wbWeight * _inv;
            playerParameter._wAddBaseCooling += ((float)_data._wCooling) * config._wbCooling * _inv;
            playerParameter._wAddGeneration += ((float)_data._wGeneration) * config._wbGeneration * _inv;
            playerParameter._wAddShield += ((float)_data._wArmor) * config._wbArmor * _inv;
            playerParameter._wAddCapacity += ((float)_data._wCapacity) * config._wbCapacity * _inv;
            playerParameter._wAddUsage += ((float)_data._wUsage) * _inv;
            playerParameter._wAddHeat += ((float)_data._wHeat) * _inv;
            playerParameter._wAddPowCoe += (_data._wAddPow) * config._wbAddPow * _inv;
            playerParameter._wAddSpdCoe += (_data._wAddSpd) * config._wbAddSpd * _inv;
            playerParameter._wAddWeightCoe += (_data._wAddWeight) * config._wbAddWeight * _inv;
            playerParameter._wAddTimeCoe += (_data._wAddTime) * config._wbAddTime * _inv;
            playerParameter._wAddBasePow += _data._wPow * _inv;
            playerParameter._wAddBaseSpd += _data._wSpd * _inv;
            playerParameter._wAddBaseTime += _data._wTime * _inv;
            playerParameter._wAddBaseBulletWeight += _data._wBulletWeight * _inv;
            playerParameter._wAddBaseBulletSize += _data._wBulletSize * _inv;
            playerParameter._wHeatCoe += _data._wHeatCoe * _inv;
            playerParameter._wAddHomingHalf += _data._wHomingHalf * _inv;
            playerParameter._wAddHomingFull += _data._wHomingFull * _inv;
            // Homing totals are clamped at zero after every change.
            if (playerParameter._wAddHomingHalf < 0) playerParameter._wAddHomingHalf = 0;
            if (playerParameter._wAddHomingFull < 0) playerParameter._wAddHomingFull = 0;
            // The weapon type total only changes for parts whose _wType is positive.
            if (_data._wType > 0) playerParameter._wType += _data._wType * _inv;
        }
    }

    //機体作成処理
    public void rebuildcode() {
        // Drops any held part and closes the config windows before the machine is encoded, so only
        // attached parts are counted.
        selectPartsDestroy();
        _partsConfigWindow.SetActive(false);
        _partsConfigWindow2.SetActive(false);
        _partsConfigWindowAst.SetActive(false);
        commonVariables._partsCollisionEnable = false;
        StartCoroutine("buildCodeGenerator2");
    }

    //武器作成処理
    public void rebuildcodeWep() {
        // Same preparation for the weapon. Encoding then runs as a coroutine while the view
        // switches back to the machine.
        selectPartsDestroy();
        _partsConfigWindow.SetActive(false);
        _partsConfigWindow2.SetActive(false);
        _partsConfigWindowAst.SetActive(false);
        commonVariables._partsCollisionEnable = false;
        StartCoroutine(buildCodeGeneratorWep(false));
        _machineObj.SetActive(true);
        _wepObj.SetActive(false);

        //ACV_無双
        if ((playerParameter._wBasePow + playerParameter._wAddBasePow) * (playerParameter._wPowCoe + playerParameter._wAddPowCoe + 1) >= 10000) {
            SteamAchievements.UnlockAchievement("ACHIEVEMENT_11");
        }
    }

    /// <summary>
    /// Drops the held part and resets the held-part flags; does nothing when nothing is held.
    /// </summary>
    public void selectPartsDestroy() {
        if (_selectPartsObj != null) {
            commonVariables._currentSelectPartsName = string.Empty;
            commonVariables._markerReady = false;
            commonVariables._partsCollisionEnable = true;
            Destroy(_selectPartsObj);
        }
    }

    /// <summary>
    /// Encodes every attached machine part into _buildMachine._partsCode, with _fleezeControl
    /// raised for the whole run.
    /// </summary>
    private IEnumerator buildCodeGenerator2() {
        commonVariables._fleezeControl++;
        // Last two characters of the current code; the final step adds them back, or 01 when they
        // are AL, which means no pose was stored.
        string _poseCode = _buildMachine._partsCode.Substring(_buildMachine._partsCode.Length - 2);
        string _masterCode = "";
        // Stack of parts indexed by depth: entry 0 is the root connector, and entry n is the part
        // at depth n on the path being walked.
        GameObject[] _processTarget = new GameObject[20*4];
        int _currentHierarchy = 0;
        bool _mvprDeleter;
        //set connectors on the target list
        for (int i = 0; i < 10 + 10 + 4 + 4 + 10; i++) {
            if(i < 10) {
                _processTarget[0] = _buildMachine._leftLegConnector[i];
            } else if (i >= 10 && i < 10 + 10) {
                _processTarget[0] = _buildMachine._rightLegConnector[i-10];
            } else if (i >= 10 + 10 && i < 10 + 10 + 4) {
                _processTarget[0] = _buildMachine._leftArmConnector[i-10-10];
            } else if (i >= 10 + 10 + 4 && i < 10 + 10 + 4 + 4) {
                _processTarget[0] = _buildMachine._rightArmConnector[i-10-10-4];
            } else {
                _processTarget[0] = _buildMachine._bodyConnector[i - 10 - 10 - 4 - 4];
            }
            //insert search targets at here
            QualitySettings.vSyncCount = 0;
            while (true) {
                //first childSearch
                bool _chkChild = false;
                int _cNum = 0;
                string _pName = "";
                // At depth 0 only the first child with partsData is encoded, with connector number
                // 0 so it gets no C..LD prefix. A root connector without a part ends its walk at
                // once.
                if (_currentHierarchy == 0) {
                    for (int a = 0; a < _processTarget[0].transform.childCount; a++) {
                        if (_processTarget[0].transform.GetChild(a).GetComponent<partsData>() != null) {
                            _processTarget[1] = _processTarget[0].transform.GetChild(a).gameObject;
                            _currentHierarchy++;
                            _chkChild = true;
                            _cNum = 0;
                            _pName = _processTarget[1].name;
                            _masterCode += codeGenerateSupporter(_currentHierarchy, _pName, _cNum, _processTarget[1].transform.localRotation.eulerAngles.z, _processTarget[1]);
                            break;
                        }
                    }
                    if (!_chkChild) break;
                } else {
                    // Depth-first walk of the part on top of the stack. First it counts children
                    // on all its connectors (_chkChildNum) and those not yet encoded (_chkChkNum);
                    // _cgChk marks a child as done.
                    while (true) {
                        //ファーストサーチ
                        int _chkChildNum = 0;
                        int _chkChkNum = 0;
                        partsData _partsdata = _processTarget[_currentHierarchy].GetComponent<partsData>();
                        for (int j = 0; j < _partsdata._connectors.Length; j++) {
                            for (int k = 0; k < _partsdata._connectors[j].childCount; k++) {
                                if (_partsdata._connectors[j].GetChild(k).GetComponent<partsData>() != null) {
                                    _chkChildNum++;
                                    partsData _partsDataChild = _partsdata._connectors[j].GetChild(k).GetComponent<partsData>();
                                    if (!_partsDataChild._cgChk) {
                                        _chkChkNum++;
                                        yield return null;
                                    }
                                }
                            }
                        }
                        //親で(子供がcg済でかつ自分がMODじゃない)場合はMVPRを削除
                        if (_chkChkNum > 0 && _masterCode.Substring(_masterCode.Length - 4) == "MVPR") {
                            _masterCode = _masterCode.Substring(0, _masterCode.Length - 4);
                        }
                        //このループでchildが全部いない→MVPR to parent
                        _mvprDeleter = false;
                        bool _nextFound = false;
                        for (int j = 0; j < _partsdata._connectors.Length && !_nextFound; j++) {
                            for (int k = 0; k < _partsdata._connectors[j].childCount; k++) {
                                if (_partsdata._connectors[j].GetChild(k).GetComponent<partsData>() != null) {
                                    partsData _partsDataChild = _partsdata._connectors[j].GetChild(k).GetComponent<partsData>();
                                    if (!_partsDataChild._cgChk) {
                                        //もし１つのパーツに複数のコネクタが刺さっていたら
                                        if (_chkChkNum == _chkChildNum) {
                                            _masterCode += "MVCD";
                                        }
                                        // Connector number is the connector name after its first
                                        // character, which must parse as an integer; it becomes
                                        // the C<n>LD prefix of the child's token.
                                        _cNum = int.Parse(_partsdata._connectors[j].name.Substring(1));
                                        _pName = _partsDataChild.name;
                                        _masterCode += codeGenerateSupporter(_currentHierarchy, _pName, _cNum, _partsDataChild.transform.localRotation.eulerAngles.z, _partsDataChild.gameObject);
                                        _currentHierarchy++;
                                        _processTarget[_currentHierarchy] = _partsdata._connectors[j].GetChild(k).gameObject;
                                        _partsDataChild._cgChk = true;
                                        _nextFound = true;
                                        break;
                                    }
                                }
                                yield return null;
                            }
                        }
                        // No uncoded children left: pop one level and write MVPR. A part with
                        // children that are all done pops as well without writing anything.
                        if (_chkChkNum == 0) {
                            _currentHierarchy--;
                            _masterCode += "MVPR";
                            if (_chkChildNum == 0) _mvprDeleter = true;
                        } else if (_chkChildNum == 0) {
                            _currentHierarchy--;
                        }
                        
                        // Back at depth 0 the root part is finished.
                        if(_currentHierarchy == 0) {
                            break;
                        }
                        yield return null;
                    }
                    break;
                }
                yield return null;
            }
            // EDAL closes each root connector, even an empty one. For root part A with child B on
            // connector 3 the walk writes A, MVCD, C3LD+B, MVPR, MVPR, EDAL.
            _masterCode += "EDAL";
            _currentHierarchy = 0;
        }
        //process pose code
        //finishing...
        yield return null;
        if (_poseCode != "AL") {
            // Head suffix (head name after its first four characters) and the two-character pose
            // code end the machine code.
            _masterCode = _masterCode + _currentSelectHead.Substring(4) + _poseCode;
        } else {
            _masterCode = _masterCode + _currentSelectHead.Substring(4) + "01";
        }
        yield return null;
        // The new code is rebuilt at once and stored as the main or sub machine; place returns to
        // 2, which ends editing input in Update.
        _buildMachine._partsCode = _masterCode;
        _buildMachine._rebuildSw = true;
        //save code and show thumb
        if (commonVariables._asmCurrentBuildingIsMain) {
            playerParameter._partsCodeMain = _masterCode;
        } else {
            playerParameter._partsCodeSub = _masterCode;
        }

        commonVariables._fleezeControl--;
        commonVariables._currentPlace = 2;
        QualitySettings.vSyncCount = 1;
        Debug.Log(_masterCode);
    }

    /// <summary>
    /// Builds one part token. Example: part name X05 at 45.3° gives X + 045 + 05 + 00; the
    /// hierarchy argument is not used.
    /// </summary>
    private string codeGenerateSupporter(int _hierarchy, string _name, int _connectorNumber, float _agl, GameObject _tObject) {
        string _ID = _name.Substring(0, 1);
        string _agls = "";
        string _cCode001;
        string _cCode002;
        string _cCode = "";

        //角度は最大3桁
        int roundAgl = Mathf.RoundToInt(_agl);
        _agls = roundAgl.ToString();
        if (_agls.Length == 1) {
            _agls = "00" + _agls;
        }else if(_agls.Length == 2) {
            _agls = "0" + _agls;
        }

        //parts code generate -nokeyslot/slot-
        _cCode001 = _agls;
        // Characters 1 and 2 of the name are copied. Names longer than three characters add
        // everything from index 4 on, so X05_12 gives 0512 and shorter names add 00.
        _cCode002 = _name.Substring(1, 2);
        //reformat key slot -main
        if (_name.Length > 3) {
            _cCode002 = _cCode002 + _name.Substring(4);
        } else {
            _cCode002 = _cCode002 + "00";
        }

        //set parts
        _cCode = _ID + _cCode001 + _cCode002;
        // Joint tokens add the start value padded to three digits, a condition letter, one speed
        // character and the active value padded to three digits. With start 30, active 90, left
        // attack and speed -2 this adds 030 F b 090.
        if (_name.Substring(0, 1) == "M") {
            partsAnimControl _pAC = _tObject.GetComponent<partsAnimControl>();
            string _offset = Mathf.RoundToInt(_pAC._startVal).ToString();
            int c1 = 0; while (3 > _offset.Length) {
                _offset = "0" + _offset;
                c1++;
            }
            string _condition = Mathf.RoundToInt(_pAC._actVal).ToString();
            int c2 = 0; while (3 > _condition.Length) {
                _condition = "0" + _condition;
                c2++;
            }
            // The first true flag in this order sets the letter. Reload, attack and ready use
            // lower case for the right side and upper case otherwise; the other flags use A, B, O
            // or E, and N means no flag is set.
            string _cType = "N";
            if (_pAC.actReload) {
                if (_pAC.isRight) {
                    _cType = "r";
                } else {
                    _cType = "R";
                }
            } else if (_pAC.actAlways) {
                _cType = "A";
            } else if (_pAC.actBst) {
                _cType = "B";
            } else if (_pAC.actFire) {
                if (_pAC.isRight) {
                    _cType = "f";
                } else {
                    _cType = "F";
                }
            } else if (_pAC.actKamae) {
                if (_pAC.isRight) {
                    _cType = "k";
                } else {
                    _cType = "K";
                }
            } else if (_pAC.actOr) {
                _cType = "O";
            } else if (_pAC.actBrk) {
                _cType = "E";
            }
            string _animSpd = Mathf.RoundToInt(_pAC._animationSpd).ToString();
            // Negative speeds -1 to -9 become a to i so the speed stays one character; positive
            // speeds are stored as digits.
            if (_animSpd.Substring(0, 1) == "-") {
                if (_animSpd == "-1") {
                    _animSpd = "a";
                }
                if (_animSpd == "-2") {
                    _animSpd = "b";
                }
                if (_animSpd == "-3") {
                    _animSpd = "c";
                }
                if (_animSpd == "-4") {
                    _animSpd = "d";
                }
                if (_animSpd == "-5") {
                    _animSpd = "e";
                }
                if (_animSpd == "-6") {
                    _animSpd = "f";
                }
                if (_animSpd == "-7") {
                    _animSpd = "g";
                }
                if (_animSpd == "-8") {
                    _animSpd = "h";
                }
                if (_animSpd == "-9") {
                    _animSpd = "i";
                }
            }
            _cCode = _cCode + _offset + _cType + _animSpd + _condition;
        } else if (_name.Substring(0, 1) == "B") {
            partsData _pDt = _tObject.GetComponent<partsData>();
            if (_pDt._trail != null) {
                if (_pDt._trail.activeInHierarchy) {
                    _cCode = _cCode + "1000";
                } else {
                    _cCode = _cCode + "0000";
                }
            } else {
                _cCode = _cCode + "0000";
            }
        } else if (_name.Substring(0, 1) == "I") {
            partsData _pDt = _tObject.GetComponent<partsData>();
            if (_pDt._isUsableAst) {
                _cCode = _cCode + "key" + _tObject.GetComponent<assistSystem>()._usingKeyNum;
            }
        }

        //add connector num
        if (_connectorNumber > 0) {
            _cCode = "C" + _connectorNumber + "LD" + _cCode;
        }
        return _cCode;
    }

    /// <summary>
    /// Encodes the weapon being edited. buildMode true only writes _buildWepEdit._partsCode (used
    /// when saving). false also stores the code as the left or right weapon, main or sub, rebuilds
    /// all builders and returns to place 2.
    /// </summary>
    private IEnumerator buildCodeGeneratorWep(bool buildMode) {
        _wepCodeGenerationIsFinished = false;
        commonVariables._fleezeControl++;
        string _masterCode = "";
        // Stack of parts indexed by depth, as in buildCodeGenerator2, with 34 entries; entry 0 is
        // the weapon root.
        GameObject[] _processTarget = new GameObject[34];
        int _currentHierarchy = 0;
        bool _mvprDeleter;

        // The root is the first child of the first child of _wepObj. The root is not encoded
        // itself; only the parts below it are.
        _processTarget[0] = _wepObj.transform.GetChild(0).transform.GetChild(0).gameObject;
        
        //insert search targets at here
        QualitySettings.vSyncCount = 0;
        //first childSearch
        bool _chkChild = false;
        int _cNum = 0;
        string _pName = "";
        while (true) {
            //ファーストサーチ
            int _chkChildNum = 0;
            int _chkChkNum = 0;
            partsData _partsdata = _processTarget[_currentHierarchy].GetComponent<partsData>();
            for (int j = 0; j < _partsdata._connectors.Length; j++) {
                for (int k = 0; k < _partsdata._connectors[j].childCount; k++) {
                    if (_partsdata._connectors[j].GetChild(k).GetComponent<partsData>() != null) {
                        _chkChildNum++;
                        partsData _partsDataChild = _partsdata._connectors[j].GetChild(k).GetComponent<partsData>();
                        if (!_partsDataChild._cgChk) {
                            _chkChkNum++;
                            yield return null;
                        }
                    }
                }
            }
            //親で(子供がcg済でかつ自分がMODじゃない)場合はMVPRを削除
            if (_chkChkNum > 0 && _masterCode.Length >= 8 && _masterCode.Substring(_masterCode.Length - 4) == "MVPR") {
                _masterCode = _masterCode.Substring(0, _masterCode.Length - 4);
            }
            //このループでchildが全部いない→MVPR to parent
            _mvprDeleter = false;
            bool _nextFound = false;
            for (int j = 0; j < _partsdata._connectors.Length && !_nextFound; j++) {
                for (int k = 0; k < _partsdata._connectors[j].childCount; k++) {
                    if (_partsdata._connectors[j].GetChild(k).GetComponent<partsData>() != null) {
                        partsData _partsDataChild = _partsdata._connectors[j].GetChild(k).GetComponent<partsData>();
                        if (!_partsDataChild._cgChk) {
                            //もし１つのパーツに複数のコネクタが刺さっていたら
                            if (_chkChkNum == _chkChildNum && _currentHierarchy > 0) {
                                _masterCode += "MVCD";
                            }
                            _cNum = int.Parse(_partsdata._connectors[j].name.Substring(1));
                            _pName = _partsDataChild.name;
                            _masterCode += codeGenerateSupporterWep(_currentHierarchy, _pName, _cNum, _partsDataChild.transform.localRotation.eulerAngles.z, _partsDataChild.gameObject);
                            _currentHierarchy++;
                            _processTarget[_currentHierarchy] = _partsdata._connectors[j].GetChild(k).gameObject;
                            _partsDataChild._cgChk = true;
                            _nextFound = true;
                            break;
                        }
                    }
                    yield return null;
                }
            }
            // The walk ends when the root has no uncoded children left.
            if (_currentHierarchy == 0 && _chkChkNum == 0) {
                break;
            }
            if (_chkChkNum == 0) {
                _currentHierarchy--;
                _masterCode += "MVPR";
                if (_chkChildNum == 0) _mvprDeleter = true;
            } else if (_chkChildNum == 0) {
                _currentHierarchy--;
            }
            yield return null;
        }
        // A single EDAL closes the weapon code, so a weapon with nothing attached encodes as just
        // EDAL.
        _masterCode += "EDAL";
        _currentHierarchy = 0;
        //process pose code
        //finishing...
        yield return null;
        if (buildMode) {
            _buildWepEdit._partsCode = _masterCode;
        } else {
            // Place 4 stores the code as the left weapon and any other place as the right, in the
            // main or sub set.
            if (commonVariables._currentPlace == 4) {
                if (commonVariables._asmCurrentBuildingIsMain) {
                    playerParameter._wepLCodeMain = _masterCode;
                } else {
                    playerParameter._wepLCodeSub = _masterCode;
                }
                _buildWepL._partsCode = _masterCode;
            } else {
                if (commonVariables._asmCurrentBuildingIsMain) {
                    playerParameter._wepRCodeMain = _masterCode;
                } else {
                    playerParameter._wepRCodeSub = _masterCode;
                }
                _buildWepR._partsCode = _masterCode;
            }
            _buildWepL._rebuildSw = true;
            _buildWepR._rebuildSw = true;
            _buildMachine._rebuildSw = true;
            commonVariables._currentPlace = 2;
        }
        // Set only after the code is stored, so saveAndLoadWep can safely read
        // _buildWepEdit._partsCode once it sees true.
        _wepCodeGenerationIsFinished = true;
        commonVariables._fleezeControl--;
        QualitySettings.vSyncCount = 1;
    }

    /// <summary>
    /// Weapon version of the token builder: the same angle, name and connector layout, but joint
    /// letters do not record a side and boost or assist parts get no extra fields.
    /// </summary>
    private string codeGenerateSupporterWep(int _hierarchy, string _name, int _connectorNumber, float _agl, GameObject _tObject) {
        string _ID = _name.Substring(0, 1);
        string _agls = "";
        string _cCode001;
        string _cCode002;
        string _cCode = "";

        //角度は最大3桁
        int roundAgl = Mathf.RoundToInt(_agl);
        _agls = roundAgl.ToString();
        if (_agls.Length == 1) {
            _agls = "00" + _agls;
        } else if (_agls.Length == 2) {
            _agls = "0" + _agls;
        }

        //parts code generate -nokeyslot/slot-
        _cCode001 = _agls;
        _cCode002 = _name.Substring(1, 2);
        //reformat key slot -main
        if (_name.Length > 3) {
            _cCode002 = _cCode002 + _name.Substring(4);
        } else {
            _cCode002 = _cCode002 + "00";
        }

        //set parts
        _cCode = _ID + _cCode001 + _cCode002;
        if (_name.Substring(0, 1) == "M") {
            partsAnimControl _pAC = _tObject.GetComponent<partsAnimControl>();
            string _offset = Mathf.RoundToInt(_pAC._startVal).ToString();
            int c1 = 0; while (3 > _offset.Length) {
                _offset = "0" + _offset;
                c1++;
            }
            string _condition = Mathf.RoundToInt(_pAC._actVal).ToString();
            int c2 = 0; while (3 > _condition.Length) {
                _condition = "0" + _condition;
                c2++;
            }
            string _cType = "N";
            if (_pAC.actReload) {
                _cType = "R";
            } else if (_pAC.actAlways) {
                _cType = "A";
            } else if (_pAC.actBst) {
                _cType = "B";
            } else if (_pAC.actFire) {
                _cType = "F";
            } else if (_pAC.actKamae) {
                _cType = "K";
            } else if (_pAC.actOr) {
                _cType = "O";
            } else if (_pAC.actBrk) {
                _cType = "E";
            }
            string _animSpd = Mathf.RoundToInt(_pAC._animationSpd).ToString();
            if (_animSpd.Substring(0, 1) == "-") {
                if (_animSpd == "-1") {
                    _animSpd = "a";
                }
                if (_animSpd == "-2") {
                    _animSpd = "b";
                }
                if (_animSpd == "-3") {
                    _animSpd = "c";
                }
                if (_animSpd == "-4") {
                    _animSpd = "d";
                }
                if (_animSpd == "-5") {
                    _animSpd = "e";
                }
                if (_animSpd == "-6") {
                    _animSpd = "f";
                }
                if (_animSpd == "-7") {
                    _animSpd = "g";
                }
                if (_animSpd == "-8") {
                    _animSpd = "h";
                }
                if (_animSpd == "-9") {
                    _animSpd = "i";
                }
            }
            _cCode = _cCode + _offset + _cType + _animSpd + _condition;
        }

        //add connector num
        if (_connectorNumber > 0) {
            _cCode = "C" + _connectorNumber + "LD" + _cCode;
        }
        return _cCode;
    }

    /// <summary>
    /// Clears the design for the current mode: machine at place 3, weapon otherwise.
    /// </summary>
    public void designInitializeSwitch() {
        if (commonVariables._currentPlace == 3) {
            machineDesignInitialize();
        } else {
            weaponDesignInitialize();
        }
    }

    /// <summary>
    /// Replaces the machine with a code made only of EDAL markers, one per root connector, so the
    /// rebuilt machine has no attached parts. The part and assist counters and the key-slot counts
    /// are reset.
    /// </summary>
    public void machineDesignInitialize() {
        _buildMachine._partsCode = "EDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDAL";
        _buildMachine._rebuildSw = true;
        commonVariables._partsCollisionError = 0;
        _moduleNum = 0;
        _assistNum = 0;
        _astUsingKeySlot = new int[3];
    }

    public void weaponDesignInitialize() {
        // A lone EDAL is an empty weapon code; the emitter and module counters are reset to 0.
        _buildWepEdit._partsCode = "EDAL";
        _buildWepEdit._rebuildSw = true;
        _emitterNum = 0;
        _moduleNum = 0;
        commonVariables._partsCollisionError = 0;
    }

    //プリセットロードを設計画面で行うスイッチャ兼ローダ
    public void designPresetSwitch() {
        if (_selectPartsObj != null) {
            commonVariables._currentSelectPartsName = string.Empty;
            commonVariables._markerReady = false;
            commonVariables._partsCollisionEnable = true;
            Destroy(_selectPartsObj);
            SoundManager.Instance.PlaySE(SE.CANCEL);
        }
        if (commonVariables._currentPlace == 3) {
            machineDesignPresetLoad();
        } else {
            weaponDesignPresetLoad();
        }
    }

    //プリセットロードを設計画面で行うスイッチャ
    public void machineDesignPresetLoad() {
        string _h = _presetLoadName.Substring(0, 1);
        int _f = int.Parse(_presetLoadName.Substring(1));
        //0:normal
        if (_h == "0") {
            _buildMachine._partsCode = presets.presetN[_f - 1, 4];
            if (commonVariables._asmCurrentBuildingIsMain) {
                playerParameter._machineNameMain = presets.presetN[_f - 1, 0];
                _buildData._colorCode = presets.presetN[_f - 1, 5];
                playerParameter._colorMain = _buildData._colorCode;
            } else {
                playerParameter._machineNameSub = presets.presetN[_f - 1, 0];
                _buildData._colorCode = presets.presetN[_f - 1, 5];
                playerParameter._colorSub = _buildData._colorCode;
            }
        }
        //1:sword
        if (_h == "1") {
            _buildMachine._partsCode = presets.presetS[_f - 1, 4];
            if (commonVariables._asmCurrentBuildingIsMain) {
                playerParameter._machineNameMain = presets.presetS[_f - 1, 0];
                _buildData._colorCode = presets.presetS[_f - 1, 5];
                playerParameter._colorMain = _buildData._colorCode;
            } else {
                playerParameter._machineNameSub = presets.presetS[_f - 1, 0];
                _buildData._colorCode = presets.presetS[_f - 1, 5];
                playerParameter._colorSub = _buildData._colorCode;
            }
        }
        //2:sniper
        if (_h == "2") {
            _buildMachine._partsCode = presets.presetB[_f - 1, 4];
            if (commonVariables._asmCurrentBuildingIsMain) {
                playerParameter._machineNameMain = presets.presetB[_f - 1, 0];
                _buildData._colorCode = presets.presetB[_f - 1, 5];
                playerParameter._colorMain = _buildData._colorCode;
            } else {
                playerParameter._machineNameSub = presets.presetB[_f - 1, 0];
                _buildData._colorCode = presets.presetB[_f - 1, 5];
                playerParameter._colorSub = _buildData._colorCode;
            }
        }
        //3:tank
        if (_h == "3") {
            _buildMachine._partsCode = presets.presetT[_f - 1, 4];
            if (commonVariables._asmCurrentBuildingIsMain) {
                playerParameter._machineNameMain = presets.presetT[_f - 1, 0];
                _buildData._colorCode = presets.presetT[_f - 1, 5];
                playerParameter._colorMain = _buildData._colorCode;
            } else {
                playerParameter._machineNameSub = presets.presetT[_f - 1, 0];
                _buildData._colorCode = presets.presetT[_f - 1, 5];
                playerParameter._colorSub = _buildData._colorCode;
            }
        }
        // Runs even when the table digit matches none of the tables, in which case the current
        // code is simply rebuilt.
        StartCoroutine("presetRebuild");
    }

    /// <summary>
    /// Freezes input, rebuilds and refreshes the name, waits 0.5 s, keeps always-repaint on until
    /// the machine builder reports complete plus 1.5 s, then lowers the freeze counter.
    /// </summary>
    private IEnumerator presetRebuild() {
        commonVariables._fleezeControl++;
        _buildMachine._rebuildSw = true;
        _buildUI.refreshMachineName();
        yield return null;

        //ロード挟む
        yield return new WaitForSeconds(0.5f);
        commonVariables._alwaysRepaintMode = true;
        while (!_buildMachine._isComplete) {
            yield return null;
        }
        yield return new WaitForSeconds(1.5f);
        commonVariables._alwaysRepaintMode = false;
        commonVariables._fleezeControl--;
    }

    /// <summary>
    /// Sets the layer on the object and on every descendant, depth-first.
    /// </summary>
    public static void SetLayerRecursively(GameObject self, int layer) {
        self.layer = layer;
        foreach (Transform n in self.transform) {
            SetLayerRecursively(n.gameObject, layer);
        }
    }

    //プリセットロードを設計画面で行うスイッチャ
    public void weaponDesignPresetLoad() {
        // The whole preset name is a 1-based row of presetW, and column 1 holds the weapon code.
        int _f = int.Parse(_presetLoadName);
        _buildWepEdit._partsCode = presets.presetW[_f - 1, 1];
        // Set to 1 before the rebuild, the same start value that Start uses.
        _emitterNum = 1;
        StartCoroutine("presetRebuildWep");
    }

    /// <summary>
    /// Same waiting pattern as presetRebuild for the edited weapon, with 0.5 s at the end and no
    /// always-repaint mode.
    /// </summary>
    private IEnumerator presetRebuildWep() {
        commonVariables._fleezeControl++;
        _buildWepEdit._rebuildSw = true;
        yield return null;

        //ロード挟む
        yield return new WaitForSeconds(0.5f);
        while (!_buildWepEdit._isComplete) {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        commonVariables._fleezeControl--;
    }

    private IEnumerator dbgLoadPreset() {
        // The first character picks presetS, presetB or presetT for 1, 2 or 3, and any other
        // character falls back to presetN. The rest is a 1-based row, turned into an index here.
        string _h = _dbgPresetCode.Substring(0, 1);
        int _f = int.Parse(_dbgPresetCode.Substring(1)) - 1;
        string[,] _targetDetaArray = presets.presetN;
        if (_h == "1") {
            _targetDetaArray = presets.presetS;
        } else if (_h == "2") {
            _targetDetaArray = presets.presetB;
        } else if (_h == "3") {
            _targetDetaArray = presets.presetT;
        }
        playerParameter._machineNameMain = _targetDetaArray[_f, 0];
        _buildMachine._partsCode = _targetDetaArray[_f, 4];
        // Unlike the in-editor preset loader, this also loads the left and right weapon codes from
        // columns 2 and 3, always into the main machine.
        _buildWepL._partsCode = _targetDetaArray[_f, 2];
        _buildWepR._partsCode = _targetDetaArray[_f, 3];
        _buildData._colorCode = _targetDetaArray[_f, 5];
        playerParameter._colorMain = _buildData._colorCode;
        _buildMachine._rebuildSw = true;
        _buildWepL._rebuildSw = true;
        _buildWepR._rebuildSw = true;
        _buildUI.refreshMachineName();
        commonVariables._alwaysRepaintMode = true;
        // Waits at least 1.5 s and then until all three builders are complete before turning
        // always-repaint off.
        yield return new WaitForSeconds(1.5f);
        while (!_buildMachine._isComplete
            || !_buildWepL._isComplete
            || !_buildWepR._isComplete) {
            yield return null;
        }
        yield return new WaitForSeconds(1.5f);
        commonVariables._alwaysRepaintMode = false;
    }


    //==============================
    //  機体部品configure関連
    //==============================
    private void openMjointConfig() {
        // Places the window at the part's screen position, turned into centre-origin UI
        // coordinates and moved 50 right, then shows the joint's current speed, start and active
        // values.
        Vector3 _t = Camera.main.WorldToScreenPoint(_targetParts.transform.position);
        _t = new Vector3(_t.x - Screen.width / 2 + 50f, _t.y - Screen.height / 2, 0f);
        _partsConfigWindow.transform.localPosition = _t;
        _targetPac = _targetParts.GetComponent<partsAnimControl>();
        _pcSpd.text = _targetPac._animationSpd.ToString();
        _pcStartVal.text = _targetPac._startVal.ToString();
        _pcEndVal.text = _targetPac._actVal.ToString();
        //語学
        if (config._language == 0) {
            _conditionTexts = _conditionJp;
        } else if (config._language == 1) {
            _conditionTexts = _conditionEn;
        }else if(config._language == 2) {
            _conditionTexts = _conditionCt;
        } else if (config._language == 3) {
            _conditionTexts = _conditionCs;
        } else if (config._language == 4) {
            _conditionTexts = _conditionKr;
        }
        // Machine mode maps the part's flags to condition numbers 0 to 10 (see pcColumn01Left).
        // For reload, attack and ready the number comes from isLeft or isRight; if neither is set,
        // the label and number keep their old values.
        if (commonVariables._currentPlace == 3) {
            //モードが武器じゃなかったら
            if (_targetPac.actBst) {
                _pcCondition.text = _conditionTexts[1];
                _pcCurrentConditionNum = 1;
            }else if (_targetPac.actReload) {
                if (_targetPac.isLeft) {
                    _pcCondition.text = _conditionTexts[8];
                    _pcCurrentConditionNum = 5;
                }
                if (_targetPac.isRight) {
                    _pcCondition.text = _conditionTexts[9];
                    _pcCurrentConditionNum = 6;
                }
            } else if (_targetPac.actAlways) {
                _pcCondition.text = _conditionTexts[3];
                _pcCurrentConditionNum = 2;
            } else if (_targetPac.actFire) {
                if (_targetPac.isLeft) {
                    _pcCondition.text = _conditionTexts[10];
                    _pcCurrentConditionNum = 7;
                }
                if (_targetPac.isRight) {
                    _pcCondition.text = _conditionTexts[11];
                    _pcCurrentConditionNum = 8;
                }
            } else if (_targetPac.actKamae) {
                if (_targetPac.isLeft) {
                    _pcCondition.text = _conditionTexts[12];
                    _pcCurrentConditionNum = 9;
                }
                if (_targetPac.isRight) {
                    _pcCondition.text = _conditionTexts[13];
                    _pcCurrentConditionNum = 10;
                }
            } else if (_targetPac.actOr) {
                _pcCondition.text = _conditionTexts[6];
                _pcCurrentConditionNum = 3;
            } else if (_targetPac.actBrk) {
                _pcCondition.text = _conditionTexts[7];
                _pcCurrentConditionNum = 4;
            } else {
                _pcCondition.text = _conditionTexts[0];
                _pcCurrentConditionNum = 0;
            }
        } else {
            // Weapon mode ignores the side flags and maps the flags straight to numbers 0 to 7,
            // which match the label indices.
            if (_targetPac.actBst) {
                _pcCondition.text = _conditionTexts[1];
                _pcCurrentConditionNum = 1;
            } else if (_targetPac.actReload) {
                _pcCondition.text = _conditionTexts[2];
                _pcCurrentConditionNum = 2;
            } else if (_targetPac.actAlways) {
                _pcCondition.text = _conditionTexts[3];
                _pcCurrentConditionNum = 3;
            } else if (_targetPac.actFire) {
                _pcCondition.text = _conditionTexts[4];
                _pcCurrentConditionNum = 4;
            } else if (_targetPac.actKamae) {
                _pcCondition.text = _conditionTexts[5];
                _pcCurrentConditionNum = 5;
            } else if (_targetPac.actOr) {
                _pcCondition.text = _conditionTexts[6];
                _pcCurrentConditionNum = 6;
            } else if (_targetPac.actBrk) {
                _pcCondition.text = _conditionTexts[7];
                _pcCurrentConditionNum = 7;
            } else {
                _pcCondition.text = _conditionTexts[0];
                _pcCurrentConditionNum = 0;
            }
        }

        //hideABendValControllerM01M10
        _pcStartAndEndObj[0].SetActive(true);
        _pcStartAndEndObj[1].SetActive(true);
        if (commonVariables._currentPlace == 3) {
            if (_targetPac.name.Substring(0, 6) == "M10_02") {
                _pcStartAndEndObj[0].SetActive(false);
                _pcStartAndEndObj[1].SetActive(false);
            }
        } else {
            if (_targetPac.name.Substring(0, 6) == "M01_02") {
                _pcStartAndEndObj[0].SetActive(false);
                _pcStartAndEndObj[1].SetActive(false);
            }
        }

        // Only one config window is open at a time.
        _partsConfigWindow2.SetActive(false);
        _partsConfigWindowAst.SetActive(false);
        _partsConfigWindow.SetActive(true);
    }
    /// <summary>
    /// Steps the condition back by one, stopping at 0. Every step clears all flags first, so
    /// exactly one condition and at most one side flag are set afterwards.
    /// </summary>
    public void pcColumn01Left() {
        if (commonVariables._currentPlace == 3) {
            //引く
            if (_pcCurrentConditionNum > 0) _pcCurrentConditionNum--;

            // Machine order: 0 none, 1 boost, 2 always, 3 override, 4 brake, 5 and 6 left or right
            // reload, 7 and 8 left or right attack, 9 and 10 left or right ready. Each label uses
            // the index mapping noted at _conditionJp.
            if (_pcCurrentConditionNum == 0) {
                resetPartsAnimCondition();
                _pcCondition.text = _conditionTexts[0];
            } else if (_pcCurrentConditionNum == 1) {
                resetPartsAnimCondition();
                _targetPac.actBst = true;
                _pcCondition.text = _conditionTexts[1];
            } else if (_pcCurrentConditionNum == 2) {
                resetPartsAnimCondition();
                _targetPac.actAlways = true;
                _pcCondition.text = _conditionTexts[3];
            } else if (_pcCurrentConditionNum == 3) {
                resetPartsAnimCondition();
                _targetPac.actOr = true;
                _pcCondition.text = _conditionTexts[6];
            } else if (_pcCurrentConditionNum == 4) {
                resetPartsAnimCondition();
                _targetPac.actBrk = true;
                _pcCondition.text = _conditionTexts[7];
            } else if (_pcCurrentConditionNum == 5) {
                resetPartsAnimCondition();
                _targetPac.actReload = true;
                _targetPac.isLeft = true;
                _pcCondition.text = _conditionTexts[8];
            } else if (_pcCurrentConditionNum == 6) {
                resetPartsAnimCondition();
                _targetPac.actReload = true;
                _targetPac.isRight = true;
                _pcCondition.text = _conditionTexts[9];
            } else if (_pcCurrentConditionNum == 7) {
                resetPartsAnimCondition();
                _targetPac.actFire = true;
                _targetPac.isLeft = true;
                _pcCondition.text = _conditionTexts[10];
            } else if (_pcCurrentConditionNum == 8) {
                resetPartsAnimCondition();
                _targetPac.actFire = true;
                _targetPac.isRight = true;
                _pcCondition.text = _conditionTexts[11];
            } else if (_pcCurrentConditionNum == 9) {
                resetPartsAnimCondition();
                _targetPac.actKamae = true;
                _targetPac.isLeft = true;
                _pcCondition.text = _conditionTexts[12];
            } else if (_pcCurrentConditionNum == 10) {
                resetPartsAnimCondition();
                _targetPac.actKamae = true;
                _targetPac.isRight = true;
                _pcCondition.text = _conditionTexts[13];
            }
        } else {
            //引く
            if (_pcCurrentConditionNum > 0) _pcCurrentConditionNum--;

            if (_pcCurrentConditionNum == 0) {
                resetPartsAnimCondition();
                _pcCondition.text = _conditionTexts[0];
            } else if (_pcCurrentConditionNum == 1) {
                resetPartsAnimCondition();
                _targetPac.actBst = true;
                _pcCondition.text = _conditionTexts[1];
            } else if (_pcCurrentConditionNum == 2) {
                resetPartsAnimCondition();
                _targetPac.isLeft = true;
                _targetPac.actReload = true;
                _pcCondition.text = _conditionTexts[2];
            } else if (_pcCurrentConditionNum == 3) {
                resetPartsAnimCondition();
                _targetPac.actAlways = true;
                _pcCondition.text = _conditionTexts[3];
            } else if (_pcCurrentConditionNum == 4) {
                resetPartsAnimCondition();
                _targetPac.isLeft = true;
                _targetPac.actFire = true;
                _pcCondition.text = _conditionTexts[4];
            } else if (_pcCurrentConditionNum == 5) {
                resetPartsAnimCondition();
                _targetPac.isLeft = true;
                _targetPac.actKamae = true;
                _pcCondition.text = _conditionTexts[5];
            } else if (_pcCurrentConditionNum == 6) {
                resetPartsAnimCondition();
                _targetPac.actOr = true;
                _pcCondition.text = _conditionTexts[6];
            } else if (_pcCurrentConditionNum == 7) {
                resetPartsAnimCondition();
                _targetPac.actBrk = true;
                _pcCondition.text = _conditionTexts[7];
            }
        }
    }
    /// <summary>
    /// Steps the condition forward, stopping at 10 in machine mode and 7 in weapon mode; the flag
    /// changes are the same as in pcColumn01Left.
    /// </summary>
    public void pcColumn01Right() {
        if (commonVariables._currentPlace == 3) {
            //足す
            if (_pcCurrentConditionNum < 10) _pcCurrentConditionNum++;

            if (_pcCurrentConditionNum == 0) {
                resetPartsAnimCondition();
                _pcCondition.text = _conditionTexts[0];
            } else if (_pcCurrentConditionNum == 1) {
                resetPartsAnimCondition();
                _targetPac.actBst = true;
                _pcCondition.text = _conditionTexts[1];
            } else if (_pcCurrentConditionNum == 2) {
                resetPartsAnimCondition();
                _targetPac.actAlways = true;
                _pcCondition.text = _conditionTexts[3];
            } else if (_pcCurrentConditionNum == 3) {
                resetPartsAnimCondition();
                _targetPac.actOr = true;
                _pcCondition.text = _conditionTexts[6];
            } else if (_pcCurrentConditionNum == 4) {
                resetPartsAnimCondition();
                _targetPac.actBrk = true;
                _pcCondition.text = _conditionTexts[7];
            } else if (_pcCurrentConditionNum == 5) {
                resetPartsAnimCondition();
                _targetPac.actReload = true;
                _targetPac.isLeft = true;
                _pcCondition.text = _conditionTexts[8];
            } else if (_pcCurrentConditionNum == 6) {
                resetPartsAnimCondition();
                _targetPac.actReload = true;
                _targetPac.isRight = true;
                _pcCondition.text = _conditionTexts[9];
            } else if (_pcCurrentConditionNum == 7) {
                resetPartsAnimCondition();
                _targetPac.actFire = true;
                _targetPac.isLeft = true;
                _pcCondition.text = _conditionTexts[10];
            } else if (_pcCurrentConditionNum == 8) {
                resetPartsAnimCondition();
                _targetPac.actFire = true;
                _targetPac.isRight = true;
                _pcCondition.text = _conditionTexts[11];
            } else if (_pcCurrentConditionNum == 9) {
                resetPartsAnimCondition();
                _targetPac.actKamae = true;
                _targetPac.isLeft = true;
                _pcCondition.text = _conditionTexts[12];
            } else if (_pcCurrentConditionNum == 10) {
                resetPartsAnimCondition();
                _targetPac.actKamae = true;
                _targetPac.isRight = true;
                _pcCondition.text = _conditionTexts[13];
            }
        } else {
            //足す
            if (_pcCurrentConditionNum < 7) _pcCurrentConditionNum++;

            if (_pcCurrentConditionNum == 0) {
                resetPartsAnimCondition();
                _pcCondition.text = _conditionTexts[0];
            } else if (_pcCurrentConditionNum == 1) {
                resetPartsAnimCondition();
                _targetPac.actBst = true;
                _pcCondition.text = _conditionTexts[1];
            } else if (_pcCurrentConditionNum == 2) {
                resetPartsAnimCondition();
                _targetPac.isLeft = true;
                _targetPac.actReload = true;
                _pcCondition.text = _conditionTexts[2];
            } else if (_pcCurrentConditionNum == 3) {
                resetPartsAnimCondition();
                _targetPac.actAlways = true;
                _pcCondition.text = _conditionTexts[3];
            } else if (_pcCurrentConditionNum == 4) {
                resetPartsAnimCondition();
                _targetPac.isLeft = true;
                _targetPac.actFire = true;
                _pcCondition.text = _conditionTexts[4];
            } else if (_pcCurrentConditionNum == 5) {
                resetPartsAnimCondition();
                _targetPac.isLeft = true;
                _targetPac.actKamae = true;
                _pcCondition.text = _conditionTexts[5];
            } else if (_pcCurrentConditionNum == 6) {
                resetPartsAnimCondition();
                _targetPac.actOr = true;
                _pcCondition.text = _conditionTexts[6];
            } else if (_pcCurrentConditionNum == 7) {
                resetPartsAnimCondition();
                _targetPac.actBrk = true;
                _pcCondition.text = _conditionTexts[7];
            }
        }
    }
    /// <summary>
    /// Clears every side and condition flag so the caller can set exactly one condition.
    /// </summary>
    private void resetPartsAnimCondition() {
        _targetPac.isLeft = false;
        _targetPac.isRight = false;
        _targetPac.actOr = false;
        _targetPac.actKamae = false;
        _targetPac.actFire = false;
        _targetPac.actAlways = false;
        _targetPac.actReload = false;
        _targetPac.actBst = false;
        _targetPac.actBrk = false;
    }
    /// <summary>
    /// Lowers the start value by 5 with Left Control, 30 with Left Shift, else 10; Control wins
    /// when both are held. It is then clamped and shown on the part.
    /// </summary>
    public void pcColumn02Left() {
        if (Input.GetKey(KeyCode.LeftControl)) {
            _targetPac._startVal -= 5;
        } else if (Input.GetKey(KeyCode.LeftShift)) {
            _targetPac._startVal -= 30;
        } else {
            _targetPac._startVal -= 10;
        }
        pcColumn02Process();
        _pcStartVal.text = _targetPac._startVal.ToString();
    }
    public void pcColumn02Right() {
        if (Input.GetKey(KeyCode.LeftControl)) {
            _targetPac._startVal += 5;
        } else if (Input.GetKey(KeyCode.LeftShift)) {
            _targetPac._startVal += 30;
        } else {
            _targetPac._startVal += 10;
        }
        pcColumn02Process();
        _pcStartVal.text = _targetPac._startVal.ToString();
    }
    /// <summary>
    /// Clamps the start value to the part's range and plays the angle animation at start/limit. M10
    /// at 90 plays at 0.25 of 360. Part names matching none of these prefixes are neither clamped
    /// nor previewed.
    /// </summary>
    private void pcColumn02Process() {
        if (commonVariables._currentPlace == 3) {
            // M04_03 is checked before the M04 prefix so it gets the 40 limit instead of 90.
            if (_targetPac.name.Substring(0, 6) == "M04_03") {
                if (_targetPac._startVal > 40) {
                    _targetPac._startVal = 40;
                } else if (_targetPac._startVal < 0) {
                    _targetPac._startVal = 0;
                }
                _targetPac._animator.Play("angle", 0, _targetPac._startVal/ 40f);
            } else if (_targetPac.name.Substring(0, 3) == "M04" || _targetPac.name.Substring(0, 3) == "M02") {
                if (_targetPac._startVal > 90) {
                    _targetPac._startVal = 90;
                } else if (_targetPac._startVal < 0) {
                    _targetPac._startVal = 0;
                }
                _targetPac._animator.Play("angle", 0, _targetPac._startVal / 90f);
            } else if (_targetPac.name.Substring(0, 3) == "M10") {
                if (_targetPac._startVal > 360) {
                    _targetPac._startVal = 360;
                } else if (_targetPac._startVal < 0) {
                    _targetPac._startVal = 0;
                }
                _targetPac._animator.Play("angle", 0, _targetPac._startVal / 360f);
            } else if (_targetPac.name.Substring(0, 3) == "M11") {
                if (_targetPac._startVal > 100) {
                    _targetPac._startVal = 100;
                } else if (_targetPac._startVal < 0) {
                    _targetPac._startVal = 0;
                }
                _targetPac._animator.Play("angle", 0, _targetPac._startVal / 100f);
            } else if (_targetPac.name.Substring(0, 3) == "M16") {
                if (_targetPac._startVal > 150) {
                    _targetPac._startVal = 150;
                } else if (_targetPac._startVal < 0) {
                    _targetPac._startVal = 0;
                }
                _targetPac._animator.Play("angle", 0, _targetPac._startVal / 150f);
            }
        } else if (commonVariables._currentPlace >= 4) {
            // Weapon mode uses other limits. M03_02 is checked before M03 for the same reason.
            if (_targetPac.name.Substring(0, 6) == "M03_02") {
                if (_targetPac._startVal > 40) {
                    _targetPac._startVal = 40;
                } else if (_targetPac._startVal < 0) {
                    _targetPac._startVal = 0;
                }
                _targetPac._animator.Play("angle", 0, _targetPac._startVal / 40f);
            } else if (_targetPac.name.Substring(0, 3) == "M03") {
                if (_targetPac._startVal > 90) {
                    _targetPac._startVal = 90;
                } else if (_targetPac._startVal < 0) {
                    _targetPac._startVal = 0;
                }
                _targetPac._animator.Play("angle", 0, _targetPac._startVal / 90f);
            } else if (_targetPac.name.Substring(0, 3) == "M01") {
                if (_targetPac._startVal > 360) {
                    _targetPac._startVal = 360;
                } else if (_targetPac._startVal < 0) {
                    _targetPac._startVal = 0;
                }
                _targetPac._animator.Play("angle", 0, _targetPac._startVal / 360f);
            } else if (_targetPac.name.Substring(0, 3) == "M10") {
                if (_targetPac._startVal > 100) {
                    _targetPac._startVal = 100;
                } else if (_targetPac._startVal < 0) {
                    _targetPac._startVal = 0;
                }
                _targetPac._animator.Play("angle", 0, _targetPac._startVal / 100f);
            } else if (_targetPac.name.Substring(0, 3) == "M02") {
                if (_targetPac._startVal > 60) {
                    _targetPac._startVal = 60;
                } else if (_targetPac._startVal < 0) {
                    _targetPac._startVal = 0;
                }
                _targetPac._animator.Play("angle", 0, _targetPac._startVal / 60f);
            }
        }
    }
    /// <summary>
    /// Steps the active value the same way as the start value, then clamps it; no animation preview
    /// is played.
    /// </summary>
    public void pcColumn03Left() {
        if (Input.GetKey(KeyCode.LeftControl)) {
            _targetPac._actVal -= 5;
        } else if (Input.GetKey(KeyCode.LeftShift)) {
            _targetPac._actVal -= 30;
        } else {
            _targetPac._actVal -= 10;
        }
        pcColumn03limitter();
        _pcEndVal.text = _targetPac._actVal.ToString();
    }
    public void pcColumn03Right() {
        if (Input.GetKey(KeyCode.LeftControl)) {
            _targetPac._actVal += 5;
        } else if (Input.GetKey(KeyCode.LeftShift)) {
            _targetPac._actVal += 30;
        } else {
            _targetPac._actVal += 10;
        }
        pcColumn03limitter();
        _pcEndVal.text = _targetPac._actVal.ToString();
    }
    /// <summary>
    /// Uses the same ranges per name prefix as pcColumn02Process, without playing the animator.
    /// </summary>
    private void pcColumn03limitter() {
        if (commonVariables._currentPlace == 3) {
            if (_targetPac.name.Substring(0, 6) == "M04_03") {
                if (_targetPac._actVal > 40) {
                    _targetPac._actVal = 40;
                } else if (_targetPac._actVal < 0) {
                    _targetPac._actVal = 0;
                }
            } else if (_targetPac.name.Substring(0, 3) == "M04" || _targetPac.name.Substring(0, 3) == "M02") {
                if (_targetPac._actVal > 90) {
                    _targetPac._actVal = 90;
                } else if (_targetPac._actVal < 0) {
                    _targetPac._actVal = 0;
                }
            } else if (_targetPac.name.Substring(0, 3) == "M10") {
                if (_targetPac._actVal > 360) {
                    _targetPac._actVal = 360;
                } else if (_targetPac._actVal < 0) {
                    _targetPac._actVal = 0;
                }
            } else if (_targetPac.name.Substring(0, 3) == "M11") {
                if (_targetPac._actVal > 100) {
                    _targetPac._actVal = 100;
                } else if (_targetPac._actVal < 0) {
                    _targetPac._actVal = 0;
                }
            } else if (_targetPac.name.Substring(0, 3) == "M16") {
                if (_targetPac._actVal > 150) {
                    _targetPac._actVal = 150;
                } else if (_targetPac._actVal < 0) {
                    _targetPac._actVal = 0;
                }
            }
        } else if (commonVariables._currentPlace >= 4) {
            if (_targetPac.name.Substring(0, 6) == "M03_02") {
                if (_targetPac._actVal > 40) {
                    _targetPac._actVal = 40;
                } else if (_targetPac._actVal < 0) {
                    _targetPac._actVal = 0;
                }
            } else if (_targetPac.name.Substring(0, 3) == "M03") {
                if (_targetPac._actVal > 90) {
                    _targetPac._actVal = 90;
                } else if (_targetPac._actVal < 0) {
                    _targetPac._actVal = 0;
                }
            } else if (_targetPac.name.Substring(0, 3) == "M01") {
                if (_targetPac._actVal > 360) {
                    _targetPac._actVal = 360;
                } else if (_targetPac._actVal < 0) {
                    _targetPac._actVal = 0;
                }
            } else if (_targetPac.name.Substring(0, 3) == "M10") {
                if (_targetPac._actVal > 100) {
                    _targetPac._actVal = 100;
                } else if (_targetPac._actVal < 0) {
                    _targetPac._actVal = 0;
                }
            } else if (_targetPac.name.Substring(0, 3) == "M02") {
                if (_targetPac._actVal > 60) {
                    _targetPac._actVal = 60;
                } else if (_targetPac._actVal < 0) {
                    _targetPac._actVal = 0;
                }
            }
        }
    }
    /// <summary>
    /// Lowers the speed by 1 while it is above the limit. The limit is 1, or -9 for M10_02 in
    /// machine mode and M01_02 in weapon mode, which allows the negative speeds the code writes as
    /// a to i.
    /// </summary>
    public void pcColumn04Left() {
        float _limit = 1f;
        if (commonVariables._currentPlace == 3) {
            if (_targetPac.name.Substring(0, 6) == "M10_02") {
                _limit = -9;
            }
        } else {
            if (_targetPac.name.Substring(0, 6) == "M01_02") {
                _limit = -9;
            }
        }
        if (_targetPac._animationSpd > _limit) {
            _targetPac._animationSpd -= 1;
        }
        _pcSpd.text = _targetPac._animationSpd.ToString();
    }
    /// <summary>
    /// Raises the speed by 1 up to 9, so it always fits in one character of the code.
    /// </summary>
    public void pcColumn04Right() {
        if (_targetPac._animationSpd < 9) {
            _targetPac._animationSpd += 1;
        }
        _pcSpd.text = _targetPac._animationSpd.ToString();
    }

    //=================================
    //  推進部品configure関連
    //=================================
    private void openBoostConfig() {
        // Positions the window like the joint window. A boost part with no trail returns before
        // the label is set or the window is shown.
        Vector3 _t = Camera.main.WorldToScreenPoint(_targetParts.transform.position);
        _t = new Vector3(_t.x - Screen.width / 2 + 50f, _t.y - Screen.height / 2, 0f);
        _partsConfigWindow2.transform.localPosition = _t;
        _pc2pd = _targetParts.GetComponent<partsData>();
        if(_pc2pd._trail == null) {
            return;
        }
        // Label shows whether the trail is active in the hierarchy; language 4 reuses the English
        // labels.
        if (config._language == 0) {
            if (_pc2pd._trail.activeInHierarchy) _pc2TrailVal.text = "あり";
            else _pc2TrailVal.text = "なし";
        } else if (config._language == 1) {
            if (_pc2pd._trail.activeInHierarchy) _pc2TrailVal.text = "Enabled";
            else _pc2TrailVal.text = "Disabled";
        } else if (config._language == 2) {
            if (_pc2pd._trail.activeInHierarchy) _pc2TrailVal.text = "啟用";
            else _pc2TrailVal.text = "無";
        }else if (config._language == 3) {
            if (_pc2pd._trail.activeInHierarchy) _pc2TrailVal.text = "启用";
            else _pc2TrailVal.text = "无";
        }else if (config._language == 4) {
            if (_pc2pd._trail.activeInHierarchy) _pc2TrailVal.text = "Enabled";
            else _pc2TrailVal.text = "Disabled";
        }
        _partsConfigWindow.SetActive(false);
        _partsConfigWindowAst.SetActive(false);
        _partsConfigWindow2.SetActive(true);
    }
    /// <summary>
    /// Turns the trail off and relabels it from activeInHierarchy, so the label shows the real
    /// state.
    /// </summary>
    public void pc2bstLeft() {
        _pc2pd._trail.SetActive(false);
        if (config._language == 0) {
            if (_pc2pd._trail.activeInHierarchy) _pc2TrailVal.text = "あり";
            else _pc2TrailVal.text = "なし";
        } else if (config._language == 1) {
            if (_pc2pd._trail.activeInHierarchy) _pc2TrailVal.text = "Enabled";
            else _pc2TrailVal.text = "Disabled";
        } else if (config._language == 2) {
            if (_pc2pd._trail.activeInHierarchy) _pc2TrailVal.text = "啟用";
            else _pc2TrailVal.text = "無";
        } else if (config._language == 3) {
            if (_pc2pd._trail.activeInHierarchy) _pc2TrailVal.text = "启用";
            else _pc2TrailVal.text = "无";
        } else if (config._language == 4) {
            if (_pc2pd._trail.activeInHierarchy) _pc2TrailVal.text = "Enabled";
            else _pc2TrailVal.text = "Disabled";
        }
    }
    /// <summary>
    /// Turns the trail on; the label reads activeInHierarchy, so it still shows disabled if a
    /// parent of the trail is inactive.
    /// </summary>
    public void pc2bstRight() {
        _pc2pd._trail.SetActive(true);
        if (config._language == 0) {
            if (_pc2pd._trail.activeInHierarchy) _pc2TrailVal.text = "あり";
            else _pc2TrailVal.text = "なし";
        } else if (config._language == 1) {
            if (_pc2pd._trail.activeInHierarchy) _pc2TrailVal.text = "Enabled";
            else _pc2TrailVal.text = "Disabled";
        } else if (config._language == 2) {
            if (_pc2pd._trail.activeInHierarchy) _pc2TrailVal.text = "啟用";
            else _pc2TrailVal.text = "無";
        } else if (config._language == 3) {
            if (_pc2pd._trail.activeInHierarchy) _pc2TrailVal.text = "启用";
            else _pc2TrailVal.text = "无";
        } else if (config._language == 4) {
            if (_pc2pd._trail.activeInHierarchy) _pc2TrailVal.text = "Enabled";
            else _pc2TrailVal.text = "Disabled";
        }
    }

    //=================================
    //  補助部品Configure
    //=================================
    private void openAssistConfig() {
        // Parts without an assistSystem return before the window is shown, and _astSys stays null.
        Vector3 _t = Camera.main.WorldToScreenPoint(_targetParts.transform.position);
        _t = new Vector3(_t.x - Screen.width / 2 + 50f, _t.y - Screen.height / 2, 0f);
        _partsConfigWindowAst.transform.localPosition = _t;
        _astSys = null;
        _astSys = _targetParts.GetComponent<assistSystem>();
        if (_astSys == null) {
            return;
        }
        _pcwaVal.text = _astSys._usingKeyNum.ToString();
        _partsConfigWindow.SetActive(false);
        _partsConfigWindowAst.SetActive(true);
        _partsConfigWindow2.SetActive(false);
    }

    /// <summary>
    /// Moves the key number down by one, stopping at 1, and moves one count between key slots: key
    /// 3 to 2 does slot[2]-- and slot[1]++.
    /// </summary>
    public void pcaLeft() {
        if(_astSys._usingKeyNum > 1) {
            _astUsingKeySlot[_astSys._usingKeyNum - 1] -= 1;
            _astSys._usingKeyNum -= 1;
            _astUsingKeySlot[_astSys._usingKeyNum - 1] += 1;
            _pcwaVal.text = _astSys._usingKeyNum.ToString();
        }
    }
    /// <summary>
    /// Moves the key number up by one, stopping at 3, with the same move of one count between key
    /// slots.
    /// </summary>
    public void pcaRight() {
        if (_astSys._usingKeyNum < 3) {
            _astUsingKeySlot[_astSys._usingKeyNum - 1] -= 1;
            _astSys._usingKeyNum += 1;
            _astUsingKeySlot[_astSys._usingKeyNum - 1] += 1;
            _pcwaVal.text = _astSys._usingKeyNum.ToString();
        }
    }

    //=================================
    //  部品情報表示
    //=================================
    private void openPartsDetail() {
        // Only one preview exists: the old one is destroyed before the hovered part is loaded from
        // the main or weapon folder.
        if (_detailObj != null) {
            Destroy(_detailObj);
        }
        string _tmpPath = "models/parts/main/";
        if (commonVariables._currentPlace >= 4) {
            _tmpPath = "models/parts/weapon/";
        }
        _detailObj = Instantiate(Resources.Load(_tmpPath + commonVariables._currentOnMousePartsName), Vector3.zero, Quaternion.Euler(0, 180, 0)) as GameObject;
        //レンダリングレイヤー替え
        SetLayerRecursively(_detailObj, 25);
        _detailObj.transform.parent = _detailObjPivot.transform;
        // Names starting with pre turn on the no-image text; the hovered name must be at least
        // three characters long.
        if(commonVariables._currentOnMousePartsName.Substring(0, 3) == "pre") {
            _noImageText.SetActive(true);
        } else {
            _noImageText.SetActive(false);
        }
        _detailNameBack = commonVariables._currentOnMousePartsName;
        partsData _pData = _detailObj.GetComponent<partsData>();
        // Position and orthographic size come from the part's own thumbnail settings.
        _detailObj.transform.position = _pData._sumbPos;
        _detailCamera.GetComponent<Camera>().orthographicSize = (_pData._sumbSize);

        _detailName.text = _pData._partName;
        string _mtxt = _pData._partDetailJP;
        if (config._language == 1) {
            _mtxt = _pData._partDetailEn;
        } else if (config._language == 2) {
            _mtxt = _pData._partsDetailCt;
        } else if (config._language == 3) {
            _mtxt = _pData._partsDetailCs;
        } else if (config._language == 4) {
            _mtxt = _pData._partsDetailKr;
        }

        // Machine values use the same formulas as statusManagerSub, but weight is rounded only
        // when shown.
        float _tPBW = (_pData._armor + _pData._energyCapcity + _pData._generation + _pData._processing + _pData._lockRange
                + _pData._maxSpeed + _pData._maxWeight + _pData._corneringForce
                + _pData._bstForce + _pData._sbstForce + _pData._etc + _pData._absorbEnergy) * config._pbWeight;
        float _tPBWMax = config._pbMaxWeight * _pData._maxWeight;
        float _tPBArm = config._pbArmor * _pData._armor;
        float _tPBEn = config._pbEnergyCapcity * _pData._energyCapcity;
        float _tPBspd = config._pbMaxSpeed * _pData._maxSpeed;
        float _tPBGen = config._pbGeneration * _pData._generation;
        float _tPBProc = config._pbProcessing * _pData._processing;
        float _tPBLch = config._pbLockRange * _pData._lockRange;
        float _tPBBst = config._pbBstForce * _pData._bstForce;
        float _tPBS_Bst = config._pbSbstForce * _pData._sbstForce;
        float _tPBCorFc = config._pbCorneringForce * _pData._corneringForce;
        float _tPBabEn = config._pbAbsorbEn * _pData._absorbEnergy;

        float _tWBWeight = (_pData._wArmor + _pData._wCapacity + _pData._wCooling + _pData._wEtc + _pData._wGeneration
            + _pData._wAddSpd + _pData._wAddTime + _pData._wAddWeight) * config._wbWeight;
        float _tWBArm = _pData._wArmor * config._wbArmor;
        float _tWBEn = _pData._wCapacity * config._wbCapacity;
        float _tWBCool = _pData._wCooling * config._wbCooling;
        float _tWBGen = _pData._wGeneration * config._wbGeneration;

        //effect
        //mod
        if (commonVariables._currentPlace == 3) {
            _detailParamText = _detailParamTextJP;
            if (config._language == 1) {
                _detailParamText = _detailParamTextEN;
            } else if (config._language == 2) {
                _detailParamText = _detailParamTextCT;
            } else if (config._language == 3) {
                _detailParamText = _detailParamTextCS;
            } else if (config._language == 4) {
                _detailParamText = _detailParamTextKR;
            }
            // Each value with a nonzero result adds one line. Positive values are blue with a plus
            // sign and negative values red, using NGUI [rrggbb]…[-] colour tags; zero values are
            // left out.
            _mtxt += "\n\n";
            if (_tPBW > 0) {
                _mtxt += _detailParamText[0] + "[00ccff]+ " + Mathf.RoundToInt(_tPBW) + "[-]\n";
            } else if (_tPBW < 0){
                _mtxt += _detailParamText[0] + "[ff0000] " + Mathf.RoundToInt(_tPBW) + "[-]\n";
            }
            if(_tPBArm > 0) {
                _mtxt += _detailParamText[1] + "[00ccff]+ " + Mathf.RoundToInt(_tPBArm) + "[-]\n";
            }else if(_tPBArm < 0) {
                _mtxt += _detailParamText[1] + "[ff0000] " + Mathf.RoundToInt(_tPBArm) + "[-]\n";
            }
            if(_tPBWMax > 0) {
                _mtxt += _detailParamText[2] + "[00ccff]+ " + Mathf.RoundToInt(_tPBWMax) + "[-]\n";
            }else if(_tPBWMax < 0) {
                _mtxt += _detailParamText[2] + "[ff0000] " + Mathf.RoundToInt(_tPBWMax) + "[-]\n";
            }
            if(_tPBEn > 0) {
                _mtxt += _detailParamText[3] + "[00ccff]+ " + Mathf.RoundToInt(_tPBEn) + "[-]\n";
            }else if(_tPBEn < 0) {
                _mtxt += _detailParamText[3] + "[ff0000] " + Mathf.RoundToInt(_tPBEn) + "[-]\n";
            }
            if (_tPBspd > 0) {
                _mtxt += _detailParamText[4] + "[00ccff]+ " + Mathf.RoundToInt(_tPBspd) + "[-]\n";
            } else if (_tPBspd < 0) {
                _mtxt += _detailParamText[4] + "[ff0000] " + Mathf.RoundToInt(_tPBspd) + "[-]\n";
            }
            if (_tPBGen > 0) {
                _mtxt += _detailParamText[5] + "[00ccff]+ " + Mathf.RoundToInt(_tPBGen) + "[-]\n";
            } else if (_tPBGen < 0) {
                _mtxt += _detailParamText[5] + "[ff0000] " + Mathf.RoundToInt(_tPBGen) + "[-]\n";
            }
            if (_tPBProc > 0) {
                _mtxt += _detailParamText[6] + "[00ccff]+ " + Mathf.RoundToInt(_tPBProc) + "[-]\n";
            } else if (_tPBProc < 0) {
                _mtxt += _detailParamText[6] + "[ff0000] " + Mathf.RoundToInt(_tPBProc) + "[-]\n";
            }
            if (_tPBLch > 0) {
                _mtxt += _detailParamText[7] + "[00ccff]+ " + Mathf.RoundToInt(_tPBLch) + "[-]\n";
            } else if (_tPBLch < 0) {
                _mtxt += _detailParamText[7] + "[ff0000] " + Mathf.RoundToInt(_tPBLch) + "[-]\n";
            }
            if (_tPBBst > 0) {
                _mtxt += _detailParamText[8] + "[00ccff]+ " + Mathf.RoundToInt(_tPBBst) + "[-]\n";
            } else if (_tPBBst < 0) {
                _mtxt += _detailParamText[8] + "[ff0000] " + Mathf.RoundToInt(_tPBBst) + "[-]\n";
            }
            if (_tPBS_Bst > 0) {
                _mtxt += _detailParamText[9] + "[00ccff]+ " + Mathf.RoundToInt(_tPBS_Bst) + "[-]\n";
            } else if (_tPBS_Bst < 0) {
                _mtxt += _detailParamText[9] + "[ff0000] " + Mathf.RoundToInt(_tPBS_Bst) + "[-]\n";
            }
            if (_tPBCorFc > 0) {
                _mtxt += _detailParamText[10] + "[00ccff]+ " + Mathf.RoundToInt(_tPBCorFc) + "[-]\n";
            } else if (_tPBCorFc < 0) {
                _mtxt += _detailParamText[10] + "[ff0000] " + Mathf.RoundToInt(_tPBCorFc) + "[-]\n";
            }
            if(_tPBabEn > 0) {
                // Energy absorption uses label 24 and adds a percent sign after the number.
                _mtxt += _detailParamText[24] + "[00ccff]+ " + Mathf.RoundToInt(_tPBabEn).ToString("f1") + "%[-]\n";
            }else if(_tPBabEn < 0) {
                _mtxt += _detailParamText[24] + "[ff0000] " + Mathf.RoundToInt(_tPBabEn).ToString("f1") + "%[-]\n";
            }
        }
        //weapon
        else {
            _detailParamText = _detailParamTextJP;
            if (config._language == 1) {
                _detailParamText = _detailParamTextEN;
            } else if (config._language == 2) {
                _detailParamText = _detailParamTextCT;
            } else if (config._language == 3) {
                _detailParamText = _detailParamTextCS;
            } else if (config._language == 4) {
                _detailParamText = _detailParamTextKR;
            }
            // Weapon parts show weight, shield, capacity, generator and cooling with the same
            // colouring as machine values.
            _mtxt += "\n\n";
            if (_tWBWeight > 0) {
                _mtxt += _detailParamText[0] + "[00ccff]+ " + Mathf.RoundToInt(_tWBWeight) + "[-]\n";
            } else if (_tWBWeight < 0) {
                _mtxt += _detailParamText[0] + "[ff0000] " + Mathf.RoundToInt(_tWBWeight) + "[-]\n";
            }
            if (_tWBArm > 0) {
                _mtxt += _detailParamText[1] + "[00ccff]+ " + Mathf.RoundToInt(_tWBArm) + "[-]\n";
            } else if (_tWBArm < 0) {
                _mtxt += _detailParamText[1] + "[ff0000] " + Mathf.RoundToInt(_tWBArm) + "[-]\n";
            }
            if (_tWBEn > 0) {
                _mtxt += _detailParamText[3] + "[00ccff]+ " + Mathf.RoundToInt(_tWBEn) + "[-]\n";
            } else if (_tWBEn < 0) {
                _mtxt += _detailParamText[3] + "[ff0000] " + Mathf.RoundToInt(_tWBEn) + "[-]\n";
            }
            if (_tWBGen > 0) {
                _mtxt += _detailParamText[5] + "[00ccff]+ " + Mathf.RoundToInt(_tWBGen) + "[-]\n";
            } else if (_tWBGen < 0) {
                _mtxt += _detailParamText[5] + "[ff0000] " + Mathf.RoundToInt(_tWBGen) + "[-]\n";
            }
            if (_tWBCool > 0) {
                _mtxt += _detailParamText[15] + "[00ccff]+ " + Mathf.RoundToInt(_tWBCool) + "[-]\n";
            } else if (_tWBCool < 0) {
                _mtxt += _detailParamText[15] + "[ff0000] " + Mathf.RoundToInt(_tWBCool) + "[-]\n";
            }
            // Heat and usage are coloured the other way round: positive values are red and
            // negative values blue.
            if (_pData._wHeat > 0) {
                _mtxt += _detailParamText[16] + "[ff0000]+ " + Mathf.RoundToInt(_pData._wHeat) + "[-]\n";
            } else if (_pData._wHeat < 0){
                _mtxt += _detailParamText[16] + "[00ccff] " + Mathf.RoundToInt(_pData._wHeat) + "[-]\n";
            }
            if (_pData._wUsage > 0) {
                _mtxt += _detailParamText[17] + "[ff0000]+ " + Mathf.RoundToInt(_pData._wUsage) + "[-]\n";
            }else if (_pData._wUsage < 0) {
                _mtxt += _detailParamText[17] + "[00ccff] " + Mathf.RoundToInt(_pData._wUsage) + "[-]\n";
            }
            // Base attack, speed, size, weight, half-life and attack heat are shown only when
            // positive, with no colour.
            if (_pData._wPow > 0) {
                _mtxt += _detailParamText[11] + "[-] " + Mathf.RoundToInt(_pData._wPow) + "[-]\n";
            }
            if (_pData._wSpd > 0) {
                _mtxt += _detailParamText[12] + "[-] " + Mathf.RoundToInt(_pData._wSpd) + "[-]\n";
            }
            if (_pData._wBulletSize > 0) {
                _mtxt += _detailParamText[13] + "[-] " + _pData._wBulletSize.ToString("f1") + "[-]\n";
            }
            if (_pData._wBulletWeight > 0) {
                _mtxt += _detailParamText[14] + "[-] " + Mathf.RoundToInt(_pData._wBulletWeight) + "[-]\n";
            }
            if (_pData._wTime > 0) {
                _mtxt += _detailParamText[23] + "[-] " + _pData._wTime.ToString("f1") + "s[-]\n";
            }
            if (_pData._wHeatCoe > 0) {
                _mtxt += _detailParamText[21] + "[-] " + _pData._wHeatCoe.ToString("p1") + "[-]\n";
            }
            // Offsets are scaled by their config coefficients. The p1 format shows them as
            // percents with one decimal, so 0.15 prints as about 15.0%; the time offset is shown
            // in seconds.
            if (_pData._wAddPow > 0) {
                _mtxt += _detailParamText[18] + "[00ccff]+ " + (_pData._wAddPow * config._wbAddPow).ToString("p1") + "[-]\n";
            } else if (_pData._wAddPow < 0) {
                _mtxt += _detailParamText[18] + "[ff0000] " + (_pData._wAddPow * config._wbAddPow).ToString("p1") + "[-]\n";
            }
            if (_pData._wAddSpd > 0) {
                _mtxt += _detailParamText[19] + "[00ccff]+ " + (_pData._wAddSpd * config._wbAddSpd).ToString("p1") + "[-]\n";
            } else if (_pData._wAddSpd < 0) {
                _mtxt += _detailParamText[19] + "[ff0000] " + (_pData._wAddSpd * config._wbAddSpd).ToString("p1") + "[-]\n";
            }
            if (_pData._wAddWeight > 0) {
                _mtxt += _detailParamText[20] + "[00ccff]+ " + (_pData._wAddWeight * config._wbAddWeight).ToString("p1") + "[-]\n";
            } else if (_pData._wAddWeight < 0) {
                _mtxt += _detailParamText[20] + "[ff0000] " + (_pData._wAddWeight * config._wbAddWeight).ToString("p1") + "[-]\n";
            }
            if (_pData._wAddTime > 0) {
                _mtxt += _detailParamText[22] + "[00ccff]+ " + (_pData._wAddTime * config._wbAddTime).ToString("f1") + "s[-]\n";
            } else if (_pData._wAddTime < 0) {
                _mtxt += _detailParamText[22] + "[ff0000] " + (_pData._wAddTime * config._wbAddTime).ToString("f1") + "s[-]\n";
            }
        }

        _detailMainText.text = _mtxt;

        _detailRoot.SetActive(true);
    }


    //======================================================
    //  セーブ・ロードシステム
    //======================================================

    public void saveCurrently() {
        // Slot 0 is ignored. Any other slot opens the overwrite confirmation and marks the pending
        // action as a save.
        if (commonVariables._currentSelectedSaveSlot != 0) {
            _svConfirmTw.PlayForward();
            _svSorL = false;
            if (config._language == 0) {
                _svComfirmLabel.text = _svTextsJP[0];
            } else if (config._language == 1) {
                _svComfirmLabel.text = _svTextsEN[0];
            } else if (config._language == 2) {
                _svComfirmLabel.text = _svTextsCT[0];
            } else if (config._language == 3) {
                _svComfirmLabel.text = _svTextsCS[0];
            } else if (config._language == 4) {
                _svComfirmLabel.text = _svTextsKR[0];
            }
        }
    }

    public void loadCurrently() {
        // Only slots that already hold data can be loaded: weapon slots are checked by their name
        // key and machine slots by their machine key, with none as the missing value.
        string _t = string.Empty;
        if (commonVariables._currentPlace >= 4) {
            _t = "wepSlot_" + commonVariables._currentSelectedSaveSlot + "_name";
        } else {
            _t = "slot_" + commonVariables._currentSelectedSaveSlot + "_machine";
        }
        if (commonVariables._currentSelectedSaveSlot != 0 && SaveData.GetString(_t, "none") != "none") {
            _svConfirmTw.PlayForward();
            _svSorL = true;
            if (config._language == 0) {
                _svComfirmLabel.text = _svTextsJP[1];
            } else if (config._language == 1) {
                _svComfirmLabel.text = _svTextsEN[1];
            } else if (config._language == 2) {
                _svComfirmLabel.text = _svTextsCT[1];
            } else if (config._language == 3) {
                _svComfirmLabel.text = _svTextsCS[1];
            } else if (config._language == 4) {
                _svComfirmLabel.text = _svTextsKR[1];
            }
        } else {
            SoundManager.Instance.PlaySE(SE.INVALID);
        }
    }

    //武器の場合は前段階を挟む
    public void svCurrentlyPre() {
        // Saving a weapon shows the rename box first; loads and machine saves go straight to
        // svCurrently.
        if (commonVariables._currentPlace >= 4 && !_svSorL) {
            _buildUI.showRenameBoxWep();
        } else {
            svCurrently();
        }
    }

    //save data to data file.
    public bool _captureRunning = false;
    /// <summary>
    /// Starts the save or load for the current mode according to _svSorL and hides the
    /// confirmation.
    /// </summary>
    public void svCurrently() {
        if (commonVariables._currentPlace >= 4) {
            StartCoroutine(saveAndLoadWep(_svSorL));
        } else {
            StartCoroutine(saveAndLoad(_svSorL));
        }
        _svConfirmTw.PlayReverse();
    }

    /// <summary>
    /// Returns at once if another coroutine holds the freeze counter, so saves and loads cannot
    /// overlap.
    /// </summary>
    private IEnumerator saveAndLoad(bool _isLoad) {
        if (commonVariables._fleezeControl > 0) yield break;
        commonVariables._fleezeControl++;
        yield return new WaitForSeconds(0.2f);
        if (!_isLoad) {
            //save
            _vanishUI.SetActive(false);
            int _sw = Screen.width;
            int _sh = Screen.height;
            bool _sf = Screen.fullScreen;

            _captureRunning = true;
            yield return new WaitForEndOfFrame();
            yield return null;

            Application.CaptureScreenshot(Application.persistentDataPath + "/save/slot" + commonVariables._currentSelectedSaveSlot + ".png");
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForSeconds(0.5f);

            _captureRunning = false;
            _vanishUI.SetActive(true);

            //save code
            yield return null;

            // Stores machine code, colour, both weapon codes and the main or sub name under
            // slot_<N> keys, one per frame, then saves to disk and reloads the slot thumbnail.
            string _key1 = "slot_" + commonVariables._currentSelectedSaveSlot + "_machine";
            SaveData.SetString(_key1, _buildMachine._partsCode);
            yield return null;

            string _key2 = "slot_" + commonVariables._currentSelectedSaveSlot + "_color";
            SaveData.SetString(_key2, _buildData._colorCode);
            yield return null;

            string _key3 = "slot_" + commonVariables._currentSelectedSaveSlot + "_Lwep";
            SaveData.SetString(_key3, _buildWepL._partsCode);
            yield return null;

            string _key4 = "slot_" + commonVariables._currentSelectedSaveSlot + "_Rwep";
            SaveData.SetString(_key4, _buildWepR._partsCode);
            yield return null;

            string _key5 = "slot_" + commonVariables._currentSelectedSaveSlot + "_name";
            if (commonVariables._asmCurrentBuildingIsMain) {
                SaveData.SetString(_key5, playerParameter._machineNameMain);
            } else {
                SaveData.SetString(_key5, playerParameter._machineNameSub);
            }
            yield return null;

            SaveData.Save();
            yield return new WaitForEndOfFrame();
            commonVariables._sumbBtn.reloadSumb();
        } else {
            //loeddd
            _buildUI.animationCheckNone();
            yield return null;

            string _key1 = "slot_" + commonVariables._currentSelectedSaveSlot + "_machine";
            _buildMachine._partsCode = SaveData.GetString(_key1, string.Empty);
            if (commonVariables._asmCurrentBuildingIsMain) {
                playerParameter._partsCodeMain = _buildMachine._partsCode;
            } else {
                playerParameter._partsCodeSub = _buildMachine._partsCode;
            }
            yield return null;

            string _key2 = "slot_" + commonVariables._currentSelectedSaveSlot + "_color";
            _buildData._colorCode = SaveData.GetString(_key2, string.Empty);
            if (commonVariables._asmCurrentBuildingIsMain) {
                playerParameter._colorMain = _buildData._colorCode;
            } else {
                playerParameter._colorSub = _buildData._colorCode;
            }
            Debug.Log("ld: " + _buildData._colorCode);
            yield return null;

            string _key3 = "slot_" + commonVariables._currentSelectedSaveSlot + "_Lwep";
            string _Lcode = SaveData.GetString(_key3, string.Empty);
            if (_Lcode != string.Empty) {
                _buildWepL._partsCode = _Lcode;
                if (commonVariables._asmCurrentBuildingIsMain) {
                    playerParameter._wepLCodeMain = _Lcode;
                } else {
                    playerParameter._wepLCodeSub = _Lcode;
                }
            }
            yield return null;

            string _key4 = "slot_" + commonVariables._currentSelectedSaveSlot + "_Rwep";
            string _Rcode = SaveData.GetString(_key4, string.Empty);
            if (_Rcode != string.Empty) {
                _buildWepR._partsCode = _Rcode;
                if (commonVariables._asmCurrentBuildingIsMain) {
                    playerParameter._wepRCodeMain = _Rcode;
                } else {
                    playerParameter._wepRCodeSub = _Rcode;
                }
            }
            yield return null;

            string _key5 = "slot_" + commonVariables._currentSelectedSaveSlot + "_name";
            if (commonVariables._asmCurrentBuildingIsMain) {
                playerParameter._machineNameMain = SaveData.GetString(_key5, string.Empty);
            } else {
                playerParameter._machineNameSub = SaveData.GetString(_key5, string.Empty);
            }
            // All three builders rebuild from the loaded codes.
            _buildMachine._rebuildSw = true;
            _buildWepL._rebuildSw = true;
            _buildWepR._rebuildSw = true;
            _buildUI.refreshMachineName();
        }

        //ロード挟む
        yield return null;
        // For both save and load, waits until all three builders are complete plus 1.5 s before
        // turning always-repaint off and lowering the freeze counter.
        commonVariables._alwaysRepaintMode = true;
        while (!_buildMachine._isComplete
            || !_buildWepL._isComplete
            || !_buildWepR._isComplete) {
            yield return null;
        }
        yield return new WaitForSeconds(1.5f);
        commonVariables._alwaysRepaintMode = false;
        commonVariables._fleezeControl--;

        //save/withdraw last machine
        playerParameter.saveLastPlayerMachine();
    }

    /// <summary>
    /// Weapon save or load, blocked while another coroutine holds the freeze counter.
    /// </summary>
    private IEnumerator saveAndLoadWep(bool _isLoad) {
        if (commonVariables._fleezeControl > 0) yield break;
        commonVariables._fleezeControl++;
        yield return new WaitForSeconds(0.2f);
        if (!_isLoad) {
            //save
            StartCoroutine(buildCodeGeneratorWep(true));
            yield return new WaitForSeconds(1.5f);
            while (!_wepCodeGenerationIsFinished) {
                yield return null;
            }
            Debug.Log("#");
            _buildWepEdit._rebuildSw = true;

            yield return new WaitForSeconds(1.5f);
            while (!_buildWepEdit._isComplete) {
                yield return null;
            }

            _captureRunning = true;
            _vanishUI.SetActive(false);
            int _sw = Screen.width;
            int _sh = Screen.height;
            bool _sf = Screen.fullScreen;
            yield return new WaitForEndOfFrame();
            yield return null;
            
            // Screenshot is written as wepSlot<N>.png under persistentDataPath/save while the UI
            // is hidden.
            Application.CaptureScreenshot(Application.persistentDataPath + "/save/wepSlot" + commonVariables._currentSelectedSaveSlot + ".png");
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForSeconds(0.5f);
            _vanishUI.SetActive(true);
            _captureRunning = false;
            

            //save code
            yield return null;

            float _weightLR;
            string _nameLR;
            // Place 4 saves as the left weapon and any other place as the right; the saved name is
            // prefixed with [L] or [R].
            if(commonVariables._currentPlace == 4) {
                //左手
                _weightLR = playerParameter._wWeightL;
                _nameLR = "[L]";
            } else {
                //右手
                _weightLR = playerParameter._wWeightR;
                _nameLR = "[R]";
            }

            string _key1 = "wepSlot_" + commonVariables._currentSelectedSaveSlot + "_code";
            SaveData.SetString(_key1, _buildWepEdit._partsCode);
            yield return null;

            string _key2 = "wepSlot_" + commonVariables._currentSelectedSaveSlot + "_name";
            SaveData.SetString(_key2, _nameLR + playerParameter._wName);
            yield return null;

            Debug.Log(_weightLR + playerParameter._wAddWeight);
            string _key3 = "wepSlot_" + commonVariables._currentSelectedSaveSlot + "_weight";
            // Saved weight is the side's base weight plus the added part weight, with no decimals:
            // 120.4 + 15.3 prints 136.
            SaveData.SetString(_key3, (_weightLR + playerParameter._wAddWeight).ToString("f0"));
            yield return null;

            SaveData.Save();
            yield return new WaitForEndOfFrame();
            commonVariables._sumbBtn.reloadSumb();
        } else {
            //loeddd
            string _key1 = "wepSlot_" + commonVariables._currentSelectedSaveSlot + "_code";
            _buildWepEdit._partsCode = SaveData.GetString(_key1, string.Empty);
            yield return null;

            string _key2 = "wepSlot_" + commonVariables._currentSelectedSaveSlot + "_name";
            // Loading drops the three-character side prefix from the saved name, so a stored name
            // shorter than three characters would make Substring throw.
            playerParameter._wName = SaveData.GetString(_key2, string.Empty).Substring(3);
            yield return null;

            _buildWepEdit._rebuildSw = true;
        }

        //ロード挟む
        yield return null;
        // Waits for the edited weapon builder plus 1.5 s before turning always-repaint off and
        // lowering the freeze counter.
        commonVariables._alwaysRepaintMode = true;
        while (!_buildWepEdit._isComplete) {
            yield return null;
        }
        yield return new WaitForSeconds(1.5f);
        commonVariables._alwaysRepaintMode = false;
        commonVariables._fleezeControl--;
    }
    

}
