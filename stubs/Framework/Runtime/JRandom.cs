// Java-port runtime: java.util.Random (Java's 48-bit linear congruential generator).
namespace java.util {
	public class JRandom {
		private const long MULTIPLIER = 0x5DEECE66DL;
		private const long MASK = (1L << 48) - 1;
		private long seed_;

		public JRandom(int seed) {
			seed_ = (seed ^ MULTIPLIER) & MASK;
		}

		// Any int, negative ones included.
		public int NextInt() {
			seed_ = (seed_ * MULTIPLIER + 0xBL) & MASK;
			return (int)(seed_ >> 16);
		}
	}
}
