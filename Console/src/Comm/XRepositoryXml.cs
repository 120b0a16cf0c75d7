/*
 * Describes a repository document of categorized fields so the same objects can be read and
 * written as XML through XmlSerializer attributes and as JSON through Newtonsoft attributes. A
 * Repository holds a build attribute and a FieldList, whose categories nest further categories and
 * hold fields; categories and fields carry per-language Labels and Infos text. RootObject wraps
 * the repository for JSON, and BoolConverter maps field flags to text.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BeldeLix.Console.Comm
{
	public class XRepositoryXml
	{
        public class Labels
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
            /// <summary>
            /// Has no element attribute, so XmlSerializer writes it under the property name Infos
            /// rather than a lower-case element.
            /// </summary>
            public Infos Infos{get;set;}
        }

        public class Infos
        {
            public Infos()
            { }
            /// <summary>
            /// The esp argument is stored in Spa; every other argument goes to the property of the
            /// same name.
            /// </summary>
            public Infos(string fra, string eng, string esp, string por, string ita, string pol)
            {
                Fra = fra;
                Eng = eng;
                Spa = esp;
                Por = por;
                Ita = ita;
                Pol = pol;
            }

            public string Fra { get; set; }
            public string Eng { get; set; }
            public string Spa { get; set; }
            public string Por { get; set; }
            public string Ita { get; set; }
            public string Pol { get; set; }
        }

        public class BoolConverter : JsonConverter
        {
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                // True is written as the string yes and false as the string false, not as JSON
                // booleans.
                writer.WriteValue((bool)value ? "yes" : "false");
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                // Only the exact text yes reads as true; null, no, false or a native JSON true
                // (whose value prints as True) all read as false.
                return reader.Value?.ToString() == "yes";
            }

            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(bool);
            }
        }

        [XmlType("field")]
        [JsonObject(IsReference = false)]
        public class Field
        {
            public string Access { get; set; }
            public string Control { get; set; }
            public string Depot { get; set; }
            [JsonConverter(typeof(BoolConverter))]
            public bool Encoded { get; set; }
            [JsonConverter(typeof(BoolConverter))]
            public bool Expert { get; set; }
            public string FormatAuto { get; set; }
            [JsonProperty]
            [XmlElement("infos")]
            public Infos Infos { get; set; }
            public string InitBy { get; set; }
            [JsonProperty]
            [XmlElement("labels")]
            public Labels Labels { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// AllowNull makes Newtonsoft require the property to be present in the JSON while
            /// letting its value be null; a missing property fails deserialization.
            /// </summary>
            [JsonProperty(Required = Required.AllowNull)]
            [XmlElement("servicesafter")]
            public ServiceAfterBefore ServicesAfter { get; set; }
            [JsonProperty]
            [XmlElement("servicesbefore")]
            public ServiceAfterBefore ServicesBefore { get; set; }
            public string Type { get; set; }
            [JsonConverter(typeof(BoolConverter))]
            public bool ValueInit { get; set; }
        }

        /// <summary>
        /// Has no members, so it serializes as an empty element or empty JSON object and records
        /// only whether a value was present.
        /// </summary>
        public class ServiceAfterBefore
        {

        }

        [XmlType("category")]
        [JsonObject(IsReference = false)]
        public class CategoryCategory
        {
            public int Level { get; set; }
            public string Name { get; set; }
            [JsonProperty]
            [XmlElement("labels")]
            public Labels Labels { get; set; }
            [JsonProperty]
            [XmlElement("infos")]
            public Infos Infos { get; set; }
            /// <summary>
            /// Lets categories nest to any depth; in XML the list sits inside a wrapper element
            /// named category.
            /// </summary>
            [JsonProperty]
            [XmlArray("category")]
            public List<CategoryCategory> Category { get; set; }
            [JsonProperty]
            [XmlArray("field")]
            public List<Field> Field { get; set; }

        }

        [XmlType("fields")]
        [JsonObject(IsReference = false)]
        public class FieldList
        {
            [JsonProperty]
            [XmlArray("category")]
            public List<CategoryCategory> Category { get; set; }
        }

        [XmlType("repository")]
        [JsonObject(IsReference = false)]
        public class Repository
        {
            [JsonProperty]
            [XmlElement("fields")]
            public FieldList Fields { get; set; }
            /// <summary>
            /// Written as an attribute of the repository element rather than as a child element.
            /// </summary>
            [JsonProperty]
            [XmlAttribute("build")]
            public string Build { get; set; }
        }

        /// <summary>
        /// Top-level JSON shape, with the repository under a Repository property.
        /// </summary>
        public class RootObject
        {
            public Repository Repository { get; set; }
        }
    }
}
