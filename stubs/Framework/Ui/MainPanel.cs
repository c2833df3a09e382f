// Stand-in for the framework's text-entry panel (a native input dialog on the device): Show
// leaves the panel open until the host answers it (`text` command); null means cancelled.
using kairo.unity.ui;

namespace kfw.panel {
	public class MainPanel {
		public delegate void OnFinishMethod(string text);

		private static MainPanel showing_;
		private string title_, text_;
		private int maxLength_;
		private OnFinishMethod onFinish_;

		public MainPanel(string title, string text, int maxLength) {
			title_ = title;
			text_ = text;
			maxLength_ = maxLength;
		}

		public void Show(Canvas canvas, OnFinishMethod onFinish) {
			onFinish_ = onFinish;
			showing_ = this;
		}

		public static MainPanel GetShowing() {
			return showing_;
		}

		public string GetTitle() {
			return title_;
		}

		public string GetText() {
			return text_;
		}

		// Longer answers are cut to the panel's maximum length (0 = no limit).
		public void Answer(string text) {
			showing_ = null;
			if (text != null && 0 < maxLength_ && maxLength_ < text.Length) {
				text = text.Substring(0, maxLength_);
			}
			onFinish_(text);
		}
	}
}
