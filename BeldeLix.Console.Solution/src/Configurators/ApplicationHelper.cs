using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.Solution.Configurators
{
    /// <summary>
    /// Class to do some specific things for the Application component: setup, deletion, web
    /// publication and folder import
    /// </summary>
    public class ApplicationHelper : ConfiguratorHelper
    {
        /// <summary>
        /// Command running a program (program:entry point) of a folder in batch mode with the
        /// runtime of the solution: {0} folder, {1} language, {2} program.
        /// </summary>
        private const string CST_BATCH_PROGRAM_COMMAND = "lornetro -b {0} -l {1} -p {2}";

        /// <summary>
        /// Markers of the block written in httpd.conf for the solution publication.
        /// </summary>
        private const string CST_HTTP_ALIAS_START = "#A_D_O_N_I_X_ALIAS_START ";
        private const string CST_HTTP_ALIAS_END = "#A_D_O_N_I_X_ALIAS_END ";
        private const string CST_HTTP_MPM_START = "#A_D_O_N_I_X_MPM_START";
        private const string CST_HTTP_MPM_END = "#A_D_O_N_I_X_MPM_END";

        /// <summary>
        /// Event fired when progress file is changed
        /// </summary>
        public event EventHandler ProgressChanged;

        /// <summary>
        /// Replaced by a new document on each CreateProgressFile call
        /// </summary>
        public XmlDocument Xmlprogress { get; private set; }

        private int _nCurrStep = 0;
        private string[] _lstStepState = new string[0];
        private string[] _lstStepText = new string[0];

        //Modes (command line switches)
        public bool BAdxMain { get; set; }          // /MAIN /FULL : main application setup
        public bool BImportFolder { get; set; }     // /IMPFLD /IMPFLDDEF : folder import
        public bool ConfigureHttp { get; set; }     // web publication server configuration
        public bool GenerateScripts { get; set; }   // application setup
        public bool BValfil { get; set; }           // tables validation / data loading
        public bool BUpdate { get; set; }           // application in UPDATE status
        public bool NoSVGData { get; set; }         // import the structure only
        public bool Histo { get; set; }             // history folder requested
        public bool ModeTest { get; set; }
        public bool NoSupervisorInit { get; set; }
        public bool UseDBImport { get; set; }       // data read from database dump files
        public bool OriginalSize { get; set; }      // tables sizes from the srf files
        public bool DoView { get; set; }            // history folder run
        public string AdxFicParams { get; set; }    // parameter file given after /MAIN

        //Servers
        public string RuntimeServer { get; set; }
        public IServer FolderRuntimeServer { get; set; }
        public string RuntimePlatform { get; set; }
        public IAdxAdmin AdxAdmAdxRuntime { get; set; }
        public string DatabaseServer { get; set; }
        public IServer DbReqSrv { get; set; }
        public string DatabaseName { get; set; }

        //Solution and application
        public string SolutionLabel { get; set; }
        public string SolutionComment { get; set; }
        public string FolderdName { get; set; }
        public string FldType { get; set; }
        public string Product { get; set; }
        public string ApacheDir { get; set; }
        public string HttpUncPath { get; set; }

        //Database
        public bool DbManualConf { get; set; }
        public string DbStatus { get; set; }
        public string OraDirDat { get; set; }
        public string SqlInstance { get; set; }
        public string SqlInternalPwd { get; set; }

        //Folder import
        public string FoldernameToImport { get; set; }  // folder to import
        public string FolderImportData { get; set; }    // SVG directory of the folder
        public string FolderFullPath { get; set; }      // SVG directory given as absolute path
        public string ImpOraSizDat { get; set; }        // data size
        public string ImpOraSizIdx { get; set; }        // index size
        public string SqlOtherFileGroup { get; set; }
        public string LornetroUser { get; set; }
        public string LornetroPasswd { get; set; }
        public string ReferenceFolder { get; set; }
        public string DosCop { get; set; }
        public string DosDos { get; set; }              // new folder name
        public string FolderHistory { get; set; }       // new history folder name
        public bool SvgDel { get; set; }
        public bool HistoOnly { get; set; }
        public bool MultiThreadsMode { get; set; }
        public int NumberOfThreads { get; set; }

        /// <summary>
        /// Progress file path
        /// </summary>
        public string ProgressFile { get; set; }

        public MonitoredMemoryTrace Tra { get; private set; }

        private string _applicationPath;

        public ApplicationHelper(MonitoredMemoryTrace Tr, ModuleCtrl pCtrl, ref Config pCfg)
        {
            Tra = Tr;
            Ctrl = pCtrl;
            Cfg = pCfg;
        }

        /// <summary>
        /// Generate XML Document for stock the progress bar compoments, and writes it to
        /// ProgressFile when it is set
        /// </summary>
        public void CreateProgressFile()
        {
            StringBuilder strBuff = new StringBuilder("<progress><header><title/><endtime/></header>");
            for (int iCpt = 0; iCpt < _lstStepState.Length; iCpt++)
            {
                strBuff.Append("<step>");
                strBuff.Append("<task>" + System.Security.SecurityElement.Escape(_lstStepText[iCpt]) + "</task>");
                strBuff.Append("<status>" + _lstStepState[iCpt] + "</status>");
                strBuff.Append("</step>");
            }
            strBuff.Append("</progress>");
            XmlDocument xmlResu = new XmlDocument();
            xmlResu.LoadXml(strBuff.ToString());
            Xmlprogress = xmlResu;
            if (!string.IsNullOrEmpty(ProgressFile))
            {
                xmlResu.Save(ProgressFile);
            }
            ProgressChanged?.Invoke(this, EventArgs.Empty);
        }

        private void InitSteps(List<string> steps)
        {
            _lstStepText = steps.ToArray();
            _lstStepState = new string[steps.Count];
            for (int iCpt = 0; iCpt < steps.Count; iCpt++)
            {
                _lstStepState[iCpt] = "wait";
            }
            _nCurrStep = 0;
            CreateProgressFile();
        }

        /// <summary>
        /// Runs the current step. "OK" marks it ok and "WNG_..." marks it warn; anything else marks
        /// it ko and throws, so the later steps never run.
        /// </summary>
        private void RunStep(Func<string> step)
        {
            _lstStepState[_nCurrStep] = "run";
            CreateProgressFile();
            string res = step();
            if (Strings.UCase(res) == "OK")
            {
                _lstStepState[_nCurrStep] = "ok";
            }
            else if (IsStatusWarning(res))
            {
                _lstStepState[_nCurrStep] = "warn";
            }
            else
            {
                _lstStepState[_nCurrStep] = "ko";
                CreateProgressFile();
                throw new ApplicationException(res);
            }
            CreateProgressFile();
            _nCurrStep++;
        }

        //-----------------  LECTURE DES FICHIERS DE L'INSTALLATION ------------------------

        /// <summary>
        /// Reads solution.xml on the solution server and takes the application information from it
        /// </summary>
        public string ReadSolutionXml()
        {
            ISadFsq sadfsq = AdxAdmSolution?.AdxSadfsqCli;
            if (sadfsq == null)
            {
                Tra.Error("No administration connection to " + AdxSolution.Server + ". (LibAdm.ReadSolutionXml)");
                return "ERR_NO_ADXADMIN_FOUND";
            }
            XmlDocument xmlSolution = ConfigReadWriteHelper.ReadSolutionXml(AdxSolution.ConfigPath, AdxSolution.Server, sadfsq, false);
            if (xmlSolution == null || AdxSolution.FromXml(xmlSolution) == null)
            {
                Tra.Error("Cannot read solution.xml in " + AdxSolution.ConfigPath + " on " + sadfsq.GetHostName() + ". (LibAdm.ReadSolutionXml)");
                return "ERR_FILE_SOLUTION_NOT_FOUND";
            }

            IAdxComponent appli = AdxSolution.ComponentApplication;
            if (appli == null)
            {
                Tra.Error("No application in solution " + AdxSolution.Name + ". (LibAdm.ReadSolutionXml)");
                return "ERR_APPLICATION_NOT_IN_SOLUTION";
            }
            SolutionName = AdxSolution.Name;
            SolutionLabel = AdxSolution.Label;
            SolutionComment = AdxSolution.Comment;
            _applicationPath = appli.Path;
            Product = appli.Type;

            // The main folder is the last segment of flddirmain, in upper case
            string flddirmain = appli.GetStringValue("application.folders.flddirmain");
            if (!string.IsNullOrEmpty(flddirmain))
            {
                int iIndex = flddirmain.LastIndexOf(sadfsq.PfSeparator);
                ParentFldNameMain = Strings.UCase(Strings.Right(flddirmain, Strings.Len(flddirmain) - iIndex - 1));
            }

            if (string.IsNullOrEmpty(ApacheDir))
            {
                ApacheDir = appli.GetStringValue("application.http.apachedir");
            }
            if (string.IsNullOrEmpty(HttpHostPublic))
            {
                HttpHostPublic = appli.GetStringValue("application.http.hostnamepublic");
            }
            if (string.IsNullOrEmpty(HttpPortPublic))
            {
                HttpPortPublic = appli.GetStringValue("application.http.portpublic");
            }
            if (string.IsNullOrEmpty(HttpUncPath))
            {
                HttpUncPath = appli.GetStringValue("application.http.uncx3path");
            }

            if (AdxSolution.ComponentDatabase != null)
            {
                DbType = AdxSolution.ComponentDatabase.Type;
                if (string.IsNullOrEmpty(DatabaseServer))
                {
                    DatabaseServer = AdxSolution.ComponentDatabase.ServerName;
                }
            }
            return "OK";
        }

        /// <summary>
        /// Reads adxinstalls.xml on the server and takes the information of the component of the
        /// family. With a type (e.g. "main"), only a component of that type matches.
        /// </summary>
        public string ReadAdxInstallsXml(IServer srv, string name, string family, string type = null)
        {
            // The database server and name are not known for a drop: the solution ones are taken
            if (Strings.UCase(family) == "DATABASE" && AdxSolution?.ComponentDatabase != null)
            {
                srv = srv ?? ServerProvider.GetServer(AdxSolution.ComponentDatabase.ServerName, Cfg);
                name = name ?? AdxSolution.ComponentDatabase.Name;
            }

            IAdxAdmin adxAdmin = GetAdxAdmin(srv, family, out bool owned);
            if (adxAdmin == null)
            {
                return "ERR_NO_ADXADMIN_FOUND";
            }
            try
            {
                string strResult = adxAdmin.GetAdxInstall(out CAdxInstall adxInst);
                if (strResult != AdxServer.CST_RESPONSE_OK)
                {
                    Tra.Error("Error when reading adxinstalls.xml on " + adxAdmin.GetHostName() + " : " + strResult + ". (LibAdm.ReadAdxInstallsXml)");
                    return "ERR_FILE_ADXINSTALLS_NOT_FOUND";
                }

                IAdxComponent comp = FindComponent(adxInst, name, family, type) ?? FindComponent(adxInst, GetSolutionComponentName(family), family, type);
                if (comp == null)
                {
                    Tra.Error("Component " + family + " '" + name + "' not found in adxinstalls.xml on " + adxAdmin.GetHostName() + ". (LibAdm.ReadAdxInstallsXml)");
                    return "ERR_MODULE_NOT_FOUND";
                }

                switch (Strings.UCase(family))
                {
                    case "APPLICATION":
                        _applicationPath = comp.Path;
                        Product = comp.Type;
                        break;
                    case "DATABASE":
                        DbDir = comp.Path;
                        if (string.IsNullOrEmpty(DbType))
                        {
                            DbType = comp.Type;
                        }
                        break;
                    case "RUNTIME":
                        AdxRuntimeDir = comp.Path;
                        AdxRuntimeType = comp.Type;
                        RuntimeVersion = comp.Version;
                        AdxRuntimePort = comp.GetStringValue("runtime.adxd.adxport");
                        if (string.IsNullOrEmpty(RuntimePlatform))
                        {
                            RuntimePlatform = comp.GetStringValue("component.runtime.platform");
                        }
                        break;
                }
                return "OK";
            }
            finally
            {
                if (owned)
                {
                    adxAdmin.Close();
                }
            }
        }

        /// <summary>
        /// Registers the application in adxinstalls.xml on the server: active after a setup, idle
        /// after a drop.
        /// </summary>
        public string UpdateAdxInstallsXml(IServer srv, string name, string family, string product)
        {
            IAdxAdmin adxAdmin = GetAdxAdmin(srv, family, out bool owned);
            if (adxAdmin == null)
            {
                return "ERR_NO_ADXADMIN_FOUND";
            }
            try
            {
                string strResult = adxAdmin.GetAdxInstall(out CAdxInstall adxInst);
                if (strResult != AdxServer.CST_RESPONSE_OK)
                {
                    Tra.Error("Error when adding module : " + strResult + ". (LibAdm.UpdateAdxInstallsXml)");
                    return strResult;
                }

                XmlDocument xmlComposant = Strings.UCase(family) == "RUNTIME" ? XmlComposantRuntime : XmlComposantApplication;
                IAdxComponent comp = FindComponent(adxInst, name, family, product)
                    ?? FindComponent(adxInst, xmlComposant?.DocumentElement.GetAttribute("name"), family, product);
                if (comp == null)
                {
                    Tra.Error("Error : Component not Found . (LibAdm.UpdateAdxInstallsXml)");
                    return "KO";
                }
                if (xmlComposant != null)
                {
                    comp.FromXml(xmlComposant);
                }
                comp.Status = DropSolution ? CAdxComponentStatus.IDLE : CAdxComponentStatus.ACTIVE;

                strResult = adxAdmin.SetAdxInstall(adxInst);
                if (strResult != AdxServer.CST_RESPONSE_OK)
                {
                    Tra.Error("Error when sending file adxinstalls.xml : " + strResult + ". (LibAdm.UpdateAdxInstallsXml)");
                    return strResult;
                }
                return AdxServer.CST_RESPONSE_OK;
            }
            finally
            {
                if (owned)
                {
                    adxAdmin.Close();
                }
            }
        }

        /// <summary>
        /// Writes the application component, with its new status, in solution.xml and solution.json
        /// </summary>
        public string GenSolutionXml()
        {
            if (!string.IsNullOrEmpty(Status))
            {
                XmlNode statusNode = XmlComposantApplication.SelectSingleNode("/module/component.application.installstatus");
                if (statusNode != null)
                {
                    statusNode.InnerText = Status;
                }
            }
            Tra.Debug("Updating application component " + XmlComposantApplication.DocumentElement.GetAttribute("name") + " in solution.xml.");
            AdxSolution.UpdateApplicationComponent(XmlComposantApplication);

            string strResult = Ctrl.SaveSolutionXmlAndJson(AdxSolution, Cfg);
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                Tra.Error("Error while sending solution.xml to " + AdxSolution.Server + " : " + strResult + ". (LibAdm.GenSolutionXml)");
                return strResult ?? "KO";
            }
            Tra.Info("File solution.xml sent on " + AdxSolution.Server + ".");
            return "OK";
        }

        /// <summary>
        /// Deletes solution.xml on the solution server
        /// </summary>
        public string DelSolutionXml()
        {
            ISadFsq sadfsq = AdxAdmSolution?.AdxSadfsqCli;
            if (sadfsq == null)
            {
                return "ERR_NO_ADXADMIN_FOUND";
            }
            string solutionFile = AdxSolution.ConfigPath + sadfsq.PfSeparator + "solution.xml";
            string strResult = sadfsq.DelFile(solutionFile);
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                Tra.Error("Error when deleting " + solutionFile + " on " + sadfsq.GetHostName() + " : " + strResult + ". (LibAdm.DelSolutionXml)");
                return strResult;
            }
            Tra.Info("File " + solutionFile + " deleted on " + sadfsq.GetHostName() + ".");
            return "OK";
        }

        //-----------------  CONFIGURATION DE L'APPLICATION ------------------------

        /// <summary>
        /// Application setup (tables validation of the main folder, web publication) or deletion.
        /// A failed step throws.
        /// </summary>
        public string ConfigureApplication()
        {
            List<string> steps = new List<string>();
            bool unpublish = DropSolution && !string.IsNullOrEmpty(ApacheDir);
            bool validation = !DropSolution && GenerateScripts && BValfil;
            if (unpublish)
            {
                steps.Add("Web server unpublishing");
            }
            if (validation)
            {
                steps.Add("Scripts generation");
                steps.Add("Folder " + GetMainFolderName() + " validation");
            }
            if (!DropSolution && ConfigureHttp)
            {
                steps.Add("Web server configuration");
            }
            InitSteps(steps);

            string script = null;
            if (unpublish)
            {
                RunStep(() => ConfigureHttpServer(false));
            }
            if (validation)
            {
                RunStep(() => GenerateValidationScript(GetMainFolderName(), GetApplicationPath() + GetSep() + GetMainFolderName() + GetSep() + "FIL", false, out script));
                RunStep(() => RunScript(script));
            }
            if (!DropSolution && ConfigureHttp)
            {
                RunStep(() => ConfigureHttpServer(true));
            }
            return "OK";
        }

        /// <summary>
        /// Folder import: the tables of the SVG directory of the folder are created in the
        /// database, then loaded with their data unless only the structure is wanted.
        /// </summary>
        public string ImportFolder()
        {
            // With /VIEW the folder is the history folder, built from its own SVG directory
            string newFolder = FoldernameToImport;
            string svgDir = !string.IsNullOrEmpty(FolderFullPath)
                ? FolderFullPath
                : GetApplicationPath() + GetSep() + newFolder + GetSep() + FolderImportData;

            InitSteps(new List<string> { "Scripts generation", "Folder " + newFolder + " import" });
            string script = null;
            try
            {
                RunStep(() => GenerateValidationScript(newFolder, svgDir, !NoSVGData, out script));
                RunStep(() => RunScript(script));
            }
            catch (ApplicationException e)
            {
                return e.Message;
            }
            Tra.Info("Folder " + newFolder + " imported from " + svgDir + ".");
            return "OK";
        }

        /// <summary>
        /// Runs a program (program:entry point) on the folder ParentFldNameMain with the runtime.
        /// Returns -1 on error, 1 on warning, 0 otherwise.
        /// </summary>
        public int InitConsole(string language, string programName)
        {
            ISadFsq sadfsq = GetRuntimeSadfsq(out bool owned);
            if (sadfsq == null)
            {
                return -1;
            }
            try
            {
                string command = GetEnvCommand(sadfsq) + string.Format(CST_BATCH_PROGRAM_COMMAND, ParentFldNameMain, language, programName) + sadfsq.PfBreakRow;
                Tra.Info("Launching " + programName + " on folder " + ParentFldNameMain + ", server " + sadfsq.GetHostName() + ".");
                sadfsq.SetLongTimeout();
                string strResult = sadfsq.RunCmd(command, out string stdOut, out string stdErr);
                sadfsq.SetDefaultTimeout();
                if (!string.IsNullOrEmpty(stdOut))
                {
                    Tra.Info(stdOut);
                }
                if (strResult != AdxServer.CST_RESPONSE_OK)
                {
                    Tra.Error("Error when launching " + programName + " : " + strResult + Config.LocalPlatformBr + stdErr);
                    return -1;
                }
                if (!string.IsNullOrEmpty(stdErr))
                {
                    Tra.Warning(stdErr);
                    return 1;
                }
                return 0;
            }
            finally
            {
                if (owned)
                {
                    sadfsq.Close();
                }
            }
        }

        /// <summary>
        /// Help text for an error telling that the PowerShell module SqlServer is missing; empty
        /// for any other error.
        /// </summary>
        public static string RequireSQLModuleFriendlyMesg(string error, XmlDocument runtimeXml, SolutionHelper solutionHelper, ISadFsq sadfsqCli)
        {
            if (string.IsNullOrEmpty(error)
                || (error.IndexOf("Invoke-Sqlcmd", StringComparison.InvariantCultureIgnoreCase) < 0
                    && error.IndexOf("SqlServer", StringComparison.InvariantCultureIgnoreCase) < 0))
            {
                return string.Empty;
            }
            string powerShellPath = sadfsqCli?.PowerShellCorePath;
            if (string.IsNullOrEmpty(powerShellPath))
            {
                powerShellPath = runtimeXml?.SelectSingleNode("/module/runtime.powershell.path")?.InnerText;
            }
            return "The PowerShell module 'SqlServer' is required by '" + powerShellPath + "' on server " + sadfsqCli?.GetHostName()
                + " to reach the database " + solutionHelper?.AdxSolution?.ComponentDatabase?.ServerName + "." + Config.LocalPlatformBr
                + "Please install it (PowerShell command: Install-Module -Name SqlServer) and launch the configuration again." + Config.LocalPlatformBr;
        }

        //-----------------  METHODES PRIVEES ------------------------

        /// <summary>
        /// The administration client already connected to the server of the family, or a new one
        /// (owned, to be closed by the caller) when the server is another one.
        /// </summary>
        private IAdxAdmin GetAdxAdmin(IServer srv, string family, out bool owned)
        {
            owned = false;
            IAdxAdmin known;
            switch (Strings.UCase(family))
            {
                case "DATABASE":
                    known = AdxAdmAdxDatabase;
                    break;
                case "RUNTIME":
                    known = AdxAdmAdxRuntime ?? AdxAdmAdxInstall;
                    break;
                default:
                    known = AdxAdmAdxInstall;
                    break;
            }
            if (srv == null || (known != null && CAdxSolution.CompareServerNames(known.GetHostName(), srv.GetHostName())))
            {
                return known;
            }

            IAdxAdmin adxAdmin = ClientBuilder.NewAdxAdmin(srv, Cfg);
            string strResult = adxAdmin.Connect();
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                Tra.Error("Cannot connect to the administration of " + srv.GetHostName() + " : " + strResult + ".");
                adxAdmin.Close();
                return null;
            }
            owned = true;
            return adxAdmin;
        }

        private static IAdxComponent FindComponent(CAdxInstall adxInst, string name, string family, string type)
        {
            if (adxInst == null || string.IsNullOrEmpty(name))
            {
                return null;
            }
            foreach (IAdxComponent comp in adxInst.Components)
            {
                if (SolutionHelper.AreEqualsIC(comp.Family, family)
                    && SolutionHelper.AreEqualsIC(comp.Name, name)
                    && (string.IsNullOrEmpty(type) || SolutionHelper.AreEqualsIC(comp.Type, type)))
                {
                    return comp;
                }
            }
            return null;
        }

        private string GetSolutionComponentName(string family)
        {
            switch (Strings.UCase(family))
            {
                case "APPLICATION":
                    return AdxSolution?.ComponentApplication?.Name;
                case "DATABASE":
                    return AdxSolution?.ComponentDatabase?.Name;
                default:
                    return AdxRuntimeName;
            }
        }

        /// <summary>
        /// The file client of the runtime server: the one of the configurator, or a new one (owned)
        /// </summary>
        private ISadFsq GetRuntimeSadfsq(out bool owned)
        {
            owned = false;
            if (AdxAdmAdxRuntime?.AdxSadfsqCli != null)
            {
                return AdxAdmAdxRuntime.AdxSadfsqCli;
            }
            string serverName = AdxRuntimeHostname ?? RuntimeServer;
            ISadFsq sadfsq = ClientBuilder.NewSadfsq(FolderRuntimeServer ?? ServerProvider.GetServer(serverName, Cfg), Cfg);
            string strResult = sadfsq.Connect();
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                Tra.Error("Cannot connect to " + serverName + " : " + strResult + ".");
                sadfsq.Close();
                return null;
            }
            owned = true;
            return sadfsq;
        }

        private string GetRuntimeDir()
        {
            if (!string.IsNullOrEmpty(AdxRuntimeDir))
            {
                return AdxRuntimeDir;
            }
            string path = XmlComposantRuntime?.SelectSingleNode("/module/component.runtime.path")?.InnerText;
            if (string.IsNullOrEmpty(path) && AdxSolution != null)
            {
                path = (AdxSolution.GetComponentRuntime(AdxRuntimeName, AdxRuntimeHostname, "MAIN") ?? AdxSolution.DefaultMainRuntimeComponent)?.Path;
            }
            return path;
        }

        private string GetApplicationPath()
        {
            return _applicationPath
                ?? XmlComposantApplication?.SelectSingleNode("/module/component.application.path")?.InnerText
                ?? AdxSolution?.ComponentApplication?.Path;
        }

        private string GetMainFolderName()
        {
            if (string.IsNullOrEmpty(ParentFldNameMain))
            {
                string flddirmain = XmlComposantApplication?.SelectSingleNode("/module/application.folders.flddirmain")?.InnerText;
                if (!string.IsNullOrEmpty(flddirmain))
                {
                    ParentFldNameMain = Strings.UCase(flddirmain.Substring(flddirmain.LastIndexOfAny(new[] { '/', '\\' }) + 1));
                }
            }
            return ParentFldNameMain;
        }

        private string GetSep()
        {
            return Strings.UCase(RuntimePlatform) == ConfigCST.CST_UNIX ? "/" : "\\";
        }

        /// <summary>
        /// First lines of a command run in the runtime environment
        /// </summary>
        private string GetEnvCommand(ISadFsq sadfsq)
        {
            return sadfsq.Platform == ConfigCST.CST_UNIX
                ? ". " + GetRuntimeDir() + "/.profile" + sadfsq.PfBreakRow
                : "Call " + GetRuntimeDir() + "\\bin\\env.bat" + sadfsq.PfBreakRow;
        }

        /// <summary>
        /// Names (without extension) of the .srf files of a directory on the runtime server
        /// </summary>
        private string ListTables(ISadFsq sadfsq, string directory, List<string> tables)
        {
            string command = sadfsq.Platform == ConfigCST.CST_UNIX
                ? "ls -1 \"" + directory + "\""
                : "dir /b \"" + directory + "\\*.srf\"";
            string strResult = sadfsq.RunCmd(command, out string stdOut, out string stdErr);
            if (strResult != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(stdErr))
            {
                Tra.Error("Cannot list the tables of " + directory + " on " + sadfsq.GetHostName() + " : " + strResult + Config.LocalPlatformBr + stdErr);
                return "ERR_FILE_NOT_FOUND";
            }
            foreach (string line in (stdOut ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string file = line.Trim();
                if (file.EndsWith(".srf", StringComparison.InvariantCultureIgnoreCase))
                {
                    tables.Add(file.Substring(0, file.Length - 4));
                }
            }
            if (tables.Count == 0)
            {
                Tra.Error("No table description (.srf) in " + directory + " on " + sadfsq.GetHostName() + ".");
                return "ERR_FILE_NOT_FOUND";
            }
            return "OK";
        }

        /// <summary>
        /// Builds the script that creates in the folder every table described in the directory,
        /// and loads the data of the directory into them when asked. The script is kept in the
        /// Scripts directory beside the progress file.
        /// </summary>
        private string GenerateValidationScript(string newFolder, string directory, bool loadData, out string script)
        {
            script = null;
            ISadFsq sadfsq = GetRuntimeSadfsq(out bool owned);
            if (sadfsq == null)
            {
                return "ERR_ADXADMIN_NOT_RUNNING";
            }
            try
            {
                List<string> tables = new List<string>();
                string strResult = ListTables(sadfsq, directory, tables);
                if (strResult != "OK")
                {
                    return strResult;
                }

                string valfil = "valfil " + (SolutionHelper.ValfilVerbose() ? "-h" : "-s");
                StringBuilder sb = new StringBuilder(GetEnvCommand(sadfsq));
                foreach (string table in tables)
                {
                    sb.Append(valfil + " -n " + newFolder + " " + newFolder + "." + directory + sadfsq.PfSeparator + table + sadfsq.PfBreakRow);
                    if (loadData)
                    {
                        sb.Append(valfil + " -c -t2 " + newFolder + " " + newFolder + "." + directory + sadfsq.PfSeparator + table + " " + newFolder + "." + table + sadfsq.PfBreakRow);
                    }
                }
                script = sb.ToString();
                Tra.Info("Script generated for folder " + newFolder + ", " + tables.Count + " table(s).");

                if (!string.IsNullOrEmpty(ProgressFile))
                {
                    string scriptsDir = Path.GetDirectoryName(ProgressFile) + Config.LocalPlatformSep + "Scripts";
                    Directory.CreateDirectory(scriptsDir);
                    File.WriteAllText(scriptsDir + Config.LocalPlatformSep + "valfil_" + newFolder + (sadfsq.Platform == ConfigCST.CST_UNIX ? ".sh" : ".cmd"), script, Codage_8859_1);
                }
                return "OK";
            }
            finally
            {
                if (owned)
                {
                    sadfsq.Close();
                }
            }
        }

        private string RunScript(string script)
        {
            ISadFsq sadfsq = GetRuntimeSadfsq(out bool owned);
            if (sadfsq == null)
            {
                return "ERR_ADXADMIN_NOT_RUNNING";
            }
            try
            {
                Tra.Info("Executing script on " + sadfsq.GetHostName() + ".");
                sadfsq.SetLongTimeout();
                string strResult = sadfsq.RunCmd(script, out string stdOut, out string stdErr);
                sadfsq.SetDefaultTimeout();
                if (!string.IsNullOrEmpty(stdOut))
                {
                    Tra.Debug(stdOut);
                }
                if (strResult != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(stdErr))
                {
                    Tra.Error("Error while executing script on " + sadfsq.GetHostName() + " : " + strResult + Config.LocalPlatformBr + stdErr);
                    return "KO";
                }
                return "OK";
            }
            finally
            {
                if (owned)
                {
                    sadfsq.Close();
                }
            }
        }

        /// <summary>
        /// Publishes (or unpublishes) the solution in httpd.conf of the web server in ApacheDir:
        /// the blocks written before are removed, then the alias of the solution and the MPM
        /// settings are added back when publishing, and the web server is restarted.
        /// </summary>
        private string ConfigureHttpServer(bool publish)
        {
            ISadFsq sadfsq = AdxAdmSolution.AdxSadfsqCli;
            ApacheHelper apacheHelper = new ApacheHelper(Tra, AdxAdmSolution);
            string localDir = string.IsNullOrEmpty(ProgressFile) ? ResourceHelper.GetTempDirectory(Cfg) : Path.GetDirectoryName(ProgressFile);

            // Downloads httpd.conf into localDir
            string httpPort = apacheHelper.FetchHttpPort(ApacheDir, localDir);
            if (IsStatusWarning(httpPort) && !File.Exists(localDir + Config.LocalPlatformSep + "httpd.conf"))
            {
                return httpPort;
            }
            string remoteConf = ApacheDir + sadfsq.PfSeparator + "conf" + sadfsq.PfSeparator + "httpd.conf";
            if (sadfsq.IsFileExist(remoteConf) != AdxServer.CST_RESPONSE_OK)
            {
                remoteConf = ApacheDir + sadfsq.PfSeparator + "httpd.conf";
            }

            string localConf = localDir + Config.LocalPlatformSep + "httpd.conf";
            string breakrow = sadfsq.PfBreakRow;
            string aliasStart = CST_HTTP_ALIAS_START + SolutionName;
            string aliasEnd = CST_HTTP_ALIAS_END + SolutionName;

            // Removes the blocks of an earlier publication
            StringBuilder content = new StringBuilder();
            bool skip = false;
            foreach (string line in File.ReadAllLines(localConf, Codage_8859_1))
            {
                string trimmed = line.Trim();
                if (trimmed == aliasStart || trimmed.StartsWith(CST_HTTP_MPM_START))
                {
                    skip = true;
                }
                if (!skip)
                {
                    content.Append(line).Append(breakrow);
                }
                if (trimmed == aliasEnd || trimmed.StartsWith(CST_HTTP_MPM_END))
                {
                    skip = false;
                }
            }
            bool isWarning = false;
            if (publish)
            {
                string publishedDir = AdxSolution.ConfigPath + sadfsq.PfSeparator + "X3_PUB";
                content.Append(aliasStart).Append(breakrow);
                content.Append("Alias /" + SolutionName + " \"" + publishedDir + "\"").Append(breakrow);
                content.Append("<Directory \"" + publishedDir + "\">").Append(breakrow);
                content.Append("\tOptions -Indexes +FollowSymLinks").Append(breakrow);
                content.Append("\tRequire all granted").Append(breakrow);
                content.Append("</Directory>").Append(breakrow);
                content.Append(aliasEnd).Append(breakrow);
            }
            File.WriteAllText(localConf, content.ToString(), Codage_8859_1);
            if (publish)
            {
                isWarning = apacheHelper.ApacheAdvancedParams(localConf, isWarning, AdxSolution.ComponentApplication, breakrow);
            }

            string strResult = sadfsq.CopyFile(localConf, remoteConf);
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                Tra.Error("Error when sending file httpd.conf to " + sadfsq.GetHostName() + " : " + strResult + ". (LibAdm.ConfigureHttpServer)");
                return "KO";
            }
            Tra.Info("File " + remoteConf + " updated on " + sadfsq.GetHostName() + ". (LibAdm.ConfigureHttpServer)");

            // Restart of the web server to take the new configuration
            string restart;
            if (sadfsq.Platform == ConfigCST.CST_UNIX)
            {
                restart = ApacheDir + "/bin/apachectl -k graceful";
            }
            else
            {
                int apacheMinorVersion = 4;
                if (apacheHelper.GetApacheVersionDesc(out string strOut, out string strErr, ApacheDir, sadfsq.PfSeparator) != AdxServer.CST_RESPONSE_OK)
                {
                    Tra.Warning("Cannot get the web server version : " + strErr + ". (LibAdm.ConfigureHttpServer)");
                    return "WNG_HTTP_RESTART";
                }
                string serviceName = apacheHelper.GetApacheVersion(null, ref apacheMinorVersion, strOut);
                restart = "net stop \"" + serviceName + "\"" + breakrow + "net start \"" + serviceName + "\"";
            }
            strResult = sadfsq.RunCmd(restart, out string stdOut, out string stdErr);
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                Tra.Warning("The web server could not be restarted : " + strResult + Config.LocalPlatformBr + stdErr + ". (LibAdm.ConfigureHttpServer)");
                return "WNG_HTTP_RESTART";
            }
            return isWarning ? "WNG_HTTP_PARAMS" : "OK";
        }
    }
}
