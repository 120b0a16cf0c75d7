using System;

using System.Xml;

using BeldeLix.Console.Traces;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.ModulesCommons;
using System.Collections.Generic;
using static BeldeLix.Console.Comm.SolutionHelper;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Solution.Configurators
{
    /// <summary>
    /// All run state lives in fields that the private methods share, chiefly ApplicationHelper and
    /// the four admin clients, rather than being passed from one call to the next.
    /// </summary>
    public class ApplicationConfigurator : IAdxConfigurator
    {
        /// <summary>
        /// Cfg is not readonly because Main passes it by ref to the ApplicationHelper constructor,
        /// which the language lets reassign it; calls made after that see the value the helper
        /// left.
        /// </summary>
        private Config Cfg;
        public ApplicationConfigurator(IAdxSolution padxSol, XmlDocument pxmlCompApplication, XmlDocument pxmlCompRuntime, string[] pArgs, ModuleCtrl pCtrl, Config pConfig)
        {
            Cfg = pConfig;
            _Ctrl = pCtrl;
            // The text helper is taken from the Config passed in here, so it does not follow any
            // later reassignment of Cfg through the ref in Main.
            _txtHelper = ResourceHelper.GetText(Cfg);
            // Every OutPut line and every traced error of a run goes to this in-memory trace,
            // which callers read through ConfiguratorTrace.
            tra = new MonitoredMemoryTrace();
            _adxSolution = padxSol;
            _xmlComposantApplication = pxmlCompApplication;
            _xmlComposantRuntime = pxmlCompRuntime;
            Args = pArgs;

            // This call must stay after the assignments above, because it reads Args, _adxSolution
            // and both XML documents; with any of them still null it would throw before the object
            // is built.
            CreateParameters();
        }

        #region IAdxAction Membres
        /// <summary>
        /// Builds one "key=value" line per entry: the joined arguments, the solution name and
        /// server, then every child of /module in the application and runtime documents. For
        /// example, args {"/S","X"} give "software.lornetro.parameters=/S X " with a trailing
        /// space.
        /// </summary>
        public void CreateParameters()
        {
            System.Text.StringBuilder compoParams = new System.Text.StringBuilder();
            compoParams.Append("software.lornetro.parameters").Append("=");
            foreach (var arg in Args)
            {
                compoParams.Append(arg).Append(" ");
            }
            // The argument line is closed only after the loop, so an empty Args gives
            // "software.lornetro.parameters=" followed directly by the line break.
            compoParams.Append("\r\n");

            compoParams.Append("software.lornetro.solutionname=" + _adxSolution.Name + "\r\n");
            compoParams.Append("software.lornetro.solutionsrv=" + _adxSolution.Server + "\r\n");

            // Only direct element children of the root named module are listed, each keyed by its
            // local name. A root with another name adds no lines, and two children with the same
            // name give two lines with the same key, in document order.
            foreach (XmlNode item in _xmlComposantApplication.SelectNodes("/module/*"))
            {
                compoParams.Append(item.LocalName).Append("=").Append(item.InnerText).Append("\r\n");
            }
            foreach (XmlNode item in _xmlComposantRuntime.SelectNodes("/module/*"))
            {
                compoParams.Append(item.LocalName).Append("=").Append(item.InnerText).Append("\r\n");
            }
            // The text is built once; a later change to either XML document shows up only if
            // CreateParameters is called again.
            ConfiguratorParameters = compoParams.ToString();
        }

        /// <summary>
        /// Event pour informer le formulaire d'un changement au niveau du progress
        /// </summary>
        public event EventHandler ProgressChanged;

        /// <summary>
        /// Returns null until Main has created the helper, or while the helper has no progress
        /// document. LaunchConfigurator's finally block relies on that null to skip stamping the
        /// end time after an early failure.
        /// </summary>
        public XmlDocument XmlProgress
        {
            get
            {
                if (ApplicationHelper != null && ApplicationHelper.Xmlprogress != null)
                {
                    return ApplicationHelper.Xmlprogress;
                }
                return null;
            }

        }

        /// <summary>
        /// Re-raises the helper's progress notification with this configurator as sender and empty
        /// arguments, so ProgressChanged listeners never see the helper's own sender or event data.
        /// </summary>
        public void CatchprogresChange(Object sender, EventArgs arg)
        {
            ProgressChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Les Argument passé a l'administration
        /// </summary>
        public string ConfiguratorParameters { get; private set; }

        private ApplicationHelper _applicationServer;
        /// <summary>
        /// The setter moves the ProgressChanged subscription from the old helper to the new one. A
        /// helper replaced by a later Main call therefore stops forwarding events, and no helper is
        /// subscribed twice.
        /// </summary>
        private ApplicationHelper ApplicationHelper
        {
            get => _applicationServer;
            set
            {
                if (_applicationServer != null)
                {
                    _applicationServer.ProgressChanged -= CatchprogresChange;
                }
                _applicationServer = value;
                if (_applicationServer != null)
                {
                    _applicationServer.ProgressChanged += CatchprogresChange;
                }
            }
        }

        /// <summary>
        /// La Trace de l'administration
        /// </summary>
        public IMonitoredTrace ConfiguratorTrace => tra;

        /// <summary>
        /// Pré-Traitement lancé avant le Lancement de l'administration
        /// </summary>
        public bool LaunchPreAction(List<string> args)
        {
            // Accepts any list, including null, because it never reads it, and always returns
            // true.
            return true;
        }

        /// <summary>
        /// Lancement de l'administration
        /// </summary>

        public void LaunchConfigurator()
        {
            // Any exception from Main is caught here, including the ApplicationException that
            // ManageArguments throws after a failed Connect. It is traced as fatal with its
            // message, and its stack trace is traced at debug level. It is not rethrown, so the
            // caller learns of the failure only through the trace.
            try
            {
                Main();
            }
            catch (Exception e)
            {

                Progression();
                tra.Fatal("Configuration aborted");
                tra.Fatal(e.Message);
                tra.Debug(e.StackTrace);
            }
            finally
            {
                // The null checks are needed because Main can fail before a given client has been
                // created. Clients that were created are closed whether the run succeeded or not.
                _adxAdmAdxInstall?.Close();
                _adxAdmSolution?.Close();
                _adxAdmAdxDatabase?.Close();
                _adxAdmAdxRuntime?.Close();
                if (XmlProgress != null)
                {
                    // The progress document must contain /progress/header/endtime. Otherwise
                    // SelectSingleNode returns null, the assignment throws, and the exception
                    // leaves this finally block. After the stamp, ProgressChanged is raised so
                    // listeners see the final state.
                    XmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
                    ProgressChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Méthodes Privées

        private readonly MonitoredMemoryTrace tra;
        private readonly IText _txtHelper;

        private readonly XmlDocument _xmlComposantApplication;
        private readonly XmlDocument _xmlComposantRuntime;
        private readonly IAdxSolution _adxSolution;
        private IAdxAdmin _adxAdmSolution;
        private IAdxAdmin _adxAdmAdxInstall;
        private IAdxAdmin _adxAdmAdxDatabase;
        private IAdxAdmin _adxAdmAdxRuntime;

        private readonly ModuleCtrl _Ctrl;

        private readonly string[] Args;
         
        /// <summary>
        /// After ReadArguments this holds the index of the first positional argument. It is
        /// Args.Length when every argument was a switch or an @ file, and 0 when Args is empty.
        /// ParamsImportFolder reads it.
        /// </summary>
        private int argIndex = 0;
        /// <summary>
        /// Set by /S. When true, OutPut writes nothing, but direct tra calls still reach the trace.
        /// </summary>
        private bool silentMode = false;
        private readonly bool bWarning = false;
        /// <summary>
        /// Set in ConnectToApplicationAdxAdmin and copied to the helper by ManageArguments.
        /// </summary>
        private IServer FolderRuntimeServer;
        /// <summary>
        /// Filled only by ParamsToGenerateScriptOrOther and ParamsImportFolder. In HTTP mode it is
        /// still null when ManageArguments copies it to the helper, and in drop mode it is not
        /// copied at all.
        /// </summary>
        private IServer DbReqSrv;
        /// <summary>
        /// Holds the status string of the last step. Most checks compare it with "OK" after
        /// upper-casing it.
        /// </summary>
        private string Resu;
        /// <summary>
        /// OutPut treats this marker exactly as it treats an empty string, so passing it makes no
        /// difference to the trace.
        /// </summary>
        private const string NoCr = "NOCR";

        /// <summary>
        /// Computed at the end of ManageArguments. Main deletes and recreates the directory, so
        /// that step must come after ManageArguments.
        /// </summary>
        string CompoServerDirectory;

        /// <summary>
        /// The order of steps matters. The helper is created first so that ReadArguments can set
        /// its flags. ManageArguments then fills connection data and CompoServerDirectory, and only
        /// after that is the working directory reset. Every status check runs before ImportFolder,
        /// ConfigureApplication and the solution.xml writes.
        /// </summary>
        public void Main()
        {
            // These defaults select script generation, and ReadArguments then overrides them; for
            // example, /DROP sets DropSolution and BAdxMain and clears GenerateScripts. Assigning
            // through the property also hooks ProgressChanged.
            ApplicationHelper = new ApplicationHelper(tra, _Ctrl, ref Cfg)
            {
                BAdxMain = false,
                DropSolution = false,
                BImportFolder = false,
                ConfigureHttp = false,
                GenerateScripts = true
            };

            ReadArguments();

            ManageArguments();

            // The component working directory is removed with all its contents and created again,
            // so nothing from an earlier run for the same server, folder and type remains.
            // progressfile.xml and a Scripts subfolder are placed in it.
            if (System.IO.Directory.Exists(CompoServerDirectory))
            {
                System.IO.Directory.Delete(CompoServerDirectory, true);
            }

            System.IO.Directory.CreateDirectory(CompoServerDirectory);
            System.IO.Directory.CreateDirectory(CompoServerDirectory + Config.LocalPlatformSep + "Scripts");

            tra.Info("");
            tra.Info("---------------------------------------------------------------------");
            tra.Info("Sage Application setup " + DateTime.Now);
            tra.Info("---------------------------------------------------------------------");

            // The banner uses the same priority as ManageArguments: import, then drop, then script
            // generation, then HTTP. In script mode ConfigureHttp can be switched on by
            // ParamsToGenerateScriptOrOther, yet the banner still announces application setup
            // because GenerateScripts is tested first.
            if (ApplicationHelper.BImportFolder)
            {
                tra.Info("Starting folder import");
                OutPut("", "");
                OutPut("*--- Sage Folder Import ---*", "");
            }
            else if (ApplicationHelper.DropSolution)
            {
                tra.Info("Starting application deletion");
                OutPut("", "");
                OutPut("*--- Sage Application deletion ---*", "");
            }
            else if (ApplicationHelper.GenerateScripts)
            {
                tra.Info("Starting application configuration");
                OutPut("", "");
                OutPut("*--- Sage Application setup ---*", "");
            }
            else if (ApplicationHelper.ConfigureHttp)
            {
                tra.Info("Starting web publication server configuration");
                OutPut("", "");
                OutPut("*--- Sage Web Publication Server setup ---*", "");
            }

            // In script mode ConfigureHttp is only set when ApacheDir is non-empty. This error is
            // therefore reached only with /HTTP and an application document that has no
            // application.http.apachedir text.
            if (ApplicationHelper.ConfigureHttp && string.IsNullOrEmpty(ApplicationHelper.ApacheDir))
            {
                LogErrorAndExit("ERR_UNKNOWN_HTTP_DIR", tra);
            }

            // Drop, import and HTTP-only runs read solution.xml at this point. Plain script
            // generation reads it further down, and only when BAdxMain is false.
            if (ApplicationHelper.DropSolution || ApplicationHelper.BImportFolder || (ApplicationHelper.ConfigureHttp && !ApplicationHelper.GenerateScripts))
            {
                OutPut("Reading solution.xml on " + ApplicationHelper.RuntimeServer + "...", NoCr);
                Resu = ApplicationHelper.ReadSolutionXml();
                tra.Info("Information from solution.xml retrieved.");
                OutPut("Ok", "");
            }

            OutPut("Application : reading adxinstalls on " + ApplicationHelper.RuntimeServer + "...", NoCr);
            // Reads the APPLICATION entry for FolderdName on the runtime server that
            // ConnectToApplicationAdxAdmin resolved.
            Resu = ApplicationHelper.ReadAdxInstallsXml(ApplicationHelper.FolderRuntimeServer, ApplicationHelper.FolderdName, "APPLICATION");
            tra.Info("Information from adxinstalls.xml on application server retrieved.");
            OutPut("Ok", "");

            // Every branch below reads /module/component.application.installstatus. The node must
            // exist in the application document, since SelectSingleNode otherwise returns null and
            // reading InnerText throws.
            if (ApplicationHelper.BImportFolder || (ApplicationHelper.ConfigureHttp && !ApplicationHelper.GenerateScripts))
            {
                // Pour importer un dossier ou configurer le serveur HTTP, le dossier applications doit avoir été configuré
                if (Strings.UCase(_xmlComposantApplication.SelectSingleNode("/module/component.application.installstatus").InnerText) != "ACTIVE")
                {
                    LogErrorAndExit("ERR_APPLICATION_NOT_ACTIVE", tra);
                }
            }
            else if (ApplicationHelper.DropSolution)
            {
                OutPut("Application deletion.");
                // Pour supprimer un dossier, il ne doit pas être à l'état idle
                if (Strings.UCase(_xmlComposantApplication.SelectSingleNode("/module/component.application.installstatus").InnerText) == "IDLE")
                {
                    LogErrorAndExit("ERR_APPLICATION_NOT_ACTIVE", tra);
                }
            }
            else
            {
                // Pour un dossier conventionnel, il ne doit pas déjà être configuré
                if (Strings.UCase(_xmlComposantApplication.SelectSingleNode("/module/component.application.installstatus").InnerText) == "ACTIVE")
                {
                    LogErrorAndExit("ERR_COMPONENT_ACTIVE", tra);
                }
            }

            //Version 71 : gestion du SC_UPDATE
            ApplicationHelper.BUpdate = Strings.UCase(_xmlComposantApplication.SelectSingleNode("/module/component.application.installstatus").InnerText) == "UPDATE";
            // BUpdate is derived from the same status. An application status of UPDATE passes the
            // conventional-mode check above, which rejects only ACTIVE, and is then handled as an
            // update.
            if (ApplicationHelper.BUpdate)
            {
                OutPut("Application update.");
            }

            // The solution helper built from the solution and the runtime document decides whether
            // the database is remote. A forcedblink value of ON or TRUE can only set BNTiers to
            // true; it never sets it back to false.
            var db = new SolutionHelper(_adxSolution, _xmlComposantRuntime, Cfg);
            ApplicationHelper.BNTiers = db.IsRemoteDatabaseComponent();

            if (_xmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.forcedblink") != null)
            {
                var cForceBLInk = _xmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.forcedblink").InnerText;

                if (Strings.UCase(cForceBLInk) == "ON" || Strings.UCase(cForceBLInk) == "TRUE")
                {
                    ApplicationHelper.BNTiers = true;
                }
            }

            // Only an exact empty string enters this block. When the runtime document lacks
            // runtime.odbc.dbhome, ParamsToGenerateScriptOrOther stores null, which is not equal
            // to string.Empty, so the client check is skipped.
            if (ApplicationHelper.DbHome == string.Empty)
            {
                if (ApplicationHelper.GenerateScripts || ApplicationHelper.BValfil)
                {
                    // The Oracle client check is made before DbType is read a few lines further
                    // down, so the type is taken from the database component here.
                    if (ApplicationHelper.BNTiers && (Strings.UCase(_adxSolution.ComponentDatabase.Type) == "ORACLE")
                        && !db.IsDisconnectedDatabase())
                    {
                        LogErrorAndExit("ERR_NO_DATABASE_CLIENT", tra);
                    }
                }
            }

            // Lecture des variables soft.xml fonction du type de bdd.

            OutPut("Database : reading adxinstalls on " + ApplicationHelper.DatabaseServer + "...", NoCr);
            // The read goes through the DbReqSrv that ManageArguments copied to the helper; that
            // copy is skipped in drop mode.
            Resu = ApplicationHelper.ReadAdxInstallsXml(ApplicationHelper.DbReqSrv, ApplicationHelper.DatabaseName, "DATABASE");
            tra.Info("Information from adxinstalls.xml on data server retrieved.");
            OutPut("Ok", "");

            // These four values come from the solution's database component, not from adxinstalls.
            // The DbPlatform set here replaces the platform that ManageArguments took from the
            // database admin connection.
            ApplicationHelper.DbManualConf = _adxSolution.ComponentDatabase.GetBoolValue("component.database.manualconf");
            ApplicationHelper.DbStatus = _adxSolution.ComponentDatabase.GetStringValue("component.database.installstatus").ToUpper();
            ApplicationHelper.DbType = _adxSolution.ComponentDatabase.Type;
            ApplicationHelper.DbPlatform = _adxSolution.ComponentDatabase.GetStringValue("component.database.platform").ToUpper();

            // The switch is on the upper-cased DbType, and a null type falls to the default
            // branch. AZUREPOOL shares the SQLSERVER branch, and POSTGRESQL reads only sqlbase.
            // Any other type is traced as an error and the run goes on, with no database-specific
            // values set.
            switch (ApplicationHelper.DbType?.ToUpper())
            {
                case "ORACLE":
                    ApplicationHelper.OraSid = _adxSolution.ComponentDatabase.GetStringValue("database.lornetro.orasid");
                    ApplicationHelper.OraDirDat = _adxSolution.ComponentDatabase.GetStringValue("database.lornetro.oradirdat");
                    ApplicationHelper.OraPort = _adxSolution.ComponentDatabase.GetStringValue("database.software.oraport");
                    ApplicationHelper.SqlInternalPwd = AdxServer.DecryptPasswd(_adxSolution.ComponentDatabase.GetStringValue("database.software.orainternalpwd"));
                    break;
                case "AZUREPOOL":
                case "SQLSERVER":
                    ApplicationHelper.SqlBase = _adxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlbase");
                    ApplicationHelper.SqlInstance = _adxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlinstance");
                    ApplicationHelper.SqlInternalPwd = AdxServer.DecryptPasswd(_adxSolution.ComponentDatabase.GetStringValue("database.software.sqlinternalpwd"));
                    break;
                case "POSTGRESQL":
                    ApplicationHelper.SqlBase = _adxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlbase");
                    break;
                default:
                    tra.Error("Unknown database type  " + ApplicationHelper.DbType + ". (LibAdm.ApplicationConfigurator)");
                    break;
            }

            tra.Info("Information from adxinstalls.xml retrieved.");
            OutPut("Ok", "");

            // The database component must be ACTIVE in every mode. This check runs after the
            // database values above have been read.
            if (Strings.UCase(_adxSolution.ComponentDatabase.GetStringValue("component.database.installstatus")) != "ACTIVE")
            {
                LogErrorAndExit("ERR_DATABASE_NOT_ACTIVE", tra);
            }

            // Skipped only for HTTP-only runs, where ConfigureHttp is set and GenerateScripts is
            // false. Every other mode reads the main runtime entry.
            if (!(ApplicationHelper.ConfigureHttp && ApplicationHelper.GenerateScripts == false))
            {
                OutPut("Main runtime : reading adxinstalls on " + ApplicationHelper.RuntimeServer + "...", NoCr);
                Resu = ApplicationHelper.ReadAdxInstallsXml(ApplicationHelper.FolderRuntimeServer, ApplicationHelper.AdxRuntimeName, "RUNTIME", "main");
                tra.Info("Information from adxinstalls.xml on main runtime server retrieved.");
                OutPut("Ok", "");
                // In script mode the error is raised only when the runtime status is not ACTIVE,
                // BAdxMain is false and /VALFIL was given. Because & does not short-circuit, the
                // runtime status node is read in every case and must exist.
                if (ApplicationHelper.GenerateScripts)
                {
                    // Le VALFIL requiert un runtime actif
                    if ((Strings.UCase(_xmlComposantRuntime.SelectSingleNode("/module/component.runtime.installstatus").InnerText) != "ACTIVE") & (ApplicationHelper.BAdxMain == false) & ApplicationHelper.BValfil)
                    {
                        LogErrorAndExit("ERR_NO_RUNTIME_FOR_VALFIL", tra);
                    }
                }
                else
                {
                    // Pour import de dossier et http, le runtime ne doit pas être HS
                    if (AreEqualsIC(_xmlComposantRuntime.SelectSingleNode("/module/component.runtime.installstatus").InnerText, "IDLE"))
                    {
                        LogErrorAndExit("ERR_RUNTIME_NOT_ACTIVE", tra);
                    }
                }
            }


            // test pour gérer le update
            if ((ApplicationHelper.BAdxMain == true) & !(ApplicationHelper.DropSolution) & (ApplicationHelper.BUpdate == true) & (Strings.UCase(_xmlComposantRuntime.SelectSingleNode("/module/component.runtime.installstatus").InnerText) != "UPDATE"))
            {
                // Reached when /MAIN, /FULL or /DROP set BAdxMain, the run is not a drop, the
                // application status is UPDATE and the runtime status is not UPDATE. The
                // non-short-circuit & reads the runtime status node even when the other terms are
                // false.
                LogErrorAndExit("ERR_RUNTIME_NOT_UPDATE", tra);
            }

            //' Lecture de la solution
            if (ApplicationHelper.DropSolution == false && ApplicationHelper.BImportFolder == false)
            {
                if (!(ApplicationHelper.ConfigureHttp && ApplicationHelper.GenerateScripts == false))
                {
                    // With /MAIN or /FULL, script generation does not read solution.xml at this
                    // point.
                    if (ApplicationHelper.BAdxMain == false)
                    {
                        OutPut("Reading solution.xml on " + ApplicationHelper.RuntimeServer + "...", NoCr);
                        Resu = ApplicationHelper.ReadSolutionXml();
                        tra.Info("Information from solution.xml retrieved.");
                        OutPut("Ok", "");
                    }
                }
            }

            // The runtime server name is read with ?., so a missing node leaves an empty slot in
            // the message instead of throwing.
            OutPut($"Starting configuration from Runtime {ApplicationHelper.AdxRuntimeName} ({ApplicationHelper.RuntimeVersion}), {_xmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername")?.InnerText}, {ApplicationHelper.RuntimePlatform}", "");

            // The progress file goes into the working directory that was reset at the start of
            // Main.
            ApplicationHelper.ProgressFile = CompoServerDirectory + Config.LocalPlatformSep + "progressfile.xml";

            // Import mode does not register the folder in adxinstalls.xml. Every other mode, drop
            // included, runs ConfigureApplication and then registers FolderdName as APPLICATION
            // with the helper's Product.
            if (ApplicationHelper.BImportFolder)
            {
                Resu = ApplicationHelper.ImportFolder();
            }
            else
            {
                Resu = ApplicationHelper.ConfigureApplication();

                // inscription de la solution dans le adxinstalls.xml
                OutPut("Updating AdxInstalls.xml on " + ApplicationHelper.RuntimeServer + "...", NoCr);
                Resu = ApplicationHelper.UpdateAdxInstallsXml(ApplicationHelper.FolderRuntimeServer, ApplicationHelper.FolderdName, "APPLICATION", ApplicationHelper.Product);
                // A null Resu stays null after ?.ToUpper(), which differs from "OK", so a null
                // result counts as a failure and is passed on as the error key.
                if (Resu?.ToUpper() != "OK")
                {
                    LogErrorAndExit(Resu, tra, Resu);
                }
                tra.Info("Update of adxinstalls.xml on application server ok.");
                OutPut("Ok", "");
            }

            // This is the check that the import result gets. After the other branch it tests the
            // adxinstalls result again, which has already passed.
            if (Resu?.ToUpper() != "OK")
            {
                LogErrorAndExit(Resu, tra, Resu);
            }

            if (!ApplicationHelper.BImportFolder)
            {
                //' Génération du solution.xml
                if (ApplicationHelper.DropSolution)
                {
                    ApplicationHelper.Status = "idle";
                }
                else
                {
                    // Status becomes "active" unless BValfil is false and the run is not
                    // HTTP-only; in that case only an info line is traced and Status keeps the
                    // helper's value. For example, script generation without /VALFIL traces the
                    // line. A /HTTP run gets "active", because its
                    // ConfigureHttp-without-GenerateScripts test makes the condition false.
                    if ((ApplicationHelper.BValfil == false) && !(ApplicationHelper.ConfigureHttp && ApplicationHelper.GenerateScripts == false))
                    {
                        tra.Info("Info : data will not be loaded into database.");
                    }
                    else
                    {
                        ApplicationHelper.Status = "active";
                    }
                }

                if (ApplicationHelper.DropSolution)
                {
                    // A drop deletes solution.xml instead of regenerating it, so the "idle" status
                    // set above is not written through GenSolutionXml on this path.
                    DropSolution();
                }
                else
                {
                    OutPut("Updating solution.xml on " + ApplicationHelper.RuntimeServer + "...", NoCr);
                    Resu = ApplicationHelper.GenSolutionXml();
                    if (Strings.UCase(Resu) != "OK")
                    {
                        // On failure every /progress/step/status node is set to "ko" before the
                        // error is logged, so the progress document shows every step as failed.
                        // Xmlprogress is dereferenced without a check here.
                        foreach (XmlNode item in ApplicationHelper.Xmlprogress.SelectNodes("/progress/step/status"))
                        {
                            item.InnerText = "ko";
                        }
                        LogErrorAndExit(Resu, tra, Resu);

                    }
                    tra.Info("Update of solution.xml on application server ok.");
                    OutPut("Ok", "");
                }



            }

            if (bWarning)
            {
                OutPut("Application setup finished with warnings. Please check trace file.", "");
                tra.Info("[Warning]");
            }
            else
            {
                OutPut("Application setup finished.", "");
                tra.Info("[End]");
            }
        }

        /// <summary>
        /// Deletes solution.xml through the helper. On a result other than "OK" it handles the
        /// failure like the generate path: every progress step status is set to "ko", then
        /// LogErrorAndExit is called with the result as its key.
        /// </summary>
        private void DropSolution()
        {
            // Destruction du solution.xml
            OutPut("Deleting solution.xml on " + ApplicationHelper.RuntimeServer + "...", NoCr);
            Resu = ApplicationHelper.DelSolutionXml();
            if (Resu?.ToUpper() != "OK")
            {
                foreach (XmlNode item in ApplicationHelper.Xmlprogress.SelectNodes("/progress/step/status"))
                {
                    item.InnerText = "ko";
                }
                LogErrorAndExit(Resu, tra, Resu);
            }
            tra.Info("Deletion of solution.xml on application server ok.");
            OutPut("Ok", "");
        }

        /// <summary>
        /// Reads the arguments from left to right and applies each switch to the helper's flags, so
        /// a later switch can override an earlier one. "/DROP /HTTP" ends with ConfigureHttp set
        /// and GenerateScripts cleared, but DropSolution stays true, so ManageArguments still takes
        /// the drop branch.
        /// </summary>
        private void ReadArguments()
        {
            // An empty Args leaves every flag at Main's defaults and argIndex at 0.
            if (Args.Length != 0)
            {
                int upperBound = Args.Length - 1;
                // The loop writes the field argIndex rather than a local, so its value after the
                // loop is used later by ParamsImportFolder as the start of the positional arguments.
                for (argIndex = 0; argIndex <= upperBound; argIndex++)
                {
                    // Only the first character decides: '/' marks a switch, '@' a parameter file,
                    // and anything else ends parsing. An empty argument has no first character, so
                    // the index throws.
                    if (Args[argIndex][0] == '/')
                    {
                        // An unrecognised switch calls LogErrorAndExit with code 1. /M is accepted
                        // but changes nothing, and /FULL and /MAIN set the same flag.
                        switch (Strings.UCase(Args[argIndex]))
                        {
                            case "/M":
                                {
                                    break;
                                }
                            case "/S":
                                {
                                    silentMode = true;
                                    break;
                                }
                            case "/FULL":
                                {
                                    ApplicationHelper.BAdxMain = true;
                                    break;
                                }
                            case "/MAIN":
                                {
                                    ApplicationHelper.BAdxMain = true;
                                    break;
                                }
                            case "/VALFIL":
                                {
                                    ApplicationHelper.BValfil = true;
                                    break;
                                }
                            case "/DROP":
                                {
                                    ApplicationHelper.DropSolution = true;
                                    ApplicationHelper.BAdxMain = true;
                                    ApplicationHelper.GenerateScripts = false;
                                    break;
                                }
                            case "/IMPFLD":
                                {
                                    ApplicationHelper.BImportFolder = true;
                                    ApplicationHelper.BAdxMain = false;
                                    ApplicationHelper.BValfil = true;
                                    ApplicationHelper.GenerateScripts = false;
                                    break;
                                }
                            case "/IMPFLDDEF":
                                {
                                    ApplicationHelper.BImportFolder = true;
                                    ApplicationHelper.BAdxMain = false;
                                    ApplicationHelper.BValfil = false;
                                    ApplicationHelper.GenerateScripts = false;
                                    break;
                                }
                            case "/HTTP":
                                {
                                    ApplicationHelper.ConfigureHttp = true;
                                    ApplicationHelper.BValfil = false;
                                    ApplicationHelper.BAdxMain = false;
                                    ApplicationHelper.GenerateScripts = false;
                                    break;
                                }
                            case "/NOSVGDATA":
                                {
                                    ApplicationHelper.NoSVGData = true;
                                    break;
                                }
                            case "/HISTO":
                                {
                                    ApplicationHelper.Histo = true;
                                    break;
                                }
                            case "/MODETEST":
                                {
                                    ApplicationHelper.ModeTest = true;
                                    break;
                                }
                            case "/NOSUPERV":
                                {
                                    ApplicationHelper.NoSupervisorInit = true;
                                    break;
                                }
                            case "/USEDBIMP":
                                {
                                    ApplicationHelper.UseDBImport = true;
                                    break;
                                }
                            case "/ORIGINALSIZESRF":  // gérer les dimensions originales des cartes
                                {
                                    ApplicationHelper.OriginalSize = true;
                                    break;
                                }
                            case "/VIEW":
                                {
                                    ApplicationHelper.DoView = true;
                                    break;

                                }
                            default:
                                {
                                    LogErrorAndExit(1, tra);
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // The first argument that starts with neither '/' nor '@' ends switch
                        // parsing, leaving argIndex on it. For example, with "/IMPFLD FOLD1 DATA ...",
                        // argIndex stays at 1, so Args[1] is the folder name.
                        if ((Args[argIndex][0] != '@'))
                        {
                            break;
                        }
                       
                        // An @ argument directly after /MAIN has its path, taken with
                        // Strings.Right over all but one character, checked with File.Exists and
                        // stored in AdxFicParams; code 21 is logged if the file is missing. After
                        // any other argument the path is only checked, with code 2, and not
                        // stored.
                        if (Strings.UCase(Args[argIndex - 1]) == "/MAIN")
                        {
                            string cFichierparFull = Strings.Right(Args[argIndex], Strings.Len(Args[argIndex]) - 1);
                            if (!System.IO.File.Exists(cFichierparFull))
                            {
                                LogErrorAndExit(21, tra);
                            }
                            else
                            {
                                ApplicationHelper.AdxFicParams = cFichierparFull;
                            }
                        }
                        else if (!System.IO.File.Exists(Strings.Right(Args[argIndex], Strings.Len(Args[argIndex]) - 1)))
                        {
                            LogErrorAndExit(2, tra);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exactly one parameter builder runs, chosen with the same priority as the banner in Main.
        /// Each builder calls ConnectToApplicationAdxAdmin first, so the runtime server is resolved
        /// in every mode.
        /// </summary>
        private void ManageArguments()
        {
            //Connexion aux deux applications admins

            try
            {
                // Any exception thrown in here becomes ERR_INCORRECT_PARAMETER. That covers an
                // index past the end of Args in ParamsImportFolder, a missing name attribute, and
                // the ApplicationException from a failed install-admin Connect.
                if (ApplicationHelper.BImportFolder)
                {
                    Resu = ParamsImportFolder();
                }
                else if (ApplicationHelper.DropSolution)
                {
                    Resu = DropParams();
                }
                else if (ApplicationHelper.GenerateScripts)
                {
                    Resu = ParamsToGenerateScriptOrOther();
                }
                else if (ApplicationHelper.ConfigureHttp)
                {
                    Resu = HttpParams();
                }
                else
                {
                    Resu = ParamsToGenerateScriptOrOther();
                }
            }
            catch (Exception)
            {
                Resu = "ERR_INCORRECT_PARAMETER";
            }

            if (Strings.UCase(Resu) != "OK")
            {
                LogErrorAndExit(Resu, tra, Resu);
            }

            ApplicationHelper.FolderRuntimeServer = FolderRuntimeServer;

            if (!ApplicationHelper.DropSolution)
            {
                ApplicationHelper.DbReqSrv = DbReqSrv;
            }

            // The solution client is created only when none exists and connected only when it is
            // not already connected. A failed Connect traces the host and the reply and throws
            // ApplicationException, which Main does not catch and LaunchConfigurator reports as
            // fatal.
            if (_adxAdmSolution == null)
            {
                IServer server = ServerProvider.GetServer(_xmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername").InnerText, Cfg);
                _adxAdmSolution = ClientBuilder.NewAdxAdmin(server.GetHostName(), server.GetPort(), server.GetUser(), server.GetPwd(), Cfg);
            }
            if (!_adxAdmSolution.IsServerConnected())
            {
                string sResu = _adxAdmSolution.Connect();
                if (sResu != AdxServer.CST_RESPONSE_OK)
                {
                    tra.Error(_txtHelper.GetText("errCantOpenServer"));
                    tra.Error(_adxAdmSolution.GetHostName());
                    tra.Error(sResu);
                    throw new ApplicationException();
                }
            }

            // The helper receives the same client object as both AdxAdmSolution and
            // AdxAdmAdxInstall.
            ApplicationHelper.AdxAdmSolution = _adxAdmSolution;
            ApplicationHelper.AdxAdmAdxInstall = _adxAdmSolution;

            // The database admin is opened only when manualconf is false and the run is not a
            // folder import. Otherwise this method neither gives the helper a database client nor
            // takes DbPlatform from a connection.
            bool useInstallAdmin = !_adxSolution.ComponentDatabase.GetBoolValue("component.database.manualconf");
            if (useInstallAdmin && ApplicationHelper.BImportFolder)
            {
                useInstallAdmin = false; // mode serveur distant sans administration base de données pour l'import de dossier
            }

            if (useInstallAdmin)
            {
                if (_adxAdmAdxDatabase == null)
                {
                    IServer server = ServerProvider.GetServer(_adxSolution.ComponentDatabase.ServerName, Cfg);
                    _adxAdmAdxDatabase = ClientBuilder.NewAdxAdmin(server.GetHostName(), server.GetPort(), server.GetUser(), server.GetPwd(), Cfg);
                }
                if (!_adxAdmAdxDatabase.IsServerConnected())
                {
                    string sResu = _adxAdmAdxDatabase.Connect();
                    if (sResu != AdxServer.CST_RESPONSE_OK)
                    {
                        tra.Error(_txtHelper.GetText("errCantOpenServer") + "  " + _adxAdmAdxDatabase.GetHostName() + " : " + sResu);
                        throw new ApplicationException(); ;
                    }
                }

                ApplicationHelper.AdxAdmAdxDatabase = _adxAdmAdxDatabase;
                ApplicationHelper.DbPlatform = _adxAdmAdxDatabase.Platform;
            }

            if (_adxAdmAdxRuntime == null)
            {
                // The XPath here is relative, but evaluated on the document node, "module/..."
                // reaches the same root element as the "/module/..." path used for the solution
                // client.
                IServer server = ServerProvider.GetServer(_xmlComposantRuntime.SelectSingleNode("module/component.runtime.servername").InnerText, Cfg);
                _adxAdmAdxRuntime = ClientBuilder.NewAdxAdmin(server.GetHostName(), server.GetPort(), server.GetUser(), server.GetPwd(), Cfg);
            }
            if (!_adxAdmAdxRuntime.IsServerConnected())
            {
                string sResu = _adxAdmAdxRuntime.Connect();
                if (sResu != AdxServer.CST_RESPONSE_OK)
                {
                    tra.Error(_txtHelper.GetText("errCantOpenServer"));
                    tra.Error(_adxAdmAdxRuntime.GetHostName());
                    tra.Error(sResu);
                    throw new ApplicationException();
                }
            }

            ApplicationHelper.AdxAdmAdxRuntime = _adxAdmAdxRuntime;

            // The builders above read the documents and the solution from this class's fields;
            // these assignments hand the same objects to the helper for the steps Main runs later.
            ApplicationHelper.XmlComposantApplication = _xmlComposantApplication;
            ApplicationHelper.XmlComposantRuntime = _xmlComposantRuntime;
            ApplicationHelper.AdxSolution = _adxSolution;

            // With temp dir T, separator "/", RuntimeServer "srv", folder "F1" and FldType "X",
            // the path is "T/Components/srv_F1_APPLICATION_X". Import mode uses FoldernameToImport
            // in place of FolderdName, so each imported folder gets its own directory.
            CompoServerDirectory = ResourceHelper.GetTempDirectory(Cfg) + Config.LocalPlatformSep + "Components" + Config.LocalPlatformSep + ApplicationHelper.RuntimeServer + "_" + (ApplicationHelper.BImportFolder ? ApplicationHelper.FoldernameToImport : ApplicationHelper.FolderdName) + "_" + "APPLICATION" + "_" + ApplicationHelper.FldType;
        }

        /// <summary>
        /// Also serves as the fallback branch of ManageArguments. The result of
        /// ConnectToApplicationAdxAdmin is not checked, because a non-OK reply throws there and
        /// only "OK" is returned.
        /// </summary>
        private string ParamsToGenerateScriptOrOther()
        {
            ConnectToApplicationAdxAdmin();

            ApplicationHelper.SolutionLabel = _adxSolution.Label;
            ApplicationHelper.SolutionComment = _adxSolution.Comment;
            // The runtime module must carry a name attribute: the indexer result is used without
            // ?., so a missing attribute throws, unlike the fallback in
            // ConnectToApplicationAdxAdmin.
            ApplicationHelper.AdxRuntimeName = _xmlComposantRuntime.SelectSingleNode("/module").Attributes["name"].InnerText;
            ApplicationHelper.AdxRuntimeHostname = _xmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername")?.InnerText;
            ApplicationHelper.DatabaseServer = _adxSolution.ComponentDatabase.ServerName;
            DbReqSrv = ServerProvider.GetServer(_adxSolution.ComponentDatabase.ServerName, Cfg);

            var SolutionHelper = new SolutionHelper(_adxSolution, _xmlComposantRuntime, Cfg);
            ApplicationHelper.DatabaseName = SolutionHelper.GetDatabaseName();

            ApplicationHelper.DbHome = _xmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.dbhome")?.InnerText;

            ApplicationHelper.ApacheDir = _xmlComposantApplication.SelectSingleNode("/module/application.http.apachedir")?.InnerText;
            // ConfigureHttp can become true here while GenerateScripts stays true. Main therefore
            // tests "ConfigureHttp and not GenerateScripts" wherever it means an HTTP-only run.
            ApplicationHelper.ConfigureHttp = UseApache(_xmlComposantApplication) && !string.IsNullOrEmpty(ApplicationHelper.ApacheDir);

            // The public HTTP values are blanked for this mode; only HttpParams reads them from
            // the application document.
            ApplicationHelper.HttpHostPublic = "";
            ApplicationHelper.HttpPortPublic = "";
            ApplicationHelper.HttpUncPath = "";

            return "OK";
        }
        /// <summary>
        ///	    Connexion aux deux applications admins
        /// </summary>
        private string ConnectToApplicationAdxAdmin()
        {
            // The runtime server name comes from the runtime document. It falls back to the
            // application component's ServerName when the document is null or the node is missing.
            var RuntimeServerName = _xmlComposantRuntime?.SelectSingleNode("/module/component.runtime.servername")?.InnerText ?? _adxSolution.ComponentApplication.ServerName;
            ApplicationHelper.RuntimeServer = RuntimeServerName;
            FolderRuntimeServer = ServerProvider.GetServer(RuntimeServerName, Cfg);

            string sResu;
            try
            {
                // Only the client creation is wrapped in try. An exception there is traced with
                // host and port and rethrown. A non-OK Connect reply closes the client, traces the
                // reply and throws ApplicationException.
                _adxAdmAdxInstall = ClientBuilder.NewAdxAdmin(
                                  FolderRuntimeServer.GetHostName(),
                                  FolderRuntimeServer.GetPort(),
                                  FolderRuntimeServer.GetUser(),
                                  FolderRuntimeServer.GetPwd(), Cfg);
            }
            catch (Exception ex)
            {
                tra.Error(_txtHelper.GetText("errCantOpenServer") + "  " + FolderRuntimeServer.GetHostName() + ":" + FolderRuntimeServer.GetPort() + " ");
                tra.Error(ex);
                throw;
            }

            sResu = _adxAdmAdxInstall.Connect();
            if (sResu != AdxServer.CST_RESPONSE_OK)
            {
                _adxAdmAdxInstall?.Close();

                tra.Error(_txtHelper.GetText("errCantOpenServer") + "  " + FolderRuntimeServer.GetHostName() + " : " + sResu);
                throw new ApplicationException(); ;
            }

            // The runtime platform is read from the connected install client, so it reflects the
            // server actually reached.
            ApplicationHelper.RuntimePlatform = _adxAdmAdxInstall.Platform;

            // FolderdName uses the runtime module's name attribute when present and otherwise the
            // application component's Name; FldType and SolutionName come from the solution.
            ApplicationHelper.FolderdName = _xmlComposantRuntime?.SelectSingleNode("/module")?.Attributes["name"]?.InnerText ?? _adxSolution.ComponentApplication.Name;
            ApplicationHelper.FldType = _adxSolution.ComponentApplication.Type;
            ApplicationHelper.SolutionName = _adxSolution.Name;
            return sResu;
        }

        /// <summary>
        /// Drop mode needs only the runtime connection and ApacheDir. It sets no database server
        /// name or DbReqSrv.
        /// </summary>
        private string DropParams()
        {
            ConnectToApplicationAdxAdmin();

            ApplicationHelper.ApacheDir = _xmlComposantApplication.SelectSingleNode("/module/application.http.apachedir")?.InnerText;

            return "OK";
        }

        /// <summary>
        /// Each of the four HTTP values is null when its node is missing. A null ApacheDir later
        /// makes Main log ERR_UNKNOWN_HTTP_DIR.
        /// </summary>
        private string HttpParams()
        {
            ConnectToApplicationAdxAdmin();

            ApplicationHelper.ApacheDir = _xmlComposantApplication.SelectSingleNode("/module/application.http.apachedir")?.InnerText;

            ApplicationHelper.HttpHostPublic = _xmlComposantApplication.SelectSingleNode("/module/application.http.hostnamepublic")?.InnerText;

            ApplicationHelper.HttpPortPublic = _xmlComposantApplication.SelectSingleNode("/module/application.http.portpublic")?.InnerText;

            ApplicationHelper.HttpUncPath = _xmlComposantApplication.SelectSingleNode("/module/application.http.uncx3path")?.InnerText;

            return "OK";
        }

        private string ParamsImportFolder()
        {
            ConnectToApplicationAdxAdmin();

            //Lecture des informations de la solution

            var db = new SolutionHelper(_adxSolution, _xmlComposantRuntime, Cfg);

            // Import positional arguments start at index argIndex, the first argument after the
            // switches where ReadArguments stopped: argIndex is the folder name, argIndex+1 the
            // data folder, argIndex+3 and argIndex+4 the data and index sizes, argIndex+5 the SQL
            // file group, argIndex+6 and argIndex+7 the user and password, argIndex+8 the
            // reference folder, argIndex+9 to argIndex+11 cop, dos and history, argIndex+12 and
            // argIndex+13 two TRUE/FALSE flags. All of these are read without a length check, so a
            // short command line throws here and ManageArguments turns it into
            // ERR_INCORRECT_PARAMETER.
            ApplicationHelper.FoldernameToImport = Args[argIndex];
            ApplicationHelper.FolderImportData = Args[argIndex + 1];

            // Gérer le dossier frais dans le cadre d'un import de produit

            if (ParseHelper.IsAbsolutePath(ApplicationHelper.FolderImportData))
            {
                // An absolute data path is kept whole in FolderFullPath, and FolderImportData is
                // cut down to its last segment; for example, "/data/FOLD" leaves "FOLD".
                ApplicationHelper.FolderFullPath = ApplicationHelper.FolderImportData;
                ApplicationHelper.FolderImportData = System.IO.Path.GetFileName(ApplicationHelper.FolderImportData);
            }

            ApplicationHelper.DatabaseServer = _adxSolution.ComponentDatabase.ServerName;
            DbReqSrv = ServerProvider.GetServer(_adxSolution.ComponentDatabase.ServerName, Cfg);

            ApplicationHelper.DatabaseName = db.GetDatabaseName();

            // La taille des fichiers de data .dat et index .ndx

            ApplicationHelper.ImpOraSizDat = Args[argIndex + 3];

            // The argument exists but can be an empty string, in which case the CommCST default
            // applies. The file group likewise falls back to "1".
            if (string.IsNullOrEmpty(ApplicationHelper.ImpOraSizDat))
            {
                ApplicationHelper.ImpOraSizDat = CommCST.SizeData.ToString();
            }

            ApplicationHelper.ImpOraSizIdx = Args[argIndex + 4];

            if (string.IsNullOrEmpty(ApplicationHelper.ImpOraSizIdx))
            {
                ApplicationHelper.ImpOraSizIdx = CommCST.SizeIndex.ToString();
            }

            ApplicationHelper.SqlOtherFileGroup = Args[argIndex + 5];
            if (string.IsNullOrEmpty(ApplicationHelper.SqlOtherFileGroup))
            {
                ApplicationHelper.SqlOtherFileGroup = "1";
            }

            ApplicationHelper.LornetroUser = Args[argIndex + 6];
            ApplicationHelper.LornetroPasswd = Args[argIndex + 7];

            ApplicationHelper.ReferenceFolder = Args[argIndex + 8];

            //' VersionH7 on remet les parametres manquants cop et dos

            ApplicationHelper.DosCop = Args[argIndex + 9];
            ApplicationHelper.DosDos = Args[argIndex + 10];
            ApplicationHelper.FolderHistory = Args[argIndex + 11];
            //' Versionh8 petits dossiers

            ApplicationHelper.SvgDel = AreEqualsIC(Args[argIndex + 12], "TRUE");

            // Le flag histo only
            ApplicationHelper.HistoOnly = AreEqualsIC(Args[argIndex + 13], "TRUE");

            // Besoin du multithreadsMode

            if (Args.Length > (argIndex + 14))
            {
                // The two trailing arguments are read only when present. bool.TryParse ignores
                // case and yields false for anything else, and int.TryParse yields 0 on bad input,
                // so "abc" gives NumberOfThreads 0.
                bool.TryParse(Args[argIndex + 14], out bool mt);
                ApplicationHelper.MultiThreadsMode = mt;
            }

            if (Args.Length > (argIndex + 15))
            {
                int.TryParse(Args[argIndex + 15], out int noftr);
                ApplicationHelper.NumberOfThreads = noftr;
            }


            return "OK";
        }

        private string Progression()
        {
            return "OK";
        }

        

        /// <summary>
        /// Writes txt as one Info trace line unless silent mode is on. A CR_LF of NoCr or "" gives
        /// the same line, and any other value writes nothing; for example, OutPut("Ok", "") and
        /// OutPut("Reading...", NoCr) each add one line.
        /// </summary>
        private void OutPut(string txt, string CR_LF = "")
        {
            if ((silentMode == false))
            {
                if ((CR_LF == NoCr))
                {
                    tra.Info(txt);
                }
                else if (CR_LF == "")
                {
                    tra.Info(txt);
                }
            }
        }

        #endregion
    }
}
