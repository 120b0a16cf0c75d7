/*
 * Wraps a remote file-and-process service client so callers can put, get, read, delete and size
 * remote files and run shell, batch and PowerShell commands on a Unix or Windows host. The file
 * and command methods first ensure a connection through TestIsServerConnected, which calls
 * Connect. Connect opens the client, then queries the host through AdxdWhat for its install
 * directory, platform, separator and architecture. Commands run by uploading a generated script
 * and a session wrapper into the temp directory, forking the wrapper, then reading back and
 * deleting the redirected stdout and stderr files. Foreground-thread instances share clients
 * through a static pool keyed by PoolKey, each client call is made under a lock on that client,
 * and timeout or buffer changes rebuild the client and replace its pool entry.
 */
using System;
using System.Collections;
using BeldeLix.Console.Resources;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using com.lornetro.x3.comm.util;
using com.lornetro.x3.comm.client.sadfsq;
using com.lornetro.util.reply;
using BeldeLix.Console.Resources.Configuration;


namespace BeldeLix.Console.Comm.Client {
    /// <summary>
    /// Connection state is split in two: the _sadfsqConnected flag held here and the client's own
    /// connection status, and IsServerConnected combines both.
    /// </summary>
    public class SadFsq : AdxServer, ISadFsq {

        /// <summary>
        /// Built by Init from host, port, user, password, Kerberos mode, ProtocolNum and the
        /// default timeouts. SetTimeout and SetBufferSize change it and build a new client from it.
        /// </summary>
        protected CSadfsqConfig _sadfsqConfig;

        /// <summary>
        /// Used for every remote operation. When taken from the pool it can be the same object as
        /// in other instances, which is why every call on it is wrapped in lock(_sadfsqClient).
        /// </summary>
        protected CSadfsqClient _sadfsqClient;

        /// <summary>
        /// Local half of the test in IsServerConnected. Connect sets and clears it to steer that
        /// test, for example setting it true while it runs Windows setup commands.
        /// </summary>
        protected bool _sadfsqConnected;

        /// <summary>
        /// Temp directory for generated scripts and output files, set by Connect: the install
        /// directory plus "/tmp" on Unix or "\tmp" on Windows.
        /// </summary>
        private string _strAdxDirTmp;

        /// <summary>
        /// Install directory reported by AdxdWhat during Connect.
        /// </summary>
        private string _strAdxDir;

        /// <summary>
        /// Sent both as the config protocol number and as the remote protocol number, and also part
        /// of PoolKey, so an override gets its own pooled client.
        /// </summary>
        protected virtual int ProtocolNum => 150068;

        /// <summary>
        /// Key for both static tables. Example: config "prod", host "Srv1", port "1801", user
        /// "adm", password "pw" and protocol 150068 give "prod_srv1_1801_adm_pw_150068" after
        /// trimming and lower-casing, so host names that differ only in case share an entry.
        /// </summary>
        protected virtual string PoolKey => (ConfigContext.CONFIGNAME + "_" + GetHostName() + "_" + GetPort() + "_" + GetUser() + "_" + GetPwd() + "_" + ProtocolNum.ToString()).Trim().ToLower();

        protected override string _strTracesChannel => "SADFSQ";

        /// <summary>
        /// When true, each file and command method traces its arguments, and PutFile and ReadFile
        /// also trace the full content.
        /// </summary>
        public bool LogCommandDebug { get; set; } = true;

        /// <summary>
        /// When set, this is the pwsh executable used for PowerShell Core runs; otherwise
        /// "pwsh.exe" is used on Windows and "pwsh" on Unix.
        /// </summary>
        public string PowerShellCorePath { get; set; } 
        public string PowerShellCoreVersion { get; set; } 

        /// <summary>
        /// Shared by all instances: pooled clients keyed by PoolKey, written only from foreground
        /// threads and always under a lock on the table itself.
        /// </summary>
        static private Hashtable _lstSadfsqClient = new Hashtable();
        /// <summary>
        /// Codepage name per PoolKey, stored after the first Windows Connect so later connections
        /// with that key skip the chcp setup command.
        /// </summary>
        static private Hashtable _lstModeConCache = new Hashtable();

        /// <summary>
        /// Encodes the generated Windows scripts before upload and decodes the text read back by
        /// RunDosOrPsCmd and ReadFile.
        /// </summary>
        protected string _dosCodepage = "utf-8";

        /// <summary>
        /// Builds _sadfsqConfig from the server settings, then chooses the client. An existing
        /// client is ended and replaced. A background thread gets a private client that is never
        /// pooled. A foreground thread reuses the pooled client for PoolKey, or creates one and
        /// adds it to the pool.
        /// </summary>
        protected void Init (Config pConfig) {
            base.Init(pConfig);

            ConfigContext = pConfig;
            if (Config.GDEBUG) {
                ConfigContext.MODULETRACE.Debug("Init Sadfsq Classes ..." + toString());
            }
            _sadfsqConfig = new CSadfsqConfig(_traceur);
            string activStr = "off";
            if (TraceState) {
                activStr = "on";
            }
            _sadfsqConfig.setTraceOn(activStr);

            _sadfsqConfig.setHost(GetHostName());
            _sadfsqConfig.setPort(GetPort());
            _sadfsqConfig.setOsUser(GetUser());
            _sadfsqConfig.setOsPass(GetPwd());
            _sadfsqConfig.setKerberosMode(GetKerberosMode());
            _sadfsqConfig.setConfigProtocolNum(ProtocolNum); // For local and remote to be compliant for level info
            _sadfsqConfig.setRemoteProtocolNum(ProtocolNum.ToString());  // to be aligned with the config number.
            _sadfsqConfig.setTimeOutSequence(_nTimeoutDefault);
            _sadfsqConfig.setTimeOutReply(_nTimeoutDefault);
            // Same size as SetBufferSizeStd; SetBufferSizeLong and SetBufferSizeShort switch the
            // config to 76800 and 1024.
            _sadfsqConfig.setBufferSize(4096);

            string key = PoolKey;

            // Re-initialisation of a live instance: the old client is ended and disconnected, then
            // a fresh one built from the new config replaces it. On a foreground thread it also
            // overwrites the pool entry.
            if (_sadfsqClient != null) {
                lock (_sadfsqClient) {
                    _sadfsqClient.end();
                    _sadfsqClient.deconnect();
                }
                _sadfsqClient.end();
                _sadfsqClient.deconnect();
                _sadfsqClient = new CSadfsqClient(_traceur, _sadfsqConfig);

                if (!System.Threading.Thread.CurrentThread.IsBackground) {
                    lock (_lstSadfsqClient) { _lstSadfsqClient[key] = _sadfsqClient; }
                } else {
                    // On a background thread the new client stays private to this instance, and
                    // only a trace line is written.
                    ConfigContext.MODULETRACE.Debug("Init Sadfsq Classes ..." + toString());
                }
                return;
            }

            // Background threads never touch the pool, so their client is neither shared with nor
            // replaced by other instances.
            if (System.Threading.Thread.CurrentThread.IsBackground) {
                _sadfsqClient = new CSadfsqClient(_traceur, _sadfsqConfig);
                return;
            }

            // The whole lookup-or-create runs under the pool lock, so two instances with the same
            // key cannot both create and add a client.
            lock (_lstSadfsqClient) {
            if (_lstSadfsqClient.ContainsKey(key)) {
                _sadfsqClient = (CSadfsqClient)_lstSadfsqClient[key];

                // A pooled client whose reply timeout was changed by an earlier SetTimeout is
                // rebuilt here with the default timeout. SetDefaultTimeout also stores the rebuilt
                // client back into the pool.
                if (_sadfsqClient.getSadfsqConfig().getTimeOutReply() != _nTimeoutDefault) {
                    SetDefaultTimeout();
                    return;
                }
            } else {
                _sadfsqClient = new CSadfsqClient(_traceur, _sadfsqConfig);
                // Add throws if the key already exists. The catch then takes the existing entry
                // instead and applies the same timeout reset as above.
                try {
                    _lstSadfsqClient.Add(key, _sadfsqClient);
                } catch {
                    _sadfsqClient = (CSadfsqClient)_lstSadfsqClient[key];

                    if (_sadfsqClient.getSadfsqConfig().getTimeOutReply() != _nTimeoutDefault) {
                        SetDefaultTimeout();
                    }
                }
            }
            }

        }

