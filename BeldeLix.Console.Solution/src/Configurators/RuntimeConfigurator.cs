/*
 * Configures, reconfigures or drops one runtime component of a solution, and handles the database
 * update scripts that may need to run before a runtime update. The constructor stores the runtime
 * and application descriptors and builds the ConfiguratorParameters text. LaunchPreAction runs
 * first: it checks the runtime requirements, then lists the update scripts in the runtime's ebin
 * folder on the install server and shows, downloads or executes them depending on the run mode and
 * the database type. LaunchConfigurator then calls Main, which reads the switches and fills a
 * RuntimeHelper through MainParams, FullParams or DropParams. Main then opens the admin
 * connections, reads adxinstalls.xml and solution.xml, configures the runtime and writes both
 * files back. The three admin connections, the lazily built AdxAdminHelper and the helper whose
 * progress events are forwarded are shared by these steps, and LaunchConfigurator's finally block
 * closes the connections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;
using BeldeLix.Console.Solution.Forms;
using Newtonsoft.Json;

namespace BeldeLix.Console.Solution.Configurators
{
    /// <summary>
    /// Implements IAdxConfigurator, so the console drives it through LaunchPreAction,
    /// LaunchConfigurator, ConfiguratorParameters, ConfiguratorTrace, XmlProgress and
    /// ProgressChanged.
    /// </summary>
    public class RuntimeConfigurator : IAdxConfigurator
    {
        /// <summary>
        /// Configuration handed to the text resources, the server lookups and every helper built
        /// here.
        /// </summary>
        private readonly Config Cfg;

        /// <summary>
        /// In-memory trace that all steps write to, exposed through ConfiguratorTrace so the caller
        /// can show it after the run.
        /// </summary>
        private readonly MonitoredMemoryTrace tra;

        /// <summary>
        /// Supplies texts by key, such as the Oracle and SQL Server update-script message templates
        /// and the server-connection error text.
        /// </summary>
        private readonly IText _txtHelper;

        /// <summary>
        /// Runtime module descriptor. Its root "/module" carries the name, family and type
        /// attributes, and each setting is a child element read by XPath, such as
        /// component.runtime.servername or component.runtime.installstatus.
        /// </summary>
        private readonly XmlDocument _xmlComposantRuntime;

        /// <summary>
        /// Application descriptor, which is only passed on to the runtime helper in Main.
        /// </summary>
        private readonly XmlDocument _xmlComposantApplication;

        /// <summary>
        /// Solution model that gives the database, application and runtime components and the
        /// solution name and server.
        /// </summary>
        private readonly IAdxSolution _adxSolution;

        /// <summary>
        /// Connection to the server holding the solution folder. FullParams and DropParams open it;
        /// for MAIN and TEST it is opened in Main on the runtime server.
        /// </summary>
        private IAdxAdmin _adxAdmSolution;

        /// <summary>
        /// Connection to the runtime server as registered in the install registry. The *Params
        /// methods and GetAdxInstallvalue open it, and LaunchConfigurator closes it.
        /// </summary>
        private IAdxAdmin _adxAdmAdxInstall;

        /// <summary>
        /// Connection to the database server, opened in Main only when the database is not
        /// configured manually.
        /// </summary>
        private IAdxAdmin _adxAdmAdxDatabase;

        /// <summary>
        /// Module controller, passed to the runtime helper and cast to SolutionCtrl when
        /// requirements must be fetched.
        /// </summary>
        private readonly ModuleCtrl _Ctrl;

        /// <summary>
        /// Created by the first method that needs it: GetAdxInstallvalue, GetUpdateScripts or
        /// ProcessPS1Script. ExecuteUpdateScripts, ProcessSQLScript and DownloadAndSaveSqlFiles use
        /// it as it is, so they expect one of those to have run first, as happens on the
        /// WarningSqlScripts path.
        /// </summary>
        private AdxAdminHelper _adxAdminHelper;

        /// <summary>
        /// Command-line arguments. Entries starting with '/' are switches, and entries starting
        /// with '@' name a parameter file.
        /// </summary>
        private readonly string[] ConfiguratorArgs;

        /// <summary>
        /// Path taken from an '@' argument, without its first character.
        /// </summary>
        private string FicParams = "";

        /// <summary>
        /// Set by the /S switch; while it is true, OutPut writes nothing.
        /// </summary>
        private bool _silentMode;

        private readonly bool bWarning;

        /// <summary>
        /// Backing field of RTHelper; assign through the property so the event wiring follows the
        /// helper.
        /// </summary>
        private RuntimeHelper _rtHelper;

        /// <summary>
        /// Runtime server description set by the *Params methods and handed to the helper as its
        /// request server.
        /// </summary>
        private IServer AdxReqSrv;

        /// <summary>
        /// Solution folder server description, set only by FullParams and DropParams.
        /// </summary>
        private IServer FldReqSrv;

        /// <summary>
        /// Line-end marker given to OutPut for a line that is followed by "Ok" on the console.
        /// </summary>
        private const string NoCr = "NOCR";

        /// <summary>
        /// The setter detaches this object's handler from the previous helper before it attaches
        /// the handler to the new one. Without the detach, a helper replaced by a second Main call
        /// would keep raising events here.
        /// </summary>
        private RuntimeHelper RTHelper
        {
            get
            {
                return _rtHelper;
            }
            set
            {
                // Null on the first assignment, so there is nothing to detach yet.
                if (_rtHelper != null)
                {
                    _rtHelper.ProgressChanged -= CatchprogresChange;
                }

                _rtHelper = value;
                if (_rtHelper != null)
                {
                    _rtHelper.ProgressChanged += CatchprogresChange;
                }
            }
        }

        /// <summary>
        /// Raised whenever the helper reports progress, and once more after the end time is written
        /// in LaunchConfigurator.
        /// </summary>
        public event EventHandler ProgressChanged;

        /// <summary>
        /// Only stores its inputs and builds the parameter text; no connection is opened until
        /// LaunchPreAction or LaunchConfigurator runs.
        /// </summary>
        public RuntimeConfigurator(IAdxSolution padxSol, XmlDocument pxmlCompRuntime, XmlDocument pxmlCompApplication, string[] pArgs, ModuleCtrl pCtrl, Config pConfig)
        {
            Cfg = pConfig;
            _txtHelper = Resources.ResourceHelper.GetText(Cfg);
            tra = new MonitoredMemoryTrace();
            _adxSolution = padxSol;
            _xmlComposantRuntime = pxmlCompRuntime;
            _xmlComposantApplication = pxmlCompApplication;
            ConfiguratorArgs = pArgs;
            _Ctrl = pCtrl;
            // Runs last, because it reads the arguments, the solution and the runtime descriptor
            // stored just above.
            CreateParameters();
        }

        /// <summary>
        /// Die Einstellungen wie im Debugmodus beschreiben.
        /// </summary>
        public void CreateParameters()
        {
            // Builds "key=value" lines ending in CRLF. Each argument is followed by a space, so
            // the arguments "/MAIN" and "/S" give "software.lornetro.parameters=/MAIN /S " before
            // the line break.
            StringBuilder strBuild = new StringBuilder();
            strBuild.Append("software.lornetro.parameters").Append("=");
            foreach (string arg in ConfiguratorArgs)
            {
                strBuild.Append(arg).Append(" ");
            }

            strBuild.Append("\r\n");
            strBuild.Append("software.lornetro.solutionname").Append("=").Append(_adxSolution.Name).Append("\r\n");
            strBuild.Append("software.lornetro.solutionsrv").Append("=").Append(_adxSolution.Server).Append("\r\n");
            // Only the direct child elements of "/module" are written, as LocalName=InnerText; the
            // name, family and type attributes are not included.
            foreach (XmlNode node in _xmlComposantRuntime.SelectNodes("/module/*"))
            {
                strBuild.Append(node.LocalName).Append("=").Append(node.InnerText).Append("\r\n");
            }

            // Replaces any earlier text, so calling the method again rebuilds the whole string
            // from the current arguments.
            ConfiguratorParameters = strBuild.ToString();
        }

        /// <summary>
        /// Null until Main has assigned a helper, so callers must check it before they read
        /// progress nodes.
        /// </summary>
        public XmlDocument XmlProgress
        {
            get
            {
                return RTHelper?.Xmlprogress;
            }
        }

        /// <summary>
        /// Re-raises the helper's event with this configurator as the sender and empty arguments,
        /// so subscribers never see the helper object.
        /// </summary>
        public void CatchprogresChange(object sender, EventArgs arg)
        {
            ProgressChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Filled by CreateParameters; callers cannot set it.
        /// </summary>
        public string ConfiguratorParameters
        {
            get;
            private set;
        }

        /// <summary>
        /// Exposes the same trace instance that every step here writes to.
        /// </summary>
        public IMonitoredTrace ConfiguratorTrace
        {
            get
            {
                return tra;
            }
        }

        /// <summary>
        /// Runs Main and converts any exception into fatal trace lines, so the caller only sees the
        /// outcome through the trace and the progress document.
        /// </summary>
        public void LaunchConfigurator()
        {
            try
            {
                Main();
                // The progress document belongs to the helper and may be missing, so the end time
                // is stamped only when it exists; the "/progress/header/endtime" node must then be
                // present.
                if (XmlProgress != null)
                {
                    // Short time format, so only hours and minutes in the current culture are
                    // written.
                    XmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
                    ProgressChanged?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                Progression();
                tra.Fatal("configuration aborted");
                tra.Fatal(ex.Message);
                // The stack trace is added only in debug mode; otherwise the trace gets the abort
                // line and the exception message.
                if (Config.GDEBUG)
                {
                    tra.Fatal(ex.StackTrace);
                }

                if (XmlProgress != null)
                {
                    XmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
                    ProgressChanged?.Invoke(this, EventArgs.Empty);
                }
            }
            finally
            {
                // Runs after success and after failure alike; each field may still be null when
                // Main stopped before opening it.
                _adxAdmAdxInstall?.Close();
                _adxAdmSolution?.Close();
                _adxAdmAdxDatabase?.Close();
            }
        }

        /// <summary>
        /// Is pre-launch action needed?
        /// </summary>
        public bool LaunchPreAction(List<string> preActionArgs)
        {
            // The lookup is an exact, case-sensitive match on "/drop". A drop skips the
            // requirement and update-script checks, and returning true lets the configuration go
            // ahead.
            if (ConfiguratorArgs is { } && ConfiguratorArgs.Contains("/drop"))
            {
                return true;
            }
            // A null argument list counts as interactive. Only the exact entry "non-interactive"
            // turns dialogs into trace warnings.
            bool nonInteractive = preActionArgs is { } && preActionArgs.Contains("non-interactive");

            // Warnings
            if (!CheckPrerequisites(nonInteractive))
            {
                return false;
            }

            // Update SQLScripts
            return WarningSqlScripts(nonInteractive);
        }

        /// <summary>
        /// Show warning message if Powershell version is missing or not compliant with runtime
        /// </summary>
        /// <returns>Ok ince the user has accepted</returns>
        private bool CheckPrerequisites(bool nonInteractive)
        {
            // The requirement comes from the selected runtime's own data first. When that is
            // empty, it comes from the controller, which yields null when the controller is not a
            // SolutionCtrl.
            SolutionHelper solHelper = new SolutionHelper(_adxSolution, _xmlComposantRuntime, Cfg);
            IAdxComponent selectedRt = solHelper.SelectedRuntime;
            CAdxRequirements requirements = null;
            if (selectedRt is { })
            {
                requirements = selectedRt.Requirements;
            }
            if (requirements == null && selectedRt is { })
            {
                requirements = (_Ctrl as SolutionCtrl)?.GetRequirements(selectedRt.Family, selectedRt.Type, _adxSolution);
            }

            // The requirement matches the runtime version that the solution helper reports; with
            // no matching entry, nothing is checked.
            CAdxRequirement reqForCurrentRt = requirements?.GetRequirement(solHelper.GetRuntimeVersion());
            if (reqForCurrentRt == null)
            {
                // No current version requirement specified
                return true;
            }

            // Warning check
            string message = string.Empty;
            string messageTitle = string.Empty;
            // The checks pass the title and message by reference, so a later check that finds a
            // problem replaces the text of an earlier one.
            bool bPb = solHelper.WarningPowerShellVersion(reqForCurrentRt, ref messageTitle, ref message);
            bool bPbDb = false;
            if (!bPb)
            {
                bPbDb = solHelper.WarningDbVersionNotCompliantWithRuntimeLocalDb(reqForCurrentRt, ref messageTitle, ref message);
            }

            // The remote database check is skipped only when the local database check found a
            // problem, so it still runs after a PowerShell problem.
            bool bPbRemoteDb = false;
            if (!bPbDb)
            {
                bPbRemoteDb = solHelper.WarningDbVersionNotCompliantWithRuntimeRemoteDb(reqForCurrentRt, ref messageTitle, ref message);
            }

            // With no problem the warning is never shown; otherwise ShowWarning decides whether
            // the pre-action continues.
            return !(bPbDb || bPb || bPbRemoteDb) || ShowWarning(nonInteractive, message, messageTitle);
        }

        private bool ShowWarning(bool nonInteractive, string message, string messageTitle)
        {
            // In prompt and batch modes the warning is printed and the pre-action always fails, so
            // a problem found there cannot be overridden.
            switch (Trace.RunMode)
            {
                case Trace.RunningMode.PromptMode:
                    PromptHelper.ShowPromptWarning(message);
                    return false;
                case Trace.RunningMode.BatchMode:
                    PromptHelper.ShowPromptWarning(message);
                    return false;
                default:
                    // Non-interactive runs log the warning and stop, without asking anyone.
                    if (nonInteractive)
                    {
                        tra.Warning(message);
                        return false;
                    }

                    // On Linux a plain OK/Cancel box is used; elsewhere the custom dialog offers a
                    // force-continue option, and only OK continues.
                    if (SolutionHelper.IsConsoleRunningOnLinux())
                    {
                        if (MessageBox.Show(message, messageTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        WarningUserMessage warningMessage = new WarningUserMessage
                        {
                            ShowForceContinue = true
                        };
                        warningMessage.SetMessage(messageTitle, message, Cfg);
                        if (warningMessage.ShowDialog() != DialogResult.OK)
                        {
                            return false;
                        }
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Convenience overload that takes the name, family and type from a component.
        /// </summary>
        private string GetAdxInstallvalue(string id, IAdxComponent component)
        {
            return GetAdxInstallvalue(id, component.Name, component.Family, component.Type);
        }

        private string GetAdxInstallvalue(string id, string componentName, string componentFamilly, string componentType)
        {
            // Opens the install connection on the runtime server when no earlier step has opened
            // it. ConnectAdxAdmin throws if the server cannot be reached.
            if (_adxAdmAdxInstall == null)
            {
                IServer server = ServerProvider.GetServer(_xmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername").InnerText, Cfg);
                _adxAdmAdxInstall = ConnectAdxAdmin(server);
            }

            // Built once and reused by all later script methods.
            _adxAdminHelper ??= new AdxAdminHelper(_adxSolution, _xmlComposantRuntime, Cfg);
            // Returns null when the install registry has no component with this name, family and
            // type, or when the component has no value for the id.
            IAdxComponent adxInstallComponent = _adxAdminHelper.GetAdxInstallComponent(componentName, componentFamilly, componentType);
            return adxInstallComponent?.GetStringValue(id);
        }

        private Version ExtractVersion(string filename, string dbType)
        {
            try
            {
                // The file name must follow "update_<dbType>_<version>". The prefix length plus
                // the type length plus one underscore is cut off. For example,
                // "update_sql_12_0_5.ps1" leaves "12_0_5", which becomes "12.0.5". A shorter name
                // makes Substring throw, and the catch then returns null.
                string name = Path.GetFileNameWithoutExtension(filename).Substring("update_".Length + dbType.Length + 1);
                name = name?.Replace("_", ".");
                string param = string.Empty;
                if (!string.IsNullOrEmpty(name))
                {
                    // This keeps leading characters only while each one is a digit, a dot, 'R',
                    // 'r' or a comma, because the character class lists commas. Scanning stops at
                    // the first other character, so with "12.0.5-b" only "12.0.5" reaches the
                    // parser.
                    for (int i = 0; i < name.Length && Regex.IsMatch(Convert.ToString(name[i]), "[R,r,0-9,.]"); i++)
                    {
                        param += name[i].ToString();
                    }
                }

                return ParseHelper.ExtractVersion(param);
            }
            catch (Exception)
            {
                // Any parsing failure, such as a name shorter than the prefix, is logged as a
                // warning, and the caller receives a null version.
                tra.Warning("Warning: encountered issue while parsing ExtractVersion(" + filename + ")");
            }

            return null;
        }

        public List<string> GetUpdateScripts(string solutionDbType, bool forceAllUpdateScript)
        {
            // Lists the update files on the install server and keeps those inside a version
            // window. The lower bound is the version stored on the solution's runtime component.
            // The upper bound is the version registered for that runtime in the install registry.
            _adxAdminHelper ??= new AdxAdminHelper(_adxSolution, _xmlComposantRuntime, Cfg);
            ISadFsq sadfsq = _adxAdminHelper.GetAdxAdmAdxInstall().AdxSadfsqCli;
            // The runtime is found by the module name attribute and the server name; it is null
            // when the solution has no such runtime.
            IAdxComponent curRuntime = _adxSolution.GetComponentRuntimeMain(_xmlComposantRuntime.SelectSingleNode("/module").Attributes["name"].InnerText, _xmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername")?.InnerText);
            Version curAdxInstallRuntimeVersion;
            Version curSolRuntimeVersion;
            string runtimePath;
            if (curRuntime is { })
            {
                curAdxInstallRuntimeVersion = ParseHelper.ExtractVersion(curRuntime.GetStringValue("component.runtime.version"));
                curSolRuntimeVersion = ParseHelper.ExtractVersion(GetAdxInstallvalue("component.runtime.version", curRuntime));
                runtimePath = curRuntime?.GetStringValue("component.runtime.path");
            }
            else
            {
                // Without a solution component, the lower bound, the path and the registry lookup
                // keys all come from the runtime descriptor instead.
                curAdxInstallRuntimeVersion = ParseHelper.ExtractVersion(_xmlComposantRuntime.SelectSingleNode("/module/component.runtime.version")?.InnerText);
                runtimePath = _xmlComposantRuntime.SelectSingleNode("/module/component.runtime.path")?.InnerText;
                curSolRuntimeVersion = ParseHelper.ExtractVersion(GetAdxInstallvalue("component.runtime.version", _xmlComposantRuntime.SelectSingleNode("/module").Attributes["name"]?.InnerText, _xmlComposantRuntime.SelectSingleNode("/module").Attributes["family"]?.InnerText, _xmlComposantRuntime.SelectSingleNode("/module").Attributes["type"]?.InnerText));
            }

            // Majors above 140 are scaled down by ten so they can be compared with the newer
            // numbering. For example, 145.3 becomes 14.3. Build and revision are dropped here.
            if (curAdxInstallRuntimeVersion?.Major > 140)
            {
                //Migration from 14 to 15 and above
                curAdxInstallRuntimeVersion = new Version(curAdxInstallRuntimeVersion.Major / 10, curAdxInstallRuntimeVersion.Minor);
            }

            // Scripts are expected in the "ebin" folder under the runtime path, joined with the
            // remote platform's separator.
            string dirWorking = runtimePath + sadfsq.PfSeparator + "ebin";
            // The database type is compared in upper case. "ORACLE" selects "ora" files, and every
            // other type, such as SQLSERVER or AZUREPOOL, selects "sql" files.
            string searchPattern = Strings.UCase(solutionDbType) == "ORACLE" ? "ora" : "sql";
            List<string> allFile = new List<string>();
            // The listing command depends on the install server's platform, because its output
            // format differs, as handled below.
            if (sadfsq.Platform == ConfigCST.CST_UNIX)
            {
                // "ls -F" marks executables with a trailing '*'. That marker is stripped below so
                // the entry is a real path. On Unix, ls prints full paths because the pattern
                // includes the directory.
                if (sadfsq.RunCmd("ls -F \"" + dirWorking + "\"" + sadfsq.PfSeparator + "update_" + searchPattern + "_*.*", out string output, out string error) == AdxServer.CST_RESPONSE_OK && !string.IsNullOrEmpty(output))
                {
                    // Both line-end styles are split, and empty entries are removed, so a trailing
                    // line break adds no entry.
                    foreach (string item in output.Split(new[] {"\n", "\r\n"}, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string file = item;
                        if (file.EndsWith("*"))
                        {
                            file = file.Substring(0, file.Length - 1);
                        }

                        allFile.Add(file);
                    }
                }
            }
            else
            {
                // "dir /B" prints bare file names without the directory, so the working directory
                // is prefixed again below.
                if (sadfsq.RunCmd("dir /A:-D /B  \"" + dirWorking + "\"" + sadfsq.PfSeparator + "update_" + searchPattern + "_*.*", out string output, out string error) == AdxServer.CST_RESPONSE_OK && !string.IsNullOrEmpty(output))
                {
                    foreach (string item in output.Split(new[] {"\n", "\r\n"}, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // Rebuilds the full path so that both platforms give the same kind of
                        // entry to the filtering below.
                        allFile.Add(dirWorking + sadfsq.PfSeparator + item);
                    }
                }
            }

            // JSON and any other files from the listing also go through the version test.
            // WarningSqlScripts separates them by extension.
            List<string> fileToExecute = new List<string>();
            foreach (string file in allFile)
            {
                // The prefix length depends on the type: "update_" plus "sql" plus an underscore
                // cuts 11 characters from the name.
                Version scriptVersion = ExtractVersion(file, searchPattern);
                // A script is selected when its version is above the installed runtime and no
                // higher than the solution runtime. With installed 14.3 and target 14.6,
                // "update_sql_14_4" and "update_sql_14_6" run, while "update_sql_14_3" is skipped.
                if (forceAllUpdateScript || (scriptVersion > curAdxInstallRuntimeVersion && scriptVersion <= curSolRuntimeVersion))
                {
                    fileToExecute.Add(file);
                    tra.Debug($"UpdateScripts : Add SQL updatescript '{file}' ({scriptVersion})");
                }
                else
                {
                    tra.Debug($"UpdateScripts : Skip SQL updatescript '{file}' ({scriptVersion})");
                }
            }

            // Ordering is by full path as an ordinal string, not by version. Callers take the last
            // element as the newest script, so names must sort in version order.
            return fileToExecute.OrderBy(item => item).ToList();
        }

        /// <summary>
        /// Warning if migration should be manual
        /// </summary>
        /// <returns>OK si l'utilisateur accepte</returns>
        private bool WarningSqlScripts(bool nonInteractive)
        {
            // Scripts are only considered when the runtime is in UPDATE status. FULL runtimes are
            // excluded below.
            if (Strings.UCase(_xmlComposantRuntime.SelectSingleNode("/module/component.runtime.installstatus").InnerText) != "UPDATE")
            {
                return true;
            }

            // This type decides both the file prefix used by GetUpdateScripts and which display
            // path runs below.
            string updateDbType = _adxSolution.ComponentDatabase.Type;

            // Checked in upper case, so a "full" type attribute also skips the scripts.
            if (Strings.UCase(_xmlComposantRuntime.SelectSingleNode("/module").Attributes["type"]?.InnerText) == "FULL")
            {
                return true;
            }

            // forceAllUpdateScript is false, so only files inside the version window are returned.
            List<string> allUpdateScript = GetUpdateScripts(updateDbType, false);
            //Check if the last update script was already executed
            string lastScriptNameExecuted = _adxSolution.ComponentApplication.GetStringValue("component.application.lastupdatescript");
            // Only the file name without its extension is compared with the stored
            // "lastupdatescript". A match is only logged, and the scripts are still offered.
            string lastUpdateScriptIdentified = allUpdateScript.Count > 0 ? allUpdateScript[allUpdateScript.Count - 1] : null;
            // For example ".../update_sql_14_6.ps1" becomes "update_sql_14_6", which is the form
            // that the success paths store as lastupdatescript.
            lastUpdateScriptIdentified = !string.IsNullOrEmpty(lastUpdateScriptIdentified)
                ? Path.GetFileNameWithoutExtension(lastUpdateScriptIdentified)
                : string.Empty;
            if (!string.IsNullOrEmpty(lastScriptNameExecuted) && lastScriptNameExecuted.Equals(lastUpdateScriptIdentified, StringComparison.InvariantCultureIgnoreCase))
            {
                tra.Info("Update scripts " + lastUpdateScriptIdentified + " already executed");
            }

            // SQL and PowerShell scripts are executed, while JSON files only carry arguments for
            // them. Any other extension found by the listing is dropped here.
            List<string> sqlUpdateScripts = allUpdateScript.Where(item => item.EndsWith(".sql", StringComparison.InvariantCultureIgnoreCase) || item.EndsWith(".ps1", StringComparison.InvariantCultureIgnoreCase)).OrderBy(item => item).ToList();
            // JSON files are not executed; ExecuteUpdateScripts pairs each one with a script by
            // name prefix.
            List<string> jsonFile = allUpdateScript.Where(item => item.EndsWith(".json", StringComparison.InvariantCultureIgnoreCase)).ToList();

            // The runtime is found again to get the raw version strings, which are used only in
            // the messages and traces below.
            IAdxComponent curRuntime = _adxSolution.GetComponentRuntimeMain(_xmlComposantRuntime.SelectSingleNode("/module").Attributes["name"].InnerText, _xmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername")?.InnerText);
            string adxInstallRuntimeVersion;
            string solRuntimeVersion;
            if (curRuntime is { })
            {
                adxInstallRuntimeVersion = curRuntime.GetStringValue("component.runtime.version");
                solRuntimeVersion = GetAdxInstallvalue("component.runtime.version", curRuntime);
            }
            else
            {
                adxInstallRuntimeVersion = _xmlComposantRuntime.SelectSingleNode("/module/component.runtime.version")?.InnerText;
                solRuntimeVersion = GetAdxInstallvalue("component.runtime.version", _xmlComposantRuntime.SelectSingleNode("/module").Attributes["name"]?.InnerText, _xmlComposantRuntime.SelectSingleNode("/module").Attributes["family"]?.InnerText, _xmlComposantRuntime.SelectSingleNode("/module").Attributes["type"]?.InnerText);
            }

            // Database name used only as a placeholder in the message templates.
            string databaseName = _adxSolution.ComponentDatabase.GetStringValue("component.database.name");
            tra.Info("UpdateScripts : Update Runtime '" + adxInstallRuntimeVersion + "' to '" + solRuntimeVersion + "'");
            // When only JSON files or other extensions fall inside the window, nothing is shown
            // and the update continues.
            if (sqlUpdateScripts.Count == 0)
            {
                tra.Info("NO update scripts to execute. ");
                return true;
            }

            tra.Info($"{sqlUpdateScripts.Count} update scripts to execute: {string.Join(Config.LocalPlatformBr + " ", sqlUpdateScripts.ToArray())}");
            bool bResult = true;
            // Database types other than ORACLE, SQLSERVER and AZUREPOOL fall through with true, so
            // no scripts are shown or run.
            switch (updateDbType)
            {
                case "ORACLE":
                    // Both templates take five placeholders: the lower version, the upper version,
                    // the database type, the database name and the script list joined with the
                    // platform line break.
                    string oracleMesg = _txtHelper.GetText("wngOracleUpdateScripts")?.Trim();
                    string msgbUp = string.Format(oracleMesg, adxInstallRuntimeVersion, solRuntimeVersion, updateDbType, databaseName, string.Join(Config.LocalPlatformBr, sqlUpdateScripts.ToArray()));
                    // Oracle scripts are never executed by this class; they are listed, downloaded
                    // or confirmed, depending on the mode.
                    bResult = ShowOracleUpdateScripts(sqlUpdateScripts, solRuntimeVersion, msgbUp, nonInteractive);
                    break;
                case "SQLSERVER":
                case "AZUREPOOL":
                    string sqlServerMesg = _txtHelper.GetText("wngSQLServerUpdateScripts")?.Trim();
                    string msgbUpScript = string.Format(sqlServerMesg, adxInstallRuntimeVersion, solRuntimeVersion, updateDbType, databaseName, string.Join(Config.LocalPlatformBr, sqlUpdateScripts.ToArray()));
                    // curRuntime can be null here, because the else branch above handles that
                    // case. ToXml would then throw inside the SQL Server path.
                    SolutionHelper solutionHelper = new SolutionHelper(_adxSolution, curRuntime.ToXml(), Cfg);
                    // SQL Server and Azure pool scripts are executed from here, directly or
                    // through the dialog's execute button.
                    bResult = ShowSqlServerUpdateScripts(sqlUpdateScripts, jsonFile, solutionHelper, msgbUpScript, nonInteractive);
                    break;
            }

            return bResult;
        }

        /// <summary>
        /// Execute update scripts.
        /// If a script fails, the process is stopped
        /// </summary>
        public bool ExecuteUpdateScripts(List<string> updatePS1OrSQLScripts, List<string> updateJSONScripts, SolutionHelper solutionHelper, ref string messages)
        {
            // The install server's file client, shared by the JSON reads made for each script.
            ISadFsq sadfsqCli = _adxAdminHelper.GetAdxAdmAdxInstall().AdxSadfsqCli;
            bool result = true;
            // Scripts run in the given order, which the callers sort by path. For each script, the
            // first JSON file whose base name starts with the script's base name supplies its
            // arguments. For example, "update_sql_14_6.ps1" picks "update_sql_14_6.json" or
            // "update_sql_14_6_args.json".
            foreach (string updateScript in updatePS1OrSQLScripts)
            {
                //Search for potential corresponding json file
                string jsonFilename = updateJSONScripts.Find(item => Path.GetFileNameWithoutExtension(item).StartsWith(Path.GetFileNameWithoutExtension(updateScript)));
                UpdateScript info = null;
                if (!string.IsNullOrEmpty(jsonFilename))
                {
                    //Manage argument set
                    info = ReadJsonInformation(sadfsqCli, jsonFilename, solutionHelper);
                }

                // Lower-cased, so ".PS1" and ".Sql" take the same branches as their lower-case
                // forms.
                var ext = Path.GetExtension(updateScript)?.ToLower();
                switch (ext)
                {
                    case ".ps1":
                        //Process with Powershell script
                        result = ProcessPS1Script(updateScript, jsonFilename, info, solutionHelper, ref messages);
                        break;
                    case ".sql":
                        //Found with corresponding PS1
                        string ps1Script = Path.GetFileNameWithoutExtension(updateScript) + ".ps1";
                        // A .sql script that has a .ps1 with the same base name is not run,
                        // because the PowerShell script is expected to handle it. Matching uses
                        // EndsWith on the base name plus ".ps1".
                        if (updatePS1OrSQLScripts.Find(item => item.EndsWith(ps1Script)) == null)
                        {
                            //Process SQL script
                            result = ProcessSQLScript(updateScript, jsonFilename, info, solutionHelper, ref messages);
                        }
                        else
                        {
                            tra.Warning(updateScript + " Skipped. Script as already been executed with PowerShell. (ExecuteSQLUpdateScripts)");
                        }

                        break;
                    // The result keeps its previous value, which is always true at this point, so
                    // an unknown extension only logs a warning and the loop goes on.
                    default:
                        tra.Warning("Warning - Extension not managed :  " + updateScript + " (ExecuteSQLUpdateScripts)");
                        break;
                }

                // Execution stops at the first failing script, so later scripts are never
                // attempted and "lastupdatescript" keeps the last success.
                if (!result)
                {
                    return result;
                }
            }

            // An empty script list returns true.
            return result;
        }

        public string GetUpdateScriptCommand(string updatePS1Script, string updateScriptJsonFile, ISadFsq sadfsqCli, SolutionHelper solutionHelper)
        {
            // Builds the command text for one script, as it would be shown to the user. The JSON
            // arguments are read first so that values filled from the solution appear in the text.
            if (string.IsNullOrEmpty(updatePS1Script))
            {
                return string.Empty; //Nothing to run
            }

            //Manage argument set
            UpdateScript info = ReadJsonInformation(sadfsqCli, updateScriptJsonFile, solutionHelper);
            if (updatePS1Script.EndsWith(".sql", StringComparison.InvariantCultureIgnoreCase))
            {
                // Only Oracle gets a command for .sql files: sqlplus in silent mode with the
                // system login at the database server, and "@" runs the file. Other database types
                // get an empty string.
                if (_adxSolution.ComponentDatabase.Type == "ORACLE")
                {
                    // The password is written as a literal placeholder, so this string is for
                    // display and is not a runnable command.
                    return "sqlplus -S " + solutionHelper.GetOracleSystemLogin() + "/<hidden>@" + _adxSolution.ComponentDatabase.ServerName + " @" + updatePS1Script;
                }

                return string.Empty;
            }

            // Falls back to the solution's default main runtime when no runtime is selected.
            IAdxComponent runtime = solutionHelper.SelectedRuntime ?? solutionHelper.AdxSolution.DefaultMainRuntimeComponent;
            if (string.IsNullOrEmpty(sadfsqCli.PowerShellCorePath))
            {
                sadfsqCli.PowerShellCorePath = runtime?.GetStringValue("runtime.powershell.path");
            }
            // The PowerShell path is resolved lazily from the runtime and then cached on the
            // shared sadfsq client for later calls.
            return "\"" + sadfsqCli.PowerShellCorePath + "\"  -executionpolicy remotesigned -Command \"" + updatePS1Script + " " + BuildPowerShellCommandArgs(info) + "\"";
        }

        public bool ProcessPS1Script(string updatePS1Script, string updateScriptJsonFile, UpdateScript jsonInfo, SolutionHelper solutionHelper, ref string messages)
        {
            // Runs one PowerShell update script on the install server with its JSON arguments. A
            // failure gathers the error text, help text and script log, while a success records
            // the script as the last one executed. The messages argument is overwritten here, not
            // appended to, so it only describes this script.
            bool result = true;
            if (_adxAdminHelper == null)
            {
                _adxAdminHelper = new AdxAdminHelper(_adxSolution, _xmlComposantRuntime, Cfg);
            }

            ISadFsq sadfsqCli = _adxAdminHelper.GetAdxAdmAdxInstall().AdxSadfsqCli;

            if (string.IsNullOrEmpty(sadfsqCli.PowerShellCorePath))
            {
                // This path falls back to the descriptor's runtime.powershell.path element, while
                // GetUpdateScriptCommand reads the same key from the runtime component.
                sadfsqCli.PowerShellCorePath = _xmlComposantRuntime.SelectSingleNode("/module/runtime.powershell.path")?.InnerText;
            }
            // The JSON file name is null when no JSON file was paired, and the concatenation then
            // adds nothing.
            messages = "Processing PowerShellScript '" + updatePS1Script + " - " + Path.GetFileName(updateScriptJsonFile) + "' : " + Config.LocalPlatformBr;

            string powerShellCommandArgs = BuildPowerShellCommandArgs(jsonInfo);
            // The arguments are built once and reused below, both for the run and for the masked
            // echo of the command.
            string runResult = sadfsqCli.RunPsCoreScriptFile(updatePS1Script, powerShellCommandArgs, out string output, out string error);
            if (IsThereError(runResult, output, error))
            {
                // stderr wins; stdout is reported only when stderr is empty, because an output
                // containing "Error" or "Incorrect" also counts as a failure.
                if (!string.IsNullOrEmpty(error))
                {
                    messages = messages + error + Config.LocalPlatformBr;
                }
                else if (!string.IsNullOrEmpty(output))
                {
                    messages = messages + output + Config.LocalPlatformBr;
                }

                // The command line is echoed only when the script wrote to stderr.
                if (!string.IsNullOrEmpty(error))
                {
                    messages = messages + "Command launched : " + Config.LocalPlatformBr;
                    // The SQL password is masked in its quote-doubled form, because that is how
                    // BuildPowerShellCommandArgs embeds it. An empty password would make Replace
                    // throw.
                    messages = messages + "\"" + sadfsqCli.PowerShellCorePath + "\"  -Command \"" + updatePS1Script + "  " + powerShellCommandArgs.Replace(solutionHelper.GetSqlServerPassword().Replace("'", "''"), "<hidden>") + "\"" + Config.LocalPlatformBr;
                }

                //Show Help
                messages += ApplicationHelper.RequireSQLModuleFriendlyMesg(error, solutionHelper.SelectedRuntime?.ToXml(), solutionHelper, sadfsqCli);
                //Read last PowerShell log file, if available
                string fromDir = solutionHelper.SelectedRuntime.Path;
                // The script log is looked for in the runtime's "tmp" folder, the same folder
                // ReadJsonInformation gives log_location by default. Without a JSON file there is
                // no log name to read.
                if (jsonInfo is { })
                {
                    string localLogFilename = jsonInfo.GetLogFullPath(fromDir + sadfsqCli.PfSeparator + "tmp", sadfsqCli.PfSeparator);
                    AdxAdmFileHelper fileHelper = new AdxAdmFileHelper(_adxAdminHelper.GetAdxAdmAdxInstall(), tra);
                    // The log path is listed before its content, so the user can find the file
                    // even when reading it returns nothing.
                    messages = messages + localLogFilename + Config.LocalPlatformBr;
                    if (localLogFilename is { })
                    {
                        string readResult = fileHelper.GetFileContains(localLogFilename);
                        if (!string.IsNullOrEmpty(readResult))
                        {
                            messages = messages + readResult + Config.LocalPlatformBr;
                        }
                    }
                }

                tra.Error(messages);
                result = false;
                return result;
            }

            // Unlike the echo on failure, this line quotes the script path and has no -Command.
            // The same masking hides the password.
            string cmd = "Command launched : " + Config.LocalPlatformBr;
            cmd = cmd + "\"" + sadfsqCli.PowerShellCorePath + "\"  \"" + updatePS1Script + "\" " + powerShellCommandArgs.Replace(solutionHelper.GetSqlServerPassword().Replace("'", "''"), "<hidden>") + Config.LocalPlatformBr;
            // Prompt mode shows the command to the user; other modes only write it to the trace
            // below.
            if (Trace.RunMode == Trace.RunningMode.PromptMode)
            {
                messages += cmd;
            }

            tra.Info(cmd);
            tra.Info("Result: " + output);

            // The script name is recorded only after success. WarningSqlScripts reads it back on
            // the next update check.
            solutionHelper.AdxSolution.ComponentApplication.SetOrAdd("component.application.lastupdatescript", Path.GetFileNameWithoutExtension(updatePS1Script));

            // Appended to the earlier header, so the caller gets the processing line and the
            // success line together.
            messages += "Update script '" + Path.GetFileName(updatePS1Script) + "' executed successfully." + Config.LocalPlatformBr;
            if (Trace.RunMode == Trace.RunningMode.PromptMode)
            {
                messages = messages + Config.LocalPlatformBr + output + Config.LocalPlatformBr;
            }

            return result;
        }

        private static string BuildPowerShellCommandArgs(UpdateScript jsonInfo)
        {
            // Joins the valid arguments in GetSortedArgs order as " -name 'value' ". For example,
            // db_name with the value it's gives " -db_name 'it''s' ". Invalid names are skipped
            // here without a warning.
            string ps1Args = string.Empty;
            if (jsonInfo is { })
            {
                // A null value becomes two adjacent quotes, an empty string for PowerShell,
                // because the Replace on null yields null.
                foreach (var scriptArg in jsonInfo.GetSortedArgs())
                {
                    if (!IsValidArgumentName(scriptArg.argument_name))
                    {
                        continue;
                    }

                    // Names are restricted by IsValidArgumentName so they cannot inject PowerShell
                    // syntax. Values are single-quoted, with embedded quotes doubled.
                    ps1Args = ps1Args + " -" + scriptArg.argument_name + " ";
                    if (scriptArg.data_type?.ToLower() == "securestring")
                    {
                        // Arguments typed "securestring" are wrapped so the script receives a
                        // SecureString instead of plain text.
                        ps1Args = ps1Args + "(ConvertTo-SecureString '" + scriptArg.argument_value?.Replace("'", "''") + "' -AsPlainText -Force)";
                    }
                    else
                    {
                        // The trailing space is not needed to separate arguments, because each
                        // argument starts with " -".
                        ps1Args = ps1Args + "'" + scriptArg.argument_value?.Replace("'", "''") + "' ";
                    }
                }
            }

            return ps1Args;
        }

        private static bool IsValidArgumentName(string name)
        {
            // An argument name must start with a letter or underscore, followed by letters, digits
            // or underscores. For example, "db_name" passes and "db-name" is rejected.
            return !string.IsNullOrEmpty(name) && Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$");
        }

        /// <summary>
        /// Used only for the Unix export lines in ProcessSQLScript. A null value becomes the empty
        /// quoted string ''.
        /// </summary>
        private static string QuoteShellValue(string value)
        {
            // POSIX single-quote escaping ends the quote, emits an escaped quote, and reopens it.
            // For example, it's becomes 'it'\''s'.
            return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
        }

        private bool ProcessSQLScript(string updateSQLScript, string updateScriptJsonFile, UpdateScript jsonInfo, SolutionHelper solutionHelper, ref string messages)
        {
            // Runs one .sql update script with sqlcmd on the install server, from the runtime's
            // "tmp" folder. The login, instance and database come from the solution, and JSON
            // arguments are passed as shell variables on Unix or as sqlcmd variables on Windows.
            bool result = true;

            messages = "Processing SQLScript '" + updateSQLScript + "' : " + Config.LocalPlatformBr;

            // The same install connection that listed the scripts, so the paths in the list are
            // valid on this server.
            ISadFsq sadfsq = _adxAdminHelper.GetAdxAdmAdxInstall().AdxSadfsqCli;
            string path = solutionHelper.SelectedRuntime.Path;
            string passwordSystemSGBD = solutionHelper.GetSqlServerPassword();
            string cmd;
            string arg = string.Empty;
            // On Unix the runtime profile is sourced first, so that sqlcmd and its environment are
            // available. JSON arguments are exported as shell variables.
            if (sadfsq.Platform == ConfigCST.CST_UNIX)
            {
                // The dot command runs the profile in the same shell, so its environment stays set
                // for the sqlcmd line that follows.
                cmd = ". " + path + "/.profile\n";
                if (jsonInfo is { })
                {
                    foreach (var scriptArg in jsonInfo.GetSortedArgs())
                    {
                        if (!IsValidArgumentName(scriptArg.argument_name))
                        {
                            tra.Warning("Argument '" + scriptArg.argument_name + "' ignored (ProcessSQLScript)");
                            continue;
                        }

                        // For example, db_name with the value it's gives "export
                        // db_name='it'\''s'" followed by the platform line break.
                        arg += "export " + scriptArg.argument_name + "=" + QuoteShellValue(scriptArg.argument_value) + sadfsq.PfBreakRow;
                    }
                }

                // The extra break leaves an empty line after the exports, or after the profile
                // line when there are no arguments.
                cmd = cmd + arg + sadfsq.PfBreakRow;
                cmd = cmd + "cd " + path + sadfsq.PfSeparator + "tmp" + sadfsq.PfBreakRow;
                // sqlcmd options: -S instance, -U login, -d the "database.lornetro.sqlbase" value,
                // -i the script, -P the password, and -b, which makes sqlcmd exit with an error
                // when a statement fails.
                cmd = cmd + "\"" + solutionHelper.GetSqlCmdPath() + "\" -S " + solutionHelper.GetSqlInstanceString() + "  -U " + solutionHelper.GetSqlServerLogin() + " -d " + solutionHelper.AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlbase") + " -i \"" + updateSQLScript + "\" -P \"" + passwordSystemSGBD + "\" -b " + sadfsq.PfBreakRow;
            }
            else
            {
                if (jsonInfo is { })
                {
                    foreach (var scriptArg in jsonInfo.GetSortedArgs())
                    {
                        if (!IsValidArgumentName(scriptArg.argument_name))
                        {
                            tra.Warning("Argument '" + scriptArg.argument_name + "' ignored (ProcessSQLScript)");
                            continue;
                        }

                        // On Windows, arguments become sqlcmd -v variables, with double quotes
                        // doubled inside the value.
                        arg += "-v " + scriptArg.argument_name + " = \"" + scriptArg.argument_value?.Replace("\"", "\"\"") + "\" ";
                    }
                }

                // env.bat sets up the runtime's environment first; this path always uses
                // backslashes, whatever separator the server reports.
                cmd = "Call " + path + "\\bin\\env.bat\r\n";
                cmd = cmd + "cd " + path + sadfsq.PfSeparator + "tmp" + sadfsq.PfBreakRow;
                // Unlike the Unix form, the variables go after -b, and each one is written as "-v
                // name = \"value\"".
                cmd = cmd + "\"" + solutionHelper.GetSqlCmdPath() + "\" -S " + solutionHelper.GetSqlInstanceString() + "  -U " + solutionHelper.GetSqlServerLogin() + " -d " + solutionHelper.AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlbase") + " -i \"" + updateSQLScript + "\" -P \"" + passwordSystemSGBD + "\" -b " + arg + " " + sadfsq.PfBreakRow;
            }

            // Command logging is turned off while the command runs because the text contains the
            // plain password. Logging is turned back on right after. If RunCmd throws, it stays
            // off.
            sadfsq.LogCommandDebug = false;
            string runResult = sadfsq.RunCmd(cmd, out string output, out string error);
            sadfsq.LogCommandDebug = true;
            // The command is written to the trace only in debug mode, with every occurrence of the
            // password replaced.
            if (Config.GDEBUG)
            {
                tra.Debug("Command: \n" + cmd.Replace(passwordSystemSGBD, "<hidden>"));
            }

            // Failure is decided by the same rule as for PowerShell: a non-OK status, any stderr
            // text, or "Error" or "Incorrect" in the output.
            if (IsThereError(runResult, output, error))
            {
                if (!string.IsNullOrEmpty(error))
                {
                    messages += error;
                }
                else if (!string.IsNullOrEmpty(output))
                {
                    messages += output;
                }

                // As for PowerShell, the log file is read from the runtime's "tmp" folder, and
                // only when a JSON file was paired.
                if (jsonInfo is { })
                {
                    string localSQLLogFilename = jsonInfo.GetLogFullPath(path + sadfsq.PfSeparator + "tmp", sadfsq.PfSeparator);
                    AdxAdmFileHelper fileHelper = new AdxAdmFileHelper(_adxAdminHelper.GetAdxAdmAdxInstall(), tra);
                    messages = messages + localSQLLogFilename + sadfsq.PfBreakRow;
                    string readResult = fileHelper.GetFileContains(localSQLLogFilename);
                    if (!string.IsNullOrEmpty(readResult))
                    {
                        messages = messages + readResult + sadfsq.PfBreakRow;
                    }
                }

                result = false;
                return result;
            }

            // Recorded only after success; a failing SQL script leaves the previous value in
            // place.
            solutionHelper.AdxSolution.ComponentApplication.SetOrAdd("component.application.lastupdatescript", Path.GetFileNameWithoutExtension(updateSQLScript));

            messages = messages + Path.GetFileName(updateSQLScript) + " done" + Config.LocalPlatformBr;
            return result;
        }

        private static bool IsThereError(string strResu, string strOut, string strErr)
        {
            // Besides the status and stderr, any output containing "Incorrect" or "Error" in any
            // case counts as failure. A script that only prints such a word is therefore treated
            // as failed. A null strOut throws.
            return strResu != "OK" || !string.IsNullOrEmpty(strErr) || strOut.IndexOf("Incorrect", StringComparison.InvariantCultureIgnoreCase) >= 0 || strOut.IndexOf("Error", StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        public UpdateScript ReadJsonInformation(ISadFsq sadfsqCli, string jsonUpdateScriptFilename, SolutionHelper solutionHelper)
        {
            // Reads the JSON file from the install server, decodes it as UTF-8 and deserializes it
            // into UpdateScript. Arguments left empty are then filled from the solution, by
            // argument name.
            UpdateScript jsonInfo = null;
            // When the file cannot be read or the JSON is empty, null is returned and the script
            // runs without arguments.
            if (sadfsqCli.GetFile(jsonUpdateScriptFilename, out byte[] data) == "OK")
            {
                // GetFile's status is compared with the literal "OK"; any other status leaves the
                // result null.
                jsonInfo = JsonConvert.DeserializeObject<UpdateScript>(Encoding.UTF8.GetString(data));
            }

            if (jsonInfo == null)
            {
                return jsonInfo;
            }

            // Falls back to the solution's main runtime when no runtime is selected. This runtime
            // supplies the log path and the connection options below.
            IAdxComponent runtime = solutionHelper.SelectedRuntime ?? solutionHelper.AdxSolution.ComponentRuntimeMain;
            foreach (ScriptArgument scriptArg in jsonInfo.script_arguments)
            {
                // Only arguments left empty in the JSON are filled from the solution. Explicit
                // values are kept as they are.
                if (string.IsNullOrEmpty(scriptArg.argument_value))
                {
                    switch (scriptArg.argument_name)
                    {
                        // Keeps the text after the last separator. "/data/app/SOL1" gives "SOL1",
                        // and a value without a separator gives LastIndexOf -1, so the whole
                        // string is kept.
                        case "root_folder":
                            //Application root folder, as given by "component.application" from solution.xml
                            string rootfolder = solutionHelper.AdxSolution.ComponentApplication.GetStringValue("application.folders.flddirmain");
                            //Keep only the last part of the path
                            rootfolder = rootfolder?.Substring(rootfolder.LastIndexOf(sadfsqCli.PfSeparator) + 1);
                            scriptArg.argument_value = rootfolder;
                            break;
                        case "log_location":
                            string logpath;
                            if (!string.IsNullOrEmpty(scriptArg.argument_value))
                            {
                                // This branch cannot be reached, because the outer check already
                                // requires an empty value.
                                continue;
                            }

                            // The same folder where the failure paths look for the script log.
                            logpath = runtime.Path + sadfsqCli.PfSeparator + "tmp";
                            scriptArg.argument_value = logpath;
                            break;
                        case "sys_login":
                            scriptArg.argument_value = solutionHelper.GetSqlServerLogin();
                            break;
                        case "sys_password":
                            // The password is stored as plain text in the argument, and the
                            // PowerShell arguments later embed it in the same form that the echo
                            // masks.
                            scriptArg.argument_value = solutionHelper.GetSqlServerPassword();
                            break;
                        case "instance_name":
                            scriptArg.argument_value = solutionHelper.GetSqlInstanceString();
                            break;
                        case "database_name":
                            // Names not listed in this switch keep their empty value and are still
                            // passed to the script.
                            scriptArg.argument_value = solutionHelper.GetParameterValue("database.lornetro.sqlbase", solutionHelper.AdxSolution.ComponentDatabase);
                            break;
                        case "encrypt":
                            scriptArg.argument_value = solutionHelper.GetParameterValue("runtime.connection.odbcencrypt", runtime);
                            break;
                        case "host_name_in_cert":
                            scriptArg.argument_value = solutionHelper.GetParameterValue("runtime.connection.hostnameincert", runtime);
                            break;
                        case "trust_server_certificate":
                            scriptArg.argument_value = solutionHelper.GetParameterValue("runtime.connection.trustservercertificate", runtime);
                            break;
                    }
                }
            }

            return jsonInfo;
        }

        private bool ShowSqlServerUpdateScripts(List<string> updatePS1Scripts, List<string> updateJSONScripts, SolutionHelper solutionHelper, string bodyMesg, bool nonInteractive)
        {
            // Runs the SQL Server scripts in every mode, directly or through the dialog. The
            // ShowDialog result, not the run result, decides the return value when the dialog is
            // used.
            UpdateScriptUserMessage updateScriptMesg;
            bool result = true;
            switch (Trace.RunMode)
            {
                case Trace.RunningMode.PromptMode:
                case Trace.RunningMode.BatchMode:
                    PromptHelper.ShowPromptInfo(bodyMesg);
                    string err = null;
                    // The collected messages are not shown here; the run's boolean result is
                    // returned directly.
                    return ExecuteUpdateScripts(updatePS1Scripts, updateJSONScripts, solutionHelper, ref err);
                default:
                    //Launch interface
                    if (nonInteractive)
                    {
                        PromptHelper.ShowPromptInfo(bodyMesg);
                        string errors = null;
                        return ExecuteUpdateScripts(updatePS1Scripts, updateJSONScripts, solutionHelper, ref errors);
                    }

                    // Immediate mode puts an execute button on the dialog; the handler below is
                    // attached before the modal dialog opens.
                    updateScriptMesg = new UpdateScriptUserMessage(Cfg, _adxAdminHelper)
                    {
                        ImmediateExecutionMode = true,
                        Title = "Update scripts",
                        Message = bodyMesg,
                        UpdateScripts = updatePS1Scripts
                    };
                    // In immediate mode the dialog's execute button runs the scripts, and the
                    // result is captured into the closure. Only the dialog's OK or cancel decides
                    // the return value.
                    updateScriptMesg.PushExecuteButton += delegate
                    {
                        string messages = null;
                        result = ExecuteUpdateScripts(updatePS1Scripts, updateJSONScripts, solutionHelper, ref messages);
                        // Passes the outcome and the script messages to the dialog, so it can show
                        // them while it stays open.
                        updateScriptMesg.SetResult(result, messages);
                    };
                    //The result is set during the modal (ShowDialog) launch
                    var resu = updateScriptMesg.ShowDialog();
                    if (resu != DialogResult.OK)
                    {
                        return false;
                    }

                    break;
            }

            return true;
        }

        private bool ShowOracleUpdateScripts(List<string> updateScripts, string currentRtVersion, string bodyMesg, bool nonInteractive)
        {
            // Oracle scripts are not run here. Prompt mode offers a download and asks whether to
            // continue, batch mode continues, non-interactive mode logs a warning and continues,
            // and the interactive dialog continues only on OK.
            switch (Trace.RunMode)
            {
                case Trace.RunningMode.PromptMode:
                    PromptHelper.ShowPromptInfo(bodyMesg);
                    // The desktop of the user running the console is the proposed folder, and
                    // pressing enter accepts it.
                    string downloadFolder = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    // NotEmpty keeps asking until a folder is given.
                    string userString = PromptHelper.EnterValue(Config.LocalPlatformBr + "Download scripts : " + downloadFolder + " ?", downloadFolder, PromptHelper.EnterValueOption.NotEmpty);
                    //Save all scripts to the specified directory
                    if (DownloadAndSaveSqlFiles(userString, updateScripts))
                    {
                        PromptHelper.ShowPromptWarning("Please execute these SQL scripts.");
                    }

                    // The default answer is NO, so the migration continues only on an explicit yes
                    // after the manual scripts.
                    return PromptHelper.EnterBooleanValue($"{Config.LocalPlatformBr}Do you want to continue migration of the Runtime {currentRtVersion} ? (NO)", false);
                case Trace.RunningMode.BatchMode:
                    // Batch mode shows nothing and continues, so the Oracle scripts are never
                    // listed in that mode.
                    return true;
                default:
                    //Launch interface
                    if (nonInteractive)
                    {
                        tra.Warning(bodyMesg);
                        tra.Warning("Please execute these SQL scripts.");
                        return true;
                    }

                    UpdateScriptUserMessage updateScriptMesg = new UpdateScriptUserMessage(Cfg, _adxAdminHelper)
                    {
                        ImmediateExecutionMode = false,
                        Title = "Update scripts",
                        Message = bodyMesg,
                        UpdateScripts = updateScripts
                    };
                    var resu = updateScriptMesg.ShowDialog();
                    if (resu != DialogResult.OK)
                    {
                        return false;
                    }

                    break;
            }

            return true;
        }

        private bool DownloadAndSaveSqlFiles(string dirDest, List<string> updateScripts)
        {
            // Copies each script from the install server into dirDest on the local machine,
            // keeping the file name and overwriting any file already there. A failure does not
            // stop the loop; the method returns false when any copy failed.
            bool result = true;
            foreach (string sqlScript in updateScripts)
            {
                // Path.Combine uses the local separator, while the source name comes from the
                // remote listing.
                string filenameDest = Path.Combine(dirDest, Path.GetFileName(sqlScript));
                // The existence check comes first, so a missing file reports that check's status
                // instead of a read error.
                string res = _adxAdminHelper.GetAdxAdmAdxInstall().AdxSadfsqCli.IsFileExist(sqlScript);
                if (res == AdxServer.CST_RESPONSE_OK)
                {
                    res = _adxAdminHelper.GetAdxAdmAdxInstall().AdxSadfsqCli.GetFile(sqlScript, out byte[] fileContent);
                    if (res == AdxServer.CST_RESPONSE_OK)
                    {
                        // The content is decoded as UTF-8 and rewritten as text, so the bytes are
                        // not copied verbatim.
                        File.WriteAllText(filenameDest, Encoding.UTF8.GetString(fileContent));
                    }
                }

                // res holds the status of the last step tried, so the error line shows either the
                // existence status or the read status.
                if (res == AdxServer.CST_RESPONSE_OK)
                {
                    PromptHelper.ShowPromptInfo(filenameDest + " copied.");
                }
                else
                {
                    result = false;
                    PromptHelper.ShowPromptError(sqlScript + " : " + res);
                }
            }

            return result;
        }

        public void Main()
        {
            // A new helper is created on each call, and the RTHelper setter moves the progress
            // subscription to it. Drop is off until the /DROP switch is read.
            RTHelper = new RuntimeHelper(tra, _Ctrl, Cfg)
            {
                DropSolution = false
            };
            // With no arguments, no runtime type is set, and the type check below reports
            // ERR_ADXTYPE_NOT_SPECIFIED.
            if (ConfiguratorArgs.Length != 0)
            {
                int maxInd = ConfiguratorArgs.Length - 1;
                for (int i = 0; i <= maxInd; i++)
                {
                    // Switches and "@file" arguments are read until the first other argument, and
                    // the rest are ignored. An empty string throws IndexOutOfRange, which is not
                    // inside the try below.
                    if (ConfiguratorArgs[i][0] == '/')
                    {
                        // we have switches
                        switch (ConfiguratorArgs[i]?.ToUpper())
                        {
                            // Accepted, with no effect.
                            case "/WRK":
                                break;
                            // Switches are upper-cased before matching, so "/s" and "/main" also
                            // work, while LaunchPreAction only recognizes the exact "/drop".
                            case "/S":
                                _silentMode = true;
                                break;
                            case "/FULL":
                                RTHelper.AdxRuntimeType = "FULL";
                                break;
                            case "/MAIN":
                                RTHelper.AdxRuntimeType = "MAIN";
                                break;
                            case "/TEST":
                                RTHelper.AdxRuntimeType = "TEST";
                                break;
                            // A later type switch does not cancel the drop; any of /FULL, /MAIN or
                            // /TEST is needed as well.
                            case "/DROP":
                                RTHelper.DropSolution = true;
                                break;
                            default:
                                // An unknown switch ends the run with code 1, and a missing
                                // parameter file ends it with code 2.
                                SolutionHelper.LogErrorAndExit(1, tra, "");
                                break;
                        }
                    }
                    else if (ConfiguratorArgs[i][0] == '@')
                    {
                        // parameter file
                        FicParams = Strings.Right(ConfiguratorArgs[i], Strings.Len(ConfiguratorArgs[i]) - 1);
                        // For example, "@params.txt" leaves FicParams as "params.txt"; only the
                        // file's existence is checked here.
                        if (!File.Exists(FicParams))
                        {
                            SolutionHelper.LogErrorAndExit(2, tra, "");
                        }
                    }
                    else
                    {
                        // The first argument that is neither a switch nor a parameter file ends
                        // the scan.
                        break;
                    }
                }
            }

            string str;
            // Only IndexOutOfRangeException is caught, and it becomes ERR_INCORRECT_PARAMETER;
            // other exceptions, such as connection failures, reach LaunchConfigurator's handler.
            try
            {
                if (RTHelper.DropSolution)
                {
                    // Null when no type switch was given.
                    if (RTHelper.AdxRuntimeType == null)
                    {
                        str = "ERR_ADXTYPE_NOT_SPECIFIED";
                        SolutionHelper.LogErrorAndExit(str, tra, str);
                    }

                    // Drop still requires a runtime type switch, because RTHelper uses the type to
                    // name the temp folder and the connections.
                    str = DropParams();
                }
                else
                {
                    // The switches set upper-case values. The *Params methods then overwrite them
                    // with "main", "test" or "full", which is why later switches compare with
                    // ToUpper.
                    switch (RTHelper.AdxRuntimeType)
                    {
                        case "FULL":
                            str = FullParams();
                            break;
                        case "MAIN":
                            str = MainParams("main");
                            break;
                        case "TEST":
                            str = MainParams("test");
                            break;
                        default:
                            str = "ERR_ADXTYPE_NOT_SPECIFIED";
                            break;
                    }
                }
            }
            catch (IndexOutOfRangeException)
            {
                str = "ERR_INCORRECT_PARAMETER";
            }

            // Any result other than OK ends the run, including an exception message returned by
            // the service-user test in MainParams or FullParams.
            if (Strings.UCase(str) != "OK")
            {
                SolutionHelper.LogErrorAndExit(str, tra, str);
            }

            // AdxReqSrv was set by the *Params method. If the solution connection was not opened
            // there, the server is replaced below.
            RTHelper.AdxReqSrv = AdxReqSrv;

            // Connect to server
            if (_adxAdmSolution == null)
            {
                // MainParams never opens the solution connection, so for MAIN and TEST it is
                // opened here on the runtime server, and the helper's request server is replaced
                // by this new server object.
                var server = ServerProvider.GetServer(_xmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername").InnerText, Cfg);
                _adxAdmSolution = ConnectAdxAdmin(server);
                RTHelper.AdxReqSrv = server;
            }

            RTHelper.AdxAdmSolution = _adxAdmSolution;

            // With manual database configuration, no connection to the database server is opened
            // and the helper's database admin stays unset.
            if (!_adxSolution.ComponentDatabase.GetBoolValue("component.database.manualconf"))
            {
                // Connect to server DB
                if (_adxAdmAdxDatabase == null)
                {
                    //DB server IP in solution file
                    var server = ServerProvider.GetServer(_adxSolution.ComponentDatabase.ServerName, Cfg);
                    // The database server name comes from the solution's database component, not
                    // from the runtime descriptor.
                    _adxAdmAdxDatabase = ConnectAdxAdmin(server);
                }

                RTHelper.AdxAdmAdxDatabase = _adxAdmAdxDatabase;
            }

            // Connect to server as registered in adxinstalls.xml
            if (_adxAdmAdxInstall == null)
            {
                // Each *Params method has already opened this connection, so this branch only
                // covers a run where it is still unset.
                var server = ServerProvider.GetServer(_xmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername").InnerText, Cfg);
                _adxAdmAdxInstall = ConnectAdxAdmin(server);
            }

            // The descriptors and the solution are handed over last, after all connections are set
            // on the helper.
            RTHelper.AdxAdmAdxInstall = _adxAdmAdxInstall;
            RTHelper.XmlComposantRuntime = _xmlComposantRuntime;
            RTHelper.XmlComposantApplication = _xmlComposantApplication;
            RTHelper.AdxSolution = _adxSolution;

            // Create a directory for this runtime
            string tempDir = ResourceHelper.GetTempDirectory(Cfg) + Config.LocalPlatformSep + "Components" + Config.LocalPlatformSep + RTHelper.AdxServer + "_" + RTHelper.AdxRuntimeName + "_" + RTHelper.AdxRuntimeType;
            // The folder is named from the server, the runtime name and the type, for example
            // "srv1_RT1_main" under the temp folder's Components directory. An existing folder is
            // deleted with all its content, so each run starts empty.
            if (!Directory.Exists(tempDir))
            {
                Directory.CreateDirectory(tempDir);
            }
            else
            {
                Directory.Delete(tempDir, recursive: true);
                Directory.CreateDirectory(tempDir);
            }

            // Always true after the fresh creation above, so a "Scripts" subfolder is created on
            // every run.
            if (!Directory.Exists(tempDir + Config.LocalPlatformSep + "Scripts"))
            {
                Directory.CreateDirectory(tempDir + Config.LocalPlatformSep + "Scripts");
            }

            tra.Info("---------------------------------------------------------------------");
            tra.Info($"Contoso Runtime {RTHelper.AdxRuntimeName} setup {DateTime.Now}");
            tra.Info("---------------------------------------------------------------------");
            if (!RTHelper.DropSolution)
            {
                // The type is lower case after the *Params methods, so it is upper-cased here
                // before matching.
                switch (RTHelper.AdxRuntimeType?.ToUpper())
                {
                    case "MAIN":
                        tra.Info($"Starting MAIN Runtime server configuration {RTHelper.AdxRuntimeName}");
                        break;
                    case "TEST":
                        tra.Info("Starting TEST main Runtime server configuration");
                        break;
                    case "FULL":
                        tra.Info("Starting additional FULL Runtime server configuration");
                        break;
                }

                OutPut("");
                OutPut("*--- Contoso Runtime server setup ---*");
            }
            else
            {
                tra.Info($"Starting runtime {RTHelper.AdxRuntimeName} deletion");
                OutPut("");
                OutPut("*--- Contoso Runtime server deletion ---*");
            }

            // MAIN and TEST keep their files on the runtime server itself. FULL uses the solution
            // folder server resolved in FullParams.
            switch (RTHelper.AdxRuntimeType?.ToUpper())
            {
                case "MAIN":
                case "TEST":
                    // For MAIN and TEST the folder server takes the server object from MainParams,
                    // not the one Main may have created for the solution connection.
                    RTHelper.FldServer = RTHelper.AdxServer;
                    RTHelper.FLdPlatform = RTHelper.AdxPlatform;
                    RTHelper.FldReqSrv = AdxReqSrv;
                    break;
                default:
                    // FULL and drop keep the folder server resolved in FullParams or DropParams.
                    RTHelper.FldReqSrv = FldReqSrv;
                    break;
            }

            // With NoCr, the "Ok" line after the step shows that the step finished.
            OutPut("Reading AdxInstalls on " + RTHelper.AdxServer + "...", NoCr);

            str = RTHelper.ReadAdxInstallsXML();
            tra.Info("Information from adxinstalls.xml retrieved.");
            OutPut("Ok");

            if (RTHelper.DropSolution)
            {
                if (RTHelper.DropSolution)
                {
                    OutPut("Runtime deletion.");
                }
            }
            else
            {
                // Only logged here; the ACTIVE case itself is handled after the update flag is
                // set.
                if (Strings.UCase(_xmlComposantRuntime.SelectSingleNode("/module/component.runtime.installstatus").InnerText) == "ACTIVE")
                {
                    tra.Info("Runtime server reconfiguration.");
                }
            }

            // Check if migration mode
            RTHelper.BUpdate = Strings.UCase(_xmlComposantRuntime.SelectSingleNode("/module/component.runtime.installstatus").InnerText) == "UPDATE";
            // The flag comes from the same installstatus value that WarningSqlScripts tests before
            // it offers update scripts.
            if (RTHelper.BUpdate)
            {
                OutPut("Runtime update.");
            }

            // An ACTIVE runtime is marked in adxinstalls.xml before reconfiguration starts.
            if (Strings.UCase(_xmlComposantRuntime.SelectSingleNode("/module/component.runtime.installstatus").InnerText) == "ACTIVE")
            {
                OutPut("Runtime update.");
                // update: true marks the entry before reconfiguration; the final write after
                // configuration uses update: false.
                str = RTHelper.UpdateAdxInstallsXml(update: true);
                if (Strings.UCase(str) != "OK")
                {
                    SolutionHelper.LogErrorAndExit(str, tra, str);
                }
            }

            OutPut("Reading solution.xml on " + RTHelper.FldServer + "...", NoCr);
            // Needs the folder server set above, because solution.xml is read from there.
            str = RTHelper.ReadSolutionXML();
            if (Strings.UCase(str) != "OK")
            {
                SolutionHelper.LogErrorAndExit(str, tra, str);
            }

            tra.Info("Information from solution.xml retrieved.");
            OutPut("Ok");
            OutPut("Starting configuration from Runtime " + RTHelper.AdxRuntimeName + ", " + RTHelper.AdxServer + " :");
            // The progress file goes into the fresh temp folder, so it never holds steps from an
            // earlier run.
            RTHelper.ProgressFile = tempDir + Config.LocalPlatformSep + "progressfile.xml";

            // adxinstalls.xml and solution.xml are only updated after the runtime configuration
            // succeeds, so a failure leaves both descriptors unchanged.
            str = RTHelper.ConfigureRuntime();
            if (Strings.UCase(str) != "OK")
            {
                SolutionHelper.LogErrorAndExit(str, tra, str);
            }

            // A configured runtime is recorded as "active" and a dropped one as "idle" in the
            // writes below.
            if (!RTHelper.DropSolution)
            {
                RTHelper.Status = "active";
            }
            else
            {
                RTHelper.Status = "idle";
            }

            OutPut("Updating AdxInstalls.xml on " + RTHelper.AdxServer + "...", NoCr);

            // A failure here exits after configuration has succeeded, so the progress steps are
            // all marked as failed first.
            str = RTHelper.UpdateAdxInstallsXml(update: false);
            if (Strings.UCase(str) != "OK")
            {
                // Every progress step is marked "ko" so the progress view shows the whole run as
                // failed before exiting.
                foreach (XmlNode statusNode in RTHelper.Xmlprogress.SelectNodes("/progress/step/status"))
                {
                    // Every "/progress/step/status" node is overwritten, including steps that had
                    // succeeded.
                    statusNode.InnerText = "ko";
                }

                SolutionHelper.LogErrorAndExit(str, tra, str);
            }

            tra.Info("Update of adxinstalls.xml ok.");
            OutPut("Ok");
            OutPut("Updating solution.xml on " + RTHelper.AdxServer + "...", NoCr);

            // Same failure handling as the install registry write, so either failure leaves the
            // progress view fully "ko".
            str = RTHelper.UpdateSolutionXML();
            if (Strings.UCase(str) != "OK")
            {
                foreach (XmlNode statusNode in RTHelper.Xmlprogress.SelectNodes("/progress/step/status"))
                {
                    statusNode.InnerText = "ko";
                }

                SolutionHelper.LogErrorAndExit(str, tra, str);
            }

            tra.Info("Update of solution.xml ok.");
            OutPut("Ok");

            if (bWarning)
            {
                OutPut("Runtime server " + RTHelper.AdxRuntimeName + " setup finished with warnings. Please check trace file.");
                tra.Info("[Warning]");
            }
            else
            {
                OutPut("Runtime server " + RTHelper.AdxRuntimeName + " setup finished.");
                tra.Info("[End]");
            }
        }

        private string MainParams(string adxType)
        {
            // "main" is the fallback type. Main passes "main" or "test", so the fallback is only
            // used for an empty argument.
            RTHelper.AdxRuntimeType = "main";
            // Main only passes "main" or "test", so the argument always replaces the fallback set
            // just above.
            if (!string.IsNullOrEmpty(adxType))
            {
                RTHelper.AdxRuntimeType = adxType;
            }

            string serverName = _xmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername")?.InnerText;
            RTHelper.AdxServer = serverName;
            // Connects with the credentials stored for the server; a failure throws out of Main
            // and reaches LaunchConfigurator's handler.
            AdxReqSrv = ServerProvider.GetServer(serverName, Cfg);
            _adxAdmAdxInstall = ConnectAdxAdmin(AdxReqSrv);

            // The platform comes from the live connection, and the helper later uses it as the
            // folder platform too.
            RTHelper.AdxPlatform = _adxAdmAdxInstall.Platform;
            RTHelper.AdxRuntimeName = _xmlComposantRuntime.SelectSingleNode("/module").Attributes["name"].InnerText;
            RTHelper.AdxRuntimePort = _xmlComposantRuntime.SelectSingleNode("/module/runtime.adxd.adxport")?.InnerText;
            RTHelper.AdxServiceUsr = _xmlComposantRuntime.SelectSingleNode("/module/runtime.login.adxserviceusr")?.InnerText;
            // The stored service password is decrypted before it is used for the test connection.
            RTHelper.AdxServicePwd = AdxServer.DecryptPasswd(_xmlComposantRuntime.SelectSingleNode("/module/runtime.login.adxservicepwd")?.InnerText);
            // The service-user test runs only when a user is set and AreNotEqualsIC finds it
            // different from "localsystem".
            if (!string.IsNullOrEmpty(RTHelper.AdxServiceUsr) && SolutionHelper.AreNotEqualsIC(RTHelper.AdxServiceUsr, "localsystem"))
            {
                try
                {
                    // This opens a connection as the service user only to check the credentials,
                    // and disposes it at once.
                    using (ClientBuilder.NewAdxAdmin(AdxReqSrv.GetHostName(), AdxReqSrv.GetPort(), RTHelper.AdxServiceUsr, RTHelper.AdxServicePwd, Cfg))
                    {
                    }
                }
                catch (Exception e)
                {
                    tra.Info("! - Error while testing connection to server with user associated to runtime service.");
                    // The exception message becomes the result string, and Main passes it to
                    // LogErrorAndExit as both code and text.
                    return e.Message;
                }

                // This reconnects the install admin after the check, and a failure string is
                // returned as the error code.
                string connectResult = _adxAdmAdxInstall.Connect();
                // Any status other than the OK response ends the setup with that status as the
                // error.
                if (connectResult != AdxServer.CST_RESPONSE_OK)
                {
                    tra.Info("! - Error while testing connection to server with user associated to runtime service.");
                    return connectResult;
                }
            }

            // Copies the remaining runtime settings from the descriptor; a missing element leaves
            // the property null.
            RTHelper.SolutionName = _adxSolution.Name;
            RTHelper.AdxSerialPath = _xmlComposantRuntime.SelectSingleNode("/module/runtime.adxd.adxserialpath")?.InnerText;
            RTHelper.DbHome = _xmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.dbhome")?.InnerText;
            RTHelper.DbLinkODBCName = _xmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.dblink")?.InnerText;
            RTHelper.HttpHostPublic = _xmlComposantRuntime.SelectSingleNode("/module/runtime.http.hostnamepublic")?.InnerText;
            RTHelper.HttpPortPublic = _xmlComposantRuntime.SelectSingleNode("/module/runtime.http.portpublic")?.InnerText;
            // The four log, trace and web settings are always reset to empty for a MAIN or TEST
            // configuration.
            RTHelper.AdxdLog = "";
            RTHelper.AdxdTra = "";
            RTHelper.AdxTra = "";
            RTHelper.WebHome = "";
            return "OK";
        }

        private string FullParams()
        {
            // Like MainParams, but the name is read with GetAttribute, which gives an empty string
            // when the attribute is missing. The serial path is left empty, and a separate
            // solution folder connection is opened.
            RTHelper.AdxRuntimeType = "full";
            RTHelper.AdxServer = _xmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername").InnerText;
            AdxReqSrv = ServerProvider.GetServer(RTHelper.AdxServer, Cfg);
            _adxAdmAdxInstall = ConnectAdxAdmin(AdxReqSrv);

            RTHelper.AdxPlatform = _adxAdmAdxInstall.Platform;
            // Read from the document element, which for this descriptor is the "/module" root.
            RTHelper.AdxRuntimeName = _xmlComposantRuntime.DocumentElement.GetAttribute("name");
            RTHelper.AdxRuntimePort = _xmlComposantRuntime.SelectSingleNode("/module/runtime.adxd.adxport")?.InnerText;
            RTHelper.AdxServiceUsr = _xmlComposantRuntime.SelectSingleNode("/module/runtime.login.adxserviceusr")?.InnerText;
            RTHelper.AdxServicePwd = AdxServer.DecryptPasswd(_xmlComposantRuntime.SelectSingleNode("/module/runtime.login.adxservicepwd")?.InnerText);
            // Unlike MainParams, there is no empty check here, so an empty service user is also
            // tested.
            if (SolutionHelper.AreNotEqualsIC(RTHelper.AdxServiceUsr, "localsystem"))
            {
                IAdxAdmin adm;
                try
                {
                    // The test connection must be closed on every path after this point.
                    adm = ClientBuilder.NewAdxAdmin(AdxReqSrv.GetHostName(), AdxReqSrv.GetPort(), RTHelper.AdxServiceUsr, RTHelper.AdxServicePwd, Cfg);
                }
                catch (Exception e)
                {
                    tra.Info("! - Error while testing connection to server with user associated to runtime service.");
                    return e.Message;
                }

                string connectResult = _adxAdmAdxInstall.Connect();
                if (connectResult != AdxServer.CST_RESPONSE_OK)
                {
                    adm.Close();
                    tra.Info("! - Error while testing connection to server with user associated to runtime service.");
                    return connectResult;
                }

                adm.Close();
            }

            RTHelper.SolutionName = _adxSolution.Name;
            RTHelper.AdxSerialPath = "";
            // The folder server is read from the same servername element as the runtime server,
            // but it gets its own server object and connection.
            RTHelper.FldServer = _xmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername")?.InnerText;
            FldReqSrv = ServerProvider.GetServer(RTHelper.FldServer, Cfg);
            _adxAdmSolution = ConnectAdxAdmin(FldReqSrv);
            // The platform comes from the server description, while the runtime platform above
            // comes from the live connection.
            RTHelper.FLdPlatform = FldReqSrv.Platform;
            RTHelper.DbHome = _xmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.dbhome")?.InnerText;
            RTHelper.DbLinkODBCName = _xmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.dblink")?.InnerText;
            RTHelper.HttpHostPublic = _xmlComposantRuntime.SelectSingleNode("/module/runtime.http.hostnamepublic")?.InnerText;
            RTHelper.HttpPortPublic = _xmlComposantRuntime.SelectSingleNode("/module/runtime.http.portpublic")?.InnerText;
            RTHelper.AdxdLog = "";
            RTHelper.AdxdTra = "";
            RTHelper.AdxTra = "";
            RTHelper.WebHome = "";
            return "OK";
        }

        private string DropParams()
        {
            // Sets only what a drop needs: the server, name, solution, folder server and service
            // credentials. Port, ODBC and HTTP settings stay unset.
            RTHelper.AdxServer = _xmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername").InnerText;
            AdxReqSrv = ServerProvider.GetServer(RTHelper.AdxServer, Cfg);
            _adxAdmAdxInstall = ConnectAdxAdmin(AdxReqSrv);

            // As in the other *Params methods, the platform comes from the live install connection
            // opened just above.
            RTHelper.AdxPlatform = _adxAdmAdxInstall.Platform;
            RTHelper.AdxRuntimeName = _xmlComposantRuntime.DocumentElement.GetAttribute("name");
            RTHelper.SolutionName = _adxSolution.Name;
            RTHelper.FldServer = _xmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername").InnerText;
            FldReqSrv = ServerProvider.GetServer(RTHelper.FldServer, Cfg);
            _adxAdmSolution = ConnectAdxAdmin(FldReqSrv);
            RTHelper.FLdPlatform = FldReqSrv.Platform;
            // Drop reads these nodes without null guards, so a missing node throws and is reported
            // as an incorrect parameter.
            RTHelper.AdxServiceUsr = _xmlComposantRuntime.SelectSingleNode("/module/runtime.login.adxserviceusr").InnerText;
            RTHelper.AdxServicePwd = AdxServer.DecryptPasswd(_xmlComposantRuntime.SelectSingleNode("/module/runtime.login.adxservicepwd").InnerText);
            return "OK";
        }

        private IAdxAdmin ConnectAdxAdmin(IServer adxReqSrv)
        {
            // Opens a client with the credentials stored for the server. Every caller keeps the
            // returned connection in a field that LaunchConfigurator closes.
            IAdxAdmin adxAdmin = null;
            try
            {
                // Construction failures are logged and rethrown. A failed Connect closes the
                // client and throws, so callers always get a connected admin.
                adxAdmin = ClientBuilder.NewAdxAdmin(adxReqSrv.GetHostName(), adxReqSrv.GetPort(), adxReqSrv.GetUser(), adxReqSrv.GetPwd(), Cfg);
            }
            catch (Exception e)
            {
                tra.Error(_txtHelper.GetText("errCantOpenServer"));
                tra.Error(adxReqSrv.GetHostName());
                tra.Error(e);
                throw;
            }

            // Connect is called only when the new client is not yet connected.
            if (!adxAdmin.IsServerConnected())
            {
                string connectResult = adxAdmin.Connect();
                if (connectResult != AdxServer.CST_RESPONSE_OK)
                {
                    adxAdmin.Close();
                    tra.Error(_txtHelper.GetText("errCantOpenServer") + "  " + adxReqSrv.GetHostName() + " : " + connectResult);
                    // The exception has no message; the host and the connect status are already in
                    // the trace.
                    throw new ApplicationException();
                }
            }

            return adxAdmin;
        }

        private string Progression()
        {
            return "OK";
        }

        private void OutPut(string txt, string CR_LF = "")
        {
            // /S silences only this console-style output; direct tra calls elsewhere still log.
            if (_silentMode)
            {
                return;
            }

            // Both modes log the same way, and any other line-end value is silently ignored.
            switch (CR_LF)
            {
                case NoCr:
                    tra.Info(txt);
                    break;
                case "":
                    tra.Info(txt);
                    break;
            }
        }
    }
}
