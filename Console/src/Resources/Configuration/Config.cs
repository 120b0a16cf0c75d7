/*
 * Builds and caches named key/value configurations for the console, each one merged from up to
 * four XML files and then topped up with computed defaults. A static constructor runs first: it
 * reads command-line switches, detects the platform, prints station information and works out the
 * home, config home and executable directories plus the global trace. GetConfig creates each named
 * Config once, under a lock, and always builds the default configuration before any other. The
 * default one installs the global trace and text helper, and later configurations read their
 * language from that text helper. Values live in a per-instance sorted table whose dotted keys
 * mirror XML element paths, and SaveConfig writes them back as XML.
 */
using BeldeLix.Console.Traces;
using System;
using System.Collections;
using System.IO;
using System.Management;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

using BeldeLix.Console.Resources.Texts;

namespace BeldeLix.Console.Resources.Configuration
{
    public class Config : IDisposable
    {

        #region CONSTANTS
        /// <summary>
        /// Name of this configuration. GetConfig passes it lowercased, and it is also the element
        /// name under the root in the XML files and the value substituted into every key pattern by
        /// GetModuleParameter.
        /// </summary>
        public readonly string CONFIGNAME;

        /// <summary>
        /// Reference to the instance itself, assigned in the constructor.
        /// </summary>
        public readonly Config CONFIG;
        #endregion CONSTANTS

        #region GLOBAL VARIABLES

        /// <summary>
        /// Guards only the lazy creation of the shared password dictionary in GetDicoPassword.
        /// </summary>
        private static readonly object lockDict = new object();
        /// <summary>
        /// Serialises lookup and creation in GetConfig, so that two callers asking for the same
        /// name get a single instance.
        /// </summary>
        private static readonly object lockObj = new object();
        
        /// <summary>
        /// Cache of every configuration built so far, keyed by lowercase name. Entries are added
        /// but never removed.
        /// </summary>
        private static Hashtable tblConfig = new Hashtable();
        
        public static readonly Random RANDOM_GENERATOR = new Random();

        /// <summary>
        /// Default written for the short communication timeout, both into a newly created config
        /// file and when the key is missing from the default configuration.
        /// </summary>
        public static readonly int DEFAULT_COMM_TIMEOUT = 300000;
        /// <summary>
        /// Default for the long communication timeout. _initAdxAdminValues writes the same figure
        /// as a literal string.
        /// </summary>
        public static readonly int DEFAULT_COMM_LONG_TIMEOUT = 14400000;

        /// <summary>
        /// User base directory taken from an environment variable, which one depending on the
        /// platform. The default CONFIGHOME is built under it.
        /// </summary>
        public static readonly string HOME;
        /// <summary>
        /// Per-user config directory. A valid -confighome switch sets it; otherwise it is derived
        /// from HOME in the static constructor.
        /// </summary>
        public static readonly string CONFIGHOME;
        /// <summary>
        /// Directory of the executing assembly. Its config files are read before the CONFIGHOME
        /// copies, so the CONFIGHOME copies win.
        /// </summary>
        public static readonly string DEFAULTCONFIGHOME;
        private static readonly string GLOBALCONFIGFILE;
        private static readonly string DEFAULTGLOBALCONFIGFILE;
        public readonly string CONFIGFILE;
        public readonly string CONFIGFILENAME;
        /// <summary>
        /// Per-configuration file of the same name in the executable directory, loaded before
        /// CONFIGFILE.
        /// </summary>
        private readonly string DefaultConfigFile;

        /// <summary>
        /// Platform constant, UNIX or WIN32, chosen in the static constructor. It decides the path
        /// separator and line break used everywhere else.
        /// </summary>
        public static readonly string LocalPlatform;
        /// <summary>
        /// "x86" when pointers are 4 bytes, otherwise "x64", meaning the bitness of the running
        /// process.
        /// </summary>
        public static readonly string LocalPlatformType;
        public static readonly string LocalPlatformSep;
        public static readonly string LocalPlatformBr;

        /// <summary>
        /// Set only by SetGlobalTrace, and only when the installed trace is a file trace, so it
        /// stays null for other trace types.
        /// </summary>
        public static string DEFAULTGLOBALTRACEDIRECTORY { get; private set; }
        public static string DEFAULTGLOBALTRACETYPE { get; set; } = "file";
        public static string DEFAULTGLOBALTRACEFILENAME { get; private set; }
        public static string DEFAULTGLOBALTRACEFILE { get; private set; }
        public static string NewTraceFilename { get; set; }

        /// <summary>
        /// Starts as the "console" trace from TraceFactory in the static constructor. It is
        /// replaced by the default configuration's module trace once that configuration is built.
        /// </summary>
        public static ITrace GLOBALTRACE { get; private set; }
        /// <summary>
        /// Set only while the default configuration is being built. Non-default constructors call
        /// GetLang on it, which is why GetConfig builds the default configuration first.
        /// </summary>
        public static IText GLOBALTEXTHELPER { get; private set; }

        /// <summary>
        /// Trace for this configuration from ResourceHelper.GetModuleTrace, or GLOBALTRACE if that
        /// call throws.
        /// </summary>
        public readonly ITrace MODULETRACE;

        public static bool LocalMode { get; set; } = false;
        public static bool RestrictedMode { get; set; } = false;

        /// <summary>
        /// Created lazily by GetDicoPassword and shared by every caller and configuration.
        /// </summary>
        private static Dictionary<string, string> pwdDict;

        /// <summary>
        /// Returns the one shared dictionary, creating it on the first call while holding lockDict.
        /// Every later call returns that same instance.
        /// </summary>
        public static Dictionary<string, string> GetDicoPassword()
        {
            lock(lockDict)
            {
                if(pwdDict == null)
                {
                    pwdDict = new Dictionary<string, string>();
                }

                return pwdDict;
            }
        }

        /// <summary>
        /// Language of the global text helper, cached when SetGlobalTextHelper runs.
        /// </summary>
        private static string _language = null;
        
        /// <summary>
        /// Per-instance parameters. Keys are dotted paths such as "config.console.adxd.port" and
        /// values are strings. The table keeps keys sorted, so DumpConfig and SaveConfig visit them
        /// in sorted order.
        /// </summary>
        private SortedList tblParams;

        public const string CrLf = "\r\n";
        public const string Lf = "\n";

        #endregion GLOBAL VARIABLES

        #region LOCAL VARIABLES
        #endregion LOCAL VARIABLES

        #region STATICS

        /// <summary>
        /// Internal log4net logger, configured from log4net.xml in the static constructor. It is
        /// separate from the ITrace objects used for user-facing traces.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set by the -quiet switch. When true, the static constructor skips the station
        /// information printout.
        /// </summary>
        public static bool QUIET { get; set; } = false;
        public static bool RELEASE { get; set; } = false;

