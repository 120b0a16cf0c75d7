// Stands in for java.io.InputStream and its byte-reading kinds (File, Buffered, ByteArray, Filter,
// Pushback) of the Java class library, over System.IO. read() gives -1 at the end of the data.
using System;

namespace java.io
{
    public abstract class InputStream : java.lang.Object, Closeable
    {
        public abstract int read();

        public virtual int read(byte[] b) => read(b, 0, b.Length);

        /// <summary>
        /// Java's InputStream.read(byte[], int, int) checks the bounds first and throws
        /// IndexOutOfBoundsException. If a later read() throws IOException, Java returns the bytes
        /// already read. This stub does neither, so a failure after the first byte propagates and
        /// the count of bytes already stored in b is never returned.
        /// </summary>
        public virtual int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            int c = read();
            if (c == -1) return -1;
            b[off] = (byte)c;
            int i = 1;
            for (; i < len; i++)
            {
                c = read();
                if (c == -1) break;
                b[off + i] = (byte)c;
            }
            return i;
        }

        public virtual long skip(long n)
        {
            long done = 0;
            byte[] buf = new byte[(int)Math.Min(2048, Math.Max(n, 1))];
            while (done < n)
            {
                int r = read(buf, 0, (int)Math.Min(buf.Length, n - done));
                if (r <= 0) break;
                done += r;
            }
            return done;
        }

        public virtual int available() => 0;
        public virtual void close() { }
        public virtual void mark(int readlimit) { }
        public virtual void reset() { throw new IOException("mark/reset not supported"); }
        public virtual bool markSupported() => false;

