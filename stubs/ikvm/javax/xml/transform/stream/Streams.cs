// Stand-in for javax.xml.transform.stream of the Java class library.
namespace javax.xml.transform.stream
{
    public class StreamSource : javax.xml.transform.Source
    {
        private java.io.InputStream pInputStream;
        private java.io.Reader pReader;
        private string pPublicId;
        private string pSystemId;

        public StreamSource()
        {
        }

        public StreamSource(java.io.InputStream inputStream)
        {
            this.pInputStream = inputStream;
        }

        public StreamSource(java.io.InputStream inputStream, string systemId)
        {
            this.pInputStream = inputStream;
            this.pSystemId = systemId;
        }

        public StreamSource(java.io.Reader reader)
        {
            this.pReader = reader;
        }

        public StreamSource(java.io.Reader reader, string systemId)
        {
            this.pReader = reader;
            this.pSystemId = systemId;
        }

        public StreamSource(string systemId)
        {
            this.pSystemId = systemId;
        }

        public StreamSource(java.io.File f)
        {
            this.pSystemId = new System.Uri(System.IO.Path.GetFullPath(f.getPath())).AbsoluteUri;
        }

        public virtual void setInputStream(java.io.InputStream inputStream) { pInputStream = inputStream; }
        public virtual java.io.InputStream getInputStream() { return pInputStream; }
        public virtual void setReader(java.io.Reader reader) { pReader = reader; }
        public virtual java.io.Reader getReader() { return pReader; }
        public virtual void setPublicId(string publicId) { pPublicId = publicId; }
        public virtual string getPublicId() { return pPublicId; }
        public virtual void setSystemId(string systemId) { pSystemId = systemId; }
        public virtual string getSystemId() { return pSystemId; }
    }

    public class StreamResult : javax.xml.transform.Result
    {
        private java.io.OutputStream pOutputStream;
        private java.io.Writer pWriter;
        private string pSystemId;

        public StreamResult()
        {
        }

        public StreamResult(java.io.OutputStream outputStream)
        {
            this.pOutputStream = outputStream;
        }

        public StreamResult(java.io.Writer writer)
        {
            this.pWriter = writer;
        }

        public StreamResult(string systemId)
        {
            this.pSystemId = systemId;
        }

        public StreamResult(java.io.File f)
        {
            // Same URI form as the StreamSource constructor above, which differs from Java's
            // file:/ form.
            this.pSystemId = new System.Uri(System.IO.Path.GetFullPath(f.getPath())).AbsoluteUri;
        }

        public virtual void setOutputStream(java.io.OutputStream outputStream) { pOutputStream = outputStream; }
        public virtual java.io.OutputStream getOutputStream() { return pOutputStream; }
        public virtual void setWriter(java.io.Writer writer) { pWriter = writer; }
        public virtual java.io.Writer getWriter() { return pWriter; }
        public virtual void setSystemId(string systemId) { pSystemId = systemId; }
        public virtual string getSystemId() { return pSystemId; }
    }
}
