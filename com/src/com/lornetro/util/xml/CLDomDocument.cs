/*
 * Implements a document node for the package's own DOM tree, answering the org.w3c.dom Document
 * interface on top of CLDomNode. Searching, dumping and importing all work the same way: a
 * CTraverser helper (an element finder, a dumper or a document switcher) is handed to
 * traverseNode, which visits this node and then its children, and the helper's collected result is
 * read afterwards. A CException from such a traversal is traced on pTracer and turned into null,
 * an empty list or a fallback node rather than thrown to the caller. Node factories bind new nodes
 * to this document, while many Document members either throw the not-supported exception or return
 * null or false.
 */
namespace com.lornetro.util.xml
{
    using System;
    using global::com.lornetro.tracecli;
    using global::com.lornetro.util;
    using global::java.io;
    using global::java.lang;
    using global::org.w3c.dom;

    public class CLDomDocument : CLDomNode, global::org.w3c.dom.Document, global::org.w3c.dom.Node, global::org.w3c.dom.DocumentFragment, global::com.lornetro.util.IDescriber, global::com.lornetro.tracecli.ITraceDescriber
    {
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void rk()
        {
        }

        /// <summary>
        /// Pieces of the XML declaration that serializeStart writes: the prefix, then each enabled
        /// attribute through serializeAttribut under these names, then the suffix.
        /// </summary>
        private const string XML_DEF_PREFIX = @"<?xml";
        private const string XML_DEF_SUFFIX = @" ?>";
        private const string XML_ID_ENCODING = @"encoding";
        private const string XML_ID_STANDALONE = @"standalone";
        private const string XML_ID_VERSION = @"version";

        /// <summary>
        /// Takes the tracer from CTracerNull.getInstance, so a document can be built by callers
        /// that have no tracer of their own.
        /// </summary>
        public CLDomDocument()
            : this(global::com.lornetro.tracecli.CTracerNull.getInstance())
        {
        }

        /// <summary>
        /// The element receives this document in its constructor but is not placed in the tree
        /// until it is appended somewhere.
        /// </summary>
        public virtual global::com.lornetro.util.xml.CLDomElement createElement(string aTagName) => new global::com.lornetro.util.xml.CLDomElement(this, aTagName);

        public override global::com.lornetro.util.xml.CLDomNode appendChild(global::com.lornetro.util.xml.CLDomNode aNode)
        {
            try
            {
                // Through this method a document accepts a single child: once any child exists,
                // CDomException 107 is raised and caught below, so a second node is not attached.
                if (hasChildNodes())
                    throw new global::com.lornetro.util.xml.CDomException(107);
                base.appendChild(aNode);
            }
            catch (global::com.lornetro.util.xml.CDomException exception)
            {
                // The refusal is only traced, not rethrown, and aNode is returned either way, so
                // the return value does not show whether the node was attached.
                pTracer.trace((object)this, "appendChild", (global::System.Exception)exception);
            }
            return aNode;
        }

        public virtual string dump()
        {
            global::com.lornetro.util.xml.CLDomDocumentDumper dumper;
            dumper = new global::com.lornetro.util.xml.CLDomDocumentDumper(pTracer);
            try
            {
                // The dumper returns false for every node, which traverseNode takes as a request
                // to descend, so the whole tree is written.
                traverseNode((global::com.lornetro.util.CTraverser)dumper, 0);
            }
            catch (global::com.lornetro.util.CException exception)
            {
                // A failed traversal is not rethrown; the exception is stored so getDump appends
                // its short description after the text produced so far.
                dumper.setException(exception);
            }
            return dumper.getDump();
        }

        public virtual global::com.lornetro.util.xml.CLDomElement getFirstElementById(string aElementId)
        {
            global::com.lornetro.util.xml.CLDomElementFinder elmtFinder;
            try
            {
                // A null tag name is passed with the id, and the finder's recorded element is
                // returned; a CException from the walk is traced below and gives null.
                elmtFinder = new global::com.lornetro.util.xml.CLDomElementFinder(pTracer, (string)null, aElementId);
                traverseNode((global::com.lornetro.util.CTraverser)elmtFinder, 0);
                return elmtFinder.getFoundElement();
            }
            catch (global::com.lornetro.util.CException exception)
            {
                pTracer.trace((object)this, "getFirstElementById", (global::System.Exception)exception);
                return null;
            }
        }

