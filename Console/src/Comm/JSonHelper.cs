using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BeldeLix.Console.Comm
{
    /// <summary>
    /// Turns an XML document into JSON that binds to the typed models: the root element becomes the
    /// single top property, attributes become plain properties (no "@" prefix), and repeated child
    /// elements, or those named in the list, become arrays.
    /// </summary>
    public static class JSonHelper
    {
        public static string XmlToJSON(string xmlContent, List<string> arrayElements)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xmlContent);

            XmlElement root = xmlDoc.DocumentElement;
            JObject json = new JObject(new JProperty(root.Name, ElementToToken(root, arrayElements ?? new List<string>())));

            return json.ToString(Newtonsoft.Json.Formatting.None);
        }

        private static JToken ElementToToken(XmlElement element, List<string> arrayElements)
        {
            List<XmlElement> children = element.ChildNodes.OfType<XmlElement>().ToList();

            if (element.Attributes.Count == 0 && children.Count == 0)
            {
                return element.IsEmpty || element.InnerText.Length == 0 ? JValue.CreateNull() : new JValue(element.InnerText);
            }

            JObject obj = new JObject();

            foreach (XmlAttribute attribute in element.Attributes)
            {
                obj[attribute.Name] = attribute.Value;
            }

            foreach (IGrouping<string, XmlElement> group in children.GroupBy(child => child.Name))
            {
                List<JToken> tokens = group.Select(child => ElementToToken(child, arrayElements)).ToList();

                if (tokens.Count > 1 || arrayElements.Contains(group.Key))
                {
                    obj[group.Key] = new JArray(tokens);
                }
                else
                {
                    obj[group.Key] = tokens[0];
                }
            }

            string text = string.Concat(element.ChildNodes.OfType<XmlNode>()
                .Where(node => node.NodeType == XmlNodeType.Text || node.NodeType == XmlNodeType.CDATA)
                .Select(node => node.Value));

            if (text.Trim().Length > 0)
            {
                obj["#text"] = text;
            }

            return obj;
        }
    }
}
