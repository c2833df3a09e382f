namespace panel {
	/// <summary>
	/// The text-entry panel: a title, the initial text and the maximum length. Show hands the typed
	/// text, or null when cancelled, to the callback.
	/// </summary>
	public class MainPanel : kfw.panel.MainPanel {
		public MainPanel() : this("", "") {
		}

		public MainPanel(string title, string text) : this(title, text, 16) {
		}

		public MainPanel(string title, string text, int maxLength) : base(title, text, maxLength) {
		}
	}
}
