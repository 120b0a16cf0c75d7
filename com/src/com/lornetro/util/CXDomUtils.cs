/*
 * Wraps one W3C DOM document and offers static helpers that walk, build, copy and serialize DOM
 * trees. An instance gets its document when it is constructed: by parsing a string, file or stream
 * with a DocumentBuilder it creates on first use, by adopting an existing Document, or as a new
 * empty document. The string and file paths also keep the raw text in pXmlText so that parse
 * errors can quote it. The instance is its own SAX error handler: warnings are ignored, while
 * errors and fatal errors are rethrown as SAXException, which stops the parse. The static helpers
 * share one builder factory and one transformer factory, both set up in the static constructor.
 */
namespace com.lornetro.util
{
    using global::System;
    
    
    public class CXDomUtils : global::java.lang.Object, global::org.xml.sax.ErrorHandler
    {
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void iw()
        {
        }

        /// <summary>
        /// Meant to be passed as aCloneSubTree to the cloneElement overloads to ask for a deep
        /// copy.
        /// </summary>
        public const bool WITH_SUB_TREE = true;
        
        /// <summary>
        /// Attribute name used by the ...ByTagAndId lookups.
        /// </summary>
        public const string ATTR_ID = "id";
        
        /// <summary>
        /// Returned in place of null text by getTextNode, toXml and appendTextNode.
        /// </summary>
        public const string EMPTY = "";
        
        /// <summary>
        /// Shared by all instances and configured once in the static constructor; getDocBuilder
        /// creates each instance's builder from it.
        /// </summary>
        private static global::javax.xml.parsers.DocumentBuilderFactory pBuilderFactory;
        
        private static global::javax.xml.transform.TransformerFactory pTransformerFactory;
        
        public const string YES = "yes";
        
        /// <summary>
        /// Passed to CXmlTextLines.getXmlTag when a parse error message is built.
        /// </summary>
        private const int ERR_TEXT_LEN = 50;
        
        /// <summary>
        /// Created on first use by getDocBuilder, so each instance parses with its own builder,
        /// with this instance as its error handler.
        /// </summary>
        private global::javax.xml.parsers.DocumentBuilder pDocBuilder;
        
        private global::org.w3c.dom.Document pDom;
        
        /// <summary>
        /// Set only when parsing from a string, either directly or through parse(File);
        /// saxEcepToStr uses it to add the Xml[...] part to error messages.
        /// </summary>
        private global::com.lornetro.util.CXmlTextLines pXmlText;
        
        /// <summary>
        /// Serializes the root element without indentation; toXml(Node, int) creates the
        /// Transformer.
        /// </summary>
        public virtual string toXml() {
            return toXml(((global::org.w3c.dom.Node)(this.getRootElmt())));
        }
        
        public virtual global::org.w3c.dom.Element getRootElmt() {
            return this.getDom().getDocumentElement();
        }
        
        /// <summary>
        /// Fields are reset before the virtual parse runs; a null or empty string yields an empty
        /// document with no root instead of a parse error.
        /// </summary>
        public CXDomUtils(string aString) {
            this.pDom = null;
            this.pXmlText = null;
            this.parse(aString);
        }
        
        /// <summary>
        /// The new element is created by the parent's owner document, so it can always be appended
        /// to aElmt, and it is returned so callers can fill it.
        /// </summary>
        public static global::org.w3c.dom.Element appendChildElmt(global::org.w3c.dom.Element aElmt, string aChildName) {
            global::org.w3c.dom.Element result = aElmt.getOwnerDocument().createElement(aChildName);
            aElmt.appendChild(result);
            return result;
        }
        
        public static global::org.w3c.dom.Node appendTextNode(global::org.w3c.dom.Element aElmt, string aText) {
            // Turns null into an empty string so that a text node is always created and appended.
            aText = (((object)(aText)) == null ? EMPTY : aText);
            global::org.w3c.dom.Text result = aElmt.getOwnerDocument().createTextNode(aText);
            aElmt.appendChild(result);
            return result;
        }
        
        /// <summary>
        /// Checks the first child directly and then scans its following siblings, so comments, text
        /// and processing instructions before the first element are skipped; a node with no
        /// children gives null.
        /// </summary>
        public static global::org.w3c.dom.Element getFirstChildElmt(global::org.w3c.dom.Node aNode) {
            if (((object)(aNode)) == null) {
                return null;
            }
            global::org.w3c.dom.Node child = aNode.getFirstChild();
            if ((((object)(child)) == null) 
                        || (child.getNodeType() == global::org.w3c.dom.Node.ELEMENT_NODE)) {
                return ((global::org.w3c.dom.Element)(child));
            }
            return getFirstSiblingElmt(child);
        }
        
