/*
 * Runs the title screen form: it loads title resources, restores sound levels from the system
 * save, and animates a scrolling background of randomly spawned rockets, tourist vessels and
 * ground walkers taken from characters enabled for the title. Input drives a small state machine:
 * the main menu leads to the save slot screen, which either loads a game or opens the new game
 * settings, and those settings can branch to a character copy picker. Init must run before Update
 * or Draw, because it rebuilds apdat_.characters_ and takeoverList_, which both of them index.
 * Loading or starting a game ends by switching the FormManager to apdat_.frmGame_, and touch
 * regions reach the selection fields through GetTouchValue and SetTouchValue.
 */
using System;
using java.lang;
using java.util;
using kairo.common.cfg;
using kairo.unity.form;
using kairo.unity.graph;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;
using data;
using main;
using panel;
using surface;

namespace form
{
	//==============================================
	// タイトル
	//==============================================
	public class TitleForm : MyFormBase
	{
		private const int RESTITLE_SEB_BG = 0; // タイトルの背景
		private const int RESTITLE_SEB_TITLE = 1; // タイトル
		private const int RESTITLE_SEB_MENU = 2; // メニュー
		private const int RESTITLE_SEB_ROCKET00 = 3; // ロケット
		private const int RESTITLE_SEB_ROCKET01 = 4; // 観覧車
		private const int STATE_MENU = 0; // ゲーム開始
		private const int STATE_NEWGAME = 1; // 新規ゲーム
		private const int STATE_SAVESLOT = 2; // セーブスロット
		private const int STATE_CHARA = 3; // データ引き継ぎ選択
		private const int MENU_START = 0; // ゲーム開始
		private const int MENU_RANKING = 1; // ハイスコア
		private const int MENU_END = 2; // ゲーム終了
		public const int OBJTYPE_ROCKET = 0; // 移動種類・ロケット
		public const int OBJTYPE_TOURIST = 1; // 移動種類・遊覧船
		public const int OBJTYPE_ENEMY = 2; // 移動種類・地上
		/// <summary>
		/// Indexes into the int[] records kept in objects_: slots 0 to 7 are shared by every object
		/// type, and type-specific slots follow.
		/// </summary>
		public const int OBJ_TYPE = 0; // オブジェクト・種類
		public const int OBJ_CHARA = 1; // オブジェクト・キャラ
		public const int OBJ_SEB = 2; // オブジェクト・SEB
		public const int OBJ_X = 3; // オブジェクト・X
		public const int OBJ_Y = 4; // オブジェクト・Y
		public const int OBJ_SX = 5; // オブジェクト・X速度
		public const int OBJ_SY = 6; // オブジェクト・Y速度
		public const int OBJ_FRAME = 7; // オブジェクト・たま
		/// <summary>
		/// OBJROCKET_CREW1 and OBJTOURIST_CREW share slot 8, so the meaning of that slot depends on
		/// obj[OBJ_TYPE].
		/// </summary>
		public const int OBJROCKET_CREW1 = 8; // オブジェクト・ロケット乗員1
		public const int OBJROCKET_CREW2 = 9; // オブジェクト・ロケット乗員2
		public const int OBJTOURIST_CREW = 8; // オブジェクト・船乗員
		/// <summary>
		/// Record lengths for each object type: a rocket holds two crew slots (10 ints), a tourist
		/// holds one crew slot (9), and an enemy holds only the shared slots (8).
		/// </summary>
		public const int OBJECT_ROCKET_NUM = 10;
		public const int OBJECT_TOURIST_NUM = 9;
		public const int OBJECT_ENEMY_NUM = 8;
		private AppData apdat_; // アプリケーションデータ
		private Canvas canvas_; // 描画用キャンバス
		private FormManager formMan_; // フォームマネージャ
		private kairo.unity.ui.ResourceManager resTitle_; // タイトルリソース
		private int state_; // 状態
		private int selMenu_; // 選択項目
		private SubForm dialog_; // ダイアログ
		private int cameraX_; // カメラＸ
		private int playerX_; // プレイヤーＸ
		private int playerFrame_; // プレイヤーアニメフレーム
		private int titleY_; // タイトルＹ
		private int titleFrame_; // タイトルスライドフレーム
		private int sunY_; // 太陽Ｙ
		private bool playLoopBgm_; // ループBGM再生中か
		/// <summary>
		/// Character ids whose SYSSAVEB_TAKING_OVER flag is 1, in id order; firstResidentChara_ and
		/// copyCharaSelect_ are positions in this array, not character ids.
		/// </summary>
		private int[] takeoverList_ = new int[0]; // 引き継げるキャラクターリスト
		private int selectSaveType_; // 選択中のセーブデータ種別
		/// <summary>
		/// Objects are drawn in list order, so earlier entries appear behind later ones.
		/// </summary>
		internal Vector objects_ = new Vector(); // タイトルBGに出すオブジェクト達
		private int loopCounter_; // ループカウンター
		private int selectSave_; // 選択中のセーブ
		private int currentSave_; // 選択中のセーブ
		/// <summary>
		/// Position in takeoverList_ of the character copied into the new game's first resident.
		/// </summary>
		private int firstResidentChara_; // 住人のキャラ
		private String firstResidentName_; // 住民の名前
		/// <summary>
		/// Pending position in takeoverList_ while STATE_CHARA is shown; it is copied into
		/// firstResidentChara_ only when the choice is confirmed.
		/// </summary>
		private int copyCharaSelect_; // の住民
		/** 新規ゲーム：選択中の惑星の名前 */
		public String newGameName_;
		/// <summary>
		/// Cursor row in STATE_NEWGAME, ranging from 0 up to 3, or up to 4 when the bonus mode is
		/// unlocked.
		/// </summary>
		public int newGameSelect_;
		public int newGameFrame1_;
		public int newGameFrame2_;
		/// <summary>
		/// Frame countdowns for the three spawners; each one spawns when it drops below zero and is
		/// then reset to a random value.
		/// </summary>
		public int rocketObjectWait_;
		public int touristObjectWait_;
		public int enemyObjectWait_;
		public bool firstRocket_;
		internal int frame_;

		/** コンストラクタ */
		public TitleForm() : base(AppData.FORMID_TITLE) { }

		public override String ToString()
		{
			return "TitleForm:" + state_;
		}
		/// <summary>
		/// Soft-label pair for each state, indexed by state_: each pair holds two indices into
		/// AppData.softLabels_. STATE_MENU shows labels 19 and 2, and the other three states show 0
		/// and 3, which match the IsPushSoftLabel checks in Update.
		/// </summary>
		private readonly static int[][] softLabels_ =
		{
			new int[]{ 19, 2 },
			new int[]{0, 3}, new int[]{0,
		  3}, new int[]{ 0, 3 },
		};

