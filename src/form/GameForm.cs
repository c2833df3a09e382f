/*
 * Sets up the main game screen's form, its state constants and the fields the rest of the partial
 * class uses for cameras, battles, dragging and map-chip drawing. The constructor fetches the app,
 * canvas and form-manager singletons and creates one throwaway instance of several game classes.
 * Init resets the zoom, menu, cursor and state, sizes the chip counts and the node cache from the
 * view and map, and rebuilds the game offscreen. The offscreen is built with GameScreenLayout to
 * size it, StaticRender to paint the background and map chips, and RenderGameScreen as its render
 * callback. Init sets resetOffscreen_ and StaticRender clears it after each static repaint.
 */
using game;
using data;
using panel;
using java.util;
using main;
using kairo.unity.ui;
using kairo.unity;
using java.io;
using kairo.unity.m3d4.util3d;
using kairo.unity.graphics;
using kairo.unity.util;
namespace form
{
	public partial class GameForm : MyFormBase
	{

		private AppData apdat_;
		private Canvas canvas_;

		private FormManager formMan_;

		/// <summary>
		/// The ten STATE_ values run from 0 to 9 and are what ChangeState and state_ hold;
		/// softLabels_ has ten two-element rows, one per value.
		/// </summary>
		public const int STATE_MAIN        = 0;
		public const int STATE_BUILD       = 1;
		public const int STATE_DESTRUCT    = 2;
		public const int STATE_BATTLE      = 3;
		public const int STATE_BUILD_ROAD  = 4;
		public const int STATE_CATCH       = 5;
		public const int STATE_RANKS_EDIT  = 6;
		public const int STATE_RANKS_CHANGE = 7;
		public const int STATE_RANKS_ENEMY = 8;
		public const int STATE_RANKS2BATTLE = 9;

		public const int VIEW_X            = 0;
		public const int VIEW_Y            = 24;
		private const int CURSOR_HIDE_WAIT = 40;

		public static int VIEW_W = 240;
		public static int VIEW_H = 216;

		/************************************/
		/*  変数                            */
		/************************************/
		public int state_;		// 状態
		private int buildNo_;	// 設置する施設NO

		// SOFT
		private static readonly int[][] softLabels_ = new int[][] {
			new int[]{ 7, 8 },
			new int[]{ 40, 3 },
			new int[]{ 40, 3 },
			new int[]{ 0, 44 },
			new int[]{ 40, 3 },
			new int[2],
			new int[]{ 39, 38 },
			new int[]{ 0, 3 },
			new int[]{ 0, 3 },
			new int[2],
		};

		// 設置を許可されている建築物リスト
		private bool[][] buildPermissions_;

		// 点滅ウエイト
		private int constructBlinkWait_;

		// 工事終了エフェクト
		public int buildEffectX_;
		public int buildEffectY_;
		public int buildEffectWait_;

		// サブフォーム
		private SubForm dialog_;	// ダイアログ（つぶやき等）
		private SubForm menu_;	// メニュー

		// 描画関係変数
		private const int GOBJTYPE_FUKIDASHI = 0;
		private const int GOBJTYPE_HUMAN     = 1;
		private const int GOBJTYPE_MAPCHIP   = 2;
		private const int GOBJTYPE_GAME      = 3;
		private const int GOBJTYPE_COM       = 4;
		private const int GOBJTYPE_RAIL		 = 5;
		private const int GOBJTYPE_AURA		 = 6;
		private const int GOBJTYPE_BATTLE    = 7;
		private const int GOBJTYPE_HEAD      = 8;
		private const int GOBJTYPE_HP        = 9;
		private const int GOBJTYPE_BULLET    = 10;
		private const int GOBJTYPE_HUMAN_LAYER = 11;
		private const int GOBJTYPE_SHADOW    = 12;
		private const int GOBJTYPE_BLOCKRESEARCH = 13;
		private const int GOBJTYPE_CHARA	 = 14;
		/// <summary>
		/// Slot indices into each gameObjects_ entry; GOBJP_END is the entry length, so each entry
		/// holds eight ints.
		/// </summary>
		private const int GOBJP_TYPE         = 0;
		private const int GOBJP_ID           = 1;
		private const int GOBJP_DEPTH        = 2;
		private const int GOBJP_SEB          = 3;
		private const int GOBJP_FRAME        = 4;
		private const int GOBJP_X            = 5;
		private const int GOBJP_Y            = 6;
		private const int GOBJP_LAYER        = 7;
		private const int GOBJP_END          = 8;

