/*
 * Keeps a per-configuration cache of server accounts read from adxaccounts.xml files and writes it
 * back to disk. _tblServer maps the current Config's CONFIGNAME to a Hashtable of full host name
 * to Server. Init(bool, Config) fills a missing entry lazily from the config home file; when that
 * file is absent, it copies the default home file there first. Each public getter and setter goes
 * through that lazy Init and then reads or changes the table, and SetServer saves the table
 * afterwards. Saved files carry an empty passwd element, so passwords move through Config's
 * password dictionary and a process-wide MemoryCache instead. Each file read or write is tried up
 * to three times, with growing pauses between tries.
 */
using com.lornetro.x3.comm.util;
using BeldeLix.Console.Resources.Configuration;
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Xml;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using System.Runtime.Caching;

namespace BeldeLix.Console.Comm
{
    /// <summary>
    /// Classe correspondant au provider des serveurs 
    /// charge les fichiers de adxaccounts pour initialiser le provider
    /// </summary>
    public class ServerProvider : IReloadable
    {
        /// <summary>
        /// Name of adxaccounts file
        /// </summary>
        private const string CST_ADXACCOUNTS_FILENAME = "adxaccounts.xml";
        /// <summary>
        /// Accounts node
        /// </summary>
        private const string CST_PREFIX_NODE          = "accounts";
        /// <summary>
        /// adxd node
        /// </summary>
        private const string CST_ADXD_NODE            = "adxd";
        /// <summary>
        /// Server node
        /// </summary>
        private const string CST_SERVER_NODE          = "server";
        /// <summary>
        /// Port node
        /// </summary>
        private const string CST_PORT_NODE            = "port";
        /// <summary>
        /// User node
        /// </summary>
        private const string CST_USER_NODE            = "user";
        /// <summary>
        /// Password node
        /// </summary>
        private const string CST_PASSWD_NODE          = "passwd";

        /// <summary>
        /// The key is the CONFIGNAME string and the value is a Hashtable of full host name to
        /// Server. The non-generic SortedList indexer returns null for a missing key, which is how
        /// Init spots a config that is not loaded yet.
        /// </summary>
        private static SortedList _tblServer = new SortedList();

        /// <summary>
        /// Held around the check-and-add in Init(bool, Config). Without it, two threads could both
        /// find the same config missing and both add it, and SortedList.Add throws on a duplicate
        /// key.
        /// </summary>
        private static readonly object lockobj = new object();

        /// <summary>
        /// Console
        /// </summary>
        public static IConsole Console { get; private set; }

        /// <summary>
        /// Inits of identities provider
        /// </summary>
        /// <param name="pConsole"></param>
        public static void Init(IConsole pConsole)
        {
            Console = pConsole;
            // The sequence cleaner is fetched, given 500 ms, and then ended, all before any
            // account file is looked at.
            var seqClean = CSequenceCleaner.getSequenceCleaner();
            Thread.Sleep(500);
            seqClean.end();


            Config lConfig = Config.GetConfig();
            // Checks the default config home first. When that file exists, nothing is created or
            // loaded here and _tblServer is left untouched.
            string lFile = Config.DEFAULTCONFIGHOME + Config.LocalPlatformSep + CST_ADXACCOUNTS_FILENAME;
            if (Config.GDEBUG)
            {
                lConfig.MODULETRACE.Debug("ServerProvider inits");
            }
            if (!File.Exists(lFile))
            {
                //Creation du fichier global adxaccounts.xml
                if (Config.GDEBUG)
                {
                    lConfig.MODULETRACE.Debug("Global " + lFile + " file doesn't exists, creating ...");
                }
                var accountsList = new Hashtable();

                // Falls back to the current config's home. When the file is missing there too, a
                // file with an empty accounts root is written, so later loads find a readable
                // file.
                lFile = lConfig.GetValue(lConfig.GetModuleParameter(ConfigCST.CST_CONFIG_HOME_KEY))
                        + Config.LocalPlatformSep
                        + CST_ADXACCOUNTS_FILENAME;

                //si n'existe pas sur CONFIGHOME, creation du fichier
                if (!File.Exists(lFile))
                {
                    SaveAxdAccountsFile(lFile, accountsList, lConfig);
                }
            }
            else
            {
                if (Config.GDEBUG)
                {
                    lConfig.MODULETRACE.Debug("Global " + lFile + " file exists");
                }
            }
        }

