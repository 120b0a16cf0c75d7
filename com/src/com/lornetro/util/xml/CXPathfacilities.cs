/*
 * Evaluates XPath expressions over DOM trees through javax.xml.xpath, creating a new XPathFactory
 * and XPath on every call, so calls share no state. Two methods run a caller's expression and
 * return either one node or a node set. The two attribute helpers build a //tag[@attr="value"]
 * expression and evaluate it the same way. The expression methods let exceptions reach the caller,
 * while the attribute helpers catch Java exceptions and return null.
 */
namespace com.lornetro.util.xml
{
    public class CXPathfacilities : java.lang.Object
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.Exception" })]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 119, 162, 103, 104 })]
        public static global::org.w3c.dom.Node getNodeByXPATH(global::org.w3c.dom.Document aDoc, string aXpathTagName)
        {
            // With XPathConstants.NODE the first match in document order is returned, or null when
            // nothing matches.
            return (global::org.w3c.dom.Node)((global::javax.xml.xpath.XPathFactory.newInstance()).newXPath()).evaluate(aXpathTagName, (object)aDoc, global::javax.xml.xpath.XPathConstants.NODE);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)22)]
        public CXPathfacilities() : base()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 133, 98, 255, 39, 70, 103, 104, 159, 17, 99 })]
        public static global::org.w3c.dom.NodeList getNodeListByTagNameAndOneAtt(global::org.w3c.dom.Document aDoc, string aTagName, string aAttribId, string aAttribValue)
        {
            // For tag item, attribute id and value 7 this builds //item[@id="7"], which matches
            // item elements at any depth. The value goes in unescaped, so a value containing a
            // double quote yields a different or invalid expression.
            string expression = new global::java.lang.StringBuilder().append("//").append(aTagName).append("[@").append(aAttribId).append("=\"")
               .append(aAttribValue)
               .append("\"]")
               .toString();
            try
            {
                global::javax.xml.xpath.XPathFactory xPathFactory = global::javax.xml.xpath.XPathFactory.newInstance();
                global::javax.xml.xpath.XPath xPath = xPathFactory.newXPath();
                return (global::org.w3c.dom.NodeList)xPath.evaluate(expression, (object)aDoc, global::javax.xml.xpath.XPathConstants.NODESET);
            }
            catch (global::System.Exception ex)
            {
                // Only Java exceptions are handled here: anything that maps to none is rethrown as
                // is, while a Java exception, such as one from an invalid expression, is dropped.
                global::java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (e == null)
                {
                    throw;
                }
                // A query with no matches yields an empty NodeList, not null, so null here only
                // signals that evaluation failed.
                return null;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.Exception" })]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 127, 162, 103, 104 })]
        public static global::org.w3c.dom.NodeList getNodeListByXPATH(global::org.w3c.dom.Node aNode, string aXPath)
        {
            // aNode is the context node, so relative paths start from it, while a path beginning
            // with / or // still searches from the document root.
            return (global::org.w3c.dom.NodeList)((global::javax.xml.xpath.XPathFactory.newInstance()).newXPath()).evaluate(aXPath, (object)aNode, global::javax.xml.xpath.XPathConstants.NODESET);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 124, 66, 255, 39, 70, 159, 4, 98 })]
        public static global::org.w3c.dom.Node getNodeByTagNameAndOneAtt(global::org.w3c.dom.Document aDoc, string aTagName, string aAttribId, string aAttribValue)
        {
            string expression = new global::java.lang.StringBuilder().append("//").append(aTagName).append("[@").append(aAttribId).append("=\"")
               .append(aAttribValue)
               .append("\"]")
               .toString();
            try
            {
                // getNodeByXPATH already returns null when nothing matches, so a null result here
                // can mean either no match or a failed evaluation.
                return getNodeByXPATH(aDoc, expression);
            }
            catch (global::System.Exception ex)
            {
                global::java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (e == null)
                {
                    throw;
                }
                return null;
            }
        }
    }
}
