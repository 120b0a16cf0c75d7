/*
 * Lists the SYRACUSE-family components of a solution, checks each one on its own background
 * thread, and lets the user edit the activated row and save it back. Load rebuilds the rows from
 * the solution's components. Launch then rewrites the cells and starts one ItemUpdater thread per
 * row, and each thread writes its state and version back through Invoke. Activating a row loads
 * its XML into xmlComp and builds an AdxComposant editor under the list; edits set
 * HasBeenModified, which Save, Load and activation clear and which drives the confirmation
 * prompts. Toolbar, menu and copy actions find their row through GetSelectedSyracuseGrid, and most
 * row actions need xmlComp to be non-null.
 */
namespace BeldeLix.Console.Solution.ResultPanes
{
    using BeldeLix.Console.AdxComponents;
    using BeldeLix.Console.CommonControls;
    using BeldeLix.Console.Modules;
    using BeldeLix.Console.ModulesCommons;
    using BeldeLix.Console.Resources;
    using BeldeLix.Console.Resources.Configuration;
    using BeldeLix.Console.Resources.Texts;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Result pane for the SYRACUSE components of one solution. Rows are built by Load and
    /// refreshed by Launch, and the editor under the list is created each time a row is activated.
    /// </summary>
    public class SolutionSyracusesPanel : SolutionPanelBase
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Editor for the activated row, replaced on every successful activation.
        /// GetUpdatedSyracuseComponent reads its parameter names and values, and Save reads its
        /// Changed flag, so both need a row to have been activated first.
        /// </summary>
        private AdxComposant compSyracuse;
        private IContainer components;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolBar toolBar1;
        private ToolBarButton btRunStart;
        private ToolBarButton btRunStop;
        private ToolBarButton btRunRestart;
        private ToolBarButton toolBarButton1;
        private ToolBarButton btRunUsers;
        private ToolBarButton toolBarButton2;
        private ToolBarButton btRunRefresh;
        private ToolBarButton toolBarButton3;
        private ToolBarButton btRunHelp;
        private Panel panel3;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private Panel panelMainSyracuse;
        private Splitter splitter1;
        private ListView lvSyracuses;
        /// <summary>
        /// Save button kept from ContructActionToolBar so that RefreshButtonControl can enable or
        /// disable it when the selection changes.
        /// </summary>
        private CToolBarButton _buttonSave;

        /// <summary>
        /// XML of the activated row's component. It is null after Load, while an activation is in
        /// progress, and after a failed load; the toolbar row actions, both edit menus and the
        /// delete action return early while it is null.
        /// </summary>
        private XmlDocument xmlComp;
        /// <summary>
        /// ItemUpdater holds the state for a single list row while it is checked on a background
        /// thread. The constructor runs on the UI thread, and Update runs on the worker thread.
        /// </summary>
        public class ItemUpdater
        {
            /// <summary>
            /// Row this updater reports into. Its Tag holds the component, and Update reads the
            /// server and port columns from it.
            /// </summary>
            public ListViewItem LvItem { get; set; }

            /// <summary>
            /// State and version texts written by Update on the worker thread and copied into the
            /// row by UpdateTexts on the UI thread. Invoke waits until UpdateTexts has finished, so
            /// the values set before the call are the ones shown.
            /// </summary>
            private string strTxtEtat = "";
            private string strTxtVersion = "";

            private readonly Config _cfgConfig;
            private readonly SolutionCtrl _solutionCtrl;
            private readonly SolutionScopePane _solutionScopePane;
            private readonly IText _txtHelper;

            /// <summary>
            /// Keeps the row, the controller and the configuration for use on the worker thread,
            /// and loads the localized texts from the configuration.
            /// </summary>
            public ItemUpdater(ListViewItem plvItem, SolutionCtrl psolutionCtrl, SolutionScopePane psolutionScopePane, Config pConfig)
            {
                LvItem = plvItem;
                _cfgConfig = pConfig;

                _solutionCtrl = psolutionCtrl;
                _solutionScopePane = psolutionScopePane;
                // The text helper is fetched once here on the UI thread, so the constructor can
                // set the placeholder texts below.
                _txtHelper = ResourceHelper.GetText(_cfgConfig);

                // Indexes 4 and 7 are the State and Tech version columns. They show "please wait"
                // until Update reports its result.
                plvItem.SubItems[4].Text = _txtHelper.GetText("lblPleaseWait");
                plvItem.SubItems[7].Text = _txtHelper.GetText("lblPleaseWait");
            }

            public void Update()
            {
                // Column 1 holds the server name and column 2 the port. Launch fills the port from
                // the solution's main runtime just before this updater is created.
                string strComp = LvItem.SubItems[1].Text;
                string strPort = LvItem.SubItems[2].Text;

                // The server handle is fetched before the status check because the branch for a
                // component that is not active sets its port.
                BeldeLix.Console.Comm.Client.IServer server = BeldeLix.Console.Comm.ServerProvider.GetServer(strComp, _cfgConfig);

                // The component status picks the path: a component whose status is not OK is
                // probed on its own port, and with no port it is marked unknown. An OK component
                // is shown as idle and its runtime version is queried.
                if (((IAdxComponent)LvItem.Tag).Status != CAdxComponentStatus.ACTIVE)
                {
                    if (string.IsNullOrEmpty(strPort))
                    {
                        strTxtEtat = ResourceHelper.GetText(_cfgConfig).GetText("lblStateUnknow");
                        strTxtVersion = "???";
                        // The unknown state is shown in columns 4 and 7 before returning here.
                        try
                        {
                            LvItem.ListView.Invoke(new myMethodDelegate(UpdateTexts));
                        }
                        catch (Exception)
                        {
                        }
                        return;
                    }
                    else
                    {
                        // With a port present the server is pointed at that port, and control
                        // falls through to the final Invoke.
                        server.SetPort(strPort);
                    }
                }
                else
                {
                    // An active component is shown as idle, and its version comes from the
                    // controller. The query runs on this worker thread so that a slow server does
                    // not block the console.
                    strTxtEtat = ResourceHelper.GetText(_cfgConfig).GetText("lblIdle");
                    string version;
                    // GetRuntimeVersion reports success through its return value and the version
                    // through the out parameter. On failure the version column shows "???".
                    if (_solutionCtrl.GetRuntimeVersion((IAdxComponent)LvItem.Tag, out version, true, _cfgConfig))
                    {
                        strTxtVersion = version;
                    }
                    else
                    {
                        strTxtVersion = "???";
                    }

                }

                // Any exception from Invoke is swallowed. For example, the list may have been
                // disposed or reloaded before a slow probe returns, and a failure at that point
                // must not bring down the background thread.
                try
                {
                    // Update runs on a worker thread started by Launch, and ListView subitems may
                    // only be changed on the UI thread, so the text change is marshalled through
                    // Invoke.
                    LvItem.ListView.Invoke(new myMethodDelegate(UpdateTexts));
                }
                catch (Exception)
                {
                }

            } // end of Update()

