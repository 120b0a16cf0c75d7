/*
 * The partial Launcher class turns command-line switches into solution operations. Each switch is
 * a write-only property whose setter does the work as soon as the parser assigns it. The export
 * and remote-import setters split a semicolon-separated list of key=value presets, load the target
 * solution, and require its runtime, database and application components to be ACTIVE. They then
 * run a FolderConfigurator through MonitorConfigurator, and remote import follows with an
 * ApplicationConfigurator. LoadSolution reads a source solution from another host by downloading
 * its solution.xml, and the openedSolution field carries an already loaded target between these
 * flows.
 */
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Launcher;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Solution.Configurators;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using static BeldeLix.Console.Comm.CommCST;

namespace BeldeLix.Console.Solution
{
    /// <summary>
    /// Solution Launcher
    /// </summary>
    public partial class Launcher : CLauncherBase
    {
        /// <summary>
        /// Module solution
        /// </summary>
        private ModuleSolution _moduleSolution;

        /// <summary>
        /// Solution controller
        /// </summary>
        private SolutionCtrl _solutionCTRL;

        /// <summary>
        /// Tell if the module was initiated
        /// </summary>
        private bool _bmoduleInit;

        /// <summary>
        /// Try count.
        /// </summary>
        private int tryCount;

        /// <summary>
        /// Set true to display advanced features
        /// </summary>
        private bool displayAdvancedFeatures = false;

        /// <summary>
        /// The solution opened for ONLY one operation 
        /// </summary>
        private IAdxSolution openedSolution;


        /// <summary>
        /// Configuration file Name with .conf extension
        /// </summary>
        public override string ConfigName { get { return CST_MODULE_NAME; } }

        /// <summary>
        /// Command line preset solution name
        /// </summary>
        [CommandLineSwitch("solution", "Set working solution")]
        [CommandLineAlias("S")]
        public string SolutionName { get; set; }

        /// <summary>
        /// Command line preset main server
        /// </summary>
        [CommandLineSwitch("host", "Main host of working solution")]
        [CommandLineAlias("H")]
        public string SolutionMainHost { get; set; }

        /// <summary>
        /// Command line preset db server
        /// </summary>
        [CommandLineSwitch("dbhost", "Database host of working solution")]
        [CommandLineAlias("B")]
        public string SolutionDatabaseHost { get; set; }
        #region Command switches methods

        /// <summary>
        /// Command line configure database switch
        /// </summary>
        [CommandLineSwitch("database", "Configure database")]
        [CommandLineAlias("D")]
        public int DatabaseFlag
        {
            // Assigning the switch value starts database configuration at once, passing the parsed
            // integer through unchanged with true as the second argument; nothing is stored.
            set
            {
                ConfigureDatabase(value, true);
            }
        }

