/*
 * Lists the solutions recorded in a publish file on a reporting server, shows the reporting
 * solution linked to the selected one, and publishes or unpublishes solutions through
 * version-specific configurators. Load clears both lists and checks that the BUSOBJ component is
 * ACTIVE. Launch appends one row per published solution without clearing first, so it relies on
 * Load having run. Each row's Tag holds an XML node that ShowSelectedSol and ButtonDel_Click read
 * through the same relative paths. ButtonAdd_Click chains VerifSolution, CreateNewNodeSolutionBi
 * and a configurator, then reloads the server document and refreshes. All methods share
 * _xmlBusObjServer, the module's solution list and imageList1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using log4net;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.BusObj.Configurators;
using BeldeLix.Console.BusObj.Forms;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.ModulesCommons.Forms;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;

namespace BeldeLix.Console.BusObj.ResultPanes
{
    /// <summary>
    /// Results pane listing ERP solutions published to a BusinessObjects server (upper list) and
    /// the reporting solution linked to the selected one (lower tab).
    /// </summary>
    public class BusObjPublicationsPanel : BusObjPanelBase
    {
        /// <summary>
        /// Headers for the lower detail list. InitializeComponent adds them as columnHeader1
        /// through columnHeader8, so they appear in the reverse of this declaration order. The
        /// constructor gives them their localised titles.
        /// </summary>
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader1;
        /// <summary>
        /// The only tab in tabControl1. It stays disabled until a row of the upper list is
        /// selected.
        /// </summary>
        private TabPage tabSolBi;
        /// <summary>
        /// Headers for the upper list: id, label, linked reporting solution and locked flag, in
        /// that display order. ButtonDel_Click reads the locked flag by its position, index 3.
        /// </summary>
        private ColumnHeader column4;
        private ColumnHeader column3;
        private ColumnHeader column2;
        private ColumnHeader column1;
        /// <summary>
        /// Docked at the bottom with zero height and no children, so listView2 fills the whole tab.
        /// </summary>
        private Panel panel4;
        /// <summary>
        /// Detail list that shows at most one row, for the first solutionbi of the selected
        /// publication.
        /// </summary>
        private ListView listView2;
        private Panel panel3;
        /// <summary>
        /// Single-select upper list of published solutions. Its SelectedIndexChanged event drives
        /// the detail tab.
        /// </summary>
        private ListView listView1;
        /// <summary>
        /// Sits between the upper list and the tab control, so the user can resize the upper list's
        /// height.
        /// </summary>
        private Splitter splitter1;
        /// <summary>
        /// Container that owns imageList1, which is the only component created with it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Shared by both lists and the tab. The constructor adds fourteen fixed icons at indices 0
        /// to 13. Launch and ShowSelectedSol then append one product icon per matched row, so the
        /// collection keeps growing while the panel lives.
        /// </summary>
        private ImageList imageList1;
        private TabControl tabControl1;
        /// <summary>
        /// Logger named after the declaring type. Load is the only caller, and it logs its own
        /// method name at Info level.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Builds the panel for one reporting server. The base class stores the module, the server
        /// document and the configuration, and this body localises every visible caption through
        /// _txtHelper.
        /// </summary>
        public BusObjPublicationsPanel(ModuleBusObj pmodBusObj, XmlDocument pxmlBusObj, Config pConfig) : base(pmodBusObj, pxmlBusObj, pConfig)
        {
            // Must run first. The controls assigned below are only created inside
            // InitializeComponent, so any earlier access would hit null fields.
            this.InitializeComponent();
            this.labelMainTitle.Text = this._txtHelper.GetText("tbcPublications");
            // labelMainTitle and icoSol come from the base class. The large link icon is converted
            // to a bitmap because the target is an image property, not an icon property.
            this.icoSol.Image = ((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "bo32link.ico", this._cfgConfig)).ToBitmap();
            // The first two detail headers reuse the id and label keys, since both lists begin
            // with the same two columns.
            this.column1.Text = this._txtHelper.GetText("hdrIdSolution");
            this.column2.Text = this._txtHelper.GetText("hdrLabelSolution");
            this.column3.Text = this._txtHelper.GetText("hdrSolBi");
            this.column4.Text = this._txtHelper.GetText("hdrLocked");
            this.columnHeader1.Text = this._txtHelper.GetText("hdrIdSolution");
            this.columnHeader2.Text = this._txtHelper.GetText("hdrLabelSolution");
            this.columnHeader3.Text = this._txtHelper.GetText("hdrServer");
            this.columnHeader4.Text = this._txtHelper.GetText("hdrPort");
            this.columnHeader5.Text = this._txtHelper.GetText("hdrPath");
            this.columnHeader6.Text = this._txtHelper.GetText("hdrDbName");
            this.columnHeader7.Text = this._txtHelper.GetText("hdrDbType");
            this.columnHeader8.Text = this._txtHelper.GetText("hdrDbLink");
            this.tabSolBi.Text = this._txtHelper.GetText("tbcSolBi");
            // The order of these additions fixes the indices. Locked rows keep imageIndex 0, so
            // they show the first icon added here, and the tab uses index 13.
            this.imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "appliverrou16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "fld16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "hfld16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "main16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "runtime16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "test16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "lstfld16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "2servers16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "odbc16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "pub16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "report16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "doc16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "verrou16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "bi16.ico", this._cfgConfig));
            // Index 13 is bi16.ico, the fourteenth icon added above, so the add order must be
            // kept.
            this.tabSolBi.ImageIndex = 13;
            // The detail area starts disabled. ShowSelectedSol enables it, and
            // ListView1SelectedIndexChanged and Load disable it again.
            this.tabSolBi.Enabled = false;
            this.listView2.Enabled = false;
        }

        /// <summary>
        /// Parameterless form for the Windows Forms designer. Labels, icons and base fields stay
        /// unset.
        /// </summary>
        public BusObjPublicationsPanel()
        {
            // Only the controls are created. Column headers keep empty titles, and the tab keeps
            // the designer text "tabPage1".
            this.InitializeComponent();
        }

        /// <summary>
        /// Creates and lays out the controls and wires listView1's selection event. The order of
        /// the Controls.Add calls on panelMain matters for docking: the control added last,
        /// listView1, is docked first at the top, splitter1 goes below it, and tabControl1 fills
        /// what remains. panel1 and panelMain belong to the base class, and layout is suspended
        /// around the changes so that docking is computed once.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.listView1 = new ListView();
            this.column1 = new ColumnHeader();
            this.column2 = new ColumnHeader();
            this.column3 = new ColumnHeader();
            this.column4 = new ColumnHeader();
            this.imageList1 = new ImageList(this.components);
            this.splitter1 = new Splitter();
            this.tabControl1 = new TabControl();
            this.tabSolBi = new TabPage();
            this.panel3 = new Panel();
            this.listView2 = new ListView();
            this.panel4 = new Panel();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.columnHeader8 = new ColumnHeader();
            this.panel1.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabSolBi.SuspendLayout();
            this.panel3.SuspendLayout();
            base.SuspendLayout();
            this.panelMain.Controls.Add(this.tabControl1);
            this.panelMain.Controls.Add(this.splitter1);
            this.panelMain.Controls.Add(this.listView1);
            this.listView1.Columns.AddRange(new ColumnHeader[]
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
            this.listView1.SelectedIndexChanged += this.ListView1SelectedIndexChanged;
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
            this.tabControl1.Controls.Add(this.tabSolBi);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.Location = new Point(3, 199);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(574, 230);
            this.tabControl1.TabIndex = 2;
            this.tabSolBi.Controls.Add(this.panel3);
            this.tabSolBi.Location = new Point(4, 23);
            this.tabSolBi.Name = "tabSolBi";
            this.tabSolBi.Size = new Size(566, 203);
            this.tabSolBi.TabIndex = 0;
            this.tabSolBi.Text = "tabPage1";
            this.panel3.Controls.Add(this.listView2);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(566, 203);
            this.panel3.TabIndex = 0;
            this.listView2.Columns.AddRange(new ColumnHeader[]
            {
                this.columnHeader1,
                this.columnHeader2,
                this.columnHeader3,
                this.columnHeader4,
                this.columnHeader5,
                this.columnHeader6,
                this.columnHeader7,
                this.columnHeader8
            });
            this.listView2.Dock = DockStyle.Fill;
            this.listView2.FullRowSelect = true;
            this.listView2.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView2.HideSelection = false;
            this.listView2.GridLines = true;
            this.listView2.Location = new Point(0, 0);
            this.listView2.MultiSelect = false;
            this.listView2.Name = "listView2";
            this.listView2.Size = new Size(566, 203);
            this.listView2.SmallImageList = this.imageList1;
            this.listView2.TabIndex = 1;
            this.listView2.View = View.Details;
            this.panel4.Dock = DockStyle.Bottom;
            this.panel4.Location = new Point(0, 203);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(566, 0);
            this.panel4.TabIndex = 0;
            this.columnHeader1.Width = 104;
            this.columnHeader2.Width = 131;
            this.columnHeader3.Width = 99;
            this.columnHeader4.Width = 73;
            this.columnHeader5.Width = 69;
            this.columnHeader6.Width = 97;
            base.Name = "BusObjPublicationsPanel";
            this.panel1.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabSolBi.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Fills the base class's _actionMenu array. The add and delete entries share their
        /// handlers with the toolbar buttons. The help and refresh entries receive their handlers
        /// through the constructor rather than the Clicked event.
        /// </summary>
        protected override void ConstructActionMenu()
        {
            CMenuEntry addEntry = new CMenuEntry(this._txtHelper.GetText("tipAddPublish"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "applinew16.ico", this._cfgConfig));
            addEntry.Clicked += this.ButtonAdd_Click;
            CMenuEntry delEntry = new CMenuEntry(this._txtHelper.GetText("tipDelPublish"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "applidel16.ico", this._cfgConfig));
            delEntry.Clicked += this.ButtonDel_Click;
            CMenuEntry publishEntry = new CMenuEntry(this._txtHelper.GetText("tipApplyPublish"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "bo16link.ico", this._cfgConfig));
            publishEntry.Clicked += this.ButtonPublish_Click;
            CMenuEntry separator = new CMenuEntry();
            separator.Separator = true;
            // HelpBusObj opens the console help topic for this screen.
            CMenuEntry helpEntry = new CMenuEntry(this._txtHelper.GetText("btnHelp"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", this._cfgConfig), new EventHandler(this.HelpBusObj));
            CMenuEntry refreshEntry = new CMenuEntry(this._txtHelper.GetText("btnRefresh"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", this._cfgConfig), new EventHandler(this.Refresh_ButtonClick));
            // Menu order is add, delete, separator, refresh, help, the same sequence the toolbar
            // array uses.
            this._actionMenu = new CMenuEntry[]
            {
                addEntry,
                delEntry,
                separator,
                refreshEntry,
                helpEntry
            };
        }

        /// <summary>
        /// Fills the base class's _actionToolBar array with buttons that mirror the menu entries.
        /// Each button also gets a caption and a localised tooltip.
        /// </summary>
        protected override void ContructActionToolBar()
        {
            CToolBarButton addButton = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "applinew16.ico", this._cfgConfig));
            addButton.Clicked += this.ButtonAdd_Click;
            addButton.ToolTipText = this._txtHelper.GetText("tipAddPublish");
            addButton.Text = this._txtHelper.GetText("btnAddPublish");
            CToolBarButton delButton = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "applidel16.ico", this._cfgConfig));
            delButton.Clicked += this.ButtonDel_Click;
            delButton.ToolTipText = this._txtHelper.GetText("tipDelPublish");
            delButton.Text = this._txtHelper.GetText("btnUnpublish");
            CToolBarButton publishButton = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "bo16link.ico", this._cfgConfig));
            publishButton.Clicked += this.ButtonPublish_Click;
            publishButton.ToolTipText = this._txtHelper.GetText("tipApplyPublish");
            publishButton.Text = this._txtHelper.GetText("btnPublish");
            CToolBarButton separator = new CToolBarButton();
            separator.Separator = true;
            // Refresh_ButtonClick comes from the base class. ButtonAdd_Click and ButtonDel_Click
            // also call it directly, with null arguments, after a configurator has run.
            CToolBarButton refreshButton = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", this._cfgConfig), new EventHandler(this.Refresh_ButtonClick));
            refreshButton.Text = this._txtHelper.GetText("btnRefresh");
            refreshButton.ToolTipText = this._txtHelper.GetText("tipRefreshScreen");
            CToolBarButton helpButton = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", this._cfgConfig), new EventHandler(this.HelpBusObj));
            helpButton.Text = this._txtHelper.GetText("btnHelp");
            helpButton.ToolTipText = this._txtHelper.GetText("tipHelp");
            this._actionToolBar = new CToolBarButton[]
            {
                addButton,
                delButton,
                separator,
                refreshButton,
                helpButton
            };
        }

        /// <summary>
        /// Tells the base class that this panel is the PUBLICATIONS screen.
        /// </summary>
        protected override BusObjScreenType ScreenType
        {
            get
            {
                return BusObjScreenType.PUBLICATIONS;
            }
        }

        /// <summary>
        /// Appends rows to listView1 but never clears it; Load does the clearing. A failed
        /// LoadServer makes Launch return without connecting and without a message from this
        /// method.
        /// </summary>
        public override void Launch()
        {
            // Reads the publish file from the BUSOBJ component path on the server named in the
            // server document. Solutions the local console can match become editable rows, and all
            // others are shown locked.
            IServer server = ServerProvider.GetServer(this._xmlBusObjServer.DocumentElement.SelectSingleNode("./servername").InnerText, this._cfgConfig);
            // LoadServer receives the server object resolved from the document's servername.
            // Everything below runs only when it returns true.
            if (this._busobjCtrl.LoadServer(server, this._cfgConfig))
            {
                // The client is built from the server object. VerifSolution and
                // CreateNewNodeSolutionBi build theirs from explicit host, port, user and password
                // instead.
                ISadFsq sadFsq = ClientBuilder.NewSadfsq(server, this._cfgConfig);
                string response = sadFsq.Connect();
                // The connection is not closed on this path, and CloseAlert is not called either,
                // because no alert has been raised yet.
                if (response != AdxServer.CST_RESPONSE_OK)
                {
                    // The same error text appears twice: on the console status line, and as the
                    // message box title and body prefix, with the raw server response on the next
                    // line.
                    this._busobjScopePane.Console.SetStatusText(this._txtHelper.GetText("errConnectEchec"));
                    MessageBox.Show(this._txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + response, this._txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // This wait alert can be closed on an error path, and it is closed again once the
                // load is finished.
                this._busobjScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, this._txtHelper.GetText("msgLoadDocPubs"));
                // The publish file lives directly under the BUSOBJ component path. For example, a
                // path of "/opt/bo" with a "/" separator gives "/opt/bo/" followed by the constant
                // file name.
                string publishFilePath = this._xmlBusObjServer.DocumentElement.SelectSingleNode("./module/component.busobj.path").InnerText;
                publishFilePath = publishFilePath + sadFsq.PfSeparator + BusObjCST.CST_PUBLISH_FILENAME;
                // A missing publish file is not an error: the list simply stays empty.
                if (sadFsq.IsFileExist(publishFilePath) == AdxServer.CST_RESPONSE_OK)
                {
                    // Filled by GetFile and used only when the response is OK.
                    byte[] publishFileBytes;
                    response = sadFsq.GetFile(publishFilePath, out publishFileBytes);
                    if (response != AdxServer.CST_RESPONSE_OK)
                    {
                        // After this error, execution still reaches the Close and CloseAlert at
                        // the end of Launch, so the connection is closed.
                        this._busobjScopePane.Console.SetStatusText(this._txtHelper.GetText("errGetDocPubs"));
                        this._busobjScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(this._txtHelper.GetText("errGetDocPubs") + "\r\n" + response, this._txtHelper.GetText("titGetDocPubs"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        try
                        {
                            // The bytes are decoded with StreamReader's default, UTF-8 with
                            // byte-order-mark detection, before LoadXml parses them as text.
                            XmlDocument xmlDocument = new XmlDocument();
                            StreamReader streamReader = new StreamReader(new MemoryStream(publishFileBytes));
                            xmlDocument.LoadXml(streamReader.ReadToEnd());
                            streamReader.Close();
                            // Selects every solution element under /boworld/data/solutions. A file
                            // with a different root yields an empty list and no rows.
                            XmlNodeList xmlNodeList = xmlDocument.SelectNodes("/boworld/data/solutions/solution");
                            // With no solution nodes, the local solution list is not fetched and
                            // nothing is added.
                            if (xmlNodeList.Count > 0)
                            {
                                // Fetched once per load. Every row below is matched against this
                                // same list.
                                CAdxSolutionList solList = ModuleCtrl.getSolutionListDelegate();
                                foreach (XmlNode solutionNode in xmlNodeList)
                                {
                                    // The id attribute is required. If it is missing, the outer
                                    // catch reports errLoadDocPubs and stops the loop, and rows
                                    // already added stay in the list.
                                    string solutionId = solutionNode.Attributes["id"].InnerText;
                                    string solutionLabel = "";
                                    string solutionBiId = "";
                                    // Each row starts unlocked. Only the else branch of the host
                                    // comparison below switches it to motYes.
                                    string lockedText = this._txtHelper.GetText("motNo");
                                    // Zero selects the first fixed icon. Matched rows replace it
                                    // with a newly added product icon.
                                    int imageIndex = 0;
                                    ListViewItem listViewItem = null;
                                    // Only the first solutionbi child is read. Any others under
                                    // solutionbis are ignored here and in the Tag built below.
                                    XmlNode xmlNode = solutionNode.SelectSingleNode("./solutionbis/solutionbi");
                                    // Only the first solutionbi is compared. The linked reporting
                                    // solution is shown only when its id, host or path differs
                                    // from the published solution's own, so a self-linked solution
                                    // shows an empty third column. If the solutionbis node is
                                    // missing, xmlNode is null; the exception is caught by the
                                    // outer handler and aborts the whole list.
                                    if (solutionNode.Attributes["id"].InnerText != xmlNode.Attributes["id"].InnerText || solutionNode.Attributes["host"].InnerText != xmlNode.SelectSingleNode("./host").InnerText || solutionNode.Attributes["path"].InnerText != xmlNode.SelectSingleNode("./path").InnerText)
                                    {
                                        // For example, solution "SEED" whose solutionbi is also
                                        // "SEED" with the same host and path shows an empty third
                                        // column. If the solutionbi is "REP", the column shows
                                        // "REP".
                                        solutionBiId = xmlNode.Attributes["id"].InnerText;
                                    }
                                    // Stays null when the host cannot be resolved. The comparison
                                    // below relies on that.
                                    string fullHostName = null;
                                    string localFullHostName = "";
                                    // Resolution failures are swallowed on purpose. A host that
                                    // cannot be resolved leaves fullHostName null, and the row
                                    // then falls into the locked branch instead of stopping the
                                    // load.
                                    try
                                    {
                                        // A missing host attribute also throws here, lands in this
                                        // empty catch, and makes the row locked rather than
                                        // aborting the list.
                                        fullHostName = Server.GetFullHostName(solutionNode.Attributes["host"].InnerText, this._cfgConfig);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    // CreateNewNodeSolutionBi closes the wait alert when it
                                    // finishes, so the alert is raised again at the start of each
                                    // solution.
                                    this._busobjScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, this._txtHelper.GetText("msgRecupPub"));
                                    // Only solutions known to the local console can become
                                    // editable rows.
                                    if (solList.Contains(solutionId))
                                    {
                                        // Unlike the lookup above, this call is not guarded. If it
                                        // throws, the outer catch reports errLoadDocPubs and the
                                        // remaining solutions are not listed.
                                        localFullHostName = Server.GetFullHostName(((IAdxSolution)solList[solutionId]).Server, this._cfgConfig);
                                    }
                                    // Host names are compared after both go through
                                    // GetFullHostName. If the first lookup threw, fullHostName
                                    // stays null, and localFullHostName (initialised to "") never equals null,
                                    // so the row is shown as locked. A solution missing from the
                                    // local list also leaves localFullHostName empty and is treated as locked.
                                    if (localFullHostName == fullHostName)
                                    {
                                        // Reached only when both resolved names are equal and
                                        // non-null, so the solution is present in the local list.
                                        IAdxSolution adxSolution = (IAdxSolution)solList[solutionId];
                                        // The label comes from the local solution, not from the
                                        // publish file, which carries no label.
                                        solutionLabel = adxSolution.Label;
                                        // Each matching row adds a product icon to the shared
                                        // image list and uses the returned index. Repeated loads
                                        // keep growing the list, so the indices above 13 are not
                                        // stable.
                                        imageIndex = this.imageList1.Images.Add(ModuleCtrl.GetProductIcon(adxSolution.Type, true, this._cfgConfig).ToBitmap(), Color.Transparent);
                                        // Columns are id, local label, linked reporting solution
                                        // id and "motNo", matching column1 to column4.
                                        listViewItem = new ListViewItem(new string[]
                                        {
                                            solutionId,
                                            solutionLabel,
                                            solutionBiId,
                                            lockedText
                                        }, imageIndex);
                                        // Any failure while building the Tag is caught below, so
                                        // the row is still added, shown in red.
                                        try
                                        {
                                            // A fresh document owns the Tag, so nodes from the
                                            // publish file must be imported before they are
                                            // appended.
                                            XmlDocument tagDocument = new XmlDocument();
                                            // The Tag is rebuilt from a template rather than
                                            // reused from the file. Host and path are replaced
                                            // with the values resolved now, so an unpublish acts
                                            // on current locations. The nb attribute stays ""
                                            // unless the source has a non-blank value.
                                            tagDocument.LoadXml("<solution id='' host='' path='' nb=''><proxypass></proxypass><solutionbis/></solution>");
                                            // The id keeps the published value, which equals the
                                            // local solution's key.
                                            tagDocument.DocumentElement.Attributes["id"].InnerText = solutionId;
                                            // Non-null here because it equalled the locally
                                            // resolved name, so the host attribute always receives
                                            // a resolved name.
                                            tagDocument.DocumentElement.Attributes["host"].InnerText = fullHostName;
                                            // The path is taken from the local solution's
                                            // ConfigPath rather than from the path attribute in
                                            // the file.
                                            tagDocument.DocumentElement.Attributes["path"].InnerText = adxSolution.ConfigPath;
                                            // For example, nb="  2 " is stored as "2". An
                                            // attribute that is missing or only spaces leaves the
                                            // template's empty value.
                                            if (solutionNode.Attributes["nb"] != null && solutionNode.Attributes["nb"].InnerText.Trim() != "")
                                            {
                                                tagDocument.DocumentElement.Attributes["nb"].InnerText = solutionNode.Attributes["nb"].InnerText.Trim();
                                            }
                                            // The proxy path is always set to this fixed value,
                                            // whatever the publish file held.
                                            tagDocument.DocumentElement.SelectSingleNode("./proxypass").InnerText = "/businessobjects/";
                                            // This inner block covers only the reporting node. Its
                                            // failures flag the row but still set a Tag built from
                                            // the template.
                                            try
                                            {
                                                // solutionBiId is reassigned, but the row's subitems
                                                // were already built, so the third column keeps the
                                                // value chosen above.
                                                solutionBiId = solutionNode.SelectSingleNode("./solutionbis/solutionbi").Attributes["id"].InnerText;
                                                // A solutionbi without a host child throws here and
                                                // falls into the catch that copies the stored node.
                                                string solutionBiHost = solutionNode.SelectSingleNode("./solutionbis/solutionbi/host").InnerText;
                                                // The reporting node is regenerated from live
                                                // settings only when its solution is still known
                                                // locally and the stored host resolves to the same
                                                // machine. Otherwise the stored node is copied as it
                                                // is.
                                                if (solList.Contains(solutionBiId) && Server.GetFullHostName(((IAdxSolution)solList[solutionBiId]).Server, this._cfgConfig) == Server.GetFullHostName(solutionBiHost, this._cfgConfig))
                                                {
                                                    // Makes a network round trip for each matched row,
                                                    // and can show a message box during the load.
                                                    XmlNode newSolutionBi = this.CreateNewNodeSolutionBi((IAdxSolution)solList[solutionBiId]);
                                                    if (newSolutionBi != null)
                                                    {
                                                        // The regenerated node would get a default dblink of
                                                        // name_HOST. The value already stored is copied over
                                                        // it so the published link name is kept.
                                                        newSolutionBi.SelectSingleNode("./database/dblink").InnerText = solutionNode.SelectSingleNode("./solutionbis/solutionbi/database/dblink").InnerText;
                                                        // ImportNode is required because newSolutionBi
                                                        // belongs to its own document. Appending it directly
                                                        // to tagDocument would throw.
                                                        tagDocument.DocumentElement.SelectSingleNode("./solutionbis").AppendChild(tagDocument.ImportNode(newSolutionBi, true));
                                                    }
                                                    else
                                                    {
                                                        // Red with white text marks a row whose reporting
                                                        // solution could not be read.
                                                        // CreateNewNodeSolutionBi has already shown its own
                                                        // error by this point.
                                                        listViewItem.BackColor = Color.Red;
                                                        // The red row still gets a Tag, holding the stored
                                                        // solutionbi in place of the regenerated one.
                                                        listViewItem.ForeColor = Color.White;
                                                        // The stored node is imported as is, including any
                                                        // host, path and database values written at publish
                                                        // time.
                                                        tagDocument.DocumentElement.SelectSingleNode("./solutionbis").AppendChild(tagDocument.ImportNode(solutionNode.SelectSingleNode("./solutionbis/solutionbi"), true));
                                                    }
                                                }
                                                else
                                                {
                                                    // Used when the reporting solution is unknown
                                                    // locally or lives on another machine. These paths
                                                    // make no further server call.
                                                    tagDocument.DocumentElement.SelectSingleNode("./solutionbis").AppendChild(tagDocument.ImportNode(solutionNode.SelectSingleNode("./solutionbis/solutionbi"), true));
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // Any failure while reading the stored reporting
                                                // node, such as a missing host or dblink, keeps the
                                                // raw stored node and flags the row red.
                                                tagDocument.DocumentElement.SelectSingleNode("./solutionbis").AppendChild(tagDocument.ImportNode(solutionNode.SelectSingleNode("./solutionbis/solutionbi"), true));
                                                // The row stays editable, with motNo in its locked
                                                // column, so it can still be unpublished.
                                                listViewItem.BackColor = Color.Red;
                                                listViewItem.ForeColor = Color.White;
                                            }
                                            // The Tag is the template's root element, so
                                            // ShowSelectedSol and ButtonDel_Click find
                                            // solutionbis/solutionbi directly under it.
                                            listViewItem.Tag = tagDocument.DocumentElement;
                                        }
                                        catch (Exception)
                                        {
                                            // Reached when building the template fails outside the
                                            // inner block, for example in adxSolution.ConfigPath
                                            // or in the nb handling.
                                            listViewItem.BackColor = Color.Red;
                                            listViewItem.ForeColor = Color.White;
                                            // If building the template fails, the Tag falls back
                                            // to the raw published node. ShowSelectedSol and
                                            // ButtonDel_Click read either shape through the same
                                            // relative paths.
                                            listViewItem.Tag = solutionNode;
                                        }
                                    }
                                    else
                                    {
                                        // The label stays empty, and imageIndex stays 0, the first
                                        // fixed icon.
                                        lockedText = this._txtHelper.GetText("motYes");
                                        // Same four columns as an editable row, with motYes in the
                                        // locked column.
                                        listViewItem = new ListViewItem(new string[]
                                        {
                                            solutionId,
                                            solutionLabel,
                                            solutionBiId,
                                            lockedText
                                        }, imageIndex);
                                        // Locked rows are greyed and keep the raw node. Their
                                        // fourth column holds "motYes", which ButtonDel_Click uses
                                        // to refuse unpublishing.
                                        listViewItem.ForeColor = SystemColors.GrayText;
                                        // The raw node still belongs to the publish document. It
                                        // is read later, never imported.
                                        listViewItem.Tag = solutionNode;
                                    }
                                    // Each solution node adds exactly one row, whichever branch
                                    // built it.
                                    this.listView1.Items.Add(listViewItem);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // After this, Close and CloseAlert still run at the end of Launch.
                            this._busobjScopePane.Console.FastDialog.CloseAlert();
                            this._busobjScopePane.Console.SetStatusText(this._txtHelper.GetText("errLoadDocPubs"));
                            MessageBox.Show(this._txtHelper.GetText("errLoadDocPubs") + Config.LocalPlatformBr + ex.Message, this._txtHelper.GetText("titGetDocPubs"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                }
                // Reached after success and after every handled error once Connect has succeeded.
                sadFsq.Close();
                this._busobjScopePane.Console.FastDialog.CloseAlert();
            }
        }

        /// <summary>
        /// Resets the panel and reports whether the BUSOBJ component is configured. The Info log
        /// entry records only the method name.
        /// </summary>
        public override bool Load()
        {
            // The level check avoids the reflection call when Info logging is off.
            if (BusObjPublicationsPanel.log.IsInfoEnabled)
            {
                BusObjPublicationsPanel.log.Info(MethodBase.GetCurrentMethod().Name);
            }
            // Both lists and the detail tab are reset before the check, so a failed Load leaves
            // nothing stale on screen.
            this.listView1.Items.Clear();
            this.listView2.Items.Clear();
            this.tabSolBi.Enabled = false;
            this.listView2.Enabled = false;
            // HasBeenModified belongs to the base class and is cleared on every load.
            this.HasBeenModified = false;
            // The module element is copied into a standalone document with module as its root, so
            // the component parses a separate copy rather than the server document.
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(this._xmlBusObjServer.DocumentElement.SelectSingleNode("./module").OuterXml);
            // The panel loads only when the BUSOBJ module component parses to ACTIVE (configured). On false
            // the list stays empty and Launch should not be relied on.
            if (CAdxComponentFactory.GetAdxComponentFromType("BUSOBJ", true, this._cfgConfig).FromXml(xmlDocument).Status != CAdxComponentStatus.ACTIVE)
            {
                // The message is shown while both lists are already cleared and the tab is
                // disabled.
                MessageBox.Show(this._txtHelper.GetText("msgBusObjServerNeedConfig"), this._txtHelper.GetText("msgLoadBusObjPubs"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks that the solution can be published: it must be reachable, not already carry a
        /// BUSOBJ module, and have a configured application. Then it asks for the ERP account. It
        /// fills pstrOptionsX3Cli only on success, with the order folder, user, password, language,
        /// host, port, system user, system password. The configurators receive this array, so the
        /// order matters.
        /// </summary>
        public bool VerifSolution(IAdxSolution pAdxSol, out string[] pstrOptionsX3Cli)
        {
            // Every path that returns false leaves the out parameter null. Callers must check the
            // return value, not the array.
            pstrOptionsX3Cli = null;
            try
            {
                // Resolves the server that hosts the solution being published, which can differ
                // from the reporting server shown in the panel.
                IServer server = ServerProvider.GetServer(pAdxSol.Server, this._cfgConfig);
                // Any wait alert still open from the caller is closed before the server check.
                this._busobjScopePane.Console.FastDialog.CloseAlert();
                if (!this._busobjCtrl.LoadServer(server, this._cfgConfig))
                {
                    this._busobjScopePane.Console.FastDialog.CloseAlert();
                    return false;
                }
                this._busobjScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, this._txtHelper.GetText("msgUpdateSolution") + "(" + pAdxSol.Name + ")");
                // The client is built from explicit connection values taken from the server
                // object.
                ISadFsq sadFsq = ClientBuilder.NewSadfsq(server.GetHostName(), server.GetPort(), server.GetUser(), server.GetPwd(), this._cfgConfig);
                string response = sadFsq.Connect();
                if (response != AdxServer.CST_RESPONSE_OK)
                {
                    this._busobjScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(this._txtHelper.GetText("errCantConnect"), this._txtHelper.GetText("errCantConnect"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                byte[] fileBytes;
                // solution.xml sits directly under the solution's ConfigPath. For example,
                // "/sol/SEED" with a "/" separator gives "/sol/SEED/solution.xml".
                response = sadFsq.GetFile(pAdxSol.ConfigPath + sadFsq.PfSeparator + "solution.xml", out fileBytes);
                if (response != AdxServer.CST_RESPONSE_OK)
                {
                    // The connection is closed before each early return from this point on.
                    sadFsq.Close();
                    this._busobjScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(this._txtHelper.GetText("errCanGetSolution") + Config.LocalPlatformBr + response, this._txtHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                // The bytes are decoded with StreamReader's default, UTF-8 with byte-order-mark
                // detection.
                StreamReader streamReader = new StreamReader(new MemoryStream(fileBytes));
                string xmlString = streamReader.ReadToEnd();
                streamReader.Close();
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(xmlString);
                // A separate solution object is parsed for the checks and values below,
                // independent of the caller's object.
                CAdxSolution cadxSolution = new CAdxSolution(this._cfgConfig);
                cadxSolution.FromXml(xmlDocument);
                // The caller's solution object is refreshed from the server copy as a side effect.
                // This happens even if a later check fails.
                pAdxSol.FromXml(xmlDocument);
                // A BUSOBJ module already in solution.xml means the solution is published
                // elsewhere.
                if (xmlDocument.SelectSingleNode("/solution/module[@family='BUSOBJ']") != null)
                {
                    sadFsq.Close();
                    this._busobjScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(this._txtHelper.GetText("errSolDejaBoPub"), this._txtHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                // An application component that is not ACTIVE means the solution has no usable
                // folder configuration, so publishing stops here.
                if (cadxSolution.ComponentApplication.Status != CAdxComponentStatus.ACTIVE)
                {
                    sadFsq.Close();
                    this._busobjScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(this._txtHelper.GetText("errSolMustConfigure"), this._txtHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                // FOLDERS.xml is read from the same directory. The connection is closed right
                // after, because the remaining steps use only the downloaded bytes and values
                // stored in the client object.
                response = sadFsq.GetFile(pAdxSol.ConfigPath + sadFsq.PfSeparator + "FOLDERS.xml", out fileBytes);
                sadFsq.Close();
                if (response != AdxServer.CST_RESPONSE_OK)
                {
                    this._busobjScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(this._txtHelper.GetText("errGetFolders"), this._txtHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                StreamReader foldersReader = new StreamReader(new MemoryStream(fileBytes));
                string foldersXml = foldersReader.ReadToEnd();
                foldersReader.Close();
                XmlDocument foldersDocument = new XmlDocument();
                foldersDocument.LoadXml(foldersXml);
                string userX3 = "";
                string passX3 = "";
                // Becomes the host entry of the options array.
                string hostName = sadFsq.GetHostName();
                // The runtime port read from the main runtime component, not the connection port.
                // It becomes the port entry of the array.
                string adxPort = cadxSolution.ComponentRuntimeMain.GetStringValue("runtime.adxd.adxport");
                // The client's port is replaced by the runtime port before the client is handed to
                // X3AccountForm.
                sadFsq.SetPort(adxPort);
                // The connection user and password fill the last two entries of the array, the
                // system user and system password.
                string user = sadFsq.GetUser();
                string pwd = sadFsq.GetPwd();
                // The main folder is taken as the last path segment after backslashes are
                // normalised. For example, "D:\\Sage\\X3\\folders\\PROD" gives "PROD".
                string mainFolder = cadxSolution.ComponentApplication.GetStringValue("application.folders.flddirmain").Replace("\\", "/");
                // LastIndexOf returns -1 when there is no slash, so adding 1 keeps the whole
                // string. For example, "PROD" stays "PROD".
                mainFolder = mainFolder.Substring(mainFolder.LastIndexOf("/") + 1).Trim();
                // If FOLDERS.xml has no entry for that folder, this throws and is reported as
                // errUnknow.
                string language = foldersDocument.SelectSingleNode("/INFOFOLDERS/ACTUAL/FOLDER[@ID='" + mainFolder + "']/LANGS").InnerText;
                // Only the first of several languages is kept. For example, "ENG;FRA" gives "ENG".
                // A leading ";" (index 0) leaves the string untouched.
                if (language.IndexOf(";") > 0)
                {
                    // For example, "FRA;ENG;GER" gives "FRA".
                    language = language.Substring(0, language.IndexOf(";"));
                }
                // The wait alert is closed before the modal account dialog opens, so it does not
                // stay on screen during user input.
                this._busobjScopePane.Console.FastDialog.CloseAlert();
                // The dialog receives the client, the main folder and the first language, and
                // returns the ERP user and password.
                X3AccountForm x3AccountForm = new X3AccountForm(sadFsq, mainFolder, language, this._cfgConfig);
                // Cancelling the account dialog returns false without a message. pstrOptionsX3Cli
                // is still null at that point.
                if (x3AccountForm.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                // These are the only values in the array that the user types.
                userX3 = x3AccountForm.UserX3;
                passX3 = x3AccountForm.PassX3;
                // Order: folder, ERP user, ERP password, language, host, runtime port, system
                // user, system password.
                pstrOptionsX3Cli = new string[]
                {
                    mainFolder,
                    userX3,
                    passX3,
                    language,
                    hostName,
                    adxPort,
                    user,
                    pwd
                };
            }
            catch (Exception ex)
            {
                // Covers parse errors, a missing folder entry and any other failure. The out
                // parameter is still null here.
                this._busobjScopePane.Console.FastDialog.CloseAlert();
                MessageBox.Show(this._txtHelper.GetText("errUnknow") + Config.LocalPlatformBr + ex.Message, this._txtHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            // Closes the alert again on success. If the dialog already closed it, this is a second
            // close.
            this._busobjScopePane.Console.FastDialog.CloseAlert();
            return true;
        }

        /// <summary>
        /// Builds the solutionbi node describing a reporting solution's database and main runtime
        /// from its live solution.xml. It returns null after showing a message on any failure, and
        /// callers treat null as "do not proceed".
        /// </summary>
        public XmlNode CreateNewNodeSolutionBi(IAdxSolution padxSolBi)
        {
            // Stays null unless the whole XML string parses.
            XmlNode result = null;
            try
            {
                // Resolves the server that hosts the reporting solution.
                IServer server = ServerProvider.GetServer(padxSolBi.Server, this._cfgConfig);
                // Any open wait alert is closed before the server check.
                this._busobjScopePane.Console.FastDialog.CloseAlert();
                // A false result returns null without a message from this method.
                if (!this._busobjCtrl.LoadServer(server, this._cfgConfig))
                {
                    this._busobjScopePane.Console.FastDialog.CloseAlert();
                    return null;
                }
                // The alert text includes the solution name, so the user sees which reporting
                // solution is being read.
                this._busobjScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, this._txtHelper.GetText("msgUpdateSolution") + "(" + padxSolBi.Name + ")");
                // The client is built from explicit connection values, as in VerifSolution.
                ISadFsq sadFsq = ClientBuilder.NewSadfsq(server.GetHostName(), server.GetPort(), server.GetUser(), server.GetPwd(), this._cfgConfig);
                string response = sadFsq.Connect();
                if (response != AdxServer.CST_RESPONSE_OK)
                {
                    this._busobjScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(this._txtHelper.GetText("errCantConnect"), this._txtHelper.GetText("errCantConnect"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return null;
                }
                byte[] fileBytes;
                // Only solution.xml is needed here, so the connection is closed right after the
                // download.
                response = sadFsq.GetFile(padxSolBi.ConfigPath + sadFsq.PfSeparator + "solution.xml", out fileBytes);
                // Closed before the response check, so both the success path and the error path
                // leave the connection closed.
                sadFsq.Close();
                if (response != AdxServer.CST_RESPONSE_OK)
                {
                    this._busobjScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(this._txtHelper.GetText("errCanGetSolution") + Config.LocalPlatformBr + response, this._txtHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return null;
                }
                StreamReader streamReader = new StreamReader(new MemoryStream(fileBytes));
                string xmlString = streamReader.ReadToEnd();
                // The reader is closed once the whole text has been read.
                streamReader.Close();
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(xmlString);
                CAdxSolution cadxSolution = new CAdxSolution(this._cfgConfig);
                cadxSolution.FromXml(xmlDocument);
                // Supplies the database login names used in the superuser and adminuser values
                // below.
                SolutionHelper solutionHelper = new SolutionHelper(cadxSolution, null, this._cfgConfig);
                // Checked after parsing, before any XML is built.
                if (cadxSolution.ComponentApplication.Status != CAdxComponentStatus.ACTIVE)
                {
                    this._busobjScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(this._txtHelper.GetText("errSolMustConfigure"), this._txtHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return null;
                }
                StringBuilder stringBuilder = new StringBuilder();
                // Values are escaped for XML as they are appended, so a quote, "<" or "&" in any
                // of them does not break LoadXml below.
                stringBuilder.Append("<solutionbi id='").Append(SecurityElement.Escape(padxSolBi.Name)).Append("'>");
                stringBuilder.Append("<host>").Append(SecurityElement.Escape(padxSolBi.Server)).Append("</host>");
                stringBuilder.Append("<path>").Append(SecurityElement.Escape(padxSolBi.ConfigPath)).Append("</path>");
                // The database start tag is left open here, and the type-specific branch below
                // adds the superuser and superpwd attributes and the closing ">".
                stringBuilder.Append("<database id='").Append(SecurityElement.Escape(cadxSolution.ComponentDatabase.Name)).Append("' ");
                // Only ORACLE, SQLSERVER and AZUREPOOL write a closing ">" for the database start
                // tag. Any other or null type leaves the tag open, so the document fails to parse
                // and null is returned.
                switch (cadxSolution.ComponentDatabase.Type?.ToUpper())
                {
                    // Oracle values: superuser from the helper's internal login, the name from the
                    // SID, and the admin account from the system login and password.
                    case "ORACLE":
                        stringBuilder.Append("superuser='" + SecurityElement.Escape(solutionHelper.GetOracleInternalLogin()) + "' superpwd='").Append(SecurityElement.Escape(cadxSolution.ComponentDatabase.GetStringValue("database.software.orainternalpwd"))).Append("'>");
                        stringBuilder.Append("<name>").Append(SecurityElement.Escape(cadxSolution.ComponentDatabase.GetStringValue("database.lornetro.orasid"))).Append("</name>");
                        stringBuilder.Append("<type>").Append(SecurityElement.Escape(cadxSolution.ComponentDatabase.Type)).Append("</type>");
                        stringBuilder.Append("<host>").Append(SecurityElement.Escape(cadxSolution.ComponentDatabase.ServerName)).Append("</host>");
                        stringBuilder.Append("<port>").Append(SecurityElement.Escape(cadxSolution.ComponentDatabase.GetStringValue("database.software.oraport"))).Append("</port>");
                        stringBuilder.Append("<os>").Append(SecurityElement.Escape(cadxSolution.ComponentDatabase.GetStringValue("component.database.platform"))).Append("</os>");
                        stringBuilder.Append("<adminuser>" + SecurityElement.Escape(solutionHelper.GetOracleSystemLogin()) + "</adminuser>");
                        stringBuilder.Append("<adminpwd>" + SecurityElement.Escape(cadxSolution.ComponentDatabase.GetStringValue("database.software.sqlsystempwd")) + "</adminpwd>");
                        break;
                    // AZUREPOOL shares the SQL Server branch, so both produce the same elements.
                    case "AZUREPOOL":
                    case "SQLSERVER":
                        // For these types, superuser and adminuser both come from
                        // GetSqlServerLogin, and both passwords come from the same sqlinternalpwd
                        // value.
                        stringBuilder.Append("superuser='" + SecurityElement.Escape(solutionHelper.GetSqlServerLogin()) + "' superpwd='").Append(SecurityElement.Escape(cadxSolution.ComponentDatabase.GetStringValue("database.software.sqlinternalpwd"))).Append("'>");
                        stringBuilder.Append("<instance>").Append(SecurityElement.Escape(cadxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlinstance"))).Append("</instance>");
                        stringBuilder.Append("<name>").Append(SecurityElement.Escape(cadxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlbase"))).Append("</name>");
                        stringBuilder.Append("<type>").Append(SecurityElement.Escape(cadxSolution.ComponentDatabase.Type)).Append("</type>");
                        stringBuilder.Append("<host>").Append(SecurityElement.Escape(cadxSolution.ComponentDatabase.ServerName)).Append("</host>");
                        // SQL Server entries always carry an empty port. The instance element
                        // identifies the server instead.
                        stringBuilder.Append("<port>").Append("").Append("</port>");
                        stringBuilder.Append("<os>").Append(SecurityElement.Escape(cadxSolution.ComponentDatabase.GetStringValue("component.database.platform"))).Append("</os>");
                        stringBuilder.Append("<adminuser>" + SecurityElement.Escape(solutionHelper.GetSqlServerLogin()) + "</adminuser>");
                        stringBuilder.Append("<adminpwd>" + SecurityElement.Escape(cadxSolution.ComponentDatabase.GetStringValue("database.software.sqlinternalpwd")) + "</adminpwd>");
                        break;
                }
                // Default link name is solution name, underscore, upper-cased short host. For
                // example, solution "SEED" on "srv01.corp" gives "SEED_SRV01".
                stringBuilder.Append("<dblink>").Append(SecurityElement.Escape(padxSolBi.Name)).Append("_").Append(SecurityElement.Escape(Server.GetShortHostName(padxSolBi.Server, this._cfgConfig).ToUpper())).Append("</dblink>");
                // The dblink element sits inside database, which is why Launch and ShowSelectedSol
                // read it through ./database/dblink.
                stringBuilder.Append("</database>");
                // The runtime block describes the main runtime: its host, adxd port, path and
                // platform.
                stringBuilder.Append("<runtime id='").Append(SecurityElement.Escape(cadxSolution.ComponentRuntimeMain.Name)).Append("' >");
                stringBuilder.Append("<host>").Append(SecurityElement.Escape(cadxSolution.ComponentRuntimeMain.ServerName)).Append("</host>");
                stringBuilder.Append("<port>").Append(SecurityElement.Escape(cadxSolution.ComponentRuntimeMain.GetStringValue("runtime.adxd.adxport"))).Append("</port>");
                stringBuilder.Append("<path>").Append(SecurityElement.Escape(cadxSolution.ComponentRuntimeMain.Path)).Append("</path>");
                stringBuilder.Append("<os>").Append(SecurityElement.Escape(cadxSolution.ComponentRuntimeMain.GetStringValue("component.runtime.platform"))).Append("</os>");
                stringBuilder.Append("</runtime>");
                stringBuilder.Append("</solutionbi>");
                // A new document is parsed from the text. A malformed string throws here and is
                // reported by the catch below.
                XmlDocument solutionBiDocument = new XmlDocument();
                solutionBiDocument.LoadXml(stringBuilder.ToString());
                // The returned element belongs to solutionBiDocument, so callers must import it
                // before appending it to another document, as Launch does.
                result = solutionBiDocument.DocumentElement;
            }
            catch (Exception ex)
            {
                // Also covers the parse failure for database types that leave the start tag open.
                this._busobjScopePane.Console.FastDialog.CloseAlert();
                MessageBox.Show(this._txtHelper.GetText("errUnknow") + Config.LocalPlatformBr + ex.Message, this._txtHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }
            // On success the alert is closed here, after the node has been built.
            this._busobjScopePane.Console.FastDialog.CloseAlert();
            return result;
        }

        /// <summary>
        /// Fills the detail list from the first solutionbi under the selected row's Tag. This works
        /// for both the rebuilt template and the raw published node, since they share these paths.
        /// </summary>
        public void ShowSelectedSol(ListViewItem pItemSelected)
        {
            // Clears, then enables the detail area, so calling it again for another row replaces
            // the single row.
            this.listView2.Items.Clear();
            this.tabSolBi.Enabled = true;
            this.listView2.Enabled = true;
            // The Tag must hold a solutionbis/solutionbi child. Without one, solutionBiNode is
            // null, the next line throws, and the exception leaves this method uncaught.
            XmlNode solutionBiNode = ((XmlNode)pItemSelected.Tag).SelectSingleNode("./solutionbis/solutionbi");
            string solutionBiId = solutionBiNode.Attributes["id"].InnerText;
            // host and path are required, while the four values read below fall back to "" when
            // their elements are missing.
            string storedHost = solutionBiNode.SelectSingleNode("./host").InnerText;
            string solutionPath = solutionBiNode.SelectSingleNode("./path").InnerText;
            // Fetched again on each selection, so solutions added locally since Launch are taken
            // into account.
            CAdxSolutionList solList = ModuleCtrl.getSolutionListDelegate();
            string fullHostName = null;
            string localServer = "";
            string solutionLabel = "";
            string lockedText = this._txtHelper.GetText("motNo");
            // A raw stored node without a runtime element shows an empty port rather than
            // throwing.
            string runtimePort = solutionBiNode.SelectSingleNode("./runtime/port")?.InnerText ?? "";
            string databaseName = solutionBiNode.SelectSingleNode("./database/name")?.InnerText ?? "";
            string databaseType = solutionBiNode.SelectSingleNode("./database/type")?.InnerText ?? "";
            string dbLink = solutionBiNode.SelectSingleNode("./database/dblink")?.InnerText ?? "";
            int imageIndex = 0;
            ListViewItem listViewItem = null;
            try
            {
                // Failures are swallowed, and fullHostName stays null, which makes the row locked
                // below.
                fullHostName = Server.GetFullHostName(storedHost, this._cfgConfig);
            }
            catch (Exception)
            {
            }
            // A reporting solution unknown locally leaves localServer as "", which never equals a
            // resolved name or null.
            if (solList.Contains(solutionBiId))
            {
                // The local server name is used as it is, without going through GetFullHostName.
                localServer = ((IAdxSolution)solList[solutionBiId]).Server;
            }
            // Unlike Launch, the stored server is compared without resolving it, so a short name
            // against a full name shows as locked.
            if (localServer == fullHostName)
            {
                // Only reached when localServer equals the resolved name, so the id is present in
                // the list.
                IAdxSolution adxSolution = (IAdxSolution)solList[solutionBiId];
                solutionLabel = adxSolution.Label;
                // Each selection of a matched row adds another icon to imageList1.
                imageIndex = this.imageList1.Images.Add(ModuleCtrl.GetProductIcon(adxSolution.Type, true, this._cfgConfig).ToBitmap(), Color.Transparent);
                // Nine values are given for eight columns. The ninth, the locked flag, is kept as
                // a subitem but not shown.
                listViewItem = new ListViewItem(new string[]
                {
                    solutionBiId,
                    solutionLabel,
                    fullHostName,
                    runtimePort,
                    solutionPath,
                    databaseName,
                    databaseType,
                    dbLink,
                    lockedText
                }, imageIndex);
                // Assigning a Tag does not throw, so this block always takes the first assignment.
                try
                {
                    listViewItem.Tag = solutionBiNode;
                }
                catch (Exception)
                {
                    listViewItem.BackColor = Color.Red;
                    listViewItem.ForeColor = Color.White;
                    listViewItem.Tag = solutionBiNode;
                }
            }
            else
            {
                // Unmatched detail rows show no label and use the first fixed icon, greyed like
                // locked upper rows.
                lockedText = this._txtHelper.GetText("motYes");
                listViewItem = new ListViewItem(new string[]
                {
                    solutionBiId,
                    solutionLabel,
                    fullHostName,
                    runtimePort,
                    solutionPath,
                    databaseName,
                    databaseType,
                    dbLink,
                    lockedText
                }, imageIndex)
                {
                    ForeColor = SystemColors.GrayText
                };
            }
            // The Tag is always set here, so the assignments in both branches above have no
            // further effect.
            listViewItem.Tag = solutionBiNode;
            // The detail list holds only this row.
            this.listView2.Items.Add(listViewItem);
        }

        /// <summary>
        /// In a single-select list, moving to another row raises this event twice: once for the
        /// deselection, with zero items selected, and once for the new row. The clear and disable
        /// steps run both times.
        /// </summary>
        private void ListView1SelectedIndexChanged(object sender, EventArgs e)
        {
            this.listView2.Items.Clear();
            this.tabSolBi.Enabled = false;
            this.listView2.Enabled = false;
            // A single-select list makes the first selected item the only one. Clearing the
            // selection leaves the detail tab disabled.
            if (this.listView1.SelectedItems != null && this.listView1.SelectedItems.Count > 0)
            {
                // Only the first selected item is passed, since MultiSelect is false.
                this.ShowSelectedSol(this.listView1.SelectedItems[0]);
            }
        }

        /// <summary>
        /// Runs the publish flow: pick a solution, reject duplicates, verify the solution and
        /// collect the account, choose the reporting solution, build its node, run the
        /// configurator, then reload and refresh.
        /// </summary>
        protected void ButtonAdd_Click(object sender, EventArgs e)
        {
            // The chooser lists every solution known to the module. A result other than OK ends
            // the flow with nothing changed.
            FrmLstSol frmLstSol = new FrmLstSol(ModuleCtrl.getSolutionListDelegate(), this._cfgConfig);
            if (frmLstSol.ShowDialog() == DialogResult.OK)
            {
                // The chosen solution's Name is compared with the id column of the existing rows.
                IAdxSolution selectedSolution = frmLstSol.SelectedSolution;
                // Stays null unless the loop finds a row with the same id.
                ListViewItem publishedItem = null;
                foreach (ListViewItem listViewItem in this.listView1.Items)
                {
                    // Duplicate check by solution id (column 0) only, including locked rows, so
                    // the same id cannot be published twice from this console.
                    if (listViewItem.SubItems[0].Text == selectedSolution.Name)
                    {
                        publishedItem = listViewItem;
                        // The loop stops at the first match, and the flow ends after this message.
                        MessageBox.Show(this._txtHelper.GetText("msgAlreadyPublishedSol", "DEFAULT"), this._txtHelper.GetText("titPublication"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        break;
                    }
                }
                if (publishedItem == null)
                {
                    // Filled by VerifSolution only when it returns true.
                    string[] optionsX3Cli;
                    // VerifSolution shows its own messages, so a false result ends the flow
                    // silently.
                    if (this.VerifSolution(selectedSolution, out optionsX3Cli))
                    {
                        // By default a solution is its own reporting solution. Answering Yes lets
                        // another be chosen, and cancelling that chooser abandons the whole
                        // publish.
                        IAdxSolution adxSolBi = selectedSolution;
                        // Yes opens the reporting solution chooser, No keeps the solution as its
                        // own reporting solution, and Cancel stops.
                        DialogResult dialogResult = MessageBox.Show(this._txtHelper.GetText("msgAskUseSolBi"), this._txtHelper.GetText("titPublication"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (dialogResult != DialogResult.Cancel)
                        {
                            if (dialogResult == DialogResult.Yes)
                            {
                                // The reporting solution chooser receives the same module solution
                                // list.
                                FrmLstSolBi frmLstSolBi = new FrmLstSolBi(ModuleCtrl.getSolutionListDelegate(), this._cfgConfig);
                                if (frmLstSolBi.ShowDialog() == DialogResult.OK)
                                {
                                    adxSolBi = frmLstSolBi.SelectedSolution;
                                }
                                else
                                {
                                    // A null reporting solution skips the rest of the publish.
                                    adxSolBi = null;
                                }
                            }
                            if (adxSolBi != null)
                            {
                                // Node construction contacts the reporting solution's server, and
                                // returns null after showing its own message.
                                XmlNode solutionBiNode = this.CreateNewNodeSolutionBi(adxSolBi);
                                if (solutionBiNode != null)
                                {
                                    IAdxConfigurator adxConfigurator = null;
                                    // The module element of the server document becomes the root
                                    // of a separate document that the configurator receives.
                                    XmlDocument xmlDocument = new XmlDocument();
                                    xmlDocument.LoadXml(this._xmlBusObjServer.DocumentElement.SelectSingleNode("./module").OuterXml);
                                    IAdxComponent busObjComponent = CAdxComponentFactory.GetAdxComponentFromType("BUSOBJ", true, this._cfgConfig);
                                    // Parsed only to read Version, which selects the configurator.
                                    busObjComponent.FromXml(xmlDocument);
                                    // Version strings starting V16, 16 or V6 use the V6
                                    // configurator. Anything else, including an empty version,
                                    // uses the newer one.
                                    if (busObjComponent.Version.StartsWith("V16") || busObjComponent.Version.StartsWith("16") || busObjComponent.Version.StartsWith("V6"))
                                    {
                                        // The publish configurator receives the solution, the
                                        // reporting node and the eight-entry options array built
                                        // by VerifSolution.
                                        adxConfigurator = new BusObjConfiguratorV6(xmlDocument, "publish", selectedSolution, solutionBiNode, optionsX3Cli, this._busobjCtrl, this._cfgConfig);
                                    }
                                    else
                                    {
                                        // Same arguments as the V6 path. Only the configurator
                                        // class differs.
                                        adxConfigurator = new BusObjNewConfigurator(xmlDocument, "publish", selectedSolution, solutionBiNode, optionsX3Cli, this._busobjCtrl, this._cfgConfig);
                                    }
                                    // The progress form runs the configurator modally. Its result
                                    // is not checked, so the reload and refresh below happen
                                    // whatever the outcome.
                                    AdxFrmProgress adxFrmProgress = new AdxFrmProgress(adxConfigurator, this._cfgConfig);
                                    adxFrmProgress.FormTitle = this._txtHelper.GetText("msgPublishBusObj");
                                    adxFrmProgress.ShowDialog();
                                    // The progress trace is copied only into a panel-specific
                                    // trace, never into the global one.
                                    if (this._traceHelper != Config.GLOBALTRACE)
                                    {
                                        // A dashed line separates this run from earlier entries in
                                        // the panel's trace.
                                        this._traceHelper.Info("------------------------------------------------------------------\r\n" + adxFrmProgress.StrTrace);
                                    }
                                    // The server document is reloaded before the refresh so the
                                    // list reflects what the configurator changed.
                                    this._busobjScopePane.LoadBusObjServer(this._xmlBusObjServer);
                                    // Refreshing rebuilds the list from the updated server
                                    // document, which replaces the rows seen before the publish.
                                    this.Refresh_ButtonClick(null, null);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unpublishes the selected row after a confirmation, using the same version rule as
        /// ButtonAdd_Click to pick the configurator.
        /// </summary>
        protected virtual void ButtonDel_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selection.
            if (this.listView1.SelectedItems == null || this.listView1.SelectedItems.Count == 0)
            {
                return;
            }
            // Column 3 holds the locked flag. Only rows showing "motNo", meaning resolved locally,
            // may be unpublished.
            if (this.listView1.SelectedItems[0].SubItems[3].Text == this._txtHelper.GetText("motNo"))
            {
                // The local list supplies the solution object handed to the configurator.
                CAdxSolutionList solList = ModuleCtrl.getSolutionListDelegate();
                // The Tag is either the rebuilt template or the raw published node. Both carry the
                // solution id and a solutionbis/solutionbi child.
                XmlNode publishedNode = (XmlNode)this.listView1.SelectedItems[0].Tag;
                // For editable rows this is the regenerated or copied reporting node held in the
                // Tag.
                XmlNode solutionBiNode = publishedNode.SelectSingleNode("./solutionbis/solutionbi");
                // The solution is looked up by the published id. An id absent from the local list
                // yields whatever the indexer returns for a missing key, and the configurator
                // receives that.
                IAdxSolution adxSolutionBi = (IAdxSolution)solList[publishedNode.Attributes["id"].InnerText];
                // Answering No returns without any server call.
                if (MessageBox.Show(this._txtHelper.GetText("msgAskDecrocheBusObj"), this._txtHelper.GetText("titUnpubSol"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    IAdxConfigurator adxConfigurator = null;
                    XmlDocument xmlDocument = new XmlDocument();
                    // The module element is copied into a separate document, as in the publish
                    // flow.
                    xmlDocument.LoadXml(this._xmlBusObjServer.DocumentElement.SelectSingleNode("./module").OuterXml);
                    IAdxComponent busObjComponent = CAdxComponentFactory.GetAdxComponentFromType("BUSOBJ", true, this._cfgConfig);
                    // Parsed only to read Version for the configurator choice.
                    busObjComponent.FromXml(xmlDocument);
                    if (busObjComponent.Version.StartsWith("V16") || busObjComponent.Version.StartsWith("16") || busObjComponent.Version.StartsWith("V6"))
                    {
                        // The unpublish overloads take no account options, unlike publish.
                        adxConfigurator = new BusObjConfiguratorV6(xmlDocument, "unpublish", adxSolutionBi, solutionBiNode, this._busobjCtrl, this._cfgConfig);
                    }
                    else
                    {
                        // Same arguments as the V6 unpublish configurator.
                        adxConfigurator = new BusObjNewConfigurator(xmlDocument, "unpublish", adxSolutionBi, solutionBiNode, this._busobjCtrl, this._cfgConfig);
                    }
                    // The progress result is not checked before the reload.
                    AdxFrmProgress adxFrmProgress = new AdxFrmProgress(adxConfigurator, this._cfgConfig);
                    adxFrmProgress.FormTitle = this._txtHelper.GetText("titUnpubSol");
                    adxFrmProgress.ShowDialog();
                    // The trace is appended only when the panel has its own trace.
                    if (this._traceHelper != Config.GLOBALTRACE)
                    {
                        this._traceHelper.Info("------------------------------------------------------------------\r\n" + adxFrmProgress.StrTrace);
                    }
                    // The server document is reloaded so the refresh shows the state after the
                    // unpublish.
                    this._busobjScopePane.LoadBusObjServer(this._xmlBusObjServer);
                    this.Refresh_ButtonClick(null, null);
                    // This return sits inside the confirmed branch, ending the method after the
                    // refresh.
                    return;
                }
            }
            else
            {
                // Locked rows show motYes, so this message is their only outcome.
                MessageBox.Show(this._txtHelper.GetText("msgLockedSol"), this._txtHelper.GetText("titUnpubSol"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// The body creates an XmlDocument and discards it, so clicking touches no list, server or
        /// file.
        /// </summary>
        protected void ButtonPublish_Click(object sender, EventArgs e)
        {
            // ButtonPublish_Click is wired to a button that is left out of the toolbar array.
            new XmlDocument();
        }

        /// <summary>
        /// The null-conditional call shows nothing when the help resource cannot be loaded. A new
        /// Button is passed as the control argument.
        /// </summary>
        public void HelpBusObj(object sender, EventArgs e)
        {
            ((HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", this._cfgConfig))?.ShowHelpTopic(new Button(), "CONSOLE/SRVBUSOBJ.htm");
        }
    }
}
