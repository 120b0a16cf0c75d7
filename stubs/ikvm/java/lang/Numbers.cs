// Stand-in for java.lang.Number and the Java box classes (Integer, Long, Short, Byte, Float, Double,
// Boolean, Character) with their parse/valueOf/toString statics, following Java's rules.
using System;
using System.Globalization;

namespace java.lang
{
	[Serializable]
	public abstract class Number : Object, java.io.Serializable.__Interface
	{
		public abstract int intValue();

		public abstract long longValue();

		public abstract float floatValue();

		public abstract double doubleValue();

		public virtual byte byteValue() => unchecked((byte)intValue());

		public virtual short shortValue() => (short)intValue();

		// Java's Long.parseLong: optional sign, digits of the radix, no blanks, range checked.
		internal static long Parse(string s, int radix, long min, long max)
		{
			if (s == null)
			{
				throw new NumberFormatException("null");
			}
			if (radix < 2 || radix > 36)
			{
				throw new NumberFormatException("radix " + radix + " out of range");
			}
			int i = 0;
			bool negative = false;
			if (s.Length > 0 && (s[0] == '-' || s[0] == '+'))
			{
				negative = s[0] == '-';
				i = 1;
			}
			if (i >= s.Length)
			{
				throw new NumberFormatException("For input string: \"" + s + "\"");
			}
			decimal result = 0;
			for (; i < s.Length; i++)
			{
				int d = Character.digit(s[i], radix);
				if (d < 0)
				{
					throw new NumberFormatException("For input string: \"" + s + "\"" + (radix != 10 ? " under radix " + radix : ""));
				}
				result = result * radix + d;
				if (result > (decimal)max + 1)
				{
					throw new NumberFormatException("For input string: \"" + s + "\"" + (radix != 10 ? " under radix " + radix : ""));
				}
			}
			if (negative)
			{
				result = -result;
			}
			if (result < min || result > max)
			{
				throw new NumberFormatException("For input string: \"" + s + "\"" + (radix != 10 ? " under radix " + radix : ""));
			}
			return (long)result;
		}

		internal static double ParseDouble(string s)
		{
			if (s == null)
			{
				throw new NullPointerException();
			}
			string t = s.Trim();
			if (t.Length > 1 && "dDfF".IndexOf(t[t.Length - 1]) >= 0)
			{
				t = t.Substring(0, t.Length - 1);
			}
			switch (t.TrimStart('+'))
			{
				case "NaN":
					return double.NaN;
				case "Infinity":
					return double.PositiveInfinity;
				case "-Infinity":
					return double.NegativeInfinity;
			}
			// Java's Double.parseDouble also accepts hexadecimal floating literals such as
			// "0x1p3", but NumberStyles.Float does not, so this stub throws NumberFormatException
			// for them.
			if (t.Length == 0 || char.IsLetter(t[0]) || !double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
			{
				throw new NumberFormatException(t.Length == 0 ? "empty String" : "For input string: \"" + s + "\"");
			}
			return d;
		}

		// Java's Double.toString: shortest digits, plain between 10^-3 and 10^7, else d.dddE±n.
		internal static string JavaDouble(double d, bool isFloat)
		{
			if (double.IsNaN(d))
			{
				return "NaN";
			}
			if (double.IsPositiveInfinity(d))
			{
				return "Infinity";
			}
			if (double.IsNegativeInfinity(d))
			{
				return "-Infinity";
			}
			if (d == 0)
			{
				return 1 / d < 0 ? "-0.0" : "0.0";
			}
			string r = isFloat ? ((float)d).ToString("E8", CultureInfo.InvariantCulture) : d.ToString("R", CultureInfo.InvariantCulture);
			if (isFloat)
			{
				// shortest float digits that read back as the same float
				for (int p = 0; p < 9; p++)
				{
					string c = ((float)d).ToString("E" + p, CultureInfo.InvariantCulture);
					if (float.Parse(c, CultureInfo.InvariantCulture) == (float)d)
					{
						r = c;
						break;
					}
				}
			}
			bool negative = r[0] == '-';
			if (negative)
			{
				r = r.Substring(1);
			}
			int exp = 0;
			int e = r.IndexOfAny(new[] { 'E', 'e' });
			if (e >= 0)
			{
				exp = int.Parse(r.Substring(e + 1), CultureInfo.InvariantCulture);
				r = r.Substring(0, e);
			}
			int dot = r.IndexOf('.');
			string digits = dot < 0 ? r : r.Remove(dot, 1);
			int pointPos = (dot < 0 ? r.Length : dot) + exp;
			int lead = 0;
			while (lead < digits.Length - 1 && digits[lead] == '0')
			{
				lead++;
				pointPos--;
			}
			digits = digits.Substring(lead).TrimEnd('0');
			if (digits.Length == 0)
			{
				digits = "0";
			}
			double abs = global::System.Math.Abs(d);
			string result;
			if (abs >= 1e-3 && abs < 1e7)
			{
				if (pointPos <= 0)
				{
					result = "0." + new string('0', -pointPos) + digits;
				}
				else if (pointPos >= digits.Length)
				{
					result = digits + new string('0', pointPos - digits.Length) + ".0";
				}
				else
				{
					result = digits.Substring(0, pointPos) + "." + digits.Substring(pointPos);
				}
			}
			else
			{
				result = digits.Substring(0, 1) + "." + (digits.Length > 1 ? digits.Substring(1) : "0") + "E" + (pointPos - 1).ToString(CultureInfo.InvariantCulture);
			}
			return negative ? "-" + result : result;
		}
	}

