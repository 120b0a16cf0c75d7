/*
 * Provides the abstract base for the nodes of an in-memory XML tree that also serves as a W3C DOM
 * Node. Each node keeps an ordered list of its children, a parent link and an owner document.
 * appendChild, removeChild and detachMe keep the child list, the parent link and the sibling links
 * in step, but the base class stores no sibling links itself: its sibling setters do nothing and
 * its sibling getters return null, so only subclasses that override them take part. Searches
 * either walk the child list directly or follow sibling links. Serialization and cloning both go
 * through the abstract traverseNode, starting at level 0 with a traverser object. Several W3C
 * operations are stubs that return null or false, or throw a NOT_SUPPORTED DOMException.
 */
using global::System;

using com.lornetro.tracecli;

namespace com.lornetro.util.xml {

    /// <summary>
    /// Subclasses must supply traverseNode and serializeStart. The describer interfaces are served
    /// by addDescrInSB and addDescrInTB, which build descriptions for tracing from the same name,
    /// type and link data.
    /// </summary>
    public abstract class CLDomNode : global::java.lang.Object, global::org.w3c.dom.Node, IDescriber, global::com.lornetro.tracecli.ITraceDescriber, global::com.lornetro.util.ITraversableTree {

        /// <summary>
        /// Fallback value returned by getAlwaysTextValue and getNamespaceURI where a null would
        /// otherwise come back.
        /// </summary>
        internal const string EMPTY = "";
        /// <summary>
        /// Type labels returned by nodeTypeToString. They are used in descriptions and as the
        /// default name of node types that have no DOM "#" name.
        /// </summary>
        internal const string LABEL_ATTRIBUTE_NODE = "ATTRIBUTE";
        internal const string LABEL_CDATA_SECTION_NODE = "CDATA_SECTION";
        internal const string LABEL_COMMENT_NODE = "COMMENT";
        internal const string LABEL_DOCUMENT_FRAGMENT_NODE = "DOCUMENT_FRAGMENT";
        internal const string LABEL_DOCUMENT_NODE = "DOCUMENT";
        internal const string LABEL_DOCUMENT_TYPE_NODE = "DOCUMENT_TYPE";
        internal const string LABEL_ELEMENT_NODE = "ELEMENT";
        internal const string LABEL_ENTITY_NODE = "ENTITY";
        internal const string LABEL_ENTITY_REFERENCE_NODE = "ENTITY_REFERENCE";
        /// <summary>
        /// Keys written by addDescrInSB and addDescrInTB, in the order those methods emit them.
        /// </summary>
        internal const string LABEL_HAS_CHILD = "hasChild";
        internal const string LABEL_HAS_PARENT = "hasParent";
        internal const string LABEL_HAS_SIBLING = "hasSibling";
        internal const string LABEL_NAME = "name";
        internal const string LABEL_NOTATION_NODE = "NOTATION";
        internal const string LABEL_PARENT = "parent";
        internal const string LABEL_PROCESSING_INSTRUCTION_NODE = "COMMENT";
        internal const string LABEL_TEXT_NODE = "TEXT";
        internal const string LABEL_TYPE = "type";
        /// <summary>
        /// Method and field names written into the trace record produced by setText.
        /// </summary>
        internal const string LIB_METHOD_SETTEXT = "setText";
        internal const string LIB_NEWTEXT = "newTextNode";
        internal const string LIB_TEXT = "text";
        
        /// <summary>
        /// Node names that nodeTypeToName gives to text, CDATA, comment, document and fragment
        /// nodes created without a name of their own.
        /// </summary>
        internal const string NAME_CDATA_SECTION_NODE = "#cdata-section";
        internal const string NAME_COMMENT_NODE = "#comment";
        internal const string NAME_DOCUMENT_FRAGMENT_NODE = "#document-fragment";
        internal const string NAME_DOCUMENT_NODE = "#document";
        internal const string NAME_TEXT_NODE = "#text";
        /// <summary>
        /// Markup pieces for writing comments and start, end and empty-element tags.
        /// </summary>
        internal const string TAG_COMMENT_END = "-->";
        internal const string TAG_COMMENT_START = "<!--";
        internal const char TAG_END_END = '>';
        internal const string TAG_END_START = "</";
        internal const char TAG_START_END = '>';
        internal const string TAG_START_ENDEND = "/>";
        internal const char TAG_START_START = '<';
        /// <summary>
        /// NO_NAME is null. The main constructor compares the given name against it with ==, so
        /// passing null, or NO_NAME, makes the node take a name derived from its type.
        /// </summary>
        internal static readonly string NO_NAME;
        /// <summary>
        /// The twelve node type codes, 1 to 12, in ascending order. TYPES hands out this same array
        /// instance rather than a new one.
        /// </summary>
        internal static short[] typeCodes;
        /// <summary>
        /// Ordered children of this node. appendChild adds at the end, and getFirstChild and
        /// getLastChild read its two ends. The search and traversal methods all read from this
        /// list.
        /// </summary>
        private global::java.util.LinkedList pChildren;
        /// <summary>
        /// Owner document. It stays null unless it is set by the document-taking constructor or by
        /// switchOwnerDocument.
        /// </summary>
        internal global::com.lornetro.util.xml.CLDomDocument pLDomDocument;
        internal string pName;
        /// <summary>
        /// Parent node. A non-null value is exactly what isOwned reports. appendChild sets it and
        /// removeParentNode clears it.
        /// </summary>
        internal global::com.lornetro.util.xml.CLDomNode pParentNode;
        /// <summary>
        /// Tracer used for this node's trace output. It is also handed to every node list,
        /// serialiser, cloner and path object this class creates.
        /// </summary>
        internal global::com.lornetro.tracecli.ITracer pTracer;
        /// <summary>
        /// Numeric node type, using the same codes as nodeTypeToString, for example 1 for ELEMENT
        /// and 3 for TEXT.
        /// </summary>
        internal short pType;
        /// <summary>
        /// User-data table. It is created on the first setUserData call, so until then getUserData
        /// returns null without a lookup.
        /// </summary>
        private global::java.util.Hashtable pUserdata;