        /// <summary>
        /// Both constructors pass the connection data to the base class and then call Init, so a
        /// client object exists before any operation runs. No connection is opened until Connect or
        /// the first file or command method.
        /// </summary>
        public SadFsq(string pstrHostName, string pstrPort, string pstrUser,
                                        string pstrPwd, Config pConfig) : base(pstrHostName, pstrPort, pstrUser, pstrPwd, pConfig) {
            Init(pConfig);
        }

        public SadFsq(IServer pSrv, Config pConfig) : base(pSrv.GetHostName(), pSrv.GetPort(), pSrv.GetUser(), pSrv.GetPwd(), pConfig) {
            Init(pConfig);
        }

        /// <summary>
        /// The getter connects first. If connecting fails it returns the error text from Connect
        /// instead of a path, so a caller gets a message, not a directory, when the host cannot be
        /// reached.
        /// </summary>
        public string AdxDirTmp {
            get {
                string responseStr = TestIsServerConnected();
                if (responseStr != CST_RESPONSE_OK) {
                    return responseStr;
                }
                return _strAdxDirTmp;
            }
            private set {
                _strAdxDirTmp = value;
            }
        }

        /// <summary>
        /// Same pattern as AdxDirTmp: the install directory, or the connection error text if
        /// connecting fails.
        /// </summary>
        public string AdxAdminHomeDir {
            get {
                string responseStr = TestIsServerConnected();
                if (responseStr != CST_RESPONSE_OK) {
                    return responseStr;
                }
                return _strAdxDir;
            }
            private set {
                _strAdxDir = value;
            }
        }

        /// <summary>
        /// Set only by Connect on Windows hosts. It is true when the WOW6432 query returns anything
        /// or when the processor architecture is not the x86 constant.
        /// </summary>
        public bool Is64Bits { get; private set; }

        /// <summary>
        /// True when the WOW6432 architecture query returns a non-empty value.
        /// </summary>
        public bool IsWOW6432 { get; private set; }


        #region IFSSever interface .
        /// <summary>
        /// Writes the content as UTF-8.
        /// </summary>
        public string PutFile(string targetRemoteFile, string writeContent) {
            return PutFile(targetRemoteFile, writeContent, "UTF-8");
        }

        /// <summary>
        /// Sends a string as the remote file's content in the given encoding. Returns
        /// CST_RESPONSE_OK, or the translated error text from GetCommReplyMessageError.
        /// </summary>
        public string PutFile(string targetRemoteFile, string writeContent, string encoding) {

            if (LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client put file asked - " + toString() +
                                        "\nEncoding : " + encoding +
                                        "\nFile Content :\n" + writeContent);
            }


            string responseStr = TestIsServerConnected();
            if (responseStr != CST_RESPONSE_OK) {
                return responseStr;
            }

            CSadFsqFile remoteFile = new CSadFsqFile(targetRemoteFile);

            CCommReply pCommReply = null;
            // Calls are serialised per client object because a pooled client can be shared by
            // several instances.
            lock (_sadfsqClient) {
                pCommReply = _sadfsqClient.askPutFile(remoteFile, writeContent, encoding);
            }

            if (!pCommReply.isOk()) {
                return GetCommReplyMessageError(pCommReply);
            }

            return CST_RESPONSE_OK;
        }

        public string CopyFile(string sourceLocalFile, string remoteFile) {
            return CopyFile(sourceLocalFile, remoteFile, false);
        }

