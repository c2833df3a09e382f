// Java-port runtime: java.lang.System and Thread.
// JSystem.CurrentTimeMillis is the engine clock stand-in: it starts at the real time and moves only
// when the host calls Advance (once a frame) or when JThread.Sleep is called, so frame waits end at once.
using System;

namespace java.lang {
	public static class JSystem {
		private static long now_ = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

		public static long CurrentTimeMillis() {
			return now_;
		}

		public static void Advance(long ms) {
			now_ += ms;
		}

		public static void Arraycopy(Array src, int srcPos, Array dst, int dstPos, int length) {
			Array.Copy(src, srcPos, dst, dstPos, length);
		}

		public static void Gc() {
			GC.Collect();
		}
	}

	public static class JThread {
		// Moves the stand-in clock on by at least 1 ms, so busy-wait loops on the clock end.
		public static void Sleep(long ms) {
			JSystem.Advance(Math.Max(ms, 1L));
		}
	}
}
