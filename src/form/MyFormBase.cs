using System;
using java.lang;
using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.util;
using main;

namespace form {
	/// <summary>
	/// Base of the game's forms: the screen, the application and the pad, the text helpers, the
	/// form stack, the soft keys and the touch values of the settings.
	/// </summary>
	public class MyFormBase : FormBase {
		protected surface.GameView view_;
		protected IApplication app_;
		protected GamePad pad_;
		private string[] softLabels_;

		public MyFormBase(int id) : base(id) {
			view_ = surface.GameView.GetInstance();
			app_ = IApplication.GetCurrentApp();
			pad_ = GamePad.GetInstance();
		}

		// The Japanese text is its own key; the game ships no other language.
		public static string LT(string text) {
			return text;
		}

		// Fills <0>, <1>, ... with the TAB-separated args.
		public static string LT(string text, string tabArgs) {
			return StringUtil.Replace(text, tabArgs);
		}

		// "size,dx,dy[,anchor]", e.g. "10,-16,+1" or ",-10"; an empty field keeps the default
		// (size -1, offset 0, the caller's anchor).
		public TextFormat LF(string spec) {
			string[] f = StringUtil.Split(spec, ",");
			return new TextFormat(Field(f, 0, -1), Field(f, 1, 0), Field(f, 2, 0), Field(f, 3, -1));
		}

		private static int Field(string[] f, int i, int def) {
			return i < f.Length && f[i].Length > 0 ? JInteger.ParseInt(f[i]) : def;
		}

		// Money: value is in units of 10,000 yen (万). The currency setting (sysSave_.ints[19])
		// 1 shows dollars at $100 a 万, in thousands; outside Japanese, yen in thousands.
		public static string YEN(string unit, long value) {
			if (AppData.GetInstance().sysSave_.ints[AppData.SYSSAVEI_CURRENCY] == 1) {
				return "$" + AppData.CommaSeparate(value / 10) + "k";
			}
			return Jp() ? AppData.CommaSeparate(value) + unit : "¥" + AppData.CommaSeparate(value * 10) + "k";
		}

		public static bool Jp() {
			return Language.Japanese();
		}

		// Puts form right above this one, so forms pushed one after another show in push order.
		public bool Push(FormBase form) {
			return FormManager.GetInstance().Push(this, form);
		}

		// Removes this form wherever it stands in the stack.
		public bool Pop() {
			return FormManager.GetInstance().Pop(this);
		}

		// The form keeps its labels; the top form's are on the keys, so a form opened under others
		// shows its labels when it is uncovered (Resume). They show from the next paint, so the key
		// press that changed them is not read against them.
		public void SetSoftLabel(string left, string right, string sideLeft, string sideRight) {
			softLabels_ = new string[] { left, right, sideLeft, sideRight };
			if (Active()) {
				Canvas.GetInstance().SetSoftLabel(left, right, sideLeft, sideRight);
			}
		}

		public override bool Resume() {
			if (softLabels_ != null) {
				SetSoftLabel(softLabels_[0], softLabels_[1], softLabels_[2], softLabels_[3]);
			}
			return base.Resume();
		}

		// A touch id is kind << 16 | value. Kinds 100 + n and 200 + n are the settings kept in
		// sysSave_.ints[n] and save_.ints[n] (SubForm.CONFIG_VALUES); for other kinds the given
		// default comes back.
		public virtual int GetTouchValue(int type, int index) {
			int[] ints = SettingInts(type);
			return ints == null ? index : ints[(type >> 16) % 100];
		}

		public virtual void SetTouchValue(int type, int value) {
			int[] ints = SettingInts(type);
			if (ints == null) {
				return;
			}
			int kind = type >> 16;
			ints[kind % 100] = value;
			if (kind == 200 + AppData.SAVEI_QUALITY) {
				ints[AppData.SAVEI_QUALITY2] = value;
			} else if (kind == 100 + AppData.SYSSAVEI_BGM_LEVEL || kind == 100 + AppData.SYSSAVEI_SE_LEVEL) {
				int channel = kind - 100 - AppData.SYSSAVEI_BGM_LEVEL;
				SoundPlayer.GetInstance().SetVolume(channel, value * 51);
				SoundPlayer.GetInstance().SetMute(channel, value == 0);
			} else if (kind == 100 + AppData.SYSSAVEI_SCREEN_ORIENTATION) {
				app_.SetOrientation(value);
			}
		}

		private static int[] SettingInts(int type) {
			int kind = type >> 16;
			AppData apdat = AppData.GetInstance();
			return kind / 100 == 1 ? apdat.sysSave_.ints : kind / 100 == 2 ? apdat.save_.ints : null;
		}

		// The touch id of a value choice: the kind of type with value in the low 16 bits.
		public static int Tv(int type, int value) {
			return type & -65536 | value & 65535;
		}

		public bool Active() {
			return AppData.GetInstance().IsTopForm(this);
		}

		// A window centred on the 240x240 area; returns {top, right, bottom, left} of the body under
		// the 16-pixel title bar, then the inner box inset by the spaces, in the same order. Flag 4
		// draws the box.
		internal virtual int[] DrawWindow(Graphics g, int width, int height, string title, int sideSpace, int topSpace, int bottomSpace, int barArwSpace, int flag) {
			AppData apdat = AppData.GetInstance();
			apdat.DrawWindow(g, width, height, 0, title);
			int top = 136 - height / 2, left = 120 - width / 2, bottom = top + height - 16;
			int[] r = { top, left + width, bottom, left, top + topSpace, left + width - sideSpace, bottom - bottomSpace, left + sideSpace };
			if ((flag & 4) != 0) {
				apdat.DrawBox(g, r[7], r[4], r[5], r[6]);
			}
			return r;
		}
	}
}
