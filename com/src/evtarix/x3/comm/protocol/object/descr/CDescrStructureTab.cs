/*
 * Describes one repeated structure from an XML schema. init sets the element name from an
 * element's name and type attributes, preferring the type without its prefix. The constructors
 * record the map of schema documents and, where given, the parent and list of structures. The
 * complex-type map is either passed in ready or built by initComplexType, never both in one
 * constructor. pSonsName is only ever set through setSonsName.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;

namespace evtarix.x3.comm.protocol.@object.descr
{
	/// <summary>
	/// Schema description of a repeated structure (a table). Most inherited members return null or
	/// 0.
	/// </summary>
	[Implements(new string[]
	{
		"evtarix.x3.comm.protocol.object.descr.IDescrStructure"
	})]
	public class CDescrStructureTab : CX3ElementNodeDescr, IDescrStructure, IX3Element
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			130,
			130,
			141,
			104,
			109,
			100,
			106,
			101,
			153,
			202
		})]
		public override void init(org.w3c.dom.Element aElt)
		{
			// The name attribute is set first but is overwritten whenever a type attribute is
			// present.
			string name = aElt.getAttribute("name");
			setElementName(name);
			string type = aElt.getAttribute("type");
			// getAttribute gives an empty string for a missing attribute, so an absent type
			// keeps the name set above.
			if (type != null && type.Length > 0)
			{
				// 58 is the character ':', so a prefixed type such as "tns:Order" becomes "Order".
				int colonPos = java.lang.String.instancehelper_indexOf(type, 58);
				// When a type holds several colons, only the first one counts, so "a:b:c" becomes
				// "b:c". A type ending in a colon, such as "tns:", gives an empty name.
				if (colonPos != -1)
				{
					// The colon position is searched again here and gives the same index as
					// colonPos.
					setElementName(java.lang.String.instancehelper_substring(type, java.lang.String.instancehelper_indexOf(type, 58) + 1));
				}
				else
				{
					setElementName(type);
				}
			}
		}

		// No complex-type map is passed in, so initComplexType is the step that fills it for this
		// instance.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Signature("(Lcom/sage/x3/comm/protocol/object/IX3Element;Lorg/w3c/dom/Element;Ljava/util/Map<Ljava/lang/String;Lorg/w3c/dom/Document;>;Lcom/sage/x3/comm/protocol/object/CListOfStructure;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			135,
			66,
			108,
			104,
			103,
			106
		})]
		public CDescrStructureTab(IX3Element aFather, org.w3c.dom.Element aXMlFlow, java.util.Map aListDom, CListOfStructure aListOf) : base(aFather, aListOf)
		{
			setListDom(aListDom);
			// Here the complex types are built before the parent is set. CDescrStructure does
			// these two steps in the opposite order.
			initComplexType();
			setFather(aFather);
		}

		// The map is stored as given and initComplexType is not run, so whatever complex types it
		// holds are the only ones this instance has.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Signature("(Lcom/sage/x3/comm/protocol/object/IX3Element;Lorg/w3c/dom/Element;Ljava/util/Map<Ljava/lang/String;Lorg/w3c/dom/Document;>;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;Lcom/sage/x3/comm/protocol/object/CListOfStructure;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			130,
			108,
			104,
			104,
			107
		})]
		public CDescrStructureTab(IX3Element aFather, org.w3c.dom.Element aXMlFlow, java.util.Map aListDom, java.util.Map aListOfType, CListOfStructure aListOf) : base(aFather, aListOf)
		{
			setListDom(aListDom);
			setFather(aFather);
			setListcomplexType(aListOfType);
		}

		// No parent or list of structures is set, because the base no-argument constructor runs.
		// The complex types are built from aListDom alone.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Signature("(Lorg/w3c/dom/Element;Ljava/util/Map<Ljava/lang/String;Lorg/w3c/dom/Document;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			133,
			66,
			105,
			104,
			105
		})]
		public CDescrStructureTab(org.w3c.dom.Element aXMlFlow, java.util.Map aListDom)
		{
			setListDom(aListDom);
			initComplexType();
		}

		// Neither a parent is set nor initComplexType run, so the complex types come only from
		// aListOfType.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Signature("(Lorg/w3c/dom/Element;Ljava/util/Map<Ljava/lang/String;Lorg/w3c/dom/Document;>;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			126,
			130,
			105,
			104,
			106
		})]
		public CDescrStructureTab(org.w3c.dom.Element aXMlFlow, java.util.Map aListDom, java.util.Map aListOfType)
		{
			setListDom(aListDom);
			setListcomplexType(aListOfType);
		}

		[LineNumberTable(new byte[]
		{
			159,
			123,
			162,
			104
		})]
		public virtual void setSonsName(string pSonsName)
		{
			// The value is stored as given, null included, and getSonsName returns it unchanged.
			this.pSonsName = pSonsName;
		}

		[LineNumberTable((ushort)74)]
		public virtual string getSonsName()
		{
			return pSonsName;
		}

		[LineNumberTable((ushort)86)]
		protected internal override IX3Element newNodeElem(IX3Element @struct)
		{
			return null;
		}

		[LineNumberTable((ushort)93)]
		protected internal override IX3Element newNodeTab(IX3Element @struct)
		{
			return null;
		}

		[LineNumberTable((ushort)100)]
		protected internal override IX3Element newSheet(IX3Element @struct)
		{
			return null;
		}

		[LineNumberTable((ushort)107)]
		public override string getId()
		{
			return null;
		}

		[LineNumberTable((ushort)114)]
		public override int getX3Id()
		{
			return 0;
		}

		[LineNumberTable((ushort)121)]
		public override byte[] toBinary()
		{
			return null;
		}

		[LineNumberTable((ushort)128)]
		public override org.w3c.dom.Element toXml(com.lornetro.util.CXDomUtils dom)
		{
			return null;
		}

		[LineNumberTable((ushort)135)]
		public override int getIndex()
		{
			return 0;
		}

		[LineNumberTable((ushort)143)]
		public override void setIndex(int aIndex)
		{
		}

		// Callers asking this class for its schema document always get null.
		[LineNumberTable((ushort)149)]
		public override org.w3c.dom.Element getSchemaDocument()
		{
			return null;
		}

		// Stays null until setSonsName is called, since none of the constructors set it.
		private string pSonsName;
	}
}
