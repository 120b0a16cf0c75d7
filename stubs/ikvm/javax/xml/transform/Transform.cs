// Stand-in for javax.xml.transform of the Java class library: TransformerFactory and Transformer
// serialising DOM and stream sources (identity transform, with the indent output properties) and
// running XSLT stylesheets through System.Xml.Xsl.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace javax.xml.transform
{
    public interface Source
    {
        void setSystemId(string systemId);
        string getSystemId();
    }

    public interface Result
    {
        void setSystemId(string systemId);
        string getSystemId();
    }

    public interface ErrorListener
    {
        void warning(TransformerException exception);
        void error(TransformerException exception);
        void fatalError(TransformerException exception);
    }

    public class TransformerException : java.lang.Exception
    {
        private readonly System.Exception pException;

        public TransformerException(string message) : base(message)
        {
        }

        public TransformerException(System.Exception e) : base(e?.Message)
        {
            this.pException = e;
        }

        public TransformerException(string message, System.Exception e) : base(message)
        {
            this.pException = e;
        }

        public virtual System.Exception getException()
        {
            return pException;
        }

        /// <summary>
        /// Only the message is returned; Java appends the system id, line and column when the
        /// exception carries a locator, which this stub never has.
        /// </summary>
        public virtual string getMessageAndLocation()
        {
            return Message;
        }
    }

    public class TransformerConfigurationException : TransformerException
    {
        public TransformerConfigurationException(string message) : base(message)
        {
        }

        public TransformerConfigurationException(string message, System.Exception e) : base(message, e)
        {
        }
    }

    public sealed class OutputKeys
    {
        public const string METHOD = "method";
        public const string VERSION = "version";
        public const string ENCODING = "encoding";
        public const string OMIT_XML_DECLARATION = "omit-xml-declaration";
        public const string STANDALONE = "standalone";
        public const string DOCTYPE_PUBLIC = "doctype-public";
        public const string DOCTYPE_SYSTEM = "doctype-system";
        public const string CDATA_SECTION_ELEMENTS = "cdata-section-elements";
        public const string INDENT = "indent";
        public const string MEDIA_TYPE = "media-type";

        private OutputKeys()
        {
        }
    }

    public class TransformerFactory
    {
        private ErrorListener pErrorListener;
        private bool pSecureProcessing;

        protected TransformerFactory()
        {
        }

        /// <summary>
        /// Always builds this class, whereas Java looks up an implementation through system
        /// properties and service providers.
        /// </summary>
        public static TransformerFactory newInstance()
        {
            return new TransformerFactory();
        }

        public virtual void setFeature(string name, bool value)
        {
            if (name != XMLConstants.FEATURE_SECURE_PROCESSING)
            {
                throw new TransformerConfigurationException("Feature '" + name + "' is not recognized.");
            }
            pSecureProcessing = value;
        }

        public virtual bool getFeature(string name)
        {
            // Java's factory also answers true for its supported source and result features, such
            // as the DOM and stream ones; here every name but secure processing gives false.
            return name == XMLConstants.FEATURE_SECURE_PROCESSING ? pSecureProcessing : false;
        }

        public virtual void setErrorListener(ErrorListener listener)
        {
            pErrorListener = listener;
        }

        public virtual ErrorListener getErrorListener()
        {
            return pErrorListener;
        }

        /// <summary>An identity transformer: copies its source to its result.</summary>
        public virtual Transformer newTransformer()
        {
            return new Transformer(null, pSecureProcessing);
        }

        /// <summary>A transformer running the XSLT stylesheet read from aSource.</summary>
        public virtual Transformer newTransformer(Source source)
        {
            var xslt = new XslCompiledTransform();
            try
            {
                XsltSettings settings = pSecureProcessing ? XsltSettings.Default : new XsltSettings(true, false);
                XmlResolver resolver = pSecureProcessing ? null : new XmlUrlResolver();
                using (XmlReader reader = TransformIO.OpenReader(source, pSecureProcessing))
                {
                    xslt.Load(reader, settings, resolver);
                }
            }
            catch (System.Exception e) when (e is XsltException || e is XmlException || e is IOException)
            {
                var ex = new TransformerConfigurationException(e.Message, e);
                if (pErrorListener != null)
                {
                    pErrorListener.fatalError(ex);
                }
                throw ex;
            }
            return new Transformer(xslt, pSecureProcessing);
        }
    }

    public class Transformer
    {
        private readonly XslCompiledTransform pXslt;
        private readonly bool pSecureProcessing;
        private readonly Dictionary<string, string> pOutput = new Dictionary<string, string>();
        private readonly Dictionary<string, object> pParameters = new Dictionary<string, object>();
        private ErrorListener pErrorListener;

        internal Transformer(XslCompiledTransform aXslt, bool aSecureProcessing)
        {
            this.pXslt = aXslt;
            this.pSecureProcessing = aSecureProcessing;
        }

        public virtual void setOutputProperty(string name, string value)
        {
            // Any name is stored, unlike Java, which throws IllegalArgumentException for an
            // unknown name without a namespace; the doctype and cdata-section-elements properties
            // are stored but never written out, while Java applies them.
            pOutput[name] = value;
        }

        public virtual string getOutputProperty(string name)
        {
            // Unset names give null, whereas Java returns the default value, for example xml for
            // the method and UTF-8 for the encoding.
            pOutput.TryGetValue(name, out string value);
            return value;
        }

        public virtual void setParameter(string name, object value)
        {
            // A null value is stored and later passed to a stylesheet as an empty string, unlike
            // Java, which throws NullPointerException.
            pParameters[name] = value;
        }

        public virtual object getParameter(string name)
        {
            pParameters.TryGetValue(name, out object value);
            return value;
        }

        public virtual void clearParameters()
        {
            pParameters.Clear();
        }

        public virtual void setErrorListener(ErrorListener listener)
        {
            pErrorListener = listener;
        }

        public virtual ErrorListener getErrorListener()
        {
            return pErrorListener;
        }

        public virtual void transform(Source xmlSource, Result outputTarget)
        {
            try
            {
                if (pXslt == null)
                {
                    Identity(xmlSource, outputTarget);
                }
                else
                {
                    Xslt(xmlSource, outputTarget);
                }
            }
            catch (System.Exception e) when (e is XsltException || e is XmlException || e is IOException || e is InvalidOperationException)
            {
                var ex = new TransformerException(e.Message, e);
                if (pErrorListener != null)
                {
                    pErrorListener.fatalError(ex);
                }
                throw ex;
            }
        }

        private bool Yes(string aName)
        {
            return getOutputProperty(aName) == "yes";
        }

        private void Identity(Source aSource, Result aResult)
        {
            org.w3c.dom.Node node;
            bool fromDom = aSource is javax.xml.transform.dom.DOMSource;
            if (fromDom)
            {
                node = ((javax.xml.transform.dom.DOMSource)aSource).getNode();
            }
            else
            {
                var doc = new XmlDocument { PreserveWhitespace = true };
                using (XmlReader reader = TransformIO.OpenReader(aSource, pSecureProcessing))
                {
                    doc.Load(reader);
                }
                if (doc.FirstChild is XmlDeclaration decl) doc.RemoveChild(decl);
                node = org.w3c.dom.XmlDom.wrap(doc);
            }
            string encoding = getOutputProperty(OutputKeys.ENCODING) ?? "UTF-8";
            using (TextWriter writer = TransformIO.OpenWriter(aResult, encoding, out bool close))
            {
                var serializer = new DomSerializer(writer, Yes(OutputKeys.INDENT), ParseAmount(getOutputProperty("{http://xml.apache.org/xslt}indent-amount")));
                string method = getOutputProperty(OutputKeys.METHOD) ?? "xml";
                if (method == "text")
                {
                    writer.Write(node?.getTextContent() ?? (node is org.w3c.dom.Document d ? d.getDocumentElement()?.getTextContent() : null) ?? "");
                }
                else
                {
                    if (method == "xml" && !Yes(OutputKeys.OMIT_XML_DECLARATION))
                    {
                        string standalone = getOutputProperty(OutputKeys.STANDALONE);
                        if (standalone == null && fromDom && node is org.w3c.dom.Document doc)
                        {
                            standalone = doc.getXmlStandalone() ? "yes" : "no";
                        }
                        writer.Write("<?xml version=\"" + (getOutputProperty(OutputKeys.VERSION) ?? "1.0") + "\" encoding=\"" + encoding + "\"" + (standalone == null ? "" : " standalone=\"" + standalone + "\"") + "?>");
                        if (serializer.Indent) writer.Write(Environment.NewLine);
                    }
                    if (node != null) serializer.Write(node, 0);
                }
                writer.Flush();
            }
        }

        private static int ParseAmount(string aValue)
        {
            return int.TryParse(aValue, out int amount) && amount > 0 ? amount : 0;
        }

        private void Xslt(Source aSource, Result aResult)
        {
            var args = new XsltArgumentList();
            foreach (var p in pParameters)
            {
                args.AddParam(p.Key, "", p.Value is string || p.Value is double || p.Value is bool ? p.Value : p.Value?.ToString() ?? "");
            }
            XmlWriterSettings settings = pXslt.OutputSettings.Clone();
            if (pOutput.ContainsKey(OutputKeys.INDENT)) settings.Indent = Yes(OutputKeys.INDENT);
            int amount = ParseAmount(getOutputProperty("{http://xml.apache.org/xslt}indent-amount"));
            if (pOutput.ContainsKey("{http://xml.apache.org/xslt}indent-amount")) settings.IndentChars = new string(' ', amount);
            if (pOutput.ContainsKey(OutputKeys.OMIT_XML_DECLARATION)) settings.OmitXmlDeclaration = Yes(OutputKeys.OMIT_XML_DECLARATION);
            string encoding = getOutputProperty(OutputKeys.ENCODING) ?? settings.Encoding.WebName;
            XmlNode input;
            if (aSource is javax.xml.transform.dom.DOMSource dom)
            {
                var doc = new XmlDocument();
                input = org.w3c.dom.XmlDom.unwrap(dom.getNode()) ?? org.w3c.dom.XmlDom.import(doc, dom.getNode(), true);
                if (input.ParentNode == null && input.OwnerDocument == doc) doc.AppendChild(input);
            }
            else
            {
                var doc = new XmlDocument { PreserveWhitespace = true };
                using (XmlReader reader = TransformIO.OpenReader(aSource, pSecureProcessing))
                {
                    doc.Load(reader);
                }
                input = doc;
            }
            using (TextWriter writer = TransformIO.OpenWriter(aResult, encoding, out bool close))
            {
                using (XmlWriter xw = XmlWriter.Create(writer, settings))
                {
                    pXslt.Transform(input, args, xw, pSecureProcessing ? null : new XmlUrlResolver());
                }
                writer.Flush();
            }
        }
    }

    internal static class TransformIO
    {
        internal static XmlReader OpenReader(Source aSource, bool aSecure)
        {
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = aSecure ? null : new XmlUrlResolver() };
            if (aSource is javax.xml.transform.stream.StreamSource ss)
            {
                if (ss.getReader() != null) return XmlReader.Create(javax.xml.JavaStreams.ToTextReader(ss.getReader()), settings, ss.getSystemId());
                if (ss.getInputStream() != null) return XmlReader.Create(javax.xml.JavaStreams.ToStream(ss.getInputStream()), settings, ss.getSystemId());
                if (ss.getSystemId() != null) return XmlReader.Create(ss.getSystemId(), settings);
                throw new TransformerException("The stream source holds no stream and no system id");
            }
            if (aSource is javax.xml.transform.dom.DOMSource ds)
            {
                XmlNode node = org.w3c.dom.XmlDom.unwrap(ds.getNode());
                if (node == null)
                {
                    var doc = new XmlDocument();
                    node = org.w3c.dom.XmlDom.import(doc, ds.getNode(), true);
                    doc.AppendChild(node);
                }
                return new XmlNodeReader(node);
            }
            // Only stream and DOM sources are read; Java also takes SAX and StAX sources.
            throw new TransformerException("Unsupported source " + aSource);
        }

        /// <summary>A writer over the result; aClose tells whether the writer owns what it wraps.</summary>
        internal static TextWriter OpenWriter(Result aResult, string aEncoding, out bool aClose)
        {
            var result = aResult as javax.xml.transform.stream.StreamResult;
            // Only stream results are written; Java also writes to DOM, SAX and StAX results.
            if (result == null) throw new TransformerException("Unsupported result " + aResult);
            Encoding encoding = aEncoding.Equals("UTF-8", StringComparison.OrdinalIgnoreCase) ? new UTF8Encoding(false) : Encoding.GetEncoding(aEncoding);
            aClose = false;
            if (result.getWriter() != null) return new KeepOpen(javax.xml.JavaStreams.ToTextWriter(result.getWriter()));
            if (result.getOutputStream() != null) return new KeepOpen(new StreamWriter(javax.xml.JavaStreams.ToStream(result.getOutputStream()), encoding));
            string systemId = result.getSystemId();
            if (systemId == null) throw new TransformerException("The stream result holds no stream and no system id");
            string path = systemId.StartsWith("file:", StringComparison.Ordinal) ? new Uri(systemId).LocalPath : systemId;
            aClose = true;
            return new StreamWriter(path, false, encoding);
        }

        /// <summary>Flushes but does not close the caller's writer or stream.</summary>
        private sealed class KeepOpen : TextWriter
        {
            private readonly TextWriter pInner;

            internal KeepOpen(TextWriter aInner) { pInner = aInner; }

            public override Encoding Encoding => pInner.Encoding;
            public override void Write(char value) { pInner.Write(value); }
            public override void Write(char[] buffer, int index, int count) { pInner.Write(buffer, index, count); }
            public override void Write(string value) { pInner.Write(value); }
            public override void Flush() { pInner.Flush(); }

            protected override void Dispose(bool disposing)
            {
                if (disposing) pInner.Flush();
            }
        }
    }

    /// <summary>Writes any org.w3c.dom node as XML text.</summary>
    internal sealed class DomSerializer
    {
        private readonly TextWriter pWriter;
        internal readonly bool Indent;
        private readonly int pAmount;

        internal DomSerializer(TextWriter aWriter, bool aIndent, int aAmount)
        {
            this.pWriter = aWriter;
            this.Indent = aIndent;
            this.pAmount = aAmount;
        }

        private void NewLine(int aDepth)
        {
            pWriter.Write(Environment.NewLine);
            pWriter.Write(new string(' ', aDepth * pAmount));
        }

        private static bool IsBlank(string s)
        {
            foreach (char c in s ?? "")
            {
                if (c != ' ' && c != '\t' && c != '\r' && c != '\n') return false;
            }
            return true;
        }

        /// <summary>Children go on lines of their own only when no text child has content.</summary>
        private bool BlockContent(org.w3c.dom.Node aNode)
        {
            if (!Indent) return false;
            bool any = false;
            for (org.w3c.dom.Node c = aNode.getFirstChild(); c != null; c = c.getNextSibling())
            {
                short type = c.getNodeType();
                if (type == org.w3c.dom.Node.TEXT_NODE || type == org.w3c.dom.Node.CDATA_SECTION_NODE || type == org.w3c.dom.Node.ENTITY_REFERENCE_NODE)
                {
                    if (type != org.w3c.dom.Node.TEXT_NODE || !IsBlank(c.getNodeValue())) return false;
                }
                else
                {
                    any = true;
                }
            }
            return any;
        }

        internal void Write(org.w3c.dom.Node aNode, int aDepth)
        {
            switch (aNode.getNodeType())
            {
                case org.w3c.dom.Node.DOCUMENT_NODE:
                case org.w3c.dom.Node.DOCUMENT_FRAGMENT_NODE:
                    bool first = true;
                    for (org.w3c.dom.Node c = aNode.getFirstChild(); c != null; c = c.getNextSibling())
                    {
                        short type = c.getNodeType();
                        if (type == org.w3c.dom.Node.DOCUMENT_TYPE_NODE) continue;
                        if (Indent && type == org.w3c.dom.Node.TEXT_NODE && IsBlank(c.getNodeValue())) continue;
                        if (Indent && !first && aNode.getNodeType() == org.w3c.dom.Node.DOCUMENT_NODE) pWriter.Write(Environment.NewLine);
                        Write(c, aDepth);
                        first = false;
                    }
                    if (Indent && aNode.getNodeType() == org.w3c.dom.Node.DOCUMENT_NODE) pWriter.Write(Environment.NewLine);
                    break;
                case org.w3c.dom.Node.ELEMENT_NODE:
                    pWriter.Write('<');
                    pWriter.Write(aNode.getNodeName());
                    org.w3c.dom.NamedNodeMap attrs = aNode.getAttributes();
                    for (int i = 0; attrs != null && i < attrs.getLength(); i++)
                    {
                        org.w3c.dom.Node a = attrs.item(i);
                        pWriter.Write(' ');
                        pWriter.Write(a.getNodeName());
                        pWriter.Write("=\"");
                        Escape(a.getNodeValue(), true);
                        pWriter.Write('"');
                    }
                    if (!aNode.hasChildNodes())
                    {
                        pWriter.Write("/>");
                        break;
                    }
                    pWriter.Write('>');
                    bool block = BlockContent(aNode);
                    for (org.w3c.dom.Node c = aNode.getFirstChild(); c != null; c = c.getNextSibling())
                    {
                        if (block)
                        {
                            if (c.getNodeType() == org.w3c.dom.Node.TEXT_NODE) continue;
                            NewLine(aDepth + 1);
                        }
                        Write(c, aDepth + 1);
                    }
                    if (block) NewLine(aDepth);
                    pWriter.Write("</");
                    pWriter.Write(aNode.getNodeName());
                    pWriter.Write('>');
                    break;
                case org.w3c.dom.Node.ATTRIBUTE_NODE:
                case org.w3c.dom.Node.TEXT_NODE:
                    Escape(aNode.getNodeValue(), false);
                    break;
                case org.w3c.dom.Node.CDATA_SECTION_NODE:
                    pWriter.Write("<![CDATA[");
                    pWriter.Write((aNode.getNodeValue() ?? "").Replace("]]>", "]]]]><![CDATA[>"));
                    pWriter.Write("]]>");
                    break;
                case org.w3c.dom.Node.COMMENT_NODE:
                    pWriter.Write("<!--");
                    pWriter.Write(aNode.getNodeValue());
                    pWriter.Write("-->");
                    break;
                case org.w3c.dom.Node.PROCESSING_INSTRUCTION_NODE:
                    pWriter.Write("<?");
                    pWriter.Write(aNode.getNodeName());
                    string data = aNode.getNodeValue();
                    if (!string.IsNullOrEmpty(data))
                    {
                        pWriter.Write(' ');
                        pWriter.Write(data);
                    }
                    pWriter.Write("?>");
                    break;
                case org.w3c.dom.Node.ENTITY_REFERENCE_NODE:
                    pWriter.Write('&');
                    pWriter.Write(aNode.getNodeName());
                    pWriter.Write(';');
                    break;
            }
        }

        private void Escape(string aText, bool aAttribute)
        {
            if (aText == null) return;
            foreach (char c in aText)
            {
                switch (c)
                {
                    case '&': pWriter.Write("&amp;"); break;
                    case '<': pWriter.Write("&lt;"); break;
                    case '>': pWriter.Write("&gt;"); break;
                    case '"': if (aAttribute) pWriter.Write("&quot;"); else pWriter.Write(c); break;
                    case '\n': if (aAttribute) pWriter.Write("&#10;"); else pWriter.Write(Environment.NewLine); break;
                    case '\r': pWriter.Write("&#13;"); break;
                    case '\t': if (aAttribute) pWriter.Write("&#9;"); else pWriter.Write(c); break;
                    default: pWriter.Write(c); break;
                }
            }
        }
    }
}
