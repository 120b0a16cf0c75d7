namespace BeldeLix.Console.Launcher
{
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using BeldeLix.Console.Comm;
    using BeldeLix.Console.Comm.Client;
    using BeldeLix.Console.Modules;
    using BeldeLix.Console.Resources;
    using BeldeLix.Console.Resources.Configuration;
    using BeldeLix.Console.Traces;

    /// <summary>
    /// Base Abstract class for all launcher classes
    /// </summary>
    public abstract class CLauncherBase
    {
        #region Modules properties returning status

        /// <summary>
        /// String for state in progress
        /// </summary>
        public const string CST_STR_STATE_RUN = "run";
        /// <summary>
        /// String for state OK
        /// </summary>
        public const string CST_STR_STATE_OK = "ok";
        /// <summary>
        /// String for state KO
        /// </summary>
        public const string CST_STR_STATE_KO = "ko";
        /// <summary>
        /// String for state in standby
        /// </summary>
        public const string CST_STR_STATE_WAIT = "wait";
        /// <summary>
        /// string for state warning
        /// </summary>
        public const string CST_STR_STATE_WARN = "warn";

        #endregion

        #region Protected members

        /// <summary>
        /// Logger.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Console config instance 
        /// </summary>
        protected BeldeLix.Console.Resources.Configuration.Config _cfgConfig;

        /// <summary>
        /// TextHelper instance
        /// </summary>
        protected BeldeLix.Console.Resources.Texts.IText _textHelper;

        #endregion

        #region Public members

        /// <summary>
        /// Holds the name of this launcher [used for getting the corresponding configuration]
        /// </summary>
        public abstract string ConfigName { get; }

        /// <summary>
        /// Solution Sleection properties
        /// </summary>
        public BeldeLix.Console.AdxComponents.CAdxSolution AdxSolTargetSolution { get; set; }

        #endregion

        #region Command Line properties (Exposed as switches -myswitches on command line [case insensitive]

        /// <summary>
        /// CryptPassword [switch:cryptpassphrase]
        /// <param name="password">Password</param>
        /// </summary>
        [CommandLineSwitch("cryptpassphrase", "Encrypt passphrase to X3 format")]
        public string CryptPassword
        {
            set
            {
                CryptX3Password(value);
            }
        }

        /// <summary>
        /// CryptPassword
        /// <param name="passToEncrypt">Password</param>
        /// </summary>
        private string CryptX3Password(string passToEncrypt)
        {
            // The returned value is what the account switches accept after "pass=", because
            // SetHostAccount leaves values that start with "CRYPT:" unencrypted.
            string encryptedPassw = BeldeLix.Console.Comm.Client.AdxServer.CryptPasswd(passToEncrypt);

            // In quiet mode only the encrypted text is printed, so a script can capture it without
            // a caption line.
            if (BeldeLix.Console.Resources.Configuration.Config.QUIET)
            {
                PromptHelper.ShowPromptDefault(encryptedPassw);
            }
            else
            {
                PromptHelper.ShowPromptDefault(@"Encrypted password: " + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformBr + encryptedPassw);
            }

            return encryptedPassw;
        }

        /// <summary>
        /// Switch on the restricted mode
        /// </summary>
        public void RestrictedMode()
        {
            BeldeLix.Console.Resources.Configuration.Config.RestrictedMode = true;
        }
        /// <summary>
        /// Restricted mode [switch:restricted]
        /// </summary>
        [CommandLineSwitch("restricted", "Restricted mode : run without Privileges")]
        public bool Restricted
        {
            // Any value given to the switch turns restricted mode on; there is no way to switch it
            // back off from the command line.
            set
            {
                RestrictedMode();
            }
        }

        /// <summary>
        /// Switch on the local mode
        /// </summary>
        public void LocalMode()
        {
            BeldeLix.Console.Resources.Configuration.Config.LocalMode = true;
        }
        /// <summary>
        /// Local mode [switch:local]
        /// </summary>
        [CommandLineSwitch("local", "Local mode : run without AdxAdmin")]
        [CommandLineAlias("L")]
        public bool Local
        {
            // Like Restricted, any value turns local mode on. LauncherMain also sets the flag
            // before parsing, so the config is loaded in local mode.
            set
            {
                LocalMode();
            }
        }

        /// <summary>
        /// Host Account properties
        /// </summary>
        [CommandLineSwitch("accountTest", "Testing host account")]
        [CommandLineAlias("k")]
        public virtual string HostAccountTest
        {
            set
            {
                // The test variant connects to each host and exits with code 26 on the first
                // failure, instead of registering the host.
                SetHostAccount(value, true);
            }
        }

        /// <summary>
        /// Host Account properties
        /// </summary>
        [CommandLineSwitch("account", "Adding host account")]
        [CommandLineAlias("a")]
        public virtual string HostAccount
        {
            set 
            {
                SetHostAccount(value, false);
            }
        }

        /// <summary>
        /// Set Account 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="testAccount"></param>
        private void SetHostAccount(string value, bool testAccount)
        {
            // The value is a ';'-separated list of key=value pairs, for example
            // "host=a;user=u1;pass=p;host=b;user=u2". Keys are case-insensitive and the pairs may
            // be wrapped in single quotes.
            string hostaccounts = FormatArguments(value);

            if (!string.IsNullOrEmpty(hostaccounts?.Trim()))
            {
                List<string> lstHosts = new List<string>();
                List<string> lstUsers = new List<string>();
                List<string> lstPasswd = new List<string>();
                List<string> lstPort = new List<string>();

                string hostname = string.Empty;
                string hostdb = string.Empty;
                string user = string.Empty;
                string password = string.Empty;
                string port = string.Empty;

                // The scalar variables keep the last value seen for each key, and the lists keep
                // every non-empty value in order. The lists are later matched by position, so the
                // i-th user, password and port belong to the i-th host.
                foreach (string sra in hostaccounts.Trim().Split(';'))
                {
                    if (sra.Trim().StartsWith("host=", true, null))
                    {
                        hostname = sra.Trim().Substring("host=".Length);
                        if (!string.IsNullOrEmpty(hostname))
                        {
                            lstHosts.Add(hostname);
                        }
                        // An empty "host=" still clears hostname, so a trailing empty host means
                        // no host is configured at all.
                        continue;
                    }

                    if (sra.Trim().StartsWith("hostdb=", true, null))
                    {
                        hostdb = sra.Trim().Substring("hostdb=".Length);
                        continue;
                    }

                    if (sra.Trim().StartsWith("user=", true, null))
                    {
                        user = sra.Trim().Substring("user=".Length);
                        if (!string.IsNullOrEmpty(user))
                        {
                            lstUsers.Add(user);
                        }


                        continue;
                    }

                    if (sra.Trim().StartsWith("port=", true, null))
                    {
                        port = sra.Trim().Substring("port=".Length);
                        if (!string.IsNullOrEmpty(port))
                        {
                            lstPort.Add(port);
                        }
                        continue;
                    }

                    if (sra.Trim().StartsWith("pass=", true, null))
                    {
                        password = sra.Trim().Substring("pass=".Length);
                        // Passwords already in "CRYPT:" form pass through unchanged. Any other
                        // password is encrypted, so plain text is never handed to SetServer. The
                        // prefix check is case-sensitive.
                        if (!password.StartsWith("CRYPT:"))
                        {
                            password = AdxServer.CryptPasswd(password);
                        }
                        if (!string.IsNullOrEmpty(password))
                        {
                            lstPasswd.Add(password);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(hostname))
                {
                    // The last host is registered first, using the last user, password and port.
                    // The loop then registers every other host by position.
                    SetServer(testAccount, hostname, user, password, port);
                    if (lstHosts.Count > 1)
                    {
                        // When a host has no value at its own index, it inherits the values left
                        // over from the previous iteration. Duplicate host names equal to the last
                        // host are skipped.
                        for (int i = 0; i < lstHosts.Count; i++)
                        {
                            string name = lstHosts[i];
                            if (name != hostname)
                            {
                                if (lstUsers.Count > i)
                                {
                                    user = lstUsers[i];
                                }
                                if (lstPasswd.Count > i)
                                {
                                    password = lstPasswd[i];
                                }
                                if (lstPort.Count > i)
                                {
                                    port = lstPort[i];
                                }
                                SetServer(testAccount, name, user, password, port);
                            }
                        }
                    }
                }
                else
                {
                    log.Warn("Host not set in value " + MaskSecrets(hostaccounts.Trim()));
                }

                // The hostdb entry is registered with the user, password and port left over after
                // the host loop. Nothing is matched by position here.
                if (!string.IsNullOrEmpty(hostdb))
                {
                    SetServer(testAccount, hostdb, user, password, port);
                }
            }
            else
            {
                log.Warn("Cancel null value for host");
            }
        }

        /// <summary>
        /// Set Server
        /// </summary>
        /// <param name="testAccount"></param>
        /// <param name="hostname"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="port"></param>
        protected void SetServer(bool testAccount, 
                               string hostname, 
                               string user, 
                               string password, 
                               string port)
        {
            // Blank user, port or password values leave the server's existing settings alone, so a
            // partial account only overrides the fields it gives.
            IServer host = ServerProvider.GetServer(hostname, _cfgConfig);

            if (!string.IsNullOrEmpty(user))
            { 
                host.SetUser(user);
            }
            if (!string.IsNullOrEmpty(port))
            { 
                host.SetPort(port);
            }
            if (!string.IsNullOrEmpty(password))
            { 
                host.SetPwd(password);
            }

            if (testAccount)
            {
                TestAdxAdmConnection(host);
            }
            else
            {
                ServerProvider.SetServer(host, _cfgConfig);
            }
        }

        /// <summary>
        /// Test Adx admin connection
        /// </summary>
        /// <param name="srvHostDb"></param>
        private void TestAdxAdmConnection(IServer srvHostDb)
        {
            string resHostOk;

            IAdxAdmin adxAdmSol = ClientBuilder.NewAdxAdmin(srvHostDb, _cfgConfig);
            // The admin client is disposed even if Connect throws, and the result is checked only
            // after disposal.
            try
            {
                resHostOk = adxAdmSol.Connect();
            }
            finally
            {
                adxAdmSol.Dispose();
            }

            if (resHostOk == AdxServer.CST_RESPONSE_OK)
            {
                if (log.IsInfoEnabled)
                {
                    log.Info("Success connecting Host");
                    log.Info(srvHostDb);
                }

                _cfgConfig.MODULETRACE.Info("Success connecting Host :" + srvHostDb);
            }
            else
            {
                // Exit code 26 is shared by every connection and configurator failure in this
                // class.
                ExitWithMessage(26, "Error connecting Host", resHostOk);
            }
        }

        /// <summary>
        /// Check connect
        /// </summary>
        /// <param name="result"></param>
        /// <param name="adxSolution"></param>
        /// <param name="adxAdmSol"></param>
        protected void CheckConnect(out string result, BeldeLix.Console.AdxComponents.IAdxSolution adxSolution, out IAdxAdmin adxAdmSol)
        {
            // A null solution passes a null server name to GetServer.
            IServer host = ServerProvider.GetServer(adxSolution?.Server, _cfgConfig);

            adxAdmSol = ClientBuilder.NewAdxAdmin(host, _cfgConfig);

            // On success the caller owns adxAdmSol and must dispose it. On failure ExitWithMessage
            // runs, but the out value is still assigned.
            result = adxAdmSol.Connect();
            if (result != AdxServer.CST_RESPONSE_OK)
            {
                ExitWithMessage(26, @"Could not connect to host " + host.GetHostName() + " ! ", result);
            }
        }

        /// <summary>
        /// Format arguments
        /// </summary>
        protected string FormatArguments(string parameters)
        {
            if (string.IsNullOrEmpty(parameters))
            {
                return parameters;
            }

            parameters = parameters.Trim();
            // Strips one pair of enclosing single quotes, so 'abc' becomes abc. A lone "'" is 1
            // character, so both checks pass and Substring(1, -1) throws.
            if (parameters.StartsWith(@"'") && parameters.EndsWith(@"'"))
            {
                parameters = parameters.Substring(1, parameters.Length - 2);
            }

            // A leading quote with no closing quote is dropped with a warning, so 'abc becomes
            // abc.
            if (parameters.StartsWith(@"'") && !parameters.EndsWith(@"'"))
            {
                log.Warn("There is something wrong in parameters: " + MaskSecrets(parameters));
                parameters = parameters.Substring(1, parameters.Length - 1);
            }

            return parameters;
        }

        /// <summary>
        /// Initialization of the trace configuration, takes into account a a different configuration for configurator
        /// than for the console.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void MonitorConfigurationTrace(object sender, TraceWriteEventArgs arg)
        {
            // Configurator lines are copied only when the module trace is a separate file. This
            // keeps them from being written twice to the global trace.
            if (_cfgConfig.MODULETRACE != BeldeLix.Console.Resources.Configuration.Config.GLOBALTRACE)
            {
                _cfgConfig.MODULETRACE.Info(arg.StrMessage);
            }
        }

        /// <summary>
        /// Process generic method for monitor configurator.
        /// </summary>
        public virtual int MonitorConfigurator(BeldeLix.Console.Configuration.IAdxConfigurator adxConfigurator)
        {
            // This always returns the first code. When a pre-action fails or the progress XML is
            // missing, that first code is 0.
            return MonitorConfigurators(adxConfigurator, null).First();
        }

        /// <summary>
        /// Process generic method for monitor configurator.
        /// </summary>
        public List<int> MonitorConfigurator(BeldeLix.Console.Configuration.IAdxConfigurator adxConfigurator, BeldeLix.Console.Configuration.IAdxConfigurator adxConfigurator2)
        {
            return MonitorConfigurators(adxConfigurator, adxConfigurator2);
        }

        /// <summary>
        /// Process generic method for monitor configurator.
        /// </summary>
        private List<int> MonitorConfigurators(BeldeLix.Console.Configuration.IAdxConfigurator adxConfigurator, BeldeLix.Console.Configuration.IAdxConfigurator adxConfigurator2)
        {
            List<int> result = new List<int>();

            // Configurators run in order. A failure in the first one returns before the second one
            // starts.
            BeldeLix.Console.Configuration.IAdxConfigurator[] adxConfig = new BeldeLix.Console.Configuration.IAdxConfigurator[] { adxConfigurator };
            if (adxConfigurator2 != null)
            {
                adxConfig = new BeldeLix.Console.Configuration.IAdxConfigurator[] { adxConfigurator, adxConfigurator2 };
            }

            foreach (BeldeLix.Console.Configuration.IAdxConfigurator adxConfigCurrent in adxConfig)
            {
                adxConfigCurrent.ConfiguratorTrace.TraceWrited += new EventTraceWriteHandler(MonitorConfigurationTrace);

                // If the process does not exit in silent mode, 0 is added to the result, which
                // reads the same as a run with no steps.
                if (!adxConfigCurrent.LaunchPreAction(null))
                {
                    ExitWithMessage(26, @"Prerequired actions failed");
                    result.Add(0);
                    return result;
                }

                adxConfigCurrent.LaunchConfigurator();

                // Test null XML file !!!!
                if (adxConfigCurrent.XmlProgress == null)
                {
                    ExitWithMessage(26, @"Could not load XMLProgress file !");
                    result.Add(0);
                    return result;
                }

                // The code is the worst step status by rank: none=0, ok=2, warn=3, ko=4,
                // unknown=5, wait=6, run=7. For example, steps ok, warn and ok give 3; any step
                // still running gives 7.
                int localProgress = 0; // set progress ok

                foreach (System.Xml.XmlNode xNode in adxConfigCurrent.XmlProgress.SelectNodes("/progress/step"))
                {
                    // A step without a status node makes SelectSingleNode return null, so reading
                    // InnerText throws.
                    switch (xNode.SelectSingleNode("./status").InnerText)
                    {
                        case CST_STR_STATE_WAIT:
                            localProgress = Math.Max(localProgress, 6);
                            break;

                        case CST_STR_STATE_OK:
                            localProgress = Math.Max(localProgress, 2);
                            break;

                        case CST_STR_STATE_KO:
                            localProgress = Math.Max(localProgress, 4);
                            break;

                        case CST_STR_STATE_WARN:
                            localProgress = Math.Max(localProgress, 3);
                            break;

                        case CST_STR_STATE_RUN:
                            localProgress = Math.Max(localProgress, 7);
                            break;

                        default:
                            localProgress = Math.Max(localProgress, 5);
                            break;
                    }
                }
                result.Add(localProgress);
            }

            return result;
        }

        /// <summary>
        /// Help
        /// </summary>
        [CommandLineSwitch("help", "Show help")]
        public bool HelpFlag
        {
            set
            {
                ShowHelpMessage();
            }
        }

        /// <summary>
        /// Show Help Message
        /// </summary>
        public void ShowHelpMessage()
        {
            System.Console.WriteLine(GetHelpMessage());
        }

        /// <summary>
        /// Get help message
        /// </summary>
        protected virtual string GetHelpMessage()
        {
            string strHelpMessage = string.Empty;

            // The numbered comments label help lines. Lines 5 and 6 are not emitted.
            strHelpMessage += @"Console version " + _cfgConfig.GetConsoleVersion() + @" " + Config.LocalPlatformBr; // 1

            strHelpMessage += ResourceHelper.GetText(_cfgConfig)?.GetText("lblCopyright") + @" " + Config.LocalPlatformBr; // 2

            strHelpMessage += @"Executable directory : " + Environment.CurrentDirectory + Config.LocalPlatformBr; // 3
            strHelpMessage += @"Profile directory: " + Config.CONFIGHOME + Config.LocalPlatformBr; // 4
            strHelpMessage += @"Logs: " + (!string.IsNullOrEmpty(Config.NewTraceFilename) ? Config.NewTraceFilename : Config.DEFAULTGLOBALTRACEFILE) + @" " + Config.LocalPlatformBr; // 7
            strHelpMessage += @"Tmp dir: " + ResourceHelper.GetTempDirectory(_cfgConfig) + @" " + Config.LocalPlatformBr; // 8
            strHelpMessage += Config.LocalPlatformBr;

            return strHelpMessage;
        }

        #endregion

        /// <summary>
        /// Called by main for initializing parameters
        /// </summary>
        public virtual int Init(string[] cmdLine)
        {
            return 0;
        }

        /// <summary>
        /// Entry point called after everything is initialized and command line parsed.
        /// </summary>
        public virtual int Run(string[] cmdLine)
        {
            return 0;
        }


        /// <summary>
        /// This method detects if the supplied command-line arguments appear to be malformed
        /// due to an exploit. If malformed args are detected those args will be removed and a new
        /// command line will be parsed and recombined into singular command line arguments.
        /// </summary>
        /// <param name="cmdLine"></param>
        private string[] CheckArgs(string[] cmdLine)
        {
            if (cmdLine == null)
                return cmdLine;

            // Check to see if the command line may have been hijacked by looking for malformed
            // command line arguments with single-quotes.
            foreach (string arg in cmdLine)
            {
                // A single quote or double quote appearing exactly once in any argument means the
                // shell split a quoted value apart. In that case all arguments are rejoined and
                // re-parsed.
                int singleQuoteCount = arg.Count(c => c == '\'');
                int doubleQuoteCount = arg.Count(c => c == '"');

                // If a malformed single or double-quoted arg is found then the command line needs
                // to be sanetized. Recombine the arguments and re-parse.
                if (singleQuoteCount == 1 || doubleQuoteCount == 1)
                {
                    return RecombineArgs(cmdLine);
                }
            }

            return cmdLine;
        }

        /// <summary>
        /// Re-combine and sanitize the command line args when the command line is detected
        /// to be malformed.
        /// </summary>
        /// <param name="cmdLine"></param>
        private static string[] RecombineArgs(string[] cmdLine)
        {
            List<string> list = new List<string>();

            // Re-sanitize the passed in command-line.
            string sanitizedCmd = string.Join(" ", cmdLine);

            // Regex pattern to match a command line switch (and it's value) that starts with either a forward-slash or a dash (ie. /switch:'parameter' or -myparameter:"Parameter").
            // The value is either single-quoted or double-quoted.
            string pattern = @"[-/](\w+):('([^']*)'|\""([^\""]*)\"")";

            // Loop over every matching command-line switch and append them to the command-line list.
            foreach (Match m in Regex.Matches(sanitizedCmd, pattern))
            {
                string param = m.Groups[1].Value;
                // match is either a single-quoted or double-quoted string
                string value = m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value;

                list.Add(param + ":" + value);
            }

            log.Info("Command line parsing recombined args: " + MaskSecrets(string.Join(" | ", cmdLine)));

            return list.ToArray();
        }

        /// <summary>
        /// Hide password values before a command line is written to the logs.
        /// </summary>
        /// <param name="text"></param>
        private static string MaskSecrets(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            // Password text after "pass=" or "cryptpassphrase:" is replaced with **** up to the
            // next ';', quote or space. For example, "pass=abc;user=x" becomes "pass=****;user=x".
            return Regex.Replace(text, @"(pass=|cryptpassphrase:['""]?)[^;'""\s]*", "$1****", RegexOptions.IgnoreCase);
        }


        /// <summary>
        /// Call the command line parser and set all attributes depending on the specified command line options.
        /// </summary>
        public virtual int Parse(string[] cmdLine)
        {
            try
            {
                log.Debug(MethodBase.GetCurrentMethod().Name + ": Calling command line Parser: [cmdLine=\"" + MaskSecrets(Environment.CommandLine) + "\"]");

                // The parser reads Environment.CommandLine rather than cmdLine, so the arguments
                // rebuilt by CheckArgs are not what it parses.
                Parser commandParser = new Parser(Environment.CommandLine, this, _cfgConfig);
                commandParser.Parse();
            }
            catch (Exception e)
            {
                log.Fatal(System.Reflection.MethodBase.GetCurrentMethod().Name, e);
                return 1;
            }
            log.Info("Command line parsing finished");
            return 0;
        }

        public virtual int LauncherMain(string[] args)
        {
            int result = 0;

            if (log.IsDebugEnabled)
            {
                log.Debug(System.Reflection.MethodBase.GetCurrentMethod().Name + ": [args=\"" + args + "\"]");
            }

            log.Info("Initialization of the main module console");

            // The log file must be set before GetConfig creates the traces. Both the '-' and '/'
            // prefixes have the same length as "-logfile:", so Substring works for either.
            string logfile = args.FirstOrDefault(p => p.StartsWith("-logfile:", StringComparison.CurrentCultureIgnoreCase) || p.StartsWith("/logfile:", StringComparison.CurrentCultureIgnoreCase));
            if (!string.IsNullOrEmpty(logfile))
            {
                BeldeLix.Console.Resources.Configuration.Config.NewTraceFilename = FormatArguments(logfile.Substring("-logfile:".Length));
            }

            // These flags are matched by prefix before the config is loaded, so "-localfoo" also
            // turns local mode on.
            string localSwitch = args.FirstOrDefault(p => p.StartsWith("-local", StringComparison.CurrentCultureIgnoreCase) || p.StartsWith("/local", StringComparison.CurrentCultureIgnoreCase));
            if (!string.IsNullOrEmpty(localSwitch))
            {
                BeldeLix.Console.Resources.Configuration.Config.LocalMode = true;
            }

            string restrictedSwitch = args.FirstOrDefault(p => p.StartsWith("-restricted", StringComparison.CurrentCultureIgnoreCase) || p.StartsWith("/restricted", StringComparison.CurrentCultureIgnoreCase));
            if (!string.IsNullOrEmpty(restrictedSwitch))
            {
                BeldeLix.Console.Resources.Configuration.Config.RestrictedMode = true;
            }

            _cfgConfig = BeldeLix.Console.Resources.Configuration.Config.GetConfig(ConfigName);
            _textHelper = BeldeLix.Console.Resources.ResourceHelper.GetText(_cfgConfig);

            // Initialization of server provider for parsing Host Account options
            log.Info("Initialization of the Server Provider");
            // The host account switches call ServerProvider during Parse, so ServerProvider is
            // initialized here with a windowless console first.
            ServerProvider.Init(new CVirtualConsole());

            log.Info("Calling parameters and launcher inits");
            result = Init(args);

            log.Info("Calling parameters parsing E.P.");
            if (result == 0)
            {
                args = CheckArgs(args);

                // Parse and treat command line parameters
                result = Parse(args);

                if (result == 0)
                {
                    log.Info("Calling parameters running E.P.");
                    result = Run(args);
                }
            }

            log.Info("Calling sadfsq engine cleanup");
            // Cleanup runs whatever the result code, including after Init or Parse fail.
            SadFsq.CleanUpSadfsqEngine();

            // Main ends zith return code
            return result;
        }

        #region Exit methods & BackException

        /// <summary>
        /// Exit the program and display a message.
        /// </summary>
        /// <param name="exitCode">Exit code</param>
        /// <param name="friendlyMesg">Error message</param>
        /// <param name="otherMessage">Other message (OPTIONNAL)</param>
        /// <param name="exception">Exception to be logged (Mandatory)</param>
        private void ExitWithMessage(int exitCode, string friendlyMesg, string otherMessage, Exception exception)
        {
            // The console colour is set to the error colour while the failure is reported and then
            // restored. In silent mode the process does not exit, and the caller carries on.
            System.Console.ForegroundColor = Trace.ForegroundColorError;
            log.Fatal(friendlyMesg);

            if (!string.IsNullOrEmpty(otherMessage))
            {
                log.Fatal(otherMessage);
            }

            _cfgConfig.MODULETRACE.Fatal(friendlyMesg);
            if (!string.IsNullOrEmpty(otherMessage))
            {
                _cfgConfig.MODULETRACE.Fatal(otherMessage);
            }

            if (exception != null)
            {
                log.Error(exception);
            }

            _cfgConfig.MODULETRACE.Info(@"---------------------------------------------------------------------");
            System.Console.ForegroundColor = Trace.ForegroundColorDefault;

            if (Trace.RunMode != Trace.RunningMode.UIMode)
            {
                // For example, exitCode 26 with friendlyMesg "X" and no other message shows "X",
                // then "Exit code : 26 - ERROR".
                Config.Exit(exitCode, (!string.IsNullOrEmpty(otherMessage) ? otherMessage + Config.LocalPlatformBr : string.Empty)
                    + friendlyMesg + (exception != null ? Config.LocalPlatformBr + exception.Message : string.Empty) + Config.LocalPlatformBr + string.Format("Exit code : {0} - ", exitCode) + (exitCode == 0 ? @"SUCCESS" : @"ERROR"));
            }
        }

        /// <summary>
        /// Exit the program and display a message.
        /// </summary>
        /// <param name="exitCode"></param>
        /// <param name="friendlyMessage"></param>
        protected void ExitWithMessage(int exitCode, string friendlyMessage, string otherMessage)
        {
            ExitWithMessage(exitCode, friendlyMessage, otherMessage, null);
        }

        /// <summary>
        /// Exit the program and display a message.
        /// </summary>
        /// <param name="exitCode"></param>
        /// <param name="friendlyMessage"></param>
        protected void ExitWithMessage(int exitCode, string friendlyMessage)
        {
            // Passing an empty string means no second Fatal line is written.
            ExitWithMessage(exitCode, friendlyMessage, string.Empty, null);
        }

        /// <summary>
        /// Exit the program and display a message.
        /// </summary>
        /// <param name="exitCode"></param>
        /// <param name="friendlyMessage"></param>
        /// <param name="ex"></param>
        protected void ExitWithMessage(int exitCode, string friendlyMessage, Exception ex)
        {
            ExitWithMessage(exitCode, friendlyMessage, null, ex);
        }

        /// <summary>
        /// Write an info message in the module trace
        /// </summary>
        /// <param name="pstrMessage"></param>
        protected void WriteInfoMessage(string pstrMessage)
        {
            _cfgConfig.MODULETRACE.Info(pstrMessage);
        }

        /// <summary>
        /// A simple exception that can be used to let the user go back to the previous step
        /// </summary>
        public class BackException : Exception
        {
            public BackException(string message) : base(message) { }
        }
        #endregion

    }

    /// <summary>
    /// Custom attribute for configuring the command line switch's name
    /// and description.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CommandLineSwitchAttribute : Attribute
    {
        public CommandLineSwitchAttribute(string name, string description)
        {
            Name        = name;
            Description = description;
        }

        public string Name { get; }

        public string Description { get; }
    }

    /// <summary>
    /// Custom attribute for configuring the command line switch's alias.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CommandLineAliasAttribute : Attribute
    {
        public CommandLineAliasAttribute(string alias)
        {
            Alias = alias;
        }

        public string Alias { get; }
    }
}
