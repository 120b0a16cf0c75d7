/*
 * Handles administration requests for a print server component on a remote Windows host. GetReply
 * sends an ActionEnum verb to one private handler, and each handler returns an XmlDocument reply
 * whose status GetReply passes back in upper case. Handlers read and write two configuration files
 * through ConfigReadWriteHelper: a server config with one entry per profile, and a solutions file
 * with the published solutions per profile. They act on Windows services by sending batch, sc and
 * PowerShell commands through the ISadFsq client. Most changes follow one order: edit the config
 * objects, save them, then stop, uninstall, reinstall or restart the matching services.
 */
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using AdxEditionServerConfigXml = BeldeLix.Console.Comm.AdxEditionServerConfigXml;
using AdxEditionServerSolutionsXml = BeldeLix.Console.Comm.AdxEditionServerSolutionsXml;

namespace BeldeLix.Console.Report.Controller
{
    /// <summary>
    /// Bound to one server description document and one client. Handlers receive the server and
    /// client as parameters, but helpers such as IsServiceExists, Is64BitsVersion,
    /// DeleteProfilFromConfigXml and DelAdxSols read the fields directly. GetReply always passes
    /// the fields, so both refer to the same server.
    /// </summary>
    public class PrintRequestDirectMode
    {
        #region "Public & common commands"

        /// <summary>
        /// Verbs accepted by GetReply. Each value has exactly one case there, and a value added
        /// here without a case makes GetReply throw.
        /// </summary>
        public enum ActionEnum
        {
            GetAdxSols,
            GetServices,
            GetRepository,
            GetConfig,
            StartStopService,
            SetConfig,
            SetAdxSols,
            DelAdxSols,
            ResetComponent,
            RemoveProfile
        }

        #endregion "Public & common commands."

        /// <summary>
        /// Fallback naming values for the Windows service. SetConfig stores them when a profile's
        /// prefix title, prefix name or description is empty. GetServicesFromServerConfig passes
        /// the title and name values as defaults to the config's prefix getters.
        /// </summary>
        public static readonly string DefaultServicePrefixTitle = "Sage_X3_PRINTSERVER_";
        public static readonly string DefaultServicePrefixName = "Safe_X3_SE_V2";
        public static readonly string DefaultServiceDescription = "Sage X3 PrintServer";
        /// <summary>
        /// Port string that SetConfig stores when the request carries no port value.
        /// </summary>
        public static readonly string DefaultServicePORT = "1890";
        /// <summary>
        /// Stored by SetConfig for failed-job status retention when the request leaves that field
        /// empty. GetIntValue returns it only for empty input, so a non-numeric value still yields
        /// -1 and leaves the setting unchanged.
        /// </summary>
        private static int DefaultRetention = 15;

        private readonly XmlDocument _xmlServer;
        private readonly ISadFsq _sadFsqClient;
        private readonly Config _config;
        private readonly ITrace _traceHelper;
        private readonly IText _txtHelper;

        /// <summary>
        /// Keeps the collaborators for all later calls. The text helper is resolved once from the
        /// given config.
        /// </summary>
        public PrintRequestDirectMode(XmlDocument xmlServer, ISadFsq sadFsqClient, Config config, ITrace traceHelper)
        {
            _xmlServer = xmlServer;
            _sadFsqClient = sadFsqClient;
            _config = config;
            _traceHelper = traceHelper;
            _txtHelper = ResourceHelper.GetText(config);
        }

        /// <summary>
        /// Public entry that returns the solutions and profiles listing as an object rather than as
        /// XML. It always allows the config reads to use cached data.
        /// </summary>
        public X3WebadminXml GetAdxSolutions()
        {
            return BuildWebAdminXml(_xmlServer, _sadFsqClient, true);
        }

        /// <summary>
        /// Runs the handler for verb and hands its document back through xmlReply. The return value
        /// is the text of /x3webadmin/reply/status in upper case, or null when that node is
        /// missing. For example, a handler that sets status ok yields "OK". profileId and useCache
        /// are forwarded only to the handlers that take them.
        /// </summary>
        public string GetReply(ActionEnum verb, XmlDocument command, out XmlDocument xmlReply, string profileId, bool useCache)
        {
            XmlDocument objXml = null;
            switch (verb)
            {
                case ActionEnum.GetAdxSols:
                    objXml = GetAdxSols(_xmlServer, command, _sadFsqClient, useCache);
                    break;

                case ActionEnum.GetServices:
                    objXml = GetServicesFromServerConfig(_xmlServer, command, _sadFsqClient, useCache);
                    break;

                case ActionEnum.GetRepository:
                    objXml = GetRepository(_xmlServer, _sadFsqClient, profileId, useCache);
                    break;

                case ActionEnum.GetConfig:
                    objXml = GetConfig(_xmlServer, _sadFsqClient, profileId, useCache);
                    break;

                case ActionEnum.StartStopService:
                    objXml = StartStopService(_xmlServer, command);
                    break;

                case ActionEnum.SetConfig:
                    objXml = SetConfig(_xmlServer, _sadFsqClient, command, profileId, useCache);
                    break;

                case ActionEnum.SetAdxSols:
                    objXml = SetAdxSols(_xmlServer, _sadFsqClient, command, useCache);
                    break;

                case ActionEnum.DelAdxSols:
                    objXml = DelAdxSols(_xmlServer, _sadFsqClient, command, useCache);
                    break;

                case ActionEnum.ResetComponent:
                    objXml = ResetComponent(_xmlServer, _sadFsqClient, command, profileId);
                    break;

                case ActionEnum.RemoveProfile:
                    objXml = RemoveProfile(_xmlServer, _sadFsqClient, command);
                    break;

                // Reached only for an ActionEnum value that has no case above; the reply stays
                // unset because the exception leaves the method first.
                default:
                    throw (new Exception(string.Format("Action {0} not implemented.", verb)));
            }

            xmlReply = objXml;
            return objXml.SelectSingleNode("/x3webadmin/reply/status")?.InnerText?.ToUpper();
        }

        #region "GetServices"

        /// <summary>
        /// Builds one service entry per profile in the server config, in config order. Names are
        /// prefix plus profile id: with prefix name PRE_ and profile P1, the service id is PRE_P1.
        /// Each entry gets the port, the user, the description copied into all three label
        /// languages, the profile caption as info, and a live run state. The run state costs one
        /// remote PowerShell call per profile.
        /// </summary>
        private XmlDocument GetServicesFromServerConfig(XmlDocument xmlServer, XmlDocument command, ISadFsq sadFsqClient, bool useCache)
        {
            var startOfMethod = DateTime.Now;
            var webAdmin = new X3WebadminXml();

            var serverConfig = ConfigReadWriteHelper.ReadServerConfig(xmlServer, sadFsqClient, useCache);
            foreach (var profile in serverConfig.AdxSrvImp.Config)
            {
                var serviceFullName = serverConfig.AdxSrvImp.GetPrefixTitle(profile.Id, DefaultServicePrefixTitle) + profile.Id;
                var serviceName = serverConfig.AdxSrvImp.GetPrefixName(profile.Id, DefaultServicePrefixName) + profile.Id;
                // The short name filters Get-Service, and the full name is the text searched for
                // in the output.
                var winServiceStatus = GetWinServiceStatus(serviceName, serviceFullName);
                var servicesXml = new ServicesXml()
                {
                    Id = serviceName,
                    FullName = serviceFullName,
                    ProfileId = profile.Id,
                    State = new StateXml()
                };
                servicesXml.Port = serverConfig.AdxSrvImp.GetPort(profile.Id);
                servicesXml.User = serverConfig.AdxSrvImp.GetUser(profile.Id);

                // The same status word serves as both the state code and its info text.
                servicesXml.State.Status = winServiceStatus;
                servicesXml.State.Info.Value = winServiceStatus;
                servicesXml.Label.Eng = serverConfig.AdxSrvImp.GetDescription(profile.Id);
                servicesXml.Label.Fra = serverConfig.AdxSrvImp.GetDescription(profile.Id);
                servicesXml.Label.Spa = serverConfig.AdxSrvImp.GetDescription(profile.Id);

                servicesXml.Info.Eng = profile.Cap;
                servicesXml.Info.Fra = profile.Cap;
                servicesXml.Info.Spa = profile.Cap;

                webAdmin.Reply.Data.AddService(servicesXml);
            }
            // The elapsed time covers reading the config and every remote status query made in the
            // loop.
            var elapsedTimeOfMethod = DateTime.Now.Subtract(startOfMethod);
            webAdmin.Reply.SetStartDateTime(startOfMethod);
            webAdmin.Reply.ElapsedTime = elapsedTimeOfMethod;
            webAdmin.Reply.Status = "ok";
            // The data id lets the caller tell which request this reply answers.
            webAdmin.Reply.Data.Id = "getservices";

            return ConfigReadWriteHelper.SerializeToXml(webAdmin);
        }

        /// <summary>
        /// Maps a remote PowerShell query to one of three words. It returns unknow when the call
        /// fails or writes to the error stream, run when the output contains the display name, and
        /// stop otherwise. The filter keeps only a running service with exactly this name, so an
        /// empty output gives stop whether the service is stopped or missing.
        /// </summary>
        private string GetWinServiceStatus(string serviceName, string serviceDisplayName)
        {
            string sResponse, sError;
            string winServiceStatus = null;

            // Single quotes are doubled because the name sits inside a PowerShell single-quoted
            // literal, where '' stands for one quote. A null name becomes an empty literal.
            winServiceStatus = _sadFsqClient.RunPsScriptCommand("Get-Service | Where-Object {($_.Name -eq '" + (serviceName ?? string.Empty).Replace("'", "''") + "') -and ($_.Status -eq 'Running')}", out sResponse, out sError);

            if (winServiceStatus != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(sError?.Trim()))
            {
                winServiceStatus = "unknow";
            }
            else if (!string.IsNullOrEmpty(sResponse) && sResponse.IndexOf(serviceDisplayName) >= 0)
            {
                // Get-Service prints a DisplayName column, so finding the display name in the
                // output marks the filtered service as running.
                winServiceStatus = "run";
            }
            else
            {
                winServiceStatus = "stop";
            }
            return winServiceStatus;
        }

