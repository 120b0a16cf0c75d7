/*
 * Specialises the binary search for elements that implement IXIdentifiable, comparing each
 * element's getDefId() with the search value. The default constructor installs an inner comparator
 * that orders elements by compareElem on their ids. This keeps the tree-set order matching the
 * order searchDich walks. searchDich reads its candidates from a new copy of the tree set on every
 * call. aTable is only passed on to the recursive calls. Subclasses define compareElem for id
 * values.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.lornetro.util
{
	[Serializable]
	[global::IKVM.Attributes.Signature("<E::Lcom/lornetro/util/IXIdentifiable<*>;>Lcom/lornetro/util/CXSortedListSearch<TE;>;")]
	public abstract class CXSortedListSearchId : CXSortedListSearch
	{
		/// <summary>
		/// Keeps a reference to the owning list so that sorting can call that list's compareElem.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, Modifiers.Protected)]
		[global::IKVM.Attributes.Signature("Lcom/lornetro/util/CXAbstractListComparator<TE;>;")]
		public class CXIdElemListComparator : CXAbstractListComparator
		{
			[LineNumberTable(26)]
			protected internal CXIdElemListComparator(CXSortedListSearchId aInit_0__com_lornetro_util_CXSortedListSearchId_this)
			{
				this.__com_lornetro_util_CXSortedListSearchId_this = aInit_0__com_lornetro_util_CXSortedListSearchId_this;
			}

			[LineNumberTable(new byte[]
			{
				159, 135, 130, 104, 104, 105
			})]
			protected internal override int compareObjects(object a, object b)
			{
				// Elements that do not implement IXIdentifiable fail here with an
				// InvalidCastException.
				IXIdentifiable ixidentifiable = (IXIdentifiable)a;
				IXIdentifiable other = (IXIdentifiable)b;
				// Sorting orders by getDefId() with compareElem, the same order the search uses.
				return this.__com_lornetro_util_CXSortedListSearchId_this.compareElem(ixidentifiable.getDefId(), other.getDefId());
			}

			[global::IKVM.Attributes.Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal CXSortedListSearchId __com_lornetro_util_CXSortedListSearchId_this;
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 66, 103, 109, 138, 107, 99,
			145, 99, 101, 99, 146, 113, 146, 145
		})]
		[global::IKVM.Attributes.Signature("([Ljava/lang/Object;IILjava/lang/Object;)TE;")]
		protected internal override object searchDich(object[] aTable, int begin, int end, object search)
		{
			int middle = (begin + end) / 2;
			// Each recursion level copies the whole set again rather than reading aTable.
			object[] array = getTreeSet().toArray();
			IXIdentifiable ixidentifiable = (middle < array.Length) ? (IXIdentifiable)array[middle] : null;
			IXIdentifiable result;
			// An out-of-range midpoint, as on an empty list, or a null slot yields null.
			if (array.Length <= middle || array[middle] == null)
			{
				result = null;
			}
			else
			{
				// The search value is compared as an id, never as a whole element.
				if (compareElem(ixidentifiable.getDefId(), search) == 0)
				{
					result = ixidentifiable;
				}
				else
				{
					if (begin >= end)
					{
						result = null;
					}
					else
					{
						if (compareElem(ixidentifiable.getDefId(), search) > 0)
						{
							result = (IXIdentifiable)searchDich(aTable, begin, middle - 1, search);
						}
						else
						{
							if (compareElem(ixidentifiable.getDefId(), search) < 0)
							{
								result = (IXIdentifiable)searchDich(aTable, middle + 1, end, search);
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
			159, 131, 66, 105, 110
		})]
		public CXSortedListSearchId()
		{
			setComparator(new CXSortedListSearchId.CXIdElemListComparator(this));
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 130, 119, 131
		})]
		protected internal override bool isFistElem(object[] aTreeSet, object aId)
		{
			bool result;
			// The first element must exist and be IXIdentifiable; only its id is compared.
			if (compareElem(((IXIdentifiable)aTreeSet[0]).getDefId(), aId) == 0)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		[HideFromJava]
		protected CXSortedListSearchId(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private const long serialVersionUID = 1L;
	}
}