            /// <summary>
            /// Parameterless delegate type used to pass UpdateTexts to Control.Invoke.
            /// </summary>
            public delegate void myMethodDelegate();
            /// <summary>
            /// Runs on the UI thread through Invoke and copies the two texts into the State (4) and
            /// Tech version (7) columns.
            /// </summary>
            public void UpdateTexts()
            {
                LvItem.SubItems[4].Text = strTxtEtat;
                LvItem.SubItems[7].Text = strTxtVersion;
            }
        }
        /// <summary>
        /// InitializeComponent must run before InitForm, because InitForm sets images, texts and
        /// handlers on the controls that InitializeComponent creates.
        /// </summary>
        public SolutionSyracusesPanel(ModuleSolution pmodSolution,
            IAdxSolution padxSol,
            Config pConfig) : base(pmodSolution, padxSol, pConfig)
        {
            this.InitializeComponent();
            InitForm();
        }

        # region Overridden controls method
        /// <summary>
        /// Finishes the designer layout with localized texts, icons and list settings that depend
        /// on the configuration.
        /// </summary>
        private void InitForm()
        {
            toolBar1.ImageList = new ImageList
            {
                ColorDepth = ColorDepth.Depth32Bit,
                ImageSize = new Size(16, 16)
            };
            // The icons are added in the same order as the ImageIndex values set below, so start
            // is 0 and help is 5. Changing the order of these Add calls changes the icon each
            // button shows.
            toolBar1.ImageList.Images.Add((Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "start16.ico", _cfgConfig));
            toolBar1.ImageList.Images.Add((Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "stop16.ico", _cfgConfig));
            toolBar1.ImageList.Images.Add((Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "restart16.ico", _cfgConfig));
            toolBar1.ImageList.Images.Add((Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "users16.ico", _cfgConfig));
            toolBar1.ImageList.Images.Add((Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "refresh16.ico", _cfgConfig));
            toolBar1.ImageList.Images.Add((Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "help16.ico", _cfgConfig));
            this.btRunStart.ImageIndex = 0;
            this.btRunStop.ImageIndex = 1;
            this.btRunRestart.ImageIndex = 2;
            this.btRunUsers.ImageIndex = 3;
            this.btRunRefresh.ImageIndex = 4;
            this.btRunHelp.ImageIndex = 5;

            this.btRunStart.ToolTipText = _txtHelper.GetText("tipRunStart");
            this.btRunStop.ToolTipText = _txtHelper.GetText("tipRunStop");
            this.btRunRestart.ToolTipText = _txtHelper.GetText("tipRunReStart");
            this.btRunUsers.ToolTipText = _txtHelper.GetText("tipRunUsers");
            // Invalidate redraws the toolbar so the new images and tooltips appear. The click
            // handler is attached once here, and ToolBar1_ButtonClick dispatches on the button's
            // position.
            this.toolBar1.Invalidate(true);
            this.toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(ToolBar1_ButtonClick);

            // The headers are set in column order. Column 4 is the state and column 7 the tech
            // version, the two columns that ItemUpdater and Launch overwrite.
            this.columnHeader1.Text = _txtHelper.GetText("hdrName");
            this.columnHeader2.Text = _txtHelper.GetText("hdrServer");
            this.columnHeader3.Text = _txtHelper.GetText("hdrPort");
            this.columnHeader4.Text = _txtHelper.GetText("hdrPath");
            this.columnHeader5.Text = _txtHelper.GetText("hdrState");
            this.columnHeader6.Text = _txtHelper.GetText("hdrType");
            this.columnHeader7.Text = _txtHelper.GetText("hdrStatus");
            this.columnHeader8.Text = _txtHelper.GetText("hdrTechVersion");
            this.lvSyracuses.MultiSelect = false;
            this.lvSyracuses.FullRowSelect = true;
            this.lvSyracuses.HideSelection = false;
            // The small image list starts empty. Load and Launch append one icon per row and point
            // each row at the last index.
            this.lvSyracuses.SmallImageList = new ImageList
            {
                ColorDepth = ColorDepth.Depth32Bit,
                ImageSize = new Size(16, 16)
            };
            // The splitter and the editor panel stay hidden until a row is activated and its XML
            // loads.
            this.splitter1.Visible = false;
            this.panelMainSyracuse.Visible = false;

            labelMainTitle.Text = _txtHelper.GetText("tbcSyracuses");
            icoSol.Image = ((Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "syracuses.ico", _cfgConfig)).ToBitmap();
            // The list shows the panel's own context menu, so right-click actions match the rest
            // of the panel.
            lvSyracuses.ContextMenuStrip = ContextMenuStrip;
        }

