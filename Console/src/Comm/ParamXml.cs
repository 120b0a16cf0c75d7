/*
 * Describes one parameter for XML and JSON. It has an id attribute, a type, five boolean flags, an
 * initial value kept as text, and label and info texts in several languages.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace BeldeLix.Console.Comm
{
    [XmlType("param")]
    [JsonObject(IsReference = false, Id = "param")]
    public class ParamXml
    {

        /// <summary>
        /// Label and Info start as empty objects, so they stay non-null even when the XML lacks
        /// those elements.
        /// </summary>
        public ParamXml()
        {
            Label = new LabelXml();
            Info = new LabelXml();
        }

        [JsonProperty()]
        [XmlAttribute("id")]
        public string Id { get; set; }

        [JsonProperty]
        [XmlElement("type")]
        public string Type { get; set; }

        /// <summary>
        /// The flags are XML booleans: true, false, 1 or 0. Any other text makes deserialization
        /// fail, and a missing element leaves the flag false.
        /// </summary>
        [JsonProperty]
        [XmlElement("locked")]
        public bool Locked { get; set; }

        [JsonProperty]
        [XmlElement("optional")]
        public bool Optional { get; set; }

        [JsonProperty]
        [XmlElement("expert")]
        public bool Expert { get; set; }

        [JsonProperty]
        [XmlElement("initbyinstall")]
        public bool InitByInstall { get; set; }

        [JsonProperty]
        [XmlElement("initbyconsole")]
        public bool InitByConsole { get; set; }

        [JsonProperty]
        [XmlElement("valueinit")]
        public string ValueInit { get; set; }

        [JsonProperty]
        [XmlElement("label")]
        public LabelXml Label { get; set; }

        [JsonProperty]
        [XmlElement("info")]
        public LabelXml Info { get; set; }
    }
}
