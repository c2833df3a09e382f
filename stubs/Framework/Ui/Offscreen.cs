// Stand-in for the framework's offscreen render target (a Unity RenderTexture): an Image of the
// size the layout callback gives. `render` runs when the image is first asked for in a paint; its
// drawing replaces the image only if it returns true. The static layer is drawn by RenderStatics
// into its own image and placed under the rendered texts by the statics transform.
using System.Collections.Generic;
using kairo.unity.ui;

namespace kairo.unity.graphics {
	public class MeshManager {
		private Graphics g_;

		internal MeshManager(Graphics g) {
			g_ = g;
		}

		// Later draws lie in front of those with a lower depth.
		public void SetDepth(int depth, bool b) {
			g_.depth_ = depth;
		}
	}

	public class Offscreen {
		public delegate bool RenderMethod(Graphics g, Offscreen offscreen);
		public delegate void LayoutMethod(out int width, out int height, out Image.Format format, out Image.Filter filter);

		private RenderMethod render_, staticRender_;
		private Image image_, work_, statics_;
		private float[] transform_ = { 0, 0, 1, 1 };
		private int paint_ = -1;
		private bool empty_ = true;

		public static Offscreen CreateOffscreen(RenderMethod render, RenderMethod staticRender, LayoutMethod layout, int flags) {
			Offscreen o = new Offscreen();
			o.render_ = render;
			o.staticRender_ = staticRender;
			int w, h;
			Image.Format format;
			Image.Filter filter;
			layout(out w, out h, out format, out filter);
			o.image_ = new Image(w, h, format, filter);
			o.statics_ = new Image(w, h, format, filter);
			return o;
		}

		public bool IsEmpty {
			get { return empty_; }
		}

		public Image Image {
			get {
				Canvas canvas = Canvas.GetInstance();
				if (paint_ != canvas.paints_) {
					paint_ = canvas.paints_;
					Render();
				}
				return image_;
			}
		}

		public void Clear(int r, int g, int b, int a) {
			work_.texts_.Clear();
		}

		public void SetStaticsTransform(int x, int y, int z, float sx, float sy) {
			transform_ = new float[] { x, y, sx, sy };
		}

		public void RenderStatics() {
			statics_.texts_.Clear();
			staticRender_(statics_.GetGraphics(), this);
		}

		public void Dispose() {
			image_.Dispose();
			statics_.Dispose();
		}

		private void Render() {
			work_ = new Image(image_.GetWidth(), image_.GetHeight(), Image.Format.RGB, Image.Filter.NEAREST);
			if (!render_(work_.GetGraphics(), this)) {
				return;
			}
			Image done = new Image(image_.GetWidth(), image_.GetHeight(), Image.Format.RGB, Image.Filter.NEAREST);
			Graphics g = done.GetGraphics();
			g.DrawScaledImage(statics_, transform_[0], transform_[1], statics_.GetWidth() * transform_[2], statics_.GetHeight() * transform_[3], 0, 0, statics_.GetWidth(), statics_.GetHeight());
			done.texts_.AddRange(work_.texts_);
			image_.texts_ = done.texts_;
			empty_ = false;
		}
	}
}
