using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using log4net;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.Resources
{
    /// <summary>
    /// Static entry point that resolves traces, texts, temp folders and file resources from a
    /// Config, falling back to the global trace, global text helper or default folders when module
    /// settings are missing or fail to load.
    /// </summary>
    public class ResourceHelper
    {
        #region Private Fields
        private static readonly log4net.ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Private Fields
        #region Private Constructors
        /// <summary>
        /// Private constructor so the class is used only through its static methods.
        /// </summary>
        private ResourceHelper()
        {
        } //Constructor

        #endregion Private Constructors

        #region Public Methods
        /// <summary>
        /// Obtiene la traza global de Solution
        /// </summary>
        public static ITrace GetGlobalTrace()
        {
            return Config.GLOBALTRACE;
        } //method

        /// <summary>
        /// Obtiene la traza del modulo, en función de los parámetros configurados
        /// para el módulo la traza será una traza de consola o de fichero
        /// </summary>
        /// <param name="pConfig">Contiene la configuración a utilizar</param>
        public static ITrace GetModuleTrace(Config pConfig)
        {
            // A null config is rejected before anything is read, so every later branch may
            // dereference it.
            if (pConfig == null)
            {
                throw new System.ArgumentNullException("config");
            } //if

            //primero comprobamos que la traza del módulo no esté ya configurada
            if (pConfig.MODULETRACE != null)
            {
                if (log.IsInfoEnabled)
                {
                    log.InfoFormat("Trace for module {0} already configured.", pConfig.CONFIGNAME);
                } //if

                return pConfig.MODULETRACE;
            } //if

            if (log.IsInfoEnabled)
            {
                log.InfoFormat("Configuring Trace for module {0}", pConfig.CONFIGNAME);
            } //if

            // With no trace type key the method falls through to the final else and returns the
            // global trace instead of throwing.
            if (pConfig.ContainsKey(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_TRACE_TYPE_KEY)))
            {
                string strTipo = pConfig.GetValue(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_TRACE_TYPE_KEY));

                // The type is compared case-insensitively, so "Console" and "CONSOLE" both select
                // the console trace.
                if (String.Compare(strTipo, "console", true) == 0)
                {
                    return TraceFactory.GetTrace("console");
                }
                else if (String.Compare(strTipo, "file", true) == 0)
                {
                    //primero obtenemos el directorio en qué buscáremos el fichero de traza
                    string strDirectory;

                    // A module without its own trace directory shares the default global trace
                    // directory.
                    if (pConfig.ContainsKey(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_TRACE_DIRECTORY_KEY)))
                    {
                        strDirectory = pConfig.GetValue(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_TRACE_DIRECTORY_KEY));
                    }
                    else
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("Using Config.DEFAULTGLOBALTRACEDIRECTORY trace for config \"" + pConfig.CONFIGNAME + "\"");
                        } //if

                        strDirectory = Config.DEFAULTGLOBALTRACEDIRECTORY;
                    } //if else

                    //comprobamos que el directorio exista, sino lo creamos
                    if (!Directory.Exists(strDirectory))
                    {
                        //intentamos crear el directorio, sino lo dejamos así y ya creará la excepción la trace file
                        try
                        {
                            log.Info("Creating trace directory " + strDirectory + " for config \"" + pConfig.CONFIGNAME + "\"");
                            Directory.CreateDirectory(strDirectory);
                        }
                        catch (Exception e)
                        {
                            Config.GLOBALTRACE.Error("Could not create trace directory \"" + strDirectory + "\" for config \"" + pConfig.CONFIGNAME + "\"");
                            Config.GLOBALTRACE.Error(e);
                            Config.GLOBALTRACE.Info("Using global trace for config \"" + pConfig.CONFIGNAME + "\"");

                            return GetGlobalTrace();
                        } //catch
                    } //if

                    string strFileName;

                    // A non-empty NewTraceFilename overrides the module's configured file name and
                    // the default name for every module.
                    if (!String.IsNullOrEmpty(Config.NewTraceFilename))
                    {
                        strFileName = Config.NewTraceFilename;
                    } //if
                    else if (pConfig.ContainsKey(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_TRACE_FILENAME_KEY)))
                    {
                        strFileName = pConfig.GetValue(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_TRACE_FILENAME_KEY));
                    } //if
                    else
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("Using ConfigCST.CST_DEFAULT_TRACE_FILENAME trace for config \"" + pConfig.CONFIGNAME + "\"");
                        } //if

                        strFileName = ConfigCST.CST_DEFAULT_TRACE_FILENAME;
                    } //if else

                    // Path is joined with the platform separator, for example "logs" + "\" +
                    // "mod.log" gives "logs\mod.log"; a trailing separator in the directory value
                    // would be doubled.
                    string strFileCompleto = strDirectory + Config.LocalPlatformSep + strFileName;

                    // If the file trace cannot be opened the error goes to the global trace and
                    // execution falls through to return the global trace.
                    try
                    {
                        log.Info("Opening trace file " + strFileCompleto + " for config \"" + pConfig.CONFIGNAME + "\"");
                        return TraceFactory.GetTrace("file", strFileCompleto);
                    }
                    catch (Exception e)
                    {
                        Config.GLOBALTRACE.Error("Could not create trace file \"" + strFileCompleto + "\" for config \"" + pConfig.CONFIGNAME + "\"");
                        Config.GLOBALTRACE.Error(e);
                    }

                    Config.GLOBALTRACE.Info("Using global trace for config \"" + pConfig.CONFIGNAME + "\"");

                    return GetGlobalTrace();
                }
                else
                {
                    // An unknown type value is reported both to log4net and to the global trace
                    // before falling back.
                    if (log.IsWarnEnabled)
                    {
                        log.WarnFormat("Trace for module {0} not configured, wrong type key for trace in config ", pConfig.CONFIGNAME);
                    }
                    Config.GLOBALTRACE.Error("Wrong trace type \"" + strTipo + "\" in config \"" + pConfig.CONFIGNAME + "\"");
                    Config.GLOBALTRACE.Info("Using global trace for config \"" + pConfig.CONFIGNAME + "\"");
                    return GetGlobalTrace();
                } //if else
            } //if
            else
            {
                // Missing configuration is only a warning and debug message here, since using the
                // global trace is the expected default.
                if (log.IsWarnEnabled)
                {
                    log.WarnFormat("Trace for module {0} not configured, no type key for trace in config ", pConfig.CONFIGNAME);
                }
                if (log.IsInfoEnabled) log.Info("Using global trace for config \"" + pConfig.CONFIGNAME + "\"");
                Config.GLOBALTRACE.Debug("Trace for config \"" + pConfig.CONFIGNAME + "\" not configured");
                Config.GLOBALTRACE.Info("Using global trace for config \"" + pConfig.CONFIGNAME + "\"");
                return GetGlobalTrace();
            } //if else
        } //method

        /// <summary>
        /// Obtiene una trace, en función de los parámetros configurados para el módulo, la traza será de tipo consola o fichero
        /// La clave es un string que indique la categoria de traza, por
        /// ejemplo, error, información, servidor, ídem
        /// </summary>
        /// <param name="pstrName">Nombre de la categoria</param>
        /// <param name="pConfig">La configuración a utilizar</param>
        public static ITrace GetTrace(string pstrName, Config pConfig)
        {
            // Names a trace category; both arguments must be non-null because they build the
            // configuration key.
            if (pstrName == null)
            {
                throw new System.ArgumentNullException("name");
            } //if

            if (pConfig == null)
            {
                throw new System.ArgumentNullException("config");
            } //if

            //obtenemos la key de la traza en qué estamos buscando
            string strKey = pConfig.GetModuleParameter(ConfigCST.CST_MODULE_CONFIG_PREFIX) +
                            ConfigCST.CST_CATEGORY_TRACE + "." + pstrName;

            if (pConfig.ContainsKey(strKey + ConfigCST.CST_CATEGORY_TYPE))
            {
                string strTipo = pConfig.GetValue(strKey + ConfigCST.CST_CATEGORY_TYPE);

                if (String.Compare(strTipo, "console", true) == 0)
                {
                    return TraceFactory.GetTrace("console");
                } //if
                else if (String.Compare(strTipo, "file", true) == 0)
                {
                    // A full file path takes precedence over a separate filename and directory
                    // pair.
                    if (pConfig.ContainsKey(strKey + ConfigCST.CST_CATEGORY_FILE))
                    {
                        try
                        {
                            return TraceFactory.GetTrace("file", pConfig.GetValue(strKey + ConfigCST.CST_CATEGORY_FILE));
                        }
                        catch (Exception e)
                        {
                            Config.GLOBALTRACE.Error("Could not create trace file \"" + pConfig.GetValue(strKey + ConfigCST.CST_CATEGORY_FILE) +
                                            "\" for \"" + pstrName + "\" in config \"" + pConfig.CONFIGNAME + "\"");
                            Config.GLOBALTRACE.Error(e);
                        } //catch
                        Config.GLOBALTRACE.Info("Using global trace for \"" + pstrName + "\" in config \"" + pConfig.CONFIGNAME + "\"");

                        return GetGlobalTrace();
                    } //if
                    else if (pConfig.ContainsKey(strKey + ConfigCST.CST_CATEGORY_FILENAME))
                    {
                        string strFileCompleto = "";

                        if (pConfig.ContainsKey(strKey + ConfigCST.CST_CATEGORY_DIRECTORY))
                        {
                            strFileCompleto = pConfig.GetValue(strKey + ConfigCST.CST_CATEGORY_DIRECTORY) + Config.LocalPlatformSep +
                                              pConfig.GetValue(strKey + ConfigCST.CST_CATEGORY_FILENAME);
                        } //if
                        else
                        {
                            // Without a category directory the module trace directory is used; if
                            // that key is absent too, GetValue's result is concatenated as is.
                            strFileCompleto = pConfig.GetValue(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_TRACE_DIRECTORY_KEY)) + Config.LocalPlatformSep +
                                              pConfig.GetValue(strKey + ConfigCST.CST_CATEGORY_FILENAME);
                        } //if else

                        try
                        {
                            return TraceFactory.GetTrace("file", strFileCompleto);
                        }
                        catch (Exception e)
                        {
                            Config.GLOBALTRACE.Error("Could not create trace file \"" + strFileCompleto +
                                            "\" for \"" + pstrName + "\" in config \"" + pConfig.CONFIGNAME + "\"");
                            Config.GLOBALTRACE.Error(e);
                        } //catch
                        Config.GLOBALTRACE.Info("Using global trace for \"" + pstrName + "\" in config \"" + pConfig.CONFIGNAME + "\"");

                        return GetGlobalTrace();
                    }
                    else
                    {
                        // A "file" type with neither a file nor a filename key is a configuration
                        // error and ends in the global trace.
                        Config.GLOBALTRACE.Error("Filename not configured for trace \"" + pstrName + "\" in config \"" + pConfig.CONFIGFILENAME + "\"");
                        Config.GLOBALTRACE.Info("Using global trace for \"" + pstrName + "\" in config \"" + pConfig.CONFIGNAME + "\"");
                        return GetGlobalTrace();
                    } //if else
                }
                else
                {
                    if (log.IsWarnEnabled)
                    {
                        log.WarnFormat("Trace for module {0} not configured, wrong type key for trace {1} in config ", pConfig.CONFIGNAME, strKey);
                    }
                    Config.GLOBALTRACE.Error("Wrong trace type \"" + strTipo + "\" for trace \"" + pstrName + "\" in config \"" + pConfig.CONFIGNAME + "\"");
                    Config.GLOBALTRACE.Info("Using global trace for \"" + pstrName + "\" in config \"" + pConfig.CONFIGNAME + "\"");
                    return GetGlobalTrace();
                } //if else
            } //if
            else
            {
                // Categories with no type key are only warned about and share the global trace.
                if (log.IsWarnEnabled)
                {
                    log.WarnFormat("Trace for module {0} not configured, no type key for trace {1} in config ", pConfig.CONFIGNAME, strKey);
                }
                Config.GLOBALTRACE.Warning("Trace \"" + pstrName + "\" for config \"" + pConfig.CONFIGNAME + "\" not configured");
                Config.GLOBALTRACE.Info("Using global trace for \"" + pstrName + "\" in config \"" + pConfig.CONFIGNAME + "\"");
                return GetGlobalTrace();
            } //if else
        } //method

        /// <summary>
        /// Obtiene el texto helper global de Solution
        /// </summary>
        public static IText GetGlobalTextHelper()
        {
            return Config.GLOBALTEXTHELPER;
        } //method

        /// <summary>
        /// Obtiene un Text, en función de los parámetros configurados para el módulo, la traza será de tipo xmlfile
        /// </summary>
        /// <param name="pstrLang">Idioma con que se referenciará el text</param>
        /// <param name="pConfig">La configuración a utilziar</param>
        public static IText GetText(string pstrLang, Config pConfig)
        {
            // Loads the text helper for the given language from the module's configured directory.
            if (pstrLang == null)
            {
                throw new System.ArgumentNullException("lang");
            } //if

            if (pConfig == null)
            {
                throw new System.ArgumentNullException("config");
            } //if

            string strTipo = pConfig.GetValue(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_TYPE_KEY));

            // A null or empty text type means the module has no own texts and uses the global text
            // helper.
            if (String.IsNullOrEmpty(strTipo))
            {
                return GetGlobalTextHelper();
            } //if

            // Only the xmlfile type is accepted here, even though the factory can also build
            // properties files.
            if (String.Compare(strTipo, TextCST.CSTTYPEXMLFILE, true) == 0)
            {
                // File name is directory, separator, language and ".xml"; for example "texts" and
                // "es" give "texts\es.xml".
                string strFileCompleto = pConfig.GetValue(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_DIRECTORY_KEY)) +
                                         Config.LocalPlatformSep + pstrLang + TextCST.CSTTEXTXMLFILEEXT;

                try
                {
                    return TextFactory.getTextHelper(TextCST.CSTTYPEXMLFILE, strFileCompleto);
                }
                catch (Exception e)
                {
                    // Load errors are written to the module trace, so MODULETRACE must already be
                    // set before texts are loaded.
                    pConfig.MODULETRACE.Error("Could not load TextHelper file \"" + strFileCompleto + "\" in config \"" + pConfig.CONFIGNAME + "\"");
                    pConfig.MODULETRACE.Error(e);
                }
                return GetGlobalTextHelper();
            } //if
            else
            {
                if (Config.GDEBUG) pConfig.MODULETRACE.Debug("Wrong TextHelper type \"" + strTipo + "\" in config \"" + pConfig.CONFIGFILENAME + "\"");

                return GetGlobalTextHelper();
            } //if else
        } //method

        /// <summary>
        /// Obtiene la referencia al text configurado por defecto para el module
        /// </summary>
        /// <param name="pConfig">la configuración a utilizar</param>
        public static IText GetText(Config pConfig)
        {
            if (pConfig == null)
            {
                throw new System.ArgumentNullException("config");
            } //if

            // The default language comes from the module's language key; a null value falls back
            // to the global text helper after logging an error.
            string strLang = pConfig.GetValue(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY));

            if (strLang != null)
            {
                return GetText(strLang, pConfig);
            } //if
            else
            {
                pConfig.MODULETRACE.Error("Parameter Lang not configured in config \"" + pConfig.CONFIGFILENAME + "\"");
            } //if else

            return GetGlobalTextHelper();
        } //method

        /// <summary>
        /// Devuelve el directorio de temporales del módulo si está configurado, sino
        /// devuelve el temporal global del sistema
        /// </summary>
        /// <param name="pConfig">La configura</param>
        public static string GetTempDirectory(Config pConfig)
        {
            if (pConfig.ContainsKey(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_TEMP_DIRECTORY_KEY)))
            {
                string strTempDirectory = pConfig.GetValue(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_TEMP_DIRECTORY_KEY));

                try
                {
                    // The configured folder is created if missing, so callers can write into the
                    // returned path directly.
                    var dir = new DirectoryInfo(strTempDirectory);

                    if (!dir.Exists)
                    {
                        dir.Create();
                    } //if
                } //try
                catch (Exception e)
                {
                    pConfig.MODULETRACE.Error("Could not get temp directory info for module \"" + pConfig.CONFIGNAME + "\"");
                    pConfig.MODULETRACE.Error(e);

                    // The comparison with the default config name stops the recursion; when the
                    // default config itself fails, the exception is rethrown to the caller.
                    if (pConfig.CONFIGNAME != ConfigCST.CST_DEFAULT_CONFIG)
                    {
                        if (Config.GDEBUG) pConfig.MODULETRACE.Debug("Using global temp directory for module \"" + pConfig.CONFIGNAME + "\"");
                        return GetTempDirectory(Config.GetConfig(ConfigCST.CST_DEFAULT_CONFIG));
                    } //if

                    throw;
                } //catch

                return strTempDirectory;
            } //if
            else
            {
                if (pConfig.CONFIGNAME == ConfigCST.CST_DEFAULT_CONFIG)
                {
                    return Path.GetTempPath();
                } //if

                if (Config.GDEBUG) pConfig.MODULETRACE.Debug("Using global temp directory for module \"" + pConfig.CONFIGNAME + "\"");
                return GetTempDirectory(Config.GetConfig(ConfigCST.CST_DEFAULT_CONFIG));
            } //if else
        } //method

        /// <summary>
        /// Devuelve un recurso del tipo indicado
        /// </summary>
        /// <param name="presType">El tipo de recurso a obtener</param>
        /// <param name="pstrName">El nombre del recurso</param>
        /// <param name="pConfig">La configuración a utilizar</param>
        public static object GetResource(ResourceTypes presType, string pstrName, Config pConfig)
        {
            if (pstrName == null)
            {
                throw new System.ArgumentNullException("name");
            } //if

            if (pConfig == null)
            {
                throw new System.ArgumentNullException("config");
            } //if

            switch (presType)
            {
                case ResourceTypes.ICON:
                    return GetIcon(pstrName, pConfig);

                case ResourceTypes.IMAGE:
                    return GetImage(pstrName, pConfig);

                case ResourceTypes.TRACE:
                    return GetTrace(pstrName, pConfig);

                case ResourceTypes.TEXTHELPER:
                    // For TEXTHELPER the name is passed as the language code, not as a text
                    // identifier.
                    return GetText(pstrName, pConfig);

                case ResourceTypes.HELP:
                    return GetHelp(pstrName, pConfig);

                default:
                    // Any enum value not listed above is rejected instead of returning null.
                    throw new System.ArgumentOutOfRangeException("type");
            }
        } //method  

        /// <summary>
        /// Returns the default path directory for resources
        /// if the app has configured a default resources location or
        /// the default application config directory if not
        /// </summary>
        public static string GetDefaultResourcesDirectory()
        {
            //we must use always the default config HOME directory
            return Config.DEFAULTCONFIGHOME + Config.LocalPlatformSep + ConfigCST.CST_DEFAULT_RESOURCES_DIRECTORY;
        } //method

        /// <summary>
        /// Returns the path to the DLL SciLexer
        /// </summary>
        public static string GetSciLexerDllPath(Config pConfig)
        {
            // The library lives under a platform-specific folder, for example resources, the
            // SciLexer folder, "bin_" plus the platform type, then SciLexer.dll; the config
            // argument is not used.
            return GetDefaultResourcesDirectory() + Config.LocalPlatformSep + ConfigCST.CST_SCILEXER_DIR +
                Config.LocalPlatformSep + "bin_" + Config.LocalPlatformType + Config.LocalPlatformSep +
                "SciLexer.dll";
        } //method

        /// <summary>
        /// Obtiene el recurso imagen del directorio configurado, si no el del directorio por defecto
        /// </summary>
        /// <param name="pstrName">El nombre de la imagen</param>
        /// <param name="pConfig">La configuración a utilizar</param>
        public static Bitmap GetImage(string pstrName, Config pConfig)
        {
            if (pstrName == null)
            {
                throw new System.ArgumentNullException("name");
            } //if

            if (pConfig == null)
            {
                throw new System.ArgumentNullException("config");
            } //if

            Bitmap img = null;

            if (Config.GDEBUG) pConfig.MODULETRACE.Debug("Getting image resource \"" + pstrName + "\"");

            string strResourceDirectory;

            if (pConfig.ContainsKey(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_IMAGES_DIRECTORY_KEY)))
            {
                strResourceDirectory = pConfig.GetValue(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_IMAGES_DIRECTORY_KEY));
            } //if
            else
            {
                // Without a module image directory the default resources images folder is used.
                strResourceDirectory = GetDefaultResourcesDirectory() + Config.LocalPlatformSep + ConfigCST.CST_DEFAULT_IMAGES_DIRECTORY;
            } //if else

            string strImageFileName = strResourceDirectory + Config.LocalPlatformSep + pstrName;

            try
            {
                img = new Bitmap(strImageFileName);
            } //try
            catch (Exception e)
            {
                pConfig.MODULETRACE.Error("Could not load image resource \"" + strImageFileName + "\"");
                pConfig.MODULETRACE.Error(e);
            } //catch

            return img;
        } //method

        /// <summary>
        /// Obtiene el recurso icono del directorio configurado, si no el del directorio por defecto
        /// </summary>
        /// <param name="pstrName">El nombre del icono</param>
        /// <param name="pConfig">La configuración a utilizar</param>
        public static Icon GetIcon(string pstrName, Config pConfig)
        {
            if (pstrName == null)
            {
                throw new System.ArgumentNullException("name");
            } //if

            if (pConfig == null)
            {
                throw new System.ArgumentNullException("config");
            } //if

            Icon icon = null;
            string strResourceDirectory;

            if (pConfig.ContainsKey(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_ICONS_DIRECTORY_KEY)))
            {
                strResourceDirectory = pConfig.GetValue(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_ICONS_DIRECTORY_KEY));
            } //if
            else
            {
                strResourceDirectory = GetDefaultResourcesDirectory() + Config.LocalPlatformSep + ConfigCST.CST_DEFAULT_ICONS_DIRECTORY;
            } //if else

            string strIconFileName = strResourceDirectory + Config.LocalPlatformSep + pstrName;

            try
            {
                icon = new Icon(strIconFileName);
            } //try
            catch (Exception e)
            {
                pConfig.MODULETRACE.Error("Could not load icon resource \"" + strIconFileName + "\"");
                pConfig.MODULETRACE.Error(e);

                //si no ecuentra el icono, intentamos cargar el icono desconocido
                strIconFileName = strResourceDirectory + Config.LocalPlatformSep + "unknow32.ico";

                try
                {
                    icon = new Icon(strIconFileName);
                } //try
                catch (Exception eUnknownIcon)
                {
                    pConfig.MODULETRACE.Error("Could not load icon resource \"" + strIconFileName + "\"");
                    pConfig.MODULETRACE.Error(eUnknownIcon);
                } //catch
            } //catch

            return icon;
        } //method

        /// <summary>
        /// Obtiene el recurso help del directorio configurado, si no el del directorio por defecto
        /// </summary>
        /// <param name="pstrName">El nombre del help</param>
        /// <param name="pConfig">La configuración a utilizar</param>
        public static HelpObject GetHelp(string pstrName, Config pConfig)
        {
            if (pstrName == null)
            {
                throw new System.ArgumentNullException("name");
            } //if

            if (pConfig == null)
            {
                throw new System.ArgumentNullException("config");
            } //if

            HelpObject oHelpObject = null;
            string strDirectory = "";

            if (pConfig.ContainsKey(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_HELP_DIRECTORY_KEY)))
            {
                strDirectory = pConfig.GetValue(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_HELP_DIRECTORY_KEY));
            } //if
            else
            {
                // The default help folder sits under the config home, not under the resources
                // directory used for images and icons.
                strDirectory = Config.DEFAULTCONFIGHOME + Config.LocalPlatformSep + ConfigCST.CST_DEFAULT_HELP_DIRECTORY;
            } //if else

            strDirectory = strDirectory + Config.LocalPlatformSep + pConfig.GetValue(pConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)) +
                                Config.LocalPlatformSep + pstrName;

            try
            {
                oHelpObject = new HelpObject(strDirectory, pConfig);
            } //try
            catch (Exception e)
            {
                pConfig.MODULETRACE.Error("Could not get file info for \"" + pstrName + "\"");
                pConfig.MODULETRACE.Error(e);
            } //catch
            return oHelpObject;
        } //method

        #endregion Public Methods
    } //class
} //namespace
