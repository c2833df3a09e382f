// Java-port runtime: java.lang.String helpers. StringEx also works as extension methods on string.
using System.Globalization;
using System.Text;

namespace java.lang {
	public static class JString {
		public static string ValueOf(int value) {
			return value.ToString(CultureInfo.InvariantCulture);
		}

		public static string ValueOf(long value) {
			return value.ToString(CultureInfo.InvariantCulture);
		}

		// Decodes UTF-8 bytes.
		public static string New(byte[] bytes) {
			return Encoding.UTF8.GetString(bytes);
		}
	}

	public static class StringEx {
		public static int Length(this string s) {
			return s.Length;
		}

		public static char CharAt(this string s, int index) {
			return s[index];
		}

		// Java substring: end is an index, not a length.
		public static string SubstringJ(this string s, int begin, int end) {
			return s.Substring(begin, end - begin);
		}

		public static byte[] GetBytes(this string s) {
			return Encoding.UTF8.GetBytes(s);
		}
	}
}
