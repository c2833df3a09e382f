// Java-port runtime: java.lang.Math.
using System;

namespace java.lang {
	public static class JMath {
		public static int Abs(int value) {
			return value < 0 ? -value : value;
		}

		public static float Abs(float value) {
			return Math.Abs(value);
		}
	}
}
