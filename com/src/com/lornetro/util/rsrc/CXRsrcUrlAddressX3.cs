/*
 * Builds an HTTP address for the directconnect.jsp entry point out of values stored by the
 * setters. A caller fills the fields through the set methods, in any order, and then calls
 * generateX3Url. That method reads each field through a private getter, which either supplies a
 * default or throws java.lang.Exception when a required value is missing or out of range. The
 * result has three parts: the outer query with the login and server values, a second client
 * address escaped by encode and passed as the URL parameter, and a workflow suffix built from
 * function, variant, return mode, event, operation and keys. Nothing is checked until
 * generateX3Url runs, so a bad setter value only shows up there.
 */
using com.lornetro.util;
using IKVM.Attributes;
using java.lang;

/*
 * X3 Connection URL Generator
 * 
 * Full Java path : com.lornetro.util.rsrc.CXRsrcUrlAddressX3 
 */
namespace com.lornetro.util.rsrc
{
    /// <summary>
    /// Instances are mutable holders with no checks in the setters; each generateX3Url call reads
    /// the current field values, so one object can produce several addresses as its setters change.
    /// </summary>
    [Implements(new string[] { "com.lornetro.util.rsrc.IXRsrcUrlAddressX3" })]
    public class CXRsrcUrlAddressX3 : CXDescrUtil, IXRsrcUrlAddressX3
    {
        private const string _blank = "%20";
        // Ends with '?', so generateX3Url appends the first parameter, a=, with no leading '&'.
        private const string directconnectUrl = "/adxwebconnect/CONNECT/directconnect.jsp?";
        private string @event;
        private string folder;
        private string fonction;
        // Joined with '~' into the last slot of the workflow suffix by getKeys.
        private string[] keys;
        private string lang;
        private string operation;
        private string password;
        // Zero means unset, and getPort throws on it.
        private int port;
        // Zero means unset and becomes 1 in getRetour; any value other than 0, 1 or 2 makes
        // generation fail.
        private int retour;
        private string server;
        private bool silentClose;
        private string solution;
        private string supVers;
        private string trtSrvHost;
        // Zero means unset, and getTrtSrvPort throws on it.
        private int trtSrvPort;
        private string user;
        private string variante;

        /// <!==========> declarations and constructor <==========>

        [LineNumberTable(new byte[]
        {
            159, 122, 130, 105,
            104
        })]
        public CXRsrcUrlAddressX3()
        {
            // Silent close starts off, so by default generateX3Url adds the "&lornetro.noclose"
            // flag.
            silentClose = false;
        }

        [LineNumberTable(new byte[]
        {
            159, 35, 66, 104
        })]
        public virtual void setServer(string server)
        {
            this.server = server;
        }

        [LineNumberTable(new byte[]
        {
            159, 40, 130, 104
        })]
        public virtual void setPort(int port)
        {
            this.port = port;
        }

        [LineNumberTable(new byte[]
        {
            159, 23, 162, 104
        })]
        public virtual void setUser(string user)
        {
            this.user = user;
        }

        [LineNumberTable(new byte[]
        {
            159, 42, 98, 104
        })]
        public virtual void setPassword(string password)
        {
            this.password = password;
        }

        [LineNumberTable(new byte[]
        {
            159, 47, 162, 104
        })]
        public virtual void setLang(string lang)
        {
            this.lang = lang;
        }

        [LineNumberTable(new byte[]
        {
            159, 27, 98, 104
        })]
        public virtual void setTrtSrvHost(string trtSrvHost)
        {
            this.trtSrvHost = trtSrvHost;
        }

        [LineNumberTable(new byte[]
        {
            159, 25, 130, 104
        })]
        public virtual void setTrtSrvPort(int trtSrvPort)
        {
            this.trtSrvPort = trtSrvPort;
        }

        [LineNumberTable(new byte[]
        {
            159, 32, 162, 104
        })]
        public virtual void setSolution(string solution)
        {
            this.solution = solution;
        }

        [LineNumberTable(new byte[]
        {
            159, 53, 66, 104
        })]
        public virtual void setFolder(string folder)
        {
            this.folder = folder;
        }

        [LineNumberTable(new byte[]
        {
            159, 29, 66, 104
        })]
        public virtual void setSupVers(string supVers)
        {
            this.supVers = supVers;
        }

