/*
 * Describes a solution with its dossiers, connexions and ODBC settings, and converts it to and
 * from an XmlDocument. Lists start empty. The IfNotExist adders skip an item that is already
 * present, matched by dossier Id or by connexion host and port Ids, while the plain adders always
 * append. DossierXml and ConnexionXml are the item types, written as dossier and connexion
 * elements inside their wrapper lists.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace BeldeLix.Console.Comm
{
    [XmlType("solution")]
    [JsonObject(IsReference = false, Id = "solution")]
    public class SolutionXml
    {

        public SolutionXml ()
        {
            Dossiers = new List<DossierXml>();
            Connexions = new List<ConnexionXml>();
            Odbc = new OdbcXml();
        }

        [JsonProperty]
        [XmlAttribute("multimain")]
        public string Multimain { get; set; }

        [JsonProperty]
        [XmlAttribute("id")]
        public string Id { get; set; }

        [JsonProperty]
        [XmlAttribute("product")]
        public string Product { get; set; }

        [JsonProperty]
        [XmlAttribute("profile")]
        public string Profile { get; set; }

        public void AddDossier(DossierXml dossier)
        {
            Dossiers.Add(dossier);
        }

        /// <summary>
        /// Compares Ids with ordinal string equality, so case matters and two null Ids count as the
        /// same dossier. The first match stops the scan.
        /// </summary>
        public void AddDossierIfNotExist(DossierXml dossier)
        {
            bool exist = false;
            foreach(var d in Dossiers)
            {
                if (d.Id == dossier.Id)
                {
                    exist = true;
                    break;
                }
            }
            if (!exist)
            {
                Dossiers.Add(dossier);
            }
        }

        [JsonProperty]
        [XmlArray("dossiers")]
        public List<DossierXml> Dossiers { get; set; }

        public void AddConnexion(ConnexionXml connexion)
        {
            Connexions.Add(connexion);
        }

        /// <summary>
        /// Adds the connexion only when no connexion in the list has the same host and port Ids,
        /// compared as strings.
        /// </summary>
        public void AddConnexionIfNotExist(ConnexionXml connexion)
        {
            bool exist = false;
            foreach(var conn in Connexions)
            {
                // A null Host or Port on both sides counts as equal, because both ?. results are
                // null. When Host is set on only one side, the items differ.
                if (conn.Host?.Id == connexion.Host?.Id && conn.Port?.Id == connexion.Port?.Id)
                {
                    exist = true;
                    break;
                }
            }
            if (!exist)
            {
                Connexions.Add(connexion);
            }
        }

        [JsonProperty]
        [XmlArray("connexions")]
        public List<ConnexionXml>Connexions { get; set; }

        [JsonProperty]
        [XmlElement("odbc")]
        public OdbcXml Odbc { get; set; }


        /// <summary>
        /// Reads the whole document with a new serializer on each call. If the serializer does not
        /// accept the root, Deserialize throws InvalidOperationException.
        /// </summary>
        public static SolutionXml FromXml(XmlDocument content)
        {
            SolutionXml reply = null;
            var serializer = new XmlSerializer(typeof(SolutionXml));
            using (var reader = new XmlNodeReader(content))
            {
                reply = (SolutionXml)serializer.Deserialize(reader);
            }
            return reply;
        }
        public XmlDocument ToXml()
        {
            return ConfigReadWriteHelper.SerializeToXml(this);
        }
    }

    [XmlType("dossier")]
    [JsonObject(IsReference = false)]
    public class DossierXml
    {
        public DossierXml()
        {
        }

        [JsonProperty]
        [XmlAttribute("id")]
        public string Id { get; set; }

    }

    [XmlType("connexion")]
    [JsonObject(IsReference = false)]
    public class ConnexionXml
    {

        /// <summary>
        /// Host and Port start as empty objects, so a new connexion never has a null Host or Port.
        /// </summary>
        public ConnexionXml()
        {
            Host = new HostXml();
            Port= new PortXml();
        }
        [JsonProperty()]
        [XmlAttribute("id")]
        public string Id { get; set; }

        [JsonProperty]
        [XmlAttribute("applisrv")]
        public string Applisrv { get; set; }

        [JsonProperty]
        [XmlAttribute("pass")]
        public string Pass { get; set; }

        [JsonProperty]
        [XmlAttribute("user")]
        public string User { get; set; }

        [JsonProperty]
        [XmlElement("host")]
        public HostXml Host { get; set; }

        [JsonProperty]
        [XmlElement("port")]
        public PortXml Port { get; set; }

        /// <summary>
        /// Declared after the Host and Port elements, yet written as an attribute on the connexion
        /// element itself.
        /// </summary>
        [JsonProperty]
        [XmlAttribute("type")]
        public string Type { get; set; }

    }

}
