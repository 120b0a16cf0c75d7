/*
 * Shows the web services pools of a web server module as a tree of solution, folder, connection,
 * pool and pool-size nodes. It lets the user add pools, mark them for deletion, publish them, and
 * start, stop, restart or lock them. Launch fetches the solution list, the pool parameter
 * dictionary and the pool definitions over one ISadFsq connection, keeping each reply as a cached
 * child element of the shared _xmlWebServer document, and fetches pool states fresh every time.
 * LoadDicoDefs must run on the dictionary before the tree is built, because the _wssId fields it
 * fills are the element names that every pool filter and pool edit relies on. Each tree node
 * carries its XML node in Tag and edits change those XML copies; ButtonPublish_Click compares them
 * with the cached definitions, tests credentials, and hands a poolsetdef/pooldeldef request to a
 * progress dialog.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Reflection;
using log4net;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Webserver.Configurators;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.CommonControls;

namespace BeldeLix.Console.Webserver.ResultPanes
{
	/// <summary>
	/// Relies on members inherited from WebServerPanelBase that are not declared here:
	/// _xmlWebServer, _cfgConfig, _txtHelper, _webCtrl, _webScopePane, the action menu and toolbar
	/// arrays, the contextual menu, HasBeenModified and Refresh_ButtonClick.
	/// </summary>
	public class WebServerWebServicesPanel : WebServerPanelBase
	{
		/// <summary>
		/// Reply of the poolgetrepository request; its /x3webadmin/reply/data/params/param list is
		/// the set of pool parameters used to check, compare and create pools. It stays null until
		/// Launch gets that far, so publishing and adding need a successful Launch first.
		/// </summary>
		private XmlDocument _xmlPoolRepository = null;

		/// <summary>
		/// Element names of the pool parameters that play each console role (server, port, folder,
		/// solution, language, alias, label, max and initial size, user, password), filled by
		/// LoadDicoDefs from each param's consolemapping. They are empty strings until LoadDicoDefs
		/// runs, so it has to come before any method that builds an XPath from them.
		/// </summary>
		private string _wssIdServerParam = "";
		private string _wssIdPortParam = "";
		private string _wssIdFolderParam="";
		private string _wssIdSolutionParam="";
		private string _wssIdLangParam="";
		private string _wssIdAliasParam="";
		private string _wssIdLibParam="";
		private string _wssIdMaxSizeParam="";
		private string _wssIdInitSizeParam="";
		private string _wssIdUserParam="";
		private string _wssIdPasswdParam="";	
		
		/// <summary>
		/// Local toolbar for the selected pool; the position of each button in toolBar1 (start 0,
		/// stop 1, restart 2, lock 3) is what ToolBar1ButtonClick switches on.
		/// </summary>
		private ToolBarButton tbLock;
		private ToolBarButton tbRestart;
		private ToolBarButton tbStop;
		private ToolBarButton tbStart;
		private ToolBar toolBar1;
		private System.ComponentModel.IContainer components;
		private ImageList imageList1;
		private TreeView treeView1;
		private Splitter splitter1;
		private Panel panel3;
		/// <summary>
		/// Parameter editor whose Tag is the pool XML node being edited; SelectNode skips all work
		/// while it is null, and AdxComposant_ValueChanged writes through its Tag.
		/// </summary>
		private AdxComposant adxComposant1;

		#region constructeur
		/// <summary>
		/// Builds the controls, hides the bottom editor area, then fills the image list in the
		/// fixed order that every ImageIndex in this class depends on.
		/// </summary>
		public WebServerWebServicesPanel( ModuleWebServer pmodWebServer , XmlDocument pxmlWebServer ,Config pConfig ) : base( pmodWebServer , pxmlWebServer , pConfig )
		{
			InitializeComponent();
			
			labelMainTitle.Text = _txtHelper.GetText("tbcWebServices");
			icoSol.Image=((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"weblink32.ico",_cfgConfig)).ToBitmap();		
	
			#region suppression du panel d'édition	
			// Collapsing, hiding and disabling panel3 and its splitter leaves the tree filling
			// panelMain; Load repeats the same steps each time the panel is loaded.
			this.panel3.Height = 0;
			this.panel3.Visible = false;
			this.panel3.Enabled = false;
			this.splitter1.Enabled = false;
			this.splitter1.Visible = false;
			#endregion

			//Images pour le treeview :
			/*0 -> Pool de services
			  1 -> Pool de service à supprimer
			  2 -> Pool de services démarré & disponible
			  3 -> Pool de services arrêté
			  4 -> Pool de services en mode maintenance
			  5 -> Pool de services démarré mais indisponible
			  6 -> Pool de services verrouillé
			  
			  7 -> démarrer pool de services
			  8 -> arrêter pool de services
			  9 -> redémarrer pool de services
			  10 ->	suspendre pool de services
			  11 ->	mise à jour pool de services
			  12 ->	illustration d'un devoir de jugeote (solution non connectée, folder service non connecté)
			
			  13 ->	Menu des solutions : dossier dépôt
			  14 ->	Menu des solutions : dossier archive
			  15 ->	Menu des solutions : noeud A-Eng:X3 
			  16 ->	Menu des solutions : noeud X3 
			  17 ->	Menu des solutions : noeud de connexion (reste du monde)
			  18 ->	Limitation quantitative de la taille du pool
			*/
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"webservices_add.ico",_cfgConfig) );
			// Each Add appends, so position is index: add 0, delete mark 1, started 2, stopped 3,
			// update 4, warning 5, locked 6, toolbar icons 7 to 10, refresh 11, gray solution 12,
			// folder 13, archive folder 14, connection kinds 15 to 17, size node 18, services 19;
			// product icons added later in BuildSolutionNodes come after these 20.
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"webservices_del.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"webservices_start.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"webservices_stop.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"webservices_update.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"webservices_warning.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"webservices_lock.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"start16.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"stop16.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"restart16.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"pause16.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"refresh16.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"appliverrou16.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"fld16.ico",_cfgConfig) );
			
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"hfld16.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"main16.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"runtime16.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"test16.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"weblink16.ico",_cfgConfig) );
			imageList1.Images.Add( (Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"webservices.ico",_cfgConfig) );
	
			// toolBar1.ImageList is imageList1, so the local buttons reuse images 7 to 10 of the
			// same list.
			tbStart.ImageIndex = 7;
			tbStop.ImageIndex = 8;
			tbRestart.ImageIndex = 9;
			tbLock.ImageIndex = 10;
			tbStart.ToolTipText = _txtHelper.GetText("msgStartWSSPool");
			tbStop.ToolTipText = _txtHelper.GetText("msgStopWSSPool");
			tbRestart.ToolTipText = _txtHelper.GetText("msgRestartWSSPool");
			tbLock.ToolTipText = _txtHelper.GetText("msgSuspendWSSPool");	
		}
		#endregion

		#region code généré par le Concepteur de composants
		/// <summary>
		/// Designer layout: the tree fills panelMain between toolBar1 at the top and the splitter
		/// and panel3 at the bottom; the tree's AfterSelect and the toolbar's ButtonClick are the
		/// only events wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.tbStart = new System.Windows.Forms.ToolBarButton();
			this.tbStop = new System.Windows.Forms.ToolBarButton();
			this.tbRestart = new System.Windows.Forms.ToolBarButton();
			this.tbLock = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.icoSol)).BeginInit();
			this.panelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add( this.treeView1 );
			this.panelMain.Controls.Add( this.splitter1 );
			this.panelMain.Controls.Add( this.panel3 );
			this.panelMain.Controls.Add( this.toolBar1 );
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[]{this.tbStart, this.tbStop, this.tbRestart, this.tbLock});
			this.toolBar1.ButtonSize = new System.Drawing.Size(24, 24);
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point(3, 3);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(674, 28);
			this.toolBar1.TabIndex = 0;
			this.toolBar1.Wrappable = false;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar1ButtonClick);
			// 
			// tbStart
			// 
			this.tbStart.Name = "tbStart";
			// 
			// tbStop
			// 
			this.tbStop.Name = "tbStop";
			// 
			// tbRestart
			// 
			this.tbRestart.Name = "tbRestart";
			// 
			// tbLock
			// 
			this.tbLock.Name = "tbLock";
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// treeView1
			// 
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.FullRowSelect = true;
			this.treeView1.HideSelection = false;
			this.treeView1.ImageIndex = 0;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Location = new System.Drawing.Point(3, 31);
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = 0;
			this.treeView1.Size = new System.Drawing.Size(674, 212);
			this.treeView1.TabIndex = 1;
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeNode_AfterSelect);
			// 
			// splitter1
			// 
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(3, 243);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(674, 3);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(3, 246);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(674, 183);
			this.panel3.TabIndex = 3;
			// 
			// WebServerWebServicesPanel
			// 
			this.Name = "WebServerWebServicesPanel";
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.icoSol)).EndInit();
			this.panelMain.ResumeLayout(false);
			this.panelMain.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region theme
		/// <summary>
		/// Tells the base class which web server screen this panel is.
		/// </summary>
		protected override WebServerScreenType ScreenType { get {return WebServerScreenType.WEBSERVICES;}}
		#endregion

		#region menus
		/// <summary>
		/// Builds the action menu as add, delete and publish, then a separator, refresh and help;
		/// add and delete act on whatever node is selected in the tree.
		/// </summary>
		protected override void ConstructActionMenu()
		{
			CMenuEntry entryAddNew = new CMenuEntry(_txtHelper.GetText("btnAddPublish"),(Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"webservices_add.ico",_cfgConfig));
			entryAddNew.Clicked += new EventHandler(ButtonAdd_Click);
			
			CMenuEntry entryDel = new CMenuEntry(_txtHelper.GetText("btnDelPublish"),(Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"webservices_del.ico",_cfgConfig));
			entryDel.Clicked += new EventHandler(ButtonDel_Click);
			
			CMenuEntry entryPublish = new CMenuEntry(_txtHelper.GetText("btnPublish"),(Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"writerweb16.ico",_cfgConfig));
			entryPublish.Clicked += new EventHandler(ButtonPublish_Click);
			
			CMenuEntry entryRefresh = new CMenuEntry(_txtHelper.GetText("btnRefresh"),(Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"refresh16.ico",_cfgConfig) ,new EventHandler(this.Refresh_ButtonClick) );	

			CMenuEntry entryHelp = new CMenuEntry(_txtHelper.GetText("btnHelp"),(Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"help16.ico",_cfgConfig) ,new EventHandler(this.HelpWeb));
			
			CMenuEntry entrySep = new CMenuEntry();
			entrySep.Separator = true;
			
			this._actionMenu = new IMenuEntry[]{ entryAddNew,entryDel,entryPublish,entrySep,entryRefresh,entryHelp };
		}
		#endregion

		#region Toolbar
		/// <summary>
		/// Same actions as the menu, as toolbar buttons; the Tag strings on add, delete and publish
		/// are the ids contextMenuStrip_Opening switches on, while refresh and help carry none.
		/// </summary>
		protected override void ContructActionToolBar()
		{
			CToolBarButton toolItemAddNew = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"webservices_add.ico",_cfgConfig));
			toolItemAddNew.Clicked += new EventHandler(ButtonAdd_Click);
			toolItemAddNew.ToolTipText = _txtHelper.GetText("msgAddNewWSSPool");
			toolItemAddNew.Text = _txtHelper.GetText("btnAddPublish");
			toolItemAddNew.Tag = "btnAddPublish";
			
			CToolBarButton toolItemDel = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"webservices_del.ico",_cfgConfig));
			toolItemDel.Clicked += new EventHandler(ButtonDel_Click);
			toolItemDel.ToolTipText = _txtHelper.GetText("msgDelWSSPool");
			toolItemDel.Text = _txtHelper.GetText("btnDelPublish");
			toolItemDel.Tag = "btnDelPublish";
			
			CToolBarButton toolItemPublish = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"writerweb16.ico",_cfgConfig));
			toolItemPublish.Clicked += new EventHandler(ButtonPublish_Click);
			toolItemPublish.ToolTipText = _txtHelper.GetText("msgSetPoolWSSPool");
			toolItemPublish.Text = _txtHelper.GetText("btnPublish");
			toolItemPublish.Tag = "btnPublish";
						
			CToolBarButton toolItemSeparator = new CToolBarButton();
			toolItemSeparator.Separator = true;
			
			CToolBarButton toolItemRefresh = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON,"refresh16.ico",_cfgConfig));
			toolItemRefresh.Clicked += new EventHandler(this.Refresh_ButtonClick);  
			toolItemRefresh.Text =  _txtHelper.GetText("btnRefresh");
			toolItemRefresh.ToolTipText = _txtHelper.GetText("tipRefreshScreen");

			CToolBarButton itemHelp = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"help16.ico",_cfgConfig),new EventHandler(this.HelpWeb));
			itemHelp.Text = _txtHelper.GetText("btnHelp");
			itemHelp.ToolTipText = _txtHelper.GetText("tipHelp");

			// Load passes this array to SetActionToolBar, which turns it into the tree's context
			// menu.
			this._actionToolBar = new CToolBarButton[]{toolItemAddNew,toolItemDel,toolItemPublish,toolItemSeparator,toolItemRefresh,itemHelp};
		}
		#endregion

		/// <summary>
		/// Effectue certains traitements lors de l'ouverture du menu context
		/// </summary>
		/// <param name="sender">Menu Contextuel</param>
		/// <param name="e">AUcun paramètre</param>
		protected override void contextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			// Only items built by SetActionToolBar carry a Tag (their button), so separators and
			// untagged items are left as they are.
			foreach(object entry in this.ContextualMenuStrip.Items)
			{
				ToolStripMenuItem item = entry as ToolStripMenuItem;
				if(item != null && item.Tag != null)
				{
					// Default rule for every tagged item: a node that carries XML must be
					// selected.
					item.Enabled = this.treeView1.SelectedNode != null && this.treeView1.SelectedNode.Tag != null;
	
					CToolBarButton toolItem = item.Tag as CToolBarButton;
					string entryID = null;
				
					if(toolItem != null)
					{
						// The button's Tag is the text id set in ContructActionToolBar; refresh
						// and help have none, so they keep the default rule.
						entryID = toolItem.Tag as string;
					}

					//Travail sur les items du menu
					XmlNode nodeData = this.treeView1.SelectedNode != null ? (XmlNode)this.treeView1.SelectedNode.Tag : null;					
					if(entryID != null && nodeData != null)
					{
						switch(entryID)
						{
							//Gestion des droits pour l'ajout
							case "btnAddPublish":
								// Add is allowed only on a connection node; its grandparent is the
								// solution node, which has image 12 when the console does not know
								// that solution on that host.
								item.Enabled = (nodeData.Name == "connexion"
													?this.treeView1.SelectedNode.Parent.Parent.ImageIndex != 12
													:false);
								break;
							//Gestion des droits pour la suppression
							case "btnDelPublish":
								// Delete is allowed only on a pool (entries) node.
								item.Enabled = (nodeData.Name == "entries"
									?this.treeView1.SelectedNode.Parent.Parent.ImageIndex != 12
									:false);
								break;
						}
					}
				}					
			}							
		}

		/// <summary>
		/// Rebuilds the contextual menu: the default items, then, when there are buttons, a
		/// separator followed by one menu item per button, or a separator for separator buttons.
		/// Each item keeps its button in Tag and routes its click through MenuStripClick to the
		/// button's own handler, so menu and toolbar run the same code. Returns at once when there
		/// is no contextual menu.
		/// </summary>
		protected void SetActionToolBar( ToolStripItem[] defaultItems , IToolBarButton[] pButtons )
		{
			if(this.ContextualMenuStrip == null)
				return;

			this.ContextualMenuStrip.Items.Clear();
			
			if(defaultItems != null && defaultItems.Length > 0 )
			{
				this.ContextualMenuStrip.Items.AddRange( defaultItems );
			}	
			
			if(pButtons != null && pButtons.Length > 0 )
			{
				// The leading separator goes in only when buttons follow, so an empty array leaves
				// no stray separator.
				this.ContextualMenuStrip.Items.Add(new ToolStripSeparator());
			}	

			if(pButtons != null)
			{
				foreach( IToolBarButton button in pButtons )
				{
					if(button.IsSeparator())
					{
						this.ContextualMenuStrip.Items.Add(new ToolStripSeparator());
					}
					else
					{
						ToolStripMenuItem mnuItem = new ToolStripMenuItem(button.Text);
						mnuItem.Image = button.Icon == null ? null : button.Icon.ToBitmap();
						mnuItem.Click +=new EventHandler(this.MenuStripClick);
						mnuItem.Tag = button;
						// Shortcut keys are copied and displayed only when the button defines one.
						if(button.ShortCut != Keys.None)
						{
							mnuItem.ShortcutKeys = button.ShortCut;                         
							mnuItem.ShowShortcutKeys = true;
							mnuItem.ShortcutKeyDisplayString = button.ShortCut.ToString();
						}					
					
						this.ContextualMenuStrip.Items.Add(mnuItem);
					}					
				}
			}	
		}

		/// <summary>
		/// Traite le clic sur le menu
		/// </summary>
		/// <param name="sender">Menu Contextuel</param>
		/// <param name="e">Aucun paramètre</param>
		private void MenuStripClick(object sender, EventArgs e)
		{
			// Disabled items do nothing; otherwise the button stored in Tag by SetActionToolBar is
			// clicked, which raises the same Clicked handlers as the toolbar.
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if(menuItem != null)
			{
				if(menuItem.Enabled)
				{
					IToolBarButton toolItem = menuItem.Tag as IToolBarButton;					
					toolItem.Click();
				}
			}
		}
		
		#region utilitaires assitanat

		/// <summary>
		/// Resets the panel: hides the editor area, empties the tree and disables the four pool
		/// buttons, then stops when the WEB component read from the module element is not ACTIVE.
		/// Only when it is active does it build the context menu from _actionToolBar and attach it
		/// to the tree.
		/// </summary>
		public override bool Load()
		{
			#region suppression du panel d'édition	
			this.panel3.Height = 0;
			this.panel3.Visible = false;
			this.panel3.Enabled = false;
			this.splitter1.Enabled = false;
			this.splitter1.Visible = false;			
			#endregion
			
			// BeginUpdate and EndUpdate keep the tree from repainting while it is cleared.
			this.treeView1.BeginUpdate();			
			this.treeView1.Nodes.Clear();			
			this.treeView1.EndUpdate();	
			
			this.tbStart.Enabled = false;
			this.tbStop.Enabled  = false;
			this.tbRestart.Enabled = false;
			this.tbLock.Enabled = false;			
	
			XmlDocument xmlModule = new XmlDocument();
			// FromXml is given a separate document holding only the module element of the web
			// server XML.
			xmlModule.LoadXml(_xmlWebServer.DocumentElement.SelectSingleNode("./module").OuterXml);
			if(CAdxComponentFactory.GetAdxComponentFromType("WEB", true, _cfgConfig).FromXml(xmlModule).Status != CAdxComponentStatus.ACTIVE)
			{
				// base.Load still runs on this path before the error box, but false is returned so
				// the caller knows the panel cannot be used.
				base.Load();
				MessageBox.Show(_txtHelper.GetText("msgWebNeedConfig"),_txtHelper.GetText("msgLoadWebService"),MessageBoxButtons.OK , MessageBoxIcon.Error);
				return false;
			}	
			
			// No default items are passed, so the menu holds only the action buttons after a
			// leading separator.
			this.SetActionToolBar(new ToolStripItem[]{}, _actionToolBar);
			this.treeView1.ContextMenuStrip = this.ContextualMenuStrip;
			return base.Load();
		}

		/// <summary>
		/// Charge les informations de publications dans l'XML principal.
		/// </summary>
		public override void Launch()
		{
			#region demande de l'XML de description des pools de services
			// The web server host comes from the module's component.web.servername; if LoadServer
			// fails, nothing is loaded and no message is shown.
			IServer lobjAdxServer = ServerProvider.GetServer( _xmlWebServer.DocumentElement.SelectSingleNode("./module/component.web.servername").InnerText ,_cfgConfig);
			if( _webCtrl.LoadServer( lobjAdxServer ,_cfgConfig) )
			{
				ISadFsq fsq = ClientBuilder.NewSadfsq( lobjAdxServer ,_cfgConfig);
				
				// One ISadFsq connection serves all the admin requests below and is closed at the
				// end.
				string responseCode = fsq.Connect();
				
				
				
				// On a failed connect the user sees the response code in the status bar and a
				// message box, and nothing is loaded.
				if( responseCode != AdxServer.CST_RESPONSE_OK  )
				{

					_webScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
					MessageBox.Show( _txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + responseCode ,_txtHelper.GetText("errConnectEchec"),MessageBoxButtons.OK , MessageBoxIcon.Error );
					return;
				}
				
				#region message d'information
				_webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info,_txtHelper.GetText("msgRecupPub"));
				#endregion

				#region interrogation de l'assistant : recupération des informations de publications en cours
				// xmlPoolsDefs receives the getx3world reply (solutions, folders, connections),
				// xmlPoolsRepository the poolgetdef reply (the defined pools) and xmlPoolsStates
				// the poolgetstate reply; the poolgetrepository dictionary goes to the field.
				XmlDocument xmlPoolsDefs=null;
				XmlDocument xmlPoolsRepository=null;
				XmlDocument xmlPoolsStates=null;
				
				// Each reply is cached under an element named after its request on _xmlWebServer's
				// root. When that cache exists, a fresh copy of its x3webadmin child is used
				// instead of asking the server, and responseCode is set to OK so the chain goes
				// on.
				if(_xmlWebServer.DocumentElement.SelectSingleNode("./getx3world") != null)
				{
					xmlPoolsDefs = new XmlDocument();
					xmlPoolsDefs.AppendChild(xmlPoolsDefs.ImportNode(_xmlWebServer.DocumentElement.SelectSingleNode("./getx3world/x3webadmin"), true));
					responseCode = "OK";
				}
				else				
				{
					responseCode = _webCtrl.AdxAdminRequest( _xmlWebServer,
															 fsq,
															 this._webCtrl.GetXmlRequest(_xmlWebServer, "getx3world"),
															 out xmlPoolsDefs);
				}				
				#endregion		
		
				#region interrogation de l'assistant : récupération de la description des paramètres des pools de services
				// Each step runs only if the previous one answered OK, so the first failure skips
				// every later request and ends in the error box below.
				if(responseCode == "OK")
				{					
					// The cache is written only when the reply came from the server. It is an
					// imported copy, so later changes the tree makes to the working document do
					// not reach the cache.
					if(_xmlWebServer.DocumentElement.SelectSingleNode("./getx3world") == null)
					{
						XmlNode nodeCache = _xmlWebServer.CreateElement("getx3world");
						nodeCache.AppendChild(_xmlWebServer.ImportNode(xmlPoolsDefs.DocumentElement, true));
						_xmlWebServer.DocumentElement.AppendChild(nodeCache);
					}
				
					_webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info,_txtHelper.GetText("msgLoadRepositoryWSSPool"));
					
					if(_xmlWebServer.DocumentElement.SelectSingleNode("./poolgetrepository") != null)
					{
						this._xmlPoolRepository = new XmlDocument();
						this._xmlPoolRepository.AppendChild(this._xmlPoolRepository.ImportNode(_xmlWebServer.DocumentElement.SelectSingleNode("./poolgetrepository/x3webadmin"), true));
						responseCode = "OK";
					}
					else
					{
						responseCode = _webCtrl.AdxAdminRequest(	_xmlWebServer,
															fsq,
															this._webCtrl.GetXmlRequest(_xmlWebServer, "poolgetrepository"),
															out this._xmlPoolRepository);		
					}
				}				
				#endregion

				#region interrogation de l'assistant : récupération des informations de publication en cours	
				if(responseCode == "OK")
				{					
					if(_xmlWebServer.DocumentElement.SelectSingleNode("./poolgetrepository") == null)
					{
						XmlNode nodeCache = _xmlWebServer.CreateElement("poolgetrepository");
						nodeCache.AppendChild(_xmlWebServer.ImportNode(_xmlPoolRepository.DocumentElement, true));
						_xmlWebServer.DocumentElement.AppendChild(nodeCache);
					}	
				
					// Must run before BuildSolutionNodes, because it sets the _wssId element names
					// used by the pool filter and by every pool edit.
					this.LoadDicoDefs(this._xmlPoolRepository);
					_webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info,_txtHelper.GetText("msgLoadDefWSSPool"));
					
					// ButtonPublish_Click removes this poolgetdef cache after publishing, so the
					// next refresh asks the server for definitions again.
					if(_xmlWebServer.DocumentElement.SelectSingleNode("./poolgetdef") != null)
					{
						xmlPoolsRepository = new XmlDocument();
						xmlPoolsRepository.AppendChild(xmlPoolsRepository.ImportNode(_xmlWebServer.DocumentElement.SelectSingleNode("./poolgetdef/x3webadmin"), true));
						responseCode = "OK";
					}
					else
					{
						responseCode = _webCtrl.AdxAdminRequest(	_xmlWebServer,
															fsq,
															this._webCtrl.GetXmlRequest(_xmlWebServer, "poolgetdef"),
															out xmlPoolsRepository);
					}
				}				
				#endregion

				#region interrogation de l'assistant : récupération des informations de publication en cours
				if(responseCode == "OK")
				{					
					if(_xmlWebServer.DocumentElement.SelectSingleNode("./poolgetdef") == null)
					{
						XmlNode nodeCache = _xmlWebServer.CreateElement("poolgetdef");
						nodeCache.AppendChild(_xmlWebServer.ImportNode(xmlPoolsRepository.DocumentElement, true));
						_xmlWebServer.DocumentElement.AppendChild(nodeCache);
					}	
				
					_webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info,_txtHelper.GetText("msgLoadStateWSSPool"));
					
					// States are never cached, so each Launch shows the current run state of every
					// pool.
					responseCode = _webCtrl.AdxAdminRequest(	_xmlWebServer,
															fsq,
															this._webCtrl.GetXmlRequest(_xmlWebServer, "poolgetstate"),
															out xmlPoolsStates);
				}				
				#endregion

				#region travail sur nodes
				if(responseCode == "OK")
				{
					// The console's own solution list decides which server solutions appear as
					// known, with label and icon, and which appear as gray unknown ones.
					CAdxSolutionList adxSolutionCtrlSolList = ModuleCtrl.getSolutionListDelegate();					
					XmlNodeList xmlNodesSolutions = xmlPoolsDefs.SelectNodes("/x3webadmin/reply/data/solutions/solution");
	
					this.BuildSolutionNodes( xmlPoolsRepository , xmlPoolsStates , adxSolutionCtrlSolList, xmlNodesSolutions );
				}
				else
				{
					_webScopePane.Console.FastDialog.CloseAlert();
					MessageBox.Show( _txtHelper.GetText("msgErrPoolFillWSSPool") + Config.LocalPlatformBr + responseCode ,_txtHelper.GetText("errCommandLaunch"),MessageBoxButtons.OK , MessageBoxIcon.Error);
				}		
				#endregion		

				// Closes the info alert and the connection on both the success and the error
				// paths.
				_webScopePane.Console.FastDialog.CloseAlert();
				fsq.Close();
			}
			#endregion
		}
		#endregion
		
		#region remplissage visuel
		/// <summary>
		/// Adds one root node per server solution, with one child per folder and, under each
		/// folder, one node per connection of that solution; BuildWebserviceNodes then adds the
		/// pool nodes under each connection. A solution counts as known only if the console list
		/// holds its id with the same server as the full host name of its application-server
		/// connection. Otherwise it gets image 12 and gray text, which the add, delete and toolbar
		/// handlers treat as read-only.
		/// </summary>
		private void BuildSolutionNodes( XmlDocument xmlPoolDefs , XmlDocument xmlPoolStates , CAdxSolutionList adxConsoleSolList, XmlNodeList lstSvc)
		{
			if(lstSvc.Count > 0)
			{
				foreach(XmlNode nodeSvc in lstSvc)
				{
					// The id attribute is required; a solution without one throws here.
					string curSolID = nodeSvc.Attributes["id"].InnerText;
					string hostNameMain = null;
					string portMain = null;
					// When no connection is marked applisrv='yes', the exception is swallowed and
					// both values stay null; the main port then matches no connection port in the
					// icon choice below.
					try
					{
						hostNameMain = Server.GetFullHostName( nodeSvc.SelectSingleNode("./connexions/connexion[@applisrv='yes']/host").Attributes["id"].InnerText , _cfgConfig);
						portMain     = nodeSvc.SelectSingleNode("./connexions/connexion[@applisrv='yes']/port").Attributes["id"].InnerText;
					}
					catch(Exception) { }

					string curConsoleSolHost = "";
					int indexIconSolType = 0;
					TreeNode itemSol = null;
					
					//Recherche de la solution correspondant avec la solution courante des pool de service
					_webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info,_txtHelper.GetText("msgRecupPub"));
					// Example: server solution S1 whose application-server host resolves to h1 is
					// known only when the console list has S1 with Server h1; the same id on
					// another server stays gray.
					if(adxConsoleSolList.Contains(curSolID) && ((IAdxSolution)adxConsoleSolList[curSolID]).Server == hostNameMain  )
					{
						curConsoleSolHost = ((IAdxSolution)adxConsoleSolList[curSolID]).Server;
					}
					
					//Recherche les Paramètres de la soulution courante des pools de services
					if(curConsoleSolHost == hostNameMain )
					{
						IAdxSolution curAdxSol = (IAdxSolution)adxConsoleSolList[nodeSvc.Attributes["id"].InnerText];
						string curSolLabel = curAdxSol.Label;
						// The product icon is appended to the image list and its returned index is
						// used, so it lies past the 20 fixed images and grows with each Launch.
						indexIconSolType = imageList1.Images.Add( (Bitmap)ModuleCtrl.GetProductIcon(curAdxSol.Type ,true ,_cfgConfig).ToBitmap() ,Color.Transparent ); 						
						itemSol = new TreeNode( curSolLabel + " [ID:" + curSolID + "]", indexIconSolType ,indexIconSolType );
						
						_webCtrl.CreateNewNodeSolution( _xmlWebServer, curAdxSol );
					}
					else
					{
						// Unknown solutions show only their id and image 12; their folder,
						// connection and pool nodes copy this gray color.
						itemSol = new TreeNode( "[ID:" + curSolID + "]",12,12);
						itemSol.ForeColor = SystemColors.GrayText;
					}
					
					_webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info,_txtHelper.GetText("msgRecupPub"));
					itemSol.Tag = nodeSvc;
					
					string existsFolder ="";
					XmlNodeList lstFolders = nodeSvc.SelectNodes("./dossiers/dossier");
					if(lstFolders.Count > 0)
					{
						ArrayList arrListeFolders = new ArrayList();
						foreach(XmlNode nodeFolder in lstFolders)
						{		
							existsFolder = nodeFolder.Attributes["id"].InnerText;
							TreeNode fdNode = null;
							nodeFolder.InnerXml = nodeFolder.InnerXml;
							// Archive folders show the folder they archive in parentheses and get
							// image 14; other folders get 13.
							if(nodeFolder.Attributes["archiveof"] != null)
							{
								fdNode = new TreeNode( existsFolder + " (" + nodeFolder.Attributes["archiveof"].InnerText + ")" , 14 ,14);
							}
							else
							{
								fdNode = new TreeNode( existsFolder  ,13,13);
							}
							
							fdNode.Tag = nodeFolder;
							fdNode.ForeColor = itemSol.ForeColor;
							
							#region partie pas claire
							//Liste des connectins du service
							XmlNodeList lstConnexions = nodeSvc.SelectNodes("./connexions/connexion");
							ArrayList arrServList = new ArrayList();
							foreach(XmlNode nodeConnexion in lstConnexions)
							{
								string strHostID = nodeConnexion.Attributes["id"].InnerText;
								string strHostName = Server.GetFullHostName( nodeConnexion.SelectSingleNode("./host").Attributes["id"].InnerText ,_cfgConfig);
								string strPort = nodeConnexion.SelectSingleNode("./port").Attributes["id"].InnerText;
								TreeNode nodeServeur = new TreeNode( strHostID + " - " +  strHostName + " (" +  strPort + ")" ); 
								nodeServeur.ForeColor = itemSol.ForeColor;
								nodeServeur.Tag = nodeConnexion;
								//Dans le cas ou c'est la solution courante actuelle

								if(nodeConnexion.Attributes["applisrv"] != null)
								{
									nodeServeur.ImageIndex = 15;
									nodeServeur.SelectedImageIndex = 15;
								}
								else if(strPort == portMain)
								{
									nodeServeur.ImageIndex = 16;
									nodeServeur.SelectedImageIndex = 16;								
								}
								else
								{
									nodeServeur.ImageIndex = 17;
									nodeServeur.SelectedImageIndex = 17;
								}	

								//Filtre des entries correspondant aux serveurs dont il faut rechercher les services
								string filterXPath = "/x3webadmin/reply/data/admreply/entries";
								// Selects the poolgetdef entries whose solution, port and server
								// parameters match this solution and connection, for example
								// entries[P1='S1'][P2='1801'][P3='h1'] when LoadDicoDefs named
								// those parameters P1, P2 and P3; the server is compared with the
								// full host name.
								filterXPath += "[" + _wssIdSolutionParam + "='" + curSolID + "']";
								filterXPath += "[" + _wssIdPortParam + "='" + strPort + "']";
								filterXPath += "[" + _wssIdServerParam + "='" + strHostName + "']";
								XmlNodeList lstConnectionWebSrvs = xmlPoolDefs.SelectNodes(filterXPath);

								this.BuildWebserviceNodes( xmlPoolStates, nodeSvc, existsFolder , itemSol ,fdNode ,nodeServeur ,lstConnectionWebSrvs);
							
								arrServList.Add(nodeServeur);
							}
							
							// A folder's connections are added in one AddRange, after their pool
							// nodes have been built.
							fdNode.Nodes.AddRange((TreeNode[])arrServList.ToArray(typeof(TreeNode)));
							#endregion
							arrListeFolders.Add(fdNode);										
						}
						
						itemSol.Nodes.AddRange((TreeNode[])arrListeFolders.ToArray(typeof(TreeNode)));
					}
					
						

					// Each solution is added and the whole tree expanded as it arrives;
					// BeginUpdate and EndUpdate limit this to one repaint per solution.
					this.treeView1.BeginUpdate();
					this.treeView1.Nodes.Add(itemSol);
					this.treeView1.ExpandAll();
					this.treeView1.EndUpdate();		
				}
			}
		}
		
		/// <summary>
		/// Adds under nodeAdxSrv one node per entry of lstWebSrvs that belongs to folder
		/// strFolders, each with a child showing initial size, maximum size and language. The
		/// pool's icon comes from its state in xmlPoolStates. Its Tag is a copy of the entry
		/// appended under the solution's XML node, and that copy is what later edits and
		/// ButtonPublish_Click work on.
		/// </summary>
		private void BuildWebserviceNodes( XmlDocument xmlPoolStates ,XmlNode nodePublishedSolution , string strFolders , TreeNode item , TreeNode treeFolder , TreeNode nodeAdxSrv , XmlNodeList lstWebSrvs)
		{			
			if(lstWebSrvs.Count>0)
			{
				ArrayList serviceNodes = new ArrayList();
				foreach(XmlNode nodeWebService in lstWebSrvs)
				{						
					#region decompactage@
					string folderService = nodeWebService.SelectSingleNode("./" + _wssIdFolderParam).InnerText;
					// An entry belongs to the folder when its folder value is the folder itself or
					// ends with '@' plus the folder; that is the host@folder form
					// ButtonPublish_Click writes for pools on non-application-server connections.
					if(strFolders == folderService || folderService.EndsWith("@" + strFolders))
					{
						if(folderService.IndexOf("@" + strFolders) != -1)
						{
							// Rewrites the compact form back to the bare folder in the poolgetdef
							// copy, for example h1@DEMO becomes DEMO; publishing adds the host
							// prefix again.
							nodeWebService.SelectSingleNode("./" + _wssIdFolderParam).InnerText = strFolders;
						}
					#endregion
					
						// The id attribute and the alias and label elements are required; size and
						// language may be absent, and then they show as empty in the size node's
						// text.
						string id = nodeWebService.Attributes["id"].InnerText;
						string alias = nodeWebService.SelectSingleNode("./" + _wssIdAliasParam).InnerText;
						string lib = nodeWebService.SelectSingleNode("./" + _wssIdLibParam).InnerText;
						string maxsize = (nodeWebService.SelectSingleNode("./" + _wssIdMaxSizeParam)==null?null:nodeWebService.SelectSingleNode("./" + _wssIdMaxSizeParam).InnerText);
						string initsize = (nodeWebService.SelectSingleNode("./" + _wssIdInitSizeParam)==null?null:nodeWebService.SelectSingleNode("./" + _wssIdInitSizeParam).InnerText);
						string lang = (nodeWebService.SelectSingleNode("./" + _wssIdLangParam)==null?null:nodeWebService.SelectSingleNode("./" + _wssIdLangParam).InnerText);
						string curLabel;
						// Example: label Orders with alias WS1 shows as 'Orders - [ID:WS1]'; an
						// empty label leaves '[ID:WS1]'.
						if(lib!="")
						{
							curLabel = lib + " - [ID:" + alias + "]";
						}
						else
						{
							curLabel = "[ID:" + alias + "]";
						}
						
						TreeNode itemState = new TreeNode("... "
															+ "(initsize: " + (initsize) + ", maxsize: " + maxsize + ", language: " + lang + ")"
															,18
															,18);
						itemState.ForeColor = item.ForeColor;						
						
						// The size node's Tag is the max-size element, or null when absent, so
						// selecting it never counts as a pool selection.
						itemState.Tag = nodeWebService.SelectSingleNode("./" + _wssIdMaxSizeParam);						

						// Every pool needs an entry with a state attribute in the poolgetstate
						// reply, or this line throws.
						string state = xmlPoolStates.SelectSingleNode("//x3webadmin/reply/data/admreply/entries[@id='" + id + "']").Attributes["state"].InnerText;
						
						// State codes map to icons: 7, 2, 1, 24 and 23 to started (2); 11, 3 and 4
						// to stopped (3); 22, 6, 21 and 5 to locked (6); any other code to warning
						// (5). UpdateToolbarFromEntrieNode reads these indices back to enable
						// buttons.
						int imageIndex = 19;
						if(state=="7" || state=="2" ||state=="1" || state=="24" || state=="23")//Démarré & Disponible |
							imageIndex = 2;
						else if(state=="11" || state=="3" || state=="4")//  Arrêté
							imageIndex = 3;
						else if(state=="22" || state=="6" || state=="21" || state=="5")
							imageIndex = 6;
						else
							imageIndex = 5;
							
						TreeNode serviceNode = new TreeNode(curLabel ,imageIndex ,imageIndex);	
						serviceNode.ForeColor = item.ForeColor;
						
						// The copy belongs to the solution node's document, so later edits change
						// it and not the poolgetdef copy used as filter input.
						XmlNode newNode = nodePublishedSolution.OwnerDocument.ImportNode(nodeWebService, true);
						nodePublishedSolution.AppendChild(newNode);	
						serviceNode.Tag = newNode; //On met en tag le Pool de service trouvé afin d'avoir son ID()
						
						serviceNode.Nodes.Add(itemState);
						
						// Pools of gray solutions are left collapsed.
						if(item.ImageIndex != 12)
						{
							serviceNode.Expand();
							nodeAdxSrv.Expand();
							treeFolder.Expand();
							item.Expand();
						}
						
						serviceNodes.Add(serviceNode);
					}
				}
				
				nodeAdxSrv.Nodes.AddRange((TreeNode[])serviceNodes.ToArray(typeof(TreeNode)));
			}
		}
		#endregion
		
		#region Execution of ToolBar Commands
		/// <summary>
		/// Publication d'un ensemble définition de pools de services
		/// </summary>
		protected void ButtonPublish_Click(object sender, System.EventArgs e)
		{	
			// Collected results: modified or new pools, pools marked for deletion, and the clients
			// returned by the credential checks. nodeMissingParams remembers the last pool found
			// lacking a mandatory value.
			bool checkAllParams = true;
			ArrayList arrWebSrvAdd = new ArrayList();
			ArrayList arrWebSrvModif = new ArrayList();
			ArrayList arrWebSrvDel = new ArrayList();
			ArrayList arrCliDel = new ArrayList();
			TreeNode nodeMissingParams = null ;
			
			#region Gestion Des Ajout/Modification/Supprssion Des Pool de Services
			
			// The cached poolgetdef reply is the baseline of what the server already has, so
			// publishing needs a Launch that got at least that far.
			XmlDocument xmlCurPublishedDocs = new XmlDocument();
			xmlCurPublishedDocs.AppendChild(xmlCurPublishedDocs.ImportNode(_xmlWebServer.DocumentElement.SelectSingleNode("./poolgetdef/x3webadmin"),true));
			#region boucle de parcours sur les noeuds de l'arbre
			// Tree depth is fixed as solution, folder, connection, pool; the size nodes below
			// pools are not visited.
			foreach(TreeNode solNode in treeView1.Nodes)
			{
				foreach(TreeNode folderNode in solNode.Nodes)
				{
					string strCurFolderHostname = "";
					
					string strFolder = ((XmlNode)folderNode.Tag).Attributes["id"].InnerText;
					// Finds the raw host id of the folder's application-server connection. If
					// several connections are marked, the last one wins; if none is, it stays
					// empty.
					foreach(TreeNode nodeHost in folderNode.Nodes)
					{
						XmlNode hostNode = (XmlNode)nodeHost.Tag;
						if(hostNode.Attributes["applisrv"] != null)
						{
							strCurFolderHostname = hostNode.SelectSingleNode("./host").Attributes["id"].InnerText;
						}														
					}
										
					foreach(TreeNode hostNode in folderNode.Nodes)
					{
						XmlNode hostNodeData = (XmlNode)hostNode.Tag;
						bool isAppliSrv = hostNodeData.Attributes["applisrv"] != null;
						string strHost = hostNodeData.SelectSingleNode("./host").Attributes["id"].InnerText;
						string strPort = hostNodeData.SelectSingleNode("./port").Attributes["id"].InnerText;						

						foreach(TreeNode poolServiceNode in hostNode.Nodes)
						{
							XmlNode nodePoolService = (XmlNode)poolServiceNode.Tag;
							
							// Image 1 means marked for deletion by ButtonDel_Click; every other
							// pool, including new ones with image 0, is checked and compared.
							if(poolServiceNode.ImageIndex != 1)
							{
								bool isModif = false;
								
								string strID = nodePoolService.Attributes["id"].InnerText;
								
								XmlNode resultNode = xmlCurPublishedDocs.SelectSingleNode("//entries[@id='" + strID + "']");
								// A pool whose id is not in the baseline is new and always counts
								// as modified.
								if(resultNode == null)
								{
									isModif = true;
								}								
								
								// For each repository parameter, a value is required when optional
								// is set to false, and any value that differs from the baseline
								// marks the pool as modified.
								XmlNodeList webSvcParams = this._xmlPoolRepository.SelectNodes("/x3webadmin/reply/data/params/param");
								foreach(XmlNode nodeWsSrvParam in webSvcParams)
								{
									string idWebSrvParam = nodeWsSrvParam.Attributes["id"].InnerText;
									
									//Contrôle des paramètres obligatoires
									if( nodeWsSrvParam.SelectSingleNode("./optional") != null
										&& !bool.Parse(nodeWsSrvParam.SelectSingleNode("./optional").InnerText) 
										&& nodePoolService.SelectSingleNode("./" + idWebSrvParam).InnerText == "" 
										)
									{//Ce champ manque et est obligatoire
										checkAllParams = false;
										nodeMissingParams = poolServiceNode;
										// break leaves only the parameter loop; the tree walk goes
										// on, so the last incomplete pool is the one shown.
										break;
									}
									
									if(resultNode != null)
									{
										// A parameter missing from the baseline counts as a change
										// only if the pool now has a non-empty value for it.
										if(resultNode.SelectSingleNode("./" + idWebSrvParam) == null )
										{
											if(nodePoolService.SelectSingleNode("./" + idWebSrvParam) != null && nodePoolService.SelectSingleNode("./" + idWebSrvParam).InnerText != ""  )
											{
												isModif = true;
											}
										}
										else if(resultNode.SelectSingleNode("./" + idWebSrvParam).InnerText != nodePoolService.SelectSingleNode("./" + idWebSrvParam).InnerText)
										{
											isModif = true;
										}
									}
								}
								
								//#cas discriminant
								if(!isAppliSrv)
								{
									// For pools under a non-application-server connection the
									// folder value becomes host@folder, so h1 and DEMO give
									// h1@DEMO. This is written into the tree's XML node even when
									// the parameter check later stops the publish.
									nodePoolService.SelectSingleNode("./" + _wssIdFolderParam).InnerText = strCurFolderHostname + "@" + strFolder;
								}
														
								
								if(isModif)
								{										
									arrWebSrvModif.Add(nodePoolService);
								}										
							}
							else
							{
								arrWebSrvDel.Add(nodePoolService);
							}
						}
					}
				}
			}
			#endregion			
			//travail sur contrôle des paramètres
			if(!checkAllParams)
			{
				// Expands the pool and its connection, folder and solution, selects it, and stops
				// with no request sent.
				nodeMissingParams.Expand();
				nodeMissingParams.Parent.Expand();
				nodeMissingParams.Parent.Parent.Expand();
				nodeMissingParams.Parent.Parent.Parent.Expand();
				this.treeView1.SelectedNode = nodeMissingParams;
				this.SelectNode((XmlNode)nodeMissingParams.Tag);
				MessageBox.Show(_txtHelper.GetText("msgErrParamsWSSPool"),_txtHelper.GetText("msgSetPoolWSSPool"),MessageBoxButtons.OK , MessageBoxIcon.Error);
				return;
			}
			#endregion				
						
			#region Création Du XML de demande des Pool de Services Editées + Modifications(mais avant, définition du nom de fichier)			
			// The request root holds a poolsetdef request and, when there are deletions, a
			// pooldeldef request appended as a second request element.
			XmlDocument xmlDocRequest = new XmlDocument();
			xmlDocRequest.LoadXml( "<x3webadmin>" +
										"<request id=\"poolsetdef\">" +
											"<data/>" +
										"</request>" +
									"</x3webadmin>");	
			
			#region boucle de parcours sur les noeuds de l'arbre
			// This second walk copies each non-deleted pool into the request, but only pools whose
			// id is in arrWebSrvModif are appended, so unchanged pools are not sent.
			foreach(TreeNode solNode in treeView1.Nodes)
			{
				foreach(TreeNode folderNode in solNode.Nodes)
				{
					string strCurFolderHostname = "";
					string strFolder = ((XmlNode)folderNode.Tag).Attributes["id"].InnerText;
					foreach(TreeNode nodeHost in folderNode.Nodes)
					{
						XmlNode hostNode = (XmlNode)nodeHost.Tag;
						if(hostNode.Attributes["applisrv"] != null)
						{
							strCurFolderHostname = hostNode.SelectSingleNode("./host").Attributes["id"].InnerText;
						}														
					}										
					
					foreach(TreeNode hostNode in folderNode.Nodes)
					{
						XmlNode hostNodeData = (XmlNode)hostNode.Tag;
						bool isAppliSrv = hostNodeData.Attributes["applisrv"] != null;
						string strHost = hostNodeData.SelectSingleNode("./host").Attributes["id"].InnerText;
						string strPort = hostNodeData.SelectSingleNode("./port").Attributes["id"].InnerText;					
						
						foreach(TreeNode poolServiceNode in hostNode.Nodes)
						{
							if(poolServiceNode.ImageIndex != 1)
							{
								XmlNode nodePoolService = (XmlNode)poolServiceNode.Tag;																								
								XmlNode newNode = xmlDocRequest.ImportNode(nodePoolService, true);	

								//#cas discriminant
								if(!isAppliSrv)
								{
									// Same host@folder rule as in the first walk, applied to the
									// copy.
									newNode.SelectSingleNode("./" + _wssIdFolderParam).InnerText = strCurFolderHostname + "@" + strFolder;
								}

								string strWsSrvId = nodePoolService.Attributes["id"].InnerText;
								foreach(XmlNode nodeItem in arrWebSrvModif)
								{
									string itemId = nodeItem.Attributes["id"].InnerText;
									
									//on différencie les webservices des wssrv de modif
									if(itemId == strWsSrvId)
									{
										xmlDocRequest.SelectSingleNode("/x3webadmin/request/data").AppendChild(newNode);
										break;
									}
								}
							}
						}
					}
				}
			}
			#endregion			
			
			// Deleted pools are sent by id only, each as an entries element holding just its id
			// attribute.
			if(arrWebSrvDel.Count > 0)
			{
				StringBuilder sbRqtDelWssvc = new StringBuilder("<x3webadmin>" +
																"<request id=\"pooldeldef\">" +
																	"<data>");
				
				foreach(XmlNode wssNode in arrWebSrvDel)
				{
					sbRqtDelWssvc.Append( "<entries id=\"" + wssNode.Attributes["id"].InnerText + "\"/>" );
				}
				
				sbRqtDelWssvc.Append( "</data>" +
									"</request>" +
								"</x3webadmin>");
																						
				
				XmlDocument xmlDocDelWssvc = new XmlDocument();
				xmlDocDelWssvc.LoadXml( sbRqtDelWssvc.ToString() );
				XmlNode nodeDelWssvc = xmlDocRequest.ImportNode(xmlDocDelWssvc.DocumentElement, true);
				xmlDocRequest.DocumentElement.AppendChild(nodeDelWssvc);
			}							
			#endregion
			
			#region Création Des Commandes (Client)
			//recupération de la version de l'assistant
			string lstrVersion= _xmlWebServer.DocumentElement.SelectSingleNode("./module/component.web.version").InnerText;
			ArrayList larrRequests = new ArrayList();
			larrRequests.AddRange(arrWebSrvModif);
			larrRequests.AddRange(arrWebSrvDel);
			// Credentials are tested for modified pools first and, only if all pass, for deleted
			// ones; one failure cancels the publish.
			checkAllParams = GetCliForEntrie(arrWebSrvModif, arrWebSrvAdd);
			if(checkAllParams)
			{
				checkAllParams = GetCliForEntrie(arrWebSrvDel, arrCliDel);
			}
			//Envoi des requêtes
			if(checkAllParams)
			{
				// The progress dialog runs WebConfigurator modally with the whole request and both
				// pool lists.
				AdxFrmProgress FrmProgressBar = new AdxFrmProgress( new WebConfigurator( _xmlWebServer , "poolsetdef" , xmlDocRequest , arrWebSrvModif , arrWebSrvDel, _webCtrl, _cfgConfig) , _cfgConfig);
				FrmProgressBar.FormTitle = _txtHelper.GetText("msgSetPoolWSSPool");
				FrmProgressBar.ShowDialog();			
				
				// Dropping the poolgetdef cache makes the refresh below ask the server for the
				// definitions just published.
				if(_xmlWebServer.DocumentElement.SelectSingleNode("./poolgetdef") != null)
				{
					_xmlWebServer.DocumentElement.RemoveChild( _xmlWebServer.DocumentElement.SelectSingleNode("./poolgetdef"));
				}
				
				this.HasBeenModified = false;

				//Refresh
				this.Refresh_ButtonClick(null, null);		
			}
			#endregion	
		}
		
		/// <summary>
		/// Tests the login of each pool node by opening and closing an AdxClient on its folder,
		/// user, password and language, and adds each successful client to plstCli. A pool is
		/// tested only when the console knows its solution on the same full host name; other pools
		/// are skipped and leave the result true. Returns false at the first server that cannot be
		/// loaded or the first login that fails, showing an error only for the login case.
		/// </summary>
		protected virtual bool GetCliForEntrie(ArrayList plstNodes, ArrayList plstCli)
		{
			bool result = true;
			foreach(XmlNode nodePoolService in plstNodes)
			{
				string strLogin;
				string strPwd;
				string strLang;			
				string strPort;

				// Solution, folder, server and alias elements are required for every pool; login
				// and port are read only for pools that get tested.
				string strSolutionId = nodePoolService.SelectSingleNode("./" + _wssIdSolutionParam).InnerText;
				string strFolder = nodePoolService.SelectSingleNode("./" + _wssIdFolderParam).InnerText;
				string strHostname = nodePoolService.SelectSingleNode("./" + _wssIdServerParam).InnerText;
				string strAlias = nodePoolService.SelectSingleNode("./" + _wssIdAliasParam).InnerText;
				
				string strHostnameTmp = "";
				// A host@folder value splits into host and folder, so h1@DEMO gives h1 and DEMO;
				// with more than one '@', only the first two pieces are used.
				if(strFolder.Contains("@"))
				{
					string [] tabFolder = strFolder.Split('@');
					strHostnameTmp = tabFolder[0];
					strFolder = tabFolder[1];
				}
				else
				{
					strHostnameTmp = strHostname;
				}
				
				CAdxSolutionList solList = ModuleCtrl.getSolutionListDelegate();
		
				// Both sides go through GetFullHostName before comparing, so host names written in
				// different forms can still match.
				if(solList.Contains(strSolutionId) && Server.GetFullHostName(((IAdxSolution)solList[strSolutionId]).Server ,_cfgConfig) == Server.GetFullHostName(strHostnameTmp ,_cfgConfig))
				{										
					// A missing language or password becomes an empty string.
					strLang = nodePoolService.SelectSingleNode("./" + _wssIdLangParam)?.InnerText ?? "";
					if(nodePoolService.SelectSingleNode("./" + _wssIdPasswdParam) != null)
					{
						strPwd = nodePoolService.SelectSingleNode("./" + _wssIdPasswdParam).InnerText;
					}
					else
					{
						strPwd = "";
					}
					strLogin = nodePoolService.SelectSingleNode("./" + _wssIdUserParam).InnerText;
					strPort = nodePoolService.SelectSingleNode("./" + _wssIdPortParam).InnerText;
			
					IServer lobjAdxServer = ServerProvider.GetServer( strHostnameTmp ,_cfgConfig);
					if(_webCtrl.LoadServer(lobjAdxServer ,_cfgConfig))
					{
						_webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info,_txtHelper.GetText("msgCheckUser") + " - " + strAlias);
										
						// The server object is set to the pool's port before the client connects.
						lobjAdxServer.SetPort(strPort);
						AdxClient gAdxClient = new AdxClient(strFolder ,strLogin ,strPwd ,strLang ,lobjAdxServer ,_cfgConfig);
						
						string responseCode = gAdxClient.Connect();
						
						// The client is closed right after the test, and the closed client is what
						// gets collected.
						gAdxClient.Close();
						
						_webScopePane.Console.FastDialog.CloseAlert();
						
						if(responseCode != AdxServer.CST_RESPONSE_OK)
						{
							MessageBox.Show(_txtHelper.GetText("errCheckUser") + Config.LocalPlatformBr + strSolutionId + " - " + strFolder + "@" + lobjAdxServer.GetHostName()
									+ "/" + lobjAdxServer.GetUser() + " - " + strLogin + " - " + strLang + Config.LocalPlatformBr + responseCode
									,_txtHelper.GetText("msgCheckUser"),MessageBoxButtons.OK , MessageBoxIcon.Error);
							result = false;
							break;									
						}
						else
						{
							plstCli.Add(gAdxClient);
						}								
					}
					else
					{
						// A server that cannot be loaded fails the check without a message.
						result = false;
						break;
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Méthode de marquage d'un pool de services à supprimer
		/// </summary>
		/// <param name="sender">Objet sender</param>
		/// <param name="e">Paramètre e</param>
		protected virtual void ButtonDel_Click(object sender, System.EventArgs e)
		{
			// Only marks the pool with image 1; nothing is removed until ButtonPublish_Click sends
			// it in the pooldeldef request. A pool's great-grandparent is its solution, so pools
			// of gray solutions cannot be marked.
			if(this.treeView1.SelectedNode != null)
			{
				TreeNode nodeSelected = this.treeView1.SelectedNode;
				XmlNode nodeData = (XmlNode)nodeSelected.Tag;
				
				if(nodeData.Name == "entries")
				{
					if(nodeSelected.Parent.Parent.Parent.ImageIndex != 12)
					{	
						this.treeView1.BeginUpdate();
						nodeSelected.ImageIndex = 1;
						nodeSelected.SelectedImageIndex = 1;
						this.treeView1.EndUpdate();
					}
				}				
			}	
		}
		
		/// <summary>
		/// Méthode d'ajout d'une entrée au Treeview
		/// </summary>
		protected void ButtonAdd_Click(object sender, System.EventArgs e)
		{
			if(this.treeView1.SelectedNode == null)
				return;
		
			TreeNode nodeSelected = this.treeView1.SelectedNode;
			XmlNode nodeData = (XmlNode)nodeSelected.Tag;
				
			// Works only on a connection node whose solution (its grandparent) is not gray.
			if(nodeData.Name == "connexion")
			{
				if(nodeSelected.Parent.Parent.ImageIndex != 12)
				{
					// The random id matches no baseline entry, so ButtonPublish_Click treats the
					// new pool as new.
					string strIdEntrie = System.Convert.ToString(Config.RANDOM_GENERATOR.Next());
					XmlDocument xmlData = new XmlDocument();
					xmlData.LoadXml( "<entries" 
										+ " format=\"console\""
										+ " id=\"" + strIdEntrie + "\" />");
					
					// One element is created per repository parameter, filled from the tree
					// position. Server and port come from the connection's host and port ids,
					// folder from the parent node and solution from the grandparent. The label is
					// 'solution - folder - host - port' (for example S1 - DEMO - h1 - 1801), both
					// sizes are 0, alias and language are empty, and any other parameter takes its
					// valueinit when present.
					XmlNodeList lstParams = this._xmlPoolRepository.SelectNodes("/x3webadmin/reply/data/params/param");
					foreach(XmlNode nodeParam in lstParams)
					{
						string strParam = nodeParam.Attributes["id"].InnerText;
						XmlNode nodeNewParam = xmlData.CreateElement( strParam );
						xmlData.DocumentElement.AppendChild( nodeNewParam );
						
						if( strParam == this._wssIdServerParam )
						{
							nodeNewParam.InnerText =  nodeData.SelectSingleNode("./host").Attributes["id"].InnerText;
						}
						else if( strParam == this._wssIdPortParam )
						{
							nodeNewParam.InnerText = nodeData.SelectSingleNode("./port").Attributes["id"].InnerText;
						}
						else if( strParam == this._wssIdFolderParam )
						{
							nodeNewParam.InnerText = ((XmlNode)nodeSelected.Parent.Tag).Attributes["id"].InnerText;
						}
						else if( strParam == this._wssIdSolutionParam )
						{
							nodeNewParam.InnerText = ((XmlNode)nodeSelected.Parent.Parent.Tag).Attributes["id"].InnerText;
						}
						else if( strParam == this._wssIdAliasParam )
						{
						}
						else if( strParam == this._wssIdLibParam)
						{
							nodeNewParam.InnerText = ((XmlNode)nodeSelected.Parent.Parent.Tag).Attributes["id"].InnerText
													+ " - " + ((XmlNode)nodeSelected.Parent.Tag).Attributes["id"].InnerText
													+ " - " + nodeData.SelectSingleNode("./host").Attributes["id"].InnerText
													+ " - " + nodeData.SelectSingleNode("./port").Attributes["id"].InnerText;
						}
						else if( strParam == this._wssIdMaxSizeParam)
						{
							nodeNewParam.InnerText = "0";
						}
						else if( strParam == this._wssIdInitSizeParam)
						{
							nodeNewParam.InnerText = "0";
						}
						else if( strParam == this._wssIdLangParam)
						{
						}
						else
						{
							if( nodeParam.SelectSingleNode("./valueinit") != null )
							{                           
								nodeNewParam.InnerText = nodeParam.SelectSingleNode("./valueinit").InnerText;
							}                        
						}
					}					
					
					TreeNode itemState = new TreeNode("... "
															+ "(" + 0 + ")"
															,18
															,18); 
					itemState.Tag = xmlData.DocumentElement.SelectSingleNode("./" + this._wssIdMaxSizeParam);
					
					// The label shows an empty id until an alias is set.
					TreeNode serviceNode = new TreeNode( xmlData.DocumentElement.SelectSingleNode(this._wssIdLibParam).InnerText
															+ " - [ID:" + "" + "]"
															,0
															,0 );
					// The new entry goes under the solution XML node (connection, then connexions,
					// then solution), where BuildWebserviceNodes also puts pool copies.
					XmlNode newNode = nodeData.OwnerDocument.ImportNode(xmlData.DocumentElement, true);
					nodeData.ParentNode.ParentNode.AppendChild(newNode);
					serviceNode.Tag = newNode;
					serviceNode.Expand();
					serviceNode.Nodes.Add(itemState);
					
					this.treeView1.BeginUpdate();
					nodeSelected.Nodes.Add(serviceNode);
					nodeSelected.Expand();
					nodeSelected.Parent.Expand();
					nodeSelected.Parent.Parent.Expand();
					// Selecting the new pool raises AfterSelect; image 0 has no toolbar case, so
					// the buttons keep their current state.
					this.treeView1.SelectedNode = serviceNode;
					this.treeView1.EndUpdate();
					
					this.SelectNode(newNode);		
				}
			}
		}

		/// <summary>
		/// Opens the SRVWSS topic of the installation help file, using a new unparented Button as
		/// the help parent control; nothing happens when the help resource is missing.
		/// </summary>
		public void HelpWeb( object sender , EventArgs e )
		{
			HelpObject obj = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP,"ADX_Help_Install.chm",_cfgConfig);

			if(obj != null)
				obj.ShowHelpTopic( new Button(), "CONSOLE/SRVWSS.htm");
		}
		#endregion

		#region Gestion ToolBar(Local) / évènements liés (Local)
		/// <summary>
		/// Enables the pool buttons from the pool's state icon: started (2) allows stop, restart
		/// and lock; stopped (3) allows only start; locked (6) allows start, which then unlocks,
		/// and stop; warning (5) and 19 allow none. Other indices, such as 0 for a new pool, 1 for
		/// a marked one and 4, leave the buttons as they were. Then hands the pool's XML to
		/// SelectNode.
		/// </summary>
		protected void UpdateToolbarFromEntrieNode(TreeNode pEntrieNode)
		{
			XmlNode nodeData = (XmlNode)pEntrieNode.Tag;
			switch (pEntrieNode.ImageIndex)
			{
				case 2:
					this.tbStart.Enabled = false;
					this.tbStop.Enabled  = true;
					this.tbRestart.Enabled = true;
					this.tbLock.Enabled = true;	
					break;
				case 3:
					this.tbStart.Enabled = true;
					this.tbStop.Enabled  = false;
					this.tbRestart.Enabled = false;
					this.tbLock.Enabled = false;
					break;
				case 6:
					this.tbStart.Enabled = true;
					this.tbStop.Enabled  = true;
					this.tbRestart.Enabled = false;
					this.tbLock.Enabled = false;
					break;	
				case 5:
					this.tbStart.Enabled = false;
					this.tbStop.Enabled  = false;
					this.tbRestart.Enabled = false;
					this.tbLock.Enabled = false;
					break;		
				case 19:
					this.tbStart.Enabled = false;
					this.tbStop.Enabled  = false;
					this.tbRestart.Enabled = false;
					this.tbLock.Enabled = false;	
					break;	
				case 4:
					break;				
			}
			
			
			this.SelectNode(nodeData);	
		}
		
		/// <summary>
		/// Makes the data node the one the parameter editor works on (its Tag, which
		/// AdxComposant_ValueChanged writes back into) and shows its values there. The editor
		/// panel is taken out in the constructor, so without an editor nothing is shown.
		/// </summary>
		private void SelectNode(XmlNode pxmlNode)
		{
			if(adxComposant1 == null || pxmlNode == null)
				return;
			adxComposant1.Tag = pxmlNode;
			foreach(XmlNode child in pxmlNode.ChildNodes)
			{
				if(child.NodeType == XmlNodeType.Element)
					adxComposant1.SetValue(child.Name, child.InnerText);
			}
		}
		
		/// <summary>
		/// Pool nodes of known solutions set the buttons from their state; any other selection,
		/// including size nodes and pools of gray solutions, disables all four.
		/// </summary>
		protected void TreeNode_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			TreeNode nodeSelected = e.Node;	
					// The size node's Tag is null when the pool has no max-size element, hence the
					// null check.
					XmlNode nodeData = (XmlNode)nodeSelected.Tag;	
					
					if(nodeData != null && nodeData.Name == "entries")
					{
						if(nodeSelected.Parent.Parent.Parent.ImageIndex != 12)
						{
							UpdateToolbarFromEntrieNode(nodeSelected);							
							return;
						}
					}
			
			this.tbStart.Enabled = false;
			this.tbStop.Enabled  = false;
			this.tbRestart.Enabled = false;
			this.tbLock.Enabled = false;			
		}
		
		/// <summary>
		/// Copies an edited value from the editor into the XML node it is editing (its Tag),
		/// creating the element when the node lacks it, and flags the panel as modified. That node
		/// is the pool copy held by the tree, so the change is what ButtonPublish_Click later
		/// compares with the baseline.
		/// </summary>
		protected virtual void AdxComposant_ValueChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{	
			HasBeenModified = true;
			
			string propertyName = e.PropertyName;
			string propertyValue = adxComposant1.GetValue(propertyName);						
			XmlNode curData = (XmlNode)adxComposant1.Tag;
			
			string curDataX = curData.OuterXml;
			
			if(curData.SelectSingleNode("./" + propertyName) != null)
			{								
				curData.SelectSingleNode("./" + propertyName).InnerText = propertyValue;					
			}
			else
			{
				XmlElement propertyElement = curData.OwnerDocument.CreateElement(propertyName);
				propertyElement.InnerText = propertyValue;
				curData.AppendChild(propertyElement);
			}                       
		}
		
		/// <summary>
		/// Fonction de chargement de la méthode avec contôle des variables
		/// </summary>
		private void LoadDicoDefs(XmlDocument pxmlDicoDefs)
		{
			XmlNodeList lstParams = pxmlDicoDefs.SelectNodes("/x3webadmin/reply/data/params/param");
			foreach(XmlNode nodeParam in lstParams)
			{               
				XmlNode nodeAlias = nodeParam.SelectSingleNode("./consolemapping");
				if(nodeAlias != null)
				{
					switch(nodeAlias.InnerText)
					{
						//Si la variable du nom du serveur cible existe
						case "sol.srv.hostname":
							this._wssIdServerParam = nodeParam.Attributes["id"].InnerText;
							nodeParam.SelectSingleNode("./locked").InnerText = bool.TrueString;
							break;
						//Si la variable du port du serveur cible existe
						case "sol.srv.port":
							this._wssIdPortParam = nodeParam.Attributes["id"].InnerText;
							nodeParam.SelectSingleNode("./locked").InnerText = bool.TrueString;
							break;
						//Si la variable du nom du folder existe
						case "sol.folder":
							this._wssIdFolderParam= nodeParam.Attributes["id"].InnerText;
							nodeParam.SelectSingleNode("./locked").InnerText = bool.TrueString;
							break;
						//Si la variable du code de la solution existe
						case "solution.id":
							this._wssIdSolutionParam = nodeParam.Attributes["id"].InnerText;
							nodeParam.SelectSingleNode("./locked").InnerText = bool.TrueString;
							break;
						//Si la variable du numéro de pool existe
						case "pool.alias":
							this._wssIdAliasParam = nodeParam.Attributes["id"].InnerText;
							break;
						//Si la variable du l'alias du pool existe
						case "pool.lib":
							this._wssIdLibParam = nodeParam.Attributes["id"].InnerText;
							break;
						//Si la variable de la taille maximum du pool
						case "pool.maxsize":
							this._wssIdMaxSizeParam = nodeParam.Attributes["id"].InnerText;
							break;
						//Si la variable du  taille minimum du pool
						case "pool.initsize":
							this._wssIdInitSizeParam = nodeParam.Attributes["id"].InnerText;
							break;	
						//Si la variable du langage du pool
						case "sol.folder.lang":
							this._wssIdLangParam = nodeParam.Attributes["id"].InnerText;
							break;
						//Si la variable du login existe
						case "pool.username":
							this._wssIdUserParam = nodeParam.Attributes["id"].InnerText;
							break;
						//Si la variable du passe existe
						case "pool.password":
							this._wssIdPasswdParam = nodeParam.Attributes["id"].InnerText;
							break;					
					}
				}
			}
		}
		
		/// <summary>
		/// Runs the clicked pool command on the selected pool node; the case number is the button's
		/// position in toolBar1, set by the AddRange in InitializeComponent. The icon changes only
		/// when the command succeeds, and the buttons are then recomputed from it.
		/// </summary>
		protected void ToolBar1ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
		if(this.treeView1.SelectedNode != null)
						{
							TreeNode nodeSelected = this.treeView1.SelectedNode;
							XmlNode nodeData = (XmlNode)nodeSelected.Tag;

							if(nodeData.Name == "entries")
							{
								string id = nodeData.Attributes["id"].InnerText;
								
								switch (this.toolBar1.Buttons.IndexOf(e.Button))
								{											
									case 0 : //Start
                                        // On a locked pool, start sends poolunlock instead of
                                        // poolstart.
                                        if (nodeSelected.ImageIndex == 6)
                                        {
                                            if (this.UnlockSvc(id))
                                            {
                                                nodeSelected.ImageIndex = 2;
                                                nodeSelected.SelectedImageIndex = 2;
                                            }
                                        }
                                        else if (this.StartSvc(id))
                                        {
                                            nodeSelected.ImageIndex = 2;
                                            nodeSelected.SelectedImageIndex = 2;
                                        }
										break;
									case 1 : //Stop
                                        if (this.StopSvc(id))
                                        {
                                            nodeSelected.ImageIndex = 3;
                                            nodeSelected.SelectedImageIndex = 3;
                                        }
										break;
									case 2 : //Restart
                                        // Restart is a stop followed by a start, each on its own
                                        // connection; && skips the start when the stop fails.
                                        if (this.StopSvc(id) && this.StartSvc(id))
                                        {
                                            nodeSelected.ImageIndex = 2;
                                            nodeSelected.SelectedImageIndex = 2;
                                        }
										break;
									case 3 : //Lock
                                        if (this.LockSvc(id))
                                        {
                                            nodeSelected.ImageIndex = 6;
                                            nodeSelected.SelectedImageIndex = 6;
                                        }
										break;
			}
								//On met à jour le style des boutons
								this.UpdateToolbarFromEntrieNode(nodeSelected);
						}
					}
		}
		
		/// <summary>
		/// Each of these four methods wraps LaunchCmd with one admin command name.
		/// </summary>
		protected bool LockSvc(string pstrId)
		{
			return this.LaunchCmd("poollock", pstrId);
		}
		
		protected bool StartSvc(string pstrId)
		{
			return this.LaunchCmd("poolstart", pstrId);
		}
		
		protected bool UnlockSvc(string pstrId)
		{
			return this.LaunchCmd("poolunlock", pstrId);
		}
		
		protected bool StopSvc(string pstrId)
		{
			return this.LaunchCmd("poolstop", pstrId);
		}
		#endregion
		
		#region lancement de commande
		/// <summary>
		/// Envoi de la demande d'éxécution d'une commande de contrôle des services.
		/// </summary>
		/// <param name="pstrCommand">Commande à envoyer au serveur de services.</param>
		/// <param name="pstrIdSvc">Identifiant du webService à impacter par la commande</param>
		/// <returns>OK/NOT OK</returns>
		public bool LaunchCmd(string pstrCommand , string pstrIdSvc)
		{	
			bool result = true;			
			IServer lobjAdxServer = ServerProvider.GetServer( _xmlWebServer.DocumentElement.SelectSingleNode("./module/component.web.servername").InnerText ,_cfgConfig);
			if( _webCtrl.LoadServer( lobjAdxServer ,_cfgConfig) )
			{
				ISadFsq fsq = ClientBuilder.NewSadfsq( lobjAdxServer ,_cfgConfig);
				
				string responseCode = fsq.Connect();
				
				if( responseCode != AdxServer.CST_RESPONSE_OK  )
				{
					result = false;
					_webScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
					MessageBox.Show( _txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + responseCode ,_txtHelper.GetText("errConnectEchec"),MessageBoxButtons.OK , MessageBoxIcon.Error );
				}
				else
				{
					#region message d'information
					if( pstrCommand == "poolstart" )
					{
						_webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info ,_txtHelper.GetText("msgCommandLaunchStart"));
					}
					else if( pstrCommand == "poolstop" )
					{
						_webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info ,_txtHelper.GetText("msgCommandLaunchStop"));
					}
					else if( pstrCommand == "poollock" )
					{
						_webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info ,_txtHelper.GetText("msgCommandLaunchLock"));
					}
					else if( pstrCommand == "poolunlock" )
					{
						_webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info ,_txtHelper.GetText("msgCommandLaunchUnLock"));
					}
					#endregion
													
					XmlDocument xmlReply = new XmlDocument();
					
					// The request has the same shape as the pooldeldef one: a single entries
					// element carrying the pool id.
					xmlReply.LoadXml("<x3webadmin>"
								+ "<request id=\"" + pstrCommand + "\">"
									+ "<data>" 
										+ "<entries id=\"" + pstrIdSvc + "\"/>" 
									+ "</data>"
						+ "</request>"
					+ "</x3webadmin>");	
				
					// xmlReply is passed as the request and receives the reply; only the response
					// code is used afterwards.
					responseCode = _webCtrl.AdxAdminRequest(_xmlWebServer,fsq,xmlReply,out xmlReply);
					
					if(responseCode != "OK")
					{
						result = false;
						_webScopePane.Console.FastDialog.CloseAlert();
						MessageBox.Show( _txtHelper.GetText("errCommandLaunch") + Config.LocalPlatformBr + responseCode ,_txtHelper.GetText("errCommandLaunch") ,MessageBoxButtons.OK , MessageBoxIcon.Error );
					}

					_webScopePane.Console.FastDialog.CloseAlert();
					fsq.Close();
				}
			}else{result = false;}
			return result;
		}
	#endregion
		/// <summary>
		/// Logger named after the declaring type, which is taken by reflection.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
