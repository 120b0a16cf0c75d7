/*
 * Models a node that takes its identity from its father: its id is built from the father's id, and
 * its XML tag joins the father's name with its first child's name. Each child added gets its
 * 1-based position as its index. toXml writes the children and turns nested structures into id
 * references through their toXmlId, while toXmlId writes a link to this node. TreeToXml passes the
 * tree walk straight through to the node children, and init reads the name id back from such an
 * underscore-joined tag name.
 */
using System;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using evtarix.x3.comm.protocol.@object;
using IKVM.Attributes;
using java.lang;
using java.math;
using java.util;
using org.w3c.dom;

namespace evtarix.x3.comm.protocol.@object
{
	public class CX3StructureTab : CX3ElementNodeStructure, IX3Element
	{
		[LineNumberTable(new byte[]
		{
			159,
			138,
			130,
			108
		})]
		public CX3StructureTab(CX3ElementNodeStructure aFather, string aId, CListOfStructure aListOfStructure) : base(aFather, aId, aListOfStructure)
		{
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			131,
			130,
			110
		})]
		public CX3StructureTab(CX3ElementNodeStructure aFather, string aId, Element aElement, CListOfStructure aListOfStructure) : base(aFather, aId, aElement, aListOfStructure)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			137,
			98,
			106
		})]
		public CX3StructureTab(string aId) : base(aId)
		{
		}

		[LineNumberTable(41)]
		public override string getId()
		{
			// The aId given to the constructors is not what this returns: the id is always "tab_"
			// plus the father's id, so a father with id "12" gives "tab_12". A father must be set
			// before this is called, and toXmlId and the updater both rely on this derived form.
			return "tab_" + getFather().getId();
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			66,
			109,
			106
		})]
		public CX3StructureTab(CX3ElementNodeStructure aFather, string aId, string aElementName, CListOfStructure aListOfStructure) : base(aFather, aId, aListOfStructure)
		{
			setElementName(aElementName);
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			98,
			106,
			106
		})]
		public CX3StructureTab(string aId, string aElementName) : this(aId)
		{
			setElementName(aElementName);
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			162,
			104,
			119
		})]
		public override void addX3Element(IX3Element aElem)
		{
			base.addX3Element(aElem);
			// This runs after the base add, so the element is already in the list; its index
			// becomes its 1-based position, e.g. the third child added gets 3. indexOf finds the
			// first match, so an element already in the list gets its earlier position. The
			// updater compares these indexes when copying values.
			aElem.setIndex(getListElement().indexOf(aElem) + 1);
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			130,
			130,
			107
		})]
		public CX3StructureTab(string aId, Element aElement) : base(aId, aElement)
		{
		}

		[LineNumberTable(57)]
		public override byte[] toBinary()
		{
			return null;
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			127,
			130,
			99,
			124,
			127,
			40,
			99,
			127,
			5,
			105,
			111,
			101,
			138,
			99,
			106,
			101,
			170,
			101,
			134
		})]
		public override Element toXml(CXDomUtils aDom)
		{
			Element element = null;
			// With a null or empty child list, nothing is written and null is returned.
			if (getListElement() != null && getListElement().size() != 0)
			{
				// The tag joins the father's name and the first child's name, e.g. "ORDER" and
				// "LINE" give "ORDER_LINE"; init splits such names back apart.
				element = aDom.createElement(getFather().getElementName() + "_" + ((IX3Element)getListElement().get(0)).getElementName());
				Iterator iterator = getListElement().iterator();
				while (iterator.hasNext())
				{
					IX3Element ix3Element = (IX3Element)iterator.next();
					// Nested structures are written only as references, so their content is not
					// repeated here; other children are written in full, and null results are
					// skipped.
					if (ix3Element is CX3Structure)
					{
						Element idRef = ((CX3Structure)ix3Element).toXmlId(aDom);
						if (idRef != null)
						{
							element.appendChild(idRef);
						}
					}
					else
					{
						Element child = ix3Element.toXml(aDom);
						if (child != null)
						{
							element.appendChild(child);
						}
					}
				}
			}
			return element;
		}

		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			120,
			130,
			195,
			127,
			2,
			137,
			146,
			99
		})]
		public override Element TreeToXml(int profondeur, Element aObjectElement, CXDomUtils aDom)
		{
			Element element = aObjectElement;
			Iterator iterator = getListElement().iterator();
			while (iterator.hasNext())
			{
				IX3Element ix3Element = (IX3Element)iterator.next();
				if (ix3Element is CX3ElementNodeStructure)
				{
					// No node of the tab's own is added: each node child gets one less depth and
					// the element returned by the previous child. The result is the last child's
					// output, or aObjectElement when no child is a node.
					element = ((CX3ElementNodeStructure)ix3Element).TreeToXml(profondeur - 1, element, aDom);
				}
			}
			return element;
		}

		[LineNumberTable(107)]
		protected internal override void init(object xmlFlow)
		{
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			115,
			162,
			104,
			114,
			102,
			140
		})]
		protected internal override void init(Element aElt)
		{
			base.init(aElt);
			string[] nameParts = java.lang.String.instancehelper_split(aElt.getNodeName(), "_");
			// Only a name with exactly one underscore sets the name id, e.g. "ORDER_LINE" gives
			// "LINE"; names with no underscore or several leave it unchanged.
			if (nameParts.Length == 2)
			{
				setElementNameId(nameParts[1]);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			112,
			98,
			99,
			110,
			122,
			121,
			136,
			127,
			19,
			127,
			22,
			113
		})]
		public override Element toXmlId(CXDomUtils aDom)
		{
			string suffix = null;
			// With children, the tag suffix is the first child's name. With none, it is this tab's
			// own name only when it equals the father's name ignoring case; otherwise suffix stays
			// null.
			if (getListElement().size() != 0)
			{
				suffix = ((IX3Element)getListElement().get(0)).getElementName();
			}
			else
			{
				if (java.lang.String.instancehelper_equalsIgnoreCase(getElementName(), getFather().getElementName()))
				{
					suffix = getElementName();
				}
			}
			// A null suffix becomes the literal "null" through String.valueOf.
			Element element = aDom.createElement(getFather().getElementName() + "_" + java.lang.String.valueOf(suffix));
			// The link targets getId(), so it points at "tab_" plus the father's id.
			element.setAttribute("xlink:href", "#xpointer(id('" + getId() + "')");
			element.setAttribute("xlink:type", "simple");
			return element;
		}

		[LineNumberTable(136)]
		protected internal override IX3Element newSheet(IX3Element aStruct)
		{
			return null;
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(141)]
		protected internal override IX3Element newNodeElem(IX3Element aStruct)
		{
			return null;
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(146)]
		protected internal override IX3Element newNodeTab(IX3Element aStruct)
		{
		    return null;
		}
	}
}
