/*
 * Creates nodes of the library's DOM classes from a W3C node type code. It copies a node by
 * rebuilding it from that node's owner document, type, name and value alone. Element, attribute,
 * text, comment and document types are handled, and any other type yields null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.lornetro.util.xml
{
    internal class CLDomNodeFacotory : java.lang.Object {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(23)]
        internal static CLDomNode cloneNode(CLDomNode aSourceNode)
        {
            return newNode(aSourceNode.getOwnerDocument(), aSourceNode.getNodeType(), aSourceNode.getNodeName(), aSourceNode.getNodeValue());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
        159, 134, 129, 67, 191, 16, 139, 140, 139, 139,
        212
      })]
        internal static CLDomNode newNode(CLDomDocument aLDomDocument, short aNodeType, string aNodeName, string aValue)
        {
            switch (aNodeType)
            {
                case org.w3c.dom.Node.ELEMENT_NODE:
                    return new CLDomElement(aLDomDocument, aNodeName);
                case org.w3c.dom.Node.ATTRIBUTE_NODE:
                    return new CLDomAttribut(aLDomDocument, aNodeName, aValue);
                case org.w3c.dom.Node.TEXT_NODE:
                    // Text and comment nodes are built from the value; the name argument is not
                    // used.
                    return new CLDomText(aLDomDocument, aValue);
                case org.w3c.dom.Node.COMMENT_NODE:
                    return new CLDomComment(aLDomDocument, aValue);
                case org.w3c.dom.Node.DOCUMENT_NODE:
                    CLDomDocument.rk();
                    // A document type gets a new document that only shares the given document's
                    // tracer.
                    return new CLDomDocument(aLDomDocument.pTracer);
                default:
                    return null;
            }
        }

        [LineNumberTable(14)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CLDomNodeFacotory()
        {
        }
    }
}
