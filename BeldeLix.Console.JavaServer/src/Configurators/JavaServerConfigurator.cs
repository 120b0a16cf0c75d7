/*
 * Drives one configuration command for a Java server component through numbered steps, and reports
 * each step in a progress XML document and in a monitored trace. The constructor turns the command
 * and component XML into a key=value parameter string, builds the step list for the command and
 * publishes the first progress document. Launch then calls RunCommandsSteps, which calls the step
 * methods in a fixed order; each step first reuses or opens the admin client of the component's
 * host through AdxadminConnect. Later steps depend on state that earlier ones leave behind:
 * UpdateAdxinstall rewrites _xmlCompJavaServer, and setconfig replaces _xmlCommand with a
 * getx3world reply before UpdateSolutionpubs reads it. Any exception marks the current step ko,
 * and both admin clients are closed at the end.
 */
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace BeldeLix.Console.JavaServer.Configurators
{
    /// <summary>
    /// Implements IAdxConfigurator for one command per instance, since the step arrays and the
    /// first progress document are built once in the constructor from that command.
    /// </summary>
    class JavaServerConfigurator : IAdxConfigurator
    {
        /// <summary>
        /// Configuration passed to every text, server, client and component lookup in this class.
        /// </summary>
        protected Config _cfgConfig = null;

        // ************************** Traces *********************************
        protected MonitoredMemoryTrace _traceHelper = null;
        /// <summary>
        /// Localised message source from ResourceHelper; it resolves keys such as lblStep...,
        /// msg... and err... for both step titles and trace lines.
        /// </summary>
        protected IText _txtHelper = null;

        /// <summary>
        /// Component description whose root holds a module element; it is read at ./module for
        /// parameters, the server name and solution updates, and UpdateAdxinstall replaces it.
        /// </summary>
        protected XmlDocument _xmlCompJavaServer = null;
        protected JavaBridgeServerCtrl _javaserverCtrl = null;

        /// <summary>
        /// Command name that selects the step list, the trace banners and the branch taken in
        /// RunCommandsSteps; C# string == compares it ordinally and case-sensitively.
        /// </summary>
        protected string _strCommand = null;
        /// <summary>
        /// Request document holding /x3webadmin/request/data; in setconfig it is overwritten by the
        /// getx3world reply before UpdateSolutionpubs runs.
        /// </summary>
        protected XmlDocument _xmlCommand = null;

        /// <summary>
        /// Solution that Solutionpub updates for addx3world and delx3world; its Name, Server and
        /// ConfigPath are read there.
        /// </summary>
        protected IAdxSolution _adxSolpublished = null;
        /// <summary>
        /// Admin client for the solution server being updated at the moment; it is reassigned for
        /// each solution, and Launch's finally block closes it if it is still set.
        /// </summary>
        protected IAdxAdmin _adxAdmSolution = null;

        /// <summary>
        /// Admin client for the Java server's host; AdxadminConnect creates it on first use, and
        /// every step then shares it.
        /// </summary>
        protected IAdxAdmin _adxAdmAdxInstall = null;

        /// <summary>
        /// Latest progress document; each CreateProgressFile call replaces it rather than editing
        /// it.
        /// </summary>
        protected XmlDocument _xmlProgress = null;

        protected string _strParameter = null;
        /// <summary>
        /// Per-step status, parallel to _lstStepText and of the same length; the values used are
        /// wait, run, ok, warn and ko.
        /// </summary>
        protected string[] _lstStepState = null;
        protected string[] _lstStepText = null;
        /// <summary>
        /// Index of the step in progress; Launch's catch block uses it to mark that step ko.
        /// </summary>
        protected Int32 _nCurrentStep = 0;

        /// <summary>
        /// The order matters: CreateSteps reads _strCommand and _txtHelper, and CreateProgressFile
        /// needs the arrays that CreateSteps fills, so the fields must be set before the three
        /// calls. ProgressChanged has no subscribers yet when the first progress document is built
        /// here.
        /// </summary>
        public JavaServerConfigurator(XmlDocument pxmlCompJavaServer, String pstrCommand, XmlDocument pxmlCommand, IAdxSolution padxSol, JavaBridgeServerCtrl pJavaServerCtrl, Config pConfig)
        {
            _cfgConfig = pConfig;
            
            _txtHelper = ResourceHelper.GetText(_cfgConfig);
            // A fresh memory trace for each configurator; ConfiguratorTrace exposes it to the
            // caller.
            _traceHelper = new MonitoredMemoryTrace();

            _xmlCompJavaServer = pxmlCompJavaServer;

            _strCommand = pstrCommand;
            _xmlCommand = pxmlCommand;

            _javaserverCtrl = pJavaServerCtrl;

            _adxSolpublished = padxSol;

            CreateParameters();
            CreateSteps();
            CreateProgressFile();
       }

        /// <summary>
        /// Performs no pre-action: args is ignored and the method always returns true.
        /// </summary>
        public bool LaunchPreAction(List<string> args)
        {
            return true;
        }

        // ************************** Evenements *********************************
        public event EventHandler ProgressChanged;

        /// <summary>
        /// Raised after each rebuild of the progress document and after the end time is written;
        /// the null check makes firing without subscribers do nothing.
        /// </summary>
        protected virtual void OnProgressChanged(EventArgs e)
        {
            if ( ProgressChanged != null )
            {
                ProgressChanged(this, e);
            }
        }

        /// <summary>
        /// Rebuilds the whole progress document from the step arrays, so the header title and end
        /// time go back to empty each time. For setconfig with step 0 running it yields
        /// &lt;progress&gt;&lt;header&gt;&lt;title/&gt;&lt;endtime/&gt;&lt;/header&gt;&lt;step&gt;&lt;task&gt;setconfig&lt;/task&gt;&lt;status&gt;run&lt;/status&gt;&lt;/step&gt;…,
        /// with one step element for each entry. The texts are appended as raw markup, so LoadXml
        /// succeeds only if they are well-formed XML content.
        /// </summary>
        public void CreateProgressFile()
        {
            StringBuilder sbuf = new StringBuilder("<progress><header><title/><endtime/></header>");
            for ( int i = 0 ; i < _lstStepState.Length ; i++ )
            {
                sbuf.Append("<step>");
                sbuf.Append("<task>").Append(_lstStepText[i]).Append("</task>");
                sbuf.Append("<status>").Append(_lstStepState[i]).Append("</status>");
                sbuf.Append("</step>");
            }
            sbuf.Append("</progress>");
            
            // _xmlProgress is swapped in only after LoadXml succeeds, so a parse exception leaves
            // the previous document in place and propagates to the caller.
            XmlDocument xmlTemp = new XmlDocument();
            xmlTemp.LoadXml(sbuf.ToString());
            _xmlProgress = xmlTemp;

            OnProgressChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Readers get the current instance; because CreateProgressFile swaps in a new document, a
        /// reference held by a reader goes stale after the next step change.
        /// </summary>
        public XmlDocument XmlProgress
        {
            get { return _xmlProgress; }
        }

        // ********************** parametres ******************
        public virtual void CreateParameters()
        {
            // Builds one key=value line per child element, each line ending in CRLF: first each
            // child of the request's data element, then each child of the component's module
            // element. For <data><port>1234</port></data> the result starts with port=1234\r\n;
            // duplicate names stay as separate lines, and a null source adds nothing.
            StringBuilder sbuf = new StringBuilder();
            if ( _xmlCommand != null )
            {
                foreach ( XmlNode node in _xmlCommand.SelectNodes("/x3webadmin/request/data/*") )
                {
                    sbuf.Append(node.LocalName).Append("=").Append(node.InnerText).Append("\r\n");
                }
            }

            // ajoute les parametre de la configuration
            if ( _xmlCompJavaServer != null )
            {
                // Selected relative to the document element, so the module element must be a
                // direct child of the root.
                foreach ( XmlNode node in _xmlCompJavaServer.DocumentElement.SelectNodes("./module/*") )
                {
                    sbuf.Append(node.LocalName).Append("=").Append(node.InnerText).Append("\r\n");
                }
            }
            
            _strParameter = sbuf.ToString();
        }

        /// <summary>
        /// Returns the string that CreateParameters built; it is not rebuilt when _xmlCommand or
        /// _xmlCompJavaServer change later.
        /// </summary>
        public String ConfiguratorParameters
        {
            get { return _strParameter; }
        }

        // ********* Etape ***********************
        public virtual void CreateSteps()
        {
            // The first step is always titled with the raw command name, and extra titles follow
            // for each command. For setconfig the list becomes [setconfig, adxinstall text,
            // publications text], three entries that RunCommandsSteps addresses as steps 0 to 2.
            // Any other command, such as setx3world, gets only the command step.
            ArrayList lstSteps = new ArrayList();
            lstSteps.Add(_strCommand);

            if ( _strCommand == "setconfig" )
            {
                lstSteps.Add(_txtHelper.GetText("lblStepJavaServerAdxinstall"));
                lstSteps.Add(_txtHelper.GetText("lblStepMajPubs"));
            }
            else if ( _strCommand == "addx3world" || _strCommand == "delx3world")
            {
                lstSteps.Add(_txtHelper.GetText("lblStepMajPub"));
            }
            else if ( _strCommand == "resetcomponent" )
            {
                lstSteps.Add(_txtHelper.GetText("lblStepJavaServerAdxinstall"));

            }

            // Both arrays are sized from the same list, so their indexes line up.
            _lstStepText = (String[])lstSteps.ToArray(typeof(String));
            _lstStepState = new String[lstSteps.Count];

            for ( int i = 0 ; i < lstSteps.Count ; i++ )
            {
                _lstStepState[i] = "wait"; // run ok warn ko
            }
        }

        // ************************** Traces *********************************
        public IMonitoredTrace ConfiguratorTrace
        {
            get { return _traceHelper; }
        }

        // **************** Methode appelle par l'action (via la conf) *********

        public void LaunchConfigurator()
        {
            // Same entry point as Launch.
            Launch();
        }

        // **************** Methode appelle par l'action (via la conf) *********
        public void Launch()
        {
            // Banners are picked by command, and the setconfig texts are the default for any other
            // command. The status string from RunCommandsSteps is not used here; the outcome
            // reaches callers through the step states, the progress document and the trace.
            try
            {
                _traceHelper.Info("---------------------------------------------------------------------");
                if ( _strCommand == "setconfig")
                    _traceHelper.Info(_txtHelper.GetText("lblStartProgressJavaServer"));
                else if ( _strCommand == "addx3world" || _strCommand == "delx3world")
                    _traceHelper.Info(_txtHelper.GetText("lblStartMajPubJavaServer"));
                else if ( _strCommand == "resetcomponent" )
                    _traceHelper.Info(_txtHelper.GetText("lblStartUnConfigJavaServer"));
                else _traceHelper.Info(_txtHelper.GetText("lblStartProgressJavaServer"));

                _traceHelper.Info("---------------------------------------------------------------------");
                _traceHelper.Info(_txtHelper.GetText("lblStartProgress") + " " + DateTime.Now.ToString());

                RunCommandsSteps();

                _traceHelper.Info(_txtHelper.GetText("lblEndProgress") + " " + DateTime.Now.ToString());
                _traceHelper.Info("---------------------------------------------------------------------");

                if ( _strCommand == "setconfig")
                    _traceHelper.Info(_txtHelper.GetText("lblEndProgressJavaServer"));
                else if ( _strCommand == "addx3world" || _strCommand == "delx3world")
                    _traceHelper.Info(_txtHelper.GetText("lblEndMajPubJavaServer"));
                else if ( _strCommand == "resetcomponent" )
                    _traceHelper.Info(_txtHelper.GetText("lblEndUnConfigJavaServer"));
                else _traceHelper.Info(_txtHelper.GetText("lblEndProgressJavaServer"));

                _traceHelper.Info("---------------------------------------------------------------------");

                // Writes the end time into the document the last step created, then notifies
                // listeners; nothing here rebuilds the document, so the step statuses stay as the
                // steps left them.
                _xmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
                OnProgressChanged(EventArgs.Empty);
            }
            catch ( Exception e )
            {
                // _nCurrentStep still points at the step that was running, so that step is marked
                // ko and the document is rebuilt before the end time is written into the new copy.
                _lstStepState[_nCurrentStep] = "ko";
                CreateProgressFile();
                _xmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
                OnProgressChanged(EventArgs.Empty);
                
                _traceHelper.Fatal("configuration aborted");
                _traceHelper.Fatal(e.Message);
                // The stack trace is traced only when the global debug flag is on.
                if ( Config.GDEBUG )
                    _traceHelper.Fatal(e.StackTrace);
            }
            finally
            {
                // Runs on success and on failure alike, and closes whichever admin clients were
                // created.
                if ( _adxAdmAdxInstall != null )
                {
                    _adxAdmAdxInstall.Close();
                }
                if ( _adxAdmSolution != null )
                {
                    _adxAdmSolution.Close();
                }
            }
        }

        // ------------- run steps ---------
        private string RunCommandsSteps()
        {
            // Every step follows the same pattern: set run, publish progress, call the step, store
            // the status it returns and publish again. A step starts only when the previous one
            // returned ok, so a warn or ko leaves the later steps at wait. An unknown command runs
            // nothing and returns ok.
            string strState = "ok";

            if ( _strCommand == "setconfig" )
            {
                _nCurrentStep = 0;
                _lstStepState[_nCurrentStep] = "run";
                CreateProgressFile();
                strState = Setconfig();
                _lstStepState[_nCurrentStep] = strState;
                CreateProgressFile();
                if ( strState == "ok" )
                {
                    _nCurrentStep = 1;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();
                    // Runs before the getx3world request below because it reads port values from
                    // the original request in _xmlCommand, which that request then replaces.
                    strState = UpdateAdxinstall();
                    _lstStepState[_nCurrentStep] = strState;
                    CreateProgressFile();
                }
                if ( strState == "ok" )
                {
                    _nCurrentStep = 2;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();

                    // Sends a getx3world request built from the component XML; the reply replaces
                    // _xmlCommand through the out argument, and UpdateSolutionpubs then reads the
                    // solutions from it. _adxAdmAdxInstall is set at this point because step 0
                    // connected successfully.
                    String strReplyState = _javaserverCtrl.AdxAdminRequest(_xmlCompJavaServer, _adxAdmAdxInstall.AdxSadfsqCli, _javaserverCtrl.GetXmlRequest(_xmlCompJavaServer, "getx3world"), out _xmlCommand);
                    // AdxAdminRequest reports success as the string OK, the same check the other
                    // steps in this class use.
                    if ( strReplyState == "OK" )
                    {
                        strState = UpdateSolutionpubs();
                    }
                    else
                    {
                        _traceHelper.Error(_txtHelper.GetText("errLoadPubs") + Config.LocalPlatformBr + strReplyState);
                        strState = "ko";
                    }
                    _lstStepState[_nCurrentStep] = strState;
                    CreateProgressFile();
                }
            }
            else if ( _strCommand == "resetcomponent" )
            {
                _nCurrentStep = 0;
                _lstStepState[_nCurrentStep] = "run";
                CreateProgressFile();
                strState = ResetComponent();
                _lstStepState[_nCurrentStep] = strState;
                CreateProgressFile();
                if ( strState == "ok" )
                {
                    _nCurrentStep = 1;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();
                    // Here UpdateAdxinstall takes its non-setconfig branch: it marks the component
                    // idle and clears its port.
                    strState = UpdateAdxinstall();
                    _lstStepState[_nCurrentStep] = strState;
                    CreateProgressFile();
                }
            }
            else if ( _strCommand == "delx3world" )
            {
                _nCurrentStep = 0;
                _lstStepState[_nCurrentStep] = "run";
                CreateProgressFile();
                // delx3world sends the request unchanged, then Solutionpub removes the component
                // from the published solution.
                strState = Setx3world();
                _lstStepState[_nCurrentStep] = strState;
                CreateProgressFile();
                if ( strState == "ok" )
                {
                    _nCurrentStep = 1;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();
                    strState = Solutionpub();
                    _lstStepState[_nCurrentStep] = strState;
                    CreateProgressFile();
                }
            }
            else if ( _strCommand == "setx3world" || _strCommand == "addx3world" )
            {
                _nCurrentStep = 0;
                _lstStepState[_nCurrentStep] = "run";
                CreateProgressFile();
                strState = Setx3world();
                _lstStepState[_nCurrentStep] = strState;
                CreateProgressFile();
                // setx3world has a single step, so step 1 exists and runs only for addx3world.
                if ( _strCommand != "setx3world" && strState == "ok" )
                {
                    _nCurrentStep = 1;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();
                    strState = Solutionpub();
                    _lstStepState[_nCurrentStep] = strState;
                    CreateProgressFile();
                }
            }
            return strState;
        }

        /// <summary>
        /// Creates the client for the server named in module/component.serverjava.servername and
        /// connects it on the first call only. Once the field is set, later calls return
        /// CST_RESPONSE_OK without calling Connect again. On failure the HTTP code is traced and
        /// returned, so the calling step stops with ko.
        /// </summary>
        private string AdxadminConnect()
        {
            if ( _adxAdmAdxInstall == null )
            {
                IServer server = ServerProvider.GetServer(_xmlCompJavaServer.DocumentElement.SelectSingleNode("./module/component.serverjava.servername").InnerText, _cfgConfig);
                _adxAdmAdxInstall = ClientBuilder.NewAdxAdmin(server.GetHostName(), server.GetPort(), server.GetUser(), server.GetPwd(), _cfgConfig);
                string strHttpCode = _adxAdmAdxInstall.Connect();
                if ( strHttpCode != AdxServer.CST_RESPONSE_OK )
                {
                    _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin"));
                    _traceHelper.Error(strHttpCode);
                }
                return strHttpCode;
            }
            return AdxServer.CST_RESPONSE_OK;
        }

        /// <summary>
        /// Forwards the original request to the Java server through the admin file client and maps
        /// the result to ok or ko. It returns ko when the connection or the request fails, and in
        /// the second case it logs errSetConfig with the returned text.
        /// </summary>
        public string Setconfig()
        {
            // ----- ADXAMIN CONNECT --------
            string strResult = AdxadminConnect();
            if ( strResult != AdxServer.CST_RESPONSE_OK )
            {
                return "ko";
            }

            // ----- MAJ ATTRIBUTS ADXINSTALL -----------
            _traceHelper.Info(_txtHelper.GetText("msgBeginSetConfig"));

            XmlDocument xmlData = null;
            strResult = _javaserverCtrl.AdxAdminRequest(_xmlCompJavaServer, _adxAdmAdxInstall.AdxSadfsqCli, _xmlCommand, out xmlData);
            if ( strResult != "OK" )
            {
                _traceHelper.Error(_txtHelper.GetText("errSetConfig"));
                _traceHelper.Error(strResult);
                return "ko";
            }
            _traceHelper.Info(_txtHelper.GetText("msgEndSetConfig"));
            return "ok";
        }

        /// <summary>
        /// Same request pattern as Setconfig, with the solution messages; it is step 0 of
        /// setx3world, addx3world and delx3world.
        /// </summary>
        public string Setx3world()
        {
            // ----- ADXAMIN CONNECT --------
            string strResult = AdxadminConnect();
            if ( strResult != AdxServer.CST_RESPONSE_OK )
            {
                return "ko";
            }

            // ----- MAJ ATTRIBUTS ADXINSTALL -----------
            _traceHelper.Info(_txtHelper.GetText("msgBeginAdxSol"));

            XmlDocument xmlData = null;

            strResult = _javaserverCtrl.AdxAdminRequest(_xmlCompJavaServer, _adxAdmAdxInstall.AdxSadfsqCli, _xmlCommand, out xmlData);
            if ( strResult != "OK" )
            {
                _traceHelper.Error(_txtHelper.GetText("errAdxSol"));
                _traceHelper.Error(strResult);
                return "ko";
            }
            _traceHelper.Info(_txtHelper.GetText("msgEndAdxSol"));
            return "ok";
        }

        /// <summary>
        /// Sends the reset request as received and returns ok or ko; when the request fails it logs
        /// the errSetConfig text, as Setconfig does.
        /// </summary>
        public string ResetComponent()
        {
            // ----- ADXAMIN CONNECT --------
            string strResult = AdxadminConnect();
            if ( strResult != AdxServer.CST_RESPONSE_OK )
            {
                return "ko";
            }

            // ----- MAJ ATTRIBUTS ADXINSTALL -----------
            _traceHelper.Info(_txtHelper.GetText("msgBeginResetComponent"));

            XmlDocument xmlData = null;
            strResult = _javaserverCtrl.AdxAdminRequest(_xmlCompJavaServer, _adxAdmAdxInstall.AdxSadfsqCli, _xmlCommand, out xmlData);
            if ( strResult != "OK" )
            {
                _traceHelper.Error(_txtHelper.GetText("errSetConfig"));
                _traceHelper.Error(strResult);
                return "ko";
            }
            _traceHelper.Info(_txtHelper.GetText("msgEndResetComponent"));
            return "ok";
        }

        /// <summary>
        /// Registers the command's effect in the host's adxinstall record. It loads the parameter
        /// dictionary with getrepository, fetches the adxinstall object, finds the component,
        /// updates its attributes, refreshes _xmlCompJavaServer and writes the record back. Every
        /// failure returns ko before SetAdxInstall, so the stored record changes only at the end.
        /// </summary>
        public string UpdateAdxinstall()
        {
            // ----- MAJ ATTRIBUTS ADXINSTALL -----------
            _traceHelper.Info(_txtHelper.GetText("msgBeginAdxInsUpdate"));

            // ----- ADXAMIN CONNECT --------
            string strResult = AdxadminConnect();
            if ( strResult != AdxServer.CST_RESPONSE_OK )
            {
                return "ko";
            }

            XmlDocument xmlData = null;
            // xmlData receives the dictionary reply; the setconfig branch uses it to map console
            // names to the ids of request elements.
            strResult = _javaserverCtrl.AdxAdminRequest(_xmlCompJavaServer, _adxAdmAdxInstall.AdxSadfsqCli, _javaserverCtrl.GetXmlRequest(_xmlCompJavaServer, "getrepository"), out xmlData);
            if ( strResult != "OK" )
            {
                _traceHelper.Error(_txtHelper.GetText("errLoadDict"));
                _traceHelper.Error(strResult);
                return "ko";
            }

            CAdxInstall adxinstall;
            strResult = _adxAdmAdxInstall.GetAdxInstall(out adxinstall);
            if ( strResult != AdxServer.CST_RESPONSE_OK )
            {
                _traceHelper.Error(_txtHelper.GetText("errCanGetAdxInstall"));
                _traceHelper.Error(strResult);
                return "ko";
            }

            IAdxComponent adxinstallmodule = null;
            // The component is matched by the module's name attribute and the SERVERJAVA family;
            // if several match, the last one in the list wins, since the loop does not break.
            string strModuleName = _xmlCompJavaServer.DocumentElement.SelectSingleNode("./module").Attributes["name"].InnerText;

            foreach ( IAdxComponent module in adxinstall.Components )
            {
                if ( module.Name == strModuleName && module.Family == "SERVERJAVA" )
                {
                    adxinstallmodule = module;
                }
            }
            if ( adxinstallmodule == null)
            {
                _traceHelper.Error(_txtHelper.GetText("errCompNotFoundAdxInstall"));
                _traceHelper.Error(strResult);
                return "ko";
            }

            // setconfig activates the component; every other command, here resetcomponent, takes
            // the else branch.
            if ( _strCommand == "setconfig" )
            {
                adxinstallmodule.Set("component.serverjava.installstatus", "active");

                // The dictionary param whose consolemapping child is adxd.port gives the id of the
                // request element that carries the port. With id="jport", the text of
                // /x3webadmin/request/data/jport becomes all.host.port. adxd.port is required,
                // while http.port is copied only when the dictionary lists it.
                XmlNode nodeVal = xmlData.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='adxd.port']");
                if ( nodeVal == null )
                {
                    _traceHelper.Error(_txtHelper.GetText("errNotValidDict") + "adxd.port");
                    return "ko";
                }
                XmlNode nodeValData = _xmlCommand.SelectSingleNode("/x3webadmin/request/data/" + nodeVal.Attributes["id"].InnerText);
                adxinstallmodule.SetOrAdd("all.host.port", nodeValData.InnerText);
                nodeVal = xmlData.SelectSingleNode("/x3webadmin/reply/data/params/param[consolemapping='http.port']");
                if ( nodeVal != null )
                {
                    nodeValData = _xmlCommand.SelectSingleNode("/x3webadmin/request/data/" + nodeVal.Attributes["id"].InnerText);
                    adxinstallmodule.SetOrAdd("all.host.httpport", nodeValData.InnerText);
                }
            }
            else // unconfigure
            {
                adxinstallmodule.Set("component.serverjava.installstatus", "idle");
                adxinstallmodule.SetOrAdd("all.host.port", "");
            }

            // Rebuilds the component document from the updated component, so the ./module lookups
            // in the later solution steps see the new status and ports. Any existing module child
            // is removed first, which leaves a single appended copy.
            _xmlCompJavaServer = adxinstallmodule.ToXml();
            if ( _xmlCompJavaServer.DocumentElement.SelectSingleNode("./module") != null )
                _xmlCompJavaServer.DocumentElement.RemoveChild(_xmlCompJavaServer.DocumentElement.SelectSingleNode("./module"));
            XmlNode nodeAdd = _xmlCompJavaServer.ImportNode(adxinstallmodule.ToXml().DocumentElement, true);
            _xmlCompJavaServer.DocumentElement.AppendChild(nodeAdd);

            // Writes the whole adxinstall object back, including the changed component.
            strResult = _adxAdmAdxInstall.SetAdxInstall(adxinstall);
            if ( strResult != AdxServer.CST_RESPONSE_OK )
            {
                _traceHelper.Error(_txtHelper.GetText("errPutAdxInstall"));
                _traceHelper.Error(strResult);
                return "ko";
            }
            _traceHelper.Info(_txtHelper.GetText("msgEndAdxInsUpdate"));
            return "ok";
        }

        /// <summary>
        /// Pushes the updated module into each solution listed in _xmlCommand, each one on its own
        /// server. A failure for one solution is traced, sets the result to warn and moves on to
        /// the next. The method returns ok only if every solution was updated and warn otherwise;
        /// only a failed initial connection returns ko.
        /// </summary>
        public string UpdateSolutionpubs()
        {
            string strResult = "ok";
            
            // ----- ADXAMIN CONNECT --------
            String strHttpCode = AdxadminConnect();
            if ( strHttpCode != AdxServer.CST_RESPONSE_OK )
            {
                return "ko";
            }

            _traceHelper.Info(_txtHelper.GetText("msgBeginMajSolsPub"));

            // In setconfig, _xmlCommand holds the getx3world reply at this point.
            XmlNodeList lstSolutionsNode = _xmlCommand.SelectNodes("/x3webadmin/request/data/solutions/solution");
            if ( lstSolutionsNode.Count == 0 )
            {  // si request en vide alors prend le reply car c'est un getx3world
                lstSolutionsNode = _xmlCommand.SelectNodes("/x3webadmin/reply/data/solutions/solution");
            }
            foreach ( XmlNode node in lstSolutionsNode )
            {
                string strSol = "";
                // The solution key is its name attribute, or its id attribute when there is no
                // name.
                if ( node.Attributes["name"] != null )
                {
                    strSol = node.Attributes["name"].InnerText;
                }
                else
                {
                    strSol = node.Attributes["id"].InnerText;
                }
                _traceHelper.Info(_txtHelper.GetText("msgMajSolsPub") + " - " + strSol);

                string strServer = null;

                // The server is the servername child if present, otherwise the host id of the
                // connexion flagged applisrv='yes'.
                if ( node.SelectSingleNode("./servername") != null )
                {
                    strServer = node.SelectSingleNode("./servername").InnerText;
                }
                else
                {
                    strServer = node.SelectSingleNode("./connexions/connexion[@applisrv='yes']/host").Attributes["id"].InnerText;
                }

                IServer server = ServerProvider.GetServer(strServer, _cfgConfig);
                try
                {
                    _adxAdmSolution = ClientBuilder.NewAdxAdmin(server.GetHostName(), server.GetPort(), server.GetUser(), server.GetPwd(), _cfgConfig);
                }
                catch ( Exception excep )
                {
                    _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + server.GetHostName() + ")");
                    _traceHelper.Error(excep.Message);
                    strResult = "warn";
                    continue;
                }
                string strSolHttpCode = _adxAdmSolution.Connect();
                if ( strSolHttpCode != AdxServer.CST_RESPONSE_OK )
                {
                    _adxAdmSolution.Close();
                    _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + server.GetHostName() + ")");
                    _traceHelper.Error(strSolHttpCode);
                    strResult = "warn";
                    continue;
                }

                CAdxSolutionList adxSolutionList = null;
                strSolHttpCode = _adxAdmSolution.GetListSolutions(out adxSolutionList);
                if ( strSolHttpCode != AdxServer.CST_RESPONSE_OK )
                {
                    _adxAdmSolution.Close();
                    _traceHelper.Error(_txtHelper.GetText("errCanGetListSolution") + " - (" + server.GetHostName() + ")");
                    _traceHelper.Error(strSolHttpCode);
                    strResult = "warn";
                    continue;
                }

                IAdxSolution solution = null;
                // Solutions are matched by Name against the key found above; if there are
                // duplicates, the last match is used.
                foreach ( IAdxSolution callsol in adxSolutionList.Values )
                {
                    if ( callsol.Name == strSol )
                    {
                        solution = callsol;
                    }
                }
                if ( solution == null )
                {
                    _adxAdmSolution.Close();
                    _traceHelper.Error(_txtHelper.GetText("errCantVerifySolutionList") + " - (" + strSol + ")");
                    strResult = "warn";
                    continue;
                }

                // The path separator comes from the solution server's client, so the path follows
                // that server's platform convention.
                string strPathfile = solution.ConfigPath;
                strPathfile = strPathfile + _adxAdmSolution.PfSeparator + "solution.xml";

                _traceHelper.Info(_txtHelper.GetText("msgLoadSolutionFile") + " (" + solution.Name + ")");

                byte[] baSolution = null;
                strSolHttpCode = _adxAdmSolution.AdxSadfsqCli.GetFile(strPathfile, out baSolution);
                if ( strSolHttpCode != AdxServer.CST_RESPONSE_OK )
                {
                    _traceHelper.Error(_txtHelper.GetText("errCanGetSolution"));
                    _traceHelper.Error(strSolHttpCode);
                    _adxAdmSolution.Close();
                    strResult = "warn";
                    continue;
                }

                XmlDocument xmlSolution = new XmlDocument();
                try
                {
                    // Parse errors are caught, so a corrupt solution.xml only downgrades this
                    // solution to warn.
                    xmlSolution.Load(new MemoryStream(baSolution));
                }
                catch ( Exception excep )
                {
                    _traceHelper.Error(_txtHelper.GetText("errInvalidXml"));
                    _traceHelper.Error(excep.Message);
                    _adxAdmSolution.Close();
                    strResult = "warn";
                    continue;
                }
                // solutionServer is the copy that is edited and then saved.
                CAdxSolution solutionServer = new CAdxSolution(_cfgConfig);
                solutionServer.FromXml(xmlSolution);

                CAdxSolution adxSolution = new CAdxSolution(_cfgConfig);
                adxSolution.FromXml(xmlSolution);

                CAdxComponent javaServerAdxComponent = new CAdxComponent(_cfgConfig);
                XmlDocument xmlCompJavaServer = new XmlDocument();
                xmlCompJavaServer.LoadXml(_xmlCompJavaServer.DocumentElement.SelectSingleNode("./module").OuterXml);
                javaServerAdxComponent.FromXml(xmlCompJavaServer);

                IAdxComponent moduleToCreate = null;

                foreach ( IAdxComponent mod in solutionServer.Components )
                {
                    // A component matches on name, type and family, and on host names compared
                    // after Server.GetFullHostName, so a short name and a full name for the same
                    // host still match.
                    if ( mod.Name == javaServerAdxComponent.Name
                        && mod.Type == javaServerAdxComponent.Type
                        && mod.Family == javaServerAdxComponent.Family
                        && (Server.GetFullHostName(mod.ServerName, _cfgConfig) == Server.GetFullHostName(javaServerAdxComponent.ServerName, _cfgConfig))
                        )
                    {
                        moduleToCreate = mod;
                        break;
                    }
                }

                XmlDocument xmlModule = new XmlDocument();
                xmlModule.LoadXml(_xmlCompJavaServer.DocumentElement.SelectSingleNode("./module").OuterXml);

                // If the component is missing from the solution, a warning is traced and a new
                // component built from the module XML is added; otherwise the existing entry is
                // reloaded from that XML.
                if ( moduleToCreate == null )
                {
                    _traceHelper.Warning(_txtHelper.GetText("errComponentNotFound", javaServerAdxComponent.Name));
                    _adxAdmSolution.Close();

                    moduleToCreate = new CAdxComponent(_cfgConfig);
                    moduleToCreate.FromXml(xmlModule);
                    solutionServer.Components.Add(moduleToCreate);
                }
                else
                {
                    moduleToCreate.FromXml(xmlModule);
                }

                // The edited solution object is saved through the Java server controller; a
                // failure only sets warn.
                strSolHttpCode = _javaserverCtrl.SaveSolutionXmlAndJson(solutionServer, _cfgConfig);

                if ( strSolHttpCode != AdxServer.CST_RESPONSE_OK )
                {
                    _traceHelper.Error(_txtHelper.GetText("errSaveSolution") + "\n" + strSolHttpCode);
                    _adxAdmSolution.Close();
                    strResult = "warn";
                }
                else
                {
                    // close
                    _adxAdmSolution.Close();
                }
            }
            _traceHelper.Info(_txtHelper.GetText("msgEndMajSolsPub"));
            return strResult;
        }

        /// <summary>
        /// Updates the single solution in _adxSolpublished: addx3world adds or refreshes the
        /// module, and any other command (delx3world here) removes the matching one. Unlike
        /// UpdateSolutionpubs, it uses the solution object given to the constructor instead of
        /// searching the server's list, and it returns warn at the first failure after connecting.
        /// </summary>
        public string Solutionpub()
        {
            string strResult = "ok";
            
            // ----- ADXAMIN CONNECT --------
            string strHttpCode = AdxadminConnect();
            if ( strHttpCode != AdxServer.CST_RESPONSE_OK )
            {
                return "ko";
            }

            _traceHelper.Info(_txtHelper.GetText("msgBeginMajSolPub"));

            string strSol = _adxSolpublished.Name;

            _traceHelper.Info(_txtHelper.GetText("msgMajSolPub") + " - " + strSol);

            IServer server = ServerProvider.GetServer(_adxSolpublished.Server, _cfgConfig);
            try
            {
                _adxAdmSolution = ClientBuilder.NewAdxAdmin(server.GetHostName(), server.GetPort(), server.GetUser(), server.GetPwd(), _cfgConfig);
            }
            catch ( Exception excep )
            {
                _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + server.GetHostName() + ")");
                _traceHelper.Error(excep.Message);
                strResult = "warn";
                return strResult;
            }
            string strSolHttpCode = _adxAdmSolution.Connect();
            if ( strSolHttpCode != AdxServer.CST_RESPONSE_OK )
            {
                _adxAdmSolution.Close();
                _traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + server.GetHostName() + ")");
                _traceHelper.Error(strSolHttpCode);
                strResult = "warn";
                return strResult;
            }

            IAdxSolution solution = _adxSolpublished;

            string strPathfile = solution.ConfigPath;
            strPathfile = strPathfile + _adxAdmSolution.PfSeparator + "solution.xml";

            _traceHelper.Info(_txtHelper.GetText("msgLoadSolutionFile") + " (" + solution.Name + ")");
            byte[] baSolution = null;
            strSolHttpCode = _adxAdmSolution.AdxSadfsqCli.GetFile(strPathfile, out baSolution);
            if ( strSolHttpCode != AdxServer.CST_RESPONSE_OK )
            {
                _traceHelper.Error(_txtHelper.GetText("errCanGetSolution"));
                _traceHelper.Error(strSolHttpCode);
                _adxAdmSolution.Close();
                strResult = "warn";
                return strResult;
            }

            XmlDocument xmlSolution = new XmlDocument();
            try
            {
                xmlSolution.Load(new MemoryStream(baSolution));
            }
            catch ( Exception excep )
            {
                _traceHelper.Error(_txtHelper.GetText("errInvalidXml"));
                _traceHelper.Error(excep.Message);
                _adxAdmSolution.Close();
                strResult = "warn";
                return strResult;
            }
            CAdxSolution solutionServer = new CAdxSolution(_cfgConfig);
            solutionServer.FromXml(xmlSolution);

            CAdxSolution adxSolution = new CAdxSolution(_cfgConfig);
            adxSolution.FromXml(xmlSolution);

            CAdxComponent javaServerAdxComponent = new CAdxComponent(_cfgConfig);
            XmlDocument xmlCompJavaServer = new XmlDocument();
            xmlCompJavaServer.LoadXml(_xmlCompJavaServer.DocumentElement.SelectSingleNode("./module").OuterXml);
            javaServerAdxComponent.FromXml(xmlCompJavaServer);

            IAdxComponent moduleToCreate = null;

            foreach ( IAdxComponent mod in solutionServer.Components )
            {
                if ( mod.Name == javaServerAdxComponent.Name
                    && mod.Type == javaServerAdxComponent.Type
                    && mod.Family == javaServerAdxComponent.Family
                    && (Server.GetFullHostName(mod.ServerName, _cfgConfig) == Server.GetFullHostName(javaServerAdxComponent.ServerName, _cfgConfig))
                    )
                {
                    moduleToCreate = mod;
                    break;
                }
            }

            XmlDocument xmlModule = new XmlDocument();
            xmlModule.LoadXml(_xmlCompJavaServer.DocumentElement.SelectSingleNode("./module").OuterXml);

            if ( moduleToCreate == null )
            {
                // A missing component is added only for addx3world; for a removal it is traced as
                // a warning, and the file is still saved without changes.
                if (_strCommand == "addx3world")
                {
                    moduleToCreate = new CAdxComponent(_cfgConfig);
                    moduleToCreate.FromXml(xmlModule);
                    solutionServer.Components.Add(moduleToCreate);
                }
                else
                {
                    _traceHelper.Warning(_txtHelper.GetText("errComponentNotFound"));
                }
            }
            else
            {
                if (_strCommand == "addx3world")
                {
                    moduleToCreate.FromXml(xmlModule);
                }
                else
                {
                    // Removal drops the matched component from the list before the solution is
                    // saved.
                    solutionServer.Components.Remove(moduleToCreate);
                }
            }

            strSolHttpCode = _javaserverCtrl.SaveSolutionXmlAndJson(solutionServer, _cfgConfig);

            if ( strSolHttpCode != AdxServer.CST_RESPONSE_OK )
            {
                _traceHelper.Error(_txtHelper.GetText("errSaveSolution") + "\n" + strSolHttpCode);
                _adxAdmSolution.Close();
                strResult = "warn";
                return strResult;
            }

            _adxAdmSolution.Close();
            _traceHelper.Info(_txtHelper.GetText("msgEndMajSolPub"));
            return strResult;
        }
    }   // class JavaServerConfigurator
}       // namespace
