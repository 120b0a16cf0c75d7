// Stand-in for the Java class library's DOM implementation (the org.w3c.dom nodes that
// javax.xml.parsers.DocumentBuilder hands out): org.w3c.dom nodes wrapping System.Xml nodes.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;

namespace org.w3c.dom
{
    /// <summary>Wraps System.Xml nodes as org.w3c.dom nodes; one wrapper per XmlNode.</summary>
    public static class XmlDom
    {
        private static readonly ConditionalWeakTable<XmlNode, XNode> sWrappers = new ConditionalWeakTable<XmlNode, XNode>();

        public static Node wrap(XmlNode aNode)
        {
            if (aNode == null) return null;
            return sWrappers.GetValue(aNode, Create);
        }

        private static XNode Create(XmlNode n)
        {
            switch (n.NodeType)
            {
                case XmlNodeType.Document: return new XDocument((XmlDocument)n);
                case XmlNodeType.Element: return new XElement((XmlElement)n);
                case XmlNodeType.Attribute: return new XAttr((XmlAttribute)n);
                case XmlNodeType.CDATA: return new XCData((XmlCharacterData)n);
                case XmlNodeType.Text:
                case XmlNodeType.Whitespace:
                case XmlNodeType.SignificantWhitespace: return new XText((XmlCharacterData)n);
                case XmlNodeType.Comment: return new XComment((XmlCharacterData)n);
                case XmlNodeType.ProcessingInstruction: return new XProcessingInstruction((XmlProcessingInstruction)n);
                case XmlNodeType.DocumentFragment: return new XDocumentFragment(n);
                case XmlNodeType.DocumentType: return new XDocumentType((XmlDocumentType)n);
                case XmlNodeType.EntityReference: return new XEntityReference(n);
                default: return new XNode(n);
            }
        }

        /// <summary>The XmlNode behind a node of this DOM, or null for nodes of another DOM.</summary>
        public static XmlNode unwrap(Node aNode)
        {
            return (aNode as XNode)?.pNode;
        }

        internal static XmlNode Own(Node aNode)
        {
            if (aNode == null) return null;
            XmlNode n = unwrap(aNode);
            if (n == null) throw new DOMException(DOMException.WRONG_DOCUMENT_ERR, "A node is used in a different document than the one that created it.");
            return n;
        }

        internal static string Null(string s)
        {
            return string.IsNullOrEmpty(s) ? null : s;
        }

        internal static short TypeOf(XmlNode n)
        {
            switch (n.NodeType)
            {
                case XmlNodeType.Element: return Node.ELEMENT_NODE;
                case XmlNodeType.Attribute: return Node.ATTRIBUTE_NODE;
                case XmlNodeType.Text:
                case XmlNodeType.Whitespace:
                case XmlNodeType.SignificantWhitespace: return Node.TEXT_NODE;
                case XmlNodeType.CDATA: return Node.CDATA_SECTION_NODE;
                case XmlNodeType.EntityReference: return Node.ENTITY_REFERENCE_NODE;
                case XmlNodeType.Entity: return Node.ENTITY_NODE;
                case XmlNodeType.Comment: return Node.COMMENT_NODE;
                case XmlNodeType.Document: return Node.DOCUMENT_NODE;
                case XmlNodeType.DocumentType: return Node.DOCUMENT_TYPE_NODE;
                case XmlNodeType.DocumentFragment: return Node.DOCUMENT_FRAGMENT_NODE;
                case XmlNodeType.Notation: return Node.NOTATION_NODE;
                default: return Node.PROCESSING_INSTRUCTION_NODE;
            }
        }

        internal static T Run<T>(Func<T> aAction, short aCode = DOMException.HIERARCHY_REQUEST_ERR)
        {
            try
            {
                return aAction();
            }
            catch (ArgumentOutOfRangeException e)
            {
                throw new DOMException(DOMException.INDEX_SIZE_ERR, e.Message);
            }
            catch (ArgumentException e)
            {
                throw new DOMException(aCode, e.Message);
            }
            catch (InvalidOperationException e)
            {
                throw new DOMException(aCode, e.Message);
            }
            catch (XmlException e)
            {
                throw new DOMException(DOMException.INVALID_CHARACTER_ERR, e.Message);
            }
        }