        /// <summary>
        /// Gets adxaccounts for current config, current user
        /// Adxaccounts are loaded if needed
        /// </summary>
        private static void Init()
        {
            // Uses the current Config and never clears the cache, so after the first load each
            // call costs only a locked lookup.
            Init(false, Config.GetConfig());
        }

        private static void Init(bool cleanMemory, Config pConfig)
        {
            if (Config.GDEBUG)
            {
                pConfig.MODULETRACE.Debug(string.Format("Init for config {0} with AllConfig parameter to {1} ... ", pConfig.CONFIGNAME, cleanMemory));
            }
            // pConfig only feeds the trace; the cache key and the file paths come from
            // Config.GetConfig().
            Config lConfig = Config.GetConfig();
            lock (lockobj)
            {
                if (cleanMemory)
                {
                    // cleanMemory drops the cached accounts of every config, not only the current
                    // one, so each config is reloaded on its next use.
                    _tblServer.Clear();
                }
                if (_tblServer[lConfig.CONFIGNAME] == null)
                {
                    pConfig.MODULETRACE.Debug("Init ServerProvider for " + lConfig.CONFIGNAME);

                    string lFile = lConfig.GetValue(lConfig.GetModuleParameter(ConfigCST.CST_CONFIG_HOME_KEY)) + Config.LocalPlatformSep + CST_ADXACCOUNTS_FILENAME;
                    var accountsList = new Hashtable();

                    if (File.Exists(lFile))
                    {
                        // The loaded servers go into the new, empty accountsList; the file's adxd
                        // entries are read as described in LoadFileSetVariables.
                        LoadAdxAccountsFile(lFile, accountsList, lConfig);
                    }
                    else
                    {
                        pConfig.MODULETRACE.Debug("File " + lFile + " doesn't exist");
                        // With no file in the config home, the default home file is read and its
                        // servers are saved to the config home, giving this config its own copy
                        // with empty passwd elements. If the default file is missing as well, the
                        // load returns false and an empty accounts file is saved.
                        LoadAdxAccountsFile(Config.DEFAULTCONFIGHOME + Config.LocalPlatformSep + CST_ADXACCOUNTS_FILENAME, accountsList, lConfig);
                        SaveAxdAccountsFile(lFile, accountsList, lConfig);
                    }

                    // The table is added even when empty, so later Init calls do not retry a
                    // failed load until cleanMemory or ReloadAdxAccounts clears it.
                    _tblServer.Add(lConfig.CONFIGNAME, accountsList);
                }

            }
        }
        /// <summary>
        /// Load variables from adxaccounts file to tables with <servername,Server object>
        /// </summary>
        /// <param name="pstrFile">full file name</param>
        /// <param name="pConfig"></param>
        /// <returns></returns>
        public static bool LoadAdxAccountsFile(string pstrFile, Config pConfig)
        {
            if (Config.GDEBUG)
            {
                pConfig.MODULETRACE.Debug("Load default adxaccount list from file " + pstrFile + " ... ");
            }
            Config lConfig = Config.GetConfig();

            // Init makes sure the current config has a table, so the cast below yields a Hashtable
            // and not null. The file's servers are then merged into that table.
            Init();
            var serverTable = (Hashtable)(_tblServer[lConfig.CONFIGNAME]);

            return LoadAdxAccountsFile(pstrFile, serverTable, lConfig);
        }
        private static bool LoadAdxAccountsFile(Config pConfig)
        {
            if (Config.GDEBUG)
            {
                pConfig.MODULETRACE.Debug("Load default adxaccount list from default file ... ");
            }
            Config lConfig = Config.GetConfig();

            // Same merge as the public overload, but from the current config's home file;
            // ReloadAdxAccounts calls this after emptying the table.
            Init();

            string lFile = lConfig.GetValue(lConfig.GetModuleParameter(ConfigCST.CST_CONFIG_HOME_KEY))
                           + Config.LocalPlatformSep
                           + CST_ADXACCOUNTS_FILENAME;

            var serverTable = (Hashtable)(_tblServer[lConfig.CONFIGNAME]);

            return LoadAdxAccountsFile(lFile, serverTable, lConfig);
        }

