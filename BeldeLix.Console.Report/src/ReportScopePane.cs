/*
 * Lists the configured report servers as tree elements, builds the module menu and toolbars to
 * match the current selection, and opens configuration, services or folders panes through
 * ReportCtrl. Opening a server goes through SelectItem, which releases the admin lock on the
 * server opened before (CheckServerLock) and takes one on the new server (LockXml) before any pane
 * loads; _formerSelectedElement records which server is held. LoadReportServer fetches the
 * server's solutions, reusing a getadxsols reply cached inside the server XML unless a reload is
 * forced, and BuildLoadReport turns that reply into solution, folder and, in direct mode, profile
 * elements. Elements carry either server XML or a profile id in Tag, and GetReportDocument walks
 * up from any element to its server XML.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;
using BeldeLix.Console.Report.Controller;
using BeldeLix.Console.Report.ResultPanes;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Report.Configurators;
using System.ComponentModel;

namespace BeldeLix.Console.Report
{
	/// <summary>
	/// Description résumée de CReportServerScopePane.
	/// </summary>
	public class ReportScopePane : CModuleScopePane
	{
		/// <summary>
		/// Configuration given to the constructor; it is passed to every resource lookup for icons
		/// and help, to host name expansion and to each server connection made here.
		/// </summary>
		readonly Config				_cfgConfig;
		readonly IText				_txtHelper;
		readonly ITrace				_traceHelper;
		/// <summary>
		/// Profile id currently shown; SelectItem, NewInstanceReportServer and
		/// RemoveInstanceReportServer set it together with ReportCtrl.ProfileId, and RedrawTreeView
		/// and SelectItem load panes with it. Null until one of them runs.
		/// </summary>
		string				_profileId;
		/// <summary>
		/// Report server elements keyed by the server's name attribute; being a SortedList, its
		/// values come out in name order. BuildLoadReport looks up the element whose children it
		/// replaces here, CreateElements swaps in a whole new list, and NewReportServer and
		/// DelReportServer edit single entries.
		/// </summary>
		SortedList          _lstReportElements=new SortedList();
		
        /// <summary>
		/// Constructeur par défaut.
		/// </summary>
		public ReportScopePane(Config pConfig) 
        {
			// The text helper and trace are taken from the configuration, so a null Config makes
			// construction throw.
			_cfgConfig			= pConfig;
			_txtHelper			= ResourceHelper.GetText(_cfgConfig);
			_traceHelper		= pConfig.MODULETRACE;
		}
	

        #region properties
        /// <summary>
		/// Permet d'accéder à la proprieté du module associé à la liste de type "CConsoleModule.ModuleReportServer"
		/// </summary>
		public override IModule Module 
		{
			get 
			{ 
				return base.Module; 
			}
			set 
			{
				// The base property is set before InitMenu because InitMenu writes the menu and
				// toolbars into ModuleReportServer and reads the module text, so it needs the new
				// module already in place.
				base.Module = value;
				InitMenu();
			}
		}
		/// <summary>
		/// Cette méthode permet d'accéder à la proprieté Module sous forme de CConsoleModule.ModuleReportServer
		/// </summary>
		public ModuleReportServer ModuleReportServer 
		{
			get 
			{ 
				// The cast throws InvalidCastException when the module is another IModule type;
				// the setter goes through Module, so it also rebuilds the menus.
				return (ModuleReportServer)Module; 
			}
			set 
			{
				Module = value; 
			}
		}

		/// <summary>
		/// Set through the public setter; InitMenu and PrintServerAlreadyOpened check it for null,
		/// while the other handlers call it directly.
		/// </summary>
		public ReportCtrl ReportCtrl { get; set; }
        #endregion

        #region InitMenu()
        /// <summary>
        /// element de menu
        /// </summary>
        public void InitMenu()
		{
            // New buttons and menu entries are built on each call and the module and scope
            // toolbars are replaced, so the Redrawing handlers attached below belong to fresh
            // objects. The add and delete buttons exist twice, the "16" icon variants going to the
            // scope toolbar and the "32" variants to the module toolbar.
            CToolBarButton tbbAddReportServer	= new CToolBarButton(
				(Icon)ResourceHelper.GetResource(
					ResourceTypes.ICON, "report16new.ico", _cfgConfig),
				new EventHandler(NewReportServer))
			{
				ToolTipText				= _txtHelper.GetText("tipAddReport"),
				Text					= _txtHelper.GetText("btnAddReport")
			};
			CToolBarButton tbbDelReportServer = new CToolBarButton(
				(Icon)ResourceHelper.GetResource(
					ResourceTypes.ICON, "report16del.ico", _cfgConfig),
				new EventHandler(DelReportServer))
			{
				ToolTipText				= _txtHelper.GetText("tipDelReport"),
				Text					= _txtHelper.GetText("btnDelReport")
			};

			CToolBarButton tbbAddReportServer32 = new CToolBarButton(
				(Icon)ResourceHelper.GetResource(
					ResourceTypes.ICON, "report32new.ico", _cfgConfig),
				new EventHandler(NewReportServer))
			{
				ToolTipText				= _txtHelper.GetText("tipAddReport"),
				Text					= _txtHelper.GetText("btnAddReport")
			};

			CToolBarButton tbbAddReportServerInstance 		= new CToolBarButton(
				(Icon)ResourceHelper.GetResource(
					ResourceTypes.ICON, "report-instance.ico", _cfgConfig),
				new EventHandler(NewInstanceReportServer))
			{
				ToolTipText				= _txtHelper.GetText("tipAddReportServerInstanceProfile"),
				Text					= _txtHelper.GetText("btnAddReportServerInstanceProfile")
            };

			// Redrawing re-evaluates Enabled every time the button is redrawn, so the state
			// follows _formerSelectedElement and direct mode and not only the value set further
			// down.
			tbbAddReportServerInstance.Redrawing += RedrawNewInstance;

			CToolBarButton tbbDelReportServerInstance 		= new CToolBarButton(
				(Icon)ResourceHelper.GetResource(
					ResourceTypes.ICON, "report-instance-del.ico", _cfgConfig),
				new EventHandler(RemoveInstanceReportServer))
			{
				ToolTipText				= _txtHelper.GetText("btnRemoveReportServerInstanceProfile"),
				Text					= _txtHelper.GetText("btnRemoveReportServerInstanceProfile")
            };

			tbbDelReportServerInstance.Redrawing += RedrawRemoveInstance;

            CToolBarButton tbbDelReportServer32 = new CToolBarButton(
				(Icon)ResourceHelper.GetResource(
					ResourceTypes.ICON, "report32del.ico", _cfgConfig),
				new EventHandler(DelReportServer))
			{
				ToolTipText				= _txtHelper.GetText("tipDelReport"),
				Text					= _txtHelper.GetText("btnDelReport")
			};
			// One separator instance is placed several times in the same toolbar array; menuSep is
			// reused the same way in the menu.
			CToolBarButton tbSep				= new CToolBarButton
			{
				Separator				= true
			};

			CToolBarButton tbbRefreshReport  	= new CToolBarButton(
				(Icon)ResourceHelper.GetResource(
					ResourceTypes.ICON, "refresh16.ico", _cfgConfig),
				new EventHandler(RefreshReportServer))
			{
				Text					= "Reload PrintServer componant",
				ToolTipText				= _txtHelper.GetText("tipRefreshReport")
			};
			CToolBarButton tbbHelp  			= new CToolBarButton(
				(Icon)ResourceHelper.GetResource(
					ResourceTypes.ICON, "help16.ico", _cfgConfig),
				new EventHandler(HelpReportServer))
			{
				ToolTipText				= _txtHelper.GetText("tipHelpReport")
			};

			CMenuEntry menuNew					= new CMenuEntry(
				_txtHelper.GetText("mnuNewReport"),
				(Icon)ResourceHelper.GetResource(
					ResourceTypes.ICON, "report16new.ico", _cfgConfig),
				new EventHandler(NewReportServer)); 
			CMenuEntry menuDelete				= new CMenuEntry(
				_txtHelper.GetText("mnuSupprReport"),
				(Icon)ResourceHelper.GetResource(
					ResourceTypes.ICON, "report16del.ico", _cfgConfig),
				new EventHandler(DelReportServer)); 
			CMenuEntry menuSep					= new CMenuEntry 
			{
				Separator				= true
			};
			CMenuEntry menuRefresh				= new CMenuEntry(
				_txtHelper.GetText("mnuRefreshReport"),
				(Icon)ResourceHelper.GetResource(
					ResourceTypes.ICON, "refresh16.ico", _cfgConfig),
				new EventHandler(RefreshReportServer)); 
			// Parent entry titled with the module text; its children are replaced below depending
			// on whether an element is selected.
			CMenuEntry menu						= new CMenuEntry(
				_module.ModuleText, 
				new IMenuEntry[] {menuNew, menuDelete, menuSep, menuRefresh});

			// With a selection the module toolbar gets the configuration, services and folders
			// buttons; without one it gets refresh and help instead, and both instance buttons are
			// disabled.
			if(GetSelectedElement() != null)
			{
				CMenuEntry	menuReportServer 			= new CMenuEntry(
					_txtHelper.GetText("mnuAffReportServer"),
					(Icon)ResourceHelper.GetResource(
						ResourceTypes.ICON, "report32.ico", _cfgConfig),
					new EventHandler(MenuReportServer_Clicked)); 
				CToolBarButton tbbReportServer		= new CToolBarButton(
					(Icon)ResourceHelper.GetResource(
						ResourceTypes.ICON, "report32.ico", _cfgConfig),
					new EventHandler(MenuReportServer_Clicked))
				{
					ToolTipText				= _txtHelper.GetText("tbcConfig"),
					Text					= _txtHelper.GetText("btnConfig")
				};
				CMenuEntry	menuServices 			= new CMenuEntry(
					_txtHelper.GetText("mnuAffReportServerServices"),
					(Icon)ResourceHelper.GetResource(
						ResourceTypes.ICON, "services16.ico", _cfgConfig),
					new EventHandler(MenuServices_Clicked)); 
				CToolBarButton tbbServices		    = new CToolBarButton(
					(Icon)ResourceHelper.GetResource(
						ResourceTypes.ICON, "services32.ico", _cfgConfig),
					new EventHandler(MenuServices_Clicked))
				{
					ToolTipText				= _txtHelper.GetText("tbcAdminSvc"),
					Text					= _txtHelper.GetText("btnAdmin")
				};
				CMenuEntry	menuFolders 			= new CMenuEntry(
					_txtHelper.GetText("mnuAffReportServerFolders"),
					(Icon)ResourceHelper.GetResource(
						ResourceTypes.ICON, "pub16.ico", _cfgConfig),
					new EventHandler(MenuFolders_Clicked)); 
				CToolBarButton tbbFolders		   = new CToolBarButton(
					(Icon)ResourceHelper.GetResource(
						ResourceTypes.ICON, "pub32.ico", _cfgConfig),
					new EventHandler(MenuFolders_Clicked))
				{
					ToolTipText				= _txtHelper.GetText("mnuAffReportServerFolders"),
					Text					= _txtHelper.GetText("mnuAffReportServerFolders")
				};

                // The instance buttons follow the direct mode of the XML found for the selection;
                // when ReportCtrl is null or no XML is found within two levels, their Enabled
                // state is left as constructed.
                if (ReportCtrl != null && GetReportDocument(SelectedElement) is XmlDocument doc)
                {
                    bool printDirect = ReportCtrl.IsPrintDirectMode(doc);
                    tbbAddReportServerInstance.Enabled = printDirect;
                    tbbDelReportServerInstance.Enabled = printDirect;
                }

                menu.Childs = new IMenuEntry[] {menuNew, menuDelete, menuSep, menuReportServer, menuServices, menuFolders, menuSep, menuRefresh};
				ModuleReportServer.ModuleToolBar = new CToolBarButton[]{
					tbbAddReportServer32, tbbDelReportServer32, tbbAddReportServerInstance, tbbDelReportServerInstance, 
					tbSep, tbbReportServer, tbbServices, tbbFolders
				};
				// ActionToolBar points at the same array as ModuleToolBar in both branches;
				// RedrawTreeView later reads the Pushed state from ModuleToolBar.
				ActionToolBar = ModuleReportServer.ModuleToolBar;
			}
			else 
			{
				tbbAddReportServerInstance.Enabled = false;
				tbbDelReportServerInstance.Enabled = false;

                menu.Childs = new IMenuEntry[] {menuNew, menuDelete, menuSep, menuRefresh};
				ModuleReportServer.ModuleToolBar = new CToolBarButton[]{
					tbbAddReportServer32, tbbDelReportServer32,
					tbSep, tbbRefreshReport,
					tbSep, 
					tbbHelp
				};
				ActionToolBar = ModuleReportServer.ModuleToolBar;
			}
			// The scope toolbar always gets the same eight entries whatever the selection; only
			// the Enabled state of the two instance buttons differs between the branches.
			this.ScopeSmallToolBar = new CToolBarButton[]{
						tbbAddReportServer, 
						tbbDelReportServer,
						tbbAddReportServerInstance,
						tbbDelReportServerInstance,
						tbSep,
						tbbRefreshReport,
						tbSep, 
						tbbHelp
					};
			// The module menu always holds just the one parent entry built above.
			ModuleReportServer.ModuleMenu = new CMenuEntry[]{menu};
		}
        #endregion

        #region Gestion profiles
        /// <summary>
        /// new instance of publication always in current profile
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void NewInstanceReportServer(object sender, System.EventArgs e)
        {
            // The dialog helper receives this pane; the server XML comes from the selected element
            // or the nearest ancestor that carries it.
            ReportCommonUI sealReport = new ReportCommonUI(_cfgConfig, this);
            XmlDocument xmlOldReport = GetReportDocument(SelectedElement);
            // Profiles are created only on servers in direct mode, so this check comes before any
            // dialog; otherwise a message is shown and nothing changes.
            if(!ReportCtrl.IsPrintDirectMode(xmlOldReport))
            {
                MessageBox.Show("The minimal version of X3 PrintServer must be >= 2.23");
                return;
            }

            // A null or empty id means no profile was created, and the tree is left as it is.
            string newProfileId = sealReport.NewInstanceReportServer(xmlOldReport);
            if (!string.IsNullOrEmpty(newProfileId))
            {
                // Clearing _formerSelectedElement makes the next SelectItem treat the server as
                // newly opened. The reload is forced so the cached getadxsols reply is replaced
                // and the new profile shows, and since a profile id is passed, LoadReportServer
                // also opens the server panel on it.
                _formerSelectedElement = null;
                _profileId = newProfileId;
                ReportCtrl.ProfileId = newProfileId;
                LoadReportServer(xmlOldReport, newProfileId, true);
            }
        }

        public void RemoveInstanceReportServer(object sender, System.EventArgs e)
        {
            // Only profile elements built by BuildMultiProfiles and ListEmptyProfiles carry a
            // string Tag; server, solution and folder elements carry XML, so selecting one of
            // those ends at the message below.
            IModuleScopeElement oElement = GetSelectedElement();

            string profile = oElement.Tag as string;
            XmlDocument xmlOldReport = GetReportDocument(oElement);

            if (string.IsNullOrEmpty(profile) || xmlOldReport == null)
            {
                MessageBox.Show("Please, select the profile to delete");
                return;
            }

            if(!ReportCtrl.IsPrintDirectMode(xmlOldReport))
            {
                MessageBox.Show("The minimal version of X3 PrintServer must be >= 2.23");
                return;
            }

            // The publication name attribute must exist or this throws; the server address is read
            // again below as addr for the request.
            string publicationName = xmlOldReport.DocumentElement.Attributes["name"].Value;
            string serverName	    = xmlOldReport.DocumentElement.SelectSingleNode("./servername")?.InnerText;
            
            // The DEFAULT profile can't be removed; the comparison is case-sensitive.
            if (profile == "DEFAULT")
            {
                MessageBox.Show(_txtHelper.GetText("lblCannotDeleteDefaultProfile", profile));
                return;
            }

            DialogResult result = MessageBox.Show(_txtHelper.GetText("lblConfirmDeletePrintServerProfile", profile, serverName), "Profile " + profile, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if(result == DialogResult.Yes || result == DialogResult.OK)
            {
                string addr = xmlOldReport.DocumentElement.SelectSingleNode("./servername")?.InnerText;
                // After the steps below the request holds, under data, a solutions element filled
                // with the cached solutions and a components/component element holding the report
                // name, the server address and the profile id.
                XmlDocument xmlRequest = new XmlDocument();
                xmlRequest.LoadXml("<x3webadmin><request id=\"removeprofile\"><data><solutions/></data></request></x3webadmin>");
                XmlNode root = xmlRequest.SelectSingleNode("/x3webadmin/request/data");

                XmlNode container = xmlRequest.CreateElement("components");
                // AppendChild returns the appended node, so root walks down from data to
                // components and then to component, and the three values are appended to
                // component.
                root = root.AppendChild(container);

                container = xmlRequest.CreateElement("component");
                root = root.AppendChild(container);

                XmlNode publication = xmlRequest.CreateElement("component.report.name");
                publication.InnerText = publicationName;
                root.AppendChild(publication);

                publication = xmlRequest.CreateElement("component.report.servername");
                publication.InnerText = addr;
                root.AppendChild(publication);

                publication = xmlRequest.CreateElement("report.service.adxsolsprof");
                publication.InnerText = profile;
                root.AppendChild(publication);

                // SelectNodes returns an empty list, not null, when the server XML has no cached
                // getadxsols reply; solutions then stays empty.
                root = xmlRequest.SelectSingleNode("/x3webadmin/request/data/solutions");

                XmlNodeList nodeList = xmlOldReport.DocumentElement.SelectNodes("./getadxsols/x3webadmin/reply/data/solutions/solution");
                if (root != null && nodeList != null)
                {
                    foreach (XmlNode node in nodeList)
                    {
                        // ImportNode with deep set to true copies each solution and its whole
                        // subtree into the request document, since a node can't be appended to a
                        // document it doesn't belong to.
                        root.AppendChild(xmlRequest.ImportNode(node, true));
                    }
                }

                // The progress dialog runs the configurator with the "removeprofile" action
                // modally; the lines after it run once the dialog closes, whatever the outcome.
                new AdxFrmProgress(new ReportConfigurator(xmlOldReport, "removeprofile", xmlRequest, null, ReportCtrl, _cfgConfig), _cfgConfig)
                {
                    FormTitle = _txtHelper.GetText("titReportDeconfProgress")
                }.ShowDialog();

                // force reload report server ui
                _formerSelectedElement = null;
                // After removal the view falls back to DEFAULT and forces a reload, which also
                // reopens the server panel on DEFAULT because a profile id is passed.
                _profileId = "DEFAULT";
                ReportCtrl.ProfileId = "DEFAULT";
                LoadReportServer(GetReportDocument(SelectedElement), "DEFAULT", true);
            }
        }
        #endregion


        #region Get data
        /// <summary>
        /// ce nom doit contenir le chemin d'accés au serveur proprement dit, 
        /// avec le nom de machine ET le port.
        /// </summary>
        public void CreateElements() 
		{ 
			IModuleScopeElement	oElement		= GetSelectedElement();
			// The module list maps each server name to its server XML; each entry becomes one
			// top-level element.
			SortedList			slPublications	= ((ModuleReportServer)_module).GetReportServerList();
			List<CModuleScopeElement>	lstElements		= new List<CModuleScopeElement>();
			SortedList			slElems			= new SortedList();

			foreach(DictionaryEntry kvp in slPublications) 
			{
				XmlDocument	xmlPub				= (XmlDocument)kvp.Value;
				XmlElement	xmlElem				= xmlPub.DocumentElement;
				string		strName				= xmlElem.Attributes["name"].InnerText;
				// The label and servername nodes are required: SelectSingleNode returns null when
				// one is missing and reading InnerText then throws.
				string		strLabel			= xmlElem.SelectSingleNode("./label").InnerText;
				string		strServerName		= xmlElem.SelectSingleNode("./servername").InnerText;

				// The stored server name is expanded to a full host name except when Config.GDEBUG
				// is set.
				if(!Config.GDEBUG) 
				{		// en DEFAULT (debug) , le nom complet n'est pas écrit en Dur
					strServerName = BeldeLix.Console.Comm.Client.Server.GetFullHostName(strServerName, _cfgConfig);
				}		

				Icon	objIcon		= (Icon)ResourceHelper.GetResource(
					ResourceTypes.ICON, "report16.ico", _cfgConfig);
				// Example: name "R1" with label "Main" gives "Main [ID : R1]"; with an empty label
				// and server "srv" it gives "R1", the motOn text, "srv", then "[ID : R1]".
				string	strToolTip	= "[ID : "+strName+"]";
				if (!string.IsNullOrEmpty(strLabel))
				{
					strToolTip = strLabel+" "+strToolTip;
				}
				else
				{
					strToolTip = strName+" "+_txtHelper.GetText("motOn")+" "+strServerName+ " "+ strToolTip;
				}
				CModuleScopeElement	objInsElem	= new CModuleScopeElement(strToolTip, objIcon);
				objInsElem.Select			+= Elem_Select;
				objInsElem.DoubleClick		+= Elem_DoubleClick;
				// The element gets its own parsed copy of the server XML, so caches later appended
				// to the element's XML (getadxsols, profile status) stay out of the documents in
				// the module list.
				XmlDocument xmlPubCopy = new XmlDocument();
				xmlPubCopy.LoadXml(xmlPub.OuterXml);
				objInsElem.Tag				= xmlPubCopy;
				slElems.Add (strName, objInsElem);

				lstElements.Add(objInsElem);
            }

			_lstReportElements.Clear();
			_lstReportElements = slElems;
			// Elements follow the name order of the module list, since a SortedList is enumerated
			// by key.
			Elements = lstElements.ToArray(); 
		}
		#endregion
		#region Actions sur les fichiers
		/// <summary>
		/// ajoute un nouveau serveur d'impressions
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void NewReportServer(object sender, EventArgs e)
		{
			// The installation dialog is limited to the REPORT family; any result other than OK
			// ends the method with nothing changed.
			AdxFrmInstallation	objNewAdxRepServer			= new AdxFrmInstallation( AdxFrmInstallation.InstallationType.Component, null, ReportCtrl.GetItemComponentDelegate,
															new string[] { "REPORT" }, 
															null, false, true, _cfgConfig);
            if (objNewAdxRepServer.ShowDialog() != DialogResult.OK) { return; }

			IAdxComponent		objAdxRepServer			= (IAdxComponent)objNewAdxRepServer.SelectedObject;
			// An existing name triggers a Yes/No question; No stops here and Yes replaces the
			// entry further down.
			if(((ModuleReportServer)_module).GetReportServerList().Contains(objAdxRepServer.Name) 
				&& MessageBox.Show(_txtHelper.GetText("errReportIdentifiantExist"),_txtHelper.GetText("titImportReport"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) { return; }
			string strPublicationName					= objAdxRepServer.Name;
			string strExitPublicationType					= objAdxRepServer.Family;
			string strLabel								= "";
			string strPublicationPath					= objAdxRepServer.GetStringValue("component.report.path");
			string strComment							= "";
			string strServerName							= BeldeLix.Console.Comm.Client.Server.GetFullHostName(objAdxRepServer.ServerName, _cfgConfig);

			// SecurityElement.Escape turns <, >, &, quotes and apostrophes into entities so names
			// holding them still give well-formed XML. Label and comment start empty, so
			// CreateElements later shows this server in the name-on-server form.
			string strPublicationData		= "<reportserver name=\""+System.Security.SecurityElement.Escape(strPublicationName)+"\" type=\""+System.Security.SecurityElement.Escape(strExitPublicationType)+
				"\"><label>"+System.Security.SecurityElement.Escape(strLabel)+"</label><comment>"+System.Security.SecurityElement.Escape(strComment)+
				"</comment><configpath>"+System.Security.SecurityElement.Escape(strPublicationPath)+
				"</configpath><servername>"+System.Security.SecurityElement.Escape(strServerName)+"</servername></reportserver>";

			XmlDocument	objXmlNewReportServer	= new XmlDocument();
			objXmlNewReportServer.LoadXml(strPublicationData);

			// When a server of the same name is replaced, the config cache and the cached config
			// and getadxsols data of its old XML are cleaned before the entry is dropped.
			XmlDocument xmlOldReport = ((ModuleReportServer)_module).GetReportServerList()[objAdxRepServer.Name] as XmlDocument;
			if (xmlOldReport != null)
			{
				ConfigReadWriteHelper.ResetCache();
				ReportCtrl.CleanXmlCacheConfig(xmlOldReport, new List<string>() { "" });
				ReportCtrl.CleanXmlCacheGetadxsols(xmlOldReport, new List<string>() { "" });
			}

            ((ModuleReportServer)_module).GetReportServerList().Remove(objAdxRepServer.Name);
			((ModuleReportServer)_module).GetReportServerList().Add(objAdxRepServer.Name, objXmlNewReportServer);
			((ModuleReportServer)_module).SaveReports();

			// SortedList.Remove does nothing for a missing key, so removing first lets the Add
			// below succeed both for a new name and for a replaced one; the module list is handled
			// the same way above.
			_lstReportElements.Remove(objAdxRepServer.Name);
			Icon			objIconReportServer			= (Icon)ResourceHelper.GetResource(
				ResourceTypes.ICON, "report16.ico", _cfgConfig);
			// The label is always empty here, so the element text always has the form name, motOn
			// text, server, then "[ID: name]".
			string			strToolTip					= strPublicationName+" "+_txtHelper.GetText("motOn")+" "+strServerName + " [ID: " + objAdxRepServer.Name + "]";
			CModuleScopeElement	objInsElem					= new CModuleScopeElement(
				strToolTip, objIconReportServer);
			objInsElem.Select		+= Elem_Select;
			objInsElem.DoubleClick	+= Elem_DoubleClick;
			XmlDocument xmlServerCopy = new XmlDocument();
			xmlServerCopy.LoadXml(objXmlNewReportServer.OuterXml);
			objInsElem.Tag = xmlServerCopy;
			_lstReportElements.Add(objAdxRepServer.Name, objInsElem);

			// The array is rebuilt from the sorted values, so the new server takes its place in
			// name order.
			CModuleScopeElement[]	paElements	= new CModuleScopeElement[(_lstReportElements.Values).Count];
			(_lstReportElements.Values).CopyTo((Array)paElements, 0);
			Elements						 = paElements;

			// The new element is selected and opened as on a double-click: SelectItem locks the
			// server and loads the configuration pane, asking first if the console holds unsaved
			// changes.
			SelectedElement = objInsElem;
			Elem_DoubleClicked(objInsElem);
		}
        /// <summary>
        /// supprime un serveur d'impressions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DelReportServer(object sender, EventArgs e)
		{
			// Nothing happens without a selection.
			IModuleScopeElement	selElem	= GetSelectedElement();
			string		strName	= string.Empty;
            string      strServerName = string.Empty;
            if (selElem == null) { return; }

			// The name and server are read only after SetModulePanel(null) has cleared the module
			// panel; an element whose Tag isn't server XML, such as a profile, stops here.
			if (_console.SetModulePanel(null))
			{
				XmlDocument xmlRepServer = selElem.Tag as XmlDocument;
				if (xmlRepServer != null)
				{
					strName = xmlRepServer.DocumentElement.Attributes["name"].InnerText;
                    strServerName = xmlRepServer.DocumentElement.SelectSingleNode("./servername")?.InnerText;
                }
				else 
				{
					return;
				}
			}

			// Cancel leaves everything in place; OK removes the server from the module list, saves
			// it and drops its element.
			if (MessageBox.Show(_txtHelper.GetText("askRemovePrintServer") + "\r\n" + strName + ": " + strServerName, strName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel) { return; }
			((ModuleReportServer)_module).GetReportServerList().Remove(strName);
			((ModuleReportServer)_module).SaveReports();
            
            _lstReportElements.Remove(strName);

			CModuleScopeElement[]	paElements	= new CModuleScopeElement[(_lstReportElements.Values).Count];
			(_lstReportElements.Values).CopyTo((Array)paElements, 0);
			// The selection is cleared before Elements is replaced so that no removed element
			// stays selected.
			SelectedElement					 = null;
			Elements						 = paElements;
		}

		/// <summary>
		/// liste les dossiers du serveur d'impressions
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void RefreshReportServer(object sender, EventArgs e)
		{
            // The config cache is reset first, then the module reloads its list from its store,
            // the elements are rebuilt from it, and the pane of the pushed toolbar button is
            // reloaded.
            ConfigReadWriteHelper.ResetCache();

            ((ModuleReportServer)_module).LoadReports();
			CreateElements();
			RedrawTreeView();
		}

		private void RedrawTreeView()
		{
			// No selection means no pane to reload.
			if (SelectedElement == null)
			{
				return;
			}

			XmlDocument xmlReportServer = GetSelectedElement().Tag as XmlDocument;
			if (xmlReportServer == null)
			{
				return; 
			}
			// The selected server's cached config and getadxsols data are cleaned so the pane
			// loaded below reads fresh data.
			ReportCtrl.CleanXmlCacheConfig(xmlReportServer, new List<string>() { "" });
			ReportCtrl.CleanXmlCacheGetadxsols(xmlReportServer, new List<string>() { "" });
			// Buttons are told apart by their localized Text, which InitMenu sets to btnConfig,
			// btnAdmin and mnuAffReportServerFolders; each pushed one reloads its pane with the
			// current _profileId.
			foreach (IToolBarButton btn in ((ModuleReportServer)_module).ModuleToolBar)
			{
				if (btn.Pushed)
				{
					if (btn.Text == _txtHelper.GetText("btnConfig"))
					{
                        ReportCtrl.LoadReportServerResultPane(xmlReportServer, _profileId);
					}
					else if(btn.Text == _txtHelper.GetText("btnAdmin"))
					{
						ReportCtrl.LoadServicesResultPane(xmlReportServer, _profileId);
					}
					else if(btn.Text == _txtHelper.GetText("mnuAffReportServerFolders"))
					{
						ReportCtrl.LoadFoldersResultPane(xmlReportServer, _profileId);
					}
				}
			}
		}

		/// <summary>
		/// ouvre l'aide en ligne
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void HelpReportServer(object sender, EventArgs e)
		{
			((HelpObject)ResourceHelper.GetResource(
				ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig))?.ShowHelpTopic(new Button(), "CONSOLE/SRVEDIT.htm");
		}
		#endregion
		#region Gestion des menus
		/// <summary>
		/// Pane numbers passed to SelectItem: 0 opens configuration, 1 folders, 2 services.
		/// </summary>
		private void MenuReportServer_Clicked(object sender, EventArgs e)
		{
			IModuleScopeElement oElement = GetSelectedElement();
			if(oElement != null) { SelectItem(oElement, 0); }
		}

        //Methode determinant l'activation du bouton new instance
        private IModuleScopeElement _formerSelectedElement;
        /// <summary>
        /// Both instance buttons share PrintServerAlreadyOpened as their Redrawing handler.
        /// </summary>
        public void RedrawNewInstance(object sender, EventArgs e)
        {
            PrintServerAlreadyOpened(sender);
        }

        public void RedrawRemoveInstance(object sender, EventArgs e)
        {
            PrintServerAlreadyOpened(sender);
        }

        /// <summary>
        /// Used for both instance buttons despite the variable name. A button is enabled only while
        /// a server is held and, when ReportCtrl and server XML are both available, only when that
        /// server is in direct mode. Senders that aren't CToolBarButton are ignored.
        /// </summary>
        private void PrintServerAlreadyOpened(object sender)
        {
            CToolBarButton tbbDelReportServerInstance = sender as CToolBarButton;
            if (tbbDelReportServerInstance == null)
            {
                return;
            }

            // _formerSelectedElement is the element whose server SelectItem last locked and
            // opened; null means none is held. CheckServerLock, NewInstanceReportServer and
            // RemoveInstanceReportServer clear it so the next SelectItem opens the server afresh.
            tbbDelReportServerInstance.Enabled = _formerSelectedElement != null;
            if (_formerSelectedElement == null)
            {
                tbbDelReportServerInstance.Enabled = false;
                return;
            }

            XmlDocument xmlReport = GetReportDocument(SelectedElement);
            if (ReportCtrl != null && xmlReport != null)
            {
                bool printDirect = ReportCtrl.IsPrintDirectMode(xmlReport);
                tbbDelReportServerInstance.Enabled = printDirect;
            }

        }

        private void CheckServerLock(XmlDocument xmlOldReport)
        {
            IServer   oServer;

            // Releases the admin lock on the given server. Success shows only as
            // _formerSelectedElement becoming null; after a failed connect or unlock, or when
            // LoadServer returns false, it stays set, and SelectItem checks that to abort a
            // switch.
            oServer = ServerProvider.GetServer(xmlOldReport.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
            if (ReportCtrl.LoadServer(oServer, _cfgConfig))
            {
                _console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgCommandLaunchUnLock"));

                using (ISadFsq objSadfsq = ClientBuilder.NewSadfsq(oServer, _cfgConfig))
                {
                    // Connect returns CST_RESPONSE_OK on success; any other string is error text
                    // shown to the user.
                    string UNLOCKresult = objSadfsq.Connect();
                    if (UNLOCKresult != AdxServer.CST_RESPONSE_OK)
                    {
                        _console.FastDialog.CloseAlert();
                        Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
                        MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + UNLOCKresult, _txtHelper.GetText("msgRecupPub"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return;
                    }

                    // The unlock reply follows the same convention as Connect.
                    UNLOCKresult = ReportCtrl.AdxAdminUnLock(xmlOldReport, objSadfsq);
                    if (UNLOCKresult != AdxServer.CST_RESPONSE_OK) 
                    {
                        _console.FastDialog.CloseAlert();
                        Console.SetStatusText(_txtHelper.GetText("msgCommandLaunchUnLock"));
                        MessageBox.Show(UNLOCKresult, _txtHelper.GetText("msgCommandLaunchUnLock"), MessageBoxButtons.OK, MessageBoxIcon.Error);                        
                        return;
                    }
                    _formerSelectedElement = null;
                }
            }
        }

        private void MenuServices_Clicked(object sender, EventArgs e)
		{
			IModuleScopeElement oElement = GetSelectedElement();
			if(oElement != null) { SelectItem(oElement, 2); }
		}

        private bool LockXml(bool newlock, IModuleScopeElement pElem, XmlDocument xmlReport, string strId, string strOldId) 
		{
			bool		lockOK		= false;
            IServer     oServer;

			// Returns true only when the connection succeeded and the lock was either taken or not
			// needed; false when LoadServer fails, the connect fails or the lock is refused.
			// newlock only decides whether the info alert is shown.
			oServer = ServerProvider.GetServer(xmlReport.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
			if (ReportCtrl.LoadServer(oServer, _cfgConfig))
			{
				if (newlock)
				{
					_console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgCommandLaunchLock"));
				}

				using (ISadFsq objSadfsq = ClientBuilder.NewSadfsq(oServer, _cfgConfig))
				{
					string LOCKresult = objSadfsq.Connect();
					if (LOCKresult != AdxServer.CST_RESPONSE_OK)
					{
						_console.FastDialog.CloseAlert();
						Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
						MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + LOCKresult, _txtHelper.GetText("msgRecupPub"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						
						return false;
					}
            
                    // Equal ids mean this server is already held from an earlier selection, so no
                    // lock request is sent. Example: opening server A passes ("A", "") and locks;
                    // a folder under A then passes ("A", "A") and skips the request.
                    if (strId != strOldId) 
                    {
                        LOCKresult = ReportCtrl.AdxAdminLock(xmlReport, objSadfsq);
					}
					else 
					{
						LOCKresult = AdxServer.CST_RESPONSE_OK;
					}

					if (LOCKresult != AdxServer.CST_RESPONSE_OK) 
					{
						_console.FastDialog.CloseAlert();
						Console.SetStatusText(_txtHelper.GetText("msgCommandLaunchLock"));
						MessageBox.Show(LOCKresult, _txtHelper.GetText("msgCommandLaunchLock"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false; 
					}
					// The alert is closed on success as well, whether or not newlock opened it.
					_console.FastDialog.CloseAlert();
					lockOK = true;
				}
			}
			return lockOK;
		}

		private void MenuFolders_Clicked(object sender, EventArgs e)
		{
			IModuleScopeElement oElement = GetSelectedElement();
			if(oElement != null) { SelectItem(oElement, 1); }
		}

		/// <summary>
		/// mefine les évènements de la liste des publications
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Elem_DoubleClick(object sender, EventArgs e)
		{
			// The cast throws if the sender isn't an IModuleScopeElement; this handler is attached
			// only to scope elements.
			Elem_DoubleClicked((IModuleScopeElement) sender);
		}

		private void Elem_DoubleClicked(IModuleScopeElement pElem) { SelectItem(pElem, 0); }

        /// <summary>
        /// Looks for server XML in the Tag of the element, then its parent, then its grandparent,
        /// stopping at the first found. Profile elements (string Tag) resolve through their parent
        /// server element; server, solution and folder elements carry the XML themselves. Returns
        /// null for a null element or when none is found within two levels.
        /// </summary>
        private XmlDocument GetReportDocument(IModuleScopeElement pElem)
        {
            if (pElem == null) { return null; }

            XmlDocument xmlReportServer = null;

            if (pElem.Tag is XmlDocument document)
            {
                xmlReportServer = document;
            }

            if (xmlReportServer == null)
            {
                xmlReportServer = pElem.Parent?.Tag as XmlDocument;
            }

            if (xmlReportServer == null)
            {
                xmlReportServer = pElem.Parent?.Parent?.Tag as XmlDocument;
            }

            return xmlReportServer;
        }

        /// <summary>
        /// Opens a pane for an element: confirms unsaved changes, switches the profile, releases
        /// the lock on the previously held server if another one is chosen, locks the new one and
        /// loads the pane chosen by its number.
        /// </summary>
        private void SelectItem(IModuleScopeElement pElem, int pane)
        {
            //Confirmation ?
            if (_console.HasBeenModified &&
                MessageBox.Show(_txtHelper.GetText("msgConfirmAsk"), _txtHelper.GetText("titConfirmAsk"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            { return; }


            // isfirst : to know if it 's the first time this report server has been selected
            // _formerSelectedElement can be reset, if a profile needs to be revalidated
            bool isfirst = false;

            // Profile elements carry their id as a string Tag; any other element means DEFAULT.
            // The controller and _profileId change before any locking, so they keep the new value
            // even when the switch is aborted below.
            string profile = "DEFAULT";
            if (pElem.Tag is string str)
            {
                profile = str;
            }

            ReportCtrl.ProfileId = profile;
            _profileId = profile;

            // GetReportDocument must find server XML for the element, and it must have a name
            // attribute, or this throws.
            XmlDocument xmlReportServer = GetReportDocument(pElem);
            string newIdName = xmlReportServer.DocumentElement.Attributes["name"].InnerText;

            // Check server lock and try to lock this newlly selected server
            XmlDocument xmlOldReport = null;
            string oldIdName = "";

            if (_formerSelectedElement != null)
            {
                xmlOldReport = GetReportDocument(_formerSelectedElement);
                oldIdName = xmlOldReport.DocumentElement.Attributes["name"].InnerText;
            }
            else
            {
                isfirst = true;
            }

            // Switching to another server releases the old lock first. If _formerSelectedElement
            // is still set afterwards the unlock failed, and the method stops with nothing locked
            // or loaded for the new server.
            if (!string.IsNullOrEmpty(oldIdName) && oldIdName != newIdName)
            {
                isfirst = true;
                CheckServerLock(xmlOldReport);
                if (_formerSelectedElement != null) { return; }
            }

            // Trace: the first open of A has no former element, so isfirst is true and
            // LockXml(true, ..., "A", "") locks A. A folder of A then gives old "A" equal to new,
            // no unlock, and no lock request. Opening B then unlocks A, which clears the former
            // element, and locks B.
            if (!string.IsNullOrEmpty(newIdName) && LockXml(isfirst, pElem, xmlReportServer, newIdName, oldIdName))
            {
                IModuleScopeElement selectedElement = GetSelectedElement();

                // The pane document comes from the current selection's Tag when it is XML; when
                // the selection is a profile element or absent, the XML found for pElem is used.
                XmlDocument xmlNewReport = (selectedElement?.Tag as XmlDocument) ?? xmlReportServer;

                if (!(selectedElement?.Tag is XmlDocument) || selectedElement.Tag is string)
                {
                    profile = selectedElement?.Tag as string;
                    xmlNewReport = xmlReportServer;
                }



                if (xmlNewReport != null)
                {
                    // Each pane is loaded with the _profileId set above, so choosing a profile
                    // element shows that profile's data.
                    switch (pane)
                    {
                        // chemin des dossiers
                        case 1:
                            ReportCtrl.LoadFoldersResultPane(xmlNewReport, _profileId);
                            break;
                        // services et chemin des dossiers associés
                        case 2:
                            ReportCtrl.LoadServicesResultPane(xmlNewReport, _profileId);
                            break;
                        // config
                        default:
                            ReportCtrl.LoadReportServerResultPane(xmlNewReport, _profileId);
                            break;
                    }

                }

                // Stored only after a successful lock; if the lock fails after the old server was
                // released, it stays null and the next selection is again treated as a first open.
                _formerSelectedElement = pElem;
            }
		}

        private void ProfileDoubleClick(object sender, EventArgs e)
        {
            IModuleScopeElement oElement = sender as IModuleScopeElement;
            string profileid = oElement.Tag as string;
            // Only a profile other than the current one is opened, in the configuration pane;
            // double-clicking the current profile does nothing.
            if (!string.IsNullOrEmpty(profileid) && profileid != _profileId)
            {
                SelectItem(oElement, 0);
            }
        }

        /// <summary>
        /// Gere les évènements de sélection dans la liste de l'interface
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Elem_Select(object sender, CancelEventArgs e) 
		{
			// Selecting only records the element and rebuilds the menus for it; locking and pane
			// loading happen in SelectItem.
			Elem_Selectionned((IModuleScopeElement) sender); 
		}

		private void Elem_Selectionned(IModuleScopeElement pElem) 
		{ 
		    SelectedElement = pElem;
			InitMenu();
		} 
		/// <summary>
		/// Affiche les détails du dossier
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ElemFold_DoubleClick(object sender, EventArgs e)
		{
			ElemFold_DoubleClicked((IModuleScopeElement) sender);
		}

		/// <summary>
		/// Solution and folder elements open the folders pane on double-click.
		/// </summary>
		private void ElemFold_DoubleClicked(IModuleScopeElement pElem) { SelectItem(pElem, 1); }

		/// <summary>
		/// sélectionne le dossier
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ElemFold_Select(object sender, CancelEventArgs e) 
		{
			ElemFold_Selectionned((IModuleScopeElement) sender); 
		} 

		private void ElemFold_Selectionned(IModuleScopeElement pElem) 
		{ 
			SelectedElement = pElem;
			// Same as Elem_Selectionned: the menus and toolbars are rebuilt for the folder or
			// solution just selected.
			InitMenu();
		}
		#endregion 

		#region Récupération des données
		private bool ServerAlreadyLoaded(XmlDocument pxmlReportServer)
		{
			XmlDocument xmlDocument = GetReportDocument(_formerSelectedElement);

			// Equals on an XmlDocument compares references, so only the very XML instance of the
			// held element counts as already loaded; an identical copy does not.
			return xmlDocument != null && xmlDocument.Equals(pxmlReportServer);
		}
		#endregion

		/// <summary>
		/// charge la liste des dossiers d'un serveur d'impressions
		/// </summary>
		/// <param name="pxmlReportServer"></param>
		public bool LoadReportServer(XmlDocument pxmlReportServer) 
		{
            // Without a profile or a forced reload, a cached reply is reused and no server panel
            // is opened.
            return LoadReportServer(pxmlReportServer, null, false);
		}

        /// <summary>
        /// charge un serveur d'impressions et construit l'arborescence de ses solutions
        /// </summary>
        /// <param name="pxmlReportServer"></param>
        /// <param name="selectProfileId"></param>
        /// <param name="forceReload"></param>
        /// <returns></returns>
        public bool LoadReportServer(XmlDocument pxmlReportServer, string selectProfileId, bool forceReload)
        {
            // Chargement de la Config XML 
            if (forceReload || !ServerAlreadyLoaded(pxmlReportServer))
            {
                // The controller load is skipped when this same XML instance is already held and
                // no reload is forced; a false result ends the method with false.
                if (!ReportCtrl.LoadReportServer(pxmlReportServer))
                {
                    return false;
                }
            }

            try
            {
                // The server address here is read from module/component.report.servername inside
                // the XML, not from the top-level servername node that CreateElements reads;
                // SelectedIdName takes the module node's name attribute.
                IServer oServer = ServerProvider.GetServer(pxmlReportServer.DocumentElement.SelectSingleNode("./module/component.report.servername").InnerText, _cfgConfig);
                ((ModuleReportServer)_module).SelectedIdName = pxmlReportServer.DocumentElement.SelectSingleNode("module").Attributes["name"].InnerText;                

                // Connection au serveur  
                if (ReportCtrl.LoadServer(oServer, _cfgConfig))
                {
                    using (ISadFsq objSadfsq = ClientBuilder.NewSadfsq(oServer, _cfgConfig))
                    {
                        // A failed connection shows the error and returns false before the info
                        // alert is opened.
                        string result = objSadfsq.Connect();
                        if (result != AdxServer.CST_RESPONSE_OK)
                        {
                            Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
                            MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + result, _txtHelper.GetText("msgRecupPub"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        this.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgRecupPub"));

                        // on regarde si l'xml de reponse est déjà construit
                        XmlDocument xmlTemp = null;

                        // Without a forced reload an existing getadxsols node is reused: its
                        // x3webadmin child is imported into a new document so BuildLoadReport
                        // reads the same shape as a live reply, and result is set to "OK" as if
                        // one had arrived.
                        if (!forceReload && pxmlReportServer.DocumentElement.SelectSingleNode("./getadxsols") != null)
                        {
                            xmlTemp = new XmlDocument();
                            xmlTemp.AppendChild(xmlTemp.ImportNode(pxmlReportServer.DocumentElement.SelectSingleNode("./getadxsols/x3webadmin"), true));
                            result = "OK";
                        }
                        else if(ReportCtrl.IsPrintDirectMode(pxmlReportServer))
                        {
                            // Direct mode asks through PrintRequestDirectMode and passes the
                            // chosen profile; other servers use the controller's admin request.
                            // Both fill xmlTemp and return "OK" on success, anything else being
                            // error text.
                            PrintRequestDirectMode printRequestDirectMode = new PrintRequestDirectMode(pxmlReportServer, objSadfsq, _cfgConfig,  _traceHelper);
                            result = printRequestDirectMode.GetReply(PrintRequestDirectMode.ActionEnum.GetAdxSols, ReportCtrl.GetXmlRequest(pxmlReportServer, "getadxsols"), out xmlTemp, selectProfileId, true);
                        }
                        else
                        {
                            result = ReportCtrl.AdxAdminRequest(pxmlReportServer, objSadfsq, ReportCtrl.GetXmlRequest(pxmlReportServer, "getadxsols"), out xmlTemp);
                        }

                        // For example when server is stopped, result is an error XML
                        if (result == "OK")
                        {
                            // A successful reply rebuilds the tree; a chosen profile then also
                            // opens the server panel for it.
                            BuildLoadReport(pxmlReportServer, selectProfileId, xmlTemp, forceReload);

                            if (!String.IsNullOrEmpty(selectProfileId))
                            {
                                // The getrepository node, if present, is removed from the server
                                // XML before a new ReportServerPanel is built on it.
                                XmlNode repositoryds = pxmlReportServer.DocumentElement.SelectSingleNode("./getrepository");
                                if (repositoryds != null)
                                {
                                    pxmlReportServer.DocumentElement.RemoveChild(repositoryds);
                                }

                                _console.SetModulePanel(new ReportServerPanel((ModuleReportServer)_module, pxmlReportServer, selectProfileId, _cfgConfig));
                            }

                        }
                        else
                        {
                            this.Console.FastDialog.CloseAlert();
                            MessageBox.Show(_txtHelper.GetText("errLoadPubs") + Config.LocalPlatformBr + result, _txtHelper.GetText("errCommandLaunch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        // The alert is closed here on both branches, so the error branch closes it
                        // twice.
                        this.Console.FastDialog.CloseAlert();
                    }
                }
            }
            catch (Exception objErr)
            {
                // Any exception from connecting, requesting or building is written to the debug
                // trace and the method returns true, as it also does when LoadServer returns false
                // or the reply isn't "OK"; only a failed controller load or a failed connect
                // return false.
                _traceHelper.Debug(objErr.Message);
            }
            return true;
        }

        private void BuildLoadReport(XmlDocument pxmlReportServer, string selectProfileId, XmlDocument xmlReply, bool forceReload)
        {
            // The reply is stored in the server XML before elements are built, so later unforced
            // loads can reuse it.
            CleanReportCache(pxmlReportServer, selectProfileId, xmlReply, forceReload);
            
            Dictionary<string, List<CModuleScopeElement>> listByProfil = new Dictionary<string, List<CModuleScopeElement>>();

            // reportServerName is the key into _lstReportElements; the matching element must exist
            // there, or setting its children below throws.
            string reportServerName = ReportCtrl.GetModuleXml(pxmlReportServer)?.Attributes["name"]?.InnerText;
            List<CModuleScopeElement>	profilsList = new List<CModuleScopeElement>();
            XmlNodeList					nodeSolutions	= xmlReply.SelectNodes("/x3webadmin/reply/data/solutions/solution");
            CAdxSolutionList			solutionList	= ModulesCommons.ModuleCtrl.getSolutionListDelegate();
            // With no solutions only the direct-mode profile list or the clearing of children
            // below applies.
            if(nodeSolutions.Count > 0) 
			{

				SortedList		lstNodeSolutions	= new SortedList();

				foreach(XmlNode nodeSolution in nodeSolutions) 
				{
					// The info alert is shown again for each solution while the elements are
					// built.
					this.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgRecupPub"));

					// profile can be empty. It defines DEFAULT by convention
					string solutionProfile = nodeSolution.Attributes["profile"]?.InnerText;
					if (string.IsNullOrEmpty(solutionProfile))
					{
						solutionProfile = "DEFAULT"; 
					}

					CModuleScopeElement	objSolutionElem	= this.NodeSolution( 
                        pxmlReportServer, solutionList, nodeSolution, out string solutionId );

					// A solution of the chosen profile becomes the selection; when several belong
					// to it, the last one processed wins.
					if (!string.IsNullOrEmpty(selectProfileId) && selectProfileId == solutionProfile)
					{
						SelectedElement = objSolutionElem;
					}

                    bool sameFolderOnMultipleSolutions;
                    // In direct mode the same solution may appear under several profiles, so
                    // repeats are accepted; otherwise each solution id may appear only once.
                    if (ReportCtrl.IsPrintDirectMode(pxmlReportServer))
                    {
                        sameFolderOnMultipleSolutions = true;
                    }
                    else
                    {
                        sameFolderOnMultipleSolutions = false;
                    }

                    if (!sameFolderOnMultipleSolutions)
                    {
                        // Outside direct mode a second solution with the same id is reported in
                        // the error trace and a message box and left out of the tree.
                        if (!lstNodeSolutions.ContainsKey(solutionId))
                        {
                            lstNodeSolutions.Add(solutionId, objSolutionElem);
                            if (!listByProfil.TryGetValue(solutionProfile, out List<CModuleScopeElement> value))
                            {
                                value = new List<CModuleScopeElement>();
                                listByProfil[solutionProfile] = value;
                            }

                            value.Add(objSolutionElem);
                        }
                        else
                        {
                            string message = string.Format("There something wrong in configuration. {0}Item {1} already exists in Solutions. Cannot add {2} again. {3}PrintServerDirectMode={4}",
                                Config.LocalPlatformBr, solutionId, objSolutionElem.ElementText, Config.LocalPlatformBr, ReportCtrl.IsPrintDirectMode(pxmlReportServer));
                            _traceHelper.Error(message);
                            MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    else
                    {
                        //Same folder can be use for multiple solution
                        if (!lstNodeSolutions.ContainsKey(solutionId))
                        {
                            lstNodeSolutions.Add(solutionId, objSolutionElem);
                        }

                        if (!listByProfil.TryGetValue(solutionProfile, out List<CModuleScopeElement> value))
                        {
                            value = new List<CModuleScopeElement>();
                            listByProfil[solutionProfile] = value;
                        }

                        value.Add(objSolutionElem);
                    }
                }

                // Values come out sorted by solution id; outside direct mode they become the
                // server element's children directly.
                ArrayList aListNodeSol = new ArrayList(lstNodeSolutions.Values);
                CModuleScopeElement	objReportElement = (CModuleScopeElement)_lstReportElements[reportServerName];

                // In direct mode profile nodes take the place of solutions: BuildMultiProfiles
                // fills profilsList and ListEmptyProfiles assigns it to the server element.
                if (ReportCtrl.IsPrintDirectMode(pxmlReportServer))
                {
                    BuildMultiProfiles(pxmlReportServer, listByProfil, profilsList);
                }
                else
                {
                    objReportElement.Childs = (CModuleScopeElement[])aListNodeSol.ToArray(typeof(CModuleScopeElement));
                    objReportElement.Expanded = true;
                }
            }

            // ListEmptyProfiles runs in direct mode even without solutions, so profiles with no
            // solution still show; outside direct mode an empty reply clears the server's
            // children.
            if (ReportCtrl.IsPrintDirectMode(pxmlReportServer))
            {
                ListEmptyProfiles(pxmlReportServer, xmlReply, listByProfil, reportServerName, profilsList);
            }
            else if (nodeSolutions.Count == 0)
            {
                ((CModuleScopeElement)_lstReportElements[reportServerName]).Childs = null;
            }

            ArrayList			paReportElements = new ArrayList(_lstReportElements.Values);
			// Elements is reassigned from the whole map so the tree shows the new children.
			Elements						 = (CModuleScopeElement[])paReportElements.ToArray(typeof(CModuleScopeElement));
		}

        /// <summary>
        /// Reset report cache
        /// </summary>
        /// <param name="pxmlReportServer"></param>
        /// <param name="selectProfileId"></param>
        /// <param name="xmlReply"></param>
        /// <param name="forceReload"></param>
        private static void CleanReportCache(XmlDocument pxmlReportServer, string selectProfileId, XmlDocument xmlReply, bool forceReload)
        {
            // Keeps the server's getadxsols reply inside its XML. On a forced reload with a cached
            // reply, the cached getadxsols and config data are cleaned for a list holding an empty
            // entry plus the chosen profile, if any.
            XmlNode nodeAdxsols = pxmlReportServer.DocumentElement.SelectSingleNode("./getadxsols");
            if (forceReload && nodeAdxsols != null)
            {
                List<string> elist = new List<string>() { "" };
                if (!string.IsNullOrEmpty(selectProfileId))
                {
                    elist.Add(selectProfileId);
                }
                ReportCtrl.CleanXmlCacheGetadxsols(pxmlReportServer, elist);
                ReportCtrl.CleanXmlCacheConfig(pxmlReportServer, elist);
            }
            // A new getadxsols node holding the reply root is appended when none existed or the
            // reload is forced; an unforced load with a cache keeps the stored reply untouched.
            if (nodeAdxsols == null || forceReload)
            {
                XmlNode nodeProfilesSave = pxmlReportServer.CreateElement("getadxsols");
                nodeProfilesSave.AppendChild(pxmlReportServer.ImportNode(xmlReply.DocumentElement, true));
                pxmlReportServer.DocumentElement.AppendChild(nodeProfilesSave);
            }

            //PrintRequestDirectMode writes a inistatus in the report xml.
            //we need to clean this node
            if (forceReload && (!String.IsNullOrEmpty(selectProfileId)) && (selectProfileId != "DEFAULT"))
            {
                // Example: a forced reload of profile "P2" whose module node lacks
                // report.profile.p2.status appends that element with the text idle. The id is
                // lower-cased, matching how BuildMultiProfiles and ListEmptyProfiles read the
                // status.
                XmlNode modulenode = ReportCtrl.GetModuleXml(pxmlReportServer);
                if (modulenode?.SelectSingleNode("report.profile." + selectProfileId.ToLower() + ".status") == null)
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.LoadXml("<report.profile." + selectProfileId.ToLower() + ".status>idle</report.profile."+ selectProfileId.ToLower() + ".status>");
                    modulenode.AppendChild(pxmlReportServer.ImportNode(xmldoc.DocumentElement, true));
                }
            }
        }

        private void BuildMultiProfiles(XmlDocument pxmlReportServer, Dictionary<string, List<CModuleScopeElement>> listByProfil, List<CModuleScopeElement> profiles)
        {
            // One profile element is built per profile key, with that profile's solution elements
            // as children.
            foreach (string profilekey in listByProfil.Keys)
            {
                List<CModuleScopeElement> lstChildren = listByProfil[profilekey];
                Icon oIcon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "report-instance.ico", _cfgConfig);

                string installstatus = "active";
                if (!string.IsNullOrEmpty(profilekey) && profilekey != "DEFAULT")
                {
                    // Non-DEFAULT status comes from module/report.profile.<lower-cased
                    // key>.status, idle when missing; DEFAULT and empty keys read
                    // module/component.report.installstatus, which must exist or InnerText throws.
                    installstatus = pxmlReportServer.DocumentElement.SelectSingleNode("./module/report.profile." + profilekey.ToLower() + ".status")?.InnerText ?? "idle";
                }
                else
                {
                    installstatus = pxmlReportServer.DocumentElement.SelectSingleNode("./module/component.report.installstatus").InnerText;
                }

                if (installstatus == "idle")
                {
                    oIcon = (Icon)ResourceHelper.GetResource(
                        ResourceTypes.ICON, "report-instance-white.ico", _cfgConfig);
                }

                // Tag holds the profile id, which SelectItem, RemoveInstanceReportServer and
                // ProfileDoubleClick use to tell profile elements from the others. An idle profile
                // gets the white icon and a tooltip.
                CModuleScopeElement sealPublicationElement = new CModuleScopeElement(profilekey, oIcon, lstChildren.ToArray())
                {
                    Expanded = true,
                    Tag = profilekey
                };
                if (installstatus == "idle")
                {
                    sealPublicationElement.ToolTip = "Profile " + profilekey + " not configured yet";
                }
                sealPublicationElement.DoubleClick += ProfileDoubleClick;
                profiles.Add(sealPublicationElement);
            }
        }

        private void ListEmptyProfiles(XmlDocument pxmlReportServer, XmlDocument xmlReply, Dictionary<string, List<CModuleScopeElement>> listByProfil, string reportServerName, List<CModuleScopeElement> profiles)
        {
            // Adds elements for profiles listed in the reply under data/profiles/profile (Id
            // attribute) that have no solutions, then makes the whole profile list the server
            // element's children. Example: solutions under DEFAULT and P2 and listed profiles
            // DEFAULT, P2 and P3 add only P3.
            CModuleScopeElement objReportElement = (CModuleScopeElement)_lstReportElements[reportServerName];

            XmlNodeList xmlProfiles = xmlReply.SelectNodes("/x3webadmin/reply/data/profiles/profile");

            // installstatus holds the module's report.service.adxsolsprof value, DEFAULT when
            // missing; defaultinstallstatus starts as the component install status.
            string installstatus = pxmlReportServer.DocumentElement.SelectSingleNode("./module/report.service.adxsolsprof")?.InnerText ?? "DEFAULT";

            string defaultinstallstatus = pxmlReportServer.DocumentElement.SelectSingleNode("./module/component.report.installstatus")?.InnerText;

            foreach (XmlNode oNd in xmlProfiles)
            {
                string profilekey = oNd.Attributes["Id"]?.Value;
                if (!listByProfil.ContainsKey(profilekey))
                {
                    Icon pIcon = (Icon)ResourceHelper.GetResource(
                        ResourceTypes.ICON, "report-instance.ico", _cfgConfig);

                    // DEFAULT gets the white icon only when adxsolsprof is DEFAULT and the
                    // component install status is idle; other profiles follow the same per-profile
                    // status rule as BuildMultiProfiles.
                    if (installstatus == "DEFAULT" && profilekey == "DEFAULT")
                    {
                        if (defaultinstallstatus == "idle")
                        {
                            pIcon = (Icon)ResourceHelper.GetResource(
                                ResourceTypes.ICON, "report-instance-white.ico", _cfgConfig);
                        }
                    }
                    else if (!string.IsNullOrEmpty(profilekey) && profilekey != "DEFAULT")
                    {
                        defaultinstallstatus = pxmlReportServer.DocumentElement.SelectSingleNode("./module/report.profile." + profilekey.ToLower() + ".status")?.InnerText ?? "idle";
                        if (defaultinstallstatus == "idle")
                        {
                            pIcon = (Icon)ResourceHelper.GetResource(
                                ResourceTypes.ICON, "report-instance-white.ico", _cfgConfig);
                        }
                    }

                    CModuleScopeElement sealPublicationElement = new CModuleScopeElement(profilekey, pIcon)
                    {
                        Expanded = true,
                        Tag = profilekey
                    };
                    sealPublicationElement.DoubleClick += ProfileDoubleClick;
                    profiles.Add(sealPublicationElement);
                }
            }

            // The server element's children are the profiles with solutions followed by the empty
            // ones.
            objReportElement.Childs = profiles.ToArray();
            objReportElement.Expanded = true;
        }


        /// <summary>
        /// children must be dossier and archivedossier
        /// </summary>
        /// <returns></returns>
		private CModuleScopeElement NodeSolution(XmlDocument pxmlReportServer, CAdxSolutionList adxConsoleSolList, XmlNode nodePublishedSolution, out string solutionId)
		{
			// The id attribute must exist or this throws. The element's Tag is the server XML, so
			// GetReportDocument resolves it directly, and folder handlers make a double-click open
			// the folders pane.
			solutionId = nodePublishedSolution.Attributes["id"].InnerText;
			string				strTheText	= "";
			CModuleScopeElement	objFolderGuiElem	= new CModuleScopeElement();
			objFolderGuiElem.DoubleClick	+= ElemFold_DoubleClick;
			objFolderGuiElem.Select			+= ElemFold_Select;
			objFolderGuiElem.Tag			= pxmlReportServer;

			string								solutionMainServer		= "";
			List<string>						appliServersId			= new List<string>();
			// Host ids of connexions marked applisrv='yes' are collected, expanded to full host
			// names; empty ids are skipped.
			foreach(XmlNode nodeAppliServer in nodePublishedSolution.SelectNodes("./connexions/connexion[@applisrv='yes']/host"))
			{
				string idd = ((XmlElement)nodeAppliServer).Attributes["id"]?.InnerText;

				if (!string.IsNullOrEmpty(idd))
				{
					idd = BeldeLix.Console.Comm.Client.Server.GetFullHostName(idd, _cfgConfig);
					appliServersId.Add(idd);
				}
			}

			if (adxConsoleSolList.Contains(solutionId))
			{
				solutionMainServer = ((IAdxSolution)adxConsoleSolList[solutionId]).Server;
			}

			// The solution is shown with its console label and product icon only when one of those
			// hosts equals the console solution's server, ignoring case. When the console doesn't
			// know the solution, the searched server stays empty and, since empty ids were
			// skipped, the element is shown locked.
			if (appliServersId.Any(s => s.Equals(solutionMainServer, StringComparison.OrdinalIgnoreCase)))
			{
				IAdxSolution adxConsoleSol	= ((IAdxSolution)adxConsoleSolList[nodePublishedSolution.Attributes["id"].InnerText]);

				if (!string.IsNullOrEmpty(adxConsoleSol.Label))
				{
					strTheText  = adxConsoleSol.Label + " - [ID:" + adxConsoleSol.Name + "]";
				}
				else
				{
					strTheText	= "[ID:" + adxConsoleSol.Name + "]";
				}

				objFolderGuiElem.ElementIcon = ModulesCommons.ModuleCtrl.GetProductIcon(adxConsoleSol.Type, true, _cfgConfig);

				objFolderGuiElem.ElementText	= strTheText;
			}
			else
			{
				// A locked solution gets the lock icon and a tooltip saying whether it is missing
				// from the console or found on another server; the same text goes to the warning
				// trace.
				strTheText = "[ID:" + solutionId + "]";
				objFolderGuiElem.ElementIcon	= (Icon)ResourceHelper.GetResource(
					ResourceTypes.ICON, "appliverrou16.ico", _cfgConfig);
				objFolderGuiElem.ElementText	= strTheText;	

                string ToolTip = "Item locked: This PrintServer is not in your solutions. Solution: " + solutionId + "  Server searched : " + solutionMainServer;
                if (adxConsoleSolList.Contains(solutionId))
                {
                    ToolTip = "Item locked: Solution " + solutionId + " found, but server '" + ((IAdxSolution)adxConsoleSolList[solutionId]).Server + "' is different from server searched " + solutionMainServer;
                }
                objFolderGuiElem.ToolTip = ToolTip;
                _traceHelper.Warning(ToolTip);
            }

            // Folders under dossiers/dossier become the solution's children, expanded.
            XmlNodeList xmlNodeFolders = nodePublishedSolution.SelectNodes("./dossiers/dossier");
			if(xmlNodeFolders.Count > 0) 
			{
				ArrayList	paChildrenFolder = GetNodeFoldersList(pxmlReportServer, xmlNodeFolders);
				objFolderGuiElem.Childs = (CModuleScopeElement[])paChildrenFolder.ToArray(typeof(CModuleScopeElement));
				objFolderGuiElem.Expanded = true;
			}

			return objFolderGuiElem; 
		}

		/// <summary>
		/// Cette méthode permet de récupérer la liste des noeuds XML de la liste des dossiers
		/// </summary>
		/// <param name="pxmlReportServer"></param>
		/// <param name="lstNodeFolders"></param>
		/// <returns></returns>
		private ArrayList GetNodeFoldersList(XmlDocument pxmlReportServer, XmlNodeList lstNodeFolders)
		{
			// Regular folders are keyed by their own id and archive folders (archiveof attribute)
			// by the id they archive. Example: main, coli and hmain with archiveof "main" give
			// main with hmain as its only child, and the list returned is coli, main in key order.
			// Folders without an id are skipped.
			SortedList  lstNodesFolderEx		= new SortedList();
			SortedList  lstNodesFolderArchives	= new SortedList();
			
			foreach(XmlNode oFolder in lstNodeFolders)
			{					
				string	strFolderName	= oFolder.Attributes["id"]?.InnerText ;
				if(!string.IsNullOrEmpty(strFolderName))
				{
					// dossiers de type 	<dossier id="main" />
					//					<dossier id="coli" />
					CModuleScopeElement objFold			= new CModuleScopeElement(strFolderName);
					objFold.DoubleClick			+= ElemFold_DoubleClick;
					objFold.Select				+= ElemFold_Select;
					objFold.Tag					= pxmlReportServer;
					// Archive folders get the archive icon; a regular folder id seen twice is
					// reported in the warning trace and the first one kept.
					if(oFolder.Attributes["archiveof"] != null)
					{
						string strFolderParent	= oFolder.Attributes["archiveof"].InnerText;
						// dossier d'archives : il faut inséré le CPath entre les dossiers du dossier
						objFold.ElementIcon	= (Icon)ResourceHelper.GetResource(
							ResourceTypes.ICON, "hfld16.ico", _cfgConfig);
						lstNodesFolderArchives.Add(strFolderParent, objFold);
					}
					else
					{
						// dossier traditionnel
						objFold.ElementIcon	= (Icon)ResourceHelper.GetResource(
							ResourceTypes.ICON, "fld16.ico", _cfgConfig);
						if(!lstNodesFolderEx.ContainsKey(strFolderName))
						{ 
							lstNodesFolderEx.Add(strFolderName, objFold); 
						}
						else 
						{
							_traceHelper.Warning("Error in GetNodeFoldersList() : Folder " + strFolderName + " already exists.");
						}
					}
				}
			}
			// Each archive is attached as the only child of the folder it archives, replacing any
			// children that folder had.
			foreach(string strOfNodePath in lstNodesFolderArchives.Keys)
			{
				// An archive whose folder isn't listed goes to the top level under that folder's
				// id, so it sorts by that id while showing its own.
				if(lstNodesFolderEx.ContainsKey(strOfNodePath))
				{
					((CModuleScopeElement)lstNodesFolderEx[strOfNodePath]).Childs = new CModuleScopeElement[] {(CModuleScopeElement)lstNodesFolderArchives[strOfNodePath]};
				}
				else
				{
					lstNodesFolderEx.Add(strOfNodePath, lstNodesFolderArchives[strOfNodePath]);
				}
			}
			return new ArrayList(lstNodesFolderEx.Values);
		}

		public override bool ScopePaneUnload()
		{
			// On unload the lock on the last opened server is released, if one is held and its XML
			// has a name.
			XmlDocument xmlOldReport = null;
			string oldIdName = "";
			if (_formerSelectedElement != null)
			{
				xmlOldReport = GetReportDocument(_formerSelectedElement);
				if (xmlOldReport != null)
				{
					oldIdName = xmlOldReport.DocumentElement.Attributes["name"].InnerText;
				}
			}
			if (!string.IsNullOrEmpty(oldIdName))
			{
				CheckServerLock(xmlOldReport);
			}

			// Unloading goes ahead whatever the unlock outcome.
			return true;
		}
	}
}
