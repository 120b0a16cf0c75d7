/*
 * Shows the module's Java server entries as scope elements, keeps the menus and toolbars in step
 * with the selection, and handles adding, deleting, refreshing and opening entries. Each entry is
 * an XmlDocument kept by the module and keyed by server name. A copy of that document sits in the
 * Tag of each element. Opening an entry takes an admin lock on its server through JavaServerCtrl,
 * and oldSelectedElement remembers which entry holds that lock. Moving to a different entry first
 * unlocks the old server with CheckServerLock and only then locks the new one, so at most one lock
 * is held. LoadJavaServer fetches the solution list from the server, caches it in the document,
 * and hangs the solutions under the server element as children. ScopePaneUnload releases any lock
 * still held.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using log4net;
using BeldeLix.Console.Modules;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.AdxComponents;

namespace BeldeLix.Console.JavaServer
{
	/// <summary>
	/// Scope pane of the Java server module; every menu and toolbar handler is wired in InitMenu,
	/// and the per-element handlers are wired where the elements are built.
	/// </summary>
	public class JavaServerScopePane : CModuleScopePane
	{
		private readonly Config _cfgConfig;
		private readonly IText _consoleTextHelper;
		private readonly ITrace _traceHelper;
		/// <summary>
		/// Element whose server currently holds the admin lock taken by this pane, or null when
		/// none is held. It is set after a lock succeeds and cleared by CheckServerLock after a
		/// successful unlock. The handlers compare its name attribute with the clicked element's
		/// name to decide whether to unlock and lock again.
		/// </summary>
		private IModuleScopeElement oldSelectedElement;
        /// <summary>
        /// Maps server name to scope element. Because it is a SortedList, copying its Values gives
        /// the elements ordered by name. BuildJavaServerTreeview also looks up parent elements here
        /// by name.
        /// </summary>
        private SortedList _lstJavaServerElements = new SortedList();

        /// <summary>
        /// Resolves the text helper and the module trace once from the configuration; every later
        /// message and label goes through them.
        /// </summary>
        public JavaServerScopePane(Config pConfig)
		{
			_cfgConfig = pConfig;
			_consoleTextHelper = ResourceHelper.GetText(_cfgConfig);
			_traceHelper = pConfig.MODULETRACE;
		}
		
		#region Properties

		/// <summary>
		/// Assigning a module rebuilds the menus at once. InitMenu casts Module to
		/// ModuleJavaServer, so the value assigned here has to be of that type or the cast throws.
		/// </summary>
		public override BeldeLix.Console.Modules.IModule Module 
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
		/// Typed view of Module; the setter goes through Module, so it also triggers InitMenu.
		/// </summary>
		public ModuleJavaServer ModuleJavaServer
		{
			get
			{
				return (ModuleJavaServer) this.Module;
			}
			set
			{
				this.Module = value;
			}
		}

        /// <summary>
        /// Dereferenced without checks by NewJavaServer, Lock, LoadJavaServer and the click
        /// handlers, so it has to be assigned before any of them runs.
        /// </summary>
        public virtual JavaBridgeServerCtrl JavaServerCtrl { get; set; }

        #endregion

        /// <summary>
        /// Builds the buttons and menu entries and publishes one of two layouts, chosen by whether
        /// an element is selected. With a selection, the module menu is new, delete, separator,
        /// configuration, services, publications, separator, refresh, and the action toolbar gets
        /// the configuration, services and publications buttons. Without one, the menu is new,
        /// delete, separator, refresh, and the toolbar ends with refresh and help. It runs on every
        /// selection change, so the per-server actions appear only while a server is chosen.
        /// </summary>
        public void InitMenu()
		{
			//"1-Add";
			CToolBarButton tbbtnAdd = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "serverjava16new.ico", _cfgConfig), 
												new EventHandler(NewJavaServer));
			tbbtnAdd.ToolTipText = _consoleTextHelper.GetText("tipAddJavaServer");
			tbbtnAdd.Text = _consoleTextHelper.GetText("btnAddJavaServer");
			
			//"2-Delete";
			CToolBarButton tbbtnDelete = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "serverjava16del.ico", _cfgConfig), 
													new EventHandler(DelJavaServer));			
			tbbtnDelete.ToolTipText = _consoleTextHelper.GetText("tipDelJavaServer");
			tbbtnDelete.Text = _consoleTextHelper.GetText("btnDelJavaServer");
			
			//"3-Add";
			CToolBarButton tbbtnAddBig = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "serverjava24new.ico", _cfgConfig), 
											new EventHandler(NewJavaServer));			
			tbbtnAddBig.ToolTipText = _consoleTextHelper.GetText("tipAddJavaServer");
			tbbtnAddBig.Text = _consoleTextHelper.GetText("btnAddJavaServer");
			
			//"4-Delete";
			CToolBarButton tbbtnDeleteBig = new CToolBarButton(
				(Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "serverjava24del.ico", _cfgConfig), 
				new EventHandler(DelJavaServer));			
			tbbtnDeleteBig.ToolTipText = _consoleTextHelper.GetText("tipDelJavaServer");
			tbbtnDeleteBig.Text = _consoleTextHelper.GetText("btnDelJavaServer");

			//"5-Refresh";
			CToolBarButton tbbtnRefresh = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), 
														new EventHandler(RefreshJavaServer));
			tbbtnRefresh.Text = _consoleTextHelper.GetText("btnRefresh");
			tbbtnRefresh.ToolTipText = _consoleTextHelper.GetText("tipRefreshJavaServer");
			
			// One separator instance is placed twice in the same toolbar arrays.
			CToolBarButton tbbtnSep = new CToolBarButton();
			tbbtnSep.Separator = true;
			
			//"6-"Help";";
			CToolBarButton tbbtnHelp = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), 
				new EventHandler(HelpJavaServer));
			tbbtnHelp.Text = _consoleTextHelper.GetText("tipHelpJavaServer");
			tbbtnHelp.ToolTipText = _consoleTextHelper.GetText("tipHelpJavaServer");
			
			//"1-Add";
			CMenuEntry menuNew = new CMenuEntry(_consoleTextHelper.GetText("mnuNewJavaServer"), 
				(Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "serverjava16new.ico", _cfgConfig), 
				new EventHandler(NewJavaServer));
			
			//"2-Suppr";
			CMenuEntry menuSuppr = new CMenuEntry(_consoleTextHelper.GetText("mnuSupprJavaServer"), 
				(Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "serverjava16del.ico", _cfgConfig), 
				new EventHandler(DelJavaServer));
			
			CMenuEntry menuSep = new CMenuEntry();
			menuSep.Separator = true;
			
			//"3-Rafraichir";
			CMenuEntry menuRefresh = new CMenuEntry(_consoleTextHelper.GetText("mnuRefreshJavaServer"), 
				(Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), 
				new EventHandler(RefreshJavaServer));
			
			// Parent entry titled with the module text; the entries chosen below become its
			// children.
			CMenuEntry menuModule = new CMenuEntry(Module.ModuleText);
			
			// Only here does the selection change the layout; the small scope toolbar set after
			// the branch is the same in both cases.
			if (GetSelectedElement() != null)
			{
				GetSelectedElement();
				
				CMenuEntry menuAffJavaServer = new CMenuEntry(_consoleTextHelper.GetText("mnuAffJavaServer"), 
					(Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "serverjava16.ico", _cfgConfig), 
					new EventHandler(this.MenuJavaServer_Clicked));
				
				CToolBarButton tbbtnAffJavaServer = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "serverjava24.ico", _cfgConfig), 
																		 new EventHandler(this.MenuJavaServer_Clicked));
				tbbtnAffJavaServer.ToolTipText = _consoleTextHelper.GetText("tbcConfig");
				tbbtnAffJavaServer.Text = _consoleTextHelper.GetText("btnConfig");
				
				CMenuEntry menuServices = new CMenuEntry(_consoleTextHelper.GetText("mnuAffJavaServerServices"), 
					(Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "services16.ico", _cfgConfig), 
					new EventHandler(MenuServices_Clicked));
				
				CToolBarButton tbbtnServices = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "services32.ico", _cfgConfig), 
																 new EventHandler(this.MenuServices_Clicked));
				tbbtnServices.ToolTipText = _consoleTextHelper.GetText("tbcAdminSvc");
				tbbtnServices.Text = _consoleTextHelper.GetText("btnAdmin");
				
				CMenuEntry menuPub = new CMenuEntry(_consoleTextHelper.GetText("mnuAffjavaServerPublication"), 
					(Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "pub16.ico", _cfgConfig), 
					new EventHandler(MenuPublications_Clicked));
				
				CToolBarButton tbbtnPub = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "pub32.ico", _cfgConfig), 
															  new EventHandler(this.MenuPublications_Clicked));
				tbbtnPub.ToolTipText = _consoleTextHelper.GetText("tbcPublications");
				tbbtnPub.Text = _consoleTextHelper.GetText("btnPublications");
				
				CMenuEntry menuSep2 = new CMenuEntry();
				menuSep2.Separator = true;
								
				menuModule.Childs = new CMenuEntry[] {menuNew, menuSuppr, menuSep, menuAffJavaServer, menuServices, menuPub, menuSep2, menuRefresh};
				
				ModuleJavaServer.ModuleToolBar = new IToolBarButton[] {tbbtnAddBig, tbbtnDeleteBig, tbbtnSep, tbbtnAffJavaServer, tbbtnServices, tbbtnPub};
			}
			else
			{
				menuModule.Childs = new CMenuEntry[] {menuNew, menuSuppr, menuSep, menuRefresh};
				
				this.ModuleJavaServer.ModuleToolBar = new IToolBarButton[] {tbbtnAddBig, tbbtnDeleteBig, tbbtnSep, tbbtnRefresh, tbbtnSep, tbbtnHelp};
			}
			
			this.ScopeSmallToolBar = new IToolBarButton[] {tbbtnAdd, tbbtnDelete, tbbtnSep, tbbtnRefresh, tbbtnSep, tbbtnHelp};
			
			ModuleJavaServer.ModuleMenu = new CMenuEntry[] {menuModule};
			
			// The action toolbar shares the module toolbar array, and RefreshJavaServer scans that
			// array for the pushed button.
			this.ActionToolBar = this.ModuleJavaServer.ModuleToolBar;
		}

		#region Other Methods

		/// <summary>
		/// Rebuilds every element from the module's server list and keeps the selection across the
		/// rebuild by matching the name attribute of the previously selected Tag. An entry with
		/// label "Prod" and name "JS1" shows as "Prod [ID : JS1]". Without a label it shows as
		/// "JS1", the localized "on" word, the full host name, then "[ID : JS1]".
		/// </summary>
		public void CreateElements()
		{
			// The old selection's Tag is read before anything is replaced, because the matching
			// below needs the previous name.
			IModuleScopeElement selectedElem = GetSelectedElement();
			XmlDocument selectedXmlWeb = null;
			
			if (selectedElem != null)
			{
				selectedXmlWeb = (XmlDocument) selectedElem.Tag;
			}
			
			SortedList lstJavaServers = ModuleJavaServer.GetJavaServerList();
			ArrayList arrJavaServerElements = new ArrayList();
			SortedList lstJavaServerElements = new SortedList();
			
			foreach (DictionaryEntry xmlItem in lstJavaServers)
			{
				XmlDocument xmlJavaServer = (XmlDocument) xmlItem.Value;
				XmlElement docJavaServer = xmlJavaServer.DocumentElement;
				
				// Each document needs a name attribute plus label and servername children; if one
				// is missing, InnerText is read from null and throws.
				string javaServerName = docJavaServer.Attributes["name"].InnerText;
				string javaserverlabel = docJavaServer.SelectSingleNode("./label").InnerText;
				string serverName = Server.GetFullHostName(docJavaServer.SelectSingleNode("./servername").InnerText, _cfgConfig);
				Icon mElementIcon = (Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "serverjava32.ico", _cfgConfig);
				
				string mElementText = "[ID : " + javaServerName + "]";
				if (!string.IsNullOrEmpty(javaserverlabel)) 
				{
					mElementText = javaserverlabel + " " + mElementText;
				}
				else
				{
					mElementText = javaServerName + " " + _consoleTextHelper.GetText("motOn") + " " + serverName + " " + mElementText;	
				}
				
				CModuleScopeElement objModuleScopeElement = new CModuleScopeElement(mElementText, mElementIcon);
				objModuleScopeElement.Select += new CancelEventHandler(Elem_Select);
				objModuleScopeElement.DoubleClick += new EventHandler(Elem_DoubleClick);
				
				// The Tag gets a fresh document parsed from OuterXml, so the element and the
				// module's stored entry are separate objects.
				XmlDocument xmlJavaServerMod = new XmlDocument();
				xmlJavaServerMod.LoadXml(xmlJavaServer.OuterXml);
				objModuleScopeElement.Tag = xmlJavaServerMod;
				
				// Reselects the element that has the same server name as the one selected before
				// the rebuild.
				if (selectedXmlWeb != null && selectedXmlWeb.DocumentElement.Attributes["name"].InnerText == javaServerName)
				{
					SelectedElement = objModuleScopeElement;
				}
				
				// SortedList.Add throws ArgumentException if two documents carry the same name
				// attribute.
				lstJavaServerElements.Add(javaServerName, objModuleScopeElement);
				arrJavaServerElements.Add(objModuleScopeElement);
			}
			
			// The map is swapped only after the whole loop succeeds, so an exception while
			// building leaves the previous map in place.
			_lstJavaServerElements.Clear();
			_lstJavaServerElements = lstJavaServerElements;
			
			// Elements follow the enumeration order of the module's list, not the order of the
			// name map.
			this.Elements = (CModuleScopeElement[]) arrJavaServerElements.ToArray(typeof(CModuleScopeElement));
		}

		/// <summary>
		/// Lets the user pick a SERVERJAVA component, writes it into the module list and saves it.
		/// If the name is already present, a Yes/No prompt decides whether to overwrite. It then
		/// creates the new element and opens it the way a double-click would, which takes the lock
		/// and shows the configuration pane.
		/// </summary>
		public void NewJavaServer(object sender, EventArgs e)
		{
			AdxFrmInstallation frmChooseObject;
			IAdxComponent component;

			_traceHelper.Info(System.Reflection.MethodBase.GetCurrentMethod().Name);
			
			frmChooseObject = new AdxFrmInstallation(AdxFrmInstallation.InstallationType.Component, // type installation
				null, // titre
                JavaServerCtrl.GetItemComponentDelegate,
				new string[]{"SERVERJAVA"}, // types to search in result (catégorie d'objets à utiliser dans les composants)
				null, // types to search when searching manual (catégorie d'objets à utiliser dans les solutions)
				false, // MBO : multiple selection object tree
				true, // Avec Variables
				_cfgConfig);
			if (frmChooseObject.ShowDialog() == DialogResult.OK)
			{
				component = (IAdxComponent) frmChooseObject.SelectedObject;
				
				// The prompt is shown only when the name already exists, because ||
				// short-circuits; answering Yes overwrites the entry.
				if (!ModuleJavaServer.GetJavaServerList().Contains(component.Name) || 
				    MessageBox.Show(_consoleTextHelper.GetText("errJavaServerIdentifiantExist"), _consoleTextHelper.GetText("titImportJavaServer"),
				                 MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					string sJavaServerName = component.Name;
					string sJavaServerType = component.Family;
					string sJavaServerlabel = "";
					string sJavaServerpath = component.GetStringValue("component.serverjava.path");
					string sJavaServerComment = "";
					string sServerName = Server.GetFullHostName(component.ServerName, _cfgConfig);
				
					// Each value is escaped so the hand-built XML stays well formed; for example a
					// name "A&B" is written as "A&amp;B". Label and comment start out empty.
					string strXml = "<javaserver name=\"" + System.Security.SecurityElement.Escape(sJavaServerName) + "\" type=\"" + System.Security.SecurityElement.Escape(sJavaServerType) 
						+ "\"><label>" + System.Security.SecurityElement.Escape(sJavaServerlabel) + "</label><comment>" + System.Security.SecurityElement.Escape(sJavaServerComment)  + "</comment><configpath>"
						+ System.Security.SecurityElement.Escape(sJavaServerpath) + "</configpath><servername>" + System.Security.SecurityElement.Escape(sServerName) + "</servername></javaserver>";
					
					XmlDocument newJavaServer = new XmlDocument();
					newJavaServer.LoadXml(strXml);
					
					// Removing before adding turns the insert into an overwrite, since
					// SortedList.Add throws on an existing key.
					ModuleJavaServer.GetJavaServerList().Remove(component.Name);
					ModuleJavaServer.GetJavaServerList().Add(component.Name, newJavaServer);
					
					ModuleJavaServer.SaveJavaServers();
					
					// The element map is updated the same way, with Remove then Add, for the same
					// reason.
					_lstJavaServerElements.Remove(component.Name);
	                string mElementText = "[ID : " + component.Name + "]";
	                // The label is always empty here, so the text always takes the "name on server
	                // [ID : name]" form; the icon is the 16 px one rather than the 32 px icon used
	                // by CreateElements.
	                mElementText = sJavaServerName + " " + _consoleTextHelper.GetText("motOn") + " " + sServerName + " " + mElementText;
					CModuleScopeElement objModuleScopeElement = new CModuleScopeElement(mElementText, 
                                                                                     (Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "serverjava16.ico", _cfgConfig));
					objModuleScopeElement.Select += new CancelEventHandler(Elem_Select);
					objModuleScopeElement.DoubleClick += new EventHandler(Elem_DoubleClick);
					
					XmlDocument xmlJavaServer = new XmlDocument();
					xmlJavaServer.LoadXml(newJavaServer.OuterXml);
					objModuleScopeElement.Tag = xmlJavaServer;
					
					_lstJavaServerElements.Add(component.Name, objModuleScopeElement);
					
					CModuleScopeElement[] laElemJavaServer = new CModuleScopeElement[_lstJavaServerElements.Values.Count];
					_lstJavaServerElements.Values.CopyTo(laElemJavaServer, 0);
	                
					// The new element is opened (unlock, lock, selection, configuration pane)
					// before Elements is replaced. If unlocking the previous server fails,
					// Elem_DoubleClicked returns early and the element is still listed but not
					// opened.
					Elem_DoubleClicked(objModuleScopeElement);
					
					this.Elements = laElemJavaServer;
				}
			}
		}

		/// <summary>
		/// Deletes the selected entry only if the console agrees to clear the module panel; when
		/// SetModulePanel returns false, nothing changes. After that it removes the entry from the
		/// module list, saves, drops the element, clears the selection and republishes the sorted
		/// elements.
		/// </summary>
		public void DelJavaServer(object sender, EventArgs e)
		{
			IModuleScopeElement element = GetSelectedElement();

			if (element != null)
			{
				if (this._console.SetModulePanel(null))
				{
					// The key is taken from the Tag's name attribute, which is the same key used
					// by the module list and the element map.
					string sJavaServerName = ((XmlDocument) element.Tag).DocumentElement.Attributes["name"].InnerText;
					ModuleJavaServer.GetJavaServerList().Remove(sJavaServerName);
					
					ModuleJavaServer.SaveJavaServers();
					
					_lstJavaServerElements.Remove(sJavaServerName);
					
					CModuleScopeElement[] arrJavaServerElements = new CModuleScopeElement[_lstJavaServerElements.Values.Count];
					_lstJavaServerElements.Values.CopyTo(arrJavaServerElements, 0);
	
					SelectedElement = null;
	
					this.Elements = arrJavaServerElements;
				}
			}
		}

		/// <summary>
		/// Reloads the server list from storage and rebuilds the elements. If something is still
		/// selected, it reloads whichever result pane matches the pushed toolbar button.
		/// </summary>
		public void RefreshJavaServer(object sender, EventArgs e)
		{
			ModuleJavaServer moduleJS = (ModuleJavaServer) Module;
			
			moduleJS.LoadJavaServers();
			
			CreateElements();
			
			if (SelectedElement != null)
			{
				IModuleScopeElement lElement = GetSelectedElement();

				XmlDocument xmlJavaServer = (XmlDocument) lElement.Tag;
				
				// Buttons are identified by comparing their text with the localized captions. The
				// configuration, services and publications buttons exist in ModuleToolBar only if
				// a selection was present at the last InitMenu.
				foreach (IToolBarButton button in moduleJS.ModuleToolBar)
				{
					if (button.Pushed)
					{
						if (button.Text == _consoleTextHelper.GetText("btnConfig"))
						{
							
							 JavaServerCtrl.LoadJavaServerResultPane(xmlJavaServer);
						}
						else if (button.Text == _consoleTextHelper.GetText("btnAdmin"))
						{
							JavaServerCtrl.LoadServicesResultPane(xmlJavaServer);
						}
						else if (button.Text == _consoleTextHelper.GetText("btnPublications"))
						{
							JavaServerCtrl.LoadPublicationsResultPane(xmlJavaServer);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Opens the help topic for Java servers from the help resource; nothing happens when the
		/// resource is not found. A new Button is passed as the owning control.
		/// </summary>
		public void HelpJavaServer(object sender, EventArgs e)
        {
            HelpObject lobjHelp = (HelpObject) ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig);
			
			if (lobjHelp != null)
				lobjHelp.ShowHelpTopic(new Button(), "CONSOLE/SRVJAVA.htm");
		}

		/// <summary>
		/// Chooses which result pane Lock loads once the lock is settled.
		/// </summary>
		private enum PaneEnum 
		{
	            ServicesResultPane, 
	            JavaServerResultPane, 
	            PublicationsResultPane
	        }
		
		/// <summary>
		/// Takes the admin lock on the server of xmlWeb and loads the chosen pane. If the lock is
		/// already held by the same name, it skips the lock request and just loads the pane. For
		/// example, with JS1 locked and Services clicked on JS2, the caller unlocks JS1 (clearing
		/// oldSelectedElement), then Lock connects, locks JS2, records it and loads the services
		/// pane.
		/// </summary>
		private void Lock(PaneEnum pane, bool bnewlock, IModuleScopeElement pElem, XmlDocument xmlWeb, string strId, string strOldId)
		{
			// A different server while oldSelectedElement is still set means the caller's unlock
			// failed, so the method stops rather than holding two locks.
			if (oldSelectedElement != null && strId != strOldId) return;
			IServer objServer = ServerProvider.GetServer(xmlWeb.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
			if (JavaServerCtrl.LoadServer(objServer, _cfgConfig))
			{
				// The info alert appears only when a new lock is being taken.
				if (bnewlock) _console.FastDialog.Alert(IConsoleAlertIcon.Info, _consoleTextHelper.GetText("msgCommandLaunchLock"));
				ISadFsq objSADFSQ = ClientBuilder.NewSadfsq(objServer, _cfgConfig);
				string response = objSADFSQ.Connect();
				// On a connection failure, oldSelectedElement is left as it was, so the pane state
				// does not change.
				if (response != AdxServer.CST_RESPONSE_OK) 
				{
					_console.FastDialog.CloseAlert();
					Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
					MessageBox.Show(_consoleTextHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + response, 
						_consoleTextHelper.GetText("msgRecupPub"), 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				// Verrou sur toutes les sessions si le serveur a changé uniquement
				if(strId != strOldId)
					response = JavaServerCtrl.AdxAdminLock(xmlWeb, objSADFSQ);
				else
					response = AdxServer.CST_RESPONSE_OK;
				// The connection is closed before the lock response is checked, so it is closed on
				// both outcomes once Connect has succeeded.
				objSADFSQ.Close();
				if (response != AdxServer.CST_RESPONSE_OK) 
				{
					_console.FastDialog.CloseAlert();
					Console.SetStatusText(_consoleTextHelper.GetText("msgCommandLaunchLock"));
					MessageBox.Show(response, _consoleTextHelper.GetText("msgCommandLaunchLock"), 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				
				// The element is recorded as the lock holder before the pane loads. The pane reads
				// the current selection's Tag, which is pElem when callers pass the selected
				// element.
				oldSelectedElement = pElem;
                XmlDocument xmlobject = (XmlDocument )GetSelectedElement().Tag;
				switch (pane) {
	                case PaneEnum.ServicesResultPane:
						JavaServerCtrl.LoadServicesResultPane(xmlobject);
	                    break;
	
	                case PaneEnum.JavaServerResultPane:
						JavaServerCtrl.LoadJavaServerResultPane(xmlobject);
	                    break;
	
	                case PaneEnum.PublicationsResultPane:
						JavaServerCtrl.LoadPublicationsResultPane(xmlobject);
	                    break;
	            }
			}
		}
		
		/// <summary>
		/// Opens the configuration pane for the selected server, releasing the previous server's
		/// lock first when the selection points at a different server. The lock request is marked
		/// new when nothing was locked yet or when the server changed.
		/// </summary>
		private void MenuJavaServer_Clicked(object sender, System.EventArgs e)
		{
			bool bnewlock = false;
            if (GetSelectedElement() != null)
			{
				IModuleScopeElement selectedElement = GetSelectedElement();
				XmlDocument xmlWeb = (XmlDocument) selectedElement.Tag;
				string strJavaServerName = xmlWeb.DocumentElement.Attributes["name"].InnerText;
				
				XmlDocument xmlOldWeb = null;
				string strOldJavaServerName = "";
				if(oldSelectedElement != null)
				{
					xmlOldWeb = (XmlDocument) oldSelectedElement.Tag;
					strOldJavaServerName = xmlOldWeb.DocumentElement.Attributes["name"].InnerText;
				}
				else bnewlock = true;
				// An empty old name means no lock is held. The same name means no unlock, and Lock
				// then reloads the pane without locking again.
				if(strOldJavaServerName != "" && strOldJavaServerName != strJavaServerName) 
				{
					bnewlock = true;
					CheckServerLock(xmlOldWeb);
				}
				
				if (!string.IsNullOrEmpty(strJavaServerName))
					Lock(PaneEnum.JavaServerResultPane, bnewlock, selectedElement, xmlWeb, strJavaServerName, strOldJavaServerName);
			}
		}
		
		/// <summary>
		/// Same switch-and-lock flow as MenuJavaServer_Clicked, but it ends on the services pane.
		/// </summary>
		private void MenuServices_Clicked(object sender, System.EventArgs e)
		{
			bool bnewlock = false;
            if (GetSelectedElement() != null)
			{
				IModuleScopeElement selectedElement = GetSelectedElement();
				XmlDocument xmlWeb = (XmlDocument) selectedElement.Tag;
				string strJavaServerName = xmlWeb.DocumentElement.Attributes["name"].InnerText;
				XmlDocument xmlOldWeb = null;
				string strOldJavaServerName = "";
				if(oldSelectedElement != null)
				{
					xmlOldWeb = (XmlDocument) oldSelectedElement.Tag;
					strOldJavaServerName = xmlOldWeb.DocumentElement.Attributes["name"].InnerText;
				}
				else bnewlock = true;
				if(strOldJavaServerName != "" && strOldJavaServerName != strJavaServerName)
				{
					bnewlock = true;
					CheckServerLock(xmlOldWeb);
				}
				if (!string.IsNullOrEmpty(strJavaServerName))
					Lock(PaneEnum.ServicesResultPane, bnewlock, selectedElement, xmlWeb, strJavaServerName, strOldJavaServerName);
			}
		}		
		
		/// <summary>
		/// Same switch-and-lock flow again, ending on the publications pane.
		/// </summary>
		private void MenuPublications_Clicked(object sender, System.EventArgs e)
		{
			bool bnewlock = false;
			if (GetSelectedElement() != null)
			{
				IModuleScopeElement selectedElement = GetSelectedElement();
				XmlDocument xmlWeb = (XmlDocument) selectedElement.Tag;
				string strJavaServerName = xmlWeb.DocumentElement.Attributes["name"].InnerText;
				XmlDocument xmlOldWeb = null;
				string strOldJavaServerName = "";
				if(oldSelectedElement != null)
				{
					xmlOldWeb = (XmlDocument) oldSelectedElement.Tag;
					strOldJavaServerName = xmlOldWeb.DocumentElement.Attributes["name"].InnerText;
				}
				else bnewlock = true;
				if(strOldJavaServerName != "" && strOldJavaServerName != strJavaServerName) 
				{
					bnewlock = true;
					CheckServerLock(xmlOldWeb);
				}
				if (!string.IsNullOrEmpty(strJavaServerName))
					Lock(PaneEnum.PublicationsResultPane, bnewlock, selectedElement, xmlWeb, strJavaServerName, strOldJavaServerName);
			}
		}
		
		/// <summary>
		/// Adapter that passes the double-clicked element to Elem_DoubleClicked.
		/// </summary>
		private void Elem_DoubleClick(object sender, EventArgs e)
		{
			Elem_DoubleClicked((IModuleScopeElement)sender);
		}
		
		/// <summary>
		/// Double-click flow for a server element, also used right after NewJavaServer adds one. It
		/// unlocks the previous server if the name changed, connects, locks the new server unless
		/// it is already the holder, then selects the element and shows the configuration pane.
		/// </summary>
		private void Elem_DoubleClicked(IModuleScopeElement pElem)
		{
			XmlDocument xmlWeb = (XmlDocument)pElem.Tag;			
			string strJavaServerName = xmlWeb.DocumentElement.Attributes["name"].InnerText;
			XmlDocument xmlOldWeb = null;
			string strOldJavaServerName = "";
			if(oldSelectedElement != null)
			{
				xmlOldWeb = (XmlDocument) oldSelectedElement.Tag;
				strOldJavaServerName = xmlOldWeb.DocumentElement.Attributes["name"].InnerText;
			}
			if(strOldJavaServerName != "" && strOldJavaServerName != strJavaServerName) 
			{
				CheckServerLock(xmlOldWeb);
				// CheckServerLock clears oldSelectedElement only after a successful unlock, so a
				// non-null value here means the unlock failed and nothing more is done.
				if (oldSelectedElement != null) return;
			}
			if (!string.IsNullOrEmpty(strJavaServerName))
			{
				IServer objServer = ServerProvider.GetServer(xmlWeb.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
				if (JavaServerCtrl.LoadServer(objServer, _cfgConfig))
				{
					_console.FastDialog.Alert(IConsoleAlertIcon.Info, _consoleTextHelper.GetText("msgCommandLaunchLock"));
					// The using block disposes the connection on every return path inside it.
					using (ISadFsq objSADFSQ = ClientBuilder.NewSadfsq(objServer, _cfgConfig))
					{
						string response = objSADFSQ.Connect();
						if (response != AdxServer.CST_RESPONSE_OK) 
						{
							_console.FastDialog.CloseAlert();
							Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
							MessageBox.Show(_consoleTextHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + response, 
								_consoleTextHelper.GetText("msgRecupPub"), 
								MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						// Verrou sur les sessions du serveur si le serveur a changé uniquement
						if(strJavaServerName != strOldJavaServerName)
							response = JavaServerCtrl.AdxAdminLock(xmlWeb, objSADFSQ);
						else
							response = AdxServer.CST_RESPONSE_OK;
						if (response != AdxServer.CST_RESPONSE_OK) 
						{
							_console.FastDialog.CloseAlert();
							Console.SetStatusText(_consoleTextHelper.GetText("msgCommandLaunchLock"));
							MessageBox.Show(response, _consoleTextHelper.GetText("msgCommandLaunchLock"), 
								MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}

						// The order is: record the lock holder, then select (which rebuilds the
						// menus with the per-server entries), then load the configuration pane.
						oldSelectedElement = pElem;
						Elem_Selectionned(pElem);
						JavaServerCtrl.LoadJavaServerResultPane((XmlDocument)pElem.Tag);
					}
				}
			}
		}
		
		/// <summary>
		/// Connects to the server named in xmlOldWeb and releases its admin lock. Only a fully
		/// successful unlock clears oldSelectedElement, and callers read that field to find out
		/// whether they may go on to lock another server.
		/// </summary>
		private void CheckServerLock(XmlDocument xmlOldWeb)
		{
			IServer objServer = ServerProvider.GetServer(xmlOldWeb.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
			if (JavaServerCtrl.LoadServer(objServer, _cfgConfig))
			{
				_console.FastDialog.Alert(IConsoleAlertIcon.Info, _consoleTextHelper.GetText("msgCommandLaunchUnLock"));
				using (ISadFsq objSADFSQ = ClientBuilder.NewSadfsq(objServer, _cfgConfig))
				{
					string response = objSADFSQ.Connect();
					if (response != AdxServer.CST_RESPONSE_OK) 
					{
						_console.FastDialog.CloseAlert();
						string sError = _consoleTextHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + response;
						// Connection failures are also written to the trace, together with the
						// response text.
						_traceHelper.Error(sError);
						Console.SetStatusText(sError);
						MessageBox.Show(sError, _consoleTextHelper.GetText("msgRecupPub"), 
							 				MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					response = JavaServerCtrl.AdxAdminUnLock(xmlOldWeb, objSADFSQ);
					if (response != AdxServer.CST_RESPONSE_OK) 
					{
						_console.FastDialog.CloseAlert();
						Console.SetStatusText(_consoleTextHelper.GetText("msgCommandLaunchUnLock"));
						MessageBox.Show(response, _consoleTextHelper.GetText("msgCommandLaunchUnLock"), 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					// pour qu'elle ne ré-envoi pas un unlock si on clique encore sur un autre fichier de configuration webappli
					oldSelectedElement = null;
				}
			}
		}

		/// <summary>
		/// Forwards the select event of a server element to Elem_Selectionned.
		/// </summary>
		private void Elem_Select(object sender, CancelEventArgs e)
		{
			Elem_Selectionned((IModuleScopeElement)sender);
		}

		/// <summary>
		/// Stores the selection and rebuilds the menus and toolbars so they match it.
		/// </summary>
		private void Elem_Selectionned(IModuleScopeElement pElem)
		{
			SelectedElement = pElem;
			InitMenu();
		}

		/// <summary>
		/// Adapter for solution child elements built by BuildJavaServerTreeview.
		/// </summary>
		private void ElemFold_DoubleClick(object sender, EventArgs e)
		{
			ElemFold_DoubleClicked((IModuleScopeElement)sender);
		}
		
		/// <summary>
		/// Same unlock, lock and select flow as Elem_DoubleClicked, but for a solution child, and
		/// it ends on the publications pane. The child's Tag is the parent server document, so the
		/// name and host compared here are the server's. The connection is closed explicitly
		/// instead of through using.
		/// </summary>
		private void ElemFold_DoubleClicked(IModuleScopeElement pElem)
		{
			XmlDocument xmlWeb = (XmlDocument)pElem.Tag;			
			string strJavaServerName = xmlWeb.DocumentElement.Attributes["name"].InnerText;
			XmlDocument xmlOldWeb = null;
			string strOldJavaServerName = "";
			if(oldSelectedElement != null)
			{
				xmlOldWeb = (XmlDocument) oldSelectedElement.Tag;
				strOldJavaServerName = xmlOldWeb.DocumentElement.Attributes["name"].InnerText;
			}
			if(strOldJavaServerName != "" && strOldJavaServerName != strJavaServerName) 
			{
				CheckServerLock(xmlOldWeb);
				if (oldSelectedElement != null) return;
			}
			if (!string.IsNullOrEmpty(strJavaServerName))
			{
				IServer objServer = ServerProvider.GetServer(xmlWeb.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
				if (JavaServerCtrl.LoadServer(objServer, _cfgConfig))
				{
					_console.FastDialog.Alert(IConsoleAlertIcon.Info, _consoleTextHelper.GetText("msgCommandLaunchLock"));
					ISadFsq objSADFSQ = ClientBuilder.NewSadfsq(objServer, _cfgConfig);
					string response = objSADFSQ.Connect();
					if (response != AdxServer.CST_RESPONSE_OK) 
					{
						_console.FastDialog.CloseAlert();
						Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
						MessageBox.Show(_consoleTextHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + response, 
							_consoleTextHelper.GetText("msgRecupPub"), 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					// Verrou sur les sessions du serveur si le serveur a changé uniquement
					if(strJavaServerName != strOldJavaServerName)
						response = JavaServerCtrl.AdxAdminLock(xmlWeb, objSADFSQ);
					else
						response = AdxServer.CST_RESPONSE_OK;
					objSADFSQ.Close();
					if (response != AdxServer.CST_RESPONSE_OK) 
					{
						_console.FastDialog.CloseAlert();
						Console.SetStatusText(_consoleTextHelper.GetText("msgCommandLaunchLock"));
						MessageBox.Show(response, _consoleTextHelper.GetText("msgCommandLaunchLock"), 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					// pour qu'elle ne ré-envoi pas un verrou si on clique encore sur le nom du serveur
					oldSelectedElement = pElem;
					Elem_Selectionned(pElem);
					JavaServerCtrl.LoadPublicationsResultPane((XmlDocument)pElem.Tag);
				}
			}
		}

		/// <summary>
		/// Forwards the select event of a solution child.
		/// </summary>
		private void ElemFold_Select(object sender, CancelEventArgs e)
		{
			ElemFold_Selectionned((IModuleScopeElement)sender);
		}

		/// <summary>
		/// Same behaviour as Elem_Selectionned: stores the selection and rebuilds the menus.
		/// </summary>
		private void ElemFold_Selectionned(IModuleScopeElement pElem)
		{
			SelectedElement = pElem;
			InitMenu();
		}

		/// <summary>
		/// Returns false only when JavaServerCtrl refuses the document. Otherwise it connects, gets
		/// the getx3world reply, stores that reply in pxmlJavaServer, builds the solution children
		/// and republishes the elements. Connection or request failures are reported in message
		/// boxes, exceptions are traced, and the method still returns true.
		/// </summary>
		public bool LoadJavaServer(XmlDocument pxmlJavaServer)
		{
			_traceHelper.Debug(System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + "[pxmlJavaServer=\"" + pxmlJavaServer + "\"]");

			if(!this.JavaServerCtrl.LoadJavaServer(pxmlJavaServer))
				return false;

			try
			{
				// This document reads the host from ./module/component.serverjava.servername, not
				// from the ./servername child used by the list entries.
				IServer objServer = ServerProvider.GetServer(pxmlJavaServer.DocumentElement.SelectSingleNode("./module/component.serverjava.servername").InnerText, _cfgConfig);
				if (this.JavaServerCtrl.LoadServer(objServer, _cfgConfig))
				{
					using (ISadFsq objSADFSQ = ClientBuilder.NewSadfsq(objServer, _cfgConfig))
					{
						string strResult = objSADFSQ.Connect();
						if (strResult != AdxServer.CST_RESPONSE_OK) 
						{
							Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
							MessageBox.Show(_consoleTextHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + strResult, 
								_consoleTextHelper.GetText("msgRecupPub"), 
								MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						else
						{
							_console.FastDialog.Alert(IConsoleAlertIcon.Info, _consoleTextHelper.GetText("msgRecupPub"));
							XmlDocument xmlReply = null;
							// ne pas refaire le getx3world si la connexion est différente de la connexion par défaut
							if(pxmlJavaServer.DocumentElement.SelectSingleNode("./getx3world") != null)
							{
								xmlReply = new XmlDocument();
								xmlReply.AppendChild(xmlReply.ImportNode(pxmlJavaServer.DocumentElement.SelectSingleNode("./getx3world/x3webadmin"),true));
								// The literal "OK" stands in for the server's success text,
								// because the check below compares against it.
								strResult = "OK";
							}
							else
							{
								strResult = this.JavaServerCtrl.AdxAdminRequest(pxmlJavaServer, objSADFSQ, this.JavaServerCtrl.GetXmlRequest(pxmlJavaServer, "getx3world"), out xmlReply);
							}
							
							if (strResult == "OK")
							{
								// The reply is appended only when it is not cached yet, so calling
								// this again does not duplicate the node.
								if(pxmlJavaServer.DocumentElement.SelectSingleNode("./getx3world") == null)
								{
									XmlNode noeud = pxmlJavaServer.CreateElement("getx3world");
									noeud.AppendChild(pxmlJavaServer.ImportNode(xmlReply.DocumentElement, true));
									pxmlJavaServer.DocumentElement.AppendChild(noeud);
								}
								this.BuildJavaServerTreeview(pxmlJavaServer, xmlReply);
								
								// Republishes every element from the name map so that the newly
								// attached children are displayed.
								ArrayList arrJavaServerElements = new ArrayList(_lstJavaServerElements.Values);
								this.Elements = (CModuleScopeElement[]) arrJavaServerElements.ToArray(typeof(CModuleScopeElement));
							}
							else
							{
								_console.FastDialog.CloseAlert();
								MessageBox.Show(_consoleTextHelper.GetText("errLoadPubs") + "\r\n" + strResult, 
									_consoleTextHelper.GetText("errCommandLaunch"), 
									MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							_console.FastDialog.CloseAlert();
						}
					}
				}
			}
			catch (Exception exc)
			{
				this._traceHelper.Error(exc.Message);
			}
			return true;
		}

		/// <summary>
		/// Turns each solution node of the reply into a child of the server element keyed by the
		/// module name attribute, ordered by id. A solution known locally on the same full host
		/// gets its label and product icon. For example, SOL1 labelled "Test" shows as "Test -
		/// [ID:SOL1]". An unknown solution, or one on another host, shows as "[ID:SOL1]" with the
		/// lock icon.
		/// </summary>
		private void BuildJavaServerTreeview(XmlDocument pxmlJavaServer, XmlDocument xmlReply)
		{
			XmlNodeList nodesolutions = xmlReply.SelectNodes("/x3webadmin/reply/data/solutions/solution");
			
			CAdxSolutionList _lstSolutions = ModuleCtrl.getSolutionListDelegate();
			
			if (nodesolutions.Count > 0)
			{
				SortedList lstJavaServerElements = new SortedList();
				
				foreach (XmlNode noeud in nodesolutions)
				{
					//Pour les serveurs java, il ne semble pas y avoir de solution mais un serveur
					string id="";
					// The id comes from the name attribute when present, otherwise from the id
					// attribute.
					if(noeud.Attributes["name"] != null)
						id = noeud.Attributes["name"].InnerText;
					else
						id = noeud.Attributes["id"].InnerText;
					
					string mElementText = "";
					
					// The info alert is raised again for every solution node.
					this.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _consoleTextHelper.GetText("msgRecupPub"));
					
					CModuleScopeElement objModuleScopeElement = new CModuleScopeElement();
					objModuleScopeElement.DoubleClick += new EventHandler(ElemFold_DoubleClick);
					objModuleScopeElement.Select += new CancelEventHandler(ElemFold_Select);
					// Every child shares the parent server document as its Tag, so the fold
					// handlers lock and load panes for the server itself.
					objModuleScopeElement.Tag = pxmlJavaServer;
					
					//determine if Server exist
					string sSolServer="";
					string sSolServerComplete="";
					// The host comes from ./servername when present, otherwise from the host of
					// the connexion marked applisrv='yes'; either value is expanded to a full host
					// name.
					if(noeud.SelectSingleNode("./servername") != null)
					{
						sSolServerComplete = Server.GetFullHostName(noeud.SelectSingleNode("./servername").InnerText, _cfgConfig);
					}
					else
					{
						sSolServerComplete = Server.GetFullHostName(noeud.SelectSingleNode("./connexions/connexion[@applisrv='yes']/host").Attributes["id"].InnerText, _cfgConfig);
					}
					// sSolServer is filled only when the id is in the local solution list and that
					// solution's server equals the full host name found above.
					if (_lstSolutions.Contains(id) && ((IAdxSolution)_lstSolutions[id]).Server == sSolServerComplete)
					{
						sSolServer = ((IAdxSolution)_lstSolutions[id]).Server;
					}
					
					if (sSolServer == sSolServerComplete)
					{
						IAdxSolution solution = null;
						if(noeud.Attributes["name"] != null)
							solution = (IAdxSolution)_lstSolutions[noeud.Attributes["name"].InnerText];
						else
							solution = (IAdxSolution)_lstSolutions[noeud.Attributes["id"].InnerText];
						
						if(solution.Label != null && solution.Label != "")
							mElementText = solution.Label + " - [ID:" + solution.Name + "]";
						else
							mElementText = "[ID:" + solution.Name + "]";
						
						objModuleScopeElement.ElementIcon = ModuleCtrl.GetProductIcon(solution.Type, true, _cfgConfig);
						objModuleScopeElement.ElementText = mElementText;
					}
					else
					{
						mElementText = "[ID:" + id + "]";

						objModuleScopeElement.ElementIcon = (Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "appliverrou16.ico", _cfgConfig);
						objModuleScopeElement.ElementText = mElementText;
					}
					
					// SortedList.Add throws ArgumentException on a duplicate id.
					lstJavaServerElements.Add(id, objModuleScopeElement);
				}
				
				// Children are attached to the element found in the map under the module name, so
				// that name has to be present in _lstJavaServerElements.
				ArrayList lstSortElem = new ArrayList(lstJavaServerElements.Values);
				
				((CModuleScopeElement)_lstJavaServerElements[pxmlJavaServer.DocumentElement.SelectSingleNode("./module").Attributes["name"].InnerText]).Childs = 
					(CModuleScopeElement[]) lstSortElem.ToArray(typeof(CModuleScopeElement));
				
				((CModuleScopeElement)_lstJavaServerElements[pxmlJavaServer.DocumentElement.SelectSingleNode("./module").Attributes["name"].InnerText]).Expanded = true;
			}
			else
				((CModuleScopeElement)_lstJavaServerElements[pxmlJavaServer.DocumentElement.SelectSingleNode("./module").Attributes["name"].InnerText]).Childs = null;
		}

		#endregion
		
		/// <summary>
		/// When the pane unloads, it releases the lock on the server recorded in
		/// oldSelectedElement, if any. It reports true whether or not the unlock succeeds.
		/// </summary>
		public override bool ScopePaneUnload()
		{
			XmlDocument xmlOldWeb = null;
            string strOldJavaServerName = "";
            if (this.oldSelectedElement != null)
            {
                xmlOldWeb = (XmlDocument)this.oldSelectedElement.Tag;
                strOldJavaServerName = xmlOldWeb.DocumentElement.Attributes["name"].InnerText;
            }
            if (strOldJavaServerName != "")
            {
                this.CheckServerLock(xmlOldWeb);
            }
			
            return true;
		}
	}
}
