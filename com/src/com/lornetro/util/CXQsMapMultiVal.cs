/*
 * Parses a query string into a map from each key to an array of all its values, and writes the map
 * back out as a query string. parseInit and parseAdd override base-class hooks: parseInit creates
 * the empty HashMap, and each parseAdd call adds one pair, so a key that appears twice keeps both
 * values in arrival order. toStringBuilder does the reverse and emits one encoded key=value pair
 * per stored value.
 */
using System;

namespace com.lornetro.util
{
	[global::IKVM.Attributes.Signature("Lcom/lornetro/util/CXQsAbstract<Ljava/lang/String;[Ljava/lang/String;>;")]
	public class CXQsMapMultiVal : global::com.lornetro.util.CXQsAbstract
	{
		/// <summary>
		/// Created only in parseInit, so getValue, getEntries and toStringBuilder need parseInit to
		/// have run first.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/HashMap<Ljava/lang/String;[Ljava/lang/String;>;")]
		private global::java.util.HashMap pMap;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(17)]
		protected internal CXQsMapMultiVal()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(27)]
		public virtual string[] getValue(string aKey)
		{
			// Returns the array the map holds, or null for a key never added.
			return (string[])pMap.get(aKey);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()[Ljava/util/Map$Entry<Ljava/lang/String;[Ljava/lang/String;>;")]
		[global::IKVM.Attributes.LineNumberTable(22)]
		public override global::java.util.Map.Entry[] getEntries()
		{
			// Sizing the array to pMap.size() lets toArray fill it directly. Entry order follows
			// HashMap iteration and is unspecified.
			return (global::java.util.Map.Entry[])(global::java.util.Map.Entry[])pMap.entrySet().toArray((object[])new global::java.util.Map.Entry[pMap.size()]);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 66, 108 })]
		protected internal override void parseInit()
		{
			// Calling this again discards all earlier values.
			pMap = new global::java.util.HashMap();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 130, 115, 100, 113, 136, 104, 133, 111 })]
		protected internal override void parseAdd(string aKey, string aValue)
		{
			// Each repeat of a key copies its array with one more slot. For example, adding "x"
			// and then "y" under "a" gives ["x"] and then ["x","y"].
			object local = pMap.get(aKey);
			string[] strAry = (string[])local;
			string[] strAry2;
			if (strAry != null)
			{
				strAry2 = (string[])global::java.util.Arrays.copyOf((object[])strAry, strAry.Length + 1);
				strAry2[strAry.Length] = aValue;
			}
			else
			{
				string[] newAry = new string[1];
				newAry[0] = aValue;
				strAry2 = newAry;
			}
			// put is needed in both branches because copyOf made a new array that the map does not
			// hold yet.
			pMap.put(aKey, strAry2);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 162, 125, 109, 114, 127, 1, 114, 28, 201, 102 })]
		protected internal override global::java.lang.StringBuilder toStringBuilder(global::java.lang.StringBuilder aSB)
		{
			// Output order is the HashMap's, so it need not match the parsed input.
			global::java.util.Iterator iter = pMap.entrySet().iterator();
			while (iter.hasNext())
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iter.next();
				string key = CXQsAbstract.encodeQs((string)entry.getKey());
				string[] values = (string[])entry.getValue();
				int count = values.Length;
				for (int i = 0; i < count; i++)
				{
					string value = values[i];
					// The separator depends on the builder's length, so a builder passed in
					// already holding text also gets '&' before the first pair. A key "a" with
					// values ["1","2"] becomes a=1&a=2 after encoding.
					if (aSB.length() != 0)
					{
						aSB.append('&');
					}
					aSB.append(key).append('=').append(CXQsAbstract.encodeQs(value));
				}
			}
			return aSB;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(66)]
		public static CXQsMapMultiVal newQs(string aStr)
		{
			return (CXQsMapMultiVal)new CXQsMapMultiVal().parse(aStr);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(71)]
		public static CXQsMapMultiVal newQsKeyLowCase(string aStr)
		{
			// Differs from newQsLowCase only in the second character passed to parse: ' ' here,
			// '-' there.
			return (CXQsMapMultiVal)new CXQsMapMultiVal().parse(aStr, '-', ' ');
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(76)]
		public static CXQsMapMultiVal newQsLowCase(string aStr)
		{
			return (CXQsMapMultiVal)new CXQsMapMultiVal().parse(aStr, '-', '-');
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(10)]
		public override object getValue(object obj)
		{
			// Bridge for the base class's object-typed getValue. A key that is not a string fails
			// the cast rather than returning null.
			return this.getValue((string)obj);
		}
	}
}
