using System;
using java.lang;
using java.util;
using kairo.unity.io;
using kairo.unity.surface;
using kairo.unity.ui;
using kairo.unity.util;
using data;
using game;
using main;
using surface;

namespace form {
	/// <summary>
	/// SubForm's constants, fields, constructors, factories and the menu, list and window helpers
	/// the other parts use.
	/// </summary>
	public partial class SubForm : MyFormBase {
		// Screen types.
		public const int TYPE_TALK = 0;				// MakeTalkForm
		public const int TYPE_CONFIRM = 1;			// dialog (MakeDialog)
		public const int TYPE_MAIN_MENU = 2;
		public const int TYPE_RESIDENT_MENU = 3;
		public const int TYPE_DEVELOP_MENU = 4;
		public const int TYPE_INFO_MENU = 5;
		public const int TYPE_SYSTEM_MENU = 6;
		public const int TYPE_EVENT = 7;			// event message pages (MakeEvent)
		public const int TYPE_CONFIG = 8;
		public const int TYPE_MANUAL = 9;
		public const int TYPE_SAVE = 10;
		public const int TYPE_NEWS = 11;			// MakeNews
		public const int TYPE_WAIT = 12;			// MakeWait
		public const int TYPE_POINT = 13;			// clear points
		public const int TYPE_COMPACT = 14;
		public const int TYPE_BATTLEEND = 15;		// dialog whose first choice opens the site
		public const int TYPE_SLOT_MENU = 16;		// title save-slot menu
		public const int TYPE_BUILD = 17;
		public const int TYPE_SUBWINDOW = 18;
		public const int TYPE_CHIPMAP = 19;
		public const int TYPE_TECHNIQUE = 22;
		public const int TYPE_POWER = 23;
		public const int TYPE_PLANET_INFO = 31;
		public const int TYPE_YET_CANVASS = 32;
		public const int TYPE_SKILL_CHANGE = 33;
		public const int TYPE_RESIDENT_LVUP = 34;
		public const int TYPE_CANVASS_RESIDENT = 35;
		public const int TYPE_EXPLORE_MEMBER = 36;
		public const int TYPE_EXPLORE_GROUP = 37;
		public const int TYPE_SKILL = 38;
		public const int TYPE_PLANT_CHANGE = 39;
		public const int TYPE_NEW_RESIDENT = 40;
		public const int TYPE_NEW_BUILD = 41;
		public const int TYPE_NEW_PLANET = 42;
		public const int TYPE_SORT_MENU = 43;
		public const int TYPE_EXPLORE_DESCENT = 44;
		public const int TYPE_ALREADY_CANVASS = 45;
		public const int TYPE_PAY = 46;
		public const int TYPE_UPKEEP = 48;
		public const int TYPE_REPORT = 49;			// income/expense report
		public const int TYPE_RESIDENTS_LVUP = 50;

		// Settings rows. CONFIG_VALUES are touch kinds that name where a setting is kept (see
		// MyFormBase.GetTouchValue): 100 + n is sysSave_.ints[n], 200 + n is save_.ints[n].
		public const int CONFIG_BGM = 0, CONFIG_SE = 1, CONFIG_CURRENCY = 2, CONFIG_ORIENTATION = 3, CONFIG_QUALITY = 4, CONFIG_SPEED = 5, CONFIG_KINDS = 6;
		public static readonly string[] CONFIG_NAMES = { "BGM", "効果音", "通貨", "画面回転", "画質", "速度" };
		public static readonly string[][] CONFIG_VALUE_NAMES = { null, null, new string[] { "円", "ドル" }, new string[] { "する", "しない" }, new string[] { "画質優先", "速度優先" }, new string[] { "高速", "通常" } };
		public static readonly int[] CONFIG_VALUES = {
			100 + AppData.SYSSAVEI_BGM_LEVEL << 16, 100 + AppData.SYSSAVEI_SE_LEVEL << 16, 100 + AppData.SYSSAVEI_CURRENCY << 16,
			100 + AppData.SYSSAVEI_SCREEN_ORIENTATION << 16, 200 + AppData.SAVEI_QUALITY << 16, 200 + AppData.SAVEI_GAME_SPEED << 16 };
		public static readonly int[] CONFIG_VALUE_MAX = { 6, 6, 2, 2, 2, 2 };
		// Stored 1 (quality on, high speed) is shown as the first choice.
		public static readonly bool[] CONFIG_VALUE_REVERSE = { false, false, false, false, true, true };

