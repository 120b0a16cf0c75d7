/*
 * Shows the maintenance pane of a solution. It lists the update scripts that a RuntimeConfigurator
 * reports for the selected runtime and database type, shows the command to run the chosen script
 * by hand, and can run that script from the console. Load fills the runtime combo on first use,
 * rebuilds the script list and decides whether the launch button is usable. Choosing a runtime
 * stores it in _selectedRuntime and reloads. Selecting a script and clicking launch both go
 * through BuildOrExecuteCommand, which returns either the command text with the database password
 * replaced by <hidden>, or an execution status.
 */
using System.Windows.Forms;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Solution.Configurators;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace BeldeLix.Console.Solution.ResultPanes
{
    /// <summary>
    /// A pane of type MAINTENANCE. The runtime combo and the script list are its inputs, and their
    /// event handlers either reload the pane or rebuild the command text.
    /// </summary>
    public class SolutionMaintenance : SolutionPanelBase
    {
        private ListBox listBoxUpdateScript;
        private Label label1;
        private Button btLaunchUpdateScript;
        private TextBox tbCommand;
        private ContextMenuStrip contextMenuStrip1;
        private TextBox tbResult;
        private Label labelNote;
        private Label labelCommandToExecute;
        private Panel panelRuntime;
        private Label lbRuntime;
        private ComboBox cbRuntime;
        private IContainer components;
        /// <summary>
        /// Set by the first Load that finds at least one runtime and never cleared. Later loads,
        /// including the one from the Refresh action, keep the combo's binding and current
        /// selection.
        /// </summary>
        private bool _runtimeInitialized;

        public SolutionMaintenance(ModuleSolution pmodSolution, IAdxSolution padxSol, Config pConfig)
            : base(pmodSolution, padxSol, pConfig)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the controls only, without passing a module, solution or configuration to the
        /// base class.
        /// </summary>
        public SolutionMaintenance()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Specific functions of Control Menu

        /// <summary>
        ///     Construction des menus de la vue actions
        /// </summary>
        protected override void ConstructActionMenu()
        {
            // Entry 1 is the refresh item. The handler attached below is found by that index, so
            // inserting an entry before it would move Refresh_ButtonClick onto the wrong item.
            _actionMenu = new CMenuEntry[]
                             {
                                 new CMenuEntry { Separator = true },
                                 new CMenuEntry(_txtHelper.GetText("btnRefresh"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig)),
                                 new CMenuEntry(_txtHelper.GetText("btnHelp"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), HelpSolution)
                             };
            ((CMenuEntry)_actionMenu[1]).Clicked += Refresh_ButtonClick;
        }

        /// <summary>
        ///     Construction des menus de la barre des actions
        /// </summary>
        protected override void ContructActionToolBar()
        {
            // Button 1 is refresh, as in the action menu. The index below depends on this order.
            _actionToolBar = new CToolBarButton[]
                                {
                                    new CToolBarButton { Separator = true },
                                    new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig)) { Text = _txtHelper.GetText("btnRefresh"), ToolTipText = _txtHelper.GetText("tipRefreshSolution") },
                                    new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), HelpSolution) { Text = _txtHelper.GetText("btnHelp"), ToolTipText = _txtHelper.GetText("tipHelp") }
                                 };
            ((CToolBarButton)_actionToolBar[1]).Clicked += Refresh_ButtonClick;
        }

        #endregion


        #region Abstract methods implementation

        /// <summary>
        ///     Type d'écran
        /// </summary>
        protected override SolutionScreenType ScreenType => SolutionScreenType.MAINTENANCE;

        /// <summary>
        ///     Rafraichissement de l'interface
        /// </summary>
        protected override void Refresh_ButtonClick(object sender, EventArgs e)
        {
            // Launch does nothing in this pane, so the refresh amounts to running Load again.
            Load();
            Launch();
        }

        #endregion

        #region InitializeComponent
        /// <summary>
        /// Lays out the script list on the left and the read-only command and result boxes on the
        /// right. The runtime panel starts hidden. The list and combo events are wired here, so any
        /// selection change, including one caused by data binding, calls back into this class.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listBoxUpdateScript = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btLaunchUpdateScript = new System.Windows.Forms.Button();
            this.tbCommand = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tbResult = new System.Windows.Forms.TextBox();
            this.labelNote = new System.Windows.Forms.Label();
            this.labelCommandToExecute = new System.Windows.Forms.Label();
            this.panelRuntime = new System.Windows.Forms.Panel();
            this.lbRuntime = new System.Windows.Forms.Label();
            this.cbRuntime = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icoSol)).BeginInit();
            this.panelMain.SuspendLayout();
            this.panelRuntime.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelRuntime);
            this.panelMain.Controls.Add(this.labelCommandToExecute);
            this.panelMain.Controls.Add(this.labelNote);
            this.panelMain.Controls.Add(this.tbResult);
            this.panelMain.Controls.Add(this.tbCommand);
            this.panelMain.Controls.Add(this.btLaunchUpdateScript);
            this.panelMain.Controls.Add(this.label1);
            this.panelMain.Controls.Add(this.listBoxUpdateScript);
            this.panelMain.TabIndex = 0;
            // 
            // listBoxUpdateScript
            // 
            this.listBoxUpdateScript.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listBoxUpdateScript.FormattingEnabled = true;
            this.listBoxUpdateScript.ItemHeight = 20;
            this.listBoxUpdateScript.Location = new System.Drawing.Point(19, 43);
            this.listBoxUpdateScript.Name = "listBoxUpdateScript";
            this.listBoxUpdateScript.Size = new System.Drawing.Size(331, 224);
            this.listBoxUpdateScript.TabIndex = 1;
            this.listBoxUpdateScript.SelectedIndexChanged += new System.EventHandler(this.ListBoxUpdateScript_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Update scripts : ";
            // 
            // btLaunchUpdateScript
            // 
            this.btLaunchUpdateScript.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btLaunchUpdateScript.Location = new System.Drawing.Point(362, 237);
            this.btLaunchUpdateScript.Name = "btLaunchUpdateScript";
            this.btLaunchUpdateScript.Size = new System.Drawing.Size(225, 30);
            this.btLaunchUpdateScript.TabIndex = 6;
            this.btLaunchUpdateScript.Text = "Launch update script";
            this.btLaunchUpdateScript.UseVisualStyleBackColor = true;
            this.btLaunchUpdateScript.Click += new System.EventHandler(this.BtLaunchUpdateScript_Click);
            // 
            // tbCommand
            // 
            this.tbCommand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCommand.Location = new System.Drawing.Point(362, 43);
            this.tbCommand.Multiline = true;
            this.tbCommand.Name = "tbCommand";
            this.tbCommand.ReadOnly = true;
            this.tbCommand.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbCommand.Size = new System.Drawing.Size(350, 90);
            this.tbCommand.TabIndex = 3;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // tbResult
            // 
            this.tbResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbResult.Location = new System.Drawing.Point(362, 166);
            this.tbResult.Multiline = true;
            this.tbResult.Name = "tbResult";
            this.tbResult.ReadOnly = true;
            this.tbResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbResult.Size = new System.Drawing.Size(350, 61);
            this.tbResult.TabIndex = 5;
            // 
            // labelNote
            // 
            this.labelNote.AutoSize = true;
            this.labelNote.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelNote.Location = new System.Drawing.Point(358, 136);
            this.labelNote.Name = "labelNote";
            this.labelNote.Size = new System.Drawing.Size(500, 20);
            this.labelNote.TabIndex = 4;
            this.labelNote.Text = "Note: for security reason, all passwords are replaced by <hidden>";
            // 
            // labelCommandToExecute
            // 
            this.labelCommandToExecute.AutoSize = true;
            this.labelCommandToExecute.Location = new System.Drawing.Point(358, 17);
            this.labelCommandToExecute.Name = "labelCommandToExecute";
            this.labelCommandToExecute.Size = new System.Drawing.Size(328, 20);
            this.labelCommandToExecute.TabIndex = 2;
            this.labelCommandToExecute.Text = "Command to execute the script manually : ";
            // 
            // panelRuntime
            // 
            this.panelRuntime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelRuntime.Controls.Add(this.lbRuntime);
            this.panelRuntime.Controls.Add(this.cbRuntime);
            this.panelRuntime.Location = new System.Drawing.Point(18, 288);
            this.panelRuntime.Name = "panelRuntime";
            this.panelRuntime.Size = new System.Drawing.Size(332, 28);
            this.panelRuntime.TabIndex = 16;
            this.panelRuntime.Visible = false;
            // 
            // lbRuntime
            // 
            this.lbRuntime.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbRuntime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lbRuntime.Location = new System.Drawing.Point(3, 3);
            this.lbRuntime.Name = "lbRuntime";
            this.lbRuntime.Size = new System.Drawing.Size(131, 21);
            this.lbRuntime.TabIndex = 19;
            this.lbRuntime.Text = "Runtime :";
            // 
            // cbRuntime
            // 
            this.cbRuntime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRuntime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.cbRuntime.FormattingEnabled = true;
            this.cbRuntime.Location = new System.Drawing.Point(140, 0);
            this.cbRuntime.Name = "cbRuntime";
            this.cbRuntime.Size = new System.Drawing.Size(186, 28);
            this.cbRuntime.TabIndex = 17;
            this.cbRuntime.SelectedIndexChanged += new System.EventHandler(this.cbRuntime_SelectedIndexChanged);
            this.cbRuntime.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.CbRuntime_Format);
            // 
            // SolutionMaintenance
            // 
            this.Name = "SolutionMaintenance";
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.icoSol)).EndInit();
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.panelRuntime.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Specific CadConfigPanel functions

        /// <summary>
        ///     Chargement de l'interface
        /// </summary>
        public override bool Load()
        {
            labelMainTitle.Text = _txtHelper.GetText("tbcMaintenance");

            labelCommandToExecute.Text = _txtHelper.GetText("commandToExecute");
            btLaunchUpdateScript.Text = _txtHelper.GetText("launchUpdateScript");

            icoSol.Image =
                ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "install32.ico", _cfgConfig)).ToBitmap();

            panel1.SuspendLayout();
            panelMain.SuspendLayout();
            SuspendLayout();

            panelMain.BorderStyle = BorderStyle.Fixed3D;
            panelMain.AutoScroll = true;
            panelMain.DockPadding.All = 3;

            // Read before the combo is bound. With at most one runtime, or before the combo has a
            // selection, this is _selectedRuntime, or the default runtime from SolutionHelper when
            // that is still null.
            var runtimeToSelect = GetSelectedRuntime();
            List<IAdxComponent> listRuntime = _adxSolution.ComponentRuntimeMains;
            // Only the first load with at least one runtime binds the combo. Binding and setting
            // SelectedIndex raise SelectedIndexChanged, which calls Load again; the flag is set
            // first so that inner Load does not bind again.
            if (listRuntime.Count > 0 && !_runtimeInitialized)
            {
                _runtimeInitialized = true;
                cbRuntime.DataSource = listRuntime;
                cbRuntime.DisplayMember = "Name";
                // Matching on both Name and ServerName keeps two runtimes with the same name on
                // different servers apart. For example, with [A on srv1, A on srv2] and a previous
                // pick of A on srv2, the index is 1. When nothing matches, FindIndex gives -1 and
                // the first runtime is selected.
                int runtimeIndex = listRuntime.FindIndex(p => p.Name == runtimeToSelect?.Name && p.ServerName == runtimeToSelect?.ServerName);
                cbRuntime.SelectedIndex = runtimeIndex >= 0 ? runtimeIndex : 0;

                // The panel is shown and enabled only for more than one runtime. This matches
                // GetSelectedRuntime, which reads the combo only in that case.
                panelRuntime.Visible = _adxSolution.ComponentRuntimeMains.Count > 1 ? true : false;
                panelRuntime.Enabled = _adxSolution.ComponentRuntimeMains.Count > 1 ? true : false;
            }

            var configurator = new RuntimeConfigurator(_adxSolution,
                                                       runtimeToSelect.ToXml(),
                                                       _adxSolution.ComponentApplication.ToXml(),
                                                       new[] { "/MAIN" },
                                                       _solutionCtrl,
                                                       _cfgConfig);
            List<string> updateScripts = configurator.GetUpdateScripts(_adxSolution.ComponentDatabase.Type, true);
            List<string> updatedScriptsToDisplay = new List<string>();
            // Keeps only .sql and .ps1 entries, compared without regard to case, so "patch.SQL" is
            // listed and "patch.txt" is dropped.
            foreach (string updateScript in updateScripts)
            {
                if (updateScript.EndsWith(".sql", StringComparison.InvariantCultureIgnoreCase) ||
                    updateScript.EndsWith(".ps1", StringComparison.InvariantCultureIgnoreCase))
                {
                    updatedScriptsToDisplay.Add(updateScript);
                }
            }

            // Rebinding the list can move its selection, which raises SelectedIndexChanged and
            // rebuilds the command text.
            listBoxUpdateScript.DataSource = updatedScriptsToDisplay;

            // The button is enabled only when there are scripts and the database type supports
            // running them.
            if (updatedScriptsToDisplay.Count == 0)
            {
                btLaunchUpdateScript.Enabled = false;
            }
            else if (_adxSolution.ComponentDatabase.Type != "AZUREPOOL" && _adxSolution.ComponentDatabase.Type != "SQLSERVER")
            {
                btLaunchUpdateScript.Enabled = false;
            }
            else
            {
                btLaunchUpdateScript.Enabled = true;
            }

            // Reset on every load to the same Name that SolutionPropertiesPanel uses.
            Name = "SolutionPropertiesPanel";
            panel1.ResumeLayout(false);
            panelMain.ResumeLayout(false);
            ResumeLayout(false);

            return true;
        }

        /// <summary>
        /// There is nothing to start here; all the work happens in Load and the event handlers.
        /// </summary>
        public override void Launch()
        {
      
        }

        /// <summary>
        /// Always lets the pane close, because nothing in this pane tracks edits.
        /// </summary>
        public override bool Release()
        {
            return true;
        }

        /// <summary>
        /// Stores the new choice before calling Load, so the script list is rebuilt for that
        /// runtime.
        /// </summary>
        private void cbRuntime_SelectedIndexChanged(object sender, EventArgs e)
        {
            _selectedRuntime = GetSelectedRuntime();
            Load();
        }

        /// <summary>
        /// With more than one runtime, the combo's current IAdxComponent item wins. Otherwise the
        /// cached _selectedRuntime is returned, filled on first need from
        /// SolutionHelper.GetDefaultRuntime. The cache is not cleared here, so a default, once
        /// picked, is kept.
        /// </summary>
        protected override IAdxComponent GetSelectedRuntime()
        {
            if (_adxSolution.ComponentRuntimeMains.Count > 1)
            {
                if (cbRuntime?.SelectedItem != null)
                {
                    if (cbRuntime?.SelectedItem is IAdxComponent selectedRuntime)
                    {
                        return selectedRuntime;
                    }
                }
            }
            if (_selectedRuntime == null)
            {
                _selectedRuntime = SolutionHelper.GetDefaultRuntime(_adxSolution);
            }
            return _selectedRuntime;
        }

        /// <summary>
        /// Builds the combo's display text. For example, short host "srv1", runtime "X3" and port
        /// "1895" give "srv1 / X3:1895". The port comes from the runtime.adxd.adxport value.
        /// </summary>
        private void CbRuntime_Format(object sender, ListControlConvertEventArgs e)
        {
            string runtimeName = ((IAdxComponent)e.ListItem).Name;
            string port = ((IAdxComponent)e.ListItem).GetStringValue("runtime.adxd.adxport");
            string shortHostname = CAdxSolution.GetShortServername(((IAdxComponent)e.ListItem).ServerName);
            e.Value = $"{shortHostname} / {runtimeName}:{port}";
        }
        #endregion
        #region Button or Utilities Events

        /// <summary>
        ///     Aide de la solution
        /// </summary>
        public void HelpSolution(object sender, EventArgs e)
        {
            HelpObject helpConnect = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig);
            // A new Button is passed to ShowHelpTopic. When the help resource comes back null,
            // nothing is shown.
            helpConnect?.ShowHelpTopic(new Button(), "CONSOLE/INDEX.htm");
        }

        #endregion
        #region Manage Events

        private void BtLaunchUpdateScript_Click(object sender, EventArgs e)
        {
            string result = null;
            // The call below runs on the UI thread and returns its result directly. The button is
            // off while it runs and switched back on afterwards.
            btLaunchUpdateScript.Enabled = false;
            string executionResult = BuildOrExecuteCommand(true, ref result);

            // Only the exact text "OK" counts as success. "NOOK", or any other value, is shown in
            // red.
            if (executionResult.Equals("OK"))
            {
                tbResult.ForeColor = SystemColors.WindowText;

            }
            else
            {
                tbResult.ForeColor = Color.Red;
            }

            // Shows the status, then on a new line the messages that BuildOrExecuteCommand filled
            // through its ref argument. Refresh repaints the box at once.
            tbResult.Text = "Result: " + executionResult + " " + Config.LocalPlatformBr + result;
            tbResult.Refresh();
            btLaunchUpdateScript.Enabled = true;
        }

        private void ListBoxUpdateScript_SelectedIndexChanged(object sender, EventArgs e)
        {
            string result = null;
            // With runCommand false, this only builds the command text and never runs the script.
            string executionResult = BuildOrExecuteCommand(false, ref result);
            tbCommand.Text = executionResult;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// With runCommand true, reads the script's .json description, runs the script and returns
        /// "OK" or "NOOK", filling messages. With false, returns the manual command with the
        /// password masked and leaves messages untouched.
        /// </summary>
        private string BuildOrExecuteCommand(bool runCommand, ref string messages)
        {
            var runtime = GetSelectedRuntime();
            var runtimeXml = runtime?.ToXml();
            var adxclient = _solutionCtrl.GetClientSadFsq(runtime.ServerName);
            var solHelper = new SolutionHelper(_adxSolution, runtimeXml, _cfgConfig);

            var updateScript = listBoxUpdateScript.SelectedItem?.ToString();
            // The description file sits next to the script and has the same base name. For
            // example, directory D, separator S and script p1.sql give D + S + "p1.json". The
            // separator comes from the client of the runtime's server.
            var fileInfoPath = Path.GetDirectoryName(updateScript) + adxclient.PfSeparator + Path.GetFileNameWithoutExtension(updateScript) + ".json";

            var configurator = new RuntimeConfigurator(_adxSolution,
                                                       runtimeXml,
                                                       _adxSolution.ComponentApplication.ToXml(),
                                                       new[] { "/MAIN" },
                                                       _solutionCtrl,
                                                       _cfgConfig);

            string output;

            if (runCommand)
            {
                // The .json information is read through the runtime server's client. The result of
                // ProcessPS1Script is then mapped to "OK" or "NOOK".
                UpdateScript scriptInfo = configurator.ReadJsonInformation(adxclient, fileInfoPath, solHelper);
                output = configurator.ProcessPS1Script(updateScript, fileInfoPath, scriptInfo, solHelper, ref messages) ? "OK" : "NOOK";
            }
            else
            {
                output = configurator.GetUpdateScriptCommand(updateScript, fileInfoPath, adxclient, solHelper);
                // The SQL Server password is masked by default. For an ORACLE database, the Oracle
                // system password is masked instead.
                var password = solHelper.GetSqlServerPassword();
                if(_adxSolution.ComponentDatabase.Type == "ORACLE")
                {
                    password = solHelper.GetOracleSystemPwd();
                }

                // Masking is skipped when there is no command or no password, because
                // String.Replace throws on an empty old value.
                if (!string.IsNullOrEmpty(output) && !string.IsNullOrEmpty(password))
                {
                    output = output?.Replace(password, "<hidden>");
                }
            }

            return output;
        }
        #endregion
    }
}
