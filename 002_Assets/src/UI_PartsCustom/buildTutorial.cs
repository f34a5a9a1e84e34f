/*
 * Drives a tutorial panel on a build screen. Start picks one of five parallel title/detail string
 * sets by config._language, shows the first topic and, at most once, shows a prompt offering help.
 * Topic buttons copy one title and detail into two labels. They then either loop a per-topic movie
 * through playMov or, for the two parameter pages, hide the movie and page through pairs of status
 * objects with a shared counter. Update watches whether the tutorial root is active and plays or
 * pauses the movie on the display texture when that changes, while OnEnable and OnDisable resume
 * or pause it when this component itself is toggled.
 */
using UnityEngine;
using System.Collections;

public class buildTutorial : MonoBehaviour
{
	private int _currentState;
	public GameObject _tutorialStart;
	/// <summary>
	/// Update polls this object's active state to start and pause the movie. confirmShowHelp opens
	/// it and closePanel hides it.
	/// </summary>
	public GameObject _tutorialRoot;
	public UILabel _titleLabel;
	public UILabel _detailLabel;
	/// <summary>
	/// playMov shows this for movie topics. btn09 and btn16 hide it, because their pages use
	/// _statusDetailTexts instead.
	/// </summary>
	public GameObject _movRoot;
	/// <summary>
	/// Four page objects: entries 0 and 1 are the two pages of the first parameter topic (btn09),
	/// and entries 2 and 3 are the pages of the second (btn16). playMov hides all four.
	/// </summary>
	public GameObject[] _statusDetailTexts;
	/// <summary>
	/// Which page of the open parameter topic is showing, 0 or 1. btn09_next and btn16_next share
	/// it, and opening either topic resets it to 0.
	/// </summary>
	private int _currentPartsDataNum;
	/// <summary>
	/// Display surface for topic movies. Its mainTexture is a _movTex entry, _noImgTexture, or
	/// whatever it started with, and every Play, Pause and Stop in this class acts on that texture.
	/// </summary>
	public UITexture _movPlace;
	/// <summary>
	/// playMov reads this by topic number, using entries 0–7 and 9–14, so the array needs at least
	/// 15 entries. A null entry makes that topic show _noImgTexture instead.
	/// </summary>
	public MovieTexture[] _movTex;
	public Texture _noImgTexture;
	/// <summary>
	/// Entry 0 is the prompt offering help, and entry 1 is a notice shown for four seconds after
	/// the prompt is declined.
	/// </summary>
	public GameObject[] _confirmHelp;
	/// <summary>
	/// Remembers whether Update last saw _tutorialRoot active, so Play and Pause run once per
	/// change instead of every frame.
	/// </summary>
	private bool _enableActOnce;

	/// <summary>
	/// _titles and _details point at one of the localized pairs below, chosen in Start. Every btn
	/// method reads through them, so the same index always gives a matching title and detail.
	/// </summary>
	private string[] _titles;
	private string[] _details;

	/// <summary>
	/// Each title and detail array holds 16 entries in the same topic order. Indexes 8 and 15 are
	/// the parameter pages, and their detail entries are empty because those topics show
	/// _statusDetailTexts instead of label text.
	/// </summary>
	private string[] _titlesJp = new string[]{
		"イントロダクション",
		"プリセットの活用",
		"モジュールの配置と削除",
		"可動ジョイント",
		"重量と操作性",
		"シールドとブレイク状態",
		"巡航速度",
		"ブースト",
		"資料：パラメータ一覧",
		"武器の構成",
		"攻撃力",
		"連射性能",
		"衝撃力",
		"命中性能",
		"武器タイプ",
		"資料：パラメータ一覧"
	};

	private string[] _titlesEn = new string[]{
		"Introduction",
		"Using Presets",
		"Setting/Removing Modules",
		"Articulating Joints",
		"Load/Operability",
		"Shield/Breakdown Status",
		"Cruising Speed",
		"Boost",
        "Parts Parameters",
		"Weapon Composition",
		"Attack Power",
		"Rapid Fire Capability",
		"Impact",
		"Direct Hit Capability",
		"Weapon Type",
		"Parts Parameters"
	};
    
    private string[] _titlesCt = new string[]{
        "介紹",
        "使用預置",
        "機體設置及移除機體",
        "活動式關節",
        "重量及操作性能",
        "護盾及故障狀態",
        "巡航速度",
        "推進",
        "資料：數值清單",
        "武器組成",
        "攻擊力",
        "連續射擊性能",
        "衝撃力",
        "命中性能",
        "武器種類",
        "資料：數值清單"
    };
    
