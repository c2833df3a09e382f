/*
 * Defines AppData's shared numbering tables and game state, with no methods. Integer constants
 * number the forms, the resource groups, the sprite (SEB) indices within several groups, save-data
 * slots, events, soft keys, flags and layout sizes. Instance fields hold the loaded
 * ResourceManagers, the two Property save stores, game data arrays and running records. Because
 * the class is partial, every part of AppData can use these members, including the private ones.
 * Several groups end in an _END constant equal to the number of entries before it, which gives the
 * array length or loop bound for that group.
 */
using kairo.unity.ui;
using kairo.unity.graphics;
using kairo.unity.util;
using data;
using form;
using game;
using java.util;

namespace main{
    public partial class AppData{
        /// <summary>
        /// Form references, one each for the boot, title and game screens. They start null until
        /// some other code assigns them.
        /// </summary>
        public BootForm frmBoot_;
        public TitleForm frmTitle_;
        public GameForm frmGame_;

        /// <summary>
        /// A bare build number kept as an int. It is separate from SAVEI_SAVEDATA_VERSION, which is
        /// a slot in the game save.
        /// </summary>
        public const int	APPLI_VERSION = 200;					// アプリケーションバージョン
        /// <summary>
        /// A plain int with no unit given here. Its name matches the SYSSAVEI_REGIST_WAIT slot
        /// further down, which its comment describes as the wait before the next server
        /// registration.
        /// </summary>
        public const int	REGIST_WAIT = 30;

        // フォーム識別番号
        public const int	FORMID_BOOT		= 0;				// ブート
        /// <summary>
        /// Form IDs run 0 to 5 with no gaps. Because FORMID_BOOT is 0, an int that was never
        /// assigned reads as the boot form.
        /// </summary>
        public const int	FORMID_TITLE	= 1;				// タイトル
        public const int	FORMID_GAME		= 2;				// ゲーム
        public const int	FORMID_RANK		= 3;				// ランキング
        public const int	FORMID_SUB		= 4;			// サブシーン
        public const int	FORMID_DEBUG    = 5;          // デバッグ用

        //世界観共通資源番号
        public const int	RES_XLS			= 0;				// XLS
        /// <summary>
        /// Resource group numbers run 0 to 16. They match the RSRES_ numbers below one for one, so
        /// RES_MAP and RSRES_MAP are both 7, and either table can index the other. Insert a new
        /// group before RES_END and renumber both tables together.
        /// </summary>
        public const int	RES_COM			= 1;				// 共通資源
        public const int	RES_TITLE		= 2;				// タイトル
        public const int	RES_EVENT		= 3;				// イベント
        public const int	RES_SOUND		= 4;				// 音
        public const int	RES_CHIP		= 5;				// チップ
        public const int	RES_GAME		= 6;				// ゲーム
        public const int	RES_MAP			= 7;				// ゲーム地図
        public const int	RES_BATTLE		= 8;				// 戦闘コマンド
        public const int	RES_PLANET		= 9;				// 惑星(外見含む)
        public const int	RES_TRAINING	= 10;				// 体力測定
        public const int	RES_BATTLEFIELD = 11;				// 戦闘フィールド背景
        public const int	RES_NORMAL_BODY	= 12;				// 通常の体データ
        public const int	RES_BATTLE_BODY	= 13;				// 戦闘の体データ
        public const int	RES_HEAD		= 14;				// 頭データ
        public const int	RES_WEAPON		= 15;				// 武器データ
        public const int	RES_VEHICLE		= 16;				// 乗り物データ

        /// <summary>
        /// RES_END is 17, the count of groups 0 to 16. It is the size for any array holding one
        /// entry per resource group.
        /// </summary>
        public const int	RES_END			= 17;

        // セーブスロット
        public const int	RS_SYSTEM				= 0;		// システム情報
        /// <summary>
        /// Save slot numbers: 0 holds the system record and 1 holds resource information.
        /// </summary>
        public const int	RS_RESOURCE				= 1;		// リソース情報

        //セーブ世界観共通資源番号
        public const int	RSSYS_SYSSAVE			= 0;		// システムセーブデータロード


        /// <summary>
        /// Records inside the system slot. 0 is the system save itself, then two manual saves (1,
        /// 2) and two auto saves (3, 4). currentSaveType_ tells the manual and auto pairs apart.
        /// </summary>
        public const int	RSSYS_SAVE1				= 1;		// セーブ１
        public const int	RSSYS_SAVE2				= 2;		// セーブ２
        public const int	RSSYS_AUTO1				= 3;		// セーブ１
        public const int	RSSYS_AUTO2				= 4;		// セーブ２


        /// <summary>
        /// Same numbers as the RES_ table (XLS 0 through VEHICLE 16). Keep the two tables in step
        /// when one of them changes.
        /// </summary>
        public const int	RSRES_XLS				= 0;		// XLS
        public const int	RSRES_COM				= 1;		// 共通資源
        public const int	RSRES_TITLE				= 2;		// タイトル
        public const int	RSRES_EVENT				= 3;		// イベント
        public const int	RSRES_SOUND				= 4;		// 音
        public const int	RSRES_CHIP				= 5;		// チップ
        public const int	RSRES_GAME				= 6;		// ゲーム
        public const int	RSRES_MAP				= 7;		// ゲーム地図
        public const int	RSRES_BATTLE			= 8;		// 戦闘コマンド
        public const int	RSRES_PLANET			= 9;		// 惑星(外見含む)
        public const int	RSRES_TRAINING			= 10;		// 体力測定
        public const int	RSRES_BATTLEFIELD		= 11;		// 戦闘フィールド背景
        public const int	RSRES_NORMAL_BODY		= 12;		// 通常の体データ
        public const int	RSRES_BATTLE_BODY		= 13;		// 戦闘の体データ
        public const int	RSRES_HEAD				= 14;		// 頭データ
        public const int	RSRES_WEAPON			= 15;		// 武器データ
        public const int	RSRES_VEHICLE			= 16;		// 乗り物データ

        // 通信番号
        public const int	CGI_REGIST				= 0;		// 登録
        /// <summary>
        /// Request kinds sent to the server, numbered 0 to 3.
        /// </summary>
        public const int	CGI_RANKING				= 1;		// ランキングデータ送信
        public const int	CGI_REGIST_SCORE		= 2;		// スコア登録
        public const int	CGI_GET_SCORE			= 3;		// スコア取得

        //世界観共通資源のセブ番号
        public const int	RESCOM_SEB_FINGER_L			= 0;		// 左向きの指
        /// <summary>
        /// Sprite indices within the common resource group (resCom_). Each number selects one image
        /// set, so two names with the same number would draw the same image. Not every number from
        /// 0 to 100 has a name here.
        /// </summary>
        public const int	RESCOM_SEB_FINGER_R			= 1;		// 右向き指
        public const int	RESCOM_SEB_WNDBAR			= 2;		// ウィンドウ文字情報
        public const int	RESCOM_SEB_WNDCORNER		= 3;		// ウィンドウコーナー
        public const int	RESCOM_SEB_GRBAR			= 4;		// ウィンドウ緑バー
        public const int	RESCOM_SEB_WBAR				= 5;		// 白バー
        public const int	RESCOM_SEB_TALK_ASSIST		= 6;		// 会話アシスト
        public const int	RESCOM_SEB_FUKITAIL			= 7;		// 吹き出しの尻尾
        public const int	RESCOM_SEB_PUSH				= 8;		// プッシュ
        public const int	RESCOM_SEB_BARW				= 9;		// バーw(ウィンドウ用バー(下地が白))
        public const int	RESCOM_SEB_TITLEBAR			= 10;		// ウィンドウタイトル下のバー
        public const int	RESCOM_SEB_NUM1				= 11;		// ステータスの灰色^
        public const int	RESCOM_SEB_NUM2				= 12;		// ウィンドウ上のバー
        public const int	RESCOM_SEB_NUM5				= 13;		// ランキング上下矢印
        public const int	RESCOM_SEB_RANK_ARW			= 14;		// ランキング紫矢印
        public const int	RESCOM_SEB_ICON				= 15;		// 統合アイコン
        public const int	RESCOM_SEB_NUM6				= 16;		// 画像なし
        public const int	RESCOM_SEB_NEWS				= 17;		// NEWS→&&α
        public const int	RESCOM_SEB_NUM7				= 18;		// 画像なし(緑)→変更(赤)
        public const int	RESCOM_SEB_NUM8				= 19;		// 画像なし
        public const int	RESCOM_SEB_NOTICE			= 20;
        public const int	RESCOM_SEB_NUM3				= 21;		// 画像なし(黄色ボタン)
        public const int	RESCOM_SEB_MINI_ARW			= 22;		// 矢印　下
        public const int	RESCOM_SEB_NUM4				= 23;		// 画像なし(ボタン下地)
        public const int	RESCOM_SEB_NUM9				= 24;		// 画像なし
        public const int	RESCOM_SEB_CALENDAR			= 25;		// カレンダー14
        public const int	RESCOM_SEB_DAMAGE			= 26;		// ダメージ
        public const int	RESCOM_SEB_MENU				= 27;		// メニュー
        public const int	RESCOM_SEB_AMPM				= 28;		// AM/PM
        public const int	RESCOM_SEB_WEEK				= 29;		// 週の日付
        public const int	RESCOM_SEB_NUM10			= 30;		// 画像なし
        public const int	RESCOM_SEB_MENUPRGBAR		= 31;		// メニューやめた
        public const int	RESCOM_SEB_SMILE			= 32;		// スマイル
        public const int	RESCOM_SEB_BOTTOM_BAR		= 33;		// ステータス下地
        public const int	RESCOM_SEB_NUM11			= 34;		// 商品なしのバー(プロフィットタイトルバー)
        public const int	RESCOM_SEB_SHORTCUT			= 35;		// ステータス(ショートカット)×==>ステータスかSAFEB_ICONか画像
        public const int	RESCOM_SEB_STAR				= 36;		// ハローの星など
        public const int	RESCOM_SEB_CLOWN			= 37;		// 疑似お百姓
        public const int	RESCOM_SEB_GRADE			= 38;		// 観光ランク
        public const int	RESCOM_SEB_NUM12			= 39;		//ランキング矢印
        public const int	RESCOM_SEB_STAFF_BG			= 40;		//スタッフロール背景
        public const int	RESCOM_SEB_STAFF_PLACE		= 41;		//スタッフロールバー
        public const int	RESCOM_SEB_EXP_BAR_BG		= 42;		//特技経験値バーfs
        public const int	RESCOM_SEB_EXP_BAR			= 43;		//特技経験値バー