        /// <summary>
        /// Fills the shared static values once, before any node exists.
        /// </summary>
        static CLDomNode()
        {
            NO_NAME = null;
            typeCodes = new short[]{1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12};
        }

        /// <summary>
        /// Every other constructor chains here. The child list starts empty, and the document,
        /// parent and user data start null.
        /// </summary>
        internal CLDomNode(global::com.lornetro.tracecli.ITracer aTracer, short aNodeType, string aNodeName)
        {
            this.pChildren = new global::java.util.LinkedList();
            this.pLDomDocument = null;
            this.pParentNode = null;
            this.pUserdata = null;
            this.pTracer = aTracer;
            this.pType = aNodeType;
            // When the given name is null, the name comes from the type. For example, type 3
            // becomes "#text", type 1 becomes "ELEMENT", and an unknown code such as 42 becomes
            // null.
            this.pName = aNodeName == NO_NAME ? nodeTypeToName(aNodeType) : aNodeName;
        }

        /// <summary>
        /// A node that belongs to aLDomDocument and traces with its tracer.
        /// </summary>
        internal CLDomNode(global::com.lornetro.util.xml.CLDomDocument aLDomDocument, short aNodeType, string aNodeName)
            : this(aLDomDocument.pTracer, aNodeType, aNodeName)
        {
            // The document must be assigned after the chained constructor has run, because that
            // constructor resets pLDomDocument to null.
            this.pLDomDocument = aLDomDocument;
        }

        /// <summary>
        /// A node named after its type, for documents and fragments.
        /// </summary>
        internal CLDomNode(global::com.lornetro.tracecli.ITracer aTracer, short aNodeType)
            : this(aTracer, aNodeType, NO_NAME)
        {
        }

        /// <summary>
        /// Exposes the list of node type codes. Callers get the shared array itself, so writing
        /// into it changes it for every user.
        /// </summary>
        public static short[] TYPES
        {
            get
            {
                return typeCodes;
            }
        }

        /// <summary>
        /// Visits this node with aTraverser at depth aLevel. Children go one level deeper through
        /// traverseChildNodes, and siblings stay at the same level through traverseSiblingNodes.
        /// The bool result is what those helpers return to their callers.
        /// </summary>
        public abstract bool traverseNode(global::com.lornetro.util.CTraverser aTraverser, int aLevel);

        /// <summary>
        /// Writes this node's opening part during serialization. serializeIntermediate and
        /// serializeEnd are optional hooks that default to doing nothing.
        /// </summary>
        protected internal abstract void serializeStart(global::java.io.Writer aWriter, global::com.lornetro.util.xml.CLDomOutputFormat aOutputFormat);

        /// <summary>
        /// Runs synchronized on this parent. Example: with children [A, B], appending C gives B a
        /// next link to C and C a previous link to B, and the list becomes [A, B, C]. If aNode is
        /// already a child here, detachMe removes it first, so it moves to the end rather than
        /// appearing twice.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual global::com.lornetro.util.xml.CLDomNode appendChild(global::com.lornetro.util.xml.CLDomNode aNode)
        {
            // The node is first taken out of any former parent and its old sibling links are
            // cleared. The parent is then set before linking.
            aNode.detachMe();
            aNode.setNextSibling(null);
            aNode.setPreviousSibling(null);
            aNode.setParentNode(this);
            // The old last child is read before aNode is added, because after the add getLast
            // would return aNode itself.
            if (hasChildNodes())
            {
                var last = (global::com.lornetro.util.xml.CLDomNode)pChildren.getLast();
                last.setNextSibling(aNode);
                aNode.setPreviousSibling(last);
            }
            // Added only after linking, so the list and the sibling links agree once the method
            // returns.
            pChildren.add(aNode);
            return aNode;
        }

        /// <summary>
        /// Serializes with a default output format. See serialize(CLDomOutputFormat).
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string serialize()
        {
            return serialize(new global::com.lornetro.util.xml.CLDomOutputFormat());
        }

        /// <summary>
        /// Sizes the builder with getLengthOfDescr, which is 64 here, and lets addDescrInSB fill
        /// it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string toStringDescr()
        {
            return addDescrInSB(new global::java.lang.StringBuilder(getLengthOfDescr())).toString();
        }
        
        /// <summary>
        /// Reads the first text child through getAlwaysTextValue. Unlike that method, it throws
        /// when the result is empty.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string getTextValue()
        {
            string textValue = getAlwaysTextValue();
            // Both a missing text child and an empty text end here. getAlwaysTextValue already
            // turns null into the empty fallback.
            if (textValue == null || textValue.Length == 0)
            {
                // Code 103 is the reason code carried by the CDomException, next to a message
                // naming this node.
                int why = 103;
                string message = global::com.lornetro.util.CStringFacilities.sprintf("Can't read text from node [%s], because [%s]", getNodeName(), "no sub node text");
                throw new global::com.lornetro.util.xml.CDomException(why, message);
            }
            return textValue;
        }

        /// <summary>
        /// Removes this node from its parent through the parent's removeChild, which also relinks
        /// the neighbours. An unowned node is left as is. It returns this node so calls can be
        /// chained.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.lornetro.util.xml.CLDomNode detachMe()
        {
            if (isOwned()){
                getParentNode().removeChild(this);
            }
            return this;
        }

        public virtual global::com.lornetro.util.xml.CLDomDocument getOwnerDocument()
        {
            return this.pLDomDocument;
        }

