/*
 * Base result pane for one solution. The constructor ties the pane to its module, scope pane and
 * controller, then sets the product icon and titles and calls ConstructActionMenu. The runtime is
 * resolved lazily: GetSelectedRuntime falls back to GetDefaultRuntime, which caches its answer,
 * may read saved settings or ask the user in a dialog, and updates the console status text.
 * Release and RefreshSolution clear both caches, so the next SetTitles resolves the runtime again.
 * SetActionToolBar fills the context menu from toolbar buttons, and the generation methods write
 * an XML configuration and a script through SolutionHelper.
 */
namespace BeldeLix.Console.Solution.ResultPanes
{
    #region Using
    using BeldeLix.Console.AdxComponents;
    using BeldeLix.Console.Comm;
    using BeldeLix.Console.Comm.Client;
    using BeldeLix.Console.CommonControls;
    using BeldeLix.Console.Modules;
    using BeldeLix.Console.ModulesCommons;
    using BeldeLix.Console.Solution.Forms;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using Resources.Configuration;
    using BeldeLix.Console.ModulesCommons.ResultPanes;
    using System.Xml;
    #endregion

    public class SolutionPanelBase : ResultPanelBase
    {
        #region Variables
        protected IAdxSolution _adxSolution;
        protected ModuleSolution _modSolution;
        protected SolutionScopePane _solutionScopePane;
        protected SolutionCtrl _solutionCtrl;
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip contextMenuStrip;
        /// <summary>
        /// Cached default runtime. In the dialog case it is set only when the user ticks
        /// set-as-default.
        /// </summary>
        private IAdxComponent _defaultRuntime;
        /// <summary>
        /// Runtime the pane works with. GetSelectedRuntime fills it from GetDefaultRuntime only
        /// while it is null, so a subclass can assign it to override the default.
        /// </summary>
        protected IAdxComponent _selectedRuntime;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Constructors
        /// <summary>
        /// Builds only the designer controls. The solution fields stay null, so SetTitles and the
        /// runtime methods cannot run on an instance made this way.
        /// </summary>
        public SolutionPanelBase()
        {
            InitializeComponent();
        }

        public SolutionPanelBase(ModuleSolution pmodSolution, IAdxSolution padxSol, Config pConfig) : base((Modules.IModule) pmodSolution, pConfig)
        {
            _adxSolution = padxSol;
            _modSolution = pmodSolution;
            // Assumes the module's scope pane is a SolutionScopePane. Any other type throws
            // InvalidCastException here.
            _solutionScopePane = (SolutionScopePane)_modSolution.ModuleScopePane;
            _solutionCtrl = _solutionScopePane.SolutionCtrl;
            InitializeComponent();

            // Layout is suspended while the icon and titles change, so the pane lays out once at
            // ResumeLayout.
            this.SuspendLayout();

            icoSol.Image = ModuleCtrl.GetProductIcon(_adxSolution.Type, _cfgConfig).ToBitmap();

            // SetTitles goes through GetSelectedRuntime. Creating the pane for a solution with
            // several main runtimes and no saved setting can therefore open the runtime selection
            // dialog.
            SetTitles();
            this.ResumeLayout();
            this.Invalidate(true);
            // ScreenType is virtual, so a subclass override chooses which menu and toolbar set the
            // controller shows.
            this._solutionCtrl.UpdateModuleMenuAndToolBar(this.ScreenType);

            ConstructActionMenu();
        }
        #endregion


        #region Titles management (Labels, text...)
        /// <summary>
        /// Without the "runtime.adxd.adxport" key the version label is blanked, so no port from an
        /// earlier runtime stays on screen. With a port of 1801, the text is the localized
        /// lblPortNumber text followed by " 1801".
        /// </summary>
        protected void SetTitles()
        {
            labelRightTitle.Text = _adxSolution.Name;
            IAdxComponent lRuntimeComponent = GetSelectedRuntime();
            if (lRuntimeComponent != null && lRuntimeComponent.ContainsKey("runtime.adxd.adxport"))
            {
                labelServerVersion.Text = _txtHelper.GetText("lblPortNumber") + " " + lRuntimeComponent.GetStringValue("runtime.adxd.adxport");
            }
            else
            {
                labelServerVersion.Text = "";
            }
        }
        #endregion

