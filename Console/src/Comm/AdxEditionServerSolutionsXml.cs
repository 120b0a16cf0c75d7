/*
 * Maps an XML document of profiles and their solutions onto classes for XmlSerializer. RootObject
 * holds one lornetro element, which lists profile elements; each profile has a grpsols group of
 * sol entries. A sol carries an adxcnx connection element, an odbc database element and a grpapps
 * group of app entries. The list and group properties are initialized, so objects built in code
 * start with empty collections instead of null. App defines value equality so that lists of apps
 * can be searched by content, and Profile.Clone produces a renamed profile that shares its
 * solutions with the source.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;


namespace BeldeLix.Console.Comm
{
    public class AdxEditionServerSolutionsXml
    {
        public AdxEditionServerSolutionsXml()
        {
        }

        /// <summary>
        /// Connection attributes, all held as strings, including port, so no numeric check happens
        /// when the document is read.
        /// </summary>
        public class Adxcnx
        {
            [XmlAttribute("host")]
            public string Host
            {
                get;
                set;
            }

            [XmlAttribute("port")]
            public string Port
            {
                get;
                set;
            }

            [XmlAttribute("psswd")]
            public string Psswd
            {
                get;
                set;
            }

            [XmlAttribute("usr")]
            public string Usr
            {
                get;
                set;
            }

            public Adxcnx()
            {
            }
        }

        /// <summary>
        /// Implementing IEquatable lets List&lt;App&gt; methods such as Contains, IndexOf and
        /// Remove compare apps by field values rather than by reference.
        /// </summary>
        public class App : IEquatable<AdxEditionServerSolutionsXml.App>
        {
            [XmlAttribute("id")]
            public string Id
            {
                get;
                set;
            }
            [XmlAttribute("folder")]
            public string Folder
            {
                get;
                set;
            }

            [XmlAttribute("host")]
            public string Host
            {
                get;
                set;
            }

            [XmlAttribute("port")]
            public string Port
            {
                get;
                set;
            }

            [XmlAttribute("type")]
            public string Type
            {
                get;
                set;
            }

            /// <summary>
            /// Two apps match when Id is equal by ordinal, case-sensitive comparison, and folder,
            /// host, port and type are equal ignoring case under the invariant culture. Only folder
            /// treats null and empty as the same, so null and "" match. Host, port and type require
            /// the other app's value to be non-null, so two apps with a null host never match. For
            /// example, hosts "SRV" and "srv" match, but ids "A" and "a" do not.
            /// </summary>
            public bool Equals(AdxEditionServerSolutionsXml.App otherApp)
            {
                if (otherApp == null)
                {
                    return false;
                }
                if (otherApp.Id == this.Id && (otherApp.Folder != null && otherApp.Folder.Equals(this.Folder, StringComparison.InvariantCultureIgnoreCase) || string.IsNullOrEmpty(otherApp.Folder) && string.IsNullOrEmpty(this.Folder)) && otherApp.Host != null && otherApp.Host.Equals(this.Host, StringComparison.InvariantCultureIgnoreCase) && otherApp.Port != null && otherApp.Port.Equals(this.Port, StringComparison.InvariantCultureIgnoreCase) && otherApp.Type != null)
                {
                    return otherApp.Type.Equals(this.Type, StringComparison.InvariantCultureIgnoreCase);
                }
                return false;
            }
        }

        public class Grpapps
        {
            /// <summary>
            /// Each app element sits directly under grpapps, with no extra wrapper element. The
            /// initializer keeps the list non-null when no app elements are present.
            /// </summary>
            [XmlElement("app")]
            public List<AdxEditionServerSolutionsXml.App> App
            {
                get;
                set;
            } = new List<AdxEditionServerSolutionsXml.App>();

            public Grpapps()
            {
            }
        }

        public class Odbc
        {
            [XmlAttribute("base")]
            public string Base
            {
                get;
                set;
            }

            /// <summary>
            /// Unlike the other odbc attributes, db is an int. Non-numeric text makes
            /// deserialization fail, and an absent attribute gives 0.
            /// </summary>
            [XmlAttribute("db")]
            public int Db
            {
                get;
                set;
            }

            [XmlAttribute("driver")]
            public string Driver
            {
                get;
                set;
            }

            [XmlAttribute("odbcencrypt")]
            public string OdbcEncrypt
            {
                get;
                set;
            }

            [XmlAttribute("trustservercertificate")]
            public string TrustServerCertificate
            {
                get;
                set;
            }

            [XmlAttribute("host")]
            public string Host
            {
                get;
                set;
            }

            [XmlAttribute("hostnamepublic")]
            public string Hostnamepublic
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

            [XmlAttribute("instance")]
            public string Instance
            {
                get;
                set;
            }

            [XmlAttribute("port")]
            public string Port
            {
                get;
                set;
            }

            [XmlAttribute("portpublic")]
            public string PortPublic
            {
                get;
                set;
            }

            [XmlAttribute("internalhost")]
            public string Internalhost
            {
                get;
                set;
            }

            public Odbc()
            {
            }
        }

        public class Sol
        {
            [XmlElement("adxcnx")]
            public AdxEditionServerSolutionsXml.Adxcnx Adxcnx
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

            [XmlAttribute("cap")]
            public string Cap
            {
                get;
                set;
            }

            [XmlAttribute("multimain")]
            public string Multimain
            {
                get;
                set;
            }

            [XmlElement("odbc")]
            public AdxEditionServerSolutionsXml.Odbc Odbc
            {
                get;
                set;
            }

            /// <summary>
            /// Initialized so that a sol with no grpapps element, or one created in code, still
            /// exposes a usable empty app list.
            /// </summary>
            [XmlElement("grpapps")]
            public AdxEditionServerSolutionsXml.Grpapps Grpapps
            {
                get;
                set;
            } = new AdxEditionServerSolutionsXml.Grpapps();

            public Sol()
            {
            }
        }

        public class Grpsols
        {
            [XmlElement("sol")]
            public List<AdxEditionServerSolutionsXml.Sol> Sol
            {
                get;
                set;
            } = new List<AdxEditionServerSolutionsXml.Sol>();

            public Grpsols()
            {
            }
        }

        public class Profile
        {
            [XmlAttribute("id")]
            public string Id
            {
                get;
                set;
            }

            /// <summary>
            /// The new profile gets newProfileId but the same Grpsols object, not a copy. Adding or
            /// removing solutions through either profile therefore changes both.
            /// </summary>
            public AdxEditionServerSolutionsXml.Profile Clone(string newProfileId)
            {
                return new AdxEditionServerSolutionsXml.Profile()
                {
                    Id = newProfileId,
                    Grpsols = this.Grpsols
                };
            }

            [XmlElement("grpsols")]
            public AdxEditionServerSolutionsXml.Grpsols Grpsols
            {
                get;
                set;
            } = new AdxEditionServerSolutionsXml.Grpsols();
        }

        /// <summary>
        /// XmlType only names the type; the element name under RootObject comes from its
        /// XmlElement("lornetro").
        /// </summary>
        [XmlType("lornetro")]
        public class Lornetro
        {
            /// <summary>
            /// Repeated profile elements appear directly under lornetro. The initializer leaves an
            /// empty list when none are present or when the object is built in code.
            /// </summary>
            [XmlElement("profile")]
            public List<AdxEditionServerSolutionsXml.Profile> Profile
            {
                get;
                set;
            } = new List<AdxEditionServerSolutionsXml.Profile>();
        }

        /// <summary>
        /// Serialized as the document root. With no XmlRoot attribute, the root element takes the
        /// class name RootObject.
        /// </summary>
        public class RootObject
        {
            [XmlElement("lornetro")]
            public AdxEditionServerSolutionsXml.Lornetro Lornetro
            {
                get;
                set;
            } = new AdxEditionServerSolutionsXml.Lornetro();
        }
    }
}