        /// <summary>
        /// Load variables from adxaccounts file to tables with <servername,Server object>
        /// </summary>
        /// <param name="adxAccountsFile">full file name</param>
        /// <param name="ptblAccounts">hashtable to be filled</param>
        /// <param name="pConfig"></param>
        /// <returns></returns>
        private static bool LoadAdxAccountsFile(string adxAccountsFile, Hashtable ptblAccounts, Config pConfig)
        {
            if (Config.GDEBUG)
            {
                pConfig.MODULETRACE.Debug("Load adxaccount list from file " + adxAccountsFile + " ... ");
            }
            var lConfig = Config.GetConfig();
            var res = true;
            // Servers are first read into this scratch table and are merged into ptblAccounts only
            // when the whole load succeeds, so a failed file leaves the target unchanged.
            var serversList = new Hashtable();
            var fileExists = File.Exists(adxAccountsFile);
            if (fileExists)
            {
                if (Config.GDEBUG) pConfig.MODULETRACE.Debug("Loading " + adxAccountsFile + " adxaccounts file");
                 
                var xmladxadmin = new XmlDocument();

                try
                {
                    var sucess = false;
                    var throwExcpt = false;
                    // Three attempts. Failures on the first two are logged at debug level and
                    // followed by pauses of 2000 ms and then 4000 ms. The third attempt passes
                    // throwExcpt, so its failure is rethrown, caught below, traced as an error,
                    // and turned into false.
                    for (int i = 0; i < 3 && !sucess; i++)
                    {
                        if (i >= 2)
                            throwExcpt = true;

                        sucess = LoadAdxAccountXMLFile(adxAccountsFile, pConfig, lConfig, serversList, xmladxadmin, throwExcpt);
                        if (!sucess)
                            Thread.Sleep(2000 + ( i * 2000));
                    }
                }
                catch (Exception e)
                {
                    pConfig.MODULETRACE.Error("File " + adxAccountsFile + " cannot be loaded");
                    pConfig.MODULETRACE.Error(e);
                    res = false;
                }
            }
            else
            {
                pConfig.MODULETRACE.Debug(adxAccountsFile + " adxaccounts file doesn't exists");
                res = false;
            }
            // ADD to variable everything !! 
            if (res)
            {
                // Hosts already in ptblAccounts keep their current Server and only new host names
                // are added, so a reload never overwrites entries changed in memory.
                foreach (string lServer in serversList.Keys)
                {
                    if (!ptblAccounts.ContainsKey(lServer))
                        ptblAccounts.Add(lServer, serversList[lServer]);
                }
            }

            return res;
        }

        private static bool LoadAdxAccountXMLFile(string adxAccountsFile, Config pConfig, Config gConfig, Hashtable serversList, XmlDocument xmladxadmin, bool throwError)
        {
            try
            {
                // Load replaces whatever an earlier attempt left in the same XmlDocument. Only
                // adxd elements directly under the accounts root are read.
                xmladxadmin.Load(adxAccountsFile);
                var lstNodes = xmladxadmin.SelectNodes("/" + CST_PREFIX_NODE + "/" + CST_ADXD_NODE);
                LoadFileSetVariables(adxAccountsFile, pConfig, gConfig, serversList, lstNodes);

                return true;
            }
            catch (Exception e)
            {
                pConfig.MODULETRACE.Debug("LoadAdxAccountXMLFile " + adxAccountsFile + " adxaccounts file failed: " + e.Message);
                // Only the attempt flagged throwError rethrows; the others return false so the
                // caller can try again.
                if (throwError) throw;
            }
            return false;
        }

        private static void LoadFileSetVariables(string adxAccountsFile, Config pConfig, Config gConfig, Hashtable serverTable, XmlNodeList lstNodes)
        {
            foreach (XmlNode node in lstNodes)
            {
                // A missing child element gives null through ?.. The host text is turned into a
                // full host name unless Server.IsValidDomainName already accepts it, and that
                // resolved name becomes the table key.
                var server = node.SelectSingleNode("./" + CST_SERVER_NODE)?.InnerText;
                if (!Server.IsValidDomainName(server))
                {
                    server = Server.GetFullHostName(server, gConfig);
                }
                var port   = node.SelectSingleNode("./" + CST_PORT_NODE)?.InnerText;
                var user   = node.SelectSingleNode("./" + CST_USER_NODE)?.InnerText;
                var pwd    = node.SelectSingleNode("./" + CST_PASSWD_NODE)?.InnerText;
                // A password already held in Config's dictionary for this host replaces the file's
                // value, so the empty passwd element written on save does not wipe it.
                if (Config.GetDicoPassword().ContainsKey(server))
                {
                    pwd = Config.GetDicoPassword()[server];
                }
                // On a duplicate resolved host name, the first entry is kept and later ones only
                // log a warning. Two file entries that resolve to the same full name count as
                // duplicates.
                if (!serverTable.ContainsKey(server))
                {
                    serverTable.Add(server, new Server(server, port, user, pwd, gConfig));
                }
                else
                {
                    pConfig.MODULETRACE.Warning("Duplicate key " + server + " in file " + adxAccountsFile);
                }
            }
        }