        [LineNumberTable(new byte[]
        {
            159, 51, 98, 104
        })]
        public virtual void setFonction(string fonction)
        {
            this.fonction = fonction;
        }

        [LineNumberTable(new byte[]
        {
            159, 49, 130, 104
        })]
        public virtual void setKeys(string[] keys)
        {
            this.keys = keys;
        }

        /// <!==========> X3 function utility <==========>
        [LineNumberTable(new byte[]
        {
            159, 114, 98, 103,
            125, 124, 125, 124,
            105, 159, 8, 105,
            159, 8, 127, 8,
            127, 8, 127, 8,
            127, 8, 159, 8,
            127, 23, 119, 155,
            103, 105, 135, 127,
            19, 127, 8, 127,
            8, 127, 8, 159,
            8
        })]
        [Throws("java.lang.Exception")]
        public virtual string generateX3Url()
        {
            string text = "http://";
            // getServer and getPort run first, so a null host or a zero port throws before any
            // other value is read.
            text = new StringBuilder().append(text).append(getServer()).toString();
            text = new StringBuilder().append(text).append(":").toString();
            text = new StringBuilder().append(text).append(getPort()).toString();
            text = new StringBuilder().append(text).append(directconnectUrl).toString();
            // getUser substitutes "ask_" when no user was set; URLEncoder with UTF-8 escapes
            // characters such as '&' or '=' that would otherwise split the query.
            if (getUser() != null)
                text = new StringBuilder().append(text).append("a=").append(java.net.URLEncoder.encode(getUser(), "UTF-8")).toString();

            // getPassword returns an empty string when unset, which gives a bare "&b=".
            if (getPassword() != null)
                text = new StringBuilder().append(text).append("&b=").append(java.net.URLEncoder.encode(getPassword(), "UTF-8")).toString();

            // Language, processing host and port, and supervisor version are appended without
            // encoding, unlike user, password and folder.
            text = new StringBuilder().append(text).append("&c=").append(getLang()).toString();
            text = new StringBuilder().append(text).append("&e=").append(getTrtSrvHost()).toString();
            text = new StringBuilder().append(text).append("&f=").append(getTrtSrvPort()).toString();
            // getFolder throws when no folder was set.
            text = new StringBuilder().append(text).append("&g=").append(java.net.URLEncoder.encode(getFolder(), "UTF-8")).toString();
            text = new StringBuilder().append(text).append("&SUP=").append(getSupVers()).toString();
            // The client address reuses the same server and port, so both addresses point to one
            // web server.
            string clientUrl = new StringBuilder().append("http://").append(getServer()).append(":")
                .append(getPort()).toString();
            // The solution goes into the P parameter, for example solution "SOLSUPV6" gives
            // "P=adxwebdata/SOLSUPV6".
            clientUrl = new StringBuilder().append(clientUrl)
                .append("/adxweb/X3_CLIENT/WEBF/_INT/HTML/X3.htm?K=adxweb&P=adxwebdata/").append(getSolution())
                .append("&L=HTML&X=FENW").toString();
            string workflowSuffix = "";
            if (!silentClose)
                workflowSuffix = "&lornetro.noclose";

            // getVariante adds "~variante" only when one was set, so fonction "GESOAUS" with
            // variante "V1" gives "GESOAUS~V1", and with none just "GESOAUS".
            workflowSuffix = new StringBuilder().append(workflowSuffix).append("&lornetro.wkf=").append(getFonction())
                .append(getVariante()).toString();
            // With no retour, event, operation or keys set, the suffix reads
            // "&lornetro.noclose&lornetro.wkf=GESOAUS/1/%20/A/", from defaults 1, "%20", "A" and
            // "".
            workflowSuffix = new StringBuilder().append(workflowSuffix).append("/").append(getRetour()).toString();
            workflowSuffix = new StringBuilder().append(workflowSuffix).append("/").append(getEvent()).toString();
            workflowSuffix = new StringBuilder().append(workflowSuffix).append("/").append(getOperation()).toString();
            workflowSuffix = new StringBuilder().append(workflowSuffix).append("/").append(getKeys()).toString();
            // Only the client address is escaped; the workflow suffix follows it raw, so its '&'
            // separators start new parameters in the outer query after the URL value.
            return new StringBuilder().append(text).append("&URL=").append(encode(clientUrl)).append(workflowSuffix)
                .toString();
        }