    private string[] _titlesCs = new string[]{
        "介绍",
        "使用预设",
        "设置和移除组件",
        "活动接头",
        "负载和操作性",
        "护盾和故障状态",
        "巡航速度",
        "提升",
        "资料：参数列表",
        "武器构成",
        "攻击力",
        "快速开火能力",
        "冲击力",
        "直接命中能力",
        "武器类型",
        "资料：参数列表"
    };
    
    private string[] _titlesKr = new string[]{
        "소개",
        "프리셋 활용",
        "모듈 배치 및 제거",
        "가동 조인트",
        "중량과 조작성",
        "실드와 브레이크 상태",
        "순항속도",
        "부스트",
        "자료 : 파라미터 일람",
        "무기의 구성",
        "공격력",
        "연사 성능",
        "충격력",
        "명중 성능",
        "무기 타입",
        "자료 : 파라미터 일람"
    };
    
	/// <summary>
	/// The detail arrays must keep the same 16-entry order as the title arrays, since one index
	/// reads both. Bracketed hex codes closed by [-] are color tags that the label renders rather
	/// than prints.
	/// </summary>
	private string[] _detailsJp = new string[]{
"BREAK ARTS IIのカスタマイズシステムは従来の常識を覆すような体験を提供します。\n"+
"様々なモジュールや可動ジョイントを駆使し、貴方の思い描く理想のマシンを設計してください。",

"初心者の方はまずプリセットを活用してマシンをカスタマイズしてみましょう。\n"+
"もちろん、プリセットのまま使用しても全く問題ありません！",

"緑色のマーカーにモジュールを重ねると自動で吸着し、左クリックで確定します。\n"+
"確定する前にキーボードのA,Dで回転させることができます。\n"+
"選択中のモジュールはRキーで削除します。",

"可動ジョイントは特定の条件で動作するモジュールです。\n"+
"様々な面白いギミックを組み込んでみましょう！\n"+
"もちろん、それによって性能が変化することはありません。",

"基本的なモジュールには重量が設定されています。\n"+
"マシンの最大重量を超えることはできないので、最大重量を増やすモジュールを装備しましょう。\n"+
"現在の重量が増えることで強く慣性が働き操作性は悪化しますが、被弾衝撃に強くなるというメリットもあります。",

"マシンにはシールド値が設定されており、レース中に攻撃を受けこれが０になるとブレイク状態になります。\n"+
"ブレイク状態では一切の操作ができず、走行することはできません。\n"+
"再構築が完了するまでの時間がペナルティとして課せられます。",

"巡航速度とは、ブーストを使用していない際の移動速度のことです。\n"+
"最高速は推力と重量により決定され、加速力も同様に決定されますが、後者はより重量の影響を受けます。",

"ブーストとは、エネルギーを使用した高速移動のことです。\n"+
"ブースト推力と重量によってブースト加速力が決定されます。\n"+
"エネルギーの回復力や容量もブーストの使用感に大きく影響を与えます。",

"", //Parts Status

"本作では武器についても自由なカスタマイズが可能です。\n"+
"[00ccff][ジェネレータ][-]で生成したエネルギーを[ffff00][キャパシタ][-]に蓄え、[ff2222][エミッタ][-]が弾丸を生成します。\n"+
"攻撃時の発熱は[ff00ff][冷却装置][-]が排熱することで次の攻撃が可能になります。\n"+
"また必須ではありませんが、[44ff44][アンプ][-]を使用することで攻撃力や弾速を向上させることが可能になります。\n"+
"使用できない武器を作成することはできません。",

"攻撃力はエミッタの攻撃力と装着したアンプの性能によって変化します。\n"+
"攻撃力が高いほど弾丸のサイズも大きくなります。",

"連射性能はジェネレータの性能と冷却装置の性能によって決定されます。\n"+
"どちらかだけ優れていても連射性能は高くなりませんが、キャパシタの容量が大きいのであれば予め蓄えていたエネルギーを消費し、ジェネレータの性能を補うことが可能です。",

"衝撃力とは被弾した際に受ける衝撃の強さです。\n"+
"弾丸の重量と弾速によって決定されます。",

"命中性能は直接的に攻撃能力に影響する重要なパラメータです。\n"+
"これは武器の誘導タイプと弾速に大きく影響を受けます。\n"+
"誘導タイプは主に３種類あり、完全誘導、半誘導、無誘導となります。\n"+
"完全誘導かつ弾速が速いものが理論的には最も命中性能に優れた武器となります。",

"武器には３つのタイプがあり、それぞれ射撃、設置罠、近接となります。\n"+
"射撃はオーソドックスな遠距離射撃攻撃であり、最も使い勝手がよく初心者向けです。\n"+
"設置罠は後続の機体を妨害する罠を設置します。置き所を考える必要があるため、中級者向けです。\n"+
"最後に近接攻撃ですが、これはこのゲームを熟達するまで手を出すべきはありません。",

"" //Parts Status
	};

