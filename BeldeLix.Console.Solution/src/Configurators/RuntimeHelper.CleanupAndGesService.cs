/*
 * Writes and removes a runtime's server-side setup. It generates an Oracle tnsnames.ora, deletes
 * the runtime's registry values and SQL Server ODBC data source, deletes its files and its
 * services-file entry on Windows or Unix, and installs the runtime as a Windows service. Every
 * remote action goes through a server client, and each step checks the client's response against
 * CST_RESPONSE_OK. No method here throws on a failed step; each returns "OK", a code starting with
 * WNG_ or ERR_, or the client's own response, so the caller can go on after a warning. Both
 * file-cleaning paths download the services file into a local temp script directory, drop the
 * runtime's name/port line, and upload the result only when such a line was found.
 */
using System.IO;
using System.Net;
using System.Text;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources.Configuration;
using Strings = BeldeLix.Console.Comm.Strings;
using Config = BeldeLix.Console.Resources.Configuration.Config;
using AdxServerClient = BeldeLix.Console.Comm.Client.AdxServer;
using Thread = System.Threading.Thread;

namespace BeldeLix.Console.Solution.Configurators
{
    public partial class RuntimeHelper : ConfiguratorHelper
    {
        /// <summary>
        /// Every registry import script built in CleanRegistryNT begins with this header line
        /// followed by one blank line.
        /// </summary>
        private const string RegistryHeader = "Windows Registry Editor Version 5.00"; // Do not put BOM

        #region Public properties and methods

        #endregion Public properties and methods

        #region Private methods

        /// <summary>
        ///     Ajout d'un tnsnames.ora sur la Runtime
        /// </summary>
        private string GenTnsnamesOra()
        {
            // Filled in by SqlNetOraAuthent through its ref parameter; when it stays null or
            // empty, the alias is used without a domain suffix.
            string nameDomain = null;
            string sqlnetResult = "OK";
            string lBreakRow = AdxAdmAdxInstall.AdxSadfsqCli.PfBreakRow;

            // A non-OK result from the sqlnet step is kept and returned at the end only if the
            // tnsnames upload succeeds. A failed upload replaces it with WNG_ORA_TNSNAMES.
            string resultat = SqlNetOraAuthent(ref nameDomain);
            if (resultat != "OK") sqlnetResult = resultat;

            string port;
            // Only an empty OraPort falls back to the Oracle default listener port 1521.
            port = OraPort == string.Empty ? "1521" : OraPort;

            string lDbLinkODBCName;
            // The domain is appended only when there is one and the alias has no dot after its
            // first character. For example, "X3DB" with domain "corp.local" becomes
            // "X3DB.corp.local", while "X3DB.corp" stays as it is.
            lDbLinkODBCName = string.IsNullOrEmpty(nameDomain) || (DbLinkODBCName?.IndexOf(".") > 0)
                ? DbLinkODBCName
                : DbLinkODBCName + "." + nameDomain;

            // The file text uses the remote platform's line break (PfBreakRow), so the file
            // matches the runtime server's conventions.
            string sParsedTnsNamesOra =
                SolutionHelper.GetTnsNameContent(DbServer, OraSid, port, lDbLinkODBCName, lBreakRow);
            string sFichOra = AdxRuntimeDir + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator + "tnsnames.ora";
            // The file is written in ISO-8859-1 to the runtime directory, using the remote path
            // separator built on the line above.
            resultat = AdxAdmAdxInstall.AdxSadfsqCli.PutFile(sFichOra, sParsedTnsNamesOra, AdxServerClient.ENCODING_ISO_8859_1);
            if (resultat == AdxServerClient.CST_RESPONSE_OK)
            {
                // Separator and '=' characters are stripped only for the log message. The file
                // itself was built from the unmodified alias.
                string shownAlias = lDbLinkODBCName.Replace(AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator, string.Empty);
                shownAlias = shownAlias.Replace("=", string.Empty);
                Tra.Info("Creation and transfer of file " + sFichOra + " in runtime directory done. Alias : " + shownAlias + " (LibAdm.GenTnsnamesOra)");
            }
            else
            {
                Tra.Warning(
                    "Error while creating file " + sFichOra + " in runtime directory : " + resultat + ". (LibAdm.GenTnsnamesOra)");
                Tra.Warning("Please configure manually Oracle Sqlnet alias on runtime server. (LibAdm.GenTnsnamesOra)");
                // Returning here drops any sqlnet warning held in sqlnetResult, so the caller sees
                // only the tnsnames warning.
                return "WNG_ORA_TNSNAMES";
            }
            return sqlnetResult;
        }

