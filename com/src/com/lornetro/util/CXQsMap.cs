/*
 * Holds a parsed query string in a HashMap of string keys to string values. The constructor is
 * private, so instances come only from the newQs factories. Their call to parse runs parseInit to
 * create the map before parseAdd fills it, and toStringBuilder and getEntries then read that same
 * map.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace com.lornetro.util
{
	[Signature("Lcom/lornetro/util/CXQsAbstract<Ljava/lang/String;Ljava/lang/String;>;")]
	public class CXQsMap : CXQsAbstract
	{
		/// <summary>
		/// The map is null until parseInit runs, and each parse replaces it rather than clearing
		/// it.
		/// </summary>
		[Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
		private HashMap pMap;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(16)]
		private CXQsMap()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(31)]
		public virtual string getValue(string aKey)
		{
			return (string)pMap.@get(aKey);
		}

		[LineNumberTable(21)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()[Ljava/util/Map$Entry<Ljava/lang/String;Ljava/lang/String;>;")]
		public override Map.Entry[] getEntries()
		{
			return (Map.Entry[])pMap.entrySet().toArray(new Map.Entry[pMap.size()]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 130, 108
		})]
		protected internal override void parseInit()
		{
			pMap = new HashMap();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 66, 111
		})]
		protected internal override void parseAdd(string aKey, string aValue)
		{
			// A repeated key overwrites the earlier value, so "a=1&a=2" keeps a=2.
			pMap.put(aKey, aValue);
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 98, 122, 114, 109, 127, 21, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override StringBuilder toStringBuilder(StringBuilder aSB)
		{
			Iterator iterator = pMap.entrySet().iterator();
			while (iterator.hasNext())
			{
				// Every pair but the first gets a leading '&' when aSB starts empty; a non-empty
				// builder passed in gets '&' before the first pair too. Pair order follows HashMap
				// iteration, not input order.
				if (aSB.length() != 0)
				{
					aSB.append('&');
				}
				Map.Entry entry = (Map.Entry)iterator.next();
				aSB.append(encodeQs((string)entry.getKey())).append('=').append(encodeQs((string)entry.getValue()));
			}
			return aSB;
		}

		[LineNumberTable(51)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int size()
		{
			// Returns 0 when parseInit has not yet created the map.
			if (pMap == null)
			{
				return 0;
			}
			return pMap.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(58)]
		public static CXQsMap newQs(string aStr)
		{
			CXQsMap cXQsMap = new CXQsMap();
			return (CXQsMap)cXQsMap.parse(aStr);
		}

		[LineNumberTable(63)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CXQsMap newQsKeyLowCase(string aStr)
		{
			CXQsMap cXQsMap = new CXQsMap();
			// '-' lower-cases keys only; values keep their decoded case.
			return (CXQsMap)cXQsMap.parse(aStr, '-', ' ');
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(68)]
		public static CXQsMap newQsLowCase(string aStr)
		{
			CXQsMap cXQsMap = new CXQsMap();
			return (CXQsMap)cXQsMap.parse(aStr, '-', '-');
		}

		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(9)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object getValue(object P_0)
		{
			// This is the untyped getValue, which forwards to the string overload; a non-string
			// key fails the cast.
			return getValue((string)P_0);
		}
	}
}