        /// <summary>
        /// Looks only forward along the same parent; aNode itself is never returned, and null means
        /// no later sibling element exists.
        /// </summary>
        public static global::org.w3c.dom.Element getFirstSiblingElmt(global::org.w3c.dom.Node aNode) {
            if (((object)(aNode)) == null) {
                return null;
            }
            global::org.w3c.dom.Node sibling = aNode.getNextSibling();
            while ((((object)(sibling)) != null) 
                        && (sibling.getNodeType() != global::org.w3c.dom.Node.ELEMENT_NODE)) {
                sibling = sibling.getNextSibling();
            }
            return ((global::org.w3c.dom.Element)(sibling));
        }
        
        /// <summary>
        /// Removes the first direct text child again and again until none is left, and joins the
        /// removed texts in order. Example: for &lt;a&gt;x&lt;b/&gt;y&lt;/a&gt; it returns "xy" and
        /// leaves &lt;a&gt;&lt;b/&gt;&lt;/a&gt;. Text inside child elements, and nodes of other
        /// types, are kept.
        /// </summary>
        public static string removeAllTextNodes(global::org.w3c.dom.Element aElmt) {
            global::java.lang.StringBuilder result = new global::java.lang.StringBuilder();
            global::org.w3c.dom.Node node = removeTextNode(aElmt);
            while (((object)(node)) != null) {
                result.append(node.getTextContent());
                node = removeTextNode(aElmt);
            }
            return result.toString();
        }
        
        /// <summary>
        /// Recurses into the first child element and into the next sibling element, so a call
        /// cleans wElement, its following siblings and all their element descendants. Direct text
        /// is stripped only from elements that have at least one child element, so leaf text such
        /// as &lt;n&gt;5&lt;/n&gt; is kept while whitespace between elements is removed. Recursion
        /// depth grows with both nesting and the number of siblings.
        /// </summary>
        public static void cleanAllDescElements(global::org.w3c.dom.Element wElement) {
            global::org.w3c.dom.Element child = getFirstChildElmt(wElement);
            if ((((object)(child)) != null)) {
                removeAllTextNodes(wElement);
                cleanAllDescElements(child);
            }
            global::org.w3c.dom.Element sibling = getFirstSiblingElmt(wElement);
            if ((((object)(sibling)) != null)) {
                cleanAllDescElements(sibling);
            }
        }
        
        /// <summary>
        /// Returns only the value of the first direct text child. For example,
        /// &lt;a&gt;foo&lt;b/&gt;bar&lt;/a&gt; gives "foo", and an element whose only children are
        /// elements gives an empty string.
        /// </summary>
        public static string getTextNode(global::org.w3c.dom.Node aNode) {
            if (((object)(aNode)) == null) {
                return EMPTY;
            }
            global::org.w3c.dom.Node text = findTextNode(aNode);
            if ((((object)(text)) != null)) {
                return text.getNodeValue();
            }
            return EMPTY;
        }
        
        public virtual global::org.w3c.dom.Document getDom() {
            return this.pDom;
        }
        
        /// <summary>
        /// importNode creates a copy owned by aDestDom but does not attach it; the caller must
        /// append the returned element. The source element is left as it was.
        /// </summary>
        public static global::org.w3c.dom.Element cloneElement(global::org.w3c.dom.Document aDestDom, global::org.w3c.dom.Element aElmt, bool aCloneSubTree) {
            if ((((object)(aDestDom)) != null) 
                        && (((object)(aElmt)) != null)) {
                return ((global::org.w3c.dom.Element)(aDestDom.importNode(aElmt, aCloneSubTree)));
            }
            return null;
        }
        
        /// <summary>
        /// Same forward scan as getFirstSiblingElmt, but it also needs the node name to equal
        /// aTagName exactly, with case taken into account and any prefix included.
        /// </summary>
        public static global::org.w3c.dom.Element getFirstSiblingElmtByTag(global::org.w3c.dom.Node aNode, string aTagName) {
            if (((object)(aNode)) == null) {
                return null;
            }
            global::org.w3c.dom.Node sibling = aNode.getNextSibling();
            while ((((object)(sibling)) != null) 
                        && !((sibling.getNodeType() == global::org.w3c.dom.Node.ELEMENT_NODE) 
                        && global::java.lang.String.instancehelper_equals(sibling.getNodeName(), aTagName))) {
                sibling = sibling.getNextSibling();
            }
            return ((global::org.w3c.dom.Element)(sibling));
        }
        
        /// <summary>
        /// The first child is tested directly, and the scan then goes on through its siblings, so
        /// only direct children are matched; deeper elements are not searched.
        /// </summary>
        public static global::org.w3c.dom.Element getFirstChildElmtByTag(global::org.w3c.dom.Node aNode, string aTagName) {
            if (((object)(aNode)) == null) {
                return null;
            }
            global::org.w3c.dom.Node child = aNode.getFirstChild();
            if ((((object)(child)) == null) 
                        || ((child.getNodeType() == global::org.w3c.dom.Node.ELEMENT_NODE) 
                        && global::java.lang.String.instancehelper_equals(child.getNodeName(), aTagName))) {
                return ((global::org.w3c.dom.Element)(child));
            }
            return getFirstSiblingElmtByTag(child, aTagName);
        }
        