	private string[] _detailsEn = new string[]{
        "The BREAK ARTS II customization system provides for a previously inconceivable experience.\n"+
        "Use a wide range of modules and articulating joints to create the machine of your dreams.",

        "For beginners, first try using the presets as a base to customize your machine.\n"+
        "Don't worry - the presets can be fully used as-is, too!",

        "Place the module over a green marker for it to be automatically attached, and then confirm the attachment by left-clicking it.\n"+
        "Before confirmation, you can use and A and D keys on your keyboard to rotate the module.\n"+
        "You can deselect the module using the Delete/R key.",

        "Articulating joints are modules that are triggered during set actions.\n"+
        "This will not affect your machine's capabilities, so you can rest easy.\n"+
        "Experiment with them and see what cool animations you can come up with!",

        "Basic modules have a set load.\n"+
        "You cannot exceed your machine's maximum load, so try equipping a module to increase the maximum load.\n"+
        "The heavier your current load, the lower your maneuverability, but conversely you'll be less susceptible to hit impact.",

        "Your machine has a shield endurance parameter that falls with each hit sustained. Your machine will break down once this value hits 0.\n"+
        "During a breakdown, you will be unable to race until your machine's reconstruction completes (this may take a few seconds).",

        "Cruising speed is the speed at which you travel when not using Boost.\n"+
        "Your top speed is determined by thrust and load.\n"+
        "Acceleration is also determined by thrust and load, however it is more significantly influenced by your load.",

        "Boost uses energy to allow for extra high-speed movement.\n"+
        "Boost acceleration is decided by boost thrust and load.\n"+
        "Energy regeneration and reserves greatly affect Boost usage.",

        "", //Parts Status

        "In this game, you can also freely customize your weapons.\n"+
        "The energy created by the [00ccff][Generator][-] is stored in the [ffff00][Capacitor][-], and converted into bullets by the [ff2222][Emitter][-].\n"+
        "A follow up attack is possible once the heat is exhausted by the [ff00ff][Cooling System][-].\n"+
        "Also, while not required, using an [44ff44][Amplifier][-]\n"+
        "increases attack power and shot speed.\n"+
        "A weapon must be created from a viable combination of parts.",

        "Attack power changes in accordance with emitter attack power and amplifier parameters.\n"+
        "The higher your attack power, the larger your shots become.",

        "Rapid fire capability is determined by your generator and cooling system parameters.\n"+
        "You cannot get exemplary rapid fire capability if only one of the two is high spec. However, you can compensate by storing energy with a high capacity capacitor.",

        "Impact represents the strength of a shot's impact upon hit.\n"+
        "It is determined by shot load and shot speed.",

        "Direct hit capability is a crucial factor that directly affects attack power.\n"+
        "Direct hit capability is largely determined by a weapon's homing ability and shot speed.\n"+
        "There are three main types of homing weapons: Full-homing, semi-homing, and non-homing.\n"+
        "Theoretically, full-homing weapons with high shot speed will provide the best direct hit capability.",

        "There are three types of weapons: Projectiles, traps, and close-range.\n"+
        "Projectiles are for orthodox long-range shooting attacks, and are easiest to use for beginners.\n"+
        "Traps are used to trip up machines pursuing you. The strategic demands of placement make them an suited for intermediate-level play.\n"+
        "Use of close-range weapons, however, should be saved until one has otherwise mastered the game.",

        "" //Parts Status
	};
    
