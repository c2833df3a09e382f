// Framework replacement: kairo.unity.util BitUtil (flag bits), Log (to stderr), Language.
using System;

namespace kairo.unity.util {
	public static class BitUtil {
		public static bool Check(int value, int mask) {
			return (value & mask) != 0;
		}

		public static int Off(int value, int mask) {
			return value & ~mask;
		}
	}

	public static class Log {
		public static void Info(object message) {
			Console.Error.WriteLine(message);
		}

		public static void Info(string message, object detail) {
			Console.Error.WriteLine(detail == null ? message : message + " " + detail);
		}
	}

	public static class Language {
		// The game runs in its Japanese version.
		public static bool Japanese() {
			return true;
		}
	}
}
