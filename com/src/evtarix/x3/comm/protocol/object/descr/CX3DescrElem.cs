/*
 * Leaf element of a description structure that carries a name and an optional restriction. isMatch
 * passes the value to the restriction when one is set and otherwise accepts every value, so a
 * missing restriction means no constraint. getElementNameId returns the element name and
 * setElementNameId ignores its argument, so the id always follows the name. The id, X3 id, index,
 * binary form, XML form and schema document come back as null or 0.
 */
using IKVM.Attributes;
using IKVM.Runtime;

namespace evtarix.x3.comm.protocol.@object.descr
{
	[Implements(new string[]
	{
		"evtarix.x3.comm.protocol.object.descr.IDescrStructure"
	})]
	public class CX3DescrElem : CX3Element, IDescrStructure, IX3Element
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			107,
			104,
			105
		})]
		public CX3DescrElem(IX3Element aFather, CListOfStructure aListOf, string aElementName, CDescrRestriction aRestriction) : base(aFather, aListOf)
		{
			// Name and restriction are stored as given; a null restriction simply makes isMatch
			// return true.
			pElementName = aElementName;
			pRestriction = aRestriction;
		}

		[LineNumberTable((ushort)99)]
		public virtual CDescrRestriction getRestriction()
		{
			return pRestriction;
		}

		[LineNumberTable((ushort)28)]
		public override string getElementName()
		{
			return pElementName;
		}

		[LineNumberTable((ushort)34)]
		public override string getId()
		{
			return null;
		}

		[LineNumberTable((ushort)40)]
		public override int getX3Id()
		{
			return 0;
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			130,
			104
		})]
		public override void setElementName(string aValue)
		{
			pElementName = aValue;
		}

		[LineNumberTable((ushort)52)]
		public override byte[] toBinary()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			128,
			66,
			105,
			144
		})]
		public virtual bool isMatch(string aValue)
		{
			// Example: with a string restriction of max length 3, "abcd" is rejected; with
			// pRestriction null, "abcd" passes.
			if (pRestriction != null)
			{
				return pRestriction.isMatch(aValue);
			}
			return true;
		}

		[LineNumberTable((ushort)65)]
		public override org.w3c.dom.Element toXml(com.lornetro.util.CXDomUtils aDom)
		{
			return null;
		}

		[LineNumberTable((ushort)71)]
		public override void setElementNameId(string value)
		{
		}

		[LineNumberTable((ushort)76)]
		public override string getElementNameId()
		{
			// The id mirrors the name, so after setElementName("A") this returns "A".
			return pElementName;
		}

		[LineNumberTable((ushort)82)]
		public override int getIndex()
		{
			return 0;
		}

		[LineNumberTable((ushort)89)]
		public override void setIndex(int aIndex)
		{
		}

		[LineNumberTable((ushort)94)]
		public virtual org.w3c.dom.Element getSchemaDocument()
		{
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159,
			117,
			162,
			104
		})]
		public virtual void setRestriction(CDescrRestriction pRestriction)
		{
			// The new restriction governs isMatch from the next call on, and null removes the
			// check.
			this.pRestriction = pRestriction;
		}

		private string pElementName;

		private string pElementNameId;

		private CDescrRestriction pRestriction;
	}
}
