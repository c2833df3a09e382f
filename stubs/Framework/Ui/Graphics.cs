// Stand-in for the framework renderer (kairo.unity.ui.Graphics over Unity meshes): nothing is
// drawn; every string drawn is recorded as (x, y, text) in device coordinates into the target
// Image, and the texts inside an Image travel with it when it is drawn. Shapes leave no record.
using System;
using System.Collections.Generic;
using kairo.unity.graphics;

namespace kairo.unity.ui {
	public class DrawnText {
		public readonly int x;
		public readonly int y;
		public readonly string text;
		internal readonly int depth;
		internal readonly int color;
		internal int right = int.MinValue;

		internal DrawnText(int x, int y, string text, int depth, int color) {
			this.x = x;
			this.y = y;
			this.text = text;
			this.depth = depth;
			this.color = color;
		}
	}

	public static class PaintConstants {
		public const int HCENTER = 2;
		public const int RIGHT = 4;
	}

	public class Matrix {
		internal float sx_, sy_, ox_, oy_;

		public static Matrix ScaleTemporary(float sx, float sy, float ox, float oy) {
			Matrix m = new Matrix();
			m.sx_ = sx;
			m.sy_ = sy;
			m.ox_ = ox;
			m.oy_ = oy;
			return m;
		}
	}

	public class Graphics {
		public const int HCENTER = 2;
		private const int RIGHT = 4, VCENTER = 32, BOTTOM = 64;

		private Image image_;
		private int ox_, oy_;
		private List<int[]> origins_ = new List<int[]>();
		private List<int[]> locals_ = new List<int[]>();
		private List<Matrix> matrices_ = new List<Matrix>();
		private float[] clip_;
		private int color_;
		private int renderMode_, renderAlpha_ = 255;
		private int flip_;
		internal int depth_;
		private Font font_ = new Font(Font.DEFAULT_SIZE);
		private MeshManager mesh_;

		internal Graphics(Image image) {
			image_ = image;
			mesh_ = new MeshManager(this);
			ClearClip();
		}

		public static int GetColorOfRGB(int r, int g, int b) {
			return (r & 255) << 16 | (g & 255) << 8 | (b & 255);
		}

		public static float[] GetAnchorPositionF(float x, float y, float w, int h, int anchor) {
			if ((anchor & HCENTER) != 0) {
				x -= w / 2f;
			} else if ((anchor & RIGHT) != 0) {
				x -= w;
			}
			if ((anchor & VCENTER) != 0) {
				y -= h / 2f;
			} else if ((anchor & BOTTOM) != 0) {
				y -= h;
			}
			return new float[] { x, y };
		}

		public void SetColor(int rgb) {
			color_ = rgb;
		}

		public void SetColor(int r, int g, int b) {
			color_ = GetColorOfRGB(r, g, b);
		}

		public int GetColor() {
			return color_;
		}

		public void SetRenderMode() {
			SetRenderMode(0, 255, 0);
		}

		public void SetRenderMode(int mode, int alpha) {
			SetRenderMode(mode, alpha, 255 - alpha);
		}

		public void SetRenderMode(int mode, int a, int b) {
			renderMode_ = mode;
			renderAlpha_ = a;
		}

		public void SetFlipMode(int mode) {
			flip_ = mode;
		}

		public void SetClip(float x, float y, float w, float h) {
			float[] a = Map(x, y), b = Map(x + w, y + h);
			clip_ = new float[] { a[0], a[1], b[0], b[1] };
		}

		public void ClearClip() {
			clip_ = new float[] { 0, 0, image_.GetWidth(), image_.GetHeight() };
		}

		public void SetOrigin(int x, int y) {
			ox_ = x;
			oy_ = y;
		}

		public int GetOriginX() {
			return ox_;
		}

		public int GetOriginY() {
			return oy_;
		}

		public void PushOrigin(int x, int y, bool relative) {
			origins_.Add(new int[] { ox_, oy_ });
			ox_ = relative ? ox_ + x : x;
			oy_ = relative ? oy_ + y : y;
		}

		public void PopOrigin() {
			int[] o = origins_[origins_.Count - 1];
			origins_.RemoveAt(origins_.Count - 1);
			ox_ = o[0];
			oy_ = o[1];
		}

		public void PushMatrix(Matrix m) {
			matrices_.Add(m);
		}

		public void PopMatrix() {
			matrices_.RemoveAt(matrices_.Count - 1);
		}

		// Turns the point (x, y) under the current origin into the coordinates of the pushed
		// matrices and draws from there with no origin until EndLocalCoordination.
		public void BeginLocalCoordination(ref int x, ref int y) {
			locals_.Add(new int[] { ox_, oy_ });
			float px = x + ox_, py = y + oy_;
			for (int i = 0; i < matrices_.Count; i++) {
				Matrix m = matrices_[i];
				px = m.ox_ + (px - m.ox_) / m.sx_;
				py = m.oy_ + (py - m.oy_) / m.sy_;
			}
			x = (int)px;
			y = (int)py;
			ox_ = 0;
			oy_ = 0;
		}

		public void EndLocalCoordination() {
			int[] o = locals_[locals_.Count - 1];
			locals_.RemoveAt(locals_.Count - 1);
			ox_ = o[0];
			oy_ = o[1];
		}

		public void FillRect(float x, float y, float w, float h) {
		}

		public void DrawRect(float x, float y, float w, float h) {
		}

		public void DrawLine(float x1, float y1, float x2, float y2) {
		}

		public void DrawLine(float x1, float y1, float x2, float y2, float width) {
		}

		public void DrawArc(int x, int y, int w, int h, int start, int arc, float width) {
		}