        #endregion "GetServices"

        #region "StartStopService"

        /// <summary>
        /// Single-service wrappers over the list overload. Start always reports errors, stop lets
        /// the caller choose, and the int overload takes the mode code directly and always reports
        /// errors.
        /// </summary>
        private string WinServiceStart(string serviceName, string optionParameters, ISadFsq sadFsqClient)
        {
            return WinServiceStartStop(new List<string>() { serviceName }, 1, optionParameters, sadFsqClient, true);
        }

        private string WinServiceStop(string serviceName, string optionParameters, ISadFsq sadFsqClient, bool showError)
        {
            return WinServiceStartStop(new List<string>() { serviceName }, 0, optionParameters, sadFsqClient, showError);
        }

        private string WinServiceStartStop(string serviceName, int startOrStop, string optionParameters, ISadFsq sadFsqClient)
        {
            return WinServiceStartStop(new List<string> { serviceName }, startOrStop, optionParameters, sadFsqClient, true);
        }

        /// <summary>
        /// Builds one batch script of net stop and net start lines for all names and runs it in a
        /// single RunDosCmd call. Mode 1 starts each service, mode 3 stops and then starts each
        /// one, and any other value stops them. Returns the client's OK constant on success, or NOK
        /// when the input is refused or the run fails. A failure is traced as a warning, as an
        /// error with a manual-launch guide, or only at debug level, depending on displayError and
        /// the error text.
        /// </summary>
        private string WinServiceStartStop(List<string> serviceNames, int startOrStop, string optionParameters, ISadFsq sadFsqClient, bool displayError)
        {
            // startOrStop can be 0:stop, 1:start, 3:stopstart
            string sMessage;

            switch (startOrStop)
            {
                case 1:
                    sMessage = "Starting service(s) ";
                    break;

                case 3:
                    sMessage = "Stop & Start service(s) ";
                    break;

                default:
                    sMessage = "Stopping service(s) ";
                    break;
            }

            // The log line is written before validation, so refused names still appear in the
            // trace.
            sMessage = sMessage + " " + string.Join(", ", serviceNames) + " " + (!string.IsNullOrEmpty(optionParameters) ? optionParameters : string.Empty) + ", server " + sadFsqClient.GetHostName();
            _traceHelper.Info(sMessage);

            // Names and options are placed inside batch lines. A value holding a quote, &, |, <,
            // >, ^, % or a line break is therefore refused before any command is built.
            if (serviceNames.Any(HasBatchMetaChars) || HasBatchMetaChars(optionParameters))
            {
                _traceHelper.Error(string.Format("WinServiceStartStop( {0}, {1}, {2} ) failed : invalid characters in service name or parameters", string.Join(", ", serviceNames), startOrStop, optionParameters));
                return AdxServer.CST_RESPONSE_NOK;
            }

            var tmpFileBatch = string.Empty;
            // Example for mode 3 with names A and B and no options: the script is net stop "A",
            // net start "A", net stop "B", net start "B", each line ending in CR LF. Each service
            // is restarted before the next one is touched.
            if (startOrStop == 3)
            {
                // stop/start = restart
                foreach (var serviceName in serviceNames)
                {
                    tmpFileBatch = tmpFileBatch + "net stop \"" + serviceName + "\" " + (!string.IsNullOrEmpty(optionParameters) ? optionParameters : string.Empty) + " \r\n";
                    tmpFileBatch = tmpFileBatch + "net start \"" + serviceName + "\" " + (!string.IsNullOrEmpty(optionParameters) ? optionParameters : string.Empty) + " \r\n";
                }
            }
            else
            {
                foreach (var serviceName in serviceNames)
                {
                    tmpFileBatch = tmpFileBatch + "net " + (startOrStop == 1 ? "start" : "stop") + " \"" + serviceName + "\" " + (!string.IsNullOrEmpty(optionParameters) ? optionParameters : string.Empty) + " \r\n";
                }
            }

            string sResponse, sError;
            // Output on the error stream counts as failure even when the call itself returns OK.
            var response = sadFsqClient.RunDosCmd(tmpFileBatch, out sResponse, out sError);

            if (response != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(sError?.Trim()))
            {
                var errorMessage = string.Format("WinServiceStartStop( {0}, {1}, {2} ) failed : {3}", string.Join(", ", serviceNames), startOrStop, optionParameters, sError);

                if (displayError)
                {
                    // The message always begins with the method prefix, so a match can never sit
                    // at position zero. The greater-than-zero test therefore finds the phrase
                    // whenever it is present.
                    if (errorMessage.IndexOf("already been started", StringComparison.InvariantCultureIgnoreCase) > 0)
                    {
                        // Service is already running, treat it as warning
                        _traceHelper.Warning(errorMessage);
                    }
                    else
                    {
                        _traceHelper.Error(errorMessage);

                        // Service failed, display more details in case the user wants to launch it manually
                        var serverConfigPath = _xmlServer?.DocumentElement.SelectSingleNode("./configpath")?.InnerText;
                        var userText = "Please connect to your host " + sadFsqClient.GetHostName() + ", " + Config.LocalPlatformBr;
                        userText += "open a 'Prompt command' as administator and " + Config.LocalPlatformBr;
                        userText += "execute the following command to launch the PrintServer manually to analyze the error: " + Config.LocalPlatformBr;
                        if (!string.IsNullOrEmpty(serverConfigPath))
                        {
                            userText += "cd " + serverConfigPath + Config.LocalPlatformBr;
                        }

                        userText += "AdxSrvImp.exe /verbose /d /noservice " + Config.LocalPlatformBr;
                        userText += Config.LocalPlatformBr;
                        userText += "The returned message is meant to guide you for solving the problem " + Config.LocalPlatformBr;
                        userText += Config.LocalPlatformBr;
                        userText += " For messages related to driver and data source ODBC : " + Config.LocalPlatformBr;
                        if (Is64BitsVersion())
                        {
                            userText += "\"Open the ODBC Data Source Administrator (64-bit) and check the ‘User DSN’, ‘System DSN’, ‘Drivers’ tabs to locate the cause of the error”. " + Config.LocalPlatformBr;
                            userText += "These elements are listed in Windows registry under  HKEY_LOCAL_MACHINE\\SOFTWARE\\ODBC\\ODBC.INI " + Config.LocalPlatformBr;
                        }
                        else
                        {
                            userText += "\"Open the ODBC Data Source Administrator (32-bit) and check the ‘User DSN’, ‘System DSN’, ‘Drivers’ tabs to locate the cause of the error”. " + Config.LocalPlatformBr;
                            userText += "These elements are listed in Windows registry under  HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\ODBC\\ODBC.INI " + Config.LocalPlatformBr;
                        }
                        userText += "For Oracle database: check the ‘tnsnames.ora’ file located in instant client driver and verify information of HOST, POST and SERVICE_NAME. " + Config.LocalPlatformBr;
                        userText += "Check also the Advanced system settings; if an environment variable named TNS_ADMIN exists, you need to remove it to avoid conflict with the user variable. " + Config.LocalPlatformBr;
                        _traceHelper.Warning(userText);
                    }
                }
                else
                {
                    _traceHelper.Debug(errorMessage);
                }
                // Every failure path, whether traced as a warning, an error or debug, returns NOK.
                response = AdxServer.CST_RESPONSE_NOK;
            }
            else
            {
                // Any mode other than 0 is reported as started; for mode 3 the last command for
                // each name was a start.
                sMessage = "Service(s) " + string.Join(", ", serviceNames) + " " + ((startOrStop == 0) ? "stopped" : "started") + ", server " + sadFsqClient.GetHostName();
                _traceHelper.Info(sMessage);
            }

            return response;
        }

        /// <summary>
        /// True only for a non-empty value that contains at least one listed character. Null and
        /// empty values pass.
        /// </summary>
        private static bool HasBatchMetaChars(string value)
        {
            return !string.IsNullOrEmpty(value) && value.IndexOfAny(new[] { '"', '&', '|', '<', '>', '^', '%', '\r', '\n' }) >= 0;
        }

        /// <summary>
        /// Reads the component version from the server document and strips it to digits and
        /// separators. ReportCtrl then decides the threshold. A missing version or a missing
        /// document yields false, which selects the 32-bit ODBC paths.
        /// </summary>
        private bool Is64BitsVersion()
        {
            var isPrintServer64bits = false;
            var remoteVersion = _xmlServer?.DocumentElement.SelectSingleNode("module/component.report.version")?.InnerText;

            if (!string.IsNullOrEmpty(remoteVersion))
            {
                remoteVersion = ParseHelper.KeepDigitsAndSeparators(remoteVersion);
                isPrintServer64bits = ReportCtrl.IsPrintServerVersion231OrSup(remoteVersion);
            }

            return isPrintServer64bits;
        }

        /// <summary>
        /// Removes the Windows service by running the tools helper from the configured path with
        /// /uninstsvc and the upper-cased name. It needs a configpath node in the server document;
        /// without one SelectSingleNode returns null and the InnerText access throws. Returns the
        /// client status unchanged, and traces an error when the status is not OK or the error
        /// stream is not empty.
        /// </summary>
        private string UninstallPrintServer(string serviceShortName, XmlDocument xmlServer)
        {
            _traceHelper.Info("Deleting service " + Strings.UCase(serviceShortName) + " ...");
            string adxwinsys = xmlServer.DocumentElement.SelectSingleNode("./configpath").InnerText + "\\tools\\AdxWinSys.exe";
            string cmd = adxwinsys
                       + " /uninstsvc \"-name:" + Strings.UCase(serviceShortName) + "\"";
            string result = _sadFsqClient.RunCmd(cmd, out string sResponse, out string sError);
            if (result != AdxServer.CST_RESPONSE_OK || sError != string.Empty)
            {
                _traceHelper.Error("Error while deleting " + Strings.UCase(serviceShortName) + " service : " + result + ". (LibAdm.UninstallPrintServer)" + Config.LocalPlatformBr + sError);
            }
            else
            {
                _traceHelper.Info("Service " + Strings.UCase(serviceShortName) + " deleted, server " + ConfigReadWriteHelper.GetServerName(xmlServer));
            }
            return result;
        }

