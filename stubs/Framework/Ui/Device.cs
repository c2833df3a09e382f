// Stand-ins for the device: the application (a 240x240 screen with no rotation sensor), the
// system dialog (no user answers it: it shows on the screen record and says no) and the game pad
// (none connected).
using System.Runtime.InteropServices;

namespace kairo.unity.ui {
	public class IApplication {
		private static IApplication app_ = new IApplication();
		private int requested_, orientation_;

		public static IApplication GetCurrentApp() {
			return app_;
		}

		public static string GetProperty(string key) {
			return key == "Platform" ? RuntimeInformation.OSDescription : null;
		}

		// The installed package of this (trial) build: the full version's id plus "l".
		public string GetPackageName() {
			return "local.colonyl";
		}

		// Orientation 1 is sideways; -1 follows the device, which stands upright (0).
		public bool IsSide() {
			return orientation_ == 1;
		}

		public void SetOrientation(int orientation) {
			requested_ = orientation;
			Rotate();
		}

		public int GetOrientation() {
			return orientation_;
		}

		public int GetWidth() {
			return Canvas.WIDTH;
		}

		public int GetHeight() {
			return Canvas.HEIGHT;
		}

		internal void Rotate() {
			orientation_ = requested_ < 0 ? 0 : requested_;
		}
	}

	public class Dialog {
		private const int NO = 8;
		private string title_, text_ = "";

		public Dialog(int type, string title) {
			title_ = title;
		}

		public void SetText(string text) {
			text_ = text;
		}

		public int Show() {
			Image img = new Image(Canvas.WIDTH, Canvas.HEIGHT, Image.Format.RGB, Image.Filter.NEAREST);
			Graphics g = img.GetGraphics();
			g.DrawString("[" + title_ + "]", Canvas.WIDTH / 2, 80, Graphics.HCENTER);
			g.DrawString(text_, Canvas.WIDTH / 2, 100, Graphics.HCENTER);
			Canvas.GetInstance().dialogs_.AddRange(img.texts_);
			return NO;
		}
	}

	public class GamePad {
		private static GamePad instance_ = new GamePad();

		public static GamePad GetInstance() {
			return instance_;
		}

		public int GetMode() {
			return 0;
		}
	}
}
