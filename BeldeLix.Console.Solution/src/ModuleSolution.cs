/*
 * Runs the console's Solution module and keeps its list of solutions in an XML file under the
 * configuration home. ModuleLoad reads the module's configuration, texts, trace and icon.
 * ModuleInit then builds the scope pane and its controller, loads the list from disk and reports
 * whether configuration disables the module. LoadSolutions parses the file, drops solution nodes
 * whose name occurs more than once, and builds the list, falling back to an empty one when the
 * file is missing or cannot be read. SaveSolutions and DelSolution write the in-memory list back
 * over the whole file, except after a failed load.
 */
#region Using Directives
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Text;


using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Traces;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Modules;

using BeldeLix.Console.AdxComponents;
#endregion
namespace BeldeLix.Console.Solution
{
	/// <summary>
	/// All module state lives in the list property and the load flag. Callers must run ModuleLoad
	/// and then ModuleInit before GetSolutionList returns anything but null.
	/// </summary>
	public class ModuleSolution : CModule {

        /// <summary>
        /// Built once per instance from the configuration home and the platform separator. With a
        /// separator of \ the result is the home folder followed by \solutions.xml, and that path
        /// is used by every load and save.
        /// </summary>
        public readonly string CST_SOLUTIONS_FILE = Config.CONFIGHOME + Config.LocalPlatformSep + ModuleSolution.CST_SOLUTIONS_FILENAME;
        public const string CST_HELP_FILE = "ADX_Help_Install.chm";
        public const string CST_MODULE_ICON_NAME = @"console32.ico";
        public const string CST_SOLUTIONS_FILENAME = "solutions.xml";

		/// <summary>
		/// Sets fixed identity values. ModuleText here is replaced in ModuleLoad by the localized
		/// label.
		/// </summary>
		public ModuleSolution() {
			ModuleName = "Solution";
			ModuleText = "Solutions";
			Position = 10;
		}

        #region Properties
        public SolutionCtrl SolutionCtrl { get; set; }

        public SolutionScopePane SolutionScopePane { get; set; }

        public CAdxSolutionList CAdxSolutionList { get; set; }

        public IText TextHelper { get; set; }

        public ITrace TraceHelper { get; set; }
        #endregion

        // Set while the solutions file exists but failed to load, so that SaveSolutions does not
        // write the empty stand-in list over it.
        private bool _solutionsFileUnread;

