/*
 * Describes a structure from a map of XML schema documents and finds the restriction that applies
 * to a named field. findRestriction scans the xs:simpleType elements for one whose name equals the
 * field's name. It builds a string or integer restriction from that type's xs:restriction child,
 * then passes the child in through setRestriction so the restriction reads its limits. The
 * constructors store the document map, then either take a complex-type map from the caller or call
 * initComplexType, and two of them also record a father element.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using org.w3c.dom;

namespace evtarix.x3.comm.protocol.@object.descr
{
	[Implements(new string[]
	{
		"evtarix.x3.comm.protocol.object.descr.IDescrStructure"
	})]
	public class CDescrStructure : CX3ElementNodeDescr, IDescrStructure, IX3Element
	{
		// pIndex is private and is not assigned anywhere in the class, so this returns 0; setIndex
		// ignores its argument.
		[LineNumberTable((ushort)64)]
		public override int getIndex()
		{
			return pIndex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			125,
			66,
			109,
			99,
			109,
			99,
			113,
			107,
			127,
			4,
			233,
			61,
			233,
			71,
			103,
			124,
			112,
			127,
			4,
			116,
			127,
			2,
			105,
			191,
			4,
			135,
			238,
			53,
			236,
			79
		})]
		protected internal virtual CDescrRestriction findRestriction(org.w3c.dom.Document aDom, org.w3c.dom.Element aField)
		{
			string fieldName = aField.getAttribute("name");
			CDescrRestriction cDescrRestriction = null;
			org.w3c.dom.NodeList elementsByTagName = aDom.getElementsByTagName("xs:simpleType");
			org.w3c.dom.Element simpleType = null;
			int i = 0;
			// The scan continues after a match, so when several simple types share the name, the
			// last one in document order is used.
			while (i < elementsByTagName.getLength())
			{
				org.w3c.dom.Node node = elementsByTagName.item(i);
				if (node is org.w3c.dom.Element && java.lang.String.instancehelper_equals(((org.w3c.dom.Element)node).getAttribute("name"), fieldName))
				{
					simpleType = (org.w3c.dom.Element)node;
				}
				i++;
			}
			if (simpleType != null)
			{
				int j = 0;
				// The search stops at the first xs:restriction child that produced a restriction.
				// The tag comparison ignores case but needs the "xs:" prefix.
				while (j < simpleType.getChildNodes().getLength() && cDescrRestriction == null)
				{
					org.w3c.dom.Node child = simpleType.getChildNodes().item(j);
					if (child is org.w3c.dom.Element && java.lang.String.instancehelper_equalsIgnoreCase(child.getNodeName(), "xs:restriction"))
					{
						string baseType = ((org.w3c.dom.Element)child).getAttribute("base");
						// Example: base "xs:string" gives a string restriction. "xs:boolean" gives
						// none, so the loop tries the next child. Any other base, such as
						// "xs:int", gives an integer restriction.
						if (baseType.Contains("string"))
						{
							cDescrRestriction = new CDescrRestrictionString();
						}
						else if (!baseType.Contains("boolean"))
						{
							cDescrRestriction = new CDescrRestrictionInteger();
						}
						if (cDescrRestriction != null)
						{
							// setRestriction stores the element and runs intialise. For the string
							// type, that reads maxLength, because its no-arg constructor has
							// already set maxLength to -1.
							cDescrRestriction.setRestriction((org.w3c.dom.Element)child);
						}
					}
					j++;
				}
			}
			// Returns null when no simple type has the field's name or when the matching type has
			// no usable restriction, such as a boolean one.
			return cDescrRestriction;
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable((ushort)102)]
		protected internal override IX3Element newSheet(IX3Element aStruct)
		{
			// These factory overrides all return null, so this class creates no child elements
			// through them.
			return null;
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable((ushort)108)]
		protected internal override IX3Element newNodeElem(IX3Element aStruct)
		{
			return null;
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable((ushort)114)]
		protected internal override IX3Element newNodeTab(IX3Element aStruct)
		{
			return null;
		}

		[LineNumberTable((ushort)127)]
		public override byte[] toBinary()
		{
			return null;
		}

		[LineNumberTable((ushort)134)]
		public override org.w3c.dom.Element toXml(com.lornetro.util.CXDomUtils aDom)
		{
			return null;
		}

		[LineNumberTable((ushort)141)]
		public override string getId()
		{
			return null;
		}

		[LineNumberTable((ushort)148)]
		public override int getX3Id()
		{
			return 0;
		}

		[LineNumberTable((ushort)156)]
		public override void setIndex(int aIndex)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Signature("(Lorg/w3c/dom/Element;Ljava/util/Map<Ljava/lang/String;Lorg/w3c/dom/Document;>;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			128,
			66,
			105,
			104,
			106
		})]
		public CDescrStructure(org.w3c.dom.Element aXMlFlow, java.util.Map aListDom, java.util.Map aListOfComplexType)
		{
			// The complex-type map is taken from the caller instead of being set up by
			// initComplexType.
			setListDom(aListDom);
			setListcomplexType(aListOfComplexType);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Signature("(Lorg/w3c/dom/Element;Ljava/util/Map<Ljava/lang/String;Lorg/w3c/dom/Document;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			98,
			105,
			104,
			105
		})]
		public CDescrStructure(org.w3c.dom.Element aXMlFlow, java.util.Map aListDom)
		{
			setListDom(aListDom);
			// initComplexType runs only after the document map has been stored.
			initComplexType();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Signature("(Lcom/sage/x3/comm/protocol/object/IX3Element;Lorg/w3c/dom/Element;Ljava/util/Map<Ljava/lang/String;Lorg/w3c/dom/Document;>;Lcom/sage/x3/comm/protocol/object/CListOfStructure;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			134,
			98,
			108,
			104,
			104,
			105
		})]
		public CDescrStructure(IX3Element aFather, org.w3c.dom.Element aXMlFlow, java.util.Map aListDom, CListOfStructure aListOf) : base(aFather, aListOf)
		{
			setListDom(aListDom);
			// The father element is both passed to the base constructor and set again through
			// setFather.
			setFather(aFather);
			initComplexType();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Signature("(Lcom/sage/x3/comm/protocol/object/IX3Element;Lorg/w3c/dom/Element;Ljava/util/Map<Ljava/lang/String;Lorg/w3c/dom/Document;>;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;Lcom/sage/x3/comm/protocol/object/CListOfStructure;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			130,
			66,
			108,
			104,
			104,
			107
		})]
		public CDescrStructure(IX3Element aFather, org.w3c.dom.Element aXMlFlow, java.util.Map aListDom, java.util.Map aListOfComplexType, CListOfStructure aListOf) : base(aFather, aListOf)
		{
			setListDom(aListDom);
			setFather(aFather);
			setListcomplexType(aListOfComplexType);
		}

		private int pIndex;
	}
}
