/*
 * Holds a status string as an attribute and an info text in several languages, which the
 * constructor creates empty.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace BeldeLix.Console.Comm
{
    [XmlType("state")]
    [JsonObject(IsReference = false)]
    public class StateXml
    {
        public StateXml()
        {
            Info = new LabelXml();
        }

        [JsonProperty]
        [XmlAttribute("status")]
        public string Status { get; set;  }

        [JsonProperty]
        [XmlElement("info")]
        public LabelXml Info { get; set; }
    }
}
