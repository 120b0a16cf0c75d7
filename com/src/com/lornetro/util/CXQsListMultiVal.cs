/*
 * Parses a query string into an ordered list in which each distinct key maps to an array of all
 * its values, kept in the order they appeared. Instances come only from the static factories,
 * which run the inherited parse. parse resets the list through parseInit and passes each decoded
 * pair to parseAdd, which either starts a one-element array or extends the existing one.
 * toStringBuilder expands every array back into repeated key=value pairs. Entries reuse
 * CXQsList.CXQsListEntry, with a string array as the value.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace com.lornetro.util
{
	[Signature("Lcom/lornetro/util/CXQsAbstract<Ljava/lang/String;[Ljava/lang/String;>;")]
	public class CXQsListMultiVal : CXQsAbstract
	{
		/// <summary>
		/// Holds one entry per distinct key; the key's position is fixed by its first occurrence.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Lcom/lornetro/util/CXQsList$CXQsListEntry<Ljava/lang/String;[Ljava/lang/String;>;>;")]
		private ArrayList pList;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 128, 130, 127, 2, 127, 1, 99
		})]
		public virtual string[] getValue(string aKey)
		{
			Iterator iterator = pList.iterator();
			while (iterator.hasNext())
			{
				CXQsList.CXQsListEntry cXQsListEntry = (CXQsList.CXQsListEntry)iterator.next();
				if (String.instancehelper_equals((string)cXQsListEntry.getKey(), aKey))
				{
					// Returns the stored array itself, so changing its elements changes the parsed
					// content; null means the key is absent.
					return (string[])cXQsListEntry.getValue();
				}
			}
			return null;
		}

		[LineNumberTable(17)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CXQsListMultiVal()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 98, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void parseInit()
		{
			pList = new ArrayList();
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 162, 105, 100, 113, 136, 104, 133, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void parseAdd(string aKey, string aValue)
		{
			// A repeated key costs two linear scans, this getValue and the indexOf below, both
			// matching the key exactly.
			string[] value = getValue(aKey);
			string[] aValue2;
			if (value != null)
			{
				// Each repeat copies the array to size n+1 and replaces the entry at the key's
				// original position, so that position is kept.
				aValue2 = (string[])Arrays.copyOf(value, value.Length + 1);
				aValue2[value.Length] = aValue;
				pList.set(indexOf(aKey), new CXQsList.CXQsListEntry(aKey, aValue2));
			}
			else
			{
				// Example: "a=1&b=2&a=3" first adds a=[1] and b=[2], then the third pair turns a
				// into [1,3], giving [a=[1,3], b=[2]].
				aValue2 = new string[1] { aValue };
				pList.add(new CXQsList.CXQsListEntry(aKey, aValue2));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 66, 127, 5, 114, 127, 1, 114, 28,
			201, 102
		})]
		protected internal override StringBuilder toStringBuilder(StringBuilder aSB)
		{
			Iterator iterator = pList.iterator();
			while (iterator.hasNext())
			{
				CXQsList.CXQsListEntry cXQsListEntry = (CXQsList.CXQsListEntry)iterator.next();
				// The key is escaped once and reused for each of its values, so a=[1,3] is written
				// as "a=1&a=3".
				string key = encodeQs((string)cXQsListEntry.getKey());
				string[] values = (string[])cXQsListEntry.getValue();
				// Each value is written as its own key=value pair, so the output re-parses to the
				// same arrays.
				int count = values.Length;
				int i = 0;
				while (true)
				{
					if (i < count)
					{
						string value = values[i];
						if (aSB.length() != 0)
						{
							aSB.append('&');
						}
						aSB.append(key).append('=').append(encodeQs(value));
						i++;
						continue;
					}
					break;
				}
			}
			return aSB;
		}

		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(10)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object getValue(object P_0)
		{
			// Bridge used by the inherited containsKey; a key counts as present when its array
			// exists, even if the array holds only "".
			return getValue((string)P_0);
		}

		[Signature("()[Ljava/util/Map$Entry<Ljava/lang/String;[Ljava/lang/String;>;")]
		[LineNumberTable(53)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Map.Entry[] getEntries()
		{
			// The value of each returned entry is a string array, not a string.
			return (Map.Entry[])pList.toArray(new CXQsList.CXQsListEntry[pList.size()]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 126, 130, 113, 115, 22, 199
		})]
		public virtual int indexOf(string aKey)
		{
			for (int num = 0; num < pList.size(); num++)
			{
				CXQsList.CXQsListEntry cXQsListEntry = (CXQsList.CXQsListEntry)pList.@get(num);
				if (String.instancehelper_equals((string)cXQsListEntry.getKey(), aKey))
				{
					return num;
				}
			}
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(77)]
		public static CXQsListMultiVal newQs(string aStr)
		{
			CXQsListMultiVal cXQsListMultiVal = new CXQsListMultiVal();
			return (CXQsListMultiVal)cXQsListMultiVal.parse(aStr);
		}

		[LineNumberTable(82)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CXQsListMultiVal newQsKeyLowCase(string aStr)
		{
			CXQsListMultiVal cXQsListMultiVal = new CXQsListMultiVal();
			// Keys are lowercased before grouping, so "X=1&x=2" gives x=[1,2].
			return (CXQsListMultiVal)cXQsListMultiVal.parse(aStr, '-', ' ');
		}

		[LineNumberTable(87)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CXQsListMultiVal newQsLowCase(string aStr)
		{
			CXQsListMultiVal cXQsListMultiVal = new CXQsListMultiVal();
			// Both keys and values are lowercased, so "X=A" gives x=[a].
			return (CXQsListMultiVal)cXQsListMultiVal.parse(aStr, '-', '-');
		}
	}
}
