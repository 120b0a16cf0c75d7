/*
 * Central table of string constants for a key-based configuration scheme, plus theme colors, an
 * error-code list and an exception type. Keys that start with "constants." name fixed values,
 * while most "config." keys carry a {0} placeholder for a module name, to be filled with
 * string.Format. Other fields give default file and folder names, platform markers and environment
 * variable names that pair with those keys. Every member is static readonly, so callers reach it
 * through the class name, and its value is read at run time instead of being copied into callers
 * at compile time as a const would be.
 */
using System;
using System.Drawing;


namespace BeldeLix.Console.Resources.Configuration
{
    /// <summary>
    /// Needs no instance: the public constructor does nothing and every member is static.
    /// </summary>
    public class ConfigCST
    {
        public ConfigCST()
        {
           
        }

        
        public static readonly string CST_SCILEXER_DIR                     = "SCi";
        /// <summary>
        /// Environment variable names; on Windows the home location is split across HOMEDRIVE and
        /// HOMEPATH, so both are needed for a full path, while Unix gives it whole in HOME.
        /// </summary>
        public static readonly string CST_WIN32_HOME                       = "HOMEPATH";
        public static readonly string CST_WIN32_DRIVE                      = "HOMEDRIVE";
        public static readonly string CST_WIN32_APPDATA                    = "APPDATA";
        public static readonly string CST_UNIX_HOME                        = "HOME";

        /// <summary>
        /// Entries beginning with "constants." share CST_CONSTANT_PREFIX, so a prefix check tells
        /// them apart from the "config." entries.
        /// </summary>
        public static readonly string CST_HOME_KEY                         = "constants.home";
        public static readonly string CST_CONFIG_KEY                       = "config.config";
        /// <summary>
        /// Module-scoped patterns: string.Format(CST_MODULE_CONFIG_FILE_KEY, "solution") yields
        /// "config.solution.file".
        /// </summary>
        public static readonly string CST_MODULE_DEFAULT_CONFIG_FILENAME_KEY = "config.{0}.filename.default";
        public static readonly string CST_MODULE_DEFAULT_CONFIGFILE_KEY    = "config.{0}.file.default";
        public static readonly string CST_MODULE_CONFIG_FILENAME_KEY       = "config.{0}.filename";
        public static readonly string CST_MODULE_CONFIG_FILE_KEY           = "config.{0}.file";
        
        public static readonly string CST_DEFAULT_CONFIG_FILENAME          = "config.xml";
        public static readonly string CST_DEFAULT_CONFIG                   = "global";
        public static readonly string CST_CONFIG_HOME_KEY                  = "constants.config.home";
        public static readonly string CST_DEFAULT_CONFIG_HOME_KEY          = "constants.config.home.default";

        /// <summary>
        /// Trace settings come in a global form under "constants.traces.global" and a per-module
        /// form under "config.{0}.traces", with defaults below of folder "traces", type "file" and
        /// file "gtrace.tra".
        /// </summary>
        public static readonly string CST_GLOBAL_TRACE_DIRECTORY_KEY       = "constants.traces.global.directory";
        public static readonly string CST_MODULE_TRACE_DIRECTORY_KEY       = "config.{0}.traces.directory";
        public static readonly string CST_GLOBAL_TRACE_TYPE_KEY            = "constants.traces.global.type";
        public static readonly string CST_MODULE_TRACE_TYPE_KEY            = "config.{0}.traces.type";
        public static readonly string CST_MODULE_TEMP_DIRECTORY_KEY        = "config.{0}.temp.directory";

        public static readonly string CST_DEFAULT_TEMP_DIRECTORY           = "temp";
        public static readonly string CST_GLOBAL_TRACE_FILENAME_KEY        = "constants.traces.global.filename";
        public static readonly string CST_MODULE_TRACE_FILENAME_KEY        = "config.{0}.traces.filename";
        public static readonly string CST_GLOBAL_TRACE_FILE_KEY            = "constants.traces.global.file";

        public static readonly string CST_DEFAULT_TRACE_DIRECTORY          = "traces";
        public static readonly string CST_DEFAULT_TRACE_TYPE               = "file";
        public static readonly string CST_DEFAULT_TRACE_FILENAME           = "gtrace.tra";

        /// <summary>
        /// A bare file name with no folder part; it has to be joined to a directory before use.
        /// </summary>
        public static readonly string CST_LOCK_FILENAME                    = "lock.lck";
        public static readonly string CST_PLATFORM_KEY                     = "constants.platform";
        public static readonly string CST_PLATFORMSEP_KEY                  = "constants.platform.separator";