        /// <summary>
        ///     Nettoyage de la base de Registre
        /// </summary>
        private string CleanRegistryNT()
        {
            Tra.Info("Starting registry cleaning process. (LibAdm.CleanRegistryNT)");
            // The script is built in memory and sent as text, so nothing is written to the local
            // disk.
            var fileContent = new StringWriter();
            fileContent.WriteLine(RegistryHeader);
            fileContent.WriteLine();
            // The key is named from the upper-cased runtime name. Each following `"NAME"=-` line
            // tells the import to delete that single value and leave the key itself in place.
            fileContent.WriteLine(@"[HKEY_LOCAL_MACHINE\SOFTWARE\LORNETRO\X3RUNTIME\" + Strings.UCase(AdxRuntimeName) + "]");
            fileContent.WriteLine("\"ADXHSD\"=-");
            fileContent.WriteLine("\"ADXORAOPT\"=-");
            fileContent.WriteLine("\"ADXSDC\"=-");
            fileContent.WriteLine("\"ADXNOAR\"=-");
            fileContent.WriteLine("\"DBTYP\"=-");
            fileContent.WriteLine("\"NLS_SORT\"=-");
            fileContent.WriteLine("\"UserService\"=-");
            fileContent.WriteLine("\"UserServicePwd\"=-");
            fileContent.WriteLine("\"SIZREQ\"=-");
            fileContent.WriteLine("\"X3WEBHOME\"=-");
            fileContent.WriteLine("\"CONNECTSTR\"=-");
            fileContent.WriteLine("\"CONNECTSTR_OPTIONS\"=-");
            fileContent.WriteLine("\"ORACLE_HOME\"=-");
            fileContent.WriteLine("\"ORACLE_SID\"=-");
            fileContent.WriteLine("\"ORACLE_VER\"=-");
            fileContent.WriteLine("\"ORACLE_SVER\"=-");
            fileContent.WriteLine("\"LOCAL\"=-");
            fileContent.WriteLine("\"TNS_ADMIN\"=-");
            fileContent.WriteLine("\"NLS_LANG\"=-");
            fileContent.WriteLine("\"SQLS7_OSQL\"=-");
            fileContent.WriteLine("\"SQLS7_SQLCMD\"=-");
            fileContent.WriteLine("\"SQLS7_SID\"=-");
            fileContent.WriteLine("\"DATASOURCE\"=-");
            fileContent.WriteLine("\"SQL_INSTANCE\"=-");
            fileContent.WriteLine("\"SQLS7_BASE\"=-");
            fileContent.WriteLine("\"Port\"=-");
            fileContent.WriteLine("\"Service\"=-");
            fileContent.WriteLine("\"SHELL\"=-");
            fileContent.WriteLine("\"TMPDIR\"=-");
            fileContent.WriteLine("\"STUSIZE\"=-");
            fileContent.WriteLine("\"PERFCNT\"=-");
            fileContent.WriteLine("\"ADXSDC\"=-");
            fileContent.WriteLine("\"ADXGEN\"=-");
            fileContent.WriteLine("\"ATX_IND_DISABLED\"=-");
            fileContent.WriteLine("\"FDE_CACHE_DISABLED\"=-");
            fileContent.WriteLine("\"ADX_CACHE_ENABLED\"=-");
            fileContent.WriteLine("\"PATH\"=-");
            // Closing a StringWriter still leaves its text readable through ToString, which the
            // import call below relies on.
            fileContent.Close();

            // The runtime values are removed from the 32-bit registry view. The ODBC removal
            // further down targets the 64-bit view instead.
            string resultat = Ctrl.AdxRegistryImport(AdxAdmAdxInstall.AdxSadfsqCli, fileContent.ToString(), ModuleCtrl.Architecture.Bit32x, Cfg);
            // When the first import fails, the method returns before the ODBC step, so the data
            // source is left untouched.
            if (resultat != AdxServerClient.CST_RESPONSE_OK)
            {
                Tra.Warning(
                    "Error while cleaning runtime information in distant registry (LibAdm.CleanRegistryNT)");
                Tra.Warning(resultat);
                return "WNG_CLEAN_REGISTRY";
            }

            // Only the SQLSERVER and AZUREPOOL database types have an ODBC data source to remove.
            // Every other type goes straight to the success message.
            switch (Strings.UCase(DbType))
            {
                case "AZUREPOOL":
                case "SQLSERVER":
                    string odbcDsn = DbLinkODBCName;
                    // When the runtime module XML sets runtime.odbc.forcedblink to ON or TRUE
                    // (case-insensitive), the DSN is kept and the method reports success early.
                    // Any other value, or a missing node, goes on to delete it.
                    if (XmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.forcedblink") != null)
                    {
                        string forceODBC = XmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.forcedblink")
                            .InnerText;
                        if (Strings.UCase(forceODBC) == "ON" || Strings.UCase(forceODBC) == "TRUE")
                        {
                            Tra.Info("Sql Server ODBC data source " + odbcDsn + " not removed from registry. (LibAdm.CleanRegistryNT)");
                            Tra.Info("Distant registry cleaned.");
                            return "OK";
                        }
                    }
                    // The second script removes the DSN's entry from the ODBC Data Sources list.
                    // The leading '-' in the second section name then deletes the DSN's whole key.
                    fileContent = new StringWriter();
                    fileContent.WriteLine(RegistryHeader);
                    fileContent.WriteLine();
                    fileContent.WriteLine(@"[HKEY_LOCAL_MACHINE\SOFTWARE\ODBC\ODBC.INI\ODBC Data Sources]");
                    fileContent.WriteLine("\"" + odbcDsn + "\"=-");
                    fileContent.WriteLine();
                    fileContent.WriteLine(@"[-HKEY_LOCAL_MACHINE\SOFTWARE\ODBC\ODBC.INI\" + odbcDsn + "]");
                    fileContent.Close();

                    // This import targets the 64-bit registry view, where the ODBC data source is
                    // removed.
                    resultat = Ctrl.AdxRegistryImport(AdxAdmAdxInstall.AdxSadfsqCli, fileContent.ToString(), ModuleCtrl.Architecture.Bit64x, Cfg);
                    if (resultat != AdxServerClient.CST_RESPONSE_OK)
                    {
                        Tra.Warning(
                            "Error when deleting Sql Server ODBC data source (LibAdm.CleanRegistryNT)");
                        Tra.Warning(resultat);
                        return "WNG_CLEAN_REGISTRY";
                    }
                    Tra.Info("Sql Server ODBC data source " + odbcDsn + " removed from registry. (LibAdm.CleanRegistryNT)");
                    break;
            }
            Tra.Info("Distant registry cleaned with success. (LibAdm.CleanRegistryNT)");
            return "OK";
        }

        /// <summary>
        ///     Nettoyage du disque serveur
        /// </summary>
        private string RemoveFilesNT()
        {
            // Collects non-fatal failures: any step that sets it makes the method return
            // WNG_CLEAN_FILES, while the remaining steps still run.
            bool warningPB = false;

            // Local working directory where the remote services file is downloaded and the
            // rewritten copy is produced.
            string localModuleScriptPath = GetLocalTempScriptPath();

            string sEnv = AdxRuntimeDir + @"\bin\env.bat";
            string resultat = AdxAdmAdxInstall.AdxSadfsqCli.DelFile(sEnv);
            if (resultat != AdxServerClient.CST_RESPONSE_OK)
            {
                Tra.Warning("Error while deleting file " + sEnv + ", " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() +
                    " : " + resultat + ". (LibAdm.RemoveFilesNT)");
                warningPB = true;
            }

            // Suppression du fichier adxvolumes
            resultat =
                AdxAdmAdxInstall.AdxSadfsqCli.DelFile(AdxRuntimeDir + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator +
                    "adxvolumes");
            // Suppression du fichier cfg\configRuntime.json marqueur de configuration du runtime
            resultat =
                AdxAdmAdxInstall.AdxSadfsqCli.DelFile(AdxRuntimeDir + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator +
                    @"cfg\configRuntime.json");
            // Suppression du fichier sem\semaphore.dat
            resultat =
                AdxAdmAdxInstall.AdxSadfsqCli.DelFile(AdxRuntimeDir + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator + @"sem\semaphore.dat");

            // On Windows, tnsnames.ora is deleted only for an Oracle database with BNTiers set.
            // The Unix path checks BNTiers alone.
            if (Strings.UCase(DbType) == "ORACLE" && BNTiers)
            {
                resultat =
                    AdxAdmAdxInstall.AdxSadfsqCli.DelFile(AdxRuntimeDir + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator + "tnsnames.ora");
                if (resultat != AdxServerClient.CST_RESPONSE_OK)
                {
                    Tra.Warning("Error while deleting file tnsnames.ora, " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + " : " + resultat + ". (LibAdm.RemoveFilesNT)");
                    warningPB = true;
                }
            }

            // The .serialisation directory is removed only for MAIN and TEST runtimes.
            if (Strings.UCase(AdxRuntimeType) == "MAIN" || Strings.UCase(AdxRuntimeType) == "TEST")
            {
                string cmd = "ae_rmdir \"" + AdxRuntimeDir + @"\.serialisation" + "\"";
                string rmdirResult;
                string outMessage;
                // The command always runs for these types, but its outcome is checked only when
                // RuntimePreviousToV8WithAdxFiles is true; for other versions a failure is
                // ignored.
                rmdirResult = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(cmd, out resultat, out outMessage);
                if (RuntimePreviousToV8WithAdxFiles(RuntimeVersion))
                {
                    // Any text in the third output counts as a failure, even when the client
                    // response is OK.
                    if (rmdirResult != AdxServerClient.CST_RESPONSE_OK || outMessage != string.Empty)
                    {
                        Tra.Warning("Error while deleting directory .serialisation : " + rmdirResult + ". (LibAdm.RemoveFilesNT)" + Config.LocalPlatformBr + outMessage);
                        warningPB = true;
                    }
                }
            }

            // Tmp files
            string cmdtmp = "del /Q \"" + AdxRuntimeDir + @"\Tmp\*.*" + "\"";
            // The /Q switch keeps del from asking for confirmation. Standard output is discarded,
            // and only the third output is checked for error text.
            resultat = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(cmdtmp, out _, out string outMessageTmp);
            if (resultat != AdxServerClient.CST_RESPONSE_OK || outMessageTmp != string.Empty)
            {
                Tra.Warning("Error while cleaning Tmp directory : " + resultat + ". (LibAdm.RemoveFilesNT)" + Config.LocalPlatformBr + outMessageTmp);
                warningPB = true;
            }
            // services file update
            resultat = AdxAdmAdxInstall.AdxdWhatCli.AskWhat("WINDIR");
            // A response starting with the error prefix means WINDIR could not be read. Otherwise
            // the response is the Windows directory, and the services file under it is cleaned.
            if (!resultat.StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX))
            {
                // The services result is combined with warningPB, so a warning raised earlier in
                // this method (env.bat, tnsnames.ora, .serialisation, Tmp) is kept if the services
                // update succeeds.
                warningPB |= ReadWriteNewServicesNT(localModuleScriptPath, resultat);
            }
            else
            {
                Tra.Warning("Error while retrieving value for WINDIR : " + resultat + ". (LibAdm.RemoveFilesNT)");
                warningPB = true;
            }

            // "OK" is returned only when no step above set warningPB.
            if (!warningPB)
            {
                Tra.Info("File cleaning process performed with success. (LibAdm.RemoveFilesNT)");
                return "OK";
            }
            Tra.Info("File cleaning process performed with warnings. (LibAdm.RemoveFilesNT)");
            return "WNG_CLEAN_FILES";
        }