        /// <summary>
        /// Reuses the first text child by replacing its value. Only when there is no text child
        /// does it append a new CLDomText owned by this node's document. Other text children beyond
        /// the first are not touched.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setText(string aText)
        {
            global::com.lornetro.util.xml.CLDomNode text = getTextNode();
            if (text != null)
            {
                ((global::com.lornetro.util.xml.CLDomText)text).replaceNodeValue(aText);
            }
            else
            {
                this.appendChild(new global::com.lornetro.util.xml.CLDomText(getOwnerDocument(), aText));
            }
            // Tracing happens only when the tracer accepts level 10. The record holds the
            // resulting text and whether a new text node was created, which is the case when no
            // text child was found before the change.
            if (this.pTracer.traceLevelFilter(10))
            {
                // The buffer is borrowed from the tracer and pushed back after use, so it must be
                // returned even though it is only written here.
                global::com.lornetro.tracecli.CTraceBuffer buf = this.pTracer.popTraceBuffer();
                buf.appendMethodName(LIB_METHOD_SETTEXT);
                buf.appendDescr(LIB_TEXT, new string[]{getAlwaysTextValue()});
                buf.appendDescr(LIB_NEWTEXT, text == null);
                this.pTracer.trace((object)this, 9, buf);
                this.pTracer.pushTraceBuffer(buf);
            }
        }

        /// <summary>
        /// Collects the output of serialize(Writer, CLDomOutputFormat) in a StringWriter. If a
        /// CException is thrown, its description text is returned in place of the XML, so callers
        /// receive a string in both cases.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string serialize(global::com.lornetro.util.xml.CLDomOutputFormat aOutputFormat)
        {
            try
            {
                global::java.io.StringWriter sw;
                string result;
                sw = new global::java.io.StringWriter();
                serialize(sw, aOutputFormat);
                result = sw.getBuffer().toString();
                return result;
            }
            catch (global::com.lornetro.util.CException e)
            {
                return e.toStringDescr();
            }
        }

