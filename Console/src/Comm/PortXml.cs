/*
 * Holds one string id, serialized as the id attribute of an XML port element and as JSON.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace BeldeLix.Console.Comm
{
    [XmlType("port")]
    [JsonObject(IsReference = false)]
    public class PortXml
    {
        [JsonProperty]
        [XmlAttribute("id")]
        public string Id
        {
            get;
            set;
        }
    }
}
