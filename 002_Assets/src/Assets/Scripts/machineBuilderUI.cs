/*
 * Runs the machine and weapon customization screen. Each frame, Update reads build totals from
 * playerParameter and counts from machineDesign. It sets flags in _alertList, turns the set flags
 * into localized alert text and enables or disables the exit buttons. The refresh methods compute
 * derived stats, write the results back into playerParameter, build labels with rank and color
 * tags, and start a coroutine that grows the stat bars from zero. commonVariables._currentPlace
 * selects the mode: backMain sets 2, currentlyMachineDesign sets 3, and the left and right weapon
 * editors set 4 and 5. Posing, animation toggles and main/sub switching run as coroutines timed
 * with waits, with _runningPose and commonVariables._fleezeControl guarding them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using UnityStandardAssets.CinematicEffects;

/// <summary>
/// A MonoBehaviour whose public fields hold NGUI labels, tweens and buttons plus scene objects such
/// as the animator, camera and light; almost every public method is a handler for one button or key
/// on the customization screen.
/// </summary>
public class machineBuilderUI : MonoBehaviour
{
    public GameObject _helpBox;
    public UILabel _helpLabel;
    public UILabel _underHelpLabel;
    /// <summary>
    /// Static, so every instance sees the same value; it indexes the four-entry under-help arrays.
    /// 0 is the base screen, 1 is the preview with the UI hidden, 2 is a design mode with the UI
    /// hidden and 3 is a design mode with the UI shown.
    /// </summary>
    public static int _underHelpNum;
    /// <summary>
    /// Holds the hint index that was in force before Tab hid the UI, so vanishUIunder can put it
    /// back when the UI is shown again.
    /// </summary>
    private int _underHelpNumBack;

    /// <summary>
    /// loadingObjRefresh shows this object while commonVariables._fleezeControl is above zero, and
    /// Update refuses the Tab key while it is active.
    /// </summary>
    public GameObject _loadingObj;
    public TweenPosition _mainMenu;
    /// <summary>
    /// Update disables both exit buttons while any alert other than the overweight one is raised,
    /// unless debug mode is on.
    /// </summary>
    public UIButton _mDesignExitBtn;
    public UIButton _wDesignExitBtn;

    /// <summary>
    /// Root of the customization UI. Tab toggles it, and its active state decides whether the H, B,
    /// N, F and G keys and the preview test buttons respond.
    /// </summary>
    public GameObject _vanishUI;

    public TweenAlpha _topColumn;

    public machineDesign _machineDesign;

    public TweenPosition _partsMenuTw;

    /// <summary>
    /// Entry 0 is shown while the main machine is being built and entry 1 while the sub machine is,
    /// as switchMainSubProcess sets them.
    /// </summary>
    public GameObject[] _mainSubIcons;

    public TweenPosition _paintMenu;
    public TweenAlpha _selectColorPanel;

    public GameObject _machineStatus;
    /// <summary>
    /// Points at one of the five localized name arrays and is reassigned from config._language at
    /// the start of each machine refresh. Entry i prefixes _machineStatusLabels[i], so every
    /// language array keeps the same order and count.
    /// </summary>
    private string[] _machineStatusName;
    private string[] _machineStatusNameJP = {
        "シールド耐久値: ",
        "データ重量: ",
        "スピード: ",
        "加速力: ",
        "コーナリング: ",
        "総エネルギー: ",
        "秒間エネルギー回復力: ",
        "ブースト加速力: ",
        "秒間ブースト消費EN: ",
        "腕部データ重量: ",
        "ロックオン距離: ",
        "ロックオン速度: ",
        "サイドブースト加速力: ",
        "サイドブースト消費エネルギー: ",
        "システムエラー復帰時間: ",
        "被弾エネルギー吸収率: ",
        "推力: ",
        "旋回推力: ",
        "ブースト推力: ",
        "サイドブースト推力: ",
        "ジェネレータ出力: "
    };
    private string[] _machineStatusNameEN = {
        "Shield Endurance: ",
        "Data Load: ",
        "Speed: ",
        "Acceleration: ",
        "Cornering: ",
        "Total Energy: ",
        "Energy Regeneration/s: ",
        "Boost Acceleration: ",
        "Boost Energy Consumption/s: ",
        "Arm Data Load: ",
        "Lock-on Range: ",
        "Lock-on Speed: ",
        "Side Boost Acceleration: ",
        "Side Boost Energy Consumption: ",
        "System Error Recovery Time: ",
        "Hit Energy Absorption Rate: ",
        "Thrust: ",
        "Turning Thrust: ",
        "Boost Thrust: ",
        "Side Boost Thrust: ",
        "Generator Output: "
    };
    private string[] _machineStatusNameCT = {
        "護盾耐久度: ",
        "數據負荷: ",
        "速度: ",
        "加速力: ",
        "轉彎: ",
        "總能量: ",
        "能量回復力: ",
        "提升加速力: ",
        "提升能量消耗: ",
        "腕部限重: ",
        "鎖定範圍: ",
        "鎖定速度: ",
        "側面提升加速力: ",
        "側面提升能量消耗: ",
        "系統錯誤回復時間: ",
        "受到攻擊的能量吸收率: ",
        "推力: ",
        "迴旋推力: ",
        "提升推力: ",
        "側面推進推力: ",
        "能量儀產量: "
    };
    private string[] _machineStatusNameCS = {
        "护盾耐久值: ",
        "数据负载: ",
        "速度: ",
        "加速力: ",
        "转向力: ",
        "总能量: ",
        "能量回复力: ",
        "提升加速力: ",
        "提升能量消耗: ",
        "腕部数据负载: ",
        "锁定范围: ",
        "锁定速度: ",
        "侧面提升加速力: ",
        "侧面提升能量消耗: ",
        "系统错误恢复时间: ",
        "中弹能量吸收率: ",
        "推力: ",
        "转向推力: ",
        "提升推力: ",
        "侧面提升推力: ",
        "发电机输出: "
    };
    private string[] _machineStatusNameKR = {
        "실드 내구치: ",
        "데이터 중량: ",
        "최고속도: ",
        "가속력: ",
        "코너링: ",
        "에너지 합계: ",
        "에너지 회복력: ",
        "부스트 가속력: ",
        "부스트 에너지 소비량: ",
        "완부 데이터 중량: ",
        "록온 거리: ",
        "록온 속도: ",
        "사이드 부스트 가속력: ",
        "사이드 부스트 에너지 소비량: ",
        "시스템 에러 복구 시간: ",
        "피탄 에너지 흡수율: ",
        "추력: ",
        "선회시 추력: ",
        "부스트 추력: ",
        "사이드 부스트 추력: ",
        "제너레이터 출력: "
    };
    /// <summary>
    /// The refresh methods write labels 0 to 20 in the same order as the name arrays, and moveBars
    /// writes the same 21 bar widths.
    /// </summary>
    public UILabel[] _machineStatusLabels = new UILabel[21];
    public UISprite[] _machineStatusBars = new UISprite[21];
    public TweenAlpha _machineStatusWindow01alpha;
    public TweenPosition _machineStatusWindow01pos;
    public TweenAlpha _machineStatusWindow02alpha;
    /// <summary>
    /// True while the detail panels are open; the Z key passes it to showStatusDetail, which flips
    /// it.
    /// </summary>
    private bool _showStatusDetail;
    /// <summary>
    /// Set for the length of a showStatusDetail run so that a second Z press cannot start another
    /// one during its 0.3 second delay.
    /// </summary>
    private bool _isCurrentlyShowStatusDetail;

    /// <summary>
    /// Update recomputes every flag each frame, and flag i selects message i of the active
    /// _alertTexts array.
    /// </summary>
    public bool[] _alertList = new bool[9]; //警告文は下記のルール
    public UILabel _alertLabel;
    /// <summary>
    /// Reassigned every frame in Update from config._language before the alert text is built.
    /// </summary>
    private string[] _alertTexts;
    private string[] _alertTextsJP = {
        "[パーツが干渉しています]",
        "[データ重量が最大値をオーバーしています]",
        "[エミッタがありません]",
        "[エミッタは一つしかつけることができません]",
        "[キャパシティ（エネルギー容量）不足です。]",
        "[領域外に配置しています]",
        "[モジュールの配置上限に達しています]",
        "[再使用不可 - 冷却性能が不足しています]",
        "[任意で使用可能なアシストモジュールは3つまでしか搭載できません]",
        "[アシストモジュールのキー配置が重複しています]",
        "[再使用不可 - ジェネレータ出力が不足しています]",
        "[データ重量は8000以上必要です]",
        "[武装は最大4000以下の重量にしてください]",
        "[データ重量は500以上必要です]"
    };
    private string[] _alertTextsEN = {
        "",
        "[Data Load exceeds maximum limit]",
        "[No emitter]",
        "[Only one emitter can be equipped at a time]",
        "[Not enough capacity (Energy Reserves)]",
        "[Placed outside of allowed area]",
        "[Module placement limit reached]",
        "[Not viable - Not enough cooldown ability]",
        "[You can only equip up to 3 user-triggered Assist Modules]",
        "[Allotted Assist Module keys are overlapping]",
        "[Not viable - Not enough generator output]",
        "[Minimum required data load of 8000]",
        "[Maximum allowed data load of 4000]",
        "[Minimum required data load of 500]"
    };
    private string[] _alertTextsCT = {
        "",
        "[數據量超過最大限制]",
        "[無發射器]",
        "[只能裝置一個發射器]",
        "[性能不足（能量槽）]",
        "[放置於許可領域之外]",
        "[機型配置超過限制]",
        "[無法再次使用 - 冷卻力不足]",
        "[最多只能裝備3個輔助組件]",
        "[此輔助組件已重複設置]",
        "[無法再次使用 - 能量儀產量不足]",
        "[數據負載須要至少8000]",
        "[請將武器重量最大值設定為4000]",
        "[數據負載須要至少500]"
    };
    private string[] _alertTextsCS = {
        "",
        "[数据负载超过最大限制]",
        "[没有发射器]",
        "[只能装载一个发射器]",
        "[没有足够容量（能量容量）]",
        "[放置在允许区域外]",
        "[达到组件放置上限]",
        "[无法再次使用：没有足够的冷却能力]",
        "[你最多只能装备3个免费使用的辅助组件]",
        "[分配的辅助组件键位重复]",
        "[无法再次使用：没有足够的发电机输出]",
        "[至少需要8000数据负载]",
        "[请将武器负载设置最大值为4000]",
        "[至少需要500数据负载]"
    };
    private string[] _alertTextsKR = {
        "[パーツが干渉しています]",
        "[데이터 중량이 최대치를 오버하였습니다]",
        "[이미터가 없습니다]",
        "[이미터는 하나만 장비할 수 있습니다]",
        "[캐퍼시터(에너지 용량)가 부족합니다]",
        "[領域外に配置しています]",
        "[모듈 배치 한계에 도달했습니다]",
        "[재사용 불가 - 냉각성능이 부족합니다]",
        "[임의로 사용하는 어시스트 모듈은 3개까지만 탑재 가능합니다]",
        "[어시스트 모듈의 키 배치가 중복합니다]",
        "[재사용 불가 - 제네레이터 출력이 부족합니다]",
        "[데이터 중량이 8000 이상 필요합니다]",
        "[무장은 최대 4000 이하의 중량으로 설정해 주십시오]",
        "[데이터 중량이 500 이상 필요합니다]"
    };
    /// <summary>
    /// Disabled together whenever any alert is shown while debug mode is off, and enabled again
    /// when no alert remains.
    /// </summary>
    public UIButton[] _alertLockBtns;
    /// <summary>
    /// While true, the capacity, cooling and recharge alerts (flags 4, 7 and 10) stay off.
    /// currentlyBase sets it and entering either weapon editor clears it.
    /// </summary>
    private bool _wepAlertLock;

    public Animator _myAnim;
    /// <summary>
    /// Set while a poseSet coroutine is running, so that pose and reset buttons ignore clicks until
    /// the current transition has finished.
    /// </summary>
    private bool _runningPose;
    /// <summary>
    /// Becomes true on a visit to place 2, and Update uses it to reset the pose only once on
    /// entering a design mode.
    /// </summary>
    private bool _runningOnce;
    /// <summary>
    /// Selects which animation flag setMovingCondition toggles, from 0 (clear all) to 6 (brake).
    /// </summary>
    private int _currentCondition;
    public GameObject _currentConditionObj;
    public machineStatus _status;
    public machineBuildingData _bData;
    /// <summary>
    /// Set by every animationCheck handler and cleared one second later at the end of
    /// setMovingCondition.
    /// </summary>
    private bool _conditionChangeLock;
    public MeshExploder _exploder;
    public ParticleSystem _particleEffect01;
    public ParticleSystem _particleEffect02;
    public ParticleSystem _particleEffect03;
    /// <summary>
    /// The pose number that savePose writes, as two digits, into the end of the machine parts code.
    /// </summary>
    private int _machinePoseNum;
    /// <summary>
    /// Indicator objects for the animation toggles: 0 boost, 1 reload, 2 fire, 3 kamae, 4 the Or
    /// flag, 5 brake.
    /// </summary>
    public GameObject[] _currentAnimEnabledMarker;

    public UILabel _machineName;
    public UILabel _machineNameInputLabel;
    public GameObject _machineNameInput;
    public UIInput _machineNameInputSc;
    /// <summary>
    /// Update copies this into _machineName every frame outside the weapon editors, so a rename
    /// shows up only after it has been stored here.
    /// </summary>
    private string _machineNameTmp;

    public GameObject _partsMenuMachine;
    public GameObject _partsMenuWep;
    public UILabel _currentlyModulesNumber;

    public GameObject _weaponStatus;
    private string[] _weaponStatusName;
    private string[] _weaponStatusNameJP = {
        "データ重量: ",
        "シールド: ",
        "攻撃力: ",
        "弾速: ",
        "リチャージ時間: ",
        "排熱時間: ",
        "エネルギー容量: ",
        "武器タイプ: ",
        "誘導性能: ",
        "弾丸消失時間: ",
        "弾丸サイズ: ",
        "弾丸重量: ",
        "衝撃力: ",
        "ジェネレータ出力: ",
        "冷却性能: ",
        "常時消費エネルギー: ",
        "常時発熱: ",
        "攻撃時消費エネルギー: ",
        "攻撃時発熱: ",
        "秒間攻撃力: ",
        "秒間攻撃力(リチャージ無視): "
    };
    private string[] _weaponStatusNameEN = {
        "Data Load: ",
        "Shield Endurance: ",
        "Attack Power: ",
        "Shot Speed: ",
        "Recharge Time: ",
        "Heat Exhaust Time: ",
        "Energy Reserves: ",
        "Weapon Type: ",
        "Homing Type: ",
        "Shot Half-life: ",
        "Shot Size: ",
        "Shot Load: ",
        "Impact: ",
        "Generator Output: ",
        "Cooldown Ability: ",
        "Passive Energy Consumption: ",
        "Passive Heat Generation: ",
        "Attack Energy Consumption: ",
        "Attack Heat: ",
        "Attack Power/sec: ",
        "Attack Power/sec (Ignore Recharge): "
    };
    private string[] _weaponStatusNameCT = {
        "數據負荷: ",
        "護盾耐久度: ",
        "攻擊力: ",
        "射擊速度: ",
        "裝彈時間: ",
        "散熱時間: ",
        "能量槽: ",
        "武器種類: ",
        "自動導引性能: ",
        "砲彈消失時間: ",
        "砲彈口徑: ",
        "砲彈重量: ",
        "衝擊力: ",
        "能量儀產量: ",
        "冷卻性能: ",
        "常態能量消耗: ",
        "常態熱度: ",
        "攻擊時能量消耗: ",
        "攻擊時熱度: ",
        "每秒攻擊力: ",
        "每秒攻擊力（装填不計算在內）: "
    };
    private string[] _weaponStatusNameCS = {
        "数据负载: ",
        "护盾耐久值: ",
        "攻击力: ",
        "射击速度: ",
        "装填时间: ",
        "排热时间: ",
        "能量容量: ",
        "武器类型: ",
        "制导性能: ",
        "弹丸消失时间: ",
        "弹丸尺寸: ",
        "弹丸重量: ",
        "冲击力: ",
        "发电机输出: ",
        "冷却性能: ",
        "恒定能量消耗: ",
        "恒定热量: ",
        "攻击能量消耗: ",
        "攻击热量: ",
        "攻击力/秒: ",
        "攻击力/秒（装填不计算在内）: "
    };
    private string[] _weaponStatusNameKR = {
        "데이터 중량: ",
        "실드 내구치: ",
        "공격력: ",
        "탄속: ",
        "재충전 시간: ",
        "냉각시간: ",
        "에너지 용량: ",
        "무기 타입: ",
        "유도성능: ",
        "탄환 소실 시간: ",
        "탄환 크기: ",
        "탄환 중량: ",
        "충격력: ",
        "제너레이터 출력: ",
        "냉각성능: ",
        "상시 에너지 소비량: ",
        "상시 발열량: ",
        "공격시 에너지 소비량: ",
        "공격시 발열량: ",
        "초당 공격력: ",
        "초당 공격력(재충전 시간 무시): "
    };
    /// <summary>
    /// Row = config._language, column = value. Columns 0 to 2 are the weapon types and columns 4 to
    /// 6 are the homing kinds.
    /// </summary>
    private string[,] _weaponStatusSp = {
        {
            "射撃",
            "近接",
            "設置罠",
            "",
            "半誘導",
            "完全誘導",
            "なし"
        },
        {
            "Projectile",
            "Close-range",
            "Trap",
            "",
            "Semi-homing",
            "Full-homing",
            "None"
        },
        {
            "射擊",
            "近距離",
            "陷阱",
            "",
            "半導引",
            "全導引",
            "無"
        },
        {
            "射弹",
            "近距离",
            "陷阱",
            "",
            "半制导",
            "全制导",
            "无"
        },
        {
            "사격",
            "근접",
            "설치형 트랩",
            "",
            "반유도",
            "완전 유도",
            "없음"
        }
    };
    /// <summary>
    /// Written in indices 0 to 20 by the weapon refresh methods, with widths from moveBarsWep.
    /// </summary>
    public UILabel[] _weaponStatusLabels = new UILabel[21];
    public UISprite[] _weaponStatusBars = new UISprite[21];
    public TweenAlpha _weaponStatusWindow01alpha;
    public TweenPosition _weaponStatusWindow01pos;
    public TweenAlpha _weaponStatusWindow02alpha;
    /// <summary>
    /// Seconds to recharge one attack from net generation, and seconds to shed one attack's heat.
    /// Update and refreshRightUnderStatusAssembleWep both overwrite them.
    /// </summary>
    private float _currentRecharge;
    private float _currentCooling;

    public UILabel _wepNameInputLabel;
    public GameObject _wepNameInput;
    public UIInput _wepNameInputSc;

    public GameObject _helpPanel;

    public GameObject _cameraSettingPanel;
    public Material _daizaMat;
    public Material _daizaMat2;
    public Camera _mainCam;
    public DepthOfField _dof;
    public UILabel _camSettingBgLabel;
    public UILabel _camSettingDofModeLabel;
    public UILabel _camSettingDofDistLabel;
    public UILabel _camSettingLightLabel;
    /// <summary>
    /// Cycle counters for the camera setting buttons. Each handler first increments its counter and
    /// then wraps it back to 0.
    /// </summary>
    private int _currentBgCol;
    private int _currentDofMode;
    private int _currentDofDist;
    private int _currentLightPos;
    public Light _mainLight;
    /// <summary>
    /// Parallel arrays indexed by _currentBgCol: pedestal material 1, pedestal material 2, and
    /// camera background and fog color for Default, Dark and Bright.
    /// </summary>
    private string[] _daizaColors01 = { "#151515", "#000000", "#f8f8f8" };
    private string[] _daizaColors02 = { "#3E3E3E", "#353535", "#ffffff" };
    private string[] _bgColors = { "#414345", "#0f0f0f", "#ffffff" };
    /// <summary>
    /// _lightPos and _lightRange are parallel and indexed by _currentLightPos, so both need four
    /// entries.
    /// </summary>
    private Vector3[] _lightPos = { new Vector3(-0.82f, 2.92f, -1.75f), new Vector3(0, 2.7f, 1.16f), new Vector3(0, -2.07f, -0.45f), new Vector3(-2.1f, 0.725f, -0.7f) };
    private float[] _lightRange = { 10.0f, 16.0f, 20.0f, 8.0f };

    public GameObject _dbgPartsCode;
    public UILabel _dbgPartsCodeLabel;
    public UIInput _dbgPartsCodeInput;

    /// <summary>
    /// Indexed by the static _underHelpNum; every language array keeps the same four entries in the
    /// same order.
    /// </summary>
    private readonly string[] _underHelpTextJP =
    {
        "[TAB]撮影モード  [Z]パラメータ詳細表示  [H]ヘルプ  [マウス右/中ボタンドラッグ]カメラ回転・移動",
        "[TAB]UI表示 [B]アニメーション・ポーズ確認 [N]カメラ設定 [F, G]エフェクト表示",
        "[TAB]UI表示 [B]アニメーション・ポーズ確認",
        "[TAB]アニメーション・ポーズ確認モード  [Z]パラメータ詳細表示  [H]ヘルプ\n[LMB]パーツ選択・配置 [RMB]一部パーツの設定 [R]選択パーツ削除 [A, D]パーツ回転 [C]選択パーツコピー [V]貼り付け",
    };
    private readonly string[] _underHelpTextEN =
    {
        "[TAB]Photo Mode  [Z]Display All Parameters  [H]Help  [Drag RMB/Drag MMB]Move Camera",
        "[TAB]Display UI [B]Animation Confirmation Mode [N]Camera Settings [F, G]Play Particle Animations",
        "[TAB]Display UI [B]Animation Confirmation Mode",
        "[TAB]Confirm Animation  [Z]Display All Parameters  [H]Help\n[LMB]Select/Place Parts [RMB]Configure Part [Delete/R]Remove Part [A, D]Rotate Part [C]Copy Part [V]Paste Part",
    };
    private readonly string[] _underHelpTextCT =
    {
        "[TAB]攝影模式 [Z]顯示詳細參數設定 [H]求助 [滑鼠標右鍵/滑鼠中間滾輪] 機體轉向／移動",
        "[TAB]顯示UI [B]動畫・姿勢確認 [N]相機設定 [F, G]顯示效果",
        "[TAB]顯示UI [B]動畫・姿勢確認",
        "[TAB]動畫・姿勢確認 [Z]顯示詳細參數設定 [H]求助\n[滑鼠標左键]零件選擇・配置 [滑鼠標右鍵]部分零件設定 [R]移除所選零件 [A,D]旋轉零件 [C]複製所選零件 [V]連接機體",
    };
    private readonly string[] _underHelpTextCS =
    {
        "[TAB]摄影模式 [Z]显示参数详细信息 [鼠标一直按着右键移动/鼠标中间滚轮]翻转/移动相机",
        "[TAB]显示UI [B]动画・姿势确认 [N]相机设置 [F, G]显示效果",
        "[TAB]显示UI [B]动画・姿势确认",
        "[TAB]动画・姿势确认 [Z]显示参数详细信息 [H]求助\n[鼠标左键]零件选择/放置 [鼠标右键]部分零件设置 [R]移除选定零件 [A,D]翻转零件 [C]复制选定零件 [V]连接机体",
    };
    private readonly string[] _underHelpTextKR =
    {
        "[TAB]촬영 모드 [Z]파라미터 상세 표시 [마우스 오른쪽/가운데 버튼 드래그]카메라회전 및 이동",
        "[TAB]UI 보기 [B]애니메이션 확정 [N]카메라 설정 [F, G]이팩트 표시",
        "[TAB]UI 보기 [B]애니메이션 확정",
        "[TAB]애니메이션 확인 모드 [Z]파라미터 상세 표시 [H]도움말\n[LMB]파츠 선택 및 배치 [RMB]일부 파츠 설정 [R]선택한 파츠 삭제 [A,D]파츠 회전 [C]선택한 파츠를 복사 [V]복사한 파츠를 붙이기",
    };

    void Start()
    {
        // Turns repaint mode off, loads the main machine name into the input label and the name
        // cache, and stores _status and _bData in the shared commonVariables fields.
        commonVariables._alwaysRepaintMode = false;
        _machineNameInputLabel.text = playerParameter._machineNameMain;
        _machineNameTmp = playerParameter._machineNameMain;
        commonVariables._machineStatus = _status;
        commonVariables._buildingData = _bData;
        // Starts at -1 because camSettingBgCol increments before applying, so this first call
        // lands on index 0 and applies the Default colors.
        _currentBgCol = -1;
        camSettingBgCol();

        // The loading-object watcher runs for the lifetime of this component.
        StartCoroutine(loadingObjRefresh());
    }

    //カスタマイズ画面に戻ってきた時、ロード中一時停止するオブジェクトが停止してしまっている可能性があるので、パーツ構築中は回転モジュールが停止状態でない事を保証する処理
    IEnumerator loadingObjRefresh()
    {
        // Waits three seconds before the first check, then loops once per frame forever.
        yield return new WaitForSeconds(3.0f);
        while (true)
        {
            // The loading object is shown only while some process holds the freeze counter and
            // machineDesign is not capturing; otherwise it is hidden, including while a capture is
            // running.
            if (commonVariables._fleezeControl > 0 && !_machineDesign._captureRunning)
            {
                _loadingObj.SetActive(true);
            }
            else
            {
                _loadingObj.SetActive(false);
            }
            yield return null;
        }
    }

    void Update()
    {
        //機体・武器構築中警告UI Update
        if (commonVariables._partsCollisionError > 0)
        {
            _alertList[0] = true;
        }
        else
        {
            _alertList[0] = false;
        }

        // The overweight check applies only in modes up to machine design (place 3 or lower). The
        // limit is base plus added max weight, compared with body weight, its pending addition and
        // both weapon weights. Example: a 10000 limit against 9000 + 500 + 400 + 300 = 10200 sets
        // flag 1.
        if (playerParameter._maxWeight + playerParameter._addMaxWeight < playerParameter._currentWeight + playerParameter._addCurrentWeight + playerParameter._wWeightL + playerParameter._wWeightR && commonVariables._currentPlace <= 3)
        {
            _alertList[1] = true;
        }
        else
        {
            _alertList[1] = false;
        }

        // Flags 2 and 3 both come from machineDesign's emitter count: zero emitters raise flag 2
        // and two or more raise flag 3, so exactly one clears both.
        if (_machineDesign._emitterNum == 0)
        {
            _alertList[2] = true;
        }
        else
        {
            _alertList[2] = false;
        }

        if (_machineDesign._emitterNum >= 2)
        {
            _alertList[3] = true;
        }
        else
        {
            _alertList[3] = false;
        }

        // One attack's energy (fire usage plus its pending addition) must fit within capacity plus
        // its addition, or flag 4 is raised; for example, 150 needed against 100 capacity raises
        // it. _wepAlertLock keeps this off outside the weapon editors.
        if (playerParameter._wCapacity + playerParameter._wAddCapacity < playerParameter._wFireUsage + playerParameter._wAddFireUsage && !_wepAlertLock)
        {
            _alertList[4] = true;
        }
        else
        {
            _alertList[4] = false;
        }

        // Attack heat divided by the cooling left after passive heat. Example: (150 + 0) / (80 + 0
        // - (20 + 0)) = 2.5 seconds. A zero divisor gives infinity or NaN, and a negative one
        // gives a negative time; both raise flag 7.
        _currentCooling = (playerParameter._wFireHeat + playerParameter._wAddFireHeat) / (playerParameter._wBaseCooling + playerParameter._wAddBaseCooling - (playerParameter._wHeat + playerParameter._wAddHeat));
        if ((Single.IsInfinity(_currentCooling) || Single.IsNaN(_currentCooling) || _currentCooling <= 0) && !_wepAlertLock)
        {
            _alertList[7] = true;
        }
        else
        {
            _alertList[7] = false;
        }

        // Attack energy divided by generation left after passive usage. Example: 150 / (100 - 25)
        // = 2.0 seconds. Net generation of zero or less raises flag 10 in the same way as the
        // cooling check.
        _currentRecharge = (playerParameter._wFireUsage + playerParameter._wAddFireUsage) / (playerParameter._wGeneration + playerParameter._wAddGeneration - (playerParameter._wUsage + playerParameter._wAddUsage));
        if ((Single.IsInfinity(_currentRecharge) || Single.IsNaN(_currentRecharge) || _currentRecharge <= 0) && !_wepAlertLock)
        {
            _alertList[10] = true;
        }
        else
        {
            _alertList[10] = false;
        }

        if (commonVariables._currentPlace == 3)
        {
            // Machine design allows up to 80 modules, so 81 or more raises flag 6; the label shows
            // the count against that limit.
            _currentlyModulesNumber.text = "MODULES " + _machineDesign._moduleNum + " / 80";

            if (_machineDesign._moduleNum > 80)
            {
                _alertList[6] = true;
            }
            else
            {
                _alertList[6] = false;
            }

            // Keeps the title on the cached main or sub machine name, which submitNewName and
            // refreshMachineName update.
            _machineName.text = _machineNameTmp; 

            // H works only while the UI is visible and the name input is closed. _fleezeBuilding
            // is set from the panel state read before the toggle, so it becomes true as the panel
            // opens and false as it closes.
            if (Input.GetKeyDown(KeyCode.H) && _vanishUI.activeInHierarchy && !_machineNameInput.activeInHierarchy)
            {
                commonVariables._fleezeBuilding = !_helpPanel.activeInHierarchy;
                _helpPanel.SetActive(!_helpPanel.activeInHierarchy);
            }
        }
        else if (commonVariables._currentPlace >= 4)
        {
            // The weapon editors allow up to 34 modules, so 35 or more raises flag 6.
            _currentlyModulesNumber.text = "MODULES " + _machineDesign._moduleNum + " / 34";

            if (_machineDesign._moduleNum > 34)
            {
                _alertList[6] = true;
            }
            else
            {
                _alertList[6] = false;
            }
            // Place 4 is the left weapon and any higher place shows the right-weapon title.
            if (commonVariables._currentPlace == 4)
            {
                _machineName.text = "L-WEAPON";
            }
            else
            {
                _machineName.text = "R-WEAPON";
            }

            if (Input.GetKeyDown(KeyCode.H) && _vanishUI.activeInHierarchy && !_wepNameInput.activeInHierarchy)
            {
                commonVariables._fleezeBuilding = !_helpPanel.activeInHierarchy;
                _helpPanel.SetActive(!_helpPanel.activeInHierarchy);
            }
        }
        else
        {
            // Below machine design no module limit applies, so flag 6 is cleared.
            _alertList[6] = false;
            _machineName.text = _machineNameTmp;

            if (Input.GetKeyDown(KeyCode.H) && _vanishUI.activeInHierarchy && !_machineNameInput.activeInHierarchy)
            {
                commonVariables._fleezeBuilding = !_helpPanel.activeInHierarchy;
                _helpPanel.SetActive(!_helpPanel.activeInHierarchy);
            }
        }

        // More than three assist modules, as counted by machineDesign, raises flag 8.
        if (_machineDesign._assistNum > 3)
        {
            _alertList[8] = true;
        }
        else
        {
            _alertList[8] = false;
        }

        // Each of the three key-slot counters holds how many assist modules use that key. Any
        // count above one means two modules share a key and raises flag 9.
        if (_machineDesign._astUsingKeySlot[0] > 1 || _machineDesign._astUsingKeySlot[1] > 1 || _machineDesign._astUsingKeySlot[2] > 1)
        {
            _alertList[9] = true;
        }
        else
        {
            _alertList[9] = false;
        }

        // The body plus both weapons must reach 8000 in modes up to machine design; for example,
        // 6000 + 0 + 900 + 900 = 7800 raises flag 11.
        if (8000 > playerParameter._currentWeight + playerParameter._addCurrentWeight + playerParameter._wWeightL + playerParameter._wWeightR && commonVariables._currentPlace <= 3) 
        {
            _alertList[11] = true;
        }
        else
        {
            _alertList[11] = false;
        }
        // The weapon under edit is chosen by place, 5 for right and 4 for left. Both use the
        // shared pending _wAddWeight, and above 4000 raises flag 12; for example, 3800 + 300 =
        // 4100.
        if (playerParameter._wWeightR + playerParameter._wAddWeight > 4000 && commonVariables._currentPlace == 5)
        {
            _alertList[12] = true;
        }
        else if (playerParameter._wWeightL + playerParameter._wAddWeight > 4000 && commonVariables._currentPlace == 4)
        {
            _alertList[12] = true;
        }
        else
        {
            _alertList[12] = false;
        }
        // The same weapon selection with a lower bound: under 500 raises flag 13, for example 400
        // + 50 = 450.
        if (playerParameter._wWeightR + playerParameter._wAddWeight < 500 && commonVariables._currentPlace == 5)
        {
            _alertList[13] = true;
        }
        else if (playerParameter._wWeightL + playerParameter._wAddWeight < 500 && commonVariables._currentPlace == 4)
        {
            _alertList[13] = true;
        }
        else
        {
            _alertList[13] = false;
        }


        //機体・武器構築中警告UI Update2
        if (config._language == 0)
        {
            _alertTexts = _alertTextsJP;
        }
        else if (config._language == 1)
        {
            _alertTexts = _alertTextsEN;
        }
        else if (config._language == 2)
        {
            _alertTexts = _alertTextsCT;
        }
        else if (config._language == 3)
        {
            _alertTexts = _alertTextsCS;
        }
        else if (config._language == 4)
        {
            _alertTexts = _alertTextsKR;
        }

        // Each raised flag appends its message and a newline. Flag 1, overweight, is tracked apart
        // from the rest in chkSVBtn02 because on its own it does not block the exit buttons.
        bool chkSVBtn = false;
        bool chkSVBtn02 = false;
        string tmpAlert = string.Empty;
        for (int i = 0; i < _alertList.Length; i++)
        {
            if (_alertList[i])
            {
                tmpAlert += _alertTexts[i] + "\n";
                if (i == 1)
                {
                    chkSVBtn02 = true;
                }
                else
                {
                    chkSVBtn = true;
                }
            }
        }
        _alertLabel.text = tmpAlert;

        // With debug off, any alert other than overweight disables both exit buttons, and
        // overweight alone leaves them enabled; in both cases the alert lock buttons are disabled.
        // With no alerts, or with debug on, everything is enabled.
        if ((chkSVBtn || chkSVBtn02) && !config._usingDebug)
        {
            if (chkSVBtn)
            {
                _mDesignExitBtn.isEnabled = false;
                _wDesignExitBtn.isEnabled = false;
            }
            else if (chkSVBtn02)
            {
                _mDesignExitBtn.isEnabled = true;
                _wDesignExitBtn.isEnabled = true;
            }
            for (int i = 0; i < _alertLockBtns.Length; i++)
            {
                _alertLockBtns[i].isEnabled = false;
            }
        }
        else
        {
            _mDesignExitBtn.isEnabled = true;
            _wDesignExitBtn.isEnabled = true;
            for (int i = 0; i < _alertLockBtns.Length; i++)
            {
                _alertLockBtns[i].isEnabled = true;
            }
        }


        //機体・武器データ詳細表示
        if (Input.GetKeyDown(KeyCode.Z) && !commonVariables._alwaysRepaintMode && !_isCurrentlyShowStatusDetail)
        {
            StartCoroutine(showStatusDetail(_showStatusDetail));
        }


        //カスタマイズUI非表示
        if (Input.GetKeyDown(KeyCode.Tab) && _helpPanel.activeInHierarchy == false && !_loadingObj.activeInHierarchy)
        {
            _vanishUI.SetActive(!_vanishUI.activeInHierarchy);
            StartCoroutine("vanishUIunder");

            // The condition panel is hidden on every toggle. In design modes, showing the UI again
            // unfreezes building, stops the animator and clears every preview animation flag;
            // hiding it freezes building and lets the animator play.
            _currentConditionObj.SetActive(false);
            if (commonVariables._currentPlace >= 3)
            {
                if (_vanishUI.activeInHierarchy)
                {
                    commonVariables._fleezeBuilding = false;
                    _myAnim.speed = 0;
                    animationCheckNone();
                }
                else
                {
                    commonVariables._fleezeBuilding = true;
                    _myAnim.speed = 1;
                }
            }
        }

        // The hint text follows the language and the static _underHelpNum, and is refreshed every
        // frame.
        if (config._language == 0)
        {
            _underHelpLabel.text = _underHelpTextJP[_underHelpNum];
        }
        else if (config._language == 1)
        {
            _underHelpLabel.text = _underHelpTextEN[_underHelpNum];
        }
        else if (config._language == 2)
        {
            _underHelpLabel.text = _underHelpTextCT[_underHelpNum];
        }
        else if (config._language == 3)
        {
            _underHelpLabel.text = _underHelpTextCS[_underHelpNum];
        }
        else if (config._language == 4)
        {
            _underHelpLabel.text = _underHelpTextKR[_underHelpNum];
        }
        // With the UI hidden from place 2 upward, B toggles the animation-condition panel and N
        // opens the camera settings; opening either one closes the other.
        if (!_vanishUI.activeInHierarchy && commonVariables._currentPlace >= 2)
        {
            if (Input.GetKeyDown(KeyCode.B))
            {
                _cameraSettingPanel.SetActive(false);
                _currentConditionObj.SetActive(!_currentConditionObj.activeInHierarchy);
            }

            if (Input.GetKeyDown(KeyCode.N))
            {
                _currentConditionObj.SetActive(false);
                _cameraSettingPanel.SetActive(true);
            }
        }

        //プレビュー時にアクセスできるテストボタン群
        if (!_vanishUI.activeInHierarchy && commonVariables._currentPlace == 2)
        {
            //プレビュー時、Fキーを押せば爆散し、Gキーを押せばパーティクルを散布する
            //アニメーションなど確認してみたい場合に今後使う
            if (Input.GetKeyDown(KeyCode.F))
            {
                _exploder.Explode(null);
            }

            if (Input.GetKeyDown(KeyCode.G))
            {
                _particleEffect01.Emit(280);
                _particleEffect02.Emit(280);
                _particleEffect03.Emit(220);
            }
        }
        //ポーズ初期化
        else if (commonVariables._currentPlace >= 3)
        {
            // _runningOnce is true after a visit to place 2. On the first design-mode frame it
            // starts poseSet(10, 0) once, which drops the ready state and the pose layers and
            // freezes the animator after 0.7 seconds.
            if (_runningOnce)
            {
                StartCoroutine(poseSet(10, 0));
            }
            _runningOnce = false;
        }
        else if (commonVariables._currentPlace == 2 && _runningOnce == false)
        {
            _runningOnce = true;
            _myAnim.speed = 1;
        }

        //設計コードをデバッグで使用する
        if (config._usingDebug && Input.GetKeyDown(KeyCode.Delete))
        {
            _dbgPartsCode.SetActive(!_dbgPartsCode.activeInHierarchy);
            _dbgPartsCodeLabel.text = "\"" + playerParameter._machineNameMain + "\",\n\"58010651011\",\n\"" + playerParameter._wepLCodeMain + "\",\n\"" + playerParameter._wepRCodeMain + "\",\n\"" + playerParameter._partsCodeMain + "\",\n\"" + playerParameter._colorMain + "\",\n\"0" + playerParameter._machineNameMain + "\"";
            _dbgPartsCodeInput.value = _dbgPartsCodeLabel.text;
        }
    }

    //ポーズ・アニメ切り替え処理
    public void chkPoseReset()
    {
        // Reset, cruise and boost buttons: reset runs poseSet branch 0, cruise branch 2 and boost
        // branch 1. Each is ignored while a pose coroutine is running.
        if (!_runningPose)
        {
            StartCoroutine(poseSet(0, 0));
        }
    }

    public void chkPoseCruise()
    {
        if (!_runningPose)
        {
            StartCoroutine(poseSet(2, 0));
        }
    }

    public void chkPoseBst()
    {
        if (!_runningPose)
        {
            StartCoroutine(poseSet(1, 0));
        }
    }

    /// <summary>
    /// chkPose01 to chkPose14 preview pose N without storing it. The setPose methods further down
    /// store their choice in _machinePoseNum for savePose.
    /// </summary>
    public void chkPose01()
    {
        setPoseInner(1, false);
    }
    public void chkPose02()
    {
        setPoseInner(2, false);
    }
    public void chkPose03()
    {
        setPoseInner(3, false);
    }
    public void chkPose04()
    {
        setPoseInner(4, false);
    }
    public void chkPose05()
    {
        setPoseInner(5, false);
    }
    public void chkPose06()
    {
        setPoseInner(6, false);
    }
    public void chkPose07()
    {
        setPoseInner(7, false);
    }
    public void chkPose08()
    {
        setPoseInner(8, false);
    }
    public void chkPose09()
    {
        setPoseInner(9, false);
    }
    public void chkPose10()
    {
        setPoseInner(10, false);
    }
    public void chkPose11()
    {
        setPoseInner(11, false);
    }
    public void chkPose12()
    {
        setPoseInner(12, false);
    }
    public void chkPose13()
    {
        setPoseInner(13, false);
    }
    public void chkPose14()
    {
        setPoseInner(14, false);
    }

    /// <summary>
    /// layerNum selects the action. 7 plays pose poseNum, 1 weights boost layer 1 and 2 sets ready.
    /// 10 clears ready and both layers and then freezes the animator, while 0 clears them without
    /// freezing. _runningPose is set on entry and cleared at the end of each branch.
    /// </summary>
    IEnumerator poseSet(int layerNum, int poseNum)
    {

        _runningPose = true;

        if (layerNum == 7)
        {
            // The pose integer goes to 0 first and gets 0.7 seconds to return to neutral before
            // the new number is set. Layer 7 then takes full weight, and after 0.6 seconds speed 0
            // holds the pose as a still.
            _myAnim.speed = 1;
            _myAnim.SetInteger("pose", 0);
            yield return new WaitForSeconds(0.7f);
            _myAnim.SetInteger("pose", poseNum);
            _myAnim.SetLayerWeight(7, 1);
            yield return new WaitForSeconds(0.6f);
            _myAnim.speed = 0;
            _runningPose = false;
            yield break;
        }

        if (layerNum == 1)
        {
            // Layer 7 drops to zero weight while layer 1 takes full weight, so a held pose does
            // not blend with the boost layer; the animator keeps running.
            _myAnim.speed = 1;
            _myAnim.SetLayerWeight(7, 0);
            _myAnim.SetLayerWeight(1, 1);
            yield return new WaitForSeconds(0.5f);
            _runningPose = false;
            yield break;
        }
        if (layerNum == 2)
        {
            // Turns on the ready bool and clears both the pose and boost layers, leaving the base
            // layer to play.
            _myAnim.speed = 1;
            _myAnim.SetBool("ready", true);
            _myAnim.SetLayerWeight(7, 0);
            _myAnim.SetLayerWeight(1, 0);
            yield return new WaitForSeconds(0.5f);
            _runningPose = false;
            yield break;
        }
        if (layerNum == 10)
        {
            // Same clearing as branch 0, but after 0.7 seconds the animator stops, so Update's
            // pose reset on entering a design mode ends on a still.
            _myAnim.speed = 1;
            _myAnim.SetBool("ready", false);
            _myAnim.SetLayerWeight(7, 0);
            _myAnim.SetLayerWeight(1, 0);
            yield return new WaitForSeconds(0.7f);
            _myAnim.speed = 0;
            _runningPose = false;
            yield break;
        }
        if (layerNum == 0)
        {
            // Clears ready and both layers with no wait, so _runningPose is released in the same
            // frame.
            _myAnim.speed = 1;
            _myAnim.SetBool("ready", false);
            _myAnim.SetLayerWeight(7, 0);
            _myAnim.SetLayerWeight(1, 0);
            _runningPose = false;
            yield break;
        }
    }

    //カスタマイズUIの表示非表示によるヘルプの表示非表示用（何秒か待つ処理挟んでからの方が見た目がスムーズなので、Updateで行わずここで行う）
    IEnumerator vanishUIunder()
    {
        // Showing the UI restores the saved hint index and the hint label at once.
        if (_vanishUI.activeInHierarchy)
        {
            _underHelpNum = _underHelpNumBack;
            _underHelpLabel.gameObject.SetActive(true);
        }
        else
        {
            // Hiding the UI saves the current index and switches to the hidden-UI hints: 2 above
            // place 2 and 1 otherwise.
            _underHelpNumBack = _underHelpNum;
            if (commonVariables._currentPlace > 2)
            {
                _underHelpNum = 2;
            }
            else
            {
                _underHelpNum = 1;
            }
            // After three seconds the hint label is hidden, unless the UI has been shown again in
            // the meantime.
            yield return new WaitForSeconds(3.0f);
            if (!_vanishUI.activeInHierarchy)
            {
                _underHelpLabel.gameObject.SetActive(false);
            }
        }
    }
    //アニメーションモード
    public void animationCheckNone()
    {
        // animationCheckNone through animationCheckBrk set _currentCondition from 0 to 6 and start
        // setMovingCondition, which toggles the matching flag on _status.
        _conditionChangeLock = true;
        _currentCondition = 0;
        StartCoroutine(setMovingCondition());
    }
    public void animationCheckBst()
    {
        _conditionChangeLock = true;
        _currentCondition = 1;
        StartCoroutine(setMovingCondition());
    }
    public void animationCheckReload()
    {
        _conditionChangeLock = true;
        _currentCondition = 2;
        StartCoroutine(setMovingCondition());
    }
    public void animationCheckAtk()
    {
        _conditionChangeLock = true;
        _currentCondition = 3;
        StartCoroutine(setMovingCondition());
    }
    public void animationCheckKamae()
    {
        _conditionChangeLock = true;
        _currentCondition = 4;
        StartCoroutine(setMovingCondition());
    }
    public void animationCheckOr()
    {
        _conditionChangeLock = true;
        _currentCondition = 5;
        StartCoroutine(setMovingCondition());
    }
    public void animationCheckBrk()
    {
        _conditionChangeLock = true;
        _currentCondition = 6;
        StartCoroutine(setMovingCondition());
    }

    IEnumerator setMovingCondition()
    {

        // Every toggle plays sound effect 3 before its flags change.
        SoundManager.Instance.PlaySE(3);
        if (_currentCondition == 0)
        {
            // Condition 0 closes the panel, clears every animation flag on _status and hides every
            // marker.
            _currentConditionObj.SetActive(false);
            _status._animBst = false;
            _status._animBrake = false;
            _status._animFireL = false;
            _status._animFireR = false;
            _status._animKamaeL = false;
            _status._animKamaeR = false;
            _status._animReloadL = false;
            _status._animReloadR = false;
            _status._animOr = false;
            for (int i = 0; i < _currentAnimEnabledMarker.Length; i++)
            {
                _currentAnimEnabledMarker[i].SetActive(false);
            }
        }
        else if (_currentCondition == 1)
        {
            // Boost toggles. Turning it off also clears the Or flag and its marker, because Or is
            // only kept on together with boost.
            _status._animBst = !_status._animBst;
            _currentAnimEnabledMarker[0].SetActive(_status._animBst);
            if (!_status._animBst)
            {
                _status._animOr = false;
                _currentAnimEnabledMarker[4].SetActive(false);
            }
        }
        else if (_currentCondition == 2)
        {
            // Left and right reload toggle together, and the marker follows the left flag.
            _status._animReloadL = !_status._animReloadL;
            _status._animReloadR = !_status._animReloadR;
            _currentAnimEnabledMarker[1].SetActive(_status._animReloadL);
        }
        else if (_currentCondition == 3)
        {
            // Fire toggles on both sides. Turning it on also sets kamae on both sides, because
            // fire is only kept on together with kamae.
            _status._animFireL = !_status._animFireL;
            _status._animFireR = !_status._animFireR;
            _currentAnimEnabledMarker[2].SetActive(_status._animFireL);
            if (_status._animFireL)
            {
                _status._animKamaeL = true;
                _status._animKamaeR = true;
                _currentAnimEnabledMarker[3].SetActive(true);
            }
        }
        else if (_currentCondition == 4)
        {
            // Kamae toggles on both sides. Turning it off also clears fire and its marker, which
            // keeps the fire-implies-kamae rule.
            _status._animKamaeL = !_status._animKamaeL;
            _status._animKamaeR = !_status._animKamaeR;
            _currentAnimEnabledMarker[3].SetActive(_status._animKamaeL);
            if (!_status._animKamaeL)
            {
                _status._animFireL = false;
                _status._animFireR = false;
                _currentAnimEnabledMarker[2].SetActive(false);
            }
        }
        else if (_currentCondition == 5)
        {
            // Or toggles. Turning it on also turns boost and its marker on, which mirrors the
            // boost rule above.
            _status._animOr = !_status._animOr;
            _currentAnimEnabledMarker[4].SetActive(_status._animOr);
            if (_status._animOr)
            {
                _status._animBst = true;
                _currentAnimEnabledMarker[0].SetActive(true);
            }
        }
        else if (_currentCondition == 6)
        {
            _status._animBrake = !_status._animBrake;
            _currentAnimEnabledMarker[5].SetActive(_status._animBrake);
        }

        // The lock set by the calling handler is released one second after the change.
        yield return new WaitForSeconds(1.0f);
        _conditionChangeLock = false;
    }

    public void camSettingBgCol()
    {
        // Cycles 0, 1, 2, 0. Because Start sets -1, the first call applies Default, and later
        // presses move on to Dark, then Bright, then Default again.
        _currentBgCol++;
        if (_currentBgCol > 2)
        {
            _currentBgCol = 0;
        }

        // The colors start as black, so an index outside the three branches would leave everything
        // black.
        Color _daizaColor01 = Color.black;
        Color _daizaColor02 = Color.black;
        Color _bgColor = Color.black;
        if (_currentBgCol == 0)
        {
            _camSettingBgLabel.text = "Default";
            ColorUtility.TryParseHtmlString(_daizaColors01[0], out _daizaColor01);
            ColorUtility.TryParseHtmlString(_daizaColors02[0], out _daizaColor02);
            ColorUtility.TryParseHtmlString(_bgColors[0], out _bgColor);
        }
        else if (_currentBgCol == 1)
        {
            _camSettingBgLabel.text = "Dark";
            ColorUtility.TryParseHtmlString(_daizaColors01[1], out _daizaColor01);
            ColorUtility.TryParseHtmlString(_daizaColors02[1], out _daizaColor02);
            ColorUtility.TryParseHtmlString(_bgColors[1], out _bgColor);
        }
        else if (_currentBgCol == 2)
        {
            _camSettingBgLabel.text = "Bright";
            ColorUtility.TryParseHtmlString(_daizaColors01[2], out _daizaColor01);
            ColorUtility.TryParseHtmlString(_daizaColors02[2], out _daizaColor02);
            ColorUtility.TryParseHtmlString(_bgColors[2], out _bgColor);
        }
        // The same color feeds both the camera background and the fog, so the model fades into the
        // background; the two pedestal materials take their own shades.
        _daizaMat.color = _daizaColor01;
        _daizaMat2.color = _daizaColor02;
        _mainCam.backgroundColor = _bgColor;
        RenderSettings.fogColor = _bgColor;
    }

    public void camSettingDofMode()
    {
        // Cycles None, Low, Mid, High and back to None. Only None and Low set _dof.enabled. Mid
        // and High change only the blur radius, because in this cycle they always come right after
        // Low has enabled the effect.
        _currentDofMode++;
        if (_currentDofMode > 3)
        {
            _currentDofMode = 0;
        }

        if (_currentDofMode == 0)
        {
            _camSettingDofModeLabel.text = "None";
            _dof.enabled = false;
        }
        else if (_currentDofMode == 1)
        {
            _camSettingDofModeLabel.text = "Low";
            _dof.enabled = true;
            _dof.focus.farBlurRadius = 8;
            _dof.focus.nearBlurRadius = 8;
        }
        else if (_currentDofMode == 2)
        {
            _camSettingDofModeLabel.text = "Mid";
            _dof.focus.farBlurRadius = 20;
            _dof.focus.nearBlurRadius = 20;
        }
        else if (_currentDofMode == 3)
        {
            _camSettingDofModeLabel.text = "High";
            _dof.focus.farBlurRadius = 30;
            _dof.focus.nearBlurRadius = 30;
        }
    }
    public void camSettingDofDist()
    {
        // Cycles 0 to 10, and the focus plane is 4 + 0.3 × index. For example, the first press
        // gives 4.3 and index 10 gives 7.0 before wrapping back to 4.
        _currentDofDist++;
        if (_currentDofDist > 10)
        {
            _currentDofDist = 0;
        }

        _camSettingDofDistLabel.text = (4f + _currentDofDist * 0.3f).ToString();
        _dof.focus.focusPlane = 4f + _currentDofDist * 0.3f;
    }

    public void camSettingLightPos()
    {
        // Cycles four light setups, and position and range come from the same index. The counter
        // starts at 0, so the first press applies entry 1 and shows Pos 2.
        _currentLightPos++;
        if (_currentLightPos > 3)
        {
            _currentLightPos = 0;
        }

        _mainLight.transform.localPosition = _lightPos[_currentLightPos];
        _mainLight.range = _lightRange[_currentLightPos];
        _camSettingLightLabel.text = "Pos " + (_currentLightPos + 1);
    }

    public void camSettingClose()
    {
        _cameraSettingPanel.SetActive(false);
    }

    //説明説明説明説明
    public void hideHelpBox()
    {
        // Hides the hover explanation box that the showHelpBox handlers open.
        _helpBox.SetActive(false);
    }
    /// <summary>
    /// showHelpBox01 to 08 set _helpLabel for the current language, move the box beside their menu
    /// entry and play sound effect 3. Entries 01 to 07 sit 60 units apart, from y 404 down to y 44,
    /// and 08 sits at y 24.
    /// </summary>
    public void showHelpBox01()
    {
        if (config._language == 0)
        {
            _helpLabel.text = "機体の設計を行います。";
        }
        else if (config._language == 1)
        {
            _helpLabel.text = "Design your unit.";
        }
        else if (config._language == 2)
        {
            _helpLabel.text = "設計你的機器人。";
        }
        else if (config._language == 3)
        {
            _helpLabel.text = "设计你的机甲。";
        }
        else if (config._language == 4)
        {
            _helpLabel.text = "탑승할 기체를 설계합니다.";
        }
        _helpBox.transform.localPosition = new Vector3(300, 404, 0);
        _helpBox.SetActive(true);

        SoundManager.Instance.PlaySE(3);
    }
    public void showHelpBox02()
    {
        if (config._language == 0)
        {
            _helpLabel.text = "カラーリングを変更します。";
        }
        else if (config._language == 1)
        {
            _helpLabel.text = "Change coloring.";
        }
        else if (config._language == 2)
        {
            _helpLabel.text = "變更顏色。";
        }
        else if (config._language == 3)
        {
            _helpLabel.text = "变更着色。";
        }
        else if (config._language == 4)
        {
            _helpLabel.text = "컬러링을 변경합니다.";
        }
        _helpBox.transform.localPosition = new Vector3(300, 344, 0);
        _helpBox.SetActive(true);

        SoundManager.Instance.PlaySE(3);
    }
    public void showHelpBox03()
    {
        if (config._language == 0)
        {
            _helpLabel.text = "機体名を変更します。";
        }
        else if (config._language == 1)
        {
            _helpLabel.text = "Change unit name.";
        }
        else if (config._language == 2)
        {
            _helpLabel.text = "變更機器人名稱。";
        }
        else if (config._language == 3)
        {
            _helpLabel.text = "变更机甲名称。";
        }
        else if (config._language == 4)
        {
            _helpLabel.text = "기체 이름을 변경합니다.";
        }
        _helpBox.transform.localPosition = new Vector3(300, 284, 0);
        _helpBox.SetActive(true);

        SoundManager.Instance.PlaySE(3);
    }
    public void showHelpBox04()
    {
        if (config._language == 0)
        {
            _helpLabel.text = "レース終了時のポーズを指定します。";
        }
        else if (config._language == 1)
        {
            _helpLabel.text = "Set a pose for race completion.";
        }
        else if (config._language == 2)
        {
            _helpLabel.text = "賽道完成時指定姿勢 (來擺個超酷的POST吧！ )";
        }
        else if (config._language == 3)
        {
            _helpLabel.text = "赛道完成时指定姿势 (来摆个超酷的POST吧！ )";
        }
        else if (config._language == 4)
        {
            _helpLabel.text = "레이스 종료시의 포즈를 선택합니다.";
        }
        _helpBox.transform.localPosition = new Vector3(300, 224, 0);
        _helpBox.SetActive(true);

        SoundManager.Instance.PlaySE(3);
    }
    public void showHelpBox05()
    {
        if (config._language == 0)
        {
            _helpLabel.text = "条件を指定してテストプレイを行います。";
        }
        else if (config._language == 1)
        {
            _helpLabel.text = "Select conditions and try out test play.";
        }
        else if (config._language == 2)
        {
            _helpLabel.text = "選擇條件並進行測試。";
        }
        else if (config._language == 3)
        {
            _helpLabel.text = "选择条件并进行测试。";
        }
        else if (config._language == 4)
        {
            _helpLabel.text = "조건을 지정하여 테스트 플레이를 실행합니다.";
        }
        _helpBox.transform.localPosition = new Vector3(300, 164, 0);
        _helpBox.SetActive(true);

        SoundManager.Instance.PlaySE(3);
    }
    public void showHelpBox06()
    {
        if (config._language == 0)
        {
            _helpLabel.text = "メイン/サブ機体を切り替えます。";
        }
        else if (config._language == 1)
        {
            _helpLabel.text = "Alternate between main and sub units.";
        }
        else if (config._language == 2)
        {
            _helpLabel.text = "在主要與次要機器人中進行切換。";
        }
        else if (config._language == 3)
        {
            _helpLabel.text = "在主副机甲之间交替。";
        }
        else if (config._language == 4)
        {
            _helpLabel.text = "메인/서브 기체를 교환합니다.";
        }
        _helpBox.transform.localPosition = new Vector3(300, 104, 0);
        _helpBox.SetActive(true);

        SoundManager.Instance.PlaySE(3);
    }
    public void showHelpBox07()
    {
        if (config._language == 0)
        {
            _helpLabel.text = "機体データの保存や読み込みを行います。";
        }
        else if (config._language == 1)
        {
            _helpLabel.text = "Save or load unit data.";
        }
        else if (config._language == 2)
        {
            _helpLabel.text = "儲存並載入機器人資料。";
        }
        else if (config._language == 3)
        {
            _helpLabel.text = "保存和加载机甲数据。";
        }
        else if (config._language == 4)
        {
            _helpLabel.text = "기체 데이터를 세이브, 로드 합니다.";
        }
        _helpBox.transform.localPosition = new Vector3(300, 44, 0);
        _helpBox.SetActive(true);

        SoundManager.Instance.PlaySE(3);
    }
    public void showHelpBox08()
    {
        if (config._language == 0)
        {
            _helpLabel.text = "機体・武器カスタマイズのチュートリアルを行います。";
        }
        else if (config._language == 1)
        {
            _helpLabel.text = string.Empty;
        }
        else if (config._language == 2)
        {
            _helpLabel.text = string.Empty;
        }
        else if (config._language == 3)
        {
            _helpLabel.text = string.Empty;
        }
        else if (config._language == 4)
        {
            _helpLabel.text = string.Empty;
        }
        _helpBox.transform.localPosition = new Vector3(300, 24, 0);
        _helpBox.SetActive(true);

        SoundManager.Instance.PlaySE(3);
    }

    //カスタマイズ
    public void showPaint()
    {
        // Opens the paint menu and turns repaint mode on, which also blocks the Z key. Passing
        // true to showStatusDetail collapses the detail panels so they do not cover the color
        // panel.
        _paintMenu.PlayForward();
        _mainMenu.PlayForward();
        _selectColorPanel.PlayForward();
        commonVariables._alwaysRepaintMode = true;
        StartCoroutine(showStatusDetail(true));
    }
    public void exitPaint()
    {
        // Reverses the three tweens that showPaint played forward and turns repaint mode off
        // again, which re-enables the Z key.
        _mainMenu.PlayReverse();
        _paintMenu.PlayReverse();
        _selectColorPanel.PlayReverse();
        commonVariables._alwaysRepaintMode = false;
    }

    public void currentlyMachineDesign()
    {
        // Enters machine design: it sets place 3, clears the preview animation flags, shows hint
        // 3, and swaps to the machine parts menu and the machine status panel.
        commonVariables._currentPlace = 3;
        animationCheckNone();
        _underHelpNum = 3;

        _partsMenuMachine.SetActive(true);
        _partsMenuWep.SetActive(false);
        _machineStatus.SetActive(true);
        _weaponStatus.SetActive(false);
    }

    public void currentlyWeaponDesignL()
    {
        // Enters left-weapon editing (place 4). machineDesign prepares the weapon build, and
        // clearing _wepAlertLock lets the capacity, cooling and recharge alerts show.
        commonVariables._currentPlace = 4;
        animationCheckNone();
        _underHelpNum = 3;

        _partsMenuMachine.SetActive(false);
        _partsMenuWep.SetActive(true);
        _machineStatus.SetActive(false);
        _weaponStatus.SetActive(true);
        _machineDesign.initBuildWeapon();
        _wepAlertLock = false;
    }

    public void currentlyWeaponDesignR()
    {
        // Same as the left-weapon entry, but place 5 makes Update and the weapon refreshes use the
        // right weapon's weight.
        commonVariables._currentPlace = 5;
        animationCheckNone();
        _underHelpNum = 3;

        _partsMenuMachine.SetActive(false);
        _partsMenuWep.SetActive(true);
        _machineStatus.SetActive(false);
        _weaponStatus.SetActive(true);
        _machineDesign.initBuildWeapon();
        _wepAlertLock = false;
    }

    //また機体のデータ構築が始まる時に表示されるパラメータ初期化
    public void currentlyBase()
    {
        // Returns to the base screen's hint and machine panel, suppresses weapon alerts and clears
        // pending weapon changes so that stale deltas do not affect Update's checks.
        _underHelpNum = 0;
        _machineStatus.SetActive(true);
        _weaponStatus.SetActive(false);
        _wepAlertLock = true;

        initAddValuesWep();
    }

    public void backMain()
    {
        // Place 2 switches Update to preview handling, and unfreezing building leaves it editable
        // when a design mode is entered again.
        commonVariables._currentPlace = 2;
        commonVariables._fleezeBuilding = false;
    }

    //機体・武器ステータス表示・演算処理
    public void refreshRightUnderStatus()
    {
        // Computes the committed machine stats with no pending changes, since all deltas are
        // zeroed first. Speed, acceleration, cornering, recharge and boost values are written into
        // playerParameter, where moveBars reads them for the bar widths.
        initAddValues();
        if (config._language == 0)
        {
            _machineStatusName = _machineStatusNameJP;
        }
        else if (config._language == 1)
        {
            _machineStatusName = _machineStatusNameEN;
        }
        else if (config._language == 2)
        {
            _machineStatusName = _machineStatusNameCT;
        }
        else if (config._language == 3)
        {
            _machineStatusName = _machineStatusNameCS;
        }
        else if (config._language == 4)
        {
            _machineStatusName = _machineStatusNameKR;
        }
        string _rankText = string.Empty;
        float _currentCalcVal = 0;
        // The total counts the body and both weapons. The penalty is 2 minus the total divided by
        // max weight, so an exactly full machine (10000 / 10000) gives 1, and log10(1) removes the
        // weight term from recharge.
        float _totalWeight = playerParameter._currentWeight + playerParameter._wWeightL + playerParameter._wWeightR;
        float _wPenalty = 2f - _totalWeight / playerParameter._maxWeight;

        //楯耐久
        _rankText = getStatusRank(playerParameter._maxHealth, 6000, 40000, false);
        _machineStatusLabels[0].text = _machineStatusName[0] + _rankText + playerParameter._maxHealth;

        string _colTag = string.Empty;
        // Weight turns to the warning color from 15000 and to the red tag from 20000; below 15000
        // no tag is added.
        if (_totalWeight >= 20000f)
        {
            _colTag = "[ff0000]";
        }
        else if (_totalWeight >= 15000f)
        {
            _colTag = "[ffbb00]";
        }
        _rankText = getStatusRank(_totalWeight, 8500, 20000, true);
        _machineStatusLabels[1].text = _machineStatusName[1] + _rankText + _colTag + _totalWeight + " / " + playerParameter._maxWeight + "[-]";

        //最高速
        _currentCalcVal = Mathf.RoundToInt(Mathf.Log10(playerParameter._thrust * 0.3f / (_totalWeight * 2f) * 1200f) * 250f);
        if (_currentCalcVal < 50)
        {
            _currentCalcVal = 50;
        }
        if (_currentCalcVal > 190)
        {
            _currentCalcVal = 190 + (_currentCalcVal - 190) * 0.5f;
        }
        playerParameter._maxSpeed = _currentCalcVal;

        _rankText = getStatusRank(_currentCalcVal, 50, 240, false);
        _machineStatusLabels[2].text = _machineStatusName[2] + _rankText + _currentCalcVal.ToString("f1");

        //加速力
        _currentCalcVal = Mathf.RoundToInt(Mathf.Log10(playerParameter._thrust * 90 / _totalWeight) * 200 / _totalWeight * 9000) + Mathf.Log10(_totalWeight) * 7;
        if (_currentCalcVal < 30)
        {
            _currentCalcVal = 30;
        }
        if (_currentCalcVal > 120)
        {
            _currentCalcVal = 120 + (_currentCalcVal - 120) * 0.5f;
        }
        playerParameter._acceleration = _currentCalcVal;

        _rankText = getStatusRank(_currentCalcVal, 50, 190, false);
        _machineStatusLabels[3].text = _machineStatusName[3] + _rankText + _currentCalcVal.ToString("f1");

        //コーナリング
        _currentCalcVal = Mathf.RoundToInt(Mathf.Log10(playerParameter._corneringForce * 0.1f / (_totalWeight * 2f) * 1200f) * 215) / 100f;
        if (_currentCalcVal < 0)
        {
            _currentCalcVal = 0;
        }
        playerParameter._cornerring = _currentCalcVal;
        _rankText = getStatusRank(_currentCalcVal, 0.5f, 2f, false);
        _machineStatusLabels[4].text = _machineStatusName[4] + _rankText + _currentCalcVal;

        //最大エネルギー
        _rankText = getStatusRank(playerParameter._maxEnergy, 200, 800, false);
        _machineStatusLabels[5].text = _machineStatusName[5] + _rankText + playerParameter._maxEnergy;

        //エネルギ回復
        _currentCalcVal = Mathf.Log10(_wPenalty) * 300f + Mathf.Log10(playerParameter._defaultGenerator / 19.0f) * 145f;
        if (_currentCalcVal > 150)
        {
            _currentCalcVal = 150 + (_currentCalcVal - 150) * 0.5f;
        }
        playerParameter._energyRecharge = _currentCalcVal;

        _rankText = getStatusRank(_currentCalcVal, 30, 175, false);
        _machineStatusLabels[6].text = _machineStatusName[6] + _rankText + _currentCalcVal.ToString("f2");

        //ブースト推力
        _currentCalcVal = Mathf.RoundToInt((Mathf.Log10(playerParameter._boostForce * 0.15f) - 1.4f) * 235 - _totalWeight * 0.0027f);
        if (_currentCalcVal < 30)
        {
            _currentCalcVal = 30;
        }
        if (_currentCalcVal > 160)
        {
            _currentCalcVal = 160 + (_currentCalcVal - 160) * 0.5f;
        }
        playerParameter._boostAccel = _currentCalcVal;

        _rankText = getStatusRank(_currentCalcVal, 40, 180, false);
        _machineStatusLabels[7].text = _machineStatusName[7] + _rankText + _currentCalcVal;

        //ブースト燃費
        _currentCalcVal = Mathf.RoundToInt(playerParameter._boostForce * 0.29f) + 35;
        playerParameter._boostConsume = _currentCalcVal;

        _rankText = getStatusRank(_currentCalcVal, 70, 520, true);
        _machineStatusLabels[8].text = _machineStatusName[8] + _rankText + _currentCalcVal;

        //腕重量
        _machineStatusLabels[9].text = _machineStatusName[9] + playerParameter._wWeightL.ToString("f0") + "(L) " + playerParameter._wWeightR.ToString("f0") + "(R)";

        //レーダー特性
        _rankText = getStatusRank(playerParameter._lockonRange, 150, 800, false);
        // Both the label and the bar cap lock-on range at config._maxLockrange, so extra range
        // shows as the cap while the rank is still taken from the raw value.
        if (playerParameter._lockonRange > config._maxLockrange)
        {
            _machineStatusLabels[10].text = _machineStatusName[10] + _rankText + config._maxLockrange;
        }
        else
        {
            _machineStatusLabels[10].text = _machineStatusName[10] + _rankText + playerParameter._lockonRange;
        }

        // Lock-on time is 100 divided by processing speed, so a speed of 50 gives 2.00 s. Ranking
        // is inverted, so faster locks rank higher.
        _currentCalcVal = 100.0f / playerParameter._processingSpeed;
        _rankText = getStatusRank(_currentCalcVal, 0.5f, 2, true);
        _machineStatusLabels[11].text = _machineStatusName[11] + _rankText + _currentCalcVal.ToString("f2") + "s";

        //サイドブースト推力
        _currentCalcVal = Mathf.RoundToInt(Mathf.Log10(playerParameter._sideBoostForce * 0.1f / (_totalWeight * 3f) * 1500f) * 750);
        if (_currentCalcVal < 0)
        {
            _currentCalcVal = 0;
        }
        playerParameter._sideBoostAccel = _currentCalcVal;
        _rankText = getStatusRank(_currentCalcVal, 10, 300, false);
        _machineStatusLabels[12].text = _machineStatusName[12] + _rankText + _currentCalcVal;

        // Side boost cost is 30 percent of its force, rounded; for example, 200 gives 60.
        _currentCalcVal = Mathf.RoundToInt(playerParameter._sideBoostForce * 0.3f);
        playerParameter._sideBoostConsume = _currentCalcVal;
        _rankText = getStatusRank(_currentCalcVal, 50, 200, true);
        _machineStatusLabels[13].text = _machineStatusName[13] + _rankText + _currentCalcVal;

        //システムエラーリカバリー
        _currentCalcVal = 750 / playerParameter._processingSpeed;
        _rankText = getStatusRank(_currentCalcVal, 3.5f, 14, true);
        _machineStatusLabels[14].text = _machineStatusName[14] + _rankText + _currentCalcVal.ToString("f1") + "s";

        //吸収力
        _currentCalcVal = playerParameter._absorbEnergy * 1f;
        _machineStatusLabels[15].text = _machineStatusName[15] + _currentCalcVal.ToString("f0") + "%";

        // Labels 16 to 20 show the raw part totals without a rank.
        _machineStatusLabels[16].text = _machineStatusName[16] + playerParameter._thrust;

        _machineStatusLabels[17].text = _machineStatusName[17] + playerParameter._corneringForce;

        _machineStatusLabels[18].text = _machineStatusName[18] + playerParameter._boostForce;

        _machineStatusLabels[19].text = _machineStatusName[19] + playerParameter._sideBoostForce;

        _machineStatusLabels[20].text = _machineStatusName[20] + playerParameter._defaultGenerator;

        //バー
        StartCoroutine("moveBars");
    }

    public void refreshRightUnderStatusAssemble()
    {
        // Preview version of the machine refresh. It does not zero the deltas; it expects
        // playerParameter's _add fields to hold a pending change. Each stat is computed without
        // the change (previous) and with it (current); the base goes to playerParameter and the
        // difference to the matching _add field, and the label shows the current value with a
        // colored delta.
        if (config._language == 0)
        {
            _machineStatusName = _machineStatusNameJP;
        }
        else if (config._language == 1)
        {
            _machineStatusName = _machineStatusNameEN;
        }
        else if (config._language == 2)
        {
            _machineStatusName = _machineStatusNameCT;
        }
        else if (config._language == 3)
        {
            _machineStatusName = _machineStatusNameCS;
        }
        else if (config._language == 4)
        {
            _machineStatusName = _machineStatusNameKR;
        }
        string _rankText = string.Empty;
        string _colText = string.Empty;
        float _previousCalcVal = 0;
        float _currentCalcVal = 0;
        float _totalWeight = playerParameter._currentWeight + playerParameter._wWeightL + playerParameter._wWeightR;
        float _wPenalty = 2f - _totalWeight / playerParameter._maxWeight;
        // A penalty that includes the pending weight and max-weight changes, used only for the
        // current recharge value.
        float _wPenaltyWep = 2f - (_totalWeight + playerParameter._addCurrentWeight) / (playerParameter._maxWeight + playerParameter._addMaxWeight);

        //楯耐久
        _rankText = getStatusRank(playerParameter._maxHealth + playerParameter._addMaxHealth, 6000, 40000, false);

        if (playerParameter._addMaxHealth >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        // Positive or zero additions get one color tag and negative ones the red tag. The delta
        // follows in parentheses after the combined value.
        _machineStatusLabels[0].text = _machineStatusName[0] + _rankText + (playerParameter._maxHealth + playerParameter._addMaxHealth) + _colText + " ( " + (playerParameter._addMaxHealth) + " )";

        //重量
        _colText = string.Empty;
        if (_totalWeight + playerParameter._addCurrentWeight >= 20000f)
        {
            _colText = "[ff0000]";
        }
        else if (_totalWeight + playerParameter._addCurrentWeight >= 15000f)
        {
            _colText = "[ffbb00]";
        }
        _rankText = getStatusRank(_totalWeight + playerParameter._addCurrentWeight, 8500, 20000, true);
        // Shows the pending total over the pending limit, followed by the committed total and
        // limit in parentheses, e.g. 10500 / 11000 ( 10000 / 10000 ).
        _machineStatusLabels[1].text = _machineStatusName[1] + _rankText + _colText + (_totalWeight + playerParameter._addCurrentWeight) + " / " + (playerParameter._maxWeight + playerParameter._addMaxWeight) + " ( " + _totalWeight + " / " + playerParameter._maxWeight + " )";

        //最高速
        _previousCalcVal = Mathf.RoundToInt(Mathf.Log10(playerParameter._thrust * 0.3f / (_totalWeight * 2f) * 1200f) * 250f);
        _currentCalcVal = Mathf.RoundToInt(Mathf.Log10((playerParameter._thrust + playerParameter._addThrust) * 0.3f / ((_totalWeight + playerParameter._addCurrentWeight) * 2f) * 1200f) * 250f);
        if (_previousCalcVal < 50)
        {
            _previousCalcVal = 50;
        }
        if (_currentCalcVal < 50)
        {
            _currentCalcVal = 50;
        }
        if (_previousCalcVal > 190)
        {
            _previousCalcVal = 190 + (_previousCalcVal - 190) * 0.5f;
        }
        if (_currentCalcVal > 190)
        {
            _currentCalcVal = 190 + (_currentCalcVal - 190) * 0.5f;
        }
        // Stores the committed speed and the difference, so that moveBars' sum of base plus
        // addition equals the current value.
        playerParameter._maxSpeed = _previousCalcVal;
        playerParameter._addMaxSpeed = _currentCalcVal - _previousCalcVal;

        _rankText = getStatusRank(_currentCalcVal, 50, 240, false);
        if (playerParameter._addMaxSpeed >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[2].text = _machineStatusName[2] + _rankText + (playerParameter._maxSpeed + playerParameter._addMaxSpeed).ToString("f1") + _colText + " ( " + (playerParameter._addMaxSpeed).ToString("f1") + " )";

        //加速力
        _previousCalcVal = Mathf.RoundToInt(Mathf.Log10(playerParameter._thrust * 90 / _totalWeight) * 200 / _totalWeight * 9000) + Mathf.Log10(_totalWeight) * 7;
        _currentCalcVal = Mathf.RoundToInt(Mathf.Log10((playerParameter._thrust + playerParameter._addThrust) * 90 / (_totalWeight + playerParameter._addCurrentWeight)) * 200 / (_totalWeight + playerParameter._addCurrentWeight) * 9000) + Mathf.Log10((_totalWeight + playerParameter._addCurrentWeight)) * 7;
        if (_previousCalcVal < 30)
        {
            _previousCalcVal = 30;
        }
        if (_previousCalcVal > 120)
        {
            _previousCalcVal = 120 + (_previousCalcVal - 120) * 0.5f;
        }
        if (_currentCalcVal < 30)
        {
            _currentCalcVal = 30;
        }
        if (_currentCalcVal > 120)
        {
            _currentCalcVal = 120 + (_currentCalcVal - 120) * 0.5f;
        }
        playerParameter._acceleration = _previousCalcVal;
        playerParameter._addAcceleration = _currentCalcVal - _previousCalcVal;

        _rankText = getStatusRank(_currentCalcVal, 50, 190, false);
        if (_currentCalcVal - _previousCalcVal >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[3].text = _machineStatusName[3] + _rankText + _currentCalcVal.ToString("f1") + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f1") + " )";

        //コーナリング
        _previousCalcVal = Mathf.RoundToInt(Mathf.Log10(playerParameter._corneringForce * 0.1f / (_totalWeight * 2f) * 1200f) * 215) / 100f;
        _currentCalcVal = Mathf.RoundToInt(Mathf.Log10((playerParameter._corneringForce + playerParameter._addCorneringForce) * 0.1f / ((_totalWeight + playerParameter._addCurrentWeight) * 2f) * 1200f) * 215) / 100f;
        if (_previousCalcVal < 0)
        {
            _previousCalcVal = 0;
        }
        if (_currentCalcVal < 0)
        {
            _currentCalcVal = 0;
        }
        playerParameter._cornerring = _previousCalcVal;
        // The cornering delta is rounded again to hundredths, because both operands are already
        // hundredths and their float difference could otherwise show stray digits.
        playerParameter._addCornerring = Mathf.RoundToInt((_currentCalcVal - _previousCalcVal)*100)/100f;

        _rankText = getStatusRank(_currentCalcVal, 0.5f, 2f, false);
        if (_currentCalcVal - _previousCalcVal >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[4].text = _machineStatusName[4] + _rankText + _currentCalcVal + _colText + " ( " + playerParameter._addCornerring + " )";

        //最大エネルギー
        _rankText = getStatusRank(playerParameter._maxEnergy + playerParameter._addMaxEnergy, 200, 800, false);
        if (playerParameter._addMaxEnergy >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[5].text = _machineStatusName[5] + _rankText + (playerParameter._maxEnergy + playerParameter._addMaxEnergy) + _colText + " ( " + (playerParameter._addMaxEnergy) + " )";

        //エネルギ回復
        _previousCalcVal = Mathf.Log10(_wPenalty) * 300f + Mathf.Log10(playerParameter._defaultGenerator / 19.0f) * 145f;
        _currentCalcVal = Mathf.Log10(_wPenaltyWep) * 300f + Mathf.Log10((playerParameter._defaultGenerator + playerParameter._addDefaultGenerator) / 19.0f) * 145f;
        if (_previousCalcVal > 150)
        {
            _previousCalcVal = 150 + (_previousCalcVal - 150) * 0.5f;
        }
        if (_currentCalcVal > 150)
        {
            _currentCalcVal = 150 + (_currentCalcVal - 150) * 0.5f;
        }
        playerParameter._energyRecharge = _previousCalcVal;
        playerParameter._addEnergyRecharge = _currentCalcVal - _previousCalcVal;

        _rankText = getStatusRank(_currentCalcVal, 30, 175, false);
        if (_currentCalcVal - _previousCalcVal >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[6].text = _machineStatusName[6] + _rankText + _currentCalcVal.ToString("f2") + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f2") + " )";

        //ブースト推力
        _previousCalcVal = Mathf.RoundToInt((Mathf.Log10(playerParameter._boostForce * 0.15f) - 1.4f) * 235 - _totalWeight * 0.0027f);
        _currentCalcVal = Mathf.RoundToInt((Mathf.Log10((playerParameter._boostForce + playerParameter._addBoostForce) * 0.15f) - 1.4f) * 235 - (_totalWeight + playerParameter._addCurrentWeight) * 0.0027f);
        if (_previousCalcVal < 30)
        {
            _previousCalcVal = 30;
        }
        if (_previousCalcVal > 160)
        {
            _previousCalcVal = 160 + (_previousCalcVal - 160) * 0.5f;
        }
        if (_currentCalcVal < 30)
        {
            _currentCalcVal = 30;
        }
        if (_currentCalcVal > 160)
        {
            _currentCalcVal = 160 + (_currentCalcVal - 160) * 0.5f;
        }
        playerParameter._boostAccel = _previousCalcVal;
        playerParameter._addBoostAccel = _currentCalcVal - _previousCalcVal;

        _rankText = getStatusRank(_currentCalcVal, 40, 180, false);
        if (_currentCalcVal - _previousCalcVal >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[7].text = _machineStatusName[7] + _rankText + _currentCalcVal + _colText + " ( " + (_currentCalcVal - _previousCalcVal) + " )";

        //ブースト燃費
        _previousCalcVal = Mathf.RoundToInt(playerParameter._boostForce * 0.29f) + 35;
        _currentCalcVal = Mathf.RoundToInt((playerParameter._boostForce + playerParameter._addBoostForce) * 0.29f) + 35;
        playerParameter._boostConsume = _previousCalcVal;
        playerParameter._addBoostConsume = _currentCalcVal - _previousCalcVal;

        _rankText = getStatusRank(_currentCalcVal, 70, 520, true);
        // For consumption, a change of zero or less gets the favorable color, because spending
        // less energy is better.
        if (_currentCalcVal - _previousCalcVal <= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[8].text = _machineStatusName[8] + _rankText + _currentCalcVal.ToString("f0") + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f0") + " )";

        //腕重量
        _machineStatusLabels[9].text = _machineStatusName[9] + playerParameter._wWeightL.ToString("f0") + "(L) " + playerParameter._wWeightR.ToString("f0") + "(R)";

        //レーダー特性
        _rankText = getStatusRank(playerParameter._lockonRange + playerParameter._addLockonRange, 150, 800, false);
        if (playerParameter._addLockonRange >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        // The displayed range stops at config._maxLockrange, while the delta in parentheses still
        // shows the full uncapped addition.
        if (playerParameter._lockonRange + playerParameter._addLockonRange > config._maxLockrange)
        {
            _machineStatusLabels[10].text = _machineStatusName[10] + _rankText + config._maxLockrange + _colText + " ( " + (playerParameter._addLockonRange) + " )";
        }
        else
        {
            _machineStatusLabels[10].text = _machineStatusName[10] + _rankText + (playerParameter._lockonRange + playerParameter._addLockonRange) + _colText + " ( " + (playerParameter._addLockonRange) + " )";
        }

        _previousCalcVal = 100.0f / playerParameter._processingSpeed;
        _currentCalcVal = 100.0f / (playerParameter._addProcessingSpeed + playerParameter._processingSpeed);
        // The lock-on time gets shorter as speed rises, so a change of zero or less gets the
        // favorable color.
        if (_currentCalcVal - _previousCalcVal <= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _rankText = getStatusRank(_currentCalcVal, 0.5f, 2, true);
        _machineStatusLabels[11].text = _machineStatusName[11] + _rankText + _currentCalcVal.ToString("f2") + "s" + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f2") + "s )";

        //サイドブースト推力
        _previousCalcVal = Mathf.RoundToInt(Mathf.Log10(playerParameter._sideBoostForce * 0.1f / (_totalWeight * 3f) * 1500f) * 750);
        _currentCalcVal = Mathf.RoundToInt(Mathf.Log10((playerParameter._sideBoostForce + playerParameter._addSideBoostForce) * 0.1f / ((_totalWeight + playerParameter._addCurrentWeight) * 3f) * 1500f) * 750);
        if (_previousCalcVal < 0)
        {
            _previousCalcVal = 0;
        }
        if (_currentCalcVal < 0)
        {
            _currentCalcVal = 0;
        }
        playerParameter._sideBoostAccel = _previousCalcVal;
        playerParameter._addSideBoostAccel = _currentCalcVal - _previousCalcVal;

        _rankText = getStatusRank(_currentCalcVal, 10, 300, false);
        if (_currentCalcVal - _previousCalcVal >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[12].text = _machineStatusName[12] + _rankText + _currentCalcVal + _colText + " ( " + (_currentCalcVal - _previousCalcVal) + " )";

        _previousCalcVal = Mathf.RoundToInt(playerParameter._sideBoostForce * 0.3f);
        _currentCalcVal = Mathf.RoundToInt((playerParameter._sideBoostForce + playerParameter._addSideBoostForce) * 0.3f);
        playerParameter._sideBoostConsume = _previousCalcVal;
        playerParameter._addSideBoostConsume = _currentCalcVal - _previousCalcVal;

        _rankText = getStatusRank(_currentCalcVal, 50, 200, true);
        // Lower side boost cost is better, so the favorable color is used for a change of zero or
        // less.
        if (_currentCalcVal - _previousCalcVal <= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[13].text = _machineStatusName[13] + _rankText + _currentCalcVal + _colText + " ( " + (_currentCalcVal - _previousCalcVal) + " )";

        //システムエラーリカバリー
        _previousCalcVal = 750 / playerParameter._processingSpeed;
        _currentCalcVal = 750 / (playerParameter._addProcessingSpeed + playerParameter._processingSpeed);
        _rankText = getStatusRank(_currentCalcVal, 3.5f, 14, true);
        // Recovery time also improves as it falls, so the favorable color is used for a change of
        // zero or less.
        if (_currentCalcVal - _previousCalcVal <= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[14].text = _machineStatusName[14] + _rankText + _currentCalcVal.ToString("f1") + "s" + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f1") + "s )";

        //吸収力
        _previousCalcVal = playerParameter._absorbEnergy * 1f;
        _currentCalcVal = (playerParameter._absorbEnergy + playerParameter._addAbsorbEnergy) * 1f;
        if (_currentCalcVal - _previousCalcVal >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[15].text = _machineStatusName[15] + _currentCalcVal.ToString("f0") + "%" + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f0") + "% )";

        if (playerParameter._addThrust >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[16].text = _machineStatusName[16] + (playerParameter._thrust + playerParameter._addThrust) + _colText + " ( " + (playerParameter._addThrust) + " )";

        if (playerParameter._addCorneringForce >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[17].text = _machineStatusName[17] + (playerParameter._corneringForce + playerParameter._addCorneringForce) + _colText + " ( " + (playerParameter._addCorneringForce) + " )";

        if (playerParameter._addBoostForce >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[18].text = _machineStatusName[18] + (playerParameter._boostForce + playerParameter._addBoostForce) + _colText + " ( " + (playerParameter._addBoostForce) + " )";

        if (playerParameter._addSideBoostForce >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[19].text = _machineStatusName[19] + (playerParameter._sideBoostForce + playerParameter._addSideBoostForce) + _colText + " ( " + (playerParameter._addSideBoostForce) + " )";

        if (playerParameter._addDefaultGenerator >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _machineStatusLabels[20].text = _machineStatusName[20] + (playerParameter._defaultGenerator + playerParameter._addDefaultGenerator) + _colText + " ( " + (playerParameter._addDefaultGenerator) + " )";

        //バー
        StartCoroutine("moveBars");
    }

    private void initAddValues()
    {
        // Zeroes every pending machine delta so that a refresh, and the bars it starts, reflect
        // only the committed build.
        playerParameter._addMaxHealth = 0;
        playerParameter._addMaxWeight = 0;
        playerParameter._addCurrentWeight = 0;
        playerParameter._addMaxSpeed = 0;
        playerParameter._addAcceleration = 0;
        playerParameter._addCorneringForce = 0;
        playerParameter._addCornerring = 0;
        playerParameter._addBoostAccel = 0;
        playerParameter._addBoostConsume = 0;
        playerParameter._addBoostForce = 0;
        playerParameter._addSideBoostAccel = 0;
        playerParameter._addSideBoostConsume = 0;
        playerParameter._addSideBoostForce = 0;
        playerParameter._addMaxEnergy = 0;
        playerParameter._addDefaultGenerator = 0;
        playerParameter._addLockonRange = 0;
        playerParameter._addProcessingSpeed = 0;
        playerParameter._addEnergyRecharge = 0;
        playerParameter._addThrust = 0;
        playerParameter._addAbsorbEnergy = 0;
    }

    IEnumerator moveBars()
    {
        // Each target width is the stat divided by a fixed reference value, then multiplied by
        // 220. For example, shield 20000 / 20000 × 220 fills 220; the bars have no clamp, so
        // larger values grow wider.
        float[] _v = new float[21];
        _v[0] = (playerParameter._maxHealth + playerParameter._addMaxHealth) / 20000f * 220f;
        _v[1] = (playerParameter._currentWeight + playerParameter._addCurrentWeight + playerParameter._wWeightL + playerParameter._wWeightR) / 10875f * 220f;
        _v[2] = (playerParameter._maxSpeed + playerParameter._addMaxSpeed) / 180f * 220f;
        _v[3] = (playerParameter._acceleration + playerParameter._addAcceleration) / 98f * 220f;
        _v[4] = (playerParameter._cornerring + playerParameter._addCornerring) / 1.05f * 220f;
        _v[5] = (playerParameter._maxEnergy + playerParameter._addMaxEnergy) / 440f * 220;
        _v[6] = (playerParameter._energyRecharge + playerParameter._addEnergyRecharge) / 121f * 220f;
        _v[7] = (playerParameter._boostAccel + playerParameter._addBoostAccel) / 135f * 220f;
        _v[8] = (playerParameter._boostConsume + playerParameter._addBoostConsume) / 272f * 220f;
        _v[9] = (playerParameter._wWeightL + playerParameter._wWeightR) / 3300f * 220f;
        // Uses the same cap as the lock-on label, so the bar never shows range beyond
        // config._maxLockrange.
        if (playerParameter._lockonRange + playerParameter._addLockonRange > config._maxLockrange)
        {
            _v[10] = (config._maxLockrange) / 350f * 220f;
        }
        else
        {
            _v[10] = (playerParameter._lockonRange + playerParameter._addLockonRange) / 350f * 220f;
        }
        // The lock and recovery bars use the times, not processing speed, so a faster processor
        // draws shorter bars.
        float _ls = 100.0f / (playerParameter._processingSpeed + playerParameter._addProcessingSpeed);
        _v[11] = _ls / 1f * 220f;
        _v[12] = (playerParameter._sideBoostAccel + playerParameter._addSideBoostAccel) / 215f * 220f;
        _v[13] = (playerParameter._sideBoostConsume + playerParameter._addSideBoostConsume) / 126f * 220f;
        float _ert = 750.0f / (playerParameter._processingSpeed + playerParameter._addProcessingSpeed);
        _v[14] = (_ert) / 7.7f * 220f;
        _v[15] = (playerParameter._absorbEnergy + playerParameter._addAbsorbEnergy) / 10f * 220f;
        _v[16] = (playerParameter._thrust + playerParameter._addThrust) / 320f * 220f;
        _v[17] = (playerParameter._corneringForce + playerParameter._addCorneringForce) / 550f * 220f;
        _v[18] = (playerParameter._boostForce + playerParameter._addBoostForce) / 840f * 220f;
        _v[19] = (playerParameter._sideBoostForce + playerParameter._addSideBoostForce) / 420f * 220f;
        _v[20] = (playerParameter._defaultGenerator + playerParameter._addDefaultGenerator) / 96f * 220f;
        //バー描画変数
        float[] _bw = new float[21];
        // Each bar grows by one thirtieth of its target every frame, for 30 frames. For example, a
        // 220 target adds about 7.33 per frame, rounding to 7, 15, 22 and so on up to 220.
        for (int i = 0; i < 21; i++)
        {
            _bw[i] = _v[i] / 30f;
        }
        float[] _np = new float[21];
        for (int i = 0; i < 30; i++)
        {
            for (int j = 0; j < 21; j++)
            {
                _np[j] += _bw[j];
                _machineStatusBars[j].width = Mathf.RoundToInt(_np[j]);
            }
            yield return null;
        }
    }

    //武装ステータス表示・演算処理
    public void refreshRightUnderStatusWep()
    {
        // Computes the committed weapon stats after clearing pending weapon deltas, stores the
        // derived values in playerParameter, and sets the labels and bars. The _wRecharge and
        // _wCooling it stores are used as the previous values by
        // refreshRightUnderStatusAssembleWep.
        initAddValuesWep();
        if (config._language == 0)
        {
            _weaponStatusName = _weaponStatusNameJP;
        }
        else if (config._language == 1)
        {
            _weaponStatusName = _weaponStatusNameEN;
        }
        else if (config._language == 2)
        {
            _weaponStatusName = _weaponStatusNameCT;
        }
        else if (config._language == 3)
        {
            _weaponStatusName = _weaponStatusNameCS;
        }
        else if (config._language == 4)
        {
            _weaponStatusName = _weaponStatusNameKR;
        }
        string _rankText = string.Empty;
        float _currentCalcVal = 0;

        // Attack power feeds the other two: one attack costs 10 percent of power in energy, and
        // power × _wHeatCoe in heat. For example, base 1000 and coefficient 0.5 give 1500 power,
        // 150 energy and, with coefficient 0.1, 150 heat.
        playerParameter._wPow = playerParameter._wBasePow * (playerParameter._wPowCoe + 1.0f);
        playerParameter._wFireUsage = playerParameter._wPow * 0.1f;
        playerParameter._wFireHeat = playerParameter._wPow * playerParameter._wHeatCoe;

        //重量
        if (commonVariables._currentPlace == 4)
        {
            _rankText = getStatusRank(playerParameter._wWeightL, 540, 3950, true);
            _weaponStatusLabels[0].text = _weaponStatusName[0] + _rankText + playerParameter._wWeightL;
        }
        else
        {
            _rankText = getStatusRank(playerParameter._wWeightR, 540, 3950, true);
            _weaponStatusLabels[0].text = _weaponStatusName[0] + _rankText + playerParameter._wWeightR;
        }

        //シールド耐久
        _rankText = getStatusRank(playerParameter._wShield, 0, 4000, false);
        _weaponStatusLabels[1].text = _weaponStatusName[1] + _rankText + playerParameter._wShield;

        //武器威力
        _rankText = getStatusRank(playerParameter._wPow, 850, 14000, false);
        _weaponStatusLabels[2].text = _weaponStatusName[2] + _rankText + playerParameter._wPow;

        //弾速
        playerParameter._wSpd = playerParameter._wBaseSpd * (playerParameter._wSpdCoe + 1.0f);
        _rankText = getStatusRank(playerParameter._wSpd, 200, 550, false);
        _weaponStatusLabels[3].text = _weaponStatusName[3] + _rankText + playerParameter._wSpd;

        //リチャージ時間
        playerParameter._wRecharge = playerParameter._wFireUsage / (playerParameter._wGeneration - playerParameter._wUsage);
        if (playerParameter._wRecharge < 0.1f && playerParameter._wRecharge > 0)
        {
            playerParameter._wRecharge = 0.1f;
        }
        _rankText = getStatusRank(playerParameter._wRecharge, 0.3f, 8f, true);
        if (playerParameter._wRecharge <= 0)
        {
            _weaponStatusLabels[4].text = _weaponStatusName[4] + "none";
        }
        else
        {
            _weaponStatusLabels[4].text = _weaponStatusName[4] + _rankText + playerParameter._wRecharge.ToString("f2") + "s";
        }

        //排熱時間
        playerParameter._wCooling = playerParameter._wFireHeat / (playerParameter._wBaseCooling - playerParameter._wHeat);
        if (playerParameter._wCooling < 0.1f && playerParameter._wCooling > 0)
        {
            playerParameter._wCooling = 0.1f;
        }
        _rankText = getStatusRank(playerParameter._wCooling, 0.3f, 8f, true);
        if (playerParameter._wCooling <= 0)
        {
            _weaponStatusLabels[5].text = _weaponStatusName[5] + "none";
        }
        else
        {
            _weaponStatusLabels[5].text = _weaponStatusName[5] + _rankText + playerParameter._wCooling.ToString("f2") + "s";
        }

        //エネルギ容量
        _rankText = getStatusRank(playerParameter._wCapacity, 100, 800, false);
        _weaponStatusLabels[6].text = _weaponStatusName[6] + _rankText + playerParameter._wCapacity;

        //武器タイプ
        if (playerParameter._wType == 1)
        {
            _weaponStatusLabels[7].text = _weaponStatusName[7] + _weaponStatusSp[config._language, 2];
        }
        else if (playerParameter._wType == 2)
        {
            _weaponStatusLabels[7].text = _weaponStatusName[7] + _weaponStatusSp[config._language, 1];
        }
        else
        {
            _weaponStatusLabels[7].text = _weaponStatusName[7] + _weaponStatusSp[config._language, 0];
        }

        //誘導性能
        if (playerParameter._wHomingType == 1)
        {
            _weaponStatusLabels[8].text = _weaponStatusName[8] + _weaponStatusSp[config._language, 4];
        }
        else if (playerParameter._wHomingType == 2)
        {
            _weaponStatusLabels[8].text = _weaponStatusName[8] + _weaponStatusSp[config._language, 5];
        }
        else
        {
            _weaponStatusLabels[8].text = _weaponStatusName[8] + _weaponStatusSp[config._language, 6];
        }

        //飛距離
        playerParameter._wTime = playerParameter._wBaseTime + playerParameter._wTimeCoe;
        _rankText = getStatusRank(playerParameter._wTime, 2, 6, false);
        _weaponStatusLabels[9].text = _weaponStatusName[9] + _rankText + playerParameter._wTime.ToString("f2") + "s";

        //弾丸サイズ
        playerParameter._wBulletSize = playerParameter._wBaseBulletSize * (playerParameter._wPowCoe * 0.3f + 1.0f);
        _rankText = getStatusRank(playerParameter._wBulletSize, 0.8f, 3.5f, false);
        _weaponStatusLabels[10].text = _weaponStatusName[10] + _rankText + playerParameter._wBulletSize.ToString("f2");

        //弾丸重量
        playerParameter._wBulletWeight = playerParameter._wBaseBulletWeight * (playerParameter._wWeightCoe + 1.0f);
        _rankText = getStatusRank(playerParameter._wBulletWeight, 6, 40, false);
        _weaponStatusLabels[11].text = _weaponStatusName[11] + _rankText + playerParameter._wBulletWeight.ToString("f1");

        //弾丸衝撃力
        _rankText = getStatusRank((playerParameter._wSpd * playerParameter._wBulletWeight), 1200, 5000, false);
        _weaponStatusLabels[12].text = _weaponStatusName[12] + _rankText + (playerParameter._wSpd * playerParameter._wBulletWeight).ToString("f0");

        //発電機出力
        _weaponStatusLabels[13].text = _weaponStatusName[13] + playerParameter._wGeneration;

        //冷却性能
        _weaponStatusLabels[14].text = _weaponStatusName[14] + playerParameter._wBaseCooling;

        //常時消費
        _weaponStatusLabels[15].text = _weaponStatusName[15] + playerParameter._wUsage;

        //常時発熱
        _weaponStatusLabels[16].text = _weaponStatusName[16] + playerParameter._wHeat;

        //攻撃時消費
        _weaponStatusLabels[17].text = _weaponStatusName[17] + playerParameter._wFireUsage;

        //攻撃時発熱
        _weaponStatusLabels[18].text = _weaponStatusName[18] + playerParameter._wFireHeat;

        //上記2つから
        _currentCalcVal = playerParameter._wPow / Mathf.Max(playerParameter._wCooling, playerParameter._wRecharge);
        _rankText = getStatusRank(_currentCalcVal, 500, 3000, false);
        _weaponStatusLabels[19].text = _weaponStatusName[19] + _rankText + _currentCalcVal.ToString("f0");

        //上記2つ無視
        _currentCalcVal = playerParameter._wPow / playerParameter._wCooling;
        _rankText = getStatusRank(_currentCalcVal, 500, 3000, false);
        _weaponStatusLabels[20].text = _weaponStatusName[20] + _rankText + _currentCalcVal.ToString("f0");

        StartCoroutine("moveBarsWep");
    }
	
    public void refreshRightUnderStatusAssembleWep()
    {
        // Preview version of the weapon refresh. It compares the committed stats with the stats
        // including the pending _wAdd values, writes the derived deltas back into playerParameter,
        // and labels each stat with a colored difference. The order matters: _wAddPow, _wAddSpd
        // and _wAddBulletWeight must be computed before the fire usage, heat and impact values
        // that use them.
        if (config._language == 0)
        {
            _weaponStatusName = _weaponStatusNameJP;
        }
        else if (config._language == 1)
        {
            _weaponStatusName = _weaponStatusNameEN;
        }
        else if (config._language == 2)
        {
            _weaponStatusName = _weaponStatusNameCT;
        }
        else if (config._language == 3)
        {
            _weaponStatusName = _weaponStatusNameCS;
        }
        else if (config._language == 4)
        {
            _weaponStatusName = _weaponStatusNameKR;
        }
        string _rankText = string.Empty;
        string _colText = string.Empty;
        float _previousCalcVal = 0;
        float _currentCalcVal = 0;


        //重量
        if (playerParameter._wAddWeight <= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }

        if (commonVariables._currentPlace == 4)
        {
            _rankText = getStatusRank(playerParameter._wWeightL + playerParameter._wAddWeight, 540, 3950, true);
            _weaponStatusLabels[0].text = _weaponStatusName[0] + _rankText + (playerParameter._wWeightL + playerParameter._wAddWeight) + _colText + " ( " + (playerParameter._wAddWeight) + " )";
        }
        else
        {
            _rankText = getStatusRank(playerParameter._wWeightR + playerParameter._wAddWeight, 540, 3950, true);
            _weaponStatusLabels[0].text = _weaponStatusName[0] + _rankText + (playerParameter._wWeightR + playerParameter._wAddWeight) + _colText + " ( " + (playerParameter._wAddWeight) + " )";
        }

        //シールド耐久
        if (playerParameter._wAddShield >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _rankText = getStatusRank(playerParameter._wShield + playerParameter._wAddShield, 0, 4000, false);
        _weaponStatusLabels[1].text = _weaponStatusName[1] + _rankText + (playerParameter._wShield + playerParameter._wAddShield) + _colText + " ( " + (playerParameter._wAddShield) + " )";

        //武器威力
        _previousCalcVal = playerParameter._wBasePow * (playerParameter._wPowCoe + 1.0f);
        // Base and coefficient changes compound; for example, (1000 + 200) × (0.5 + 0.1 + 1) =
        // 1920 against 1500 gives a delta of 420.
        _currentCalcVal = (playerParameter._wBasePow + playerParameter._wAddBasePow) * (playerParameter._wPowCoe + playerParameter._wAddPowCoe + 1.0f);
        playerParameter._wAddPow = _currentCalcVal - _previousCalcVal;

        if (_currentCalcVal - _previousCalcVal >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _rankText = getStatusRank(_currentCalcVal, 850, 14000, false);
        _weaponStatusLabels[2].text = _weaponStatusName[2] + _rankText + _currentCalcVal.ToString("f0") + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f0") + " )";

        //弾速
        _previousCalcVal = playerParameter._wBaseSpd * (playerParameter._wSpdCoe + 1.0f);
        _currentCalcVal = (playerParameter._wBaseSpd + playerParameter._wAddBaseSpd) * (playerParameter._wSpdCoe + playerParameter._wAddSpdCoe + 1.0f);
        playerParameter._wAddSpd = _currentCalcVal - _previousCalcVal;

        if (_currentCalcVal - _previousCalcVal >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _rankText = getStatusRank(_currentCalcVal, 200, 550, false);
        _weaponStatusLabels[3].text = _weaponStatusName[3] + _rankText + _currentCalcVal.ToString("f0") + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f0") + " )";

        //リチャージ時間
        playerParameter._wAddFireUsage = playerParameter._wAddPow * 0.1f;
        _previousCalcVal = playerParameter._wFireUsage / (playerParameter._wGeneration - playerParameter._wUsage);
        _currentCalcVal = (playerParameter._wFireUsage + playerParameter._wAddFireUsage ) / (playerParameter._wGeneration + playerParameter._wAddGeneration - (playerParameter._wUsage + playerParameter._wAddUsage));
        if (_previousCalcVal < 0.1f && _previousCalcVal > 0)
        {
            _previousCalcVal = 0.1f;
        }
        if (_currentCalcVal < 0.1f && _currentCalcVal > 0)
        {
            _currentCalcVal = 0.1f;
        }
        // Logs every input of the recharge formula to the console on each preview.
        Debug.Log("CHARGE\nfUsage#" + playerParameter._wFireUsage + " afUsage#" + playerParameter._wAddFireUsage + " \nGen#" + playerParameter._wGeneration + " aGen#" + playerParameter._wAddGeneration + " \nUsage#" + playerParameter._wUsage + " aUsage#" + playerParameter._wAddUsage);
        // Stored so that moveBarsWep can draw the recharge bar at the base value plus this delta.
        playerParameter._wAddRecharge = _currentCalcVal - _previousCalcVal;

        _rankText = getStatusRank(_currentCalcVal, 0.3f, 8f, true);
        if (_currentCalcVal <= 0)
        {
            _weaponStatusLabels[4].text = _weaponStatusName[4] + "none";
        }
        else
        {
            if (_currentCalcVal - _previousCalcVal <= 0)
            {
                _colText = "[00ccff]";
            }
            else
            {
                _colText = "[ff0000]";
            }
            _weaponStatusLabels[4].text = _weaponStatusName[4] + _rankText + _currentCalcVal.ToString("f2") + "s" + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f2") + "s )";
        }

        //排熱時間
        playerParameter._wAddFireHeat = playerParameter._wAddPow * playerParameter._wHeatCoe;
        _previousCalcVal = playerParameter._wFireHeat / (playerParameter._wBaseCooling - playerParameter._wHeat);
        _currentCalcVal = (playerParameter._wFireHeat + playerParameter._wAddFireHeat) / (playerParameter._wBaseCooling + playerParameter._wAddBaseCooling - (playerParameter._wHeat + playerParameter._wAddHeat));
        if (_previousCalcVal < 0.1f && _previousCalcVal > 0)
        {
            _previousCalcVal = 0.1f;
        }
        if (_currentCalcVal < 0.1f && _currentCalcVal > 0)
        {
            _currentCalcVal = 0.1f;
        }
        playerParameter._wAddCooling = _currentCalcVal - _previousCalcVal;

        _rankText = getStatusRank(_currentCalcVal, 0.3f, 8f, true);
        if (_currentCalcVal <= 0)
        {
            _weaponStatusLabels[5].text = _weaponStatusName[5] + "none";
        }
        else
        {
            if (_currentCalcVal - _previousCalcVal <= 0)
            {
                _colText = "[00ccff]";
            }
            else
            {
                _colText = "[ff0000]";
            }
            _weaponStatusLabels[5].text = _weaponStatusName[5] + _rankText + _currentCalcVal.ToString("f2") + "s" + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f2") + "s )";
        }
        Debug.Log("COOL\nfHeat#" + playerParameter._wFireHeat + " afHeat#" + playerParameter._wAddFireHeat + " \nBcol#" + playerParameter._wBaseCooling + " aBcol#" + playerParameter._wAddBaseCooling + " \nHeat#" + playerParameter._wHeat + " aHeat#" + playerParameter._wAddHeat);

        //エネルギ容量
        if (playerParameter._wAddCapacity >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _rankText = getStatusRank(playerParameter._wCapacity + playerParameter._wAddCapacity, 100, 800, false);
        _weaponStatusLabels[6].text = _weaponStatusName[6] + _rankText + (playerParameter._wCapacity + playerParameter._wAddCapacity) + _colText + " ( " + (playerParameter._wAddCapacity) + " )";

        //武器種類
        if (playerParameter._wType == 1)
        {
            _weaponStatusLabels[7].text = _weaponStatusName[7] + _weaponStatusSp[config._language, 2];
        }
        else if (playerParameter._wType == 2)
        {
            _weaponStatusLabels[7].text = _weaponStatusName[7] + _weaponStatusSp[config._language, 1];
        }
        else
        {
            _weaponStatusLabels[7].text = _weaponStatusName[7] + _weaponStatusSp[config._language, 0];
        }

        //誘導性能
        if (playerParameter._wAddHomingFull >= 1)
        {
            _weaponStatusLabels[8].text = _weaponStatusName[8] + _weaponStatusSp[config._language, 5];
        }
        else if (playerParameter._wAddHomingHalf >= 1)
        {
            _weaponStatusLabels[8].text = _weaponStatusName[8] + _weaponStatusSp[config._language, 4];
        }
        else
        {
            _weaponStatusLabels[8].text = _weaponStatusName[8] + _weaponStatusSp[config._language, 6];
        }

        //飛距離
        _previousCalcVal = playerParameter._wBaseTime + playerParameter._wTimeCoe;
        // Pending changes to base time and to its coefficient both add directly to flight time.
        _currentCalcVal = playerParameter._wBaseTime + playerParameter._wAddBaseTime + (playerParameter._wTimeCoe + playerParameter._wAddTimeCoe);
        if (_currentCalcVal - _previousCalcVal >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _rankText = getStatusRank(_currentCalcVal, 2, 6, false);
        _weaponStatusLabels[9].text = _weaponStatusName[9] + _rankText + _currentCalcVal.ToString("f2") + "s" + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f2") + "s )";

        //弾丸サイズ
        _previousCalcVal = playerParameter._wBaseBulletSize * (playerParameter._wPowCoe * 0.3f + 1.0f);
        _currentCalcVal = (playerParameter._wBaseBulletSize + playerParameter._wAddBaseBulletSize) * ((playerParameter._wPowCoe + playerParameter._wAddPowCoe) * 0.3f + 1.0f);
        if (_currentCalcVal - _previousCalcVal >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _rankText = getStatusRank(_currentCalcVal, 0.8f, 3.5f, false);
        _weaponStatusLabels[10].text = _weaponStatusName[10] + _rankText + _currentCalcVal.ToString("f2") + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f2") + " )";

        //弾丸重量
        _previousCalcVal = playerParameter._wBaseBulletWeight * (playerParameter._wWeightCoe + 1.0f);
        _currentCalcVal = (playerParameter._wBaseBulletWeight + playerParameter._wAddBaseBulletWeight) * (playerParameter._wWeightCoe + playerParameter._wAddWeightCoe + 1.0f);
        // Stored so that the impact calculation below and moveBarsWep can use the pending bullet
        // weight.
        playerParameter._wAddBulletWeight = _currentCalcVal - _previousCalcVal;

        if (_currentCalcVal - _previousCalcVal >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _rankText = getStatusRank(_currentCalcVal, 6, 40, false);
        _weaponStatusLabels[11].text = _weaponStatusName[11] + _rankText + _currentCalcVal.ToString("f2") + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f2") + " )";

        //弾丸衝撃力
        _previousCalcVal = playerParameter._wSpd * playerParameter._wBulletWeight;
        // Both factors include their pending deltas. For example, (300 + 20) × (10 + 2) = 3840
        // against 3000 gives +840.
        _currentCalcVal = (playerParameter._wSpd + playerParameter._wAddSpd) * (playerParameter._wBulletWeight + playerParameter._wAddBulletWeight);
        if (_currentCalcVal - _previousCalcVal >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _rankText = getStatusRank(_currentCalcVal, 1200, 5000, false);
        _weaponStatusLabels[12].text = _weaponStatusName[12] + _rankText + _currentCalcVal.ToString("f0") + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f0") + " )";

        //発電機出力
        if (playerParameter._wAddGeneration >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _weaponStatusLabels[13].text = _weaponStatusName[13] + (playerParameter._wGeneration + playerParameter._wAddGeneration) + _colText + " ( " + (playerParameter._wAddGeneration) + " )";

        //冷却性能
        if (playerParameter._wAddBaseCooling >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _weaponStatusLabels[14].text = _weaponStatusName[14] + (playerParameter._wBaseCooling + playerParameter._wAddBaseCooling) + _colText + " ( " + (playerParameter._wAddBaseCooling) + " )";

        //常時消費
        if (playerParameter._wAddUsage <= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _weaponStatusLabels[15].text = _weaponStatusName[15] + (playerParameter._wUsage + playerParameter._wAddUsage) + _colText + " ( " + (playerParameter._wAddUsage) + " )";

        //常時発熱
        if (playerParameter._wAddHeat <= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _weaponStatusLabels[16].text = _weaponStatusName[16] + (playerParameter._wHeat + playerParameter._wAddHeat) + _colText + " ( " + (playerParameter._wAddHeat) + " )";

        //攻撃時消費
        if (playerParameter._wAddFireUsage <= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _weaponStatusLabels[17].text = _weaponStatusName[17] + (playerParameter._wFireUsage + playerParameter._wAddFireUsage).ToString("f0") + _colText + " ( " + (playerParameter._wAddFireUsage).ToString("f0") + " )";

        //攻撃時発熱
        if (playerParameter._wAddFireHeat <= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _weaponStatusLabels[18].text = _weaponStatusName[18] + (playerParameter._wFireHeat + playerParameter._wAddFireHeat).ToString("f0") + _colText + " ( " + (playerParameter._wAddFireHeat).ToString("f0") + " )";

        //上記2つから
        _currentRecharge = (playerParameter._wFireUsage + playerParameter._wAddFireUsage) / (playerParameter._wGeneration + playerParameter._wAddGeneration - (playerParameter._wUsage + playerParameter._wAddUsage));
        _currentCooling = (playerParameter._wFireHeat + playerParameter._wAddFireHeat) / (playerParameter._wBaseCooling + playerParameter._wAddBaseCooling - (playerParameter._wHeat + playerParameter._wAddHeat));
        // The previous DPS uses the _wCooling and _wRecharge from the last
        // refreshRightUnderStatusWep call.
        _previousCalcVal = playerParameter._wPow / Mathf.Max(playerParameter._wCooling, playerParameter._wRecharge);
        _currentCalcVal = (playerParameter._wPow + playerParameter._wAddPow )/ Mathf.Max(_currentCooling, _currentRecharge);
        if (_currentCalcVal - _previousCalcVal >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _rankText = getStatusRank(_currentCalcVal, 500, 3000, false);
        _weaponStatusLabels[19].text = _weaponStatusName[19] + _rankText + _currentCalcVal.ToString("f0") + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f0") + " )";

        //上記2つ無視
        _previousCalcVal = playerParameter._wPow / playerParameter._wCooling;
        _currentCalcVal = (playerParameter._wPow + playerParameter._wAddPow )/ _currentCooling;
        if (_currentCalcVal - _previousCalcVal >= 0)
        {
            _colText = "[00ccff]";
        }
        else
        {
            _colText = "[ff0000]";
        }
        _rankText = getStatusRank(_currentCalcVal, 500, 3000, false);
        _weaponStatusLabels[20].text = _weaponStatusName[20] + _rankText + _currentCalcVal.ToString("f0") + _colText + " ( " + (_currentCalcVal - _previousCalcVal).ToString("f0") + " )";

        StartCoroutine("moveBarsWep");
    }

	private void initAddValuesWep()
    {
        // Zeroes every pending weapon delta before a committed weapon refresh, and also in
        // currentlyBase.
        playerParameter._wAddBaseCooling = 0f;
        playerParameter._wAddBaseTime = 0f;
        playerParameter._wAddBulletImpact = 0f;
        playerParameter._wAddBulletSize = 0f;
        playerParameter._wAddBulletWeight = 0f;
        playerParameter._wAddCapacity = 0f;
        playerParameter._wAddCooling = 0f;
        playerParameter._wAddFireHeat = 0f;
        playerParameter._wAddFireUsage = 0f;
        playerParameter._wAddGeneration = 0f;
        playerParameter._wAddHeat = 0f;
        playerParameter._wAddPowCoe = 0f;
        playerParameter._wAddRecharge = 0f;
        playerParameter._wAddShield = 0f;
        playerParameter._wAddSpdCoe = 0f;
        playerParameter._wAddTimeCoe = 0f;
        playerParameter._wAddUsage = 0f;
        playerParameter._wAddWeight = 0f;
        playerParameter._wAddWeightCoe = 0f;
        playerParameter._wAddPow = 0f;
        playerParameter._wAddBasePow = 0f;
        playerParameter._wAddSpd = 0f;
        playerParameter._wAddTime = 0f;
        playerParameter._wAddBaseBulletSize = 0f;
        playerParameter._wAddBaseSpd = 0f;
        playerParameter._wAddBaseBulletWeight = 0f;

        // Seeds the homing flags from the weapon's own homing type, so that with no pending parts
        // the preview shows the same homing kind as the committed weapon.
        if (playerParameter._wHomingType == 1)
        {
            playerParameter._wAddHomingHalf = 1;
            playerParameter._wAddHomingFull = 0;
        } else if (playerParameter._wHomingType == 2)
        {
            playerParameter._wAddHomingHalf = 0;
            playerParameter._wAddHomingFull = 1;
        } else
        {
            playerParameter._wAddHomingHalf = 0;
            playerParameter._wAddHomingFull = 0;
        }

	}

    IEnumerator moveBarsWep()
    {
        // Same 30-frame growth as moveBars. The weight bar uses a different reference value for
        // the left weapon (place 4) than for the right.
        float[] _v = new float[21];
        if (commonVariables._currentPlace == 4)
        {
            _v[0] = (playerParameter._wWeightL + playerParameter._wAddWeight) / 2200f * 220f;
        }
        else
        {
            _v[0] = (playerParameter._wWeightR + playerParameter._wAddWeight) / 1500f * 220f;
        }
        _v[1] = (playerParameter._wShield + playerParameter._wAddShield) / 2000f * 220f;
        _v[2] = (playerParameter._wPow + playerParameter._wAddPow) / 2000f * 220f;
        _v[3] = (playerParameter._wSpd + playerParameter._wAddSpd) / 320f * 220f;
        _v[4] = (playerParameter._wRecharge + playerParameter._wAddRecharge) / 2f * 220f;
        _v[5] = (playerParameter._wCooling + playerParameter._wAddCooling) / 2f * 220f;
        _v[6] = (playerParameter._wCapacity + playerParameter._wAddCapacity) / 400f * 220f;
        // Entries 7 and 8 are computed as zero, so the weapon type and homing rows get zero-width
        // bars.
        _v[7] = (0) / 3f * 220f;
        _v[8] = (0) / 5f * 220f;
        float _time = playerParameter._wBaseTime + playerParameter._wAddBaseTime + (playerParameter._wTimeCoe + playerParameter._wAddTimeCoe);
        _v[9] = (_time) / 3f * 220f;
        float _size = playerParameter._wBaseBulletSize * ((playerParameter._wPowCoe + playerParameter._wAddPowCoe) * 0.5f + 1.0f);
        _v[10] = (_size) / 1.5f * 220f;
        float _wei = playerParameter._wBaseBulletWeight * (playerParameter._wWeightCoe + playerParameter._wAddWeightCoe + 1.0f);
        _v[11] = (_wei) / 30f * 220f;
        float _imp = (playerParameter._wSpd + playerParameter._wAddSpd) * (playerParameter._wBulletWeight + playerParameter._wAddBulletWeight);
        _v[12] = (_imp) / 4000f * 220f;
        _v[13] = (playerParameter._wGeneration + playerParameter._wAddGeneration) / 300f * 220f;
        _v[14] = (playerParameter._wBaseCooling + playerParameter._wAddBaseCooling) / 300f * 220f;
        _v[15] = (playerParameter._wUsage + playerParameter._wAddUsage) / 120f * 220f;
        _v[16] = (playerParameter._wHeat + playerParameter._wAddHeat) / 120f * 220f;
        _v[17] = (playerParameter._wFireUsage + playerParameter._wAddFireUsage) / 200f * 220f;
        _v[18] = (playerParameter._wFireHeat + playerParameter._wAddFireHeat) / 200f * 220f;
        // Both DPS bars use base plus delta for power and times, which matches the two DPS labels'
        // current values.
        float _dps = (playerParameter._wPow + playerParameter._wAddPow) / Mathf.Max(playerParameter._wCooling + playerParameter._wAddCooling, playerParameter._wRecharge + playerParameter._wAddRecharge);
        _v[19] = (_dps) / 2000f * 220f;
        _dps = (playerParameter._wPow + playerParameter._wAddPow) / (playerParameter._wCooling + playerParameter._wAddCooling);
        _v[20] = (_dps) / 2000f * 220f;

        //バー描画変数
        float[] _bw = new float[21];
        for (int i = 0; i < 21; i++)
        {
            _bw[i] = _v[i] / 30f;
        }
        float[] _np = new float[21];
        for (int i = 0; i < 30; i++)
        {
            for (int j = 0; j < 21; j++)
            {
                _np[j] += _bw[j];
                _weaponStatusBars[j].width = Mathf.RoundToInt(_np[j]);
            }
            yield return null;
        }
    }

    //各カテゴリからのランク換算＆ランクの色タグ変更処理
    private string getStatusRank(float _val, float _minVal, float _maxVal, bool _inv = true)
    {
        // The result is a color-tagged letter with a trailing space. F is the default when no band
        // matches.
        string _returnText = "[ff0033][F][-] ";
        float _min = _minVal;
        float _max = _maxVal;
        // The span from min to max is split into five equal bands. For example, 6000 to 40000
        // gives a band width of 6800.
        float _interval = (_max - _min) / 5.0f;

        //思考後：逆転判定を増やした感じです。
        if (!_inv)
        {
            // Higher is better here: at or above max is S, then each lower band steps down A, B,
            // C, D and E until min, and anything below min stays F. For example, 20000 in
            // 6000–40000 is at least 19600, which gives C.
            if (_val >= _max)
            {
                _returnText = "[00ccff][S][-] ";
            }
            else if (_val >= _max - _interval * 1)
            {
                _returnText = "[00ccff][A][-] ";
            }
            else if (_val >= _max - _interval * 2)
            {
                _returnText = "[33ff00][B][-] ";
            }
            else if (_val >= _max - _interval * 3)
            {
                _returnText = "[33ff00][C][-] ";
            }
            else if (_val >= _max - _interval * 4)
            {
                _returnText = "[33ff00][D][-] ";
            }
            else if (_val >= _max - _interval * 5)
            {
                _returnText = "[ff0033][E][-] ";
            }
        }
        else
        {
            // Lower is better here: at or below min is S, and each band upward steps down to E at
            // max, with anything above max as F. For example, weight 12000 in 8500–20000 (band
            // 2300) is at most 13100, which gives B.
            if (_val <= _min)
            {
                _returnText = "[00ccff][S][-] ";
            }
            else if (_val <= _min + _interval * 1)
            {
                _returnText = "[00ccff][A][-] ";
            }
            else if (_val <= _min + _interval * 2)
            {
                _returnText = "[33ff00][B][-] ";
            }
            else if (_val <= _min + _interval * 3)
            {
                _returnText = "[33ff00][C][-] ";
            }
            else if (_val <= _min + _interval * 4)
            {
                _returnText = "[33ff00][D][-] ";
            }
            else if (_val <= _min + _interval * 5)
            {
                _returnText = "[ff0033][E][-] ";
            }
        }

        return _returnText;
    }

    //ステータス詳細を開くのに必要な演算処理があるのでしばらく待つ
    IEnumerator showStatusDetail(bool sw)
    {
        // Marks a run as active so that the Z key cannot start another one. The flag is cleared
        // only after the 0.3 second delay on the opening path.
        _isCurrentlyShowStatusDetail = true;
		// true collapses everything at once and records the panels as closed. false slides the
		// first windows in, waits 0.3 seconds, then fades in the second windows and records the
		// panels as open.
		if (sw)
		{
			_showStatusDetail = false;
			_topColumn.PlayReverse();
			_machineStatusWindow01pos.PlayReverse();
			_machineStatusWindow02alpha.PlayReverse();
			_weaponStatusWindow01pos.PlayReverse();
			_weaponStatusWindow02alpha.PlayReverse();
		}
		else
		{
			_showStatusDetail = true;
			_topColumn.PlayForward();
			_machineStatusWindow01pos.PlayForward();
			_weaponStatusWindow01pos.PlayForward();
			yield return new WaitForSeconds(0.3f);
			_machineStatusWindow02alpha.PlayForward();
			_weaponStatusWindow02alpha.PlayForward();
		}
		_isCurrentlyShowStatusDetail = false;

        yield return null;
    }

    public void showRenameBox()
    {
        _machineNameInput.SetActive(true);
        // Opens the rename box prefilled with whichever machine, main or sub, is being built.
        if (commonVariables._asmCurrentBuildingIsMain)
        {
            _machineNameInputLabel.text = playerParameter._machineNameMain;
            _machineNameInputSc.value = playerParameter._machineNameMain;
        }
        else
        {
            _machineNameInputLabel.text = playerParameter._machineNameSub;
            _machineNameInputSc.value = playerParameter._machineNameSub;
        }
    }
    public void submitNewName()
    {
        // The name comes from the input label's text and goes into the main or sub slot, and into
        // the cache that Update shows as the title.
        if (commonVariables._asmCurrentBuildingIsMain)
        {
            playerParameter._machineNameMain = _machineNameInputLabel.text;
            _machineNameTmp = playerParameter._machineNameMain;
        }
        else
        {
            playerParameter._machineNameSub = _machineNameInputLabel.text;
            _machineNameTmp = playerParameter._machineNameSub;
        }
        _machineNameInput.SetActive(false);


        SoundManager.Instance.PlaySE(0);
    }
    public void refreshMachineName()
    {
        // Re-reads the title cache after a main/sub switch, so that Update shows the name of the
        // machine now being built.
        if (commonVariables._asmCurrentBuildingIsMain)
        {
            _machineNameTmp = playerParameter._machineNameMain;
        }
        else
        {
            _machineNameTmp = playerParameter._machineNameSub;
        }
    }

    public void showRenameBoxWep()
    {
        // An empty weapon name is replaced with a default before the box opens, so the input never
        // starts blank.
        if(playerParameter._wName == string.Empty)
        {
            playerParameter._wName = "new weapon";
        }
        _wepNameInput.SetActive(true);
        _wepNameInputLabel.text = playerParameter._wName;
        _wepNameInputSc.value = playerParameter._wName;
    }
    public void submitNewNameWep()
    {
        // Stores the new weapon name, closes the box, then has machineDesign save the current
        // build with it.
        playerParameter._wName = _wepNameInputLabel.text;
        _wepNameInput.SetActive(false);
        _machineDesign.svCurrently();

        SoundManager.Instance.PlaySE(0);
    }

    //機体を保存して終了
    public void svExit()
    {
        // In the weapon editors this plays the parts menu tween forward; otherwise it plays the
        // main menu back. Both paths unfreeze building.
        if (commonVariables._currentPlace >= 4)
        {
            _partsMenuTw.PlayForward();
        }
        else
        {
            _mainMenu.PlayReverse();
        }
        commonVariables._fleezeBuilding = false;
    }

    public void switchMainSub()
    {
        // Runs as a coroutine because the rebuild takes several frames to finish.
        StartCoroutine(switchMainSubProcess());
    }

    IEnumerator switchMainSubProcess()
    {
        // Holding the freeze counter makes loadingObjRefresh show the loading object, and waiting
        // one frame lets that take effect before the swap.
        commonVariables._fleezeControl++;
        yield return null;

        // Flips main/sub, then loads the chosen set's body, weapon and color codes into the
        // builders and shows the matching icon.
        commonVariables._asmCurrentBuildingIsMain = !commonVariables._asmCurrentBuildingIsMain;
        if (commonVariables._asmCurrentBuildingIsMain)
        {
            _machineDesign._buildMachine._partsCode = playerParameter._partsCodeMain;
            _machineDesign._buildWepL._partsCode = playerParameter._wepLCodeMain;
            _machineDesign._buildWepR._partsCode = playerParameter._wepRCodeMain;
            _machineDesign._buildData._colorCode = playerParameter._colorMain;
            _mainSubIcons[0].SetActive(true);
            _mainSubIcons[1].SetActive(false);
        }
        else
        {
            _machineDesign._buildMachine._partsCode = playerParameter._partsCodeSub;
            _machineDesign._buildWepL._partsCode = playerParameter._wepLCodeSub;
            _machineDesign._buildWepR._partsCode = playerParameter._wepRCodeSub;
            _machineDesign._buildData._colorCode = playerParameter._colorSub;
            _mainSubIcons[1].SetActive(true);
            _mainSubIcons[0].SetActive(false);
        }
        // Flags all three builders to rebuild from their new codes, and updates the cached title
        // name.
        _machineDesign._buildMachine._rebuildSw = true;
        _machineDesign._buildWepL._rebuildSw = true;
        _machineDesign._buildWepR._rebuildSw = true;
        refreshMachineName();

        yield return new WaitForSeconds(0.5f);

        // Forces repainting while the rebuild runs, then waits until the counter is back to 1,
        // meaning only this coroutine's own hold remains.
        commonVariables._alwaysRepaintMode = true;
        while (commonVariables._fleezeControl != 1)
        {
            yield return null;
        }

        // After a final 1.5 second wait, repaint mode is turned off and this coroutine's hold is
        // released.
        yield return new WaitForSeconds(1.5f);
        commonVariables._alwaysRepaintMode = false;
        commonVariables._fleezeControl--;
    }

	public void getCurrentPose() {

        //ポーズ反映
        string _bPartCode = _machineDesign._buildMachine._partsCode;
        // The last two characters of the body code hold the pose number; for example, a code
        // ending in 07 previews pose 7. The code ending in AL uses pose 1. int.Parse throws on any
        // other non-numeric ending, and Substring throws on codes shorter than two characters.
        string _posPartsCode = _bPartCode.Substring(_bPartCode.Length - 2);
        if (_posPartsCode != "AL")
        {
			//プレビューのポーズに反映
            setPoseInner(int.Parse(_posPartsCode), false);
            // The pose read from the code is stored directly, so a later savePose writes it back
            // unchanged unless a setPose button is used.
            _machinePoseNum = int.Parse(_posPartsCode);
        }
        else
        {
            setPoseInner(1, false);
            _machinePoseNum = 1;
        }
	}

    public void setPose01()
    {
        // setPose01 to setPose14 preview pose N and also store it, so that savePose writes it into
        // the parts code.
        setPoseInner(1, true);
    }
    public void setPose02()
    {
        setPoseInner(2, true);
    }
    public void setPose03()
    {
        setPoseInner(3, true);
    }
    public void setPose04()
    {
        setPoseInner(4, true);
    }
    public void setPose05()
    {
        setPoseInner(5, true);
    }
    public void setPose06()
    {
        setPoseInner(6, true);
    }
    public void setPose07()
    {
        setPoseInner(7, true);
    }
    public void setPose08()
    {
        setPoseInner(8, true);
    }
    public void setPose09()
    {
        setPoseInner(9, true);
    }
    public void setPose10()
    {
        setPoseInner(10, true);
    }
    public void setPose11()
    {
        setPoseInner(11, true);
    }
    public void setPose12()
    {
        setPoseInner(12, true);
    }
    public void setPose13()
    {
        setPoseInner(13, true);
    }
    public void setPose14()
    {
        setPoseInner(14, true);
    }

    private void setPoseInner(int _spn, bool _isSave)
    {

        // While a pose coroutine is running, the request is dropped entirely, so the stored pose
        // number does not change either.
        if (!_runningPose)
        {
            if (_isSave)
            {
                _machinePoseNum = _spn;
            }
            StartCoroutine(poseSet(7, _spn));
        }
    }

    public void savePose()
    {
        // Formats the pose as two digits, 7 becoming 07. A code whose last four characters are not
        // EDAL has its last two characters replaced, and an EDAL code gets 01 and the pose
        // appended, so ...EDAL with pose 3 becomes ...EDAL0103.
        string _v = _machinePoseNum.ToString("d2");
        string _targetPart = _machineDesign._buildMachine._partsCode;
        string _ssCode = _targetPart.Substring(_targetPart.Length - 4);
        if (_ssCode != "EDAL")
        {
            _targetPart = _targetPart.Substring(0, _targetPart.Length - 2) + _v;
        }
        else
        {
            _targetPart = _targetPart + "01" + _v;
        }

        // The new code goes to the main or sub slot and to the body builder, so both stay in step.
        if (commonVariables._asmCurrentBuildingIsMain)
        {
            playerParameter._partsCodeMain = _targetPart;
        }
        else
        {
            playerParameter._partsCodeSub = _targetPart;
        }
        _machineDesign._buildMachine._partsCode = _targetPart;

		// Resets the preview back to the base animation after saving, unless a pose transition is
		// still running.
		if (!_runningPose)
		{
			StartCoroutine(poseSet(0, 0));
		}
	}

    //メインメニューへ戻る
    public void moveMainmenu()
    {
        // Saves the last machine before the scene change. The loading scene is loaded with
        // mainMenu recorded as its destination.
        playerParameter.saveLastPlayerMachine();
        commonVariables._loadSceneName = "mainMenu";
        SceneManager.LoadScene("loading");
    }


    /// <summary>
    /// Sound handlers for the UI buttons: select uses effect 3, decide 0, cancel 2 and large decide
    /// 1.
    /// </summary>
    public void selectSE()
    {
        SoundManager.Instance.PlaySE(3);
    }
    public void decideSE()
    {
        SoundManager.Instance.PlaySE(0);
    }
	public void canselSE()
	{
		SoundManager.Instance.PlaySE(2);
	}
    public void decideLargeSE()
    {
        SoundManager.Instance.PlaySE(1);
    }
}
