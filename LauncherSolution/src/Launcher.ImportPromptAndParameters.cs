/*
 * Configures a solution's main runtime, fills in default database, runtime and application
 * components, runs folder imports, and drives the interactive prompt menu. ConfigureMainRuntime
 * merges parameters from the solution's parameter XML, an existing runtime and the sent component,
 * then hands the result to a RuntimeConfigurator. ImportFolderFromBatch checks that the runtime,
 * database and application are ACTIVE, then calls ImportFolderLaunch for the main pass, the
 * archive pass, or both. ImportFolderLaunch turns ImportOptions into a positional argument array
 * for an ApplicationConfigurator. PromptMode loops over menu choices; parameter editing goes
 * through ViewParameters, EditParameter, GetParameterDetails and SetValueFromComponent, all
 * working on the shared openedSolution, _solutionCTRL and _cfgConfig.
 */
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Launcher;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Solution.Configurators;
using BeldeLix.Console.Traces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace BeldeLix.Console.Solution
{
    public partial class Launcher : CLauncherBase
    {
        /// <summary>
        /// Builds the runtime to configure in layers: the source parameter XML first, then the
        /// existing runtime's values, then the filtered sent values, each later layer winning on
        /// equal keys. It then updates adxinstalls.xml and runs a RuntimeConfigurator with the
        /// single argument /MAIN. Any configurator status other than OK or
        /// ConfigureSucceededWithWarning ends through ExitWithMessage.
        /// </summary>
        private void ConfigureMainRuntime(IAdxComponent mainRuntimeComponent, IAdxSolution existingSolution)
        {
            // if the runtime component doesn't exist yet, the sent component is added to the solution
            IAdxComponent existingRuntimeComponent = existingSolution.GetComponentRuntimeMain(mainRuntimeComponent.Name, mainRuntimeComponent.ServerName);
            // The sent component is added only when no runtime matches its name and server and the
            // solution already holds at least one main runtime; with zero main runtimes nothing is
            // added here.
            if (existingRuntimeComponent == null && existingSolution.ComponentRuntimeMains.Count >= 1)
            {
                existingSolution.Components.Add(mainRuntimeComponent);
            }
            // The word "NEW" appears in the message only when no runtime matched the sent name and
            // server.
            WriteInfoMessage("Creating " + (existingRuntimeComponent == null ? "NEW" : "") + " runtime " + mainRuntimeComponent.Name + " configurator.");
            // First Get Default to read initial parameters from solution
            IAdxComponent runtimeParamsSource = existingSolution.DefaultMainRuntimeComponent;
            // Select component to get componentList parameters
            if (existingSolution.ComponentRuntimeMains?.Count > 1)
            {
                // With more than one main runtime, the default is replaced by the runtime matching
                // name and server; with exactly one, the default is kept even if the sent name
                // differs.
                WriteInfoMessage("Solution " + existingSolution.Name + " is a multi-main runtimes. Select Runtime "+ mainRuntimeComponent.Name + " - "+ mainRuntimeComponent.ServerName);
                runtimeParamsSource = existingSolution.GetComponentRuntimeMain(mainRuntimeComponent.Name, mainRuntimeComponent.ServerName);
                // A missing match in a multi-runtime solution stops the run with
                // ConfigureFolderConfigurationFailed before any parameter XML is read.
                if (runtimeParamsSource == null)
                {
                    ExitWithMessage(CExitCode.ConfigureFolderConfigurationFailed, "Runtime " + mainRuntimeComponent.Name + " (" + mainRuntimeComponent.ServerName + ") not found in solution " + existingSolution.Name);
                }
            }
            // The source component's parameters are read as XML and parsed back into a component;
            // the explicit cast throws InvalidCastException if the parsed object is not a
            // CAdxComponent.
            XmlDocument runtimeParamsXml = _solutionCTRL.GetXmlValueFromComponent(runtimeParamsSource, existingSolution);
            CAdxComponent runtimeToConfigure = (CAdxComponent)_solutionCTRL.GetComponentFromXmlValue(runtimeParamsXml);
            // The configured component takes its Type from the source component, whatever the XML
            // parse produced.
            runtimeToConfigure.Type = runtimeParamsSource.Type;
            // The name is replaced only when the sent name has non-whitespace text; a null or
            // blank name keeps the name parsed from the source XML.
            if (!string.IsNullOrEmpty(mainRuntimeComponent.Name?.Trim()))
            {
                runtimeToConfigure.Name = mainRuntimeComponent.Name;
            }
            // if the runtime exist, we init Params with the existing.
            if (existingRuntimeComponent != null)
            {
                // Existing values are applied before the sent ones so that, in the loop below, a
                // key sent by the caller overrides the stored value.
                foreach (string key in existingRuntimeComponent.Keys())
                {
                    string existingValue = existingRuntimeComponent.GetStringValue(key);
                    runtimeToConfigure.SetOrAdd(key, existingValue);
                }
            }
            // add params from the sent component
            foreach (string key in mainRuntimeComponent.Keys())
            {
                string value = mainRuntimeComponent.GetStringValue(key);
                // Keys outside "component.runtime." always pass, even when empty, and can blank a
                // stored value. Keys inside it pass only with a non-empty value. For example, an
                // empty "component.runtime.path" is skipped, an empty "runtime.login.x" is
                // written, and "component.runtime.version" is never copied.
                if ((!key.StartsWith("component.runtime.") || !string.IsNullOrEmpty(value)) // avoid empty values for components
                    && key != "component.runtime.version") // drop version sent by the user
                {
                    // crypt passwords
                    if (key == "runtime.login.adxservicepwd")
                    {
                        // Only non-blank values lacking the "CRYPT:" prefix are encrypted;
                        // "CRYPT:..." values and blank ones fall through and are stored unchanged.
                        // The continue keeps the plain assignment below from overwriting the
                        // encrypted value.
                        if (!string.IsNullOrEmpty(value?.Trim()) && !value.StartsWith("CRYPT:"))
                        {
                            runtimeToConfigure[key] = Comm.Client.AdxServer.CryptPasswd(value);
                            continue;
                        }
                    }
                    runtimeToConfigure[key] = value;
                }
            }
            // re Load helper to have installstatus and version in init with up to date of params
            SolutionHelper sh = new SolutionHelper(existingSolution, runtimeToConfigure?.ToXml(), _cfgConfig);
            string installStatus = sh.GetParameterValue("component.runtime.installstatus", runtimeToConfigure);
            // Only an "update" status, in any letter case, writes the status and a version back.
            // This is the only path that sets "component.runtime.version", replacing the user's
            // version that was dropped above.
            if (installStatus?.ToLower() == "update")
            {
                runtimeToConfigure.SetOrAdd("component.runtime.installstatus", installStatus);
                string version = sh.GetParameterValue("component.runtime.version", runtimeToConfigure);
                runtimeToConfigure.SetOrAdd("component.runtime.version", version);
            }
            WriteInfoMessage("Updating Xml file adxinstalls.xml");
            // adxinstalls.xml is updated with the merged component before the configurator runs,
            // whether or not configuration later succeeds.
            _solutionCTRL.UpdateAdxInstalls(runtimeToConfigure);
            RuntimeConfigurator configurator = new RuntimeConfigurator(existingSolution, runtimeToConfigure.ToXml(), existingSolution.ComponentApplication.ToXml(), new string[] { "/MAIN" }, _solutionCTRL, _cfgConfig);
            // A status of ConfigureSucceededWithWarning is treated as success, just like OK.
            int status = MonitorConfigurator(configurator);
            if (status != CExitCode.OK && status != CExitCode.ConfigureSucceededWithWarning)
            {
                ExitWithMessage(CExitCode.ConfigureFolderConfigurationFailed, "Error during component runtime configuration " + mainRuntimeComponent.Name);
                return;
            }
            WriteInfoMessage("Main runtime " + mainRuntimeComponent.Name + " configuration succeeded");
            WriteInfoMessage("---------------------------------------------------------------------");
        }

        /// <summary>
        /// Builds a minimal DATABASE module holding only the solution name and a servername
        /// element, then sets Family, Path and ServerName on the object as well. The name and
        /// server must contain no XML markup characters, because they are concatenated into the
        /// text that LoadXml parses.
        /// </summary>
        private void CreateDefaultTargetComponentDatabase(IAdxSolution solution)
        {
            string info = "Missing DATABASE component, Target solution file is incomplete. ";
            info += "Add default missing balise 'module': ";
            string xmlText = "<module name=\"" + solution.Name + "\" family=\"DATABASE\">\r\n";
            xmlText += " <component.runtime.servername>" + solution.Server + "</component.runtime.servername>\r\n";
            xmlText += "</module>";
            WriteInfoMessage(info + " " + xmlText);
            XmlDocument solutionBaliseDoc = new XmlDocument();
            solutionBaliseDoc.LoadXml(xmlText);
            solution.ComponentDatabase = new CAdxComponent(solutionBaliseDoc, _cfgConfig)
            {
                Family = "DATABASE",
                Path = solution.ConfigPath,
                ServerName = solution.Server
            };
        }

        /// <summary>
        /// Builds a RUNTIME module of type MAIN. Unlike the database and application variants, the
        /// server is set only inside the XML; no Path or ServerName property is assigned on the
        /// object.
        /// </summary>
        private void CreateDefaultTargetComponentRuntime(IAdxSolution solution)
        {
            string info = "Missing MAIN RUNTIME component, Target solution file is incomplete. ";
            info += "Add default missing balise 'module': ";
            string xmlText = "<module name=\"" + solution.Name + "\" family=\"RUNTIME\" type=\"MAIN\">\r\n";
            xmlText += " <component.runtime.servername>" + solution.Server + "</component.runtime.servername>\r\n";
            xmlText += "</module>";
            WriteInfoMessage(info + " " + xmlText);
            XmlDocument solutionBaliseDoc = new XmlDocument();
            solutionBaliseDoc.LoadXml(xmlText);
            solution.ComponentRuntimeMain = new CAdxComponent(solutionBaliseDoc, _cfgConfig);

        }

        /// <summary>
        /// Builds an APPLICATION module of type X3 with no child elements; the server and config
        /// path are supplied only as object properties.
        /// </summary>
        private void CreateDefaultTargetComponentApplication(IAdxSolution solution)
        {
            string info = "Missing MAIN APPLICATION component, Target solution file is incomplete. ";
            info += "Add default missing balise 'module': ";
            string xmlText = "<module name=\"" + solution.Name + "\" family=\"APPLICATION\" type=\"X3\">\r\n";
            xmlText += "</module>";
            WriteInfoMessage(info + " " + xmlText);
            XmlDocument solutionBaliseDoc = new XmlDocument();
            solutionBaliseDoc.LoadXml(xmlText);
            solution.ComponentApplication = new CAdxComponent(solutionBaliseDoc, _cfgConfig)
            {
                Path = solution.ConfigPath,
                ServerName = solution.Server
            };
        }

        internal void ImportFolderFromBatch(ImportOptions importOptions)
        {
            // Collects a one-message summary of the import options. UseFileGroups, Nodata, DelSvg
            // and OnlyHisto are always listed; most other options appear only when set.
            string importInfo = "Starting Folder import process. (ImportFolderFromBatch) " + Config.LocalPlatformBr;
            importInfo += "Folder: " + importOptions.FolderName + " " + Config.LocalPlatformBr;
            if (!string.IsNullOrEmpty(importOptions.FolderHistoName))
            {
                importInfo += "  Histo: " + importOptions.FolderHistoName + " " + Config.LocalPlatformBr;
            }
            if (!string.IsNullOrEmpty(importOptions.SvgName))
            {
                importInfo += "  SvgName: " + importOptions.SvgName + " " + Config.LocalPlatformBr;
            }
            if (!string.IsNullOrEmpty(importOptions.SizeData.ToString()))
            {
                importInfo += ("  SizeData: " + importOptions.SizeData + " " + Config.LocalPlatformBr);
            }
            if (!string.IsNullOrEmpty(importOptions.SizeIdx.ToString()))
            {
                importInfo += ("  SizeIdx: " + importOptions.SizeIdx + " " + Config.LocalPlatformBr);
            }
            importInfo += ("  UseFileGroups: " + importOptions.UseSqlFilegroups + "  " + Config.LocalPlatformBr);
            if (!string.IsNullOrEmpty(importOptions.SafeX3Usr))
            {
                importInfo += "  AdxUsr: " + importOptions.SafeX3Usr + " " + Config.LocalPlatformBr;
            }
            if (!string.IsNullOrEmpty(importOptions.SafeX3Pwd))
            {
                // The password is never written to the log; only a "<hidden>" marker shows that
                // one was given.
                importInfo += "  AdxPwd: <hidden> " + Config.LocalPlatformBr;
            }
            if (!string.IsNullOrEmpty(importOptions.ReferenceFolder))
            {
                importInfo += "  ReferenceFolder: " + importOptions.ReferenceFolder + " " + Config.LocalPlatformBr;
            }
            if (!string.IsNullOrEmpty(importOptions.CopyFolder))
            {
                importInfo += "  CopyFolder: " + importOptions.CopyFolder + " " + Config.LocalPlatformBr;
            }
            importInfo += ("  Nodata: " + importOptions.Nodata + "  " + Config.LocalPlatformBr);
            // NoSupervisorInit and TestMode are logged only when debug output is enabled.
            if (Config.GDEBUG)
            {
                importInfo += ("  NoSupervisorInit: " + importOptions.NoSupervisorInit + " " + Config.LocalPlatformBr);
                importInfo += ("  ModeTest: " + importOptions.TestMode + " " + Config.LocalPlatformBr);
            }
            importInfo += ("  DelSvg: " + importOptions.DelSvg + " " + Config.LocalPlatformBr);
            importInfo += ("  OnlyHisto: " + importOptions.OnlyHisto + " " + Config.LocalPlatformBr);
            if (importOptions.UseDbImport)
            {
                importInfo += ("  DbImport: " + importOptions.UseDbImport + " " + Config.LocalPlatformBr);
            }
            if (importOptions.SizeFromSrf)
            {
                importInfo += ("  SizeFromSrf: " + importOptions.SizeFromSrf + " " + Config.LocalPlatformBr);
            }
            if (!string.IsNullOrEmpty(importOptions.Runtime))
            {
                importInfo += "  Runtime: " + importOptions.Runtime + " " + Config.LocalPlatformBr;
            }
            if (!string.IsNullOrEmpty(importOptions.RuntimeServername))
            {
                importInfo += "  Runtime servername: " + importOptions.RuntimeServername + " " + Config.LocalPlatformBr;
            }
            if (importOptions.MultiThreadsMode)
            {
                importInfo += ("  MultiThreadsMode / MaxNumberOfThreads: " + importOptions.MaxNumberOfThreads + " " + Config.LocalPlatformBr);
            }

            WriteInfoMessage(importInfo);

            LoadTargetSolution();
            IAdxSolution targetSolution = LoadSolutionFromHost();
            // The default runtime is used unless a runtime is named. A named runtime that is not
            // found (null) silently falls back to the default instead of failing; for example,
            // Runtime "R2" absent from the solution still imports through the default runtime.
            IAdxComponent runtime = SolutionHelper.GetDefaultRuntime(targetSolution);
            if (!string.IsNullOrEmpty(importOptions.Runtime))
            {
                runtime = targetSolution.GetComponentRuntimeMain(importOptions.Runtime, importOptions.RuntimeServername) ?? runtime;
            }
            if (importOptions.MultiThreadsMode)
            {
                WriteInfoMessage("Import mode: MultiThreaded");
                if (importOptions.MaxNumberOfThreads > 0)
                {
                    WriteInfoMessage("  MaxNumberOfThreads: " + importOptions.MaxNumberOfThreads);
                }
            }

            // All three components must be ACTIVE; the exit message lists each status so the
            // caller can see which one blocked the import.
            if ((runtime.Status != CAdxComponentStatus.ACTIVE || targetSolution.ComponentDatabase.Status != CAdxComponentStatus.ACTIVE || targetSolution.ComponentApplication.Status != CAdxComponentStatus.ACTIVE))
            {
                ExitWithMessage(CExitCode.ConfigureFolderConfigurationFailed, "Solution must be configured : RuntimeMain=" + runtime.Status + "  Database=" + targetSolution.ComponentDatabase.Status + "  Application=" + targetSolution.ComponentApplication.Status);
                return;
            }

            WriteInfoMessage("Creating runtime configurator.");

            // The main folder import runs unless OnlyHisto is set together with an archive name;
            // OnlyHisto without an archive name is ignored. For example, OnlyHisto=true with
            // archive "H1" runs only the archive pass, while OnlyHisto=false with "H1" runs both
            // passes, main first.
            if (!importOptions.OnlyHisto || string.IsNullOrEmpty(importOptions.FolderHistoName))
            {
                int status = ImportFolderLaunch(importOptions, targetSolution, runtime, false);
                if (status != CExitCode.OK && status != CExitCode.ConfigureSucceededWithWarning)
                {
                    ExitWithMessage(CExitCode.ConfigureFolderConfigurationFailed, "Error during folder import " + importOptions.FolderName + ", SVG: " + importOptions.SvgName + ", Runtime: " + runtime.Name + ". FinalStatus: " + status);
                    return;
                }
            }
            // The archive pass runs whenever an archive name is given, and only after a successful
            // main pass, since a failed main pass exits first.
            if (!string.IsNullOrEmpty(importOptions.FolderHistoName))
            {
                int status = ImportFolderLaunch(importOptions, targetSolution, runtime, true);
                if (status != CExitCode.OK && status != CExitCode.ConfigureSucceededWithWarning)
                {
                    string msg = "Error during folder import " + importOptions.FolderHistoName + " (archived folder). ";
                    ExitWithMessage(CExitCode.ConfigureFolderConfigurationFailed, msg);
                    return;
                }
            }

            WriteInfoMessage("Folder import succeeded");
            WriteInfoMessage("---------------------------------------------------------------------");
        }

        /// <summary>
        /// Builds the argument array for ApplicationConfigurator: leading flag switches, then a
        /// fixed sequence of positional values. Because later values are identified by position,
        /// adding or reordering entries changes their meaning. Returns the configurator's status
        /// unchanged for the caller to judge.
        /// </summary>
        private int ImportFolderLaunch(ImportOptions importOptions, IAdxSolution adxSol, IAdxComponent processRuntime, bool importHistoFolder)
        {
            List<string> adxInstData = new List<string>();

            // "/M" comes first, before "/IMPFLD", when the database component's manualconf
            // parameter is true.
            if (adxSol.ComponentDatabase.GetBoolValue("component.database.manualconf"))
            {
                adxInstData.Add("/M");
            }

            adxInstData.Add("/IMPFLD"); // Import Folder
            if (importOptions.Nodata)
                adxInstData.Add("/NOSVGDATA");
            if (importOptions.UseDbImport)
                adxInstData.Add("/USEDBIMP");
            if (importOptions.SizeFromSrf)
                adxInstData.Add("/ORIGINALSIZESRF");
            if (importOptions.TestMode)
                adxInstData.Add("/MODETEST");
            if (importOptions.NoSupervisorInit)
                adxInstData.Add("/NOSUPERV");

            // The main pass adds "/HISTO" ahead of the folder name when an archive is also
            // requested; the archive pass uses "/VIEW" followed by the archive name instead.
            if (!importHistoFolder)
            {
                if (!string.IsNullOrEmpty(importOptions.FolderHistoName))
                    adxInstData.Add("/HISTO");
                adxInstData.Add(importOptions.FolderName);
            }
            else
            {
                adxInstData.Add("/VIEW");
                adxInstData.Add(importOptions.FolderHistoName);
            }

            // Positional values follow: save name, a fixed "False", data size, index size,
            // filegroup mode, user, password, reference folder, copy folder, folder name, archive
            // name, then four trailing options.
            adxInstData.Add(importOptions.SvgName);
            adxInstData.Add(Convert.ToString(false));
            adxInstData.Add(Convert.ToString(importOptions.SizeData));
            adxInstData.Add(Convert.ToString(importOptions.SizeIdx));
            // Filegroup mode is encoded as a number: 2 when SQL filegroups are used, 1 otherwise.
            adxInstData.Add(Convert.ToString(importOptions.UseSqlFilegroups ? 2 : 1));
            adxInstData.Add(importOptions.SafeX3Usr);
            adxInstData.Add(importOptions.SafeX3Pwd);
            adxInstData.Add(importOptions.ReferenceFolder);
            adxInstData.Add(importOptions.CopyFolder);
            adxInstData.Add(importOptions.FolderName);
            // On the archive pass the archive slot is an empty string, so the list keeps the same
            // length and the trailing options stay in place.
            if (!importHistoFolder)
            {
                adxInstData.Add(importOptions.FolderHistoName);
            }
            else
            {
                adxInstData.Add("");
            }
            // The four trailing options are sent as .NET strings, such as "True" or "False" for
            // the flags and "0" for a zero thread count.
            adxInstData.Add(importOptions.DelSvg.ToString());
            adxInstData.Add(importOptions.OnlyHisto.ToString());
            adxInstData.Add(importOptions.MultiThreadsMode.ToString());
            adxInstData.Add(importOptions.MaxNumberOfThreads.ToString());


            // The application XML and the chosen runtime's XML are passed separately, so the
            // import runs on the runtime picked by ImportFolderFromBatch rather than on the
            // solution default.
            ApplicationConfigurator configurator = new ApplicationConfigurator(adxSol, adxSol.ComponentApplication.ToXml(), processRuntime.ToXml(), adxInstData.ToArray(), _solutionCTRL, _cfgConfig);
            return MonitorConfigurator(configurator);
        }

        public void ChangeLogFilename(string logfile)
        {
            // The name is stored as given, without any checks.
            Config.NewTraceFilename = logfile;
        }

        /// <summary>
        /// Runs the interactive menu forever; the only way out is the ExitProgram choice, which
        /// ends the process through Environment.Exit(0).
        /// </summary>
        public void PromptMode()
        {
            // Prompt mode is set before anything is printed.
            Trace.RunMode = Trace.RunningMode.PromptMode;

            PromptHelper.ShowPromptInfo("Solutions : ");
            ListSolutions(null);

            string userChoice;
            int nUserChoice;
            while (true)
            {
                DisplayPromptMenu(displayAdvancedFeatures);
                PromptHelper.ShowPromptInfo(Config.LocalPlatformBr + "Enter \"exit\"=Quit the program, \"back\"=Back to the main menu");
                PromptHelper.ShowPromptInfo(Config.LocalPlatformBr + "Please, enter your choice (or solution name to connect): ");
                // Accepted inputs are the current solution names plus the numeric value of every
                // Menu member. The list is rebuilt on each pass, so solutions created or removed
                // through the menu are reflected on the next prompt.
                List<string> choices = _moduleSolution.CAdxSolutionList.SolutionsValues.Select(p => p.Name).ToList();
                foreach (var value in Enum.GetValues(typeof(Menu)))
                {
                    choices.Add(((int)value).ToString());
                }
                userChoice = PromptHelper.EnterValue("", null, PromptHelper.EnterValueOption.NotEmpty, choices);
                nUserChoice = -1;
                // Text that is not a number becomes either an exit request ("quit" or "exit", any
                // letter case) or a connect request using the text as the solution name. For
                // example, "SOL1" selects ConnectToAdxSolution with param "SOL1"; typing the
                // connect number itself leaves param null.
                bool isNumber = int.TryParse(userChoice, out nUserChoice);
                string param = null;
                if (!isNumber)
                {
                    if (userChoice.Equals("Quit", StringComparison.InvariantCultureIgnoreCase) || userChoice.Equals("Exit", StringComparison.InvariantCultureIgnoreCase))
                    {
                        nUserChoice = (int)Menu.ExitProgram;
                    }
                    else
                    {
                        nUserChoice = (int)Menu.ConnectToAdxSolution;
                        param = userChoice;
                    }
                }

                try
                {
                    // A number matching no case falls into default and just shows the menu again.
                    switch (nUserChoice)
                    {
                        case (int)Menu.DisplayPrompt:
                            DisplayPromptMenu(displayAdvancedFeatures);
                            break;
                        case (int)Menu.DisplayAdvancedFeatures:
                            // This choice only switches advanced entries on; nothing in this loop
                            // switches them back off.
                            displayAdvancedFeatures = true;
                            break;
                        case (int)Menu.ListSolutions:
                            ListSolutions(null);
                            break;
                        case (int)Menu.CreateSolution:
                            CreateSolution();
                            break;
                        case (int)Menu.ImportExistingSolution:
                            ImportExistingSolution(nUserChoice);
                            break;
                        case (int)Menu.RemoveExistingSolution:
                            RemoveExistingSolution();
                            break;
                        case (int)Menu.ConnectToAdxSolution:
                            // Folders are listed only when the connection attempt reports success.
                            if (ConnectSolution(param))
                            {
                                PromptHelperLauncher.ShowSolutionFolders(openedSolution, _solutionCTRL, _cfgConfig);
                            }
                            break;
                        case (int)Menu.RuntimeEngines:
                            RuntimeEngines();
                            break;
                        case (int)Menu.ExportFolder:
                            ExportFolder();
                            break;
                        case (int)Menu.ImportFolder:
                            ImportFolderFromPrompt();
                            break;
                        case (int)Menu.ImportRemoteFolder:
                            ImportRemoteFolder(nUserChoice);
                            break;
                        case (int)Menu.ImportArchiveFromRemoteFolder:
                            ImportArchiveFromRemoteFolder();
                            break;
                        case (int)Menu.CopyFolder:
                            CopyFolder();
                            break;
                        case (int)Menu.ChangePassword:
                            ChangeFolderPassword();
                            break;
                        case (int)Menu.EncryptPassword:
                            EncryptPassword(nUserChoice);
                            break;
                        case (int)Menu.DecryptPassword:
                            DecryptPassword(nUserChoice);
                            break;
                        case (int)Menu.DecryptorPasswordWebserver:
                            DecryptorPasswordWebServer(nUserChoice);
                            break;
                        case (int)Menu.DeleteFolder:
                            DeleteFolder();
                            break;
                        case (int)Menu.LaunchAINSTCONS:
                            DoAINSTCONS();
                            break;
                        case (int)Menu.LaunchAINSTALL:
                            DoAINSTALL();
                            break;
                        case (int)Menu.BatchScript:
                            BatchScript();
                            break;
                        case (int)Menu.CheckUpdateScript:
                            ReadUpdateScripts();
                            break;
                        case (int)Menu.EditParameters:
                            EditParameters();
                            break;
                        case (int)Menu.ConfigureDatabase:
                            ConfigureDatabasePrompt();
                            break;
                        case (int)Menu.ConfigureApplication:
                            ConfigureApplication(false);
                            break;
                        case (int)Menu.ConfigureRuntime:
                            ConfigureMain(false);
                            break;
                        case (int)Menu.ExitProgram:
                            Environment.Exit(0);
                            break;
                        default:
                            break;
                    }
                }
                catch (BackException)
                {
                    PromptHelper.ShowPromptWarning("Back to main menu");
                }
            }
        }

        /// <summary>
        /// Repeats list-then-edit until the entered name is empty or "exit". The "dummy" seed lets
        /// the first pass run, and the list is shown again on each pass so earlier edits are
        /// visible.
        /// </summary>
        private void EditParameters()
        {
            PromptHelper.ShowPromptInfo(openedSolution.Name + " parameters");
            string userChoice = "dummy";
            while (!string.IsNullOrEmpty(userChoice) && userChoice != "exit")
            {
                List<string> choices = ViewParameters();
                PromptHelper.ShowPromptDefault("");
                userChoice = PromptHelper.EnterValue("Enter the parameter name to edit : ", null, PromptHelper.EnterValueOption.NotEmpty, choices);
                EditParameter(userChoice, openedSolution);
            }
        }

        /// <summary>
        /// Shows the parameter's label and help in the default dictionary language, then its
        /// current and initial values and flags, and prompts with the current value pre-filled.
        /// SetValueFromComponent runs whether or not a node was found; with no node, the value
        /// passed on is null.
        /// </summary>
        private string EditParameter(string parametername, IAdxSolution solution)
        {
            string userChoice = null;
            XmlNode pNode = GetParameterDetails(parametername, solution);
            if (pNode != null)
            {
                string pLabel = pNode.SelectSingleNode("./label/" + ConfigCST.CST_DICT_DEFAULT_LANG)?.InnerText?.Trim();
                string pInfo = pNode.SelectSingleNode("./info/" + ConfigCST.CST_DICT_DEFAULT_LANG)?.InnerText?.Trim();
                string pValue = pNode.SelectSingleNode("./value_current")?.InnerText;
                string pInit = pNode.SelectSingleNode("./value_init")?.InnerText;
                string pUpdate = pNode.SelectSingleNode("./updated")?.InnerText;
                string pChanged = pNode.SelectSingleNode("./changed")?.InnerText;
                PromptHelper.ShowPromptInfo(pLabel ?? "");
                if (pInfo == null) pInfo = "";
                PromptHelper.ShowPromptInfo(pInfo);
                PromptHelper.ShowPromptWarning(pValue + "/" + pInit + "   Updated: " + pUpdate + " Changed: " + pChanged);
                userChoice = PromptHelper.EnterValueWithSetValue("", pValue ?? "", PromptHelper.EnterValueOption.NotEmpty, null);
            }
            SetValueFromComponent(parametername, userChoice);
            return userChoice;
        }

        /// <summary>
        /// Returns true at the first param whose id equals the name; the comparison is exact, so
        /// letter case matters. An empty document gives false.
        /// </summary>
        private bool FoundParameter(XmlDocument dbXml, string parameterName, string newValue)
        {
            bool foundParam = false;
            foreach (XmlNode itemNode in dbXml.SelectNodes("/repository/params/param"))
            {
                // Ids are compared as written in the document, the form offered as choices.
                if (itemNode.Attributes["id"].InnerText == parameterName)
                {
                    return true;
                }
            }
            return foundParam;
        }

        /// <summary>
        /// Writes the value into the first searched component whose parameter XML declares the
        /// name, and returns that component, or null when none matches.
        /// </summary>
        private IAdxComponent SetValueFromComponent(string parametername, string newValue)
        {
            foreach (IAdxComponent itemComponent in openedSolution.Components)
            {
                // Only APPLICATION, DATABASE and the default main RUNTIME components are searched,
                // in the order of the solution's component list.
                if (itemComponent.Family == "APPLICATION"
                     || (itemComponent.Family == "RUNTIME" && ReferenceEquals(itemComponent, openedSolution.DefaultMainRuntimeComponent))
                     || itemComponent.Family == "DATABASE")
                {
                    // Each candidate's parameter XML is fetched fresh. Because the first match
                    // wins in component-list order, a name declared by two families goes to
                    // whichever comes first in Components. This can differ from
                    // GetParameterDetails, which reads in database, application, runtime order.
                    if (FoundParameter(_solutionCTRL.GetXmlValueFromComponent(itemComponent, openedSolution), parametername, newValue))
                    {
                        itemComponent.SetOrAdd(parametername, newValue);
                        return itemComponent;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Prints and collects parameter ids from the database, the application and the default
        /// main runtime, in that order. Other main runtimes are only listed with their status when
        /// there are several; their parameters are neither shown nor offered as choices.
        /// </summary>
        private List<string> ViewParameters()
        {
            List<string> choices = new List<string>();
            // Database
            PromptHelper.ShowPromptInfo("Database : " + openedSolution.ComponentDatabase.Status + "  \t\t Server : " + openedSolution.ComponentDatabase.ServerName);

            choices.AddRange(DisplayParameters(_solutionCTRL.GetXmlValueFromComponent(openedSolution.ComponentDatabase, openedSolution)));
            // Application
            PromptHelper.ShowPromptInfo("Application : " + openedSolution.ComponentApplication.Status + "  \t\t Server : " + openedSolution.ComponentApplication.ServerName);

            choices.AddRange(DisplayParameters(_solutionCTRL.GetXmlValueFromComponent(openedSolution.ComponentApplication, openedSolution)));

            if (openedSolution.ComponentRuntimeMains?.Count > 1)
            {
                PromptHelper.ShowPromptInfo("Runtimes: ");
                foreach (IAdxComponent item in openedSolution.ComponentRuntimeMains)
                {
                    PromptHelper.ShowPromptInfo("Runtime " + item.Name + ": " + item.Status + "  \t\t Server : " + item.ServerName);
                }
                PromptHelper.ShowPromptInfo("");
            }
            // Runtime
            PromptHelper.ShowPromptInfo("Runtime " + openedSolution.DefaultMainRuntimeComponent.Name + ": " + openedSolution.DefaultMainRuntimeComponent.Status + "  \t\t Server : " + openedSolution.DefaultMainRuntimeComponent.ServerName);

            choices.AddRange(DisplayParameters(_solutionCTRL.GetXmlValueFromComponent(openedSolution.DefaultMainRuntimeComponent, openedSolution)));

            return choices;
        }

        private XmlNode GetParameterDetails(string id, IAdxSolution solution)
        {
            // Searches the database first, then the application, then the default main runtime;
            // the first component declaring the id supplies the details.
            string xpath = "/repository/params/param[@id='" + id + "']";
            XmlNode pNode = _solutionCTRL.GetXmlValueFromComponent(solution.ComponentDatabase, solution).SelectSingleNode(xpath);
            if (pNode == null)
            {
                pNode = _solutionCTRL.GetXmlValueFromComponent(solution.ComponentApplication, solution).SelectSingleNode(xpath);
            }
            if (pNode == null)
            {
                pNode = _solutionCTRL.GetXmlValueFromComponent(solution.DefaultMainRuntimeComponent, solution).SelectSingleNode(xpath);
            }
            return pNode;
        }

        /// <summary>
        /// Every id is returned as a choice, including hidden and expert ones, but only parameters
        /// that are neither hidden nor expert are printed. A hidden id can therefore still be
        /// edited by typing it.
        /// </summary>
        private List<string> DisplayParameters(XmlDocument dbXml)
        {
            List<string> choices = new List<string>();
            foreach (XmlNode itemNode in dbXml.SelectNodes("/repository/params/param"))
            {
                string pId = itemNode.Attributes["id"].InnerText;
                choices.Add(pId);
                string pValue = itemNode.SelectSingleNode("./value_current").InnerText;
                bool pHidden = GetBooleanFromXmlNode(itemNode, "hidden");
                bool pExpert = GetBooleanFromXmlNode(itemNode, "expert");
                if (!pHidden && !pExpert)
                {
                    PromptHelper.ShowPromptDefault(pId + " : " + pValue);
                }
            }
            return choices;
        }

        /// <summary>
        /// Reads the child element's text as a boolean. A missing, empty or unparsable value gives
        /// false, since TryParse leaves false on failure; "true" in any letter case gives true,
        /// while "1" gives false.
        /// </summary>
        private static bool GetBooleanFromXmlNode(XmlNode currentnode, string nodeName)
        {
            bool bReturnValue = false;
            string attrValue = currentnode.SelectSingleNode("./" + nodeName)?.InnerText;
            if (!String.IsNullOrEmpty(attrValue))
            {
                bool.TryParse(attrValue, out bReturnValue);
            }
            return bReturnValue;
        }

        private void EncryptPassword(int number)
        {
            // The entered text is encrypted with AdxServer.CryptPasswd and printed; the result is
            // not stored anywhere.
            string password = Comm.Client.AdxServer.CryptPasswd(PromptHelper.EnterValue("Enter your password to encrypt: "));
            PromptHelper.ShowPromptInfo("Crypted password: " + Config.LocalPlatformBr + password);
        }

        private void DecryptPassword(int number)
        {
            string password = PromptHelper.EnterValue("Enter your encrypted password: ");
            // The "CRYPT:" prefix is added when missing so both forms are accepted; for example,
            // "abc" is decrypted as "CRYPT:abc", and "CRYPT:abc" is passed as it is.
            string decryptedPassword = Comm.Client.AdxServer.DecryptPasswd((password.StartsWith("CRYPT:") ? string.Empty : "CRYPT:") + password);
            PromptHelper.ShowPromptInfo("Decrypted password: " + Config.LocalPlatformBr + decryptedPassword);
        }

        private void DecryptorPasswordWebServer(int number)
        {
            string encrypted = PromptHelper.EnterValue("Enter your encrypted 'all.host.webserver.passphrase' : ");
            string hostUrl = PromptHelper.EnterValue("Enter your 'all.host.localhost' : ");
            string userId = PromptHelper.EnterValue("Enter your 'getX3UserId' : ");
            // The values are prompted for as passphrase, host, then user, but passed to
            // DecryptEncryptorWebServer as host, user, passphrase.
            string decryptedPassword = Comm.Client.AdxServer.DecryptEncryptorWebServer(hostUrl, userId, encrypted);
            PromptHelper.ShowPromptInfo("Decrypted password: " + Config.LocalPlatformBr + decryptedPassword);
        }
    }
}
