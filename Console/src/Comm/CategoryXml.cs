/*
 * Describes one node of a category tree for both XML and JSON. The id, level and name are
 * attributes, and the label, info text and child categories are elements. Children nest
 * recursively through repeated category elements.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BeldeLix.Console.Comm
{
    [XmlType("category")]
    [JsonObject(IsReference = false, Id = "category")]
    public class CategoryXml
    {
        /// <summary>
        /// A new object starts with empty labels and an empty child list.
        /// </summary>
        public CategoryXml()
        {
            Label = new LabelXml();
            Info = new LabelXml();
            Category = new List<CategoryXml>();
        }
        

        [JsonProperty]
        [XmlAttribute("id")]
        public string Id { get; set; }

        [JsonProperty]
        [XmlAttribute("level")]
        public int Level { get; set; }

        [JsonProperty]
        [XmlAttribute("name")]
        public string Name { get; set; }

        [JsonProperty]
        [XmlElement("label")]
        public LabelXml Label { get; set; }

        [JsonProperty]
        [XmlElement("info")]
        public LabelXml Info { get; set; }

        [JsonProperty]
        [XmlElement("category")]
        public List<CategoryXml> Category { get; set; }

    }
}