        /// <summary>
        /// Platform markers, with a separator string per platform family.
        /// </summary>
        public static readonly string CST_UNIX                             = "UNIX";
        public static readonly string CST_WIN32                            = "WIN32";
        public static readonly string CST_WIN64                            = "WIN64";
        public static readonly string CST_UNIX_SEP                         = "/";
        /// <summary>
        /// The escaped literal holds a single backslash character.
        /// </summary>
        public static readonly string CST_WIN32_SEP                        = "\\";
        public static readonly string CST_WIN32_X86                        = "x86";
        public static readonly string CST_WIN32_AMD64                      = "AMD64";
        public static readonly string CST_WIN32_IA64                       = "IA64";
        /// <summary>
        /// PROCESSOR_ARCHITECTURE gives the architecture the current process runs as, while Windows
        /// sets PROCESSOR_ARCHITEW6432 only for a 32-bit process on 64-bit Windows, so reading both
        /// reveals the machine's real architecture; values compare against x86, AMD64 and IA64.
        /// </summary>
        public static readonly string CST_WIN32_PROC_ARCH                  = "PROCESSOR_ARCHITECTURE";
        public static readonly string CST_WIN32_PROCWOW6432_ARCH           = "PROCESSOR_ARCHITEW6432";
        /// <summary>
        /// Fixed global key; it equals CST_BDEBUG_KEY formatted with CST_DEFAULT_CONFIG, since
        /// "config.{0}.debug" with "global" gives "config.global.debug".
        /// </summary>
        public static readonly string CST_GDEBUG_KEY                       = "config.global.debug";
        public static readonly string CST_BDEBUG_KEY                       = "config.{0}.debug";
        public static readonly string CST_CONSTANT_PREFIX                  = "constants.";

        public static readonly string CST_MODULE_RESOURCES_DIRECTORY_KEY   = "config.{0}.resources.directory";
        public static readonly string CST_MODULE_RESOURCES_LANG_KEY        = "config.{0}.resources.language.lang";
        /// <summary>
        /// Holds no {0} placeholder, so it names one key shared by all modules.
        /// </summary>
        public static readonly string CST_MODULE_RESOURCES_INTEF_LANG_KEY  = "config.interface.lang";
        public static readonly string CST_MODULE_RESOURCES_LANG_TYPE_KEY   = "config.{0}.resources.language.type";
        public static readonly string CST_MODULE_RESOURCES_LANG_DIRECTORY_KEY = "config.{0}.resources.language.directory";
        public static readonly string CST_MODULE_RESOURCES_DICTIONARY_DIRECTORY_KEY = "config.{0}.resources.dictionary.directory";
        public static readonly string CST_MODULE_RESOURCES_ICONS_DIRECTORY_KEY = "config.{0}.resources.icons.directory";
        public static readonly string CST_MODULE_RESOURCES_IMAGES_DIRECTORY_KEY = "config.{0}.resources.images.directory";
        public static readonly string CST_MODULE_RESOURCES_HELP_DIRECTORY_KEY = "config.{0}.resources.help.directory";

        /// <summary>
        /// Interface and dictionary default languages are separate fields with the same code, so
        /// either can change without the other.
        /// </summary>
        public static readonly string CST_DEFAULT_LANG                     = "eng";
        public static readonly string CST_DICT_DEFAULT_LANG                = "eng";
        public static readonly string CST_DEFAULT_LANG_TYPE                = "xmlfile";
        /// <summary>
        /// Default folder names are bare words with no separator, so they fit under either platform
        /// separator.
        /// </summary>
        public static readonly string CST_DEFAULT_MODULES_DIRECTORY        = "modules";
        public static readonly string CST_DEFAULT_LANG_DIRECTORY           = "Languages";
        public static readonly string CST_DEFAULT_DICTIONARY_DIRECTORY     = "dictionary";
        public static readonly string CST_DEFAULT_ICONS_DIRECTORY          = "icons";
        public static readonly string CST_DEFAULT_IMAGES_DIRECTORY         = "images";
        public static readonly string CST_DEFAULT_RESOURCES_DIRECTORY      = "resources";
        public static readonly string CST_DEFAULT_HELP_DIRECTORY           = "help";