        /// <summary>
        /// Registers the server executable as an automatic Windows service for one profile, then
        /// sets its recovery actions in the same command. The executable runs with /cfg set to the
        /// profile id, plus /noodbc in safe mode. SetConfig passes the password already hex-encoded
        /// for the -xpasswdx argument. Returns the client status, NOK when a checked value holds
        /// batch metacharacters, or WNG_CREATE_SERVICE when the error markers appear in local or
        /// restricted mode.
        /// </summary>
        private string InstallPrintServer(string serviceFullName, string serviceShortName, string serviceDescription, string profileId, string serviceUser, string servicePasswd, bool safeMode, XmlDocument xmlServer)
        {
            _traceHelper.Info("Installing service " + Strings.UCase(serviceFullName) + " / " + Strings.UCase(serviceShortName) + ". Running user: " + (string.IsNullOrEmpty(serviceUser) ? "empty (Local System account)" : serviceUser) + ", server " + ConfigReadWriteHelper.GetServerName(xmlServer) + " ...");
            string serverConfigPath = xmlServer.DocumentElement.SelectSingleNode("./configpath").InnerText;
            string adxwinsys = serverConfigPath + "\\tools\\AdxWinSys.exe";
            string adxsrvimp = serverConfigPath + "\\AdxSrvImp.exe  /cfg:" + profileId;

            if (safeMode)
            {
                adxsrvimp += " /noodbc";
            }
            // This check runs after the executable arguments are composed but before the install
            // command is built or sent.
            if (HasBatchMetaChars(serviceFullName) || HasBatchMetaChars(serviceShortName) || HasBatchMetaChars(serviceDescription) || HasBatchMetaChars(profileId) || HasBatchMetaChars(serviceUser))
            {
                _traceHelper.Error("Error while installing " + Strings.UCase(serviceFullName) + " service : invalid characters in service name, description or user. (LibAdm.InstallPrintServer)");
                return AdxServer.CST_RESPONSE_NOK;
            }
            string cmd = adxwinsys
                         + " /instsvc \"-name:" + Strings.UCase(serviceShortName) + "\""
                         + "  \"-cmd:" + adxsrvimp + "\""
                         + " -auto "
                         + "  \"-dispname:" + serviceFullName + "\""
                         + "  \"-desc:" + serviceDescription + "\""
                         + " \"-usr:" + serviceUser + "\""
                         + " \"-xpasswdx:" + servicePasswd + "\"";

            //Windows recovery properties configuration for X3 services
            int resetAfterFailure = 60000;
            _traceHelper.Info(string.Format("Configure service '{0}' for recovery. Restart delay after failure: {1}", Strings.UCase(serviceShortName), resetAfterFailure));
            // sc failure gets an action list of restart, restart, then none, each with a delay in
            // milliseconds. With 60000 the service restarts one minute after its first and second
            // failures, and stays stopped after any later failure.
            cmd += Environment.NewLine + string.Format("sc failure {0} reset=0 actions=restart/{1}/restart/{2}/none/0", Strings.UCase(serviceShortName), resetAfterFailure, resetAfterFailure);

            // The install line and the sc line are sent to RunCmd as one string, separated by
            // Environment.NewLine.
            string result = _sadFsqClient.RunCmd(cmd, out _, out string sError);
            if (result != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(sError))
            {
                _traceHelper.Error("Error while installing " + Strings.UCase(serviceFullName) + " service, server " + ConfigReadWriteHelper.GetServerName(xmlServer) + " : " + result + ". (LibAdm.InstallPrintServer)" + Config.LocalPlatformBr + sError);
                // The privilege hints appear only when the error text holds both the numeric
                // marker and the Service Control Manager phrase.
                if (sError.IndexOf("-361") > 0 && sError.IndexOf("Service Control Manager") > 0)
                {
                    _traceHelper.Warning("Check if user " + _sadFsqClient.GetUser() + " - " + _sadFsqClient.GetHostName() + " has enough privileges to update registry as a Windows Service and " + adxwinsys + " program.");

                    // In local or restricted mode the failure becomes a warning, and the user gets
                    // commands to delete, install and start the service by hand.
                    if (Config.LocalMode || Config.RestrictedMode)
                    {
                        _traceHelper.Warning("RestrictedMode: ignore error");

                        var cmdDelete = adxwinsys
                               + " /uninstsvc \"-name:" + Strings.UCase(serviceShortName) + "\"";

                        var txt = Config.LocalPlatformBr + Config.LocalPlatformBr;
                        txt += cmdDelete + Config.LocalPlatformBr;
                        // The manual command swaps the encoded -xpasswdx argument for a -passwd
                        // placeholder, so the encoded password is not written into this warning.
                        txt += cmd.Replace("-xpasswdx:" + servicePasswd, "-passwd:ENTER_THE_ACCOUNT_PASSWORD");
                        txt += Config.LocalPlatformBr;
                        txt += "net start " + Strings.UCase(serviceShortName) + Config.LocalPlatformBr + Config.LocalPlatformBr;
                        _traceHelper.Warning("WARNING: Please launch manually this command to install the service: " + txt + " " + Config.LocalPlatformBr);
                        // A separate status string, returned in place of the client status, marks
                        // an install left to the user.
                        return "WNG_CREATE_SERVICE";
                    }
                    else
                    {
                        // Outside local and restricted mode the error stands, and the method
                        // returns the failed client status below.
                        _traceHelper.Warning("Launch the Console in restricted mode if needed: " + Config.LocalPlatformBr + "console.exe -restricted" + Config.LocalPlatformBr);
                    }
                }
            }
            else
            {
                _traceHelper.Info("Service installation " + Strings.UCase(serviceFullName) + " / " + Strings.UCase(serviceShortName) + ", server " + ConfigReadWriteHelper.GetServerName(xmlServer) + " ok.");
                _traceHelper.Info("Service " + Strings.UCase(serviceFullName) + " / " + Strings.UCase(serviceShortName) + " running with SafeMode option(s) '" + adxsrvimp + "'");
            }
            return result;
        }

        #endregion "StartStopService"

        #region "GetRepository"

        /// <summary>
        /// Returns the profile's key/value settings as child elements of reply/data. Each element
        /// is named by its trimmed key and holds its value as text. The reply skeleton is
        /// serialized first and then extended; a key that is not a valid XML name makes
        /// CreateElement throw. Throws when the profile has no settings in the config file.
        /// </summary>
        private static XmlDocument GetConfig(XmlDocument xmlServer, ISadFsq sadFsqClient, string profileId, bool useCache)
        {
            var startOfMethod = DateTime.Now;
            var getServerConfigIni = ConfigReadWriteHelper.GetAdxEditionServerConfigIni(xmlServer, sadFsqClient, profileId, useCache);
            if (getServerConfigIni == null)
            {
                throw (new Exception("Config error : " + profileId + " not found in file " + ConfigReadWriteHelper.GetAdxEditionServerConfigFilename(xmlServer) + "."));
            }
            var webadminXml = new X3WebadminXml();
            var dataValuesString = string.Empty;
            webadminXml.Reply.Data.TextValue = dataValuesString;
            webadminXml.Reply.Data.Id = "getconfig";
            var elapsedTimeOfMethod = DateTime.Now.Subtract(startOfMethod);
            webadminXml.Reply.SetStartDateTime(startOfMethod);
            webadminXml.Reply.ElapsedTime = elapsedTimeOfMethod;
            webadminXml.Reply.Status = "ok";
            var getResponseXml = ConfigReadWriteHelper.SerializeToXml(webadminXml);
            var replyData = getResponseXml.SelectSingleNode("x3webadmin/reply/data");
            foreach (var kvp in getServerConfigIni)
            {
                var elem = getResponseXml.CreateElement(kvp.Key.Trim());
                elem.InnerText = kvp.Value;
                replyData.AppendChild(elem);
            }
            return getResponseXml;
        }