        /// <summary>
        /// Any null argument gives null. getAttribute returns an empty string for a missing
        /// attribute, so an aAttrValue of "" also matches elements that lack aAttrId.
        /// </summary>
        public static global::org.w3c.dom.Element getFirstSiblingElmtByTagAndAttribut(global::org.w3c.dom.Node aNode, string aTagName, string aAttrId, string aAttrValue) {
            if ((((((object)(aNode)) == null) 
                        || (((object)(aTagName)) == null)) 
                        || (((object)(aAttrId)) == null)) 
                        || (((object)(aAttrValue)) == null)) {
                return null;
            }
            global::org.w3c.dom.Node sibling = aNode.getNextSibling();
            while ((((object)(sibling)) != null) 
                        && !((sibling.getNodeType() == global::org.w3c.dom.Node.ELEMENT_NODE) 
                        && (global::java.lang.String.instancehelper_equals(sibling.getNodeName(), aTagName) 
                        && global::java.lang.String.instancehelper_equals(aAttrValue, ((global::org.w3c.dom.Element)(sibling)).getAttribute(aAttrId))))) {
                sibling = sibling.getNextSibling();
            }
            return ((global::org.w3c.dom.Element)(sibling));
        }
        
        /// <summary>
        /// Same null and missing-attribute rules as the sibling search, applied first to the first
        /// child and then to its following siblings.
        /// </summary>
        public static global::org.w3c.dom.Element getFirstChildElmtByTagAndAttribut(global::org.w3c.dom.Node aNode, string aTagName, string aAttrId, string aAttrValue) {
            if ((((((object)(aNode)) == null) 
                        || (((object)(aTagName)) == null)) 
                        || (((object)(aAttrId)) == null)) 
                        || (((object)(aAttrValue)) == null)) {
                return null;
            }
            global::org.w3c.dom.Node child = aNode.getFirstChild();
            if ((((object)(child)) == null) 
                        || ((child.getNodeType() == global::org.w3c.dom.Node.ELEMENT_NODE) 
                        && (global::java.lang.String.instancehelper_equals(child.getNodeName(), aTagName) 
                        && global::java.lang.String.instancehelper_equals(aAttrValue, ((global::org.w3c.dom.Element)(child)).getAttribute(aAttrId))))) {
                return ((global::org.w3c.dom.Element)(child));
            }
            return getFirstSiblingElmtByTagAndAttribut(child, aTagName, aAttrId, aAttrValue);
        }
        
        /// <summary>
        /// Only nodes of type TEXT_NODE match; CDATA sections and comments are passed over.
        /// </summary>
        public static global::org.w3c.dom.Node getFirstSiblingText(global::org.w3c.dom.Node aNode) {
            if (((object)(aNode)) == null) {
                return null;
            }
            global::org.w3c.dom.Node sibling = aNode.getNextSibling();
            while ((((object)(sibling)) != null) 
                        && (sibling.getNodeType() != global::org.w3c.dom.Node.TEXT_NODE)) {
                sibling = sibling.getNextSibling();
            }
            return sibling;
        }
        
        /// <summary>
        /// Removes one direct text child at a time and returns it, or returns null when there is
        /// none; removeAllTextNodes calls it in a loop until it returns null.
        /// </summary>
        public static global::org.w3c.dom.Node removeTextNode(global::org.w3c.dom.Element aElmt) {
            global::org.w3c.dom.Node text = getFirstChildText(aElmt);
            if ((((object)(text)) != null)) {
                aElmt.removeChild(text);
            }
            return text;
        }
        
        /// <summary>
        /// Walks the direct children in order and stops at the first one of type TEXT_NODE; it
        /// gives the same node as getFirstChildText.
        /// </summary>
        public static global::org.w3c.dom.Node findTextNode(global::org.w3c.dom.Node aNode) {
            if (((object)(aNode)) == null) {
                return null;
            }
            global::org.w3c.dom.Node child = aNode.getFirstChild();
            while ((((object)(child)) != null) 
                        && (child.getNodeType() != global::org.w3c.dom.Node.TEXT_NODE)) {
                child = child.getNextSibling();
            }
            return child;
        }
        
        public static global::org.w3c.dom.Node getFirstChildText(global::org.w3c.dom.Node aNode) {
            if (((object)(aNode)) == null) {
                return null;
            }
            global::org.w3c.dom.Node child = aNode.getFirstChild();
            if ((((object)(child)) == null) 
                        || (child.getNodeType() == global::org.w3c.dom.Node.TEXT_NODE)) {
                return child;
            }
            return getFirstSiblingText(child);
        }
        