        public const int	RESCOM_SEB_BAR_BG			= 44;		//バー背景
        public const int	RESCOM_SEB_BAR				= 45;		//バー
        public const int	RESCOM_SEB_CATEGORY_BAR		= 46;		//カテゴリ選択バー
        public const int	RESCOM_SEB_LOW_HIGH			= 47;		//高値安値表示
        public const int	RESCOM_SEB_ASSISTANT_HAPPY	= 48;		//アシスタント喜び
        public const int	RESCOM_SEB_LEVELUP			= 49;		//レベルアップ



        public const int	RESCOM_SEB_MAP_VIEW_STR		= 50;		//マップ地名表示
        public const int	RESCOM_SEB_MAP_VIEW_BAR		= 51;		//マップ地名バー
        public const int	RESCOM_SEB_MAP_ICON			= 52;		//マップアイコン
        public const int	RESCOM_SEB_MINI_BAR			= 53;		//ミニバー
        public const int	RESCOM_SEB_NUM13			= 54;		//条件指定ラジオボタン緑
        public const int	RESCOM_SEB_NUM13_OPT		= 55;		//条件指定ラジオボタン黄色


        public const int	RESCOM_SEB_TITLE_ICON		= 56;		//タイトル鍵アイコン
        public const int	RESCOM_SEB_TITLE_CHARA		= 57;		//タイトルキャラクター

        public const int	RESCOM_SEB_SINFO_BG			= 58;		//住民パネル背景
        public const int	RESCOM_SEB_SINFO_STR		= 59;		//住民パネル文字
        public const int	RESCOM_SEB_SINFO_STAR		= 60;		//住民パネル星


        public const int	RESCOM_SEB_POPU_BLOCK		= 61; 		//セーブポップアップ「ブロック」文字背景
        public const int	RESCOM_SEB_POPU_NUM			= 62;		//セーブポップアップ数字
        public const int	RESCOM_SEB_POPU_FUKI		= 63;		//セーブポップアップ吹き出し

        public const int	RESCOM_SEB_VISITOR			= 64;		//は旅行客たんです
        public const int	RESCOM_SEB_GARBAGE			= 65;		//ごみ箱

        public const int	RESCOM_SEB_STAFF_STR			= 66;		// 「購入」「競り」など

        public const int	RESCOM_SEB_EXTENSION			= 67; 		// カエルキャラ格納用リサイズ拡張機能
        public const int	RESCOM_SEB_BUSTUP				= 68; 		// 立ち絵

        public const int	RESCOM_SEB_BG					= 69; 		// 黒背景

		public const int	RESCOM_SEB_CURSOR				= 70; 		// 宇宙港でのカーソル

        public const int	RESCOM_SEB_CANNON				= 71; 		

        public const int	RESCOM_SEB_HIT					= 72; 		
        public const int	RESCOM_SEB_EXPLOSION_S			= 73;
        public const int	RESCOM_SEB_EXPLOSION_L			= 74; 		

        public const int	RESCOM_SEB_FINGER_D				= 75; 		// 下向きの指

        public const int	RESCOM_SEB_SEASON				= 76;    	//季節表示(年表示の右に出る「春」とか)

        public const int	RESCOM_SEB_NUM14				= 77;		//逃げて■

        public const int	RESCOM_SEB_SMOKE				= 78;		//煙

        public const int	RESCOM_SEB_MINAKO_FACE			= 79;		//ミナコ顔部分

        public const int	RESCOM_SEB_STAMINA_UP			= 80;		//体力上昇
        public const int	RESCOM_SEB_STAMINA_DOWN			= 81;		//体力減少
        public const int	RESCOM_SEB_SPIRIT_UP			= 82;		//こころ上昇
        public const int	RESCOM_SEB_TIMECOUNT			= 83;		//戦闘タイムカウント
        public const int	RESCOM_SEB_BTMBAR				= 84;		//戦闘時下のバー

        public const int	RESCOM_SEB_NUM15				= 85; 		//指定位置が連続して配置されているalphaチャンネル付UI画像
        public const int	RESCOM_SEB_EMOTION				= 86; 		//感情アイコン
        public const int	RESCOM_SEB_LIVING_ICON			= 87; 		//感情アイコン

        public const int	RESCOM_SEB_NUM16				= 88; 		//研究用立ち絵
        public const int	RESCOM_SEB_BLOCK_RESEARCH		= 89; 		//ブロック研究
        public const int	RESCOM_SEB_NUM17				= 90; 		//研究用立ち絵


        public const int	RESCOM_SEB_BUILD_SELECT			= 92; 		//建築物選択
        public const int	RESCOM_SEB_NUM18				= 93; 		//居住地画面・スプラッシュ


        public const int	RESCOM_SEB_FRIENDSHIP_UP		= 94; 		//親密度UP
        public const int	RESCOM_SEB_JOIN					= 95; 		//加入


        public const int	RESCOM_SEB_STATUS_STR			= 96; 		//ステータス文字
        public const int	RESCOM_SEB_LEVEL				= 97; 		//Lv.
        public const int	RESCOM_SEB_TEC					= 98; 		//特技とステータスのカデゴリ


        public const int	RESCOM_SEB_NEW					= 99; 	//new

        public const int	RESCOM_SEB_SAVELOAD				= 100; 


    	// カーソル
    	public const int	CURSOR_NORMAL		= 0;
    	/// <summary>
    	/// Cursor shapes. CURSOR_NORMAL is 0, so the default int value means the normal cursor.
    	/// </summary>
    	public const int	CURSOR_NO			= 1;
    	public const int	CURSOR_EXPLORE		= 2;

        //アイコン種類
        public const int	ICON_BUILD			= 0;
        /// <summary>
        /// Icon kind values run 0 to 8.
        /// </summary>
        public const int	ICON_PLANET			= 1;
        public const int	ICON_RESIDENT		= 2;
        public const int	ICON_TECHNIQUE		= 3;
        public const int	ICON_DEVELOP		= 4;
        public const int	ICON_SYSTEM			= 5;
        public const int	ICON_CULTURE		= 6;
        public const int	ICON_COMMODITY		= 7;
        public const int	ICON_MATERIAL		= 8;
        //グループ名
        public const int	ICON_LAB			= 10;
        /// <summary>
        /// Group icon values run 10 to 19. They do not overlap the kind values 0 to 8, so a single
        /// int can hold either kind without the two being confused.
        /// </summary>
        public const int	ICON_SWEAPON		= 11;
        public const int	ICON_RWEAPON		= 12;
        public const int	ICON_ARMOR			= 13;
        public const int	ICON_TEC_BOOK		= 14;
        public const int	ICON_PROCESS		= 15;
        public const int	ICON_MINING			= 16;
        public const int	ICON_ROCKET			= 17;
        public const int	ICON_DESTRUCT		= 18; //廃止地
        public const int	ICON_INFO		    = 19; //解析


		//世界観共通資源のセブ番号
		public const int	RESGAME_SEB_SELECT				= 0;		// 選択ブロック
		/// <summary>
		/// Sprite indices within the game resource group (resGame_), numbered 0 to 26 with no gaps.
		/// RESGAME_SEB_FUKIDASHI (8) is the speech bubble sheet, which the FUKIDASHI_ values below
		/// select from by name.
		/// </summary>
		public const int	RESGAME_SEB_BUILD_ENABLE		= 1;		// 建築可

