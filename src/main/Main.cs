using kairo.unity.ui;
using form;

namespace main {
	/// <summary>
	/// The start class the engine calls once per frame: on the first frame it creates AppData,
	/// FormManager and BootForm and sets them going.
	/// </summary>
	public class Main {
		private static Sound jingle_;
		private static int jingleFrames_;
		private FormManager formMan_;

		/// <summary>
		/// Runs one frame. Returns false once no form is left, when the game has ended.
		/// </summary>
		public bool Update() {
			if (formMan_ == null) {
				AppData apdat = AppData.GetInstance();
				formMan_ = FormManager.GetInstance();
				apdat.frmBoot_ = new BootForm();
				formMan_.ChangeCurrentForm(apdat.frmBoot_);
			}
			bool running = formMan_.Process();
			if (jingle_ != null && --jingleFrames_ <= 0) {
				if (jingle_.GetState() == 2) {
					jingle_.Stop();
				}
				jingle_ = null;
			}
			return running;
		}

		/// <summary>
		/// The jingle about to play is stopped after the given number of frames; an earlier one
		/// still playing is stopped now.
		/// </summary>
		public static void SetJingle(Sound sound, int frames) {
			if (jingle_ != null && jingle_ != sound && jingle_.GetState() == 2) {
				jingle_.Stop();
			}
			jingle_ = sound;
			jingleFrames_ = frames;
		}
	}
}
