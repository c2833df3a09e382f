// Stand-in for the framework canvas (the device screen, keys and soft keys under Unity): the host
// sets the keys held for each frame; painting records texts (see Graphics) and the last painted
// frame is kept for the host; the browser and the vibrator print what they were asked (the
// browser also keeps the address for the host).
using System;
using System.Collections.Generic;
using kairo.unity.surface;

namespace kairo.unity.ui {
	public class Canvas {
		public const int KEY_LEFT = 65536;
		public const int KEY_UP = 131072;
		public const int KEY_RIGHT = 262144;
		public const int KEY_DOWN = 524288;
		public const int KEY_FIRE = 1048576;
		public const int KEY_SOFT1 = 1 << 21;
		public const int KEY_SOFT2 = 1 << 22;
		internal const int WIDTH = 240, HEIGHT = 240;

		private static Canvas instance_;
		private static string browserUrl_;
		private int input_, state_, pulse_, repeat_;
		private int[] held_ = new int[32];
		private bool fresh_;
		private string[] labels_ = new string[4], shown_ = new string[4];
		private Image screen_ = new Image(WIDTH, HEIGHT, Image.Format.RGB, Image.Filter.NEAREST);
		private DrawnText[] lastFrame_ = new DrawnText[0];
		internal List<DrawnText> dialogs_ = new List<DrawnText>();
		internal int paints_;
		private bool linearFilter_;
		private SurfaceManagerBase surface_;

		public static Canvas GetInstance() {
			if (instance_ == null) {
				instance_ = new Canvas();
			}
			return instance_;
		}

		public static void OpenBrowser(string url) {
			browserUrl_ = url;
			Console.WriteLine("[browser] " + url);
		}

		public static string GetBrowserUrl() {
			return browserUrl_;
		}

		public static void Vibrator(long ms) {
			Console.WriteLine("[vibrator] " + ms + "ms");
		}

		public void SetKeyInput(int bits) {
			input_ = bits;
			fresh_ = true;
		}

		// Latches the keys given for this frame; latching again in the same frame adds no pulse.
		// A held key repeats on its first frame, then every 2 frames from the 9th.
		public void DecideKeyState() {
			int prev = state_;
			state_ = input_;
			pulse_ = state_ & ~prev;
			repeat_ = pulse_;
			if (!fresh_) {
				return;
			}
			fresh_ = false;
			for (int i = 0; i < 32; i++) {
				held_[i] = (state_ >> i & 1) != 0 ? held_[i] + 1 : 0;
				if (held_[i] >= 9 && (held_[i] - 9) % 2 == 0) {
					repeat_ |= 1 << i;
				}
			}
		}

		public bool CheckKeyPulse(int mask) {
			return (pulse_ & mask) != 0;
		}

		public bool CheckKeyRepeat(int mask) {
			return (repeat_ & mask) != 0;
		}

		public bool CheckKeyState(int mask) {
			return (state_ & mask) != 0;
		}

		public void ClearKeyBuffer() {
			pulse_ = 0;
			repeat_ = 0;
		}

		public Graphics BeginPaint() {
			paints_++;
			screen_.texts_.Clear();
			return new Graphics(screen_);
		}

		public void EndPaint() {
			UpdateSoftLabel();
			List<DrawnText> frame = new List<DrawnText>(screen_.texts_);
			frame.AddRange(dialogs_);
			dialogs_.Clear();
			lastFrame_ = frame.ToArray();
		}

		// The texts of the last painted frame, in draw order.
		public DrawnText[] GetLastFrame() {
			return lastFrame_;
		}

		public SurfaceManagerBase GetSurfaceManager() {
			if (surface_ == null) {
				surface_ = new SurfaceManagerBase();
			}
			return surface_;
		}

		public bool IsLinearFilterEnable() {
			return linearFilter_;
		}

		public void SetLinearFilterEnable(bool enable) {
			linearFilter_ = enable;
		}

		// Labels of the left and right soft keys and of the two side keys; shown from the next
		// UpdateSoftLabel or paint.
		public void SetSoftLabel(string left, string right, string sideLeft, string sideRight) {
			labels_ = new string[] { left, right, sideLeft, sideRight };
		}

		public void SetSoftLabel(int index, string label) {
			labels_[index] = label;
		}

		public void UpdateSoftLabel() {
			Array.Copy(labels_, shown_, shown_.Length);
		}

		public string GetSoftLabel(int index) {
			return shown_[index];
		}
	}
}
