// Stand-in for javax.management.ObjectName of the Java class library: a JMX object name, a domain
// and key=value properties ("domain:key=value,key2=value2").
using System.Collections.Generic;

namespace javax.management
{
    public class MalformedObjectNameException : java.lang.Exception
    {
        public MalformedObjectNameException(string message) : base(message)
        {
        }
    }

    public class ObjectName : java.lang.Object
    {
        private readonly string pName;
        private readonly string pDomain;
        private readonly Dictionary<string, string> pKeys = new Dictionary<string, string>();

        public ObjectName(string name)
        {
            if (name == null) throw new java.lang.NullPointerException("'name' parameter can't be null");
            int colon = name.IndexOf(':');
            if (colon < 0) throw new MalformedObjectNameException("Domain part must be specified");
            pName = name;
            pDomain = name.Substring(0, colon);
            string props = name.Substring(colon + 1);
            if (props.Length == 0) throw new MalformedObjectNameException("Key properties cannot be empty");
            foreach (string prop in props.Split(','))
            {
                int eq = prop.IndexOf('=');
                if (eq <= 0) throw new MalformedObjectNameException("Unterminated key property part");
                pKeys[prop.Substring(0, eq)] = prop.Substring(eq + 1);
            }
        }

        public virtual string getDomain() { return pDomain; }

        public virtual string getKeyProperty(string property)
        {
            pKeys.TryGetValue(property, out string value);
            return value;
        }

        /// <summary>
        /// Returns the name as given, and equals compares it too; Java's canonical name lists the
        /// key properties in lexical order, so reordered keys still give equal names.
        /// </summary>
        public virtual string getCanonicalName() { return pName; }
        public override string toString() { return pName; }
        public override bool equals(object obj) { return obj is ObjectName o && o.pName == pName; }
        public override int hashCode() { return pName.GetHashCode(); }
    }
}
