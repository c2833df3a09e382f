// Framework replacement: kairo.unity.util.JarInflater, reads the entries of a zip held in memory.
using System.IO;
using System.IO.Compression;

namespace kairo.unity.util {
	public class JarInflater {
		private readonly ZipArchive zip_;

		public JarInflater(byte[] data) {
			zip_ = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read);
		}

		// The unpacked bytes of the named entry.
		public byte[] GetData(string entry) {
			using (Stream stream = zip_.GetEntry(entry).Open()) {
				MemoryStream bytes = new MemoryStream();
				stream.CopyTo(bytes);
				return bytes.ToArray();
			}
		}

		public void Close() {
			zip_.Dispose();
		}
	}
}
