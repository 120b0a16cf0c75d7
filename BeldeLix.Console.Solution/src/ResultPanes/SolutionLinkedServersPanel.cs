/*
 * Shows a solution's components, except those of the RUNTIME, DATABASE and APPLICATION families,
 * as rows of a details list, and fills in version numbers in the background. Load sorts rows into
 * one sorted list per family and appends them to the list view in a fixed family order. Launch
 * works only on the rows Load produced and starts one background thread per WEB, REPORT or
 * SERVERJAVA row. Each thread's ItemUpdater loads the server under a lock shared by all updaters,
 * connects, takes the admin lock, reads the version and hands the text back to the UI thread.
 * Launch and ItemUpdater find data by column position: sub-item 1 is the host, 2 the family and 5
 * the one they overwrite.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Drawing;
using System.Threading;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Comm;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Modules;


namespace BeldeLix.Console.Solution.ResultPanes
{
    /// <summary>
    /// Result pane for the components linked to a solution, with refresh and help actions in both
    /// its menu and its toolbar.
    /// </summary>
    public class SolutionLinkedServersPanel : SolutionPanelBase
    {
        #region UI
        /// <summary>
        /// Column order matters: sub-items are name 0, server 1, family 2, profile 3, type 4,
        /// version 5 and install status 6, and the code below indexes them by those numbers.
        /// </summary>
        private ListView listView1;
        private ColumnHeader columnHeader1Name;
        private ColumnHeader columnHeader2Server;
        private ColumnHeader columnHeader3Familly;
        private ColumnHeader columnHeader3Profile;
        private ColumnHeader columnHeader4Type;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        #endregion UI

        #region CONSTRUCTORS
        /// <summary>
        /// Builds the controls first, because the header, title and icon assignments below need
        /// them to exist, then fills in localized header texts and the pane's icon.
        /// </summary>
        public SolutionLinkedServersPanel(ModuleSolution pmodSolution, IAdxSolution padxSol, Config pConfig)
            : base(pmodSolution, padxSol, pConfig)
        {
            InitializeComponent();

            columnHeader1Name.Text = _txtHelper.GetText("hdrName");
            columnHeader2Server.Text = _txtHelper.GetText("hdrServer");
            columnHeader3Familly.Text = _txtHelper.GetText("hdrFamily");
            columnHeader3Profile.Text = _txtHelper.GetText("hdrConfiguration");
            columnHeader4Type.Text = _txtHelper.GetText("hdrType");
            columnHeader5.Text = _txtHelper.GetText("hdrTechVersion");
            columnHeader6.Text = _txtHelper.GetText("hdrStatus");

            // Load appends one image per listed component to this list and points each row at the
            // image it just added.
            listView1.SmallImageList = new ImageList();
            listView1.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
            listView1.SmallImageList.ImageSize = new Size(16, 16);

            labelMainTitle.Text = _txtHelper.GetText("tbcLinkServer");
            icoSol.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "serverlink32.ico", _cfgConfig)).ToBitmap();
        } 
        #endregion CONSTRUCTORS

        #region METHODS

        /// <summary>
        /// Rebuilds the list from the solution's components and always returns true; any running
        /// ItemUpdater threads keep references to the rows cleared here.
        /// </summary>
        public override bool Load()
        {
            this.listView1.Items.Clear();
            // One sorted list per displayed family group, so each group comes out ordered by its
            // key and the groups can be appended in a fixed order.
            SortedList reportItems = new SortedList();
            SortedList webItems = new SortedList();
            SortedList busObjItems = new SortedList();
            SortedList docItems = new SortedList();
            SortedList serverJavaItems = new SortedList();
            SortedList otherItems = new SortedList();

            foreach (IAdxComponent comp in _adxSolution.Components)
            {
                // Components of these three families are skipped and get neither a row nor an
                // image.
                if (comp.Family != "RUNTIME"
                    && comp.Family != "DATABASE"
                    && comp.Family != "APPLICATION") //don't list requirements not applicable here
                {
                    // The row created below uses Count - 1 as its image index, which is the image
                    // added on this line.
                    listView1.SmallImageList.Images.Add(ModuleCtrl.GetComponentIco(comp, _cfgConfig));
                    // Only REPORT components fill the profile column; for every other family it
                    // stays empty.
                    string strProf = "";
                    if (comp.Family == "REPORT")
                    {
                        strProf = comp.GetStringValue("report.service.adxsolsprof");
                    }
                    // The install status key is built from the lowercased family, e.g. family
                    // "WEB" reads "component.web.installstatus".
                    ListViewItem lvi = new ListViewItem(new string[] {
						comp.Name,
						Comm.Client.Server.GetFullHostName(comp.ServerName, _cfgConfig),
						comp.Family,
						strProf,
						comp.Type,
						comp.Version,
                        comp.GetStringValue("component." + comp.Family.ToLower() + ".installstatus")}, listView1.SmallImageList.Images.Count - 1);
                    // The component is kept on the row so Launch and ItemUpdater can pass it to
                    // the solution controller.
                    lvi.Tag = comp;

                    switch (comp.Family)
                    {
                        case "DOC":
                            // Keys concatenate name, type and server with no separator, e.g.
                            // "DOC1" + "Std" + "host1" gives "DOC1Stdhost1"; SortedList.Add throws
                            // ArgumentException when two components produce the same key.
                            docItems.Add(comp.Name + comp.Type + comp.ServerName, lvi);
                            break;
                        case "REPORT":
                            string doclang = comp.GetStringValue("report.service.adxsolsprof");
                            // The report profile is appended so that report rows with the same
                            // name, type and server but different profiles get distinct keys.
                            reportItems.Add(comp.Name + comp.Type + comp.ServerName + (string.IsNullOrEmpty(doclang) ? "" : doclang), lvi);
                            break;
                        case "WEB":
                            webItems.Add(comp.Name + comp.Type + comp.ServerName, lvi);
                            break;
                        case "BUSOBJ":
                            busObjItems.Add(comp.Name + comp.Type + comp.ServerName, lvi);
                            break;
                        case "SERVERJAVA":
                            serverJavaItems.Add(comp.Name + comp.Type + comp.ServerName, lvi);
                            break;
                        default:
                            otherItems.Add(comp.Name + comp.Type + comp.ServerName, lvi);
                            break;
                    }
                }
            }

            // Groups are appended as DOC, REPORT, WEB, BUSOBJ, SERVERJAVA, then every other
            // family; empty groups are skipped.
            if (docItems.Count > 0)
            {
                ArrayList rows = new ArrayList(docItems.Values);
                listView1.Items.AddRange((ListViewItem[])rows.ToArray(typeof(ListViewItem)));
            }
            if (reportItems.Count > 0)
            {
                ArrayList rows = new ArrayList(reportItems.Values);
                listView1.Items.AddRange((ListViewItem[])rows.ToArray(typeof(ListViewItem)));
            }
            if (webItems.Count > 0)
            {
                ArrayList rows = new ArrayList(webItems.Values);
                listView1.Items.AddRange((ListViewItem[])rows.ToArray(typeof(ListViewItem)));
            }
            if (busObjItems.Count > 0)
            {
                ArrayList rows = new ArrayList(busObjItems.Values);
                listView1.Items.AddRange((ListViewItem[])rows.ToArray(typeof(ListViewItem)));
            }
            if (serverJavaItems.Count > 0)
            {
                ArrayList rows = new ArrayList(serverJavaItems.Values);
                listView1.Items.AddRange((ListViewItem[])rows.ToArray(typeof(ListViewItem)));
            }
            if (otherItems.Count > 0)
            {
                ArrayList rows = new ArrayList(otherItems.Values);
                listView1.Items.AddRange((ListViewItem[])rows.ToArray(typeof(ListViewItem)));
            }

            // Column widths are adjusted after all rows are in place.
            UIHelper.AutoResizeColumns(listView1);
            return true;
        }

        /// <summary>
        /// Starts one version lookup thread per qualifying row and returns at once; the rows are
        /// updated later as each thread finishes.
        /// </summary>
        public override void Launch()
        {
            foreach (ListViewItem lvi in listView1.Items)
            {
                IAdxComponent aComp = (IAdxComponent)lvi.Tag;
                // The family is read back from the row's text in column 2, not from the component
                // in Tag.
                if (lvi.SubItems[2].Text == "WEB" || lvi.SubItems[2].Text == "REPORT"
                    || lvi.SubItems[2].Text == "SERVERJAVA")
                {
                    // The ItemUpdater is built here on the UI thread, so its constructor can
                    // safely set the "please wait" text before the thread starts.
                    Thread myThread = new Thread(new ItemUpdater(lvi, _solutionCtrl, _solutionScopePane, _cfgConfig).Update);
                    // Background threads do not keep the process alive if the console closes while
                    // a lookup is still running.
                    myThread.IsBackground = true;
                    myThread.Start();
                }
            }
        }

        protected override void ConstructActionMenu()
        {
            // Refresh and help are exposed here and again as toolbar buttons with the same
            // handlers.
            this._actionMenu = new IMenuEntry[] {
					new CMenuEntry(_txtHelper.GetText("btnRefresh"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), new EventHandler(Refresh_ButtonClick)),
								new CMenuEntry(_txtHelper.GetText("btnHelp"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), new EventHandler(HelpSolution))
			};
        }
        #endregion METHODS
        
        #region PROPERTIES
        protected override SolutionScreenType ScreenType
        {
            get { return SolutionScreenType.LINKED; }
        }

        /// <summary>
        /// Fetches one row's version off the UI thread and writes it into the row through the list
        /// view's Invoke.
        /// </summary>
        public class ItemUpdater
        {
            public ListViewItem LvItem { get; set; }
            private readonly Config _cfgConfig;
            private readonly SolutionCtrl _solutionCtrl;
            private readonly SolutionScopePane _solutionScopePane;
            private readonly IText _txtHelper;

            /// <summary>
            /// Static, so every updater across all rows shares it and LoadServer calls run one at a
            /// time.
            /// </summary>
            private static readonly object lockObj = new object();
            /// <summary>
            /// Index 5 is the version column, not the install status column at index 6.
            /// </summary>
            private static readonly short StateColumn = 5; 

            // Constructor
            public ItemUpdater(ListViewItem plvItem, SolutionCtrl psolutionCtrl,
                               SolutionScopePane psolutionScopePane, Config pConfig)
            {
                LvItem = plvItem;
                _cfgConfig = pConfig;
                _solutionCtrl = psolutionCtrl;
                _solutionScopePane = psolutionScopePane;
                _txtHelper = ResourceHelper.GetText(_cfgConfig);;
                // The version cell shows a waiting text until UpdateTexts replaces it.
                plvItem.SubItems[StateColumn].Text = _txtHelper.GetText("lblPleaseWait");
            }

            /// <summary>
            /// Stays empty when the admin lock is refused, so the cell is then cleared; "???" marks
            /// any other failure.
            /// </summary>
            string strTxtVersion = "";
            public delegate void myMethodDelegate();

            /// <summary>
            /// Runs on a worker thread; every step that fails sets "???" and the UI update still
            /// happens at the end.
            /// </summary>
            public void Update()
            {
                // Create server object
                IServer myServer = ServerProvider.GetServer(LvItem.SubItems[1].Text, _cfgConfig);
                // Load server if not already loaded
                lock (lockObj)
                {
                    // The shared lock only covers loading the server; the connection and version
                    // lookup below run concurrently across threads.
                    if (!_solutionCtrl.LoadServer(myServer, _cfgConfig))
                    {
                        strTxtVersion = "???";
                    }
                }
                // Skips connecting entirely when loading the server failed.
                if (strTxtVersion != "???")
                {
                    // Credentials come from the server object returned by ServerProvider for the
                    // row's host name.
                    ISadFsq adxFsq = ClientBuilder.NewSadfsq(myServer.GetHostName(), myServer.GetPort(), myServer.GetUser(), myServer.GetPwd(), _cfgConfig);
                    // Connect to server
                    if (adxFsq.Connect() != AdxServer.CST_RESPONSE_OK)
                    {
                        strTxtVersion = "???";
                    }
                    else
                    {
                        // Lock the adxadmin file ?
                        if (_solutionCtrl.AdxAdminLock((IAdxComponent)LvItem.Tag, adxFsq) == AdxServer.CST_RESPONSE_OK)
                        {
                            // Which lookup runs depends on the family text; since Launch only
                            // starts updaters for three families, the last branch serves REPORT
                            // rows.
                            string pVersion = null;
                            // Update version
                            if (LvItem.SubItems[2].Text == "WEB")
                            {
                                // WEB and SERVERJAVA rows use the same web server version call
                                // with the same arguments.
                                if (_solutionCtrl.GetWebServerVersion((IAdxComponent)LvItem.Tag, out pVersion, true, _cfgConfig))
                                {
                                    strTxtVersion = pVersion;
                                }
                                else
                                {
                                    strTxtVersion = "???";
                                }
                            }
                            else if (LvItem.SubItems[2].Text == "SERVERJAVA")
                            {
                                if (_solutionCtrl.GetWebServerVersion((IAdxComponent)LvItem.Tag, out pVersion, true, _cfgConfig))
                                {
                                    strTxtVersion = pVersion;
                                }
                                else
                                {
                                    strTxtVersion = "???";
                                }
                            }
                            else if (_solutionCtrl.GetReportVersion((IAdxComponent)LvItem.Tag, out pVersion, _cfgConfig))
                            {
                                strTxtVersion = pVersion;
                            }
                            else
                            {
                                // No report version found, so the cell shows "???".
                                strTxtVersion = "???";
                            }
                            // UnLock the adxadmin file ?
                            _solutionCtrl.AdxAdminUnLock((IAdxComponent)LvItem.Tag, adxFsq);
                        }
                    }
                    // Runs after any connection attempt, whether it succeeded or not.
                    adxFsq.Close();
                }
                // Update UI
                try
                {
                    // Controls must be changed on their own thread, so the text is set through
                    // Invoke; any exception here, such as when the row is no longer in a list
                    // view, is dropped.
                    LvItem.ListView.Invoke(new myMethodDelegate(UpdateTexts));
                }
                catch (Exception) { }
            }

            /// <summary>
            /// Called through Invoke on the UI thread, copying the result computed by Update into
            /// the version cell.
            /// </summary>
            public void UpdateTexts()
            {
                LvItem.SubItems[StateColumn].Text = strTxtVersion;
            }
        } 
        #endregion PROPERTIES

        #region MAIN_ACTIONS
        protected override void ContructActionToolBar()
        {
            // Each button gets visible text and a tooltip, while the menu entries only get text.
            this._actionToolBar = new IToolBarButton[] {
                                                    new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, 
                                                                        "refresh16.ico", _cfgConfig), 
                                                                        new EventHandler(Refresh_ButtonClick)) {
                                                                            Text = _txtHelper.GetText("btnRefresh"),
                                                                            ToolTipText = _txtHelper.GetText("tipRefreshScreen")
                                                                        },
                                                    new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, 
                                                                        "help16.ico", _cfgConfig), 
                                                                        new EventHandler(HelpSolution)) {
                                                                           Text = _txtHelper.GetText("btnHelp"),
                                                                           ToolTipText = _txtHelper.GetText("tipHelp")
                                                                        }
                                                };
        }

        /// <summary>
        /// Shows the installation help topic only when the help resource could be loaded.
        /// </summary>
        public void HelpSolution(object sender, System.EventArgs e)
        {
            HelpObject helpSolution = ((HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, 
                                                                                    "ADX_Help_Install.chm", _cfgConfig));
            if (helpSolution != null)
            {
                // A fresh Button is passed as the help owner control.
                helpSolution.ShowHelpTopic(new Button(), "CONSOLE/PROC.htm");
            }
        } 
        #endregion MAIN_ACTIONS

        /// <summary>
        /// Sets up the list as a single-selection, full-row details grid with non-clickable
        /// headers, docked to fill the main panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1Name = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2Server = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3Familly = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3Profile = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4Type = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Name = "panel1";
            // 
            // icoSol
            // 
            this.icoSol.Name = "icoSol";
            // 
            // labelRightTitle
            // 
            this.labelRightTitle.Name = "label1";
            // 
            // labelServerVersion
            // 
            this.labelServerVersion.Name = "label2";
            // 
            // panelMain
            // 
            this.panelMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelMain.AutoScroll = true;
            this.panelMain.Controls.Add(this.listView1);
            this.panelMain.DockPadding.All = 3;
            this.panelMain.Name = "panel2";
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1Name,
            this.columnHeader2Server,
			this.columnHeader3Familly,
			this.columnHeader3Profile,
			this.columnHeader4Type,
			this.columnHeader5,
			this.columnHeader6});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.Location = new System.Drawing.Point(3, 3);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(574, 426);
            this.listView1.TabIndex = 0;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1Name
            // 
            this.columnHeader1Name.Width = 100;
            // 
            // columnHeader2Server
            // 
            this.columnHeader2Server.Width = 160;
            // 
            // columnHeader4Type
            // 
            this.columnHeader4Type.Width = 80;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Width = 80;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Width = 80;
            // 
            // SolutionLinkedServersPanel
            // 
            this.Name = "SolutionLinkedServersPanel";
            this.panel1.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
