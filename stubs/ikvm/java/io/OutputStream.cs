// Stands in for java.io.OutputStream and its byte-writing kinds (File, Buffered, ByteArray, Filter)
// of the Java class library, over System.IO.
using System;

namespace java.io
{
    public abstract class OutputStream : java.lang.Object, Closeable, Flushable
    {
        public abstract void write(int b);

        public virtual void write(byte[] b) => write(b, 0, b.Length);

        /// <summary>
        /// Unlike Java's OutputStream, which throws IndexOutOfBoundsException when off or len falls
        /// outside b, this stub does no bounds check: a negative len writes nothing and returns
        /// normally, and an index past the end fails with the .NET IndexOutOfRangeException
        /// instead.
        /// </summary>
        public virtual void write(byte[] b, int off, int len)
        {
            for (int i = 0; i < len; i++) write(b[off + i]);
        }

        public virtual void flush() { }
        public virtual void close() { }

        // A .NET view of this stream, for writers and stand-ins built over System.IO.
        internal virtual System.IO.Stream asStream() => new ikvm.io.OutputStreamAdapter(this);
    }

    public class FilterOutputStream : OutputStream
    {
        protected internal OutputStream @out;

        public FilterOutputStream(OutputStream @out) { this.@out = @out; }

        public override void write(int b) => @out.write(b);
        public override void write(byte[] b) => write(b, 0, b.Length);

        public override void write(byte[] b, int off, int len)
        {
            for (int i = 0; i < len; i++) write(b[off + i]);
        }

        public override void flush() => @out.flush();

        public override void close()
        {
            try { flush(); }
            finally { @out.close(); }
        }
    }

    public class FileOutputStream : OutputStream
    {
        private readonly System.IO.FileStream fs;
        private FileDescriptor fd;

        public FileOutputStream(string name) : this(name, false) { }

        public FileOutputStream(string name, bool append)
        {
            if (name == null) throw new java.lang.NullPointerException();
            if (System.IO.Directory.Exists(name)) throw new FileNotFoundException(name + " (Is a directory)");
            try
            {
                fs = new System.IO.FileStream(name, append ? System.IO.FileMode.Append : System.IO.FileMode.Create,
                    System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite | System.IO.FileShare.Delete);
            }
            catch (Exception e) { throw new FileNotFoundException(name + " (" + e.Message + ")"); }
        }

        public FileOutputStream(File file) : this(file.getPath(), false) { }

        public FileOutputStream(File file, bool append) : this(file.getPath(), append) { }

        public override void write(int b)
        {
            try { fs.WriteByte((byte)b); }
            catch (Exception e) { throw IOException.map(e); }
        }

        public override void write(byte[] b, int off, int len)
        {
            try { fs.Write(b, off, len); }
            catch (Exception e) { throw IOException.map(e); }
        }

        public override void flush()
        {
            try { fs.Flush(); }
            catch (Exception e) { throw IOException.map(e); }
        }

        public override void close()
        {
            fd?.invalidate();
            fs.Dispose();
        }

        public FileDescriptor getFD() => fd ?? (fd = new FileDescriptor(fs));

        /// <summary>
        /// Java's FileOutputStream.getChannel gives the same FileChannel on every call, but this
        /// stub builds a new FileChannel over fs each time.
        /// </summary>
        public virtual java.nio.channels.FileChannel getChannel() => new java.nio.channels.FileChannel(fs);

        internal override System.IO.Stream asStream() => fs;
    }

    public class BufferedOutputStream : FilterOutputStream
    {
        protected internal byte[] buf;
        protected internal int count;

        public BufferedOutputStream(OutputStream @out) : this(@out, 8192) { }

        public BufferedOutputStream(OutputStream @out, int size) : base(@out)
        {
            if (size <= 0) throw new java.lang.IllegalArgumentException("Buffer size <= 0");
            buf = new byte[size];
        }

        private void flushBuffer()
        {
            if (count > 0)
            {
                @out.write(buf, 0, count);
                count = 0;
            }
        }

        public override void write(int b)
        {
            if (count >= buf.Length) flushBuffer();
            buf[count++] = (byte)b;
        }

        public override void write(byte[] b, int off, int len)
        {
            if (len >= buf.Length)
            {
                flushBuffer();
                @out.write(b, off, len);
                return;
            }
            if (len > buf.Length - count) flushBuffer();
            Array.Copy(b, off, buf, count, len);
            count += len;
        }

        public override void flush()
        {
            flushBuffer();
            @out.flush();
        }
    }

    public class ByteArrayOutputStream : OutputStream
    {
        protected internal byte[] buf;
        protected internal int count;

        public ByteArrayOutputStream() : this(32) { }

        public ByteArrayOutputStream(int size)
        {
            if (size < 0) throw new java.lang.IllegalArgumentException("Negative initial size: " + size);
            buf = new byte[size];
        }

        private void ensure(int min)
        {
            if (min > buf.Length)
            {
                byte[] n = new byte[Math.Max(buf.Length * 2, min)];
                Array.Copy(buf, n, count);
                buf = n;
            }
        }

        public override void write(int b)
        {
            ensure(count + 1);
            buf[count++] = (byte)b;
        }

        /// <summary>
        /// Java checks off and len first and throws IndexOutOfBoundsException; here there is no
        /// such check, so bad values fail in Array.Copy with a .NET argument exception. A count +
        /// len that overflows int also leaves ensure doing nothing instead of raising an
        /// OutOfMemoryError.
        /// </summary>
        public override void write(byte[] b, int off, int len)
        {
            ensure(count + len);
            Array.Copy(b, off, buf, count, len);
            count += len;
        }

        public virtual void writeTo(OutputStream @out) => @out.write(buf, 0, count);
        public virtual void reset() { count = 0; }

        public virtual byte[] toByteArray()
        {
            byte[] r = new byte[count];
            Array.Copy(buf, r, count);
            return r;
        }

        public virtual int size() => count;

        public override string toString() => java.nio.charset.Charset.defaultCharset().encoding.GetString(buf, 0, count);

        public virtual string toString(string charsetName) => java.nio.charset.Charset.lookup(charsetName).GetString(buf, 0, count);
    }
}
