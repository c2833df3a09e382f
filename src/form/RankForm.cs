/*
 * Draws the clear-point and money high scores with their holders' names in a window, and pops
 * itself when soft label 3 is pressed.
 */
using kairo.unity.ui;
using main;

namespace form {
	/// <summary>
	/// ハイスコア: the clear-point and money high scores kept in the system save, with their holders.
	/// Back returns.
	/// </summary>
	public class RankForm : MyFormBase {
		private AppData apdat_;

		public RankForm() : base(AppData.FORMID_RANK) { }

		public override string ToString() {
			return "RankForm";
		}

		public override bool Init() {
			base.Init();
			// Update and Draw read apdat_, so Init must run before them.
			apdat_ = AppData.GetInstance();
			SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[3], null, null);
			return true;
		}

		public override bool Update() {
			base.Update();
			if (apdat_.IsPushSoftLabel(3)) {
				return Pop();
			}
			return true;
		}

		public override void Draw(Graphics g) {
			base.Draw(g);
			apdat_.DrawWindow(g, 220, 160, 40, "ハイスコア");
			g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			string[] labels = { "クリアポイント", "最高資金" };
			long[] scores = { apdat_.GetHighScore(), apdat_.GetMoneyHighScore() };
			string[] names = { apdat_.sysSave_.strs[AppData.SYSSAVES_HIGHSCORE_NAME], apdat_.sysSave_.strs[AppData.SYSSAVES_MONEY_HIGHSCORE_NAME] };
			for (int i = 0; i < labels.Length; i++) {
				// Rows are 50 px apart (y 80, then 130); each puts the label at y, the score at
				// y+16 and the name at y+32.
				int y = 80 + i * 50;
				g.DrawString(LT(labels[i]), 20, y);
				// Clear points print as a plain number; money goes through YEN, which picks the
				// currency format.
				g.DrawString(i == 0 ? AppData.CommaSeparate(scores[i]) : YEN("万円", scores[i]), 220, y + 16, PaintConstants.RIGHT);
				g.DrawString(names[i], 20, y + 32);
			}
		}
	}
}