        /// <summary>Copies a node of any org.w3c.dom implementation into aDoc.</summary>
        public static XmlNode import(XmlDocument aDoc, Node aNode, bool aDeep)
        {
            XmlNode own = unwrap(aNode);
            if (own != null)
            {
                // Importing a whole document copies its root element here, or gives an empty
                // fragment when there is no root. Java's importNode instead throws
                // NOT_SUPPORTED_ERR for any DOCUMENT_NODE.
                return own.NodeType == XmlNodeType.Document
                    ? (((XmlDocument)own).DocumentElement == null ? aDoc.CreateDocumentFragment() : aDoc.ImportNode(((XmlDocument)own).DocumentElement, aDeep))
                    : aDoc.ImportNode(own, aDeep);
            }
            XmlNode result;
            switch (aNode.getNodeType())
            {
                case Node.ELEMENT_NODE:
                    // An element from another implementation is rebuilt from its qualified name
                    // only, without namespaces, and its attributes are copied the same way. Java's
                    // importNode keeps the namespace URI and local name of the element and of each
                    // attribute.
                    XmlElement elt = aDoc.CreateElement(aNode.getNodeName());
                    NamedNodeMap attrs = aNode.getAttributes();
                    if (attrs != null)
                    {
                        for (int i = 0; i < attrs.getLength(); i++)
                        {
                            Node a = attrs.item(i);
                            elt.SetAttribute(a.getNodeName(), a.getNodeValue());
                        }
                    }
                    result = elt;
                    break;
                case Node.ATTRIBUTE_NODE:
                    XmlAttribute attr = aDoc.CreateAttribute(aNode.getNodeName());
                    attr.Value = aNode.getNodeValue();
                    return attr;
                case Node.TEXT_NODE: return aDoc.CreateTextNode(aNode.getNodeValue());
                case Node.CDATA_SECTION_NODE: return aDoc.CreateCDataSection(aNode.getNodeValue());
                case Node.COMMENT_NODE: return aDoc.CreateComment(aNode.getNodeValue());
                case Node.PROCESSING_INSTRUCTION_NODE: return aDoc.CreateProcessingInstruction(aNode.getNodeName(), aNode.getNodeValue());
                case Node.DOCUMENT_NODE:
                case Node.DOCUMENT_FRAGMENT_NODE:
                    result = aDoc.CreateDocumentFragment();
                    break;
                default:
                    throw new DOMException(DOMException.NOT_SUPPORTED_ERR, "Cannot import node type " + aNode.getNodeType());
            }
            if (aDeep)
            {
                for (Node child = aNode.getFirstChild(); child != null; child = child.getNextSibling())
                {
                    if (child.getNodeType() != Node.DOCUMENT_TYPE_NODE)
                    {
                        result.AppendChild(import(aDoc, child, true));
                    }
                }
            }
            return result;
        }
    }

    internal class XNode : Node
    {
        internal readonly XmlNode pNode;
        private Dictionary<string, object> pUserData;

        internal XNode(XmlNode aNode)
        {
            this.pNode = aNode;
        }

        public virtual string getNodeName()
        {
            return getNodeType() == Node.TEXT_NODE ? "#text" : pNode.Name;
        }

        public virtual string getNodeValue()
        {
            return pNode.Value;
        }

        public virtual void setNodeValue(string nodeValue)
        {
            switch (pNode.NodeType)
            {
                case XmlNodeType.Element:
                case XmlNodeType.Document:
                case XmlNodeType.DocumentFragment:
                case XmlNodeType.DocumentType:
                case XmlNodeType.EntityReference:
                case XmlNodeType.Entity:
                case XmlNodeType.Notation:
                    return;
            }
            XmlDom.Run(() => pNode.Value = nodeValue, DOMException.NO_MODIFICATION_ALLOWED_ERR);
        }

        public virtual short getNodeType()
        {
            return XmlDom.TypeOf(pNode);
        }

        public virtual Node getParentNode()
        {
            return XmlDom.wrap(pNode.ParentNode);
        }

        public virtual NodeList getChildNodes()
        {
            return new XNodeList(pNode.ChildNodes);
        }

        public virtual Node getFirstChild()
        {
            return XmlDom.wrap(pNode.FirstChild);
        }

        public virtual Node getLastChild()
        {
            return XmlDom.wrap(pNode.LastChild);
        }

        public virtual Node getPreviousSibling()
        {
            return XmlDom.wrap(pNode.PreviousSibling);
        }

        public virtual Node getNextSibling()
        {
            return XmlDom.wrap(pNode.NextSibling);
        }

        public virtual NamedNodeMap getAttributes()
        {
            return pNode.Attributes == null ? null : new XNamedNodeMap(pNode.Attributes);
        }

        public virtual Document getOwnerDocument()
        {
            return (Document)XmlDom.wrap(pNode.OwnerDocument);
        }

        public virtual Node insertBefore(Node newChild, Node refChild)
        {
            XmlNode child = XmlDom.Own(newChild);
            XmlNode reference = XmlDom.Own(refChild);
            if (reference != null && reference.ParentNode != pNode)
            {
                throw new DOMException(DOMException.NOT_FOUND_ERR, "The reference node is not a child of this node.");
            }
            XmlDom.Run(() => pNode.InsertBefore(child, reference), Code(child));
            return newChild;
        }

        public virtual Node replaceChild(Node newChild, Node oldChild)
        {
            XmlNode child = XmlDom.Own(newChild);
            XmlNode old = XmlDom.Own(oldChild);
            if (old == null || old.ParentNode != pNode)
            {
                throw new DOMException(DOMException.NOT_FOUND_ERR, "The node to replace is not a child of this node.");
            }
            XmlDom.Run(() => pNode.ReplaceChild(child, old), Code(child));
            return oldChild;
        }

