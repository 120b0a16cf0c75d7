/*
 * Builds, reads and serializes W3C DOM trees through static helpers that all share one
 * DocumentBuilderFactory, configured once when the class is first used. Parsing and empty-document
 * creation wrap failures in CDomException with codes 101 and 102. Builders such as addNewChildElmt
 * create each node in the owner document of the parent it is appended to. The strict attribute
 * readers route every failure through throwCantGetAttException, which raises code 8 with the
 * node's serialized XML. The lenient readers return null, false or -1 instead. Serialization goes
 * through CXDomUtils, and the "secure" variants turn a CDomException into a small error document.
 */
namespace com.lornetro.util.xml {

using System;

using com.lornetro.util;

using ikvm.extensions;

using org.w3c.dom;
using org.xml.sax;

using javax.xml.parsers;
using javax.xml.transform;
using javax.xml.transform.dom;
using javax.xml.transform.stream;

using StringBuilder = java.lang.StringBuilder;

public class CDomFacilities : java.lang.Object {

    /// <summary>
    /// Attribute name written by addNewChildElmtWithId.
    /// </summary>
    public const String ATTR_ID="id";
    public const String EMPTY="";
    public static String ENCAPSULATE_NON_XML_CHAR="#";
    /// <summary>
    /// Prefix of the CDomException message built by both getDocument overloads.
    /// </summary>
    internal const String LIB_METHOD_GETDOC="getDocument";
    internal const String LIB_METHOD_XML="toXml";
    /// <summary>
    /// Tag that buildXmlErr wraps error text in.
    /// </summary>
    public const String TAG_ERROR="ERROR";
    public const String TAG_ROOT="ROOT";
    public const String YES="yes";


    /// <summary>
    /// Creates a new document with no root element from the shared factory. Any builder failure is
    /// rethrown as CDomException code 102.
    /// </summary>
    public static Document getEmptyDocument()   {
        try{
            return sBuilderFactory.newDocumentBuilder().newDocument();
        }catch(Exception e){ 
          throw new CDomException(102,e,"getEmptyDocument"); // NOI18N
        }
    }

    /// <summary>
    /// Appends the element as the document's root, so the document must not already have a document
    /// element; DOM rejects a second one.
    /// </summary>
    public static Element addMainElmt(Document aDoc, String aNodeName)   {
        Element nElmt=aDoc.createElement(aNodeName);
        aDoc.appendChild(nElmt);
        return nElmt;
    }

    /// <summary>
    /// Creates the element in the parent's owner document before appending it, so the new node
    /// always belongs to the same tree as its parent.
    /// </summary>
    public static Element addNewChildElmt(Node aNodeParent, String aElmtName)   {
        return (Element) (aNodeParent.appendChild(ceateElmt(aNodeParent,aElmtName)));
    }

    public static String  toXmlSecure(Document aDoc) {
        String rootTag=aDoc.getDocumentElement().getTagName();
        try {
            return toXml(aDoc);
        } catch(CDomException e){
            return buildXmlErr(rootTag,e);
        }
    }

    /// <summary>
    /// Parses the whole string with a new builder from the shared factory. Any parse or
    /// configuration failure becomes CDomException code 101 with the message "getDocument
    /// &lt;exception class&gt; &lt;exception message&gt;".
    /// </summary>
    public static Document getDocument(String aBuffer)   {
        try{
            InputSource src=new InputSource(new java.io.StringReader(aBuffer));
            DocumentBuilder builder=sBuilderFactory.newDocumentBuilder();
            return builder.parse(src);
        }catch(Exception e){ 
            StringBuilder sb=new StringBuilder(128);
            sb.append(LIB_METHOD_GETDOC).append(' ');
            sb.append(CStringFacilities.getClasseName(e.getClass())).append(' ');
            sb.append(e.getMessage());
            throw new CDomException(101,e,sb.toString());
        }
    }
    /// <summary>
    /// A null document yields the empty string, and any serialization exception is returned as its
    /// short text form instead of being thrown.
    /// </summary>
    public static String  toXml(Document aDoc) {
        try {
            if (aDoc==null) {
                return EMPTY; // by construction it is not possible
            }
            return (CXDomUtils.toXml(aDoc));
        }catch(Exception e) {
            return CException.eMiniInString(e); // by construction it is not possible
        }
    }

