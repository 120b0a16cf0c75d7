using com.lornetro.util.xml;
using java.lang;

namespace com.lornetro.tracecli
{
    /// <summary>
    /// Builds a CTraceCli from SAX events. The order of elements matters: "trace" must come before
    /// "server" so the name and on-flag are set. "server" must come before any "chanel" or
    /// "module", because those dereference pTraceCli and would throw while it is still null.
    /// </summary>
    internal class CTraceDefHandler : com.lornetro.util.xml.CAbstractSaxHandler
    {
        public const string ATTR_HOST = "host";
        public const string ATTR_LEVEL = "level";
        public const string ATTR_NAME = "name";
        public const string ATTR_ON = "on";
        public const string ATTR_PORT = "port";
        public const string NODE_CHANEL = "chanel";
        public const string NODE_MODULE = "module";
        public const string TAG_SERVER = "server";
        public const string TAG_TRACE = "trace";

        private string pClientName;
        private CTraceCli pTraceCli;
        private bool pTraceOn;

        internal CTraceDefHandler()
        {
            pClientName = null;
            pTraceCli = null;
            pTraceOn = false;
        }

        internal virtual CTraceCli getTraceCli()
        {
            return this.pTraceCli;
        }

        private void startElementTrace(com.lornetro.util.xml.CXmlAttributs attrs)
        {
            this.pClientName = attrs.getProperty("name");
            this.pTraceOn = attrs.getOnOffProperty("on");
        }

        private void startElementServer(com.lornetro.util.xml.CXmlAttributs attrs)
        {
            string property = attrs.getProperty("host");
            // parseInt throws NumberFormatException if the port attribute is missing or not
            // numeric, and that aborts the parse.
            int int32 = java.lang.Integer.parseInt(attrs.getProperty("port"));
            // A second "server" element replaces the client built earlier, dropping any channels
            // and filters already added to it.
            this.pTraceCli = new CTraceCli(this.pClientName, this.pTraceOn, property, int32);
        }

        private void startElementChanel(com.lornetro.util.xml.CXmlAttributs attrs)
        {
            string property = attrs.getProperty("name");
            int int32 = java.lang.Integer.parseInt(attrs.getProperty("level"));
            int index = attrs.getOnOffProperty("on") ? 1 : 0;
            CTraceCli cTraceCli = this.pTraceCli;
            int num = index != 0 ? 1 : 0;
            string str = property;
            int aLevel = int32;
            cTraceCli.newChanel(num != 0, str, aLevel);
        }

        private void startElementModule(com.lornetro.util.xml.CXmlAttributs attrs)
        {
            string property = attrs.getProperty("name");
            int index = attrs.getOnOffProperty("on") ? 1 : 0;
            this.pTraceCli.setModuleFilter(property, index != 0);
        }

        /// <summary>
        /// Element names are matched case-sensitively, and unknown elements are ignored.
        /// </summary>
        public override void startElement(string aName, com.lornetro.util.xml.CXmlAttributs attrs, string aContent)
        {
            if (java.lang.String.instancehelper_equals(aName, "trace"))
                this.startElementTrace(attrs);
            else if (java.lang.String.instancehelper_equals(aName, "server"))
                this.startElementServer(attrs);
            else if (java.lang.String.instancehelper_equals(aName, "chanel"))
                this.startElementChanel(attrs);
            else if (java.lang.String.instancehelper_equals(aName, "module"))
                this.startElementModule(attrs);
        }
    }
}
