// Stand-in for the framework's kairo.unity.ui.Http: there is no server, so every connection fails
// with an IOException carrying an error text, which GetErrorText then returns.
using System.IO;

namespace kairo.unity.ui {
	public static class Http {
		private static string errorText_;

		public static void Connect(string url, byte[] data, bool post) {
			errorText_ = "サーバーに接続\nできませんでした";
			throw new IOException(errorText_ + " (" + url + ")");
		}

		// The text of the last failed connection, or null.
		public static string GetErrorText() {
			return errorText_;
		}
	}
}
