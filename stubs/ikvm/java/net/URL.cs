// Stands in for java.net.URL, URI, URLEncoder, URLStreamHandler(Factory) of the Java class
// library: Java's URL parsing and text forms, connections opened over System.Net (http, https)
// and System.IO (file).
using System;
using System.Text;

namespace java.net
{
    /// <summary>
    /// Parses and prints Java-style URL strings itself, keeping each part in its own field.
    /// Connections come from a factory-supplied handler first, then from the built-in http, https
    /// and file classes. The factory is static and can be set only once.
    /// </summary>
    public interface URLStreamHandlerFactory
    {
        URLStreamHandler createURLStreamHandler(string protocol);
    }

    public abstract class URLStreamHandler : java.lang.Object
    {
        protected internal abstract URLConnection openConnection(URL u);
    }

    [Serializable]
    public sealed class URL : java.lang.Object, java.io.Serializable.__Interface
    {
        private static URLStreamHandlerFactory factory;
        private static readonly string[] knownProtocols = { "http", "https", "file", "ftp", "jar", "mailto" };

        private readonly string protocol;
        private readonly string host;
        private readonly int port = -1;
        private readonly string authority;
        private readonly string userInfo;
        private readonly string path;
        private readonly string query;
        private readonly string @ref;
        [NonSerialized] private URLStreamHandler handler;

        public URL(string spec)
        {
            if (spec == null) throw new MalformedURLException("null");
            string s = spec.Trim();
            if (s.StartsWith("url:", StringComparison.OrdinalIgnoreCase)) s = s.Substring(4);
            int colon = s.IndexOf(':');
            int firstSep = s.IndexOfAny(new[] { '/', '?', '#' });
            if (colon <= 0 || (firstSep >= 0 && firstSep < colon)) throw new MalformedURLException("no protocol: " + spec);
            protocol = s.Substring(0, colon).ToLowerInvariant();
            checkProtocol(protocol, spec);
            string rest = s.Substring(colon + 1);
            int hash = rest.IndexOf('#');
            if (hash >= 0)
            {
                @ref = rest.Substring(hash + 1);
                rest = rest.Substring(0, hash);
            }
            if (rest.StartsWith("//"))
            {
                int end = rest.IndexOfAny(new[] { '/', '?' }, 2);
                authority = end < 0 ? rest.Substring(2) : rest.Substring(2, end - 2);
                rest = end < 0 ? "" : rest.Substring(end);
                string hostPort = authority;
                int at = hostPort.LastIndexOf('@');
                if (at >= 0)
                {
                    userInfo = hostPort.Substring(0, at);
                    hostPort = hostPort.Substring(at + 1);
                }
                int pc = hostPort.LastIndexOf(':');
                if (pc >= 0 && hostPort.IndexOf(']', pc) < 0)
                {
                    string ps = hostPort.Substring(pc + 1);
                    hostPort = hostPort.Substring(0, pc);
                    if (ps.Length > 0 && !int.TryParse(ps, out port)) throw new MalformedURLException("For input string: \"" + ps + "\"");
                }
                host = hostPort;
            }
            else host = "";
            int q = rest.IndexOf('?');
            if (q >= 0)
            {
                query = rest.Substring(q + 1);
                rest = rest.Substring(0, q);
            }
            path = rest;
        }

        public URL(string protocol, string host, string file) : this(protocol, host, -1, file) { }

        public URL(string protocol, string host, int port, string file)
        {
            this.protocol = protocol.ToLowerInvariant();
            checkProtocol(this.protocol, protocol);
            if (host != null && host.IndexOf(':') >= 0 && !host.StartsWith("[")) host = "[" + host + "]";
            this.host = host ?? "";
            // The port is not checked: Java throws MalformedURLException for a port below -1,
            // while this stub stores it.
            this.port = port;
            authority = port == -1 ? this.host : this.host + ":" + port;
            int hash = file.IndexOf('#');
            if (hash >= 0)
            {
                @ref = file.Substring(hash + 1);
                file = file.Substring(0, hash);
            }
            int q = file.LastIndexOf('?');
            if (q >= 0)
            {
                query = file.Substring(q + 1);
                file = file.Substring(0, q);
            }
            path = file;
        }

        public static void __n3f1040d18b54b1c2cd1e4b5e() { }

