/*
 * Plain data classes for a datatype repository, read and written by both XmlSerializer and
 * Newtonsoft.Json. RootObject holds Datatypes, which holds a list of Datatype. Each Datatype has
 * format, type, min and max elements, an id attribute, and a list of Option entries with eng, fra
 * and spa labels and a value attribute. Min and Max stay strings, so no numbers are parsed here.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;


namespace BeldeLix.Console.Comm
{
    public class XRepositoryDatatypesXml
    {
        public class Option
        {
            [XmlElement(ElementName = "eng")]
            [JsonProperty]
            public string Eng { get; set; }
            [XmlElement(ElementName = "fra")]
            [JsonProperty]
            public string Fra { get; set; }
            [XmlElement(ElementName = "spa")]
            [JsonProperty]
            public string Spa { get; set; }
            [XmlAttribute(AttributeName = "value")]
            [JsonProperty]
            public string Value { get; set; }
        }

        public class Datatype
        {
            [XmlElement(ElementName = "format")]
            [JsonProperty]
            public string Format { get; set; }
            [XmlAttribute(AttributeName = "id")]
            [JsonProperty]
            public string Id { get; set; }
            [XmlElement(ElementName = "type")]
            [JsonProperty]
            public string Type { get; set; }
            /// <summary>
            /// With no XmlElement attribute, XmlSerializer maps this list to a wrapper element
            /// named option that holds the items; JSON uses the property name as it stands.
            /// </summary>
            public List<Option> option { get; set; }
            [XmlElement(ElementName = "min")]
            [JsonProperty]
            public string Min { get; set; }
            [XmlElement(ElementName = "max")]
            [JsonProperty]
            public string Max { get; set; }
        }

        public class Datatypes
        {
            public List<Datatype> datatype { get; set; }
        }

        public class RootObject
        {
            public Datatypes Datatypes { get; set; }
        }

    }
}
