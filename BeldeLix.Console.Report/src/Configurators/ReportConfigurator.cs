/*
 * Runs one configuration command against a print report server and records its progress as an XML
 * list of steps, whose statuses move from "wait" to "run" and then to "ok", "ko" or "warn". The
 * constructor fixes the parameter text and the step list from the command. Every call to
 * CreateProgressFile rebuilds the progress document and raises ProgressChanged. Launch picks a
 * branch by command and runs its steps in order, and each step usually starts only after the
 * previous one returned "ok". Steps share one admin connection to the report server, which
 * AdxadminConnect opens on first use and Launch closes in its finally block. Publishing to several
 * solutions runs one thread-pool task per solution, and a locked key list keeps two tasks from
 * saving the same server and solution at the same time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Report.Controller;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.Report.Configurators
{
    /// <summary>
    /// Each instance handles only the command passed to its constructor; the step texts, the step
    /// count and the parameter text are fixed at construction, and Launch indexes the step arrays
    /// by fixed positions that must match what CreateSteps built for that command.
    /// </summary>
    public class ReportConfigurator : IAdxConfigurator
    {
        #region var

        protected Config _cfgConfig;
        protected MonitoredMemoryTrace _traceHelper;
        protected IText _txtHelper;
        /// <summary>
        /// Component XML of the report server; its module children feed the parameters, its module
        /// node names the report server, and UpdateAdxinstall appends a fresh component node to its
        /// document element.
        /// </summary>
        protected XmlDocument _xmlCompReport;
        protected ReportCtrl _reportCtrl;

        /// <summary>
        /// Selects both the step list and the branch taken in Launch; the values handled are
        /// "setconfig", "setadxsols", "addadxsols", "deladxsols", "resetcomponent" and
        /// "removeprofile", and any other value gets a single step that Launch never runs.
        /// </summary>
        protected string _strCommand;
        /// <summary>
        /// Request XML of the command; the setconfig branch replaces it with the reply of a
        /// solution listing, so later readers look under the reply path when the request path has
        /// no solutions.
        /// </summary>
        protected XmlDocument _xmlCommand;
        /// <summary>
        /// Solution whose solution.xml AddOrRemovePublishSolution reads and saves; only that method
        /// uses it.
        /// </summary>
        protected IAdxSolution _adxSolpublished;
        /// <summary>
        /// Connection to the published solution's server, created by AddOrRemovePublishSolution; it
        /// is closed there and closed again in Launch's finally block if it is set.
        /// </summary>
        protected IAdxAdmin _adxAdmSolution = null;
        /// <summary>
        /// Connection to the report server's admin, created once by AdxadminConnect and reused by
        /// every later step of the same Launch.
        /// </summary>
        protected IAdxAdmin _adxAdmAdxInstall = null;

        protected XmlDocument _xmlProgress;
        protected string _strParameter;
        /// <summary>
        /// Same length as _lstStepText, index for index; CreateProgressFile pairs the two arrays to
        /// write each step's task and status.
        /// </summary>
        protected string[] _lstStepState;
        protected string[] _lstStepText;
        /// <summary>
        /// Index of the step being run; the catch block in Launch marks only this index "ko", so
        /// earlier steps keep their result and later ones stay "wait".
        /// </summary>
        protected int _nCurrentStep;

        // set a funnel to prevent conflict on solution.xml download and new upload when two requests comes two times  
        private readonly List<string> funnel = new List<string>();

        #endregion var

        #region Initialization
        /// <summary>
        /// The order of the calls below matters: the text helper must exist before CreateSteps
        /// looks up step labels, and both arrays must exist before CreateProgressFile loops over
        /// them. ProgressChanged is raised during construction, but no handler can be attached yet,
        /// so that first raise reaches no one.
        /// </summary>
        public ReportConfigurator(XmlDocument pxmlCompReport, string pstrCommand, XmlDocument pxmlCommand, IAdxSolution padxSol, ReportCtrl preportCtrl, Config pConfig)
        {
            _cfgConfig = pConfig;
            // Read before CreateSteps, which takes the localized step labels from this helper.
            _txtHelper = ResourceHelper.GetText(_cfgConfig);
            _traceHelper = new MonitoredMemoryTrace();
            _xmlCompReport = pxmlCompReport;
            _strCommand = pstrCommand;
            _xmlCommand = pxmlCommand;
            _reportCtrl = preportCtrl;
            _adxSolpublished = padxSol;
            // Uses _xmlCommand and _xmlCompReport, which are set above, so it must stay after
            // those assignments.
            CreateParameters();
            CreateSteps();
            // Builds the first progress document with every step at "wait", so XmlProgress is
            // never null after construction.
            CreateProgressFile();
        }
        #endregion Initialization
        #region IAdxConfigurator Members

        /// <summary>
        /// Accepts any argument list, does no work and always reports success.
        /// </summary>
        public bool LaunchPreAction(List<string> args)
        {
            return true;
        }

        public void CreateProgressFile()
        {
            // Starts from an empty header each time, so an end time written earlier is lost on
            // every rebuild; Launch therefore writes the end time only after the last rebuild.
            StringBuilder sbXmlProgress = new StringBuilder("<progress><header><title/><endtime/></header>");
            // Emits one step element per array index. For example, setconfig at start gives three
            // steps: the command name, then the two localized labels, all with status "wait".
            for (int nIdx = 0; nIdx < _lstStepState.Length; nIdx++)
            {
                sbXmlProgress.Append("<step>");
                sbXmlProgress.Append("<task>" + _lstStepText[nIdx] + "</task>");
                sbXmlProgress.Append("<status>" + _lstStepState[nIdx] + "</status>");
                sbXmlProgress.Append("</step>");
            }
            sbXmlProgress.Append("</progress>");
            XmlDocument xmlDocumentTmp = new XmlDocument();
            xmlDocumentTmp.LoadXml(sbXmlProgress.ToString());
            // A new document replaces the old one on every call, so a caller that kept an earlier
            // XmlProgress reference still holds the older snapshot and must read the property
            // again after each event.
            _xmlProgress = xmlDocumentTmp;
            //Evenement
            OnProgressChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Creation of the string containing the parameters of taks
        /// </summary>
        public virtual void CreateParameters()
        {
            // Builds one "name=value" line, ended by CRLF, per element; request data children come
            // first, then the module children of the component XML. For example, a data child
            // named srvport holding 1890 gives "srvport=1890" followed by CRLF. A null document
            // adds nothing, and two null documents give an empty string.
            StringBuilder sbParameter = new StringBuilder();
            if (_xmlCommand != null)
            {
                // The absolute path plus "*" selects only element children of the request data,
                // not text or attributes.
                foreach (XmlNode node in _xmlCommand.SelectNodes("/x3webadmin/request/data/*"))
                {
                    sbParameter.Append(node.LocalName + "=" + node.InnerText + "\r\n");
                }
            }
            if (_xmlCompReport != null)
            {
                // Relative to the document element, so only module children directly under the
                // root are read.
                foreach (XmlNode node in _xmlCompReport.DocumentElement.SelectNodes("./module/*"))
                {
                    sbParameter.Append(node.LocalName + "=" + node.InnerText + "\r\n");
                }
            }
            _strParameter = sbParameter.ToString();
        }
        /// <summary>
        /// Creation of the steps of the task
        /// </summary>
        public virtual void CreateSteps()
        {
            // The first step's text is the command name itself. The resulting counts are 3 for
            // setconfig; 2 for addadxsols, deladxsols, resetcomponent and removeprofile; and 1 for
            // anything else, such as setadxsols. Launch writes to indexes 1 and 2 only in branches
            // that have those steps.
            List<string> olstSteps = new List<string>
            {
                _strCommand
            };
            if (_strCommand == "setconfig")
            {
                olstSteps.Add(_txtHelper.GetText("lblStepReportAdxinstall"));
                olstSteps.Add(_txtHelper.GetText("lblStepMajPubs"));
            }
            else if (_strCommand == "addadxsols" || _strCommand == "deladxsols")
            {
                olstSteps.Add(_txtHelper.GetText("lblStepMajPubs"));
            }
            else if (_strCommand == "resetcomponent")
            {
                olstSteps.Add(_txtHelper.GetText("lblStepReportAdxinstall"));
            }
            else if (_strCommand == "removeprofile")
            {
                // Replaces the text of the first entry instead of adding a step, so removeprofile
                // keeps two steps in total.
                olstSteps[0] = "removeprofile: Uninstall service and remove profile from Xml PrintServer config files";
                olstSteps.Add("Remove profile from solution.xml");
            }

            _lstStepText = olstSteps.ToArray();
            // The states are filled below with "wait"; Launch later sets "run" and then the step's
            // returned result.
            _lstStepState = new string[olstSteps.Count];// Etat des taches (ok,run,wait,ko)
            for (int nIdx = 0; nIdx < olstSteps.Count; nIdx++)
            {
                _lstStepState[nIdx] = "wait";
            }
        }


        #endregion IAdxConfigurator Members

        #region evenement
        /// <summary>
        /// Raised after each rebuild of the progress document and once more after the end time is
        /// written.
        /// </summary>
        public event EventHandler ProgressChanged;
        protected virtual void OnProgressChanged(EventArgs e)
        {
            // The null-conditional call does nothing when no handler is attached.
            ProgressChanged?.Invoke(this, e);
        }


        #endregion evenement

        /// <summary>
        /// Accesseur du xml de progression
        /// </summary>
        public XmlDocument XmlProgress
        {
            // Returns the current document, which is replaced on every CreateProgressFile call.
            get { return _xmlProgress; }
        }
        /// <summary>
        /// Accesseur du string des parametres
        /// </summary>
        public string ConfiguratorParameters
        {
            // The "name=value" lines built once by CreateParameters; they are not rebuilt when
            // _xmlCommand is replaced later.
            get { return _strParameter; }
        }
        /// <summary>
        /// Accesseur du string de la trace de la tache
        /// </summary>
        public IMonitoredTrace ConfiguratorTrace
        {
            // The same trace object that every step writes to during Launch.
            get { return _traceHelper; }
        }

        #region LancementTache

        public void LaunchConfigurator()
        {
            // Runs the whole task on the calling thread; it returns only after all steps,
            // including any parallel solution updates, are done.
            Launch();
        }


        /// <summary>
        /// Execution de la tache
        /// </summary>
        public virtual void Launch()
        {
            // Each step follows the same pattern: set the state to "run", rebuild, call the step,
            // store its result, then rebuild again, so listeners see both the start and the end of
            // each step. Any exception ends the task through the catch block below.
            try
            {
                _traceHelper.Info("---------------------------------------------------------------------");
                // Only the banner text depends on the command here; setadxsols and unknown
                // commands share the setconfig banner.
                if (_strCommand == "setconfig")
                {
                    _traceHelper.Info(_txtHelper.GetText("lblStartProgressReport"));
                }
                else if (_strCommand == "addadxsols" || _strCommand == "deladxsols")
                {
                    _traceHelper.Info(_txtHelper.GetText("lblStartMajPubReport"));
                }
                else if (_strCommand == "resetcomponent")
                {
                    _traceHelper.Info(_txtHelper.GetText("lblStartUnConfigReport"));
                }
                else if (_strCommand == "removeprofile")
                {
                    _traceHelper.Info("Removing server profile: ");
                }
                else
                {
                    _traceHelper.Info(_txtHelper.GetText("lblStartProgressReport"));
                }
                _traceHelper.Info("---------------------------------------------------------------------");
                _traceHelper.Info(_txtHelper.GetText("lblStartProgress") + " " + DateTime.Now);
                // The setconfig branch has three steps: send the configuration, update adxinstall,
                // then refresh the published solutions.
                if (_strCommand == "setconfig")
                {
                    _nCurrentStep = 0;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();
                    string strResult = Setconfig();
                    _lstStepState[_nCurrentStep] = strResult;
                    CreateProgressFile();
                    // Step 1 runs only when step 0 returned "ok".
                    if (strResult == "ok")
                    {
                        _nCurrentStep = 1;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();
                        strResult = UpdateAdxinstall();
                        _lstStepState[_nCurrentStep] = strResult;
                        CreateProgressFile();
                    }
                    // strResult still holds step 0's result when step 1 was skipped, so a failed
                    // step 0 skips step 2 as well.
                    if (strResult == "ok")
                    {
                        _nCurrentStep = 2;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();
                        string strLegacyResult;
                        // Both branches below leave the solution listing in _xmlCommand: the
                        // direct branch serializes the reply object into it, and the legacy branch
                        // receives it through the out argument.
                        if (_reportCtrl.IsPrintDirectMode(_xmlCompReport))
                        {
                            // _adxAdmAdxInstall is set here, because step 0 returns "ok" only
                            // after AdxadminConnect has succeeded.
                            PrintRequestDirectMode request = new PrintRequestDirectMode(_xmlCompReport, _adxAdmAdxInstall.AdxSadfsqCli, _cfgConfig, _traceHelper);
                            X3WebadminXml replyObject = request.GetAdxSolutions();
                            // After the setconfig, the print content code 64x is installed so the connection string has params for sqlserver
                            // We need to update the connection string optionnaly PrintContentSqlServerTrustServerCertificate
                            if (_reportCtrl.IsPrintServer64x(_xmlCompReport))
                            {
                                // Runs only when the controller reports the 64x print server; it
                                // may fill blank ODBC settings on solutions whose Db is 2 and save
                                // the server solutions file.
                                strResult = UpdateSQLServerParams(strResult, replyObject);
                            }
                            _xmlCommand = ConfigReadWriteHelper.SerializeToXml(replyObject);
                            // The reply status is upper-cased and then compared against "OK"
                            // below.
                            strLegacyResult = Strings.UCase(replyObject.Reply.Status);
                        }
                        else
                        {
                            strLegacyResult = _reportCtrl.AdxAdminRequest(_xmlCompReport, _adxAdmAdxInstall.AdxSadfsqCli, _reportCtrl.GetXmlRequest(_xmlCompReport, "getadxsols"), out _xmlCommand);
                        }
                        if (Strings.UCase(strLegacyResult) == "OK")
                        {
                            // Wait blocks this thread until every per-solution update task has
                            // finished. The result is "ko" only when the report server connection
                            // fails or _xmlCommand is null; otherwise it is "ok", and per-solution
                            // warnings appear only in the trace.
                            Task<string> task = UpdateSolutionPublishedAsync();
                            task.Wait();
                            strResult = task.Result;
                        }
                        else
                        {
                            // A failed solution listing marks step 2 "ko" and skips the
                            // solution.xml updates.
                            _traceHelper.Error(_txtHelper.GetText("errLoadPubs") + Config.LocalPlatformBr + strLegacyResult);
                            strResult = "ko";
                        }
                        _lstStepState[_nCurrentStep] = strResult;
                        CreateProgressFile();
                    }
                }
                else if (_strCommand == "removeprofile")
                {
                    // Step 1, which removes the profile from solution.xml, runs only after step 0
                    // has removed the service and the server configuration.
                    _nCurrentStep = 0;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();
                    string strResult = RemoveProfileXmlAndServices();
                    _lstStepState[_nCurrentStep] = strResult;
                    CreateProgressFile();
                    if (strResult == "ok")
                    {
                        _nCurrentStep = 1;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();
                        strResult = RemoveProfileFromXmlSolution();
                        _lstStepState[_nCurrentStep] = strResult;
                        CreateProgressFile();
                    }
                }
                else if (_strCommand == "resetcomponent")
                {
                    // Step 1 updates adxinstall only after the reset request returned "ok".
                    _nCurrentStep = 0;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();
                    string strResult = ResetComponent();
                    _lstStepState[_nCurrentStep] = strResult;
                    CreateProgressFile();
                    if (strResult == "ok")
                    {
                        _nCurrentStep = 1;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();
                        strResult = UpdateAdxinstall();
                        _lstStepState[_nCurrentStep] = strResult;
                        CreateProgressFile();
                    }
                }
                else if (_strCommand == "setadxsols" || _strCommand == "addadxsols" || _strCommand == "deladxsols")
                {
                    // For addadxsols and deladxsols, step 1 runs even when step 0 returned "ko";
                    // setadxsols has only one step, which is why the condition below excludes it.
                    _nCurrentStep = 0;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();
                    string strResult = SetAdxsols();
                    _lstStepState[_nCurrentStep] = strResult;
                    CreateProgressFile();
                    if (_strCommand != "setadxsols")
                    {
                        _nCurrentStep = 1;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();
                        // Passes the command through so that the same method either adds or
                        // removes the report component.
                        strResult = AddOrRemovePublishSolution(_strCommand);
                        _lstStepState[_nCurrentStep] = strResult;
                        CreateProgressFile();
                    }
                }
                _traceHelper.Info(_txtHelper.GetText("lblEndProgress") + " " + DateTime.Now);
                _traceHelper.Info("---------------------------------------------------------------------");
                if (_strCommand == "setconfig")
                {
                    _traceHelper.Info(_txtHelper.GetText("lblEndProgressReport"));
                }
                else if (_strCommand == "addadxsols" || _strCommand == "deladxsols")
                {
                    _traceHelper.Info(_txtHelper.GetText("lblEndMajPubReport"));
                }
                else if (_strCommand == "resetcomponent")
                {
                    _traceHelper.Info(_txtHelper.GetText("lblEndUnConfigReport"));
                }
                else
                {
                    _traceHelper.Info(_txtHelper.GetText("lblEndProgressReport"));
                }
                _traceHelper.Info("---------------------------------------------------------------------");
                // Written after the last rebuild, because each CreateProgressFile call clears this
                // element.
                _xmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
                OnProgressChanged(EventArgs.Empty);
            }
            catch (Exception ex)
            {
                // Marks only the step that was running; the progress document is rebuilt, given an
                // end time and announced, just as on normal completion.
                _lstStepState[_nCurrentStep] = "ko";
                CreateProgressFile();
                _xmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
                OnProgressChanged(EventArgs.Empty);
                _traceHelper.Fatal("configuration aborted");
                _traceHelper.Fatal(ex.Message);
                // The stack trace is written only when Config.GDEBUG is set.
                if (Config.GDEBUG) { _traceHelper.Fatal(ex.StackTrace); }
            }
            finally
            {
                // Closes whichever connections were opened; each check guards against a step that
                // never reached its connection.
                if (_adxAdmAdxInstall != null) { _adxAdmAdxInstall.Close(); }
                if (_adxAdmSolution != null) { _adxAdmSolution.Close(); }
            }
        }

        #endregion LancementTache

        /// <summary>
        /// Update Server connection string with optionnaly SqlServer PrintContentSqlServerTrustServerCertificate param
        /// </summary>
        /// <param name="strResult">adxeditionsolutions.xml</param>
        /// <param name="replyObject">Get request result in command format</param>
        /// <returns></returns>
        private string UpdateSQLServerParams (string strResult, X3WebadminXml replyObject  )
        {
            // For each reply solution whose Odbc.Db is 2 and whose encrypt or trust setting is
            // blank, the method loads the full solution and copies only the blank values from its
            // main runtime component. For example, with OdbcEncrypt set and TrustServerCertificate
            // empty, only TrustServerCertificate is filled. The file is saved once, after the
            // loop, if at least one value was filled.
            bool bResult = false;
            if (replyObject != null)
            {
                foreach (SolutionXml xmlSolution in replyObject.Reply.Data?.Solutions)
                {
                    if (xmlSolution.Odbc.Db == 2)
                    {
                        if (string.IsNullOrEmpty(xmlSolution.Odbc.OdbcEncrypt) || string.IsNullOrEmpty(xmlSolution.Odbc.TrustServerCertificate))
                        {
                            IAdxSolution adxSolution;
                            // The result of this load replaces strResult, so the method returns
                            // the load result of the last solution it loaded, or the incoming
                            // value when none was loaded.
                            strResult = LoadFullXmlSolution(xmlSolution.Id, out adxSolution);
                            if (adxSolution == null) 
                            { 
                                _traceHelper.Error("Cannot load XmlSolution '" + xmlSolution.Id + "'. adxeditionserversolutions.xml cannot be saved.");
                            }
                            // When the load fails, adxSolution is null and this solution's values
                            // stay blank; the loop goes on with the next solution.
                            if (adxSolution?.ComponentRuntimeMain != null)
                            {
                                if (string.IsNullOrEmpty(xmlSolution.Odbc.OdbcEncrypt))
                                {
                                    xmlSolution.Odbc.OdbcEncrypt = adxSolution.ComponentRuntimeMain.GetStringValue("runtime.connection.odbcencrypt");
                                    bResult = true;
                                }
                                if (string.IsNullOrEmpty(xmlSolution.Odbc.TrustServerCertificate))
                                {
                                    xmlSolution.Odbc.TrustServerCertificate = adxSolution.ComponentRuntimeMain.GetStringValue("runtime.connection.trustservercertificate");
                                    bResult = true;
                                }
                            }
                        }
                    }
                }
            }
            if (bResult)
            {
                _traceHelper.Info("Saving adxeditionserversolutions.xml");
                // A single save covers every solution changed in the loop above.
                ConfigReadWriteHelper.SaveServerSolutionsConfig(replyObject, _xmlCompReport, _adxAdmAdxInstall.AdxSadfsqCli);
            }
            return strResult;
        }

        /// <summary>
        /// Finds the solution in the console's own solution list, connects to that solution's
        /// server, locates it by name in the server's list and reads its solution.xml. It returns
        /// OK only when that XML was read and loaded; every other path returns the not-OK response
        /// or the connect error.
        /// </summary>
        internal string LoadFullXmlSolution(string solId, out IAdxSolution adxSolution)
        {
            string strReturn = AdxServer.CST_RESPONSE_NOK;
            CAdxSolutionList adxConsoleSolList = ModuleCtrl.getSolutionListDelegate();
            // The "as" cast yields null for an entry that is missing or not a CAdxSolution, and
            // both cases return NOK.
            adxSolution = adxConsoleSolList[solId] as CAdxSolution;
            if (adxSolution == null)
            {
                _traceHelper.Error(string.Format("Error in ReportConfigurator.LoadFullXmlSolution({0}). Cannot find '{1}' solution in the list adxConsoleSolList={2}", 
                    solId, solId, adxConsoleSolList));
                return AdxServer.CST_RESPONSE_NOK;
            }

            IServer serv = ServerProvider.GetServer(adxSolution.Server, _cfgConfig);
            // The using block disposes the connection on every exit from this block.
            using (IAdxAdmin adxAdmSolution = ClientBuilder.NewAdxAdmin(serv.GetHostName(), serv.GetPort(),
                                serv.GetUser(), serv.GetPwd(), _cfgConfig))
            {
                strReturn = adxAdmSolution.Connect();
                if (strReturn != AdxServer.CST_RESPONSE_OK)
                {
                    _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + serv.GetHostName() + ":" + serv.GetPort() + ")");
                    // A blank stored password adds a hint to log in on that server.
                    if (string.IsNullOrEmpty(serv.GetPwd()))
                    {
                        _traceHelper.Error("It seems that you have not been authenticated on this server yet, so please log in as '" +
                                           serv.GetUser() + "' and enter your password.");
                    }
                    _traceHelper.Error(strReturn);
                }

                IAdxSolution solX3 = GetSolutionFromList(adxAdmSolution, serv, solId);
                if (solX3 != null)
                {
                    XmlDocument xmlX3 = ConfigReadWriteHelper.ReadSolutionXml(solX3.ConfigPath, solX3.Server,
                                                        adxAdmSolution.AdxSadfsqCli, true);
                    if (xmlX3 != null)
                    {
                        // Loads into the object taken from the console list, so the change is
                        // visible to every later reader of that list.
                        adxSolution.FromXml(xmlX3);
                        strReturn = AdxServer.CST_RESPONSE_OK; 
                    }
                }
            }

            return strReturn;
        }


        /// <summary>
        /// Generate tnsnames.ora files in instantclient directories if profile oracle (db=1)
        /// </summary>
        /// <param name="xmlCompReport"></param>
        /// <returns></returns>
        private string GenerateTNSNAMES(XmlDocument xmlCommand, XmlDocument xmlCompReport)
        {
            // Writes tnsnames.ora only for request profiles whose odbc db attribute is '1'. With
            // no such profile, it returns "ok" and writes nothing. The return value is the result
            // of the last PutFile, or the connect result when no instant client directory exists.
            string strReturn = AdxadminConnect();
            if (strReturn != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }
            // Connect to the CAdxSadfsq and retrieve the PF_BREAK

            XmlNodeList odbcProfiles = xmlCommand.SelectNodes("/x3webadmin/request/data/solutions/solution/odbc[@db='1']");
            if (odbcProfiles.Count == 0)
            {
                // No ORACLE profile
                return "ok";
            }
            // The line break used in the generated file comes from the report server's file
            // client, so the file matches that server's platform.
            string cstPfBreak = _adxAdmAdxInstall.AdxSadfsqCli.PfBreakRow;
            string strTnsnames = string.Empty;
            foreach (XmlNode odbc in odbcProfiles)
            {
                string strOdbcHost = odbc.Attributes["host"]?.InnerText;
                string strOdbcBase = odbc.Attributes["base"]?.InnerText;
                string strOdbcPort = odbc.Attributes["port"]?.InnerText;
                string strOdbcId = odbc?.Attributes["id"]?.InnerText;
                // Every entry is followed by one more separator, so entries never run into each
                // other.
                strTnsnames += SolutionHelper.GetTnsNameContent(strOdbcHost, strOdbcBase, strOdbcPort, strOdbcId, cstPfBreak) + cstPfBreak;
            }
            IModule printSolutionApplication = _reportCtrl.CurrentModule;
            // Both values come from the module of the reportserver element whose name equals the
            // selected id; the version appears only in the trace, and the path is the base folder
            // for the instant client directories.
            string strReportVersion = xmlCompReport.SelectSingleNode("/reportserver[@name='" + printSolutionApplication.SelectedIdName + "']/module/component.report.version")?.InnerText?.Trim();
            string strReportPath = xmlCompReport.SelectSingleNode("/reportserver[@name='" + printSolutionApplication.SelectedIdName + "']/module/component.report.path")?.InnerText?.Trim();
            // Every directory in this list that exists under the report path receives the same
            // file; the loop does not stop at the first directory it finds.
            List<string> instantClientList = new List<string>();
            instantClientList.Add("instantclient_19_22");
            instantClientList.Add("instantclient_19_20");
            instantClientList.Add("instantclient_19_19");
            instantClientList.Add("instantclient_19_13");
            instantClientList.Add("instantclient_19_10");
            instantClientList.Add("instantclient_19_8");
            instantClientList.Add("instantclient_19_5");

            foreach (string strClientDir in instantClientList)
            {
                string strInstantclientPath = GetInstantClientPath(strReportPath, strClientDir);
                if (!string.IsNullOrEmpty(strInstantclientPath))
                {
                    // A failed write is traced at Info level and does not stop the writes to the
                    // remaining directories.
                    strReturn = _adxAdmAdxInstall.AdxSadfsqCli.PutFile(strInstantclientPath, strTnsnames);
                    if (strReturn != AdxServer.CST_RESPONSE_OK)
                    {
                        _traceHelper.Info("Creation of '" + strInstantclientPath + "' failed : " + strReturn);
                    }
                    else
                    {
                        _traceHelper.Info("Tnsnames.ora generated (" + strInstantclientPath + "). X3 PrintServer version " + strReportVersion + ".");
                    }
                }
            }
            return strReturn;
        }
        private string GetInstantClientPath(string reportPath, string instantClient)
        {
            // Joins the paths with backslashes. For example, report path R and instantclient_19_8
            // give R\instantclient_19_8\tnsnames.ora when that folder exists, and null when it
            // does not.
            string strFolder = reportPath + "\\" + instantClient;
            if (_adxAdmAdxInstall.AdxSadfsqCli.IsFileExist(strFolder) != AdxServer.CST_RESPONSE_OK)
            {
                // Le dernier InstantClient n'est pas le bons, on enchaine sur le precedent   instantclient_19_20
                _traceHelper.Debug("Directory '" + strFolder + "' doesn't exist. Try previous 'instantclient_19'");
                return null;
            }
            return strFolder + "\\tnsnames.ora";
        }
        private string AdxadminConnect()
        {
            // The connection is created only on the first call; later calls return OK without
            // connecting again.
            if (_adxAdmAdxInstall == null)
            {
                IServer adxServerReport = ServerProvider.GetServer(_xmlCompReport.DocumentElement.SelectSingleNode("./module/component.report.servername").InnerText, _cfgConfig);
                // When no password is known for the host, the cached entry for that host is used
                // as the password.
                string strPwd = adxServerReport.GetPwd();
                // Only a null password falls back to the cache; an empty string is passed on as it
                // is.
                if (strPwd == null && Config.GetDicoPassword().ContainsKey(adxServerReport.GetHostName()))
                {
                    strPwd = Config.GetDicoPassword()[adxServerReport.GetHostName()];
                }
                _adxAdmAdxInstall = ClientBuilder.NewAdxAdmin(adxServerReport.GetHostName(), adxServerReport.GetPort(), adxServerReport.GetUser(), strPwd, _cfgConfig);
                string strReplyOk = _adxAdmAdxInstall.Connect();
                if (strReplyOk != AdxServer.CST_RESPONSE_OK)
                {
                    _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin"));
                    _traceHelper.Error(strReplyOk);
                }
                return strReplyOk;
            }
            return AdxServer.CST_RESPONSE_OK;
        }
        /// <summary>
        /// Rename the profile in Xml PrintServer config files
        /// </summary>
        /// <returns></returns>
        public string Setconfig()
        {
            // Sends the configuration command to the report server through the direct-mode request
            // or the legacy admin request, depending on the component XML. The step result is "ok"
            // only when the reply is exactly "OK"; otherwise it is "ko".
            string strAdxAdminResult = AdxadminConnect();
            if (strAdxAdminResult != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }
            _traceHelper.Info(_txtHelper.GetText("msgBeginSetConfig"));
            // Direct mode passes the controller's ProfileId with the SetConfig action; the reply
            // document is discarded.
            if (_reportCtrl.IsPrintDirectMode(_xmlCompReport))
            {
                PrintRequestDirectMode req = new PrintRequestDirectMode(_xmlCompReport, _adxAdmAdxInstall.AdxSadfsqCli, _cfgConfig, _traceHelper);
                strAdxAdminResult = req.GetReply(PrintRequestDirectMode.ActionEnum.SetConfig, _xmlCommand, out _, _reportCtrl.ProfileId, true);
            }
            else
            {
                strAdxAdminResult = _reportCtrl.AdxAdminRequest(_xmlCompReport, _adxAdmAdxInstall.AdxSadfsqCli, _xmlCommand, out _);
            }
            if (strAdxAdminResult != "OK")
            {
                _traceHelper.Error(_txtHelper.GetText("errSetConfig"));
                _traceHelper.Error(strAdxAdminResult);
                return "ko";
            }
            _traceHelper.Info(_txtHelper.GetText("msgEndSetConfig"));
            return "ok";
        }


        /// <summary>
        /// Rename the profile in Xml PrintServer config files
        /// </summary>
        /// <returns></returns>
        private string SetAdxsols()
        {
            // Serves setadxsols, addadxsols and deladxsols. The tnsnames files are written first,
            // and their result does not change this step's status. Direct mode sends DelAdxSols
            // only for deladxsols and SetAdxSols for the other two commands; legacy mode sends the
            // request XML as it is.
            string strAdxAdminResult = AdxadminConnect();
            if (strAdxAdminResult != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }
            _traceHelper.Info(_txtHelper.GetText("msgBeginAdxSol") + " (" + (_reportCtrl.IsPrintDirectMode(_xmlCompReport) ? "Direct mode" : "Legacy mode") + ")");

            GenerateTNSNAMES(_xmlCommand, _xmlCompReport);

            if (_reportCtrl.IsPrintDirectMode(_xmlCompReport))
            {
                PrintRequestDirectMode req = new PrintRequestDirectMode(_xmlCompReport, _adxAdmAdxInstall.AdxSadfsqCli, _cfgConfig, _traceHelper);
                if (_strCommand == "deladxsols")
                {
                    strAdxAdminResult = req.GetReply(PrintRequestDirectMode.ActionEnum.DelAdxSols, _xmlCommand, out _, _reportCtrl.ProfileId, true);
                }
                else
                {
                    strAdxAdminResult = req.GetReply(PrintRequestDirectMode.ActionEnum.SetAdxSols, _xmlCommand, out _, _reportCtrl.ProfileId, true);
                }
            }
            else
            {
                strAdxAdminResult = _reportCtrl.AdxAdminRequest(_xmlCompReport, _adxAdmAdxInstall.AdxSadfsqCli, _xmlCommand, out _);
            }

            if (strAdxAdminResult != "OK")
            {
                _traceHelper.Error(_txtHelper.GetText("errAdxSol"));
                _traceHelper.Error(strAdxAdminResult);
                return "ko";
            }
            _traceHelper.Info(_txtHelper.GetText("msgEndAdxSol"));
            return "ok";
        }
        private string RemoveProfileXmlAndServices()
        {
            // Always uses the direct-mode request with the RemoveProfile action and an empty
            // profile id, whatever the component's mode.
            string strAdxAdminResult = AdxadminConnect();
            if (strAdxAdminResult != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }
            _traceHelper.Info("Deleting profile ...");
            PrintRequestDirectMode req = new PrintRequestDirectMode(_xmlCompReport, _adxAdmAdxInstall.AdxSadfsqCli, _cfgConfig, _traceHelper);
            // Unlike the other steps, the reply is compared with CST_RESPONSE_OK rather than the
            // literal "OK".
            if (req.GetReply(PrintRequestDirectMode.ActionEnum.RemoveProfile, _xmlCommand, out _, "", true) == AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Info("");
                return "ok";
            }
            _traceHelper.Error("not removed");
            return "ko";
        }
        private string RemoveProfileFromXmlSolution()
        {
            // Uses the component XML and the request XML held by this instance; the solution.xml
            // files edited are those named in the request.
            return RemoveProfileFromSolutionXml(_xmlCompReport, _xmlCommand);
        }

        private string ResetComponent()
        {
            // Same flow as Setconfig, but with the ResetComponent action; on failure it traces the
            // errSetConfig text.
            string strAdxAdminResult = AdxadminConnect();
            if (strAdxAdminResult != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }
            _traceHelper.Info(_txtHelper.GetText("msgBeginResetComponent"));
            if (_reportCtrl.IsPrintDirectMode(_xmlCompReport))
            {
                PrintRequestDirectMode req = new PrintRequestDirectMode(_xmlCompReport, _adxAdmAdxInstall.AdxSadfsqCli, _cfgConfig, _traceHelper);
                strAdxAdminResult = req.GetReply(PrintRequestDirectMode.ActionEnum.ResetComponent, _xmlCommand, out _, _reportCtrl.ProfileId, true);
            }
            else
            {
                strAdxAdminResult = _reportCtrl.AdxAdminRequest(_xmlCompReport, _adxAdmAdxInstall.AdxSadfsqCli, _xmlCommand, out _);
            }
            if (strAdxAdminResult != "OK")
            {
                _traceHelper.Error(_txtHelper.GetText("errSetConfig"));
                _traceHelper.Error(strAdxAdminResult);
                return "ko";
            }
            _traceHelper.Info(_txtHelper.GetText("msgEndResetComponent"));
            return "ok";
        }
        private string UpdateAdxinstall()
        {
            // Reads adxinstall from the report server, picks the REPORT component whose name
            // equals the module's name attribute, changes its properties according to the command,
            // copies the component back into the component XML and writes adxinstall again. Any
            // failure returns "ko".
            _traceHelper.Info(_txtHelper.GetText("msgBeginAdxInsUpdate"));
            string strAdxAdminResult = AdxadminConnect();
            if (strAdxAdminResult != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }
            CAdxInstall adxInstall;
            strAdxAdminResult = _adxAdmAdxInstall.GetAdxInstall(out adxInstall);
            if (strAdxAdminResult != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Error(_txtHelper.GetText("errCanGetAdxInstall"));
                _traceHelper.Error(strAdxAdminResult);
                return "ko";
            }
            IAdxComponent compReport = null;
            // Absent when the request has no such node; removeprofile and resetcomponent then
            // force "DEFAULT" below.
            string strAdxsolsprof = _xmlCommand.SelectSingleNode("/x3webadmin/request/data/all.processsrv.adxsolsprof")?.InnerText;
            if (_strCommand == "removeprofile" || _strCommand == "resetcomponent")
            {
                strAdxsolsprof = "DEFAULT";
            }
            string strXsdName = ReportCtrl.GetModuleXml(_xmlCompReport).Attributes["name"].InnerText;
            // The loop does not break, so the last matching component is the one used.
            foreach (IAdxComponent compAdxinstall in adxInstall.Components)
            {
                if (compAdxinstall.Name == strXsdName && compAdxinstall.Family == "REPORT")
                {
                    compReport = compAdxinstall;
                }
            }

            if (compReport == null)
            {
                _traceHelper.Error(_txtHelper.GetText("errCompNotFoundAdxInstall"));
                _traceHelper.Error(strAdxAdminResult);
                return "ko";
            }

            // The two conditions below exclude each other. A blank or DEFAULT profile activates
            // the main service and sets its port. Any other profile, for example P2, sets
            // report.profile.p2.status to active and report.profile.p2.port to the request's
            // srvport value.
            if (_strCommand == "setconfig")
            {
                if (string.IsNullOrEmpty(strAdxsolsprof) || strAdxsolsprof == "DEFAULT")
                {
                    compReport.Set("component.report.installstatus", "active");
                    // The srvport node must be present in the request; if it is missing, the
                    // InnerText read throws and Launch marks the step "ko".
                    string strAllProcesssrvPort = _xmlCommand.SelectSingleNode("/x3webadmin/request/data/all.processsrv.srvport").InnerText;
                    compReport.SetOrAdd("report.service.printport", strAllProcesssrvPort);
                    compReport.SetOrAdd("report.service.adxsolsprof", strAdxsolsprof);
                }
                if (!string.IsNullOrEmpty(strAdxsolsprof) && strAdxsolsprof != "DEFAULT")
                {
                    compReport.SetOrAdd("report.profile." + strAdxsolsprof.ToLower() + ".status", "active");
                    string strAllProcesssrvPort = _xmlCommand.SelectSingleNode("/x3webadmin/request/data/all.processsrv.srvport").InnerText;
                    compReport.SetOrAdd("report.profile." + strAdxsolsprof.ToLower() + ".port", strAllProcesssrvPort);
                }
            }
            else if (_strCommand == "removeprofile")
            {
                // Debug Admin: strAdxsolsprof is empty because request is  not xml Command (same like 7.1254 for retrocompatibility)
                // -> /x3webadmin/request/data/components/component[@name='prtsrv' and @server='%SERVER_APP%']/report.service.adxsolsprof
                // Debug Console strAdxsolsprof = '' XmlCommand not modified
                string strProfile = _xmlCommand.SelectSingleNode("/x3webadmin/request/data/components/component/report.service.adxsolsprof")?.InnerText;
                // Falls back to the controller's ProfileId when the request does not carry the
                // profile under components.
                if (string.IsNullOrEmpty(strProfile))
                {
                    strProfile = _reportCtrl.ProfileId;
                }
                compReport.Remove("report.profile." + strProfile.ToLower() + ".status");
                compReport.Remove("report.profile." + strProfile.ToLower() + ".port");
                // prevent forget to CleanCacheWebadmin
                ReportCtrl.CleanXmlCacheGetadxsols(_xmlCompReport, new List<string>() { "", strProfile });
                // Both caches are cleaned for the default entry "" and for the removed profile.
                ReportCtrl.CleanXmlCacheConfig(_xmlCompReport, new List<string>() { "", strProfile });
            }
            else if (_strCommand == "resetcomponent")
            {
                string strProfile = _reportCtrl.ProfileId;
                // Resetting a named profile removes only that profile's keys; resetting DEFAULT or
                // a blank profile sets the whole component to idle and clears its print port.
                if (!string.IsNullOrEmpty(strProfile) && strProfile != "DEFAULT")
                {
                    compReport.Remove("report.profile." + strProfile.ToLower() + ".status");
                    compReport.Remove("report.profile." + strProfile.ToLower() + ".port");
                }
                else
                {
                    compReport.Set("component.report.installstatus", "idle");
                    compReport.SetOrAdd("report.service.printport", "");
                }
                // prevent forget to CleanCacheWebadmin
                ReportCtrl.CleanXmlCacheGetadxsols(_xmlCompReport, new List<string>() { "", strProfile });
                // Both caches are cleaned for "" and the profile, just as in the removeprofile
                // branch.
                ReportCtrl.CleanXmlCacheConfig(_xmlCompReport, new List<string>() { "", strProfile });
            }
            else
            {
                compReport.Set("component.report.installstatus", "idle");
                compReport.SetOrAdd("report.service.printport", "");
            }
            // For removeprofile and resetcomponent the profile passed here is "DEFAULT", because
            // it was forced above.
            ReportCtrl.CleanModule(_xmlCompReport, strAdxsolsprof);
            // ImportNode makes a deep copy owned by _xmlCompReport, which AppendChild needs before
            // the node can be added to that document.
            XmlNode compReportNode = _xmlCompReport.ImportNode(compReport.ToXml().DocumentElement, true);
            _xmlCompReport.DocumentElement.AppendChild(compReportNode);
            // Writes the whole adxinstall, with the changed component, back to the report server.
            strAdxAdminResult = _adxAdmAdxInstall.SetAdxInstall(adxInstall);
            if (strAdxAdminResult != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Error(_txtHelper.GetText("errPutAdxInstall"));
                _traceHelper.Error(strAdxAdminResult);
                return "ko";
            }
            _traceHelper.Info(_txtHelper.GetText("msgEndAdxInsUpdate"));
            return "ok";
        }

        private async Task<string> UpdateSolutionPublishedAsync()
        {
            // Collects distinct profile ids, starting with "" for the default, so that each one's
            // config cache is cleaned once. For example, solutions with profiles P1, P1 and blank
            // give the list "", P1. One update task starts per solution that names an application
            // server, and all tasks are awaited before the caches are cleaned.
            string strReturn = "ok";
            if (AdxadminConnect() != AdxServer.CST_RESPONSE_OK || _xmlCommand == null)
            {
                return "ko";
            }
            _traceHelper.Info(_txtHelper.GetText("msgBeginMajSolsPub"));
            // After setconfig, _xmlCommand holds the listing reply, so the request path is empty
            // and the reply path below is used.
            XmlNodeList solutions = _xmlCommand.SelectNodes("/x3webadmin/request/data/solutions/solution");
            if (solutions.Count == 0)
            {
                solutions = _xmlCommand.SelectNodes("/x3webadmin/reply/data/solutions/solution");
            }
            List<string> profilesId = new List<string>() { "" };
            List<Task> setConfigTasks = new List<Task>();
            foreach (XmlNode node in solutions)
            {
                string strSolutionName = node.Attributes["id"].InnerText;
                string strProfileId = node.Attributes["profile"]?.InnerText;
                if (!string.IsNullOrEmpty(strProfileId) && !profilesId.Contains(strProfileId))
                {
                    profilesId.Add(strProfileId);
                }
                // The server comes from the host of the connexion whose applisrv attribute is
                // 'yes'.
                string strServeur = node.SelectSingleNode("./connexions/connexion[@applisrv='yes']/host").Attributes["id"]?.InnerText;

                _traceHelper.Info(_txtHelper.GetText("msgMajSolsPub") + ", solution " + strSolutionName + ", profile " + strProfileId + ", server " + strServeur);

                // A solution without an application server host is only traced and is not updated.
                if (!string.IsNullOrEmpty(strServeur))
                {
                    //-> Appel et mise a jour de solution.xml
                    setConfigTasks.Add(UpdateXmlSolutionASync(strServeur, strSolutionName, strProfileId ));
                }
            }
            // The individual results are not read; any exception from a task surfaces here.
            await Task.WhenAll(setConfigTasks); 
            ReportCtrl.CleanXmlCacheConfig(_xmlCompReport, profilesId);
            _traceHelper.Info(_txtHelper.GetText("msgEndMajSolsPub"));
            return strReturn;
        }

        private async Task<string> UpdateXmlSolutionASync(string serverName, string solutionId, string profileId)
        {
            // Task.Run moves the blocking connect, read and save onto the thread pool, so several
            // solutions are updated at the same time, each on its own connection.
            return await Task.Run(() => {
                return UpdateXmlSolutionFunnel(serverName, solutionId, profileId);
                });
        }

        private string UpdateXmlSolutionFunnel(string serverName, string solutionId, string profileId)
        {
            // Returns whatever UpdateXmlSolution returns, whether or not this call got the key.
            string strReturn = null;
            // throttle save to a time!
            string fnLimiterKey = serverName + solutionId;
            // Waits up to 10 rounds of 2.5 s (about 25 s) while another task holds the same
            // server+solution key, then goes ahead anyway. The check and add are done together
            // under a lock, so only one task can take the key.
            bool entered = false;
            // Stops at the first success or after 10 failed tries that each slept; the try that
            // follows the 10th sleep ends the loop either way.
            for (int cpt = 0; !(entered = TryEnterFunnel(fnLimiterKey)) && cpt < 10; cpt++)
            {
                System.Threading.Thread.Sleep(2500);
                _traceHelper.Debug($"Waiting to save solution.xml (servername: {fnLimiterKey}  solutionId: {solutionId}  profileId: {profileId}  {cpt}/10) ... ");        
            }
            try
            {
                // Runs inside try, so the key is released even when the update throws.
                strReturn = UpdateXmlSolution(serverName, solutionId, profileId);
            }
            finally
            {
                // Removes the key only if this call added it, so another caller's entry is kept.
                if (entered)
                {
                    lock (funnel)
                    {
                        funnel.Remove(fnLimiterKey);
                    }
                }
            }
            return strReturn;
        }

        /// <summary>
        /// Doing the check and the add under a single lock on the list prevents two tasks from both
        /// seeing the key as free and both adding it.
        /// </summary>
        private bool TryEnterFunnel(string key)
        {
            lock (funnel)
            {
                if (funnel.Contains(key))
                {
                    return false;
                }
                funnel.Add(key);
                return true;
            }
        }

        private string UpdateXmlSolution(string serverName, string solutionId, string profileId)
        {
            // Returns "warn" when the connect, the solution lookup, the read or the save fails,
            // and the save result (CST_RESPONSE_OK) on success. The component is built from the
            // report module XML, or from a per-profile module for a named profile, then updated in
            // place or added to solution.xml.
            string strReturn = "ok";
            IServer srvSol = ServerProvider.GetServer(serverName, _cfgConfig);
            using (IAdxAdmin adxAdmSolution = ClientBuilder.NewAdxAdmin(srvSol.GetHostName(), srvSol.GetPort(),
                                srvSol.GetUser(), srvSol.GetPwd(), _cfgConfig))
            {
                strReturn = adxAdmSolution.Connect();
                if (strReturn != AdxServer.CST_RESPONSE_OK)
                {
                    _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + srvSol.GetHostName() + ":" + srvSol.GetPort() + ")");
                    if (string.IsNullOrEmpty(srvSol.GetPwd()))
                    {
                        _traceHelper.Error("It seems that you have not been authenticated on this server yet, so please log in as '" +
                                           srvSol.GetUser() + "' and enter your password.");
                    }
                    _traceHelper.Error(strReturn);
                    return "warn";

                }
                // Identification du site dans la liste des sites accessible par l'adxadmin
                IAdxSolution solX3 = GetSolutionFromList(adxAdmSolution, srvSol, solutionId);
                if (solX3 == null)
                    return "warn";

                _traceHelper.Info(_txtHelper.GetText("msgLoadSolutionFile") + " " + solX3.Name + "  (" + solX3.ConfigPath + "\\solution.xml)");
                XmlDocument xmlX3 = ConfigReadWriteHelper.ReadSolutionXml(solX3.ConfigPath, solX3.Server,
                                                      adxAdmSolution.AdxSadfsqCli, true);
                if (xmlX3 == null)
                {
                    return "warn";
                }
                CAdxSolution adxSolX3 = new CAdxSolution(_cfgConfig);
                adxSolX3.FromXml(xmlX3);
                CAdxComponent compReport = new CAdxComponent(_cfgConfig);
                XmlDocument docReport = new XmlDocument();
                // A named profile such as P2 uses the module XML built for P2; a blank or DEFAULT
                // profile uses the plain module XML.
                if (!string.IsNullOrEmpty(profileId) && profileId != "DEFAULT")
                {
                    docReport.LoadXml(ReportCtrl.BuildModuleXml(_xmlCompReport, profileId)?.OuterXml);
                }
                else
                {
                    docReport.LoadXml(ReportCtrl.GetModuleXml(_xmlCompReport)?.OuterXml);
                }
                compReport.FromXml(docReport);
                // A blank profileId is resolved inside GetSolutionComponent from the component's
                // own adxsolsprof value.
                IAdxComponent newReport = GetSolutionComponent(adxSolX3, compReport, profileId);
                // Used only in the creation trace; a blank value is traced as DEFAULT.
                string strProfileName = compReport.GetStringValue("report.service.adxsolsprof");
                if (string.IsNullOrEmpty(strProfileName))
                {
                    strProfileName = "DEFAULT";
                }
                if (newReport == null)
                {
                    _traceHelper.Info("Creation of new REPORT component in solution.(xml & json) for " + compReport.Name + ", profile " + strProfileName + ", server " + compReport.ServerName);
                    newReport = new CAdxComponent(_cfgConfig);
                    // A new component is filled from the same module XML as the update path, so a
                    // new component and an updated one carry the same values.
                    newReport.FromXml(docReport);
                    adxSolX3.Components.Add(newReport);
                }
                else
                {
                    newReport.FromXml(docReport);
                }
                // Writes solution.xml and its JSON form in one call; a failure is traced and
                // turned into "warn".
                strReturn = _reportCtrl.SaveSolutionXmlAndJson(adxSolX3, _cfgConfig);
                if (strReturn != AdxServer.CST_RESPONSE_OK)
                {
                    _traceHelper.Error(_txtHelper.GetText("errSaveSolution") + Config.LocalPlatformBr + strReturn);
                    return "warn";
                }
            }
            return strReturn;
        }

        private IAdxComponent GetSolutionComponent(CAdxSolution adxSolution, CAdxComponent compReport, string compProfileId)
        {
            // If PublishedProfileId not set, set it default
            if (string.IsNullOrEmpty(compProfileId))
            {
                // For a blank profile, the component's own value is used, and "DEFAULT" when that
                // value is missing. If the value is present but empty, ?? keeps the empty string,
                // and the REPORT check below then sets DEFAULT.
                compProfileId = compReport.GetStringValue("report.service.adxsolsprof") ?? "DEFAULT";
                // As AWS module is not aware of compProfileId specific xsd -> if empty and module is REPORT -> DEFAULT
                if (compReport.Family == "REPORT" && string.IsNullOrEmpty(compProfileId))
                {
                    compProfileId = "DEFAULT";
                }
            }
            // Both sides are passed through GetFullHostName before they are compared, so the item
            // and the component are matched on the same name form.
            string serverName = Server.GetFullHostName(compReport.ServerName, _cfgConfig);
            IAdxComponent found = null;
            // Update solution.xml
            foreach (IAdxComponent item in adxSolution.Components)
            {
                // The first item that matches on name, type, family, full host name and profile is
                // returned; null means no match.
                string profileName = item.GetStringValue("report.service.adxsolsprof");
                // As AWS module is not aware of compProfileId specific xsd -> if empty and module is REPORT -> DEFAULT
                if (item.Family == "REPORT" && string.IsNullOrEmpty(profileName))
                {
                    profileName = "DEFAULT";
                }
                // "18.580" - May be some problem with name attribute case sensitive like "prtSrv"
                if (item.Name == compReport.Name && item.Type == compReport.Type && item.Family == compReport.Family
                    && Server.GetFullHostName(item.ServerName, _cfgConfig) == serverName && profileName == compProfileId)
                {
                    found = item;
                    break;
                }
            }
            return found;
        }

        private string RemoveProfileFromSolutionXml(XmlDocument xmlServer, XmlDocument command)
        {
            // For each request solution, the method connects to its application server, reads
            // solution.xml, removes the REPORT component that matches the request's profile, print
            // server name and server, saves the file and then updates adxinstall. It starts at
            // "ko", so when no component is found anywhere the step fails; a connect or read
            // failure gives "warn".
            string strReturn = "ko";
            XmlNodeList solutions = command.SelectNodes("/x3webadmin/request/data/solutions/solution");
            string strSolutionNamePrevious = null;
            foreach (XmlNode node in solutions)
            {
                string strSolutionName = node.Attributes["id"].InnerText;
                // Only consecutive nodes with the same id are skipped; for example, ids A, A, B
                // process A once and B once, while A, B, A process A twice.
                if (strSolutionNamePrevious != strSolutionName)
                {
                    // Some WA command have more than one profile per solutions
                    // Should be done once
                    _traceHelper.Info(_txtHelper.GetText("msgMajSolsPub") + " - " + strSolutionName);
                    string strServeur = node.SelectSingleNode("./connexions/connexion[@applisrv='yes']/host").Attributes["id"]?.InnerText;
                    if (!string.IsNullOrEmpty(strServeur))
                    {
                        IServer srvSol = ServerProvider.GetServer(strServeur, _cfgConfig);
                        using (IAdxAdmin adxAdmSolution = ClientBuilder.NewAdxAdmin(srvSol.GetHostName(), srvSol.GetPort(),
                                            srvSol.GetUser(), srvSol.GetPwd(), _cfgConfig))
                        {
                            string strConnect = adxAdmSolution.Connect();
                            if (strConnect != AdxServer.CST_RESPONSE_OK)
                            {
                                _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + srvSol.GetHostName() + ":" + srvSol.GetPort() + ")");
                                if (string.IsNullOrEmpty(srvSol.GetPwd()))
                                {
                                    _traceHelper.Error("It seems that you have not been authenticated on this server yet, so please log in as '" +
                                                       srvSol.GetUser() + "' and enter your password.");
                                }
                                _traceHelper.Error(strConnect);
                                strReturn = "warn";
                                // The continue skips the update of the previous id at the end of
                                // the block, so a following node with the same id is tried again.
                                continue;

                            }
                            // Identification du site dans la liste des sites accessible par l'adxadmin
                            IAdxSolution solX3 = GetSolutionFromList(adxAdmSolution, srvSol, strSolutionName);
                            if (solX3 == null)
                                continue;

                            _traceHelper.Info(_txtHelper.GetText("msgLoadSolutionFile") + " " + solX3.Name + "  (" + solX3.ConfigPath + "\\solution.xml)");
                            XmlDocument xmlX3 = ConfigReadWriteHelper.ReadSolutionXml(solX3.ConfigPath, solX3.Server,
                                                                  adxAdmSolution.AdxSadfsqCli, true);
                            if (xmlX3 == null)
                            {
                                strReturn = "warn";
                                continue;
                            }
                            CAdxSolution adxSolX3 = new CAdxSolution(_cfgConfig);
                            adxSolX3.FromXml(xmlX3);
                            
                            // The profile, server name and component name all come from the first
                            // component node of the request.
                            XmlNode xmlProfile = command.SelectSingleNode("x3webadmin/request/data/components/component");

                            string compProfileId = xmlProfile.SelectSingleNode("report.service.adxsolsprof")?.InnerText;
                            string compReportServerName = xmlProfile.SelectSingleNode("component.report.servername")?.InnerText;
                            string compReportName = xmlProfile.SelectSingleNode("component.report.name")?.InnerText;
                            _traceHelper.Debug($"Searching profile {compProfileId}, PrintServer {compReportName} - {compReportServerName}");

                            IAdxComponent compRemove = null;
                            // Update solution.xml
                            foreach (IAdxComponent item in adxSolX3.Components)
                            {
                                // A REPORT item without a profile counts as DEFAULT, so a request
                                // for DEFAULT also matches items that carry no profile value.
                                string profileName = item.GetStringValue("report.service.adxsolsprof");
                                // As AWS module is not aware of compProfileId specific xsd -> if empty and module is REPORT -> DEFAULT
                                if (item.Family == "REPORT" && string.IsNullOrEmpty(profileName))
                                {
                                    profileName = "DEFAULT";
                                }
                                // "18.580" - May be some problem with name attribute case sensitive like "prtSrv"
                                if (item.Name == compReportName && item.Family == "REPORT" && Server.GetFullHostName(item.ServerName, _cfgConfig) == compReportServerName && profileName == compProfileId)
                                {
                                    compRemove = item;
                                    break;
                                }
                            }
                            if (compRemove != null)
                            {
                                _traceHelper.Info($"Removing profile {compProfileId}, PrintServer {compReportName}, server {compReportServerName}");
                                // The component is removed from the in-memory solution first, and
                                // the save below writes the file without it.
                                adxSolX3.Components.Remove(compRemove);
                                strReturn = _reportCtrl.SaveSolutionXmlAndJson(adxSolX3, _cfgConfig);
                                // The step's status comes from this adxinstall update, which runs
                                // after solution.xml has been saved.
                                strReturn = UpdateAdxinstall();
                                _traceHelper.Info($"Profile {compProfileId} removed, PrintServer {compReportName}, server {compReportServerName}");
                            }
                            else
                            {
                                _traceHelper.Info($"Profile {compProfileId} not found in solution.xml, PrintServer {compReportName}, server {compReportServerName}");
                            }
                        }
                    }
                    strSolutionNamePrevious = strSolutionName;
                }
            }
            return strReturn;
        }


        #region FileTransfer


        private IAdxSolution GetSolutionFromList(IAdxAdmin admSolution, IServer srvSol, string strSolId)
        {
            string strReturn;
            CAdxSolutionList pSolList;
            // The solution is matched by Name; when several entries share the name, the last one
            // in the list is returned. A failed listing or a missing name is traced, and null is
            // returned.
            strReturn = admSolution.GetListSolutions(out pSolList);
            if (strReturn != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Error(_txtHelper.GetText("errCanGetListSolution") + " - (" + srvSol.GetHostName() + ":" + srvSol.GetPort() + ")");
                _traceHelper.Error(strReturn);
                strReturn = "warn";
            }
            IAdxSolution solX3 = null;
            if (pSolList != null)
            {
                foreach (IAdxSolution item in pSolList.Values)
                {
                    if (item.Name == strSolId)
                    {
                        solX3 = item;
                    }
                }
            }
            if (solX3 == null)
            {
                _traceHelper.Error(_txtHelper.GetText("errCantVerifySolutionList") + " - (" + strSolId + ")");
                strReturn = "warn";
            }
            return solX3;
        }

        private string AddOrRemovePublishSolution(string commandAddOrDel)
        {
            // Checks the report server connection first, then opens its own connection to the
            // published solution's server, reads solution.xml, adds or removes the report
            // component once per request profile, saves and closes. It returns the save result on
            // success, "warn" on a connect, read or save failure on the solution server, and "ko"
            // only when the report server connection fails.
            string strReturn = "ok";
            string strAdxAdminResult = AdxadminConnect();
            if (strAdxAdminResult != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }
            _traceHelper.Info(_txtHelper.GetText("msgBeginMajSolPub"));
            string strSolutionName = _adxSolpublished.Name;
            _traceHelper.Info($"{_txtHelper.GetText("msgMajSolPub")} - {strSolutionName} - {commandAddOrDel}");
            IServer srvSol = ServerProvider.GetServer(_adxSolpublished.Server, _cfgConfig);
            _adxAdmSolution = ClientBuilder.NewAdxAdmin(srvSol.GetHostName(), srvSol.GetPort(),
                                srvSol.GetUser(), srvSol.GetPwd(), _cfgConfig);
            strAdxAdminResult = _adxAdmSolution.Connect();
            if (strAdxAdminResult != AdxServer.CST_RESPONSE_OK)
            {
                _adxAdmSolution.Close();
                _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + srvSol.GetHostName() + ")");
                _traceHelper.Error(strAdxAdminResult);
                strReturn = "warn";
                return strReturn;
            }
            // Identification du site dans la liste des sites accessible par l'adxadmin
            IAdxSolution solX3 = _adxSolpublished;
            _traceHelper.Info($"{_txtHelper.GetText("msgLoadSolutionFile")}  ({solX3.Name}, {solX3.Server})" );
            XmlDocument xmlX3 = ConfigReadWriteHelper.ReadSolutionXml(solX3.ConfigPath, solX3.Server,
                                                  _adxAdmSolution.AdxSadfsqCli, true);
            if (xmlX3 == null)
            {
                _traceHelper.Error(_txtHelper.GetText("errCanGetSolution"));
                _adxAdmSolution.Close();
                strReturn = "warn";
                return strReturn;
            }
            CAdxSolution adxSolX3 = new CAdxSolution(_cfgConfig);
            adxSolX3.FromXml(xmlX3);
            // Traitement en memoire:
            // - calcul compId
            // - chargement état du component depuis source conteneur
            new CAdxSolution(_cfgConfig).FromXml(xmlX3);
            // A single component built from the plain module XML serves as the template for every
            // profile handled below.
            CAdxComponent compReport = new CAdxComponent(_cfgConfig);
            XmlDocument docReport = new XmlDocument();
            docReport.LoadXml(ReportCtrl.GetModuleXml(_xmlCompReport)?.OuterXml);
            compReport.FromXml(docReport);

            XmlNodeList solutions = _xmlCommand.SelectNodes("/x3webadmin/request/data/solutions/solution");
            if (solutions.Count == 0)
            {
                // With no solution nodes in the request, the change is applied once for the
                // DEFAULT profile; the loop below then has nothing to do.
                AddOrRemoveFromSolutionXml(commandAddOrDel, adxSolX3, compReport, "DEFAULT");
            }
            foreach (var solution in solutions)
            {
                // A node without a profile attribute passes null, which becomes DEFAULT for a
                // REPORT component.
                string compProfileId = (solution as XmlNode)?.Attributes["profile"]?.Value;
                AddOrRemoveFromSolutionXml(commandAddOrDel, adxSolX3, compReport, compProfileId);
            }
            // All profile changes are saved in one write of solution.xml and its JSON form.
            strReturn = _reportCtrl.SaveSolutionXmlAndJson(adxSolX3, _cfgConfig);
            if (strReturn != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Error(_txtHelper.GetText("errSaveSolution") + ": " + srvSol.GetHostName() + Config.LocalPlatformBr + strReturn);
                _adxAdmSolution.Close();
                strReturn = "warn";
                return strReturn;
            }
            _adxAdmSolution.Close();
            _traceHelper.Info(_txtHelper.GetText("msgEndMajSolPub"));
            return strReturn;
        }

        /// <summary>
        /// Add or remove the solution from solution.xml
        /// </summary>
        /// <param name="commandAddOrDel"></param>
        /// <param name="adxSolution"></param>
        /// <param name="compReport"></param>
        /// <param name="compProfileId"></param>
        private void AddOrRemoveFromSolutionXml(string commandAddOrDel, CAdxSolution adxSolution, CAdxComponent compReport, string compProfileId)
        {
            // Skip 'DEFAULT' PublishedProfileId - As AWS module is not aware of compProfileId specific xsd -> if empty and module is REPORT -> DEFAULT
            if (compReport.Family == "REPORT" && string.IsNullOrEmpty(compProfileId))
            {
                // With this, both a missing profile and DEFAULT look up the same existing
                // component.
                compProfileId = "DEFAULT";
            }
            // Find existant component in solution
            IAdxComponent found = GetSolutionComponent(adxSolution, compReport, compProfileId);
            // Reinit doc
            XmlDocument documentTmp = new XmlDocument();
            // The second LoadXml replaces the whole document, so a named profile such as P2 ends
            // up with the module XML built for P2, and DEFAULT keeps the plain module XML.
            documentTmp.LoadXml(ReportCtrl.GetModuleXml(_xmlCompReport)?.OuterXml);
            if (!string.IsNullOrEmpty(compProfileId) && compProfileId != "DEFAULT")
            {
                documentTmp.LoadXml(ReportCtrl.BuildModuleXml(_xmlCompReport, compProfileId)?.OuterXml);
            }
            // With addadxsols, a missing component is created and an existing one is overwritten
            // from the module XML. With deladxsols, an existing component is removed, and a
            // missing one only produces a warning.
            if (found == null)
            {
                if (commandAddOrDel == "addadxsols")
                {
                    found = new CAdxComponent(_cfgConfig);
                    found.FromXml(documentTmp);
                    adxSolution.Components.Add(found);
                }
                else
                {
                    _traceHelper.Warning(_txtHelper.GetText("errComponentNotFound", compReport.Name));
                }
            }
            else
            {
                if (commandAddOrDel == "addadxsols")
                {
                    found.FromXml(documentTmp);
                }
                else
                {
                    // Removes the component from the in-memory list; the caller writes the change
                    // when it saves solution.xml.
                    adxSolution.Components.Remove(found);
                }
            }
        }

        #endregion FileTransfer

    }
}