        /// <summary>
        /// A new Transformer is made on each call. Indentation is switched on only for values from
        /// 1 to 7: toXml(node, true) passes 2, while 0, negative values and 8 or more give
        /// unindented output. The output is collected in a StringWriter and returned as one string;
        /// a null node gives an empty string.
        /// </summary>
        public static string toXml(global::org.w3c.dom.Node aNode, int aIndent) {
            if (((object)(aNode)) != null) {
                global::javax.xml.transform.Transformer transformer = pTransformerFactory.newTransformer();
                if ((aIndent > 0) 
                            && (aIndent < 8)) {
                    transformer.setOutputProperty("indent", YES);
                    // Sets the indent width as a number of spaces through the Apache output
                    // property, because the standard "indent" property does not set a width.
                    transformer.setOutputProperty("{http://xml.apache.org/xslt}indent-amount", global::java.lang.String.valueOf(aIndent));
                }
                global::javax.xml.transform.stream.StreamResult xtrRes = new global::javax.xml.transform.stream.StreamResult(new global::java.io.StringWriter());
                transformer.transform(new global::javax.xml.transform.dom.DOMSource(aNode), xtrRes);
                return global::java.lang.Object.instancehelper_toString(xtrRes.getWriter());
            }
            return EMPTY;
        }
        
        /// <summary>
        /// Created on first use rather than in the constructors, because the empty-document
        /// constructor and every parse overload call this method.
        /// </summary>
        public virtual global::javax.xml.parsers.DocumentBuilder getDocBuilder() {
            if (((object)(this.pDocBuilder)) == null) {
                this.pDocBuilder = pBuilderFactory.newDocumentBuilder();
                this.pDocBuilder.setErrorHandler(this);
            }
            return this.pDocBuilder;
        }
        
        /// <summary>
        /// Starts with a new empty document that has no root element; call setRootElmt before
        /// adding content.
        /// </summary>
        public CXDomUtils() {
            this.pDom = null;
            this.pXmlText = null;
            this.pDom = this.getDocBuilder().newDocument();
        }
        
        protected internal virtual void parse(global::java.io.File aFile) {
            // The file is read into a string and parsed through parse(String), so pXmlText is set
            // and error messages can include the XML text.
            this.parse(global::com.lornetro.util.rsrc.CXRsrcTextUnicodeReader.readAllFile(aFile, null));
        }
        
        /// <summary>
        /// Parses the stream directly, so pXmlText stays null and error messages have no Xml[...]
        /// part.
        /// </summary>
        protected internal virtual void parse(global::java.io.InputStream aStream) {
            this.pDom = this.getDocBuilder().parse(aStream);
        }
        
        protected internal virtual void parse(string aString) {
            if ((((object)(aString)) != null) 
                        && (global::java.lang.String.instancehelper_length(aString) > 0)) {
                this.pXmlText = new global::com.lornetro.util.CXmlTextLines(aString);
                // pXmlText is set before parsing so that, if the parse fails, the error handler
                // can already use it.
                this.parse(new global::org.xml.sax.InputSource(new global::java.io.StringReader(aString)));
            }
            else {
                this.pDom = this.getDocBuilder().newDocument();
            }
        }
        
        public virtual global::org.w3c.dom.Element createElement(string aNodeName) {
            return this.getDom().createElement(aNodeName);
        }
        
        /// <summary>
        /// Only attaches the element when the document has no root yet; otherwise it returns null
        /// and aRootElement stays detached. The element must belong to this document, or DOM's
        /// appendChild raises a wrong-document error.
        /// </summary>
        public virtual global::org.w3c.dom.Element setRootElmt(global::org.w3c.dom.Element aRootElement) {
            if (((object)(this.getRootElmt())) == null) {
                this.getDom().appendChild(aRootElement);
                return this.getRootElmt();
            }
            return null;
        }
        
        public static string toXml(global::org.w3c.dom.Node aNode) {
            return toXml(aNode, 0);
        }
        
        /// <summary>
        /// true is mapped to an indent of 2 spaces and false to no indentation.
        /// </summary>
        public static string toXml(global::org.w3c.dom.Node aNode, bool aIndent) {
            return toXml(aNode, aIndent ? 2 : 0);
        }
        
        protected internal virtual void parse(global::org.xml.sax.InputSource aInput) {
            this.pDom = this.getDocBuilder().parse(aInput);
        }
        
        /// <summary>
        /// Builds the message from the exception text, then adds each location field that is known;
        /// SAX uses -1 for an unknown line or column. Example: "msg Line[3] Column[12]". The
        /// Xml[...] part is added only when pXmlText exists and getXmlTag returns a non-empty
        /// string.
        /// </summary>
        protected internal virtual string saxEcepToStr(global::org.xml.sax.SAXParseException aExcep) {
            global::java.lang.StringBuilder result = new global::java.lang.StringBuilder(aExcep.getMessage());
            if ((aExcep.getLineNumber() != -1)) {
                result.append(" Line[").append(aExcep.getLineNumber()).append("]");
            }
            if ((aExcep.getColumnNumber() != -1)) {
                result.append(" Column[").append(aExcep.getColumnNumber()).append("]");
            }
            if ((((object)(aExcep.getSystemId())) != null)) {
                result.append(" SystemId[").append(aExcep.getSystemId()).append("]");
            }
            if ((((object)(aExcep.getPublicId())) != null)) {
                result.append(" PublicId[").append(aExcep.getPublicId()).append("]");
            }
            if ((((object)(this.pXmlText)) != null)) {
                string xmlTag = this.pXmlText.getXmlTag(aExcep, ERR_TEXT_LEN);
                if ((((object)(xmlTag)) != null) 
                            && (global::java.lang.String.instancehelper_length(xmlTag) != 0)) {
                    result.append(" Xml[").append(xmlTag).append("]");
                }
            }
            return result.toString();
        }
        
