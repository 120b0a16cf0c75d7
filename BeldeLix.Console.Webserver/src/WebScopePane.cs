/*
 * Lists the web server definitions that ModuleWebServer keeps as XML documents, builds the module
 * menu and toolbars around them, and handles adding, removing, refreshing and opening a server.
 * Opening a server connects through an ISadFsq client, releases the admin lock on the server
 * opened before, and takes a lock on the new one. oldSelectedElement tracks which server holds the
 * lock, and unloading the pane releases it. LoadWebServer fetches a getx3world reply, or reuses a
 * cached one, and BuildTreeView hangs the solutions and their folders under that server's element.
 * _lstWebElements, keyed by server name, is the map from which Elements is rebuilt after adds,
 * deletes and loads.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Xml.XPath;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;

namespace BeldeLix.Console.Webserver
{
    /// <summary>
    /// Scope pane whose elements carry an XmlDocument in Tag. For a server element the document's
    /// root has a name attribute and a servername child. Solution and folder nodes carry their
    /// parent server's document.
    /// </summary>
    public class WebScopePane : CModuleScopePane
    {
        /// <summary>
        /// Configuration passed to every resource, text, host name and server lookup in this pane.
        /// </summary>
        private readonly Config _cfgConfig = null;
        /// <summary>
        /// Gives localized strings by key. RefreshWebServer also uses it to recognise toolbar
        /// buttons by their caption.
        /// </summary>
        private readonly IText _consoleTextHelper = null;
        private readonly Traces.ITrace _traceHelper = null;
        /// <summary>
        /// Maps each server's name attribute to its CModuleScopeElement. Enumeration follows key
        /// order, so Elements built from Values is sorted by name, and keys are compared character
        /// by character, not numerically. For example "WEB10" comes before "WEB2". Add throws on a
        /// key that is already present.
        /// </summary>
        private SortedList _lstWebElements =  new SortedList();
        

        /// <summary>
        /// Only stores the configuration and the helpers derived from it. Menus are built later,
        /// when Module is assigned, because InitMenu needs the module.
        /// </summary>
        public WebScopePane(Config pConfig) : base()
        {
                _cfgConfig = pConfig;        
                _consoleTextHelper = ResourceHelper.GetText(_cfgConfig);
                _traceHelper = pConfig.MODULETRACE;

        }

        /// <summary>
        /// The setter rebuilds menus and toolbars right away, since InitMenu reads
        /// _module.ModuleText and writes the module's menu and toolbar arrays.
        /// </summary>
        public override IModule Module
        {
            get
            {
                return base.Module;
            }
            set
            {
                base.Module = value;
                InitMenu();
            }
        }

        /// <summary>
        /// The getter casts Module, so it throws InvalidCastException if another IModule type was
        /// assigned. The setter goes through Module, so InitMenu still runs.
        /// </summary>
        public ModuleWebServer ModuleWebServer
        {
            get
            {
                return ((ModuleWebServer)Module);
            }
            set
            {
                Module = value;
            }
        }

        /// <summary>
        /// Controller for server loading, locking and result panes. The action handlers dereference
        /// it without a null check, so it must be set before any of them can run.
        /// </summary>
        public virtual WebCtrl WebCtrl { get; set; }

        /// <summary>
        /// Builds one of two layouts. With a selected element, the module menu gets nine entries
        /// and the action toolbar gets seven buttons, adding configuration, services, publications
        /// and web services. Without a selection, the menu gets four entries and the toolbar six
        /// buttons. The small scope toolbar is the same in both cases.
        /// </summary>
        public void InitMenu()
        {
            CToolBarButton tbbNew = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "web16new.ico", _cfgConfig), new EventHandler(this.NewWebServer));
            tbbNew.ToolTipText = _consoleTextHelper.GetText("tipAddWeb");
            tbbNew.Text = _consoleTextHelper.GetText("btnAddWeb");
            CToolBarButton tbbDel = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "web16del.ico", _cfgConfig), new EventHandler(this.DelWebServer));
            tbbDel.ToolTipText = _consoleTextHelper.GetText("tipDelWeb");
            tbbDel.Text = _consoleTextHelper.GetText("btnDelWeb");
            CToolBarButton tbbNew32 = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "web32new.ico", _cfgConfig), new EventHandler(this.NewWebServer));
            tbbNew32.ToolTipText = _consoleTextHelper.GetText("tipAddWeb");
            tbbNew32.Text = _consoleTextHelper.GetText("btnAddWeb");
            CToolBarButton tbbDel32 = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "web32del.ico", _cfgConfig), new EventHandler(this.DelWebServer));
            tbbDel32.ToolTipText = _consoleTextHelper.GetText("tipDelWeb");
            tbbDel32.Text = _consoleTextHelper.GetText("btnDelWeb");
            // One separator instance is placed twice in the toolbar arrays below.
            CToolBarButton tbbSep = new CToolBarButton();
            tbbSep.Separator = true;
            CToolBarButton tbbRefresh = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), new EventHandler(this.RefreshWebServer));
            tbbRefresh.Text = _consoleTextHelper.GetText("btnRefresh");
            tbbRefresh.ToolTipText = _consoleTextHelper.GetText("tipRefreshWeb");
            CToolBarButton tbbHelp = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), new EventHandler(this.HelpWebServer));
            tbbHelp.ToolTipText = _consoleTextHelper.GetText("tipHelpWeb");
            CMenuEntry mnuNew = new CMenuEntry(_consoleTextHelper.GetText("mnuNewWeb"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "web16new.ico", _cfgConfig), new EventHandler(this.NewWebServer));
            CMenuEntry mnuSuppr = new CMenuEntry(_consoleTextHelper.GetText("mnuSupprWeb"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "web16del.ico", _cfgConfig), new EventHandler(this.DelWebServer));
            CMenuEntry mnuSep = new CMenuEntry();
            mnuSep.Separator = true;
            CMenuEntry mnuRefresh = new CMenuEntry(_consoleTextHelper.GetText("mnuRefreshWeb"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), new EventHandler(this.RefreshWebServer));
            // Reads _module, so this method needs the module to be assigned first.
            CMenuEntry mnuModule = new CMenuEntry(_module.ModuleText);
            // Decides which layout is built. elem_Selectionned calls this method after each
            // selection change, so the extra entries follow the selection.
            if (GetSelectedElement() != null)
            {
                CMenuEntry mnuAffServer = new CMenuEntry(_consoleTextHelper.GetText("mnuAffWebServer"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "web32.ico", _cfgConfig), new EventHandler(this.MenuWebServer_Clicked));
                CToolBarButton tbbConfig = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "web32.ico", _cfgConfig), new EventHandler(this.MenuWebServer_Clicked));
                tbbConfig.ToolTipText = _consoleTextHelper.GetText("tbcConfig");
                tbbConfig.Text = _consoleTextHelper.GetText("btnConfig");
                CMenuEntry mnuAffServices = new CMenuEntry(_consoleTextHelper.GetText("mnuAffWebServerServices"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "services16.ico", _cfgConfig), new EventHandler(this.MenuServices_Clicked));
                CToolBarButton tbbServices = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "services32.ico", _cfgConfig), new EventHandler(this.MenuServices_Clicked));
                tbbServices.ToolTipText = _consoleTextHelper.GetText("tbcAdminSvc");
                tbbServices.Text = _consoleTextHelper.GetText("btnAdmin");
                CMenuEntry mnuAffFolders = new CMenuEntry(_consoleTextHelper.GetText("mnuAffWebServerFolders"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "pub16.ico", _cfgConfig), new EventHandler(this.MenuFolders_Clicked));
                CToolBarButton tbbFolders = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "pub32.ico", _cfgConfig), new EventHandler(this.MenuFolders_Clicked));
                tbbFolders.ToolTipText = _consoleTextHelper.GetText("tbcPublications");
                tbbFolders.Text = _consoleTextHelper.GetText("btnPublications");
                CMenuEntry mnuAffWebServices = new CMenuEntry(_consoleTextHelper.GetText("mnuAffWebServerWebServices"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "weblink32.ico", _cfgConfig), new EventHandler(this.MenuWebServices_Clicked));
                CToolBarButton tbbWebServices = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "weblink32.ico", _cfgConfig), new EventHandler(this.MenuWebServices_Clicked));
                tbbWebServices.ToolTipText = _consoleTextHelper.GetText("tbcWebservices");
                tbbWebServices.Text = _consoleTextHelper.GetText("btnWebservices");

                CMenuEntry mnuSep2 = new CMenuEntry();
                mnuSep2.Separator = true;
                // Menu order is: new, delete, separator, the four views, separator, refresh.
                mnuModule.Childs = new CMenuEntry[] { mnuNew, mnuSuppr, mnuSep, mnuAffServer, mnuAffServices, mnuAffFolders, mnuAffWebServices, mnuSep2, mnuRefresh };
                this.ModuleWebServer.ModuleToolBar = new CToolBarButton[] { tbbNew32, tbbDel32, tbbSep, tbbConfig, tbbServices, tbbFolders, tbbWebServices };               
            }
            else
            {
                mnuModule.Childs = new CMenuEntry[] { mnuNew, mnuSuppr, mnuSep, mnuRefresh };
                this.ModuleWebServer.ModuleToolBar = new CToolBarButton[] { tbbNew32, tbbDel32, tbbSep, tbbRefresh, tbbSep, tbbHelp };
            }

            // Has the same six buttons in both layouts, including the help button.
            this.ScopeSmallToolBar = new CToolBarButton[] { tbbNew, tbbDel, tbbSep, tbbRefresh, tbbSep, tbbHelp };
            this.ModuleWebServer.ModuleMenu = new CMenuEntry[] { mnuModule };
            // Shares the array instance with ModuleToolBar, so RefreshWebServer, which scans
            // ModuleToolBar for a pushed button, sees the same buttons the action bar shows.
            this.ActionToolBar = this.ModuleWebServer.ModuleToolBar;
        }

        /// <summary>
        /// Rebuilds every server element from the module's list. It remembers the currently
        /// selected server's name so the matching new element becomes selected again.
        /// </summary>
        public void CreateElements()
        {
            IModuleScopeElement selectedElement = GetSelectedElement();
            XmlDocument xmlWebServer = null;
            if (selectedElement != null)
            {
                // The selected element's Tag is its server XML. Only its name attribute is used,
                // to find the matching new element.
                xmlWebServer = (XmlDocument)selectedElement.Tag;
            }
            SortedList lstWebs = this.ModuleWebServer.GetWebServerList();
            ArrayList lst = new ArrayList();
            SortedList lstWebElements =  new SortedList();
            foreach(DictionaryEntry  de in lstWebs)
            {
                XmlDocument xmlWebServ = (XmlDocument)de.Value;
                XmlElement webServer = xmlWebServ.DocumentElement;
                // The name attribute, label child and servername child must all exist. A missing
                // one raises NullReferenceException here.
                string name = (webServer.Attributes["name"].InnerText);
                string label = (webServer.SelectSingleNode("./label").InnerText);
                string serverName = (webServer.SelectSingleNode("./servername").InnerText);
                // Host names that are not already valid domain names are expanded into a full host
                // name before being shown.
                if (!BeldeLix.Console.Comm.Client.Server.IsValidDomainName(serverName))
                    serverName = BeldeLix.Console.Comm.Client.Server.GetFullHostName(serverName, _cfgConfig);

                System.Drawing.Icon icon = (System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "web32.ico", _cfgConfig);
                // For example, name "WEB1" with label "Prod" gives "Prod [ID : WEB1]". With an
                // empty label it gives "WEB1", the motOn text, the expanded server name, then "[ID
                // : WEB1]".
                string elementName = String.Format("[ID : {0}]", name);
                if (!string.IsNullOrEmpty(label))
                    elementName = (label + " " + elementName);
                else
                    elementName = (name + " " + _consoleTextHelper.GetText("motOn") + " " + serverName + " " + elementName);

                CModuleScopeElement elem = new CModuleScopeElement(elementName, icon);
                elem.Select += new System.ComponentModel.CancelEventHandler(Elem_Select);
                elem.DoubleClick += new System.EventHandler(this.Elem_DoubleClick);
                // The Tag gets its own copy, parsed again from OuterXml, so later edits to an
                // element's document do not change the document held in the module's list.
                XmlDocument xmlWeb = new XmlDocument();
                xmlWeb.LoadXml(xmlWebServ.OuterXml);

                elem.Tag = xmlWeb;

                // Reselects by comparing name attributes, because the new element is a different
                // object from the old selected one.
                if (xmlWebServer != null)
                {
                    if (xmlWebServer.DocumentElement.Attributes["name"].InnerText == name)
                    {
                        this.SelectedElement = (IModuleScopeElement)elem;
                    }
                }
                // Throws if two documents in the list share a name attribute.
                lstWebElements.Add(name,elem);
                lst.Add(elem);
            }
            // The old map object is emptied before the new one replaces it.
            _lstWebElements.Clear();
            _lstWebElements = lstWebElements;
            this.Elements = ((CModuleScopeElement[])lst.ToArray(typeof(CModuleScopeElement)));
        }

        /// <summary>
        /// Shows the installation picker limited to WEB components. If the chosen component's name
        /// is already listed, the user must confirm before the definition is replaced. The new
        /// server is then saved, added as an element and opened at once.
        /// </summary>
        public void NewWebServer(Object sender, EventArgs e)
        {
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name);
            AdxFrmInstallation frm = new AdxFrmInstallation(AdxFrmInstallation.InstallationType.Component, null, this.WebCtrl.GetItemComponentDelegate, new string[] { "WEB" }, null, false, true, _cfgConfig);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                IAdxComponent comp = (IAdxComponent)frm.SelectedObject;
                // The overwrite question is only asked when the name already exists, because the
                // || stops at the first true operand.
                if (!this.ModuleWebServer.GetWebServerList().Contains(comp.Name) || (System.Windows.Forms.MessageBox.Show(_consoleTextHelper.GetText("errWebIdentifiantExist"), _consoleTextHelper.GetText("titImportWeb"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
                {
                    string name = comp.Name;
                    string type = comp.Family;
                    string label = "";
                    // The config path comes from the component's "component.web.path" value. Label
                    // and comment start empty.
                    string configPath = comp.GetStringValue("component.web.path");
                    string comment = "";
                    string serverName = BeldeLix.Console.Comm.Client.Server.GetFullHostName(comp.ServerName, _cfgConfig);
                    // The definition is built by string concatenation, with each value escaped so
                    // quotes, `<` or `&` in the name, type or path stay valid XML.
                    string doc = "<webserver name=\"" + System.Security.SecurityElement.Escape(name) + "\" type=\"" + System.Security.SecurityElement.Escape(type) + "\"><label>" + System.Security.SecurityElement.Escape(label) + "</label><comment>" + System.Security.SecurityElement.Escape(comment) + "</comment><configpath>" + System.Security.SecurityElement.Escape(configPath) + "</configpath><servername>" + System.Security.SecurityElement.Escape(serverName) + "</servername></webserver>";
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(doc);
                    // SortedList.Add throws on an existing key, so the old entry is removed first.
                    // Remove does nothing when the key is absent.
                    this.ModuleWebServer.GetWebServerList().Remove(comp.Name);
                    this.ModuleWebServer.GetWebServerList().Add(comp.Name, xmlDoc);
                    // Persists the updated list before the display is changed.
                    this.ModuleWebServer.SaveWebs();
                    // Drops any element left from the replaced definition so the Add below cannot
                    // throw.
                    _lstWebElements.Remove(comp.Name);
                    string elementName = "[ID : " + comp.Name + "]";
                    // The label is always empty here, so the text takes the same "name on server"
                    // form that CreateElements uses for an unlabeled server.
                    elementName = (name + " " + _consoleTextHelper.GetText("motOn") + " " + serverName + " " + elementName);
                    CModuleScopeElement elem = new CModuleScopeElement(elementName, (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "web16.ico", _cfgConfig));
                    elem.Select += new System.ComponentModel.CancelEventHandler(Elem_Select);
                    elem.DoubleClick += new System.EventHandler(this.Elem_DoubleClick);
                    XmlDocument xmlDocNew = new XmlDocument();
                    // As in CreateElements, the element gets a separate copy of the document, not
                    // the instance stored in the module list.
                    xmlDocNew.LoadXml(xmlDoc.OuterXml);
                    elem.Tag = xmlDocNew;
                    _lstWebElements.Add(comp.Name, elem);
                    CModuleScopeElement[] elems = new CModuleScopeElement[_lstWebElements.Values.Count];
                    _lstWebElements.Values.CopyTo(elems, 0);
                    // Opens the new server immediately, which unlocks any previously opened server
                    // and locks this one, before the element array is replaced.
                    Elem_DoubleClicked(elem);
                    this.Elements = ((IModuleScopeElement[])elems);
                }
            }
        }

        /// <summary>
        /// Needs a selected element. After the user confirms, SetModulePanel(null) must also return
        /// true. Only then is the server removed from the list, the list saved, and the elements
        /// rebuilt without it.
        /// </summary>
        public void DelWebServer(Object sender, EventArgs e)
        {
            IModuleScopeElement selectedElement = GetSelectedElement();
            if (selectedElement != null)
            {
                XmlDocument xmlDoc = (XmlDocument)selectedElement.Tag;
                string webName = xmlDoc.DocumentElement.Attributes["name"].InnerText;
                // The ?. lets a missing servername child give null, which shows as empty text in
                // the prompt instead of throwing.
                string serverName = xmlDoc.DocumentElement.SelectSingleNode("servername")?.InnerText;
                // SetModulePanel is only called after the user pressed OK, because && stops at the
                // first false operand.
                if (MessageBox.Show(_consoleTextHelper.GetText("askRemoveJavaWebServer") + "\r\n" + webName + ": " + serverName, "JavaWeb server", MessageBoxButtons.OKCancel) == DialogResult.OK && _console.SetModulePanel(null))
                {
                    this.ModuleWebServer.GetWebServerList().Remove(webName);
                    this.ModuleWebServer.SaveWebs();
                    _lstWebElements.Remove(webName);
                    CModuleScopeElement[] elems = new CModuleScopeElement[_lstWebElements.Values.Count];
                    _lstWebElements.Values.CopyTo(elems, 0);
                    // Clears the selection before the element array is replaced, so the removed
                    // element is not left selected.
                    this.SelectedElement = null;
                    this.Elements = ((IModuleScopeElement[])elems);
                }
            }
        }

        /// <summary>
        /// Reloads the definitions from storage, then rebuilds the elements, which reselects the
        /// server by name. After that it reloads whichever result pane matches the pushed action
        /// button.
        /// </summary>
        public void RefreshWebServer(Object sender, EventArgs e)
        {
            ((ModuleWebServer)this.Module).LoadWebs();
            this.CreateElements();
            if (this.SelectedElement != null)
            {
                // Reads the Tag of the element CreateElements just reselected, so it is the fresh
                // copy built from the reloaded list.
                XmlDocument selectedWebServer = (XmlDocument)this.GetSelectedElement().Tag;

                foreach (IToolBarButton button in this.ModuleWebServer.ModuleToolBar)
                {
                    if (button.Pushed)
                    {
                        // Buttons are identified by their caption, compared with the same
                        // localized keys InitMenu used. Separators and uncaptioned buttons match
                        // no branch.
                        if (button.Text == _consoleTextHelper.GetText("btnConfig"))
                        {
                            this.WebCtrl.LoadWebServerResultPane(selectedWebServer);
                        }
                        else if (button.Text == _consoleTextHelper.GetText("btnAdmin"))
                        {
                            this.WebCtrl.LoadServicesResultPane(selectedWebServer);
                        }
                        else if (button.Text == _consoleTextHelper.GetText("btnPublications"))
                        {
                            this.WebCtrl.LoadFoldersResultPane(selectedWebServer);
                        }
                        else if (button.Text == _consoleTextHelper.GetText("btnWebservices"))
                        {
                            this.WebCtrl.loadWebServicesResultPane(selectedWebServer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the web server topic of the installation help file. If the resource is not a
        /// HelpObject, nothing happens.
        /// </summary>
        public void HelpWebServer(Object sender, EventArgs e)
        {
            var myHelpFile = ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig) as HelpObject;
            if (myHelpFile != null)
                myHelpFile.ShowHelpTopic(new Button(), "CONSOLE/SRVWEB.htm");
        }

        /// <summary>
        /// Element whose server currently holds the admin lock taken by this pane, or null when
        /// none is held. It is set after a successful lock and cleared only after a successful
        /// unlock in CheckLockWebControl or ScopePaneUnload.
        /// </summary>
        private IModuleScopeElement oldSelectedElement = null;
        /// <summary>
        /// Pane code 3 opens the web server configuration pane.
        /// </summary>
        private void MenuWebServer_Clicked(Object sender, EventArgs e)
        {
            MenuServices(3);
        }

        /// <summary>
        /// Opens a result pane for the selected server. Pane 1 is folders, 2 is services, 3 is the
        /// web server pane, and any other value, such as 0, is web services. If another server
        /// holds the lock, it is unlocked first. Then the new server is connected and locked,
        /// unless it already holds the lock, and the pane is loaded.
        /// </summary>
        private void MenuServices(int pane)
        {
            // True when no lock is held yet or the pane is switching servers. Only then is the
            // lock notice shown.
            bool isFirst = false;
            IModuleScopeElement selectedElement = GetSelectedElement();
            if (selectedElement != null)
            {
                IModuleScopeElement newSelectedElement = selectedElement;
                XmlDocument xmlNewWeb = (XmlDocument)newSelectedElement.Tag;
                string newWebName = xmlNewWeb.DocumentElement.Attributes["name"].InnerText;
                XmlDocument xmlOldWeb = null;
                string oldWebName = "";
                if (oldSelectedElement != null)
                {
                    xmlOldWeb = (XmlDocument)oldSelectedElement.Tag;
                    oldWebName = xmlOldWeb.DocumentElement.Attributes["name"].InnerText;
                }
                else
                    isFirst = true;

                // For example, with "WEB1" locked, choosing "WEB2" unlocks WEB1 first. Choosing
                // "WEB1" again skips the unlock here and also skips the lock below, reusing the
                // lock already held.
                if (oldWebName != "" && oldWebName != newWebName)
                {
                    isFirst = true;
                    // CheckLockWebControl clears oldSelectedElement only when the unlock succeeds.
                    // After a failed unlock, the method returns and the new server is not locked.
                    CheckLockWebControl(xmlOldWeb);
                    if (oldSelectedElement != null) return;
                }
                
                if (!string.IsNullOrEmpty(newWebName))
                {
                    // Resolves the server from the servername child. If LoadServer then returns
                    // false, the handler ends without a message and without changing
                    // oldSelectedElement.
                    IServer server = ServerProvider.GetServer(xmlNewWeb.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
                    if (WebCtrl.LoadServer(server,_cfgConfig))
                    {
                        if (isFirst)
                        {
                            this._console.FastDialog.Alert(IConsoleAlertIcon.Info, _consoleTextHelper.GetText("msgCommandLaunchLock"));
                        }
                        ISadFsq sad = ClientBuilder.NewSadfsq(server,_cfgConfig);
                        // Connect returns a response string. Anything other than CST_RESPONSE_OK
                        // is shown to the user as the error detail.
                        string sConnexion = sad.Connect();
                        if (sConnexion != AdxServer.CST_RESPONSE_OK)
                        {
                            _console.FastDialog.CloseAlert();
                            this.Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
                            System.Windows.Forms.MessageBox.Show(_consoleTextHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + sConnexion, _consoleTextHelper.GetText("msgRecupPub"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        if (newWebName != oldWebName)
                            sConnexion = WebCtrl.AdxAdminLock(xmlNewWeb, sad);
                        else
                            sConnexion = AdxServer.CST_RESPONSE_OK;
                        // The session is closed before the lock result is checked, so the success
                        // path and the error path both release it.
                        sad.Close();
                        if (sConnexion != AdxServer.CST_RESPONSE_OK)
                        {
                            _console.FastDialog.CloseAlert();
                            this.Console.SetStatusText(_consoleTextHelper.GetText("msgCommandLaunchLock"));
                            System.Windows.Forms.MessageBox.Show(sConnexion, _consoleTextHelper.GetText("msgCommandLaunchLock"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // Records the newly locked server before the pane loads, so the next
                        // switch or unload knows what to unlock.
                        oldSelectedElement = selectedElement;
                        XmlDocument docWeb = (XmlDocument)this.GetSelectedElement().Tag;
                        // Reads the Tag again, from the same element that was just locked.
                        switch (pane)
                        {
                            case 1: WebCtrl.LoadFoldersResultPane(docWeb); break;
                            case 2: WebCtrl.LoadServicesResultPane(docWeb); break;
                            case 3: WebCtrl.LoadWebServerResultPane(docWeb); break;
                            default: WebCtrl.loadWebServicesResultPane(docWeb); break;
                        }
                    }
                }
            }
        }

        private void MenuServices_Clicked(Object sender, EventArgs e)
        {
            MenuServices(2);
        }

        private void MenuFolders_Clicked(Object sender, EventArgs e)
        {
            MenuServices(1);
        }

        private void MenuWebServices_Clicked(Object sender, EventArgs e)
        {
            MenuServices(0);
        }

        /// <summary>
        /// Cast assumes the sender is the element that raised the event.
        /// </summary>
        private void Elem_DoubleClick(Object sender, EventArgs e)
        {
            Elem_DoubleClicked((IModuleScopeElement)sender);
        }

        /// <summary>
        /// Runs the same unlock-then-lock sequence as MenuServices. It always shows the lock notice
        /// and always opens the web server pane. It also selects the element after locking, which
        /// rebuilds the menus.
        /// </summary>
        private void Elem_DoubleClicked(IModuleScopeElement pElem)
        {
            XmlDocument xmlNewWeb = (XmlDocument)pElem.Tag; 
            string newWebName = xmlNewWeb.DocumentElement.Attributes["name"].InnerText;
            XmlDocument xmlOldWeb = null;
            string oldWebName = "";
            if (oldSelectedElement != null)
            {
                xmlOldWeb = (XmlDocument)oldSelectedElement.Tag;
                oldWebName = xmlOldWeb.DocumentElement.Attributes["name"].InnerText;
            }
            
            // Skips the unlock when nothing is locked (empty old name) or when the same server is
            // chosen again.
            if (oldWebName != "" && oldWebName != newWebName)
            {
                CheckLockWebControl(xmlOldWeb);
                if (oldSelectedElement != null) return;
            }
            if (!string.IsNullOrEmpty(newWebName))
            {
                IServer server = ServerProvider.GetServer(xmlNewWeb.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
                if (WebCtrl.LoadServer(server,_cfgConfig))
                {
                    this._console.FastDialog.Alert(IConsoleAlertIcon.Info, _consoleTextHelper.GetText("msgCommandLaunchLock"));
                    ISadFsq sad = ClientBuilder.NewSadfsq(server,_cfgConfig);
                    string sConnexion = sad.Connect();
                    if (sConnexion != AdxServer.CST_RESPONSE_OK)
                    {
                        _console.FastDialog.CloseAlert();
                        this.Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
                        System.Windows.Forms.MessageBox.Show(_consoleTextHelper.GetText("errConnectEchec") + "\r\n" + sConnexion, _consoleTextHelper.GetText("msgRecupPub"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // A lock already held for the same server is reused instead of being requested
                    // again.
                    if (newWebName != oldWebName)
                    {
                        sConnexion = WebCtrl.AdxAdminLock(xmlNewWeb, sad);
                    }
                    else
                        sConnexion = AdxServer.CST_RESPONSE_OK;
                    sad.Close();
                    if (sConnexion != AdxServer.CST_RESPONSE_OK)
                    {
                        _console.FastDialog.CloseAlert();
                        this.Console.SetStatusText(_consoleTextHelper.GetText("msgCommandLaunchLock"));
                        System.Windows.Forms.MessageBox.Show(sConnexion, _consoleTextHelper.GetText("msgCommandLaunchLock"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The lock holder is updated before the selection changes and the pane loads.
                    oldSelectedElement = pElem;
                    elem_Selectionned(pElem);
                    WebCtrl.LoadWebServerResultPane(xmlNewWeb);
                }
            }

        }

        /// <summary>
        /// Connects to the previously locked server and releases its lock. If LoadServer returns
        /// false, or the connection or unlock fails, oldSelectedElement stays set, so each caller
        /// that checks it stops before locking a new server.
        /// </summary>
        private void CheckLockWebControl(XmlDocument xmlOldWeb)
        {
            // The ?. only covers a null document. Callers pass the Tag of oldSelectedElement,
            // which they have already read.
            IServer oldServer = ServerProvider.GetServer(xmlOldWeb?.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
            if (WebCtrl.LoadServer(oldServer, _cfgConfig))
            {
                this._console.FastDialog.Alert(IConsoleAlertIcon.Info, _consoleTextHelper.GetText("msgCommandLaunchUnLock"));
                ISadFsq sadOld = ClientBuilder.NewSadfsq(oldServer, _cfgConfig);
                string sConnexion = sadOld.Connect();
                if (sConnexion != AdxServer.CST_RESPONSE_OK)
                {
                    _console.FastDialog.CloseAlert();
                    this.Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
                    System.Windows.Forms.MessageBox.Show(_consoleTextHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + sConnexion, _consoleTextHelper.GetText("msgRecupPub"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The unlock result is kept, and the session is closed before that result is
                // checked.
                sConnexion = WebCtrl.AdxAdminUnLock(xmlOldWeb, sadOld);
                sadOld.Close();
                if (sConnexion != AdxServer.CST_RESPONSE_OK)
                {
                    _console.FastDialog.CloseAlert();
                    this.Console.SetStatusText(_consoleTextHelper.GetText("msgCommandLaunchUnLock"));
                    System.Windows.Forms.MessageBox.Show(sConnexion, _consoleTextHelper.GetText("msgCommandLaunchUnLock"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                oldSelectedElement = null;
            }
        }

        /// <summary>
        /// Selecting an element takes no lock and contacts no server. It only records the selection
        /// and rebuilds the menus so the server-specific entries appear.
        /// </summary>
        private void Elem_Select(object sender, System.ComponentModel.CancelEventArgs e)
        {
            elem_Selectionned((IModuleScopeElement)sender);
        }

        private void elem_Selectionned(IModuleScopeElement pElem)
        {
            this.SelectedElement = pElem;
            InitMenu();
        }

        /// <summary>
        /// Handler for the solution and folder nodes built by BuildTreeView.
        /// </summary>
        private void elemFold_DoubleClick(Object sender, EventArgs e)
        {
            elemFold_DoubleClicked((IModuleScopeElement)sender);
        }

        /// <summary>
        /// Same sequence as Elem_DoubleClicked, but it ends in the folders pane. The node's Tag is
        /// its parent server's XML, so the name compared with the locked server is the server's
        /// name. Double-clicking any folder of the server already open therefore reuses the
        /// existing lock.
        /// </summary>
        private void elemFold_DoubleClicked(IModuleScopeElement pElem)
        {
            
            XmlDocument xmlNewWeb = (XmlDocument)pElem.Tag;
            string newWebName = xmlNewWeb.DocumentElement.Attributes["name"].InnerText;
            XmlDocument xmlOldWeb = null;
            string oldWebName = "";
            if (oldSelectedElement != null)
            {
                xmlOldWeb = (XmlDocument)oldSelectedElement.Tag;
                oldWebName = xmlOldWeb.DocumentElement.Attributes["name"].InnerText;
            }

            if (oldWebName != "" && oldWebName != newWebName)
            {
                CheckLockWebControl(xmlOldWeb);
                if (oldSelectedElement != null) return;
            }
            if (!string.IsNullOrEmpty(newWebName))
            {
                IServer server = ServerProvider.GetServer(xmlNewWeb.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
                if (WebCtrl.LoadServer(server, _cfgConfig))
                {
                    this._console.FastDialog.Alert(IConsoleAlertIcon.Info, _consoleTextHelper.GetText("msgCommandLaunchLock"));
                    ISadFsq sad = ClientBuilder.NewSadfsq(server, _cfgConfig);
                    string sConnexion = sad.Connect();
                    if (sConnexion != AdxServer.CST_RESPONSE_OK)
                    {
                        _console.FastDialog.CloseAlert();
                        this.Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
                        System.Windows.Forms.MessageBox.Show(_consoleTextHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + sConnexion, _consoleTextHelper.GetText("msgRecupPub"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    if (newWebName != oldWebName)
                    {
                        sConnexion = WebCtrl.AdxAdminLock(xmlNewWeb, sad);
                    }
                    else
                        sConnexion = AdxServer.CST_RESPONSE_OK;
                    sad.Close();
                    if (sConnexion != AdxServer.CST_RESPONSE_OK)
                    {
                        _console.FastDialog.CloseAlert();
                        this.Console.SetStatusText(_consoleTextHelper.GetText("msgCommandLaunchLock"));
                        System.Windows.Forms.MessageBox.Show(sConnexion, _consoleTextHelper.GetText("msgCommandLaunchLock"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    oldSelectedElement = pElem;
                    elem_Selectionned(pElem);
                    WebCtrl.LoadFoldersResultPane(xmlNewWeb);
                }
            }

        }

        /// <summary>
        /// Selecting a solution or folder node only records the selection and rebuilds the menus,
        /// with no locking.
        /// </summary>
        private void elemFold_Select(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ElemFold_Selectionned((IModuleScopeElement)sender);
        }

        private void ElemFold_Selectionned(IModuleScopeElement pElem)
        {
            this.SelectedElement = pElem;
            InitMenu();
        }

        /// <summary>
        /// Loads a server's publications into the tree. It returns false only when
        /// WebCtrl.LoadWebServer rejects the document. Connection errors, request errors and
        /// exceptions are reported in a message box and still return true. It reads
        /// ./module/component.web.servername and the ./module name attribute, not the root name and
        /// servername used by list entries.
        /// </summary>
        public bool LoadWebServer(XmlDocument pxmlWebServer)
        {
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": " + string.Format("[pxmlWebServer=\"{0}\"]", pxmlWebServer));
            if (!WebCtrl.LoadWebServer(pxmlWebServer))
                return false;
            try
            {
                // A missing module or servername node raises NullReferenceException, which the
                // catch below reports.
                IServer server = ServerProvider.GetServer(pxmlWebServer.DocumentElement.SelectSingleNode("./module/component.web.servername").InnerText, _cfgConfig);
                if (WebCtrl.LoadServer(server,_cfgConfig))
                { 
                    ISadFsq sad = ClientBuilder.NewSadfsq(server, _cfgConfig);
                    string sRep = sad.Connect();
                    if (sRep != AdxServer.CST_RESPONSE_OK)
                    {
                        this.Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
                        System.Windows.Forms.MessageBox.Show(_consoleTextHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + sRep, _consoleTextHelper.GetText("msgRecupPub"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // A failed connection is reported but still counts as handled, so the
                        // caller gets true.
                        return true;
                    }
                    this.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _consoleTextHelper.GetText("msgRecupPub"));

                    XmlDocument xmlOut = null;
                    // A getx3world reply cached on an earlier call is reused, so no request is
                    // sent to the server.
                    if (pxmlWebServer.DocumentElement.SelectSingleNode("./getx3world") != null)
                    {
                        xmlOut = new XmlDocument();
                        xmlOut.AppendChild(xmlOut.ImportNode(pxmlWebServer.DocumentElement.SelectSingleNode("./getx3world/x3webadmin"), true));
                        // Sets the literal "OK" that the test below checks, so the cached path
                        // joins the requested path.
                        sRep = "OK";
                    }
                    else
                        sRep = WebCtrl.AdxAdminRequest(pxmlWebServer, sad, WebCtrl.GetXmlRequest(pxmlWebServer, "getx3world"), out xmlOut);
                    if (sRep == "OK")
                    {
                        // Caches the fresh reply inside the caller's document, so the next call on
                        // the same document takes the cached path above.
                        if (pxmlWebServer.DocumentElement.SelectSingleNode("./getx3world") == null)
                        {
                            XmlNode getx3world = pxmlWebServer.CreateElement("getx3world");
                            getx3world.AppendChild(pxmlWebServer.ImportNode(xmlOut.DocumentElement, true));
                            pxmlWebServer.DocumentElement.AppendChild(getx3world);
                        }
                        // Each solution node under the reply becomes one child of the server
                        // element.
                        XmlNodeList docListSvc = xmlOut.SelectNodes("/x3webadmin/reply/data/solutions/solution");
                        // The console's own solution list is used to match reply solutions to
                        // known products.
                        CAdxSolutionList solutions = ModuleCtrl.getSolutionListDelegate();
                        
                        // With no solutions, the server element's children are cleared, so a tree
                        // from an earlier load does not remain.
                        if (docListSvc.Count > 0)
                        {
                            BuildTreeView(pxmlWebServer, docListSvc, solutions);
                        }
                        else
                        {
                            ((CModuleScopeElement)_lstWebElements[pxmlWebServer.DocumentElement.SelectSingleNode("./module").Attributes["name"].InnerText]).Childs = null;
                        }
                        // Elements is reassigned from the map so the changed children are shown.
                        ArrayList lst = new ArrayList(_lstWebElements.Values);
                        this.Elements = ((CModuleScopeElement[])lst.ToArray(typeof(CModuleScopeElement)));
                    }
                    else
                    {
                        this.Console.FastDialog.CloseAlert();
                        System.Windows.Forms.MessageBox.Show(_consoleTextHelper.GetText("errLoadPubs") + "\r\n" + sRep, _consoleTextHelper.GetText("errCommandLaunch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Runs on both the success and the error branch, closing the notice before the
                    // session is closed.
                    this.Console.FastDialog.CloseAlert();
                    sad.Close();
                } 
            }
            catch (Exception ex)
            {
                this.Console.FastDialog.CloseAlert();
                System.Windows.Forms.MessageBox.Show(_consoleTextHelper.GetText("errLoadPubs") + "\r\n" + ex.Message, _consoleTextHelper.GetText("errCommandLaunch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return true;
        }

        /// <summary>
        /// Builds one node per solution in the reply, keyed and sorted by solution id. Each
        /// solution node gets its folders as children, and archive folders are nested under the
        /// folder they archive. The result becomes the children of the server element, which is
        /// then expanded. A solution that cannot be matched to a known product on an expected
        /// server is shown as locked.
        /// </summary>
        private void BuildTreeView(XmlDocument pxmlWebServer, XmlNodeList lstSvc, CAdxSolutionList adxConsoleSolList)
        {
            
            SortedList lstFold = new SortedList();
            foreach (XmlNode nodeSvc in lstSvc)
            {
                string serviceID = nodeSvc.Attributes["id"].InnerText;
                string title = "";
                // The retrieval notice is raised again for each solution.
                _console.FastDialog.Alert(IConsoleAlertIcon.Info, _consoleTextHelper.GetText("msgRecupPub"));
                CModuleScopeElement elemFolder = new CModuleScopeElement();
                elemFolder.DoubleClick += new System.EventHandler(elemFold_DoubleClick);
                elemFolder.Select += new System.ComponentModel.CancelEventHandler(elemFold_Select);
                // Every node keeps the server's document, so double-clicking a solution or folder
                // opens that same server.
                elemFolder.Tag = pxmlWebServer;
                var serverNames = new List<string>();
                var serverNameParam = "";

                //* Une solution peut avoir des serveurs différents par listener comme le portal v4, on gère les deux cas dans la même logique.
                var wsServerName = Server.GetFullHostName(nodeSvc.SelectSingleNode("./connexions/connexion[@applisrv='yes']/host").Attributes["id"].InnerText, _cfgConfig);
                // Candidate servers come first from the runtime components' server names. If there
                // are none, they come from the product's host names, and if still none, from its
                // main server.
                if (adxConsoleSolList.Contains(serviceID) && adxConsoleSolList[serviceID] != null)
                {
                    var prd = (IAdxSolution)adxConsoleSolList[serviceID];
                    serverNameParam = prd.Server;
                    if (prd.ComponentRuntimeMains?.Count > 0)
                        foreach (IAdxComponent comp in prd.ComponentRuntimeMains)
                        {
                            serverNames.Add(comp.ServerName);
                        }
                    else if (prd.Hostnames?.Count > 0)
                        foreach (string servname in prd.Hostnames)
                        {
                            serverNames.Add(servname);
                        }
                    if (serverNames.Count == 0)
                    {
                        serverNames.Add(prd.Server);
                    }
                }
                // serverNames is only filled when the solution was found above, so a match
                // guarantees the lookup on the next line resolves. Matching is an exact string
                // comparison with the expanded host. For example, runtime components on hostA and
                // hostB match a reply host of "hostB".
                if (serverNames.Contains(wsServerName))
                {
                    var refProd = ((IAdxSolution)adxConsoleSolList[nodeSvc.Attributes["id"].InnerText]);
                    if (refProd.Label != null && refProd.Label != "")
                        title = refProd.Label + " - [ID:" + refProd.Name + "]";
                    else
                        title = "[ID:" + refProd.Name + "]";
                    elemFolder.ElementIcon = ModuleCtrl.GetProductIcon(refProd.Type, true, _cfgConfig);
                    elemFolder.ElementText = title;
                }
                else
                {
                    // Unmatched solutions get the lock icon and a tooltip explaining why. The same
                    // text goes to the warning trace.
                    title = "[ID:" + serviceID + "]";
                    elemFolder.ElementIcon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "appliverrou16.ico", _cfgConfig);
                    elemFolder.ElementText = title;
                    string msgLock = "Item locked: This JavaWebServer is not in your solutions. Solution: " + serviceID + "  Server searched : " + serverNameParam;
                    // Distinguishes a solution that is not known at all from one that is known but
                    // whose server differs.
                    if (adxConsoleSolList.Contains(serviceID))
                    {
                        msgLock = "Item locked: Solution " + serviceID + " found, but server '" + ((IAdxSolution)adxConsoleSolList[serviceID]).Server + "' is different from server searched " + serverNameParam;
                    }
                    elemFolder.ToolTip = msgLock;
                    _traceHelper.Warning(msgLock);
                }
                // Folders of this solution. Without any, the solution node keeps no children.
                XmlNodeList lstSvcFold = nodeSvc.SelectNodes("./dossiers/dossier");
                if (lstSvcFold.Count > 0)
                {
                    SortedList lstFoldst = new SortedList();
                    SortedList lstFoldAchive = new SortedList();
                    foreach (XmlNode nodeSvcFold in lstSvcFold)
                    {
                        string name = nodeSvcFold.Attributes["id"].InnerText;
                        CModuleScopeElement elemFold = new CModuleScopeElement(name);
                        elemFold.DoubleClick += new System.EventHandler(elemFold_DoubleClick);
                        elemFold.Select += new System.ComponentModel.CancelEventHandler(elemFold_Select);
                        elemFold.Tag = pxmlWebServer;
                        // An archive folder is keyed by the folder it archives, not by its own id.
                        // Two archives of the same folder would make Add throw.
                        if (nodeSvcFold.Attributes["archiveof"] != null)
                        {
                            string nameof = nodeSvcFold.Attributes["archiveof"].InnerText;
                            elemFold.ElementIcon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "hfld16.ico", _cfgConfig);
                            lstFoldAchive.Add(nameof, elemFold);
                        }
                        else
                        {
                            elemFold.ElementIcon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "fld16.ico", _cfgConfig);
                            lstFoldst.Add(name, elemFold);
                        }
                    }
                    // For example, a folder "PROD" and an archive "PRODA" with archiveof "PROD"
                    // make PRODA the only child of PROD. An archive whose target is absent is
                    // listed at top level under the target's name.
                    foreach (string name in lstFoldAchive.Keys)
                    {
                        if (lstFoldst.ContainsKey(name))
                        {
                            ((CModuleScopeElement)lstFoldst[name]).Childs = (new CModuleScopeElement[] { ((CModuleScopeElement)lstFoldAchive[name]) });
                        }
                        else
                        {
                            lstFoldst.Add(name, lstFoldAchive[name]);
                        }
                    }
                    ArrayList lstService = new ArrayList(lstFoldst.Values);
                    elemFolder.Childs = ((CModuleScopeElement[])lstService.ToArray(typeof(CModuleScopeElement)));
                }
                
                // A duplicate solution id in the reply makes Add throw, and LoadWebServer's catch
                // reports it.
                lstFold.Add(serviceID, elemFolder);
            }
            ArrayList lstAllFold = new ArrayList(lstFold.Values);
            // The server element is found by the ./module name attribute, so it must already be in
            // _lstWebElements.
            CModuleScopeElement elemFolds = (CModuleScopeElement)_lstWebElements[pxmlWebServer.DocumentElement.SelectSingleNode("./module").Attributes["name"].InnerText];
            elemFolds.Childs = ((CModuleScopeElement[])lstAllFold.ToArray(typeof(CModuleScopeElement)));
            elemFolds.Expanded = true;
        }

        /// <summary>
        /// Releases the lock held through oldSelectedElement when the pane is unloaded. It returns
        /// true on every path shown, even when the connection or the unlock fails, so the unload
        /// goes ahead anyway.
        /// </summary>
        public override bool ScopePaneUnload()
        {
            XmlDocument xmlOldWeb = null;
            string oldWebName = "";
            if (oldSelectedElement != null)
            {
                xmlOldWeb = (XmlDocument)oldSelectedElement.Tag;
                oldWebName = xmlOldWeb.DocumentElement.Attributes["name"].InnerText;
            }
            
            // Nothing is contacted when no server holds a lock.
            if (oldWebName != "")
            {
                IServer oldServer = ServerProvider.GetServer(xmlOldWeb?.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
                if (WebCtrl.LoadServer(oldServer, _cfgConfig))
                {
                    this._console.FastDialog.Alert(IConsoleAlertIcon.Info, _consoleTextHelper.GetText("msgCommandLaunchUnLock"));
                    ISadFsq sadOld = ClientBuilder.NewSadfsq(oldServer, _cfgConfig);
                    string sConnexion = sadOld.Connect();
                    if (sConnexion != AdxServer.CST_RESPONSE_OK)
                    {
                        _console.FastDialog.CloseAlert();
                        this.Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
                        System.Windows.Forms.MessageBox.Show(_consoleTextHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + sConnexion, _consoleTextHelper.GetText("msgRecupPub"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return true;
                    }

                    sConnexion = WebCtrl.AdxAdminUnLock(xmlOldWeb, sadOld);
                    sadOld.Close();
                    if (sConnexion != AdxServer.CST_RESPONSE_OK)
                    {
                        _console.FastDialog.CloseAlert();
                        this.Console.SetStatusText(_consoleTextHelper.GetText("msgCommandLaunchUnLock"));
                        System.Windows.Forms.MessageBox.Show(sConnexion, _consoleTextHelper.GetText("msgCommandLaunchUnLock"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return true;
                    }
                    // Cleared only after a successful unlock. On the error returns above, the
                    // element stays recorded.
                    oldSelectedElement = null;
                }
            }
            return true;
        }

    }
}
