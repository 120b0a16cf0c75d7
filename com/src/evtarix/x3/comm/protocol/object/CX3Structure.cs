/*
 * Builds, links and serialises a tree of structures. getStructureFromXml turns each element child
 * of a DOM element into a structure held in a shared CListOfStructure. It then links every node
 * structure once all of them exist, picks the root, optionally loads descriptions, and stores a
 * rewritten copy of the source XML on the root. Serialisation works two ways. toXml renders one
 * structure and shows nested structures as xlink references, while TreeToXml walks the children to
 * a set depth and appends each structure's element side by side under one OBJECT element, which
 * toClob wraps into a result value. The constructors differ in whether they join the shared list,
 * set a father and parse an initial flow.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.x3.comm.util;

namespace evtarix.x3.comm.protocol.@object
{
	[Implements(new string[] {
		"evtarix.x3.comm.protocol.object.IX3Element"
	})]
	public abstract class CX3Structure : CX3ElementNodeStructure, IX3Element
	{
		// Destination for traces from toClob. The id-based and parameterless constructors default
		// it to the shared CTracerNull instance.
		private com.lornetro.tracecli.ITracer pTracer;

		// Cached XML text of the structure: written by setXmlFlow, or filled from DumpXml by
		// getXmlFlow while it is still null.
		private string aXmlFlow;

		// Exposed only through the getter and setter. Every constructor leaves it at 12, either
		// directly or by chaining to one that does.
		private int pMaxClobSize;

		// Parses aElt's children into a structure list and returns its root, with aFlow stored as
		// that root's XML flow. Throws CCommException 50 when no structure reports isRoot, while a
		// failed description traversal is only traced. aContext is read only when withDescr is
		// true and a root exists, and forced goes straight to the traverser.
		[Throws(new string[] {
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[] {
			159, 127, 97, 69, 104, 103, 113, 107,
			106, 239, 61, 233, 71, 127, 6, 106,
			141, 131, 100, 127, 6, 120, 106, 142,
			131, 103, 136, 159, 29, 191, 2, 3,
			99, 212, 101, 147, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CX3Structure getStructureFromXml(org.w3c.dom.Element aElt, CX3StructureXmlContext aContext, bool withDescr, bool forced, string aFlow)
		{
			org.w3c.dom.NodeList childNodes = aElt.getChildNodes();
			CListOfStructure listOfStructure = new CListOfStructure();
			int index = 0;
			while (true)
			{
				// A null child list, or one without element children, leaves the list empty, which
				// ends in the no-root exception below.
				if (childNodes != null && index < childNodes.getLength())
				{
					org.w3c.dom.Node node = childNodes.item(index);
					if (node is org.w3c.dom.Element)
					{
						// The new instance is not kept here, so the linking and root passes see
						// only what reaches the shared listOfStructure. Text and comment nodes are
						// skipped.
						new CX3StructureImpl((org.w3c.dom.Element)node, listOfStructure);
					}
					index++;
					continue;
				}
				break;
			}
			java.util.Iterator iterator = listOfStructure.getListStructure().iterator();
			// Linking runs as a separate pass after every child has been built, so each link step
			// sees the complete list rather than only the earlier siblings.
			while (true)
			{
				if (iterator.hasNext())
				{
					IX3Element element = (IX3Element)iterator.next();
					if (element is CX3ElementNodeStructure)
					{
						((CX3ElementNodeStructure)element).linkStructure();
					}
					continue;
				}
				break;
			}
			CX3Structure root = null;
			java.util.Iterator rootIterator = listOfStructure.getListStructure().iterator();
			// If several structures report isRoot, the last one in list order wins, because each
			// later match overwrites root.
			while (true)
			{
				if (!rootIterator.hasNext())
				{
					break;
				}
				IX3Element candidate = (IX3Element)rootIterator.next();
				if (candidate is CX3Structure && ((CX3Structure)candidate).isRoot())
				{
					root = (CX3Structure)candidate;
					((CX3Structure)candidate).setRoot(true);
				}
			}
			if (withDescr && root != null)
			{
				// The description name is the root's element name plus _STC. For example, a root
				// named ORDER gives ORDER_STC.
				CX3StructureTraverserDescr traverser = new CX3StructureTraverserDescr(listOfStructure, root.getElementName() + "_STC", aContext.getSolution(), aContext.getFolder(), aContext.getRetreiever(), forced);
				try
				{
					traverser.traverse();
				}
				catch (System.Exception x)
				{
					// Only exceptions that map to java.lang.Exception are absorbed and traced on
					// the root. Any other exception is rethrown unchanged.
					if (ByteCodeHelper.MapException<java.lang.Exception>(x, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
					root.getTracer().trace(root, "can't retrieve decription for structure");
				}
			}
			if (root == null)
			{
				string aConMessage = "No Root Element define in structure";
				throw new com.lornetro.x3.comm.util.CCommException(50, aConMessage);
			}
			// Only the root receives the source flow here.
			root.setXmlFlow(aFlow);
			return root;
		}

		// Rewrites aXmlFlow by parsing it and passing its document element through flushElement
		// into a string. If parsing or flushing throws a java.lang.Exception, the raw string is
		// stored instead, so the field holds either the rewritten form or the input exactly as
		// given.
		[LineNumberTable(new byte[] {
			159, 51, 130, 104, 135, 111, 127, 5,
			98, 162, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setXmlFlow(string aXmlFlow)
		{
			try
			{
				org.w3c.dom.Document document = com.lornetro.util.xml.CDomFacilities.getDocument(aXmlFlow);
				java.io.StringWriter writer = new java.io.StringWriter();
				flushElement(document.getDocumentElement(), writer, true);
				this.aXmlFlow = writer.ToString();
			}
			catch (System.Exception x)
			{
				if (ByteCodeHelper.MapException<java.lang.Exception>(x, ByteCodeHelper.MapFlags.None) == null)
				{
					throw;
				}
				this.aXmlFlow = aXmlFlow;
			}
		}

		// Attaches to an existing list and father through the base constructor. The tracer is
		// assigned only by the chaining constructor that takes one.
		[LineNumberTable(new byte[]
		{
			159, 109, 66, 235, 159, 163, 233, 160,
			94
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Structure(CX3ElementNodeStructure aFather, CListOfStructure aListOfStructure) : base(aListOfStructure, aFather)
		{
			pMaxClobSize = 12;
		}

		[LineNumberTable(new byte[]
		{
			159, 108, 66, 233, 159, 159, 233, 160,
			98, 108, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Structure()
		{
			pMaxClobSize = 12;
			pTracer = com.lornetro.tracecli.CTracerNull.getInstance();
			// Starts with an empty element list, which toXml and TreeToXml iterate.
			setListElement((java.util.List)new java.util.ArrayList());
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 130, 106, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Structure(string aId, com.lornetro.tracecli.ITracer aTracer)
		: this(aId)
		{
			pTracer = aTracer;
		}

		[LineNumberTable(new byte[]
		{
			159, 105, 162, 234, 159, 144, 233, 160,
			113, 108, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Structure(string aId)
		: base(aId)
		{
			pMaxClobSize = 12;
			pTracer = com.lornetro.tracecli.CTracerNull.getInstance();
			setListElement((java.util.List)new java.util.ArrayList());
		}
		// Builds a reference element, named by getElementNameId, that points at this structure's
		// X3 id through xlink attributes instead of copying its content. IND is written only for a
		// real index: an index of 3 gives IND="3", while -1 omits the attribute.
		[LineNumberTable(new byte[]
		{
			159, 87, 66, 110, 127, 22, 113, 106,
			151
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override org.w3c.dom.Element toXmlId(com.lornetro.util.CXDomUtils aDom)
		{
			org.w3c.dom.Element element = aDom.createElement(getElementNameId());
			element.setAttribute("xlink:href", "#xpointer(id('" + getX3Id() + "')");
			element.setAttribute("xlink:type", "simple");
			if (getIndex() != -1)
			{
				element.setAttribute("IND", global::java.lang.Integer.toString(getIndex()));
			}
			return element;
		}

		// Renders this structure as one element carrying ID and ROOT (1 for the root, 0
		// otherwise), or returns null when it has no element name. Nested structures appear only
		// as toXmlId references, other elements use their own toXml, and children that yield null
		// are left out, so the full nested content comes from TreeToXml.
		[Throws(new string[] {
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 83, 98, 108, 110, 119, 105, 152,
			214, 99, 127, 2, 105, 144, 169, 100,
			137, 99, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override org.w3c.dom.Element toXml(com.lornetro.util.CXDomUtils aDom)
		{
			if (getElementName() != null)
			{
				org.w3c.dom.Element element = aDom.createElement(getElementName());
				element.setAttribute("ID", global::java.lang.Integer.toString(getX3Id()));
				if (isRoot())
				{
					element.setAttribute("ROOT".ToUpper(), "1");
				}
				else
				{
					element.setAttribute("ROOT".ToUpper(), "0");
				}
				org.w3c.dom.Element child = null;
				java.util.Iterator iterator = getListElement().iterator();
				while (true)
				{
					if (iterator.hasNext())
					{
						IX3Element x3Element = (IX3Element)iterator.next();
						if (x3Element is CX3Structure)
						{
							child = ((CX3Structure)x3Element).toXmlId(aDom);
						}
						else
						{
							child = x3Element.toXml(aDom);
						}
						if (child != null)
						{
							element.appendChild(child);
						}
						continue;
					}
					break;
				}
				return element;
			}
			return null;
		}

		// Appends this structure's element to aObjectElement, or to a new OBJECT element when none
		// is given. It then recurses into node-structure children with one less depth, all sharing
		// that same OBJECT. Depth 0 returns null, so a depth of 2 leaves this element followed by
		// its direct child structures side by side, not nested. A toXml failure becomes
		// CCommException 56, and a null toXml result returns the OBJECT without additions.
		[Throws(new string[] {
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 72, 66, 100, 163, 99, 100, 133,
			205, 131, 223, 1, 227, 61, 98, 107,
			137, 100, 131, 169, 127, 6, 138, 179,
			99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override org.w3c.dom.Element TreeToXml(int profondeur, org.w3c.dom.Element aObjectElement, com.lornetro.util.CXDomUtils aDom)
		{
			if (profondeur == 0)
			{
				return null;
			}
			org.w3c.dom.Element objectElement = ((aObjectElement == null) ? aDom.createElement("OBJECT") : aObjectElement);
			org.w3c.dom.Element element = null;
			try
			{
				element = toXml(aDom);
			}
			catch (System.Exception x)
			{
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(x, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				throw new com.lornetro.x3.comm.util.CCommException(56, ex);
			}
			if (element == null)
			{
				return objectElement;
			}
			objectElement.appendChild(element);
			java.util.Iterator iterator = getListElement().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				IX3Element x3Element = (IX3Element)iterator.next();
				if (x3Element is CX3ElementNodeStructure)
				{
					org.w3c.dom.Element childResult = ((CX3ElementNodeStructure)x3Element).TreeToXml(profondeur - 1, objectElement, aDom);
					// A null child result (depth used up) keeps the current OBJECT. Otherwise the
					// returned element becomes the parent for the remaining siblings.
					if (childResult != null)
					{
						objectElement = childResult;
					}
				}
			}
			return objectElement;
		}

		[Throws(new string[] {
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 133, 66, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setDescrElement(IX3Element aStructDescr)
		{
			base.setDescrElement(aStructDescr);
		}

		[LineNumberTable(42)]
		public virtual int getMaxXmlClobSize()
		{
			return pMaxClobSize;
		}

		// No range check: any int, including zero or a negative value, is stored as given.
		[LineNumberTable(new byte[]
		{
			159, 131, 130, 104
		})]
		public virtual void setMaxXmlClobSize(int wMaxSize)
		{
			pMaxClobSize = wMaxSize;
		}

		// Returns a CX3StructureNull that carries only aName and an empty element list.
		[LineNumberTable(54)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CX3Structure getStructureNull(string aName)
		{
			return new CX3StructureNull(aName);
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 98, 107, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Structure(CX3ElementNodeStructure aFather, com.lornetro.tracecli.ITracer aTracer, CListOfStructure aListOfStructure)
		: this(aFather, aListOfStructure)
		{
			pTracer = aTracer;
		}

		[LineNumberTable(new byte[]
		{
			159, 115, 162, 105, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Structure(com.lornetro.tracecli.ITracer aTracer)
		: this()
		{
			pTracer = aTracer;
		}

		[LineNumberTable(new byte[]
		{
			159, 113, 98, 107, 104, 105, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Structure(CX3ElementNodeStructure aFather, string aId, com.lornetro.tracecli.ITracer aTracer, CListOfStructure aListOfStructure)
		: this(aId, aTracer)
		{
			setFather(aFather);
			setAllStructure(aListOfStructure);
			setAllStructure(aListOfStructure);
		}

		// Records aListOfStructure as the shared list, adds this structure to it through
		// addStructure, then sets the father.
		[LineNumberTable(new byte[]
		{
			159, 107, 130, 106, 104, 137, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Structure(CX3ElementNodeStructure aFather, string aId, CListOfStructure aListOfStructure)
		: this(aId)
		{
			setAllStructure(aListOfStructure);
			aListOfStructure.addStructure(this);
			setFather(aFather);
		}

		// Initial content comes from an already parsed DOM element. Unlike the string-flow
		// variant, this constructor does not add itself to aListOfStructure.
		[Throws(new string[] {
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 103, 98, 106, 105, 104, 108, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Structure(CX3ElementNodeStructure aFather, string aId, org.w3c.dom.Element aXmlFlow, CListOfStructure aListOfStructure)
		: this(aId)
		{
			setAllStructure(aListOfStructure);
			setFather(aFather);
			setListElement((java.util.List)new java.util.ArrayList());
			init(aXmlFlow);
		}

		// Casting the string to object selects the init overload that takes object.
		[Throws(new string[] {
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 101, 130, 106, 105, 138, 104, 108,
			138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Structure(CX3ElementNodeStructure aFather, string aId, string aXmlFlow, CListOfStructure aListOfStructure)
		: this(aId)
		{
			setAllStructure(aListOfStructure);
			aListOfStructure.addStructure(this);
			setFather(aFather);
			setListElement((java.util.List)new java.util.ArrayList());
			init((object)aXmlFlow);
		}

		[Throws(new string[] {
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 98, 98, 106, 104, 105, 140, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Structure(string aId, org.w3c.dom.Element aXmlFlow, CListOfStructure aListOf)
		: this(aId)
		{
			setAllStructure(aListOf);
			aListOf.addStructure(this);
			setListElement((java.util.List)new java.util.ArrayList());
			init(aXmlFlow);
		}

		[Throws(new string[] {
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 96, 130, 170, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Structure(string aId, org.w3c.dom.Element aXmlFlow)
		: this(aId)
		{
			init(aXmlFlow);
		}

		[Throws(new string[] {
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 94, 98, 170, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Structure(string aId, string aXmlFlow)
		: this(aId)
		{
			init((object)aXmlFlow);
		}

		[Throws(new string[] {
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 92, 98, 171, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Structure(string aId, string aXmlFlow, com.lornetro.tracecli.ITracer aTracer)
		: this(aId, aTracer)
		{
			init((object)aXmlFlow);
		}

		[LineNumberTable(210)]
		public override byte[] toBinary()
		{
			return null;
		}

		// Serialises the TreeToXml result at the given depth into a new CStructResu, stored under
		// value slot 125. Any java.lang.Exception along the way is traced on pTracer and yields
		// null, so callers must treat null as failure.
		[LineNumberTable(new byte[]
		{
			159, 61, 66, 135, 204, 231, 75, 104,
			138, 159, 0, 99, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.lornetro.x3.comm.protocol.CStructResu toClob(int profondeur, org.w3c.dom.Element aObjectElement)
		{
			try
			{
				com.lornetro.util.CXDomUtils dom = new com.lornetro.util.CXDomUtils();
				aObjectElement = TreeToXml(profondeur, aObjectElement, dom);
				com.lornetro.x3.comm.protocol.CStructResu result = new com.lornetro.x3.comm.protocol.CStructResu();
				string xml = com.lornetro.util.CXDomUtils.toXml(aObjectElement);
				result.setValue(125, xml);
				return result;
			}
			catch (System.Exception x)
			{
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(x, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				pTracer.trace(this, ex);
				return null;
			}
		}

		// Returns the cached flow and builds it from DumpXml on the first call. If DumpXml throws
		// a java.lang.Exception, the field stays null and null is returned, so the next call tries
		// again.
		[LineNumberTable(new byte[]
		{
			159, 54, 98, 137, 191, 5, 3, 194
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getXmlFlow()
		{
			if (aXmlFlow == null)
			{
				try
				{
					aXmlFlow = DumpXml();
				}
				catch (System.Exception x)
				{
					if (ByteCodeHelper.MapException<java.lang.Exception>(x, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
			}
			return aXmlFlow;
		}
	}
}