        /// <summary>
        /// Reads the whole file into a string and uses the string constructor, so the XML text is
        /// kept for error messages.
        /// </summary>
        public static global::com.lornetro.util.CXDomUtils newFromFile(string path) {
            return new CXDomUtils(global::com.lornetro.util.rsrc.CXRsrcTextUnicodeReader.readAllFile(path, null));
        }
        
        public static global::org.w3c.dom.Element appendIntChildElmt(global::org.w3c.dom.Element aElmt, string aChildName, int aInteger) {
            global::org.w3c.dom.Element child = appendChildElmt(aElmt, aChildName);
            appendTextNode(child, global::java.lang.String.valueOf(aInteger));
            return child;
        }
        
        public static global::org.w3c.dom.Element appendOkKoChildElmt(global::org.w3c.dom.Element aElmt, string aChildName, bool aBool) {
            global::org.w3c.dom.Element child = appendChildElmt(aElmt, aChildName);
            appendTextNode(child, global::com.lornetro.util.CXStringUtils.boolToOkKo(aBool));
            return child;
        }
        
        public static global::org.w3c.dom.Element appendOnOffChildElmt(global::org.w3c.dom.Element aElmt, string aChildName, bool aBool) {
            global::org.w3c.dom.Element child = appendChildElmt(aElmt, aChildName);
            appendTextNode(child, global::com.lornetro.util.CXStringUtils.boolToOnOff(aBool));
            return child;
        }
        
        /// <summary>
        /// A non-empty aText adds a text node; an empty string leaves the new child element with no
        /// text node.
        /// </summary>
        public static global::org.w3c.dom.Element appendTextChildElmt(global::org.w3c.dom.Element aElmt, string aChildName, string aText) {
            global::org.w3c.dom.Element child = appendChildElmt(aElmt, aChildName);
            if ((((object)(aText)) == null) 
                        || (global::java.lang.String.instancehelper_length(aText) != 0)) {
                appendTextNode(child, aText);
            }
            return child;
        }
        
        public static global::org.w3c.dom.Element appendTrueFalseChildElmt(global::org.w3c.dom.Element aElmt, string aChildName, bool aBool) {
            global::org.w3c.dom.Element child = appendChildElmt(aElmt, aChildName);
            appendTextNode(child, global::com.lornetro.util.CXStringUtils.boolToTrueFalse(aBool));
            return child;
        }
        
        public static global::org.w3c.dom.Element appendYesNoChildElmt(global::org.w3c.dom.Element aElmt, string aChildName, bool aBool) {
            global::org.w3c.dom.Element child = appendChildElmt(aElmt, aChildName);
            appendTextNode(child, global::com.lornetro.util.CXStringUtils.boolToYesNo(aBool));
            return child;
        }
        
        /// <summary>
        /// If both elements share one document, the source is moved under aRootDest and removed
        /// from its old parent. Otherwise a deep copy is imported and appended, and the source is
        /// left as it was. A null on either side does nothing.
        /// </summary>
        public static void attachElement(global::org.w3c.dom.Element aRootSource, global::org.w3c.dom.Element aRootDest) {
            if (((object)(aRootSource)) != null) {
                if (((object)(aRootDest)) != null) {
                    if (((object)(aRootSource.getOwnerDocument())) == ((object)(aRootDest.getOwnerDocument()))) {
                        aRootDest.appendChild(aRootSource);
                    }
                    else {
                        aRootDest.appendChild(aRootDest.getOwnerDocument().importNode(aRootSource, true));
                    }
                }
            }
        }
        