	[Serializable]
	public sealed class Integer : Number, Comparable
	{
		public const int MIN_VALUE = int.MinValue;
		public const int MAX_VALUE = int.MaxValue;
		public const int SIZE = 32;
		public const int BYTES = 4;
		public static readonly Class TYPE = Class.forType(typeof(int));
		private static readonly Integer[] cache = new Integer[256];

		private readonly int value;

		public Integer(int value)
		{
			this.value = value;
		}

		public Integer(string s)
			: this(parseInt(s))
		{
		}

		public static Integer valueOf(int i)
		{
			if (i >= -128 && i <= 127)
			{
				return cache[i + 128] ?? (cache[i + 128] = new Integer(i));
			}
			return new Integer(i);
		}

		public static Integer valueOf(string s) => valueOf(parseInt(s));

		public static Integer valueOf(string s, int radix) => valueOf(parseInt(s, radix));

		public static int parseInt(string s) => (int)Parse(s, 10, int.MinValue, int.MaxValue);

		public static int parseInt(string s, int radix) => (int)Parse(s, radix, int.MinValue, int.MaxValue);

		/// <summary>
		/// No range check follows the cast, so a value outside int is truncated: "4294967296" gives
		/// 0 and "0x80000000" gives MIN_VALUE, where Java's Integer.decode throws
		/// NumberFormatException.
		/// </summary>
		public static Integer decode(string nm) => valueOf((int)Long.decode(nm).longValue());

		public static string toString(int i) => i.ToString(CultureInfo.InvariantCulture);

		public static string toString(int i, int radix) => Long.toString(i, radix);

		public static string toHexString(int i) => Convert.ToString(i, 16);

		public static string toOctalString(int i) => Convert.ToString(i, 8);

		public static string toBinaryString(int i) => Convert.ToString(i, 2);

		public static int compare(int x, int y) => x < y ? -1 : x == y ? 0 : 1;

		public static int signum(int i) => global::System.Math.Sign(i);

		public static int bitCount(int i)
		{
			uint u = (uint)i;
			int n = 0;
			while (u != 0)
			{
				n += (int)(u & 1);
				u >>= 1;
			}
			return n;
		}

		public static int hashCode(int value) => value;

		public static int max(int a, int b) => global::System.Math.Max(a, b);

		public static int min(int a, int b) => global::System.Math.Min(a, b);

		public static int sum(int a, int b) => a + b;

		public override int intValue() => value;

		public override long longValue() => value;

		public override float floatValue() => value;

		public override double doubleValue() => value;

		public override string toString() => toString(value);

		public override int hashCode() => value;

		public override bool equals(object obj) => obj is Integer other && other.value == value;

		public int compareTo(object o) => compare(value, ((Integer)o).value);

		int IComparable.CompareTo(object o) => compareTo(o);
	}

	[Serializable]
	public sealed class Long : Number, Comparable
	{
		public const long MIN_VALUE = long.MinValue;
		public const long MAX_VALUE = long.MaxValue;
		public const int SIZE = 64;
		public const int BYTES = 8;
		public static readonly Class TYPE = Class.forType(typeof(long));

		private readonly long value;

		public Long(long value)
		{
			this.value = value;
		}

		public Long(string s)
			: this(parseLong(s))
		{
		}

		/// <summary>
		/// Every call builds a new Long, so Long.valueOf(5) == Long.valueOf(5) is false here, while
		/// Java hands out cached instances for -128 to 127 and the comparison is true.
		/// </summary>
		public static Long valueOf(long l) => new Long(l);

		public static Long valueOf(string s) => new Long(parseLong(s));

		public static Long valueOf(string s, int radix) => new Long(parseLong(s, radix));

		public static long parseLong(string s) => Parse(s, 10, long.MinValue, long.MaxValue);

		public static long parseLong(string s, int radix) => Parse(s, radix, long.MinValue, long.MaxValue);