        [Throws("java.lang.Exception")]
        [LineNumberTable(new byte[]
        {
            159, 75, 66, 105,
            136
        })]
        private string getServer()
        {
            if (server != null)
                return server;

            var ex = new Exception("'Server host' can not be null !");
            throw ex;
        }

        [Throws("java.lang.Exception")]
        [LineNumberTable(new byte[]
        {
            159, 83, 162, 105,
            136
        })]
        private int getPort()
        {
            // Only 0 is rejected; any other int is returned as is.
            if (port != 0)
                return port;

            var ex = new Exception("'Server port' can not be 0 !");
            throw ex;
        }

        [LineNumberTable(327)]
        private string getUser()
        {
            // Never returns null, which keeps the a= parameter present in every address.
            return user == null ? "ask_" : user;
        }

        [LineNumberTable(231)]
        private string getPassword()
        {
            // Never returns null, so the b= parameter is always written.
            return password == null ? "" : password;
        }

        [Throws("java.lang.Exception")]
        [LineNumberTable(new byte[]
        {
            159, 92, 162, 105,
            136
        })]
        private string getLang()
        {
            if (lang != null)
                return lang;

            // Thrown when lang is null.
            var ex = new Exception("lang can not be 0 !");
            throw ex;
        }

        [Throws("java.lang.Exception")]
        [LineNumberTable(new byte[]
        {
            159, 66, 66, 105,
            136
        })]
        private string getTrtSrvHost()
        {
            if (trtSrvHost != null)
                return trtSrvHost;

            // Thrown when trtSrvHost is null.
            var ex = new Exception("trtSrvHost can not be 0 !");
            throw ex;
        }

        [Throws("java.lang.Exception")]
        [LineNumberTable(new byte[]
        {
            159, 63, 66, 105,
            136
        })]
        private int getTrtSrvPort()
        {
            // Same rule as getPort: only 0 is rejected.
            if (trtSrvPort != 0)
                return trtSrvPort;

            var ex = new Exception("trtSrvPort can not be 0 !");
            throw ex;
        }

        [Throws("java.lang.Exception")]
        [LineNumberTable(new byte[]
        {
            159, 102, 98, 105,
            136
        })]
        private string getFolder()
        {
            if (folder != null)
                return folder;

            var ex = new Exception("folder can not be null !");
            throw ex;
        }

        [Throws("java.lang.Exception")]
        [LineNumberTable(new byte[]
        {
            159, 69, 66, 105,
            136
        })]
        private string getSupVers()
        {
            if (supVers != null)
                return supVers;

            // supVers has no default and is required.
            var ex = new Exception("supervisor version can not be null !");
            throw ex;
        }

        [Throws("java.lang.Exception")]
        [LineNumberTable(new byte[]
        {
            159, 72, 66, 105,
            136
        })]
        private string getSolution()
        {
            if (solution != null)
                return solution;

            // solution is required because it names the data path in the client address.
            var ex = new Exception("'solution' can not be null !");
            throw ex;
        }

        [Throws("java.lang.Exception")]
        [LineNumberTable(new byte[]
        {
            159, 99, 98, 105,
            136
        })]
        private string getFonction()
        {
            if (fonction != null)
                return fonction;

            // fonction is the first and only required slot of the workflow suffix.
            var ex = new Exception("lornetro.wkf 'fonction' param can not be null !");
            throw ex;
        }

        [LineNumberTable(334)]
        private string getVariante()
        {
            // Returns "" for null, otherwise "~" plus the value, for example "V2" gives "~V2".
            return variante == null ? "" : new StringBuilder().append("~").append(variante).toString();
        }

        [Throws("java.lang.Exception")]
        [LineNumberTable(new byte[]
        {
            159, 80, 162, 105,
            115, 177, 168
        })]
        private int getRetour()
        {
            // Trace: retour 0 returns 1, 2 returns 2, and 3 throws.
            if (retour != 0)
            {
                if (retour != 1 && retour != 2)
                {
                    var ex = new Exception("lornetro.wkf 'retour' param can take only values 1 or 2");
                    throw ex;
                }

                return retour;
            }

            return 1;
        }

        [Throws("java.lang.Exception")]
        [LineNumberTable(153)]
        private string getEvent()
        {
            // The encoded blank keeps the event slot non-empty between its slashes when no event
            // was set.
            return @event == null ? "%20" : @event;
        }

