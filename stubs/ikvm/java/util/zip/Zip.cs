// Stand-in for java.util.zip.ZipFile, ZipEntry and GZIPInputStream of the Java class library, over
// System.IO.Compression.
using System.IO;
using System.IO.Compression;

namespace java.util.zip
{
	public class ZipEntry : java.lang.Object
	{
		private readonly string name;
		private readonly long size;
		private readonly long time;

		public ZipEntry(string name)
		{
			if (name == null)
				throw new java.lang.NullPointerException("name");
			this.name = name;
			size = -1;
			time = -1;
		}

		internal ZipEntry(ZipArchiveEntry e)
		{
			name = e.FullName;
			size = e.Length;
			time = e.LastWriteTime.ToUnixTimeMilliseconds();
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual bool isDirectory()
		{
			return name.EndsWith("/");
		}

		public virtual long getSize()
		{
			return size;
		}

		public virtual long getTime()
		{
			return time;
		}

		public override string toString()
		{
			return name;
		}
	}

	public class ZipFile : java.lang.Object, java.io.Closeable
	{
		private readonly string name;
		private ZipArchive archive;

		public ZipFile(string name)
		{
			this.name = name;
			try
			{
				archive = openArchive(name);
			}
			catch (InvalidDataException e)
			{
				throw new ZipException(e.Message);
			}
			catch (IOException e)
			{
				throw new java.io.IOException(e.Message);
			}
		}

		public ZipFile(java.io.File file) : this(file.getPath())
		{
		}

		private static ZipArchive openArchive(string name)
		{
			return new ZipArchive(new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.Read), ZipArchiveMode.Read);
		}

		private ZipArchive open()
		{
			if (archive == null)
				throw new java.lang.IllegalStateException("zip file closed");
			return archive;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual Enumeration entries()
		{
			ZipArchive a = open();
			object[] items = new object[a.Entries.Count];
			for (int i = 0; i < items.Length; i++)
				items[i] = new ZipEntry(a.Entries[i]);
			return new java.util.SnapshotIterator(items, null);
		}

		public virtual ZipEntry getEntry(string name)
		{
			ZipArchiveEntry e = open().GetEntry(name);
			return e == null ? null : new ZipEntry(e);
		}

		public virtual java.io.InputStream getInputStream(ZipEntry entry)
		{
			ZipArchiveEntry e = open().GetEntry(entry.getName());
			return e == null ? null : new ikvm.io.InputStreamWrapper(e.Open());
		}

		public virtual int size()
		{
			return open().Entries.Count;
		}

		public virtual void close()
		{
			if (archive != null)
			{
				archive.Dispose();
				archive = null;
			}
		}
	}

	public class ZipException : java.io.IOException
	{
		public ZipException(string s) : base(s)
		{
		}
	}

	public class GZIPInputStream : java.io.FilterInputStream
	{
		/// <summary>
		/// Nothing is read yet, so input that is not GZIP fails only on the first read; Java reads
		/// the header in the constructor and throws ZipException at once.
		/// </summary>
		public GZIPInputStream(java.io.InputStream @in) : base(new ikvm.io.InputStreamWrapper(new GZipStream(new JavaInputStream(@in), CompressionMode.Decompress)))
		{
		}

		/// <summary>
		/// size is ignored here; Java uses it as the input buffer size and throws
		/// IllegalArgumentException when it is zero or less.
		/// </summary>
		public GZIPInputStream(java.io.InputStream @in, int size) : this(@in)
		{
		}

		// A java.io.InputStream read as a System.IO.Stream; closing it closes the Java stream.
		private sealed class JavaInputStream : Stream
		{
			private readonly java.io.InputStream inner;

			internal JavaInputStream(java.io.InputStream inner)
			{
				this.inner = inner;
			}

			public override bool CanRead => true;
			public override bool CanSeek => false;
			public override bool CanWrite => false;
			public override long Length => throw new System.NotSupportedException();
			public override long Position { get => throw new System.NotSupportedException(); set => throw new System.NotSupportedException(); }
			public override void Flush() { }
			public override long Seek(long offset, SeekOrigin origin) => throw new System.NotSupportedException();
			public override void SetLength(long value) => throw new System.NotSupportedException();
			public override void Write(byte[] buffer, int offset, int count) => throw new System.NotSupportedException();

			public override int Read(byte[] buffer, int offset, int count)
			{
				int n = inner.read(buffer, offset, count);
				return n < 0 ? 0 : n;
			}

			protected override void Dispose(bool disposing)
			{
				if (disposing)
					inner.close();
				base.Dispose(disposing);
			}
		}
	}
}
