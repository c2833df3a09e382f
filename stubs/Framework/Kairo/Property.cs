// Framework replacement: kairo.unity.util.Property, a save record (child records, ints, longs,
// strings, byte blocks) that loads from and saves to bytes through StreamUtil.
// Layout: each section is an int count (-1 for a null array) then its entries; a child record is
// written in place the same way, a byte block is an int length (-1 for null) then its bytes.
using System;
using java.io;

namespace kairo.unity.util {
	public class Property {
		public Property[] pros;
		public int[] ints;
		public long[] lngs;
		public string[] strs;
		public sbyte[][] bins;

		// Takes deep copies of the default arrays.
		public Property(Property[] defP, int[] defI, long[] defL, string[] defS, sbyte[][] defB) {
			if (defP != null) {
				pros = Array.ConvertAll(defP, p => new Property(p.pros, p.ints, p.lngs, p.strs, p.bins));
			}
			ints = (int[])defI?.Clone();
			lngs = (long[])defL?.Clone();
			strs = (string[])defS?.Clone();
			if (defB != null) {
				bins = Array.ConvertAll(defB, b => (sbyte[])b?.Clone());
			}
		}

		// Replaces every section with the saved one.
		public void Load(byte[] data) {
			ByteArrayInputStream stream = new ByteArrayInputStream(Array.ConvertAll(data, b => (sbyte)b));
			Read(stream);
			stream.Close();
		}

		public byte[] Save() {
			ByteArrayOutputStream stream = new ByteArrayOutputStream();
			Write(stream);
			return Array.ConvertAll(stream.ToByteArray(), b => (byte)b);
		}

		private void Read(InputStream stream) {
			int n = StreamUtil.ReadInt(stream);
			pros = n < 0 ? null : new Property[n];
			for (int i = 0; i < n; i++) {
				pros[i] = new Property(null, null, null, null, null);
				pros[i].Read(stream);
			}
			n = StreamUtil.ReadInt(stream);
			ints = n < 0 ? null : new int[n];
			for (int i = 0; i < n; i++) {
				ints[i] = StreamUtil.ReadInt(stream);
			}
			n = StreamUtil.ReadInt(stream);
			lngs = n < 0 ? null : new long[n];
			for (int i = 0; i < n; i++) {
				lngs[i] = StreamUtil.ReadLong(stream);
			}
			n = StreamUtil.ReadInt(stream);
			strs = n < 0 ? null : new string[n];
			for (int i = 0; i < n; i++) {
				strs[i] = StreamUtil.ReadString(stream);
			}
			n = StreamUtil.ReadInt(stream);
			bins = n < 0 ? null : new sbyte[n][];
			for (int i = 0; i < n; i++) {
				int length = StreamUtil.ReadInt(stream);
				if (length >= 0) {
					bins[i] = new sbyte[length];
					for (int j = 0; j < length; j++) {
						bins[i][j] = StreamUtil.ReadByte(stream);
					}
				}
			}
		}

		private void Write(OutputStream stream) {
			StreamUtil.WriteInt(stream, pros == null ? -1 : pros.Length);
			for (int i = 0; pros != null && i < pros.Length; i++) {
				pros[i].Write(stream);
			}
			StreamUtil.WriteInt(stream, ints == null ? -1 : ints.Length);
			for (int i = 0; ints != null && i < ints.Length; i++) {
				StreamUtil.WriteInt(stream, ints[i]);
			}
			StreamUtil.WriteInt(stream, lngs == null ? -1 : lngs.Length);
			for (int i = 0; lngs != null && i < lngs.Length; i++) {
				StreamUtil.WriteLong(stream, lngs[i]);
			}
			StreamUtil.WriteInt(stream, strs == null ? -1 : strs.Length);
			for (int i = 0; strs != null && i < strs.Length; i++) {
				StreamUtil.WriteString(stream, strs[i]);
			}
			StreamUtil.WriteInt(stream, bins == null ? -1 : bins.Length);
			for (int i = 0; bins != null && i < bins.Length; i++) {
				StreamUtil.WriteInt(stream, bins[i] == null ? -1 : bins[i].Length);
				for (int j = 0; bins[i] != null && j < bins[i].Length; j++) {
					StreamUtil.WriteByte(stream, bins[i][j]);
				}
			}
		}
	}
}
