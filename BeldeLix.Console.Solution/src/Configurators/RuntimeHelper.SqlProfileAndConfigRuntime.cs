/*
 * Builds the shell profile and the runtime sandbox file for one runtime component, and puts them
 * on the target server through AdxAdmAdxInstall.AdxSadfsqCli. GenerateProfileUnixSql writes a
 * local profile under the folder from GetLocalTempScriptPath. It starts with the shared block from
 * GenerateCommonProfileUnix, adds database lines, then copies the file to the runtime directory
 * and renames it to .profile. GenerateAdxvolumesAndConfigRuntime either writes adxvolumes or reads
 * the runtime version. It then creates configRuntime.json from ConfigRuntimeContent or patches the
 * existing file. For a local Oracle database, ConfigRuntimeContent can take a trace folder from
 * GetOracleV12TraceDirectory. Remote steps return status strings that are compared with
 * CST_RESPONSE_OK.
 */
using System;
using System.IO;

namespace BeldeLix.Console.Solution.Configurators
{
    public partial class RuntimeHelper : ConfiguratorHelper
    {
        /// <summary>
        /// Returns "OK" on success, "ERR_SGBD_CLIENT_VERSION" when the sqlcmd probe fails, and
        /// otherwise the failing copy or rename status or its error text. Only AZUREPOOL and
        /// SQLSERVER get the full database block. POSTGRESQL gets the common part only. Any other
        /// DbType matches no case, so the profile file is created empty and is still copied and
        /// renamed.
        /// </summary>
        private string GenerateProfileUnixSql()
        {
            // The same local folder is used both to write the profile and as the source of the
            // copy, so it is computed once.
            string localScriptTempPath = GetLocalTempScriptPath();
            Comm.SolutionHelper sh = new Comm.SolutionHelper(AdxSolution, XmlComposantRuntime, Cfg);

            // The runtime path comes from the component XML, or else from the solution's default
            // main runtime. If both are null, string concatenation treats runtimePath as empty,
            // and its PATH entry becomes just "/bin".
            string path = XmlComposantRuntime?.SelectSingleNode("/module/component.runtime.path")?.InnerText;
            if (path == null)
            {
                path = AdxSolution.DefaultMainRuntimeComponent?.Path;
            }
            string runtimePath = path;
            // Only the SQL Server branch fills this value. In the POSTGRESQL profile, the ODBC
            // part of PATH therefore reduces to "/bin".
            string odbcToolsDirectory = string.Empty;
            // Opening with append set to false replaces any profile left in the temp folder by an
            // earlier run. Most writes end lines with an explicit "\n", so the file has Unix line
            // endings whatever the local platform is.
            using (StreamWriter ftxt = new StreamWriter(localScriptTempPath + Resources.Configuration.Config.LocalPlatformSep + "profile", false,
            ConfiguratorHelper.Codage_8859_1))
            {
                // DbType passes through Comm.Strings.UCase before it is compared with the
                // upper-case labels below.
                switch (Comm.Strings.UCase(DbType))
                {
                    case "AZUREPOOL":
                    case "SQLSERVER":
                        {
                            odbcToolsDirectory = sh.GetOdbcToolsDirectory();
                            // The common block is written first, so the header, ADXDIR and PATH
                            // come before the SQL Server lines that rely on them.
                            GenerateCommonProfileUnix(sh, odbcToolsDirectory, runtimePath, ftxt);
                            ftxt.Write("#--- SqlServer on Linux\n");

                            // The probe runs in one remote shell: it exports SQLSERVER_HOME, then
                            // runs "sqlcmd -?" from the ODBC tools folder. Its standard output is
                            // ignored; only the status and standard error count.
                            string cmd =
                            "export SQLSERVER_HOME=" + DbHome + "\n";
                            cmd = cmd + odbcToolsDirectory + "/bin/sqlcmd -?";
                            string resultCode = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(cmd, out string cmdResultOut, out string cmdResultErr);
                            // Any text on standard error counts as a failure even when the status
                            // is OK. Leaving through the return disposes the writer, so the
                            // partial local profile is never copied.
                            if (resultCode != Comm.Client.AdxServer.CST_RESPONSE_OK || cmdResultErr != string.Empty)
                            {
                                Tra.Error("Error retreiving sgbd client version. Command '" + odbcToolsDirectory + "/bin/sqlcmd' returned an " +
                                "error (LibAdm.GenProfileUnixSqlServer)" + Resources.Configuration.Config.LocalPlatformBr + cmdResultErr);
                                // A shell "No such file or directory" message gets an extra
                                // warning naming the folder that was searched.
                                if (cmdResultErr.IndexOf("No such file or directory", StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    Tra.Warning("'sqlcmd' has not been found: check the path " + odbcToolsDirectory + " and verify your installation. " +
                                    Resources.Configuration.Config.LocalPlatformBr +
                                    "To install sqlcmd and bcp on Linux, use 'sudo yum install mssql-tools' on Linux RedHat " +
                                    Resources.Configuration.Config.LocalPlatformBr);
                                }
                                return "ERR_SGBD_CLIENT_VERSION";
                            }

                            ftxt.Write("DOSS_REF=" + GetRootFolder() + "\n");
                            ftxt.Write("DBVER=" + DatabaseMajorVersion + "\n");
                            ftxt.Write("DATASOURCE=" + DbLinkODBCName + "\n");
                            ftxt.Write("SQLS7_SID=" + SqlBase + "\n");
                            ftxt.Write("SQLS7_OSQL=" + DbHome + "\n");
                            ftxt.Write("SQLS7_SQLCMD=" + sh.GetOdbcToolsDirectory() + "\n");
                            // Backslashes in the instance string are doubled, and "#" plus the
                            // database name follows. If the instance string is SRV\INST and
                            // SqlBase is DB1, the line reads CONNECTSTR=SRV\\INST#DB1.
                            ftxt.Write("CONNECTSTR=" + sh.GetSqlInstanceString(DbServer, SqlInstance, false).Replace("\\", "\\\\") + "#" + SqlBase + "\n");
                            // CONNECTSTR_OPTIONS is written only when SolutionHelper reports a
                            // runtime at R096 or above. It is not in the export list that follows.
                            if (sh.RuntimeSuperiorOrEqualsToR096())
                            {
                                WriteValueToEnvironmentFile("CONNECTSTR_OPTIONS", GetConnectStrOptions(false),
                                ftxt);
                            }
                            // DOSS_REF, DBVER and SQLS7_OSQL are set above but are not in this
                            // export list.
                            ftxt.Write("export DATASOURCE SQLS7_SQLCMD SQLS7_SID CONNECTSTR\n");
                            ftxt.Write("EXE_OSQL=\"" + DbHome + "/bin/osql\"\n");
                            ftxt.Write("EXE_SQLCMD=\"" + sh.GetSqlCmdPath() + "\"\n");

                            // This call takes no arguments, unlike the CONNECTSTR call, and its
                            // backslashes are doubled the same way. The IndexOf test only skips a
                            // Replace that would change nothing.
                            string dbName = sh.GetSqlInstanceString();
                            if (dbName.IndexOf("\\") >= 0)
                            {
                                dbName = dbName.Replace(@"\", @"\\");
                            }
                            // DB_NAME and DB_NAM get the same value.
                            ftxt.Write("DB_NAME=" + dbName + "\n");
                            ftxt.Write("DB_NAM=" + dbName + "\n");
                            ftxt.Write("export DB_NAME DB_NAM EXE_SQLCMD\n");
                            // The data folder comes from the database component's sqldirdat value,
                            // with backslashes doubled as in the lines above.
                            ftxt.Write("REP_DAT=" + AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqldirdat").Replace(@"\", @"\\") + "\n");
                            break;
                        }
                    case "POSTGRESQL":
                        {
                            // odbcToolsDirectory is still empty here, so this PATH has no real
                            // ODBC tools folder.
                            GenerateCommonProfileUnix(sh, odbcToolsDirectory, runtimePath, ftxt);
                            ftxt.Write("#--- Postgresql on Linux\n");

                            Tra.Error("TODO: POSTGRESQL (GenerateProfileUnixPostgreSQL)");
                            break;
                        }
                }
            }

            string res;
            // The file is first copied as "profile" without a leading dot. The mv command below
            // gives it its final name.
            res = AdxAdmAdxInstall.AdxSadfsqCli.CopyFile(localScriptTempPath + Resources.Configuration.Config.LocalPlatformSep + "profile", AdxRuntimeDir + "/profile");
            if (res != Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                // could be because of rights
                Tra.Warning("Retrying as sudoer ( " + AdxAdmSolution.AdxSadfsqCli.GetExecutionUser() + " ) .....");
                // The retry passes true as the third argument. Only this second result decides
                // whether the step succeeded; the first failure produces only a warning.
                res = AdxAdmAdxInstall.AdxSadfsqCli.CopyFile(localScriptTempPath + Resources.Configuration.Config.LocalPlatformSep + "profile",
                AdxRuntimeDir + "/profile", true);
            }

            if (res == Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                Tra.Info("Creation and transfer of file " + AdxRuntimeDir + "/.profile done. (LibAdm.GenProfileUnixSqlServer)");
            }
            else
            {
                Tra.Error("Error while transfering file " + AdxRuntimeDir + "/.profile : " +
                res + ". (LibAdm.GenProfileUnixSqlServer)");
                return res;
            }

            // The rename runs as a shell mv on the target server, so an existing .profile there is
            // replaced.
            string profileRenameCmd = "mv " + AdxRuntimeDir + "/profile " + AdxRuntimeDir + "/.profile";
            res = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(profileRenameCmd, out string outX3, out string error);
            if (res != Comm.Client.AdxServer.CST_RESPONSE_OK || error != string.Empty)
            {
                Tra.Error("Error while renaming profile into .profile: " + res + ". (LibAdm.GenProfileUnixSqlServer)" + Resources.Configuration.Config.LocalPlatformBr + error);
                // The status is returned when it is not OK; otherwise the error text is returned,
                // so the caller still gets something other than OK.
                return res != Comm.Client.AdxServer.CST_RESPONSE_OK ? res : (error ?? string.Empty);
            }

            // Success is reported with the literal "OK" and not with CST_RESPONSE_OK.
            res = "OK";
            return res;
        }

        /// <summary>
        /// Writes the profile lines shared by every database type to a writer owned by the caller;
        /// nothing is returned. The .local_profile hook is sourced near the top. As a result, PATH,
        /// TMPDIR, LD_LIBRARY_PATH and the other variables assigned after it replace any value that
        /// hook sets. odbcDirectory and runtimePath only feed the PATH line, and solutionHelper
        /// only supplies the cache and indexing flags.
        /// </summary>
        private void GenerateCommonProfileUnix(Comm.SolutionHelper solutionHelper, string odbcDirectory, string runtimePath, StreamWriter ftxt)
        {
            //## COMMON PART (UNIX)
            ftxt.Write("##################\n");
            ftxt.Write("# Sage X3 Profile\n");
            ftxt.Write("##################\n");
            // ADXDIR is set first because the local-profile test below and the REP_ lines at the
            // end refer to $ADXDIR.
            ftxt.Write("ADXDIR=" + AdxRuntimeDir + "\n");
            ftxt.Write(string.Empty + "\n");
            ftxt.Write("# Put your local stuff In file $ADXDIR/.local_profile\n");
            ftxt.Write("if [ -f $ADXDIR/.local_profile ]\n");
            ftxt.Write("then\n");
            ftxt.Write("    . $ADXDIR/.local_profile\n");
            ftxt.Write("fi\n");
            ftxt.Write(string.Empty + "\n");
            ftxt.Write("################\n");
            // DBTYP holds the same upper-cased type that the caller's switch compared.
            ftxt.Write("DBTYP=" + Comm.Strings.UCase(DbType) + "\n");
            ftxt.Write("unset BASH_ENV\n");
            // The PowerShell path is looked up like the runtime path: component XML first, then
            // the default main runtime.
            string powershellPath = XmlComposantRuntime?.SelectSingleNode("/module/runtime.powershell.path")?.InnerText;
            if (powershellPath == null)
            {
                powershellPath = AdxSolution.DefaultMainRuntimeComponent?.GetStringValue("runtime.powershell.path");
            }
            // PATH is assigned a new value and is not appended to $PATH. Entries are searched in
            // this order: system folders, runtime bin and ebin, ODBC bin, runtime component bin,
            // and the PowerShell folder when there is one.
            ftxt.Write("PATH=/usr/bin:/usr/local/bin/:/bin:" + AdxRuntimeDir + "/bin:" + AdxRuntimeDir + "/ebin:" + odbcDirectory + "/bin:" + runtimePath + "/bin");
            // add folder paths of pwsh
            if (!string.IsNullOrEmpty(powershellPath) && powershellPath.IndexOf("pwsh") >= 0)
            {
                // The folder is everything before the last "pwsh", trailing separator included;
                // for example "/usr/local/ps/pwsh" gives "/usr/local/ps/". The test above is
                // case-sensitive, while this search ignores case.
                string powershellFolderPath = powershellPath.Substring(0, powershellPath.LastIndexOf("pwsh", StringComparison.InvariantCultureIgnoreCase));
                ftxt.Write(":" + powershellFolderPath);
            }
            // This newline closes the PATH line whether or not the PowerShell folder was added.
            ftxt.Write("\n");
            ftxt.Write("TMPDIR=" + AdxRuntimeDir + "/tmp\n");
            // The backquoted command runs when the profile is sourced and replaces dots in TERM
            // with underscores; for example "xterm.256" becomes "xterm_256".
            ftxt.Write("ADXTERM=`echo ${TERM} | tr . _`\n");
            ftxt.Write("ADXGEN=TRUE\n");
            // The value's ToString is upper-cased, so a bool gives TRUE or FALSE. The two cache
            // flags below use YES or NO instead.
            ftxt.Write("ATX_IND_DISABLED=" + solutionHelper.GetAtxIndDisabled().ToString().ToUpper() + "\n");
            ftxt.Write("FDE_CACHE_DISABLED=" + (solutionHelper.GetFDECacheDisabled() ? "YES" : "NO") + "\n");
            ftxt.Write("ADX_CACHE_ENABLED=" + (solutionHelper.GetAdxCacheEnabled() ? "YES" : "NO") + "\n");
            ftxt.Write("export ATX_IND_DISABLED FDE_CACHE_DISABLED ADX_CACHE_ENABLED\n");

            // ADXSDC is written only for a FULL runtime whose configuration holds the key. The
            // value is trimmed and upper-cased, so " on " and "True" both switch it on; any other
            // value writes nothing.
            string useAdxSdcKey = Cfg.GetModuleParameter(CST_MODULE_RUNTIME_USEADXSDC_ENABLED_KEY);
            if (Comm.Strings.UCase(AdxRuntimeType) == "FULL"
            && Cfg.ContainsKey(useAdxSdcKey))
            {
                string valueForuseAdxSdc = Cfg.GetValue(useAdxSdcKey).Trim().ToUpper();
                if (valueForuseAdxSdc == "TRUE" || valueForuseAdxSdc == "ON")
                {
                    ftxt.Write("ADXSDC=1\n");
                    ftxt.Write("export ADXSDC\n");
                }
            }

            // ADXNOAR uses the same TRUE/ON rule but is not limited to FULL runtimes.
            string adxNoArKey = Cfg.GetModuleParameter(CST_MODULE_RUNTIME_ADXNOAR_ENABLED_KEY);
            if (Cfg.ContainsKey(adxNoArKey))
            {
                string valueForadxNoAr = Cfg.GetValue(adxNoArKey).Trim().ToUpper();
                if (valueForadxNoAr == "TRUE" || valueForadxNoAr == "ON")
                {
                    ftxt.Write("ADXNOAR=1\n");
                    ftxt.Write("export ADXNOAR\n");
                }
            }
            ftxt.Write("SIZREQ=1400\n");
            // One export line covers the core variables set above; the optional flags are exported
            // next to their own assignments.
            ftxt.Write("export DBTYP ADXDIR PATH TMPDIR ADXTERM ADXORAOPT SIZREQ ADXGEN\n");
            if (Comm.Strings.UCase(AdxRuntimeType) == "FULL")
            {
                ftxt.Write("ADXHSD=\n");
                ftxt.Write("export ADXHSD\n");
            }
            // With umask 000, files created by shells that source this profile keep the full
            // permissions they request.
            ftxt.Write("umask 000\n");
            // LD_LIBRARY_PATH and LIBPATH get the same value: database libraries first, then
            // /usr/lib, then the runtime's lib. Both replace any inherited value.
            ftxt.Write("LD_LIBRARY_PATH=" + (DbHome + "/lib:/usr/lib:" + AdxRuntimeDir + "/lib") + "\n");
            ftxt.Write("export LD_LIBRARY_PATH\n");
            ftxt.Write("LIBPATH=" + (DbHome + "/lib:/usr/lib:" + AdxRuntimeDir + "/lib") + "\n");
            ftxt.Write("export LIBPATH\n");
            // WriteLine ends this line with the local platform's newline, unlike the explicit "\n"
            // used elsewhere.
            ftxt.WriteLine("NLS_SORT=BINARY");
            if (Comm.Strings.UCase(AdxRuntimeType) == "FULL")
            {
                ftxt.WriteLine("ADXHSD=");
            }
            // EXE_PWSH is exported for any non-empty PowerShell path, even one without "pwsh",
            // which would not have added a folder to PATH.
            if (!string.IsNullOrEmpty(powershellPath))
            {
                ftxt.Write("export EXE_PWSH=" + powershellPath + "\n");
            }
            // ${ADXDIR} is written literally and expands when the profile is sourced; these two
            // variables are not exported here.
            ftxt.Write("REP_TMP=${ADXDIR}/tmp\n");
            ftxt.Write("REP_RUN=${ADXDIR}\n");
        }

        /// <summary>
        /// Builds &lt;temp&gt;/Components/&lt;server&gt;_&lt;runtime name&gt;_&lt;runtime
        /// type&gt;/Scripts with the local separator; for example server srv1, runtime RT and type
        /// FULL give .../Components/srv1_RT_FULL/Scripts. The folder is not created here.
        /// </summary>
        private string GetLocalTempScriptPath()
        {
            return
            Resources.ResourceHelper.GetTempDirectory(Cfg) + Resources.Configuration.Config.LocalPlatformSep + "Components" + Resources.Configuration.Config.LocalPlatformSep +
            AdxServer + "_" + AdxRuntimeName + "_" + AdxRuntimeType + Resources.Configuration.Config.LocalPlatformSep + "Scripts";
        }

        /// <summary>
        /// Before V8, only adxvolumes is handled. From V8 on, the runtime version is read from
        /// "lornetro -v", and configRuntime.json is either created or, for version 18 and version 17
        /// from minor 219, patched in place.
        /// </summary>
        private string GenerateAdxvolumesAndConfigRuntime()
        {
            string res;
            string output;
            string error;
            int majorVersion;
            int minorVersion;
            // res starts as OK, so a branch that finds nothing to write returns success.
            res = Comm.Client.AdxServer.CST_RESPONSE_OK;
            // PfSeparator is the target server's separator. Every remote path in this method uses
            // it, while the local temp path uses the local one.
            string dbPfSep = AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator;
            if (RuntimePreviousToV8WithAdxFiles(RuntimeVersion))
            {
                // we treat adxvolumes and configruntime.json
                res = AdxAdmAdxInstall.AdxSadfsqCli.IsFileExist(AdxRuntimeDir + dbPfSep + "adxvolumes");
                // An existing adxvolumes is kept as it is. A new one maps volume 0 to the runtime
                // folder and volume A to the solution folder; for example "/rt" and "/fld" give
                // "0:/rt\nA:/fld\n", written in ISO-8859-1.
                if (res != Comm.Client.AdxServer.CST_RESPONSE_OK)
                {
                    string valuevolumeprofile;
                    valuevolumeprofile = "0:" + AdxRuntimeDir + "\n";
                    valuevolumeprofile = valuevolumeprofile + "A:" + FolderDir + "\n";
                    res = AdxAdmAdxInstall.AdxSadfsqCli.PutFile(AdxRuntimeDir + dbPfSep + "adxvolumes", valuevolumeprofile, Comm.Client.AdxServer.ENCODING_ISO_8859_1);
                    if (res == Comm.Client.AdxServer.CST_RESPONSE_OK)
                    {
                        Tra.Info("Creation and transfer of file adxvolumes (LibAdm.GenerateAdxvolumes)");
                    }
                    else
                    {
                        Tra.Error("Error when sending file adxvolumes : " + res + ". (LibAdm.GenerateAdxvolumes)");
                        return res;
                    }
                }
                else
                {
                    Tra.Info("Keeping existing file for adxvolumes. (LibAdm.GenerateAdxvolumes)");
                }
            }
            else
            {
                string directoryCmd;
                // The runtime's own lib directory must be on the loader path, or "lornetro -v"
                // cannot start. On Windows that means PATH, on Unix LD_LIBRARY_PATH.
                if (AdxAdmAdxInstall.AdxSadfsqCli.Platform.Equals(Resources.Configuration.ConfigCST.CST_UNIX))
                {
                    directoryCmd = "export LD_LIBRARY_PATH=" + AdxRuntimeDir + dbPfSep + "lib\n";
                    directoryCmd = directoryCmd + AdxRuntimeDir + dbPfSep + "bin" + dbPfSep + "lornetro -v";
                }
                else
                {
                    directoryCmd = "set PATH=" + AdxRuntimeDir + dbPfSep + "lib;%PATH%" + "\r\n";
                    directoryCmd = directoryCmd + AdxRuntimeDir + dbPfSep + "bin" + dbPfSep + "lornetro -v";
                }

                // execcmd
                res = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(directoryCmd, out output, out error);
                // On failure the exact command and its standard error are logged so it can be
                // rerun by hand.
                if (res != Comm.Client.AdxServer.CST_RESPONSE_OK)
                {
                    Tra.Error("Error when reading runtime version. Result: '" + res + "'. (LibAdm.GenerateAdxvolumes)");
                    Tra.Error("The following command failed: " + AdxAdmAdxInstall.AdxSadfsqCli.PfBreakRow + directoryCmd);
                    Tra.Error(error);
                    return res;
                }

                // Output without "Version " cannot be parsed, so the method stops after logging
                // that output.
                if (output.IndexOf("Version ") < 0)
                {
                    Tra.Error("Error when reading runtime version : " + output + ". (LibAdm.GenerateAdxvolumes)");
                    return res;
                }

                // Parsing uses fixed offsets. Output characters 8 to 14 are taken, and from that
                // slice characters 0–1 give the major and 4–6 the minor, so a slice reading
                // 17ab219 gives 17 and 219. int.Parse throws if those positions are not digits.
                if (output.Contains("r."))
                {
                    // starting 8-202 the return string is V8-202 V8.202
                    output = output.Substring(8, 7);
                    majorVersion = int.Parse(output.Substring(0, 2));
                    minorVersion = int.Parse(output.Substring(4, 3));
                }
                else
                {
                    // Output without "r." is treated as version 19.1. That passes the ">= 18"
                    // tests in ConfigRuntimeContent but not the "== 18" patch test below.
                    majorVersion = 19;
                    minorVersion = 1;
                }

                // The file lives in the runtime's cfg folder on the target, built with the target
                // separator.
                string configFile = AdxRuntimeDir + dbPfSep + "cfg" + dbPfSep + "configRuntime.json";
                // In V8 FULL case, in order to avoid adxfifodir overwrite, we will update configRuntime of the runtime only if not exists.
                res = AdxAdmAdxInstall.AdxSadfsqCli.IsFileExist(configFile);
                if (res != Comm.Client.AdxServer.CST_RESPONSE_OK)
                {
                    // The version numbers passed here decide whether the new file gets the src/stc
                    // pattern entry and the spawn section.
                    string newConfigRuntime = ConfigRuntimeContent(majorVersion, minorVersion, configFile);
                    res = AdxAdmAdxInstall.AdxSadfsqCli.PutFile(configFile, newConfigRuntime,
                    Comm.Client.AdxServer.ENCODING_UTF_8);
                    if (res == Comm.Client.AdxServer.CST_RESPONSE_OK)
                    {
                        Tra.Info("Creation and transfer of file configRuntime.json, " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + " (LibAdm.configRuntime)");
                    }
                    else
                    {
                        // A failed send is only logged here; the failing status stays in res and
                        // is returned at the end.
                        Tra.Error("Error when sending file configRuntime.json, " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + " : " +
                        res + ". (LibAdm.configRuntime)");
                    }
                }
                else
                {
                    // Patching applies to major 18, and to major 17 from minor 219. So 17.218
                    // keeps the file, 17.219 patches it, and 19 or the default 19.1 keeps it
                    // unchanged.
                    if (majorVersion == 18 || (majorVersion == 17 && minorVersion >= 219))
                    {
                        // for incremental case using /nofile parameter and also for 2020R1 
                        // we need to add 2 new entries for src and stc folders in configRuntime.json
                        // directories [path] pattern + path=* (including src or stc files extension in the pattern)
                        // + existing directories with path=<solution rep_run>
                        // we do no add directories entry for [path] pattern when exists in the file configRuntime   
                        res = AdxAdmAdxInstall.AdxSadfsqCli.ReadFile(configFile, out string configRuntimeContent, Comm.Client.AdxServer.ENCODING_UTF_8);
                        if (res == Comm.Client.AdxServer.CST_RESPONSE_OK)
                        {
                            Tra.Info("Reading file configRuntime.json, " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + " (LibAdm.configRuntime)");
                        }
                        else
                        {
                            Tra.Error("Error when reading file configRuntime.json : " + res + ", " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + ". (LibAdm.configRuntime)");
                            return res;
                        }
                        // Two parses of the same text: originalConfig is read unchanged while
                        // updatedConfig takes the insertions. Reading from originalConfig keeps indexes
                        // stable while updatedConfig grows.
                        Newtonsoft.Json.Linq.JObject originalConfig = Newtonsoft.Json.Linq.JObject.Parse(configRuntimeContent);
                        Newtonsoft.Json.Linq.JObject updatedConfig = Newtonsoft.Json.Linq.JObject.Parse(configRuntimeContent);

                        string updatedConfigText;
                        // A missing spawn section is added as one entry that matches any pattern
                        // and path, the same as ConfigRuntimeContent writes for new files.
                        if (originalConfig["sandbox"]["spawn"] == null)
                        {
                            Newtonsoft.Json.Linq.JArray spawnObject = new Newtonsoft.Json.Linq.JArray();
                            Newtonsoft.Json.Linq.JObject spawnElm = new Newtonsoft.Json.Linq.JObject()
                            {
                                ["pattern"] = ".*",
                                ["path"] = "*"
                            };
                            spawnObject.Add(spawnElm);
                            updatedConfig["sandbox"]["spawn"] = spawnObject;
                        }
                        // The count comes from originalConfig, so the entries inserted during the
                        // loop are never visited.
                        int countDir = ((originalConfig["sandbox"]["directories"] as Newtonsoft.Json.Linq.JArray).Count);
                        // Walking from the last entry backwards means each insertion in updatedConfig
                        // lands after index i-1. No entry at a lower index shifts, so originalConfig and
                        // updatedConfig indexes still match for the rest of the loop.
                        for (int i = countDir; i >= 1; i--)
                        {
                            // Entries without a volume key are skipped.
                            if (originalConfig["sandbox"]["directories"][i - 1]["volume"] != null)
                            {
                                // in .status import case, no table *_src .stc
                                // the directories with No volume parameter or/and letter volume like A,B,.. exist
                                string vol = (originalConfig["sandbox"]["directories"][i - 1]["volume"])?.ToString();
                                if (!string.IsNullOrEmpty(vol))
                                {
                                    // Only volumes whose first character is not a digit count. The
                                    // solution folder's "A" qualifies, while the runtime's "0"
                                    // does not.
                                    if (char.IsDigit(vol[0]) == false)
                                    {
                                        string prevPath = (originalConfig["sandbox"]["directories"][i - 1]["path"])?.ToString();
                                        // An insertion happens only when the next entry has a
                                        // different path. A letter-volume folder already followed
                                        // by an entry with the same path, such as the pattern
                                        // entry ConfigRuntimeContent writes, does not get a second
                                        // one. This keeps repeated runs from adding duplicates.
                                        if (originalConfig["sandbox"]["directories"][i] != null)
                                        {
                                            string currentPath = (originalConfig["sandbox"]["directories"][i]["path"])?.ToString();
                                            if (!string.Equals(prevPath, currentPath))
                                            {
                                                Newtonsoft.Json.Linq.JObject packageDir = new Newtonsoft.Json.Linq.JObject()
                                                {
                                                    ["path"] = prevPath
                                                };
                                                // These are the same five patterns that
                                                // ConfigRuntimeContent writes for a new file, so
                                                // patched and new files allow the same src and stc
                                                // names.
                                                Newtonsoft.Json.Linq.JArray srcStcPattern = new Newtonsoft.Json.Linq.JArray
                                                {
                                                    //first level - src table with 3 letters name starting with 'Z' or 'Y' (local tables) -> TRT/ZXX*.src
                                                    "^[A-Z1-9]*/TRT/[YZ][A-Z1-9_]*\\.src$",
                                                    //first level - src table with SPE (SPV, SUBY and SUBZ) name prefix or SUFFIX followed by _* (CNS) 
                                                    "^[A-Z1-9]*/TRT/(SPE|SPV|SUBY|SUBZ|CNSY|CNSZ)[A-Z1-9_]*\\.src$",
                                                    //first level - src field management script (_ CSPE, _CSPV, _CVER)
                                                    "^[A-Z1-9]*/TRT/[A-Z1-9_]*(_CSPE|_CSPV|_CVER)\\.src$",
                                                    //first level - src CNS***SPE table search form              
                                                    "^[A-Z1-9]*/TRT/CNS[A-Z1-9_]*SPE\\.src$",
                                                    //Structure table const/raz with names starting with 'Y' or 'Z' (local tables) or  EXPRZ -> STC/C_YXX*.stc   STC/R_ZXX*.stc
                                                    "^[A-Z1-9]*/STC/(C_Y|C_Z|R_Y|R_Z)[A-Z1-9_]*\\.stc$"
                                                };
                                                packageDir["pattern"] = srcStcPattern;
                                                packageDir["writable"] = "true";
                                                packageDir["secured"] = "true";
                                                // The new entry goes directly after the matching
                                                // letter-volume entry in updatedConfig.
                                                updatedConfig["sandbox"]["directories"][i - 1].AddAfterSelf(packageDir);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The whole file is rewritten from updatedConfig, and formatting or comments from
                        // the original text are not kept.
                        updatedConfigText = updatedConfig.ToString();
                        // The existing file is overwritten in UTF-8. As with creation, a failed
                        // send is logged and its status is returned at the end.
                        res = AdxAdmAdxInstall.AdxSadfsqCli.PutFile(configFile, updatedConfigText, Comm.Client.AdxServer.ENCODING_UTF_8);
                        if (res == Comm.Client.AdxServer.CST_RESPONSE_OK)
                        {
                            Tra.Info("Creation and transfer of file configRuntime (LibAdm.GenerateAdxvolumes)");
                        }
                        else
                        {
                            Tra.Error("Error when sending file configRuntime : " + res + ". (LibAdm.GenerateAdxvolumes)");
                        }
                    }
                    else
                    {
                        Tra.Info("Keeping existing file configRuntime. (LibAdm.GenerateAdxvolumes)");
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Builds configRuntime.json as text. Directory entries come in a fixed order: cfg (json
        /// files only); for non-FULL runtimes sem, .serialisation, the dbdirtra folder and the
        /// Oracle trace folder; volume 0 runtime; volume A folder; the pattern entry when the
        /// version qualifies; and tmp last. A spawn section may follow. configRuntimeFile is used
        /// only in a debug message.
        /// </summary>
        private string ConfigRuntimeContent(int majorVersion, int minorVersion, string configRuntimeFile)
        {
            string valueProfile = "{\n";
            valueProfile += "\t\"allowConsole\" : false,\n";
            valueProfile += "\t\"sandbox\":\n";
            valueProfile += "\t{\n";
            valueProfile += "\t\t\"directories\": [\n";
            valueProfile += "\t\t{\n";
            valueProfile += "\t\t\t\"path\": \"" + AdxRuntimeDir + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator + "cfg\",\n";
            valueProfile += "\t\t\t\"extensions\": [\"json\"]\n";
            valueProfile += "\t\t},\n";

            // FULL runtimes get neither the sem entry nor any of the optional folders inside this
            // block.
            if (Comm.Strings.UCase(AdxRuntimeType) != "FULL")
            {
                valueProfile += "\t\t{\n";
                valueProfile += "\t\t\t\"path\": \"" + AdxRuntimeDir + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator + "sem\",\n";
                valueProfile += "\t\t\t\"writable\": true,\n";
                valueProfile += "\t\t\t\"extensions\": [\"map\", \"dat\"]\n";
                valueProfile += "\t\t},\n";
                // The .serialisation entry needs RuntimeVersion to be exactly "V170".
                if (RuntimeVersion.Equals("V170"))
                {
                    valueProfile += "\t\t{\n";
                    valueProfile += "\t\t\t\"path\": \"" + AdxRuntimeDir + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator + ".serialisation\",\n";
                    valueProfile += "\t\t\t\"extensions\": [\"*\"]\n";
                    valueProfile += "\t\t},\n";
                }
                // The dbdirtra folder is added only when the database component defines that key.
                if (AdxSolution.ComponentDatabase.ContainsKey("database.lornetro.dbdirtra"))
                {
                    valueProfile += "\t\t{\n";
                    valueProfile += "\t\t\t\"path\": \"" + AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.dbdirtra") + "\",\n";
                    valueProfile += "\t\t\t\"writable\": true,\n";
                    valueProfile += "\t\t\t\"extensions\": [\"*\"]\n";
                    valueProfile += "\t\t},\n";
                }
                // A trace folder is looked up only for a local Oracle database. Major versions 10
                // and 11 use the V11 lookup, and any other value, for example 12 or 19, uses
                // GetOracleV12TraceDirectory.
                if (Comm.Strings.UCase(AdxSolution.ComponentDatabase.Type) == "ORACLE" && !BNTiers)
                {
                    string diagTrace = null;
                    string result;
                    switch (DatabaseMajorVersion)
                    {
                        case 11:
                        case 10:
                            result = GetOracleV11TraceDirectory(AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator, ref diagTrace);
                            break;
                        default:
                            result = GetOracleV12TraceDirectory(AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator, ref diagTrace);
                            break;
                    }

                    // The folder is added only when the lookup reports OK and gives a non-empty
                    // path. The V12 lookup returns null on failure, so the warning then shows no
                    // detail.
                    if (result == Comm.Client.AdxServer.CST_RESPONSE_OK && !string.IsNullOrEmpty(diagTrace))
                    {
                        valueProfile += "\t\t{\n";
                        valueProfile += "\t\t\t\"path\": \"" + diagTrace + "\",\n";
                        valueProfile += "\t\t\t\"writable\": true,\n";
                        valueProfile += "\t\t\t\"extensions\": [\"*\"]\n";
                        valueProfile += "\t\t},\n";

                        Tra.Debug("Oracle trace directory '" + diagTrace + "' added to " + configRuntimeFile);
                    }
                    else
                    {
                        Tra.Warning("Error while processing Oracle trace directory: " + result);
                    }
                }
                else if (Comm.Strings.UCase(AdxSolution.ComponentDatabase.Type) == "ORACLE" && BNTiers)
                {
                    Tra.Debug(string.Format("NTier architecture architecture.  Oracle {0} runs on remote server {1}. Oracle trace directory NOT added in configRuntime.json ('user_dump_dest/Diag Trace').",
                    DatabaseMajorVersion, AdxSolution.ComponentDatabase.ServerName));
                }
            }

            // in the config now the runtime is mounted in volume 0

            valueProfile = valueProfile + "\t\t{\n";
            valueProfile = valueProfile + "\t\t\t\"path\": \"" + AdxRuntimeDir + "\",\n";
            valueProfile = valueProfile + "\t\t\t\"volume\": \"0\",\n";
            valueProfile = valueProfile + "\t\t\t\"writable\": true,\n";
            valueProfile = valueProfile + "\t\t\t\"extensions\": [\"*\"]\n";
            valueProfile = valueProfile + "\t\t},\n";
            valueProfile = valueProfile + "\t\t{\n";
            valueProfile = valueProfile + "\t\t\t\"path\": \"" + FolderDir + "\",\n";
            valueProfile = valueProfile + "\t\t\t\"writable\": true,\n";
            valueProfile = valueProfile + "\t\t\t\"volume\": \"A\",\n";
            valueProfile = valueProfile + "\t\t\t\"extensions\": [\"*\"]\n";
            valueProfile = valueProfile + "\t\t},\n";
            // for incremental case using /nofile parameter and also for 2020R1 
            // we need to add 2 new entries for src and stc folders in configRuntime.json
            // directories [path] pattern + path=* (including src or stc files extension in the pattern)
            // + existing directories with path=<solution rep_run>
            if (majorVersion >= 18 || (majorVersion == 17 && minorVersion >= 219))
            {
                valueProfile = valueProfile + "\t\t{\n";
                valueProfile = valueProfile + "\t\t\t\"path\": \"" + FolderDir + "\",\n";
                valueProfile = valueProfile + "\t\t\t\"pattern\":[\n";
                valueProfile = valueProfile + "\t\t\t\t\"^[A-Z1-9]*/TRT/[YZ][A-Z1-9_]*\\.src$\",\n";
                valueProfile = valueProfile + "\t\t\t\t\"^[A-Z1-9]*/TRT/(SPE|SPV|SUBY|SUBZ|CNSY|CNSZ)[A-Z1-9_]*\\.src$\",\n";
                valueProfile = valueProfile + "\t\t\t\t\"^[A-Z1-9]*/TRT/[A-Z1-9_]*(_CSPE|_CSPV|_CVER)\\.src$\",\n";
                valueProfile = valueProfile + "\t\t\t\t\"^[A-Z1-9]*/TRT/CNS[A-Z1-9_]*SPE\\.src$\",\n";
                valueProfile = valueProfile + "\t\t\t\t\"^[A-Z1-9]*/STC/(C_Y|C_Z|R_Y|R_Z)[A-Z1-9_]*\\.stc$\"\n";
                valueProfile = valueProfile + "\t\t\t],\n";
                valueProfile = valueProfile + "\t\t\t\"writable\": true,\n";
                valueProfile = valueProfile + "\t\t\t\"secured\": true        \n";
                valueProfile = valueProfile + "\t\t},\n";
            }

            // The tmp entry closes the directories array with "]" and has no trailing comma, so it
            // must stay the last entry.
            valueProfile = valueProfile + "\t\t{\n";
            valueProfile = valueProfile + "\t\t\t\"path\": \"" + AdxRuntimeDir + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator + "tmp\",\n";
            valueProfile = valueProfile + "\t\t\t\"writable\": true,\n";
            valueProfile = valueProfile + "\t\t\t\"extensions\": [\"*\"]\n";
            valueProfile = valueProfile + "\t\t}]\n";

            // to allow adxadmin command execution
            if (majorVersion >= 18 || (majorVersion == 17 && minorVersion >= 219))
            {
                // Because the array closes without a comma, the separating comma is written only
                // when a spawn section follows.
                valueProfile = valueProfile + "\t\t,\n";
                valueProfile = valueProfile + "\t\t\"spawn\": [\n";
                valueProfile = valueProfile + "\t\t\t\t{ \n";
                valueProfile = valueProfile + "\t\t\t\t\t\"pattern\":\".*\",\n";
                valueProfile = valueProfile + "\t\t\t\t\t\"path\":\"*\"\n";
                valueProfile = valueProfile + "\t\t}]\t\t\t\t\t\n";
            }
            valueProfile = valueProfile + "\t}\n";
            valueProfile = valueProfile + "}\n";
            // Every backslash is doubled as the last step. A Windows path such as C:\rt becomes a
            // valid JSON string, and the single backslashes in the regex patterns become JSON
            // escapes that decode back to "\.".
            valueProfile = valueProfile.Replace(@"\", @"\\");
            return valueProfile;
        }

        /// <summary>
        /// Returns CST_RESPONSE_OK and sets UDDPath from sqlplus output, or returns null on any
        /// failure. UDDPath is left unchanged when the output has no usable line. The script and
        /// the command both use the runtime's tmp folder, taken from the component XML or else from
        /// the default main runtime's Path.
        /// </summary>
        private string GetOracleV12TraceDirectory(string adxPlatformSeparator, ref string UDDPath)
        {
            Comm.SolutionHelper sh = new Comm.SolutionHelper(AdxSolution, XmlComposantRuntime, this.Cfg);
            string command = string.Empty;
            string path = XmlComposantRuntime?.SelectSingleNode("/module/component.runtime.path")?.InnerText ?? AdxSolution.DefaultMainRuntimeComponent.Path;
            // The login and the query go into a script run with /nolog, so the password is neither
            // on the sqlplus command line nor read by the shell. The script is deleted after the run.
            string sqlFile = path + adxPlatformSeparator + "tmp" + adxPlatformSeparator + "DIAG_TRACE.sql";
            if (AdxAdmSolution.AdxSadfsqCli.PutFile(sqlFile, "connect " + sh.GetOracleSystemLogin() + "/" + sh.GetOracleSystemPwd() + "\nSELECT VALUE FROM V$DIAG_INFO WHERE NAME = 'Diag Trace';\nquit\n", Comm.Client.AdxServer.ENCODING_UTF_8) != Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                Tra.Error("Error in GetOracleV12TraceDirectory(). Cannot write " + sqlFile);
                return null;
            }
            // On Unix, sourcing the runtime's .profile gives sqlplus the environment from
            // GenerateProfileUnixSql. On Windows, env.bat is expected to provide %EXE_SQL%. Both
            // change to tmp so the relative @DIAG_TRACE.sql resolves.
            if (AdxAdmAdxInstall.AdxSadfsqCli.Platform == Resources.Configuration.ConfigCST.CST_UNIX)
            {
                command += (". " + path + "/.profile\n");
                command += ("cd " + path + "/tmp\n");
                command += ("sqlplus -S -L /nolog @DIAG_TRACE.sql\n");
            }
            else
            {
                command += "call " + path + "\\bin\\env.bat" + "\r\n";
                command += "cd /d " + path + "\\tmp" + "\r\n";
                command += "%EXE_SQL% -S -L /nolog @DIAG_TRACE.sql\r\n";
            }
            string runResult = AdxAdmSolution.AdxSadfsqCli.RunCmd(command, out string commandResultOut, out string commandResultErr);
            // The script is deleted right after the run, before the result is checked, so it is
            // also removed when the query fails. The delete result is not checked.
            AdxAdmSolution.AdxSadfsqCli.DelFile(sqlFile);
            if (runResult != Comm.Client.AdxServer.CST_RESPONSE_OK
            || !string.IsNullOrEmpty(commandResultErr))
            {
                Tra.Error(commandResultOut);
                Tra.Error("Error in GetOracleV12TraceDirectory(). Message : " + commandResultErr);
                return null;
            }
            // Any "ERROR" in standard output, in any case, is treated as a failed query even when
            // the command itself succeeded.
            if (commandResultOut.IndexOf("ERROR", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                Tra.Error("Error while trying to read 'Diag Trace' - GetOracleV12TraceDirectory(). Message : " + commandResultOut);
                // The forcedblink hint is given only for a local database that reports ORA-12547
                // together with "lost contact".
                if (commandResultOut.IndexOf("ORA-12547", StringComparison.CurrentCultureIgnoreCase) >= 0
                && commandResultOut.IndexOf("lost contact", StringComparison.CurrentCultureIgnoreCase) >= 0
                && !sh.IsRemoteDatabaseComponent())
                {
                    Tra.Warning(
                        "Please check you connection to Oracle and/or force the remote connection to Oracle in advanced settings of your Runtime, " +
                        "parameter 'runtime.odbc.forcedblink' to avoid BEQ protocol connection."
                    );
                }
                return null;
            }
            string line;
            using (StringReader reader = new StringReader(commandResultOut))
            {
                // Each non-empty line other than the "VALUE" header and its "----" underline
                // overwrites UDDPath, so the last one wins. Output "VALUE", "-----",
                // "/u01/diag/trace" gives "/u01/diag/trace".
                while ((line = reader.ReadLine()) != null)
                {
                    if (!string.IsNullOrEmpty(line) && !line.StartsWith("VALUE") && !(line.StartsWith("----")))
                    {
                        UDDPath = line;
                    }
                }
            }
            return Comm.Client.AdxServer.CST_RESPONSE_OK;
        }
    }
}