        /// <summary>
        /// Building blocks for keys: CST_MODULE_CONFIG_PREFIX is "config.{0}", and appending
        /// CST_CATEGORY_TRACE then CST_CATEGORY_DIRECTORY gives "config.{0}.traces.directory", the
        /// same text as CST_MODULE_TRACE_DIRECTORY_KEY.
        /// </summary>
        public static readonly string CST_CONFIG_PREFIX                    = "config";
        /// <summary>
        /// Static initializers run in textual order, so CST_CONFIG_PREFIX must stay declared above;
        /// otherwise it would still be null here and this field would become just ".{0}".
        /// </summary>
        public static readonly string CST_MODULE_CONFIG_PREFIX             = CST_CONFIG_PREFIX+".{0}";
        public static readonly string CST_CATEGORY_TRACE                   = ".traces";
        public static readonly string CST_CATEGORY_TYPE                    = ".type";
        public static readonly string CST_CATEGORY_FILE                    = ".file";
        public static readonly string CST_CATEGORY_LANG                    = ".lang";
        public static readonly string CST_CATEGORY_FILENAME                = ".filename";
        public static readonly string CST_CATEGORY_DIRECTORY               = ".directory";

        public static readonly string CST_MODULE_EDITOR_FILE_KEY           = "config.{0}.editor.file";
        public static readonly string CST_MODULE_BROWSER_FILE_KEY          = "config.{0}.browser.file";

        public static readonly string CST_MODULE_COMM_PROTOCOL_KEY         = "config.{0}.comm.protocol";
        public static readonly string CST_MODULE_COMM_TIMEOUT_SHORT_KEY    = "config.{0}.comm.timeout.short";
        public static readonly string CST_MODULE_COMM_TIMEOUT_LONG_KEY     = "config.{0}.comm.timeout.long";
        public static readonly string CST_MODULE_COMM_TIMEOUT_DEFAULT_KEY  = "config.{0}.comm.timeout.short";
        public static readonly string CST_MODULE_COMM_TRACES_STATE_KEY     = "config.{0}.comm.trace.state";
        public static readonly string CST_MODULE_COMM_TRACES_HOST_KEY      = "config.{0}.comm.trace.host";
        public static readonly string CST_MODULE_COMM_TRACES_PORT_KEY      = "config.{0}.comm.trace.port";
        public static readonly string CST_MODULE_COMM_TRACES_LEVEL_KEY     = "config.{0}.comm.trace.level";

        /// <summary>
        /// Three-argument FromArgb sets alpha to 255, so the color is opaque; the theme colors are
        /// parsed from HTML hex strings once, when the type initializes.
        /// </summary>
        public static readonly Color UpdateColor                           = Color.FromArgb(255, 195, 90);
        public static readonly Color ThemeBGColor                          = ColorTranslator.FromHtml("#172a17");
        public static readonly Color ThemeBGColorVariant2                  = ColorTranslator.FromHtml("#474747");

        /// <summary>
        /// These adxd keys have no module segment and apply across modules, while the {0} forms
        /// below hold per-module values.
        /// </summary>
        public static readonly string CST_MODULE_OLD_ADXD_PORT             = "config.adxd.port";
        public static readonly string CST_MODULE_OLD_ADXD_USER             = "config.adxd.user";
        public static readonly string CST_MODULE_ALL_ADXD_AUTHENTICATION_MODE = "config.adxd.authenticationmode";
        public static readonly string CST_MODULE_ADXD_PORT                 = "config.{0}.adxd.port";
        public static readonly string CST_MODULE_ADXD_USER                 = "config.{0}.adxd.user";
        public static readonly string CST_MODULE_ADXD_AUTHENTICATION_MODE  = "config.{0}.adxd.authenticationmode";
        public static readonly string CST_MODULE_ALL_DEFAULT_RUNTIME       = "config.adxd.defaultruntime";
        public static readonly string CST_MODULE_ADXD_DEFAULT_RUNTIME      = "config.{0}.adxd.defaultruntime";
        /// <summary>
        /// Fixed to the "solution" segment, so it is used as is, with no formatting.
        /// </summary>
        public static readonly string CST_MODULE_VERBOSE_VALFIL            = "config.solution.valfil.verbose";