        /// <summary>
        /// Moves only the element children, not text or comments. The next sibling is read before
        /// each append because appendChild takes the child out of its source, which changes its
        /// sibling links.
        /// </summary>
        public static void attachChildElements(global::org.w3c.dom.Element aRootSource, global::org.w3c.dom.Element aRootDest) {
            if (((object)(aRootSource)) != null) {
                if (((object)(aRootDest)) != null) {
                    if (((object)(aRootSource.getOwnerDocument())) == ((object)(aRootDest.getOwnerDocument()))) {
                        global::org.w3c.dom.Element child = getFirstChildElmt(aRootSource);
                        while (((object)(child)) != null) {
                            global::org.w3c.dom.Element next = getFirstSiblingElmt(child);
                            aRootDest.appendChild(child);
                            child = next;
                        }
                    }
                    else {
                        // For a foreign source the whole subtree is first imported as a detached
                        // copy, and its element children are then moved out of that copy, so the
                        // source tree is not changed.
                        global::org.w3c.dom.Node child2 = aRootDest.getOwnerDocument().importNode(aRootSource, true);
                        global::org.w3c.dom.Element child = getFirstChildElmt(child2);
                        while (((object)(child)) != null) {
                            global::org.w3c.dom.Element next = getFirstSiblingElmt(child);
                            aRootDest.appendChild(child);
                            child = next;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Maps each direct child element's name to its first direct text. When names repeat, the
        /// later child replaces the earlier entry; for example,
        /// &lt;r&gt;&lt;a&gt;1&lt;/a&gt;&lt;a&gt;2&lt;/a&gt;&lt;/r&gt; gives a=2.
        /// </summary>
        public static global::java.util.Properties childTextToProperties(global::org.w3c.dom.Element aRoot) {
            global::java.util.Properties result = new global::java.util.Properties();
            global::org.w3c.dom.Element child = getFirstChildElmt(aRoot);
            while (((object)(child)) != null) {
                result.put(child.getNodeName(), getTextNode(child));
                child = getFirstSiblingElmt(child);
            }
            return result;
        }
        
        public static global::org.w3c.dom.Element cloneElement(global::com.lornetro.util.CXDomUtils aDestDom, global::org.w3c.dom.Element aElmt, bool aCloneSubTree) {
            return cloneElement(aDestDom.getDom(), aElmt, aCloneSubTree);
        }
        
        /// <summary>
        /// Imports into the element's own document, which gives a detached copy that can be changed
        /// or attached without touching the original.
        /// </summary>
        public static global::org.w3c.dom.Element cloneElement(global::org.w3c.dom.Element aElmt, bool aCloneSubTree) {
            if ((((object)(aElmt)) != null)) {
                return ((global::org.w3c.dom.Element)(aElmt.getOwnerDocument().importNode(aElmt, aCloneSubTree)));
            }
            return null;
        }
        
        /// <summary>
        /// A null element gives aDefValue; parsing the attribute text, which is empty when the
        /// attribute is missing, is left to CXStringUtils.strToInt with aDefValue as its fallback.
        /// </summary>
        public static int getAttribInt(global::org.w3c.dom.Element aElmt, string aAttrib, int aDefValue) {
            if (((object)(aElmt)) == null) {
                return aDefValue;
            }
            return global::com.lornetro.util.CXStringUtils.strToInt(aElmt.getAttribute(aAttrib), aDefValue);
        }
        
        /// <summary>
        /// Counts only direct children with that exact tag name, by walking the child and sibling
        /// search pair.
        /// </summary>
        public static int getNbChildElmtByTag(global::org.w3c.dom.Node aNode, string aTagName) {
            int result = 0;
            if (((object)(aNode)) != null) {
                global::org.w3c.dom.Element child = getFirstChildElmtByTag(aNode, aTagName);
                while (((object)(child)) != null) {
                    ++(result);
                    child = getFirstSiblingElmtByTag(child, aTagName);
                }
            }
            return result;
        }
        
        public static global::org.w3c.dom.Element getFirstChildElmtByTagAndId(global::org.w3c.dom.Node aNode, string aTagName, string aIdValue) {
            return getFirstChildElmtByTagAndAttribut(aNode, aTagName, ATTR_ID, aIdValue);
        }
        
        /// <summary>
        /// getElementsByTagName lists descendants in document order and leaves out aElement itself,
        /// so the result is the first match in depth-first order; the loop stops as soon as it
        /// finds one.
        /// </summary>
        public static global::org.w3c.dom.Element getFirstDescElmtByTag(global::org.w3c.dom.Element aElement, string aTagName) {
            global::org.w3c.dom.Element result = null;
            global::org.w3c.dom.NodeList listNodes = aElement.getElementsByTagName(aTagName);
            for (int i = 0; 
                (i < listNodes.getLength()) 
                        && (((object)(result)) == null); ++(i)) {
                if (listNodes.item(i).getNodeType() == global::org.w3c.dom.Node.ELEMENT_NODE) {
                    result = ((global::org.w3c.dom.Element)(listNodes.item(i)));
                }
            }
            return result;
        }
        
        /// <summary>
        /// Like getFirstDescElmtByTag, but it also needs the attribute to equal aValue; a missing
        /// attribute reads as an empty string.
        /// </summary>
        public static global::org.w3c.dom.Element getFirstDescElmtByTagAndAttribut(global::org.w3c.dom.Element aElement, string aTagName, string aAttName, string aValue) {
            global::org.w3c.dom.Element result = null;
            global::org.w3c.dom.NodeList listNodes = aElement.getElementsByTagName(aTagName);
            for (int i = 0; 
                (i < listNodes.getLength()) 
                        && (((object)(result)) == null); ++(i)) {
                if ((listNodes.item(i).getNodeType() == global::org.w3c.dom.Node.ELEMENT_NODE) 
                            && global::java.lang.String.instancehelper_equals(((global::org.w3c.dom.Element)(listNodes.item(i))).getAttribute(aAttName), aValue)) {
                    result = ((global::org.w3c.dom.Element)(listNodes.item(i)));
                }
            }
            return result;
        }
        
        /// <summary>
        /// Climbs the ancestor chain and skips non-element parents. Because the Document node is
        /// not an element, the root element gives null.
        /// </summary>
        public static global::org.w3c.dom.Element getFirstParentElmt(global::org.w3c.dom.Node aNode) {
            if (((object)(aNode)) == null) {
                return null;
            }
            global::org.w3c.dom.Node parent = aNode.getParentNode();
            while ((((object)(parent)) != null) 
                        && (parent.getNodeType() != global::org.w3c.dom.Node.ELEMENT_NODE)) {
                parent = parent.getParentNode();
            }
            return ((global::org.w3c.dom.Element)(parent));
        }
        
        public static global::org.w3c.dom.Element getFirstParentElmtByTag(global::org.w3c.dom.Node aNode, string aTagName) {
            if (((object)(aNode)) == null) {
                return null;
            }
            global::org.w3c.dom.Node parent = aNode.getParentNode();
            while ((((object)(parent)) != null) 
                        && !((parent.getNodeType() == global::org.w3c.dom.Node.ELEMENT_NODE) 
                        && global::java.lang.String.instancehelper_equals(parent.getNodeName(), aTagName))) {
                parent = parent.getParentNode();
            }
            return ((global::org.w3c.dom.Element)(parent));
        }
        
        public static global::org.w3c.dom.Element getFirstSiblingElmtByTagAndId(global::org.w3c.dom.Node aNode, string aTagName, string aAttrIdValue) {
            return getFirstSiblingElmtByTagAndAttribut(aNode, aTagName, ATTR_ID, aAttrIdValue);
        }
        
        /// <summary>
        /// True when there is at least one direct text child, even an empty or whitespace-only one.
        /// </summary>
        public static bool hasTextNode(global::org.w3c.dom.Node aNode) {
            if (((object)(aNode)) == null) {
                return false;
            }
            return (((object)(findTextNode(aNode))) != null);
        }
        
        /// <summary>
        /// Appends a new text node after the existing children and removes nothing, so getTextNode
        /// still returns the first text child that was already there.
        /// </summary>
        public static void setTextValue(global::org.w3c.dom.Node aNode, string aValue) {
            global::org.w3c.dom.Document document = aNode.getOwnerDocument();
            global::org.w3c.dom.Text text = document.createTextNode(aValue);
            aNode.appendChild(text);
        }
        
        public static global::java.lang.Boolean getValueBool(global::org.w3c.dom.Element aElmt) {
            try {
                // Any exception from the conversion gives null rather than a value.
                return new global::java.lang.Boolean(global::com.lornetro.util.CXStringUtils.strToBoolean(getTextNode(aElmt)));
            }
            catch (global::System.Exception) {
                return null;
            }
        }
        
        public static global::java.lang.Integer getValueInt(global::org.w3c.dom.Element aElmt) {
            if (((object)(aElmt)) == null) {
                return null;
            }
            try {
                // Integer parsing does not trim or accept empty text. For example, "12" gives 12,
                // while "", " 12" and "abc" throw and give null.
                return new global::java.lang.Integer(getTextNode(aElmt));
            }
            catch (global::System.Exception) {
                return null;
            }
        }
        
        /// <summary>
        /// A null element gives aDefValue; text conversion and its fallback are left to
        /// CXStringUtils.strToInt.
        /// </summary>
        public static int getValueInt(global::org.w3c.dom.Element aElmt, int aDefValue) {
            if (((object)(aElmt)) == null) {
                return aDefValue;
            }
            return global::com.lornetro.util.CXStringUtils.strToInt(getTextNode(aElmt), aDefValue);
        }
        
        public static string getValueStr(global::org.w3c.dom.Element aElmt) {
            if (((object)(aElmt)) == null) {
                return null;
            }
            try {
                return getTextNode(aElmt);
            }
            catch (global::System.Exception) {
                return null;
            }
        }
        
        /// <summary>
        /// Removes every direct child of any node type, always taking the first one, and returns
        /// how many were removed; a null node gives 0.
        /// </summary>
        public static int removeChildren(global::org.w3c.dom.Node aNode) {
            if (((object)(aNode)) == null) {
                return 0;
            }
            int nbRemoved = 0;
            while (aNode.hasChildNodes()) {
                global::org.w3c.dom.Node child = aNode.getFirstChild();
                aNode.removeChild(child);
                ++(nbRemoved);
            }
            return nbRemoved;
        }
        
        /// <summary>
        /// Builds a new empty instance and imports a deep copy of this document's root into it, so
        /// the two trees share no nodes. Only the root element subtree is copied; the clone has no
        /// pXmlText. Any exception is rethrown as CloneNotSupportedException.
        /// </summary>
        public override object clone() {
            try {
                global::com.lornetro.util.CXDomUtils aClone = new CXDomUtils();
                global::org.w3c.dom.Element cloneRoot = cloneElement(aClone.pDom, this.pDom.getDocumentElement(), true);
                aClone.pDom.appendChild(cloneRoot);
                return aClone;
            }
            catch (global::System.Exception e) {
                throw new global::java.lang.CloneNotSupportedException(new global::java.lang.StringBuilder().append("Can\'t clone CXDomUtils \n").append(global::com.lornetro.util.CException.eMiniInString(e)).toString());
            }
        }
        
        /// <summary>
        /// Adopts the given document as it is, with no copy and no parsing.
        /// </summary>
        public CXDomUtils(global::org.w3c.dom.Document aDom) {
            this.pDom = null;
            this.pXmlText = null;
            this.pDom = aDom;
        }
        
        public CXDomUtils(global::java.io.File aFile) {
            this.pDom = null;
            this.pXmlText = null;
            this.parse(aFile);
        }
        
        public CXDomUtils(global::java.io.InputStream aStream) {
            this.pDom = null;
            this.pXmlText = null;
            this.parse(aStream);
        }
        
        /// <summary>
        /// The tag and attribute names are inserted into the XPath as they are, and only the value
        /// is quoted through xPathLiteral. The search covers the whole document, and
        /// XPathConstants.NODE gives the first match in document order. Any failure, including an
        /// invalid expression, gives null.
        /// </summary>
        public virtual global::org.w3c.dom.Node getNodeByTagNameAndOneAtt(string aTagName, string aAttribId, string aAttribValue) {
            string xPath = new global::java.lang.StringBuilder().append("//").append(aTagName).append("[@").append(aAttribId).append("=").append(xPathLiteral(aAttribValue)).append("]").toString();
            try {
                global::javax.xml.xpath.XPathFactory factory = global::javax.xml.xpath.XPathFactory.newInstance();
                global::javax.xml.xpath.XPath xPath1 = factory.newXPath();
                global::org.w3c.dom.Node node = ((global::org.w3c.dom.Node)(xPath1.evaluate(xPath, this.getDom(), global::javax.xml.xpath.XPathConstants.NODE)));
                return node;
            }
            catch (global::System.Exception) {
                return null;
            }
        }
        
        /// <summary>
        /// XPath 1.0 string literals have no escape character, so the quote type that the value
        /// does not contain is used. A value containing both kinds is split at each double quote
        /// and joined with concat. Example: a"b'c becomes concat("a",'"',"b'c"). A null value is
        /// matched as the text null.
        /// </summary>
        private static string xPathLiteral(string aValue) {
            string value = (((object)(aValue)) == null ? "null" : aValue);
            if (value.IndexOf('\"') < 0) {
                return "\"" + value + "\"";
            }
            if (value.IndexOf('\'') < 0) {
                return "\'" + value + "\'";
            }
            return "concat(\"" + value.Replace("\"", "\",\'\"\',\"") + "\")";
        }
        
        public virtual global::org.w3c.dom.Element setRootElmt(string aNodeName) {
            return this.setRootElmt(this.createElement(aNodeName));
        }
        
        /// <summary>
        /// Warnings are ignored so that they do not stop parsing.
        /// </summary>
        public virtual void warning(global::org.xml.sax.SAXParseException aExcep) {
        }
        
        /// <summary>
        /// Throwing from the error handler stops parse, and the builder's parse call rethrows the
        /// exception to the caller.
        /// </summary>
        public virtual void error(global::org.xml.sax.SAXParseException aExcep) {
            string message = new global::java.lang.StringBuilder().append("DOM parsing error. ").append(this.saxEcepToStr(aExcep)).toString();
            throw new global::org.xml.sax.SAXException(message);
        }
        
        public virtual void fatalError(global::org.xml.sax.SAXParseException aExcep) {
            string message = new global::java.lang.StringBuilder().append("DOM parsing fatal error. ").append(this.saxEcepToStr(aExcep)).toString();
            throw new global::org.xml.sax.SAXException(message);
        }
        
        /// <summary>
        /// Turns off external general and parameter entities and external DTD loading for every
        /// builder made from the shared factory. The three setFeature calls share one try block, so
        /// an exception from one call is caught and the calls after it are not run.
        /// </summary>
        static CXDomUtils() {
            CXDomUtils.pBuilderFactory = global::javax.xml.parsers.DocumentBuilderFactory.newInstance();
            try {
                CXDomUtils.pBuilderFactory.setFeature("http://xml.org/sax/features/external-general-entities", false);
                CXDomUtils.pBuilderFactory.setFeature("http://xml.org/sax/features/external-parameter-entities", false);
                CXDomUtils.pBuilderFactory.setFeature("http://apache.org/xml/features/nonvalidating/load-external-dtd", false);
            }
            catch (global::System.Exception) {
            }
            CXDomUtils.pBuilderFactory.setXIncludeAware(false);
            CXDomUtils.pTransformerFactory = global::javax.xml.transform.TransformerFactory.newInstance();
        }
    }
}