        /// <summary>
        /// Command line generate configure script switch
        /// </summary>
        [CommandLineSwitch("generatescript", "Generate script to configure database, application or runtime")]
        public string GenerateScriptFlag
        {
            // The setter builds a configuration batch script for one component family instead of
            // storing a value. For example, "family=runtime;name=R2;destination=D:\out" splits
            // into three presets, so family becomes "runtime", name "R2" and folder "D:\out".
            // Upper-cased, the family selects the RUNTIME case.
            set
            {
                // The raw value goes through FormatArguments first. A null, empty or
                // whitespace-only result ends the run with the error exit code.
                string args = FormatArguments(value);

                if (string.IsNullOrEmpty(args?.Trim()))
                {
                    ExitWithMessage((int)CST_CONSOLE_RETURN.CST_CONSOLE_EXIT_ERROR, "Null value for GenerateScriptFlag not allowed");
                    // The return keeps the setter from going on to parse and load a solution after
                    // the error exit has been requested.
                    return;
                }

                string family = null;
                string name = null;
                // Unless a destination= preset overrides it, scripts are written to the current
                // user's desktop directory.
                string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
                // Presets are trimmed before matching, and unknown keys are skipped without error.
                // When a key appears twice, the later preset wins because each match reassigns the
                // variable.
                string[] elements = args?.Trim().Split(';');
                if (elements != null)
                {
                    foreach (string preset in elements)
                    {
                        // StartsWith with ignoreCase true and a null culture matches the key in
                        // any letter case. Substring by the key length keeps the value exactly as
                        // typed.
                        if (preset.Trim().StartsWith("family=", true, null))
                        {
                            family = preset.Trim().Substring("family=".Length);
                        }
                        else if (preset.Trim().StartsWith("name=", true, null))
                        {
                            name = preset.Trim().Substring("name=".Length);
                        }
                        else if (preset.Trim().StartsWith("destination=", true, null))
                        {
                            folder = preset.Trim().Substring("destination=".Length);
                        }
                    }
                }

                // The solution is loaded before the family is examined, so a missing or
                // unrecognised family still contacts the host. Such a family then falls through
                // the switch and nothing is generated.
                LoadTargetSolution();
                IAdxSolution solution = LoadSolutionFromHost();
                if (!string.IsNullOrEmpty(family))
                {
                    // Upper-casing makes the family match case-insensitive, so "Database",
                    // "database" and "DATABASE" all reach the same case.
                    switch (family?.ToUpper())
                    {
                        case "DATABASE":
                            GenerateBatchFile(solution, solution.ComponentDatabase, folder, false);
                            return;

                        case "APPLICATION":
                            GenerateBatchFile(solution, solution.ComponentApplication, folder, false);
                            return;

                        case "RUNTIME":
                            IAdxComponent runtime = solution.ComponentRuntimeMain;
                            if (!string.IsNullOrEmpty(name))
                            {
                                // An unknown runtime name makes the lookup return null, and the
                                // coalesce falls back to the main runtime so a script is still
                                // produced.
                                runtime = solution.GetComponentRuntimeMain(name) ?? solution.ComponentRuntimeMain;
                            }
                            GenerateBatchFile(solution, runtime, folder, false);
                            return;

                        case "SQLCERTIFICATE":
                            // The certificate script uses only the destination folder; the loaded
                            // solution is not passed to it.
                            GenerateCertificateBatchFile(folder);
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Command line configure app switch
        /// </summary>
        [CommandLineSwitch("application", "Configure application")]
        [CommandLineAlias("A")]
        public bool ApplicationFlag { set { ConfigureApplication(true); } }

        /// <summary>
        /// Command line create solution switch
        /// </summary>
        [CommandLineSwitch("create", "Create the solution from scratch")]
        [CommandLineAlias("C")]
        public bool CreateFlag { set { ConfigureSolution(); } }

        /// <summary>
        /// Command line log file switch
        /// </summary>
        [CommandLineSwitch("logfile", "Log filename=[filename]")]
        [CommandLineAlias("o")]
        public string Logfile { set { ChangeLogFilename(value); } }

        /// <summary>
        /// Command line prompt switch
        /// </summary>
        [CommandLineSwitch("prompt", "Prompt mode: text mode")]
        [CommandLineAlias("console")]
        public bool Prompt { set { PromptMode(); } }

        /// <summary>
        /// Command line create wizard switch
        /// </summary>
        [CommandLineSwitch("createwizard", "Create new solution Wizard")]
        [CommandLineAlias("W")]
        public bool CreateWizard { set { CreateSolution(); } }

        /// <summary>
        /// Command line configure main switch
        /// </summary>
        [CommandLineSwitch("main", "Configure main runtime")]
        [CommandLineAlias("M")]
        public bool MainFlag { set { ConfigureMain(true); } }

        /// <summary>
        /// Command line configure full switch
        /// </summary>
        [CommandLineSwitch("full", "Configure full runtime")]
        public bool FullFlag { set { ConfigureFull(true); } }

        /// <summary>
        /// Command line export folder
        /// </summary>
        [CommandLineSwitch("export", "Folder export")]
        [CommandLineAlias("E")]
        public string FolderExport
        {
            // The setter parses export presets and runs a folder export from the target solution.
            // Without presets it exports folder SEED into SVG, deletes an existing SVG folder,
            // includes data and runs single-threaded with maxThreads 0.
            set
            {
                string sArgs = FormatArguments(value);

                if (string.IsNullOrEmpty(sArgs?.Trim()))
                {
                    ExitWithMessage((int)CST_CONSOLE_RETURN.CST_CONSOLE_EXIT_ERROR, "Null value for folder is not allowed");
                    return;
                }

                string folder = "SEED";
                string svgFld = "SVG";
                bool nodata = false;
                bool usedbimport = false;
                bool onlyHisto = false;
                bool delsvg = true;
                string runtime = null;
                string runtimeservername = null;
                bool multithreads = false;
                int maxThreads = 0;

                string[] elements = sArgs?.Trim().Split(';');

                if (elements != null)
                {
                    foreach (string preset in elements)
                    {
                        if (preset.Trim().StartsWith("folder=", true, null))
                        {
                            folder = preset.Trim().Substring("folder=".Length);
                        }
                        else if (preset.Trim().StartsWith("svg=", true, null))
                        {
                            svgFld = preset.Trim().Substring("svg=".Length);
                        }
                        else if (preset.Trim().StartsWith("deletesvgfolder=", true, null))
                        {
                            // Boolean presets are true only for the exact text "key=1", ignoring
                            // case. So "deletesvgfolder=0" or "deletesvgfolder=yes" both turn off
                            // the default deletion.
                            delsvg = string.Compare(preset.Trim(), "deletesvgfolder=1", ignoreCase: true) == 0;
                        }
                        else if (preset.Trim().StartsWith("nodata=", true, null))
                        {
                            nodata = string.Compare(preset.Trim(), "nodata=1", ignoreCase: true) == 0;
                        }
                        else if (preset.Trim().StartsWith("usedbimport=", true, null))
                        {
                            // usedbimport=1 also forces nodata to true. Presets are applied in
                            // order, so a later "nodata=0" resets nodata to false while
                            // usedbimport stays true.
                            usedbimport = string.Compare(preset.Trim(), "usedbimport=1", ignoreCase: true) == 0;
                            if (usedbimport)
                            {
                                nodata = true;
                            }
                        }
                        else if (preset.Trim().StartsWith("runtime=", true, null))
                        {
                            runtime = preset.Trim().Substring("runtime=".Length);
                        }
                        else if (preset.Trim().StartsWith("runtimeservername=", true, null))
                        {
                            runtimeservername = preset.Trim().Substring("runtimeservername=".Length);
                        }
                        else if (preset.Trim().StartsWith("multithreads=", true, null))
                        {
                            // A multithreaded export is kept only if the solution allows it. When
                            // openedSolution is already set, CanExportMultiThreaded is asked now.
                            // Otherwise isPostgres stays true and the request passes provisionally
                            // until the check after loading.
                            bool multiThread = string.Compare(preset.Trim(), "multithreads=1", true) == 0;
                            // When no solution is open yet, CanExportMultiThreaded is checked
                            // once the solution has been loaded below.
                            bool isPostgres = true;
                            if (openedSolution != null)
                            {
                                SolutionHelper helper = new SolutionHelper(openedSolution,
                                    SolutionHelper.GetDefaultRuntime(openedSolution)?.ToXml(), _cfgConfig);
                                isPostgres = helper.CanExportMultiThreaded();
                            }
                            multithreads = multiThread && isPostgres;
                        }
                        else if (preset.Trim().StartsWith("maxthreads=", true, null))
                        {
                            string valMaxthreads = preset.Trim().Substring("maxthreads=".Length);
                            if (!string.IsNullOrEmpty(valMaxthreads))
                            {
                                // A value that does not parse leaves maxThreads at 0, because
                                // TryParse sets its out argument to zero on failure.
                                int.TryParse(valMaxthreads, out maxThreads);
                            }
                        }
                    }
                }

                // The target solution is loaded only after all presets are read, so a bad preset
                // never prevents the connection.
                LoadTargetSolution();
                IAdxSolution solution = LoadSolutionFromHost();
                IAdxComponent runtimeMainCfg = SolutionHelper.GetDefaultRuntime(solution);
                // This completes the deferred check from the multithreads preset. It uses the
                // default runtime's XML, and the check happens before any runtime= override is
                // applied.
                if (multithreads && openedSolution == null)
                {
                    SolutionHelper helper = new SolutionHelper(solution, runtimeMainCfg?.ToXml(), _cfgConfig);
                    multithreads = helper.CanExportMultiThreaded();
                }
                if (!string.IsNullOrEmpty(runtime))
                {
                    // The runtime is looked up by name and optional server name. If nothing
                    // matches, the default runtime chosen above is kept.
                    runtimeMainCfg = solution.GetComponentRuntimeMain(runtime, runtimeservername) ?? runtimeMainCfg;
                }

                // All three components must be ACTIVE. Otherwise the run ends with an error that
                // lists each component's status so the failing one can be seen.
                if ((runtimeMainCfg.Status != CAdxComponentStatus.ACTIVE) ||
                    (solution.ComponentDatabase.Status != CAdxComponentStatus.ACTIVE) ||
                    (solution.ComponentApplication.Status != CAdxComponentStatus.ACTIVE))
                {
                    ExitWithMessage((int)CST_CONSOLE_RETURN.CST_CONSOLE_EXIT_ERROR,
                        $"Solution must be configured : RuntimeMain={runtimeMainCfg.Status}  Database={solution.ComponentDatabase.Status}  Application={solution.ComponentApplication.Status}");
                    return;
                }
                string message = string.Concat("Starting Folder Export process from runtime " + runtimeMainCfg.Name + ". ",
                    Config.LocalPlatformBr);
                message = message + "Folder: " + folder + " " + Config.LocalPlatformBr;
                // The Nodata line is left out when usedbimport is set, since nodata was forced to
                // true in that case.
                if (!usedbimport)
                {
                    message += $"  Nodata: {nodata}  {Config.LocalPlatformBr}";
                }

                message += $"  UseDbImport: {usedbimport}  {Config.LocalPlatformBr}";
                message = message + "  SvgDirectory: " + svgFld + " " + Config.LocalPlatformBr;
                message += $"  Delete {svgFld} folder if exist: {delsvg} {Config.LocalPlatformBr}";
                if (!string.IsNullOrEmpty(runtime))
                {
                    message = message + "  Runtime " + (!string.IsNullOrEmpty(runtimeservername) ? runtimeservername + " / " : string.Empty) + runtime + " " + Config.LocalPlatformBr;
                }

                WriteInfoMessage(message);

                // The same solution is passed as both the first and second argument, and
                // CST_EXPORT_FOLDER selects the export operation. onlyHisto is never changed from
                // false by this parser.
                FolderConfigurator configurator = new FolderConfigurator(solution, solution,
                    runtimeMainCfg.ToXml(), FolderConfigurator.CST_EXPORT_FOLDER, usedbimport, nodata, onlyHisto,
                    folder, null, svgFld, delsvg, multithreads, maxThreads, _cfgConfig);
                int res = MonitorConfigurator(configurator);
                // A warning-exit result counts as success alongside Ok. Any other code ends the
                // run with an error naming the folder.
                if ((res != (int)AdxResult.AdxResultOk) && (res != (int)AdxResult.AdxResultWarningExit))
                {
                    string strMessage = "Error during folder Export " + folder + " !";
                    ExitWithMessage((int)CST_CONSOLE_RETURN.CST_CONSOLE_EXIT_ERROR, strMessage);
                    return;
                }

                // The separator is logged only when the export did not end in error.
                WriteInfoMessage("---------------------------------------------------------------------");
            }
        }

        /// <summary>
        /// Command line remote import folder
        /// </summary>
        [CommandLineSwitch("remoteimport", "Remote folder import")]
        [CommandLineAlias("R")]
        public string RemoteImport
        {
            // The setter collects the source connection, the folder names and import options from
            // the presets, then hands everything to ImportRemoteFolder, which does the copying.
            set
            {
                string sArgs = FormatArguments(value);

                if (string.IsNullOrEmpty(sArgs?.Trim()))
                {
                    ExitWithMessage((int)CST_CONSOLE_RETURN.CST_CONSOLE_EXIT_ERROR, "Null value for folder is not allowed");
                    return;
                }
                string[] elements = sArgs?.Trim().Split(';');

                // The target solution is loaded before the presets are read, so connection
                // problems with the target surface first.
                LoadTargetSolution();
                LoadSolutionFromHost();

                string sourceSolutionName = null;
                string sourceport = null;
                string sourceServerName = null;
                string sourceUser = null;
                string sourcePassword = null;
                string sourceConfigPath = null;
                string sourceFldName = null;
                string targetFolder = null;
                string targetSvgName = "SVG";
                // Defaults are filegroups on with the CommCST data and index sizes, user ADMIN
                // with an empty password, and reference and copy folder X3. Data, database import,
                // SVG deletion, history-only and multithreading all start off.
                ImportOptions importOptions = new ImportOptions
                {
                    UseSqlFilegroups = true,
                    SizeData = CommCST.SizeData,
                    SizeIdx = CommCST.SizeIndex,
                    SafeX3Usr = "ADMIN",
                    SafeX3Pwd = string.Empty,
                    ReferenceFolder = "X3",
                    CopyFolder = "X3",
                    Nodata = false,
                    UseDbImport = false,
                    DelSvg = false,
                    SizeFromSrf = false,
                    OnlyHisto = false,
                    MultiThreadsMode = false,
                    MaxNumberOfThreads = 0
                };

                if (elements != null)
                {
                    foreach (string preset in elements)
                    {
                        // The first six keys are tested with separate if statements, and the
                        // else-if chain starts at sourceconfigpath. Because the key prefixes all
                        // differ, each preset still sets at most one value.
                        if (preset.Trim().StartsWith("sourcesolutionname=", true, null))
                        {
                            sourceSolutionName = preset.Trim().Substring("sourcesolutionname=".Length);
                        }

                        if (preset.Trim().StartsWith("sourceservername=", true, null))
                        {
                            sourceServerName = preset.Trim().Substring("sourceservername=".Length);
                        }

                        if (preset.Trim().StartsWith("sourceuser=", true, null))
                        {
                            sourceUser = preset.Trim().Substring("sourceuser=".Length);
                        }

                        if (preset.Trim().StartsWith("sourcepassword=", true, null))
                        {
                            sourcePassword = preset.Trim().Substring("sourcepassword=".Length);
                        }

                        if (preset.Trim().StartsWith("sourceport=", true, null))
                        {
                            sourceport = preset.Trim().Substring("sourceport=".Length);
                        }

                        if (preset.Trim().StartsWith("sourceconfigpath=", true, null))
                        {
                            sourceConfigPath = preset.Trim().Substring("sourceconfigpath=".Length);
                        }
                        else if (preset.Trim().StartsWith("sourcefolder=", true, null))
                        {
                            sourceFldName = preset.Trim().Substring("sourcefolder=".Length);
                        }
                        else if (preset.Trim().StartsWith("sourcesvg=", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // An empty sourcesvg value is replaced by "SVG" followed by the
                            // current local time in yyyyMMddHHmm form, twelve digits. Repeated
                            // runs in different minutes therefore get distinct names.
                            targetSvgName = preset.Trim().Substring("sourcesvg=".Length);
                            if (string.IsNullOrEmpty(targetSvgName))
                            {
                                targetSvgName = "SVG" + DateTime.Now.ToString("yyyyMMddHHmm");
                            }
                        }
                        else if (preset.Trim().StartsWith("sourcetransferhistfolder=", StringComparison.InvariantCultureIgnoreCase))
                        {
                            string transfHistFldName = preset.Trim().Substring("sourcetransferhistfolder=".Length);
                            // FolderHistoName is set only for a non-empty value, so
                            // "sourcetransferhistfolder=" alone leaves the option unchanged.
                            if (!string.IsNullOrEmpty(transfHistFldName))
                            {
                                importOptions.FolderHistoName = transfHistFldName;
                            }
                        }
                        else if (preset.Trim().StartsWith("targetfolder=", StringComparison.InvariantCultureIgnoreCase))
                        {
                            targetFolder = preset.Trim().Substring("targetfolder=".Length);
                        }
                        else if (preset.Trim().StartsWith("nodata=", StringComparison.InvariantCultureIgnoreCase))
                        {
                            importOptions.Nodata = string.Compare(preset.Trim(), "nodata=1", true) == 0;
                        }
                        else if (preset.Trim().StartsWith("usegrp=", StringComparison.InvariantCultureIgnoreCase))
                        {
                            importOptions.UseSqlFilegroups = string.Compare(preset.Trim(), "usegrp=1", true) == 0;
                        }
                        else if (preset.Trim().StartsWith("data=", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Data and index sizes replace the defaults only when the text parses
                            // as an integer. For example, "data=abc" keeps CommCST.SizeData.
                            if (int.TryParse(preset.Trim().Substring("data=".Length), out int sizedata))
                            {
                                importOptions.SizeData = sizedata;
                            }
                        }
                        else if (preset.Trim().StartsWith("index=", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (int.TryParse(preset.Trim().Substring("index=".Length), out int sizeidx))
                            {
                                importOptions.SizeIdx = sizeidx;
                            }
                        }
                        else if (preset.Trim().StartsWith("usedbimport=", StringComparison.InvariantCultureIgnoreCase))
                        {
                            importOptions.UseDbImport = string.Compare(preset.Trim(), "usedbimport=1", true) == 0;
                        }
                    }
                }

                // Source connection details and folder names travel as separate arguments, while
                // all import switches travel together in importOptions.
                ImportRemoteFolder(sourceSolutionName, sourceport, sourceUser, sourcePassword,
                    sourceServerName, sourceConfigPath, sourceFldName, targetSvgName,
                    targetFolder, importOptions);
            }
        }

        /// <summary>
        /// Import the remote folder
        /// </summary>
        /// <param name="sourceSolutionName">The source solution name</param>
        /// <param name="sourceport">The source solution port</param>
        /// <param name="sourceUser">The user name to connect to the source solution</param>
        /// <param name="sourcePassword">The password to connect to the source solution</param>
        /// <param name="sourceServerName">The source solution server name</param>
        /// <param name="sourceConfigPath">The source solution configuration path</param>
        /// <param name="sourceFldName">The source folder name to import</param>
        /// <param name="targetSvgName">The name of the svg data import folder to check</param>
        /// <param name="targetFolder">The name of the target folder to import</param>
        /// <param name="importOptions">All options for import</param>
        private void ImportRemoteFolder(string sourceSolutionName,
                                        string sourceport,
                                        string sourceUser,
                                        string sourcePassword,
                                        string sourceServerName,
                                        string sourceConfigPath,
                                        string sourceFldName,
                                        string targetSvgName,
                                        string targetFolder,
                                        ImportOptions importOptions)
        {
            // Without targetfolder=, the imported folder keeps the source folder's name. For
            // example, sourcefolder=DEMO gives svgFld DEMO.
            string svgFld = targetFolder;
            if (string.IsNullOrEmpty(svgFld))
            {
                svgFld = sourceFldName;
            }

            // For remote import, SVG deletion is fixed on and the import runs single-threaded with
            // maxThreads 0. No preset changes these values.
            bool delsvg = true;
            int maxThreads = 0;
            bool multithreads = false;
            // The start time is taken before any connection work, so the logged duration includes
            // host waits and both configurator runs.
            DateTime startDate = DateTime.Now;

            string message = "Starting copy remote folder process. " + Config.LocalPlatformBr;
            message = message + "  Source serverName: " + sourceServerName + " " + Config.LocalPlatformBr;
            message = message + "  Source User: " + sourceUser + " " + Config.LocalPlatformBr;
            // Both passwords are logged only as <hidden>, never as their values.
            message = message + "  Source Password: <hidden> " + Config.LocalPlatformBr;
            message = message + "  Source Port: " + sourceport + " " + Config.LocalPlatformBr;
            message = message + "  Source ConfigPath: " + sourceConfigPath + " " + Config.LocalPlatformBr;
            message = message + "  Source solution: " + sourceSolutionName + " " + Config.LocalPlatformBr;
            message = message + "  Source folder: " + sourceFldName + " " + Config.LocalPlatformBr;
            message = message + "  Source FolderHistoName: " + importOptions.FolderHistoName + " " + Config.LocalPlatformBr;
            message = message + "  Target serverName: " + SolutionMainHost + " " + Config.LocalPlatformBr;
            if (!string.IsNullOrEmpty(svgFld))
            {
                message = message + "  Target folder: " + svgFld + " " + Config.LocalPlatformBr;
            }

            if (!string.IsNullOrEmpty(targetSvgName))
            {
                message = message + "  SvgName: " + targetSvgName + " " + Config.LocalPlatformBr;
            }

            message += $"  Nodata: {importOptions.Nodata}  {Config.LocalPlatformBr}";
            message += $"  UseFileGroups: {importOptions.UseSqlFilegroups}  {Config.LocalPlatformBr}";
            if (importOptions.UseSqlFilegroups)
            {
                if (!string.IsNullOrEmpty(importOptions.SizeData.ToString()))
                {
                    message += $"  SizeData: {importOptions.SizeData} {Config.LocalPlatformBr}";
                }

                if (!string.IsNullOrEmpty(importOptions.SizeIdx.ToString()))
                {
                    message += $"  SizeIdx: {importOptions.SizeIdx} {Config.LocalPlatformBr}";
                }
            }

            if (!string.IsNullOrEmpty(importOptions.SafeX3Usr))
            {
                message = message + "  AdxUsr: " + importOptions.SafeX3Usr + " " + Config.LocalPlatformBr;
            }

            if (!string.IsNullOrEmpty(importOptions.SafeX3Pwd))
            {
                message = message + "  AdxPwd: <hidden> " + Config.LocalPlatformBr;
            }

            if (!string.IsNullOrEmpty(importOptions.ReferenceFolder))
            {
                message = message + "  ReferenceFolder: " + importOptions.ReferenceFolder + " " + Config.LocalPlatformBr;
            }

            if (importOptions.UseDbImport)
            {
                message += $"  Use BulkCopy: {importOptions.UseDbImport} {Config.LocalPlatformBr}";
            }

            if (!string.IsNullOrEmpty(importOptions.Runtime))
            {
                message = message + "Runtime=" + importOptions.Runtime + Config.LocalPlatformBr;
            }

            if (!string.IsNullOrEmpty(importOptions.RuntimeServername))
            {
                message = message + "Runtime server=" + importOptions.RuntimeServername + Config.LocalPlatformBr;
            }
            WriteInfoMessage(message);

            IAdxComponent runtimeMainCfg;
            // When no solution is open yet, the target is loaded and kept in openedSolution for
            // the rest of the method. The ACTIVE check on runtime, database and application runs
            // only in this branch.
            if (openedSolution == null)
            {
                LoadTargetSolution();
                openedSolution = LoadSolutionFromHost();

                runtimeMainCfg = SolutionHelper.GetDefaultRuntime(openedSolution);
                if (!string.IsNullOrEmpty(importOptions.Runtime))
                {
                    runtimeMainCfg = openedSolution.GetComponentRuntimeMain(importOptions.Runtime, importOptions.RuntimeServername) ?? runtimeMainCfg;
                }
                if ((runtimeMainCfg.Status != CAdxComponentStatus.ACTIVE) ||
                    (openedSolution.ComponentDatabase.Status != CAdxComponentStatus.ACTIVE) ||
                    (openedSolution.ComponentApplication.Status != CAdxComponentStatus.ACTIVE))
                {
                    ExitWithMessage((int)CST_CONSOLE_RETURN.CST_CONSOLE_EXIT_ERROR,
                        $"Solution must be configured : RuntimeMain={runtimeMainCfg.Status}  Database={openedSolution.ComponentDatabase.Status}  Application={openedSolution.ComponentApplication.Status}");
                    return;
                }
            }
            else
            {
                // With a solution already open, the same default-runtime choice and optional
                // named-runtime override are made, but the component status check is skipped.
                runtimeMainCfg = SolutionHelper.GetDefaultRuntime(openedSolution);
                if (!string.IsNullOrEmpty(importOptions.Runtime))
                {
                    runtimeMainCfg = openedSolution.GetComponentRuntimeMain(importOptions.Runtime, importOptions.RuntimeServername) ?? runtimeMainCfg;
                }
            }

            // The source solution comes from the remote host's solution.xml through LoadSolution,
            // which may retry the connection for up to two minutes.
            IAdxSolution sourcesolution = LoadSolution(sourceServerName, sourceport, sourceConfigPath,
                                                       sourceUser, sourcePassword, sourceSolutionName);

            // histoFolderName is empty when no history folder was given. Otherwise it is the
            // target folder name if that differs from the source, or else the given history name.
            // For example, source DEMO, target DEMO2 and history HIST give DEMO2, while no target
            // gives HIST.
            string histoFolderName = string.IsNullOrEmpty(importOptions.FolderHistoName) ? "" : importOptions.FolderHistoName;
            if (!string.IsNullOrEmpty(importOptions.FolderHistoName))
            {
                histoFolderName = (svgFld != sourceFldName) ? svgFld : importOptions.FolderHistoName;
            }

            // Import SVG folder
            FolderConfigurator configurator = new FolderConfigurator(sourcesolution, openedSolution,
                                                  runtimeMainCfg.ToXml(),
                                                  FolderConfigurator.CST_REMOTEIMPORT_OR_DUP_FOLDER,
                                                  importOptions.UseDbImport,
                                                  importOptions.Nodata,
                                                  compressData: false,
                                                  sourceFldName,
                                                  importOptions.FolderHistoName,
                                                  svgFld,
                                                  histoFolderName,
                                                  targetSvgName,
                                                  delsvg, multithreads, maxThreads, _cfgConfig);

            int res = MonitorConfigurator(configurator);
            // As in export, a warning-exit result from the folder copy counts as success, and any
            // other non-Ok code stops the import before the application step.
            if ((res != (int)AdxResult.AdxResultOk) && (res != (int)AdxResult.AdxResultWarningExit))
            {
                string strMessage = "Error during RemoteImport, folder " + sourceFldName + ", from " + sourceServerName + ", solution " + sourceSolutionName;
                ExitWithMessage((int)CST_CONSOLE_RETURN.CST_CONSOLE_EXIT_ERROR, strMessage);
                return;
            }

            // The application configurator receives a positional argument list. The flags come
            // first and the values follow in a fixed order, so adding or moving an entry shifts
            // the meaning of every later one.
            List<string> args = new List<string>();

            // /M is added first, and only when the target database component has its manualconf
            // boolean set.
            if (openedSolution.ComponentDatabase.GetBoolValue("component.database.manualconf"))
            {
                args.Add("/M");
            }

            // /IMPFLD is always present. /NOSVGDATA and /USEDBIMP follow only when their options
            // are on.
            args.Add("/IMPFLD");
            if (importOptions.Nodata)
            {
                args.Add("/NOSVGDATA");
            }

            if (importOptions.UseDbImport)
            {
                args.Add("/USEDBIMP");
            }

            // targetFolder
            args.Add(svgFld);

            // svg folder name where export has been done
            args.Add(targetSvgName);

            // delete SVG folder
            args.Add(bool.FalseString);

            // redo file groups
            args.Add(importOptions.SizeData.ToString());
            // The index size follows the data size, and both are passed as integer text. Then "2"
            // is added when filegroups are used and "1" when they are not.
            args.Add(importOptions.SizeIdx.ToString());
            args.Add(importOptions.UseSqlFilegroups ? "2" : "1");

            // for user
            args.Add(importOptions.SafeX3Usr);

            // for password
            args.Add(importOptions.SafeX3Pwd);

            // folder containing shortcuts
            args.Add(importOptions.ReferenceFolder);

            // folder containing GUID copies
            args.Add(importOptions.CopyFolder);

            // Use the same folder with different process stages
            args.Add(svgFld);
            // The target folder is followed by the history folder name derived above, which may be
            // an empty string.
            args.Add(histoFolderName);

            // no data
            args.Add(bool.FalseString);

            // no version control
            args.Add(bool.FalseString);

            // multithreads
            args.Add(multithreads.ToString());

            // max threads
            args.Add(maxThreads.ToString());

            // The application step runs on the target solution's application component with the
            // same runtime chosen for the folder copy, plus the solution controller.
            ApplicationConfigurator configuratorApp = new ApplicationConfigurator(openedSolution, openedSolution.ComponentApplication.ToXml(),
                                                          runtimeMainCfg.ToXml(), args.ToArray(), _solutionCTRL, _cfgConfig);

            res = MonitorConfigurator(configuratorApp);
            // Unlike the folder copy, this step accepts only Ok, so a warning-exit result here
            // ends the run with an error.
            if (res != (int)AdxResult.AdxResultOk)
            {
                string strMessage = "Error during RemoteImport, folder " + sourceFldName + ", from " + sourceServerName + ", solution " + sourceSolutionName;
                ExitWithMessage((int)CST_CONSOLE_RETURN.CST_CONSOLE_EXIT_ERROR, strMessage);
                return;
            }

            // The duration covers the whole method, including connection retries and both
            // configurator runs, and it is logged as a TimeSpan string.
            DateTime endDate = DateTime.Now;
            TimeSpan duration = endDate.Subtract(startDate);

            WriteInfoMessage("Remote import process finished in  " + duration.ToString());
            WriteInfoMessage("---------------------------------------------------------------------");
        }

        /// <summary>
        /// Load solution from remote .XML config file
        /// </summary>
        /// <param name="hostname">The host name of remote server</param>
        /// <param name="port">The port, usually 1818</param>
        /// <param name="configPath">The configuration path, usually c:\\lornetro\\A3\\conf\\</param>
        /// <param name="user">The user name to connect to server</param>
        /// <param name="password">The password to connect to server</param>
        /// <param name="sourceSolutionName">The solution name</param>
        /// <returns>A solution loaded</returns>
        private IAdxSolution LoadSolution(string hostname, string port, string configPath, string user, string password, string sourceSolutionName)
        {
            // The solution starts as a shell holding only name, config path and server, with an
            // empty label. Once the remote XML loads, it is replaced by the object returned from
            // FromXml.
            IAdxSolution solution = new CAdxSolution(_cfgConfig)
            {
                Name = sourceSolutionName,
                ConfigPath = configPath,
                Server = hostname,
                Label = string.Empty,
            };
            // User : define the default user to connect
            SetServer(false, hostname, user, password, port);

            // The using block disposes the admin connection on every path, including the early
            // null returns.
            using (IAdxAdmin admin = ClientBuilder.NewAdxAdmin(hostname, port, user, password, _cfgConfig))
            {
                string sRes = "Nok";
                // tryCount is reset to 3 on each call, so up to three connects are made. Only the
                // second and third attempts wait 60 seconds first, and no sleep follows the last
                // failure, so the worst case waits two minutes.
                tryCount = 3;
                while ((sRes != AdxServer.CST_RESPONSE_OK) && (tryCount > 0))
                {
                    // wait for new solution service to answer
                    if (tryCount != 3)
                    {
                        Thread.Sleep(60000);
                        WriteInfoMessage("Waiting for connection on target host: " + hostname);
                    }
                    sRes = admin.Connect();
                    tryCount--;
                }
                if (sRes != AdxServer.CST_RESPONSE_OK)
                {
                    // After a failed connection, the error exit is requested and null is returned,
                    // so callers receive no solution.
                    ExitWithMessage((int)CST_CONSOLE_RETURN.CST_CONSOLE_EXIT_ERROR, "Could not connect to host " + hostname + ". ", sRes);
                    return null;
                }

                // get remote config file
                var xserverConfigXml = solution.ConfigPath + admin.PfSeparator + "solution.xml";
                // The temp name is a non-negative random integer plus ".xml" in the configured
                // temp directory, which keeps concurrent downloads from sharing a file name.
                var upToDateFile = ResourceHelper.GetTempDirectory(_cfgConfig) + Config.LocalPlatformSep + Convert.ToString(Config.RANDOM_GENERATOR.Next()) + ".xml";
                sRes = admin.AdxSadfsqCli.GetFile(xserverConfigXml, upToDateFile);
                if (sRes != AdxServer.CST_RESPONSE_OK)
                {
                    ExitWithMessage((int)CST_CONSOLE_RETURN.CST_CONSOLE_EXIT_ERROR, "Could not get solution from host " + solution.Server, sRes);
                    return null;
                }
                XmlDocument xmlFile = new XmlDocument();
                try
                {
                    xmlFile.Load(upToDateFile);
                    // FromXml returns the solution that is kept, so anything set on the shell
                    // above holds only if FromXml carries it over.
                    solution = solution.FromXml(xmlFile);
                }
                catch (Exception e)
                {
                    ExitWithMessage((int)CST_CONSOLE_RETURN.CST_CONSOLE_EXIT_ERROR, "Could not load solution file !", e);
                    return null;
                }
                try
                {
                    // The temp copy is deleted after parsing. A failed delete is only traced and
                    // does not stop the solution from being returned.
                    File.Delete(upToDateFile);
                }
                catch (Exception e)
                {
                    _cfgConfig.MODULETRACE.Error(e);
                }
            }
            return solution;
        }
        #endregion
    }
}
