// Stands in for java.io.RandomAccessFile and java.io.FileDescriptor of the Java class library,
// over System.IO.FileStream.
using System;

namespace java.io
{
    public class RandomAccessFile : java.lang.Object, Closeable
    {
        private readonly System.IO.FileStream fs;
        private FileDescriptor fd;

        public RandomAccessFile(string name, string mode)
        {
            if (name == null) throw new java.lang.NullPointerException();
            bool write;
            switch (mode)
            {
                case "r": write = false; break;
                // "rws" and "rwd" open the file exactly as "rw" does: the stub never syncs content
                // or metadata after a write, unlike Java's RandomAccessFile in those modes.
                case "rw": case "rws": case "rwd": write = true; break;
                default: throw new java.lang.IllegalArgumentException("Illegal mode \"" + mode + "\" must be one of \"r\", \"rw\", \"rws\", or \"rwd\"");
            }
            if (System.IO.Directory.Exists(name)) throw new FileNotFoundException(name + " (Is a directory)");
            try
            {
                fs = write
                    ? new System.IO.FileStream(name, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite | System.IO.FileShare.Delete)
                    : new System.IO.FileStream(name, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite | System.IO.FileShare.Delete);
            }
            catch (Exception e) { throw new FileNotFoundException(name + " (" + e.Message + ")"); }
        }

        public RandomAccessFile(File file, string mode) : this(file.getPath(), mode) { }

        public FileDescriptor getFD() => fd ?? (fd = new FileDescriptor(fs));

        public virtual int read()
        {
            try { return fs.ReadByte(); }
            catch (Exception e) { throw IOException.map(e); }
        }

        public virtual int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            try { int r = fs.Read(b, off, len); return r == 0 ? -1 : r; }
            catch (Exception e) { throw IOException.map(e); }
        }

        public virtual int read(byte[] b) => read(b, 0, b.Length);

        public void readFully(byte[] b) => readFully(b, 0, b.Length);

        public void readFully(byte[] b, int off, int len)
        {
            int n = 0;
            while (n < len)
            {
                int count = read(b, off + n, len - n);
                if (count < 0) throw new EOFException();
                n += count;
            }
        }

        public virtual void write(int b)
        {
            try { fs.WriteByte((byte)b); }
            catch (Exception e) { throw IOException.map(e); }
        }

        public virtual void write(byte[] b, int off, int len)
        {
            try { fs.Write(b, off, len); }
            catch (Exception e) { throw IOException.map(e); }
        }

        public virtual void write(byte[] b) => write(b, 0, b.Length);

        public virtual void seek(long pos)
        {
            if (pos < 0) throw new IOException("Negative seek offset");
            try { fs.Position = pos; }
            catch (Exception e) { throw IOException.map(e); }
        }

        public virtual long length()
        {
            try { return fs.Length; }
            catch (Exception e) { throw IOException.map(e); }
        }

        public virtual void setLength(long newLength)
        {
            try
            {
                long pos = fs.Position;
                fs.SetLength(newLength);
                if (pos > newLength) fs.Position = newLength;
            }
            catch (Exception e) { throw IOException.map(e); }
        }

        public virtual void close()
        {
            fd?.invalidate();
            fs.Dispose();
        }
    }

    public sealed class FileDescriptor : java.lang.Object
    {
        private System.IO.FileStream fs;

        internal FileDescriptor(System.IO.FileStream fs) { this.fs = fs; }

        internal void invalidate() { fs = null; }

        public bool valid() => fs != null && (fs.CanRead || fs.CanWrite);

        public void sync()
        {
            if (!valid()) throw new SyncFailedException("sync failed");
            try { fs.Flush(true); }
            catch (Exception) { throw new SyncFailedException("sync failed"); }
        }
    }

    public class SyncFailedException : IOException
    {
        public SyncFailedException(string desc) : base(desc) { }
    }
}