		// Clear points: rows 0-5 on page A (row 5 the subtotal), 6-11 on page B (row 11 the total).
		public static readonly string[] POINT_STR = { "資金 <0>", "研究ﾎﾟｲﾝﾄ <0>", "交流のある惑星 <0>個", "開拓率 <0>%", "惑星との親交 <0>", "小計 <0>P",
			"技術レベル <0>", "住民 <0>人", "商品 <0>種類", "特殊開発 <0>種類", "来客 <0>人", "合計 <0>P" };
		public static readonly int[] POINT_PAGE = { 6, 12 };
		public static readonly int[] POINT_LINES = { 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
		public static readonly long[] POINT_MUL = { 1, 1, 1000, 100, 1, 1, 500, 300, 200, 500, 1, 1 };
		public static readonly long[] POINT_ADD = { 1000, 100, 250, 250, 50, 5000, 250, 250, 250, 250, 50, 5000 };

		public const int MOVE_POS = 60;		// build menu: icon baseline within its cell

		// Menu item captions by AddMenu id.
		private static readonly string[] MENU_NAMES = { "システム", "セーブ", "設定", "遊び方", "ハイスコア", "終了", "ロード", "ニューゲーム", "削除",
			"建築", "住人", null, "情報", "惑星", null, "開発", "特殊", "武器", "アーマー", "技術", "住民の一覧", "スキル",
			"スキル", "レベル", "体力", "熟練", "労働", "探索", "惑星情報", "収支報告", "レベルアップ" };

		// Per type: {left soft label, right soft label, y offset over the game screen}.
		public static readonly int[][] configData_ = MakeConfigData();

		public AppData apdat_;
		public Canvas canvas_;
		public FormManager formMan_;
		public SubForm dialog_;
		public int type_, x_, y_, select_, page_, pagesNum_, frame_, frame2_, loopCounter_, wait_, jingle_, errFunc_, errLine_;
		public int result_ = -1, value1_, value2_, arg1_, dialogId_, saveState_, scrollValue_, scrollMaximum_;
		public int humanCharaIndex_, nextIndex_, textIdx_, buildCategory_, buildFrame_, workerFrame_, trainingMode_;
		public long touchInvalidTime_;
		public bool untilActiveHide_;
		public int[] list1_, list2_, list3_, block_, eventIds_, eventAnim_, trainingUpStatus_, drawWindow_tmp;
		public int[][] menus_;
		public int[][][] buildList_;
		public bool[] selectList_;
		public Vector ary1_, ary2_;
		public string text_, talkArg_;
		public string[] selectButtons_, textAry_, eventTexts_, edItems_;
		public long[] edPoints_, edEffectPoints_;
		public TextLayout textLay_;
		public ResourceManager[] resEvents_;
		public ResourceManager resTraining_;
		public MapChip mapchip_;
		public Character chara_;
		public Human human_;
		public PlanetData planet_;
		public ExploreData explore_;
		public DispatchTeam team_;
		public ItemData item_;
		public ChipModel chipModel_;
		public SkillData skill_;

		public SubForm() : this(TYPE_TALK) {
		}

		public SubForm(int type) : this(type, 0, 0) {
		}

		// x and y place a menu; other screens centre themselves.
		public SubForm(int type, int x, int y) : base(AppData.FORMID_SUB) {
			type_ = type;
			x_ = x;
			y_ = y;
		}

		private static int[][] MakeConfigData() {
			int[][] d = new int[TYPE_RESIDENTS_LVUP + 1][];
			for (int i = 0; i < d.Length; i++) {
				d[i] = new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 0 };
			}
			// Screens left by confirm or by themselves have no back key.
			foreach (int i in new int[] { TYPE_TALK, TYPE_EVENT, TYPE_WAIT, TYPE_POINT, TYPE_COMPACT, TYPE_SUBWINDOW, 27, 29, TYPE_NEW_RESIDENT, TYPE_NEW_BUILD, TYPE_NEW_PLANET, TYPE_PAY }) {
				d[i][1] = AppData.SOFT_NONE;
			}
			foreach (int i in new int[] { 21, TYPE_YET_CANVASS, TYPE_EXPLORE_MEMBER, TYPE_ALREADY_CANVASS, TYPE_RESIDENTS_LVUP }) {
				d[i][0] = AppData.SOFT_SORT;
			}
			d[TYPE_MAIN_MENU][0] = AppData.SOFT_SAVE;
			d[TYPE_SYSTEM_MENU][0] = AppData.SOFT_SITE;
			d[TYPE_EXPLORE_GROUP][0] = AppData.SOFT_INIT;
			d[TYPE_EXPLORE_MEMBER][1] = AppData.SOFT_KETTEI;
			return d;
		}

