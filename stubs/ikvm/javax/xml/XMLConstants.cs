// Stand-in for javax.xml.XMLConstants of the Java class library.
namespace javax.xml
{
    public sealed class XMLConstants
    {
        public const string NULL_NS_URI = "";
        public const string DEFAULT_NS_PREFIX = "";
        public const string XML_NS_URI = "http://www.w3.org/XML/1998/namespace";
        public const string XML_NS_PREFIX = "xml";
        public const string XMLNS_ATTRIBUTE_NS_URI = "http://www.w3.org/2000/xmlns/";
        public const string XMLNS_ATTRIBUTE = "xmlns";
        public const string W3C_XML_SCHEMA_NS_URI = "http://www.w3.org/2001/XMLSchema";
        public const string FEATURE_SECURE_PROCESSING = "http://javax.xml.XMLConstants/feature/secure-processing";

        private XMLConstants()
        {
        }
    }
}
