// Stand-in for the java.lang interfaces (Runnable, Comparable, Iterable, AutoCloseable, Appendable)
// and IKVM's ghost forms of CharSequence and Cloneable (a struct wrapping the object,
// with the Java interface as the nested __Interface).
using System;

namespace java.lang
{
	public interface Runnable
	{
		void run();
	}

	public interface AutoCloseable
	{
		void close();
	}

	/// <summary>
	/// Java's Iterable also declares the default methods forEach and spliterator, which this stub
	/// leaves out.
	/// </summary>
	public interface Iterable : global::System.Collections.IEnumerable
	{
		java.util.Iterator iterator();
	}

	public interface Appendable
	{
		Appendable append(CharSequence csq);

		Appendable append(CharSequence csq, int start, int end);

		Appendable append(char c);
	}

	public interface Comparable : IComparable
	{
		int compareTo(object o);

		// compareTo on any object Java sees as Comparable (strings and .NET comparables too).
		public static class __Helper
		{
			public static int compareTo(object self, object other)
			{
				switch (self)
				{
					case null:
						throw new NullPointerException();
					case Comparable c:
						return c.compareTo(other);
					case string s:
						return String.instancehelper_compareTo(s, (string)other);
					case IComparable ic:
						return ic.CompareTo(other);
				}
				throw new ClassCastException(Object.instancehelper_getClass(self).getName() + " cannot be cast to java.lang.Comparable");
			}
		}
	}

	public struct CharSequence
	{
		private readonly object value;

		private CharSequence(object value)
		{
			this.value = value;
		}

		public interface __Interface
		{
			int length();

			char charAt(int index);

			CharSequence subSequence(int start, int end);
		}

		public object ToObject() => value;

		public static CharSequence Cast(object obj)
		{
			if (obj != null && !IsInstance(obj))
			{
				throw new ClassCastException(Object.instancehelper_getClass(obj).getName() + " cannot be cast to java.lang.CharSequence");
			}
			return new CharSequence(obj);
		}

		public static bool IsInstance(object obj) => obj is string || obj is __Interface;

		public static implicit operator CharSequence(string s) => new CharSequence(s);

		public static bool operator ==(CharSequence a, CharSequence b) => ReferenceEquals(a.value, b.value);

		public static bool operator !=(CharSequence a, CharSequence b) => !ReferenceEquals(a.value, b.value);

		public static bool operator ==(CharSequence a, object b) => ReferenceEquals(a.value, b);

		public static bool operator !=(CharSequence a, object b) => !ReferenceEquals(a.value, b);

		public override bool Equals(object obj) => obj is CharSequence cs ? Equals(value, cs.value) : Equals(value, obj);

		public override int GetHashCode() => value == null ? 0 : value.GetHashCode();

		public int length() => value is string s ? s.Length : ((__Interface)Checked()).length();

		public char charAt(int index) => value is string s ? String.instancehelper_charAt(s, index) : ((__Interface)Checked()).charAt(index);

		public CharSequence subSequence(int start, int end) => value is string s ? String.instancehelper_subSequence(s, start, end) : ((__Interface)Checked()).subSequence(start, end);

		public string toString() => value is string s ? s : Object.instancehelper_toString(Checked());

		public override string ToString() => value == null ? "null" : toString();

		public java.util.stream.IntStream chars()
		{
			string s = toString();
			int[] values = new int[s.Length];
			for (int i = 0; i < s.Length; i++)
			{
				values[i] = s[i];
			}
			return java.util.stream.IntStream.of(values);
		}

		public java.util.stream.IntStream codePoints()
		{
			string s = toString();
			global::System.Collections.Generic.List<int> values = new global::System.Collections.Generic.List<int>();
			for (int i = 0; i < s.Length; i++)
			{
				if (char.IsSurrogatePair(s, i))
				{
					values.Add(char.ConvertToUtf32(s, i));
					i++;
				}
				else
				{
					values.Add(s[i]);
				}
			}
			return java.util.stream.IntStream.of(values.ToArray());
		}

		private object Checked()
		{
			if (value == null)
			{
				throw new NullPointerException();
			}
			return value;
		}
	}

	public struct Cloneable
	{
		// The wrapped object (IKVM's ghost reference field, under the name the callers use).
		public object __n419d09ce27d40ccf8a2fb2a7;

		public interface __Interface
		{
		}

		public object ToObject() => __n419d09ce27d40ccf8a2fb2a7;

		public static Cloneable Cast(object obj)
		{
			if (obj != null && !IsInstance(obj))
			{
				throw new ClassCastException(Object.instancehelper_getClass(obj).getName() + " cannot be cast to java.lang.Cloneable");
			}
			Cloneable c;
			c.__n419d09ce27d40ccf8a2fb2a7 = obj;
			return c;
		}

		public static bool IsInstance(object obj) => obj is __Interface || obj is global::System.Array;

		public static bool operator ==(Cloneable a, Cloneable b) => ReferenceEquals(a.__n419d09ce27d40ccf8a2fb2a7, b.__n419d09ce27d40ccf8a2fb2a7);

		public static bool operator !=(Cloneable a, Cloneable b) => !ReferenceEquals(a.__n419d09ce27d40ccf8a2fb2a7, b.__n419d09ce27d40ccf8a2fb2a7);

		public override bool Equals(object obj) => obj is Cloneable c ? Equals(__n419d09ce27d40ccf8a2fb2a7, c.__n419d09ce27d40ccf8a2fb2a7) : Equals(__n419d09ce27d40ccf8a2fb2a7, obj);

		public override int GetHashCode() => __n419d09ce27d40ccf8a2fb2a7 == null ? 0 : __n419d09ce27d40ccf8a2fb2a7.GetHashCode();
	}
}
