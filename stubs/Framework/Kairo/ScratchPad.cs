// Framework replacement: kairo.unity.io.ScratchPad, each area a file scratchpad<area>.dat in the save folder.
using System.IO;

namespace kairo.unity.io {
	public static class ScratchPad {
		private static string GetPath(int area) {
			return Path.Combine(RecordStore.saveDirectory_, "scratchpad" + area + ".dat");
		}

		// 0 when the area has never been written.
		public static int GetSPSize(int area) {
			FileInfo file = new FileInfo(GetPath(area));
			return file.Exists ? (int)file.Length : 0;
		}

		public static byte[] ReadByteArray(int area, int offset, int length) {
			byte[] data = new byte[length];
			if (length > 0) {
				using (FileStream stream = File.OpenRead(GetPath(area))) {
					stream.Position = offset;
					stream.ReadExactly(data, 0, length);
				}
			}
			return data;
		}
	}
}