        /// <summary>
        /// Set by -debug or -d. A constructor can also switch it on when its configuration has a
        /// truthy debug key, and that change then holds for every later configuration.
        /// </summary>
        public static bool GDEBUG { get; set; } = false;

        /// <summary>
        /// Makes sure a directory parameter points at an existing directory. If the key is missing,
        /// the default is stored. If the key is present but Directory.Exists is false, the default
        /// replaces it. The default path itself is not checked or created. For example, a trace
        /// directory set to a deleted folder falls back to CONFIGHOME plus the default trace
        /// directory name.
        /// </summary>
        private void AddDirInConfigIfExistWithDefault(string pstrDirParameter, string pstrDefaultParameter)
        {
            if (!this.ContainsKey(GetModuleParameter(pstrDirParameter)))
            {
                this.AddValue(GetModuleParameter(pstrDirParameter), pstrDefaultParameter);

            }
            else
            {
                string directory = this.GetValue(GetModuleParameter(pstrDirParameter));
                
                if (!Directory.Exists(directory))
                {
                    log.Debug("Directory " + directory + " from parameter " + pstrDirParameter + " in config " + CONFIGNAME + " does not exists !  Using default value " + pstrDefaultParameter + ". ");
                    this.AddValue(GetModuleParameter(pstrDirParameter), pstrDefaultParameter);
                }
            }
        }

        /// <summary>
        /// Runs once before any Config member is used. Order matters: switches are parsed before
        /// CONFIGHOME is derived, so a valid -confighome takes precedence, and QUIET is known
        /// before the station information is printed.
        /// </summary>
        static Config()
        {
            // ConfigureAndWatch re-reads log4net.xml from the current directory whenever it
            // changes, so logging levels can change while the program runs.
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo("log4net.xml"));

            if (IntPtr.Size == 4)
            {
                LocalPlatformType = "x86";
            }
            else
            {
                LocalPlatformType = "x64";
            }



            // The first entry is the program path itself. It falls into the default branch, and
            // the .exe test keeps it from being reported as unsupported.
            foreach (string arg in Environment.GetCommandLineArgs())
            {
                // Splits "switch:value" into a lowercased switch and an optional value. For
                // example, "/ConfigHome:'D:\cfg'" gives "/confighome" and "D:\cfg".
                List<string> rawArgValArray = GetArgValue(arg);
                string option = rawArgValArray.FirstOrDefault();

                switch (option)
                {
                    case "/local":
                    case "-local":
                        LocalMode = true;
                        log.Info("LocalMode activated");
                        break;
                    case "/restricted":
                    case "-restricted":
                        RestrictedMode = true;
                        log.Info("RestrictedMode activated");
                        break;
                    case "/quiet":
                    case "-quiet":
                        QUIET = true;
                        log.DebugFormat("quiet={0}", QUIET);
                        break;
                    case "/debug":
                    case "-debug":
                    case "-d":
                        GDEBUG = true;
                        log.Info("Debug mode activated");
                        log.DebugFormat("GDEBUG={0}", GDEBUG);
                        break;
                    case "/release":
                    case "-release":
                        RELEASE = true;
                        log.DebugFormat("release={0}", RELEASE);
                        break;
                    case "/confighome":
                    case "-confighome":
                        // Only a non-empty value naming an existing directory is accepted.
                        // Otherwise an error is logged, CONFIGHOME stays null, and the HOME-based
                        // default is used below.
                        string newconfighome = null;
                        if (rawArgValArray.Count >= 2)
                        {
                            newconfighome = rawArgValArray[1];
                        }
                        if (!string.IsNullOrEmpty(newconfighome))
                        {
                            if (Directory.Exists(newconfighome))
                            {
                                CONFIGHOME = newconfighome;
                                log.Info("CONFIGHOME=" + CONFIGHOME);
                            }
                            else
                            {
                                log.Error("Cannot set CONFIGHOME : Directory " + newconfighome + " doesn't exist.");
                            }
                        }
                        break;
                    default:
                        // The warning needs GDEBUG already set, so it appears only for unknown
                        // switches that come after -debug on the command line.
                        if (!arg.ToLower().EndsWith(".exe") && GDEBUG)
                        {
                            log.WarnFormat("Warning: Unsupported option \"{0}\"", arg);
                        }
                        break;
                }
            }

            PlatformID platformId = Environment.OSVersion.Platform;
            // Unix, or the numeric platform value 128, is treated as UNIX. Every other platform
            // takes the WIN32 constants and a CRLF line break.
            if (platformId == PlatformID.Unix || (int)platformId == 128)
            {
                LocalPlatform = BeldeLix.Console.Resources.Configuration.ConfigCST.CST_UNIX;
                LocalPlatformSep = BeldeLix.Console.Resources.Configuration.ConfigCST.CST_UNIX_SEP;
                LocalPlatformBr = "\n";
            }
            else
            {
                LocalPlatform = BeldeLix.Console.Resources.Configuration.ConfigCST.CST_WIN32;
                LocalPlatformSep = BeldeLix.Console.Resources.Configuration.ConfigCST.CST_WIN32_SEP;
                LocalPlatformBr = CrLf;
            }


            // Station information goes to both the log and standard output through
            // WriteInfoMessage.
            if (!QUIET)
            {
                if (LocalPlatform == BeldeLix.Console.Resources.Configuration.ConfigCST.CST_UNIX)
                {
                    StationInformationLinuxPf();
                }
                else
                {
                    StationInformationWindowsPf();
                }
            }



            // Only the directory of the executing assembly is used, as DEFAULTCONFIGHOME.
            FileInfo exec = new FileInfo(Assembly.GetExecutingAssembly().Location);

            // Case-insensitive comparison. On UNIX the per-user directory is hidden under HOME; on
            // Windows it sits under the application-data folder.
            if (String.Compare(LocalPlatform, BeldeLix.Console.Resources.Configuration.ConfigCST.CST_UNIX, true) == 0)
            {
                if (HOME == null)
                {
                    HOME = Environment.GetEnvironmentVariable(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_UNIX_HOME);
                }
                if (CONFIGHOME == null)
                {
                    CONFIGHOME = HOME + LocalPlatformSep + ".contoso" + LocalPlatformSep + "console";
                }
            }
            else
            {
                if (HOME == null)
                {
                    HOME = Environment.GetEnvironmentVariable(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_WIN32_APPDATA);
                }
                if (CONFIGHOME == null)
                {
                    CONFIGHOME = HOME + LocalPlatformSep + "Contoso" + LocalPlatformSep + "Console";
                }
            }

            DEFAULTCONFIGHOME = exec.DirectoryName;

            if (log.IsDebugEnabled)
            {
                log.DebugFormat("HOME={0}", HOME);
                log.DebugFormat("CONFIGHOME={0}", CONFIGHOME);
                log.DebugFormat("DEFAULTCONFIGHOME={0}", DEFAULTCONFIGHOME);
            }

