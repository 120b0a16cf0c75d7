// Stand-in for java.lang.StringBuilder and java.lang.StringBuffer over System.Text.StringBuilder
// (Java's append rules: "null" for null, Java number text; StringBuffer's methods are synchronized).
using System;
using System.Runtime.CompilerServices;

namespace java.lang
{
	[Serializable]
	public sealed class StringBuilder : Object, CharSequence.__Interface, Appendable, java.io.Serializable.__Interface
	{
		private readonly global::System.Text.StringBuilder sb;

		public StringBuilder()
		{
			sb = new global::System.Text.StringBuilder(16);
		}

		public StringBuilder(int capacity)
		{
			if (capacity < 0)
			{
				throw new NegativeArraySizeException();
			}
			sb = new global::System.Text.StringBuilder(capacity);
		}

		public StringBuilder(string str)
		{
			if (str == null)
			{
				throw new NullPointerException();
			}
			sb = new global::System.Text.StringBuilder(str, str.Length + 16);
		}

		public StringBuilder(CharSequence seq)
			: this(seq.toString())
		{
		}

		public StringBuilder append(object obj)
		{
			sb.Append(String.valueOf(obj));
			return this;
		}

		public StringBuilder append(string str)
		{
			sb.Append(str ?? "null");
			return this;
		}

		public StringBuilder append(StringBuffer buf)
		{
			sb.Append(buf == null ? "null" : buf.toString());
			return this;
		}

		public StringBuilder append(CharSequence s)
		{
			sb.Append(s.ToObject() == null ? "null" : s.toString());
			return this;
		}

		public StringBuilder append(CharSequence s, int start, int end)
		{
			string str = s.ToObject() == null ? "null" : s.toString();
			if (start < 0 || start > end || end > str.Length)
			{
				throw new IndexOutOfBoundsException("start " + start + ", end " + end + ", length " + str.Length);
			}
			sb.Append(str, start, end - start);
			return this;
		}

		public StringBuilder append(char[] str)
		{
			// A null array appends nothing here, because .NET skips a null char[], unlike Java's
			// append(char[]), which throws NullPointerException.
			sb.Append(str);
			return this;
		}

		public StringBuilder append(char[] str, int offset, int len)
		{
			// A bad offset or length surfaces as .NET's ArgumentOutOfRangeException, not Java's
			// IndexOutOfBoundsException.
			sb.Append(str, offset, len);
			return this;
		}

		public StringBuilder append(bool b)
		{
			sb.Append(b ? "true" : "false");
			return this;
		}

		public StringBuilder append(char c)
		{
			sb.Append(c);
			return this;
		}

