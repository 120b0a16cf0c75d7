// Stand-in for java.lang.String as IKVM exposes it: Java strings are global::System.String, and the Java
// methods are the static instancehelper_* / newhelper / valueOf / format members below.
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace java.lang
{
	public sealed class String
	{
		private String()
		{
		}

		// ---- construction ----

		public static string newhelper()
		{
			return "";
		}

		public static string newhelper(string s)
		{
			if (s == null)
			{
				throw new NullPointerException();
			}
			return s;
		}

		public static string newhelper(char[] value)
		{
			return new string(value);
		}

		public static string newhelper(char[] value, int offset, int count)
		{
			CheckRange(value.Length, offset, count);
			return new string(value, offset, count);
		}

		public static string newhelper(byte[] bytes)
		{
			return Charsets.Default.GetString(bytes);
		}

		public static string newhelper(byte[] bytes, int offset, int length)
		{
			CheckRange(bytes.Length, offset, length);
			return Charsets.Default.GetString(bytes, offset, length);
		}

		public static string newhelper(byte[] bytes, string charsetName)
		{
			return Charsets.ForName(charsetName).GetString(bytes);
		}

		public static string newhelper(byte[] bytes, java.nio.charset.Charset charset)
		{
			if (charset == null)
			{
				throw new NullPointerException("charset");
			}
			return charset.encoding.GetString(bytes);
		}

		public static string newhelper(byte[] bytes, int offset, int length, string charsetName)
		{
			CheckRange(bytes.Length, offset, length);
			return Charsets.ForName(charsetName).GetString(bytes, offset, length);
		}

		public static string newhelper(StringBuilder sb)
		{
			return sb.toString();
		}

		public static string newhelper(StringBuffer sb)
		{
			return sb.toString();
		}

		private static void CheckRange(int size, int offset, int count)
		{
			if (offset < 0 || count < 0 || offset > size - count)
			{
				throw new StringIndexOutOfBoundsException("offset " + offset + ", count " + count + ", length " + size);
			}
		}

		// ---- static helpers ----

		public static string valueOf(object obj)
		{
			return obj == null ? "null" : Object.instancehelper_toString(obj);
		}

		public static string valueOf(bool b)
		{
			return b ? "true" : "false";
		}

		public static string valueOf(char c)
		{
			return c.ToString();
		}

		public static string valueOf(int i)
		{
			return i.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string valueOf(long l)
		{
			return l.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string valueOf(float f)
		{
			return Float.toString(f);
		}

		public static string valueOf(double d)
		{
			return Double.toString(d);
		}

		public static string valueOf(char[] data)
		{
			return new string(data);
		}

		public static string valueOf(char[] data, int offset, int count)
		{
			return newhelper(data, offset, count);
		}

		public static string copyValueOf(char[] data)
		{
			return new string(data);
		}

		public static string copyValueOf(char[] data, int offset, int count)
		{
			return newhelper(data, offset, count);
		}

		public static string format(string format, params object[] args)
		{
			return JavaFormat.Format(format, args);
		}

		public static string format(java.util.Locale l, string format, params object[] args)
		{
			// The locale argument is ignored in this stub, unlike Java, which applies that
			// locale's formatting rules.
			return JavaFormat.Format(format, args);
		}

		public static string join(CharSequence delimiter, params CharSequence[] elements)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < elements.Length; i++)
			{
				if (i > 0)
				{
					sb.append(delimiter);
				}
				sb.append(elements[i]);
			}
			return sb.toString();
		}

		// ---- instance methods ----

		public static int instancehelper_length(string s)
		{
			return s.Length;
		}

		public static bool instancehelper_isEmpty(string s)
		{
			return s.Length == 0;
		}

		public static char instancehelper_charAt(string s, int index)
		{
			if (index < 0 || index >= s.Length)
			{
				throw new StringIndexOutOfBoundsException(index);
			}
			return s[index];
		}

		public static int instancehelper_codePointAt(string s, int index)
		{
			instancehelper_charAt(s, index);
			return char.IsSurrogatePair(s, index) ? char.ConvertToUtf32(s, index) : s[index];
		}

		public static bool instancehelper_equals(string s, object obj)
		{
			if (s == null)
			{
				throw new NullPointerException();
			}
			return obj is string other && string.Equals(s, other, StringComparison.Ordinal);
		}

		public static bool instancehelper_equalsIgnoreCase(string s, string other)
		{
			if (s == null)
			{
				throw new NullPointerException();
			}
			if (other == null || other.Length != s.Length)
			{
				return false;
			}
			for (int i = 0; i < s.Length; i++)
			{
				char a = s[i], b = other[i];
				if (a != b && char.ToUpperInvariant(a) != char.ToUpperInvariant(b) && char.ToLowerInvariant(a) != char.ToLowerInvariant(b))
				{
					return false;
				}
			}
			return true;
		}

		public static bool instancehelper_contentEquals(string s, CharSequence cs)
		{
			return string.Equals(s, cs.toString(), StringComparison.Ordinal);
		}

		public static int instancehelper_hashCode(string s)
		{
			int h = 0;
			foreach (char c in s)
			{
				h = unchecked(31 * h + c);
			}
			return h;
		}

		public static int instancehelper_compareTo(string s, string other)
		{
			if (s == null || other == null)
			{
				throw new NullPointerException();
			}
			int n = global::System.Math.Min(s.Length, other.Length);
			for (int i = 0; i < n; i++)
			{
				if (s[i] != other[i])
				{
					return s[i] - other[i];
				}
			}
			return s.Length - other.Length;
		}

		public static int instancehelper_compareTo(string s, object other)
		{
			return instancehelper_compareTo(s, (string)other);
		}

		public static int instancehelper_compareToIgnoreCase(string s, string other)
		{
			int n = global::System.Math.Min(s.Length, other.Length);
			for (int i = 0; i < n; i++)
			{
				char a = s[i], b = other[i];
				if (a != b)
				{
					a = char.ToLowerInvariant(char.ToUpperInvariant(a));
					b = char.ToLowerInvariant(char.ToUpperInvariant(b));
					if (a != b)
					{
						return a - b;
					}
				}
			}
			return s.Length - other.Length;
		}

		public static string instancehelper_substring(string s, int beginIndex)
		{
			return instancehelper_substring(s, beginIndex, s.Length);
		}

		public static string instancehelper_substring(string s, int beginIndex, int endIndex)
		{
			if (beginIndex < 0)
			{
				throw new StringIndexOutOfBoundsException(beginIndex);
			}
			if (endIndex > s.Length)
			{
				throw new StringIndexOutOfBoundsException(endIndex);
			}
			if (beginIndex > endIndex)
			{
				throw new StringIndexOutOfBoundsException(endIndex - beginIndex);
			}
			return s.Substring(beginIndex, endIndex - beginIndex);
		}

		public static CharSequence instancehelper_subSequence(string s, int beginIndex, int endIndex)
		{
			return CharSequence.Cast(instancehelper_substring(s, beginIndex, endIndex));
		}

		public static int instancehelper_indexOf(string s, int ch)
		{
			return instancehelper_indexOf(s, ch, 0);
		}

		public static int instancehelper_indexOf(string s, int ch, int fromIndex)
		{
			if (fromIndex < 0)
			{
				fromIndex = 0;
			}
			if (fromIndex >= s.Length)
			{
				return -1;
			}
			if (ch < 0x10000)
			{
				return s.IndexOf((char)ch, fromIndex);
			}
			return s.IndexOf(char.ConvertFromUtf32(ch), fromIndex, StringComparison.Ordinal);
		}

		public static int instancehelper_indexOf(string s, string str)
		{
			return instancehelper_indexOf(s, str, 0);
		}

		public static int instancehelper_indexOf(string s, string str, int fromIndex)
		{
			if (str == null)
			{
				throw new NullPointerException();
			}
			if (fromIndex < 0)
			{
				fromIndex = 0;
			}
			if (fromIndex > s.Length)
			{
				return str.Length == 0 ? s.Length : -1;
			}
			return s.IndexOf(str, fromIndex, StringComparison.Ordinal);
		}

		public static int instancehelper_lastIndexOf(string s, int ch)
		{
			return instancehelper_lastIndexOf(s, ch, s.Length - 1);
		}

		public static int instancehelper_lastIndexOf(string s, int ch, int fromIndex)
		{
			if (fromIndex >= s.Length)
			{
				fromIndex = s.Length - 1;
			}
			if (fromIndex < 0)
			{
				return -1;
			}
			if (ch < 0x10000)
			{
				return s.LastIndexOf((char)ch, fromIndex);
			}
			return instancehelper_lastIndexOf(s, char.ConvertFromUtf32(ch), fromIndex);
		}

		public static int instancehelper_lastIndexOf(string s, string str)
		{
			return instancehelper_lastIndexOf(s, str, s.Length);
		}

		public static int instancehelper_lastIndexOf(string s, string str, int fromIndex)
		{
			if (str == null)
			{
				throw new NullPointerException();
			}
			int start = global::System.Math.Min(fromIndex, s.Length - str.Length);
			for (int i = start; i >= 0; i--)
			{
				if (string.CompareOrdinal(s, i, str, 0, str.Length) == 0)
				{
					return i;
				}
			}
			return -1;
		}

		public static bool instancehelper_startsWith(string s, string prefix)
		{
			return s.StartsWith(prefix, StringComparison.Ordinal);
		}

		public static bool instancehelper_startsWith(string s, string prefix, int toffset)
		{
			if (toffset < 0 || toffset > s.Length - prefix.Length)
			{
				return false;
			}
			return string.CompareOrdinal(s, toffset, prefix, 0, prefix.Length) == 0;
		}

		public static bool instancehelper_endsWith(string s, string suffix)
		{
			return s.EndsWith(suffix, StringComparison.Ordinal);
		}

		public static bool instancehelper_regionMatches(string s, int toffset, string other, int ooffset, int len)
		{
			return instancehelper_regionMatches(s, false, toffset, other, ooffset, len);
		}

		public static bool instancehelper_regionMatches(string s, bool ignoreCase, int toffset, string other, int ooffset, int len)
		{
			if (toffset < 0 || ooffset < 0 || toffset > (long)s.Length - len || ooffset > (long)other.Length - len)
			{
				return false;
			}
			if (len <= 0)
			{
				return true;
			}
			if (ignoreCase)
			{
				return instancehelper_equalsIgnoreCase(s.Substring(toffset, len), other.Substring(ooffset, len));
			}
			return string.CompareOrdinal(s, toffset, other, ooffset, len) == 0;
		}

		public static string instancehelper_toLowerCase(string s)
		{
			return s.ToLower(global::System.Globalization.CultureInfo.CurrentCulture);
		}

		public static string instancehelper_toLowerCase(string s, java.util.Locale locale)
		{
			// The locale argument is ignored in this stub and invariant rules are always used,
			// unlike Java, which applies locale-specific rules such as Turkish dotless i.
			return s.ToLowerInvariant();
		}

		public static string instancehelper_toUpperCase(string s)
		{
			// .NET applies one-to-one character mappings here, so "ß" stays "ß", unlike Java's
			// toUpperCase, which expands it to "SS" and can change the string's length.
			return s.ToUpper(global::System.Globalization.CultureInfo.CurrentCulture);
		}

		public static string instancehelper_toUpperCase(string s, java.util.Locale locale)
		{
			// The locale argument is ignored in this stub and invariant rules are always used,
			// unlike Java, which upper-cases by the given locale's rules.
			return s.ToUpperInvariant();
		}

		public static string instancehelper_trim(string s)
		{
			int start = 0, end = s.Length;
			while (start < end && s[start] <= ' ')
			{
				start++;
			}
			while (end > start && s[end - 1] <= ' ')
			{
				end--;
			}
			return start == 0 && end == s.Length ? s : s.Substring(start, end - start);
		}

		public static string instancehelper_concat(string s, string str)
		{
			if (str == null)
			{
				throw new NullPointerException();
			}
			return s + str;
		}

		public static string instancehelper_replace(string s, char oldChar, char newChar)
		{
			return s.Replace(oldChar, newChar);
		}

		public static string instancehelper_replace(string s, CharSequence target, CharSequence replacement)
		{
			string t = target.toString();
			string r = replacement.toString();
			if (t.Length == 0)
			{
				StringBuilder sb = new StringBuilder();
				sb.append(r);
				foreach (char c in s)
				{
					sb.append(c).append(r);
				}
				return sb.toString();
			}
			return s.Replace(t, r);
		}

		public static bool instancehelper_contains(string s, CharSequence cs)
		{
			return s.IndexOf(cs.toString(), StringComparison.Ordinal) >= 0;
		}

		public static bool instancehelper_matches(string s, string regex)
		{
			// The pattern is compiled by .NET Regex, not Java's engine, so Java-only syntax such
			// as the possessive quantifier a*+ makes .NET throw instead of matching as in Java.
			return Regex.IsMatch(s, "^(?:" + regex + ")$");
		}

		public static string instancehelper_replaceAll(string s, string regex, string replacement)
		{
			return new Regex(regex).Replace(s, Replacement(replacement));
		}

		public static string instancehelper_replaceFirst(string s, string regex, string replacement)
		{
			return new Regex(regex).Replace(s, Replacement(replacement), 1);
		}

		// Java replacement text ($n groups, \ escapes) as .NET replacement text.
		internal static string Replacement(string replacement)
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			for (int i = 0; i < replacement.Length; i++)
			{
				char c = replacement[i];
				// A trailing lone backslash falls through to the final branch and is copied
				// literally, unlike Java, which throws IllegalArgumentException for a missing
				// escaped character.
				if (c == '\\' && i + 1 < replacement.Length)
				{
					char n = replacement[++i];
					sb.Append(n == '$' ? "$$" : n.ToString());
				}
				else if (c == '$' && i + 1 < replacement.Length && replacement[i + 1] == '{')
				{
					int end = replacement.IndexOf('}', i);
					sb.Append(replacement, i, end - i + 1);
					i = end;
				}
				else if (c == '$')
				{
					int j = i + 1;
					while (j < replacement.Length && char.IsDigit(replacement[j]))
					{
						j++;
					}
					if (j == i + 1)
					{
						throw new IllegalArgumentException("Illegal group reference");
					}
					// Every following digit is taken as the group number, so with one group "$12"
					// becomes ${12}, which .NET leaves as literal text, unlike Java, which stops
					// at the longest existing group and gives group 1 followed by "2".
					sb.Append("${").Append(replacement, i + 1, j - i - 1).Append('}');
					i = j - 1;
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		public static string[] instancehelper_split(string s, string regex)
		{
			return instancehelper_split(s, regex, 0);
		}

		public static string[] instancehelper_split(string s, string regex, int limit)
		{
			global::System.Collections.Generic.List<string> parts = new global::System.Collections.Generic.List<string>();
			int index = 0;
			Match m = new Regex(regex).Match(s);
			while (m.Success && (limit <= 0 || parts.Count < limit - 1))
			{
				if (m.Length == 0 && m.Index == 0)
				{
					// a zero-width match at the start gives no leading empty string
					m = m.NextMatch();
					continue;
				}
				// With a positive limit this drops the final empty piece: "abc" split on "" with
				// limit 5 gives [a, b, c] here, where Java gives [a, b, c, ""].
				if (m.Length == 0 && m.Index >= s.Length)
				{
					break;
				}
				parts.Add(s.Substring(index, m.Index - index));
				index = m.Index + m.Length;
				m = m.NextMatch();
			}
			if (index == 0 && parts.Count == 0)
			{
				return new string[] { s };
			}
			parts.Add(s.Substring(index));
			if (limit == 0)
			{
				int n = parts.Count;
				while (n > 0 && parts[n - 1].Length == 0)
				{
					n--;
				}
				parts.RemoveRange(n, parts.Count - n);
			}
			return parts.ToArray();
		}

		public static string instancehelper_toString(string s)
		{
			return s;
		}

		public static char[] instancehelper_toCharArray(string s)
		{
			return s.ToCharArray();
		}

		public static void instancehelper_getChars(string s, int srcBegin, int srcEnd, char[] dst, int dstBegin)
		{
			if (srcBegin < 0 || srcEnd > s.Length || srcBegin > srcEnd)
			{
				throw new StringIndexOutOfBoundsException(srcBegin < 0 ? srcBegin : srcEnd);
			}
			s.CopyTo(srcBegin, dst, dstBegin, srcEnd - srcBegin);
		}

		public static byte[] instancehelper_getBytes(string s)
		{
			return Charsets.Default.GetBytes(s);
		}

		public static byte[] instancehelper_getBytes(string s, string charsetName)
		{
			if (charsetName == null)
			{
				throw new NullPointerException("charsetName");
			}
			return Charsets.ForName(charsetName).GetBytes(s);
		}

		public static string instancehelper_intern(string s)
		{
			return string.Intern(s);
		}
	}
}
