// Stands in for java.io.Writer and its kinds (Buffered, OutputStream, String, Print) of the Java
// class library, over System.IO.StreamWriter (StringWriter keeps its text in a java.lang.StringBuffer).
using System;

namespace java.io
{
    public abstract class Writer : java.lang.Object, Closeable, Flushable
    {
        protected internal object @lock;

        protected internal Writer() { @lock = this; }

        protected internal Writer(object @lock) { this.@lock = @lock; }

        public abstract void write(char[] cbuf, int off, int len);

        public abstract void flush();

        public abstract void close();

        public virtual void write(int c) => write(new[] { (char)c }, 0, 1);

        public virtual void write(char[] cbuf) => write(cbuf, 0, cbuf.Length);

        public virtual void write(string str) => write(str, 0, str.Length);

        public virtual void write(string str, int off, int len) => write(str.ToCharArray(off, len), 0, len);

        public virtual Writer append(java.lang.CharSequence csq)
        {
            object o = csq.ToObject();
            write(o == null ? "null" : o.ToString());
            return this;
        }
    }

    public class StringWriter : Writer
    {
        private readonly java.lang.StringBuffer buf;

        public StringWriter()
        {
            buf = new java.lang.StringBuffer();
            @lock = buf;
        }

        public StringWriter(int initialSize)
        {
            if (initialSize < 0) throw new java.lang.IllegalArgumentException("Negative buffer size");
            buf = new java.lang.StringBuffer(initialSize);
            @lock = buf;
        }

        public override void write(int c) => buf.append((char)c);

        public override void write(char[] cbuf, int off, int len) => buf.append(cbuf, off, len);

        public override void write(string str) => buf.append(str);

        public override void write(string str, int off, int len) => buf.append(str.Substring(off, len));

        public virtual java.lang.StringBuffer getBuffer() => buf;

        public override string toString() => buf.toString();

        public override void flush() { }

        public override void close() { }
    }

    public class OutputStreamWriter : Writer
    {
        private readonly System.IO.StreamWriter sw;
        private readonly string encodingName;

        public OutputStreamWriter(OutputStream @out) : this(@out, java.nio.charset.Charset.defaultCharset()) { }

        public OutputStreamWriter(OutputStream @out, string charsetName) : base(@out)
        {
            if (charsetName == null) throw new java.lang.NullPointerException("charsetName");
            sw = new System.IO.StreamWriter(@out.asStream(), java.nio.charset.Charset.lookup(charsetName), 8192);
            encodingName = java.nio.charset.Charset.forName(charsetName).name();
        }

        public OutputStreamWriter(OutputStream @out, java.nio.charset.Charset cs) : base(@out)
        {
            sw = new System.IO.StreamWriter(@out.asStream(), cs.encoding, 8192);
            encodingName = cs.name();
        }

        /// <summary>
        /// Returns the charset's canonical name, fixed at construction, and keeps returning it
        /// after close. Java's getEncoding gives the historical name (such as UTF8 for UTF-8) and
        /// null once the stream is closed.
        /// </summary>
        public virtual string getEncoding() => encodingName;

        public override void write(int c)
        {
            try { sw.Write((char)c); }
            catch (Exception e) { throw IOException.map(e); }
        }

        public override void write(char[] cbuf, int off, int len)
        {
            try { sw.Write(cbuf, off, len); }
            catch (Exception e) { throw IOException.map(e); }
        }

        public override void write(string str, int off, int len)
        {
            try { sw.Write(str.Substring(off, len)); }
            catch (Exception e) { throw IOException.map(e); }
        }

        public override void flush()
        {
            try { sw.Flush(); }
            catch (Exception e) { throw IOException.map(e); }
        }

        public override void close()
        {
            try { sw.Dispose(); }
            catch (Exception e) { throw IOException.map(e); }
        }
    }

    public class BufferedWriter : Writer
    {
        private Writer @out;
        private char[] cb;
        private int nChars;
        private int nextChar;

        public BufferedWriter(Writer @out) : this(@out, 8192) { }

        public BufferedWriter(Writer @out, int sz) : base(@out)
        {
            if (sz <= 0) throw new java.lang.IllegalArgumentException("Buffer size <= 0");
            this.@out = @out;
            cb = new char[sz];
            nChars = sz;
        }

        private void ensureOpen()
        {
            if (@out == null) throw new IOException("Stream closed");
        }

        internal void flushBuffer()
        {
            ensureOpen();
            if (nextChar == 0) return;
            @out.write(cb, 0, nextChar);
            nextChar = 0;
        }

        public override void write(int c)
        {
            ensureOpen();
            if (nextChar >= nChars) flushBuffer();
            cb[nextChar++] = (char)c;
        }

        /// <summary>
        /// Offsets and lengths are not checked first, so a negative len writes nothing here, where
        /// Java's BufferedWriter throws IndexOutOfBoundsException.
        /// </summary>
        public override void write(char[] cbuf, int off, int len)
        {
            ensureOpen();
            if (len >= nChars)
            {
                flushBuffer();
                @out.write(cbuf, off, len);
                return;
            }
            int b = off, t = off + len;
            while (b < t)
            {
                int d = Math.Min(nChars - nextChar, t - b);
                Array.Copy(cbuf, b, cb, nextChar, d);
                b += d;
                nextChar += d;
                if (nextChar >= nChars) flushBuffer();
            }
        }

