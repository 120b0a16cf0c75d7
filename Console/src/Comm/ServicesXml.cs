/*
 * Describes a service. Its id, profile id and full name are attributes, and its state, label, info
 * text, port and user are elements; the port stays a string. The constructor creates Label and
 * Info empty but not State, so State is null when its element is missing.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace BeldeLix.Console.Comm
{
    [XmlType("service")]
    [JsonObject(IsReference = false, Id = "service")]
    public class ServicesXml
    {
        public ServicesXml()
        {
            Label = new LabelXml();
            Info = new LabelXml();
        }
        [JsonProperty]
        [XmlAttribute("id")]
        public string Id { get; set; }

        [JsonProperty]
        [XmlAttribute("profileid")]
        public string ProfileId { get; set; }

        [JsonProperty]
        [XmlAttribute("fullname")]
        public string FullName { get; set; }

        [JsonProperty]
        [XmlElement("state")]
        public StateXml State { get; set; }

        [JsonProperty]
        [XmlElement("label")]
        public LabelXml Label { get; set; }

        [JsonProperty]
        [XmlElement("info")]
        public LabelXml Info { get; set; }

        [JsonProperty]
        [XmlElement("port")]
        public string Port { get; set; }

        [JsonProperty]
        [XmlElement("user")]
        public string User { get; set; }
    }
}
