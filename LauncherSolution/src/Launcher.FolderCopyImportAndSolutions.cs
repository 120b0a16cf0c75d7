/*
 * Runs folder copy, interactive folder import and solution management for the console launcher,
 * and lists folders and archives on remote servers. A copy runs a FolderConfigurator and then one
 * or two ApplicationConfigurators, each through MonitorConfigurator, and exits with a failure code
 * on any status other than OK or succeeded-with-warning. The methods share the instance fields
 * openedSolution, _solutionCTRL, _cfgConfig and _moduleSolution. ConnectSolution and
 * CreateSolution set openedSolution, and the prompt-driven and remote-listing methods expect it to
 * be set before they run. Remote listings connect a Sadfsq client, run a Unix or DOS command
 * chosen by the server platform, and parse the text it returns.
 */
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Launcher;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Solution.Configurators;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace BeldeLix.Console.Solution
{
    public partial class Launcher : CLauncherBase
    {
        /// <summary>
        /// Copy Folder From Server 
        /// </summary>
        private void CopyFolder(string sourceFoldername, string sourceHistofoldername, string destFolderName, bool noData, bool usedbexportimport, string svgName, string strSizDat, string strSizIdx, bool useGrp, string safeX3Usr, string safeX3Pwd, string referenceFolder, string strDosCop, string processFromRuntimeName, string processFromRuntimeServername, bool multithreads, int maxThreads)
        {
            // ts is the start time used for the elapsed time logged at the end. multithreadsMode
            // is always true here and goes to the FolderConfigurator separately from the caller's
            // multithreads flag.
            DateTime ts = DateTime.Now; bool multithreadsMode = true;
            // The log text gets one line per option, each ending with Config.LocalPlatformBr.
            // Empty options are left out, and the password is written only as <hidden>.
            string infoMsg = "Starting copy folder process from runtime " + (!string.IsNullOrEmpty(processFromRuntimeName) ? processFromRuntimeName : "") + ". " + Config.LocalPlatformBr;
            infoMsg += "  Source folder: " + sourceFoldername + " " + Config.LocalPlatformBr;
            if (!string.IsNullOrEmpty(sourceHistofoldername)) { infoMsg += "  Source archived folder: " + sourceHistofoldername + " " + Config.LocalPlatformBr; }
            if (!string.IsNullOrEmpty(destFolderName)) { infoMsg += "  Destination folder: " + destFolderName + " " + Config.LocalPlatformBr; }
            if (!string.IsNullOrEmpty(svgName)) { infoMsg += "  SvgName: " + svgName + " " + Config.LocalPlatformBr; }
            if (noData) { infoMsg += string.Format("  NoData: {0} {1}", noData, Config.LocalPlatformBr); }
            if (usedbexportimport) { infoMsg += string.Format("  UseDbExportImport: {0} {1}", usedbexportimport, Config.LocalPlatformBr); }
            if (!string.IsNullOrEmpty(strSizDat)) { infoMsg += "  SizDat: " + strSizDat + " " + Config.LocalPlatformBr; }
            if (!string.IsNullOrEmpty(strSizIdx)) { infoMsg += "  SizIdx: " + strSizIdx + " " + Config.LocalPlatformBr; }
            // UseFileGroups is logged even when false, unlike the other flags.
            infoMsg += string.Format("  UseFileGroups: {0}  {1}", useGrp, Config.LocalPlatformBr);
            if (!string.IsNullOrEmpty(safeX3Usr)) { infoMsg += "  AdxUsr: " + safeX3Usr + " " + Config.LocalPlatformBr; }
            if (!string.IsNullOrEmpty(safeX3Pwd)) { infoMsg += "  AdxPwd: <hidden> " + Config.LocalPlatformBr; }
            if (!string.IsNullOrEmpty(referenceFolder)) { infoMsg += "  DosRef: " + referenceFolder + " " + Config.LocalPlatformBr; }
            if (!string.IsNullOrEmpty(strDosCop)) { infoMsg += "  DosCop: " + strDosCop + " " + Config.LocalPlatformBr; }
            if (!string.IsNullOrEmpty(processFromRuntimeName)) { infoMsg += "  Runtime: " + processFromRuntimeName + " " + Config.LocalPlatformBr; }
            if (!string.IsNullOrEmpty(processFromRuntimeServername)) { infoMsg += "  Runtime servername: " + processFromRuntimeServername + " " + Config.LocalPlatformBr; }
            if (multithreads) { infoMsg += string.Format("  MultiThreads enabled: {0} thread(s) max. {1}", maxThreads, Config.LocalPlatformBr); }

            string viewFolderName = string.Empty;
            // With an archived source, the view folder is "H" plus the destination, so destination
            // TEST gives HTEST. Without one, viewFolderName stays empty and a null archive name
            // becomes empty, which lets later checks treat null and empty the same.
            if (string.IsNullOrEmpty(sourceHistofoldername)) { sourceHistofoldername = string.Empty; } else { viewFolderName = "H" + destFolderName; }
            WriteInfoMessage(infoMsg);

            IAdxComponent runtimeMain;
            // When no solution is open, it is loaded from the host, and the runtime, database and
            // application must all be ACTIVE. When a solution is already open, that status check
            // is skipped.
            if (openedSolution == null)
            {
                LoadTargetSolution();
                openedSolution = LoadSolutionFromHost();
                runtimeMain = SolutionHelper.GetDefaultRuntime(openedSolution);

                if (!string.IsNullOrEmpty(processFromRuntimeName))
                {
                    // A named runtime replaces the default only if the solution finds it;
                    // otherwise ?? keeps the default.
                    runtimeMain = openedSolution.GetComponentRuntimeMain(processFromRuntimeName, processFromRuntimeServername) ?? runtimeMain;
                }

                if (runtimeMain.Status != CAdxComponentStatus.ACTIVE || openedSolution.ComponentDatabase.Status != CAdxComponentStatus.ACTIVE || openedSolution.ComponentApplication.Status != CAdxComponentStatus.ACTIVE)
                {
                    ExitWithMessage(CExitCode.ConfigureFolderConfigurationFailed, string.Format("Solution must be configured : RuntimeMain={0}  Database={1}  Application={2}", runtimeMain.Status, openedSolution.ComponentDatabase.Status, openedSolution.ComponentApplication.Status));
                    // The return stops the copy here, so no configurator is built for an
                    // unconfigured solution.
                    return;
                }
            }
            else
            {
                runtimeMain = SolutionHelper.GetDefaultRuntime(openedSolution);

                if (!string.IsNullOrEmpty(processFromRuntimeName))
                {
                    runtimeMain = openedSolution.GetComponentRuntimeMain(processFromRuntimeName, processFromRuntimeServername) ?? runtimeMain;
                }
            }

            // The source folder must appear in the solution's existing folders, and List.Contains
            // compares case-sensitively.
            List<string> lstfld = PromptHelperLauncher.ListExistingFolders(openedSolution, _solutionCTRL, _cfgConfig);
            if (!lstfld.Contains(sourceFoldername))
            {
                ExitWithMessage(26, "Error: Folder " + sourceFoldername + " doesn't exist or hasn't been found in solution " + openedSolution.Name + ".");
                return;
            }

            // The folder step runs first in remote import or duplicate mode, and it must succeed
            // before any application step is built.
            FolderConfigurator folderConfigurator = new FolderConfigurator(openedSolution, openedSolution, runtimeMain.ToXml(), FolderConfigurator.CST_REMOTEIMPORT_OR_DUP_FOLDER, usedbexportimport, noData, false, sourceFoldername, sourceHistofoldername,
                destFolderName, viewFolderName, svgName, multithreadsMode, multithreads, maxThreads, _cfgConfig);

            int status = MonitorConfigurator(folderConfigurator);
            // Both OK and ConfigureSucceededWithWarning count as success; any other status ends
            // the copy.
            if (status != CExitCode.OK && status != CExitCode.ConfigureSucceededWithWarning)
            {
                string errorMsg = "Error during folder copy " + sourceFoldername + " !";
                ExitWithMessage(CExitCode.ConfigureFolderConfigurationFailed, errorMsg);
                return;
            }

            // copyparam is positional, so order matters: flags, then destination, svgName,
            // "False", data and index sizes, file group mode, user, password, reference folder,
            // copy folder, destination again, view folder, generate-all, test mode, multithreads
            // and max threads. For example, with manual configuration, noData set and no archive,
            // it begins /M, /IMPFLD, /NOSVGDATA and then the destination.
            List<string> copyparam = new List<string>();

            // /M is added only when the database component's manualconf flag is true.
            if (openedSolution.ComponentDatabase.GetBoolValue("component.database.manualconf")) { copyparam.Add("/M"); }
            copyparam.Add("/IMPFLD");
            // /NOSVGDATA is added when data is skipped or when the database export/import path is
            // used.
            if (noData || usedbexportimport) { copyparam.Add("/NOSVGDATA"); }
            if (usedbexportimport) { copyparam.Add("/USEDBIMP"); }
            if (!string.IsNullOrEmpty(sourceHistofoldername)) { copyparam.Add("/HISTO"); }
            copyparam.Add(destFolderName);
            copyparam.Add(svgName);
            copyparam.Add("False");
            copyparam.Add(strSizDat);
            copyparam.Add(strSizIdx);

            // Oracle always forces the non-filegroup mode, and this also applies to the archive
            // parameter list built below because it reads the same variable.
            if (openedSolution?.ComponentDatabase.Type == "ORACLE") useGrp = false;

            // "2" selects file groups and "1" selects none.
            copyparam.Add((useGrp) ? "2" : "1");
            copyparam.Add(safeX3Usr); copyparam.Add(safeX3Pwd);
            copyparam.Add(referenceFolder);
            copyparam.Add(strDosCop);
            // The view folder slot is filled only for an archive copy, otherwise it is empty.
            copyparam.Add(destFolderName); copyparam.Add(string.IsNullOrEmpty(sourceHistofoldername) ? string.Empty : viewFolderName);
            copyparam.Add("false"); // Generate all
            copyparam.Add("false"); // TestMode
            // bool.ToString produces "True" or "False" here.
            copyparam.Add(multithreads.ToString());
            copyparam.Add(maxThreads.ToString());

            ApplicationConfigurator appliConfigurator = new ApplicationConfigurator(openedSolution, openedSolution.ComponentApplication.ToXml(), runtimeMain.ToXml(), copyparam.ToArray(), _solutionCTRL, _cfgConfig);

            // The archive configurator stays null unless an archived source was given, and it is
            // passed to MonitorConfigurator either way.
            ApplicationConfigurator appliConfiguratorHisto = null;
            if (!string.IsNullOrEmpty(sourceHistofoldername))
            {
                // This list mirrors copyparam with a few differences: /VIEW replaces /HISTO, the
                // view folder replaces the destination as the first positional value, the third
                // value is lowercase "false", and the view slot is empty.
                List<string> copyparamHisto = new List<string>();
                if (openedSolution.ComponentDatabase.GetBoolValue("component.database.manualconf")) { copyparamHisto.Add("/M"); }
                copyparamHisto.Add("/IMPFLD");
                if (noData || usedbexportimport) { copyparamHisto.Add("/NOSVGDATA"); }
                if (usedbexportimport) { copyparamHisto.Add("/USEDBIMP"); }
                copyparamHisto.Add("/VIEW");
                copyparamHisto.Add(viewFolderName);
                copyparamHisto.Add(svgName);
                copyparamHisto.Add("false");
                copyparamHisto.Add(strSizDat);
                copyparamHisto.Add(strSizIdx);
                copyparamHisto.Add((useGrp) ? "2" : "1");
                copyparamHisto.Add(safeX3Usr); copyparamHisto.Add(safeX3Pwd);
                copyparamHisto.Add(referenceFolder);
                copyparamHisto.Add(strDosCop);
                copyparamHisto.Add(destFolderName);
                copyparamHisto.Add("");
                copyparamHisto.Add("false"); // Generate all
                copyparamHisto.Add("false"); // TestMode
                copyparamHisto.Add(multithreads.ToString());
                copyparamHisto.Add(maxThreads.ToString());

                appliConfiguratorHisto = new ApplicationConfigurator(openedSolution, openedSolution.ComponentApplication.ToXml(), runtimeMain.ToXml(), copyparamHisto.ToArray(), _solutionCTRL, _cfgConfig);
            }

            // MonitorConfigurator yields one status per step. The first failing step exits, and
            // the steps after it are not checked.
            foreach (int stepStatus in MonitorConfigurator(appliConfigurator, appliConfiguratorHisto))
            {
                if (stepStatus != CExitCode.OK && stepStatus != CExitCode.ConfigureSucceededWithWarning)
                {
                    ExitWithMessage(CExitCode.ConfigureFolderConfigurationFailed, "Error during folder copy");
                    return;
                }
            }

            // The elapsed time is logged in TimeSpan's default format.
            WriteInfoMessage("Copy folder process finished in  " + ((DateTime.Now.Subtract(ts))).ToString());
            WriteInfoMessage("---------------------------------------------------------------------");
        }

        /// <summary>
        /// Import environment
        /// </summary>
        private void ImportFolderFromPrompt()
        {
            // The folders come from the default runtime's server. They are shown to the user and
            // also serve as the allowed answers for the folder name prompt.
            List<string> lstfld = GetFolders();

            foreach (string strfld in lstfld)
            {
                PromptHelper.ShowPromptInfo(strfld + "");
            }

            // The default runtime may be replaced below if the user picks another one.
            IAdxComponent currentDefaultRuntime = SolutionHelper.GetDefaultRuntime(openedSolution);

            // The defaults are an SVG directory, sizes from CommCST, file groups on, user ADMIN
            // with an empty password, X3 for both the reference and copy folders, every flag off,
            // the default runtime, and no multithreading with 0 threads.
            ImportOptions importOptions = new ImportOptions()
            {
                FolderName = PromptHelper.EnterValue("Enter foldername to import : ", null, PromptHelper.EnterValueOption.NotEmpty, lstfld),
                SvgName = PromptHelper.EnterValue("Enter SVG directory (Default: SVG) : ", "SVG", PromptHelper.EnterValueOption.Default),
                FolderHistoName = "",
                SizeData = CommCST.SizeData,
                SizeIdx = CommCST.SizeIndex,
                UseSqlFilegroups = true,
                SafeX3Usr = "ADMIN",
                SafeX3Pwd = "",
                ReferenceFolder = "X3",
                CopyFolder = "X3",

                Nodata = false,
                UseDbImport = false,
                SizeFromSrf = false,
                NoSupervisorInit = false,
                TestMode = false,
                DelSvg = false,
                OnlyHisto = false,

                Runtime = currentDefaultRuntime?.Name,
                RuntimeServername = currentDefaultRuntime?.ServerName,
                MultiThreadsMode = false,
                MaxNumberOfThreads = 0
            };

            // The summary shows the current defaults. On Oracle, UseSqlFilegroups is labelled as
            // no-logging, so the same field carries a different meaning in the prompts.
            string defaultString = "Do you want to change default options ? (Default: No)  " + Config.LocalPlatformBr +
                string.Format("Don't import data={0}, Dump Import={1}, Size from Srf={2} {3}", importOptions.Nodata, importOptions.UseDbImport, importOptions.SizeFromSrf, Config.LocalPlatformBr);
            if (openedSolution.ComponentDatabase.Type == "ORACLE")
                defaultString += string.Format("NoLogging during import={0}  ", importOptions.UseSqlFilegroups);
            else
                defaultString += string.Format("UseFileGroups={0}  ", importOptions.UseSqlFilegroups);

            defaultString += string.Format("SizeData={0}  SizeIndex={1}{2}", importOptions.SizeData, importOptions.SizeIdx, Config.LocalPlatformBr)
                + "Runtime=" + importOptions.Runtime;

            // Options are edited only if the user answers yes; otherwise the defaults above go
            // straight to the import.
            if (PromptHelper.EnterBooleanValue(defaultString, false))
            {
                // The runtime names become the allowed answers for the runtime prompt.
                List<string> rmList = new List<string>();
                foreach (IAdxComponent rm in openedSolution.ComponentRuntimeMains)
                {
                    rmList.Add(rm.Name);
                }

                importOptions.Nodata = PromptHelper.EnterBooleanValue("Don't import data, only structure ? (Default: No) : ", false);
                importOptions.UseDbImport = PromptHelper.EnterBooleanValue("Use BCP Bulk Copy utility and read .dmp files ? (Default: No) : ", false);
                importOptions.SizeFromSrf = PromptHelper.EnterBooleanValue("Compress data / Size from Srf ? (Default: No) : ", false);

                if (openedSolution.ComponentDatabase.Type == "ORACLE")
                    importOptions.UseSqlFilegroups = PromptHelper.EnterBooleanValue(string.Format("No logging during import (Default: {0}) : ", importOptions.UseSqlFilegroups), importOptions.UseSqlFilegroups);
                else
                    importOptions.UseSqlFilegroups = PromptHelper.EnterBooleanValue(string.Format("Use SQL filegroups (Default: {0}) : ", importOptions.UseSqlFilegroups), importOptions.UseSqlFilegroups);

                // Data and index sizes are asked for only when file groups (or no-logging on
                // Oracle) are on.
                if (importOptions.UseSqlFilegroups)
                {
                    importOptions.SizeData = PromptHelper.EnterIntValue(string.Format("Size data (Default: {0}) : ", importOptions.SizeData), importOptions.SizeData);
                    importOptions.SizeIdx = PromptHelper.EnterIntValue(string.Format("Size index (Default: {0}) : ", importOptions.SizeIdx), importOptions.SizeIdx);
                }

                // The runtime prompt appears only when the solution has more than one runtime.
                if (rmList.Count > 1)
                {
                    importOptions.Runtime = PromptHelper.EnterValue("Runtime (Default: " + currentDefaultRuntime.Name + ") : ", currentDefaultRuntime.Name, PromptHelper.EnterValueOption.Default, rmList);
                    if (!string.IsNullOrEmpty(importOptions.Runtime))
                    {
                        // The lookup uses the chosen name with the server name of the original
                        // default runtime. If nothing matches, the previous runtime is kept.
                        currentDefaultRuntime = openedSolution.GetComponentRuntimeMain(importOptions.Runtime, importOptions.RuntimeServername) ?? currentDefaultRuntime;
                    }

                }

                importOptions.MultiThreadsMode = PromptHelper.EnterBooleanValue(string.Format("Use MultiThread mode ? (Default: {0}) : ", importOptions.MultiThreadsMode), importOptions.MultiThreadsMode);
                if (importOptions.MultiThreadsMode)
                {
                    // The thread count defaults to SolutionHelper.DefaultMaxMultiThreads. If
                    // multithreading is declined, MaxNumberOfThreads stays 0.
                    importOptions.MaxNumberOfThreads = PromptHelper.EnterIntValue(string.Format("Number of max. threads ? (default: {0}) : ", SolutionHelper.DefaultMaxMultiThreads), SolutionHelper.DefaultMaxMultiThreads);
                }
            }

            // The runtime passed here is the one the user chose, which can differ from the
            // solution default.
            int status = ImportFolderLaunch(importOptions, openedSolution, currentDefaultRuntime, false);
            // Success follows the same rule as the copy: OK or succeeded-with-warning.
            if (status != CExitCode.OK && status != CExitCode.ConfigureSucceededWithWarning)
            {
                ExitWithMessage(CExitCode.ConfigureFolderConfigurationFailed, string.Format("Error during folder import {0}, SVGName: {1}.  FinalStatus: {2}  (ImportFolderFromPrompt)",
                    importOptions.FolderName, importOptions.SvgName, status));
                return;
            }

            WriteInfoMessage("---------------------------------------------------------------------");
        }

        /// <summary>
        /// PasswordValue
        /// </summary>
        /// <param name="promptLabel"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private static string EnterPasswordValue(string promptLabel, string password)
        {
            // The label is always shown. A non-empty password passed in is returned as is, and the
            // user is prompted only when it is null or empty.
            string strPwd;
            PromptHelper.ShowPromptInfo(promptLabel);

            if (!string.IsNullOrEmpty(password))
                strPwd = password;
            else
                strPwd = PromptHelper.EnterPassword();

            return strPwd;
        }

        /// <summary>
        /// PasswordValue
        /// </summary>
        /// <param name="promptLabel"></param>
        /// <returns></returns>
        private static string EnterPasswordValue(string promptLabel)
        {
            // This overload always prompts after showing the label.
            PromptHelper.ShowPromptInfo(promptLabel);
            return PromptHelper.EnterPassword();
        }

        /// <summary>
        /// Uses solName or, if it is empty, prompts with the known solution names. The match
        /// ignores case. Returns false when no solution matches or loading fails, and leaves
        /// openedSolution unchanged in both cases. On success it sets the open solution, its name
        /// and host, and prints each component's status.
        /// </summary>
        private bool ConnectSolution(string solName)
        {
            // The prompt label is printed even when solName is already supplied.
            PromptHelper.ShowPromptInfo("Enter the solution name :");
            string solutionName = solName;
            List<string> lstsolname = this._moduleSolution.CAdxSolutionList.SolutionsValues.Select(p => p.Name).ToList<string>();
            if (string.IsNullOrEmpty(solutionName))
                solutionName = PromptHelper.EnterValue("", null, PromptHelper.EnterValueOption.NotEmpty, lstsolname);

            // Find returns the first solution whose name matches ignoring case, or null if none
            // does.
            IAdxSolution solution = this._moduleSolution.CAdxSolutionList.SolutionsValues.Find(p => p.Name.Equals(solutionName, StringComparison.InvariantCultureIgnoreCase));

            if (solution == null)
            {
                PromptHelper.ShowPromptInfo("Solution '" + solutionName + "' NOT found");
                return false;
            }

            PromptHelper.ShowPromptInfo("Connecting to Solution '" + solutionName + "' " + solution.Label + " ...");
            bool bolConnect = this._solutionCTRL.LoadSolution(solution);

            if (bolConnect)
            {
                this.openedSolution = solution;
                this.SolutionName = solution.Name;
                this.SolutionMainHost = solution.Server;
                // Only the first runtime name in the settings is marked (DEFAULT). If the list is
                // empty, no runtime is marked.
                List<string> runtimeMains = SolutionHelper.GetDefaultRuntimeInSettings(solution.Name);

                PromptHelper.ShowPromptInfo(string.Format("Database component {0}   Status: {1}", solution.ComponentDatabase.Name, solution.ComponentDatabase.Status));
                PromptHelper.ShowPromptDefault(solution.ComponentDatabase.ServerName ?? "");

                PromptHelper.ShowPromptInfo(string.Format("Application component {0}   Status: {1}", solution.ComponentApplication.Name, solution.ComponentApplication.Status));
                PromptHelper.ShowPromptDefault(solution.ComponentApplication.ServerName ?? "");

                foreach (IAdxComponent comp in solution.ComponentRuntimeMains)
                {
                    PromptHelper.ShowPromptInfo(string.Format("Runtime component {0}    Status: {1}  {2}", comp.Name, comp.Status, (runtimeMains.Count > 0 && (runtimeMains[0] == comp.Name)) ? "(DEFAULT)" : string.Empty));
                    PromptHelper.ShowPromptDefault(comp.ServerName + "  " + comp.Version);
                }

                PromptHelper.ShowPromptInfo("");
                PromptHelper.ShowPromptInfo("Connected to " + solutionName + ".");
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// A null list means every known solution. Each solution prints one table row of name,
        /// label and type, and an empty list prints "None".
        /// </summary>
        private void ListSolutions(List<IAdxSolution> list)
        {
            if (list == null)
                list = this._moduleSolution.CAdxSolutionList.SolutionsValues;

            foreach (IAdxSolution sol in list)
            {
                PromptHelperLauncher.WriteTable(new string[] { sol.Name, sol.Label, sol.Type });
            }

            if (list.Count == 0)
            {
                PromptHelper.ShowPromptInfo("None");
            }

        }
        private void CreateSolution()
        {
            // When ConnectNewSolution returns null, nothing is opened or saved.
            IAdxSolution newSolution = ConnectNewSolution();
            if (newSolution == null)
                return;

            PromptHelper.ShowPromptInfo("Create and save solution " + newSolution.Name + " ... ");
            openedSolution = newSolution;
            this.SolutionName = openedSolution.Name;
            this.SolutionMainHost = openedSolution.Server;

            // Any entry with the same name is removed before the new one is added, and then the
            // solution list is saved.
            _moduleSolution.GetSolutionList().Remove(newSolution.Name);
            _moduleSolution.GetSolutionList().Add(newSolution.Name, newSolution);
            _moduleSolution.SaveSolutions();

            PromptHelper.ShowPromptInfo("Solution " + newSolution.Name + " inserted.");

            // After saving, the solutions and parameters are shown and configuration of the new
            // solution begins.
            this.ListSolutions(null);
            this.ViewParameters();
            this.ConfigureParameters(newSolution);
        }

        /// <summary>
        /// Lists the *.tar.gz.* files in the application path on the solution's main server. On a
        /// failed connection or command, it shows the error and returns an empty list.
        /// </summary>
        private List<string> GetRemoteZipFilesList()
        {
            List<string> zipFiles = new List<string>();
            ISadFsq adxSadFsq = ClientBuilder.NewSadfsq(ServerProvider.GetServer(openedSolution.Server, _cfgConfig), _cfgConfig);
            string result = adxSadFsq.Connect();
            if (result != AdxServer.CST_RESPONSE_OK)
            {
                PromptHelper.ShowPromptError(_textHelper?.GetText("errCanConnect") ?? "");
                return zipFiles;
            }
            string results;
            string errors;
            if (adxSadFsq.Platform == ConfigCST.CST_UNIX)
            {
                // Each single quote becomes '\'' so the path stays one shell word. For example,
                // /opt/a'b becomes '/opt/a'\''b', and a null path becomes ''.
                string quotedPath = "'" + (openedSolution.ComponentApplication.Path ?? string.Empty).Replace("'", "'\\''") + "'";
                result = adxSadFsq.RunUnixCmd("cd " + quotedPath + "; ls -1 *.tar.gz.*;", false, out results, out errors);
            }
            else
            {
                // On DOS the path is only wrapped in double quotes, and the two commands are
                // separated by CRLF.
                result = adxSadFsq.RunDosCmd("cd \"" + openedSolution.ComponentApplication.Path + "\" \r\n dir /B *.tar.gz.* \r\n", out results, out errors);
            }
            // Any text on the error stream is treated as failure, even when the result is OK.
            if (result != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(errors))
            {
                PromptHelper.ShowPromptError(result ?? "");
                return zipFiles;
            }
            // Output is split on '\r' and '\n'; Trim strips any spaces left on each piece, and
            // pieces without ".tar.gz" (blank lines, echoed commands) are skipped.
            foreach (string str in results.Split(new char[] { '\r', '\n' }))
            {
                if (str.IndexOf(".tar.gz") >= 0)
                {
                    zipFiles.Add(str.Trim());
                }
            }

            return zipFiles;

        }

        /// <summary>
        /// Connects to the default runtime's server, not the solution host, and lists the
        /// subfolders of the application path. It shows the error and returns an empty list on
        /// failure.
        /// </summary>
        private List<string> GetFolders()
        {
            List<string> folders = new List<string>();
            ISadFsq adxSadFsq = ClientBuilder.NewSadfsq(ServerProvider.GetServer(SolutionHelper.GetDefaultRuntime(openedSolution).ServerName, _cfgConfig), _cfgConfig);
            string result = adxSadFsq.Connect();
            if (result != AdxServer.CST_RESPONSE_OK)
            {
                PromptHelper.ShowPromptError(_textHelper?.GetText("errCanConnect") ?? "");
                return folders;
            }
            string results = "";
            string errors = "";

            if (adxSadFsq.Platform == ConfigCST.CST_UNIX)
            {
                string quotedPath = "'" + (openedSolution.ComponentApplication.Path ?? string.Empty).Replace("'", "'\\''") + "'";
                string cmd = "cd " + quotedPath + " ; for dir in $( ls -d *) ; do ls -1d ./$dir/PARAM.ini ./$dir/APL.ini ./$dir/FIL 2>/dev/null  ; done";
                result = adxSadFsq.RunUnixCmd(cmd, false, out results, out errors);
            }
            else
            {
                // On DOS, every file in every subdirectory is echoed as .\NAME\entry, so each line
                // has the same shape as the Unix output.
                result = adxSadFsq.RunDosCmd("for /f \"delims==\" %%a IN ('dir /A:D /B \"" + openedSolution.ComponentApplication.Path + "\"') do for /f %%b IN ('dir /B \"" + openedSolution.ComponentApplication.Path + "\\%%~na\"') do echo .\\%%~na\\%%b", out results, out errors);
            }

            if (result != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(errors))
            {
                PromptHelper.ShowPromptError("Error while listing files from directory " + openedSolution.ComponentApplication.Path + " : " + result + "  " + errors);
                return folders;
            }

            // These directory names are never returned as folders.
            List<string> notFolders = new List<string> { "X3_PUB", "Uninstaller", "Solution_Backup" };
            StringReader sr = new StringReader(results);
            string line;

            while ((line = sr.ReadLine()) != null)
            {
                // A line such as ./TEST/PARAM.ini splits on the platform separator into ".",
                // "TEST" and "PARAM.ini", so index 1 is the folder name.
                string strcurrent = line.Split(adxSadFsq.PfSeparator.ToCharArray())[1];
                // Duplicate lines for the same folder are added once, and both checks compare
                // case-sensitively.
                if (!folders.Contains(strcurrent) && !notFolders.Contains(strcurrent))
                {
                    folders.Add(strcurrent);
                }
            }
            return folders;

        }
    }
}
