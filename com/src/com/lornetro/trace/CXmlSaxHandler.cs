/*
 * Callbacks for a SAX-style XML read: document start, each element's start with its attributes and
 * content, element end, then warnings and errors, where fatalError may throw CXmlException.
 */
using IKVM.Attributes;
using com.lornetro.util.xml;

namespace com.lornetro.trace
{
	public interface CXmlSaxHandler
	{
		void startDocument();

		void startElement(string aTagName, CXmlAttributs aAttributs, string aContent);

		void endElement(string aTagName);

		void warning(CXmlException cxe);

		void error(CXmlException cxe);

		[Throws(new string[] { "com.lornetro.trace.CXmlException" })]
		void fatalError(CXmlException cxe);

		void localAddLineObj(object aObject, int aLevel, string aLine);
	}
}
