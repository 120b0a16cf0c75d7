/*
 * Pairs a profile id with a Cap value, both read from attributes whose names start with a capital
 * letter, unlike the other types here.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace BeldeLix.Console.Comm
{
    [XmlType("profile")]
    [JsonObject(IsReference = false, Id = "profile")]
    public class ProfileXml
    {
        [JsonProperty]
        [XmlAttribute("Id")]
        public string Id { get; set; }

        [JsonProperty]
        [XmlAttribute("Cap")]
        public string Cap { get; set; }
    }
}