    public static Element ceateElmt(Node aNodeParent, String aElmtName) {
        Document document=aNodeParent.getOwnerDocument();
        return document.createElement(aElmtName);
    }

    /// <summary>
    /// Appends a new text node and leaves existing children in place. Calling it twice with "a"
    /// then "b" leaves two text nodes, and getFirstTextValue then returns only "a".
    /// </summary>
    public static void setNodeTextValue(Node aNode, String aValue) {
        Document document=aNode.getOwnerDocument();
        Text text=document.createTextNode(aValue);
        aNode.appendChild(text);
    }

    /// <summary>
    /// Returns the value of the first direct child that is a text or CDATA node and ignores any
    /// later ones. For a node with no such child, or one whose first text value is null, it returns
    /// the empty string rather than null.
    /// </summary>
    public static String getFirstTextValue(Node aNode) {
        String value=null;
        NodeList children=aNode.getChildNodes();
        int count=children.getLength();
        for (int i=0; i<count; i++) {
            Node child=children.item(i);
            int type=child.getNodeType();
            if (type==Node.TEXT_NODE || type==Node.CDATA_SECTION_NODE) {
                value=child.getNodeValue();
                break;
            }
        }
        return (value==null) ? EMPTY : value;
    }

    /// <summary>
    /// Formats the message with four values in this order: attribute name, node name, reason, and
    /// the node's XML. The XML is included only when the node is an Element. Null names print as
    /// "null". It always throws CDomException code 8.
    /// </summary>
    private static void throwCantGetAttException(String aMessage, Node aNode, String aAttribName, String aWhy) {
        if (aAttribName==null) {
            aAttribName="null";
        }
        String nodeName=(aNode==null) ? "null" : aNode.getNodeName();
        String xmlNode=(aNode!=null && aNode is Element) ? toXml((Element) aNode) : EMPTY;
        String msg=CStringFacilities.sprintf(aMessage, aAttribName, nodeName, aWhy, xmlNode);
        throw new CDomException(8,msg);
    }

    /// <summary>
    /// Strict reader. A null node, a null name, a node without an attribute map, a missing
    /// attribute, a failing read or a null value each throw CDomException code 8 with a distinct
    /// reason. A present but empty attribute is returned as "".
    /// </summary>
    public static String getAttributValue(Node aNode, String aAttribName) {
        if (aNode==null) {
            throwCantGetAttException("Can't read string attribut [%s] in node [%s], because [%s]. xmlNode=[%s]", aNode, aAttribName, "The node element is null.");
        }
        if (aAttribName==null) {
            throwCantGetAttException("Can't read string attribut [%s] in node [%s], because [%s]. xmlNode=[%s]", aNode, aAttribName, "The attribut name is null.");
        }
        NamedNodeMap attributes=aNode.getAttributes();
        if (attributes==null) {
            throwCantGetAttException("Can't read string attribut [%s] in node [%s], because [%s]. xmlNode=[%s]", aNode, aAttribName, "The node element does'nt have attribut.");
        }
        Node attribut=aNode.getAttributes().getNamedItem(aAttribName);
        if (attribut==null) {
            String why=CStringFacilities.sprintf("The attribut %s does'nt exist in tthe node.", aAttribName);
            throwCantGetAttException("Can't read string attribut [%s] in node [%s], because [%s]. xmlNode=[%s]", aNode, aAttribName, why);
        }
        String value=null;
        try{
            value=attribut.getNodeValue();
        }catch(Exception ex){
            throwCantGetAttException("Can't read string attribut [%s] in node [%s], because [%s]. xmlNode=[%s]", aNode, aAttribName, CException.eClassAndMessInString(ex));
        }
        if (value==null) {
            throwCantGetAttException("Can't read string attribut [%s] in node [%s], because [%s]. xmlNode=[%s]", aNode, aAttribName, "the value of of found attribut is null");
        }
        return value;
    }

    /// <summary>
    /// Walks forward through the following siblings, skipping text, comment and other non-element
    /// nodes. It returns null when no element follows or the input is null.
    /// </summary>
    public static Element getFirstSiblingElmt(Node aNode) {
        if (aNode==null) {
            return null;
        }
        Node nextNode=aNode.getNextSibling();
        while (nextNode!=null && nextNode.getNodeType()!=Node.ELEMENT_NODE) {
            nextNode=nextNode.getNextSibling();
        }
        return (Element) nextNode;
    }

