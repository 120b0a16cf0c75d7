/*
 * Implements the interactive console menus of the launcher: it prints the main menu, and its
 * handlers let the user list and manage runtime engines, change a folder password, and export or
 * copy a folder. The main menu's entries depend on whether a solution is open, on the status of
 * its database, runtime and application components, and on the advanced-features flag. The
 * handlers share the openedSolution, _cfgConfig and _solutionCTRL fields. Each configuration
 * action builds a RuntimeConfigurator or FolderConfigurator and runs it through
 * MonitorConfigurator. OK or ConfigureSucceededWithWarning counts as success; any other code ends
 * in ExitWithMessage.
 */
using BeldeLix.Console.ModulesCommons;
using System;
using System.Security.Principal;
using System.Collections.Generic;
using System.Linq;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Traces;
using BeldeLix.Console.Solution.Configurators;
using System.IO;

using System.Xml.Xsl;
using System.Xml.Serialization;
using log4net;
using System.Xml.XPath;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Launcher;
using BeldeLix.Console.Resources.Configuration;

#pragma warning disable 1591, 649

namespace BeldeLix.Console.Solution
{
    /// <summary>
    /// Solution Controler
    /// Main class -> main() technical
    /// </summary>
    public partial class Launcher : CLauncherBase
    {
        #region Prompt Menu

        /// <summary>
        /// Affiche le prompt du menu principal
        /// </summary>
        /// <param name="showAdvancedFeatures">true si on affiche les fonctionnalités avancées</param>
        private void DisplayPromptMenu(bool showAdvancedFeatures = false)
        {
            // Prints Config.LocalPlatformBr, or an empty string when it is null, ahead of the
            // option list; other prompts in this file use the same value as a line separator.
            PromptHelper.ShowPromptInfo(Config.LocalPlatformBr ?? "");
            // Option numbers are fixed literals and are not contiguous (2, 6 to 8 and 12 are
            // skipped). This method only prints them, so renumbering here changes only what the
            // user sees.
            PromptHelper.ShowPromptInfo(string.Format("{0}. List solutions", 1));
            PromptHelper.ShowPromptInfo(string.Format("{0}. Import existing solution", 3));
            PromptHelper.ShowPromptInfo(string.Format("{0}. Remove existing solution", 4));
            PromptHelper.ShowPromptInfo(string.Format("{0}. Connect to an AdxAdmin Solution", 5));

            // Entries from 9 upward, other than the advanced ones, are listed only while a
            // solution is open. With no solution, the menu shows the generic entries, then either
            // the advanced entry 23 or entry 35, then Quit.
            if (openedSolution != null)
            {
                // This helper exists only for the IsUpdateMode check below; its second constructor
                // argument is passed as null.
                var solutionHelper = new SolutionHelper(openedSolution, null, _cfgConfig);
                
                // Specific Components
                PromptHelper.ShowPromptInfo(string.Format("{0}. Runtime engines", 9));                
                PromptHelper.ShowPromptInfo(string.Format("{0}. Export folder", 10));
                PromptHelper.ShowPromptInfo(string.Format("{0}. Import folder", 11));                
                PromptHelper.ShowPromptInfo(string.Format("{0}. Copy folder", 13));
                PromptHelper.ShowPromptInfo(string.Format("{0}. Import remote folder", 14));
                PromptHelper.ShowPromptInfo(string.Format("{0}. Change folder password", 15));
                PromptHelper.ShowPromptInfo(string.Format("{0}. View/Edit parameters", 16));
                
                // Entry 18 is offered only while the database component's status is IDLE, and it
                // always comes with a warning line.
                if (openedSolution.ComponentDatabase.Status == CAdxComponentStatus.IDLE)
                {
                    PromptHelper.ShowPromptInfo(string.Format("{0}. Configure database", 18));
                    PromptHelper.ShowPromptWarning("Your DATABASE is NOT configured");
                }

                // The three runtime branches exclude each other. A missing default main runtime
                // only warns. An IDLE runtime offers 19 as not configured. Only a non-IDLE runtime
                // is asked IsUpdateMode. So entry 19 appears at most once.
                if (openedSolution.DefaultMainRuntimeComponent == null)
                {
                    PromptHelper.ShowPromptWarning("No RUNTIME configured");
                } 
                else if (openedSolution.DefaultMainRuntimeComponent.Status == CAdxComponentStatus.IDLE)
                {
                    PromptHelper.ShowPromptInfo(string.Format("{0}. Configure runtime", 19));
                    PromptHelper.ShowPromptWarning("Your RUNTIME is NOT configured");
                }
                else if (solutionHelper.IsUpdateMode(null))
                {
                    PromptHelper.ShowPromptInfo(string.Format("{0}. Configure runtime", 19));
                    PromptHelper.ShowPromptWarning("Your RUNTIME needs an UPDATE");
                }

                // Entry 20 follows the same rule as the database: it is listed with a warning only
                // while the application component is IDLE.
                if (openedSolution.ComponentApplication.Status == CAdxComponentStatus.IDLE)
                {
                    PromptHelper.ShowPromptInfo(string.Format("{0}. Configure application", 20));
                    PromptHelper.ShowPromptWarning("Your APPLICATION is NOT configured");
                }                
            }
            
            // Advanced processing configuration
            if (showAdvancedFeatures) 
            {
                // Entry 23 is listed in advanced mode even when no solution is open.
                PromptHelper.ShowPromptInfo(string.Format("{0}. Encrypt password", 23));
                
                // Entries 26 to 31 need both an open solution and Config.GDEBUG. In advanced mode
                // without both, only 23 and Quit follow the solution entries.
                if (openedSolution != null && Config.GDEBUG)
                {
                    PromptHelper.ShowPromptInfo(string.Format("{0}. Import Tar.gz archive from remote folder", 26));
                    PromptHelper.ShowPromptInfo(string.Format("{0}. Delete folder", 27));
                    PromptHelper.ShowPromptInfo(string.Format("{0}. Launch AINSTCONS : Init SEEDXX folder", 28));
                    PromptHelper.ShowPromptInfo(string.Format("{0}. Launch AINSTALL: Init Supervisor", 29));
                    PromptHelper.ShowPromptInfo(string.Format("{0}. Generate command for batch script", 30));
                    PromptHelper.ShowPromptInfo(string.Format("{0}. Read SQL/PS1 update scripts", 31));
                }
            } 
            else 
            {
                // Entry 35 replaces the whole advanced block, so it never appears together with 23
                // or 26 to 31.
                PromptHelper.ShowPromptInfo(string.Format("{0}. Advanced features", 35));
            }

            // Quit is printed last in every combination of flags and solution state.
            PromptHelper.ShowPromptInfo(string.Format("{0}. Quit", 50));
        }

