// Framework replacement: kairo.unity.io.Storage, reads the files the game ships in res/.
using System;
using System.IO;

namespace kairo.unity.io {
	public static class Storage {
		private static string resourceDirectory_;

		// The first `res` folder found walking up from the working directory, then from the program's
		// folder; `res` under the working directory when there is none.
		public static string GetResourceDirectory() {
			if (resourceDirectory_ == null) {
				resourceDirectory_ = Find(Directory.GetCurrentDirectory()) ?? Find(AppContext.BaseDirectory)
					?? Path.Combine(Directory.GetCurrentDirectory(), "res");
			}
			return resourceDirectory_;
		}

		private static string Find(string dir) {
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent) {
				string res = Path.Combine(d.FullName, "res");
				if (Directory.Exists(res)) {
					return res;
				}
			}
			return null;
		}

		public static byte[] Read(int area, bool b, string name) {
			return File.ReadAllBytes(Path.Combine(GetResourceDirectory(), name));
		}
	}
}
