/*
 * Implements a DOM element for a small XML tree. Attributes live in a nested collection that is
 * keyed by name and keeps insertion order, and getAttributes exposes it as the DOM NamedNodeMap;
 * child nodes are handled by the base class. An attribute node passed to appendChild is stored as
 * an attribute, not as a child. Traversal visits the element, then its attributes, then its
 * children, then its siblings, and stops as soon as a step reports it is done;
 * getElementsByTagName is built on that traversal. The namespace methods, the Attr-taking methods
 * and the setIdAttribute methods throw a not-supported exception.
 */
using System;
using com.lornetro.util;
using com.lornetro.tracecli;
using IKVM.Attributes;

using org.w3c.dom;

using System.Runtime.CompilerServices;

#pragma warning disable CS0108 // Hides inherited member; missing new keyword
#pragma warning disable CS0162 // Unreachable code detected
#pragma warning disable CS0219 // Variable assigned but never used
#pragma warning disable CS0436 // Type conflicts with imported type
#pragma warning disable CS1717 // Assignment made to same variable

namespace com.lornetro.util.xml
{
	public class CLDomElement : CLDomNodeChildable, org.w3c.dom.Element, org.w3c.dom.Node
	{

		internal const string LIB_CDATA = "CData";

		internal const string LIB_METHOD_SETCDATA = "setCData";

		/// <summary>
		/// Created in the constructor and never replaced, so every attribute method can use it
		/// without a null check.
		/// </summary>
		private CLDomElement.CLDomAttributes pAttributes;

		public virtual void setAttribute(string aName, int aValue)
		{
			setAttribute(aName, java.lang.String.@valueOf(aValue));
		}

		public virtual void setAttribute(string aName, string aValue)
		{
			// The attribute is built against the owner document, and putAttribute then makes this
			// element its parent. A name that already exists keeps its position and gets the new
			// value.
			CLDomAttribut aLDomAttribut = new CLDomAttribut(getOwnerDocument(), aName, aValue);
			putAttribute(aLDomAttribut);
		}

		public override CLDomNode appendChild(CLDomNode aNode)
		{
			// Attribute nodes go to the attribute store instead of the child list, so they are
			// reachable through getAttribute and getAttributes and are never returned as children.
			// The argument is returned in both cases.
			if (aNode.isNodeAttribut())
			{
				putAttribute((CLDomAttribut)aNode);
			}
			else
			{
				base.appendChild(aNode);
			}
			return aNode;
		}