    /// <summary>
    /// Compares against getNodeName, so a prefixed element such as "x:item" only matches "x:item".
    /// A null tag name matches nothing, and the walk returns null.
    /// </summary>
    public static Element getFirstSiblingElmtByTag(Node aNode, String aTagName) {
        if (aNode==null) {
            return null;
        }
        Node nextNode=aNode.getNextSibling();
        while (nextNode!=null && !(nextNode.getNodeType()==Node.ELEMENT_NODE
                                   && nextNode.getNodeName().Equals(aTagName))) {
            nextNode=nextNode.getNextSibling();
        }
        return (Element) nextNode;
    }

    /// <summary>
    /// Unlike getAttributValue, an absent attribute is not an error: DOM getAttribute returns ""
    /// for it, so callers test the length. Only a null element or a null name throws.
    /// </summary>
    public static String getOptionnalAttributValue(Element aElement, String aAttribName) {
        if (aElement==null) {
            throwCantGetAttException("Can't read string attribut [%s] in node [%s], because [%s]. xmlNode=[%s]", aElement, aAttribName, "The node element is null.");
        }
        if (aAttribName==null) {
            throwCantGetAttException("Can't read string attribut [%s] in node [%s], because [%s]. xmlNode=[%s]", aElement, aAttribName, "The attribut name is null.");
        }
        return aElement.getAttribute(aAttribName);
    }

    /// <summary>
    /// Throws code 103 only for a null node; otherwise the result may be the empty string.
    /// </summary>
    public static String getAlwaysTextValue(Node aNode) {
        if (aNode==null) {
            throw new CDomException(103,CStringFacilities.sprintf("Can't read text from node [%s], because [%s]", "null", "node null")); //NOI18N
        }
        return getFirstTextValue(aNode);
    }

    /// <summary>
    /// Lenient lookup: a null node, or any exception from the lookup (for example a node type
    /// without an attribute map), gives null.
    /// </summary>
    public static Node getAttribut(Node aNode, String aAttribName) {
        if (aNode==null) {
            return null;
        }
        try{
            return aNode.getAttributes().getNamedItem(aAttribName);
        }catch(Exception e){
            return null;
        }
    }

    /// <summary>
    /// Checks the first child directly, then falls back to the sibling walk. Example: children
    /// [text, &lt;a/&gt;] give &lt;a/&gt;; no children gives null.
    /// </summary>
    public static Element getFirstChildElmt(Node aNode) {
        if (aNode==null) {
            return null;
        }
        Node nextChildNode=aNode.getFirstChild();
        if ((nextChildNode==null) || (nextChildNode.getNodeType()==Node.ELEMENT_NODE)) {
            return (Element) nextChildNode;
        }
        return getFirstSiblingElmt(nextChildNode);
    }

    /// <summary>
    /// Same null and exception handling as the Document overload, applied to a single element.
    /// </summary>
    public static String  toXml(Element aElement) {
        try {
            if (aElement==null)     {
                return EMPTY; // by construction it is not possible
            }
            return (CXDomUtils.toXml(aElement));
        }catch(Exception e) {
            return CException.eMiniInString(e); // by construction it is not possible
        }
    }




    /// <summary>
    /// Joins the exception's messages with newlines and nests them as
    /// &lt;root&gt;&lt;ERROR&gt;messages&lt;/ERROR&gt;&lt;/root&gt;. The capacity of message length
    /// plus 64 leaves room for the tags.
    /// </summary>
    private  static String buildXmlErr(String aRootName, CDomException e) {
        String msg=e.getMessages('\n');
        StringBuilder sb=new StringBuilder(msg.Length+64);
        sb.append('<').append(aRootName).append('>');
        sb.append('<').append(TAG_ERROR).append('>');
        sb.append(msg);
        sb.append('<').append('/').append(TAG_ERROR).append('>');  //NOI18N
        sb.append('<').append('/').append(aRootName).append('>');  //NOI18N
        return (sb.toString());
    }

    /// <summary>
    /// Serializes a deep copy of the node wrapped in a fresh document whose root is aRootNodeName,
    /// so the caller's tree is not modified. Example: node &lt;a/&gt; with root "R" serializes
    /// &lt;R&gt;&lt;a/&gt;&lt;/R&gt;. Failure to create the empty document throws CDomException
    /// 102.
    /// </summary>
    public static String toXml(Node aNode, String aRootNodeName) {
        Document doc=getEmptyDocument();
        doc.appendChild(doc.createElement(aRootNodeName));
        Node element=doc.importNode(aNode,true);
        doc.getFirstChild().appendChild(element);
        return toXml(doc);

    }



