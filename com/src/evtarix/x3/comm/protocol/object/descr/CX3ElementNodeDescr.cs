/*
 * Builds a tree of description nodes from XML Schema markup. init stores the owner document and
 * finds the first xs:element through initCurrent to name this node. Unless a node with the same
 * name and id is already registered in nodeLoadedList, it then walks the schema with initSons.
 * initSons turns each named, typed xs:element into a child: a table when maxOccurs exceeds 1, a
 * structure when a schema document for its type is found in pListDom (directly or through the
 * aliases that initComplexType stores in pListcomplexType), and otherwise a leaf.
 * getSchemaDocument merges the top-level definitions of every document in pListDom under a copy of
 * the current document's root.
 */
using System;

namespace evtarix.x3.comm.protocol.@object.descr
{
	[global::IKVM.Attributes.Signature("Lcom/sage/x3/comm/protocol/object/CX3ElementNode;")]
	public abstract class CX3ElementNodeDescr : CX3ElementNode
	{
		/// <summary>
		/// Schema documents that initSons looks up by a type name followed by "_STC";
		/// getSchemaDocument merges all of its values.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/String;Lorg/w3c/dom/Document;>;")]
		private global::java.util.Map pListDom;

		/// <summary>
		/// Maps "key:elementName" to an element's type attribute, which starts with "serp".
		/// initSons drops the value's first six characters, so "serp1:ABC" becomes "ABC" and is
		/// then looked up as "ABC_STC".
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		private global::java.util.Map pListcomplexType;

		/// <summary>
		/// Owner document of the flow last given to init; getSchemaDocument copies its root element
		/// and that root's attributes.
		/// </summary>
		private global::org.w3c.dom.Document pCurrentDom;