        public virtual Node removeChild(Node oldChild)
        {
            XmlNode old = XmlDom.Own(oldChild);
            if (old == null || old.ParentNode != pNode)
            {
                throw new DOMException(DOMException.NOT_FOUND_ERR, "The node to remove is not a child of this node.");
            }
            XmlDom.Run(() => pNode.RemoveChild(old), DOMException.NOT_FOUND_ERR);
            return oldChild;
        }

        public virtual Node appendChild(Node newChild)
        {
            XmlNode child = XmlDom.Own(newChild);
            XmlDom.Run(() => pNode.AppendChild(child), Code(child));
            return newChild;
        }

        private short Code(XmlNode aChild)
        {
            XmlDocument doc = pNode as XmlDocument ?? pNode.OwnerDocument;
            XmlDocument childDoc = aChild as XmlDocument ?? aChild?.OwnerDocument;
            return doc != childDoc ? DOMException.WRONG_DOCUMENT_ERR : DOMException.HIERARCHY_REQUEST_ERR;
        }

        public virtual bool hasChildNodes()
        {
            return pNode.HasChildNodes;
        }

        public virtual Node cloneNode(bool deep)
        {
            return XmlDom.wrap(pNode.CloneNode(deep));
        }

        public virtual void normalize()
        {
            pNode.Normalize();
        }

        public virtual bool isSupported(string feature, string version)
        {
            return pNode.Supports(feature, version);
        }

        public virtual string getNamespaceURI()
        {
            return XmlDom.Null(pNode.NamespaceURI);
        }

        public virtual string getPrefix()
        {
            return XmlDom.Null(pNode.Prefix);
        }

        public virtual void setPrefix(string prefix)
        {
            XmlDom.Run(() => pNode.Prefix = prefix ?? "", DOMException.NAMESPACE_ERR);
        }

        public virtual string getLocalName()
        {
            return pNode.NodeType == XmlNodeType.Element || pNode.NodeType == XmlNodeType.Attribute ? pNode.LocalName : null;
        }

        public virtual bool hasAttributes()
        {
            return pNode.Attributes != null && pNode.Attributes.Count > 0;
        }

        public virtual string getBaseURI()
        {
            return XmlDom.Null(pNode.BaseURI);
        }

        public virtual short compareDocumentPosition(Node other)
        {
            XmlNode o = XmlDom.unwrap(other);
            if (o == pNode) return 0;
            if (o == null || Root(o) != Root(pNode))
            {
                return (short)(Node.DOCUMENT_POSITION_DISCONNECTED | Node.DOCUMENT_POSITION_IMPLEMENTATION_SPECIFIC);
            }
            List<XmlNode> mine = Ancestors(pNode), theirs = Ancestors(o);
            int i = 0;
            while (i < mine.Count && i < theirs.Count && mine[i] == theirs[i]) i++;
            if (i == mine.Count) return (short)(Node.DOCUMENT_POSITION_CONTAINED_BY | Node.DOCUMENT_POSITION_FOLLOWING);
            if (i == theirs.Count) return (short)(Node.DOCUMENT_POSITION_CONTAINS | Node.DOCUMENT_POSITION_PRECEDING);
            for (XmlNode n = mine[i].NextSibling; n != null; n = n.NextSibling)
            {
                if (n == theirs[i]) return Node.DOCUMENT_POSITION_FOLLOWING;
            }
            return Node.DOCUMENT_POSITION_PRECEDING;
        }

        private static XmlNode Root(XmlNode n)
        {
            XmlNode up = n is XmlAttribute a ? a.OwnerElement ?? n : n;
            while (up.ParentNode != null) up = up.ParentNode;
            return up;
        }

        private static List<XmlNode> Ancestors(XmlNode n)
        {
            var list = new List<XmlNode>();
            for (XmlNode up = n; up != null; up = up is XmlAttribute a ? a.OwnerElement : up.ParentNode) list.Insert(0, up);
            return list;
        }

        public virtual string getTextContent()
        {
            switch (pNode.NodeType)
            {
                case XmlNodeType.Document:
                case XmlNodeType.DocumentType:
                case XmlNodeType.Notation:
                    return null;
            }
            return pNode.InnerText;
        }

        public virtual void setTextContent(string textContent)
        {
            switch (pNode.NodeType)
            {
                case XmlNodeType.Document:
                case XmlNodeType.DocumentType:
                case XmlNodeType.Notation:
                    return;
                case XmlNodeType.Element:
                case XmlNodeType.DocumentFragment:
                    pNode.RemoveAll2();
                    if (!string.IsNullOrEmpty(textContent))
                    {
                        pNode.AppendChild(pNode.OwnerDocument.CreateTextNode(textContent));
                    }
                    return;
            }
            setNodeValue(textContent);
        }

