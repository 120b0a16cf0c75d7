/*
 * Abstract sorted list that finds an element by recursive binary search over an array copy of its
 * tree set. Comparisons go through the subclass's compareElem, which sees a stored element first
 * and the search value second. findDich searches indices 0 to size()-1, and searchDich halves that
 * range until it finds a match or the range is used up. The result is only right if the array's
 * order agrees with compareElem.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.lornetro.util
{
	[Serializable]
	[global::IKVM.Attributes.Signature("<E:Ljava/lang/Object;>Lcom/lornetro/util/CXSortList<TE;>;")]
	public abstract class CXSortedListSearch : CXSortList
	{
		[LineNumberTable(new byte[]
		{
			159, 123, 98, 131, 103, 133, 102, 99, 140, 99,
			101, 99, 141, 113, 141, 145
		})]
		[global::IKVM.Attributes.Signature("([Ljava/lang/Object;IILjava/lang/Object;)TE;")]
		protected internal virtual object searchDich(object[] aTable, int begin, int end, object search)
		{
			int i = 0;
			// Example: begin 0 and end 6 give 3. On an empty list begin 0 and end -1 give 0,
			// because integer division truncates toward zero.
			i = (begin + end) / 2;
			object candidate = (i < aTable.Length) ? aTable[i] : null;
			object result;
			// A midpoint past the array end, as on an empty list, or a null slot ends the search
			// with null.
			if (i >= aTable.Length || aTable[i] == null)
			{
				result = null;
			}
			else
			{
				if (compareElem(candidate, search) == 0)
				{
					result = candidate;
				}
				else
				{
					// After a mismatch, a range of one element or fewer has nothing left to split.
					if (begin >= end)
					{
						result = null;
					}
					else
					{
						if (compareElem(candidate, search) > 0)
						{
							result = searchDich(aTable, begin, i - 1, search);
						}
						else
						{
							if (compareElem(candidate, search) < 0)
							{
								result = searchDich(aTable, i + 1, end, search);
							}
							else
							{
								result = null;
							}
						}
					}
				}
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 162, 105
		})]
		public CXSortedListSearch()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 162, 105, 105
		})]
		[global::IKVM.Attributes.Signature("(Lcom/lornetro/util/CXAbstractListComparator<TE;>;)V")]
		public CXSortedListSearch(CXAbstractListComparator aComp)
		{
			setComparator(aComp);
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 162, 99, 173, 99, 106, 140
		})]
		[global::IKVM.Attributes.Signature("(Ljava/lang/Object;)TE;")]
		public virtual object findDich(object aId)
		{
			object result = null;
			// The search treats this array's order as sorted by compareElem.
			object[] array = getTreeSet().toArray();
			int begin = 0;
			// An empty list gives end -1, which searchDich turns into a null result.
			int end = size() - 1;
			result = searchDich(array, begin, end, aId);
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 130, 109, 131
		})]
		protected internal virtual bool isFistElem(object[] aTreeSet, object aId)
		{
			bool result;
			// Index 0 is read without a check, so the caller must pass a non-empty array.
			if (compareElem(aTreeSet[0], aId) == 0)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Returns a negative, zero or positive value, as a comparator would, for a stored element
		/// against a search value.
		/// </summary>
		protected internal abstract int compareElem(object aFirst, object aSecond);

		[HideFromJava]
		protected CXSortedListSearch(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private const long serialVersionUID = 1L;
	}
}