        /// <summary>
        /// Uploads a local file to the remote path by name. Returns CST_RESPONSE_OK or the
        /// translated error text.
        /// </summary>
        public string CopyFile(string sourceLocalFile, string remoteFile, bool sudo) {

            if (LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client copy file asked - " + toString() +
                                        "\nSource file : " + sourceLocalFile +
                                        "\nRemote file: " + remoteFile);
            }
            string responseStr = TestIsServerConnected();
            if (responseStr != CST_RESPONSE_OK) {
                return responseStr;
            }
            CCommReply pCommReply = null;
            lock (_sadfsqClient) {
                pCommReply = _sadfsqClient.askPutFile(remoteFile, sourceLocalFile);
            }
            if (!pCommReply.isOk()) {
                return GetCommReplyMessageError(pCommReply);
            }
            return CST_RESPONSE_OK;
        }

        /// <summary>
        /// Copies the file, then deletes the local source. If the upload succeeds but the local
        /// delete throws, the result is CST_RESPONSE_NOK even though the remote file now exists. A
        /// failed upload leaves the local file in place and returns the upload error.
        /// </summary>
        public string MoveFile(string sourceLocalFile, string remoteFilePath) {

            if (LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client move file asked - " + toString() +
                                        "\nSource file : " + sourceLocalFile +
                                        "\nRemote file: " + remoteFilePath);
            }

            string resp = CopyFile(sourceLocalFile, remoteFilePath);
            if (resp == CST_RESPONSE_OK) {
                try {
                    File.Delete(sourceLocalFile);
                } catch (System.Exception ex) {
                    ConfigContext.MODULETRACE.Error(ex);
                    return CST_RESPONSE_NOK;
                }
            }
            return resp;
        }

        /// <summary>
        /// Downloads to a local path. Any existing local file is deleted before connecting, so the
        /// stale copy is gone before the transfer starts. If that delete throws, the method returns
        /// CST_RESPONSE_NOK.
        /// </summary>
        public string GetFile(string remoteFilePath, string localFilePath) {
            if (LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client get file asked - " + toString() +
                                        "\nSource file : " + localFilePath +
                                        "\nRemote file: " + remoteFilePath);
            }


            try {
                if (File.Exists(localFilePath)) {
                    File.Delete(localFilePath);
                }
            } catch (System.Exception ex) {
                ConfigContext.MODULETRACE.Error(ex);
                return CST_RESPONSE_NOK;
            }

            string responseStr = TestIsServerConnected();
            if (responseStr != CST_RESPONSE_OK) {
                return responseStr;
            }

            CSadFsqFile remoteFile = new CSadFsqFile(remoteFilePath);

            CCommReply pCommReply = null;

            lock (_sadfsqClient) {
                pCommReply = _sadfsqClient.askGetFile(remoteFile, localFilePath);
            }


            if (!pCommReply.isOk()) {
                string respStr = GetCommReplyMessageError(pCommReply);
                // An error text that is just the prefix plus the remote path is rewritten as a
                // FILE_NOT_FOUND message. Example: for "/a/b.txt", prefix+"/a/b.txt" becomes
                // prefix+"FILE_NOT_FOUND (/a/b.txt)".
                if (respStr == CommCST.CST_ERR_MESSAGE_PREFIX + remoteFilePath) {
                    return CommCST.CST_ERR_MESSAGE_PREFIX + "FILE_NOT_FOUND (" + remoteFilePath + ")";
                }
                return respStr;
            }

            return CST_RESPONSE_OK;
        }

        /// <summary>
        /// Downloads through a temporary local file and returns its bytes. pbyteBuffer stays null
        /// when connecting or the download fails.
        /// </summary>
        public string GetFile(string remoteFilePath, out byte[] pbyteBuffer) {
            if (LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client get file in buffer asked - " + toString() +
                                        "\nRemote file: " + remoteFilePath);
            }

            pbyteBuffer = null;
            string responseStr = TestIsServerConnected();
            if (responseStr != CST_RESPONSE_OK) {
                return responseStr;
            }

            // The temp name is a random integer with ".dat" in the local temp directory, for
            // example 12345.dat.
            string tmpTransferFileName = ResourceHelper.GetTempDirectory(ConfigContext) + Config.LocalPlatformSep + Convert.ToString(Config.RANDOM_GENERATOR.Next()) + ".dat";

            string resp = GetFile(remoteFilePath, tmpTransferFileName);
            if (resp == CST_RESPONSE_OK) {
                BinaryReader br = new BinaryReader(new FileStream(tmpTransferFileName,
                                            FileMode.Open, FileAccess.Read));
                // The whole file is read in one ReadBytes call sized from the stream length, and
                // Convert.ToInt32 limits that length to the int range.
                pbyteBuffer = br.ReadBytes(Convert.ToInt32(br.BaseStream.Length));
                br.Close();
                // This second pass reads the same file as text only for the debug trace.
                StreamReader srTest = new StreamReader(new FileStream(tmpTransferFileName,
                                            FileMode.Open, FileAccess.Read));

                string buffer = srTest.ReadToEnd();
                srTest.Close();
                if (Config.GDEBUG) {
                    ConfigContext.MODULETRACE.Debug("Buffer: \n" + buffer);
                }
            }


            // In debug mode the temp file is kept for inspection. A failed delete turns the result
            // into CST_RESPONSE_NOK even though pbyteBuffer was filled.
            try {
                if (!Config.GDEBUG) {
                    File.Delete(tmpTransferFileName);
                }
            } catch (System.Exception ex) {
                ConfigContext.MODULETRACE.Error(ex);
                return CST_RESPONSE_NOK;
            }
            return resp;
        }

        /// <summary>
        /// Deletes several files with one generated script and one remote run, not one round trip
        /// per file. Unix gets one "rm -f" line per file, other platforms one "del" line, each path
        /// quoted. Example: ["/t/a b", "/t/c"] becomes "rm -f  '/t/a b'\nrm -f  '/t/c'\n". The
        /// result is OK only when the run writes nothing to stderr, and rm -f does not report
        /// missing files.
        /// </summary>
        public string DelFiles(List<string> remoteFilesPath) {
            if (LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client del files asked - " + toString() +
                                        "\nRemote files: " + string.Join(",", remoteFilesPath));
            }

            string respStr = CST_RESPONSE_NOK;
            string cmdStr = string.Empty;

            // The connection is checked inside RunUnixCmd or RunDosCmd, not here.
            if (Platform == ConfigCST.CST_UNIX) {

                string strOut;
                string strErr;
                foreach (string file in remoteFilesPath) {
                    cmdStr += "rm -f  " + QuoteUnixArg(file) + "\n";
                }

                respStr = RunUnixCmd(cmdStr, out strOut, out strErr);

            } else {
                string strOut;
                string strErr;

                foreach (string file in remoteFilesPath) {
                    cmdStr += "del  " + QuoteDosArg(file) + "\r\n";
                }

                {
                    respStr = RunDosCmd(cmdStr, out strOut, out strErr);
                }
            }

            return respStr;
        }

        /// <summary>
        /// Deletes one file through the client's own delete request, not through a shell command.
        /// The command runners use this same method to clean up their temp files.
        /// </summary>
        public string DelFile(string remoteFilePath) {
            if (LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client del file asked - " + toString() +
                                        "\nRemote file: " + remoteFilePath);
            }


            string responseStr = TestIsServerConnected();
            if (responseStr != CST_RESPONSE_OK) {
                return responseStr;
            }

            CSadFsqFile remoteFile = new CSadFsqFile(remoteFilePath);

            CCommReply pCommReply = null;
            lock (_sadfsqClient) {
                pCommReply = _sadfsqClient.askDelFile(remoteFile);
            }

            if (!pCommReply.isOk()) {
                return GetCommReplyMessageError(pCommReply);
            }

            return CST_RESPONSE_OK;
        }

        /// <summary>
        /// Routes on Platform: Windows hosts use dir and Unix hosts use ls. Either way the answer
        /// is CST_RESPONSE_OK when the listing writes nothing to stderr and CST_RESPONSE_NOK
        /// otherwise.
        /// </summary>
        public string IsFileExist(string remoteFilePath) {
            if (LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client is file exist asked - " + toString() +
                                        "\nRemote file: " + remoteFilePath);
            }
            string responseStr = TestIsServerConnected();
            if (responseStr != CST_RESPONSE_OK) {
                return responseStr;
            }

            if (this.Platform != ConfigCST.CST_UNIX) {
                return IsFileExistDos(remoteFilePath);
            } else {
                return IsFileExistUnix(remoteFilePath);
            }
        }
        public string IsFileExistUnix(string remoteFilePath) {
            if (LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client is Unix file exist asked - " + toString() +
                                        "\nRemote file: " + remoteFilePath);
            }

            string responseStr = TestIsServerConnected();
            if (responseStr != CST_RESPONSE_OK) {
                return responseStr;
            }

            // ls on a missing path writes to stderr, and RunUnixCmd turns that into
            // CST_RESPONSE_NOK.
            string command = "ls " + QuoteUnixArg(remoteFilePath);
            string stdoutStr, stderrStr;
            return RunUnixCmd(command, out stdoutStr, out stderrStr);
        }

        /// <summary>
        /// Wraps the value in single quotes for sh. Each embedded quote closes the string, adds a
        /// double-quoted quote, then reopens it. Example: O'Brien becomes 'O'"'"'Brien', and null
        /// becomes ''.
        /// </summary>
        private static string QuoteUnixArg(string value) {
            return "'" + (value ?? string.Empty).Replace("'", "'\"'\"'") + "'";
        }

        /// <summary>
        /// Wraps the value in double quotes for cmd, dropping embedded double quotes and doubling
        /// %, since the text runs from a .cmd file where %% stands for a literal %. Example: 50%"x
        /// becomes "50%%x".
        /// </summary>
        private static string QuoteDosArg(string value) {
            return "\"" + (value ?? string.Empty).Replace("\"", string.Empty).Replace("%", "%%") + "\"";
        }

        /// <summary>
        /// Builds a PowerShell single-quoted literal by doubling each embedded quote. Example: it's
        /// becomes 'it''s'.
        /// </summary>
        private static string QuotePsArg(string value) {
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        public string IsFileExistPs1(string remoteFilePath) {
            if (LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client is Dos file exist asked - " + toString() +
                                        "\nRemote file: " + remoteFilePath);
            }

           // -LiteralPath takes wildcard characters in the name literally. For a missing file,
           // Write-Error fills stderr, so the runner returns CST_RESPONSE_NOK.
           string command = "if (Test-Path -LiteralPath " + QuotePsArg(remoteFilePath) + ") { Write-Host 'OK' } else { Write-Error " + QuotePsArg("NOOK: " + remoteFilePath + " does not exist.") + " }";
            string stdoutStr, stderrStr;

            return RunPsScriptCommand(command, out stdoutStr, out stderrStr);
        }

        public string IsFileExistDos(string remoteFilePath) {
            if (LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client is Dos file exist asked - " + toString() +
                                        "\nRemote file: " + remoteFilePath);
            }

            // The outcome depends only on whether dir writes anything to stderr for the quoted
            // path.
            string command = "dir /B " + QuoteDosArg(remoteFilePath);
            string stdoutStr, stderrStr;

            return RunDosCmd(command, out stdoutStr, out stderrStr);
        }

        /// <summary>
        /// Asks the client for the size and parses the reply's string value as an unsigned 64-bit
        /// number, so "1048576" gives 1048576. A non-numeric or negative value is traced, returns
        /// CST_RESPONSE_NOK and leaves the size at 0.
        /// </summary>
        public string GetFileSize(string remoteFile, out ulong filesizeInBytes) {
            if (LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client get file size asked - " + toString() +
                                        "\nRemote file: " + remoteFile);
            }
            filesizeInBytes = 0;
            string responseStr = TestIsServerConnected();
            if (responseStr != CST_RESPONSE_OK) {
                return responseStr;
            }

            CCommReply pCommReply = null;

            lock (_sadfsqClient) {
                pCommReply = _sadfsqClient.askGetSize(remoteFile);
            }

            if (!pCommReply.isOk()) {
                string resp = GetCommReplyMessageError(pCommReply);
                // Same FILE_NOT_FOUND rewrite as in GetFile.
                if (resp == CommCST.CST_ERR_MESSAGE_PREFIX + remoteFile) {
                    return CommCST.CST_ERR_MESSAGE_PREFIX + "FILE_NOT_FOUND (" + remoteFile + ")";
                }
                return resp;
            }
            try {
                filesizeInBytes = Convert.ToUInt64(pCommReply.getStrValue());
            } catch (System.Exception ex) {
                ConfigContext.MODULETRACE.Error(string.Format("Error while opening file {0} : {1}", remoteFile, ex));
                return CST_RESPONSE_NOK;
            }
            if (LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug(string.Format("Sadfsq client get file size asked - {0}\nRemote file: {1}\nSize : {2}", toString(), remoteFile, filesizeInBytes));
            }
            return CST_RESPONSE_OK;
        }

        /// <summary>
        /// Any Platform value other than the Unix constant is treated as Windows.
        /// </summary>
        public string RunCmd(string command, out string pstrStdOut, out string pstrStdErr) {
            if (this.Platform != ConfigCST.CST_UNIX) {
                return RunDosCmd(command, out pstrStdOut, out pstrStdErr);
            } else {
                return RunUnixCmd(command, out pstrStdOut, out pstrStdErr);
            }
        }

        public string RunPsScriptFile(string powerShellScriptFile, out string pstrStdOut, out string pstrStdErr) { 
            return RunPsScriptFile(powerShellScriptFile, null, out pstrStdOut, out pstrStdErr);
        }

        /// <summary>
        /// Runs an existing script file through Windows PowerShell. Unlike the PowerShell Core
        /// runners, this path does not branch on Platform.
        /// </summary>
        public string RunPsScriptFile(string powerShellScriptFile, string arguments, out string pstrStdOut, out string pstrStdErr) {

            pstrStdOut = pstrStdErr = "";

            return RunDosOrPsCmd(powerShellScriptFile, out pstrStdOut, out pstrStdErr, _strAdxDirTmp, arguments, ScriptType.PowerShellScriptName);
        }

        public string RunPsScriptCommand(string powerShellCommand, out string stdOut, out string stdErr) {

            stdOut = stdErr = "";

            return RunDosOrPsCmd(powerShellCommand, out stdOut, out stdErr, _strAdxDirTmp, null, ScriptType.PowerShellCommand);
        }

        /// <summary>
        /// Unix hosts run pwsh from a generated bash script, and other hosts run it through a cmd
        /// wrapper. Both use the temp directory set by Connect.
        /// </summary>
        public string RunPsCoreCommand(string powerShell7Command, out string stdOut, out string stdErr) {

            stdOut = null;
            stdErr = null;

            if (this.Platform == ConfigCST.CST_UNIX) {
                return RunUnixCmdOrPwSh(powerShell7Command, null, false, out stdOut, out stdErr, _strAdxDirTmp, null, ScriptType.pwsh7Command);
            } else {

                return RunDosOrPsCmd(powerShell7Command, out stdOut, out stdErr, _strAdxDirTmp, null, ScriptType.pwsh7Command);
            }
        }

        /// <summary>
        /// bashScriptToExecuteBefore reaches only the Unix path; the Windows path takes no
        /// pre-script.
        /// </summary>
        public string RunPsCoreScriptFile(string powerShell7ScriptFile, bool sudo, string arguments, string bashScriptToExecuteBefore, out string stdOut, out string stdErr) {

            if (this.Platform == ConfigCST.CST_UNIX) {
                return RunUnixCmdOrPwSh(powerShell7ScriptFile, bashScriptToExecuteBefore, sudo, out stdOut, out stdErr, _strAdxDirTmp, arguments, ScriptType.pwsh7ScriptName);
            } else {

                return RunDosOrPsCmd(powerShell7ScriptFile, out stdOut, out stdErr, _strAdxDirTmp, arguments, ScriptType.pwsh7ScriptName);
            }
        }

        /// <summary>
        /// This overload and the two below only fill in defaults: sudo false and no bash
        /// pre-script.
        /// </summary>
        public string RunPsCoreScriptFile(string powerShell7ScriptFile, string arguments, out string stdOut, out string stdErr) {

           return RunPsCoreScriptFile(powerShell7ScriptFile, false, arguments, null, out stdOut, out stdErr);
        }

        public string RunPsCoreScriptFile(string powerShell7ScriptFile, bool sudo, string arguments, out string stdOut, out string stdErr) {

            return RunPsCoreScriptFile(powerShell7ScriptFile, sudo, arguments, null, out stdOut, out stdErr);
        }

        public string RunPsCoreScriptFile(string powerShell7ScriptFile, string arguments, string bashScriptToExecuteBefore, out string stdOut, out string stdErr) {

            return RunPsCoreScriptFile(powerShell7ScriptFile, false, arguments, bashScriptToExecuteBefore, out stdOut, out stdErr);
        }

        /// <summary>
        /// On Unix scriptFile becomes the script text run by $SHELL.
        /// </summary>
        public string RunScriptFile(string scriptFile, out String stdOut, out String stdErr) {
            if (this.Platform == ConfigCST.CST_UNIX) {
                return RunUnixCmd(scriptFile, out stdOut, out stdErr);    
            }
            // On Windows this delegates with no arguments.
            return RunScriptFile(scriptFile, null, out stdOut, out stdErr);
        }

        /// <summary>
        /// On Unix the arguments are appended after a space, so "run.sh" with "-v" becomes "run.sh
        /// -v". On Windows the caller's script path is called directly and left in place
        /// afterwards.
        /// </summary>
        public string RunScriptFile(string scriptFile, string arguments, out String stdOut, out String stdErr) {
            if (this.Platform == ConfigCST.CST_UNIX) {
                return RunUnixCmd(string.IsNullOrEmpty(arguments) ? scriptFile : scriptFile + " " + arguments, out stdOut, out stdErr);
            } else {
                return RunDosOrPsCmd(scriptFile, out stdOut, out stdErr, _strAdxDirTmp, arguments, ScriptType.ShellScriptName);
            };
        }

        /// <summary>
        /// The batch text is written to a temporary .cmd file, run, and then deleted.
        /// </summary>
        public string RunDosCmd(string command, out string stdOut, out string stdErr) {
            return RunDosOrPsCmd(command, out stdOut, out stdErr, _strAdxDirTmp, null, ScriptType.ShellCommand);
        }


        /// <summary>
        /// Core Windows runner. Paths use "\" and one random number shared by all four files, so
        /// 4711 gives cmd4711.cmd, 4711.out, 4711.err and sess4711.cmd under pTmpDir. Inline
        /// commands are uploaded as the target script; script types use the caller's file. A
        /// session script sends the target's output to the .out and .err files and is forked, then
        /// the captured text is read back and the temp files removed. The result is CST_RESPONSE_OK
        /// only when stderr is empty.
        /// </summary>
        private string RunDosOrPsCmd(string pCommand, out string stdOut, out string stdErr, string pTmpDir, string arguments, ScriptType scriptType) {

            if (Config.GDEBUG && LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client Dos runCmd asked - " + toString() +

                                        "\nTemp dir: " + pTmpDir + "\n");
                ConfigContext.MODULETRACE.Debug("Command: \n" + pCommand + " " + arguments);
            }

            stdErr = "";
            stdOut = "";

            string responseStr = TestIsServerConnected();
            if (responseStr != CST_RESPONSE_OK) {
                return responseStr;
            }

            string strRand = Convert.ToString(Config.RANDOM_GENERATOR.Next());

            string targetFilePath = pTmpDir + "\\cmd" + strRand + ".cmd";
            string stdoutFilePath = pTmpDir + "\\" + strRand + ".out";
            string stderrFilePath = pTmpDir + "\\" + strRand + ".err";
            string sessionFilePath = pTmpDir + "\\sess" + strRand + ".cmd";


            // For pwsh7Command the uploaded .ps1 file is what gets executed. PowerShellCommand
            // still passes its text inline on the command line.
            if (scriptType == ScriptType.PowerShellCommand || scriptType == ScriptType.pwsh7Command) {
                targetFilePath = pTmpDir + "\\cmd" + strRand + ".ps1";
            }

            // Script file
            if (scriptType == ScriptType.ShellScriptName
                    || scriptType == ScriptType.PowerShellScriptName
                    || scriptType == ScriptType.pwsh7ScriptName) {
                // Script-file types upload nothing here, and the caller's path becomes the target.
                targetFilePath = pCommand;
            } else {
                CSadFsqFile remoteFile = new CSadFsqFile(targetFilePath);

                CCommReply pCommReply = null;
                lock (_sadfsqClient) {
                    // The script is encoded with _dosCodepage, the same codepage later used to
                    // decode the .out and .err files.
                    pCommReply = _sadfsqClient.askPutFile(remoteFile, System.Text.Encoding.GetEncoding(_dosCodepage).GetBytes(pCommand));
                }

                if (!(pCommReply.isOk())) {
                    return GetCommReplyMessageError(pCommReply);
                }
            }

            CSadFsqFile stcFile = new CSadFsqFile(sessionFilePath);

            CCommReply pCommReplyStc = null;
            lock (_sadfsqClient) {
                // Default wrapper: echo off, then call the target with stdout sent to the .out
                // file and stderr to the .err file. The PowerShell branches below replace it.
                string shellTempPath = "@echo off\r\n" +
                                        "Call " + targetFilePath +
                                        " 1>" + stdoutFilePath + "  2>" + stderrFilePath + "\r\n";

                if (!String.IsNullOrEmpty(arguments)) {
                    shellTempPath = "@echo off\r\n" +
                                        "Call " + targetFilePath + " " + arguments +
                                        " 1>" + stdoutFilePath + " 2>" + stderrFilePath + "\r\n";
                }

                // For PowerShell script types, pCommand's bytes are uploaded to a fresh
                // cmd<rand>.ps1 and targetFilePath is moved there. The cleanup below therefore
                // deletes that copy and not the caller's script.
                if (scriptType == ScriptType.PowerShellScriptName || scriptType == ScriptType.pwsh7ScriptName) {
                    string newPsTargetFilePath = pTmpDir + "\\cmd" + strRand + ".ps1";

                    CSadFsqFile remoteFilePsScript = new CSadFsqFile(newPsTargetFilePath);

                    CCommReply pCommReplyPsScript = _sadfsqClient.askPutFile(remoteFilePsScript, System.Text.Encoding.GetEncoding(_dosCodepage).GetBytes(pCommand));
                    targetFilePath = newPsTargetFilePath;
                }

                // Windows PowerShell runs the caller's path with -File. Any arguments follow the
                // path on the same line, before the redirections.
                if (scriptType == ScriptType.PowerShellScriptName) {
                    string StringForExec = scriptType == ScriptType.PowerShellCommand ? targetFilePath : pCommand;
                    shellTempPath = "@echo off\r\n" +
                                     "Powershell.exe -executionpolicy remotesigned -File \"" + StringForExec + "\"";
                    if (!String.IsNullOrEmpty(arguments)) {
                        shellTempPath += " " + arguments;
                    }
                    shellTempPath += " 1>" + stdoutFilePath + " 2>" + stderrFilePath + "\r\n";
                }

                // Inline Windows PowerShell: the command text goes inside double quotes after
                // -Command, and any arguments go inside the same quotes.
                if (scriptType == ScriptType.PowerShellCommand) {
                    shellTempPath = "@echo off\r\n" +
                                     "Powershell.exe -executionpolicy remotesigned -Command \"" + pCommand;
                    if (!String.IsNullOrEmpty(arguments)) {
                        shellTempPath += " " + arguments;
                    }
                    shellTempPath += "\"";
                    shellTempPath += " 1>" + stdoutFilePath + " 2>" + stderrFilePath + "\r\n";
                }

                // PowerShell Core: pwsh7Command runs the uploaded .ps1 path and pwsh7ScriptName
                // runs the caller's path. Both are passed through -Command, with the executable
                // path quoted.
                if (scriptType == ScriptType.pwsh7ScriptName || scriptType == ScriptType.pwsh7Command) {
                    string StringForExec = scriptType == ScriptType.pwsh7Command ? targetFilePath: pCommand;

                    string pwsh = PowerShellCorePath ?? "pwsh.exe";

                    shellTempPath = "@echo off\r\n\"" + pwsh + "\" -executionpolicy remotesigned -Command \"" + StringForExec;
                    if (!String.IsNullOrEmpty(arguments)) {
                        shellTempPath += " " + arguments;
                    }
                    shellTempPath += "\"";
                    shellTempPath += " 1>" + stdoutFilePath + " 2>" + stderrFilePath + "\r\n";
                }

                // A non-zero exit code appends a line to the .err file. A failing command that
                // printed nothing to stderr still ends as CST_RESPONSE_NOK.
                shellTempPath += "if %errorlevel% NEQ 0 echo An error occurred >> " + stderrFilePath + "\r\n";
                shellTempPath += "@echo on";
                pCommReplyStc = _sadfsqClient.askPutFile(stcFile, System.Text.Encoding.GetEncoding(_dosCodepage).GetBytes(shellTempPath));
            }

            // If the session script cannot be uploaded, the uploaded target is removed unless
            // debugging. The caller's own script under ShellScriptName is not deleted on any of
            // the cleanup paths.
            if (!(pCommReplyStc.isOk())) {

                if (!Config.GDEBUG && scriptType != ScriptType.ShellScriptName) {
                    DelFile(targetFilePath);
                }

                return GetCommReplyMessageError(pCommReplyStc);
            }


            CCommReply pCommReplyProcess = null;
            lock (_sadfsqClient) {

                // The output files are read right after this reply comes back.
                pCommReplyProcess = _sadfsqClient.askForkProcess(sessionFilePath);
            }

            if (!(pCommReplyProcess.isOk())) {

                if (!Config.GDEBUG) {
                    if (scriptType != ScriptType.ShellScriptName) {
                        DelFile(targetFilePath);
                    }
                    DelFile(sessionFilePath);
                }

                return GetCommReplyMessageError(pCommReplyProcess);
            }

            // If an output file cannot be read, its out value is null, and the final IsNullOrEmpty
            // check treats that like empty output.
            ReadFile(stdoutFilePath, out stdOut, _dosCodepage);
            ReadFile(stderrFilePath, out stdErr, _dosCodepage);


            if (scriptType != ScriptType.ShellScriptName) {
                DelFile(targetFilePath);
            }

            DelFile(sessionFilePath);

            DelFile(stdoutFilePath);
            // In debug mode the .err file is kept while the other temp files are removed.
            if (!Config.GDEBUG) {
                DelFile(stderrFilePath);
            }


            if (string.IsNullOrEmpty(stdErr)) {
                return CST_RESPONSE_OK;
            } else {
                return CST_RESPONSE_NOK;
            }


        }

        /// <summary>
        /// Runs without sudo in the temp directory set by Connect.
        /// </summary>
        public string RunUnixCmd(string command, out string pStdOut, out string pstrStdErr) {
            return RunUnixCmd(command, false, out pStdOut, out pstrStdErr);
        }

        public string RunUnixCmd(string command, bool sudo, out string pStdOut, out string pstrStdErr) {
            // If Connect has not run yet, reading AdxAdminHomeDir connects first, and the temp
            // directory is built from the install directory.
            if (_strAdxDirTmp == null) {
                _strAdxDirTmp = AdxAdminHomeDir + "/tmp";
            }

            return RunUnixCmd(command, sudo, out pStdOut, out pstrStdErr, _strAdxDirTmp);
        }

        public string RunUnixCmd(string command, bool sudo, out string pStdOut, out string pStdErr, string pstrTmpDir) {
            return RunUnixCmdOrPwSh(command, null, sudo, out pStdOut, out pStdErr, pstrTmpDir, null, ScriptType.ShellCommand);
        }

        /// <summary>
        /// Core Unix runner. Random names share one number, so 4711 gives cmd4711.sh, 4711.out,
        /// 4711.err and sess4711.sh, all written as ISO-8859-1. The target holds the command, and
        /// the session script runs it with $SHELL and redirects its output. Both files are made
        /// executable with chmod 700, then the session is forked. Output is read back and the temp
        /// files deleted; the result is CST_RESPONSE_OK only when stderr is empty.
        /// </summary>
        private string RunUnixCmdOrPwSh(string command, string bashScriptToExecuteBefore, bool sudo, out string pStdOut, out string pStdErr, string pTmpDir, string arguments, ScriptType scriptType) {

            if (Config.GDEBUG && LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client Unix runCmd asked - " + toString() +
                                        "\nTemp dir: " + pTmpDir +
                                        "\nCommand: \n" + command + "  " + arguments);
            }

            pStdErr = "";
            pStdOut = "";

            string responseStr = TestIsServerConnected();
            if (responseStr != CST_RESPONSE_OK) {
                return responseStr;
            }

            string strRand = Convert.ToString(Config.RANDOM_GENERATOR.Next());
            string targetFilePath = pTmpDir + "/cmd" + strRand + ".sh";
            string stdoutFilePath = pTmpDir + "/" + strRand + ".out";
            string stderrFilePath = pTmpDir + "/" + strRand + ".err";
            string sessionFilePath = pTmpDir + "/sess" + strRand + ".sh";

            CCommReply pCommReply = null;

            switch (scriptType) {
                // With sudo the whole command runs under sudo sh -c '...', with embedded single
                // quotes escaped as in QuoteUnixArg. Example: echo 'hi' becomes sudo sh -c 'echo
                // '"'"'hi'"'"''.
                case ScriptType.ShellCommand:
                    if (sudo) {
                        if (command.IndexOf("'") >= 0) {
                            command = command.Replace("'", "'\"'\"'");
                        }
                        command = "sudo sh -c '" + command + "'";
                    }
                    break;
                // Every PowerShell type becomes one bash line that calls pwsh with -Command and
                // the text in double quotes. The optional bash pre-script comes first, on its own
                // line. Example: pre-script "export X=1" with command "Get-Date" gives export X=1,
                // a newline, then "pwsh"  -executionpolicy remotesigned -Command "Get-Date".
                case ScriptType.pwsh7ScriptName:
                case ScriptType.pwsh7Command:
                case ScriptType.PowerShellScriptName:
                case ScriptType.PowerShellCommand:
                    
                    string pwsh = PowerShellCorePath ?? "pwsh";
                    if (!string.IsNullOrEmpty(bashScriptToExecuteBefore)) {
                        bashScriptToExecuteBefore += "\n";
                    } else {
                        bashScriptToExecuteBefore = string.Empty;
                    }

                    string commandPwSh = bashScriptToExecuteBefore + "\"" + pwsh + "\"  -executionpolicy remotesigned -Command \"" + command;
                    if (!string.IsNullOrEmpty (arguments)) {
                        commandPwSh += " " + arguments;
                    }
                    commandPwSh += "\"";

                    command = commandPwSh;
                    break;
            }


            CSadFsqFile remoteFile = new CSadFsqFile(targetFilePath);
            lock (_sadfsqClient) {
                // ISO-8859-1 is used both for this upload and for reading the output back.
                pCommReply = _sadfsqClient.askPutFile(remoteFile, command, "ISO-8859-1");
            }
            if (!pCommReply.isOk()) {
                return GetCommReplyMessageError(pCommReply);
            }

            // Ajout du droit d'execution du script au caller
            lock (_sadfsqClient) {
                pCommReply = _sadfsqClient.askForkProcess("chmod 700 " + targetFilePath);
            }
            if (!pCommReply.isOk()) {
                if (!Config.GDEBUG) {
                    DelFile(targetFilePath);
                }
                return GetCommReplyMessageError(pCommReply);
            }

            CSadFsqFile stcFile = new CSadFsqFile(sessionFilePath);

            lock (_sadfsqClient) {
                // The session script runs the target with the $SHELL of the account on the host
                // and sends stdout and stderr to the temp files.
                string shellTempPath = "$SHELL " + targetFilePath + " 1>" +
                                                                  stdoutFilePath + " 2>" + stderrFilePath;

                pCommReply = _sadfsqClient.askPutFile(stcFile, shellTempPath, "ISO-8859-1");
            }
            if (!pCommReply.isOk()) {
                if (!Config.GDEBUG) {
                    DelFile(targetFilePath);
                }
                return GetCommReplyMessageError(pCommReply);
            }

            lock (_sadfsqClient) {
                pCommReply = _sadfsqClient.askForkProcess("chmod 700 " + sessionFilePath);
            }
            if (!pCommReply.isOk()) {
                if (!Config.GDEBUG) {
                    DelFile(targetFilePath);
                }
                if (!Config.GDEBUG) {
                    DelFile(sessionFilePath);
                }
                return GetCommReplyMessageError(pCommReply);
            }

            lock (_sadfsqClient) {
                pCommReply = _sadfsqClient.askForkProcess(sessionFilePath);
            }
            if (!pCommReply.isOk()) {
                if (!Config.GDEBUG) {
                    DelFile(targetFilePath);
                    DelFile(sessionFilePath);
                }
                return GetCommReplyMessageError(pCommReply);
            }

            // A read failure leaves the out value null, which the final check treats like empty
            // output.
            ReadFile(stdoutFilePath, out pStdOut, SadFsq.ENCODING_ISO_8859_1);
            ReadFile(stderrFilePath, out pStdErr,  SadFsq.ENCODING_ISO_8859_1);


            // Unlike the failure paths, these deletes also run in debug mode; only the .err file
            // is kept then.
            DelFile(targetFilePath);
            DelFile(sessionFilePath);

            DelFile(stdoutFilePath);
            if (!Config.GDEBUG) {
                DelFile(stderrFilePath);
            }
     

            if (!string.IsNullOrEmpty(pStdErr)) {
                return CST_RESPONSE_NOK;
            } else {
                return CST_RESPONSE_OK;
            }
        }

        // Tester la connexion au serveur.
        private string TestIsServerConnected() {
            // The file and command methods start here, so a dropped or never-opened connection is
            // reopened when next used. Returns CST_RESPONSE_OK or the error text from Connect.
            if (!IsServerConnected()) {
                return Connect();
            }
            return CST_RESPONSE_OK;
        }

        /// <summary>
        /// Passes the UTF-8 encoding name through.
        /// </summary>
        public string ReadFile(string remoteFilePath, out string fileContent) {
            return ReadFile(remoteFilePath, out fileContent, ENCODING_UTF_8);

        }

        /// <summary>
        /// Reads the whole remote file into memory through askGetFile and decodes the reply bytes
        /// with _dosCodepage. A reply with no bytes gives "" rather than null. On failure
        /// fileContent stays null and the error text, with the FILE_NOT_FOUND rewrite, is returned.
        /// </summary>
        public string ReadFile(string remoteFilePath, out string fileContent, string encoding) {
            if (LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client read file asked - " + toString() +
                                        "\nEncoding: " + encoding +
                                        "\nRemote file: " + remoteFilePath);
            }

            fileContent = null;
            string responseStr = TestIsServerConnected();
            if (responseStr != CST_RESPONSE_OK) {
                return responseStr;
            }


            CSadFsqFile remoteFile = new CSadFsqFile(remoteFilePath);

            CCommReply pCommReply = null;

            lock (_sadfsqClient) {
                pCommReply = _sadfsqClient.askGetFile(remoteFile);
            }

            if (!pCommReply.isOk()) {
                string respStr = GetCommReplyMessageError(pCommReply);
                if (respStr == CommCST.CST_ERR_MESSAGE_PREFIX + remoteFilePath) {
                    return CommCST.CST_ERR_MESSAGE_PREFIX + "FILE_NOT_FOUND (" + remoteFilePath + ")";
                }
                return respStr;
            }

            if (pCommReply.getBinValue() != null) {
                    fileContent = System.Text.Encoding.GetEncoding(_dosCodepage).GetString(pCommReply.getBinValue());
            }
            if (fileContent == null) {
                fileContent = "";
            }
            if (LogCommandDebug) {
                ConfigContext.MODULETRACE.Debug("Sadfsq client read file asked - " + toString() +
                                        "\nEncoding: " + encoding +
                                        "\nRemote file: " + remoteFilePath +
                                        "\nContent: \n" + fileContent);
            }

            return CST_RESPONSE_OK;
        }

        /// <summary>
        /// Rebuilds the client with a new buffer size. The current client is disconnected and
        /// ended, and a new one is created from the updated config. On a foreground thread it
        /// replaces the pool entry, so instances initialised later with the same PoolKey get it.
        /// </summary>
        public void SetBufferSize(int pbBuffSize) {
            ConfigContext.MODULETRACE.Debug(string.Format("Sadfsq buffer size change asked - {0}\nTimeout: {1}", toString(), pbBuffSize));

            lock (_sadfsqClient) {
                _sadfsqClient.deconnect();
                _sadfsqClient.end();
            }

            _sadfsqConfig.setBufferSize(pbBuffSize);
            _sadfsqClient = new CSadfsqClient(_traceur, _sadfsqConfig);

            if (!System.Threading.Thread.CurrentThread.IsBackground) {
                string key = PoolKey;
                lock (_lstSadfsqClient) { _lstSadfsqClient[key] = _sadfsqClient; }
            }
        }

        /// <summary>
        /// These three presets only change _sadfsqConfig, and the running client is not rebuilt
        /// here. A value reaches a client when one is next built from this config.
        /// </summary>
        public void SetBufferSizeLong() {
           _sadfsqConfig.setBufferSize(76800);

        }

        public void SetBufferSizeShort() {
            _sadfsqConfig.setBufferSize(1024);

        }

        public void SetBufferSizeStd() {
            _sadfsqConfig.setBufferSize(4096);
        }

        public long GetReplyTimeout() {
            return _sadfsqConfig.getTimeOutReply();
        }

        public long GetSequenceTimeout() {
            return _sadfsqConfig.getTimeOutReply();
        }

        /// <summary>
        /// Same rebuild as SetBufferSize, with reply and sequence timeouts set to the same value. A
        /// later foreground Init with the same PoolKey sees the non-default reply timeout and
        /// resets the pooled client through SetDefaultTimeout.
        /// </summary>
        public void SetTimeout(int pnTimeOut) {

            ConfigContext.MODULETRACE.Debug(string.Format("Sadfsq timeout change asked - {0}\nTimeout: {1}", toString(), pnTimeOut));

            lock (_sadfsqClient) {
                _sadfsqClient.deconnect();
                _sadfsqClient.end();
            }

            _sadfsqConfig.setTimeOutReply(pnTimeOut);
            _sadfsqConfig.setTimeOutSequence(pnTimeOut);

            _sadfsqClient = new CSadfsqClient(_traceur, _sadfsqConfig);

            if (!System.Threading.Thread.CurrentThread.IsBackground) {
                string key = PoolKey;
                lock (_lstSadfsqClient) { _lstSadfsqClient[key] = _sadfsqClient; }
            }
        }

        public int GetLongTimeout() {
            return _nTimeoutLong;
        }

        public void SetLongTimeout() {
            SetTimeout(_nTimeoutLong);
        }

        public void SetLongTimeout(int time) {
            SetTimeout(time);
        }

        /// <summary>
        /// Restores _nTimeoutDefault; Init relies on this to bring pooled clients back to the
        /// default timeout.
        /// </summary>
        public void SetDefaultTimeout() {
            SetTimeout(_nTimeoutDefault);
        }

        #endregion IFSSever interface .

        /// <summary>
        /// Identity string for traces. The password shows as "****" when set and as empty
        /// otherwise, and GetHashCode tells instances apart.
        /// </summary>
        public override string toString() {
            return string.Format("SadFsq[@hostname='{0}'][@port='{1}'][@user='{2}'][@pwd='{3}'][Kerberos={4}][@ctx='{5}'] - {6}",
                                GetHostName(), this.GetPort(), this.GetUser(), string.IsNullOrEmpty(this.GetPwd()) ? "" : "****", this.GetKerberosMode(), ConfigContext.CONFIGNAME, this.GetHashCode());
        }

        /// <summary>
        /// Returns CST_RESPONSE_OK at once when already connected. Otherwise it opens the client
        /// unless the pooled client is already connected. It then asks AdxdWhat for the install
        /// directory and platform, and sets the temp directory, separator and, on Windows, the
        /// codepage and architecture flags. Returns the client's error text when connecting fails
        /// and CST_RESPONSE_NOK when the AdxdWhat connection fails.
        /// </summary>
        public override string Connect() {
            if (!IsServerConnected()) {

                if (Config.GDEBUG) {
                    ConfigContext.MODULETRACE.Debug("Connect launched " + toString());
                }

                // IsServerConnected ANDs this flag with the client's state, so setting it first
                // makes the check below depend only on the client.
                _sadfsqConnected = true;

                AdxdWhat AdxServerWhat;

                // Cas particulier du sadfsq on le rend pas réentrant... la connexion est faite si le client sur le pool est connecté.
                if (!IsServerConnected()) {
                    _sadfsqConnected = false;


                    CCommReply pCommReply = null;

                    lock (_sadfsqClient) {
                        pCommReply = _sadfsqClient.connect();
                    }

                    if (!pCommReply.isOk()) {

                        string commErrMessage = GetCommReplyMessageError(pCommReply);
                        ConfigContext.MODULETRACE.Debug("Sadfsq connect failed ! - " + commErrMessage + " - " + toString());

                        return commErrMessage;

                    } else {
                        ConfigContext.MODULETRACE.Debug("Sadfsq connect ok ! - " + toString());

                        if (Config.GDEBUG) {
                            // In debug mode the client description and each frame of the current
                            // call stack are traced.
                            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                            Config.GLOBALTRACE.Debug("sadfsq open - " + _sadfsqClient.toStringDescr() + toString());
                            Config.GLOBALTRACE.Debug("sadfsq open - " + _sadfsqClient.toString());
                            Config.GLOBALTRACE.Debug("sadfsq open - " + _sadfsqClient.ToString());
                            for (int i = 0; i < st.FrameCount; i++) {
                                Config.GLOBALTRACE.Debug(st.GetFrame(i).GetMethod().Name);
                            }
                        }
                    }
                }

                // The flag stays false during the AdxdWhat query and is set true only after setup,
                // so a failed query leaves the instance reported as disconnected.
                _sadfsqConnected = false;
                AdxServerWhat = new AdxdWhat(GetHostName(), GetPort(), GetUser(), GetPwd(), ConfigContext);

                if (AdxServerWhat.Connect() == CST_RESPONSE_OK) {
                    _strAdxDirTmp = AdxServerWhat.AdxDir; // adxdir
                    _strAdxDir = _strAdxDirTmp;
                    this.Platform = AdxServerWhat.Platform;


                    // A leading "/" in the install directory marks a Unix host. For example,
                    // "/opt/x" gives the temp directory "/opt/x/tmp", while "D:\x" gives
                    // "D:\x\tmp".
                    if (_strAdxDirTmp.StartsWith("/")) {
                        _strAdxDirTmp += "/tmp";
                        PfSeparator = ConfigCST.CST_UNIX_SEP;

                    } else {
                        _strAdxDirTmp += "\\tmp";
                        // Must be true before RunDosCmd below. Otherwise TestIsServerConnected
                        // would see no connection and call Connect again from inside Connect.
                        _sadfsqConnected = true; // ugly...
                        // chcp 65001 runs once per PoolKey. Later connections find the key in the
                        // cache and take the stored codepage name instead.
                        if (_lstModeConCache.Contains(PoolKey)) {
                            _dosCodepage = (string)_lstModeConCache[PoolKey];
                        } else {
                            String strOut, strErr;
                            this.RunDosCmd("chcp 65001", out strOut, out strErr);
                            if (!_lstModeConCache.ContainsKey(PoolKey)) {
                                _lstModeConCache.Add(PoolKey, _dosCodepage);
                            } else {
                                _lstModeConCache[PoolKey] = _dosCodepage;
                            }
                        }
                        String valStr = AdxServerWhat.AskWhat(ConfigCST.CST_WIN32_PROCWOW6432_ARCH);
                        IsWOW6432 = valStr != null && valStr != "";
                        Is64Bits = IsWOW6432 || AdxServerWhat.AskWhat(ConfigCST.CST_WIN32_PROC_ARCH) != ConfigCST.CST_WIN32_X86;

                        PfSeparator = ConfigCST.CST_WIN32_SEP;

                    }
                    AdxServerWhat.Close();
                    _sadfsqConnected = true;
                    return CST_RESPONSE_OK;
                }
                return CST_RESPONSE_NOK;
            }
            return CST_RESPONSE_OK;
        }

        /// <summary>
        /// Close does nothing, so a client shared through the pool keeps working for other
        /// instances; CloseForce is the method that disconnects.
        /// </summary>
        public override void Close() {

        }

        public virtual void CloseForce() {
            if (IsServerConnected()) {
                string respStr = Disconnect();
                if (respStr != CST_RESPONSE_OK) {
                    ConfigContext.MODULETRACE.Debug("Sadfsq client disconnect failed : " + Config.LocalPlatformBr + toString() + Config.LocalPlatformBr + respStr);
                }
                if (Config.GDEBUG) {
                    Config.GLOBALTRACE.Debug("Close Adxserver  - " + this.toString());
                }

            }
        }

        /// <summary>
        /// Disconnects the client first and only then the base class. A client error is returned,
        /// and the base step is then skipped.
        /// </summary>
        public override string Disconnect() {
            if (IsServerConnected()) {
                ConfigContext.MODULETRACE.Debug("Sadfsq session ended ! - " + toString());

                CCommReply pCommReply = _sadfsqClient.deconnect();
                if (!pCommReply.isOk()) {
                    return GetCommReplyMessageError(pCommReply);
                }
                return base.Disconnect();
            } else {
                return CST_RESPONSE_OK;
            }
        }

        /// <summary>
        /// The non-short-circuit &amp; evaluates both parts. The instance counts as connected only
        /// when the flag is set and the client reports a live connection.
        /// </summary>
        public override bool IsServerConnected() {
           return  _sadfsqConnected & _sadfsqClient.isServerConnected();
        }

        /// <summary>
        /// Turns a failed reply into text that starts with the error prefix. A why-string wins, and
        /// a blank one gives "UNKNOW". Otherwise the message is taken (message 1 when there are
        /// several, else the first). If it contains "|", its second field is used, and CANT_OPEN is
        /// refined by the third field. Without "|", a service error index picks a prefix from
        /// CST_SADFSQ_ERROR_LIST. Any exception in that step, including a reply that is not a
        /// CSadfsqReply, falls back to the base method.
        /// </summary>
        protected override string GetCommReplyMessageError(CCommReply pCommReply) {
            if (pCommReply == null) {
                throw new ArgumentNullException();
            }
            ConfigContext.MODULETRACE.Debug(pCommReply.toStringDescr());

            if (pCommReply.getWhyString() != null) {
                if (pCommReply.getWhyString().Trim() != "") {
                    return CommCST.CST_ERR_MESSAGE_PREFIX + pCommReply.getWhyString();
                } else {
                    return CommCST.CST_ERR_MESSAGE_PREFIX + "UNKNOW";
                }
            }


            string mesg;
            //on recupere le message d'erreur Why si 1 ou message nummero 1 si plusieurs.

            if (pCommReply.getMessages().getNbMessages() > 1) {
                mesg = pCommReply.getMessages().getMess(1).Trim();
            } else {
                mesg = pCommReply.getMessages().getFirstMessage().getMess().Trim();
            }

            if (mesg.IndexOf("|") > -1) {
                string[] list_mesg = mesg.Split('|');
                if (list_mesg[1].Trim() == "CANT_OPEN") {
                    // The part of the third field before "=", upper-cased, picks the suffix.
                    // Example: "E|CANT_OPEN|Can't open socket=..." gives
                    // prefix+"CANT_OPEN_SOCKET", and UNKNOWN gives "CANT_OPEN_SERVER".
                    string cantOpenReason = list_mesg[2].Split('=')[0].Trim().ToUpper();
                    switch (cantOpenReason) {
                        case "UNKNOWN":
                            return CommCST.CST_ERR_MESSAGE_PREFIX + list_mesg[1].Trim() + "_SERVER";
                        case "CAN'T OPEN SOCKET":
                            return CommCST.CST_ERR_MESSAGE_PREFIX + list_mesg[1].Trim() + "_SOCKET";
                        default:
                            return CommCST.CST_ERR_MESSAGE_PREFIX + list_mesg[1].Trim();
                    }
                } else {
                    return CommCST.CST_ERR_MESSAGE_PREFIX + list_mesg[1].Trim();
                }

            } else {
                string erreur;
                // on verifie si c'est une erreur sadfsq ou non ...
                try {
                    if (((CSadfsqReply)pCommReply).hasSadfsqErr()) {
                        int indexErr = ((CSadfsqReply)pCommReply).getSadfsqErr();
                        erreur = ConfigCST.CST_SADFSQ_ERROR_LIST[indexErr] + mesg;
                    } else {
                        erreur = CommCST.CST_ERR_MESSAGE_PREFIX + mesg;
                    }
                } catch (System.Exception) {
                    erreur = base.GetCommReplyMessageError(pCommReply);
                }
                return erreur;

            }
        }

        #region IReloadable Membres

        /// <summary>
        /// Re-runs only the base initialisation; the client and its pool entry stay as they are.
        /// </summary>
        public override bool Reload() {
            ConfigContext.MODULETRACE.Debug("Reload launched " + toString());
            base.Init(ConfigContext);
            return true;
        }

        #endregion

        // METHODES STATIQUES

        // Convertit un tableau d'octets en tableau d'octets signés
        public static sbyte[] BytesToSbytes(byte[] aBuffer) {
            // Each byte is reinterpreted as signed, so 200 becomes -56 and 127 stays 127.
            int nSize = aBuffer.Length;
            sbyte[] aSBuffer = new sbyte[nSize];
            for (int i = 0; i < nSize; i++) {
                aSBuffer[i] = (sbyte)aBuffer[i];
            }
            return aSBuffer;
        }

        // Convertit un tableau d'octets signés en tableau d'octets
        public static byte[] SbytesTobytes(sbyte[] aBuffer) {
            // The reverse reinterpretation, so -56 becomes 200.
            int nSize = aBuffer.Length;
            byte[] aSBuffer = new byte[nSize];
            for (int i = 0; i < nSize; i++) {
                aSBuffer[i] = (byte)aBuffer[i];
            }
            return aSBuffer;
        }

        // Nettoyage des clients Sadfsq
        public static void CleanUpSadfsqEngine() {
            // Ends and disconnects every pooled client, then empties the pool. Instances still
            // holding one of these clients keep the ended object.
            lock (_lstSadfsqClient) {
                Config.GLOBALTRACE.Debug(string.Format("CleanUpSadfsqEngine Sadfsq {0}", _lstSadfsqClient.Keys.Count));

                foreach (string key in _lstSadfsqClient.Keys) {
                    CSadfsqClient client = (CSadfsqClient)_lstSadfsqClient[key];
                    client.end();
                    client.deconnect();
                }

                _lstSadfsqClient.Clear();
            }
        }

    }
}