		public const int	RESGAME_SEB_DESTRUCT			= 2;		// 建築不可
		public const int	RESGAME_SEB_BG					= 3;		// 背景

		public const int	RESGAME_SEB_BASE00				= 4;		// 基地0
		public const int	RESGAME_SEB_HIDE				= 5;		// 未発見

		public const int	RESGAME_SEB_FIND				= 6;		// 発見
		public const int	RESGAME_SEB_ROAD				= 7;		// 道路

		public const int	RESGAME_SEB_FUKIDASHI			= 8;		// 吹き出し
		public const int	RESGAME_SEB_CARRY_CONTAINER		= 9;		//コンテナ

		public const int	RESGAME_SEB_DESTRUCT_RUN		= 10;		//スクラップもよおし
		public const int	RESGAME_SEB_FIRE				= 11;		//火災

		public const int	RESGAME_SEB_EMPTY_HOUSE			= 12;		//空き家
		public const int	RESGAME_SEB_ROCKET_SMOKE		= 13;		//発射準備した時の煙等

		public const int	RESGAME_SEB_MOVE_RANGE			= 14;		//UFOの移動可能範囲
		public const int	RESGAME_SEB_WIN_LOSE			= 15;		//WINとLOSEの文字

		public const int	RESGAME_SEB_ROCKET				= 16;		//ロケット
		public const int	RESGAME_SEB_EXPLORE_EVENT		= 17;		//探索イベント

		public const int	RESGAME_SEB_EVENT				= 18;		//イベント

		public const int	RESGAME_SEB_NOT_EXPLORE			= 19;		//流行らない看板

		public const int	RESGAME_SEB_EXPLORE_SPEED		= 20;		//探索速度表示

		public const int	RESGAME_SEB_ZZZ					= 21;		//ZZZ文字

		public const int	RESGAME_SEB_BAR					= 22;		//バー

		public const int	RESGAME_SEB_TOUCH_SCR_BAR		= 23;		//タッチスクロール線

		public const int	RESGAME_SEB_TOUCH_SCR_ARW		= 24;		//タッチスクロール矢印

		public const int	RESGAME_SEB_TOUCH_ARROW			= 25;		//タッチ矢印

		public const int	RESGAME_SEB_RALE				= 26;		//だいたいの路線図

    	// 吹き出し定数
    	public const int	FUKIDASHI_ANGRY			= 0;
    	/// <summary>
    	/// Speech bubble variants, numbered from 0. The names are romanised phrases and are used as
    	/// they stand.
    	/// </summary>
    	public const int	FUKIDASHI_NOTE			= 1;
    	public const int	FUKIDASHI_SAD			= 2;
    	public const int	FUKIDASHI_HAPPY			= 3;
    	public const int	FUKIDASHI_GANBARUZO		= 4;
    	public const int	FUKIDASHI_YOISYO		= 5;
    	public const int	FUKIDASHI_MICHIGANAI	= 6;
    	public const int	FUKIDASHI_KAEROU		= 7;
    	public const int	FUKIDASHI_OYASUMI		= 8;
    	public const int	FUKIDASHI_TSUITA		= 9;
    	public const int	FUKIDASHI_MISETTEI		= 10;
    	public const int	FUKIDASHI_ZAIRYOUBUSOKU	= 11;
    	public const int	FUKIDASHI_KANRYOU		= 12;
    	public const int	FUKIDASHI_KANKOU_UP		= 13;
    	public const int	FUKIDASHI_KANKOU_DOWN	= 14;
    	public const int	FUKIDASHI_HAZIMEMASITE	= 15;
    	public const int	FUKIDASHI_YATTA			= 17;
    	public const int	FUKIDASHI_YOROSIKU		= 18;
    	public const int	FUKIDASHI_IEGANAI		= 19;
    	public const int	FUKIDASHI_AKIYA			= 20;
    	public const int	FUKIDASHI_TATEKAE		= 21;
    	public const int	FUKIDASHI_KYUUZYOYOUSEI	= 22;
    	public const int	FUKIDASHI_HOTEL_NAI		= 23;
    	public const int	FUKIDASHI_KINMU			= 24;
    	public const int	FUKIDASHI_KANKOU		= 25;
    	public const int	FUKIDASHI_KOUNYU		= 26;


		//世界観共通資源のセブ番号
		public const int	RESBATTLE_SEB_FIRE				= 0;		// 炎
		/// <summary>
		/// Sprite indices within the battle resource group (resBattle_), numbered 0 to 12 with no
		/// gaps.
		/// </summary>
		public const int	RESBATTLE_SEB_SHIELD			= 1;		// シールド
		public const int	RESBATTLE_SEB_WND				= 2;		// 戦闘ウィンドウ境界
		public const int	RESBATTLE_SEB_INFLUENCE			= 3;		// 戦闘影響
		public const int	RESBATTLE_SEB_SPIRIT			= 4;		// 戦闘こころある
		public const int	RESBATTLE_SEB_KEY				= 5;		// 鍵
		public const int	RESBATTLE_SEB_CHARA				= 6;		// キャラアンヨ
		public const int	RESBATTLE_SEB_NIN				= 7;		// ニン
		public const int	RESBATTLE_SEB_BOMB				= 8;		// ヒバナ
		public const int	RESBATTLE_SEB_HEAL				= 9;		// ヒール
		public const int	RESBATTLE_SEB_DUST				= 10;		// ゴミ
		public const int	RESBATTLE_SEB_SKILL				= 11;		// 戦闘特技
		public const int	RESBATTLE_SEB_WND_SIDE			= 12;		// 戦闘脇ウィンドウ

		//世界観共通資源のセブ番号
		public const int	RESBFIELD_SEB_BG				= 0;		// 背景
		/// <summary>
		/// Sprite indices within the battle field group (resBattleField_): 0 is the background and
		/// 1 is explore.
		/// </summary>
		public const int	RESBFIELD_SEB_EXPLORE			= 1;		// 探索


    	// 戦闘フィールド番号
    	public const int	BATTLEFIELD_DESERT		= 1;
    	/// <summary>
    	/// Battle field numbers. Only these two have names, DESERT = 1 and SNOWFIELD = 6.
    	/// </summary>
    	public const int	BATTLEFIELD_SNOWFIELD	= 6;


		// 世界観共通資源のセブ番号
		public const int	RESPLANET_SEB_PLANET				= 0;		// 惑星

    	// リソース番号
    	public const int	RESSOUND_SND_TITLE			= 0;			// 曲とレーザーシャレ
    	/// <summary>
    	/// Sound indices within resSound_. Entries 0 to 15 are consecutive. RESSOUND_SND_SE01
    	/// reuses 7, the same index as RESSOUND_SND_SHUKKIN, so both names select the same sound.
    	/// </summary>
    	public const int	RESSOUND_SND_MAIN1			= 1;
    	public const int	RESSOUND_SND_MAIN2			= 2;
    	public const int	RESSOUND_SND_MAIN3			= 3;
    	public const int	RESSOUND_SND_HAPPY			= 4;
    	public const int	RESSOUND_SND_SAD			= 5;
    	public const int	RESSOUND_SND_NYUUKIN		= 6;
    	public const int	RESSOUND_SND_SHUKKIN		= 7;
    	public const int	RESSOUND_SND_SMILE			= 8;
    	public const int	RESSOUND_SND_SETUP			= 9;
    	public const int	RESSOUND_SND_REMOVE			= 10;
		public const int	RESSOUND_SND_DAMAGE			= 11;
		public const int	RESSOUND_SND_BATTLE			= 12;			// SE
    	public const int	RESSOUND_SND_WIN			= 13;
    	public const int	RESSOUND_SND_LOSE			= 14;
    	public const int	RESSOUND_SND_DEATH			= 15;
    	public const int	RESSOUND_SND_SE01			= 7;			// 画像取り込み

