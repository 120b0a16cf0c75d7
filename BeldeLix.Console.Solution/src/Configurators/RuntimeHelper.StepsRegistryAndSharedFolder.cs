/*
 * Runs the runtime configuration as a chain of numbered steps and holds the helpers for the
 * Windows registry and the shared application folder. Each step sets its slot in _lstStepState to
 * run, rewrites the progress file, does its work and passes its status string to UpdateStep.
 * UpdateStep records ok, warn or ko, moves _nCurrStep on, or throws, so the order of the steps
 * decides which slot each one fills. SetupRegistry builds a .reg text in memory and imports it on
 * the remote host through the admin client. CreateSharedFolder checks the application folder and,
 * on non-Unix hosts with a UNC path, links it with mklink. Status strings such as OK, WNG_
 * prefixes or ERR_ codes carry the results back to the callers.
 */
namespace BeldeLix.Console.Solution.Configurators {
  using System;
  using System.Data;
  using System.IO;
  using System.Linq;
  using System.Net.NetworkInformation;
  using System.Runtime.InteropServices;
  using System.Text;
  using Comm;
  using Comm.Client;
  using ModulesCommons;
  using Resources.Configuration;
  using BeldeLix.Console.Resources;

  public partial class RuntimeHelper : ConfiguratorHelper {
    /// <summary>
    /// Runs the Unix steps in order, each guarded by wResu being OK or a warning, so a non-OK
    /// status passed in skips the guarded steps. A step whose status is neither OK nor WNG_ throws
    /// from UpdateStep and ends the chain. With DropSolution set, only the stop-and-remove sequence
    /// runs. strTmp is only handed on to SqlNetOraAuthent.
    /// </summary>
    private void StepsConfigureRuntimeUnix(ref string wResu, ref string strTmp) {
      if (DropSolution) {
        wResu = this.DropSolutionStepsUnix(wResu);
      } else {
        if (Strings.UCase(wResu) == "OK" || ConfiguratorHelper.IsStatusWarning(wResu)) {
          // Setting the slot to run and rewriting the progress file before the work means the
          // progress file names the step that is in progress.
          _lstStepState[_nCurrStep] = "run";
          CreateProgressFile();
          wResu = StopAdxdUnix();
          UpdateStep(wResu);
        }

        if (Strings.UCase(wResu) == "OK" || ConfiguratorHelper.IsStatusWarning(wResu)) {
          _lstStepState[_nCurrStep] = "run";
          CreateProgressFile();
          // No action runs here, but recording OK still advances _nCurrStep, so every later step
          // writes to its own slot.
          wResu = "OK";
          UpdateStep(wResu);
        }

        if (Strings.UCase(wResu) == "OK" || ConfiguratorHelper.IsStatusWarning(wResu)) {
          _lstStepState[_nCurrStep] = "run";
          CreateProgressFile();
          wResu = UpdateServicesFile();
          UpdateStep(wResu);
        }

        if (Strings.UCase(wResu) == "OK" || ConfiguratorHelper.IsStatusWarning(wResu)) {
          _lstStepState[_nCurrStep] = "run";
          CreateProgressFile();
          // PostgreSQL reuses the SQL Server profile generator. For any other type wResu is left
          // unchanged, and the step is recorded with the previous status.
          switch (Strings.UCase(this.DbType)) {
            case "AZUREPOOL":
            case "SQLSERVER":
              wResu = this.GenerateProfileUnixSql();
              break;
            case "ORACLE":
              wResu = this.GenerateProfileUnixOracle();
              break;
            case "POSTGRESQL":
              wResu = this.GenerateProfileUnixSql();
              break;
          }

          UpdateStep(wResu);
        }

        // Database-specific client setup. SQL Server and Azure pool get CreateSqlOdbcLinux. Oracle
        // gets GenTnsnamesOra (only with BNTiers), then GenOracleParamsUnix. PostgreSQL gets no
        // step.
        switch (Strings.UCase(this.DbType)) {
          case "AZUREPOOL":
          case "SQLSERVER":
            if (Strings.UCase(wResu) == "OK" || ConfiguratorHelper.IsStatusWarning(wResu)) {
              _lstStepState[_nCurrStep] = "run";
              CreateProgressFile();
              wResu = CreateSqlOdbcLinux();
              UpdateStep(wResu);
            }

            break;
          case "ORACLE":
            if (Strings.UCase(wResu) == "OK" || ConfiguratorHelper.IsStatusWarning(wResu)) {
              // Without BNTiers no tnsnames step is recorded here, so the next step that runs
              // takes this slot.
              if (BNTiers) {
                _lstStepState[_nCurrStep] = "run";
                CreateProgressFile();
                wResu = this.GenTnsnamesOra();
                if (!BNTiers) {
                  if (Strings.UCase(wResu) == "OK") {
                    wResu = this.SqlNetOraAuthent(ref strTmp);
                    this.UpdateStep(wResu);
                  }
                  else if (ConfiguratorHelper.IsStatusWarning(wResu)) {
                    this.SqlNetOraAuthent(ref strTmp);
                    this.UpdateStep(wResu);
                  }
                  else {
                    this.UpdateStep(wResu);
                  }
                }
                else {
                  this.UpdateStep(wResu);
                }
              }
            }

            if (Strings.UCase(wResu) == "OK" || ConfiguratorHelper.IsStatusWarning(wResu)) {
              _lstStepState[_nCurrStep] = "run";
              CreateProgressFile();
              wResu = this.GenOracleParamsUnix();
              UpdateStep(wResu);
            }

            break;
          case "POSTGRESQL":
            break;
        }

        if (Strings.UCase(wResu) == "OK" || ConfiguratorHelper.IsStatusWarning(wResu)) {
          _lstStepState[_nCurrStep] = "run";
          CreateProgressFile();
          wResu = this.GenerateAdxvolumesAndConfigRuntime();
          UpdateStep(wResu);
        }

        // Because && binds tighter than ||, this runs in two cases: for a MAIN runtime older than
        // V8 with no check of wResu, or for a TEST runtime when wResu is OK or a warning.
        if (RuntimePreviousToV8WithAdxFiles(this.RuntimeVersion) && Strings.UCase(AdxRuntimeType) == "MAIN" ||
            Strings.UCase(AdxRuntimeType) == "TEST" &&
            (Strings.UCase(wResu) == "OK" || ConfiguratorHelper.IsStatusWarning(wResu))) {
          _lstStepState[_nCurrStep] = "run";
          CreateProgressFile();
          wResu = this.GenSerial();
          UpdateStep(wResu);
        }

        if (Strings.UCase(wResu) == "OK" || ConfiguratorHelper.IsStatusWarning(wResu)) {
          _lstStepState[_nCurrStep] = "run";
          CreateProgressFile();
          wResu = InstallServiceStartAdxdUnix();
          UpdateStep(wResu);
        }
      }
    }

