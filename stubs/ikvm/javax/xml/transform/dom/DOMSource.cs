// Stand-in for javax.xml.transform.dom of the Java class library.
namespace javax.xml.transform.dom
{
    /// <summary>
    /// Java's DOMSource also defines the FEATURE constant, missing here.
    /// </summary>
    public class DOMSource : javax.xml.transform.Source
    {
        private org.w3c.dom.Node pNode;
        private string pSystemId;

        public DOMSource()
        {
        }

        public DOMSource(org.w3c.dom.Node n)
        {
            this.pNode = n;
        }

        public DOMSource(org.w3c.dom.Node node, string systemID)
        {
            this.pNode = node;
            this.pSystemId = systemID;
        }

        public virtual void setNode(org.w3c.dom.Node node) { pNode = node; }
        public virtual org.w3c.dom.Node getNode() { return pNode; }
        public virtual void setSystemId(string systemID) { pSystemId = systemID; }
        public virtual string getSystemId() { return pSystemId; }
    }
}