		public static Long decode(string nm)
		{
			if (nm == null)
			{
				throw new NullPointerException();
			}
			if (nm.Length == 0)
			{
				throw new NumberFormatException("Zero length string");
			}
			int i = 0;
			bool negative = false;
			if (nm[0] == '-' || nm[0] == '+')
			{
				negative = nm[0] == '-';
				i = 1;
			}
			int radix = 10;
			if (string.CompareOrdinal(nm, i, "0x", 0, 2) == 0 || string.CompareOrdinal(nm, i, "0X", 0, 2) == 0)
			{
				radix = 16;
				i += 2;
			}
			else if (string.CompareOrdinal(nm, i, "#", 0, 1) == 0)
			{
				radix = 16;
				i++;
			}
			else if (nm.Length > i + 1 && nm[i] == '0')
			{
				radix = 8;
				i++;
			}
			// A sign placed after the radix prefix is passed on to parseLong and accepted: "0x-1"
			// decodes to -1, where Java throws NumberFormatException for a sign in the wrong
			// position.
			long v = parseLong((negative ? "-" : "") + nm.Substring(i), radix);
			return new Long(v);
		}

		public static string toString(long l) => l.ToString(CultureInfo.InvariantCulture);

		public static string toString(long l, int radix)
		{
			if (radix < 2 || radix > 36)
			{
				radix = 10;
			}
			if (radix == 10 || l == 0)
			{
				return toString(l);
			}
			bool negative = l < 0;
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			ulong u = negative ? (ulong)(-(l + 1)) + 1 : (ulong)l;
			while (u > 0)
			{
				sb.Insert(0, Character.forDigit((int)(u % (ulong)radix), radix));
				u /= (ulong)radix;
			}
			return (negative ? "-" : "") + sb;
		}

		public static string toHexString(long l) => Convert.ToString(l, 16);

		public static string toOctalString(long l) => Convert.ToString(l, 8);

		public static string toBinaryString(long l) => Convert.ToString(l, 2);

		public static int compare(long x, long y) => x < y ? -1 : x == y ? 0 : 1;

		public static int signum(long l) => global::System.Math.Sign(l);

		public static int hashCode(long value) => (int)(value ^ (long)((ulong)value >> 32));

		public override int intValue() => (int)value;

		public override long longValue() => value;

		public override float floatValue() => value;

		public override double doubleValue() => value;

		public override string toString() => toString(value);

		public override int hashCode() => hashCode(value);

		public override bool equals(object obj) => obj is Long other && other.value == value;

		public int compareTo(object o) => compare(value, ((Long)o).value);

		int IComparable.CompareTo(object o) => compareTo(o);
	}

	[Serializable]
	public sealed class Short : Number, Comparable
	{
		public const short MIN_VALUE = short.MinValue;
		public const short MAX_VALUE = short.MaxValue;
		public static readonly Class TYPE = Class.forType(typeof(short));

		private readonly short value;

		public Short(short value)
		{
			this.value = value;
		}

		public Short(string s)
			: this(parseShort(s))
		{
		}

		/// <summary>
		/// Unlike Java, which caches Short instances for -128 to 127, each call here returns a new
		/// object, so reference comparison of two equal results is false.
		/// </summary>
		public static Short valueOf(short s) => new Short(s);

		public static Short valueOf(string s) => new Short(parseShort(s));

		public static Short valueOf(string s, int radix) => new Short(parseShort(s, radix));

		public static short parseShort(string s) => (short)Parse(s, 10, short.MinValue, short.MaxValue);

		public static short parseShort(string s, int radix) => (short)Parse(s, radix, short.MinValue, short.MaxValue);

		public static string toString(short s) => s.ToString(CultureInfo.InvariantCulture);

		public static int compare(short x, short y) => x - y;

		public override int intValue() => value;

		public override long longValue() => value;

		public override float floatValue() => value;

		public override double doubleValue() => value;

		public override short shortValue() => value;

		public override string toString() => toString(value);

		public override int hashCode() => value;

		public override bool equals(object obj) => obj is Short other && other.value == value;

		public int compareTo(object o) => value - ((Short)o).value;

		int IComparable.CompareTo(object o) => compareTo(o);
	}

	// Java's byte is signed; IKVM code holds it in global::System.Byte, so the value is read back as sbyte.
	[Serializable]
	public sealed class Byte : Number, Comparable
	{
		public const byte MIN_VALUE = 0x80;
		public const byte MAX_VALUE = 0x7F;
		public static readonly Class TYPE = Class.forType(typeof(byte));
		private static readonly Byte[] cache = new Byte[256];

		private readonly byte value;

		public Byte(byte value)
		{
			this.value = value;
		}

		public Byte(string s)
			: this(parseByte(s))
		{
		}