    /// <summary>
    /// Runs StopAdxdUnix, then RemoveFilesUnix. The second runs only when the first returns OK or a
    /// warning. Returns the last status so the caller keeps the chain's result.
    /// </summary>
    private string DropSolutionStepsUnix(string wResu) {
      if (Strings.UCase(wResu) == "OK" || ConfiguratorHelper.IsStatusWarning(wResu)) {
        _lstStepState[_nCurrStep] = "run";
        CreateProgressFile();
        wResu = StopAdxdUnix();
        UpdateStep(wResu);
      }

      if (Strings.UCase(wResu) == "OK" || ConfiguratorHelper.IsStatusWarning(wResu)) {
        _lstStepState[_nCurrStep] = "run";
        CreateProgressFile();
        wResu = RemoveFilesUnix();
        UpdateStep(wResu);
      }

      return wResu;
    }

    /// <summary>
    /// Records the outcome of the step at _nCurrStep. Upper-cased OK becomes ok, a WNG_ prefix on
    /// the first four upper-cased characters becomes warn, and anything else becomes ko. On ko the
    /// progress file is rewritten and an ApplicationException carrying the status is thrown without
    /// advancing _nCurrStep, so the failed step stays current. Otherwise the progress file is
    /// rewritten first and then the index moves on.
    /// </summary>
    private void UpdateStep(string res) {
      if (Strings.UCase(res) == "OK") {
        _lstStepState[_nCurrStep] = "ok";
      }
      else if (Strings.Left(Strings.UCase(res), 4) == "WNG_") {
        _lstStepState[_nCurrStep] = "warn";
      }
      else {
        _lstStepState[_nCurrStep] = "ko";
        CreateProgressFile();
        throw new ApplicationException(res);
      }

      CreateProgressFile();
      _nCurrStep++;
    }

    /// <summary>
    /// Returns a string with the encrytion params chosen as parameters
    /// </summary>
    /// <param name="appendEscapeSequences">Appends JSON escape sequences.</param>
    private string GetConnectStrOptions(bool appendEscapeSequences) {
      string encryptFlag;
      string trustServerCertificateFlag;
      string hostNameInCertFlag;

      ValidateEncryptionParams(out encryptFlag, out trustServerCertificateFlag, out hostNameInCertFlag);

      // Property names come from the anonymous members, so flag values yes and no give
      // {"encrypt":"yes","trustServerCertificate":"no",...}.
      var connectOptions = new {
        encrypt = encryptFlag,
        trustServerCertificate = trustServerCertificateFlag,
        hostNameInCertificate = hostNameInCertFlag
      };

      if (!appendEscapeSequences) {
        return Newtonsoft.Json.JsonConvert.SerializeObject(connectOptions);
      }
      else {
        // The escaped form is meant to sit inside a quoted .reg value: {"encrypt":"yes"} becomes
        // {\"encrypt\":\"yes\"}. SetupRegistry then passes it through WriteRegistryKey unchanged.
        return EscapeJsonForReg(Newtonsoft.Json.JsonConvert.SerializeObject(connectOptions));
      }
    }

