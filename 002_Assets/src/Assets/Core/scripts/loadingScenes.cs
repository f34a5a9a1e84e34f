/*
 * Shows a random loading tip in the player's language, then loads the next scene in the
 * background. Start launches the loadScene coroutine. It picks one of five static tip tables by
 * config._language, writes the chosen tip into _tipsLabel, waits one second, and then loads the
 * scene named in commonVariables._loadSceneName, checking each frame until the load reports done.
 * The language and the target scene name are read from static fields kept elsewhere, so both must
 * be set before this component's Start runs. getTips repeats the same table choice as a static
 * helper that returns the text instead of writing it to a label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Derives from Photon.PunBehaviour, so it is a Unity component placed on a GameObject in the
/// loading scene. Unity calls its Start once after the object is enabled, and that call begins the
/// whole tip-then-load sequence.
/// </summary>
public class loadingScenes : Photon.PunBehaviour{
	public UISprite _progressBar;
	/// <summary>
	/// Label that receives the heading and tip text. loadScene writes to it with no null check, so
	/// it must be assigned in the scene before Start runs. Otherwise, for any language value from 0
	/// to 4, the coroutine throws on its first step and the scene load below never starts.
	/// </summary>
	public UILabel _tipsLabel;

	/// <summary>
	/// Japanese tips, chosen when config._language is 0. Each entry is one complete tip, and its
	/// embedded \n characters become line breaks in the label. The five tables do not hold the same
	/// number of entries and do not line up by index. An index drawn for one language must never be
	/// used on another table, so every lookup below uses the Length of its own array.
	/// </summary>
	public static readonly string[] _tipsJP =	new string[] {
		"射撃の衝撃力は弾丸の重量と弾速によって決定されます。\n重い物体が早く衝突するほど、大きな衝撃力を生むでしょう。",
		"DPSとは1秒当たりに与えるダメージのことです。\n高い方が好ましいものの、常に相手に対して射撃できるわけではないため、それが全てではありません。",
		"弾丸の大きさは威力を増大させるAmplifierによって変化します。\n大きいほど命中率に優れます。",
		"武器や機体のデザイン中、\nSHIFTキーを押しながらA,Dで角度を変更すると、より大きく動かすことができます。\nまたCtrlキーを押しながらであれば、より細かく動かすことができます。",
		"タイムアタックに登録した記録は１ヶ月間保持されます。",
		"レース中の順位が低いほど様々なボーナスを受けることができ、優位にレースを進めることができます。",
		"F11キーでスクリーンショットが撮影できます。\nShiftキーを押しながらであれば２倍の解像度で撮影します。",
		"MACHINE DESIGNでは撮影モードに切り替えることができます\nポーズやアニメーションの指定、エフェクトの追加などを駆使し、究極の１枚を撮影しましょう！\n（そしてSNSにアップするのです。#breakartsのタグをつけて。）",
		"可動ジョイントの数値設定時、\nSHIFTキーを押しながらであれば、より大きく設定することができます。\nまたCtrlキーを押しながらであれば、より細かく設定することができます。",
		"回転型の可動ジョイントは開始を90、終了を0といった設定にすることで逆回転を設定することができます。\nまた常時回転するタイプの可動ジョイントについては、速度をマイナスに設定することで逆回転を指定することが可能です。",
		"一部のブースタモジュールは右クリックメニューからブースト中の光の帯を設定することが可能です。",
		"近接攻撃は攻撃ボタンを離したタイミングでアクションを行います。\nただし弾丸消失時間が迫ると自動で動作する点にご注意ください。",
		"設置罠や爆発系の攻撃は自分を巻き込むことに注意しましょう。",
		"[コース紹介: for RacerV27]\nブレイクアーツのシステム一新に伴い、最初に制作されたコース。\nベースのデザインやコースの形自体は旧ブレイクアーツの物をそのまま流用している。",
		"[コース紹介: Fairy Clouds]\n仮想の海上に敷設されたコース。\n道幅が細いだけでなく、ところどころが雲によって隠れるためにより走破難易度が高い。\n横滑りしづらい軽量機が推奨されている。",
		"[コース紹介: Memoried Ocean]\n荒野、岩山、砂漠といったイメージでデザインされたコース。\n元々このエリアは破損データが散乱していたのだが、一部のデータをそのままにコースの造形として流用している。",
		"[コース紹介: A2 - AMBIVALENT ATTITUDE]\n周を重ねる度にコースの上下が反転するため、非常に走りづらい高難度のコース。\n急コーナーも多く、十分にコーナリング性能を高めた機体が推奨されている。",
		"[コース紹介: CRYSTAL RIVER]\nOnyxモジュールの提供元であるMATEREAL社とValentineモジュールの提供元である&K社は旧ブレイクアーツから続く２大参入企業である。\nいわゆるライバル関係にあるのだが、ブレイクアーツ新生に伴い（条件付きで）和解。\n共同でコースの制作を行うというパフォーマンスを実施した。",
		"[コース紹介: BA IN WONDERLAND]\n旧来のシステムから一新するにあたり、旧ブレイクアーツの情報を保存することについても議論が行われた。\n結果、ある種のアミューズメントパークのような旧ブレイクアーツの要素に触れることのできるコースを作成することに決定したそうだ。",
		"[世界観紹介: 01 ブレイクアーツとは]\n20XX年の世界でにわかに流行する完全没入型アーケードゲーム。\nプレイヤーは己の身体とマシンとをシンクロさせ、電脳世界を駆け巡る。",
		"[世界観紹介: 02 ブレイクアーツ２]\n数年前の不祥事を発端として、旧来のサービスを停止。\n組織改編などを経て新規にオープンしたものを通称BA2と呼称する。\n（※あくまで世界観のお話です。実際にはBA:cbrがAndroid,iPhoneにて配信中）",
		"コース外の減速エリアを無理やり走るより、路面を走った方が遥かに効率がいいです。",
		"アシストモジュールには自動で効果が発動するものと、回数に制限がありボタンで発動するものの二種類があります。",
		"ロックオンは射程内の最も遠い敵機に対してかかります。",
		"データ重量は有ればあるほど良いというわけではありません。\n重量が増すほど操作難易度は上昇するため、慣れない間は12,000前後の機体をデザインしてみましょう！",
		"[世界観紹介: 03 公式と非公式]\nブレイクアーツ運営が主催/関与しているレースを公式レース、逆に一般団体や個人が主催する野良レースのことを非公式レースという。",
		"シングルプレイモードでは１～９にクラスが分けられています。\nそれぞれのクラスで一定以上の成果を挙げると次のクラスが開放されます。",
		"アーティストグレードはレースによって獲得した賞金額の累計によって上昇していきます。\nグレードが高まるほどにより多くのモジュールの使用許可が得られるでしょう。",
		"モジュールはアーティストグレードの上昇にともなって次々に開放されていきますが、特殊な手段でしか入手できない物もあります。",
		"[EXTRAレース]\nあらゆる困難を乗り越えたアーティストには特殊な招待状が届くという噂がある。",
		"爆発系の攻撃は中心部に近いほど大きなダメージや衝撃を受けます。",
		"アシストモジュール「LV&HT」に代表される破壊可能な機雷は機体よりも優先してロックオンされます。\n本来の使い方とは異なりますが、これを利用して敵機からのロックオンを回避することが可能です。",
		"サイドブーストはコースへの復帰、コーナリング補助、設置罠の回避といった用途に幅広く使用できる便利な機能です。\nしかし使い過ぎはブーストの使用時間を削ることになる点に注意しましょう。\nまた現在のエネルギーがサイドブーストの消費エネルギーを下回る場合には使用できません。",
		"爆発エミッタを装備したブレードが放つ衝撃波の強さは衝撃力のパラメータに依存します。",
		"近接攻撃が敵機に与える衝撃は[機体の速度*弾丸重量]によって決定されます。",
	};


	/// <summary>
	/// English tips, chosen when config._language is 1. static readonly stops the field from being
	/// pointed at another array, but it does not stop code elsewhere from changing single entries
	/// at runtime, since readonly applies only to the field itself.
	/// </summary>
	public static readonly string[] _tipsEN = new string[]{
		"Shot impact is calculated from shot weight and speed.\nThe faster and heavier the shot, the higher the impact.",
		"\"DPS\" represents the amount of damage dealt per second.\nWhile a higher value is better, in reality it is impossible to fire constantly, so this value isn't everything.",
		"Shot size can be increased with an amplifier, which in turn increases damage. The higher the value the more accurate the shot.",
		"While designing weapons and units, press the A and D keys while holding the Shift key to freely rotate the selected part in larger increments than usual.",
		"Records registered in Time Attack will be stored for one month on the cloud.",
		"The lower your ranking in a race, the greater chance you have to acquire bonuses to help you climb back to the top.",
		"You can take screenshots using the F11 key. Hold the Shift key while pressing F11 to double the image resolution.",
		"You can switch to Photo Mode during Machine Design.\nTake advantage of the various poses, animations, and additional effects to get the ultimate shot!\n(Be sure to upload your photos to social media using the #breakarts hashtag!)",
		"When setting angles for articulating joints you can adjust the angle in larger increments by holding the Shift key.\nAdditionally, you can adjust values in smaller increments by holding the Ctrl key.",
		"By setting the starting point for pivoting articulating joints at 90 degrees and the ending point at 0, you can configure them to rotate in reverse.\nAdditionally, constant rotation-type articulating joints can also be configured to rotate in reverse by setting the joint's speed to a negative value.",
		"Some Boost Modules can be configured to stream light trails when boosting via the right-click menu.",
		"Close-range attacks are executed once you release the attack button.\nHowever, be careful, as attacks will be executed automatically as shot half-life runs out.",
		"Be careful not to damage yourself with traps and bomb-type attacks.",
		"[RacerV27]\nThe first course build alongside the mechanical overhaul between games. \nThe base design and course structure has been imported from BreakArts as is.",
		"[Fairy Clouds]\nA course set alongside a virtualized sea route. \nThe challenge of its narrow pathways is compounded by having parts of the track submerged in clouds. \nLightweight units with strong lateral traction are recommended.",
		"[Memoried Ocean]\nThis course was designed with inhospitable terrain such as rugged plains, rock mountains, and deserts in mind. The corrupted data for this course was implemented as is.",
		"[A2 - AMBIVALENT ATTITUDE]\nThe under- and over-side of the course flip places each lap, making it an incredibly difficult course to navigate.\nThe multitude of abrupt corners make units with excellent cornering capabilities heavily recommended.",
		"[CRYSTAL RIVER]\nMATEREAL and K, who contributed the Onyx and Valentine modules respectively, continue be major players in Break Arts II.\nWhile the two are effectively rivals they have (tentatively) put aside their differences for this Break Arts rebirth.",
		"[BA in Wonderland]\nWe considered whether to facilitate importing data from the previous Break Arts as part of the mechanical overhaul between games. \nIn the end we decided to create courses that let players sample elements of the previous game.",
		"[The World of Break Arts - What are Break Arts?]\nIn 20XX a fully-immersive arcade game became on overnight global sensation. \nIn it, players whose bodies are synchronized to a machine, traverse a neo-cerebral VR simulation.",
		"[The World of Break Arts - Break Arts 2]\nSeveral years ago the ongoing BreakArts service was repealed in the wake of a scandal*. \nAfter an organizational restructuring the service was resumed under the BA2 moniker. (In the lore of the game world. In reality BA:cbr is still alive and well on Android and iPhone devices).",
		"It is dramatically more effective to race on the course path, than on the deceleration area outside of the course.",
		"There are two types of assist modules: those that work automatically, and those with limited uses that must be triggered by button press.",
		"The lock-on will engage the furthest enemy unit within firing distance.",
		"More data is not always better. As data load increases unit handling becomes more difficult. It's advisable keep to data load to around 12,000 until you are accustomed to unit handling.",
		"[The World of Break Arts]\nRaces held directly, or with the involvement of Break Arts management are official races.\nConversely, field races held by public bodies or individuals are classed as unofficial races.",
		"Single Player Mode is divided into nine classes. Reaching a certain success threshold on a given rank will unlock the next rank up.",
		"Your Artist Grade rises in line with the total prize money won from races. As your grade rises so too will the number of modules at your disposal.",
		"Modules are successively unlocked as your Artist Grade rises... generally. However, some modules can only be obtained by clearing specific criteria.",
		"[EXTRA RACE]\nRumor says that tailored invitations to these races are dispatched to artists who have overcome the most demanding of challenges.",
		"Fired shots have the speed of the unit that fired them added to their own speed. The stacked firing speed should allow for increased accuracy.",
		"There are many mysteries surrounding the repeal of the previous generation of Break Arts. Rumors abound of cash drying up, bugs infecting the central system, or management disappearing into the night, among others.",
		"Break Arts is currently run by a multitude of corporations working in concert, but it was once a monopoly that belonged to BASC. \nWhen the original Break Arts service was repealed BASC was observed recruiting countless volunteers to work on some unknown venture...",
		"Not a day goes by in Bar SOLDIER without artists reminiscing about the good old times... \nwith the exception of one taboo: \"Don't talk about J\".",
		"You'll sustain greater damage from explosive attacks the closer you are to their epicenter.",
		"The LV&HT module's characteristic destructible mines have a higher lock-on priority than an actual unit.\nAs a consequence of this quirk they could be deployed as decoys to evade enemy lock on.",
		"The side-boost is a versatile tool that can be used to swerve back on course, tighten cornering, and evade traps. But abusing it will reduce your energy reserves, shortening your boost time. Note that you cannot use a side-boost if you do not have enough Boost Energy to fuel it.",
		"The strength of the impact wave created by a blade outfitted with an explosive emitter depends on the Shot Impact parameter.",
		"The impact inflicted on an enemy unit by a close-range attack is calculated by [Unit Speed]*[Shot Load].",
	};


	/// <summary>
	/// Traditional Chinese tips, chosen when config._language is 2.
	/// </summary>
	public static readonly string[] _tipsCT = new string[]{
		"射擊衝擊力由砲彈重量與速度決定。\n砲彈速度與重量越大，衝擊力越大。",
		"「DPS」 代表每秒造成的傷害。\n雖然DPS越高越好，但是因為不會每次都擊中敵方，所以數值不代表一切。",
		"子彈大小隨著增強器而變化，威力亦會因此提高，同時增加傷害。",
		"設計武器與機甲的時候，按住Shift鍵同時使用A鍵與D鍵，可以來自由旋轉角度。",
		"限時挑戰紀錄將會保留一個月。",
		"競賽中的排名越低，擁有越多的機會獲得獎勵幫助你爬升排名。",
		"可以使用F11鍵來截圖。\n按下F11鍵時同時按住Shift鍵可以增加2倍影像解析度。",
		"設計機甲的時候可以切換置攝影模式。\n善用各種帥氣姿勢、動作以及額外效果來拍出終極照片吧！\n（上傳到社群媒體時記得標註 #breakarts！）",
		"設定活動式關節的數值時，可以按住Shift鍵來大幅調整。\n如果要細微調整數值可以按住Ctrl鍵。",
		"旋轉活動式關節起始點的設定是90，結束點是0，亦可以設成逆向轉動。\n此外，只要把關節速度設定為負值，就能將固定旋轉的活動式關節整個反轉。",
		"有些推進機型可以透過右鍵選單設置在使用推進功能時腰帶發光。",
		"一旦按下攻擊鍵，就直接發動近距離攻擊。\n但要注意砲彈消失時間會強制性自動執行動作。",
		"注意不要被陷阱與炸彈類型的攻擊時波及自己。",
		"[競賽介紹: RacerV27] \n以最初製作為主的競賽，隨著新版BREAK ARTS系統重新設計。\n沿用舊作的基本設計和競賽本身的形狀。",
		"[競賽介紹: Fairy Clouds]\n虛擬海洋上鋪設的賽道。\n賽道不僅狹窄, 而且因有部分由雲彩隱藏視覺令困難度提高。\n建議使用不易打滑輕量機體。",
		"[競賽介紹: Memoried Ocean]\n背景以荒野、洛磯山和沙漠為主的競賽。\n原本該區域有散落著損壞的數據, 但有些數據被作為競賽的一部分形式來使用。",
		"[競賽介紹:  A2-AMBIVALENT ATTITUDE]\n由於競賽的賽道都是顛倒的, 所以駕駛時難度非常高。\n由於有很多陡峭的彎道, 建議使用轉彎性能高的機體。",
		"[競賽介紹: CRYSTAL RIVER]\n從舊作BREAK ARTS開始已由兩大企業提供機體的來源。Onyx機體由 MATEREAL提供，而Valentine機體由K社提供。\n雖然是競爭對手關係，但隨著新一代BREAK ARTS(當然有條件!)已經和解。競賽的製作是共同進行的。",
		"[競賽介紹: BA IN WONDERLAND]\n在新的BREAK ARTS系統中, 討論如何保存舊BREAK ARTS的資訊。\n因此可以決定創建競賽如主題公園一樣, 可以觸及舊的BREAK ARTS的元素。",
		"[世界觀介紹:01 BREAK ARTS背景]\n20xx 的某一年，一個完全沉浸的街機遊戲的世界上，\n玩家與機器同步他們的身體結合並在網路世界中運行。",
		"[世界觀介紹:02 BREAK ARTS 2]\n幾年前因有諸事情發生, 停止了以前的服務。\n組織重組後，以BREAK ARTS 2重新了！\n（※這就是世界觀的故事。 事實上, \"CBR\" 正在通過 Android、iphone發佈中）",
		"在競賽軌道上飛行比在賽場外的強行減速區更有效率。",
		"有兩種類型的輔助模式︰自動發動效果模式和次數限制的按鈕模式。",
		"鎖定應用於範圍內最遠的敵機。",
		"數據重量越大並不是代表越好。\n隨著重量的增加，難度級別也會提高。您可以嘗試設計大約12000架不同機體給自己選擇呢！",
		"[世界觀：03 官方和非正式]\n主辦/參與BreakArts管理的比賽是官方比賽。相反，由一般團體和個人主辦的比賽稱為非正式比賽。",
		"在單人遊戲模式中，競賽分為1到9個等級。\n如果您在每個等級達到一定水平以上，將可通往下一個較高級競賽。",
		"參賽的等級將由比賽所得的累積獎金而提升。\n等級越高, 允許使用更多組件。",
		"隨著玩家等級的提升, 這些模式一個個地被解鎖, 但有部分是需要通過特殊的方式才能獲得的。",
		"[額外比賽]\n有傳言說, 誰克服了所有的遊戲賽事，將收到一個特別邀請。",
		"已發射的彈丸亦會被算入在現行機甲的速度。\n加快發射速度應可提高命中率。",
		"在舊時代的BREAK ARTS雖然已完結但仍留下許多奧秘。\n各種流言還是滿天飛，如資金停止，基本系統被入侵，公司高層跑了等等。",
		"目前的BREAK ARTS II是由幾家公司聯合經營的，但以往是由一家BASC公司所壟斷。\n隨著舊時代的BREAK ARTS結束，BASC似乎已經招募了大批志願者並從事一些工作...",
		"在BAR SOLDIER中懷念過去美好時光的時候，\n有一個禁忌是，絕對不要談論“J”。",
		"當爆炸系列的攻擊接近中心點時會受到更大的損壞及衝擊。",
		"輔助組件“LV＆HT”這類型可毀滅性地雷，會將飛彈自動優先鎖定敵機上。\n但是它與一般導彈使用上有所不同，是可以避開敵機的鎖定。",
		"側面推進是擁有多種便利的功能，例如可應用於返回賽道、輔助轉彎和避免陷阱等。\n請注意！過度使用會減少助推器的使用時間。\n此外，當現時的能量低於側面推進能源的消耗時，在下一波將不能使用。",
		"衝擊力參數會影響裝有爆發性發射器的刀片所發出衝擊波的強度。",
		"[機體的速度*子彈重量]在近戰攻擊時會對敵機帶來衝突。",
	};

	/// <summary>
	/// Simplified Chinese tips, chosen when config._language is 3.
	/// </summary>
	public static readonly string[] _tipsCS = new string[]{
		"射击的冲击力是决定于子弹的重量和速度。\n子弹速度与重量越大，冲击力越大。",
		"DPS代表每秒对目标造成的伤害。\n虽然这项数值越高越好，但你未必能每次都击中对手。所以胜负并不是完全取决于这项数值。",
		"子弹大小随着增强器而变化，威力亦会因此提高。\n数值越高会有更高的命中率。",
		"设计机体和武器的时候，按住Shift键的同时，使用A和D键可随意调整角度。",
		"限时模式的记录会保留一个月。",
		"比赛中较为留后的位置会有更大机会获得额外辅助，帮助追赶对手。",
		"按F11键可拍摄截图。\n同时按住F11和Shift键图片可增加2倍解像度。",
		"在机甲设计当中可切换到摄影模式。\n摆设各种姿态和动作，再加上特效拍出一张完美的作品。\n（然后上传到社交软件上，记得带上#breakarts的标签）",
		"设定可活动关节的数值时，按住Shift键可以调整更高的活动性。\n按住Ctrl键可以调整更低的活动性。",
		"回转型的可活动关节起始点的设定是90，结束点是0，亦可以设成逆向转动。\n另外，只要把关节速度设定为负值，就能将固定旋转的活动式关节整个反转。",
		"部分推进机型可以透过右键选单设置在使用推进功能时腰带发光。",
		"近距离攻击会在释放攻击按钮后进行。\n但要注意子弹消失时间会强制性自动执行动作。",
		"注意不要被陷阱和爆炸类攻击波及到自己。",
		"[竞赛介绍: RacerV27] \n以最初制作为主的竞赛，随着新版BREAK ARTS系统重新设计。\n沿用旧作的基本设计和竞赛本身的形状。",
		"[竞赛介绍: Fairy Clouds] \n虚拟海洋上铺设的赛道。\n赛道不仅狭窄, 而且因有部分由云彩隐藏视觉令困难度提高。\n建议使用不易打滑轻量机体。",
		"[竞赛介绍: Memoried Ocean]\n背景以荒野、洛矶山和沙漠为主的竞赛。\n原本该区域有散落着损坏的数据, 但有些数据被作为竞赛的一部分形式来使用。",
		"[竞赛介绍:  A2-AMBIVALENT ATTITUDE]\n由于竞赛的赛道都是颠倒的, 所以驾驶时难度非常高。\n由于有很多陡峭的弯道, 建议使用转弯性能高的机甲。",
		"[竞赛介绍: CRYSTAL RIVER]\n从旧作BREAK ARTS开始已由两大企业提供机体的来源。\nOnyx机体由 MATEREAL提供，而Valentine机体由K社提供。\n虽然是竞争对手关系，但随着新一代BREAK ARTS(当然有条件!)已经和解。竞赛的制作是共同进行的。",
		"[竞赛介绍: BA in Wonderland]\n在新的BREAK ARTS系统中, 讨论如何保存旧BREAK ARTS的资讯。\n因此可以决定创建竞赛如主题公园一样, 可以触及旧的BREAK ARTS的元素。",
		"[世界观介绍:01 BREAK ARTS背景]\n20xx 的某一年，一个完全沉浸的街机游戏的世界上，\n玩家与机器同步他们的身体结合并在网路世界中运行。",
		"[世界观介绍:02 BREAK ARTS 2]\n几年前因有诸事情发生, 停止了以前的服务。\n组织重组后，以BREAK ARTS 2重新了！\n（※这就是世界观的故事。 事实上, \"CBR\" 正在通过 Android、iphone发布中）",
		"在竞赛轨道上飞行比在赛场外的强行减速区更有效率。",
		"有两种类型的辅助模式︰自动发动效果模式和次数限制的按钮模式。",
		"锁定应用于范围内最远的敌机。",
		"数据重量越大并不是代表越好。\n随着重量的增加，难度级别也会提高。您可以尝试设计大约12000架不同机体给自己选择呢！",
		"[世界观：03 官方和非正式]\n主办/参与BreakArts管理的比赛是官方比赛。相反，由一般团体和个人主办的比赛称为非正式比赛。",
		"在单人游戏模式中，竞赛分为1到9个等级。\n如果您在每个等级达到一定水平以上，将可通往下一个较高级竞赛。",
		"参赛的等级将由比赛所得的累积奖金而提升。\n等级越高, 允许使用更多组件。",
		"随着玩家等级的提升, 这些模式一个个地被解锁, 但有部分是需要通过特殊的方式才能获得的。",
		"[额外比赛]\n有传言说, 谁克服了所有的游戏赛事，将收到一个特别邀请。",
		"已发射的弹丸亦会被算入在现行机甲的速度。\n加快发射速度应可提高命中率。",
		"在旧时代的BREAK ARTS虽然已完结但仍留下许多奥秘。\n各种流言还是满天飞，如资金停止，基本系统被入侵，公司高层跑了等等。",
		"目前的BREAK ARTS II是由几家公司联合经营的，但以往是由一家BASC公司所垄断。\n随着旧时代的BREAK ARTS结束，BASC似乎已经招募了大批志愿者并从事一些工作...",
		"在BAR SOLDIER中怀念过去美好时光的时候，\n有一个禁忌是，绝对不要谈论“J”。",
		"当爆炸系列的攻击接近中心点时会受到更大的损坏及冲击。",
		"辅助组件“LV＆HT”这类型可毁灭性地雷，会将飞弹自动优先锁定敌机上。\n但是它与一般导弹使用上有所不同，是可以避开敌机的锁定。",
		"侧面推进是拥有多种便利的功能，例如可应用於返回赛道丶辅助转弯和避免陷阱等。\n请注意！过度使用会减少助推器的使用时间。\n此外，当现时的能量低於侧面推进能源的消耗时，在下一波将不能使用。",
		"冲击力参数会影响装有爆发性发射器的刀片所发出冲击波的强度。",
		"[机甲的速度*子弹重量]在近战攻击时会对敌机带来冲突。",
	};


	/// <summary>
	/// Korean tips, chosen when config._language is 4. A language value below 0 or above 4 matches
	/// none of the five tables, so no tip is chosen at all.
	/// </summary>
	public static readonly string[] _tipsKR = new string[]{
		"탄환의 충격력은 탄환의 중량과 탄속에 의해 결정됩니다. \n무거운 물체가 빠르게 충돌할수록, 큰 데미지를 입힐 수 있습니다.",
		"DPS란 1초동안에 입힐 수 있는 데미지를 말합니다.\n높을수록 좋지만, 공격이 언제나 명중하지는 않는 관계상, DPS가 공격력의 전부는 아닙니다.",
		"탄환의 크기는 공격력을 증가시키는 Amplifier에 따라 변화합니다.\n크기가 클 수록 명중률이 우수합니다.",
		"무기와 기체를 디자인할 때, 쉬프트 키를 누르고 있는 상태에서 A,D 키를 눌러서 각도를 변경하면 더 큰 폭으로 각도를 변경할 수 있습니다.",
		"타임어택에 등록된 기록은 1달동안 보존됩니다.",
		"레이스 중에는 순위가 낮을수록 보너스를 획득할 수 있습니다.\n따라서 순위가 낮을수록 유리한 입장에서 레이스를 진행할 수 있습니다.",
		"F11 키를 누르면 스크린 샷을 찍을 수 있습니다.\n쉬프트 키를 누르면서 F11 키를 누르면 2배의 해상도로 스크린샷을 찍습니다.",
		"MACHINE DESIGN 중에는 촬영 모드로 전환할 수 있습니다.\n포즈나, 애니메이션 지정, 이펙트 추가 등을 활용하여, 궁극의 스샷을 찍어보세요!\n(그리고 SNS에 올리시는 겁니다. #breakarts 태그를 달아서......)",
		"가동 조인트의 수치를 설정할 때, \n쉬프트 키를 누르면서 설정하면 더 큰 폭으로 설정치를 변경할 수 있습니다.\n컨트롤 키를 누르면서 설정하면 더 세밀하게 설정치를 변경할 수 있습니다.",
		"회전형 가동 조인트는 시작지점을 90, 종료지점을 0으로 설정하여 역회전하도록 설정할 수도 있습니다. \n또한 평상시에 회전하고 있는 조인트일 경우에는 속도를 마이너스 수치로 설정하면 역회전하도록 설정할 수 있습니다.",
		"일부 부스트 모듈은 우클릭 메뉴에서 부스트 중에 발생하는 트레일에 관해서 설정할 수 있습니다.",
		"근접공격은 공격버튼을 뗀 순간부터 공격 모션이 시작됩니다.\n하지만, 탄환 소실 시간이 되면 자동적으로 시작된다는 점을 주의하십시오.",
		"트랩 계열, 폭발 계열 공격은, 자기 자신도 공격의 여파에 휘말릴 수 있다는 점에 주의하십시오.",
		"[코스소개: for RacerV27]\n브레이크 아츠의 시스템 혁신에 맞추어, 가장 먼저 제작된 코스.\n기본 디자인이나, 코스 레이아웃 자체는 옛 브레이크 아츠의 그것을 그대로 유용하고 있다.",
		"[코스소개: Fairy Clouds]\n가상의 바다 위에 설치된 코스.\n도록 폭이 좁을 뿐만 아니라, 군데군데가 구름으로 가려져 있기 때문에, 난이도가 높다.\n오버스티어, 언더스티어가 나기 어려운 경량형 기체를 추천한다.",
		"[코스소개: Memoried Ocean]\n황야,바위산,사막을 이미지로 디자인한 코스.\n원래 이 에리어에는 파손된 데이터가 방치되어 있었지만, 일부 데이터를 그대로 코스 디자인으로서 유용하고 있다.",
		"[코스소개: A2 - AMBIVALENT ATTITUDE]",
		"[코스소개: CRYSTAL RIVER]\nOnyx 모듈의 제공처인 MATERIAL사와 Valentine 모듈의 제공처인 &K사는 구 브레이크 아츠 때부터 계속해서 경기에 참가하고 있는 2대 기업이다.  라이벌 관계이기는 하나, 브레이크 아츠의 격변에 발맞추어 (조건부로) 화해하였으며, 양사가 공동으로 이 코스를 제작하는 퍼포먼스를 선보였다.",
		"[코스소개: BA in Wonderland]\n지금까지 사용하던 시스템을 일신하는 과정에서, 구 브레이크 아츠의 정보를 보존할 것인가에 대한 의논도 있었다.\n결과적으로, 일종의 유원지처럼 구 브레이크 아츠를 접할 수 있는 코스를 작성하기로 결정하였다 한다.",
		"[세계관소개: 01 Break Arts란?]\n20XX년, 전 세계적으로 유행하는 완전 몰입형 VR 아케이드 게임.\n플레이어는 자신의 육체와 기체를 싱크로시켜,  가상 현실 세계를 달린다.",
		"[세계관소개: 02 Break Arts2]\n몇년전에 일어난 불상사를 기점으로, 구 브레이크 아츠는 서비스를 종료하였다. 조직 개편을 거쳐 새롭게 오픈 한 시스템을 통칭, BA2 라고 한다.\n(※어디까지나 세계관 설정입니다. 실제로는BA:cbr이 Android, iPhone에서 서비스중입니다.)",
		"코스 바깥의 감속 에리어를 무리하게 달리는 것 보다는, 코스 위를 달리는 쪽이 훨씬 효율이 좋습니다.",
		"어시스트 모듈에는 자동적으로 효과가 발동되는 것과, 사용 회수에 제한이 있고 버튼을 눌러 발동하는 것, 2종류가 존재합니다.",
		"록온은 사정거리내의 가장 먼 적을 대상으로 발동합니다.",
		"최대 데이터 중량이 클수록 좋다고는 말할 수 없습니다.\n중량이 늘어날수록 조작 난이도가 상승하기 때문에, 익숙해질때 까지는 12,000 전후의 기체를 디자인하는게 좋습니다.",
		"[세계관소개: 03공식과비공식]\nBreak Arts 운영사가 주최/관여하는 레이스를 공식 레이스, 반대로 일반 단체나 개인이 주최하는 레이스를 비공식 레이스라고 한다.",
		"싱글 플레이 모드는1에서 9까지 클래스가 나뉘어져 있습니다.\n각각의 클래에서 일정 이상의 성과를 거두면 다음 클래스가 개방됩니다.",
		"발사된 탄환의 속도에는 현재 기체 속도가 더해집니다.\n더 빠른 속도에서 발사하면, 명중률을 상승시킬 수 있습니다.",
		"구시대의 브레이크 아츠 종료에는 불명확한 부분이 많다.\n운영 자금이 떨어졌다, 기간 시스템이 에러에 오염되었다, 운영진이 야반도주했다, 등등 소문만이 무성할 뿐이다.",
		"현재 브레이크 아츠는 다수의 기업이 공동으로 운영하고 있으나, \n구 브레이크의 아츠의 서비스 종료 직전에, BASC은 대량의 지원자를 모집하여 무언가 작업을 진행하고 있었다 하는데......",
		"Bar SOLDIER는 오늘도 추억 얘기로 꽃이 핀다.\n그러나 그런 이곳에도 단 한가지 금기가 있다.\n절대 \"J\"에 대해서는 얘기하지마라, 라는 금기가.",
		"폭발계열 공격은 폭발의 중심부에 가까울수록 입는 데미지와 충격이 커집니다.",
		"어시스트 모듈「LV&HT」등의 파괴 가능한 기뢰는 기체보다도 우선적으로 록온 당합니다.\n원래 사용법과는 거리가 있지만, 이러한 점을 이용하여 적기의 록온을 회피할 수 있습니다.",
		"사이드 부스트는 코스 복귀, 코너링 보조, 설치형 트랩의 회피 등 폭넓게 사용할 수 있는 편리한 기능입니다.\n하지만, 너무 많이 사용하게 되면 부스터 사용 시간이 줄어든다는 점을 주의하셔야 합니다.\n또한 현재 에너지양이 사이드부스터의 소비 에너지를 밑도는 경우에는 사용할 수 없습니다.",
		"폭발 이미터를 장착한 블레이드에서 발사한 충격파의 파워는 충격력 파라미터에 비례합니다.",
		"근접 공격이 적에게 주는 충격은 [기체의 속도 X 탄환의 중량]에 따라 결정됩니다.",
	};

	// Use this for initialization
	void Start () {
		// The coroutine is started by its name as a string, which Unity looks up on this component
		// at runtime. Renaming loadScene without changing this string would compile cleanly, but
		// neither the tip nor the scene load would ever run.
		StartCoroutine("loadScene");
	}
	//シーンロード
	private IEnumerator loadScene(){
		//ランダムなTIPSを表示
		if (config._language == 0)
		{
			// Random here is UnityEngine.Random, since System is not imported. Its int overload
			// excludes the upper bound, so passing Length gives an index from 0 to Length - 1; for
			// a table of 39 tips it returns 0 to 38. The "TIPS" heading followed by two newlines
			// leaves one blank line between the heading and the tip.
			_tipsLabel.text = "TIPS" + "\n\n" + _tipsJP[Random.Range(0, _tipsJP.Length)];
		}
		else if (config._language == 1)
		{
			// Same pattern as the Japanese branch with only the table changed. A new language
			// needs a new table plus a matching branch here and in getTips, using the same
			// config._language number in both places.
			_tipsLabel.text = "TIPS" + "\n\n" + _tipsEN[Random.Range(0, _tipsEN.Length)];
		}
		else if (config._language == 2)
		{
			_tipsLabel.text = "TIPS" + "\n\n" + _tipsCT[Random.Range(0, _tipsCT.Length)];
		}
		else if (config._language == 3)
		{
			_tipsLabel.text = "TIPS" + "\n\n" + _tipsCS[Random.Range(0, _tipsCS.Length)];
		}
		else if (config._language == 4)
		{
			// Korean is the highest value checked and no else branch follows. Any other
			// config._language value skips every branch, and the label keeps whatever text it had
			// in the scene.
			_tipsLabel.text = "TIPS" + "\n\n" + _tipsKR[Random.Range(0, _tipsKR.Length)];
		}			
		
		// Waits one second of scaled game time before the load begins, so the tip stays readable
		// for at least that long even when the next scene loads quickly. WaitForSeconds follows
		// Time.timeScale, so if the time scale is 0 when this runs, the wait never ends and the
		// load never starts.
		yield return new WaitForSeconds(1.0f);
		
 		// LoadSceneAsync given only a name loads in Single mode. Once the new scene activates, the
 		// loading scene and its objects are unloaded. The name comes from
 		// commonVariables._loadSceneName, which whatever code opened this loading scene must set
 		// first. If the name is not in the build settings, Unity logs an error and the target
 		// scene does not load.
 		var _ao = SceneManager.LoadSceneAsync(commonVariables._loadSceneName);
 		// Checks the load once per frame. The yield comes before the check, so at least one frame
 		// always passes first. The loop exits only when isDone turns true, which with default
 		// scene activation happens after the new scene has been activated.
 		while(true){
 			yield return null;
 			if( _ao.isDone ) break;//完成したら抜ける
 		}
		// Ends the coroutine after a further half second of scaled time. No step follows it, so
		// the load above does not wait on this pause.
		yield return new WaitForSeconds(0.5f);		
	}

	/// <summary>
	/// Static form of the tip choice for callers that need the text without a loadingScenes
	/// instance. It reads config._language at call time, so a language change applies from the next
	/// call on. Each call draws a fresh random index, so two calls may return different tips or the
	/// same one.
	/// </summary>
	public static string getTips()
	{
		// Starts as string.Empty so that a language value outside 0 to 4 returns an empty string
		// rather than null. The result can go straight into a label's text, but in that case it
		// has no TIPS heading.
		string tipsText = string.Empty;

		//ランダムなTIPSを表示
		if (config._language == 0)
		{
			// Uses the same index rule as loadScene: Random.Range(0, Length) never returns Length,
			// so the lookup stays inside the table. Each table holds at least one tip, so the
			// range is never empty.
			tipsText = "TIPS" + "\n\n" + _tipsJP[Random.Range(0, _tipsJP.Length)];
		}
		else if (config._language == 1)
		{
			tipsText = "TIPS" + "\n\n" + _tipsEN[Random.Range(0, _tipsEN.Length)];
		}
		else if (config._language == 2)
		{
			tipsText = "TIPS" + "\n\n" + _tipsCT[Random.Range(0, _tipsCT.Length)];
		}
		else if (config._language == 3)
		{
			tipsText = "TIPS" + "\n\n" + _tipsCS[Random.Range(0, _tipsCS.Length)];
		}
		else if (config._language == 4)
		{
			tipsText = "TIPS" + "\n\n" + _tipsKR[Random.Range(0, _tipsKR.Length)];
		}
		
		// Returns the heading and the tip as one string. For example, when config._language is 1
		// it is "TIPS", two newlines, and then one randomly chosen English tip.
		return tipsText;
	}
}
