/*
 * Turns the elements of a trace definition XML into a configured CTraceCli. startElement
 * dispatches on the element name. A trace element stores the client name and on/off flag. A server
 * element combines those with its host and port to create the CTraceCli. Chanel and module
 * elements then configure that instance. The elements must therefore arrive with trace before
 * server, and server before any chanel or module element.
 */
using com.lornetro.util.xml;
using java.lang;

namespace com.lornetro.tracecli
{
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
            this.pClientName = attrs.getProperty(ATTR_NAME);
            this.pTraceOn = attrs.getOnOffProperty(ATTR_ON);
        }

        private void startElementServer(com.lornetro.util.xml.CXmlAttributs attrs)
        {
            string host = attrs.getProperty(ATTR_HOST);
            // Integer.parseInt throws NumberFormatException when the port is not a decimal
            // integer, for example "80a".
            int port = java.lang.Integer.parseInt(attrs.getProperty(ATTR_PORT));
            // A second server element replaces the previously built CTraceCli. Any channels added
            // to the earlier one are not carried over.
            this.pTraceCli = new CTraceCli(this.pClientName, this.pTraceOn, host, port);
        }

        private void startElementChanel(com.lornetro.util.xml.CXmlAttributs attrs)
        {
            string name = attrs.getProperty(ATTR_NAME);
            int level = java.lang.Integer.parseInt(attrs.getProperty(ATTR_LEVEL));
            bool on = attrs.getOnOffProperty(ATTR_ON);
            // If no server element has been seen yet, pTraceCli is null and this call fails. The
            // same holds in startElementModule.
            this.pTraceCli.newChanel(on, name, level);
        }

        private void startElementModule(com.lornetro.util.xml.CXmlAttributs attrs)
        {
            string name = attrs.getProperty(ATTR_NAME);
            bool on = attrs.getOnOffProperty(ATTR_ON);
            this.pTraceCli.setModuleFilter(name, on);
        }

        public override void startElement(string aName, com.lornetro.util.xml.CXmlAttributs attrs, string aContent)
        {
            // Names are compared exactly and case-sensitively, and any other element name is
            // ignored.
            if (java.lang.String.instancehelper_equals(aName, TAG_TRACE))
                this.startElementTrace(attrs);
            else if (java.lang.String.instancehelper_equals(aName, TAG_SERVER))
                this.startElementServer(attrs);
            else if (java.lang.String.instancehelper_equals(aName, NODE_CHANEL))
                this.startElementChanel(attrs);
            else if (java.lang.String.instancehelper_equals(aName, NODE_MODULE))
                this.startElementModule(attrs);
        }
    }
}