    private string[] _detailsCt = new string[]{
        "BREAK ARTS II設計系統給玩家提供了顛覆傳統的遊戲體驗。\n"+
        "利用各式各樣的機體以及活動式關節，創造出夢寐以求的機器人。",

        "對新手玩家來說，可先試著套用預先設置來創造你的機器人。\n"+
        "不用擔心－預置可按原樣使用！",

        "將綠色標誌放在機體上就能自動連接，點擊左鍵滑鼠就能確定連接。\n"+
        "確定之前，可以利用鍵盤上的A與D鍵來旋轉機體。\n"+
        "使用R鍵可以取消選擇該機體。",

        "活動式關節只能在特定條件下使用。\n"+
        "試著組合出酷炫的秘密裝置吧！\n"+
        "這並不影響機器人的性能，所以放手玩吧。",

        "基礎機體有一定的重量限制。\n"+
        "機器人不能超過最大重量，所以試著裝備其他組件來增加重量限制。\n"+
        "重量增加、移動靈活性下降，但也能讓你減少受到攻擊時的衝擊影響。",

        "機器人擁有固定的護盾值，在競賽中受到攻擊而歸零時而出現故障。\n"+
        "在故障期間就無法操作機器人或是無法繼續競賽。\n"+
        "作為懲罰在機體重組將會花費一些時間。",

        "巡航速度是指在沒有使用推進時的正常速度。\n"+
        "最大速度是由加速力與重量決定。 \n"+
        "加速力也如此，但加速力會受重量所影響較大。",

        "推進會消耗能量以獲得更高速的移動。\n"+
        "推進加速由提升推力與重量而定。\n"+
        "能量的回復力與容量將會大大的影響加速的使用。",

        "", //Parts Status

        "遊戲中也可以自由設計武器。\n"+
        "[能量儀]產生的能量存放在[電容器]，[發射器]產生砲彈。\n"+
        "攻擊所產生的熱能由[冷卻系統] 釋放，以進行下一波攻擊。\n"+
        "雖然並不是必須的，但可使用[放大器] 增加攻擊力與射擊速度。\n"+
        "另外，不能創造無法使用的武器。",

        "攻擊力隨著發射器攻擊與增幅器性能改變。\n"+
        "攻擊力越高，射出的砲彈口徑越大。",

        "連續射擊性能由能量儀與冷卻系統性能決定。\n"+
        "如果只有一個數值特別高，連續射擊性能也不會提高太多。\n"+
        "但是提高變容器容量並消耗儲存的能量，可以彌補能量儀的不足。",

        "衝擊力是指受到攻擊的力度。\n"+
        "由砲彈重量與射擊速度決定。",

        "命中性能是直接影響攻擊力的關鍵數值。\n"+
        "大幅受到武器的導引能力與射擊速度的影響。\n"+
        "導引武器有3種：全導引、半導引與非導引。\n"+
        "理論上，全導引武器配備高速射擊能力將會提供最佳命中性能。",

        "武器的種類有3種：射擊、陷阱、以及近距離攻擊型。\n"+
        "射擊是傳統長距離射擊攻擊，對於新手是最簡單使用的武器。\n"+
        "陷阱是用來絆住你身後的機甲，因為需要考量放置地點，所以具有中階難度。\n"+
        "最後，在你熟練遊戲操作之前不建議使用近距離攻擊。",

        "" //Parts Status
    };
    
    private string[] _detailsCs = new string[]{
        "BREAK ARTS II定制系统提供了一种突破常规不可思议的体验。\n"+
        "使用各种各样的组件和活动接头来创造你梦想的机甲。",

        "对于新手，请先尝试使用预设来定制你的机甲。别担心——预设可以完全的按原样使用！",

        "将绿色标记放在组件上以便自动捕捉，然后通过左键点击确认附加在机甲上。\n"+
        "在确认之前，可以使用键盘上的A和D键来旋转组件。\n"+
        "亦可以使用Delete键取消已选择组件。",

        "活动接头是指在特定条件下工作的组件。\n"+
        "试着组合它们成为各种很酷的家伙吧！\n"+
        "这不会影响你机甲的性能，因此你大可放心。",

        "基本组件有一个设定负载。你不能超过你机甲的最大负载，所以请尝试配备一个组件来增加最大负载。\n"+
        "负载越重，机动性就越差。但重型负载的好处是会让机甲不易受到攻击的冲击力所影响。",

        "机甲有设定的护盾值，在比赛中受到攻击而数值为0时，机甲会出现故障。 \n"+
        "在故障期间，将无法操作机甲，也不能继续比赛。\n"+
        "作为惩罚复原需要一点时间。",

        "巡航速度是指在不使用提升时的行驶速度。\n"+
        "最高速度取决于推力和负载，加速力也是如此。\n"+
        "但加速力會受负载的影响更大。",

        "提升是指使用能量来得到高速移动效果。 \n"+
        "提升加速力是由提升推力和负载來决定。\n"+
        "能量回复力和容量會极大影响提升的使用。",

        "", //Parts Status

        "在游戏中，玩家可以自由定制武器。 \n"+
        "将[发电机]创造的能量存储在[电容器]中，而[发射器]是能生成子弹。 \n"+
        "攻击时产生的热量由[冷却系统]释放，可准备下一波攻击。\n"+
        "虽然不是必需的，但可以使用[增幅器]来提高攻击力和射击速度。另外，不能创造无法使用的武器。",

        "攻击力随着发射器的攻击力和增幅器的性能而变化。\n"+
        "你的攻击力越高，射出的弹丸就变得越大。",

        "快速开火能力是由发电机和冷却系统的性能决定的。 \n"+
        "如果其中只有一个特别好，那快速开火能力不会增加特别多。\n"+
        "但是电容器变大并消耗储存的能量，就有可能抵补发电机的性能。",

        "冲击力代表击中时受到冲击的力度。\n"+
        "这是由弹丸重量和射击速度决定的。",

        "直接命中能力是直接影响攻击力的关键参数。\n"+
        "这很大程度上受到武器的制导能力和射击速度的影响。\n"+
        "制导武器主要类型有三种：全制导、半制导和非制导。\n"+
        "理论上，具备高射击速度的全制导武器将提供最佳的直接命中能力。",

        "有三种类型的武器：射弹丶陷阱和近距离。 \n"+
        "射弹是传统的远程射击攻击，对初学者来说最容易使用。 \n"+
        "陷阱是用来干扰你身后的机甲。由于必须考虑怎样安置来干扰劲敌，因此它们属于中等难度。 \n"+
        "最后，除非你已经掌握了游戏技巧，否则不建议使用近距离武器。",

        "" //Parts Status
    };
        