		public StringBuilder append(int i)
		{
			sb.Append(i.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
			return this;
		}

		public StringBuilder append(long l)
		{
			sb.Append(l.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
			return this;
		}

		public StringBuilder append(float f)
		{
			sb.Append(Float.toString(f));
			return this;
		}

		public StringBuilder append(double d)
		{
			sb.Append(Double.toString(d));
			return this;
		}

		Appendable Appendable.append(CharSequence csq) => append(csq);

		Appendable Appendable.append(CharSequence csq, int start, int end) => append(csq, start, end);

		Appendable Appendable.append(char c) => append(c);

		public StringBuilder appendCodePoint(int codePoint)
		{
			// char.ConvertFromUtf32 throws for surrogate code points 0xD800–0xDFFF, unlike Java,
			// which appends such a code point as a single char; invalid code points also throw
			// ArgumentOutOfRangeException rather than IllegalArgumentException.
			sb.Append(char.ConvertFromUtf32(codePoint));
			return this;
		}

		public int length() => sb.Length;

		public int capacity() => sb.Capacity;

		public void ensureCapacity(int minimumCapacity)
		{
			if (minimumCapacity > sb.Capacity)
			{
				// .NET grows the capacity only to the requested size, so ensureCapacity(17) from
				// 16 leaves capacity() at 17. Java grows to the larger of the minimum and twice
				// the old capacity plus two, which gives 34.
				sb.EnsureCapacity(minimumCapacity);
			}
		}

		/// <summary>
		/// An empty body in this stub, so capacity never shrinks, unlike Java, which may reduce the
		/// capacity to the current length.
		/// </summary>
		public void trimToSize()
		{
		}

		public void setLength(int newLength)
		{
			if (newLength < 0)
			{
				throw new StringIndexOutOfBoundsException(newLength);
			}
			if (newLength < sb.Length)
			{
				sb.Length = newLength;
			}
			else
			{
				sb.Append('\0', newLength - sb.Length);
			}
		}

		public char charAt(int index)
		{
			if (index < 0 || index >= sb.Length)
			{
				throw new StringIndexOutOfBoundsException(index);
			}
			return sb[index];
		}

		public void setCharAt(int index, char ch)
		{
			if (index < 0 || index >= sb.Length)
			{
				throw new StringIndexOutOfBoundsException(index);
			}
			sb[index] = ch;
		}

		public void getChars(int srcBegin, int srcEnd, char[] dst, int dstBegin)
		{
			if (srcBegin < 0 || srcEnd > sb.Length || srcBegin > srcEnd)
			{
				throw new StringIndexOutOfBoundsException(srcBegin);
			}
			sb.CopyTo(srcBegin, dst, dstBegin, srcEnd - srcBegin);
		}

		public StringBuilder delete(int start, int end)
		{
			if (end > sb.Length)
			{
				end = sb.Length;
			}
			if (start < 0 || start > end)
			{
				throw new StringIndexOutOfBoundsException(start);
			}
			sb.Remove(start, end - start);
			return this;
		}

		public StringBuilder deleteCharAt(int index)
		{
			if (index < 0 || index >= sb.Length)
			{
				throw new StringIndexOutOfBoundsException(index);
			}
			sb.Remove(index, 1);
			return this;
		}

		public StringBuilder replace(int start, int end, string str)
		{
			if (start < 0 || start > sb.Length || start > end)
			{
				throw new StringIndexOutOfBoundsException(start);
			}
			if (end > sb.Length)
			{
				end = sb.Length;
			}
			// A null str makes .NET's Insert add nothing, so the range is just deleted, unlike
			// Java's replace, which throws NullPointerException.
			sb.Remove(start, end - start).Insert(start, str);
			return this;
		}

		public StringBuilder insert(int offset, string str)
		{
			CheckOffset(offset);
			sb.Insert(offset, str ?? "null");
			return this;
		}

		public StringBuilder insert(int offset, object obj) => insert(offset, String.valueOf(obj));

		public StringBuilder insert(int offset, char c) => insert(offset, c.ToString());

		/// <summary>
		/// new string on a null array yields an empty string, so nothing is inserted, unlike Java's
		/// insert(int, char[]), which throws NullPointerException.
		/// </summary>
		public StringBuilder insert(int offset, char[] str) => insert(offset, new string(str));

		public StringBuilder insert(int offset, bool b) => insert(offset, String.valueOf(b));

		public StringBuilder insert(int offset, int i) => insert(offset, String.valueOf(i));

		public StringBuilder insert(int offset, long l) => insert(offset, String.valueOf(l));

		/// <summary>
		/// This stub has no float overload, so a float argument binds here and prints its widened
		/// double value. 0.1f becomes 0.10000000149011612, where Java's insert(int, float) prints
		/// 0.1.
		/// </summary>
		public StringBuilder insert(int offset, double d) => insert(offset, String.valueOf(d));

		public StringBuilder insert(int offset, CharSequence s) => insert(offset, s.ToObject() == null ? "null" : s.toString());

		private void CheckOffset(int offset)
		{
			if (offset < 0 || offset > sb.Length)
			{
				throw new StringIndexOutOfBoundsException("offset " + offset + ", length " + sb.Length);
			}
		}

		public int indexOf(string str) => indexOf(str, 0);

		public int indexOf(string str, int fromIndex) => String.instancehelper_indexOf(sb.ToString(), str, fromIndex);

		public int lastIndexOf(string str) => String.instancehelper_lastIndexOf(sb.ToString(), str);

		public int lastIndexOf(string str, int fromIndex) => String.instancehelper_lastIndexOf(sb.ToString(), str, fromIndex);

		public StringBuilder reverse()
		{
			char[] chars = sb.ToString().ToCharArray();
			global::System.Array.Reverse(chars);
			for (int i = 0; i < chars.Length - 1; i++)
			{
				if (char.IsLowSurrogate(chars[i]) && char.IsHighSurrogate(chars[i + 1]))
				{
					char t = chars[i];
					chars[i] = chars[i + 1];
					chars[i + 1] = t;
					i++;
				}
			}
			sb.Clear().Append(chars);
			return this;
		}

		public string substring(int start) => String.instancehelper_substring(sb.ToString(), start);

		public string substring(int start, int end) => String.instancehelper_substring(sb.ToString(), start, end);

		public CharSequence subSequence(int start, int end) => CharSequence.Cast(substring(start, end));

		public override string toString() => sb.ToString();

		public static implicit operator CharSequence(StringBuilder b) => CharSequence.Cast(b);
	}

	[Serializable]
	public sealed class StringBuffer : Object, CharSequence.__Interface, Appendable, java.io.Serializable.__Interface
	{
		private readonly global::System.Text.StringBuilder sb;

		public StringBuffer()
		{
			sb = new global::System.Text.StringBuilder(16);
		}

		public StringBuffer(int capacity)
		{
			if (capacity < 0)
			{
				throw new NegativeArraySizeException();
			}
			sb = new global::System.Text.StringBuilder(capacity);
		}

		public StringBuffer(string str)
		{
			if (str == null)
			{
				throw new NullPointerException();
			}
			sb = new global::System.Text.StringBuilder(str, str.Length + 16);
		}

		public StringBuffer(CharSequence seq)
			: this(seq.toString())
		{
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer append(object obj)
		{
			sb.Append(String.valueOf(obj));
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer append(string str)
		{
			sb.Append(str ?? "null");
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer append(StringBuffer buf)
		{
			sb.Append(buf == null ? "null" : buf.toString());
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer append(CharSequence s)
		{
			sb.Append(s.ToObject() == null ? "null" : s.toString());
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer append(CharSequence s, int start, int end)
		{
			string str = s.ToObject() == null ? "null" : s.toString();
			if (start < 0 || start > end || end > str.Length)
			{
				throw new IndexOutOfBoundsException("start " + start + ", end " + end + ", length " + str.Length);
			}
			sb.Append(str, start, end - start);
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer append(char[] str)
		{
			sb.Append(str);
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer append(char[] str, int offset, int len)
		{
			sb.Append(str, offset, len);
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer append(bool b)
		{
			sb.Append(b ? "true" : "false");
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer append(char c)
		{
			sb.Append(c);
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer append(int i)
		{
			sb.Append(i.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer append(long l)
		{
			sb.Append(l.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer append(float f)
		{
			sb.Append(Float.toString(f));
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer append(double d)
		{
			sb.Append(Double.toString(d));
			return this;
		}

		Appendable Appendable.append(CharSequence csq) => append(csq);

		Appendable Appendable.append(CharSequence csq, int start, int end) => append(csq, start, end);

		Appendable Appendable.append(char c) => append(c);

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer appendCodePoint(int codePoint)
		{
			sb.Append(char.ConvertFromUtf32(codePoint));
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public int length() => sb.Length;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public int capacity() => sb.Capacity;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void ensureCapacity(int minimumCapacity)
		{
			if (minimumCapacity > sb.Capacity)
			{
				sb.EnsureCapacity(minimumCapacity);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void trimToSize()
		{
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void setLength(int newLength)
		{
			if (newLength < 0)
			{
				throw new StringIndexOutOfBoundsException(newLength);
			}
			if (newLength < sb.Length)
			{
				sb.Length = newLength;
			}
			else
			{
				sb.Append('\0', newLength - sb.Length);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public char charAt(int index)
		{
			if (index < 0 || index >= sb.Length)
			{
				throw new StringIndexOutOfBoundsException(index);
			}
			return sb[index];
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void setCharAt(int index, char ch)
		{
			if (index < 0 || index >= sb.Length)
			{
				throw new StringIndexOutOfBoundsException(index);
			}
			sb[index] = ch;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void getChars(int srcBegin, int srcEnd, char[] dst, int dstBegin)
		{
			if (srcBegin < 0 || srcEnd > sb.Length || srcBegin > srcEnd)
			{
				throw new StringIndexOutOfBoundsException(srcBegin);
			}
			sb.CopyTo(srcBegin, dst, dstBegin, srcEnd - srcBegin);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer delete(int start, int end)
		{
			if (end > sb.Length)
			{
				end = sb.Length;
			}
			if (start < 0 || start > end)
			{
				throw new StringIndexOutOfBoundsException(start);
			}
			sb.Remove(start, end - start);
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer deleteCharAt(int index)
		{
			if (index < 0 || index >= sb.Length)
			{
				throw new StringIndexOutOfBoundsException(index);
			}
			sb.Remove(index, 1);
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer replace(int start, int end, string str)
		{
			if (start < 0 || start > sb.Length || start > end)
			{
				throw new StringIndexOutOfBoundsException(start);
			}
			if (end > sb.Length)
			{
				end = sb.Length;
			}
			sb.Remove(start, end - start).Insert(start, str);
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer insert(int offset, string str)
		{
			CheckOffset(offset);
			sb.Insert(offset, str ?? "null");
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer insert(int offset, object obj) => insert(offset, String.valueOf(obj));

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer insert(int offset, char c) => insert(offset, c.ToString());

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer insert(int offset, char[] str) => insert(offset, new string(str));

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer insert(int offset, bool b) => insert(offset, String.valueOf(b));

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer insert(int offset, int i) => insert(offset, String.valueOf(i));

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer insert(int offset, long l) => insert(offset, String.valueOf(l));

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer insert(int offset, double d) => insert(offset, String.valueOf(d));

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer insert(int offset, CharSequence s) => insert(offset, s.ToObject() == null ? "null" : s.toString());

		private void CheckOffset(int offset)
		{
			if (offset < 0 || offset > sb.Length)
			{
				throw new StringIndexOutOfBoundsException("offset " + offset + ", length " + sb.Length);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public int indexOf(string str) => indexOf(str, 0);

		[MethodImpl(MethodImplOptions.Synchronized)]
		public int indexOf(string str, int fromIndex) => String.instancehelper_indexOf(sb.ToString(), str, fromIndex);

		[MethodImpl(MethodImplOptions.Synchronized)]
		public int lastIndexOf(string str) => String.instancehelper_lastIndexOf(sb.ToString(), str);

		[MethodImpl(MethodImplOptions.Synchronized)]
		public int lastIndexOf(string str, int fromIndex) => String.instancehelper_lastIndexOf(sb.ToString(), str, fromIndex);

		[MethodImpl(MethodImplOptions.Synchronized)]
		public StringBuffer reverse()
		{
			char[] chars = sb.ToString().ToCharArray();
			global::System.Array.Reverse(chars);
			for (int i = 0; i < chars.Length - 1; i++)
			{
				if (char.IsLowSurrogate(chars[i]) && char.IsHighSurrogate(chars[i + 1]))
				{
					char t = chars[i];
					chars[i] = chars[i + 1];
					chars[i + 1] = t;
					i++;
				}
			}
			sb.Clear().Append(chars);
			return this;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public string substring(int start) => String.instancehelper_substring(sb.ToString(), start);

		[MethodImpl(MethodImplOptions.Synchronized)]
		public string substring(int start, int end) => String.instancehelper_substring(sb.ToString(), start, end);

		[MethodImpl(MethodImplOptions.Synchronized)]
		public CharSequence subSequence(int start, int end) => CharSequence.Cast(substring(start, end));

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override string toString() => sb.ToString();

		public static implicit operator CharSequence(StringBuffer b) => CharSequence.Cast(b);
	}
}