        /// <summary>
        /// Builds the toolbar, the list, the splitter and the editor panel and docks them inside
        /// panel3. Besides layout it attaches the list's ItemActivate and SelectedIndexChanged
        /// handlers and the copy menu item's Click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.btRunStart = new System.Windows.Forms.ToolBarButton();
            this.btRunStop = new System.Windows.Forms.ToolBarButton();
            this.btRunRestart = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.btRunUsers = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.btRunRefresh = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.btRunHelp = new System.Windows.Forms.ToolBarButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lvSyracuses = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelMainSyracuse = new System.Windows.Forms.Panel();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icoSol)).BeginInit();
            this.panelMain.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(1000, 500);

            // 
            // labelRightTitle
            // 
            this.labelRightTitle.Size = new System.Drawing.Size(1550, 16);

            // 
            // labelServerVersion
            // 
            this.labelServerVersion.Size = new System.Drawing.Size(1460, 16);

            // 
            // panelMain
            // 
            this.panelMain.AutoScroll = true;
            this.panelMain.Controls.Add(this.panel3);
            this.panelMain.Controls.Add(this.toolBar1);
            this.panelMain.Size = new System.Drawing.Size(1000, 436);

            // 
            // toolBar1
            // 
            this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.btRunStart,
            this.btRunStop,
            this.btRunRestart,
            this.toolBarButton1,
            this.btRunUsers,
            this.toolBarButton2,
            this.btRunRefresh,
            this.toolBarButton3,
            this.btRunHelp});
            this.toolBar1.ButtonSize = new System.Drawing.Size(16, 16);
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.Location = new System.Drawing.Point(3, 3);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(990, 42);
            this.toolBar1.TabIndex = 0;
            // 
            // btRunStart
            // 
            this.btRunStart.Name = "btRunStart";
            this.btRunStart.Text = "Start";
            // 
            // btRunStop
            // 
            this.btRunStop.Name = "btRunStop";
            this.btRunStop.Text = "Stop";
            // 
            // btRunRestart
            // 
            this.btRunRestart.Name = "btRunRestart";
            this.btRunRestart.Text = "Restart";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Name = "toolBarButton1";
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // btRunUsers
            // 
            this.btRunUsers.Name = "btRunUsers";
            this.btRunUsers.Text = "Connected users";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Name = "toolBarButton2";
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // btRunRefresh
            // 
            this.btRunRefresh.Name = "btRunRefresh";
            this.btRunRefresh.Text = "Refresh";
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.Name = "toolBarButton3";
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // btRunHelp
            // 
            this.btRunHelp.Name = "btRunHelp";
            this.btRunHelp.Text = "Help";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lvSyracuses);
            this.panel3.Controls.Add(this.splitter1);
            this.panel3.Controls.Add(this.panelMainSyracuse);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 45);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(990, 384);
            this.panel3.TabIndex = 1;
            // 
            // lvSyracuses
            // 
            this.lvSyracuses.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lvSyracuses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
            this.lvSyracuses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSyracuses.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvSyracuses.FullRowSelect = true;
            this.lvSyracuses.GridLines = true;
            this.lvSyracuses.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvSyracuses.HideSelection = false;
            this.lvSyracuses.Location = new System.Drawing.Point(0, 0);
            this.lvSyracuses.MultiSelect = false;
            this.lvSyracuses.Name = "lvRuntimes";
            this.lvSyracuses.Size = new System.Drawing.Size(990, 181);
            this.lvSyracuses.TabIndex = 0;
            this.lvSyracuses.UseCompatibleStateImageBehavior = false;
            this.lvSyracuses.View = System.Windows.Forms.View.Details;
            this.lvSyracuses.ItemActivate += new System.EventHandler(LvSyracuses_ItemActivate);
            this.lvSyracuses.SelectedIndexChanged += new System.EventHandler(LvSyracuses_SelectedItemChange);

            this.columnHeader1.Width = 80;
            this.columnHeader2.Width = 100;
            this.columnHeader4.Width = 100;
            this.columnHeader7.Width = 120;
            this.columnHeader8.Width = 220;

            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 181);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(990, 3);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // panelMainSyracuse
            // 
            this.panelMainSyracuse.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelMainSyracuse.Location = new System.Drawing.Point(0, 184);
            this.panelMainSyracuse.Name = "panelMainRuntime";
            this.panelMainSyracuse.Size = new System.Drawing.Size(990, 200);
            this.panelMainSyracuse.TabIndex = 1;
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
            // 
            // SolutionRuntimesPanel
            // 
            this.Name = "SolutionRuntimesPanel";
            this.Size = new System.Drawing.Size(1000, 500);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.icoSol)).EndInit();
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Builds the action menu entries for this pane and stores them in _actionMenu as an array.
        /// The refresh and help entries use the same handlers as the toolbar buttons.
        /// </summary>
        protected override void ConstructActionMenu()
        {
            var actionMenu = new List<IMenuEntry>();

            // Ajouter un syracuse
            var action = new CMenuEntry(_txtHelper.GetText("btnAddSyracuse"), (Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "runtime16new.ico", _cfgConfig), this.AddSyracuse_Click)
            {
            };
            actionMenu.Add(action);

            // paramétrer
            var action1 = new CMenuEntry(_txtHelper.GetText("mnuConfigureSyracuse"), (Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "runtime16link.ico", _cfgConfig), this.ConfigSyracuse_Click)
            {
            };
            actionMenu.Add(action1);

            // depublier
            var action2 = new CMenuEntry(_txtHelper.GetText("mnuUnConfigureSyracuse"), (Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "runtime16del.ico", _cfgConfig), this.DeleteSyracuse_Click)
            {
            };
            actionMenu.Add(action2);

            // nouvel item pour séparateur
            var separatorRefresh = new CMenuEntry
            {
                Separator = true
            };
            actionMenu.Add(separatorRefresh);

            // Editer environnement
            IAdxSolution selectedSolution = (IAdxSolution)this._scopePane.SelectedElement.Tag;
            var action3 = new CMenuEntry(_txtHelper.GetText("mnuEditEnv"), (Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "bat16.ico", _cfgConfig), this.MnuEditEnv_Click)
            {
            };
            actionMenu.Add(action3);

            // Editer tmp
            var action4 = new CMenuEntry(_txtHelper.GetText("mnuEditTmpDir"), (Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "tree16.ico", _cfgConfig), this.MnuEditTmpDir_Click)
            {
            };
            actionMenu.Add(action4);

            // nouvel item pour séparateur
            var separatorRefresh2 = new CMenuEntry
            {
                Separator = true
            };
            actionMenu.Add(separatorRefresh2);


            var refreshAction = new CMenuEntry(_txtHelper.GetText("btnRefresh"), (Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "refresh16.ico", _cfgConfig), new EventHandler(this.Refresh_ButtonClick));
            actionMenu.Add(refreshAction);
            var helpAction = new CMenuEntry(_txtHelper.GetText("btnHelp"), (Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "help16.ico", _cfgConfig), new EventHandler(HelpSolution));
            actionMenu.Add(helpAction);


            // The list is turned into a fixed array in _actionMenu, which the base pane reads.
            this._actionMenu = actionMenu.ToArray();
        }

        /// <summary>
        /// Drives the Save button. It is true only for a selected component whose status is ACTIVE.
        /// </summary>
        private bool CanSaveAdxInstall
        {
            get
            {
                // Saving is allowed only when the selected component's status is OK. With no
                // selection the status compares as null, which means no saving.
                return (this._selectedCompSyracuse?.Status != CAdxComponentStatus.ACTIVE) ? false : true;
            }
        }
        /// <summary>
        /// Called after each selection change, so the Save button follows the row that is now
        /// selected.
        /// </summary>
        private void RefreshButtonControl()
        {
            this._buttonSave.Enabled = this.CanSaveAdxInstall;
        }

        /// <summary>
        /// Builds the action toolbar for this pane. The Save button's starting state comes from the
        /// selection at the time the toolbar is built, and RefreshButtonControl updates it
        /// afterwards.
        /// </summary>
        protected override void ContructActionToolBar()
        {

            var buttonSave = new CToolBarButton((Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "save16.ico", _cfgConfig))
            {
                ToolTipText = _txtHelper.GetText("tipSaveSolution"),
                Text = _txtHelper.GetText("btnSaveSolution")
            };
            // The handler is attached after construction because this constructor call takes only
            // an icon. The add button below passes its handler to the constructor instead.
            buttonSave.Clicked += this.Save_ButtonClick;
            buttonSave.Enabled = this.CanSaveAdxInstall;
            this._buttonSave = buttonSave;

            var buttonAddSyracuse = new CToolBarButton((Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "runtime16new.ico", _cfgConfig), this.AddSyracuse_Click)
            {
                ToolTipText = _txtHelper.GetText("tipAddSyracuse"),
                Text = _txtHelper.GetText("btnAddSyracuse")
            };
            var butConfigureSyracuse = new CToolBarButton((Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "runtime16link.ico", _cfgConfig))
            {
                ToolTipText = _txtHelper.GetText("tipConfigureSyracuse"),
                Text = _txtHelper.GetText("btnConfigureSyracuse")
            };
            butConfigureSyracuse.Clicked += this.ConfigSyracuse_Click;

            var butDeconfigureSyracuse = new CToolBarButton((Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "runtime16del.ico", _cfgConfig))
            {
                ToolTipText = _txtHelper.GetText("tipDeconfigureSyracuse"),
                Text = _txtHelper.GetText("btnDeconfigureSyracuse")
            };
            butDeconfigureSyracuse.Clicked += this.DeleteSyracuse_Click;

            var separatorSave = new CToolBarButton
            {
                Separator = true
            };

            IAdxSolution selectedSolution = (IAdxSolution)this._scopePane.SelectedElement.Tag;


            var separatorActionCopy = new CToolBarButton
            {
                Separator = true
            };

            // The copy button has no icon. Its text adds a fixed English suffix to the localized
            // label.
            var butCopyItem = new CToolBarButton
            {
                Text = _txtHelper.GetText("lblCopyCommandForBatchScript") + " to Configure Syracuse",
                ToolTipText = _txtHelper.GetText("lblCopyCommandForBatchScript") + ": Configure Syracuse"
            };
            butCopyItem.Clicked += this.AdxCopyForBatchSyracuse_Click;

            var butRefreshScreen = new CToolBarButton((Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "refresh16.ico", _cfgConfig), new EventHandler(this.Refresh_ButtonClick))
            {
                Text = _txtHelper.GetText("btnRefresh"),
                ToolTipText = _txtHelper.GetText("tipRefreshScreen")
            };
            var butHelp = new CToolBarButton((Icon)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.ICON, "help16.ico", _cfgConfig), new EventHandler(HelpSolution))
            {
                Text = _txtHelper.GetText("btnHelp"),
                ToolTipText = _txtHelper.GetText("tipHelp")
            };

            // Create the array containing all the buttons for the action toolbar 
            this._actionToolBar = new CToolBarButton[] {
                buttonSave,
                buttonAddSyracuse, butConfigureSyracuse, butDeconfigureSyracuse, separatorSave,
                butRefreshScreen, separatorSave,
                butCopyItem, separatorActionCopy,
                butHelp, };
        }