    private string[] _detailsKr = new string[]{
        "BREAK ARTS II 의 커스터마이즈 시스템은 지금까지의 상식을 뛰어넘는 체험을 제공합니다. \n"+
        "여러 종류의 모듈과 가동 조인트를 구사하여, 당신이 상상하는 이상적인 머신을 설계하십시오.",

        "초보자라면 먼저 프리셋을 활용하여 머신을 커스터마이즈 해보십시오.\n"+
        "물론, 프리셋을 그대로 사용해도 아무것도 문제되지는 않습니다!",

        "녹색 마커에 모듈이 접근하면 자동으로 장착되며, 왼쪽 클릭으로 모듈 장착을 확정합니다. \n"+
        "확정하기 전에는 키보드의 A,D 키를 눌러서 회전 시킬 수 있습니다.\n"+
        "선택중인 모듈은 딜리트 키를 눌러 삭제할 수 있습니다.",

        "가동 조인트는 특정 조건하에서 동작하는 모듈입니다.\n"+
        "여러 종류의 흥미로운 모듈을 장착해 보십시오!\n"+
        "물론, 조인트 장착에 의해서 성능이 변화하지는 않습니다.",

        "기본적인 모듈에는 중량이 설정되어 있습니다.\n"+
        "머신의 최대 중량을 넘어선 설계는 불가능합니다. 최대중량을 늘리는 모듈을 장착해 봅시다.\n"+
        "최대 중량이 늘어나면 주행시의 관성도 증가하여 조작성이 악화하나, 피탄충격에는 강해지는 장점이 있습니다.",

        "머신에는 실드치가 설정되어 있으며, 레이스 중에 공격을 받아 실드치가 0이 되면 브레이크 상태가 됩니다. \n"+
        "브레이크 상태에서는 모든 조작과 주행이 불가능하며, 머신을 재구축할때까지 시간 페널티를 받게 됩니다.",

        "순항속도는, 부스트를 사용하지 않을때의 이동속도입니다.\n"+
        "최고속도는 추력과 중량에 따라 결정되며, 가속력도 동일하게 결정되지만, 가속력은 최고속도보다 중량의 영향을 강하게 받습니다.",

        "부스트는 에너지를 소비하는 고속이동을 말합니다.\n"+
        "부스트 추력과 중량에 따라 부스트 가속력이 결정됩니다.\n"+
        "에너지 회복력이나 용량 또한 부스트의 사용감에 큰 영향을 미칩니다.",

        "", //Parts Status

        "본 작품에서는 무기도 자유롭게 커스터마이즈가 가능합니다.\n"+
        "[제네레이터]에서 생성한 에너지를 [캐퍼시터]에 저장하여, [이미터] 가 탄환을 생성합니다.\n"+
        "공격시에 발생한 열을[냉각장치] 가 냉각하면 다음 공격이 가능해집니다.\n"+
        "또한 필수 모듈은 아니지만, [앰프] 를 장착하면 공격력과 탄속을 향상시킬 수도 있습니다.\n"+
        "공격이 불가능한 무기는 제작할 수 없습니다.",

        "공격력은 이미터의 공격력과 장착하고 있는 앰프의 성능에 따라 변화합니다.\n"+
        "공격리 높을수록 탄환의 크기가 커집니다.",

        "연사성능은 제네레이터의 성능과 냉각장치의 성능에 따라 결정됩니다.\n"+
        "어느 한쪽만 높다고해서 연사성능이 높아지지는 않지만, 캐퍼시터의 용량이 클 경우, 미리 충전한 에너지를 소비하여 제네레이터의 성능을 보완할 수 있습니다.",

        "충격력은 피탄했을때 받는 충격의 강도를 나타냅니다.\n"+
        "탄환의 중량과 탄속에 따라 결정됩니다.",

        "명중성능은 공격력에 직접적으로 영향을 미치는 중요한 패러미터입니다.\n"+
        "명중성능은 무기의 유도 타입과 탄속에 크게 영향을 받습니다.\n"+
        "유도 타입은 완전유도, 반유도, 무유도의 3종류가 존재합니다. \n"+
        "이론상으로는 완전유도이며 탄속이 빠른 무기가 가장 명중률이 우수한 무기입니다.",

        "무기에는 사격, 설치형 트랩, 근접의 3 종류가 존재합니다.\n"+
        "사격은 일반적인 우너거리 사격무기이며, 초보자에게도 적절한, 가장 사용하기 편한 무기입니다.\n"+
        "설치형 트랩은 뒤따르는 기체를 방해하는 트랩을 설치합니다.설치할 타이밍을 판단해야 하므로 중급자에게 적절합니다.\n"+
        "마지막으로 근접무기가 있습니다만, 이 타입은 게임에 익숙해지기 전까지는 손을 대지 않는것이 좋습니다.",

        "" //Parts Status
    };
    