    /// <summary>
    /// Simple proc to single point write the key into the reg file
    /// </summary>
    /// <param name="wKey">The wKey.</param>
    /// <param name="value">The value.</param>
    /// <param name="ftxt">The ftxt.</param>
    private void WriteRegistryKey(string wKey, string value, StringWriter ftxt) {
      // Writes the pair as "key"="value" with no escaping, so callers must already have doubled
      // backslashes and escaped quotes in value. The whole line, value included, goes to the debug
      // trace.
      string wReturnLine = "\"" + wKey + "\"=" + "\"" + value + "\"";
      ftxt.WriteLine(wReturnLine);
      Tra.Debug("Registry key made with the following value: " + wReturnLine);
    }

    /// <summary>
    /// Properly escape the characters that JSON will also interpret as control characters
    /// ...namely, thse are: \ and "
    /// </summary>
    /// <param name="input">The input.</param>
    private string EscapeJsonForReg(string input) {
      // Backslashes are doubled before quotes are escaped. In the other order, the backslash added
      // in front of each quote would be doubled too. Example: a"b\c becomes a\"b\\c.
      return input.Replace("\\", "\\\\").Replace("\"", "\\\"");
    }

    // SetupRegistry -----------------------------------------------------------
    private string SetupRegistry() {
      string wValue;
      string wKey;
      string wRegfile = string.Empty;
      string strOutputLocal = string.Empty;
      string strErrLocal = string.Empty;

      SolutionHelper solutionHelper = new SolutionHelper(AdxSolution, this.XmlComposantRuntime, this.Cfg);

      Tra.Info(
        "Starting registry update process on " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + ". (LibAdm.SetupRegistry)");
      string adxDir = AdxRuntimeDir;
      string wWHome = WebHome;
      string dbHome = DbHome;
      // WINDIR is read on the remote host through the admin client. A response starting with the
      // error prefix aborts before any registry text is built.
      string wWindir = AdxAdmAdxInstall.AdxdWhatCli.AskWhat("WINDIR");
      if (wWindir.StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX)) {
        Tra.Error("Error while retrieving value for WINDIR : " + wWindir + ". (LibAdm.SetupRegistry)");
        return "ERR_ADDING_SERVICE";
      }

      // For example, C:\Windows gives C:\Windows\system32\cmd.exe, which is written later as SHELL
      // with doubled backslashes.
      wValue = wWindir + "\\system32\\cmd.exe";
      string wShell = wValue;

      StringWriter ftxt = new StringWriter();
      ftxt.WriteLine(RegistryHeader);
      ftxt.WriteLine();
      // The runtime name is upper-cased in the key path, so names that differ only by case map to
      // the same key.
      ftxt.WriteLine(
        "[HKEY_LOCAL_MACHINE\\SOFTWARE\\LORNETRO\\X3RUNTIME\\" + Strings.UCase(AdxRuntimeName) + "]");
      if (Strings.UCase(AdxRuntimeType) == "FULL") {
        ftxt.WriteLine("\"ADXHSD\"=\"" + string.Empty + "\"");
      }

      // ADXDIR is escaped inline. The same doubling is repeated for each path value below.
      ftxt.WriteLine("\"ADXDIR\"=\"" + AdxRuntimeDir.Replace("\\", "\\\\") + "\"");
      ftxt.WriteLine("\"ADXORAOPT\"=\"2\"");
      // An unknown database type is only logged. No DBTYP value is written and the build goes on.
      switch (this.DbType?.ToUpper()) {
        case "ORACLE":
          ftxt.WriteLine("\"DBTYP\"=\"ORACLE\"");
          break;
        case "AZUREPOOL":
        case "SQLSERVER":
          ftxt.WriteLine("\"DBTYP\"=\"SQLS7\"");
          break;
        default:
          Tra.Error("Unknown database type  " + this.DbType + ". (LibAdm.SetupRegistry)");
          break;
      }

