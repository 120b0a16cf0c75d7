// Stands in for java.nio.charset.Charset / StandardCharsets of the Java class library, over
// System.Text.Encoding (encodings without byte-order mark, as Java writes none for these names).
using System;
using System.Text;

namespace java.nio.charset
{
    /// <summary>
    /// Maps Java charset names and aliases to canonical names, using fixed tables and the cp,
    /// windows and iso patterns, and then to .NET encodings. Names outside the tables are passed to
    /// Encoding.GetEncoding as given.
    /// </summary>
    public class Charset : java.lang.Object
    {
        internal readonly Encoding encoding;
        private readonly string canonicalName;

        private Charset(string canonicalName, Encoding encoding)
        {
            this.canonicalName = canonicalName;
            this.encoding = encoding;
        }

        private static string canonical(string name)
        {
            string n = name.Trim().ToLowerInvariant().Replace('_', '-');
            switch (n)
            {
                case "utf-8": case "utf8": return "UTF-8";
                case "iso-8859-1": case "iso8859-1": case "8859-1": case "latin1": case "iso-latin-1": case "l1": return "ISO-8859-1";
                case "us-ascii": case "ascii": case "ascii7": case "646": case "iso646-us": return "US-ASCII";
                case "utf-16": case "utf16": case "unicode": return "UTF-16";
                case "utf-16be": case "unicodebigunmarked": return "UTF-16BE";
                case "utf-16le": case "unicodelittleunmarked": return "UTF-16LE";
                case "utf-32": return "UTF-32";
            }
            if (n.StartsWith("cp") && n.Length > 2 && char.IsDigit(n[2]))
            {
                string num = n.Substring(2);
                return num.StartsWith("125") ? "windows-" + num : "IBM" + num;
            }
            if (n.StartsWith("windows-")) return "windows-" + n.Substring(8);
            if (n.StartsWith("iso-8859-") || n.StartsWith("iso8859-")) return "ISO-8859-" + n.Substring(n.LastIndexOf('-') + 1);
            return null;
        }

        private static Encoding encodingOf(string canonicalName, string name)
        {
            switch (canonicalName)
            {
                case "UTF-8": return new UTF8Encoding(false);
                case "UTF-16": return new UnicodeEncoding(true, true);
                case "UTF-16BE": return new UnicodeEncoding(true, false);
                case "UTF-16LE": return new UnicodeEncoding(false, false);
                case "UTF-32": return new UTF32Encoding(true, false);
            }
            return Encoding.GetEncoding(canonicalName ?? name);
        }

        // The encoding for a Java charset name; unknown names throw UnsupportedEncodingException
        // as the java.io classes do.
        internal static Encoding lookup(string charsetName)
        {
            if (charsetName == null) throw new java.lang.NullPointerException("charsetName");
            try { return forName(charsetName).encoding; }
            catch (java.lang.IllegalArgumentException) { throw new java.io.UnsupportedEncodingException(charsetName); }
        }

        public static Charset forName(string charsetName)
        {
            if (charsetName == null) throw new java.lang.IllegalArgumentException("Null charset name");
            // Every failure becomes UnsupportedCharsetException, whereas Java's forName throws
            // IllegalCharsetNameException for a syntactically illegal name, such as one containing
            // spaces.
            string c = canonical(charsetName);
            try
            {
                Encoding e = encodingOf(c, charsetName);
                return new Charset(c ?? e.WebName, e);
            }
            catch (ArgumentException) { throw new UnsupportedCharsetException(charsetName); }
            catch (NotSupportedException) { throw new UnsupportedCharsetException(charsetName); }
        }

        public static bool isSupported(string charsetName)
        {
            try { forName(charsetName); return true; }
            catch (UnsupportedCharsetException) { return false; }
        }

        public static Charset defaultCharset()
        {
            Encoding d = Encoding.Default;
            if (d.CodePage == 65001) return new Charset("UTF-8", new UTF8Encoding(false));
            return new Charset(canonical(d.WebName) ?? d.WebName, d);
        }

        public static java.util.SortedMap availableCharsets()
        {
            java.util.TreeMap map = new java.util.TreeMap();
            foreach (EncodingInfo info in Encoding.GetEncodings())
            {
                try
                {
                    Charset cs = forName(info.Name);
                    map.put(cs.name(), cs);
                }
                catch (UnsupportedCharsetException) { }
            }
            return map;
        }

        public string name() => canonicalName;

        public virtual string displayName() => canonicalName;

        public override bool equals(object obj) => obj is Charset c && c.canonicalName == canonicalName;

        public override int hashCode() => canonicalName.GetHashCode();

        public override string toString() => canonicalName;
    }

    public class UnsupportedCharsetException : java.lang.IllegalArgumentException
    {
        private readonly string charsetName;

        public UnsupportedCharsetException(string charsetName) : base(charsetName) { this.charsetName = charsetName; }
    }

    public sealed class StandardCharsets
    {
        public static readonly Charset US_ASCII = Charset.forName("US-ASCII");
        public static readonly Charset ISO_8859_1 = Charset.forName("ISO-8859-1");
        public static readonly Charset UTF_8 = Charset.forName("UTF-8");
        public static readonly Charset UTF_16BE = Charset.forName("UTF-16BE");
        public static readonly Charset UTF_16LE = Charset.forName("UTF-16LE");
        public static readonly Charset UTF_16 = Charset.forName("UTF-16");

        private StandardCharsets() { }
    }
}