    void Start()
    {
        // Start expects config._language to be 0 to 4, since the first topic is read from _titles
        // right after this chain.
        if(config._language == 0){
            _titles = _titlesJp;
            _details = _detailsJp;
        }
        else if(config._language == 1){  
            _titles = _titlesEn;
            _details = _detailsEn;
        }
        else if(config._language == 2){  
            _titles = _titlesCt;
            _details = _detailsCt;
        }
        else if(config._language == 3){  
            _titles = _titlesCs;
            _details = _detailsCs;
        }
        else if(config._language == 4){  
            _titles = _titlesKr;
            _details = _detailsKr;
        }
        
        // Shows topic 0 as the opening page. playMov is not called here, so _movPlace keeps
        // whatever texture it already has until a topic button is pressed.
        _titleLabel.text = _titles[0];
        _detailLabel.text = _details[0];
        
        // The help prompt appears at most once per session, through
        // commonVariables._assemHelpShowOnce, and only while the saved "SBT" value is still 0.
        // When config._isGameSaving is false the 1 is never stored, so the prompt returns in a
        // later session but still not twice in one.
        if(!commonVariables._assemHelpShowOnce){
            if(SaveData.GetInt("SBT",0) == 0){
                _confirmHelp[0].SetActive(true);
                commonVariables._assemHelpShowOnce = true;
                if(config._isGameSaving){
                    SaveData.SetInt("SBT",1);
                }
            }
        }
    }

    void Update()
    {
        // Edge-triggered on the root's active state. When the root turns active, the movie already
        // on _movPlace is looped and played once; when it turns inactive, the movie is paused
        // once.
        if(_tutorialRoot.activeInHierarchy){
            if(!_enableActOnce){
                _enableActOnce = true;
                // The check compares the exact runtime type name, so a static texture such as
                // _noImgTexture, or no texture at all, skips playback.
                if(_movPlace.mainTexture != null && _movPlace.mainTexture.GetType().FullName == "UnityEngine.MovieTexture"){
                    MovieTexture mt = (MovieTexture) _movPlace.mainTexture;
                    mt.loop = true;
                    mt.Play();
                }  
            }
        }
        else{
            // Pausing rather than stopping keeps the playback position, so reopening the root
            // resumes the movie where it left off.
            if(_enableActOnce){
                _enableActOnce = false;
                if(_movPlace.mainTexture != null && _movPlace.mainTexture.GetType().FullName == "UnityEngine.MovieTexture"){
                    MovieTexture mt = (MovieTexture) _movPlace.mainTexture;
                    mt.Pause();
                }
            }
        }
    }
    