        /// <summary>
        /// Returns true when the services file could not be fetched or sent back. The second
        /// parameter receives the WINDIR value, under which system32\drivers\etc\Services is read.
        /// </summary>
        private bool ReadWriteNewServicesNT(string scriptsPath, string winDrive)
        {
            bool warningPB = false;
            string servicesPath = winDrive + @"\system32\drivers\etc\Services";
            // The remote file is copied to "services" in the local script directory; the filtered
            // result is written beside it as "servicesnew".
            string resultat = AdxAdmAdxInstall.AdxSadfsqCli.GetFile(servicesPath, scriptsPath + Config.LocalPlatformSep + "services");
            if (resultat != AdxServerClient.CST_RESPONSE_OK)
            {
                Tra.Warning("Error while retrieving Services file : " + resultat + ". (LibAdm.RemoveFilesNT)");
                warningPB = true;
            }
            else
            {
                bool flagFound = false;
                using (StreamReader sr = new StreamReader(scriptsPath + Config.LocalPlatformSep + "services"))
                using (StreamWriter sw = new StreamWriter(scriptsPath + Config.LocalPlatformSep + "servicesnew", false,
                    Encoding.GetEncoding("ISO-8859-1")))
                {
                    string line = sr.ReadLine();
                    while (line != null)
                    {
                        // Tokens are split on spaces and tabs with empty entries dropped. For
                        // example, "RUN1   1801/tcp  # x" gives "RUN1", "1801/tcp", "#", "x". With
                        // AdxRuntimeName "RUN1" and port 1801, the first two tokens match, so the
                        // line is dropped.
                        string[] items = line.Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                        if (items.Length > 1)
                        {
                            // The match is an ordinal, case-sensitive comparison. Every matching
                            // line is dropped, not only the first one.
                            if (AdxRuntimeName == items[0].Trim() && items[1].Trim() == AdxRuntimePort + "/tcp")
                            {
                                flagFound = true;
                            }
                            else
                            {
                                // WriteLine ends lines with the local platform's newline, which on
                                // Windows matches the target file.
                                sw.WriteLine(line);
                            }
                        }
                        else
                        {
                            // Blank lines and single-token lines are copied unchanged.
                            sw.WriteLine(line);
                        }

                        line = sr.ReadLine();
                    }
                }
                // The file is uploaded only when a line was removed. If no entry was found, the
                // remote file is left alone and no warning is raised.
                if (flagFound)
                {
                    resultat = AdxAdmAdxInstall.AdxSadfsqCli.CopyFile(scriptsPath + Config.LocalPlatformSep + "servicesnew",
                        servicesPath);
                    if (resultat != AdxServerClient.CST_RESPONSE_OK)
                    {
                        Tra.Warning("Error while sending Services file : " + resultat + ". (LibAdm.RemoveFilesNT)");
                        warningPB = true;
                    }
                    else
                        Tra.Info("Services file updated with success. (LibAdm.RemoveFilesNT)");
                }
            }
            // Both readers and writers are disposed before the upload above, so servicesnew is
            // complete when it is sent.
            return warningPB;
        }

