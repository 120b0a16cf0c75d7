using Newtonsoft.Json;
using System.Xml.Serialization;

namespace BeldeLix.Console.Comm
{
    /// <summary>
    /// Serialized both as the XML element "odbc", with every property written as an attribute, and
    /// as JSON. Changing an attribute name changes the serialized form, so output written earlier
    /// no longer binds to that property.
    /// </summary>
    [XmlType("odbc")]
    [JsonObject(IsReference = false)]
    public class OdbcXml
    {
        /// <summary>
        /// Full path of the new host, including root
        /// </summary>
        [JsonProperty]
        [XmlAttribute("base")]
        public string Base
        {
            get;
            set;
        }

        /// <summary>
        /// Database Type
        /// </summary>
        [JsonProperty]
        [XmlAttribute("db")]
        public int Db
        {
            // This is the only numeric attribute. A "db" value that is not an integer makes XML
            // deserialization fail rather than leaving the property unset.
            get;
            set;
        }

        /// <summary>
        /// Driver
        /// </summary>
        [JsonProperty]
        [XmlAttribute("driver")]
        public string Driver
        {
            get;
            set;
        }

        /// <summary>
        /// ODBC Encryption
        /// </summary>
        [JsonProperty]
        [XmlAttribute("odbcencrypt")]
        public string OdbcEncrypt
        {
            get;
            set;
        }

        /// <summary>
        /// Trust Server Certificate
        /// </summary>
        [JsonProperty]
        [XmlAttribute("trustservercertificate")]
        public string TrustServerCertificate
        {
            get;
            set;
        }

        /// <summary>
        /// Folder name
        /// </summary>
        [JsonProperty]
        [XmlAttribute("host")]
        public string Host
        {
            get;
            set;
        }

        [JsonProperty]
        [XmlAttribute("internalhost")]
        public string Internalhost
        {
            get;
            set;
        }

        /// <summary>
        /// Hostname public
        /// </summary>
        [JsonProperty]
        [XmlAttribute("hostnamepublic")]
        public string HostnamePublic
        {
            get;
            set;
        }

        /// <summary>
        /// Identifiant
        /// </summary>
        [JsonProperty]
        [XmlAttribute("id")]
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Server instance name
        /// </summary>
        [JsonProperty]
        [XmlAttribute("instance")]
        public string Instance
        {
            get;
            set;
        }

        /// <summary>
        /// Server port number
        /// </summary>
        [JsonProperty]
        [XmlAttribute("port")]
        public string Port
        {
            // Port and PortPublic are strings, so nothing checks their range or format on read. An
            // empty or non-numeric port passes through unchanged.
            get;
            set;
        }

        /// <summary>
        /// Public port
        /// </summary>
        [JsonProperty]
        [XmlAttribute("portpublic")]
        public string PortPublic
        {
            get;
            set;
        }
    }   
}
