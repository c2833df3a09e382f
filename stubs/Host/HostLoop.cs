// The engine's stand-in: creates the game's start class and runs its frames, feeding it the keys
// and text answers of the commands, and reads back what the last frame showed.
using System;
using System.Text;
using java.lang;
using kairo.unity.form;
using kairo.unity.io;
using kairo.unity.ui;

namespace Host {
	public class HostLoop {
		private const int FRAME_MS = 50;
		private main.Main main_;

		public bool Ended;

		public HostLoop(string saveDir) {
			RecordStore.SetSaveDirectory(saveDir);
		}

		// One frame with the given keys held.
		public void Frame(int keys) {
			if (Ended) {
				return;
			}
			Canvas.GetInstance().SetKeyInput(keys);
			JSystem.Advance(FRAME_MS);
			if (main_ == null) {
				main_ = new main.Main();
			}
			Ended = !main_.Update();
		}

		public void Wait(int n) {
			for (int i = 0; i < n; i++) {
				Frame(0);
			}
		}

		// Holds the key for one frame, then runs n frames with no key.
		public void Key(string name, int n = 1) {
			int bits;
			switch (name) {
				case "up": bits = Canvas.KEY_UP; break;
				case "down": bits = Canvas.KEY_DOWN; break;
				case "left": bits = Canvas.KEY_LEFT; break;
				case "right": bits = Canvas.KEY_RIGHT; break;
				case "fire": bits = Canvas.KEY_FIRE; break;
				case "soft1": bits = Canvas.KEY_SOFT1; break;
				case "soft2": bits = Canvas.KEY_SOFT2; break;
				default: bits = int.Parse(name); break;
			}
			Frame(bits);
			Wait(n);
		}

		// Answers the open text-entry panel (null cancels it), then runs a frame.
		public void Text(string words) {
			kfw.panel.MainPanel panel = kfw.panel.MainPanel.GetShowing();
			if (panel != null) {
				panel.Answer(words);
			}
			Frame(0);
		}

		public string Screen() {
			StringBuilder sb = new StringBuilder();
			form.FormManager fm = form.FormManager.GetInstance();
			for (int i = 0; i < fm.GetFormsNum(); i++) {
				FormBase f = fm.GetForm(i);
				sb.Append("form ").Append(f.GetId()).Append(": ").Append(f.ToString());
				if (f is form.SubForm) {
					sb.Append(" type=").Append(((form.SubForm)f).type_);
				}
				sb.Append('\n');
			}
			Canvas canvas = Canvas.GetInstance();
			sb.Append("soft: ").Append(canvas.GetSoftLabel(0)).Append(" | ").Append(canvas.GetSoftLabel(1)).Append('\n');
			foreach (DrawnText t in canvas.GetLastFrame()) {
				sb.Append(t.x).Append(',').Append(t.y).Append(": ").Append(t.text).Append('\n');
			}
			kfw.panel.MainPanel panel = kfw.panel.MainPanel.GetShowing();
			if (panel != null) {
				sb.Append("panel: ").Append(panel.GetTitle()).Append(" [").Append(panel.GetText()).Append("]\n");
			}
			SoundPlayer sp = SoundPlayer.GetInstance();
			foreach (Sound s in sp.GetPlaying()) {
				if (s.GetChannel() == 0) {
					sb.Append("music: ").Append(s.GetIndex()).Append(sp.IsAudible(s) ? "" : " (muted)").Append('\n');
				}
			}
			return sb.ToString();
		}

		// Runs one command line; returns what `screen` prints, else "".
		public string Execute(string commandLine) {
			string line = commandLine.Trim();
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) {
				return "";
			}
			switch (w[0]) {
				case "wait":
					Wait(int.Parse(w[1]));
					return "";
				case "key":
					Key(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
					return "";
				case "text":
					Text(w.Length > 1 ? line.Substring(4).Trim() : null);
					return "";
				case "screen":
					return Screen();
				case "quit":
					Ended = true;
					return "";
			}
			return "unknown command: " + line + "\n";
		}
	}
}