    	// ソフトキー番号
    	public const int	SOFT_NONE				= 0;
    	/// <summary>
    	/// Soft key label IDs, numbered 0 to 47. SOFT_NONE is 0, so a slot that was
    	/// zero-initialised shows no label.
    	/// </summary>
    	public const int	SOFT_KETTEI				= 1;
    	public const int	SOFT_SYURYOU			= 2;
    	public const int	SOFT_MODORU				= 3;
    	public const int	SOFT_HAI				= 4;
    	public const int	SOFT_IIE				= 5;
    	public const int	SOFT_KAKUNIN			= 6;
    	public const int	SOFT_SAVE				= 7;
    	public const int	SOFT_MENU				= 8;
    	public const int	SOFT_MAP				= 9;
    	public const int	SOFT_PORT				= 10;
    	public const int	SOFT_CULTIVATION		= 11;
    	public const int	SOFT_NORMAL				= 12;
    	public const int	SOFT_DEPARTURE			= 13;
    	public const int	SOFT_ALL				= 14;
    	public const int	SOFT_KANRYOU			= 15;
    	public const int	SOFT_HELP				= 16;
    	public const int	SOFT_MY					= 17;
    	public const int	SOFT_HIGH_RANK			= 18;
    	public const int	SOFT_SITE				= 19;
    	public const int	SOFT_KAKAKU_ZYUN		= 20;	// 商品リスト昇順ソート
    	public const int	SOFT_NINKI_ZYUN			= 21;	//          プロフィット
    	public const int	SOFT_ZAIRYOU_ZYUN		= 22;	//          原料
    	public const int	SOFT_SEISAN				= 23;	// 生産窓
    	public const int	SOFT_KAISHI				= 24;	// 生産を開始する
    	public const int	SOFT_HENSYU				= 25;	// 離着陸ブロック変更
    	public const int	SOFT_AISYOU				= 26;	// 相性情報
    	public const int	SOFT_KAITEN				= 27;	// ベットの原料賭けターンやる
    	public const int	SOFT_URIBA				= 28;	// 売場の画面
    	public const int	SOFT_MARKET				= 29;	// 商品選択
    	public const int	SOFT_TITLE				= 30;	// 思い出タイトル
    	public const int	SOFT_TSUGIE				= 31;	// 次へ
    	public const int	SOFT_KEIEI				= 32;	// 経営者情報
    	public const int	SOFT_LEFT				= 33;	// ◀新地名
    	public const int	SOFT_RIGHT				= 34;	// 地名▶
    	public const int	SOFT_EXPORT				= 35;	// 新地名許可
    	public const int	SOFT_AROUND				= 36;	// 周辺へ
    	public const int	SOFT_DISPATCH			= 37;	// 派遣へ
    	public const int	SOFT_SCOUT				= 38;	// 偵察派遣へ
    	public const int	SOFT_AUTO				= 39;	// オート設定
    	public const int	SOFT_HINT				= 40;	// ヒント
    	public const int	SOFT_SORT				= 41;	// 情報ソート設定
    	public const int	SOFT_HOSOKU				= 42;	// 商品補足情報
    	public const int	SOFT_INIT				= 43;	// 設定初期化
    	public const int	SOFT_ESCAPE				= 44;	// 逃げる
    	public const int	SOFT_HIGHSPEED			= 45;	// 早送り
    	public const int	SOFT_NORMALSPEED		= 46;	// 通常速度
    	public const int	SOFT_CANCEL				= 47;	// ヤメル


        // ジャンプ先指定
        public const int	SYSSAVEP_END		= 0;		// ★システムセーブ領域終端

        // システムセーブ量子領域
        public const int	SYSSAVEI_VER			= 0;		// バージョン
        /// <summary>
        /// Int slots in the system save, 0 to 20. The value SYSSAVE_FLAG_RES_DOWNLOADED = 1 is a
        /// bit inside this flag word, so the check is (flag &amp; 1) != 0. Setting the bit means
        /// OR-ing in 1, which leaves the other bits unchanged.
        /// </summary>
        public const int	SYSSAVEI_FLAG			= 1;		// フラグ
        public const int	SYSSAVEI_DLCNT			= 2;		// ダウンロード回数
        public const int	SYSSAVEI_BGM_LEVEL		= 3;		// BGM音量
        public const int	SYSSAVEI_SE_LEVEL		= 4;		// SE音量
        public const int	SYSSAVEI_REGIST_WAIT	= 5;		// サーバー登録の次の登録までの待ち時間            
        /// <summary>
        /// Timestamps, one per save record: manual 1 and 2 at 6 and 7, auto 1 and 2 at 8 and 9.
        /// They follow the same order as RSSYS_SAVE1 through RSSYS_AUTO2.
        /// </summary>
        public const int	SYSSAVEI_SAVE1_DATE		= 6;
        public const int	SYSSAVEI_SAVE2_DATE		= 7;

        public const int	SYSSAVEI_AUTO1_DATE		= 8;	// オートセーブ１～３のタイムスタンプ
        public const int	SYSSAVEI_AUTO2_DATE		= 9;	// オートセーブ１～３のタイムスタンプ

        /// <summary>
        /// Slots 10 to 20 hold settings and progress. SYSSAVEI_INFINITY_LEVEL (15) is the local
        /// level and SYSSAVEI_NET_INFINITY_LEVEL (16) is the value fetched from the server. Their
        /// comments describe comparing the two.
        /// </summary>
        public const int	SYSSAVEI_CURRENT_SAVE	= 10;		// セーブスロット
        public const int	SYSSAVEI_FIRST_CHARA	= 11;		// 初期キャラクター
        public const int	SYSSAVEI_TAKING_KAIRO	= 12;		// 続けて貯める
        public const int	SYSSAVEI_TAKING_CHIMPAN	= 13;		// 受け継いで貯める
        public const int	SYSSAVEI_OPEN_HIGHSPEED	= 14;		// 早送りモードのひらめきレベルが解放されているか

        public const int	SYSSAVEI_INFINITY_LEVEL		= 15;		// プレイヤーが挑んでいるメガトロンアイの高さ「ひらめき」のレベルを送って成長させ、その高さ（ひらめきのレベル）が更新されれば注目が集まる。寿命はオートセーブ対応がされているので長い。
		public const int	SYSSAVEI_NET_INFINITY_LEVEL	= 16;		// サーバーから落としてきたメガトロンアイの高さ。行き着いたひらめきレベルと比較して更新されれば注目を集める。ぷるぷるブロックが大量発生したり空のゴミが増えたりするやつ。

		public const int	SYSSAVEI_OMAKE_ON				= 17;		// おまけ情報を表示するかどうか

		public const int	SYSSAVEI_SCREEN_ORIENTATION		= 18;		// スクリーンの向き

		public const int	SYSSAVEI_CURRENCY				= 19;		// 通貨単位

		public const int	SYSSAVEI_PADMODE				= 20;		// 設定PADモード

        /// <summary>
        /// SYSSAVEI_END is 21, the count of slots 0 to 20. Add a new slot at 21 and raise this to
        /// 22; otherwise the new index equals the end marker.
        /// </summary>
        public const int	SYSSAVEI_END		= 21;		// ★システム量子数終端


        //システムセーブ整数領域
        public const int	SYSSAVEL_HIGHSCORE			= 0;		// ハイスコア
        /// <summary>
        /// The long area holds four scores, each a local and server pair. Points are at 0 (local)
        /// and 1 (server); money is at 2 (local) and 3 (server).
        /// </summary>
        public const int	SYSSAVEL_NET_HIGHSCORE		= 1;		// ネットハイ
        public const int	SYSSAVEL_MONEY_HIGHSCORE	= 2;		// 稼ぎハイ
        public const int	SYSSAVEL_MONEY_NET_HIGHSCORE= 3;		// 稼ぎハイ(ネットのほう)
        /// <summary>
        /// SYSSAVEL_END is 4, the count of slots 0 to 3.
        /// </summary>
        public const int	SYSSAVEL_END		= 4;		// ★システム整数数終端

        //システムフラグ
        public const int	SYSSAVE_FLAG_RES_DOWNLOADED	= 1;		// ダウンロードだんだい

        //システムセーブ名称領域
        public const int	SYSSAVES_HIGHSCORE_NAME		= 0;		// ハイスコア所有者
        /// <summary>
        /// String slots come in pairs for manual save 1 and 2: names at 2 and 3, money at 4 and 5,
        /// ranks at 6 and 7. The auto saves repeat the pattern at 8 to 13. Save 2's value is always
        /// save 1's plus one.
        /// </summary>
        public const int	SYSSAVES_MONEY_HIGHSCORE_NAME= 1;		// 稼ぎハイスコア所有者
        public const int	SYSSAVES_SAVE1_NAME			= 2;		// セーブファイル１
        public const int	SYSSAVES_SAVE2_NAME			= 3;		// セーブファイル２
        public const int	SYSSAVES_SAVE1_MONEY		= 4;		// セーブファイル１の所持金
        public const int	SYSSAVES_SAVE2_MONEY		= 5;		// セーブファイル２の所持金
        public const int	SYSSAVES_SAVE1_RANKS		= 6;		// セーブファイル１の経営ランク
        public const int	SYSSAVES_SAVE2_RANKS		= 7;		// セーブファイル２の経営ランク
        public const int	SYSSAVES_AUTO1_NAME			= 8;		// オートセーブ１
        public const int	SYSSAVES_AUTO2_NAME			= 9;		// オートセーブ２
        public const int	SYSSAVES_AUTO1_MONEY		= 10;		// オートセーブ１の所持金
        public const int	SYSSAVES_AUTO2_MONEY		= 11;		// オートセーブ２の所持金
        public const int	SYSSAVES_AUTO1_RANKS		= 12;		// オートセーブ１の経営ランク
        public const int	SYSSAVES_AUTO2_RANKS		= 13;		// オートセーブ２の経営ランク
        public const int	SYSSAVES_FIRST_CHARA		= 14;		// 初期キャラクター
		public const int	SYSSAVES_ERROR				= 15;		// エラー
		public const int	SYSSAVES_INFINITY_NAME		= 16;		// 自分のインフィニティのランキングの所有者
        /// <summary>
        /// SYSSAVES_END is 17, the count of string slots 0 to 16.
        /// </summary>
        public const int	SYSSAVES_END		= 17;		// ★システム文字列数終端


