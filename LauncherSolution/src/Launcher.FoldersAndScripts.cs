/*
 * Runs the interactive console actions on the opened solution, each one prompting the user through
 * PromptHelper and reading the shared fields openedSolution, _cfgConfig, _moduleSolution and
 * _solutionCTRL. Folder deletion drops a folder's database objects through a generated SQL script
 * and then removes its directories with a remote shell command. Folder import works either from a
 * remote solution or from an archive that can first be uploaded from the local temp directory.
 * Other actions write configuration batch files, run update scripts or an initialization program,
 * and add or remove entries in the saved solution list.
 */
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.ModulesCommons;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BeldeLix.Console.Traces;
using BeldeLix.Console.Solution.Configurators;

namespace BeldeLix.Console.Solution
{
    public partial class Launcher : BeldeLix.Console.Launcher.CLauncherBase
    {
        private void DeleteFolder()
        {
            // Lists the existing folders so the user can see the names before typing one.
            List<string> lstFolder = GetFolders();
            foreach (string tFolder in lstFolder)
            {
                PromptHelper.ShowPromptInfo(tFolder ?? "");
            }
            string folderName = PromptHelper.EnterValue("Enter the folder to delete: ");
            // Only letters, digits and underscores pass, so "SEED_2" is accepted while
            // "MY-FOLDER", "../X" or an empty entry is rejected before the name is put into SQL
            // text or shell commands. char.IsLetterOrDigit also accepts non-ASCII letters.
            if (String.IsNullOrEmpty(folderName) || !folderName.All(c => char.IsLetterOrDigit(c) || c == '_'))
            {
                PromptHelper.ShowPromptError("Invalid folder name: " + folderName);
                return;
            }
            AdxComponents.IAdxComponent runtime = SolutionHelper.GetDefaultRuntime(openedSolution);
            // The file-system client is disposed when the block ends, on every path out of the
            // method, including the early returns after a refused confirmation.
            using (Comm.Client.ISadFsq adxFsq = ClientBuilder.NewSadfsq(ServerProvider.GetServer(runtime.ServerName, _cfgConfig), _cfgConfig))
            {
                if (adxFsq.Connect() == AdxServer.CST_RESPONSE_OK)
                {
                    // Builds a helper for the default runtime that is handed to every SqlHelper
                    // call below.
                    SolutionHelper solutionHelper = new SolutionHelper(openedSolution, runtime?.ToXml(), _cfgConfig);
                    // The database steps run only for a positive schema id. Otherwise the method
                    // goes straight to the directory-deletion prompt.
                    int folderSchemaId = SqlHelper.GetSchemaId(folderName, adxFsq, solutionHelper);
                    String outputFileHost = null;
                    String outputFileDev = null;
                    // For Oracle, folder "SEED" gives "SEED_DAT" and "SEED_IDX". These are passed
                    // as the third and fourth arguments to GenerateDropQueriesOracle. For other
                    // database types both names stay null.
                    if (solutionHelper.AdxSolution.ComponentDatabase.Type == "ORACLE")
                    {
                        outputFileHost = folderName + "_DAT";
                        outputFileDev = folderName + "_IDX";
                    }
                    if (folderSchemaId > 0)
                    {
                        string queryFileTablesFullDirAdxDir = null;
                        string queryFileViewsFullDirAdxDir = null;
                        // Oracle selects objects by owner name, while SQL Server and Azure pool
                        // select them by the numeric schema id. For any other type both queries
                        // stay null.
                        switch (solutionHelper.AdxSolution.ComponentDatabase.Type)
                        {
                            case "ORACLE":
                                queryFileTablesFullDirAdxDir = "select table_name from all_tables where owner = '" + folderName + "' order by table_name";
                                queryFileViewsFullDirAdxDir = "select view_name from all_views where owner = '" + folderName + "'  order by view_name";
                                break;
                            case "AZUREPOOL":
                            case "SQLSERVER":
                                queryFileTablesFullDirAdxDir = String.Format("select sys.tables.name from sys.tables where schema_id='{0}' order by name;", folderSchemaId);
                                queryFileViewsFullDirAdxDir = String.Format("select sys.views.name from sys.views where schema_id='{0}' order by sys.views.name;", folderSchemaId);
                                break;
                        }

                        List<string> listFilesToGenerate = new List<string>() { queryFileTablesFullDirAdxDir, queryFileViewsFullDirAdxDir };

                        // Runs both listing queries in one call and returns their output as text.
                        string localOutputFileContent = SqlHelper.ExecuteQuery(adxFsq, solutionHelper, listFilesToGenerate);

                        // The object count is the number of text lines in the query output, so an
                        // empty result gives 0.
                        Int32 numberOfElementsToBeDeleted = 0;
                        using (StringReader reader = new StringReader(localOutputFileContent))
                        {
                            while (reader.ReadLine() != null)
                            {
                                numberOfElementsToBeDeleted = numberOfElementsToBeDeleted + 1;
                            }
                        }

                        PromptHelper.ShowPromptDefault(String.Format("Object(s) to delete in folder {0}: {1} ", folderName, numberOfElementsToBeDeleted));

                        // The default answer is false, so an empty or negative reply cancels
                        // before any script is written.
                        bool valid = PromptHelper.EnterBooleanValue(String.Format("{0} object(s) detected in database: tables, views, sequences. {1}Are you sure you want to delete all data from folder {2} (yes/NO) ? ", numberOfElementsToBeDeleted, Resources.Configuration.Config.LocalPlatformBr, folderName), false);
                        if (!valid) return;

                        // Solution "X3V12" and folder "SEED" give "delete-X3V12-SEED.sql". The
                        // same name is used for the local temp file and for the file in the
                        // server's temp directory.
                        string filename = "delete-" + solutionHelper.AdxSolution.Name + "-" + folderName + ".sql";
                        string localOutputFile = Resources.ResourceHelper.GetTempDirectory(_cfgConfig) + Resources.Configuration.Config.LocalPlatformSep + filename;
                        string outputFile = adxFsq.AdxDirTmp + adxFsq.PfSeparator + filename;
                        List<string> queryList = null;
                        switch (solutionHelper.AdxSolution.ComponentDatabase.Type)
                        {
                            case "ORACLE":
                                queryList = SqlHelper.GenerateDropQueriesOracle(folderName, folderName, outputFileHost, outputFileDev, "X3");
                                break;
                            case "AZUREPOOL":
                            case "SQLSERVER":
                                queryList = SqlHelper.GenerateDropQueriesSqlServer(folderName, folderSchemaId);
                                break;
                        }

                        // Writes the drop statements locally and places the file at outputFile on
                        // the server. If this fails, the method stops before the second
                        // confirmation.
                        if (!SqlHelper.GenerateFile(adxFsq, solutionHelper, localOutputFile, outputFile, queryList)) return;

                        valid = PromptHelper.EnterBooleanValue("SQL file script " + outputFile + " created. " + Resources.Configuration.Config.LocalPlatformBr + "All data from this folder " + folderName + "  will be deleted. Are you OK with that (yes/NO) ?", false);
                        if (!valid) return;

                        // Runs the remote script file and shows its output.
                        PromptHelper.ShowPromptDefault(SqlHelper.ExecuteQuery(adxFsq, outputFile, solutionHelper));
                    }

                    // Two directories are targeted: the folder under the application path, and the
                    // folder under X3_PUB. This part runs whether or not database objects were
                    // found.
                    string pathExpl = openedSolution.ComponentApplication.Path + adxFsq.PfSeparator + folderName;
                    string pathSvg = openedSolution.ComponentApplication.Path + adxFsq.PfSeparator + "X3_PUB" + adxFsq.PfSeparator + folderName;
                    bool deleteDirectories = PromptHelper.EnterBooleanValue("Do you want to delete directory " + folderName + "  (" + pathExpl + " and " + pathSvg + ") (yes/NO) ?", false);
                    if (!deleteDirectories) return;

                    String outputCode;
                    String outputMessage = null;
                    string res;
                    // Unix servers get "rm -rf". Any other platform gets "rmdir /Q /S", which
                    // deletes the tree without asking.
                    if (adxFsq.Platform == Resources.Configuration.ConfigCST.CST_UNIX)
                    {
                        res = adxFsq.RunCmd("rm -rf " + pathExpl, out outputCode, out outputMessage);
                    }
                    else
                    {
                        res = adxFsq.RunCmd("rmdir /Q /S " + pathExpl, out outputCode, out outputMessage);
                    }
                    // Reports the result, exit code and message for this directory. A failure here
                    // does not stop the second deletion.
                    PromptHelper.ShowPromptDefault(pathExpl + " deletion " + res + " : " + outputCode + " : " + outputMessage);

                    if (adxFsq.Platform == Resources.Configuration.ConfigCST.CST_UNIX)
                    {
                        res = adxFsq.RunCmd("rm -rf " + pathSvg, out outputCode, out outputMessage);
                    }
                    else
                    {
                        res = adxFsq.RunCmd("rmdir /Q /S " + pathSvg, out outputCode, out outputMessage);
                    }
                    PromptHelper.ShowPromptDefault(pathSvg + " deletion " + res + " : " + outputCode + " : " + outputMessage);
                }
                else
                {
                    // Reached when Connect does not return the OK response. The message text may
                    // be empty when _textHelper is null.
                    PromptHelper.ShowPromptError(_textHelper?.GetText("errCanConnect") ?? "");
                }
            }
        }