        /// <summary>
        /// Sauve les variables dans un fichier
        /// </summary>
        /// <param name="accountsFile">nom complet du fichier</param>
        /// <returns></returns>
        public static bool SaveAdxAccountsFile(string accountsFile)
        {
            var lConfig = Config.GetConfig();
            // Loads the current config's table if needed and writes it to the given path rather
            // than to the config home.
            Init();

            var serverTable = (Hashtable)(_tblServer[lConfig.CONFIGNAME]);

            return SaveAxdAccountsFile(accountsFile, serverTable, lConfig);
        }

        /// <summary>
        /// Sauve les variables dans un file
        /// </summary>
        /// <param name="ptblAccounts">hashtable a sauver</param>
        /// <returns></returns>
        public static bool SaveAdxAccountsFile(Hashtable ptblAccounts)
        {
            var lConfig = Config.GetConfig();
            // Init runs only for its side effect of loading the current config. The table passed
            // in, not the cached one, is what gets written to the config home file.
            Init();

            string lFile = lConfig.GetValue(lConfig.GetModuleParameter(ConfigCST.CST_CONFIG_HOME_KEY))
                           + Config.LocalPlatformSep + CST_ADXACCOUNTS_FILENAME;

            return SaveAxdAccountsFile(lFile, ptblAccounts, lConfig);
        }

        private static bool SaveAdxAccountsFile()
        {
            var lConfig = Config.GetConfig();
            // Writes the current config's cached table to its home file; SetServer calls this
            // after every change.
            Init();

            string lFile = lConfig.GetValue(lConfig.GetModuleParameter(ConfigCST.CST_CONFIG_HOME_KEY))
                           + Config.LocalPlatformSep + CST_ADXACCOUNTS_FILENAME;

            var serverTable = (Hashtable)(_tblServer[lConfig.CONFIGNAME]);

            return SaveAxdAccountsFile(lFile, serverTable, lConfig);
        }

        /// <summary>
        /// Sauve les Server dans un fichier
        /// </summary>
        /// <param name="padxAccountFile">Nom complet du fichier a ecrire</param>
        /// <param name="ptblAccounts">Hashtable contenant des Server sous la forme<Server.Host,Server></param>
        /// <param name="pConfig"></param>
        /// <returns></returns>
        private static bool SaveAxdAccountsFile(string padxAccountFile, Hashtable ptblAccounts, Config pConfig)
        {
            pConfig.MODULETRACE.Debug("Save adxaccount list to file " + padxAccountFile + " ... ");
            var lConfig = Config.GetConfig();

            var res     = true;

            var dom     = new XmlDocument();
            // Builds an accounts root and then one adxd per entry, with server, port, user and
            // passwd children in that order, matching what LoadFileSetVariables reads back.
            dom.AppendChild(dom.CreateElement(CST_PREFIX_NODE));
            //on parcourt la collection des Servers pour les sauver
            foreach(string lServerHost in ptblAccounts.Keys)
            {
                // Each value is cast to Server. The written host text comes from the Server
                // itself, not from the table key.
                var lServer = (Server)(ptblAccounts[lServerHost]);
                var lHostNode = dom.CreateElement(CST_SERVER_NODE);
                lHostNode.InnerText = lServer.GetHostName();

                var lPortNode = dom.CreateElement(CST_PORT_NODE);
                lPortNode.InnerText = lServer.GetPort();

                var lUserNode = dom.CreateElement(CST_USER_NODE);
                lUserNode.InnerText = lServer.GetUser();

                var lPwdNode = dom.CreateElement(CST_PASSWD_NODE);

                // On ne veut plus streamer les wd dans le fichier XML
                lPwdNode.InnerText = "";

                var lChildNode = dom.CreateElement(CST_ADXD_NODE);
                lChildNode.AppendChild(lHostNode);
                lChildNode.AppendChild(lPortNode);
                lChildNode.AppendChild(lUserNode);
                lChildNode.AppendChild(lPwdNode);

                dom.DocumentElement.AppendChild(lChildNode);
            }
            try
            {
                var sucess = false;
                var throwExcpt = false;
                // Same retry scheme as loading: pauses of 2000 ms and 4000 ms, and a third failure
                // is rethrown, traced as an error, and turned into false.
                for (int i = 0; i < 3 && !sucess; i++)
                {
                    if (i >= 2)
                        throwExcpt = true;
                    sucess = SaveAdxAccountFile(padxAccountFile, dom, throwExcpt, pConfig);
                    if (!sucess)
                        Thread.Sleep(2000 + ( i * 2000));
                }
                
            }
            catch (Exception e)
            {
                pConfig.MODULETRACE.Error("Could not Save " + padxAccountFile + " adxaccounts file in config "+lConfig.CONFIGNAME);
                pConfig.MODULETRACE.Error(e); 
                res = false;
            }
            
            return res;
        }

