using kairo.unity.ui;
using kairo.unity.surface;
using java.util;

namespace surface {
	/// <summary>
	/// The game screen: its size, the side soft-key width and the touch areas the forms register
	/// with AddTouch for each frame.
	/// </summary>
	public class GameView {
		private const int WIDTH = 240;
		private const int HEIGHT = 240;

		private static GameView instance_;

		public int lastTouchX;
		public int lastTouchY;

		private Vector touches_ = new Vector();
		private int touchFrame_ = -1;

		public static GameView GetInstance() {
			if (instance_ == null) {
				instance_ = new GameView();
			}
			return instance_;
		}

		public int GetGameWidth() {
			return WIDTH;
		}

		public int GetGameHeight() {
			return HEIGHT;
		}

		public int GetSideSoftWidth() {
			return 0;
		}

		public float GetScaleRatio() {
			return 1f;
		}

		/// <summary>
		/// True when a touch of the given area began this frame; this device has no touch panel.
		/// </summary>
		public bool CheckFirstTouch(int type) {
			return false;
		}

		public void ClearTouchComponent() {
			touches_.RemoveAllElements();
		}

		/// <summary>
		/// Registers an area {type, x, y, w, h, value}; the areas of an earlier frame are dropped.
		/// </summary>
		private static void Add(Graphics g, int type, int x, int y, int w, int h, int value, TouchOption option) {
			GameView view = GetInstance();
			int frame = form.FormManager.GetInstance().loopCounter_;
			if (view.touchFrame_ != frame) {
				view.ClearTouchComponent();
				view.touchFrame_ = frame;
			}
			if (g != null) {
				x += g.GetOriginX();
				y += g.GetOriginY();
			}
			view.touches_.AddElement(new object[] { new int[] { type, x, y, w, h, value }, option });
		}

		public static void AddTouch(int type) {
			Add(null, type, 0, 0, WIDTH, HEIGHT, 0, null);
		}

		public static void AddTouch(int type, TouchOption option) {
			Add(null, type, 0, 0, WIDTH, HEIGHT, 0, option);
		}

		public static void AddTouch(int type, int value, TouchOption option) {
			Add(null, type, 0, 0, WIDTH, HEIGHT, value, option);
		}

		public static void AddTouch(Graphics g, int type, int x, int y, int w, int h) {
			Add(g, type, x, y, w, h, 0, null);
		}

		public static void AddTouch(Graphics g, int type, int x, int y, int w, int h, int value) {
			Add(g, type, x, y, w, h, value, null);
		}

		public static void AddTouch(Graphics g, int type, int x, int y, int w, int h, int value, TouchOption option) {
			Add(g, type, x, y, w, h, value, option);
		}

		public static void AddTouch(Graphics g, int type, int x, int y, Seb seb, int frame, int value) {
			AddTouch(g, type, x, y, seb, frame, value, null);
		}

		public static void AddTouch(Graphics g, int type, int x, int y, Seb seb, int frame, int value, TouchOption option) {
			int[] rect = seb.GetBoundingRect();
			Add(g, type, x + rect[0], y + rect[1], rect[2], rect[3], value, option);
		}
	}
}