        /// <summary>
        /// Checks direct children only, of any node type, by exact, case-sensitive name. It returns
        /// a new, possibly empty, list in child order and does not test this node itself.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual global::com.lornetro.util.xml.CLDomNodeList getChildNodesByTagName(string aTagName)
        {
            global::com.lornetro.util.xml.CLDomNodeList list = new global::com.lornetro.util.xml.CLDomNodeList(this.pTracer);
            global::java.util.Iterator iter;
            if (hasChildNodes())
            {
                iter = pChildren.iterator();
                while (iter.hasNext())
                {
                    global::com.lornetro.util.xml.CLDomNode item = (global::com.lornetro.util.xml.CLDomNode)iter.next();
                    if (item.getNodeName().Equals(aTagName))
                    {
                        list.add(item);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Depth-first, pre-order search through the subtree. A matching element is listed before
        /// any matching elements inside it. The search descends only through element children, so
        /// non-element nodes and their children are skipped, and this node itself is never tested.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual global::com.lornetro.util.xml.CLDomNodeList getAllSubNodesByTagName(string aTagName)
        {
            global::com.lornetro.util.xml.CLDomNodeList list = new global::com.lornetro.util.xml.CLDomNodeList(this.pTracer);
            global::java.util.Iterator iter;
            if (this.hasChildNodes())
            {
                iter = pChildren.iterator();
                while (iter.hasNext())
                {
                    global::com.lornetro.util.xml.CLDomNode item = (global::com.lornetro.util.xml.CLDomNode)iter.next();
                    if (item.getNodeType() == 1)
                    {
                        // Type 1 nodes are treated as CLDomElement here. The cast relies on every
                        // type 1 node being one.
                        if (((global::com.lornetro.util.xml.CLDomElement)item).getNodeName().Equals(aTagName))
                        {
                            list.add(item);
                        }
                        if (item.hasChildNodes())
                        {
                            list.addAll(item.getAllSubNodesByTagName(aTagName));
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Maps a type code to its upper-case label. Codes outside 1 to 12 return null.
        /// </summary>
        internal static string nodeTypeToString(short aType)
        {
            switch (aType)
            {
                case 1:
                    return LABEL_ELEMENT_NODE;
                case 2:
                    return LABEL_ATTRIBUTE_NODE;
                case 3:
                    return LABEL_TEXT_NODE;
                case 4:
                    return LABEL_CDATA_SECTION_NODE;
                case 5:
                    return LABEL_ENTITY_REFERENCE_NODE;
                case 6:
                    return LABEL_ENTITY_NODE;
                case 7:
                    return LABEL_COMMENT_NODE;
                case 8:
                    return LABEL_COMMENT_NODE;
                case 9:
                    return LABEL_DOCUMENT_NODE;
                case 10:
                    return LABEL_DOCUMENT_TYPE_NODE;
                case 11:
                    return LABEL_DOCUMENT_FRAGMENT_NODE;
                case 12:
                    return LABEL_NOTATION_NODE;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gives the DOM "#" names to text (3), CDATA (4), comment (8), document (9) and fragment
        /// (11) nodes. Other codes fall back to their label, for example 1 gives "ELEMENT" and 0
        /// gives null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string nodeTypeToName(short aType)
        {
            switch (aType)
            {
                case 3:
                    return NAME_TEXT_NODE;
                case 4:
                    return NAME_CDATA_SECTION_NODE;
                case 8:
                    return NAME_COMMENT_NODE;
                case 9:
                    return NAME_DOCUMENT_NODE;
                case 11:
                    return NAME_DOCUMENT_FRAGMENT_NODE;
                default:
                    return nodeTypeToString(aType);
            }
        }

        /// <summary>
        /// Label of this node's own type, used in descriptions of this node and of its parent.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual string getTypeInString()
        {
            return nodeTypeToString(getNodeType());
        }

        /// <summary>
        /// True exactly when a parent link is set. detachMe uses it to decide whether there is
        /// anything to remove.
        /// </summary>
        public virtual bool isOwned()
        {
            return (object)this.pParentNode != null;
        }

        public virtual string getNodeName()
        {
            return this.pName;
        }

        /// <summary>
        /// The base node reports no next sibling. traverseSiblingNodes, addDescrInSB and
        /// addDescrInTB all read this method.
        /// </summary>
        public virtual bool hasNextSibling()
        {
            return false;
        }

        /// <summary>
        /// Synchronized on this node, like the other methods that read pChildren, so a size check
        /// does not interleave with appendChild or removeChild on the same parent.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool hasChildNodes()
        {
            return pChildren.size() > 0;
        }

        internal virtual void setParentNode(global::com.lornetro.util.xml.CLDomNode aParentNode)
        {
            this.pParentNode = aParentNode;
        }

        /// <summary>
        /// Does nothing in the base class. appendChild still calls it on every node, so sibling
        /// links are kept only by subclasses that override it.
        /// </summary>
        internal virtual void setNextSibling(global::com.lornetro.util.xml.CLDomNode aLDomNode)
        {
        }

        internal virtual void setPreviousSibling(global::com.lornetro.util.xml.CLDomNode aLDomNode)
        {
        }

        /// <summary>
        /// Builds the NOT_SUPPORTED DOMException and returns it without throwing, so the caller
        /// decides to throw. The message names the class of aObjWhere when it is given.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual global::org.w3c.dom.DOMException buildNotSupportedException(object aObjWhere)
        {
            string loc = aObjWhere == null ? EMPTY : " by the class : " + global::java.lang.Object.instancehelper_getClass(aObjWhere).getName();
            return new global::org.w3c.dom.DOMException(global::org.w3c.dom.DOMException.NOT_SUPPORTED_ERR, "method not supported" + loc);
        }

        public virtual global::com.lornetro.util.xml.CLDomNode getParentNode()
        {
            return this.pParentNode;
        }

        /// <summary>
        /// Checks are made in order: no children gives CDomException 8, and a node whose parent is
        /// not this node gives 105. Example: removing B from [A, B, C] gives C a previous link to A
        /// and A a next link to C. B's own sibling links are left in place; appendChild clears them
        /// before any reuse.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual global::com.lornetro.util.xml.CLDomNode removeChild(global::com.lornetro.util.xml.CLDomNode aOldChild)
        {
            if (!hasChildNodes()) 
            {
                throw new global::com.lornetro.util.xml.CDomException(8);
            }
            // The parent is compared with equals, not by reference, before anything is changed.
            if (!aOldChild.getParentNode().equals(this)) 
            {
                throw new global::com.lornetro.util.xml.CDomException(105);
            }
            
            // Only nodes that report isChildable are cast and relinked. Other nodes are simply
            // dropped from the list.
            if(aOldChild.isChildable()){
                var child = (global::com.lornetro.util.xml.CLDomNodeChildable)aOldChild;
                if (child.hasNextSibling())
                {
                    child.getNextSibling().setPreviousSibling(child.getPreviousSibling());
                }
                if (child.hasPreviousSibling())
                {
                    child.getPreviousSibling().setNextSibling(child.getNextSibling());
                }
            }
            // The list removes the first element that equals aOldChild. The parent link is cleared
            // afterwards through removeParentNode, which subclasses can override.
            pChildren.remove(aOldChild);
            aOldChild.removeParentNode();
            return aOldChild;
        }

        public virtual short getNodeType()
        {
            return pType;
        }

        /// <summary>
        /// Same depth-first, element-only walk as getAllSubNodesByTagName, but it matches elements
        /// whose attribute aAttributName, read through getAttribute, equals aAttributValue.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual global::com.lornetro.util.xml.CLDomNodeList getAllSubNodesByAttrib(string aAttributName, string aAttributValue)
        {
            global::com.lornetro.util.xml.CLDomNodeList list = new global::com.lornetro.util.xml.CLDomNodeList(this.pTracer);
            global::java.util.Iterator iter;
            if (hasChildNodes())
            {
                iter = pChildren.iterator();
                while (iter.hasNext())
                {
                    global::com.lornetro.util.xml.CLDomNode item = (global::com.lornetro.util.xml.CLDomNode)iter.next();
                    if (item.getNodeType() == 1)
                    {
                        if (((global::com.lornetro.util.xml.CLDomElement)item).getAttribute(aAttributName).Equals(aAttributValue))
                        {
                            list.add(item);
                        }
                        if (item.hasChildNodes())
                        {
                            list.addAll(item.getAllSubNodesByAttrib(aAttributName, aAttributValue));
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Scans a list filled from the child list and returns the first child of type 3. CDATA
        /// nodes (type 4) do not count, and null means there is no text child.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.lornetro.util.xml.CLDomNode getTextNode()
        {
            var aCLDomNodeList = getChildNodes();
            int aLength = aCLDomNodeList.getLength();
            for (var k = 0; k < aLength; k++)
            {
                var node = aCLDomNodeList.get(k);
                if (node.getNodeType() == 3)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// The base node has no value. getAlwaysTextValue reads this from the text child it finds.
        /// </summary>
        public virtual string getNodeValue()
        {
            return null;
        }

        /// <summary>
        /// Checks direct element children only, keeping those whose attribute value equals
        /// aAttributValue. This node is not tested.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual global::com.lornetro.util.xml.CLDomNodeList getChildNodesByAttrib(string aAttributName, string aAttributValue)
        {
            global::com.lornetro.util.xml.CLDomNodeList list = new global::com.lornetro.util.xml.CLDomNodeList(this.pTracer);
            global::java.util.Iterator iter;
            if (hasChildNodes())
            {
                iter = pChildren.iterator();
                while (iter.hasNext())
                {
                    global::com.lornetro.util.xml.CLDomNode item = (global::com.lornetro.util.xml.CLDomNode)iter.next();
                    if (item.getNodeType() == 1 && ((global::com.lornetro.util.xml.CLDomElement)item).getAttribute(aAttributName).Equals(aAttributValue))
                    {
                        list.add(item);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns null on an empty node; otherwise the head of the child list.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual global::com.lornetro.util.xml.CLDomNode getFirstChild()
        {
            return !hasChildNodes() ? null : (global::com.lornetro.util.xml.CLDomNode)pChildren.getFirst();
        }

        /// <summary>
        /// Walks forward from the node after this one through getNextSibling and stops at the first
        /// element. It returns null when the chain ends, and with base-class nodes the chain is
        /// always empty.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.lornetro.util.xml.CLDomElement getFirstSiblingElmt()
        {
            // This node itself is never a candidate; the walk starts at the next sibling.
            var aNode = this.getNextSibling();
            while (aNode != null)
            {
                if (aNode.getNodeType() == 1)
                {
                    break;
                }
                aNode = aNode.getNextSibling();
            }
            return (global::com.lornetro.util.xml.CLDomElement)aNode;
        }

        /// <summary>
        /// Same forward walk, stopping at the first element whose name equals aTagName.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.lornetro.util.xml.CLDomElement getFirstSiblingElmtByTag(string aTagName)
        {
            var aNode = this.getNextSibling();
            while (aNode != null)
            {
                if (aNode.getNodeType() == 1 && aNode.getNodeName().Equals(aTagName))
                {
                    break;
                }
                aNode = aNode.getNextSibling();
            }
            return (global::com.lornetro.util.xml.CLDomElement)aNode;
        }

        /// <summary>
        /// Same forward walk, also requiring the element's attribute aAttributName to equal
        /// aAttributValue. The conditions are evaluated left to right, so the cast happens only for
        /// type 1 nodes.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.lornetro.util.xml.CLDomElement getFirstSiblingElmtByTagAndAttrib(string aTagName, string aAttributName, string aAttributValue)
        {
            var aNode = this.getNextSibling();
            while (aNode != null)
            {
                if (aNode.getNodeType() == 1 && aNode.getNodeName().Equals(aTagName) && ((global::com.lornetro.util.xml.CLDomElement)aNode).getAttribute(aAttributName).Equals(aAttributValue))
                {
                    break;
                }
                aNode = aNode.getNextSibling();
            }
            return (global::com.lornetro.util.xml.CLDomElement)aNode;
        }

        /// <summary>
        /// Same forward walk, matching the name and the value returned by getAttributeId against
        /// aId.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.lornetro.util.xml.CLDomElement getFirstSiblingElmtByTagAndId(string aTagName, string aId)
        {
            var aNode = this.getNextSibling();
            while (aNode != null)
            {
                if (aNode.getNodeType() == 1 && aNode.getNodeName().Equals(aTagName) && ((global::com.lornetro.util.xml.CLDomElement)aNode).getAttributeId().Equals(aId))
                {
                    break;
                }
                aNode = aNode.getNextSibling();
            }
            return (global::com.lornetro.util.xml.CLDomElement)aNode;
        }
        
        /// <summary>
        /// The base node has no next sibling. Subclasses that keep links override this.
        /// </summary>
        public virtual global::com.lornetro.util.xml.CLDomNode getNextSibling()
        {
            return null;
        }

        /// <summary>
        /// Depth-first, pre-order search for the first element named aTagName, in document order.
        /// It descends only through elements and returns null when none is found. An empty child
        /// list ends the loop at once.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual global::com.lornetro.util.xml.CLDomElement getFirstSubElmtByTag(string aTagName)
        {
            global::java.util.Iterator iter;
            iter = pChildren.iterator();
            while (iter.hasNext())
            {
                global::com.lornetro.util.xml.CLDomNode item = (global::com.lornetro.util.xml.CLDomNode)iter.next();
                if (item.getNodeType() == 1)
                {
                    if (item.getNodeName().Equals(aTagName))
                    {
                        return (global::com.lornetro.util.xml.CLDomElement)item;
                    }
                    if (item.hasChildNodes())
                    {
                        // A null result from the subtree just moves the search on to the next
                        // child.
                        var retVal = item.getFirstSubElmtByTag(aTagName);
                        if (retVal != null)
                        {
                            return retVal;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Never returns null. Missing text, or a text child whose value is null, both give the
        /// empty fallback.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string getAlwaysTextValue()
        {
            string aValue = null;
            var aCLDomNode = this.getTextNode();
            if (aCLDomNode != null)
            {
                aValue = aCLDomNode.getNodeValue();
            }
            return aValue == null ? global::com.lornetro.util.xml.CLDomNode.EMPTY : aValue;
        }

        /// <summary>
        /// Builds a new list on each call, filled from the child list in order. With no children it
        /// comes back empty.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual global::com.lornetro.util.xml.CLDomNodeList getChildNodes()
        {
            global::com.lornetro.util.xml.CLDomNodeList list = new global::com.lornetro.util.xml.CLDomNodeList(this.pTracer);
            if (hasChildNodes())
            {
                list.addAll((global::java.util.List)pChildren);
            }
            return list;
        }

        /// <summary>
        /// The base node is not childable, so removeChild skips relinking neighbours for it.
        /// </summary>
        internal virtual bool isChildable()
        {
            return false;
        }

        public virtual global::com.lornetro.util.xml.CLDomNode getPreviousSibling()
        {
            return null;
        }

        /// <summary>
        /// Clears the parent link. removeChild calls this as its last step.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void removeParentNode()
        {
            setParentNode(null);
        }

        /// <summary>
        /// Runs a CLDomNodeSerialiser from this node at level 0. Its output depends on traverseNode
        /// and the serializeStart, serializeIntermediate and serializeEnd hooks.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void serialize(global::java.io.Writer aWriter, global::com.lornetro.util.xml.CLDomOutputFormat aOutputFormat)
        {
            traverseNode(new CLDomNodeSerialiser(pTracer, this, aWriter, aOutputFormat), 0);
        }

        /// <summary>
        /// Initial capacity for the builder in toStringDescr. The builder grows past it if the
        /// description is longer.
        /// </summary>
        public virtual int getLengthOfDescr()
        {
            return 64;
        }

        /// <summary>
        /// Appends name, type and hasParent. The parent's type and name follow only when the node
        /// is owned, then hasSibling and hasChild. addDescrInTB writes the same entries in the same
        /// order to a trace buffer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::java.lang.StringBuilder addDescrInSB(global::java.lang.StringBuilder aSB)
        {
            global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LABEL_NAME, this.pName);
            global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LABEL_TYPE, getTypeInString());
            global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LABEL_HAS_PARENT, isOwned());
            if (this.isOwned())
            {
                global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LABEL_PARENT, this.pParentNode.getTypeInString(), this.pParentNode.getNodeName());
            }
            global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LABEL_HAS_SIBLING, hasNextSibling());
            global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LABEL_HAS_CHILD, hasChildNodes());
            return aSB;
        }

        /// <summary>
        /// Traverses this node with a CLDomNodeCloner and returns the root it built; deep is passed
        /// to the cloner. If a CException is thrown, it is traced and a new text node holding the
        /// error description, in the same document, is returned, so callers always receive a node.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.lornetro.util.xml.CLDomNode cloneNode(bool deep)
        {
            try
            {
                global::com.lornetro.util.xml.CLDomNodeCloner cloner;
                global::com.lornetro.util.xml.CLDomNode aNewNode;
                cloner = new global::com.lornetro.util.xml.CLDomNodeCloner(pTracer, deep);
                traverseNode(cloner, 0);
                aNewNode = cloner.getRootNode();
                return aNewNode;
            }
            catch (global::com.lornetro.util.CException e)
            {
                this.pTracer.trace((object)this, "cloneNode", e);
                return global::com.lornetro.util.xml.CLDomNodeFacotory.newNode(getOwnerDocument(), 3, CLDomNode.NO_NAME, e.toStringDescr());
            }
        }

        /// <summary>
        /// Returns null on an empty node; otherwise the tail of the child list.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual global::com.lornetro.util.xml.CLDomNode getLastChild()
        {
            return !hasChildNodes() ? null : (global::com.lornetro.util.xml.CLDomNode)pChildren.getLast();
        }

        /// <summary>
        /// Trace-buffer version of addDescrInSB with the same entries. The parent entry is present
        /// only when the node is owned.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer aTB)
        {
            aTB.appendDescr(LABEL_NAME, new string[]{this.pName});
            aTB.appendDescr(LABEL_TYPE, new string[]{getTypeInString()});
            aTB.appendDescr(LABEL_HAS_PARENT, isOwned());
            if (this.isOwned())
            {
                aTB.appendDescr(LABEL_PARENT, new string[]{this.pParentNode.getTypeInString(), this.pParentNode.getNodeName()});
            }
            aTB.appendDescr(LABEL_HAS_SIBLING, hasNextSibling());
            aTB.appendDescr(LABEL_HAS_CHILD, hasChildNodes());
            return aTB;
        }

        /// <summary>
        /// W3C entry point. Any exception, including a cast failure for a Node that is not a
        /// CLDomNode, is rethrown as a TYPE_MISMATCH_ERR DOMException carrying the original
        /// message.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::org.w3c.dom.Node appendChild(global::org.w3c.dom.Node newChild)
        {
            try
            {
                global::com.lornetro.util.xml.CLDomNode aNewParent;
                aNewParent = this.appendChild((global::com.lornetro.util.xml.CLDomNode)newChild);
                return aNewParent;
            }
            catch (global::System.Exception e)
            {
                throw new global::org.w3c.dom.DOMException(global::org.w3c.dom.DOMException.TYPE_MISMATCH_ERR, global::java.lang.Throwable.instancehelper_getMessage(e));
            }
        }

        /// <summary>
        /// Not supported; always throws NOT_SUPPORTED_ERR.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual short compareDocumentPosition(global::org.w3c.dom.Node other)
        {
            throw buildNotSupportedException(this);
        }

        /// <summary>
        /// Shorthand for a subtree search on the attribute "id".
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual global::com.lornetro.util.xml.CLDomNodeList getAllSubNodesById(string aId)
        {
            return getAllSubNodesByAttrib("id", aId);
        }

        /// <summary>
        /// The base node has no attributes.
        /// </summary>
        public virtual global::org.w3c.dom.NamedNodeMap getAttributes()
        {
            return null;
        }

        public virtual string getBaseURI()
        {
            return null;
        }

        /// <summary>
        /// Shorthand for a direct-child search on the attribute "id".
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.lornetro.util.xml.CLDomNodeList getChildNodesById(string aId)
        {
            return getChildNodesByAttrib("id", aId);
        }

        public virtual object getFeature(string feature, string version)
        {
            return null;
        }

        /// <summary>
        /// Returns the first child when it is null or an element. Otherwise it follows that child's
        /// sibling links, so with base-class siblings a leading non-element child gives null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.lornetro.util.xml.CLDomElement getFirstChildElmt()
        {
            var first = this.getFirstChild();
            if (first == null || first.getNodeType() == 1)
            {
                return (global::com.lornetro.util.xml.CLDomElement)first;
            }
            return first.getFirstSiblingElmt();
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this returns when there are no children, or when
        /// the first child is an element named aTagName. Otherwise the search goes on through the
        /// first child's siblings.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.lornetro.util.xml.CLDomElement getFirstChildElmtByTagName(string aTagName)
        {
            global::com.lornetro.util.xml.CLDomNode first;
            first = getFirstChild();
            if (((first == null)) || first.getNodeType() == 1 && first.getNodeName().Equals(aTagName))
            {
                return (global::com.lornetro.util.xml.CLDomElement)first;
            }
            return first.getFirstSiblingElmtByTag(aTagName);
        }

        /// <summary>
        /// Same pattern as getFirstChildElmtByTagName, with an added attribute test on the first
        /// child and on the siblings.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.lornetro.util.xml.CLDomElement getFirstChildElmtByTagNameAndAttrib(string aTagName, string aAttributName, string aAttributValue)
        {
            global::com.lornetro.util.xml.CLDomNode first;
            first = getFirstChild();
            if (((first == null)) || first.getNodeType() == 1 && first.getNodeName().Equals(aTagName) && ((global::com.lornetro.util.xml.CLDomElement)first).getAttribute(aAttributName).Equals(aAttributValue))
            {
                return (global::com.lornetro.util.xml.CLDomElement)first;
            }
            return first.getFirstSiblingElmtByTagAndAttrib(aTagName, aAttributName, aAttributValue);
        }

        /// <summary>
        /// Same pattern, testing getAttributeId against aId instead of a named attribute.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.lornetro.util.xml.CLDomElement getFirstChildElmtByTagNameAndId(string aTagName, string aId)
        {
            global::com.lornetro.util.xml.CLDomNode first;
            first = getFirstChild();
            if (((first == null)) || first.getNodeType() == 1 && first.getNodeName().Equals(aTagName) && ((global::com.lornetro.util.xml.CLDomElement)first).getAttributeId().Equals(aId))
            {
                return (global::com.lornetro.util.xml.CLDomElement)first;
            }
            return first.getFirstSiblingElmtByTagAndId(aTagName, aId);
        }

        /// <summary>
        /// No namespaces are kept, so the local name is the full node name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string getLocalName()
        {
            return getNodeName();
        }

        public virtual string getNamespaceURI()
        {
            return EMPTY;
        }

        /// <summary>
        /// Identifier built from the node's class name and object code, meant for telling instances
        /// apart in output.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string getNodeJavaId()
        {
            return global::com.lornetro.util.CStringFacilities.getClasseNameAndCode((object)this);
        }

        public virtual string getPrefix()
        {
            return null;
        }

        /// <summary>
        /// Returns only the first text child's value, not text gathered from deeper nodes.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string getTextContent()
        {
            return getAlwaysTextValue();
        }

        /// <summary>
        /// Returns null both when no table exists yet and when the key is absent.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual object getUserData(string aKey)
        {
            if (pUserdata == null)
            {
                return null;
            }
            return pUserdata.get((object)aKey);
        }

        public virtual bool hasAttributes()
        {
            return false;
        }

        /// <summary>
        /// Not supported; appendChild is the only insertion.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::org.w3c.dom.Node insertBefore(global::org.w3c.dom.Node newChild, global::org.w3c.dom.Node refChild)
        {
            throw this.buildNotSupportedException(this);
        }

        public virtual bool isDefaultNamespace(string namespaceURI)
        {
            return false;
        }

        /// <summary>
        /// Delegates to equals, so the result follows whatever equality the concrete class defines.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool isEqualNode(global::org.w3c.dom.Node aNode)
        {
            return this.equals((object)aNode);
        }

        /// <summary>
        /// Reference comparison with the head of the child list. It is false on an empty node.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        internal virtual bool isFirstChild(global::com.lornetro.util.xml.CLDomNode aNode)
        {
            return this.hasChildNodes() && (object)this.pChildren.getFirst() == (object)aNode;
        }

        /// <summary>
        /// True when the parent is the owner document object itself, meaning this node sits
        /// directly under the document.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual bool isFirstDocumentNode()
        {
            return isOwned() && (object)this.getOwnerDocument() == (object)this.getParentNode();
        }

        /// <summary>
        /// Reference comparison with the tail of the child list. It is false on an empty node.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        internal virtual bool isLastChild(global::com.lornetro.util.xml.CLDomNode aNode)
        {
            return this.hasChildNodes() && (object)this.pChildren.getLast() == (object)aNode;
        }

        /// <summary>
        /// Attribute nodes have type 2.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual bool isNodeAttribut()
        {
            return getNodeType() == 2;
        }

        /// <summary>
        /// Text nodes have type 3; CDATA (4) does not qualify.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual bool isNodeText()
        {
            return getNodeType() == 3;
        }

        /// <summary>
        /// Returns false for every argument, including this node itself.
        /// </summary>
        public virtual bool isSameNode(global::org.w3c.dom.Node other)
        {
            return false;
        }

        public virtual bool isSupported(string feature, string version)
        {
            return false;
        }

        public virtual string lookupNamespaceURI(string prefix)
        {
            return null;
        }

        public virtual string lookupPrefix(string namespaceURI)
        {
            return null;
        }

        public virtual void normalize()
        {
        }

        /// <summary>
        /// Internal counterpart of getPreviousSibling typed as CLDomNodeChildable. It returns null
        /// in the base class.
        /// </summary>
        internal virtual global::com.lornetro.util.xml.CLDomNodeChildable previousSibling()
        {
            return null;
        }

        /// <summary>
        /// Only CDomException is turned into a DOMException, with its short reason code as the DOM
        /// code. Other exceptions, such as a failed cast, pass through unchanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::org.w3c.dom.Node removeChild(global::org.w3c.dom.Node oldChild)
        {
            try
            {
                global::com.lornetro.util.xml.CLDomNode aNewParent;
                aNewParent = removeChild((global::com.lornetro.util.xml.CLDomNode)oldChild);
                return aNewParent;
            }
            catch (global::com.lornetro.util.xml.CDomException e)
            {
                throw new global::org.w3c.dom.DOMException(e.getShortWhy(), e.getMessage());
            }
        }

        /// <summary>
        /// Removes the first text child and returns it. It returns null both when there is none and
        /// when removal throws, because the exception is swallowed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.lornetro.util.xml.CLDomNode removeText()
        {
            var txt = this.getTextNode();
            if (txt != null)
            {
                try
                {
                    global::com.lornetro.util.xml.CLDomNode aNewParent;
                    aNewParent = this.removeChild(txt);
                    return aNewParent;
                }
                catch (global::System.Exception)
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Not supported; remove and append instead.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::org.w3c.dom.Node replaceChild(global::org.w3c.dom.Node newChild, global::org.w3c.dom.Node oldChild)
        {
            throw this.buildNotSupportedException(this);
        }

        /// <summary>
        /// Builds a new CLDomPath for aPath on each call and evaluates it from this node.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.lornetro.util.xml.CLDomNode selectSingleNode(string aPath)
        {
            return new global::com.lornetro.util.xml.CLDomPath(this.pTracer, aPath).execute(this);
        }

        /// <summary>
        /// Writes to aWriter with a default output format.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void serialize(global::java.io.Writer aWriter)
        {
            this.serialize(aWriter, new global::com.lornetro.util.xml.CLDomOutputFormat());
        }

        /// <summary>
        /// Writes a space, the name, an equals sign and the value in double quotes; 32, 61 and 34
        /// are the character codes of space, '=' and '"'. Example: id "a" and value "x" write `
        /// a="x"`. The value is written as given.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void serializeAttribut(global::java.io.Writer aWriter, string aId, string aValue)
        {
            try
            {
                aWriter.write(32);
                aWriter.write(aId);
                aWriter.write(61);
                aWriter.write(34);
                aWriter.write(aValue);
                aWriter.write(34);
            }
            catch (global::System.Exception e)
            {
                // Any write failure is wrapped as CDomException code 106, keeping the cause.
                throw new global::com.lornetro.util.xml.CDomException(106, e);
            }
        }

        /// <summary>
        /// Closing hook for serialization; a no-op unless overridden.
        /// </summary>
        protected internal virtual void serializeEnd(global::java.io.Writer aWriter, global::com.lornetro.util.xml.CLDomOutputFormat aOutputFormat)
        {
        }

        /// <summary>
        /// Hook between the opening and closing parts; a no-op unless overridden.
        /// </summary>
        protected internal virtual void serializeIntermediate(global::java.io.Writer aWriter, global::com.lornetro.util.xml.CLDomOutputFormat aOutputFormat)
        {
        }

        /// <summary>
        /// Ignored by the base node.
        /// </summary>
        public virtual void setNodeValue(string nodeValue)
        {
        }

        /// <summary>
        /// Not supported, since no namespace prefix is kept.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setPrefix(string prefix)
        {
            throw this.buildNotSupportedException(this);
        }

        /// <summary>
        /// Same as setText: it replaces or creates the first text child.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setTextContent(string textContent)
        {
            this.setText(textContent);
        }

        /// <summary>
        /// The handler is not stored or called. put returns the previous value for the key, or
        /// null. java.util.Hashtable throws NullPointerException for a null key or value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual object setUserData(string aKey, object data, global::org.w3c.dom.UserDataHandler handler)
        {
            if (this.pUserdata == null)
            {
                this.pUserdata = new global::java.util.Hashtable();
            }
            return this.pUserdata.put((object)aKey, (object)data);
        }

        /// <summary>
        /// Sets a new owner document and returns the old one. Only this node changes; its children
        /// keep their own document.
        /// </summary>
        internal virtual global::com.lornetro.util.xml.CLDomDocument switchOwnerDocument(global::com.lornetro.util.xml.CLDomDocument aNewDocument)
        {
            var old = pLDomDocument;
            this.pLDomDocument = aNewDocument;
            return old;
        }

        /// <summary>
        /// Starts only the first child, at aLevel + 1. The remaining children are reached only if
        /// that child's traverseNode goes on through traverseSiblingNodes. It returns false when
        /// there are no children.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual bool traverseChildNodes(global::com.lornetro.util.CTraverser aTraverser, int aLevel)
        {
            var traverseSibling = 0;
            if (hasChildNodes())
            {
                traverseSibling = (getFirstChild().traverseNode(aTraverser, aLevel + 1) ? 1 : 0);
            }
            return traverseSibling != 0;
        }

        /// <summary>
        /// Continues with the next sibling at the same aLevel. It returns false when hasNextSibling
        /// is false, which is always the case in the base class.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual bool traverseSiblingNodes(global::com.lornetro.util.CTraverser aTraverser, int aLevel)
        {
            var traverseSibling = 0;
            if (hasNextSibling())
            {
                traverseSibling = (getNextSibling().traverseNode(aTraverser, aLevel) ? 1 : 0);
            }
            return traverseSibling != 0;
        }

        /// <summary>
        /// Explicit W3C Node implementations forward to the typed public methods, so overrides of
        /// those methods also apply through the interface.
        /// </summary>
        org.w3c.dom.Node org.w3c.dom.Node.getParentNode()=>getParentNode();
        org.w3c.dom.NodeList org.w3c.dom.Node.getChildNodes()=>getChildNodes();
        org.w3c.dom.Node org.w3c.dom.Node.getFirstChild()=>getFirstChild();
        org.w3c.dom.Node org.w3c.dom.Node.getLastChild()=>getLastChild();
        org.w3c.dom.Node org.w3c.dom.Node.getPreviousSibling()=>getPreviousSibling();
        org.w3c.dom.Node org.w3c.dom.Node.getNextSibling()=>getNextSibling();
        org.w3c.dom.Document org.w3c.dom.Node.getOwnerDocument()=>getOwnerDocument();
        org.w3c.dom.Node org.w3c.dom.Node.cloneNode(bool deep)=>cloneNode(deep);
    }
}