		// A message with TAB-separated choices; result_ is the chosen index, -1 when backed out.
		public static SubForm MakeDialog(string msg) {
			return MakeDialog(msg, "OK", 0);
		}

		public static SubForm MakeDialog(string msg, string choices) {
			return MakeDialog(msg, choices, 0);
		}

		public static SubForm MakeDialog(string msg, string choices, int defaultChoice) {
			SubForm form = new SubForm(TYPE_CONFIRM);
			form.InitDialog(msg, choices);
			form.select_ = defaultChoice;
			return form;
		}

		public void InitDialog(string msg, string choices) {
			text_ = msg;
			selectButtons_ = StringUtil.Split(choices, "\t");
		}

		// A talk from talks_: "speaker TAB next TAB page1 [TAB page2 ...]", arg filling <0>, <1>...
		public static SubForm MakeTalkForm(int talkIndex, string arg) {
			string row = AppData.talks_[talkIndex];
			if (arg != null) {
				row = StringUtil.Replace(row, arg);
			}
			string[] split = StringUtil.Split(row, "\t");
			string[] pages = new string[split.Length - 2];
			JSystem.Arraycopy(split, 2, pages, 0, pages.Length);
			return Talk(JInteger.ParseInt(split[0]), JInteger.ParseInt(split[1]), pages, arg);
		}

		// One text (TAB-separated pages) spoken by a character.
		public static SubForm MakeTalkForm(int charaIndex, string text, string arg) {
			if (arg != null) {
				text = StringUtil.Replace(text, arg);
			}
			return Talk(charaIndex, -1, StringUtil.Split(text, "\t"), arg);
		}

		private static SubForm Talk(int chara, int next, string[] pages, string arg) {
			// Speaker -1 is the hero in save_.ints[27], or character 0.
			if (chara == -1) {
				chara = AppData.GetInstance().save_.ints[27];
			}
			SubForm form = new SubForm(TYPE_TALK);
			form.humanCharaIndex_ = chara == -1 ? 0 : chara;
			form.nextIndex_ = next;
			form.textAry_ = pages;
			form.talkArg_ = arg;
			form.textLay_ = new TextLayout();
			form.textLay_.SetSize(168, 64);
			form.textLay_.SetLineSpace(4);
			form.textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			form.textLay_.SetText(pages[0]);
			return form;
		}

		public static SubForm MakeWait(int frames) {
			SubForm form = new SubForm(TYPE_WAIT);
			form.value1_ = frames;
			return form;
		}