        /// <summary>
        /// Describes the configurable parameters: the datatypes, then the category tree, then one
        /// parameter per field. Each parameter's initial value comes from the profile's current
        /// settings. The repository and datatype files are read through the helper, so useCache
        /// also controls whether those definitions may come from cache.
        /// </summary>
        private XmlDocument GetRepository(XmlDocument xmlServer, ISadFsq sadFsqClient, string profileId, bool useCache)
        {
            var startOfMethod = DateTime.Now;

            // Get config profile
            var getServerConfigIni = ConfigReadWriteHelper.GetAdxEditionServerConfigIni(xmlServer, sadFsqClient, profileId, useCache);

            var repository = ConfigReadWriteHelper.ReadXRepository(xmlServer, sadFsqClient, useCache);
            var datatypes = ConfigReadWriteHelper.ReadXRepositoryDatatypes(xmlServer, sadFsqClient, useCache);

            var webAdmin = new X3WebadminXml();

            // Datatypes are added in file order. BuildDatatype never returns null, so every
            // datatype is added.
            foreach (var datatypeItem in datatypes.Datatypes.datatype)
            {
                var datatype = BuildDatatype(datatypeItem);
                if (datatype != null)
                {
                    webAdmin.Reply.Data.AddDatatypes(datatype);
                }
            }

            // Categories are read to two levels. Each top category and each of its subcategories
            // becomes a CategoryXml entry, and only fields under subcategories become parameters.
            // Fields placed directly under a top category are not read.
            foreach (var categoryItem in repository.Repository.Fields.Category)
            {
                var categoryXml = BuildCategory(categoryItem, null);
                webAdmin.Reply.Data.AddCategory(categoryXml);
                if (categoryItem.Category != null)
                {
                    foreach (var subitem in categoryItem.Category)
                    {
                        var subCategoryXml = BuildCategory(categoryItem, subitem);
                        categoryXml.Category.Add(subCategoryXml);
                        if (subitem.Field != null)
                        {
                            foreach (var field in subitem.Field)
                            {
                                // Example: field Size in subcategory Log of category General gets
                                // the id General.Log.Size, which is also the key looked up in the
                                // profile settings.
                                string fieldId = categoryItem.Name + "." + subitem.Name + "." + field.Name;
                                var param = BuildFieldParameter(getServerConfigIni, field, fieldId);
                                webAdmin.Reply.Data.AddParam(param);
                            }
                        }
                    }
                }
            }
            webAdmin.Reply.Data.Id = "getrepository";
            var elapsedTimeOfMethod = DateTime.Now.Subtract(startOfMethod);
            webAdmin.Reply.SetStartDateTime(startOfMethod);
            webAdmin.Reply.ElapsedTime = elapsedTimeOfMethod;
            webAdmin.Reply.Status = "ok";
            return ConfigReadWriteHelper.SerializeToXml(webAdmin);
        }

        /// <summary>
        /// Copies the datatype's scalar attributes and its options. A missing option list becomes
        /// an empty one, so option is never null after this call.
        /// </summary>
        private static DatatypeXml BuildDatatype(XRepositoryDatatypesXml.Datatype datatypeItem)
        {
            var datatypeXml = new DatatypeXml()
            {
                Format = datatypeItem.Format,
                Id = datatypeItem.Id,
                Type = datatypeItem.Type,
                Max = datatypeItem.Max,
                Min = datatypeItem.Min,
            };
            datatypeXml.option = new List<Option>();

            if (datatypeItem.option != null)
            {
                foreach (var option in datatypeItem.option)
                {
                    datatypeXml.option.Add(new Option(option.Eng, option.Fra, option.Spa, option.Value));
                }
            }
            return datatypeXml;
        }

        /// <summary>
        /// With subitem null, builds a level-1 entry named and identified by the parent. Otherwise
        /// it builds a level-2 entry named by the subitem with the id parent.sub; for example,
        /// General and Log give General.Log. Labels and infos in six languages come from the item
        /// being described and stay null when that item has none.
        /// </summary>
        private static CategoryXml BuildCategory(XRepositoryXml.CategoryCategory parentItem, XRepositoryXml.CategoryCategory subitem)
        {
            var categoryId = (subitem == null ? parentItem.Name : parentItem.Name + "." + subitem.Name);

            var categoryXml = new CategoryXml()
            {
                Id = categoryId
            };

            categoryXml.Level = subitem == null ? 1 : 2;
            categoryXml.Name = subitem == null ? parentItem.Name : subitem.Name;

            var item = subitem == null ? parentItem : subitem;

            categoryXml.Label.Eng = item.Labels?.Eng;
            categoryXml.Label.Fra = item.Labels?.Fra;
            categoryXml.Label.Spa = item.Labels?.Spa;
            categoryXml.Label.Por = item.Labels?.Por;
            categoryXml.Label.Ita = item.Labels?.Ita;
            categoryXml.Label.Pol = item.Labels?.Pol;

            categoryXml.Info.Eng = item.Infos?.Eng;
            categoryXml.Info.Fra = item.Infos?.Fra;
            categoryXml.Info.Spa = item.Infos?.Spa;
            categoryXml.Info.Por = item.Infos?.Por;
            categoryXml.Info.Ita = item.Infos?.Ita;
            categoryXml.Info.Pol = item.Infos?.Pol;
            return categoryXml;
        }

        /// <summary>
        /// Maps a repository field to a parameter. It is locked when control is exactly "locked",
        /// the init flags follow initBy "install" or "console", and it is never optional. ValueInit
        /// is the profile setting stored under fieldId, or empty when the key is missing. All
        /// comparisons are case-sensitive.
        /// </summary>
        private static ParamXml BuildFieldParameter(Dictionary<string, string> getServerConfigIni, XRepositoryXml.Field field, string fieldId)
        {
            var paramXml = new ParamXml
            {
                Id = fieldId,
                Type = field.Type,
                Locked = (field.Control == "locked"),
                Optional = false,
                Expert = field.Expert,
                InitByInstall = (field.InitBy == "install"),
                InitByConsole = (field.InitBy == "console"),
                ValueInit = getServerConfigIni.ContainsKey(fieldId) ? getServerConfigIni[fieldId] : string.Empty,

                Label =
                {
                    Eng = field.Labels?.Eng,
                    Fra = field.Labels?.Fra,
                    Spa = field.Labels?.Spa,
                    Por = field.Labels?.Por,
                    Ita = field.Labels?.Ita,
                    Pol = field.Labels?.Pol
                },
                Info =
                {
                    Eng = field.Infos?.Eng,
                    Fra = field.Infos?.Fra,
                    Spa = field.Infos?.Spa,
                    Por = field.Infos?.Por,
                    Ita = field.Infos?.Ita,
                    Pol = field.Infos?.Pol
                }
            };

            return paramXml;
        }

        #endregion "GetRepository"

        #region "GetAdxSolutions"

        /// <summary>
        /// Serializes the listing built by BuildWebAdminXml into the reply document.
        /// </summary>
        private XmlDocument GetAdxSols(XmlDocument xmlServer, XmlDocument command, ISadFsq sadFsqClient, bool useCache = true)
        {
            return ConfigReadWriteHelper.SerializeToXml(BuildWebAdminXml(xmlServer, sadFsqClient, useCache));
        }

        /// <summary>
        /// Collects the published solutions from the solutions file, then one profile entry per
        /// server config profile. A missing solutions file is only traced as an error, so the reply
        /// still lists the profiles and still reports ok.
        /// </summary>
        private X3WebadminXml BuildWebAdminXml(XmlDocument xmlServer, ISadFsq sadFsqClient, bool useCache)
        {
            var startOfMethod = DateTime.Now;
            var webAdmin = new X3WebadminXml();

            var solutionConfig = ConfigReadWriteHelper.ReadServerSolutions(xmlServer, sadFsqClient, useCache);
            if (solutionConfig == null)
            {
                _traceHelper.Error("GetAdxSols() - Please check your configuration, server " + ConfigReadWriteHelper.GetServerName(xmlServer) + ".");
            }
            else
            {
                foreach (var profile in solutionConfig.Lornetro.Profile)
                {
                    BuildProfileGetAdxSols(profile, webAdmin);
                }
            }

            var profileConfig = ConfigReadWriteHelper.ReadServerConfig(xmlServer, sadFsqClient, useCache);

            foreach (var profile in profileConfig.AdxSrvImp.Config)
            {
                var profileXml = new ProfileXml
                {
                    Id = profile.Id,
                    Cap = profile.Cap
                };
                webAdmin.Reply.Data.AddProfile(profileXml);
            }

            var elapsedTimeOfMethod = DateTime.Now.Subtract(startOfMethod);
            webAdmin.Reply.SetStartDateTime(startOfMethod);
            webAdmin.Reply.ElapsedTime = elapsedTimeOfMethod;
            webAdmin.Reply.Status = "ok";
            return webAdmin;
        }

        /// <summary>
        /// Adds one SolutionXml per solution of the profile, tagged with the profile id and product
        /// ADX. A null profile or one without solution groups adds nothing. For each application
        /// entry it passes a dossier for the folder and a connection to the Add...IfNotExist
        /// methods. The data id is set only once a solution has been added.
        /// </summary>
        private void BuildProfileGetAdxSols(AdxEditionServerSolutionsXml.Profile profile, X3WebadminXml webAdmin)
        {
            if (profile != null && profile.Grpsols != null)
            {
                foreach (var sol in profile.Grpsols.Sol)
                {
                    var solutionXml = new SolutionXml
                    {
                        Id = sol.Id,
                        Multimain = sol.Multimain,
                        Product = "ADX",
                        Profile = profile.Id
                    };

                    if (sol.Grpapps != null)
                    {
                        foreach (var group in sol.Grpapps.App)
                        {
                            var dossierXml = new DossierXml
                            {
                                Id = group.Folder
                            };
                            solutionXml.AddDossierIfNotExist(dossierXml);

                            var connection = new ConnexionXml
                            {
                                Applisrv = (string.IsNullOrEmpty(group.Type) || group.Type == "MAIN") ? "yes" : "no",
                            };

                            // Host, port, credentials and type are filled only when the solution
                            // has connection settings. When the entry has no id, the solution id
                            // is used instead.
                            if (sol.Adxcnx != null)
                            {
                                connection.Id = group.Id;
                                connection.Host.Id = group.Host;
                                connection.Port.Id = group.Port;
                                connection.User = sol.Adxcnx.Usr;
                                connection.Pass = sol.Adxcnx.Psswd;
                                if (string.IsNullOrEmpty(connection.Id))
                                {
                                    connection.Id = sol.Id;
                                }
                                connection.Type = group.Type;
                            }
                            solutionXml.AddConnexionIfNotExist(connection);
                        }
                    }

                    // ODBC details are copied field by field when present; otherwise Odbc keeps
                    // the values it was created with.
                    if (sol.Odbc != null)
                    {
                        solutionXml.Odbc.Base = sol.Odbc.Base;
                        solutionXml.Odbc.Db = sol.Odbc.Db;
                        solutionXml.Odbc.Driver = sol.Odbc.Driver;
                        solutionXml.Odbc.OdbcEncrypt = sol.Odbc.OdbcEncrypt;
                        solutionXml.Odbc.TrustServerCertificate = sol.Odbc.TrustServerCertificate;
                        solutionXml.Odbc.Internalhost = sol.Odbc.Internalhost;
                        solutionXml.Odbc.Host = sol.Odbc.Host;
                        solutionXml.Odbc.HostnamePublic = sol.Odbc.Hostnamepublic;

                        solutionXml.Odbc.Id = sol.Odbc.Id;
                        solutionXml.Odbc.Instance = sol.Odbc.Instance;
                        solutionXml.Odbc.Port = sol.Odbc.Port;
                        solutionXml.Odbc.PortPublic = sol.Odbc.PortPublic;
                    }

                    webAdmin.Reply.Data.Id = "getadxsols";
                    webAdmin.Reply.Data.AddSolution(solutionXml);
                }
            }
        }

