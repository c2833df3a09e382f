// Framework replacement: kairo.unity.io.RecordStore, records kept as files.
// Store 0: <save folder>/record<n>.dat, written by the game. Store 1: the shipped res/records/<n>.txt.
using System.IO;

namespace kairo.unity.io {
	public class RecordStore {
		internal static string saveDirectory_ = Path.Combine(Directory.GetCurrentDirectory(), "save");
		private string directory_;

		public static void SetSaveDirectory(string dir) {
			saveDirectory_ = dir;
		}

		private static string GetPath(int store, int record) {
			if (store == 0) {
				return Path.Combine(saveDirectory_, "record" + record + ".dat");
			}
			return Path.Combine(Storage.GetResourceDirectory(), "records", record + ".txt");
		}

		// Store 0 makes sure the save folder exists.
		public static RecordStore OpenRecordStore(int store) {
			RecordStore recordStore = new RecordStore();
			recordStore.directory_ = Path.GetDirectoryName(GetPath(store, 0));
			if (store == 0) {
				Directory.CreateDirectory(recordStore.directory_);
			}
			return recordStore;
		}

		public void CloseRecordStore() {
			directory_ = null;
		}

		// Throws when the record does not exist.
		public static byte[] ReadRecord(int store, int record) {
			return File.ReadAllBytes(GetPath(store, record));
		}

		public static void WriteRecord(int store, int record, byte[] data) {
			string path = GetPath(store, record);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, data);
		}
	}
}
