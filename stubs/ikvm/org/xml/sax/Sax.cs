// Stand-in for org.xml.sax of the Java class library: the exceptions, InputSource and
// ErrorHandler that the XML parsing of javax.xml.parsers uses.
namespace org.xml.sax
{
    public class SAXException : java.lang.Exception
    {
        private readonly System.Exception pException;

        public SAXException() : base()
        {
        }

        public SAXException(string message) : base(message)
        {
        }

        /// <summary>
        /// The wrapped exception's message becomes this exception's own message at construction. In
        /// Java, SAXException(Exception) keeps a null message and getMessage falls back to the
        /// wrapped exception's message, so getMessage gives the same text either way.
        /// </summary>
        public SAXException(System.Exception e) : base(e?.Message)
        {
            this.pException = e;
        }

        public SAXException(string message, System.Exception e) : base(message)
        {
            this.pException = e;
        }

        public virtual System.Exception getException()
        {
            return pException;
        }
    }

    public class SAXParseException : SAXException
    {
        private readonly string pPublicId;
        private readonly string pSystemId;
        private readonly int pLineNumber;
        private readonly int pColumnNumber;

        public SAXParseException(string message, string publicId, string systemId, int lineNumber, int columnNumber) : base(message)
        {
            this.pPublicId = publicId;
            this.pSystemId = systemId;
            this.pLineNumber = lineNumber;
            this.pColumnNumber = columnNumber;
        }

        public SAXParseException(string message, string publicId, string systemId, int lineNumber, int columnNumber, System.Exception e) : base(message, e)
        {
            this.pPublicId = publicId;
            this.pSystemId = systemId;
            this.pLineNumber = lineNumber;
            this.pColumnNumber = columnNumber;
        }

        public virtual string getPublicId()
        {
            return pPublicId;
        }

        public virtual string getSystemId()
        {
            return pSystemId;
        }

        public virtual int getLineNumber()
        {
            return pLineNumber;
        }

        public virtual int getColumnNumber()
        {
            return pColumnNumber;
        }
    }

    public interface ErrorHandler
    {
        void warning(SAXParseException exception);
        void error(SAXParseException exception);
        void fatalError(SAXParseException exception);
    }

    public class InputSource
    {
        private string pPublicId;
        private string pSystemId;
        private java.io.InputStream pByteStream;
        private java.io.Reader pCharacterStream;
        private string pEncoding;

        public InputSource()
        {
        }

        public InputSource(string systemId)
        {
            this.pSystemId = systemId;
        }

        public InputSource(java.io.InputStream byteStream)
        {
            this.pByteStream = byteStream;
        }

        public InputSource(java.io.Reader characterStream)
        {
            this.pCharacterStream = characterStream;
        }

        public virtual void setPublicId(string publicId) { pPublicId = publicId; }
        public virtual string getPublicId() { return pPublicId; }
        public virtual void setSystemId(string systemId) { pSystemId = systemId; }
        public virtual string getSystemId() { return pSystemId; }
        public virtual void setByteStream(java.io.InputStream byteStream) { pByteStream = byteStream; }
        public virtual java.io.InputStream getByteStream() { return pByteStream; }
        public virtual void setEncoding(string encoding) { pEncoding = encoding; }
        public virtual string getEncoding() { return pEncoding; }
        public virtual void setCharacterStream(java.io.Reader characterStream) { pCharacterStream = characterStream; }
        public virtual java.io.Reader getCharacterStream() { return pCharacterStream; }
    }
}