        #region Generation functions (RAD)
        /// <summary>
        /// Writes one file set covering all the given runtimes. If the folder choice returns null
        /// or empty, nothing is written.
        /// </summary>
        protected void ManageRuntimeBatchFiles(List<IAdxComponent> adxRuntimeComponent)
        {
            string destinationDir = UIHelper.SelectDestinationDirectory();
            if (!string.IsNullOrEmpty(destinationDir))
            {
                GenerateFiles(destinationDir, adxRuntimeComponent);
            }

        }

        /// <summary>
        /// Single-component variant. It also writes nothing when no folder is chosen.
        /// </summary>
        protected void ManageRuntimeBatchFiles(IAdxComponent adxComponent)
        {
            string destinationDir = UIHelper.SelectDestinationDirectory();
            if (!string.IsNullOrEmpty(destinationDir))
            {
                GenerateFiles(destinationDir, adxComponent);
            }

        }

        /// <summary>
        /// Names come from the first runtime's Family plus "s". A family "Runtime" gives
        /// x3ConfigureRuntimes.xml, x3ConfigureRuntimes.bat on Windows (.sh elsewhere) and
        /// x3ConfigureRuntimes.tra. An empty list throws at index 0.
        /// </summary>
        private void GenerateFiles(string destinationDir, List<IAdxComponent> adxComponentRuntimes)
        {
            string extension = SolutionHelper.IsConsoleRunningOnWindows() ? ".bat" : ".sh";
            string xmlFileName = "x3Configure" + adxComponentRuntimes[0].Family + "s.xml";
            string cmdName = "x3Configure" + adxComponentRuntimes[0].Family + "s" + extension;
            string traFileName = "x3Configure" + adxComponentRuntimes[0].Family + "s.tra";
            bool generate = true;

            string fileToCheck = Path.Combine(destinationDir, cmdName);
            string xmlFileToCheck = Path.Combine(destinationDir, xmlFileName);
            // If the script or the XML already exists, any answer but Yes cancels generation, and
            // no file is written.
            if (File.Exists(fileToCheck) || File.Exists(xmlFileToCheck))
            {
                if (MessageBox.Show("Files " + fileToCheck + " or/and " + xmlFileToCheck + " already exist. Do you want to overwrite them ?", fileToCheck, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    generate = false;
                }
            }

            if (generate)
            {
                // The helper is built without an XmlDocument. The XML is saved first, and the
                // batch is given the same xmlFileName.
                SolutionHelper lHelper = new SolutionHelper(_adxSolution, (XmlDocument)null, _cfgConfig);
                lHelper.SaveSolutionXml(destinationDir, adxComponentRuntimes, xmlFileName);
                lHelper.SaveBatch(destinationDir, adxComponentRuntimes, xmlFileName, cmdName, traFileName);
            }
        }

        /// <summary>
        /// Same flow as the list version, but the names use the Family without the plural "s", e.g.
        /// x3ConfigureRuntime.xml.
        /// </summary>
        private void GenerateFiles(string destinationDir, IAdxComponent adxComponent)
        {
            string extension = SolutionHelper.IsConsoleRunningOnWindows() ? ".bat" : ".sh";
            string xmlFileName = "x3Configure" + adxComponent.Family + ".xml";
            string cmdName = "x3Configure" + adxComponent.Family + extension;
            string traFileName = "x3Configure" + adxComponent.Family + ".tra";
            bool generate = true;

            string fileToCheck = Path.Combine(destinationDir, cmdName);
            string xmlFileToCheck = Path.Combine(destinationDir, xmlFileName);
            if (File.Exists(fileToCheck) || File.Exists(xmlFileToCheck))
            {
                if (MessageBox.Show("Files " + fileToCheck + " or/and " + xmlFileToCheck + " already exist. Do you want to overwrite them ?", fileToCheck, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    generate = false;
                }
            }

            if (generate)
            {
                SolutionHelper lHelper = new SolutionHelper(_adxSolution, (XmlDocument)null, _cfgConfig);
                lHelper.SaveSolutionXml(destinationDir, adxComponent, xmlFileName);
                lHelper.SaveBatch(destinationDir, adxComponent, xmlFileName, cmdName, traFileName);
            }
        }
        #endregion

        #region Methods
       
   
        /// <summary>
        /// Disposes the designer container, which owns the context menu, before the base class
        /// disposes.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icoSol)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(800, 500);
            // 
            // label_right_title
            // 
            this.labelRightTitle.Size = new System.Drawing.Size(450, 16);
            // 
            // label_server_version
            // 
            this.labelServerVersion.Size = new System.Drawing.Size(360, 16);
            // 
            // panelMain
            // 
            this.panelMain.ContextMenuStrip = this.contextMenuStrip;
            this.panelMain.Size = new System.Drawing.Size(784, 436);
            // 
            // labelInformation
            // 
            this.labelInformation.Location = new System.Drawing.Point(500, 30);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip.Name = "contextMenuStrip1";
            this.contextMenuStrip.Size = new System.Drawing.Size(61, 4);
            // 
            // SolutionPanelBase
            // 
            this.Name = "SolutionPanelBase";
            this.Size = new System.Drawing.Size(800, 500);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.icoSol)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Properties
        public ModuleSolution ModuleSolution
        {
            get { return _modSolution; }
            set { _modSolution = value; }
        }

        /// <summary>
        /// Screen type reported to the solution controller. Subclasses override it to get their own
        /// menu and toolbar.
        /// </summary>
        protected virtual SolutionScreenType ScreenType => SolutionScreenType.SOLUTION;

        /// <summary>
        /// The designer context menu attached to panelMain, which SetActionToolBar refills.
        /// </summary>
        protected ContextMenuStrip ContextualMenuStrip => contextMenuStrip;

        #endregion

        /// <summary>
        /// Returns the cached value when there is one. With at most one main runtime, or a null
        /// ComponentRuntimeMains (the ?. comparison is then false), it caches and returns
        /// DefaultMainRuntimeComponent. With several, it uses the saved settings, or a dialog when
        /// none are saved.
        /// </summary>
        protected IAdxComponent GetDefaultRuntime()
        {
            if (_defaultRuntime != null)
                return _defaultRuntime;

            IAdxComponent lDefaultRuntime = _adxSolution.DefaultMainRuntimeComponent;

            // solutions with more than one main runtime need a choice of default runtime
            if (_adxSolution.ComponentRuntimeMains?.Count > 1)
            {
                List<string> defaultRuntimeInSettings = SolutionHelper.GetDefaultRuntimeInSettings(_adxSolution.Name);

                if (defaultRuntimeInSettings.Count == 0)
                {
                    // no Settings found => show Dialog to select default Runtime
                    var lFrmSelectRuntime = new SelectRuntime(_adxSolution, _cfgConfig);
                    // On Cancel the solution default is returned without being cached. If the user
                    // accepts without ticking set-as-default, the choice is also returned
                    // uncached, so a later call with the cache empty shows the dialog again.
                    if (lFrmSelectRuntime.ShowDialog(this) == DialogResult.OK)
                    {
                        lDefaultRuntime = lFrmSelectRuntime.GetSelectedRuntime();
                        if (lFrmSelectRuntime.SetAsDefaultRuntime())
                        {
                            _defaultRuntime = lDefaultRuntime;
                            SolutionHelper.SaveDefaultRuntimeInSettings(lDefaultRuntime);
                        }
                    }
                }
                else
                {
                    // settings found => no additional dialog
                    lDefaultRuntime = _adxSolution.GetComponentRuntimeMain(defaultRuntimeInSettings[0], defaultRuntimeInSettings.Count > 1 ? defaultRuntimeInSettings[1] : null)
                        ?? _adxSolution.DefaultMainRuntimeComponent;
                    _defaultRuntime = lDefaultRuntime;
                }
            }
            else
            {
                _defaultRuntime = lDefaultRuntime;
            }

            // Runs on every uncached resolution, including a cancelled dialog, so the status text
            // matches the returned runtime.
            _solutionScopePane.Console.SetRuntimeStatusText(_adxSolution, lDefaultRuntime);
            return lDefaultRuntime;
        }

        protected virtual IAdxComponent GetSelectedRuntime()
        {
            if (_selectedRuntime == null)
            {
                _selectedRuntime = GetDefaultRuntime();
            }

            return _selectedRuntime;
        }

        #region Overridden methods

        /// <summary>
        /// Resets the caches of the server hosting the main runtime when there is one. Otherwise it
        /// resets the static admin caches. Either way this happens before the base refresh reloads
        /// data.
        /// </summary>
        protected override void Refresh_ButtonClick(Object sender, EventArgs e)
        {
            if (_adxSolution?.ComponentRuntimeMain != null)
                ServerProvider.GetServer(_adxSolution.ComponentRuntimeMain.ServerName, _cfgConfig)?.ResetCaches();
            else
                AdxAdmin.ResetCachesStatic();
            base.Refresh_ButtonClick(sender, e);
        }
        /// <summary>
        /// Rebuilds the menu from scratch. Example: two default items and buttons [A, separator, B]
        /// give d1, d2, separator, A, separator, B. The first separator is added only when pButtons
        /// is non-empty.
        /// </summary>
        protected void SetActionToolBar(ToolStripItem[] defaultItems, IToolBarButton[] pButtons)
        {
            if (ContextualMenuStrip == null) return;

            ContextualMenuStrip?.Items.Clear();

            if (defaultItems != null && defaultItems.Length > 0)
                ContextualMenuStrip?.Items.AddRange(defaultItems);

            if (pButtons != null && pButtons.Length > 0)
                ContextualMenuStrip?.Items.Add(new ToolStripSeparator());

            if (pButtons != null)
            {
                foreach (IToolBarButton tb in pButtons)
                {
                    if (tb.IsSeparator())
                    {
                        ContextualMenuStrip?.Items.Add(new ToolStripSeparator());
                        continue;
                    }

                    ToolStripMenuItem tsmi = new ToolStripMenuItem(tb.Text)
                    {
                        Image = tb.Icon?.ToBitmap()
                    };
                    tsmi.Click += MenuStripClick;
                    // The Tag keeps the button so MenuStripClick can forward the click to it.
                    tsmi.Tag = tb;

                    if (tb.ShortCut != Keys.None)
                    {
                        tsmi.ShortcutKeys = tb.ShortCut;
                        tsmi.ShowShortcutKeys = true;
                        // The shortcut is displayed as the Keys enum's ToString text, not the
                        // default formatted shortcut text.
                        tsmi.ShortcutKeyDisplayString = tb.ShortCut.ToString();
                    }

                    ContextualMenuStrip?.Items.Add(tsmi);
                }
            }
        }

        /// <summary>
        /// Clicks on disabled items are ignored. The cast expects every item wired to this handler
        /// to carry an IToolBarButton in its Tag.
        /// </summary>
        private void MenuStripClick(Object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem tsmi && tsmi.Enabled)
            {
                ((IToolBarButton)tsmi.Tag).Click();
            }
        }