        // A .NET view of this stream, for readers and stand-ins built over System.IO.
        internal virtual System.IO.Stream asStream() => new ikvm.io.InputStreamAdapter(this);
    }

    public class FilterInputStream : InputStream
    {
        protected internal volatile InputStream @in;

        protected internal FilterInputStream(InputStream @in) { this.@in = @in; }

        public override int read() => @in.read();
        public override int read(byte[] b) => read(b, 0, b.Length);
        public override int read(byte[] b, int off, int len) => @in.read(b, off, len);
        public override long skip(long n) => @in.skip(n);
        public override int available() => @in.available();
        public override void close() => @in.close();
        public override void mark(int readlimit) => @in.mark(readlimit);
        public override void reset() => @in.reset();
        public override bool markSupported() => @in.markSupported();
    }

    public class FileInputStream : InputStream
    {
        private readonly System.IO.FileStream fs;

        public FileInputStream(string name)
        {
            if (name == null) throw new java.lang.NullPointerException();
            if (System.IO.Directory.Exists(name)) throw new FileNotFoundException(name + " (Is a directory)");
            try { fs = new System.IO.FileStream(name, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite | System.IO.FileShare.Delete); }
            catch (Exception e) { throw new FileNotFoundException(name + " (" + e.Message + ")"); }
        }

        public FileInputStream(File file) : this(file.getPath()) { }

        public static void __n3f1040d18b54b1c2cd1e4b5e() { }

        public override int read()
        {
            try { return fs.ReadByte(); }
            catch (Exception e) { throw IOException.map(e); }
        }

        public override int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            try { int r = fs.Read(b, off, len); return r == 0 ? -1 : r; }
            catch (Exception e) { throw IOException.map(e); }
        }

        public override long skip(long n)
        {
            try
            {
                long old = fs.Position;
                fs.Position = old + n;
                return n;
            }
            catch (Exception e) { throw IOException.map(e); }
        }

        public override int available()
        {
            try { return (int)Math.Min(int.MaxValue, Math.Max(0, fs.Length - fs.Position)); }
            catch (Exception e) { throw IOException.map(e); }
        }

        public override void close() => fs.Dispose();

        /// <summary>
        /// Each call wraps the stream in a new FileChannel, while Java's FileInputStream.getChannel
        /// hands back the same channel object every time.
        /// </summary>
        public virtual java.nio.channels.FileChannel getChannel() => new java.nio.channels.FileChannel(fs);

        internal override System.IO.Stream asStream() => fs;
    }

    /// <summary>
    /// Closing goes through FilterInputStream.close, which leaves buf in place, so bytes already
    /// buffered can still be read after close. Java's BufferedInputStream.close drops the buffer,
    /// and later reads throw IOException.
    /// </summary>
    public class BufferedInputStream : FilterInputStream
    {
        protected internal volatile byte[] buf;
        protected internal int count;
        protected internal int pos;
        protected internal int markpos = -1;
        protected internal int marklimit;

        public BufferedInputStream(InputStream @in) : this(@in, 8192) { }

        public BufferedInputStream(InputStream @in, int size) : base(@in)
        {
            if (size <= 0) throw new java.lang.IllegalArgumentException("Buffer size <= 0");
            buf = new byte[size];
        }

        public static void __n3f1040d18b54b1c2cd1e4b5e() { }

        private void fill()
        {
            if (markpos < 0) pos = 0;
            else if (pos >= buf.Length)
            {
                if (markpos > 0)
                {
                    int sz = pos - markpos;
                    Array.Copy(buf, markpos, buf, 0, sz);
                    pos = sz;
                    markpos = 0;
                }
                else if (buf.Length >= marklimit)
                {
                    markpos = -1;
                    pos = 0;
                }
                else
                {
                    byte[] nbuf = new byte[Math.Min(buf.Length * 2, marklimit)];
                    Array.Copy(buf, 0, nbuf, 0, pos);
                    buf = nbuf;
                }
            }
            count = pos;
            int n = @in.read(buf, pos, buf.Length - pos);
            if (n > 0) count = n + pos;
        }

        public override int read()
        {
            if (pos >= count)
            {
                fill();
                if (pos >= count) return -1;
            }
            return buf[pos++] & 0xff;
        }

        /// <summary>
        /// One call returns at most what is already buffered or what one underlying read gives.
        /// Java's BufferedInputStream keeps reading until len bytes are copied, the end is reached
        /// or the underlying available() is 0, so callers here may get fewer bytes per call.
        /// </summary>
        public override int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            int avail = count - pos;
            if (avail <= 0)
            {
                if (len >= buf.Length && markpos < 0) return @in.read(b, off, len);
                fill();
                avail = count - pos;
                if (avail <= 0) return -1;
            }
            int cnt = Math.Min(avail, len);
            Array.Copy(buf, pos, b, off, cnt);
            pos += cnt;
            return cnt;
        }

        public override long skip(long n)
        {
            if (n <= 0) return 0;
            long avail = count - pos;
            if (avail <= 0)
            {
                if (markpos < 0) return @in.skip(n);
                fill();
                avail = count - pos;
                if (avail <= 0) return 0;
            }
            long skipped = Math.Min(avail, n);
            pos += (int)skipped;
            return skipped;
        }

        public override int available()
        {
            int n = count - pos;
            int avail = @in.available();
            return n > int.MaxValue - avail ? int.MaxValue : n + avail;
        }

        public override void mark(int readlimit)
        {
            marklimit = readlimit;
            markpos = pos;
        }

        public override void reset()
        {
            if (markpos < 0) throw new IOException("Resetting to invalid mark");
            pos = markpos;
        }

        public override bool markSupported() => true;
    }

    public class PushbackInputStream : FilterInputStream
    {
        protected internal byte[] buf;
        protected internal int pos;

        /// <summary>
        /// The size is not checked here. Java throws IllegalArgumentException for a size of 0 or
        /// less. This stub accepts 0, leaving no room to unread, and fails with a .NET
        /// OverflowException on a negative size.
        /// </summary>
        public PushbackInputStream(InputStream @in, int size) : base(@in)
        {
            buf = new byte[size];
            pos = size;
        }

        public PushbackInputStream(InputStream @in) : this(@in, 1) { }

        public override int read()
        {
            if (pos < buf.Length) return buf[pos++] & 0xff;
            return base.read();
        }

        public override int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            int avail = buf.Length - pos;
            if (avail > 0)
            {
                if (len < avail) avail = len;
                Array.Copy(buf, pos, b, off, avail);
                pos += avail;
                off += avail;
                len -= avail;
            }
            if (len > 0)
            {
                int r = base.read(b, off, len);
                if (r == -1) return avail == 0 ? -1 : avail;
                return avail + r;
            }
            return avail;
        }

        public virtual void unread(int b)
        {
            if (pos == 0) throw new IOException("Push back buffer is full");
            buf[--pos] = (byte)b;
        }

        public virtual void unread(byte[] b, int off, int len)
        {
            if (len > pos) throw new IOException("Push back buffer is full");
            pos -= len;
            Array.Copy(b, off, buf, pos, len);
        }

        public virtual void unread(byte[] b) => unread(b, 0, b.Length);

        public override int available()
        {
            int n = buf.Length - pos;
            int avail = base.available();
            return n > int.MaxValue - avail ? int.MaxValue : n + avail;
        }

        public override long skip(long n)
        {
            if (n <= 0) return 0;
            long pskip = buf.Length - pos;
            if (pskip > 0)
            {
                if (n < pskip) pskip = n;
                pos += (int)pskip;
                n -= pskip;
            }
            if (n > 0) pskip += base.skip(n);
            return pskip;
        }

        public override bool markSupported() => false;
        public override void mark(int readlimit) { }
        public override void reset() { throw new IOException("mark/reset not supported"); }
    }

    public class ByteArrayInputStream : InputStream
    {
        protected internal byte[] buf;
        protected internal int pos;
        protected internal int mark_;
        protected internal int count;

        public ByteArrayInputStream(byte[] buf) : this(buf, 0, buf.Length) { }

        public ByteArrayInputStream(byte[] buf, int offset, int length)
        {
            this.buf = buf;
            pos = offset;
            count = Math.Min(offset + length, buf.Length);
            mark_ = offset;
        }

        public override int read() => pos < count ? (buf[pos++] & 0xff) : -1;

        public override int read(byte[] b, int off, int len)
        {
            if (pos >= count) return -1;
            int avail = count - pos;
            if (len > avail) len = avail;
            if (len <= 0) return 0;
            Array.Copy(buf, pos, b, off, len);
            pos += len;
            return len;
        }

        public override long skip(long n)
        {
            long k = count - pos;
            if (n < k) k = n < 0 ? 0 : n;
            pos += (int)k;
            return k;
        }

        public override int available() => count - pos;
        public override bool markSupported() => true;
        public override void mark(int readAheadLimit) { mark_ = pos; }
        public override void reset() { pos = mark_; }
    }
}
