/*
 * Describes a data type: its base type, its format, min and max bounds, and a list of selectable
 * options, each carrying texts in three languages and a value attribute. Min and max stay strings,
 * so no range check happens while reading.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BeldeLix.Console.Comm
{
    [XmlType("datatype")]
    [JsonObject(IsReference = false, Id = "datatype")]
    public class DatatypeXml
    {
        [JsonProperty]
        [XmlAttribute("id")]
        public string Id { get; set; }

        [JsonProperty]
        [XmlElement("type")]
        public string Type { get; set; }

        [JsonProperty]
        [XmlElement("format")]
        public string Format { get; set; }

        [JsonProperty]
        [XmlElement("min")]
        public string Min { get; set; }

        [JsonProperty]
        [XmlElement("max")]
        public string Max { get; set; }

        /// <summary>
        /// Has no XML or JSON attribute, so both serializers use their defaults: XML wraps the
        /// items in an element named option, and JSON uses the property name. It stays null until
        /// set, since no constructor creates it.
        /// </summary>
        public List<Option> option { get; set; }
    }

    [XmlType("option")]
    [JsonObject(IsReference = false, Id = "option")]
    public class Option {
        public Option() { }

        public Option(string eng, string fra, string spa, string value)
        {
            this.Eng = eng;
            this.Fra = fra;
            this.Spa = spa;
            this.Value = value;
        }

        [JsonProperty]
        [XmlElement("eng")]
        public string Eng { get; set; }
        [JsonProperty]
        [XmlElement("fra")]
        public string Fra { get; set; }
        [JsonProperty]
        [XmlElement("spa")]
        public string Spa { get; set; }
        [JsonProperty]
        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