        public virtual bool isSameNode(Node other)
        {
            return ReferenceEquals(this, other);
        }

        public virtual string lookupPrefix(string namespaceURI)
        {
            return namespaceURI == null ? null : XmlDom.Null(pNode.GetPrefixOfNamespace(namespaceURI));
        }

        public virtual bool isDefaultNamespace(string namespaceURI)
        {
            return pNode.GetNamespaceOfPrefix("") == (namespaceURI ?? "");
        }

        public virtual string lookupNamespaceURI(string prefix)
        {
            return XmlDom.Null(pNode.GetNamespaceOfPrefix(prefix ?? ""));
        }

        public virtual bool isEqualNode(Node arg)
        {
            XmlNode o = XmlDom.unwrap(arg);
            // Nodes are compared by their serialized OuterXml, so attribute order matters and
            // nodes of another implementation are never equal. Java compares node structure, and
            // treats attribute maps as equal regardless of their order.
            return o != null && o.NodeType == pNode.NodeType && o.OuterXml == pNode.OuterXml;
        }

        public virtual object getFeature(string feature, string version)
        {
            return isSupported(feature, version) ? this : null;
        }

        public virtual object setUserData(string key, object data, UserDataHandler handler)
        {
            if (pUserData == null) pUserData = new Dictionary<string, object>();
            // The handler argument is ignored. Java calls the UserDataHandler when the node is
            // cloned, imported, adopted, renamed or deleted.
            pUserData.TryGetValue(key, out object old);
            if (data == null) pUserData.Remove(key); else pUserData[key] = data;
            return old;
        }

        public virtual object getUserData(string key)
        {
            if (pUserData == null) return null;
            pUserData.TryGetValue(key, out object data);
            return data;
        }

        public override string ToString()
        {
            return "[" + getNodeName() + ": " + (getNodeValue() ?? "null") + "]";
        }
    }

    internal static class XmlNodeExtensions
    {
        /// <summary>Removes the children only (XmlElement.RemoveAll drops the attributes too).</summary>
        internal static void RemoveAll2(this XmlNode n)
        {
            while (n.FirstChild != null) n.RemoveChild(n.FirstChild);
        }
    }

    /// <summary>Lets the parser record what it read from the XML declaration.</summary>
    public interface XDocumentAccess
    {
        void setDeclaration(string aVersion, string aEncoding, bool aStandalone);
        void setInput(string aDocumentURI, string aInputEncoding);
    }

    internal class XDocument : XNode, Document, XDocumentAccess
    {
        private readonly XmlDocument pDoc;
        private string pDocumentURI;
        private bool pStrict = true;
        internal string pInputEncoding;
        internal string pXmlEncoding;
        internal bool pXmlStandalone;
        internal string pXmlVersion = "1.0";

        internal XDocument(XmlDocument aDoc) : base(aDoc)
        {
            this.pDoc = aDoc;
        }

        public override Document getOwnerDocument()
        {
            return null;
        }

        public virtual void setDeclaration(string aVersion, string aEncoding, bool aStandalone)
        {
            pXmlVersion = string.IsNullOrEmpty(aVersion) ? "1.0" : aVersion;
            pXmlEncoding = XmlDom.Null(aEncoding);
            pXmlStandalone = aStandalone;
        }

        public virtual void setInput(string aDocumentURI, string aInputEncoding)
        {
            pDocumentURI = aDocumentURI;
            pInputEncoding = pXmlEncoding ?? aInputEncoding;
        }

        public virtual DocumentType getDoctype()
        {
            return (DocumentType)XmlDom.wrap(pDoc.DocumentType);
        }

        public virtual DOMImplementation getImplementation()
        {
            return XDOMImplementation.INSTANCE;
        }

        public virtual Element getDocumentElement()
        {
            return (Element)XmlDom.wrap(pDoc.DocumentElement);
        }

        public virtual Element createElement(string tagName)
        {
            return (Element)XmlDom.wrap(XmlDom.Run(() => { XmlConvert.VerifyName(tagName); return pDoc.CreateElement(tagName); }, DOMException.INVALID_CHARACTER_ERR));
        }

        public virtual DocumentFragment createDocumentFragment()
        {
            return (DocumentFragment)XmlDom.wrap(pDoc.CreateDocumentFragment());
        }

        public virtual Text createTextNode(string data)
        {
            return (Text)XmlDom.wrap(pDoc.CreateTextNode(data));
        }

        public virtual Comment createComment(string data)
        {
            return (Comment)XmlDom.wrap(pDoc.CreateComment(data));
        }

        public virtual CDATASection createCDATASection(string data)
        {
            return (CDATASection)XmlDom.wrap(pDoc.CreateCDataSection(data));
        }

        public virtual ProcessingInstruction createProcessingInstruction(string target, string data)
        {
            return (ProcessingInstruction)XmlDom.wrap(XmlDom.Run(() => pDoc.CreateProcessingInstruction(target, data), DOMException.INVALID_CHARACTER_ERR));
        }