		public const int ZSCALE = 100;
		/// <summary>
		/// gameObjects_ is allocated as 1 x 100 x GOBJP_END, so a single list of at most 100
		/// drawable entries, each a row of GOBJP_ slots.
		/// </summary>
		private int[] gameObjectSize_ = new int[1];
		private int[][][] gameObjects_ = JTool.MakeArray<int[][][]>(new int[] {1,100,GOBJP_END});
		
		private int frame_;
		public	int camX_;	// カメラ位置
		public	int camY_;
		private int qCamX_;	// カメラ目標位置
		private int qCamY_;
		private int seaWaveFrame_;	// 海アニメフレーム

		// 敵リスト
		internal Vector enemyList_ = new Vector();	// 敵リスト

		// 戦闘画面（爆発）
		public const int ZLIST_NORMAL = 0;
		public const int ZLIST_END    = 1;


		/************************************/
		/* ステータス・パラメータ（キャッシュ）             */
		/************************************/
		private int cursorPressCnt_;
		private int cursorHideWait_;
		internal int appearCount_;
		internal int rotType_;
		internal int heal_;

		// 破壊用
		private int destructRoadModel_;

		// 道路設置用
		private int buildRoadStartX_;
		private int buildRoadStartY_;


		public const int BATTLE_BASE_Y  =   0;
		public const int BATTLE_OFS_X   = 120;		// 戦局並べ用
		public const int BATTLE_OFS_Y   = 143;
		public const int AROUNDWND_WIDTH = 240;
		public const int AROUNDWND_HEIGHT = 70;

		// 戦局（事後処理系）
		private game.DispatchTeam battleTeam_;	// 派遣艦隊
		private BattleFieldData battleField_;	// 戦局
		private int battleResource_;
		private int battleExplore_;
		private int battleResultFrame_;
		private int battleLogFrame_;
		private int battleLogSize_;
		/// <summary>
		/// The four old_BB values start at int.MinValue, a value no real screen coordinate or size
		/// takes.
		/// </summary>
		private int old_BBx = int.MinValue;
		private int old_BBy = int.MinValue;
		private int old_BBw = int.MinValue;
		private int old_BBh = int.MinValue;

		private int[] battleMaxHP_;

		// UNDOバックアップ
		public Vector backup_;

		// 追従カメラ
		private Human focus_;		// フォーカス対象の人
		private bool trackingFocus_;// 追従中
		private int focusWait_;		// フォーカスウエイト/追従開始ウエイト

		// マップチップつかみあげ（視覚エフェクト用）
		public const int SCR_EVENT        = 0;
		public const int SCR_WAIT         = 1;
		public const int SCR_SCENE        = 2;
		public const int SCR_CATCH_MAPCHIP = 3;
		public const int SCR_BATTLE       = 4;
		public const int SCR_SPECIAL      = 5;

		// ダイアログID
		public const int DLGID_CANVASS				= 100;
		public const int DLGID_RANKS_EDIT			= 101;
		public const int DLGID_EXPLORE_CONTINUE		= 102;
		public const int DLGID_INFINITY_CONTINUE	= 103;
		public const int DLGID_ESCAPE					= 104;
		public const int DLGID_TESTLIMIT			= 105;

		private Human catchHuman_;				// つかんだ人
		private MapChip catchMapChip_;			// つかんだマップチップ
		private int catchFrame_;				// 待機時間フレーム
		private int catchStartCursorX_;
		private int catchStartCursorY_;


		// マップチップ生成用
		private Image imgMapChip_;
		private Graphics graMapChip_;
		/// <summary>
		/// Fixed buffer of 512 chips; drawMapChipNum_ holds how many of its slots are in use.
		/// </summary>
		MapChip[] drawMapChips_ = new MapChip[ 512 ];
		private int mapchipBW_;
		private int mapchipBH_;