        //システムセーブ比較領域
        public const int	SYSSAVEB_TITLE_CHARAS		= 0;		// タイトルキャラクター
        /// <summary>
        /// SYSSAVEB_END is 2, covering entries 0 and 1.
        /// </summary>
        public const int	SYSSAVEB_TAKING_OVER		= 1;		// 受け継いで貯める
        public const int	SYSSAVEB_END		= 2;		// ★システム比較数終端


        // 探索データ
        public const int	DATA_AREA		= 0;
        /// <summary>
        /// Data table kinds, numbered 0 to 13 with no gaps.
        /// </summary>
        public const int	DATA_CATEGORY	= 1;
        public const int	DATA_CHARA		= 2;
        public const int	DATA_CHIP		= 3;
        public const int	DATA_EVENT		= 4;
        public const int	DATA_ITEM		= 5;
        public const int	DATA_JOB		= 6;
        public const int	DATA_TECHNIQUE	= 7;
        public const int	DATA_COLONY		= 8;
        public const int	DATA_ORDER		= 9;
        public const int	DATA_BTLCMD		= 10;
        public const int	DATA_BTLFLD		= 11;
        public const int	DATA_CULTURE	= 12;
        public const int	DATA_BULLET     = 13;

        // ジャンプ先指定
        public const int	SAVEP_EVENT_NUM		= 0;		// イベント番号
        /// <summary>
        /// SAVEP_END is 1, after the single entry SAVEP_EVENT_NUM = 0. The system-side SYSSAVEP_END
        /// is 0, so that area has no entries at all.
        /// </summary>
        public const int	SAVEP_END		= 1;		// ★セーブ領域終端

        // セーブ量子領域
        public const int	SAVEI_YEAR			= 0;		// 年
        /// <summary>
        /// Int slots in the game save, numbered 0 to 40 with no gaps. Slots 4 to 12 hold rocket
        /// state; slot 10 holds a rocket mode, and the ROCKETMODE_ values 0 to 4 further down are
        /// named by mode.
        /// </summary>
        public const int	SAVEI_MONTH			= 1;		// 月
        public const int	SAVEI_WEEK			= 2;		// 週
        public const int	SAVEI_TIME			= 3;		// 時
        public const int	SAVEI_ROCKET_X		= 4;		// ロケットX
        public const int	SAVEI_ROCKET_Y		= 5;		// ロケットY
        public const int	SAVEI_ROCKET_HEIGHT	= 6;		// ロケット高さ
        public const int	SAVEI_ROCKET_VH		= 7;		// ロケット速度
        public const int	SAVEI_ROCKET_WAIT	= 8;		// ロケットウェイト
        public const int	SAVEI_ROCKET_FRAME	= 9;		// ロケットフレーム
        public const int	SAVEI_ROCKET_MODE	= 10;		// ロケットモード
        public const int	SAVEI_ROCKET_RANGE	= 11;		// ロケット待機地点
        public const int	SAVEI_ROCKET_CAPACITY=12;		// ロケット収容人員
        public const int	SAVEI_HUMAN_COUNT	= 13;		// 住人数
        public const int	SAVEI_CURSOR_X		= 14;		// カーソルＸ
        public const int	SAVEI_CURSOR_Y		= 15;		// カーソルＹ
        public const int	SAVEI_SELECT_INFO	= 16;		// 選択ブロック情報
        public const int	SAVEI_CIVILIZATION_LEVEL= 17;	// 文明レベル
        public const int	SAVEI_FLAG			= 18;		// フラグ
        public const int	SAVEI_CULTURE_POINT	= 19;		// 文化ポイント

        public const int	SAVEI_DEVELOP_ITEM	= 20;		// 開発品物
        public const int	SAVEI_DEVELOP_TIME	= 21;		// 開発において、残り時間
        public const int	SAVEI_UPDATEITEM_WAIT	= 22;	// 新在庫注意喚起
        public const int	SAVEI_SPIRIT_MAX	= 23;		// プレイヤーの持つこころ蓄積量最大値（開発で上がるよ）

		public const int	SAVEI_EXPLORE_RANDOM_EVENT_WAIT	= 24;	// 探索ランダムイベントウェイト
		public const int	SAVEI_EXPLORE_RANDOM_EVENT_POST	= 25;	// 探索ランダムイベントポスト
		public const int	SAVEI_EXPLORE_RANDOM_EVENT_WORTH= 26;	// 探索ランダムイベントの損得

		public const int	SAVEI_RIDE_TALK_CHARA			= 27;	// ロケットに乗って会話もしかしたら
		public const int	SAVEI_MAIN_BGM_GRADE			= 28;	// メインBGMグレード

		public const int	SAVEI_CUSTOMERS					= 29;	// カスタマーズ

		public const int	SAVEI_PLANET_LEVEL				= 30;	//文明惑星レベル	
		public const int	SAVEI_QUALITY					= 31;	//クォリティ	

		public const int	SAVEI_GAME_SPEED				= 32;	//ゲーム速度

		public const int	SAVEI_BUILD_HINT				= 33;	//建築ヒント　最後に撤去した建築物の地形情報

        public const int	SAVEI_INFINITY_LEVEL			= 34;	// プレイヤーが挑んでいるメガトロンアイの高さ「ひらめき」のレベルを送って成長させ、その高さ（ひらめきのレベル）が更新されれば注目が集まる。restartしても大丈夫な適応状態。

		public const int	SAVEI_ENDING					= 35;	// エンディング

		public const int	SAVEI_BATTLE_SPEED				= 36;	//戦闘速度

		public const int	SAVEI_OMAKE_MODE				= 37;	//おまけモードか否か
		public const int	SAVEI_BATTLE_HIGHSPEED_OPEN		= 38;	// 高速戦闘に自動切り替えになったか

		public const int	SAVEI_SAVEDATA_VERSION			= 39;	// セーブデータのバーション

		public const int	SAVEI_QUALITY2					= 40;	// クォリティ（新システム。２縛りの都合クォリティ１~４を１~２に変更）

        /// <summary>
        /// SAVEI_END is 41, the count of slots 0 to 40. A new slot goes at 41 and this marker moves
        /// to 42.
        /// </summary>
        public const int	SAVEI_END			= 41;		// ★セーブ量子数終端

        // フラグ
        public const int	FLAG_BLOCK_EXPLORE		= 1;
        /// <summary>
        /// The low flag bits are powers of two: 1, 2, 8, 16 and 32. Because each is a single bit,
        /// they can be combined with OR and tested one at a time. For example, FLAG_RESCUE |
        /// FLAG_EXPLORE is 18, and 18 &amp; 16 is non-zero.
        /// </summary>
        public const int	FLAG_RESCUE				= 2;
        public const int	FLAG_TECHNIQUE			= 8;	//探索セミ経験値
        public const int	FLAG_EXPLORE			= 16;	//探索実行済みか否か
        public const int	FLAG_CULTURE_POINT		= 32;	//ゲームを始めた時に文化ポイント５０点を一回だけ与えるためのフラグ

		/// <summary>
		/// 1 &lt;&lt; 8 is 256, above every lower flag (the highest is 32). That leaves the lower
		/// bits free for those flags.
		/// </summary>
		public const int	FLAG_EXPL_BUILD						= (1 << 8);		//探索時の建築を行ったか



		//探索フラグ
		public const int	FLAG_EXPL_BUILD_ROAD				= (1 << 9);		//探索時の道路を行ったか

		/// <summary>
		/// The explore flags take bits 8 to 11: 256, 512, 1024 and 2048. BUILD | ROAD is 768, and
		/// 768 &amp; 1024 is 0, so setting the first two leaves the customer-follow bit clear.
		/// </summary>
		public const int	FLAG_EXPL_CUSTOMER_FOLLOW			= (1 << 10);	//探索時の建築はロケットお客さん追従フラグを入れるべきか

		public const int	FLAG_EXPL_VSCROLL		= (1 << 11);		//探索時はマップをスクロールさせるかどうか


        // セーブ整数領
        public const int	SAVEL_MONEY			= 0;		// 売上総合
        /// <summary>
        /// SAVEL_END is 1, so the game save's long area has one entry, SAVEL_MONEY. A long keeps
        /// totals above the int limit of 2,147,483,647.
        /// </summary>
        public const int	SAVEL_END			= 1;		// ★セーブ整数数終端