        private string RemoveFilesUnix()
        {
            bool warningPB = false;

            string localModuleScriptPath = GetLocalTempScriptPath();

            // On Unix, the runtime's environment lives in its .profile rather than bin\env.bat.
            string sEnv = AdxRuntimeDir + "/.profile";

            // Clean profile runtime removing OSEnv.dat env file variables
            string statementsRm = "rm " + sEnv;
            string result;
            // Any standard-error text is treated as a failure, which triggers the retry below.
            result = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(statementsRm, out string cmdOutput, out string errOutput);
            if (result != AdxServerClient.CST_RESPONSE_OK || !string.IsNullOrEmpty(errOutput))
            {
                // le compte ayant configuré le Runtime peut ne plus avoir les droits d'écrire
                // dans le fichier .profile... donc on retente avec le compte exécutant
                Tra.Warning($"Retrying as sudoer ({AdxAdmSolution.AdxSadfsqCli.GetExecutionUser()}) ...");
                // The retry goes through AdxAdmSolution's client, passing true to RunUnixCmd; a
                // warning is recorded only if this second attempt also fails.
                result = AdxAdmSolution.AdxSadfsqCli.RunUnixCmd(statementsRm, true, out cmdOutput, out errOutput);
                if (result != AdxServerClient.CST_RESPONSE_OK || !string.IsNullOrEmpty(errOutput))
                {
                    Tra.Warning("Error while deleting file " + sEnv + " : " + result + ". (LibAdm.RemoveFilesUnix)" + Config.LocalPlatformBr + errOutput);
                    warningPB = true;
                }
            }

            // Effacement des volumes de disques
            result =
                AdxAdmAdxInstall.AdxSadfsqCli.DelFile(AdxRuntimeDir + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator + "adxvolumes");
            // Effacement du fichier de cfg
            result =
                AdxAdmAdxInstall.AdxSadfsqCli.DelFile(AdxRuntimeDir + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator + "cfg" + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator + "configRuntime.json");
            // Suppression du fichier sem\semaphore.dat
            result =
                AdxAdmAdxInstall.AdxSadfsqCli.DelFile(AdxRuntimeDir + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator + "sem" + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator + "semaphore.dat");

            // Clean tnsnames file
            if (BNTiers)
            {
                // Unlike the Windows path, tnsnames.ora is deleted whenever BNTiers is set,
                // whatever the database type.
                result =
                    AdxAdmAdxInstall.AdxSadfsqCli.DelFile(AdxRuntimeDir + AdxAdmAdxInstall.AdxSadfsqCli.PfSeparator + @"tnsnames.ora");
                if (result != AdxServerClient.CST_RESPONSE_OK)
                {
                    Tra.Warning("Error while deleting file tnsnames.ora : " + result + ". (LibAdm.RemoveFilesUnix)");
                    warningPB = true;
                }
            }

            // Same rule as on Windows: the directory is removed for MAIN and TEST runtimes, and
            // failures are reported only when RuntimePreviousToV8WithAdxFiles holds.
            if (Strings.UCase(AdxRuntimeType) == "MAIN" || Strings.UCase(AdxRuntimeType) == "TEST")
            {
                // Clean directory .serialisation
                statementsRm = "ae_rmdir \"" + AdxRuntimeDir + @"/.serialisation" + "\"";
                result = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(statementsRm, out cmdOutput, out errOutput);
                if (RuntimePreviousToV8WithAdxFiles(RuntimeVersion))
                {
                    if (result != AdxServerClient.CST_RESPONSE_OK || errOutput != string.Empty)
                    {
                        Tra.Warning("Error while deleting directory .serialisation : " + result + ". (LibAdm.RemoveFilesUnix)" + Config.LocalPlatformBr + errOutput);
                        warningPB = true;
                    }
                }
            }

            // Clean directory .oracle
            if (Strings.UCase(DbType) == "ORACLE")
            {
                // The .oracle directory under the runtime directory is removed only for an Oracle
                // database.
                statementsRm = "ae_rmdir \"" + AdxRuntimeDir + "/.oracle" + "\"";
                result = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(statementsRm, out cmdOutput, out errOutput);
                if (result != AdxServerClient.CST_RESPONSE_OK || !string.IsNullOrEmpty(errOutput))
                {
                    Tra.Warning("Error while deleting directory " + AdxRuntimeDir + "/.oracle : " + result + ". (LibAdm.RemoveFilesUnix)" + Config.LocalPlatformBr + errOutput);
                    warningPB = true;
                }
            }

            // Tmp files
            statementsRm = "rm " + AdxRuntimeDir + "/tmp/*";
            // Any standard-error output from the rm command makes this step a warning.
            result = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(statementsRm, out cmdOutput, out errOutput);
            if (result != AdxServerClient.CST_RESPONSE_OK || errOutput != string.Empty)
            {
                Tra.Warning("Error while cleaning tmp directory : " + result + ". (LibAdm.RemoveFilesUnix)" + Config.LocalPlatformBr + errOutput);
                warningPB = true;
            }
            // services file update
            string remoteServicesPath = "/etc/services";
            // /etc/services has a fixed path, so no remote lookup is needed, unlike WINDIR on
            // Windows.
            result = AdxAdmAdxInstall.AdxSadfsqCli.GetFile(remoteServicesPath, localModuleScriptPath + Config.LocalPlatformSep + "services");
            if (result != AdxServerClient.CST_RESPONSE_OK)
            {
                Tra.Warning("Error while retrieving services file " + remoteServicesPath + ": " + result + ". (LibAdm.RemoveFilesUnix)");
                // When the file cannot be fetched, the warning tells the operator exactly which
                // name and port to remove by hand.
                Tra.Warning("Please edit the file " + remoteServicesPath + " manually to remove item " + AdxRuntimeName + " " + AdxRuntimePort);
                warningPB = true;
            }
            else
            {
                // services file update
                bool flagFound = false;
                {
                    string line;
                    using (StreamReader sr = new StreamReader(localModuleScriptPath + Config.LocalPlatformSep + "services"))
                    using (StreamWriter sw = new StreamWriter(localModuleScriptPath + Config.LocalPlatformSep + "servicesnew", false,
                        Encoding.GetEncoding("ISO-8859-1")))
                    {
                        line = sr.ReadLine();
                        while (line != null)
                        {
                            string[] items = line.Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                            if (items.Length > 1)
                            {
                                // A line starting with '#' is kept even when its tokens match, so
                                // only an active entry is removed. For example, "RUN1 1801/tcp" is
                                // dropped, but "# RUN1 1801/tcp" stays.
                                if (!line.Trim().StartsWith("#") && AdxRuntimeName == items[0].Trim() && items[1].Trim() == AdxRuntimePort + "/tcp")
                                {
                                    flagFound = true;
                                }
                                else
                                {
                                    // A bare "\n" is written so the uploaded file keeps Unix line
                                    // endings whatever the local platform.
                                    sw.Write(line + "\n");
                                }
                            }
                            else
                            {
                                // Lines with fewer than two tokens, such as blank lines, are
                                // copied unchanged.
                                sw.Write(line + "\n");
                            }

                            line = sr.ReadLine();
                        }
                    }
                }
                // As on Windows, the file is uploaded only when an entry was removed.
                if (flagFound)
                {
                    result = AdxAdmAdxInstall.AdxSadfsqCli.CopyFile(localModuleScriptPath + Config.LocalPlatformSep + "servicesnew",
                        remoteServicesPath);
                    if (result != AdxServerClient.CST_RESPONSE_OK)
                    {
                        Tra.Warning("Error while sending Services file " + remoteServicesPath + " : " + result + ". (LibAdm.RemoveFilesUnix)");
                        Tra.Warning("Please edit the file " + remoteServicesPath + " manually to remove item " + AdxRuntimeName + " " + AdxRuntimePort);
                        warningPB = true;
                    }
                    else
                        Tra.Info("Services file updated with success. (LibAdm.RemoveFilesUnix)");
                }
            }
            if (!warningPB)
            {
                Tra.Info("File cleaning process performed with success. (LibAdm.RemoveFilesUnix)");
                return "OK";
            }
            else
            {
                Tra.Warning("File cleaning process performed with warnings. (LibAdm.RemoveFilesUnix)");
                return "WNG_CLEAN_FILES";
            }
        }