		// スクリプト用座標
		public Vector script_;
		public bool  sceneMode_;
		public bool  stop_;

		//路線図用
		public int ranksLines_;
		public int ranksEnemyScroll_;
		public int ranksEnemyX_;
		public int ranksEnemyY_;
		public Human[][] ranksEnemy_;

		public int ranksEditX_;
		public int ranksEditY_;
		public Human[][] ranksEdit_;
		public int[] ranksEditDrag_;
		public int ranksCmd_;


		// 開始座標計算用
		private int[][][] selectNodeMap_;	// 選択ノード表示キャッシュ
		/// <summary>
		/// Init sets both to -1, which no map cell index takes, so selectNodeMap_ starts with no
		/// calculated position.
		/// </summary>
		private int nodeCalcX_;
		private int nodeCalcY_;
		
		// エスケープ機構
		private bool escape_;
		private int errFunc_;
		private int errLine_;

		// パーセンテージ増加量（本システムからの差分）
		public int offYear_;
		public int offMonth_;
		public int offHour_;
		public long offMoney_;
		public int offSeason_;

		// 拡大縮小率
		public	int scale_;
		public	int pinchScaleValue_;
		public const int PINCH_SCALE_PADDING = 40;

		/// <summary>
		/// True from Init until StaticRender finishes its next repaint of the offscreen.
		/// </summary>
		private bool resetOffscreen_;

		public bool buildTrackX_;
		public bool buildTrackY_;
		public bool isBuildTrack_;
		public int buildDownX_;
		public int buildDownY_;
		public bool buildLock_;
		public int touchBuildDragFrame_;
		public bool touchSkip_;
		public int offX;
		public int offY;
		public bool autoSave_;
		private int drawMapChipNum_;
		private int oldGameWidth_;
		private int oldGameHeight_;
		private Image selectImage_;
		private Graphics selectGraphic_;
		private MapChip[] beforeHotels_;
		private int[] beforeSight_;
		public static int dragX_;
		public static int dragY_;
		private Human dragHuman_;
		private bool dragHumanStart_;
		internal bool touchDragCamera_;
		internal bool touchBuildDrag_;
		private bool offFlag = true;
		public int select_ = -1;
		internal Vector3D touchCameraSpeed_ = new Vector3D();
		internal Vector3D touchCameraDecimal_ = new Vector3D();
		internal FastVector touchCameraPoint_ = new FastVector();
		private int[] getScaleRange_tmp = new int[2];

		/// <summary>
		/// The SubForm, RankForm, Bullet, DelayEvent, Force, Human, Map, MapChip and MainPanel
		/// objects are not kept; each is built once and dropped.
		/// </summary>
		public GameForm() : base(AppData.FORMID_GAME)
		{
			apdat_ = AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();

			new SubForm();
			new SubForm();
			// システムデータチェック
			new RankForm();
			new Bullet();
			new DelayEvent();
			new Force();
			new Human();
			new Map();
			new MapChip();
			new panel.MainPanel();
		}

