// Stands in for java.io.Reader and its kinds (Buffered, InputStream, File, String) of the Java
// class library, over System.Text.Decoder. read() gives -1 at the end of the text.
using System;
using System.Text;

namespace java.io
{
    public abstract class Reader : java.lang.Object, Closeable
    {
        protected internal object @lock;

        protected internal Reader() { @lock = this; }

        /// <summary>
        /// Java's Reader(Object) throws NullPointerException for a null lock; this stub stores it.
        /// So an InputStreamReader or BufferedReader built over null constructs without error and
        /// only fails with IOException "Stream closed" on first use.
        /// </summary>
        protected internal Reader(object @lock) { this.@lock = @lock; }

        public abstract int read(char[] cbuf, int off, int len);

        public abstract void close();

        public virtual int read()
        {
            char[] c = new char[1];
            return read(c, 0, 1) == -1 ? -1 : c[0];
        }

        public virtual int read(char[] cbuf) => read(cbuf, 0, cbuf.Length);

        public virtual bool ready() => false;

        /// <summary>
        /// Java's Reader.skip throws IllegalArgumentException for a negative n. Here a negative n
        /// gets a one-char buffer, the loop never runs and 0 is returned. BufferedReader and
        /// InputStreamReader inherit this.
        /// </summary>
        public virtual long skip(long n)
        {
            char[] buf = new char[(int)Math.Min(8192, Math.Max(n, 1))];
            long r = n;
            while (r > 0)
            {
                int nc = read(buf, 0, (int)Math.Min(r, buf.Length));
                if (nc == -1) break;
                r -= nc;
            }
            return n - r;
        }

        public virtual bool markSupported() => false;

        public virtual void mark(int readAheadLimit) { throw new IOException("mark() not supported"); }

        public virtual void reset() { throw new IOException("reset() not supported"); }
    }

    public class InputStreamReader : Reader
    {
        private InputStream @in;
        private readonly Decoder decoder;
        private readonly string encodingName;
        private readonly byte[] bytes = new byte[8192];
        private char[] chars = new char[8192];
        private int charPos, charLen;
        private bool eof;

        public InputStreamReader(InputStream @in) : this(@in, java.nio.charset.Charset.defaultCharset()) { }

        public InputStreamReader(InputStream @in, string charsetName) : this(@in, charset(charsetName)) { }

        public InputStreamReader(InputStream @in, java.nio.charset.Charset cs) : base(@in)
        {
            this.@in = @in;
            decoder = cs.encoding.GetDecoder();
            encodingName = cs.name();
        }

        private static java.nio.charset.Charset charset(string charsetName)
        {
            if (charsetName == null) throw new java.lang.NullPointerException("charsetName");
            java.nio.charset.Charset.lookup(charsetName);
            return java.nio.charset.Charset.forName(charsetName);
        }

        public virtual string getEncoding() => @in == null ? null : encodingName;

        // Decodes more bytes into the char buffer; false at the end of the stream.
        private bool fill()
        {
            while (charPos >= charLen)
            {
                if (eof) return false;
                charPos = charLen = 0;
                int n = @in.read(bytes, 0, bytes.Length);
                if (n == -1)
                {
                    eof = true;
                    charLen = decoder.GetChars(bytes, 0, 0, chars, 0, true);
                    return charLen > 0;
                }
                if (chars.Length < decoder.GetCharCount(bytes, 0, n, false)) chars = new char[decoder.GetCharCount(bytes, 0, n, false)];
                charLen = decoder.GetChars(bytes, 0, n, chars, 0, false);
            }
            return true;
        }

        public override int read()
        {
            if (@in == null) throw new IOException("Stream closed");
            return fill() ? chars[charPos++] : -1;
        }

        public override int read(char[] cbuf, int off, int len)
        {
            if (@in == null) throw new IOException("Stream closed");
            if (len == 0) return 0;
            if (!fill()) return -1;
            int n = Math.Min(len, charLen - charPos);
            Array.Copy(chars, charPos, cbuf, off, n);
            charPos += n;
            return n;
        }

        public override bool ready()
        {
            if (@in == null) throw new IOException("Stream closed");
            return charPos < charLen || @in.available() > 0;
        }

        public override void close()
        {
            if (@in == null) return;
            @in.close();
            @in = null;
        }
    }

    public class FileReader : InputStreamReader
    {
        public FileReader(string fileName) : base(new FileInputStream(fileName)) { }
        public FileReader(File file) : base(new FileInputStream(file)) { }
    }

    public class StringReader : Reader
    {
        private string str;
        private readonly int length;
        private int next;
        private int mark_;

        public StringReader(string s)
        {
            str = s;
            length = s.Length;
        }

        private void ensureOpen()
        {
            if (str == null) throw new IOException("Stream closed");
        }

        public override int read()
        {
            ensureOpen();
            return next >= length ? -1 : str[next++];
        }

        public override int read(char[] cbuf, int off, int len)
        {
            ensureOpen();
            if (len == 0) return 0;
            if (next >= length) return -1;
            int n = Math.Min(length - next, len);
            str.CopyTo(next, cbuf, off, n);
            next += n;
            return n;
        }

        public override long skip(long ns)
        {
            ensureOpen();
            if (next >= length) return 0;
            long n = Math.Min(length - next, ns);
            n = Math.Max(-next, n);
            next += (int)n;
            return n;
        }

        public override bool ready()
        {
            ensureOpen();
            return true;
        }

        public override bool markSupported() => true;

        /// <summary>
        /// Java's StringReader.mark throws IllegalArgumentException when readAheadLimit is
        /// negative; this stub ignores readAheadLimit entirely and just records the position.
        /// </summary>
        public override void mark(int readAheadLimit)
        {
            ensureOpen();
            mark_ = next;
        }