        /// <summary>
        /// Must run before ModuleInit, which uses the _moduleConfig and TraceHelper set here from
        /// its first line. Always returns true, even when no icon is found.
        /// </summary>
        public override bool ModuleLoad()
        {
            _moduleConfig = Config.GetConfig(ModuleName);
            this.TextHelper = ResourceHelper.GetText(_moduleConfig);
            // The text key is built from the module name, so for this module it is
            // lblModuleSolution.
            this.ModuleText = TextHelper.GetText("lblModule" + this.ModuleName);
            this.TraceHelper = _moduleConfig.MODULETRACE;
            Icon module_icon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, ModuleSolution.CST_MODULE_ICON_NAME, _moduleConfig);
            if (module_icon != null)
            {
                this.ModuleIcon = module_icon;
            }
            else
            {
                // The fallback icon comes from the same resource lookup, so ModuleIcon can still
                // end up null if unknow32.ico is also absent.
                TraceHelper.Error("Module " + ModuleName + " icon not found, using defaults");
                this.ModuleIcon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "unknow32.ico", _moduleConfig);
            }
            return true;
        }

        /// <summary>
        /// Returns false only when the base initialization fails or when the enabled setting turns
        /// the module off. In the second case the pane, the controller and the list are still fully
        /// built.
        /// </summary>
        public override bool ModuleInit(IConsole pConsole)
        {
            bool isModuleEnabled = true;
            TraceHelper.Debug("Start initialization module '" + ModuleName + "'");
            if (!base.ModuleInit(pConsole))
            {
                TraceHelper.Fatal("Module " + ModuleName + " initialization failed !");
                return false;
            }
            // The pane and the controller refer to each other and to the module. The pane is
            // created first, the controller receives it, and the pane is then given the controller
            // back.
            this.SolutionScopePane = new SolutionScopePane(_moduleConfig);
            SolutionScopePane.Module = this;
            SolutionScopePane.Console = _console;
            this.ModuleScopePane = this.SolutionScopePane;
            this.SolutionCtrl = new SolutionCtrl(this, SolutionScopePane, _moduleConfig);
            this.SolutionScopePane.SolutionCtrl = this.SolutionCtrl;

            // A missing file is only traced here. LoadSolutions then builds an empty list, and the
            // first save creates the file.
            if (!File.Exists(this.CST_SOLUTIONS_FILE))
            {
                this.TraceHelper.Info("NO Solution found or configured in Console. " + this.CST_SOLUTIONS_FILE + " doesn't exist yet");
            }
            // Sets the list before CreateElements is called, and leaves it non-null whatever
            // happens in the file.
            this.LoadSolutions();
            this.SolutionScopePane.CreateElements();

            String sActivationStatus = _moduleConfig.GetValue(_moduleConfig.GetModuleParameter(SolutionCST.CST_MODULE_SOLUTION_ENABLED_KEY));
            // Only false or off, in any letter case, disable the module. Any other value,
            // including a null one, leaves it enabled. For example, Off or FALSE disable it, but
            // no or 0 do not.
            if ((string.Compare(sActivationStatus, "false", true) == 0) || (string.Compare(sActivationStatus, "off", true) == 0))
            {
                isModuleEnabled = false;
            }
            this.TraceHelper.Debug("Module initialization '" + ModuleName + "' finished");
            return isModuleEnabled;
        }

        /// <summary>
        /// Load Solution file into the Solution object
        /// </summary>
        public void LoadSolutions()
        {
            // Cleared on every call, so a later successful reload allows saving again after an
            // earlier failure.
            _solutionsFileUnread = false;
            if (File.Exists(this.CST_SOLUTIONS_FILE))
            {
                try
                {
                    XmlDocument xmlDocSolutions = new XmlDocument();
                    // Malformed XML or an unreadable file throws here and goes straight to the
                    // outer catch, before any duplicate check.
                    xmlDocSolutions.Load(this.CST_SOLUTIONS_FILE);
                    //If double nodes then remove doublon !
                    foreach (XmlNode oXmlNodeSolutions in xmlDocSolutions.SelectNodes("/solutions/solution"))
                    {
                        // The count is taken against the document as it stands, so nodes removed
                        // earlier are no longer counted. With two nodes named A, the first one
                        // checked sees 2 and is removed. A solution node without a name attribute
                        // makes this lookup throw, which the outer catch treats as a failed load.
                        if (CountSolutionsNamed(xmlDocSolutions, oXmlNodeSolutions.Attributes["name"].InnerText) > 1)
                        {
                            // The removed node keeps its attributes, so its name can still be read
                            // for the message below.
                            oXmlNodeSolutions.ParentNode.RemoveChild(oXmlNodeSolutions);
                            String pMsg = TextHelper.GetText("errLoadFile") + " - " +
                                this.CST_SOLUTIONS_FILE + Config.LocalPlatformBr +
                                TextHelper.GetText("errDuplicatKey") + " - " + oXmlNodeSolutions.Attributes["name"].InnerText;
                            // In prompt and batch modes the duplicate goes to the trace as a
                            // warning. In any other mode a blocking message box is shown for each
                            // removed node.
                            if ((Trace.RunMode == Trace.RunningMode.PromptMode) || (Trace.RunMode == Trace.RunningMode.BatchMode))
                            {
                                TraceHelper.Warning(pMsg);
                            }
                            else
                            {
                                MessageBox.Show(pMsg, TextHelper.GetText("msgloadSolutions"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }
                    }
                    try
                    {
                        // Errors while building the list are traced here with the file name and
                        // then rethrown. The outer catch therefore logs them a second time and
                        // applies the same empty-list fallback.
                        CAdxSolutionList = new CAdxSolutionList(xmlDocSolutions, _moduleConfig);
                    }
                    catch (Exception exc)
                    {
                        this.TraceHelper.Error("Adding solution to solution list from file " + this.CST_SOLUTIONS_FILE + " failed !");
                        this.TraceHelper.Error(exc);
                        throw exc;
                    }
                }
                catch (System.Exception ex)
                {
                    TraceHelper.Error(String.Format("Loading of solution file {0} failed !", this.CST_SOLUTIONS_FILE));
                    TraceHelper.Error(ex);
                    // Any failure while loading, such as malformed XML, an unreadable file or a
                    // bad entry, leaves an empty list instead of null. GetSolutionList callers
                    // therefore always get an object, but SaveSolutions does not write it.
                    CAdxSolutionList = new CAdxSolutionList(new XmlDocument(), _moduleConfig);
                    _solutionsFileUnread = true;
                    String pMsg = TextHelper.GetText("errLoadFile") + " - " +
                                    this.CST_SOLUTIONS_FILE + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformBr + ex.Message;
                    // Same mode rule as for duplicates, but the failure is traced at error level.
                    if ((Trace.RunMode == Trace.RunningMode.PromptMode) || (Trace.RunMode == Trace.RunningMode.BatchMode))
                    {
                        TraceHelper.Error(pMsg);
                    }
                    else
                    {
                        MessageBox.Show(pMsg, TextHelper.GetText("msgloadSolutions"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
            else
            {
                // No file means an empty list while the flag stays false, so SaveSolutions may
                // create the file.
                CAdxSolutionList = new CAdxSolutionList(new XmlDocument(), _moduleConfig);
            }
        }

        public void SaveSolutions()
        {
            // The whole file is rewritten from the in-memory list. Duplicates removed during
            // loading are therefore gone from disk after the first save. A file that failed to
            // load, as LoadSolutions reported, is left as it is: the empty list standing in for
            // it would erase it.
            if (_solutionsFileUnread)
            {
                return;
            }
            // GetSolutionList is null until LoadSolutions has run, so saving before ModuleInit
            // throws here.
            XmlDocument xmlSolutionList = this.GetSolutionList().ToXml();
            // XmlTextWriter creates or truncates the file. Encoding.UTF8 adds a byte order mark.
            // The folder must already exist, or the constructor throws.
            using (XmlTextWriter writer = new XmlTextWriter(this.CST_SOLUTIONS_FILE, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                // The argument true adds standalone="yes" to the XML declaration.
                writer.WriteStartDocument(true);
                xmlSolutionList.WriteTo(writer);
            }
        }

        /// <summary>
        /// Delete the solution from the SolutionList (local file).
        /// </summary>
        public void DelSolution(IAdxSolution padxSol)
        {
            // Removal is keyed on the name alone. After a failed load the following save is
            // skipped, so the deletion stays in memory only.
            this.GetSolutionList().Remove(padxSol.Name);
            SaveSolutions();
        }

        /// <summary>
        /// Returns the property as it is. That is null before LoadSolutions has run, otherwise the
        /// loaded or empty list, or whatever a caller assigned through the public setter.
        /// </summary>
        public CAdxSolutionList GetSolutionList()
        {
            return this.CAdxSolutionList;
        }

        /// <summary>
        /// Counts solution nodes whose name attribute equals pName exactly, with case mattering.
        /// Nodes without a name attribute are skipped rather than throwing. For example, names A, a
        /// and A give 2 for A.
        /// </summary>
        private static int CountSolutionsNamed(XmlDocument pDoc, string pName)
        {
            int count = 0;
            foreach (XmlNode node in pDoc.SelectNodes("/solutions/solution"))
            {
                if (node.Attributes != null && node.Attributes["name"] != null && node.Attributes["name"].InnerText == pName)
                {
                    count++;
                }
            }
            return count;
        }

    }

    /// <summary>
    /// Holds shared names only and has no behavior.
    /// </summary>
    public class SolutionCST
    {
        #region Properties
        /// <summary>
        /// Keys containing {0} are format patterns. ModuleInit passes the enabled key through
        /// GetModuleParameter before reading its value.
        /// </summary>
        public static readonly string CST_MODULE_SOLUTION_ENABLED_KEY = "config.{0}.module.enabled";
        public static readonly string CST_MODULE_SOLUTION_NOCOMPRESSION_KEY = "config.{0}.configuration.nocompression";
        public static readonly string CST_MODULE_SOLUTION_COMPRESSIONLEVEL_KEY = "config.{0}.configuration.compressionlevel";

        public static readonly string CST_MODULE_DICTIONARY_ORACLE_KEY = "config.{0}.resources.dictionary.oracle";
        public static readonly string CST_MODULE_DICTIONARY_SQLSERVER_KEY = "config.{0}.resources.dictionary.sqlserver";
        public static readonly string CST_MODULE_DICTIONARY_SYRACUSE_KEY = "config.{0}.resources.dictionary.syracuse";
        public static readonly string CST_MODULE_DICTIONARY_SQLSERVER_AZURE_KEY = "config.{0}.resources.dictionary.sqlserverazure";
        public static readonly string CST_MODULE_DICTIONARY_POSTGRESQL_KEY = "config.{0}.resources.dictionary.postgresql";
        public static readonly string CST_MODULE_DICTIONARY_RUNTIME_MAIN_KEY = "config.{0}.resources.dictionary.main";
        public static readonly string CST_MODULE_DICTIONARY_RUNTIME_FULL_KEY = "config.{0}.resources.dictionary.full";
        public static readonly string CST_MODULE_DICTIONARY_RUNTIME_TEST_KEY = "config.{0}.resources.dictionary.test";

        public static readonly string CST_MODULE_RESULTPANE_SOLEDITOR_KEY = "config.{0}.resultpane.solutioneditor";
        public static readonly string CST_MODULE_RESULTPANE_EDITENV_KEY = "config.{0}.resultpane.adxenveditor";
        public static readonly string CST_MODULE_RESULTPANE_EDITADCRAP_KEY = "config.{0}.resultpane.adcrapeditor";
        public static readonly string CST_MODULE_RESULTPANE_EDITTMPDIR_KEY = "config.{0}.resultpane.tmpdireditor";

        public static readonly string CST_MODULE_DATABASE_FORCECONFIGURE_ENABLED_KEY = "config.{0}.configuration.database.forceenabled";
        public static readonly string CST_MODULE_DATABASE_MSSQLSERVER_ENABLED_KEY = "config.{0}.configuration.database.mssqlserverenabled";
        public static readonly string CST_MODULE_APPLICATION_REUSE_ENABLED_KEY = "config.{0}.configuration.application.reuseenabled";
        public static readonly string CST_MODULE_SOLUTION_FORCEIMPORT_ENABLED_KEY = "config.{0}.configuration.solution.forceimport";
        public static readonly string CST_MODULE_SOLUTION_FORCECREATE_ENABLED_KEY = "config.{0}.configuration.solution.forcecreate";
        public static readonly string CST_MODULE_DICTIONARY_APPLICATION_KEY = "config.{0}.resources.dictionary.application";

        public static readonly string CST_DEFAULT_DICTIONARY_ORACLE_FILE = "oracle_dict.xml";
        public static readonly string CST_DEFAULT_DICTIONARY_SQLSERVER_FILE = "sqlserver_dict.xml";
        public static readonly string CST_DEFAULT_DICTIONARY_SQLSERVER_AZURE_FILE = "sqlserverazure_dict.xml";
        public static readonly string CST_DEFAULT_DICTIONARY_POSTGRESQL_FILE = "postgresql_dict.xml";
        /// <summary>
        /// The main, full and test runtime defaults all name the same dictionary file.
        /// </summary>
        public static readonly string CST_DEFAULT_DICTIONARY_RUNTIME_MAIN_FILE = "main_dict.xml";
        public static readonly string CST_DEFAULT_DICTIONARY_RUNTIME_FULL_FILE = "main_dict.xml";
        public static readonly string CST_DEFAULT_DICTIONARY_RUNTIME_TEST_FILE = "main_dict.xml";
        public static readonly string CST_DEFAULT_DICTIONARY_APPLICATION_FILE = "appli_dict.xml";
        public static readonly string CST_DEFAULT_DICTIONARY_SYRACUSE_FILE = "syracuse_dict.xml";

        /// <summary>
        /// The same key text is held in two forms. The static readonly field is read at run time,
        /// and the const below serves places that need a constant expression, such as case labels
        /// or attribute arguments.
        /// </summary>
        public static readonly string CST_COMPONENT_DATABASE_MANUALCONF_KEY = "component.database.manualconf";
        public const string COMPONENT_DATABASE_MANUALCONF_KEY = "component.database.manualconf";

        /// <summary>
        /// Family codes are upper-case words. Comparisons against them are only as case-tolerant as
        /// the calling code makes them.
        /// </summary>
        public const string COMPONENT_APPLICATION_FAMILY = "APPLICATION";
        public const string COMPONENT_DATABASE_FAMILY = "DATABASE";
        public const string COMPONENT_RUNTIME_FAMILY = "RUNTIME";
        public const string COMPONENT_SYRACUSE_FAMILY = "SYRACUSE";

        public const string COMPONENT_RUNTIME_TYPE_MAIN = "MAIN";
        public const string COMPONENT_RUNTIME_TYPE_FULL = "FULL";
        public const string COMPONENT_RUNTIME_TYPE_TEST = "TEST";

        public const string COMPONENT_DATABASE_TYPE_ORACLE = "ORACLE";
        public const string COMPONENT_DATABASE_TYPE_SQLSERVER = "SQLSERVER";
        public const string COMPONENT_DATABASE_TYPE_AZUREPOOL = "AZUREPOOL";
        public const string COMPONENT_DATABASE_TYPE_POSTGRESQL = "POSTGRESQL";

        /// <summary>
        /// These component keys have no {0} placeholder, unlike the config keys above, and all
        /// share the database. prefix.
        /// </summary>
        public const string COMPONENT_DATABASE_LORNETRO_ORASID_KEY = "database.lornetro.orasid";
        public const string COMPONENT_DATABASE_LORNETRO_ORADIRSCR_KEY = "database.lornetro.oradirscr";
        public const string COMPONENT_DATABASE_LORNETRO_ORADIRDAT_KEY = "database.lornetro.oradirdat";
        public const string COMPONENT_DATABASE_LORNETRO_ORADIRSYS_KEY = "database.lornetro.oradirsys";
        public const string COMPONENT_DATABASE_LORNETRO_ORADIRTMP_KEY = "database.lornetro.oradirtmp";
        public const string COMPONENT_DATABASE_LORNETRO_ORADIRUNDO_KEY = "database.lornetro.oradirundo";
        public const string COMPONENT_DATABASE_LORNETRO_DBDIRTRA_KEY = "database.lornetro.dbdirtra";
        public const string COMPONENT_DATABASE_LORNETRO_ORADIRIDX_KEY = "database.lornetro.oradiridx";
        public const string COMPONENT_DATABASE_LORNETRO_ORADIRLOG1_KEY = "database.lornetro.oradirlog1";
        public const string COMPONENT_DATABASE_LORNETRO_ORADIRLOG2_KEY = "database.lornetro.oradirlog2";
        public const string COMPONENT_DATABASE_LORNETRO_ORADIRDMP_KEY = "database.lornetro.oradirdmp";
        public const string COMPONENT_DATABASE_LORNETRO_ORASIZSYS_KEY = "database.lornetro.orasizsys";
        public const string COMPONENT_DATABASE_LORNETRO_ORASIZTMP_KEY = "database.lornetro.orasiztmp";
        public const string COMPONENT_DATABASE_LORNETRO_ORANBPROCESS_KEY = "database.lornetro.oranbprocess";
        public const string COMPONENT_DATABASE_LORNETRO_ORANBFILES_KEY = "database.lornetro.oranbfiles";
        public const string COMPONENT_DATABASE_LORNETRO_ORASIZUNDO_KEY = "database.lornetro.orasizundo";
        public const string COMPONENT_DATABASE_LORNETRO_ORAUNDOTIMRET_KEY = "database.lornetro.oraundotimret";
        public const string COMPONENT_DATABASE_LORNETRO_SQLINSTANCE_KEY = "database.lornetro.sqlinstance";
        public const string COMPONENT_DATABASE_LORNETRO_SQLBASE_KEY = "database.lornetro.sqlbase";
        public const string COMPONENT_DATABASE_LORNETRO_SQLDIRDAT_KEY = "database.lornetro.sqldirdat";
        public const string COMPONENT_DATABASE_LORNETRO_SQLODBC_KEY = "database.lornetro.sqlodbc";
        public const string COMPONENT_DATABASE_LORNETRO_SQLDIRSCR_KEY = "database.lornetro.sqldirscr";
        public const string COMPONENT_DATABASE_LORNETRO_SQLDIRLOG_KEY = "database.lornetro.sqldirlog";

        public const string COMPONENT_DATABASE_SOFTWARE_ORAINTERNALPWD_KEY = "database.software.orainternalpwd";
        public const string COMPONENT_DATABASE_SOFTWARE_SQLSYSTEMPWD_KEY = "database.software.sqlsystempwd";
        public const string COMPONENT_DATABASE_SOFTWARE_DBHOME_KEY = "database.software.dbhome";
        public const string COMPONENT_DATABASE_SOFTWARE_SQLODBCTOOLS_KEY = "database.software.sqlodbctools";
        public const string COMPONENT_DATABASE_SOFTWARE_ORAPORT_KEY = "database.software.oraport";
        public const string COMPONENT_DATABASE_SOFTWARE_SQLINTERNALLOGIN_KEY = "database.software.sqlinternallogin";
        public const string COMPONENT_DATABASE_SOFTWARE_SQLINTERNALPWD_KEY = "database.software.sqlinternalpwd";
		#endregion
    }
}
