/*
 * Configures and publishes a Java web server component on a remote host, either from switches in
 * batch mode or from an interactive text menu. Each action switch runs its work as soon as its
 * setter is assigned. For -config and -publish/-publishAdd/-publishDel, the setter reads an
 * optional XML request file and hands the document to ConfigureWeb or PublishWeb. Both of those
 * first call LoadTargetWeb, which resolves AdxXmlDefTargetWeb, and then LoadWebFromHost, which
 * adds the host's install module to it, before running a WebConfigurator under
 * MonitorConfigurator. The name, host, target and solution values they read come from other switch
 * properties, so those must already be set when an action setter runs. Init loads the solution and
 * web modules once, and prompt mode reads its server list from webs.xml in the configuration home.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using log4net;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Launcher;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Solution;
using BeldeLix.Console.Traces;
using BeldeLix.Console.Webserver;
using BeldeLix.Console.Webserver.Configurators;
using IConsole = BeldeLix.Console.Modules.IConsole;
using Trace = BeldeLix.Console.Traces.Trace;

namespace BeldeLix.Console.Webserver
{
    /// <summary>
    /// Launcher for the web module; the setters, prompt loop and configuration methods all share
    /// the instance fields below, so one instance serves one run.
    /// </summary>
    class Launcher : CLauncherBase
    {
        /// <summary>
        /// Logger keyed on the declaring type, shared by the static Main and resolver as well as
        /// the instance methods.
        /// </summary>
        private static readonly ILog log =
            LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        private static readonly string CST_MODULE_NAME = "web";
        /// <summary>
        /// Full path of the web server list, joined from the configuration home and the platform
        /// separator; only LoadJavaWebs reads it, for the prompt mode list.
        /// </summary>
        public readonly string CST_JAVAWEBSERVER_FILE = Config.CONFIGHOME + Config.LocalPlatformSep + "webs.xml";
        public const string CST_JAVAWEBSERVER_FILENAME = "webs.xml";

        /// <summary>
        /// Status ranks as MonitorConfigurator returns them (2 = ok, 3 = warning, the same as
        /// CExitCode.OK and ConfigureSucceededWithWarning); any other value is handled as a failed
        /// configuration.
        /// </summary>
        private const int CST_CONFIGURATOR_OK = 2;
        private const int CST_CONFIGURATOR_WARNING = 3;

        /// <summary>
        /// Backing field of WebName; the setter stores it trimmed, and LoadTargetWeb may fill it
        /// from the resolved target when no name was given.
        /// </summary>
        private string _webName = null;
        private string _configPath = null;
        /// <summary>
        /// Path of a target description file from -web; when set, it takes precedence over the name
        /// and host in LoadTargetWeb.
        /// </summary>
        private string _targetWeb = null;
        private ModuleWebServer _moduleWeb = null;
        private WebCtrl _webCtrl = null;
        /// <summary>
        /// Guards InitModule: it is set to the init result, so a failed init leaves it false and
        /// the module loading is tried again on the next call.
        /// </summary>
        private bool _bmoduleInit = false;
        private string _solutionName = null;
        private ModuleSolution _moduleSolution = null;

        /// <summary>
        /// Whole webs.xml as last loaded; the per-server entries in _lstJavaWebServers are separate
        /// documents copied from it.
        /// </summary>
        private readonly XmlDocument _xmlJavaWebServer = new XmlDocument();
        /// <summary>
        /// Maps each server name to its own XmlDocument whose root is that webserver element;
        /// SortedList keeps keys ordered, so prompt listings come out sorted by name.
        /// </summary>
        private readonly SortedList _lstJavaWebServers = new SortedList();

        private bool _displayAdvancedFeatures;

        /// <summary>
        /// Definition of the target web: a webserver root with a name attribute and configpath and
        /// servername children; LoadWebFromHost later appends the host's WEB module node to it. It
        /// stays null until a target is loaded, and DisplayPromptMenu uses that to hide menu items
        /// 6 and 7.
        /// </summary>
        public XmlDocument AdxXmlDefTargetWeb { get; set; }

        public override string ConfigName => CST_MODULE_NAME;

        [CommandLineSwitch("prompt", "Prompt mode: text mode")]
        [CommandLineAlias("console")]
        public bool Prompt
        {
            // Assigning this switch with any value enters the interactive loop at once, and the
            // setter only returns when the user exits.
            set => PromptMode();
        }

        [CommandLineSwitch("solution", "Set working solution")]
        [CommandLineAlias("S")]
        public string SolutionName
        {
            get => _solutionName;
            // Stored trimmed, so a null value would throw here; LoadSolutionFromHost and
            // PublishWeb read it as the key into the console's solution list.
            set => _solutionName = value.Trim();
        }

        [CommandLineSwitch("name", "Set working Northwind X3 web name")]
        [CommandLineAlias("N")]
        public string WebName
        {
            get => _webName;
            // Trimmed on input; ConnectSolution and LoadTargetWeb also assign it, and the name
            // checks in LoadTargetWeb compare against this value.
            set => _webName = value.Trim();
        }

        [CommandLineSwitch("configpath", "Directory configPath X3 Print Server")]
        public string ConfigPath
        {
            get => _configPath;
            set => _configPath = FormatArguments(value);
        }

        [CommandLineSwitch("web", "Set working Northwind X3 web")]
        [CommandLineAlias("W")]
        public string TargetWeb
        {
            get => _targetWeb;
            // Stored trimmed and later passed to XmlDocument.Load in LoadTargetWeb, so it can be a
            // file path or anything Load accepts.
            set => _targetWeb = value.Trim();
        }

        [CommandLineSwitch("host", "Host of working Northwind X3 web")]
        [CommandLineAlias("H")]
        public string WebServerHost { get; set; }

        [CommandLineSwitch("publish", "Flag to update publish information for Northwind X3 web")]
        [CommandLineAlias("P")]
        public string PublishFlag
        {
            set
            {
                // The switch value is the path of a request file, and an empty value falls back to
                // the built-in request; "setx3world" makes PublishWeb send the request unchanged
                // through a single configurator.
                string webConfigFile = value.Trim();
                this.Publish(webConfigFile, "setx3world",
                    "<x3webadmin><request id=\"setx3world\"><data/></request></x3webadmin>");

            }
        }


        [CommandLineSwitch("publishAdd", "Flag to update publish information for Northwind X3 web")]
        [CommandLineAlias("B")]
        public string PublishFlagAdd
        {
            set
            {
                // "addx3world" takes the merge path in PublishWeb; with the built-in request,
                // which holds no solutions, the merge keeps the host's list and no per-solution
                // configurator runs.
                string webConfigFile = value.Trim();
                this.Publish(webConfigFile,  "addx3world",
                    "<x3webadmin><request id=\"setx3world\"><data/></request></x3webadmin>");

            }
        }

        [CommandLineSwitch("publishDel", "Flag to update publish information for Northwind X3 web")]
        [CommandLineAlias("E")]
        public string PublishFlagDel
        {
            set
            {
                // "delx3world" goes through the same merge path in PublishWeb as addx3world,
                // differing only in the command name handed to each WebConfigurator.
                string webConfigFile = value.Trim();
                this.Publish(webConfigFile,  "delx3world",
                    "<x3webadmin><request id=\"setx3world\"><data/></request></x3webadmin>");

            }
        }

        /// <summary>
        /// Chooses the request document for PublishWeb: the parsed file when a non-blank path is
        /// given, otherwise the xmlAction text; the argument is trimmed first, so it must not be
        /// null.
        /// </summary>
        private void Publish(string pwebConfigFile, string actionName, string xmlAction)
        {
            string webConfigFile = pwebConfigFile.Trim();
            XmlDocument webConfigXmlDoc = null;
            if (webConfigFile != null && webConfigFile.Trim() != "")
            {
                // A missing file and a file that fails to parse are both reported with code 26 and
                // the same message.
                FileInfo webConfigFI = new FileInfo(webConfigFile);
                if (webConfigFI.Exists)
                {
                    try
                    {
                        webConfigXmlDoc = new XmlDocument();
                        webConfigXmlDoc.Load(webConfigFile);
                    }
                    catch (Exception)
                    {
                        //Syntax error in file
                        ExitWithMessage(26, "Could not open file " + webConfigFile);
                    }
                }
                else
                {
                    ExitWithMessage(26, "Could not open file " + webConfigFile);
                }

            }
            else
            {
                webConfigXmlDoc = new XmlDocument();
                webConfigXmlDoc.LoadXml(xmlAction);
            }
            // Hands over whatever document was chosen, together with the action name that selects
            // the publish path.
            this.PublishWeb(webConfigXmlDoc, actionName);
        }

        [CommandLineSwitch("config", "Flag to config working Northwind X3 web")]
        [CommandLineAlias("C")]
        public string ConfigFlag
        {
            set
            {
                string webConfigFile = value.Trim();
                XmlDocument webConfigXmlDoc = null;
                // Same rule as Publish: a non-blank value must name a readable XML file, and a
                // blank value falls back to an empty setconfig request.
                if (!string.IsNullOrEmpty(webConfigFile.Trim()))
                {
                    FileInfo webConfigFI = new FileInfo(webConfigFile);
                    if (webConfigFI.Exists)
                    {
                        try
                        {
                            webConfigXmlDoc = new XmlDocument();
                            webConfigXmlDoc.Load(webConfigFile);
                        }
                        catch (Exception)
                        {
                            //Syntax error in file
                            ExitWithMessage(26, "Could not open file " + webConfigFile);
                            // The early returns keep ConfigureWeb from being reached without a
                            // parsed request document.
                            return;
                        }
                    }
                    else
                    {
                        ExitWithMessage(26, "Could not open file " + webConfigFile);
                        return;
                    }
                }
                else
                {
                    // With empty data, ConfigureWeb sends every parameter at its current value, so
                    // this default rewrites the configuration unchanged.
                    webConfigXmlDoc = new XmlDocument();
                    webConfigXmlDoc.LoadXml(
                        "<x3webadmin><request id=\"setconfig\"><data/></request></x3webadmin>");
                }

                // ConfigureWeb reads only the /x3webadmin/request/data children of this document,
                // matching them by element name to parameter ids.
                this.ConfigureWeb(webConfigXmlDoc);
            }
        }

        /// <summary>
        /// Marks the run as batch before anything else, so output goes to batch mode unless the
        /// prompt switch later moves it to prompt mode.
        /// </summary>
        public override int Init(string[] cmdLine)
        {
            Trace.RunMode = Trace.RunningMode.BatchMode;

            if (log.IsDebugEnabled)
                log.Debug(MethodInfo.GetCurrentMethod().Name + ": " + 
                          ("[cmdLine=\"" + cmdLine + "\"]"));

            WriteInfoMessage("---------------------------------------------------------------------");
            WriteInfoMessage("Northwind Java WebServer setup " + DateTime.Now);
            WriteInfoMessage("---------------------------------------------------------------------");
            // Loads the solution and web modules that the later switch setters depend on; the
            // value 0 is returned whatever InitModule reports.
            InitModule();
            return 0;
        }

        /// <summary>
        /// Loads then initialises the solution module, then the web module, all with one shared
        /// virtual console; each step runs only if the previous one returned true. Any exception
        /// gives false and is logged.
        /// </summary>
        public bool InitModule()
        {
            bool blnRetVal = false;
            if (!_bmoduleInit)
            {
                try
                {
                    IConsole virtualConsole = new CVirtualConsole();
                    _moduleSolution = new ModuleSolution();
                    blnRetVal = _moduleSolution.ModuleLoad();
                    if (blnRetVal == true)
                    {
                        blnRetVal = _moduleSolution.ModuleInit(virtualConsole);
                        if (blnRetVal == true)
                        {
                            _moduleWeb = new ModuleWebServer();
                            blnRetVal = _moduleWeb.ModuleLoad();
                            if (blnRetVal == true)
                            {
                                blnRetVal = _moduleWeb.ModuleInit(virtualConsole);
                                // The controller used for every server call in this class comes
                                // from the web module once it has been initialised.
                                _webCtrl = _moduleWeb.WebCtrl;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    blnRetVal = false;
                    if (log.IsErrorEnabled)
                    {
                        log.Error("Could not load module webserver");
                        log.Error(ex);
                    }
                }

                //---------------
                _bmoduleInit = blnRetVal;
            }
            return blnRetVal;

        }

        #region Prompt mode

        /// <summary>
        /// Numbers typed at the prompt; every value here is also added to the accepted options,
        /// even those with no case in the switch below.
        /// </summary>
        private enum Menu
        {
            ListSolutions = 1,
            ConnectToAdxSolution = 5,
            JavaWebConfiguration = 6,
            JavaWebServices = 7,
            DisplayPrompt = 30,
            // Mode advanced
            DisplayAdvancedFeatures = 35,
            ExitProgram = 50
        }

        /// <summary>
        /// Interactive loop: it loads webs.xml, lists the servers, then repeatedly shows the menu
        /// and acts on one entry until the user types quit, exit or 50.
        /// </summary>
        public void PromptMode()
        {
            Trace.RunMode = Trace.RunningMode.PromptMode;

            //-------------------------
            // Load Jaavwebserver file
            //-------------------------
            LoadJavaWebs();

            // Display informations
            PromptHelper.ShowPromptInfo(@"JavaWeb servers : ");
            DisplayServerList(_displayAdvancedFeatures);
            // Wait for user choice

            while (true)
            {
                // Rebuilt each pass, so items 6 and 7 appear once ConnectSolution has set
                // AdxXmlDefTargetWeb.
                DisplayPromptMenu(_displayAdvancedFeatures);

                // Display common options for all screens
                PromptHelper.ShowPromptInfo(Config.LocalPlatformBr + @"Enter ""exit""=Quit the program, ""back""=Back to the main menu");
                PromptHelper.ShowPromptInfo(Config.LocalPlatformBr + @"Please, enter your choice (or solution name to connect): ");
                // The accepted inputs are every loaded server name plus every Menu value as text,
                // so EnterValue takes either a name or a menu number.
                List<string> options = new List<string>();

                foreach (DictionaryEntry de in this.GetJavaWebServerList())
                {
                    string strKey = de.Key as string;
                    options.Add(strKey);
                }      

                foreach (Menu m in Enum.GetValues(typeof(Menu)))
                {
                    options.Add(((int)m).ToString());
                }

                string strInput = PromptHelper.EnterValue(@"",
                        null,
                        PromptHelper.EnterValueOption.NotEmpty,
                        options);

                Int32 iInput = -1;
                // Non-numeric input maps to a menu code: "quit" or "exit" in any case becomes 50,
                // and anything else is taken as a server name with code 5. For example, "web1"
                // gives iInput 5 and webServerName "web1".
                bool blnCodeNumeric = Int32.TryParse(strInput, out iInput);
                string webServerName = null;

                if (!blnCodeNumeric)
                {
                    if (strInput.Equals("Quit", StringComparison.InvariantCultureIgnoreCase) ||
                        strInput.Equals("Exit", StringComparison.InvariantCultureIgnoreCase))
                    {
                        iInput = (int)Menu.ExitProgram;
                    }
                    else
                    {
                        iInput = (int)Menu.ConnectToAdxSolution;
                        webServerName = strInput;
                    }
                }

                try
                {
                    // Numbers with no case here do nothing and the loop shows the menu again.
                    switch (iInput)
                    {
                        case (int)Menu.ListSolutions:
                            this.DisplayServerList(_displayAdvancedFeatures);
                            break;
                        // (Hidden) Display prompt menu
                        case (int)Menu.DisplayPrompt:
                            DisplayPromptMenu(_displayAdvancedFeatures);
                            break;
                        // Connect to AdxSolution
                        case (int)Menu.ConnectToAdxSolution:
                            this.ConnectSolution(webServerName);
                            break;
                        case (int)Menu.ExitProgram:
                            return;
                    }
                }
                catch (CLauncherBase.BackException)
                {
                    PromptHelper.ShowPromptWarning(@"Back to main menu");
                }
            }

        }

        /// <summary>
        /// Prints one row per loaded server: key, servername and configpath; a missing child prints
        /// as empty because of the null-conditional access.
        /// </summary>
        private void DisplayServerList(bool showAdvancedFeatures)
        {
            PromptHelper.ShowPromptInfo(Config.LocalPlatformBr ?? "");
            PromptHelper.ShowPromptInfo($"{(int)Menu.ListSolutions}. List JavaWebServers");
            foreach (DictionaryEntry de in this.GetJavaWebServerList())
            {
                string strKey = de.Key as string;
                XmlDocument objValueDoc = de.Value as XmlDocument;
                XmlNode pnWebName = objValueDoc.DocumentElement.SelectSingleNode($"./servername");           
                XmlNode pnConfigPath = objValueDoc.DocumentElement.SelectSingleNode($"./configpath");
                PromptHelper.ShowPromptDefault(strKey + " \t\t " + pnWebName?.InnerText + " \t " + pnConfigPath?.InnerText);
            }
        }
        /// <summary>
        /// The configuration and services items are listed only when a target definition has been
        /// loaded.
        /// </summary>
        private void DisplayPromptMenu(bool showAdvancedFeatures)
        {
            PromptHelper.ShowPromptInfo(Config.LocalPlatformBr ?? "");
            PromptHelper.ShowPromptInfo($"{(int)Menu.ListSolutions}. List JavaWebServers");
            if (this.AdxXmlDefTargetWeb != null)
            {
                PromptHelper.ShowPromptInfo($"{(int)Menu.JavaWebConfiguration}. JavaWeb Configuration");
                PromptHelper.ShowPromptInfo($"{(int)Menu.JavaWebServices}. JavaWeb Services");
            }

        }

        /// <summary>
        /// Connects the prompt to one listed server. It copies the entry's name and configpath into
        /// WebName and ConfigPath, resolves the target with LoadTargetWeb, loads the server through
        /// the controller, and then reads the host's component and shows its settings.
        /// </summary>
        private void ConnectSolution(string webServerName)
        {
            PromptHelper.ShowPromptInfo(Config.LocalPlatformBr ?? "");
            PromptHelper.ShowPromptInfo(@"Connecting to " + webServerName + ""+@" ... ");

            // The entry's document root is the webserver element copied by LoadJavaWebs, which is
            // why the absolute path /webserver finds it.
            XmlDocument xmlWebServerDoc = this.GetJavaWebServerList()[webServerName] as XmlDocument; 
            this.WebName = xmlWebServerDoc.DocumentElement.SelectSingleNode("/webserver").Attributes["name"].InnerText;
            this.ConfigPath = xmlWebServerDoc.DocumentElement.SelectSingleNode("/webserver/configpath")?.InnerText;

            LoadTargetWeb();

            // When no -host was given, WebServerHost was set just before by LoadTargetWeb from the
            // target's servername.
            IServer objServer = ServerProvider.GetServer(this.WebServerHost, _cfgConfig);
            if (!_webCtrl.LoadServer(objServer, _cfgConfig))
            {            
                PromptHelper.ShowPromptError(_textHelper.GetText("errCanGetReportServeur"));
                return;
            }

            // Only after the server has loaded successfully is the host's install module merged
            // into the target, ready for SolutionConfiguration.
            this.AdxXmlDefTargetWeb = this.LoadWebFromHost();

            this.SolutionConfiguration();
            
        }
        
        /// <summary>
        /// Turns the target definition into an admin reply through the controller, parses it, and
        /// prints the label and initial value of each non-expert parameter.
        /// </summary>
        private void SolutionConfiguration()
        {
            
            PromptHelper.ShowPromptDefault(@"Reading javaWebServer configuration ... ");

            X3WebadminXml objParams = ConfigReadWriteHelper.ReadWebAdminXml(_webCtrl.GetXmlValueFromComponent(AdxXmlDefTargetWeb));

            foreach (ParamXml param in objParams.Reply.Data.Params)
            {
                if (param.Expert == false)
                    PromptHelper.ShowPromptDefault(param.Label.GetLabelValue() + ": " + param.ValueInit);                   

            }
        }

        /// <summary>
        /// Fills _lstJavaWebServers from webs.xml; an absent file leaves the list as it was. Each
        /// entry becomes its own document, a duplicate name is reported and the first one is kept,
        /// and any exception stops the rest of the pass with an error message.
        /// </summary>
        private void LoadJavaWebs()
        {
            if (File.Exists(CST_JAVAWEBSERVER_FILE))
            {
                try
                {
                    _xmlJavaWebServer.Load(CST_JAVAWEBSERVER_FILE);
                    XmlNodeList javaWebServerNodes =
                        _xmlJavaWebServer.SelectNodes("/webservers/webserver");
                    // Cleared only after the file has parsed, so a load failure keeps the entries
                    // of the previous load.
                    _lstJavaWebServers.Clear();
                    foreach (XmlNode javaWebServerNode in javaWebServerNodes)
                    {
                        // Only the first module child is removed, and only from the in-memory
                        // copy; webs.xml on disk is left unchanged.
                        if (javaWebServerNode.SelectSingleNode("./module") != null)
                        {
                            javaWebServerNode.RemoveChild(javaWebServerNode.SelectSingleNode("./module"));
                        }
                        XmlDocument javaWebServerDocument = new XmlDocument();
                        javaWebServerDocument.LoadXml(javaWebServerNode.OuterXml);
                        // Every webserver element needs a name attribute; without one this line
                        // throws and the catch below ends the pass.
                        if (_lstJavaWebServers.ContainsKey(javaWebServerNode.Attributes["name"].InnerText) == true)
                        {
                            PromptHelper.ShowPromptError(_textHelper.GetText("errLoadFile") + " - " +
                                          CST_JAVAWEBSERVER_FILE + " " + Config.LocalPlatformBr + 
                                          _textHelper.GetText("errDuplicatKey")+ " - " + 
                                          javaWebServerNode.Attributes["name"].InnerText);
                        }
                        else
                        {
                            _lstJavaWebServers.Add(javaWebServerNode.Attributes["name"].InnerText,
                                javaWebServerDocument);
                        }
                    }
                }
                catch (Exception ex)
                {
                    PromptHelper.ShowPromptError($"Loading of javaWebServer file {CST_JAVAWEBSERVER_FILE} failed !");
                    PromptHelper.ShowPromptError(ex.Message);
                }

            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers see later reloads.
        /// </summary>
        private SortedList GetJavaWebServerList()
        {
            return _lstJavaWebServers;
        }

        #endregion

        /// <summary>
        /// Builds the console's solution named SolutionName from the host's own solution.xml. It
        /// checks that the solution exists in the console (69 if not) and on the host (21), and
        /// that both config paths agree (70). List and file failures give 26, and each failure
        /// after connecting closes adxAdminHost first.
        /// </summary>
        public IAdxSolution LoadSolutionFromHost()
        {
            // A missing solution name, as judged by NullOrValue returning null, is treated as a
            // command-line error.
            if (_webCtrl.NullOrValue(this.SolutionName) == null)
            {
                ExitWithMessage(69, "Solution name not provided");
                return null;
            }

            IAdxSolution solution = null;
            if (_moduleSolution.CAdxSolutionList.Contains(this.SolutionName) == true)
            {
                WriteInfoMessage("Solution '" + this.SolutionName + "' already exists in Console. ");
                solution = _moduleSolution.CAdxSolutionList[this.SolutionName] as IAdxSolution;
            }
            else
            {
                ExitWithMessage(69, "Solution does not exist in console !");
                return null;
            }

            WriteInfoMessage("Loading solution list on target host ! - " + solution?.Server);

            // Connect to server
            CheckConnect(out var strRetVal, solution, out var adxAdminHost);

            // GetListSolutions
            strRetVal = adxAdminHost.GetListSolutions(out var solutionListHost);

            if (solution == null || strRetVal != AdxServer.CST_RESPONSE_OK)
            {
                adxAdminHost.Close();
                ExitWithMessage(26, "Could not get solution list from host ! - " + solution?.Server, strRetVal);
                return null;
            }

            if (!solutionListHost.Contains(solution?.Name))
            {
                adxAdminHost.Close();
                ExitWithMessage(21, "Solution does not exist host ! - " + solution?.Server + " : " + solution?.Name);
                return null;
            }

            CAdxSolution solutionHost = (CAdxSolution)solutionListHost[solution?.Name];
            // The console and host records must point at the same config path, otherwise the two
            // could describe different installations.
            if (solution?.ConfigPath != solutionHost.ConfigPath)
            {
                adxAdminHost.Close();
                ExitWithMessage(70, "Solution path mismatch !");
                return null;
            }

            solution.Comment = solutionHost.Comment;
            solution.Label = solutionHost.Label;
            solution.Type = solutionHost.Type;
            // The host copy takes the console's server name, which is put back on the rebuilt
            // solution at the end.
            solutionHost.Server = solution.Server;

            WriteInfoMessage("Loading solution on target host ! - " + solution.Server);
            //Retrieve solution.xml file

            string pszFileSource = solution.ConfigPath + adxAdminHost.PfSeparator + "solution.xml";
            // Temporary copy under a random numeric name, for example tempdir + separator +
            // "123456789.xml", so that concurrent runs do not collide.
            string pszFileTarget = ResourceHelper.GetTempDirectory(_cfgConfig)
                                   + Config.LocalPlatformSep + System.Convert.ToString(Config.RANDOM_GENERATOR.Next()) +
                                   ".xml";
            strRetVal = adxAdminHost.AdxSadfsqCli.GetFile(pszFileSource, pszFileTarget);
            if (strRetVal != AdxServer.CST_RESPONSE_OK)
            {
                adxAdminHost.Close();
                ExitWithMessage(26, "Could not get solution from host ! - " + solution.Server, strRetVal);
                return null;
            }

            XmlDocument xmlConfig = new XmlDocument();
            try
            {
                xmlConfig.Load(pszFileTarget);
            }
            catch (Exception ex)
            {
                adxAdminHost.Close();
                ExitWithMessage(26, "Could not load solution file !", ex);
                return null;
            }

            try
            {
                // Failing to delete the temp file is only traced and does not stop the load.
                File.Delete(pszFileTarget);
            }
            catch (Exception ex)
            {
                _cfgConfig.MODULETRACE.Error(ex);
            }
            
            // The solution is replaced by the FromXml result, so comment, label and server are set
            // again from the host values kept above.
            solution = solution.FromXml(xmlConfig);
            solution.Comment = solutionHost.Comment;
            solution.Label = solutionHost.Label;
            solution.Server = solutionHost.Server;
            return solution;
        }

        /// <summary>
        /// Resolves AdxXmlDefTargetWeb in this order: a -web file, then a named entry in the web
        /// module's list, then name plus host, then host alone. Afterwards it reconciles the result
        /// with WebName and WebServerHost, adopting any value not given and exiting with 70 on a
        /// mismatch.
        /// </summary>
        protected virtual void LoadTargetWeb()
        {
            WriteInfoMessage("Loading target webserver : " + _targetWeb);

            if (_targetWeb != null)
            {
                XmlDocument docInstall = new XmlDocument();
                try
                {
                    docInstall.Load(_targetWeb);
                }
                catch (Exception ex)
                {
                    ExitWithMessage(26, "Target web loading failed !", ex);
                    return;
                }
                // LocalName ignores any namespace prefix, so a prefixed root is still recognised.
                string rootName = docInstall.DocumentElement.LocalName;
                XmlNodeList lstWebs = null;
                int countWebs = 0;
                XmlNode xmWebTarget = null;
                // In solution or install files the webs are module elements of family WEB, with
                // their path and host in component.web.path and component.web.servername.
                if (rootName == "solution" || rootName == "install")
                {
                    lstWebs = docInstall.SelectNodes("/" + rootName + "/module[@family='WEB']");
                    countWebs = lstWebs.Count;
                    xmWebTarget = null;
                    // Zero entries fail with 26, exactly one is used without needing a name, and
                    // several require WebName to pick one, failing with 69 if no name was given.
                    if (countWebs == 0)
                    {
                        ExitWithMessage(26, "Target web loading failed ! No web found.");
                        return;
                    }
                    else if (countWebs == 1)
                    {
                        xmWebTarget = lstWebs[0];
                        XmlDocument docWebTarget = new XmlDocument();
                        // The values are escaped so quotes, ampersands or angle brackets in a name
                        // or path cannot break the XML built here; the host is stored as resolved
                        // by GetFullHostName.
                        docWebTarget.LoadXml("<webserver name='" + System.Security.SecurityElement.Escape(xmWebTarget?.Attributes["name"].InnerText) +
                                             "' type='WEB'>" +
                                             "<label /><comment /><configpath>" +
                                             System.Security.SecurityElement.Escape(xmWebTarget?.SelectSingleNode("./component.web.path").InnerText) +
                                             "</configpath>" +
                                             "<servername>" +
                                             System.Security.SecurityElement.Escape(Server.GetFullHostName(xmWebTarget?.SelectSingleNode("./component.web.servername")
                                                 .InnerText, _cfgConfig)) +
                                             "</servername></webserver>");
                        this.AdxXmlDefTargetWeb = docWebTarget;
                    }
                    else if (countWebs > 1)
                    {
                        if (!string.IsNullOrEmpty(this.WebName?.Trim()))
                        {
                            // The name is used as given in the XPath, so it must match the
                            // module's name attribute exactly after trimming.
                            xmWebTarget = docInstall.SelectSingleNode("/" + rootName +
                                                                      "/module[@family='WEB' and @name='" +
                                                                      this.WebName.Trim() + "']");
                            if (xmWebTarget == null)
                            {
                                ExitWithMessage(26, "Target web loading failed ! web name " +
                                                    this.WebName.Trim() + " not found !");
                                return;
                            }

                            XmlDocument docWebTarget = new XmlDocument();

                            docWebTarget.LoadXml("<webserver name='" + System.Security.SecurityElement.Escape(xmWebTarget?.Attributes["name"].InnerText) +
                                                 "' type='WEB'>" +
                                                 "<label /><comment /><configpath>" +
                                                 System.Security.SecurityElement.Escape(xmWebTarget?.SelectSingleNode("./component.web.path").InnerText) +
                                                 "</configpath>" +
                                                 "<servername>" +
                                                 System.Security.SecurityElement.Escape(Server.GetFullHostName(xmWebTarget
                                                     .SelectSingleNode("./component.web.servername")
                                                     .InnerText, _cfgConfig)) +
                                                 "</servername></webserver>");
                            this.AdxXmlDefTargetWeb = docWebTarget;
                        }
                        else
                        {
                            ExitWithMessage(69,
                                "Target web loading failed ! web name not provided !");
                            return;
                        }
                    }
                }
                else if (rootName == "webs")
                {
                    lstWebs = docInstall.SelectNodes("/webs/web");
                    countWebs = lstWebs.Count;
                    if (countWebs == 0)
                    {
                        ExitWithMessage(26, "Target web loading failed ! no web found !");
                        return;
                    }
                    else if (countWebs == 1)
                    {
                        xmWebTarget = lstWebs[0];
                        XmlDocument docWebTarget = new XmlDocument();

                        docWebTarget.LoadXml("<webserver name='" + System.Security.SecurityElement.Escape(xmWebTarget?.Attributes["name"].InnerText) +
                                             "' type='WEB'>" +
                                             "<label /><comment /><configpath>" +
                                             System.Security.SecurityElement.Escape(xmWebTarget?.SelectSingleNode("./configpath").InnerText) +
                                             "</configpath>" +
                                             "<servername>" +
                                             System.Security.SecurityElement.Escape(Server.GetFullHostName(xmWebTarget?.SelectSingleNode("./servername")
                                                 .InnerText, _cfgConfig)) +
                                             "</servername></webserver>");
                        this.AdxXmlDefTargetWeb = docWebTarget;
                    }
                    else if (countWebs > 1)
                    {
                        if (this.WebName != null && this.WebName.Trim() != "")
                        {
                            xmWebTarget = docInstall.SelectSingleNode("/webs/web[@name='" + this.WebName.Trim() +
                                                                      "']");
                            if (xmWebTarget == null)
                            {
                                ExitWithMessage(26, "Target web loading failed ! web name " +
                                                    this.WebName.Trim() + " not found !");
                                return;
                            }

                            XmlDocument docWebTarget = new XmlDocument();
                            docWebTarget.LoadXml("<webserver name='" + System.Security.SecurityElement.Escape(xmWebTarget?.Attributes["name"].InnerText) +
                                                 "' type='WEB'>" +
                                                 "<label /><comment /><configpath>" +
                                                 System.Security.SecurityElement.Escape(xmWebTarget?.SelectSingleNode("./configpath").InnerText) +
                                                 "</configpath>" +
                                                 "<servername>" +
                                                 System.Security.SecurityElement.Escape(Server.GetFullHostName(xmWebTarget
                                                     .SelectSingleNode("./servername")
                                                     .InnerText, _cfgConfig)) +
                                                 "</servername></webserver>");
                            this.AdxXmlDefTargetWeb = docWebTarget;
                        }
                        else
                        {
                            ExitWithMessage(69,
                                "Target web loading failed ! web name not provided !");
                            return;
                        }
                    }
                }
                else
                {
                    // Any other root element is rejected with 26.
                    ExitWithMessage(26, "Target web loading failed ! unknow file format !");
                    return;
                }

                // Only reached when one of the file branches has set AdxXmlDefTargetWeb.
                WriteInfoMessage("Target web found !");
            }
            else if (!string.IsNullOrEmpty(this.WebName?.Trim()))
            {                
                WriteInfoMessage("Loading target webserver : " + _webName);

                if (this._moduleWeb.GetWebServerList().ContainsKey(this.WebName.Trim()))
                {
                    this.AdxXmlDefTargetWeb = (XmlDocument)this._moduleWeb.GetWebServerList()[this.WebName.Trim()];
                }
                else if (!string.IsNullOrEmpty(this.WebServerHost?.Trim()))
                {
                    XmlDocument docWebTarget = new XmlDocument();
                    docWebTarget.LoadXml("<webserver name='" + System.Security.SecurityElement.Escape(this.WebName.Trim()) + "' type='WEB'>" +
                                         "<label /><comment /><configpath/>" +
                                         "<servername>" +
                                         System.Security.SecurityElement.Escape(Server.GetFullHostName(this.WebServerHost, _cfgConfig)) +
                                         "</servername></webserver>");
                    this.AdxXmlDefTargetWeb = docWebTarget;
                }
                else
                {
                    ExitWithMessage(69, "Target web loading failed ! host not provided !");
                    return;
                }
            }
            else if (!string.IsNullOrEmpty(this.WebServerHost?.Trim()))
            {
                XmlDocument docWebTarget = new XmlDocument();
                docWebTarget.LoadXml("<webserver name='' type='WEB'>" +
                                     "<label /><comment /><configpath/>" +
                                     "<servername>" + 
                                     System.Security.SecurityElement.Escape(Server.GetFullHostName(this.WebServerHost, _cfgConfig)) +
                                     "</servername></webserver>");
                this.AdxXmlDefTargetWeb = docWebTarget;
            }
            else
            {
                ExitWithMessage(69, "Target web loading failed ! name and host not provided !");
                return;
            }

            //compare ...
            if (!string.IsNullOrEmpty(this.WebName?.Trim()))
            {
                if (this.AdxXmlDefTargetWeb.DocumentElement.Attributes["name"].InnerText != this.WebName.Trim())
                {
                    ExitWithMessage(70, "Target web loading failed ! name mismatch !");
                    return;
                }
            }
            else if (!string.IsNullOrEmpty(this.AdxXmlDefTargetWeb.DocumentElement.Attributes["name"]?.InnerText
                .Trim()))
            {
                this.WebName = this.AdxXmlDefTargetWeb.DocumentElement.Attributes["name"].InnerText.Trim();
            }
            else
            {
                ExitWithMessage(70, "Target web loading failed ! no name given !");
                return;
            }


            // Both sides go through GetFullHostName before comparing, so two spellings of the same
            // host that resolve to the same full name are accepted.
            if (!string.IsNullOrEmpty(this.WebServerHost?.Trim()))
            {
                if (Server.GetFullHostName(
                        this.AdxXmlDefTargetWeb.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig)
                    != Server.GetFullHostName(this.WebServerHost.Trim(), _cfgConfig))
                {
                    ExitWithMessage(70, "Target web loading failed ! host mismatch !");
                    return;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(this.AdxXmlDefTargetWeb.DocumentElement.SelectSingleNode("./servername")
                    ?.InnerText.Trim()))
                {
                    // With no -host, the host is taken from the target's servername in normalised
                    // form; ConnectSolution and later steps read it from here.
                    this.WebServerHost = Server.GetFullHostName(
                        this.AdxXmlDefTargetWeb.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
                }
                else
                {
                    ExitWithMessage(70, "Target web loading failed ! no host given !");
                    return;
                }
            }
        }


        /// <summary>
        /// Reads the host's install description through an admin client, selects the WEB module
        /// named by WebName (or the only WEB module if no name is set), fills a blank configpath
        /// from it, registers new names in the web module's list, and appends the module to the
        /// target definition.
        /// </summary>
        public XmlDocument LoadWebFromHost()
        {
            IServer objServer =
                ServerProvider.GetServer(
                    this.AdxXmlDefTargetWeb.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);

            // The using block disposes the admin client on every path, including the early returns
            // after ExitWithMessage.
            using (IAdxAdmin adxAdmin = ClientBuilder.NewAdxAdmin(objServer, _cfgConfig))
            {

                string strRetVal = adxAdmin.Connect();
                if (strRetVal !=
                    AdxServer.CST_RESPONSE_OK)
                {
                    ExitWithMessage(26, "Could not connect to host ! - " + adxAdmin.GetHostName());
                    return null;
                }

                XmlDocument displayDom;
                //Lectura del fichero remoto install.xml
                strRetVal = adxAdmin.GetAdxInstall(out displayDom);
                if (strRetVal !=
                    AdxServer.CST_RESPONSE_OK)
                {
                    ExitWithMessage(26, "Could not get adxinstall from host ! - " + objServer.GetHostName(), strRetVal);
                    return null;
                }

                XmlNode pnWebTarget = null;
                if (this.WebName == null || this.WebName.Trim() == "")
                {
                    // With no name, the install must not contain more than one WEB module (code
                    // 26); if it has none, the lookup below is null and the not-found check also
                    // ends with 26.
                    if (displayDom.SelectNodes("/install/module[@family='WEB']").Count > 1)
                    {
                        ExitWithMessage(26, "Could not get component from adxinstall ! multiple web components available !");
                        return null;
                    }
                    pnWebTarget = displayDom.SelectSingleNode("/install/module[@family='WEB']");
                }
                else
                {
                    pnWebTarget = displayDom.SelectSingleNode("/install/module[@family='WEB' and @name='" + this.WebName.Trim() + "']");
                }

                if (pnWebTarget == null)
                {
                    ExitWithMessage(26, "Web Component not found on host ! - " + objServer.GetHostName());
                    return null;
                }

                if (this.WebName == null || this.WebName.Trim() == null)
                {
                    this.AdxXmlDefTargetWeb.DocumentElement.Attributes["name"].InnerText = pnWebTarget?.Attributes["name"].InnerText;
                }

                // Only a blank configpath is replaced, so a path from a target file or webs.xml
                // entry takes precedence over component.web.path.
                if (this.AdxXmlDefTargetWeb.DocumentElement.SelectSingleNode("./configpath").InnerText == null ||
                    this.AdxXmlDefTargetWeb.DocumentElement.SelectSingleNode("./configpath").InnerText.Trim() == "")
                {
                    this.AdxXmlDefTargetWeb.DocumentElement.SelectSingleNode("./configpath").InnerText =
                        pnWebTarget?.SelectSingleNode("./component.web.path")?.InnerText;
                }


                //Add or replace in list
                if (!this._moduleWeb.GetWebServerList().Contains(this.AdxXmlDefTargetWeb.DocumentElement.Attributes["name"].InnerText))
                {
                    this._moduleWeb.GetWebServerList().Add(this.AdxXmlDefTargetWeb.DocumentElement.Attributes["name"].InnerText,
                        this.AdxXmlDefTargetWeb);
                    _moduleWeb.SaveWebs();
                }

                // The node is imported so that it belongs to the target document; after this,
                // component.web.* elements can be found under the target, which PublishWeb's
                // //component.web.servername lookup needs.
                this.AdxXmlDefTargetWeb.DocumentElement.AppendChild(this.AdxXmlDefTargetWeb.ImportNode(pnWebTarget, true));
            }
            return this.AdxXmlDefTargetWeb;
        }

        /// <summary>
        /// Builds a full setconfig request from the component's current parameter values, overrides
        /// those that the request names, and runs it through a WebConfigurator with no solution.
        /// Exits with 26 unless the status is ok or warning.
        /// </summary>
        public void ConfigureWeb(XmlDocument pXmlConfig)
        {
            WriteInfoMessage("Starting X3 Web Server configuration process");

            LoadTargetWeb();
            this.AdxXmlDefTargetWeb = LoadWebFromHost();

            //Recuperation valeurs.
            WriteInfoMessage("Loading Config");
            
            // The controller turns the target into an admin reply whose params/param elements each
            // carry an id and a value_current.
            XmlDocument webDefDoc = _webCtrl.GetXmlValueFromComponent(this.AdxXmlDefTargetWeb);

            XmlDocument webConfigDoc = new XmlDocument();
            webConfigDoc.LoadXml("<x3webadmin><request id=\"setconfig\"><data/></request></x3webadmin>");
            // One element per parameter id. For example, component.web.path with value_current
            // /opt/a is sent as /opt/b when the request data holds a component.web.path element
            // with /opt/b.
            foreach (XmlNode pn in webDefDoc.SelectNodes("/x3webadmin/reply/data" + "/params/param"))
            {
               // The install status parameter is never put into the request sent to the
               // configurator.
               if (pn.Attributes["id"].InnerText != "component.web.installstatus")
                {
                        XmlNode paramNode = webConfigDoc.CreateElement(pn.Attributes["id"].InnerText);

                        //param = current value (read from config)
                        paramNode.InnerText = pn.SelectSingleNode("./value_current").InnerText;
                    
                    //Start - Grab passed in parameter
                    //Get value from command line if provided
                    XmlNode pnArg = pXmlConfig.SelectSingleNode(@"/x3webadmin/request/data/" + paramNode.LocalName);
                    if (pnArg != null)
                    {
                        paramNode.InnerText = pnArg.InnerText;
                    }
                    //End - Grab passed in parameter
                    webConfigDoc.SelectSingleNode(@"/x3webadmin/request/data").AppendChild(paramNode);
                }
            }   
            
            this.WriteInfoMessage("Creating X3 Web Configurator.");

            // setconfig concerns the web component only, so no solution object is passed.
            WebConfigurator configurator = new WebConfigurator(AdxXmlDefTargetWeb, "setconfig", webConfigDoc, null, _webCtrl, _cfgConfig);

            //Configuring server
            int intRetVal = MonitorConfigurator(configurator);

            if (intRetVal != CST_CONFIGURATOR_OK && intRetVal != CST_CONFIGURATOR_WARNING)
            {
                ExitWithMessage(26, "Error during component configuration !");
            }

            WriteInfoMessage("X3 Web Server configuration succeeded !");
            WriteInfoMessage("---------------------------------------------------------------------");
        }

        /// <summary>
        /// Publishes solutions to the web server. For setx3world, the request is sent as it is
        /// through one configurator. For the other commands, the host's current list is read, the
        /// request's solutions are merged into it, and one configurator runs for each solution in
        /// the request.
        /// </summary>
        public void PublishWeb(XmlDocument pXmlConfig, string pstrCommand)
        {
            WriteInfoMessage("Starting X3 Web Server publish process");

            LoadTargetWeb();
            this.AdxXmlDefTargetWeb = LoadWebFromHost();

            WriteInfoMessage("Creating X3 Web Configurator.");

            // Only the exact text "setx3world" takes the direct path; addx3world and delx3world
            // both go through the merge.
            bool isParamSetX3World = pstrCommand == "setx3world";

            if (isParamSetX3World)
            {
                WebConfigurator configurator = new WebConfigurator(AdxXmlDefTargetWeb, pstrCommand, pXmlConfig, null, _webCtrl, _cfgConfig);

                //Configuring server
                int intRetVal = MonitorConfigurator(configurator);

                if (intRetVal != CST_CONFIGURATOR_OK && intRetVal != CST_CONFIGURATOR_WARNING)
                {
                    ExitWithMessage(26, "Error during component configuration !");
                    return;
                }
            }
            else
            {
                // The host is taken from the appended install module, so this path relies on
                // LoadWebFromHost having run just before.
                IServer objServer =
                ServerProvider.GetServer(
                    this.AdxXmlDefTargetWeb.SelectSingleNode("//component.web.servername").InnerText, _cfgConfig);

                ISadFsq sadFsq = ClientBuilder.NewSadfsq(objServer, _cfgConfig);

                string strRetVal = sadFsq.Connect();
                if (strRetVal !=
                    AdxServer.CST_RESPONSE_OK)
                {
                    ExitWithMessage(27, "Could not reach host !");
                }

                XmlDocument docXmlX3World = new XmlDocument();
                XmlDocument displayDom;
                // Asks the web component for its current world through the sadfsq connection;
                // displayDom receives the reply holding the solutions it already knows.
                this._webCtrl.AdxAdminRequest(this.AdxXmlDefTargetWeb, sadFsq, this._webCtrl.GetXmlRequest(this.AdxXmlDefTargetWeb, "getx3world"), out displayDom);

                // The connection is closed once the reply has been read, before any configurator
                // runs.
                sadFsq.Close();

                docXmlX3World.LoadXml("<x3webadmin><request id='setx3world'><data><solutions/></data></request></x3webadmin>");
                //Keep x3World from host of web.
                foreach (XmlNode pnSolServer in displayDom.SelectNodes("/x3webadmin/reply/data/solutions/solution"))
                {
                    string strSolution = pnSolServer.Attributes["id"].InnerText;
                    // Each solution needs a connexion with applisrv='yes' whose host has an id
                    // attribute; that id, together with the solution id, is the key used for
                    // matching.
                    string strSolutionHostFromTarget = pnSolServer.SelectSingleNode(@"./connexions/connexion[@applisrv='yes']/host").Attributes["id"].InnerText;
                    XmlNode pnSolHost = pXmlConfig.SelectSingleNode(@"/x3webadmin/request/data/solutions/solution[@id='" + strSolution + "']/connexions/connexion[@applisrv='yes']/host[@id='" + strSolutionHostFromTarget + "']");

                    //Verify if node exists in host with current value
                    if (pnSolHost != null)
                    {
                        docXmlX3World.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(docXmlX3World.ImportNode(pnSolHost, true));
                    }
                        
                    else

                        docXmlX3World.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(docXmlX3World.ImportNode(pnSolServer, true));
                }

                //Complete with additional values from file ...
                foreach (XmlNode pnSolServer in pXmlConfig.SelectNodes("/x3webadmin/request/data/solutions/solution"))
                {
                    string strSolution = pnSolServer.Attributes["id"].InnerText;
                    string strSolutionHostFromTarget = pnSolServer.SelectSingleNode(@"./connexions/connexion[@applisrv='yes']/host").Attributes["id"].InnerText;

                    if (docXmlX3World.SelectSingleNode(@"/x3webadmin/request/data/solutions/solution[@id='" + strSolution + "']/connexions/connexion[@applisrv='yes']/host[@id='" + strSolutionHostFromTarget + "']") == null)
                    {
                        docXmlX3World.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(docXmlX3World.ImportNode(pnSolServer, true));
                    }
                }

                // SolutionName is overwritten on each pass so that LoadSolutionFromHost loads that
                // entry's solution; after the loop it holds the last id.
                foreach (XmlNode pnSolHost in pXmlConfig.SelectNodes("/x3webadmin/request/data/solutions/solution"))
                {
                    this.SolutionName = pnSolHost.Attributes["id"].InnerText;
                    WebConfigurator configurator = new WebConfigurator(AdxXmlDefTargetWeb, pstrCommand, docXmlX3World, LoadSolutionFromHost(), _webCtrl, _cfgConfig);

                    //Configuring server
                    int intRetVal = MonitorConfigurator(configurator);

                    // The first failing solution stops the loop, and solutions configured before
                    // it are not undone.
                    if (intRetVal != CST_CONFIGURATOR_OK && intRetVal != CST_CONFIGURATOR_WARNING)
                    {
                        ExitWithMessage(26, "Error during component configuration !");
                        return;
                    }
                }
            }

            WriteInfoMessage("X3 Web Server publish succeeded !");
            WriteInfoMessage("---------------------------------------------------------------------");
        }

        #region ENTRY_POINT

        /// <summary>
        /// Entry point: it hooks the assembly resolver before LauncherMain runs, so module
        /// assemblies that normal probing does not find are loaded from the modules folder. Any
        /// escaping exception is printed to standard error and gives exit code 1.
        /// </summary>
        public static int Main(string[] args)
        {
            if (log.IsDebugEnabled)
                log.Debug(MethodInfo.GetCurrentMethod().Name + ":" +
                          ("[args=\"" + args + "\"]"));
            try
            {
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);
                System.Threading.Thread.GetDomain().AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);
                return new Launcher().LauncherMain(args);
            }
            catch (Exception e)
            {
                System.Console.Error.WriteLine(e.Message);
                System.Console.Error.WriteLine(e.StackTrace);
                return 1;
            }
        }

        public static Assembly MyResolveEventHandler(object sender,
            ResolveEventArgs args)
        {
            string basePath = AppDomain.CurrentDomain.BaseDirectory; 
            Assembly assembly = null;

            string[] nameParts = args.Name.Split(',');

            string sFilePath = Path.Combine(basePath, "modules", nameParts[0] + ".dll");

            // Returns null when the file is absent or fails to load, which leaves the runtime to
            // report the original load failure.
            if (File.Exists(sFilePath))
            {
                try
                {
                    assembly = System.Reflection.Assembly.LoadFrom(sFilePath);
                }
                catch (Exception ex)
                {
                    // The load error is logged as fatal, and its stack trace is added only when
                    // Config.GDEBUG is set.
                    log.Fatal(ex.Message, ex);
                    if (Config.GDEBUG)
                    {
                        log.Error(ex.StackTrace);
                    }
                }
            }

            return assembly;
        }


        #endregion
    }
}