        /// <summary>
        /// Each entry reads "NAME, code, " and its code equals its array index, so
        /// CST_SADFSQ_ERROR_LIST[53] is "ERR_ERDIVZ, 53, "; splitting on ',' yields the name, the
        /// code with a leading space and a trailing blank part. The field is readonly, but its
        /// elements can still be replaced.
        /// </summary>
        public static readonly string[] CST_SADFSQ_ERROR_LIST = {"ERR_NOERROR, 0, ",
                                               "ERR_ERPAFPA, 1, ","ERR_ERPAOPA, 2, ","ERR_ERPAVIR, 3, ","ERR_ERPAFON, 4, ","ERR_ERCARIN, 5, ","ERR_ERVARI, 6, ",
                                               "ERR_ERCLAS, 7, ","ERR_ERINDI, 8, ","ERR_ERPAZC, 9, ","ERR_ERMODE, 10, ","ERR_ERSQNG, 11, ","ERR_ERTRIG, 12, ",
                                               "ERR_ERHUGE, 13, ","ERR_ERLOGN, 14, ","ERR_ERTRIH, 15, ","ERR_ERFACT, 16, ","ERR_ERINEG, 17, ","ERR_ERNULI, 18, ",
                                               "ERR_INCFIC, 19, ","ERR_PAFIC, 20, ","ERR_PACLE, 21, ","ERR_MODIN, 22, ","ERR_ERISAM, 23, ","ERR_ERGFIC, 24, ",
                                               "ERR_ERSYST, 25, ","ERR_ERINT, 26, ","ERR_ERACCE, 27, ","ERR_ERREOP, 28, ","ERR_TROFIC, 29, ","ERR_PAFIAS, 30, ",
                                               "ERR_PLUMEM, 31, ","ERR_ERRET, 32, ","ERR_EREX, 33, ","ERR_ERVARC, 34, ","ERR_ERPATB, 35, ","ERR_NOFEN, 36, ",
                                               "ERR_ERMABR, 37, ","ERR_TROPRO, 38, ","ERR_ERLAB, 39, ","ERR_ERECR, 40, ","ERR_ERLOOP, 41, ","ERR_ERTROM, 42, ",
                                               "ERR_FISLOCK, 43, ","ERR_ERMDISK, 44, ","ERR_ERAPL, 45, ","ERR_ERIMP, 46, ","ERR_ERPAMK, 47, ","ERR_PADTRAN, 48, ",
                                               "ERR_DEJTRAN, 49, ","ERR_ERDOM, 50, ","ERR_ERDCB, 51, ","ERR_ERLOGZ, 52, ","ERR_ERDIVZ, 53, ","ERR_ERSRAP, 54, ",
                                               "ERR_ERDIM, 55, ","ERR_ERDATE, 56, ","ERR_ERSEEK, 57, ","ERR_ERMESS, 58, ","ERR_ETRETA, 59, ","ERR_ERCHAN, 60, ",
                                               "ERR_ERVEX, 61, ","ERR_EREADONLY, 62, ","ERR_ACEXIMP, 63, ","ERR_NOPROC, 64, ","ERR_ERULIM, 65, ","ERR_ERFNAM, 66, ",
                                               "ERR_ERTRAD, 67, ","ERR_ERTRAP, 68, ","ERR_ERARGNO, 69, ","ERR_ERARGTY, 70, ","ERR_CLOTRAN, 71, ","ERR_ERADNS, 72, ",
                                               "ERR_ERAPIN, 73, ","ERR_ERAPAD, 74, ","ERR_ERORA, 75, ","ERR_ERING, 76, ","ERR_ERRTOM, 77, ","ERR_ERTRAN, 78, ",
                                               "ERR_ERTRWD, 79, ","ERR_ETERIN, 80, ","ERR_ENAREA, 81, ","ERR_ERTROFORM, 82, ","ERR_EROUVFORM, 83, ","ERR_EROBEX, 84, ",
                                               "ERR_ERTROS, 85, ","ERR_ERPASL, 86, ","ERR_ERDJSL, 87, ","ERR_ERPERM, 88, ","ERR_ERUDB, 89, ","ERR_ERVBS, 90, ",
                                               "ERR_ERTROL, 91, ","ERR_ERDUPK, 92, ","ERR_ERLDAP, 93, ","ERR_ERKROS, 94, ","ERR_ERKEXP, 95, ","ERR_ERKAUT, 96, ",
                                               "ERR_ERKDEL, 97, ","ERR_ERKCLK, 98, ","ERR_ERATXHD, 99, ","ERR_ERATXFFRE, 100, ","ERR_ERATXFFRE, 101, ","ERR_ERATXFFRE, 102, ",
                                               "ERR_ERATXFFRE, 103, ","ERR_ERATXFFRE, 104, ","ERR_ERTRPC, 105, ","ERR_ERACTB, 106, ","ERR_ERPAFICARC, 107, "};
    }

    /// <summary>
    /// Only a parameterless constructor exists, so no message or inner exception can be passed in
    /// and Message falls back to the base class text.
    /// </summary>
    public class ConfigurationErrorException : ApplicationException
    {
        public ConfigurationErrorException()
        {
        }

    }
}
