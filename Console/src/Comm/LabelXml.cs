/*
 * Holds one text in several languages, each as its own child element, plus any bare text of the
 * element in Value.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace BeldeLix.Console.Comm
{
    public class LabelXml
    {
        [JsonProperty]
        [XmlElement("fra")]
        public string Fra { get; set; }

        [JsonProperty]
        [XmlElement("eng")]
        public string Eng { get; set; }

        [JsonProperty]
        [XmlElement("spa")]
        public string Spa { get; set; }

        [JsonProperty]
        [XmlElement("por")]
        public string Por { get; set; }

        [JsonProperty]
        [XmlElement("ita")]
        public string Ita { get; set; }

        [JsonProperty]
        [XmlElement("pol")]
        public string Pol { get; set; }

        [JsonProperty]
        [XmlText]
        public string Value { get; set; }

      
        /// <summary>
        /// Tries English, then French, then Spanish, and skips null or empty ones; Portuguese,
        /// Italian, Polish and Value are never read. With Eng empty and Fra "Bonjour" the result is
        /// "Bonjour". With all three empty the result is an empty string, never null.
        /// </summary>
        public string GetLabelValue()
        {
            if (!string.IsNullOrEmpty(Eng))
            {
                return Eng;
            }
            if (!string.IsNullOrEmpty(Fra))
            {
                return Fra;
            }
            if (!string.IsNullOrEmpty(Spa))
            {
                return Spa;
            }
            return string.Empty;
        }
    }
}
