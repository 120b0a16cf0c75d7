using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;

using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Traces;

using System.Collections;

namespace BeldeLix.Console.BusObj
{
    /// <summary>
    /// Module that allows to manage Business Objects servers
    /// </summary>
    public class ModuleBusObj : CModule
    {
        #region constants

        public const string CST_HELP_FILE = "ADX_Help_Install.chm";
        public const string CST_MODULE_ICON_NAME = "bo32.ico";
        /// <summary> Name of the xml file wich stores all busobjs caracteristics </summary>
        public const string CST_BUSOBJ_FILENAME = "busobjs.xml";

        #endregion constants

        #region constructors

        /// <summary>
        /// Module constructor
        /// </summary>
        public ModuleBusObj()
        {
            // ModuleName is also the key used in ModuleLoad to fetch this module's config section
            // and text labels, so changing it changes which configuration is read.
            this.ModuleName = "Business_Objects";
            // Placeholder only; ModuleLoad replaces it with the localized "lblModule" + ModuleName
            // text.
            this.ModuleText = "Business Objects Servers";
            this.Position = 50;
        }
        #endregion constructors

        #region module functions

        /// <summary>
        /// Loads module characteristics from config
        /// </summary>
        /// <returns> true if successful, false else */
        /// </returns>
        public override bool ModuleLoad()
        {
            // Must run before anything else here: the text helper, the trace helper and the icon
            // lookup all depend on this module config.
            _moduleConfig = Config.GetConfig(ModuleName);
            _consoleTextHelper = ResourceHelper.GetText(_moduleConfig);
            this.ModuleText = _consoleTextHelper.GetText("lblModule" + ModuleName);

            // ModuleInit logs through this helper as its first step, so ModuleLoad has to have run
            // before ModuleInit.
            _consoleTraceHelper = _moduleConfig.MODULETRACE;

            // icon for module
            System.Drawing.Icon moduleicon = ((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, CST_MODULE_ICON_NAME, _moduleConfig));
            if (moduleicon != null)
            {
                ModuleIcon = moduleicon;
                _consoleTraceHelper.Info("Module " + ModuleName + " icon loaded");
            }
            else
            {
                _consoleTraceHelper.Error("Module " + ModuleName + " icon not found, using defaults");
                // Fallback icon; if this lookup also fails, ModuleIcon is left null.
                ModuleIcon = ((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "unknow32.ico", _moduleConfig));
            }
            return true;
        }

        #endregion module functions

        #region special elements

        private IText _consoleTextHelper;
        private ITrace _consoleTraceHelper;

        // Scope Pane
        private BusObjScopePane _busobjScopePane;

        // Controller
        private BusObjCtrl _busobjCtrl;
        #endregion special elements
        /// <summary>
        /// Full path is the config home folder, the platform separator and "busobjs.xml".
        /// </summary>
        public readonly string CST_BUSOBJ_FILE = Config.CONFIGHOME + Config.LocalPlatformSep + CST_BUSOBJ_FILENAME;
        private readonly XmlDocument _xmlBusObjs = new XmlDocument();
        /// <summary>
        /// Keyed by the "name" attribute of each busobj, so the servers are kept and saved in name
        /// order, and each name appears only once.
        /// </summary>
        private readonly SortedList _lstBusObjs = new SortedList();