            // Both global file paths join a directory with the shared default config file name.
            // Per-configuration paths are built the same way in the constructor.
            GLOBALCONFIGFILE = CONFIGHOME + LocalPlatformSep + BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_CONFIG_FILENAME;
            DEFAULTGLOBALCONFIGFILE = DEFAULTCONFIGHOME + LocalPlatformSep + BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_CONFIG_FILENAME;

            if (log.IsDebugEnabled)
            {
                log.DebugFormat("GLOBALCONFIGFILE={0}", GLOBALCONFIGFILE);
                log.DebugFormat("DEFAULTGLOBALCONFIGFILE={0}", DEFAULTGLOBALCONFIGFILE);
            }

            if (log.IsInfoEnabled)
            {
                log.Info("Configuring GLOBAL Trace");
            }
            // A bootstrap trace. It is used for fatal messages while configurations are still
            // loading and is replaced later by SetGlobalTrace.
            GLOBALTRACE = TraceFactory.GetTrace("console");

            if (log.IsInfoEnabled)
            {
                log.Info("Config inits finished with success.");
            }
        }

        #endregion STATICS

        #region CONSTRUCTOR

        /// <summary>
        /// Private so that instances come only from GetConfig, which caches them. The steps run in
        /// this order: fill key/value defaults, create a config file if none exists, load four
        /// files, add derived defaults, then set up traces, debug state and the text helper. Later
        /// steps read keys written by earlier ones.
        /// </summary>
        private Config(string pstrNameConfig)
        {
            log.Debug(MethodBase.GetCurrentMethod().Name + ": " + @"[pstrNameConfig=""" + pstrNameConfig + @"""]");
            tblParams = new SortedList();
            CONFIG = this;
            CONFIGNAME = pstrNameConfig;

            // These platform keys are stored only in debug mode, so they appear in the trace dump
            // and in any saved file.
            if (GDEBUG)
            {
                AddValue(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_PLATFORM_KEY, LocalPlatform);
                AddValue(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_PLATFORMSEP_KEY, LocalPlatformSep);
                AddValue(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_HOME_KEY, HOME);
                AddValue(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_GDEBUG_KEY, GDEBUG.ToString());
            }

            // The default configuration uses the shared default file name. Any other configuration
            // uses its own name plus ".xml", so "reports" reads "reports.xml". For the default
            // configuration this makes CONFIGFILE equal GLOBALCONFIGFILE and DefaultConfigFile
            // equal DEFAULTGLOBALCONFIGFILE.
            if (BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_CONFIG.Equals(CONFIGNAME))
            {
                CONFIGFILENAME = BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_CONFIG_FILENAME;
            }
            else
            {
                CONFIGFILENAME = CONFIGNAME + ".xml";
            }
            if (log.IsInfoEnabled)
            {
                log.Info("Fixing config file name for " + CONFIGNAME + " : " + CONFIGFILENAME);
            }

            CONFIGFILE = CONFIGHOME + LocalPlatformSep + CONFIGFILENAME;
            DefaultConfigFile = DEFAULTCONFIGHOME + LocalPlatformSep + CONFIGFILENAME;

            // Must run before the loads below so that a newly generated file at GLOBALCONFIGFILE
            // is picked up by them.
            _initConfigFile();

            // Path keys are added before the files are read, so a file that defines the same keys
            // overrides them.
            AddValue(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_CONFIG_HOME_KEY, CONFIGHOME);
            AddValue(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_CONFIG_HOME_KEY, DEFAULTCONFIGHOME);
            AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_CONFIG_FILE_KEY), CONFIGFILE);
            AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_DEFAULT_CONFIGFILE_KEY), DefaultConfigFile);
            AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_CONFIG_FILENAME_KEY), CONFIGFILENAME);
            AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_DEFAULT_CONFIG_FILENAME_KEY), BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_CONFIG_FILENAME);

            // Loaded from lowest to highest precedence: executable-directory global, user global,
            // executable-directory module, user module. AddValue overwrites, so the last file
            // defining a key wins. With bAppend true, a missing or unreadable file is only logged.
            LoadConfigFile(DEFAULTGLOBALCONFIGFILE, true);
            LoadConfigFile(GLOBALCONFIGFILE, true);
            LoadConfigFile(DefaultConfigFile, true);
            LoadConfigFile(CONFIGFILE, true);

            // Only the default configuration gets the directory, trace, resource, language,
            // legacy-key and editor defaults. Each is added only if the files left it missing or
            // invalid, except the language type, which is always set.
            if (BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_CONFIG.Equals(CONFIGNAME))
            {
                if (log.IsInfoEnabled)
                {
                    log.Info("Configuring global config ...");
                }
                AddDirInConfigIfExistWithDefault(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_TEMP_DIRECTORY_KEY, CONFIGHOME + LocalPlatformSep + BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_TEMP_DIRECTORY);
                AddDirInConfigIfExistWithDefault(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_TRACE_DIRECTORY_KEY, CONFIGHOME + LocalPlatformSep + BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_TRACE_DIRECTORY);
                if (!this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_TRACE_TYPE_KEY)))
                {
                    this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_TRACE_TYPE_KEY), BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_TRACE_TYPE);
                }
                if (!this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_TRACE_FILENAME_KEY)))
                {
                    this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_TRACE_FILENAME_KEY), BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_TRACE_FILENAME);
                }
                // Resources are looked up next to the executable rather than under CONFIGHOME.
                string resourcesDirectory = DEFAULTCONFIGHOME + LocalPlatformSep + BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_RESOURCES_DIRECTORY;
                AddDirInConfigIfExistWithDefault(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_RESOURCES_DIRECTORY_KEY, resourcesDirectory);
                AddDirInConfigIfExistWithDefault(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_RESOURCES_LANG_DIRECTORY_KEY, resourcesDirectory + LocalPlatformSep + BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_LANG_DIRECTORY);
                // Set unconditionally, so any language type read from the files is replaced.
                this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_RESOURCES_LANG_TYPE_KEY), "xmlfile");

                _initAdxAdminValues();

                if (!this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_EDITOR_FILE_KEY)))
                {
                    this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_EDITOR_FILE_KEY), "");
                }
            }
            else
            {
                if (log.IsInfoEnabled)
                {
                    log.Info("Fixing parameter lang for config " + CONFIGNAME + " from global config");
                }
                // Non-default configurations always take their language from the global text
                // helper, whatever their own files say. This needs GLOBALTEXTHELPER, which only
                // the default configuration's constructor sets.
                this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_RESOURCES_LANG_KEY), GLOBALTEXTHELPER.GetLang());
            }

            if (log.IsInfoEnabled)
            {
                log.Info("Configuring trace for config ...");
            }
            // If no module trace can be built, the error is logged and the configuration falls
            // back to the global trace instead of failing.
            try
            {
                MODULETRACE = ResourceHelper.GetModuleTrace(this);
            }
            catch (Exception e)
            {
                log.Error("Could not get trace for config \"" + pstrNameConfig + "\"", e);
                GLOBALTRACE.Info("Using global trace for config \"" + pstrNameConfig + "\"");
                MODULETRACE = GLOBALTRACE;
            }

            if (BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_CONFIG.Equals(CONFIGNAME))
            {
                if (log.IsInfoEnabled)
                {
                    log.Info("Fixing global trace ...");
                }
                // The default configuration's trace becomes the global trace. This also records
                // the global trace file details used by the GDEBUG block below.
                SetGlobalTrace(MODULETRACE);
                if (GDEBUG)
                {
                    log.Info("Debug mode on, fixing trace level ...");
                    MODULETRACE.SetLevel(Trace.CSTDEBUGLEVEL);
                }
            }

            if (GDEBUG)
            {
                this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_TRACE_TYPE_KEY), MODULETRACE.GetTraceType());
            }

            // The cast holds because a trace type of "file" is taken to mean a FileTrace. The
            // resolved file's directory and name are written back into the keys.
            if (MODULETRACE.GetTraceType() == "file" && GDEBUG)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Refresh trace config ...");
                }
                FileInfo traceFileInfos = new FileInfo(((FileTrace)MODULETRACE).GetFileFullName());
                this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_TRACE_DIRECTORY_KEY), traceFileInfos.DirectoryName);
                this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_TRACE_FILENAME_KEY), traceFileInfos.Name);
            }

            if (GDEBUG)
            {
                this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_GLOBAL_TRACE_DIRECTORY_KEY), DEFAULTGLOBALTRACEDIRECTORY);
                this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_GLOBAL_TRACE_TYPE_KEY), DEFAULTGLOBALTRACETYPE);
                this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_GLOBAL_TRACE_FILENAME_KEY), DEFAULTGLOBALTRACEFILENAME);
                this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_GLOBAL_TRACE_FILE_KEY), DEFAULTGLOBALTRACEFILE);
            }

            if (log.IsDebugEnabled)
            {
                log.Debug("Checking debug in config ...");
            }
            // Debug can be enabled from a configuration as well as from the command line. The
            // values "true", "on" and "1" count, in any letter case. Anything else leaves GDEBUG
            // false. A true result changes the static flag and so affects every configuration
            // built afterwards.
            if (!GDEBUG && this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_BDEBUG_KEY)))
            {
                if (log.IsInfoEnabled)
                {
                    log.Info("Config contains debug information, checking ...");
                }
                string debugValue = this.GetValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_BDEBUG_KEY));
                if (String.Compare(debugValue, "true", true) == 0 || String.Compare(debugValue, "on", true) == 0 || String.Compare(debugValue, "1", true) == 0)
                {
                    log.Info("Config debug on");
                    GDEBUG = true;
                    log.Info("Fixing config trace level");
                    MODULETRACE.SetLevel(Trace.CSTDEBUGLEVEL);
                    MODULETRACE.Debug(String.Format("Config '{0}' set debug on", CONFIGNAME));
                }
            }
            else if (GDEBUG)
            {
                GDEBUG = true;
                MODULETRACE.SetLevel(Trace.CSTDEBUGLEVEL);
                MODULETRACE.Debug(String.Format("Config {0} set debug on", CONFIGNAME));
            }
            // The key always ends up holding the current flag, "True" or "False", whatever the
            // file said.
            this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_BDEBUG_KEY), GDEBUG.ToString());

            if (log.IsDebugEnabled)
            {
                log.Debug("Checking global Text helper ...");
            }
            if (BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_CONFIG.Equals(CONFIGNAME))
            {
                if (log.IsInfoEnabled)
                {
                    log.Info("Configuring global Text helper ...");
                }
                // A null text helper is fatal: both logs record it and the process stops with exit
                // code 58. On success the global trace prints a banner built from text resources
                // and the version.
                IText textHelper = ResourceHelper.GetText(this);
                if (textHelper == null)
                {
                    log.Fatal("Could not load TextHelper config \"" + CONFIGNAME + "\"");
                    GLOBALTRACE.Fatal("Could not load TextHelper config \"" + CONFIGNAME + "\"");
                    Exit(58);
                }
                else
                {
                    if (log.IsInfoEnabled)
                    {
                        log.Info("Fixing global Text helper ...");
                    }
                    SetGlobalTextHelper(textHelper);
                    GLOBALTRACE.Info(textHelper.GetText("frmConsole"));
                    GLOBALTRACE.Info(textHelper.GetText("lblVersion") + " - " + GetConsoleVersion());
                    GLOBALTRACE.Info(textHelper.GetText("lblCopyright"));
                    GLOBALTRACE.Info(textHelper.GetText("lblCopyright2"));
                }
            }

            if (log.IsInfoEnabled)
            {
                log.Info("Loaded config \"" + CONFIGNAME + "\"");
            }
            // Writes every key to the module trace, with password values masked, but only when
            // log4net debug logging is enabled.
            DumpConfig();
        }

        #endregion CONSTRUCTOR

        #region SPECIALFUNCTION

        /// <summary>
        /// Initialise les valeurs par default dans le fichier.
        /// </summary>
        private void _initConfigFile()
        {

            // A file is generated only when none of the four candidate files exists. It is written
            // to GLOBALCONFIGFILE under CONFIGHOME, the second file read by the constructor.
            if (!File.Exists(CONFIGFILE) &&
                    !File.Exists(DefaultConfigFile) &&
                    !File.Exists(GLOBALCONFIGFILE) &&
                    !File.Exists(DEFAULTGLOBALCONFIGFILE))
            {

                log.Info("Creating config file " + DEFAULTGLOBALCONFIGFILE + " ...");
                log.Info(String.Format("CurrentCulture: {0} - CurrentUICulture : {1}", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.CultureInfo.CurrentUICulture));

                try
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    // Maps the two-letter code of the current culture to the three-letter code the
                    // config expects. Any culture not listed, including "en", gets "Eng". For
                    // example, a German culture gives "Ger".
                    string language = "Eng";
                    switch (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
                    {
                        case "fr":
                            language = "Fra";
                            break;
                        case "it":
                            language = "Ita";
                            break;
                        case "es":
                            language = "Spa";
                            break;
                        case "pt":
                            language = "Por";
                            break;
                        case "de":
                            language = "Ger";
                            break;
                        case "ru":
                            language = "Rus";
                            break;
                        case "pl":
                            language = "Pol";
                            break;
                        case "zh":
                            language = "Chi";
                            break;
                    }


                    // The generated document nests language, the short and long timeouts and the
                    // admin port and user under an element named after CONFIGNAME. After loading,
                    // this gives keys such as "config.<name>.comm.timeout.short".
                    StringBuilder sb = new StringBuilder();
                    sb.Append(@"<config>");
                    sb.Append(@"<").Append(CONFIGNAME).Append(">");
                    sb.Append(@"<resources><language><lang>");
                    sb.Append(language);
                    sb.Append(@"</lang></language></resources>");
                    sb.Append(@"<comm><timeout>");
                    sb.Append(@"<short>");
                    sb.Append(@DEFAULT_COMM_TIMEOUT.ToString());
                    sb.Append(@"</short>");
                    sb.Append(@"<long>");
                    sb.Append(@DEFAULT_COMM_LONG_TIMEOUT.ToString());
                    sb.Append(@"</long>");
                    sb.Append(@"</timeout></comm>");
                    sb.Append(@"<adxd>");
                    sb.Append(@"<port>");
                    sb.Append(@"1895");
                    sb.Append(@"</port>");
                    sb.Append(@"<user>");
                    sb.Append(@"Administrator");
                    sb.Append(@"</user>");
                    sb.Append(@"</adxd>");
                    sb.Append(@"</").Append(CONFIGNAME).Append(">");
                    sb.Append(@"</config>");
                    xmlDocument.LoadXml(sb.ToString());

                    FileInfo file = new FileInfo(GLOBALCONFIGFILE);
                    // Creates CONFIGHOME and any missing parents before writing. Any failure
                    // during generation or writing is fatal with exit code 20.
                    Directory.CreateDirectory(file.DirectoryName);
                    XmlTextWriter writer = new XmlTextWriter(GLOBALCONFIGFILE, Encoding.UTF8)
                    {
                        Formatting = Formatting.Indented
                    };
                    writer.WriteStartDocument(true);
                    xmlDocument.WriteTo(writer);
                    writer.Close();
                    log.Info("Config file " + DEFAULTGLOBALCONFIGFILE + " created. Default language: " + language + "  ConfigName: " + CONFIGNAME);
                }
                catch (Exception)
                {
                    log.Fatal("Config file " + CONFIGFILENAME + " not found and no default files found !");
                    GLOBALTRACE.Fatal("Config file " + CONFIGFILENAME + " not found and no default files found !");
                    Exit(20);
                }

            }
            {
                if (log.IsInfoEnabled)
                {
                    log.Info("Config file found.");
                }
            }
        }

        /// <summary>
        /// Parametres supplementaires pour config donnee sur lornetro
        /// </summary>
        private void _initAdxAdminValues()
        {
            // Each block below fills one admin key only when it is missing. If a legacy key is
            // present, its value is moved to the new key and the legacy key is deleted; otherwise
            // a fixed default is used. Values read from the files therefore always win over these
            // defaults.
            if (!this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)))
            {
                if (this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_RESOURCES_INTEF_LANG_KEY)))
                {
                    this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_RESOURCES_LANG_KEY), this.GetValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_RESOURCES_INTEF_LANG_KEY)));
                    this.DelValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_RESOURCES_INTEF_LANG_KEY));
                }
                else
                {
                    this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_RESOURCES_LANG_KEY), BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_LANG);
                }
            }

            //If no value for shortcommunication timeout we load default one
            if (!this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_COMM_TIMEOUT_SHORT_KEY)))
            {
                // Stored as a string, like every parameter, so 300000 becomes "300000".
                this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_COMM_TIMEOUT_SHORT_KEY), (DEFAULT_COMM_TIMEOUT).ToString());
            }
            //If no value for longcommunication timeout we load default one
            if (!this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_COMM_TIMEOUT_LONG_KEY)))
            {
                this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_COMM_TIMEOUT_LONG_KEY), "14400000");
            }

            //If no value for adxd.port we load default one
            //First, we check if there is an old value (without proper adxd parameter user
            //if yes, we copy it over and delete it in the new configfile
            if (!this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ADXD_PORT)))
            {
                if (this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_OLD_ADXD_PORT)))
                {
                    this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ADXD_PORT), this.GetValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_OLD_ADXD_PORT)));
                    this.DelValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_OLD_ADXD_PORT));
                }
                else
                {
                    this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ADXD_PORT), "1895");
                }
            }

            //If no value for adxd.user we load default one
            //First, we check if there is an old value (without proper adxd parameter user)
            //if yes, we copy it over and delete it in the new configfile
            if (!this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ADXD_USER)))
            {
                if (this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_OLD_ADXD_USER)))
                {
                    this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ADXD_USER), this.GetValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_OLD_ADXD_USER)));
                    this.DelValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_OLD_ADXD_USER));
                }
                else
                {
                    this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ADXD_USER), "Administrator");
                }
            }

            //If no value for adxd.authentication we load default one
            if (!this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ADXD_AUTHENTICATION_MODE)))
            {
                if (this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ALL_ADXD_AUTHENTICATION_MODE)))
                {
                    this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ADXD_AUTHENTICATION_MODE), this.GetValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ALL_ADXD_AUTHENTICATION_MODE)));
                    this.DelValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ALL_ADXD_AUTHENTICATION_MODE));
                }
                else
                {
                    this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ADXD_AUTHENTICATION_MODE), "default");
                }
            }

            //If no value for adxd.password we let this one empty

            //If no value for adxd.default.runtime we load default one
            if (!this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ADXD_DEFAULT_RUNTIME)))
            {
                if (this.ContainsKey(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ALL_DEFAULT_RUNTIME)))
                {
                    this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ADXD_DEFAULT_RUNTIME), this.GetValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ALL_DEFAULT_RUNTIME)));
                    this.DelValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ALL_DEFAULT_RUNTIME));
                }
                else
                {
                    this.AddValue(GetModuleParameter(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_MODULE_ADXD_DEFAULT_RUNTIME), "");
                }
            }


        }

        #endregion SPECIALFUNCTION

        #region PUBLICFUNCTION

        public string GetConsoleVersion()
        {
            // This version must have at least a X.Y.Z.W format because it needs to be converted into a version class elsewhere
            string consoleVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            if (!consoleVersion.StartsWith("CFG"))
            {
                consoleVersion = "CFG." + consoleVersion;
            }

            return consoleVersion;
        }

        /// <summary>
        /// Returns a one- or two-item list: the lowercased switch, then the value after the first
        /// colon, trimmed and stripped of one pair of surrounding single quotes. A colon at
        /// position 0 does not split the argument, and an empty value adds no second item. For
        /// example, "-ConfigHome: '/tmp/c' " gives "-confighome" and "/tmp/c".
        /// </summary>
        private static List<string> GetArgValue(string rawArgValue)
        {
            List<string> argValue = new List<string>();
            string pKey = rawArgValue?.ToLower();
            string pValue = null;
            if (pKey.IndexOf(":") > 0)
            {
                // Splits at the first colon only, so a Windows path value keeps its drive colon.
                // For example, "/confighome:C:\cfg" gives the value "C:\cfg".
                pKey = rawArgValue.Substring(0, rawArgValue.IndexOf(":")).ToLower();
                pValue = rawArgValue.Substring(rawArgValue.IndexOf(":") + 1);
                pValue = pValue.Trim();
                if (pValue.StartsWith("'") && pValue.EndsWith("'"))
                {
                    pValue = pValue.Substring(1, pValue.Length - 2);
                }
            }
            argValue.Add(pKey);
            if (!string.IsNullOrEmpty(pValue))
            {
                argValue.Add(pValue);
            }

            return argValue;
        }

        /// <summary>
        /// Queries WMI for the first processor and operating-system objects and prints OS, memory,
        /// CPU, .NET, machine and culture lines. Any exception, including an empty query result,
        /// switches to a three-line fallback built from Environment.
        /// </summary>
        private static void StationInformationWindowsPf()
        {
            try
            {
                ManagementObject processor = new ManagementObjectSearcher("SELECT * FROM Win32_Processor").Get().Cast<ManagementObject>().First();
                ManagementObject os = new ManagementObjectSearcher("select * from Win32_OperatingSystem").Get().Cast<ManagementObject>().First();

                WriteInfoMessage(string.Format("Running on {0} / {1}", os["Caption"], os["Version"]));
                // A missing or unparsable value leaves 0, which prints "Not Available". The values
                // are divided by 1024 for MB, so 16777216 prints "16384 MB".
                long.TryParse(os["TotalVisibleMemorySize"]?.ToString(), out long memTotal);
                long.TryParse(os["FreePhysicalMemory"]?.ToString(), out long memFree);
                WriteInfoMessage("Total Memory : " + (memTotal > 0 ? string.Format("{0} MB", memTotal / 1024) : "Not Available") + " / Free Memory : " + (memFree > 0 ? string.Format("{0} MB", memFree / 1024) : "Not Available") + " ");
                WriteInfoMessage(string.Format("Processor : {0} {1} Core(s)  {2}", processor["Name"], Environment.ProcessorCount, os["OSArchitecture"]));
                WriteInfoMessage(string.Format("MS .Net Framework : {0}", InstalledDotnetVersion()));
                WriteInfoMessage(@"Machine Name : " + Environment.MachineName);
                WriteInfoMessage(string.Format("CurrentCulture : {0} - CurrentUICulture : {1}", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.CultureInfo.CurrentUICulture));
            }
            catch (Exception)
            {
                WriteInfoMessage(@"Running on " + Environment.OSVersion.VersionString);
                WriteInfoMessage(string.Format("MS .Net Framework : {0}", Environment.Version));
                WriteInfoMessage(@"Machine Name : " + Environment.MachineName);
            }
        }

        /// <summary>
        /// Reads distribution, memory and CPU details from /etc and /proc when those files exist.
        /// Any exception there is swallowed. The .NET, machine and culture lines after the try
        /// block are printed in every case.
        /// </summary>
        private static void StationInformationLinuxPf()
        {

            try
            {
                WriteInfoMessage(@"Running on " + Environment.OSVersion.VersionString);

                // Fetch Linux distribution information
                string osReleaseFile = "/etc/os-release";
                if (File.Exists(osReleaseFile))
                {
                    foreach (string line in File.ReadAllLines(osReleaseFile))
                    {
                        if (line.StartsWith("PRETTY_NAME="))
                        {
                            // Splitting into at most two parts keeps any '=' inside the value. The
                            // quotes and spaces around it are then trimmed.
                            string[] parts = line.Split(new char[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries);
                            if (parts.Length == 2)
                            {
                                string linuxDistribution = parts[1].Trim(new char[] { '"', ' ' });
                                WriteInfoMessage(@"Linux Distribution: " + linuxDistribution);
                            }
                        }
                    }
                }

                // Get memory information from /proc/meminfo
                string memInfoFile = "/proc/meminfo";
                if (File.Exists(memInfoFile))
                {
                    long memTotal = 0;
                    long memFree = 0;
                    foreach (string line in File.ReadAllLines(memInfoFile))
                    {
                        if (line.StartsWith("MemTotal:"))
                        {
                            memTotal = ParseMemoryValue(line);
                        }
                        else if (line.StartsWith("MemFree:"))
                        {
                            memFree = ParseMemoryValue(line);
                        }
                    }
                    // Prints nothing unless both totals were parsed as positive. For example,
                    // MemTotal 16318480 prints "15936 MB".
                    if (memTotal > 0 && memFree > 0)
                    {
                        WriteInfoMessage(@"Total Memory: " + (memTotal / 1024).ToString() + " MB  / Free Memory: " + (memFree / 1024).ToString() + " MB");
                    }
                }

                // Get processor information from /proc/cpuinfo
                string cpuInfoFile = "/proc/cpuinfo";
                // Stops at the first "model name" line, so a machine with several cores prints the
                // CPU model once.
                if (File.Exists(cpuInfoFile))
                {
                    foreach (string line in File.ReadAllLines(cpuInfoFile))
                    {
                        if (line.StartsWith("model name"))
                        {
                            string[] parts = line.Split(new char[] { ':' }, 2, StringSplitOptions.RemoveEmptyEntries);
                            if (parts.Length == 2)
                            {
                                string processorName = parts[1].Trim();
                                WriteInfoMessage(@"CPU Model: " + processorName);
                                break; // We only need one instance of this information
                            }
                        }
                    }
                }

            } catch (Exception)
            {
            }

            WriteInfoMessage(string.Format("MS .Net Framework : {0}", Environment.Version));
            WriteInfoMessage(@"Machine Name : " + Environment.MachineName);
            WriteInfoMessage(string.Format("CurrentCulture : {0} - CurrentUICulture : {1}", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.CultureInfo.CurrentUICulture));
        }

        /// <summary>
        /// Takes the second whitespace-separated token as the number. For example, "MemFree:
        /// 823412 kB" gives 823412. A line with no second token, or one that is not numeric,
        /// throws, and the caller's catch absorbs it.
        /// </summary>
        private static long ParseMemoryValue(string line)
        {
            return long.Parse(line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[1]);
        }

        /// <summary>
        /// Reads the Release value from the 32-bit registry view and maps it to a framework
        /// version. If the key is absent, the value is not a 4.5-or-later release, or any exception
        /// occurs, it returns Environment.Version instead, so the result is never null.
        /// </summary>
        public static Version InstalledDotnetVersion()
        {
            Version result = null;

            try
            {
                using (Microsoft.Win32.RegistryKey localKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                {
                    if (localKey != null && localKey.GetValue("Release") != null)
                    {
                        result = CheckFor45PlusVersion((int)localKey.GetValue("Release"));
                    }
                }
            }
            catch (Exception e)
            {
                log.Debug("Cannot get InstalledDotnetVersion (" + e.Message + ")");
            }

            if (result == null)
            {
                result = Environment.Version;
            }

            return result;
        }

        // Checking the version using >= enables forward compatibility.
        private static Version CheckFor45PlusVersion(int releaseKey)
        {
            // Thresholds are checked from highest to lowest and the first match wins. For example,
            // 528049 passes 528040 but not 533320, giving "4.8". Anything below 378389 returns
            // null.
            if (releaseKey >= 533320) return new Version("4.8.1");
            if (releaseKey >= 528040) return new Version("4.8");
            if (releaseKey >= 461808) return new Version("4.7.2");
            if (releaseKey >= 461308) return new Version("4.7.1");
            if (releaseKey >= 460798) return new Version("4.7");
            if (releaseKey >= 394802) return new Version("4.6.2");
            if (releaseKey >= 394254) return new Version("4.6.1");
            if (releaseKey >= 393295) return new Version("4.6");
            if (releaseKey >= 379893) return new Version("4.5.2");
            if (releaseKey >= 378675) return new Version("4.5.1");
            if (releaseKey >= 378389) return new Version("4.5");
            return null;
        }

        /// <summary>
        /// Rebuilds XML from this configuration's keys and writes it to CONFIGFILE, replacing that
        /// file. Only keys starting with "config.&lt;name&gt;." in lower case are included, keys
        /// ending in ".default" are skipped, and values from other configurations' prefixes are
        /// dropped. Returns false after logging to both the log and MODULETRACE if anything throws.
        /// </summary>
        public bool SaveConfig()
        {
            bool bRet = true;
            string prefix = String.Format("config.{0}.", CONFIGNAME).ToLower();
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // The root and the configuration element are created first. Each key's segments
                // from index 2 onward then become nested elements under that configuration
                // element.
                xmlDocument.LoadXml("<config>" + "<" + CONFIGNAME.ToLower() + "/>" + "</config>");
                XmlNode current = xmlDocument.DocumentElement.FirstChild;
                foreach (string key in this.Getkeys())
                {
                    if (key.StartsWith(prefix) && !key.EndsWith(".default"))
                    {
                        XmlNode elementCurrent = current;
                        string[] keysplit = key.Split('.');
                        // Existing elements along the path are reused, and missing ones are
                        // created. Text is written only when the leaf itself is newly created. For
                        // example, "config.console.adxd.port"=1895 becomes
                        // <adxd><port>1895</port></adxd> under <console>, and a later
                        // "config.console.adxd.user" reuses <adxd>.
                        for (int j = 2; j < keysplit.Length; j++)
                        {
                            if (elementCurrent.SelectSingleNode("./" + keysplit[j]) != null)
                            {
                                elementCurrent = elementCurrent.SelectSingleNode("./" + keysplit[j]);
                            }
                            else
                            {
                                XmlNode newELement = xmlDocument.CreateElement(keysplit[j]);
                                if (j == keysplit.Length - 1)
                                {
                                    newELement.InnerText = GetValue(key);
                                }
                                elementCurrent.AppendChild(newELement);
                                elementCurrent = newELement;
                            }
                        }
                    }
                }
                XmlTextWriter writer = new XmlTextWriter(CONFIGFILE, Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument(true);
                xmlDocument.WriteTo(writer);
                writer.Close();
            }
            catch (Exception e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("Could not save config file \"" + CONFIGFILE + "\"", e);
                }
                MODULETRACE.Error("Could not save config file \"" + CONFIGFILE + "\"");
                MODULETRACE.Error(e);
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Adds every text-bearing element of the file to the table under its full dotted path,
        /// overwriting values loaded earlier. With bAppend false the table is cleared first, and a
        /// load failure then exits with code 27. With bAppend true, as in every call in this class,
        /// failures are only logged.
        /// </summary>
        private void LoadConfigFile(string pstrFileName, bool bAppend)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug(MethodBase.GetCurrentMethod().Name + ": " + @"[pstrFileName=""" + pstrFileName + @""", bAppend=""" + bAppend + @"""]");
            }
            if (!bAppend)
            {
                if (log.IsInfoEnabled)
                {
                    log.Info("Loading configuration file \"" + pstrFileName + "\" in config \"" + CONFIGNAME + "\" ...");
                }
                tblParams.Clear();
            }
            else
            {
                if (log.IsInfoEnabled)
                {
                    log.Info("Appending configuration file \"" + pstrFileName + "\" in config \"" + CONFIGNAME + "\" ...");
                }
            }
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // A null resolver stops external entities and DTD references in the file from
                // being fetched while it is parsed.
                xmlDocument.XmlResolver = null;
                if (log.IsDebugEnabled)
                {
                    log.Debug("Loading xml config file " + pstrFileName + " ...");
                }
                xmlDocument.Load(pstrFileName);
                if (log.IsDebugEnabled)
                {
                    log.Debug("Selecting all nodes ...");
                }
                // Only elements whose first child is a text node become keys. Intermediate
                // elements contribute only their names to the path.
                foreach (XmlNode node in xmlDocument.SelectNodes("//*"))
                {
                    if (node.FirstChild is XmlText)
                    {
                        XmlNode parent = node.ParentNode;
                        string key = node.Name;
                        // Walks up until the parent is the document node. The path therefore
                        // includes the root element: <config><console><comm><timeout><short> gives
                        // "config.console.comm.timeout.short".
                        while (parent.ParentNode != null)
                        {
                            key = parent.Name + "." + key;
                            parent = parent.ParentNode;
                        }
                        string value = node.InnerText;
                        this.AddValue(key, value);
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("Could not load config file \"" + pstrFileName + "\"", e);
                if (!bAppend)
                {
                    log.Fatal("Could not load config file \"" + pstrFileName + "\"");
                    GLOBALTRACE.Fatal("Could not load config file \"" + pstrFileName + "\"");
                    Exit(27);
                }
            }
        }

        public static void Exit(int pnExitCode)
        {
            Exit(pnExitCode, string.Empty);
        }

        /// <summary>
        /// Sets the process exit code and terminates through Environment.Exit. A non-zero code
        /// writes the error-list entry for that code to standard error, with any message on the
        /// next line. A zero code writes the message, if any, to standard output.
        /// </summary>
        public static void Exit(int pnExitCode, string pstrMessage)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug(MethodBase.GetCurrentMethod().Name + ": " + @"[pnExitCode=""" + pnExitCode + @"""]");
            }

            Environment.ExitCode = pnExitCode;
            if(pnExitCode != 0)
            {
                System.Console.Error.WriteLine(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_SADFSQ_ERROR_LIST[pnExitCode] + " " + (string.IsNullOrEmpty(pstrMessage) ? string.Empty : LocalPlatformBr + pstrMessage));
            }
            else
            {
                if (!string.IsNullOrEmpty(pstrMessage))
                {
                    System.Console.WriteLine(pstrMessage);
                }
            }
            Environment.Exit(Environment.ExitCode);
        }

        /// <summary>
        /// Returns the live key collection of the sorted table. SaveConfig iterates it directly.
        /// </summary>
        public ICollection Getkeys()
        {
            return (ICollection)tblParams.Keys;
        }

        private void DumpConfig()
        {
            if (log.IsDebugEnabled)
            {
                foreach (string key in tblParams.Keys)
                {
                    MODULETRACE.Debug(String.Format("{0}={1}", key, MaskSecretValue(key, (string)tblParams[key])));
                }
            }
        }

        /// <summary>
        /// Any key containing "password", compared case-insensitively, is shown as eight asterisks
        /// in logs and dumps. For example, "config.console.adxd.password" is masked.
        /// </summary>
        private static string MaskSecretValue(string pstrKey, string pstrValue)
        {
            if (pstrKey != null && pstrKey.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return "********";
            }
            return pstrValue;
        }


        public bool ContainsKey(string pstrKey)
        {
            return tblParams.ContainsKey(pstrKey);
        }

        /// <summary>
        /// A missing key returns null, because the indexer of the non-generic sorted table returns
        /// null for absent keys.
        /// </summary>
        public string GetValue(string pstrKey)
        {
            return (string)tblParams[pstrKey];
        }

        public void SetValue(string pstrKey, string pstrValue)
        {
            AddValue(pstrKey, pstrValue);
        }

        /// <summary>
        /// Inserts a new key or overwrites an existing one, so calling it twice with the same key
        /// keeps the last value. Keys are case-sensitive strings.
        /// </summary>
        public void AddValue(string pstrKey, string pstrValue)
        {
            if (!this.ContainsKey(pstrKey))
            {
                this.tblParams.Add(pstrKey, pstrValue);
                if (log.IsDebugEnabled)
                {
                    log.Debug("Value Appended : [pstrKey=\"" + pstrKey + "\",pstrValue=\"" + MaskSecretValue(pstrKey, pstrValue) + "\"],configname=" + this.CONFIGNAME);
                }
            }
            else
            {
                string strOldValue = (string)tblParams[pstrKey];
                this.tblParams[pstrKey] = pstrValue;
                if (log.IsDebugEnabled)
                {
                    log.Debug("Value Updated : [pstrKey=\"" + pstrKey + "\",strOldValue=\"" + MaskSecretValue(pstrKey, strOldValue) + "\",pstrValue=\"" + MaskSecretValue(pstrKey, pstrValue) + "\"],configname=" + this.CONFIGNAME);
                }
            }

        }

        /// <summary>
        /// Removing a key that is not present does nothing apart from the debug log line.
        /// </summary>
        public void DelValue(string pstrKey)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug(MethodBase.GetCurrentMethod().Name + ": " + @"[pstrKey=""" + pstrKey + @"""],configname=" + this.CONFIGNAME);
            }
            if (ContainsKey(pstrKey))
            {
                tblParams.Remove(pstrKey);
                if (log.IsDebugEnabled)
                {
                    log.Debug("key removed : [pstrKey=\"" + pstrKey + "\"],configname=" + this.CONFIGNAME);
                }
            }
        }

        /// <summary>
        /// Formats the pattern with CONFIGNAME as argument {0}. For example, a pattern like
        /// "config.{0}.adxd.port" for configuration "console" gives "config.console.adxd.port". A
        /// pattern without a placeholder is returned unchanged.
        /// </summary>
        public string GetModuleParameter(string pstrParameter)
        {
            return String.Format(pstrParameter, this.CONFIGNAME);
        }

        /// <summary>
        /// Records the trace type and, for file traces only, the file's directory, name and full
        /// path, then installs the trace as GLOBALTRACE. The constructor's debug block later copies
        /// these values into keys.
        /// </summary>
        private static void SetGlobalTrace(ITrace pTrace)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug(MethodBase.GetCurrentMethod().Name + ": " + @"[pTrace=""" + pTrace + @"""]");
            }
            DEFAULTGLOBALTRACETYPE = pTrace.GetTraceType();
            if (pTrace.GetTraceType() == "file")
            {
                FileInfo traceFileInfos = new FileInfo(((FileTrace)pTrace).GetFileFullName());
                DEFAULTGLOBALTRACEDIRECTORY = traceFileInfos.DirectoryName;
                DEFAULTGLOBALTRACEFILENAME = traceFileInfos.Name;
                DEFAULTGLOBALTRACEFILE = traceFileInfos.FullName;
                if (log.IsDebugEnabled)
                {
                    log.DebugFormat("DEFAULTGLOBALTRACEDIRECTORY={0}", DEFAULTGLOBALTRACEDIRECTORY);
                    log.DebugFormat("DEFAULTGLOBALTRACEFILENAME={0}", DEFAULTGLOBALTRACEFILENAME);
                    log.DebugFormat("DEFAULTGLOBALTRACEFILE={0}", DEFAULTGLOBALTRACEFILE);
                }
            }
            GLOBALTRACE = pTrace;
        }

        /// <summary>
        /// Installs the text helper and caches its language. Non-default configurations read that
        /// language later through GLOBALTEXTHELPER.
        /// </summary>
        private static void SetGlobalTextHelper(IText pTexts)
        {
            GLOBALTEXTHELPER = pTexts;
            _language = GLOBALTEXTHELPER.GetLang();
        }

        public static Config GetConfig()
        {
            return GetConfig(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_CONFIG);
        }

        /// <summary>
        /// Lowercase names of every configuration created so far, in no particular order.
        /// </summary>
        public static ICollection GetConfigKeys()
        {
            return tblConfig.Keys;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null name. Any other name first causes the default
        /// configuration to be built or fetched, so the global trace and text helper exist before
        /// the new constructor uses them. The name is then lowercased, which makes "Reports" and
        /// "reports" the same cached instance.
        /// </summary>
        public static Config GetConfig(string pstrNameConfig)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug(MethodBase.GetCurrentMethod().Name + ": " + @"[pstrNameConfig=""" + pstrNameConfig + @"""]");
            }
            if (pstrNameConfig == null)
            {
                throw new ArgumentNullException();
            }
            if (!pstrNameConfig.Equals(BeldeLix.Console.Resources.Configuration.ConfigCST.CST_DEFAULT_CONFIG))
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Verify and configure global");
                }
                // appel uniquement pour init
                GetConfig();
            }
            Config newConfig = null;
            string configName = pstrNameConfig.ToLower();
            lock (lockObj)
            {
                // Check and insert happen under one lock, so each name is constructed at most
                // once. The lock is held for the whole constructor, which can read files and write
                // a new one.
                if (!tblConfig.Contains(configName.ToLower()))
                {
                    //New config to init
                    if (log.IsInfoEnabled)
                    {
                        log.InfoFormat("New config {0}", configName);
                    }
                    newConfig = new Config(configName);
                    tblConfig.Add(configName.ToLower(), newConfig);
                }
                else
                {
                    //Config already init Get it
                    newConfig = (Config)tblConfig[configName.ToLower()];
                }
            }
            return newConfig;
        }

        /// <summary>
        /// Sends the same line to the log at info level and to standard output.
        /// </summary>
        public static void WriteInfoMessage(string pstrMessage)
        {
            log.Info(pstrMessage);
            System.Console.Out.WriteLine(pstrMessage);
        }

        public void Dispose()
        {
            
        }

        #endregion PUBLICFUNCTION

    }
}