      ftxt.WriteLine("\"NLS_SORT\"=\"BINARY\"");
      // An empty service user falls back to localsystem. Any other user name has its domain
      // backslash doubled.
      if (this.AdxServiceUsr == string.Empty) {
        ftxt.WriteLine("\"UserService\"=\"localsystem\"");
      }
      else {
        wKey = "UserService";
        wValue = this.AdxServiceUsr;
        wValue = wValue.Replace("\\", "\\\\");
        ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
      }

      string encPwd = string.Empty;
      try {
        // Only passwords longer than one character are encrypted, and the first six characters of
        // the CryptPasswd result are dropped before storing. Any exception, including one from a
        // null password, clears AdxServicePwd and leaves UserServicePwd written as empty.
        if (this.AdxServicePwd.Length > 1) {
          encPwd = Comm.Client.AdxServer.CryptPasswd(this.AdxServicePwd);
          encPwd = encPwd.Substring(6, encPwd.Length - 6);
        }
      }
      catch (Exception) {
        this.AdxServicePwd = string.Empty; // Could not encrypt password
      }

      ftxt.WriteLine("\"UserServicePwd\"=\"" + encPwd + "\"");
      ftxt.WriteLine("\"SIZREQ\"=\"1400\"");
      wKey = "X3WEBHOME";
      wValue = wWHome;
      wValue = wValue.Replace("\\", "\\\\");
      ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
      string odbcToolsDirectory = null;
      // Taken from the runtime component XML, falling back to the solution's default main runtime
      // component. Written as EXE_PWSH further down only when non-empty.
      string powerShellPath = this.XmlComposantRuntime?.SelectSingleNode("/module/runtime.powershell.path")
                                               ?.InnerText;
      if (powerShellPath == null) {
        powerShellPath = this.AdxSolution.DefaultMainRuntimeComponent?.GetStringValue("runtime.powershell.path");
      }

      string wpath = powerShellPath;
      switch (Strings.UCase(this.DbType)) {
        case "ORACLE":
          wKey = "ORACLE_HOME";
          wValue = dbHome;
          wValue = wValue.Replace("\\", "\\\\");
          ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
          wKey = "ORACLE_SID";
          wValue = this.OraSid;
          ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
          wKey = "ORACLE_VER";
          wValue = this.DatabaseMajorVersion.ToString() + string.Empty;
          ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
          wKey = "ORACLE_SVER";
          wValue = this.DatabaseMinorVersion.ToString() + string.Empty;
          ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
          // With BNTiers, LOCAL holds DbLinkODBCName and TNS_ADMIN points to the runtime
          // directory. Without it, LOCAL is empty and no TNS_ADMIN is written.
          if (BNTiers) {
            wKey = "LOCAL";
            wValue = this.DbLinkODBCName;
            ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
            wKey = "TNS_ADMIN";
            wValue = adxDir;
            wValue = wValue.Replace("\\", "\\\\");
            ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
          }
          else {
            wKey = "LOCAL";
            wValue = string.Empty;
            ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
          }

          wKey = "NLS_LANG";
          wValue = "AMERICAN_AMERICA.AL32UTF8";
          ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
          if (BNTiers) {
            wKey = "CONNECTSTR";
            // Server db1, port 1521 and SID X3 would give //db1:1521/X3.
            wValue = "//" + this.DbServer + ":" + OraPort + "/" + OraSid;
            ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
          }

          break;
        case "AZUREPOOL":
        case "SQLSERVER":
          wKey = "SQLS7_OSQL";
          wValue = dbHome.Replace("\\", "\\\\");

          ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
          wKey = "SQLS7_SQLCMD";
          wValue =
            solutionHelper
              .GetOdbcToolsDirectory()
              .Replace("\\", "\\\\");
          ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
          // The tools directory is also kept unescaped for the PATH value built later. That value
          // is hex-encoded and needs no backslash doubling.
          odbcToolsDirectory = solutionHelper.GetOdbcToolsDirectory();

          wKey = "SQLS7_SID";
          wValue = this.SqlBase;
          ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
          wKey = "DATASOURCE";
          wValue = this.DbLinkODBCName;
          ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
          wKey = "SQL_INSTANCE";
          wValue = this.SqlInstance.Replace("\\", "\\\\");
          ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
          wKey = "CONNECTSTR";
          // Joins the instance string and the database name with #, then doubles backslashes when
          // writing. An instance string holding srv\inst with database DB ends up as srv\\inst#DB
          // in the file.
          wValue = solutionHelper.GetSqlInstanceString(this.DbServer, this.SqlInstance, false) + "#" +
                   this.SqlBase;
          ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue.Replace("\\", "\\\\") + "\"");

