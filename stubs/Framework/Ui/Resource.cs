// Stand-in for the framework resource bundles (art and sound packed by the original tools): a
// resource record is plain text listing blank images, sprite sets and sounds (res/records/*.txt:
// "img W H", "seb FRAMES W H IMAGE [ALT]", "snd FRAMES", "*N" repeats a line, "@NAME" starts a
// named section); sprites draw their blank images through Graphics.
using System.Collections.Generic;
using System.Text;

namespace kairo.unity.ui {
	public class ResourceManager {
		public Image[] img = new Image[0];
		public Seb[] seb = new Seb[0];
		public Sound[] sound = new Sound[0];
		private string imgName_, sebName_;

		public ResourceManager(string imgName, string sebName, string a, string b, string c, string d, string e) {
			imgName_ = imgName ?? "";
			sebName_ = sebName ?? "";
		}

		public void Load(byte[] data, int flags) {
			Dictionary<string, List<string[]>> sections = new Dictionary<string, List<string[]>>();
			List<string[]> cur = sections[""] = new List<string[]>();
			foreach (string raw in Encoding.UTF8.GetString(data).Split('\n')) {
				string line = raw.Trim();
				if (line.Length == 0 || line[0] == '#') {
					continue;
				}
				if (line[0] == '@') {
					cur = sections[line.Substring(1).Trim()] = new List<string[]>();
					continue;
				}
				int n = 1, star = line.LastIndexOf('*');
				if (star >= 0) {
					n = int.Parse(line.Substring(star + 1));
					line = line.Substring(0, star);
				}
				string[] f = line.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < n; i++) {
					cur.Add(f);
				}
			}
			List<Image> imgs = new List<Image>();
			foreach (string[] f in sections[imgName_]) {
				if (f[0] == "img") {
					imgs.Add(new Image(int.Parse(f[1]), int.Parse(f[2]), Image.Format.RGB, Image.Filter.NEAREST));
				}
			}
			List<Seb> sebs = new List<Seb>();
			foreach (string[] f in sections[sebName_]) {
				if (f[0] == "seb") {
					sebs.Add(new Seb(this, int.Parse(f[1]), int.Parse(f[2]), int.Parse(f[3]), int.Parse(f[4]), f.Length > 5 ? f[5] : null));
				}
			}
			List<Sound> sounds = new List<Sound>();
			foreach (string[] f in sections[""]) {
				if (f[0] == "snd") {
					sounds.Add(new Sound(sounds.Count, int.Parse(f[1])));
				}
			}
			img = imgs.ToArray();
			seb = sebs.ToArray();
			sound = sounds.ToArray();
		}

		public void Dispose() {
			foreach (Sound s in sound) {
				s.Stop();
			}
			foreach (Image i in img) {
				i.Dispose();
			}
		}

		public void DrawSeb(Graphics g, float x, float y, int index) {
			seb[index].Draw(g, x, y, img);
		}

		public void DrawSeb(Graphics g, float x, float y, int index, int frame) {
			seb[index].DrawFrame(g, x, y, img, frame);
		}
	}

	public class Seb {
		private static int[] clip_;
		private ResourceManager manager_;
		private int[][][] frames_;
		private int[] rect_;
		private int frame_;
		private string[] labels_;

		// label: the placeholder art's alt text, recorded where the sprite is drawn (e.g. a cursor);
		// "a|b|…" gives each frame its own (e.g. the digits of a number font).
		internal Seb(ResourceManager manager, int frames, int w, int h, int image, string label) {
			manager_ = manager;
			labels_ = label == null ? new string[0] : label.Split('|');
			frames_ = new int[frames][][];
			for (int i = 0; i < frames; i++) {
				frames_[i] = new int[][] { new int[] { 0, image, 0, 0, w, h, 0, 0, 0, 0 } };
			}
			rect_ = new int[] { 0, 0, w, h };
		}

		public static void SetClip(int x, int y, int w, int h) {
			clip_ = new int[] { x, y, x + w, y + h };
		}

		public static void ClearClip() {
			clip_ = null;
		}

		public void Draw(Graphics g, float x, float y, Image[] imgs) {
			DrawFrame(g, x, y, imgs, frame_, -1);
		}

		// frame -1 is the current animation frame.
		public void Draw(Graphics g, float x, float y, Image[] imgs, int frame) {
			DrawFrame(g, x, y, imgs, frame < 0 ? frame_ : frame, -1);
		}

		public void DrawFrame(Graphics g, float x, float y, Image[] imgs, int frame) {
			DrawFrame(g, x, y, imgs, frame, -1);
		}

		// layer -1 draws every sprite of the frame; sprites outside the Seb clip are skipped. A
		// frame outside the Seb's frames draws nothing.
		public void DrawFrame(Graphics g, float x, float y, Image[] imgs, int frame, int layer) {
			if (frame < 0 || frame >= frames_.Length) {
				return;
			}
			int[][] sprites = frames_[frame];
			for (int i = 0; i < sprites.Length; i++) {
				int[] sp = sprites[i];
				float sx = x + sp[6], sy = y + sp[7];
				if (sp[1] < 0 || (layer >= 0 && layer != i) || (clip_ != null && (sx + sp[4] <= clip_[0] || clip_[2] <= sx || sy + sp[5] <= clip_[1] || clip_[3] <= sy))) {
					continue;
				}
				g.DrawImage(imgs[sp[1]], sx, sy, sp[2], sp[3], sp[4], sp[5]);
				if (labels_.Length == 1 || frame < labels_.Length) {
					g.DrawLabel(labels_[labels_.Length == 1 ? 0 : frame], sx, sy, sp[4]);
				}
			}
		}

		public void Frame() {
			frame_ = (frame_ + 1) % frames_.Length;
		}

		public int GetMaxFrame() {
			return frames_.Length;
		}

		public int[][] GetSprites(int frame) {
			return frames_[frame];
		}

		public int[] GetSprite(int frame, int layer) {
			return frames_[frame][layer];
		}

		public int[] GetBoundingRect() {
			return rect_;
		}

		public ResourceManager GetManager() {
			return manager_;
		}
	}
}
