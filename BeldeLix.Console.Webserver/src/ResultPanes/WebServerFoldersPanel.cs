/*
 * Lists the solutions published on a web server module and lets the user edit, per solution, its
 * published folders, its processing-server credentials, its public HTTP host and port, and its
 * default print and documentation servers, then sends the whole publication set back as an XML
 * request. Launch connects, fetches the publication reply or reuses a cached copy, and fills the
 * top list through DisplaySolutions. Selecting a row runs ShowSelectedSolution, which fills the
 * three tabs and the two combos from the XML node held in that row's Tag. Edits write straight
 * into those Tag nodes, and Add, Publish and Unpublish rebuild a request from every row's node,
 * strip working attributes such as coche and selected, and pass it to a progress form. Image index
 * 0 marks a read-only row, and such a row's details stay disabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Reflection;
using log4net;

using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Webserver;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.ModulesCommons.Forms;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Webserver.Configurators;
using System.IO;
using BeldeLix.Console.Configuration;

namespace BeldeLix.Console.Webserver.ResultPanes
{
    /// <summary>
    /// WebServerFoldersPanel
    /// </summary>
    public class WebServerFoldersPanel : WebServerPanelBase
    {
        /// <summary>
        /// Logger for this class; Launch writes one line to it when Info level is enabled.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Fields
        /// <summary>
        /// Guard read by ItemCheckChanged. It is false while the detail views are cleared and
        /// refilled, so checkbox events raised during filling neither write coche nor set
        /// HasBeenModified. ShowSelectedSolution and ListView1SelectedIndexChanged set it back to
        /// true once filling ends.
        /// </summary>
        private bool bItemCheckOk = true;
		private ColumnHeader column5;
        private ComboBox cbPrintServers;
		private ComboBox cbDocumentationServers;
		private Label label5;
		private Label label6;
        private Panel panel7;
        private Label label4;
		private ColumnHeader columnHeader9;
		private ColumnHeader columnHeader8;
		private ColumnHeader columnHeader7;
        /// <summary>
        /// Details view of the selected solution's http attributes, with columns for text label,
        /// attribute name and value. Only the hostnamepublic and portpublicof rows can be edited,
        /// through Listview4_itemactivate.
        /// </summary>
        private ListView listView4;
		private Panel panel6;
		private ColumnHeader column4;
		private ColumnHeader column3;
		private ColumnHeader column2;
		private ColumnHeader column1;
		private ColumnHeader columnHeader6;
		private ColumnHeader columnHeader5;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader1;
        /// <summary>
        /// Details view of the selected solution's connexion nodes: host, port, user and a masked
        /// password. Activating a row reopens the login dialog for that connexion.
        /// </summary>
        private ListView listViewListServers;
        private Panel panel5;
        private Panel panel4;
        /// <summary>
        /// Checkbox list of the selected solution's folders; each item's Tag is a dossier node
        /// whose coche attribute mirrors the item's check state.
        /// </summary>
        private ListView listViewFolders;
        private Panel panel3;
        /// <summary>
        /// Top list of published solutions. Each row's Tag is the XML solution node that is later
        /// copied into publish requests. Its columns are id, label, folders, locked text and
        /// connexion count, and ButtonDel_Click reads the locked text from column index 3.
        /// </summary>
        private ListView listView1;
        private Splitter splitter1;
        private IContainer components;
        /// <summary>
        /// Shared by every list and the tab control. The main constructor fills indexes 0 to 12 in
        /// a fixed order, and DisplayJavaServerWebSolution appends product icons after them.
        /// </summary>
        private ImageList imageList1;
        private TabPage tabOdbc;
        private TabPage tabAdxSrv;
        private TabPage tabDossiers;
        private TabControl tabControl1;

        #endregion

        /// <summary>
        /// WebServerFoldersPanel
        /// </summary>
        /// <param name="pmodWebServer">pmodWebServer</param>
        /// <param name="pxmlWebServer">pxmlWebServer</param>
        /// <param name="pConfig">pConfig</param>
        public WebServerFoldersPanel(ModuleWebServer pmodWebServer,
                                    XmlDocument pxmlWebServer,
                                    Config pConfig)
            : base(pmodWebServer, pxmlWebServer, pConfig)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Every caption comes from the text helper by key and replaces the designer
            // placeholders such as tabPage1 or label4; the parameterless constructor skips this
            // step, so it keeps the placeholders.
            labelMainTitle.Text = _txtHelper.GetText("tbcPublications");
            icoSol.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "pub32.ico", _cfgConfig)).ToBitmap();
            column1.Text = _txtHelper.GetText("hdrIdSolution");
            column2.Text = _txtHelper.GetText("hdrLabelSolution");
            column3.Text = _txtHelper.GetText("hdrPublishFolders"); // "Published folders";
            column4.Text = _txtHelper.GetText("hdrLocked");
            column5.Text = _txtHelper.GetText("hdrMultiMain");
            columnHeader1.Text = _txtHelper.GetText("hdrNameLocal");
            columnHeader2.Text = _txtHelper.GetText("hdrPortLocal");
			columnHeader3.Text = _txtHelper.GetText("hdrNamePublic");
			columnHeader4.Text = _txtHelper.GetText("hdrPortPublic");
            columnHeader5.Text = _txtHelper.GetText("hdrUser");
            columnHeader6.Text = _txtHelper.GetText("hdrPwd");
            columnHeader7.Text = _txtHelper.GetText("hdrAttributes");
            columnHeader8.Text = _txtHelper.GetText("hdrId");
            columnHeader9.Text = _txtHelper.GetText("hdrValue");

            tabDossiers.Text = _txtHelper.GetText("tbcPubFolders");
            tabAdxSrv.Text = _txtHelper.GetText("tbcSrvSolution");
            tabOdbc.Text = _txtHelper.GetText("tbcSrvPubWeb");

            label4.Text = _txtHelper.GetText("lblPublishInfo");
            label5.Text = _txtHelper.GetText("lblDefaultSrvReport");
			label6.Text = _txtHelper.GetText("lblDefaultDocSrv");

            // The order of these adds fixes the indexes used elsewhere: 0 is the lock shown on
            // read-only rows, 1 a folder, 2 a folder with archiveof, 3 to 5 the connexion kinds,
            // 6, 7 and 9 the tab icons, and 12 the lock for fixed http attributes.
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

            tabDossiers.ImageIndex = 6;
            tabAdxSrv.ImageIndex = 7;
            tabOdbc.ImageIndex = 9;

            // The details stay disabled until CleanSelectedSol enables them for a selected row
            // whose image index is not 0.
            tabDossiers.Enabled = false;
            tabAdxSrv.Enabled = false;
            tabOdbc.Enabled = false;
            listViewFolders.Enabled = false;
            listViewListServers.Enabled = false;
            listView4.Enabled = false;
            cbPrintServers.Enabled = false;
			cbDocumentationServers.Enabled = false;
        }

        /// <summary>
        /// WebServerFoldersPanel
        /// </summary>
        public WebServerFoldersPanel()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            listView1 = new ListView();
            column1 = new ColumnHeader();
            column2 = new ColumnHeader();
            column3 = new ColumnHeader();
            column4 = new ColumnHeader();
            imageList1 = new ImageList(components);
            splitter1 = new Splitter();
            tabControl1 = new TabControl();
            tabDossiers = new TabPage();
            panel3 = new Panel();
            listViewFolders = new ListView();
            panel4 = new Panel();
            label4 = new Label();
            tabAdxSrv = new TabPage();
            panel5 = new Panel();
            panel7 = new Panel();
            label6 = new Label();
            label5 = new Label();
            cbDocumentationServers = new ComboBox();
            cbPrintServers = new ComboBox();
            listViewListServers = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader5 = new ColumnHeader();
            columnHeader6 = new ColumnHeader();
            tabOdbc = new TabPage();
            panel6 = new Panel();
            listView4 = new ListView();
            columnHeader7 = new ColumnHeader();
            columnHeader8 = new ColumnHeader();
            columnHeader9 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            columnHeader4 = new ColumnHeader();
            column5 = new ColumnHeader();
            panel1.SuspendLayout();
            ((ISupportInitialize)(icoSol)).BeginInit();
            panelMain.SuspendLayout();
            tabControl1.SuspendLayout();
            tabDossiers.SuspendLayout();
            panel3.SuspendLayout();
            panel4.SuspendLayout();
            tabAdxSrv.SuspendLayout();
            panel5.SuspendLayout();
            panel7.SuspendLayout();
            tabOdbc.SuspendLayout();
            panel6.SuspendLayout();
            SuspendLayout();
            // 
            // panelMain
            // 
            panelMain.Controls.Add(tabControl1);
            panelMain.Controls.Add(splitter1);
            panelMain.Controls.Add(listView1);
            // 
            // listView1
            // 
            listView1.Columns.AddRange(new ColumnHeader[] {
            column1,
            column2,
            column3,
            column4,
            column5});
            listView1.Dock = DockStyle.Top;
            listView1.FullRowSelect = true;
            listView1.GridLines = true;
            listView1.HideSelection = false;
            listView1.Location = new Point(3, 3);
            listView1.MultiSelect = false;
            listView1.Name = "listView1";
            listView1.Size = new Size(674, 193);
            listView1.SmallImageList = imageList1;
            listView1.TabIndex = 0;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = View.Details;
            listView1.SelectedIndexChanged += new EventHandler(this.ListView1SelectedIndexChanged);
            // 
            // column1
            // 
            column1.Width = 158;
            // 
            // column2
            // 
            column2.Width = 187;
            // 
            // column3
            // 
            column3.Width = 168;
            // 
            // imageList1
            // 
            imageList1.ColorDepth = ColorDepth.Depth32Bit;
            imageList1.ImageSize = new Size(16, 16);
            imageList1.TransparentColor = Color.Transparent;
            // 
            // splitter1
            // 
            splitter1.Dock = DockStyle.Top;
            splitter1.Location = new Point(3, 196);
            splitter1.Name = "splitter1";
            splitter1.Size = new Size(674, 3);
            splitter1.TabIndex = 1;
            splitter1.TabStop = false;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabDossiers);
            tabControl1.Controls.Add(tabAdxSrv);
            tabControl1.Controls.Add(tabOdbc);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.ImageList = imageList1;
            tabControl1.Location = new Point(3, 199);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(674, 230);
            tabControl1.TabIndex = 2;
            // 
            // tabDossiers
            // 
            tabDossiers.Controls.Add(panel3);
            tabDossiers.Location = new Point(4, 29);
            tabDossiers.Name = "tabDossiers";
            tabDossiers.Size = new Size(666, 197);
            tabDossiers.TabIndex = 0;
            tabDossiers.Text = "tabPage1";
            // 
            // panel3
            // 
            panel3.Controls.Add(listViewFolders);
            panel3.Controls.Add(panel4);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 0);
            panel3.Name = "panel3";
            panel3.Size = new Size(666, 197);
            panel3.TabIndex = 0;
            // 
            // listViewFolders
            // 
            listViewFolders.CheckBoxes = true;
            listViewFolders.Dock = DockStyle.Fill;
            listViewFolders.FullRowSelect = true;
            listViewFolders.HideSelection = false;
            listViewFolders.Location = new Point(0, 0);
            listViewFolders.MultiSelect = false;
            listViewFolders.Name = "listView2";
            listViewFolders.Size = new Size(666, 149);
            listViewFolders.SmallImageList = imageList1;
            listViewFolders.TabIndex = 1;
            listViewFolders.UseCompatibleStateImageBehavior = false;
            listViewFolders.View = View.List;
            listViewFolders.ItemCheck += new ItemCheckEventHandler(this.ItemCheckChanged);
            // 
            // panel4
            // 
            panel4.Controls.Add(label4);
            panel4.Dock = DockStyle.Bottom;
            panel4.Location = new Point(0, 149);
            panel4.Name = "panel4";
            panel4.Size = new Size(666, 48);
            panel4.TabIndex = 0;
            // 
            // label4
            // 
            label4.FlatStyle = FlatStyle.System;
            label4.Location = new Point(9, 9);
            label4.Name = "label4";
            label4.Size = new Size(554, 29);
            label4.TabIndex = 0;
            label4.Text = "label4";
            // 
            // tabAdxSrv
            // 
            tabAdxSrv.Controls.Add(panel5);
            tabAdxSrv.Location = new Point(4, 29);
            tabAdxSrv.Name = "tabAdxSrv";
            tabAdxSrv.Size = new Size(566, 197);
            tabAdxSrv.TabIndex = 1;
            tabAdxSrv.Text = "tabPage2";
            // 
            // panel5
            // 
            panel5.Controls.Add(panel7);
            panel5.Controls.Add(listViewListServers);
            panel5.Dock = DockStyle.Fill;
            panel5.Location = new Point(0, 0);
            panel5.Name = "panel5";
            panel5.Size = new Size(566, 197);
            panel5.TabIndex = 0;
            // 
            // panel7
            // 
            panel7.Controls.Add(label6);
            panel7.Controls.Add(label5);
            panel7.Controls.Add(cbDocumentationServers);
            panel7.Controls.Add(cbPrintServers);
            panel7.Dock = DockStyle.Bottom;
            panel7.Location = new Point(0, 105);
            panel7.Name = "panel7";
            panel7.Size = new Size(566, 92);
            panel7.TabIndex = 1;
            // 
            // label6
            // 
            label6.FlatStyle = FlatStyle.System;
            label6.Location = new Point(8, 42);
            label6.Name = "label6";
            label6.Size = new Size(207, 42);
            label6.TabIndex = 3;
            label6.Text = "label6";
            // 
            // label5
            // 
            label5.FlatStyle = FlatStyle.System;
            label5.Location = new Point(8, 13);
            label5.Name = "label5";
            label5.Size = new Size(209, 21);
            label5.TabIndex = 2;
            label5.Text = "label5";
            // 
            // cbDocumentationServers
            // 
            cbDocumentationServers.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right));
            cbDocumentationServers.DropDownStyle = ComboBoxStyle.DropDownList;
            cbDocumentationServers.Location = new Point(231, 42);
            cbDocumentationServers.Name = "cbDocumentationServers";
            cbDocumentationServers.Size = new Size(320, 28);
            cbDocumentationServers.TabIndex = 1;
            cbDocumentationServers.SelectedIndexChanged += new EventHandler(this.CbDocumentationServer_selectindexchanged);
            // 
            // cbPrintServers
            // 
            cbPrintServers.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right));
            cbPrintServers.DropDownStyle = ComboBoxStyle.DropDownList;
            cbPrintServers.Location = new Point(231, 13);
            cbPrintServers.Name = "cbPrintServers";
            cbPrintServers.Size = new Size(320, 28);
            cbPrintServers.TabIndex = 0;
            cbPrintServers.SelectedIndexChanged += new EventHandler(this.CbPrintServer_selectindexchanged);
            // 
            // listViewListServers
            // 
            listViewListServers.Columns.AddRange(new ColumnHeader[] {
            columnHeader1,
            columnHeader2,
            columnHeader5,
            columnHeader6});
            listViewListServers.Dock = DockStyle.Fill;
            listViewListServers.FullRowSelect = true;
            listViewListServers.GridLines = true;
            listViewListServers.HideSelection = false;
            listViewListServers.Location = new Point(0, 0);
            listViewListServers.MultiSelect = false;
            listViewListServers.Name = "listView3";
            listViewListServers.Size = new Size(566, 197);
            listViewListServers.SmallImageList = imageList1;
            listViewListServers.TabIndex = 0;
            listViewListServers.UseCompatibleStateImageBehavior = false;
            listViewListServers.View = View.Details;
            listViewListServers.ItemActivate += new EventHandler(this.Listview3_itemactivate);
            // 
            // columnHeader1
            // 
            columnHeader1.Width = 148;
            // 
            // columnHeader5
            // 
            columnHeader5.Width = 145;
            // 
            // columnHeader6
            // 
            columnHeader6.Width = 174;
            // 
            // tabOdbc
            // 
            tabOdbc.Controls.Add(panel6);
            tabOdbc.Location = new Point(4, 29);
            tabOdbc.Name = "tabOdbc";
            tabOdbc.Size = new Size(566, 197);
            tabOdbc.TabIndex = 2;
            tabOdbc.Text = "tabPage3";
            // 
            // panel6
            // 
            panel6.Controls.Add(listView4);
            panel6.Dock = DockStyle.Fill;
            panel6.Location = new Point(0, 0);
            panel6.Name = "panel6";
            panel6.Size = new Size(566, 197);
            panel6.TabIndex = 0;
            // 
            // listView4
            // 
            listView4.Columns.AddRange(new ColumnHeader[] {
            columnHeader7,
            columnHeader8,
            columnHeader9});
            listView4.Dock = DockStyle.Fill;
            listView4.FullRowSelect = true;
            listView4.GridLines = true;
            listView4.HideSelection = false;
            listView4.Location = new Point(0, 0);
            listView4.MultiSelect = false;
            listView4.Name = "listView4";
            listView4.Size = new Size(566, 197);
            listView4.SmallImageList = imageList1;
            listView4.TabIndex = 0;
            listView4.UseCompatibleStateImageBehavior = false;
            listView4.View = View.Details;
            listView4.ItemActivate += new EventHandler(this.Listview4_itemactivate);
            // 
            // columnHeader7
            // 
            columnHeader7.Width = 182;
            // 
            // columnHeader8
            // 
            columnHeader8.Width = 95;
            // 
            // columnHeader9
            // 
            columnHeader9.Width = 467;
            // 
            // columnHeader3
            // 
            columnHeader3.Width = 131;
            // 
            // column5
            // 
            column5.Width = 120;
            // 
            // WebServerFoldersPanel
            // 
            Name = "WebServerFoldersPanel";
            panel1.ResumeLayout(false);
            ((ISupportInitialize)(icoSol)).EndInit();
            panelMain.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            tabDossiers.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel4.ResumeLayout(false);
            tabAdxSrv.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panel7.ResumeLayout(false);
            tabOdbc.ResumeLayout(false);
            panel6.ResumeLayout(false);
            ResumeLayout(false);

        }

        /// <summary>
        /// ConstructActionMenu
        /// </summary>
        protected override void ConstructActionMenu()
        {
            // The menu entries share their click handlers with the toolbar buttons built in
            // ContructActionToolBar, so both routes run the same code; the add entry uses the
            // tooltip text as its caption.
            CMenuEntry lnkAdd = new CMenuEntry(_txtHelper.GetText("tipAddPublish"),
                                               (Icon)(ResourceHelper.GetResource(ResourceTypes.ICON, "applinew16.ico", _cfgConfig)));
            lnkAdd.Clicked += new EventHandler(this.ButtonAdd_Click);

            CMenuEntry lnkDel = new CMenuEntry(_txtHelper.GetText("tipDelPublish"),
                                               (Icon)(ResourceHelper.GetResource(ResourceTypes.ICON, "applidel16.ico", _cfgConfig)));
            lnkDel.Clicked += new EventHandler(this.ButtonDel_Click);
            CMenuEntry lnkPublish = new CMenuEntry(_txtHelper.GetText("tipApplyPublish"),
                                               (Icon)(ResourceHelper.GetResource(ResourceTypes.ICON, "pub16.ico", _cfgConfig)));
            lnkPublish.Clicked += new EventHandler(this.ButtonPublish_Click);

            CMenuEntry lnkSep4 = new CMenuEntry();
            lnkSep4.Separator = true;


            CMenuEntry lnkHelp = new CMenuEntry(_txtHelper.GetText("btnHelp"),
                                               (Icon)(ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig)),
                                               new EventHandler(this.HelpWeb));
            CMenuEntry lnkRefresh = new CMenuEntry(_txtHelper.GetText("btnRefresh"),
                                                 (Icon)(ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig)),
                                                 new EventHandler(this.Refresh_ButtonClick));

            // Array order is display order: add, remove, publish, separator, refresh, help.
            _actionMenu = new IMenuEntry[] { lnkAdd, lnkDel, lnkPublish, lnkSep4, lnkRefresh, lnkHelp };
        }

        /// <summary>
        /// ContructActionToolBar
        /// </summary>
        protected override void ContructActionToolBar()
        {
            // Unlike the menu entries, each toolbar button gets both a short caption and a
            // separate tooltip text.
            CToolBarButton lnkAdd = new CToolBarButton((Icon)(ResourceHelper.GetResource(ResourceTypes.ICON, "applinew16.ico", _cfgConfig)));
            lnkAdd.Clicked += new EventHandler(ButtonAdd_Click);
            lnkAdd.ToolTipText = _txtHelper.GetText("tipAddPublish");
            lnkAdd.Text = _txtHelper.GetText("btnAddPublish");

            CToolBarButton lnkDel = new CToolBarButton((Icon)(ResourceHelper.GetResource(ResourceTypes.ICON, "applidel16.ico", _cfgConfig)));
            lnkDel.Clicked += new EventHandler(ButtonDel_Click);
            lnkDel.ToolTipText = _txtHelper.GetText("tipDelPublish");
            lnkDel.Text = _txtHelper.GetText("btnUnpublish");

            CToolBarButton lnkPublish = new CToolBarButton((Icon)(ResourceHelper.GetResource(ResourceTypes.ICON, "pub16.ico", _cfgConfig)));
            lnkPublish.Clicked += new EventHandler(ButtonPublish_Click);
            lnkPublish.ToolTipText = _txtHelper.GetText("tipApplyPublish");
            lnkPublish.Text = _txtHelper.GetText("btnPublish");

            CToolBarButton lnkSep3 = new CToolBarButton();
            lnkSep3.Separator = true;

            CToolBarButton lnkRefresh = new CToolBarButton((Icon)(ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig)),
                                                   new EventHandler(this.Refresh_ButtonClick));
            lnkRefresh.Text = _txtHelper.GetText("btnRefresh");
            lnkRefresh.ToolTipText = _txtHelper.GetText("tipRefreshScreen");

            CToolBarButton lnkHelp = new CToolBarButton((Icon)(ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig)),
                                                   new EventHandler(this.HelpWeb));
            lnkHelp.Text = _txtHelper.GetText("btnHelp");
            lnkHelp.ToolTipText = _txtHelper.GetText("tipHelp");

            // Same order as the action menu, so the two lists of commands match.
            _actionToolBar = new IToolBarButton[] { lnkAdd, lnkDel, lnkPublish, lnkSep3, lnkRefresh, lnkHelp };
        }

        /// <summary>
        /// ScreenType
        /// </summary>
        protected override WebServerScreenType ScreenType
        {
            get
            {
                // Tells the base panel that this is the folders screen of the web server module.
                return (WebServerScreenType.FOLDERS);
            }
        }

        /// <summary>
        /// Load
        /// </summary>
        /// <returns>bool</returns>
        public override bool Load()
        {
            // Remove all elements in ListView
            listView1.Items.Clear();
            // Clearing the lists also drops every row Tag, so no node from a previous load can
            // reach a later publish request.
            listViewFolders.Items.Clear();
            listViewListServers.Items.Clear();
            listView4.Items.Clear();

            // Disable All Controls when Loading Server
            tabDossiers.Enabled = false;
            tabAdxSrv.Enabled = false;
            tabOdbc.Enabled = false;
            listViewFolders.Enabled = false;
            listViewListServers.Enabled = false;
            listView4.Enabled = false;
            cbPrintServers.Enabled = false;
			cbDocumentationServers.Enabled = false;
            // A fresh load starts unmodified; folder checks, credential edits and http edits set
            // this back to true.
            HasBeenModified = false;

            // Check Web Component Config
            XmlDocument xmlNode = new XmlDocument();
            // The module element is copied into a document of its own and passed to the component
            // factory's FromXml; a missing module element gives null and throws when OuterXml is
            // read.
            xmlNode.LoadXml(_xmlWebServer.DocumentElement.SelectSingleNode("./module").OuterXml);
            // Only an ACTIVE web component lets the panel load. Otherwise base.Load still runs,
            // the user is told the web component needs configuring, and false is returned whatever
            // base.Load returned.
            if (CAdxComponentFactory.GetAdxComponentFromType("WEB", true, _cfgConfig).FromXml(xmlNode).Status != CAdxComponentStatus.ACTIVE)
            {
                base.Load();
                MessageBox.Show(_txtHelper.GetText("msgWebNeedConfig"),
                    _txtHelper.GetText("titPublication"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }
            return base.Load();
        }

        /// <summary>
        /// Launch
        /// </summary>
        public override void Launch()
        {
            // The logged text is the method name written twice, separated by a colon.
            if (log.IsInfoEnabled)
            {
                log.Info(MethodBase.GetCurrentMethod().Name + ": " + MethodBase.GetCurrentMethod().Name);
            }

            // The server named in component.web.servername under the module element is the one
            // used, and _webCtrl.LoadServer must return true before any connection is tried.
            IServer srv = ServerProvider.GetServer(_xmlWebServer.DocumentElement.SelectSingleNode("./module/component.web.servername").InnerText, _cfgConfig);

            if (_webCtrl.LoadServer(srv, _cfgConfig))
            {
                ISadFsq sadfsq = ClientBuilder.NewSadfsq(srv, _cfgConfig);

                // Any response other than AdxServer.CST_RESPONSE_OK ends the launch here, after a
                // status line and an error box that shows the raw response.
                string strRes = sadfsq.Connect();
                if (strRes != AdxServer.CST_RESPONSE_OK)
                {
                    // Error
                    _webScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));

                    MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + strRes,
                                    _txtHelper.GetText("errConnectEchec"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return;
                }

                _webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, _txtHelper.GetText("msgRecupPub"));

                // Soit on recupere de la conf en memoire, soit on va demander via le service
                XmlDocument xmlReply = null;
                // A getx3world node already present in _xmlWebServer is reused as the reply and
                // counted as OK. Later Launch calls therefore skip the service until Add, Publish
                // or Unpublish removes that node.
                if (_xmlWebServer.DocumentElement.SelectSingleNode("./getx3world") != null)
                {
                    xmlReply = new XmlDocument();
                    xmlReply.AppendChild(xmlReply.ImportNode(_xmlWebServer.DocumentElement.SelectSingleNode("./getx3world/x3webadmin"), true));
                    strRes = "OK";

                }
                else
                {
                    // Otherwise the service is asked for the publication list, and its return
                    // string must be exactly "OK" for the reply to be used.
                    strRes = _webCtrl.AdxAdminRequest(_xmlWebServer, sadfsq, _webCtrl.GetXmlRequest(_xmlWebServer, "getx3world"), out xmlReply);
                }

                if (strRes == "OK")
                {
                    // The reply is cached under a new getx3world element only on a fresh fetch; a
                    // reused reply is already there, so no second copy is appended.
                    if (_xmlWebServer.DocumentElement.SelectSingleNode("./getx3world") == null)
                    {
                        //Create node: store response for the module
                        XmlNode rootNode = _xmlWebServer.CreateElement("getx3world");
                        rootNode.AppendChild(_xmlWebServer.ImportNode(xmlReply.DocumentElement, true));
                        _xmlWebServer.DocumentElement.AppendChild(rootNode);
                    }

                    // The CloseAlert after this branch runs on both outcomes, after any wait
                    // alerts DisplaySolutions raised.
                    DisplaySolutions(xmlReply);
                }
                else
                {
                    _webScopePane.Console.FastDialog.CloseAlert();

                    MessageBox.Show(_txtHelper.GetText("errLoadPubs") + Config.LocalPlatformBr + strRes,
                    _txtHelper.GetText("errCommandLaunch"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                }
                _webScopePane.Console.FastDialog.CloseAlert();

                // The connection is closed once the list is filled or the load error shown.
                sadfsq.Close();
            }
        }

        /// <summary>
        /// DisplaySolutions
        /// </summary>
        /// <param name="xmlReply">xmlReply</param>
        private void DisplaySolutions(XmlDocument xmlReply)
        {
            // Each solution element in the reply becomes one row, in document order; an empty list
            // leaves listView1 empty.
            XmlNodeList nodelist = xmlReply.SelectNodes("/x3webadmin/reply/data/solutions/solution");
            // Local console solutions keyed by id. A reply solution is shown as editable only when
            // its id is in this list and that entry's Server equals the resolved host of the
            // reply's applisrv='yes' connexion.
            CAdxSolutionList adxConsoleSolList = ModuleCtrl.getSolutionListDelegate();

            if (nodelist.Count > 0)
            {
                foreach (XmlNode nodePublishedSol in nodelist)
                {
                    string strId = nodePublishedSol.Attributes["id"].InnerText;

                    string strUrl = null;
                    try
                    {
                        // A missing applisrv connexion, host element or id attribute throws here
                        // and is swallowed, leaving strUrl null for the comparison below.
                        strUrl = Server.GetFullHostName(nodePublishedSol.SelectSingleNode("./connexions/connexion[@applisrv='yes']/host").Attributes["id"].InnerText, _cfgConfig);
                    }
                    catch (Exception) { }

                    string solServer = "";
                    string strLocked = _txtHelper.GetText("motNo");

                    ListViewItem newItem = null;
                    _webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, _txtHelper.GetText("msgRecupPub"));
                    if (adxConsoleSolList.Contains(strId))
                    {
                        //This solution exists in ses/x3/solutions folder
                        solServer = ((IAdxSolution)adxConsoleSolList[strId]).Server;
                    }

                    // Example: reply solution ABC whose applisrv host resolves to srv1.domain, and
                    // local ABC with Server srv1.domain, gives an editable row; if ABC is not
                    // known locally, solServer stays "" and the row is read-only.
                    if (solServer == strUrl)
                    {
                        //Solution exists in ses/x3/solutions folder and is on the Java Server URL
                        newItem = DisplayJavaServerWebSolution(xmlReply, adxConsoleSolList, nodePublishedSol, strId, strLocked);

                    }
                    else
                    {
                        //This solution is not in the Sole/x3/solutions folder. Therefore it is read-only.
                        newItem = DisplayReadOnlySolution(xmlReply, nodePublishedSol, strId, out strLocked);
                    }

                    listView1.Items.Add(newItem);
                }
            }
        }

        /// <summary>
        /// DisplayReadOnlySolution
        /// </summary>
        /// <param name="xmlReply">xmlReply</param>
        /// <param name="nodePublishedSolution">nodePublishedSolution</param>
        /// <param name="strId">strId</param>
        /// <param name="strLocked">strLocked</param>
        /// <returns>ListViewItem</returns>
        private ListViewItem DisplayReadOnlySolution(XmlDocument xmlReply, XmlNode nodePublishedSolution, string strId, out string strLocked)
        {
            // Read-only row: every published folder is listed and given coche="yes". When this
            // node is later copied into a request, the dossier stripping then keeps all of its
            // folders instead of finding no coche attribute.
            XmlNodeList lstDocs = nodePublishedSolution.SelectNodes("./dossiers/dossier");
            string strName = "";
            string strPrintServer = "";
            int imageIndex = 0;
            foreach (XmlNode node in lstDocs)
            {
                strName = strName + " " + node.Attributes["id"].InnerText;

                // On ajoute le "coche"
                XmlAttribute atr = xmlReply.CreateAttribute("coche");
                atr.InnerText = "yes";
                node.Attributes.Append(atr);
            }

            // The locked column reads the motYes text, and ButtonDel_Click acts only on rows whose
            // column 3 equals motNo, so this row cannot be unpublished.
            strLocked = _txtHelper.GetText("motYes");

            // Image index 0 is the lock icon and also the marker that CleanSelectedSol and the
            // request builders test. The label column is left empty, and the folder column starts
            // with a space, for example " F1 F2".
            ListViewItem newItem = new ListViewItem(new string[]{strId, 
                                                                 strPrintServer, 
                                                                 strName, 
                                                                 strLocked},
                                                                 imageIndex);
            newItem.ForeColor = SystemColors.GrayText;
            newItem.Tag = nodePublishedSolution;
            return newItem;
        }

        /// <summary>
        /// DisplayJavaServerWebSolution
        /// </summary>
        /// <param name="xmlReply">xmlReply</param>
        /// <param name="adxConsoleSolList">adxConsoleSolList</param>
        /// <param name="nodePublishedSolution">nodePublishedSolution</param>
        /// <param name="solutionId">solutionId</param>
        /// <param name="locked">locked</param>
        /// <returns>ListViewItem</returns>
        private ListViewItem DisplayJavaServerWebSolution(XmlDocument xmlReply,
            						                      CAdxSolutionList adxConsoleSolList,
            						                      XmlNode nodePublishedSolution,
            						                      string solutionId,
            						                      string locked)
        {
            ListViewItem newItem = null;
            // Dossiers
            // ========
            string strName = "";
            string strSolutionLabel = "";
            string strMultiWeb = "";
            try
            {
            	// The local solution is looked up by the reply's id. Any failure in this block,
            	// including a null result from CreateNewNodeSolution turned into an
            	// ApplicationException, drops to the catch below, which shows the published node
            	// instead.
            	IAdxSolution solAdxConsole = (IAdxSolution)adxConsoleSolList[nodePublishedSolution.Attributes["id"].InnerText];

            	// The row is built from a fresh solution document made from the local definition,
            	// and the reply only marks what is published; the row's Tag is therefore that
            	// document's root rather than the reply node.
            	XmlDocument xmlSolution = _webCtrl.CreateNewNodeSolution(_xmlWebServer, solAdxConsole);
            	if (xmlSolution == null)
            	{
            		throw new ApplicationException();
            	}

            	XmlNode nodeSolFolder;
            	XmlNodeList lstFolders;
            	XmlNodeList lstServers;
            	// Only reply folders that also exist in the local document get coche="yes" and
            	// appear in the folders column; local folders that are not in the reply keep their
            	// own coche value.
            	foreach (XmlNode node in nodePublishedSolution.SelectNodes("./dossiers/dossier"))
            	{
            		nodeSolFolder = xmlSolution.SelectSingleNode("/solution/dossiers/dossier[@id='" + node.Attributes["id"].InnerText + "']");
            		if (nodeSolFolder != null)
            		{
            			nodeSolFolder.Attributes["coche"].InnerText = "yes";
            			strName = strName + " " + node.Attributes["id"].InnerText;
            		}

            	}

            	// MULTI-SERVER COLUMN
            	lstServers = nodePublishedSolution.SelectNodes("./connexions/connexion");
            	// Connexion count column: one connexion gives "NO" and three connexions give "3".
            	strMultiWeb = "NO";
            	if (lstServers.Count > 1)
            		strMultiWeb = lstServers.Count.ToString();
            	string trtvip = nodePublishedSolution.Attributes["trtvip"] != null ? nodePublishedSolution.Attributes["trtvip"].InnerText : null;
            	string httpvip = nodePublishedSolution.Attributes["httpvip"] != null ? nodePublishedSolution.Attributes["httpvip"].InnerText : null;
            	string printervip = nodePublishedSolution.Attributes["printervip"] != null ? nodePublishedSolution.Attributes["printervip"].InnerText : null;
            	if (String.IsNullOrEmpty(trtvip))
            	{
            		strMultiWeb = strMultiWeb + trtvip;
            	}
            	if (String.IsNullOrEmpty(httpvip))
            	{
            		strMultiWeb = strMultiWeb + httpvip;
            	}
            	if (String.IsNullOrEmpty(printervip))
            	{
            		strMultiWeb = strMultiWeb + printervip;
            	}

            	// Credentials are copied from each published connexion onto the local connexions
            	// with the same id attribute whose hosts resolve to the same full name. The user
            	// value passes through AdxServer.DecryptPasswd, and the pass value is copied
            	// unchanged.
            	foreach (XmlNode nodeServer in lstServers)
            	{
            		string strServerPort = nodeServer.Attributes["id"].InnerText;
            		lstFolders = xmlSolution.SelectNodes("/solution/connexions/connexion[@id='" + strServerPort + "']");
            		foreach (XmlNode nodeSolServer in lstFolders)
            		{
            			string strSolServ = nodeSolServer.SelectSingleNode("./host").Attributes["id"].InnerText;
            			string strSrvDefHost = nodeServer.SelectSingleNode("./host").Attributes["id"].InnerText;
            			if (Server.GetFullHostName(strSolServ, _cfgConfig) == Server.GetFullHostName(strSrvDefHost, _cfgConfig))
            			{
            				nodeSolServer.Attributes["user"].InnerText = AdxServer.DecryptPasswd(nodeServer.Attributes["user"].InnerText);
            				nodeSolServer.Attributes["pass"].InnerText = nodeServer.Attributes["pass"].InnerText;
            			}
            		}
            	}

            	// HTTP
            	xmlSolution.SelectSingleNode("/solution/http").Attributes["portpublicof"].InnerText = nodePublishedSolution.SelectSingleNode("./http").Attributes["portpublicof"].InnerText;
            	// On lui passe le nom publique en plus dans le cas ou c vide en local
            	xmlSolution.SelectSingleNode("/solution/http").Attributes["hostnamepublic"].InnerText = nodePublishedSolution.SelectSingleNode("./http").Attributes["hostnamepublic"].InnerText;

            	// PRINT SERVER
            	try
            	{
            		// A local printserver is marked selected when its portpublicof, portnum and
            		// hostnamepublic equal the published ones and either the published hostname is
            		// empty or both hostnames resolve to the same full name; more than one entry
            		// can end up marked.
            		bool blnFirstSelected = false;
            		XmlNodeList lstServersPS = xmlSolution.SelectNodes("/solution/printserver");
            		XmlNode nodeParamPS = nodePublishedSolution.SelectSingleNode("./printserver");
            		foreach (XmlNode nodeLstPS in lstServersPS)
            		{
            			if ((nodeLstPS.Attributes["portpublicof"].InnerText == nodeParamPS.Attributes["portpublicof"].InnerText) &&
            				(nodeLstPS.Attributes["portnum"].InnerText == nodeParamPS.Attributes["portnum"].InnerText) &&
            				(nodeLstPS.Attributes["hostnamepublic"].InnerText == nodeParamPS.Attributes["hostnamepublic"].InnerText))
            			{
            				if (nodeParamPS.Attributes["hostname"].InnerText == "" ||
            					Server.GetFullHostName(nodeLstPS.Attributes["hostname"].InnerText, _cfgConfig) == Server.GetFullHostName(nodeParamPS.Attributes["hostname"].InnerText, _cfgConfig))
            				{
            					nodeLstPS.Attributes["selected"].InnerText = "yes";
            					blnFirstSelected = true;
            				}
            			}
                    }
                    // If no entry matched, the first print server is marked as the selected one so
                    // that the combo has a default. Any exception in this block, such
                    // as a missing attribute or printserver node, is swallowed and no selection is
                    // set.
                    if (!blnFirstSelected)
                    {
                        xmlSolution.SelectSingleNode("/solution/printserver").Attributes["selected"].InnerText = "yes";
                    }
                }
                catch (Exception) { }

                // DOCUMENTATION SERVER
                try
                {
            		// Documentation servers match on url and urlpublic only. With no match the
            		// first local doc node is marked, and any exception in this block leaves no
            		// entry marked.
            		bool blnFirstSelected = false;
            		XmlNodeList lstServersDoc = xmlSolution.SelectNodes("/solution/doc");
            		XmlNode nodeParamDoc = nodePublishedSolution.SelectSingleNode("./doc");
            		foreach (XmlNode nodeLstPS in lstServersDoc)
            		{
            			if ((nodeLstPS.Attributes["url"].InnerText == nodeParamDoc.Attributes["url"].InnerText) &&
            				(nodeLstPS.Attributes["urlpublic"].InnerText == nodeParamDoc.Attributes["urlpublic"].InnerText))
            			{
            				nodeLstPS.Attributes["selected"].InnerText = "yes";
            				blnFirstSelected = true;
            			}
            		}
            		if (!blnFirstSelected)
            		{
            			xmlSolution.SelectSingleNode("/solution/doc").Attributes["selected"].InnerText = "yes";
            		}
            	}
            	catch (Exception) { }

            	strSolutionLabel = solAdxConsole.Label;
            	// A product icon is appended to imageList1 on every call, after the 13 icons the
            	// main constructor adds, so the row's index is not 0 and its details can be
            	// edited.
            	int imageIndex = imageList1.Images.Add(ModuleCtrl.GetProductIcon(solAdxConsole.Type, true, _cfgConfig).ToBitmap(), Color.Transparent);
            	newItem = new ListViewItem(new string[]{solutionId, 
                                                    strSolutionLabel, 
                                                    strName, 
                                                    locked, 
                                                    strMultiWeb},
                                                    imageIndex);
            	// The Tag is the fresh local document root; selecting the row and building
            	// requests both work on this node.
            	newItem.Tag = xmlSolution.DocumentElement;
            } 
            catch (Exception)
            {
            	// if no local definition for this declared path in web solution node
            	foreach (XmlNode node in nodePublishedSolution.SelectNodes("./dossiers/dossier"))
            	{
            		// Fallback row: every published folder gets coche="yes", as on a read-only
            		// row. The row keeps a product icon with a non-zero index and the published
            		// node as Tag, so it stays editable, and it is shown as white text on red.
            		strName = strName + " " + node.Attributes["id"].InnerText;
            		// On ajoute le "coche"
            		XmlAttribute atr = xmlReply.CreateAttribute("coche");
            		atr.InnerText = "yes";
            		node.Attributes.Append(atr);
            	}
				// Java HTTP Web server
				int imageIndex = imageList1.Images.Add(ModuleCtrl.GetProductIcon(nodePublishedSolution.Attributes["product"].InnerText, true, _cfgConfig).ToBitmap(), Color.Transparent);
            	newItem = new ListViewItem(new string[]{solutionId, 
                                                    strSolutionLabel, 
                                                    strName, 
                                                    locked, 
                                                    strMultiWeb},
                                                    imageIndex);
            	// colors
            	newItem.BackColor = Color.Red;
            	newItem.ForeColor = Color.White;
            	newItem.Tag = nodePublishedSolution;
            }

            return newItem;
        }

        /// <summary>
        /// ShowSelectedSolution
        /// </summary>
        /// <param name="pItemSelected">pItemSelected</param>
        private void ShowSelectedSolution(ListViewItem pItemSelected)
        {
            // First clean Selected Solution UI
            XmlNode nodeSelectedSol = CleanSelectedSol(pItemSelected);

            // Start filling graphics with calculation we have to do
            listViewFolders.BeginUpdate();

            // Folders Tab
            // ===========
            LoadFolders(nodeSelectedSol);

            // AdxSrv Tab
            // ==========
            LoadServerTrt(nodeSelectedSol);

            // Odbc Tab
            // ========
            LoadOdbcOptions(nodeSelectedSol);

            // Print & Doc Server Options
            // ============================
            LoadPrintServersCombo(nodeSelectedSol);

            // ItemCheckChanged is re-armed only after all four loaders have run; CleanSelectedSol
            // cleared the flag before any list was touched.
            bItemCheckOk = true;
        }

        /// <summary>
        /// LoadFolders
        /// </summary>
        /// <param name="nodeSelectedSol">nodeSelectedSol</param>
        private void LoadFolders(XmlNode nodeSelectedSol)
        {
            // Folders are shown in document order, one checkbox item per dossier node.
            XmlNodeList lstDoss = nodeSelectedSol.SelectNodes("./dossiers/dossier");

            // Folders list
            ArrayList lstFolders = new ArrayList();

            foreach (XmlNode node in lstDoss)
            {
                int iconFldIndex = 1;

                string strFolder = node.Attributes["id"].InnerText;

                // A dossier with archiveof gets icon 2 and shows its source, so id F2 with
                // archiveof F1 is shown as "F2 (F1)".
                if (node.Attributes["archiveof"] != null)
                {
                    iconFldIndex = 2;
                    strFolder = strFolder + " (" + node.Attributes["archiveof"].InnerText + ")";
                }

                ListViewItem newFolder = new ListViewItem(strFolder, iconFldIndex);

                // Folder list
                newFolder.Tag = node;
                // Check state comes from coche, which is set while bItemCheckOk is false, so
                // loading does not count as a user edit.
                if (node.Attributes["coche"].InnerText == "yes")
                {
                    newFolder.Checked = true;
                }

                lstFolders.Add(newFolder);
            }

            // Display result
            if (lstFolders.Count > 0)
            {
                // All items are added in one call, inside the update that ShowSelectedSolution
                // began.
                listViewFolders.Items.AddRange((ListViewItem[])lstFolders.ToArray(typeof(ListViewItem)));
            }

            // Closes the BeginUpdate made in ShowSelectedSolution, so this method has to stay
            // paired with that call.
            listViewFolders.EndUpdate();
        }

        /// <summary>
        /// LoadOdbcOptions
        /// </summary>
        /// <param name="nodeSelectedSol">nodeSelectedSol</param>
        private void LoadOdbcOptions(XmlNode nodeSelectedSol)
        {
            //Attribut de connection
            foreach (XmlAttribute atrHttp in nodeSelectedSol.SelectSingleNode("./http").Attributes)
            {
                // Column one is the attribute name looked up as a text key; an attribute named
                // hostnamepublic shows the text stored under the key hostnamepublic.
                ListViewItem attributItem = new ListViewItem(new string[] { _txtHelper.GetText(atrHttp.Name), atrHttp.Name, atrHttp.InnerText });

                // Every attribute other than the two editable ones gets lock icon 12 and dim gray
                // text, and Listview4_itemactivate refuses to edit such rows.
                if (atrHttp.Name != "hostnamepublic" && atrHttp.Name != "portpublicof")
                {
                    attributItem.ImageIndex = 12;
                    attributItem.ForeColor = Color.DimGray;
                }

                if (atrHttp.Name == "portpublicof")
                {
                    // The portpublicof row is rebuilt with the text key portpubliconf for its
                    // label, and it gets no icon.
                    attributItem = new ListViewItem(new string[] { _txtHelper.GetText("portpubliconf"), atrHttp.Name, atrHttp.InnerText });
                }

                // The Tag holds the live XmlAttribute, so an edit in Listview4_itemactivate
                // changes the solution node directly.
                attributItem.Tag = atrHttp;
                listView4.Items.Add(attributItem);

            }
        }

        /// <summary>
        /// LoadServerTrt
        /// </summary>
        /// <param name="nodeSelectedSol">nodeSelectedSol</param>
        private void LoadServerTrt(XmlNode nodeSelectedSol)
        {
            // Connexions
            string strMainServ = nodeSelectedSol.SelectSingleNode("./connexions/connexion[@applisrv='yes']/port")?.Attributes["id"].InnerText;
            // strMainServ is the port id of the applisrv='yes' connexion, or null when there is
            // none; connexions are listed in document order.
            foreach (XmlNode node in nodeSelectedSol.SelectNodes("./connexions/connexion"))
            {
                int imageIndex = 3;

                string strServerPort = node.SelectSingleNode("./host").Attributes["id"].InnerText;
                string strServerPortNum = node.SelectSingleNode("./port").Attributes["id"].InnerText;
                string strServerUser = node.Attributes["user"].InnerText;
                // The password column always shows 50 asterisks; the real pass value stays in the
                // node.
                string strServerPass = new string('*', 50);

                // Icon choice: a connexion with an applisrv attribute keeps icon 3. With main port
                // 1801, a connexion without that attribute on port 1801 gets icon 4 and one on
                // port 1802 gets icon 5; when strMainServ is null, every such connexion gets 5.
                if (node.Attributes["applisrv"] == null)
                {
                    if (strServerPortNum == strMainServ)
                    {
                        imageIndex = 4;
                    }
                    else
                    {
                        imageIndex = 5;
                    }
                }

                ListViewItem newItem = new ListViewItem(new string[] { strServerPort,
                                                                       strServerPortNum, 
                                                                       strServerUser,
                                                                       strServerPass,}, 
                                                                       imageIndex);

                // The Tag is the connexion node that Listview3_itemactivate edits.
                newItem.Tag = node;
                    
                listViewListServers.Items.Add(newItem);
            }
        }

        /// <summary>
        /// LoadPrintServersCombo
        /// </summary>
        /// <param name="nodeSelectedSol">nodeSelectedSol</param>
        private void LoadPrintServersCombo(XmlNode nodeSelectedSol)
		{
			// Both combos are filled between one BeginUpdate and one EndUpdate each, and CleanUI
			// has already emptied them.
			cbPrintServers.BeginUpdate();
			cbDocumentationServers.BeginUpdate();

			// Documentation servers
			// ========
			XmlNodeList lstReport = nodeSelectedSol.SelectNodes("./doc");
			ArrayList lstReports = new ArrayList();
			OptionItem nodeSelectedReport = null;
			// Text for a doc entry: an empty url gives an empty line; with an id, url U and id 2
			// give "[ID:2] U"; without an id, the url alone.
			foreach (XmlNode node in lstReport)
			{
				OptionItem repItem = new OptionItem("", node);

				if (node.Attributes["url"].InnerText == "")
				{
					repItem.StrText = "";
				}
				else if (node.Attributes["id"] != null)
				{
					repItem.StrText = "[" +
										"ID:" + node.Attributes["id"].InnerText + "] " +
										node.Attributes["url"].InnerText;
				}
				else
				{
					repItem.StrText = (node.Attributes["url"].InnerText);
				}
				lstReports.Add(repItem);
				// If several entries carry selected="yes", the last one wins.
				if (node.Attributes["selected"] != null &&
					node.Attributes["selected"].InnerText == "yes")
				{
					nodeSelectedReport = repItem;
				}
			}
			// Setting SelectedItem or SelectedIndex raises SelectedIndexChanged, so
			// SelectIndexChanged rewrites the selected attributes to match the shown choice; with
			// no marked entry the first entry becomes the selection.
			if (lstReports.Count > 0)
			{
				cbDocumentationServers.Items.AddRange(lstReports.ToArray());
				if (nodeSelectedReport != null)
				{
					cbDocumentationServers.SelectedItem = nodeSelectedReport;
				}
				else
				{
					cbDocumentationServers.SelectedIndex = 0;
				}
			}

            // Print servers
            XmlNodeList lstPrtServ = nodeSelectedSol.SelectNodes("./printserver");
            lstReports = new ArrayList();
            nodeSelectedReport = null;
            // Same rules for print servers; hostname srv1, portnum 1522 and id 3 give "[ID:3]
            // srv1:1522".
            foreach (XmlNode node in lstPrtServ)
            {
                OptionItem repItem = new OptionItem("", node);

                if (node.Attributes["hostname"].InnerText == "")
                {
                    repItem.StrText= "";
                }
                else if (node.Attributes["id"] != null)
                {
                    repItem.StrText = "[" +
                                        "ID:" + node.Attributes["id"].InnerText + "] " +
                                        node.Attributes["hostname"].InnerText + ":" +
                                        node.Attributes["portnum"].InnerText;
                }
                else
                {
                    repItem.StrText = (node.Attributes["hostname"].InnerText + ":" +
                                       node.Attributes["portnum"].InnerText);
                }
                lstReports.Add(repItem);
                if (node.Attributes["selected"] != null && 
                    node.Attributes["selected"].InnerText == "yes")
                {
                    nodeSelectedReport = repItem;
                }
            }
            if (lstReports.Count > 0)
            {
                cbPrintServers.Items.AddRange(lstReports.ToArray());
                if (nodeSelectedReport != null)
                {
                    cbPrintServers.SelectedItem = nodeSelectedReport;
                }
                else
                {
                    cbPrintServers.SelectedIndex = 0;
                }
            }
			cbPrintServers.EndUpdate();
			cbDocumentationServers.EndUpdate();
		}

        /// <summary>
        /// CleanSelectedSol
        /// </summary>
        /// <param name="pItemSelected">pItemSelected</param>
        /// <returns>XmlNode</returns>
        private XmlNode CleanSelectedSol(ListViewItem pItemSelected)
        {
            // Cleared before CleanUI so that check events raised while the folder list is emptied
            // and refilled are ignored.
            bItemCheckOk = false;

            CleanUI();
            XmlNode nodeSelectedSol = (XmlNode)pItemSelected.Tag;
            string strId = nodeSelectedSol.Attributes["id"].InnerText;

            // Only rows whose image index is not 0 enable the detail controls; read-only rows are
            // shown but stay disabled.
            if (pItemSelected.ImageIndex != 0)
            {
                tabDossiers.Enabled = true;
                tabAdxSrv.Enabled = true;
                tabOdbc.Enabled = true;
                listViewFolders.Enabled = true;
                listViewListServers.Enabled = true;
                listView4.Enabled = true;
                cbPrintServers.Enabled = true;
				cbDocumentationServers.Enabled = true;
            }
            return nodeSelectedSol;
        }

        /// <summary>
        /// CleanUI
        /// </summary>
        private void CleanUI()
        {
            // Empties every detail view and disables it, leaving the panel as it is when no
            // solution is selected.
            cbPrintServers.BeginUpdate();
			cbDocumentationServers.BeginUpdate();
            //Erase previous selected values
            listViewFolders.Items.Clear();
            listViewListServers.Items.Clear();
            listView4.Items.Clear();
            cbPrintServers.Items.Clear();
			cbDocumentationServers.Items.Clear();
            tabDossiers.Enabled = false;
            tabAdxSrv.Enabled = false;
            tabOdbc.Enabled = false;
            listViewFolders.Enabled = false;
            listViewListServers.Enabled = false;
            listView4.Enabled = false;

            cbPrintServers.Enabled = false;
			cbDocumentationServers.Enabled = false;
            cbPrintServers.EndUpdate();
			cbDocumentationServers.EndUpdate();
        }

        /// <summary>
        /// ListView1SelectedIndexChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ListView1SelectedIndexChanged(object sender, EventArgs e)
        {
            // Check events are ignored while the details are rebuilt; deselecting every row leaves
            // them empty and disabled.
            bItemCheckOk = false;
            CleanUI();
            if (listView1.SelectedItems != null && listView1.SelectedItems.Count > 0)
            {
                ShowSelectedSolution(listView1.SelectedItems[0]);
            }
            bItemCheckOk = true;
        }

        /// <summary>
        /// ButtonAdd_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void ButtonAdd_Click(Object sender, EventArgs e)
        {
            // The dialog offers the local console solutions; only a solution not yet in listView1
            // goes on to build a request.
            FrmLstSol frm = new FrmLstSol(ModuleCtrl.getSolutionListDelegate(), _cfgConfig);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                IAdxSolution consoleSol = frm.SelectedSolution;

                // Is this solution already published ?
                ListViewItem itemSelected = null;
                // Duplicates are detected by comparing column 0, the solution id, with the console
                // solution's Name; a match shows a warning and nothing is sent.
                foreach (ListViewItem liItem in listView1.Items)
                {
                    if (liItem.SubItems[0].Text == consoleSol.Name)
                    {
                        itemSelected = liItem;
                        MessageBox.Show(_txtHelper.GetText("msgAlreadyPublishedSol", "DEFAULT"),
                            _txtHelper.GetText("titPublication"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        break;
                    }
                }

                // If the selected solution is not in publish-list
                if (itemSelected == null)
                {
                    // Build a request to send to the server
                    XmlDocument xmlRequest = new XmlDocument();
                    // The request carries every published solution plus the new one, so the
                    // service receives the complete set.
                    xmlRequest.LoadXml("<x3webadmin><request id=\"setx3world\"><data><solutions/></data></request></x3webadmin>");

                    // Add serverlist node for each other solution in the set up file
                    foreach (ListViewItem liItem in listView1.Items)
                    {
                        // Get the node for this solution
                        XmlNode nodeSol = (XmlNode)liItem.Tag;

                        //Ask passwords if Service Web contains them
                        if (liItem.ImageIndex != 0)
                        {
                            // For editable rows, any connexion with an empty user asks for a login
                            // before the node is copied, and the answer is stored in the row's
                            // node so the next request reuses it.
                            foreach (XmlNode nodePubConn in nodeSol.SelectNodes("./connexions/connexion"))
                            {
                                string strHost = nodePubConn.SelectSingleNode("./host").Attributes["id"].InnerText;
                                string strPort = nodePubConn.SelectSingleNode("./port").Attributes["id"].InnerText;
                                if (nodePubConn.Attributes["user"].InnerText == "")
                                {
                                    Server srv = new Server(strHost, strPort, "", "", _cfgConfig);
                                    // The login dialog repeats until a non-empty user is given;
                                    // cancelling returns from the handler and nothing is sent.
                                    while (srv.GetUser() == "")
                                    {
                                        if (!_webCtrl.LoadServer(srv, false, _txtHelper.GetText("titWebLogin"), _txtHelper.GetText("lblWebLogin"), _cfgConfig))
                                        {
                                            return;
                                        }
                                        nodePubConn.Attributes["user"].InnerText = srv.GetUser();
                                        nodePubConn.Attributes["pass"].InnerText = srv.GetPwd();
                                    }
                                }
                            }
                        }
                        // Import node in request
                        XmlNode nodeSolImport = xmlRequest.ImportNode(nodeSol, true);
                        xmlRequest.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(nodeSolImport);
                    }

                    // Create Xml for selected Solution
                    XmlDocument xmlSolution = _webCtrl.CreateNewNodeSolution(_xmlWebServer, consoleSol);
                    // A null document for the new solution means no request is sent and the screen
                    // is not refreshed.
                    if (xmlSolution != null)
                    {
                        // Import node in request
                        XmlNode nodeSolImport = xmlRequest.ImportNode(xmlSolution.DocumentElement, true);
                        xmlRequest.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(nodeSolImport);

                        //Remove unecessary attributes
                        foreach (XmlNode nodeAtt in xmlRequest.SelectNodes("/x3webadmin/request/data/solutions/solution/dossiers/dossier"))
                        {
                            // Checked folders keep their dossier and lose coche, and unchecked
                            // ones are removed: F1 with coche="yes" stays as plain F1, and F2 with
                            // "no" is dropped.
                            if (nodeAtt.Attributes["coche"].InnerText == "yes")
                            {
                                nodeAtt.Attributes.Remove(nodeAtt.Attributes["coche"]);
                            }
                            else
                            {
                                nodeAtt.ParentNode.RemoveChild(nodeAtt);
                            }
                        }

                        //Ask passwords if Service Web contains them
                        foreach (XmlNode nodePubConn in nodeSolImport.SelectNodes("./connexions/connexion"))
                        {
                            string strHost = nodePubConn.SelectSingleNode("./host").Attributes["id"].InnerText;
                            string strPort = nodePubConn.SelectSingleNode("./port").Attributes["id"].InnerText;
                            if (nodePubConn.Attributes["user"].InnerText == "")
                            {
                                Server srv = new Server(strHost, strPort, "", "", _cfgConfig);
                                while (srv.GetUser() == "")
                                {
                                    if (!_webCtrl.LoadServer(srv, false, _txtHelper.GetText("titWebLogin"), _txtHelper.GetText("lblWebLogin"), _cfgConfig))
                                    {
                                        return;
                                    }
                                    // Logins asked for the new solution's connexions are stored
                                    // with the user already passed through AdxServer.CryptPasswd.
                                    nodePubConn.Attributes["user"].InnerText = AdxServer.CryptPasswd(srv.GetUser());
                                    nodePubConn.Attributes["pass"].InnerText = srv.GetPwd();
                                }
                            }
                        }
                        // Users are encrypted in the request copy only, since ImportNode copied
                        // the nodes; the rows keep their own values.
                        foreach (XmlNode nodeConn in xmlRequest.SelectNodes("/x3webadmin/request/data/solutions/solution/connexions/connexion"))
                        {
                            nodeConn.Attributes["user"].InnerText = AdxServer.CryptPasswd(nodeConn.Attributes["user"].InnerText);
                        }

                        //Report nodes management
                        RemoveNodes(xmlRequest.SelectNodes("/x3webadmin/request/data/solutions/solution/doc"));

                        //Print server nodes management
                        RemoveNodes(xmlRequest.SelectNodes("/x3webadmin/request/data/solutions/solution/printserver"));

                        // Progress Form
                        AdxFrmProgress frmProgress = new AdxFrmProgress(new WebConfigurator(_xmlWebServer,
                                                                                         "addx3world",
                                                                                         xmlRequest,
                                                                                         consoleSol,
                                                                                         _webCtrl,
                                                                                         _cfgConfig),
                                                                          _cfgConfig
                                                                         );
                        // The configurator runs with action addx3world and the chosen console
                        // solution, while the request root keeps the id setx3world.
                        frmProgress.FormTitle = _txtHelper.GetText("tipApplyPublish");
                        frmProgress.ShowDialog();
                        // The progress trace is appended only when this panel's trace helper is
                        // not the global one.
                        if (_traceHelper != Config.GLOBALTRACE)
                        {
                            _traceHelper.Info("------------------------------------------------------------------" + "\r\n" + frmProgress.StrTrace);
                        }

                        // Remove Web Config Xml Temp File
                        if (_xmlWebServer.DocumentElement.SelectSingleNode("./getx3world") != null)
                        {
                            // Dropping the cached reply makes the refresh fetch the publication
                            // list from the service again.
                            _xmlWebServer.DocumentElement.RemoveChild(_xmlWebServer.DocumentElement.SelectSingleNode("./getx3world"));
                        }

                        // Set new config document to GUI
                        _webScopePane.LoadWebServer(_xmlWebServer);

                        // Refresh Screen
                        Refresh_ButtonClick(null, null);

                        // Reselect selected solution
                        foreach (ListViewItem lstItem in listView1.Items)
                        {
                            // Rows are matched on their Tag id; the new solution's row is filled
                            // and selected again after the refresh.
                            if (((XmlNode)lstItem.Tag).Attributes["id"].InnerText == consoleSol.Name)
                            {
                                ShowSelectedSolution(lstItem);
                                lstItem.Selected = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ButtonPublish_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void ButtonPublish_Click(Object sender, EventArgs e)
        {
            // Build a request to send to the server
            XmlDocument xmlRequest = new XmlDocument();
            // Publishes the current state of every row as is, including folder checks, credentials
            // and http edits made on this screen.
            xmlRequest.LoadXml("<x3webadmin><request id=\"setx3world\"><data><solutions/></data></request></x3webadmin>");

            // Add serverlist node for each other solution in the set up file

            foreach (ListViewItem liItem in listView1.Items)
            {
                // Get the node for this solution
                XmlNode nodeSol = (XmlNode)liItem.Tag;

                //Ask passwords if Service Web contains them
                if (liItem.ImageIndex != 0)
                {
                    foreach (XmlNode nodePubConn in nodeSol.SelectNodes("./connexions/connexion"))
                    {
                        string strHost = nodePubConn.SelectSingleNode("./host").Attributes["id"].InnerText;
                        string strPort = nodePubConn.SelectSingleNode("./port").Attributes["id"].InnerText;
                        if (nodePubConn.Attributes["user"].InnerText == "")
                        {
                            Server srv = new Server(strHost, strPort, "", "", _cfgConfig);
                            while (srv.GetUser() == "")
                            {
                                if (!_webCtrl.LoadServer(srv, false, _txtHelper.GetText("titWebLogin"), _txtHelper.GetText("lblWebLogin"), _cfgConfig))
                                {
                                    return;
                                }
                                nodePubConn.Attributes["user"].InnerText = srv.GetUser();
                                nodePubConn.Attributes["pass"].InnerText = srv.GetPwd();
                            }
                        }
                    }
                }
                // Import node in request
                XmlNode nodeSolImport = xmlRequest.ImportNode(nodeSol, true);
                xmlRequest.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(nodeSolImport);
            }

            //Remove unecessary attributes
            foreach (XmlNode nodeAtt in xmlRequest.SelectNodes("/x3webadmin/request/data/solutions/solution/dossiers/dossier"))
            {
                // Every dossier in the request needs coche: checked ones keep the dossier without
                // the attribute, unchecked ones are removed.
                if (nodeAtt.Attributes["coche"].InnerText == "yes")
                {
                    nodeAtt.Attributes.Remove(nodeAtt.Attributes["coche"]);
                }
                else
                {
                    nodeAtt.ParentNode.RemoveChild(nodeAtt);
                }
            }
            //Encrypt passwords before to send to server
            foreach (XmlNode nodeConn in xmlRequest.SelectNodes("/x3webadmin/request/data/solutions/solution/connexions/connexion"))
            {
                // Users are encrypted in the request copy; the row nodes keep the values used for
                // display.
                nodeConn.Attributes["user"].InnerText = AdxServer.CryptPasswd(nodeConn.Attributes["user"].InnerText);
            }

            //Report nodes management
            RemoveNodes(xmlRequest.SelectNodes("/x3webadmin/request/data/solutions/solution/doc"));

            //Print server nodes management
            RemoveNodes(xmlRequest.SelectNodes("/x3webadmin/request/data/solutions/solution/printserver"));

            // Progress Form
            AdxFrmProgress frmProgress = new AdxFrmProgress(new WebConfigurator(_xmlWebServer,
                                                                             "setx3world",
                                                                             xmlRequest,
                                                                             null,
                                                                             _webCtrl,
                                                                             _cfgConfig),
                                                                             _cfgConfig
                                                                            );
            // The configurator gets setx3world and no console solution, then the cache is dropped
            // and the screen reloaded as in ButtonAdd_Click.
            frmProgress.FormTitle = _txtHelper.GetText("tipApplyPublish");
            frmProgress.ShowDialog();
            if (_traceHelper != Config.GLOBALTRACE)
            {
                _traceHelper.Info("------------------------------------------------------------------" + Config.LocalPlatformBr + frmProgress.StrTrace);
            }

            // Remove Web Config Xml Temp File
            if (_xmlWebServer.DocumentElement.SelectSingleNode("./getx3world") != null)
            {
                _xmlWebServer.DocumentElement.RemoveChild(_xmlWebServer.DocumentElement.SelectSingleNode("./getx3world"));
            }

            // Set new config document to GUI
            _webScopePane.LoadWebServer(_xmlWebServer);

            // Refresh Screen
            Refresh_ButtonClick(null, null);
        }

        /// <summary>
        /// RemoveNodes
        /// </summary>
        /// <param name="lstDocs">lstDocs</param>
        private static void RemoveNodes(XmlNodeList lstDocs)
        {
            // Among nodes that carry selected, only those marked "yes" stay, and they lose their
            // id and selected attributes. Example: printservers marked no, yes, no leave one node,
            // the second one. Nodes without selected are left as they are.
            foreach (XmlNode node in lstDocs)
            {
                if (node.Attributes["selected"] != null)
                {
                    if (node.Attributes["selected"].InnerText == "yes")
                    {
                        node.Attributes.Remove(node.Attributes["id"]);
                        node.Attributes.Remove(node.Attributes["selected"]);
                    }
                    else
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                }
            }
        }

        /// <summary>
        /// ButtonDel_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected virtual void ButtonDel_Click(Object sender, EventArgs e)
        {
            // Acts only when a row is selected and its locked column equals motNo, so read-only
            // rows cannot be unpublished.
            if ((listView1.SelectedItems != null && listView1.SelectedItems.Count > 0) &&
                (listView1.SelectedItems[0].SubItems[3].Text == _txtHelper.GetText("motNo")))
            {
                // Build a request to send to the server
                XmlDocument xmlRequest = new XmlDocument();
                xmlRequest.LoadXml("<x3webadmin><request id=\"setx3world\"><data><solutions/></data></request></x3webadmin>");

                // Add serverlist node for each other solution in the set up file
                foreach (ListViewItem liItem in listView1.Items)
                {
                    // The request lists every row except the selected one, so the service receives
                    // the set without the solution being removed.
                    if (liItem != listView1.SelectedItems[0])
                    {
                        // Get the node for this solution
                        XmlNode nodeSol = (XmlNode)liItem.Tag;

                        //Ask passwords if Service Web contains them
                        if (liItem.ImageIndex != 0)
                        {
                            foreach (XmlNode nodePubConn in nodeSol.SelectNodes("./connexions/connexion"))
                            {
                                string strHost = nodePubConn.SelectSingleNode("./host").Attributes["id"].InnerText;
                                string strPort = nodePubConn.SelectSingleNode("./port").Attributes["id"].InnerText;
                                if (nodePubConn.Attributes["user"].InnerText == "")
                                {
                                    Server srv = new Server(strHost, strPort, "", "", _cfgConfig);
                                    while (srv.GetUser() == "")
                                    {
                                        if (!_webCtrl.LoadServer(srv, false, _txtHelper.GetText("titWebLogin"), _txtHelper.GetText("lblWebLogin"), _cfgConfig))
                                        {
                                            return;
                                        }
                                        nodePubConn.Attributes["user"].InnerText = srv.GetUser();
                                        nodePubConn.Attributes["pass"].InnerText = srv.GetPwd();
                                    }
                                }
                            }
                        }
                        // Import node in request
                        XmlNode nodeSolImport = xmlRequest.ImportNode(nodeSol, true);
                        xmlRequest.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(nodeSolImport);
                    }
                }

                //Remove unecessary attributes
                foreach (XmlNode nodeAtt in xmlRequest.SelectNodes("/x3webadmin/request/data/solutions/solution/dossiers/dossier"))
                {
                    if (nodeAtt.Attributes["coche"].InnerText == "yes")
                    {
                        nodeAtt.Attributes.Remove(nodeAtt.Attributes["coche"]);
                    }
                    else
                    {
                        nodeAtt.ParentNode.RemoveChild(nodeAtt);
                    }
                }

                //Encrypt passwords before to send to server
                foreach (XmlNode nodeConn in xmlRequest.SelectNodes("/x3webadmin/request/data/solutions/solution/connexions/connexion"))
                {
                    nodeConn.Attributes["user"].InnerText = AdxServer.CryptPasswd(nodeConn.Attributes["user"].InnerText);
                }


                //Report nodes management
                RemoveNodes(xmlRequest.SelectNodes("/x3webadmin/request/data/solutions/solution/doc"));

                //Print server nodes management
                RemoveNodes(xmlRequest.SelectNodes("/x3webadmin/request/data/solutions/solution/printserver"));

                // Get Solution to unpublish
                XmlNode solUnpub = (XmlNode)listView1.SelectedItems[0].Tag;

                // The console solution with the same id is passed to the configurator and can be
                // null when the id is not known locally.
                IAdxSolution currentSol = (IAdxSolution)ModuleCtrl.getSolutionListDelegate()[solUnpub.Attributes["id"].InnerText];

                // The request is built before this question; answering No discards it, apart from
                // logins already written into row nodes.
                if (MessageBox.Show(_txtHelper.GetText("msgUnpubAsk") + _txtHelper.GetText("motYes") + " / " + _txtHelper.GetText("motNo") + " ?", _txtHelper.GetText("titUnpubSol"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Progress Form
                    AdxFrmProgress frmProgress = new AdxFrmProgress(new WebConfigurator(_xmlWebServer,
                                                                                        "delx3world",
                                                                                        xmlRequest,
                                                                                        currentSol,
                                                                                        _webCtrl,
                                                                                        _cfgConfig),
                                                                                        _cfgConfig
                                                                                       );
                    frmProgress.FormTitle = _txtHelper.GetText("tipApplyPublish");
                    frmProgress.ShowDialog();
                    if (_traceHelper != Config.GLOBALTRACE)
                    {
                        _traceHelper.Info("------------------------------------------------------------------" + "\r\n" + frmProgress.StrTrace);
                    }


                    // Remove Web Config Xml Temp File 
                    if (_xmlWebServer.DocumentElement.SelectSingleNode("./getx3world") != null)
                    {
                        _xmlWebServer.DocumentElement.RemoveChild(_xmlWebServer.DocumentElement.SelectSingleNode("./getx3world"));
                    }

                    // Set new config document to GUI
                    _webScopePane.LoadWebServer(_xmlWebServer);

                    // Refresh Screen
                    Refresh_ButtonClick(null, null);
                }
            }
        }

        /// <summary>
        /// ItemCheckChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void ItemCheckChanged(object sender, ItemCheckEventArgs e)
        {
            if (bItemCheckOk)
            {
                // The item's Tag is a dossier node inside the row's solution node, so the new
                // coche value reaches the next request built from listView1.
                XmlNode nodeFolder = (XmlNode)listViewFolders.Items[e.Index].Tag;
                HasBeenModified = true;
                nodeFolder.Attributes["coche"].InnerText = (e.NewValue == CheckState.Checked) ? "yes" : "no";
            }
        }

		#region Combo Click Event
        /// <summary>
        /// CbPrintServer_selectindexchanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void CbPrintServer_selectindexchanged(object sender, EventArgs e)
        {
            SelectIndexChanged(cbPrintServers);
        }

        /// <summary>
        /// CbDocumentationServer_selectindexchanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
		protected void CbDocumentationServer_selectindexchanged(object sender, EventArgs e)
		{
			SelectIndexChanged(cbDocumentationServers);
		}
		
        /// <summary>
        /// SelectIndexChanged
        /// </summary>
        /// <param name="comboBox">comboBox</param>
        private static void SelectIndexChanged(ComboBox comboBox)
		{
			// Every option node is set to "no" first, then the chosen one to "yes", so at most one
			// node per combo stays marked; nodes without a selected attribute are left untouched.
			foreach (object objOpt in comboBox.Items)
			{
				XmlNode nodeParam = (XmlNode)((OptionItem)objOpt).ObjValue;
				if (nodeParam.Attributes["selected"] != null)
				{
					nodeParam.Attributes["selected"].InnerText = "no";
				}
			}
			XmlNode nodeSelected = (XmlNode)((OptionItem)comboBox.Items[comboBox.SelectedIndex]).ObjValue;
			if (nodeSelected.Attributes["selected"] != null)
			{
				nodeSelected.Attributes["selected"].InnerText = "yes";
			}
		}
		#endregion

        /// <summary>
        /// Listview3_itemactivate
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected virtual void Listview3_itemactivate(Object sender, EventArgs e)
        {
            if (listViewListServers.SelectedItems != null && listViewListServers.SelectedItems.Count > 0)
            {
                // The dialog starts from the row's host, port and user, with an empty password.
                XmlNode nodeBeingEdited = (XmlNode)listViewListServers.SelectedItems[0].Tag;

                IServer srv = ServerProvider.GetServer(listViewListServers.SelectedItems[0].SubItems[0].Text, _cfgConfig);

                srv.SetUser(listViewListServers.SelectedItems[0].SubItems[2].Text);
                srv.SetPwd("");
                srv.SetPort(listViewListServers.SelectedItems[0].SubItems[1].Text);

                // On OK the login is written into the connexion node and into the row; a cancel
                // changes nothing.
                if (_webCtrl.LoadServer(srv, false, _txtHelper.GetText("titWebLogin"), _txtHelper.GetText("lblWebLogin"), _cfgConfig))
                {
                    // BUSINESS LOGIC
                    nodeBeingEdited.Attributes["user"].InnerText = srv.GetUser();
                    nodeBeingEdited.Attributes["pass"].InnerText = srv.GetPwd();

                    // GRAPHICS
                    listViewListServers.SelectedItems[0].SubItems[2].Text = srv.GetUser();
                    // Unlike LoadServerTrt, the password column then shows the value returned by
                    // GetPwd instead of asterisks.
                    listViewListServers.SelectedItems[0].SubItems[3].Text = srv.GetPwd();

                    HasBeenModified = true;
                }
            }
        }

        /// <summary>
        /// Listview4_itemactivate
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected virtual void Listview4_itemactivate(Object sender, EventArgs e)
        {
            if (listView4.SelectedItems != null && listView4.SelectedItems.Count > 0)
            {
                // Rows are told apart by the attribute name in column 1; each editable attribute
                // gets its own label, help text and datatype.
                if (listView4.SelectedItems[0].SubItems[1].Text == "hostnamepublic")
                {
                    XmlAttribute attrCur = (XmlAttribute)listView4.SelectedItems[0].Tag;

                    string strLabel = _txtHelper.GetText("lblhostnamepublic");
                    string strInfos = _txtHelper.GetText("ckbhostnamepublic");

                    // Get ready to display the message with its next default value
                    XmlDocument xmlParam = new XmlDocument();
                    // The attribute's current text is used as both the current and the initial
                    // value offered in the dialog.
                    xmlParam.LoadXml("<param id=\"hostnamepublic\"><label></label><info></info><value_current>" + attrCur.InnerText + "</value_current><value_init>" + attrCur.InnerText + "</value_init></param>");

                    // The label and info elements are named after the configured resource language
                    // in lower case, so a language value FR gives an element named fr.
                    XmlNode nodeLabel = xmlParam.CreateElement(_cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
                    nodeLabel.InnerText = strLabel;
                    xmlParam.SelectSingleNode("/param/label").AppendChild(nodeLabel);

                    XmlNode nodeInfos = xmlParam.CreateElement(_cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
                    nodeInfos.InnerText = strInfos;
                    xmlParam.SelectSingleNode("/param/info").AppendChild(nodeInfos);

                    XmlDocument xmlDataType = new XmlDocument();
                    // Host names are edited with the datatype given here, and on OK the new text
                    // goes into the attribute and the row.
                    xmlDataType.LoadXml("<datatype id=\"server\"><type>A</type><format>K:250X</format></datatype>");

                    EditValueForm evfForm = new EditValueForm(xmlParam.DocumentElement, xmlDataType.DocumentElement, "hostnamepublic", _cfgConfig);

                    DialogResult res = evfForm.ShowDialog();

                    if (res == DialogResult.OK)
                    {
                        attrCur.InnerText = evfForm.StrValue;

                        listView4.SelectedItems[0].SubItems[2].Text = attrCur.InnerText;

                        HasBeenModified = true;
                    }
                }
                else if (listView4.SelectedItems[0].SubItems[1].Text == "portpublicof")
                {
                    XmlAttribute attrCur = (XmlAttribute)listView4.SelectedItems[0].Tag;

                    string strLabel = _txtHelper.GetText("lblportpublicof");
                    string strInfos = _txtHelper.GetText("ckbportpublicof");

                    // Get ready to display the message with its next default value
                    XmlDocument xmlParam = new XmlDocument();
                    xmlParam.LoadXml("<param id=\"portpublicof\"><label></label><info></info><value_current>" + attrCur.InnerText + "</value_current><value_init>" + attrCur.InnerText + "</value_init></param>");

                    XmlNode nodeLabel = xmlParam.CreateElement(_cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
                    nodeLabel.InnerText = strLabel;
                    xmlParam.SelectSingleNode("/param/label").AppendChild(nodeLabel);

                    XmlNode nodeInfos = xmlParam.CreateElement(_cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
                    nodeInfos.InnerText = strInfos;
                    xmlParam.SelectSingleNode("/param/info").AppendChild(nodeInfos);

                    XmlDocument xmlDataType = new XmlDocument();
                    // The public port is limited by the min and max elements to values from 1024
                    // to 65535.
                    xmlDataType.LoadXml("<datatype id=\"portnumber\"><type>L</type><min>1024</min><max>65535</max><format>N:6#</format><like>[0-9]</like></datatype>");

                    EditValueForm evfForm = new EditValueForm(xmlParam.DocumentElement, xmlDataType.DocumentElement, "portpublicof", _cfgConfig);

                    DialogResult res = evfForm.ShowDialog();

                    if (res == DialogResult.OK)
                    {
                        attrCur.InnerText = evfForm.StrValue;

                        listView4.SelectedItems[0].SubItems[2].Text = attrCur.InnerText;

                        HasBeenModified = true;
                    }
                }
                else
                {
                    // Any other http attribute is fixed; the user only gets a message.
                    MessageBox.Show(_txtHelper.GetText("msgLockedParam"));
                }
            }
        }

        /// <summary>
        /// HelpWeb
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void HelpWeb(Object sender, EventArgs e)
        {
            // Opens the web server topic of the module's help file; when the help resource is null
            // nothing happens.
            HelpObject help = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, ModuleWebServer.CST_HELP_FILE, _cfgConfig);
            if (help != null)
                help.ShowHelpTopic(new Button(), "CONSOLE/SRVWEB.htm");
        }

		/// <summary>
		/// Combo entry pairing the display text with its XML node. ToString returns StrText, so the
		/// combo shows that text, and SelectIndexChanged reads the node back from ObjValue.
		/// </summary>
		public class OptionItem
		{
            public OptionItem(string pstrText, object pobjValue)
            {
                StrText = pstrText;
                ObjValue = pobjValue;
            }
            public string StrText { get; set; }
            public object ObjValue { get; set; }

            public override string ToString()
            {
                return (this.StrText);
            }
        }
    }
}