        /// <summary>
        /// Installation du service de Gestion Runtime
        /// </summary>
        private string InstallGesService()
        {
            // An empty service user falls back to localsystem. The assignment stays in
            // AdxServiceUsr, so later messages show that value.
            if (AdxServiceUsr == string.Empty)
            {
                // service user par défaut
                AdxServiceUsr = "localsystem";
            }

            string sAccountUserService;
            // Passed to adxdsrv.exe as its -r argument, with the runtime name upper-cased.
            string runtimeGesService = "Lornetro/X3RUNTIME/" + Strings.UCase(AdxRuntimeName);
            // construit le compte de connexion du service
            if (Strings.LCase(AdxServiceUsr) == "localsystem")
            {
                // The comparison is case-insensitive. The local system account needs no -u or -p
                // credentials.
                sAccountUserService = "-a -i ";
            }
            else
            {
                // The password goes through EncodePass so its % and " characters survive inside
                // the batch script.
                sAccountUserService = "-a -i -u  \"" + AdxServiceUsr + "\"  -p \"" + EncodePass(AdxServicePwd) + "\"";
            }

            // Traces du service
            string traceFile = AdxRuntimeDir + @"\Tmp\gessrv.tra";
            Tra.Info("Starting service '" + AdxRuntimeName + "' on '" + AdxServer + "'. (LibAdm.InstallGessrv)");

            // A backslash just before a quote is doubled so the quote still closes the argument.
            // For example, a user "DOMAIN\" gives `"DOMAIN\"`, which becomes `"DOMAIN\\"`. This
            // runs before the name and command line are appended, so only the account part is
            // affected.
            sAccountUserService = sAccountUserService.Replace("\\\"", "\\\\\"");

            // Appends the service name, a display name built from the runtime name, and one quoted
            // command line that starts adxdsrv.exe with the runtime key, port and AdxLan.
            sAccountUserService = sAccountUserService + " " + AdxRuntimeName + "  \"Sage X3 Runtime " +
                AdxRuntimeName + "\" " +
                "\"" + AdxRuntimeDir + @"\bin\adxdsrv.exe -r " + runtimeGesService +
                " -v -s " + AdxRuntimePort + " -e " + AdxLan + "\"";
            // Commande de création puis démarrage du service

            string statements = @"@echo off" + "\r\n";
            // Code page 65001 (UTF-8) is set for the console before gessrv.exe runs; the >nul
            // hides chcp's own message.
            statements += @"chcp 65001>nul" + "\r\n";
            // gessrv.exe output goes to traceFile, the same file displayed below when the TCP
            // check fails.
            statements += AdxRuntimeDir + @"\bin\gessrv.exe " + sAccountUserService + " > \"" + traceFile + "\"";

            // Redémarrer le service et attendre (60000 ms -> 1 minute)
            int restartDelayMs = 60000;
            Tra.Info($"Configure service '{AdxRuntimeName}' for recovery. Restart delay after failure: {restartDelayMs}");
            // sc failure sets the recovery actions: restart after 60000 ms on the first and second
            // failures, nothing on the third, with reset=0 for the failure count.
            statements += $"{"\r\n"}sc failure \"{AdxRuntimeName}\" reset=0 actions=restart/{restartDelayMs}/restart/{restartDelayMs}/none/0";
            // Ajout de la description du service
            statements += "\r\nsc description \"" + AdxRuntimeName + "\" \"Sage X3 Runtime " + AdxRuntimeName +
                " listener - Port " + AdxRuntimePort + "\"";

            // The debug trace shows the script with the encoded password replaced by "<hidden>".
            if (Config.GDEBUG)
            {
                Tra.Debug(HidePassword(statements, "<hidden>"));
            }

            // Turned off during the call so the client does not log the command and its password.
            // Afterwards it is set to true, not restored to an earlier value.
            AdxAdmAdxInstall.AdxSadfsqCli.LogCommandDebug = false; // Cache le mot de passe
            string result;
            string errOutput;
            result = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(statements, out string cmdOutput, out errOutput);
            AdxAdmAdxInstall.AdxSadfsqCli.LogCommandDebug = true;
            // Any standard-error text counts as a failure, even with an OK response.
            if (result != AdxServerClient.CST_RESPONSE_OK || !string.IsNullOrEmpty(errOutput))
            {
                Tra.Error("Error when creating service " + AdxRuntimeName + " on " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + " : " + result + ". (LibAdm.InstallGessrv)");

                // Erreur OpenService qui apparait dans un cas de run dégradé quand le run est installé en double
                // c.a.d. lancement de l'installation sur le même PC de 2 run différents
                // Dans tous les cas FAIL mais on ne peut pas dire pourquoi....
                if (cmdOutput.IndexOf("OpenService") >= 0)
                {
                    // When the output mentions OpenService together with "refus" or "denied"
                    // (case-insensitive), the error is treated as an access problem.
                    if (cmdOutput.IndexOf("refus", System.StringComparison.InvariantCultureIgnoreCase) > 0 || cmdOutput.IndexOf("denied", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                    {
                        // In local or restricted mode, the error becomes a warning. The script is
                        // printed with the password replaced by a placeholder so the operator can
                        // run it by hand.
                        if (Config.LocalMode || Config.RestrictedMode)
                        {
                            Tra.Warning("RestrictedMode: ignore error");
                            string doubleBreak = Config.LocalPlatformBr + Config.LocalPlatformBr;
                            string manualCommand = doubleBreak + HidePassword(statements, "ENTER_THE_ACCOUNT_PASSWORD") + Config.LocalPlatformBr;
                            Tra.Warning("WARNING: Please launch manually this command to install the service: " + manualCommand);

                            return "WNG_CREATE_SERVICE";
                        }

                        Tra.Warning("Launch the Console in restricted mode if needed: " + Config.LocalPlatformBr + "console.exe -restricted" + Config.LocalPlatformBr);
                    }
                }
                // Outside that case, the raw client response is returned instead of a WNG_ or ERR_
                // code.
                return result;
            }

            // A two-second pause gives the new service time to open its port before it is probed.
            Thread.Sleep(2000);

            // Contrôle de la réponse du process créé (test de la connexion TCP)
            var srveur = ServerProvider.GetServer(AdxServer, Cfg);
            // The probe targets the runtime's own port, not the port the server client is
            // connected on.
            srveur.SetPort(AdxRuntimePort);

            bool AdxTcpOk;
            // This check runs through the server object. The console host's own connection is
            // tested separately below.
            AdxTcpOk = IsRuntimeServerStarted(srveur, Cfg);

            // If the runtime does not answer, the gessrv trace is shown and ERR_CREATE_SERVICE is
            // returned, as a failure rather than a warning.
            if (!AdxTcpOk)
            {
                Tra.Error("Error service '" + AdxRuntimeName + "' did not start properly or cannot contact " + srveur.GetHostName() + ":" + srveur.GetPort() + ". " +
                           "Please check trace file on server : " + traceFile + " (LibAdm.InstallGessrv)");

                var tool = new AdxAdmFileHelper(AdxAdmAdxInstall, Tra);
                tool.ShowFileContains(traceFile);
                Tra.Warning(Config.LocalPlatformBr + "Please check the user '" + AdxServiceUsr + "' password, and run 'Local Security Policy' and check if the user " + AdxServiceUsr + " have required rights to 'Log on as a service'.");
                return "ERR_CREATE_SERVICE";
            }

            string errorMessage;
            // The service answers the server-side check, but this host cannot open the port
            // itself. That case returns only a warning, with firewall and port advice.
            if (!SolutionHelper.CheckTcpPortFromConsole(AdxServer, AdxRuntimePort, out errorMessage))
            {
                Tra.Warning("Error while testing port '" + AdxServer + ":" + AdxRuntimePort + "'. Message : " + errorMessage);
                Tra.Warning("The Runtime service '" + AdxRuntimeName + "' is running correctly on '" + AdxServer + "', BUT the local station '" + Dns.GetHostName() + "' CANNOT connect to TCP port '" +AdxServer+ ":" + AdxRuntimePort + "'. ");
                Tra.Warning("Please check the Firewall on the host '" + AdxServer + "', or change the port " + AdxRuntimePort + " for your Runtime");
                Tra.Warning("You can test the port with 'Ncat' for example. " + Config.LocalPlatformBr + " Ex:  nc -zv " + AdxServer + " " + AdxRuntimePort + " from " + Dns.GetHostName());
                return "WNG_CREATE_SERVICE";
            }

            Tra.Info("Runtime service '" + AdxRuntimeName + "' has been started");
            Tra.Info("Test connect to '" + AdxServer + ":" + AdxRuntimePort + "' from local host " + Dns.GetHostName() + " : TCP connection to port " + AdxRuntimePort + " OK");
            return "OK";
        }

        /// <summary>
        /// Doubles % and " for a cmd batch script. For example, `a%b"c` becomes `a%%b""c`.
        /// </summary>
        private string EncodePass(string pass)
        {
            return pass.Replace("%", "%%").Replace(@"""", @"""""");
        }

        /// <summary>
        /// Searches for the encoded form because that is what appears in the script.
        /// </summary>
        private string HidePassword(string text, string replacement)
        {
            // An empty or null password returns the text unchanged. string.Replace would throw on
            // an empty search value.
            if (string.IsNullOrEmpty(AdxServicePwd)) return text;
            return text.Replace(EncodePass(AdxServicePwd), replacement);
        }

        // La gestion des services de run sous unix est réalisé par systemctl
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "UnusedMember.Local")]
        private bool UseLinuxRuntimeService
        {
            // Reads InstallLinuxServiceParam on every access; the value is not cached.
            get
            {
                return InstallLinuxServiceParam();
            }
        }

        /// <summary>
        /// The runtime name is appended as given, not upper-cased as it is for the Windows registry
        /// key and service path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "UnusedMember.Local")]
        private string LinuxServiceName => "sage_x3_runtime_" + AdxRuntimeName;

        #endregion Private methods
    }
}