        public virtual Attr createAttribute(string name)
        {
            return (Attr)XmlDom.wrap(XmlDom.Run(() => { XmlConvert.VerifyName(name); return pDoc.CreateAttribute(name); }, DOMException.INVALID_CHARACTER_ERR));
        }

        public virtual EntityReference createEntityReference(string name)
        {
            return (EntityReference)XmlDom.wrap(XmlDom.Run(() => pDoc.CreateEntityReference(name), DOMException.INVALID_CHARACTER_ERR));
        }

        public virtual NodeList getElementsByTagName(string tagname)
        {
            return new XNodeList(pDoc.GetElementsByTagName(tagname));
        }

        public virtual Node importNode(Node importedNode, bool deep)
        {
            return XmlDom.wrap(XmlDom.Run(() => XmlDom.import(pDoc, importedNode, deep), DOMException.NOT_SUPPORTED_ERR));
        }

        public virtual Element createElementNS(string namespaceURI, string qualifiedName)
        {
            return (Element)XmlDom.wrap(XmlDom.Run(() => pDoc.CreateElement(qualifiedName, namespaceURI ?? ""), DOMException.NAMESPACE_ERR));
        }

        public virtual Attr createAttributeNS(string namespaceURI, string qualifiedName)
        {
            return (Attr)XmlDom.wrap(XmlDom.Run(() => pDoc.CreateAttribute(qualifiedName, namespaceURI ?? ""), DOMException.NAMESPACE_ERR));
        }

        public virtual NodeList getElementsByTagNameNS(string namespaceURI, string localName)
        {
            return new XNodeList(pDoc.GetElementsByTagName(localName, namespaceURI ?? ""));
        }

        public virtual Element getElementById(string elementId)
        {
            return (Element)XmlDom.wrap(pDoc.GetElementById(elementId));
        }

        public virtual string getInputEncoding()
        {
            return pInputEncoding;
        }

        public virtual string getXmlEncoding()
        {
            return pXmlEncoding;
        }

        public virtual bool getXmlStandalone()
        {
            return pXmlStandalone;
        }

        public virtual void setXmlStandalone(bool xmlStandalone)
        {
            pXmlStandalone = xmlStandalone;
        }

        public virtual string getXmlVersion()
        {
            return pXmlVersion;
        }

        public virtual void setXmlVersion(string xmlVersion)
        {
            if (xmlVersion != "1.0" && xmlVersion != "1.1")
            {
                throw new DOMException(DOMException.NOT_SUPPORTED_ERR, "Unsupported XML version " + xmlVersion);
            }
            pXmlVersion = xmlVersion;
        }

        public virtual bool getStrictErrorChecking()
        {
            return pStrict;
        }

        public virtual void setStrictErrorChecking(bool strictErrorChecking)
        {
            // The flag is stored and returned by the getter, but no other member reads it, so
            // every check still runs. In Java, false turns off many of the implementation's error
            // checks.
            pStrict = strictErrorChecking;
        }

        public virtual string getDocumentURI()
        {
            return pDocumentURI;
        }

        public virtual void setDocumentURI(string documentURI)
        {
            pDocumentURI = documentURI;
        }

        public virtual Node adoptNode(Node source)
        {
            XmlNode n = XmlDom.unwrap(source);
            // A Document source gives null here. Java throws NOT_SUPPORTED_ERR for it.
            if (n == null || n is XmlDocument) return null;
            if (n is XmlAttribute a && a.OwnerElement != null) a.OwnerElement.Attributes.Remove(a);
            else n.ParentNode?.RemoveChild(n);
            // A node from another document is detached and then deep-copied, so the caller gets a
            // different node and the source stays orphaned. Java moves the source node itself and
            // returns that same node.
            return n.OwnerDocument == pDoc ? source : XmlDom.wrap(pDoc.ImportNode(n, true));
        }

        public virtual DOMConfiguration getDomConfig()
        {
            // Gives null, unlike Java, which returns the document's DOMConfiguration object.
            return null;
        }

        public virtual void normalizeDocument()
        {
            pDoc.Normalize();
        }

        public virtual Node renameNode(Node n, string namespaceURI, string qualifiedName)
        {
            // Always throws here, unlike Java, which renames element and attribute nodes.
            throw new DOMException(DOMException.NOT_SUPPORTED_ERR, "renameNode is not supported");
        }

        public override string getTextContent()
        {
            return null;
        }
    }

    internal class XDocumentFragment : XNode, DocumentFragment
    {
        internal XDocumentFragment(XmlNode aNode) : base(aNode)
        {
        }
    }

    internal class XEntityReference : XNode, EntityReference
    {
        internal XEntityReference(XmlNode aNode) : base(aNode)
        {
        }
    }

    internal class XElement : XNode, Element
    {
        private readonly XmlElement pElt;

        internal XElement(XmlElement aElt) : base(aElt)
        {
            this.pElt = aElt;
        }