		/// <summary>
		/// Registry keyed "elementName_elementNameId". The child constructor shares it by reference
		/// with a father of this class, so a second node with the same key anywhere in that tree is
		/// not expanded again.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/String;Lcom/sage/x3/comm/protocol/object/descr/CX3ElementNodeDescr;>;")]
		private global::java.util.Map nodeLoadedList;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private bool hasDescr;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 90, 162, 173, 169, 127, 25, 159, 
			25, 170
		})]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual void init(global::org.w3c.dom.Element aXmlFlow)
		{
			// Recorded before any lookup so that getSchemaDocument can later clone this document's
			// root.
			this.pCurrentDom = aXmlFlow.getOwnerDocument();
			// Sets this node's element name as a side effect and returns the xs:element that
			// supplied it, or null when there is none.
			global::org.w3c.dom.Element element = this.initCurrent(aXmlFlow);
			// The key joins name and id with an underscore, so name "A" with id "B" gives "A_B".
			// The same key is rebuilt for the put below.
			if (this.nodeLoadedList.get(new global::java.lang.StringBuilder().append(base.getElementName()).append("_").append(base.getElementNameId()).toString()) == null)
			{
				// Registration comes before initSons so that descendants reached during the walk
				// already see this key and stop instead of reloading the same node.
				this.nodeLoadedList.put(new global::java.lang.StringBuilder().append(base.getElementName()).append("_").append(base.getElementNameId()).toString(), this);
				// When initCurrent found nothing, initSons receives null and adds no children.
				this.initSons(element);
			}
		}

		[global::IKVM.Attributes.LineNumberTable(104)]
		[global::IKVM.Attributes.Signature("()Ljava/util/Map<Ljava/lang/String;Lcom/sage/x3/comm/protocol/object/descr/CX3Elem" +
			"entNodeDescr;>;")]
		public virtual global::java.util.Map getNodeLoadedList()
		{
			return this.nodeLoadedList;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 124, 98, 115, 136, 99, 104, 114, 
			106, 110, 239, 61, 231, 70, 159, 2, 
			99, 104
		})]
		private global::org.w3c.dom.Element getComplexType(global::org.w3c.dom.Element aElt)
		{
			// Depth-first search that returns aElt itself when it is an xs:complexType
			// (case-insensitive), or else the first one found among its descendants. The loop
			// stops as soon as a result is set.
			try
			{
				if (global::java.lang.String.instancehelper_equalsIgnoreCase(aElt.getNodeName(), "xs:complexType"))
				{
					return aElt;
				}
				global::org.w3c.dom.Element result = null;
				global::org.w3c.dom.NodeList childNodes = aElt.getChildNodes();
				for (int i = 0; childNodes != null && i < childNodes.getLength() && result == null; i++)
				{
					global::org.w3c.dom.Node node = childNodes.item(i);
					if (node != null && node is global::org.w3c.dom.Element)
					{
						result = this.getComplexType((global::org.w3c.dom.Element)node);
					}
				}
				return result;
			}
			catch (global::System.Exception thrownException)
			{
				// Java exceptions are printed, and the method then returns null. Anything else is
				// rethrown.
				global::java.lang.Exception ex = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(thrownException, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping);
				if (ex == null)
				{
					throw;
				}
				global::java.lang.Throwable.instancehelper_printStackTrace(ex);
			}
			return null;
		}

		[global::IKVM.Attributes.Signature("(Ljava/util/List<Ljava/lang/String;>;Lorg/w3c/dom/Node;)Z")]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 97, 66, 108, 99, 114, 146, 111, 
			127, 12, 100, 131, 191, 5, 127, 12, 
			100, 131, 223, 3
		})]
		private bool hasSameSonNode(global::java.util.List ListOfString, global::org.w3c.dom.Node destNode)
		{
			// Remembers each top-level definition in ListOfString and returns true only when the
			// same key was already seen. Nodes that are not elements always return false and are
			// not recorded.
			if (destNode is global::org.w3c.dom.Element)
			{
				string name = ((global::org.w3c.dom.Element)destNode).getAttribute("name");
				string type = ((global::org.w3c.dom.Element)destNode).getAttribute("type");
				// An element with a non-empty type gets a "link_" key and one without gets a
				// "def_" key. A reference and a definition sharing one name therefore don't count
				// as duplicates. Two definitions named X both map to "def_X", so the first returns
				// false and the second returns true.
				if (type != null && global::java.lang.String.instancehelper_length(type) != 0)
				{
					if (ListOfString.contains(new global::java.lang.StringBuilder().append("link_").append(name).toString()))
					{
						return true;
					}
					ListOfString.add(new global::java.lang.StringBuilder().append("link_").append(name).toString());
				}
				else
				{
					if (ListOfString.contains(new global::java.lang.StringBuilder().append("def_").append(name).toString()))
					{
						return true;
					}
					ListOfString.add(new global::java.lang.StringBuilder().append("def_").append(name).toString());
				}
			}
			return false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 55, 98, 123, 104, 109, 145
		})]
		private bool isInvalideElement(global::org.w3c.dom.Node destNode)
		{
			// True only for an xs:complexType, matched case-sensitively, that carries a non-empty
			// type attribute. getSchemaDocument leaves such copies out of the merged schema.
			if (destNode is global::org.w3c.dom.Element && global::java.lang.String.instancehelper_equals(destNode.getNodeName(), "xs:complexType"))
			{
				global::org.w3c.dom.Element element = (global::org.w3c.dom.Element)destNode;
				string type = element.getAttribute("type");
				return type != null && global::java.lang.String.instancehelper_length(type) != 0;
			}
			return false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 77, 98, 99, 121, 104, 104, 163, 
			99, 124, 110, 105, 238, 61, 231, 71
		})]
		protected internal virtual global::org.w3c.dom.Element initCurrent(global::org.w3c.dom.Element aXmlFlow)
		{
			// Depth-first search in document order for the first xs:element (case-insensitive).
			// Its name becomes this node's element name and the element itself is returned.
			// Otherwise the result is null.
			global::org.w3c.dom.Element element = aXmlFlow;
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(element.getNodeName(), "xs:element") && element.getAttribute("name") != null)
			{
				this.initCurrentNode(element);
				return element;
			}
			global::org.w3c.dom.Element result = null;
			// The loop stops at the first subtree that yields a match, so later siblings are never
			// visited.
			for (int i = 0; aXmlFlow.getChildNodes() != null && i < aXmlFlow.getChildNodes().getLength() && result == null; i++)
			{
				global::org.w3c.dom.Node item = aXmlFlow.getChildNodes().item(i);
				if (item is global::org.w3c.dom.Element)
				{
					result = this.initCurrent((global::org.w3c.dom.Element)item);
				}
			}
			return result;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 69, 130, 103, 109, 141, 125, 114, 
			139, 109, 137, 133, 211, 110, 113, 108, 
			127, 15, 136, 127, 21, 123, 191, 15, 
			133, 112, 106, 105, 163, 238, 69, 131, 
			99, 126, 112, 106, 238, 61, 233, 72
		})]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.Exception"
		})]
		protected internal virtual void initSons(global::org.w3c.dom.Element aElt)
		{
			// Null input ends the walk without adding anything.
			if (aElt != null)
			{
				string name = aElt.getAttribute("name");
				string type = aElt.getAttribute("type");
				// Only an xs:element with both a non-empty name and a non-empty type becomes a
				// child. Every other element is only a container to search through.
				if (global::java.lang.String.instancehelper_equalsIgnoreCase(aElt.getNodeName(), "xs:element") && name != null && global::java.lang.String.instancehelper_length(name) != 0 && type != null && global::java.lang.String.instancehelper_length(type) != 0)
				{
					string aStrNumber = aElt.getAttribute("maxOccurs");
					// The maxOccurs text is parsed with 0 as the fallback. Only values above 1
					// lead to a table.
					int maxOccurs = global::com.lornetro.util.CXStringUtils.strToInt(aStrNumber, 0);
					if (maxOccurs > 1)
					{
						this.addX3Element(this.newTab(aElt));
					}
					else
					{
						string typeName = aElt.getAttribute("type");
						// indexOf gives -1 when there is no colon, so adding 1 keeps the whole
						// name. "serp0:ABC" becomes "ABC", and "ABC" stays as it is.
						int afterColon = global::java.lang.String.instancehelper_indexOf(typeName, ":") + 1;
						typeName = global::java.lang.String.instancehelper_substring(typeName, afterColon);
						// Tries the schema document registered for the bare type name first.
						global::org.w3c.dom.Document document = (global::org.w3c.dom.Document)this.getListDom().get(new global::java.lang.StringBuilder().append(typeName).append("_STC").toString());
						// Fallback through the alias that initComplexType stored under this node's
						// element name plus ":" plus the type name.
						if (document == null && this.getListcomplexType().get(new global::java.lang.StringBuilder().append(base.getElementName()).append(":").append(typeName).toString()) != null)
						{
							// Skips the six-character prefix of the alias value, such as "serp1:",
							// to get the name used in the "_STC" lookup.
							string aNumber = global::java.lang.String.instancehelper_substring((string)this.getListcomplexType().get(new global::java.lang.StringBuilder().append(base.getElementName()).append(":").append(typeName).toString()), 6);
							document = (global::org.w3c.dom.Document)this.getListDom().get(new global::java.lang.StringBuilder().append(aNumber).append("_STC").toString());
						}
						if (document != null)
						{
							// The structure is built from the root of the found document. The
							// referencing element's name then becomes its id before the child is
							// added.
							global::evtarix.x3.comm.protocol.@object.IX3Element ix3Element = this.newNode(document.getDocumentElement());
							this.initNewNode(aElt, ix3Element);
							this.addX3Element(ix3Element);
						}
						else
						{
							// A typed element with no schema document becomes a leaf carrying its
							// type and any restriction.
							this.addX3Element(this.newSheet(aElt));
						}
					}
				}
				else
				{
					// Recurses into child elements, so typed xs:element entries nested under
					// wrappers such as xs:complexType or xs:sequence are still reached.
					// Non-element children are skipped.
					for (int i = 0; aElt.getChildNodes() != null && i < aElt.getChildNodes().getLength(); i++)
					{
						global::org.w3c.dom.Node item = aElt.getChildNodes().item(i);
						if (item is global::org.w3c.dom.Element)
						{
							this.initSons((global::org.w3c.dom.Element)item);
						}
					}
				}
			}
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 128, 66, 105, 140, 111, 143
		})]
		protected internal virtual void addComplexType(string aNameType, string aNameSerp)
		{
			// Creates the map on demand. The first value stored for a key is kept, and later calls
			// with the same key are ignored.
			if (this.pListcomplexType == null)
			{
				this.pListcomplexType = new global::java.util.HashMap();
			}
			if (this.pListcomplexType.get(aNameType) == null)
			{
				this.pListcomplexType.put(aNameType, aNameSerp);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 72, 130, 109, 138
		})]
		protected internal virtual void initCurrentNode(global::org.w3c.dom.Element aElt)
		{
			// The name attribute becomes this node's element name. That name is the first half of
			// the nodeLoadedList key and the prefix of the pListcomplexType lookups in initSons.
			string attribute = aElt.getAttribute("name");
			this.setElementName(attribute);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 45, 130, 123, 104, 136
		})]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.Exception"
		})]
		protected internal virtual global::evtarix.x3.comm.protocol.@object.IX3Element newTab(global::org.w3c.dom.Element aElement)
		{
			// The table gets this node as its father, plus this node's DOM map, alias map and
			// structure list, and is initialised from the same element after construction.
			global::evtarix.x3.comm.protocol.@object.descr.CDescrStructureTab cDescrStructureTab = new global::evtarix.x3.comm.protocol.@object.descr.CDescrStructureTab(this, aElement, this.getListDom(), this.getListcomplexType(), base.getAllStructure());
			string elementName = cDescrStructureTab.getElementName();
			cDescrStructureTab.init(aElement);
			return cDescrStructureTab;
		}

		[global::IKVM.Attributes.Signature("()Ljava/util/Map<Ljava/lang/String;Lorg/w3c/dom/Document;>;")]
		[global::IKVM.Attributes.LineNumberTable(100)]
		public virtual global::java.util.Map getListDom()
		{
			return this.pListDom;
		}

		[global::IKVM.Attributes.LineNumberTable(96)]
		[global::IKVM.Attributes.Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		public virtual global::java.util.Map getListcomplexType()
		{
			return this.pListcomplexType;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 53, 130, 123, 137
		})]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.Exception"
		})]
		protected internal virtual global::evtarix.x3.comm.protocol.@object.IX3Element newNode(global::org.w3c.dom.Element aElement)
		{
			// Initialisation is routed through callInit, so a subclass can replace that step
			// without rewriting newNode.
			global::evtarix.x3.comm.protocol.@object.descr.CDescrStructure cDescrStructure = new global::evtarix.x3.comm.protocol.@object.descr.CDescrStructure(this, aElement, this.getListDom(), this.getListcomplexType(), base.getAllStructure());
			this.callInit(cDescrStructure, aElement);
			return cDescrStructure;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 70, 66, 109, 106
		})]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.Exception"
		})]
		protected internal virtual void initNewNode(global::org.w3c.dom.Element aElt, global::evtarix.x3.comm.protocol.@object.IX3Element aNode)
		{
			// The id comes from the referencing element. Two references to one structure type
			// therefore get different ids and different nodeLoadedList keys.
			string attribute = aElt.getAttribute("name");
			aNode.setElementNameId(attribute);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 51, 130, 99, 116, 110, 127, 2, 
			109, 127, 1, 105, 191, 3, 135, 237, 
			53, 234, 79, 187
		})]
		protected internal virtual global::evtarix.x3.comm.protocol.@object.IX3Element newSheet(global::org.w3c.dom.Element aElement)
		{
			global::evtarix.x3.comm.protocol.@object.descr.CDescrRestriction cDescrRestriction = null;
			// Each xs:restriction child chooses a restriction kind from its own base
			// attribute. "string" gives a string restriction, and anything without "boolean" gives
			// an integer one.
			for (int i = 0; i < aElement.getChildNodes().getLength(); i++)
			{
				global::org.w3c.dom.Node node = aElement.getChildNodes().item(i);
				if (node is global::org.w3c.dom.Element && global::java.lang.String.instancehelper_equalsIgnoreCase(node.getNodeName(), "xs:restriction"))
				{
					string attribute = ((global::org.w3c.dom.Element)node).getAttribute("base");
					if (global::java.lang.String.instancehelper_contains(attribute, "string"))
					{
						cDescrRestriction = new global::evtarix.x3.comm.protocol.@object.descr.CDescrRestrictionString();
					}
					else if (!global::java.lang.String.instancehelper_contains(attribute, "boolean"))
					{
						cDescrRestriction = new global::evtarix.x3.comm.protocol.@object.descr.CDescrRestrictionInteger();
					}
					cDescrRestriction.setRestriction((global::org.w3c.dom.Element)node);
				}
			}
			// The leaf takes the element's type attribute and the restriction made for the last
			// xs:restriction child seen. That restriction is null when the element has no such
			// child.
			return new global::evtarix.x3.comm.protocol.@object.descr.CX3DescrElem(this, base.getAllStructure(), aElement.getAttribute("type"), cDescrRestriction);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 126, 130, 106
		})]
		protected internal virtual void callInit(global::evtarix.x3.comm.protocol.@object.descr.CDescrStructure wStruct, global::org.w3c.dom.Element aElement)
		{
			// Overridable hook used by newNode to run init on a newly built structure.
			wStruct.init(aElement);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 133, 130, 233, 60, 232, 69, 108, 
			108, 108
		})]
		public CX3ElementNodeDescr()
		{
			// A root node starts its own empty registry and empty maps.
			this.hasDescr = false;
			this.nodeLoadedList = new global::java.util.Hashtable();
			this.pListDom = new global::java.util.HashMap();
			this.pListcomplexType = new global::java.util.HashMap();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 131, 162, 235, 51, 232, 78, 105, 
			146, 108, 108
		})]
		public CX3ElementNodeDescr(global::evtarix.x3.comm.protocol.@object.IX3Element aFather, global::evtarix.x3.comm.protocol.@object.CListOfStructure aListOf) : base(aFather, aListOf)
		{
			// A child of another CX3ElementNodeDescr shares the father's registry object, so a key
			// loaded anywhere in the tree is seen by every node.
			this.hasDescr = false;
			if (aFather is global::evtarix.x3.comm.protocol.@object.descr.CX3ElementNodeDescr)
			{
				this.nodeLoadedList = ((global::evtarix.x3.comm.protocol.@object.descr.CX3ElementNodeDescr)aFather).getNodeLoadedList();
			}
			// The DOM and alias maps start empty here, whatever the father holds.
			this.pListDom = new global::java.util.HashMap();
			this.pListcomplexType = new global::java.util.HashMap();
		}

		[global::IKVM.Attributes.LineNumberTable(92)]
		public virtual global::org.w3c.dom.Document getCurrentDom()
		{
			return this.pCurrentDom;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 113, 98, 103, 104, 173, 103, 107, 
			141, 106, 104, 114, 108, 127, 44, 240, 
			61, 236, 70, 127, 2, 106, 131, 127, 
			14, 143, 127, 17, 113, 118, 171, 106, 
			104, 134, 104, 140, 106, 234, 69, 255, 
			21, 59, 233, 74, 127, 0, 131
		})]
		public virtual global::org.w3c.dom.Element getSchemaDocument()
		{
			try
			{
				// The merged schema is built inside a new empty document.
				global::com.lornetro.util.CXDomUtils cXDomUtils = new global::com.lornetro.util.CXDomUtils();
				global::org.w3c.dom.Document dom = cXDomUtils.getDom();
				global::org.w3c.dom.Element documentElement = this.pCurrentDom.getDocumentElement();
				global::java.util.ArrayList sonKeys = new global::java.util.ArrayList();
				// Shallow copy of the current document's root: its attributes are kept and its
				// children are left out.
				global::org.w3c.dom.Element element = global::com.lornetro.util.CXDomUtils.cloneElement(dom, documentElement, false);
				element.removeAttribute("xmlns");
				global::org.w3c.dom.NamedNodeMap attributes = element.getAttributes();
				global::java.util.ArrayList serpNsAttrs = new global::java.util.ArrayList();
				// Collects the xmlns:serp declarations whose value lacks "technical" and removes
				// them in a second pass, so removals don't shift the indexes of the attribute map
				// being read.
				for (int i = 0; i < attributes.getLength(); i++)
				{
					global::org.w3c.dom.Node node = attributes.item(i);
					if (global::java.lang.String.instancehelper_contains(node.getNodeName(), "xmlns:serp") && !global::java.lang.String.instancehelper_contains(node.getTextContent(), "technical"))
					{
						serpNsAttrs.add(node.getNodeName());
					}
				}
				global::java.util.Iterator iterator = serpNsAttrs.iterator();
				while (iterator.hasNext())
				{
					string qualifiedName = (string)iterator.next();
					element.removeAttribute(qualifiedName);
				}
				// Copies the top-level children of each document's root, except xs:import and
				// xs:schema. A copy is skipped when its name was already seen in its link or def
				// form, or when it is a typed complexType.
				global::java.util.Iterator domIterator = this.pListDom.values().iterator();
				while (domIterator.hasNext())
				{
					global::org.w3c.dom.Document document = (global::org.w3c.dom.Document)domIterator.next();
					// The do-while reads the first child before testing, so each document root is
					// expected to have at least one child node.
					global::org.w3c.dom.Node topNode = document.getDocumentElement().getFirstChild();
					do
					{
						if (topNode is global::org.w3c.dom.Element && !global::java.lang.String.instancehelper_equals(topNode.getNodeName(), "xs:import") && !global::java.lang.String.instancehelper_equals(topNode.getNodeName(), "xs:schema"))
						{
							global::org.w3c.dom.Element copy = global::com.lornetro.util.CXDomUtils.cloneElement(dom, (global::org.w3c.dom.Element)topNode, true);
							if (!this.hasSameSonNode(sonKeys, copy) && !this.isInvalideElement(copy))
							{
								element.appendChild(copy);
							}
						}
						topNode = topNode.getNextSibling();
					}
					while (topNode != null);
				}
				// The merged element is serialised so that the prefix stripping below can work on
				// the text.
				global::java.io.StringWriter stringWriter = new global::java.io.StringWriter();
				this.flushElement(element, stringWriter, true);
				string xml = stringWriter.toString();
				// Removes the prefixes serp0: to serp9: from type attributes, so type="serp3:ABC"
				// becomes type="ABC". Prefixes numbered 10 or higher are left unchanged.
				for (int j = 0; j < 10; j++)
				{
					xml = global::java.lang.String.instancehelper_replaceAll(xml, new global::java.lang.StringBuilder().append("type=\"serp").append(j).append(":").toString(), "type=\"");
				}
				// The edited text is parsed again and its root element is returned.
				return new global::com.lornetro.util.CXDomUtils(xml).getRootElmt();
			}
			catch (global::System.Exception thrownException)
			{
				// Java exceptions make the method return null, and other exceptions are rethrown.
				global::java.lang.Exception ex = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(thrownException, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping);
				if (ex == null)
				{
					throw;
				}
				return null;
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 86, 130, 108, 108, 127, 10, 109, 
			136, 106, 101, 132, 110, 104, 111, 108, 
			106, 250, 61, 233, 71, 104, 114, 126, 
			120, 127, 8, 255, 51, 61, 44, 236, 
			73, 134
		})]
		protected internal virtual void initComplexType()
		{
			// Rebuilds the alias map from scratch and drops any earlier entries. A null pListDom
			// leaves the map empty.
			this.pListcomplexType = new global::java.util.HashMap();
			if (this.pListDom == null)
			{
				return;
			}
			global::java.util.Iterator iterator = this.pListDom.entrySet().iterator();
			while (iterator.hasNext())
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
				global::org.w3c.dom.Document ownerDocument = (global::org.w3c.dom.Document)entry.getValue();
				global::org.w3c.dom.Element documentElement = ownerDocument.getDocumentElement();
				// When a document holds an xs:complexType, only that first one is scanned.
				// Otherwise the whole root is scanned.
				global::org.w3c.dom.Element complexType = this.getComplexType(documentElement);
				if (complexType != null)
				{
					documentElement = complexType;
				}
				// getElementsByTagName also returns nested matches. An element inside nested
				// sequences can therefore be listed more than once, and addComplexType keeps only
				// the first value.
				global::org.w3c.dom.NodeList elementsByTagName = documentElement.getElementsByTagName("xs:sequence");
				global::java.util.ArrayList elementLists = new global::java.util.ArrayList();
				for (int i = 0; i < elementsByTagName.getLength(); i++)
				{
					global::org.w3c.dom.Node node = elementsByTagName.item(i);
					if (node is global::org.w3c.dom.Element)
					{
						elementLists.add(((global::org.w3c.dom.Element)node).getElementsByTagName("xs:element"));
					}
				}
				for (int j = 0; j < elementLists.size(); j++)
				{
					for (int k = 0; k < ((global::org.w3c.dom.NodeList)elementLists.get(j)).getLength(); k++)
					{
						global::org.w3c.dom.Node elementNode = ((global::org.w3c.dom.NodeList)elementLists.get(j)).item(k);
						// Only elements whose type starts with "serp" are recorded, keyed by the
						// DOM map key plus ":" plus the element name.
						if (elementNode is global::org.w3c.dom.Element && global::java.lang.String.instancehelper_startsWith(((global::org.w3c.dom.Element)elementNode).getAttribute("type"), "serp"))
						{
							this.addComplexType(new global::java.lang.StringBuilder().append((string)entry.getKey()).append(":").append(((global::org.w3c.dom.Element)elementNode).getAttribute("name")).toString(), ((global::org.w3c.dom.Element)elementNode).getAttribute("type"));
						}
					}
				}
			}
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 43, 162, 104
		})]
		public virtual void setCurrentDom(global::org.w3c.dom.Document pCurrentDom)
		{
			// Replaces the document that getSchemaDocument copies its root from.
			this.pCurrentDom = pCurrentDom;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 41, 66, 104
		})]
		[global::IKVM.Attributes.Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
		public virtual void setListcomplexType(global::java.util.Map aListcomplexType)
		{
			// Replaces the alias map that initSons and the child constructors in newTab and
			// newNode read.
			this.pListcomplexType = aListcomplexType;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 40, 66, 104
		})]
		[global::IKVM.Attributes.Signature("(Ljava/util/Map<Ljava/lang/String;Lorg/w3c/dom/Document;>;)V")]
		public virtual void setListDom(global::java.util.Map pListDom)
		{
			// Replaces the schema documents used for lookups, for merging and by initComplexType.
			this.pListDom = pListDom;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 39, 130, 104
		})]
		[global::IKVM.Attributes.Signature("(Ljava/util/Map<Ljava/lang/String;Lcom/sage/x3/comm/protocol/object/descr/CX3Elem" +
			"entNodeDescr;>;)V")]
		public virtual void setNodeLoadedList(global::java.util.Map nodeLoadedList)
		{
			// Replaces the registry object. Nodes built afterwards through the child constructor
			// share the new map.
			this.nodeLoadedList = nodeLoadedList;
		}
	}
}
