/*
 * Wraps a reply and a request, both of type Reply, in one envelope that converts to and from an
 * XmlDocument. The constructor creates Reply only, so Request is null until it is set or read from
 * XML. FromXml builds a new serializer on each call.
 */
using Newtonsoft.Json;
using System.Xml;
using System.Xml.Serialization;

namespace BeldeLix.Console.Comm
{
    [JsonObject(IsReference = false)]
    [XmlType("x3webadmin")]
    public class X3WebadminXml
    {
        public X3WebadminXml()
        {
            Reply = new Reply();
        }

        [JsonProperty]
        [XmlElement("reply")]
        public Reply Reply { get; set; }

        [JsonProperty]
        [XmlElement("request")]
        public Reply Request { get; set; }

        public static X3WebadminXml FromXml(XmlDocument content)
        {
            X3WebadminXml message = null;
            var serializer = new XmlSerializer(typeof(X3WebadminXml));
            using (var reader = new XmlNodeReader(content))
            {
                message = (X3WebadminXml)serializer.Deserialize(reader);
            }
            return message;
        }

        public XmlDocument ToXml()
        {
            return ConfigReadWriteHelper.SerializeToXml(this);
        }
    }
}
