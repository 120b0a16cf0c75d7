/*
 * Holds the payload of a reply: lists of parameters, categories, data types, services, profiles
 * and solutions, plus a flat set of string settings with dotted names, each mapped to an XML
 * element and a JSON property. Each list sits inside its own container element, so the XML reads
 * as a params element holding param elements. The Add methods append without checking for
 * duplicates. AddSolution can also take a raw XML node and turn it into a SolutionXml first.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace BeldeLix.Console.Comm
{
    [XmlType("data")]
    [JsonObject(IsReference = false)]
    public class Data
    {
        /// <summary>
        /// Creates every list empty, so the Add methods work on a new object without further
        /// set-up.
        /// </summary>
        public Data()
        {
            Profiles = new List<ProfileXml>();
            Solutions = new List<SolutionXml>();
            Services = new List<ServicesXml>();
            Params = new List<ParamXml>();
            Categories = new List<CategoryXml>();
            Datatypes = new List<DatatypeXml>();
        }


        /// <summary>
        /// Items inside the params element take their name from the XmlType on ParamXml, so each
        /// item is a param element.
        /// </summary>
        [JsonProperty]
        [XmlArray("params")]
        public List<ParamXml> Params { get; set; }

        /// <summary>
        /// Appends without looking for an existing entry, so adding the same Id twice leaves two
        /// entries, kept in the order added.
        /// </summary>
        public void AddParam(ParamXml param)
        {
            Params.Add(param);
        }

        [JsonProperty]
        [XmlArray("categories")]
        public List<CategoryXml> Categories { get; set; }

        public void AddCategory(CategoryXml category)
        {
            Categories.Add(category);
        }

        [JsonProperty]
        [XmlArray("datatypes")]
        public List<DatatypeXml> Datatypes { get; set; }

        public void AddDatatypes(DatatypeXml datatype)
        {
            Datatypes.Add(datatype);
        }

        /// <summary>
        /// Service items are written as service elements, after the XmlType on ServicesXml.
        /// </summary>
        [JsonProperty]
        [XmlArray("services")]
        public List<ServicesXml> Services { get; set; }

        public void AddService(ServicesXml service)
        {
            Services.Add(service);
        }

        public void AddProfile(ProfileXml profile)
        {
            Profiles.Add(profile);
        }

        [JsonProperty]
        [XmlArray("profiles")]
        public List<ProfileXml> Profiles { get; set; }

        [JsonProperty]
        [XmlArray("solutions")]
        public List<SolutionXml> Solutions { get; set; }

        /// <summary>
        /// Takes an object that is already built; the XmlNode overload below builds one from XML
        /// first.
        /// </summary>
        public void AddSolution(SolutionXml solution)
        {
            Solutions.Add(solution);
        }

        /// <summary>
        /// Deserializes the node as a SolutionXml and appends it. If the serializer does not accept
        /// the node as a root for SolutionXml, Deserialize throws InvalidOperationException and
        /// nothing is added.
        /// </summary>
        public void AddSolution(XmlNode solution)
        {
            SolutionXml reply = null;
            var serializer = new XmlSerializer(typeof(SolutionXml));
            using (var reader = new XmlNodeReader(solution))
            {
                reply = (SolutionXml)serializer.Deserialize(reader);
            }
            Solutions.Add(reply);
        }

        /// <summary>
        /// The id attribute and the bare text content sit on the data element itself, alongside its
        /// child elements.
        /// </summary>
        [JsonProperty]
        [XmlAttribute("id")]
        public string Id { get; set; }

        [JsonProperty]
        [XmlText]
        public string TextValue { get; set; }

        /// <summary>
        /// From here on, each setting is a plain string named after its dotted XML element. Numbers
        /// and flags stay as text, and converting them is left to callers. An absent element leaves
        /// the property null.
        /// </summary>
        [JsonProperty]
        [XmlElement("all.control.doconfig")]
        public string AllControlDoconfig { get; set; }

        [JsonProperty]
        [XmlElement("all.control.timestampconfig")]
        public string AllControlTimestampconfig { get; set; }

        [JsonProperty]
        [XmlElement("all.control.installvers")]
        public string AllControlInstallvers { get; set; }

        [JsonProperty]
        [XmlElement("all.control.systemtype")]
        public string AllControlSystemtype { get; set; }

        [JsonProperty]
        [XmlElement("all.control.printenginetype")]
        public string AllControlPrintenginetype { get; set; }

        [JsonProperty]
        [XmlElement("all.control.printenginevers")]
        public string AllControlPrintengineVers { get; set; }

        [JsonProperty]
        [XmlElement("all.host.localhost")]
        public string AllHostLocalhost { get; set; }

        [JsonProperty]
        [XmlElement("all.host.language")]
        public string AllHostLanguage { get; set; }

        [JsonProperty]
        [XmlElement("all.host.installtoolspath")]
        public string AllHostInstalltoolspath { get; set; }

        [JsonProperty]
        [XmlElement("all.host.installdatapath")]
        public string AllHostInstallDatapath { get; set; }

        [JsonProperty]
        [XmlElement("all.host.fileseparator")]
        public string AllHostFileseparator { get; set; }

        /// <summary>
        /// XML and JSON use different keys for these settings. XML uses the dotted element name,
        /// and JSON uses the property name because JsonProperty is given no name, so
        /// AllProcessSvcRestartPts reads all.processsrv.restartrpts in XML.
        /// </summary>
        [JsonProperty]
        [XmlElement("all.processsrv.svcprefixname")]
        public string AllProcesssrvSvcprefixname { get; set; }

        [JsonProperty]
        [XmlElement("all.processsrv.srvlang")]
        public string AllProcesssrvSvcLang { get; set; }


        [JsonProperty]
        [XmlElement("all.processsrv.adxsolsprof")]
        public string AllProcessAdxsolsprof { get; set; }

        [JsonProperty]
        [XmlElement("all.processsrv.srvport")]
        public string AllProcessSrvport { get; set; }

        [JsonProperty]
        [XmlElement("all.processsrv.svcprefixtitle")]
        public string AllProcessSvcPrefixTitle { get; set; }

        [JsonProperty]
        [XmlElement("all.processsrv.svcdescription")]
        public string AllProcessSvcDescription { get; set; }

        [JsonProperty]
        [XmlElement("all.processsrv.svcuser")]
        public string AllProcessSvcUser { get; set; }

        [JsonProperty]
        [XmlElement("all.processsrv.svcpassword")]
        public string AllProcessSvcPassword { get; set; }

        [JsonProperty]
        [XmlElement("all.processsrv.restartrpts")]
        public string AllProcessSvcRestartPts { get; set; }

        [JsonProperty]
        [XmlElement("all.processsrv.odbcuserdsn")]
        public string AllProcessSvcOdbcUserDsn { get; set; }

        [JsonProperty]
        [XmlElement("all.processsrv.svcsafemode")]
        public string AllProcessSvcSafeMode { get; set; }

        [JsonProperty]
        [XmlElement("all.processsrv.nbmaxjobs")]
        public string AllProcessSvcNbmaxjobs { get; set; }

        [JsonProperty]
        [XmlElement("print.jobs.vpallocbyjob")]
        public string PrintJobsVpallocbyJob { get; set; }

        [JsonProperty]
        [XmlElement("print.jobs.successfuljobsstatusretention")]
        public string PrintJobsSuccessfulJobsStatusRetention { get; set; }

        [JsonProperty]
        [XmlElement("print.jobs.failedjobsstatusretention")]
        public string PrintJobsFailedJobsStatusRetention { get; set; }

        [JsonProperty]
        [XmlElement("print.jobs.purgetimeproc")]
        public string PrintJobsPurgetimeproc { get; set; }

        [JsonProperty]
        [XmlElement("print.processes.nbmaxproc")]
        public string PrintProcessesNbmaxproc { get; set; }

        [JsonProperty]
        [XmlElement("print.processes.nbminproc")]
        public string PrintProcessesNbminproc { get; set; }

        [JsonProperty]
        [XmlElement("print.processes.killtimeproc")]
        public string PrintProcessesKilltimeproc { get; set; }

        [JsonProperty]
        [XmlElement("print.processes.maxjobsbyprocess")]
        public string PrintProcessesMaxjobsbyprocess { get; set; }

        /// <summary>
        /// Kept as a string rather than a bool, so whatever text the element holds passes through
        /// unchanged.
        /// </summary>
        [JsonProperty]
        [XmlElement("print.log.on")]
        public string PrintLogOn { get; set; }

        [JsonProperty]
        [XmlElement("print.log.size")]
        public string PrintLogSize { get; set; }

        [JsonProperty]
        [XmlElement("print.log.number")]
        public string PrintLogNumber { get; set; }
    }
}
