/*
 * Registers the runtime's service name and TCP port in the server's services file, and generates
 * the Windows env.bat and the Unix Oracle shell profile for the runtime. Each generator builds its
 * file in the local temp script folder from GetLocalTempScriptPath, then pushes it to the server
 * through AdxAdmAdxInstall.AdxSadfsqCli and reports the outcome as a status string. The generators
 * read the shared runtime, database and configuration properties of the partial class.
 * GenerateProfileUnixOracle also stores the Oracle client version in DatabaseMajorVersion and
 * DatabaseMinorVersion. GenerateEnvNT writes DBVER from whatever value DatabaseMajorVersion holds
 * when it runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Solution.Configurators
{
    public partial class RuntimeHelper : ConfiguratorHelper
    {
        #region Update OS files
        /// <summary>
        /// Returns "OK" when the services file already holds the exact entry or was rebuilt and
        /// uploaded with it. Returns "ERR_ADDING_SERVICE" when the file can't be located or
        /// fetched, or when the port belongs to another service. Returns "WNG_UPDATE_SERVICE_FILE"
        /// when the rebuilt file can't be copied back. The file is downloaded to the local temp
        /// folder, rebuilt line by line as "servicesnew", and uploaded only when an entry had to be
        /// added or replaced.
        /// </summary>
        private string UpdateServicesFile()
        {
            string err, fileName;
            // Set only when uploading the rebuilt file fails; it turns the final result into a
            // warning instead of "OK".
            bool wngupdate = false;
            // Line ending used for every line written to the rebuilt file, so copied lines come
            // out with the server platform's ending whatever ending they were read with.
            string csep;

            string localModuleScriptPath = GetLocalTempScriptPath();

            if (Strings.UCase(AdxPlatform) == "UNIX")
            {
                fileName = "/etc/services";
                csep = "\n";
            }
            else
            {
                // On Windows the services path is built from the server's WINDIR value; AskWhat
                // reports failure by returning a string that starts with CST_ERR_MESSAGE_PREFIX
                // rather than by throwing.
                err = AdxAdmAdxInstall.AdxdWhatCli.AskWhat("WINDIR");
                if (err.StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX))
                {
                    Tra.Error("Error while retrieving value for WINDIR : " + err + ". (LibAdm.UpdServicesFile)");
                    return "ERR_ADDING_SERVICE";
                }
                fileName = err + "\\system32\\drivers\\etc\\Services";
                csep = "\r\n";
            }

            // Get the Service file
            err = AdxAdmAdxInstall.AdxSadfsqCli.GetFile(fileName, localModuleScriptPath + Config.LocalPlatformSep + "services");
            if (err != BeldeLix.Console.Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                Tra.Error("Error while retrieving Services file : " + err + ". (LibAdm.UpdServicesFile)");
                return "ERR_ADDING_SERVICE";
            }

            // Create the new Services file
            string svcLine = AdxRuntimeName + "    " + AdxRuntimePort + "/tcp    #Northwind X3 Solution" + AdxSolution.Name + csep;
            bool writtenService = false;
            bool alreadyUsedPort = false;
            // The rebuilt copy is written in ISO-8859-1; the writer is disposed at the end of this
            // block, before any upload reads the file.
            using (StreamWriter ftxt = new StreamWriter(localModuleScriptPath + Config.LocalPlatformSep + "servicesnew", false, Encoding.GetEncoding("ISO-8859-1")))
            {
                using (StreamReader fsvc = new StreamReader(localModuleScriptPath + Config.LocalPlatformSep + "services"))
                {
                    string line = fsvc.ReadLine();
                    while (line != null)
                    {
                        // Splitting on spaces and tabs with empty entries removed makes
                        // "x3run\t1801/tcp" and "x3run   1801/tcp" both give the fields "x3run"
                        // and "1801/tcp". Lines with fewer than two fields, such as blank lines,
                        // take the outer else branch and are copied unchanged.
                        string[] fields = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (fields.Length > 1)
                        {
                            // Exact match on an uncommented line: the first field equals the name
                            // and the second equals port + "/tcp", so "x3run 1801/udp" does not
                            // match. The line is kept and marks the entry as present, which later
                            // skips both the append and the upload.
                            if (!line.Trim().StartsWith("#") && AdxRuntimeName == fields[0].Trim() && fields[1].Trim() == AdxRuntimePort + "/tcp")
                            {
                                writtenService = true;
                                ftxt.Write(line + csep);
                            }
                            else if (!line.Trim().StartsWith("#") && AdxRuntimeName == fields[0].Trim())
                            { // Service name already used
                                if (!alreadyUsedPort)
                                {
                                    Tra.Warning("Service name " + AdxRuntimeName + " already used in Services file " + fileName + ". Port assigned to service will be updated.");
                                    Tra.Warning(line ?? "");
                                }
                            }
                            else if (!line.Trim().StartsWith("#") && fields[1].Trim() == AdxRuntimePort + "/tcp")
                            { // Port number already used
                                alreadyUsedPort = true;
                                Tra.Error("Port number " + AdxRuntimePort + " is already used in Services file " + fileName + " : ");
                                Tra.Error(line ?? "");
                                Tra.Warning("Please use a different port than " + AdxRuntimePort + " : this port is already reserved on your server for an other service. ");
                                Tra.Warning("For example, ports 20100, 20101, 20102 or 20200 are generally available. Check the file " + fileName + ".");
                            }
                            else
                            { // Other service
                                // Every remaining line is copied unchanged. This includes
                                // commented lines, because each branch above requires the line not
                                // to start with "#".
                                ftxt.Write(line + csep);
                            }
                        }
                        else
                        {
                            ftxt.Write(line + csep);
                        }

                        line = fsvc.ReadLine();
                    }
                }
                // Append only when no exact entry exists and no conflict was found. Example: a
                // file holding only "x3run 1802/tcp" drops that line and gains "x3run 1801/tcp".
                if (!writtenService && !alreadyUsedPort)
                {
                    ftxt.Write(svcLine);
                }
            }

            // Returned after the using block, so both local files are already closed.
            if (alreadyUsedPort)
            {
                return "ERR_ADDING_SERVICE";
            }

            // Recopie du fichier Services
            if (!writtenService && !alreadyUsedPort)
            {
                // Uploads the rebuilt file over the server's services file. This is reached only
                // when an entry was added or replaced.
                err = AdxAdmAdxInstall.AdxSadfsqCli.CopyFile(localModuleScriptPath + Config.LocalPlatformSep + "servicesnew", fileName, false);
                if (err != BeldeLix.Console.Comm.Client.AdxServer.CST_RESPONSE_OK)
                {
                    // Unix fallback: the rebuilt file is staged under AdxRuntimeDir/tmp/services,
                    // then a shell cp on the server copies it over the services file. The log
                    // announces this as a retry as the execution user.
                    if (Strings.UCase(AdxPlatform) == "UNIX")
                    {
                        Tra.Warning("Retrying as sudoer (" + AdxAdmAdxInstall.AdxSadfsqCli.GetExecutionUser() + ")...");
                        string freeplace = AdxRuntimeDir + "/tmp/services";
                        err = AdxAdmAdxInstall.AdxSadfsqCli.CopyFile(localModuleScriptPath + Config.LocalPlatformSep + "servicesnew", freeplace);
                        AdxAdmAdxInstall.AdxSadfsqCli.RunUnixCmd("cp \"" + freeplace + "\" \"" + fileName + "\"", true, out string output, out string errOutput);
                        if (err == BeldeLix.Console.Comm.Client.AdxServer.CST_RESPONSE_OK && !string.IsNullOrEmpty(errOutput))
                        {
                            err = errOutput;
                        }
                    }
                    // The staging copy's result is checked here, and any error output of the cp
                    // command counts as a failure.
                    if (err != BeldeLix.Console.Comm.Client.AdxServer.CST_RESPONSE_OK)
                    {
                        Tra.Warning("Could not update Services file '" + fileName + "', using port number instead of service name to start service . (LibAdm.UpdateServicesFile)");
                        Tra.Warning("or add manually the following line to '" + fileName + "': ");
                        Tra.Warning(svcLine);
                        wngupdate = true;
                    }
                }
            }

            // Without a warning, the log says whether the exact entry was already present (file
            // untouched) or the file was rebuilt and uploaded.
            if (!wngupdate)
            {
                if (writtenService)
                {
                    Tra.Info("Services file '" + fileName + "' contains '" + AdxRuntimeName + "  " + AdxRuntimePort + "/tcp': File not modified. (LibAdm.UpdateServicesFile)");
                }
                else
                {
                    Tra.Info("Services file '" + fileName + "' updated. (LibAdm.UpdateServicesFile)");
                }
                return "OK";
            }
            Tra.Info("Services file updated with warnings. (LibAdm.UpdateServicesFile)");

            return "WNG_UPDATE_SERVICE_FILE";
        }
        #endregion

        #region Env + Profile
        /// <summary>
        /// Calls the command SET &lt;environmentVariable&gt;=&lt;value&gt; in the environment file to assign
        /// the environment variable the specified value.
        /// </summary>
        /// <param name="environmentVariable">Name of the environment variable to set.</param>
        /// <param name="value">Value of the environment variable to set.</param>
        /// <param name="ftxt">Streamwriter to the environment file.</param>
        private void WriteValueToEnvironmentFile(string environmentVariable, string value, StreamWriter ftxt)
        {
            string environmentLine;
            // A fresh file-service client is opened on each call, only to read the server's
            // platform. On Unix the line becomes export NAME='value', otherwise SET NAME=value;
            // for example, CONNECTSTR_OPTIONS with "abc" on Windows gives SET
            // CONNECTSTR_OPTIONS=abc.
            using (ISadFsq sadfsq = ClientBuilder.NewSadfsq(ServerProvider.GetServer(AdxServer, Cfg), Cfg))
            {
                environmentLine = sadfsq.Platform == ConfigCST.CST_UNIX ? "export " + environmentVariable + "='" + value + "'" : "SET " + environmentVariable + "=" + value;
            }
            ftxt.WriteLine(environmentLine);
        }

        #region Env
        /// <summary>
        /// Builds env.bat locally in ISO-8859-1, then copies it to bin\env.bat under the runtime
        /// directory on the server. Returns the copy's status: CST_RESPONSE_OK on success,
        /// otherwise the error text, which is also logged. The file runs in this order: header,
        /// ADXDIR and the local_env hook, optional flags, cache and service settings, database PATH
        /// and connection, shared settings, database tools, then the PowerShell executable.
        /// </summary>
        private string GenerateEnvNT()
        {
            string localModuleScriptPath = GetLocalTempScriptPath();
            string err;
            SolutionHelper solutionHelper = new SolutionHelper(AdxSolution, XmlComposantRuntime, Cfg);

            string adxdir = AdxRuntimeDir;
            string drep = DbHome;

            using (StreamWriter ftxt = new StreamWriter(localModuleScriptPath + Config.LocalPlatformSep + "env.bat", false, Codage_8859_1))
            {
                ftxt.WriteLine("@echo off");
                if (Config.GDEBUG)
                {
                    ftxt.WriteLine("REM Change CHCP to UTF-8");
                    ftxt.WriteLine("chcp 65001");
                }
                ftxt.WriteLine("SET ADXDIR=" + adxdir);
                ftxt.WriteLine(string.Empty);
                ftxt.WriteLine("REM Put your local stuff in file %ADXDIR%\\bin\\local_env.bat");
                // local_env.bat is called right after ADXDIR is set, so it can use ADXDIR; any
                // variable it sets that this file writes further down is overwritten by the later
                // SET.
                ftxt.WriteLine("IF EXIST " + adxdir + "\\bin\\local_env.bat CALL " + adxdir + "\\bin\\local_env.bat");
                ftxt.WriteLine(string.Empty);
                ftxt.WriteLine("SET ADXGEN=TRUE");

                string configKey = Cfg.GetModuleParameter(CST_MODULE_RUNTIME_USEADXSDC_ENABLED_KEY);
                // ADXSDC is written only for a FULL runtime whose configuration has the key set to
                // TRUE or ON after trimming and upper-casing, so " on " qualifies. ADXNOAR below
                // does not depend on the runtime type.
                if (Strings.UCase(AdxRuntimeType) == "FULL" && Cfg.ContainsKey(configKey))
                {
                    var value = Cfg.GetValue(configKey).Trim().ToUpper();
                    if ((value == "TRUE") || (value == "ON"))
                    {
                        ftxt.WriteLine("SET ADXSDC=1");
                    }
                }

                string configKeyNoAr = Cfg.GetModuleParameter(CST_MODULE_RUNTIME_ADXNOAR_ENABLED_KEY);
                if (Cfg.ContainsKey(configKeyNoAr))
                {
                    var value = Cfg.GetValue(configKeyNoAr).Trim().ToUpper();
                    if ((value == "TRUE") || (value == "ON"))
                    {
                        ftxt.WriteLine("SET ADXNOAR=1");
                    }
                }

                // Get the PowerShell path
                string powerShellPath = XmlComposantRuntime?.SelectSingleNode("/module/runtime.powershell.path")?.InnerText;
                if (powerShellPath == null)
                {
                    powerShellPath = AdxSolution.DefaultMainRuntimeComponent?.GetStringValue("runtime.powershell.path");
                }

                string pshHome = null;
                // pshHome is the path up to the last "pwsh". For example, "C:\Program
                // Files\PowerShell\7\pwsh.exe" gives "C:\Program Files\PowerShell\7\", which is
                // added to PATH just before %PATH%. A path without a lowercase "pwsh" leaves
                // pshHome null, and PATH is written without it.
                if (!string.IsNullOrEmpty(powerShellPath) && powerShellPath.IndexOf("pwsh") >= 0)
                {
                    pshHome = powerShellPath.Substring(0, powerShellPath.LastIndexOf("pwsh", StringComparison.InvariantCultureIgnoreCase));
                }

                ftxt.WriteLine("SET TMPDIR=%ADXDIR%\\tmp");
                ftxt.WriteLine("SET SHELL=%SystemRoot%\\System32\\CMD.exe");
                ftxt.WriteLine(string.Empty);
                ftxt.WriteLine("SET ATX_IND_DISABLED=" + solutionHelper.GetAtxIndDisabled().ToString().ToUpper());
                ftxt.WriteLine("SET FDE_CACHE_DISABLED=" + (solutionHelper.GetFDECacheDisabled() ? "YES" : "NO"));
                ftxt.WriteLine("SET ADX_CACHE_ENABLED=" + (solutionHelper.GetAdxCacheEnabled() ? "YES" : "NO"));
                ftxt.WriteLine(string.Empty);
                ftxt.WriteLine("SET AE_SERVICE=" + AdxRuntimePort);
                ftxt.WriteLine("SET AE_SERVICE_NAME=" + AdxRuntimeName);
                ftxt.WriteLine("SET AE_SERVICE_DEST=%windir%\\System32\\");
                ftxt.WriteLine("SET AE_SERVICE_FORMAT=ADXD.bat");
                ftxt.WriteLine(string.Empty);

                // First database switch: PATH and connection variables. For Oracle, PATH becomes
                // DbHome\bin;ADXDIR\bin;ADXDIR\ebin;ADXDIR\lib;[pshHome;]%PATH%, so database and
                // runtime binaries are found before the inherited path.
                switch (Strings.UCase(DbType))
                {
                    case "ORACLE":
                        ftxt.WriteLine("SET PATH=" + drep + "\\bin;" + adxdir + "\\bin;" + adxdir + "\\ebin;" + adxdir + "\\lib;" +
                          (string.IsNullOrEmpty(pshHome) ? string.Empty : pshHome + ";") + "%PATH%");
                        ftxt.WriteLine("SET ORACLE_SID=" + OraSid);
                        ftxt.WriteLine("SET DATA_PATH=" + AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.oradirdat"));
                        // Local DB
                        if (BNTiers)
                        {
                            ftxt.WriteLine("SET LOCAL=" + DbLinkODBCName);
                            ftxt.WriteLine("SET TNS_ADMIN=" + adxdir);
                        }
                        else
                        {
                            ftxt.WriteLine("SET LOCAL=");
                        }
                        if (BNTiers)
                        {
                            // For BNTiers the Oracle connection string is "//server:port/sid"; for
                            // example, DbServer "dbsrv", OraPort 1600 and OraSid "X3V12" give
                            // "//dbsrv:1600/X3V12".
                            ftxt.WriteLine("SET CONNECTSTR=//" + DbServer + ":" + OraPort + "/" + OraSid);
                        }
                        // DBSEP_PATH follows the database server's platform, not the runtime
                        // server's platform.
                        if (Strings.UCase(DbPlatform) == "UNIX")
                        {ftxt.WriteLine("SET DBSEP_PATH=/");}
                        else
                        {ftxt.WriteLine("SET DBSEP_PATH=\\");}

                        ftxt.WriteLine("SET ORACLE_HOME=" + DbHome);
                        ftxt.WriteLine("set NLS_LANG=AMERICAN_AMERICA.AL32UTF8");
                        break;

                    case "AZUREPOOL":
                    case "SQLSERVER":
                        // SQL Server and Azure pool share this branch. PATH gains both DbHome\binn
                        // and the ODBC tools' binn folder, and CONNECTSTR joins the instance
                        // string and SqlBase with "#".
                        string sqlpath = solutionHelper.GetOdbcToolsDirectory();
                        ftxt.WriteLine("SET PATH=" + drep + "\\binn;" + sqlpath + "\\binn;" + adxdir + "\\bin;" + adxdir + "\\ebin;" + adxdir + "\\lib;" +
                            (string.IsNullOrEmpty(pshHome) ? string.Empty : pshHome + ";") + "%PATH%");
                        ftxt.WriteLine("SET DATASOURCE=" + DbLinkODBCName);
                        ftxt.WriteLine("SET SQLS7_SID=" + SqlBase);
                        ftxt.WriteLine("SET SQLS7_OSQL=" + drep);
                        ftxt.WriteLine("SET SQLS7_SQLCMD=" + sqlpath);
                        string sqlConnect = "SET CONNECTSTR=" + solutionHelper.GetSqlInstanceString(DbServer, SqlInstance, false) + "#" + SqlBase;
                        ftxt.WriteLine(sqlConnect);
                        // Set required added string for specifics connexions options
                        if (solutionHelper.RuntimeSuperiorOrEqualsToR096())
                        {
                            // Written only for runtimes at R096 or later. It goes through
                            // WriteValueToEnvironmentFile, so its syntax follows the server's
                            // reported platform.
                            WriteValueToEnvironmentFile("CONNECTSTR_OPTIONS", GetConnectStrOptions(false), ftxt);
                        }
                        break;

                    case "POSTGRESQL":
                        ftxt.WriteLine("SET PATH=" + drep + "\\binn;" + adxdir + "\\bin;" + adxdir + "\\ebin;" + adxdir + "\\lib;" +
                            (string.IsNullOrEmpty(pshHome) ? string.Empty : pshHome + ";") + "%PATH%");
                        break;

                    default:
                        break;
                }

                if (RuntimeV6(RuntimeVersion))
                {
                    // STUSIZE is written only when RuntimeV6 accepts the runtime version.
                    ftxt.WriteLine("SET STUSIZE=3");
                }
                ftxt.WriteLine("SET NLS_SORT=BINARY");
                if (Strings.UCase(AdxRuntimeType) == "FULL")
                {
                    ftxt.WriteLine("SET ADXHSD=");
                }
                // DOSS_REF comes from the application type through GetRootFolder. DBVER is the
                // major version currently held in DatabaseMajorVersion.
                ftxt.WriteLine("SET DOSS_REF=" + GetRootFolder());
                ftxt.WriteLine("SET DBVER=" + DatabaseMajorVersion);

                // Second database switch: tool paths and data directories. AZUREPOOL gets no
                // EXE_OSQL, POSTGRESQL only logs an error, and other types add nothing.
                switch (Strings.UCase(DbType))
                {
                    case "ORACLE":
                        ftxt.WriteLine("SET EXE_SQL=\"" + drep + "\\bin\\sqlplus\"");
                        ftxt.WriteLine("SET DATA_PATH=" + AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.oradirdat"));
                        ftxt.WriteLine("SET INDEX_PATH=" + AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.oradiridx"));
                        ftxt.WriteLine("SET REP_TMP=%ADXDIR%\\tmp");
                        ftxt.WriteLine("SET MAX_SIZE=8191");
                        break;

                    case "SQLSERVER":
                        // With an empty DbHome, EXE_OSQL falls back to the sqlcmd path, so
                        // EXE_OSQL and EXE_SQLCMD then name the same executable.
                        string osql = "set EXE_OSQL=\"" + drep + "\\Binn\\osql\"";
                        // if UNC, then osql is the ODBC osql for client config
                        if (string.IsNullOrEmpty(drep))
                        {osql = "set EXE_OSQL=\"" + solutionHelper.GetSqlCmdPath() + "\"";}
                        ftxt.WriteLine(osql);
                        ftxt.WriteLine("set EXE_SQLCMD=\"" + solutionHelper.GetSqlCmdPath() + "\"");
                        ftxt.WriteLine("set DB_NAM=" + solutionHelper.GetSqlInstanceString());
                        ftxt.WriteLine("set REP_TMP=\"%ADXDIR%\\tmp\"");
                        ftxt.WriteLine("set REP_RUN=\"%ADXDIR%\"");
                        ftxt.WriteLine("set REP_DAT=" + AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqldirdat"));
                        break;

                    case "AZUREPOOL":
                        ftxt.WriteLine("set EXE_SQLCMD=\"" + solutionHelper.GetSqlCmdPath() + "\"");
                        ftxt.WriteLine("set DB_NAM=" + solutionHelper.GetSqlInstanceString());
                        ftxt.WriteLine("set REP_TMP=\"%ADXDIR%\\tmp\"");
                        ftxt.WriteLine("set REP_RUN=\"%ADXDIR%\"");
                        ftxt.WriteLine("set REP_DAT=" + AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqldirdat"));
                        break;

                    case "POSTGRESQL":
                        Tra.Error("TODO: POSTGRESQL (GenerateEnvNT)");
                        break;

                    default:
                        break;
                }
                
                // Powershell runtime path
                string executablePwsh = XmlComposantRuntime?.SelectSingleNode("/module/runtime.powershell.path")?.InnerText;
                if (executablePwsh == null)
                {
                    executablePwsh = AdxSolution.DefaultMainRuntimeComponent?.GetStringValue("runtime.powershell.path");
                }

                if (!string.IsNullOrEmpty(executablePwsh))
                {
                    ftxt.WriteLine("set EXE_PWSH=\"" + executablePwsh + "\"");
                }

            }

            // The copy runs after the using block has closed the local file; the target path uses
            // Windows separators.
            err = AdxAdmAdxInstall.AdxSadfsqCli.CopyFile(localModuleScriptPath + Config.LocalPlatformSep + "env.bat", AdxRuntimeDir + "\\bin\\env.bat");
            if (err == BeldeLix.Console.Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                Tra.Info("Transfer of file " + AdxRuntimeDir + "\\bin\\env.bat, " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + " ok.");
            }
            else
            {
                Tra.Error("Error while transfering file " + AdxRuntimeDir + "\\bin\\env.bat, " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + " : " + err + ". (LibAdm.GenEnvNT)");
            }
            return err;
        }

        /// <summary>
        /// Maps the application component type to the DOSS_REF folder name, with "X3" and "ADX"
        /// sharing one value. Any type not listed is returned unchanged.
        /// </summary>
        private string GetRootFolder()
        {
            switch (AdxSolution.ComponentApplication.Type)
            {
                case "X3":
                case "ADX":
                    return "X3";
                case "ABE":
                    return "ABELX3";
                case "INN":
                    return "PAIE";
                case "GEO":
                    return "GX";
                default:
                    return AdxSolution.ComponentApplication.Type;
            }
        }
        #endregion

        #region Profile
        /// <summary>
        /// Writes a Bourne-shell profile with explicit "\n" endings whatever the local platform. It
        /// probes the Oracle client version on the server midway, because the ORA_NLS lines depend
        /// on it. Any failure before the upload returns early, so no profile reaches the server. On
        /// success the file is uploaded as "profile" and renamed to ".profile", and CST_RESPONSE_OK
        /// is returned.
        /// </summary>
        private string GenerateProfileUnixOracle()
        {
            string localModuleScriptPath = GetLocalTempScriptPath();
            string err;
            string cmd;
            string cmdOutput;
            string cmdErrOutput;
            SolutionHelper solutionHelper = new SolutionHelper(AdxSolution, XmlComposantRuntime, Cfg);

            using (StreamWriter ftxt = new StreamWriter(localModuleScriptPath + Config.LocalPlatformSep + "profile", false, Codage_8859_1))
            {
                ftxt.Write("##################\n");
                ftxt.Write("# Northwind X3 Profile\n");
                ftxt.Write("##################\n");
                ftxt.Write("ADXDIR=" + AdxRuntimeDir + "\n");
                ftxt.Write(string.Empty + "\n");
                ftxt.Write("# Put your local stuff in file $ADXDIR/.local_profile\n");
                ftxt.Write("if [ -f $ADXDIR/.local_profile ]\n");
                ftxt.Write("then\n");
                ftxt.Write("    . $ADXDIR/.local_profile\n");
                ftxt.Write("fi\n");
                ftxt.Write(string.Empty + "\n");
                ftxt.Write("################\n");
                ftxt.Write("DBTYP=" + Strings.UCase(DbType) + "\n");
                ftxt.Write("unset BASH_ENV\n");
                // If oracle_params exists it is sourced; then PATH includes ${ORACLE_HOME}/bin and
                // ORACLE_HOME and ORACLE_SID are exported. This profile never assigns either
                // variable, so their values come from outside it.
                ftxt.Write("if [ -f ${ADXDIR}/.oracle/oracle_params ]\n");
                ftxt.Write("then\n");
                ftxt.Write("    . ${ADXDIR}/.oracle/oracle_params\n");
                string oraclePath = "    PATH=/usr/bin:/usr/local/bin/:/bin:${ORACLE_HOME}/bin:${ADXDIR}/bin:${ADXDIR}/ebin";
                string plainPath = "    PATH=/usr/bin:/usr/local/bin/:/bin:${ADXDIR}/bin:${ADXDIR}/ebin";

                // Get the PowerShell path
                string powerShellPath = XmlComposantRuntime?.SelectSingleNode("/module/runtime.powershell.path")?.InnerText;
                if (powerShellPath == null)
                {
                    powerShellPath = AdxSolution.DefaultMainRuntimeComponent?.GetStringValue("runtime.powershell.path");
                }

                // pshHome is appended to both PATH variants; for example,
                // "/opt/microsoft/powershell/7/pwsh" adds ":/opt/microsoft/powershell/7/".
                // EXE_PWSH below uses the full path without quotes.
                if (!string.IsNullOrEmpty(powerShellPath) && powerShellPath.IndexOf("pwsh") >= 0)
                {
                    string pshHome = powerShellPath.Substring(0, powerShellPath.LastIndexOf("pwsh", StringComparison.InvariantCultureIgnoreCase));
                    oraclePath += ":" + pshHome;
                    plainPath += ":" + pshHome;
                }

                ftxt.Write(oraclePath + "\n");
                ftxt.Write("    export ORACLE_HOME ORACLE_SID\n");
                ftxt.Write("else\n");
                ftxt.Write(plainPath + "\n");
                ftxt.Write("fi\n");
                ftxt.Write("TMPDIR=" + AdxRuntimeDir + "/tmp\n");
                // ADXTERM is TERM with dots turned into underscores when the shell runs, so
                // "xterm.256" becomes "xterm_256".
                ftxt.Write("ADXTERM=`echo ${TERM} | tr . _`\n");
                ftxt.Write("ADXGEN=TRUE\n");
                ftxt.Write("ATX_IND_DISABLED=" + solutionHelper.GetAtxIndDisabled().ToString().ToUpper() + "\n");
                ftxt.Write("FDE_CACHE_DISABLED=" + (solutionHelper.GetFDECacheDisabled() ? "YES" : "NO") + "\n");
                ftxt.Write("ADX_CACHE_ENABLED=" + (solutionHelper.GetAdxCacheEnabled() ? "YES" : "NO") + "\n");
                ftxt.Write("export ATX_IND_DISABLED FDE_CACHE_DISABLED ADX_CACHE_ENABLED\n");

                if (!string.IsNullOrEmpty(powerShellPath))
                {
                    ftxt.Write("export EXE_PWSH=" + powerShellPath + "\n");
                }

                string configKey = Cfg.GetModuleParameter(CST_MODULE_RUNTIME_USEADXSDC_ENABLED_KEY);
                if (Strings.UCase(AdxRuntimeType) == "FULL" && Cfg.ContainsKey(configKey))
                {
                    var value = Cfg.GetValue(configKey).Trim().ToUpper();
                    if ((value == "TRUE") || (value == "ON"))
                    {
                        ftxt.Write("ADXSDC=1\n");
                        ftxt.Write("export ADXSDC\n");
                    }
                }

                string configKeyNoAr = Cfg.GetModuleParameter(CST_MODULE_RUNTIME_ADXNOAR_ENABLED_KEY);
                if (Cfg.ContainsKey(configKeyNoAr))
                {
                    var value = Cfg.GetValue(configKeyNoAr).Trim().ToUpper();
                    if ((value == "TRUE") || (value == "ON"))
                    {
                        ftxt.Write("ADXNOAR=1\n");
                        ftxt.Write("export ADXNOAR\n");
                    }
                }

                ftxt.Write("ADXORAOPT=2 \n");
                ftxt.Write("SIZREQ=1400\n");
                if (RuntimeV6(RuntimeVersion))
                {
                    ftxt.Write("STUSIZE=3\n");
                    ftxt.Write("export STUSIZE\n");
                }

                // One export covers the variables assigned above; the ORA_NLS lines written later
                // export themselves.
                ftxt.Write("export DBTYP ADXDIR PATH TMPDIR ADXTERM ADXORAOPT SIZREQ ADXGEN \n");

                // TWO_TASK and TNS_ADMIN are set only for BNTiers, pointing the client at the link
                // name and at the runtime directory.
                if (BNTiers)
                {
                    ftxt.Write("TWO_TASK=" + DbLinkODBCName + "\n");
                    ftxt.Write("TNS_ADMIN=" + AdxRuntimeDir + "\n");
                    ftxt.Write("export TWO_TASK TNS_ADMIN\n");
                }

                if (Strings.UCase(AdxRuntimeType) == "FULL")
                {
                    ftxt.Write("ADXHSD=\n");
                    ftxt.Write("export ADXHSD\n");
                }

                ftxt.Write("NLS_SORT=BINARY\n");
                ftxt.Write("export NLS_SORT\n");
                ftxt.Write("NLS_LANG=AMERICAN_AMERICA.AL32UTF8\n");
                ftxt.Write("export NLS_LANG\n");

                // Database version
                cmd = "export ORACLE_HOME=" + DbHome + "\n";
                cmd += "export LD_LIBRARY_PATH=" + DbHome + "/lib\n";
                cmd += DbHome + "/bin/sqlplus -L nouser/nopasswd";

                err = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(cmd, out cmdOutput, out cmdErrOutput);
                if (err != BeldeLix.Console.Comm.Client.AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(cmdErrOutput))
                {
                    Tra.Error("Error retreiving sgbd client version. (LibAdm.GenProfileUnix)" + Config.LocalPlatformBr + cmdErrOutput);
                    // The libaio hint is logged only when stderr mentions both libaio.so and a
                    // shared-library loading error.
                    if ((cmdErrOutput.IndexOf("libaio.so", StringComparison.InvariantCultureIgnoreCase) >= 0) &&
                        (cmdErrOutput.IndexOf("error while loading shared libraries", StringComparison.InvariantCultureIgnoreCase) >= 0))
                    {
                        Tra.Warning("Unable to launch 'sqlplus' with command : " + Config.LocalPlatformBr + cmd + Config.LocalPlatformBr);
                        Tra.Warning("It seems that the 'libaio.so' library is missing from server " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName());
                        Tra.Warning("You can install it with the command 'yum install libaio'");
                    }
                    return "ERR_SGBD_CLIENT_VERSION";
                }

                // The parsed major and minor versions are stored on the class only when
                // HasMinOracleVersion accepts the output. Otherwise the method returns, and the
                // profile is never uploaded.
                if (RequirementHelper.HasMinOracleVersion(cmdOutput, Tra))
                {
                    Version version = ParseHelper.GetVersionFromString(cmdOutput, Tra);
                    DatabaseMajorVersion = version.Major;
                    DatabaseMinorVersion = version.Minor;
                }
                else
                {
                    Tra.Error("Error retrieving sgbd client version. (LibAdm.GenProfileUnix)" + Config.LocalPlatformBr + cmdOutput);
                    return "ERR_SGBD_CLIENT_VERSION";
                }

                // ORACLE specific
                switch (DatabaseMajorVersion)
                {
                    case 12:
                        ftxt.Write("ORA_NLS12=${ORACLE_HOME}/nls/data; export ORA_NLS12\n");
                        ftxt.Write("ORA_NLS11=${ORACLE_HOME}/nls/data; export ORA_NLS11\n");
                        break;
                    case 11:
                        ftxt.Write("ORA_NLS11=${ORACLE_HOME}/nls/data; export ORA_NLS11\n");
                        break;
                    case 18:
                    case 19:
                        ftxt.Write("ORA_NLS19=${ORACLE_HOME}/nls/data; export ORA_NLS19\n");
                        ftxt.Write("ORA_NLS12=${ORACLE_HOME}/nls/data; export ORA_NLS12\n");
                        ftxt.Write("ORA_NLS11=${ORACLE_HOME}/nls/data; export ORA_NLS11\n");
                        break;
                    case 21:
                    default:
                        ftxt.Write("ORA_NLS33=${ORACLE_HOME}/ocommon/nls/admin/data; export ORA_NLS33\n");
                        break;
                }

                if (BNTiers)
                {
                    ftxt.Write("\n");
                    ftxt.Write("CONNECTSTR=//" + DbServer + ":" + OraPort + "/" + OraSid + "\n");
                    ftxt.Write("export CONNECTSTR\n");
                    ftxt.Write("\n");
                }

                ftxt.Write("umask 000\n");

                // LD_LIBRARY_PATH and LIBPATH get the same list: the Oracle lib folder, /usr/lib,
                // then the runtime's lib folder.
                ftxt.Write("LD_LIBRARY_PATH=${ORACLE_HOME}/lib:/usr/lib:" + AdxRuntimeDir + "/lib\n");
                ftxt.Write("export LD_LIBRARY_PATH\n");
                ftxt.Write("LIBPATH=${ORACLE_HOME}/lib:/usr/lib:" + AdxRuntimeDir + "/lib\n");
                ftxt.Write("export LIBPATH\n");
            }
            // Uploaded after the using block has closed the file, under the plain name "profile"
            // joined with the server's path separator.
            err = AdxAdmAdxInstall.AdxSadfsqCli.CopyFile(localModuleScriptPath + Config.LocalPlatformSep + "profile", AdxRuntimeDir + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator + "profile");
            if (err == BeldeLix.Console.Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                Tra.Info("Creation and transfer of file .profile done. (LibAdm.GenProfileUnix)");
            }
            else
            {
                Tra.Error("Error while transfering file .profile : " + err + ". (LibAdm.GenProfileUnix)");
                return err;
            }
            // mv puts the file in place as .profile, replacing any existing one. Any stderr output
            // counts as failure. The method then returns err when the command failed, otherwise
            // the stderr text.
            cmd = "mv " + AdxRuntimeDir + "/profile " + AdxRuntimeDir + "/.profile";
            err = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(cmd, out cmdOutput, out cmdErrOutput);
            if (err != BeldeLix.Console.Comm.Client.AdxServer.CST_RESPONSE_OK || cmdErrOutput != string.Empty)
            {
                Tra.Error("Error while renaming profile into .profile: " + err + ". (LibAdm.GenProfileUnix)" + Config.LocalPlatformBr + cmdErrOutput);
                return err != BeldeLix.Console.Comm.Client.AdxServer.CST_RESPONSE_OK ? err : (cmdErrOutput ?? string.Empty);
            }
            err = BeldeLix.Console.Comm.Client.AdxServer.CST_RESPONSE_OK;
            return err;
        }
        #endregion
        #endregion
    }
}
