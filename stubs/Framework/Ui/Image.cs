// Stand-in for the framework image (a Unity texture): blank, of the size asked; it keeps the
// texts drawn into it through its Graphics so they show wherever the image is drawn.
using System.Collections.Generic;

namespace kairo.unity.ui {
	public class Image {
		public enum Format { RGB, BW_1BIT }
		public enum Filter { NEAREST }

		private int width_, height_;
		internal int transparentColor_;
		internal bool transparent_;
		internal List<DrawnText> texts_ = new List<DrawnText>();

		internal Image(int width, int height, Format format, Filter filter) {
			width_ = width;
			height_ = height;
		}

		public static Image CreateImage(int width, int height, Format format, Filter filter) {
			return new Image(width, height, format, filter);
		}

		public Graphics GetGraphics() {
			return new Graphics(this);
		}

		public int GetWidth() {
			return width_;
		}

		public int GetHeight() {
			return height_;
		}

		public void Dispose() {
			texts_.Clear();
		}

		public void SetTransparentColor(int rgb) {
			transparentColor_ = rgb;
		}

		// Texts in the transparent colour stay behind when the image is drawn.
		public void SetTransparentEnabled(bool enabled) {
			transparent_ = enabled;
		}

	}
}
