// Stand-in helper (IKVM/Java class library): Java charset names as .NET encodings, used by the
// java.lang.String byte conversions.
using System;
using System.Text;

namespace java.lang
{
	internal static class Charsets
	{
		// The platform charset Java would use (file.encoding).
		internal static Encoding Default => Encoding.Default;

		internal static Encoding ForName(string name)
		{
			Encoding e = Lookup(name);
			if (e == null)
			{
				Throwable t = IKVM.Runtime.ByteCodeHelper.Named("java.io.UnsupportedEncodingException", name) ?? new IllegalArgumentException("Unsupported encoding: " + name);
				throw t;
			}
			return e;
		}

		internal static Encoding Lookup(string name)
		{
			if (name == null)
			{
				return null;
			}
			string n = name.Trim().ToUpperInvariant().Replace('_', '-');
			switch (n)
			{
				case "UTF-8":
				case "UTF8":
					return new UTF8Encoding(false);
				// UTF-16 maps to big-endian with no byte-order mark, while Java's UTF-16 charset
				// writes a big-endian byte-order mark when encoding.
				case "UTF-16":
				case "UTF16":
				case "UTF-16BE":
				case "UNICODEBIGUNMARKED":
					return new UnicodeEncoding(true, false);
				case "UTF-16LE":
				case "UNICODELITTLEUNMARKED":
					return new UnicodeEncoding(false, false);
				case "UTF-32":
				case "UTF-32BE":
					return new UTF32Encoding(true, false);
				case "UTF-32LE":
					return new UTF32Encoding(false, false);
				case "US-ASCII":
				case "ASCII":
					return Encoding.ASCII;
				case "ISO-8859-1":
				case "ISO8859-1":
				case "ISO8859_1":
				case "LATIN1":
				case "8859-1":
					n = "iso-8859-1";
					break;
			}
			if (n.StartsWith("CP", StringComparison.Ordinal) && int.TryParse(n.Substring(2), out int cp))
			{
				n = cp >= 1250 && cp <= 1258 ? "windows-" + cp : "ibm" + cp.ToString("000");
			}
			else if (n.StartsWith("WINDOWS-", StringComparison.Ordinal) || n.StartsWith("ISO-", StringComparison.Ordinal))
			{
				n = n.ToLowerInvariant();
			}
			try
			{
				return Encoding.GetEncoding(n);
			}
			catch (ArgumentException)
			{
				return null;
			}
			catch (NotSupportedException)
			{
				return null;
			}
		}
	}
}