    private static TransformerFactory pTransformerFactory = TransformerFactory.newInstance();
    /// <summary>
    /// Shared by every parse and document creation in this class, so feature changes made on it
    /// affect all callers.
    /// </summary>
    protected internal static DocumentBuilderFactory sBuilderFactory = DocumentBuilderFactory.newInstance();

    /// <summary>
    /// Turns off external general and parameter entities and external DTD loading on the shared
    /// factory before any parse. A parser that does not support a feature is ignored silently and
    /// keeps its defaults.
    /// </summary>
    static CDomFacilities() {
        try{
            sBuilderFactory.setFeature("http://xml.org/sax/features/external-general-entities", false);
            sBuilderFactory.setFeature("http://xml.org/sax/features/external-parameter-entities", false);
            sBuilderFactory.setFeature("http://apache.org/xml/features/nonvalidating/load-external-dtd", false);
        }catch(Exception){
        }
    }


    public static Element addNewChildElmtWithId(Node aNodeParent, String aElmtName, String aId )   {
        Element nElmt=addNewChildElmt(aNodeParent,aElmtName);
        nElmt.setAttribute(ATTR_ID,aId);
        return nElmt;
    }

    public static Element addNewChildElmtWithText(Node aNodeParent, String aElmtName, String aText)   {
        Element nElmt=addNewChildElmt(aNodeParent,aElmtName);
        setNodeTextValue(nElmt, aText);
        return nElmt;
    }

    // aRootSource , aRootDest @precond aRootSource!=null, @precond aRootDest!=null
    public static void attachElement(Element aRootSource, Element aRootDest) {
        if (aRootSource!=null && aRootDest!=null) {
            // Within one document appendChild moves the node, removing it from its current parent.
            // Across documents a deep imported copy is appended and the source tree is left
            // unchanged.
            if (aRootSource.getOwnerDocument()==aRootDest.getOwnerDocument()) {
                aRootDest.appendChild(aRootSource);
            }else {
                aRootDest.appendChild(aRootDest.getOwnerDocument().importNode(aRootSource, true));
            }
        }
    }

    public static int countNodeByTagName(Document aDocument, String aTagName) {
        // @precond aDocument!=null
        NodeList nodesList=aDocument.getElementsByTagName(aTagName);
        return (nodesList.getLength());
    }

    public static int getAttributValueInt(Node aNode, String aAttribName)  {
        String s=getAttributValue(aNode, aAttribName);
        try{
            return java.lang.Integer.parseInt(s);
        }catch(Exception ex){

            throwCantGetAttException("Can't read int attribut [%s] in node [%s], because [%s]. xmlNode=[%s]", aNode, aAttribName, CException.eClassAndMessInString(ex));
        }
        return -1;
    }

    /// <summary>
    /// Lenient: a missing attribute, a null node or a non-numeric value all yield -1. Example: "42"
    /// gives 42, "abc" gives -1.
    /// </summary>
    public static long getAttributValueLong(Node aNode, String aAttribName)  {
        // @precond aNode != null , aAttribName!=null
        try{
            return java.lang.Long.parseLong(getAttributValue(aNode, aAttribName));
        }catch(Exception e){
            return -1L;
        }
    }

    public static Document getDocument(String aBuffer, bool  wantNameSpace)   {
        try{
            InputSource src=new InputSource(new java.io.StringReader(aBuffer));
            sBuilderFactory.setNamespaceAware(true);
            DocumentBuilder builder=sBuilderFactory.newDocumentBuilder();
            sBuilderFactory.setNamespaceAware(false);
            return builder.parse(src);
        }catch(Exception e){
            StringBuilder sb=new StringBuilder(128);
            sb.append(LIB_METHOD_GETDOC).append(' ');
            sb.append(CStringFacilities.getClasseName(e.getClass())).append(' ');
            sb.append(e.getMessage());
            throw new CDomException(101,e,sb.toString());
        }
    }