        public virtual string getTagName()
        {
            return pElt.Name;
        }

        public virtual string getAttribute(string name)
        {
            return pElt.GetAttribute(name);
        }

        public virtual void setAttribute(string name, string value)
        {
            XmlDom.Run(() => { XmlConvert.VerifyName(name); pElt.SetAttribute(name, value); return 0; }, DOMException.INVALID_CHARACTER_ERR);
        }

        public virtual void removeAttribute(string name)
        {
            pElt.RemoveAttribute(name);
        }

        public virtual Attr getAttributeNode(string name)
        {
            return (Attr)XmlDom.wrap(pElt.GetAttributeNode(name));
        }

        public virtual Attr setAttributeNode(Attr newAttr)
        {
            XmlAttribute a = (XmlAttribute)XmlDom.Own(newAttr);
            if (a.OwnerElement != null && a.OwnerElement != pElt)
            {
                throw new DOMException(DOMException.INUSE_ATTRIBUTE_ERR, "The attribute is in use by another element.");
            }
            return (Attr)XmlDom.wrap(XmlDom.Run(() => pElt.SetAttributeNode(a), DOMException.WRONG_DOCUMENT_ERR));
        }

        public virtual Attr removeAttributeNode(Attr oldAttr)
        {
            XmlAttribute a = (XmlAttribute)XmlDom.Own(oldAttr);
            if (a.OwnerElement != pElt)
            {
                throw new DOMException(DOMException.NOT_FOUND_ERR, "The attribute is not an attribute of this element.");
            }
            return (Attr)XmlDom.wrap(pElt.RemoveAttributeNode(a));
        }

        public virtual NodeList getElementsByTagName(string name)
        {
            return new XNodeList(pElt.GetElementsByTagName(name));
        }

        public virtual string getAttributeNS(string namespaceURI, string localName)
        {
            return pElt.GetAttribute(localName, namespaceURI ?? "");
        }

        public virtual void setAttributeNS(string namespaceURI, string qualifiedName, string value)
        {
            XmlDom.Run(() =>
            {
                int colon = qualifiedName.IndexOf(':');
                string local = colon < 0 ? qualifiedName : qualifiedName.Substring(colon + 1);
                XmlAttribute a = pElt.GetAttributeNode(local, namespaceURI ?? "");
                if (a == null)
                {
                    a = pElt.OwnerDocument.CreateAttribute(qualifiedName, namespaceURI ?? "");
                    pElt.SetAttributeNode(a);
                }
                a.Value = value;
                return 0;
            }, DOMException.NAMESPACE_ERR);
        }

        public virtual void removeAttributeNS(string namespaceURI, string localName)
        {
            pElt.RemoveAttribute(localName, namespaceURI ?? "");
        }

        public virtual Attr getAttributeNodeNS(string namespaceURI, string localName)
        {
            return (Attr)XmlDom.wrap(pElt.GetAttributeNode(localName, namespaceURI ?? ""));
        }

        public virtual Attr setAttributeNodeNS(Attr newAttr)
        {
            return setAttributeNode(newAttr);
        }

        public virtual NodeList getElementsByTagNameNS(string namespaceURI, string localName)
        {
            return new XNodeList(pElt.GetElementsByTagName(localName, namespaceURI ?? ""));
        }

        public virtual bool hasAttribute(string name)
        {
            return pElt.HasAttribute(name);
        }

        public virtual bool hasAttributeNS(string namespaceURI, string localName)
        {
            return pElt.HasAttribute(localName, namespaceURI ?? "");
        }

        public virtual TypeInfo getSchemaTypeInfo()
        {
            // Gives null here. Java returns a TypeInfo object for elements and attributes.
            return null;
        }

        public virtual void setIdAttribute(string name, bool isId)
        {
            // This only checks that the attribute exists and never marks it as an ID, so
            // getElementById will not find it and isId stays false. Java records the attribute as
            // an ID. The same holds for the NS and node variants below.
            if (!pElt.HasAttribute(name)) throw new DOMException(DOMException.NOT_FOUND_ERR, "No attribute " + name);
        }

        public virtual void setIdAttributeNS(string namespaceURI, string localName, bool isId)
        {
            if (!hasAttributeNS(namespaceURI, localName)) throw new DOMException(DOMException.NOT_FOUND_ERR, "No attribute " + localName);
        }

        public virtual void setIdAttributeNode(Attr idAttr, bool isId)
        {
            if (XmlDom.unwrap(idAttr) is XmlAttribute a && a.OwnerElement == pElt) return;
            throw new DOMException(DOMException.NOT_FOUND_ERR, "The attribute is not an attribute of this element.");
        }
    }

    internal class XAttr : XNode, Attr
    {
        private readonly XmlAttribute pAttr;

        internal XAttr(XmlAttribute aAttr) : base(aAttr)
        {
            this.pAttr = aAttr;
        }

        public virtual string getName()
        {
            return pAttr.Name;
        }