		public virtual void setCData(string aText)
		{
			CLDomElement cLDomElement = this;
			// Each call appends one more CData child; earlier CData children are not replaced.
			cLDomElement.appendChild(new CLDomCData(this.getOwnerDocument(), aText));
			// Tracing happens only when the tracer passes level 10. The trace buffer is taken with
			// popTraceBuffer and returned with pushTraceBuffer once the entry is written, so the
			// pair must stay together.
			if (this.pTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(CLDomElement.LIB_METHOD_SETCDATA);
				cTraceBuffer.appendDescr(CLDomElement.LIB_CDATA, new string[] { this.getAlwaysTextValue() });
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		public virtual string getAttribute(string aAttribName)
		{
			string value;
			// A null name does not throw. It returns a formatted message string in place of a
			// value, so callers cannot tell it from a real value by its type.
			if (aAttribName == null)
			{
				string[] strArrays = new string[] { "null", null, null };
				strArrays[1] = this.getNodeName();
				strArrays[2] = "The attribut name is null.";
				return CStringFacilities.sprintf("Can't read string attribut [%s] in node [%s], because [%s]. xmlNode=[%s]", strArrays);
			}
			try
			{
				CLDomAttribut attributeNode = this.getAttributeNode(aAttribName);
				// A missing attribute gives the empty string, not null.
				value = (attributeNode == null ? "" : attributeNode.getValue());
			}
			catch (System.Exception ex)
			{
				// Exceptions that map to java.lang.Exception are turned into a message string;
				// anything that does not map is rethrown unchanged.
				java.lang.Exception mappedEx = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				return CStringFacilities.sprintf("Can't read string attribut [%s] in node [%s], because [%s]. xmlNode=[%s]", new string[] { aAttribName, this.getNodeName(), "The attribut %s does'nt exist in tthe node." });
			}
			return value;
		}

		public virtual string getAttributeId()
		{
			return this.getAttribute("id");
		}

		public CLDomElement(CLDomDocument aLDomDocument, string aName) : base(aLDomDocument, org.w3c.dom.Node.ELEMENT_NODE, aName)
		{
			// The attribute store is created before the trace below runs.
			this.pAttributes = new CLDomElement.CLDomAttributes(this);
			if (this.pTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				this.addDescrInTB(cTraceBuffer);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		private CLDomAttribut putAttribute(CLDomAttribut aLDomAttribut)
		{
			// The parent is set before the attribute is stored, so the attribute already points
			// back to this element once it is in the map.
			aLDomAttribut.setParentNode(this);
			return this.pAttributes.put(aLDomAttribut);
		}

		public virtual CLDomAttribut getAttributeNode(string aAttribName)
		{
			CLDomAttribut cLDomAttribut;
			try
			{
				cLDomAttribut = this.pAttributes.get(aAttribName);
			}
			catch (System.Exception ex)
			{
				// Lookup errors that map to java.lang.Exception give null, the same result as a
				// missing name.
				java.lang.Exception mappedEx = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				return null;
			}
			return cLDomAttribut;
		}

		[Throws(new string[] { "com.lornetro.util.CException" })]
		public override bool traverseNode(CTraverser aTraverser, int aLevel)
		{
			// Each step can end the walk by returning true. The order is: the jy callback on this
			// element, the attributes, the ka callback, the children, the jz callback, and finally
			// the siblings. After each callback, an exception recorded on the traverser is
			// rethrown before going on.
			bool done = aTraverser.doWhenTraverse(this, aLevel, ITraverser.When.jy);
			if (aTraverser.hasException())
			{
				aTraverser.throwException();
			}
			if (!done)
			{
				done = this.traverseAttributes(aTraverser, aLevel);
				if (!done)
				{
					done = aTraverser.doWhenTraverse(this, aLevel, ITraverser.When.ka);
					if (aTraverser.hasException())
					{
						aTraverser.throwException();
					}
					if (!done)
					{
						done = this.traverseChildNodes(aTraverser, aLevel);
						if (!done)
						{
							done = aTraverser.doWhenTraverse(this, aLevel, ITraverser.When.jz);
							if (aTraverser.hasException())
							{
								aTraverser.throwException();
							}
							// Siblings are visited only below the starting level, so a walk
							// started at level 0 stays inside this element's own subtree.
							if (!done && aLevel > 0)
							{
								done = this.traverseSiblingNodes(aTraverser, aLevel);
							}
						}
					}
				}
			}
			return done;
		}

		public virtual string getTagName()
		{
			return this.getNodeName();
		}

		public override bool hasAttributes()
		{
			return this.pAttributes.size() > 0;
		}

		[Throws(new string[] { "com.lornetro.util.CException" })]
		private bool traverseAttributes(CTraverser aTraverser, int aLevel)
		{
			bool done = false;
			if (this.hasAttributes())
			{
				// Attributes are visited in list order, which is the order they were first added.
				// The loop stops at the first attribute whose traversal returns true.
				java.util.Iterator mPAttributes = this.pAttributes.iterator();
				while (mPAttributes.hasNext() && !done)
				{
					CLDomAttribut cLDomAttribut = (CLDomAttribut)mPAttributes.next();
					done = cLDomAttribut.traverseNode(aTraverser, aLevel);
				}
			}
			return done;
		}

		public virtual CLDomNodeList getElementsByTagName(string aTagName)
		{
			CLDomNodeList nodeList;
			try
			{
				// The finder collects matches into the fresh list it is given. Level 0 keeps the
				// search to this element and its descendants and leaves out its siblings.
				CLDomElementFinder cLDomElementFinder = new CLDomElementFinder(this.pTracer, aTagName, new CLDomNodeList(this.pTracer));
				this.traverseNode(cLDomElementFinder, 0);
				nodeList = cLDomElementFinder.getNodeList();
			}
			catch (CException cException)
			{
				this.pTracer.trace(this, "getElementsByTagName", cException);
				return new CLDomNodeList(this.pTracer);
			}
			return nodeList;
		}

		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		public virtual Attr getAttributeNodeNS(string namespaceURI, string localName)
		{
			// The namespace forms are not supported here and always throw, through
			// buildNotSupportedException.
			throw buildNotSupportedException(this);
		}

		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		public virtual string getAttributeNS(string namespaceURI, string localName)
		{
			throw buildNotSupportedException(this);
		}

		public override NamedNodeMap getAttributes()
		{
			// The live attribute store is returned, not a copy, so changes made through the map
			// show up on the element and the other way round.
			return this.pAttributes;
		}

		public virtual int getAttributValueInt(string aAttribName)
		{
			int value;
			try
			{
				// Parsing uses getAttribute, so a missing attribute parses the empty string and
				// fails. Any parse failure returns -1: "12" gives 12, while "abc" or an absent
				// attribute gives -1, the same as a stored "-1".
				value = java.lang.Integer.parseInt(this.getAttribute(aAttribName));
			}
			catch (System.Exception ex)
			{
				java.lang.Exception mappedEx = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				return -1;
			}
			return value;
		}

		public virtual long getAttributValueLong(string aAttribName)
		{
			long value;
			try
			{
				// Works the same way as the int form with a long result: "9000000000" gives
				// 9000000000L, and a missing or non-numeric value gives -1L.
				value = java.lang.Long.parseLong(this.getAttribute(aAttribName));
			}
			catch (System.Exception ex)
			{
				java.lang.Exception mappedEx = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				return -1L;
			}
			return value;
		}

		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		public virtual NodeList getElementsByTagNameNS(string namespaceURI, string localName)
		{
			throw buildNotSupportedException(this);
		}

		public virtual TypeInfo getSchemaTypeInfo()
		{
			return null;
		}

		public virtual bool hasAttribute(string aAttribName)
		{
			bool found;
			// A null name gives false without a lookup. hasAttributeNode below behaves the same
			// way.
			if (aAttribName == null)
			{
				return false;
			}
			try
			{
				found = this.getAttributeNode(aAttribName) != null;
			}
			catch (System.Exception ex)
			{
				java.lang.Exception mappedEx = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				return false;
			}
			return found;
		}

		public virtual bool hasAttributeNode(string aAttribName)
		{
			bool found;
			if (aAttribName == null)
			{
				return false;
			}
			try
			{
				found = this.getAttributeNode(aAttribName) != null;
			}
			catch (System.Exception ex)
			{
				java.lang.Exception mappedEx = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				return false;
			}
			return found;
		}

		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		public virtual bool hasAttributeNS(string namespaceURI, string localName)
		{
			throw buildNotSupportedException(this);
		}

		public virtual bool isDocumentElement()
		{
			return this.isFirstDocumentNode();
		}

		public virtual void removeAttribute(string aAttributeName)
		{
			// Removing a name that is not present does nothing; removeNamedItem on the map throws
			// in that case instead.
			this.pAttributes.remove(aAttributeName);
		}

		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		public virtual Attr removeAttributeNode(Attr oldAttr)
		{
			throw buildNotSupportedException(this);
		}

		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		public virtual void removeAttributeNS(string namespaceURI, string localName)
		{
			throw buildNotSupportedException(this);
		}

		[Throws(new string[] { "com.lornetro.util.CException" })]
		protected internal override void serializeEnd(java.io.Writer aWriter, CLDomOutputFormat aOutputFormat)
		{
			try
			{
				// An end tag is written only when there are children, because an element without
				// children was already closed in serializeIntermediate.
				if (this.hasChildNodes())
				{
					string stringBuilder = this.getTagName();
					// The capacity is only a starting size; the builder grows if the text is
					// longer.
					java.lang.StringBuilder mStringBuilder = new java.lang.StringBuilder(stringBuilder.Length + 3);
					mStringBuilder.append(TAG_END_START).append(stringBuilder).append('>');
					aWriter.write(mStringBuilder.toString());
					if (aOutputFormat.getWithCr())
					{
						// Writer.write(int) writes one character; 10 is the line feed, added only
						// when the output format asks for line breaks.
						aWriter.write(10);
					}
				}
			}
			catch (System.Exception ex)
			{
				System.Exception mappedEx = IKVM.Runtime.ByteCodeHelper.MapException<System.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				// Any write failure is wrapped as CDomException 106.
				throw new CDomException(106, mappedEx);
			}
		}

		[Throws(new string[] { "com.lornetro.util.CException" })]
		protected internal override void serializeIntermediate(java.io.Writer aWriter, CLDomOutputFormat aOutputFormat)
		{
			try
			{
				// With children, 62 ('>') closes the start tag so the children can follow. Without
				// children, TAG_START_ENDEND ends the element in place and no end tag is written
				// later.
				if (this.hasChildNodes())
				{
					aWriter.write(62);
				}
				else
				{
					aWriter.write(TAG_START_ENDEND);
					if (aOutputFormat.getWithCr())
					{
						aWriter.write(10);
					}
				}
			}
			catch (System.Exception ex)
			{
				System.Exception mappedEx = IKVM.Runtime.ByteCodeHelper.MapException<System.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				throw new CDomException(106, mappedEx);
			}
		}

		[Throws(new string[] { "com.lornetro.util.CException" })]
		protected internal override void serializeStart(java.io.Writer aWriter, CLDomOutputFormat aOutputFormat)
		{
			try
			{
				// Writes 60 ('<') and the tag name. Attributes and the closing of the start tag
				// come from later steps.
				aWriter.write(60);
				aWriter.write(this.getTagName());
			}
			catch (System.Exception ex)
			{
				System.Exception mappedEx = IKVM.Runtime.ByteCodeHelper.MapException<System.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				throw new CDomException(106, mappedEx);
			}
		}

		public virtual void setAttribute(string aName, bool aValue)
		{
			this.setAttribute(aName, java.lang.String.@valueOf(aValue));
		}

		public virtual void setAttribute(string aName, long aValue)
		{
			this.setAttribute(aName, java.lang.String.@valueOf(aValue));
		}

		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		public virtual Attr setAttributeNode(Attr newAttr)
		{
			throw buildNotSupportedException(this);
		}

		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		public virtual Attr setAttributeNodeNS(Attr newAttr)
		{
			throw buildNotSupportedException(this);
		}

		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		public virtual void setAttributeNS(string namespaceURI, string qualifiedName, string value)
		{
			throw buildNotSupportedException(this);
		}

		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		public virtual void setIdAttribute(string name, bool isId)
		{
			throw buildNotSupportedException(this);
		}

		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		public virtual void setIdAttributeNode(Attr idAttr, bool isId)
		{
			throw buildNotSupportedException(this);
		}

		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		public virtual void setIdAttributeNS(string namespaceURI, string localName, bool isId)
		{
			throw buildNotSupportedException(this);
		}

		/// <summary>
		/// These explicit interface members forward to the public methods, which return this
		/// toolkit's own node types.
		/// </summary>
		Attr org.w3c.dom.Element.getAttributeNode(string str)
		{
			return this.getAttributeNode(str);
		}

		NodeList org.w3c.dom.Element.getElementsByTagName(string str)
		{
			return this.getElementsByTagName(str);
		}

		NodeList org.w3c.dom.Node.getChildNodes()
		{
			return this.getChildNodes();
		}

		org.w3c.dom.Node org.w3c.dom.Node.getFirstChild()
		{
			return this.getFirstChild();
		}

		org.w3c.dom.Node org.w3c.dom.Node.getLastChild()
		{
			return this.getLastChild();
		}

		org.w3c.dom.Document org.w3c.dom.Node.getOwnerDocument()
		{
			return this.getOwnerDocument();
		}

		org.w3c.dom.Node org.w3c.dom.Node.cloneNode(bool doDeep)
		{
			return this.cloneNode(doDeep);
		}

		internal class CLDomAttributes : java.lang.Object, NamedNodeMap
		{
			/// <summary>
			/// Holds the attributes in insertion order for item(index) and iteration. It must
			/// always hold the same attributes as pMap.
			/// </summary>
			private java.util.ArrayList pList;

			/// <summary>
			/// Maps attribute name to attribute for constant-time lookup and for size.
			/// </summary>
			private java.util.HashMap pMap;

			internal CLDomElement pElement;

			internal virtual int size()
			{
				return this.pMap.size();
			}

			internal virtual CLDomAttribut get(string aAttribName)
			{
				CLDomAttribut cLDomAttribut;
				try
				{
					// HashMap.get returns null for an unknown name, so a miss gives null rather
					// than an exception.
					cLDomAttribut = (CLDomAttribut)this.pMap.get(aAttribName);
				}
				catch (System.Exception ex)
				{
					java.lang.Exception mappedEx = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (mappedEx == null)
					{
						throw;
					}
					return null;
				}
				return cLDomAttribut;
			}

			private int findAttributInList(string aAttributName)
			{
				// A linear scan comparing node names, used to keep pList in step with pMap. Its
				// cost grows with the number of attributes.
				int count = this.pList.size();
				int i = 0;
				while (i < count)
				{
					string nodeName = ((CLDomAttribut)this.pList.get(i)).getNodeName();
					if (aAttributName.Equals(nodeName))
					{
						return i;
					}
					i++;
				}
				return -1;
			}

			internal virtual CLDomAttribut remove(string aAttributName)
			{
				// Removes from both structures. It returns the removed attribute, or null if the
				// name was absent, in which case the list is left unchanged.
				CLDomAttribut cLDomAttribut = (CLDomAttribut)this.pMap.remove(aAttributName);
				int index = this.findAttributInList(aAttributName);
				if (index >= 0)
				{
					this.pList.remove(index);
				}
				return cLDomAttribut;
			}

			internal virtual CLDomAttribut put(CLDomAttribut aLDomAttribut)
			{
				// HashMap.put returns the previous attribute under that name, or null. If the name
				// exists, the list entry is replaced in place; otherwise the attribute is
				// appended. For example, putting a, then b, then a new a gives the list [new a,
				// b].
				CLDomAttribut cLDomAttribut = (CLDomAttribut)this.pMap.put(aLDomAttribut.getNodeName(), aLDomAttribut);
				int index = this.findAttributInList(aLDomAttribut.getNodeName());
				if (index >= 0)
				{
					this.pList.set(index, aLDomAttribut);
				}
				else
				{
					this.pList.add(aLDomAttribut);
				}
				return cLDomAttribut;
			}

			internal CLDomAttributes(CLDomElement aLDomElement)
			{
				this.pElement = aLDomElement;
				this.pList = new java.util.ArrayList();
				this.pMap = new java.util.HashMap();
			}

			public virtual int getLength()
			{
				return this.size();
			}

			public virtual org.w3c.dom.Node getNamedItem(string name)
			{
				return this.get(name);
			}

			[Throws(new string[] { "org.w3c.dom.DOMException" })]
			public virtual org.w3c.dom.Node getNamedItemNS(string namespaceURI, string localName)
			{
				throw this.pElement.buildNotSupportedException(this);
			}

			public virtual org.w3c.dom.Node item(int index)
			{
				// ArrayList.get throws IndexOutOfBoundsException for an index outside 0 to
				// getLength() minus 1, instead of returning null.
				return (org.w3c.dom.Node)this.pList.get(index);
			}

			internal virtual java.util.Iterator iterator()
			{
				return this.pList.iterator();
			}

			[Throws(new string[] { "org.w3c.dom.DOMException" })]
			public virtual org.w3c.dom.Node removeNamedItem(string name)
			{
				// The name is checked first, so a missing name raises NOT_FOUND_ERR here, while
				// the internal remove would just return null.
				if (!this.pMap.containsKey(name))
				{
					string message = new java.lang.StringBuilder().append("the attribut [").append(name).append("] does'nt exist").toString();
					throw new org.w3c.dom.DOMException(org.w3c.dom.DOMException.NOT_FOUND_ERR, message);
				}
				CLDomAttribut cLDomAttribut = this.remove(name);
				return cLDomAttribut;
			}

			[Throws(new string[] { "org.w3c.dom.DOMException" })]
			public virtual org.w3c.dom.Node removeNamedItemNS(string namespaceURI, string localName)
			{
				throw this.pElement.buildNotSupportedException(this);
			}

			[Throws(new string[] { "org.w3c.dom.DOMException" })]
			public virtual org.w3c.dom.Node setNamedItem(org.w3c.dom.Node arg)
			{
				// Only this toolkit's own attribute type can be stored, because put needs its node
				// name and parent handling.
				if (!(arg is CLDomAttribut))
				{
					throw new org.w3c.dom.DOMException(org.w3c.dom.DOMException.TYPE_MISMATCH_ERR, "arg is not a CLDomAttribut instance");
				}
				// Returns the attribute that was replaced under the same name, or null if the name
				// is new. The parent is not set here, unlike putAttribute on the element.
				org.w3c.dom.Node cLDomAttribut = this.put((CLDomAttribut)arg);
				return cLDomAttribut;
			}

			[Throws(new string[] { "org.w3c.dom.DOMException" })]
			public virtual org.w3c.dom.Node setNamedItemNS(org.w3c.dom.Node arg)
			{
				throw this.pElement.buildNotSupportedException(this);
			}
		}
	}
}