		public void FillArc(int x, int y, int w, int h, int start, int arc) {
		}

		public void DrawImage(Image img, float x, float y) {
			DrawScaledImage(img, x, y, img.GetWidth(), img.GetHeight(), 0, 0, img.GetWidth(), img.GetHeight());
		}

		public void DrawImage(Image img, float x, float y, int sx, int sy, int w, int h) {
			DrawScaledImage(img, x, y, w, h, sx, sy, w, h);
		}

		// Carries the texts inside the source rectangle over to where the image lands.
		public void DrawScaledImage(Image img, float dx, float dy, float dw, float dh, int sx, int sy, int sw, int sh) {
			if (sw == 0 || sh == 0) {
				return;
			}
			foreach (DrawnText t in img.texts_.ToArray()) {
				if (sx <= t.x && t.x < sx + sw && sy <= t.y && t.y < sy + sh && !(img.transparent_ && t.color == img.transparentColor_)) {
					float rx = (flip_ & 1) != 0 ? sx + sw - t.x : t.x - sx;
					float ry = (flip_ & 2) != 0 ? sy + sh - t.y : t.y - sy;
					Add(t.text, dx + rx * dw / sw, dy + ry * dh / sh, 1, 1, t.color);
				}
			}
		}

		public void DrawString(string s, float x, float y) {
			DrawString(s, x, y, 0);
		}

		public void DrawString(string s, float x, float y, int anchor) {
			Record(s, x, y, anchor, font_.GetSize());
		}

		public void DrawString(int value, int x, int y, int anchor) {
			DrawString(value.ToString(), x, y, anchor);
		}

		public void DrawString(TextFormat tf, string s, float x, float y) {
			DrawString(tf, s, x, y, 0);
		}

		public void DrawString(TextFormat tf, string s, float x, float y, int anchor) {
			if (tf == null) {
				DrawString(s, x, y, anchor);
			} else {
				Record(s, tf.GetX(x), tf.GetY(y), tf.anchor_ == -1 ? anchor : tf.anchor_, tf.GetFont() == -1 ? font_.GetSize() : tf.GetFont());
			}
		}

		public void DrawString2(TextFormat tf, string s, int x, int y) {
			DrawString(tf, s, x, y, 0);
		}

		public void DrawString2(TextFormat tf, string s, int x, int y, int anchor) {
			DrawString(tf, s, x, y, anchor);
		}

		public void DrawString2(string s, float x, int y, int anchor) {
			DrawString(s, x, y, anchor);
		}

		public void DrawStringBold(string s, int x, int y, int outlineColor, int anchor) {
			DrawString(s, x, y, anchor);
		}

		public Font GetFont() {
			return font_;
		}

		public Font GetFont(string name) {
			return font_;
		}

		public MeshManager GetMeshManager() {
			return mesh_;
		}

		public void Dispose(bool withImage) {
			if (withImage) {
				image_.Dispose();
			}
			image_ = null;
		}

		// Splits the text into lines (`\n`, `<br>`), anchors each line in the block and records it.
		internal void Record(string s, float x, float y, int anchor, int size, int lineSpace = 2) {
			Font f = new Font(size);
			string[] lines = Font.Lines(s);
			int step = f.GetHeight() + lineSpace;
			int total = lines.Length * step - lineSpace;
			for (int i = 0; i < lines.Length; i++) {
				float w = f.StringWidthF(lines[i]);
				float[] p = GetAnchorPositionF(x, y, w, total, anchor);
				Add(lines[i], p[0], p[1] + i * step, w, f.GetHeight(), color_);
			}
		}

		// A labelled sprite's alt text. Labels drawn side by side on one line join into one text,
		// so the digits of a number font read as the number.
		internal void DrawLabel(string label, float x, float y, float w) {
			List<DrawnText> list = image_.texts_;
			float[] a = Map(x, y), b = Map(x + w, y);
			DrawnText last = list.Count > 0 ? list[list.Count - 1] : null;
			if (last != null && last.y == (int)Math.Floor(a[1]) && Math.Abs(last.right - a[0]) <= 3) {
				list[list.Count - 1] = new DrawnText(last.x, last.y, last.text + label, last.depth, last.color);
				list[list.Count - 1].right = (int)b[0];
				return;
			}
			int count = list.Count;
			Add(label, x, y, w, 1, color_);
			if (list.Count > count && list[list.Count - 1].text == label) {
				list[list.Count - 1].right = (int)b[0];
			}
		}

		private void Add(string text, float x, float y, float w, float h, int color) {
			// A fully transparent blend (mode 1, alpha 0) shows nothing.
			if (text.Length == 0 || renderMode_ == 1 && renderAlpha_ == 0) {
				return;
			}
			float[] a = Map(x, y), b = Map(x + w, y + h);
			if (b[0] <= clip_[0] || clip_[2] <= a[0] || b[1] <= clip_[1] || clip_[3] <= a[1]) {
				return;
			}
			List<DrawnText> list = image_.texts_;
			int i = list.Count;
			while (i > 0 && list[i - 1].depth > depth_) {
				i--;
			}
			list.Insert(i, new DrawnText((int)Math.Floor(a[0]), (int)Math.Floor(a[1]), text, depth_, color));
		}

		private float[] Map(float x, float y) {
			float px = x + ox_, py = y + oy_;
			for (int i = matrices_.Count - 1; i >= 0; i--) {
				Matrix m = matrices_[i];
				px = m.ox_ + (px - m.ox_) * m.sx_;
				py = m.oy_ + (py - m.oy_) * m.sy_;
			}
			return new float[] { px, py };
		}
	}
}