        public virtual bool getSpecified()
        {
            return pAttr.Specified;
        }

        public virtual string getValue()
        {
            return pAttr.Value;
        }

        public virtual void setValue(string value)
        {
            pAttr.Value = value;
        }

        public virtual Element getOwnerElement()
        {
            return (Element)XmlDom.wrap(pAttr.OwnerElement);
        }

        public virtual TypeInfo getSchemaTypeInfo()
        {
            return null;
        }

        public virtual bool isId()
        {
            // This is fixed at false, unlike Java, which gives true for attributes declared as ID
            // or marked through setIdAttribute.
            return false;
        }
    }

    internal class XCharacterData : XNode, CharacterData
    {
        protected readonly XmlCharacterData pData;

        internal XCharacterData(XmlCharacterData aData) : base(aData)
        {
            this.pData = aData;
        }

        public virtual string getData()
        {
            return pData.Data;
        }

        public virtual void setData(string data)
        {
            pData.Data = data;
        }

        public virtual int getLength()
        {
            return pData.Length;
        }

        public virtual string substringData(int offset, int count)
        {
            if (offset < 0 || offset > pData.Length || count < 0) throw new DOMException(DOMException.INDEX_SIZE_ERR, "Index out of range");
            return pData.Data.Substring(offset, Math.Min(count, pData.Length - offset));
        }

        public virtual void appendData(string arg)
        {
            pData.AppendData(arg);
        }

        public virtual void insertData(int offset, string arg)
        {
            XmlDom.Run(() => { pData.InsertData(offset, arg); return 0; });
        }

        public virtual void deleteData(int offset, int count)
        {
            if (offset < 0 || offset > pData.Length || count < 0) throw new DOMException(DOMException.INDEX_SIZE_ERR, "Index out of range");
            pData.DeleteData(offset, Math.Min(count, pData.Length - offset));
        }

        public virtual void replaceData(int offset, int count, string arg)
        {
            if (offset < 0 || offset > pData.Length || count < 0) throw new DOMException(DOMException.INDEX_SIZE_ERR, "Index out of range");
            pData.ReplaceData(offset, Math.Min(count, pData.Length - offset), arg);
        }
    }

    internal class XComment : XCharacterData, Comment
    {
        internal XComment(XmlCharacterData aData) : base(aData)
        {
        }
    }

    internal class XText : XCharacterData, Text
    {
        internal XText(XmlCharacterData aData) : base(aData)
        {
        }

        public virtual Text splitText(int offset)
        {
            if (offset < 0 || offset > pData.Length) throw new DOMException(DOMException.INDEX_SIZE_ERR, "Index out of range");
            string tail = pData.Data.Substring(offset);
            pData.Data = pData.Data.Substring(0, offset);
            XmlNode next = pData is XmlCDataSection ? (XmlNode)pData.OwnerDocument.CreateCDataSection(tail) : pData.OwnerDocument.CreateTextNode(tail);
            pData.ParentNode?.InsertAfter(next, pData);
            return (Text)XmlDom.wrap(next);
        }

        public virtual bool isElementContentWhitespace()
        {
            return pData.NodeType == XmlNodeType.Whitespace;
        }

        private static bool IsText(XmlNode n)
        {
            return n != null && XmlDom.TypeOf(n) is Node.TEXT_NODE or Node.CDATA_SECTION_NODE;
        }

        public virtual string getWholeText()
        {
            XmlNode first = pData;
            while (IsText(first.PreviousSibling)) first = first.PreviousSibling;
            var sb = new System.Text.StringBuilder();
            for (XmlNode n = first; IsText(n); n = n.NextSibling) sb.Append(n.Value);
            return sb.ToString();
        }

        public virtual Text replaceWholeText(string content)
        {
            XmlNode parent = pData.ParentNode;
            if (parent != null)
            {
                while (IsText(pData.PreviousSibling)) parent.RemoveChild(pData.PreviousSibling);
                while (IsText(pData.NextSibling)) parent.RemoveChild(pData.NextSibling);
            }
            if (string.IsNullOrEmpty(content))
            {
                parent?.RemoveChild(pData);
                return null;
            }
            pData.Data = content;
            return this;
        }
    }

    internal class XCData : XText, CDATASection
    {
        internal XCData(XmlCharacterData aData) : base(aData)
        {
        }
    }

    internal class XProcessingInstruction : XNode, ProcessingInstruction
    {
        private readonly XmlProcessingInstruction pPI;

        internal XProcessingInstruction(XmlProcessingInstruction aPI) : base(aPI)
        {
            this.pPI = aPI;
        }

        public virtual string getTarget()
        {
            return pPI.Target;
        }

        public virtual string getData()
        {
            return pPI.Data;
        }

        public virtual void setData(string data)
        {
            pPI.Data = data;
        }
    }

    internal class XDocumentType : XNode, DocumentType
    {
        private readonly XmlDocumentType pType;

