/*
 * Sorted list for strings that falls back to CStringListComparator when no comparator is supplied.
 * checkObject accepts only string instances.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.lornetro.util
{
	[Serializable]
	[global::IKVM.Attributes.Signature("Lcom/lornetro/util/CXSortList<Ljava/lang/String;>;")]
	public class CXSortListStrings : CXSortList
	{
		[global::IKVM.Attributes.Signature("(Lcom/lornetro/util/CXAbstractListComparator<Ljava/lang/String;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 136, 98, 106
		})]
		public CXSortListStrings(CXAbstractListComparator aComp) : base(aComp)
		{
		}

		[global::IKVM.Attributes.Signature("()Lcom/lornetro/util/CXAbstractListComparator<Ljava/lang/String;>;")]
		[LineNumberTable(32)]
		protected internal override CXAbstractListComparator getDefaultComparator()
		{
			// The second argument makes the default order ascending; the first flag is passed as
			// false in both overloads.
			return new CStringListComparator(false, true);
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 97, 67
		})]
		[global::IKVM.Attributes.Signature("(Z)Lcom/lornetro/util/CXAbstractListComparator<Ljava/lang/String;>;")]
		protected internal override CXAbstractListComparator getDefaultComparator(bool aSortAsc)
		{
			// Same first flag as the parameterless overload, with the direction taken from
			// aSortAsc.
			return new CStringListComparator(false, aSortAsc);
		}

		[LineNumberTable(42)]
		protected internal virtual bool checkObject(object aObject)
		{
			// A null argument fails the type test, so null is rejected as well.
			return aObject is string;
		}

		[HideFromJava]
		protected CXSortListStrings(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private const long serialVersionUID = 3257002159643242803L;
	}
}
