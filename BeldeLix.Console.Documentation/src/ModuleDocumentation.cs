/*
 * Loads named documentation entries from an XML file in the configuration folder, keeps them in
 * memory and writes them back. ModuleLoad must run before ModuleInit, because it sets the module
 * config and the trace and text helpers that ModuleInit and the load and save methods use.
 * ModuleInit wires the scope pane and control to each other, fills the list with
 * LoadDocumentations and returns false when config disables the module. The sorted list, keyed by
 * each entry's name attribute, is shared by loading, saving and the callers of
 * GetDocumentationServerList.
 */
namespace BeldeLix.Console.Documentation
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Collections;

    using BeldeLix.Console.Modules;
    using BeldeLix.Console.Resources;
    using BeldeLix.Console.Resources.Texts;
    using BeldeLix.Console.Resources.Configuration;
    using BeldeLix.Console.Traces;

    /// <summary>
    /// Module Documentation definition
    /// </summary>
    public class ModuleDocumentation : CModule    // Module must inherit from CModule
    {
        #region Variables

        /// <summary>
        /// Documentation server cst
        /// </summary>
        public const string CST_HELP_FILE = "ADX_Help_Install.chm";

        /// <summary>
        /// Documentation server
        /// </summary>
        public readonly string CST_DOCUMENTATION_FILE = Config.CONFIGHOME + Config.LocalPlatformSep + ModuleDocumentation.CST_DOCUMENTATION_FILENAME;

        /// <summary>
        /// documentation server icon
        /// </summary>
        public const string CST_MODULE_ICON_NAME = "documentation32.ico";

        /// <summary>
        /// documentation file
        /// </summary>
        public const string CST_DOCUMENTATION_FILENAME = "documentations.xml";

        /// <summary>
        /// texts helper
        /// </summary>
        private IText _consoleTextHelper;

        /// <summary>
        /// trace helper
        /// </summary>
        private ITrace _consoleTraceHelper;

        #endregion

        #region Functions

        /// <summary>
        /// The whole file as last loaded; each entry is also copied into its own document in the
        /// sorted list below.
        /// </summary>
        private readonly XmlDocument _xmlDocumentations = new XmlDocument();
        /// <summary>
        /// Maps each name attribute to a standalone XmlDocument for that entry; it enumerates in
        /// key order, so saving writes entries sorted by name.
        /// </summary>
        private readonly SortedList _lstDocumentations = new SortedList();

        /// <summary>
        /// Constructor
        /// </summary>
        public ModuleDocumentation()
        {
            // ModuleName is the key for the config lookup and for the text key built as
            // "lblModule" plus the name in ModuleLoad.
            this.ModuleName = "Documentation";
            this.ModuleText = "Documentation Server";	// is "translated" in ModuleLoad()
            this.Position = 75;
        }

        /// <summary>
        /// Module first load initialization
        /// </summary>
        /// <returns>True if initialization succeed</returns>
        public override bool ModuleLoad()
        {
            // get config for this module !
            _moduleConfig = Config.GetConfig(ModuleName);

            // get texts helper
            this._consoleTextHelper = ResourceHelper.GetText(_moduleConfig);

            // translate module text
            this.ModuleText = _consoleTextHelper.GetText("lblModule" + ModuleName);

            // get trace helper
            this._consoleTraceHelper = _moduleConfig.MODULETRACE;

            // retrieve module icon
            Icon LObjIcon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, ModuleDocumentation.CST_MODULE_ICON_NAME, _moduleConfig);
            // A missing icon is traced as an error but does not fail the load.
            if (LObjIcon != null)
            {
                this.ModuleIcon = LObjIcon;
                _consoleTraceHelper.Info("Module " + ModuleName + " icon loaded");
            }
            else
            {
                _consoleTraceHelper.Error("Module " + ModuleName + " icon not found, using defaults");
                // The fallback comes from the same lookup, so ModuleIcon still gets whatever that
                // lookup returns.
                this.ModuleIcon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "unknow32.ico", _moduleConfig);
            }

            // The method always reports success; icon problems are only traced.
            return true;
        }

        /// <summary>
        /// Module init
        /// </summary>
        /// <param name="pConsole"></param>
        /// <returns></returns>
        public override bool ModuleInit(IConsole pConsole)
        {
            // Starts as enabled; only the config check below can turn it off.
            bool LblnModuleState = true;

            _consoleTraceHelper.Info(string.Format("Begin module {0} initialization", ModuleName));
            // Nothing below runs if the base initialization fails, so no pane or control is
            // created in that case.
            if (base.ModuleInit(pConsole) == false)
            {
                _consoleTraceHelper.Fatal(string.Format("Module {0} initialization has failed !", ModuleName));
                return false;
            }

            // The pane is built first because the control's constructor takes it; the pane then
            // gets the control back, which links the two both ways.
            DocumentationScopePane = new DocumentationScopePane(_moduleConfig);
            DocumentationScopePane.Module = this;
            DocumentationScopePane.Console = _console;
            base.ModuleScopePane = DocumentationScopePane;

            DocumentationCtrl = new DocumentationCtrl(this, DocumentationScopePane, _moduleConfig);
            DocumentationScopePane.DocumentationCtrl = DocumentationCtrl;

            // Load documentation(s)
            LoadDocumentations();

            // Called after LoadDocumentations, so the list is already filled when the pane's
            // elements are created.
            DocumentationScopePane.CreateElements();

            // disable module ?
            string LStrModuleEnabled = _moduleConfig.GetValue(_moduleConfig.GetModuleParameter(DocumentationCST.CST_MODULE_DOC_ENABLED_KEY));
            // Only "false" or "off", in any letter case, disable the module; any other value, an
            // empty one or null keeps it enabled, since Compare ranks null below any string.
            if (string.Compare(LStrModuleEnabled, "false", true) == 0 || string.Compare(LStrModuleEnabled, "off", true) == 0)
            {
                LblnModuleState = false;
            }

            // This success trace is written even when the module is disabled and false is
            // returned.
            _consoleTraceHelper.Info("Module " + ModuleName + " initialization ending with success");
            return LblnModuleState;
        }

        /// <summary>
        /// Load documentation(s)
        /// </summary>
        public void LoadDocumentations()
        {
            // With no file present, nothing is loaded and the list keeps whatever it already held.
            if (File.Exists(this.CST_DOCUMENTATION_FILE))
            {
                try
                {
                    _xmlDocumentations.Load(this.CST_DOCUMENTATION_FILE);
                    // The list is cleared only after the file has loaded and been queried, so a
                    // parse failure leaves the previous entries in place.
                    XmlNodeList LLstDocumentations = _xmlDocumentations.SelectNodes("/documentations/documentation");

                    this._lstDocumentations.Clear();

                    foreach (XmlNode LDocumentation in LLstDocumentations)
                    {
                        // Only the first "module" child is removed, and it is removed from the
                        // loaded document before the copy is taken, so the stored entry lacks it.
                        if (LDocumentation.SelectSingleNode("./module") != null)
                        {
                            LDocumentation.RemoveChild(LDocumentation.SelectSingleNode("./module"));
                        }
                        XmlDocument LDocDocumentation = new XmlDocument();
                        // Copying through OuterXml gives each entry its own document, independent
                        // of the loaded file.
                        LDocDocumentation.LoadXml(LDocumentation.OuterXml);

                        // An entry without a name attribute throws here; the catch below reports
                        // it, and entries added before it stay in the list.
                        if (_lstDocumentations.ContainsKey(LDocumentation.Attributes["name"].InnerText))
                        {
                            // With duplicate names the first entry wins; each later one is
                            // reported in a message box and skipped.
                            MessageBox.Show(_consoleTextHelper.GetText("errLoadFile") + " - " + this.CST_DOCUMENTATION_FILE + Config.LocalPlatformBr + _consoleTextHelper.GetText("errDuplicatKey") + " - " + LDocumentation.Attributes["name"].InnerText, _consoleTextHelper.GetText("msgloadDocumentations"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            _lstDocumentations.Add(LDocumentation.Attributes["name"].InnerText, LDocDocumentation);
                        }
                    }
                }
                catch (Exception e)
                {
                    this._consoleTraceHelper.Error(string.Format("Loading of documentation file {0} failed !", this.CST_DOCUMENTATION_FILE));
                    this._consoleTraceHelper.Error(e);
                    MessageBox.Show(_consoleTextHelper.GetText("errLoadFile") + " - " + this.CST_DOCUMENTATION_FILE + "\r\n" + e.Message, _consoleTextHelper.GetText("msgloadDocumentations"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Get the documentation files list
        /// </summary>
        /// <returns></returns>
        public SortedList GetDocumentationServerList()
        {
            // Returns the live list, not a copy, so callers that change it change what
            // SaveDocumentations writes.
            return this._lstDocumentations;
        }

        /// <summary>
        /// Save documentations
        /// </summary>
        /// <returns></returns>
        public bool SaveDocumentations()
        {
            bool LblnResult = true;
            try
            {
                XmlDocument LXmlDocumentations = new XmlDocument();
                // A fresh root is built on each save, so the output holds exactly the current
                // list, in key order.
                LXmlDocumentations.LoadXml("<documentations/>");

                foreach (XmlDocument LXmlDocumentation in _lstDocumentations.Values)
                {
                    // A deep import copies the entry, so the "module" removal below changes only
                    // the output and not the stored document.
                    XmlNode LDocNode = LXmlDocumentations.ImportNode(LXmlDocumentation.DocumentElement, true);
                    LXmlDocumentations.DocumentElement.AppendChild(LDocNode);

                    if (LDocNode.SelectSingleNode("./module") != null)
                    {
                        LDocNode.RemoveChild(LDocNode.SelectSingleNode("./module"));
                    }
                }

                // The new content is written to a temporary file first; if the write then fails,
                // the old file remains on disk.
                XmlTextWriter LXmlWriter = new XmlTextWriter(this.CST_DOCUMENTATION_FILE + ".tmp", System.Text.Encoding.UTF8);
                // Indented UTF-8 output makes the file readable; it has no effect on loading it
                // again.
                LXmlWriter.Formatting = Formatting.Indented;

                LXmlDocumentations.WriteContentTo(LXmlWriter);
                // Closing flushes the writer and releases the temporary file before it is used to
                // replace the real one.
                LXmlWriter.Close();

                // Called only after the temporary file has been fully written and closed.
                ReplaceWithTempFile(this.CST_DOCUMENTATION_FILE);
            }
            catch (System.Exception e)
            {
                // The exception is traced; the caller only sees false.
                this._consoleTraceHelper.Error(string.Format("Saving of documentation file {0} failed !", this.CST_DOCUMENTATION_FILE));
                this._consoleTraceHelper.Error(e);
                LblnResult = false;
            }
            return LblnResult;
        }

        /// <summary>
        /// Documentation scope pane
        /// </summary>
        public DocumentationScopePane DocumentationScopePane { get; private set; }

        /// <summary>
        /// Documentation control
        /// </summary>
        public DocumentationCtrl DocumentationCtrl { get; private set; }

        #endregion
    }
}