		/** 初期化 */
		public override bool Init()
		{
			base.Init();
			apdat_ = AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();
			canvas_.DecideKeyState();
			resTitle_ = new kairo.unity.ui.ResourceManager(null, null, null, null, null, null, null);
			// Reads the title resource record from the record store and loads it into a
			// ResourceManager, which Finish disposes.
			resTitle_.Load(RecordStore.ReadRecord(AppData.RS_RESOURCE, AppData.RSRES_TITLE), 3);
			newGameName_ = LT("アストロ星") + "\b";
			ChangeState(STATE_MENU);
			playerX_ = 0;
			// The camera starts 140 units left of the player; both values then decrease together
			// by one per menu frame.
			cameraX_ = playerX_ - 140;
			titleY_ = -120;
			sunY_ = 220;
			selMenu_ = 0;
			// Both the slot cursor and currentSave_ start at the slot last used, as kept in the
			// system save.
			selectSave_ = apdat_.sysSave_.ints[AppData.SYSSAVEI_CURRENT_SAVE];
			currentSave_ = apdat_.sysSave_.ints[AppData.SYSSAVEI_CURRENT_SAVE];
			selectSaveType_ = 1;
			SoundPlayer sp = SoundPlayer.GetInstance();
			// Channel 0 carries BGM and channel 1 carries SE; the stored level is scaled by 51, so
			// level 3 gives volume 153, and a level of 0 also mutes the channel.
			sp.SetVolume(0, apdat_.sysSave_.ints[AppData.SYSSAVEI_BGM_LEVEL] * 51);
			sp.SetMute(0, apdat_.sysSave_.ints[AppData.SYSSAVEI_BGM_LEVEL] == 0);
			sp.SetVolume(1, apdat_.sysSave_.ints[AppData.SYSSAVEI_SE_LEVEL] * 51);
			sp.SetMute(1, apdat_.sysSave_.ints[AppData.SYSSAVEI_SE_LEVEL] == 0);
			apdat_.PlayBgm(0);
			titleFrame_ = 0;
			// The first rocket appears after 28 frames, well before the first walker (50) and the
			// first tourist (70).
			rocketObjectWait_ = 28;
			touristObjectWait_ = 70;
			enemyObjectWait_ = 50;
			firstRocket_ = true;
			objects_ = new Vector();
			// Builds a fresh Character for each source entry and passes the array through
			// AdjustDataList. MakeTakeOverList and every spawner depend on this array's length and
			// contents.
			apdat_.characters_ = new Character[apdat_.characterSource_.Length];
			for (int idx = 0; idx < apdat_.characterSource_.Length; ++idx)
			{
				apdat_.characters_[idx] = new Character(idx, apdat_.characterSource_[idx]);
			}
			apdat_.characters_ = (Character[])apdat_.AdjustDataList(apdat_.characters_, AppData.DATA_CHARA);
			MakeTakeOverList();
			JSystem.Gc();
			// Linear filtering is enabled only when the screen's pixel count is at most 409920.
			canvas_.SetLinearFilterEnable(app_.GetWidth() * app_.GetHeight() <= 409920);
			return true;
		}

		/** 引き継げるｷｬﾗｸﾀﾘｽﾄ作成 */
		private void MakeTakeOverList()
		{
			Vector tmp = new Vector();
			for (int i = 0; i < apdat_.characters_.Length; ++i)
			{
				// Only characters flagged with 1 in the taking-over bin can serve as a copy source
				// for a new game.
				if (apdat_.sysSave_.bins[AppData.SYSSAVEB_TAKING_OVER][i] == 1)
				{
					tmp.AddElement(new JInteger(i));
				}
			}
			takeoverList_ = apdat_.IntegerVectorToIntAry(tmp);
			if (takeoverList_.Length > 0) {
			for (int i = 0; i < takeoverList_.Length; ++i)
			{
				// Converts the saved first-resident character id into its position in
				// takeoverList_. If the id is absent from the list, firstResidentChara_ keeps its
				// earlier value, which is 0 on a new form.
				if (takeoverList_[i] == apdat_.sysSave_.ints[AppData.SYSSAVEI_FIRST_CHARA])
				{
					firstResidentChara_ = i;
					break;
				}
			}
			firstResidentName_ = LT(apdat_.sysSave_.strs[AppData.SYSSAVES_FIRST_CHARA]);
			// If the saved resident name is empty, the name falls back to that character's own
			// name. When takeoverList_ is empty, neither the name nor the index is set here.
			if (StringEx.Length(firstResidentName_) == 0)
			{
				firstResidentName_ = LT(apdat_.characters_[apdat_.sysSave_.ints[AppData.SYSSAVEI_FIRST_CHARA]].name_);
			}}

		}