        /// <summary>
        /// Loads panel characteristics from config
        /// </summary>
        /// <returns> true if successful, false else */
        /// </returns>
        public override bool ModuleInit(IConsole pConsole)
        {
            var RetVal = true;

            _consoleTraceHelper.Info("Begin module " + ModuleName + " initialization");

            if (!base.ModuleInit(pConsole))
            {
                _consoleTraceHelper.Fatal("Module " + ModuleName + " initialization has failed !");
                return false;
            }

            // Create Busobjserver Scope Pane
            this._busobjScopePane = new BusObjScopePane(_moduleConfig);
            // Module and Console have to be set before the controller is built, because the
            // controller is given this pane.
            this._busobjScopePane.Module = this;
            this._busobjScopePane.Console = this._console;
            this.ModuleScopePane = _busobjScopePane;


            // Create Controller
            this._busobjCtrl = new BusObjCtrl(this, this._busobjScopePane, _moduleConfig);
            // Association between scop pane and controller

            this._busobjScopePane.BusObjCtrl = this._busobjCtrl;

            /* ----- Load all busobjs xmls in the memory hashlist ----- */
            this.LoadBusObjs();


            /* ----- Create a node for each busobjs ----- */
            this._busobjScopePane.CreateElements();

            var busobj_enabled = _moduleConfig.GetValue(_moduleConfig.GetModuleParameter(BusObjCST.CST_MODULE_BUSOBJ_ENABLED_KEY));
            // Only "false" or "off", in any letter case, disables the module. Any other value,
            // including an unset one, leaves it enabled. Loading and node creation have already
            // run by this point, so a disabled module still reads the file.
            if ((string.Compare(busobj_enabled, "false", true) == 0) || (string.Compare(busobj_enabled, "off", true) == 0))
            {
                RetVal = false;
            }

            _consoleTraceHelper.Info("Module " + ModuleName + " initialization ending with success");

            return RetVal;
        }
        public void LoadBusObjs()
        {
            /* Source XML file BusObj Server */
            if (!File.Exists(this.CST_BUSOBJ_FILE))
            {
                // A missing file is not an error; the list keeps whatever it held before.
                return; // first use => no file
            }
            try
            {

                // open the source (duplicated) document            
                _xmlBusObjs.Load(this.CST_BUSOBJ_FILE);

                // extract the list of busobjs
                var xnlInstance = _xmlBusObjs.SelectNodes("/busobjs/busobj");
                // Cleared only after the file has loaded and parsed. A parse failure keeps the
                // previous list, but a failure later in the loop leaves the list partly filled.
                _lstBusObjs.Clear();
                // iterate through each node: busobj      
                foreach (XmlNode xndCurr in xnlInstance)
                {
                    // check if module child exists 

                    if (xndCurr.SelectSingleNode("./module") != null)
                    {
                        // remove it
                        xndCurr.RemoveChild(xndCurr.SelectSingleNode("./module"));
                    }
                    // Each server becomes its own standalone document, holding a copy of the node
                    // with any "module" child already removed.
                    var xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(xndCurr.OuterXml);
                    // A busobj with no "name" attribute throws here, which aborts the rest of the
                    // loop through the catch below.
                    if (_lstBusObjs.ContainsKey(xndCurr.Attributes["name"].InnerText))
                    {
                        // duplicated key error
                        System.Windows.Forms.MessageBox.Show(_consoleTextHelper.GetText("errLoadFile") + " - " + this.CST_BUSOBJ_FILE + "\r\n" +
                                                            _consoleTextHelper.GetText("errDuplicatKey") + " - " + xndCurr.Attributes["name"].InnerText, _consoleTextHelper.GetText("msgloadBusObjs"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        // The first entry with a given name wins; later duplicates are reported
                        // and skipped.
                        continue;
                    }
                    _lstBusObjs.Add(xndCurr.Attributes["name"].InnerText, xmlDoc);
                }

            }

            catch (Exception e)
            {   // loading error
                _consoleTraceHelper.Error(string.Format("Loading of busobj file {0} failed !", this.CST_BUSOBJ_FILE));
                _consoleTraceHelper.Error(e);

                System.Windows.Forms.MessageBox.Show(_consoleTextHelper.GetText("errLoadFile") + " - " + this.CST_BUSOBJ_FILE + "\r\n" +
                                                     e.Message, _consoleTextHelper.GetText("msgloadBusObjs"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

            }
        }

        public SortedList GetBusObjServerList()
        {
            return this._lstBusObjs;
        }

        /// <summary>
        /// Records busobjs from memory hashlist to file
        /// </summary>
        /// <returns> true if successful, false else */
        /// </returns>
        public bool SaveBusObjs()
        {
            bool RetVal = true;

            try
            {
                // Creates an empty configuration document

                var xmlConfDoc = new XmlDocument();

                // Starts from an empty root so the saved file always holds exactly the entries
                // currently in memory, in key order.
                xmlConfDoc.LoadXml(@"<busobjs/>");

                // iterate through our list of documents  

                foreach (XmlDocument xmlNewDoc in _lstBusObjs.Values)

                {
                    var xndNew = xmlConfDoc.ImportNode(xmlNewDoc.DocumentElement, true);

                    xmlConfDoc.DocumentElement.AppendChild(xndNew);

                    if (xndNew.SelectSingleNode("./module") != null)

                    {

                        // Removed again on save because the in-memory documents can gain a
                        // "module" child after loading.
                        xndNew.RemoveChild(xndNew.SelectSingleNode("./module"));

                    }
                }
                // creates a temporary file, then replaces the initial file with it, so a failure
                // leaves the old file in place

                var xmlDocWriter = new XmlTextWriter(CST_BUSOBJ_FILE + ".tmp", Encoding.UTF8) { Formatting = Formatting.Indented };

                xmlConfDoc.WriteContentTo(xmlDocWriter);

                xmlDocWriter.Close();

                ReplaceWithTempFile(CST_BUSOBJ_FILE);
            }

            catch (Exception e)
            {
                // Any failure is traced and reported through the return value; nothing is shown
                // to the user.
                _consoleTraceHelper.Error(string.Format("Saving of busobj file {0} failed !", this.CST_BUSOBJ_FILE));
                _consoleTraceHelper.Error(e);
                RetVal = false;
            }

            return RetVal;
        }
    }

}
