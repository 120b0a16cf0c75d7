/*
 * Maps an XML server configuration document onto classes for XmlSerializer. RootObject holds an
 * AdxSrvImp, whose list of config entries each carry general, jobs, log and processes elements
 * plus id and cap attributes. The lookup methods on AdxSrvImp find an entry by id with FindLast,
 * so when ids repeat, the last matching entry wins. Config.Clone derives a new entry for another
 * profile id and port from an existing one: it copies most settings and rebuilds the fields that
 * depend on the id, the port and the caption. Absent int attributes deserialize to 0, except
 * FailedJobsStatusRetention, whose initializer supplies 15.
 */
using System.Xml.Serialization;
using System.Collections.Generic;


namespace BeldeLix.Console.Comm
{
    public class AdxEditionServerConfigXml
    {
        public AdxEditionServerConfigXml()
        {
        }

        /// <summary>
        /// Attributes of the general element. Int attributes such as log, SafeMode and OdbcUserDSN
        /// must hold integer text, or XmlSerializer fails when reading the document.
        /// </summary>
        public class General
        {
            [XmlAttribute("AdxSolPrf")]
            public string AdxSolPrf
            {
                get;
                set;
            }

            [XmlAttribute("lang")]
            public string Lang
            {
                get;
                set;
            }

            [XmlAttribute("log")]
            public int Log
            {
                get;
                set;
            }

            /// <summary>
            /// Kept as a string. Clone writes port.ToString() here, so 1900 becomes "1900".
            /// </summary>
            [XmlAttribute("port")]
            public string Port
            {
                get;
                set;
            }

            [XmlAttribute("restartrpts")]
            public int Restartrpts
            {
                get;
                set;
            }

            [XmlAttribute("OdbcUserDSN")]
            public int OdbcUserDSN
            {
                get;
                set;
            }

            [XmlAttribute("SafeMode")]
            public int SafeMode
            {
                get;
                set;
            }

            [XmlAttribute("prefixname")]
            public string PrefixName
            {
                get;
                set;
            }

            [XmlAttribute("prefixtitle")]
            public string PrefixTitle
            {
                get;
                set;
            }

            [XmlAttribute("description")]
            public string Description
            {
                get;
                set;
            }

            [XmlAttribute("user")]
            public string User
            {
                get;
                set;
            }

            [XmlAttribute("pwd")]
            public string Pwd
            {
                get;
                set;
            }

            [XmlAttribute("hostname")]
            public string Hostname
            {
                get;
                set;
            }

            [XmlAttribute("installPath")]
            public string InstallPath
            {
                get;
                set;
            }

            public General()
            {
            }
        }

        public class Jobs
        {
            [XmlAttribute("max")]
            public int Max
            {
                get;
                set;
            }

            [XmlAttribute("purgetime")]
            public int Purgetime
            {
                get;
                set;
            }

            [XmlAttribute("SuccessfulJobsStatusRetention")]
            public int SuccessfulJobsStatusRetention
            {
                get;
                set;
            }

            [XmlAttribute("vpalloc")]
            public int Vpalloc
            {
                get;
                set;
            }

            /// <summary>
            /// The initializer runs in the constructor that XmlSerializer calls, so a jobs element
            /// without this attribute yields 15. Clone never copies this value, so a cloned entry
            /// also has 15.
            /// </summary>
            [XmlAttribute("FailedJobsStatusRetention")]
            public int FailedJobsStatusRetention
            {
                get;
                set;
            } = 15;

            public Jobs()
            {
            }
        }

        public class Log
        {
            [XmlAttribute("number")]
            public int Number
            {
                get;
                set;
            }

            [XmlAttribute("size")]
            public int Size
            {
                get;
                set;
            }

            public Log()
            {
            }
        }

        public class Processes
        {
            [XmlAttribute("killtime")]
            public int Killtime
            {
                get;
                set;
            }

            [XmlAttribute("max")]
            public int Max
            {
                get;
                set;
            }

            [XmlAttribute("min")]
            public int Min
            {
                get;
                set;
            }

            [XmlAttribute("maxjobsbyprocess")]
            public int Maxjobsbyprocess
            {
                get;
                set;
            }

            public Processes()
            {
            }
        }

        public class Config
        {
            [XmlAttribute("cap")]
            public string Cap
            {
                get;
                set;
            }

            /// <summary>
            /// These are child elements rather than attributes, and a config element missing one of
            /// them leaves the property null. GetUser, GetPort and GetDescription return null when
            /// General is missing, while Clone and the prefix getters require it to be present.
            /// </summary>
            [XmlElement("general")]
            public AdxEditionServerConfigXml.General General
            {
                get;
                set;
            }

            [XmlAttribute("id")]
            public string Id
            {
                get;
                set;
            }

            [XmlElement("jobs")]
            public AdxEditionServerConfigXml.Jobs Jobs
            {
                get;
                set;
            }

            [XmlElement("log")]
            public AdxEditionServerConfigXml.Log Log
            {
                get;
                set;
            }

            [XmlElement("processes")]
            public AdxEditionServerConfigXml.Processes Processes
            {
                get;
                set;
            }

