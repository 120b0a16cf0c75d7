// Stand-in for the org.w3c.dom interfaces of the Java class library (as IKVM exposes them: Java
// interfaces, constants also in a nested __Fields class). The working DOM over System.Xml is in
// XmlDom.cs.
namespace org.w3c.dom
{
    public interface Node
    {
        string getNodeName();
        string getNodeValue();
        void setNodeValue(string nodeValue);
        short getNodeType();
        Node getParentNode();
        NodeList getChildNodes();
        Node getFirstChild();
        Node getLastChild();
        Node getPreviousSibling();
        Node getNextSibling();
        NamedNodeMap getAttributes();
        Document getOwnerDocument();
        Node insertBefore(Node newChild, Node refChild);
        Node replaceChild(Node newChild, Node oldChild);
        Node removeChild(Node oldChild);
        Node appendChild(Node newChild);
        bool hasChildNodes();
        Node cloneNode(bool deep);
        void normalize();
        bool isSupported(string feature, string version);
        string getNamespaceURI();
        string getPrefix();
        void setPrefix(string prefix);
        string getLocalName();
        bool hasAttributes();
        string getBaseURI();
        short compareDocumentPosition(Node other);
        string getTextContent();
        void setTextContent(string textContent);
        bool isSameNode(Node other);
        string lookupPrefix(string namespaceURI);
        bool isDefaultNamespace(string namespaceURI);
        string lookupNamespaceURI(string prefix);
        bool isEqualNode(Node arg);
        object getFeature(string feature, string version);
        object setUserData(string key, object data, UserDataHandler handler);
        object getUserData(string key);

        public const short ELEMENT_NODE = 1;
        public const short ATTRIBUTE_NODE = 2;
        public const short TEXT_NODE = 3;
        public const short CDATA_SECTION_NODE = 4;
        public const short ENTITY_REFERENCE_NODE = 5;
        public const short ENTITY_NODE = 6;
        public const short PROCESSING_INSTRUCTION_NODE = 7;
        public const short COMMENT_NODE = 8;
        public const short DOCUMENT_NODE = 9;
        public const short DOCUMENT_TYPE_NODE = 10;
        public const short DOCUMENT_FRAGMENT_NODE = 11;
        public const short NOTATION_NODE = 12;
        public const short DOCUMENT_POSITION_DISCONNECTED = 1;
        public const short DOCUMENT_POSITION_PRECEDING = 2;
        public const short DOCUMENT_POSITION_FOLLOWING = 4;
        public const short DOCUMENT_POSITION_CONTAINS = 8;
        public const short DOCUMENT_POSITION_CONTAINED_BY = 16;
        public const short DOCUMENT_POSITION_IMPLEMENTATION_SPECIFIC = 32;

        public static class __Fields
        {
            public const short ELEMENT_NODE = 1;
            public const short ATTRIBUTE_NODE = 2;
            public const short TEXT_NODE = 3;
            public const short CDATA_SECTION_NODE = 4;
            public const short ENTITY_REFERENCE_NODE = 5;
            public const short ENTITY_NODE = 6;
            public const short PROCESSING_INSTRUCTION_NODE = 7;
            public const short COMMENT_NODE = 8;
            public const short DOCUMENT_NODE = 9;
            public const short DOCUMENT_TYPE_NODE = 10;
            public const short DOCUMENT_FRAGMENT_NODE = 11;
            public const short NOTATION_NODE = 12;
            public const short DOCUMENT_POSITION_DISCONNECTED = 1;
            public const short DOCUMENT_POSITION_PRECEDING = 2;
            public const short DOCUMENT_POSITION_FOLLOWING = 4;
            public const short DOCUMENT_POSITION_CONTAINS = 8;
            public const short DOCUMENT_POSITION_CONTAINED_BY = 16;
            public const short DOCUMENT_POSITION_IMPLEMENTATION_SPECIFIC = 32;
        }
    }

    public interface NodeList
    {
        Node item(int index);
        int getLength();
    }

    public interface NamedNodeMap
    {
        Node getNamedItem(string name);
        Node setNamedItem(Node arg);
        Node removeNamedItem(string name);
        Node item(int index);
        int getLength();
        Node getNamedItemNS(string namespaceURI, string localName);
        Node setNamedItemNS(Node arg);
        Node removeNamedItemNS(string namespaceURI, string localName);
    }

    public interface Document : Node
    {
        DocumentType getDoctype();
        DOMImplementation getImplementation();
        Element getDocumentElement();
        Element createElement(string tagName);
        DocumentFragment createDocumentFragment();
        Text createTextNode(string data);
        Comment createComment(string data);
        CDATASection createCDATASection(string data);
        ProcessingInstruction createProcessingInstruction(string target, string data);
        Attr createAttribute(string name);
        EntityReference createEntityReference(string name);
        NodeList getElementsByTagName(string tagname);
        Node importNode(Node importedNode, bool deep);
        Element createElementNS(string namespaceURI, string qualifiedName);
        Attr createAttributeNS(string namespaceURI, string qualifiedName);
        NodeList getElementsByTagNameNS(string namespaceURI, string localName);
        Element getElementById(string elementId);
        string getInputEncoding();
        string getXmlEncoding();
        bool getXmlStandalone();
        void setXmlStandalone(bool xmlStandalone);
        string getXmlVersion();
        void setXmlVersion(string xmlVersion);
        bool getStrictErrorChecking();
        void setStrictErrorChecking(bool strictErrorChecking);
        string getDocumentURI();
        void setDocumentURI(string documentURI);
        Node adoptNode(Node source);
        DOMConfiguration getDomConfig();
        void normalizeDocument();
        Node renameNode(Node n, string namespaceURI, string qualifiedName);
    }

