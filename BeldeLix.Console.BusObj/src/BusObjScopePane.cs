/*
 * Shows the configured bus-object import entries as tree elements in a console scope pane, builds
 * its menus and toolbars, and lets the user add, delete, refresh and inspect entries. The module's
 * server list holds one XmlDocument per entry, keyed by name. CreateElements and NewBusObj turn
 * entries into elements that carry a copy of their XML in Tag. _lstBusObjElements keeps those
 * elements by name, so add, delete and child loading can rebuild the Elements array. Selecting an
 * element re-runs InitMenu, so menus and toolbars follow the selection. LoadBusObjServer connects
 * to the entry's server, reads its publications file, and hangs solution and datawarehouse nodes
 * under the entry.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Collections;
using System.IO;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;

using log4net;

namespace BeldeLix.Console.BusObj
{
	public class BusObjScopePane : CModuleScopePane
	{
		// Logger (log4net).
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Configuration passed to every resource, text and host-name lookup in this pane.
		/// </summary>
		private readonly Config _cfgConfig;
		/// <summary>
		/// Localized text source for captions, tooltips and messages; RefreshBusObj also uses it to
		/// tell buttons apart by caption.
		/// </summary>
		private readonly IText _txtHelper;
		private readonly ITrace _traceHelper;
		/// <summary>
		/// Scope elements keyed by the entry's name attribute; SortedList keeps keys ordered, so
		/// arrays copied from Values list entries alphabetically by name.
		/// </summary>
		private SortedList _lstBusObjElements = new SortedList();

		#region constructor and properties

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pConfig">Config</param>
		public BusObjScopePane(Config pConfig)
		{
			// The text helper and trace are taken from this same config, so all lookups share one
			// configuration.
			_cfgConfig = pConfig;
			_txtHelper = Resources.ResourceHelper.GetText(_cfgConfig);
			_traceHelper = pConfig.MODULETRACE;
		}

		/// <summary>
		/// Modificateur/accesseur Module
		/// </summary>
		public override IModule Module
		{
			set
			{
				// The base value must be stored before InitMenu runs, because InitMenu reads the
				// module back through ModuleBusObj.
				base.Module = value;
				InitMenu();
			}
			get
			{
				return base.Module;
			}
		}

		/// <summary>
		/// Typed view of Module; the getter cast throws InvalidCastException when the module is not
		/// a ModuleBusObj.
		/// </summary>
		public ModuleBusObj ModuleBusObj
		{
			set
			{
				Module = (IModule)value;
			}
			get
			{
				return (ModuleBusObj)Module;
			}
		}

		/// <summary>
		/// Set from outside; NewBusObj takes its component delegate from it and every result-pane
		/// load goes through it, so it must be assigned before those run.
		/// </summary>
		public virtual BusObjCtrl BusObjCtrl
		{
			set;
			get;
		}

		#endregion

		#region init

		/// <summary>
		/// Initialise le menu, et la barre d'outils associée.
		/// </summary>
		public void InitMenu()
		{
			// Each action comes in a 16-pixel variant for the scope toolbar and a 24-pixel variant
			// for the module toolbar, both wired to the same handler.
			CToolBarButton tbcNewBusObj16 = new CToolBarButton(
				(Icon)Resources.ResourceHelper.GetResource(
				Resources.ResourceTypes.ICON, "bo16add.ico", _cfgConfig),
				new EventHandler(NewBusObj));

			tbcNewBusObj16.ToolTipText = _txtHelper.GetText("tipAddBusObj");
			tbcNewBusObj16.Text = _txtHelper.GetText("btnAddBusObj");

			CToolBarButton tbcDelBusObj16 = new CToolBarButton(
				(Icon)Resources.ResourceHelper.GetResource(
				Resources.ResourceTypes.ICON, "bo16del.ico", _cfgConfig),
				new EventHandler(DelBusObj));

			tbcDelBusObj16.ToolTipText = _txtHelper.GetText("tipDelBusObj");
			tbcDelBusObj16.Text = _txtHelper.GetText("btnDelBusObj");

			CToolBarButton tbcNewBusObj24 = new CToolBarButton(
				(Icon)Resources.ResourceHelper.GetResource(
				Resources.ResourceTypes.ICON, "bo24add.ico", _cfgConfig),
				new EventHandler(NewBusObj));

			tbcNewBusObj24.ToolTipText = _txtHelper.GetText("tipAddBusObj");
			tbcNewBusObj24.Text = _txtHelper.GetText("btnAddBusObj");

			CToolBarButton tbcDelBusObj24 = new CToolBarButton(
				(Icon)Resources.ResourceHelper.GetResource(
				Resources.ResourceTypes.ICON, "bo24del.ico", _cfgConfig),
				new EventHandler(DelBusObj));

			tbcDelBusObj24.ToolTipText = _txtHelper.GetText("tipDelBusObj");
			tbcDelBusObj24.Text = _txtHelper.GetText("btnDelBusObj");

			// One separator instance is placed at several positions in the same toolbar arrays.
			CToolBarButton tbcSep16 = new CToolBarButton();
			tbcSep16.Separator = true;

			CToolBarButton tbcRefresh16 = new CToolBarButton(
				(Icon)Resources.ResourceHelper.GetResource(
				Resources.ResourceTypes.ICON, "refresh16.ico", _cfgConfig),
				new EventHandler(RefreshBusObj));

			tbcRefresh16.ToolTipText = _txtHelper.GetText("tipRefreshBusObj");

			CToolBarButton tbcHelp16 = new CToolBarButton(
				(Icon)Resources.ResourceHelper.GetResource(
				Resources.ResourceTypes.ICON, "help16.ico", _cfgConfig),
				new EventHandler(HelpBusObj));

			tbcHelp16.ToolTipText = _txtHelper.GetText("tipHelpBusObj");

			CMenuEntry mnuNewBusObj = new CMenuEntry(_txtHelper.GetText("mnuNewBusObj"),
				(Icon)Resources.ResourceHelper.GetResource(
				Resources.ResourceTypes.ICON, "bo16add.ico", _cfgConfig),
				new EventHandler(NewBusObj));

			CMenuEntry mnuDelBusObj = new CMenuEntry(_txtHelper.GetText("mnuSupprBusObj"),
				(Icon)Resources.ResourceHelper.GetResource(
				Resources.ResourceTypes.ICON, "bo16del.ico", _cfgConfig),
				new EventHandler(DelBusObj));

			CMenuEntry mnuSep163 = new CMenuEntry();
			mnuSep163.Separator = true;

			CMenuEntry mnuRefreshBusObj = new CMenuEntry(_txtHelper.GetText("mnuRefreshBusObj"),
				(Icon)Resources.ResourceHelper.GetResource(
				Resources.ResourceTypes.ICON, "refresh16.ico", _cfgConfig),
				new EventHandler(RefreshBusObj));

			// Construction du menu
			CMenuEntry mnuBusObj = new CMenuEntry(_module.ModuleText,
				new CMenuEntry[]{
									mnuNewBusObj,
									mnuDelBusObj,
									mnuSep163,
									mnuRefreshBusObj});

			// Menus
			CMenuEntry mnuBusObjServer = null;
			CMenuEntry mnuBusObjPubs = null;
			CMenuEntry mnuSep16 = null;
			CToolBarButton tbcBusObjServer = null;
			CToolBarButton tbcBusObjPubs = null;

			// Infos sur l'élément sélectionné
			if (GetSelectedElement() != null)
			{
				mnuBusObjServer = new CMenuEntry(_txtHelper.GetText("mnuAffBusObjServer"),
					(Icon)Resources.ResourceHelper.GetResource(
					Resources.ResourceTypes.ICON, "bo16config.ico", _cfgConfig),
					new EventHandler(MenuBusObjServer_Clicked));

				tbcBusObjServer = new CToolBarButton(
					(Icon)Resources.ResourceHelper.GetResource(
					Resources.ResourceTypes.ICON, "bo24config.ico", _cfgConfig),
					new EventHandler(MenuBusObjServer_Clicked));

				tbcBusObjServer.ToolTipText = _txtHelper.GetText("tbcConfig");
				tbcBusObjServer.Text = _txtHelper.GetText("btnConfig");

				mnuBusObjPubs = new CMenuEntry(_txtHelper.GetText("mnuAffBusObjPublications"),
					(Icon)Resources.ResourceHelper.GetResource(
					Resources.ResourceTypes.ICON, "bo16link.ico", _cfgConfig),
					new EventHandler(menuPublications_Clicked));

				tbcBusObjPubs = new CToolBarButton(
					(Icon)Resources.ResourceHelper.GetResource(
					Resources.ResourceTypes.ICON, "bo24link.ico", _cfgConfig),
					new EventHandler(menuPublications_Clicked));

				tbcBusObjPubs.ToolTipText = _txtHelper.GetText("tbcPublications");
				tbcBusObjPubs.Text = _txtHelper.GetText("btnPublications");

				mnuSep16 = new CMenuEntry();
				mnuSep16.Separator = true;

				// Replaces the child list passed to the constructor above, so only the entries
				// inserted here show for a selected element.
				mnuBusObj.Childs = new CMenuEntry[]{
													   mnuNewBusObj,
													   mnuDelBusObj,
													   mnuSep163,
													   mnuBusObjServer,
													   mnuBusObjPubs,
													   mnuSep16,
													   mnuRefreshBusObj};

				ModuleBusObj.ModuleToolBar = new CToolBarButton[] {
			  tbcNewBusObj24,
			  tbcDelBusObj24,
			  tbcSep16,
			  tbcBusObjServer,
			  tbcBusObjPubs};
			}
			else
			{
				mnuBusObj.Childs = new CMenuEntry[]{
													   mnuNewBusObj,
													   mnuDelBusObj,
													   mnuSep163,
													   mnuRefreshBusObj};

				// Boutons de la barre d'outils
				ModuleBusObj.ModuleToolBar = new CToolBarButton[] {
			  tbcNewBusObj24,
			  tbcDelBusObj24,
			  tbcSep16,
			  tbcRefresh16,
			  tbcSep16,
			  tbcHelp16 };
			}

			// Toolbar (image 16x16)
			ScopeSmallToolBar = new CToolBarButton[] {
						  tbcNewBusObj16,
						  tbcDelBusObj16,
						  tbcSep16,
						  tbcRefresh16,
						  tbcSep16,
						  tbcHelp16
					  };

			// Menu du module
			ModuleBusObj.ModuleMenu = new CMenuEntry[] {
						 mnuBusObj
					 };

			// On affiche la toolbar
			ActionToolBar = ModuleBusObj.ModuleToolBar;
		}

		/// <summary>
		/// create server elements in the TreeList from xml file
		/// </summary>
		public void CreateElements()
		{
			// Each value must be an XmlDocument whose root has a name attribute and label and
			// servername children; if one is missing, SelectSingleNode returns null and reading
			// InnerText throws NullReferenceException.
			SortedList ret = ModuleBusObj.GetBusObjServerList();
			ArrayList arl = new ArrayList();

			// liste
			SortedList lstTmp = new SortedList();
			foreach (DictionaryEntry de in ret)
			{
				XmlDocument xmlBusObj = (XmlDocument)de.Value;
				XmlElement xmlnObj = xmlBusObj.DocumentElement;

				string strName = xmlnObj.Attributes["name"].InnerText;
				string strLabel = xmlnObj.SelectSingleNode("./label").InnerText;
				string strSrvName = xmlnObj.SelectSingleNode("./servername").InnerText;

				// Short host names are expanded to a full host name so captions always show a
				// fully qualified server.
				if (!Server.IsValidDomainName(strSrvName))
				{
					strSrvName = Server.GetFullHostName(strSrvName, _cfgConfig);
				}

				Icon icoDataSource = (Icon)Resources.ResourceHelper.GetResource(
					Resources.ResourceTypes.ICON, "bo16.ico", _cfgConfig);

				// Caption example: name BO1 with label Sales gives "Sales [ID : BO1]"; with an
				// empty label it gives "BO1 <motOn text> host.domain [ID : BO1]".
				string strSrvInfo = "[ID : " + strName + "]";

				if (!string.IsNullOrEmpty(strLabel))
				{
					strSrvInfo = strLabel + " " + strSrvInfo;
				}
				else
				{
					strSrvInfo = strName + " " + _txtHelper.GetText("motOn") + " " + strSrvName + " " + strSrvInfo;
				}

				CModuleScopeElement cmdsDataSource = new CModuleScopeElement(strSrvInfo, icoDataSource);
				cmdsDataSource.Select += new System.ComponentModel.CancelEventHandler(elem_Select);
				cmdsDataSource.DoubleClick += new EventHandler(elem_DoubleClick);
				// Tag gets its own document, parsed again from OuterXml, so later changes to the
				// module's document do not reach the element and the reverse.
				XmlDocument elemXmldoc = new XmlDocument();
				elemXmldoc.LoadXml(xmlBusObj.OuterXml);
				cmdsDataSource.Tag = elemXmldoc;

				// SortedList.Add throws ArgumentException if two documents carry the same name
				// attribute.
				lstTmp.Add(strName, cmdsDataSource);
				arl.Add(cmdsDataSource);
			}

			// The old map is replaced as a whole, so elements from the previous load are no longer
			// reachable by name.
			_lstBusObjElements.Clear();
			_lstBusObjElements = lstTmp;

			// Elements follows the iteration order of the module list, matching the ordering of
			// lstTmp only if both are keyed alike.
			Elements = (CModuleScopeElement[])arl.ToArray(typeof(CModuleScopeElement));
		}
		#endregion

		#region Menu and toolbar, events
		/// <summary>
		/// new Import Bus Object
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">EventArgs</param>
		public void NewBusObj(object sender, EventArgs e)
		{
			// The dialog is limited to components of type BUSOBJ, and the chosen one comes back
			// through SelectedObject.
			AdxFrmInstallation frmChoice = new AdxFrmInstallation(AdxFrmInstallation.InstallationType.Component,
				null, BusObjCtrl.GetItemComponentDelegate, new string[] { "BUSOBJ" },
				null, false, true, _cfgConfig);

			if (frmChoice.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				IAdxComponent adxCompo = (IAdxComponent)frmChoice.SelectedObject;

				bool blnContinue = true;

				// An existing entry with the same name is replaced only if the user answers Yes;
				// No leaves everything unchanged.
				if (ModuleBusObj.GetBusObjServerList().Contains(adxCompo.Name))
				{
					blnContinue = System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("errBusObjIdentifiantExist"),
						_txtHelper.GetText("titImportBusObj"), System.Windows.Forms.MessageBoxButtons.YesNo,
						System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes;
				}

				if (blnContinue)
				{
					string strAdxName = adxCompo.Name;
					string strAdxType = adxCompo.Type;
					// A new entry always starts with an empty label and comment, so its caption
					// below uses the name-on-server form.
					string strAdxLabel = "";
					string strAdxPath = adxCompo.GetStringValue("component.busobj.path");
					string strAdxComment = "";
					string strAdxServer = Server.GetFullHostName(adxCompo.ServerName, _cfgConfig);

					// SecurityElement.Escape turns <, >, &, quotes and apostrophes into entities,
					// so values containing them still give well-formed XML for LoadXml.
					string strXml = String.Concat("<busobj name=\"", System.Security.SecurityElement.Escape(strAdxName), "\" type=\"", System.Security.SecurityElement.Escape(strAdxType),
										"\">",
										"<label>", System.Security.SecurityElement.Escape(strAdxLabel), "</label>",
										"<comment>", System.Security.SecurityElement.Escape(strAdxComment), "</comment>",
										"<configpath>", System.Security.SecurityElement.Escape(strAdxPath), "</configpath>",
										"<servername>", System.Security.SecurityElement.Escape(strAdxServer), "</servername>",
										"</busobj>");

					XmlDocument xmldocBusObj = new XmlDocument();
					xmldocBusObj.LoadXml(strXml);

					// liste
					ModuleBusObj.GetBusObjServerList().Remove(adxCompo.Name);
					ModuleBusObj.GetBusObjServerList().Add(adxCompo.Name, xmldocBusObj);

					// save xml
					ModuleBusObj.SaveBusObjs();

					// tree
					_lstBusObjElements.Remove(adxCompo.Name);
					string strSrvInfo = "[ID : " + adxCompo.Name + "]";
					strSrvInfo = strAdxName + " " + _txtHelper.GetText("motOn") + " " + strAdxServer + " " + strSrvInfo;

					CModuleScopeElement cmdsDataSource = new CModuleScopeElement(strSrvInfo,
						(Icon)Resources.ResourceHelper.GetResource(
						Resources.ResourceTypes.ICON, "bo16.ico", _cfgConfig));

					cmdsDataSource.Select += new System.ComponentModel.CancelEventHandler(elem_Select);
					cmdsDataSource.DoubleClick += new EventHandler(elem_DoubleClick);
					XmlDocument elemXmldoc = new XmlDocument();
					elemXmldoc.LoadXml(xmldocBusObj.OuterXml);
					cmdsDataSource.Tag = elemXmldoc;
					_lstBusObjElements.Add(adxCompo.Name, cmdsDataSource);

					// The array is copied in key order, so the new entry appears in its
					// alphabetical place.
					CModuleScopeElement[] elems = new CModuleScopeElement[_lstBusObjElements.Values.Count];
					_lstBusObjElements.Values.CopyTo(elems, 0);

					// sélection du nouveau server
					elem_DoubleClicked(cmdsDataSource);

					Elements = elems;
				}
			}
		}

		/// <summary>
		/// del Import Bus Object
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">EventArgs</param>
		public void DelBusObj(object sender, EventArgs e)
		{
			IModuleScopeElement elem = GetSelectedElement();

			if (elem != null)
			{
				// Deletion goes ahead only when the console accepts clearing the module panel; a
				// false result leaves the entry in place.
				if (_console.SetModulePanel(null))
				{
					// The name is read from the element's own XML copy; it matches the key used in
					// both the module list and _lstBusObjElements.
					string strName = (((XmlDocument)elem.Tag).DocumentElement.Attributes["name"].InnerText);

					// liste
					ModuleBusObj.GetBusObjServerList().Remove(strName);

					// save xml
					ModuleBusObj.SaveBusObjs();

					// tree
					_lstBusObjElements.Remove(strName);
					CModuleScopeElement[] elems = new CModuleScopeElement[_lstBusObjElements.Values.Count];
					_lstBusObjElements.Values.CopyTo(elems, 0);
					// The selection is cleared before the tree is replaced, since the deleted
					// element no longer exists.
					SelectedElement = null;
					Elements = elems;
				}
			}
		}

		/// <summary>
		/// refresh Import Bus Object list
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">EventArgs</param>
		public void RefreshBusObj(object sender, EventArgs e)
		{
			// refresh liste
			((ModuleBusObj)Module).LoadBusObjs();
			// Both the module's list and the scope elements are rebuilt from storage, so unsaved
			// tree children, such as loaded publications, are dropped.
			CreateElements();

			// The selection may still point at an element from before the rebuild; its Tag XML is
			// used to reload whichever pane is open.
			if (SelectedElement != null)
			{
				XmlDocument xmldocBusObj = (XmlDocument)GetSelectedElement().Tag;

				foreach (IToolBarButton tbc in ModuleBusObj.ModuleToolBar)
				{
					if (tbc.Pushed)
					{
						// The open pane is inferred from the caption of the pushed toolbar button;
						// pushed buttons with other captions trigger no reload.
						if (tbc.Text == _txtHelper.GetText("btnConfig"))
						{
							BusObjCtrl.LoadBusObjServerResultPane(xmldocBusObj);
						}
						else if (tbc.Text == _txtHelper.GetText("btnPublications"))
						{
							BusObjCtrl.LoadDocsPublicationsResultPane(xmldocBusObj);
						}
					}
				}
			}
		}

		/// <summary>
		/// Aaffiche l'aide Imports
		/// </summary>
		/// <param name="sender">L'objet l'objet expéditeur de l'événement.</param>
		/// <param name="e">EventArg.Empty</param>
		public void HelpBusObj(object sender, EventArgs e)
		{
			((HelpObject)Resources.ResourceHelper.GetResource(Resources.ResourceTypes.HELP,
				"ADX_Help_Install.chm", _cfgConfig))?.ShowHelpTopic(new System.Windows.Forms.Button(), "CONSOLE/SRVBUSOBJ.htm");
		}

		/// <summary>
		/// Menu Affiche les services de import sélectionné
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">EventArgs</param>
		private void MenuBusObjServer_Clicked(object sender, EventArgs e)
		{
			// Menu and toolbar handlers do nothing when no element is selected.
			if (GetSelectedElement() != null)
			{
				XmlDocument xmldocBusObj = (XmlDocument)GetSelectedElement().Tag;

				BusObjCtrl.LoadBusObjServerResultPane(xmldocBusObj);
			}
		}

		/// <summary>
		/// Menu Affiche la liste des publications à import
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">EventArgs</param>
		private void menuPublications_Clicked(object sender, EventArgs e)
		{
			if (GetSelectedElement() != null)
			{
				XmlDocument xmldocBusObj = (XmlDocument)GetSelectedElement().Tag;

				BusObjCtrl.LoadDocsPublicationsResultPane(xmldocBusObj);
			}
		}

		/// <summary>
		/// handles DoubleClick event for ScopeElementChild
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">EventArgs</param>
		private void elem_DoubleClick(object sender, EventArgs e)
		{
			IModuleScopeElement selectedElem = (IModuleScopeElement)sender;

			// Double-clicking an entry selects it and then opens its server configuration pane.
			elem_DoubleClicked(selectedElem);
		}

		/// <summary>
		/// handles DoubleClick event for ScopeElement
		/// </summary>
		/// <param name="pElem">IModuleScopeElement</param>
		private void elem_DoubleClicked(IModuleScopeElement pElem)
		{
			elem_Selectionned(pElem);

			BusObjCtrl.LoadBusObjServerResultPane((XmlDocument)pElem.Tag);
		}

		/// <summary>
		/// handles the 'Select' event of a elem server (CModuleScopeElement)
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">EventArgs</param>
		private void elem_Select(object sender, System.ComponentModel.CancelEventArgs e)
		{
			CModuleScopeElement selectedElem = (CModuleScopeElement)sender;

			elem_Selectionned(selectedElem);
		}

		/// <summary>
		/// handles the selection of a elem server (CModuleScopeElement)
		/// </summary>
		/// <param name="pElem">IModuleScopeElement</param>
		private void elem_Selectionned(IModuleScopeElement pElem)
		{
			// Storing the selection before InitMenu matters because InitMenu checks the selection
			// to decide which menu entries and buttons to build.
			SelectedElement = pElem;

			InitMenu();
		}

		/// <summary>
		/// handles DoubleClick event for ScopeElement
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">EventArgs</param>
		private void elemFold_DoubleClick(object sender, EventArgs e)
		{
			// Handles child nodes built by LoadNodes and LoadDatawarehouse; their Tag is the
			// owning entry's XML, so the publications pane opens for that entry.
			IModuleScopeElement selectedElem = (IModuleScopeElement)sender;

			elemFold_DoubleClicked(selectedElem);
		}

		/// <summary>
		/// handles DoubleClick event for ScopeElement
		/// </summary>
		/// <param name="pElem">IModuleScopeElement</param>
		private void elemFold_DoubleClicked(IModuleScopeElement pElem)
		{
			elem_Selectionned(pElem);

			BusObjCtrl.LoadDocsPublicationsResultPane((XmlDocument)pElem.Tag);
		}

		/// <summary>
		/// handles the 'Select' event of a elem server (CModuleScopeElement)
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">EventArgs</param>
		private void elemFold_Select(object sender, System.ComponentModel.CancelEventArgs e)
		{
			CModuleScopeElement selectedElem = (CModuleScopeElement)sender;

			elem_Selectionned(selectedElem);
		}
		#endregion

		#region utils
		/// <summary>
		/// Charge le serveur et ses publications
		/// </summary>
		/// <param name="pxmlBusObj">import xml</param>
		public bool LoadBusObjServer(XmlDocument pxmlBusObj)
		{
			// Logs the passed document when debug logging is enabled.
			if (log.IsDebugEnabled) log.Debug($"{MethodBase.GetCurrentMethod().Name}: " +
				string.Concat("[pxmlBusObj=\"", pxmlBusObj, "\"]"));

			// Returns false only when BusObjCtrl rejects the document; a failed server load,
			// connection or file read still ends in true.
			if (BusObjCtrl.LoadBusObj(pxmlBusObj))
			{
				// The server is looked up by the entry's servername element, which CreateElements
				// and NewBusObj store as a full host name.
				IServer srv = ServerProvider.GetServer(pxmlBusObj.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);

				if (BusObjCtrl.LoadServer(srv, _cfgConfig))
				{
					ISadFsq fsq = null;
					string strResponse = "";

					// Connexion
					fsq = ClientBuilder.NewSadfsq(srv, _cfgConfig);
					// A response other than CST_RESPONSE_OK skips loading, closing and the alert
					// without any message.
					strResponse = fsq.Connect();

					if (strResponse == Comm.Client.AdxServer.CST_RESPONSE_OK)
					{
						Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgLoadBusObjPubs"));

						// The publications file path is the module's component.busobj.path plus
						// the server's path separator and the publish file name; a missing node
						// throws NullReferenceException outside any catch.
						string strWorkingFolder = pxmlBusObj.DocumentElement.SelectSingleNode("./module/component.busobj.path").InnerText;
						strWorkingFolder = strWorkingFolder + fsq.PfSeparator + BusObjCST.CST_PUBLISH_FILENAME;

						// If the file does not exist, no nodes are built, but the connection is
						// still closed below.
						if (fsq.IsFileExist(strWorkingFolder) == Comm.Client.AdxServer.CST_RESPONSE_OK)
						{
							byte[] btaXMLdata;

							// get file
							strResponse = fsq.GetFile(strWorkingFolder, out btaXMLdata);

							// On a failed download the alert is closed and the server's response
							// text is shown under the error message.
							if (strResponse != Comm.Client.AdxServer.CST_RESPONSE_OK)
							{
								Console.SetStatusText(_txtHelper.GetText("errGetBusObjPubs"));
								Console.FastDialog.CloseAlert();

								System.Windows.Forms.MessageBox.Show(
									_txtHelper.GetText("errGetBusObjPubs") + Config.LocalPlatformBr + strResponse,
									_txtHelper.GetText("titGetBusObjPubs"),
									System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
							}
							else
							{
								try
								{
									XmlDocument xmldocBusObjPubs = new XmlDocument();

									// StreamReader decodes the bytes as UTF-8 unless a byte-order
									// mark says otherwise; parse errors and any exception from
									// LoadNodes land in the catch below.
									MemoryStream myStream = new MemoryStream(btaXMLdata);
									StreamReader myStreamReader = new StreamReader(myStream);
									string strXML = myStreamReader.ReadToEnd();
									myStreamReader.Close();

									xmldocBusObjPubs.LoadXml(strXML);

									LoadNodes(pxmlBusObj, xmldocBusObjPubs);
								}
								catch (Exception e)
								{
									Console.FastDialog.CloseAlert();

									Console.SetStatusText(_txtHelper.GetText("errLoadBusObjPubs"));

									System.Windows.Forms.MessageBox.Show(
										_txtHelper.GetText("errLoadBusObjPubs") + Config.LocalPlatformBr + e.Message,
										_txtHelper.GetText("titGetBusObjPubs"),
										System.Windows.Forms.MessageBoxButtons.OK,
										System.Windows.Forms.MessageBoxIcon.Error);
								}
							}
						}

						// Déconnexion
						fsq.Close();

						Console.FastDialog.CloseAlert();
					}
				}
			}
			else
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Construit les noeuds des solutions publiées
		/// </summary>
		/// <param name="pxmlBusObj">import xml</param>
		/// <param name="xmldocBusObjPubs">publications xml</param>
		private void LoadNodes(XmlDocument pxmlBusObj, XmlDocument xmldocBusObjPubs)
		{
			// One child node is built per solution element under boworld/data/solutions.
			XmlNodeList lstDwhs = xmldocBusObjPubs.SelectNodes("/boworld/data/solutions/solution");
			// The entry must already be in _lstBusObjElements under its name attribute; otherwise
			// elemCmdsSrv is null and setting Childs throws.
			CModuleScopeElement elemCmdsSrv = (CModuleScopeElement)_lstBusObjElements[pxmlBusObj.DocumentElement.Attributes["name"].InnerText];

			// publication d'un datawarehouse
			if (lstDwhs.Count > 0)
			{
				CAdxSolutionList adxConsoleSolList = ModuleCtrl.getSolutionListDelegate();
				ArrayList arlSol = new ArrayList();

				foreach (XmlNode cmdDwhProvider in lstDwhs)
				{
					// The id attribute is required; without it, reading InnerText throws.
					string strId = cmdDwhProvider.Attributes["id"].InnerText;
					string strMainSrv = null;
					string strServer = "";

					// A missing or unresolvable host leaves strMainSrv null, so the comparison
					// below fails and the solution gets the lock icon.
					try
					{
						strMainSrv = Server.GetFullHostName(cmdDwhProvider.Attributes["host"].InnerText, _cfgConfig);
					}
					catch (Exception) { }

					// strServer stays empty for a solution the console does not know, which also
					// makes it differ from any resolved host.
					if (adxConsoleSolList.Contains(strId))
					{
						strServer = ((IAdxSolution)adxConsoleSolList[strId]).Server;
					}

					string strSrvInfo = string.Format("[ID : {0}]", strId);
					Icon icoSol = null;
					// Example: solution S1 known to the console on host a.domain, published with
					// host a.domain, gets its label and product icon; on any other host it gets
					// the lock icon and the bare "[ID : S1]" caption.
					if (strServer == strMainSrv)
					{
						IAdxSolution cmds = (IAdxSolution)adxConsoleSolList[strId];
						if (cmds.Label != null && cmds.Label != "")
							strSrvInfo = cmds.Label + " " + strSrvInfo;

						icoSol = ModuleCtrl.GetProductIcon(cmds.Type, true, _cfgConfig);
					}
					else
					{
						icoSol = (Icon)Resources.ResourceHelper.GetResource(
							Resources.ResourceTypes.ICON, "appliverrou16.ico", _cfgConfig);
					}

					CModuleScopeElement elem = new CModuleScopeElement(strSrvInfo);
					elem.Select += new System.ComponentModel.CancelEventHandler(elemFold_Select);
					elem.DoubleClick += new EventHandler(elemFold_DoubleClick);
					elem.ElementIcon = icoSol;
					// Child nodes carry the entry's document, not the solution XML, so
					// double-clicking one loads publications for the whole entry.
					elem.Tag = pxmlBusObj;

					arlSol.Add(elem);

					LoadDatawarehouse(pxmlBusObj, adxConsoleSolList, cmdDwhProvider, strId, strMainSrv, elem);
				}

				elemCmdsSrv.Childs = (CModuleScopeElement[])arlSol.ToArray(typeof(CModuleScopeElement));
				elemCmdsSrv.Expanded = true;

				CModuleScopeElement[] elems = new CModuleScopeElement[_lstBusObjElements.Values.Count];
				_lstBusObjElements.Values.CopyTo(elems, 0);

				// The selection is set again after Elements is replaced, so the selection ends on
				// the entry node.
				SelectedElement = elemCmdsSrv;
				Elements = elems;
				SelectedElement = elemCmdsSrv;
			}
			else // aucune solution publiée
			{
				// With no published solutions, children from an earlier load are removed.
				elemCmdsSrv.Childs = null;

				SelectedElement = elemCmdsSrv;
				Elements = (CModuleScopeElement[])new ArrayList(_lstBusObjElements.Values).ToArray(typeof(CModuleScopeElement));
			}
		}

		/// <summary>
		/// Construit les noeuds des datawarehouses d'une solution
		/// </summary>
		/// <param name="pxmlBusObj">import xml</param>
		/// <param name="adxConsoleSolList">CAdxConsoleSolList</param>
		/// <param name="node">XmlNode</param>
		/// <param name="strId">string</param>
		/// <param name="strMainSrv">string</param>
		/// <param name="elemSol">CModuleScopeElement</param>
		private void LoadDatawarehouse(XmlDocument pxmlBusObj, CAdxSolutionList adxConsoleSolList, XmlNode node, string strId, string strMainSrv, CModuleScopeElement elemSol)
		{
			// si publication d'un datawarehouse
			if (node.SelectNodes("./datawarehouses/datawarehouse").Count > 0)
			{
				ArrayList lstSrv = new ArrayList();

				foreach (XmlNode cmdsServer in node.SelectNodes("./datawarehouses/datawarehouse"))
				{
					string strServer = "";
					string strDwhId = cmdsServer.Attributes["id"].InnerText;
					string strDwhSrv = null;

					try
					{
						strDwhSrv = Server.GetFullHostName(cmdsServer.Attributes["host"].InnerText, _cfgConfig);
					}
					catch (Exception) { }

					// A datawarehouse with the same id and host as its parent solution is skipped,
					// so a solution does not list itself as a child.
					if (strId == strDwhId && strMainSrv == strDwhSrv)
						continue;

					if (adxConsoleSolList.Contains(strDwhId))
					{
						strServer = ((IAdxSolution)adxConsoleSolList[strDwhId]).Server;
					}

					string strSrvInfo = string.Format("[ID : {0}]", strDwhId);
					Icon icoSol = null;
					// Same rule as for solutions: a known console solution on the matching host
					// gets its label and product icon, anything else the lock icon.
					if (strServer == strDwhSrv)
					{
						IAdxSolution cmds = (IAdxSolution)adxConsoleSolList[strDwhId];
						if (cmds.Label != null && cmds.Label != "")
							strSrvInfo = cmds.Label + " " + strSrvInfo;

						icoSol = ModuleCtrl.GetProductIcon(cmds.Type, true, _cfgConfig);
					}
					else
					{
						icoSol = (Icon)Resources.ResourceHelper.GetResource(
							Resources.ResourceTypes.ICON, "appliverrou16.ico", _cfgConfig);
					}

					CModuleScopeElement elem = new CModuleScopeElement(strSrvInfo);
					elem.Select += new System.ComponentModel.CancelEventHandler(elemFold_Select);
					elem.DoubleClick += new EventHandler(elemFold_DoubleClick);
					elem.ElementIcon = icoSol;
					elem.Tag = pxmlBusObj;

					lstSrv.Add(elem);
				}

				// If every datawarehouse was skipped, the solution node's children are left
				// unchanged and it is not expanded.
				if (lstSrv.Count > 0)
				{
					elemSol.Childs = (CModuleScopeElement[])lstSrv.ToArray(typeof(CModuleScopeElement));
					elemSol.Expanded = true;
				}
			}
		}
		#endregion
	}
}
