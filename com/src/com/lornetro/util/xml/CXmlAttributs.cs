/*
 * Holds the attributes of one XML element as a Properties table, and beside it a list of key-value
 * pairs in the order they were put. The overridden put and remove change the list together with
 * the table, and each key is listed once. toXml walks the list, so attributes come out in
 * insertion order, while toString walks the table. Most typed getters read a value through
 * getProperty and turn a missing or malformed value into false, a space or a default number
 * instead of an exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;

using IKVM.Runtime;

using ikvm.@internal;

namespace com.lornetro.util.xml
{
	[Serializable]
	public class CXmlAttributs : global::java.util.Properties
	{
		/// <summary>
		/// Compared case-insensitively by getBooleanProperty, so "Yes" or "YES" read as true; any
		/// other text, or no value, reads as false.
		/// </summary>
		public const string YES = "yes";

		/// <summary>
		/// Compared the same way by getOnOffProperty.
		/// </summary>
		public const string ON = "on";

		private const long serialVersionUID = 3257283613145053494L;

		[Signature("Ljava/util/ArrayList<[Ljava/lang/Object;>;")]
		private global::java.util.ArrayList pList;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void sl()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 115, 98, 103, 138, 104,
			104, 137, 191, 24
		})]
		public override string toString()
		{
			// Writes each table entry as key=(value) and a comma, so a=1 and b=x give
			// "a=(1),b=(x)," in the table's enumeration order, not put order; an empty table gives
			// an empty string.
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();

			if (!(size() <= 0))
			{
				global::java.util.Enumeration enumeration = keys();
				global::java.util.Enumeration enumeration2 = elements();

				while (enumeration.hasMoreElements())
				{
					// Each pass takes one key and one value, relying on keys() and elements()
					// walking the table in step.
					stringBuilder.append(enumeration.nextElement()).append('=').append('(').append(enumeration2.nextElement())
						.append(")")
						.append(',');
				}
			}

			return stringBuilder.toString();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 99, 66, 159, 14, 130
		})]
		public virtual bool getOnOffProperty(string aName)
		{
			bool result;
			try
			{
				// A missing attribute makes getProperty return null and this call throw; the catch
				// turns that into false.
				result = global::java.lang.String.instancehelper_equalsIgnoreCase(getProperty(aName), "on");
			}
			catch (global::System.Exception ex)
			{
				// MapException gives null for a throwable that is not a Java exception, and that
				// is rethrown; any Java exception ends in the fallback value.
				global::java.lang.Exception mappedEx = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}

				return false;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 128, 66, 104, 101, 101,
			110
		})]
		private void putListedEntry(object key, object value)
		{
			// Appends without checking for the key; put removes any earlier pair first.
			object[] array = new object[2];
			array[0] = key;
			array[1] = value;
			pList.add(array);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 123, 130, 116
		})]
		private void removeListedEntry(object key)
		{
			// A key that is not listed leaves the list unchanged.
			int index = findListedEntry(key);
			if (index >= 0)
			{
				pList.remove(index);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 120, 66, 109, 131, 133,
			117, 138, 131, 135
		})]
		private int findListedEntry(object key)
		{
			// Linear scan comparing keys with equals; returns the first match's index, or -1 when
			// none matches.
			int count = pList.size();
			for (int i = 0; i < count; i++)
			{
				object[] array = (object[])pList.get(i);
				object entryKey = array[0];
				if (global::java.lang.Object.instancehelper_equals(key, entryKey))
				{
					return i;
				}
			}

			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 89, 98, 159, 4, 130
		})]
		public virtual int getIntProperty(string aName, int aDefaultValue)
		{
			int result;
			try
			{
				// Any Java exception from parsing yields aDefaultValue: "12" gives 12, while
				// "abc", "" or a missing value give the default.
				result = getIntProperty(aName);
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception mappedEx = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}

				return aDefaultValue;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 134, 162, 233, 57, 236, 72 })]
		public CXmlAttributs()
		{
			pList = new global::java.util.ArrayList();
		}


		[LineNumberTable(227)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		/// <summary>
		/// Value of the attribute aName, or null when the element does not have it.
		/// </summary>
		public virtual string getValue(string aName)
		{
			return getProperty(aName);
		}

		public virtual int getIntProperty(string aName)
		{
			// A missing or non-decimal value throws NumberFormatException to the caller.
			return global::java.lang.Integer.parseInt(getProperty(aName));
		}

		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 131, 98, 105 })]
		public override object put(object key, object value)
		{
			// A key set again drops its earlier pair first, so the list holds each key once, like
			// the table, and toXml writes it once with its last value.
			removeListedEntry(key);
			putListedEntry(key, value);
			return base.put(key, value);
		}

		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 125, 66, 104 })]
		public override object remove(object key)
		{
			// A key is listed at most once, so this removes its only pair.
			removeListedEntry(key);
			return base.remove(key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 110, 66, 103, 173, 141,
			137, 109, 107, 113, 107, 106,
			204
		})]
		public virtual string toXml()
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			if (size() > 0)
			{
				// Uses the list, not the table, so attributes keep their put order.
				global::java.util.Iterator iterator = pList.iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					object[] array = (object[])iterator.next();
					// Putting a=1 then b=x writes a="1" b="x" with a trailing space.
					stringBuilder.append(array[0]);
					stringBuilder.append('=').append('"');
					stringBuilder.append(array[1]);
					stringBuilder.append('"');
					stringBuilder.append(' ');
				}
			}

			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 103, 98, 159, 14, 130
		})]
		public virtual bool getBooleanProperty(string aName)
		{
			bool result;
			try
			{
				result = global::java.lang.String.instancehelper_equalsIgnoreCase(getProperty(aName), "yes");
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception mappedEx = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}

				return false;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 96, 162, 159, 10, 130
		})]
		public virtual char getCharProperty(string aName)
		{
			int result;
			try
			{
				// A missing or empty value makes charAt throw, and the catch returns a space.
				result = (int)global::java.lang.String.instancehelper_charAt(getProperty(aName), 0);
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception mappedEx = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}

				return ' ';
			}
			return (char)result;
		}

		[LineNumberTable(201)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getIntPropertySecure(string aName)
		{
			// A missing or non-numeric value and a stored "-1" both give -1.
			return getIntProperty(aName, -1);
		}

		[HideFromJava]
		static CXmlAttributs()
		{
			global::java.util.Properties.__n3f1040d18b54b1c2cd1e4b5e();
		}

		[HideFromJava]
		protected CXmlAttributs(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