    public interface DocumentFragment : Node
    {
    }

    public interface Element : Node
    {
        string getTagName();
        string getAttribute(string name);
        void setAttribute(string name, string value);
        void removeAttribute(string name);
        Attr getAttributeNode(string name);
        Attr setAttributeNode(Attr newAttr);
        Attr removeAttributeNode(Attr oldAttr);
        NodeList getElementsByTagName(string name);
        string getAttributeNS(string namespaceURI, string localName);
        void setAttributeNS(string namespaceURI, string qualifiedName, string value);
        void removeAttributeNS(string namespaceURI, string localName);
        Attr getAttributeNodeNS(string namespaceURI, string localName);
        Attr setAttributeNodeNS(Attr newAttr);
        NodeList getElementsByTagNameNS(string namespaceURI, string localName);
        bool hasAttribute(string name);
        bool hasAttributeNS(string namespaceURI, string localName);
        TypeInfo getSchemaTypeInfo();
        void setIdAttribute(string name, bool isId);
        void setIdAttributeNS(string namespaceURI, string localName, bool isId);
        void setIdAttributeNode(Attr idAttr, bool isId);
    }

    public interface Attr : Node
    {
        string getName();
        bool getSpecified();
        string getValue();
        void setValue(string value);
        Element getOwnerElement();
        TypeInfo getSchemaTypeInfo();
        bool isId();
    }

    public interface CharacterData : Node
    {
        string getData();
        void setData(string data);
        int getLength();
        string substringData(int offset, int count);
        void appendData(string arg);
        void insertData(int offset, string arg);
        void deleteData(int offset, int count);
        void replaceData(int offset, int count, string arg);
    }

    public interface Text : CharacterData
    {
        Text splitText(int offset);
        bool isElementContentWhitespace();
        string getWholeText();
        Text replaceWholeText(string content);
    }

    public interface CDATASection : Text
    {
    }

    public interface Comment : CharacterData
    {
    }

    public interface ProcessingInstruction : Node
    {
        string getTarget();
        string getData();
        void setData(string data);
    }

    public interface EntityReference : Node
    {
    }

    public interface DocumentType : Node
    {
        string getName();
        NamedNodeMap getEntities();
        NamedNodeMap getNotations();
        string getPublicId();
        string getSystemId();
        string getInternalSubset();
    }

    public interface DOMImplementation
    {
        bool hasFeature(string feature, string version);
        DocumentType createDocumentType(string qualifiedName, string publicId, string systemId);
        Document createDocument(string namespaceURI, string qualifiedName, DocumentType doctype);
        object getFeature(string feature, string version);
    }

    /// <summary>
    /// Unlike org.w3c.dom.DOMConfiguration, this interface has no getParameterNames, so the
    /// supported parameter names cannot be listed.
    /// </summary>
    public interface DOMConfiguration
    {
        void setParameter(string name, object value);
        object getParameter(string name);
        bool canSetParameter(string name, object value);
    }

    /// <summary>
    /// org.w3c.dom.TypeInfo also defines DERIVATION_RESTRICTION, DERIVATION_EXTENSION,
    /// DERIVATION_UNION and DERIVATION_LIST (1, 2, 4 and 8) for isDerivedFrom's derivationMethod;
    /// none of them is defined in this stub.
    /// </summary>
    public interface TypeInfo
    {
        string getTypeName();
        string getTypeNamespace();
        bool isDerivedFrom(string typeNamespaceArg, string typeNameArg, int derivationMethod);
    }

    /// <summary>
    /// org.w3c.dom.UserDataHandler also defines the operation codes NODE_CLONED through
    /// NODE_ADOPTED (1 to 5) passed as operation; this stub declares none of them.
    /// </summary>
    public interface UserDataHandler
    {
        void handle(short operation, string key, object data, Node src, Node dst);
    }

    public class DOMException : java.lang.RuntimeException
    {
        public const short INDEX_SIZE_ERR = 1;
        public const short DOMSTRING_SIZE_ERR = 2;
        public const short HIERARCHY_REQUEST_ERR = 3;
        public const short WRONG_DOCUMENT_ERR = 4;
        public const short INVALID_CHARACTER_ERR = 5;
        public const short NO_DATA_ALLOWED_ERR = 6;
        public const short NO_MODIFICATION_ALLOWED_ERR = 7;
        public const short NOT_FOUND_ERR = 8;
        public const short NOT_SUPPORTED_ERR = 9;
        public const short INUSE_ATTRIBUTE_ERR = 10;
        public const short INVALID_STATE_ERR = 11;
        public const short SYNTAX_ERR = 12;
        public const short INVALID_MODIFICATION_ERR = 13;
        public const short NAMESPACE_ERR = 14;
        public const short INVALID_ACCESS_ERR = 15;
        public const short VALIDATION_ERR = 16;
        public const short TYPE_MISMATCH_ERR = 17;

        public short code;

        public DOMException(short code, string message) : base(message)
        {
            this.code = code;
        }
    }
}