        [Throws("java.lang.Exception")]
        [LineNumberTable(new byte[]
        {
            159, 89, 162, 105,
            123, 177, 168
        })]
        private string getOperation()
        {
            if (operation != null)
            {
                // The comparison is exact and case-sensitive, so "a" or "m" throws; null defaults
                // to "A".
                if (operation != "A" && operation != "M")
                {
                    var ex = new Exception("lornetro.wkf 'operation' param can take only values 'A' or 'M'");
                    throw ex;
                }

                return operation;
            }

            return "A";
        }

        [Throws("java.lang.Exception")]
        [LineNumberTable(new byte[]
        {
            159, 96, 98, 105,
            106, 109, 107, 31,
            10, 231, 69, 131
        })]
        private string getKeys()
        {
            // keys[0] is taken as is and later null entries are skipped, so {"K1", null, "K3"}
            // gives "K1~K3".
            if (keys != null)
            {
                string text = keys[0];
                for (int i = 1; i < keys.Length; i++)
                {
                    if (keys[i] != null)
                        text = new StringBuilder().append(text).append("~").append(keys[i]).toString();
                }

                return text;
            }

            return "";
        }

        [LineNumberTable(new byte[]
        {
            159, 118, 66, 147,
            115, 211, 211
        })]
        private string encode(string url)
        {
            url = url.Replace(":", "%3A");
            url = url.Replace("&", "%26");
            url = url.Replace("=", "%3D");
            url = url.Replace("?", "%3F");
            return url;
        }

        [LineNumberTable(new byte[]
        {
            159, 139, 98, 144,
            103, 108, 108, 108,
            108, 108, 108, 108,
            108, 108, 140, 236,
            69, 137, 168, 223,
            9, 227, 61, 130,
            135
        })]
        public static void main(string[] arg)
        {
            // Sample run that fills the required fields with example values and prints the
            // generated address, or the stack trace of any exception thrown.
            java.lang.System.@out.println("test de generation d'url");
            CXRsrcUrlAddressX3 urlAddress = new CXRsrcUrlAddressX3();
            urlAddress.setServer("webserver.example");
            urlAddress.setPort(18880);
            urlAddress.setUser("USER");
            urlAddress.setPassword("");
            urlAddress.setLang("FRA");
            urlAddress.setTrtSrvHost("appserver.example");
            urlAddress.setTrtSrvPort(17000);
            urlAddress.setSolution("SOLSUPV6");
            urlAddress.setFolder("SUPERV");
            urlAddress.setSupVers("16v.xxx");
            urlAddress.setFonction("GESOAUS");
            string[] keys = new string[10];
            urlAddress.setKeys(keys);
            try
            {
                java.lang.System.@out.println(urlAddress.generateX3Url());
            }
            catch (Exception ex)
            {
                ex.printStackTrace();
            }
        }

        // Factory that hands out a fresh instance typed as the interface.
        [LineNumberTable(45)]
        public static IXRsrcUrlAddressX3 newCXRsrcUrlAddressX3()
        {
            return new CXRsrcUrlAddressX3();
        }

        /// <!==========> getter and setter <==========>
        [LineNumberTable(338)]
        public virtual bool isSilentClose()
        {
            return silentClose;
        }

        [LineNumberTable(new byte[]
        {
            159, 56, 162, 104
        })]
        public virtual void setEvent(string @event)
        {
            this.@event = @event;
        }

        [LineNumberTable(new byte[]
        {
            159, 44, 66, 104
        })]
        public virtual void setOperation(string operation)
        {
            // Checked only later, in getOperation.
            this.operation = operation;
        }

        [LineNumberTable(new byte[]
        {
            159, 38, 162, 104
        })]
        public virtual void setRetour(int retour)
        {
            // Checked only later, in getRetour.
            this.retour = retour;
        }

        [LineNumberTable(new byte[]
        {
            159, 34, 129, 67,
            104
        })]
        public virtual void setSilentClose(bool aBool)
        {
            // A true value here turns off the "&lornetro.noclose" flag in the generated address.
            silentClose = aBool;
        }

        [LineNumberTable(new byte[]
        {
            159, 20, 66, 104
        })]
        public virtual void setVariante(string variante)
        {
            this.variante = variante;
        }
    }
}