    /// <summary>
    /// Pauses when this component is disabled. _enableActOnce keeps its value, so Update will not
    /// run Play again on its own after re-enabling.
    /// </summary>
    void OnDisable()
    {
        if(_movPlace.mainTexture != null && _movPlace.mainTexture.GetType().FullName == "UnityEngine.MovieTexture"){
            MovieTexture mt = (MovieTexture) _movPlace.mainTexture;
            mt.Pause();
        }
    }    
    
    /// <summary>
    /// _enableActOnce may still be true from before the disable, in which case Update would not
    /// restart the movie. This resumes it directly when the root is still active.
    /// </summary>
    void OnEnable()
    {
        if(_tutorialRoot.activeInHierarchy && _movPlace.mainTexture != null && _movPlace.mainTexture.GetType().FullName == "UnityEngine.MovieTexture"){
            MovieTexture mt = (MovieTexture) _movPlace.mainTexture;
            mt.Play();
        }        
    }
    
    /// <summary>
    /// Accepting the prompt hides it and opens the tutorial root. The next Update then starts any
    /// movie already on _movPlace.
    /// </summary>
    public void confirmShowHelp(){
        _confirmHelp[0].SetActive(false);
        _tutorialRoot.SetActive(true);
    }
    
    /// <summary>
    /// Runs as a coroutine so the notice can be hidden after a delay without blocking the caller.
    /// </summary>
    public void confirmCloseHelp(){
        StartCoroutine(confirmCloseProcess());
    }
    
    private IEnumerator confirmCloseProcess(){
        _confirmHelp[0].SetActive(false);
        _confirmHelp[1].SetActive(true);
        
        // The notice in _confirmHelp[1] stays visible for four seconds of scaled game time before
        // it is hidden.
        yield return new WaitForSeconds(4.0f);
        
        _confirmHelp[1].SetActive(false);
    }

    /// <summary>
    /// btn01 to btn08 and btn10 to btn15 each show the topic at their number minus one. They copy
    /// that title and detail and pass the same index to playMov; for example, btn10 uses index 9
    /// for title, detail and _movTex.
    /// </summary>
    public void btn01(){
        _titleLabel.text = _titles[0];
        _detailLabel.text = _details[0];
        
        playMov(0);
    }
    
    public void btn02(){
        _titleLabel.text = _titles[1];
        _detailLabel.text = _details[1];
        
        playMov(1);
    }
    
    public void btn03(){
        _titleLabel.text = _titles[2];
        _detailLabel.text = _details[2];
        
        playMov(2);
    }    

    public void btn04(){
        _titleLabel.text = _titles[3];
        _detailLabel.text = _details[3];
        
        playMov(3);
    }    

    public void btn05(){
        _titleLabel.text = _titles[4];
        _detailLabel.text = _details[4];
        
        playMov(4);
    }    

    public void btn06(){
        _titleLabel.text = _titles[5];
        _detailLabel.text = _details[5];
        
        playMov(5);
    }    
    
    public void btn07(){
        _titleLabel.text = _titles[6];
        _detailLabel.text = _details[6];
        
        playMov(6);
    }    
    
    public void btn08(){
        _titleLabel.text = _titles[7];
        _detailLabel.text = _details[7];
        
        playMov(7);
    }    
    
    /// <summary>
    /// Opens the first parameter topic, index 8. Its detail entry is empty, so the label is
    /// cleared, the movie is stopped and hidden, and page 0 of _statusDetailTexts is shown.
    /// </summary>
    public void btn09(){
        _titleLabel.text = _titles[8];
        _detailLabel.text = string.Empty;
        
        // Stop, unlike Pause, rewinds the movie, so returning to a movie topic starts it from the
        // beginning.
        if(_movPlace.mainTexture != null && _movPlace.mainTexture.GetType().FullName == "UnityEngine.MovieTexture"){
            MovieTexture mt = (MovieTexture) _movPlace.mainTexture;
            mt.Stop();
        }
        
        _movRoot.SetActive(false);
        
        // Hides the other three pages before showing entry 0, so only one page is visible
        // whichever topic was open before.
        _statusDetailTexts[1].SetActive(false);
        _statusDetailTexts[2].SetActive(false);
        _statusDetailTexts[3].SetActive(false);
        _statusDetailTexts[0].SetActive(true);
        // Resetting the counter makes the first btn09_next press move to page 1.
        _currentPartsDataNum = 0;
    }
    