		public static Byte valueOf(byte b) => cache[b] ?? (cache[b] = new Byte(b));

		public static Byte valueOf(string s) => valueOf(parseByte(s));

		public static Byte valueOf(string s, int radix) => valueOf(parseByte(s, radix));

		public static byte parseByte(string s) => unchecked((byte)Parse(s, 10, sbyte.MinValue, sbyte.MaxValue));

		public static byte parseByte(string s, int radix) => unchecked((byte)Parse(s, radix, sbyte.MinValue, sbyte.MaxValue));

		public static string toString(byte b) => unchecked((sbyte)b).ToString(CultureInfo.InvariantCulture);

		public static int compare(byte x, byte y) => unchecked((sbyte)x - (sbyte)y);

		public override int intValue() => unchecked((sbyte)value);

		public override long longValue() => unchecked((sbyte)value);

		public override float floatValue() => unchecked((sbyte)value);

		public override double doubleValue() => unchecked((sbyte)value);

		public override byte byteValue() => value;

		public override string toString() => toString(value);

		public override int hashCode() => intValue();

		public override bool equals(object obj) => obj is Byte other && other.value == value;

		public int compareTo(object o) => compare(value, ((Byte)o).value);

		int IComparable.CompareTo(object o) => compareTo(o);
	}

	[Serializable]
	public sealed class Double : Number, Comparable
	{
		public const double MAX_VALUE = double.MaxValue;
		public const double MIN_VALUE = double.Epsilon;
		public const double NaN = double.NaN;
		public const double POSITIVE_INFINITY = double.PositiveInfinity;
		public const double NEGATIVE_INFINITY = double.NegativeInfinity;
		public static readonly Class TYPE = Class.forType(typeof(double));

		private readonly double value;

		public Double(double value)
		{
			this.value = value;
		}

		public Double(string s)
			: this(parseDouble(s))
		{
		}

		public static Double valueOf(double d) => new Double(d);

		public static Double valueOf(string s) => new Double(parseDouble(s));

		public static double parseDouble(string s) => ParseDouble(s);

		public static string toString(double d) => JavaDouble(d, false);

		public static bool isNaN(double v) => double.IsNaN(v);

		public static bool isInfinite(double v) => double.IsInfinity(v);

		public static long doubleToLongBits(double value) => double.IsNaN(value) ? 0x7ff8000000000000L : BitConverter.DoubleToInt64Bits(value);

		public static long doubleToRawLongBits(double value) => BitConverter.DoubleToInt64Bits(value);

		public static double longBitsToDouble(long bits) => BitConverter.Int64BitsToDouble(bits);

		public static int compare(double d1, double d2)
		{
			if (d1 < d2)
			{
				return -1;
			}
			if (d1 > d2)
			{
				return 1;
			}
			long b1 = doubleToLongBits(d1), b2 = doubleToLongBits(d2);
			return b1 == b2 ? 0 : b1 < b2 ? -1 : 1;
		}

		public static int hashCode(double value) => Long.hashCode(doubleToLongBits(value));

		public bool isNaN() => double.IsNaN(value);

		public bool isInfinite() => double.IsInfinity(value);

		public override int intValue() => IKVM.Runtime.ByteCodeHelper.d2i(value);

		public override long longValue() => IKVM.Runtime.ByteCodeHelper.d2l(value);

		public override float floatValue() => (float)value;

		public override double doubleValue() => value;

		public override string toString() => toString(value);

		public override int hashCode() => hashCode(value);

		public override bool equals(object obj) => obj is Double other && doubleToLongBits(other.value) == doubleToLongBits(value);

		public int compareTo(object o) => compare(value, ((Double)o).value);

		int IComparable.CompareTo(object o) => compareTo(o);
	}

	[Serializable]
	public sealed class Float : Number, Comparable
	{
		public const float MAX_VALUE = float.MaxValue;
		public const float MIN_VALUE = float.Epsilon;
		public const float NaN = float.NaN;
		public const float POSITIVE_INFINITY = float.PositiveInfinity;
		public const float NEGATIVE_INFINITY = float.NegativeInfinity;
		public static readonly Class TYPE = Class.forType(typeof(float));

		private readonly float value;

		public Float(float value)
		{
			this.value = value;
		}

		public Float(double value)
		{
			this.value = (float)value;
		}

		public Float(string s)
			: this(parseFloat(s))
		{
		}

		public static Float valueOf(float f) => new Float(f);

		public static Float valueOf(string s) => new Float(parseFloat(s));

		public static float parseFloat(string s) => (float)ParseDouble(s);

		public static string toString(float f) => JavaDouble(f, true);

		public static bool isNaN(float v) => float.IsNaN(v);

		public static bool isInfinite(float v) => float.IsInfinity(v);

