// Java-port runtime: boxed int and long (java.lang.Integer / Long), kept in Vector.
using System.Globalization;

namespace java.lang {
	/// <summary>
	/// Unlike Java's Integer, this has no value equality, so two boxes of one value compare
	/// unequal.
	/// </summary>
	public class JInteger {
		private readonly int value_;

		public JInteger(int value) {
			value_ = value;
		}

		public int IntValue() {
			return value_;
		}

		public static int ParseInt(string s) {
			return int.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}

	public class JLong {
		private readonly long value_;

		public JLong(long value) {
			value_ = value;
		}

		public long LongValue() {
			return value_;
		}

		public static long ParseLong(string s) {
			return long.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}
}
