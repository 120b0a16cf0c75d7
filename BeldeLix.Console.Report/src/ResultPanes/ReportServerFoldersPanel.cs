/*
 * Displays the solutions published on one report server and lets the user add, unpublish and
 * republish them, choose which folders each one publishes, and edit connection credentials and
 * ODBC settings. Launch fetches the server's getadxsols reply, or reuses the copy cached under
 * _xmlReportServer, and sorts each solution into an editable row or a locked one, each tagged with
 * an XML solution node. Selecting a row fills the folder, connexion and ODBC tabs from that node,
 * and edits write straight back into it. Publish, add and unpublish rebuild a setadxsols request
 * from the row tags and keep only dossiers marked coche='yes'. The request goes to a
 * ReportConfigurator inside a progress dialog, after which the cached reply is dropped and the
 * panel refreshes.
 */
#define TRACE

using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Report.Configurators;
using BeldeLix.Console.Report.Controller;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.ModulesCommons.Forms;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace BeldeLix.Console.Report.ResultPanes
{
	/// <summary>
	/// Description résumée de ReportServerFoldersPanel.
	/// </summary>
	public class ReportServerFoldersPanel : ReportPanelBase
	{
		private ColumnHeader columnProfile;
		private ColumnHeader columnMultiMain;
		/// <summary>
		/// Banner docked at the top and hidden until DisplayLockedSolution adds a warning and shows
		/// it; Load clears its messages and Launch initialises it with the configuration.
		/// </summary>
		private AdxToolTip panInfo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private PictureBox icoClose8;
		private PictureBox icoInfo32;
		private Splitter splitter2;
		private ColumnHeader colHeaderAppType;
		private Label labelCheckFolderToBePublished;
		private ColumnHeader colHeaderOdbc3;
		private ColumnHeader colHeaderOdbc2;
		private ColumnHeader colHeaderOdbc1;
		private ListView listViewOdbc;
		private Panel panel6;
		private ColumnHeader columnIsLocked;
		private ColumnHeader columnPublishedFolders;
		private ColumnHeader columnSolLabel;
		private ColumnHeader columnSolution;
		private ColumnHeader colHeaderAppPassword;
		private ColumnHeader colHeaderAppUser;
		private ColumnHeader colHeaderAppPublicPort;
		private ColumnHeader colHeaderAppPubliName;
		private ColumnHeader colHeaderAppLocalPort;
		private ColumnHeader colHeaderAppName;
		/// <summary>
		/// Lists the connexions of the selected solution; each item's Tag is a connexion node that
		/// ListviewItemactivate updates with new credentials.
		/// </summary>
		private ListView listViewApplications;
		private Panel panel5;
		private Panel panelBottomInfo;

		/// <summary>
		/// Guards ItemCheckChanged. It is false while the folder list is cleared and refilled, so
		/// checks set in code neither mark the panel modified nor write coche back into the XML. It
		/// becomes true again once the lists are loaded.
		/// </summary>
		private bool bItemCheckOk = true;
		/// <summary>
		/// Checkbox list of the selected solution's dossiers; each item's Tag is a dossier node
		/// whose coche attribute follows the checkbox.
		/// </summary>
		private ListView listViewFolders;
		private Panel panel3;
		/// <summary>
		/// One row per published solution. Every row's Tag is an XmlNode solution element, and all
		/// the action handlers import these nodes into the requests they send.
		/// </summary>
		private ListView listViewSolutions;
		private System.ComponentModel.IContainer components;
		private ImageList imageList1;
		private TabPage tabOdbc;
		private TabPage tabAdxSrv;
		private TabPage tabDossiers;
		private TabControl tabControl1;
		/// <summary>
		/// Client connected to the report server in Launch and kept for AddClickDirectMode, which
		/// reads the server configuration through it; it stays null until Launch has connected.
		/// </summary>
		private ISadFsq sadCli;
		/// <summary>
		/// Console solution list fetched once per Launch. CreateDirectNodeSolution replaces its
		/// entries, by solution name, with freshly read configurators, and ShowSelectedSolution
		/// looks the selected solution up in it.
		/// </summary>
		private CAdxSolutionList adxConsoleSolList;
		/// <summary>
		/// Console solution of the row last shown by ShowSelectedSolution.
		/// AdxGenerateSqlCertificate_Click reads its database server name, and it stays null until
		/// a row has been shown.
		/// </summary>
		private IAdxSolution adxSolution;

		/// <summary>
		/// Sets localized captions and icons once InitializeComponent has created the controls. The
		/// three tabs and their lists are left disabled until a solution row is selected.
		/// </summary>
		public ReportServerFoldersPanel(ModuleReportServer pmodReportServer, XmlDocument pxmlReportServer, string profileId,
			Config pConfig)
			: base(pmodReportServer, pxmlReportServer, profileId, pConfig)
		{
			InitializeComponent();

			labelMainTitle.Text = _txtHelper.GetText("tbcPublications");
			icoSol.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "pub32.ico", _cfgConfig)).ToBitmap();
			columnSolution.Text = _txtHelper.GetText("hdrIdSolution");
			columnSolLabel.Text = _txtHelper.GetText("hdrLabelSolution");
			columnPublishedFolders.Text = _txtHelper.GetText("hdrPublishFolders");
			columnIsLocked.Text = _txtHelper.GetText("hdrLocked");
			columnProfile.Text = _txtHelper.GetText("hdrConfiguration");
			columnMultiMain.Text = _txtHelper.GetText("hdrMultiMain");
			colHeaderAppName.Text = _txtHelper.GetText("hdrNameLocal");
			colHeaderAppType.Text = "Type";
			colHeaderAppLocalPort.Text = _txtHelper.GetText("hdrPortLocal");
			colHeaderAppPubliName.Text = _txtHelper.GetText("hdrNamePublic");
			colHeaderAppPublicPort.Text = _txtHelper.GetText("hdrPortPublic");
			colHeaderAppUser.Text = _txtHelper.GetText("hdrUser");
			colHeaderAppPassword.Text = _txtHelper.GetText("hdrPwd");
			colHeaderOdbc1.Text = _txtHelper.GetText("hdrAttributes");
			colHeaderOdbc2.Text = _txtHelper.GetText("hdrId");
			colHeaderOdbc3.Text = _txtHelper.GetText("hdrValue");
			tabDossiers.Text = _txtHelper.GetText("tbcPubFolders");
			tabAdxSrv.Text = _txtHelper.GetText("tbcSrvSolution");
			tabOdbc.Text = _txtHelper.GetText("tbcSrvOdbc");
			labelCheckFolderToBePublished.Text = _txtHelper.GetText("lblPublishInfo");

			// The order of these Add calls fixes the indices used elsewhere in the class: 0 marks
			// locked solutions, 1 and 2 folders, 3 to 5 connexions, 6 to 8 the tabs and 12 the
			// read-only ODBC rows. Product icons that DisplayPrintSolution appends later therefore
			// land at index 13 or above.
			imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "appliverrou16.ico", _cfgConfig));
			imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "fld16.ico", _cfgConfig));
			imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "hfld16.ico", _cfgConfig));
			imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "main16.ico", _cfgConfig));
			imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "runtime16.ico", _cfgConfig));
			imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "test16.ico", _cfgConfig));
			imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "lstfld16.ico", _cfgConfig));

			imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "2servers16.ico", _cfgConfig));
			imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "odbc16.ico", _cfgConfig));
			imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "pub16.ico", _cfgConfig));
			imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "report16.ico", _cfgConfig));
			imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "doc16.ico", _cfgConfig));
			imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "verrou16.ico", _cfgConfig));

			// The tab icons are the seventh to ninth images added above, at indices 6, 7 and 8.
			tabDossiers.ImageIndex = 6;
			tabAdxSrv.ImageIndex = 7;
			tabOdbc.ImageIndex = 8;

			// Stays disabled until ShowSelectedSolution enables it for a row whose image index is
			// not 0.
			tabDossiers.Enabled = false;
			tabAdxSrv.Enabled = false;
			tabOdbc.Enabled = false;
			listViewFolders.Enabled = false;
			listViewApplications.Enabled = false;
			listViewOdbc.Enabled = false;
		}

		/// <summary>
		/// Builds only the designer layout. The base constructor runs without the server XML, the
		/// profile or the configuration, and no captions or icons are loaded.
		/// </summary>
		public ReportServerFoldersPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.listViewSolutions = new System.Windows.Forms.ListView();
			this.columnSolution = new System.Windows.Forms.ColumnHeader();
			this.columnSolLabel = new System.Windows.Forms.ColumnHeader();
			this.columnPublishedFolders = new System.Windows.Forms.ColumnHeader();
			this.columnIsLocked = new System.Windows.Forms.ColumnHeader();
			this.columnProfile = new System.Windows.Forms.ColumnHeader();
			this.columnMultiMain = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabDossiers = new System.Windows.Forms.TabPage();
			this.panel3 = new System.Windows.Forms.Panel();
			this.listViewFolders = new System.Windows.Forms.ListView();
			this.panelBottomInfo = new System.Windows.Forms.Panel();
			this.labelCheckFolderToBePublished = new System.Windows.Forms.Label();
			this.tabAdxSrv = new System.Windows.Forms.TabPage();
			this.panel5 = new System.Windows.Forms.Panel();
			this.listViewApplications = new System.Windows.Forms.ListView();
			this.colHeaderAppName = new System.Windows.Forms.ColumnHeader();
			this.colHeaderAppType = new System.Windows.Forms.ColumnHeader();
			this.colHeaderAppLocalPort = new System.Windows.Forms.ColumnHeader();
			this.colHeaderAppPubliName = new System.Windows.Forms.ColumnHeader();
			this.colHeaderAppPublicPort = new System.Windows.Forms.ColumnHeader();
			this.colHeaderAppUser = new System.Windows.Forms.ColumnHeader();
			this.colHeaderAppPassword = new System.Windows.Forms.ColumnHeader();
			this.tabOdbc = new System.Windows.Forms.TabPage();
			this.panel6 = new System.Windows.Forms.Panel();
			this.listViewOdbc = new System.Windows.Forms.ListView();
			this.colHeaderOdbc1 = new System.Windows.Forms.ColumnHeader();
			this.colHeaderOdbc2 = new System.Windows.Forms.ColumnHeader();
			this.colHeaderOdbc3 = new System.Windows.Forms.ColumnHeader();
			this.panInfo = new BeldeLix.Console.CommonControls.AdxToolTip();
			this.icoClose8 = new System.Windows.Forms.PictureBox();
			this.icoInfo32 = new System.Windows.Forms.PictureBox();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.icoSol)).BeginInit();
			this.panelMain.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabDossiers.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panelBottomInfo.SuspendLayout();
			this.tabAdxSrv.SuspendLayout();
			this.panel5.SuspendLayout();
			this.tabOdbc.SuspendLayout();
			this.panel6.SuspendLayout();
			this.panInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.icoClose8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.icoInfo32)).BeginInit();
			this.SuspendLayout();
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.splitter2);
			this.panelMain.Controls.Add(this.tabControl1);
			this.panelMain.Controls.Add(this.listViewSolutions);
			this.panelMain.Controls.Add(this.panInfo);
			// 
			// listViewSolutions
			// 
			this.listViewSolutions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnSolution,
            this.columnSolLabel,
            this.columnPublishedFolders,
            this.columnIsLocked,
            this.columnProfile,
            this.columnMultiMain});
			this.listViewSolutions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewSolutions.FullRowSelect = true;
			this.listViewSolutions.GridLines = true;
			this.listViewSolutions.HideSelection = false;
			this.listViewSolutions.Location = new System.Drawing.Point(3, 43);
			this.listViewSolutions.MultiSelect = false;
			this.listViewSolutions.Name = "listViewSolutions";
			this.listViewSolutions.Size = new System.Drawing.Size(674, 386);
			this.listViewSolutions.SmallImageList = this.imageList1;
			this.listViewSolutions.TabIndex = 0;
			this.listViewSolutions.UseCompatibleStateImageBehavior = false;
			this.listViewSolutions.View = System.Windows.Forms.View.Details;
			this.listViewSolutions.SelectedIndexChanged += new System.EventHandler(this.ListView1SelectedIndexChanged);
			// 
			// columnSolution
			// 
			this.columnSolution.Width = 158;
			// 
			// columnSolLabel
			// 
			this.columnSolLabel.Width = 187;
			// 
			// columnPublishedFolders
			// 
			this.columnPublishedFolders.Width = 168;
			// 
			// columnIsLocked
			// 
			this.columnIsLocked.Width = 80;
			// 
			// columnProfile
			// 
			this.columnProfile.Text = "Configuration";
			this.columnProfile.Width = 140;
			// 
			// columnMultiMain
			// 
			this.columnMultiMain.Text = "Configuration";
			this.columnMultiMain.Width = 140;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabDossiers);
			this.tabControl1.Controls.Add(this.tabAdxSrv);
			this.tabControl1.Controls.Add(this.tabOdbc);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tabControl1.ImageList = this.imageList1;
			this.tabControl1.Location = new System.Drawing.Point(3, 179);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(674, 250);
			this.tabControl1.TabIndex = 3;
			// 
			// tabDossiers
			// 
			this.tabDossiers.Controls.Add(this.panel3);
			this.tabDossiers.Location = new System.Drawing.Point(4, 23);
			this.tabDossiers.Name = "tabDossiers";
			this.tabDossiers.Size = new System.Drawing.Size(666, 223);
			this.tabDossiers.TabIndex = 0;
			this.tabDossiers.Text = "tabPageFolders";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.listViewFolders);
			this.panel3.Controls.Add(this.panelBottomInfo);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(666, 223);
			this.panel3.TabIndex = 0;
			// 
			// listViewFolders
			// 
			this.listViewFolders.CheckBoxes = true;
			this.listViewFolders.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewFolders.FullRowSelect = true;
			this.listViewFolders.HideSelection = false;
			this.listViewFolders.Location = new System.Drawing.Point(0, 0);
			this.listViewFolders.MultiSelect = false;
			this.listViewFolders.Name = "listViewFolders";
			this.listViewFolders.Size = new System.Drawing.Size(666, 175);
			this.listViewFolders.SmallImageList = this.imageList1;
			this.listViewFolders.TabIndex = 1;
			this.listViewFolders.UseCompatibleStateImageBehavior = false;
			this.listViewFolders.View = System.Windows.Forms.View.List;
			this.listViewFolders.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ItemCheckChanged);
			// 
			// panelBottomInfo
			// 
			this.panelBottomInfo.Controls.Add(this.labelCheckFolderToBePublished);
			this.panelBottomInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottomInfo.Location = new System.Drawing.Point(0, 175);
			this.panelBottomInfo.Name = "panelBottomInfo";
			this.panelBottomInfo.Size = new System.Drawing.Size(666, 48);
			this.panelBottomInfo.TabIndex = 0;
			// 
			// labelCheckFolderToBePublished
			// 
			this.labelCheckFolderToBePublished.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelCheckFolderToBePublished.Location = new System.Drawing.Point(9, 9);
			this.labelCheckFolderToBePublished.Name = "labelCheckFolderToBePublished";
			this.labelCheckFolderToBePublished.Size = new System.Drawing.Size(554, 29);
			this.labelCheckFolderToBePublished.TabIndex = 0;
			this.labelCheckFolderToBePublished.Text = "CheckFolderToBePublished";
			// 
			// tabAdxSrv
			// 
			this.tabAdxSrv.Controls.Add(this.panel5);
			this.tabAdxSrv.Location = new System.Drawing.Point(4, 23);
			this.tabAdxSrv.Name = "tabAdxSrv";
			this.tabAdxSrv.Size = new System.Drawing.Size(666, 223);
			this.tabAdxSrv.TabIndex = 1;
			this.tabAdxSrv.Text = "tabPageApps";
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.listViewApplications);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel5.Location = new System.Drawing.Point(0, 0);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(666, 223);
			this.panel5.TabIndex = 0;
			// 
			// listViewApplications
			// 
			this.listViewApplications.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colHeaderAppName,
            this.colHeaderAppType,
            this.colHeaderAppLocalPort,
            this.colHeaderAppPubliName,
            this.colHeaderAppPublicPort,
            this.colHeaderAppUser,
            this.colHeaderAppPassword});
			this.listViewApplications.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewApplications.FullRowSelect = true;
			this.listViewApplications.GridLines = true;
			this.listViewApplications.HideSelection = false;
			this.listViewApplications.Location = new System.Drawing.Point(0, 0);
			this.listViewApplications.MultiSelect = false;
			this.listViewApplications.Name = "listViewApplications";
			this.listViewApplications.Size = new System.Drawing.Size(666, 223);
			this.listViewApplications.SmallImageList = this.imageList1;
			this.listViewApplications.TabIndex = 0;
			this.listViewApplications.UseCompatibleStateImageBehavior = false;
			this.listViewApplications.View = System.Windows.Forms.View.Details;
			this.listViewApplications.ItemActivate += new System.EventHandler(this.ListviewItemactivate);
			// 
			// colHeaderAppName
			// 
			this.colHeaderAppName.Width = 150;
			// 
			// colHeaderAppPubliName
			// 
			this.colHeaderAppPubliName.Width = 130;
			// 
			// colHeaderAppUser
			// 
			this.colHeaderAppUser.Width = 155;
			// 
			// colHeaderAppPassword
			// 
			this.colHeaderAppPassword.Width = 150;
			// 
			// tabOdbc
			// 
			this.tabOdbc.Controls.Add(this.panel6);
			this.tabOdbc.Location = new System.Drawing.Point(4, 23);
			this.tabOdbc.Name = "tabOdbc";
			this.tabOdbc.Size = new System.Drawing.Size(666, 223);
			this.tabOdbc.TabIndex = 2;
			this.tabOdbc.Text = "tabPageOdbc";
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.listViewOdbc);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel6.Location = new System.Drawing.Point(0, 0);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(666, 223);
			this.panel6.TabIndex = 0;
			// 
			// listViewOdbc
			// 
			this.listViewOdbc.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colHeaderOdbc1,
            this.colHeaderOdbc2,
            this.colHeaderOdbc3});
			this.listViewOdbc.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewOdbc.FullRowSelect = true;
			this.listViewOdbc.GridLines = true;
			this.listViewOdbc.HideSelection = false;
			this.listViewOdbc.Location = new System.Drawing.Point(0, 0);
			this.listViewOdbc.MultiSelect = false;
			this.listViewOdbc.Name = "listViewOdbc";
			this.listViewOdbc.Size = new System.Drawing.Size(666, 223);
			this.listViewOdbc.SmallImageList = this.imageList1;
			this.listViewOdbc.TabIndex = 0;
			this.listViewOdbc.UseCompatibleStateImageBehavior = false;
			this.listViewOdbc.View = System.Windows.Forms.View.Details;
			this.listViewOdbc.ItemActivate += new System.EventHandler(this.Listview_itemactivate);
			// 
			// colHeaderOdbc1
			// 
			this.colHeaderOdbc1.Width = 180;
			// 
			// colHeaderOdbc2
			// 
			this.colHeaderOdbc2.Width = 115;
			// 
			// colHeaderOdbc3
			// 
			this.colHeaderOdbc3.Width = 465;
			// 
			// panInfo
			// 
			this.panInfo.BackColor = System.Drawing.SystemColors.Info;
			this.panInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panInfo.Controls.Add(this.icoClose8);
			this.panInfo.Controls.Add(this.icoInfo32);
			this.panInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.panInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.panInfo.Location = new System.Drawing.Point(3, 3);
			this.panInfo.Name = "panInfo";
			this.panInfo.Size = new System.Drawing.Size(674, 40);
			this.panInfo.TabIndex = 8;
			this.panInfo.Visible = false;
			// 
			// icoClose8
			// 
			this.icoClose8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.icoClose8.Location = new System.Drawing.Point(654, 4);
			this.icoClose8.Name = "icoClose8";
			this.icoClose8.Size = new System.Drawing.Size(12, 12);
			this.icoClose8.TabIndex = 1;
			this.icoClose8.TabStop = false;
			// 
			// icoInfo32
			// 
			this.icoInfo32.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.icoInfo32.Location = new System.Drawing.Point(8, 12);
			this.icoInfo32.Name = "icoInfo32";
			this.icoInfo32.Size = new System.Drawing.Size(32, 8);
			this.icoInfo32.TabIndex = 0;
			this.icoInfo32.TabStop = false;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(3, 175);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(674, 4);
			this.splitter2.TabIndex = 9;
			this.splitter2.TabStop = false;
			// 
			// ReportServerFoldersPanel
			// 
			this.Name = "ReportServerFoldersPanel";
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.icoSol)).EndInit();
			this.panelMain.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabDossiers.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panelBottomInfo.ResumeLayout(false);
			this.tabAdxSrv.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.tabOdbc.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.panInfo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.icoClose8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.icoInfo32)).EndInit();
			this.ResumeLayout(false);

		}

		#region Members properties

		/// <summary>
		/// Builds the action menu from localized captions and icons. The toolbar built in
		/// ContructActionToolBar uses the same handlers, and itemBlank is a single separator object
		/// reused at several positions.
		/// </summary>
		protected override void ConstructActionMenu()
		{
			var itemAdd = new CMenuEntry(_txtHelper.GetText("tipAddPublish"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "applinew16.ico", _cfgConfig));
			itemAdd.Clicked += new EventHandler(ButtonAdd_Click);
			var itemDel = new CMenuEntry(_txtHelper.GetText("tipDelPublish"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "applidel16.ico", _cfgConfig));
			itemDel.Clicked += new EventHandler(BtUnpublish_Click);
			var itemPub = new CMenuEntry(_txtHelper.GetText("tipApplyPublish"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "pub16.ico", _cfgConfig));
			itemPub.Clicked += new EventHandler(ButtonPublish_Click);

			var itemBlank = new CMenuEntry { Separator = true };

			// The batch-script entries carry no icon and append an English suffix to the localized
			// caption.
			var itemCopySetSolutions = new CMenuEntry(_txtHelper.GetText("lblCopyCommandForBatchScript") + " to publish solution(s)", CopyForBatchPrintServerSetSolutions_Click);
			var itemCopyAddSolution = new CMenuEntry(_txtHelper.GetText("lblCopyCommandForBatchScript") + " to add solution", CopyForBatchPrintServerAddSolution_Click);
			var itemCopyDelSolution = new CMenuEntry(_txtHelper.GetText("lblCopyCommandForBatchScript") + " to unpublish solution", CopyForBatchPrintServerDelSolution_Click);
			var itemHelp = new CMenuEntry(_txtHelper.GetText("btnHelp"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), HelpEdit);
			var itemRefresh = new CMenuEntry(_txtHelper.GetText("btnRefresh"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), Refresh_ButtonClick);
			var itemSqlCert = new CMenuEntry(_txtHelper.GetText("btnSaveSqlCertScript"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "save16.ico", _cfgConfig), AdxGenerateSqlCertificate_Click);

			// With Config.GDEBUG set, the menu also offers the batch-script entry for
			// unpublishing; otherwise the two arrays hold the same entries.
			if (Config.GDEBUG)
			{
				_actionMenu = new IMenuEntry[]
				{
					itemAdd, 
					itemDel, 
					itemPub, 
					itemBlank, 
					itemSqlCert, 
					itemBlank, 
					itemCopySetSolutions, 
					itemCopyAddSolution, 
					itemCopyDelSolution, 
					itemBlank, 
					itemRefresh, 
					itemHelp
				};
			}
			else
			{
				_actionMenu = new IMenuEntry[]
				{
					itemAdd, 
					itemDel, 
					itemPub, 
					itemBlank, 
					itemSqlCert,
					itemBlank, 
					itemCopySetSolutions, 
					itemCopyAddSolution, 
					itemBlank, 
					itemRefresh, 
					itemHelp
				};
			}
		}

		/// <summary>
		/// The toolbar orders its buttons Add, Publish, Unpublish, unlike the menu's Add,
		/// Unpublish, Publish. The three batch-script buttons have no icon and appear only when
		/// Config.GDEBUG is set.
		/// </summary>
		protected override void ContructActionToolBar()
		{
			CToolBarButton itemAdd = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "applinew16.ico", _cfgConfig));
			itemAdd.Clicked += new EventHandler(ButtonAdd_Click);
			  itemAdd.ToolTipText = _txtHelper.GetText("tipAddPublish");
			itemAdd.Text = _txtHelper.GetText("btnAddPublish");
			  var itemDel = new CToolBarButton( (Icon) ResourceHelper.GetResource( ResourceTypes.ICON,"applidel16.ico", _cfgConfig) );
			    itemDel.Clicked += new EventHandler(BtUnpublish_Click);
			    	itemDel.ToolTipText = _txtHelper.GetText("tipDelPublish");
			    itemDel.Text = _txtHelper.GetText("btnUnpublish");
			  var itemPub = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "pub16.ico", _cfgConfig));
			itemPub.Clicked += new EventHandler(ButtonPublish_Click);
			   itemPub.ToolTipText = _txtHelper.GetText("tipApplyPublish");
			itemPub.Text = _txtHelper.GetText("tipApplyPublish");
			  var itemBlank = new CToolBarButton { Separator = true };
			  var itemRefresh = new CToolBarButton( (Icon) ResourceHelper.GetResource( ResourceTypes.ICON,"refresh16.ico", _cfgConfig), Refresh_ButtonClick){
			     Text = _txtHelper.GetText("btnRefresh"), ToolTipText = _txtHelper.GetText("tipRefreshScreen") };
			 var itemHelp = new CToolBarButton( (Icon) ResourceHelper.GetResource( ResourceTypes.ICON,"help16.ico", _cfgConfig), HelpEdit){
			     Text = _txtHelper.GetText("btnHelp"), ToolTipText = _txtHelper.GetText("tipHelp") };
			 var itemCopySetSolutions = new CToolBarButton( (Icon) null, CopyForBatchPrintServerSetSolutions_Click)
			    { Text = _txtHelper.GetText("lblCopyCommandForBatchScript") + " publish solutions" };
			 var itemCopyAddSolution = new CToolBarButton( (Icon) null, CopyForBatchPrintServerAddSolution_Click)
			    { Text = _txtHelper.GetText("lblCopyCommandForBatchScript") + " add solution" };
			 var itemCopyDelSolution = new CToolBarButton( (Icon) null, CopyForBatchPrintServerDelSolution_Click)
			    { Text = _txtHelper.GetText("lblCopyCommandForBatchScript") + " del solution" };

			if (Config.GDEBUG)
			{
				_actionToolBar = new IToolBarButton[] { itemAdd, itemPub, itemDel, itemBlank, itemRefresh, itemHelp, itemCopySetSolutions, itemCopyAddSolution, itemCopyDelSolution };
			}
			else
			{
				_actionToolBar = new IToolBarButton[] { itemAdd, itemPub, itemDel, itemBlank, itemRefresh, itemHelp};
			}
		}

		/// <summary>
		/// Identifies this panel as the FOLDERS screen type.
		/// </summary>
		protected override ReportScreenType ScreenType
		{
			get { return ReportScreenType.FOLDERS; }
		}

		/// <summary>
		/// Resets every list, the tab states, the banner and the modified flag. It then checks that
		/// the report component, or at least one of its profiles, is active. Returns false after a
		/// message when none is active; otherwise returns base.Load's result.
		/// </summary>
		public override bool Load()
		{
			listViewSolutions.Items.Clear();
			listViewFolders.Items.Clear();
			listViewApplications.Items.Clear();
			listViewOdbc.Items.Clear();

			tabDossiers.Enabled = false;
			tabAdxSrv.Enabled = false;
			tabOdbc.Enabled = false;
			listViewFolders.Enabled = false;
			listViewApplications.Enabled = false;
			listViewOdbc.Enabled = false;

			panInfo.NoMessages();
			HasBeenModified = false;

			// Check Server State
			XmlDocument xmlDoc = new XmlDocument();
			// Loading from OuterXml gives a separate document, so FromXml parses a copy rather
			// than nodes that belong to _xmlReportServer.
			xmlDoc.LoadXml(ReportCtrl.GetModuleXml(_xmlReportServer).OuterXml);
			IAdxComponent adxComponentReport = CAdxComponentFactory.GetAdxComponentFromType("REPORT", true, _cfgConfig).FromXml(xmlDoc);

			string strInstallStatus = adxComponentReport.GetStringValue("component.report.installstatus");
			// Fallback for profile-based installs: it scans keys shaped like
			// report.profile.<x>.status and stops at the first one equal to active. For example, a
			// component status of 'inactive' with report.profile.P1.status='active' lets loading
			// continue. If nothing matches, strInstallStatus keeps the last profile status read,
			// or the component status when there are no profile keys.
			if (strInstallStatus != "active")
			{
				foreach (string key in adxComponentReport.Keys())
				{
					if (key.StartsWith("report.profile.") && key.EndsWith(".status"))
					{
						strInstallStatus = adxComponentReport.GetStringValue(key);
						if (strInstallStatus == "active")
						{
							break;
						}
					}
				}
			}

			// base.Load still runs on this path; only the return value differs, false here against
			// base.Load's own result below.
			if (strInstallStatus != "active")
			{
				base.Load();
				MessageBox.Show(_txtHelper.GetText("msgReportNeedConfig"), _txtHelper.GetText("msgReportRecupPub"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}

			return base.Load();
		}

		/// <summary>
		/// Connects to the report server, gets the list of published solutions and adds one row per
		/// solution to listViewSolutions. A failed connection stops early with a status text and a
		/// message. A failed list request shows a message and adds no rows.
		/// </summary>
		public override void Launch()
		{
			panInfo.Init(_cfgConfig);
			IServer srv = ServerProvider.GetServer(_xmlReportServer.DocumentElement.SelectSingleNode("./module/component.report.servername").InnerText,
				_cfgConfig);
			// When LoadServer returns false, Launch ends silently before any client is created.
			if (!_reportCtrl.LoadServer(srv, _cfgConfig))
				return;

			// The connected client is kept in the sadCli field for later use by
			// AddClickDirectMode.
			sadCli = ClientBuilder.NewSadfsq(srv, _cfgConfig);
			string strResult = sadCli.Connect();
			if (strResult != AdxServer.CST_RESPONSE_OK)
			{
				_reportScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
				MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + strResult, _txtHelper.GetText("errConnectEchec"),
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			_reportScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, _txtHelper.GetText("msgRecupPub"));
			XmlDocument xmlReply;
			// A getadxsols child of _xmlReportServer is the reply cached by an earlier Launch. It
			// is reused as it stands, with strResult forced to OK, so no request reaches the
			// server. Publish, add and unpublish remove that child so the next Launch asks the
			// server again.
			if (_xmlReportServer.DocumentElement.SelectSingleNode("./getadxsols") != null)
			{
				xmlReply = new XmlDocument();
				xmlReply.AppendChild(xmlReply.ImportNode(_xmlReportServer.DocumentElement.SelectSingleNode("./getadxsols/x3webadmin"), true));
				strResult = "OK";
			}
			else
			{
				// Direct mode goes through PrintRequestDirectMode with the panel's profile and its
				// cache. Otherwise the request is sent through AdxAdminRequest on the same client.
				if (_reportCtrl.IsPrintDirectMode(_xmlReportServer))
				{
					PrintRequestDirectMode printRequest = new PrintRequestDirectMode(_xmlReportServer, sadCli, _cfgConfig, _traceHelper);
					strResult = printRequest.GetReply(PrintRequestDirectMode.ActionEnum.GetAdxSols, _reportCtrl.GetXmlRequest(_xmlReportServer, "getadxsols"), out xmlReply, _reportCtrl.ProfileId, useCache: true);
				}
				else
				{
					strResult = _reportCtrl.AdxAdminRequest(_xmlReportServer, sadCli, _reportCtrl.GetXmlRequest(_xmlReportServer, "getadxsols"), out xmlReply);
				}
			}

			// Affichage des Solutions
			if (strResult == "OK")
			{
				// Only a fresh reply is cached: its root is imported into a new getadxsols element
				// appended under _xmlReportServer's root.
				if (_xmlReportServer.DocumentElement.SelectSingleNode("./getadxsols") == null)
				{
					XmlNode nodeGetAdxsols = _xmlReportServer.CreateElement("getadxsols");
					nodeGetAdxsols.AppendChild(_xmlReportServer.ImportNode(xmlReply.DocumentElement, true));
					_xmlReportServer.DocumentElement.AppendChild(nodeGetAdxsols);
				}

				XmlNodeList nodelistSolutions = xmlReply.SelectNodes("/x3webadmin/reply/data/solutions/solution");

				// build one time its AdxConsoleSolList
				adxConsoleSolList = ModuleCtrl.getSolutionListDelegate();

				if (nodelistSolutions.Count > 0)
				{
					foreach (XmlNode nodePublishedSolution in nodelistSolutions)
					{
						// Each solution node must have an id attribute. A solution without a
						// profile attribute is treated as DEFAULT.
						string strSolId = nodePublishedSolution.Attributes["id"].InnerText;
						string profile = nodePublishedSolution.Attributes["profile"]?.InnerText ?? "DEFAULT";

						// Build the ServerName list
						List<string> listServersname = new List<string>();
						XmlNodeList listServerNameTestSolNode;
						// Host ids of the connexions flagged applisrv='yes' are expanded with
						// Server.GetFullHostName. Any exception while reading them is swallowed,
						// and the list keeps whatever was built before it.
						try
						{
							listServerNameTestSolNode = nodePublishedSolution.SelectNodes("./connexions/connexion[@applisrv='yes']/host");
							foreach (XmlElement hostNode in listServerNameTestSolNode)
							{
								string serverName = hostNode.Attributes["id"]?.InnerText;
								if (!string.IsNullOrEmpty(serverName))
								{
									serverName = Server.GetFullHostName(serverName, _cfgConfig);
									listServersname.Add(serverName);
								}
							}
						}
						catch (Exception)
						{
						}

						// search main server name of the ConsoleSolution
						string solutionMainServerName = "";
						_reportScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, _txtHelper.GetText("msgRecupPub"));
						// When the console does not know the solution, the main server name stays
						// empty. Because empty host ids were skipped above, the match below then
						// fails and the row is shown locked.
						if (adxConsoleSolList.Contains(strSolId))
						{
							solutionMainServerName = ((IAdxSolution)adxConsoleSolList[strSolId]).Server?.Trim();
						}

						// Add print-server solution
						ListViewItem item;
						// A case-insensitive match between the print server's applisrv hosts and
						// the console's main server decides the row type. For example, hosts
						// ['APP01'] with console server 'app01' match, so the solution is
						// editable; console server 'app02' gives a locked row.
						if (listServersname.Any(s => s.Equals(solutionMainServerName, StringComparison.OrdinalIgnoreCase)))
						{
							item = DisplayPrintSolution(xmlReply, adxConsoleSolList, nodePublishedSolution, strSolId, profile);
						}
						else
						{
							item = DisplayLockedSolution(xmlReply, adxConsoleSolList, nodePublishedSolution, strSolId, solutionMainServerName);
						}

						listViewSolutions.Items.Add(item);
					}
				}
			}
			else
			{
				_reportScopePane.Console.FastDialog.CloseAlert();
				MessageBox.Show(_txtHelper.GetText("errLoadPubs") + Config.LocalPlatformBr + strResult, _txtHelper.GetText("errCommandLaunch"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}

			// Closes the wait alert on every path that reaches the end, including after a failed
			// request, where it was already closed before the message.
			_reportScopePane.Console.FastDialog.CloseAlert();
		}

		/// <summary>
		/// Builds a greyed row for a published solution that cannot be edited here. Image 0 makes
		/// ShowSelectedSolution keep the tabs disabled, and the Tag is the published node itself. A
		/// warning goes to the banner and to the trace; its wording depends on whether the console
		/// knows the solution at all.
		/// </summary>
		private ListViewItem DisplayLockedSolution(XmlDocument xmlReply, CAdxSolutionList adxConsoleSolList, XmlNode nodePublishedSolution, string strId,
			string strMainSrv)
		{
			int img = 0;
			string strFolderId = "";
			string strProduct = "";
			string strWarning = string.Format(_txtHelper.GetText("errPrintServerNotInSolutions"), strId, strMainSrv);
			if (adxConsoleSolList.Contains(strId))
			{
				strWarning = "The PrintServer componant " + strId + ", is locked because Solution server '" +
				             ((IAdxSolution)adxConsoleSolList[strId])?.Server + "' <> '" + strMainSrv + "' (Referenced server in PrintServer).";
				panInfo.AddMessage(AdxToolTip.CST_NWARN, strWarning);
			}
			else
			{
				panInfo.AddMessage(AdxToolTip.CST_NWARN, strWarning);
			}

			_traceHelper.Warning(strWarning);
			panInfo.Visible = true;
			// Every published dossier gets coche='yes' appended on the reply node, so a later
			// Publish or Add resends the locked solution's folders unchanged. Folder ids are
			// joined with a leading space, for example ' F1 F2'.
			foreach (XmlNode nodePublishedFolder in nodePublishedSolution.SelectNodes("./dossiers/dossier"))
			{
				if (nodePublishedFolder.Attributes["id"] != null)
				{
					strFolderId = strFolderId + " " + nodePublishedFolder.Attributes["id"].InnerText;
				}

				XmlAttribute attrCheck = xmlReply.CreateAttribute("coche");
				attrCheck.InnerText = "yes";
				nodePublishedFolder.Attributes.Append(attrCheck);
			}

			string strIsLocked = _txtHelper.GetText("motYes");
			// Only five cells are filled: the label and the profile cell are empty, and no
			// multi-main cell is set.
			return new ListViewItem(new[] { strId, strProduct, strFolderId, strIsLocked, "" }, img)
			{
				ForeColor = SystemColors.GrayText,
				Tag = nodePublishedSolution
			};
		}

		/// <summary>
		/// Builds an editable row whose Tag is a fresh solution document rebuilt from the console's
		/// configuration. It then overlays what the print server already holds: checked folders,
		/// connection credentials, profile, ODBC driver and encryption flags. If anything fails,
		/// including CreateDirectNodeSolution returning null, the catch builds a red row tagged
		/// with the published node instead, with all its folders checked.
		/// </summary>
		private ListViewItem DisplayPrintSolution(XmlDocument xmlReply, CAdxSolutionList adxConsoleSolList, XmlNode nodePublishedSolution, string solutionId,
			string profile)
		{
			string strLocked = _txtHelper.GetText("motNo");
			ListViewItem item = null;
			string strFolderId = "";
			string label = "";
			string solutionIsMultiMain = "";

			try
			{
				// The lookup uses the node's id attribute; the caller passes the same id as
				// solutionId.
				IAdxSolution adxSol = (IAdxSolution)adxConsoleSolList[nodePublishedSolution.Attributes["id"].InnerText];
				XmlDocument xmlConsoleSol = CreateDirectNodeSolution(adxSol, profile, nodePublishedSolution, adxConsoleSolList);

				if (xmlConsoleSol == null)
				{
					throw new ApplicationException();
				}

				// Only published dossiers that still exist in the rebuilt document are checked and
				// listed. A folder that has left the solution since publication drops out here and
				// is not resent.
				foreach (XmlNode nodePublishedFolder in nodePublishedSolution.SelectNodes("./dossiers/dossier"))
				{
					if (nodePublishedFolder.Attributes["id"] != null && xmlConsoleSol.SelectSingleNode("/solution/dossiers/dossier[@id='" +
					                                                                                   nodePublishedFolder.Attributes["id"]
						                                                                                   .InnerText + "']") != null)
					{
						xmlConsoleSol.SelectSingleNode("/solution/dossiers/dossier[@id='" + nodePublishedFolder.Attributes["id"].InnerText +
						                               "']").Attributes["coche"].InnerText = "yes";
						strFolderId = strFolderId + " " + nodePublishedFolder.Attributes["id"].InnerText;
					}
				}

				// Credentials are copied per connexion id, and only when both sides' host ids
				// resolve to the same full host name. A connexion now on another host keeps the
				// empty user and pass that BuildXmlNodeSolution created.
				foreach (XmlNode nodePublishedConnection in nodePublishedSolution.SelectNodes("./connexions/connexion"))
				{
					string id = nodePublishedConnection.Attributes["id"]?.InnerText;
					if (!string.IsNullOrEmpty(id))
					{
						foreach (XmlNode nodeConsoleConnection in xmlConsoleSol.SelectNodes("/solution/connexions/connexion [@id='" + id + "']"))
						{
							string strConsoleServerName = nodeConsoleConnection.SelectSingleNode("./host").Attributes["id"]?.InnerText;
							string strPublishedServerName = nodePublishedConnection.SelectSingleNode("./host").Attributes["id"]?.InnerText;
							if (Server.GetFullHostName(strConsoleServerName, _cfgConfig) == Server.GetFullHostName(strPublishedServerName, _cfgConfig))
							{
								nodeConsoleConnection.Attributes["user"].InnerText = nodePublishedConnection.Attributes["user"]?.InnerText;
								nodeConsoleConnection.Attributes["pass"].InnerText = nodePublishedConnection.Attributes["pass"]?.InnerText;
							}
						}
					}
				}

				// Mise à jour des paramètres de connections aux données avec ceux du PrintServeur
				// Ces paramètres sont renseignés par la boite de dialogue demandant un login et un mot de passe
				xmlConsoleSol.SelectSingleNode("/solution").Attributes["profile"].InnerText = profile;
				// The print server's ODBC driver replaces the template's empty driver, so the
				// published node must have an odbc element.
				xmlConsoleSol.SelectSingleNode("/solution/odbc").Attributes["driver"].InnerText =
					nodePublishedSolution.SelectSingleNode("./odbc").Attributes["driver"].InnerText;
				// Encryption flags are copied only when both documents carry the attribute. For
				// the rebuilt document that depends on the database type and on IsPrintServer64x
				// in BuildXmlNodeSolution.
				if (nodePublishedSolution.SelectSingleNode("./odbc").Attributes["odbcencrypt"] != null
					&& xmlConsoleSol.SelectSingleNode("/solution/odbc").Attributes["odbcencrypt"] != null)
				{
					xmlConsoleSol.SelectSingleNode("/solution/odbc").Attributes["odbcencrypt"].InnerText =
						nodePublishedSolution.SelectSingleNode("./odbc").Attributes["odbcencrypt"]?.InnerText;
				}
				if (nodePublishedSolution.SelectSingleNode("./odbc").Attributes["trustservercertificate"] != null
					&& xmlConsoleSol.SelectSingleNode("/solution/odbc").Attributes["trustservercertificate"] != null)
				{
					xmlConsoleSol.SelectSingleNode("/solution/odbc").Attributes["trustservercertificate"].InnerText =
						nodePublishedSolution.SelectSingleNode("./odbc").Attributes["trustservercertificate"]?.InnerText;
				}

				// Mise à jour de la solution avec le multimian
				string multiMain = nodePublishedSolution.Attributes["multimain"]?.InnerText;
				// Only the exact text '1' counts as multi-main; a missing, empty or any other
				// value shows No.
				solutionIsMultiMain = !string.IsNullOrEmpty(multiMain) && multiMain == "1" ? _txtHelper.GetText("motYes") : _txtHelper.GetText("motNo");

				// Add print-server solution
				label = adxSol.Label;
				// The product icon is appended to imageList1 and its returned index is used for
				// the row. That index is 13 or more, so ShowSelectedSolution treats the row as
				// editable.
				int imgIndex = imageList1.Images.Add(ModuleCtrl.GetProductIcon(adxSol.Type, true, _cfgConfig).ToBitmap(), Color.Transparent);
				item = new ListViewItem(new[] { solutionId, label, strFolderId, strLocked, profile, solutionIsMultiMain }, imgIndex)
				{
					Tag = xmlConsoleSol.DocumentElement
				};
			}

			catch (Exception ex)
			{
				_traceHelper.Error($"An exception occurred in  ReportFoldersPanel : {ex}");
				foreach (XmlNode nodePublishedFolder in nodePublishedSolution.SelectNodes("./dossiers/dossier"))
				{
					strFolderId = strFolderId + " " + nodePublishedFolder.Attributes["id"]?.InnerText;
					XmlAttribute attrCheck = xmlReply.CreateAttribute("coche");
					attrCheck.InnerText = "yes";
					nodePublishedFolder.Attributes.Append(attrCheck);
				}

				// The icon comes from the published node's product attribute, because adxSol may
				// be missing here. The label keeps whatever was set before the failure, usually
				// empty.
				int imgIndex = imageList1.Images.Add(ModuleCtrl.GetProductIcon(nodePublishedSolution.Attributes["product"].InnerText, true, _cfgConfig)
					.ToBitmap(), Color.Transparent);
				item = new ListViewItem(new[] { solutionId, label, strFolderId, strLocked, profile, solutionIsMultiMain }, imgIndex)
				{
					BackColor = Color.Red,
					ForeColor = Color.White,
					Tag = nodePublishedSolution
				};
			}

			return item;
		}

		/// <summary>
		///  This is equivalent of the PRINT XL4 function issue /action=etatAdxSols
		/// this method create a Node of the solution and all its dossiers to publish
		/// </summary>
		/// <returns></returns>
		private XmlDocument CreateDirectNodeSolution(IAdxSolution pAdxSol, string profileId, XmlNode nodePublishedSolution, CAdxSolutionList adxConsoleSolList)
		{
			XmlDocument xmlResult;
			try
			{
				XmlDocument xmlFolder;
				IServer srvNode = ServerProvider.GetServer(pAdxSol.Server, _cfgConfig);
				// The caller's wait alert is closed before LoadServer and replaced by an info
				// alert naming the solution once the server is loaded.
				_reportScopePane.Console.FastDialog.CloseAlert();
				if (!_reportCtrl.LoadServer(srvNode, _cfgConfig))
				{
					_reportScopePane.Console.FastDialog.CloseAlert();
					return null;
				}

				_reportScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgUpdateSolution") + "(" + pAdxSol.Name + ")");

				XmlDocument xmlSolution = new XmlDocument();
				// This client is separate from the sadCli field and is disposed at the end of the
				// using block, before BuildXmlNodeSolution runs; only the documents already read
				// are used after it.
				using (ISadFsq sadCli = ClientBuilder.NewSadfsq(srvNode.GetHostName(), srvNode.GetPort(), srvNode.GetUser(), srvNode.GetPwd(), _cfgConfig))
				{
					string strResult = sadCli.Connect();
					if (strResult != AdxServer.CST_RESPONSE_OK)
					{
						_reportScopePane.Console.FastDialog.CloseAlert();
						MessageBox.Show(_txtHelper.GetText("errCantConnect"), _txtHelper.GetText("errCantConnect"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return null;
					}

					xmlSolution = ConfigReadWriteHelper.ReadSolutionXml(pAdxSol.ConfigPath, srvNode.GetHostName(), sadCli, true);
					if (xmlSolution == null)
					{
						_reportScopePane.Console.FastDialog.CloseAlert();
						MessageBox.Show(_txtHelper.GetText("errCanGetSolution") + Config.LocalPlatformBr + strResult, _txtHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return null;
					}

					CAdxSolution solutionConfigurator = new CAdxSolution(_cfgConfig);
					solutionConfigurator.FromXml(xmlSolution);

					// mise à jour de la solution consol avec les valeurs de la Solution courante
					if (adxConsoleSolList != null && adxConsoleSolList[pAdxSol.Name] != null)
					{
						adxConsoleSolList[pAdxSol.Name] = solutionConfigurator;
					}

					if (solutionConfigurator.ComponentApplication.Status != CAdxComponentStatus.ACTIVE)
					{
						_reportScopePane.Console.FastDialog.CloseAlert();
						MessageBox.Show(_txtHelper.GetText("errSolMustConfigure"), _txtHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return null;
					}

					// reading Folders.xml
					xmlFolder = ConfigReadWriteHelper.ReadFoldersXml(pAdxSol.ConfigPath, srvNode.GetHostName(), sadCli, true);

					if (xmlFolder == null)
					{
						_reportScopePane.Console.FastDialog.CloseAlert();
						MessageBox.Show(_txtHelper.GetText("errGetFolders"), _txtHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return null;
					}

				}

				// Get Xml-Solution object who merge adx-console-sol.xml (xmlSol) and all xml file of the services
				xmlResult = BuildXmlNodeSolution(pAdxSol, profileId, nodePublishedSolution?.Attributes["multimain"]?.InnerText, xmlFolder, xmlSolution);
			}

			catch (Exception ex)
			{
				_reportScopePane.Console.FastDialog.CloseAlert();
				MessageBox.Show(_txtHelper.GetText("errUnknow") + Config.LocalPlatformBr + ex.Message, _txtHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return null;
			}

			_reportScopePane.Console.FastDialog.CloseAlert();
			return xmlResult;
		}

		/// <summary>
		/// merge all xml file of the services
		/// this method has the same consequence of use the http API js/getSol.xml
		/// </summary>
		/// <param name="pAdxSol"></param>
		/// <param name="profileId"></param>
		/// <param name="xmlFolder"></param>
		/// <param name="xmlSolution"></param>
		/// <returns>the merge Xml with all DOM xml sources</returns>
		private XmlDocument BuildXmlNodeSolution(IAdxSolution pAdxSol, string profileId, string multiMain, XmlDocument xmlFolder, XmlDocument xmlSolution)
		{
			XmlNodeList nl = xmlSolution.SelectNodes("/solution/module[@family='RUNTIME']");
			string solutionDatabaseType = GetDatabaseType(xmlSolution);

			// ORACLE OR MSSQLSERVER MODE
			string mainServerName = null;
			XmlDocument pXmlSol = new XmlDocument();
			// The template opens <solution> without closing it. The switch appends an odbc
			// template, and the closing tag is added after it.
			string stringXmlTest = "<solution id=\"\" product=\"\" multimain=\"\" profile=\"\"><dossiers/><connexions/>";
			string stringXmlOdbcOracle = "<odbc id=\"\" db=\"\" port=\"\" base=\"\" instance=\"\" host=\"\"  driver=\"\" portpublic=\"\" hostnamepublic=\"\" />";
			string stringXmlOdbcSql = "<odbc id=\"\" db=\"\" port=\"\" base=\"\" instance=\"\" host=\"\"  driver=\"\" odbcencrypt=\"\" trustservercertificate=\"\" portpublic=\"\" hostnamepublic=\"\" />";
			// Oracle, PostgreSQL, and SQL Server on a 32-bit print server, get the odbc template
			// without encryption attributes. The default branch covers SQLSERVER, AZUREPOOL and
			// any other type.
			switch (solutionDatabaseType)
			{
				case "ORACLE":
					stringXmlTest += stringXmlOdbcOracle;
					break;
				case "POSTGRESQL":
					stringXmlTest += stringXmlOdbcOracle;
					break;
				case "SQLSERVER":
				case "AZUREPOOL":
				default:
					// X3Sql4 is a ODBC64X driver and need odbcencrypt and trustservercertificate parameters
					if (_reportCtrl.IsPrintServer64x(_xmlReportServer))
					{
						stringXmlTest += stringXmlOdbcSql;
					}
					else
					{
						stringXmlTest += stringXmlOdbcOracle;
					}
					break;
			}
			stringXmlTest += "</solution>";
			// Parsing happens only after the closing tag is appended. Attributes are then filled
			// by name, so every name set below must exist in the chosen template.
			pXmlSol.LoadXml(stringXmlTest);
			pXmlSol.DocumentElement.Attributes["id"].InnerText = pAdxSol.Name;
			pXmlSol.DocumentElement.Attributes["multimain"].InnerText = multiMain ?? "";

			// For the tag printserver996 = WEBSOPH
			// For the tag printserver990 = ADX (or GEO), INN or ABE
			if (pAdxSol.Type != "GEO" && pAdxSol.Type != "INN" && pAdxSol.Type != "ABE")
			{
				// Any type other than GEO, INN and ABE is sent as ADX. For example type 'FOO'
				// gives product='ADX', while type 'INN' stays 'INN'.
				pXmlSol.DocumentElement.Attributes["product"].InnerText = "ADX";
			}
			else
			{
				pXmlSol.DocumentElement.Attributes["product"].InnerText = pAdxSol.Type;
			}
			// A null profile becomes DEFAULT, the same default Launch uses when reading published
			// solutions.
			pXmlSol.DocumentElement.Attributes["profile"].InnerText = profileId ?? "DEFAULT";

			// Create Folder Nodes and put their id in the Xml-Solution object
			XmlNodeList nlFolders = xmlFolder.SelectNodes("/INFOFOLDERS/ACTUAL/FOLDER");
			string folderList = "";
			// Folder ids come from the ID attribute of each ACTUAL FOLDER. An ORIGINE child is
			// copied into archiveof, which LoadlistFolders shows in brackets with the archive
			// image.
			foreach (XmlNode nodeFolder in nlFolders)
			{
				folderList = folderList + " " + nodeFolder.Attributes["ID"].InnerText;
				XmlNode newNodeDossier = pXmlSol.CreateElement("dossier");
				XmlAttribute attrId = pXmlSol.CreateAttribute("id");
				attrId.InnerText = nodeFolder.Attributes["ID"].InnerText;
				newNodeDossier.Attributes.Append(attrId);
				XmlAttribute attrCoche = pXmlSol.CreateAttribute("coche");
				attrCoche.InnerText = "no";
				newNodeDossier.Attributes.Append(attrCoche);
				if (nodeFolder.SelectSingleNode("./ORIGINE") != null)
				{
					string txtArchiveOf = nodeFolder.SelectSingleNode("./ORIGINE").InnerText;
					XmlAttribute attrArchiveOf = pXmlSol.CreateAttribute("archiveof");
					attrArchiveOf.InnerText = txtArchiveOf;
					newNodeDossier.Attributes.Append(attrArchiveOf);
				}

				pXmlSol.SelectSingleNode("/solution/dossiers").AppendChild(newNodeDossier);
			}

			// Create Connections Nodes and put their attributes in the Xml-Solution object
			foreach (XmlNode nodeRuntime in nl)
			{
				// Each RUNTIME module becomes a connexion whose id is the module name, with host
				// and port children that carry the full host name and the adxd port. user and pass
				// start empty and are filled later from the print server or from the login dialog.
				XmlNode newNodeServer = pXmlSol.CreateElement("connexion");
				XmlNode newNodeHost = pXmlSol.CreateElement("host");
				XmlNode newNodePort = pXmlSol.CreateElement("port");
				XmlAttribute attrName = pXmlSol.CreateAttribute("id");
				XmlAttribute attrPass = pXmlSol.CreateAttribute("pass");
				XmlAttribute attrUser = pXmlSol.CreateAttribute("user");
				XmlAttribute attrHostname = pXmlSol.CreateAttribute("id");
				XmlAttribute attrPort = pXmlSol.CreateAttribute("id");
				XmlAttribute attrType = pXmlSol.CreateAttribute("type");
				XmlAttribute attrIsOdbenCrypt = null;
				XmlAttribute attrTrustServerCertificate = null;

				// other mode
				switch (solutionDatabaseType)
				{
					// Connexion-level encryption attributes are created, empty, for every type
					// except ORACLE and POSTGRESQL, whatever the 64-bit check used for the odbc
					// template says.
					case "ORACLE":
					case "POSTGRESQL":
						break;
					case "SQLSERVER":
					case "AZUREPOOL":
					default:
						attrIsOdbenCrypt = pXmlSol.CreateAttribute("odbcencrypt");
						attrTrustServerCertificate = pXmlSol.CreateAttribute("trustservercertificate");
						break;
				}

				attrPort.InnerText = nodeRuntime.SelectSingleNode("./runtime.adxd.adxport").InnerText;
				attrHostname.InnerText = Server.GetFullHostName(nodeRuntime.SelectSingleNode("./component.runtime.servername").InnerText, _cfgConfig);
				attrName.InnerText = nodeRuntime.Attributes["name"].InnerText;
				attrType.InnerText = nodeRuntime.Attributes["type"]?.InnerText;
				newNodeHost.Attributes.Append(attrHostname);
				newNodePort.Attributes.Append(attrPort);
				newNodeServer.AppendChild(newNodeHost);
				newNodeServer.AppendChild(newNodePort);
				newNodeServer.Attributes.Append(attrName);
				newNodeServer.Attributes.Append(attrPass);
				newNodeServer.Attributes.Append(attrUser);
				newNodeServer.Attributes.Append(attrType);

				if (attrIsOdbenCrypt != null)
					newNodeServer.Attributes.Append(attrIsOdbenCrypt);

				if (attrTrustServerCertificate != null)
					newNodeServer.Attributes.Append(attrTrustServerCertificate);

				// The MAIN runtime is marked applisrv='yes'; Launch and LoadListServers use that
				// mark to find the reference host and port. Its name also selects the component
				// whose encryption settings are read below. If several modules are MAIN, the last
				// one wins.
				if (nodeRuntime.Attributes["type"].InnerText == "MAIN")
				{
					mainServerName = nodeRuntime.Attributes["name"]?.InnerText;
					XmlAttribute attrApplisrv = pXmlSol.CreateAttribute("applisrv");
					attrApplisrv.InnerText = "yes";
					newNodeServer.Attributes.Append(attrApplisrv);
				}

				pXmlSol.SelectSingleNode("/solution/connexions").AppendChild(newNodeServer);
			}

			// Add Odbc attributes in the Xml-Solution object
			pXmlSol.SelectSingleNode("/solution/odbc").Attributes["id"].InnerText = "ADX_" + pAdxSol.Name;
			pXmlSol.SelectSingleNode("/solution/odbc").Attributes["host"].InnerText =
				xmlSolution.SelectSingleNode("/solution/module [@family='DATABASE']/component.database.servername").InnerText;
			pXmlSol.SelectSingleNode("/solution/odbc").Attributes["hostnamepublic"].InnerText =
				xmlSolution.SelectSingleNode("/solution/module [@family='DATABASE']/component.database.servername").InnerText;

			// These defaults apply when no main runtime component is found: encryption off and the
			// server certificate trusted.
			bool odbcencrypt = false;
			bool trustservercertificate = true;
			if (!string.IsNullOrEmpty(mainServerName))
			{
				IAdxComponent runtimeComponent = pAdxSol.GetComponentRuntimeMain(mainServerName);
				if (runtimeComponent != null)
				{
					odbcencrypt = runtimeComponent.GetBoolValue("runtime.connection.odbcencrypt");
					trustservercertificate = runtimeComponent.GetBoolValue("runtime.connection.trustservercertificate");
				}
			}

			// Types other than the three named cases leave db, base, port and instance empty as in
			// the template.
			switch (solutionDatabaseType)
			{
				case "ORACLE":
					// Oracle gets db '1', its SID as base and the Oracle port.
					pXmlSol.SelectSingleNode("/solution/odbc").Attributes["db"].InnerText = "1";
					pXmlSol.SelectSingleNode("/solution/odbc").Attributes["base"].InnerText =
						xmlSolution.SelectSingleNode("/solution/module [@family='DATABASE']/database.lornetro.orasid").InnerText;
					pXmlSol.SelectSingleNode("/solution/odbc").Attributes["port"].InnerText =
						xmlSolution.SelectSingleNode("/solution/module [@family='DATABASE']/database.software.oraport").InnerText;
					break;
				case "POSTGRESQL":
					// PostgreSQL has no odbc "db" code. The empty attribute is left out, since the
					// numeric "db" cannot be read from an empty value.
					pXmlSol.SelectSingleNode("/solution/odbc").Attributes.RemoveNamedItem("db");
					break;
				case "SQLSERVER":
				case "AZUREPOOL":
					// SQL Server gets db '2' and the database name. The default instance name
					// MSSQLSERVER, also assumed when the instance entry is missing, is written as
					// an empty instance. For example, sqlinstance 'INST1' gives instance='INST1',
					// while a missing entry or 'MSSQLSERVER' gives instance=''.
					pXmlSol.SelectSingleNode("/solution/odbc").Attributes["db"].InnerText = "2";
					pXmlSol.SelectSingleNode("/solution/odbc").Attributes["base"].InnerText =
						xmlSolution.SelectSingleNode("/solution/module [@family='DATABASE']/database.lornetro.sqlbase").InnerText;
					string strDbInstance = xmlSolution.SelectSingleNode("/solution/module [@family='DATABASE']/database.lornetro.sqlinstance")?.InnerText;
					if (strDbInstance == null)
					{
						strDbInstance = "MSSQLSERVER";
					}

					pXmlSol.SelectSingleNode("/solution/odbc").Attributes["instance"].InnerText = strDbInstance == "MSSQLSERVER" ? "" : strDbInstance;

					// X3Sql4 is a ODBC64X driver and need odbcencrypt and trustservercertificate parameters
					if (pXmlSol.SelectSingleNode("/solution/odbc").Attributes["odbcencrypt"] != null)
						pXmlSol.SelectSingleNode("/solution/odbc").Attributes["odbcencrypt"].InnerText = (odbcencrypt ? "1" : "0");
					// The null checks skip both flags on a 32-bit print server, whose template
					// lacks them. Otherwise the booleans become '1' or '0'; for example
					// odbcencrypt=true writes '1'.
					if (pXmlSol.SelectSingleNode("/solution/odbc").Attributes["trustservercertificate"] != null)
						pXmlSol.SelectSingleNode("/solution/odbc").Attributes["trustservercertificate"].InnerText = (trustservercertificate ? "1" : "0");
					break;
			}

			return pXmlSol;
		}

		/// <summary>
		/// Reads the type attribute of the DATABASE module, the value the switches compare with
		/// ORACLE, POSTGRESQL, SQLSERVER and AZUREPOOL. A document without that module or attribute
		/// makes the call throw, which CreateDirectNodeSolution's catch turns into a message and a
		/// null result.
		/// </summary>
		private static string GetDatabaseType(XmlDocument xmlSolution)
		{
			return xmlSolution.SelectSingleNode("/solution/module [@family='DATABASE']").Attributes["type"].InnerText;
		}

		/// <summary>
		/// Fills the three tabs from the row's Tag node and records the matching console solution
		/// in adxSolution. Tabs stay disabled for image-0 rows, which DisplayLockedSolution
		/// creates, but their lists are still filled.
		/// </summary>
		private void ShowSelectedSolution(ListViewItem pItemSelected)
		{
			bItemCheckOk = false;

			listViewFolders.Items.Clear();
			listViewApplications.Items.Clear();
			listViewOdbc.Items.Clear();

			tabDossiers.Enabled = false;
			tabAdxSrv.Enabled = false;
			tabOdbc.Enabled = false;
			listViewFolders.Enabled = false;
			listViewApplications.Enabled = false;
			listViewOdbc.Enabled = false;

			if (pItemSelected.ImageIndex != 0)
			{
				tabDossiers.Enabled = true;
				tabAdxSrv.Enabled = true;
				tabOdbc.Enabled = true;
				listViewFolders.Enabled = true;
				listViewApplications.Enabled = true;
				listViewOdbc.Enabled = true;
			}
			
			XmlNode nodeSelectedSol = (XmlNode)pItemSelected.Tag; // Selected Element in the main ListView (solutions)

			if (adxConsoleSolList != null && nodeSelectedSol != null) // Normally always true  
			{
				IAdxSolution solutionConfigurator = (IAdxSolution)adxConsoleSolList[nodeSelectedSol.Attributes["id"]?.InnerText];
				adxSolution = solutionConfigurator;
			}

			// Folders are loaded while bItemCheckOk is false, so setting Checked there does not
			// mark the panel modified.
			LoadlistFolders(nodeSelectedSol);
			LoadListServers(nodeSelectedSol);
			LoadListOdbc(nodeSelectedSol);

			bItemCheckOk = true;
		}

		/// <summary>
		/// Adds one list item per dossier, checked when coche is 'yes', so every dossier needs id
		/// and coche attributes. An archive folder uses image 2 and shows its origin; for example
		/// id 'F2' with archiveof 'F1' reads 'F2 (F1)'. Items are gathered first and added in one
		/// AddRange between BeginUpdate and EndUpdate.
		/// </summary>
		private void LoadlistFolders(XmlNode nodeSelectedSol)
		{
			XmlNodeList nl = nodeSelectedSol.SelectNodes("./dossiers/dossier");
			listViewFolders.BeginUpdate();

			var itemsFolders = new ArrayList();
			foreach (XmlNode node in nl)
			{
				int imageIndex = 1;
				string strFolderNameLabel = node.Attributes["id"].InnerText;
				if (node.Attributes["archiveof"] != null)
				{
					imageIndex = 2;
					strFolderNameLabel = strFolderNameLabel + " (" + node.Attributes["archiveof"].InnerText + ")";
				}

				var item = new ListViewItem(strFolderNameLabel, imageIndex) { Tag = node };
				if (node.Attributes["coche"].InnerText == "yes")
					item.Checked = true;
				itemsFolders.Add(item);
			}

			listViewFolders.Items.AddRange((ListViewItem[])itemsFolders.ToArray(typeof(ListViewItem)));
			listViewFolders.EndUpdate();
		}

		/// <summary>
		/// Every attribute of the odbc element becomes a row holding the caption from resource key
		/// 'lblreport' plus the name, then the name and the value. The row's Tag is the attribute
		/// itself, so edits write straight into it. Only driver, odbcencrypt and
		/// trustservercertificate keep the normal look, the three names Listview_itemactivate lets
		/// the user edit.
		/// </summary>
		private void LoadListOdbc(XmlNode nodeSelectedSol)
		{
			foreach (XmlAttribute nodeOdbcProperty in nodeSelectedSol.SelectSingleNode("./odbc").Attributes)
			{
				ListViewItem item = new ListViewItem(new string[] { _txtHelper.GetText("lblreport" + nodeOdbcProperty.Name),  nodeOdbcProperty.Name, nodeOdbcProperty.InnerText })
				{
					Tag = nodeOdbcProperty
				};

				if (nodeOdbcProperty.Name != "driver" && nodeOdbcProperty.Name != "odbcencrypt" && nodeOdbcProperty.Name != "trustservercertificate")
				{
					item.ImageIndex = 12;
					item.ForeColor = System.Drawing.Color.DimGray;
				}

				listViewOdbc.Items.Add(item);
			}
		}

		private void LoadListServers(XmlNode nodeSelectedSol)
		{
			// The port of the applisrv connexion is the reference. Other connexions on that port
			// get image 4 and the rest get image 5, while the main one keeps image 3. Without an
			// applisrv connexion the port is null and every connexion gets image 5.
			string soluPort = nodeSelectedSol.SelectSingleNode("./connexions/connexion[@applisrv='yes']/port")?.Attributes["id"].InnerText;
			foreach (XmlNode nodeServer in nodeSelectedSol.SelectNodes("./connexions/connexion"))
			{
				int img = 3;
				string strServerName = nodeServer.SelectSingleNode("./host").Attributes["id"]?.InnerText;
				string strServerPort = nodeServer.SelectSingleNode("./port").Attributes["id"]?.InnerText;
				string strServerType = nodeServer.Attributes["type"]?.InnerText;
				// The public name and port columns always stay empty, and the password column
				// always shows 50 asterisks whatever the stored pass.
				string strServerPubName = "";
				string strServerPubPort = "";
				string strServerUser = nodeServer.Attributes["user"]?.InnerText;
				string strServerPass = new string('*', 50);
				if (nodeServer.Attributes["applisrv"] == null)
				{
					if (strServerPort == soluPort)
					{
						img = 4;
					}
					else
					{
						img = 5;
					}
				}

				ListViewItem item = new ListViewItem(new[] { strServerName, strServerType, strServerPort, strServerPubName, strServerPubPort, strServerUser, strServerPass }, img) { Tag = nodeServer };
				listViewApplications.Items.Add(item);
			}
		}


		/// <summary>
		/// Also runs when the selection is cleared, so the tabs are emptied and disabled first and
		/// refilled only while a row is selected. MultiSelect is off, so index 0 is the single
		/// selected row.
		/// </summary>
		private void ListView1SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bItemCheckOk = false;
			listViewFolders.Items.Clear();
			listViewApplications.Items.Clear();
			listViewOdbc.Items.Clear();

			tabDossiers.Enabled = false;
			tabAdxSrv.Enabled = false;
			tabOdbc.Enabled = false;
			listViewFolders.Enabled = false;
			listViewApplications.Enabled = false;
			listViewOdbc.Enabled = false;

			if (listViewSolutions.SelectedItems?.Count > 0)
			{
				ShowSelectedSolution(listViewSolutions.SelectedItems[0]);
			}

			bItemCheckOk = true;
		}

		#endregion

		#region Actions Buttons methods

		/// <summary>
		/// Direct mode lets the user pick both a solution and a profile; otherwise only a solution
		/// is picked and the profile is DEFAULT.
		/// </summary>
		protected void ButtonAdd_Click(object sender, EventArgs e)
		{
			if (_reportCtrl.IsPrintDirectMode(_xmlReportServer))
			{
				AddClickDirectMode();
				return;
			}
			AddClickLegacy();
		}

		/// <summary>
		/// Rejects a solution already listed under the same id, whatever its profile, with a
		/// warning. Otherwise it publishes the solution with profile DEFAULT through
		/// InitNewSolution.
		/// </summary>
		private void AddClickLegacy()
		{
			CAdxSolutionList consoleSolList = ModuleCtrl.getSolutionListDelegate();
			FrmLstSol frmList = new FrmLstSol(consoleSolList, _cfgConfig) { StartPosition = FormStartPosition.CenterParent };

			if (frmList.ShowDialog() != DialogResult.OK)
				return;


			IAdxSolution adxSol = frmList.SelectedSolution;
			ListViewItem matchingItem = null;

			foreach (ListViewItem item in listViewSolutions.Items)
			{
				if (item.SubItems[0].Text == adxSol.Name)
				{
					matchingItem = item;
					MessageBox.Show(_txtHelper.GetText("msgAlreadyPublishedSol", "DEFAULT"), _txtHelper.GetText("titPublication"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					break;
				}
			}

			if (matchingItem == null)   // we can publish it !
			{
				// Selection a new solution create a SadFolder struct and item in listViewSolutions.
				InitNewSolution(adxSol, "DEFAULT");
			}
		}

		/// <summary>
		/// Reads the server configuration through the sadCli client opened in Launch, so Launch
		/// must have connected first. A solution and profile pair that is already listed is
		/// rejected, while the same solution under another profile is accepted.
		/// </summary>
		private void AddClickDirectMode()
		{
			AdxEditionServerConfigXml.RootObject serverConfigRootObject = ConfigReadWriteHelper.ReadServerConfig(_xmlReportServer, sadCli, true);
			var selectProfileDialog = new SelectSolutionToPublish(ModuleCtrl.getSolutionListDelegate(), serverConfigRootObject, _cfgConfig);
			selectProfileDialog.XmlReportServer = _xmlReportServer;
			selectProfileDialog.StartPosition = FormStartPosition.CenterParent;

			if (selectProfileDialog.ShowDialog(this) != DialogResult.OK)
				return;

			string profileId = selectProfileDialog.SelectedProfile;
			IAdxSolution adxSol = selectProfileDialog.SelectedSolution;
			ListViewItem matchingItem = null;

			foreach (ListViewItem item in listViewSolutions.Items)
			{
				// pay attention config.iis.apppoolname = solName + "_" + profileId
				if (item.SubItems[0].Text == adxSol.Name && item.SubItems[4].Text == profileId)
				{
					matchingItem = item;
					MessageBox.Show(_txtHelper.GetText("msgAlreadyPublishedSol", profileId), _txtHelper.GetText("titPublication"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					break;
				}
			}

			// we can publish it !
			if (matchingItem == null)
			{
				// onPremise profile need ConfigMain to configure parameters file and loginfile
				if (adxSol.ComponentRuntimeMain == null && _reportCtrl.IsPrintServer64x(_xmlReportServer))
				{
					// For a 64-bit print server and a solution without a main runtime component,
					// LoadFullXmlSolution replaces adxSol with a fully loaded solution before
					// publishing. The request document built here is passed to the configurator's
					// constructor but is not sent from this method.
					XmlDocument requestXl4 = new XmlDocument();
					requestXl4.LoadXml("<x3webadmin><request id=\"setadxsols\"><data><solutions/></data></request></x3webadmin>");

					var reportConfigurator = new ReportConfigurator(_xmlReportServer, "addadxsols", requestXl4, adxSol, _reportCtrl, _cfgConfig);
					reportConfigurator.LoadFullXmlSolution(adxSol.Name, out adxSol);
				}

				InitNewSolution(adxSol, profileId);
			}
		}

		/// <summary>
		/// Sends addadxsols with every listed solution plus the new one, then drops the cached
		/// reply, reloads the server entry, refreshes and selects the new row. If
		/// CreateDirectNodeSolution returns null, nothing is sent; the message has already been
		/// shown there.
		/// </summary>
		private void InitNewSolution(IAdxSolution adxSol, string profileId)
		{
			// Préparation du Xml qui sera envoyé au PrintServer:
			//   - Les dossiers qui avaient déjà été publiés
			//   - Dossier ou il y a les dossiers a publier

			//  Without connexion to the solution we don't know the ressources available
			//   => We need configuration in this software

			XmlDocument xmlRequest = new XmlDocument();
			xmlRequest.LoadXml("<x3webadmin><request id=\"setadxsols\"><data><solutions/></data></request></x3webadmin>");

			// Add Solutions already deployed
			foreach (ListViewItem item in listViewSolutions.Items)
			{
				XmlNode nodeSol = xmlRequest.ImportNode((XmlNode)item.Tag, true);
				xmlRequest.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(nodeSol);
			}

			// Add the new solution create and removed its unchecked dossiers
			XmlDocument fullXmlSolution;
			fullXmlSolution = CreateDirectNodeSolution(adxSol, profileId, null, adxConsoleSolList);
			if (fullXmlSolution != null)
			{
				XmlNode nodeSol = xmlRequest.ImportNode(fullXmlSolution.DocumentElement, true);
				xmlRequest.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(nodeSol);

				// Across all solutions, checked dossiers lose their coche attribute and unchecked
				// ones are removed. The new solution's dossiers all come from BuildXmlNodeSolution
				// with coche='no', so it is sent with an empty dossiers element.
				foreach (XmlNode nodeDossier in xmlRequest.SelectNodes("/x3webadmin/request/data/solutions/solution/dossiers/dossier"))
				{
					if (nodeDossier.Attributes["coche"].InnerText == "yes")
					{
						nodeDossier.Attributes.Remove(nodeDossier.Attributes["coche"]);
					}
					else
					{
						nodeDossier.ParentNode.RemoveChild(nodeDossier);
					}
				}

				// Request Process dialog initialisaton
				AdxFrmProgress frmProgress = new AdxFrmProgress(new ReportConfigurator(_xmlReportServer, "addadxsols", xmlRequest, adxSol, _reportCtrl, _cfgConfig), _cfgConfig) { FormTitle = _txtHelper.GetText("tipApplyPublish") };
				frmProgress.ShowDialog();
				// The progress trace is copied into the panel's trace only when that trace is not
				// the global trace object.
				if (_traceHelper != Config.GLOBALTRACE)
					_traceHelper.Info(("------------------------------------------------------------------" + Config.LocalPlatformBr) + frmProgress.StrTrace);

				// Removing the cached reply makes the next Launch request the solution list from
				// the server again.
				if (_xmlReportServer.DocumentElement.SelectSingleNode("./getadxsols") != null)
				{
					_xmlReportServer.DocumentElement.RemoveChild(_xmlReportServer.DocumentElement.SelectSingleNode("./getadxsols"));
				}

				_reportScopePane.LoadReportServer(_xmlReportServer);        // write info in report-servers.xml
				Refresh_ButtonClick(null, null);

				// Let's show and select the new solution added into the list view
				foreach (ListViewItem item1 in listViewSolutions.Items)
				{
					// Mark the new item to solution added
					if (((XmlNode)item1.Tag).Attributes["id"].InnerText == adxSol.Name)
					{
						// Rows are matched on the Tag's id, so when one solution is listed under
						// several profiles, each matching row is shown and selected in turn.
						ShowSelectedSolution(item1);
						item1.Selected = true;
					}
				}
			}
		}


		/// <summary>
		/// Resends the whole list as setadxsols. Editable rows carry their checkbox, credential and
		/// ODBC edits in their Tag, while locked or red rows carry the published node with all
		/// folders checked. The same coche filter as in InitNewSolution applies, and no solution
		/// object is passed to the configurator.
		/// </summary>
		protected void ButtonPublish_Click(object sender, EventArgs e)
		{
			XmlDocument xmlRequest = new XmlDocument();
			xmlRequest.LoadXml("<x3webadmin><request id=\"setadxsols\"><data><solutions/></data></request></x3webadmin>");

			foreach (ListViewItem lvi in listViewSolutions.Items)
			{
				XmlNode nodeSol = xmlRequest.ImportNode((XmlNode)lvi.Tag, true);
				xmlRequest.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(nodeSol);
			}

			foreach (XmlNode nd in xmlRequest.SelectNodes("/x3webadmin/request/data/solutions/solution/dossiers/dossier"))
			{
				if (nd.Attributes["coche"].InnerText == "yes")
					nd.Attributes.Remove(nd.Attributes["coche"]);
				else
					nd.ParentNode.RemoveChild(nd);
			}

			AdxFrmProgress frmProgress = new AdxFrmProgress(new ReportConfigurator(_xmlReportServer, "setadxsols", xmlRequest, null, _reportCtrl, _cfgConfig), _cfgConfig) { FormTitle = _txtHelper.GetText("tipApplyPublish") };
			frmProgress.ShowDialog();
			if (_traceHelper != Config.GLOBALTRACE)
				_traceHelper.Info(("------------------------------------------------------------------" + Config.LocalPlatformBr) + frmProgress.StrTrace);

			// Dropping the cached reply makes the next Launch read the published state back from
			// the server.
			if (_xmlReportServer.DocumentElement.SelectSingleNode("./getadxsols") != null)
			{
				_xmlReportServer.DocumentElement.RemoveChild(_xmlReportServer.DocumentElement.SelectSingleNode("./getadxsols"));
			}

			_reportScopePane.LoadReportServer(_xmlReportServer);        // write info in report-servers.xml
			Refresh_ButtonClick(null, null);
		}

		/// <summary>
		/// Asks for a confirmation that names the solution and the profile. It then acts only when
		/// the row's locked column reads No; for locked rows nothing more happens after the
		/// question.
		/// </summary>
		protected void BtUnpublish_Click(object sender, EventArgs e)
		{
			if (listViewSolutions.SelectedItems == null || listViewSolutions.SelectedItems?.Count == 0)
			{
				return;
			}

			// Column 4 holds the profile, which is empty for locked rows.
			string profile = listViewSolutions.SelectedItems[0].SubItems[4]?.Text;
			string solId = listViewSolutions.SelectedItems[0].SubItems[0]?.Text;
			DialogResult result = MessageBox.Show(_txtHelper.GetText("msgUnpubAskProfile", solId, profile),
				"Unpublish " + solId,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result != DialogResult.Yes && result != DialogResult.OK)
			{
				return;
			}


			// Compares with the translated No text, which DisplayPrintSolution writes for editable
			// rows and for red rows alike.
			if (listViewSolutions.SelectedItems[0].SubItems[3].Text == _txtHelper.GetText("motNo"))
			{
				XmlDocument xmlRequest = new XmlDocument();
				xmlRequest.LoadXml("<x3webadmin><request id=\"setadxsols\"><data><solutions/></data></request></x3webadmin>");
				
				// Direct mode sends only the selected solution, and legacy mode sends every other
				// one, that is, the list that should remain. Example: with rows A, B and C and B
				// selected, direct mode sends [B] and legacy mode sends [A, C]. Both go out under
				// the deladxsols action.
				if (_reportCtrl.IsPrintDirectMode(_xmlReportServer))
				{
					foreach (ListViewItem item in listViewSolutions.Items)
					{
						if (item == listViewSolutions.SelectedItems[0])
						{
							// Add Solution to deploy
							XmlNode nodeSol = xmlRequest.ImportNode((XmlNode)item.Tag, true);
							xmlRequest.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(nodeSol);
						}
					}
				}
				else
				{
					foreach (ListViewItem item in listViewSolutions.Items)
					{
						if (item != listViewSolutions.SelectedItems[0])
						{
							// Add other Solutions already deployed
							XmlNode nodeSol = xmlRequest.ImportNode((XmlNode)item.Tag, true);
							xmlRequest.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(nodeSol);
						}
					}
				}

				foreach (XmlNode nodeDossier in xmlRequest.SelectNodes("/x3webadmin/request/data/solutions/solution/dossiers/dossier"))
				{
					if (nodeDossier.Attributes["coche"].InnerText == "yes")
					{
						nodeDossier.Attributes.Remove(nodeDossier.Attributes["coche"]);
					}
					else
					{
						nodeDossier.ParentNode.RemoveChild(nodeDossier);
					}
				}

				// get sol to upgrade first console reference
				XmlNode selectedSolutionXmlNode = (XmlNode)listViewSolutions.SelectedItems[0].Tag;
				// The console solution is looked up by the Tag's id in a freshly fetched list, not
				// in adxConsoleSolList.
				IAdxSolution adxSol = (IAdxSolution)ModuleCtrl.getSolutionListDelegate()[selectedSolutionXmlNode.Attributes["id"].InnerText];

				AdxFrmProgress frmProgress = new AdxFrmProgress(new ReportConfigurator(_xmlReportServer, "deladxsols", xmlRequest, adxSol, _reportCtrl, _cfgConfig), _cfgConfig) { FormTitle = _txtHelper.GetText("tipApplyPublish") };
				frmProgress.ShowDialog();
				
				if (_traceHelper != Config.GLOBALTRACE)
						_traceHelper.Info(("------------------------------------------------------------------" + Config.LocalPlatformBr) + frmProgress.StrTrace);

				if (_xmlReportServer.DocumentElement.SelectSingleNode("./getadxsols") != null)
				{
					_xmlReportServer.DocumentElement.RemoveChild(_xmlReportServer.DocumentElement.SelectSingleNode("./getadxsols"));
				}

				_reportScopePane.LoadReportServer(_xmlReportServer);        // write info in report-servers.xml

				Refresh_ButtonClick(null, null);
			}
		}

		/// <summary>
		/// ItemCheck fires before the check state changes, so the new state is read from
		/// e.NewValue. It is written as coche yes or no on the item's dossier node, which the
		/// publish handlers later read, and the panel is marked modified.
		/// </summary>
		protected virtual void ItemCheckChanged(object sender, ItemCheckEventArgs e)
		{
			if (bItemCheckOk)
			{
				XmlNode node = (XmlNode)listViewFolders.Items[e.Index].Tag;
				HasBeenModified = true;
				node.Attributes["coche"].InnerText = e.NewValue == CheckState.Checked ? "yes" : "no";
			}
		}

		/// <summary>
		/// Activating a connexion row opens the report login dialog preset with that row's host,
		/// port and user and an empty password. On OK, the new user and pass go into the connexion
		/// node's attributes and into the row, and the panel is marked modified.
		/// </summary>
		protected virtual void ListviewItemactivate(object sender, EventArgs e)
		{
			if (listViewApplications.SelectedItems != null && listViewApplications.SelectedItems.Count > 0)
			{
				XmlNode nodeSrv = (XmlNode)listViewApplications.SelectedItems[0].Tag;

				// Edit User/Pwd access server
				IServer srv = ServerProvider.GetServer(listViewApplications.SelectedItems[0].SubItems[0].Text, _cfgConfig);
				srv.SetUser(listViewApplications.SelectedItems[0].SubItems[5].Text);
				srv.SetPwd("");
				srv.SetPort(listViewApplications.SelectedItems[0].SubItems[2].Text);
				if (_reportCtrl.LoadServer(srv, false, _txtHelper.GetText("titReportLogin"), _txtHelper.GetText("lblReportLogin"), _cfgConfig))
				{
					nodeSrv.Attributes["user"].InnerText = srv.GetUser();
					nodeSrv.Attributes["pass"].InnerText = srv.GetPwd();
					listViewApplications.SelectedItems[0].SubItems[5].Text = srv.GetUser();
					listViewApplications.SelectedItems[0].SubItems[6].Text = srv.GetPwd();
					HasBeenModified = true;
				}
			}
		}

		protected virtual void Listview_itemactivate(object sender, EventArgs e)
		{
			// If current item not selected, returning
			if (listViewOdbc.SelectedItems?.Count > 0)
			{
				// Column 1 holds the raw attribute name, so the dispatch does not depend on the
				// translated caption in column 0.
				string sParam = listViewOdbc.SelectedItems[0].SubItems[1].Text;
				if (sParam == "driver")
				{
					EditOdbcDriver();
				}
				else if (sParam == "odbcencrypt")
				{
					EditOdbcEncryption(sParam, "lblreportodbcencrypt", "ckbReporOdbcEncrypt");
				}
				else if (sParam == "trustservercertificate")
				{
					EditOdbcEncryption(sParam, "lblreporttrustservercertificate", "ckbReportTrustServerCertificate");
				}
				else
				{
					MessageBox.Show(_txtHelper.GetText("msgLockedParam"),
							"", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		/// <summary>
		/// Builds a param description with label and info under an element named after the
		/// configured language code, and with the attribute's value as both current and initial
		/// value. The datatype lists the ODBC drivers installed on the report server, 64-bit or x86
		/// according to IsPrintServer64x. On OK the chosen value is written into the odbc attribute
		/// and shown in the row.
		/// </summary>
		private void EditOdbcDriver()
		{
			XmlAttribute nodeOdbc = (XmlAttribute)listViewOdbc.SelectedItems[0].Tag;

			string displayname = _txtHelper.GetText("lblreportdriver");
			string description = string.Format(_txtHelper.GetText("ckbDriverOdbc"), "");
			XmlDocument xmlDocLabel = new XmlDocument();
			xmlDocLabel.LoadXml("<param id=\"drivername\"><label></label><info></info><value_current>" + nodeOdbc.InnerText + "</value_current><value_init>" + nodeOdbc.InnerText + "</value_init></param>");
			XmlNode xmlNodeLabel = xmlDocLabel.CreateElement(_cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
			xmlNodeLabel.InnerText = displayname;
			xmlDocLabel.SelectSingleNode("/param/label").AppendChild(xmlNodeLabel);
			XmlNode xmlNodeInfo = xmlDocLabel.CreateElement(_cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
			xmlNodeInfo.InnerText = description;
			xmlDocLabel.SelectSingleNode("/param/info").AppendChild(xmlNodeInfo);

			IServer srvNode = ServerProvider.GetServer(_xmlReportServer.DocumentElement.SelectSingleNode("./module/component.report.servername").InnerText, _cfgConfig);
			XmlDocument xmlDocDatatype = new XmlDocument();
			using (ISadFsq sadCli = ClientBuilder.NewSadfsq(srvNode, _cfgConfig))
			{
				string strResult = sadCli.Connect();
				if (strResult == AdxServer.CST_RESPONSE_OK)
				{
					string strDatatype = "<datatype><type>ME</type>";
					List<string> listOdbcDrivers = new List<string>();
					if (_reportCtrl.IsPrintServer64x(_xmlReportServer))
					{
						strResult = RequirementHelper.GetInstalledODBCDrivers64(sadCli, listOdbcDrivers);
					}
					else
					{
						strResult = RequirementHelper.GetInstalledODBCDriversX86(sadCli, listOdbcDrivers);
					}

					if (strResult == AdxServer.CST_RESPONSE_OK)
					{
						foreach (string str in listOdbcDrivers)
						{
							// Each installed driver becomes an option whose value and caption are
							// both the driver name.
							strDatatype += "<option value=\"" + str + "\"><" + _txtHelper.GetLang().ToLower() + ">" + str + "</" + _txtHelper.GetLang().ToLower() + "></option>";
						}

						XmlDocument xmlDoc = new XmlDocument();
						xmlDoc.LoadXml(strDatatype + "</datatype>");
						xmlDocDatatype = xmlDoc;
					}
					else
					{
						_reportScopePane.Console.FastDialog.CloseAlert();
						MessageBox.Show(_txtHelper.GetText("errCanGetDbHomeSQL") + Config.LocalPlatformBr + strResult, _txtHelper.GetText("errCanGetDbHomeSQL"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				else
				{
					// When the report server cannot be reached, a free string datatype replaces
					// the driver list, so a name can still be typed.
					xmlDocDatatype.LoadXml("<datatype id=\"string\"><type>ME</type><format>K:250X</format></datatype>");
				}

				_reportScopePane.Console.FastDialog.CloseAlert();
				EditValueForm fValue = new EditValueForm(xmlDocLabel.DocumentElement, xmlDocDatatype.DocumentElement, "drivername", _cfgConfig);
				if (fValue.ShowDialog() == DialogResult.OK)
				{
					nodeOdbc.InnerText = fValue.StrValue;
					listViewOdbc.SelectedItems[0].SubItems[2].Text = nodeOdbc.InnerText;
					HasBeenModified = true;
				}
			}
		}


		/// <summary>
		/// Shows the same kind of dialog as EditOdbcDriver, but with a fixed choice of '1' labelled
		/// Yes and '0' labelled No. These match the values BuildXmlNodeSolution writes for the
		/// encryption flags.
		/// </summary>
		private void EditOdbcEncryption(string paramName, string labelTitleName, string labelDescriptionName)
		{
			XmlAttribute nodeOdbc = (XmlAttribute)listViewOdbc.SelectedItems[0].Tag;

			string displayname = _txtHelper.GetText(labelTitleName);
			string description = _txtHelper.GetText(labelDescriptionName);
			XmlDocument xmlDocLabel = new XmlDocument();
			xmlDocLabel.LoadXml("<param id=\"" + paramName + "\"><label></label><info></info><value_current>" + nodeOdbc.InnerText + "</value_current><value_init>" + nodeOdbc.InnerText + "</value_init></param>");
			XmlNode xmlNodeLabel = xmlDocLabel.CreateElement(_cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
			xmlNodeLabel.InnerText = displayname;
			xmlDocLabel.SelectSingleNode("/param/label").AppendChild(xmlNodeLabel);
			XmlNode xmlNodeInfo = xmlDocLabel.CreateElement(_cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
			xmlNodeInfo.InnerText = description;
			xmlDocLabel.SelectSingleNode("/param/info").AppendChild(xmlNodeInfo);

			IServer srvNode = ServerProvider.GetServer(_xmlReportServer.DocumentElement.SelectSingleNode("./module/component.report.servername").InnerText, _cfgConfig);
			XmlDocument xmlDocDatatype = new XmlDocument();
			using (ClientBuilder.NewSadfsq(srvNode, _cfgConfig))
			{
				string strDatatype = "<datatype><type>M</type>";
				string encryptYesName = _txtHelper.GetText("motYes");
				string encryptNoName = _txtHelper.GetText("motNo");
				strDatatype += "<option value=\"" + "1" + "\"><" + _txtHelper.GetLang().ToLower() + ">" + encryptYesName + "</" + _txtHelper.GetLang().ToLower() + "></option>";
				strDatatype += "<option value=\"" + "0" + "\"><" + _txtHelper.GetLang().ToLower() + ">" + encryptNoName + "</" + _txtHelper.GetLang().ToLower() + "></option>";

				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(strDatatype + "</datatype>");
				xmlDocDatatype = xmlDoc;

				_reportScopePane.Console.FastDialog.CloseAlert();
				EditValueForm fValue = new EditValueForm(xmlDocLabel.DocumentElement, xmlDocDatatype.DocumentElement, paramName, _cfgConfig);
				if (fValue.ShowDialog() == DialogResult.OK)
				{
					nodeOdbc.InnerText = fValue.StrValue;
					listViewOdbc.SelectedItems[0].SubItems[2].Text = nodeOdbc.InnerText;
					HasBeenModified = true;
				}
			}
		}

		/// <summary>
		/// Asks for a destination folder and shows the resulting instructions only when a folder
		/// was chosen and GenerateFilesSetSolutions returned a file name.
		/// </summary>
		private void CopyForBatchPrintServerSetSolutions_Click(object sender, EventArgs e)
		{
			string pathFolder = UIHelper.SelectDestinationDirectory();
			if (!string.IsNullOrEmpty(pathFolder))
			{
				string setSolutionBatchFilename = GenerateFilesSetSolutions(pathFolder, _xmlReportServer);
				if (!string.IsNullOrEmpty(setSolutionBatchFilename))
				{
					string answer = string.Format(_txtHelper.GetText("batchPrintServerSetSolutions"), pathFolder, setSolutionBatchFilename);
					using (DescriptionUserMessage dum = new DescriptionUserMessage())
					{
						dum.SetMessage("Set solutions", answer, _cfgConfig);
						dum.ShowDialog();
					}
				}
			}
		}

		/// <summary>
		/// The folder is asked for before the selection is checked, so with no row selected the
		/// user picks a folder and nothing follows. The solution id and profile come from columns 0
		/// and 4 of the selected row.
		/// </summary>
		private void CopyForBatchPrintServerAddSolution_Click(object sender, EventArgs e)
		{
			string pathFolder = UIHelper.SelectDestinationDirectory();

			if (listViewSolutions.SelectedItems == null || listViewSolutions.SelectedItems?.Count == 0)
			{
				return;
			}

			string solProfile = listViewSolutions.SelectedItems[0].SubItems[4]?.Text;
			string solId = listViewSolutions.SelectedItems[0].SubItems[0]?.Text;

			if (!string.IsNullOrEmpty(pathFolder))
			{
				string setSolutionBatchFilename = GenerateFilesAddSolution(pathFolder, solId, solProfile, _xmlReportServer);
				if (!string.IsNullOrEmpty(setSolutionBatchFilename))
				{
					string answer = string.Format(_txtHelper.GetText("batchPrintServerSetSolutions"), pathFolder, setSolutionBatchFilename);
					using (DescriptionUserMessage dum = new DescriptionUserMessage())
					{
						dum.SetMessage("Add solution", answer, _cfgConfig);
						dum.ShowDialog();
					}
				}
			}
		}

		/// <summary>
		/// Follows the same flow as the add variant, using GenerateFilesDelSolution, and likewise
		/// reuses the batchPrintServerSetSolutions text for the message.
		/// </summary>
		private void CopyForBatchPrintServerDelSolution_Click(object sender, EventArgs e)
		{
			string pathFolder = UIHelper.SelectDestinationDirectory();

			if (listViewSolutions.SelectedItems == null || listViewSolutions.SelectedItems?.Count == 0)
			{
				return;
			}

			string solProfile = listViewSolutions.SelectedItems[0].SubItems[4]?.Text;
			string solId = listViewSolutions.SelectedItems[0].SubItems[0]?.Text;

			if (!string.IsNullOrEmpty(pathFolder))
			{
				string setSolutionBatchFilename = GenerateFilesDelSolution(pathFolder, solId, solProfile, _xmlReportServer);



				if (!string.IsNullOrEmpty(setSolutionBatchFilename))
				{
					string answer = string.Format(_txtHelper.GetText("batchPrintServerSetSolutions"), pathFolder, setSolutionBatchFilename);
					using (DescriptionUserMessage dum = new DescriptionUserMessage())
					{
						dum.SetMessage("Unpublish a solution", answer, _cfgConfig);
						dum.ShowDialog();
					}
				}
			}
		}

		/// <summary>
		/// Reads a PowerShell script embedded as a resource, saves it under a fixed file name in a
		/// chosen folder and shows instructions. The instructions include the database server of
		/// the solution last shown, which is null when no row has been shown yet.
		/// </summary>
		private void AdxGenerateSqlCertificate_Click(object sender, EventArgs e)
		{
			string scriptContent = ParseHelper.ReadResource(typeof(UpdateScript), "BeldeLix.Console.Comm._sqlCertManager.ps1");
			string caption = _txtHelper.GetText("btnSaveSqlCertScript");
			string pathFolder = UIHelper.SelectDestinationDirectory();

			if (string.IsNullOrEmpty(pathFolder))
				return;

			string scriptFilePath = System.IO.Path.Combine(pathFolder, "SageX3SqlCertMgr.ps1");
			ScriptGenerationHelper scriptGenerationHelper = new ScriptGenerationHelper(_cfgConfig);
			scriptGenerationHelper.SaveFileContents(scriptContent, scriptFilePath);
			string dbServerName = this.adxSolution?.ComponentDatabase?.GetStringValue("component.database.servername");
			string message = scriptGenerationHelper.SqlCertificateDialogBoxContents(scriptFilePath, "SageX3SqlCertMgr.ps1", dbServerName);

			using (DescriptionUserMessage dum = new DescriptionUserMessage())
			{
				dum.SetMessage(caption, message, _cfgConfig);
				dum.ShowDialog();
			}
		}

		/// <summary>
		/// Opens a fixed help topic when the help resource is available, using a new Button as the
		/// control argument.
		/// </summary>
		public void HelpEdit(Object sender, EventArgs e)
		{
			HelpObject ho = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, HelpObject.CST_HELP_DEFAULT_FILE, _cfgConfig);
			if (ho != null)
				ho.ShowHelpTopic(new Button(), "CONSOLE/SRVEDIT.htm");
		}
		#endregion
	}
}
