/*
 * Shows the solutions published on a Java web server and lets the user change which folders,
 * connection credentials and public HTTP host and port are published, then sends the whole set
 * back. Load resets the panel and checks that the module component is active. Launch connects and
 * reads the getx3world reply, from the cached child of the shared module XML when present, then
 * fills the top list with one row per solution, each row's Tag holding that solution's XmlNode.
 * Selecting a row fills the three tab lists from that node, and edits write straight into it. Add,
 * publish and withdraw copy every row's node into a setx3world request, strip unticked folders,
 * encrypt users, run it through a progress dialog, drop the cache and refresh.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.JavaServer.Configurators;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.ModulesCommons.Forms;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using log4net;

namespace BeldeLix.Console.JavaServer.ResultPanes
{
  /// <summary>
  /// Panel with a solution list docked on top, a splitter, and a tab control below it whose folder,
  /// connection and HTTP attribute lists only show and edit the currently selected solution.
  /// </summary>
  internal class JavaServerFoldersPanel : JavaServerPanelBase
  {
    /// <summary>
    /// Shared logger; the debug entry in the constructor and the info entries in Launch and
    /// ButtonPublish_Click are written only when those levels are enabled.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private Label label4;
    private ColumnHeader columnHeader9;
    private ColumnHeader columnHeader8;
    private ColumnHeader columnHeader7;
    /// <summary>
    /// HTTP attribute list: one row per attribute of the solution's http element, with Tag holding
    /// the XmlAttribute itself; only hostnamepublic and portpublicof can be edited.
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
    /// Connection list: one row per connexion element (host, port, user, pass), with Tag holding
    /// that element; activating a row prompts for new credentials.
    /// </summary>
    private ListView listView3;
    private Panel panel5;
    private Panel panel4;
    /// <summary>
    /// Folder checklist: one item per dossier element, with Tag holding that element; the check
    /// state mirrors its coche attribute.
    /// </summary>
    private ListView listView2;
    private Panel panel3;
    /// <summary>
    /// Top list of published solutions; each row's Tag is the solution XmlNode that the detail
    /// lists edit and the send handlers copy into requests.
    /// </summary>
    private ListView listView1;
    private Splitter splitter1;
    private IContainer components;
    /// <summary>
    /// Images shared by all lists and tabs; the constructor fixes indexes 0 to 12, and
    /// BuildListViewItem appends one product icon for each editable or red row it builds.
    /// </summary>
    private ImageList imageList1;
    /// <summary>
    /// When false, ItemCheckChanged ignores check events; it is set false while the folder list is
    /// rebuilt and back to true afterwards.
    /// </summary>
    private bool bItemCheckOk = true;
    private TabPage tabOdbc;
    private TabPage tabAdxSrv;
    private TabPage tabDossiers;
    private TabControl tabControl1;

    /// <summary>
    /// Reports PUBLICATIONS as the screen type of this panel.
    /// </summary>
    protected override JavaServerScreenType ScreenType => JavaServerScreenType.PUBLICATIONS;

    /// <summary>
    /// Takes the module, its XML and the configuration, which go to the base class. It builds the
    /// controls, puts localized texts on the headers, tabs and info label, and loads the fixed
    /// icons.
    /// </summary>
    public JavaServerFoldersPanel(
      ModuleJavaServer pmodJavaServer,
      XmlDocument pxmlJavaServer,
      Config pConfig)
      : base(pmodJavaServer, pxmlJavaServer, pConfig)
    {
      if (JavaServerFoldersPanel.log.IsDebugEnabled)
        JavaServerFoldersPanel.log.Debug(MethodBase.GetCurrentMethod().Name + ": " + "[pmodJavaServer=\"" + pmodJavaServer + "\",pxmlJavaServer=\"" + pxmlJavaServer + "\",pConfig=\"" + pConfig + "\"]");
      // Must run first, because every control assigned below is created there.
      this.InitializeComponent();
      this.labelMainTitle.Text = this._txtHelper.GetText("tbcPublications");
      // Sets the header title and the 32-pixel header icon from the text helper and the resources.
      this.icoSol.Image = ((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "pub32.ico", this._cfgConfig)).ToBitmap();
      this.column1.Text = this._txtHelper.GetText("hdrIdSolution");
      this.column2.Text = this._txtHelper.GetText("hdrLabelSolution");
      this.column3.Text = this._txtHelper.GetText("hdrPublishFolders");
      this.column4.Text = this._txtHelper.GetText("hdrLocked");
      this.columnHeader1.Text = this._txtHelper.GetText("hdrNameLocal");
      this.columnHeader2.Text = this._txtHelper.GetText("hdrPortLocal");
      this.columnHeader3.Text = this._txtHelper.GetText("hdrNamePublic");
      this.columnHeader4.Text = this._txtHelper.GetText("hdrPortPublic");
      this.columnHeader5.Text = this._txtHelper.GetText("hdrUser");
      this.columnHeader6.Text = this._txtHelper.GetText("hdrPwd");
      this.columnHeader7.Text = this._txtHelper.GetText("hdrAttributes");
      this.columnHeader8.Text = this._txtHelper.GetText("hdrId");
      this.columnHeader9.Text = this._txtHelper.GetText("hdrValue");
      this.tabDossiers.Text = this._txtHelper.GetText("tbcPubFolders");
      this.tabAdxSrv.Text = this._txtHelper.GetText("tbcSrvSolution");
      this.tabOdbc.Text = this._txtHelper.GetText("tbcSrvPubWeb");
      this.label4.Text = this._txtHelper.GetText("lblPublishInfo");
      // The order of these Add calls fixes the indexes used elsewhere: appliverrou16 is 0 (locked
      // rows), fld16 is 1 and hfld16 is 2 (folders), main16, runtime16 and test16 are 3 to 5
      // (connections), and verrou16 is 12 (read-only HTTP attributes).
      this.imageList1.Images.Add((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "appliverrou16.ico", this._cfgConfig));
      this.imageList1.Images.Add((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "fld16.ico", this._cfgConfig));
      this.imageList1.Images.Add((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "hfld16.ico", this._cfgConfig));
      this.imageList1.Images.Add((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "main16.ico", this._cfgConfig));
      this.imageList1.Images.Add((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "runtime16.ico", this._cfgConfig));
      this.imageList1.Images.Add((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "test16.ico", this._cfgConfig));
      this.imageList1.Images.Add((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "lstfld16.ico", this._cfgConfig));
      this.imageList1.Images.Add((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "2servers16.ico", this._cfgConfig));
      this.imageList1.Images.Add((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "odbc16.ico", this._cfgConfig));
      this.imageList1.Images.Add((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "pub16.ico", this._cfgConfig));
      this.imageList1.Images.Add((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "report16.ico", this._cfgConfig));
      this.imageList1.Images.Add((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "doc16.ico", this._cfgConfig));
      this.imageList1.Images.Add((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "verrou16.ico", this._cfgConfig));
      // Tab icons use lstfld16, 2servers16 and pub16 through the indexes above.
      this.tabDossiers.ImageIndex = 6;
      this.tabAdxSrv.ImageIndex = 7;
      this.tabOdbc.ImageIndex = 9;
      // The detail tabs and lists stay disabled until ShowSelectedSol enables them for an editable
      // row.
      this.tabDossiers.Enabled = false;
      this.tabAdxSrv.Enabled = false;
      this.tabOdbc.Enabled = false;
      this.listView2.Enabled = false;
      this.listView3.Enabled = false;
      this.listView4.Enabled = false;
    }

    /// <summary>
    /// Builds the controls only; no texts, icons or base data are set, so the image indexes the
    /// other methods rely on stay empty.
    /// </summary>
    public JavaServerFoldersPanel() => this.InitializeComponent();

    /// <summary>
    /// Creates and lays out the controls. panelMain gets the tab control, the splitter and the
    /// solution list in that order; WinForms docks the last added control first, so the list sits
    /// on top, the splitter under it, and the tab control fills the rest. The folder list uses
    /// check boxes in List view, and the other lists use Details view with grid lines. The
    /// selection, check and activation events are wired here to the handlers below.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = (IContainer) new Container();
      this.listView1 = new ListView();
      this.column1 = new ColumnHeader();
      this.column2 = new ColumnHeader();
      this.column3 = new ColumnHeader();
      this.column4 = new ColumnHeader();
      this.imageList1 = new ImageList(this.components);
      this.splitter1 = new Splitter();
      this.tabControl1 = new TabControl();
      this.tabDossiers = new TabPage();
      this.panel3 = new Panel();
      this.listView2 = new ListView();
      this.panel4 = new Panel();
      this.label4 = new Label();
      this.tabAdxSrv = new TabPage();
      this.panel5 = new Panel();
      this.listView3 = new ListView();
      this.columnHeader1 = new ColumnHeader();
      this.columnHeader2 = new ColumnHeader();
      this.columnHeader3 = new ColumnHeader();
      this.columnHeader4 = new ColumnHeader();
      this.columnHeader5 = new ColumnHeader();
      this.columnHeader6 = new ColumnHeader();
      this.tabOdbc = new TabPage();
      this.panel6 = new Panel();
      this.listView4 = new ListView();
      this.columnHeader7 = new ColumnHeader();
      this.columnHeader8 = new ColumnHeader();
      this.columnHeader9 = new ColumnHeader();
      this.panel1.SuspendLayout();
      this.panelMain.SuspendLayout();
      this.tabControl1.SuspendLayout();
      this.tabDossiers.SuspendLayout();
      this.panel3.SuspendLayout();
      this.panel4.SuspendLayout();
      this.tabAdxSrv.SuspendLayout();
      this.panel5.SuspendLayout();
      this.tabOdbc.SuspendLayout();
      this.panel6.SuspendLayout();
      this.SuspendLayout();
      this.panelMain.Controls.Add((Control) this.tabControl1);
      this.panelMain.Controls.Add((Control) this.splitter1);
      this.panelMain.Controls.Add((Control) this.listView1);
      this.listView1.Columns.AddRange(new ColumnHeader[4]
      {
        this.column1,
        this.column2,
        this.column3,
        this.column4
      });
      this.listView1.Dock = DockStyle.Top;
      this.listView1.FullRowSelect = true;
      this.listView1.GridLines = true;
      this.listView1.HideSelection = false;
      this.listView1.Location = new Point(3, 3);
      this.listView1.MultiSelect = false;
      this.listView1.Name = "listView1";
      this.listView1.Size = new Size(574, 193);
      this.listView1.SmallImageList = this.imageList1;
      this.listView1.TabIndex = 0;
      this.listView1.View = View.Details;
      this.listView1.SelectedIndexChanged += new EventHandler(this.ListView1SelectedIndexChanged);
      this.column1.Width = 158;
      this.column2.Width = 187;
      this.column3.Width = 168;
      this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
      this.imageList1.ImageSize = new Size(16, 16);
      this.imageList1.TransparentColor = Color.Transparent;
      this.splitter1.Dock = DockStyle.Top;
      this.splitter1.Location = new Point(3, 196);
      this.splitter1.Name = "splitter1";
      this.splitter1.Size = new Size(574, 3);
      this.splitter1.TabIndex = 1;
      this.splitter1.TabStop = false;
      this.tabControl1.Controls.Add((Control) this.tabDossiers);
      this.tabControl1.Controls.Add((Control) this.tabAdxSrv);
      this.tabControl1.Controls.Add((Control) this.tabOdbc);
      this.tabControl1.Dock = DockStyle.Fill;
      this.tabControl1.ImageList = this.imageList1;
      this.tabControl1.Location = new Point(3, 199);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new Size(574, 230);
      this.tabControl1.TabIndex = 2;
      this.tabDossiers.Controls.Add((Control) this.panel3);
      this.tabDossiers.Location = new Point(4, 23);
      this.tabDossiers.Name = "tabDossiers";
      this.tabDossiers.Size = new Size(566, 203);
      this.tabDossiers.TabIndex = 0;
      this.tabDossiers.Text = "tabPage1";
      this.panel3.Controls.Add((Control) this.listView2);
      this.panel3.Controls.Add((Control) this.panel4);
      this.panel3.Dock = DockStyle.Fill;
      this.panel3.Location = new Point(0, 0);
      this.panel3.Name = "panel3";
      this.panel3.Size = new Size(566, 203);
      this.panel3.TabIndex = 0;
      this.listView2.CheckBoxes = true;
      this.listView2.Dock = DockStyle.Fill;
      this.listView2.FullRowSelect = true;
      this.listView2.Location = new Point(0, 0);
      this.listView2.MultiSelect = false;
      this.listView2.Name = "listView2";
      this.listView2.Size = new Size(566, 155);
      this.listView2.SmallImageList = this.imageList1;
      this.listView2.TabIndex = 1;
      this.listView2.ItemCheck += new ItemCheckEventHandler(this.ItemCheckChanged);
      this.listView2.View = View.List;
      this.panel4.Controls.Add((Control) this.label4);
      this.panel4.Dock = DockStyle.Bottom;
      this.panel4.Location = new Point(0, 155);
      this.panel4.Name = "panel4";
      this.panel4.Size = new Size(566, 48);
      this.panel4.TabIndex = 0;
      this.label4.Location = new Point(9, 9);
      this.label4.Name = "label4";
      this.label4.FlatStyle = FlatStyle.System;
      this.label4.Size = new Size(554, 29);
      this.label4.TabIndex = 0;
      this.label4.Text = "label4";
      this.tabAdxSrv.Controls.Add((Control) this.panel5);
      this.tabAdxSrv.Location = new Point(4, 23);
      this.tabAdxSrv.Name = "tabAdxSrv";
      this.tabAdxSrv.Size = new Size(566, 203);
      this.tabAdxSrv.TabIndex = 1;
      this.tabAdxSrv.Text = "tabPage2";
      this.panel5.Controls.Add((Control) this.listView3);
      this.panel5.Dock = DockStyle.Fill;
      this.panel5.Location = new Point(0, 0);
      this.panel5.Name = "panel5";
      this.panel5.Size = new Size(566, 203);
      this.panel5.TabIndex = 0;
      this.listView3.Columns.AddRange(new ColumnHeader[4]
      {
        this.columnHeader1,
        this.columnHeader2,
        this.columnHeader5,
        this.columnHeader6
      });
      this.listView3.Dock = DockStyle.Fill;
      this.listView3.FullRowSelect = true;
      this.listView3.GridLines = true;
      this.listView3.Location = new Point(0, 0);
      this.listView3.MultiSelect = false;
      this.listView3.Name = "listView3";
      this.listView3.Size = new Size(566, 203);
      this.listView3.SmallImageList = this.imageList1;
      this.listView3.ItemActivate += new EventHandler(this.ListviewItemactivate);
      this.listView3.TabIndex = 0;
      this.listView3.View = View.Details;
      this.columnHeader1.Width = 148;
      this.columnHeader3.Width = 131;
      this.columnHeader5.Width = 145;
      this.columnHeader6.Width = 174;
      this.tabOdbc.Controls.Add((Control) this.panel6);
      this.tabOdbc.Location = new Point(4, 23);
      this.tabOdbc.Name = "tabOdbc";
      this.tabOdbc.Size = new Size(566, 203);
      this.tabOdbc.TabIndex = 2;
      this.tabOdbc.Text = "tabPage3";
      this.panel6.Controls.Add((Control) this.listView4);
      this.panel6.Dock = DockStyle.Fill;
      this.panel6.Location = new Point(0, 0);
      this.panel6.Name = "panel6";
      this.panel6.Size = new Size(566, 203);
      this.panel6.TabIndex = 0;
      this.listView4.Columns.AddRange(new ColumnHeader[3]
      {
        this.columnHeader7,
        this.columnHeader8,
        this.columnHeader9
      });
      this.listView4.Dock = DockStyle.Fill;
      this.listView4.FullRowSelect = true;
      this.listView4.GridLines = true;
      this.listView4.Location = new Point(0, 0);
      this.listView4.MultiSelect = false;
      this.listView4.Name = "listView4";
      this.listView4.Size = new Size(566, 203);
      this.listView4.TabIndex = 0;
      this.listView4.SmallImageList = this.imageList1;
      this.listView4.ItemActivate += new EventHandler(this.listview4_itemactivate);
      this.listView4.View = View.Details;
      this.columnHeader7.Width = 182;
      this.columnHeader8.Width = 95;
      this.columnHeader9.Width = 467;
      this.Name = nameof (JavaServerFoldersPanel);
      this.panel1.ResumeLayout(false);
      this.panelMain.ResumeLayout(false);
      this.tabControl1.ResumeLayout(false);
      this.tabDossiers.ResumeLayout(false);
      this.panel3.ResumeLayout(false);
      this.panel4.ResumeLayout(false);
      this.tabAdxSrv.ResumeLayout(false);
      this.panel5.ResumeLayout(false);
      this.tabOdbc.ResumeLayout(false);
      this.panel6.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Builds the six action menu entries: add, withdraw and publish wired through their Clicked
    /// events, then a separator, then refresh and help passed as constructor handlers. The toolbar
    /// built by ContructActionToolBar uses the same handlers, so the menu and toolbar trigger the
    /// same work.
    /// </summary>
    protected override void ConstructActionMenu()
    {
      CMenuEntry addEntry = new CMenuEntry(this._txtHelper.GetText("tipAddPublish"), (System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "applinew16.ico", this._cfgConfig));
      addEntry.Clicked += new EventHandler(this.ButtonAdd_Click);
      CMenuEntry delEntry = new CMenuEntry(this._txtHelper.GetText("tipDelPublish"), (System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "applidel16.ico", this._cfgConfig));
      delEntry.Clicked += new EventHandler(this.ButtonDel_Click);
      CMenuEntry publishEntry = new CMenuEntry(this._txtHelper.GetText("tipApplyPublish"), (System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "pub16.ico", this._cfgConfig));
      publishEntry.Clicked += new EventHandler(this.ButtonPublish_Click);
      CMenuEntry separator = new CMenuEntry();
      separator.Separator = true;
      CMenuEntry helpEntry = new CMenuEntry(this._txtHelper.GetText("btnHelp"), (System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", this._cfgConfig), new EventHandler(this.HelpJavaServer));
      CMenuEntry refreshEntry = new CMenuEntry(this._txtHelper.GetText("btnRefresh"), (System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", this._cfgConfig), new EventHandler(this.Refresh_ButtonClick));
      this._actionMenu = new CMenuEntry[6]
      {
        addEntry,
        delEntry,
        publishEntry,
        separator,
        refreshEntry,
        helpEntry
      };
    }

    /// <summary>
    /// Toolbar counterpart of ConstructActionMenu with the same six slots and handlers; each button
    /// also gets its own text and tooltip key, and refresh uses tipRefreshScreen as its tooltip.
    /// </summary>
    protected override void ContructActionToolBar()
    {
      CToolBarButton addButton = new CToolBarButton((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "applinew16.ico", this._cfgConfig));
      addButton.Clicked += new EventHandler(this.ButtonAdd_Click);
      addButton.ToolTipText = this._txtHelper.GetText("tipAddPublish");
      addButton.Text = this._txtHelper.GetText("btnAddPublish");
      CToolBarButton delButton = new CToolBarButton((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "applidel16.ico", this._cfgConfig));
      delButton.Clicked += new EventHandler(this.ButtonDel_Click);
      delButton.ToolTipText = this._txtHelper.GetText("tipDelPublish");
      delButton.Text = this._txtHelper.GetText("btnUnpublish");
      CToolBarButton publishButton = new CToolBarButton((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "pub16.ico", this._cfgConfig));
      publishButton.Clicked += new EventHandler(this.ButtonPublish_Click);
      publishButton.ToolTipText = this._txtHelper.GetText("tipApplyPublish");
      publishButton.Text = this._txtHelper.GetText("btnPublish");
      CToolBarButton separator = new CToolBarButton();
      separator.Separator = true;
      CToolBarButton refreshButton = new CToolBarButton((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", this._cfgConfig), new EventHandler(this.Refresh_ButtonClick));
      refreshButton.Text = this._txtHelper.GetText("btnRefresh");
      refreshButton.ToolTipText = this._txtHelper.GetText("tipRefreshScreen");
      CToolBarButton helpButton = new CToolBarButton((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", this._cfgConfig), new EventHandler(this.HelpJavaServer));
      helpButton.Text = this._txtHelper.GetText("btnHelp");
      helpButton.ToolTipText = this._txtHelper.GetText("tipHelp");
      this._actionToolBar = new CToolBarButton[6]
      {
        addButton,
        delButton,
        publishButton,
        separator,
        refreshButton,
        helpButton
      };
    }

    /// <summary>
    /// Resets the panel before data is read: all four lists are cleared, the detail tabs disabled
    /// and the modified flag cleared. It then rebuilds the module component from the module XML.
    /// When its status is not ACTIVE it shows a message and returns false; otherwise it returns
    /// whatever base.Load returns. Rows are filled later by Launch, not here.
    /// </summary>
    public override bool Load()
    {
      this.listView1.Items.Clear();
      this.listView2.Items.Clear();
      this.listView3.Items.Clear();
      this.listView4.Items.Clear();
      this.tabDossiers.Enabled = false;
      this.tabAdxSrv.Enabled = false;
      this.tabOdbc.Enabled = false;
      this.listView2.Enabled = false;
      this.listView3.Enabled = false;
      this.listView4.Enabled = false;
      this.HasBeenModified = false;
      XmlDocument xmlJavaserver = new XmlDocument();
      // FromXml takes a document, so the module element is copied into a document of its own;
      // without a module child, SelectSingleNode returns null and this line throws.
      xmlJavaserver.LoadXml(this._xmlJavaServer.DocumentElement.SelectSingleNode("./module").OuterXml);
      if (CAdxComponentFactory.GetAdxComponentFromType("JAVASERVER", true, this._cfgConfig).FromXml(xmlJavaserver).Status != CAdxComponentStatus.ACTIVE)
      {
        // base.Load still runs on the inactive path, but its result is ignored and false is
        // returned.
        base.Load();
        MessageBox.Show(this._txtHelper.GetText("msgJavaServerNeedConfig"), this._txtHelper.GetText("msgLoadJavaServerPubs"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return false;
      }
      return base.Load();
    }

    /// <summary>
    /// Fetches the published solutions and fills listView1. It stops silently when LoadServer
    /// returns false and shows an error when the connection reply differs from CST_RESPONSE_OK.
    /// Otherwise it reads the getx3world reply, cached or fresh, and turns each solution node into
    /// an editable, red or locked row.
    /// </summary>
    public override void Launch()
    {
      if (JavaServerFoldersPanel.log.IsInfoEnabled)
        JavaServerFoldersPanel.log.Info(MethodBase.GetCurrentMethod().Name);
      // The servername child of the module XML names the host; without it this line throws.
      IServer server = ServerProvider.GetServer(this._xmlJavaServer.DocumentElement.SelectSingleNode("./servername").InnerText, this._cfgConfig);
      if (!this._javaserverCtrl.LoadServer(server, this._cfgConfig))
        return;
      ISadFsq sadFsq = ClientBuilder.NewSadfsq(server, this._cfgConfig);
      // Connect reports failure through its returned string, which is compared with the server's
      // OK constant.
      string response = sadFsq.Connect();
      if (response != AdxServer.CST_RESPONSE_OK)
      {
        this._javaserverScopePane.Console.SetStatusText(this._txtHelper.GetText("errConnectEchec"));
        MessageBox.Show(this._txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + response, this._txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      else
      {
        // A progress alert stays open while the rows are built and is closed once the reply has
        // been handled.
        this._javaserverScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, this._txtHelper.GetText("msgRecupPub"));
        XmlDocument document;
        // A cached "getx3world" child is reused instead of asking the server again; the add,
        // publish and withdraw handlers remove it so the next refresh reloads from the server.
        if (this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world") != null)
        {
          document = new XmlDocument();
          document.AppendChild(document.ImportNode(this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world/x3webadmin"), true));
          // Forces the success path when the cached reply is used, since no request was made.
          response = "OK";
        }
        else
          response = this._javaserverCtrl.AdxAdminRequest(this._xmlJavaServer, sadFsq, this._javaserverCtrl.GetXmlRequest(this._xmlJavaServer, "getx3world"), out document);
        if (response == "OK")
        {
          // Stores the reply as the cache only when none was there, so the cache is filled once
          // per refresh cycle.
          if (this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world") == null)
          {
            XmlNode node = this._xmlJavaServer.CreateElement("getx3world");
            node.AppendChild(this._xmlJavaServer.ImportNode(document.DocumentElement, true));
            this._xmlJavaServer.DocumentElement.AppendChild(node);
          }
          // Each solution element under reply/data/solutions gives one row, in reply order; when
          // nothing matches, listView1 stays empty and no message is shown.
          XmlNodeList xmlNodeList = document.SelectNodes("/x3webadmin/reply/data/solutions/solution");
          // The console's own solution list, used to decide whether a published solution belongs
          // to this host.
          CAdxSolutionList solList = ModuleCtrl.getSolutionListDelegate();
          if (xmlNodeList.Count > 0)
          {
            foreach (XmlNode xmlNode in xmlNodeList)
            {
              // Every solution element must carry an id attribute; without one this line throws
              // out of Launch.
              string solutionId = xmlNode.Attributes["id"].InnerText;
              string strHostName;
              try
              {
                // Looks for the connection flagged applisrv='yes'; when that node or its host is
                // absent the lookup throws and the fallback reads a "servername" child instead.
                strHostName = Server.GetFullHostName(xmlNode.SelectSingleNode("./connexions/connexion[@applisrv='yes']/host").Attributes["id"].InnerText, this._cfgConfig);
              }
              catch (Exception)
              {
                this._traceHelper.Warning("Java server x3world migration detected !");
                strHostName = Server.GetFullHostName(xmlNode.SelectSingleNode("./servername").InnerText, this._cfgConfig);
              }
              string localServer = "";
              string lockedNo = this._txtHelper.GetText("motNo");
              this._javaserverScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, this._txtHelper.GetText("msgRecupPub"));
              if (solList.Contains(solutionId))
                localServer = ((IAdxSolution) solList[solutionId]).Server;
              ListViewItem lvi;
              // A solution is editable only when the console's registered server for that id
              // equals the host of the published application connection; an unknown id leaves localServer
              // empty and falls to the locked branch.
              if (localServer == strHostName)
              {
                lvi = this.BuildListViewItem(document, solList, xmlNode, solutionId, lockedNo);
              }
              else
              {
                XmlNodeList lstNodeFolders = xmlNode.SelectNodes("./dossiers/dossier");
                string strFolders = JavaServerFoldersPanel.AddCheckboxes(document, "", lstNodeFolders);
                string lockedYes = this._txtHelper.GetText("motYes");
                // Locked row: image 0 (the lock icon), empty label and "yes" in the locked column;
                // ButtonDel_Click refuses to withdraw rows whose locked text is not "no".
                lvi = new ListViewItem(new string[4]
                {
                  solutionId,
                  "",
                  strFolders,
                  lockedYes
                }, 0);
                // Tag holds the raw node from the reply, with every folder marked coche="yes" by
                // AddCheckboxes, so a later publish keeps all of its folders.
                lvi.ForeColor = SystemColors.GrayText;
                lvi.Tag = xmlNode;
              }
              // The row is appended in every case; its image index (0 for locked) later decides
              // whether ShowSelectedSol unlocks editing and whether the send handlers prompt for
              // credentials.
              this.listView1.Items.Add(lvi);
            }
          }
        }
        else
        {
          this._javaserverScopePane.Console.FastDialog.CloseAlert();
          MessageBox.Show(this._txtHelper.GetText("errLoadPubs") + Config.LocalPlatformBr + response, this._txtHelper.GetText("errCommandLaunch"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        this._javaserverScopePane.Console.FastDialog.CloseAlert();
        // Closes the connection opened above on both the success path and the failed-request path.
        sadFsq.Close();
      }
    }

    /// <summary>
    /// Builds an editable row by merging the published node into a fresh solution node from the
    /// console's own description, so folders not yet published still appear, unchecked.
    /// </summary>
    private ListViewItem BuildListViewItem(
      XmlDocument xmlReply,
      CAdxSolutionList adxConsoleSolList,
      XmlNode nodePublishedSolution,
      string solutionId,
      string strLocked)
    {
      ListViewItem lvi;
      string strFolders = string.Empty;
      try
      {
        // Any exception from here until the row is built, such as a failed lookup, a missing
        // attribute or a null from CreateNewNodeSolution2, sends control to the red fallback row.
        IAdxSolution solution = (IAdxSolution) adxConsoleSolList[nodePublishedSolution.Attributes["id"].InnerText];
        // Builds a fresh /solution document from the console's description. The code below expects
        // its dossier elements to carry a coche attribute and its connexion elements host, user
        // and pass, and otherwise throws into the fallback.
        XmlDocument xmlToCompare = this._javaserverCtrl.CreateNewNodeSolution2(this._xmlJavaServer, solution);
        // Converted to an exception so the catch below builds the red fallback row from the
        // published node alone.
        if (xmlToCompare == null)
          throw new ApplicationException();
        // Ticks each published folder that the console also knows. Example: published A and C,
        // console folders A, B and C: A and C get coche="yes", B keeps the value from the fresh
        // node, and strFolders becomes " A C".
        foreach (XmlNode xmlNode in nodePublishedSolution.SelectNodes("./dossiers/dossier"))
        {
          // A published folder unknown to the console's solution is dropped from the merged node
          // and from the folder text.
          if (xmlToCompare.SelectSingleNode("/solution/dossiers/dossier[@id='" + xmlNode.Attributes["id"].InnerText + "']") != null)
          {
            xmlToCompare.SelectSingleNode("/solution/dossiers/dossier[@id='" + xmlNode.Attributes["id"].InnerText + "']").Attributes["coche"].InnerText = "yes";
            strFolders = strFolders + " " + xmlNode.Attributes["id"].InnerText;
          }
        }
        foreach (XmlNode publishedConnection in nodePublishedSolution.SelectNodes("./connexions/connexion"))
        {
          // Connections are matched first by id, then by host, before any credentials are copied.
          string connectionId = publishedConnection.Attributes["id"].InnerText;
          foreach (XmlNode consoleConnection in xmlToCompare.SelectNodes("/solution/connexions/connexion[@id='" + connectionId + "']"))
          {
            string consoleHost = consoleConnection.SelectSingleNode("./host").Attributes["id"].InnerText;
            string publishedHost = publishedConnection.SelectSingleNode("./host").Attributes["id"].InnerText;
            // Credentials are copied only when both hosts resolve to the same full name, so a
            // connection id matching on another host keeps the console's values.
            if (Server.GetFullHostName(consoleHost, this._cfgConfig) == Server.GetFullHostName(publishedHost, this._cfgConfig))
            {
              // The user is stored encrypted on the server and is decrypted here; the send paths
              // encrypt every user again before building the request.
              consoleConnection.Attributes["user"].InnerText = AdxServer.DecryptPasswd(publishedConnection.Attributes["user"].InnerText);
              // The password is copied unchanged; only the user goes through DecryptPasswd.
              consoleConnection.Attributes["pass"].InnerText = publishedConnection.Attributes["pass"].InnerText;
            }
          }
        }
        // Every call adds a new image to the shared list, so the list grows with each refresh;
        // indexes below 13 are the fixed icons loaded in the constructor.
        int index = this.imageList1.Images.Add(ModuleCtrl.GetProductIcon(solution.Type, true, this._cfgConfig).ToBitmap(), Color.Transparent);
        lvi = new ListViewItem(new string[4]
        {
          solutionId,
          solution.Label,
          strFolders,
          strLocked
        }, index);
        // The Tag is the root of the merged document, not the reply node, so edits on this row
        // never touch the reply.
        lvi.Tag = xmlToCompare.DocumentElement;
      }
      catch (Exception)
      {
        // In the fallback, the row is built from the reply's own nodes, with every folder ticked
        // by AddCheckboxes.
        XmlNodeList lstNodeFolders = nodePublishedSolution.SelectNodes("./dossiers/dossier");
        strFolders = JavaServerFoldersPanel.AddCheckboxes(xmlReply, strFolders, lstNodeFolders);
        // Needs a product attribute on the published node; an exception here is not caught and
        // leaves BuildListViewItem.
        int index = this.imageList1.Images.Add(ModuleCtrl.GetProductIcon(nodePublishedSolution.Attributes["product"].InnerText, true, this._cfgConfig).ToBitmap(), Color.Transparent);
        lvi = new ListViewItem(new string[4]
        {
          solutionId,
          "",
          strFolders,
          strLocked
        }, index);
        // Red row: the console could not match this published solution, so the row shows the
        // server's data with every folder ticked and no label.
        lvi.BackColor = Color.Red;
        lvi.ForeColor = Color.White;
        // The Tag is the reply node itself. The cached getx3world child holds a separate copy made
        // by ImportNode, so edits on this row do not reach the cache.
        lvi.Tag = nodePublishedSolution;
      }
      return lvi;
    }

    /// <summary>
    /// Appends " id" per folder, so the result starts with a space, for example folders A and B
    /// give " A B". Also adds coche="yes" to each node so all folders stay checked when sent back.
    /// </summary>
    private static string AddCheckboxes(
      XmlDocument xmlReply,
      string strFolders,
      XmlNodeList lstNodeFolders)
    {
      foreach (XmlNode xmlNode in lstNodeFolders)
      {
        strFolders = strFolders + " " + xmlNode.Attributes["id"].InnerText;
        // If the folder already has a coche attribute, Append replaces it, so each node keeps a
        // single coche attribute set to yes.
        XmlAttribute attribute = xmlReply.CreateAttribute("coche");
        attribute.InnerText = "yes";
        xmlNode.Attributes.Append(attribute);
      }
      return strFolders;
    }

    /// <summary>
    /// Fills the three detail lists from the selected row's Tag node and enables them unless the
    /// row is locked. Each detail item keeps its XML node or attribute in Tag, so later checks and
    /// edits change the row's solution node in place.
    /// </summary>
    private void ShowSelectedSol(ListViewItem pItemSelected)
    {
      // Suppresses ItemCheckChanged while rows are rebuilt, so setting Checked from the "coche"
      // attribute does not mark the panel modified or write back into the XML.
      this.bItemCheckOk = false;
      this.CleanControls();
      // The Tag is the merged console node for editable rows, or the reply node for red and locked
      // rows; both have the solution element layout read below.
      XmlNode tag = (XmlNode) pItemSelected.Tag;
      // Image index 0 marks a row built in the grayed "not on this host" branch of Launch; only
      // other rows unlock the three tabs and their lists for editing.
      if (pItemSelected.ImageIndex != 0)
      {
        this.tabDossiers.Enabled = true;
        this.tabAdxSrv.Enabled = true;
        this.tabOdbc.Enabled = true;
        this.listView2.Enabled = true;
        this.listView3.Enabled = true;
        this.listView4.Enabled = true;
      }
      // Every folder node must carry a "coche" attribute; rows built above always add one,
      // otherwise the lookup below throws.
      XmlNodeList xmlNodeList = tag.SelectNodes("./dossiers/dossier");
      ArrayList itemsArrayList = new ArrayList();
      this.listView2.BeginUpdate();
      foreach (XmlNode xmlNode in xmlNodeList)
      {
        // Plain folders use image 1. Example: id "HIST" with archiveof "MAIN" shows as "HIST
        // (MAIN)" with image 2.
        int imgdirIndex = 1;
        string folderLabel = xmlNode.Attributes["id"].InnerText;
        // An archive folder shows its source in brackets and uses the second folder icon.
        if (xmlNode.Attributes["archiveof"] != null)
        {
          imgdirIndex = 2;
          folderLabel = folderLabel + " (" + xmlNode.Attributes["archiveof"].InnerText + ")";
        }
        ListViewItem listViewItem = new ListViewItem(folderLabel, imgdirIndex);
        listViewItem.Tag = xmlNode;
        // Checked is set before the item is added, and bItemCheckOk is false at this point anyway.
        if (xmlNode.Attributes["coche"].InnerText == "yes")
          listViewItem.Checked = true;
        itemsArrayList.Add(listViewItem);
      }
      if (itemsArrayList.Count > 0)
        this.listView2.Items.AddRange((ListViewItem[]) itemsArrayList.ToArray(typeof (ListViewItem)));
      this.listView2.EndUpdate();
      // Port of the application connection; other connections on the same port get icon 4, on
      // other ports icon 5, and the application one keeps icon 3.
      string applicationPort = tag.SelectSingleNode("./connexions/connexion[@applisrv='yes']/port")?.Attributes["id"].InnerText;
      // Each connexion element must have host and port children with id attributes, plus user and
      // pass attributes, or this loop throws; the fourth column shows pass as stored.
      foreach (XmlNode xmlNode in tag.SelectNodes("./connexions/connexion"))
      {
        int imageIndex = 3;
        string host = xmlNode.SelectSingleNode("./host").Attributes["id"].InnerText;
        string port = xmlNode.SelectSingleNode("./port").Attributes["id"].InnerText;
        string user = xmlNode.Attributes["user"].InnerText;
        string pass = xmlNode.Attributes["pass"].InnerText;
        // Example with application port 1801: a connection without applisrv on port 1801 gets 4,
        // and one on 1802 gets 5. Any connection carrying an applisrv attribute keeps 3, whatever
        // its value. With no applisrv='yes' connection the port is null, so every connection
        // without the attribute gets 5.
        if (xmlNode.Attributes["applisrv"] == null)
          imageIndex = port != applicationPort ? 5 : 4;
        ListViewItem listViewItem = new ListViewItem(new string[4]
        {
          host,
          port,
          user,
          pass
        }, imageIndex);
        listViewItem.Tag = xmlNode;
        this.listView3.Items.Add(listViewItem);
      }
      // The solution must have an http child. Each of its attributes gives a row of translated
      // name, raw name and value, and the raw name doubles as the text key.
      foreach (XmlNode attribute in tag.SelectSingleNode("./http").Attributes)
      {
        ListViewItem listViewItem = new ListViewItem(new string[3]
        {
          this._txtHelper.GetText(attribute.Name),
          attribute.Name,
          attribute.InnerText
        });
        // Only the public host name and public port can be edited; the other HTTP attributes show
        // a lock icon in gray, and listview4_itemactivate refuses them.
        if (attribute.Name != "hostnamepublic" && attribute.Name != "portpublicof")
        {
          listViewItem.ImageIndex = 12;
          listViewItem.ForeColor = Color.DimGray;
        }
        // The port row is rebuilt under a different text key, which also drops the lock icon and
        // gray color set for other attributes.
        if (attribute.Name == "portpublicof")
          listViewItem = new ListViewItem(new string[3]
          {
            this._txtHelper.GetText("portpubliconf"),
            attribute.Name,
            attribute.InnerText
          });
        // The Tag is the XmlAttribute, which SelectDriverToUse and SelectDriverToUsePort overwrite
        // in place.
        listViewItem.Tag = attribute;
        this.listView4.Items.Add(listViewItem);
      }
      // Re-enabled only after all lists are filled; an exception earlier leaves check handling off
      // until the next selection change resets it.
      this.bItemCheckOk = true;
    }

    /// <summary>
    /// Empties and disables the three detail lists and their tabs; listView1 and bItemCheckOk are
    /// left unchanged.
    /// </summary>
    private void CleanControls()
    {
      this.listView2.Items.Clear();
      this.listView3.Items.Clear();
      this.listView4.Items.Clear();
      this.tabDossiers.Enabled = false;
      this.tabAdxSrv.Enabled = false;
      this.tabOdbc.Enabled = false;
      this.listView2.Enabled = false;
      this.listView3.Enabled = false;
      this.listView4.Enabled = false;
    }

    /// <summary>
    /// Runs on every selection change, including when the selection is cleared; with no selected
    /// row the details stay empty and disabled. MultiSelect is off, so the first selected item is
    /// the only one.
    /// </summary>
    private void ListView1SelectedIndexChanged(object sender, EventArgs e)
    {
      this.bItemCheckOk = false;
      this.CleanControls();
      if (this.listView1.SelectedItems != null && this.listView1.SelectedItems.Count > 0)
        this.ShowSelectedSol(this.listView1.SelectedItems[0]);
      this.bItemCheckOk = true;
    }

    /// <summary>
    /// ListView raises ItemCheck before the check state changes, so the new state is read from
    /// e.NewValue rather than from the item.
    /// </summary>
    protected virtual void ItemCheckChanged(object sender, ItemCheckEventArgs e)
    {
      // Skips checks raised while ShowSelectedSol is filling listView2; only user clicks reach the
      // XML.
      if (!this.bItemCheckOk)
        return;
      XmlNode tag = (XmlNode) this.listView2.Items[e.Index].Tag;
      // Marks the panel modified; nothing reaches the server until a publish, add or withdraw
      // runs.
      this.HasBeenModified = true;
      // Writes into the XmlNode held in the row's Tag, which is the same node the publish, add and
      // withdraw requests later import, so the tick is what gets sent.
      tag.Attributes["coche"].InnerText = e.NewValue == CheckState.Checked ? "yes" : "no";
    }

    /// <summary>
    /// Publishes one more solution chosen in FrmLstSol. The request holds every listed solution
    /// plus the new one and is sent with the addx3world operation; the list is then refreshed and
    /// the new solution reselected. Cancelling the chooser, choosing an id already listed,
    /// cancelling a login prompt or getting null from CreateNewNodeSolution ends the method without
    /// sending anything.
    /// </summary>
    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
      FrmLstSol frmLstSol = new FrmLstSol(ModuleCtrl.getSolutionListDelegate(), this._cfgConfig);
      if (frmLstSol.ShowDialog() != DialogResult.OK)
        return;
      IAdxSolution selectedSolution = frmLstSol.SelectedSolution;
      ListViewItem publishedItem = null;
      foreach (ListViewItem listViewItem in this.listView1.Items)
      {
        // The first column holds the solution id, which is compared here with the chosen
        // solution's Name.
        if (listViewItem.SubItems[0].Text == selectedSolution.Name)
        {
          publishedItem = listViewItem;
          MessageBox.Show(this._txtHelper.GetText("msgAlreadyPublishedSol"), this._txtHelper.GetText("titPublication"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          break;
        }
      }
      if (publishedItem != null)
        return;
      XmlDocument doc = new XmlDocument();
      // Every request resends the full list of published solutions, because the server replaces
      // its whole set from what it receives.
      doc.LoadXml("<x3webadmin><request id=\"setx3world\"><data><solutions/></data></request></x3webadmin>");
      foreach (ListViewItem listViewItem in this.listView1.Items)
      {
        XmlNode tag = (XmlNode) listViewItem.Tag;
        foreach (XmlNode xmlNode in tag.SelectNodes("./connexions/connexion"))
        {
          // Locked rows are sent as they are; only editable rows get prompted for missing
          // credentials.
          if (listViewItem.ImageIndex != 0)
          {
            string host = xmlNode.SelectSingleNode("./host").Attributes["id"].InnerText;
            string port = xmlNode.SelectSingleNode("./port").Attributes["id"].InnerText;
            if (xmlNode.Attributes["user"].InnerText == "")
            {
              // Built with an empty user so the loop below asks at least once.
              Server loginServer = new Server(host, port, "", "", this._cfgConfig);
              // Repeats the login prompt until a user is entered; cancelling abandons the whole
              // operation without sending anything.
              while (((IServer) loginServer).GetUser() == "")
              {
                if (!this._javaserverCtrl.LoadServer((IServer) loginServer, false, this._txtHelper.GetText("titWebLogin"), this._txtHelper.GetText("lblWebLogin"), this._cfgConfig))
                  return;
                // Stored in plain form here because the loop below encrypts every user in the
                // request; encrypting now would encrypt this one twice.
                xmlNode.Attributes["user"].InnerText = ((IServer) loginServer).GetUser();
                xmlNode.Attributes["pass"].InnerText = ((IServer) loginServer).GetPwd();
              }
            }
          }
        }
        // ImportNode with deep set copies the row's node into the request, so the cleaning and
        // encryption that follow change only the copy. Credentials typed in the prompts above were
        // written into the on-screen node and stay there even if the method returns early.
        XmlNode importedSolution = doc.ImportNode(tag, true);
        doc.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(importedSolution);
      }
      XmlDocument xmlSolution;
      // A null result sends nothing and shows no message.
      if ((xmlSolution = this._javaserverCtrl.CreateNewNodeSolution(this._xmlJavaServer, selectedSolution)) != null)
      {
        XmlNode node = doc.ImportNode(xmlSolution.DocumentElement, true);
        doc.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(node);
        // Must run after every solution is appended: ticked folders lose their marker, unticked
        // ones are removed from the request.
        JavaServerFoldersPanel.CleanCheckBox(doc.SelectNodes("/x3webadmin/request/data/solutions/solution/dossiers/dossier"));
        // These connections belong to the copy imported into the request, so the credentials typed
        // here are not kept in any row.
        foreach (XmlNode xmlNode in node.SelectNodes("./connexions/connexion"))
        {
          string host = xmlNode.SelectSingleNode("./host").Attributes["id"].InnerText;
          string port = xmlNode.SelectSingleNode("./port").Attributes["id"].InnerText;
          if (xmlNode.Attributes["user"].InnerText == "")
          {
            Server loginServer = new Server(host, port, "", "", this._cfgConfig);
            while (((IServer) loginServer).GetUser() == "")
            {
              if (!this._javaserverCtrl.LoadServer((IServer) loginServer, false, this._txtHelper.GetText("titWebLogin"), this._txtHelper.GetText("lblWebLogin"), this._cfgConfig))
                return;
              // Stored in plain form, like the prompts for existing rows; the loop below encrypts
              // it.
              xmlNode.Attributes["user"].InnerText = ((IServer) loginServer).GetUser();
              xmlNode.Attributes["pass"].InnerText = ((IServer) loginServer).GetPwd();
            }
          }
        }
        // Encrypts users only in the request copy; the nodes shown on screen keep decrypted users.
        foreach (XmlNode xmlNode in doc.SelectNodes("/x3webadmin/request/data/solutions/solution/connexions/connexion"))
          xmlNode.Attributes["user"].InnerText = AdxServer.CryptPasswd(xmlNode.Attributes["user"].InnerText);
        // The chosen solution and the addx3world operation go to the configurator, which the
        // progress dialog runs modally.
        AdxFrmProgress adxFrmProgress = new AdxFrmProgress(new JavaServerConfigurator(this._xmlJavaServer, "addx3world", doc, selectedSolution, this._javaserverCtrl, this._cfgConfig), this._cfgConfig);
        adxFrmProgress.FormTitle = this._txtHelper.GetText("tipPublish");
        adxFrmProgress.ShowDialog();
        // The progress trace is written to the panel's own trace only when that is not the global
        // trace.
        if (this._traceHelper != Config.GLOBALTRACE)
          this._traceHelper.Info("------------------------------------------------------------------" + Config.LocalPlatformBr + adxFrmProgress.StrTrace);
        // Drops the cached reply so the refresh below queries the server for the new state.
        if (this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world") != null)
          this._xmlJavaServer.DocumentElement.RemoveChild(this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world"));
        // Reloads the scope pane from the module XML after the cache has been removed, then
        // refreshes this panel.
        this._javaserverScopePane.LoadJavaServer(this._xmlJavaServer);
        this.Refresh_ButtonClick(null, null);
        // Reselects the newly added solution after the refresh so its folders are shown at once.
        foreach (ListViewItem listViewItem in this.listView1.Items)
        {
          // Each row's Tag must carry an id attribute; matching uses the chosen solution's Name.
          if (((XmlNode) listViewItem.Tag).Attributes["id"].InnerText == selectedSolution.Name)
          {
            this.ShowSelectedSol(listViewItem);
            listViewItem.Selected = true;
          }
        }
      }
    }

    /// <summary>
    /// Sends the current state of every row with the setx3world operation and no solution, without
    /// asking for confirmation. Folder ticks, credentials and HTTP values edited in the detail
    /// lists are already in the rows' nodes. Locked rows are sent as fetched, with all their
    /// folders ticked. Afterwards the cache is dropped and the panel refreshed.
    /// </summary>
    protected void ButtonPublish_Click(object sender, EventArgs e)
    {
      if (JavaServerFoldersPanel.log.IsInfoEnabled)
        JavaServerFoldersPanel.log.Info(MethodBase.GetCurrentMethod().Name);
      XmlDocument doc = new XmlDocument();
      doc.LoadXml("<x3webadmin><request id=\"setx3world\"><data><solutions/></data></request></x3webadmin>");
      foreach (ListViewItem listViewItem in this.listView1.Items)
      {
        XmlNode tag = (XmlNode) listViewItem.Tag;
        // Only editable rows are prompted for empty users; cancelling a prompt leaves the method
        // without sending.
        foreach (XmlNode xmlNode in tag.SelectNodes("./connexions/connexion"))
        {
          if (listViewItem.ImageIndex != 0)
          {
            string host = xmlNode.SelectSingleNode("./host").Attributes["id"].InnerText;
            string port = xmlNode.SelectSingleNode("./port").Attributes["id"].InnerText;
            if (xmlNode.Attributes["user"].InnerText == "")
            {
              Server loginServer = new Server(host, port, "", "", this._cfgConfig);
              while (((IServer) loginServer).GetUser() == "")
              {
                if (!this._javaserverCtrl.LoadServer((IServer) loginServer, false, this._txtHelper.GetText("titWebLogin"), this._txtHelper.GetText("lblWebLogin"), this._cfgConfig))
                  return;
                xmlNode.Attributes["user"].InnerText = ((IServer) loginServer).GetUser();
                xmlNode.Attributes["pass"].InnerText = ((IServer) loginServer).GetPwd();
              }
            }
          }
        }
        XmlNode importedSolution = doc.ImportNode(tag, true);
        doc.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(importedSolution);
      }
      // Removes unticked folders from the copy only; the on-screen nodes keep their ticks and
      // "coche" markers.
      JavaServerFoldersPanel.CleanCheckBox(doc.SelectNodes("/x3webadmin/request/data/solutions/solution/dossiers/dossier"));
      foreach (XmlNode xmlNode in doc.SelectNodes("/x3webadmin/request/data/solutions/solution/connexions/connexion"))
        xmlNode.Attributes["user"].InnerText = AdxServer.CryptPasswd(xmlNode.Attributes["user"].InnerText);
      // No single solution is involved, so null is passed along with the setx3world operation.
      AdxFrmProgress adxFrmProgress = new AdxFrmProgress(new JavaServerConfigurator(this._xmlJavaServer, "setx3world", doc, (IAdxSolution) null, this._javaserverCtrl, this._cfgConfig), this._cfgConfig);
      adxFrmProgress.FormTitle = this._txtHelper.GetText("tipApplyPublish");
      adxFrmProgress.ShowDialog();
      if (this._traceHelper != Config.GLOBALTRACE)
        this._traceHelper.Info("------------------------------------------------------------------\r\n" + adxFrmProgress.StrTrace);
      // Removes the cached reply so the refresh that follows asks the server again.
      if (this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world") != null)
        this._xmlJavaServer.DocumentElement.RemoveChild(this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world"));
      this._javaserverScopePane.LoadJavaServer(this._xmlJavaServer);
      this.Refresh_ButtonClick(null, null);
    }

    /// <summary>
    /// Each folder needs a "coche" attribute; one with any value other than "yes" removes the
    /// folder. SelectNodes reads the document as it goes, so the nodes are copied first and the
    /// removals cannot cut the walk short.
    /// </summary>
    private static void CleanCheckBox(XmlNodeList lstFolds)
    {
      foreach (XmlNode xmlNode in lstFolds.Cast<XmlNode>().ToList())
      {
        // Example: folder A with coche yes and folder B with coche no leave A without a coche
        // attribute and remove B; a folder lacking coche throws here.
        if (xmlNode.Attributes["coche"].InnerText == "yes")
          xmlNode.Attributes.Remove(xmlNode.Attributes["coche"]);
        else
          xmlNode.ParentNode.RemoveChild(xmlNode);
      }
    }

    /// <summary>
    /// Withdraws the selected solution by sending every other row with the delx3world operation.
    /// Nothing happens without a selection or when the locked column is not the localized "no".
    /// Cancelling a login prompt or the confirmation also sends nothing.
    /// </summary>
    protected virtual void ButtonDel_Click(object sender, EventArgs e)
    {
      if (this.listView1.SelectedItems == null || this.listView1.SelectedItems?.Count == 0)
        return;
      // Only unlocked rows can be withdrawn; the request lists every other solution, so the
      // selected one is left out of the new set.
      if (this.listView1.SelectedItems[0].SubItems[3].Text == this._txtHelper.GetText("motNo"))
      {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml("<x3webadmin><request id=\"setx3world\"><data><solutions/></data></request></x3webadmin>");
        foreach (ListViewItem listViewItem in this.listView1.Items)
        {
          // Rows are compared by reference, so only the selected item is left out; with a single
          // row, the request's solutions element stays empty.
          if (listViewItem != this.listView1.SelectedItems[0])
          {
            XmlNode tag = (XmlNode) listViewItem.Tag;
            foreach (XmlNode xmlNode in tag.SelectNodes("./connexions/connexion"))
            {
              if (listViewItem.ImageIndex != 0)
              {
                string host = xmlNode.SelectSingleNode("./host").Attributes["id"].InnerText;
                string port = xmlNode.SelectSingleNode("./port").Attributes["id"].InnerText;
                if (xmlNode.Attributes["user"].InnerText == "")
                {
                  Server loginServer = new Server(host, port, "", "", this._cfgConfig);
                  while (((IServer) loginServer).GetUser() == "")
                  {
                    if (!this._javaserverCtrl.LoadServer((IServer) loginServer, false, this._txtHelper.GetText("titWebLogin"), this._txtHelper.GetText("lblWebLogin"), this._cfgConfig))
                      return;
                    xmlNode.Attributes["user"].InnerText = ((IServer) loginServer).GetUser();
                    xmlNode.Attributes["pass"].InnerText = ((IServer) loginServer).GetPwd();
                  }
                }
              }
            }
            XmlNode importedSolution = doc.ImportNode(tag, true);
            doc.SelectSingleNode("/x3webadmin/request/data/solutions").AppendChild(importedSolution);
          }
        }
        JavaServerFoldersPanel.CleanCheckBox(doc.SelectNodes("/x3webadmin/request/data/solutions/solution/dossiers/dossier"));
        foreach (XmlNode xmlNode in doc.SelectNodes("/x3webadmin/request/data/solutions/solution/connexions/connexion"))
          xmlNode.Attributes["user"].InnerText = AdxServer.CryptPasswd(xmlNode.Attributes["user"].InnerText);
        // The selected solution is looked up in the console list by its node's id and passed to
        // the configurator.
        XmlNode selectedSolutionNode = (XmlNode) this.listView1.SelectedItems[0].Tag;
        IAdxSolution solutionFromSymbolicName = (IAdxSolution) ModuleCtrl.getSolutionListDelegate()[selectedSolutionNode.Attributes["id"].InnerText];
        // Asked after the credential prompts and request building, so cancelling here discards
        // that work.
        if (MessageBox.Show(this._txtHelper.GetText("msgUnpubAsk") + this._txtHelper.GetText("motYes") + " / " + this._txtHelper.GetText("motNo") + " ?", this._txtHelper.GetText("titUnpubSol"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
          return;
        AdxFrmProgress adxFrmProgress = new AdxFrmProgress(new JavaServerConfigurator(this._xmlJavaServer, "delx3world", doc, solutionFromSymbolicName, this._javaserverCtrl, this._cfgConfig), this._cfgConfig);
        adxFrmProgress.FormTitle = this._txtHelper.GetText("tipUnpublish");
        adxFrmProgress.ShowDialog();
        if (this._traceHelper != Config.GLOBALTRACE)
          this._traceHelper.Info("------------------------------------------------------------------\r\n" + adxFrmProgress.StrTrace);
        // The cache is removed once the progress dialog closes; its outcome is not checked.
        if (this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world") != null)
          this._xmlJavaServer.DocumentElement.RemoveChild(this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world"));
        this._javaserverScopePane.LoadJavaServer(this._xmlJavaServer);
        this.Refresh_ButtonClick(null, null);
      }
    }

    /// <summary>
    /// Lets the user retype the credentials of a connection row. The dialog starts from the row's
    /// host, port and user. On OK, the user and password go into the connexion node and the row,
    /// and the panel is marked modified; cancelling changes nothing.
    /// </summary>
    protected virtual void ListviewItemactivate(object sender, EventArgs e)
    {
      if (this.listView3.SelectedItems == null || this.listView3.SelectedItems.Count <= 0)
        return;
      XmlNode tag = (XmlNode) this.listView3.SelectedItems[0].Tag;
      // The host column text resolves the server object that the login dialog edits.
      IServer server = ServerProvider.GetServer(this.listView3.SelectedItems[0].SubItems[0].Text, this._cfgConfig);
      server.SetUser(this.listView3.SelectedItems[0].SubItems[2].Text);
      // The password is cleared so the user must type it again; the user and port come from the
      // shown row.
      server.SetPwd("");
      server.SetPort(this.listView3.SelectedItems[0].SubItems[1].Text);
      if (!this._javaserverCtrl.LoadServer(server, false, this._txtHelper.GetText("titWebLogin"), this._txtHelper.GetText("lblWebLogin"), this._cfgConfig))
        return;
      // Stored in plain form; the send handlers encrypt users only in their request copies.
      tag.Attributes["user"].InnerText = server.GetUser();
      tag.Attributes["pass"].InnerText = server.GetPwd();
      this.listView3.SelectedItems[0].SubItems[2].Text = server.GetUser();
      this.listView3.SelectedItems[0].SubItems[3].Text = server.GetPwd();
      this.HasBeenModified = true;
    }

    /// <summary>
    /// Dispatches on the raw attribute name in the second column: the public host name and the
    /// public port open edit dialogs, and any other attribute shows the locked message.
    /// </summary>
    protected virtual void listview4_itemactivate(object sender, EventArgs e)
    {
      if (this.listView4.SelectedItems == null || this.listView4.SelectedItems.Count <= 0)
        return;
      if (this.listView4.SelectedItems[0].SubItems[1].Text == "hostnamepublic")
        this.SelectDriverToUse();
      else if (this.listView4.SelectedItems[0].SubItems[1].Text == "portpublicof")
        this.SelectDriverToUsePort();
      else
      {
        MessageBox.Show(this._txtHelper.GetText("msgLockedParam"));
      }
    }

    /// <summary>
    /// Edits the public port through EditValueForm. The dialog gets a param document with a label
    /// and info in the console language and the current value as both current and initial value,
    /// plus a port datatype. On OK, the attribute in the row's node and the shown value are
    /// replaced and the panel is marked modified.
    /// </summary>
    private void SelectDriverToUsePort()
    {
      XmlAttribute tag = (XmlAttribute) this.listView4.SelectedItems[0].Tag;
      string label = this._txtHelper.GetText("lblportpublicof");
      string info = this._txtHelper.GetText("ckbportpublicof");
      XmlDocument paramDocument = new XmlDocument();
      paramDocument.LoadXml("<param id=\"portpublicof\"><label></label><info></info><value_current>" + tag.InnerText + "</value_current><value_init>" + tag.InnerText + "</value_init></param>");
      // The label and info are stored under an element named after the console language,
      // lower-cased, as EditValueForm expects.
      XmlNode labelElement = paramDocument.CreateElement(this._cfgConfig.GetValue(this._cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
      labelElement.InnerText = label;
      paramDocument.SelectSingleNode("/param/label").AppendChild(labelElement);
      XmlNode infoElement = paramDocument.CreateElement(this._cfgConfig.GetValue(this._cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
      infoElement.InnerText = info;
      paramDocument.SelectSingleNode("/param/info").AppendChild(infoElement);
      XmlDocument datatypeDocument = new XmlDocument();
      // Public port accepted from 1024 to 65535, digits only.
      datatypeDocument.LoadXml("<datatype id=\"portnumber\"><type>L</type><min>1024</min><max>65535</max><format>N:6#</format><like>[0-9]</like></datatype>");
      EditValueForm editValueForm = new EditValueForm(paramDocument.DocumentElement, datatypeDocument.DocumentElement, "portpublicof", this._cfgConfig);
      if (editValueForm.ShowDialog() != DialogResult.OK)
        return;
      // Writes into the XmlAttribute held in Tag, which belongs to the solution node that the next
      // publish sends.
      tag.InnerText = editValueForm.StrValue;
      this.listView4.SelectedItems[0].SubItems[2].Text = tag.InnerText;
      this.HasBeenModified = true;
    }

    /// <summary>
    /// Same flow as SelectDriverToUsePort, but for the public host name and with the server
    /// datatype in place of the port range.
    /// </summary>
    private void SelectDriverToUse()
    {
      XmlAttribute tag = (XmlAttribute) this.listView4.SelectedItems[0].Tag;
      string label = this._txtHelper.GetText("lblhostnamepublic");
      string info = this._txtHelper.GetText("ckbhostnamepublic");
      XmlDocument paramDocument = new XmlDocument();
      paramDocument.LoadXml("<param id=\"hostnamepublic\"><label></label><info></info><value_current>" + tag.InnerText + "</value_current><value_init>" + tag.InnerText + "</value_init></param>");
      XmlNode labelElement = paramDocument.CreateElement(this._cfgConfig.GetValue(this._cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
      labelElement.InnerText = label;
      paramDocument.SelectSingleNode("/param/label").AppendChild(labelElement);
      XmlNode infoElement = paramDocument.CreateElement(this._cfgConfig.GetValue(this._cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
      infoElement.InnerText = info;
      paramDocument.SelectSingleNode("/param/info").AppendChild(infoElement);
      XmlDocument datatypeDocument = new XmlDocument();
      datatypeDocument.LoadXml("<datatype id=\"server\"><type>A</type><format>K:250X</format></datatype>");
      EditValueForm editValueForm = new EditValueForm(paramDocument.DocumentElement, datatypeDocument.DocumentElement, "hostnamepublic", this._cfgConfig);
      if (editValueForm.ShowDialog() != DialogResult.OK)
        return;
      // As with the port, the new host name goes into the attribute in the row's node and into the
      // shown value.
      tag.InnerText = editValueForm.StrValue;
      this.listView4.SelectedItems[0].SubItems[2].Text = tag.InnerText;
      this.HasBeenModified = true;
    }

    /// <summary>
    /// Every solution is accepted.
    /// </summary>
    public bool VerifSolution(IAdxSolution pAdxSol) => true;

    /// <summary>
    /// Opens the Java server topic of the installation help file; when the resource comes back
    /// null, the null-conditional call does nothing. A new Button is passed as the control
    /// argument.
    /// </summary>
    public void HelpJavaServer(object sender, EventArgs e)
    {
      ((HelpObject) ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", this._cfgConfig))?.ShowHelpTopic(new Button(), "CONSOLE/SRVJAVA.htm");
    }
  }
}