		public static int floatToIntBits(float value) => float.IsNaN(value) ? 0x7fc00000 : BitConverter.ToInt32(BitConverter.GetBytes(value), 0);

		public static int floatToRawIntBits(float value) => BitConverter.ToInt32(BitConverter.GetBytes(value), 0);

		public static float intBitsToFloat(int bits) => BitConverter.ToSingle(BitConverter.GetBytes(bits), 0);

		public static int compare(float f1, float f2) => Double.compare(f1, f2);

		public bool isNaN() => float.IsNaN(value);

		public override int intValue() => IKVM.Runtime.ByteCodeHelper.f2i(value);

		public override long longValue() => IKVM.Runtime.ByteCodeHelper.f2l(value);

		public override float floatValue() => value;

		public override double doubleValue() => value;

		public override string toString() => toString(value);

		public override int hashCode() => floatToIntBits(value);

		public override bool equals(object obj) => obj is Float other && floatToIntBits(other.value) == floatToIntBits(value);

		public int compareTo(object o) => compare(value, ((Float)o).value);

		int IComparable.CompareTo(object o) => compareTo(o);
	}

	[Serializable]
	public sealed class Boolean : Object, Comparable, java.io.Serializable.__Interface
	{
		public static readonly Boolean TRUE = new Boolean(true);
		public static readonly Boolean FALSE = new Boolean(false);
		public static readonly Class TYPE = Class.forType(typeof(bool));

		private readonly bool value;

		public Boolean(bool value)
		{
			this.value = value;
		}

		public Boolean(string s)
			: this(parseBoolean(s))
		{
		}

		public static Boolean valueOf(bool b) => b ? TRUE : FALSE;

		public static Boolean valueOf(string s) => parseBoolean(s) ? TRUE : FALSE;

		public static bool parseBoolean(string s) => s != null && String.instancehelper_equalsIgnoreCase(s, "true");

		public static string toString(bool b) => b ? "true" : "false";

		public static int compare(bool x, bool y) => x == y ? 0 : x ? 1 : -1;

		public static bool getBoolean(string name) => parseBoolean(System.getProperty(name));

		public bool booleanValue() => value;

		public override string toString() => toString(value);

		public override int hashCode() => value ? 1231 : 1237;

		public override bool equals(object obj) => obj is Boolean other && other.value == value;

		public int compareTo(object o) => compare(value, ((Boolean)o).value);

		int IComparable.CompareTo(object o) => compareTo(o);
	}

	[Serializable]
	public sealed class Character : Object, Comparable, java.io.Serializable.__Interface
	{
		public const char MIN_VALUE = '\u0000';
		public const char MAX_VALUE = '\uffff';
		public const int MIN_RADIX = 2;
		public const int MAX_RADIX = 36;
		public static readonly Class TYPE = Class.forType(typeof(char));

		private readonly char value;

		public Character(char value)
		{
			this.value = value;
		}

		/// <summary>
		/// Java caches Character instances for 0 to 127; this stub always allocates, so two valueOf
		/// results for the same char are never the same reference.
		/// </summary>
		public static Character valueOf(char c) => new Character(c);

		public static string toString(char c) => c.ToString();

		public static bool isDigit(char c) => char.IsDigit(c);

		public static bool isDigit(int codePoint) => codePoint < 0x10000 ? char.IsDigit((char)codePoint) : CharUnicodeInfo.GetUnicodeCategory(char.ConvertFromUtf32(codePoint), 0) == UnicodeCategory.DecimalDigitNumber;

		public static bool isLetter(char c) => char.IsLetter(c);

		public static bool isLetter(int codePoint) => codePoint < 0x10000 ? char.IsLetter((char)codePoint) : char.IsLetter(char.ConvertFromUtf32(codePoint), 0);

		public static bool isLetterOrDigit(char c) => char.IsLetterOrDigit(c);

		public static bool isLetterOrDigit(int codePoint) => isLetter(codePoint) || isDigit(codePoint);

		public static bool isUpperCase(char c) => char.IsUpper(c);

		public static bool isLowerCase(char c) => char.IsLower(c);

		/// <summary>
		/// Java also counts letter numbers and Other_Alphabetic characters as alphabetic, so a
		/// Roman numeral such as U+2160 is alphabetic there but false here, because only
		/// char.IsLetter is consulted.
		/// </summary>
		public static bool isAlphabetic(int codePoint) => isLetter(codePoint);

		public static bool isSpaceChar(char c)
		{
			UnicodeCategory cat = CharUnicodeInfo.GetUnicodeCategory(c);
			return cat == UnicodeCategory.SpaceSeparator || cat == UnicodeCategory.LineSeparator || cat == UnicodeCategory.ParagraphSeparator;
		}

