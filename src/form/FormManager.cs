/*
 * Singleton form manager that paces the frame loop, measures the real frame rate and watches which
 * form is on top. PreUpdate compares the current top form with the one recorded in the previous
 * update to delay or guard SubForms. Updated waits until the frame interval has passed, then
 * updates the FPS counters before handing back to the base class.
 */
namespace form {
	using java.lang;
	using kairo.common.cfg;
	using kairo.unity.ui;
	using main;

	public class FormManager : kairo.unity.form.FormManagerBase {
		private const int KEY_SLOW = 1024;

		private static FormManager instance_;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		internal FormManager() {
			this.oldTime_ = JSystem.CurrentTimeMillis();
			// Stored as 21, so pacing uses 1000 / 21 = 47 ms per frame.
			this.SetTargetFps(20);
			this.fps_ = 1;
			this.lastTopFormId_ = -1;
			this.lastTopFormType_ = -1;
		}

		/// <summary>
		/// このクラスのインスタンスを返します。
		/// </summary>
		public static FormManager GetInstance() {
			if (FormManager.instance_ == null) {
				FormManager.instance_ = new FormManager();
			}
			return FormManager.instance_;
		}

		/// <summary>
		/// 再開処理
		/// </summary>
		public override void Resume() {
			base.Resume();
		}

		/// <summary>
		/// 更新[更新前処理]
		/// </summary>
		protected override void PreUpdate() {
			base.PreUpdate();
			kairo.unity.form.FormBase topForm = base.GetTopForm();
			// サブフォーム誤操作回避処理
			if (topForm.GetId() == AppData.FORMID_SUB) {
				SubForm sf = (SubForm)topForm;
				if (topForm.GetId() == this.lastTopFormId_) {
					if (sf.type_ == 0) {
						if (sf.type_ == this.lastTopFormType_ && sf.humanCharaIndex_ != this.lastTopFormChara_) {
							sf.wait_ = 5;
						}
					}
				}
				// GameOverFormからは無効化時間の設定を行う
				if (this.lastTopFormId_ == AppData.FORMID_GAME) {
					if (sf.type_ == 0) {
						sf.touchInvalidTime_ = JSystem.CurrentTimeMillis();
					}
				}
				this.lastTopFormType_ = sf.type_;
				this.lastTopFormChara_ = sf.humanCharaIndex_;
			}
			this.lastTopFormId_ = topForm.GetId();
		}

		private long oldTime_;
		private long fpsTime_;
		private bool fpsUnlimited_;
		private int tagFps_;
		private int fps_;
		private int frameCount_;
		public int loopCounter_;
		private int lastTopFormId_;
		private int lastTopFormType_;
		private int lastTopFormChara_;

		/// <summary>
		/// 更新[後処理]
		/// </summary>
		protected override void Updated() {
			AppData apdat = AppData.GetInstance();
			int fps = this.tagFps_;
			// With DEBUG_SLOW on and the slow key held, the interval becomes 1000 ms.
			if (Config.DEBUG_SLOW && Canvas.GetInstance().CheckKeyState(KEY_SLOW)) {
				fps = 1;
			}
			int tm = 1000 / fps;
			if (!this.fpsUnlimited_) {
				try {
					Canvas canvas = Canvas.GetInstance();
					kairo.unity.surface.SurfaceManagerBase sm = canvas.GetSurfaceManager();
					// Spins, yielding with Sleep(0) and checking screen rotation, until tm ms have
					// passed since the last frame; the 0 <= check ends the wait if the clock goes
					// backwards. Exceptions during the wait are ignored and the frame proceeds.
					while ((0L <= JSystem.CurrentTimeMillis() - this.oldTime_) && (JSystem.CurrentTimeMillis() - this.oldTime_ < tm)) {
						JThread.Sleep(0L);
						sm.CheckScreenRotation();
					}
				} catch (System.Exception) {
				}
			}
			this.oldTime_ = JSystem.CurrentTimeMillis();
			if (JSystem.CurrentTimeMillis() - this.fpsTime_ >= 1000L) {
				// The frame that crosses the one-second mark is not counted in frameCount_, hence
				// the + 1.
				this.fps_ = this.frameCount_ + 1;
				if (this.fps_ <= 0) {
					this.fps_ = 1;
				}
				this.frameCount_ = 0;
				this.fpsTime_ = JSystem.CurrentTimeMillis();
			} else {
				this.frameCount_++;
			}
			this.loopCounter_ = (this.loopCounter_ + 1) % int.MaxValue;
			base.Updated();
		}

		/// <summary>
		/// 描画[描画前]
		/// </summary>
		protected override void PreDraw() {
			base.PreDraw();
		}

		/// <summary>
		/// 描画[描画後]
		/// </summary>
		protected override void Drawn() {
			base.Drawn();
		}

		/// <summary>
		/// 実際の FPS を返します。
		/// </summary>
		public int GetFps() {
			return this.fps_;
		}

		public void StartVibrator(int ms) {
			Canvas.Vibrator(ms);
		}

		private int vibeTime_;
		private int vibeFlag_;

		public void StopVibrator() {
			this.vibeFlag_ = 0;
		}

		public void SetTargetFps(int fps) {
			// The stored value is one higher than requested, and GetTargetFps subtracts the 1
			// back.
			this.tagFps_ = fps + 1;
		}
		public int GetTargetFps() {
			return this.tagFps_ - 1;
		}
	}
}