        public CLDomDocument(global::com.lornetro.tracecli.ITracer aTracer)
            : base(aTracer, global::org.w3c.dom.Node.DOCUMENT_NODE)
        {
        }

        /// <summary>
        /// For the document fragment, which is a document of another node type.
        /// </summary>
        protected internal CLDomDocument(global::com.lornetro.tracecli.ITracer aTracer, short aNodeType)
            : base(aTracer, aNodeType)
        {
        }

        public virtual global::com.lornetro.util.xml.CLDomNodeList getElementsByTagName(string aTagName)
        {
            global::com.lornetro.util.xml.CLDomElementFinder elmtFinder;
            try
            {
                // The finder fills the fresh list passed in, and that same list is returned, so
                // each call yields a new list.
                elmtFinder = new global::com.lornetro.util.xml.CLDomElementFinder(pTracer, aTagName, new global::com.lornetro.util.xml.CLDomNodeList(pTracer));
                traverseNode((global::com.lornetro.util.CTraverser)elmtFinder, 0);
                return elmtFinder.getNodeList();
            }
            catch (global::com.lornetro.util.CException exception)
            {
                pTracer.trace((object)this, "getElementsByTagName", (global::System.Exception)exception);
                // On failure an empty list is returned instead of null, which lets
                // getFirstElementByTagName call getLength without a null check.
                return new global::com.lornetro.util.xml.CLDomNodeList(pTracer);
            }
        }

        public virtual global::com.lornetro.util.xml.CLDomElement getFirstElementByTagName(string aTagName)
        {
            global::com.lornetro.util.xml.CLDomElement element;
            global::org.w3c.dom.NodeList nodeList;
            // Collects every match in one full traversal and keeps only the first; for example,
            // with no matching element getLength is 0 and null is returned, otherwise item 0 is
            // the first match in traversal order.
            nodeList = getElementsByTagName(aTagName);
            if (nodeList.getLength() == 0)
                return (global::com.lornetro.util.xml.CLDomElement)null;
            element = (global::com.lornetro.util.xml.CLDomElement)nodeList.item(0);
            return element;
        }

        public virtual global::com.lornetro.util.xml.CLDomElement getFirstElementByTagNameAndAttr(string aTagName, string aAttribuName, string aAttributeValue)
        {
            global::com.lornetro.util.xml.CLDomElementFinder elmtFinder;
            try
            {
                // Matches on the tag name plus one attribute name and value;
                // getFirstElementByTagNameAndId reuses this with the attribute name id.
                elmtFinder = new global::com.lornetro.util.xml.CLDomElementFinder(pTracer, aTagName, aAttribuName, aAttributeValue);
                traverseNode((global::com.lornetro.util.CTraverser)elmtFinder, 0);
                return elmtFinder.getFoundElement();
            }
            catch (global::com.lornetro.util.CException exception)
            {
                pTracer.trace((object)this, "getFirstElementByTagNameAndAttr", (global::System.Exception)exception);
                return null;
            }
        }

        /// <summary>
        /// Taken as the first child element; since appendChild on the document refuses a second
        /// child, this is normally the single root element.
        /// </summary>
        public virtual global::com.lornetro.util.xml.CLDomElement getDocumentElement() => getFirstChildElmt();

        public virtual global::com.lornetro.util.xml.CLDomNode importNode(global::com.lornetro.util.xml.CLDomNode aImportedNode) => importNode(aImportedNode, true);

        public override bool traverseNode(global::com.lornetro.util.CTraverser aTraverser, int aLevel)
        {
            bool continueTraverse;
            // The traverser sees the document itself at aLevel before any of its children.
            continueTraverse = aTraverser.doWhenTraverse((object)this, aLevel);
            // An exception recorded by the traverser during the visit is rethrown here, which ends
            // the walk before the children and reaches the catch blocks of the calling search,
            // dump or import methods.
            if (aTraverser.hasException())
            {
                aTraverser.throwException();
            }
            // A false result means descend: the children are walked and their result is returned,
            // while a true result skips the children and is returned unchanged.
            if (!continueTraverse)
            {
                continueTraverse = traverseChildNodes(aTraverser, aLevel);
            }
            return continueTraverse;
        }

