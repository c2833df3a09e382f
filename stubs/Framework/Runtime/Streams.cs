// Java-port runtime: java.io byte streams, over MemoryStream.
using System;
using System.IO;

namespace java.io {
	public abstract class InputStream {
		// The next byte 0..255, or -1 at the end.
		public abstract int Read();

		public abstract void Close();
	}

	public abstract class OutputStream {
		// Writes the low 8 bits of b.
		public abstract void Write(int b);
	}

	public class ByteArrayInputStream : InputStream {
		private readonly MemoryStream stream_;

		public ByteArrayInputStream(sbyte[] buf) {
			stream_ = new MemoryStream(Array.ConvertAll(buf, b => (byte)b));
		}

		public override int Read() {
			return stream_.ReadByte();
		}

		public override void Close() {
			stream_.Close();
		}
	}

	public class ByteArrayOutputStream : OutputStream {
		private readonly MemoryStream stream_ = new MemoryStream();

		public override void Write(int b) {
			stream_.WriteByte((byte)b);
		}

		public sbyte[] ToByteArray() {
			return Array.ConvertAll(stream_.ToArray(), b => (sbyte)b);
		}
	}
}
