// Stand-in for the renderer's text (fonts and text layout): Font has fixed metrics (full-width
// characters are `size` wide, the rest half that); TextLayout wraps, breaks at `<br>`/`\n`, drops
// `<co=RRGGBB>` colour tags (their colour is not recorded) and reveals its text a few characters a frame.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace kairo.unity.ui {
	public class Font {
		internal const int DEFAULT_SIZE = 12;
		private static readonly Regex tags_ = new Regex("<co=[0-9A-Fa-f]{6}>|</co>");
		private int size_;

		internal Font(int size) {
			size_ = size;
		}

		public int StringWidth(string s) {
			return (int)StringWidthF(s);
		}

		public float StringWidthF(string s) {
			float max = 0;
			foreach (string line in Lines(s)) {
				float w = 0;
				foreach (char c in line) {
					w += CharWidth(c);
				}
				max = System.Math.Max(max, w);
			}
			return max;
		}

		public int GetHeight() {
			return size_;
		}

		public int GetSize() {
			return size_;
		}

		public void SetSize(int size) {
			size_ = size;
		}

		internal float CharWidth(char c) {
			return (c < 0x1100 || (0xFF61 <= c && c <= 0xFF9F)) ? size_ / 2f : size_;
		}

		internal static string[] Lines(string s) {
			return tags_.Replace(s, "").Replace("<br>", "\n").Split('\n');
		}
	}

	public class TextFormat {
		private int font_, dx_, dy_;
		internal int anchor_ = -1;

		public TextFormat(int fontSize, int dx, int dy) {
			font_ = fontSize;
			dx_ = dx;
			dy_ = dy;
		}

		// The anchor Graphics.DrawString uses with this format in place of the caller's (-1: the caller's).
		public TextFormat(int fontSize, int dx, int dy, int anchor) : this(fontSize, dx, dy) {
			anchor_ = anchor;
		}

		public int GetFont() {
			return font_;
		}

		public float GetX(float x) {
			return x + dx_;
		}

		public float GetY(float y) {
			return y + dy_;
		}
	}

	public class TextLayout {
		public const int BASE_HEAD = 0;
		public const int BASE_BASE = 1;
		public const int HEAD_HEAD = 2;
		private const int CHARS_PER_FRAME = 2;

		private int width_ = 240, height_ = 240, lineSpace_, fontSize_ = Font.DEFAULT_SIZE, color_;
		private string text_ = "";
		private List<string> lines_ = new List<string>();
		private int total_, shown_;

		public void SetSize(int w, int h) {
			width_ = w;
			height_ = h;
			Layout();
		}

		public void SetLineSpace(int space) {
			lineSpace_ = space;
		}

		public void SetFontSize(int size) {
			fontSize_ = size;
			Layout();
		}

		public void SetColor(int color) {
			color_ = color;
		}

		public void SetText(string text) {
			text_ = text;
			shown_ = 0;
			Layout();
		}

		public string GetText() {
			return text_;
		}

		public void Flush() {
			shown_ = total_;
		}

		public void Frame() {
			shown_ = System.Math.Min(total_, shown_ + CHARS_PER_FRAME);
		}

		public bool IsEnd() {
			return shown_ >= total_;
		}

		public void Draw(Graphics g, int x, int y) {
			Draw(g, x, y, 0);
		}

		// Draws the characters revealed so far; lines scrolled out of the box are left out.
		public void Draw(Graphics g, int x, int y, int scroll) {
			Font f = g.GetFont();
			int size = f.GetSize(), color = g.GetColor();
			f.SetSize(fontSize_);
			g.SetColor(color_);
			int step = fontSize_ + lineSpace_, left = shown_;
			for (int i = 0; i < lines_.Count && left > 0; i++) {
				string line = lines_[i];
				int top = i * step - scroll;
				if (0 <= top && top + step <= height_) {
					g.DrawString(left < line.Length ? line.Substring(0, left) : line, x, y + top);
				}
				left -= line.Length;
			}
			f.SetSize(size);
			g.SetColor(color);
		}

		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int vAlign) {
			Put(g, text, x, y, w, h, color, lineSpace, vAlign == BASE_BASE ? 32 : 0);
		}

		public static void Draw(TextFormat tf, Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int anchor) {
			Font f = g.GetFont();
			int size = f.GetSize();
			if (tf != null && tf.GetFont() != -1) {
				f.SetSize(tf.GetFont());
			}
			Put(g, text, tf == null ? x : tf.GetX(x), tf == null ? y : tf.GetY(y), w, h, color, lineSpace, anchor);
			f.SetSize(size);
		}

		public static void Draw(TextFormat tf, Graphics g, string text, int x, int y, int color, int anchor) {
			Draw(tf, g, text, x, y, -1, -1, color, 0, anchor);
		}

		// Wrapped lines placed by the anchor inside the box (w, h), or around (x, y) when -1.
		private static void Put(Graphics g, string text, float x, float y, int w, int h, int color, int lineSpace, int anchor) {
			Font f = g.GetFont();
			float ax = x + ((anchor & 2) != 0 ? w / 2f : (anchor & 4) != 0 ? w : 0) * (w < 0 ? 0 : 1);
			float ay = y + ((anchor & 32) != 0 ? h / 2f : (anchor & 64) != 0 ? h : 0) * (h < 0 ? 0 : 1);
			int old = g.GetColor();
			g.SetColor(color);
			g.Record(string.Join("\n", Wrap(text, w, f)), ax, ay, anchor, f.GetSize(), lineSpace);
			g.SetColor(old);
		}

		private void Layout() {
			lines_ = Wrap(text_, width_, new Font(fontSize_));
			total_ = 0;
			foreach (string line in lines_) {
				total_ += line.Length;
			}
			shown_ = System.Math.Min(shown_, total_);
		}

		// Breaks at the width; a Latin word that does not fit moves to the next line whole.
		private static List<string> Wrap(string text, int width, Font f) {
			List<string> result = new List<string>();
			foreach (string s in Font.Lines(text)) {
				string line = "";
				foreach (char c in s) {
					if (0 < width && line.Length > 0 && f.StringWidthF(line + c) > width) {
						int sp = line.LastIndexOf(' ');
						if (c != ' ' && c < 0x80 && sp > 0) {
							result.Add(line.Substring(0, sp));
							line = line.Substring(sp + 1);
						} else {
							result.Add(line);
							line = "";
							if (c == ' ') {
								continue;
							}
						}
					}
					line += c;
				}
				result.Add(line);
			}
			return result;
		}
	}
}