        public virtual global::com.lornetro.util.xml.CLDomNode importNode(global::com.lornetro.util.xml.CLDomNode aImportedNode, bool deep)
        {
            global::com.lornetro.util.xml.CLDomNode importedNode;
            // The source is deep-cloned and only the copy is walked by a CLDomDocumentSwitcher
            // given this document, so the original tree is not touched.
            importedNode = aImportedNode.cloneNode(true);
            try
            {
                importedNode.traverseNode((global::com.lornetro.util.CTraverser)(new global::com.lornetro.util.xml.CLDomDocumentSwitcher(pTracer, this)), 0);
                return importedNode;
            }
            catch (global::com.lornetro.util.CException exception)
            {
                pTracer.trace((object)this, "importNode", (global::System.Exception)exception);
                // If switching fails, the exception's description is returned inside a node built
                // by CLDomNodeFacotory for getOwnerDocument(), so the caller receives a node in
                // place of the import rather than an exception.
                return global::com.lornetro.util.xml.CLDomNodeFacotory.newNode(getOwnerDocument(), 3, (string)null, exception.toStringDescr());
            }
        }

        public virtual global::com.lornetro.util.xml.CLDomElement getElementById(string aElementId) => getFirstElementById(aElementId);

        public virtual global::com.lornetro.util.xml.CLDomText createTextNode(string aText) => new global::com.lornetro.util.xml.CLDomText(this, aText);

        public virtual global::org.w3c.dom.Node adoptNode(global::org.w3c.dom.Node source)
        {
            // Adoption, attribute creation, namespace-aware creation, entity references,
            // processing instructions, renaming and setting the standalone flag or version all
            // throw the exception built by buildNotSupportedException.
            throw buildNotSupportedException(this);
        }

        public virtual global::org.w3c.dom.Attr createAttribute(string name)
        {
            throw buildNotSupportedException(this);
        }

        public virtual global::org.w3c.dom.Attr createAttributeNS(string namespaceURI, string qualifiedName)
        {
            throw buildNotSupportedException(this);
        }

        public virtual global::org.w3c.dom.CDATASection createCDATASection(string data) => new global::com.lornetro.util.xml.CLDomCData(this, data);

        public virtual global::org.w3c.dom.Comment createComment(string data) => new global::com.lornetro.util.xml.CLDomComment(this, data);

        public virtual global::org.w3c.dom.DocumentFragment createDocumentFragment()
        {
            // The fragment is built from the tracer alone; this document is not passed to it.
            return new global::com.lornetro.util.xml.CLDomDocumentFragment(pTracer);
        }

        public virtual global::org.w3c.dom.Element createElementNS(string namespaceURI, string qualifiedName)
        {
            throw buildNotSupportedException(this);
        }

        public virtual global::org.w3c.dom.EntityReference createEntityReference(string name)
        {
            throw buildNotSupportedException(this);
        }

        public virtual global::org.w3c.dom.ProcessingInstruction createProcessingInstruction(string target, string data)
        {
            throw buildNotSupportedException(this);
        }

        /// <summary>
        /// These getters return null or false rather than throwing; the declaration written by
        /// serializeStart takes its values from the CLDomOutputFormat, not from them.
        /// </summary>
        public virtual global::org.w3c.dom.DocumentType getDoctype()
        {
            return null;
        }

        public virtual string getDocumentURI()
        {
            return null;
        }

        public virtual global::org.w3c.dom.DOMConfiguration getDomConfig()
        {
            return null;
        }

        public virtual global::com.lornetro.util.xml.CLDomNodeList getElementsById(string aElementId)
        {
            global::com.lornetro.util.xml.CLDomElementFinder elmtFinder;
            try
            {
                // Like getFirstElementById, but a list is handed to the finder so every element
                // matching the id is collected instead of the first; a failed search yields an
                // empty list.
                elmtFinder = new global::com.lornetro.util.xml.CLDomElementFinder(pTracer, (string)null, aElementId, new global::com.lornetro.util.xml.CLDomNodeList(pTracer));
                traverseNode((global::com.lornetro.util.CTraverser)elmtFinder, 0);
                return elmtFinder.getNodeList();
            }
            catch (global::com.lornetro.util.CException exception)
            {
                pTracer.trace((object)this, "getElementsById", (global::System.Exception)exception);
                return new global::com.lornetro.util.xml.CLDomNodeList(pTracer);
            }
        }