#endregion

#region Overridden DetailPanelBase
        /// <summary>
        /// Indicates the type of the panel (run time related)
        /// </summary>
        protected override SolutionScreenType ScreenType
        {
            // Tells the base pane that this screen is the SYRACUSE screen.
            get { return SolutionScreenType.SYRACUSES; }
        }
        #endregion

        #region Overridden SolutionPanelBase
        /// <summary>
        /// Component of the row selected last, set in LvSyracuses_SelectedItemChange and read by
        /// CanSaveAdxInstall.
        /// </summary>
        private IAdxComponent _selectedCompSyracuse;
        /// <summary>
        /// Crée un composant syracuse à écrire dans le install.xml
        /// </summary>
        /// <returns></returns>
        protected virtual IAdxComponent GetUpdatedSyracuseComponent()
        {
            // The new component is first copied from the grid's current component through XML, so
            // every value the editor does not show is kept. The values edited in the panel then
            // overwrite or extend it.
            IAdxComponent compOld = this.GetSelectedSyracuseGrid();
            // The new object is created from the factory for the SYRACUSE type and then filled
            // from the XML of the current component.
            IAdxComponent compNew = CAdxComponentFactory.GetAdxComponentFromType("SYRACUSE", true, _cfgConfig);

            compNew.FromXml(compOld.ToXml());
            // Every parameter the editor lists is written into the new component through SetOrAdd,
            // using the value the editor currently holds.
            foreach (string value in this.compSyracuse.GetParamsName())
            {
                compNew.SetOrAdd(value, this.compSyracuse.GetValue(value));
            }
            return compNew;
        }


        /// <summary>
        /// Save solution
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save_ButtonClick(Object sender, EventArgs e)
        {
            // The component to save combines the selected grid component with the editor's values,
            // so a row must have been activated before Save is used.
            IAdxComponent compInstall = GetUpdatedSyracuseComponent();

            // The information alert stays on screen while the update runs and is closed once
            // UpdateAdxInstalls returns.
            _solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgSaveAdxInstallComps"));

            // A component still marked NOK but edited by the user is flagged UPDATED before it is
            // saved.
            if (compInstall.Status == CAdxComponentStatus.IDLE && this.compSyracuse.Changed)
            {
                compInstall.Status = CAdxComponentStatus.UPDATE;
            }
            // The controller writes the merged component back to the solution's install data.
            _solutionCtrl.UpdateAdxInstalls(compInstall);
            _solutionScopePane.Console.FastDialog.CloseAlert();
            // Clearing the flag after the update means that activating another row does not ask
            // for confirmation.
            HasBeenModified = false;
        }

        /// <summary>
        /// Rebuilds the list from the solution's components and resets the editor state. The rows
        /// only get placeholder state and version texts here; Launch fills them in.
        /// </summary>
        public override bool Load()
        {
            this.panel3.SuspendLayout();

            // Only the rows are cleared. The small image list keeps its icons, and new ones are
            // appended after them.
            lvSyracuses.Items.Clear();

            // The editor and splitter are hidden again because no row is activated after a reload.
            this.panelMainSyracuse.Visible = false;
            this.splitter1.Visible = false;
            // Dropping the loaded XML disables the row actions and the edit menus until a row is
            // activated again.
            this.xmlComp = null;

            // Registers the copy menu item and the action toolbar with the base pane.
            this.SetActionToolBar(new ToolStripItem[] { copyToolStripMenuItem }, _actionToolBar);

            // Liste des syracuse depuis d'install.xml
            // comme un composant IAdxComponent
            foreach (IAdxComponent comp in this._adxSolution.Components)
            {
                // Only components of the SYRACUSE family are listed. Every other component of the
                // solution is skipped.
                if (comp.Family != "SYRACUSE")
                    continue;
                // Each row gets its own icon, appended to the shared image list. The row's image
                // index is the last position in that list, Count - 1. For example, with 3 icons
                // already present, the new row uses index 3.
                this.lvSyracuses.SmallImageList.Images.Add(ModuleCtrl.GetComponentIco(comp, _cfgConfig));

                // The eight values follow the column order: name, server, port, path, state, type,
                // install status and tech version. State and tech version start with the "running"
                // text.
                ListViewItem item = new ListViewItem(new string[]
                {
                comp.Name,
                comp.ServerName,
                comp.GetStringValue("runtime.adxd.adxport"),
                comp.Path,
                _txtHelper.GetText("lblRunning"),
                comp.Type,
                comp.GetStringValue("component.syracuse.installstatus"),
                _txtHelper.GetText("lblRunning")
                }, this.lvSyracuses.SmallImageList.Images.Count - 1)
                {
                    // The component is kept in Tag. Every later action reads it from there instead
                    // of looking the component up again.
                    Tag = comp
                };
                this.lvSyracuses.Items.Add(item);

            }

            // Layout resumes with the rows in place, and the columns are then sized to their
            // content.
            this.panel3.ResumeLayout(true);
            UIHelper.AutoResizeColumns(this.lvSyracuses);
            // A fresh list has no unsaved edits.
            this.HasBeenModified = false;
            return true;
        }


        /// <summary>
        /// Rewrites each row's cells and starts one background check per row. It only walks rows
        /// that already exist, so it runs after Load.
        /// </summary>
        public override void Launch()
        {
            // The status text and the alert are shown while the rows are prepared. The alert
            // closes as soon as the threads are started, not when the checks finish.
            _solutionScopePane.Console.SetStatusText(_txtHelper.GetText("msgLoadFull"));
            _solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgLoadFull"));
            foreach (ListViewItem lvItem in this.lvSyracuses.Items)
            {
                // The icon added here uses the IDLE status, so every row shows that status icon
                // until the next Load.
                IAdxComponent comp = (IAdxComponent)lvItem.Tag;
                // A fresh NOK icon is appended for every refresh instead of reusing an existing
                // one, so the image list keeps growing with each Launch.
                this.lvSyracuses.SmallImageList.Images.Add(ModuleCtrl.GetComponentIco("SYRACUSE", comp.Type, CAdxComponentStatus.IDLE, _cfgConfig));
                lvItem.ImageIndex = this.lvSyracuses.SmallImageList.Images.Count - 1;

                lvItem.SubItems[0].Text = comp.Name;
                lvItem.SubItems[1].Text = comp.ServerName;
                // The port column is filled from the solution's main runtime component, which
                // replaces the per-component port written by Load. ItemUpdater then reads this
                // column to probe the server.
                lvItem.SubItems[2].Text = this._adxSolution.ComponentRuntimeMain.GetStringValue("runtime.adxd.adxport");
                // These "running" texts are replaced right away, because the ItemUpdater
                // constructor below sets columns 4 and 7 to "please wait".
                lvItem.SubItems[4].Text = _txtHelper.GetText("lblRunning");
                lvItem.SubItems[5].Text = comp.Type;
                lvItem.SubItems[7].Text = _txtHelper.GetText("lblRunning");

                // The updater is built here on the UI thread, which lets its constructor write to
                // the row safely; only Update runs on the worker thread.
                SolutionSyracusesPanel.ItemUpdater item = new SolutionSyracusesPanel.ItemUpdater(lvItem, _solutionCtrl, _solutionScopePane, _cfgConfig);

                // One background thread is started per row. IsBackground is set so that pending
                // probes do not keep the process alive when the console closes.
                Thread t = new Thread(new ThreadStart(item.Update))
                {
                    IsBackground = true
                };
                t.Start();
            }
            // The list is redrawn and laid out so the new icons and texts appear before the
            // background results arrive.
            this.lvSyracuses.Invalidate(true);
            this.lvSyracuses.PerformLayout();
            _solutionScopePane.Console.FastDialog.CloseAlert();

        }

        /// <summary>
        /// Error manager when loading all the runtimes
        /// </summary>
        /// <param name="lvCurrent"></param>
        private void ErrCanGetSyracuseVersion(ListViewItem lvCurrent)
        {
            _solutionScopePane.Console.SetStatusText(_txtHelper.GetText("errCanGetRuntimeVersion"));
            lvCurrent.SubItems[4].Text = _txtHelper.GetText("lblUnknow");
            lvCurrent.SubItems[6].Text = _txtHelper.GetText("errCompNotFoundAdxInstall");
            lvCurrent.BackColor = Color.Red;
            lvCurrent.ForeColor = Color.White;
        }