          // Encryption options are written only when RuntimeSuperiorOrEqualsToR096 holds.
          // GetConnectStrOptions(true) pre-escapes the JSON because WriteRegistryKey does not
          // escape.
          if (solutionHelper.RuntimeSuperiorOrEqualsToR096()) {
            WriteRegistryKey("CONNECTSTR_OPTIONS", GetConnectStrOptions(true), ftxt);
          }

          break;
      }

      if (!string.IsNullOrEmpty(wpath)) {
        wKey = "EXE_PWSH";
        wValue = wpath.Replace("\\", "\\\\");
        ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
      }

      ftxt.WriteLine("\"Port\"=\"" + AdxRuntimePort + "\"");
      ftxt.WriteLine("\"Service\"=\"" + AdxRuntimeName + "\"");
      wKey = "SHELL";
      wValue = wShell.Replace("\\", "\\\\");
      ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
      wKey = "TMPDIR";
      // For example, runtime directory D:\rt becomes D:\\rt\\Tmp in the file.
      wValue = adxDir + "\\Tmp";
      wValue = wValue.Replace("\\", "\\\\");
      ftxt.WriteLine("\"" + wKey + "\"=\"" + wValue + "\"");
      if (RuntimeV6(this.RuntimeVersion)) {
        ftxt.WriteLine("\"STUSIZE\"=\"3\"");
      }

      ftxt.WriteLine("\"PERFCNT\"=\"" + string.Empty + "\"");
      // ADXSDC is written only for a FULL runtime, and only when the configured value, trimmed and
      // upper-cased, is TRUE or ON. A missing key writes nothing.
      string ADXSDCKey = Cfg.GetModuleParameter(CST_MODULE_RUNTIME_USEADXSDC_ENABLED_KEY);
      if (Strings.UCase(AdxRuntimeType) == "FULL" && Cfg.ContainsKey(ADXSDCKey)) {
        var adxsdcVal = Cfg.GetValue(ADXSDCKey).Trim().ToUpper();
        if (adxsdcVal == "TRUE" || adxsdcVal == "ON") {
          ftxt.WriteLine("\"ADXSDC\"=\"" + string.Empty + "\"");
        }
      }

      // ADXNOAR uses the same TRUE/ON test but applies to every runtime type.
      var ADXNOARKey = Cfg.GetModuleParameter(CST_MODULE_RUNTIME_ADXNOAR_ENABLED_KEY);
      if (Cfg.ContainsKey(ADXNOARKey)) {
        var adxnoarVal = Cfg.GetValue(ADXNOARKey).Trim().ToUpper();
        if (adxnoarVal == "TRUE" || adxnoarVal == "ON") {
          ftxt.WriteLine("\"ADXNOAR\"=\"1\"");
        }
      }

      ftxt.WriteLine("\"ADXGEN\"=\"TRUE\"");
      // The bool is upper-cased to TRUE or FALSE, while the two cache flags below use YES or NO.
      ftxt.WriteLine("\"ATX_IND_DISABLED\"=\"" +
                     solutionHelper.GetAtxIndDisabled().ToString().ToUpper() + "\"");
      ftxt.WriteLine("\"FDE_CACHE_DISABLED\"=\"" +
                     (solutionHelper.GetFDECacheDisabled() ? "YES" : "NO") + "\"");
      ftxt.WriteLine("\"ADX_CACHE_ENABLED\"=\"" +
                     (solutionHelper.GetAdxCacheEnabled() ? "YES" : "NO") + "\"");
      // PATH is assembled from these parts: the database folder (bin for Oracle, binn for SQL
      // Server and Azure pool), runtime bin and ebin, the ODBC tools folder when known, runtime
      // lib, and then %PATH%. Example: dbHome C:\ora and runtime D:\rt give
      // C:\ora\bin;D:\rt\bin;D:\rt\ebin;D:\rt\lib;%PATH%. An empty dbHome leaves the database part
      // out.
      StringBuilder sbLibPath = new StringBuilder();
      string dbhPath = dbHome;
      if (!string.IsNullOrEmpty(dbhPath)) {
        switch (this.DbType?.ToUpper()) {
          case "ORACLE":
            dbhPath += "\\bin;";

            break;
          case "AZUREPOOL":
          case "SQLSERVER":
            dbhPath += @"\binn;";

            break;
          default:
            Tra.Error("Unknown database type  " + this.DbType + ". (LibAdm.SetupRegistry)");
            break;
        }
      }

      sbLibPath.Append(dbhPath + AdxRuntimeDir + @"\bin;" + AdxRuntimeDir + @"\ebin;");
      if (!string.IsNullOrEmpty(odbcToolsDirectory)) {
        sbLibPath.Append(odbcToolsDirectory + ";");
      }