		/** 更新 */
		public override bool Update()
		{
			base.Update();
			++loopCounter_;
			// Wraps to 0 when the counter reaches int.MaxValue, so the "% 20" arrow bob in Draw
			// never sees a negative count.
			loopCounter_ %= int.MaxValue;
			// Together with the plain increment further down, titleFrame_ advances by two per
			// Update, and the clamp keeps the first increment from overflowing.
			titleFrame_ = AppData.ClampMax(titleFrame_ + 1, int.MaxValue - 1);
			if (titleY_ < 75)
			{
				// Moves a fifth of the remaining distance each frame: from -120 the first step is
				// 39, giving -81. The step rounds to 0 once titleY_ is within 4 of 75.
				titleY_ += (75 - titleY_) / 5;
			}
			// The sun starts sliding toward 33 only after titleFrame_ passes 22, closing a third
			// of the gap each frame.
			if (titleFrame_ > 22 && sunY_ > 33)
			{
				sunY_ += (33 - sunY_) / 3;
			}
			++titleFrame_;
			--rocketObjectWait_;
			if (rocketObjectWait_ < 0)
			{
				Vector tmp = new Vector();
				for (int i = 0; i < apdat_.characters_.Length; ++i)
				{
					// Rocket crew are drawn from characters enabled for the title whose type_ is
					// 0; if there are none, no rocket spawns, but the wait is still reset.
					if (apdat_.sysSave_.bins[AppData.SYSSAVEB_TITLE_CHARAS][i] == 1 && apdat_.characters_[i].type_ == 0)
					{
						tmp.AddElement(new JInteger(i));
					}
				}
				if (tmp.Size() > 0)
				{
					int[] obj = new int[OBJECT_ROCKET_NUM];
					obj[OBJ_TYPE] = OBJTYPE_ROCKET;
					// A rocket's character slot holds one of the two rocket SEB ids, 3 or 4,
					// rather than a character index, and the same value is used as its SEB.
					obj[OBJ_CHARA] = 3 + AppData.Random(2);
					obj[OBJ_SEB] = obj[OBJ_CHARA];
					obj[OBJ_X] = 260;
					// Rockets enter at x 260 at one of eight heights from 120 to 190 in steps of
					// 10, moving left at 3 to 5 per frame.
					obj[OBJ_Y] = 120 + AppData.Random(8) * 10;
					obj[OBJ_SX] = -3 - AppData.Random(3);
					// The first rocket after Init always uses SEB 3, flies at y 140 and moves four
					// times faster, at -12.
					if (firstRocket_)
					{
						obj[OBJ_SEB] = obj[OBJ_CHARA] = 3;
						obj[OBJ_Y] = 140;
						obj[OBJ_SX] = -12;
					}
					obj[OBJ_SY] = 0;
					obj[OBJ_FRAME] = 0;
					// Both crew are picked at random from tmp; with a single candidate, the same
					// character fills both seats.
					obj[OBJROCKET_CREW1] = ((JInteger)tmp.ElementAt(AppData.Random(tmp.Size()))).IntValue();
					// Keeps redrawing until the two crew members differ, when two can be drawn.
					do
					{
						obj[OBJROCKET_CREW2] = ((JInteger)tmp.ElementAt(AppData.Random(tmp.Size()))).IntValue();
					}while (tmp.Size() > 1 && obj[OBJROCKET_CREW1] == obj[OBJROCKET_CREW2]);
					objects_.AddElement(obj);
				}
				// The next rocket comes after 60 to 117 frames, that is, (20 + 0..19) times 3.
				rocketObjectWait_ = (20 + AppData.Random(20)) * 3;
				firstRocket_ = false;
			}
			--touristObjectWait_;
			if (touristObjectWait_ < 0)
			{
				// The direction picks the entry edge and diagonal: 0 and 1 enter from the left, 2
				// and 3 from the right; 0 and 3 rise, 1 and 2 descend.
				int dir = AppData.Random(4);
				Vector tmp = new Vector();
				for (int i = 0; i < apdat_.characters_.Length; ++i)
				{
					if (apdat_.sysSave_.bins[AppData.SYSSAVEB_TITLE_CHARAS][i] == 1 && apdat_.characters_[i].type_ == 2)
					{
						tmp.AddElement(new JInteger(i));
					}
				}
				if (tmp.Size() > 0)
				{
					int[] obj = new int[OBJECT_TOURIST_NUM];
					obj[OBJ_TYPE] = OBJTYPE_TOURIST;
					obj[OBJ_CHARA] = ((JInteger)tmp.ElementAt(AppData.Random(tmp.Size()))).IntValue();
					// The vessel SEB comes from the vehicle entry at the character's resourceId_ %
					// 100, using the move animation for the chosen direction.
					obj[OBJ_SEB] = apdat_.vehicleData_[apdat_.characters_[obj[OBJ_CHARA]].resourceId_ % 100].animMove_[dir];
					if (dir == 0)
					{
						obj[OBJ_X] = -40;
						obj[OBJ_Y] = 180 - AppData.Random(60);
						obj[OBJ_SX] = 2;
						obj[OBJ_SY] = -1;
					}
					else if (dir == 1)
					{
						obj[OBJ_X] = -40;
						obj[OBJ_Y] = 60 + AppData.Random(60);
						obj[OBJ_SX] = 2;
						obj[OBJ_SY] = 1;
					}
					else if (dir == 2)
					{
						obj[OBJ_X] = 280;
						obj[OBJ_Y] = 60 + AppData.Random(60);
						obj[OBJ_SX] = -2;
						obj[OBJ_SY] = 1;
					}
					else if (dir == 3)
					{
						obj[OBJ_X] = 280;
						obj[OBJ_Y] = 180 - AppData.Random(60);
						obj[OBJ_SX] = -2;
						obj[OBJ_SY] = -1;
					}
					// Doubles both speeds; for example, direction 0 ends up moving at (4, -2) from
					// x -40.
					int v = 2;
					obj[OBJ_SX] *= v;
					obj[OBJ_SY] *= v;
					obj[OBJ_FRAME] = 0;
					objects_.AddElement(obj);
				}
				// The next tourist comes after 180 to 357 frames.
				touristObjectWait_ = (60 + AppData.Random(60)) * 3;
			}
			--enemyObjectWait_;
			if (enemyObjectWait_ < 0)
			{
				Vector tmp = new Vector();
				for (int i = 0; i < apdat_.characters_.Length; ++i)
				{
					if (apdat_.sysSave_.bins[AppData.SYSSAVEB_TITLE_CHARAS][i] == 1 && apdat_.characters_[i].type_ == 1)
					{
						tmp.AddElement(new JInteger(i));
					}
				}
				if (tmp.Size() > 0)
				{
					Character chara = apdat_.characters_[((JInteger)tmp.ElementAt(AppData.Random(tmp.Size()))).IntValue()];
					int[] obj = new int[OBJECT_ENEMY_NUM];
					obj[OBJ_TYPE] = OBJTYPE_ENEMY;
					obj[OBJ_CHARA] = chara.id_;
					// A walker uses its default motion SEB 11, unless it carries a weapon, in
					// which case data_[1] of that item's data replaces it.
					obj[OBJ_SEB] = chara.GetDefaultMotionSeb(11);
					if (chara.weapon_ != -1)
					{
						obj[OBJ_SEB] = apdat_.itemData_[chara.weapon_].data_[1];
					}
					obj[OBJ_X] = 280;
					obj[OBJ_Y] = 210 + AppData.Random(20);
					obj[OBJ_SX] = -1 - AppData.Random(2);
					obj[OBJ_SY] = 0;
					obj[OBJ_FRAME] = 0;
					// Enemies are kept at the front of the list, sorted by rising Y, so nearer
					// ones draw later. The new one is inserted before the first non-enemy or the
					// first enemy lower on screen: with [enemy y 215, rocket], a new enemy at y
					// 212 goes to position 0.
					int pos = objects_.Size();
					for (int i = 0; i < objects_.Size(); ++i)
					{
						int[] tmpobj = (int[])objects_.ElementAt(i);
						if (tmpobj[OBJ_TYPE] != OBJTYPE_ENEMY || obj[OBJ_Y] < tmpobj[OBJ_Y])
						{
							pos = i;
							break;
						}
					}
					objects_.InsertElementAt(obj, pos);
				}
				// The wait is (10 + 0..19) * 3 frames, i.e. 30 to 87.
				enemyObjectWait_ = (10 + AppData.Random(20)) * 3;
			}
			// Walks the list backwards so that RemoveElementAt does not shift entries that have
			// not been visited yet.
			for (int i = objects_.Size() - 1; i >= 0; --i)
			{
				int[] obj = (int[])objects_.ElementAt(i);
				obj[OBJ_X] += obj[OBJ_SX];
				obj[OBJ_Y] += obj[OBJ_SY];
				if (obj[OBJ_TYPE] == OBJTYPE_ENEMY)
				{
					// Only enemies step their animation frame, wrapping at the frame count of
					// their SEB in resBBody_.
					obj[OBJ_FRAME] = (obj[OBJ_FRAME] + 1) % apdat_.resBBody_.seb[obj[OBJ_SEB]].GetMaxFrame();
				}
				// An object is dropped once it passes -40 or 280 on an axis it is moving along,
				// which is 40 units beyond the 0..240 area.
				if ((obj[OBJ_SX] < 0 && obj[OBJ_X] < -40) ||(obj[OBJ_SX] > 0 && obj[OBJ_X] > 280) ||(obj[OBJ_SY] < 0 && obj[OBJ_Y] < -40) ||(obj[OBJ_SY] > 0 && obj[OBJ_Y] > 280))
				{
					objects_.RemoveElementAt(i);
				}
			}
			if (state_ == STATE_MENU)
			{
				--playerX_;
				--cameraX_;
				// Advances resCom_ seb 0, the marker that Draw places beside the selected entry;
				// the other states tick it too.
				apdat_.resCom_.seb[0].Frame();
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					// Up and down wrap over two entries, 0 (start) and 1 (ranking); no key leads
					// to MENU_END.
					selMenu_ = (selMenu_ + 2 - 1) % 2;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					selMenu_ = (selMenu_ + 1 + 2) % 2;
				}
				if (dialog_ != null)
				{
					// value1_ tags which dialog returned. 0 is the quit confirmation,
					// and result_ 0 ("はい") removes every form. value1_ 1 opens the site. Any other
					// answer just discards the dialog.
					if (dialog_.value1_ == 0 && dialog_.result_ == 0)
					{
						dialog_ = null;
						// Returns the FormManager's result directly, so the rest of this frame's
						// menu handling is skipped.
						return formMan_.RemoveAllForms();
					}
					else if (dialog_.value1_ == 1 && dialog_.result_ == 0)
					{
						dialog_ = null;
						Canvas.OpenBrowser(AppData.SITE_URL);
					}
					dialog_ = null;
				}
				// Soft label 2 asks to quit through a yes/no dialog tagged value1_ 0, which the
				// dialog branch above handles on a later frame.
				if (apdat_.IsPushSoftLabel(2))
				{
					dialog_ = SubForm.MakeDialog("ゲームを終了します", "はい\tいいえ");
					dialog_.value1_ = 0;
					return formMan_.Push(dialog_);
				}
				else if (apdat_.IsPushSoftLabel(19))
				{
					Canvas.OpenBrowser(Config.URL_SITE);
					return true;
				}
				else if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
				{
					if (selMenu_ == MENU_START)
					{
						ChangeState(STATE_SAVESLOT);
					}
					else if (selMenu_ == MENU_RANKING)
					{
						// In the trial build, the ranking entry instead opens a store page whose
						// id is the package name with its last character dropped.
						if (Config.TRIAL_VERSION)
						{
							String packageName = IApplication.GetCurrentApp().GetPackageName();
							packageName = StringEx.SubstringJ(packageName, 0, StringEx.Length(packageName) - 1);
							Canvas.OpenBrowser("market://details?id=" + packageName
							+ "&referrer=utm_source%3Dappli%26utm_medium%3Dhouse_ad%26utm_content%3D"
							+ packageName + "_lite%26utm_campaign%3Dbanner");
						}
						else
						{
							return base.Push(new RankForm());
						}
					}
				}
			}
			else if (state_ == STATE_SAVESLOT)
			{
				apdat_.resCom_.seb[0].Frame();
				// Two slots are cycled with left and right; up and down switch between the
				// auto-saved type (0) and the manual save type (1).
				int saveNum = 2;
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					selectSave_ = (selectSave_ - 1 + saveNum) % saveNum;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					selectSave_ = (selectSave_ + 1 + saveNum) % saveNum;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					selectSaveType_ = (selectSaveType_ - 1 + 2) % 2;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					selectSaveType_ = (selectSaveType_ + 1 + 2) % 2;
				}
				// A slot's date field set to -1 means it is empty, so the auto-save type cannot
				// stay selected when that slot has no auto data.
				if (selectSaveType_ == 0 && apdat_.sysSave_.ints[AppData.SYSSAVEI_AUTO1_DATE + selectSave_] == -1)
				{
					selectSaveType_ = 1;
				}
				if (dialog_ != null)
				{
					// Result 0 continues the game, 1 starts a new game on this slot, and 2 clears
					// the slot by setting its date to -1 and saving the system data, ignoring any
					// save error.
					if (dialog_.result_ == 0)
					{
						ContinueGame();
					}
					else if (dialog_.result_ == 1)
					{
						NewGame();
					}
					else if (dialog_.result_ == 2)
					{
						apdat_.sysSave_.ints[(selectSaveType_ == 0 ? AppData.SYSSAVEI_AUTO1_DATE : AppData.SYSSAVEI_SAVE1_DATE) + selectSave_] = -1;
						try
						{
							apdat_.SaveSystem();
						}
						catch (System.Exception)
						{
						}
					}
					dialog_ = null;
					return false;
				}
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
				{
					// The date field for the chosen type is found by adding the slot number to the
					// AUTO1 or SAVE1 base index.
					if (apdat_.sysSave_.ints[(selectSaveType_ == 0 ? AppData.SYSSAVEI_AUTO1_DATE : AppData.SYSSAVEI_SAVE1_DATE) + selectSave_] != -1)
					{
						// Auto data loads immediately, while manual data opens a SubForm tagged
						// with the slot, whose result_ is handled by the dialog branch above. An
						// empty slot goes straight to NewGame.
						if (selectSaveType_ == 0)
						{
							ContinueGame();
							return true;
						}
						else
						{
							dialog_ = new SubForm(16, 136, 97 + selectSaveType_ * 47);
							dialog_.value1_ = selectSave_;
							return base.Push(dialog_);
						}
					}
					else
					{
						NewGame();
						return false;
					}
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					ChangeState(STATE_MENU);
				}
			}
			else if (state_ == STATE_NEWGAME)
			{
				// newGameFrame1_ cycles through 0..19, and newGameFrame2_ drives the walking
				// preview animation in Draw.
				newGameFrame1_ = (newGameFrame1_ + 1) % 20;
				newGameFrame2_ = (newGameFrame2_ + 1) % int.MaxValue;
				apdat_.resCom_.seb[0].Frame();
				// SEL_ON is the number of rows and SEL_OFF is the bonus-mode row; SEL_OFF stays at
				// -1, so it is unreachable, unless SYSSAVEI_OMAKE_ON is 1, which adds row 4.
				int SEL_NAME = 0;
				int SEL_RESIDENT = 1;
				int SEL_VEL = 2;
				int SEL_YES = 3;
				int SEL_OFF = -1;
				int SEL_ON = 4;
				if (apdat_.sysSave_.ints[AppData.SYSSAVEI_OMAKE_ON] == 1)
				{
					SEL_OFF = 4;
					SEL_ON = 5;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					newGameSelect_ = (newGameSelect_ - 1 + SEL_ON) % SEL_ON;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					newGameSelect_ = (newGameSelect_ + 1) % SEL_ON;
				}
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
				{
					if (newGameSelect_ == SEL_NAME)
					{
						panel.MainPanel p = new MainPanel("惑星の名前", newGameName_);
						// A null name from the panel leaves newGameName_ unchanged.
						p.Show(canvas_,  new kfw.panel.MainPanel.OnFinishMethod((string name) => {
                            if (name != null) {
                                newGameName_ = name;
                            }
                            return;
                        }));
						return true;
					}
					else if (newGameSelect_ == SEL_RESIDENT)
					{
						panel.MainPanel p = new MainPanel("住人の名前", firstResidentName_, 12);
						p.Show(canvas_,  new kfw.panel.MainPanel.OnFinishMethod((string name) => {
                            if (name != null) {
                                firstResidentName_ = name;
                            }
                            return;
                        }));
						return true;
					}
					else if (newGameSelect_ == SEL_VEL)
					{
						// The picker opens on the current choice, so backing out of it changes
						// nothing.
						copyCharaSelect_ = firstResidentChara_;
						ChangeState(STATE_CHARA);
					}
					else if (newGameSelect_ == SEL_YES || newGameSelect_ == SEL_OFF)
					{
						try
						{
							// Stores the character id taken from takeoverList_, not the list
							// position, along with the resident name, before the game data is
							// created.
							apdat_.sysSave_.ints[AppData.SYSSAVEI_FIRST_CHARA] = takeoverList_[firstResidentChara_];
							apdat_.sysSave_.strs[AppData.SYSSAVES_FIRST_CHARA] = firstResidentName_;
							apdat_.SaveSystem();
							canvas_.SetSoftLabel("", "", null, null);
							canvas_.UpdateSoftLabel();
							// Rebuilds characters_ from source so that edits to the earlier array
							// are discarded, then copies the chosen character into slot 1, renames
							// it, and sets bit 1 of its flag_.
							apdat_.characters_ = new Character[apdat_.characterSource_.Length];
							for (int idx = 0; idx < apdat_.characterSource_.Length; ++idx)
							{
								apdat_.characters_[idx] = new Character(idx, apdat_.characterSource_[idx]);
							}
							apdat_.characters_ = (Character[])apdat_.AdjustDataList(apdat_.characters_, AppData.DATA_CHARA);
							Character tmp = apdat_.characters_[1];
							Character target = apdat_.characters_[takeoverList_[firstResidentChara_]];
							tmp.CopyFrom(target);
							tmp.name_ = firstResidentName_;
							tmp.flag_ |= 1;
							apdat_.NewGame(selectSave_, newGameName_);
							if (newGameSelect_ == SEL_OFF)
							{
								apdat_.save_.ints[AppData.SAVEI_OMAKE_MODE] = 1;
								// Bonus mode clones slot 1 into every type-0 character from index
								// 2 onward, except the stored first-chara id, and turns flag 1 off
								// on each clone.
								for (int idx = 2; idx < apdat_.characters_.Length; ++idx)
								{
									if (idx == apdat_.sysSave_.ints[AppData.SYSSAVEI_FIRST_CHARA])
									{
										continue;
									}
									if (apdat_.characters_[idx].type_ == 0)
									{
										apdat_.characters_[idx].CopyFrom(apdat_.characters_[1]);
										apdat_.characters_[idx].flag_ = BitUtil.Off(apdat_.characters_[idx].flag_, 1);
									}
								}
							}
						}
						catch (System.Exception e)
						{
							// Any failure clears save_, logs the error when Config.PRINT is set,
							// and shows a failure dialog instead of switching forms.
							apdat_.save_ = null;
							if (Config.PRINT)
							{
								Log.Info(e);
							}
							apdat_.save_ = null;
							return base.Push(SubForm.MakeDialog("ゲーム開始に失敗しました"));
						}
						AppData.versionVisible_ = false;
						// The bonus-mode notice is pushed onto the game form after the switch, so
						// it appears over the game.
						formMan_.ChangeCurrentForm(apdat_.frmGame_);
						if (newGameSelect_ == SEL_OFF)
						{
							apdat_.frmGame_.Push(SubForm.MakeDialog("このﾓｰﾄﾞはﾊｲｽｺｱに\n登録出来ません"));
						}
						return true;
					}
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					ChangeState(STATE_SAVESLOT);
				}
			}
			else if (state_ == STATE_CHARA)
			{
				newGameFrame1_ = (newGameFrame1_ + 1) % 20;
				newGameFrame2_ = (newGameFrame2_ + 1) % int.MaxValue;
				apdat_.resCom_.seb[0].Frame();
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					// Wraps over the takeover list: with three entries, pressing left from 0 gives
					// 2.
					copyCharaSelect_ = (copyCharaSelect_ + takeoverList_.Length - 1) % takeoverList_.Length;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					copyCharaSelect_ = (copyCharaSelect_ + 1) % takeoverList_.Length;
				}
				// Fire commits the pending choice, while soft label 3 returns to STATE_NEWGAME
				// without changing firstResidentChara_.
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
				{
					firstResidentChara_ = copyCharaSelect_;
					ChangeState(STATE_NEWGAME);
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					ChangeState(STATE_NEWGAME);
				}
			}
			return true;
		}

		/** ゲームを再開します */
		private void ContinueGame()
		{
			// Checks the same date field as Update, so it is also safe to call from the dialog
			// result path.
			if (apdat_.sysSave_.ints[(selectSaveType_ == 0 ? AppData.SYSSAVEI_AUTO1_DATE : AppData.SYSSAVEI_SAVE1_DATE) + selectSave_] != -1)
			{
				try
				{
					canvas_.SetSoftLabel("", "", null, null);
					canvas_.UpdateSoftLabel();
					// The second argument is true for auto-saved data and false for a manual save.
					apdat_.LoadGame(selectSave_, selectSaveType_ == 0);
					AppData.versionVisible_ = false;
					formMan_.ChangeCurrentForm(apdat_.frmGame_);
				}
				catch (System.Exception e)
				{
					apdat_.save_ = null;
					if (Config.PRINT)
					{
						Log.Info(e);
					}
					formMan_.Push(SubForm.MakeDialog("ロードに失敗しました"));
				}
			}
			else
			{
				formMan_.Push(SubForm.MakeDialog("セーブデータがありません"));
			}
		}

		/** 新規ゲームを開始します */
		private void NewGame()
		{
			// With no takeover candidates there is nothing to configure, so only the planet name
			// is asked for and the game starts from freshly rebuilt characters. Otherwise the
			// settings screen opens, which is the only way STATE_NEWGAME is entered, so
			// takeoverList_ is never empty there.
			if (takeoverList_.Length == 0)
			{
				try
				{
					panel.MainPanel p = new MainPanel("惑星の名前", newGameName_);
					p.Show(canvas_,  new kfw.panel.MainPanel.OnFinishMethod((string name) => {
                        if (name == null) {
                            return;
                        }
                        newGameName_ = name;
                        canvas_.SetSoftLabel("", "", null, null);
                        canvas_.UpdateSoftLabel();
                        apdat_.characters_ = new Character[apdat_.characterSource_.Length];
                        for (int idx = 0; idx < apdat_.characterSource_.Length; ++idx)
                        {
                            apdat_.characters_[idx] = new Character(idx, apdat_.characterSource_[idx]);
                        }
                        apdat_.characters_ = (Character[])apdat_.AdjustDataList(apdat_.characters_, AppData.DATA_CHARA);
                        apdat_.NewGame(selectSave_, newGameName_);
                        AppData.versionVisible_ = false;
                        formMan_.ChangeCurrentForm(apdat_.frmGame_);
                        return;
                    }));
				}
				catch (System.Exception e)
				{
					apdat_.save_ = null;
					if (Config.PRINT)
					{
						Log.Info(e);
					}
					apdat_.save_ = null;
					base.Push(SubForm.MakeDialog("ゲーム開始に失敗しました"));
				}
			}
			else
			{
				ChangeState(STATE_NEWGAME);
			}
		}
		/// <summary>
		/// Tiles a SEB frame across the 240-wide area. x is reduced modulo w and moved to 0 or
		/// below: with x 50 and w 100, tiles are drawn at -50, 50 and 150.
		/// </summary>
		private void DrawRepeat(Graphics g, int seb, int x, int y, int w, int frame)
		{
			x %= w;
			if (x > 0)
			{
				x -= w;
			}
			for (; x < 240; x += w)
			{
				resTitle_.seb[seb].DrawFrame(g, x, y, resTitle_.img, frame, -1);
			}
		}
		public void SmartBeginPaint(Graphics g)
		{
			g.SetColor(0, 0, 0);
			g.FillRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());
			// Clears the whole screen to black and centres the 240-wide layout horizontally; a
			// width of 320 gives an x origin of 40.
			g.SetOrigin((view_.GetGameWidth() - 240) / 2, 0);
		}
		public override void Draw(Graphics g)
		{
			base.Draw(g);
			SmartBeginPaint(g);
			int[] rect = resTitle_.seb[RESTITLE_SEB_BG].GetBoundingRect();
			// Aligns the background to the bottom of the screen by subtracting rect[3] of its
			// bounding rect from the game height.
			int offset = view_.GetGameHeight() - rect[3];
			resTitle_.DrawSeb(g, 0, offset, RESTITLE_SEB_BG);
			if (view_.GetGameHeight() > 240)
			{
				// On screens taller than 240, the object layer is shifted so that its 240-high
				// area sits at the bottom.
				g.SetOrigin(0, view_.GetGameHeight() - 240);
			}
			for (int i = 0; i < objects_.Size(); ++i)
			{
				int[] obj = (int[])objects_.ElementAt(i);
				if (obj[OBJ_TYPE] == OBJTYPE_ROCKET)
				{
					resTitle_.DrawSeb(g, obj[OBJ_X], obj[OBJ_Y], obj[OBJ_SEB]);
					// Each rocket draws two crew members, 12 units apart; a member is drawn with
					// their weapon only when Check(4) holds and a weapon is set.
					for (int j = 0; j < 2; ++j)
					{
						Character chara = apdat_.characters_[obj[OBJROCKET_CREW1 + j]];
						bool buki = false;
						if (chara.Check(4) && chara.weapon_ != -1)
						{
							buki = true;
						}
						apdat_.DrawHuman(g, obj[OBJ_X] + j * 12, obj[OBJ_Y] + 2, chara.GetDefaultMotionSeb(2), 0, 3, chara, 0, -1, false, 0, buki);
					}
				}
				else if (obj[OBJ_TYPE] == OBJTYPE_TOURIST)
				{
					Character crew = apdat_.characters_[obj[OBJ_CHARA]];
					apdat_.DrawHuman(g, obj[OBJ_X], obj[OBJ_Y], obj[OBJ_SEB], obj[OBJ_FRAME], 5, crew);
				}
				else if (obj[OBJ_TYPE] == OBJTYPE_ENEMY)
				{
					Character crew = apdat_.characters_[obj[OBJ_CHARA]];
					apdat_.DrawHuman(g, obj[OBJ_X], obj[OBJ_Y], obj[OBJ_SEB], obj[OBJ_FRAME], 1, crew);
				}
			}
			int originY = 0;
			if (view_.GetGameHeight() > 240)
			{
				// Moves the menus up on taller screens: a height of 300 gives originY -10 and an
				// origin of 60, while a height of 260 is clamped to -40, giving 30.
				originY = -AppData.Clamp(310 - view_.GetGameHeight(), 0, 40);
			}
			if (view_.GetGameHeight() > 240)
			{
				g.SetOrigin(0, 40 + originY + 30);
			}
			// The title's Y comes from Graph.Easing, driven by titleFrame_.
			resTitle_.DrawSeb(g, 120, Graph.Easing(190, 3, 60, titleFrame_, 100), RESTITLE_SEB_TITLE);
			if (state_ == STATE_MENU)
			{
				String[] menu = {
					"スタート",
					Config.TRIAL_VERSION ? "正式版へ" : "ハイスコア",
				};
				if (state_ == STATE_MENU)
				{
					int offsetY = 151;
					int v = 25;
					for (int i = 0; i < menu.Length; ++i)
					{
						int FIRST_X = 74;
						if (i == selMenu_)
						{
							// The selected entry uses frame 0 of the menu SEB and the others use
							// frame 1; all of them share the same text colour.
							resTitle_.seb[RESTITLE_SEB_MENU].DrawFrame(g, FIRST_X, offsetY + v * i, resTitle_.img, 0, -1);
							g.SetColor(Graphics.GetColorOfRGB(192, 240, 254));
						}
						else
						{
							resTitle_.seb[RESTITLE_SEB_MENU].DrawFrame(g, FIRST_X, offsetY + v * i, resTitle_.img, 1, -1);
							g.SetColor(Graphics.GetColorOfRGB(192, 240, 254));
						}
						g.DrawString(menu[i], 120, offsetY + v * i + 5, 2);
						if (state_ == STATE_MENU && i == selMenu_)
						{
							apdat_.resCom_.seb[0].Draw(g, FIRST_X + 98, offsetY + v * i + 12, apdat_.resCom_.img, -1);
						}
						// Registers a touch region of type 0 for each entry, carrying the entry
						// index as its value.
						GameView.AddTouch(g, 0, 70, offsetY + v * i, 100, v, i);
					}
				}
				if (Config.DEBUG_CMD_DEV && Config.SHOW_DEBUG)
				{
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				}
				if (Config.DEBUG && Config.SHOW_DEBUG)
				{
					g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
				}
			}
			if (state_ == STATE_NEWGAME)
			{
				int EXTRA_H = 0;
				if (apdat_.sysSave_.ints[AppData.SYSSAVEI_OMAKE_ON] == 1)
				{
					EXTRA_H = 16;
				}
				int WINDOW_Y = 0;
				int WINDOW_X = 0;
				apdat_.DrawWindow(g, 210, 128 + EXTRA_H, WINDOW_Y, "ﾆｭｰｹﾞｰﾑ");
				int windowX = WINDOW_X + 23;
				// When the bonus row is shown, the window grows by 16 and the box moves up by 8 to
				// keep the layout centred.
				int windowY = WINDOW_Y + (80 - EXTRA_H / 2);
				int BOX_W = 194;
				int BOX_H = 85;
				apdat_.DrawBox(g, windowX, windowY, windowX + BOX_W, windowY + BOX_H);
				int TOP_Y = 12;
				int newOffset = Jp() ? 0 : 10;
				// 惑星の名前
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(LF("10,+10,+1"), "惑星の名前", windowX + 10, windowY + TOP_Y);
				if (newGameSelect_ == 0)
				{
					int w = g.GetFont(null).StringWidth(newGameName_) + 2;
					g.SetColor(Graphics.GetColorOfRGB(200 + 0, 200 + 0, 255 + 0));
					g.FillRect(windowX + 130 - w / 2 + newOffset, windowY + TOP_Y - 1, w, 14);
					apdat_.resCom_.seb[0].Draw(g, windowX + 130 + w / 2 + 10 + newOffset, windowY + TOP_Y + 6, apdat_.resCom_.img, -1);
				}
				// Touch values combine type 2 in the high 16 bits with the row number in the low
				// bits; GetTouchValue and SetTouchValue map this type to newGameSelect_.
				GameView.AddTouch(g, 3, 100, windowY + TOP_Y - 10, 120, 30, 2 << 16);
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString(LF("10,+10,+1"), newGameName_, windowX + 130, windowY + TOP_Y, 2);
				TOP_Y += 18;
				// 住人の名前
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(LF("10,+10,+1"), "最初の住人", windowX + 10, windowY + TOP_Y);
				TOP_Y += 16;
				int NAME_X = windowX + 10 + 30 + 6;
				Character target = apdat_.characters_[takeoverList_[firstResidentChara_]];
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(LF("10,,+1"), "  名前", NAME_X, windowY + TOP_Y);
				if (newGameSelect_ == 1)
				{
					int w = 74;
					g.SetColor(Graphics.GetColorOfRGB(200 + 0, 200 + 0, 255 + 0));
					g.FillRect(windowX + 130 - w / 2 + newOffset, windowY + TOP_Y - 1, w, 14);
					apdat_.resCom_.seb[0].Draw(g, windowX + 130 + w / 2 + 10 + newOffset, windowY + TOP_Y + 6, apdat_.resCom_.img, -1);
				}
				GameView.AddTouch(g, 3, 100, windowY + TOP_Y - 10, 120, 30, (2 << 16) | 1);
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString(LF("10,+10,+1"), firstResidentName_, windowX + 130, windowY + TOP_Y, 2);
				TOP_Y += 16;
				// 引き継ぎキャラ
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(LF("10,,+1"), "ｺﾋﾟｰ元", NAME_X, windowY + TOP_Y);
				if (newGameSelect_ == 2)
				{
					int w = 74;
					g.SetColor(Graphics.GetColorOfRGB(200 + 0, 200 + 0, 255 + 0));
					g.FillRect(windowX + 130 - w / 2 + newOffset, windowY + TOP_Y - 1, w, 14);
					apdat_.resCom_.seb[0].Draw(g, windowX + 130 + w / 2 + 10 + newOffset, windowY + TOP_Y + 6, apdat_.resCom_.img, -1);
				}
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString(LF("10,+10,+1"), target.name_, windowX + 130, windowY + TOP_Y, 2);
				GameView.AddTouch(g, 3, 100, windowY + TOP_Y - 10, 120, 30, (2 << 16) | 2);
				int seb = target.GetDefaultMotionSeb(11);
				// The preview animates with newGameFrame2_ modulo the frame count of the SEB.
				apdat_.DrawHuman(g, windowX + 10 + 15, windowY + TOP_Y + 12, seb, newGameFrame2_ % apdat_.resBBody_.seb[seb].GetMaxFrame(), 0, target);
				TOP_Y = BOX_H + windowY + 3;
				if (newGameSelect_ == 3)
				{
					g.SetColor(Graphics.GetColorOfRGB(200 + 0, 200 + 0, 255 + 0));
					g.FillRect(75 + 2, TOP_Y - 1, 86, 14);
					apdat_.resCom_.seb[0].Draw(g, 150 + 2 + 20 + 1, TOP_Y + 6, apdat_.resCom_.img, -1);
				}
				g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
				g.DrawString("ｹﾞｰﾑをｽﾀｰﾄする", 120, TOP_Y, 2);
				GameView.AddTouch(g, 3, 60, TOP_Y - 10, 120, 30, (2 << 16) | 3);
				if (apdat_.sysSave_.ints[AppData.SYSSAVEI_OMAKE_ON] == 1)
				{
					TOP_Y += 16;
					if (newGameSelect_ == 4)
					{
						g.SetColor(Graphics.GetColorOfRGB(200 + 0, 200 + 0, 255 + 0));
						g.FillRect(59, TOP_Y - 1, 122, 14);
						apdat_.resCom_.seb[0].Draw(g, 190 + 1, TOP_Y + 6, apdat_.resCom_.img, -1);
					}
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
					g.DrawString("おまけﾓｰﾄﾞでｽﾀｰﾄする", 120, TOP_Y, 2);
					GameView.AddTouch(g, 3, 60, TOP_Y - 10, 120, 30, (2 << 16) | 4);
				}
			}
			else if (state_ == STATE_SAVESLOT)
			{
				int WINDOW_Y = 0;
				// The header shows the slot as "n/2"; for non-Japanese text an extra space is
				// added after the label.
				apdat_.DrawWindow(g, 198, 146, WINDOW_Y, LT("セーブスロット ") + (Jp() ? "" : " ") + (selectSave_ + 1) + "/2");
				if (Active())
				{
					// The left and right arrows bob outward by loopCounter_ % 20 / 5, that is, 0
					// to 3 units.
					GameView.AddTouch(g, 1, 34 - loopCounter_ % 20 / 5, 54, apdat_.resCom_.seb[9], 3, 16);
					GameView.AddTouch(g, 1, 203 + loopCounter_ % 20 / 5, 54, apdat_.resCom_.seb[9], 1, 18);
				}
				int TOP_Y = WINDOW_Y + 74 + 6;
				g.SetColor(60, 100, 200);
				if (selectSaveType_ == 0)
				{
					g.DrawString("中断データから再開", 120, TOP_Y - 11, 2);
				}
				else
				{
					g.DrawString("セーブデータを読込", 120, TOP_Y - 11, 2);
				}
				int BOX_X = 8 * 3 + 5;
				int BOX_W = 181;
				int BOX_H = 9 * 3 + 14;
				TOP_Y += 4;
				for (int i = 0; i < 2; ++i)
				{
					apdat_.DrawBox(g, BOX_X, TOP_Y, BOX_X + BOX_W, TOP_Y + BOX_H);
					int inSlot = apdat_.sysSave_.ints[(i == 0 ? AppData.SYSSAVEI_AUTO1_DATE : AppData.SYSSAVEI_SAVE1_DATE) + selectSave_];
					// An empty auto slot is drawn dimmed under a half-alpha black fill and
					// registers no touch region, so it cannot be selected by touch.
					if (inSlot == -1 && i == 0)
					{
						apdat_.resCom_.DrawSeb(g, BOX_X + 10, TOP_Y + 15, 100, 1);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString("中断データなし", 7 + BOX_X + BOX_W / 2, TOP_Y + 15, 2);
						g.SetRenderMode(1, 128);
						g.SetColor(0, 0, 0);
						g.FillRect(BOX_X, TOP_Y, BOX_W, BOX_H);
						g.SetRenderMode();
						if (selectSaveType_ == i && apdat_.IsTopForm(this))
						{
							apdat_.resCom_.seb[0].Draw(g, 7 + BOX_X + BOX_W - 40, TOP_Y + 21, apdat_.resCom_.img, -1);
						}
					}
					else if (inSlot == -1 && i == 1)
					{
						if (selectSaveType_ == i)
						{
							g.SetColor(Graphics.GetColorOfRGB(200 + 0, 200 + 0, 255 + 0));
							g.FillRect(7 + BOX_X + BOX_W / 2 - 36 - 5, TOP_Y + 15 - 1, 82, 14);
						}
						GameView.AddTouch(g, 3, 0, TOP_Y - 5, 240, BOX_H + 10, (2 << 16) | i);
						apdat_.resCom_.DrawSeb(g, BOX_X + 10, TOP_Y + 15, 100, 0);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString("空きスロット", 7 + BOX_X + BOX_W / 2, TOP_Y + 15, 2);
						if (selectSaveType_ == i && apdat_.IsTopForm(this))
						{
							apdat_.resCom_.seb[0].Draw(g, 7 + BOX_X + BOX_W - 40, TOP_Y + 21, apdat_.resCom_.img, -1);
						}
					}
					else
					{
						if (selectSaveType_ == i)
						{
							g.SetColor(Graphics.GetColorOfRGB(200 + 0, 200 + 0, 255 + 0));
							g.FillRect(7 + BOX_X + 90 - 42 - 5, TOP_Y + 7 - 1, 46 + 44 + 4, 14);
						}
						GameView.AddTouch(g, 3, 0, TOP_Y - 5, 240, BOX_H + 10, (2 << 16) | i);
						apdat_.resCom_.DrawSeb(g, BOX_X + 10, TOP_Y + 6, 100, i == 0 ? 1 : 0);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(apdat_.sysSave_.strs[(i == 0 ? AppData.SYSSAVES_AUTO1_NAME : AppData.SYSSAVES_SAVE1_NAME) + selectSave_], 7 + BOX_X + 90, TOP_Y + 7, 2);
						// The date is packed as year*10000 + month*100 + week and shown one-based:
						// 10203 is displayed as year 2, month 3, week 4.
						int year = inSlot / 10000;
						int month = (inSlot % 10000) / 100;
						int week = inSlot % 100;
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(LF("10,,+2"), LT("<0>年<1>月<2>週", StringUtil.FormatString(JString.ValueOf(year + 1), 2, ' ') + "\t" + StringUtil.FormatString(JString.ValueOf(month + 1), 2, ' ', false) + "\t" + JString.ValueOf(week + 1)), 7 + BOX_X + 70 - 72, TOP_Y + 24);
						// The money string stored in the system save is parsed as a long and
						// formatted with the "万" unit, right-aligned at the box's edge.
						g.DrawString(YEN("万", JLong.ParseLong(apdat_.sysSave_.strs[(i == 0 ? AppData.SYSSAVES_AUTO1_MONEY : AppData.SYSSAVES_SAVE1_MONEY) + selectSave_])), BOX_X + 172, TOP_Y + 24, 4);
						if (selectSaveType_ == i && apdat_.IsTopForm(this))
						{
							apdat_.resCom_.seb[0].Draw(g, 7 + BOX_X + 145, TOP_Y + 12, apdat_.resCom_.img, -1);
						}
					}
					TOP_Y += BOX_H + 6;
				}
				TOP_Y -= 2;
				g.SetColor(Graphics.GetColorOfRGB(125, 158, 116));
				g.DrawString("データを選択してください", 120, TOP_Y, 2);
			}
			else if (state_ == STATE_CHARA)
			{
				int WINDOW_Y = 0;
				int WINDOW_X = 0;
				apdat_.DrawWindow(g, 210, 128, WINDOW_Y, LT("ｺﾋﾟｰするｷｬﾗｸﾀ ") + (Jp() ? "" : " ") + (copyCharaSelect_ + 1) + "/" + takeoverList_.Length);
				GameView.AddTouch(g, 1, 44 - loopCounter_ % 20 / 5, 63, apdat_.resCom_.seb[9], 3, 16);
				GameView.AddTouch(g, 1, 193 + loopCounter_ % 20 / 5, 63, apdat_.resCom_.seb[9], 1, 18);
				int BOX_X = WINDOW_X + 23;
				int BOX_Y = WINDOW_Y + 80;
				int BOX_W = 194;
				int BOX_H = 85;
				apdat_.DrawBox(g, BOX_X, BOX_Y, BOX_X + BOX_W, BOX_Y + BOX_H);
				int TOP_Y = BOX_Y + 12;
				Character chara = apdat_.characters_[takeoverList_[copyCharaSelect_]];
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				if (Jp())
				{
					g.DrawString(chara.name_, BOX_X + 10 + 36, TOP_Y + 16 + 2, 2);
				}
				else
				{
					g.DrawString(LF("10"), chara.name_, BOX_X + 10, TOP_Y + 2 + 2, 1);
				}
				apdat_.resCom_.DrawSeb(g, BOX_X + BOX_W - 10 - 38, TOP_Y, 97);
				apdat_.DrawNumImage(g, 24, JString.ValueOf(chara.level_), BOX_X + BOX_W - 10, TOP_Y - 1, 0, 4);
				TOP_Y += 16;
				TOP_Y += 2;
				string[] statStr = { "体力", "労働", "熟練", "探索", };
				string[] statOffset = { "9,-16,+1", "9,-15,+1", "9,-16,+1", "9,-15,+1" };
				string[] baseStatOffset = { "9,-12,+1", "9,+6,+1", "9,-12,+1", "9,+6,+1" };
				// Four stats are laid out in a 2 x 2 grid; the third one is shown as attack, using
				// baseOffence_, whenever that value is positive.
				int[] baseStat = { chara.GetHP(), chara.GetWorkingPower(), chara.GetFightingPower(), chara.GetExplorePower() };
				if (chara.baseOffence_ > 0)
				{
					statStr[2] = "攻撃";
					baseStat[2] = chara.baseOffence_;
				}
				int GAP = 6;
				int statLeft = BOX_X + 10 + 70 + 10;
				// Each column's width is what remains after the name area and one gap, halved:
				// with BOX_X 23, statLeft is 113 and the width is (207 - 113 - 6) / 2 = 44.
				int statWidth = (BOX_X + BOX_W - 10 - statLeft - GAP * 1) / 2;
				for (int i = 0; i < statStr.Length; ++i)
				{
					g.SetColor(Graphics.GetColorOfRGB(60 + 0, 100 + 0, 200 + 0));
					// i % 2 picks the column and i / 2 picks the row, 16 units apart; values are
					// right-aligned at the column's end.
					g.DrawString(LF(statOffset[i]), statStr[i], statLeft + (i % 2) * (statWidth + GAP), TOP_Y + (i / 2) * 16);
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LF(baseStatOffset[i]), JString.ValueOf(baseStat[i]), statLeft + (i % 2) * (statWidth + GAP) + statWidth, TOP_Y + (i / 2) * 16, 4);
				}
				TOP_Y += 16;
				TOP_Y += 16;
				g.SetColor(Graphics.GetColorOfRGB(60 + 0, 100 + 0, 200 + 0));
				g.DrawString(LF("9,-16,+1"), "ｽｷﾙ", statLeft, TOP_Y);
				string skill = "----------";
				if (chara.GetSkill() != -1)
				{
					skill = apdat_.skillData_[chara.GetSkill()].name_;
				}
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString(LF("9,-12,+1"), skill, statLeft + 24 + (BOX_X + BOX_W - 10 - (statLeft + 24)) / 2, TOP_Y, 2);
				int seb = chara.GetDefaultMotionSeb(11);
				apdat_.DrawHuman(g, BOX_X + 10 + 15 + 20 + (Jp() ? 0 : -5), TOP_Y + 12, seb, newGameFrame2_ % apdat_.resBBody_.seb[seb].GetMaxFrame(), 0, chara);
				TOP_Y = BOX_H + BOX_Y + 3;
				g.SetColor(Graphics.GetColorOfRGB(200 + 0, 200 + 0, 255 + 0));
				g.FillRect(75 + 2, TOP_Y - 1, 86, 14);
				apdat_.resCom_.seb[0].Draw(g, 150 + 2 + 20 + 1, TOP_Y + 6, apdat_.resCom_.img, -1);
				g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
				g.DrawString("決定", 120, TOP_Y, 2);
				// This single confirm region sends touch type 2 with value 1; GetTouchValue
				// handles type 2 only in STATE_SAVESLOT and STATE_NEWGAME.
				GameView.AddTouch(g, 2, 60, TOP_Y - 20, 120, 50, (2 << 16) | 1);
			}
			if (Config.TRIAL_VERSION)
			{
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				// In trial builds a bold label is drawn at the top right on every screen state.
				g.DrawStringBold("Lite版", 235, 5, Graphics.GetColorOfRGB(0, 0, 0), 4);
			}
		}
		public override bool Resume()
		{
			return base.Resume();
		}
		/// <summary>
		/// Disposes the title resources and nulls the reference.
		/// </summary>
		public override bool Finish()
		{
			base.Finish();
			if (resTitle_ != null)
			{
				resTitle_.Dispose();
			}
			resTitle_ = null;
			return true;
		}
		/** 状態変更処理 */
		private void ChangeState(int state)
		{
			// Looks up the soft-label pair for the new state, so the state argument must be from 0
			// to 3.
			int[] keys = softLabels_[state];
			if (keys != null)
			{
				base.SetSoftLabel(AppData.softLabels_[keys[0]], AppData.softLabels_[keys[1]], null, null);
			}
			state_ = state;
		}
		public override int GetTouchValue(int type, int index)
		{
			// Shift binds tighter than &, so this keeps only the high 16 bits: (2 << 16) | 3
			// becomes 2 << 16, and the row number in the low bits is dropped.
			type = type & 65535 << 16;
			switch (type)
			{
				case 3 << 16:
					return selMenu_;
				case 2 << 16:
					if (state_ == STATE_SAVESLOT)
					{
						return selectSaveType_;
					}
					else if (state_ == STATE_NEWGAME)
					{
						return newGameSelect_;
					}
					break;
			}
			return base.GetTouchValue(type, index);
		}
		/// <summary>
		/// The same masking applies here: type 3 sets the main menu cursor, type 2 sets the cursor
		/// of the current state, and any other type is passed to the base class.
		/// </summary>
		public override void SetTouchValue(int type, int value)
		{
			type = type & 65535 << 16;
			switch (type)
			{
				case 3 << 16:
					selMenu_ = value;
					break;
				case 2 << 16:
					if (state_ == STATE_SAVESLOT)
					{
						selectSaveType_ = value;
					}
					else if (state_ == STATE_NEWGAME)
					{
						newGameSelect_ = value;
					}
					break;
				default:
					base.SetTouchValue(type, value);
					break;
			}
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
