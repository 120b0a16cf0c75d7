/*
 * Builds a CTraceCli from an XML trace definition string by parsing it with a CTraceDefHandler.
 */
using java.lang;

namespace com.lornetro.tracecli
{
    public class CTraceCliFactory : java.lang.Object
    {
        public const string TAG_TRACE = "trace";

        public static CTraceCli buildTraceCli(string aXmlTraceDef)
        {
            CTraceDefHandler handle = new CTraceDefHandler();
            com.lornetro.util.xml.CXmlParser cXmlParser = new com.lornetro.util.xml.CXmlParser(handle);
            cXmlParser.parse(aXmlTraceDef);
            // All errors the handler collected are joined into a single exception message.
            // Otherwise the handler's CTraceCli is returned.
            if (handle.hasError())
            {
                throw new java.lang.Exception(handle.errorsToString());
            }
            return handle.getTraceCli();
        }

        public CTraceCliFactory()
        {
        }
    }
}
