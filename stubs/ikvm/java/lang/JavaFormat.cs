// Stand-in helper (Java class library): the java.util.Formatter syntax behind String.format,
// %[index$][flags][width][.precision]conversion, written over .NET number formatting.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace java.lang
{
	internal static class JavaFormat
	{
		// The decimal digits of an integer too large for long.
		private sealed class BigDigits
		{
			internal readonly string Digits;

			internal BigDigits(string digits)
			{
				Digits = digits;
			}
		}

		private static readonly Regex Spec = new Regex(@"%(\d+\$|<)?([-#+ 0,(]*)(\d+)?(\.\d+)?([tT]?[a-zA-Z%])");

		internal static string Format(string format, object[] args)
		{
			if (format == null)
			{
				throw new NullPointerException();
			}
			if (args == null)
			{
				args = new object[] { null };
			}
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			int pos = 0, ordinary = 0, last = -1;
			Match m = Spec.Match(format);
			while (m.Success)
			{
				sb.Append(format, pos, m.Index - pos);
				pos = m.Index + m.Length;
				string conv = m.Groups[5].Value;
				string flags = m.Groups[2].Value;
				int width = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : -1;
				int precision = m.Groups[4].Success ? int.Parse(m.Groups[4].Value.Substring(1)) : -1;
				if (conv == "%")
				{
					sb.Append(Pad("%", flags, width));
				}
				else if (conv == "n")
				{
					sb.Append(global::System.Environment.NewLine);
				}
				else
				{
					int index;
					if (m.Groups[1].Value == "<")
					{
						index = last;
					}
					else if (m.Groups[1].Success)
					{
						index = int.Parse(m.Groups[1].Value.TrimEnd('$')) - 1;
					}
					else
					{
						index = ordinary++;
					}
					if (index < 0 || index >= args.Length)
					{
						throw new IllegalArgumentException("Format specifier '" + m.Value + "'");
					}
					last = index;
					sb.Append(Pad(Convert(conv, flags, precision, args[index]), flags, width));
				}
				m = m.NextMatch();
			}
			// A lone '%' with no valid conversion after it does not match Spec, so it is copied
			// into the output as it stands; Java's Formatter throws
			// UnknownFormatConversionException for it instead, for example at the end of "50%".
			sb.Append(format, pos, format.Length - pos);
			return sb.ToString();
		}

		private static string Pad(string s, string flags, int width)
		{
			if (width <= s.Length)
			{
				return s;
			}
			if (flags.IndexOf('-') >= 0)
			{
				return s.PadRight(width);
			}
			if (flags.IndexOf('0') >= 0 && s.Length > 0)
			{
				int sign = s[0] == '-' || s[0] == '+' ? 1 : 0;
				return s.Substring(0, sign) + new string('0', width - s.Length) + s.Substring(sign);
			}
			return s.PadLeft(width);
		}

		private static string Convert(string conv, string flags, int precision, object arg)
		{
			bool upper = char.IsUpper(conv[0]);
			string result;
			switch (char.ToLowerInvariant(conv[0]))
			{
				case 's':
					result = String.valueOf(arg);
					if (precision >= 0 && precision < result.Length)
					{
						result = result.Substring(0, precision);
					}
					break;
				case 'b':
					result = arg == null ? "false" : arg is bool b ? String.valueOf(b) : "true";
					break;
				case 'h':
					result = arg == null ? "null" : Integer.toHexString(Object.instancehelper_hashCode(arg));
					break;
				case 'c':
					result = arg == null ? "null" : arg is char c ? c.ToString() : char.ConvertFromUtf32(global::System.Convert.ToInt32(Unbox(arg)));
					break;
				case 'd':
					result = arg == null ? "null" : Integral(Unbox(arg), flags);
					break;
				case 'x':
				case 'o':
					result = arg == null ? "null" : Radix(Unbox(arg), conv[0] == 'x' || conv[0] == 'X' ? 16 : 8, flags);
					break;
				case 'f':
				case 'e':
				case 'g':
					result = arg == null ? "null" : Floating(char.ToLowerInvariant(conv[0]), Unbox(arg), flags, precision);
					break;
				// Date and time conversions such as %tY or %TH land here and throw, whereas
				// java.util.Formatter formats Calendar, Date and long arguments with them.
				default:
					throw new IllegalArgumentException("Conversion = '" + conv + "'");
			}
			return upper ? result.ToUpperInvariant() : result;
		}

		private static object Unbox(object arg)
		{
			switch (arg)
			{
				case Double _:
				case Float _:
					return ((Number)arg).doubleValue();
				case Number n:
					switch (arg.GetType().FullName)
					{
						case "java.math.BigInteger":
							return new BigDigits(n.toString());
						case "java.math.BigDecimal":
							return decimal.Parse(n.toString(), NumberStyles.Float, CultureInfo.InvariantCulture);
					}
					// Integer, Short and Byte are widened to long here, so %x and %o of a negative
					// value print 64 bits: an Integer -1 gives "ffffffffffffffff", where Java
					// gives "ffffffff" (and "ff" for a Byte -1).
					return n.longValue();
			}
			return arg;
		}

		private static string Integral(object value, string flags)
		{
			// A Double or a numeric String reaches Convert.ToInt64 and is printed instead of
			// rejected; Java throws IllegalFormatConversionException for %d on a non-integral
			// argument.
			string s = value is BigDigits big ? big.Digits : global::System.Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture);
			return Signed(s, flags, true);
		}

		private static string Signed(string s, string flags, bool group)
		{
			bool negative = s.StartsWith("-");
			string digits = negative ? s.Substring(1) : s;
			if (group && flags.IndexOf(',') >= 0)
			{
				int dot = digits.IndexOf('.');
				string ip = dot < 0 ? digits : digits.Substring(0, dot);
				string fp = dot < 0 ? "" : digits.Substring(dot);
				global::System.Text.StringBuilder g = new global::System.Text.StringBuilder();
				for (int i = 0; i < ip.Length; i++)
				{
					if (i > 0 && (ip.Length - i) % 3 == 0)
					{
						g.Append(',');
					}
					g.Append(ip[i]);
				}
				digits = g + fp;
			}
			if (negative)
			{
				return flags.IndexOf('(') >= 0 ? "(" + digits + ")" : "-" + digits;
			}
			if (flags.IndexOf('+') >= 0)
			{
				return "+" + digits;
			}
			if (flags.IndexOf(' ') >= 0)
			{
				return " " + digits;
			}
			return digits;
		}

		private static string Radix(object value, int radix, string flags)
		{
			string s;
			switch (value)
			{
				case int i:
					s = global::System.Convert.ToString(i, radix);
					break;
				case short sh:
					s = global::System.Convert.ToString(sh, radix);
					break;
				case byte b:
					s = global::System.Convert.ToString(b, radix);
					break;
				case sbyte sb:
					s = global::System.Convert.ToString((byte)sb, radix);
					break;
				default:
					s = global::System.Convert.ToString(global::System.Convert.ToInt64(value), radix);
					break;
			}
			if (flags.IndexOf('#') >= 0)
			{
				s = (radix == 16 ? "0x" : "0") + s;
			}
			return s;
		}

		private static string Floating(char conv, object value, string flags, int precision)
		{
			double d = global::System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
			if (double.IsNaN(d))
			{
				return "NaN";
			}
			if (double.IsInfinity(d))
			{
				return d > 0 ? (flags.IndexOf('+') >= 0 ? "+Infinity" : "Infinity") : "-Infinity";
			}
			if (precision < 0)
			{
				precision = 6;
			}
			string s;
			switch (conv)
			{
				case 'e':
					s = d.ToString((precision == 0 ? "0" : "0." + new string('0', precision)) + "e+00", CultureInfo.InvariantCulture);
					break;
				case 'g':
					double a = global::System.Math.Abs(d);
					if (precision == 0)
					{
						precision = 1;
					}
					if (a != 0 && (a < 1e-4 || a >= global::System.Math.Pow(10, precision)))
					{
						s = d.ToString((precision - 1 == 0 ? "0" : "0." + new string('0', precision - 1)) + "e+00", CultureInfo.InvariantCulture);
					}
					else
					{
						int digits = a == 0 ? 0 : (int)global::System.Math.Floor(global::System.Math.Log10(a)) + 1;
						s = value is decimal dm ? dm.ToString("F" + global::System.Math.Max(0, precision - digits), CultureInfo.InvariantCulture) : d.ToString("F" + global::System.Math.Max(0, precision - digits), CultureInfo.InvariantCulture);
					}
					break;
				default:
					s = value is decimal dec ? global::System.Math.Round(dec, precision, MidpointRounding.AwayFromZero).ToString("F" + precision, CultureInfo.InvariantCulture) : RoundHalfUp(d, precision);
					break;
			}
			return Signed(s, flags, true);
		}

		// Java rounds %f half-up on the decimal digits of the value.
		private static string RoundHalfUp(double d, int precision)
		{
			if (global::System.Math.Abs(d) < 7.9e27)
			{
				decimal m = (decimal)d;
				if (precision <= 28)
				{
					return global::System.Math.Round(m, global::System.Math.Min(precision, 28), MidpointRounding.AwayFromZero).ToString("F" + precision, CultureInfo.InvariantCulture);
				}
			}
			return d.ToString("F" + precision, CultureInfo.InvariantCulture);
		}
	}
}
