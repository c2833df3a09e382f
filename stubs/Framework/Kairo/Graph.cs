// Framework replacement: kairo.unity.graph.Graph, tweening.
using System;

namespace kairo.unity.graph {
	public static class Graph {
		public static int Easing(int from, int to, int frames, int frame) {
			return Easing(from, to, frames, frame, 0);
		}

		// The value at frame (clamped to 0..frames) of a move from `from` to `to` over frames.
		// curve 0 is linear; a positive curve eases in (starts slow), a negative one eases out (ends
		// slow); its size is the strength in percent, 100 being fully quadratic.
		public static int Easing(int from, int to, int frames, int frame, int curve) {
			double t = frames <= 0 ? 1.0 : Math.Clamp((double)frame / frames, 0.0, 1.0);
			double eased = curve >= 0 ? t * t : 1.0 - (1.0 - t) * (1.0 - t);
			double strength = Math.Min(Math.Abs(curve), 100) / 100.0;
			t += (eased - t) * strength;
			return from + (int)Math.Round((to - from) * t);
		}
	}
}