        private void ImportRemoteFolder(int number)
        {
            string port = CommCST.CST_DEFAULT_ADXD_PORT;

            // Source Solution
            string sourceSolutionName = PromptHelper.EnterValue("Enter source solution: ", null, PromptHelper.EnterValueOption.Uppercase);
            // Matching is exact and case-sensitive, and the input is uppercased. The loop keeps
            // asking until a configured solution matches, and there is no way out other than a
            // valid name.
            AdxComponents.IAdxSolution sourceSolution = _moduleSolution.CAdxSolutionList.SolutionsValues.Find(p => p.Name == sourceSolutionName);
            while (sourceSolution == null)
            {
                PromptHelper.ShowPromptInfo("Solution " + sourceSolutionName + " not found.");
                sourceSolutionName = PromptHelper.EnterValue("Enter source solution: ", null, PromptHelper.EnterValueOption.Uppercase);
                sourceSolution = _moduleSolution.CAdxSolutionList.SolutionsValues.Find(p => p.Name == sourceSolutionName);
            }
            PromptHelper.ShowPromptInfo("Connecting to remote Solution '" + sourceSolution.Name + "' "+ sourceSolution.Label+ " ...");
            PromptHelper.ShowPromptInfo("Connection to " + sourceSolution.Name + " OK.");

            // Source Server
            string sourceServer = sourceSolution.Server;
            // An empty reply keeps the solution's own server as the hostname. The port and the
            // config path below follow the same default rule.
            string sourceHostname = PromptHelper.EnterValue("Enter source server hostname: (Default: " + sourceServer + ")", sourceServer, PromptHelper.EnterValueOption.Default);
            string sourceUser = PromptHelper.EnterValue("Enter source user: ");
            string sourcePassword = EnterPasswordValue("Enter source password: ");
            string sourcePort = PromptHelper.EnterValue("Enter source port: (Default: " + port + ") ", port, PromptHelper.EnterValueOption.Default);

            // Source config
            string sourceConfig = sourceSolution.ConfigPath;
            string sourceConfigToImport = PromptHelper.EnterValue("Enter source config path: (" + sourceConfig + ")", sourceConfig, PromptHelper.EnterValueOption.Default);
            string sourceFolderName = PromptHelper.EnterValue("Enter source folder name to import: ");

            // Target config
            string targetFolderName = PromptHelper.EnterValue("Enter target folder name: (Default: " + sourceFolderName + ")", sourceFolderName, PromptHelper.EnterValueOption.Uppercase);

            // Fixed defaults for the import. UseDbImport is the only one the user is asked about
            // below.
            ImportOptions importOptions = new ImportOptions
            {
                SizeData = Comm.CommCST.SizeData,
                SizeIdx = Comm.CommCST.SizeIndex,
                UseSqlFilegroups = true,
                SafeX3Usr = "ADMIN",
                SafeX3Pwd = "",
                ReferenceFolder = "X3",
                CopyFolder = "X3",
                Nodata = false,
                UseDbImport = false,
                SizeFromSrf = false,
                DelSvg = false,
                OnlyHisto = false
            };


            // Backup folder name: "SVG" followed by the local time as twelve digits, year through
            // minute.
            string svgFolder = "SVG" + DateTime.Now.ToString("yyyyMMddHHmm");

            importOptions.UseDbImport = PromptHelper.EnterBooleanValue("Use Db bulk copy ? (Default: false)", false);

            // The prompts end here, and the overload with the full argument list does the import.
            ImportRemoteFolder(sourceSolutionName, sourcePort, sourceUser, sourcePassword, sourceHostname, sourceConfigToImport, sourceFolderName, svgFolder, targetFolderName, importOptions);
        }

