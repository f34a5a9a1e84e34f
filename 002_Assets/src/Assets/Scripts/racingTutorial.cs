/*
 * Shows an in-race help panel whose entries each pair a title, a body text and a looping movie.
 * When the race signals that the tutorial should be offered, the game is frozen and a confirmation
 * prompt appears. Accepting opens the panel, and the entry buttons either write text from
 * per-language arrays chosen in Start or hand localization keys to the UILocalize components.
 * playMov swaps the movie on the shared texture slot. Update, OnEnable and OnDisable pause and
 * resume that movie as the panel or component is hidden and shown again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The public btn and confirm methods are called from outside, presumably by UI events, while the
/// prompt and panel objects are assigned in the inspector.
/// </summary>
public class racingTutorial : MonoBehaviour {

	int			_currentState = 0;
	public GameObject	_tutorialStart;

	public GameObject	_tutorialRoot;

	public UILabel	_titleLabel;
	public UILabel	_detailLabel;

	/// <summary>
	/// Parent object of the movie display; playMov activates it before it swaps the texture.
	/// </summary>
	public GameObject	_movRoot;
	int			_currentPartsDataNum = 0;
	/// <summary>
	/// Shared display slot whose mainTexture is either the current MovieTexture or _noImgTexture,
	/// so every access checks the runtime type before casting.
	/// </summary>
	public UITexture	_movPlace;
	/// <summary>
	/// Indexed by playMov with values 0 to 20, so it needs at least 21 slots; a null slot shows
	/// _noImgTexture instead.
	/// </summary>
	public MovieTexture[] 	_movTex;
	public Texture		_noImgTexture;
	
	public GameObject	_poseMenu;
	public UILocalize	_localize;
	public UILocalize	_localizeTitle;
	public UIScrollView	_scrollMenu;
	/// <summary>
	/// Index 0 is the prompt asking whether to open help, and index 1 is the notice shown for four
	/// seconds after declining.
	/// </summary>
	public GameObject[]	_confirmHelp;
	/// <summary>
	/// Remembers whether the tutorial root was active on the previous Update, so the movie is
	/// resumed or paused once per change rather than every frame.
	/// </summary>
	bool				_enableActOnce = false;
	
	//titles
	string[] _titlesJp = new string[11]{
		"アクセルとステアリング", "ブーストとエネルギー", "サイドブースト", "減速エリア", "順位ボーナス", "攻撃とブレイク", "オーバーライド", "コースへの復帰",
		"リバースシフト", "アシスト装備の使用", "振り向き"
	};
	/// <summary>
	/// Each title array has 11 entries, matching btn01 through btn11, which read indices 0 to 10.
	/// </summary>
	string[] _titlesEn = new string[11]{
		"Accelerating and Steering", "Boosts and Energy", "Side Boost", "Deceleration Area", "Position Bonus", "Attacking and Breaking",
		"Override", "Repositioning", "Reverse Shift", "Using Assist Equipment", "About-Face"
	};
	string[] _titlesCt = new string[11]{
		"加速前進", "推進與能量", "側面推進", "減速區域", "排名獎金", "攻擊與破壞",
		"壓制", "返回賽道", "轉置機甲", "使用助攻組件", "轉身前進"
	};
	string[] _titlesCs = new string[11]{
		"加速和转向", "提升和能量", "侧面提升", "减速区域", "排位奖金", "攻击和破坏",
		"压制", "重返赛道", "转置机甲", "使用辅助设备", "回首"
	};
	string[] _titlesKr = new string[11]{
		"가속과 방향 조종", "부스트와 에너지", "사이드 부스트", "감속 에리어", "순위 보너스", "공격과 브레이크", "오버 라이드", "코스로 복귀하기",
		"리버스 시프트", "어시스트 장비의 사용", "뒤돌아보기"
	};


	/// <summary>
	/// Points at one of the language arrays above once Start has run.
	/// </summary>
	string[] _titles;

	
	//explanations
	string[] _detailsJp = new string[]{
		//01
		"本作では自動でアクセルがかかり、機体が前進します。\n左スティック左右（またはA,D）でステアリングが可能です。",
		//02
		"左トリガー（またはWキー）を押し続けることで、エネルギーを消費してブーストという高速走行が可能です。\nエネルギーはブーストを使用しないことで自動回復します。",
		//03
		"RT（またはスペースキー）を押すとサイドブースト（左右平行移動）が使用できます。\nコーナリングでの活用やトラップの回避などに活用できる便利なシステムですが、消費エネルギーが大きいことに注意してください。",
		//04
		"コースには走行エリアの外側に減速エリアが設けられています。\n減速エリアの上を走行すると速度にペナルティを受けるため、可能な限り走行エリアの上でレースをしましょう。",
		//05
		"レースでは最大６機による対戦を行います。\nチェックポイント毎に順位が判定され、順位が低いほどブーストの性能にボーナスが適用されます。",
		//06
		"LB,RB（またはLMB、RMB）で攻撃が可能です。\n攻撃を受けるとSHIELD値が減少し、これが０になるとブレイク状態になります。\nブレイク中は機体が操作できず、走行が不能になるために敵機にリードを与えてしまいます。",
		//07
		"レース中、オーバーライドゲージが１００％になると左スティック押し込み（またはRキー）でオーバーライドを起動できます。\n起動中はブレイク状態にならない、エネルギー無限、武器連射速度２倍などの恩恵を受けることができます。",
		//08
		"大きくコースを逸脱した際、または何らかのトラブルにより操作不能に陥った際にBackボタン（またはZキー）によってコースへ復帰することが可能です。",
		//09
		"リバースシフトの使用が可能なレースでは、右スティック押し込み（またはTabキー）によってメイン機体とサブ機体を切り替えることが可能です。\n切り替えてもSHIELD値は回復しない点、アシストや武器のリロードが初期化される点、エネルギーが０になる点は要注意です。",
		//10
		"アシスト装備とは機体の性能向上とは異なる効果を与える特殊なモジュールです。\n常時効果を発揮するもの、レース中に使用できるものがあり、これは３つまで装備することが可能です。\nそれぞれX,A,Bの各ボタン（または1,2,3キー）に割り振られています。",
		//11
		"Yボタン(またはctrlキー)を押すことで走行方向を変えずに後ろを振り向くことが可能です。。\nこれによって後方の敵機に射撃するなど妨害行動が可能です。",
		//null
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		//[ゲーム攻略 - 初級編①]
		"[ゲーム攻略 - 初級編①]\nレース開始後すぐに全力でブーストを使っていませんか？\n混雑時に１位になってしまうと敵機の集中砲火を受けることになります。\nここは一度落ち着いて相手の動きを見てみましょう。",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};
	string[] _detailsEn = new string[]{
		//01
		"In this game acceleration is automatic. You can press left or right on the left stick to steer, or press down to brake (or use the A, S, and D keys).",
		//02
		"You can expend energy for a high-speed boost using the left trigger (W key). \nYour boost energy automatically refills when not in use.",
		//03
		"You can side boost by pressing RT (space key). \nIt's useful for cornering or evading traps but keep in mind that it consumes a lot of energy.",
		//04
		"There is a deceleration area in effect outside of the course confines. \nBeing in this area incurs an acceleration penalty so it is advised to stay on track as much as possible.",
		//05
		"Up to six units can compete in a race. Units are evaluated each time they reach a checkpoint. \nThe lower the position a unit is in the bigger bonus to boost speed and boost energy efficiency it will receive.",
		//06
		"You can attack with the LB and RB buttons (LMB and RMB keys). Conversely your shield decreases with each attack sustained. You will breakdown when it reaches 0. The enemy is assured a lead as you can't accelerate or otherwise operate your unit during a breakdown.",
		//07
		"If your override gauge reaches 100% during a race you can activate an override by clicking in the left stick (R key).",
		//08
		"In the event that you veer wide off course, or lose control, you can reposition your unit on course by pressing the BACK button (Z key)",
		//09
		"In some races you can reverse shift by clicking and holding in the left stick (Tab key). \nThis alternates between your main- and sub-units. This will not replenish your shield, but it will initialize your assists and reload your weapons.",
		//10
		"An assist equipment module is a specialized module that allows your unit to benefit from specific effects. \nSome effects work passively, while others can be triggered manually. You can equip up to three of them, usable with the corresponding buttons (X, A, or B) or keys (1, 2, and 3).",
		//11
		"You can about-face without changing movement direction with the Y button (Ctrl key). This allows you to hinder enemies by firing behind you.",
		//null
		string.Empty, string.Empty, string.Empty, string.Empty
	};
	string[] _detailsCt = new string[]{
		//01
		"在遊戲中，機體會自動向前進。\n左旁搖捍 (或A,D鍵) 可以左右轉動。\n如要刹車可以移動向左旁搖捍 之下 (或S鍵)。",
		//02
		"按住左扣扳機 (或W鍵), 可以使用能量來加速駕駛。\n不使用能量時會自動復原速度。",
		//03
		"按 RT (或空白鍵) 可向側推 (橫向平行移動)。\n如靈活運用此操作， 可以用於轉彎和避免陷阱。\n但請注意！這會使能源消耗很大的喔！",
		//04
		"競賽中有減速區域，盡可能避免駛進此區域。\n比賽中如在此減速區域駕駛時，因受到懲罰而令速度緩慢。",
		//05
		"最多六架機體同時對戰。\n排名會在每個檢查站中判定，相比排名較低的參賽者, 獲得獎金會較高。",
		//06
		"LB, RB (或 LMB, RMB ) 可以發動攻擊。\n當受到攻擊時, 護盾耐久度值將會減少, 當護盾耐久度值到0時，動作被中止。\n動作被中止期間, 機體將無法操作。這會讓敵人的機體領先喔！",
		//07
		"在競賽中, 當壓制超過100% 的時候, 你可以按動左旁搖捍 (或 R 鍵) 開始啟動。\n啟動中時如不是休息狀態, 你可以得到能量無窮, 武器連續發射速度亦提升至2倍。",
		//08
		"當賽道偏離或遇上阻礙而操作無法運行時, 可以按後退 (或 Z 鍵) 返回賽道。",
		//09
		"一個可以用於反向移動的比賽中, 你可以用右邊的搖捍推 (或 鍵盤 Tab 鍵)在主機甲和副機甲之間切換,。\n注意點是，盾值是不能恢復, 重新載入的援助或武器將被設定為初始化, 並且能源是會歸為零。",
		//10
		"輔助設備是一種特殊機型配置, 能使機體性能加強效果。\n一部分是任何時候都產生作用, 有部分是在競賽時使用, 最多可配備3種輔助設備。\n被分佈於X、A、B 按鈕 (或鍵盤  1、2、3 鍵) 。",
		//11
		"在不改變驅動方向的情況下, 按下 Y 鍵(或鍵盤ctrl 鍵)可以扭轉背部。\n可對後方進行阻礙破壞, 如射擊在後方的敵方機體。",
		//null
		string.Empty, string.Empty, string.Empty, string.Empty
	};
	string[] _detailsCs = new string[]{
		//01
		"在游戏中，机体会自动向前进。\n左旁的棍子 (或 A,D 键) 可以左右转动。\n如要刹车可以移动向左棍子之下 (或 S 键)。",
		//02
		"按住左扣扳机 (或 W 键), 可以使用能量来加速驾驶。\n不使用能量时会自动复原速度。",
		//03
		"按 RT (或空白键) 可向侧推 (横向平行移动)。\n如灵活运用此操作， 可以用于转弯和避免陷阱。 但请注意！这会使能源消耗很大的喔！",
		//04
		"竞赛中有减速区域，尽可能避免驶进此区域。\n比赛中如在此减速区域驾驶时，因受到惩罚而令速度缓慢。",
		//05
		"最多六架机体同时对战。\n排名会在每个检查站中判定，相比排名较低的参赛者, 获得奖金会较高。",
		//06
		"LB, RB (或 LMB , RMB) 可以发动攻击。\n当受到攻击时, 护盾耐久度值将会减少, 当护盾耐久度值到0时，动作被中止。\n动作被中止期间, 机甲无法操作。这会让敌人的机甲领先哦！",
		//07
		"在竞赛中, 当压制超过100% 的时候, 你可以按动左棍子 (或 R 键) 开始启动。\n启动中时如不是休息状态, 你可以受益于能量无穷, 武器连续发射速度亦提升至2倍。",
		//08
		"当赛道偏离或遇上阻碍而操作无法运行时, 可以按后退 (或 Z 键) 返回赛道。",
		//09
		"一个可以用于反向移动的比赛中, 你可以用右边的摇捍推 (或键盘 Tab 键)在主机甲和副机甲之间切换,。\n注意点是，盾值是不能恢复, 重新载入的援助或武器将被设定为初始化, 并且能源是会归为零。",
		//10
		"辅助设备是一种特殊机型配置, 能使机体性能加强效果。\n一部分是任何时候都产生作用, 有部分是在竞赛时使用, 最多可配备3种辅助设备。\n被分布于X、A、B 按钮 (或 1、2、3 键) 。",
		//11
		"在不改变驱动方向的情况下, 按下 Y 键(键盘ctrl 键)可以扭转背部。\n可对后方进行阻碍破坏, 如射击在后方的敌方机甲。",
		//null
		string.Empty, string.Empty, string.Empty, string.Empty
	};
	string[] _detailsKr = new string[]{
		//01
		"이 게임에서는 기체가 자동적으로 가속하고, 전진합니다.\n왼쪽 스틱 좌우(또는 방향키 좌우) 로 전진할 방향을 조정할 수 있습니다.",
		//02
		"왼쪽 스틱 아래(또는 방향키 위)를 누르고 있으면, 에너지를 소비하여 부스트를 사용, 빠른 속도로 주행할 수 있습니다.\n에너지는 부스트를 사용하지 않으면 자동적으로 회복합니다.",
		//03
		"RT(또는 스페이스 키)를 누르면 사이드 부스트(좌우 평행이동)을 사용할 수 있습니다. \n코너링 시에 활용하거나, 트랩을 회피할때 사용할 수 있는 편리한 시스템입니다만, 에너지 소비가 크다는 점을 주의하시기 바랍니다.",
		//04
		"코스에는 주행 에리어 바깥쪽에 감속 에리어가 설치되어 있습니다. \n감속영역을 주행하면 속도에 페널티를 받게 됩니다.\n가급적이면 주행 에리어 위에서 레이스를 진행하시기 바랍니다.",
		//05
		"레이스는 최대 6기가 참가할 수 있습니다.\n체크포인트를 통과할 때 마다 순위가 매겨지며, 순위가 낮을수록 부스터 성능에 보너스가 적용됩니다.",
		//06
		"LB, RB(또는 LMB키, RMB키)로 공격할 수있습니다.\n공격을 받으면SHIELD수치가 감소하고 실드가 0이되면 브레이크상태가 됩니다.\n브레이크중에는 유닛 조작과 주행이 불가능하며, 적에게 주도권이 넘어가게 됩니다.",
		//07
		"레이스 중, 오버 라이드 게이지가 100%가 되면 왼쪽 스틱을 눌러(또는 R 키를 눌러) 오버 라이드를 기동할 수 있습니다.\n오버 라이드 중에는 브레이크 불가, 에너지 무한, 무기 연사속도 2배 등의 버프를 받습니다.",
		//08
		"코스를 크게 이탈할 경우, 또는 트러블로 인해 조작이 불가능한 상태가 된 경우에는 Back 버튼( 또는 Z키)를 눌러 코스로 복귀할 수 있습니다.",
		//09
		"리버스 시프트가 사용 가능한 레이스에서는, 왼쪽 스틱을 사용하여(또는 Tab 키를 눌러) 메인 기체와 서브 기체를 교체할 수 있습니다.\n교쳬해도 실드 수치가 회복되지 않는 점, 어시스트 장비나 무기의 재장전 시간이 초기화 되지 않는 점, 에너지가 0가 되지 않는 점에 주의하시기 바랍니다.",
		//10
		"어시스트 장비는 기체의 성능향상과는 다른 효과를 주는 특수한 모듈입니다.\n언제나 효과를 발휘하는 모듈, 레이스 중에 사용할 수 있는 모듈이 있으며 3개까지 장비할 수 있습니다.\n각각 X,A,B 버튼(또는 1,2,3 키) 를 눌러 사용할 수 있습니다.",
		//11
		"Y버튼(또는 Ctrl)을 누르면 주행방향을 바꾸지 않고 뒤를 돌아볼 수 있습니다.\n이 기능을 사용하여 뒤에 있는 적을 사격하여 행동을 방해할 수 있습니다.",
		//null
		string.Empty, string.Empty, string.Empty, string.Empty
	};
	
	/// <summary>
	/// Only indices 0 to 10 are read, by btn01 through btn11, and they are paired with the same
	/// index in _titles.
	/// </summary>
	string[] _details;
	
	void Start () {
		// Language codes 0 to 4 select Japanese, English, Traditional Chinese, Simplified Chinese
		// and Korean. Any other value leaves _titles and _details unassigned, so the label writes
		// below rely on one of these branches matching.
		if( config._language == 0 ){
			_titles = _titlesJp;
			_details = _detailsJp;
		}
		else if( config._language == 1 ){
			_titles = _titlesEn;
			_details = _detailsEn;
		}
		else if( config._language == 2 ){
			_titles = _titlesCt;
			_details = _detailsCt;
		}
		else if( config._language == 3 ){
			_titles = _titlesCs;
			_details = _detailsCs;
		}
		else if( config._language == 4 ){
			_titles = _titlesKr;
			_details = _detailsKr;
		}

		// Preloads the first entry so the panel opens with text even before any button is pressed.
		_titleLabel.text = _titles[0];
		_detailLabel.text = _details[0];
	}
	
	void Update () {
	
		// Clearing the flag inside the check makes the prompt appear only once per request, even
		// though Update runs every frame while the race status stays 2.
		if( commonVariables._showRacingTutorial == true && commonVariables._cv_raceStatus == 2 ){
			commonVariables._showRacingTutorial = false;			
			// A time scale of 0 freezes the race while the prompt and panel are up;
			// confirmCloseHelp restores it to 1.
			Time.timeScale = 0.0f;			
			_confirmHelp[0].SetActive( true );
			Cursor.visible=true;
		}

		if( _tutorialRoot.activeInHierarchy == true ){

			// Runs on the frame the panel becomes active, for example after openPanel or
			// confirmShowHelp, and resumes the movie that was paused when the panel was hidden.
			if( _enableActOnce == false ){
				_enableActOnce = true;
			
				//When PS4's arache is suspended by the Home Button
				if (_movPlace.mainTexture != null && _movPlace.mainTexture.GetType().FullName == "UnityEngine.MovieTexture"){
					// The FullName check guarantees this cast succeeds; _noImgTexture in the slot
					// fails the check and is left alone.
					MovieTexture _currentMov = (MovieTexture)_movPlace.mainTexture;
					_currentMov.loop = true;
					_currentMov.Play();
				}
			}
		}
		else{
			// Mirror of the branch above: on the first frame the panel is inactive, the movie is
			// paused rather than stopped, so it can later continue from the same frame.
			if( _enableActOnce == true ){
				_enableActOnce = false;
			
				//When PS4's arache is suspended by the Home Button
				if (_movPlace.mainTexture != null && _movPlace.mainTexture.GetType().FullName == "UnityEngine.MovieTexture"){
					MovieTexture _currentMov = (MovieTexture)_movPlace.mainTexture;
					_currentMov.Pause();
				}
			}
		}
	}
	
	void OnDisable(){
		//When PS4's arache is suspended by the Home Button
		if (_movPlace.mainTexture != null && _movPlace.mainTexture.GetType().FullName == "UnityEngine.MovieTexture"){
			MovieTexture _currentMov = (MovieTexture)_movPlace.mainTexture;
			_currentMov.Pause();
		}
	}
	
	void OnEnable(){
		//When PS4's arache is suspended by the Home Button
		if (_movPlace.mainTexture != null && _movPlace.mainTexture.GetType().FullName == "UnityEngine.MovieTexture"){
			MovieTexture _currentMov = (MovieTexture)_movPlace.mainTexture;
			_currentMov.Play();
		}
	}

	/// <summary>
	/// Time scale stays at 0 from Update, so the race remains frozen while the panel is open. Only
	/// the prompt is swapped for the panel, and the shared pause flag is raised.
	/// </summary>
	public void confirmShowHelp(){
		_confirmHelp[0].SetActive( false );
		
		_tutorialRoot.SetActive(true);
		commonVariables._isPause = true;
	}
	
	
	
	public void confirmCloseHelp(){
		// Time scale must be restored before the coroutine starts, because WaitForSeconds counts
		// scaled time and would never elapse at a scale of 0.
		Time.timeScale = 1.0f;		
		Cursor.visible=false;
		StartCoroutine(confirmCloseProcess());
	}
	
	/// <summary>
	/// Swaps the prompt for the follow-up notice, then hides that notice after four seconds of game
	/// time.
	/// </summary>
	IEnumerator confirmCloseProcess(){
		_confirmHelp[0].SetActive( false );
		_confirmHelp[1].SetActive( true );
		yield return new WaitForSeconds(4) ;
		_confirmHelp[1].SetActive( false );
	}
	
	/// <summary>
	/// Buttons btn01 to btn11 share one pattern: clear the localization keys, write entry n-1 from
	/// the language arrays straight into the labels, then play movie n-1.
	/// </summary>
	public void btn01(){
		// Clearing the keys first keeps a key left behind by the btn12_L01 group from driving
		// these labels instead of the array text written next.
		unsetLocalize();
		
		_titleLabel.text = _titles[0];
		_detailLabel.text = _details[0];
		playMov( 0 );
	}
	public void btn02(){
		unsetLocalize();
		
		_titleLabel.text = _titles[1];
		_detailLabel.text = _details[1];
		playMov( 1 );
	}
	public void btn03(){
		unsetLocalize();
		
		_titleLabel.text = _titles[2];
		_detailLabel.text = _details[2];
		playMov( 2 );
	}
	public void btn04(){
		unsetLocalize();
		
		_titleLabel.text = _titles[3];
		_detailLabel.text = _details[3];
		playMov( 3 );
	}
	public void btn05(){
		unsetLocalize();
		
		_titleLabel.text = _titles[4];
		_detailLabel.text = _details[4];
		playMov( 4 );
	}
	public void btn06(){
		unsetLocalize();
		
		_titleLabel.text = _titles[5];
		_detailLabel.text = _details[5];
		playMov( 5 );
	}
	public void btn07(){
		unsetLocalize();
		
		_titleLabel.text = _titles[6];
		_detailLabel.text = _details[6];
		playMov( 6 );
	}
	public void btn08(){
		unsetLocalize();
		
		_titleLabel.text = _titles[7];
		_detailLabel.text = _details[7];
		playMov( 7 );
	}
	public void btn09(){
		unsetLocalize();
		
		_titleLabel.text = _titles[8];
		_detailLabel.text = _details[8];
		playMov( 8 );
	}
	public void btn10(){
		unsetLocalize();
		
		_titleLabel.text = _titles[9];
		_detailLabel.text = _details[9];
		playMov( 9 );
	}
	public void btn11(){
		unsetLocalize();
		
		_titleLabel.text = _titles[10];
		_detailLabel.text = _details[10];
		playMov( 10 );
	}
	
	/// <summary>
	/// Buttons btn12_L01 to btn21_L10 take their text from localization keys rather than the
	/// arrays. Each assigns a title key and a detail key, reapplies them through setLocalize, and
	/// plays movies 11 to 20 in order.
	/// </summary>
	public void btn12_L01(){
		_localizeTitle.key = "c241";
		_localize.key = "c255";
		setLocalize();
		playMov( 11 );
	}
	
	public void btn13_L02(){
		_localizeTitle.key = "c242";
		_localize.key = "c256";
		setLocalize();
		playMov( 12 );
	}
	
	public void btn14_L03(){
		_localizeTitle.key = "c243";
		_localize.key = "c257";
		setLocalize();
		playMov( 13 );
	}
	
	public void btn15_L04(){
		_localizeTitle.key = "c244";
		_localize.key = "c258";
		setLocalize();
		playMov( 14 );
	}
	
	public void btn16_L05(){
		_localizeTitle.key = "c245";
		_localize.key = "c259";
		setLocalize();
		playMov( 15 );
	}
	public void btn17_L06(){
		_localizeTitle.key = "c246";
		_localize.key = "c260";
		setLocalize();
		playMov( 16 );
	}
	
	public void btn18_L07(){
		_localizeTitle.key = "c247";
		_localize.key = "c261";
		setLocalize();
		playMov( 17 );
	}
	
	public void btn19_L08(){
		_localizeTitle.key = "c248";
		_localize.key = "c262";
		setLocalize();
		playMov( 18 );
	}
	
	public void btn20_L09(){
		_localizeTitle.key = "c249";
		_localize.key = "c263";
		setLocalize();
		playMov( 19 );
	}
	
	public void btn21_L10(){
		_localizeTitle.key = "c250";
		_localize.key = "c264";
		setLocalize();
		playMov( 20 );
	}
	
	/// <summary>
	/// Turning each UILocalize off and back on within one call makes it re-run its enable logic, so
	/// a key changed just before is applied immediately rather than waiting for the next enable.
	/// </summary>
	void setLocalize(){
		_localizeTitle.enabled = false;
		_localizeTitle.enabled = true;
		
		_localize.enabled = false;
		_localize.enabled = true;
	}
	
	/// <summary>
	/// Leaves both components with empty keys so that later direct writes to the labels come only
	/// from the language arrays.
	/// </summary>
	void unsetLocalize(){
		_localizeTitle.key = string.Empty;
		_localize.key = string.Empty;
	}
	
	
	public void scrollForGamepad_down(){
		// Scrolling stops once the list's local y reaches 145, which sets the limit for gamepad
		// scrolling in this direction.
		if( _scrollMenu.transform.localPosition.y < 145 ){
			_scrollMenu.Scroll( -1 );
		}
	}
	
	public void scrollForGamepad_up(){
		// The matching lower limit is -5; together the two checks keep gamepad scrolling within
		// the -5 to 145 band of local y.
		if( _scrollMenu.transform.localPosition.y > -5 ){
			_scrollMenu.Scroll( 1 );
		}
	}
	
	/// <summary>
	/// Expects num between 0 and 20; the movie root is activated first so the display is visible
	/// for either outcome below.
	/// </summary>
	private void playMov( int num ){	
		_movRoot.SetActive( true );
		
		// The previous movie is stopped rather than paused, so switching entries does not leave it
		// running behind the new texture.
		if (_movPlace.mainTexture != null && _movPlace.mainTexture.GetType().FullName == "UnityEngine.MovieTexture"){
			MovieTexture _PreviousMov = (MovieTexture)_movPlace.mainTexture;
			_PreviousMov.Stop();
		}
		
		if( _movTex[num] != null ){
			_movPlace.mainTexture = _movTex[num];
			// The cast cannot fail because _movTex is typed as MovieTexture[]; looping keeps the
			// clip repeating while the entry is open.
			MovieTexture _currentMov = (MovieTexture)_movPlace.mainTexture;
			_currentMov.loop = true;
			_currentMov.Play();
		}
		else{
			// Empty movie slots fall back to the placeholder, which the type checks elsewhere then
			// skip.
			_movPlace.mainTexture = _noImgTexture;
		}
	}
	
	/// <summary>
	/// Hiding the tutorial root makes the next Update take its inactive branch and pause the movie,
	/// and the pause menu is shown in its place.
	/// </summary>
	public void closePanel(){
		_tutorialRoot.SetActive( false );
		_poseMenu.SetActive( true );
	}
	
	/// <summary>
	/// The reverse of closePanel; the next Update sees the root active and resumes the current
	/// movie.
	/// </summary>
	public void openPanel(){
		_tutorialRoot.SetActive( true );
		_poseMenu.SetActive( false );
	}
}
