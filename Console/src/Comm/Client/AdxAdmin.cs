/*
 * Administers a remote installation through two sub-clients, an AdxdWhat client and a Sadfsq file
 * client, which share this object's host, port and credentials. Connect opens both, reads the home
 * directory from the file client, and derives the temp, install and solution-list paths and the
 * platform separator from it. Every read and write method connects on demand first and then uses
 * those paths. The install file is fetched as XML, its component server names are rewritten to
 * this host, and it is cached for a minute in the process-wide MemoryCache under a host-and-port
 * key. Writes and ResetCaches drop that entry; the solution list goes through the same file client
 * but is never cached.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Caching;
using System.Text;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Comm.Client
{

    /// <summary> AdxAdmin. </summary>
    public class AdxAdmin : AdxServer, IAdxAdmin
    {
        /// <summary>
        /// Minutes an install document stays cached, counted from when it is added (absolute, not
        /// sliding), so changes made on the server by other means are picked up at most this long
        /// after caching.
        /// </summary>
        private static readonly int MinutesAferExpiration = 1;

        /// <summary>
        /// Joined to the home directory in Connect: a home directory H with separator S gives H S
        /// inst S adxinstalls.xml as AdxInstallFile.
        /// </summary>
        public const string ADXINSTALL_FILENAME = "adxinstalls.xml";
        public const string ADXINSTALL_DIR      = "inst";

        /// <summary>
        /// Lives in the same inst directory as the install file, so AdxListSolutionFile becomes H S
        /// inst S listsolutions.xml.
        /// </summary>
        public const string ADXLISTSOLUTION_FILENAME = "listsolutions.xml";
        public const string ADXLISTSOLUTION_DIR      = "inst";

        public const string ADXTMP_DIR = "tmp";

        /// <summary>
        /// Static, so every AdxAdmin in the process shares MemoryCache.Default; entries of
        /// different servers are told apart only by the host and port inside the key.
        /// </summary>
        private static MemoryCache _cache = MemoryCache.Default;

        /// <summary>
        /// Copied from the file client only when the home directory does not start with "/";
        /// otherwise it keeps its earlier value, false on a new instance.
        /// </summary>
        public bool Is64Bits { private set; get; }

        public bool IsWOW6432 { private set; get; }


        /// <summary>
        /// Created in Init; Connect, Disconnect and IsServerConnected always act on this client and
        /// AdxSadfsqCli together.
        /// </summary>
        public IAdxdWhat AdxdWhatCli { private set; get; }


        public ISadFsq AdxSadfsqCli { private set; get; }


        public string AdxListSolutionDir { private set; get; }


        /// <summary>
        /// Set by Connect from the file client; while it is null or empty IsServerConnected reports
        /// false, so the derived path properties below are unset until the first successful
        /// Connect.
        /// </summary>
        public string AdxDirectory { private set; get; }


        public string AdxDirTmp { private set; get; }


        public string AdxInstallDir { private set; get; }


        public string AdxListSolutionFile { private set; get; }


        public string AdxInstallFile { private set; get; }

        /// <summary> Initialises this object. </summary>
        /// <param name="config"> The configuration. </param>
        protected override void Init(Config config)
        {
            // Both sub-clients are built before base.Init runs, with the same host, port, user,
            // password and context as this object.
            AdxdWhatCli    = new AdxdWhat(GetHostName(), GetPort(), GetUser(), GetPwd(), ConfigContext);
            AdxSadfsqCli   = ClientBuilder.NewSadfsq(GetHostName(), GetPort(), GetUser(), GetPwd(), ConfigContext);
            base.Init(config);
        }


        /// <summary> Initializes a new instance of the <see cref="AdxAdmin"/> class. </summary>
        /// <param name="psrvHost"> The IServer server configuration </param>
        /// <param name="pConfig"> The configuration. </param>
        public AdxAdmin(IServer psrvHost, Config pConfig) : base(psrvHost.GetHostName(), psrvHost.GetPort(), psrvHost.GetUser(), psrvHost.GetPwd(), pConfig)
        {
            Init(pConfig);
        }


        /// <summary> Initializes a new instance of the <see cref="AdxAdmin"/> class. </summary>
        /// <param name="hostName"> Name of the host. </param>
        /// <param name="port"> The port. </param>
        /// <param name="user"> The user. </param>
        /// <param name="pstrPwd"> The password. </param>
        /// <param name="pConfig"> The configuration. </param>
        public AdxAdmin(string hostName, string port, string user, string pstrPwd, Config pConfig) : base(hostName, port, user, pstrPwd, pConfig)
        {
            Init(pConfig);
        }


        /// <summary>
        /// Connects if needed and returns the home directory; when connecting fails it returns the
        /// connect error string instead, so the value is either a path or an error message.
        /// </summary>
        public string AdxAdminHomeDir
        {
            get
            {
                if (!IsServerConnected())
                {
                    string result = Connect();
                    if (result != AdxServer.CST_RESPONSE_OK)
                    {
                        ConfigContext.MODULETRACE.Warning("AdxAdmin client connect failed :\n" + toString() + "\n" + result);
                        return result;
                    }
                }
                return AdxDirectory;
            }
        }

        #region ADXINSTALL


        /// <summary> Gets adx install. </summary>
        /// <param name="pAdxInstall"> [out] Information describing the adx install.</param>
        /// <returns> The adx install. </returns>
        public string GetAdxInstall(out CAdxInstall pAdxInstall)
        {
            // Starts as null so the caller sees null on every failure path, including a parse
            // failure.
            pAdxInstall = null;
            XmlDocument lxmlAdxinstall;

            string result = GetAdxInstall(out lxmlAdxinstall);

            if (result == AdxServer.CST_RESPONSE_OK)
            {
                try
                {
                    // Parsing into CAdxInstall happens only after the XML was obtained; a parse
                    // error is logged with the raw document at debug level and turned into NOK.
                    pAdxInstall = new CAdxInstall(lxmlAdxinstall, ConfigContext);
                }
                catch (Exception e)
                {
                    ConfigContext.MODULETRACE.Error("Cannot read adxinstall.xml from " + toString());
                    ConfigContext.MODULETRACE.Error(e);
                    ConfigContext.MODULETRACE.Debug(lxmlAdxinstall);
                    return AdxServer.CST_RESPONSE_NOK;
                }
            }
            return result;
        }


        /// <summary> Gets adx install. </summary>
        /// <param name="pxmlDoc"> [out] The XML document.</param>
        /// <returns> .</returns>
        public string GetAdxInstall(out XmlDocument pxmlDoc)
        {

            // A cache hit returns at once without connecting or reading the file, so the server is
            // not contacted for the whole cache lifetime.
            pxmlDoc = _cache.Get(GetAdxInstallCacheKey()) as XmlDocument;

            if (pxmlDoc != null)
            {
                ConfigContext.MODULETRACE.Debug("Get XmlDocument from cache " + GetAdxInstallCacheKey());
                return "OK";
            }


            if (!IsServerConnected())
            {
                string result = Connect();
                if (result != AdxServer.CST_RESPONSE_OK)
                {
                    ConfigContext.MODULETRACE.Warning("AdxAdmin client connect failed :\n" + toString() + "\n" + result);
                    return result;
                }
            }

            // GetFile fills the byte array with the file content; any result other than OK is
            // returned unchanged at the end and pxmlDoc stays null.
            string strResul = AdxSadfsqCli.GetFile(AdxInstallFile, out byte[] bAdxInstall);

            if (strResul == AdxServer.CST_RESPONSE_OK)
            {
                XmlDocument lxmlAdxinstall = new XmlDocument();
                MemoryStream adxinstallfileStream = new MemoryStream(bAdxInstall);
                try
                {
                    lxmlAdxinstall.Load(adxinstallfileStream);
                    pxmlDoc = lxmlAdxinstall;
                    // Only direct children of each /install/module element are examined.
                    XmlNodeList moduleChildren = pxmlDoc.SelectNodes("/install/module/*");

                    foreach (XmlNode node in moduleChildren)
                    {
                        // For example an element named component.database.servername gets its text
                        // replaced by this client's host name, so the cached document names the
                        // host this client talks to rather than the one stored in the file.
                        if(node.LocalName.StartsWith("component.") && node.LocalName.EndsWith(".servername"))
                        {
                            node.InnerText = GetHostName();
                        }
                    }


                    // The rewritten document is what gets cached; MemoryCache.Add leaves an
                    // existing entry in place if another call already cached the same key.
                    _cache.Add(new CacheItem(GetAdxInstallCacheKey(), pxmlDoc), new CacheItemPolicy() { AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(MinutesAferExpiration) });
                    ConfigContext.MODULETRACE.Debug("Add XmlDocument in cache " + GetAdxInstallCacheKey());
                }
                catch (Exception e)
                {
                    ConfigContext.MODULETRACE.Error("Cannot read AdxInstall.xml from " + toString());
                    ConfigContext.MODULETRACE.Error(e);
                    ConfigContext.MODULETRACE.Debug((new StreamReader(adxinstallfileStream)).ReadToEnd());
                    return AdxServer.CST_RESPONSE_NOK;
                }
            }
            return strResul;
        }

        private string GetAdxInstallCacheKey()
        {
            // Built from the file client's host and port, e.g. host srv and port 1818 give
            // srv1818AdxInstallFile; ResetCachesStatic relies on the fixed suffix.
            return AdxSadfsqCli.GetHostName() + AdxSadfsqCli.GetPort() + "AdxInstallFile";
        }


        /// <summary>
        /// Serializes the document as indented UTF-8 with an XML declaration and hands the text to
        /// the string overload, which clears the cache and writes the file.
        /// </summary>
        private string SetAdxInstall(XmlDocument pxmlAdxinstall)
        {

            MemoryStream memStream = new MemoryStream(0);
            XmlTextWriter xTextWriter = new XmlTextWriter(memStream, Encoding.UTF8)
            {
                Formatting = Formatting.Indented
            };

            xTextWriter.WriteStartDocument();
            // WriteContentTo writes only the document's children, after the declaration produced
            // by WriteStartDocument.
            pxmlAdxinstall.WriteContentTo(xTextWriter);
            // The writer buffers its output, so without Flush the memory stream could still be
            // missing the end of the XML.
            xTextWriter.Flush();
            string aXml;

            using (StreamReader steamReader = new StreamReader(memStream))
            {
                // The writer leaves the stream position at the end; rewinding is required or
                // ReadToEnd returns nothing.
                memStream.Seek(0, SeekOrigin.Begin);
                aXml = steamReader.ReadToEnd();
            }

            return SetAdxInstall(aXml, AdxServer.ENCODING_UTF_8);

        }

        public static void ResetCachesStatic()
        {
            // Only the install entries of this class are removed from MemoryCache.Default; other
            // users of the default cache in the process keep their entries.
            foreach (var item in _cache)
            {
                // The suffix matches keys for every host and port, so one call clears the cached
                // install documents of all AdxAdmin instances.
                if (item.Key.EndsWith("AdxInstallFile"))
                {
                    _cache.Remove(item.Key);
                }
            }
        }

        public override void ResetCaches()
        {
            ResetCachesStatic();
        }


        private string SetAdxInstall(string pXmlAdxinstall, string pEncoding)
        {
            // The entry is removed before writing, so the next GetAdxInstall reads the file again
            // even when the write below fails.
            _cache.Remove(GetAdxInstallCacheKey());
            ConfigContext.MODULETRACE.Debug("Remove XmlDocument from cache " + GetAdxInstallCacheKey());

            if (!IsServerConnected())
            {
                string result = Connect();
                if (result != AdxServer.CST_RESPONSE_OK)
                {
                    ConfigContext.MODULETRACE.Warning("AdxAdmin client connect failed :\n" + toString() + "\n" + result);
                    return result;
                }
            }

            // PutFile writes the text with the given encoding name to the install file path
            // computed by Connect.
            string strResul = AdxSadfsqCli.PutFile(AdxInstallFile, pXmlAdxinstall, pEncoding);

            if (strResul != AdxServer.CST_RESPONSE_OK)
            {
                ConfigContext.MODULETRACE.Error("Could not Write AdxInstall.xml on " + toString());
                ConfigContext.MODULETRACE.Debug(strResul);
                return strResul;
            }


            return AdxServer.CST_RESPONSE_OK;
        }

        public string SetAdxInstall(CAdxInstall pAdxinstall)
        {
            // The document comes from the component list's ToXml, so parts of the original file
            // not held in Components are not written back.
            return SetAdxInstall(pAdxinstall.Components.ToXml());
        }
        #endregion ADXINSTALL

        #region LISTSOLUTION


        /// <summary>
        /// Yields a document in three cases: the file exists and parses, or the existence check
        /// gives a non-error answer other than OK, which is treated as a missing file and yields an
        /// empty solutions root.
        /// </summary>
        private string GetListSolution(out XmlDocument pxmlDoc)
        {
            pxmlDoc = null;

            if (!IsServerConnected())
            {
                string result = Connect();
                if (result != AdxServer.CST_RESPONSE_OK)
                {
                    ConfigContext.MODULETRACE.Warning("AdxAdmin client connect failed :\n" + toString() + "\n" + result);
                    return result;
                }
            }

            string lstrIsFileExistResult = AdxSadfsqCli.IsFileExist(AdxListSolutionFile);

            // An answer starting with the error prefix is neither OK nor a missing-file answer; it
            // is returned unchanged with pxmlDoc left null.
            if (!lstrIsFileExistResult.StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX))
            {
                if (lstrIsFileExistResult == AdxServer.CST_RESPONSE_OK)
                {
                    lstrIsFileExistResult = AdxSadfsqCli.GetFile(AdxListSolutionFile, out byte[] bListSolution);

                    if (lstrIsFileExistResult == AdxServer.CST_RESPONSE_OK)
                    {
                        XmlDocument lxmlListSolution = new XmlDocument();
                        MemoryStream adxlistsolutionfileStream = new MemoryStream(bListSolution);
                        try
                        {
                            lxmlListSolution.Load(adxlistsolutionfileStream);
                            pxmlDoc = lxmlListSolution;
                        }
                        catch (Exception e)
                        {
                            ConfigContext.MODULETRACE.Error("Cannot read ListSolution.xml from " + toString());
                            ConfigContext.MODULETRACE.Error(e);
                            ConfigContext.MODULETRACE.Debug((new StreamReader(adxlistsolutionfileStream)).ReadToEnd());
                            return AdxServer.CST_RESPONSE_NOK;
                        }
                        return AdxServer.CST_RESPONSE_OK;
                    }
                }
                else
                {
                    // A missing list is not an error: callers get an empty <solutions/> document
                    // and OK.
                    XmlDocument xmlactivesolution = new XmlDocument();
                    xmlactivesolution.LoadXml("<solutions/>");
                    pxmlDoc = xmlactivesolution;
                    return AdxServer.CST_RESPONSE_OK;
                }
            }
            // Reached for an error answer from IsFileExist or a failed GetFile, whose result
            // string is returned as is.
            return lstrIsFileExistResult;
        }


        public string GetListSolutions(out CAdxSolutionList padxSolList)
        {
            padxSolList = null;

            string result = GetListSolution(out XmlDocument lxmlListSolution);


            if (result == AdxServer.CST_RESPONSE_OK)
            {
                try
                {
                    // Runs only on OK, including the empty-list case, so callers get an empty
                    // solution list rather than null when no file exists.
                    padxSolList = new CAdxSolutionList(lxmlListSolution, ConfigContext);
                }
                catch (Exception e)
                {
                    ConfigContext.MODULETRACE.Error("Cannot read ListSolution.xml from " + toString());
                    ConfigContext.MODULETRACE.Error(e);
                    ConfigContext.MODULETRACE.Debug(lxmlListSolution);
                    // Unlike the install path, the exception message is appended after the
                    // platform line break so the caller can show why parsing failed.
                    return AdxServer.CST_RESPONSE_NOK + Config.LocalPlatformBr + e.Message;
                }
            }
            return result;
        }



        /// <summary>
        /// Same serialization steps as the install writer: indented UTF-8 with declaration, flush,
        /// rewind, read back as a string.
        /// </summary>
        private string SetListSolutionsAndSave(XmlDocument pxmlListSolution)
        {

            MemoryStream memStream = new MemoryStream(0);
            XmlTextWriter xTextWriter = new XmlTextWriter(memStream, Encoding.UTF8)
            {
                Formatting = Formatting.Indented
            };

            xTextWriter.WriteStartDocument();
            pxmlListSolution.WriteContentTo(xTextWriter);
            xTextWriter.Flush();
            string aXml;

            using (StreamReader steamReader = new StreamReader(memStream))
            {
                memStream.Seek(0, SeekOrigin.Begin);
                aXml = steamReader.ReadToEnd();
            }

            return SetListSolutions(aXml, AdxServer.ENCODING_UTF_8);

        }


        private string SetListSolutions(string xmlListSolutions, string pstrEncoding)
        {
            if (!IsServerConnected())
            {
                string result = Connect();
                if (result != AdxServer.CST_RESPONSE_OK)
                {
                    ConfigContext.MODULETRACE.Warning("AdxAdmin client connect failed :\n" + toString() + "\n" + result);
                    return result;
                }
            }


            // No cache is involved, so a successful write is seen by the next GetListSolutions
            // call at once.
            string strResul = AdxSadfsqCli.PutFile(AdxListSolutionFile, xmlListSolutions, pstrEncoding);

            if (strResul != AdxServer.CST_RESPONSE_OK)
            {
                ConfigContext.MODULETRACE.Error("Could not Write ListSolution.xml on " + toString());
                ConfigContext.MODULETRACE.Debug(strResul);
                return strResul;
            }
            return AdxServer.CST_RESPONSE_OK;

        }

        public string SetSaveListSolutions (CAdxSolutionList pAdxListSolution)
        {
            // The list's ToXml produces the document that replaces the whole file on the server.
            return SetListSolutionsAndSave(pAdxListSolution.ToXml());
        }

        #endregion LISTSOLUTION

        /// <summary> Opens. </summary>
        /// <returns> .</returns>
        public override string Connect()
        {
            // IsServerConnected also requires AdxDirectory, so a new instance always goes through
            // both sub-client connects here.
            if (!IsServerConnected())
            {

                string resultadxdwhat = AdxdWhatCli.Connect();
                // Both connects are attempted even if the first fails.
                string resultadxsadfsq = AdxSadfsqCli.Connect();
                if (resultadxsadfsq == AdxServer.CST_RESPONSE_OK && resultadxdwhat == AdxServer.CST_RESPONSE_OK)
                {
                    if (Config.GDEBUG)
                    {
                        var st = new StackTrace();
                        Config.GLOBALTRACE.Debug("adxadmin open - " + toString());
                        for (var i = 0; i < st.FrameCount; i++)
                        {
                            Config.GLOBALTRACE.Debug(st.GetFrame(i).GetMethod().Name);
                        }
                    }
                }
                else
                {
                    // When both fail, the file client's error is reported.
                    if (resultadxsadfsq != AdxServer.CST_RESPONSE_OK)
                    {
                        return resultadxsadfsq;
                    }
                    return resultadxdwhat;
                }
            }

            // Runs on every call, also when already connected, so the paths and platform are
            // refreshed from the file client each time.
            AdxDirectory = AdxSadfsqCli.AdxAdminHomeDir;


            // A home directory starting with "/" is taken as Unix style; anything else, such as a
            // drive path, uses the Windows separator.
            string l4PartsPathSep = (AdxDirectory.StartsWith("/") ? ConfigCST.CST_UNIX_SEP : ConfigCST.CST_WIN32_SEP);

            AdxDirTmp = AdxDirectory + l4PartsPathSep + ADXTMP_DIR;

            AdxInstallDir = AdxDirectory + l4PartsPathSep + ADXINSTALL_DIR;
            AdxListSolutionDir = AdxDirectory + l4PartsPathSep + ADXLISTSOLUTION_DIR;

            AdxInstallFile = AdxInstallDir + l4PartsPathSep + ADXINSTALL_FILENAME;
            AdxListSolutionFile = AdxListSolutionDir + l4PartsPathSep + ADXLISTSOLUTION_FILENAME;




            if (AdxDirectory.StartsWith("/"))
            {
                Platform = ConfigCST.CST_UNIX;
                PfSeparator = ConfigCST.CST_UNIX_SEP;
            }
            else
            {
                Platform = ConfigCST.CST_WIN32;
                IsWOW6432 = AdxSadfsqCli.IsWOW6432;
                Is64Bits = AdxSadfsqCli.Is64Bits;
                PfSeparator = ConfigCST.CST_WIN32_SEP;
            }

            return AdxServer.CST_RESPONSE_OK;
        }


        /// <summary> Disconnect all memebers client from server.</summary>
        /// <returns> .</returns>
        public override string Disconnect()
        {
            // Sub-clients are closed only when the whole object counts as connected; otherwise
            // nothing is closed and OK is returned.
            if (IsServerConnected())
            {
                AdxdWhatCli.Close();
                AdxSadfsqCli.Close();
                return base.Disconnect();
            }
            else
            {
                return AdxServer.CST_RESPONSE_OK;
            }
        }


        /// <summary> Gets the string representation of this object. </summary>
        /// <returns> A string that represents this object.</returns>
        public override string toString()
        {
            // The password is always masked; the hash code tells apart instances with the same
            // settings in traces.
            return string.Format("AdxAdmin[@hostname='{0}'][@port='{1}'][@user='{2}'][@pwd='***'][Kerberos={3}][@ctx='{4}'] - {5}",
                          GetHostName(),
                          GetPort(),
                          GetUser(),
                          GetKerberosMode(),
                          ConfigContext.CONFIGNAME,
                          GetHashCode());
        }


        /// <summary> Server is connected. </summary>
        /// <returns> .</returns>
        public override bool IsServerConnected()
        {
            bool lBoolAdxdWhat = AdxdWhatCli.IsServerConnected();
            bool lBoolAdxSadFsq = AdxSadfsqCli.IsServerConnected();
            // Connected means both sub-clients are connected and the home directory has been read.
            return (lBoolAdxdWhat && lBoolAdxSadFsq && !string.IsNullOrEmpty(AdxDirectory));
        }

        /// <summary> Reloads this object. </summary>
        ///
        /// <returns> true if it succeeds, false if it fails. </returns>
        public override bool Reload()
        {
            ConfigContext.MODULETRACE.Debug("Reload launched " + toString());
            // Clears the cached install documents of all instances before running the base
            // initialization with the current context.
            ResetCaches();
            base.Init(ConfigContext);

            return true;
        }

    }
}
