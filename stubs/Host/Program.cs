// dotnet run --project stubs/Host -- [--save DIR]: runs the host commands read from standard input.
using System;
using System.IO;

namespace Host {
	public static class Program {
		public static int Main(string[] args) {
			string save = Path.Combine(Directory.GetCurrentDirectory(), "save");
			for (int i = 0; i + 1 < args.Length; i++) {
				if (args[i] == "--save") {
					save = args[i + 1];
				}
			}
			Console.OutputEncoding = System.Text.Encoding.UTF8;
			HostLoop host = new HostLoop(save);
			string line;
			while (!host.Ended && (line = Console.ReadLine()) != null) {
				Console.Write(host.Execute(line));
			}
			return 0;
		}
	}
}