		public static bool isWhitespace(char c)
		{
			if (c == '\u00A0' || c == '\u2007' || c == '\u202F')
			{
				return false;
			}
			return isSpaceChar(c) || (c >= '\t' && c <= '\r') || (c >= '\u001C' && c <= '\u001F');
		}

		public static bool isWhitespace(int codePoint) => codePoint < 0x10000 && isWhitespace((char)codePoint);

		public static bool isISOControl(char c) => c <= '\u001F' || (c >= '\u007F' && c <= '\u009F');

		public static bool isISOControl(int codePoint) => (codePoint >= 0 && codePoint <= 0x1F) || (codePoint >= 0x7F && codePoint <= 0x9F);

		public static bool isIdentifierIgnorable(char c)
		{
			return (c <= '\u0008') || (c >= '\u000E' && c <= '\u001B') || (c >= '\u007F' && c <= '\u009F') || CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.Format;
		}

		public static bool isJavaIdentifierStart(char c)
		{
			UnicodeCategory cat = CharUnicodeInfo.GetUnicodeCategory(c);
			return char.IsLetter(c) || cat == UnicodeCategory.LetterNumber || cat == UnicodeCategory.CurrencySymbol || cat == UnicodeCategory.ConnectorPunctuation;
		}

		public static bool isJavaIdentifierPart(char c)
		{
			UnicodeCategory cat = CharUnicodeInfo.GetUnicodeCategory(c);
			return isJavaIdentifierStart(c) || char.IsDigit(c) || cat == UnicodeCategory.SpacingCombiningMark || cat == UnicodeCategory.NonSpacingMark || isIdentifierIgnorable(c);
		}

		public static char toUpperCase(char c) => char.ToUpperInvariant(c);

		/// <summary>
		/// Supplementary code points come back unchanged; Java maps them too, turning U+10428 into
		/// U+10400, for example. The same holds for toLowerCase below.
		/// </summary>
		public static int toUpperCase(int codePoint) => codePoint < 0x10000 ? char.ToUpperInvariant((char)codePoint) : codePoint;

		public static char toLowerCase(char c) => char.ToLowerInvariant(c);

		public static int toLowerCase(int codePoint) => codePoint < 0x10000 ? char.ToLowerInvariant((char)codePoint) : codePoint;

		public static int digit(char c, int radix)
		{
			if (radix < MIN_RADIX || radix > MAX_RADIX)
			{
				return -1;
			}
			int d;
			if (char.IsDigit(c))
			{
				d = (int)char.GetNumericValue(c);
			}
			else if (c >= 'a' && c <= 'z')
			{
				d = c - 'a' + 10;
			}
			else if (c >= 'A' && c <= 'Z')
			{
				d = c - 'A' + 10;
			}
			else if (c >= '\uFF21' && c <= '\uFF3A')
			{
				d = c - '\uFF21' + 10;
			}
			else if (c >= '\uFF41' && c <= '\uFF5A')
			{
				d = c - '\uFF41' + 10;
			}
			else
			{
				return -1;
			}
			return d < radix ? d : -1;
		}

		public static char forDigit(int digit, int radix)
		{
			if (digit < 0 || digit >= radix || radix < MIN_RADIX || radix > MAX_RADIX)
			{
				return '\0';
			}
			return digit < 10 ? (char)('0' + digit) : (char)('a' + digit - 10);
		}

		/// <summary>
		/// Only digits and the Latin letters (ASCII and fullwidth) count here, so a Roman numeral
		/// such as U+216B gives -1, where Java's getNumericValue returns 12 (and -2 for fractions).
		/// </summary>
		public static int getNumericValue(char c) => digit(c, 36);

		public static int compare(char x, char y) => x - y;

		public char charValue() => value;

		public override string toString() => value.ToString();

		public override int hashCode() => value;

		public override bool equals(object obj) => obj is Character other && other.value == value;

		public int compareTo(object o) => value - ((Character)o).value;

		int IComparable.CompareTo(object o) => compareTo(o);