        public override void reset()
        {
            ensureOpen();
            next = mark_;
        }

        public override void close() { str = null; }
    }

    public class BufferedReader : Reader
    {
        private Reader @in;
        private char[] cb;
        private int nChars, nextChar;
        private bool skipLF;
        private int markedChar = -1;
        private int readAheadLimit;
        private bool markedSkipLF;

        public BufferedReader(Reader @in, int sz) : base(@in)
        {
            if (sz <= 0) throw new java.lang.IllegalArgumentException("Buffer size <= 0");
            this.@in = @in;
            cb = new char[sz];
        }

        public BufferedReader(Reader @in) : this(@in, 8192) { }

        private void ensureOpen()
        {
            if (@in == null) throw new IOException("Stream closed");
        }

        private void fill()
        {
            int dst;
            if (markedChar <= -1) dst = 0;
            else
            {
                int delta = nextChar - markedChar;
                if (delta >= readAheadLimit)
                {
                    markedChar = -2;
                    readAheadLimit = 0;
                    dst = 0;
                }
                else
                {
                    if (readAheadLimit <= cb.Length)
                    {
                        Array.Copy(cb, markedChar, cb, 0, delta);
                        markedChar = 0;
                        dst = delta;
                    }
                    else
                    {
                        char[] ncb = new char[readAheadLimit];
                        Array.Copy(cb, markedChar, ncb, 0, delta);
                        cb = ncb;
                        markedChar = 0;
                        dst = delta;
                    }
                    nextChar = nChars = delta;
                }
            }
            int n;
            do { n = @in.read(cb, dst, cb.Length - dst); } while (n == 0);
            if (n > 0)
            {
                nChars = dst + n;
                nextChar = dst;
            }
        }

        public override int read()
        {
            ensureOpen();
            for (;;)
            {
                if (nextChar >= nChars)
                {
                    fill();
                    if (nextChar >= nChars) return -1;
                }
                if (skipLF)
                {
                    skipLF = false;
                    if (cb[nextChar] == '\n')
                    {
                        nextChar++;
                        continue;
                    }
                }
                return cb[nextChar++];
            }
        }

        private int read1(char[] cbuf, int off, int len)
        {
            if (nextChar >= nChars)
            {
                if (len >= cb.Length && markedChar <= -1 && !skipLF) return @in.read(cbuf, off, len);
                fill();
            }
            if (nextChar >= nChars) return -1;
            if (skipLF)
            {
                skipLF = false;
                if (cb[nextChar] == '\n')
                {
                    nextChar++;
                    if (nextChar >= nChars) fill();
                    if (nextChar >= nChars) return -1;
                }
            }
            int n = Math.Min(len, nChars - nextChar);
            Array.Copy(cb, nextChar, cbuf, off, n);
            nextChar += n;
            return n;
        }

        public override int read(char[] cbuf, int off, int len)
        {
            ensureOpen();
            if (len == 0) return 0;
            int n = read1(cbuf, off, len);
            if (n <= 0) return n;
            while (n < len && @in.ready())
            {
                int n1 = read1(cbuf, off + n, len - n);
                if (n1 <= 0) break;
                n += n1;
            }
            return n;
        }

        // A line ends at '\n', '\r' or "\r\n"; null at the end of the text.
        public virtual string readLine()
        {
            ensureOpen();
            StringBuilder s = null;
            bool omitLF = skipLF;
            for (;;)
            {
                if (nextChar >= nChars) fill();
                if (nextChar >= nChars)
                {
                    return s != null && s.Length > 0 ? s.ToString() : null;
                }
                bool eol = false;
                char c = '\0';
                if (omitLF && cb[nextChar] == '\n') nextChar++;
                skipLF = false;
                omitLF = false;
                int i;
                for (i = nextChar; i < nChars; i++)
                {
                    c = cb[i];
                    if (c == '\n' || c == '\r')
                    {
                        eol = true;
                        break;
                    }
                }
                int startChar = nextChar;
                nextChar = i;
                if (eol)
                {
                    string str;
                    if (s == null) str = new string(cb, startChar, i - startChar);
                    else
                    {
                        s.Append(cb, startChar, i - startChar);
                        str = s.ToString();
                    }
                    nextChar++;
                    if (c == '\r') skipLF = true;
                    return str;
                }
                if (s == null) s = new StringBuilder(80);
                s.Append(cb, startChar, i - startChar);
            }
        }

        public override bool ready()
        {
            ensureOpen();
            if (skipLF)
            {
                if (nextChar >= nChars && @in.ready()) fill();
                if (nextChar < nChars)
                {
                    if (cb[nextChar] == '\n') nextChar++;
                    skipLF = false;
                }
            }
            return nextChar < nChars || @in.ready();
        }

        public override bool markSupported() => true;

        public override void mark(int readAheadLimit)
        {
            if (readAheadLimit < 0) throw new java.lang.IllegalArgumentException("Read-ahead limit < 0");
            ensureOpen();
            this.readAheadLimit = readAheadLimit;
            markedChar = nextChar;
            markedSkipLF = skipLF;
        }

        public override void reset()
        {
            ensureOpen();
            if (markedChar < 0) throw new IOException(markedChar == -2 ? "Mark invalid" : "Stream not marked");
            nextChar = markedChar;
            skipLF = markedSkipLF;
        }

        public override void close()
        {
            if (@in == null) return;
            try { @in.close(); }
            finally
            {
                @in = null;
                cb = null;
            }
        }
    }
}
