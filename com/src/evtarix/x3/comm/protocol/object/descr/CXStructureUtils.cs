/*
 * Searches an XML schema held as a W3C DOM for structure declarations. findStructureDescr walks
 * the tree depth-first from a given node or the root and returns the first element that declares
 * the named structure. findTypeToStructureName scans the root's complexType descendants and
 * returns the type attribute of the first one whose name matches. The two methods share no state
 * and need no call order.
 */
namespace evtarix.x3.comm.protocol.@object.descr {

    using IKVM.Attributes;
    using java.lang;
    using org.w3c.dom;
    using System.Runtime.CompilerServices;

    public class CXStructureUtils : java.lang.Object {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 134, 98, 103, 131, 99, 99, 100, 138, 227, 69, 131, 108, 127, 4, 116, 110, 124, 103, 99, 127, 40, 127, 4, 11, 204, 100, 131, 99, 168 })]
        public static Element findStructureDescr(Document aDom, string aStructureElemName, Node aNode) {
            // A null document or name returns null before any traversal, and a null aNode starts
            // the search at the document element.
            if (aDom == null || aStructureElemName == null) {
                return null;
            }
            Node node = null;
            string name = aStructureElemName;
            if (aNode == null) {
                node = aDom.getDocumentElement();
            } else {
                node = aNode;
            }
            // Non-element nodes such as text or comments return null without their children being
            // searched.
            if (node is Element) {
                Element element = (Element) node;
                // A match needs all four: qualified node name "xs:element" (any case), a "name" attribute
                // equal ignoring case, and a first child whose qualified node name is exactly
                // "xs:complexType". A whitespace text node before the complexType makes the first
                // child fail the test.
                bool found = java.lang.String.instancehelper_equalsIgnoreCase("xs:element", element.getNodeName()) && java.lang.String.instancehelper_equalsIgnoreCase(element.getAttribute("name"), name) && element.getFirstChild() != null && java.lang.String.instancehelper_equals(element.getFirstChild().getNodeName(), "xs:complexType");
                if (!found) {
                    Element result = null;
                    int i = 0;
                    // Children are tried in document order and the loop stops at the first
                    // non-null result, so the earliest match in a preorder walk wins: an element
                    // nested under the first child beats a match that is the second child.
                    while (node.getChildNodes() != null && i < node.getChildNodes().getLength() && result == null) {
                        Node child = node.getChildNodes().item(i);
                        result = findStructureDescr(aDom, aStructureElemName, child);
                        i++;
                    }
                    if (result != null) {
                        return result;
                    }
                } else {
                    return element;
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        public CXStructureUtils() {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 125, 162, 99, 103, 114, 111, 105, 127, 2, 232, 61, 231, 71, 100, 111 })]
        public static string findTypeToStructureName(Document wDom, string aStructType) {
            Element structElement = null;
            if (wDom != null) {
                // The tag name must literally be "xs:complexType", so a schema using another
                // prefix finds nothing.
                NodeList complexTypes = wDom.getDocumentElement().getElementsByTagName("xs:complexType");
                int i = 0;
                while (i < complexTypes.getLength() && structElement == null) {
                    Node node = complexTypes.item(i);
                    // Names are compared ignoring case, and the loop ends at the first match.
                    if (node is Element && java.lang.String.instancehelper_equalsIgnoreCase(aStructType, ((Element) node).getAttribute("name"))) {
                        structElement = (Element) node;
                    }
                    i++;
                }
            }
            if (structElement != null) {
                return structElement.getAttribute("type");
            }
            // Reached when the document is null or no complexType name matched.
            return null;
        }
    }
}
