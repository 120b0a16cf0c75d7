/*
 * Dialog that collects the options for exporting one folder of a solution: the target subfolder
 * name or an absolute path, structure only, database import format, deleting the target first, the
 * main runtime and multithreading. The constructor localizes the texts and binds the solution's
 * main runtimes to the combo box. Frm_Load then builds a SolutionHelper for the selected runtime
 * and sets up the multithread panel, and each later runtime change rebuilds both. The public
 * properties read the controls directly, so a caller reads them after the dialog closes with OK.
 * The batch link turns the same options into a commented command for the clipboard, and the browse
 * button connects to the runtime server and opens a remote folder picker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Threading;

using BeldeLix.Console.Comm;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Traces;
using BeldeLix.Console.CommonControls;

namespace BeldeLix.Console.Solution.Forms
{
	/// <summary>
	/// Description résumée de Frm_ExportFolder.
	/// </summary>
	public class Frm_ExportFolder : Form
	{
        /// <summary>
        /// Source of resources, texts, the trace helper and servers; only the parameterized
        /// constructor sets it, so the parameterless constructor alone leaves it null.
        /// </summary>
        private readonly Config _cfgConfig;

	    private readonly ITrace _traceHelper;

	    private readonly IText _txtHelper;

	    /// <summary>
	    /// The solution whose database type, runtimes, server, name and application path drive
	    /// every option and the batch command.
	    /// </summary>
	    private IAdxSolution _adxSolution;

	    /// <summary>
	    /// Runtime given by the caller, or else the solution's main runtime; GetSelectedRuntime
	    /// returns it when there is at most one main runtime.
	    /// </summary>
	    private IAdxComponent _selectedRuntime;

	    private System.Windows.Forms.ToolTip toolTip1;
	    private System.Windows.Forms.CheckBox cbDbImportFormat;
	    private System.Windows.Forms.Label labelSvgName;
	    private System.Windows.Forms.CheckBox chDeleteFolderBeforeExport;
	    private System.Windows.Forms.CheckBox cbOriginalSize;
	    private System.Windows.Forms.Panel panelRuntime;
	    private System.Windows.Forms.Label lbRuntime;
	    private System.Windows.Forms.LinkLabel llBatchCommand;
	    private System.Windows.Forms.Label labelCopied;
	    private Button btBrowse;
	    /// <summary>
	    /// User control holding the multithread switch and thread count that MultiThreadMode and
	    /// MaxThreads expose.
	    /// </summary>
	    private MaxNumberThreads panelMultiThreaded;
	    private ComboBox cbRuntime;
	    /// <summary>
	    /// Used by the browse button to load the runtime's server before the remote tree is opened.
	    /// </summary>
	    private SolutionCtrl _solutionCtrl;


        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private IContainer components;
	    private System.Windows.Forms.CheckBox cbExportStructureOnly;
	    private System.Windows.Forms.TextBox tbExportToSVGFolder;
	    private System.Windows.Forms.Button btOk;
	    private System.Windows.Forms.Button btCancel;
	    private System.Windows.Forms.LinkLabel linkLabelHelp;
	    private System.Windows.Forms.PictureBox pictHelp;
	    private System.Windows.Forms.Label description;
	    private System.Windows.Forms.Label title;
	    private System.Windows.Forms.PictureBox icone;
	    private System.Windows.Forms.Panel panelBackground;

        /// <summary>
        /// Stays null until Frm_Load, which is why the runtime handler and the browse button test
        /// it before use.
        /// </summary>
        private SolutionHelper _solutionHelper;
        /// <summary>
        /// Backing field for FolderToExport; both the browse path and the batch command read it, so
        /// it is null in them until a caller sets the property.
        /// </summary>
        private string folderToExport;
        /// <summary>
        /// Tracks which mode the folder text box is in; it starts false, matching the designer's
        /// upper casing and 25 character limit.
        /// </summary>
        private bool _absPath;

        /// <summary>
        /// Builds the controls only; the full constructor chains to it so that every control exists
        /// before it is configured.
        /// </summary>
        public Frm_ExportFolder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the readonly fields first, because every later step uses the configuration or the
        /// text helper to load images and localized strings.
        /// </summary>
        public Frm_ExportFolder(IAdxSolution adxSolution, IAdxComponent selectedRuntime, Config pConfig, SolutionCtrl solutionCtrl) : this()
        {

            _cfgConfig = pConfig;
            _solutionCtrl = solutionCtrl;
            _adxSolution = adxSolution;
            _traceHelper = _cfgConfig.MODULETRACE;
            _txtHelper = ResourceHelper.GetText(_cfgConfig);

            // Icône de la fenêtre
            Icon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "ixlevo.ico", _cfgConfig);
            // Resource lookups are cast directly, so a resource of another type would throw here.
            panelBackground.BackgroundImage = (Image)ResourceHelper.GetResource(ResourceTypes.IMAGE, "dialog_background.png", _cfgConfig);
            icone.Image = ((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "exportfld32.ico", _cfgConfig)).ToBitmap();
            pictHelp.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig)).ToBitmap();
            icone.BackColor = Color.Transparent;
            Text = _txtHelper.GetText("titExportDossiers");
            title.Text = _txtHelper.GetText("titExportDossiers");
            title.BackColor = Color.Transparent;
            description.Text = _txtHelper.GetText("msgSVGFolder");
            description.BackColor = Color.Transparent;
            linkLabelHelp.Text = _txtHelper.GetText("mnuInfAide");
            labelSvgName.Text = _txtHelper.GetText("lblSVGFolder");
            linkLabelHelp.LinkClicked += LinkHelp_LinkClicked;

            // Replaces the designer's English tooltip with the localized one.
            toolTip1.SetToolTip(btBrowse, _txtHelper.GetText("selectAnAbsolutePath"));

            btOk.Text = _txtHelper.GetText("btnOk");
            btCancel.Text = _txtHelper.GetText("btnCancel");

            // Export structure only
            cbExportStructureOnly.Text = _txtHelper.GetText("lblSVGNoData");
            // The label for a non-Oracle database; the Oracle branch below overwrites it.
            cbDbImportFormat.Text = _txtHelper.GetText("cbExportWithBcp");
            // On an Oracle database the same check box is labelled and described for that format,
            // while the property read from it stays DbImport.
            if (_adxSolution.ComponentDatabase.Type == "ORACLE")
            {
                cbDbImportFormat.Text = _txtHelper.GetText("cbExportWithExp");
                toolTip1.SetToolTip(cbDbImportFormat, _txtHelper.GetText("cbExportWithExpTooltip"));
            }
            chDeleteFolderBeforeExport.Text = _txtHelper.GetText("cbDeleteFolderBeforeExport");
            // Set before the handler is attached, and setting an unchanged value raises no event
            // anyway, so Frm_Load applies the structure-only rule instead.
            cbExportStructureOnly.Checked = false;
            cbExportStructureOnly.CheckedChanged += CbExportStructureOnly_CheckedChanged;
            // The designer hides this check box and the batch link; they are made visible here.
            chDeleteFolderBeforeExport.Visible = true;
            llBatchCommand.Text = _txtHelper.GetText("lblCopyCommandForBatchScript");
            llBatchCommand.Visible = true;

            _selectedRuntime = selectedRuntime ?? _adxSolution.ComponentRuntimeMain;
            var runtimes = _adxSolution.ComponentRuntimeMains;
            // With no main runtimes the combo stays unbound, and GetSelectedRuntime falls back to
            // _selectedRuntime.
            if (runtimes.Count > 0)
            {
                // Binding can raise SelectedIndexChanged, but _solutionHelper is still null, so
                // the handler does nothing beyond the description call.
                cbRuntime.DataSource = runtimes;
                cbRuntime.DisplayMember = "Name";
                // Selectionne le runtime principal par defaut.
                var idx = runtimes.FindIndex(p => p.Name == _selectedRuntime?.Name && p.ServerName == _selectedRuntime?.ServerName);
                cbRuntime.SelectedIndex = idx >= 0 ? idx : 0;
            }
            DisplayRuntimeDescription(_selectedRuntime);
            // The runtime choice can only be changed when there is more than one main runtime.
            panelRuntime.Enabled = runtimes.Count > 1;
        }

        private void DisplayRuntimeDescription(IAdxComponent runtime)
        {
        }

	    /// <summary>
	    /// Reapplies the rule on each toggle so the format box follows the structure-only box.
	    /// </summary>
	    private void CbExportStructureOnly_CheckedChanged(object sender, EventArgs e)
	    {
	        ExportDataDumpCheckbox();
	    }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Disposes the designer container, which owns the tooltip.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            icone = new System.Windows.Forms.PictureBox();
            title = new System.Windows.Forms.Label();
            description = new System.Windows.Forms.Label();
            pictHelp = new System.Windows.Forms.PictureBox();
            linkLabelHelp = new System.Windows.Forms.LinkLabel();
            btCancel = new System.Windows.Forms.Button();
            btOk = new System.Windows.Forms.Button();
            tbExportToSVGFolder = new System.Windows.Forms.TextBox();
            cbExportStructureOnly = new System.Windows.Forms.CheckBox();
            panelBackground = new System.Windows.Forms.Panel();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            btBrowse = new System.Windows.Forms.Button();
            cbDbImportFormat = new System.Windows.Forms.CheckBox();
            labelSvgName = new System.Windows.Forms.Label();
            chDeleteFolderBeforeExport = new System.Windows.Forms.CheckBox();
            cbOriginalSize = new System.Windows.Forms.CheckBox();
            panelRuntime = new System.Windows.Forms.Panel();
            lbRuntime = new System.Windows.Forms.Label();
            cbRuntime = new System.Windows.Forms.ComboBox();
            llBatchCommand = new System.Windows.Forms.LinkLabel();
            labelCopied = new System.Windows.Forms.Label();
            panelMultiThreaded = new BeldeLix.Console.Solution.Forms.MaxNumberThreads();
            ((System.ComponentModel.ISupportInitialize)(icone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictHelp)).BeginInit();
            panelBackground.SuspendLayout();
            panelRuntime.SuspendLayout();
            SuspendLayout();
            // 
            // icone
            // 
            icone.BackColor = System.Drawing.Color.Transparent;
            icone.Location = new System.Drawing.Point(16, 16);
            icone.Name = "icone";
            icone.Size = new System.Drawing.Size(32, 32);
            icone.TabIndex = 1;
            icone.TabStop = false;
            // 
            // title
            // 
            title.BackColor = System.Drawing.Color.Transparent;
            title.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            title.ForeColor = System.Drawing.Color.White;
            title.Location = new System.Drawing.Point(64, 14);
            title.Name = "title";
            title.Size = new System.Drawing.Size(368, 16);
            title.TabIndex = 2;
            title.Text = "label1";
            // 
            // description
            // 
            description.BackColor = System.Drawing.Color.Transparent;
            description.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            description.ForeColor = System.Drawing.Color.White;
            description.Location = new System.Drawing.Point(62, 34);
            description.Name = "description";
            description.Size = new System.Drawing.Size(370, 32);
            description.TabIndex = 3;
            description.Text = "label2";
            // 
            // pictHelp
            // 
            pictHelp.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            pictHelp.Location = new System.Drawing.Point(384, 122);
            pictHelp.Name = "pictHelp";
            pictHelp.Size = new System.Drawing.Size(19, 19);
            pictHelp.TabIndex = 9;
            pictHelp.TabStop = false;
            // 
            // linkLabelHelp
            // 
            linkLabelHelp.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            linkLabelHelp.BackColor = System.Drawing.Color.Transparent;
            linkLabelHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            linkLabelHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            linkLabelHelp.Location = new System.Drawing.Point(405, 121);
            linkLabelHelp.Name = "linkLabelHelp";
            linkLabelHelp.Size = new System.Drawing.Size(69, 16);
            linkLabelHelp.TabIndex = 6;
            linkLabelHelp.TabStop = true;
            linkLabelHelp.Text = "Help";
            // 
            // btCancel
            // 
            btCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            btCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            btCancel.Location = new System.Drawing.Point(401, 348);
            btCancel.Name = "btCancel";
            btCancel.Size = new System.Drawing.Size(80, 24);
            btCancel.TabIndex = 14;
            btCancel.Text = "Cancel";
            // 
            // btOk
            // 
            btOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            btOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            btOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            btOk.Location = new System.Drawing.Point(302, 348);
            btOk.Name = "btOk";
            btOk.Size = new System.Drawing.Size(80, 24);
            btOk.TabIndex = 13;
            btOk.Text = "OK";
            btOk.Click += BtOk_Click;
            // 
            // tbExportToSVGFolder
            // 
            tbExportToSVGFolder.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            tbExportToSVGFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            tbExportToSVGFolder.Location = new System.Drawing.Point(159, 91);
            tbExportToSVGFolder.MaxLength = 25;
            tbExportToSVGFolder.Name = "tbExportToSVGFolder";
            tbExportToSVGFolder.Size = new System.Drawing.Size(217, 26);
            tbExportToSVGFolder.TabIndex = 2;
            tbExportToSVGFolder.Text = "SVG";
            tbExportToSVGFolder.TextChanged += tbExportToSVGFolder_TextChanged;
            // 
            // cbExportStructureOnly
            // 
            cbExportStructureOnly.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cbExportStructureOnly.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            cbExportStructureOnly.Location = new System.Drawing.Point(22, 117);
            cbExportStructureOnly.Name = "cbExportStructureOnly";
            cbExportStructureOnly.Size = new System.Drawing.Size(459, 20);
            cbExportStructureOnly.TabIndex = 4;
            cbExportStructureOnly.Text = "ExportStructureOnly";
            // 
            // panelBackground
            // 
            panelBackground.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            panelBackground.Controls.Add(description);
            panelBackground.Controls.Add(title);
            panelBackground.Controls.Add(icone);
            panelBackground.Location = new System.Drawing.Point(0, 0);
            panelBackground.Name = "panelBackground";
            panelBackground.Size = new System.Drawing.Size(493, 72);
            panelBackground.TabIndex = 0;
            // 
            // btBrowse
            // 
            btBrowse.Location = new System.Drawing.Point(385, 90);
            btBrowse.Name = "btBrowse";
            btBrowse.Size = new System.Drawing.Size(49, 22);
            btBrowse.TabIndex = 3;
            btBrowse.Text = "...";
            toolTip1.SetToolTip(btBrowse, "Select an absolute path");
            btBrowse.UseVisualStyleBackColor = true;
            btBrowse.Visible = false;
            btBrowse.Click += BtBrowse_Click;
            // 
            // cbDbImportFormat
            // 
            cbDbImportFormat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cbDbImportFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            cbDbImportFormat.Location = new System.Drawing.Point(22, 143);
            cbDbImportFormat.Name = "cbDbImportFormat";
            cbDbImportFormat.Size = new System.Drawing.Size(459, 40);
            cbDbImportFormat.TabIndex = 5;
            cbDbImportFormat.Text = "DbImportFormat";
            cbDbImportFormat.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelSvgName
            // 
            labelSvgName.AutoSize = true;
            labelSvgName.Location = new System.Drawing.Point(33, 94);
            labelSvgName.Name = "labelSvgName";
            labelSvgName.Size = new System.Drawing.Size(88, 20);
            labelSvgName.TabIndex = 1;
            labelSvgName.Text = "SVG name";
            // 
            // chDeleteFolderBeforeExport
            // 
            chDeleteFolderBeforeExport.Checked = true;
            chDeleteFolderBeforeExport.CheckState = System.Windows.Forms.CheckState.Checked;
            chDeleteFolderBeforeExport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            chDeleteFolderBeforeExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            chDeleteFolderBeforeExport.Location = new System.Drawing.Point(22, 189);
            chDeleteFolderBeforeExport.Name = "chDeleteFolderBeforeExport";
            chDeleteFolderBeforeExport.Size = new System.Drawing.Size(440, 20);
            chDeleteFolderBeforeExport.TabIndex = 7;
            chDeleteFolderBeforeExport.Text = "DeleteFolderBeforeExport";
            chDeleteFolderBeforeExport.Visible = false;
            // 
            // cbOriginalSize
            // 
            cbOriginalSize.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cbOriginalSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            cbOriginalSize.Location = new System.Drawing.Point(268, 189);
            cbOriginalSize.Name = "cbOriginalSize";
            cbOriginalSize.Size = new System.Drawing.Size(197, 20);
            cbOriginalSize.TabIndex = 8;
            cbOriginalSize.Text = "OriginalSize";
            cbOriginalSize.Visible = false;
            // 
            // panelRuntime
            // 
            panelRuntime.Controls.Add(lbRuntime);
            panelRuntime.Controls.Add(cbRuntime);
            panelRuntime.Location = new System.Drawing.Point(21, 218);
            panelRuntime.Name = "panelRuntime";
            panelRuntime.Size = new System.Drawing.Size(461, 44);
            panelRuntime.TabIndex = 9;
            // 
            // lbRuntime
            // 
            lbRuntime.FlatStyle = System.Windows.Forms.FlatStyle.System;
            lbRuntime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lbRuntime.Location = new System.Drawing.Point(2, 6);
            lbRuntime.Name = "lbRuntime";
            lbRuntime.Size = new System.Drawing.Size(132, 17);
            lbRuntime.TabIndex = 19;
            lbRuntime.Text = "Runtime :";
            // 
            // cbRuntime
            // 
            cbRuntime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbRuntime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            cbRuntime.FormattingEnabled = true;
            cbRuntime.Location = new System.Drawing.Point(140, 3);
            cbRuntime.Name = "cbRuntime";
            cbRuntime.Size = new System.Drawing.Size(215, 28);
            cbRuntime.TabIndex = 17;
            cbRuntime.SelectedIndexChanged += CbRuntime_SelectedIndexChanged;
            cbRuntime.Format += CbRuntime_Format;
            // 
            // llBatchCommand
            // 
            llBatchCommand.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            llBatchCommand.BackColor = System.Drawing.Color.Transparent;
            llBatchCommand.FlatStyle = System.Windows.Forms.FlatStyle.System;
            llBatchCommand.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            llBatchCommand.Location = new System.Drawing.Point(17, 337);
            llBatchCommand.Name = "llBatchCommand";
            llBatchCommand.Size = new System.Drawing.Size(210, 20);
            llBatchCommand.TabIndex = 11;
            llBatchCommand.TabStop = true;
            llBatchCommand.Text = "Copy command for batch script";
            llBatchCommand.Visible = false;
            llBatchCommand.LinkClicked += LlBatchCommand_LinkClicked;
            // 
            // labelCopied
            // 
            labelCopied.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            labelCopied.AutoSize = true;
            labelCopied.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            labelCopied.Location = new System.Drawing.Point(18, 358);
            labelCopied.Name = "labelCopied";
            labelCopied.Size = new System.Drawing.Size(224, 20);
            labelCopied.TabIndex = 12;
            labelCopied.Text = "Script copied in clipboard";
            labelCopied.Visible = false;
            // 
            // panelMultiThreaded
            // 
            panelMultiThreaded.Location = new System.Drawing.Point(19, 270);
            panelMultiThreaded.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            panelMultiThreaded.Name = "panelMultiThreaded";
            panelMultiThreaded.Size = new System.Drawing.Size(462, 55);
            panelMultiThreaded.TabIndex = 10;
            // 
            // Frm_ExportFolder
            // 
            AcceptButton = btOk;
            CancelButton = btCancel;
            ClientSize = new System.Drawing.Size(494, 384);
            Controls.Add(linkLabelHelp);
            Controls.Add(pictHelp);
            Controls.Add(cbDbImportFormat);
            Controls.Add(panelMultiThreaded);
            Controls.Add(btBrowse);
            Controls.Add(labelCopied);
            Controls.Add(llBatchCommand);
            Controls.Add(panelRuntime);
            Controls.Add(cbOriginalSize);
            Controls.Add(chDeleteFolderBeforeExport);
            Controls.Add(labelSvgName);
            Controls.Add(btOk);
            Controls.Add(btCancel);
            Controls.Add(tbExportToSVGFolder);
            Controls.Add(cbExportStructureOnly);
            Controls.Add(panelBackground);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "Frm_ExportFolder";
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Frm_ExportFolder";
            Load += Frm_Load;
            ((System.ComponentModel.ISupportInitialize)(icone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictHelp)).EndInit();
            panelBackground.ResumeLayout(false);
            panelRuntime.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

		}
		#endregion

		/// <summary>
		/// User clicked OK
		/// </summary>
		public void BtOk_Click(object sender, System.EventArgs e)
		{
			// Only sets the result; the caller reads the options through the public properties
			// after the dialog closes.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Opens the export topic of the installation help.
		/// </summary>
		private void LinkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
            // When the lookup yields null, the cast gives null and the ?. below skips the call.
            var helpFile = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig);
			helpFile?.ShowHelpTopic(new Button(), "CONSOLE/EXPORT.htm");
		}

		private void Frm_Load(object sender, EventArgs e)
		{
		    // Runs at load time, not in the constructor, because it needs the runtime selected in
		    // the combo box, which is bound there.
		    var solutionHelper = new SolutionHelper(_adxSolution, GetSelectedRuntime().ToXml(), _cfgConfig);
            // Pour MND
            btBrowse.Visible = true;

		    _solutionHelper = solutionHelper;
            // Whether multithreaded export is offered depends on the helper built for the selected
            // runtime.
            panelMultiThreaded.Init(_txtHelper, _solutionHelper.CanExportMultiThreaded());
            // Applies the structure-only rule once at load, since CheckedChanged only fires on
            // later changes.
            ExportDataDumpCheckbox();
        }

        public IAdxComponent GetSelectedRuntime()
        {
            // With more than one main runtime the combo box choice wins; otherwise the runtime
            // given to the constructor, or the solution default, is used.
            if (_adxSolution.ComponentRuntimeMains.Count > 1)
            {
                // The as cast gives null when nothing is selected, so callers such as Frm_Load and
                // the browse button then receive null.
                return cbRuntime.SelectedItem as IAdxComponent;
            }
            // This fallback differs from the constructor's, and it is reached only when neither a
            // runtime argument nor ComponentRuntimeMain was available.
            return _selectedRuntime ?? _adxSolution.DefaultMainRuntimeComponent;
        }

	    /// <summary>
	    /// Net effect: the format box is enabled exactly when structure only is unticked, and it is
	    /// cleared when structure only is ticked; unticking structure only enables it again but
	    /// does not restore its earlier tick.
	    /// </summary>
	    private void ExportDataDumpCheckbox()
	    {
	        var visible = true;
	        cbDbImportFormat.Enabled = visible;
	        if (visible)
	        {
	            // Structure only means no data, so the database export format option is turned off
	            // and cleared while it is ticked.
	            cbDbImportFormat.Enabled = !cbExportStructureOnly.Checked;
	            if (cbExportStructureOnly.Checked)
	            {
	                cbDbImportFormat.Checked = false;
	            }
	        }
	    }

	    /// <summary>
	    /// These properties read control state each time they are called, so they reflect the
	    /// dialog as it is at that moment.
	    /// </summary>
	    public bool NoData => cbExportStructureOnly.Checked;

	    public bool OriginalSizeFromSrf => cbOriginalSize.Checked;

	    /// <summary>
	    /// Holds either a plain subfolder name, forced to upper case, or an absolute path with its
	    /// casing kept, as set by tbExportToSVGFolder_TextChanged.
	    /// </summary>
	    public string SvgFolderName => tbExportToSVGFolder.Text;

	    public bool DbImport => cbDbImportFormat.Checked;

	    public bool DeleteSvgFolder => chDeleteFolderBeforeExport.Checked;

	    /// <summary>
	    /// Both values come from the MaxNumberThreads control, which Init configures from the
	    /// helper's CanExportMultiThreaded result.
	    /// </summary>
	    public bool MultiThreadMode => panelMultiThreaded.MultiThreadsMode;

	    public int MaxThreads => panelMultiThreaded.NumberOfThreads;

	    /// <summary>
	    /// The setter appends the folder to the window text and title each time; setting it twice
	    /// shows the name twice.
	    /// </summary>
	    public string FolderToExport
	    {
	        get { return folderToExport; }
	        set
	        {
	            folderToExport = value; 
	            // This runs after the constructor has set the localized title, so the folder name
	            // follows it.
	            Text = Text + " " + folderToExport;
	            title.Text = title.Text + " " + folderToExport;
	        }
	    }

	    private void CbRuntime_SelectedIndexChanged(object sender, EventArgs e)
	    {
	        // Updates the description first, even during constructor binding when the helper does
	        // not exist yet.
	        DisplayRuntimeDescription(cbRuntime.SelectedItem as IAdxComponent);
	        // After load, the helper and the multithread option follow the newly selected runtime.
	        var runtime = GetSelectedRuntime();
	        if (_solutionHelper != null && runtime != null)
	        {
	            // A new helper is built from the runtime's XML, just as Frm_Load does, so the
	            // helper always matches the current selection.
	            _solutionHelper = new SolutionHelper(_adxSolution, runtime.ToXml(), _cfgConfig);
	            panelMultiThreaded.Init(_txtHelper, _solutionHelper.CanExportMultiThreaded());
	        }
	    }

	    private void LlBatchCommand_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	    {
	        // The text is built from the live option values at the moment of the click.
	        Clipboard.SetDataObject(BuildExportBatchCommand());
	        labelCopied.Text = _txtHelper.GetText("lblCopiedInClipboard");
	        // Hiding and repainting the label, then pausing half a second, makes a repeated click
	        // visibly blink, so the user sees that the copy happened again. The pause blocks the
	        // UI thread.
	        if (labelCopied.Visible)
	        {
	            labelCopied.Visible = false;
	            labelCopied.Refresh();
	            Thread.Sleep(500);
	        }
	        labelCopied.Visible = true;
	        labelCopied.Refresh();
	    }

	    /// <summary>
	    /// Builds a multi-line command in which every line starts with the platform comment sign,
	    /// so pasting it runs nothing until the user removes the prefixes and fills in the
	    /// password. Lines end with "^" on Windows and "\" elsewhere, where the launcher runs
	    /// through mono.
	    /// </summary>
	    private string BuildExportBatchCommand()
	    {
	        // Used only for the runtime keys, which are written only when there are several main
	        // runtimes.
	        var runtime = GetSelectedRuntime();
	        // The admin client is built on the solution's server, not the runtime's, and supplies
	        // the user, the host and the port.
	        var svrAppli = ServerProvider.GetServer(_adxSolution?.Server, _cfgConfig);
            var adxAdmin = ClientBuilder.NewAdxAdmin(svrAppli, _cfgConfig);

            var isWindows = SolutionHelper.IsConsoleRunningOnWindows();
            var wPrefixComment = isWindows ? "REM" : "#";
            var wSuffixLine = isWindows ? "^" : @"\";
            var wPrefixMono = isWindows ? "" : "mono ";
            // The launcher path is the entry assembly's folder joined with the platform separator,
            // so the command points at the running console's own install.
            var wExePathName = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + Config.LocalPlatformSep + "LauncherSolution.exe";

            // This placeholder appears twice, in the encryption command and in the account block,
            // and the user must replace it.
            var pwd = "ENTER_THE_ACCOUNT_PASSWORD";

            // The script is built line by line; for example, on Windows the first line reads REM
            // Export, then the folder, to, the SVG name, folder, solution and the solution name.
            var script = "";
            script += wPrefixComment + " Export " + FolderToExport + " to " + SvgFolderName + " folder, solution " + _adxSolution.Name + " " + Config.LocalPlatformBr;
            script += wPrefixComment + " Please, replace the value '" + pwd + "' by the '" + adxAdmin.GetUser() + "' password." + Config.LocalPlatformBr;
            script += wPrefixComment + " " + Config.LocalPlatformBr;
            script += wPrefixComment + " To crypt your password, please enter the command: " + Config.LocalPlatformBr;
            script += wPrefixComment + " " + wPrefixMono + "\"" + wExePathName + "\"" + " -cryptpassphrase:" + pwd + " -quiet  -logfile:'encrypt.tra'" + Config.LocalPlatformBr;
            script += wPrefixComment + " " + Config.LocalPlatformBr;
            // The launcher line ends with a space and the continuation sign, so the options on the
            // following lines join it into one command once the comment prefixes are removed.
            script += wPrefixComment + " " + wPrefixMono + "\"" + wExePathName + "\" ";
            script += " " + wSuffixLine + Config.LocalPlatformBr;
            // solutioninfo passes name, config path and server as key=value pairs, each ending
            // with a semicolon, inside single quotes.
            script += wPrefixComment + " -solutioninfo:'name=" + _adxSolution.Name + ";configpath=" + _adxSolution.ConfigPath + ";servername=" + _adxSolution.Server + ";' ";
            script += " " + wSuffixLine + Config.LocalPlatformBr;
            script += wPrefixComment + " -export:'";
            script += "folder=" + FolderToExport + ";svg=" + SvgFolderName + ";" ;
            // Boolean options are written as 1 or 0 inside the quoted -export value, each ending
            // with ";".
            script += string.Format("deletesvgfolder={0};", DeleteSvgFolder ? 1 : 0);
            script += string.Format("nodata={0};", NoData ? 1 : 0);
            script += string.Format("usedbimport={0};", DbImport ? 1 : 0);
            // Runtime keys go into the command only when there is a choice of runtime, matching
            // GetSelectedRuntime.
            if (_adxSolution.ComponentRuntimeMains?.Count > 1)
            {
                script += "runtime=" + runtime.Name + ";";
                script += "runtimeservername=" + runtime.ServerName + ";";
            }
            // Thread keys are written only in multithread mode; with 4 threads the value gains
            // multithreads=1;maxthreads=4;.
            if (panelMultiThreaded.MultiThreadsMode)
            {
                script += "multithreads=1;";
                script += string.Format("maxthreads={0};", panelMultiThreaded.NumberOfThreads);
            }
            script += "'  " + wSuffixLine + Config.LocalPlatformBr;
            // The default host is the admin server's host name.
            var host = "host=" + adxAdmin.GetHostName() + ";";
            // With several main runtimes every runtime server is listed as its own host entry in
            // place of the single admin host.
            if (_adxSolution.ComponentRuntimeMains?.Count > 1)
            {
                host = String.Empty;
                foreach (var runtimeComponent in _adxSolution.ComponentRuntimeMains)
                {
                    host += "host=" + runtimeComponent.ServerName + ";";
                }
            }
            // With runtimes on srvA and srvB the account value starts host=srvA;host=srvB;,
            // followed by the user, the placeholder password and the admin port.
            script += wPrefixComment + " -account:'" + host +
                      "user=" +
                      adxAdmin.GetUser() + ";pass=" + pwd + ";" +
                      "port=" + adxAdmin.GetPort() + ";' ";
            script += " " + wSuffixLine + Config.LocalPlatformBr;
            // The last line has no continuation sign and no line break, which closes the command.
            script += wPrefixComment + " -logfile:'exportfolder.tra'";

            return script;
        }

        private void CbRuntime_Format(object sender, ListControlConvertEventArgs e)
        {
            // A direct cast, so the combo expects only IAdxComponent items.
            var component = (IAdxComponent)e.ListItem;
            var runtimeName = component.Name;
            // The port is read from the component's runtime.adxd.adxport setting.
            var adxdPort = component.GetStringValue("runtime.adxd.adxport");
            var serverName = CAdxSolution.GetShortServername(component.ServerName);
            // Shown as "server / runtime:port", e.g. "srv01 / RT1:1818", where srv01 is the short
            // server name and 1818 the runtime's adxd port.
            e.Value = serverName + " / " + runtimeName + ":" + adxdPort;
        }

	    /// <summary>
	    /// The button is hidden in the designer and shown only in Frm_Load, after _solutionHelper
	    /// has been set.
	    /// </summary>
	    private void BtBrowse_Click(object sender, EventArgs e)
	    {
	        // The separator follows the runtime platform, not the console's; before Frm_Load has
	        // set _solutionHelper it falls back to a backslash.
	        var wCorrectPath = _solutionHelper != null && _solutionHelper.IsLinuxRuntimePlatform() ? "/" : @"\";
	        var root = _adxSolution.ComponentApplication.Path;
	        // The default start point is application path, export folder, then subfolder, e.g.
	        // root + "\" + folder + "\" + "SVG" with the default name.
	        var path = _adxSolution.ComponentApplication.Path + wCorrectPath + FolderToExport + wCorrectPath + SvgFolderName;
            // An absolute path typed in the box replaces both the start path and the browse root.
            if (ParseHelper.IsAbsolutePath(tbExportToSVGFolder.Text))
            {
                path = tbExportToSVGFolder.Text;
                root = tbExportToSVGFolder.Text;
            }

            var selectedRuntime = GetSelectedRuntime();
	        // The server comes from the selected runtime, whereas the batch command uses the
	        // solution's server.
	        var svrAppli = ServerProvider.GetServer(selectedRuntime.ServerName, _cfgConfig);
            // The server of the chosen runtime must load before the remote tree can be browsed; on
            // failure the dialog stays open with its values unchanged.
            if ( ! _solutionCtrl.LoadServer(svrAppli, _cfgConfig))
            {
                _traceHelper.Debug($"Cannot load server. SrvAppli: {svrAppli}");
                MessageBox.Show(_txtHelper.GetText("errCanConnect"), _txtHelper.GetText("errCanConnect"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

	        // Opens at path and is limited to the tree under root, for the chosen runtime.
	        var browseTreeView = new BrowseRemoteFolder(_adxSolution, _cfgConfig, _solutionHelper, path, root, selectedRuntime);

            if (browseTreeView.ShowDialog() == DialogResult.OK)
            {
                // A picked remote path is absolute, so deleting the target first is unticked, and
                // casing is set to Normal before the text is assigned so the path keeps its case.
                chDeleteFolderBeforeExport.Checked = false;
                tbExportToSVGFolder.CharacterCasing = CharacterCasing.Normal;
                // Assigning Text raises TextChanged, which switches the box into absolute mode and
                // raises MaxLength to 250; MaxLength only limits typing, so a longer assigned path
                // is kept.
                tbExportToSVGFolder.Text = browseTreeView.SelectedPath;
            }
        }

        private void tbExportToSVGFolder_TextChanged(object sender, EventArgs e)
        {
            // Switches the box between two modes only when absolute-ness changes, so a user's own
            // casing or length edits are not reset on every keystroke. An absolute path keeps its
            // case and may be up to 250 characters; a plain subfolder name is forced to upper case
            // and capped at 25, the designer default.
            if (!_absPath && ParseHelper.IsAbsolutePath(tbExportToSVGFolder.Text))
            {
                // Normal casing stops the box from upper-casing the path as the user edits it.
                tbExportToSVGFolder.CharacterCasing = CharacterCasing.Normal;
                tbExportToSVGFolder.MaxLength = 250;
                _absPath = true;
            }
            else if (_absPath && !ParseHelper.IsAbsolutePath(tbExportToSVGFolder.Text))
            {
                // Leaving absolute mode sets MaxLength back to 25, which the text box applies to
                // later typing; the shorter limit is restored along with upper casing.
                tbExportToSVGFolder.CharacterCasing = CharacterCasing.Upper;
                tbExportToSVGFolder.MaxLength = 25;
                _absPath = false;
            }
        }
    }
}