      sbLibPath.Append(AdxRuntimeDir + @"\lib;" + "%PATH%");
      wKey = "PATH";
      // hex(2) is the .reg notation for an expandable string, so %PATH% stays literal in the file.
      // ToHex gets the "PATH"= prefix only to size its line wrapping.
      wValue = "hex(2):" + ToHex(sbLibPath.ToString(), "\"" + wKey + "\"=");
      ftxt.WriteLine("\"" + wKey + "\"=" + wValue);
      ftxt.Close();
      // The import result reuses wWindir. The target is Bit64x when HasSqlCmd is true, and
      // Bit321And64 otherwise.
      wWindir = Ctrl.AdxRegistryImport(
        AdxAdmAdxInstall.AdxSadfsqCli,
        ftxt.ToString(),
        solutionHelper.HasSqlCmd()
          ? ModuleCtrl.Architecture.Bit64x
          : ModuleCtrl.Architecture.Bit321And64,
        this.Cfg);
      if (wWindir != Comm.Client.AdxServer.CST_RESPONSE_OK) {
        Tra.Error("Error in distant registry configuration : " + wWindir + ". (LibAdm.SetupRegistry)" +
                  Config.LocalPlatformBr + strOutputLocal + Config.LocalPlatformBr + strErrLocal);
        Tra.Warning("Check if user " + AdxAdmAdxInstall.AdxSadfsqCli.GetUser() + " - " +
                    AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() +
                    " has enough privileges to update registry as a Windows Service.");
        // In local or restricted mode the failure is downgraded. The .reg text is saved as
        // regfile.reg in the remote temp folder unless that file already exists, the user is told
        // to run reg import, and OK is returned.
        if (Config.LocalMode || Config.RestrictedMode) {
          var adxTmp = ((IFSServer)AdxAdmAdxInstall.AdxSadfsqCli).AdxDirTmp;

          wRegfile = adxTmp + "\\regfile.reg";
          if (AdxAdmAdxInstall.AdxSadfsqCli.IsFileExist(wRegfile) != Comm.Client.AdxServer.CST_RESPONSE_OK) {
            AdxAdmAdxInstall.AdxSadfsqCli.PutFile(wRegfile, ftxt.ToString(), Comm.Client.AdxServer.ENCODING_UTF_8);
          }

          Tra.Warning("RestrictedMode: ignore error");
          Tra.Warning("WARNING: Please launch manually this command to import entries in your registry:" +
                      Config.LocalPlatformBr + "reg import " + wRegfile + Config.LocalPlatformBr);
          return Comm.Client.AdxServer.CST_RESPONSE_OK;
        }

        Tra.Warning("Launch the Console in restricted mode if needed: " + Config.LocalPlatformBr +
                    "console.exe -restricted" + Config.LocalPlatformBr);
        // Outside those modes the import's own response goes back to the caller.
        return wWindir;
      }

      Tra.Info("Distant registry configuration finished.");