        #endregion "GetAdxSolutions"

        /// <summary>
        /// Reads the request id as the verb, and the id and params of the first service node.
        /// "start" in any case maps to mode 1, and every other verb maps to stop. With an empty
        /// verb or service id nothing runs and the reply reports ok. The client result is
        /// lowercased, so OK becomes ok.
        /// </summary>
        private XmlDocument StartStopService(XmlDocument xmlServer, XmlDocument command)
        {
            var startOfMethod = DateTime.Now;
            var verb = command.DocumentElement.SelectSingleNode("./request")?.Attributes["id"]?.Value;
            var serviceName = command.DocumentElement.SelectSingleNode("./request/data/services/service")?.Attributes["id"]?.Value;
            var optionParam = command.DocumentElement.SelectSingleNode("./request/data/services/service")?.Attributes["params"]?.Value;
            string sResult = null;

            if (!string.IsNullOrEmpty(verb) && !string.IsNullOrEmpty(serviceName))
            {
                sResult = WinServiceStartStop(serviceName, verb.Equals("start", StringComparison.InvariantCultureIgnoreCase) ? 1 : 0, optionParam, _sadFsqClient);
            }

            return GetReply(startOfMethod, "startstop", sResult?.ToLower());
        }

        /// <summary>
        /// Removes a profile from both config files after taking down its Windows service. Returns
        /// false when the profile is not in the server config, when the uninstall fails, or when a
        /// save fails.
        /// </summary>
        private bool DeleteProfilFromConfigXml(string profileIdToRemove)
        {
            _traceHelper.Info("Reading config file " + ConfigReadWriteHelper.GetAdxEditionServerConfigFilename(_xmlServer) + ", server " + ConfigReadWriteHelper.GetServerName(_xmlServer));
            var serverConfig = ConfigReadWriteHelper.ReadServerConfig(_xmlServer, _sadFsqClient, true);
            // When the config holds duplicate ids, the last matching entry is the one removed.
            var profileToDelete = serverConfig.AdxSrvImp.Config.FindLast(prop => prop.Id == profileIdToRemove);

            if (profileToDelete == null)
            {
                _traceHelper.Error("Profile '" + profileIdToRemove + "' doesn't exist in " + ConfigReadWriteHelper.GetAdxEditionServerConfigFilename(_xmlServer) + ".");
                return false;
            }

            string result = "OK";
            // The existence check and the uninstall use prefix name plus id, while the stop uses
            // prefix title plus id.
            var serviceExists = IsServiceExists(profileToDelete.General.PrefixName + profileIdToRemove);

            if (serviceExists)
            {
                string serviceDisplayName = profileToDelete.General.PrefixTitle + profileIdToRemove;
                // Stop errors go only to debug, and the uninstall result then replaces the stop
                // result. Only the uninstall decides whether the profile is removed.
                result = WinServiceStop(serviceDisplayName, string.Empty, _sadFsqClient, false);

                result = UninstallPrintServer(profileToDelete.General.PrefixName + profileIdToRemove, _xmlServer);
            }

            // Compared with the literal OK. When no service exists, result keeps its initial OK
            // and removal goes ahead.
            if (result != "OK")
            {
                return false;
            }

            // The server config is saved before the solutions file. If the second save fails, the
            // profile is gone from the first file only and the method returns false.
            serverConfig.AdxSrvImp.Config.Remove(profileToDelete);
            var save1OK = ConfigReadWriteHelper.SaveServerConfig(_xmlServer, _sadFsqClient, serverConfig.AdxSrvImp.Config);

            var save2OK = true;
            var solutionConfig = ConfigReadWriteHelper.ReadServerSolutions(_xmlServer, _sadFsqClient, true);
            // A missing solutions file, or a profile missing from it, is only a warning and counts
            // as saved.
            var solutionProfileToDelete = solutionConfig?.Lornetro.Profile.Find(prop => prop.Id == profileIdToRemove);
            if (solutionProfileToDelete == null)
            {
                _traceHelper.Warning("Profile '" + profileIdToRemove + "' doesn't exist in " + ConfigReadWriteHelper.GetServerSolutionsConfigFilename(_xmlServer) + ".");
            }
            else
            {
                solutionConfig.Lornetro.Profile.Remove(solutionProfileToDelete);
                save2OK = ConfigReadWriteHelper.SaveServerSolutionsConfig(solutionConfig, _sadFsqClient, _xmlServer);
            }

            return (save1OK && save2OK);
        }

        /// <summary>
        /// Creates a profile by cloning DEFAULT in the server config on the next free port and,
        /// when a solutions file exists, cloning DEFAULT's published solutions. Any error returns
        /// false with text in errorMessage. The server config is saved last, so an early return
        /// leaves that file unchanged. The status node may already have been appended to the
        /// in-memory server document by then.
        /// </summary>
        public bool CreateNewInstanceProfile(string newProfileId, out string errorMessage)
        {
            errorMessage = string.Empty;
            _traceHelper.Info("Reading config file " + ConfigReadWriteHelper.GetAdxEditionServerConfigFilename(_xmlServer) + ", server " + ConfigReadWriteHelper.GetServerName(_xmlServer));
            var serverConfig = ConfigReadWriteHelper.ReadServerConfig(_xmlServer, _sadFsqClient, true);

            var newProfile = serverConfig.AdxSrvImp.Config.FindLast(prop => prop.Id == newProfileId);
            if (newProfile != null)
            {
                errorMessage = "Profile '" + newProfileId + "' already exists.";
                _traceHelper.Error(errorMessage);
                return false;
            }

            AdxEditionServerConfigXml.Config profileNew = null;
            var profileDefault = serverConfig.AdxSrvImp.Config.FindLast(prop => prop.Id == "DEFAULT");
            if (profileDefault != null)
            {
                // The search starts one above DEFAULT's port: DEFAULT on 1890 starts it at 1891.
                // An unparsable DEFAULT port gives 0 and a start at 1.
                int.TryParse(profileDefault.General.Port, out var newPortNumber);
                newPortNumber = FindAvailablePort(serverConfig, newPortNumber + 1);
                profileNew = profileDefault.Clone(newProfileId, newPortNumber);
                serverConfig.AdxSrvImp.Config.Add(profileNew);
            }
            else
            {
                errorMessage = "Config profile 'DEFAULT' not found in adxeditionserverconfig.xml";
                _traceHelper.Error(errorMessage);
                return false;
            }

            var moduleNode = ReportCtrl.GetModuleXml(_xmlServer);
            // Adds a report.profile.<id>.status element holding idle under the module node, unless
            // one already exists. The id becomes part of the element name, so LoadXml throws when
            // it is not valid in an XML name.
            if (moduleNode.SelectSingleNode("report.profile." + newProfileId + ".status") == null)
            {
                var statusProf = new XmlDocument();
                statusProf.LoadXml("<report.profile." + newProfileId + ".status>idle</report.profile." + newProfileId + ".status>");
                moduleNode.AppendChild(_xmlServer.ImportNode(statusProf.DocumentElement, true));
            }

            _traceHelper.Info("Reading config file " + ConfigReadWriteHelper.GetServerSolutionsConfigFilename(_xmlServer) + ", server " + ConfigReadWriteHelper.GetServerName(_xmlServer));
            var solutionConfig = ConfigReadWriteHelper.ReadServerSolutions(_xmlServer, _sadFsqClient, true);
            var result = true;

            // Without a solutions file, the profile is still added to the server config.
            if (solutionConfig == null)
            {
                _traceHelper.Warning("No solution published yet in adxeditionserverconfig.xml");
            }
            else
            {
                var profileInSolutionConfig = solutionConfig.Lornetro.Profile.Find(prop => prop.Id == newProfileId);
                if (profileInSolutionConfig != null)
                {
                    errorMessage = "Profile '" + newProfileId + "' already exists.";
                    _traceHelper.Error(errorMessage);
                    return false;
                }

                // Published solutions can only be copied from DEFAULT. Without a DEFAULT entry the
                // whole creation stops, including the server config save.
                var adxeditionserverSolutions = solutionConfig.Lornetro.Profile.Find(prop => prop.Id == "DEFAULT");
                if (adxeditionserverSolutions == null)
                {
                    errorMessage = "There is no 'DEFAULT' profile published yet. " + Config.LocalPlatformBr + "Please, configure your publications for the DEFAULT profile first.";
                    _traceHelper.Warning(errorMessage);
                    return false;
                }

                var myProfile = adxeditionserverSolutions.Clone(newProfileId);
                solutionConfig.Lornetro.Profile.Add(myProfile);
                result = ConfigReadWriteHelper.SaveServerSolutionsConfig(solutionConfig, _sadFsqClient, _xmlServer);
                if (!result)
                {
                    errorMessage = "Error while saving file adxeditionserversolutions.xml";
                }
            }

            // Both saves must succeed for true. The server config is saved even when the solutions
            // save has failed.
            return (ConfigReadWriteHelper.SaveServerConfig(_xmlServer, _sadFsqClient, serverConfig.AdxSrvImp.Config) && result);
        }

