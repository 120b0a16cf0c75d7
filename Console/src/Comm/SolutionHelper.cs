/*
 * Resolves configuration values, version gates and platform facts for one solution and its
 * selected runtime, and uses them to build and run shell or batch scripts that work with Oracle
 * and SQL Server databases. Most instance lookups go through GetParameterValue. When a component's
 * install status is UPDATE or IDLE, that method prefers values from the admin install data;
 * otherwise it reads the component's own values. A lazily created AdxAdminHelper is shared by the
 * install lookups, the platform checks and GetSadfsqClient, whose client runs every remote
 * command. Static members cover settings persistence, error-code mapping, generated batch and XML
 * files, and small parsing helpers.
 */
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace BeldeLix.Console.Comm
{
    #region SolutionHelper
    /// <summary>
    /// Instance members work against the solution and runtime fixed in the constructor. Static
    /// members take everything they need as arguments or read the "solution" configuration
    /// directly.
    /// </summary>
    public class SolutionHelper
    {
        public AdxComponents.IAdxSolution AdxSolution {get;private set;}
        /// <summary>
        /// Runtime behind every runtime-scoped lookup, version gate and generated script. The
        /// constructor replaces a failed lookup with the solution's default main runtime.
        /// </summary>
        public AdxComponents.IAdxComponent SelectedRuntime {get;private set;}

        /// <summary>
        /// May be null. GetParameterValue then skips the install-data lookup and reads component
        /// values only.
        /// </summary>
        readonly Resources.Configuration.Config cfgConfig;

        /// <summary>
        /// Created on first use by whichever method needs it, always from AdxSolution, the
        /// SelectedRuntime XML and cfgConfig. It is then reused, so the platform checks, the
        /// install lookups and the command client all come from the same instance.
        /// </summary>
        private AdxAdminHelper adxAdminHelper = null;

        public SolutionHelper(AdxComponents.IAdxSolution padxSolution, XmlDocument xmlComposantRuntime, Resources.Configuration.Config pcfgConfig)
        {
            this.AdxSolution = padxSolution;
            cfgConfig = pcfgConfig;
            // Reads the runtime name and type from attributes of the /module root and the server
            // name from its child element. When the XML is null, all three arguments are null and
            // the solution's lookup decides the result.
            this.SelectedRuntime = padxSolution.GetComponentRuntime(xmlComposantRuntime?.SelectSingleNode("/module").Attributes["name"]?.InnerText, xmlComposantRuntime?.SelectSingleNode("/module/component.runtime.servername")?.InnerText, xmlComposantRuntime?.SelectSingleNode("/module").Attributes["type"]?.InnerText);
            if (SelectedRuntime == null)
            {
                SelectedRuntime = AdxSolution.DefaultMainRuntimeComponent;
            }
        }

        /// <summary>
        /// Because AreEqualsIC returns false whenever the first string is null,
        /// AreNotEqualsIC(null, null) is true.
        /// </summary>
        public static bool AreNotEqualsIC(string string1, string string2)
        {
            return !AreEqualsIC(string1, string2);
        }

        public static bool AreEqualsIC(string string1, string string2)
        {
            // Returns false when string1 is null, even if string2 is also null. Otherwise it
            // compares ignoring case under the invariant culture, so ("abc", "ABC") is true and
            // ("abc", null) is false.
            return string1 != null && string1.Equals(string2, StringComparison.InvariantCultureIgnoreCase);
        }


        /// <summary>
        /// A null component means SelectedRuntime. The status key is built from the lower-cased
        /// family, so family "RUNTIME" gives "component.runtime.installstatus". The value comes
        /// from the admin install data, never from the solution's own parameters.
        /// </summary>
        public bool IsUpdateMode(AdxComponents.IAdxComponent componentSolution)
        {
            if (componentSolution == null)
            {
                componentSolution = SelectedRuntime;
            }

            string installStatus = GetAdxInstallValue("component." + componentSolution.Family?.ToLower() + ".installstatus", componentSolution);
            // Compares ignoring case, so "update" and "Update" both count. A missing status is
            // never update mode.
            return installStatus != null && installStatus.Equals("UPDATE", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Same key and source as IsUpdateMode, matched against "IDLE" instead. A component can
        /// satisfy at most one of the two checks.
        /// </summary>
        public bool IsIdleMode(AdxComponents.IAdxComponent componentSolution)
        {
            if (componentSolution == null)
            {
                componentSolution = SelectedRuntime;
            }
            string installStatus = GetAdxInstallValue("component." + componentSolution.Family?.ToLower() + ".installstatus", componentSolution);
            return installStatus != null && installStatus.Equals("IDLE", StringComparison.CurrentCultureIgnoreCase);
        }

        public static bool NeedKerberosMode(string login, Resources.Configuration.Config config)
        {
            bool isKerberosMode = false;
            if (login?.IndexOf(@"\") > 0
                && config.ContainsKey(config.GetModuleParameter(ConfigCST.CST_MODULE_ADXD_AUTHENTICATION_MODE)))
            {
                string mode = config.GetValue(config.GetModuleParameter(ConfigCST.CST_MODULE_ADXD_AUTHENTICATION_MODE));
                if (!string.IsNullOrEmpty(mode) && mode.Equals("kerberos", StringComparison.CurrentCultureIgnoreCase))
                {
                    isKerberosMode = true;
                }
            }
            return isKerberosMode;
        }

        /// <summary>
        /// Default thread count for multi-threaded work; callers may override it.
        /// </summary>
        public static int DefaultMaxMultiThreads
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// A Windows runtime can always export in parallel. A Linux runtime can only from R095, and
        /// only while the major version stays below 140, through IsRuntimeSuperiorOrEqualsTo.
        /// Deciding the platform may query the admin helper.
        /// </summary>
        public bool CanExportMultiThreaded()
        {
            bool can = true;
            if (IsLinuxRuntimePlatform())
            {
                can = RuntimeSuperiorOrEqualsToR095();
            }
            return can;
        }

        /// <summary>
        /// Same rule as export: unrestricted on Windows, and gated on R095 when the runtime
        /// platform is Linux.
        /// </summary>
        public bool CanImportMultiThreaded()
        {
            bool can = true;
            if (IsLinuxRuntimePlatform())
            {
                can = RuntimeSuperiorOrEqualsToR095();
            }
            return can;
        }

        /// <summary>
        /// Reads the "solution" configuration. Only the values "true" or "yes", compared ignoring
        /// case, turn verbosity on; a missing key, an empty value or any other text gives false.
        /// </summary>
        public static bool ValfilVerbose()
        {
            Resources.Configuration.Config confg = Resources.Configuration.Config.GetConfig("solution");
            if (confg.ContainsKey(ConfigCST.CST_MODULE_VERBOSE_VALFIL))
            {
                string verbose = confg.GetValue(confg.GetModuleParameter(ConfigCST.CST_MODULE_VERBOSE_VALFIL));
                if (!string.IsNullOrEmpty(verbose))
                {
                    if (verbose.Equals("true", StringComparison.InvariantCultureIgnoreCase) || verbose.Equals("yes", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The stored preference is consulted only when the solution has more than one main
        /// runtime. Otherwise the default main runtime is returned as is.
        /// </summary>
        public static AdxComponents.IAdxComponent GetDefaultRuntime(AdxComponents.IAdxSolution adxSolution)
        {
            AdxComponents.IAdxComponent runtimeComponent = adxSolution.DefaultMainRuntimeComponent;
            if (adxSolution.ComponentRuntimeMains?.Count > 1)
            {
                List<string> values = GetDefaultRuntimeInSettings(adxSolution.Name);
                if (values?.Count > 0)
                {
                    // values[0] is the runtime name and values[1], when present, the server name.
                    // If no main runtime matches, the default main runtime is kept, so the result
                    // is never worse than the default.
                    runtimeComponent = adxSolution.GetComponentRuntimeMain(values[0], (values.Count > 1) ? values[1] : null) ?? adxSolution.DefaultMainRuntimeComponent;
                }
            }
            return runtimeComponent;
        }

        /// <summary>
        /// The stored value is either a plain "runtime,server" pair or several
        /// "solution:runtime,server" entries joined by ';'. For "A:RT1,s1;PROD:RT2,s2;" and
        /// solutionName "PROD", the result is ["RT2","s2"]. A solution with no entry, or an empty
        /// setting, gives an empty list, not null.
        /// </summary>
        public static List<string> GetDefaultRuntimeInSettings(string solutionName)
        {
            Resources.Configuration.Config confg = Resources.Configuration.Config.GetConfig("solution");
            List<string> valueList = new List<string>();
            string strValue = null;
            if (confg.ContainsKey(confg.GetModuleParameter(ConfigCST.CST_MODULE_ADXD_DEFAULT_RUNTIME)))
            {
                strValue = confg.GetValue(confg.GetModuleParameter(ConfigCST.CST_MODULE_ADXD_DEFAULT_RUNTIME));
            }
            // The multi-entry form is detected only when ';' appears after the first character. A
            // value starting with ';' therefore goes straight to the comma split.
            if (strValue?.IndexOf(";") > 0)
            {
                // FindLast makes the newest entry win when a solution appears twice.
                // SaveDefaultRuntimeInSettings appends updated entries at the end, so the two
                // methods stay consistent.
                string line = strValue.Split(new char[] { ';' }).ToList().FindLast(p => { return p.StartsWith(solutionName + ":"); });
                if (!string.IsNullOrEmpty(line))
                {
                    // Keeps everything after the first colon, so "PROD:RT2,s2" becomes "RT2,s2".
                    strValue = line.Substring(line.IndexOf(":") + 1);
                }
                else
                {
                    strValue = null;
                }
            }

            if (!string.IsNullOrEmpty(strValue))
            {
                if (strValue.IndexOf(',') >= 0)
                {
                    // Empty pieces are dropped but the remaining pieces are not trimmed. "RT2, s2"
                    // yields " s2" with a leading space, while the single-value branch below does
                    // trim.
                    string[] tablist = strValue.Split(new char[] { ',' },StringSplitOptions.RemoveEmptyEntries);
                    foreach (string name in tablist)
                    {
                        valueList.Add(name);
                    }
                }
                else
                {
                    valueList.Add(strValue.Trim());
                }
            }
            return valueList;
        }

        /// <summary>
        /// Writes the entry "solution:runtime,server" under the solution-formatted key, then
        /// persists with SaveConfig. The format matches what GetDefaultRuntimeInSettings parses, so
        /// the selected runtime is found again on the next read.
        /// </summary>
        public static void SaveDefaultRuntimeInSettings(AdxComponents.IAdxComponent selectedRuntime)
        {
            Resources.Configuration.Config confg = Resources.Configuration.Config.GetConfig("solution");
            string runtimeEntry = selectedRuntime.Solution.Name + ":" + selectedRuntime.Name + "," + selectedRuntime.ServerName;
            string strValue = null;
            strValue = confg.GetValue(confg.GetModuleParameter(ConfigCST.CST_MODULE_ADXD_DEFAULT_RUNTIME));

            // Same multi-entry test as the reader: a ';' after the first character.
            if (strValue?.IndexOf(";") > 0)
            {
                // Splitting removes empty pieces, so the trailing ';' written earlier does not
                // leave a blank entry.
                List<string> valueList = new List<string>(strValue.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                string name = valueList.ToList().FindLast(p => { return p.StartsWith(selectedRuntime.Solution.Name + ":"); });
                if (!string.IsNullOrEmpty(name))
                {
                    // Drops this solution's previous entry so that only one entry per solution
                    // remains after the append.
                    valueList.Remove(name);
                }
                // Appending at the end also keeps the new entry last, which is the one FindLast
                // picks on reading.
                valueList.Add(runtimeEntry);
                confg.SetValue(string.Format(ConfigCST.CST_MODULE_ADXD_DEFAULT_RUNTIME, "solution"), string.Join(";", valueList));
                // Also records the same entry under the all-solutions key, but only in the
                // multi-entry branch.
                confg.SetValue(ConfigCST.CST_MODULE_ALL_DEFAULT_RUNTIME, runtimeEntry);
            }
            else
            {
                // The whole stored value is replaced by this single entry. The trailing ';' makes
                // the next read, and the next save, take the multi-entry path.
                confg.SetValue(string.Format(ConfigCST.CST_MODULE_ADXD_DEFAULT_RUNTIME, "solution"), runtimeEntry + ";");
            }
            confg.SaveConfig();
        }

        /// <summary>
        /// Executable base names that GetSqlCmdPath appends: sqlcmd from R091, osql before it.
        /// </summary>
        public const string SQLCMD = "sqlcmd";
        public const string OSQL = "osql";

        /// <summary>
        /// Version thresholds for callers. Each read returns a new Version with only major and
        /// minor set, so Runtime96 &lt; Runtime96_2 &lt; Runtime96_3 under Version comparison.
        /// </summary>
        public static Version Runtime91
        {
            get
            {
                return new Version(91, 0);
            }
        }
        public static Version Runtime95
        {
            get
            {
                return new Version(95, 0);
            }
        }
        public static Version Runtime96
        {
            get
            {
                return new Version(96, 0);
            }
        }

        public static Version Runtime96_2
        {
            get
            {
                return new Version(96, 2);
            }
        }

        public static Version Runtime96_3
        {
            get
            {
                return new Version(96, 3);
            }
        }

        public bool HasSqlCmd()
        {
            // Resolves the runtime version through GetParameterValue, so during UPDATE or IDLE the
            // installed version is used rather than the solution's.
            return RuntimeSuperiorOrEqualsToR091(); // SqlCmd to use from Runtime R091
        }

        public static bool HasSqlCmd(Version runtimeVersion)
        {
            // A null version gives null for both comparisons, so the result is false. Only majors
            // 91 to 139 return true: 95.x is true, 90.x and 140.x are false.
            return runtimeVersion?.Major >= 91 && runtimeVersion?.Major < 140;
        }

        public static bool HasSqlCmd(string runtimeVersionStr)
        {
            // The string is parsed by ParseHelper.ExtractVersion first. Text it cannot turn into a
            // version ends as false through the null rule above.
            return HasSqlCmd(ParseHelper.ExtractVersion(runtimeVersionStr));
        }

        public bool HasLoginPasswordVariables()
        {
            // Uses the same R091 gate as HasSqlCmd. DiagnoseErrorCompliancy relies on this being
            // false to warn about older runtimes.
            return RuntimeSuperiorOrEqualsToR091();
        }

        public bool RuntimeSuperiorOrEqualsToR091()
        {
            return IsRuntimeSuperiorOrEqualsTo(91);
        }

        /// <summary>
        /// Shared gate for all the R09x checks. The version comes from GetRuntimeVersion, and the
        /// range is [majorVersion, 140), so with majorVersion 95 a 96.2 runtime passes, while 140.0
        /// and an unknown version fail.
        /// </summary>
        private bool IsRuntimeSuperiorOrEqualsTo(int majorVersion)
        {
            var version = GetRuntimeVersion();
            return version?.Major >= majorVersion && version?.Major < 140;
        }

        public bool RuntimeSuperiorOrEqualsToR092()
        {
            return IsRuntimeSuperiorOrEqualsTo(92);
        }

        public bool RuntimeSuperiorOrEqualsToR095()
        {
            return IsRuntimeSuperiorOrEqualsTo(95);
        }

        public bool RuntimeSuperiorOrEqualsToR096()
        {
            return IsRuntimeSuperiorOrEqualsTo(96);
        }

        /// <summary>
        /// Apache counts as in use unless the value is present and not "true". A missing or empty
        /// value gives true, "TRUE" gives true, and "false" or "no" gives false.
        /// </summary>
        public bool UseApache(AdxComponents.IAdxComponent applicationComponant)
        {
            string useApache = GetParameterValue("application.http.useapache", applicationComponant);
            return (useApache != null && useApache.Equals("true", StringComparison.InvariantCultureIgnoreCase)) || string.IsNullOrEmpty(useApache);
        }

        /// <summary>
        /// Same rule as the instance overload, read straight from the module XML without
        /// install-data lookup.
        /// </summary>
        public static bool UseApache(XmlDocument xmlComposantApplication)
        {
            string useApache = xmlComposantApplication.SelectSingleNode("/module/application.http.useapache")?.InnerText;
            return (useApache != null && useApache.Equals("true", StringComparison.InvariantCultureIgnoreCase)) || string.IsNullOrEmpty(useApache);
        }

        /// <summary>
        /// Starts from the application component's version parameter. If the folders XML read
        /// through the command client contains a FOLDER with this ID, its VERSION child replaces
        /// that value. The final string is parsed by ParseHelper.ExtractVersion.
        /// </summary>
        public Version ApplicationVersion(string folderId)
        {
            string strCurrentVer = GetParameterValue("component.application.version", AdxSolution.ComponentApplication);
            Client.ISadFsq adxSadFsq = GetSadfsqClient();
            // folderId is placed inside single quotes in the XPath, so an ID containing a quote
            // changes the expression.
            string strXPath = "/INFOFOLDERS/ACTUAL" + "/FOLDER[@ID='" + folderId + "']";
            XmlNode foldersXmlFile = ConfigReadWriteHelper.ReadFoldersXml(AdxSolution.ComponentApplication.Path, adxSadFsq.GetHostName(), adxSadFsq, true);
            XmlNode folder = foldersXmlFile?.SelectSingleNode(strXPath);
            if (folder != null)
            {
                // Once the folder node exists, its VERSION text is used even when missing, which
                // yields a null version.
                strCurrentVer = folder.SelectSingleNode("./VERSION")?.InnerText;
            }
            return ParseHelper.ExtractVersion(strCurrentVer);
        }

        /// <summary>
        /// Builds the SQL Server instance string for command-line tools. Locally, the default
        /// instance is "." and a named instance "INST" on "db1,1450" gives ".\INST,1450". In the
        /// full-name case, a named instance gives "db1\INST,1450" with a port and "db1\INST"
        /// without one. The default instance keeps dbServerName as it is, for example "db1,1450".
        /// </summary>
        public string GetSqlInstanceString(string dbServerName, string sqlInstanceName, bool forceUseServerFullName)
        {
            string sqlInstanceString = ".";
            string sqlServerName = string.IsNullOrEmpty(sqlInstanceName) ? "MSSQLSERVER" : sqlInstanceName;

            // Default instance is [.]                      default instance is .
            // Sql instance for default sql server is       ".\MSSQLSERVER"
            // Sql instance for named instance sql server is ".\instancename"
            // Default port is 1433
            if (!"MSSQLSERVER".Equals(sqlServerName))
            {
                sqlInstanceString = ".\\" + sqlServerName;
                // The port is the part of the server name after its first comma; see
                // GetDatabasePort.
                if (!string.IsNullOrEmpty(GetDatabasePort(dbServerName)))
                {
                    string port = GetDatabasePort(dbServerName);
                    sqlInstanceString = ".\\" + sqlServerName + "," + port;
                }
            }

            // The server's full name replaces "." when the caller forces it, when the database and
            // application hosts differ, or when the solution has more than one main runtime or any
            // full runtime. In those cases the tool may run on a host other than the database
            // server.
            if (forceUseServerFullName || IsRemoteDatabaseComponent() || (AdxSolution.ComponentRuntimeMains?.Count > 1 || AdxSolution.ComponentRuntimesFull?.Count > 0))
            {
                // Sql server full name = servername\instancename
                sqlInstanceString = dbServerName + ("MSSQLSERVER".Equals(sqlServerName, StringComparison.CurrentCultureIgnoreCase) ? "" : "\\" + sqlServerName);
                if (!string.IsNullOrEmpty(GetDatabasePort(dbServerName)))
                {
                    // Host part before the comma, trimmed, so "db1 , 1450" gives "db1". The port
                    // is then re-attached after the instance name.
                    string remoteHostName = dbServerName.Substring(0, dbServerName.IndexOf(","))?.Trim();
                    string port = GetDatabasePort(dbServerName);
                    if (!"MSSQLSERVER".Equals(sqlServerName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        sqlInstanceString = remoteHostName + "\\" + sqlServerName + "," + port;
                    }
                }
            }
            return sqlInstanceString;
        }

        public string GetSqlInstanceString(bool forceUseServerFullName)
        {
            // The instance name comes from the database component's sqlinstance parameter and
            // defaults to the default-instance name, which makes the result "." locally.
            return GetSqlInstanceString(AdxSolution.ComponentDatabase.ServerName, AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlinstance") ?? "MSSQLSERVER", forceUseServerFullName);
        }

        public string GetSqlInstanceString()
        {
            return GetSqlInstanceString(false);
        }

        /// <summary>
        /// Returns the trimmed text after the first comma, so "db1, 1450" gives "1450". A null or
        /// comma-free name gives the empty string, which callers read as "no explicit port".
        /// </summary>
        public static string GetDatabasePort(string serverName)
        {
            if (serverName != null && serverName.Contains(","))
            {
                return serverName.Substring(serverName.IndexOf(",") + 1)?.Trim();
            }
            return string.Empty; // default port 1433
        }

        /// <summary>
        /// Describes the machine running this console (Config.LocalPlatform), not the runtime
        /// server.
        /// </summary>
        public static bool IsConsoleRunningOnWindows()
        {
            return IsWindows(Config.LocalPlatform);
        }

        public static bool IsConsoleRunningOnLinux()
        {
            return IsLinux(Config.LocalPlatform);
        }

        /// <summary>
        /// For a disconnected (manually configured) database, the platform comes from the admin
        /// install data. Otherwise it comes from the database component's platform parameter. Empty
        /// or unrecognised values give false.
        /// </summary>
        public bool IsLinuxDbClientPlatform()
        { 
            if (IsDisconnectedDatabase())
            {
                if (adxAdminHelper == null)
                {
                    adxAdminHelper = new AdxAdminHelper(AdxSolution, SelectedRuntime?.ToXml(), cfgConfig);
                }
                return IsLinux(adxAdminHelper.GetAdxAdmAdxInstall().Platform);
            }
            return IsLinux(AdxSolution.ComponentDatabase.GetStringValue("component.database.platform"));
        }

        /// <summary>
        /// Any runtime not recognised as Linux counts as Windows, including one whose platform is
        /// unknown.
        /// </summary>
        public bool IsWinRuntimePlatform()
        {
            return !IsLinuxRuntimePlatform();
        }

        /// <summary>
        /// The runtime's own platform parameter wins when present. Otherwise the platform reported
        /// by the admin install is used. Many script builders call this several times, and each
        /// call without the parameter goes back to the admin helper.
        /// </summary>
        public bool IsLinuxRuntimePlatform()
        {
            string platform = SelectedRuntime.GetStringValue("component.runtime.platform");
            if (!string.IsNullOrEmpty(platform))
            {
                return IsLinux(platform);
            }

            if (adxAdminHelper == null)
            {
                adxAdminHelper = new AdxAdminHelper(AdxSolution, SelectedRuntime?.ToXml(), cfgConfig);
            }
            return IsLinux(adxAdminHelper.GetAdxAdmAdxInstall()?.Platform);
        }

        public static bool IsWindows(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            // Matches either Windows constant ignoring case. An empty or null value is never
            // Windows.
            return (string.Compare(value, ConfigCST.CST_WIN64, true) == 0 || string.Compare(value, ConfigCST.CST_WIN32, true) == 0);
        }

        public static bool IsLinux(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            // Only the Unix constant, compared ignoring case, counts as Linux. An empty or null
            // value is never Linux.
            return string.Compare(value, ConfigCST.CST_UNIX, true) == 0;
        }

        public bool IsRemoteDatabaseComponent()
        {
            // Compares the application server with the database server, not with the selected
            // runtime's server.
            return IsRemoteDb(AdxSolution.ComponentApplication?.ServerName, AdxSolution.ComponentDatabase?.ServerName, cfgConfig);
        }

        /// <summary>
        /// Both names are resolved to full host names with cfgConfig. The database is remote only
        /// when both resolve to non-empty names that differ ignoring case, so a name that cannot be
        /// resolved makes the result false.
        /// </summary>
        public static bool IsRemoteDb(string serverApplicationName, string serverDbName, Resources.Configuration.Config cfgConfig)
        {
            string appFullName = Client.Server.GetFullHostName(serverApplicationName, cfgConfig);
            string dbFullName = Client.Server.GetFullHostName(serverDbName, cfgConfig);

            return !string.IsNullOrEmpty(appFullName) && !string.IsNullOrEmpty(dbFullName) && !appFullName.Equals(dbFullName, StringComparison.CurrentCultureIgnoreCase);
        }

        public bool IsDisconnectedDatabase()
        {
            // The manualconf flag marks a database whose settings were entered by hand. Several
            // methods then read the sqlbase name or the admin platform instead of the component
            // values.
            return AdxSolution.ComponentDatabase.GetBoolValue("component.database.manualconf");
        }

        /// <summary>
        /// Main lookup for configuration values. With a config present and the component in UPDATE
        /// or IDLE state, the admin install value (trimmed) is tried first. An empty result falls
        /// back to the component's own value. A null component is replaced by SelectedRuntime only
        /// inside the mode checks, so the final fallback returns null for it.
        /// </summary>
        public string GetParameterValue(string paramName, AdxComponents.IAdxComponent componentSolution)
        {
            string value = null;
            if (cfgConfig != null)
            {
                // Each call can ask the admin install data up to three times: update status, idle
                // status, then the value itself.
                if (IsUpdateMode(componentSolution) || IsIdleMode(componentSolution))
                {
                    value = GetAdxInstallValue(paramName, componentSolution);
                }
            }
            if (string.IsNullOrEmpty(value))
            {
                value = componentSolution?.GetStringValue(paramName);
            }
            return value;
        }

        /// <summary>
        /// Creates the shared admin helper if needed. Returns null when the install data has no
        /// matching component or no value for the key, and the trimmed value otherwise.
        /// </summary>
        private string GetAdxInstallValue(string paramName, AdxComponents.IAdxComponent componentSolutions)
        {
            if (adxAdminHelper == null)
            {
                adxAdminHelper = new AdxAdminHelper(AdxSolution, SelectedRuntime?.ToXml(), cfgConfig);
            }
            return adxAdminHelper.GetAdxInstallComponent(componentSolutions)?.GetStringValue(paramName)?.Trim();
        }

        /// <summary>
        /// Configured system login, or "system" when the parameter is missing or empty.
        /// </summary>
        public string GetOracleSystemLogin()
        {
            string login = AdxSolution.ComponentDatabase.GetStringValue("database.software.sqlsystemlogin");
            if (!string.IsNullOrEmpty(login))
            {
                return login;
            }
            return "system";
        }

        public string GetOracleSystemPwd()
        {
            // Stored passwords are kept encrypted in the component and decrypted on each call
            // through AdxServer.DecryptPasswd.
            return Client.AdxServer.DecryptPasswd(AdxSolution.ComponentDatabase.GetStringValue("database.software.sqlsystempwd"));
        }

        /// <summary>
        /// Configured internal login, or "SYS" when the parameter is missing or empty.
        /// </summary>
        public string GetOracleInternalLogin()
        {
            string login = AdxSolution.ComponentDatabase.GetStringValue("database.software.orainternallogin");
            if (!string.IsNullOrEmpty(login))
            {
                return login;
            }
            return "SYS";
        }

        public static string GetOracleInternalLogin(XmlDocument configComponentDatabase)
        {
            // Reads the element under /module and trims it; a missing element gives null and so
            // the "SYS" fallback.
            string login = configComponentDatabase.SelectSingleNode("/module/database.software.orainternallogin")?.InnerText.Trim();
            if (!string.IsNullOrEmpty(login))
            {
                return login;
            }
            return "SYS";
        }

        public string GetOracleInternalPwd()
        {
            return Client.AdxServer.DecryptPasswd(AdxSolution.ComponentDatabase.GetStringValue("database.software.orainternalpwd"));
        }

        /// <summary>
        /// A configured login always wins. Without one, the fallback depends on the database type:
        /// "AZUREPOOL" (exact, case-sensitive) gets "yoursa" and every other type gets "sa".
        /// </summary>
        public string GetSqlServerLogin()
        {
            string login = AdxSolution.ComponentDatabase.GetStringValue("database.software.sqlinternallogin");
            if ("AZUREPOOL".Equals(AdxSolution.ComponentDatabase.Type))
            {
                if (!string.IsNullOrEmpty(login))
                {
                    return login;
                }
                return "yoursa";
            }
            if (!string.IsNullOrEmpty(login))
            {
                return login;
            }
            return "sa";
        }

        public static string GetSqlServerLogin(XmlDocument configComponentDatabase)
        {
            string login = configComponentDatabase.SelectSingleNode("/module/database.software.sqlinternallogin")?.InnerText.Trim();
            // The type comes from the /module "type" attribute and is compared case-sensitively,
            // as in the instance overload.
            if ("AZUREPOOL".Equals(configComponentDatabase.SelectSingleNode("/module").Attributes["type"].InnerText))
            {
                if (!string.IsNullOrEmpty(login))
                {
                    return login;
                }
                return "yoursa";
            }
            if (!string.IsNullOrEmpty(login))
            {
                return login;
            }
            return "sa";
        }

        public string GetSqlServerPassword()
        {
            return Client.AdxServer.DecryptPasswd(AdxSolution.ComponentDatabase.GetStringValue("database.software.sqlinternalpwd"));
        }

        public static string GetSqlServerPassword(XmlDocument configComponentDatabase)
        {
            // Decrypts the element text directly.
            return Client.AdxServer.DecryptPasswd(configComponentDatabase.SelectSingleNode("/module/database.software.sqlinternalpwd").InnerText);
        }

        public string GetAdxServerLogin()
        {
            // Service account of the selected runtime, read from the runtime component without
            // install-data lookup.
            return SelectedRuntime.GetStringValue("runtime.login.adxserviceusr");
        }

        public string GetAdxServerPwd()
        {
            return Client.AdxServer.DecryptPasswd(SelectedRuntime.GetStringValue("runtime.login.adxservicepwd"));
        }

        public string GetDbFolderPwd()
        {
            // When the decrypted folder password is empty, the fixed fallback "tiger" is returned.
            string pwd = Client.AdxServer.DecryptPasswd(AdxSolution.ComponentDatabase.GetStringValue("database.software.sqlfolderpwd"));
            if (!string.IsNullOrEmpty(pwd))
            {
                return pwd;
            }
            return "tiger";
        }

        /// <summary>
        /// Raw string form of the runtime version, resolved through GetParameterValue like the
        /// parsed form below.
        /// </summary>
        public string GetRawRuntimeVersion()
        {
            return GetParameterValue("component.runtime.version", SelectedRuntime);
        }

        public Version GetRuntimeVersion()
        {
            string value = GetParameterValue("component.runtime.version", SelectedRuntime);
            // Every runtime version gate in this class ends here. An unparsable value gives null,
            // and all gates then return false.
            return ParseHelper.ExtractVersion(value);
        }

        public bool GetAtxIndDisabled()
        {
            // A missing or empty value is treated as "TRUE" and gives true. Text that
            // bool.TryParse rejects, such as "yes", gives false.
            string value = GetParameterValue("runtime.system.atxinddisabled", SelectedRuntime); // default is true
            bool.TryParse(string.IsNullOrEmpty(value) ? "TRUE" : value, out bool result);
            return result;
        }

        public bool GetFDECacheDisabled()
        {
            // A missing or unparsable value leaves result at false.
            bool.TryParse(GetParameterValue("runtime.system.fdecachedisabled", SelectedRuntime), out bool result);
            return result;
        }

        public bool GetAdxCacheEnabled()
        {
            // Same as the FDE cache flag: only text that bool.TryParse reads as true enables it.
            bool.TryParse(GetParameterValue("runtime.system.adxcacheenabled", SelectedRuntime), out bool result);
            return result;
        }

        /// <summary>
        /// From R091 (below 140), an ODBC tools directory is required: the runtime parameter first,
        /// then the database parameter. If both are empty, an Exception carrying the diagnostic
        /// text is thrown. Before R091 the tools stay null and the DB home (runtime first, then
        /// database) is returned, which may itself be null.
        /// </summary>
        public string GetOdbcToolsDirectory()
        {
            string sqlodbctools = null;
            if (HasSqlCmd())
            {
                sqlodbctools = GetParameterValue("runtime.odbc.tools", SelectedRuntime)?.Trim();
                if (string.IsNullOrEmpty(sqlodbctools))
                {
                    sqlodbctools = AdxSolution.ComponentDatabase.GetStringValue("database.software.sqlodbctools")?.Trim();
                }
                if (string.IsNullOrEmpty(sqlodbctools))
                {
                    // The message comes from DiagnoticSqlOdbcToolsParameter, so the user sees
                    // which parameter to fill in and where to edit it.
                    throw new Exception(DiagnoticSqlOdbcToolsParameter());
                }
            }

            string dbHome = GetParameterValue("runtime.odbc.dbhome", SelectedRuntime)?.Trim();
            if (string.IsNullOrEmpty(dbHome))
            {
                dbHome = AdxSolution.ComponentDatabase.GetStringValue("database.software.dbhome")?.Trim();
            }

            string strFtpRoot = sqlodbctools;

            if (string.IsNullOrEmpty(sqlodbctools))
            {
                strFtpRoot = dbHome;
            }
            
            return strFtpRoot;
        }

        /// <summary>
        /// Takes the first non-empty result of three checks in order: runtime tools for a remote
        /// database, database tools for a disconnected database, then database tools
        /// unconditionally. The localized "errSqlODBCToolsRequired" text is placed in front. When
        /// every check is empty, only that text is returned.
        /// </summary>
        public string DiagnoticSqlOdbcToolsParameter()
        {
            string errorMessage = CheckRuntimeODBCTools();
            if (string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = CheckDbComponentRemoteSQLServer();
            }
            if (string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = CheckDbComponentSqlOdbcTools();
            }
            errorMessage = ResourceHelper.GetText(cfgConfig).GetText("errSqlODBCToolsRequired") + errorMessage;
            return errorMessage;
        }

        /// <summary>
        /// Returns an empty string when the value is present. The component label is chosen by
        /// reference: SelectedRuntime gives "Runtime", the application gives "Application", and any
        /// other component is labelled "Database".
        /// </summary>
        private string CheckParamValueFriendlyMesg(string paramName, AdxComponents.IAdxComponent component)
        {
            string errorMessage = string.Empty;
            if (string.IsNullOrEmpty(GetParameterValue(paramName, component)))
            {
                string strComponent = "Database";
                if (component == SelectedRuntime)
                {
                    strComponent = "Runtime";
                }
                else if (component == AdxSolution.ComponentApplication)
                {
                    strComponent = "Application";
                }

                errorMessage += Config.LocalPlatformBr + "Parameter '" + paramName + "' is missing or empty, " + strComponent + " component.";
            }
            return errorMessage;
        }

        /// <summary>
        /// The runtime version is always checked. From R091, it also checks the runtime ODBC tools
        /// for a remote database or the database tools for a local one. The editing hint is
        /// appended only if something is missing. With no version, HasSqlCmd is false, so only the
        /// version message appears.
        /// </summary>
        public string CheckMandatoryParametersSQLServer()
        {
            string errorMessage = string.Empty;

            errorMessage += CheckParamValueFriendlyMesg("component.runtime.version", SelectedRuntime);

            if (HasSqlCmd())
            {
                if (IsRemoteDatabaseComponent())
                {
                    errorMessage += CheckParamValueFriendlyMesg("runtime.odbc.tools", SelectedRuntime);
                }
                else
                {
                    errorMessage += CheckParamValueFriendlyMesg("database.software.sqlodbctools", AdxSolution.ComponentDatabase);
                }
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                errorMessage += "\nYou can switch to 'Expert mode' with the treeview mode, or edit file solution.xml with menu 'Solutions / Edit file solution.xml'" + Config.LocalPlatformBr;
            }

            return errorMessage;
        }

        /// <summary>
        /// Reports the runtime ODBC tools as missing only when the database is remote; a local
        /// database leaves the message empty.
        /// </summary>
        private string CheckRuntimeODBCTools()
        {
            string errorMessage = string.Empty;
            string parameter = GetParameterValue("runtime.odbc.tools", SelectedRuntime);
            if (IsRemoteDatabaseComponent() && string.IsNullOrEmpty(parameter))
            {
                errorMessage = Config.LocalPlatformBr + "Please enter a value for parameter 'runtime.odbc.tools', Runtime component. You can switch to 'Expert mode' " +
                    "with the treeview mode, or edit file solution.xml with menu 'Solutions / Edit file solution.xml'. " + Config.LocalPlatformBr;
            }
            return errorMessage;
        }

        /// <summary>
        /// Fires only for a disconnected (manualconf) database with an empty database tools
        /// parameter.
        /// </summary>
        private string CheckDbComponentRemoteSQLServer()
        {
            string errorMessage = string.Empty;
            string parameter = GetParameterValue("database.software.sqlodbctools", AdxSolution.ComponentDatabase);
            if (IsDisconnectedDatabase() && string.IsNullOrEmpty(parameter))
            {
                errorMessage = Config.LocalPlatformBr + "Please  enter a value for parameter 'database.software.sqlodbctools'. You can also edit the file solution.xml with menu 'Solutions / Edit file solution.xml'. " + Config.LocalPlatformBr;
            }
            return errorMessage;
        }

        /// <summary>
        /// Final fallback in the diagnostic chain: the message is set whenever the database tools
        /// parameter is empty, whatever the topology.
        /// </summary>
        private string CheckDbComponentSqlOdbcTools()
        {
            string errorMessage = string.Empty;
            string parameter = GetParameterValue("database.software.sqlodbctools", AdxSolution.ComponentDatabase);
            if (string.IsNullOrEmpty(parameter))
            {
                errorMessage = Config.LocalPlatformBr + "Please  enter a value for parameter 'database.software.sqlodbctools'. ";
            }
            return errorMessage;
        }

        #region Warnings and diagnostics
        /// <summary>
        /// Only SQLSERVER databases are examined, and only when the runtime is before R091:
        /// HasLoginPasswordVariables is false, which also covers an unknown version or majors from
        /// 140. Two independent warnings are possible, one for a database server major above 13 and
        /// one for a system login other than "sa".
        /// </summary>
        public void DiagnoseErrorCompliancy(IMonitoredTrace traceHelper)
        {
            // Test compliancy with database sqlserver V14 and runtime < R091
            switch (AdxSolution.ComponentDatabase.Type?.ToUpper())
            {
                case "ORACLE":
                case "AZUREPOOL":
                case "POSTGRESQL":
                    break;
                case "SQLSERVER":
                    if (HasLoginPasswordVariables() == false)
                    {
                        var version = GetDataBaseServerVersion();
                        if (version?.Major > 13)
                        {
                            traceHelper.Warning(string.Format("Be careful your Runtime version is '{0}' and Database server is V{1} (SQL Server {2}) : you cannot use MS SQLServer superior to V13 (MS SQLServer 2016) if your runtime is previous to R091.",GetRuntimeVersion(), version.Major, RequirementHelper.GetPublicSQLVersion(version)));
                        }
                        // The comparison is case-sensitive, so a configured "SA" also triggers the
                        // warning.
                        if (!GetSqlServerLogin().Equals("sa"))
                        {
                            traceHelper.Warning(string.Format("Be careful your Runtime version is '{0}' : you cannot use an other user than 'sa'  as sysadmin and a customized password, if your Runtime is previous to R091.", GetRuntimeVersion()));
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Appends "binn" on Windows or "bin" on Linux, then sqlcmd from R091 or osql before it.
        /// Windows tools in "C:\Tools" give "C:\Tools\binn\sqlcmd", and Linux "/opt/tools/" gives
        /// "/opt/tools/bin/sqlcmd". GetOdbcToolsDirectory throws first when R091+ tools are not
        /// configured.
        /// </summary>
        public string GetSqlCmdPath()
        {
            string sqlCmdPath = GetOdbcToolsDirectory();
            string separator = IsLinuxRuntimePlatform() ? "/" : "\\";
            // Adds the platform separator only when it is missing, so "C:\Tools" and "C:\Tools\"
            // give the same result.
            if (!sqlCmdPath.EndsWith(separator))
            {
                sqlCmdPath += separator;
            }
            sqlCmdPath += (IsLinuxRuntimePlatform() ? "bin" + separator : "binn" + separator) + (HasSqlCmd() ? SQLCMD : OSQL);
            return sqlCmdPath;
        }

        /// <summary>
        /// Variant that never throws. Runtime values are read directly (no install-data lookup),
        /// and database values come from the given XML. The DB home is used when no tools path is
        /// found. When neither exists, the null or empty input is returned without a suffix.
        /// </summary>
        public string GetSqlCmdPath(XmlDocument configComponentDatabase)
        {
            string sqlodbctools = null;
            if (HasSqlCmd())
            {
                sqlodbctools = SelectedRuntime?.GetStringValue("runtime.odbc.tools")?.Trim();
                if (string.IsNullOrEmpty(sqlodbctools))
                {
                    sqlodbctools = configComponentDatabase.SelectSingleNode("/module/database.software.sqlodbctools")?.InnerText.Trim();
                }
            }

            string dbHome = SelectedRuntime?.GetStringValue("runtime.odbc.dbhome")?.Trim();
            if (string.IsNullOrEmpty(dbHome))
            {
                dbHome = configComponentDatabase.SelectSingleNode("/module/database.software.dbhome")?.InnerText.Trim();
            }

            string separator = IsLinuxRuntimePlatform() ? "/" : "\\";
            string sqlCmdPath = sqlodbctools;
            if (string.IsNullOrEmpty(sqlodbctools) && !string.IsNullOrEmpty(dbHome))
            {
                sqlCmdPath = dbHome;
            }
            if (!string.IsNullOrEmpty(sqlCmdPath))
            {
                if (!sqlCmdPath.EndsWith(separator))
                {
                    sqlCmdPath += separator;
                }
                sqlCmdPath += (IsLinuxRuntimePlatform() ? "bin" + separator : "binn" + separator) + (HasSqlCmd() ? SQLCMD : OSQL);
            }
            return sqlCmdPath;
        }

        /// <summary>
        /// Only a Linux database client is checked against odbc.ini. On any other platform the data
        /// source is assumed to exist and true is returned.
        /// </summary>
        public bool CheckOdbcDatasource(string dbSourceName, IMonitoredTrace traceHelper)
        {
            bool found = true;
            if (IsLinuxDbClientPlatform())
            {
                traceHelper.Info("Check Odbc datasource " + dbSourceName + ", server " + SelectedRuntime.ServerName);
                found = CheckLinuxOdbcDataSource(dbSourceName, traceHelper);
            }
            return found;
        }

        /// <summary>
        /// Looks for the section header "[name]" anywhere in the file, ignoring case; "X3PROD" is
        /// found as "[x3prod]". Missing or empty file content gives false.
        /// </summary>
        private bool CheckLinuxOdbcDataSource(string dbSourceName, IMonitoredTrace traceHelper)
        {
            bool found = false;
            string dataSources = GetLinuxOdbcDataSources(traceHelper);
            if (!string.IsNullOrEmpty(dataSources) && dataSources.IndexOf("[" + dbSourceName + "]", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                found = true;
            }
            return found;
        }

        /// <summary>
        /// The runtime's name is used unless forcedblink is true and a dblink value exists, in
        /// which case that value replaces it.
        /// </summary>
        public string DbLinkODBCName()
        {
            string dbLinkName = SelectedRuntime.Name;
            if (SelectedRuntime.GetBoolValue("runtime.odbc.forcedblink") && SelectedRuntime.GetStringValue("runtime.odbc.dblink") != null)
            {
                dbLinkName = SelectedRuntime.GetStringValue("runtime.odbc.dblink");
            }
            return dbLinkName;
        }

        /// <summary>
        /// Reads the fixed path /etc/odbc.ini through the command client. The result is null when
        /// the file does not exist, and otherwise its bytes decoded as UTF-8.
        /// </summary>
        public string GetLinuxOdbcDataSources(IMonitoredTrace traceHelper)
        {
            string content = null;
            string odbcIniPath = "/etc/odbc.ini";
            Client.ISadFsq sadfsqCli = GetSadfsqClient();
            string result = sadfsqCli.IsFileExistUnix(odbcIniPath);
            if (result == Client.AdxServer.CST_RESPONSE_OK)
            {
                result = sadfsqCli.GetFile(odbcIniPath, out byte[] fileContent);
                if (result != Client.AdxServer.CST_RESPONSE_OK)
                {
                    traceHelper.Error("Error while getting file '" + odbcIniPath + "' : " + result + ". (CreateSqlOdbcLinux)");
                }
                content = Encoding.UTF8.GetString(fileContent);
            }
            return content;
        }

        public static string BytesToStringConverted(byte[] bytes)
        {
            // StreamReader picks the encoding from a byte-order mark if there is one and otherwise
            // decodes as UTF-8.
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                using (StreamReader streamReader = new StreamReader(stream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Parses the version cached on the command client. WarningPowerShellVersion stores it
        /// there after probing, so before that probe this may be null.
        /// </summary>
        public Version GetPowerShellVersion()
        {
            return ParseHelper.ExtractVersion(GetSadfsqClient().PowerShellCoreVersion);
        }

        public Version GetDataBaseServerVersion()
        {
            // Goes through GetParameterValue, so during UPDATE or IDLE the installed database
            // version is used.
            return ParseHelper.ExtractVersion(GetParameterValue("database.software.dbver", AdxSolution.ComponentDatabase));
        }

        /// <summary>
        /// A disconnected database names its SQL database in the sqlbase parameter; otherwise the
        /// component name is the database name.
        /// </summary>
        public string GetDatabaseName()
        {
            string databaseName = AdxSolution.ComponentDatabase.Name;
            if (IsDisconnectedDatabase())
            {
                databaseName = AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlbase");
            }
            return databaseName;
        }

        /// <summary>
        /// Returns a shell variable reference rather than a path. It is expanded by the environment
        /// script that the generated batch runs first. Linux always gets the sqlcmd variable;
        /// Windows gets osql before R091.
        /// </summary>
        public string GetSqlCmdOrOSqlVAR()
        {
            if (IsLinuxRuntimePlatform())
            {
                return "${EXE_SQLCMD}";
            }
            if (!HasSqlCmd())
            {
                return "%EXE_OSQL%";
            }
            return "%EXE_SQLCMD%";
        }

        /// <summary>
        /// Returns true only for an OK response. A null client or any other response gives false.
        /// </summary>
        public bool CheckFileExists(string sadfsqRemotefullname)
        {
            if (GetSadfsqClient()?.IsFileExist(sadfsqRemotefullname) == Client.AdxServer.CST_RESPONSE_OK)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command client of the admin install, created through the shared helper. It may be null
        /// when the admin helper finds no install.
        /// </summary>
        private Client.ISadFsq GetSadfsqClient()
        {
            if (adxAdminHelper == null)
            {
                adxAdminHelper = new AdxAdminHelper(AdxSolution, SelectedRuntime?.ToXml(), cfgConfig);
            }
            return adxAdminHelper.GetAdxAdmAdxInstall()?.AdxSadfsqCli;
        }

        /// <summary>
        /// Searches for bcp in three stages. From R091 it uses the configured ODBC tools directory.
        /// Next it tries the first "where bcp" hit on the server's PATH. Last it falls back to
        /// GetBcpPathLegacy. Runtime and database values are read directly, without install-data
        /// lookup.
        /// </summary>
        public string GetBcpPath(IMonitoredTrace traceHelper)
        {
            if (this.HasSqlCmd()) // R091
            {
                // try to find odbc tools
                string key = "runtime.odbc.tools";
                string sqlodbctools = SelectedRuntime.GetStringValue(key)?.Trim();
                if (string.IsNullOrEmpty(sqlodbctools))
                {
                    key = "database.software.sqlodbctools";
                    sqlodbctools = AdxSolution.ComponentDatabase.GetStringValue(key)?.Trim();
                }
                if (!string.IsNullOrEmpty(sqlodbctools))
                {
                    // Windows gets "<tools>\Binn\bcp.exe" and Linux "<tools>/bin/bcp", with no
                    // check that the file exists.
                    string bcpPath = sqlodbctools + "\\Binn\\bcp.exe";
                    if (IsLinuxRuntimePlatform()) { bcpPath = sqlodbctools + "/bin/bcp"; }
                    traceHelper.Info("Bcp path built from key '" + key + "', runtime " + SelectedRuntime?.Name + ": " + sqlodbctools);
                    return bcpPath;
                }
                else
                {
                    traceHelper.Info("Key '" + key + "' is missing in configurations.xml");
                }
            }

            Client.ISadFsq sadfsqCli = GetSadfsqClient();

            // Try to find bcp in path
            string strOut = null;
            string strErr = null;
            // The output is trusted only when the response is OK, stdout is non-empty and stderr
            // is empty. The first line is the first match in PATH order.
            string result = sadfsqCli?.RunCmd("where bcp", out strOut, out strErr);

            if (result == Client.AdxServer.CST_RESPONSE_OK && !string.IsNullOrEmpty(strOut) && string.IsNullOrEmpty(strErr))
            {
                StringReader reader = new StringReader(strOut);
                string line = reader.ReadLine();
                if (!string.IsNullOrEmpty(line))
                {
                    traceHelper.Info("Bcp path built from system PATH variable : " + line);
                    return line;
                }
            }

            // Try to find bcp in database home
            return GetBcpPathLegacy(traceHelper);
        }

        /// <summary>
        /// Builds bcp's path from the DB home and the database version. A version that is not a
        /// plain integer, such as "14.0", falls back to 14. Versions 13 and 14 use the 130 SDK
        /// folder, 15 and 16 the 170 folder, and any other version uses
        /// "&lt;dbhome&gt;\Binn\bcp.exe" unchanged.
        /// </summary>
        private string GetBcpPathLegacy(IMonitoredTrace traceHelper)
        {
            // Seems quite easy but : >= R091 DbHome variable = [Microsoft SDK client path] we use it only for runtime prior to R091
            string sqlPath = SelectedRuntime.GetStringValue("runtime.odbc.dbhome")?.Trim();
            if (string.IsNullOrEmpty(sqlPath))
            {
                sqlPath = AdxSolution.ComponentDatabase.GetStringValue("database.software.dbhome");
            }
            if (!Int32.TryParse(AdxSolution.ComponentDatabase.GetStringValue("database.software.dbver"), out int numVer))
            {
                numVer = 14;
            }

            // Drops the last nine characters of the DB home to reach its parent.
            // "D:\Sql\ABCDEFGHI" becomes "D:\Sql\", so version 15 gives "D:\Sql\Client
            // SDK\ODBC\170\Tools\Binn\bcp.exe".
            string cAdx = sqlPath.Substring(0, sqlPath.Length - 9) ?? "";
            cAdx += cAdx.EndsWith("\\") ? string.Empty : "\\";
            string strSdk;
            switch (numVer)
            {
                case 13:
                case 14:
                    strSdk = cAdx + "Client SDK\\ODBC\\130\\Tools\\Binn\\bcp.exe";
                    break;
                case 15:
                case 16:
                    strSdk = cAdx + "Client SDK\\ODBC\\170\\Tools\\Binn\\bcp.exe";
                    break;
                default:
                    strSdk = sqlPath + "\\Binn\\bcp.exe";
                    break;
            }
            traceHelper.Info(string.Format("Bcp path : {0}   DbHome: {1}  DbVersion: {2}", strSdk, sqlPath, numVer));
            return strSdk;
        }

        /// <summary>
        /// Builds a script for the database type and runtime platform, runs it on the runtime
        /// server and returns "ok" or "ko". Oracle on Windows first runs tmp\&lt;folder&gt;.sql
        /// through sqlplus with the system account and then calls adxora. On Linux it only sources
        /// .profile before adxora. SQL Server types call adxodbc with environment variables the
        /// profile or env.bat sets.
        /// </summary>
        public string CreateAdxFile(string folderName, string pstrPwd, IMonitoredTrace traceHelper)
        {
            IText txtHelper = ResourceHelper.GetText(cfgConfig);

            traceHelper.Info(txtHelper.GetText("msgBeginPwdAdx"));

            string dir = SelectedRuntime.Path;

            string batch = null;
            switch (AdxSolution.ComponentDatabase.Type?.ToUpper())
            {
                case "ORACLE":
                    if (IsLinuxRuntimePlatform())
                    {
                        batch = ". " + dir + "/.profile\n";
                    }
                    else
                    {
                        batch = "Call " + dir + "\\bin\\env.bat\r\n";
                        batch += "sqlplus " + GetOracleSystemLogin() + "/" + GetOracleSystemPwd() + "  @" + dir + "\\tmp\\" + folderName + ".sql\r\n";
                    }

                    // "-d <data source>   Database tablespace in which tables must be created.
                    string tablespaceName = GetOracleTableSpace(folderName, traceHelper);
                    traceHelper.Debug("CreateAdxFile(folder: " + folderName + ", pwd : <hidden>)  Tablespace found : '" + tablespaceName + "'. ");
                    batch += "adxora -b " + AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.orasid") + " -u " + folderName + " -p " + pstrPwd +
                            ((string.IsNullOrEmpty(tablespaceName)) ? string.Empty : " -d " + tablespaceName + " ") +
                            " " + folderName;
                    break;
                case "AZUREPOOL":
                case "SQLSERVER":
                    if (IsLinuxRuntimePlatform())
                    {
                        batch = ". " + dir + "/.profile\n";
                        batch += "adxodbc -b ${SQLS7_SID} -u " + folderName + " -p " + pstrPwd + " -d ${DATASOURCE} " + folderName;                        
                    }
                    else
                    {
                        batch = "Call " + dir + "\\bin\\env.bat\r\n";
                        batch += "adxodbc -b %SQLS7_SID% -u " + folderName + " -p " + pstrPwd + " -d %DATASOURCE% " + folderName;
                    }
                    break;
                default:
                    traceHelper.Error("Unknown database type  " + AdxSolution.ComponentDatabase.Type + ". (LibAdm.CreateAdxFile)");
                    break;
            }

            Client.ISadFsq sadfsqCli = GetSadfsqClient();
            // The command runs on the runtime server, so paths and variables are those of that
            // server.
            string result = sadfsqCli.RunCmd(batch, out var stdout, out var stderr);

            // The folder password is replaced in the logged text so that it does not reach the
            // debug trace.
            traceHelper.Debug("Create adxodbc. Command: " +  batch?.Replace(pstrPwd, "<hidden>"));

            // A non-OK response or any text on the error stream counts as failure. All three
            // outputs are logged together under the localized SQL error text.
            if (result != Client.AdxServer.CST_RESPONSE_OK || stderr != "")
            {
                traceHelper.Error(txtHelper.GetText("errExecSQL") + Config.LocalPlatformBr + result + Config.LocalPlatformBr + stdout + Config.LocalPlatformBr + stderr);
                return "ko";
            }
            traceHelper.Info(txtHelper.GetText("msgEndPwdAdx"));
            return "ok";
        }

        /// <summary>
        /// Asks Oracle for db_block_size through sqlplus. Returns -1 when the command fails or its
        /// output contains "ERROR", and -2 when no number is found. maxTableSpaceMb is set only for
        /// a positive block size.
        /// </summary>
        public int GetOracleDbBlockSize(BeldeLix.Console.Traces.ITrace traceHelper, out int maxTableSpaceMb)
        {
            maxTableSpaceMb = -1;
            string strCmd = "show parameter db_block_size";
            string strPath = SelectedRuntime.Path;
            string batch = string.Empty;

            if (IsLinuxRuntimePlatform())
            {
                batch += ". " + strPath + "/.profile\n";
                batch += "cd " + strPath + "/tmp\n";
                // On Linux the ';' is escaped with a backslash so that the shell passes it to
                // sqlplus. -S suppresses banners and -L stops after one failed login instead of
                // prompting.
                batch += "echo " + strCmd + " \\; | sqlplus -S -L " + GetOracleSystemLogin() + "/" + GetOracleSystemPwd() + "\n";
            }
            else
            {
                batch += "call " + strPath + "\\bin\\env.bat\r\n";
                batch += "cd /d " + strPath + "\\tmp\r\n";
                // %EXE_SQL% is expanded by cmd after env.bat has run in the same batch.
                batch += "echo " + strCmd + "; | %EXE_SQL% -S -L " + GetOracleSystemLogin() + "/" + GetOracleSystemPwd() + "\r\n";
            }

            Client.ISadFsq sadfsqCli = GetSadfsqClient();
            string result = sadfsqCli.RunCmd(batch, out var stdout, out var stderr);

            if (result != Client.AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(stderr))
            {
                traceHelper.Error(stdout);
                traceHelper.Error("Error in GetOracleDbBlockSize(). Message : " + stderr);
                return -1;
            }
            // Any "ERROR" in the output, in any case, is treated as a failed query even when
            // stderr is empty.
            if (stdout.IndexOf("ERROR", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                traceHelper.Error("Error in GetOracleDbBlockSize(). Message : " + stdout);
                return -1;
            }

            string transformed = null;
            using (StringReader sr = new StringReader(stdout))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // Keeps the last line starting with "db_block_size"; its value is one of its
                    // words.
                    if (!string.IsNullOrEmpty(line) && line.StartsWith("db_block_size"))
                    {
                        transformed = line;
                    }
                }
            }
            int dbBlockSize = -2;
            foreach (var word in (transformed ?? string.Empty).Split(new char[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // The first purely numeric word wins. For "db_block_size  integer  8192" the words
                // are split on tabs and spaces, and 8192 is taken.
                if (Regex.IsMatch(word, @"^\d+$"))
                {
                    if (Int32.TryParse(word, out dbBlockSize))
                    {
                        break;
                    }
                }
            }
            if (dbBlockSize > 0)
            {
                double d = 4194.303; // block size 16380 * oracle 256 max table files = 4194303 mb
                // The product is truncated to int before the integer division. For 8192: 4194.303
                // × 8192 = 34359730.176, truncated to 34359730, and 34359730 / 1024 = 33554.
                maxTableSpaceMb = (int)(d * dbBlockSize) / 1024; // mb to gb
            }
            return dbBlockSize;
        }

        /// <summary>
        /// Queries the folder user's default tablespace. On Linux the single quotes are
        /// backslash-escaped so the shell passes them to sqlplus. Folder "SEED" gives
        /// USERNAME=\'SEED\' on Linux and USERNAME='SEED' on Windows. The result is null when the
        /// command fails or the output contains "ERROR".
        /// </summary>
        public string GetOracleTableSpace(string foldername, IMonitoredTrace traceHelper)
        {
            string strCmd = "select DEFAULT_TABLESPACE from dba_users where USERNAME=" + (IsLinuxRuntimePlatform() ? "\\" : string.Empty) +
                "'" + foldername + (IsLinuxRuntimePlatform() ? "\\" : string.Empty) + "'";
            string strPath = SelectedRuntime.Path;
            string batch = string.Empty;

            if (IsLinuxRuntimePlatform())
            {
                batch += ". " + strPath + "/.profile\n";
                batch += "cd " + strPath + "/tmp\n";
                batch += "echo " + strCmd + " \\; | sqlplus -S -L " + GetOracleSystemLogin() + "/" + GetOracleSystemPwd() + "\n";
            }
            else
            {
                batch += "call " + strPath + "\\bin\\env.bat\r\n";
                batch += "cd /d " + strPath + "\\tmp\r\n";
                batch += "echo " + strCmd + "; | %EXE_SQL% -S -L " + GetOracleSystemLogin() + "/" + GetOracleSystemPwd() + "\r\n";
            }

            Client.ISadFsq sadfsqCli = GetSadfsqClient();
            string result = sadfsqCli.RunCmd(batch, out var stdout, out var stderr);

            if (result != Client.AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(stderr))
            {
                traceHelper.Error(stdout);
                traceHelper.Error("Error in GetOracleTableSpace(). Message : " + stderr);
                return null;
            }
            if (stdout.IndexOf("ERROR", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                traceHelper.Error("Error in GetOracleTableSpace(). Message : " + stdout);
                return null;
            }

            string transformed = null;
            using (StringReader sr = new StringReader(stdout))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // Skips the column header and the dashed separator line; the last remaining
                    // non-empty line is returned as the tablespace.
                    if (!string.IsNullOrEmpty(line) && !line.StartsWith("DEFAULT_TABLESPACE") && !line.StartsWith("----"))
                    {
                        transformed = line;
                    }
                }
            }
            return transformed;
        }

        /// <summary>
        /// Tests a folder login by connecting and exiting at once. Oracle uses sqlplus. SQL Server
        /// types use the sqlcmd or osql variable against the DB_NAM server and SQLS7_SID database.
        /// For any other type the batch stays empty. The client's response is returned; strOut and
        /// strErr carry the command output.
        /// </summary>
        public string CheckPassword(string folderNameUserName, string folderPassword, out string strOut, out string strErr)
        {
            string batch = string.Empty;
            switch (AdxSolution.ComponentDatabase.Type?.ToUpper())
            {
                case "ORACLE":
                    if (IsLinuxRuntimePlatform())
                    {
                        batch = ". " + SelectedRuntime.Path + "/.profile\n";
                        batch += "echo exit | sqlplus -S -L " + folderNameUserName + "/" + folderPassword + "\n";
                    }
                    else
                    {
                        batch = "Call " + SelectedRuntime.Path + "\\bin\\env.bat\r\n";
                        batch += "echo exit | %EXE_SQL% -S -L " + folderNameUserName + "/" + folderPassword + "\r\n";
                    }
                    break;
                case "AZUREPOOL":
                case "SQLSERVER":
                    if (IsLinuxRuntimePlatform())
                    {
                        batch = ". " + SelectedRuntime.Path + "/.profile\n";
                        // The password is wrapped in double quotes and placed last on the line.
                        batch += GetSqlCmdOrOSqlVAR() + " -U " + folderNameUserName + " -S ${DB_NAM} -d ${SQLS7_SID} -Q \"exit\" -P \"" + folderPassword + "\"\n";
                    }
                    else
                    {
                        batch = "Call " + SelectedRuntime.Path + "\\bin\\env.bat\r\n";
                        batch += GetSqlCmdOrOSqlVAR() + " -U " + folderNameUserName + " -S %DB_NAM% -d %SQLS7_SID% -Q \"exit\" -P \"" + folderPassword + "\"\r\n";
                    }
                    break;
            }

            if (adxAdminHelper == null)
            {
                adxAdminHelper = new AdxAdminHelper(AdxSolution, SelectedRuntime?.ToXml(), cfgConfig);
            }
            Client.ISadFsq sadfsqCli = GetSadfsqClient();
            string result = sadfsqCli.RunCmd(batch, out strOut, out strErr);
            // Some login failures report "ERROR" on stdout with an OK response. Copying stdout to
            // strErr lets callers detect failure by checking strErr alone. The match is
            // case-sensitive.
            if (result == "OK" && strOut.IndexOf("ERROR") >= 0 && string.IsNullOrEmpty(strErr))
            {
                strErr = strOut;
            }
            return result;
        }

        /// <summary>
        /// Check if MS PowerShell is installed and at required version (trunk or sql modules).
        /// </summary>
        /// <param name="requirement">CAdxRequirement</param>
        /// <param name="messageTitle">The title of the alert message</param>
        /// <param name="message">The alert message</param>
        /// <returns>True if alert message</returns>
        public bool WarningPowerShellVersion(CAdxRequirement requirement, ref string messageTitle, ref string message)
        {
            // The check is skipped before R095 and when the requirement names no minimum version;
            // false means no warning.
            if (!RuntimeSuperiorOrEqualsToR095())
            {
                return false; // No powershell before R095
            }

            if (requirement.PowershellMinVersion == null)
            {
                return false; // No powershell requirement
            }

            string pwshPath = GetParameterValue("runtime.powershell.path", SelectedRuntime);
            Client.ISadFsq sadfsqCli = GetSadfsqClient();
            // The path is stored on the client before any command runs, so later PowerShell calls
            // through the client use the same executable.
            sadfsqCli.PowerShellCorePath = pwshPath;

            // Runs "<path> -Version" on the runtime server to confirm that the executable starts.
            string result = sadfsqCli.RunCmd($"\"{pwshPath}\" -Version", out var strOut, out var strErr);

            // The version cached on the client is preferred. Only when none is cached is the first
            // output line containing "PowerShell" parsed.
            var versionPwsh = GetPowerShellVersion();
            if (versionPwsh == null)
            {
                StringReader reader = new StringReader(strOut);
                string line = null;
                bool stop = false;
                // If no line contains "PowerShell", the loop ends with line null and the version
                // stays unknown.
                while (!stop && (line = reader.ReadLine()) != null)
                {
                    if (line.IndexOf("PowerShell", StringComparison.InvariantCultureIgnoreCase) >= 0)
                    {
                        stop = true;
                    }
                }
                versionPwsh = !string.IsNullOrEmpty(line) ? ParseHelper.GetVersionFromString(line) : null;
            }

            string pwshCurrentVersionStr = versionPwsh?.ToString() ?? "Unknown";
            string pwshRequiredVersion = requirement.PowershellMinVersion?.ToString();
            Version pwshSqlModuleRequiredVersion = requirement.PowershellModulesMinVersion;
            messageTitle = "MS PowerShell Core";
            string pwshSqlModuleCurrentVersionStr = "Unknown";
            // The message is built before the result is checked, so every true return carries
            // text. The module version starts as "Unknown" and is replaced only when the module is
            // found too old.
            message = BuildWarningMessage(message, pwshCurrentVersionStr, pwshRequiredVersion, pwshSqlModuleRequiredVersion, pwshSqlModuleCurrentVersionStr);

            // A failed run or any stderr output means PowerShell is missing or broken, which is
            // reported as a warning.
            if (result != "OK" || !string.IsNullOrEmpty(strErr))
            {
                return true; // at least, PowerShell is required if > R095
            }

            // Caches the detected version on the client so that GetPowerShellVersion returns it
            // later without another probe.
            sadfsqCli.PowerShellCoreVersion = versionPwsh?.ToString();  // keep it for fsq

            if (versionPwsh != null && requirement.PowershellMinVersion != null && versionPwsh >= requirement.PowershellMinVersion)
            {
                // main version ok.
                switch (AdxSolution.ComponentDatabase.Type?.ToUpper())
                {
                    case "ORACLE":
                        break;
                    case "AZUREPOOL":
                    case "SQLSERVER":
                        // Get-InstalledModule
                        result = sadfsqCli.RunCmd($"\"{pwshPath}\" -command \"Get-InstalledModule\"", out strOut, out strErr);
                        var reader = new StringReader(strOut);
                        string line = null;
                        bool found = false;
                        while (!found && (line = reader.ReadLine()) != null)
                        {
                            if (line.IndexOf(requirement.PowershellModules, StringComparison.InvariantCultureIgnoreCase) >= 0)
                            {
                                found = true;
                            }
                        }
                        // if SqlServer module is missing .. this may not be a problem ... but alert notice
                        if (!found)
                        {
                            // The module was not found: true is returned and the message built
                            // earlier is kept.
                            return true;
                        }

                        Version versionModuleSql = !string.IsNullOrEmpty(line) ? ParseHelper.GetVersionFromString(line) : null;
                        // Only a known module version below a known minimum is reported. An
                        // unknown module version passes.
                        if (versionModuleSql != null && pwshSqlModuleRequiredVersion != null && (versionModuleSql) < pwshSqlModuleRequiredVersion)
                        {
                            // Versions compare: 22.4.5.1 lower than 22.4.5.2
                            pwshSqlModuleCurrentVersionStr = versionModuleSql.ToString();
                            message = BuildWarningMessage(message, pwshCurrentVersionStr, pwshRequiredVersion, pwshSqlModuleRequiredVersion, pwshSqlModuleCurrentVersionStr);
                            return true;
                        }
                        break;
                }
                return false;
            }
            // Reached when the PowerShell version is unknown or below the minimum.
            return true;
        }

        /// <summary>
        /// Formats a localized warning for the database type. The Oracle template takes four
        /// arguments. The SQL Server template adds the module's " -RequiredVersion x" fragment and
        /// current module version; for 22.1.1 the fragment is " -RequiredVersion 22.1.1". Other
        /// types return the passed-in message unchanged.
        /// </summary>
        private string BuildWarningMessage(string message, string currentPwshVersionStr, string pwshRequiredVersion, Version pwshSqlModuleRequiredVersion, string pwshSqlModuleCurrentVersionStr)
        {
            IText txtHelper = ResourceHelper.GetText(cfgConfig);
            switch (AdxSolution.ComponentDatabase.Type?.ToUpper())
            {
                case "ORACLE":
                    message = string.Format(txtHelper.GetText("wngPowerShellRequirementsOracle"),
                            SelectedRuntime.ServerName, currentPwshVersionStr, pwshRequiredVersion, "runtime.powershell.path=" + GetParameterValue("runtime.powershell.path", SelectedRuntime)).Trim();
                    break;
                case "AZUREPOOL":
                case "SQLSERVER":
                    message = string.Format(txtHelper.GetText("wngPowerShellRequirements"),
                    SelectedRuntime.ServerName, currentPwshVersionStr, pwshRequiredVersion, "runtime.powershell.path=" + GetParameterValue("runtime.powershell.path", SelectedRuntime),
                    string.Format(" -RequiredVersion {0}", pwshSqlModuleRequiredVersion), pwshSqlModuleCurrentVersionStr).Trim();
                    break;
                default:
                    break;
            }

            return message;
        }

        /// <summary>
        /// Warns only for an Oracle database on the same host as the application whose version is
        /// known and below the requirement, using the two-argument CompareTo with 2. A true
        /// forcedblink flag suppresses the warning. The message is formatted with the runtime
        /// version, the required version and the database version.
        /// </summary>
        public bool WarningDbVersionNotCompliantWithRuntimeLocalDb(CAdxRequirement requirement, ref string messageTitle, ref string message)
        {
            if (Strings.UCase(AdxSolution.ComponentDatabase.Type) != "ORACLE")
            {
                return false;
            }

            if (IsRemoteDatabaseComponent())
            {
                return false;
            }

            var version = GetDataBaseServerVersion();
            if (requirement == null)
            {
                return false;
            }
            if (version == null)
            {
                return false;
            }
            if (version != null && version.CompareTo(requirement.OracleVersion, 2) >= 0)
            {
                return false;
            }

            if (Strings.UCase(SelectedRuntime.GetStringValue("runtime.odbc.forcedblink")) == Strings.UCase("TRUE"))
            {
                return false;
            }

            string strRequiredVersion = requirement.OracleVersion?.ToString();
            string strDatabaseLocalVar = GetDataBaseServerVersion()?.ToString();

            IText txtHelper = ResourceHelper.GetText(cfgConfig);
            messageTitle = txtHelper.GetText("wngRuntimeOracleVersionMonoTiersTitle")?.Trim();
            message = txtHelper.GetText("wngRuntimeOracleVersionMonoTiers")?.Trim();

            message = string.Format(message, GetRuntimeVersion(), strRequiredVersion, strDatabaseLocalVar);
            return true;
        }

        /// <summary>
        /// Remote-database counterpart of the local check. It applies only to Oracle with a remote
        /// database whose version is known and below the requirement. Without a runtime DB home
        /// there is no warning. Otherwise the sqlplus client in that home is probed. messageTitle
        /// is left as the caller passed it.
        /// </summary>
        public bool WarningDbVersionNotCompliantWithRuntimeRemoteDb(CAdxRequirement requirement, ref string messageTitle, ref string message)
        {
            if (Strings.UCase(AdxSolution.ComponentDatabase.Type) != "ORACLE")
            {
                return false;
            }

            if (!IsRemoteDatabaseComponent())
            {
                return false;
            }

            var version = GetDataBaseServerVersion();
            if (requirement == null)
            {
                return false;
            }
            if (version == null)
            {
                return false;
            }
            if (version != null && version.CompareTo(requirement.OracleVersion, 2) >= 0)
            {
                return false;
            }

            string dbHome = GetParameterValue("runtime.odbc.dbhome", SelectedRuntime);
            if (string.IsNullOrEmpty(dbHome))
            {
                return false;   // remote ok
            }

            string strRequiredVersion = requirement.OracleVersion?.ToString();
            string strDatabaseLocalVar = GetDataBaseServerVersion()?.ToString();

            IText txtHelper = ResourceHelper.GetText(cfgConfig);
            message = txtHelper.GetText("wngRuntimeOracleVersionRemoteDb")?.Trim();
            message = string.Format(message, GetRuntimeVersion(), strRequiredVersion, strDatabaseLocalVar);

            Client.ISadFsq sadfsqCli = GetSadfsqClient();
            // Loads the runtime environment (.profile on UNIX, env.bat otherwise) before calling
            // sqlplus. The client's row break and path separator match the server's platform.
            string batch = (sadfsqCli.Platform == "UNIX") ? ". " + SelectedRuntime.Path + "/.profile" + sadfsqCli.PfBreakRow : "Call " + SelectedRuntime.Path + "\\bin\\env.bat" + sadfsqCli.PfBreakRow;
            batch += "\"" + dbHome + sadfsqCli.PfSeparator + "bin" + sadfsqCli.PfSeparator + "sqlplus\" -Version";
            // A failed command or any stderr output returns true with the message already
            // formatted.
            if (sadfsqCli.RunCmd(batch, out var strOut, out var strErr) != "OK" || !string.IsNullOrEmpty(strErr))
            {
                return true; // seems a major issue locale with remote
            }
            Version versionSqlPlus = null;
            StringReader reader = new StringReader(strOut);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.IndexOf("SQL*Plus", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // The first "SQL*Plus" line that yields a version ends the scan; lines without
                    // a parsable version are passed over.
                    versionSqlPlus = ParseHelper.GetVersionFromString(line?.Trim());
                    if (versionSqlPlus != null)
                    {
                        break;
                    }
                }
            }

            int? majorRemoteDb = versionSqlPlus?.Major;
            int? majorRequired = requirement.OracleVersion?.Major;
            // Lifted comparisons with a null operand are false, so an unknown client or required
            // major falls through to true. Client 19 against required 19 gives false.
            if (majorRemoteDb >= majorRequired && majorRemoteDb.HasValue && majorRequired.HasValue)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// On Windows, runs a batch that reads the path's attribute string through %%~ai and tests
        /// its ninth character, index 8, for "l" (link). The trimmed stdout is then "itssymlink" or
        /// "notsymlink", and the client's response is returned. On UNIX nothing runs and "OK" is
        /// returned with empty stdout.
        /// </summary>
        public static string IsItSymbolicLinkPath(string applicationPath, Client.ISadFsq sadfsqCli, out string stdOut)
        {
            // msysgit: "ok", "itssymlink", "notsymlink", <stdout>
            string sResultset = "OK";
            stdOut = string.Empty;

            if (sadfsqCli.Platform != "UNIX")
            {
                string batch = "@echo off\r\n";
                batch += "set file_to_test=" + applicationPath + "\r\n";
                batch += "for %%i in (\"%file_to_test%\") do set attribute=%%~ai\r\n";
                batch += "set attribute=%attribute:~8,1%\r\n";
                batch += "if \"%attribute%\" == \"l\" (\r\n";
                batch += "    echo itssymlink\r\n";
                batch += ") else (\r\n";
                batch += "    echo notsymlink\r\n";
                batch += ")\r\n";
                sResultset = sadfsqCli.RunCmd(batch, out stdOut, out _);
                stdOut = stdOut?.Trim();
            }

            return sResultset;
        }

        /// <summary>
        /// On Windows, splits the path at its last backslash: "D:\apps\folderA" gives parent
        /// "D:\apps" and name "folderA". It lists the links in the parent, keeps the lines
        /// containing the name (ignoring case) and prints the text inside the brackets. On UNIX, or
        /// with no backslash, "OK" is returned with empty stdout.
        /// </summary>
        public static string GetSymbolicLink(string applicationPath, Client.ISadFsq sadfsqCli, out string stdOut)
        {
            // msysgit: "ok", "itssymlink", "notsymlink", <stdout>
            string sResultset = "OK";
            stdOut = string.Empty;

            if (sadfsqCli.Platform != "UNIX" && applicationPath.LastIndexOf("\\") >= 0)
            {
                string path = applicationPath.Substring(0, applicationPath.LastIndexOf("\\"));
                string folderName = applicationPath.Substring(applicationPath.LastIndexOf("\\") + 1);

                //stdOut like this : [#123_r096_aaX]
                string batch = "@echo off\r\n";
                batch += "for /f \"tokens=2 delims=[]\" %%H in  ('dir /al " + path + " ^| findstr /i /c:\"" + folderName + "\"') do (  echo %%H );";
                sResultset = sadfsqCli.RunCmd(batch, out stdOut, out _);
                stdOut = stdOut?.Trim();
            }
            return sResultset;
        }

        /// <summary>
        /// Connects from the machine running this console, not from a runtime server. An unparsable
        /// port and a refused or unreachable connection both give false with the exception text.
        /// Disposing the client closes the test connection.
        /// </summary>
        public static bool CheckTcpPortFromConsole(string address, string port, out string errorMessage)
        {
            errorMessage = null;
            bool result = true;
            try
            {
                int iPort = Int32.Parse(port);

                using (TcpClient tcpClient = new TcpClient(address, iPort))
                {
                    new StreamWriter(tcpClient.GetStream()).AutoFlush = true;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Builds one tnsnames entry, with szDataSourceSeparator after every line. Alias "PRODDB",
        /// host "dbsrv", port "1521" and SID "ORCL" start with "PRODDB =" and contain "(HOST =
        /// dbsrv)(PORT = 1521)" and "(SERVICE_NAME = ORCL)". The SID fills SERVICE_NAME, not SID.
        /// </summary>
        public static string GetTnsNameContent(string dbServer, string oraSid, string oraPort, string szTnsAlias, string szDataSourceSeparator)
        {
            string szTnsContent = szTnsAlias + " =" + szDataSourceSeparator;
            szTnsContent += "  (DESCRIPTION =" + szDataSourceSeparator;
            szTnsContent += "    (ADDRESS_LIST =" + szDataSourceSeparator;
            szTnsContent += "      (ADDRESS = (PROTOCOL = TCP)(HOST = " + dbServer + ")(PORT = " + oraPort + "))" + szDataSourceSeparator;
            szTnsContent += "    )" + szDataSourceSeparator;
            szTnsContent += "    (CONNECT_DATA =" + szDataSourceSeparator;
            szTnsContent += "      (SERVICE_NAME = " + oraSid + ")" + szDataSourceSeparator;
            szTnsContent += "    )" + szDataSourceSeparator;
            szTnsContent += "  )" + szDataSourceSeparator;
            return szTnsContent;
        }

        /// <summary>
        /// Generates a batch ready for running LauncherSolution.exe (LogonAccount application)
        /// Client can change targetFileName
        /// </summary>
        /// <param name="destDir">Batch file directory</param>
        /// <param name="adxComponentRuntimes">List of AdxComponent runtime</param>
        /// <param name="targetFileName">targetFileName in batch file (this can be changed by Client after)</param>
        /// <param name="batbatchFilename">Batch file name</param>
        /// <param name="logbatch">logbatch</param>
        public void SaveBatch(string destDir, List<AdxComponents.IAdxComponent> adxComponentRuntimes, string targetFileName, string batbatchFilename, string logbatch)
        {
            // A null or empty list writes no file.
            if (adxComponentRuntimes == null || adxComponentRuntimes.Count == 0)
            {
                return;
            }
            bool isEnvWin = IsConsoleRunningOnWindows();
            // The launcher is expected beside the entry assembly. On non-Windows consoles it is
            // started through mono, and comment lines use "#" instead of "REM".
            string appPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + Config.LocalPlatformSep + "LauncherSolution.exe";
            string app = ((!isEnvWin) ? "mono " : "");
            string comment = ((isEnvWin) ? "REM" : "#");
            string pwd = "ENTER_THE_ACCOUNT_PASSWORD";
            // Admin client for the solution's server, used here only for the user name and port
            // written into the script.
            Client.IAdxAdmin adxAdm = ClientBuilder.NewAdxAdmin(ServerProvider.GetServer(AdxSolution?.Server, cfgConfig), cfgConfig);
            // The header uses the first component's family for the whole list, and all the
            // component names and server names.
            string batch = comment + " Configure " + adxComponentRuntimes[0].Family + " '" + string.Join(", ", adxComponentRuntimes.Select(item => item.Name).ToList()) + "', ";
            batch += "server(s) " + string.Join(", ", adxComponentRuntimes.Select(item => item.ServerName).ToList()) + " " + Config.LocalPlatformBr;
            batch += comment + " Please, replace the value '" + pwd + "' by the '" + adxAdm.GetUser() + "' password." + Config.LocalPlatformBr;
            batch += comment + " " + Config.LocalPlatformBr;
            batch += comment + " To crypt your password, please enter the command: " + Config.LocalPlatformBr;
            batch += comment + " " + app + "\"" + appPath + "\" -cryptpassphrase:" + pwd + " -quiet  -logfile:'encrypt.tra'" + Config.LocalPlatformBr;
            batch += comment + " " + Config.LocalPlatformBr;
            // The launch line is also written behind the comment marker, so the file does nothing
            // until the user uncomments it and replaces the password placeholder.
            batch += comment + " " + app + "\"" + appPath + "\" ";
            batch += "-target:'" + targetFileName + "' ";
            // The main switch depends only on the first component being a RUNTIME of type MAIN.
            if (adxComponentRuntimes[0].Family.Equals("RUNTIME", StringComparison.InvariantCultureIgnoreCase) && adxComponentRuntimes[0].Type.Equals("MAIN", StringComparison.InvariantCultureIgnoreCase))
            {
                batch += "/main ";
            }
            batch += "-account:'";
            string for_Sqls = string.Empty;
            foreach (AdxComponents.IAdxComponent comp in adxComponentRuntimes)
            {
                // Only consecutive duplicates are collapsed: servers A, A, B, A give
                // "host=A;host=B;host=A;".
                if (!comp.ServerName.Equals(for_Sqls, StringComparison.InvariantCultureIgnoreCase))
                {
                    batch += "host=" + comp.ServerName + ";";
                }
                for_Sqls = comp.ServerName;
            }
            batch += "user=" + adxAdm.GetUser() + ";pass=" + pwd + ";port=" + adxAdm.GetPort() + ";' ";
            batch += "-logfile:'" + logbatch + "'";
            // Any existing file with this name is overwritten.
            File.WriteAllText(System.IO.Path.Combine(destDir, batbatchFilename), batch);
        }

        /// <summary>
        /// Generates a batch ready for running LauncherSolution.exe (LogonAccount application)
        /// Client can change targetFileName
        /// </summary>
        /// <param name="destDir">Batch file directory</param>
        /// <param name="adxComponent">AdxComponent to configure</param>
        /// <param name="targetFileName">targetFileName in batch file (this can be changed by Client after)</param>
        /// <param name="batbatchFilename">Batch file name</param>
        /// <param name="logbatch">logbatch</param>
        public void SaveBatch(string destDir, AdxComponents.IAdxComponent adxComponent, string targetFileName, string batbatchFilename, string logbatch)
        {
            bool isEnvWin = IsConsoleRunningOnWindows();
            string appPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + Config.LocalPlatformSep + "LauncherSolution.exe";
            string app = ((!isEnvWin) ? "mono " : "");
            string comment = ((isEnvWin) ? "REM" : "#");
            string continu = ((!isEnvWin) ? "\\" : "^");
            string pwd = "ENTER_THE_ACCOUNT_PASSWORD";
            Client.IAdxAdmin adxAdm = ClientBuilder.NewAdxAdmin(ServerProvider.GetServer(AdxSolution?.Server, cfgConfig), cfgConfig);
            string batch = comment + " Configure " + adxComponent.Family + " '" + adxComponent.Name + "', server " + adxComponent.ServerName + " " + Config.LocalPlatformBr;
            batch += comment + " Please, replace the value '" + pwd + "' by the '" + adxAdm.GetUser() + "' password." + Config.LocalPlatformBr;
            batch += comment + " " + Config.LocalPlatformBr;
            batch += comment + " To crypt your password, please enter the command: " + Config.LocalPlatformBr;
            batch += comment + " " + app + "\"" + appPath + "\" -cryptpassphrase:" + pwd + " -quiet  -logfile:'encrypt.tra'" + Config.LocalPlatformBr;
            batch += comment + " " + Config.LocalPlatformBr;
            batch += comment + " " + app + "\"" + appPath + "\" ";
            batch += "-target:'" + Path.Combine(destDir, targetFileName) + "' ";
            // RUNTIME gets -main or -full from its type, APPLICATION gets -application and
            // DATABASE gets -database:3. Any other family adds no switch.
            if (adxComponent.Family.Equals("RUNTIME", StringComparison.InvariantCultureIgnoreCase))
            {
                if (adxComponent.Type.Equals("MAIN", StringComparison.InvariantCultureIgnoreCase))
                {
                    batch += "-main ";
                }
                if (adxComponent.Type.Equals("FULL", StringComparison.InvariantCultureIgnoreCase))
                {
                    batch += "-full ";
                }
            }
            else if (adxComponent.Family.Equals("APPLICATION", StringComparison.InvariantCultureIgnoreCase))
            {
                batch += "-application ";
            }
            else if (adxComponent.Family.Equals("DATABASE", StringComparison.InvariantCultureIgnoreCase))
            {
                // logon account bug !
                batch += "-database:3 ";
            }
            batch += continu + Config.LocalPlatformBr;
            // The host comes from the admin client here, where the list overload uses each
            // component's server name.
            batch += comment + " -account:'host=" + adxAdm.GetHostName() + ";user=" + adxAdm.GetUser() + ";pass=" + pwd + ";port=" + adxAdm.GetPort() + ";' ";
            batch += "-logfile:'" + logbatch + "'";
            File.WriteAllText(Path.Combine(destDir, batbatchFilename), batch);
        }

        /// <summary>
        /// Generates a 'solution.xml' file ready for running LauncherSolution.exe (Configure application)
        /// Client can change targetName
        /// </summary>
        /// <param name="destDir">Batch file directory</param>
        /// <param name="adxComponentRuntimes">List of AdxComponent runtime</param>
        /// <param name="targetName">target file name</param>
        public void SaveSolutionXml(string destDir, List<AdxComponents.IAdxComponent> adxComponentRuntimes, string targetName)
        {
            // Writes one module element per component, copying every key with its current string
            // value, under the shared solution header. Any existing file at the target is
            // overwritten.
            GenerateSolutionXmlHeader(out XmlDocument newxmlComp, out XmlElement solutionElementXml);
            foreach (AdxComponents.IAdxComponent comp in adxComponentRuntimes)
            {
                XmlElement xmlElement = newxmlComp.CreateElement("module");
                xmlElement.SetAttribute("name", comp.Name);
                xmlElement.SetAttribute("family", comp.Family);
                xmlElement.SetAttribute("type", comp.Type);
                solutionElementXml.AppendChild(xmlElement);
                foreach (string key in comp.Keys())
                {
                    string val = comp.GetStringValue(key);
                    XmlElement el = newxmlComp.CreateElement(key);
                    el.InnerText = val;
                    xmlElement.AppendChild(el);
                }
            }
            newxmlComp.Save(Path.Combine(destDir, targetName));
        }

        /// <summary>
        /// Generates a 'solution.xml' file ready for running LauncherSolution.exe (Configure application)
        /// Client can change targetName
        /// </summary>
        /// <param name="destDir">Batch file directory</param>
        /// <param name="adxComponent">AdxComponent to export</param>
        /// <param name="targetName">target file name</param>
        public void SaveSolutionXml(string destDir, AdxComponents.IAdxComponent adxComponent, string targetName)
        {
            // Exports every solution component that matches the given name and family, leaving out
            // the install status and runtime version keys.
            GenerateSolutionXmlHeader(out XmlDocument newxmlComp, out XmlElement solutionElementXml);
            List<string> noComponents = new List<string>() { "component.runtime.installstatus", "component.runtime.version" };
            foreach (AdxComponents.IAdxComponent adc in AdxSolution.Components)
            {
                if (adc.Name == adxComponent.Name && adc.Family == adxComponent.Family)
                {
                    XmlElement xmlElement = newxmlComp.CreateElement("module");
                    xmlElement.SetAttribute("name", adc.Name);
                    xmlElement.SetAttribute("family", adc.Family);
                    xmlElement.SetAttribute("type", adc.Type);
                    solutionElementXml.AppendChild(xmlElement);
                    foreach (string key in adc.Keys())
                    {
                        if (!noComponents.Contains(key))
                        {
                            string val = adc.GetStringValue(key);
                            XmlElement el = newxmlComp.CreateElement(key);
                            el.InnerText = val;
                            xmlElement.AppendChild(el);
                        }
                    }
                }
            }
            newxmlComp.Save(Path.Combine(destDir, targetName));
        }


        /// <summary>
        /// Creates the root "solution" element with name and type attributes, then label, comment,
        /// servername and configpath children in that order.
        /// </summary>
        private void GenerateSolutionXmlHeader(out XmlDocument newxmlComp, out XmlElement solutionElementXml)
        {
            newxmlComp = new XmlDocument();
            solutionElementXml = newxmlComp.CreateElement("solution");
            solutionElementXml.SetAttribute("name", AdxSolution.Name);
            solutionElementXml.SetAttribute("type", AdxSolution.Type);
            newxmlComp.AppendChild(solutionElementXml);
            XmlElement labelElement = newxmlComp.CreateElement("label");
            labelElement.InnerText = AdxSolution.Label;
            solutionElementXml.AppendChild(labelElement);
            XmlElement commentElement = newxmlComp.CreateElement("comment");
            commentElement.InnerText = AdxSolution.Comment;
            solutionElementXml.AppendChild(commentElement);
            XmlElement serverNameElement = newxmlComp.CreateElement("servername");
            serverNameElement.InnerText = AdxSolution.Server;
            solutionElementXml.AppendChild(serverNameElement);
            XmlElement configPathElement = newxmlComp.CreateElement("configpath");
            configPathElement.InnerText = AdxSolution.ConfigPath;
            solutionElementXml.AppendChild(configPathElement);
        }

        #region Errors log

        /// <summary>
        /// Maps a constant name, ignoring case, to its error code. Unknown names and null map to
        /// 99. The int overload then logs and throws.
        /// </summary>
        public static string LogErrorAndExit(string errorMessageCONST, IMonitoredTrace traceHelper, string errorString = "")
        {
            int errorCode = GetErrorCode(errorMessageCONST);
            return LogErrorAndExit(errorCode, traceHelper, errorString);
        }

        /// <summary>
        /// Never returns normally: it always ends by throwing ApplicationException with the
        /// message. The string return type only lets callers write "return LogErrorAndExit(...)".
        /// An unlisted code gives an empty message.
        /// </summary>
        public static string LogErrorAndExit(int errorCode, IMonitoredTrace traceHelper, string errorString = "")
        {
            string message = string.Empty;
            switch (errorCode)
            {
                // Codes 2, 3 and 21 have no constant name in GetErrorCode, so only callers passing
                // the number directly get those messages.
                case 1:
                    message = "Incorrect parameters.";
                    break;
                case 2:
                    message = "Inexistent parameters file.";
                    break;
                case 3:
                    message = "Error while trying to read Config.xml.";
                    break;
                case 4:
                    message = "Component already configured.";
                    break;
                case 5:
                    message = "File AdxInstalls.xml not found.";
                    break;
                case 6:
                    message = "Could not find module in file adxinstalls.xml.";
                    break;
                case 10:
                    message = "Could not find solution in solutions list.";
                    break;
                case 11:
                    message = "File ListSolutions.xml not found.";
                    break;
                case 12:
                    message = "File Solution.xml not found.";
                    break;
                case 13:
                    message = "Could not find database in solution.";
                    break;
                case 14:
                    message = "DBMS client install path not specified.";
                    break;
                case 15:
                    message = "Network Oracle alias not specified.";
                    break;
                case 16:
                    message = "Sql Server ODBC source not specified.";
                    break;
                case 17:
                    message = "Have not access rights to remote server.";
                    break;
                case 18:
                    message = "Runtime AdxAdmin is not running.";
                    break;
                case 19:
                    message = "Unable to detect runtime AdxAdmin.";
                    break;
                case 20:
                    message = "File not found.";
                    break;
                case 21:
                    message = "Inexistent parameters file for main runtime.";
                    break;
                case 22:
                    message = "Database not configured.";
                    break;
                case 23:
                    message = "Runtime already configured.";
                    break;
                case 24:
                    message = "Runtime not available for update.";
                    break;
                case 25:
                    message = "Could not find runtime in solution.";
                    break;
                case 26:
                    message = "Could not find application in solution.";
                    break;
                case 27:
                    message = "Main folder is mandatory for the first installation.";
                    break;
                case 28:
                    message = "Unknown database type.";
                    break;
                case 29:
                    message = "There is no main runtime for loading data into database.";
                    break;
                case 30:
                    message = "Unspecified runtime type.";
                    break;
                case 31:
                    message = "Web Publication Server should be configured.";
                    break;
                case 32:
                    message = "Runtime must be configured.";
                    break;
                case 33:
                    message = "Cannot remove a main runtime without deleting the solution.";
                    break;
                case 34:
                    message = "Application must be configured.";
                    break;
                case 99:
                    message = "Problem during configuration. Process is aborted.";
                    break;
            }
            // The message reaches the Info trace twice, once through OutPut and once directly,
            // before the error marker is logged.
            OutPut(message, traceHelper, "");
            traceHelper.Info(message);
            // The extra error detail is logged only for code 99; other codes ignore errorString.
            if (!string.IsNullOrEmpty(errorString))
            {
                if (errorCode == 99)
                {
                    OutPut("Error code : " + errorString, traceHelper, "");
                    traceHelper.Error("Error code : " + errorString);
                }
            }
            traceHelper.Error("[Error]");
            throw (new ApplicationException(message));
        }

        private static int GetErrorCode(string errorMessageCONST)
        {
            switch (errorMessageCONST?.ToUpper())
            {
                case "ERR_INCORRECT_PARAMETER":
                    return 1;
                case "ERR_COMPONENT_ACTIVE":
                    return 4;
                case "ERR_FILE_ADXINSTALLS_NOT_FOUND":
                    return 5;
                case "ERR_MODULE_NOT_FOUND":
                    return 6;
                case "ERR_SOLUTION_NOT_FOUND":
                    return 10;
                case "ERR_FILE_LISTSOLUTIONS_NOT_FOUND":
                    return 11;
                case "ERR_FILE_SOLUTION_NOT_FOUND":
                    return 12;
                case "ERR_DATABASE_NOT_IN_SOLUTION":
                    return 13;
                case "ERR_NO_DATABASE_CLIENT":
                    return 14;
                case "ERR_NO_DATABASE_ALIAS":
                    return 15;
                case "ERR_NO_DATABASE_ODBC":
                    return 16;
                case "ERR_NO_ACCESS":
                    return 17;
                case "ERR_ADXADMIN_NOT_RUNNING":
                    return 18;
                case "ERR_NO_ADXADMIN_FOUND":
                    return 19;
                case "ERR_FILE_NOT_FOUND":
                    return 20;
                case "ERR_DATABASE_NOT_ACTIVE":
                    return 22;
                case "ERR_RUNTIME_NOT_IDLE":
                    return 23;
                case "ERR_RUNTIME_NOT_UPDATE":
                    return 24;
                case "ERR_RUNTIME_NOT_IN_SOLUTION":
                    return 25;
                case "ERR_APPLICATION_NOT_IN_SOLUTION":
                    return 26;
                case "ERR_NO_MAIN_FOLDER":
                    return 27;
                case "ERR_UNKNOWN_DATABASE_TYPE":
                    return 28;
                case "ERR_NO_RUNTIME_FOR_VALFIL":
                    return 29;
                case "ERR_ADXTYPE_NOT_SPECIFIED":
                    return 30;
                case "ERR_WEB_NOT_ACTIVE":
                    return 31;
                case "ERR_RUNTIME_NOT_ACTIVE":
                    return 32;
                case "ERR_CANNOT_REMOVE_MAIN":
                    return 33;
                case "ERR_APPLICATION_NOT_ACTIVE":
                    return 34;
                default:
                    return 99;
            }
        }

        /// <summary>
        /// Both recognised markers write to Info. Any other CR_LF value writes nothing.
        /// </summary>
        private static void OutPut(string txt, IMonitoredTrace traceHelper, string CR_LF = "")
        {
            switch (CR_LF)
            {
                case "NOCR":
                    traceHelper.Info(txt);
                    break;
                case "":
                    traceHelper.Info(txt);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Numeric values are fixed, so callers that store or compare them as integers keep working
        /// only if these numbers stay the same.
        /// </summary>
        public enum ErrorLevel
        {
            NONE = 0,
            ERROR = 1,
            WARNING = 2
        }

        public static string DecodePassword(SecureString securedPassword)
        {
            // NetworkCredential converts the SecureString into an ordinary managed string, which
            // is returned.
            var credential = new NetworkCredential(string.Empty, securedPassword);
            return credential.Password;
        }

        #endregion
        #endregion

        /// <summary>
        /// Always logs the message as an error. A modal message box that waits for OK is shown only
        /// when the run mode is neither prompt nor batch.
        /// </summary>
        public static void ShowError(string frienlyMesg, string title, ITrace traceHelper)
        {
            traceHelper.Error(frienlyMesg);
            switch (Trace.RunMode)
            {
                case Trace.RunningMode.PromptMode:
                    break;
                case Trace.RunningMode.BatchMode:
                    break;
                default:
                    System.Windows.Forms.MessageBox.Show(frienlyMesg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }
    }
}