        /// <summary>
        /// Returns whether the pane may be released. With unsaved changes, Yes discards them and
        /// clears both runtime caches. No keeps the state, restores this screen's menu and toolbar,
        /// and returns false.
        /// </summary>
        public override bool Release()
        {
            if (log.IsInfoEnabled)
            {
                log.Info(System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            if (HasBeenModified)
            {
                DialogResult lDlgResult = MessageBox.Show(_txtHelper.GetText("msgConfirmAsk"),
                                                          _txtHelper.GetText("titConfirmAsk"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (lDlgResult == DialogResult.Yes)
                {
                    _defaultRuntime = null;
                    _selectedRuntime = null;
                    HasBeenModified = false;
                    return true;
                }
                else
                {
                    _solutionCtrl.UpdateModuleMenuAndToolBar(this.ScreenType);
                    return false;
                }
            }
            _defaultRuntime = null;
            _selectedRuntime = null;
            HasBeenModified = false;
            return true;
        }

        /// <summary>
        /// The main runtime server is looked up before ComponentRuntimeMain is nulled, because
        /// afterwards its server name is gone. Clearing the components lets LoadSolution rebuild
        /// them, and SetTitles comes last so it reads the reloaded runtimes, which may prompt for a
        /// runtime again.
        /// </summary>
        protected override void RefreshSolution()
        {
            HasBeenModified = false;
            _defaultRuntime = null;
            _selectedRuntime = null;

            if (_adxSolution.ComponentRuntimeMain != null)
                ServerProvider.GetServer(_adxSolution.ComponentRuntimeMain.ServerName, _cfgConfig)?.ResetCaches();

            AdxAdmin.ResetCachesStatic();
            _adxSolution.ComponentApplication = null;
            _adxSolution.ComponentDatabase = null;
            _adxSolution.ComponentRuntimeMain = null;
            _adxSolution.Components.Clear();
            _solutionScopePane.LoadSolution(_adxSolution);
            SetTitles();

            base.RefreshSolution();
        }

        #endregion

    }

}
