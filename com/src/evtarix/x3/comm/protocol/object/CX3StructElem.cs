/*
 * Represents one named value inside a structure. It carries a string value, an index and an
 * indice, and renders itself as an XML element. Its restriction is looked up lazily from the
 * father structure's description, then cached, and isMatchRestriction checks the value against it.
 * The constructors chain so that index and indice start at -1 and a tracer is always set, falling
 * back to the null tracer when none is given.
 */
using System;
using com.lornetro.tracecli;
using org.w3c.dom;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using evtarix.x3.comm.protocol.@object.descr;

namespace evtarix.x3.comm.protocol.@object
{
	public class CX3StructElem : CX3Element, IX3Element
	{
		private string pElementName;

		private string pElementNameId;

		private ITracer pTracer;

		private int pIndex;

		private int pIndice;

		private int pX3Type;

		internal CDescrRestriction restriction;

		private string pValue;

		private readonly CStructResu pResu;

		public CX3StructElem(IX3Element aFather, CListOfStructure aListOfStructure) : base(aFather, aListOfStructure)
		{
			// -1 marks index and indice as unset. toXml leaves out IND while the index is -1, and
			// setIndex accepts a value only while it is still -1.
			pIndex = -1;
			pIndice = -1;
			setTracer(CTracerNull.getInstance());
			pResu = new CStructResu();
		}

		public override void setElementNameId(string pElementName)
		{
			pElementNameId = pElementName;
		}

		public override void setElementName(string pElementName)
		{
			this.pElementName = pElementName;
		}

		public CX3StructElem(IX3Element aFather, CListOfStructure aListOfStructure, string aValue) : this(aFather, aListOfStructure)
		{
			pValue = aValue;
		}

		public virtual void setIndice(int pIndice)
		{
			this.pIndice = pIndice;
		}

		public override void setTracer(ITracer pTracer)
		{
			this.pTracer = pTracer;
		}

		public CX3StructElem(IX3Element aFather, CListOfStructure aListOfStructure, ITracer aTracer) : base(aFather, aListOfStructure)
		{
			pIndex = -1;
			pIndice = -1;
			setTracer(aTracer);
			pResu = new CStructResu();
		}

		public CX3StructElem(IX3Element aFather, CListOfStructure aListOfStructure, ITracer aTracer, string aValue) : this(aFather, aListOfStructure, aTracer)
		{
			pValue = aValue;
		}

		public override string getElementName()
		{
			return pElementName;
		}

		public virtual CDescrRestriction getRestriction()
		{
			// The lookup runs only when the father is a CX3Structure. A found restriction is
			// cached in the field, so later calls skip the search; if none is found it stays null
			// and the search repeats on the next call.
			if (restriction == null && getFather() != null && getFather() is CX3Structure)
			{
				CDescrStructure lFDS = (CDescrStructure)((CX3Structure)getFather()).getDescrElement();
				CX3DescrElem lElem = null;
				// Stops at the first CX3DescrElem whose name equals this element's name ignoring
				// case, so "Qty" matches a description named "QTY".
				for (int i = 0; i < lFDS.getListElement().size() && lElem == null; i++)
				{
					IX3Element element = (IX3Element)lFDS.getListElement().get(i);
					if (element is CX3DescrElem && string.Equals(element.getElementName(), getElementName(), StringComparison.OrdinalIgnoreCase))
					{
						lElem = (CX3DescrElem)element;
					}
				}
				if (lElem != null)
				{
					restriction = lElem.getRestriction();
				}
			}
			return restriction;
		}

		public virtual string getValue()
		{
			return pValue;
		}

		public override int getIndex()
		{
			return pIndex;
		}

		public CX3StructElem(IX3Element aFather, CListOfStructure aListOfStructure, ITracer aTracer, string aValue, string aElementname) : this(aFather, aListOfStructure, aTracer, aValue)
		{
			setElementName(aElementname);
			return;
		}

		public CX3StructElem(IX3Element aFather, CListOfStructure aListOfStructure, string aValue, string aElementName) : this(aFather, aListOfStructure, aValue)
		{
			setElementName(aElementName);
			return;
		}

		public override string getElementNameId()
		{
			// Returns the stored name id, or the element name when no id is set.
			return pElementNameId ?? pElementName;
		}

		public override string getId()
		{
			// Name, indice and value are concatenated. For example, name "LINE", indice 2 and
			// value "A" give "LINE2A"; an unset indice adds "-1" and a null value adds nothing.
			return getElementName() + pIndice + pValue;
		}

		public virtual int getIndice()
		{
			return pIndice;
		}

		public override ITracer getTracer()
		{
			return pTracer;
		}

		public override int getX3Id()
		{
			return 0;
		}

		public virtual int getX3Type()
		{
			return pX3Type;
		}

		public virtual bool isMatchRestriction()
		{
			// When no restriction can be resolved, every value counts as matching, null included.
			if (getRestriction() != null)
			{
				return getRestriction().isMatch(getValue());
			}
			return true;
		}

		public override CListOfStructure newLisfOfStructure()
		{
			return new CListOfStructure();
		}

		public override void setIndex(int aIndex)
		{
			// The index can be written once: the first call after construction sets it and later
			// calls are ignored.
			if (pIndex == -1)
			{
				pIndex = aIndex;
			}
		}

		public virtual void setRestriction(CDescrRestriction restriction)
		{
			this.restriction = restriction;
		}

		public virtual void setType(int ax3Type)
		{
			// Hands the type and the current value to pResu; pX3Type is left unchanged and is set
			// only through setX3Type.
			pResu.setValue(ax3Type, pValue);
		}

		public virtual void setValue(string aValue)
		{
			if (pValue == null || !pValue.Equals(aValue))
			{
				pValue = aValue;
			}
		}

		public virtual void setX3Type(int pX3Type)
		{
			this.pX3Type = pX3Type;
		}

		public override byte[] toBinary()
		{
			return null;
		}

		/// <exception cref="System.Exception"></exception>
		public override Element toXml(CXDomUtils aDom)
		{
			// The tag is the element name. The IND attribute is written only for a set index, and
			// text content only for a non-null value.
			Element element = aDom.createElement(pElementName);
			if (getIndex() != -1)
			{
				element.setAttribute("IND", Convert.ToString(getIndex()));
			}
			if (pValue != null)
			{
				element.setTextContent(pValue);
			}
			return element;
		}
	}
}
