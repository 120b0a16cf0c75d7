// Stands in for java.net.URLConnection and java.net.HttpURLConnection of the Java class
// library: http(s) over System.Net.HttpWebRequest (the request body is buffered and sent when
// the reply is first asked for, as Java does), file: URLs over System.IO.
using System;
using System.Collections.Generic;
using System.Net;

namespace java.net
{
    /// <summary>
    /// Keeps the Java connection settings and request headers in fields guarded by the connected
    /// flag. Every header question is answered from one list that the subclasses build. The http
    /// class sends its request once, on first need, and keeps the reply or the failure. The file
    /// class reports file attributes and contents, or a sorted directory listing.
    /// </summary>
    public abstract class URLConnection : java.lang.Object
    {
        protected internal URL url;
        protected internal bool doInput = true;
        protected internal bool doOutput;
        protected internal bool allowUserInteraction;
        protected internal bool useCaches = true;
        protected internal long ifModifiedSince;
        protected internal bool connected;
        private int connectTimeout;
        private int readTimeout;
        internal readonly List<KeyValuePair<string, string>> requestProperties = new List<KeyValuePair<string, string>>();

        protected internal URLConnection(URL url) { this.url = url; }

        public abstract void connect();

        public virtual URL getURL() => url;

        public virtual void setDoInput(bool doinput)
        {
            checkNotConnected();
            doInput = doinput;
        }

        public virtual void setDoOutput(bool dooutput)
        {
            checkNotConnected();
            doOutput = dooutput;
        }

        public virtual void setAllowUserInteraction(bool allowuserinteraction)
        {
            checkNotConnected();
            allowUserInteraction = allowuserinteraction;
        }

        public virtual void setUseCaches(bool usecaches)
        {
            checkNotConnected();
            useCaches = usecaches;
        }

        public virtual bool getUseCaches() => useCaches;

        public virtual long getIfModifiedSince() => ifModifiedSince;

        public virtual void setConnectTimeout(int timeout)
        {
            if (timeout < 0) throw new java.lang.IllegalArgumentException("timeout can not be negative");
            connectTimeout = timeout;
        }

        public virtual int getConnectTimeout() => connectTimeout;

        public virtual void setReadTimeout(int timeout)
        {
            if (timeout < 0) throw new java.lang.IllegalArgumentException("timeout can not be negative");
            readTimeout = timeout;
        }

        public virtual int getReadTimeout() => readTimeout;

        public virtual void setRequestProperty(string key, string value)
        {
            checkNotConnected();
            if (key == null) throw new java.lang.NullPointerException("key is null");
            requestProperties.RemoveAll(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase));
            requestProperties.Add(new KeyValuePair<string, string>(key, value));
        }

        public virtual java.util.Map getRequestProperties()
        {
            // Returns a plain, modifiable HashMap, while Java returns an unmodifiable map.
            checkNotConnected();
            java.util.Map map = new java.util.HashMap();
            foreach (var p in requestProperties)
            {
                java.util.List l = new java.util.ArrayList();
                l.add(p.Value);
                map.put(p.Key, l);
            }
            return map;
        }

        private void checkNotConnected()
        {
            if (connected) throw new java.lang.IllegalStateException("Already connected");
        }

        // The reply headers in arrival order; index 0 may hold the status line under a null key.
        internal abstract List<KeyValuePair<string, string>> headers();

