/*
 * Configures a runtime's database access and licensing on a remote server through the AdxSadfsqCli
 * client; the top-level steps report status as returned strings such as CST_RESPONSE_OK, "OK" or a
 * WNG_/ERROR_ code. For Oracle it runs a generated sqlplus script to read the user dump
 * destination, writes an oracle_params file and parses sqlnet.ora. For SQL Server it builds an
 * ODBC data source, either as a marked block in /etc/odbc.ini on Linux or as a registry import on
 * Windows. Both ODBC paths share helpers for the server/instance string, driver detection and the
 * optional encryption settings. The serial step copies a local serial file into the runtime and
 * leaves an empty client-number marker file on the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Solution.Configurators
{
    public partial class RuntimeHelper : ConfiguratorHelper
    {
        #region Private functions

        /// <summary>
        /// Get the USER_DUMP_DEST parameters of database
        /// </summary>
        /// <param name="adxPlatformSeparator">Delimiter</param>
        /// <param name="result">USER_DUMP_DEST parameters</param>
        /// <returns>Returns empty if OK or error string</returns>
        private string GetOracleV11TraceDirectory(string adxPlatformSeparator, ref string result)
        {
            // The generated script limits the NAME column to 10 characters with wrap off, so
            // SQL*Plus cuts the 14-character name "user_dump_dest" to exactly these ten
            // characters, and the row is found by this prefix.
            string sUserDumDest = "user_dump_";
            string sScript = "USER_DUMP_DEST.sql";

            SolutionHelper solutionHelper = new SolutionHelper(AdxSolution, XmlComposantRuntime, Cfg);
            // The script goes into the runtime's tmp folder because the command below changes into
            // that folder and calls sqlplus with the bare file name.
            string sLocalFilename = AdxRuntimeDir + adxPlatformSeparator + "tmp" + adxPlatformSeparator + sScript;
            // A failure here is returned as it is: the script never runs and result is left
            // unchanged.
            string returnValue = CreateOracle11UserDumpDest(sLocalFilename, DatabaseMajorVersion);

            if (returnValue != Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                Tra.Error("Error when creating script for reading the parameter " + Path.GetFileNameWithoutExtension(sScript) + " : " + returnValue + ". (LibAdm.configRuntime)");
                Tra.Debug("Error while executing SQL script '" + sScript + "' ");
                return returnValue;
            }

            string sCommand = string.Empty;

            // Both branches first load the runtime environment (.profile or env.bat) so sqlplus is
            // found, then change into tmp so "@USER_DUMP_DEST.sql" resolves. -L /nolog makes
            // sqlplus try a logon only once and start unconnected, leaving the connect to the
            // script. Unix lines end in \n, Windows lines in \r\n.
            if (AdxAdmAdxInstall.AdxSadfsqCli.Platform == ConfigCST.CST_UNIX)
            {
                sCommand = sCommand + ". " + AdxRuntimeDir + "/.profile" + "\n";
                sCommand = sCommand + "cd " + AdxRuntimeDir + "/tmp" + "\n";
                sCommand = sCommand + "sqlplus -L /nolog @" + sScript + "\n";
            }
            else
            {
                sCommand = sCommand + "call " + AdxRuntimeDir + "\\bin\\env.bat" + "\r\n";
                sCommand = sCommand + "cd /d " + AdxRuntimeDir + "\\tmp" + "\r\n";
                sCommand = sCommand + "sqlplus -L /nolog @" + sScript + "\r\n";
            }

            string strOutput;
            string strErrors;

            // The whole multi-line command runs on the server, with stdout and stderr captured
            // separately.
            returnValue = AdxAdmSolution.AdxSadfsqCli.RunCmd(sCommand, out strOutput, out strErrors);
            // The script is deleted before the result is checked, so the file holding the system
            // login and password is removed after both success and failure.
            AdxAdmSolution.AdxSadfsqCli.DelFile(sLocalFilename);
            // Any text on stderr counts as failure even when RunCmd itself reports OK.
            if (returnValue != Comm.Client.AdxServer.CST_RESPONSE_OK || strErrors != string.Empty)
            {
                Tra.Error("Error when reading the parameter " + sUserDumDest + " : " + returnValue + ". (LibAdm.configRuntime)");
                Tra.Error(strOutput);
                Tra.Error(strErrors);
                return returnValue;
            }

            // Scans stdout line by line for the first line starting with "user_dump_". Reaching
            // the end of the output first logs the whole output and returns CST_RESPONSE_NOK,
            // leaving result untouched.
            StringReader strStream = new StringReader(strOutput);
            string sLine;
            do
            {
                sLine = strStream.ReadLine();

                if (sLine == null)
                {
                    Tra.Error("Error when reading the parameter " + sUserDumDest + " : NOT_FOUND. (LibAdm.configRuntime)");
                    Tra.Error(strOutput);
                    return Comm.Client.AdxServer.CST_RESPONSE_NOK;
                }
            } while (!sLine.StartsWith(sUserDumDest));

            result = sLine.Split(new char[] { '*' })[2];

            return Comm.Client.AdxServer.CST_RESPONSE_OK;
        }

        /// <summary>
        /// Writes a SQL*Plus script to sqlFile on the server in UTF-8 and returns the PutFile
        /// status. The script connects as the Oracle system user and turns headings and row-count
        /// feedback off so only the parameter row is printed. It runs show parameter
        /// USER_DUMP_DEST, restores heading and feedback, and quits.
        /// </summary>
        private string CreateOracle11UserDumpDest(string sqlFile, int databaseVersion)
        {
            string sSQLContent = string.Empty;
            SolutionHelper solutionHelper = new SolutionHelper(AdxSolution, XmlComposantRuntime, Cfg);
            sSQLContent += "connect " + solutionHelper.GetOracleSystemLogin() + "/" + solutionHelper.GetOracleSystemPwd() + "\n";
            sSQLContent += "set head off" + "\n";
            sSQLContent += "set feed off" + "\n";
            sSQLContent += "set linesize 1000" + "\n";
            // The '*' separator and the column widths set here are what GetOracleV11TraceDirectory
            // depends on when it matches the truncated name and splits the row on '*'.
            sSQLContent += "set colsep '*'     " + "\n";
            sSQLContent += ""                  + "\n";
            sSQLContent += "column NAME_COL_PLUS_SHOW_PARAM FORMAT A10" + "\n";
            sSQLContent += "column TYPE FORMAT A10" + "\n";
            sSQLContent += "column VALUE_COL_PLUS_SHOW_PARAM FORMAT A500" + "\n";
            sSQLContent += ""                                         + "\n";
            sSQLContent += "set wrap off"                             + "\n";
            sSQLContent += ""                                         + "\n";
            sSQLContent += "show parameter USER_DUMP_DEST"            + "\n";
            sSQLContent += ""                                         + "\n";
            sSQLContent += "set head on"                              + "\n";
            sSQLContent += "set feed on"                              + "\n";
            sSQLContent += ""                                         + "\n";
            sSQLContent += "quit" + "\n";

            return AdxAdmAdxInstall.AdxSadfsqCli.PutFile(sqlFile, sSQLContent, Comm.Client.AdxServer.ENCODING_UTF_8);
        }

        /// <summary>
        /// Create the Oracle parameters file
        /// </summary>
        /// <returns> Returns a string that contains the identifier of returned message </returns>
        private string GenOracleParamsUnix()
        {
            // The directory creation result is not checked and returnValue is replaced by the copy
            // result below, so an existing .oracle folder does not stop the method.
            string sLocalDir = GetLocalTempScriptPath();
            string mkdirCommand = "mkdir " + AdxRuntimeDir + "/.oracle";
            string returnValue = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(mkdirCommand, out _, out _);

            // The file is built locally in the temp script folder with the Codage_8859_1 encoding
            // and Unix \n line endings, then copied to the server. false overwrites any earlier
            // local copy. Lines are KEY=value pairs with # comments, and the server and OS names
            // are upper-cased.
            using (StreamWriter writer = new StreamWriter(sLocalDir + Config.LocalPlatformSep + "oracle_params", false, Codage_8859_1))
            {
                writer.Write("####################################\n");
                writer.Write("# Sage X3 database configuration file\n");
                writer.Write("####################################\n");
                writer.Write("ORACLE_HOME=" + DbHome + "\n");
                writer.Write("ORACLE_SID=" + OraSid + "\n");
                writer.Write("#----- Data server information\n");
                writer.Write("DB_SERVER=" + Strings.UCase(DbServer) + "\n");
                writer.Write("DB_SERVER_OS=" + Strings.UCase(DbPlatform) + "\n");
                writer.Write("#----- Database files locations on data server\n");
                writer.Write("#'system'\n");
                writer.Write("dbdirsys=" + OraDirSys + "\n");
                writer.Write("#'data'\n");
                writer.Write("dbdirdat=" + OraDirDat + "\n");
                writer.Write("#'index'\n");
                writer.Write("dbdiridx=" + OraDirIdx + "\n");
                writer.Write("#'redolog 1'\n");
                writer.Write("dbdirlog1=" + OraDirLog1 + "\n");
                writer.Write("#'redolog 2'\n");
                writer.Write("dbdirlog2=" + OraDirLog2 + "\n");
                writer.Write("#----- Temporary tablespace\n");
                // The temporary tablespace name and the datafile size limit are fixed values, not
                // taken from configuration.
                writer.Write("tmp_ts_name=TMP" + "\n");
                writer.Write("#----- max filesize for datafiles (defaut=1000 Mb))\n");
                writer.Write("dbchunk=1000" + "\n");
                writer.Close();
            }

            // The local file is copied to .oracle/oracle_params under the runtime folder. Only
            // this copy decides the returned status.
            returnValue = AdxAdmAdxInstall.AdxSadfsqCli.CopyFile(sLocalDir + Config.LocalPlatformSep + "oracle_params", AdxRuntimeDir + "/.oracle/oracle_params");

            if (returnValue == Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                Tra.Info("Creation and transfer of file oracle_params done. (LibAdm.GenOracleParamsUnix)");
            }
            else
            {
                Tra.Error("Error when sending file oracle_params : " + returnValue + ". (LibAdm.GenOracleParamsUnix)");
                return returnValue;
            }

            // Both branches return the CopyFile status, so callers see CST_RESPONSE_OK or the copy
            // error.
            return returnValue;
        }

        /// <summary>
        /// Find the serial file and transfer it to the server
        /// </summary>
        /// <returns> Returns a string that contains the identifier of the returned message </returns>
        private string GenSerial()
        {
            string adxCliResponse, sError, strCliError;
            string strCliResponse = string.Empty;
            // sSerialPath starts as the configured serial folder, and the version-specific file
            // name is appended below with a backslash separator unless one is already there.
            string sSerialPath = AdxSerialPath;

            // V6 runtimes use the file name serial_lornetro and the /lornetro folder; later ones use
            // serial_sage and /sage.
            if (RuntimeV6(RuntimeVersion))
            {
                sSerialPath = sSerialPath + (sSerialPath.EndsWith("\\") ? "" : "\\") + "serial_lornetro";
            }
            else
            {
                // For runtime version "V171" the whole step is skipped and reported as "OK"
                // without any file work.
                if (RuntimeVersion.Equals("V171"))
                {
                    return "OK";
                }

                sSerialPath = sSerialPath + (sSerialPath.EndsWith("\\") ? "" : "\\") + "serial_sage";
            }

            // Built from the serial file's bytes when the file is copied; its client number names
            // the marker file created further down.
            com.lornetro.x3.comm.client.lornetro.CSplashInfos splashInfos = null;

            // stdSep and the remote commands follow the runtime's platform, not the local one:
            // UNIX gets '/', everything else '\'.
            string stdSep = Strings.UCase(AdxPlatform) == "UNIX" ? "/" : "\\";
            string homeDir = AdxAdmAdxInstall.AdxSadfsqCli.AdxAdminHomeDir;
            // On WIN32/WIN64, strCliResponse is seeded with the runtime folder and becomes the
            // prefix of the .serialisation path in the ae_mkdir command. On other platforms it
            // stays empty.
            if (Strings.UCase(AdxPlatform) == "WIN32" || Strings.UCase(AdxPlatform) == "WIN64")
            {
                strCliResponse = AdxRuntimeDir;
            }

            // File.Exists checks the local machine: the serial file is read where this console
            // runs and then sent to the server.
            if (File.Exists(sSerialPath))
            {
                // Copying happens only when the configured serial folder differs,
                // case-insensitively, from the runtime's own .serialisation folder. For example,
                // AdxSerialPath "D:\keys" with runtime "E:\rt" on Windows is compared with
                // "E:\rt\.serialisation", does not match, and is copied.
                if (string.Compare(AdxSerialPath, AdxRuntimeDir + stdSep + ".serialisation", true) != 0)
                {
                    MemoryStream memSerial = new MemoryStream();
                    FileStream fileSerial = File.OpenRead(sSerialPath);
                    // The counter only counts down the file length while ReadByte advances through
                    // the stream, so the bytes land in memory in their original order.
                    for (int i = Convert.ToInt32(fileSerial.Length) - 1; i >= 0; i--)
                    {
                        memSerial.WriteByte((byte)fileSerial.ReadByte());
                    }

                    fileSerial.Close();
                    // ToArray returns only the bytes written.
                    splashInfos = new com.lornetro.x3.comm.client.lornetro.CSplashInfos(com.lornetro.tracecli.CTracerNull.getInstance(), true, memSerial.ToArray());

                    // Creates .serialisation under the runtime folder, quoted for paths with
                    // spaces. Its outcome is not checked: the copy that follows decides success.
                    strCliResponse = "ae_mkdir \"" + strCliResponse + stdSep + ".serialisation\"";
                    adxCliResponse = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(strCliResponse, out strCliError, out sError);

                    // The server-side file keeps the version-specific name: serial_lornetro for V6
                    // and serial_sage otherwise.
                    if (RuntimeV6(RuntimeVersion))
                    {
                        adxCliResponse = AdxAdmAdxInstall.AdxSadfsqCli.CopyFile(sSerialPath, AdxRuntimeDir + stdSep + ".serialisation" + stdSep + "serial_lornetro");
                    }
                    else
                    {
                        adxCliResponse = AdxAdmAdxInstall.AdxSadfsqCli.CopyFile(sSerialPath, AdxRuntimeDir + stdSep + ".serialisation" + stdSep + "serial_sage");
                    }

                    // A failed copy is reported with the warning code WNG_CANT_SETUP_SERIAL rather
                    // than an error.
                    if (adxCliResponse != Comm.Client.AdxServer.CST_RESPONSE_OK)
                    {
                        Tra.Warning("Error when copying serial file : " + adxCliResponse + ". (LibAdm.GenSerial)");
                        return "WNG_CANT_SETUP_SERIAL";
                    }

                    Tra.Info("Serial file copied. (LibAdm.GenSerial)");
                }
                else if (AdxSerialPath.IndexOf(".serialisation") > 0)
                {
                    // The configured path is the runtime's own .serialisation folder, so the
                    // server already holds the file. Nothing is copied and no marker file is
                    // created.
                    Tra.Info("Serial file path is .serialisation : keeping existing serial file on server. (LibAdm.GenSerial)");
                    return "OK";
                }

                // The marker folder is /lornetro or /sage on Unix and C:\lornetro or C:\sage
                // otherwise. The ae_mkdir result is not checked.
                if (RuntimeV6(RuntimeVersion))
                {
                    strCliResponse = Strings.UCase(AdxPlatform) == "UNIX" ? "ae_mkdir /lornetro" : "ae_mkdir \"C:\\lornetro\"";
                }
                else
                {
                    strCliResponse = Strings.UCase(AdxPlatform) == "UNIX" ? "ae_mkdir /sage" : "ae_mkdir \"C:\\sage\"";
                }

                adxCliResponse = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(strCliResponse, out strCliError, out sError);

                if (RuntimeV6(RuntimeVersion))
                {
                    // An empty file named after the client number is created in the /lornetro or
                    // /sage folder.
                    strCliResponse = Strings.UCase(AdxPlatform) == "UNIX" ? "touch /lornetro/" + splashInfos.getClientNum() : "type NUL > C:\\lornetro\\" + splashInfos.getClientNum();
                }
                else
                {
                    strCliResponse = Strings.UCase(AdxPlatform) == "UNIX" ? "touch /sage/" + splashInfos.getClientNum() : "type NUL > C:\\sage\\" + splashInfos.getClientNum();
                }

                // On Unix touch creates the file, on Windows "type NUL >" does. Either way the
                // result is an empty file named after getClientNum().
                adxCliResponse = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(strCliResponse, out strCliError, out sError);

                // Output on stderr also counts as failure and is appended to the warning.
                if (adxCliResponse != Comm.Client.AdxServer.CST_RESPONSE_OK || sError != string.Empty)
                {
                    Tra.Warning("Error when creating serial number file : " + adxCliResponse + ". (LibAdm.GenSerial)" + Config.LocalPlatformBr + sError);
                    return "WNG_CANT_SETUP_SERIAL";
                }

                Tra.Info("Serial number file created. (LibAdm.GenSerial)");
            }
            else
            {
                // A missing serial file is only acceptable during an update. There the server's
                // existing file is kept and "OK" is returned.
                if (!BUpdate)
                {
                    // There is no serial file for this session, but it's not an update
                    Tra.Warning("Serial file not found. (LibAdm.GenSerial)");
                    return "WNG_SERIAL_NOT_FOUND";
                }

                Tra.Info("Serial file not found : keeping existing serial file on server. (LibAdm.GenSerial)");
            }

            return "OK";
        }

        /// <summary>
        /// Creates ODBC data source for SQL (Linux)
        /// </summary>
        /// <returns>Returns a string that contains an identifier of the returned message</returns>
        private string CreateSqlOdbcLinux()
        {
            // Adds or replaces a SQL Server data source block in /etc/odbc.ini on the Linux
            // server. The block is framed by start and end marker comments carrying
            // DbLinkODBCName, which lets a later run find and replace only its own block.
            var odbcIniPath = "/etc/odbc.ini";
            Tra.Info("Create Odbc datasource '" + DbLinkODBCName + "', database '" + SqlBase + "', file " + odbcIniPath + ". (CreateSqlOdbcLinux)");

            var sbContent = new StringBuilder();

            // false asks for the driver's section name, e.g. "ODBC Driver 18 for SQL Server",
            // rather than the library path. A null result makes BuildOdbcIniContent fall back to
            // the Driver 17 name.
            var driverFilePath = GetDefaultLinuxODBCSQLDriver(false);
            var driverString = BuildOdbcIniContent(driverFilePath);

            // When the file does not exist yet, sbContent stays empty and the new block alone is
            // written.
            var strResult = AdxAdmSolution.AdxSadfsqCli.IsFileExistUnix(odbcIniPath);
            if (strResult == Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                // If the read fails the error is logged and the method stops.
                strResult = AdxAdmSolution.AdxSadfsqCli.GetFile(odbcIniPath, out byte[] btContent);
                if (strResult != Comm.Client.AdxServer.CST_RESPONSE_OK)
                {
                    Tra.Error("Error while getting file '" + odbcIniPath + "' : " + strResult + ". (CreateSqlOdbcLinux)");
                    return "ERROR_ODBCSOURCE_CREATION";
                }

                // The content is decoded as UTF-8 and carried into sbContent, so text outside the
                // managed block is preserved.
                var strContent = Encoding.UTF8.GetString(btContent);

                // The section header test is exact and case-sensitive. If the header is absent,
                // the whole file is kept and the new block is appended.
                if (strContent.IndexOf("[" + DbLinkODBCName + "]") >= 0)
                {
                    var startDsStr = "# A_D_O_N_I_X_Solution_ODBC_START : " + DbLinkODBCName;
                    var startDsPos = strContent.IndexOf(startDsStr);
                    var endDsStr = "# A_D_O_N_I_X_Solution_ODBC_END : " + DbLinkODBCName;
                    var endDsPos = strContent.IndexOf(endDsStr);
                    // datasource is the text from the start marker through the end of the end
                    // marker. It is null when either marker is missing or they are out of order.
                    var datasource = startDsPos >= 0 && endDsPos > startDsPos ? strContent.Substring(startDsPos, endDsPos - startDsPos + endDsStr.Length) : null;
                    // The file is left untouched only if the existing marked block occurs,
                    // ignoring case, inside the freshly built block, meaning the server, database,
                    // encryption lines and driver all match. Otherwise the old marked block is
                    // removed and the new one appended at the end.
                    if (datasource == null || driverString.IndexOf(datasource, StringComparison.InvariantCultureIgnoreCase) < 0)
                    {
                        var newContent = strContent;
                        // Without a marker pair, newContent is the original text, and the new
                        // block is added after it.
                        if (startDsPos >= 0 && endDsPos > 0)
                        {
                            newContent = strContent.Remove(startDsPos, endDsPos - startDsPos + endDsStr.Length);
                        }

                        sbContent.Append(newContent);
                    }
                    else
                    {
                        Tra.Info($"File '{odbcIniPath}' already contains datasource [{DbLinkODBCName}]. File not modified.");
                        return "OK";
                    }
                }
                else
                {
                    sbContent.Append(strContent);
                }
            }

            // driverString begins with an empty line, which separates the block from whatever
            // precedes it.
            sbContent.Append(driverString);

            // If PutFile fails, the content is written to the runtime's tmp folder instead.
            // RunUnixCmd then overwrites /etc/odbc.ini from that copy with cat and shell
            // redirection.
            strResult = AdxAdmSolution.AdxSadfsqCli.PutFile(odbcIniPath, sbContent.ToString());
            if (strResult != Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                var tempPath = AdxRuntimeDir + "/tmp/odbc.ini";
                strResult = AdxAdmSolution.AdxSadfsqCli.PutFile(tempPath, sbContent.ToString());
                strResult = AdxAdmSolution.AdxSadfsqCli.RunUnixCmd("cat \"" + tempPath + "\" > \"" + odbcIniPath + "\"", true, out _, out var strErr);
                // If that also fails or prints to stderr, the messages point to the sudoers setup
                // and print the block plus a command for adding it by hand. The result is
                // ERROR_ODBCSOURCE_CREATION.
                if (strResult != Comm.Client.AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(strErr))
                {
                    Tra.Error("Error while saving file " + odbcIniPath + " : " + strResult + ". (CreateSqlOdbcLinux)");
                    Tra.Warning("'" + AdxSolution.DefaultMainRuntimeComponent.GetStringValue("runtime.login.adxserviceusr") + "' doesn't have suffisant privileges to create/modify file " + odbcIniPath + ". " + AdxAdmSolution.AdxSadfsqCli.PfBreakRow + "Check the file '/etc/sudoers' to be sure that user '" + AdxAdmSolution.AdxSadfsqCli.GetUser() + "' is part of sudoers and that your system doesn't requiretty ('Defaults:" + AdxAdmSolution.AdxSadfsqCli.GetUser() + " !requiretty').  (" + strErr + "). " + AdxAdmSolution.AdxSadfsqCli.PfBreakRow + "  Please, edit manually " + odbcIniPath + " add this, and relaunch the process :  " + AdxAdmSolution.AdxSadfsqCli.PfBreakRow);
                    Tra.Warning(driverString);
                    Tra.Warning(" or launch the following command on " + AdxAdmSolution.AdxSadfsqCli.GetHostName() + ":" + AdxAdmSolution.AdxSadfsqCli.PfBreakRow + "  sudo sh -c 'cat \"" + tempPath + "\" >> \"" + odbcIniPath + "\"'  " + AdxAdmSolution.AdxSadfsqCli.PfBreakRow);
                    return "ERROR_ODBCSOURCE_CREATION";
                }

                Tra.Info("'" + odbcIniPath + "' updated with datasource '" + DbLinkODBCName + "'");
            }

            return "OK";
        }

        /// <summary>
        /// Reads /etc/odbcinst.ini from the server and looks for a section for ODBC Driver 17 or 18
        /// for SQL Server. libName true returns that section's Driver= library path; false returns
        /// the section name without brackets. Returns null when the file is missing or unreadable,
        /// and also when no header matches.
        /// </summary>
        private string GetDefaultLinuxODBCSQLDriver(bool libName)
        {
            string driverFilePath = null;

            var odbcIniInst = "/etc/odbcinst.ini";
            var strResult = AdxAdmSolution.AdxSadfsqCli.IsFileExistUnix(odbcIniInst);
            if (strResult != Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                Tra.Error("File '" + odbcIniInst + "' not found : " + strResult + ". (GetDefaultODBCSQLDriver)");
                return null;
            }

            strResult = AdxAdmSolution.AdxSadfsqCli.GetFile(odbcIniInst, out var bContent);
            if (strResult != Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                Tra.Error("Error while getting file '" + odbcIniInst + "' : " + strResult + ". (GetDefaultODBCSQLDriver)");
                return null;
            }

            List<string> myDriverList = new List<string>
            {
                "[ODBC Driver 17 for SQL Server]","[ODBC Driver 18 for SQL Server]"
            };

            StringReader strStream = new StringReader(Encoding.UTF8.GetString(bContent));
            string lRuntimeFileLine;
            string driverString = null;
            // When a header matches, the inner loop consumes that section up to and including the
            // next '[' line, keeping the last Driver= value. The foreach then tests the remaining
            // names against that consumed header. So "[...17...]" followed directly by
            // "[...18...]" ends with the 18 name and path.
            while ((lRuntimeFileLine = strStream.ReadLine()) != null)
            {
                foreach (var myDriver in myDriverList)
                {
                    if (lRuntimeFileLine != null && lRuntimeFileLine.StartsWith(myDriver, StringComparison.InvariantCultureIgnoreCase))
                    {
                        driverString = myDriver;
                        while ((lRuntimeFileLine = strStream.ReadLine()) != null)
                        {
                            if (lRuntimeFileLine.StartsWith("Driver=", StringComparison.InvariantCultureIgnoreCase))
                            {
                                driverFilePath = lRuntimeFileLine.Substring("Driver=".Length);
                            }

                            if (lRuntimeFileLine.StartsWith("["))
                            {
                                break;
                            }
                        }
                    }
                }
                // The scan stops once a non-empty driver path is known. A matching section without
                // a Driver= line lets the scan continue.
                if (!string.IsNullOrEmpty(driverFilePath))
                {
                    break;
                }
            }
            // This is logged even when nothing was found, in which case both parts are empty.
            Tra.Info(driverString + " found: " + driverFilePath);
            if (libName)
            {
                return driverFilePath;
            }

            return driverString?.Trim('[', ']');
        }

        /// <summary>
        /// Builds the marked odbc.ini block for DbLinkODBCName. The [ODBC Data Sources] entry and
        /// the DSN section sit inside one marker pair, so CreateSqlOdbcLinux removes and replaces
        /// them together.
        /// </summary>
        private string BuildOdbcIniContent(string odbcDefaultDriver)
        {
            if (string.IsNullOrEmpty(odbcDefaultDriver))
            {
                odbcDefaultDriver = "ODBC Driver 17 for SQL Server";
            }

            var sbContent = new StringBuilder();

            sbContent.AppendLine("");
            sbContent.AppendLine("# A_D_O_N_I_X_Solution_ODBC_START : " + DbLinkODBCName);
            sbContent.AppendLine("[ODBC Data Sources]");
            sbContent.AppendLine(DbLinkODBCName + " = MSSQL Server");
            sbContent.AppendLine("");
            sbContent.AppendLine("[" + DbLinkODBCName + "]");
            sbContent.AppendLine("Description = MSSQL Server");
            sbContent.AppendLine("Trace = No");
            sbContent.AppendLine("Server =  " + GetServerInstanceSQL());
            // Any non-empty Encrypt value is written as configured.
            if (!string.IsNullOrEmpty(GetOdbcEncrypt()))
            {
                sbContent.AppendLine("Encrypt = " + GetOdbcEncrypt());
            }

            // Ordering test against "No": values sorting before "No" are left out.
            if (string.Compare(GetTrustServerCertificate(), "No", StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                // For example, "Yes" or "True" compare after "No" and are written, and "No" itself
                // compares equal and is written. "", null or "False" sort before "No" and are
                // omitted.
                sbContent.AppendLine("TrustServerCertificate = " + GetTrustServerCertificate());
            }

            sbContent.AppendLine("Database = " + SqlBase);
            // TDS_Version and Trace are fixed. Driver holds the driver's section name from
            // odbcinst.ini, not a library path.
            sbContent.AppendLine("TDS_Version = 7.4");
            sbContent.AppendLine("Driver = " + odbcDefaultDriver);
            // This end marker must match endDsStr in CreateSqlOdbcLinux exactly, or later runs
            // cannot find and replace the block.
            sbContent.AppendLine("# A_D_O_N_I_X_Solution_ODBC_END : " + DbLinkODBCName);
            sbContent.AppendLine("");

            return sbContent.ToString();
        }

        /// <summary>
        /// Builds .reg-format "name"="value" lines for the DSN key, adding each optional setting
        /// only when it is non-empty, in the order trustServerCertificate, Encrypt,
        /// HostNameInCertificate. Trusted_Connection is always written as "No".
        /// </summary>
        private string CreateDsnRegistryFragment(string hostNameInCert, string odbcEncrypt, string trustServerCertificate)
        {
            var sbContent = new StringBuilder();

            if (!string.IsNullOrEmpty(trustServerCertificate))
            {
                sbContent.AppendLine("\"trustServerCertificate\"=\"" + trustServerCertificate + "\"");
            }

            if (!string.IsNullOrEmpty(odbcEncrypt))
            {
                sbContent.AppendLine("\"Encrypt\"=\"" + odbcEncrypt + "\"");
            }

            if (!string.IsNullOrEmpty(hostNameInCert))
            {
                sbContent.AppendLine("\"HostNameInCertificate\"=\"" + hostNameInCert + "\"");
            }

            sbContent.AppendLine("\"Trusted_Connection\"=\"No\"");
            return sbContent.ToString();
        }

        /// <summary>
        /// Validate encryption related parameters.
        /// </summary>
        /// <returns>Returns Registry String with encryption related args.</returns>
        private string ValidateEncryptionParams()
        {
            // Discards the three outputs and keeps only the registry fragment.
            return ValidateEncryptionParams(out string _, out string _, out string _);
        }

        /// <summary>
        /// Validate encryption parameters.
        /// </summary>
        /// <param name="odbcEncrypt">Parameter Encrypt</param>
        /// <param name="hostNameInCert">Parameter HostNameInCertificate</param>
        /// <param name="trustServerCertificate">Parameter trustServerCertificate</param>
        /// <returns>Returns Registry String with encryption related args.</returns>
        private string ValidateEncryptionParams(out string odbcEncrypt, out string hostNameInCert, out string trustServerCertificate)
        {
            hostNameInCert = GetHostNameInCert();
            odbcEncrypt = GetOdbcEncrypt();
            trustServerCertificate = GetTrustServerCertificate();
            // When RuntimeSuperiorOrEqualsToR096 is false, all three outputs are forced to empty
            // and no fragment is produced. Otherwise the configured values are returned unchanged
            // and formatted by CreateDsnRegistryFragment.
            bool isSage = new SolutionHelper(AdxSolution, XmlComposantRuntime, Cfg).RuntimeSuperiorOrEqualsToR096();
            if (!isSage)
            {
                hostNameInCert = string.Empty;
                odbcEncrypt = string.Empty;
                trustServerCertificate = string.Empty;
                return string.Empty;
            }
            else
            {
                return CreateDsnRegistryFragment(hostNameInCert, odbcEncrypt, trustServerCertificate);
            }
        }

        /// <summary>
        /// Set variables for ODBC source configuration
        /// </summary>
        /// <returns>Returns a string that contains an identifier of the returned message</returns>
        private string CreateSqlOdbcSQLWin64()
        {
            string adxCliResponse;
            string strSetupPath = string.Empty;
            string strOdbcLib;
            string hostNameInCert;
            string odbcEncrypt;
            string trustServerCertificate;
            SolutionHelper solutionHelper = new SolutionHelper(AdxSolution, XmlComposantRuntime, Cfg);

            // Creates or recreates the Windows SQL Server data source by importing generated .reg
            // text into the 64-bit registry view. When runtime.odbc.forcedblink in the runtime XML
            // is ON or TRUE, an existing DSN entry is kept and the method returns early.
            string dbLinkODBCName = DbLinkODBCName;
            string forceODBCLink = XmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.forcedblink")?.InnerText;
            if (!string.IsNullOrEmpty(forceODBCLink) && Strings.UCase(forceODBCLink)== "ON" || Strings.UCase(forceODBCLink) == "TRUE")
            {
                Tra.Info("Checking Sql Server ODBC data source on " + AdxServer + " ok. (LibAdm.CreateSqlOdbc)");
                List<string> registryValues = new List<string>();
                // Looks for the DSN name among the values of the ODBC Data Sources key. An error
                // from the check is only logged, and creation continues.
                adxCliResponse = Ctrl.AdxTestRegistry(AdxAdmAdxInstall.AdxSadfsqCli, registryValues, "HKEY_LOCAL_MACHINE\\SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources", dbLinkODBCName,
                              out bool existingSource, Cfg);
                if (adxCliResponse != Comm.Client.AdxServer.CST_RESPONSE_OK)
                {
                    Tra.Warning("Error while checking Sql Server ODBC data source on " + AdxServer + " ok. (LibAdm.CreateSqlOdbc)");
                    Tra.Warning(adxCliResponse);
                }
                else if (!existingSource)
                {
                    Tra.Info("No ODBC data source were found in registry. (LibAdm.CreateSqlOdbc)");
                }
                else
                {
                    Tra.Info("Some ODBC data source were found in registry. (LibAdm.CreateSqlOdbc)");
                    return "OK";
                }
            }

            // A driver is required. No driver file name, or a file IsFileExistDos does not confirm
            // on the server, returns WNG_CANT_CREATE_ODBC and nothing is written to the registry.
            BeldeLix.Console.Comm.RequirementHelper.DriverVersion driverVersion = GetBestOdbcDriver(solutionHelper);
            if (!string.IsNullOrEmpty(driverVersion?.Filename))
            {
                Tra.Debug($"SQL ODBC Driver '{driverVersion.DriverName}' / {driverVersion.Filename} found");
                adxCliResponse = AdxAdmAdxInstall.AdxSadfsqCli.IsFileExistDos(driverVersion.Filename);
                if (adxCliResponse != Comm.Client.AdxServer.CST_RESPONSE_OK)
                {
                    Tra.Warning("Error while verifying Sql Server Client Version on " + AdxServer + " : " + adxCliResponse + ". (LibAdm.CreateSqlOdbc)" +
                                Config.LocalPlatformBr + strSetupPath + Config.LocalPlatformBr + strSetupPath);
                    return "WNG_CANT_CREATE_ODBC";
                }
            }
            else
            {
                Tra.Warning("Error while verifying Sql Server Client Version on " + AdxServer + " : No SQL ODBC driver found. (LibAdm.CreateSqlOdbc)");
                return "WNG_CANT_CREATE_ODBC";
            }

            strOdbcLib = ValidateEncryptionParams(out odbcEncrypt, out hostNameInCert, out trustServerCertificate);

            string sqlServer = GetServerInstanceSQL();

            StringWriter strWriter = new StringWriter();

            // The .reg text first deletes the DSN: "name"=- removes the value from ODBC Data
            // Sources, and [-key] removes the whole DSN key, so no values from an earlier setup
            // remain. The following two sections recreate the name-to-driver entry and the DSN
            // key.
            strWriter.WriteLine(RegistryHeader);
            strWriter.WriteLine();

            strWriter.WriteLine("[HKEY_LOCAL_MACHINE\\SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources]");
            strWriter.WriteLine("\"" + dbLinkODBCName + "\"=-" );

            strWriter.WriteLine();
            strWriter.WriteLine("[-HKEY_LOCAL_MACHINE\\SOFTWARE\\ODBC\\ODBC.INI\\" + dbLinkODBCName + "]");

            strWriter.WriteLine();
            strWriter.WriteLine("[HKEY_LOCAL_MACHINE\\SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources]");
            strWriter.WriteLine("\"" + dbLinkODBCName + "\"=\"" + driverVersion.DriverName + "\"");

            strWriter.WriteLine();
            strWriter.WriteLine("[HKEY_LOCAL_MACHINE\\SOFTWARE\\ODBC\\ODBC.INI\\" + dbLinkODBCName + "]");
            // Backslashes are doubled because .reg string values treat '\' as an escape. For
            // example, C:\Windows\system32\drv.dll is written as C:\\Windows\\system32\\drv.dll.
            // The server string is also upper-cased.
            strWriter.WriteLine("\"Driver\"=\"" + driverVersion.Filename.Replace("\\", "\\\\") + "\"");
            strWriter.WriteLine("\"Server\"=\"" + Strings.UCase(sqlServer.Replace("\\", "\\\\")) + "\"");
            strWriter.WriteLine("\"Database\"=\"" + SqlBase + "\"");
            strWriter.WriteLine("\"LastUser\"=\"" + ParentFldNameMain + "\"");
            // Only R096-or-later runtimes get encryption lines, since ValidateEncryptionParams
            // returns empty text otherwise.
            if (!string.IsNullOrWhiteSpace(strOdbcLib))
            {
                strWriter.WriteLine(strOdbcLib);
            }

            strWriter.Close();

            // Imported into the 64-bit registry view. A failed import becomes the warning code
            // WNG_CANT_CREATE_ODBC.
            adxCliResponse = Ctrl.AdxRegistryImport(AdxAdmAdxInstall.AdxSadfsqCli, strWriter.ToString(),
                ModulesCommons.ModuleCtrl.Architecture.Bit64x, Cfg);

            if (adxCliResponse != Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                Tra.Warning("Error while transfering file SqlOdbc.reg on " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + " (LibAdm.CreateSqlOdbc)");
                Tra.Warning(adxCliResponse);
                return "WNG_CANT_CREATE_ODBC";
            }

            Tra.Info("Creation of SqlServer ODBC data source '" + dbLinkODBCName + "' (" + driverVersion.DriverName + ") on " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + " ok. (LibAdm.CreateSqlOdbc)");

            return "OK";
        }

        private BeldeLix.Console.Comm.RequirementHelper.DriverVersion GetBestOdbcDriver(SolutionHelper solutionHelper)
        {
            // Asks the server for WINDIR and returns null if the answer carries the error prefix.
            // Without sqlcmd on the runtime, the driver from GetLegacySQLOdbcDriver is used. With
            // it, GetBestSQLOdbcDriver chooses, told whether the runtime is R096 or later.
            string winDir = AdxAdmAdxInstall.AdxdWhatCli.AskWhat("WINDIR");
            if (winDir.StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX))
            {
                Tra.Warning("Error while retrieving value for WINDIR : " + winDir + ". (LibAdm.CreateSqlOdbc)");
                return null;
            }
            var driverVersion = BeldeLix.Console.Comm.RequirementHelper.GetLegacySQLOdbcDriver(winDir);
            if (!solutionHelper.HasSqlCmd())
            {
                //Client runtime does not have sqlCmd activated.
                return driverVersion;
            }
            else
            {
                //Choose how to tune ODBC.reg
                driverVersion = BeldeLix.Console.Comm.RequirementHelper.GetBestSQLOdbcDriver(winDir, solutionHelper.RuntimeSuperiorOrEqualsToR096(), AdxAdmAdxInstall.AdxSadfsqCli, Tra);
            }
            return driverVersion;
        }

        /// <summary>
        /// Get the name of the server
        /// </summary>
        /// <returns>Returns a string that contains the name of the database server</returns>
        private string GetServerInstanceSQL()
        {
            // Builds the Server value used by both ODBC formats. When the database server equals
            // this runtime's server (case-insensitive), "." stands for the local machine: instance
            // "X3" gives ".\X3" and the default instance "MSSQLSERVER" gives ".". A remote "DBSRV"
            // gives "DBSRV\X3" or plain "DBSRV". The MSSQLSERVER test is case-sensitive.
            string instanceSQL;

            if (string.Compare(DbServer, AdxServer, true) == 0)
            {
                if (!"MSSQLSERVER".Equals(SqlInstance))
                {
                    instanceSQL = ".\\" + SqlInstance;
                }
                else
                {
                    instanceSQL = ".";
                }
            }
            else
            {
                if (!"MSSQLSERVER".Equals(SqlInstance))
                {
                    instanceSQL = DbServer + "\\" + SqlInstance;
                }
                else
                {
                    instanceSQL = DbServer;
                }
            }

            return instanceSQL;
        }

        /// <summary>
        /// Get Oracle name authentication option
        /// </summary>
        /// <param name="pstrExt"> Parameter name</param>
        /// <returns> Returns a string that contains an identifier of the returned message </returns>
        private string SqlNetOraAuthent(ref string pstrExt)
        {
            // Downloads sqlnet.ora from the Oracle home on the server into the local temp folder.
            // It reads NAMES.DEFAULT_DOMAIN into pstrExt and warns when
            // SQLNET.AUTHENTICATION_SERVICES is not NONE. A missing file sets pstrExt to empty and
            // returns WNG_AUTHENTICATION_SERVICES.
            string returnValue;
            string strLine;
            int intPos;
            // The separator follows the server platform, because the path points into the server's
            // Oracle home.
            string sepFile = Strings.UCase(AdxPlatform) == "UNIX" ? "/" : "\\";
            string localdir = GetLocalTempScriptPath();

            // Retrieving file containing authentification type
            string sFileName = DbHome + sepFile + "network" + sepFile + "admin" + sepFile + "sqlnet.ora";
            returnValue = AdxAdmAdxInstall.AdxSadfsqCli.GetFile(sFileName, localdir + Config.LocalPlatformSep + "sqlnet.ora");

            if (returnValue != Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                Tra.Warning("File sqlnet.ora was not found (" + sFileName + "). Using 'blank' domain by default. (LibAdm.GenTnsnamesOra)");
                pstrExt = string.Empty;
                return "WNG_AUTHENTICATION_SERVICES";
            }

            // Reading file
            try
            {
                // The local copy is read with the same Codage_8859_1 encoding used when writing
                // oracle_params.
                using (StreamReader fileReader = new StreamReader(localdir + Config.LocalPlatformSep + "sqlnet.ora", Codage_8859_1))
                {
                    strLine = fileReader.ReadLine();

                    while (strLine != null)
                    {
                        strLine = Strings.Trim(strLine);

                        // "NAMES.DEFAULT_DOMAIN" is exactly 20 characters, so the first 20
                        // characters of the trimmed line are compared case-insensitively. When
                        // several lines match, the last one wins. If none matches, pstrExt keeps
                        // its incoming value.
                        if (Strings.UCase(Strings.Left(strLine, 20)) == "NAMES.DEFAULT_DOMAIN")
                        {
                            intPos = Strings.InStr(strLine, "=");
                            if (intPos != -1)
                            {
                                // pstrExt takes the trimmed text to the right of the position
                                // InStr reports for '='.
                                pstrExt = Strings.Right(strLine, Strings.Len(strLine) - intPos - 1);
                                pstrExt = Strings.Trim(pstrExt);
                            }
                            else
                            {
                                pstrExt = string.Empty;
                            }
                        }

                        // Checking authentification parameter: SQLNET.AUTHENTICATION_SERVICES
                        // must be equal to "none" indicating no authentification
                        if (!strLine.TrimStart().StartsWith("#"))
                        {
                            // The setting name must match in exact case, while NONE may appear in
                            // any case anywhere on the line. For example,
                            // "SQLNET.AUTHENTICATION_SERVICES = (NTS)" sets the warning code, but
                            // reading continues to the end of the file.
                            if (strLine.IndexOf("SQLNET.AUTHENTICATION_SERVICES") != -1)
                            {
                                if (Strings.UCase(strLine).IndexOf("NONE") == -1)
                                {
                                    Tra.Warning("SQLNET.AUTHENTICATION_SERVICES set in sqlnet.ora. Change value by NONE in sqlnet.ora file. (LibAdm.GenTnsnamesOra)");
                                    returnValue = "WNG_AUTHENTICATION_SERVICES";
                                }
                            }
                        }

                        strLine = fileReader.ReadLine();
                    }
                }
            }
            catch (Exception ex)
            {
                // A read error becomes the same warning code instead of propagating. pstrExt keeps
                // whatever was set before the error.
                Tra.Warning("Could not retrieve NAMES.DEFAULT_DOMAIN and SQLNET.AUTHENTIFICATION_SERVICES in sqlnet.ora : " + ex.Message + ". Please verify value is NONE. (LibAdm.GenTnsnamesOra)");
                returnValue = "WNG_AUTHENTICATION_SERVICES";
            }

            // This is the GetFile status unless a warning code replaced it.
            return returnValue;
        }

        #endregion Private functions
    }
}