    /// <summary>
    /// Cycles 0→1→0. From 0 the increment gives 1 and entry 1 is shown; from 1 it gives 2, wraps to
    /// 0, and entry 0 is shown again. Only entries 0 and 1 are touched, so btn09's topic is
    /// expected to be the one open.
    /// </summary>
    public void btn09_next(){
        _currentPartsDataNum++;
        if(_currentPartsDataNum == 2){
            _currentPartsDataNum = 0;
        }
        
        if(_currentPartsDataNum == 0){
            _statusDetailTexts[0].SetActive(true);
            _statusDetailTexts[1].SetActive(false);
        }
        else{
            _statusDetailTexts[1].SetActive(true);
            _statusDetailTexts[0].SetActive(false);
        }
    }
    
    public void btn10(){
        _titleLabel.text = _titles[9];
        _detailLabel.text = _details[9];
        
        playMov(9);
    }    
    
    public void btn11(){
        _titleLabel.text = _titles[10];
        _detailLabel.text = _details[10];
        
        playMov(10);        
    }    
    
    public void btn12(){
        _titleLabel.text = _titles[11];
        _detailLabel.text = _details[11];
        
        playMov(11);        
    }    
    
    public void btn13(){
        _titleLabel.text = _titles[12];
        _detailLabel.text = _details[12];
        
        playMov(12);        
    }    
    
    public void btn14(){
        _titleLabel.text = _titles[13];
        _detailLabel.text = _details[13];
        
        playMov(13);        
    }    
    
    public void btn15(){
        _titleLabel.text = _titles[14];
        _detailLabel.text = _details[14];
        
        playMov(14);        
    }    
    
    /// <summary>
    /// Same as btn09 but for index 15: it shows entry 2 of _statusDetailTexts and hides entries 0,
    /// 1 and 3.
    /// </summary>
    public void btn16(){
        _titleLabel.text = _titles[15];
        _detailLabel.text = string.Empty;
        
        if(_movPlace.mainTexture != null && _movPlace.mainTexture.GetType().FullName == "UnityEngine.MovieTexture"){
            MovieTexture mt = (MovieTexture) _movPlace.mainTexture;
            mt.Stop();
        }
        
        _movRoot.SetActive(false);
        
        _statusDetailTexts[0].SetActive(false);
        _statusDetailTexts[1].SetActive(false);
        _statusDetailTexts[3].SetActive(false);
        _statusDetailTexts[2].SetActive(true);
        _currentPartsDataNum = 0;
    }
    
    /// <summary>
    /// Mirror of btn09_next over entries 2 and 3, driven by the same counter that btn16 resets to
    /// 0. From 0 it moves to page 3, and pressing again wraps back to page 2.
    /// </summary>
    public void btn16_next(){
        _currentPartsDataNum++;
        if(_currentPartsDataNum == 2){
            _currentPartsDataNum = 0;
        }
        
        if(_currentPartsDataNum == 0){
            _statusDetailTexts[2].SetActive(true);
            _statusDetailTexts[3].SetActive(false);
        }
        else{
            _statusDetailTexts[3].SetActive(true);
            _statusDetailTexts[2].SetActive(false);
        }
    }
    
    /// <summary>
    /// Switches to a movie topic. It hides all four parameter pages, shows the movie area, and
    /// stops whatever movie is on _movPlace. It then loops _movTex[num] from the start, or shows
    /// _noImgTexture when that slot is null. num must be a valid _movTex index.
    /// </summary>
    private void playMov(int num){
        _statusDetailTexts[0].SetActive(false);
        _statusDetailTexts[1].SetActive(false);
        _statusDetailTexts[2].SetActive(false);
        _statusDetailTexts[3].SetActive(false);
        
        _movRoot.SetActive(true);
        
        // The old movie is stopped before the texture is replaced, so switching topics does not
        // leave an unseen movie playing.
        if(_movPlace.mainTexture != null && _movPlace.mainTexture.GetType().FullName == "UnityEngine.MovieTexture"){
            MovieTexture mt = (MovieTexture) _movPlace.mainTexture;
            mt.Stop();
        }
        
        // The cast cannot fail here because _movTex only holds MovieTexture entries.
        if(_movTex[num] != null){
            _movPlace.mainTexture = _movTex[num];
            MovieTexture mt = (MovieTexture) _movPlace.mainTexture;
            mt.loop = true;
            mt.Play();
        }
        else{
            _movPlace.mainTexture = _noImgTexture;
        }            
    }
    
    /// <summary>
    /// Hides the tutorial root, which makes the next Update pause the movie, and sets
    /// commonVariables._fleezeBuilding back to false.
    /// </summary>
    public void closePanel(){
        _tutorialRoot.SetActive(false);
        
        commonVariables._fleezeBuilding = false;
    }
}
