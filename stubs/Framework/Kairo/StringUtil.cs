// Framework replacement: kairo.unity.util.StringUtil, string helpers.
using System;

namespace kairo.unity.util {
	public static class StringUtil {
		public static string Replace(string src, string key, string value) {
			return src.Replace(key, value, StringComparison.Ordinal);
		}

		// Replaces <0>, <1>, ... with the TAB-separated fields of args.
		public static string Replace(string src, string args) {
			string[] fields = Split(args, "\t");
			for (int i = 0; i < fields.Length; i++) {
				src = Replace(src, "<" + i + ">", fields[i]);
			}
			return src;
		}

		// Every field is kept, empty ones included; "" gives no field at all.
		public static string[] Split(string src, string separator) {
			if (src.Length == 0) {
				return new string[0];
			}
			return src.Split(separator, StringSplitOptions.None);
		}

		// Right-aligns src in width, padding on the left with pad; cut keeps only the last width
		// characters of a longer text.
		public static string FormatString(string src, int width, char pad = ' ', bool cut = false) {
			src = src.PadLeft(width, pad);
			return cut ? src.Substring(src.Length - width) : src;
		}
	}
}