        internal XDocumentType(XmlDocumentType aType) : base(aType)
        {
            this.pType = aType;
        }

        public virtual string getName()
        {
            return pType.Name;
        }

        public virtual NamedNodeMap getEntities()
        {
            return new XNamedNodeMap(pType.Entities);
        }

        public virtual NamedNodeMap getNotations()
        {
            return new XNamedNodeMap(pType.Notations);
        }

        public virtual string getPublicId()
        {
            return pType.PublicId;
        }

        public virtual string getSystemId()
        {
            return pType.SystemId;
        }

        public virtual string getInternalSubset()
        {
            return pType.InternalSubset;
        }
    }

    internal class XNodeList : NodeList
    {
        private readonly XmlNodeList pList;

        internal XNodeList(XmlNodeList aList)
        {
            this.pList = aList;
        }

        public virtual Node item(int index)
        {
            return index < 0 || index >= pList.Count ? null : XmlDom.wrap(pList[index]);
        }

        public virtual int getLength()
        {
            return pList.Count;
        }
    }

    /// <summary>A fixed list of nodes (XPath results).</summary>
    public class XmlDomNodeList : NodeList
    {
        private readonly List<Node> pList = new List<Node>();

        public XmlDomNodeList(System.Collections.IEnumerable aNodes)
        {
            foreach (XmlNode n in aNodes) pList.Add(XmlDom.wrap(n));
        }

        public virtual Node item(int index)
        {
            return index < 0 || index >= pList.Count ? null : pList[index];
        }

        public virtual int getLength()
        {
            return pList.Count;
        }
    }

    internal class XNamedNodeMap : NamedNodeMap
    {
        private readonly XmlNamedNodeMap pMap;

        internal XNamedNodeMap(XmlNamedNodeMap aMap)
        {
            this.pMap = aMap;
        }

        public virtual Node getNamedItem(string name)
        {
            return XmlDom.wrap(pMap.GetNamedItem(name));
        }

        public virtual Node setNamedItem(Node arg)
        {
            XmlNode n = XmlDom.Own(arg);
            XmlNode old = pMap.GetNamedItem(n.Name);
            XmlDom.Run(() => pMap.SetNamedItem(n), DOMException.WRONG_DOCUMENT_ERR);
            return old == n ? null : XmlDom.wrap(old);
        }

        public virtual Node removeNamedItem(string name)
        {
            XmlNode old = pMap.RemoveNamedItem(name);
            if (old == null) throw new DOMException(DOMException.NOT_FOUND_ERR, "No item named " + name);
            return XmlDom.wrap(old);
        }

        public virtual Node item(int index)
        {
            return index < 0 || index >= pMap.Count ? null : XmlDom.wrap(pMap.Item(index));
        }

        public virtual int getLength()
        {
            return pMap.Count;
        }

        public virtual Node getNamedItemNS(string namespaceURI, string localName)
        {
            return XmlDom.wrap(pMap.GetNamedItem(localName, namespaceURI ?? ""));
        }

        public virtual Node setNamedItemNS(Node arg)
        {
            XmlNode n = XmlDom.Own(arg);
            XmlNode old = pMap.GetNamedItem(n.LocalName, n.NamespaceURI);
            XmlDom.Run(() => pMap.SetNamedItem(n), DOMException.WRONG_DOCUMENT_ERR);
            return old == n ? null : XmlDom.wrap(old);
        }

        public virtual Node removeNamedItemNS(string namespaceURI, string localName)
        {
            XmlNode old = pMap.RemoveNamedItem(localName, namespaceURI ?? "");
            if (old == null) throw new DOMException(DOMException.NOT_FOUND_ERR, "No item named " + localName);
            return XmlDom.wrap(old);
        }
    }

    internal class XDOMImplementation : DOMImplementation
    {
        internal static readonly XDOMImplementation INSTANCE = new XDOMImplementation();

        public virtual bool hasFeature(string feature, string version)
        {
            // The answer comes from the .NET XmlImplementation, which recognises only the "XML"
            // feature, for versions 1.0 and 2.0. Java also gives true for features such as "Core".
            return new XmlImplementation().HasFeature(feature, version);
        }

        public virtual DocumentType createDocumentType(string qualifiedName, string publicId, string systemId)
        {
            // Always throws here. Java creates a DocumentType that is not attached to any
            // document.
            throw new DOMException(DOMException.NOT_SUPPORTED_ERR, "A document type can only be made inside a document");
        }

        public virtual Document createDocument(string namespaceURI, string qualifiedName, DocumentType doctype)
        {
            // The doctype argument is ignored. Java inserts it as the new document's first child.
            var doc = new XmlDocument();
            if (qualifiedName != null)
            {
                doc.AppendChild(doc.CreateElement(qualifiedName, namespaceURI ?? ""));
            }
            return (Document)XmlDom.wrap(doc);
        }

        public virtual object getFeature(string feature, string version)
        {
            return hasFeature(feature, version) ? this : null;
        }
    }
}