#endregion

        /// <summary>
        /// Handles the embedded toolbar and picks the action from the clicked button's position in
        /// toolBar1.Buttons.
        /// </summary>
        protected void ToolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // The toolbar button order sets these indexes: 0 start, 1 stop, 2 restart, 3
            // separator, 4 users, 5 separator, 6 refresh, 7 separator, 8 help. Indexes below 5 act
            // on the selected row and need a selection. Reordering the buttons in
            // InitializeComponent changes what each index does.
            if (toolBar1.Buttons.IndexOf(e.Button) < 5)
            {
                if (this.lvSyracuses.SelectedItems.Count <= 0)
                {
                    return;
                }
                // MultiSelect is off, so index 0 is the only selected row.
                ListViewItem lvItem = this.lvSyracuses.SelectedItems[0];
                // A selection exists at this point, so this returns the same row's component as
                // lvItem.
                IAdxComponent compSyracuse = GetSelectedSyracuseGrid();

                // Row actions run only when the selected component is installed and its XML has
                // been loaded through ItemActivate. A null component also continues, because the
                // null-conditional comparison is then false.
                if (compSyracuse?.Status == CAdxComponentStatus.IDLE || xmlComp == null)
                {
                    return;
                }
                // The separator at index 3 falls through to default and does nothing.
                switch (toolBar1.Buttons.IndexOf(e.Button))
                {
                    case 0: //START
                        this.StartService(xmlComp, lvItem);
                        break;
                    case 1: //STOP
                        this.StopService(xmlComp, lvItem, true);
                        break;
                    case 2: //RESTART
                        // Restart starts the service again only when the stop reports success.
                        if (this.StopService(xmlComp, lvItem, false))
                        {
                            this.StartService(xmlComp, lvItem);
                        }
                        break;
                    // Shows the connected users of the selected component.
                    case 4:
                        // connectés
                        _solutionCtrl.ShowUsers(compSyracuse, _adxSolution, false);
                        break;
                    default:
                        break;
                }
                return;
            }

            // Buttons from index 5 onward do not need a selection. The separators at 5 and 7 match
            // no case.
            switch (toolBar1.Buttons.IndexOf(e.Button))
            {
                case 6: // REFRESH
                    {
                        // Refresh rebuilds the rows first and then starts the background checks.
                        // Launch only walks rows that already exist, so this order is required.
                        Load();
                        Launch();
                        break;
                    }
                case 8: // HELP
                    {
                        HelpSolution(sender, e);
                        break;
                    }
            }
        }

        public bool StartService(XmlDocument xmlRuntime, ListViewItem pItem)
        {
            return true;
        }

        public bool StopService(XmlDocument xmlRuntime, ListViewItem pItem, bool showConfirmation)
        {
            _solutionScopePane.Console.FastDialog.CloseAlert();
            return true;
        }


        /// <summary>
        /// Updates the selection state for the save button. When the list has no selection the
        /// method does nothing, so the previous component and the button state stay as they were.
        /// </summary>
        private void LvSyracuses_SelectedItemChange(object sender, EventArgs e)
        {

            if (lvSyracuses.SelectedItems.Count > 0)
            {
                ListViewItem lvSelectedItem = lvSyracuses.SelectedItems[0];
                // Rows whose status column reads UPDATED, in any letter case, are recoloured when
                // selected.
                if (ModuleCtrl.ConvertStatus(lvSelectedItem.SubItems[6].Text.ToUpper()) == CAdxComponentStatus.UPDATE)
                {
                    lvSelectedItem.BackColor = ConfigCST.UpdateColor;
                }
                // The "as" cast leaves the field null if Tag does not hold a component, and
                // CanSaveAdxInstall then returns false.
                _selectedCompSyracuse = lvSelectedItem.Tag as IAdxComponent;
                RefreshButtonControl();
            }
        }


        /// <summary>
        /// Loads the activated row's component XML and builds a fresh editor for it under the list.
        /// </summary>
        private void LvSyracuses_ItemActivate(object sender, EventArgs e)
        {
            // Activating another row would discard the unsaved edits, so the user has to confirm
            // first. Any answer other than Yes keeps the current editor.
            if (HasBeenModified
                && MessageBox.Show(_txtHelper.GetText("msgConfirmAsk"), _txtHelper.GetText("titConfirmAsk"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            // The XML and the flag are reset before loading, so a failed load leaves xmlComp null
            // and the row actions disabled.
            xmlComp = null;
            HasBeenModified = false;

            // This relies on ItemActivate firing only with a selection. MultiSelect is false, so
            // index 0 is the activated row.
            ListViewItem selLvItem = this.lvSyracuses.SelectedItems[0];

            try
            {
                // The controller returns the component's XML from the solution. Any exception is
                // caught below.
                xmlComp = _solutionCtrl.GetXmlValueFromComponent((IAdxComponent)selLvItem.Tag, _adxSolution);
                _solutionScopePane.Console.FastDialog.CloseAlert();
            }
            catch (Exception ex)
            {
                _solutionScopePane.Console.FastDialog.CloseAlert();
                // On failure the row shows the unknown state and a not-found message and is
                // painted white on red, so the broken row stands out.
                selLvItem.SubItems[4].Text = _txtHelper.GetText("lblUnknow");
                selLvItem.SubItems[6].Text = _txtHelper.GetText("errCompNotFoundAdxInstall");
                selLvItem.BackColor = Color.Red;
                selLvItem.ForeColor = Color.White;
                _solutionScopePane.Console.FastDialog.CloseAlert();
                // The message joins the localized error and the exception text with the platform
                // line break, is written to the trace and is shown to the user.
                string msg = _txtHelper.GetText("errLoadRuntime") + Config.LocalPlatformBr + ex.Message;
                _traceHelper.Error(msg);
                MessageBox.Show(msg, _txtHelper.GetText("msgLoadRuntime"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (xmlComp != null)
            {
                this.panelMainSyracuse.SuspendLayout();
                if (!this.panelMainSyracuse.Visible)
                {
                    // The height is set only when the panel first becomes visible. An already
                    // visible panel keeps the height the user gave it with the splitter.
                    this.panelMainSyracuse.Height = 200;
                    this.panelMainSyracuse.Visible = true;
                }
                // The previous editor is removed before a new one is created for the activated
                // row. The ValueChanged handler is attached only after LoadComponentFromXml, so
                // loading does not set HasBeenModified.
                this.panelMainSyracuse.Controls.Clear();
                this.compSyracuse = new BeldeLix.Console.CommonControls.AdxComposant(_cfgConfig, this._adxSolution)
                {
                    Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0),
                    Location = new System.Drawing.Point(3, 3),
                    Name = "adxCompSyracuse",
                    Size = new System.Drawing.Size(base.Size.Width - 8, 210),
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                    TabIndex = 0
                };
                this.panelMainSyracuse.Controls.Add(this.compSyracuse);

                // Init runs before the XML is loaded. It passes the controller's SQL datatype
                // lookup to the editor.
                this.compSyracuse.Init(_solutionCtrl.GetDatatypeForParamSQL, _cfgConfig);


                // The icon and title are built from the row's type (column 5), status (column 6,
                // upper-cased) and server (column 1).
                this.compSyracuse.Icon = ModuleCtrl.GetComponentIco("SYRACUSE", selLvItem.SubItems[5].Text, ModuleCtrl.ConvertStatus(selLvItem.SubItems[6].Text.ToUpper()), _cfgConfig);
                this.compSyracuse.Title = ModuleCtrl.GetComponentTitle("SYRACUSE", selLvItem.SubItems[5].Text, selLvItem.SubItems[1].Text, _cfgConfig);

                // The component values are read from the "/repository" node of the loaded XML.
                this.compSyracuse.LoadComponentFromXml(xmlComp, "/repository");
                this.compSyracuse.ValueChanged += new PropertyChangedEventHandler(this.AdxComposant_ValueChanged);
                this.panelMainSyracuse.ResumeLayout();
                splitter1.Visible = true;
            }

        }

        /// <summary>
        /// Any value change in the editor marks the pane as modified, and that flag triggers the
        /// confirmation prompts in ItemActivate and AddSyracuse_Click.
        /// </summary>
        protected virtual void AdxComposant_ValueChanged(object sender, PropertyChangedEventArgs e)
        {
            HasBeenModified = true;
        }

        /// <summary>
        /// Opens the installation dialog limited to the SYRACUSE family and adds the chosen
        /// component to the solution.
        /// </summary>
        protected virtual void AddSyracuse_Click(object sender, EventArgs e)
        {
            // The user is asked only when there are unsaved edits, and anything other than Yes
            // cancels the add.
            if (HasBeenModified
                && !(HasBeenModified && MessageBox.Show(_txtHelper.GetText("msgConfirmAsk"), _txtHelper.GetText("titAddRuntime"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
            {
                return;
            }

            // Creation syracuse
            AdxFrmInstallation frmAddComponent = new AdxFrmInstallation(AdxFrmInstallation.InstallationType.Component,
                null,
                _solutionCtrl.GetItemComponentDelegate,
                new string[] {"SYRACUSE"},
                null,
                false, false, _cfgConfig);

            if (frmAddComponent.ShowDialog() == DialogResult.OK)
            {
                // SelectedObject holds the component chosen in the dialog. It is read only when
                // the dialog returns OK.
                IAdxComponent newCompSyracuse = (IAdxComponent)frmAddComponent.SelectedObject;
                // The new component is added to the solution and saved at once. The list is not
                // reloaded here.
                this._adxSolution.Components.Add(newCompSyracuse);
                // The solution is saved under the new component's name right away, so the addition
                // persists even if the list is never refreshed.
                _solutionCtrl.SaveSolution(this._adxSolution, newCompSyracuse.Name, true, _cfgConfig);
            }
        }

        protected virtual void ConfigSyracuse_Click(object sender, EventArgs e)
        {
            if((!this.panelMainSyracuse.Visible))
            {
                 return;
            }

            MessageBox.Show("TODO: JDOE SYRACUSE");
        }

        protected void DeleteSyracuse_Click(Object sender, EventArgs e)
        {
            if ((!this.panelMainSyracuse.Visible) || xmlComp == null)
            {
                return;
            }

            MessageBox.Show("TODO: JDOE SYRACUSE");
        }

        /// <summary>
        /// Resolves the row that actions apply to. For example, with two rows and nothing selected
        /// it returns null, and with one row and nothing selected it returns that row's component.
        /// </summary>
        private IAdxComponent GetSelectedSyracuseGrid()
        {
            IAdxComponent compSyracuse;
            // With no selection and exactly one row, that row counts as selected. Otherwise the
            // first selected row is used, or null when nothing is selected.
            if (lvSyracuses.SelectedItems.Count == 0 && lvSyracuses.Items.Count == 1)
            {
                compSyracuse = (IAdxComponent)lvSyracuses.Items[0].Tag;
            }
            else if (lvSyracuses.SelectedItems.Count > 0)
            {
                compSyracuse = (IAdxComponent)lvSyracuses.SelectedItems[0].Tag;
            }
            else
            {
                compSyracuse = null;
            }
            return compSyracuse;
        }

        /// <summary>
        /// Passes the selected component to the base pane's batch-file handling. With two or more
        /// rows and no selection, that component is null.
        /// </summary>
        private void AdxCopyForBatchSyracuse_Click(object sender, EventArgs e)
        {
            IAdxComponent compSyracuse = GetSelectedSyracuseGrid();
            ManageRuntimeBatchFiles(compSyracuse);
        }

        /// <summary>
        /// Opens a directory viewer on the component's ebin folder on its server.
        /// </summary>
        protected void MnuEditTmpDir_Click(Object sender, System.EventArgs e)
        {
            if ((!this.panelMainSyracuse.Visible) || xmlComp == null)
            {
                return;
            }
            // xmlComp is non-null at this point, which means a row was activated; the component
            // still comes from the current selection.
            IAdxComponent compSyracuse = GetSelectedSyracuseGrid();
            string executionFile = compSyracuse.Path;
            // The path separator follows the component's platform setting. Unix uses "/ebin", and
            // any other value uses "\\ebin".
            if (compSyracuse.GetStringValue("component.runtime.platform") == ConfigCST.CST_UNIX)
            {
                executionFile += "/ebin";
            }
            else
            {
                executionFile += "\\ebin";
            }
            // The viewer opens only if the controller can load the server. Otherwise nothing
            // happens.
            BeldeLix.Console.Comm.Client.IServer server = BeldeLix.Console.Comm.ServerProvider.GetServer(compSyracuse.ServerName, _cfgConfig);
            if (_solutionCtrl.LoadServer(server, _cfgConfig))
            {
                // The directory viewer replaces this pane as the console's module panel.
                _solutionScopePane.Console.SetModulePanel(new BeldeLix.Console.ModulesCommons.ResultPanes.DirectoryFileViewer(_modSolution, executionFile, server, _cfgConfig));
            }
        }
        /// <summary>
        /// Opens the component's environment script in a file editor on its server.
        /// </summary>
        protected void MnuEditEnv_Click(Object sender, System.EventArgs e)
        {
            if ((!this.panelMainSyracuse.Visible) || xmlComp == null)
            {
                return;
            }
            IAdxComponent compSyracuse = GetSelectedSyracuseGrid();
            string executionFile = compSyracuse.Path;
            string type;
            // The platform key is built from the family, for example
            // "component.syracuse.platform". Unix opens .profile as "sh", and every other platform
            // opens bin\env.bat as "bat".
            if (compSyracuse.GetStringValue("component." + compSyracuse.Family?.ToLower() + ".platform") == ConfigCST.CST_UNIX)
            {
                // For example, a Unix component with path P opens P + "/.profile" as "sh", and any
                // other component opens P + "\bin\env.bat" as "bat".
                executionFile += "/.profile";
                type = "sh";
            }
            else
            {
                executionFile += "\\bin\\env.bat";
                type = "bat";
            }
            // As with the ebin viewer, the editor opens only when LoadServer reports success.
            BeldeLix.Console.Comm.Client.IServer server = BeldeLix.Console.Comm.ServerProvider.GetServer(compSyracuse.ServerName, _cfgConfig);
            if (_solutionCtrl.LoadServer(server, _cfgConfig))
            {
                _solutionScopePane.Console.SetModulePanel(new BeldeLix.Console.ModulesCommons.ResultPanes.FileEditorPanel(_modSolution, executionFile, type, server, _cfgConfig));
            }
        }
        /// <summary>
        /// Shows a fixed topic from the installation help file. If the resource is not found,
        /// nothing is shown.
        /// </summary>
        public void HelpSolution(Object sender, System.EventArgs e)
        {
            BeldeLix.Console.Resources.Help.HelpObject help = (BeldeLix.Console.Resources.Help.HelpObject)ResourceHelper.GetResource(BeldeLix.Console.Resources.ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig);
            if (help != null)
            {
                // A new Button is created as the control argument for the help call.
                help.ShowHelpTopic(new Button(), "CONSOLE/PROC.htm");
            }
        }
        /// <summary>
        /// Copies a one-line summary of the selected component to the clipboard. With no resolvable
        /// row it does nothing.
        /// </summary>
        private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IAdxComponent component = this.GetSelectedSyracuseGrid();
            if (component == null)
            {
                return;
            }

            // The clipboard line joins name, server, path, status, type and version. Two spaces
            // separate the fields, except one space before the version.
            string info = string.Format("{0}  {1}  {2}  {3}  {4} {5}", component.Name, component.ServerName,
                component.Path, component.Status, component.Type, component.Version);

            // For example, a component named A on server S with path P, status X, type T and
            // version V copies "A  S  P  X  T V".
            Clipboard.SetDataObject(info);

        }
    }
}