		public override string ToString(){
			return "GameForm:"+state_+","+errFunc_+","+errLine_;
		}
		/// <summary>
		/// The order matters: the cursor and state are set before the chip counts and node cache
		/// are built, and the old offscreen is disposed before its replacement is made.
		/// </summary>
		public override bool Init(){
			base.Init();
			canvas_.DecideKeyState();

			// 100 is unscaled zoom, matching the scale_/100 factor used in GameScreenLayout.
			scale_ = 100;
			pinchScaleValue_ = 120;

			menu_  = new SubForm(2, 5, 25);

			// The cursor position is restored from save slots 14 and 15.
			SetCursor( apdat_.save_.ints[14], apdat_.save_.ints[15] );
			ChangeState( STATE_MAIN );
			
			// Integer division, so a 240x216 view gives (240+20)/20 = 13 chips across and
			// (216+20)/20 = 11 down, one chip more than the view needs on each axis.
			mapchipBW_ = (VIEW_W+20)/20;
			mapchipBH_ = (VIEW_H+20)/20;

			script_ = new Vector();
			// One eight-int row per map cell, indexed height first, then width.
			selectNodeMap_ = JTool.MakeArray<int[][][]>(new int[]{apdat_.map_.GetHeightNum(), apdat_.map_.GetWidthNum(), 8});
			nodeCalcX_ = -1;
			nodeCalcY_ = -1;
            
            app_.SetOrientation(apdat_.sysSave_.ints[18]);

			// Disposing first releases the previous offscreen when Init runs again on a form that
			// has already been shown.
			if(apdat_.offGameScreen_!=null)
			{
				apdat_.offGameScreen_.Dispose();
			}
			// The offscreen calls back into this form: GameScreenLayout for its size and format,
			// StaticRender for the background layer, RenderGameScreen for the game screen.
			apdat_.offGameScreen_=Offscreen.CreateOffscreen(RenderGameScreen,StaticRender,GameScreenLayout,0);
			// Marks the new offscreen as needing its static layer painted; StaticRender clears the
			// flag.
			resetOffscreen_ = true;
            return true;
		}
		//サイズ変更時に呼ばれる
		public void GameScreenLayout(out int width,out int height,out Image.Format format,out Image.Filter filterMode)
		{
			//スクロール用に少し多めの領域を確保しておく
			width = ((view_.GetGameWidth()) * 100 / 60)+1;
			// Each side is scaled by 100/60 plus one pixel, so a game width of 240 gives 24000/60
			// + 1 = 401 pixels.
			height = ((view_.GetGameHeight()) * 100 / 60)+1; 
			format = Image.Format.RGB;
			filterMode = Image.Filter.NEAREST;
			// The view's scale ratio is multiplied by scale_/100, so scale_ = 100 leaves it
			// unchanged.
			var ratio = view_.GetScaleRatio()*scale_/100f;
			if(((int)ratio)%100 == 0)
			{
				filterMode = Image.Filter.NEAREST;
			}
		}

		/// <summary>
		/// Paints the background and the map chips into the offscreen, then clears resetOffscreen_;
		/// it always returns true.
		/// </summary>
		public bool StaticRender(Graphics g,Offscreen offscreen)
		{
			MeshManager mm = g.GetMeshManager();
			// A depth of -100000 places everything drawn here behind the game screen's own
			// drawing.
			mm.SetDepth(-100000,false);
			
			
            int TOP = (0);
            int LEFT = (0);
			// When save slot 40 is 1, the fill and panel background are skipped and only the map
			// chips are drawn.
			bool isScreenMode = apdat_.save_.ints[40]==1;
			if(!isScreenMode){
	            g.SetColor(Graphics.GetColorOfRGB(22,22,43));
                g.FillRect( LEFT, TOP, VIEW_W, VIEW_H );
                // The panel strip starts left of and above the origin, and AppData.ClampMax is
                // applied against LEFT and TOP.
                int batX = -620, batY = -300;
                batX = AppData.ClampMax(batX,LEFT);
                batY = AppData.ClampMax(batY,TOP);
                // Panels are laid every 240 pixels until x passes VIEW_W plus 1200.
                for (   ; batX < VIEW_W + 1200; batX += 240 ) {
                    // Panels starting past VIEW_W*5 (1200), or ending more than 720 pixels left of
                    // zero, are not drawn; if batX stays at -620 the loop draws at -620, -380,
                    // ..., 1060 and skips 1300.
                    if (batX > LEFT + VIEW_W * 5 ) continue;
                    if (batX + 720 < 0 ) continue;
                    // Each image takes a 120x240 source region and draws it at double size,
                    // 240x480, with image 12 placed directly below image 11.
                    g.DrawScaledImage(apdat_.resGame_.img[11], batX, batY, 
                      240, 240*2,
                      0,0, 120, 240);
                    g.DrawScaledImage(apdat_.resGame_.img[12], batX, batY + 240*2, 
                      240, 240*2,
                      0,0, 120, 240);
                }
			}
			// The map chips are drawn shifted by the negated offX and offY offsets over the full
			// view size.
			DrawMapChip( g, -offX , -offY ,VIEW_W,VIEW_H);
			
			// The flag is cleared only after both the background and the map chips have been
			// drawn.
			resetOffscreen_ = false;
			return true;
		}
	}
}
