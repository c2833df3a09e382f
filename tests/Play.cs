using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests {
	/// <summary>
	/// One run of the program: the host loop with the game and the framework loaded afresh, so every
	/// run starts like a new process (the game keeps its state in statics). Saves go to SaveDir.
	/// </summary>
	public sealed class Play {
		private class Fresh : AssemblyLoadContext {
			private readonly string dir_;

			public Fresh(string dir) : base(true) {
				dir_ = dir;
			}

			protected override Assembly Load(AssemblyName name) {
				string path = Path.Combine(dir_, name.Name + ".dll");
				if ((name.Name == "Game" || name.Name == "Framework" || name.Name == "Host") && File.Exists(path)) {
					return LoadFromAssemblyPath(path);
				}
				return null;
			}
		}

		private readonly Fresh context_;
		private readonly dynamic loop_;
		public readonly string SaveDir;

		public Play(string saveDir = null) {
			SaveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "colony-test-" + Guid.NewGuid().ToString("N"));
			context_ = new Fresh(AppContext.BaseDirectory);
			Assembly host = context_.LoadFromAssemblyName(new AssemblyName("Host"));
			loop_ = Activator.CreateInstance(host.GetType("Host.HostLoop"), SaveDir);
		}

		/// <summary>Runs host commands, one a line; returns what the last `screen` printed.</summary>
		public string Do(string commands) {
			string shown = "";
			foreach (string line in commands.Split('\n')) {
				string output = loop_.Execute(line);
				if (line.Trim() == "screen") {
					shown = output;
				}
			}
			return shown;
		}

		public string Screen() {
			return loop_.Screen();
		}

		public bool Ended {
			get { return loop_.Ended; }
		}

		/// <summary>
		/// From the title: スタート, the first empty slot, the planet name (null: already given), then the opening event's
		/// windows closed one by one until the game screen's own soft keys show. Returns the screen.
		/// </summary>
		public string NewGame(string planet) {
			if (planet != null) {
				Do("wait 40\nkey fire 5\nkey fire 5\ntext " + planet + "\nwait 5");
			}
			for (int i = 0; i < 40 && !Screen().Contains("soft: セーブ | メニュー"); i++) {
				Do("key fire 20");
			}
			return Screen();
		}

		/// <summary>Runs the command until the screen shows the text (at most max times); returns it.</summary>
		public string Until(string text, string command = "key fire 20", int max = 60) {
			string s = Screen();
			for (int i = 0; i < max && !s.Contains(text); i++) {
				Do(command);
				s = Screen();
			}
			Assert.Contains(text, s);
			return s;
		}

		/// <summary>
		/// Opens the menu from the map and picks each item in turn, moving the finger ☜ (drawn just
		/// below its row's text) down to it; returns the screen after the last.
		/// </summary>
		public string Menu(params string[] items) {
			Do("key soft2 10");
			string s = null;
			foreach (string item in items) {
				s = Choose(item);
			}
			return s;
		}

		private string Choose(string item) {
			for (int i = 0; i < 10; i++) {
				string s = Screen();
				int row = LastY(s, item), finger = LastY(s, "☜");
				if (row >= 0 && finger >= row && finger <= row + 12) {
					return Do("key fire 15\nscreen");
				}
				Do("key down 5");
			}
			Assert.Fail("no menu item " + item + "\n" + Screen());
			return null;
		}

		private static int LastY(string screen, string text) {
			int y = -1;
			foreach (Match m in Regex.Matches(screen, @"^\d+,(\d+): (.*)$", RegexOptions.Multiline)) {
				if (m.Groups[2].Value == text) {
					y = int.Parse(m.Groups[1].Value);
				}
			}
			return y;
		}

		/// <summary>The command n times, a line each.</summary>
		public static string Repeat(string command, int n) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < n; i++) {
				sb.Append(command).Append('\n');
			}
			return sb.ToString();
		}

		/// <summary>The last address the browser stand-in was asked to open.</summary>
		public string Browser() {
			return (string)Type("kairo.unity.ui.Canvas").GetMethod("GetBrowserUrl").Invoke(null, null);
		}

		/// <summary>The game's AppData, for a test that sets the colony up the way the game itself does.</summary>
		public dynamic AppData() {
			return Type("main.AppData").GetMethod("GetInstance").Invoke(null, null);
		}

		private Type Type(string name) {
			foreach (Assembly a in context_.Assemblies) {
				Type type = a.GetType(name);
				if (type != null) {
					return type;
				}
			}
			return null;
		}
	}
}