        public virtual global::org.w3c.dom.NodeList getElementsByTagNameNS(string namespaceURI, string localName) => getElementsByTagName(localName);

        public virtual global::com.lornetro.util.xml.CLDomElement getFirstElementByTagNameAndId(string aTagName, string aIdValue) => getFirstElementByTagNameAndAttr(aTagName, "id", aIdValue);

        public virtual global::org.w3c.dom.DOMImplementation getImplementation()
        {
            return null;
        }

        public virtual string getInputEncoding()
        {
            return null;
        }

        public virtual bool getStrictErrorChecking()
        {
            return false;
        }

        public virtual string getXmlEncoding()
        {
            return null;
        }

        public virtual bool getXmlStandalone()
        {
            return false;
        }

        public virtual string getXmlVersion()
        {
            return null;
        }

        public virtual global::org.w3c.dom.Node importNode(global::org.w3c.dom.Node importedNode, bool deep)
        {
            try
            {
                // A node from another DOM implementation fails the cast and surfaces as a
                // DOMException with TYPE_MISMATCH_ERR, the DOM code for an incompatible object
                // type.
                return importNode((global::com.lornetro.util.xml.CLDomNode)importedNode, deep);
            }
            catch (global::System.InvalidCastException exception)
            {
                throw new global::org.w3c.dom.DOMException(global::org.w3c.dom.DOMException.TYPE_MISMATCH_ERR, exception.Message);
            }
        }

        public virtual void normalizeDocument()
        {
        }

        public virtual global::org.w3c.dom.Node renameNode(global::org.w3c.dom.Node n, string namespaceURI, string qualifiedName)
        {
            throw buildNotSupportedException(this);
        }

        protected internal override void serializeStart(global::java.io.Writer aWriter, global::com.lornetro.util.xml.CLDomOutputFormat aOutputFormat)
        {
            try
            {
                // Nothing is written when the format omits the declaration; otherwise the output
                // is the prefix, each enabled attribute, then the suffix.
                if (!aOutputFormat.getOmitXMLDeclaration())
                {
                    aWriter.write(XML_DEF_PREFIX);
                    if (aOutputFormat.getWithVersion())
                    {
                        serializeAttribut(aWriter, XML_ID_VERSION, aOutputFormat.getVersion());
                    }
                    if (aOutputFormat.getWithVersion())
                    {
                        serializeAttribut(aWriter, XML_ID_ENCODING, aOutputFormat.getEncoding());
                    }
                    if (aOutputFormat.getWithStandalone())
                    {
                        serializeAttribut(aWriter, XML_ID_STANDALONE, aOutputFormat.getStandalone());
                    }
                    aWriter.write(XML_DEF_SUFFIX);
                }
            }
            catch (global::System.Exception exception)
            {
                // Any failure while writing, including an IOException from the Writer, is rethrown
                // as CDomException 106 with the cause kept.
                throw new global::com.lornetro.util.xml.CDomException(106, exception);
            }
        }

        public virtual void setDocumentURI(string documentURI)
        {
        }

        public virtual void setStrictErrorChecking(bool strictErrorChecking)
        {
        }

        public virtual void setXmlStandalone(bool xmlStandalone)
        {
            throw buildNotSupportedException(this);
        }

        public virtual void setXmlVersion(string xmlVersion)
        {
            throw buildNotSupportedException(this);
        }

        /// <summary>
        /// These explicit Document implementations forward to the public virtual methods that
        /// return the narrower CLDom types, so callers holding a Document reach the same code,
        /// including any subclass override.
        /// </summary>
        global::org.w3c.dom.Element global::org.w3c.dom.Document.getDocumentElement()
        {
            return getDocumentElement();
        }

        global::org.w3c.dom.Element global::org.w3c.dom.Document.createElement(string aTagName)
        {
            return createElement(aTagName);
        }

        global::org.w3c.dom.Text global::org.w3c.dom.Document.createTextNode(string aText)
        {
            return createTextNode(aText);
        }

        global::org.w3c.dom.NodeList global::org.w3c.dom.Document.getElementsByTagName(string aTagName)
        {
            return getElementsByTagName(aTagName);
        }

        global::org.w3c.dom.Element global::org.w3c.dom.Document.getElementById(string aElementId)
        {
            return getElementById(aElementId);
        }
    }
}
