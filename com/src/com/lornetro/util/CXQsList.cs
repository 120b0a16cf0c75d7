/*
 * Holds a parsed query string as an ordered list of string key/value pairs. Pairs keep the order
 * in which they appear, except that with unique keys a repeated key moves to the position of its
 * last occurrence. The static factories create an instance through the private constructor and
 * pass the text to the inherited parse, which clears the list through parseInit and then feeds
 * each decoded pair to parseAdd. Lookups scan the list and match keys exactly, so case is folded
 * only when a lowercasing factory was used. toString writes the list back through toStringBuilder,
 * escaping '&' and '=' in keys and values.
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
	public class CXQsList : CXQsAbstract
	{
		/// <summary>
		/// Equality and hashCode follow the Map.Entry contract: both key and value must match, and
		/// the hash is the key hash XOR the value hash.
		/// </summary>
		[Signature("<ClassKey:Ljava/lang/Object;ClassValue:Ljava/lang/Object;>Ljava/lang/Object;Ljava/util/Map$Entry<TClassKey;TClassValue;>;")]
		public class CXQsListEntry : Object, Map.Entry
		{
			[Signature("TClassKey;")]
			private object pKey;

			[Signature("TClassValue;")]
			private object pValue;

			[Signature("()TClassKey;")]
			[LineNumberTable(83)]
			public virtual object getKey()
			{
				return pKey;
			}

			[Signature("()TClassValue;")]
			[LineNumberTable(88)]
			public virtual object getValue()
			{
				return pValue;
			}

			[Signature("(TClassKey;TClassValue;)V")]
			[LineNumberTable(new byte[]
			{
				159, 123, 66, 105, 104, 104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public CXQsListEntry(object aKey, object aValue)
			{
				pKey = aKey;
				pValue = aValue;
			}

			[Signature("(TClassValue;)TClassValue;")]
			[LineNumberTable(93)]
			public virtual object setValue(object aValue)
			{
				// Returns the new value, not the previous one as Map.Entry.setValue usually does.
				object result = aValue;
				pValue = aValue;
				return result;
			}

			[LineNumberTable(98)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override int hashCode()
			{
				// A null key or value adds 0, so an entry with key "a" and a null value hashes the
				// same as the key "a" alone.
				return ((pKey != null) ? Object.instancehelper_hashCode(pKey) : 0) ^ ((pValue != null) ? Object.instancehelper_hashCode(pValue) : 0);
			}

			[LineNumberTable(new byte[]
			{
				159, 116, 66, 107, 104, 104, 104, 113, 104, 105,
				149
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool equals(object o)
			{
				// Any Map.Entry implementation can compare equal to this one, not only
				// CXQsListEntry.
				if (!(o is Map.Entry))
				{
					return false;
				}
				Map.Entry entry = (Map.Entry)o;
				object ownKey = getKey();
				object otherKey = entry.getKey();
				// The identity check comes first, which also lets two null keys match; otherwise a
				// null own key never equals a non-null one.
				if (ownKey != otherKey && (ownKey == null || !Object.instancehelper_equals(ownKey, otherKey)))
				{
					return false;
				}
				object ownValue = getValue();
				object otherValue = entry.getValue();
				if (ownValue != otherValue && (ownValue == null || !Object.instancehelper_equals(ownValue, otherValue)))
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Created fresh by parseInit; the other members assume parse has already run, which each
		/// factory does before returning.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Lcom/lornetro/util/CXQsList$CXQsListEntry<Ljava/lang/String;Ljava/lang/String;>;>;")]
		private ArrayList pList;

		/// <summary>
		/// When true, parseAdd removes an earlier pair with the same key before appending the new
		/// one.
		/// </summary>
		private bool pUnicKey;

		[LineNumberTable(new byte[]
		{
			159, 127, 66, 113, 115, 22, 199
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int indexOf(string aKey)
		{
			// Linear scan that returns the first index whose key equals aKey exactly, or -1; a
			// null aKey never matches, because String.equals(null) is false.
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

		[LineNumberTable(new byte[]
		{
			159, 138, 97, 67, 233, 59, 232, 70, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CXQsList(bool aUnicKey)
		{
			pUnicKey = true;
			pUnicKey = aUnicKey;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 129, 66, 127, 2, 127, 1, 99
		})]
		public virtual string getValue(string aKey)
		{
			// Returns the first matching value, which is the only one when keys are unique. Null
			// means the key is absent, while a key parsed without '=' gives "" and so still counts
			// for containsKey.
			Iterator iterator = pList.iterator();
			while (iterator.hasNext())
			{
				CXQsList.CXQsListEntry cXQsListEntry = (CXQsList.CXQsListEntry)iterator.next();
				if (String.instancehelper_equals((string)cXQsListEntry.getKey(), aKey))
				{
					return (string)cXQsListEntry.getValue();
				}
			}
			return null;
		}

		[Signature("()[Ljava/util/Map$Entry<Ljava/lang/String;Ljava/lang/String;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(24)]
		public override Map.Entry[] getEntries()
		{
			// The array is new, but it holds the same entry objects as the list, so calling
			// setValue on a returned entry changes what getValue and toString see.
			return (Map.Entry[])pList.toArray(new CXQsList.CXQsListEntry[pList.size()]);
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 98, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void parseInit()
		{
			pList = new ArrayList();
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 130, 105, 105, 146, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void parseAdd(string aKey, string aValue)
		{
			// "a=1&b=2&a=3" gives [b=2, a=3] when keys are unique, and all three pairs otherwise.
			if (pUnicKey)
			{
				int index = indexOf(aKey);
				if (index != -1)
				{
					pList.remove(index);
				}
			}
			// The new pair is always appended at the end, so a replaced key moves to the back of
			// the list.
			pList.add(new CXQsList.CXQsListEntry(aKey, aValue));
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 162, 127, 2, 114, 127, 21, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override StringBuilder toStringBuilder(StringBuilder aSB)
		{
			Iterator iterator = pList.iterator();
			while (iterator.hasNext())
			{
				CXQsList.CXQsListEntry cXQsListEntry = (CXQsList.CXQsListEntry)iterator.next();
				// The '&' separator depends on the builder being empty, so text already in aSB is
				// joined to the first pair with '&'.
				if (aSB.length() != 0)
				{
					aSB.append('&');
				}
				// Example: entries a=1 and b=x&y give "a=1&b=x%26y"; an empty list leaves aSB
				// unchanged.
				aSB.append(encodeQs((string)cXQsListEntry.getKey())).append('=').append(encodeQs((string)cXQsListEntry.getValue()));
			}
			return aSB;
		}

		[LineNumberTable(121)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CXQsList newQs(string aStr)
		{
			// Unique keys by default.
			CXQsList cXQsList = new CXQsList(true);
			// parse(aStr) keeps the case of keys and values; a null aStr gives an empty list.
			return (CXQsList)cXQsList.parse(aStr);
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 129, 67
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CXQsList newQs(string aStr, bool aUnicKey)
		{
			CXQsList cXQsList = new CXQsList(aUnicKey);
			return (CXQsList)cXQsList.parse(aStr);
		}

		[LineNumberTable(new byte[]
		{
			159, 110, 161, 67
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CXQsList newQsKeyLowCase(string aStr, bool aUnicKey)
		{
			CXQsList cXQsList = new CXQsList(aUnicKey);
			// Keys are lowercased before parseAdd, so the uniqueness check sees the folded key:
			// "A=1&a=2" with unique keys gives [a=2], and "Lang=EN" gives key "lang" with value
			// "EN".
			return (CXQsList)cXQsList.parse(aStr, '-', ' ');
		}

		[LineNumberTable(new byte[]
		{
			159, 108, 65, 67
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CXQsList newQsLowCase(string aStr, bool aUnicKey)
		{
			CXQsList cXQsList = new CXQsList(aUnicKey);
			// Both keys and values are lowercased, so "Lang=EN" gives lang=en.
			return (CXQsList)cXQsList.parse(aStr, '-', '-');
		}

		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(9)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object getValue(object P_0)
		{
			// Bridge for the inherited getValue(object), which containsKey calls; an argument that
			// is not a string fails the cast.
			return getValue((string)P_0);
		}
	}
}