		// The Unicode block of a character (the blocks of the Basic Multilingual Plane).
		public sealed class UnicodeBlock : Object
		{
			private static readonly UnicodeBlock[] blocks =
			{
				new UnicodeBlock("BASIC_LATIN", 0x0000, 0x007F),
				new UnicodeBlock("LATIN_1_SUPPLEMENT", 0x0080, 0x00FF),
				new UnicodeBlock("LATIN_EXTENDED_A", 0x0100, 0x017F),
				new UnicodeBlock("LATIN_EXTENDED_B", 0x0180, 0x024F),
				new UnicodeBlock("IPA_EXTENSIONS", 0x0250, 0x02AF),
				new UnicodeBlock("SPACING_MODIFIER_LETTERS", 0x02B0, 0x02FF),
				new UnicodeBlock("COMBINING_DIACRITICAL_MARKS", 0x0300, 0x036F),
				new UnicodeBlock("GREEK", 0x0370, 0x03FF),
				new UnicodeBlock("CYRILLIC", 0x0400, 0x04FF),
				new UnicodeBlock("CYRILLIC_SUPPLEMENTARY", 0x0500, 0x052F),
				new UnicodeBlock("ARMENIAN", 0x0530, 0x058F),
				new UnicodeBlock("HEBREW", 0x0590, 0x05FF),
				new UnicodeBlock("ARABIC", 0x0600, 0x06FF),
				new UnicodeBlock("SYRIAC", 0x0700, 0x074F),
				new UnicodeBlock("THAANA", 0x0780, 0x07BF),
				new UnicodeBlock("DEVANAGARI", 0x0900, 0x097F),
				new UnicodeBlock("BENGALI", 0x0980, 0x09FF),
				new UnicodeBlock("GURMUKHI", 0x0A00, 0x0A7F),
				new UnicodeBlock("GUJARATI", 0x0A80, 0x0AFF),
				new UnicodeBlock("ORIYA", 0x0B00, 0x0B7F),
				new UnicodeBlock("TAMIL", 0x0B80, 0x0BFF),
				new UnicodeBlock("TELUGU", 0x0C00, 0x0C7F),
				new UnicodeBlock("KANNADA", 0x0C80, 0x0CFF),
				new UnicodeBlock("MALAYALAM", 0x0D00, 0x0D7F),
				new UnicodeBlock("SINHALA", 0x0D80, 0x0DFF),
				new UnicodeBlock("THAI", 0x0E00, 0x0E7F),
				new UnicodeBlock("LAO", 0x0E80, 0x0EFF),
				new UnicodeBlock("TIBETAN", 0x0F00, 0x0FFF),
				new UnicodeBlock("MYANMAR", 0x1000, 0x109F),
				new UnicodeBlock("GEORGIAN", 0x10A0, 0x10FF),
				new UnicodeBlock("HANGUL_JAMO", 0x1100, 0x11FF),
				new UnicodeBlock("ETHIOPIC", 0x1200, 0x137F),
				new UnicodeBlock("CHEROKEE", 0x13A0, 0x13FF),
				new UnicodeBlock("UNIFIED_CANADIAN_ABORIGINAL_SYLLABICS", 0x1400, 0x167F),
				new UnicodeBlock("OGHAM", 0x1680, 0x169F),
				new UnicodeBlock("RUNIC", 0x16A0, 0x16FF),
				new UnicodeBlock("KHMER", 0x1780, 0x17FF),
				new UnicodeBlock("MONGOLIAN", 0x1800, 0x18AF),
				new UnicodeBlock("LATIN_EXTENDED_ADDITIONAL", 0x1E00, 0x1EFF),
				new UnicodeBlock("GREEK_EXTENDED", 0x1F00, 0x1FFF),
				new UnicodeBlock("GENERAL_PUNCTUATION", 0x2000, 0x206F),
				new UnicodeBlock("SUPERSCRIPTS_AND_SUBSCRIPTS", 0x2070, 0x209F),
				new UnicodeBlock("CURRENCY_SYMBOLS", 0x20A0, 0x20CF),
				new UnicodeBlock("COMBINING_MARKS_FOR_SYMBOLS", 0x20D0, 0x20FF),
				new UnicodeBlock("LETTERLIKE_SYMBOLS", 0x2100, 0x214F),
				new UnicodeBlock("NUMBER_FORMS", 0x2150, 0x218F),
				new UnicodeBlock("ARROWS", 0x2190, 0x21FF),
				new UnicodeBlock("MATHEMATICAL_OPERATORS", 0x2200, 0x22FF),
				new UnicodeBlock("MISCELLANEOUS_TECHNICAL", 0x2300, 0x23FF),
				new UnicodeBlock("CONTROL_PICTURES", 0x2400, 0x243F),
				new UnicodeBlock("OPTICAL_CHARACTER_RECOGNITION", 0x2440, 0x245F),
				new UnicodeBlock("ENCLOSED_ALPHANUMERICS", 0x2460, 0x24FF),
				new UnicodeBlock("BOX_DRAWING", 0x2500, 0x257F),
				new UnicodeBlock("BLOCK_ELEMENTS", 0x2580, 0x259F),
				new UnicodeBlock("GEOMETRIC_SHAPES", 0x25A0, 0x25FF),
				new UnicodeBlock("MISCELLANEOUS_SYMBOLS", 0x2600, 0x26FF),
				new UnicodeBlock("DINGBATS", 0x2700, 0x27BF),
				new UnicodeBlock("BRAILLE_PATTERNS", 0x2800, 0x28FF),
				new UnicodeBlock("CJK_RADICALS_SUPPLEMENT", 0x2E80, 0x2EFF),
				new UnicodeBlock("KANGXI_RADICALS", 0x2F00, 0x2FDF),
				new UnicodeBlock("CJK_SYMBOLS_AND_PUNCTUATION", 0x3000, 0x303F),
				new UnicodeBlock("HIRAGANA", 0x3040, 0x309F),
				new UnicodeBlock("KATAKANA", 0x30A0, 0x30FF),
				new UnicodeBlock("BOPOMOFO", 0x3100, 0x312F),
				new UnicodeBlock("HANGUL_COMPATIBILITY_JAMO", 0x3130, 0x318F),
				new UnicodeBlock("KANBUN", 0x3190, 0x319F),
				new UnicodeBlock("ENCLOSED_CJK_LETTERS_AND_MONTHS", 0x3200, 0x32FF),
				new UnicodeBlock("CJK_COMPATIBILITY", 0x3300, 0x33FF),
				new UnicodeBlock("CJK_UNIFIED_IDEOGRAPHS_EXTENSION_A", 0x3400, 0x4DBF),
				new UnicodeBlock("CJK_UNIFIED_IDEOGRAPHS", 0x4E00, 0x9FFF),
				new UnicodeBlock("YI_SYLLABLES", 0xA000, 0xA48F),
				new UnicodeBlock("YI_RADICALS", 0xA490, 0xA4CF),
				new UnicodeBlock("HANGUL_SYLLABLES", 0xAC00, 0xD7AF),
				new UnicodeBlock("HIGH_SURROGATES", 0xD800, 0xDB7F),
				new UnicodeBlock("HIGH_PRIVATE_USE_SURROGATES", 0xDB80, 0xDBFF),
				new UnicodeBlock("LOW_SURROGATES", 0xDC00, 0xDFFF),
				new UnicodeBlock("PRIVATE_USE_AREA", 0xE000, 0xF8FF),
				new UnicodeBlock("CJK_COMPATIBILITY_IDEOGRAPHS", 0xF900, 0xFAFF),
				new UnicodeBlock("ALPHABETIC_PRESENTATION_FORMS", 0xFB00, 0xFB4F),
				new UnicodeBlock("ARABIC_PRESENTATION_FORMS_A", 0xFB50, 0xFDFF),
				new UnicodeBlock("COMBINING_HALF_MARKS", 0xFE20, 0xFE2F),
				new UnicodeBlock("CJK_COMPATIBILITY_FORMS", 0xFE30, 0xFE4F),
				new UnicodeBlock("SMALL_FORM_VARIANTS", 0xFE50, 0xFE6F),
				new UnicodeBlock("ARABIC_PRESENTATION_FORMS_B", 0xFE70, 0xFEFF),
				new UnicodeBlock("HALFWIDTH_AND_FULLWIDTH_FORMS", 0xFF00, 0xFFEF),
				new UnicodeBlock("SPECIALS", 0xFFF0, 0xFFFF),
			};

