/*
 * Reads and writes the print-server configuration files kept under a server's config path, using
 * an ISadFsq client for every remote file operation, and builds local script and XML files for
 * publishing solutions. Readers take a server-description XmlDocument and derive the remote path
 * from its configpath node. They look in a shared MemoryCache keyed by server name plus path. On a
 * miss they fetch the file, convert it to JSON or a DOM, and cache the result for five minutes.
 * Writers serialize the object model with XmlSerializer, upload it, and remove the matching cache
 * key so the next read fetches the new file; ResetCache drops every cached entry at once.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm.Client;
using System.Runtime.Caching;
using BeldeLix.Console.Resources.Configuration;
using System.Reflection;

namespace BeldeLix.Console.Comm
{
    public static class ConfigReadWriteHelper
    {
        /// <summary>
        /// Every cache entry added here expires this many minutes after it was stored, whether or
        /// not it is read in between (absolute, not sliding, expiration).
        /// </summary>
        private static readonly int MinutesAferExpiration = 5;
        /// <summary>
        /// Shared by every method in the class. It starts as the process-wide default cache, and
        /// ResetCache swaps it for a private named instance. Entries of different types share it
        /// and are told apart only by their key, so each reader casts with as and treats a wrong
        /// type like a miss.
        /// </summary>
        private static MemoryCache _cache = MemoryCache.Default;

        /// <summary>
        /// Returns the version that adxsrvimp /v reports when run from the report install path on
        /// the server named by the component's servername value. The passed client only supplies
        /// the config context; the command runs through a new client built for that server. Returns
        /// false with a null version when the command fails or writes anything other than
        /// whitespace to stderr. Such failures are not cached, so the next call runs the command
        /// again.
        /// </summary>
        public static bool GetReportVersion(IAdxComponent pReportComponent, out string versionResult, ISadFsq sadFsqClient)
        {
            string serverName = pReportComponent.GetStringValue("component.report.servername");
            // Resolves the named server through the caller's config context; this is the host the
            // command runs on.
            IServer primaryServer = ServerProvider.GetServer(serverName, (sadFsqClient as IServer).ConfigContext);

            // The version is cached per server name and install path (a host can hold several
            // print servers). An empty or missing value counts as a miss, and the command is run again.
            string cacheKey = GetCacheKey("printServerVersion" + pReportComponent.GetStringValue("component.report.path"), serverName);
            versionResult = _cache.Get(cacheKey, null) as string;
            if (!string.IsNullOrEmpty(versionResult))
            {
                return true;
            }

            // The client is disposed when the block ends, after any successful result has been
            // cached.
            using (var client = ClientBuilder.NewSadfsq(primaryServer, (sadFsqClient as IServer).ConfigContext))
            {
                // Joins the install path and the executable with the target server's own
                // separator, so the same code builds a Windows or a Unix path.
                string cmd = pReportComponent.GetStringValue("component.report.path") + (client as IServer).PfSeparator + "adxsrvimp /v";
                string result = client.RunCmd(cmd, out string stdOut, out string stdErr);
                // Stderr that holds only whitespace trims to empty and does not count as an error.
                if (result != AdxServer.CST_RESPONSE_OK || stdErr.Trim() != "")
                {
                    versionResult = null;
                    return false;
                }
                // Split with no arguments splits on any whitespace, and only the first token is
                // kept: stdout "a b" gives "a". Output that starts with whitespace gives an empty
                // first token.
                var aStdOut = stdOut.Split();
                versionResult = aStdOut[0];
                // MemoryCache.Add keeps an existing entry under the same key rather than
                // overwriting it.
                _cache.Add(cacheKey, versionResult, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(MinutesAferExpiration) });
            }

            return true;
        }


        /// <summary>
        /// Parses xrepository content given as an XML string. JSonHelper converts it to JSON with
        /// no element list, and Json.NET maps that onto the object model. Conversion or parse
        /// errors reach the caller unchanged.
        /// </summary>
        public static XRepositoryXml.RootObject ReadXRepository(string xmlContent)
        {
            return JsonConvert.DeserializeObject<XRepositoryXml.RootObject>(JSonHelper.XmlToJSON(xmlContent, null));
        }

        /// <summary>
        /// Loads xrepository.xml from tools\ADXADMIN under the server's configpath. With useCache a
        /// cached copy is returned; otherwise the file is always fetched. A file that cannot be
        /// fetched is logged and turned into an exception, whereas ReadXRepositoryDatatypes returns
        /// null in that case.
        /// </summary>
        public static XRepositoryXml.RootObject ReadXRepository(XmlDocument xmlServer, ISadFsq sadFsqClient, bool useCache)
        {
            string filename = "xrepository.xml";
            // The path is built with backslashes whatever the server platform; ReadFoldersXml and
            // ReadSolutionXml use the client's separator instead. A document without a configpath
            // child throws NullReferenceException here.
            string destFilePath = xmlServer.DocumentElement.SelectSingleNode("./configpath").InnerText + "\\tools\\ADXADMIN\\" + filename;
            // The lookup runs even when useCache is false, but its result is used only when
            // useCache is true.
            XRepositoryXml.RootObject xmlRepository = _cache.Get(GetCacheKey(destFilePath, GetServerName(xmlServer)), null) as XRepositoryXml.RootObject;
            if (useCache && xmlRepository != null)
            {
                return xmlRepository;
            }

            var result = sadFsqClient.GetFile(destFilePath, out var fileContent);
            if (result == "OK")
            {
                xmlRepository = ReadXRepository(Encoding.UTF8.GetString(fileContent));
                // A null result from the conversion is returned without being cached.
                if (xmlRepository != null)
                {
                    // MemoryCache.Add does not replace an existing entry under the same key; the
                    // freshly parsed object is returned either way.
                    _cache.Add(GetCacheKey(destFilePath, GetServerName(xmlServer)), xmlRepository, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(MinutesAferExpiration) });
                }
            }
            else
            {
                sadFsqClient.ConfigContext.MODULETRACE.Error("ReadXRepository() - " + destFilePath + " doesn't exist. Result: " + result + ".");
                // Throws after logging, so a missing file never reaches the caller as a null
                // result.
                throw new Exception("Cannot read file " + destFilePath + ", server " + GetServerName(xmlServer) + ". Please check your configuration.");
            }

            return xmlRepository;
        }

        /// <summary>
        /// Loads xrepositorydatatypes.xml from the same folder as xrepository.xml, with the same
        /// cache rules. A file the client reports as missing is only logged and yields null. An
        /// exception from the fetch or the parse is logged and rethrown as a general Exception
        /// naming the path and the server.
        /// </summary>
        public static XRepositoryDatatypesXml.RootObject ReadXRepositoryDatatypes(XmlDocument xmlServer, ISadFsq sadFsqClient, bool useCache)
        {
            string filename = "xrepositorydatatypes.xml";
            string destFilePath = xmlServer.DocumentElement.SelectSingleNode("./configpath").InnerText + "\\tools\\ADXADMIN\\" + filename;
            // Read directly from the node, so a document without servername throws here, whereas
            // GetServerName would give null.
            string servername = xmlServer.DocumentElement.SelectSingleNode("./servername").InnerText;
            XRepositoryDatatypesXml.RootObject xmlRepository = _cache.Get(GetCacheKey(destFilePath, servername), null) as XRepositoryDatatypesXml.RootObject;
            if (useCache && xmlRepository != null)
            {
                return xmlRepository;
            }

            try
            {
                var result = sadFsqClient.GetFile(destFilePath, out var fileContent);
                if (result == "OK")
                {
                    xmlRepository = ReadXRepositoryDatatypes(Encoding.UTF8.GetString(fileContent));
                    if (xmlRepository != null)
                    {
                        _cache.Add(GetCacheKey(destFilePath, servername), xmlRepository, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(MinutesAferExpiration) });
                    }
                }
                else
                {
                    sadFsqClient.ConfigContext.MODULETRACE.Error(destFilePath + " doesn't exist. Result: " + result + ".");
                }
            }
            catch (Exception e)
            {
                sadFsqClient.ConfigContext.MODULETRACE.Error("ReadXRepositoryDatatypes() - Cannot read " + destFilePath + " : " + e.Message);
                // The inner exception's message goes only to the trace; the thrown exception
                // carries the path and server name.
                throw new Exception("Cannot read file " + destFilePath + ", server " + GetServerName(xmlServer) + ". Please check your configuration.");
            }
            return xmlRepository;
        }

        /// <summary>
        /// Same XML-to-JSON-to-object conversion as ReadXRepository(string), targeting the
        /// datatypes model.
        /// </summary>
        private static XRepositoryDatatypesXml.RootObject ReadXRepositoryDatatypes(string xmlContent)
        {
            return JsonConvert.DeserializeObject<XRepositoryDatatypesXml.RootObject>(JSonHelper.XmlToJSON(xmlContent, null));
        }

        /// <summary>
        /// Moves adxeditionserver_config.ini to the same name with .bak appended when it exists,
        /// and drops its cached key/value entry so ReadEditionServerConfigInit fetches again.
        /// Returns true when the file is absent or the move succeeds, and false when the move
        /// command fails. SaveServerConfig calls it after uploading the XML config.
        /// </summary>
        private static bool RenameAdxEditionServerIfExist(XmlDocument xmlServer, ISadFsq sadFsqClient)
        {
            string filename = "adxeditionserver_config.ini";
            // Uses the TOOLS spelling, matching ReadEditionServerConfigInit, so the cache key
            // removed below is the one that reader stores.
            string destFilePath = xmlServer.DocumentElement.SelectSingleNode("./configpath").InnerText + "\\TOOLS\\ADXADMIN\\" + filename;
            string servername = xmlServer.DocumentElement.SelectSingleNode("./servername").InnerText;

            if (sadFsqClient.IsFileExist(destFilePath) == "OK")
            {
                // Double quotes are stripped before the path is wrapped in quotes, so a quote
                // inside the path cannot end the quoted argument of the move command early.
                string quotedPath = destFilePath.Replace("\"", "");
                // Runs as a DOS command on the remote host. The backup keeps the full file name,
                // so adxeditionserver_config.ini becomes adxeditionserver_config.ini.bak.
                var result = sadFsqClient.RunDosCmd("move \"" + quotedPath + "\" \"" + quotedPath + ".bak\"", out string stdOut, out string stdErr);
                if (result == "OK")
                {
                    _cache.Remove(GetCacheKey(destFilePath, servername));
                    sadFsqClient.ConfigContext.MODULETRACE.Info("File " + destFilePath + " renamed " + destFilePath + ".bak");
                }
                else
                {
                    sadFsqClient.ConfigContext.MODULETRACE.Error("Error while file " + destFilePath + " renamed : " + result + " " + stdErr);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads adxeditionserver_config.ini as key=value lines into a dictionary, cached like the
        /// XML files. Only lines that split into exactly two parts on '=' are kept: "a=b" gives key
        /// a and value b, while "a=b=c", blank lines and lines without '=' are skipped. Keys and
        /// values are not trimmed, and a repeated key makes Dictionary.Add throw. When the fetch
        /// fails, an empty dictionary is returned and not cached.
        /// </summary>
        private static Dictionary<string, string> ReadEditionServerConfigInit(XmlDocument xmlServer, ISadFsq sadFsqClient, bool useCache)
        {
            Dictionary<string, string> keyValue = new Dictionary<string, string>();
            string filename = "adxeditionserver_config.ini";
            string destFilePath = xmlServer.DocumentElement.SelectSingleNode("./configpath").InnerText + "\\TOOLS\\ADXADMIN\\" + filename;
            string servername = xmlServer.DocumentElement.SelectSingleNode("./servername").InnerText;

            if (useCache)
            {
                // The pattern match treats an entry of another type stored under this key as a
                // miss.
                if (_cache.Get(GetCacheKey(destFilePath, servername), null) is Dictionary<string, string> iniData)
                {
                    return iniData;
                }
            }

            var result = sadFsqClient.GetFile(destFilePath, out var fileContent);
            if (result == "OK")
            {
                // Bytes are decoded as UTF-8 and read line by line; ReadLine accepts \r\n, \n and
                // \r line endings alike.
                StringReader reader = new StringReader(Encoding.UTF8.GetString(fileContent));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] arrayLine = line.Split('=');
                    if (arrayLine.Length == 2)
                    {
                        keyValue.Add(arrayLine[0], arrayLine[1]);
                    }
                }

                _cache.Add(GetCacheKey(destFilePath, servername), keyValue, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(MinutesAferExpiration) });
            }
            else
            {
                sadFsqClient.ConfigContext.MODULETRACE.Error("ReadEditionServerConfigInit() - " + destFilePath + " doesn't exist. Result: " + result + ".");
            }

            return keyValue;
        }

        /// <summary>
        /// Deletes adxeditionserversolutions.xml from the server's Config folder if it exists.
        /// Returns true when the file was absent or was deleted, and false when the delete fails. A
        /// successful delete clears the whole cache, not just the solutions entry.
        /// </summary>
        public static bool RemoveServerSolutions(XmlDocument xmlServer, ISadFsq sadFsqClient)
        {
            string destFilePath = GetServerSolutionsConfigFilename(xmlServer);
            var result = sadFsqClient.IsFileExist(destFilePath);
            if (result == "OK")
            {
                result = sadFsqClient.DelFile(destFilePath);
                if (result != "OK")
                {
                    sadFsqClient.ConfigContext.MODULETRACE.Error("Error while deleting " + destFilePath + " : " + result);
                    return false;
                }
                else
                {
                    ResetCache();
                    sadFsqClient.ConfigContext.MODULETRACE.Debug(destFilePath + " deleted");
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the solutions configuration, from the cache when useCache is set and an entry
        /// exists, otherwise fetched and parsed. A file that cannot be fetched is logged and yields
        /// null. Content that fails to parse throws an exception that says the file must be UTF-8
        /// and appends the parser's message.
        /// </summary>
        public static AdxEditionServerSolutionsXml.RootObject ReadServerSolutions(XmlDocument xmlServer, ISadFsq sadFsqClient, bool useCache)
        {
            AdxEditionServerSolutionsXml.RootObject xmlSolutions = null;
            string destFilePath = GetServerSolutionsConfigFilename(xmlServer);

            if (useCache)
            {
                xmlSolutions = _cache.Get(GetCacheKey(destFilePath, GetServerName(xmlServer)), null) as AdxEditionServerSolutionsXml.RootObject;
                if (xmlSolutions != null)
                {
                    return xmlSolutions;
                }
            }

            var result = sadFsqClient.GetFile(destFilePath, out var fileContent);
            if (result == "OK")
            {
                try
                {
                    xmlSolutions = ReadAdxEditionServerSolutions(Encoding.UTF8.GetString(fileContent));
                    if (xmlSolutions != null)
                    {
                        _cache.Add(GetCacheKey(destFilePath, GetServerName(xmlServer)), xmlSolutions, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(MinutesAferExpiration) });
                    }
                }
                catch (Exception inner)
                {
                    throw new Exception("Cannot load XML file " + destFilePath + ".\r\n Please check the content and the encoding. XML files must be encoded in UTF-8.\r\n" + inner.Message);
                }
            }
            else
            {
                sadFsqClient.ConfigContext.MODULETRACE.Error("ReadServerSolutions() - " + destFilePath + " doesn't exist. Result: " + result + ".");
            }

            return xmlSolutions;
        }

        /// <summary>
        /// Converts the solutions XML to JSON, passing the element names profile, sol and app to
        /// the converter along with the content, then deserializes into the solutions model.
        /// </summary>
        private static AdxEditionServerSolutionsXml.RootObject ReadAdxEditionServerSolutions(string xmlContent)
        {
            return JsonConvert.DeserializeObject<AdxEditionServerSolutionsXml.RootObject>(JSonHelper.XmlToJSON(xmlContent, new List<string> { "profile", "sol", "app" }));
        }

        /// <summary>
        /// Returns the edition-server XML config. Unlike ReadServerSolutions, both a failed fetch
        /// and a parse error end in a logged exception. The message joins the path, the result code
        /// and any exception text.
        /// </summary>
        public static AdxEditionServerConfigXml.RootObject ReadServerConfig(XmlDocument xmlServer, ISadFsq sadFsqClient, bool useCache)
        {
            AdxEditionServerConfigXml.RootObject xmlConfig = null;
            string destFilePath = GetAdxEditionServerConfigFilename(xmlServer);

            if (useCache)
            {
                xmlConfig = _cache.Get(GetCacheKey(destFilePath, GetServerName(xmlServer)), null) as AdxEditionServerConfigXml.RootObject;
                if (xmlConfig != null)
                {
                    return xmlConfig;
                }
            }

            string exceptionMessage = string.Empty;
            var result = sadFsqClient.GetFile(destFilePath, out var fileContent);
            if (result == "OK")
            {
                string configFileContent = Encoding.UTF8.GetString(fileContent);
                try
                {
                    xmlConfig = ReadAdxEditionServerConfig(configFileContent);
                }
                catch (Exception e)
                {
                    // Marks the parse failure so it falls through to the shared error check below
                    // rather than returning null.
                    result = "ERROR";
                    exceptionMessage = e.Message;
                }
                // A null result without an exception is not cached and is returned as null, since
                // result is still OK.
                if (xmlConfig != null)
                {
                    _cache.Add(GetCacheKey(destFilePath, GetServerName(xmlServer)), xmlConfig, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(MinutesAferExpiration) });
                }
            }

            if (result != "OK")
            {
                string errorMessage = "Error while reading config file " + destFilePath + " : " + result + "  " + exceptionMessage;
                sadFsqClient.ConfigContext.MODULETRACE.Error(errorMessage);
                throw new Exception(errorMessage);
            }

            return xmlConfig;
        }

        /// <summary>
        /// Builds &lt;configpath&gt;\Config\adxeditionserverconfig.xml. Reader and writer both call
        /// it, so they use the same path and cache key.
        /// </summary>
        public static string GetAdxEditionServerConfigFilename(XmlDocument xmlServer)
        {
            string filename = "adxeditionserverconfig.xml";
            return xmlServer.DocumentElement.SelectSingleNode("./configpath").InnerText + "\\Config\\" + filename;
        }

        private static AdxEditionServerConfigXml.RootObject ReadAdxEditionServerConfig(string xmlContent)
        {
            return JsonConvert.DeserializeObject<AdxEditionServerConfigXml.RootObject>(JSonHelper.XmlToJSON(xmlContent, new List<string> { "config" }));
        }

        /// <summary>
        /// Loads FOLDERS.xml from an application path on the server as a DOM, joining the path with
        /// the client's platform separator. Returns null without caching when the fetch does not
        /// give the OK response; a parse error from LoadXml propagates. The cache is keyed by the
        /// serverName argument, so callers must pass the same name to get hits.
        /// </summary>
        public static XmlDocument ReadFoldersXml(string applicationPath, string serverName, ISadFsq sadFsqClient, bool useCache)
        {
            string fullRemotePath = applicationPath + (sadFsqClient as IServer).PfSeparator + "FOLDERS.xml";

            XmlDocument node = null;
            if (useCache)
            {
                node = _cache.Get(GetCacheKey(fullRemotePath, serverName), null) as XmlDocument;
            }

            if (node == null)
            {
                if (sadFsqClient.GetFile(fullRemotePath, out var fileContent) != AdxServer.CST_RESPONSE_OK)
                {
                    return null;
                }

                // StreamReader honours a byte-order mark and otherwise decodes as UTF-8, so files
                // load with or without a BOM.
                using (StreamReader reader = new StreamReader(new MemoryStream(fileContent)))
                {
                    node = new XmlDocument();
                    string sXmlContent = reader.ReadToEnd();
                    node.LoadXml(sXmlContent);
                }

                // The cached XmlDocument is the same instance returned to the caller, so changes
                // the caller makes to it are seen by later cached reads until the entry expires.
                _cache.Add(GetCacheKey(fullRemotePath, serverName), node, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(MinutesAferExpiration) });
            }

            return node;
        }

        /// <summary>
        /// Same flow as ReadFoldersXml for solution.xml under a config path: platform separator,
        /// null on fetch failure, parse errors propagate, and a five-minute cache keyed by
        /// serverName and path.
        /// </summary>
        public static XmlDocument ReadSolutionXml(string configPath, string serverName, ISadFsq sadFsqClient, bool useCache)
        {
            string fullRemotePath = configPath + (sadFsqClient as IServer).PfSeparator + "solution.xml";

            XmlDocument node = null;
            if (useCache)
            {
                node = _cache.Get(GetCacheKey(fullRemotePath, serverName), null) as XmlDocument;
            }

            if (node == null)
            {
                if (sadFsqClient.GetFile(fullRemotePath, out var fileContent) != AdxServer.CST_RESPONSE_OK)
                {
                    return null;
                }

                using (StreamReader reader = new StreamReader(new MemoryStream(fileContent)))
                {
                    node = new XmlDocument();
                    string sXmlContent = reader.ReadToEnd();
                    node.LoadXml(sXmlContent);
                }

                _cache.Add(GetCacheKey(fullRemotePath, serverName), node, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(MinutesAferExpiration) });
            }

            return node;
        }

        /// <summary>
        /// Writes the DOM back as indented UTF-8 text with an XML declaration and uploads it to
        /// solutionFilename. On success it removes the cache entry for that path and serverName.
        /// That entry matches ReadSolutionXml's entry only when solutionFilename is the same full
        /// path that reader built.
        /// </summary>
        public static bool SaveSolutionXml(XmlDocument xmlSol, string solutionFilename, string serverName, ISadFsq sadFsqClient)
        {
            MemoryStream memoryStream = new MemoryStream();
            XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
            xmlWriter.Formatting = System.Xml.Formatting.Indented;
            xmlWriter.WriteStartDocument();
            xmlSol.WriteContentTo(xmlWriter);
            // Flush pushes buffered output into the stream before the stream is rewound and read
            // back.
            xmlWriter.Flush();

            StreamReader streamReader = null;
            string solutionContent = null;

            // Rewinds so ReadToEnd starts at the first byte; StreamReader skips a UTF-8 byte-order
            // mark if one was written.
            memoryStream.Seek(0, SeekOrigin.Begin);

            using (streamReader = new StreamReader(memoryStream))
            {
                solutionContent = streamReader.ReadToEnd();
            }

            xmlWriter.Close();

            if (solutionContent == null)
            {
                sadFsqClient.ConfigContext.MODULETRACE.Error("Error when loading the " + solutionFilename + " file, server " + sadFsqClient.GetHostName());
                return false;
            }

            // The uploaded text is the string read back from the memory stream, declaration
            // included.
            string result = sadFsqClient.PutFile(solutionFilename, solutionContent);
            if (result != AdxServer.CST_RESPONSE_OK)
            {
                sadFsqClient.ConfigContext.MODULETRACE.Error("Error when updating the " + solutionFilename + " file, server " + sadFsqClient.GetHostName() + " " + Config.LocalPlatformBr + result);
                return false;
            }

            _cache.Remove(GetCacheKey(solutionFilename, serverName));

            return true;
        }

        /// <summary>
        /// Drops every cached entry by swapping in a new named MemoryCache. The old instance is
        /// disposed unless it is MemoryCache.Default, which the whole process shares. The first
        /// call therefore leaves Default alive, and each later call disposes the private instance
        /// it replaces.
        /// </summary>
        public static void ResetCache()
        {
            var previousCache = _cache;
            _cache = new MemoryCache("ConfigReadWriteHelper");
            if (previousCache != MemoryCache.Default)
            {
                previousCache.Dispose();
            }
        }

        /// <summary>
        /// The key is the server name followed directly by the path with no separator: srv1 and
        /// C:\cfg\a.xml give srv1C:\cfg\a.xml. A null hostname, which GetServerName returns when
        /// servername is absent, leaves just the path.
        /// </summary>
        private static string GetCacheKey(string fullpath, string hostname)
        {
            return hostname + fullpath;
        }

        /// <summary>
        /// Builds the flat key/value settings for one print-server profile from the XML config,
        /// filling gaps from the ini file. When no config has an Id equal to profileId, the method
        /// logs and throws. The ini file is read only when the profile lacks a service user or
        /// prefix name. In that case ReadConfigIniValues writes the missing values into the config
        /// object before the dictionary is built.
        /// </summary>
        public static Dictionary<string, string> GetAdxEditionServerConfigIni(XmlDocument xmlServer, ISadFsq sadFsqClient, string profileId, bool useCache)
        {
            var configServers = ReadServerConfig(xmlServer, sadFsqClient, useCache);
            // FindLast means that when several profiles share an Id, the one later in the file
            // wins.
            AdxEditionServerConfigXml.Config config = configServers.AdxSrvImp.Config.FindLast(p => p.Id == profileId);
            if (config == null)
            {
                sadFsqClient.ConfigContext.MODULETRACE.Error(profileId + " not found in config " + GetAdxEditionServerConfigFilename(xmlServer));
                throw new Exception("Config error : " + profileId + " not found in file " + GetAdxEditionServerConfigFilename(xmlServer) + ".");
            }

            Dictionary<string, string> iniValues = null;
            if (string.IsNullOrEmpty(config.General.User) || string.IsNullOrEmpty(config.General.PrefixName))
            {
                iniValues = ReadConfigIniValues(xmlServer, sadFsqClient, useCache, config);
            }

            // Flag fields map any value above zero to on and anything else to off: SafeMode 1
            // gives on, 0 gives off. The print engine type comes from the ini file when it was
            // read and has the key, otherwise from a fixed default. The install data path and
            // install tools path both get InstallPath. The system type is unix only when Platform
            // is exactly UNIX.
            return new Dictionary<string, string>
            {
                { "all.control.doconfig", "yes" },
                { "all.control.printenginetype", (iniValues != null && iniValues.ContainsKey("all.control.printenginetype") ? iniValues["all.control.printenginetype"] : "Crystal Report Print Engine") },
                { "all.control.systemtype", sadFsqClient.Platform == "UNIX" ? "unix" : "windows" },
                { "all.control.timestampconfig", "" },
                { "all.host.fileseparator", sadFsqClient.PfSeparator },
                { "all.host.installdatapath", config.General.InstallPath },
                { "all.host.installtoolspath", config.General.InstallPath },
                { "all.host.language", config.General.Lang },
                { "all.host.localhost", config.General.Hostname },
                { "all.processsrv.adxsolsprof", config.General.AdxSolPrf },
                { "all.processsrv.odbcuserdsn", config.General.OdbcUserDSN > 0 ? "on" : "off" },
                { "all.processsrv.nbmaxjobs", config.Jobs.Max.ToString() },
                { "all.processsrv.restartrpts", config.General.Restartrpts > 0 ? "on" : "off" },
                { "all.processsrv.srvlang", config.General.Lang },
                { "all.processsrv.srvport", config.General.Port.ToString() },
                { "all.processsrv.svcdescription", config.General.Description },
                { "all.processsrv.svcpassword", config.General.Pwd },
                { "all.processsrv.svcprefixname", config.General.PrefixName },
                { "all.processsrv.svcprefixtitle", config.General.PrefixTitle },
                { "all.processsrv.svcuser", config.General.User },
                { "all.processsrv.svcsafemode", config.General.SafeMode > 0 ? "on" : "off" },
                { "print.jobs.successfuljobsstatusretention", config.Jobs.SuccessfulJobsStatusRetention.ToString() },
                { "print.jobs.failedjobsstatusretention", config.Jobs.FailedJobsStatusRetention.ToString() },
                { "print.jobs.purgetimeproc", config.Jobs.Purgetime.ToString() },
                { "print.jobs.vpallocbyjob", config.Jobs.Vpalloc.ToString() },
                { "print.log.number", config.Log.Number.ToString() },
                { "print.log.on", config.General.Log > 0 ? "on" : "off" },
                { "print.log.size", config.Log.Size.ToString() },
                { "print.processes.killtimeproc", config.Processes.Killtime.ToString() },
                { "print.processes.maxjobsbyprocess", config.Processes.Maxjobsbyprocess.ToString() },
                { "print.processes.nbmaxproc", config.Processes.Max.ToString() },
                { "print.processes.nbminproc", config.Processes.Min.ToString() }
            };
        }

        /// <summary>
        /// Fills each empty General field of config from the matching ini key, or with an empty
        /// string when the key is absent, and returns the ini values. The password is taken
        /// together with the user, and only when the user was empty. Because config can be the
        /// instance held in the cache by ReadServerConfig, these assignments stay on it until that
        /// entry expires.
        /// </summary>
        private static Dictionary<string, string> ReadConfigIniValues(XmlDocument xmlServer, ISadFsq sadFsqClient, bool useCache, AdxEditionServerConfigXml.Config config)
        {
            var iniValues = ReadEditionServerConfigInit(xmlServer, sadFsqClient, useCache);
            if (string.IsNullOrEmpty(config.General.PrefixName))
            {
                config.General.PrefixName = iniValues.ContainsKey("all.processsrv.svcprefixname") ? iniValues["all.processsrv.svcprefixname"] : string.Empty;
            }
            if (string.IsNullOrEmpty(config.General.PrefixTitle))
            {
                config.General.PrefixTitle = iniValues.ContainsKey("all.processsrv.svcprefixtitle") ? iniValues["all.processsrv.svcprefixtitle"] : string.Empty;
            }
            if (string.IsNullOrEmpty(config.General.Description))
            {
                config.General.Description = iniValues.ContainsKey("all.processsrv.svcdescription") ? iniValues["all.processsrv.svcdescription"] : string.Empty;
            }
            if (string.IsNullOrEmpty(config.General.User))
            {
                config.General.User = iniValues.ContainsKey("all.processsrv.svcuser") ? iniValues["all.processsrv.svcuser"] : string.Empty;
                config.General.Pwd = iniValues.ContainsKey("all.processsrv.svcpassword") ? iniValues["all.processsrv.svcpassword"] : string.Empty;
            }
            if (string.IsNullOrEmpty(config.General.Hostname))
            {
                config.General.Hostname = iniValues.ContainsKey("all.host.localhost") ? iniValues["all.host.localhost"] : string.Empty;
            }
            if (string.IsNullOrEmpty(config.General.InstallPath))
            {
                config.General.InstallPath = iniValues.ContainsKey("all.host.installtoolspath") ? iniValues["all.host.installtoolspath"] : string.Empty;
            }
            // Runs after the ini lookup, so the configpath fallback applies only when neither the
            // XML nor the ini gave an install path.
            if (string.IsNullOrEmpty(config.General.InstallPath))
            {
                config.General.InstallPath = xmlServer.DocumentElement.SelectSingleNode("./configpath").InnerText;
            }
            // These trace lines are written only when the global debug flag is set.
            if (Config.GDEBUG)
            {
                sadFsqClient.ConfigContext.MODULETRACE.Debug("ReadEditionServerConfigInit done");
                sadFsqClient.ConfigContext.MODULETRACE.Debug("all.processsrv.svcprefixname/config.General.PrefixName=" + config.General.PrefixName);
                sadFsqClient.ConfigContext.MODULETRACE.Debug("all.processsrv.svcprefixtitle/config.General.svcprefixtitle=" + config.General.PrefixTitle);
                sadFsqClient.ConfigContext.MODULETRACE.Debug("all.processsrv.svcuser/config.General.User=" + config.General.User);
                sadFsqClient.ConfigContext.MODULETRACE.Debug("all.host.installtoolspath/config.General.InstallPath=" + config.General.InstallPath);
            }

            return iniValues;
        }

        /// <summary>
        /// Builds &lt;configpath&gt;\Config\adxeditionserversolutions.xml. The solutions reader,
        /// the writers and RemoveServerSolutions all call it, so they share one cache key.
        /// </summary>
        public static string GetServerSolutionsConfigFilename(XmlDocument xmlServer)
        {
            string filename = "adxeditionserversolutions.xml";
            return xmlServer.DocumentElement.SelectSingleNode("./configpath").InnerText + "\\Config\\" + filename;
        }

        /// <summary>
        /// Returns null rather than throwing when the document has no servername child, through the
        /// null-conditional access.
        /// </summary>
        public static string GetServerName(XmlDocument xmlServer)
        {
            return xmlServer.DocumentElement.SelectSingleNode("./servername")?.InnerText;
        }

        /// <summary>
        /// Writes an already built solutions model without changing it.
        /// </summary>
        public static bool SaveServerSolutionsConfig(AdxEditionServerSolutionsXml.RootObject solutions, ISadFsq sadFsqClient, XmlDocument xmlServer)
        {
            return SaveServerSolutionsXml(GetServerName(xmlServer), sadFsqClient, GetServerSolutionsConfigFilename(xmlServer), solutions);
        }

        /// <summary>
        /// Deserializes a webadmin command document, then converts and writes its solutions.
        /// </summary>
        public static bool SaveServerSolutionsConfig(XmlDocument xmlServer, XmlDocument command, ISadFsq sadFsqClient)
        {
            X3WebadminXml serverSolutions = ReadWebAdminXml(command);

            return SaveServerSolutionsConfig(serverSolutions, xmlServer, sadFsqClient);
        }

        /// <summary>
        /// Rebuilds the whole solutions file from the webadmin solution list, replacing it rather
        /// than merging. The first loop creates one profile per distinct profile name, in
        /// first-seen order. The second adds each solution under its profile with its connection
        /// apps, main connection, multimain flag and ODBC settings.
        /// </summary>
        public static bool SaveServerSolutionsConfig(X3WebadminXml serverSolutions, XmlDocument xmlServer, ISadFsq sadFsqClient)
        {
            string fullRemotePath = GetServerSolutionsConfigFilename(xmlServer);

            AdxEditionServerSolutionsXml.RootObject solutionsServer = new AdxEditionServerSolutionsXml.RootObject();
            // Solutions come from the request part, or from the reply when the request or its list
            // is null.
            List<SolutionXml> solutions = serverSolutions.Request?.Data.Solutions;
            if (solutions == null)
            {
                solutions = serverSolutions.Reply?.Data.Solutions;
            }
            List<string> profiles = new List<string>();
            // If neither request nor reply supplied a list, solutions is null and this loop throws
            // NullReferenceException.
            foreach (var solution in solutions)
            {
                if (!profiles.Contains(solution.Profile))
                {
                    profiles.Add(solution.Profile);
                    var profileServer = new AdxEditionServerSolutionsXml.Profile { Id = solution.Profile };
                    solutionsServer.Lornetro.Profile.Add(profileServer);
                }
            }

            foreach (var solution in solutions)
            {
                // Always found, because the first loop created a profile for every profile name in
                // the same list.
                AdxEditionServerSolutionsXml.Profile configProfile = solutionsServer.Lornetro.Profile.Find(p => p.Id == solution.Profile);

                AdxEditionServerSolutionsXml.Sol configSolution = new AdxEditionServerSolutionsXml.Sol { Id = solution.Id, Cap = "", Multimain = solution.Multimain };
                List<string> serversHosts = new List<string>();
                // A solution with no connexions gets no apps and no Adxcnx, and its multimain
                // defaults to empty below.
                if (solution.Connexions?.Count > 0)
                {
                    foreach (var connexion in solution.Connexions)
                    {
                        // One app per connexion and folder pair: 2 connexions and 3 folders give
                        // up to 6 apps.
                        foreach (var dossier in solution.Dossiers)
                        {
                            AdxEditionServerSolutionsXml.App app = new AdxEditionServerSolutionsXml.App
                            {
                                Folder = dossier.Id,
                                Host = connexion?.Host?.Id,
                                Id = connexion?.Id,
                                Port = connexion?.Port?.Id.ToString(),
                                Type = connexion?.Type
                            };
                            // Skips an app equal to one already added, as judged by App's Equals,
                            // so a repeated connexion/folder pair appears once.
                            if (configSolution.Grpapps.App.Find(item => item.Equals(app)) == null)
                            {
                                configSolution.Grpapps.App.Add(app);
                            }
                            // Collects the distinct host ids of connexions whose type is empty or
                            // MAIN in any case; their count decides multimain below.
                            if (!string.IsNullOrEmpty(app.Host) && !serversHosts.Contains(app.Host))
                            {
                                if (string.IsNullOrEmpty(app.Type) || (app.Type != null && app.Type.Equals("MAIN", StringComparison.InvariantCultureIgnoreCase)))
                                {
                                    serversHosts.Add(app.Host);
                                }
                            }
                        }
                        // With no folders, each connexion still gets one app without a folder,
                        // added without the duplicate check.
                        if (solution.Dossiers.Count == 0)
                        {
                            AdxEditionServerSolutionsXml.App app = new AdxEditionServerSolutionsXml.App
                            {
                                Host = connexion?.Host?.Id,
                                Id = connexion?.Id,
                                Port = connexion?.Port?.Id.ToString(),
                                Type = connexion?.Type
                            };
                            configSolution.Grpapps.App.Add(app);
                            if (!string.IsNullOrEmpty(app.Host) && !serversHosts.Contains(app.Host))
                            {
                                if (string.IsNullOrEmpty(app.Type) || (app.Type != null && app.Type.Equals("MAIN", StringComparison.InvariantCultureIgnoreCase)))
                                {
                                    serversHosts.Add(app.Host);
                                }
                            }
                        }
                    }
                    // The first connexion becomes the main connection and must have a Port, which
                    // is read directly here.
                    var connexionXml = solution.Connexions[0];

                    configSolution.Adxcnx = new AdxEditionServerSolutionsXml.Adxcnx
                    {
                        Host = connexionXml.Host?.Id,
                        Port = connexionXml.Port.Id,
                        Usr = connexionXml.User,
                        Psswd = connexionXml.Pass
                    };
                }

                // An explicit multimain value is kept. Otherwise it is 1 when more than one
                // distinct MAIN or untyped host was seen: hostA and hostB both MAIN give 1, while
                // hostA MAIN plus hostB of another type give an empty string.
                if (string.IsNullOrEmpty(configSolution.Multimain))
                {
                    configSolution.Multimain = serversHosts.Count > 1 ? "1" : "";
                }

                // Host falls back to the public hostname when the ODBC host is empty, while
                // Internalhost keeps the original host value, empty or not.
                if (solution.Odbc != null)
                {
                    configSolution.Odbc = new AdxEditionServerSolutionsXml.Odbc
                    {
                        Id = solution.Odbc.Id,
                        Db = solution.Odbc.Db,
                        Port = solution.Odbc.Port,
                        PortPublic = solution.Odbc.PortPublic,
                        Host = !string.IsNullOrEmpty(solution.Odbc.Host) ? solution.Odbc.Host : solution.Odbc.HostnamePublic,
                        Hostnamepublic = solution.Odbc.HostnamePublic,
                        Base = solution.Odbc.Base,
                        Internalhost = solution.Odbc.Host,
                        Instance = solution.Odbc.Instance,
                        Driver = solution.Odbc.Driver,
                        OdbcEncrypt = solution.Odbc.OdbcEncrypt,
                        TrustServerCertificate = solution.Odbc.TrustServerCertificate
                    };
                }
                configProfile.Grpsols.Sol.Add(configSolution);
            }

            return SaveServerSolutionsXml(GetServerName(xmlServer), sadFsqClient, fullRemotePath, solutionsServer);
        }

        /// <summary>
        /// Serializes only the Lornetro element as the document root, then uploads it and drops the
        /// cached copy on success.
        /// </summary>
        private static bool SaveServerSolutionsXml(string servername, ISadFsq sadFsqClient, string fullRemotePath, AdxEditionServerSolutionsXml.RootObject serverSolutionRoot)
        {
            Encoding encoding = new UTF8Encoding(false); // UTF8 without BOM!
            MemoryStream ms = new MemoryStream();
            // Disposing the writer flushes all output into the stream first; MemoryStream.ToArray
            // still works on the closed stream below.
            using (XmlTextWriter writer = new XmlTextWriter(ms, encoding))
            {
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.Indentation = 2;
                // The serializer is built from the runtime type of Lornetro, so a derived type is
                // written with its own members.
                var xmlsz = new XmlSerializer(serverSolutionRoot.Lornetro.GetType());
                xmlsz.Serialize(writer, serverSolutionRoot.Lornetro);
            }

            string result = sadFsqClient.PutFile(fullRemotePath, Encoding.Default.GetString(ms.ToArray()));
            if (result == "OK")
            {
                sadFsqClient.ConfigContext.MODULETRACE.Info("Solutions configuration has been updated: " + fullRemotePath);
                _cache.Remove(GetCacheKey(fullRemotePath, servername));
                return true;
            }
            else
            {
                sadFsqClient.ConfigContext.MODULETRACE.Error("Error(s) in solutions configuration update (" + fullRemotePath + ") : " + result);
                return false;
            }
        }

        /// <summary>
        /// Deserializes a webadmin XML document straight from its DOM through an XmlNodeReader. A
        /// document that does not match X3WebadminXml makes Deserialize throw
        /// InvalidOperationException.
        /// </summary>
        public static X3WebadminXml ReadWebAdminXml(XmlDocument xmlContent)
        {
            X3WebadminXml xmlResult = null;
            XmlSerializer serializer = new XmlSerializer(typeof(X3WebadminXml));
            using (XmlNodeReader xnr = new XmlNodeReader(xmlContent))
            {
                xmlResult = (X3WebadminXml)serializer.Deserialize(xnr);
            }

            return xmlResult;
        }

        /// <summary>
        /// Replaces the whole adxsrvimp config with the given list, serializing AdxSrvImp as the
        /// document root in UTF-8 without a BOM. After a successful upload the old ini file is
        /// renamed to .bak and the XML config's cache entry is removed. When the upload fails,
        /// nothing is renamed and false is returned.
        /// </summary>
        public static bool SaveServerConfig(XmlDocument xmlServer, ISadFsq sadFsqClient, List<AdxEditionServerConfigXml.Config> configs)
        {
            string fullRemotePath = GetAdxEditionServerConfigFilename(xmlServer);

            AdxEditionServerConfigXml.RootObject configsServer = new AdxEditionServerConfigXml.RootObject();
            configsServer.AdxSrvImp.Config = configs;

            Encoding encoding = new UTF8Encoding(false); // UTF8 without BOM!
            MemoryStream ms = new MemoryStream();
            using (XmlTextWriter writer = new XmlTextWriter(ms, encoding))
            {
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.Indentation = 2;
                var xmlsz = new XmlSerializer(configsServer.AdxSrvImp.GetType());
                xmlsz.Serialize(writer, configsServer.AdxSrvImp);
            }

            string result = sadFsqClient.PutFile(fullRemotePath, Encoding.Default.GetString(ms.ToArray()));
            if (result == "OK")
            {
                // Runs only after the new XML is on the server, so the ini file is set aside only
                // once its replacement has been written.
                RenameAdxEditionServerIfExist(xmlServer, sadFsqClient);
                sadFsqClient.ConfigContext.MODULETRACE.Info("Configuration has been updated: " + fullRemotePath);
                _cache.Remove(GetCacheKey(fullRemotePath, GetServerName(xmlServer)));
                return true;
            }
            else
            {
                sadFsqClient.ConfigContext.MODULETRACE.Error("Error(s) in configuration update (" + fullRemotePath + ") : " + result);
                return false;
            }
        }

        /// <summary>
        /// Writes a batch or shell script to destDir that shows the command line for the tool named
        /// by exeName, which configures or publishes solutions to a print server. Every line starts
        /// with the comment marker, so the script does nothing as written. The user replaces the
        /// password placeholder and removes the markers. Windows consoles get REM and ^
        /// continuations; other consoles get # and \ continuations and run the tool through mono.
        /// </summary>
        public static void BuildAndSaveBat(string exeName, string destDir, string batFilename, string xmlFileName, string batAction, string solutionName, XmlDocument xmlReportServer, X3WebadminXml x3Webadmin, ISadFsq sadFsqClient)
        {
            bool isWindowsConsole = SolutionHelper.IsConsoleRunningOnWindows();
            string remMarker = isWindowsConsole ? "REM" : "#";
            // The tool is expected next to the running console's entry assembly, joined with the
            // local platform separator.
            string pathAdxsolimp = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + Config.LocalPlatformSep + exeName;
            string exeprefix = isWindowsConsole ? "" : "mono ";
            string configPath = xmlReportServer.DocumentElement.SelectSingleNode("./configpath").InnerText;
            string servername = xmlReportServer.DocumentElement.SelectSingleNode("./servername").InnerText;
            string port = sadFsqClient.GetPort();
            // Null when the server document has no module child, which then shows as empty in the
            // script; a module without a name attribute throws here.
            string printerQueueName = xmlReportServer.DocumentElement.SelectSingleNode("./module")?.Attributes["name"].InnerText;
            string continueMarker = isWindowsConsole ? "^" : "\\";
            // The service user is chosen in this order: the reply's process service user, then the
            // last svcuser parameter's initial value, then the user of the client's server.
            string ServerQueueUser = x3Webadmin.Reply?.Data.AllProcessSvcUser;
            if (string.IsNullOrEmpty(ServerQueueUser))
            {
                string valueInit = x3Webadmin.Reply?.Data.Params?.FindLast(p => p.Id == "all.processsrv.svcuser")?.ValueInit;
                ServerQueueUser = valueInit;
            }
            if (string.IsNullOrEmpty(ServerQueueUser))
            {
                ServerQueueUser = (sadFsqClient as IServer).GetUser();
            }
            string pwd = "ENTER_THE_ACCOUNT_PASSWORD";
            string comment = "Configure PrintServer";
            // Only publishAdd and publishSet change the heading comment; any other action keeps
            // the generic one.
            switch (batAction)
            {
                case "publishAdd":
                    comment = "Add solution in the PrintServer ";
                    break;
                case "publishSet":
                    comment = "Publish solution(s) in the PrintServer ";
                    break;
                default: break;
            }

            string content = remMarker + " " + comment + " " + printerQueueName + ", server " + servername + " " + Config.LocalPlatformBr;
            content += remMarker + " Please, replace the value '" + pwd + "' by the '" + ServerQueueUser + "' password." + Config.LocalPlatformBr;
            content += remMarker + " " + Config.LocalPlatformBr;
            content += remMarker + " To crypt your password, please enter the command: " + Config.LocalPlatformBr;
            // This commented line shows how to encrypt the password with the same tool, writing
            // its trace to encrypt.tra.
            content += remMarker + " " + exeprefix + "\"" + pathAdxsolimp + "\" -cryptpassphrase:" + pwd + " -quiet  -logfile:'encrypt.tra'" + Config.LocalPlatformBr;
            content += remMarker + " " + Config.LocalPlatformBr;
            content += remMarker + " " + exeprefix + pathAdxsolimp + " -host:'" + servername + "' " + continueMarker + Config.LocalPlatformBr;
            // The command continues on this line. The solution option (publishAdd only) and the
            // configpath option are appended to it below, before the line break.
            content += remMarker + " -name:'" + printerQueueName + "' ";

            string additionalAccounts = string.Empty;

            // publishAdd without a solution name adds no solution option and no extra accounts.
            if (batAction == "publishAdd" && !string.IsNullOrEmpty(solutionName))
            {
                content += " -solution:'" + solutionName + "' ";

                // Looks the solution up by id anywhere in the server document;
                // GenerateSolutionAccount returns empty when no node is found.
                var nodeSolution = xmlReportServer.DocumentElement.SelectSingleNode("//solution[@id='" + solutionName + "']");
                additionalAccounts = GenerateSolutionAccount(nodeSolution, sadFsqClient, servername);
            }
            else if (batAction == "publishSet")
            {
                var solutions = xmlReportServer.DocumentElement.SelectNodes("//solution");
                if (solutions != null)
                {
                    foreach (XmlNode nodesolution in solutions)
                    {
                        string additionalSolutionAccount = GenerateSolutionAccount(nodesolution, sadFsqClient, servername);
                        if (!string.IsNullOrEmpty(additionalSolutionAccount))
                        {
                            // Skips an account string already contained in the accumulated text,
                            // so several solutions on the same remote host produce one entry for
                            // it.
                            if (additionalAccounts.IndexOf(additionalSolutionAccount) < 0)
                            {
                                additionalAccounts += additionalSolutionAccount;
                            }
                        }
                    }
                }
            }
            content += "-configpath:'" + configPath + "' " + continueMarker + Config.LocalPlatformBr;
            // The account option lists the print server first, then any extra hosts, each entry
            // ending with a semicolon so they concatenate:
            // host=srv1;user=u;pass=ENTER_THE_ACCOUNT_PASSWORD;port=p;host=srv2;...
            content += remMarker + " -account:'host=" + servername + ";user=" + ServerQueueUser + ";pass=" + pwd + ";port=" + port + ";" + additionalAccounts + "' " + continueMarker + Config.LocalPlatformBr;
            content += remMarker + " -" + batAction + ":'" + xmlFileName + "' ";
            // The trace file takes the script's base name: publish.bat gives publish.tra.
            content += "-logfile:'" + Path.GetFileNameWithoutExtension(batFilename) + ".tra'";
            // Overwrites any existing file of that name in destDir.
            File.WriteAllText(Path.Combine(destDir, batFilename), content);
        }

        /// <summary>
        /// Builds the account fragment for a solution whose first connexion host is a server other
        /// than the print server. Returns an empty string when the node is null, has no host id, or
        /// names the print server itself. The user and password placeholder are added only when the
        /// resolved server reports a user, and the port only when it reports one, for example
        /// host=srv2;user=u2;pass=ENTER_THE_ACCOUNT_PASSWORD;port=p2;.
        /// </summary>
        private static string GenerateSolutionAccount(XmlNode nodeSolution, ISadFsq sadFsqClient, string primaryServername)
        {
            string additionalAccount = string.Empty;
            if (nodeSolution != null)
            {
                // Only the first connexion's host is considered, even when the solution has
                // several.
                var nodeServername = nodeSolution.SelectSingleNode("./connexions/connexion/host");
                string additionalServername = nodeServername?.Attributes["id"]?.InnerText;
                if (nodeServername != null && !string.IsNullOrEmpty(additionalServername) && additionalServername != primaryServername)
                {
                    additionalAccount = "host=" + additionalServername + ";";
                    IServer additionalServer = ServerProvider.GetServer(additionalServername, (sadFsqClient as IServer).ConfigContext);
                    string additionalUser = additionalServer.GetUser();
                    if (!string.IsNullOrEmpty(additionalUser))
                    {
                        additionalAccount += "user=" + additionalUser + ";";
                        string pwd = ("ENTER_THE_ACCOUNT_PASSWORD");
                        additionalAccount += ("pass=" + pwd + ";");
                    }
                    string additionalPort = additionalServer.GetPort();
                    if (!string.IsNullOrEmpty(additionalPort))
                    {
                        additionalAccount += "port=" + additionalPort + ";";
                    }
                }
            }

            return additionalAccount;
        }

        /// <summary>
        /// Writes a local request XML that carries the reply's solutions plus one element per
        /// parameter, named by the parameter id and holding its initial value. When parameters
        /// share an id, the first value is kept. The reply, its data and its parameter list must be
        /// present. The file is created or overwritten in destDir.
        /// </summary>
        public static void BuildAndSaveXmlConfig(string destDir, string configXmlFilename, string requestIdAction, X3WebadminXml x3Webadmin)
        {
            Dictionary<string, string> keyvalues = new Dictionary<string, string>();
            foreach (ParamXml paramxml in x3Webadmin.Reply.Data.Params)
            {
                if (!keyvalues.ContainsKey(paramxml.Id))
                {
                    keyvalues.Add(paramxml.Id, paramxml.ValueInit);
                }
            }

            X3WebadminXml x3webadmin_request = new X3WebadminXml();
            x3webadmin_request.Request = new Reply();
            x3webadmin_request.Request.Data.TextValue = string.Empty;
            x3webadmin_request.Request.Id = requestIdAction;
            // Subtracting two consecutive readings of the clock gives an elapsed time of about
            // zero for this generated request.
            var elapseTimeSpan = DateTime.Now.Subtract(DateTime.Now);
            x3webadmin_request.Request.SetStartDateTime(DateTime.Now);
            x3webadmin_request.Request.ElapsedTime = elapseTimeSpan;
            x3webadmin_request.Request.Status = "ok";
            x3webadmin_request.Reply = null;
            // Params, categories, datatypes and services are cleared, so Solutions is the only
            // collection carried on the request.
            x3webadmin_request.Request.Data.Params = null;
            x3webadmin_request.Request.Data.Categories = null;
            x3webadmin_request.Request.Data.Datatypes = null;
            x3webadmin_request.Request.Data.Services = null;
            x3webadmin_request.Request.Data.Solutions = x3Webadmin.Reply.Data.Solutions;

            XmlDocument xmldoc = SerializeToXml<X3WebadminXml>(x3webadmin_request);
            // Parameters are added after serialization as plain elements under the request data
            // node; if that path is absent, SelectSingleNode returns null and AppendChild throws.
            XmlNode node = xmldoc.SelectSingleNode("x3webadmin/request/data");
            foreach (KeyValuePair<string, string> keyvalue in keyvalues)
            {
                // Keys are trimmed and used as element names, so an id that is not a valid XML
                // name makes CreateElement throw.
                XmlElement xmlElement = xmldoc.CreateElement(keyvalue.Key.Trim());
                xmlElement.InnerText = keyvalue.Value;
                node.AppendChild(xmlElement);
            }
            // File.CreateText creates or truncates the file and writes UTF-8; disposing the writer
            // at the end of the block closes the file.
            using (var xmlWriter = new XmlTextWriter(File.CreateText(Path.Combine(destDir, configXmlFilename))))
            {
                xmlWriter.Formatting = System.Xml.Formatting.Indented;
                xmlWriter.Indentation = 2;
                xmldoc.Save(xmlWriter);
            }
        }

        /// <summary>
        /// Builds the same request as BuildAndSaveXmlConfig, with the reply's solutions but no
        /// parameter elements, and saves it to destDir under configXmlFilename.
        /// </summary>
        public static void BuildAndSaveXmlPrintSolution(string actionRequested, string destDir, string configXmlFilename, X3WebadminXml x3Webadmin)
        {
            X3WebadminXml x3webadmin_request = new X3WebadminXml();
            x3webadmin_request.Request = new Reply();
            x3webadmin_request.Request.Data.TextValue = string.Empty;
            x3webadmin_request.Request.Id = actionRequested;
            var elapseTimeSpan = DateTime.Now.Subtract(DateTime.Now);
            x3webadmin_request.Request.SetStartDateTime(DateTime.Now);
            x3webadmin_request.Request.ElapsedTime = elapseTimeSpan;
            x3webadmin_request.Request.Status = "ok";
            x3webadmin_request.Reply = null;
            x3webadmin_request.Request.Data.Params = null;
            x3webadmin_request.Request.Data.Categories = null;
            x3webadmin_request.Request.Data.Datatypes = null;
            x3webadmin_request.Request.Data.Services = null;
            x3webadmin_request.Request.Data.Solutions = x3Webadmin.Reply.Data.Solutions;
            var configDoc = SerializeToXml<X3WebadminXml>(x3webadmin_request);

            using (var xmlWriter = new XmlTextWriter(File.CreateText(Path.Combine(destDir, configXmlFilename))))
            {
                xmlWriter.Formatting = System.Xml.Formatting.Indented;
                xmlWriter.Indentation = 2;
                configDoc.Save(xmlWriter);
            }
        }

        /// <summary>
        /// Serializes any object into a new XmlDocument by writing through a navigator's
        /// AppendChild writer. The nodes are committed to the document when that writer is
        /// disposed, so the document is returned only after the using block.
        /// </summary>
        public static XmlDocument SerializeToXml<T>(T source)
        {
            var document = new XmlDocument();
            using (var writer = document.CreateNavigator().AppendChild())
            {
                var serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(writer, source);
            }

            return document;
        }
    }
}
