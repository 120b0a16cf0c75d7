/*
 * Runs one web-server configuration command as a short sequence of numbered steps against a remote
 * admin service and the solutions it serves; the command string (setconfig, resetcomponent,
 * addx3world, delx3world, setx3world or poolsetdef) picks the steps. The constructor turns the
 * command and its XML inputs into three things: a key=value parameter text, a parallel pair of
 * step-text and step-state arrays, and a progress XML document. Launch then runs the steps in
 * order and starts a later step only when the previous one returned "ok". Every state change
 * rebuilds the progress document and raises ProgressChanged, while messages go to an in-memory
 * trace. The step methods share one lazily created admin client for the install host plus a
 * per-solution client, and Launch closes both at its end or on any exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;

using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Comm;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.Webserver.Configurators
{
    /// <summary>
    /// An instance serves a single command run. The step arrays are sized once in the constructor
    /// and Launch indexes them by fixed positions, so calling Launch a second time starts from the
    /// states left by the first run.
    /// </summary>
    public class WebConfigurator : IAdxConfigurator
    {
        /// <summary>
        /// Configuration passed to every client, server lookup and save call; it is also used to
        /// obtain the text helper.
        /// </summary>
        protected Config _cfgConfig;

        /// <summary>
        /// In-memory trace that collects every info, error and fatal message of the run; callers
        /// read it through ConfiguratorTrace.
        /// </summary>
        protected MonitoredMemoryTrace _traceHelper;

        /// <summary>
        /// Resolves message keys into texts for the trace and for step labels; the step labels end
        /// up inside the progress XML.
        /// </summary>
        protected IText _txtHelper;

        /// <summary>
        /// Web component description. Its root's name attribute is sent as the web node, and its
        /// ./module children supply both the parameter lines and the servername used to reach the
        /// install host. UpdateAdxinstall replaces this document, and SolutionPub and
        /// UpdateSolutionpubs later read ./module from whatever it then holds.
        /// </summary>
        protected XmlDocument _xmlCompWeb;

        /// <summary>
        /// Carries every admin request: it builds named requests such as getx3world or poolgetdef,
        /// sends them and returns "OK" on success. It also saves solution files.
        /// </summary>
        protected WebCtrl _webCtrl;

        /// <summary>
        /// Command name. It picks the step list in CreateSteps, the branch in Launch, the trace
        /// banners and, inside the step methods, add versus remove behaviour. Comparisons are
        /// case-sensitive, so an unknown spelling gets a single step and no work.
        /// </summary>
        protected string _strCommand;

        /// <summary>
        /// Request document that several steps send unchanged. Launch reassigns it in two cases: in
        /// setconfig it becomes the getx3world reply that UpdateSolutionpubs reads, and in
        /// poolsetdef it is swapped for a nested delete request and then swapped back.
        /// </summary>
        protected XmlDocument _xmlCommand;
        /// <summary>
        /// Solution that addx3world, setx3world and delx3world publish to or withdraw from. Only
        /// the second constructor sets it; the list constructor passes null.
        /// </summary>
        protected IAdxSolution _adxSolpublished;
        /// <summary>
        /// Entries, stored as XmlNode items and cast in UpdatePoolSupv, whose pools Poolsetdef
        /// defines. Only the first constructor sets this field and _lstEntriesDel, and it does so
        /// after the chained constructor has already built the steps and the progress document.
        /// </summary>
        protected ArrayList _lstEntriesPublish;
        protected ArrayList _lstEntriesDel;

        /// <summary>
        /// Client for one solution's host. UpdateSolutionpubs replaces it for each solution it
        /// handles and SolutionPub sets it; Launch closes whichever one it holds last.
        /// </summary>
        protected IAdxAdmin _adxAdmSolution;
        /// <summary>
        /// Client for the host named by the web component. AdxadminConnect creates it once and
        /// every step reuses it. Later methods dereference it without checks, so they rely on
        /// AdxadminConnect having run first.
        /// </summary>
        protected IAdxAdmin _adxAdmAdxInstall;

        /// <summary>
        /// Progress document, rebuilt from scratch by every CreateProgressFile call. Only Launch
        /// fills header/endtime, and it does so after the last rebuild.
        /// </summary>
        protected XmlDocument _xmlProgress;

        /// <summary>
        /// Key=value lines built once by CreateParameters and exposed as ConfiguratorParameters.
        /// </summary>
        protected string _strParameter;

        /// <summary>
        /// Parallel to _lstStepText: entry i holds the state of step i, which is "wait", "run",
        /// "ok", "ko" or "warn". Only the publication steps return "warn".
        /// </summary>
        protected string[] _lstStepState;
        protected string[] _lstStepText;

        /// <summary>
        /// Index of the running step. The exception handler in Launch marks this index "ko", so
        /// each branch sets it before starting a step.
        /// </summary>
        protected int _nCurrentStep;

        /// <summary>
        /// List-based constructor for pool commands. It delegates with a null solution, so the
        /// virtual CreateParameters and CreateSteps and the first progress build run before the two
        /// lists are stored, and none of them can see the lists.
        /// </summary>
        public WebConfigurator(
            XmlDocument pxmlCompWeb,
            string pstrCommand,
            XmlDocument pxmlCommand,
            ArrayList plstEntryPublish,
            ArrayList plstEntryDel,
            WebCtrl pwebCtrl,
            Config pConfig)
            : this(pxmlCompWeb, pstrCommand, pxmlCommand, null, pwebCtrl, pConfig)
        {
            _lstEntriesPublish = plstEntryPublish;
            _lstEntriesDel = plstEntryDel;
        }

        /// <summary>
        /// Main constructor. The order matters: the text helper must exist before CreateSteps looks
        /// up labels, and CreateSteps must fill both arrays before CreateProgressFile walks them.
        /// ProgressChanged fires here too, but no handler can be attached yet. For poolsetdef,
        /// pxmlCommand must not be null because CreateSteps queries it.
        /// </summary>
        public WebConfigurator(
            XmlDocument pxmlCompWeb,
            string pstrCommand,
            XmlDocument pxmlCommand,
            IAdxSolution padxSol,
            WebCtrl pwebCtrl,
            Config pConfig)
        {
            _cfgConfig = pConfig;
            _txtHelper = ResourceHelper.GetText(_cfgConfig);
            _traceHelper = new MonitoredMemoryTrace();
            _xmlCompWeb = pxmlCompWeb;
            _strCommand = pstrCommand;
            _xmlCommand = pxmlCommand;
            _webCtrl = pwebCtrl;
            _adxSolpublished = padxSol;
            // Derived overrides of these virtual methods run before any derived constructor body,
            // so they can rely only on the fields assigned above.
            CreateParameters();
            CreateSteps();
            CreateProgressFile();
        }

        /// <summary>
        /// Pre-action hook of the interface. It ignores args and always reports success, so no work
        /// happens before LaunchConfigurator.
        /// </summary>
        public bool LaunchPreAction(List<string> args)
        {
            return true;
        }
        /// <summary>
        /// Rebuilds the whole progress document from the step arrays, replaces _xmlProgress and
        /// then raises ProgressChanged. Texts are appended without escaping, so labels must be
        /// plain text; a &lt; or &amp; in a label makes LoadXml throw. Example: steps ["setconfig",
        /// A, B] with states [run, wait, wait] give three step elements whose statuses read run,
        /// wait, wait.
        /// </summary>
        public void CreateProgressFile()
        {
            StringBuilder sXml = new StringBuilder();

            // The title stays empty and endtime is blank here. Launch writes endtime after its
            // final rebuild, because any later rebuild would wipe it.
            sXml.Append("<progress>");
            sXml.Append("<header>");
            sXml.Append("<title/>");
            sXml.Append("<endtime/>");
            sXml.Append("</header>");
            for (int i = 0; i < _lstStepState.Length; i++)
            {
                sXml.Append("<step>");
                sXml.Append("<task>").Append(_lstStepText[i]).Append("</task>");
                sXml.Append("<status>").Append(_lstStepState[i]).Append("</status>");
                sXml.Append("</step>");
            }
            sXml.Append("</progress>");

            // A new document is assigned rather than the old one edited, so a handler that kept
            // the previous XmlProgress holds a stale copy.
            XmlDocument xmlProgress = new XmlDocument();
            xmlProgress.LoadXml(sXml.ToString());
            _xmlProgress = xmlProgress;

            this.OnProgressChanged(EventArgs.Empty);
        }
        /// <summary>
        /// Flattens the inputs into name=value lines, one per element: first each child of
        /// /x3webadmin/request/data in the command, then each child of ./module in the component
        /// description. Example: &lt;data&gt;&lt;port&gt;80&lt;/port&gt;&lt;/data&gt; gives
        /// "port=80\r\n". A null document contributes nothing, so the text is empty when both are
        /// null.
        /// </summary>
        public virtual void CreateParameters()
        {
            StringBuilder sbLine = new StringBuilder();

            if (_xmlCommand != null)
            {
                foreach (XmlNode nod in _xmlCommand.SelectNodes("/x3webadmin/request/data/*"))
                {
                    sbLine.Append(nod.LocalName).Append("=").Append(nod.InnerText).Append("\r\n");
                }
            }
            if (_xmlCompWeb != null)
            {
                foreach (XmlNode nod in _xmlCompWeb.DocumentElement.SelectNodes("./module/*"))
                {
                    sbLine.Append(nod.LocalName).Append("=").Append(nod.InnerText).Append("\r\n");
                }
            }

            _strParameter = sbLine.ToString();
        }
        public virtual void CreateSteps()
        {
            // The command name itself is the label of step 0, which matches Launch, where the
            // first action always runs under index 0.
            ArrayList alSteps = new ArrayList() { _strCommand };

            // The number of steps here must equal the highest index Launch uses plus one.
            // setconfig uses 0 to 2; resetcomponent, addx3world and delx3world use 0 and 1.
            // setx3world and any other command fall through with only step 0.
            if ("setconfig".Equals(_strCommand))
            {
                alSteps.Add(_txtHelper.GetText("lblStepWebAdxinstall"));
                alSteps.Add(_txtHelper.GetText("lblStepMajPubs"));
            }
            else if ("addx3world".Equals(_strCommand) || "delx3world".Equals(_strCommand))
            {
                alSteps.Add(_txtHelper.GetText("lblStepMajPub"));
            }
            else if ("resetcomponent".Equals(_strCommand))
            {
                alSteps.Add(_txtHelper.GetText("lblStepWebAdxinstall"));
            }
            else if ("poolsetdef".Equals(_strCommand))
            {
                // poolsetdef drops the command label. Its steps are the optional delete, present
                // only when a nested /x3webadmin/x3webadmin element exists, followed by the set.
                // Example: with the nested element the texts are [DelPool, SetPool]; without it
                // there is just [SetPool], and Launch then runs Poolsetdef as step 0.
                alSteps.Clear();

                if (_xmlCommand.SelectSingleNode("/x3webadmin/x3webadmin") != null)
                {
                    alSteps.Add(_txtHelper.GetText("lblStepDelPoolWss"));
                }
                alSteps.Add(_txtHelper.GetText("lblStepSetPoolWss"));
            }

            // Both arrays get the same length, which CreateProgressFile assumes when it reads a
            // text and a state at the same index.
            _lstStepText = (string[])alSteps.ToArray(typeof(string));
            _lstStepState = new string[alSteps.Count];
            for (int i = 0; i < alSteps.Count; i++)
            {
                _lstStepState[i] = "wait";
            }
        }

        /// <summary>
        /// Raised after each progress rebuild and once more when endtime is written. Handlers run
        /// synchronously on the thread executing Launch.
        /// </summary>
        public event EventHandler ProgressChanged;
        protected virtual void OnProgressChanged(EventArgs e)
        {
            ProgressChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Current progress document. It is a new instance after every rebuild, so read it inside
        /// the handler rather than caching it.
        /// </summary>
        public XmlDocument XmlProgress
        {
            get
            {
                return _xmlProgress;
            }
        }

        /// <summary>
        /// Text produced once by CreateParameters. It is not refreshed when Launch later reassigns
        /// _xmlCommand or _xmlCompWeb.
        /// </summary>
        public string ConfiguratorParameters
        {
            get
            {
                return _strParameter;
            }
        }

        public IMonitoredTrace ConfiguratorTrace
        {
            get
            {
                return _traceHelper;
            }
        }
        /// <summary>
        /// Interface entry point; it behaves exactly like calling Launch.
        /// </summary>
        public void LaunchConfigurator()
        {
            Launch();
        }

        /// <summary>
        /// Runs the command's steps. Each step follows the same pattern: set _nCurrentStep, mark it
        /// "run", rebuild the progress, call the step, store its returned state and rebuild again.
        /// A later step runs only when strStep is "ok", so "warn" or "ko" ends the chain. Any
        /// exception jumps to the handler, which closes both clients, marks the current step "ko"
        /// and records the end time.
        /// </summary>
        public void Launch()
        {
            try
            {
                // Starts as "ok" so that poolsetdef without a nested delete request still reaches
                // Poolsetdef, whose guard tests this value.
                string strStep = "ok";

                _traceHelper.Info("---------------------------------------------------------------------");
                // Opening banner, chosen by command. poolsetdef, setx3world and unknown commands
                // share the setconfig banner.
                if (_strCommand == "setconfig")
                {
                    _traceHelper.Info(_txtHelper.GetText("lblStartProgressWeb"));
                }
                else if (_strCommand == "addx3world" || _strCommand == "delx3world")
                {
                    _traceHelper.Info(_txtHelper.GetText("lblStartMajPubWeb"));
                }
                else if (_strCommand == "resetcomponent")
                {
                    _traceHelper.Info(_txtHelper.GetText("lblStartUnConfigWeb"));
                }
                else
                {
                    _traceHelper.Info(_txtHelper.GetText("lblStartProgressWeb"));
                }
                _traceHelper.Info("---------------------------------------------------------------------");
                _traceHelper.Info(_txtHelper.GetText("lblStartProgress") + " " + DateTime.Now.ToString());

                // setconfig runs three steps: send the configuration, mark the component active in
                // the install description, then refresh every solution's copy of the component.
                if (_strCommand == "setconfig")
                {
                    _nCurrentStep = 0;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();

                    strStep = Setconfig();
                    _lstStepState[_nCurrentStep] = strStep;
                    CreateProgressFile();

                    if (strStep == "ok")
                    {
                        _nCurrentStep = 1;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();

                        // UpdateAdxinstall reuses the client that Setconfig opened through
                        // AdxadminConnect. It also rebuilds _xmlCompWeb, which step 2 then reads.
                        strStep = UpdateAdxinstall();
                        _lstStepState[_nCurrentStep] = strStep;
                        CreateProgressFile();
                    }

                    if (strStep == "ok")
                    {
                        _nCurrentStep = 2;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();

                        // The getx3world reply is written into _xmlCommand itself.
                        // UpdateSolutionpubs then finds no request solutions there and reads
                        // /x3webadmin/reply/data/solutions instead. _adxAdmAdxInstall is set at
                        // this point because steps 0 and 1 went through AdxadminConnect.
                        string strReply = _webCtrl.AdxAdminRequest(_xmlCompWeb, _adxAdmAdxInstall.AdxSadfsqCli, _webCtrl.GetXmlRequest(_xmlCompWeb, "getx3world"), out _xmlCommand);
                        if (strReply == "OK")
                        {
                            // The result can be "warn" when some solutions could not be updated;
                            // the step then shows warn rather than ok.
                            strStep = UpdateSolutionpubs();
                        }
                        else
                        {
                            _traceHelper.Error(_txtHelper.GetText("errLoadPubs") + "\r\n" + strReply);
                            strStep = "ko";
                        }
                        _lstStepState[_nCurrentStep] = strStep;
                        CreateProgressFile();
                    }
                }
                else if (_strCommand == "resetcomponent")
                {
                    // resetcomponent: reset the component remotely, then UpdateAdxinstall marks it
                    // idle because the command is not setconfig.
                    _nCurrentStep = 0;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();
                    strStep = Resetcomponent();
                    _lstStepState[_nCurrentStep] = strStep;
                    CreateProgressFile();

                    if (strStep == "ok")
                    {
                        _nCurrentStep = 1;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();

                        strStep = UpdateAdxinstall();
                        _lstStepState[_nCurrentStep] = strStep;
                        CreateProgressFile();
                    }
                }
                else if (_strCommand == "delx3world")
                {
                    // delx3world refuses to withdraw the solution while a pool definition still
                    // refers to it. It reads the pool dictionary to learn which entry field holds
                    // the solution id, then searches the pool definitions for an entry whose field
                    // equals the solution's name. _adxSolpublished is dereferenced here, so this
                    // command needs the solution constructor.
                    XmlDocument xmlReqPoolRepository = null;
                    XmlDocument xmlReqPoolDef = null;

                    // verification des pools de la solution
                    _nCurrentStep = 0;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();

                    _traceHelper.Info(_txtHelper.GetText("msgWssPoolDefsVerif"));
                    string strResponse = AdxadminConnect();
                    // A failed connection ends the command here with step 0 marked ko;
                    // AdxadminConnect has already traced the error.
                    if (!AdxServer.CST_RESPONSE_OK.Equals(strResponse))
                    {
                        strStep = "ko";
                        _lstStepState[_nCurrentStep] = strStep;
                        CreateProgressFile();
                    }
                    else
                    {
                        strResponse = _webCtrl.AdxAdminRequest(_xmlCompWeb, _adxAdmAdxInstall.AdxSadfsqCli, _webCtrl.GetXmlRequest(_xmlCompWeb, "poolgetrepository"), out xmlReqPoolRepository);
                        if (strResponse == "OK")
                        {
                            strResponse = _webCtrl.AdxAdminRequest(_xmlCompWeb, _adxAdmAdxInstall.AdxSadfsqCli, _webCtrl.GetXmlRequest(_xmlCompWeb, "poolgetdef"), out xmlReqPoolDef);
                            if (strResponse == "OK")
                            {
                                // recup du paramètre name du dico
                                string strSolutionParamName = xmlReqPoolRepository.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='solution.id']").Attributes["id"].InnerText;
                                // Example: if the dictionary's solution.id param has id "solname",
                                // the query looks for entries whose solname child equals the
                                // solution name, and any match blocks the withdrawal.
                                if (xmlReqPoolDef.SelectSingleNode($"/x3webadmin/reply/data/admreply/entries[{strSolutionParamName}='{_adxSolpublished.Name}']") == null)
                                {
                                    // No pool uses the solution, so Setx3world sends the delete
                                    // request in _xmlCommand. SolutionPub then removes the web
                                    // component from the solution file and deletes its key from
                                    // the runtimes.
                                    strStep = Setx3world();
                                    _lstStepState[_nCurrentStep] = strStep;
                                    CreateProgressFile();

                                    if (strStep == "ok")
                                    {
                                        _nCurrentStep = 1;
                                        _lstStepState[_nCurrentStep] = "run";
                                        CreateProgressFile();

                                        strStep = SolutionPub();
                                        _lstStepState[_nCurrentStep] = strStep;
                                        CreateProgressFile();
                                    }
                                }
                                else
                                {
                                    _traceHelper.Error(_txtHelper.GetText("errWssPoolInSolVerif"));
                                    strStep = "ko";
                                    _lstStepState[_nCurrentStep] = strStep;
                                    CreateProgressFile();
                                }
                            }
                            else
                            {
                                _traceHelper.Error(_txtHelper.GetText("errWssPoolDefsVerif") + Config.LocalPlatformBr + strResponse);
                                strStep = "ko";
                                _lstStepState[_nCurrentStep] = strStep;
                                CreateProgressFile();
                            }
                        }
                        else
                        {
                            _traceHelper.Error(_txtHelper.GetText("errWssPoolDicVerif") + Config.LocalPlatformBr + strResponse);
                            strStep = "ko";
                            _lstStepState[_nCurrentStep] = strStep;
                            CreateProgressFile();
                        }
                    }
                }
                else if (_strCommand == "setx3world" || _strCommand == "addx3world")
                {
                    // addx3world and setx3world both send the request as step 0. Only addx3world
                    // goes on to SolutionPub, which matches CreateSteps giving setx3world a single
                    // step.
                    _nCurrentStep = 0;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();
                    strStep = Setx3world();
                    _lstStepState[_nCurrentStep] = strStep;
                    CreateProgressFile();

                    if (_strCommand != "setx3world" && strStep == "ok")
                    {
                        _nCurrentStep = 1;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();
                        strStep = SolutionPub();
                        _lstStepState[_nCurrentStep] = strStep;
                        CreateProgressFile();
                    }
                }
                else if (_strCommand == "poolsetdef")
                {
                    // A nested /x3webadmin/x3webadmin element is a separate delete request. It is
                    // copied into its own document and made _xmlCommand so that Pooldeldef sends
                    // it, and the outer request is restored afterwards.
                    _nCurrentStep = 0;
                    if (_xmlCommand.SelectSingleNode("/x3webadmin/x3webadmin") != null)
                    {
                        XmlDocument xmlCommandOld = _xmlCommand;
                        XmlDocument xmlCommandPoolDel = new XmlDocument();
                        xmlCommandPoolDel.LoadXml(xmlCommandOld.SelectSingleNode("/x3webadmin/x3webadmin").OuterXml);
                        _xmlCommand = xmlCommandPoolDel;

                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();

                        strStep = Pooldeldef();
                        _lstStepState[_nCurrentStep] = strStep;
                        CreateProgressFile();
                        // Advancing here makes the set run as step 1; without a nested request it
                        // stays step 0.
                        _nCurrentStep++;

                        // The original is restored before the nested node is removed, so the
                        // document passed to the constructor is edited in place, and Poolsetdef
                        // then sends the outer request without the delete part.
                        _xmlCommand = xmlCommandOld;

                        // delete x3webadmin entry
                        _xmlCommand.SelectSingleNode("/x3webadmin").RemoveChild(xmlCommandOld.SelectSingleNode("/x3webadmin/x3webadmin"));

                    }

                    // If Pooldeldef returned ko, the set is skipped and its step stays at wait.
                    if (strStep == "ok")
                    {
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();

                        strStep = Poolsetdef();
                        _lstStepState[_nCurrentStep] = strStep;
                        CreateProgressFile();

                        _nCurrentStep++;

                    }
                }

                // Either client may never have been created, for instance when the chain stopped
                // early or the command needed no connection; hence the null checks.
                _adxAdmAdxInstall?.Close();
                _adxAdmSolution?.Close();

                _traceHelper.Info(_txtHelper.GetText("lblEndProgress") + " " + DateTime.Now.ToString());
                _traceHelper.Info("---------------------------------------------------------------------");
                if ("setconfig".Equals(_strCommand))
                {
                    _traceHelper.Info(_txtHelper.GetText("lblEndProgressWeb"));
                }
                else if ("addx3world".Equals(_strCommand) || "delx3world".Equals(_strCommand))
                {
                    _traceHelper.Info(_txtHelper.GetText("lblEndMajPubWeb"));
                }
                else if ("resetcomponent".Equals(_strCommand))
                {
                    _traceHelper.Info(_txtHelper.GetText("lblEndUnConfigWeb"));
                }
                else
                {
                    _traceHelper.Info(_txtHelper.GetText("lblEndProgressWeb"));
                }
                _traceHelper.Info("---------------------------------------------------------------------");

                // Written after the last rebuild so that it survives; the step states are already
                // final at this point.
                _xmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
                OnProgressChanged(EventArgs.Empty);
            }
            catch (Exception e)
            {
                // Exceptions land here, including the ApplicationException that UpdateAdxinstall
                // throws when a dictionary or config request fails, and failures caused by nodes
                // missing from the replies.
                _adxAdmAdxInstall?.Close();
                _adxAdmSolution?.Close();

                // The progress is rebuilt before endtime is set, because CreateProgressFile
                // replaces the document and would drop the end time.
                _lstStepState[_nCurrentStep] = "ko";
                CreateProgressFile();

                _xmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
                OnProgressChanged(EventArgs.Empty);

                _traceHelper.Fatal("configuration aborted");
                _traceHelper.Fatal(e.Message);
                // The message is always traced; the stack trace only when Config.GDEBUG is set.
                if (Config.GDEBUG)
                {
                    _traceHelper.Fatal(e.StackTrace);
                }
            }
        }
        /// <summary>
        /// Returns the admin status for the install host. It creates and connects _adxAdmAdxInstall
        /// on the first call only, and on later calls returns OK without contacting the server. The
        /// host comes from the server registry entry named by the component's
        /// ./module/component.web.servername.
        /// </summary>
        private string AdxadminConnect()
        {
            string strResponse = "";

            if (_adxAdmAdxInstall == null)
            {
                IServer srvData = ServerProvider.GetServer(_xmlCompWeb.DocumentElement.SelectSingleNode("./module/component.web.servername").InnerText, _cfgConfig);
                _adxAdmAdxInstall = ClientBuilder.NewAdxAdmin(srvData.GetHostName(), srvData.GetPort(), srvData.GetUser(), srvData.GetPwd(), _cfgConfig);

                // On failure both the generic message and the server's response are traced, and
                // the response is returned for the caller to compare with CST_RESPONSE_OK.
                strResponse = _adxAdmAdxInstall.Connect();
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin"));
                    _traceHelper.Error(strResponse);
                }
                return strResponse;
            }
            else
            {
                return AdxServer.CST_RESPONSE_OK;
            }
        }
        /// <summary>
        /// Removes pool definitions. When _lstEntriesDel is non-empty, it first withdraws each
        /// entry's pool through UpdatePoolSupv in pooldeldef mode and then sends _xmlCommand, which
        /// holds the nested delete request Launch swapped in. An empty or null list sends nothing
        /// and returns ok. Any failure returns ko, and pools already withdrawn stay withdrawn.
        /// </summary>
        public string Pooldeldef()
        {
            string strResponse;
            strResponse = AdxadminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            if (_lstEntriesDel != null && _lstEntriesDel.Count > 0)
            {
                // mise à jour des pools du supv
                if (!UpdatePoolSupv(_lstEntriesDel, "pooldeldef"))
                {
                    return "ko";
                }

                _traceHelper.Info(_txtHelper.GetText("msgBeginPoolDelDef"));
                XmlDocument xmlRequest = null;
                strResponse = _webCtrl.AdxAdminRequest(_xmlCompWeb, _adxAdmAdxInstall.AdxSadfsqCli, _xmlCommand, out xmlRequest);
                if (strResponse != "OK")
                {
                    _traceHelper.Error(_txtHelper.GetText("errPoolDelDef"));
                    _traceHelper.Error(strResponse);
                    return "ko";
                }

                _traceHelper.Info(_txtHelper.GetText("msgEndPoolDelDef"));
            }

            return "ok";
        }
        /// <summary>
        /// This pushes each entry's pool definition to, or removes it from, the supervisor of the
        /// entry's solution through a remote call. It returns false at the first failure and stops
        /// there, so earlier entries stay changed. When the repository requests fail, it returns
        /// false without doing anything, and when the list is empty or null it returns true.
        /// </summary>
        public bool UpdatePoolSupv(ArrayList plstEntries, string pstrMode)
        {
            // Four replies are loaded in sequence, each only if the previous one returned OK:
            // getx3world (solutions with version and http attributes), poolgetrepository (maps
            // consolemapping keys to entry field names), getrepository (the web dictionary) and
            // getconfig (the web configuration values).
            if (plstEntries != null && plstEntries.Count > 0)
            {
                _traceHelper.Info(_txtHelper.GetText("msgBeginSupPool"));

                _traceHelper.Info(_txtHelper.GetText("msgRecupPub"));

                XmlDocument xmlReqRepository = null;
                XmlDocument xmlReqWebDict = null;
                XmlDocument xmlReqConfig = null;

                string strResponse;
                XmlDocument xmlRequest;
                strResponse = _webCtrl.AdxAdminRequest(_xmlCompWeb, _adxAdmAdxInstall.AdxSadfsqCli, _webCtrl.GetXmlRequest(_xmlCompWeb, "getx3world"), out xmlRequest);

                if (strResponse == "OK")
                {
                    _traceHelper.Info(_txtHelper.GetText("msgLoadRepositoryWSSPool"));
                    strResponse = _webCtrl.AdxAdminRequest(_xmlCompWeb, _adxAdmAdxInstall.AdxSadfsqCli, _webCtrl.GetXmlRequest(_xmlCompWeb, "poolgetrepository"), out xmlReqRepository);
                }
                _traceHelper.Info(_txtHelper.GetText("msgWebDict"));
                if (strResponse == "OK")
                {
                    strResponse = _webCtrl.AdxAdminRequest(_xmlCompWeb, _adxAdmAdxInstall.AdxSadfsqCli, _webCtrl.GetXmlRequest(_xmlCompWeb, "getrepository"), out xmlReqWebDict);

                }
                if (strResponse == "OK")
                {
                    strResponse = _webCtrl.AdxAdminRequest(_xmlCompWeb, _adxAdmAdxInstall.AdxSadfsqCli, _webCtrl.GetXmlRequest(_xmlCompWeb, "getconfig"), out xmlReqConfig);
                }
                if (strResponse == "OK")
                {
                    bool bSuccess = true;
                    // Each field is read as the entry's child element named by a dictionary
                    // param's id. Example: if the param with consolemapping 'sol.folder' has id
                    // "folder", strSolutionBd is the text of the entry's <folder> child.
                    foreach (XmlNode nodEntry in plstEntries)
                    {
                        string strSolutionBd, strSolutionUser, strPwd, strLang, strSolutionHostName, strSolutionPort;
                        string strSolutionName = nodEntry.SelectSingleNode("./" + xmlReqRepository?.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='solution.id']").Attributes["id"].InnerText).InnerText;

                        strSolutionBd = nodEntry.SelectSingleNode("./" + xmlReqRepository?.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='sol.folder']").Attributes["id"].InnerText).InnerText;

                        strSolutionHostName = nodEntry.SelectSingleNode("./" + xmlReqRepository?.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='sol.srv.hostname']").Attributes["id"].InnerText).InnerText;
                        string strSolutionNode;
                        // Default used when the solution's versolsup attribute is absent. Below,
                        // the version decides whether the SSL values are sent.
                        string strSolutionVersion = "14v.001";
                        if (xmlRequest.SelectSingleNode($"/x3webadmin/reply/data/solutions/solution[@id='{strSolutionName}']").Attributes["versolsup"] != null)
                        {
                            strSolutionVersion = xmlRequest.SelectSingleNode($"/x3webadmin/reply/data/solutions/solution[@id='{strSolutionName}']").Attributes["versolsup"].InnerText;
                        }
                        // A folder value of the form node@folder names its own node; otherwise the
                        // node is the entry's hostname field. Example: "srv2@PROD" gives node
                        // "srv2" and folder "PROD". Any text after a second @ is ignored.
                        if (strSolutionBd.Contains("@"))
                        {
                            string[] solutionBdParts = strSolutionBd.Split('@');
                            strSolutionNode = solutionBdParts[0];
                            strSolutionBd = solutionBdParts[1];
                        }
                        else
                        {
                            strSolutionNode = strSolutionHostName;
                        }

                        // Only entries whose node resolves to the same full host name as the
                        // registered server of their solution are processed; the others are
                        // skipped without an error or a trace. The solution is looked up by name
                        // in the list returned by ModuleCtrl.getSolutionListDelegate.
                        if (Server.GetFullHostName(((IAdxSolution)ModuleCtrl.getSolutionListDelegate.Invoke()[strSolutionName]).Server, _cfgConfig) == Server.GetFullHostName(strSolutionNode, _cfgConfig))
                        {
                            strSolutionPort = nodEntry.SelectSingleNode("./" + xmlReqRepository.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='sol.srv.port']").Attributes["id"].InnerText).InnerText;
                            // Language and password are optional in the entry and default to empty
                            // strings; the other fields must exist.
                            strLang = nodEntry.SelectSingleNode("./" + xmlReqRepository.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='sol.folder.lang']").Attributes["id"].InnerText)?.InnerText ?? "";
                            strSolutionUser = nodEntry.SelectSingleNode("./" + xmlReqRepository.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='pool.username']").Attributes["id"].InnerText).InnerText;
                            if (nodEntry.SelectSingleNode("./" + xmlReqRepository.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='pool.password']").Attributes["id"].InnerText) != null)
                            {
                                strPwd = nodEntry.SelectSingleNode("./" + xmlReqRepository.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='pool.password']").Attributes["id"].InnerText).InnerText;
                            }
                            else
                            {
                                strPwd = "";
                            }

                            // The solution node's registry entry supplies the host, and its port
                            // is overridden by the entry's port field before the client is built.
                            IServer srvSolData = ServerProvider.GetServer(strSolutionNode, _cfgConfig);
                            srvSolData.SetPort(strSolutionPort);
                            AdxClient adxClt = new AdxClient(strSolutionBd, strSolutionUser, strPwd, strLang, srvSolData, _cfgConfig);

                            strResponse = adxClt.Connect();
                            // A connection failure stops the whole loop, while earlier entries
                            // have already been changed remotely.
                            if (strResponse != AdxServer.CST_RESPONSE_OK)
                            {
                                _traceHelper.Error(_txtHelper.GetText("errConnectEchec") + "\r\n" + strSolutionName + " - " + strSolutionBd + "@" + srvSolData.GetHostName() + "/" + srvSolData.GetUser() + " - " + strSolutionUser + " - " + strLang + " \r\n" + strResponse);
                                bSuccess = false;
                                break;
                            }
                            string strPoolAlias = nodEntry.SelectSingleNode("./" + xmlReqRepository.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='pool.alias']").Attributes["id"].InnerText).InnerText;
                            string strPoolLibrary = nodEntry.SelectSingleNode("./" + xmlReqRepository.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='pool.lib']").Attributes["id"].InnerText).InnerText;
                            string strWebNode, strWebHostName, strWebPublicHostName, strWebPortNum, strWebPortPublic;
                            string strPoolSizeInitial = nodEntry.SelectSingleNode("./" + xmlReqRepository.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='pool.initsize']").Attributes["id"].InnerText).InnerText;
                            string strPoolSizeMaximum = nodEntry.SelectSingleNode("./" + xmlReqRepository.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='pool.maxsize']").Attributes["id"].InnerText).InnerText;
                            // The web node sent to the solution is the name attribute of the
                            // component description's root.
                            strWebNode = _xmlCompWeb.DocumentElement.Attributes["name"].InnerText;
                            // Without an HTTP port mapping in the web dictionary, the host names
                            // and ports come from the solution's <http> element in the getx3world
                            // reply. With the mapping, each value is the first element anywhere in
                            // the getconfig reply whose name is the mapped id.
                            if (xmlReqWebDict.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='all.apache.apacheport']") == null)
                            {
                                strWebHostName = xmlRequest.SelectSingleNode($"/x3webadmin/reply/data/solutions/solution[@id='{strSolutionName}']/http").Attributes["hostname"].InnerText;
                                strWebPublicHostName = xmlRequest.SelectSingleNode($"/x3webadmin/reply/data/solutions/solution[@id='{strSolutionName}']/http").Attributes["hostnamepublic"].InnerText;
                                strWebPortNum = xmlRequest.SelectSingleNode($"/x3webadmin/reply/data/solutions/solution[@id='{strSolutionName}']/http").Attributes["portnum"].InnerText;
                                strWebPortPublic = xmlRequest.SelectSingleNode($"/x3webadmin/reply/data/solutions/solution[@id='{strSolutionName}']/http").Attributes["portpublicof"].InnerText;
                            }
                            else
                            {
                                strWebHostName = xmlReqConfig.SelectSingleNode($"//{xmlReqWebDict.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='all.apache.apachehost']").Attributes["id"].InnerText}").InnerText;
                                strWebPublicHostName = xmlReqConfig.SelectSingleNode($"//{xmlReqWebDict.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='all.apache.apachepublichost']").Attributes["id"].InnerText}").InnerText;
                                strWebPortNum = xmlReqConfig.SelectSingleNode($"//{xmlReqWebDict.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='all.apache.apacheport']").Attributes["id"].InnerText}").InnerText;
                                strWebPortPublic = xmlReqConfig.SelectSingleNode($"//{xmlReqWebDict.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='all.apache.apachepublicport']").Attributes["id"].InnerText}").InnerText;
                            }
                            string strWebSsl;
                            // SSL flag: "2" only when the mapped config value is exactly "yes",
                            // and "1" otherwise or when no SSL mapping exists. The SSL port is "0"
                            // when it has no mapping.
                            if (xmlReqWebDict.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='all.apache.apachessl']") == null)
                            {
                                strWebSsl = "1";
                            }
                            else
                            {
                                if ("yes".Equals(xmlReqConfig.SelectSingleNode($"//{xmlReqWebDict.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='all.apache.apachessl']").Attributes["id"].InnerText}").InnerText))
                                {
                                    strWebSsl = "2";
                                }
                                else
                                {
                                    strWebSsl = "1";
                                }
                            }
                            string strWebPortSsl;
                            if (xmlReqWebDict.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='all.apache.apacheportssl']") == null)
                            {
                                strWebPortSsl = "0";
                            }
                            else
                            {
                                strWebPortSsl = xmlReqConfig.SelectSingleNode($"//{xmlReqWebDict.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='all.apache.apacheportssl']").Attributes["id"].InnerText}").InnerText;
                            }

                            ArrayList alParam = new ArrayList();
                            ArrayList alResponse = null;

                            string strRequest = "";
                            // poolsetdef builds ADEFPOOLWS:POOLWS with 14 values in a fixed order;
                            // numbers are parsed with int.Parse and replaced by 0 when parsing
                            // fails, for example on an empty maximum size. Any other mode builds
                            // ADEFPOOLWS:SUPPOOLWS with six values.
                            if ("poolsetdef".Equals(pstrMode))
                            {
                                strRequest = "ADEFPOOLWS:POOLWS";
                                alParam.Add(strPoolAlias);
                                alParam.Add(strPoolLibrary);
                                alParam.Add(strSolutionName);
                                alParam.Add(strSolutionBd);
                                alParam.Add(strWebNode);
                                alParam.Add(strWebHostName);
                                alParam.Add(strWebPublicHostName);
                                try
                                {
                                    alParam.Add(int.Parse(strWebPortPublic));
                                }
                                catch (Exception)
                                {
                                    alParam.Add(0);
                                }
                                try
                                {
                                    alParam.Add(int.Parse(strWebPortNum));
                                }
                                catch (Exception)
                                {
                                    alParam.Add(0);
                                }
                                try
                                {
                                    alParam.Add(int.Parse(strPoolSizeInitial));
                                }
                                catch (Exception)
                                {
                                    alParam.Add(0);
                                }
                                try
                                {
                                    alParam.Add(int.Parse(strPoolSizeMaximum));
                                }
                                catch (Exception)
                                {
                                    alParam.Add(0);
                                }
                                alParam.Add(strSolutionUser);
                                alParam.Add(strPwd);
                                alParam.Add(strLang);
                                // Two further values, the SSL port and the SSL flag, are appended
                                // unless the version starts with "16v."; for "17v." versions they
                                // are appended only when the part after the dot exceeds 135.
                                // Examples: "17v.140" becomes "17.140", the split gives "140", so
                                // 16 values are sent; "17v.130" sends 14; the default "14v.001"
                                // sends 16; a version without "v" always sends 16.
                                if (!strSolutionVersion.StartsWith("16v."))
                                {
                                    if (strSolutionVersion.Contains("v"))
                                    {
                                        string[] lstVersion = strSolutionVersion.Replace("v", "").Split('.');
                                        if (!strSolutionVersion.StartsWith("17v.") || int.Parse(lstVersion[1]) > 135)
                                        {
                                            try
                                            {
                                                alParam.Add(int.Parse(strWebPortSsl));
                                            }
                                            catch (Exception)
                                            {
                                                alParam.Add(0);
                                            }
                                            try
                                            {
                                                alParam.Add(int.Parse(strWebSsl));
                                            }
                                            catch (Exception)
                                            {
                                                alParam.Add(0);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            alParam.Add(int.Parse(strWebPortSsl));
                                        }
                                        catch (Exception)
                                        {
                                            alParam.Add(0);
                                        }
                                        try
                                        {
                                            alParam.Add(int.Parse(strWebSsl));
                                        }
                                        catch (Exception)
                                        {
                                            alParam.Add(0);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Removal sends the solution name, folder, web node and pool
                                // alias, followed by an empty string and 0.
                                strRequest = "ADEFPOOLWS:SUPPOOLWS";
                                alParam.Add(strSolutionName);
                                alParam.Add(strSolutionBd);
                                alParam.Add(strWebNode);
                                alParam.Add(strPoolAlias);
                                alParam.Add("");
                                alParam.Add(0);
                            }

                            // The client is closed right after the call, and each entry opens its
                            // own client.
                            strResponse = adxClt.SendCallRemote(strRequest, alParam, out alResponse);
                            adxClt.Close();

                            if (strResponse != AdxServer.CST_RESPONSE_OK)
                            {
                                _traceHelper.Error(_txtHelper.GetText("errMajSupvWss") + Config.LocalPlatformBr + strSolutionName + " - " + strSolutionBd + "@" + srvSolData.GetHostName() + "/" + srvSolData.GetUser() + " - " + strSolutionUser + " - " + strLang + Config.LocalPlatformBr + strResponse);
                                bSuccess = false;
                                break;
                            }
                            // In removal mode the reply list is also checked: element 5 must be
                            // the string "2". Otherwise element 4 is traced as the reason and the
                            // loop stops.
                            if (!"poolsetdef".Equals(pstrMode) && (string)alResponse[5] != "2")
                            {
                                _traceHelper.Error(_txtHelper.GetText("errMajSupvWss") + "\r\n" + strSolutionName + " - " + strSolutionBd + "@" + srvSolData.GetHostName() + "/" + srvSolData.GetUser() + " - " + strPoolAlias + " - " + strWebNode + " \r\n");
                                _traceHelper.Error((string)alResponse[4]);
                                bSuccess = false;
                                break;
                            }
                        }
                    }
                    return bSuccess;
                }
                // Reached only when one of the four loading requests failed; the last failing
                // response is traced.
                if (strResponse != "OK")
                {
                    _traceHelper.Error(_txtHelper.GetText("errLoadPubs") + "\r\n" + strResponse);
                    return false;
                }
                _traceHelper.Info(_txtHelper.GetText("msgEndSupPool"));
            }
            return true;
        }
        /// <summary>
        /// Defines pools in the reverse order of Pooldeldef. It first sends _xmlCommand, which is
        /// the outer request after Launch removed any nested delete, and then pushes each entry of
        /// _lstEntriesPublish to its solution through UpdatePoolSupv. An empty or null list sends
        /// nothing and returns ok. If the push fails, the definition already sent stays in place.
        /// </summary>
        public string Poolsetdef()
        {
            string strResponse;
            strResponse = AdxadminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }
            if (_lstEntriesPublish != null && _lstEntriesPublish.Count > 0)
            {
                _traceHelper.Info(_txtHelper.GetText("msgBeginPoolSetDef"));
                XmlDocument xmlResponse = null;
                strResponse = _webCtrl.AdxAdminRequest(_xmlCompWeb, _adxAdmAdxInstall.AdxSadfsqCli, _xmlCommand, out xmlResponse);
                if (strResponse != "OK")
                {
                    _traceHelper.Error(_txtHelper.GetText("errPoolSetDef"));
                    _traceHelper.Error(strResponse);
                    return "ko";
                }

                if (!UpdatePoolSupv(_lstEntriesPublish, "poolsetdef"))
                {
                    return "ko";
                }

                _traceHelper.Info(_txtHelper.GetText("msgEndPoolSetDef"));
            }

            return "ok";
        }
        /// <summary>
        /// Sends the configuration request in _xmlCommand through the shared client and returns ok
        /// or ko; the reply document is not used.
        /// </summary>
        public string Setconfig()
        {
            string strResponse;
            strResponse = AdxadminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }
            _traceHelper.Info(_txtHelper.GetText("msgBeginSetConfig"));
            XmlDocument xmlResponse;
            strResponse = _webCtrl.AdxAdminRequest(_xmlCompWeb, _adxAdmAdxInstall.AdxSadfsqCli, _xmlCommand, out xmlResponse);
            if (strResponse != "OK")
            {
                _traceHelper.Error(_txtHelper.GetText("errSetConfig"));
                _traceHelper.Error(strResponse);
                return "ko";
            }

            _traceHelper.Info(_txtHelper.GetText("msgEndSetConfig"));
            return "ok";
        }
        /// <summary>
        /// Same pattern as Setconfig with its own messages. addx3world, setx3world and delx3world
        /// all use it, and the request content decides which operation happens.
        /// </summary>
        public string Setx3world()
        {
            string strResponse;
            strResponse = AdxadminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            _traceHelper.Info(_txtHelper.GetText("msgBeginAdxSol"));
            XmlDocument xmlResult = null;
            strResponse = _webCtrl.AdxAdminRequest(_xmlCompWeb, _adxAdmAdxInstall.AdxSadfsqCli, _xmlCommand, out xmlResult);
            if (strResponse != "OK")
            {
                _traceHelper.Error(_txtHelper.GetText("errAdxSol"));
                _traceHelper.Error(strResponse);
                return "ko";
            }

            _traceHelper.Info(_txtHelper.GetText("msgEndAdxSol"));
            return "ok";
        }
        /// <summary>
        /// Same pattern, sending the reset request unchanged. The failure text reuses the setconfig
        /// message key.
        /// </summary>
        public string Resetcomponent()
        {
            string strResponse;
            strResponse = AdxadminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            _traceHelper.Info(_txtHelper.GetText("msgBeginResetComponent"));
            XmlDocument xmlResponse;
            strResponse = _webCtrl.AdxAdminRequest(_xmlCompWeb, _adxAdmAdxInstall.AdxSadfsqCli, _xmlCommand, out xmlResponse);
            if (strResponse != "OK")
            {
                _traceHelper.Error(_txtHelper.GetText("errSetConfig"));
                _traceHelper.Error(strResponse);
                return "ko";
            }

            _traceHelper.Info(_txtHelper.GetText("msgEndResetComponent"));
            return "ok";
        }
        /// <summary>
        /// Updates this web component's entry in the install description held on the install host:
        /// it reads the description, edits the status and ports, and rewrites it whole with
        /// SetAdxInstall. Ordinary failures return ko, but a failed dictionary or config request
        /// throws ApplicationException, which Launch turns into a ko step.
        /// </summary>
        public string UpdateAdxinstall()
        {
            _traceHelper.Info(_txtHelper.GetText("msgBeginAdxInsUpdate"));
            string strResponse = AdxadminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            CAdxInstall adxInstall;
            strResponse = _adxAdmAdxInstall.GetAdxInstall(out adxInstall);
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Error(_txtHelper.GetText("errCanGetAdxInstall"));
                _traceHelper.Error(strResponse);
                return "ko";
            }

            IAdxComponent adxComp = null;
            // The component is found by the module's name attribute and the family "WEB". With
            // several matches the last one wins, because the loop does not stop at the first.
            string strName = _xmlCompWeb.DocumentElement.SelectSingleNode("./module").Attributes["name"].InnerText;
            foreach (IAdxComponent adxWeb in adxInstall.Components)
            {
                if (adxWeb.Name == strName && adxWeb.Family == "WEB")
                {
                    adxComp = adxWeb;
                }
            }

            if (adxComp == null)
            {
                _traceHelper.Error(_txtHelper.GetText("errCompNotFoundAdxInstall"));
                _traceHelper.Error(strResponse);
                return "ko";
            }

            // installstatus becomes active for setconfig and idle for any other command, which in
            // practice is resetcomponent.
            if ("setconfig".Equals(_strCommand))
            {
                adxComp.Set("component.web.installstatus", "active");
            }
            else
            {
                adxComp.Set("component.web.installstatus", "idle");
            }

            // The admin port of the client actually in use is recorded; the key is updated, or
            // added when absent.
            if (adxComp.ContainsKey("web.adxadmin.port"))
            {
                adxComp.Set("web.adxadmin.port", _adxAdmAdxInstall.GetPort());
            }
            else
            {
                adxComp.Add("web.adxadmin.port", _adxAdmAdxInstall.GetPort());
            }

            string strHttpPort = "";
            XmlDocument xmlReqDictionary = null, xmlReqData = null;
            string strRequestResponse = "";
            // A dictionary embedded under ./getrepository/x3webadmin in the component description
            // is used in place of a getrepository request.
            if (_xmlCompWeb.DocumentElement.SelectSingleNode("./getrepository") != null)
            {
                xmlReqDictionary = new XmlDocument();
                xmlReqDictionary.AppendChild(xmlReqDictionary.ImportNode(_xmlCompWeb.DocumentElement.SelectSingleNode("./getrepository/x3webadmin"), true));
                strRequestResponse = "OK";
            }
            else
            {
                strRequestResponse = _webCtrl.AdxAdminRequest(_xmlCompWeb, _adxAdmAdxInstall.AdxSadfsqCli, _webCtrl.GetXmlRequest(_xmlCompWeb, "getrepository"), out xmlReqDictionary);
            }
            if (strRequestResponse != "OK")
            {
                throw new ApplicationException(_txtHelper.GetText("errCommandLaunch") + "(getrepository)" + "\r\n" + strRequestResponse);
            }
            // The config is fetched only when the dictionary has an HTTP port mapping, and the
            // port is then the first config element named by that mapping's id. Otherwise
            // web.http.port is set to the empty string.
            if (xmlReqDictionary.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='all.apache.apacheport']") != null)
            {
                strRequestResponse = _webCtrl.AdxAdminRequest(_xmlCompWeb, _adxAdmAdxInstall.AdxSadfsqCli, _webCtrl.GetXmlRequest(_xmlCompWeb, "getconfig"), out xmlReqData);
                if (strRequestResponse != "OK")
                {
                    throw new ApplicationException(_txtHelper.GetText("errCommandLaunch") + "(getconfig)" + "\r\n" + strRequestResponse);
                }
                strHttpPort = xmlReqData.SelectSingleNode($"//{xmlReqDictionary.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='all.apache.apacheport']").Attributes["id"].InnerText}").InnerText;
            }
            adxComp.SetOrAdd("web.http.port", strHttpPort);

            // _xmlCompWeb is rebuilt from the edited component: any ./module child is dropped and
            // a fresh copy of the component's XML is appended under the root. UpdateSolutionpubs,
            // which loads ./module next in setconfig, therefore works from the updated values.
            // This happens before SetAdxInstall, so the document is changed even if the write
            // fails.
            _xmlCompWeb = adxComp.ToXml();
            if (_xmlCompWeb.DocumentElement.SelectSingleNode("./module") != null)
            {
                _xmlCompWeb.DocumentElement.RemoveChild(_xmlCompWeb.DocumentElement.SelectSingleNode("./module"));
            }
            XmlNode xImport = _xmlCompWeb.ImportNode(adxComp.ToXml().DocumentElement, true);

            _xmlCompWeb.DocumentElement.AppendChild(xImport);

            // The whole install description is written back, including the component object edited
            // above.
            strResponse = _adxAdmAdxInstall.SetAdxInstall(adxInstall);
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Error(_txtHelper.GetText("errPutAdxInstall"));
                _traceHelper.Error(strResponse);
                return "ko";
            }

            _traceHelper.Info(_txtHelper.GetText("msgEndAdxInsUpdate"));
            return "ok";
        }
        /// <summary>
        /// Copies the current web component into the solution file of every solution listed in
        /// _xmlCommand. Solutions are processed independently: a failure on one is traced, marks
        /// the result warn and moves on to the next. The result is ok only when every solution
        /// succeeded, and ko only when the install host connection fails.
        /// </summary>
        public string UpdateSolutionpubs()
        {
            string strResponse;
            string strResultat = "ok";
            strResponse = AdxadminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            _traceHelper.Info(_txtHelper.GetText("msgBeginMajSolsPub"));
            // In setconfig, _xmlCommand holds the getx3world reply, so the request path finds
            // nothing and the reply path is used.
            XmlNodeList xnlSolution = _xmlCommand.SelectNodes("/x3webadmin/request/data/solutions/solution");
            if (xnlSolution.Count == 0)
            {
                xnlSolution = _xmlCommand.SelectNodes("/x3webadmin/reply/data/solutions/solution");
            }
            foreach (XmlNode xnSolution in xnlSolution)
            {
                string strSolutionName = xnSolution.Attributes["id"].InnerText;
                _traceHelper.Info(_txtHelper.GetText("msgMajSolsPub") + " - " + strSolutionName);

                // The solution's host is the id of the connexion marked applisrv='yes', and its
                // registry entry gives the address, port and credentials.
                IServer srvServeur = ServerProvider.GetServer(xnSolution.SelectSingleNode("./connexions/connexion[@applisrv='yes']/host").Attributes["id"].InnerText, _cfgConfig);
                try
                {
                    _adxAdmSolution = ClientBuilder.NewAdxAdmin(srvServeur.GetHostName(), srvServeur.GetPort(), srvServeur.GetUser(), srvServeur.GetPwd(), _cfgConfig);
                }
                catch (Exception e)
                {
                    _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + srvServeur.GetHostName() + ")");
                    _traceHelper.Error(e.Message);
                    strResultat = "warn";
                    continue;
                }
                strResponse = _adxAdmSolution.Connect();
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    _adxAdmSolution.Close();
                    _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + srvServeur.GetHostName() + ")");
                    _traceHelper.Error(strResponse);
                    strResultat = "warn";
                    continue;
                }

                CAdxSolutionList adxSolutionList = null;
                strResponse = _adxAdmSolution.GetListSolutions(out adxSolutionList);
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    _adxAdmSolution.Close();
                    _traceHelper.Error(_txtHelper.GetText("errCanGetListSolution") + " - (" + srvServeur.GetHostName() + ")");
                    _traceHelper.Error(strResponse);
                    strResultat = "warn";
                    continue;
                }

                IAdxSolution adxSol = null;
                // The solution is matched by name among those the host reports, and the last match
                // wins. Its ConfigPath, the host's separator and solution.xml locate the file; for
                // example "/sol/cfg" with "/" gives "/sol/cfg/solution.xml".
                foreach (IAdxSolution adxSolution in adxSolutionList.Values)
                {
                    if (adxSolution.Name == strSolutionName)
                    {
                        adxSol = adxSolution;
                    }
                }
                if (adxSol == null)
                {
                    _adxAdmSolution.Close();
                    _traceHelper.Error(_txtHelper.GetText("errCantVerifySolutionList") + " - (" + strSolutionName + ")");
                    strResultat = "warn";
                    continue;
                }

                string strSolutionPath = adxSol.ConfigPath;
                strSolutionPath += _adxAdmSolution.PfSeparator + "solution.xml";

                _traceHelper.Info(_txtHelper.GetText("msgLoadSolutionFile") + "(" + adxSol.Name + ")");
                byte[] pbySolution;
                strResponse = _adxAdmSolution.AdxSadfsqCli.GetFile(strSolutionPath, out pbySolution);
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    _traceHelper.Error(_txtHelper.GetText("errCanGetSolution"));
                    _traceHelper.Error(strResponse);
                    _adxAdmSolution.Close();
                    strResultat = "warn";
                    continue;
                }

                XmlDocument xmlSolutionDoc = new XmlDocument();
                try
                {
                    // The bytes are parsed as XML; a malformed file counts as a warn for this
                    // solution only.
                    xmlSolutionDoc.Load(new MemoryStream(pbySolution));
                }
                catch (Exception e)
                {
                    _traceHelper.Error(_txtHelper.GetText("errInvalidXml"));
                    _traceHelper.Error(e.Message);
                    _adxAdmSolution.Close();
                    strResultat = "warn";
                    continue;
                }

                // on repasse par les classes pour enlever les incohérences des xml sol
                CAdxSolution cSdxSol = new CAdxSolution(_cfgConfig);
                cSdxSol.FromXml(xmlSolutionDoc);
                CAdxSolution cSdxSolution = new CAdxSolution(_cfgConfig);
                cSdxSolution.FromXml(xmlSolutionDoc);

                // The web component is read from ./module of _xmlCompWeb. The existing component
                // in the solution must match it on name, type, family and the full host name of
                // its server.
                CAdxComponent cdxWebComp = new CAdxComponent(_cfgConfig);

                XmlDocument xmlSolComp = new XmlDocument();
                xmlSolComp.LoadXml(_xmlCompWeb.DocumentElement.SelectSingleNode("./module").OuterXml);
                cdxWebComp.FromXml(xmlSolComp);

                IAdxComponent adxCompU = null;
                foreach (IAdxComponent adxComp in cSdxSol.Components)
                {
                    if ((adxComp.Name == cdxWebComp.Name) && (adxComp.Type == cdxWebComp.Type) && (adxComp.Family == cdxWebComp.Family) && (Server.GetFullHostName(adxComp.ServerName, _cfgConfig) == Server.GetFullHostName(cdxWebComp.ServerName, _cfgConfig)))
                    {
                        adxCompU = adxComp;
                        break;
                    }
                }

                XmlDocument xmlReqCfgWeb = new XmlDocument();
                xmlReqCfgWeb.LoadXml(_xmlCompWeb.DocumentElement.SelectSingleNode("./module").OuterXml);
                // If no component matches, a warning is traced and a new component built from
                // ./module is added. Otherwise the matched component is overwritten from the same
                // XML.
                if (adxCompU == null)
                {
                    _traceHelper.Warning(_txtHelper.GetText("errComponentNotFound", cdxWebComp.Name));

                    _adxAdmSolution.Close();
                    adxCompU = new CAdxComponent(_cfgConfig);
                    adxCompU.FromXml(xmlReqCfgWeb);
                    cSdxSol.Components.Add(adxCompU);
                }
                else
                {
                    adxCompU.FromXml(xmlReqCfgWeb);
                }

                // The edited solution is saved through _webCtrl; a failed save marks this solution
                // warn.
                strResponse = _webCtrl.SaveSolutionXmlAndJson(cSdxSol, _cfgConfig);
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    _traceHelper.Error(_txtHelper.GetText("errSaveSolution") + "\n" + strResponse);
                    _adxAdmSolution.Close();
                    strResultat = "warn";
                    continue;
                }
                _adxAdmSolution.Close();
            }

            _traceHelper.Info(_txtHelper.GetText("msgEndMajSolsPub"));
            return strResultat;
        }
        /// <summary>
        /// Adds the web component to the single solution _adxSolpublished or removes it: addx3world
        /// adds or refreshes it, and any other caller (delx3world in Launch) removes it. It then
        /// installs or deletes the component's public key on every RUNTIME component of the
        /// solution and saves the solution file. Failures after the install host connection give
        /// warn, not ko.
        /// </summary>
        public string SolutionPub()
        {

            string strResponse, strResultat = "ok";
            strResponse = AdxadminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            _traceHelper.Info(_txtHelper.GetText("msgBeginMajSolPub"));

            // _adxSolpublished must be set here, and only the solution constructor sets it.
            string strSolutionName = _adxSolpublished.Name;
            _traceHelper.Info(_txtHelper.GetText("msgMajSolPub") + " - " + strSolutionName);

            IServer srvSolution = ServerProvider.GetServer(_adxSolpublished.Server, _cfgConfig);
            try
            {
                _adxAdmSolution = ClientBuilder.NewAdxAdmin(srvSolution.GetHostName(), srvSolution.GetPort(), srvSolution.GetUser(), srvSolution.GetPwd(), _cfgConfig);
            }
            catch (Exception e)
            {
                _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + srvSolution.GetHostName() + ")");
                _traceHelper.Error(e.Message);
                strResultat = "warn";
                return strResultat;
            }
            strResponse = _adxAdmSolution.Connect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                _adxAdmSolution.Close();
                _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + srvSolution.GetHostName() + ")");
                _traceHelper.Error(strResponse);
                strResultat = "warn";
                return strResultat;
            }

            IAdxSolution adxSolution = _adxSolpublished;

            string strSolutionPath = adxSolution.ConfigPath;
            strSolutionPath = strSolutionPath + _adxAdmSolution.PfSeparator + "solution.xml";

            _traceHelper.Info(_txtHelper.GetText("msgLoadSolutionFile") + "(" + adxSolution.Name + ")");
            byte[] pbySolution;
            strResponse = _adxAdmSolution.AdxSadfsqCli.GetFile(strSolutionPath, out pbySolution);
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Error(_txtHelper.GetText("errCanGetSolution"));
                _traceHelper.Error(strResponse);
                _adxAdmSolution.Close();
                strResultat = "warn";
                return strResultat;
            }

            XmlDocument xmlSolutionDoc = new XmlDocument();
            try
            {
                xmlSolutionDoc.Load(new MemoryStream(pbySolution));
            }
            catch (Exception e)
            {
                _traceHelper.Error(_txtHelper.GetText("errInvalidXml"));
                _traceHelper.Error(e.Message);
                _adxAdmSolution.Close();
                strResultat = "warn";
                return strResultat;
            }

            // on repasse par les classes pour enlever les incohérences des xml sol
            CAdxSolution cdxSolution = new CAdxSolution(_cfgConfig);
            cdxSolution.FromXml(xmlSolutionDoc);
            CAdxSolution cdxSolution2 = new CAdxSolution(_cfgConfig);
            cdxSolution2.FromXml(xmlSolutionDoc);

            CAdxComponent cdxWebComp = new CAdxComponent(_cfgConfig);
            // on charge le composant web
            XmlDocument xmlSolComp = new XmlDocument();
            xmlSolComp.LoadXml(_xmlCompWeb.DocumentElement.SelectSingleNode("./module").OuterXml);
            cdxWebComp.FromXml(xmlSolComp);

            IAdxComponent adxCompU = null;
            foreach (IAdxComponent adxComp in cdxSolution.Components)
            {
                if ((adxComp.Name == cdxWebComp.Name) && (adxComp.Type == cdxWebComp.Type) && (adxComp.Family == cdxWebComp.Family) && (Server.GetFullHostName(adxComp.ServerName, _cfgConfig) == Server.GetFullHostName(cdxWebComp.ServerName, _cfgConfig)))
                {
                    adxCompU = adxComp;
                    break;
                }
            }

            XmlDocument xmlReqCfgWeb = new XmlDocument();
            xmlReqCfgWeb.LoadXml(_xmlCompWeb.DocumentElement.SelectSingleNode("./module").OuterXml);
            // Without a match, addx3world adds a component built from ./module, while removal only
            // warns. With a match, addx3world overwrites it and removal takes it out of the list;
            // the removed object is still used below for the key.
            if (adxCompU == null)
            {
                if ("addx3world".Equals(_strCommand))
                {
                    adxCompU = new CAdxComponent(_cfgConfig);
                    adxCompU.FromXml(xmlReqCfgWeb);
                    cdxSolution.Components.Add(adxCompU);
                }
                else
                {
                    _traceHelper.Warning(_txtHelper.GetText("errComponentNotFound", cdxWebComp.Name));
                }
            }
            else if ("addx3world".Equals(_strCommand))
            {
                adxCompU.FromXml(xmlReqCfgWeb);
            }
            else
            {
                cdxSolution.Components.Remove(adxCompU);
            }

            // certificat
            if (adxCompU != null)
            {
                // Key handling is skipped when either the web component's version or the
                // solution's application component version starts with "V16", "16" or "V6".
                string strAdxVersion = adxCompU.Version;
                if (!strAdxVersion.StartsWith("V16") && !strAdxVersion.StartsWith("16") && !strAdxVersion.StartsWith("V6"))
                {
                    string strWebXVersion = cdxSolution.ComponentApplication.Version;
                    if (!strWebXVersion.StartsWith("V16") && !strWebXVersion.StartsWith("16") && !strWebXVersion.StartsWith("V6"))
                    {
                        // recup du certificats cote adxinstall
                        string strKeyPathAdxI = GetPublicKeyName(adxCompU);
                        // The key file name is the text after the last / on a Unix install host,
                        // and after the last \ otherwise. Example:
                        // "/d/KEYSTORE/WEBSERVER/WEB1_a.pem" gives "WEB1_a.pem", and the local
                        // copy is that name in the temp directory.
                        string strKeyAdxFileName = _adxAdmAdxInstall.Platform == ConfigCST.CST_UNIX ? strKeyPathAdxI.Substring(strKeyPathAdxI.LastIndexOf("/") + 1) : strKeyPathAdxI.Substring(strKeyPathAdxI.LastIndexOf("\\") + 1);
                        string strKeyPathWeb = String.Concat(ResourceHelper.GetTempDirectory(this._cfgConfig), Config.LocalPlatformSep, strKeyAdxFileName);
                        // GetPublicKeyName returns CST_RESPONSE_NOK when no key is found, and that
                        // case only marks warn.
                        if (!AdxServer.CST_RESPONSE_NOK.Equals(strKeyPathAdxI))
                        {
                            // The key is downloaded to the local temp path first. A failed
                            // download is traced only for addx3world, and when no local file
                            // exists the runtime copy below is skipped.
                            strResponse = _adxAdmAdxInstall.AdxSadfsqCli.GetFile(strKeyPathAdxI, strKeyPathWeb);
                            if (AdxServer.CST_RESPONSE_NOK.Equals(strResponse) && "addx3world".Equals(_strCommand))
                            {
                                _traceHelper.Error(_txtHelper.GetText("errLoadFile") + "\n" + strKeyPathAdxI);
                                strResultat = "warn";
                            }

                            // Runs over the solution's components after the add or remove above
                            // and acts on each RUNTIME component. A connection failure to one
                            // runtime host marks warn and moves on to the next.
                            foreach (IAdxComponent adxComp in cdxSolution.Components)
                            {
                                //  Installation certificat dans le RUNTIME de la solution
                                if (adxComp.Family.Equals("RUNTIME"))
                                {
                                    IServer srvAdxCmp = ServerProvider.GetServer(adxComp.ServerName, _cfgConfig);
                                    IAdxAdmin adxAdmin = null;

                                    try
                                    {
                                        adxAdmin = ClientBuilder.NewAdxAdmin(srvAdxCmp.GetHostName(), srvAdxCmp.GetPort(), srvAdxCmp.GetUser(), srvAdxCmp.GetPwd(), _cfgConfig);
                                    }
                                    catch (Exception e)
                                    {
                                        _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + srvAdxCmp.GetHostName() + ")");
                                        _traceHelper.Error(e.Message);
                                        strResultat = "warn";
                                        continue;
                                    }
                                    strResponse = adxAdmin.Connect();
                                    if (strResponse != AdxServer.CST_RESPONSE_OK)
                                    {
                                        adxAdmin.Close();
                                        _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + srvAdxCmp.GetHostName() + ")");
                                        _traceHelper.Error(strResponse);
                                        strResultat = "warn";
                                        continue;
                                    }

                                    // Target path: the runtime's Path, then a keys directory using
                                    // the separator of that runtime's platform, then the key file
                                    // name.
                                    string strWebKeyPathRuntime = adxComp.Path;
                                    strWebKeyPathRuntime += adxAdmin.Platform.Equals(ConfigCST.CST_UNIX) ? "/keys/" : "\\keys\\";
                                    strWebKeyPathRuntime += strKeyAdxFileName;
                                    // addx3world copies the local key file to the runtime; any
                                    // other command deletes that path there.
                                    if ("addx3world".Equals(_strCommand))
                                    {
                                        if (File.Exists(strKeyPathWeb))
                                        {
                                            strResponse = adxAdmin.AdxSadfsqCli.CopyFile(strKeyPathWeb, strWebKeyPathRuntime);
                                            if (strResponse != AdxServer.CST_RESPONSE_OK)
                                            {
                                                _traceHelper.Error(_txtHelper.GetText("errPutFile") + " - " + srvAdxCmp.GetHostName() + " - (" + strWebKeyPathRuntime + ")");
                                                _traceHelper.Error(strResponse);
                                                strResultat = "warn";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        strResponse = adxAdmin.AdxSadfsqCli.DelFile(strWebKeyPathRuntime);
                                        if (strResponse != AdxServer.CST_RESPONSE_OK)
                                        {
                                            _traceHelper.Error(_txtHelper.GetText("errDelFiles") + " - " + srvAdxCmp.GetHostName() + " - (" + strWebKeyPathRuntime + ")");
                                            _traceHelper.Error(strResponse);
                                            strResultat = "warn";
                                        }
                                    }
                                    adxAdmin.Close();

                                }
                            }
                        }
                        else
                        {
                            strResultat = "warn";
                        }
                    }
                }
            }

            // The solution is saved even when some key operations gave warn; only a failed save
            // returns early.
            strResponse = _webCtrl.SaveSolutionXmlAndJson(cdxSolution, _cfgConfig);
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Error(_txtHelper.GetText("errSaveSolution") + "\n" + strResponse);
                _adxAdmSolution.Close();
                strResultat = "warn";
                return strResultat;
            }
            _adxAdmSolution.Close();

            _traceHelper.Info(_txtHelper.GetText("msgEndMajSolPub"));
            return strResultat;

        }

        /// <summary>
        /// Finds the full path of the web component's public key file on the install host, or
        /// returns CST_RESPONSE_NOK. A shell command lists the .pem files whose path starts with
        /// installdatapath, KEYSTORE, WEBSERVER and the component name followed by an underscore.
        /// The method takes the first line of output and checks that the file exists.
        /// </summary>
        private string GetPublicKeyName(IAdxComponent webComp)
        {
            string str = "";
            string strCertPath = webComp.GetStringValue("all.host.installdatapath");
            strCertPath = String.Concat(strCertPath, _adxAdmAdxInstall.PfSeparator, "KEYSTORE", _adxAdmAdxInstall.PfSeparator, "WEBSERVER", _adxAdmAdxInstall.PfSeparator, webComp.Name, "_");
            string strShell;
            if (_adxAdmAdxInstall.Platform == ConfigCST.CST_UNIX)
            {
                // On Unix the prefix goes inside single quotes, each embedded quote is written as
                // '\'' so it stays literal, and the *.pem glob stays outside the quotes so the
                // shell expands it. Example: prefix "/d/KEYSTORE/WEBSERVER/WEB1_" gives ls -1
                // '/d/KEYSTORE/WEBSERVER/WEB1_'*.pem. On Windows, double quotes are stripped from
                // the prefix and the whole pattern is quoted for dir /B.
                strShell = String.Concat("ls -1 '", strCertPath.Replace("'", "'\\''"), "'*.pem");
            }
            else
            {
                strShell = "dir /B \"" + strCertPath.Replace("\"", "") + "*.pem\"";
            }
            string strRet, outString, errString;
            strRet = _adxAdmAdxInstall.AdxSadfsqCli.RunCmd(strShell, out outString, out errString);
            // Any text on standard error counts as failure, even when the command reports OK.
            if (!strRet.Equals(AdxServer.CST_RESPONSE_OK) || !String.IsNullOrEmpty(errString))
            {
                _traceHelper.Error(String.Concat(_txtHelper.GetText("errComponentNotFound"), "\n", strRet, "\n", errString));
                return AdxServer.CST_RESPONSE_NOK;
            }

            // Only the first listed file is used when several match.
            str = (new StringReader(outString)).ReadLine();
            // ls with a path pattern prints full paths, while dir /B prints bare names, so on
            // Windows the directory is joined back in front of the name.
            if (!_adxAdmAdxInstall.AdxSadfsqCli.Platform.Equals(ConfigCST.CST_UNIX))
            {
                strCertPath = webComp.GetStringValue("all.host.installdatapath");
                strCertPath = String.Concat(strCertPath, _adxAdmAdxInstall.PfSeparator, "KEYSTORE", _adxAdmAdxInstall.PfSeparator, "WEBSERVER", _adxAdmAdxInstall.PfSeparator, str);
            }
            else
            {
                strCertPath = str;
            }
            if (_adxAdmAdxInstall.AdxSadfsqCli.IsFileExist(strCertPath) != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Error(String.Concat(_txtHelper.GetText("errFileNotFound"), "\n", strCertPath));
                return AdxServer.CST_RESPONSE_NOK;
            }
            return strCertPath;

        }

    }
}