        /// <summary>
        /// Returns the first port at or above newPortNumber that no profile uses and that differs
        /// from the client's port. On a clash it increments and recurses, then keeps checking the
        /// remaining profiles against the new value. Example: profiles on 1890 and 1891, client
        /// port 1892, start 1891. The clash with 1891 gives 1892; the recursive call then hits the
        /// client port and returns 1893. Unparsable profile ports count as 0.
        /// </summary>
        private int FindAvailablePort(AdxEditionServerConfigXml.RootObject serverConfig, int newPortNumber)
        {
            foreach (var profile in serverConfig.AdxSrvImp.Config)
            {
                int.TryParse(profile.General.Port, out var profilePort);
                if (profilePort == newPortNumber)
                {
                    newPortNumber++;
                    newPortNumber = FindAvailablePort(serverConfig, newPortNumber);
                }
            }
            int.TryParse(_sadFsqClient.GetPort(), out var website);
            if (newPortNumber == website)
            {
                newPortNumber++;
                newPortNumber = FindAvailablePort(serverConfig, newPortNumber);
            }
            return newPortNumber;
        }

        /// <summary>
        /// Applies the request fields to the named profile in the server config and saves it. If no
        /// solutions file exists, it writes one from the request. It then reinstalls the profile's
        /// service: stop and uninstall if present, install with the current settings, and start.
        /// For DEFAULT in update mode it also starts the other profiles' services. Non-empty
        /// strings overwrite stored values and empty ones keep them, except the port, which falls
        /// back to DefaultServicePORT.
        /// </summary>
        private XmlDocument SetConfig(XmlDocument xmlServer, ISadFsq sadFsqClient, XmlDocument command, string profileId, bool useCache)
        {
            var startOfMethod = DateTime.Now;
            var sr = ConfigReadWriteHelper.ReadWebAdminXml(command);

            _traceHelper.Info("Reading config file " + ConfigReadWriteHelper.GetAdxEditionServerConfigFilename(xmlServer) + ", server " + ConfigReadWriteHelper.GetServerName(xmlServer));
            var serverConfig = ConfigReadWriteHelper.ReadServerConfig(xmlServer, sadFsqClient, useCache);

            // When the config holds duplicate ids, the last matching entry is the one changed.
            var defaultConfig = serverConfig.AdxSrvImp.Config.FindLast(prop => prop.Id == profileId);
            if (!string.IsNullOrEmpty(sr.Request.Data.AllProcesssrvSvcprefixname))
            {
                defaultConfig.General.PrefixName = sr.Request.Data.AllProcesssrvSvcprefixname;
            }
            if (string.IsNullOrEmpty(defaultConfig.General.PrefixName))
            {
                defaultConfig.General.PrefixName = DefaultServicePrefixName;
            }

            if (!string.IsNullOrEmpty(sr.Request.Data.AllProcessSvcPrefixTitle))
            {
                defaultConfig.General.PrefixTitle = sr.Request.Data.AllProcessSvcPrefixTitle;
            }
            if (string.IsNullOrEmpty(defaultConfig.General.PrefixTitle))
            {
                defaultConfig.General.PrefixTitle = DefaultServicePrefixTitle;
            }

            if (!string.IsNullOrEmpty(sr.Request.Data.AllProcessSvcDescription))
            {
                defaultConfig.General.Description = sr.Request.Data.AllProcessSvcDescription;
            }
            if (string.IsNullOrEmpty(defaultConfig.General.Description))
            {
                // Example: profile P1 with stored port 1891 and no description gets
                // DefaultServiceDescription followed by " P1 listener - Port 1891". The stored
                // port is used because the request port is applied only below.
                defaultConfig.General.Description = DefaultServiceDescription + " " + profileId + " listener - Port " + defaultConfig.General.Port;
            }

            if (!string.IsNullOrEmpty(sr.Request.Data.AllProcesssrvSvcLang))
            {
                defaultConfig.General.Lang = sr.Request.Data.AllProcesssrvSvcLang;
            }

            var port = sr.Request.Data.AllProcessSrvport;
            if (string.IsNullOrEmpty(port))
            {
                port = DefaultServicePORT;
            }
            defaultConfig.General.Port = port;

            if (!string.IsNullOrEmpty(sr.Request.Data.AllProcessSvcUser))
            {
                defaultConfig.General.User = sr.Request.Data.AllProcessSvcUser;
            }
            if (!string.IsNullOrEmpty(sr.Request.Data.AllProcessSvcPassword))
            {
                defaultConfig.General.Pwd = sr.Request.Data.AllProcessSvcPassword;
            }
            // Each flag accepts a number or on/off. "1" is set by the numeric test and then
            // ignored by GetOnOff. "on" fails parsing (-1) and is then set to 1 by GetOnOff. A
            // negative or unknown value leaves the stored setting as it was.
            if (GetIntValue(sr.Request.Data.AllProcessSvcRestartPts) >= 0)
            {
                defaultConfig.General.Restartrpts = GetIntValue(sr.Request.Data.AllProcessSvcRestartPts);
            }

            if (GetOnOff(sr.Request.Data.AllProcessSvcRestartPts) >= 0)
            {
                defaultConfig.General.Restartrpts = GetOnOff(sr.Request.Data.AllProcessSvcRestartPts);
            }
            if (GetIntValue(sr.Request.Data.AllProcessSvcOdbcUserDsn) >= 0)
            {
                defaultConfig.General.OdbcUserDSN = GetIntValue(sr.Request.Data.AllProcessSvcOdbcUserDsn);
            }

            if (GetOnOff(sr.Request.Data.AllProcessSvcOdbcUserDsn) >= 0)
            {
                defaultConfig.General.OdbcUserDSN = GetOnOff(sr.Request.Data.AllProcessSvcOdbcUserDsn);
            }
            if (GetIntValue(sr.Request.Data.AllProcessSvcSafeMode) >= 0)
            {
                defaultConfig.General.SafeMode = GetIntValue(sr.Request.Data.AllProcessSvcSafeMode);
            }

            if (GetOnOff(sr.Request.Data.AllProcessSvcSafeMode) >= 0)
            {
                defaultConfig.General.SafeMode = GetOnOff(sr.Request.Data.AllProcessSvcSafeMode);
            }

            // Numeric settings are applied only when the value parses to zero or more. Empty or
            // unparsable input keeps the stored value.
            if (GetIntValue(sr.Request.Data.PrintProcessesMaxjobsbyprocess) >= 0)
            {
                defaultConfig.Processes.Maxjobsbyprocess = GetIntValue(sr.Request.Data.PrintProcessesMaxjobsbyprocess);
            }
            if (GetIntValue(sr.Request.Data.PrintProcessesKilltimeproc) >= 0)
            {
                defaultConfig.Processes.Killtime = GetIntValue(sr.Request.Data.PrintProcessesKilltimeproc);
            }
            if (GetIntValue(sr.Request.Data.PrintProcessesNbmaxproc) >= 0)
            {
                defaultConfig.Processes.Max = GetIntValue(sr.Request.Data.PrintProcessesNbmaxproc);
            }
            if (GetIntValue(sr.Request.Data.PrintProcessesNbminproc) >= 0)
            {
                defaultConfig.Processes.Min = GetIntValue(sr.Request.Data.PrintProcessesNbminproc);
            }

            if (GetIntValue(sr.Request.Data.PrintJobsSuccessfulJobsStatusRetention) >= 0)
            {
                defaultConfig.Jobs.SuccessfulJobsStatusRetention = GetIntValue(sr.Request.Data.PrintJobsSuccessfulJobsStatusRetention);
            }

            // Unlike the other fields, an empty value here sets the retention to DefaultRetention
            // (15) instead of keeping the stored value.
            if (GetIntValue(sr.Request.Data.PrintJobsFailedJobsStatusRetention, DefaultRetention) >= 0)
            {
                defaultConfig.Jobs.FailedJobsStatusRetention = GetIntValue(sr.Request.Data.PrintJobsFailedJobsStatusRetention, DefaultRetention);
            }

            if (GetIntValue(sr.Request.Data.PrintJobsPurgetimeproc) >= 0)
            {
                defaultConfig.Jobs.Purgetime = GetIntValue(sr.Request.Data.PrintJobsPurgetimeproc);
            }
            if (GetIntValue(sr.Request.Data.AllProcessSvcNbmaxjobs) >= 0)
            {
                defaultConfig.Jobs.Max = GetIntValue(sr.Request.Data.AllProcessSvcNbmaxjobs);
            }
            if (GetIntValue(sr.Request.Data.PrintJobsVpallocbyJob) >= 0)
            {
                defaultConfig.Jobs.Vpalloc = GetIntValue(sr.Request.Data.PrintJobsVpallocbyJob);
            }
            if (GetIntValue(sr.Request.Data.PrintLogOn) >= 0)
            {
                defaultConfig.General.Log = GetIntValue(sr.Request.Data.PrintLogOn);
            }

            if (GetOnOff(sr.Request.Data.PrintLogOn) >= 0)
            {
                defaultConfig.General.Log = GetOnOff(sr.Request.Data.PrintLogOn);
            }
            if (GetIntValue(sr.Request.Data.PrintLogNumber) >= 0)
            {
                defaultConfig.Log.Number = GetIntValue(sr.Request.Data.PrintLogNumber);
            }
            if (GetIntValue(sr.Request.Data.PrintLogSize) >= 0)
            {
                defaultConfig.Log.Size = GetIntValue(sr.Request.Data.PrintLogSize);
            }

            _traceHelper.Info("Saving config file " + ConfigReadWriteHelper.GetAdxEditionServerConfigFilename(xmlServer) + ", server " + ConfigReadWriteHelper.GetServerName(xmlServer));
            ConfigReadWriteHelper.SaveServerConfig(xmlServer, sadFsqClient, serverConfig.AdxSrvImp.Config);
            _traceHelper.Info("Config file " + ConfigReadWriteHelper.GetAdxEditionServerConfigFilename(xmlServer) + " saved");

            // Compared with the literal OK. When the solutions file is absent, it is written from
            // the request.
            if (sadFsqClient.IsFileExist(ConfigReadWriteHelper.GetServerSolutionsConfigFilename(xmlServer)) != "OK")
            {
                ConfigReadWriteHelper.SaveServerSolutionsConfig(xmlServer, command, sadFsqClient);
            }

            string serviceDisplayName = defaultConfig.General.PrefixTitle + profileId;

            string result = null;
            if (!string.IsNullOrEmpty(defaultConfig.General.PrefixTitle))
            {
                var fullName = defaultConfig.General.PrefixName + profileId;

                // The existence check and the uninstall use prefix name plus id, while stop and
                // start use the display name built above.
                var serviceExists = IsServiceExists(fullName);

                if (serviceExists)
                {
                    result = WinServiceStop(serviceDisplayName, string.Empty, sadFsqClient, false);
                    result = UninstallPrintServer(fullName, xmlServer);

                    if (result == AdxServer.CST_RESPONSE_OK)
                    {
                        // Gives Windows two seconds to drop the deleted service before a silent
                        // recheck. A remaining entry only triggers a warning, and installation
                        // goes ahead.
                        System.Threading.Thread.Sleep(2000);
                        if (IsServiceExists(fullName, silent: true))
                        {
                            _traceHelper.Warning("Service " + fullName + " is still present. Check if the server " + ConfigReadWriteHelper.GetServerName(xmlServer) + " needs to reboot.");
                        }
                    }
                }

                var passwd = defaultConfig.General.Pwd;
                // A stored password that begins with CRYPT is decrypted first. Every password is
                // then hex-encoded by ToHex for the -xpasswdx argument.
                if (passwd.StartsWith("CRYPT"))
                {
                    passwd = AdxServer.DecryptPasswd(passwd);
                }
                passwd = ToHex(passwd);

                result = InstallPrintServer(serviceDisplayName, defaultConfig.General.PrefixName + profileId, defaultConfig.General.Description, profileId, defaultConfig.General.User, passwd, (defaultConfig.General.SafeMode == 1), xmlServer);
                // The start status replaces the install status in result, and that is what the
                // reply reports.
                result = WinServiceStart(serviceDisplayName, string.Empty, sadFsqClient);

                result = StartServicesIfUpdateCase(xmlServer, sadFsqClient, command, profileId, result);
            }
            else
            {
                _traceHelper.Error("SetConfig() Servicename empty defaultConfig.General.PrefixTitle, server " + ConfigReadWriteHelper.GetServerName(xmlServer));
            }

            return GetReply(startOfMethod, "setconfig", result?.ToLower());
        }