		// A news issue: its title, then its text, in 6-line pages of the explicit lines.
		public static SubForm MakeNews(int id, string arg) {
			AppData apdat = AppData.GetInstance();
			string text = "<co=3c64c8>" + apdat.newsTitles_[id] + "</co>\n" + apdat.newsTexts_[id];
			if (arg != null) {
				text = StringUtil.Replace(text, arg);
			}
			SubForm form = new SubForm(TYPE_NEWS);
			form.textLay_ = new TextLayout();
			form.textLay_.SetSize(150, 108);
			form.textLay_.SetLineSpace(6);
			form.textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			form.textLay_.SetText(text);
			form.textLay_.Flush();
			form.pagesNum_ = (StringUtil.Split(StringUtil.Replace(text, "<br>", "\n"), "\n").Length + 5) / 6;
			return form;
		}

		// Event message pages: "picId TAB text [TAB picId TAB text ...]".
		public static SubForm MakeEvent(string msg, string arg) {
			if (arg != null) {
				msg = StringUtil.Replace(msg, arg);
			}
			string[] split = StringUtil.Split(msg, "\t");
			SubForm form = new SubForm(TYPE_EVENT);
			form.eventIds_ = new int[split.Length / 2];
			form.eventTexts_ = new string[split.Length / 2];
			for (int i = 0; i < form.eventIds_.Length; i++) {
				form.eventIds_[i] = JInteger.ParseInt(split[i * 2]);
				form.eventTexts_[i] = split[i * 2 + 1];
			}
			return form;
		}

		// Shows page: loads its picture (img<id>.inf/seb<id>.inf of record 3) once and restarts
		// the text; the letters of pictures 0 and 1 bounce in one after another.
		public void SetEvent(int page) {
			page_ = page;
			frame_ = 0;
			frame2_ = 0;
			int id = eventIds_[page];
			if (resEvents_[id] == null) {
				resEvents_[id] = new ResourceManager("img" + id + ".inf", "seb" + id + ".inf", null, null, null, null, null);
				resEvents_[id].Load(RecordStore.ReadRecord(1, 3), 3);
			}
			eventAnim_ = new int[resEvents_[id].seb.Length > 1 ? resEvents_[id].seb[1].GetMaxFrame() : 0];
			for (int i = 0; i < eventAnim_.Length; i++) {
				eventAnim_[i] = -4 * i;
			}
		}

		public bool IsMenu() {
			return (type_ >= TYPE_MAIN_MENU && type_ <= TYPE_SYSTEM_MENU) || type_ == TYPE_SLOT_MENU || type_ == TYPE_SORT_MENU;
		}

		// enabled 0 marks an item that FrameMenu() does not accept.
		public void AddMenu(int id, int enabled) {
			int n = menus_ == null ? 0 : menus_.Length;
			int[][] menus = new int[n + 1][];
			if (n > 0) {
				JSystem.Arraycopy(menus_, 0, menus, 0, n);
			}
			menus[n] = new int[] { id, enabled };
			menus_ = menus;
		}

