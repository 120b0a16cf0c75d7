/*
 * Carries one message: a numeric num attribute, a typ attribute and the text content, serialized
 * as an XML message element and as a JSON object.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace BeldeLix.Console.Comm
{
    [XmlType("message")]
    [JsonObject(IsReference = false)]
    public class MessageXml
    {
        [JsonProperty]
        [XmlAttribute("num")]
        public int Num
        {
            get;
            set;
        }

        [JsonProperty]
        [XmlAttribute("typ")]
        public string Typ
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as the element's inner text, not as an attribute.
        /// </summary>
        [JsonProperty]
        [XmlText]
        public string Value
        {
            get;
            set;
        }
    }
}