        /// <summary>
        /// Starts every non-DEFAULT profile's service after a successful DEFAULT reconfiguration,
        /// but only when the component install status is update. The list comes from a fresh
        /// service listing built from cached config. The incoming result is returned unchanged,
        /// whatever the extra start yields.
        /// </summary>
        private string StartServicesIfUpdateCase(XmlDocument xmlServer, ISadFsq sadFsqClient, XmlDocument command, string profileId, string result)
        {
            var isUpdateMode = IsUpdateMode(xmlServer, command);
            if ((result == AdxServer.CST_RESPONSE_OK) && isUpdateMode && profileId == "DEFAULT")
            {
                _traceHelper.Info("Update mode: check other profiles");
                var services = GetServicesFromServerConfig(xmlServer, command, sadFsqClient, true);
                var serviceNames = new List<string>();

                var service = services.SelectNodes("x3webadmin/reply/data/services/service");
                if (service != null)
                {
                    foreach (XmlElement profiles in service)
                    {
                        var id = profiles.GetAttribute("id");
                        var validProfileId = profiles.GetAttribute("profileid");
                        if (!string.IsNullOrEmpty(id) && validProfileId != "DEFAULT")
                        {
                            serviceNames.Add(id);
                        }
                    }
                }

                if (serviceNames.Count > 0)
                {
                    WinServiceStartStop(serviceNames, 1, string.Empty, sadFsqClient, true);
                }
                else
                {
                    _traceHelper.Info("Update mode: no other profile");
                }
            }

            return result;
        }

