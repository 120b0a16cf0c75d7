/*
 * SAX-style callbacks for an XML parse. They cover document start, element start with attributes
 * and content, element data, comments and element end, plus warning, error and fatal error, and a
 * verbose-mode log hook.
 */
using System;

namespace com.lornetro.util.xml
{
    public interface CXmlSaxHandler
    {
        #region Methodes
        void startDocument();
        void startElement(String aTagName, CXmlAttributs attributes, String aContent);
        void elementData(String str);
        void elementComment(String str);
        void endElement(String str);
        void warning(CXmlException cxe);
        void error(CXmlException cxe);
        void fatalError(CXmlException cxe);
        void localAddLineObj(Object caller, int nVerboseMode, String str);
        #endregion
    }
}