        private void BatchScript()
        {
            PromptHelper.ShowPromptDefault("1. Generate script to configure Database");
            PromptHelper.ShowPromptDefault("2. Generate script to configure Application");
            PromptHelper.ShowPromptDefault("3. Generate script to configure Runtime");

            try
            {
                // Generated files go to the current user's desktop directory.
                string defaultDownloadDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                PromptHelper.ShowPromptDefault("Default destination directory: " + defaultDownloadDirectory);
                // Choices 1 to 3 each pick a different component of the opened solution. Any other
                // number falls through the switch and does nothing.
                int number = PromptHelper.EnterIntValue("Please, choose an action");
                switch (number)
                {
                    case 1:
                        GenerateBatchFile(openedSolution, openedSolution.ComponentDatabase, defaultDownloadDirectory, true);
                        break;
                    case 2:
                        GenerateBatchFile(openedSolution, openedSolution.ComponentApplication, defaultDownloadDirectory, true);
                        break;
                    case 3:
                        GenerateBatchFile(openedSolution, openedSolution.ComponentRuntimeMain, defaultDownloadDirectory, true);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from generation is caught and shown as text along with its stack
                // trace, so the console keeps running.
                PromptHelper.ShowPromptDefault(string.Format("An error occured while generation script: {0}", ex));
                PromptHelper.ShowPromptDefault(ex.StackTrace ?? "");
            }
        }

        private void GenerateCertificateBatchFile(string destinationDir)
        {
            // The script body comes from a resource embedded in the assembly that contains
            // CommCST.
            string fileContent = ParseHelper.ReadResource(typeof(CommCST), "BeldeLix.Console.Comm._sqlCertManager.ps1");
            if (!Directory.Exists(destinationDir))
            {
                Directory.CreateDirectory(destinationDir);
            }
            string scriptOutputPath = Path.Combine(destinationDir, "SageX3SqlCertMgr.ps1");
            // File.WriteAllText replaces an existing file of the same name without asking.
            File.WriteAllText(scriptOutputPath, fileContent);
            PromptHelper.ShowPromptDefault("Batch file " + scriptOutputPath + " generated in " + destinationDir);
        }

        private void GenerateBatchFile(AdxComponents.IAdxSolution solution, AdxComponents.IAdxComponent adxComponent, string destinationDir, bool interactiveMode)
        {
            // The script extension depends on the machine running the console, not on the target
            // server.
            string batchExt = SolutionHelper.IsConsoleRunningOnWindows() ? ".bat" : ".sh";
            // File names come from the component family. Family "Database" on Windows gives
            // x3ConfigureDatabase.xml, x3ConfigureDatabase.bat and x3ConfigureDatabase.tra.
            string solutionXml = "x3Configure" + adxComponent.Family + ".xml";
            string batchFile = "x3Configure" + adxComponent.Family + batchExt;
            string modifiedTraFile = "x3Configure" + adxComponent.Family + ".tra";
            bool writeFiles = true;
            string scriptOutputPath = Path.Combine(destinationDir, batchFile);
            string solutionOutputPath = Path.Combine(destinationDir, solutionXml);

            // Only interactive mode asks before overwriting, and only when at least one of the two
            // files exists. The default answer is yes. Non-interactive calls always write.
            if (interactiveMode)
            {
                if (File.Exists(scriptOutputPath) || File.Exists(solutionOutputPath))
                {
                    if (!PromptHelper.EnterBooleanValue("Files " + batchFile + " or/and " + solutionXml + " already exist in " + destinationDir + ". " + Resources.Configuration.Config.LocalPlatformBr + "Do you want to overwrite them ?  Default: " + true, true))
                    {
                        writeFiles = false;
                    }
                }
            }

            if (writeFiles)
            {
                if (!Directory.Exists(destinationDir))
                {
                    Directory.CreateDirectory(destinationDir);
                }

                // No runtime XML is passed, because only the solution and the component are needed
                // to write these files.
                SolutionHelper configSolution = new SolutionHelper(solution, null, _cfgConfig);
                // The XML is saved first, and SaveBatch is given its file name along with the
                // batch and .tra names.
                configSolution.SaveSolutionXml(destinationDir, adxComponent, solutionXml);
                configSolution.SaveBatch(destinationDir, adxComponent, solutionXml, batchFile, modifiedTraFile);

                PromptHelper.ShowPromptDefault("Batchs files " + batchFile + " and " + solutionXml + " generated in " + destinationDir);
            }
        }

        private void ReadUpdateScripts()
        {
            PromptHelper.ShowPromptDefault("Read SQL/PS1 update scripts : ");
            AdxComponents.IAdxComponent runtime = SolutionHelper.GetDefaultRuntime(openedSolution);
            // Builds the runtime configurator for the default runtime and the application
            // component with the "/MAIN" argument. It both lists and runs the update scripts.
            RuntimeConfigurator runconf = new RuntimeConfigurator(openedSolution, runtime.ToXml(), openedSolution.ComponentApplication.ToXml(), new[] { "/MAIN" }, _solutionCTRL, _cfgConfig);
            List<string> scriptsPath = runconf.GetUpdateScripts(openedSolution.ComponentDatabase.Type, true);
            List<string> sqlAndPs1Scripts = new List<string>();
            List<string> jsonScripts = new List<string>();
            // Every script found is printed. Only .sql and .ps1 files, and .json files, are sorted
            // into the two lists that get executed. Files with other extensions are shown but
            // never run.
            foreach (string scriptName in scriptsPath)
            {
                PromptHelper.ShowPromptDefault(scriptName);
                if (scriptName.EndsWith(".sql", StringComparison.InvariantCultureIgnoreCase) || (scriptName.EndsWith(".ps1", StringComparison.InvariantCultureIgnoreCase)))
                {
                    sqlAndPs1Scripts.Add(scriptName);
                }
                if (scriptName.EndsWith(".json", StringComparison.InvariantCultureIgnoreCase))
                {
                    jsonScripts.Add(scriptName);
                }
            }
            if (scriptsPath.Count == 0)
            {
                PromptHelper.ShowPromptDefault("No update script found");
            }
            // The user is asked only when at least one script was found. The default answer is no.
            if (scriptsPath.Count > 0 && PromptHelper.EnterBooleanValue("Launch update scripts ? (default=NO)", false))
            {
                SolutionHelper configSolution = new SolutionHelper(openedSolution, runtime.ToXml(), _cfgConfig);
                string execError = null;
                // On success, a non-empty execError is shown as normal output. On failure, it is
                // shown as an error, with an empty text if it is null.
                if (runconf.ExecuteUpdateScripts(sqlAndPs1Scripts, jsonScripts, configSolution, ref execError))
                {
                    if (!String.IsNullOrEmpty(execError))
                    {
                        PromptHelper.ShowPromptDefault(execError ?? "");
                    }
                }
                else
                {
                    PromptHelper.ShowPromptError(execError ?? "");
                }
            }
        }

        private void DoAINSTALL()
        {
            // Runs the initialization with program "INSTALL:AINSTALL" instead of the default.
            DoAINSTCONSGeneric("INSTALL:AINSTALL");
        }
        
        private void DoAINSTCONS()
        {
            // Runs the initialization with program "AINSTCONS:INIT_CONSOLE", which is also the
            // parameter's default.
            DoAINSTCONSGeneric("AINSTCONS:INIT_CONSOLE");
        }
        
        private void DoAINSTCONSGeneric(string initConsoleProgName = "AINSTCONS:INIT_CONSOLE")
        {
            AdxComponents.IAdxComponent runtime = SolutionHelper.GetDefaultRuntime(openedSolution);
            // The flags limit the configurator to script generation: no solution drop, folder
            // import, HTTP setup or main-folder handling.
            ApplicationHelper configurator = new ApplicationHelper(new MonitoredMemoryTrace(), _solutionCTRL, ref _cfgConfig)
            {
                AdxSolution = openedSolution,
                AdxRuntimeName = runtime.Name,
                AdxRuntimeHostname = runtime.ServerName,
                DropSolution = false,
                BImportFolder = false,
                ConfigureHttp = false,
                GenerateScripts = true,
                BAdxMain = false
            };
            List<string> folders = GetFolders();
            foreach (string folder in folders)
            {
                PromptHelper.ShowPromptInfo(folder ?? "");
            }
            // The uppercased folder chosen here becomes the parent folder for the initialization.
            // The list of existing folders is passed to the prompt along with it.
            string parentFolder = PromptHelper.EnterValue("Choose folder to initialize: ", null, PromptHelper.EnterValueOption.Uppercase, folders);
            configurator.ParentFldNameMain = parentFolder;
            string language = "ENG";
            // The language is fixed to "ENG".
            int result = configurator.InitConsole(language, initConsoleProgName);
            // -1 maps to ERROR and 1 to WARNING. Every other value, such as 0 or 2, maps to OK.
            string resultAsString = (result != -1) ? ((result == 1) ? "WARNING" : "OK") : "ERROR";
            PromptHelper.ShowPromptDefault(string.Format("{0} returns {1} ({2})", initConsoleProgName, result, resultAsString));
        }
        
        private List<String> GetLocalZipFilesList()
        {
            List<String> folders = new List<String>();
            // Scans CONFIGHOME/temp without subdirectories. DirectoryInfo.GetFiles throws if this
            // directory does not exist.
            System.IO.DirectoryInfo tempDirInfo = new System.IO.DirectoryInfo(Resources.Configuration.Config.CONFIGHOME + Resources.Configuration.Config.LocalPlatformSep +  "temp");
            // The pattern "*.tar.gz*" also matches names with text after ".tar.gz". Each match is
            // printed and returned as a full path.
            foreach (FileInfo fileInfo in tempDirInfo.GetFiles("*.tar.gz*", SearchOption.TopDirectoryOnly))
            {
                folders.Add(fileInfo.FullName);
                PromptHelper.ShowPromptDefault(fileInfo.FullName);
            }
            return folders;
        }
        
        private void ImportArchiveFromRemoteFolder()
        {
            string localArchiveFolder = Resources.Configuration.Config.CONFIGHOME + Resources.Configuration.Config.LocalPlatformSep + "temp";
            List<String> localZipFiles = GetLocalZipFilesList();
            // The upload step is offered only when local archives exist. The default answer skips
            // it.
            if (localZipFiles.Count == 0)
            {
                PromptHelper.ShowPromptDefault("No zip files found in " + localArchiveFolder);
            }
            else if (PromptHelper.EnterBooleanValue("Do you want to import from Local archive " + localArchiveFolder + " ?  Default: false", false))
            {
                Comm.Client.IServer server = ServerProvider.GetServer(openedSolution.Server, _cfgConfig);
                Comm.Client.ISadFsq adxFsq = ClientBuilder.NewSadfsq(server, _cfgConfig);
                string res = adxFsq.Connect();
                // Sets a long timeout before the file transfer.
                adxFsq.SetLongTimeout();
                // The first local archive is offered as the default choice.
                string localArchive = PromptHelper.EnterValueWithSetValue("Choose the zip file to upload to " + adxFsq.GetHostName() + ", " + openedSolution.ComponentApplication.Path + " : ", localZipFiles[0], PromptHelper.EnterValueOption.Default, localZipFiles);
                // The upload destination is the application path on the server, keeping the
                // archive's file name.
                string distantArchive = openedSolution.ComponentApplication.Path + adxFsq.PfSeparator + Path.GetFileName(localArchive);
                PromptHelper.ShowPromptDefault("Copying local '" + localArchive + "' to '" + distantArchive + "', server " + server.GetHostName());
                res = adxFsq.MoveFile(localArchive, distantArchive);
                // Any reply other than "OK" ends the method before the import prompts.
                if (res != "OK")
                {
                    PromptHelper.ShowPromptError("Error while uploading  " + localArchive + " : " + res);
                    return;
                }
                PromptHelper.ShowPromptDefault("Local " + Path.GetFileName(localArchive) + " uploaded to " + distantArchive);
            }

            // Remote archives are listed whether or not an upload happened.
            List<String> remoteZipFiles = GetRemoteZipFilesList();
            foreach (String zipFile in remoteZipFiles)
            {
                PromptHelper.ShowPromptInfo(zipFile);
            }

            string defaultUserFolder = null;
            // The first remote archive becomes the default. With no archives the default is null.
            if (remoteZipFiles.Count > 0)
            {
                defaultUserFolder = remoteZipFiles[0];
            }
            string folderToImport = PromptHelper.EnterValue("Enter archive to import (Default : " + defaultUserFolder + ") : ", defaultUserFolder, PromptHelper.EnterValueOption.Default, remoteZipFiles);
            string targetSvgFolderName = PromptHelper.EnterValue("Enter SVG folder : ");

            bool delSvg = false;
            bool delhisto = false;
            bool nodata = false;
            bool svg = true;
            // Removes only the last extension from the chosen archive name, and uses the result as
            // both source and target folder name.
            string folderToImportName = Path.GetFileNameWithoutExtension(folderToImport);
            // The configurator is set for import mode with backup enabled. Backup deletion,
            // history-only and no-data are all off.
            FolderConfigurator folderconfig = new FolderConfigurator(openedSolution, openedSolution, openedSolution.DefaultMainRuntimeComponent.ToXml(), FolderConfigurator.CST_IMPORT_FOLDER, delSvg, delhisto, nodata, folderToImportName, null, targetSvgFolderName, svg, false, 0, _cfgConfig);
            // The archive is expanded first. MonitorConfigurator then follows the configurator
            // until it finishes and returns its exit status.
            folderconfig.ArchiveExpand(folderToImportName, folderToImportName, targetSvgFolderName, delSvg);
            int status = MonitorConfigurator(folderconfig);
            // Both plain success and success with warnings count as a completed import. Any other
            // status exits through ExitWithMessage with the folder-configuration failure code.
            if (status != CExitCode.OK && status != CExitCode.ConfigureSucceededWithWarning)
            {
                string msg = "Error during folder Import " + folderToImportName + ". ";
                ExitWithMessage(CExitCode.ConfigureFolderConfigurationFailed, msg);
                return;
            }
            WriteInfoMessage("---------------------------------------------------------------------");
        }

        private void RemoveExistingSolution()
        {
            // Shows the solutions before and after the removal so the change can be seen.
            ListSolutions(null);
            string solutionname = PromptHelper.EnterValue("Enter solution name you want to remove : ");

            // check solution exist
            AdxComponents.IAdxSolution solutionToImport = _moduleSolution.GetSolutionList().SolutionsValues.Find(p => p.Name == solutionname);
            if (solutionToImport == null)
            {
                PromptHelper.ShowPromptError("Solution " + solutionname + " not found.");
                return;
            }

            _moduleSolution.GetSolutionList().Remove(solutionToImport.Name);
            // Saving writes the changed list, so the removal persists.
            _moduleSolution.SaveSolutions();

            PromptHelper.ShowPromptInfo("Solution " + solutionToImport.Name + " removed.");

            ListSolutions(null);
        }

        private void ImportExistingSolution(int number)
        {
            PromptHelper.ShowPromptInfo("Import existing solution:");
            string Hostname = PromptHelper.EnterValue("Enter hostname : ");
            string Port = PromptHelper.EnterValue("Enter AdxAdmin portnumber (Default: " + CommCST.CST_DEFAULT_ADXD_PORT + ") : ", CommCST.CST_DEFAULT_ADXD_PORT, PromptHelper.EnterValueOption.Default);
            string UserName = PromptHelper.EnterValue("Enter user : ");
            string Password = EnterPasswordValue("Enter password : ");
            PromptHelper.ShowPromptInfo("\n...");

            Comm.Client.IAdxAdmin adxAdmin = ClientBuilder.NewAdxAdmin(Hostname, Port, UserName, Password, _cfgConfig);
            // Any reply other than OK stops here. The password is masked in the error text.
            if (adxAdmin.Connect() != AdxServer.CST_RESPONSE_OK)
            {
                PromptHelper.ShowPromptError("Error while connecting to host: " + Hostname + "  port: " + Port + "  user: " + UserName + "  password: <hidden>");
                return;
            }
            if (adxAdmin.GetListSolutions(out AdxComponents.CAdxSolutionList solutionList) != AdxServer.CST_RESPONSE_OK)
            {
                PromptHelper.ShowPromptError("Error while loading solution list, host: " + Hostname + "  port: " + Port);
                return;
            }

            // Shows the server's solutions and returns the names offered to the next prompt.
            List<string> SolutionFolders = PromptHelperLauncher.ShowSolutionFolders(solutionList, _cfgConfig);

            // Let the user select a solution from the list
            string solutionNameToImport = PromptHelper.EnterValue("Enter solution name to import : ", null, PromptHelper.EnterValueOption.Uppercase, SolutionFolders);

            // Find the solution in the list
            AdxComponents.IAdxSolution solutionToImport = solutionList.SolutionsValues.Find(p => p.Name == solutionNameToImport);

            // If not found then try again with a substring
            if (solutionToImport == null)
            {
                // The prefix match is case-sensitive and takes the first match in list order. With
                // no exact match, entering "X3" picks the first name starting with "X3".
                solutionToImport = solutionList.SolutionsValues.Find(p => p.Name.StartsWith(solutionNameToImport));

                // Still not found
                if (solutionToImport == null)
                {
                    PromptHelper.ShowPromptError("Solution " + solutionNameToImport + " not found.");
                    return;
                }
            }

            // Removing by name first means an existing entry with the same name is replaced by the
            // imported one instead of being kept alongside it.
            _moduleSolution.GetSolutionList().Remove(solutionToImport.Name);
            _moduleSolution.GetSolutionList().Add(solutionToImport.Name, solutionToImport);
            _moduleSolution.SaveSolutions();

            PromptHelper.ShowPromptInfo("Solution " + solutionToImport.Name + " inserted.");

            ListSolutions(null);
        }
    }
}