        /// <summary>
        /// Decided only from the module's component.report.installstatus text in the server
        /// document, compared with update while ignoring case. A missing node gives false.
        /// </summary>
        private bool IsUpdateMode(XmlDocument xmlServer, XmlDocument command)
        {
            var componentInstallStatus = xmlServer.DocumentElement.SelectSingleNode("./module/component.report.installstatus")?.InnerText;
            return !string.IsNullOrEmpty(componentInstallStatus) && componentInstallStatus.Equals("update", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Maps on to 1 and off to 0, ignoring case. Anything else, including null, empty and
        /// numbers, gives -1, which callers read as "not given".
        /// </summary>
        private int GetOnOff(string stringVal)
        {
            if (string.IsNullOrEmpty(stringVal))
            {
                return -1;
            }

            var result = -1;
            if (stringVal.Equals("on", StringComparison.InvariantCultureIgnoreCase))
            {
                result = 1;
            }
            if (stringVal.Equals("off", StringComparison.InvariantCultureIgnoreCase))
            {
                result = 0;
            }
            return result;
        }

        private int GetIntValue(string stringVal)
        {
            return GetIntValue(stringVal, -1);
        }

        /// <summary>
        /// An empty value returns -1 when defaultvalue is -1, and returns defaultvalue when it is
        /// zero or more. Otherwise the string is parsed, and any parse failure returns -1.
        /// Examples: ("", 15) gives 15, ("7", 15) gives 7, ("x", 15) gives -1.
        /// </summary>
        private int GetIntValue(string stringVal, int defaultvalue)
        {
            if (string.IsNullOrEmpty(stringVal) && defaultvalue == -1)
            {
                return -1;
            }

            if (string.IsNullOrEmpty(stringVal) && defaultvalue >= 0)
            {
                return defaultvalue;
            }

            try
            {
                return Int32.Parse(stringVal);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Encodes each character as its UTF-16 code in lowercase hex without padding, followed by
        /// 00. For example, "Ab" becomes 4100 then 6200, giving 41006200. Null or empty input gives
        /// an empty string.
        /// </summary>
        private static string ToHex(string str)
        {
            var hexString = string.Empty;
            
            if (string.IsNullOrEmpty(str))
            {
                return hexString;
            }

            foreach (var c in str.ToCharArray())
            {
                int k = Convert.ToInt32(c);
                hexString += string.Format("{0:x}", k) + "00";
            }
            return hexString;
        }

        /// <summary>
        /// Asks sc for all services, filtered by find /i on "SERVICE_NAME: " plus the name, and
        /// reports true when the output contains the name, ignoring case. A failed call or any
        /// error output counts as not found and is traced at debug level. silent suppresses only
        /// the info lines.
        /// </summary>
        private bool IsServiceExists(string serviceShortName, bool silent = false)
        {
            var sysCommand = "sc queryex type=service state=all | find /i \"SERVICE_NAME: " + serviceShortName + "\"";
            var result = _sadFsqClient.RunCmd(sysCommand, out var sResponse, out string sError);
            if (result != AdxServer.CST_RESPONSE_OK || sError != string.Empty)
            {
                if (!silent)
                {
                    _traceHelper.Info("Service " + serviceShortName + " not found.");
                }

                _traceHelper.Debug("IsServiceExists(" + serviceShortName + "): " + sError);
            }
            else if (sResponse.IndexOf(serviceShortName, StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                if (!silent)
                {
                    _traceHelper.Info("Service " + serviceShortName + " already exists");
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Saves the solutions sent in the request, then restarts (mode 3) every service whose
        /// profile is named by one of the request's solutions. The reply status is the restart
        /// result. When the save returns false, nothing is restarted and result stays null.
        /// </summary>
        private XmlDocument SetAdxSols(XmlDocument xmlServer, ISadFsq sadFsqClient, XmlDocument command, bool useCache)
        {
            var startOfMethod = DateTime.Now;

            var usedProfiles = new List<string>();
            foreach (var selectedSolution in command.SelectNodes("x3webadmin/request/data/solutions/solution"))
            {
                var profile = ((XmlNode)selectedSolution).Attributes["profile"]?.Value;
                if (!string.IsNullOrEmpty(profile))
                {
                    usedProfiles.Add(profile);
                }
            }
            string result = null;
            // The service listing depends only on the server config, so reading it before the
            // solutions save does not change which services are chosen.
            var servicesXml = GetServicesFromServerConfig(xmlServer, command, sadFsqClient, useCache);
            if (ConfigReadWriteHelper.SaveServerSolutionsConfig(xmlServer, command, sadFsqClient))
            {
                var serviceNames = new List<string>();
                foreach (XmlElement profiles in servicesXml.SelectNodes("x3webadmin/reply/data/services/service"))
                {
                    var id = profiles.GetAttribute("id");
                    var validProfileId = profiles.GetAttribute("profileid");
                    if (!string.IsNullOrEmpty(id) && usedProfiles.Contains(validProfileId))
                    {
                        serviceNames.Add(id);
                    }
                }

                // With no matching service the batch script is empty, and it is still sent to the
                // client.
                result = WinServiceStartStop(serviceNames, 3, string.Empty, sadFsqClient, true);
            }

            return GetReply(startOfMethod, "setadxsols", result);
        }

        /// <summary>
        /// Removes each requested solution from its profile in the solutions file, saves the file,
        /// and restarts the services of the affected profiles. It then removes the ODBC data
        /// sources that no other profile references. When no solutions file exists, nothing is
        /// saved or restarted and result stays null.
        /// </summary>
        private XmlDocument DelAdxSols(XmlDocument xmlServer, ISadFsq sadFsqClient, XmlDocument command, bool useCache)
        {
            var startOfMethod = DateTime.Now;

            var solutionConfig = ConfigReadWriteHelper.ReadServerSolutions(_xmlServer, _sadFsqClient, useCache);
            if (solutionConfig == null)
            {
                _traceHelper.Warning("No solution published yet in adxeditionserverconfig.xml");
            }

            var ODBCListToRemove = new List<string>();
            var solutionListToRemove = new List<string>();

            foreach (XmlNode selectedSolution in command.SelectNodes("x3webadmin/request/data/solutions/solution"))
            {
                var solutionId = selectedSolution.Attributes["id"]?.Value;
                var profileId = selectedSolution.Attributes["profile"]?.Value;
                // The profile is recorded for the restart even when the solution is not found
                // below.
                if (!string.IsNullOrEmpty(profileId))
                {
                    solutionListToRemove.Add(profileId);
                }

                if (solutionConfig != null)
                {
                    var profile = solutionConfig.Lornetro.Profile.Find(prop => prop.Id == profileId);
                    if (profile != null)
                    {
                        if (profile.Grpsols != null)
                        {
                            var sol = profile.Grpsols.Sol.Find(item => item.Id == solutionId);
                            if (sol != null)
                            {
                                var ODBCToRemove = sol.Odbc?.Id;
                                if (!string.IsNullOrEmpty(ODBCToRemove))
                                {
                                    // Checked before the solution is removed, so the solution
                                    // being deleted still counts as one reference.
                                    CheckAddODBCToRemove(ODBCToRemove, solutionConfig, ODBCListToRemove);
                                }

                                profile.Grpsols.Sol.Remove(sol);
                            }
                        }
                    }
                }
            }

            string result = null;
            if (solutionConfig != null && ConfigReadWriteHelper.SaveServerSolutionsConfig(solutionConfig, sadFsqClient, _xmlServer))
            {
                // Restart the X3 PrintServer services that use the old configuration
                var servicesXml = GetServicesFromServerConfig(xmlServer, command, sadFsqClient, useCache);
                var serviceNames = new List<string>();
                foreach (XmlElement profiles in servicesXml.SelectNodes("x3webadmin/reply/data/services/service"))
                {
                    var id = profiles.GetAttribute("id");
                    var validProfileId = profiles.GetAttribute("profileid");
                    if (!string.IsNullOrEmpty(id) && solutionListToRemove.Contains(validProfileId))
                    {
                        serviceNames.Add(id);
                    }
                }
                result = WinServiceStartStop(serviceNames, 3, string.Empty, sadFsqClient, true);
            }

            if (ODBCListToRemove.Count > 0)
            {
                CleanUpODBCDatasource(ODBCListToRemove, sadFsqClient);
            }

            return GetReply(startOfMethod, "deladxsols", result);
        }

        /// <summary>
        /// Counts the profiles, not the solutions, that reference the ODBC id and queues it for
        /// removal only when at most one does. Example: three profiles with two referencing DSN1
        /// gives a count of 2, so DSN1 is kept and dropped from the list if an earlier call queued
        /// it. With a single profile the id is added once, with no counting.
        /// </summary>
        private void CheckAddODBCToRemove(string ODBCToRemove, AdxEditionServerSolutionsXml.RootObject solutions, List<string> ODBCListToRemove)
        {
            if (solutions.Lornetro.Profile.Count > 1)
            {
                var cptSolutions = 0;
                foreach (var profile in solutions.Lornetro.Profile)
                {
                    if (profile.Grpsols?.Sol.Find(sol => sol.Odbc?.Id == ODBCToRemove) != null)
                    {
                        cptSolutions++;
                    }
                }
                if (cptSolutions > 1)
                {
                    // Keeping the ODBC since it is used in other solutions
                    if (ODBCListToRemove.Contains(ODBCToRemove))
                    {
                        ODBCListToRemove.Remove(ODBCToRemove);
                    }
                    _traceHelper.Debug(string.Format("{0} : {1} references found", ODBCToRemove, cptSolutions));
                }
                else
                {
                    // In this branch the id is added without a duplicate check, so the list can
                    // hold the same id twice.
                    ODBCListToRemove.Add(ODBCToRemove);
                }
            }
            else
            {
                if (!ODBCListToRemove.Contains(ODBCToRemove))
                {
                    ODBCListToRemove.Add(ODBCToRemove);
                }
            }
        }

        /// <summary>
        /// Copies an embedded PowerShell script into the client's temp directory and runs it with
        /// the data source names joined by commas and a 64-bit flag of 1 or 0. A failed upload is
        /// traced only at debug level and stops the cleanup. A failed run is a warning; the
        /// caller's status is not affected either way.
        /// </summary>
        private void CleanUpODBCDatasource(List<string> ODBCToRemove, ISadFsq sadFsqClient)
        {
            string scriptName = "_cleanUpDatasource";
            string psFileName = sadFsqClient.AdxDirTmp + sadFsqClient.PfSeparator + scriptName + ".ps1";
            var scriptSource = ParseHelper.ReadResource(typeof(ReportCST), "BeldeLix.Console.Report.Controller." + scriptName + ".ps1");

            var result = sadFsqClient.PutFile(psFileName, scriptSource);

            if (result != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Debug(result);
                return;
            }
            var datasource = string.Join(",", ODBCToRemove);
            result = sadFsqClient.RunPsScriptFile(psFileName, "-DsnName \"" + datasource + "\" -64Bits " + (Is64BitsVersion() ? "1" : "0"), out _, out var sError);

            if (result != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Warning("Errors while cleaned up ODBC Datasource(s) " + datasource + " on " + sadFsqClient.GetHostName() + ": " + sError);
                return;
            }
            _traceHelper.Info("ODBC datasource(s) " + datasource + " cleaned up, server " + sadFsqClient.GetHostName());
        }

        /// <summary>
        /// Takes the profile id from report.service.adxsolsprof under the first request component
        /// and deletes that profile. The boolean outcome is mapped to OK or NOK for the reply.
        /// </summary>
        private XmlDocument RemoveProfile(XmlDocument xmlServer, ISadFsq sadFsqClient, XmlDocument command)
        {
            var startOfMethod = DateTime.Now;
            var profileId = command.SelectSingleNode("x3webadmin/request/data/components/component").SelectSingleNode("report.service.adxsolsprof")?.InnerText;

            var resultComp = DeleteProfilFromConfigXml(profileId) ? AdxServer.CST_RESPONSE_OK : AdxServer.CST_RESPONSE_NOK;
            return GetReply(startOfMethod, "removeprofile", resultComp);
        }

        /// <summary>
        /// Uninstalls every service of the given profile and removes the profile from the solutions
        /// file, while leaving the server config entry in place. The reply carries the result of
        /// the last uninstall. With no matching service that result is null, which the reply
        /// reports as ok.
        /// </summary>
        private XmlDocument ResetComponent(XmlDocument xmlServer, ISadFsq sadFsqClient, XmlDocument command, string profileId)
        {
            var startOfMethod = DateTime.Now;

            // Get list of services matching profile id
            var servicesXml = GetServicesFromServerConfig(xmlServer, command, sadFsqClient, true);
            var serviceNames = new List<string>();
            foreach (XmlElement profiles in servicesXml.SelectNodes("x3webadmin/reply/data/services/service"))
            {
                var id = profiles.GetAttribute("id");
                var validProfileId = profiles.GetAttribute("profileid");
                if (!string.IsNullOrEmpty(id) && validProfileId == profileId)
                {
                    serviceNames.Add(id);
                }
            }

            string uninstallResult = null;
            foreach (var name in serviceNames)
            {
                // Uninstall service
                uninstallResult = UninstallPrintServer(name, xmlServer);
            }

            // Solution - clear it
            var solutionConfig = ConfigReadWriteHelper.ReadServerSolutions(_xmlServer, _sadFsqClient, true);
            var profileInSolutionConfig = solutionConfig?.Lornetro.Profile.Find(prop => prop.Id == profileId);
            if (profileInSolutionConfig == null)
            {
                _traceHelper.Warning("Profile '" + profileId + "' doesn't exist in " + ConfigReadWriteHelper.GetServerSolutionsConfigFilename(_xmlServer) + ".");
            }
            else
            {
                solutionConfig.Lornetro.Profile.Remove(profileInSolutionConfig);
                ConfigReadWriteHelper.SaveServerSolutionsConfig(solutionConfig, _sadFsqClient, _xmlServer);
            }

            // Services reply
            return GetReply(startOfMethod, "resetcomponent", uninstallResult);
        }

        /// <summary>
        /// Builds a reply holding only the id, timing and status. A null status becomes ok, and
        /// other values are written as given, so callers lowercase client results beforehand when
        /// they want ok/nok.
        /// </summary>
        private static XmlDocument GetReply(DateTime dateTimeBegin, string idReply, string statusOKNOOK)
        {
            var elapsedTimeOfMethod = DateTime.Now.Subtract(dateTimeBegin);
            var webadmin = new X3WebadminXml { Reply = { Data = { Id = idReply } } };
            webadmin.Reply.SetStartDateTime(dateTimeBegin);
            webadmin.Reply.ElapsedTime = elapsedTimeOfMethod;
            webadmin.Reply.Status = statusOKNOOK ?? "ok";

            return ConfigReadWriteHelper.SerializeToXml(webadmin);
        }

        /// <summary>
        /// Converts the XML text to JSON with the shared helper, then deserializes it into the ODBC
        /// config object model with Newtonsoft.Json.
        /// </summary>
        private static AdxOdbcConfigXml.RootObject ReadAdxOdbc(string xmlContent)
        {
            var json = JSonHelper.XmlToJSON(xmlContent, null);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AdxOdbcConfigXml.RootObject>(json);
        }
    }
}
