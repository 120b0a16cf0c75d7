// Stand-in for javax.xml.parsers of the Java class library: DocumentBuilderFactory and
// DocumentBuilder parsing with System.Xml into the org.w3c.dom nodes of org/w3c/dom/XmlDom.cs.
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace javax.xml.parsers
{
    public class ParserConfigurationException : java.lang.Exception
    {
        public ParserConfigurationException() : base()
        {
        }

        public ParserConfigurationException(string msg) : base(msg)
        {
        }
    }

    public class DocumentBuilderFactory
    {
        private bool pNamespaceAware;
        private bool pValidating;
        private bool pIgnoringElementContentWhitespace;
        private bool pExpandEntityReferences = true;
        private bool pIgnoringComments;
        private bool pCoalescing;
        private bool pXIncludeAware;
        private bool pExternalEntities = true;

        protected DocumentBuilderFactory()
        {
        }

        /// <summary>
        /// Always builds this class, whereas Java looks up an implementation through system
        /// properties and service providers.
        /// </summary>
        public static DocumentBuilderFactory newInstance()
        {
            return new DocumentBuilderFactory();
        }

        public virtual DocumentBuilder newDocumentBuilder()
        {
            var settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Parse,
                IgnoreComments = pIgnoringComments,
                IgnoreWhitespace = false,
                XmlResolver = pExternalEntities ? new XmlUrlResolver() : null,
            };
            return new DocumentBuilder(settings, pExternalEntities, pNamespaceAware, pIgnoringElementContentWhitespace, pCoalescing);
        }

        public virtual void setNamespaceAware(bool awareness) { pNamespaceAware = awareness; }
        public virtual bool isNamespaceAware() { return pNamespaceAware; }
        /// <summary>
        /// Builders only report this flag: System.Xml resolves namespaces either way, whereas Java
        /// without it gives parsed elements a null local name.
        /// </summary>
        public virtual void setValidating(bool validating) { pValidating = validating; }
        public virtual bool isValidating() { return pValidating; }
        public virtual void setIgnoringElementContentWhitespace(bool whitespace) { pIgnoringElementContentWhitespace = whitespace; }
        public virtual bool isIgnoringElementContentWhitespace() { return pIgnoringElementContentWhitespace; }
        public virtual void setExpandEntityReferences(bool expandEntityRef) { pExpandEntityReferences = expandEntityRef; }
        public virtual bool isExpandEntityReferences() { return pExpandEntityReferences; }
        public virtual void setIgnoringComments(bool ignoreComments) { pIgnoringComments = ignoreComments; }
        public virtual bool isIgnoringComments() { return pIgnoringComments; }
        public virtual void setCoalescing(bool coalescing) { pCoalescing = coalescing; }
        public virtual bool isCoalescing() { return pCoalescing; }
        /// <summary>
        /// Stored but never used, whereas Java with true processes XInclude elements in
        /// namespace-aware parses.
        /// </summary>
        public virtual void setXIncludeAware(bool state) { pXIncludeAware = state; }
        public virtual bool isXIncludeAware() { return pXIncludeAware; }

        /// <summary>
        /// The external-entity and external-DTD features switch the resolver of the parser; the
        /// secure-processing feature is accepted. Other features are unknown, as with a parser
        /// that lacks them.
        /// </summary>
        public virtual void setFeature(string name, bool value)
        {
            switch (name)
            {
                case "http://xml.org/sax/features/external-general-entities":
                case "http://xml.org/sax/features/external-parameter-entities":
                case "http://apache.org/xml/features/nonvalidating/load-external-dtd":
                    pExternalEntities = value;
                    return;
                case XMLConstants.FEATURE_SECURE_PROCESSING:
                    if (value) pExternalEntities = false;
                    return;
                // Accepted and ignored, so a DOCTYPE still parses, whereas Java with true makes
                // any DOCTYPE a fatal error.
                case "http://apache.org/xml/features/disallow-doctype-decl":
                    return;
            }
            throw new ParserConfigurationException("Feature '" + name + "' is not recognized.");
        }
    }

    public class DocumentBuilder
    {
        private readonly XmlReaderSettings pSettings;
        private readonly bool pExternalEntities;
        private readonly bool pNamespaceAware;
        private readonly bool pIgnoringWhitespace;
        private readonly bool pCoalescing;
        private org.xml.sax.ErrorHandler pErrorHandler;

        internal DocumentBuilder(XmlReaderSettings aSettings, bool aExternalEntities, bool aNamespaceAware, bool aIgnoringWhitespace, bool aCoalescing)
        {
            this.pSettings = aSettings;
            this.pExternalEntities = aExternalEntities;
            this.pNamespaceAware = aNamespaceAware;
            this.pIgnoringWhitespace = aIgnoringWhitespace;
            this.pCoalescing = aCoalescing;
        }

        public virtual void reset()
        {
            pErrorHandler = null;
        }

        public virtual bool isNamespaceAware()
        {
            return pNamespaceAware;
        }

        public virtual void setErrorHandler(org.xml.sax.ErrorHandler eh)
        {
            pErrorHandler = eh;
        }

        public virtual org.w3c.dom.Document newDocument()
        {
            return (org.w3c.dom.Document)org.w3c.dom.XmlDom.wrap(new XmlDocument());
        }

        public virtual org.w3c.dom.DOMImplementation getDOMImplementation()
        {
            return newDocument().getImplementation();
        }

        public virtual org.w3c.dom.Document parse(java.io.InputStream @is)
        {
            if (@is == null) throw new java.lang.IllegalArgumentException("InputStream cannot be null");
            return parse(new org.xml.sax.InputSource(@is));
        }

        public virtual org.w3c.dom.Document parse(java.io.InputStream @is, string systemId)
        {
            if (@is == null) throw new java.lang.IllegalArgumentException("InputStream cannot be null");
            var src = new org.xml.sax.InputSource(@is);
            src.setSystemId(systemId);
            return parse(src);
        }

        public virtual org.w3c.dom.Document parse(string uri)
        {
            if (uri == null) throw new java.lang.IllegalArgumentException("URI cannot be null");
            return parse(new org.xml.sax.InputSource(uri));
        }

        public virtual org.w3c.dom.Document parse(java.io.File f)
        {
            if (f == null) throw new java.lang.IllegalArgumentException("File cannot be null");
            return parse(new org.xml.sax.InputSource(new Uri(Path.GetFullPath(f.getPath())).AbsoluteUri));
        }

        public virtual org.w3c.dom.Document parse(org.xml.sax.InputSource @is)
        {
            if (@is == null) throw new java.lang.IllegalArgumentException("InputSource cannot be null");
            // Ignoring element-content whitespace here drops insignificant whitespace everywhere,
            // whereas Java drops it only in element-only content that a validating parse learns
            // from the DTD.
            var doc = new XmlDocument { PreserveWhitespace = !pIgnoringWhitespace, XmlResolver = pExternalEntities ? new XmlUrlResolver() : null };
            string systemId = @is.getSystemId();
            try
            {
                XmlReader reader;
                if (@is.getCharacterStream() != null)
                {
                    reader = XmlReader.Create(javax.xml.JavaStreams.ToTextReader(@is.getCharacterStream()), pSettings, systemId);
                }
                else if (@is.getByteStream() != null)
                {
                    Stream stream = javax.xml.JavaStreams.ToStream(@is.getByteStream());
                    reader = @is.getEncoding() != null
                        ? XmlReader.Create(new StreamReader(stream, Encoding.GetEncoding(@is.getEncoding())), pSettings, systemId)
                        : XmlReader.Create(stream, pSettings, systemId);
                }
                else if (systemId != null)
                {
                    reader = XmlReader.Create(systemId, pSettings);
                }
                else
                {
                    throw new java.lang.IllegalArgumentException("InputSource has no stream and no system id");
                }
                using (reader)
                {
                    doc.Load(reader);
                }
            }
            catch (XmlException e)
            {
                var ex = new org.xml.sax.SAXParseException(e.Message, @is.getPublicId(), systemId, e.LineNumber == 0 ? -1 : e.LineNumber, e.LinePosition == 0 ? -1 : e.LinePosition, e);
                if (pErrorHandler != null)
                {
                    pErrorHandler.fatalError(ex);
                }
                throw ex;
            }
            catch (System.IO.IOException e)
            {
                throw new java.io.IOException(e.Message);
            }
            var result = (org.w3c.dom.XDocumentAccess)org.w3c.dom.XmlDom.wrap(doc);
            if (doc.FirstChild is XmlDeclaration decl)
            {
                result.setDeclaration(decl.Version, decl.Encoding, decl.Standalone == "yes");
                doc.RemoveChild(decl);
            }
            // A DOM document holds no text outside its root element.
            for (XmlNode child = doc.FirstChild; child != null;)
            {
                XmlNode next = child.NextSibling;
                if (child is XmlWhitespace || child is XmlSignificantWhitespace) doc.RemoveChild(child);
                child = next;
            }
            // Java reports the encoding the parse actually used; here every byte stream or URI is
            // reported as UTF-8, even one in another encoding.
            result.setInput(systemId, @is.getCharacterStream() != null ? "UTF-16" : "UTF-8");
            if (pCoalescing)
            {
                foreach (XmlNode cdata in doc.SelectNodes("//text()"))
                {
                    if (cdata is XmlCDataSection)
                    {
                        cdata.ParentNode.ReplaceChild(doc.CreateTextNode(cdata.Value), cdata);
                    }
                }
                doc.Normalize();
            }
            return (org.w3c.dom.Document)result;
        }
    }
}