        /// <summary>
        /// Vérifie le mot de passe courant d'un dossier (deux essais au maximum).
        /// </summary>
        /// <param name="foldername">Nom du folder</param>
        /// <returns>true si le mot de passe est correct, false sinon</returns>
        private bool CheckCurrentFolderPassword(string foldername)
        {
            // Starts false so that the loop condition lets the first attempt run; result turns
            // true only on a fully successful check.
            bool result = false;
            int maxTries = 2;
            // The loop stops at the first success or after maxTries prompts. A wrong password then
            // a right one returns true after two prompts; two wrong ones return false.
            for (int i = 0; !result && i < maxTries; i++)
            {
                var enterPassword = EnterPasswordValue("Enter current password : ");
                // A new SolutionHelper is built on each attempt. CheckPassword returns a response
                // string and fills the two required-password out values.
                var checkPasswordResult = new SolutionHelper(openedSolution, null, _cfgConfig).CheckPassword(foldername, enterPassword, out string requiredFolderPassword, out string requiredFolderMigrationPassword);                
                // Success needs the response to equal CST_RESPONSE_OK and both out values to equal
                // the empty string. A non-empty value, or a null one, since null differs from "",
                // counts as a failed attempt.
                if(checkPasswordResult != AdxServer.CST_RESPONSE_OK || requiredFolderPassword != "" || requiredFolderMigrationPassword != "")
                {
                    string message = "";
                    if (checkPasswordResult != AdxServer.CST_RESPONSE_OK)
                    {
                        // When the server response itself is not OK, that response text is shown
                        // to the user as the error.
                        message = checkPasswordResult;
                    }
                    else
                    {
                        // The call succeeded but a required password value was not empty, so a
                        // generic NOK response is shown instead.
                        message = AdxServer.CST_RESPONSE_NOK;
                    }
                    PromptHelper.ShowPromptError(message);
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Menu de changement de mot de passe d'un dossier.
        /// Display list solution folders with lib.
        /// Ask the user to enter foldername and check its current password.
        /// Ask the new password and the new password confirmation.
        /// </summary>
        private void ChangeFolderPassword()
        {
            // The default runtime is read before any prompt. When there is none, the
            // FolderConfigurator below receives null in place of the runtime XML.
            IAdxComponent defaultRuntime = SolutionHelper.GetDefaultRuntime(this.openedSolution);

            // Folders are listed only as a guide; the typed name is not matched against that list
            // and is checked only through the password step.
            PromptHelperLauncher.ShowSolutionFolders(openedSolution, _solutionCTRL, _cfgConfig);
            string foldername = PromptHelper.EnterValue("Enter foldername : ");

            // After two failed attempts the method returns without a further message;
            // CheckCurrentFolderPassword has already printed each error.
            if (!CheckCurrentFolderPassword(foldername))
            {
                return;
            }
            
            // Both new-password prompts use EnterValue, unlike the current-password prompt, which
            // goes through EnterPasswordValue.
            string folderpasswordNEW = PromptHelper.EnterValue("New password : ");
            string folderpasswordNEW_CONFIRM = PromptHelper.EnterValue("New password confirmation: ");

            // IsNullOrEmpty runs first, so Equals is never called on a null value. The comparison
            // is ordinal and case-sensitive: "Abc" and "abc" are rejected as different.
            if (string.IsNullOrEmpty(folderpasswordNEW) || !folderpasswordNEW.Equals(folderpasswordNEW_CONFIRM))
            {
                PromptHelper.ShowPromptError("Passwords are NOT equals");
                return;
            }

            // Prepare configuration
            FolderConfigurator folderConfigurator = new FolderConfigurator(openedSolution, defaultRuntime != null ? defaultRuntime.ToXml() : null, foldername, folderpasswordNEW, FolderConfigurator.CST_CHANGE_PASSWD_FOLDER, _cfgConfig);

            // Exec configuration
            int result = MonitorConfigurator(folderConfigurator);
            // Any code other than OK or ConfigureSucceededWithWarning ends the run through
            // ExitWithMessage with ConfigureFolderConfigurationFailed.
            if (result != CExitCode.OK && result != CExitCode.ConfigureSucceededWithWarning)
            {
                string message = "Error during folder configuration and password change";
                ExitWithMessage(CExitCode.ConfigureFolderConfigurationFailed, message);
                // The return keeps the success message below from running after a failure.
                return;
            }

            // Display results
            WriteInfoMessage("Password changed for folder " + foldername);
        }
        
        /// <summary>
        /// Runtime Engines
        /// </summary>
        private void RuntimeEngines()
        {
            // Holds the RUNTIME-family components in solution order; the same list drives both the
            // table and SelectRuntime.
            List<IAdxComponent> enginesComponents = new List<IAdxComponent>();

            // Goes through every component of the open solution; the Family test is an exact,
            // case-sensitive match on "RUNTIME".
            foreach (IAdxComponent comp in openedSolution?.Components) 
            {
                if (comp.Family == "RUNTIME") 
                {
                    // The default runtime settings are re-read for each runtime. Element 0 is the
                    // default runtime's name, the same layout CopyFolder relies on.
                    var defaultRuntimeComponentName = SolutionHelper.GetDefaultRuntimeInSettings(openedSolution.Name);
                    enginesComponents.Add(comp);
                    // Each row is tab-separated: name, server, port, path, type, install status
                    // and version. "(DEFAULT)" is added only when settings hold a name equal to
                    // this component's name.
                    PromptHelper.ShowPromptDefault(comp.Name + " \t " + comp.ServerName + " \t " + comp.GetStringValue("runtime.adxd.adxport") + " \t " + comp.Path + " \t " + comp.Type + " \t " + comp.GetStringValue("component.runtime.installstatus") + " \t " + comp.GetStringValue("component.runtime.version") + " " + (defaultRuntimeComponentName.Count > 0 && defaultRuntimeComponentName[0] == comp.Name ? "(DEFAULT)" : string.Empty));
                }
            }

            PromptHelper.ShowPromptDefault("");
            PromptHelper.ShowPromptDefault("1. Start service");
            PromptHelper.ShowPromptDefault("2. Stop service");
            PromptHelper.ShowPromptDefault("3. Configure runtime");
            // Entry 4 is printed only with more than one main runtime. The switch below still acts
            // on 4 whatever was printed.
            if (this.openedSolution.ComponentRuntimeMains?.Count > 1)
            {
                PromptHelper.ShowPromptDefault("4. Set runtime as Default");
            }
            PromptHelper.ShowPromptDefault("5. Add new runtime");
            PromptHelper.ShowPromptDefault("8. Unconfigure runtime");
            PromptHelper.ShowPromptDefault("Enter 'back' to return to the main menu");

            int choice = PromptHelper.EnterIntValue("Please, choose an action");
            IAdxComponent compSelected = enginesComponents.Count == 1 ? enginesComponents.First() : null;
            // Each action runs once and then returns to the caller, except case 5, whose
            // AddNewRuntime shows this menu again. Any other number, 6 and 7 included, does
            // nothing.
            switch (choice)
            {
                case 1:
                    // SelectRuntime returns null when the list is empty or the typed name or
                    // hostname matches nothing. The action is then skipped with no message.
                    compSelected = SelectRuntime(enginesComponents);
                    if (compSelected != null)
                        this.StartStopService(compSelected, 1);
                    break;
                case 2:
                    compSelected = SelectRuntime(enginesComponents);
                    if (compSelected != null)
                        this.StartStopService(compSelected, 2);
                    break;
                case 3:
                    compSelected = SelectRuntime(enginesComponents);
                    if (compSelected != null)
                        this.ConfigureRuntime(compSelected);
                    break;
                case 4:
                    compSelected = SelectRuntime(enginesComponents);
                    if (compSelected != null)
                        this.SetRuntimeAsDefault(compSelected);
                    break;
                case 5:
                    this.AddNewRuntime();
                    break;
                case 8:
                    compSelected = SelectRuntime(enginesComponents);
                    if (compSelected != null)
                        this.UnconfigureRuntime(compSelected);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Sélectionne le l'Engine à utiliser si la solution a plusieurs engines.
        /// </summary>
        /// <param name="enginesComponents">Liste des engines Components</param>
        /// <returns>L'engine sélectionné ou null si aucun</returns>
        private static IAdxComponent SelectRuntime(List<IAdxComponent> enginesComponents)
        {
            // The first engine serves only as the default shown in the prompts below; it is null
            // when the list is empty.
            var runtimeServer = enginesComponents.Count >= 1 ? enginesComponents.First() : null;

            // Works on a copy, so the FindAll filters never change the caller's list. With zero or
            // one engine, no prompt is shown and the first element or null is returned.
            var resultList = enginesComponents.ToList();
            if (resultList?.Count > 1)
            {
                // Asked only when several engines exist. Leaving the prompt empty takes the first
                // engine's name, and the match below is an exact, case-sensitive ==.
                var runtimeName = PromptHelper.EnterValue("Enter the runtime name please : " + ((runtimeServer != null) ? "(Default: " + (runtimeServer != null ? runtimeServer.Name : null) + ")" : string.Empty), runtimeServer != null ? runtimeServer.Name : null, PromptHelper.EnterValueOption.NotEmpty);
                resultList = enginesComponents.FindAll(p => p.Name == runtimeName);
            }

            // A second prompt is needed only when the name still matches several engines, such as
            // the same runtime name on two servers.
            if (resultList?.Count > 1)
            {
                var runtimeHostname = PromptHelper.EnterValue("Enter the runtime hostname please : " + ((runtimeServer != null) ? "(Default: " + (runtimeServer != null ? runtimeServer.ServerName : null) + ")" : string.Empty), runtimeServer != null ? runtimeServer.ServerName : null, PromptHelper.EnterValueOption.NotEmpty);
                // Hostnames match case-insensitively. Two engines named A on hosts h1 and h2, with
                // input A and then H2, leave only the one on h2.
                resultList = resultList.FindAll(p => p.ServerName.Equals(runtimeHostname, StringComparison.InvariantCultureIgnoreCase));
            }

            // Takes the first match in solution order when name and host both tie; returns null
            // when a filter left nothing.
            return resultList?.FirstOrDefault();
        }
        /// <summary>
        /// Removes a runtime's configuration. The runtime's own XML fills both component arguments,
        /// and "/drop" follows the type switch.
        /// </summary>
        private void UnconfigureRuntime(IAdxComponent compRuntime)
        {
            // The type becomes a command-line style switch; a type of T gives "/T".
            string serverX3Type = "/" + compRuntime.Type;
            RuntimeConfigurator runtimeConfigurator = new RuntimeConfigurator(this.openedSolution, compRuntime.ToXml(), compRuntime.ToXml(), new string[] { serverX3Type, "/drop" }, _solutionCTRL, _cfgConfig);

            int result = MonitorConfigurator(runtimeConfigurator);

            if (result != CExitCode.OK && result != CExitCode.ConfigureSucceededWithWarning)
            {
                // Failure here exits with CST_RC_KO_EXECUTION, not the folder-configuration code
                // used by the folder actions.
                ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, "Error during component unconfiguration");
                return;
            }
            WriteInfoMessage("Runtime " + compRuntime.Name + " UNCONFIGURATION succeeded");
        }
        /// <summary>
        /// Lancement de la configuration d'un composant de type Runtime
        /// </summary>
        /// <param name="compRuntime"></param>
        private void ConfigureRuntime(IAdxComponent compRuntime)
        {

            // Configuration runs only after VerifRuntimeParams passes. A false result ends the
            // method here without printing anything more.
            if (VerifRuntimeParams(compRuntime))
            {
                // Unlike UnconfigureRuntime, the application component's XML is the second
                // argument, and the switches hold only the type.
                var appServer = openedSolution.ComponentApplication;

                string serverX3Type = "/" + compRuntime.Type;
                RuntimeConfigurator runtimeConfigurator = new RuntimeConfigurator(this.openedSolution, compRuntime.ToXml(), appServer.ToXml(), new string[] { serverX3Type }, _solutionCTRL, _cfgConfig);

                int result = MonitorConfigurator(runtimeConfigurator);

                if (result != CExitCode.OK && result != CExitCode.ConfigureSucceededWithWarning)
                {
                    ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, "Error during component configuration");
                    return;
                }
                WriteInfoMessage("Runtime " + compRuntime.Name + " configuration succeeded");
            }
        }

       
        /// <summary>
        /// Vérification des paramètres du serveur Runtime
        /// </summary>
        private bool VerifRuntimeParams(IAdxComponent compRuntime)
        {
            string result;
            // The server is resolved from the component's ServerName and must load before
            // verification. A load failure returns false with no message from this method.
            IServer server = ServerProvider.GetServer(compRuntime.ServerName, _cfgConfig);
            
            if (!_solutionCTRL.LoadServer(server, _cfgConfig))
            {
                return false;
            }
            
            // Verification uses the component's port setting, read as a string.
            string compRuntimeADXPort = compRuntime.GetStringValue("runtime.adxd.adxport");
            result = _solutionCTRL.VerifRuntime(openedSolution, compRuntimeADXPort, compRuntime, server);

            if (result != AdxServer.CST_RESPONSE_OK)
            {
                // The server's response is appended after a line separator, so the user sees the
                // reason under the fixed text.
                PromptHelper.ShowPromptError("Error while checking the parameters of the main Runtime server : VerifRuntimeParams()" + Config.LocalPlatformBr + result);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Set Runtime as Default
        /// </summary>
        /// <param name="runtimeServer">Runtime to SetRuntimeAsDefault</param>
        private void SetRuntimeAsDefault(IAdxComponent runtimeServer)
        {
            // Only the settings are written; openedSolution is not changed or saved here. The
            // (DEFAULT) marker in RuntimeEngines is read back from these settings.
            SolutionHelper.SaveDefaultRuntimeInSettings(runtimeServer);
            PromptHelper.ShowPromptInfo("Runtime " + runtimeServer.Name + " \t " + runtimeServer.ServerName + " \t" + runtimeServer.GetStringValue("runtime.adxd.adxport") + " set as DEFAULT runtime.");
        }

        /// <summary>
        /// Add new Runtime
        /// </summary>
        private void AddNewRuntime()
        {
            // Collects connection details for a remote admin service whose install inventory
            // supplies the candidate runtimes.
            string servername = PromptHelper.EnterValue("Enter servername : ");

            string adminportDefault = CommCST.CST_DEFAULT_ADXD_PORT;
            // Leaving the port empty takes CommCST.CST_DEFAULT_ADXD_PORT.
            string adminport = PromptHelper.EnterValue("Enter AdxAdmin port (Default: " + adminportDefault + ")", adminportDefault, PromptHelper.EnterValueOption.Default);
            string adminuser = PromptHelper.EnterValue("Enter AdxAdmin user : ");
            string adminpassword = EnterPasswordValue("Enter AdxAdmin password : ");

            // GetAdxInstall fills install through its out parameter. On any response other than
            // OK, the response is logged through log4net and the method returns without showing
            // the engines menu again.
            string result = ClientBuilder.NewAdxAdmin(servername, adminport, adminuser, adminpassword, _cfgConfig).GetAdxInstall(out CAdxInstall install);
            if (result != AdxServer.CST_RESPONSE_OK)
            {
                log.Error(result);
                return;
            }

            PromptHelper.ShowPromptInfo("Choose the new Runtime to add : ");
            // Only RUNTIME-family components with status IDLE from the remote install are offered.
            List<IAdxComponent> components = PromptHelperLauncher.GetListComponents(install, "RUNTIME", CAdxComponentStatus.IDLE);

            List<string> listPropositions = new List<string>();
            
            foreach (var comp in components)
            {
                listPropositions.Add(comp.Name);
                PromptHelperLauncher.WriteTable(new string[] { comp.Name, comp.Family, comp.Type, comp.Version, comp.Path, comp.Status.ToString() });
            }

            // A default name is offered only when exactly one candidate exists. Otherwise NotEmpty
            // forces an entry, with the names passed as propositions.
            string defaultRuntimeName = components.Count == 1 ? components[0].Name : null;
            var componentRuntimeName = PromptHelper.EnterValue("Enter the Runtime name to use " + (!string.IsNullOrEmpty(defaultRuntimeName) ? "(Default: " + defaultRuntimeName + ")" : string.Empty) + ": ", defaultRuntimeName, PromptHelper.EnterValueOption.NotEmpty, listPropositions);
            // The typed name must match exactly; no match takes the NOT found branch and nothing
            // is saved.
            IAdxComponent newComponent = components.Find(p => p.Name == componentRuntimeName);
            if (newComponent != null)
            {
                // The first runtime of a solution becomes ComponentRuntimeMain; later ones are
                // appended to Components.
                if (this.openedSolution.ComponentRuntimeMain == null)
                {
                    this.openedSolution.ComponentRuntimeMain = newComponent;
                }
                else
                {
                    this.openedSolution.Components.Add(newComponent);
                }
                // The solution is saved at once, with the new component's name passed along.
                _solutionCTRL.SaveSolution(this.openedSolution, newComponent.Name, true, _cfgConfig);
                PromptHelper.ShowPromptInfo("Runtime " + componentRuntimeName + " has been ADDED to your solution " + this.openedSolution.Name);
            }
            else
            {
                PromptHelper.ShowPromptInfo("Runtime " + componentRuntimeName + " NOT found");
            }
            // Shows the engines menu again after both a found and a not-found name. Each further
            // use of entry 5 nests one more RuntimeEngines call.
            RuntimeEngines();
        }


        /// <summary>
        /// Start or Stop Services
        /// </summary>
        /// <param name="runtimeServer">Runtime to start</param>
        /// <param name="action">If server should be started or stopped</param>
        private void StartStopService(IAdxComponent runtimeServer, int action)
        {
            // The server object is built from the component's own service user, password and port
            // settings before it is loaded.
            IServer server = ServerProvider.GetServer(runtimeServer.ServerName, _cfgConfig);
            server.SetUser(runtimeServer.GetStringValue("runtime.login.adxserviceusr"));
            server.SetPwd(runtimeServer.GetStringValue("runtime.login.adxservicepwd"));
            server.SetPort(runtimeServer.GetStringValue("runtime.adxd.adxport"));
            
            // If loading fails, the fixed text "ErrCanGetRuntimeVersion" is shown and nothing is
            // started or stopped.
            if (!_solutionCTRL.LoadServer(server, _cfgConfig))
            {
                PromptHelper.ShowPromptError("ErrCanGetRuntimeVersion");
                return;
            }
            
            // The running state is checked first, so starting a running server or stopping a
            // stopped one only warns and makes no call.
            RuntimeHelper runtimeHelper = new RuntimeHelper(null, null, _cfgConfig);
            if (action == 1 && runtimeHelper.IsRuntimeServerStarted(server, _cfgConfig))
            {
                PromptHelper.ShowPromptWarning(server.GetHostName() + " / " + runtimeServer.Name + " is already started.");
                return;
            }
            else if (action == 2 && !runtimeHelper.IsRuntimeServerStarted(server,_cfgConfig))
            {
                PromptHelper.ShowPromptWarning(server.GetHostName() + " / " + runtimeServer.Name + " is already stopped.");
                return;
            }

            string result, armsg, adxmsg;
            // Action 1 starts. Every other value takes the stop branch; the callers in this file
            // pass only 1 or 2.
            if (action == 1)
            {
                result = runtimeHelper.StartRuntime(runtimeServer, server, out armsg, out adxmsg);
            }
            else
            {
                result = runtimeHelper.StopRuntime(runtimeServer, server, out armsg, out adxmsg);
            }
            // Success is a literal comparison with "OK"; any other result text is treated as a
            // warning.
            if (result == "OK")
            {
                // Each extra message is appended only when it is not empty, so a bare success
                // prints just the result and service name.
                PromptHelper.ShowPromptInfo(result + " " + (action == 1 ? "Service " + runtimeServer.Name + " started" : "Service " + runtimeServer.Name + " stopped") + " " + (!string.IsNullOrEmpty(armsg) ? " : " + armsg : string.Empty) + "   " + (!string.IsNullOrEmpty(adxmsg) ? " : " + adxmsg : string.Empty));
            }
            else
            {
                // On the warning path adxmsg is always appended after " : ", even when it is
                // empty.
                PromptHelper.ShowPromptWarning(result + " " + (!string.IsNullOrEmpty(armsg) ? " : " + armsg : string.Empty) + " : " + adxmsg);
            }
        }

        /// <summary>
        /// Exports one folder. The user picks the folder and target directory, reviews the default
        /// options and may change them. The runtime's XML and the options go into a
        /// FolderConfigurator in export mode.
        /// </summary>
        private void ExportFolder()
        {
            // Check configured folders
            var folders = GetFolders();
            foreach (var folder in folders)
            {
                // Null folder entries print as empty lines.
                PromptHelper.ShowPromptInfo(folder ?? "");
            }

            // Prompt of selecting the folder to Export
            var Foldername = PromptHelper.EnterValue("Enter foldername to export : ", null, PromptHelper.EnterValueOption.NotEmpty, folders);
            // An empty answer takes "SVG". The prompt accepts either a subfolder name or an
            // absolute path.
            var exportDir = PromptHelper.EnterValue("Enter export directory (Subfolder, or absolute path - Default: SVG) : ", "SVG", PromptHelper.EnterValueOption.Default);

            // Default values
            var exportOnlyStructure = false;
            var useBulkCopyUtility = false;
            var delete_folder_cmd = true;
            var useRepAddon = false;
            var useMultiThreading = false;
            var maxMultiThreads = 0;
            // Falls back to DefaultMainRuntimeComponent when no default runtime is set. Its Name
            // is read just below, so one of the two must be non-null.
            var selectedRuntime = SolutionHelper.GetDefaultRuntime(this.openedSolution) ?? this.openedSolution.DefaultMainRuntimeComponent;

            // Shows the current defaults in one question; the default answer is useMultiThreading,
            // which is still false here, so an empty reply keeps every option.
            var changeOptions = PromptHelper.EnterBooleanValue("Do you want to change default options ? (Default: No) " + Config.LocalPlatformBr
                + string.Format("Export only structure, WITHOUT data={0}, {1}", exportOnlyStructure, Config.LocalPlatformBr)
                + string.Format("Use bulk copy utility to export to .dmp files={0}, {1}", useBulkCopyUtility, Config.LocalPlatformBr)
                + string.Format("Delete '{0}' folder before Export={1}, {2}", exportDir, delete_folder_cmd, Config.LocalPlatformBr)
                + "Runtime=" + selectedRuntime.Name + " " + Config.LocalPlatformBr
                + string.Format("MultiThread={0} {1}", useMultiThreading, (useMultiThreading ? string.Format("{0} threads", maxMultiThreads) : "")), useMultiThreading);

            if (changeOptions)
            {
                // Each yes/no prompt states its own default, and an empty answer keeps it.
                exportOnlyStructure = PromptHelper.EnterBooleanValue("Do you want to export only structure, WITHOUT data  (Default: No) ?", false);
                useBulkCopyUtility = PromptHelper.EnterBooleanValue("Use bulk copy utility (BCP) and export .dmp files ? (Default: No) : ", false);
                delete_folder_cmd = PromptHelper.EnterBooleanValue("Delete '" + exportDir + "' folder before Export, if exists ? (Default: Yes) : ", true);

                // The runtime can be changed only when the solution has more than one main
                // runtime.
                if (this.openedSolution.ComponentRuntimeMains.Count > 1)
                {
                    List<string> listPropositions = new List<string>();
                    foreach (var comp in this.openedSolution.ComponentRuntimeMains)
                    {
                        listPropositions.Add(comp.Name);
                    }
                    string runtimeName = PromptHelper.EnterValue("Runtime (Default: " + selectedRuntime.Name + ") : ", selectedRuntime.Name, PromptHelper.EnterValueOption.Default, listPropositions);
                    if (!string.IsNullOrEmpty(runtimeName))
                    {
                        // An unknown name makes GetComponentRuntimeMain fall through, so
                        // selectedRuntime keeps its previous value.
                        selectedRuntime = this.openedSolution.GetComponentRuntimeMain(runtimeName) ?? selectedRuntime;
                    }
                }
                useMultiThreading = PromptHelper.EnterBooleanValue(string.Format("MultiThread mode ? (Default: {0}) : ", useMultiThreading), useMultiThreading);
                if (useMultiThreading)
                {
                    // maxMultiThreads stays 0 unless multithreading is turned on. In that case an
                    // empty answer takes SolutionHelper.DefaultMaxMultiThreads.
                    maxMultiThreads = PromptHelper.EnterIntValue(string.Format("Max number of threads? (Default: {0}) : ", SolutionHelper.DefaultMaxMultiThreads), SolutionHelper.DefaultMaxMultiThreads);
                }
            }

            // Prepare configuration
            if (useBulkCopyUtility)
            {
                // Bulk copy forces a structure-only export: choosing BCP but answering No to
                // structure-only still exports only structure.
                exportOnlyStructure = true;
            }

            FolderConfigurator folderConfigurator = new FolderConfigurator(openedSolution, openedSolution, selectedRuntime.ToXml(), FolderConfigurator.CST_EXPORT_FOLDER, useBulkCopyUtility, exportOnlyStructure, useRepAddon, Foldername, null, exportDir, delete_folder_cmd, useMultiThreading, maxMultiThreads, _cfgConfig);

            // Exec configuration
            int result = MonitorConfigurator(folderConfigurator);

            // The failure message names the folder before ExitWithMessage ends the run.
            if (result != CExitCode.OK && result != CExitCode.ConfigureSucceededWithWarning)
            {
                string message = "Error during folder Export " + Foldername + " !";
                ExitWithMessage(CExitCode.ConfigureFolderConfigurationFailed, message);
                return;
            }

            // Display results
            WriteInfoMessage("---------------------------------------------------------------------");
        }


        /// <summary>
        /// Menu de duplication d'un dossier.
        /// Display list solution folders with lib.
        /// Ask the user to enter the new folder name.
        /// </summary>
        private void CopyFolder()
        {
            // Shows the solution's folders; GetFolders then supplies the same names as
            // propositions for the source prompt.
            PromptHelperLauncher.ShowSolutionFolders(openedSolution, _solutionCTRL, _cfgConfig);

            List<string> foldernames = GetFolders();
            // Stays null and is passed unchanged to the copy overload.
            string directory = null;
            string lib = PromptHelper.EnterValue("Enter source folder to copy : ", null, PromptHelper.EnterValueOption.NotEmpty, foldernames);
            string newlib = PromptHelper.EnterValue("Enter new foldername : ", null, PromptHelper.EnterValueOption.NotEmpty);

            // Check library existence
            if (!PromptHelperLauncher.ListExistingFolders(openedSolution, _solutionCTRL, _cfgConfig).Contains(lib))
            {
                // The source folder must be among those ListExistingFolders reports. The new
                // folder name is not checked here.
                PromptHelper.ShowPromptError("Error: Folder '" + lib + "' doesn't exist or hasn't been found in solution " + openedSolution.Name + ".");
                return;
            }

            // Default values
            bool copyAll = true;
            // copyAll is later set to this value, so turning off native export/import turns off
            // copyAll too.
            bool useDbExportImport = true;
            // Builds an execution id from SVG followed by the local year, month, day, hour and
            // minute, twelve digits in all.
            string executionId = string.Format("SVG{0:yyyyMMddHHmm}", DateTime.Now);
            // Data and index sizes are taken from CommCST and passed on as strings.
            string sizedata = CommCST.SizeData.ToString();
            string sizeindex = CommCST.SizeIndex.ToString();
            bool sqlFilegroup = true;
            // Server type, runtime server name and the two folder names are fixed here. Only the
            // two folder names can be changed through the options prompts.
            string severtype = "ADMIN";
            string runtimeservername = "";
            var cpyFolderReference = "X3";
            var cpyFolder = "X3";

            bool useMultiThreading = false;
            int maxMultiThreads = 0;

            // Select Runtime
            List<string> defaultRuntimeInSettings = SolutionHelper.GetDefaultRuntimeInSettings(openedSolution.Name);
            // With no default runtime in settings, the list is filled with the main runtime's name
            // and then its server name, keeping the [name, server] layout.
            if (!defaultRuntimeInSettings.Any())
            {
                defaultRuntimeInSettings.Add(openedSolution.DefaultMainRuntimeComponent.Name);
                defaultRuntimeInSettings.Add(openedSolution.DefaultMainRuntimeComponent.ServerName);
            }

            // Element 0 is the runtime name and element 1 its server. A settings list with only
            // one entry leaves the server null.
            var serveradname = defaultRuntimeInSettings.Count > 0 ? defaultRuntimeInSettings[0] : null;
            var runtimeserveradname = defaultRuntimeInSettings.Count > 1 ? defaultRuntimeInSettings[1] : null;

            // Ask user choices
            var changeOptions = PromptHelper.EnterBooleanValue("Do you want to change default options ? (Default: No) " + Config.LocalPlatformBr
                                + string.Format("UseDbExportImport={0}, {1}", useDbExportImport, Config.LocalPlatformBr)
                                + "ReferenceFolder=" + cpyFolderReference + ", CopyFolder=" + cpyFolder + " " + Config.LocalPlatformBr
                                + string.Format("Use SQL filegroups={0}  SizeData={1}  SizeIndex={2} {3}", sqlFilegroup, sizedata, sizeindex, Config.LocalPlatformBr)
                                + "Runtime=" + serveradname + "  RuntimeServername=" + runtimeserveradname + " " + Config.LocalPlatformBr
                                + string.Format("MultiThread={0} {1}", useMultiThreading, (useMultiThreading ? string.Format("{0} threads", maxMultiThreads) : "")), false);

            // Only a yes answer opens the option prompts; the question above defaults to false.
            if (changeOptions)
            {
                // Ask user options changes
                useDbExportImport = PromptHelper.EnterBooleanValue(string.Format("Use native DbExportImport (Default: {0}) : ", useDbExportImport), useDbExportImport);
                // NotEmpty keeps both folder names non-empty; an empty reply takes the shown
                // default.
                cpyFolderReference = PromptHelper.EnterValue("Reference folder (Default: " + cpyFolderReference + ") : ", cpyFolderReference, PromptHelper.EnterValueOption.NotEmpty);
                cpyFolder = PromptHelper.EnterValue("Folder copy (Default: " + cpyFolder + ") : ", cpyFolder, PromptHelper.EnterValueOption.NotEmpty);
                sqlFilegroup = PromptHelper.EnterBooleanValue(string.Format("Use SQL filegroups (Default: {0}) : ", sqlFilegroup), sqlFilegroup);

                // The runtime is asked only with more than one main runtime. Only its name
                // changes; runtimeserveradname keeps the value from settings or the fallback.
                if (openedSolution.ComponentRuntimeMains.Count > 1)
                {
                    List<string> listPropositions = new List<string>();
                    foreach (var comp in this.openedSolution.ComponentRuntimeMains)
                    {
                        listPropositions.Add(comp.Name);
                    }
                    serveradname = PromptHelper.EnterValue("Runtime (Default: " + serveradname + ") : ", serveradname, PromptHelper.EnterValueOption.Default, listPropositions);
                }

                // Same thread rules as ExportFolder: the count is asked only when multithreading
                // is on, and otherwise stays 0.
                useMultiThreading = PromptHelper.EnterBooleanValue(string.Format("MultiThread mode ? (Default: {0}) : ", useMultiThreading), useMultiThreading);
                if (useMultiThreading)
                {
                    maxMultiThreads = PromptHelper.EnterIntValue(string.Format("Max number of threads? (Default: {0}) : ", SolutionHelper.DefaultMaxMultiThreads), SolutionHelper.DefaultMaxMultiThreads);
                }
            }

            // Duplicate folder
            copyAll = useDbExportImport;

            // Exec copy
            CopyFolder(lib, directory, newlib, copyAll, useDbExportImport, executionId, sizedata, sizeindex, sqlFilegroup, severtype, runtimeservername, cpyFolderReference, cpyFolder, serveradname, runtimeserveradname, useMultiThreading, maxMultiThreads);
        }

        #endregion
    }
}