    /// <summary>
    /// Same walk as getFirstChildElmt, but the first child must also match the tag name; otherwise
    /// the search continues among its siblings.
    /// </summary>
    public static Element getFirstChildElmtByTag(Node aNode, String aTagName) {
        if (aNode==null) {
            return null;
        }
        Node nextChildNode=aNode.getFirstChild();
        if ((nextChildNode==null) || ((nextChildNode.getNodeType()==Node.ELEMENT_NODE)
                                          && nextChildNode.getNodeName().Equals(aTagName))) {
            return (Element) nextChildNode;
        }
        return getFirstSiblingElmtByTag(nextChildNode, aTagName);
    }

    /// <summary>
    /// Returns the first match in document order, or null when the document has none.
    /// </summary>
    public static Node getNodeByTagName(Document aDocument, String aTagName) {
    NodeList nodeListUserList=aDocument.getElementsByTagName(aTagName);
    if (nodeListUserList.getLength()==0){
        return null;
    }
    return (nodeListUserList.item(0));
    }



    // @precond aElement!=null
    public static bool getOptionnalAttributBoolean(Element aElement, String aAttribName) {
        // True only when the value starts with the character '1'. Example: "1" and "10" give true;
        // "true", "0" and an absent attribute give false.
        String s=getOptionnalAttributValue(aElement,aAttribName);
        return (s!=null && s.Length>0 && s[0]=='1'); // NOI18N
    }

    public static int getOptionnalAttributInt(Element aElement, String aAttribName) {
        // @precond aElement!=null
        String s=getOptionnalAttributValue(aElement,aAttribName);
        if (s!=null && s.Length>0) {
            try{
                return java.lang.Integer.parseInt(s);
            }catch(Exception ex){
                throwCantGetAttException("Can't read int attribut [%s] in node [%s], because [%s]. xmlNode=[%s]", aElement, aAttribName, CException.eClassAndMessInString(ex));
            }
        }
        return -1;
    }

    public static long getOptionnalAttributLong(Element aElement, String aAttribName) {
        // @precond aElement!=null

        String s=getOptionnalAttributValue(aElement,aAttribName);
        if (s!=null && s.Length>0) {
            try{
                return java.lang.Long.parseLong(s);
            }catch(Exception ex){
                throwCantGetAttException("Can't read int attribut [%s] in node [%s], because [%s]. xmlNode=[%s]", aElement, aAttribName, CException.eClassAndMessInString(ex));
            }
        }
        return -1L;
    }

    public static String getTextValue(Node aNode) {
        // A null node has already thrown code 103 inside getAlwaysTextValue, so aNode is non-null
        // when the empty check reports its name.
        String s=getAlwaysTextValue(aNode);
        if (s==null || s.Length==0) {
            throw new CDomException(103,CStringFacilities.sprintf("Can't read text from node [%s], because [%s]", aNode.getNodeName(),"no sub node text")); //NOI18N
        }
        return s;
    }

    // @precond & post aNode!=null
    public static bool hasAttribut(Node aNode, String aAttribName) {
        if (aNode==null) {
            return false;
        }
        return (getAttribut(aNode,aAttribName)!=null);
    }

    // @precond & post aNode!=null, aAttribName!=null
    public static bool hasAttributValue(Node aNode, String aAttribName)  {
        if (aNode==null || aAttribName==null) {
            return false;
        }
        try{
            return  (aNode.getAttributes().getNamedItem(aAttribName)!=null);
        }catch(Exception e){
            return false;
        }
    }

    /// <summary>
    /// True when at least one direct child is an element; text-only or empty nodes give false.
    /// </summary>
    public static bool hasChildElmt(Node aNode) {
        return (getFirstChildElmt(aNode)!=null);
    }

    /// <summary>
    /// Appends a CDATA section and keeps existing children, like setNodeTextValue;
    /// getFirstTextValue also reads it.
    /// </summary>
    public static void setNodeCDATAValue(Node aNode, String aValue) {
        // @precond aNode!=null, aValue!=null
        Document document=aNode.getOwnerDocument();
        CDATASection cdata=document.createCDATASection(aValue);
        aNode.appendChild(cdata);
    }

    /// <summary>
    /// The error document is rooted at the node's own name, not at aRootNodeName.
    /// </summary>
    public static String toXmlSecure(Node aNode, String aRootNodeName) {
        String rootTag=aNode.getNodeName();
        try{
            return (toXml(aNode,aRootNodeName));
        }catch(CDomException e){
            return buildXmlErr(rootTag,e);
        }
    }
}
}