        // セーブ文字列領域
        public const int	SAVES_NAME			= 0;		// 街の経営者の名称
        /// <summary>
        /// SAVES_END is 1, so the game save's string area has one entry, SAVES_NAME.
        /// </summary>
        public const int	SAVES_END			= 1;		// ★セーブ文字列数終端

        // セーブ比較領域
        public const int	SAVEB_HUMANS		= 0;
        /// <summary>
        /// Entries in the game save's B area, numbered 0 to 25 with no gaps.
        /// </summary>
        public const int	SAVEB_DELAY_EVENTS	= 1;
        public const int	SAVEB_FIND_CHIPS	= 2;
        public const int	SAVEB_HAVE_CHIPS	= 3;
        public const int	SAVEB_MAP			= 4;
        public const int	SAVEB_BULLETS		= 5;
        public const int	SAVEB_CHARAS		= 6;
        public const int	SAVEB_STOCK			= 7;
        public const int	SAVEB_FIND_ITEMS	= 8;
		public const int	SAVEB_RESEARCH_ITEMS= 9;
		public const int	SAVEB_MAKE_EQUIPS	= 10;
		public const int	SAVEB_TECHNIQUE_LEVEL= 11;
        public const int	SAVEB_COLONIES		= 12;
        public const int	SAVEB_DISPATCH_TEAMS= 13;
        public const int	SAVEB_CHIP_VISITORS	= 14;

		public const int	SAVEB_EXPLORE_EVENT	= 15;

        public const int	SAVEB_CONTAINERS	= 16;
		public const int	SAVEB_BATTLE_FIELD	= 17;
		public const int	SAVEB_ROCK			= 18;

		public const int	SAVEB_RECORD					= 19;	//記録
		public const int	SAVEB_NEW_CHIP_MODELS			= 20;	//未知チップ
		public const int	SAVEB_NEW_DEVELOPS				= 21;	//未知開発
		public const int	SAVEB_NEW_PLANETS				= 22;	//未知惑星
		public const int	SAVEB_PLANET_EXPLORE_MEMBER		= 23;
		public const int	SAVEB_MAPCHIP_EXPLORE_MEMBER	= 24;
		public const int	SAVEB_BLOCK_EXPLORE_MEMBER		= 25;
		/// <summary>
		/// SAVEB_END is 26, the count of entries 0 to 25.
		/// </summary>
		public const int	SAVEB_END						= 26;	// ★セーブ比較数終端

		// 日数
		public const int	DAY_SECOND		= 18;
		public const int	FRAME_TIME		= 240;

		// ポップアップ
		public const int	POPUP_ASSIST	= 0;

		// チップ番号
		public const int	CHIP_GROUND			= 0;
		/// <summary>
		/// Map chip numbers are listed here out of numeric order; the value of each name is what
		/// counts, not its position in the list.
		/// </summary>
		public const int	CHIP_GRASS			= 1;
		public const int	CHIP_KOUZI			= 5;
		public const int	CHIP_HOUSE			= 7;
		public const int	CHIP_BASE			= 12;
		public const int	CHIP_MEADOW_EDGE	= 86;
		public const int	CHIP_MARSHLAND_EDGE	= 87;
		public const int	CHIP_BRIDGE00		= 46;
		public const int	CHIP_VICTIM_HOLE	= 147;
		public const int	CHIP_MASS_DRIVER	= 149;
		public const int	CHIP_JIZOU			= 138;
		public const int	CHIP_YATAI			= 143;

		// エフェクト
		public const int	EFF_SURPLUS				= 0;
		/// <summary>
		/// Effect kinds, numbered 0 to 8 with no gaps.
		/// </summary>
		public const int	EFF_DEFICIT				= 1;
		public const int	EFF_DAMAGE				= 2;
		public const int	EFF_ANIMATION			= 3;
		public const int	EFF_CHARA_POP			= 4;
		public const int	EFF_BATTLE_ANIMATION	= 5;
		public const int	EFF_FRIENDSHIP_UP		= 6;
		public const int	EFF_CULTURE				= 7;
		public const int	EFF_POP_BATTLE_SEB		= 8;

		/// <summary>
		/// Fixed counts for materials (4) and commodities (3).
		/// </summary>
		public const int	MATERIAL_MAX	= 4;
		public const int	COMMODITY_MAX	= 3;

		// アイテム番号
		public const int	ITEM_CHIMPAN_SUIT	= 65;
		/// <summary>
		/// CHIMPAN_SUIT (65) and KAIRO_SUIT (66) are adjacent item numbers. Their names match the
		/// system slots SYSSAVEI_TAKING_KAIRO and SYSSAVEI_TAKING_CHIMPAN.
		/// </summary>
		public const int	ITEM_KAIRO_SUIT		= 66;
		public const int	ITEM_FOREST_CUT		= 92;

		// イベント番号
		public const int	EVENT_NEWGAME					= 100;
		/// <summary>
		/// Event numbers start at 100. The named values are not all consecutive.
		/// </summary>
		public const int	EVENT_EXPL_BUILD				= 101;
		public const int	EVENT_NEW_SETTLER				= 102;
		public const int	EVENT_FRIEND_UP					= 103;
		public const int	EVENT_DEVELOPED_COMMODITY		= 104;
		public const int	EVENT_DEVELOPED_BUILD			= 105;
		public const int	EVENT_START_STUDY_GROUP			= 106;
		public const int	EVENT_NEGO_OK					= 107;
		public const int	EVENT_RESEARCH_BREAK			= 109;
		public const int	EVENT_RESEARCH_RETURN1			= 110;
		public const int	EVENT_RESEARCH_RETURN2			= 111;
		public const int	EVENT_REPORT_STUDY_GROUP		= 112;
		public const int	EVENT_TEC_GET					= 113;
		public const int	EVENT_TEC_LEVELUP				= 114;
		public const int	EVENT_DEVELOPING				= 115;
		public const int	EVENT_BATTLE_LOSE				= 116;
		public const int	EVENT_BATTLE_WIN				= 117;
		public const int	EVENT_BATTLE_PERFECT_WIN		= 118;
		public const int	EVENT_RESCUE					= 119;
		public const int	EVENT_EXPL_EXPLORER1			= 120;
		public const int	EVENT_LEAD_BASE					= 122;
		public const int	EVENT_BASE_RECAPTURE			= 124;
		public const int	EVENT_BLOCK_SCURE				= 125;
		public const int	EVENT_SALE_OK					= 126;
		public const int	EVENT_SALE_NG					= 127;
		public const int	EVENT_EXPLORE_START_ONLY		= 129;
		public const int	EVENT_FIRST_EXPORT				= 130;
		public const int	EVENT_FIRST_SETTLE				= 131;
		public const int	EVENT_SECRET_MONEY1				= 133;
		public const int	EVENT_SECRET_MONEY2				= 134;
		public const int	EVENT_LEAD_PLANT				= 135;
		public const int	EVENT_FIRST_PLANT_BUILD			= 138;
		public const int	EVENT_COMPLETE_EXPLORE_CAVE		= 139;
		public const int	EVENT_START_SIGHTSEEING			= 140;
		public const int	EVENT_FIND_SPACE_CENTER			= 141;
		public const int	EVENT_ROCKET_RANGE_UP			= 142;
		public const int	EVENT_ROCKET_CAPACITY_UP		= 143;
		public const int	EVENT_LIFE_UP					= 144;
		public const int	EVENT_FIGHTING_UP				= 145;
		public const int	EVENT_WORKING_UP				= 146;
		public const int	EVENT_EXPLORE_UP				= 147;
		public const int	EVENT_EXPLORE_SPEED_UP			= 148;
		public const int	EVENT_EXPLORE_SPEED_DOWN		= 149;
		public const int	EVENT_GIVE_MINING_TEC			= 150;
		public const int	EVENT_GIVE_PROCESS_TEC			= 151;
		public const int	EVENT_ED_START					= 152;
		public const int	EVENT_ED_HIGHSCORE				= 153;
		public const int	EVENT_ED_LOWSCORE				= 154;
		public const int	EVENT_NONE_SPACEPORT			= 155;
		public const int	EVENT_NONE_HOTEL				= 156;
		public const int	EVENT_NONE_SOUVENIR				= 157;
		public const int	EVENT_JAM_SPACEPORT				= 158;
		public const int	EVENT_JAM_HOTEL					= 159;
		public const int	EVENT_FIRST_TECHNIQUE			= 160;
		public const int	EVENT_LACK_MATERIAL				= 161;
		public const int	EVENT_FIRST_REBUILDING			= 162;
		public const int	EVENT_EXPLORE_CONTINUE_ASK		= 163;
		public const int	EVENT_EXPLORE_CONTINUE_ASK_NG	= 164;
		public const int	EVENT_EXPLORE_CONTINUE			= 165;
		public const int	EVENT_EXPLORE_BREAK				= 166;
		public const int	EVENT_PLANET_LEVELUP			= 167;
		/// <summary>
		/// LEVELUP1 to LEVELUP10 run 168 to 177, one above EVENT_PLANET_LEVELUP (167). So
		/// EVENT_PLANET_LEVELUP + n gives the event for level n; for example, 167 + 4 = 171, which
		/// is LEVELUP4. This holds for n from 1 to 10.
		/// </summary>
		public const int	EVENT_PLANET_LEVELUP1			= 168;
		public const int	EVENT_PLANET_LEVELUP2			= 169;
		public const int	EVENT_PLANET_LEVELUP3			= 170;
		public const int	EVENT_PLANET_LEVELUP4			= 171;
		public const int	EVENT_PLANET_LEVELUP5			= 172;
		public const int	EVENT_PLANET_LEVELUP6			= 173;
		public const int	EVENT_PLANET_LEVELUP7			= 174;
		public const int	EVENT_PLANET_LEVELUP8			= 175;
		public const int	EVENT_PLANET_LEVELUP9			= 176;
		public const int	EVENT_PLANET_LEVELUP10			= 177;
		public const int	EVENT_LEARNING_SKILL			= 178;
		/// <summary>
		/// INFINITY_WIN1 to WIN3 are consecutive (179 to 181), so EVENT_INFINITY_WIN1 + k - 1 gives
		/// win k for k from 1 to 3.
		/// </summary>
		public const int	EVENT_INFINITY_WIN1				= 179;
		public const int	EVENT_INFINITY_WIN2				= 180;
		public const int	EVENT_INFINITY_WIN3				= 181;
		public const int	EVENT_INFINITY_GET_KAIRO		= 182;
		public const int	EVENT_FIRST_JIZOU				= 183;
		public const int	EVENT_FIRST_YATAI				= 184;
		public const int	EVENT_ESCAPE					= 185;
		public const int	EVENT_FIRST_RANKS_EDIT			= 186;