        public virtual string getHeaderField(string name)
        {
            List<KeyValuePair<string, string>> h;
            try { h = headers(); }
            catch (java.io.IOException) { return null; }
            string r = null;
            foreach (var p in h) if (p.Key != null && string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)) r = p.Value;
            return r;
        }

        public virtual string getHeaderField(int n)
        {
            List<KeyValuePair<string, string>> h;
            try { h = headers(); }
            catch (java.io.IOException) { return null; }
            return n >= 0 && n < h.Count ? h[n].Value : null;
        }

        public virtual string getHeaderFieldKey(int n)
        {
            List<KeyValuePair<string, string>> h;
            try { h = headers(); }
            catch (java.io.IOException) { return null; }
            return n >= 0 && n < h.Count ? h[n].Key : null;
        }

        public virtual java.util.Map getHeaderFields()
        {
            List<KeyValuePair<string, string>> h;
            try { h = headers(); }
            catch (java.io.IOException) { h = new List<KeyValuePair<string, string>>(); }
            java.util.Map map = new java.util.HashMap();
            foreach (var p in h)
            {
                // Skips the status-line entry, whereas Java's HttpURLConnection puts it in this
                // map under a null key.
                if (p.Key == null) continue;
                java.util.List l = (java.util.List)map.get(p.Key);
                if (l == null)
                {
                    l = new java.util.ArrayList();
                    map.put(p.Key, l);
                }
                l.add(p.Value);
            }
            return map;
        }

        public virtual long getHeaderFieldDate(string name, long @default)
        {
            string v = getHeaderField(name);
            if (v != null && DateTime.TryParse(v, System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out DateTime d))
                return (long)(d - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            return @default;
        }

        public virtual int getContentLength()
        {
            string v = getHeaderField("content-length");
            return v != null && long.TryParse(v.Trim(), out long l) && l <= int.MaxValue ? (int)l : -1;
        }

        public virtual string getContentType() => getHeaderField("content-type");

        public virtual string getContentEncoding() => getHeaderField("content-encoding");

        public virtual long getLastModified() => getHeaderFieldDate("last-modified", 0);

        public virtual long getExpiration() => getHeaderFieldDate("expires", 0);

        public virtual long getDate() => getHeaderFieldDate("date", 0);

        public virtual java.io.InputStream getInputStream() => throw new java.net.UnknownServiceException("protocol doesn't support input");

        public virtual java.io.OutputStream getOutputStream() => throw new java.net.UnknownServiceException("protocol doesn't support output");

        public override string toString() => GetType().FullName + ":" + url;
    }

    public class UnknownServiceException : java.io.IOException
    {
        public UnknownServiceException(string msg) : base(msg) { }
    }

    public abstract class HttpURLConnection : URLConnection
    {
        public const int HTTP_OK = 200;
        public const int HTTP_NOT_MODIFIED = 304;
        public const int HTTP_NOT_FOUND = 404;

        protected internal string method = "GET";
        protected internal int responseCode = -1;
        protected internal string responseMessage;
        protected internal bool instanceFollowRedirects = true;

        protected internal HttpURLConnection(URL u) : base(u) { }

        public virtual void setRequestMethod(string method)
        {
            if (connected) throw new ProtocolException("Can't reset method: already connected");
            switch (method)
            {
                case "GET": case "POST": case "HEAD": case "OPTIONS": case "PUT": case "DELETE": case "TRACE":
                    this.method = method;
                    break;
                default:
                    throw new ProtocolException("Invalid HTTP method: " + method);
            }
        }

        public abstract int getResponseCode();

        public abstract string getResponseMessage();

        public abstract java.io.InputStream getErrorStream();

        public abstract void disconnect();
    }

    public class ProtocolException : java.io.IOException
    {
        public ProtocolException(string msg) : base(msg) { }
    }

    internal sealed class HttpURLConnectionImpl : HttpURLConnection
    {
        private java.io.ByteArrayOutputStream body;
        private HttpWebResponse response;
        private java.io.IOException failure;
        private List<KeyValuePair<string, string>> replyHeaders;
        private java.io.InputStream replyStream;

        internal HttpURLConnectionImpl(URL u) : base(u) { }

        /// <summary>
        /// Only marks the connection as connected and sends nothing, so a bad host name or an
        /// unreachable server shows up only at the first reply question, while Java's connect opens
        /// the socket and throws at that point.
        /// </summary>
        public override void connect() { connected = true; }

        public override java.io.OutputStream getOutputStream()
        {
            if (!doOutput) throw new ProtocolException("cannot write to a URLConnection if doOutput=false - call setDoOutput(true)");
            if (response != null || failure != null) throw new ProtocolException("Cannot write output after reading input.");
            if (method == "GET") method = "POST";
            connected = true;
            return body ?? (body = new java.io.ByteArrayOutputStream());
        }

        // Sends the request once and keeps the reply (or the failure) for every later question.
        private void send()
        {
            if (response != null) return;
            if (failure != null) throw failure;
            connected = true;
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url.toUri());
                req.Method = method;
                req.AllowAutoRedirect = instanceFollowRedirects;
                // Java keeps the connect and read timeouts apart, but here they add into one
                // total. For example, connect 2000 and read 3000 give a 5000 ms request limit. If
                // either value is 0 the total is infinite, while ReadWriteTimeout still follows
                // the read value alone.
                req.Timeout = getConnectTimeout() == 0 || getReadTimeout() == 0 ? System.Threading.Timeout.Infinite : getConnectTimeout() + getReadTimeout();
                req.ReadWriteTimeout = getReadTimeout() == 0 ? System.Threading.Timeout.Infinite : getReadTimeout();
                if (!useCaches) req.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                if (ifModifiedSince != 0) req.IfModifiedSince = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ifModifiedSince);
                foreach (var p in requestProperties) setHeader(req, p.Key, p.Value);
                if (body != null)
                {
                    byte[] data = body.toByteArray();
                    req.ContentLength = data.Length;
                    using (var s = req.GetRequestStream()) s.Write(data, 0, data.Length);
                }
                try { response = (HttpWebResponse)req.GetResponse(); }
                catch (WebException we) when (we.Response is HttpWebResponse er) { response = er; }
                responseCode = (int)response.StatusCode;
                responseMessage = response.StatusDescription;
            }
            catch (WebException we)
            {
                switch (we.Status)
                {
                    // A reply that is slow to start also reports connect timed out here, where
                    // Java would report Read timed out.
                    case WebExceptionStatus.Timeout: failure = new SocketTimeoutException("connect timed out"); break;
                    case WebExceptionStatus.NameResolutionFailure: failure = new UnknownHostException(url.getHost()); break;
                    case WebExceptionStatus.ConnectFailure: failure = new ConnectException("Connection refused: connect"); break;
                    default: failure = new java.io.IOException(we.Message); break;
                }
                throw failure;
            }
            catch (Exception e) when (!(e is java.lang.Throwable))
            {
                failure = java.io.IOException.map(e);
                throw failure;
            }
        }

        private static void setHeader(HttpWebRequest req, string key, string value)
        {
            switch (key.ToLowerInvariant())
            {
                case "content-type": req.ContentType = value; break;
                case "content-length": case "host": case "connection": case "transfer-encoding": case "date": break;
                case "accept": req.Accept = value; break;
                case "user-agent": req.UserAgent = value; break;
                case "referer": req.Referer = value; break;
                case "expect": req.Expect = value; break;
                default: req.Headers[key] = value; break;
            }
        }

        internal override List<KeyValuePair<string, string>> headers()
        {
            if (replyHeaders == null)
            {
                send();
                var h = new List<KeyValuePair<string, string>>();
                h.Add(new KeyValuePair<string, string>(null, "HTTP/" + response.ProtocolVersion + " " + responseCode + " " + responseMessage));
                foreach (string k in response.Headers.AllKeys)
                    foreach (string v in response.Headers.GetValues(k) ?? new string[0])
                        h.Add(new KeyValuePair<string, string>(k, v));
                replyHeaders = h;
            }
            return replyHeaders;
        }

        public override int getContentLength()
        {
            try { send(); }
            catch (java.io.IOException) { return -1; }
            return response.ContentLength > int.MaxValue ? -1 : (int)response.ContentLength;
        }

        public override java.io.InputStream getInputStream()
        {
            if (!doInput) throw new ProtocolException("Cannot read from URLConnection if doInput=false (call setDoInput(true))");
            send();
            if (responseCode >= 400)
            {
                if (responseCode == 404 || responseCode == 410) throw new java.io.FileNotFoundException(url.ToString());
                throw new java.io.IOException("Server returned HTTP response code: " + responseCode + " for URL: " + url);
            }
            return replyStream ?? (replyStream = new ikvm.io.InputStreamWrapper(response.GetResponseStream()));
        }

        public override java.io.InputStream getErrorStream()
        {
            if (response == null || responseCode < 400) return null;
            return replyStream ?? (replyStream = new ikvm.io.InputStreamWrapper(response.GetResponseStream()));
        }

        public override int getResponseCode()
        {
            send();
            return responseCode;
        }

        public override string getResponseMessage()
        {
            send();
            return responseMessage;
        }

        public override void disconnect()
        {
            response?.Close();
        }

        public override string toString() => "sun.net.www.protocol." + url.getProtocol() + ".HttpURLConnection:" + url;
    }

    internal sealed class FileURLConnection : URLConnection
    {
        private java.io.File file;
        private java.io.InputStream @is;

        internal FileURLConnection(URL u) : base(u) { }

        private java.io.File target()
        {
            if (file == null)
            {
                string p = Uri.UnescapeDataString(url.getPath());
                if (url.getHost().Length > 0) p = "//" + url.getHost() + p;
                if (java.io.File.separatorChar == '\\' && p.Length > 2 && p[0] == '/' && p[2] == ':') p = p.Substring(1);
                file = new java.io.File(p.Replace('/', java.io.File.separatorChar));
            }
            return file;
        }

        public override void connect()
        {
            if (connected) return;
            java.io.File f = target();
            if (!f.isDirectory()) @is = new java.io.BufferedInputStream(new java.io.FileInputStream(f));
            else if (!f.exists()) throw new java.io.FileNotFoundException(f.getPath());
            connected = true;
        }

        internal override List<KeyValuePair<string, string>> headers()
        {
            java.io.File f = target();
            var h = new List<KeyValuePair<string, string>>();
            if (!f.exists()) return h;
            h.Add(new KeyValuePair<string, string>("content-length", f.length().ToString()));
            // Every file gets content/unknown, whereas Java guesses the type from the file name,
            // for example text/html for .html.
            h.Add(new KeyValuePair<string, string>("content-type", f.isDirectory() ? "text/plain" : "content/unknown"));
            DateTime lm = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(f.lastModified());
            h.Add(new KeyValuePair<string, string>("last-modified", lm.ToString("R")));
            return h;
        }

        public override long getLastModified() => target().lastModified();

        public override int getContentLength()
        {
            long l = target().length();
            return l > int.MaxValue ? -1 : (int)l;
        }

        public override java.io.InputStream getInputStream()
        {
            connect();
            if (@is == null)
            {
                var sb = new System.Text.StringBuilder();
                string[] names = target().list();
                if (names != null)
                {
                    Array.Sort(names, StringComparer.Ordinal);
                    foreach (string n in names) sb.Append(n).Append('\n');
                }
                @is = new java.io.ByteArrayInputStream(System.Text.Encoding.UTF8.GetBytes(sb.ToString()));
            }
            return @is;
        }
    }
}
