/*
 * Shared base for BusObj configurators. It builds a progress XML document and raises
 * ProgressChanged, and it implements steps that report "ok", "warn" or "ko" as strings. Each step
 * starts with AdxAdminConnect, which opens one admin connection on first use to the server named
 * in the module XML held in _xmlBusObj, and then reuses it. PubAddLink reads the database type
 * from _solBipublished and either appends a tnsnames.ora entry (ORACLE) or imports an ODBC data
 * source through a registry file (any other type). UpdateSolutionpubs rewrites this component in
 * every solution listed in the publish file, and UpdateAdxInstall writes the module XML and an
 * install status back to the install record. Derived classes must fill _xmlBusObj, _solBipublished
 * and the step arrays before calling these steps.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Traces;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Resources;

namespace BeldeLix.Console.BusObj.Configurators {
    /// <summary>
    /// Derived classes supply LaunchConfigurator and ConfiguratorParameters. The public step
    /// methods share the lazily opened AdxAdmAdxInstall connection and the _xmlBusObj document,
    /// which UpdateAdxInstall replaces.
    /// </summary>
    public abstract class BusObjConfiguratorCommon : IAdxConfigurator
    {
        /// <summary>
        /// StrCommand is compared against these values. Only config and unconfig change the install
        /// status written by UpdateAdxInstall.
        /// </summary>
        public const string CST_COMMAND_CONFIG = "config";
        public const string CST_COMMAND_UNCONFIG = "unconfig";
        public const string CST_COMMAND_PUBLISH = "publish";
        public const string CST_COMMAND_UNPUBLISH = "unpublish";
        private readonly MonitoredMemoryTrace _traceHelper;
        protected IAdxSolution _solpublished;
        /// <summary>
        /// Module XML rooted at /module. It supplies the server name, the component path and the
        /// name attribute, and it is replaced by the recomputed component XML in UpdateAdxInstall.
        /// </summary>
        protected XmlDocument _xmlBusObj;
        protected IText _txtHelper;
        /// <summary>
        /// Parallel to _lstStepText: index i gives the status of step i. CreateProgressFile loops
        /// over this array's length, so _lstStepText must have at least as many entries.
        /// </summary>
        protected string[] _lstStepState;
        protected string[] _lstStepText;
        /// <summary>
        /// Must sit in a document whose root is solutionbi, because the link methods query absolute
        /// /solutionbi/database/... paths. PubAddLink alone reads database/type relative to this
        /// node.
        /// </summary>
        protected XmlNode _solBipublished;
        public abstract string ConfiguratorParameters { get; }

        public abstract void LaunchConfigurator();

        /// <summary>
        /// Sets up the trace sink and the text helper for the given configuration. No connection is
        /// opened here; AdxAdminConnect does that when a step first needs it.
        /// </summary>
        protected BusObjConfiguratorCommon(Resources.Configuration.Config pConfig, string pstrCommand, BusObjCtrl pbusobjCtrl)
        {
            CfgConfig = pConfig;
            this._traceHelper = new MonitoredMemoryTrace();
            this._txtHelper = ResourceHelper.GetText(CfgConfig);
            this.StrCommand = pstrCommand;
            this.BusobjCtrl = pbusobjCtrl;
        }

        #region Properties

        /// <summary>
        /// Set only by CreateProgressFile, just before ProgressChanged is raised, so handlers
        /// always read the freshly built document.
        /// </summary>
        public XmlDocument XmlProgress { get; private set; }

        public IMonitoredTrace ConfiguratorTrace => _traceHelper;

        public Resources.Configuration.Config CfgConfig { get; }

        public IAdxAdmin AdxAdmSolution { get; set; }

        protected IAdxAdmin AdxAdmAdxInstall { get; set; }

        public string StrCommand { get; protected set; }


        public BusObjCtrl BusobjCtrl { get; }

        #endregion

        #region Events

        public event EventHandler ProgressChanged;

        protected void OnProgressChanged(EventArgs e)
        {
            ProgressChanged?.Invoke(this, e);
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Ignores its arguments and always reports success.
        /// </summary>
        public bool LaunchPreAction(List<String> args)
        {
            return true;
        }

        /// <summary>
        /// Builds one step element per entry, pairing task text with status by index. For example,
        /// states {"ok","ko"} with texts {"A","B"} give two step nodes. Values are appended
        /// unescaped, so text containing markup characters such as an unmatched '&lt;' or '&amp;'
        /// makes LoadXml throw.
        /// </summary>
        public virtual void CreateProgressFile()
        {
            StringBuilder sb;
            XmlDocument xmldoc;

            sb = new StringBuilder("<progress><header><title/><endtime/></header>");
            for (var i = 0; i < _lstStepState.Length; i++)
            {
                sb.Append("<step>");
                sb.Append("<task>").Append(_lstStepText[i]).Append("</task>");
                sb.Append("<status>").Append(_lstStepState[i]).Append("</status>");
                sb.Append("</step>");

            }
            sb.Append("</progress>");

            xmldoc = new XmlDocument();
            xmldoc.LoadXml(sb.ToString());
            this.XmlProgress = xmldoc;

            this.OnProgressChanged(EventArgs.Empty);
        }       

        /// <summary>
        /// Returns "ko" without logging the begin message if the connection fails. Otherwise the
        /// returned value comes from the database-specific method. The type test is exact and
        /// case-sensitive, so only the value "ORACLE" takes the Oracle path.
        /// </summary>
        public string PubAddLink()
        {
            string strResult = AdxAdminConnect();
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            this.ConfiguratorTrace.Info(this._txtHelper.GetText("msgBeginBoAddLink"));

            if (_solBipublished.SelectSingleNode("./database/type").InnerText == "ORACLE")
            {
                strResult = PubAddLinkORACLE();
            }
            else
            {
                strResult = PubAddLinkSQLServer();
            }

            this.ConfiguratorTrace.Info(this._txtHelper.GetText("msgEndBoAddLink"));

            return strResult;
        }

        /// <summary>
        /// Locates the Oracle network configuration through a registry export of the ORACLE key and
        /// adds a tnsnames.ora entry there. The method returns "ok" if at least one ORACLE_HOME or
        /// TNS_ADMIN line was seen, and "ko" if none was, including when the export failed.
        /// </summary>
        private string PubAddLinkORACLE()
        {
            string strOraHome = "";
            string strResult;

            strResult = AdxAdminConnect();
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            this.ConfiguratorTrace.Info(this._txtHelper.GetText("msgBeginBoAddLinkOra"));

            string regSubKey;
            string regSubKeyValue;
            var isSubKeyValueFound = false;
            regSubKey = "HKEY_LOCAL_MACHINE\\SOFTWARE\\ORACLE";

            strResult = BusobjCtrl.AdxRegistryExport(AdxAdmAdxInstall.AdxSadfsqCli, regSubKey, out regSubKeyValue);

            // Export failures are traced only in debug mode. The flag stays false afterwards, so
            // the "not found" error below still reports the failure.
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                if(Resources.Configuration.Config.GDEBUG)
                {
                    this.ConfiguratorTrace.Error(this._txtHelper.GetText("errGetOraHomeBo"));
                    this.ConfiguratorTrace.Error(strResult);
                }
            }
            if (strResult == AdxServer.CST_RESPONSE_OK)
            {
                if (!string.IsNullOrEmpty(regSubKeyValue?.Trim()))
                {
                    // The exported value is opened as a local file path and scanned line by line
                    // for the two registry value names.
                    using (var reader = new StreamReader(regSubKeyValue))
                    {
                        string inputLine = "";
                        while ((inputLine = reader.ReadLine()) != null)
                        {
                            string srchOracleHome = "\"ORACLE_HOME\"=";
                            string srchTnsAdmin = "\"TNS_ADMIN\"=";
                            if (inputLine.StartsWith(srchOracleHome))
                            {
                                isSubKeyValueFound = true;
                                this.ConfiguratorTrace.Info(this._txtHelper.GetText("msgBoOraFound"));
                                this.ConfiguratorTrace.Info(inputLine);
                                // Skips the prefix plus the opening quote, drops the trailing
                                // quote and collapses the doubled backslashes of the .reg syntax.
                                // For example, "ORACLE_HOME"="C:\\ora" gives C:\ora, and the entry
                                // goes into C:\ora\network\admin.
                                strOraHome = inputLine.Substring(srchOracleHome.Length + 1).TrimEnd(new char[] { '"' }).Replace("\\\\", "\\");
                                strResult = AddOracleLinkPath(strOraHome + "\\network\\admin", AdxAdmAdxInstall.AdxSadfsqCli);
                            }
                            else if (inputLine.StartsWith(srchTnsAdmin))
                            {
                                isSubKeyValueFound = true;
                                this.ConfiguratorTrace.Info(this._txtHelper.GetText("msgBoOraFound"));
                                this.ConfiguratorTrace.Info(inputLine);
                                strOraHome = inputLine.Substring(srchTnsAdmin.Length + 1).TrimEnd(new char[] { '"' }).Replace("\\\\", "\\");
                                // TNS_ADMIN already names the admin directory, so no subfolder is
                                // appended. When both lines are present, both directories receive
                                // the entry. The result of each call is logged inside
                                // AddOracleLinkPath but is not part of this method's return value.
                                strResult = AddOracleLinkPath(strOraHome, AdxAdmAdxInstall.AdxSadfsqCli);
                            }
                        }
                    }
                }
            }

            if (!isSubKeyValueFound)
            {
                this.ConfiguratorTrace.Error(this._txtHelper.GetText("errFindOraHomeBo"));
                return "ko";
            }

            this.ConfiguratorTrace.Info(this._txtHelper.GetText("msgEndBoAddLinkOra"));

            return "ok";
        }
        /// <summary>
        /// Fetches the remote tnsnames.ora into the temp directory when it exists, then writes back
        /// the old content plus a new entry. It returns "warn" and writes nothing if a line already
        /// starts with the dblink name. That prefix test also matches longer names that begin with
        /// it.
        /// </summary>
        private string AddOracleLinkPath(string pstrPath, ISadFsq psadfsqClient)
        {
            string brTnsAdminContent = "";
            string tnsEntry;
            string pubDbName = this._solBipublished.SelectSingleNode("/solutionbi/database/dblink").InnerText;
            string pubDbHost = this._solBipublished.SelectSingleNode("/solutionbi/database/host").InnerText;
            string pubDbPort = this._solBipublished.SelectSingleNode("/solutionbi/database/port").InnerText;
            string pubDbService = this._solBipublished.SelectSingleNode("/solutionbi/database/name").InnerText;
            string strResult;

            if (psadfsqClient.IsFileExist(pstrPath + "\\tnsnames.ora") == AdxServer.CST_RESPONSE_OK)
            {
                strResult = psadfsqClient.GetFile(pstrPath + "\\tnsnames.ora", ResourceHelper.GetTempDirectory(this.CfgConfig) + "\\tnsnames.ora");
                if (strResult != AdxServer.CST_RESPONSE_OK)
                {
                    this.ConfiguratorTrace.Error(this._txtHelper.GetText("errBoGetOraTns"));
                    this.ConfiguratorTrace.Error(pstrPath + "\\tnsnames.ora");
                    this.ConfiguratorTrace.Error(strResult);
                    return "ko";
                }
                using (var reader = new StreamReader(ResourceHelper.GetTempDirectory(this.CfgConfig) + "\\tnsnames.ora"))
                {
                    string inputLine = "";
                    while ((inputLine = reader.ReadLine()) != null)
                    {
                        if (inputLine.StartsWith(pubDbName))
                        {
                            this.ConfiguratorTrace.Warning(this._txtHelper.GetText("msgBoOraTnsFound"));
                            this.ConfiguratorTrace.Warning(pstrPath + "\\tnsnames.ora");
                            this.ConfiguratorTrace.Warning(inputLine);
                            return "warn";
                        }
                    }
                    // Rewinds after the line scan so the whole file can be read again and kept
                    // ahead of the appended entry.
                    reader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                    brTnsAdminContent = reader.ReadToEnd();
                }
            }

            // The entry is framed by blank lines. With dblink X, host h, port 1521 and name S, it
            // reads X = (DESCRIPTION = (ADDRESS_LIST = (ADDRESS = (PROTOCOL = TCP)(HOST = h)(PORT
            // = 1521))) (CONNECT_DATA = (SERVICE_NAME = S))), spread over several lines.
            tnsEntry = "" + "\r\n";
            tnsEntry = tnsEntry + pubDbName + " = " + "\r\n";
            tnsEntry = tnsEntry + "  (DESCRIPTION = " + "\r\n";
            tnsEntry = tnsEntry + "    (ADDRESS_LIST = " + "\r\n";
            tnsEntry = tnsEntry + "      (ADDRESS = (PROTOCOL = TCP)(HOST = " + pubDbHost + ")(PORT = " + pubDbPort + ")) " + "\r\n";
            tnsEntry = tnsEntry + "    ) " + "\r\n";
            tnsEntry = tnsEntry + "    (CONNECT_DATA = " + "\r\n";
            tnsEntry = tnsEntry + "      (SERVICE_NAME = " + pubDbService + ") " + "\r\n";
            tnsEntry = tnsEntry + "    ) " + "\r\n";
            tnsEntry = tnsEntry + "  ) " + "\r\n";
            tnsEntry = tnsEntry + "" + "\r\n";
            brTnsAdminContent = brTnsAdminContent + tnsEntry;

            // If no file existed before, the written file holds only the new entry. On failure,
            // the entry text is traced so it can be added by hand.
            strResult = psadfsqClient.PutFile(pstrPath + "\\tnsnames.ora", brTnsAdminContent, AdxServer.ENCODING_ISO_8859_1);
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                this.ConfiguratorTrace.Error(this._txtHelper.GetText("errBoputOraTns") + " : " + pstrPath + "\\tnsnames.ora");
                this.ConfiguratorTrace.Error(strResult);
                this.ConfiguratorTrace.Warning("Please edit file " + pstrPath + "\\tnsnames.ora manually and add this content : \r\n " + tnsEntry);
                return "ko";
            }

            return "ok";
        }

        /// <summary>
        /// Creates and connects the install admin client only when none exists yet. Once the field
        /// is set, later calls return OK without contacting the server again. A failure while
        /// building the client leaves the field null and returns NOK.
        /// </summary>
        protected string AdxAdminConnect()
        {
            if (this.AdxAdmAdxInstall == null)
            {
                IServer iserver;
                iserver = ServerProvider.GetServer(_xmlBusObj.SelectSingleNode("/module/component.busobj.servername").InnerText, this.CfgConfig);
                string strResult;
                try
                {
                    AdxAdmAdxInstall = ClientBuilder.NewAdxAdmin(iserver.GetHostName(),
                                                       iserver.GetPort(),
                                                       iserver.GetUser(),
                                                       iserver.GetPwd(), CfgConfig);
                }
                catch (Exception e)
                {
                    this.ConfiguratorTrace.Error(this._txtHelper.GetText("errConnectAdxAdmin"));
                    this.ConfiguratorTrace.Error(e.Message);
                    return AdxServer.CST_RESPONSE_NOK;
                }

                strResult = AdxAdmAdxInstall.Connect();
                if (strResult != AdxServer.CST_RESPONSE_OK)
                {
                    this.ConfiguratorTrace.Error(this._txtHelper.GetText("errConnectAdxAdmin"));
                    this.ConfiguratorTrace.Error(strResult);
                }

                return strResult;
            }
            return AdxServer.CST_RESPONSE_OK;
        }

        /// <summary>
        /// Registers an ODBC system data source for the published database on the install host,
        /// using the best SQL Server ODBC driver found there. It returns "warn" when no driver is
        /// found or the source name is already listed, "ko" on errors, and "ok" after a successful
        /// import.
        /// </summary>
        private String PubAddLinkSQLServer()
        {
            string strResult;
            strResult = AdxAdminConnect();
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            this.ConfiguratorTrace.Info(this._txtHelper.GetText("msgBeginBoAddLinkSql"));

            string strWinDir = AdxAdmAdxInstall.AdxdWhatCli.AskWhat("WINDIR");

            // The reply is an error message rather than a path when it starts with the common
            // error prefix. The path itself is needed to look up drivers.
            if (strWinDir.StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX))
            {
                this.ConfiguratorTrace.Error(this._txtHelper.GetText("errBoWinDirGet"));
                this.ConfiguratorTrace.Error(strWinDir);
                return "ko";
            }

            RequirementHelper.DriverVersion driverVer = RequirementHelper.GetBestSQLOdbcDriver(strWinDir, false, AdxAdmAdxInstall.AdxSadfsqCli, this.ConfiguratorTrace);
            
            if (driverVer == null)
            {
                this.ConfiguratorTrace.Warning("Error while verifying installed SQLServer ODBC Drivers on host " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + ". ");
                this.ConfiguratorTrace.Warning("One of these ODBC driver must be installed on your station : " + string.Join(", ", RequirementHelper.GetPreferredSQLOdbcDriverWin()) + " ");
                return "warn";
            }
            this.ConfiguratorTrace.Info("ODBC driver found: '" + driverVer.DriverName + "' on host '" + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + "' (PubAddLinkSQLServer)");

            var brOdbcVer = driverVer.DriverName;
            strWinDir = driverVer.Filename;
            // Backslashes are doubled because .reg string values escape them. For example,
            // C:\Win\x.dll becomes C:\\Win\\x.dll in the file.
            strWinDir = strWinDir.Replace("\\", "\\\\");

            var regKeysHive = new List<string>();
            string pubDbName = _solBipublished.SelectSingleNode("/solutionbi/database/dblink").InnerText;
            // The literal adds one escaped backslash, so the stored server becomes host\instance
            // once the registry file is imported.
            string pubDbHost = _solBipublished.SelectSingleNode("/solutionbi/database/host").InnerText + "\\\\";
            pubDbHost = pubDbHost + _solBipublished.SelectSingleNode("/solutionbi/database/instance").InnerText;
            var recregBoOdbcExist = false;

            strResult = BusobjCtrl.AdxTestRegistry(AdxAdmAdxInstall.AdxSadfsqCli, regKeysHive, "HKEY_LOCAL_MACHINE\\SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources", pubDbName, out recregBoOdbcExist, CfgConfig);
            // A failed existence check only warns. The import still runs, because the flag keeps
            // its false value.
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                this.ConfiguratorTrace.Warning(this._txtHelper.GetText("errBoGetOdbcList") + ": " + pubDbName);
                this.ConfiguratorTrace.Debug(strResult);
            }
            if (recregBoOdbcExist)
            {
                this.ConfiguratorTrace.Info(this._txtHelper.GetText("wngBoOdbcExist") + " : " + pubDbName);
                return "warn";
            }

            // The generated text lists the name under ODBC Data Sources with the driver
            // description, then creates a key named after the dblink holding the driver path,
            // server, database and LastUser.
            var regContentReg = "Windows Registry Editor Version 5.00\r\n";
            regContentReg = regContentReg + "\r\n";
            regContentReg = regContentReg + "[HKEY_LOCAL_MACHINE\\SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources]" + "\r\n";
            regContentReg = regContentReg + "\"" + pubDbName + "\"=\"" + brOdbcVer + "\"" + "\r\n";
            regContentReg = regContentReg + "\r\n";
            regContentReg = regContentReg + "[HKEY_LOCAL_MACHINE\\SOFTWARE\\ODBC\\ODBC.INI\\" + pubDbName + "]\r\n";
            regContentReg = regContentReg + "\"Driver\"=\"" + strWinDir + "\"" + "\r\n";
            regContentReg = regContentReg + "\"Server\"=\"" + pubDbHost + "\"" + "\r\n";
            regContentReg = regContentReg + "\"Database\"=\"" + _solBipublished.SelectSingleNode("/solutionbi/database/name").InnerText + "\"" + "\r\n";
            regContentReg = regContentReg + "\"LastUser\"=\"sa\"" + "\r\n";

            // The import is requested for the 64-bit registry view.
            strResult = BusobjCtrl.AdxRegistryImport(AdxAdmAdxInstall.AdxSadfsqCli, regContentReg, ModuleCtrl.Architecture.Bit64x, CfgConfig);
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                this.ConfiguratorTrace.Error(this._txtHelper.GetText("errBoPutOdbc"));
                this.ConfiguratorTrace.Error(strResult);
                return "ko";
            }

            this.ConfiguratorTrace.Info(this._txtHelper.GetText("msgEndBoAddLinkSql") + ": \"" + pubDbName + "\", \"" + brOdbcVer + "\"");

            return "ok";
        }

        /// <summary>
        /// Reads the publish file from the component directory and passes it to PublishSolutions. A
        /// missing file counts as nothing to update and returns "ok". Read failures and XML that
        /// fails to parse return "ko".
        /// </summary>
        public string UpdateSolutionpubs()
        {
            string strResult;

            strResult = AdxAdminConnect();
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            this.ConfiguratorTrace.Info(this._txtHelper.GetText("msgBeginMajSolsPub"));

            String strCompPubLocation = _xmlBusObj.SelectSingleNode("/module/component.busobj.path").InnerText + this.AdxAdmAdxInstall.PfSeparator + BusObjCST.CST_PUBLISH_FILENAME;
            if (AdxAdmAdxInstall.AdxSadfsqCli.IsFileExist(strCompPubLocation) != AdxServer.CST_RESPONSE_OK)
            {
                this.ConfiguratorTrace.Info(this._txtHelper.GetText("msgPubsFileNotExist"));
                return "ok";
            }
            this.ConfiguratorTrace.Info(this._txtHelper.GetText("msgLoadPubsFile"));

            byte[] contentStream;

            strResult = AdxAdmAdxInstall.AdxSadfsqCli.GetFile(strCompPubLocation, out contentStream);
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                this.ConfiguratorTrace.Error(this._txtHelper.GetText("errLoadPubFile"));
                this.ConfiguratorTrace.Error(strResult);
                return "ko";

            }

            XmlDocument xmldoc = new XmlDocument();
            try
            {
                xmldoc.Load(new MemoryStream(contentStream));
            }
            catch (Exception e)
            {
                this.ConfiguratorTrace.Error(this._txtHelper.GetText("errInvalidXml"));
                this.ConfiguratorTrace.Error(e.Message);
                return "ko";
            }

            // Iterate to solutions publishing
            string strResultXECD;
            strResultXECD = this.PublishSolutions(xmldoc);
            this.ConfiguratorTrace.Info(this._txtHelper.GetText("msgEndMajSolsPub"));
            return strResultXECD;

        }
        /// <summary>
        /// For each solution node (attributes id, host and path are read), this connects to its
        /// host, loads solution.xml and finds the component that matches this module by name, type,
        /// family and full host name. It then overwrites that component from _xmlBusObj and saves
        /// the solution. Processing stops at the first failure and returns "ko"; solutions already
        /// saved keep their changes.
        /// </summary>
        private string PublishSolutions(XmlDocument xmlPub)
        {
            var solOverralResult = "ok";

            var nodeList = xmlPub.SelectNodes("/boworld/data/solutions/solution");
            foreach (XmlNode nodeSolution in nodeList)
            {
                this.ConfiguratorTrace.Info(this._txtHelper.GetText("msgLoadSolutionFile") + " (" + nodeSolution.Attributes["id"].InnerText + ")");

                IServer iserver;
                iserver = ServerProvider.GetServer(nodeSolution.Attributes["host"].InnerText, this.CfgConfig);
                try
                {
                    // A separate admin client per solution host. It is closed and cleared at the
                    // end of each iteration and on the failures that occur after connecting.
                    AdxAdmSolution = ClientBuilder.NewAdxAdmin(iserver.GetHostName(),
                                                   iserver.GetPort(),
                                                   iserver.GetUser(),
                                                   iserver.GetPwd(), CfgConfig);
                }
                catch (Exception e)
                {
                    this.ConfiguratorTrace.Error(this._txtHelper.GetText("errConnectAdxAdmin") + " - (" + iserver.GetHostName() + ")");
                    this.ConfiguratorTrace.Error(e.Message);
                    solOverralResult = "ko";
                    break;
                }

                string solXECResult;
                solXECResult = AdxAdmSolution.Connect();
                if (solXECResult != AdxServer.CST_RESPONSE_OK)
                {
                    this.ConfiguratorTrace.Error(this._txtHelper.GetText("errConnectAdxAdmin") + " - (" + iserver.GetHostName() + ")");
                    // An empty password usually means no stored credentials for that host, so the
                    // trace tells the user to open a session there.
                    if (string.IsNullOrEmpty(iserver.GetPwd()))
                    {
                        this.ConfiguratorTrace.Warning("You need to authenticate and open a session on host " + iserver.GetHostName() + " to continue please.");
                    }
                    this.ConfiguratorTrace.Error(solXECResult);
                    solOverralResult = "ko";
                    break;
                }

                String strPathCpnt;
                strPathCpnt = nodeSolution.Attributes["path"].InnerText;
                strPathCpnt = strPathCpnt + AdxAdmSolution.PfSeparator + "solution.xml";
                solXECResult = AdxAdmSolution.AdxSadfsqCli.GetFile(strPathCpnt, out byte[] contentCpntStream);
                if (solXECResult != AdxServer.CST_RESPONSE_OK)
                {
                    this.ConfiguratorTrace.Error(this._txtHelper.GetText("errCanGetSolution"));
                    this.ConfiguratorTrace.Error(solXECResult);
                    AdxAdmSolution.Close();
                    AdxAdmSolution = null;
                    solOverralResult = "ko";
                    break;
                }

                XmlDocument xmldocCpnt;
                xmldocCpnt = new XmlDocument();
                try
                {                   
                    xmldocCpnt.Load(new MemoryStream(contentCpntStream));
                }
                catch (Exception e)
                {
                    this.ConfiguratorTrace.Error(this._txtHelper.GetText("errInvalidXml"));
                    this.ConfiguratorTrace.Error(e.Message);
                    AdxAdmSolution.Close();
                    AdxAdmSolution = null;
                    solOverralResult = "ko";
                    break;
                }

                CAdxSolution solution;
                solution = new CAdxSolution(CfgConfig);
                solution.FromXml(xmldocCpnt);

                var solCpntTmp = new CAdxSolution(CfgConfig);
                solCpntTmp.FromXml(xmldocCpnt);

                CAdxComponent cpntCib;
                cpntCib = new CAdxComponent(_xmlBusObj, CfgConfig);
                IAdxComponent cpntSol;
                cpntSol = null;
                foreach (IAdxComponent cpntX in solution.Components)
                {
                    // Host names are compared in full form, so a short name and a fully qualified
                    // name of the same server still match.
                    if (cpntX.Name == cpntCib.Name
                        && cpntX.Type == cpntCib.Type
                        && cpntX.Family == cpntCib.Family
                        && Server.GetFullHostName(cpntX.ServerName, CfgConfig) == Server.GetFullHostName(cpntCib.ServerName, CfgConfig))
                    {
                        cpntSol = cpntX;
                        break;
                    }
                }

                if (cpntSol == null)
                {
                    this.ConfiguratorTrace.Error(this._txtHelper.GetText("errComponentNotFound") + ": " + cpntCib.Family);
                    AdxAdmSolution.Close();
                    AdxAdmSolution = null;
                    solOverralResult = "ko";
                    break;
                }

                // Copies the module settings into the solution's component object before the whole
                // solution is saved.
                cpntSol.FromXml(_xmlBusObj);

                solXECResult = BusobjCtrl.SaveSolutionXmlAndJson(solution, CfgConfig);
                if (solXECResult != AdxServer.CST_RESPONSE_OK)
                {
                    this.ConfiguratorTrace.Error(this._txtHelper.GetText("errSaveSolution") + "\n" + solXECResult);
                    AdxAdmSolution.Close();
                    AdxAdmSolution = null;
                    solOverralResult = "ko";
                    break;
                }

                AdxAdmSolution.Close();
                AdxAdmSolution = null;

            }

            return solOverralResult;
        }
        /// <summary>
        /// Loads the install record from the install host, finds the BUSOBJ component whose name
        /// equals the module's name attribute, and refreshes it from the module XML. For config it
        /// sets installstatus to active and for unconfig to idle, then writes the whole install
        /// record back.
        /// </summary>
        public string UpdateAdxInstall()
        {
            string strResult;

            strResult = AdxAdminConnect();
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            this.ConfiguratorTrace.Info(this._txtHelper.GetText("msgBeginAdxInsUpdate"));

            CAdxInstall adxInstall;
            strResult = AdxAdmAdxInstall.GetAdxInstall(out adxInstall);
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                this.ConfiguratorTrace.Error(this._txtHelper.GetText("errCanGetAdxInstall"));
                this.ConfiguratorTrace.Error(strResult);
                return "ko";
            }

            IAdxComponent cpnt = null;
            string busobj_name = _xmlBusObj.SelectSingleNode("/module").Attributes["name"].InnerText;
            // No break, so if several components match, the last one in the list is used.
            foreach (IAdxComponent cpntX in adxInstall.Components)
            {
                if (cpntX.Name == busobj_name && cpntX.Family == "BUSOBJ")
                {
                    cpnt = cpntX;
                }
            }
            if (cpnt == null)
            {
                this.ConfiguratorTrace.Error(this._txtHelper.GetText("errCompNotFoundAdxInstall"));
                this.ConfiguratorTrace.Error(strResult);
                return "ko";
            }

            var xmldoc = new XmlDocument();
            // Copies the module node into a standalone document so the component reads XML rooted
            // at module.
            xmldoc.LoadXml(_xmlBusObj.SelectSingleNode("/module").OuterXml);
            cpnt.FromXml(xmldoc);

            if (this.StrCommand == CST_COMMAND_CONFIG)
            {
                cpnt.Set("component.busobj.installstatus", "active");
            }
            else if (this.StrCommand == CST_COMMAND_UNCONFIG)
            {
                cpnt.Set("component.busobj.installstatus", "idle");
            }

            // Recompute configuration
            _xmlBusObj = cpnt.ToXml();

            // cpnt was taken from adxInstall.Components, and the whole install object is sent back
            // in a single call.
            strResult = AdxAdmAdxInstall.SetAdxInstall(adxInstall);
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                this.ConfiguratorTrace.Error(this._txtHelper.GetText("errPutAdxInstall"));
                this.ConfiguratorTrace.Error(strResult);
                return "ko";
            }

            this.ConfiguratorTrace.Info(this._txtHelper.GetText("msgEndAdxInsUpdate"));

            return "ok";
        }
        #endregion
    }
}
