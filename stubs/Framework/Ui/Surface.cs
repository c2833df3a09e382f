// Stand-in for the framework's touch surface (the device's touch screen under Unity). The host has
// no touch screen: SurfaceManagerBase only follows the orientation asked of the application;
// TouchOption is the plain description of a touch area that the game's GameView registers.
using kairo.unity.ui;

namespace kairo.unity.surface {
	public class SurfaceManagerBase {
		public void CheckScreenRotation() {
			IApplication.GetCurrentApp().Rotate();
		}
	}

	public static class TouchConstants {
		// Touch types.
		public const int PUSH = 1;
		public const int SELECT = 2;
		public const int ON = 11;
		// Option flags.
		public const int PUSH_LEFT = 16;
		public const int PUSH_STAY = 64;
		public const int SELECT_BACK = 128;
		// Value kinds.
		public const int BTN_UP = 65553;
		public const int BTN_RIGHT = 65554;
		public const int RECT = 131072;
	}

	public class TouchOption {
		public int flag;
		public int[] scroll;
		public int[] drag;
		public int[] margin;
		public int extendValue;

		public static TouchOption Create() {
			return new TouchOption();
		}

		public static TouchOption Create(int flags) {
			TouchOption o = new TouchOption();
			o.flag = flags;
			return o;
		}

		public static TouchOption Create(int[] scrollSpec) {
			TouchOption o = new TouchOption();
			o.scroll = scrollSpec;
			return o;
		}

		public static TouchOption Drag(int stepX, int stepY) {
			TouchOption o = new TouchOption();
			o.drag = new int[] { stepX, stepY };
			return o;
		}

		public static TouchOption Drag(int x, int y, int w, int h, int stepsX, int stepsY) {
			TouchOption o = new TouchOption();
			o.drag = new int[] { stepsX, stepsY, x, y, w, h };
			return o;
		}

		public TouchOption Flag(int flags) {
			flag |= flags;
			return this;
		}

		public TouchOption Margin(int left, int top, int right, int bottom) {
			margin = new int[] { left, top, right, bottom };
			return this;
		}

		public TouchOption ExtendValues(int value) {
			extendValue = value;
			return this;
		}
	}
}