		// キャラクター番号
		public const int	CHARA_MINAKO	= 0;
		/// <summary>
		/// Character indices. Only two have names here: CHARA_MINAKO = 0 and CHARA_FUZIOKA = 3.
		/// </summary>
		public const int	CHARA_FUZIOKA	= 3;

		// 経路探索ノード
		public const int	NODE_COST		= 0;
		/// <summary>
		/// Field offsets within one path-search node record: costs at 0 and 1, position at 2 and 3,
		/// the previous position at 4 and 5, then the FIX and QUEUE fields at 6 and 7.
		/// </summary>
		public const int	NODE_HCOST		= 1;
		public const int	NODE_X			= 2;
		public const int	NODE_Y			= 3;
		public const int	NODE_FROM_X		= 4;
		public const int	NODE_FROM_Y		= 5;
		public const int	NODE_FIX		= 6;
		public const int	NODE_QUEUE		= 7;
		/// <summary>
		/// NODE_END is 8, the number of ints per node. Node i's field f sits at i * 8 + f in a flat
		/// array; for example, node 3's NODE_Y is at 3 * 8 + 3 = 27.
		/// </summary>
		public const int	NODE_END		= 8;

		// ロケットモード
		public const int	ROCKETMODE_NONE		= 0;
		/// <summary>
		/// Rocket modes, numbered 0 to 4. ROCKETMODE_NONE is 0, so a zero-initialised mode value
		/// reads as none.
		/// </summary>
		public const int	ROCKETMODE_START	= 1;
		public const int	ROCKETMODE_EXEC		= 2;
		public const int	ROCKETMODE_RETURN	= 3;
		public const int	ROCKETMODE_WAIT		= 4;

		// ウィンドウサイズ
		public const int	WINDOW1_WIDTH	= 218;
		/// <summary>
		/// Window sizes come in WIDTH and HEIGHT pairs numbered 1 to 27. Every width is 218 except
		/// WINDOW14, and heights range from 80 to 202.
		/// </summary>
		public const int	WINDOW1_HEIGHT	= 186;
		public const int	WINDOW2_WIDTH	= 218;
		public const int	WINDOW2_HEIGHT	= 174;
		public const int	WINDOW3_WIDTH	= 218;
		public const int	WINDOW3_HEIGHT	= 80;
		public const int	WINDOW4_WIDTH	= 218;
		public const int	WINDOW4_HEIGHT	= 120;
		public const int	WINDOW5_WIDTH	= 218;
		public const int	WINDOW5_HEIGHT	= 174;
		public const int	WINDOW6_WIDTH	= 218;
		public const int	WINDOW6_HEIGHT	= 137;
		public const int	WINDOW7_WIDTH	= 218;
		public const int	WINDOW7_HEIGHT	= 186;
		public const int	WINDOW8_WIDTH	= 218;
		public const int	WINDOW8_HEIGHT	= 160;
		public const int	WINDOW9_WIDTH	= 218;
		public const int	WINDOW9_HEIGHT	= 186;
		public const int	WINDOW10_WIDTH	= 218;
		public const int	WINDOW10_HEIGHT	= 200;
		public const int	WINDOW11_WIDTH	= 218;
		public const int	WINDOW11_HEIGHT	= 168;
		public const int	WINDOW12_WIDTH	= 218;
		public const int	WINDOW12_HEIGHT	= 184;
		public const int	WINDOW13_WIDTH	= 218;
		public const int	WINDOW13_HEIGHT	= 184;
		/// <summary>
		/// WINDOW14 is the only narrower window, 190 wide against 218 for every other.
		/// </summary>
		public const int	WINDOW14_WIDTH	= 190;
		public const int	WINDOW14_HEIGHT	= 116;
		public const int	WINDOW15_WIDTH	= 218;
		public const int	WINDOW15_HEIGHT	= 184;
		public const int	WINDOW16_WIDTH	= 218;
		public const int	WINDOW16_HEIGHT	= 168;
		public const int	WINDOW17_WIDTH	= 218;
		public const int	WINDOW17_HEIGHT	= 168;
		public const int	WINDOW18_WIDTH	= 218;
		public const int	WINDOW18_HEIGHT	= 168;
		public const int	WINDOW19_WIDTH	= 218;
		public const int	WINDOW19_HEIGHT	= 186;
		public const int	WINDOW20_WIDTH	= 218;
		public const int	WINDOW20_HEIGHT	= 152;
		public const int	WINDOW21_WIDTH	= 218;
		public const int	WINDOW21_HEIGHT	= 168;
		public const int	WINDOW22_WIDTH	= 218;
		public const int	WINDOW22_HEIGHT	= 186;
		public const int	WINDOW23_WIDTH	= 218;
		public const int	WINDOW23_HEIGHT	= 186;
		public const int	WINDOW24_WIDTH	= 218;
		public const int	WINDOW24_HEIGHT	= 136;
		public const int	WINDOW25_WIDTH	= 218;
		public const int	WINDOW25_HEIGHT	= 202;
		public const int	WINDOW26_WIDTH	= 218;
		public const int	WINDOW26_HEIGHT	= 154;
		public const int	WINDOW27_WIDTH	= 218;
		public const int	WINDOW27_HEIGHT	= 186;

		// 疲労・ストレス
		public const int	FATIGUE_FRAME		= 20;
		public const int	FATIGUE_WORK		= 30;
		public const int	FATIGUE_HEAL_SLEEP	= 50;
		public const int	FATIGUE_RELAX		= 1000;
		public const int	FATIGUE_STRESS		= 2000;
		/// <summary>
		/// RELAX_MAX (2000) and STRESS_MAX (-2000) are equal and opposite. A value kept between
		/// them spans 4000, with FATIGUE_RELAX (1000) halfway to the relaxed limit.
		/// </summary>
		public const int	RELAX_MAX			= 2000;
		public const int	STRESS_MAX			= -2000;
		public const int	HUNGRY_FRAME		= 0;

		/// <summary>
		/// At 10 per subtraction, a full 10000 reaches zero after 1000 subtractions.
		/// </summary>
		public const int	BATTLE_SPIRIT_MAX	= 10000;
		public const int	BATTLE_SPIRIT_SUB	= 10;

		// 高度・速度
		public const int	SPACE_HEIGHT			= 100;
		public const int	SKY_HEIGHT				= 50;
		public const int	ASCEND_DESCENT_SPEED	= 3;
		public const int	UFO_SPEED				= 6;

		/// <summary>
		/// The message text says that only one exploration team can be formed. Because it is a
		/// const string, it is fixed when the program is built.
		/// </summary>
		public const string	STR_EXPLORE_EXIST	= "探索隊は一隊だけ組織出来ます";

		/// <summary>
		/// Fixed start positions as grid coordinates: the first human at (1, 4), the base block at
		/// (0, 0) and the first open block at (0, 1).
		/// </summary>
		public const int	FIRST_HUMAN_X		= 1;
		public const int	FIRST_HUMAN_Y		= 4;
		public const int	BASE_BLOCK_X		= 0;
		public const int	BASE_BLOCK_Y		= 0;
		public const int	MD_PROFIT_RATIO		= 50;
		public const int	INIT_OPEN_BLOCK_X	= 0;
		public const int	INIT_OPEN_BLOCK_Y	= 1;
		public const int	ENDING_YEAR			= 15;
		public const int	SPACE_PORT_MAX_QUEUE= 3;

