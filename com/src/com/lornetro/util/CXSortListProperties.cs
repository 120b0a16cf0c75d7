/*
 * Builds a sorted list from the entries of a java.util.Properties, ordered by a
 * CPropertiesComparator made from an ascending flag and a by-key flag. The main constructor hands
 * the entry-set iterator and that comparator to init, which installs the comparator before adding
 * each Map.Entry. The other constructors take a comparator directly or restore the list from
 * serialization.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.util;

namespace com.lornetro.util
{
	[global::IKVM.Attributes.Signature("Lcom/lornetro/util/CXSortList<Ljava/util/Map$Entry<Ljava/lang/Object;Ljava/lang/Object;>;>;")]
	[Serializable]
	public class CXSortListProperties : CXSortList
	{
		[LineNumberTable(new byte[]
		{
			159, 128, 97, 69, 105, 123
		})]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public CXSortListProperties(Properties aData, bool aSortAsc, bool aSortByKey)
		{
			init(aData.entrySet().iterator(), new CPropertiesComparator(aSortAsc, aSortByKey));
		}

		[global::IKVM.Attributes.Signature("(Ljava/util/Iterator<Ljava/util/Map$Entry<Ljava/lang/Object;Ljava/lang/Object;>;>;Lcom/lornetro/util/CPropertiesComparator<Ljava/util/Map$Entry<Ljava/lang/Object;Ljava/lang/Object;>;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 126, 162, 105, 132, 105, 149
		})]
		private void init(Iterator aIt, CPropertiesComparator aComp)
		{
			// The comparator must be in place before the first add, since each add orders against
			// it.
			setComparator(aComp);
			// A null iterator leaves an empty list that still has the comparator set.
			if (aIt != null)
			{
				while (aIt.hasNext())
				{
					@add((global::java.util.Map.Entry)aIt.next());
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 66, 105
		})]
		public CXSortListProperties()
		{
		}

		[global::IKVM.Attributes.Signature("(Lcom/lornetro/util/CPropertiesComparator<Ljava/util/Map$Entry<Ljava/lang/Object;Ljava/lang/Object;>;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 134, 130, 106
		})]
		public CXSortListProperties(CPropertiesComparator aComp) : base(aComp)
		{
		}

		[HideFromJava]
		protected CXSortListProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// The cast means any comparator that is not a CPropertiesComparator fails with an
		/// InvalidCastException here.
		/// </summary>
		[global::IKVM.Attributes.NameSig("<init>", "(Lcom.lornetro.util.CPropertiesComparator;)V")]
		[HideFromJava]
		public CXSortListProperties(CXAbstractListComparator aComp) : this((CPropertiesComparator)aComp)
		{
		}

		private const long serialVersionUID = 9156273794753617100L;
	}
}
