/*
 * Drives the setup of a report (print) server component on a remote host, either from command-line
 * switches or from an interactive text menu. Switch setters store normalised values; the /config
 * and /publish* setters run a whole operation at once and read whatever name, host, report file
 * and solution values have been set by then. Each operation follows the same chain:
 * LoadTargetReport builds AdxXmlDefTargetReport, LoadPrintServerFromHost attaches the host's
 * REPORT module to it, and a ReportConfigurator run through MonitorConfigurator is accepted on
 * status 2 or 3. Prompt mode instead reads the local server list into _lstReportServers and loops
 * on a numbered menu. Main registers a resolver that loads missing assemblies from a "modules"
 * subdirectory.
 */
using log4net;
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using BeldeLix.Console.Launcher;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Traces;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Report.Configurators;
using BeldeLix.Console.Report;
using BeldeLix.Console.Report.Controller;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.AdxComponents;
using System.Reflection.Emit;
using BeldeLix.Console.Solution;

namespace BeldeLix.Console.Report
{
    /// <summary>
    /// Launcher for the "report" module; its state is filled by the switch setters and by the
    /// loaders below, and is then read by every later step of the same run.
    /// </summary>
    internal class Launcher : CLauncherBase
    {
        /// <summary>
        /// The logger is named after the declaring type, which is read through reflection so the
        /// line needs no type literal.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger
            (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Returned by ConfigName, which is how the inherited launcher code learns which module
        /// this launcher configures.
        /// </summary>
        private static readonly string CST_MODULE_NAME = "report";
        public const string CST_REPORT_FILENAME = "reports.xml";

        /// <summary>
        /// Full path of the local server list: the configuration home, the platform separator and
        /// "reports.xml". It is an instance field, so it is built when the launcher is constructed.
        /// </summary>
        public readonly string CST_REPORT_FILE = Config.CONFIGHOME + Config.LocalPlatformSep + CST_REPORT_FILENAME;
        /// <summary>
        /// Holds the whole reports.xml document once LoadReports has read it; entries are copied
        /// out of it into _lstReportServers.
        /// </summary>
        private readonly XmlDocument _xmlReports = new XmlDocument();
        /// <summary>
        /// Maps each server's name attribute to its own XmlDocument whose root is a reportserver
        /// element. As a SortedList it yields its entries in key order, which is the order the
        /// prompt lists them.
        /// </summary>
        private readonly SortedList _lstReportServers = new SortedList();

        private bool _displayAdvancedFeatures;

        private string _printServerName;
        private string _configPath;
        private string _printServerHost;
        private string _targetReport;

        /// <summary>
        /// Both the module and its controller are set only by InitModule, so until it has run they
        /// stay null and every operation that uses _reportCtrl depends on it.
        /// </summary>
        private ModuleReportServer _moduleReport;
        private ReportCtrl _reportCtrl;
        /// <summary>
        /// Set to the outcome of the last InitModule attempt; once true, later calls do not load
        /// the modules again.
        /// </summary>
        private bool _moduleInit;

        private string _solutionName;
        private ModuleSolution _moduleSolution;

        public override string ConfigName
        {
            get { return CST_MODULE_NAME; }
        }

        /// <summary>
        /// The reportserver document for the server being worked on. Its root carries a name
        /// attribute and holds label, comment, configpath and servername children, and
        /// LoadPrintServerFromHost appends the host's module element to it. While it is null, the
        /// menu hides the solution entries.
        /// </summary>
        public XmlDocument AdxXmlDefTargetReport { get; set; }

        /// <summary>
        /// Prompt menu
        /// </summary>
        [CommandLineSwitch("prompt", "Prompt mode: text mode"), CommandLineAlias("console")]
        public bool Prompt
        {
            // The value of the switch is ignored: giving the switch at all starts the interactive
            // loop, and the setter returns only when the user chooses to exit.
            set
            {
                PromptMode();
            }
        }

        [CommandLineSwitch("solution", "Set working solution"), CommandLineAlias("S")]
        public string SolutionName
        {
            get
            {
                return _solutionName;
            }
            set
            {
                // Every string switch is passed through FormatArguments before it is stored, so
                // getters return the normalised text and not the raw argument.
                _solutionName = FormatArguments(value);
            }
        }

        [CommandLineSwitch("name", "Set working Norlane X3 Print Server name"), CommandLineAlias("N")]
        public string PrintServerName
        {
            get { return _printServerName; }
            set
            {
                _printServerName = FormatArguments(value);
            }
        }

        [CommandLineSwitch("configpath", "Directory configPath X3 Print Server")]
        public string ConfigPath
        {
            set { _configPath = FormatArguments(value); }
            get { return _configPath; }
        }

        [CommandLineSwitch("host", "Host of working Norlane X3 PrintServer"), CommandLineAlias("H")]
        public string PrintServerHost
        {
            get { return _printServerHost; }
            set
            {
                _printServerHost = FormatArguments(value);
            }
        }

        [CommandLineSwitch("report", "Set working Norlane X3 PrintServer"), CommandLineAlias("R")]
        public string ReportTarget
        {
            get
            {
                return _targetReport;
            }
            set
            {
                _targetReport = FormatArguments(value);
            }
        }

        [CommandLineSwitch("publishSet", "Update publish information for Norlane X3 PrintServer"),
         CommandLineAlias("P")]
        public string PublishFlagSet
        {
            set
            {
                // The value is a path to an XML file; GetReportConfig loads it, and
                // PublishPrintServer runs with the "setadxsols" command, which passes the file's
                // content to the configurator as it is.
                XmlDocument xmlConfig = GetReportConfig(value);
                PublishPrintServer(xmlConfig,
                    "setadxsols");
            }
        }

        [CommandLineSwitch("publishAdd", "Update publish information for Norlane X3 PrintServer"),
         CommandLineAlias("B")]
        public string PublishFlagAdd
        {
            set
            {
                // With "addadxsols", PublishPrintServer merges the solutions already on the server
                // into this request before publishing.
                XmlDocument xmlConfig = GetReportConfig(value);
                PublishPrintServer(xmlConfig,
                    "addadxsols");
            }
        }

        [CommandLineSwitch("publishDel", "Update publish information for Norlane X3 PrintServer"),
         CommandLineAlias("E")]
        public string PublishFlagDel
        {
            set
            {
                // With "deladxsols", the request is sent with only the solutions listed in the
                // file.
                XmlDocument xmlConfig = GetReportConfig(value);
                PublishPrintServer(xmlConfig,
                    "deladxsols");
            }
        }

        [CommandLineSwitch("config", "Config working Norlane X3 PrintServer"), CommandLineAlias("C")]
        public string ConfigFlag
        {
            set
            {
                // A name containing no slash and no backslash is taken as relative to the current
                // directory. For example "Config.xml" becomes CurrentDirectory plus "Config.xml",
                // while "conf/Config.xml" is passed on unchanged.
                string strConfig = FormatArguments(value);
                XmlDocument xmlConfig = null;
                if (!string.IsNullOrEmpty(strConfig?.Trim()))
                {
                    if ((strConfig.IndexOf("\\") < 0) && (strConfig.IndexOf("/") < 0))
                    {
                        strConfig = Path.Combine(Environment.CurrentDirectory, strConfig);
                    }
                    var fileConfig = new FileInfo(strConfig);
                    if (fileConfig.Exists)
                    {
                        try
                        {
                            xmlConfig = new XmlDocument();
                            xmlConfig.Load(strConfig);
                        }
                        catch (Exception)
                        {
                            // Exit code 26 is the code this class uses for unreadable files and
                            // for failed host or configuration steps.
                            ExitWithMessage(26, "Could not open file " + strConfig);
                        }
                    }
                    else
                    {
                        ExitWithMessage(26, "Could not open file " + strConfig);
                        return;
                    }
                }
                else
                {
                    // With an empty or whitespace value, the request has an empty data element.
                    // ConfigurePrintServer then re-sends every current parameter value unchanged,
                    // because only elements present in data override them.
                    xmlConfig = new XmlDocument();
                    xmlConfig.LoadXml("<x3webadmin><request id=\"setconfig\"><data/></request></x3webadmin>");
                }
                ConfigurePrintServer(xmlConfig);
            }
        }

        public void PromptMode()
        {
            // Prompt mode overrides the batch mode set by Init, so the output helpers behave
            // interactively for the rest of the run.
            Trace.RunMode = Trace.RunningMode.PromptMode;

            //load report
            LoadReports();

            PromptHelper.ShowPromptInfo("Reports servers : ");
            DisplayServerList(_displayAdvancedFeatures);

            while (true)
            {
                DisplayPromptMenu(_displayAdvancedFeatures);

                PromptHelper.ShowPromptInfo(Config.LocalPlatformBr + "Enter \"exit\"=Quit the program, " +
                                                                 "\"back\"=Back to the main menu");
                PromptHelper.ShowPromptInfo(Config.LocalPlatformBr + "Please, enter your choice (or solution name to connect): ");

                // The accepted answers are rebuilt on every pass: each known server name, then
                // each Menu value as a number. For example, with one server "EDTSRV" the list is
                // "EDTSRV", "1", "5", "6", "7", "8", "30", "35", "50".
                var options = new List<string>();
                foreach (DictionaryEntry entry in GetReportServerList())
                {
                    string sKey = entry.Key as string;
                    options.Add(sKey);
                }
                foreach (var enumMenu in Enum.GetValues(typeof (Menu)))
                {
                    options.Add(((int) enumMenu).ToString());
                }
                var answer = PromptHelper.EnterValue("", null, PromptHelper.EnterValueOption.Default, options);
                int choice = -1;
                string printName = null;
                // Any non-numeric answer other than quit or exit (ignoring case) is treated as a
                // server name to connect to. A number that matches no case in the switch below
                // does nothing, and the menu is shown again.
                if (!int.TryParse(answer, out choice))
                {
                    if (answer.Equals("Quit", StringComparison.InvariantCultureIgnoreCase) ||
                        answer.Equals("Exit", StringComparison.InvariantCultureIgnoreCase))
                    {
                        choice = (int) Menu.ExitProgram;
                    }
                    else
                    {
                        choice = (int) Menu.ConnectToAdxSolution;
                        printName = answer;
                    }
                }

                try
                {
                    switch (choice)
                    {
                        // When a server name was typed, printName is null for every other choice
                        // and is only read by ConnectToAdxSolution.
                        case (int) Menu.ListSolutions:
                            DisplayServerList(_displayAdvancedFeatures);
                            break;

                        case (int) Menu.DisplayPrompt:
                            DisplayPromptMenu(_displayAdvancedFeatures);
                            break;

                        case (int) Menu.ConnectToAdxSolution:
                            ConnectSolution(printName);
                            break;

                        case (int) Menu.SolutionConfiguration:
                            SolutionConfiguration();
                            break;

                        case (int) Menu.SolutionServices:
                            SolutionServices();
                            break;

                        case (int) Menu.SolutionPublication:
                            SolutionPublication();
                            break;

                        case (int) Menu.DisplayAdvancedFeatures:
                            break;

                        case (int) Menu.ExitProgram:
                            return;
                    }
                }
                catch (BackException)
                {
                    // A BackException from any action is caught here, so it ends only that action
                    // and the loop shows the menu again instead of leaving prompt mode.
                    PromptHelper.ShowPromptWarning("Back to main menu");
                }
            }
        }


        /// <summary>
        /// The numbers are exactly what the user types at the prompt, so only these values select
        /// an action. Changing a value changes the number the user has to enter.
        /// </summary>
        private enum Menu
        {
            ListSolutions = 1,
            ConnectToAdxSolution = 5,
            SolutionConfiguration = 6,
            SolutionServices = 7,
            SolutionPublication = 8,
            DisplayPrompt = 30,
            DisplayAdvancedFeatures = 35,
            ExitProgram = 50
        }

        /// <summary>
        /// Prints one line per loaded server: its key, then the text of its servername and
        /// configpath children. A missing child prints as empty text because of the
        /// null-conditional reads.
        /// </summary>
        private void DisplayServerList(bool showAdvancedFeatures)
        {
            PromptHelper.ShowPromptInfo(Config.LocalPlatformBr ?? "");

            PromptHelper.ShowPromptInfo(string.Format("{0}. List PrintServers", (int) Menu.ListSolutions));

            foreach (DictionaryEntry entry in GetReportServerList())
            {
                string sKey = entry.Key as string;
                XmlDocument xmlPrint = entry.Value as XmlDocument;
                string sHost = xmlPrint.DocumentElement.SelectSingleNode("./servername")?.InnerText;
                string sConfigPath = xmlPrint.DocumentElement.SelectSingleNode("./configpath")?.InnerText;
                PromptHelper.ShowPromptDefault(sKey + " \t\t " + sHost + " \t " + sConfigPath);
            }
        }

        private void DisplayPromptMenu(bool showAdvancedFeatures)
        {
            PromptHelper.ShowPromptInfo(Config.LocalPlatformBr ?? "");

            PromptHelper.ShowPromptInfo(string.Format("{0}. List PrintServers", (int) Menu.ListSolutions));

            // The solution entries appear only after a target server has been loaded, because each
            // of those actions reads AdxXmlDefTargetReport.
            if (AdxXmlDefTargetReport != null)
            {
                PromptHelper.ShowPromptInfo(string.Format("{0}. Solution Configuration", (int) Menu.SolutionConfiguration));
                PromptHelper.ShowPromptInfo(string.Format("{0}. Solution Services", (int) Menu.SolutionServices));
                PromptHelper.ShowPromptInfo(string.Format("{0}. Solution Publication", (int) Menu.SolutionPublication));
            }
        }

        private void ConnectSolution(string printName)
        {
            PromptHelper.ShowPromptInfo(Config.LocalPlatformBr ?? "");
            PromptHelper.ShowPromptInfo("Connecting to " + printName + " ... ");
            // A missing name or one that is not in the loaded list yields null and returns to the
            // menu.
            var selectedReport = printName == null ? null : GetReportServerList()[printName] as XmlDocument;
            if (selectedReport == null)
            {
                PromptHelper.ShowPromptError("PrintServer not found : " + printName);
                return;
            }
            // Setting the values through the properties applies FormatArguments to them, as if
            // they came from the command line. The name is read with an absolute "/reportserver"
            // path, which matches because LoadReports gives each entry its own document with that
            // root.
            PrintServerHost = selectedReport.DocumentElement.SelectSingleNode("servername")?.InnerText;
            PrintServerName = selectedReport.DocumentElement.SelectSingleNode("/reportserver").Attributes["name"].InnerText;
            ConfigPath = selectedReport.DocumentElement.SelectSingleNode("/reportserver/configpath")?.InnerText;
            // If a /report file was given on the command line, LoadTargetReport still uses it
            // first. The name and host set above must then match that file's entry, or it exits
            // with code 70.
            LoadTargetReport();

            // load report from host
            var adxServerTarget = ServerProvider.GetServer(PrintServerHost, _cfgConfig);
            // The controller must have the server loaded before LoadPrintServerFromHost and
            // SolutionConfiguration can read component values through it.
            if (!_reportCtrl.LoadServer(adxServerTarget, _cfgConfig))
            {
                PromptHelper.ShowPromptError(_textHelper.GetText("errCanGetReportServeur"));
                return;
            }

            AdxXmlDefTargetReport = LoadPrintServerFromHost();

            // After a successful connection the current configuration is shown straight away, so
            // the user sees the result of the connection.
            SolutionConfiguration();
        }

        private void SolutionConfiguration()
        {
            PromptHelper.ShowPromptDefault("Reading print configuration ... ");
            // The controller returns the component's current configuration as web-admin XML, and
            // ReadWebAdminXml turns it into typed reply objects.
            var response = ConfigReadWriteHelper.ReadWebAdminXml(_reportCtrl.GetXmlValueFromComponent(AdxXmlDefTargetReport));
            // reduce params
            var lstExpert = new List<string>();
            lstExpert.Add("all.processsrv.srvport");
            lstExpert.Add("all.processsrv.svcprefixtitle");
            lstExpert.Add("all.processsrv.svcuser");
            lstExpert.Add("all.processsrv.nbmaxjobs");
            lstExpert.Add("print.processes.nbmaxproc");
            lstExpert.Add("print.processes.killtimeproc");
            foreach (var param in response.Reply.Data.Params)
            {
                // Parameters flagged as expert are skipped, so only the ordinary ones are printed,
                // each as its English label and initial value.
                if (param.Expert) continue;
                PromptHelper.ShowPromptDefault(param.Label.Eng + ": " + param.ValueInit);
            }
        }

        private void SolutionServices()
        {
            PromptHelper.ShowPromptDefault("Reading print services ... ");
            var serverHost = ServerProvider.GetServer(PrintServerHost, _cfgConfig);
            // The connection is disposed when the block ends, including on the early return after
            // a failed connect.
            using (var sadfsq = ClientBuilder.NewSadfsq(serverHost, _cfgConfig))
            { 
                string status = sadfsq.Connect();
                if (status != AdxServer.CST_RESPONSE_OK)
                {
                    PromptHelper.ShowPromptError(_textHelper.GetText("errCanGetReportServeur"));
                    return;
                }

                XmlDocument response;
                // Direct-mode servers are asked through PrintRequestDirectMode, and the others
                // through the controller's admin request. Both send the same "getservices" request
                // built from the target document.
                if (_reportCtrl.IsPrintDirectMode(AdxXmlDefTargetReport))
                {
                    var printDirect = new PrintRequestDirectMode(AdxXmlDefTargetReport, sadfsq, _cfgConfig,
                        _cfgConfig.MODULETRACE);
                    status = printDirect.GetReply(PrintRequestDirectMode.ActionEnum.GetServices,
                        _reportCtrl.GetXmlRequest(AdxXmlDefTargetReport, "getservices"), out response,
                        _reportCtrl.ProfileId, true);
                    
                }
                else
                {
                    status = _reportCtrl.AdxAdminRequest(AdxXmlDefTargetReport, sadfsq,
                        _reportCtrl.GetXmlRequest(AdxXmlDefTargetReport, "getservices"), out response);
                }
                // Only an "OK" status prints the services, each as id, full name and state. Any
                // other status ends the action silently.
                if (status == "OK")
                {
                    var services = ConfigReadWriteHelper.ReadWebAdminXml(response);
                    foreach (var service in services.Reply.Data.Services)
                    {
                        PromptHelper.ShowPromptDefault(service.Id + " - " + service.FullName + "  State: " +
                                                       service.State.Status);
                    }
                }
            }
        }

        private void SolutionPublication()
        {
            PromptHelper.ShowPromptDefault("SolutionPublication: TODO  ... ");
        }

        protected override string GetHelpMessage()
        {
            // Appends this launcher's switches and two sample command lines to the inherited help
            // text. A target is given either as name and host, or as a /report file.
            return base.GetHelpMessage() +
                   "Mandatory parameters: \r\n" +
                   "/account:host=[AdxAdmin hostname];user=[AdxAdmin user];pass=[CRYPT:AdxAdmin encrypted password];port=[AdxAdmin port - default:1895]  /a:host=[...] \n\r" +
                   "/name:name or /N:[...] : Name of the PrintServer \r\n" +
                   "/host:server or /H:[...] : PrintServer hostname \r\n" +
                   "or \r\n" +
                   "/report:xmlTargetReport or /R:[...] : xml file containing PrintServer hostname, name and configuration path \r\n" +
                   "\r\n" +
                   "Options: \r\n" +
                   "/config:xmlFile or /C:[...] : Launch PrintServer configuration, the file contains parameters \r\n" +
                   "/publishSet:xmlFile or /P:[...] : Update PrintServer component, the xml file contains configuration \r\n" +
                   "/publishAdd:xmlFile or /B:[...] : Add a PrintServer, the xml file contains its configuration \r\n" +
                   "/publishDel:xmlFile or /E:[...] : Remove a PrintServer, xmlFile contains name of the PrintServer configuration \r\n" +
                   "/solution:name or /S:[...] : name of the solution \r\n" +
                   "\r\n" +
                   "Samples: \r\n" +
                   "Configure : \r\n" +
                   "LauncherReport.exe " +
                   "/name:'EDTSRV' /host:'printhost.example' " +
                   "/account:'host=myhost.example;user=admin;pass=CRYPT:XXXX' " +
                   "/config:Config.xml " +
                   "/solution:LOCAL96SQL \r\n" +
                   "\r\n" +
                   "LauncherReport.exe " +
                   "/report:'TargetReportServers.xml' " +
                   "/account:'host=myhost.example;user=admin;pass=CRYPT:XXXX' " +
                   "/config:Config.xml " +
                   "/solution:LOCAL96SQL \r\n";
        }
        private void LoadReports()
        {
            // A missing file leaves the list as it was, which is empty on first use, and no error
            // is shown.
            if (File.Exists(CST_REPORT_FILE))
            {
                try
                {
                    _xmlReports.Load(CST_REPORT_FILE);
                    var printList = _xmlReports.SelectNodes("/reportservers/reportserver");
                    _lstReportServers.Clear();
                    foreach (XmlNode printNode in printList)
                    {
                        // The module child is removed before copying, so each stored entry carries
                        // only the descriptive fields. This changes only the in-memory document;
                        // the file is not written.
                        if (printNode.SelectSingleNode("./module") != null)
                            printNode.RemoveChild(printNode.SelectSingleNode("./module"));
                        var newRoot = new XmlDocument();
                        // Each entry gets its own document, so its root is the reportserver
                        // element, and the absolute "/reportserver" path in ConnectSolution
                        // resolves against it.
                        newRoot.LoadXml(printNode.OuterXml);
                        // On a duplicate name the first entry is kept and each later one is
                        // reported as an error.
                        if (_lstReportServers.ContainsKey(printNode.Attributes["name"].InnerText))
                            PromptHelper.ShowPromptError(_textHelper.GetText("errLoadFile") + " - " + CST_REPORT_FILE + " " + Config.LocalPlatformBr + _textHelper.GetText("errDuplicatKey") + " - " + printNode.Attributes["name"].InnerText);
                        else
                            _lstReportServers.Add(printNode.Attributes["name"].InnerText, newRoot);
                    }

                }
                catch (Exception e)
                {
                    PromptHelper.ShowPromptError("Loading of report file " + CST_REPORT_FILE + " failed !");
                    PromptHelper.ShowPromptError(e.Message);
                }
            }
        }

        private SortedList GetReportServerList()
        {
            // Returns the field itself, so callers iterate over and index the same list that
            // LoadReports fills.
            return _lstReportServers;
        }

        /// <summary>
        /// load Xml in file string
        /// </summary>
        private XmlDocument GetReportConfig(string value)
        {
            // Same file rules as the /config switch, except that an empty value yields a default
            // request with the id "setx3world" instead of "setconfig".
            string strValue = FormatArguments(value);
            XmlDocument xmlConfig = null;
            if (!string.IsNullOrEmpty(strValue?.Trim()))
            {
                WriteInfoMessage("Reading Xml Report filename '" + strValue + "'");
                var fileConfig = new FileInfo(strValue);
                if ((strValue.IndexOf("\\") < 0) && (strValue.IndexOf("/") < 0))
                {
                    strValue = Path.Combine(Environment.CurrentDirectory, strValue);
                }

                if (fileConfig.Exists)
                {
                    try
                    {
                        xmlConfig = new XmlDocument();
                        xmlConfig.Load(strValue);
                    }
                    catch (Exception)
                    {
                        ExitWithMessage(26, "Could not open file " + strValue);
                    }
                }
                else
                {
                    ExitWithMessage(26, "Could not open file " + strValue);
                }
            }
            else
            {
                xmlConfig = new XmlDocument();
                xmlConfig.LoadXml("<x3webadmin><request id=\"setx3world\"><data/></request></x3webadmin>");
            }
            return xmlConfig;
        }

        #region public methods
        /// <summary>
        /// Initialize launcher
        /// </summary>
        public override int Init(string[] cmdLine)
        {
            // Batch mode is the default for the run; the prompt switch switches it to prompt mode
            // later.
            Trace.RunMode = Trace.RunningMode.BatchMode;
            if (log.IsDebugEnabled)
            {
                log.Debug(MethodBase.GetCurrentMethod().Name + ": " +
                          "[cmdLine=\"" + cmdLine + "\"]");
            }
            WriteInfoMessage("---------------------------------------------------------------------");
            WriteInfoMessage("Norlane PrintServer setup " + DateTime.Now.ToString());
            WriteInfoMessage("---------------------------------------------------------------------");
            // The result of InitModule is not checked, so Init returns 0 even when the modules
            // failed to load.
            InitModule();
            return 0;
        }


        /// <summary>
        /// load report modules
        /// </summary>
        public bool InitModule()
        {
            // On calls made after a successful initialisation, the block below is skipped and this
            // initial false is what gets returned.
            bool result = false;
            if (!_moduleInit)
            {
                try
                {
                    // Both modules are initialised against the same virtual console instance.
                    var virtualConsole = new CVirtualConsole();

                    _moduleSolution = new ModuleSolution();
                    // Each step runs only if the one before it returned true: solution module load
                    // and init, then report module load and init. The first false stops the chain.
                    result = _moduleSolution.ModuleLoad();
                    if (result)
                    {
                        result = _moduleSolution.ModuleInit(virtualConsole);

                        if (result)
                        {
                            _moduleReport = new ModuleReportServer();
                            result = _moduleReport.ModuleLoad();
                            if (result)
                            {
                                result = _moduleReport.ModuleInit(virtualConsole);
                                // The controller is taken from the report module right after its
                                // ModuleInit, whether that call returned true or false.
                                _reportCtrl = _moduleReport.ReportCtrl;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    result = false;
                    log.Error(string.Format("Could not load module {0} : {1}", "report", e));
                    if (Config.GDEBUG)
                    {
                        log.Error(e.StackTrace);
                    }
                }

                // Only a fully successful chain marks the launcher as initialised; after a
                // failure, the next call tries the whole chain again.
                _moduleInit = result;
            }
            return result;
        }


        /// <summary>
        /// Load solution from Adx Config.xml
        /// </summary>
        public IAdxSolution LoadSolutionFromHost()
        {
            // load if solution exist in Solution manager
            if (_reportCtrl.NullOrValue(SolutionName) == null)
            {
                ExitWithMessage(69, "Solution name not provided !");
                return null;
            }
            IAdxSolution solution = null;
            if (_moduleSolution.CAdxSolutionList.Contains(SolutionName))
            {
                WriteInfoMessage("Solution already exist in console. ");
                solution = (IAdxSolution)_moduleSolution.CAdxSolutionList[SolutionName];
            }
            else
            {
                ExitWithMessage(69, "Solution does not exist in console !");
                return null;
            }

            // load solution on target Host
            WriteInfoMessage("Loading solution list on target host ! - " + solution?.Server);
            string response;
            IAdxAdmin adxAdminHost;
            // CheckConnect opens the admin connection to the solution's server, and the later
            // steps read its outputs.
            CheckConnect(out response, solution, out adxAdminHost);
            CAdxSolutionList solutionListHost;
            response = adxAdminHost.GetListSolutions(out solutionListHost);
            if (response != AdxServer.CST_RESPONSE_OK || solution == null)
            {
                adxAdminHost.Close();
                ExitWithMessage(26, "Could not get solution list from host ! - " + solution?.Server, response);
            }
            if (solution != null)
            {
                if (!solutionListHost.Contains(solution?.Name))
                {
                    adxAdminHost.Close();
                    ExitWithMessage(21,
                        "Solution does not exist host ! - " + solution.Server + " : " + solution?.Name);
                    return null;
                }
            }
            CAdxSolution solutionHost = (CAdxSolution)solutionListHost[solution?.Name];
            // Paths are compared as plain strings, so any difference in spelling or separators
            // counts as a mismatch.
            if (solution?.ConfigPath != solutionHost.ConfigPath)
            {
                adxAdminHost.Close();
                ExitWithMessage(70,
                    "Solution path mismatch ! (" + solution?.ConfigPath + " <> " +
                    solutionHost.ConfigPath + ") ");
                return null;
            }
            // Comment, label and type come from the host entry, and the host entry takes the local
            // server, so both objects describe the same server.
            solution.Comment = solutionHost.Comment;
            solution.Label = solutionHost.Label;
            solution.Type = solutionHost.Type;
            solutionHost.Server = solution.Server;

            WriteInfoMessage("Loading solution on target host ! - " + solution.Server);
            // The file is fetched with the host's own separator, for example "/opt/sol" and "/"
            // give "/opt/sol/solution.xml". The local copy gets a random numeric name in the temp
            // directory so that runs do not overwrite each other.
            string pathToAdxConfig = solution.ConfigPath + adxAdminHost.PfSeparator + "solution.xml";
            string tempLocalAdxConfigFile = ResourceHelper.GetTempDirectory(_cfgConfig) + Config.LocalPlatformSep +
                                            Convert.ToString(Config.RANDOM_GENERATOR.Next()) + ".xml";
            response = adxAdminHost.AdxSadfsqCli.GetFile(pathToAdxConfig, tempLocalAdxConfigFile);
            if (response != AdxServer.CST_RESPONSE_OK)
            {
                adxAdminHost.Close();
                ExitWithMessage(26, "Could not get solution from host ! - " + solution.Server, response);
            }
            var xmlConfig = new XmlDocument();
            try
            {
                xmlConfig.Load(tempLocalAdxConfigFile);
            }
            catch (Exception e)
            {
                adxAdminHost.Close();
                ExitWithMessage(26, "Could not load solution file !", e);
            }

            try
            {
                // A failure to delete the temporary copy is only traced, because the XML has
                // already been loaded into memory.
                System.IO.File.Delete(tempLocalAdxConfigFile);
            }
            catch (Exception e)
            {
                _cfgConfig.MODULETRACE.Error(e);
            }
            // FromXml returns the solution rebuilt from the downloaded file. Comment, label and
            // server are set again afterwards, which keeps the host's values over whatever the
            // file contains.
            solution = solution.FromXml(xmlConfig);
            solution.Comment = solutionHost.Comment;
            solution.Label = solutionHost.Label;
            solution.Server = solutionHost.Server;

            return solution;
        }

        /// <summary>
        /// Loads the print server defined by the command line arguments
        /// </summary>
        protected virtual void LoadTargetReport()
        {
            WriteInfoMessage("Loading target reportserver");
            
            // A /report file takes priority over name and host. Without one: name and host build a
            // fresh document; a name alone is looked up in the report module's saved list; a host
            // alone builds a document with an empty name; with neither, it exits with code 69.
            if (!string.IsNullOrEmpty(ReportTarget))
            {
                WriteInfoMessage("Loading file : " + ReportTarget);
                LoadXmlTargetReport();
                WriteInfoMessage("Target report loaded (" + ReportTarget + ").");
            }
            else if (!string.IsNullOrEmpty(PrintServerName))
            {
                WriteInfoMessage("Loading target reportserver. PrintServer host: '" + PrintServerHost +
                                 "'" +
                                 "  PrintServer name: '" +
                                 PrintServerName + "'");
                if (!string.IsNullOrEmpty(PrintServerHost))
                {
                    var targetReport = new XmlDocument();
                    // SecurityElement.Escape replaces quotes, ampersands and angle brackets, so
                    // names, paths and hosts cannot break the XML built here. An empty ConfigPath
                    // gives an empty configpath element.
                    targetReport.LoadXml(
                        "<reportserver name='" + System.Security.SecurityElement.Escape(PrintServerName.Trim()) +
                        "' type='REPORT'><label /><comment />" +
                        (string.IsNullOrEmpty(ConfigPath) ? "<configpath /> " : "<configpath>" + System.Security.SecurityElement.Escape(ConfigPath) + "</configpath>") +
                        "<servername>" +
                        System.Security.SecurityElement.Escape(Server.GetFullHostName(PrintServerHost, _cfgConfig)) + "</servername></reportserver>");
                    AdxXmlDefTargetReport = targetReport;
                }
                else if (_moduleReport.GetReportServerList().ContainsKey(PrintServerName))
                {
                    AdxXmlDefTargetReport = (XmlDocument) _moduleReport.GetReportServerList()[PrintServerName.Trim()];
                }
                else
                    ExitWithMessage(69, "Target report loading failed. host not provided !");
            }
            else if (!string.IsNullOrEmpty(PrintServerHost))
            {
                var targetReport = new XmlDocument();
                targetReport.LoadXml(
                    "<reportserver name='' type='REPORT'><label /><comment />" +
                    (string.IsNullOrEmpty(ConfigPath) ? "<configpath /> " : "<configpath>" + System.Security.SecurityElement.Escape(ConfigPath) + "</configpath>") +
                    "<servername>" +
                    System.Security.SecurityElement.Escape(Server.GetFullHostName(PrintServerHost, _cfgConfig)) + "</servername></reportserver>");
                AdxXmlDefTargetReport = targetReport;
            }
            else
            {
                ExitWithMessage(69, "Target report loading failed ! name and host not provided !");
                return;
            }

            //if report name supplied, check w/ report name from file
            if (!string.IsNullOrEmpty(PrintServerName))
            {
                string fileReportName = AdxXmlDefTargetReport.DocumentElement.Attributes["name"].InnerText;
                if (fileReportName != PrintServerName)
                {
                    ExitWithMessage(70,
                        "Target report server loading failed ! name mismatch (" + fileReportName + " <> " + PrintServerName + ") ");
                    return;
                }
            }
            else if ((AdxXmlDefTargetReport.DocumentElement.Attributes["name"] != null) &&
                     (AdxXmlDefTargetReport.DocumentElement.Attributes["name"].InnerText.Trim() != ""))
            {
                PrintServerName = AdxXmlDefTargetReport.DocumentElement.Attributes["name"].InnerText.Trim();
            }
            else
            {
                ExitWithMessage(70, "Target report loading failed ! no name given !");
                return;
            }

            //if report server supplied, check w/ report name from file
            if (!string.IsNullOrEmpty(PrintServerHost))
            {
                // Both sides go through the same GetFullHostName call before the comparison, so a
                // short name and a full name can match when they resolve to the same full host
                // name.
                string fileReportHost = Server.GetFullHostName(AdxXmlDefTargetReport.DocumentElement.SelectSingleNode("./servername").InnerText,
                    _cfgConfig);
                string reportServerHost = Server.GetFullHostName(PrintServerHost, _cfgConfig);
                if (fileReportHost != reportServerHost)
                {
                    ExitWithMessage(70,
                        "Target report loading failed ! host mismatch (" + fileReportHost + " <> " + reportServerHost +
                        ")");
                    return;
                }
            }
            else
            {
                if ((AdxXmlDefTargetReport.DocumentElement.SelectSingleNode("./servername") != null) &&
                    (AdxXmlDefTargetReport.DocumentElement.SelectSingleNode("./servername").InnerText.Trim() != ""))
                {
                    // Without a given host, the host is taken from the document, normalised the
                    // same way, so later connections use PrintServerHost.
                    PrintServerHost =
                        Server.GetFullHostName(
                            AdxXmlDefTargetReport.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
                }
                else
                {
                    ExitWithMessage(70, "Target report loading failed ! no host given !");
                    return;
                }
            }
        }

        /// <summary>
        /// Load the file defining the print server
        /// </summary>
        private void LoadXmlTargetReport()
        {
            var reportDoc = new XmlDocument();
            try
            {
                // Three root elements are accepted: "solution" or "install", whose REPORT modules
                // hold component.report.path and component.report.servername; and "reports", whose
                // report children hold label, configpath and servername. Any other root exits with
                // code 26.
                reportDoc.Load(ReportTarget);
            }
            catch (Exception e)
            {
                ExitWithMessage(26, "Target report loading failed !", e);
            }

            string docType = reportDoc.DocumentElement.LocalName;
            XmlNodeList allReports;
            int cnt;
            XmlNode foundReport;
            if ((docType == "solution") || (docType == "install"))
            {
                allReports = reportDoc.SelectNodes("/" + docType + "/module[@family='REPORT']");
                cnt = allReports.Count;
                foundReport = null;
                if (cnt == 0)
                {
                    ExitWithMessage(26, "Target report loading failed ! no report found !");
                    return;
                }
                // A single module is used even when PrintServerName names another one; that case
                // is caught afterwards by the name check in LoadTargetReport.
                if (cnt == 1)
                {
                    foundReport = allReports[0];
                    var targetReport = new XmlDocument();
                    targetReport.LoadXml("<reportserver name='" + System.Security.SecurityElement.Escape(foundReport.Attributes["name"].InnerText) +
                                         "' type='REPORT'><label /><comment /><configpath>" +
                                         System.Security.SecurityElement.Escape(foundReport.SelectSingleNode("./component.report.path").InnerText) +
                                         "</configpath><servername>" +
                                         System.Security.SecurityElement.Escape(Server.GetFullHostName(foundReport.SelectSingleNode("./component.report.servername").InnerText, _cfgConfig)) +
                                         "</servername></reportserver>");
                    AdxXmlDefTargetReport = targetReport;

                    return;
                }
                if (cnt > 1)
                {
                    // With several modules, PrintServerName picks one by its name attribute.
                    // Without a name the choice is ambiguous, so it exits with code 69.
                    if (PrintServerName != null && PrintServerName.Trim() != "")
                    {
                        foundReport =
                            reportDoc.SelectSingleNode(
                                "/" + docType + "/module[@family='REPORT' and @name='" + PrintServerName.Trim() + "']");
                        if (foundReport == null)
                        {
                            ExitWithMessage(26, "Target report loading failed ! report name " + PrintServerName.Trim() + " not found !");
                            return;
                        }
                        var targetReport = new XmlDocument();
                        targetReport.LoadXml("<reportserver name='" + System.Security.SecurityElement.Escape(foundReport.Attributes["name"].InnerText) +
                                             "' type='REPORT'><label /><comment /><configpath>" +
                                             System.Security.SecurityElement.Escape(foundReport.SelectSingleNode("./component.report.path").InnerText) +
                                             "</configpath><servername>" +
                                             System.Security.SecurityElement.Escape(Server.GetFullHostName(foundReport.SelectSingleNode("./component.report.servername").InnerText, _cfgConfig)) +
                                             "</servername></reportserver>");
                        AdxXmlDefTargetReport = targetReport;
                        return;
                    }
                    ExitWithMessage(69, "Target report loading failed ! report name not provided !");
                    return;
                }
            }
            if (docType == "reports")
            {
                allReports = reportDoc.SelectNodes("/" + docType + "/report");
                cnt = allReports.Count;
                if (cnt == 0)
                {
                    ExitWithMessage(26, "Target report loading failed ! no report found !");
                    return;
                }
                if (cnt == 1)
                {
                    foundReport = allReports[0];
                    var targetReport = new XmlDocument();
                    // In the single-entry "reports" case, the label is copied from the file; the
                    // several-entry case below leaves the label empty.
                    string strReport = "<reportserver name='" + System.Security.SecurityElement.Escape(foundReport.Attributes["name"].InnerText) +
                                          "' type='REPORT'><label>" + System.Security.SecurityElement.Escape(foundReport.SelectSingleNode("./label")?.InnerText) +
                                          "</label><comment /><configpath>" +
                                          System.Security.SecurityElement.Escape(foundReport.SelectSingleNode("./configpath")?.InnerText) +
                                          "</configpath><servername>" +
                                          System.Security.SecurityElement.Escape(Server.GetFullHostName(foundReport.SelectSingleNode("./servername").InnerText, _cfgConfig)) +
                                          "</servername></reportserver>";
                    targetReport.LoadXml(strReport);
                    AdxXmlDefTargetReport = targetReport;

                    // A non-empty configpath in the file also updates the ConfigPath property, so
                    // later fallbacks in LoadPrintServerFromHost see it.
                    if (!string.IsNullOrEmpty(foundReport.SelectSingleNode("./configpath")?.InnerText))
                    {
                        ConfigPath = foundReport.SelectSingleNode("./configpath")?.InnerText;
                    }
                    return;
                }
                if (cnt > 1)
                {
                    if (!string.IsNullOrEmpty(PrintServerName?.Trim()))
                    {
                        foundReport =
                            reportDoc.SelectSingleNode("/" + docType + "/report[@name='" + PrintServerName.Trim() + "']");
                        if (foundReport == null)
                        {
                            ExitWithMessage(26, "Target report loading failed ! report name " + PrintServerName.Trim() + " not found !");
                            return;
                        }
                        var targetReport = new XmlDocument();
                        string strReport = "<reportserver name='" + System.Security.SecurityElement.Escape(foundReport.Attributes["name"].InnerText) +
                                              "' type='REPORT'><label /><comment /><configpath>" +
                                              System.Security.SecurityElement.Escape(foundReport.SelectSingleNode("./configpath").InnerText) +
                                              "</configpath><servername>" +
                                              System.Security.SecurityElement.Escape(Server.GetFullHostName(foundReport.SelectSingleNode("./servername").InnerText, _cfgConfig)) +
                                              "</servername></reportserver>";
                        targetReport.LoadXml(strReport);
                        AdxXmlDefTargetReport = targetReport;
                        return;
                    }
                    ExitWithMessage(69, "Target report loading failed ! report name not provided !");
                    return;
                }
            }

            // Reached only for an unrecognised root element, because each accepted format returns
            // or exits in every branch above.
            ExitWithMessage(26, "Target report loading failed ! unknow file format !");
        }

        /// <summary>
        /// Load the file defining the print server
        /// on host
        /// </summary>
        private XmlDocument LoadPrintServerFromHost()
        {
            // Connects to the host named in the target document, not to PrintServerHost, although
            // LoadTargetReport has already checked that the two agree.
            var serverTarget = ServerProvider.GetServer(AdxXmlDefTargetReport.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
            using (var adxAdmin = ClientBuilder.NewAdxAdmin(serverTarget, _cfgConfig))
            {
                string status = adxAdmin.Connect();
                if (status != AdxServer.CST_RESPONSE_OK)
                {
                    ExitWithMessage(26, "Could not connect to host ! - " + serverTarget.GetHostName() + ":" + serverTarget.GetPort() + "  " + serverTarget.GetUser(), status);
                    return null;
                }

                XmlDocument xmlInstallTarget;
                // The install description of the host lists its modules, and the REPORT module for
                // this server is chosen from that list.
                status = adxAdmin.GetAdxInstall(out xmlInstallTarget);
                if (status != AdxServer.CST_RESPONSE_OK)
                {
                    ExitWithMessage(26, "Could not get adxinstall from host ! - " + serverTarget.GetHostName(), status);
                    return null;
                }
                XmlNode foundPrint;
                // Without a name, the host must have at most one REPORT module. With a name, the
                // module must match it. In both cases, no match exits with code 26.
                if (string.IsNullOrEmpty(PrintServerName?.Trim()))
                {
                    if (xmlInstallTarget.SelectNodes("/install/module[@family='REPORT']").Count > 1)
                    {
                        ExitWithMessage(26,
                            "Could not get component from adxinstall. Multiple report components available !");
                        return null;
                    }
                    foundPrint = xmlInstallTarget.SelectSingleNode("/install/module[@family='REPORT']");
                }
                else
                {
                    foundPrint = xmlInstallTarget.SelectSingleNode("/install/module[@family='REPORT' and @name='" +
                                                                   PrintServerName.Trim() +
                                                                   "']");
                }

                if (foundPrint == null)
                {
                    ExitWithMessage(26, "Report Component not found on host ! - " + serverTarget.GetHostName());
                    return null;
                }
                if (string.IsNullOrEmpty(PrintServerName?.Trim()))
                {
                     // With no name given, the module's name is written into the target document,
                     // so the save key and the later steps use it.
                     AdxXmlDefTargetReport.DocumentElement.Attributes["name"].InnerText =
                        foundPrint?.Attributes["name"].InnerText;
                }
                // The configuration path is looked for in order: the target document, the module's
                // component.report.path, then the ConfigPath property. A warning is shown only if
                // all three are empty.
                string ConfigPathTemp = AdxXmlDefTargetReport.DocumentElement.SelectSingleNode("./configpath")?.InnerText.Trim();
                if (string.IsNullOrEmpty(ConfigPathTemp))
                {
                    ConfigPathTemp = foundPrint?.SelectSingleNode("./component.report.path")?.InnerText;
                }
                if (string.IsNullOrEmpty(ConfigPathTemp))
                {
                    ConfigPathTemp = ConfigPath;
                }
                if (string.IsNullOrEmpty(ConfigPathTemp))
                {
                    PromptHelper.ShowPromptWarning("'configPath' is empty");
                }
                // save report
                if (
                    !_moduleReport.GetReportServerList()
                        .Contains(AdxXmlDefTargetReport.DocumentElement.Attributes["name"].InnerText))
                {
                    _moduleReport.GetReportServerList().Add(AdxXmlDefTargetReport.DocumentElement.Attributes["name"].InnerText, AdxXmlDefTargetReport);
                    _moduleReport.SaveReports();
                }

                // The host's module element is imported with all its children, so the target
                // document carries the component data that the controller and the configurator
                // read next.
                AdxXmlDefTargetReport.DocumentElement.AppendChild(AdxXmlDefTargetReport.ImportNode(foundPrint, true));

            }
            return AdxXmlDefTargetReport;
        }

        /// <summary>
        /// Configure an existing X3 PrintServer component
        /// </summary>
        public void ConfigurePrintServer(XmlDocument pXmlConfig)
        {
            WriteInfoMessage("Starting Norlane X3 PrintServer configuration process");

            // The target must be resolved and attached to the host module before the controller
            // can return its current configuration values.
            LoadTargetReport();

            AdxXmlDefTargetReport = LoadPrintServerFromHost();

            //update configuration
            WriteInfoMessage("Loading Config");
            var currentXmlConfig = _reportCtrl.GetXmlValueFromComponent(AdxXmlDefTargetReport);

            XmlDocument requestConfig = new XmlDocument();
            requestConfig.LoadXml("<x3webadmin><request id=\"setconfig\"><data/></request></x3webadmin>");

            string XPATHDATA = "/x3webadmin/reply/data";
            // The request gets one element for each current parameter, named after its id and
            // holding value_current; the install status parameter is left out. A same-named
            // element in the supplied data replaces the value. For example, if the current value
            // is 1890 and the file holds 1900, the request sends 1900. File elements that match no
            // current parameter are not sent.
            foreach (XmlNode parameter in currentXmlConfig.SelectNodes(XPATHDATA + "/params/param"))
            {
                if (parameter.Attributes["id"].InnerText != "component.report.installstatus")
                {
                    var parameterNode = requestConfig.CreateElement(parameter.Attributes["id"].InnerText);
                    parameterNode.InnerText = parameter.SelectSingleNode("./value_current").InnerText;
                    var parameterNodeUpdated =
                        pXmlConfig.SelectSingleNode("/x3webadmin/request/data/" +
                                                    parameterNode.LocalName);
                    if (parameterNodeUpdated != null)
                    {
                        parameterNode.InnerText = parameterNodeUpdated.InnerText;
                    }
                    requestConfig.SelectSingleNode("/x3webadmin/request/data").AppendChild(parameterNode);
                }
            }

            WriteInfoMessage("Creating X3 PrintServer Configurator.");
            var reportConfigurator = new ReportConfigurator(AdxXmlDefTargetReport, "setconfig",  requestConfig, null, _reportCtrl, _cfgConfig);
            int status = MonitorConfigurator(reportConfigurator);
            // MonitorConfigurator statuses 2 and 3 are the only ones accepted as success; any
            // other status exits with code 26.
            if ((status != 2) && (status != 3))
            {
                ExitWithMessage(26, "Error during component configuration !");
            }
            WriteInfoMessage("Norlane X3 PrintServer configuration succeeded !");
            WriteInfoMessage("---------------------------------------------------------------------");
        }

        public void PublishPrintServer(XmlDocument pXmlConfig, string pstrCommand)
        {
            WriteInfoMessage("Starting Norlane X3 PrintServer publish process");

            LoadTargetReport();

            AdxXmlDefTargetReport = LoadPrintServerFromHost();

            WriteInfoMessage("Creating Norlane X3 PrintServer Configurator : " + pstrCommand);

            // "setadxsols" sends the supplied XML unchanged and needs no solution. The other
            // commands rewrite the request first and pass a solution from LoadSolutionFromHost, so
            // /solution is required for them.
            if (pstrCommand == "setadxsols")
            {
                var reportConfigurator = new ReportConfigurator(AdxXmlDefTargetReport, pstrCommand, pXmlConfig, null, _reportCtrl, _cfgConfig);
                int status = MonitorConfigurator(reportConfigurator);

                if ((status != 2) && (status != 3))
                {
                    ExitWithMessage(26, "Error during component configuration !");
                }
            }
                // execute publish with adxsols on target
            else
            {
                using(var sadfsq = ClientBuilder.NewSadfsq(ServerProvider.GetServer(PrintServerHost, _cfgConfig), _cfgConfig))
                {
                    // If the connection fails, the publish stops here: no configurator runs and no
                    // success message is printed.
                    if (sadfsq.Connect() != AdxServer.CST_RESPONSE_OK)
                {
                    PromptHelper.ShowPromptError(_textHelper.GetText("errCanGetReportServeur"));
                    return;
                }                    
                    var webAdminXml = X3WebadminXml.FromXml(pXmlConfig);

                    var printDirect = new PrintRequestDirectMode(AdxXmlDefTargetReport, sadfsq, _cfgConfig, _cfgConfig.MODULETRACE);
                    // For an add, the solutions the server already has are added to the request,
                    // so the publish request holds the existing list together with the ones in
                    // the supplied file; a delete request holds only the solutions to remove.
                    if (pstrCommand == "addadxsols")
                    {
                        var xmlSolutions = printDirect.GetAdxSolutions();
                        foreach (var solution in xmlSolutions.Reply.Data.Solutions)
                        {
                            webAdminXml.Request.Data.AddSolution(solution);
                        }
                    }

                    // The merged request is turned back into XML before the connection is
                    // disposed, and the configurator below receives that XML.
                    pXmlConfig = webAdminXml.ToXml();
                }

                var reportConfigurator = new ReportConfigurator(AdxXmlDefTargetReport, pstrCommand, pXmlConfig, LoadSolutionFromHost(), _reportCtrl, _cfgConfig);
                int status = MonitorConfigurator(reportConfigurator);

                if ((status != 2) && (status != 3))
                {
                    ExitWithMessage(26, "Error during component configuration !");
                }
            }

            WriteInfoMessage("Norlane X3 PrintServer publish succeeded (cmd: " + pstrCommand + ")");
            WriteInfoMessage("---------------------------------------------------------------------");
        }

        #endregion

        #region public static methods
        /// <summary>
        /// MAIN PROGRAM
        /// Entry point
        /// </summary>
        public static int Main(string[] args)
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(MethodBase.GetCurrentMethod().Name + ": " +
                              "[args=\"" + args + "\"]");
                }

                // The resolver is registered before the launcher is created, so assemblies that
                // the launcher and its modules need can be found in the modules directory.
                AppDomain.CurrentDomain.AssemblyResolve +=
                    new ResolveEventHandler(MyResolveEventHandler);
                System.Threading.Thread.GetDomain().AssemblyResolve +=
                    new ResolveEventHandler(MyResolveEventHandler);

                var launcher = new Launcher();
                return launcher.LauncherMain(args);
            }
            catch (Exception e)
            {
                var exceptionMessage = e.Message;
                var exceptionTrace = e.StackTrace;

                // Messages that mean a runtime method is missing ("Method not found", its French
                // form, or a missing System.Array.Empty()) get advice to reboot or repair the .NET
                // installation, placed before the original stack trace.
                if ((e.Message.IndexOf("Method not found", StringComparison.CurrentCulture) >= 0) ||
                    (e.Message.IndexOf("Méthode introuvable") >= 0) ||
                    (e.Message.IndexOf("System.Array.Empty()") >= 0))
                {
                    exceptionTrace = "Please, reboot your station to finish installation of Microsoft .Net framework. " +
                                     Config.LocalPlatformBr + Config.LocalPlatformBr;
                    exceptionTrace = exceptionTrace +
                                     "If you still encounter an issue with .Net framework, install and launch the tool \"Microsoft .NET Framework Repair Tool\". " +
                                     Config.LocalPlatformBr + Config.LocalPlatformBr;
                    exceptionTrace = exceptionTrace + e.StackTrace;
                }

                System.Console.Error.WriteLine(exceptionMessage);
                System.Console.Error.WriteLine(exceptionTrace);
                // Any exception that reaches this point is written to standard error and the
                // process exits with -1 instead of crashing.
                return -1;
            }
        }

        /// <summary>
        /// auto load dll from same directory
        /// for launcher external
        /// </summary>
        public static System.Reflection.Assembly MyResolveEventHandler(object sender, ResolveEventArgs args)
        {
            string modulesDir = System.AppDomain.CurrentDomain.BaseDirectory;
            System.Reflection.Assembly result = null;

            string[] parts = args.Name.Split(',');
            string dll = System.IO.Path.Combine(modulesDir, "modules", parts[0] + ".dll");

            if (System.IO.File.Exists(dll))
            {
                try
                {
                    log.Debug("Loading library " + dll + " ...");
                    result = System.Reflection.Assembly.LoadFrom(dll);
                }
                catch (Exception e)
                {
                    log.Fatal(e.Message, e);
                    if (Config.GDEBUG)
                        log.Error(e.StackTrace);
                }
            }
            // Null is returned when the file is absent or fails to load, so the runtime reports
            // the assembly as not found in the usual way.
            return result;
        }

        #endregion
    }
}
