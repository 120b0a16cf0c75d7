/*
 * Holds one string id, serialized as the id attribute of an XML host element and as JSON.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace BeldeLix.Console.Comm
{
    [XmlType("host")]
    [JsonObject(IsReference = false)]
    public class HostXml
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