			private readonly string name;
			private readonly int start;
			private readonly int end;

			private UnicodeBlock(string name, int start, int end)
			{
				this.name = name;
				this.start = start;
				this.end = end;
			}

			public static UnicodeBlock of(char c) => of((int)c);

			/// <summary>
			/// The table stops at U+FFFF, so any supplementary code point gives null here, while
			/// Java returns its block, for instance LINEAR_B_SYLLABARY for U+10000.
			/// </summary>
			public static UnicodeBlock of(int codePoint)
			{
				if (codePoint < 0 || codePoint > 0x10FFFF)
				{
					throw new IllegalArgumentException("Not a valid Unicode code point: " + codePoint);
				}
				int lo = 0, hi = blocks.Length - 1;
				while (lo <= hi)
				{
					int mid = (lo + hi) / 2;
					UnicodeBlock b = blocks[mid];
					if (codePoint < b.start)
					{
						hi = mid - 1;
					}
					else if (codePoint > b.end)
					{
						lo = mid + 1;
					}
					else
					{
						return b;
					}
				}
				return null;
			}

			/// <summary>
			/// Only constant names and names with spaces or hyphens in place of underscores match;
			/// Java also accepts the canonical name with its spaces removed, such as "BasicLatin",
			/// which throws here.
			/// </summary>
			public static UnicodeBlock forName(string blockName)
			{
				string n = blockName.ToUpperInvariant().Replace(' ', '_').Replace('-', '_');
				foreach (UnicodeBlock b in blocks)
				{
					if (b.name == n)
					{
						return b;
					}
				}
				throw new IllegalArgumentException("Not a valid block name: " + blockName);
			}

			public override string toString() => name;
		}
	}
}