        private static bool SaveAdxAccountFile(string padxAccountFile, XmlDocument xmlDoc, bool throwException, Config pConfig)
        {
            try
            {
                // XmlDocument.Save overwrites an existing file at that path.
                xmlDoc.Save(padxAccountFile);
                return true;
            }
            catch (Exception e)
            {
                pConfig.MODULETRACE.Debug("SaveAdxAccountFile " + padxAccountFile + " adxaccounts file failed: " + e.Message);
                if (throwException) throw;
            }
            return false;
        }

        public static void SetServer(IServer pServer, Config pConfig)
        {
            // Passes cleanMemory as false, so the other configs stay cached.
            SetServer(pServer, Config.GetConfig(), false);
        }

        public static void SetServer(IServer pServer, Config pConfig, Boolean cleanMemory)
        {
            if (Config.GDEBUG)
            {
                pConfig.MODULETRACE.Debug(string.Format("Setting server {0} for config {1} with AllConfig parameter to {2} ... ",pServer.GetHostName(), pConfig.CONFIGNAME, cleanMemory));
            }

            var lConfig = Config.GetConfig();
            // With cleanMemory true, every cached config is dropped and the current one is
            // reloaded from disk before the change is applied.
            Init(cleanMemory, lConfig);
            var serverTable = (Hashtable)_tblServer[lConfig.CONFIGNAME];
            // The host name is normalized and written back into pServer, so the caller's object
            // changes and the key matches the name GetServer looks up.
            string serverName = Server.GetFullHostName(pServer.GetHostName(), lConfig);
            pServer.SetHostName(serverName);
            //si le Server existe on le modifie
            if (serverTable.ContainsKey(serverName))
            {
                // The stored value is pServer itself, so later changes to that object show up in
                // the cache.
                serverTable[serverName] = pServer;
            }
            else
            //sinon on rajoute un couple <nomduServer,Server>
            {
                serverTable.Add(serverName, pServer);
            }
            // The whole table of the current config is rewritten to its home file, with empty
            // passwords.
            SaveAdxAccountsFile();
        }

        /// <summary>
        /// Gets Server corresponding to pServer
        /// </summary>
        /// <param name="pServer"></param>
        /// <param name="pConfig"></param>
        /// <returns></returns>
        public static IServer GetServer(string pServer, Config pConfig)
        {
            if (Config.GDEBUG)
            {
                pConfig.MODULETRACE.Debug("Getting server " + pServer + " for config " + pConfig.CONFIGNAME + " ... ");
            }
            var lConfig = Config.GetConfig();
            Init();
            var serverTable = (Hashtable)_tblServer[lConfig.CONFIGNAME];
            // The lookup uses the same normalized name that SetServer and the file loader use as
            // the key.
            var lServerName = Server.GetFullHostName(pServer, lConfig);
            if (serverTable.ContainsKey(lServerName))
            {

                var origserver = (Server)(serverTable[lServerName]);
                // A new Server is built from the cached one's host, port, user and password, so
                // the caller gets a separate object from the one in the table.
                var newserver = new Server(origserver.GetHostName(), origserver.GetPort(), origserver.GetUser(), origserver.GetPwd(), lConfig);
                // Also records the cached password in Config's dictionary and, for a user name
                // containing a backslash, in the memory cache.
                SavePasswordInMemory(origserver);
                return newserver;
            }
            else
            {
                pConfig.MODULETRACE.Debug("Config " + pConfig.CONFIGNAME + " does not contain server " + pServer + " ... ");
                //si le Server n'existe pas ou pas les bons accents on la créé avec les valeurs par défaut à recharger
                String user = pConfig.GetValue(pConfig.GetModuleParameter(CommCST.CST_MODULE_ADXD_USER));
                if (user == null)
                {
                    user = lConfig.GetValue(lConfig.GetModuleParameter(CommCST.CST_MODULE_ADXD_USER));
                    if (user == null) user = CommCST.CST_DEFAULT_ADXD_USER;
                }
                String port = pConfig.GetValue(pConfig.GetModuleParameter(CommCST.CST_MODULE_ADXD_PORT));
                if (port == null)
                {
                    port = lConfig.GetValue(lConfig.GetModuleParameter(CommCST.CST_MODULE_ADXD_PORT));
                    if (port == null) port = CommCST.CST_DEFAULT_ADXD_PORT;
                }
                return new Server(lServerName, port, user, "", lConfig);
            }
        }

