// Stands in for java.net.InetAddress of the Java class library, over System.Net.IPAddress and
// System.Net.Dns.
using System;
using System.Net;

namespace java.net
{
    public class InetAddress : java.lang.Object, java.io.Serializable.__Interface
    {
        internal readonly IPAddress address;
        private string hostName;

        internal InetAddress(string hostName, IPAddress address)
        {
            this.hostName = hostName;
            this.address = address;
        }

        public static InetAddress getByName(string host)
        {
            InetAddress[] all = getAllByName(host);
            return all[0];
        }

        public static InetAddress[] getAllByName(string host)
        {
            if (host == null || host.Length == 0) return new[] { new InetAddress("localhost", IPAddress.Loopback) };
            // Brackets are stripped from any name here, so a bracketed IPv4 literal or host name
            // is still accepted; Java takes brackets only around an IPv6 literal and otherwise
            // throws UnknownHostException.
            string h = host.StartsWith("[") && host.EndsWith("]") ? host.Substring(1, host.Length - 2) : host;
            if (IPAddress.TryParse(h, out IPAddress literal)) return new[] { new InetAddress(null, literal) };
            try
            {
                IPAddress[] found = Dns.GetHostAddresses(h);
                if (found.Length == 0) throw new UnknownHostException(host);
                Array.Sort(found, (a, b) => a.AddressFamily == b.AddressFamily ? 0 : (a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork ? -1 : 1));
                InetAddress[] r = new InetAddress[found.Length];
                for (int i = 0; i < found.Length; i++) r[i] = new InetAddress(host, found[i]);
                return r;
            }
            catch (UnknownHostException) { throw; }
            catch (Exception e) { throw new UnknownHostException(host + ": " + e.Message); }
        }

        public static InetAddress getLocalHost()
        {
            string name = Dns.GetHostName();
            try
            {
                foreach (IPAddress a in Dns.GetHostAddresses(name))
                    if (a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) return new InetAddress(name, a);
                return new InetAddress(name, IPAddress.Loopback);
            }
            catch (Exception e) { throw new UnknownHostException(name + ": " + e.Message); }
        }

        public virtual string getHostName()
        {
            if (hostName == null)
            {
                try { hostName = Dns.GetHostEntry(address).HostName; }
                catch (Exception) { hostName = getHostAddress(); }
            }
            return hostName;
        }

        public virtual string getHostAddress() => address.ToString();

        public virtual byte[] getAddress() => address.GetAddressBytes();

        public override bool equals(object obj) => obj is InetAddress o && o.address.Equals(address);

        public override int hashCode() => address.GetHashCode();

        public override string toString() => (hostName ?? "") + "/" + getHostAddress();
    }
}
