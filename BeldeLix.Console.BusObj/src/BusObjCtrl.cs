/*
 * Drives the business-object module of the console: it sets which toolbar button and menu entry
 * are marked, loads panels into the console, and fills an XML description of a business-object
 * server. LoadBusObj resolves the server named in the document, finds the matching installed
 * BUSOBJ component and appends that component's configuration XML to the document. The two panel
 * loaders unload the current panel, make sure the document is loaded through the scope pane, then
 * show the server or publications panel. GetXmlValueFromComponent turns the document's ./module
 * node back into a component, locates the matching dictionary file and annotates each parameter
 * with values taken from that component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;
using log4net;
using System.IO;


using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.BusObj.ResultPanes;

using BeldeLix.Console.AdxComponents;

namespace BeldeLix.Console.BusObj
{
    public class BusObjCtrl : ModuleCtrl
    {

        


        #region Membres

        /// <summary>
        /// Managed module that controls this toolbox and the main view
        /// </summary>
        private readonly ModuleBusObj _moduleBusObj;

        /// <summary>
        /// Parent busobj pane
        /// </summary>
        private readonly BusObjScopePane _moduleBusObjScopePane;

        /// <summary>
        /// The current log facility.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
       
        #endregion

        /// <summary>
        /// Takes both the module and its scope pane because later methods use each: the module for
        /// its toolbar and menu, the pane for the console and server loading.
        /// </summary>
        public BusObjCtrl(ModuleBusObj pmoduleBusObj,
                          BusObjScopePane pmoduleBusObjScopePane,
                          Config pcfgConfig)
            : base(pmoduleBusObj, pmoduleBusObjScopePane, pcfgConfig)
        {
            this._moduleBusObj = pmoduleBusObj;
            this._moduleBusObjScopePane = pmoduleBusObjScopePane;

            // The console and config fields are set here, along with the trace and text helpers
            // that every method below uses for debug output and localized status messages.
            this._console = pmoduleBusObjScopePane.Console; 
            this._cfgConfig = pcfgConfig;

            _traceHelper = _cfgConfig.MODULETRACE;
            _textHelper = ResourceHelper.GetText(_cfgConfig); 
        }


        #region Methodes

        /// <summary>
        /// Updates the module menu depending on the Result Pane shown
        /// </summary>
        /// <param name="pScreenType"></param>
        public void UpdateModuleMenuAndToolBar(BusObjScreenType pScreenType)
        {
            // Use the module ToolBar and ModuleMenu
            var toolbarButtons = _moduleBusObj.ModuleToolBar;
            var menuTreeForBO = _moduleBusObj.ModuleMenu;

            // Every button and menu entry is cleared first, so at most one pair stays marked after
            // the switch; a screen type with no case leaves nothing marked.
            foreach (var button in toolbarButtons)
                button.Pushed = false;
            foreach (var menuEntry in menuTreeForBO)
                menuEntry.Checked = false;

            switch (pScreenType)
            {
                case BusObjScreenType.BUSOBJ:

                    // The positions are fixed: button 3 and the fourth child of the first menu
                    // entry stand for the server screen, and position 4 in both stands for
                    // publications.
                    toolbarButtons[3].Pushed = true;
                    menuTreeForBO[0].Childs[3].Checked = true;
                    break;

                case BusObjScreenType.PUBLICATIONS:

                    toolbarButtons[4].Pushed = true;
                    menuTreeForBO[0].Childs[4].Checked = true;

                    break;

            }


            // The lists are assigned back to the module's properties once the flags have been
            // changed.
            _moduleBusObj.ModuleToolBar = toolbarButtons;
            _moduleBusObj.ModuleMenu = menuTreeForBO;
        }

        /// <summary>
        /// Finds the installed component matching the given busobj description
        /// and appends its configuration to the XmlDocument
        /// </summary>
        public bool LoadBusObj(XmlDocument pxmlBusObj)
        {

            _traceHelper.Debug(System.Reflection.MethodBase.GetCurrentMethod().Name + ": "
                   + "[pxmlBusObj=\"" + pxmlBusObj + "\"]");

            IAdxComponent adxComponent = null;
            // The server name comes from the root's servername child; the component search further
            // down compares against the root's name and type attributes.
            IServer server = ServerProvider.GetServer(pxmlBusObj.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
            // A server that cannot be loaded, or whose install cannot be read, stops the method
            // with a status message and a false result before any component search.
            if (!LoadServer(server, _cfgConfig))
            {
                _console.SetStatusText(_textHelper.GetText("errCanGetBusObj"));
                return false;
            }

            CAdxInstall adxInstall;
            if (!LoadAdxInstall(out adxInstall, server))
            {
                _console.SetStatusText(_textHelper.GetText("errCanGetBusObj"));
                return false;
            }

            // The first component whose name and type match the root attributes and whose family
            // is BUSOBJ is taken; later matches are ignored.
            foreach (IAdxComponent component in adxInstall.Components)
            {
                if (component.Name == pxmlBusObj.DocumentElement.Attributes["name"].InnerText
                    && component.Type == pxmlBusObj.DocumentElement.Attributes["type"].InnerText
                    && component.Family == "BUSOBJ")
                {
                    adxComponent = component;
                    break;
                }
            }
            if (adxComponent == null)
            {
                // When no component matches, an error dialog is shown in addition to the status
                // text, and the document is left unchanged.
                System.Windows.Forms.MessageBox.Show(_textHelper.GetText("errComponentNotFound",
                    pxmlBusObj.DocumentElement.Attributes["name"]?.InnerText), _textHelper.GetText("msgLoadBusObj"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                _console.SetStatusText(_textHelper.GetText("errCanGetBusObj"));
                return false;
            }

            // Any existing ./module child is removed first, so loading the same document twice
            // does not leave the old node beside the new one.
            if (pxmlBusObj.DocumentElement.SelectSingleNode("./module") != null)
                pxmlBusObj.DocumentElement.RemoveChild(pxmlBusObj.DocumentElement.SelectSingleNode("./module"));

            // The component's XML belongs to its own XmlDocument, so it is deep-imported into this
            // document before it can be appended.
            XmlNode xmlCfgNodeCmp = pxmlBusObj.ImportNode(adxComponent.ToXml().DocumentElement, true);
            pxmlBusObj.DocumentElement.AppendChild(xmlCfgNodeCmp);
            return true;

        }

        public void LoadBusObjServerResultPane(XmlDocument pxmlBusObj)
        {
            // Nothing happens if the console refuses to unload its current panel; the server panel
            // is built only after the scope pane reports a successful load.
            if (_console.UnloadModulePanel())
                if (_moduleBusObjScopePane.LoadBusObjServer(pxmlBusObj))
                    _console.SetModulePanel(new BusObjServerPanel(_moduleBusObj, pxmlBusObj, _cfgConfig));

        }

        public void LoadDocsPublicationsResultPane(XmlDocument pxmlBusObj)
        {
            // A document that already has a ./module node goes straight to the publications panel;
            // otherwise it is loaded through the scope pane first.
            if (_console.UnloadModulePanel())
                if ((pxmlBusObj.DocumentElement.SelectSingleNode("./module") != null) || (_moduleBusObjScopePane.LoadBusObjServer(pxmlBusObj)))
                    _console.SetModulePanel(new BusObjPublicationsPanel(_moduleBusObj, pxmlBusObj, _cfgConfig));

        }

        /// <summary>
        /// The doc.files.apachedir parameter gets the base class's Apache-directory datatype and
        /// every other id gets the generic one; any exception in either call produces a null
        /// result.
        /// </summary>
        public override XmlNode GetDatatypeForParam(XmlDocument pxmlDocDico, string pstrPrefix, XmlNode pxmlNodeParam, string pstrNodeId, Config _cfgConfig)
        {
            XmlNode xmlResult = null;
            try
            {
                if (pstrNodeId == "doc.files.apachedir") xmlResult = base.GetDatatypeForParamApachedir(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, _cfgConfig);
                else xmlResult = base.GetDatatypeForParam(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, _cfgConfig);
            }
            catch { }
            return xmlResult;
        }

        /// <summary>
        /// Build IAdxComponent from XML structure read from AdxComponent and CMSComponent
        /// </summary>
        /// <param name="pxmlDocServer"></param>
        /// <returns></returns>
        public override XmlDocument GetXmlValueFromComponent(XmlDocument pxmlDocServer)
        {
            _traceHelper.Debug(System.Reflection.MethodBase.GetCurrentMethod().Name + ": "
                + "[pxmlDocServer=\"" + pxmlDocServer + "\"]");

            XmlDocument xmlDoc = new XmlDocument();
            // The ./module node is copied into a document of its own so the BUSOBJ component can
            // read it as a whole document; a missing node makes this line throw.
            xmlDoc.LoadXml(pxmlDocServer.DocumentElement.SelectSingleNode("./module").OuterXml);
            IAdxComponent cCompo = CAdxComponentFactory.GetAdxComponentFromType("BUSOBJ", true, _cfgConfig);
            cCompo.FromXml(xmlDoc);

            XmlDocument xmlDocDico = null;

            // When the module key has no configured value, the default dictionary file name is
            // used.
            string strDicoFileName = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(BusObjCST.CST_MODULE_DICTIONARY_BUSOBJ_KEY));
            if (strDicoFileName == null)
            {
                _traceHelper.Debug("Using default dictionnary file name for component [" + cCompo.Family + "," + cCompo.Type + "]");
                strDicoFileName = BusObjCST.CST_DEFAULT_DICTIONARY_BUSOBJ_FILE;
            }

            _traceHelper.Debug("Determining dictionnary directory name for component [" + cCompo.Family + ", " + cCompo.Type + "]");

            string strDictionaryResourceDirectory = null;
            // When the dictionary-directory key is missing, the directory falls back to the
            // default resources directory plus the default dictionary folder, and a warning is
            // logged.
            if (_cfgConfig.ContainsKey(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_DICTIONARY_DIRECTORY_KEY)))
                strDictionaryResourceDirectory = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_DICTIONARY_DIRECTORY_KEY));
            else
            {
                strDictionaryResourceDirectory = ResourceHelper.GetDefaultResourcesDirectory() + Config.LocalPlatformSep + ConfigCST.CST_DEFAULT_DICTIONARY_DIRECTORY;
                _traceHelper.Debug(String.Format(_textHelper.GetText("Dictionary resource directory not configured, using default \"{0}\""), strDictionaryResourceDirectory));
                if (log.IsWarnEnabled) log.Warn("Dictionary resource directory not configured, using default \"" + strDictionaryResourceDirectory + "\"");
            }
            string strDictionaryTest = strDictionaryResourceDirectory + Config.LocalPlatformSep + cCompo.Version + Config.LocalPlatformSep + strDicoFileName;
            // Three locations are tried in order: directory/version/file,
            // directory/first-three-version-characters+"0"/file, then directory/file. For version
            // "6.1.2" the second try uses folder "6.10". A version shorter than three characters
            // makes Substring throw.
            if (!(System.IO.File.Exists(strDictionaryTest)))
            {
                strDictionaryTest = strDictionaryResourceDirectory + Config.LocalPlatformSep + cCompo.Version.Substring(0, 3) + "0" + Config.LocalPlatformSep + strDicoFileName;
                if (!(System.IO.File.Exists(strDictionaryTest)))
                {
                    strDictionaryTest = strDictionaryResourceDirectory + Config.LocalPlatformSep + strDicoFileName;
                    if (!(System.IO.File.Exists(strDictionaryTest)))
                    {
                        // When all three are missing, the path is reset to the first candidate so
                        // the error message and exception name the version-specific location.
                        strDictionaryTest = strDictionaryResourceDirectory + Config.LocalPlatformSep + cCompo.Version + Config.LocalPlatformSep + strDicoFileName;
                        _traceHelper.Error(String.Format(_textHelper.GetText("Dictionary file \"{0}\" does not exist !"), strDictionaryTest));
                        if (log.IsErrorEnabled) log.Error("Dictionary file \"" + strDictionaryTest + "\" does not exist !");
                        throw new ApplicationException(_textHelper.GetText("errLoadDict") + "[" + strDictionaryTest + "]");
                    }
                }
            }
            if (log.IsInfoEnabled) log.Info("Checking dictionnary file " + strDictionaryTest + " existance for component success [" + cCompo.Family + "," + cCompo.Type + "]");

            xmlDocDico = new XmlDocument();

            try
            {
                log.Debug("Loading dictionnary file " + strDictionaryTest + " for component [" + cCompo.Family + "," + cCompo.Type + "]");
                xmlDocDico.Load(strDictionaryTest);

                IAdxComponent cCompoCurrent = null;
                cCompoCurrent = cCompo;

                // Nettoyage des données additionnelles ajoutées au fichier dictionnaire
                String[] unwantedNodes = { "value_current", "value_init", "changed", "updated" };
                // Each parameter's id attribute is read before anything else; a parameter without
                // one throws, and the catch below wraps that error.
                foreach (XmlNode xNoeud in xmlDocDico.SelectNodes("/repository/params/param"))
                {
                    string strParam = xNoeud.Attributes["id"].Value;
                    _traceHelper.Debug("Checking unwanted value \"" + xNoeud.Name + "\" in dictionary file \"" + strDictionaryTest + "\" !");
                    // Annotation nodes left over from an earlier run are deleted before new ones
                    // are written, so each parameter ends up with exactly one of each.
                    foreach (string str in unwantedNodes)
                    {
                        XmlNode xNoeudUnwanted = xNoeud.SelectSingleNode("./" + str);
                        if (xNoeudUnwanted != null)
                        {
                            if (log.IsErrorEnabled) log.Error("Deleting unwanted value \"" + xNoeudUnwanted.Name + "\" in dictionary file \"" + strDictionaryTest + "\"");
                            _traceHelper.Error(String.Format(_textHelper.GetText("Noeud {0} non valide dans le fichier dictionnaire {1}"), xNoeudUnwanted.Name, strDictionaryTest));
                            xNoeud.RemoveChild(xNoeudUnwanted);
                        }
                    }
                    _traceHelper.Debug(String.Format("Adding current value \"{1}\" in dictionary for component [" + cCompo.Family + "," + cCompo.Type + "]", strDictionaryTest, xNoeud.Name));
                    // The four names are reused as the new children to create. The default is
                    // ./default, then ./valueinit, else empty. Example: value "" and default "80"
                    // give value_current "80", value_init "", changed True and updated False.
                    foreach (string strNode in unwantedNodes)
                    {
                        XmlNode xNoeudNew = xmlDocDico.CreateElement(strNode);
                        string strValueCurrent = cCompo.GetStringValue(strParam);
                        string strValueCurrentInit = cCompoCurrent.GetStringValue(strParam);
                        string strDefaultValue = "";
                        if (xNoeud.SelectSingleNode("./default") != null) strDefaultValue = xNoeud.SelectSingleNode("./default").InnerText;
                        else if (xNoeud.SelectSingleNode("./valueinit") != null) strDefaultValue = xNoeud.SelectSingleNode("./valueinit").InnerText;

                        switch (strNode)
                        {
                            case "value_current":
                                xNoeudNew.InnerText = strValueCurrentInit;
                                // An empty value is replaced by the dictionary default only when
                                // the two component reads agree and a default exists.
                                if (strValueCurrentInit == null || strValueCurrentInit == "")
                                    if (strValueCurrent == strValueCurrentInit && strDefaultValue != "") xNoeudNew.InnerText = strDefaultValue;
                                break;
                            case "value_init":
                                xNoeudNew.InnerText = strValueCurrent;
                                break;
                            case "changed":
                                // changed records that value_current was filled from the default
                                // instead of from the component.
                                if (strValueCurrentInit == "" && strValueCurrent == strValueCurrentInit && strDefaultValue != "") xNoeudNew.InnerText = true.ToString();
                                else xNoeudNew.InnerText = false.ToString();
                                break;
                            case "updated":
                                if (strValueCurrent == strValueCurrentInit) xNoeudNew.InnerText = false.ToString();
                                else xNoeudNew.InnerText = true.ToString();
                                break;
                        }
                        xNoeud.AppendChild(xNoeudNew);
                    }
                }
            }
            catch (Exception e)
            {
                // Load or annotation failures are logged and rethrown as an ApplicationException
                // with the original error as inner exception, so callers see one exception type.
                _traceHelper.Error(String.Format(_textHelper.GetText("errLoadDict"), strDictionaryTest));
                if (log.IsErrorEnabled) log.Error("Error loading dictionary file \"" + strDictionaryTest + "\" !", e);
                throw new ApplicationException(_textHelper.GetText("errLoadDict") + "[" + strDictionaryTest + "]", e);
            }
            return xmlDocDico;

        }

        public IAdxComponent GetComponentFromXmlValue(XmlDocument pxmldoc)
        {
            return null;
        }

        #endregion

    }
}
