// Framework replacement: kairo.unity.util.StreamUtil, big-endian values on java.io streams
// (Java DataInput/DataOutput layout; strings are an int UTF-8 byte length, -1 for null, then the bytes).
using System;
using System.IO;
using System.Text;
using java.io;

namespace kairo.unity.util {
	public static class StreamUtil {
		private static int ReadUnsigned(InputStream stream) {
			int b = stream.Read();
			if (b < 0) {
				throw new EndOfStreamException();
			}
			return b;
		}

		public static sbyte ReadByte(InputStream stream) {
			return (sbyte)ReadUnsigned(stream);
		}

		public static short ReadShort(InputStream stream) {
			return (short)((ReadUnsigned(stream) << 8) | ReadUnsigned(stream));
		}

		public static int ReadInt(InputStream stream) {
			int value = 0;
			for (int i = 0; i < 4; i++) {
				value = (value << 8) | ReadUnsigned(stream);
			}
			return value;
		}

		public static long ReadLong(InputStream stream) {
			long high = ReadInt(stream);
			return (high << 32) | (uint)ReadInt(stream);
		}

		public static float ReadFloat(InputStream stream) {
			return BitConverter.Int32BitsToSingle(ReadInt(stream));
		}

		public static string ReadString(InputStream stream) {
			int length = ReadInt(stream);
			if (length < 0) {
				return null;
			}
			byte[] bytes = new byte[length];
			for (int i = 0; i < length; i++) {
				bytes[i] = (byte)ReadUnsigned(stream);
			}
			return Encoding.UTF8.GetString(bytes);
		}

		public static void WriteByte(OutputStream stream, sbyte value) {
			stream.Write(value);
		}

		public static void WriteShort(OutputStream stream, short value) {
			stream.Write(value >> 8);
			stream.Write(value);
		}

		public static void WriteInt(OutputStream stream, int value) {
			for (int shift = 24; shift >= 0; shift -= 8) {
				stream.Write(value >> shift);
			}
		}

		public static void WriteLong(OutputStream stream, long value) {
			WriteInt(stream, (int)(value >> 32));
			WriteInt(stream, (int)value);
		}

		public static void WriteFloat(OutputStream stream, float value) {
			WriteInt(stream, BitConverter.SingleToInt32Bits(value));
		}

		public static void WriteString(OutputStream stream, string value) {
			if (value == null) {
				WriteInt(stream, -1);
				return;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			WriteInt(stream, bytes.Length);
			foreach (byte b in bytes) {
				stream.Write(b);
			}
		}
	}
}