        private static void checkProtocol(string protocol, string spec)
        {
            if (factory != null && factory.createURLStreamHandler(protocol) != null) return;
            if (Array.IndexOf(knownProtocols, protocol) < 0) throw new MalformedURLException("unknown protocol: " + protocol);
        }

        public static void setURLStreamHandlerFactory(URLStreamHandlerFactory fac)
        {
            lock (knownProtocols)
            {
                if (factory != null) throw new java.lang.Error("factory already defined");
                factory = fac;
            }
        }

        public string getProtocol() => protocol;
        public string getHost() => host;
        public int getPort() => port;
        public int getDefaultPort() => protocol == "http" ? 80 : protocol == "https" ? 443 : protocol == "ftp" ? 21 : -1;
        public string getPath() => path;
        public string getFile() => query == null ? path : path + "?" + query;

        public URLConnection openConnection()
        {
            if (handler == null && factory != null) handler = factory.createURLStreamHandler(protocol);
            if (handler != null) return handler.openConnection(this);
            // Without a handler, jar, ftp and mailto URLs parse but fail here with IOException,
            // whereas Java returns connections for them.
            switch (protocol)
            {
                case "http":
                case "https":
                    return new HttpURLConnectionImpl(this);
                case "file":
                    return new FileURLConnection(this);
                default:
                    throw new java.io.IOException("protocol not supported: " + protocol);
            }
        }

        public java.io.InputStream openStream() => openConnection().getInputStream();

        public URI toURI() => new URI(toExternalForm());

        public string toExternalForm()
        {
            var sb = new StringBuilder();
            sb.Append(protocol).Append(':');
            if (authority != null && authority.Length > 0) sb.Append("//").Append(authority);
            sb.Append(getFile());
            if (@ref != null) sb.Append('#').Append(@ref);
            return sb.ToString();
        }

        // The address as System.Uri sees it, for the .NET connections.
        internal Uri toUri() => new Uri(toExternalForm());

        /// <summary>
        /// Only the printed forms are compared, so no host names are resolved, whereas Java's
        /// URL.equals and hashCode may do DNS lookups and treat two hosts with the same address as
        /// equal.
        /// </summary>
        public override bool equals(object obj) => obj is URL u && u.toExternalForm() == toExternalForm();

        public override int hashCode() => toExternalForm().GetHashCode();

        public override string toString() => toExternalForm();
    }

    [Serializable]
    public sealed class URI : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly string str;

        public URI(string str)
        {
            if (str == null) throw new java.lang.NullPointerException();
            // A space is the only character rejected here, while Java parses the full URI grammar
            // and rejects many other malformed strings.
            if (str.IndexOf(' ') >= 0) throw new URISyntaxException(str, "Illegal character in path at index " + str.IndexOf(' '));
            this.str = str;
        }

        public URL toURL()
        {
            if (str.IndexOf(':') < 0) throw new java.lang.IllegalArgumentException("URI is not absolute");
            return new URL(str);
        }

        /// <summary>
        /// Returns the path as written, with escapes kept, while Java's URI.getPath decodes them
        /// and gives null for opaque URIs such as mailto.
        /// </summary>
        public string getPath() => new URL(str).getPath();

        public override bool equals(object obj) => obj is URI u && u.str == str;

        public override int hashCode() => str.GetHashCode();

        public override string toString() => str;
    }

    public class URLEncoder : java.lang.Object
    {
        private URLEncoder() { }

        // application/x-www-form-urlencoded: letters, digits and ".-*_" stay, space becomes '+',
        // everything else is %XX of its bytes in the named charset.
        public static string encode(string s, string enc)
        {
            if (enc == null) throw new java.lang.NullPointerException("charsetName");
            Encoding e = java.nio.charset.Charset.lookup(enc);
            var sb = new StringBuilder(s.Length);
            byte[] one = null;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '-' || c == '*' || c == '_')
                    sb.Append(c);
                else if (c == ' ')
                    sb.Append('+');
                else
                {
                    int len = char.IsHighSurrogate(c) && i + 1 < s.Length && char.IsLowSurrogate(s[i + 1]) ? 2 : 1;
                    one = e.GetBytes(s.Substring(i, len));
                    i += len - 1;
                    foreach (byte b in one) sb.Append('%').Append(b.ToString("X2"));
                }
            }
            return sb.ToString();
        }
    }
}