            /// <summary>
            /// Builds a new Config for newProfileId on port. For example, Clone("P2", 1900) gives
            /// Id and General.AdxSolPrf "P2", General.Port "1900", and a caption naming P2 and 1900
            /// that also becomes General.Description. Host, install path, language, log level,
            /// prefixes, credentials, restart and ODBC settings, and the job, log and process
            /// limits are copied from this instance. SafeMode and both job status retentions are
            /// not copied, so they keep the new objects' defaults of 0, 0 and 15. This instance's
            /// General, Jobs, Log and Processes must all be non-null.
            /// </summary>
            public AdxEditionServerConfigXml.Config Clone(string newProfileId, int port)
            {
                // Cap is set first because General.Description is copied from it further down.
                AdxEditionServerConfigXml.Config c = new AdxEditionServerConfigXml.Config()
                {
                    Cap = string.Format("Sage X3 PrintServer {0} listener - Port {1}", newProfileId, port)
                };
                c.General = new AdxEditionServerConfigXml.General()
                {
                    AdxSolPrf = newProfileId
                };
                c.Id = newProfileId;
                c.General.OdbcUserDSN = this.General.OdbcUserDSN;
                c.General.Description = c.Cap;
                c.General.Hostname = this.General.Hostname;
                c.General.InstallPath = this.General.InstallPath;
                c.General.Lang = this.General.Lang;
                c.General.Log = this.General.Log;
                c.General.Port = port.ToString();
                c.General.PrefixName = this.General.PrefixName;
                c.General.PrefixTitle = this.General.PrefixTitle;
                c.General.Pwd = this.General.Pwd;
                c.General.Restartrpts = this.General.Restartrpts;
                c.General.User = this.General.User;
                // New child objects are created rather than reusing this instance's, so editing
                // the clone leaves the source entry unchanged.
                c.Jobs = new AdxEditionServerConfigXml.Jobs();
                c.Jobs.Max = this.Jobs.Max;
                c.Jobs.Purgetime = this.Jobs.Purgetime;
                c.Jobs.Vpalloc = this.Jobs.Vpalloc;
                c.Log = new AdxEditionServerConfigXml.Log();
                c.Log.Number = this.Log.Number;
                c.Log.Size = this.Log.Size;
                c.Processes = new AdxEditionServerConfigXml.Processes();
                c.Processes.Killtime = this.Processes.Killtime;
                c.Processes.Max = this.Processes.Max;
                c.Processes.Maxjobsbyprocess = this.Processes.Maxjobsbyprocess;
                c.Processes.Min = this.Processes.Min;
                return c;
            }

            public Config()
            {
            }
        }

        public class AdxSrvImp
        {
            /// <summary>
            /// XmlElement on a list places each config element directly under the AdxSrvImp
            /// element, with no wrapping element.
            /// </summary>
            [XmlElement("config")]
            public List<AdxEditionServerConfigXml.Config> Config
            {
                get;
                set;
            }

            /// <summary>
            /// Returns the profile's prefixtitle, falling back to the DEFAULT entry when that value
            /// is null or empty. It falls back to defaultValue only when the DEFAULT entry's value
            /// is null. For example, if P1 has prefixtitle "" and DEFAULT has none, the result is
            /// defaultValue; if DEFAULT has "", the result is "". The profileId entry, and on
            /// fallback the DEFAULT entry, must exist with a general element, because FindLast's
            /// null result is dereferenced directly.
            /// </summary>
            public string GetPrefixTitle(string profileId, string defaultValue)
            {
                string resString = this.Config.FindLast((AdxEditionServerConfigXml.Config p) => p.Id == profileId).General.PrefixTitle;
                if (string.IsNullOrEmpty(resString))
                {
                    resString = this.Config.FindLast((AdxEditionServerConfigXml.Config p) => p.Id == "DEFAULT").General.PrefixTitle ?? defaultValue;
                }
                return resString;
            }

            /// <summary>
            /// Same lookup and fallback order as GetPrefixTitle, applied to prefixname.
            /// </summary>
            public string GetPrefixName(string profileId, string defaultValue)
            {
                string resString = this.Config.FindLast((AdxEditionServerConfigXml.Config p) => p.Id == profileId).General.PrefixName;
                if (string.IsNullOrEmpty(resString))
                {
                    resString = this.Config.FindLast((AdxEditionServerConfigXml.Config p) => p.Id == "DEFAULT").General.PrefixName ?? defaultValue;
                }
                return resString;
            }

            /// <summary>
            /// Returns null when the matching config has no general element. A config with
            /// profileId must exist, since FindLast's null result is dereferenced.
            /// </summary>
            public string GetUser(string profileId)
            {
                AdxEditionServerConfigXml.Config config = this.Config.FindLast((AdxEditionServerConfigXml.Config p) => p.Id == profileId);
                if (config.General == null)
                {
                    return null;
                }
                return config.General.User;
            }

            /// <summary>
            /// Same lookup and null handling as GetUser.
            /// </summary>
            public string GetPort(string profileId)
            {
                AdxEditionServerConfigXml.Config config = this.Config.FindLast((AdxEditionServerConfigXml.Config p) => p.Id == profileId);
                if (config.General == null)
                {
                    return null;
                }
                return config.General.Port;
            }

            /// <summary>
            /// Same lookup and null handling as GetUser.
            /// </summary>
            public string GetDescription(string profileId)
            {
                AdxEditionServerConfigXml.Config config = this.Config.FindLast((AdxEditionServerConfigXml.Config p) => p.Id == profileId);
                if (config.General == null)
                {
                    return null;
                }
                return config.General.Description;
            }
        }

        public class RootObject
        {
            /// <summary>
            /// This property has no XmlElement attribute, so XmlSerializer names the element
            /// AdxSrvImp. The initializer gives a new RootObject an empty AdxSrvImp to fill.
            /// </summary>
            public AdxEditionServerConfigXml.AdxSrvImp AdxSrvImp
            {
                get;
                set;
            } = new AdxEditionServerConfigXml.AdxSrvImp();
        }
    }
}