		// mode 0 is the main menu, 1 a sub menu.
		public void DrawMenu(Graphics g, int mode) {
			int step = GetMenuStepY();
			for (int i = 0; i < menus_.Length; i++) {
				int y = step * i;
				int fill = i == select_ ? Graphics.GetColorOfRGB(52, 102, 255) : mode == 0 ? Graphics.GetColorOfRGB(24, 56, 79) : Graphics.GetColorOfRGB(15, 23, 72);
				g.SetColor(fill);
				g.FillRect(0, y, 80, step - 2);
				g.SetColor(Graphics.GetColorOfRGB(97, 169, 255));
				g.DrawRect(0, y, 79, step - 3);
				g.SetColor(menus_[i][1] == 0 ? Graphics.GetColorOfRGB(128, 128, 128) : Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString(LF("10,,+1"), MENU_NAMES[menus_[i][0]], 40, y + (step - 14) / 2, PaintConstants.HCENTER);
				GameView.AddTouch(g, TouchConstants.ON, 0, y, 80, step - 2, TouchConstants.RECT | i, TouchOption.Create(TouchConstants.PUSH_LEFT));
			}
			if (apdat_.IsTopForm(this)) {
				apdat_.resCom_.seb[0].Draw(g, 84, step * select_ + step / 2, apdat_.resCom_.img, -1);
			}
		}

		// Up/down move, confirm gives the chosen {id, enabled}, back pops the menu; else null.
		public int[] FrameMenu() {
			return FrameMenu(1);
		}

		// minEnabled 0 also accepts disabled items.
		public int[] FrameMenu(int minEnabled) {
			select_ %= menus_.Length;
			apdat_.resCom_.seb[0].Frame();
			if (canvas_.CheckKeyRepeat(131072)) {
				select_ = (select_ - 1 + menus_.Length) % menus_.Length;
			}
			if (canvas_.CheckKeyRepeat(524288)) {
				select_ = (select_ + 1) % menus_.Length;
			}
			if (canvas_.CheckKeyPulse(1048576) && menus_[select_][1] >= minEnabled) {
				return menus_[select_];
			}
			if (apdat_.IsPushSoftLabel(3)) {
				Pop();
			}
			return null;
		}

		public void ScrollControl(int count, int lines) {
			ScrollControl(count, lines, false);
		}

		// Up/down move select_ over count rows (wrapping); scrollValue_ keeps it among the lines
		// shown. adjustOnly only scrolls to select_.
		public void ScrollControl(int count, int lines, bool adjustOnly) {
			if (count == 0) {
				return;
			}
			if (!adjustOnly && canvas_.CheckKeyRepeat(131072)) {
				select_ = (select_ - 1 + count) % count;
			}
			if (!adjustOnly && canvas_.CheckKeyRepeat(524288)) {
				select_ = (select_ + 1) % count;
			}
			if (select_ >= scrollValue_ + lines) {
				scrollValue_ = select_ - lines + 1;
			}
			if (select_ < scrollValue_) {
				scrollValue_ = select_;
			}
		}

		// The scroll bar at the right edge of the box of wnd, when count rows exceed lines.
		public void DrawScroll(Graphics g, int[] wnd, int count, int lines, int dx, int touch) {
			if (count <= lines) {
				return;
			}
			int x = wnd[5] - 6 + dx, top = wnd[4] + 4, h = wnd[6] - wnd[4] - 8;
			g.SetColor(Graphics.GetColorOfRGB(128, 184, 255));
			g.FillRect(x, top, 3, h);
			g.SetColor(Graphics.GetColorOfRGB(52, 102, 255));
			g.FillRect(x, top + h * scrollValue_ / count, 3, h * lines / count);
			GameView.AddTouch(g, 14, x - 2, top, 7, h, touch, TouchOption.Create(new int[] { count, lines, touch }));
		}

		public int[] DrawCommand(Graphics g, string text, int x, int y, int anchor, bool active, bool cursor) {
			return DrawCommand(g, text, x, y, anchor, active, 5, cursor);
		}

		public int[] DrawCommand(Graphics g, string text, int x, int y, int anchor, bool active, int margin, bool cursor) {
			return apdat_.DrawCommand(g, text, x, y, anchor, active, margin, cursor, this, loopCounter_);
		}

		// Text y of the row above the box whose top is y, and of the row below its bottom.
		public int GetBoxHeaderY(int y) {
			return y - 14;
		}

		public int GetBoxFooterY(int y) {
			return y + 4;
		}

		// kind 3 weapons, 4 armour: the equipment screen over the items of that category found.
		public bool OpenEquipWindow(int kind, Human h) {
			if (!h.GetCharacter().Check(8)) {
				return false;
			}
			Vector v = new Vector();
			for (int i = 0; i < apdat_.itemData_.Length; i++) {
				if (apdat_.itemData_[i].category_ == kind && apdat_.findItems_[i]) {
					v.AddElement(new JInteger(i));
				}
			}
			// The equipment screen's confirm reads list1_[select_], so it needs one item at least.
			if (v.Size() == 0) {
				return Push(MakeDialog("装備出来る物がありません"));
			}
			SubForm form = new SubForm(26);
			form.arg1_ = kind;
			form.human_ = h;
			form.list1_ = apdat_.IntegerVectorToIntAry(v);
			return Push(form);
		}
	}
}