        public override void write(string s, int off, int len)
        {
            ensureOpen();
            int b = off, t = off + len;
            while (b < t)
            {
                int d = Math.Min(nChars - nextChar, t - b);
                s.CopyTo(b, cb, nextChar, d);
                b += d;
                nextChar += d;
                if (nextChar >= nChars) flushBuffer();
            }
        }

        public virtual void newLine() => write(Environment.NewLine);

        public override void flush()
        {
            flushBuffer();
            @out.flush();
        }

        public override void close()
        {
            if (@out == null) return;
            try { flushBuffer(); }
            finally
            {
                @out.close();
                @out = null;
                cb = null;
            }
        }
    }

    public class PrintWriter : Writer
    {
        protected internal Writer @out;
        private readonly bool autoFlush;
        private bool trouble;

        public PrintWriter(Writer @out) : this(@out, false) { }

        public PrintWriter(Writer @out, bool autoFlush) : base(@out)
        {
            this.@out = @out;
            this.autoFlush = autoFlush;
        }

        public PrintWriter(OutputStream @out) : this(@out, false) { }

        public PrintWriter(OutputStream @out, bool autoFlush) : this(new BufferedWriter(new OutputStreamWriter(@out)), autoFlush) { }

        public virtual bool checkError()
        {
            if (@out != null) flush();
            return trouble;
        }

        public override void flush()
        {
            try { @out?.flush(); }
            catch (IOException) { trouble = true; }
        }

        public override void close()
        {
            try
            {
                if (@out == null) return;
                @out.close();
                @out = null;
            }
            catch (IOException) { trouble = true; }
        }

        public override void write(int c)
        {
            try { @out.write(c); }
            catch (IOException) { trouble = true; }
        }

        public override void write(char[] buf, int off, int len)
        {
            try { @out.write(buf, off, len); }
            catch (IOException) { trouble = true; }
        }

        public override void write(string s, int off, int len)
        {
            try { @out.write(s, off, len); }
            catch (IOException) { trouble = true; }
        }

        public override void write(string s) => write(s, 0, s.Length);

        public virtual void print(string s) => write(s ?? "null");
        public virtual void print(object obj) => write(JavaText.valueOf(obj));
        public virtual void print(char c) => write(c);
        public virtual void print(bool b) => write(b ? "true" : "false");
        public virtual void print(int i) => write(i.ToString());
        public virtual void print(long l) => write(l.ToString());
        public virtual void print(double d) => write(JavaText.valueOf(d));
        public virtual void print(char[] s) => write(s);

        public virtual void println()
        {
            write(Environment.NewLine);
            if (autoFlush) flush();
        }

        public virtual void println(string x) { print(x); println(); }
        public virtual void println(object x) { print(x); println(); }
        public virtual void println(char x) { print(x); println(); }
        public virtual void println(bool x) { print(x); println(); }
        public virtual void println(int x) { print(x); println(); }
        public virtual void println(long x) { print(x); println(); }
        public virtual void println(double x) { print(x); println(); }
        public virtual void println(char[] x) { print(x); println(); }
    }

    // Java's text for values written by print(): "null", "true"/"false", and Java's double form.
    internal static class JavaText
    {
        internal static string valueOf(object obj)
        {
            switch (obj)
            {
                case null: return "null";
                case bool b: return b ? "true" : "false";
                case double d: return valueOf(d);
                case float f: return valueOf((double)f, true);
                default: return obj.ToString();
            }
        }

        internal static string valueOf(double d) => valueOf(d, false);

        internal static string valueOf(double d, bool single)
        {
            if (double.IsNaN(d)) return "NaN";
            if (double.IsPositiveInfinity(d)) return "Infinity";
            if (double.IsNegativeInfinity(d)) return "-Infinity";
            if (d == 0) return (1 / d < 0) ? "-0.0" : "0.0";
            string r = single ? ((float)d).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : d.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
            double a = Math.Abs(d);
            if (a >= 1e-3 && a < 1e7)
            {
                if (r.IndexOf('E') >= 0) r = ((decimal)d).ToString(System.Globalization.CultureInfo.InvariantCulture);
                return r.IndexOf('.') >= 0 ? r : r + ".0";
            }
            int e = r.IndexOf('E');
            string mant = e >= 0 ? r.Substring(0, e) : r;
            int exp = e >= 0 ? int.Parse(r.Substring(e + 1), System.Globalization.CultureInfo.InvariantCulture) : 0;
            bool neg = mant.StartsWith("-");
            if (neg) mant = mant.Substring(1);
            string digits = mant.Replace(".", "");
            int dot = mant.IndexOf('.');
            int intLen = dot >= 0 ? dot : mant.Length;
            int lead = 0;
            while (lead < digits.Length - 1 && digits[lead] == '0') lead++;
            exp += intLen - 1 - lead;
            digits = digits.Substring(lead).TrimEnd('0');
            if (digits.Length == 0) digits = "0";
            string m = digits.Substring(0, 1) + "." + (digits.Length > 1 ? digits.Substring(1) : "0");
            return (neg ? "-" : "") + m + "E" + exp;
        }
    }
}