		// コンテナ
		public const int	CONTAINER_X		= 0;
		/// <summary>
		/// Field offsets within one container record: X 0, Y 1, H 2 and VH 3.
		/// </summary>
		public const int	CONTAINER_Y		= 1;
		public const int	CONTAINER_H		= 2;
		public const int	CONTAINER_VH	= 3;
		/// <summary>
		/// CONTAINER_END is 4, the number of ints per container. Container i's field f sits at i *
		/// 4 + f; for example, the H of container 2 is at 10.
		/// </summary>
		public const int	CONTAINER_END	= 4;

		// レポート
		public const int	REPORTTERM_WEEK		= 0;
		/// <summary>
		/// Report periods: week 0, month 1, year 2. REPORTTERM_END is 3.
		/// </summary>
		public const int	REPORTTERM_MONTH	= 1;
		public const int	REPORTTERM_YEAR		= 2;
		public const int	REPORTTERM_END		= 3;

		/// <summary>
		/// Report directions: in 0, out 1. REPORTTYPE_END is 2.
		/// </summary>
		public const int	REPORTTYPE_IN		= 0;
		public const int	REPORTTYPE_OUT		= 1;
		public const int	REPORTTYPE_END		= 2;

		/// <summary>
		/// Report categories, numbered 0 to 8. With REPORT_END at 9, a period, direction and
		/// category table holds 3 * 2 * 9 = 54 cells.
		/// </summary>
		public const int	REPORT_COMMODITY	= 0;
		public const int	REPORT_EXPLORE		= 1;
		public const int	REPORT_BUILDING		= 2;
		public const int	REPORT_MAINTENANCE	= 3;
		public const int	REPORT_EXPENSES		= 4;
		public const int	REPORT_DEVELOP		= 5;
		public const int	REPORT_ETC			= 6;
		public const int	REPORT_TOURIST		= 7;
		public const int	REPORT_CULTURE		= 8;
		public const int	REPORT_END			= 9;

		/// <summary>
		/// Bit values 1 and 2 unlike REPORTTYPE's 0 and 1, so both can be set at once; IN | OUT is
		/// 3.
		/// </summary>
		public const int	REPORTFLAG_IN		= 1;
		public const int	REPORTFLAG_OUT		= 2;

		// 送信状態
		private const int	SENDSTATE_WAIT			= 0;
		/// <summary>
		/// Private send states, usable only inside AppData's parts. WAIT is 0, so an untouched
		/// sendState_ reads as waiting.
		/// </summary>
		private const int	SENDSTATE_CONNECTING	= 1;

		/// <summary>
		/// Fill margins: 4 wide and 1 high.
		/// </summary>
		public const int	FILL_MARGIN_W	= 4;
		public const int	FILL_MARGIN_H	= 1;

		/// <summary>
		/// One ResourceManager per loaded resource group. Each stays null until some other code
		/// assigns it.
		/// </summary>
		public ResourceManager resCom_;
		public ResourceManager resNBody_;
		public ResourceManager resBBody_;
		public int[] damageRatio_;
		public ResourceManager resHead_;
		public ResourceManager resWeapon_;
		public ResourceManager resBullet_;
		public ResourceManager resGame_;
		public ResourceManager resBattle_;
		public ResourceManager resBattleField_;
		/// <summary>
		/// An int kept beside resBattleField_, in the same way loadedChipResourceSeason_ sits
		/// beside resChipSeason_ further down.
		/// </summary>
		public int loadedBattleField_;
		public ResourceManager resPlanet_;
		public ResourceManager resSound_;

		/// <summary>
		/// Property stores whose names match the system (SYSSAVE) and game (SAVE) slot tables
		/// above.
		/// </summary>
		public Property sysSave_;
		public Property save_;

		/// <summary>
		/// Static, so one array is shared by every AppData instance rather than one per object.
		/// </summary>
		public static string[] talks_;
		public int[] newsTypes_;
		public string[] newsTitles_;
		public string[] newsTexts_;

		public Map map_;

		/// <summary>
		/// Per-chip-model arrays: bool for found, int for counts held and for visitor totals.
		/// </summary>
		public bool[] findChipModels_;
		public int[] haveChipModels_;
		public int[] chipVisitorsTotal_;

		public ResourceManager resChip_;
		public ResourceManager resChipSeason_;
		public int loadedChipResourceSeason_;

		public string[] manualTexts_;
		public CategoryData[] categoryData_;
		public ItemData[] itemData_;

		/// <summary>
		/// Per-item arrays: stock counts, bool state flags, and plant counts.
		/// </summary>
		public int[] stock_;

		public bool[] findItems_;
		public bool[] researchItems_;
		public bool[] makeEquips_;
		public int[] plantItemCount_;

		public MotionSetData[] motionSetData_;
		public VehicleData[] vehicleData_;
		public ResourceManager resVehicle_;

		public TechniqueData[] techniqueData_;
		public int[] techniqueLevel_;

		public bool[] newChipModels_;
		public bool[] newDevelops_;
		public bool[] newPlanets_;

		public Offscreen offGameScreen_;
		public int offDate_;
		public int offDateLength_;
		public long offMoney_;


		public EventData[] eventData_;
		public int[] eventNum_;
		public Vector delayEvents_;
		public string[] eventMsgs_;

		public Character[] characters_;
		public Vector humans_;
		/// <summary>
		/// Both fields are static, so there is one value for the whole program no matter how many
		/// AppData objects exist. The save type uses 0 for a slot and 1 for auto, and the save slot
		/// is read within that type.
		/// </summary>
		public static int currentSaveSlot_ = 0;
		public static int currentSaveType_ = 0;	//現在のセーブ領域種別　0:スロット　1:オートセーブ

		public int killCount_;
		public int frontRot_;
		public int backRot_;

		public string[] characterSource_;

		public Vector soldiers_;
		public Vector enemies_;

		public PlanetData[] planetData_;
		public ExploreData[] exploreData_;
		public ExploreData[] exploreTree_;

		public int[] explorePlanetMember_;
		public int[] exploreBlockMember_;
		public int[] exploreMapChipMember_;

		public string platform_;
		public bool alphaRectPossible_;

		public Vector battleLog_;
		public int[] battleSpirit_;
		public SkillData[] skillData_;
		public BattleFieldData[] battleFieldData_;

		public string[] mapBlockSource_;
		public BulletData[] bulletData_;
		public Vector dispatchTeam_;

		// スクリプトの条件分岐などでプレイヤーが探索中か判別するためのArg
		public int scriptArgIsExplore_;

        public Vector containers_;
        /// <summary>
        /// The long record totals avoid int overflow for large running sums. The monthly and yearly
        /// names group values by period.
        /// </summary>
        public long[] recordPackingCount_;
		public long[] recordTotalComeShopJobCount_;		// 総数処理で訪れたブロック数
		public long[] recordTotalComeRackCount_;		// 集合的に訪れたお客数
		public long recordTotalItemProfit_;				// 商品で得た総合利益
		public long[] recordYearlyComeRackCount_;		// 訪れた年ごとのお客数
		public long[] recordMonthlyItemProfit_;			// 月毎の商品で得た総合利益
		public long recordMonthlyMoney_;				// 月毎の所持金
		public long recordMonthlySmile_;				// 月毎の幸せ度
		public long recordMonthlyComeJob_;				// 月毎の処理数
		public long recordMonthlyPackingCount_;			// 梱包個数
		public long recordMonthlyFirstMoney_;			// 経営開始時の所持金
        /// <summary>
        /// A three-level jagged array; each inner array is created separately, so each level can
        /// differ in length.
        /// </summary>
        public long [][][] recordReports_;
        /// <summary>
        /// The explicit 0 initialisers match the C# default for int, so removing them would change
        /// nothing.
        /// </summary>
        public int saveLine_ = 0;
		public int settleX_ = 0;
		public int settleY_ = 0;

		/// <summary>
		/// Private, so only code within AppData's parts can change it; it starts at 0
		/// (SENDSTATE_WAIT).
		/// </summary>
		private int sendState_;

		/// <summary>
		/// Two Image and Graphics pairs for outlines, private to AppData.
		/// </summary>
		private Image imgOutline1_;
		private Graphics graOutline1_;
		private Image imgOutline2_;
		private Graphics graOutline2_;

		private int[] getAllStock_tmp;

		/// <summary>
		/// A temporary Image with two Graphics references beside it, graTemporary_ and
		/// bakTemporary_, all private to AppData.
		/// </summary>
		private Image imgTemporary_;
		private Graphics graTemporary_;
		private Graphics bakTemporary_;
	}
}