      return Comm.Client.AdxServer.CST_RESPONSE_OK;
    }

    /// <summary>
    /// Encodes str as the comma-separated byte list of a .reg hex value. Each character's code is
    /// written in lower-case hex, followed by a 00 byte and then a terminator. A null or empty str
    /// returns an empty string with no terminator.
    /// </summary>
    private static string ToHex(string str, string keyName) {
      StringBuilder sb = new StringBuilder();
      if (string.IsNullOrEmpty(str)) {
        return sb.ToString();
      }

      foreach (char c in str.ToCharArray()) {
        // A separator goes before every character but the first. Its 00 is the previous
        // character's high byte.
        if (!string.IsNullOrEmpty(sb.ToString())) {
          sb.Append(",00,");
        }

        int i = Convert.ToInt32(c);
        sb.Append($"{i:x}");
      }

      // Adds the last character's 00 byte and the two-byte null terminator. For example, "A;"
      // becomes 41,00,3b,00,00,00.
      sb.Append(",00,00,00");
      string[] res = sb.ToString().Split(',');
      sb.Clear();
      string s = keyName + "hex(2):";
      StringBuilder line = new StringBuilder(s);
      // Wraps the list so each line, measured with keyName and hex(2): in front, stays under 79
      // characters. A full line ends with a backslash and CRLF, and the next line starts with two
      // spaces.
      for (int i = 0; i < res.Length; i++) {
        string append = res[i] + (i < res.Length - 1 ? "," : string.Empty);
        if ((line.Length + append.Length) < 79) {
          line.Append(append);
        }
        else {
          line.Append("\\\r\n");
          sb.Append(line);
          line = new StringBuilder("  " + append);
        }
      }

      sb.Append(line);
      // Cuts the leading keyName and hex(2): back off, because the caller writes them itself.
      return sb.ToString().Substring(s.Length);
    }

    private static string QuoteCmdArg(string value) {
      // Removes quotes inside the value and then wraps it in quotes for a cmd line, so null
      // becomes "" and a"b becomes "ab".
      return "\"" + (value ?? string.Empty).Replace("\"", string.Empty) + "\"";
    }

    // ------------------- Shared folder --------------------
    private string CreateSharedFolder() {
      Tra.Info("Check application folders on " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName());

      // Type, name and server name come from the runtime component XML when present, else from the
      // solution's default main runtime component. Name and server name only feed the log line.
      var type = this.XmlComposantRuntime?.DocumentElement.Attributes["type"]?.InnerText ??
                 this.AdxSolution.DefaultMainRuntimeComponent.Type;
      var name = this.XmlComposantRuntime?.DocumentElement.Attributes["name"]?.InnerText ??
                 this.AdxSolution.DefaultMainRuntimeComponent.Name;
      var serverName = this.XmlComposantRuntime
                                    ?.SelectSingleNode("/module/component.runtime.servername")
                                    ?.InnerText ??
                       this.AdxSolution.DefaultMainRuntimeComponent.ServerName;

      if (type.Equals("FULL", StringComparison.CurrentCultureIgnoreCase)) {
        Tra.Info($"Runtime '{name}', server {serverName} is a '{type}' type : No 'folders' directory to check.");
        return Comm.Client.AdxServer.CST_RESPONSE_OK;
      }

      // The apachedir check applies only when useapache is exactly the lower-case text true.
      if (this.XmlComposantApplication.SelectSingleNode("/module/application.http.useapache")
                                      ?.InnerText == "true") {
        if (string.IsNullOrEmpty(this.XmlComposantApplication
                                     .SelectSingleNode("/module/application.http.apachedir")
                                     ?.InnerText)) {
          Tra.Error("Error: Parameter 'application.http.apachedir' has no value.");
          return "ERR_CHECK_APACHEDIR";
        }
      }

      string wUncPath = this.XmlComposantApplication.SelectSingleNode("/module/component.application.uncpath")
                            ?.InnerText;
      string wLocalFolder = this.AdxSolution.ComponentApplication.GetStringValue("component.application.path");

      if (string.IsNullOrEmpty(wLocalFolder)) {
        Tra.Error("Error: Parameter 'component.application.path' has no value.");
        return "ERR_CHECK_SHAREDFOLDER";
      }

      string res = Comm.Client.AdxServer.CST_RESPONSE_OK;

      // check local application folder creation (if not a network share)
      if (string.IsNullOrEmpty(wUncPath) ||
          wUncPath.Equals("${network_path.directory.path}", StringComparison.InvariantCultureIgnoreCase)) {
        Tra.Info("Application path: " + wLocalFolder +
                 ". Parameter 'component.application.uncpath' is empty : no UNC path specified. ");
        res = AdxAdmAdxInstall.AdxSadfsqCli.IsFileExist(wLocalFolder);
        if (res != Comm.Client.AdxServer.CST_RESPONSE_OK) {
          Tra.Error($"Error while verifying application path {wLocalFolder} : {res}. (LibAdm.CreateSharedFolder)");
          return "ERR_CHECK_SHAREDFOLDER";
        }
      }

      if (Strings.UCase(this.AdxPlatform) != "UNIX") { // UNIX platform : application link already done
        // Check UNC path
        if (!string.IsNullOrEmpty(wUncPath)) {
          // With a UNC path and no local folder, the parent folder is created when missing and the
          // local path is linked to the UNC path with mklink /D. The mkdir outcome is only logged,
          // on success.
          res = AdxAdmAdxInstall.AdxSadfsqCli.IsFileExistPs1(wLocalFolder);
          if (res != Comm.Client.AdxServer.CST_RESPONSE_OK) {
            Tra.Info("Creating symbolic link to application path " + wLocalFolder + " => " + wUncPath +
                     ". (LibAdm.CreateSharedFolder)");
            // The parent is everything before the last backslash, so D:\apps\folders gives
            // D:\apps. A path whose only backslash is at the start, or that has none, gets no
            // parent.
            string parent = wLocalFolder.LastIndexOf('\\') > 0
              ? wLocalFolder.Substring(0, wLocalFolder.LastIndexOf('\\'))
              : null;
            if (!string.IsNullOrEmpty(parent)) {
              res = AdxAdmAdxInstall.AdxSadfsqCli.IsFileExistPs1(parent);
              if (res != Comm.Client.AdxServer.CST_RESPONSE_OK) {
                res = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd("mkdir " + QuoteCmdArg(parent), out string stdOut, out string err);

                if ((res == Comm.Client.AdxServer.CST_RESPONSE_OK) && string.IsNullOrEmpty(err)) {
                  Tra.Info("Subdirectory  " + parent + " created");
                }
              }
            }

            var cmdmklink = "mklink /D " + QuoteCmdArg(wLocalFolder) + "  " + QuoteCmdArg(wUncPath);
            res = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(cmdmklink, out string stdout, out string stderr);
            Tra.Debug(stdout);
            // Success needs both an OK response and empty stderr output.
            if ((res == Comm.Client.AdxServer.CST_RESPONSE_OK) && string.IsNullOrEmpty(stderr)) {
              Tra.Info("Symbolic link to application path " + wLocalFolder + " => " + wUncPath + " created");
            }
            else {
              Tra.Error("Error while creating Symbolic link to application path " + wLocalFolder + " => " +
                        wUncPath + " created : " + stdout + "  " + stderr);
              Tra.Warning($"Cannot create link {wLocalFolder} on server '{AdxAdmAdxInstall.AdxSadfsqCli.GetHostName()}', as user '{AdxAdmAdxInstall.AdxSadfsqCli.GetUser()}'");
              Tra.Warning($"The command '{cmdmklink}' failed. Please run the command manually or check your configuration and restart the process");
              // For a path with a drive letter, such as X:\folders giving X:, a cmd if exist test
              // on X:\ checks the drive. A does not exist answer adds warnings that every runtime
              // must reach the folder by the same path.
              if (wLocalFolder.IndexOf(":") > 0) {
                var driveName = wLocalFolder.Substring(0, wLocalFolder.IndexOf(":") + 1);
                cmdmklink = "if exist " + QuoteCmdArg(driveName + @"\") + " (     echo exists ) else (     echo does not exist )";
                res = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(cmdmklink, out stdout, out stderr);
                if (res == Comm.Client.AdxServer.CST_RESPONSE_OK && string.IsNullOrEmpty(stderr) &&
                    stdout?.IndexOf("does not exist", StringComparison.InvariantCultureIgnoreCase) >= 0) {
                  Tra.Warning("");
                  Tra.Warning($"The drive '{driveName}' doesn't seem to exist on the host {AdxAdmAdxInstall.AdxSadfsqCli.GetHostName()}.");
                  Tra.Warning($"Each Runtime must use the same path '{wLocalFolder}' to access to the X3 Application folder, with a symbolic link or not.");
                  Tra.Warning("Make sure the network path and the installation path are the same for all Runtimes stations.");
                }
              }

              return "ERR_CREATE_SHAREDFOLDER";
            }
          }
          else {
            Tra.Info("Directory '" + wLocalFolder + "' already exists. No action made. UNC path: " +
                     wUncPath);
            // Here res takes the symbolic-link check's status and is returned as is. A notsymlink
            // answer only raises a warning.
            res = SolutionHelper.IsItSymbolicLinkPath(wLocalFolder, AdxAdmAdxInstall.AdxSadfsqCli, out string message);
            if (res == Comm.Client.AdxServer.CST_RESPONSE_OK &&
                message.Equals("notsymlink", StringComparison.InvariantCultureIgnoreCase)) {
              Tra.Warning("Directory '" + wLocalFolder +
                          "' is NOT a symbolic link but there is a value in UNC path (" + wUncPath +
                          "). Please check if it's coherent.");
            }
          }
        }
        else {
          // Without a UNC path, an existing link's target is read back and stored as
          // component.application.uncpath. A failed check is only logged, because res is reset to
          // OK below.
          res = SolutionHelper.IsItSymbolicLinkPath(wLocalFolder, AdxAdmAdxInstall.AdxSadfsqCli, out string target);
          if (res != Comm.Client.AdxServer.CST_RESPONSE_OK) {
            Tra.Error($"Error while verifying path {wLocalFolder} : {res}. {target} (LibAdm.CreateSharedFolder)");
          }
          else if (target.IndexOf("itssymlink", StringComparison.InvariantCultureIgnoreCase) >= 0) {
            res = SolutionHelper.GetSymbolicLink(wLocalFolder, AdxAdmAdxInstall.AdxSadfsqCli, out target);
            Tra.Info(wLocalFolder + " is a symbolic link to " + target);
            this.AdxSolution.ComponentApplication.SetOrAdd(
              "component.application.uncpath",
              target);
          }
          else {
            Tra.Info(wLocalFolder + " checked.");
          }

          res = Comm.Client.AdxServer.CST_RESPONSE_OK;
        }
      }

      // Reached on every path that did not return early, Unix hosts included, which skip the link
      // handling above.
      this.AdxSolution.UpdateApplicationComponent(this.XmlComposantApplication);

      Tra.Info("Check application folders done");
      return res;
    }
  }
}
