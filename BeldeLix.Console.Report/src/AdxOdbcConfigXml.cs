/*
 * Plain data classes for a nested configuration tree. RootObject holds one Adxodbc, which lists
 * Dbm entries, and each Dbm lists Driver entries. A Driver's Attributes carry a list of Attr
 * id/value pairs and a Coerce that wraps a single Attr.
 */
using System.Collections.Generic;

namespace BeldeLix.Console.Report
{
    public class AdxOdbcConfigXml
    {
        public class Attr
        {
            public string Id { get; set; }
            public string Value { get; set; }
        }

        public class Coerce
        {
            public Attr Attr { get; set; }
        }

        public class Attributes
        {
            public List<Attr> Attr { get; set; }
            public Coerce Coerce { get; set; }
        }

        public class Driver
        {
            public Attributes Attributes { get; set; }
            /// <summary>
            /// The verbatim identifier lets the property be named with the C# keyword default, so
            /// name-based mapping sees exactly "default".
            /// </summary>
            public string @default { get; set; }
            public string Id { get; set; }
            public string Wireprotocol { get; set; }
            public string Wireprotocolmode { get; set; }
            public string Substitution { get; set; }
        }

        public class Dbm
        {
            public string Cap { get; set; }
            public List<Driver> Driver { get; set; }
            public string Id { get; set; }
        }

        public class Adxodbc
        {
            public List<Dbm> Dbms { get; set; }
        }

        public class RootObject
        {
            public Adxodbc Adxodbc { get; set; }
        }
    }
}
