// Stands in for java.nio.channels.FileChannel of the Java class library, over the
// System.IO.FileStream of the stream it came from.
using System;

namespace java.nio.channels
{
    public class FileChannel : java.lang.Object, java.io.Closeable
    {
        private readonly System.IO.FileStream fs;
        private bool open = true;

        internal FileChannel(System.IO.FileStream fs) { this.fs = fs; }

        public virtual long size()
        {
            try { return fs.Length; }
            catch (Exception e) { throw java.io.IOException.map(e); }
        }

        public virtual bool isOpen() => open;

        public virtual void close()
        {
            open = false;
            fs.Dispose();
        }

        // Copies count bytes from position into target at its current position; this channel's
        // own position is left alone.
        public virtual long transferTo(long position, long count, FileChannel target)
        {
            try
            {
                long size = fs.Length;
                if (position > size) return 0;
                long old = fs.Position;
                long done = 0;
                byte[] buf = new byte[65536];
                try
                {
                    fs.Position = position;
                    while (done < count)
                    {
                        int r = fs.Read(buf, 0, (int)Math.Min(buf.Length, count - done));
                        if (r <= 0) break;
                        target.fs.Write(buf, 0, r);
                        done += r;
                    }
                }
                finally { fs.Position = old; }
                return done;
            }
            catch (Exception e) when (!(e is java.lang.Throwable)) { throw java.io.IOException.map(e); }
        }
    }
}
