// Stand-in for javax.xml.namespace.QName of the Java class library.
namespace javax.xml.@namespace
{
    public class QName
    {
        private readonly string pNamespaceURI;
        private readonly string pLocalPart;
        private readonly string pPrefix;

        public QName(string localPart) : this("", localPart, "")
        {
        }

        public QName(string namespaceURI, string localPart) : this(namespaceURI, localPart, "")
        {
        }

        public QName(string namespaceURI, string localPart, string prefix)
        {
            this.pNamespaceURI = namespaceURI ?? "";
            // A null local part is kept and a null prefix becomes empty here; Java's QName throws
            // IllegalArgumentException for either.
            this.pLocalPart = localPart;
            this.pPrefix = prefix ?? "";
        }

        public virtual string getNamespaceURI() { return pNamespaceURI; }
        public virtual string getLocalPart() { return pLocalPart; }
        public virtual string getPrefix() { return pPrefix; }

        public override bool Equals(object obj)
        {
            return obj is QName q && q.pNamespaceURI == pNamespaceURI && q.pLocalPart == pLocalPart;
        }

        public override int GetHashCode()
        {
            return pNamespaceURI.GetHashCode() ^ (pLocalPart ?? "").GetHashCode();
        }

        public override string ToString()
        {
            return pNamespaceURI.Length == 0 ? pLocalPart : "{" + pNamespaceURI + "}" + pLocalPart;
        }
    }
}
