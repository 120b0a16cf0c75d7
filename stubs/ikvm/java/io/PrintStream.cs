// Stands in for java.io.PrintStream of the Java class library: text written through a charset
// onto an OutputStream; errors set a flag (checkError) instead of throwing.
using System;
using System.Text;

namespace java.io
{
    public class PrintStream : FilterOutputStream
    {
        private readonly bool autoFlush;
        private readonly Encoding encoding;
        private bool trouble;

        public PrintStream(OutputStream @out) : this(@out, false) { }

        public PrintStream(OutputStream @out, bool autoFlush) : base(@out)
        {
            this.autoFlush = autoFlush;
            encoding = java.nio.charset.Charset.defaultCharset().encoding;
        }

        public PrintStream(OutputStream @out, bool autoFlush, string encoding) : base(@out)
        {
            this.autoFlush = autoFlush;
            this.encoding = java.nio.charset.Charset.lookup(encoding);
        }

        public PrintStream(string fileName) : this(new FileOutputStream(fileName), false) { }

        public PrintStream(File file) : this(new FileOutputStream(file), false) { }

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

        public override void write(int b)
        {
            try
            {
                @out.write(b);
                if (b == '\n' && autoFlush) @out.flush();
            }
            catch (IOException) { trouble = true; }
        }

        public override void write(byte[] buf, int off, int len)
        {
            try
            {
                @out.write(buf, off, len);
                if (autoFlush) @out.flush();
            }
            catch (IOException) { trouble = true; }
        }

        private void text(string s)
        {
            try
            {
                byte[] b = encoding.GetBytes(s);
                @out.write(b, 0, b.Length);
                if (autoFlush && s.IndexOf('\n') >= 0) @out.flush();
            }
            catch (IOException) { trouble = true; }
        }

        private void newLine()
        {
            text(Environment.NewLine);
            if (autoFlush) flush();
        }

        public virtual void print(string s) => text(s ?? "null");
        public virtual void print(object obj) => text(JavaText.valueOf(obj));
        public virtual void print(char c) => text(c.ToString());
        public virtual void print(bool b) => text(b ? "true" : "false");
        public virtual void print(int i) => text(i.ToString());
        public virtual void print(long l) => text(l.ToString());
        public virtual void print(double d) => text(JavaText.valueOf(d));
        /// <summary>
        /// A null array becomes an empty string here, because new string(null) gives String.Empty,
        /// so nothing is printed; Java's print(char[]) throws NullPointerException.
        /// </summary>
        public virtual void print(char[] s) => text(new string(s));

        public virtual void println() => newLine();
        public virtual void println(string x) { print(x); newLine(); }
        public virtual void println(object x) { print(x); newLine(); }
        public virtual void println(char x) { print(x); newLine(); }
        public virtual void println(bool x) { print(x); newLine(); }
        public virtual void println(int x) { print(x); newLine(); }
        public virtual void println(long x) { print(x); newLine(); }
        public virtual void println(double x) { print(x); newLine(); }
        public virtual void println(char[] x) { print(x); newLine(); }
    }
}