        private static void SaveDomainPasswordInMemory(string user, string password)
        {
            // Caches only users whose name contains a backslash and that have a non-empty
            // password.
            if (string.IsNullOrEmpty(user) || user.IndexOf("\\") < 0 || string.IsNullOrEmpty(password)) return;

            user = user.ToLower();
            if (_cacheUserDomain.Get(user) == null)
            {
                // A new entry expires after 20 minutes without access. An existing key is
                // overwritten through the cache indexer instead.
                _cacheUserDomain.Add(user, password, new CacheItemPolicy { SlidingExpiration = TimeSpan.FromMinutes(20) });
            }
            else
            {
                _cacheUserDomain[user] = password;
            }
        }

        public static String GetDomainPasswordFromLiveMem(string user)
        {
            if (string.IsNullOrEmpty(user)) return null;
            user = user.ToLower();

            string ret = null;
            // Returns null for a null or empty user, for an absent or expired key, and for a
            // cached value that is not a string.
            if(_cacheUserDomain.Get(user) != null)
            {
                ret = _cacheUserDomain.Get(user) as string;
            }
            return ret;
        }


        /// <summary>
        /// MemoryCache.Default is a single cache for the whole process, shared with any other code
        /// that uses it.
        /// </summary>
        static readonly MemoryCache _cacheUserDomain = MemoryCache.Default;

        private static void SavePasswordInMemory(IServer server)
        {
            // An existing non-empty password in Config's dictionary is kept. Only a missing or
            // empty one takes the server's password.
            if (Config.GetDicoPassword().ContainsKey(server.GetHostName()))
            {
                if (string.IsNullOrEmpty(Config.GetDicoPassword()[server.GetHostName()]))
                {
                    Config.GetDicoPassword()[server.GetHostName()] = server.GetPwd();
                }
            }
            else
            {
                Config.GetDicoPassword().Add(server.GetHostName(), server.GetPwd());
            }
            SaveDomainPasswordInMemory(server.GetUser(), server.GetPwd());
        }
        /// <summary>
        /// Returns a list of all cached server names
        /// </summary>
        /// <param name="pConfig"></param>
        /// <returns></returns>
        public static ICollection GetCachedServerNameList(Config pConfig)
        {
            if (Config.GDEBUG)
            {
                pConfig.MODULETRACE.Debug("Getting all Cached Server Name List ...");
            }
            var lConfig = Config.GetConfig();
            Init();
            // Returns the Keys view of the live Hashtable, so it reflects later adds and clears,
            // and enumerating it while the table changes throws.
            return ((Hashtable)(_tblServer[lConfig.CONFIGNAME])).Keys;
        }

        public bool Reload()
        {
            return false;
        }

        public bool HasChanged()
        {
            return false;
        }


        /// <summary>
        /// Reload adxaccounts files
        /// </summary>
        /// <param name="pConfig"></param>
        /// <returns></returns>
        public static bool ReloadAdxAccounts(Config pConfig)
        {
            if (Config.GDEBUG)
            {
                pConfig.MODULETRACE.Debug("Reload all Adxaccount lists ...");
            }
            Config lConfig = Config.GetConfig();

            Init();
            ((Hashtable)(_tblServer[lConfig.CONFIGNAME])).Clear();

            return LoadAdxAccountsFile(lConfig);
        }
    }
}
