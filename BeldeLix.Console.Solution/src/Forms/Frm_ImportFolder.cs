/*
 * Collects and checks the options for importing one folder of the solution's application, then
 * exposes them as read-only properties that the caller reads once the modal dialog closes with OK.
 * The constructor stores the services, and InitControls applies the texts, the runtime choice and
 * the size defaults for each database type. The Load handler then connects to the application
 * server, reads the folders XML into shared state, and lists and classifies the directories.
 * UpdateComboboxes then fills the backup, origin and history choices for the chosen folder, at
 * load and again on every folder change. The OK handler validates names and sizes, then
 * OkCheckAndGo tests the selected runtime's server and the typed credentials before setting
 * DialogResult, with btOk.Enabled acting as a shared flag that loading failures clear. A link
 * builds an equivalent launcher command from the same properties and copies it to the clipboard.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Traces;
using BeldeLix.Console.Resources.Texts;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Modules;
using System.Reflection;

namespace BeldeLix.Console.Solution.Forms
{

    /// <summary>
    /// The public properties read the live controls each time they are called, not values captured
    /// at OK. The caller therefore gets whatever the controls hold at the moment of reading.
    /// </summary>
    public class Frm_ImportFolder : Form
    {
        private readonly Config _cfgConfig;
        private readonly ITrace _traceHelper;
        private readonly IText _txtHelper;
        /// <summary>
        /// Set by ShowFoldersInfos to the last folder in the XML that has neither a MOTH1 nor a
        /// HIST attribute, and null when none qualifies. UpdateComboboxes uses it as the fallback
        /// reference and copy target, and OkCheckAndGo passes it to AdxClient with the credentials.
        /// </summary>
        private string _strParentFolder;
        /// <summary>
        /// The first entry of that parent folder's LANGS list. It is set together with
        /// _strParentFolder and passed with it to AdxClient.
        /// </summary>
        private string _strParentFolderLang;
        private readonly IAdxSolution _adxSol;
        private readonly SolutionCtrl _solutionCtrl;
        private readonly IConsole _console;
        /// <summary>
        /// Receives every folder ID read from the folders XML, in document order, alongside the two
        /// target combos.
        /// </summary>
        private readonly ArrayList _lstFoldersRef = new ArrayList();
        private System.Windows.Forms.ComboBox cbHistoryFolder;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox cbDbImport;
        private System.Windows.Forms.CheckBox cbSizeFromSrf;
        private System.Windows.Forms.CheckBox cbNoInitSupervisor;
        private System.Windows.Forms.Label labelSafeX3PasswordNote;
        private System.Windows.Forms.ComboBox cbRuntime;
        private System.Windows.Forms.Panel panelRuntime;
        private System.Windows.Forms.Label lbRuntime;
        private System.Windows.Forms.Label labelSafeX3UserNote;
        private LinkLabel llBatchCommand;
        private Label labelCopied;
        private Label labelDbBlockSize;
        private Label labelMaxDataSize;
        private Label labelWarningTableSpace;
        private NumericUpDown textBoxDataSize;
        private Button btBrowse;
        private MaxNumberThreads panelMaxThreads;
        /// <summary>
        /// Holds the runtime given by the caller. InitControls replaces a null value with the
        /// solution's main runtime, and GetSelectedRuntime returns it only when the solution has at
        /// most one main runtime.
        /// </summary>
        private IAdxComponent _selectedRuntime;
        private System.ComponentModel.IContainer components;
        private Label labelTablespaceData;
        private Label labelTablespaceIndex;
        private NumericUpDown textBoxIndexSize;
        private Label labelMoDataTablespace;
        private Label labeMoIndexTablespace;
        private Label lbHistoFolder;
        private GroupBox groupBoxFileSize;
        private CheckBox cbUsingFileGroup;
        private CheckBox cbImportStructureOnly;
        private CheckBox cbImportOnlyHistoricalFolder;
        private Label SafeX3User;
        private Label lbSafeX3Password;
        private Label lbRefFolder;
        private Label lbCopyFolder;
        private TextBox tbAdxUser;
        private TextBox textBoxAdxPassword;
        private ComboBox cbRefFolderOrigin;
        private ComboBox cbCopyFolderOrigin;
        private ComboBox cbRefFolderTarget;
        private ComboBox cbCopyFolderTarget;
        private GroupBox groupBoxRefFolder;
        private Button btOk;
        private Button btCancel;
        private LinkLabel linkHelp;
        private PictureBox pictHelp;
        private ComboBox cbSVGFolder;
        private Label lbSVGFolder;
        private ComboBox cbFolderToImport;
        private Label labelFolderToImport;
        private Label description;
        private Label titre;
        private PictureBox icone;
        private Panel panelBackground;
        /// <summary>
        /// Created in Frm_Load, so it is null until the form has loaded.
        /// TextBoxDataSize_ValueChanged and BtBrowse_Click test it for null before use.
        /// </summary>
        private SolutionHelper _solutionHelper;
        /// <summary>
        /// Starts as an empty document, so XPath queries in UpdateComboboxes find nothing until
        /// ShowFoldersInfos replaces it with the XML read from the server.
        /// </summary>
        private XmlDocument xmlFoldersDoc = new XmlDocument();
        /// <summary>
        /// A value of -1 means no limit is known. ProcessMaxTablespace sets it only for ORACLE and
        /// only when both returned values are positive, and TextBoxDataSize_ValueChanged shows its
        /// warning only when the value is above zero.
        /// </summary>
        private int _maxTableSpaceInMb = -1;
        /// <summary>
        /// Kept as -1 unless ProcessMaxTablespace reads a positive block size. It is used only to
        /// format the oversize warning for older runtimes.
        /// </summary>
        private int _dbBlockSize = -1;

        /// <summary>
        /// Builds the controls only and leaves the service fields unset. The Load handler and the
        /// OK handler read those services, so a usable dialog comes from the second constructor.
        /// </summary>
        public Frm_ImportFolder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so that every control exists before InitControls
        /// writes to it. _cfgConfig is assigned first because the trace and text helpers are taken
        /// from it.
        /// </summary>
        public Frm_ImportFolder(IAdxSolution pAdxSol, IAdxComponent selectedRuntime, SolutionCtrl pSolutionCtrl, IConsole pConsole, Config pConfig)
            : this()
        {
            _adxSol = pAdxSol;
            _solutionCtrl = pSolutionCtrl;
            _cfgConfig = pConfig;
            _traceHelper = _cfgConfig.MODULETRACE;
            _txtHelper = ResourceHelper.GetText(_cfgConfig);
            _console = pConsole;
            _selectedRuntime = selectedRuntime;

            // Called last because it reads _adxSol, _txtHelper and _selectedRuntime, all of which
            // are assigned above.
            InitControls();
        }

        /// <summary>
        /// Localises texts and images, preselects the runtime and sets up the size controls for the
        /// database type. It makes no server calls, which are left to the Load handler.
        /// </summary>
        private void InitControls()
        {
            Icon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "sageenterprise.ico", _cfgConfig);
            panelBackground.BackgroundImage = (Image)ResourceHelper.GetResource(ResourceTypes.IMAGE, "dialog_background.png", _cfgConfig);
            // Icons are turned into bitmaps because PictureBox.Image expects an Image, not an
            // Icon.
            icone.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "importfld32.ico", _cfgConfig)).ToBitmap();
            pictHelp.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig)).ToBitmap();
            icone.BackColor = Color.Transparent;
            Text = _txtHelper.GetText("titImportFld");
            titre.Text = _txtHelper.GetText("lblImportFld");
            titre.BackColor = Color.Transparent;

            description.Text = _txtHelper.GetText("lblCommImportFld");
            description.BackColor = Color.Transparent;

            linkHelp.Text = _txtHelper.GetText("mnuInfAide");
            linkHelp.LinkClicked += LinkHelp_LinkClicked;

            btOk.Text = _txtHelper.GetText("btnOk");
            btCancel.Text = _txtHelper.GetText("btnCancel");

            labelFolderToImport.Text = _txtHelper.GetText("lblImportFldName");
            lbSVGFolder.Text = _txtHelper.GetText("lblSVGFolder");
            labelMoDataTablespace.Text = _txtHelper.GetText("lblMo");
            labeMoIndexTablespace.Text = _txtHelper.GetText("lblMo");
            labelTablespaceData.Text = _txtHelper.GetText("lblTablespaceData"); // overidden for SQlServer
            labelTablespaceIndex.Text = _txtHelper.GetText("lblTablespaceIndex");
            SafeX3User.Text = _txtHelper.GetText("lblAdxUser");
            lbHistoFolder.Text = _txtHelper.GetText("lblHistoFolder");
            lbSafeX3Password.Text = _txtHelper.GetText("lblAdxPwd");
            lbRefFolder.Text = _txtHelper.GetText("lblDosRef");
            lbCopyFolder.Text = _txtHelper.GetText("lblDosCop");
            groupBoxFileSize.Text = _txtHelper.GetText("cbxTablespaceSize");
            cbUsingFileGroup.Text = _txtHelper.GetText("ckbOtherFileGroup"); // overidden for SQlServer
            cbImportStructureOnly.Text = _txtHelper.GetText("ckbSVGNoImpData2");
            cbImportOnlyHistoricalFolder.Text = _txtHelper.GetText("ckbImpOnlyHisto");
            cbDbImport.Text = _txtHelper.GetText("cbDbImport");

            // For ORACLE the generic database-import label and its tooltip are replaced, and other
            // types keep the text set just above.
            if (_adxSol.ComponentDatabase?.Type == "ORACLE")
            {
                cbDbImport.Text = _txtHelper.GetText("cbDbImportOracle");
                toolTip1.SetToolTip(cbDbImport, _txtHelper.GetText("cbExportWithExpTooltip"));
            }

            cbSizeFromSrf.Text = _txtHelper.GetText("originalSizeFromSrf");
            labelSafeX3UserNote.Text = _txtHelper.GetText("lblV6Only");
            labelSafeX3PasswordNote.Text = _txtHelper.GetText("lblV6Only");
            toolTip1.SetToolTip(btBrowse, _txtHelper.GetText("selectAnAbsolutePath"));
            llBatchCommand.Text = _txtHelper.GetText("lblCopyCommandForBatchScript");
            // The link is hidden in the designer and shown here, so it appears only on a dialog
            // built through the full constructor.
            llBatchCommand.Visible = true;

            // A null runtime argument falls back to the solution's main runtime. This value is
            // used to preselect the combo.
            _selectedRuntime = _selectedRuntime ?? _adxSol.ComponentRuntimeMain;

            // Initialisation du contrôle
            List<IAdxComponent> rmList = _adxSol.ComponentRuntimeMains;

            if (rmList.Count > 0)
            {
                // The runtime objects themselves are bound. CbRuntime_Format then supplies the
                // text shown for each item, on top of the Name display member.
                cbRuntime.DataSource = rmList;
                cbRuntime.DisplayMember = "Name";

                // The runtime is matched on both name and server, because names can repeat across
                // servers. Without a match the first runtime is used.
                int index = rmList.FindIndex(p => p.Name == _selectedRuntime?.Name && p.ServerName == _selectedRuntime?.ServerName);
                // Example: with runtimes R1 on srv1 and R1 on srv2 and a selected R1 on srv2,
                // FindIndex returns 1. A selected runtime that is not in the list gives -1, and
                // the first entry is chosen.
                cbRuntime.SelectedIndex = index >= 0 ? index : 0;
            }

            // The runtime choice is editable only when there is more than one runtime.
            panelRuntime.Enabled = rmList.Count > 1;
            
            groupBoxFileSize.Visible = true;
            cbImportStructureOnly.Checked = false;
            cbImportOnlyHistoricalFolder.Checked = false;
            // Only the structure-only box gets a handler here. The history-only box is driven by
            // CbHistoryFolder_selectedIndexChanged, which is attached once the folders are loaded.
            cbImportStructureOnly.CheckedChanged += ImportStructureCheckedChanged;

            // The tablespace labels and defaults depend on the database type. Any type outside
            // these three keeps the designer defaults.
            switch (_adxSol.ComponentDatabase.Type)
            {
                case "ORACLE":
                    cbUsingFileGroup.Enabled = false;
                    cbUsingFileGroup.Visible = false;
                    // For ORACLE the same box carries the no-logging text. UseFilesGroup and the
                    // batch usegrp key therefore report that choice instead of file groups.
                    cbUsingFileGroup.Text = _txtHelper.GetText("ckbNoLoggingImport");

                    // The Oracle no-logging option is shown only in debug mode. Otherwise the box
                    // stays disabled, which forces the size checks in BtOk_Click.
                    if (Config.GDEBUG)
                    {
                        cbUsingFileGroup.Visible = true;
                        cbUsingFileGroup.Enabled = true;
                        toolTip1.SetToolTip(cbUsingFileGroup, "The NoLogging mode can improve the performance of bulk data operations by up to 50%.");
                    }

                    labelTablespaceData.Text = _txtHelper.GetText("lblTablespaceData");
                    labelTablespaceIndex.Text = _txtHelper.GetText("lblTablespaceIndex");
                    // The ORACLE defaults come from CommCST. No CheckedChanged handler is attached
                    // here, so the size boxes keep their designer enabled state.
                    textBoxDataSize.Text = CommCST.SizeData.ToString();
                    textBoxIndexSize.Text = CommCST.SizeIndex.ToString();
                    break;
                case "AZUREPOOL":
                    // For an Azure pool the sizes are greyed out and unticked. The OK checks then
                    // skip them, since the box is enabled but unchecked.
                    groupBoxFileSize.Enabled = false;
                    groupBoxFileSize.Text = string.Empty;
                    cbUsingFileGroup.Checked = false;
                    // Both size boxes take the checkbox state, which is false here, so they start
                    // greyed out together with the group box.
                    textBoxDataSize.Enabled = cbUsingFileGroup.Checked;
                    textBoxDataSize.Text = CommCST.SizeData.ToString();
                    textBoxIndexSize.Text = CommCST.SizeIndex.ToString();
                    textBoxIndexSize.Enabled = cbUsingFileGroup.Checked;

                    cbUsingFileGroup.Enabled = true;
                    cbUsingFileGroup.Visible = true;
                    // GroupCheckedChanged keeps both size boxes in step with the checkbox from now
                    // on. Checked stays false before attaching, so the handler has not run yet.
                    cbUsingFileGroup.CheckedChanged += GroupCheckedChanged;
                    cbUsingFileGroup.Text = _txtHelper.GetText("ckbOtherFileGroup");

                    toolTip1.SetToolTip(cbUsingFileGroup, " ");
                    // SQLServer parameters
                    labelTablespaceData.Text = _txtHelper.GetText("lblSqlSizData");
                    labelTablespaceIndex.Text = _txtHelper.GetText("lblSqlSizIdx");
                    break;
                case "SQLSERVER":
                    // SQL Server starts with file groups on, so both sizes are editable and
                    // validated.
                    cbUsingFileGroup.Checked = true;

                    textBoxDataSize.Enabled = cbUsingFileGroup.Checked;
                    textBoxDataSize.Text = CommCST.SizeData.ToString();
                    textBoxIndexSize.Text = CommCST.SizeIndex.ToString();
                    textBoxIndexSize.Enabled = cbUsingFileGroup.Checked;

                    cbUsingFileGroup.Enabled = true;
                    cbUsingFileGroup.Visible = true;
                    // The handler is attached after Checked is set to true, so that assignment
                    // does not run it. The two Enabled lines above do its work by hand.
                    cbUsingFileGroup.CheckedChanged += GroupCheckedChanged;
                    cbUsingFileGroup.Text = _txtHelper.GetText("ckbOtherFileGroup");
                    toolTip1.SetToolTip(cbUsingFileGroup, " ");
                    // SQLServer parameters
                    labelTablespaceData.Text = _txtHelper.GetText("lblSqlSizData");
                    labelTablespaceIndex.Text = _txtHelper.GetText("lblSqlSizIdx");
                    break;
            }

            // Add title on a combobox, => hard means.
            cbHistoryFolder.Items.Add("");
        }

        /// <summary>
        /// Attached only for the AZUREPOOL and SQLSERVER types. It enables both sizes together,
        /// matching the condition BtOk_Click uses to decide whether to validate them.
        /// </summary>
        private void GroupCheckedChanged(object sender, EventArgs e)
        {
            textBoxDataSize.Enabled = cbUsingFileGroup.Checked;
            textBoxIndexSize.Enabled = cbUsingFileGroup.Checked;
        }

        /// <summary>
        /// Runs on both ticking and unticking, but only ticking shows the warning. The tick is kept
        /// whatever the user does with the message box.
        /// </summary>
        private void ImportStructureCheckedChanged(object sender, EventArgs e)
        {
            if (cbImportStructureOnly.Checked)
            {
                MessageBox.Show(_txtHelper.GetText("wngSVGNoImpData"), _txtHelper.GetText("titImportFld"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Disposing the designer container also disposes toolTip1, which was created with it. Form
        /// then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelWarningTableSpace = new Label();
            this.labelDbBlockSize = new Label();
            this.labelMaxDataSize = new Label();
            this.labelCopied = new Label();
            this.llBatchCommand = new LinkLabel();
            this.cbRuntime = new ComboBox();
            this.lbRuntime = new Label();
            this.panelRuntime = new Panel();
            this.cbNoInitSupervisor = new CheckBox();
            this.cbSizeFromSrf = new CheckBox();
            this.cbDbImport = new CheckBox();
            this.btBrowse = new Button();
            this.panelBackground = new Panel();
            this.description = new Label();
            this.titre = new Label();
            this.icone = new PictureBox();
            this.toolTip1 = new ToolTip(this.components);
            this.cbSVGFolder = new ComboBox();
            this.cbHistoryFolder = new ComboBox();
            this.cbFolderToImport = new ComboBox();
            this.labelFolderToImport = new Label();
            this.lbSVGFolder = new Label();
            this.labelSafeX3PasswordNote = new Label();
            this.labelSafeX3UserNote = new Label();
            this.linkHelp = new LinkLabel();
            this.pictHelp = new PictureBox();
            this.cbCopyFolderTarget = new ComboBox();
            this.cbRefFolderTarget = new ComboBox();
            this.cbCopyFolderOrigin = new ComboBox();
            this.cbRefFolderOrigin = new ComboBox();
            this.btOk = new Button();
            this.btCancel = new Button();
            this.cbImportStructureOnly = new CheckBox();
            this.cbImportOnlyHistoricalFolder = new CheckBox();
            this.lbHistoFolder = new Label();
            this.groupBoxRefFolder = new GroupBox();
            this.textBoxAdxPassword = new TextBox();
            this.tbAdxUser = new TextBox();
            this.lbCopyFolder = new Label();
            this.lbRefFolder = new Label();
            this.lbSafeX3Password = new Label();
            this.SafeX3User = new Label();
            this.groupBoxFileSize = new GroupBox();
            this.textBoxDataSize = new NumericUpDown();
            this.textBoxIndexSize = new NumericUpDown();
            this.cbUsingFileGroup = new CheckBox();
            this.labelTablespaceIndex = new Label();
            this.labelTablespaceData = new Label();
            this.labelMoDataTablespace = new Label();
            this.labeMoIndexTablespace = new Label();
            this.panelMaxThreads = new MaxNumberThreads();

            ((System.ComponentModel.ISupportInitialize)(this.icone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictHelp)).BeginInit();
            groupBoxRefFolder.SuspendLayout();
            groupBoxFileSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDataSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIndexSize)).BeginInit();
            this.panelBackground.SuspendLayout();
            this.panelRuntime.SuspendLayout();
            this.SuspendLayout();
            //
            // icone
            //
            this.icone.BackColor = Color.Transparent;
            this.icone.Location = new System.Drawing.Point(16, 16);
            this.icone.Name = "icone";
            this.icone.Size = new System.Drawing.Size(32, 32);
            this.icone.TabIndex = 1;
            this.icone.TabStop = false;
            //
            // titre
            //
            this.titre.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.titre.BackColor = Color.Transparent;
            this.titre.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, ((FontStyle)((FontStyle.Regular | FontStyle.Bold))));
            this.titre.ForeColor = System.Drawing.Color.White;
            this.titre.Location = new System.Drawing.Point(64, 14);
            this.titre.Name = "titre";
            this.titre.Size = new System.Drawing.Size(406, 20);
            this.titre.TabIndex = 2;
            this.titre.Text = "label1";
            //
            // description
            //
            this.description.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.description.BackColor = Color.Transparent;
            this.description.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.description.ForeColor = System.Drawing.Color.White;
            this.description.Location = new System.Drawing.Point(62, 34);
            this.description.Name = "description";
            this.description.Size = new System.Drawing.Size(408, 32);
            this.description.TabIndex = 3;
            this.description.Text = "label2";
            //
            // cbFolderToImport
            //
            this.cbFolderToImport.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFolderToImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbFolderToImport.Location = new System.Drawing.Point(181, 82);
            this.cbFolderToImport.Name = "cbFolderToImport";
            this.cbFolderToImport.Size = new System.Drawing.Size(183, 28);
            this.cbFolderToImport.TabIndex = 2;
            //
            // labelFolderToImport
            //
            this.labelFolderToImport.FlatStyle = FlatStyle.System;
            this.labelFolderToImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFolderToImport.Location = new System.Drawing.Point(16, 88);
            this.labelFolderToImport.Name = "labelFolderToImport";
            this.labelFolderToImport.Size = new System.Drawing.Size(159, 21);
            this.labelFolderToImport.TabIndex = 1;
            this.labelFolderToImport.Text = "FolderToImport";
            //
            // lbSVGFolder
            //
            this.lbSVGFolder.FlatStyle = FlatStyle.System;
            this.lbSVGFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSVGFolder.Location = new System.Drawing.Point(16, 136);
            this.lbSVGFolder.Name = "lbSVGFolder";
            this.lbSVGFolder.Size = new System.Drawing.Size(159, 21);
            this.lbSVGFolder.TabIndex = 5;
            this.lbSVGFolder.Text = "SVG folder";
            //
            // cbSVGFolder
            //
            this.cbSVGFolder.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSVGFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSVGFolder.Location = new System.Drawing.Point(181, 136);
            this.cbSVGFolder.Name = "cbSVGFolder";
            this.cbSVGFolder.Size = new System.Drawing.Size(183, 28);
            this.cbSVGFolder.TabIndex = 6;
            //
            // pictHelp
            //
            this.pictHelp.Location = new System.Drawing.Point(376, 85);
            this.pictHelp.Name = "pictHelp";
            this.pictHelp.Size = new System.Drawing.Size(16, 16);
            this.pictHelp.TabIndex = 9;
            this.pictHelp.TabStop = false;
            //
            // linkHelp
            //
            this.linkHelp.BackColor = Color.Transparent;
            this.linkHelp.FlatStyle = FlatStyle.System;
            this.linkHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkHelp.Location = new System.Drawing.Point(400, 85);
            this.linkHelp.Name = "linkHelp";
            this.linkHelp.Size = new System.Drawing.Size(136, 16);
            this.linkHelp.TabIndex = 3;
            this.linkHelp.TabStop = true;
            this.linkHelp.Text = "Help";
            //
            // btCancel
            //
            this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.FlatStyle = FlatStyle.System;
            this.btCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btCancel.Location = new System.Drawing.Point(381, 606);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(80, 24);
            this.btCancel.TabIndex = 20;
            this.btCancel.Text = "Cancel";
            //
            // btOk
            //
            this.btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btOk.FlatStyle = FlatStyle.System;
            this.btOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btOk.Location = new System.Drawing.Point(289, 606);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(80, 24);
            this.btOk.TabIndex = 19;
            this.btOk.Text = "OK";
            this.btOk.Click += new System.EventHandler(this.BtOk_Click);
            //
            // cbImportStructureOnly
            //
            this.cbImportStructureOnly.FlatStyle = FlatStyle.System;
            this.cbImportStructureOnly.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbImportStructureOnly.Location = new System.Drawing.Point(16, 160);
            this.cbImportStructureOnly.Name = "cbImportStructureOnly";
            this.cbImportStructureOnly.Size = new System.Drawing.Size(435, 21);
            this.cbImportStructureOnly.TabIndex = 8;
            this.cbImportStructureOnly.Text = "ImportStructureOnly";
            //
            // cbImportOnlyHistoricalFolder
            //
            this.cbImportOnlyHistoricalFolder.FlatStyle = FlatStyle.System;
            this.cbImportOnlyHistoricalFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbImportOnlyHistoricalFolder.Location = new System.Drawing.Point(16, 185);
            this.cbImportOnlyHistoricalFolder.Name = "cbImportOnlyHistoricalFolder";
            this.cbImportOnlyHistoricalFolder.Size = new System.Drawing.Size(435, 21);
            this.cbImportOnlyHistoricalFolder.TabIndex = 9;
            this.cbImportOnlyHistoricalFolder.Text = "ImportOnlyHistoricalFolder";
            //
            // cbHistoryFolder
            //
            this.cbHistoryFolder.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbHistoryFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbHistoryFolder.Location = new System.Drawing.Point(181, 109);
            this.cbHistoryFolder.Name = "cbHistoryFolder";
            this.cbHistoryFolder.Size = new System.Drawing.Size(183, 28);
            this.cbHistoryFolder.TabIndex = 4;
            this.toolTip1.SetToolTip(this.cbHistoryFolder, "Folder with history");
            //
            // lbHistoFolder
            //
            this.lbHistoFolder.FlatStyle = FlatStyle.System;
            this.lbHistoFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbHistoFolder.Location = new System.Drawing.Point(16, 112);
            this.lbHistoFolder.Name = "lbHistoFolder";
            this.lbHistoFolder.Size = new System.Drawing.Size(159, 21);
            this.lbHistoFolder.TabIndex = 3;
            this.lbHistoFolder.Text = "HistoFolder";
            //
            // groupBoxRefFolder
            //
            this.groupBoxRefFolder.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.groupBoxRefFolder.Controls.Add(this.labelSafeX3PasswordNote);
            this.groupBoxRefFolder.Controls.Add(this.labelSafeX3UserNote);
            this.groupBoxRefFolder.Controls.Add(this.cbCopyFolderTarget);
            this.groupBoxRefFolder.Controls.Add(this.cbRefFolderTarget);
            this.groupBoxRefFolder.Controls.Add(this.cbCopyFolderOrigin);
            this.groupBoxRefFolder.Controls.Add(this.cbRefFolderOrigin);
            this.groupBoxRefFolder.Controls.Add(this.textBoxAdxPassword);
            this.groupBoxRefFolder.Controls.Add(this.tbAdxUser);
            this.groupBoxRefFolder.Controls.Add(this.lbCopyFolder);
            this.groupBoxRefFolder.Controls.Add(this.lbRefFolder);
            this.groupBoxRefFolder.Controls.Add(this.lbSafeX3Password);
            this.groupBoxRefFolder.Controls.Add(this.SafeX3User);
            this.groupBoxRefFolder.FlatStyle = FlatStyle.System;
            this.groupBoxRefFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxRefFolder.Location = new System.Drawing.Point(16, 382);
            this.groupBoxRefFolder.Name = "groupBoxRefFolder";
            this.groupBoxRefFolder.Size = new System.Drawing.Size(446, 118);
            this.groupBoxRefFolder.TabIndex = 14;
            this.groupBoxRefFolder.TabStop = false;
            //
            // labelSafeX3PasswordNote
            //
            this.labelSafeX3PasswordNote.AutoSize = true;
            this.labelSafeX3PasswordNote.FlatStyle = FlatStyle.System;
            this.labelSafeX3PasswordNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSafeX3PasswordNote.Location = new System.Drawing.Point(354, 43);
            this.labelSafeX3PasswordNote.Name = "labelSafeX3PasswordNote";
            this.labelSafeX3PasswordNote.Size = new System.Drawing.Size(76, 20);
            this.labelSafeX3PasswordNote.TabIndex = 11;
            this.labelSafeX3PasswordNote.Text = "(V6 only)";
            this.toolTip1.SetToolTip(this.labelSafeX3PasswordNote, "Useless for X3 Runtimes superior to version 6");
            //
            // labelSafeX3UserNote
            //
            this.labelSafeX3UserNote.AutoSize = true;
            this.labelSafeX3UserNote.FlatStyle = FlatStyle.System;
            this.labelSafeX3UserNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSafeX3UserNote.Location = new System.Drawing.Point(354, 16);
            this.labelSafeX3UserNote.Name = "labelSafeX3UserNote";
            this.labelSafeX3UserNote.Size = new System.Drawing.Size(76, 20);
            this.labelSafeX3UserNote.TabIndex = 10;
            this.labelSafeX3UserNote.Text = "(V6 only)";
            this.toolTip1.SetToolTip(this.labelSafeX3UserNote, "Useless for X3 Runtimes superior to version 6");
            //
            // cbCopyFolderTarget
            //
            this.cbCopyFolderTarget.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCopyFolderTarget.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCopyFolderTarget.Location = new System.Drawing.Point(255, 88);
            this.cbCopyFolderTarget.Name = "cbCopyFolderTarget";
            this.cbCopyFolderTarget.Size = new System.Drawing.Size(92, 28);
            this.cbCopyFolderTarget.TabIndex = 9;
            //
            // cbRefFolderTarget
            //
            this.cbRefFolderTarget.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRefFolderTarget.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbRefFolderTarget.Location = new System.Drawing.Point(255, 64);
            this.cbRefFolderTarget.Name = "cbRefFolderTarget";
            this.cbRefFolderTarget.Size = new System.Drawing.Size(92, 28);
            this.cbRefFolderTarget.TabIndex = 8;
            //
            // cbCopyFolderOrigin
            //
            this.cbCopyFolderOrigin.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCopyFolderOrigin.Enabled = false;
            this.cbCopyFolderOrigin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCopyFolderOrigin.Location = new System.Drawing.Point(160, 88);
            this.cbCopyFolderOrigin.Name = "cbCopyFolderOrigin";
            this.cbCopyFolderOrigin.Size = new System.Drawing.Size(92, 28);
            this.cbCopyFolderOrigin.TabIndex = 7;
            //
            // cbRefFolderOrigin
            //
            this.cbRefFolderOrigin.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRefFolderOrigin.Enabled = false;
            this.cbRefFolderOrigin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbRefFolderOrigin.Location = new System.Drawing.Point(160, 64);
            this.cbRefFolderOrigin.Name = "cbRefFolderOrigin";
            this.cbRefFolderOrigin.Size = new System.Drawing.Size(92, 28);
            this.cbRefFolderOrigin.TabIndex = 6;
            //
            // textBoxAdxPassword
            //
            this.textBoxAdxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxAdxPassword.Location = new System.Drawing.Point(160, 40);
            this.textBoxAdxPassword.Name = "textBoxAdxPassword";
            this.textBoxAdxPassword.Size = new System.Drawing.Size(188, 26);
            this.textBoxAdxPassword.TabIndex = 5;
            this.textBoxAdxPassword.PasswordChar = '*';
            //
            // tbAdxUser
            //
            this.tbAdxUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbAdxUser.Location = new System.Drawing.Point(160, 16);
            this.tbAdxUser.Name = "tbAdxUser";
            this.tbAdxUser.Size = new System.Drawing.Size(188, 26);
            this.tbAdxUser.TabIndex = 4;
            this.tbAdxUser.Text = "ADMIN";
            //
            // lbCopyFolder
            //
            this.lbCopyFolder.FlatStyle = FlatStyle.System;
            this.lbCopyFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbCopyFolder.Location = new System.Drawing.Point(16, 88);
            this.lbCopyFolder.Name = "lbCopyFolder";
            this.lbCopyFolder.Size = new System.Drawing.Size(136, 21);
            this.lbCopyFolder.TabIndex = 3;
            this.lbCopyFolder.Text = "CopyFolder";
            //
            // lbRefFolder
            //
            this.lbRefFolder.FlatStyle = FlatStyle.System;
            this.lbRefFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbRefFolder.Location = new System.Drawing.Point(16, 66);
            this.lbRefFolder.Name = "lbRefFolder";
            this.lbRefFolder.Size = new System.Drawing.Size(136, 20);
            this.lbRefFolder.TabIndex = 2;
            this.lbRefFolder.Text = "RefFolder";
            //
            // lbSafeX3Password
            //
            this.lbSafeX3Password.FlatStyle = FlatStyle.System;
            this.lbSafeX3Password.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSafeX3Password.Location = new System.Drawing.Point(16, 40);
            this.lbSafeX3Password.Name = "lbSafeX3Password";
            this.lbSafeX3Password.Size = new System.Drawing.Size(136, 24);
            this.lbSafeX3Password.TabIndex = 1;
            this.lbSafeX3Password.Text = "SafeX3 password";
            //
            // SafeX3User
            //
            this.SafeX3User.FlatStyle = FlatStyle.System;
            this.SafeX3User.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SafeX3User.Location = new System.Drawing.Point(16, 16);
            this.SafeX3User.Name = "SafeX3User";
            this.SafeX3User.Size = new System.Drawing.Size(136, 24);
            this.SafeX3User.TabIndex = 0;
            this.SafeX3User.Text = "SafeX3 User";
            //
            // groupBoxFileSize
            //
            this.groupBoxFileSize.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.groupBoxFileSize.Controls.Add(this.textBoxDataSize);
            this.groupBoxFileSize.Controls.Add(this.labelWarningTableSpace);
            this.groupBoxFileSize.Controls.Add(this.labelMaxDataSize);
            this.groupBoxFileSize.Controls.Add(this.labelDbBlockSize);
            this.groupBoxFileSize.Controls.Add(this.cbUsingFileGroup);
            this.groupBoxFileSize.Controls.Add(this.labeMoIndexTablespace);
            this.groupBoxFileSize.Controls.Add(this.labelMoDataTablespace);
            this.groupBoxFileSize.Controls.Add(this.textBoxIndexSize);
            this.groupBoxFileSize.Controls.Add(this.labelTablespaceIndex);
            this.groupBoxFileSize.Controls.Add(this.labelTablespaceData);
            this.groupBoxFileSize.FlatStyle = FlatStyle.System;
            this.groupBoxFileSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxFileSize.Location = new System.Drawing.Point(16, 259);
            this.groupBoxFileSize.Name = "groupBoxFileSize";
            this.groupBoxFileSize.Size = new System.Drawing.Size(446, 128);
            this.groupBoxFileSize.TabIndex = 13;
            this.groupBoxFileSize.TabStop = false;
            //
            // textBoxDataSize
            //
            this.textBoxDataSize.Location = new System.Drawing.Point(160, 44);
            this.textBoxDataSize.Increment = 100;
            this.textBoxDataSize.Maximum = 999000;
            this.textBoxDataSize.ThousandsSeparator = true;
            this.textBoxDataSize.Name = "textBoxDataSize";
            this.textBoxDataSize.Size = new System.Drawing.Size(70, 26);
            this.textBoxDataSize.TabIndex = 2;
            this.textBoxDataSize.TextAlign = HorizontalAlignment.Right;
            this.textBoxDataSize.ValueChanged += new System.EventHandler(this.TextBoxDataSize_ValueChanged);
            //
            // labelWarningTableSpace
            //
            this.labelWarningTableSpace.FlatStyle = FlatStyle.System;
            this.labelWarningTableSpace.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelWarningTableSpace.ForeColor = Color.Maroon;
            this.labelWarningTableSpace.TextAlign = ContentAlignment.MiddleLeft;
            this.labelWarningTableSpace.Location = new Point(16, 95);
            this.labelWarningTableSpace.Name = "labelWarningTableSpace";
            this.labelWarningTableSpace.Size = new System.Drawing.Size(411, 28);
            this.labelWarningTableSpace.TabIndex = 9;
            this.labelWarningTableSpace.Text = "Warning";
            this.labelWarningTableSpace.Visible = false;
            //
            // labelDbBlockSize
            //
            this.labelDbBlockSize.FlatStyle = FlatStyle.System;
            this.labelDbBlockSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDbBlockSize.Location = new Point(278, 73);
            this.labelDbBlockSize.Name = "labelDbBlockSize";
            this.labelDbBlockSize.Size = new System.Drawing.Size(149, 19);
            this.labelDbBlockSize.TabIndex = 8;
            this.labelDbBlockSize.Text = "DbBlockSize";
            this.labelDbBlockSize.Visible = false;
            //
            // labelMaxDataSize
            //
            this.labelMaxDataSize.FlatStyle = FlatStyle.System;
            this.labelMaxDataSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMaxDataSize.Location = new Point(278, 47);
            this.labelMaxDataSize.Name = "labelMaxDataSize";
            this.labelMaxDataSize.Size = new System.Drawing.Size(149, 19);
            this.labelMaxDataSize.TabIndex = 4;
            this.labelMaxDataSize.Text = "FileDataSize";
            this.labelMaxDataSize.Visible = false;
            //
            // labeMoIndexTablespace
            //
            this.labeMoIndexTablespace.FlatStyle = FlatStyle.System;
            this.labeMoIndexTablespace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labeMoIndexTablespace.Location = new System.Drawing.Point(240, 72);
            this.labeMoIndexTablespace.Name = "labeMoIndexTablespace";
            this.labeMoIndexTablespace.Size = new System.Drawing.Size(50, 23);
            this.labeMoIndexTablespace.TabIndex = 7;
            this.labeMoIndexTablespace.Text = "Mo";
            //
            // labelMoDataTablespace
            //
            this.labelMoDataTablespace.FlatStyle = FlatStyle.System;
            this.labelMoDataTablespace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMoDataTablespace.Location = new System.Drawing.Point(240, 47);
            this.labelMoDataTablespace.Name = "labelMoDataTablespace";
            this.labelMoDataTablespace.Size = new System.Drawing.Size(52, 19);
            this.labelMoDataTablespace.TabIndex = 3;
            this.labelMoDataTablespace.Text = "Mo";
            //
            // textBoxIndexSize
            //
            this.textBoxIndexSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxIndexSize.Location = new System.Drawing.Point(160, 70);
            this.textBoxIndexSize.ThousandsSeparator = true;
            this.textBoxIndexSize.Increment = 100;
            this.textBoxIndexSize.Maximum = 999000;
            this.textBoxIndexSize.Name = "textBoxIndexSize";
            this.textBoxIndexSize.Size = new System.Drawing.Size(70, 26);
            this.textBoxIndexSize.TabIndex = 6;
            this.textBoxIndexSize.TextAlign = HorizontalAlignment.Right;
            //
            // cbUsingFileGroup
            //
            this.cbUsingFileGroup.FlatStyle = FlatStyle.System;
            this.cbUsingFileGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbUsingFileGroup.Location = new System.Drawing.Point(16, 18);
            this.cbUsingFileGroup.Name = "cbUsingFileGroup";
            this.cbUsingFileGroup.Size = new System.Drawing.Size(399, 21);
            this.cbUsingFileGroup.TabIndex = 0;
            this.cbUsingFileGroup.Text = "UsingFileGroupOrNoLoggingMode";
            //
            // labelTablespaceIndex
            //
            this.labelTablespaceIndex.FlatStyle = FlatStyle.System;
            this.labelTablespaceIndex.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTablespaceIndex.Location = new System.Drawing.Point(16, 72);
            this.labelTablespaceIndex.Name = "labelTablespaceIndex";
            this.labelTablespaceIndex.Size = new System.Drawing.Size(138, 18);
            this.labelTablespaceIndex.TabIndex = 5;
            this.labelTablespaceIndex.Text = "FileIndexSize";
            //
            // labelTablespaceData
            //
            this.labelTablespaceData.FlatStyle = FlatStyle.System;
            this.labelTablespaceData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTablespaceData.Location = new System.Drawing.Point(16, 47);
            this.labelTablespaceData.Name = "labelTablespaceData";
            this.labelTablespaceData.Size = new System.Drawing.Size(137, 24);
            this.labelTablespaceData.TabIndex = 1;
            this.labelTablespaceData.Text = "FileDataSize";
            //
            // panelBackground
            //
            this.panelBackground.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.panelBackground.Controls.Add(this.description);
            this.panelBackground.Controls.Add(this.titre);
            this.panelBackground.Controls.Add(this.icone);
            this.panelBackground.Location = new System.Drawing.Point(0, 0);
            this.panelBackground.Name = "panelBackground";
            this.panelBackground.Size = new System.Drawing.Size(473, 72);
            this.panelBackground.TabIndex = 0;
            //
            // btBrowse
            //
            this.btBrowse.Location = new System.Drawing.Point(376, 135);
            this.btBrowse.Name = "btBrowse";
            this.btBrowse.Size = new System.Drawing.Size(49, 23);
            this.btBrowse.TabIndex = 7;
            this.btBrowse.Text = "...";
            this.toolTip1.SetToolTip(this.btBrowse, "Select an absolute path");
            this.btBrowse.UseVisualStyleBackColor = true;
            this.btBrowse.Visible = false;
            this.btBrowse.Click += new System.EventHandler(this.BtBrowse_Click);
            //
            // cbDbImport
            //
            this.cbDbImport.FlatStyle = FlatStyle.System;
            this.cbDbImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbDbImport.Location = new System.Drawing.Point(16, 209);
            this.cbDbImport.Name = "cbDbImport";
            this.cbDbImport.Size = new System.Drawing.Size(435, 21);
            this.cbDbImport.TabIndex = 10;
            this.cbDbImport.Text = "DbImport";
            //
            // cbSizeFromSrf
            //
            this.cbSizeFromSrf.FlatStyle = FlatStyle.System;
            this.cbSizeFromSrf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSizeFromSrf.Location = new System.Drawing.Point(16, 232);
            this.cbSizeFromSrf.Name = "cbSizeFromSrf";
            this.cbSizeFromSrf.Size = new System.Drawing.Size(415, 21);
            this.cbSizeFromSrf.TabIndex = 11;
            this.cbSizeFromSrf.Text = "OriginalSizeFromSrf";
            //
            // cbNoInitSupervisor
            //
            this.cbNoInitSupervisor.FlatStyle = FlatStyle.System;
            this.cbNoInitSupervisor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbNoInitSupervisor.Location = new System.Drawing.Point(214, 231);
            this.cbNoInitSupervisor.Name = "cbNoInitSupervisor";
            this.cbNoInitSupervisor.Size = new System.Drawing.Size(168, 24);
            this.cbNoInitSupervisor.TabIndex = 12;
            this.cbNoInitSupervisor.Text = "Do not InitSupervisor";
            this.cbNoInitSupervisor.Visible = false;
            //
            // cbRuntime
            //
            this.cbRuntime.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRuntime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbRuntime.FormattingEnabled = true;
            this.cbRuntime.Location = new System.Drawing.Point(158, 3);
            this.cbRuntime.Name = "cbRuntime";
            this.cbRuntime.Size = new System.Drawing.Size(186, 28);
            this.cbRuntime.TabIndex = 17;
            this.cbRuntime.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.CbRuntime_Format);
            //
            // panelRuntime
            //
            this.panelRuntime.Controls.Add(this.lbRuntime);
            this.panelRuntime.Controls.Add(this.cbRuntime);
            this.panelRuntime.Location = new System.Drawing.Point(19, 508);
            this.panelRuntime.Name = "panelRuntime";
            this.panelRuntime.Size = new System.Drawing.Size(442, 34);
            this.panelRuntime.TabIndex = 15;
            //
            // lbRuntime
            //
            this.lbRuntime.FlatStyle = FlatStyle.System;
            this.lbRuntime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbRuntime.Location = new System.Drawing.Point(3, 6);
            this.lbRuntime.Name = "lbRuntime";
            this.lbRuntime.Size = new System.Drawing.Size(146, 21);
            this.lbRuntime.TabIndex = 19;
            this.lbRuntime.Text = "Runtime :";
            //
            // llBatchCommand
            //
            this.llBatchCommand.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.llBatchCommand.AutoSize = false;
            this.llBatchCommand.BackColor = Color.Transparent;
            this.llBatchCommand.FlatStyle = FlatStyle.System;
            this.llBatchCommand.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llBatchCommand.Location = new System.Drawing.Point(16, 599);
            this.llBatchCommand.Name = "llBatchCommand";
            this.llBatchCommand.Size = new System.Drawing.Size(180, 16);
            this.llBatchCommand.TabIndex = 17;
            this.llBatchCommand.TabStop = true;
            this.llBatchCommand.Text = "Copy command for batch script";
            this.llBatchCommand.Visible = false;
            this.llBatchCommand.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LlBatchCommand_LinkClicked);
            //
            // labelCopied
            //
            this.labelCopied.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelCopied.AutoSize = true;
            this.labelCopied.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCopied.Location = new System.Drawing.Point(16, 615);
            this.labelCopied.Name = "labelCopied";
            this.labelCopied.Size = new System.Drawing.Size(224, 20);
            this.labelCopied.TabIndex = 18;
            this.labelCopied.Text = "Script copied in clipboard";
            this.labelCopied.Visible = false;
            //
            // panelMaxThreads 
            //
            this.panelMaxThreads.Location = new System.Drawing.Point(17, 544);
            this.panelMaxThreads.Margin = new Padding(4, 5, 4, 5);
            this.panelMaxThreads.Name = "panelMaxThreads";
            this.panelMaxThreads.Size = new System.Drawing.Size(442, 52);
            this.panelMaxThreads.TabIndex = 16;
            //
            // Frm_ImportFolder
            //
            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(474, 644);
            this.Controls.Add(this.panelMaxThreads);
            this.Controls.Add(this.btBrowse);
            this.Controls.Add(this.labelCopied);
            this.Controls.Add(this.llBatchCommand);
            this.Controls.Add(this.panelRuntime);
            this.Controls.Add(this.cbNoInitSupervisor);
            this.Controls.Add(this.cbSizeFromSrf);
            this.Controls.Add(this.cbDbImport);
            this.Controls.Add(this.groupBoxFileSize);
            this.Controls.Add(this.groupBoxRefFolder);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.linkHelp);
            this.Controls.Add(this.pictHelp);
            this.Controls.Add(this.cbImportStructureOnly);
            this.Controls.Add(this.cbImportOnlyHistoricalFolder);
            this.Controls.Add(this.cbSVGFolder);
            this.Controls.Add(this.lbSVGFolder);
            this.Controls.Add(this.cbHistoryFolder);
            this.Controls.Add(this.lbHistoFolder);
            this.Controls.Add(this.cbFolderToImport);
            this.Controls.Add(this.labelFolderToImport);
            this.Controls.Add(this.panelBackground);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Frm_ImportFolder";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Frm_ImportFolder";
            this.Load += new System.EventHandler(this.Frm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.icone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictHelp)).EndInit();
            groupBoxRefFolder.ResumeLayout(false);
            groupBoxRefFolder.PerformLayout();
            groupBoxFileSize.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDataSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIndexSize)).EndInit();
            this.panelBackground.ResumeLayout(false);
            this.panelRuntime.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Evénements boutons Liste

        /// <summary>
        /// Runs the local checks in order and stops at the first failure with a message, then hands
        /// over to OkCheckAndGo. btOk has no DialogResult of its own and is the AcceptButton, so
        /// Enter and a click both come here. The dialog closes only if OkCheckAndGo sets
        /// DialogResult.
        /// </summary>
        public void BtOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Matches any non-digit character. A match marks a size as invalid.
                var rgAlpha = new Regex("[^0-9]");

                // Names longer than ten characters are refused. An empty name passes this check
                // and the next one.
                if (cbFolderToImport.Text.Length > 10)
                {
                    MessageBox.Show(_txtHelper.GetText("errFolderNameLen"), _txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Refuses any lower-case letter. Example: "Demo" upper-cases to "DEMO" and
                // differs, so it fails, while "DEMO1" is unchanged and passes.
                if (cbFolderToImport.Text != cbFolderToImport.Text.ToUpper())
                {
                    MessageBox.Show(_txtHelper.GetText("errFolderCase"), _txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // An empty backup folder fails. Unlike the name checks above, this one also moves
                // focus to the combo.
                if (cbSVGFolder.Text == "")
                {
                    MessageBox.Show(_txtHelper.GetText("errFolderNotFound"), _txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cbSVGFolder.Focus();
                    return;
                }
                // Only an empty user is refused. The password may be left empty.
                if (tbAdxUser.Text == "")
                {
                    MessageBox.Show(_txtHelper.GetText("msgErrFolderUser"), _txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The size checks apply when the file-group box is disabled or hidden, as it is
                // for Oracle outside debug mode, or when it is checked. An unticked SQL Server or
                // Azure box skips them.
                if (cbUsingFileGroup.Enabled == false || cbUsingFileGroup.Checked == true)
                {
                    // A size must be digits only and at least 50 MB. SizeData is read from the
                    // integer Value, so the regex and parse act on its integer form.
                    if (string.IsNullOrEmpty(textBoxDataSize.Text.Trim()) || rgAlpha.IsMatch(SizeData) || int.Parse(SizeData) < 50)
                    {
                        // Only Oracle, Azure pool and SQL Server have a message. Any other type
                        // returns without showing one.
                        switch (_adxSol.ComponentDatabase.Type?.ToUpper())
                        {
                            case "ORACLE":
                                MessageBox.Show(_txtHelper.GetText("errOraSizData"), _txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            case "AZUREPOOL":
                            case "SQLSERVER":
                                MessageBox.Show(_txtHelper.GetText("errSqlSizData"), _txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                        }

                        // Focus moves to the data box even for a database type whose switch case
                        // shows no message.
                        textBoxDataSize.Focus();
                        return;
                    }
                }

                // Uses the same condition as the data check. The index size is reached only after
                // the data size has passed.
                if (cbUsingFileGroup.Enabled == false || cbUsingFileGroup.Checked == true)
                {
                    // Example: an index value of 40 parses to 40, which is below 50, so it fails.
                    // Exactly 50 passes.
                    if (string.IsNullOrEmpty(textBoxIndexSize.Text.Trim()) || rgAlpha.IsMatch(SizeIndex) || int.Parse(SizeIndex) < 50)
                    {
                        switch (_adxSol.ComponentDatabase.Type?.ToUpper())
                        {
                            case "ORACLE":
                                MessageBox.Show(_txtHelper.GetText("errOraSizIdxs"), _txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            case "AZUREPOOL":
                            case "SQLSERVER":
                                MessageBox.Show(_txtHelper.GetText("errSqlSizIdx"), _txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                        }

                        textBoxIndexSize.Focus();
                        return;
                    }
                }

                // FastDialog alerts raised inside OkCheckAndGo are always closed by the finally
                // below, even on early return or exception.
                OkCheckAndGo();
            }
            finally
            {
                _console.FastDialog.CloseAlert();
            }
        }

        /// <summary>
        /// Runs the server-side checks in order: load the runtime's server, connect the Sadfsq
        /// client, look for the folder's published copy, and try a login with the typed user and
        /// password. Each failure shows a message and returns without setting DialogResult, so the
        /// dialog stays open. Only the path through every check sets OK.
        /// </summary>
        private void OkCheckAndGo()
        {
            // The connectivity test uses the runtime chosen now, not the one passed to the
            // constructor.
            IAdxComponent rm = GetSelectedRuntime();

            // The server entry is looked up by the runtime's server name. With several runtimes
            // the check therefore follows the combo choice.
            var serverCfg = ServerProvider.GetServer(rm.ServerName, _cfgConfig);
            bool bConnect = _solutionCtrl.LoadServer(serverCfg, _cfgConfig);
            if (!bConnect)
            {
                _console.SetStatusText(_txtHelper.GetText("errCanConnect"));
                _traceHelper.Debug($"Cannot load server. SrvAppli: {serverCfg}");
                MessageBox.Show(_txtHelper.GetText("errCanConnect"), _txtHelper.GetText("errCanConnect"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After a failed connection OK stays disabled for the rest of the dialog's life.
                // Changing the folder re-enables it only through UpdateComboboxes.
                btOk.Enabled = false;
                return;
            }

            // This wait alert stays up through the next steps. Each failure path closes it, and
            // the finally in BtOk_Click closes it again.
            _console.FastDialog.Alert(IConsoleAlertIcon.Wait, _txtHelper.GetText("msgTstX3Pub"));

            // test the X3_PUB folder -> if this folder doesn't exist => error message
            ISadFsq sadClient = ClientBuilder.NewSadfsq(serverCfg, _cfgConfig);
            // Any response other than CST_RESPONSE_OK is shown to the user next to the generic
            // connect error.
            string strResu = sadClient.Connect();
            if (strResu != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Debug($"Cannot connect to Sadfsq client. Result: {strResu}   SrvAppli: {serverCfg}");
                _console.FastDialog.CloseAlert();
                _console.SetStatusText(_txtHelper.GetText("errCanConnect"));
                MessageBox.Show(_txtHelper.GetText("errCanConnect") + Config.LocalPlatformBr + strResu, _txtHelper.GetText("errCanConnect"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                btOk.Enabled = false;
                return;
            }

            // The separator follows the application path: a leading '/' means a Unix layout,
            // anything else backslashes.
            string strSep = _adxSol.ComponentApplication.Path.StartsWith("/") ? "/" : "\\";
            // Example: application path /data/app and folder DEMO give /data/app/X3_PUB/DEMO. A
            // path D:\app gives D:\app\X3_PUB\DEMO.
            string x3PubName = _adxSol.ComponentApplication.Path + strSep + "X3_PUB" + strSep + cbFolderToImport.Text;
            strResu = sadClient.IsFileExist(x3PubName);
            // The client is closed before any prompt, so no Sadfsq connection stays open while the
            // user answers.
            sadClient.Close();
            // This defaults to Yes, so a folder present in X3_PUB goes straight on to the user
            // check without a prompt.
            DialogResult result = DialogResult.Yes;
            if (strResu != AdxServer.CST_RESPONSE_OK)
            {
                // Yes continues to the user check even though the folder was not found. No and
                // Cancel are handled below.
                result = MessageBox.Show(_txtHelper.GetText("wngTstX3Pub") + Config.LocalPlatformBr + strResu, _txtHelper.GetText("msgTstX3Pub"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            }

            // Cancel closes the dialog with Cancel. No keeps the dialog open so the user can pick
            // another folder.
            if (result == DialogResult.Cancel)
            {
                _console.FastDialog.CloseAlert();
                _console.SetStatusText("");
                // Setting DialogResult on a modal form closes it, and the caller sees Cancel.
                DialogResult = result;
                return;
            }

            if (result == DialogResult.No)
            {
                _console.FastDialog.CloseAlert();
                _console.SetStatusText("");
                return;
            }

            // Test User/ Password
            string strAdxUser = tbAdxUser.Text;
            string strAdxPwd = textBoxAdxPassword.Text;
            // Later server calls use the runtime's adxd port instead of the application server's
            // port.
            serverCfg.SetPort(rm.GetStringValue("runtime.adxd.adxport"));
            // The alert names the user and the host and port from serverCfg after the port change.
            // This tells the user which runtime endpoint the login goes to.
            _console.FastDialog.Alert(IConsoleAlertIcon.Wait, _txtHelper.GetText("msgCheckUser") + " " + serverCfg.GetUser() + ", runtime " + serverCfg.GetHostName() + ":" + serverCfg.GetPort());

            strResu = AdxServer.CST_RESPONSE_OK;

            // The client is disposed right after Connect, because only the credential check is
            // needed here.
            using (var client = new AdxClient(_strParentFolder, strAdxUser, strAdxPwd, _strParentFolderLang, serverCfg, _cfgConfig))
            {
                // The parent folder and its language found in the folders XML are passed with the
                // credentials. Both may be null when the XML had no parent folder.
                strResu = client.Connect();
            }
            // Closed on both outcomes before the result is examined, so any error box appears
            // without the wait alert.
            _console.FastDialog.CloseAlert();
            if (strResu != AdxServer.CST_RESPONSE_OK)
            {
                string strMessage = _txtHelper.GetText("errCanConnect") + Config.LocalPlatformBr;
                // The reason is chosen by searching the raw response text. A socket error points
                // to the runtime service, and an ODBC driver error points to its database.
                if (strResu?.IndexOf("Can't open socket", StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    // Example: runtime R1 on server srv1 with port 1801 gives "Runtime service R1
                    // is running on srv1:1801". This text is then appended after "Please check if
                    // the ".
                    string service = "Runtime service " + rm.Name + " is running on " + rm.GetStringValue("component.runtime.servername") + ":" + rm.GetStringValue("runtime.adxd.adxport");
                    strMessage += Config.LocalPlatformBr + "Please check if the " + service;
                }
                else if (strResu?.IndexOf("[Microsoft][ODBC Driver") >= 0)
                {
                    string service = "Runtime service " + rm.Name + " running on " + rm.GetStringValue("component.runtime.servername") + ":" + rm.GetStringValue("runtime.adxd.adxport");
                    strMessage += Config.LocalPlatformBr + " " + service + " encounter on issue with the database. " + Config.LocalPlatformBr;
                    // Only the text from the first driver marker onward is appended, so any
                    // lead-in text of the response is left out of the message.
                    strMessage += strResu.Substring(strResu.IndexOf("[Microsoft][ODBC Driver"));
                }
                else
                {
                    // Without a recognised marker, the message names the host, port and user from
                    // serverCfg, which by now holds the runtime port.
                    strMessage += "Cannot connect to X3 Runtime " + rm.Name + " server " + serverCfg.GetHostName() + Config.LocalPlatformBr +
                        "port: " + serverCfg.GetPort() + " " + Config.LocalPlatformBr +
                     "user: " + serverCfg.GetUser();
                }

                // Both the raw response and the composed message are traced at error level for
                // later diagnosis.
                _traceHelper.Error(_txtHelper.GetText("errCanConnect") + ": " + strResu);
                _traceHelper.Error(strMessage ?? "");
                MessageBox.Show(strMessage, _txtHelper.GetText("errCanConnect"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // DialogResult stays unset, so the dialog remains open for another try. Unlike the
                // connection failures above, OK stays enabled here.
                return;
            }

            // Tout est OK on sort
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Public so the caller can read the chosen runtime after the dialog closes. It also feeds
        /// Frm_Load, BtBrowse_Click and the batch command, so all of them agree on the runtime.
        /// </summary>
        public IAdxComponent GetSelectedRuntime()
        {
            // With several runtimes the combo decides. With one, the constructor's runtime is
            // used, or else the solution default. The combo result may be null if nothing is
            // selected.
            if (_adxSol.ComponentRuntimeMains.Count > 1)
            {
                return cbRuntime.SelectedItem as IAdxComponent;
            }

            // Example: with one runtime and a null constructor argument, InitControls has already
            // set _selectedRuntime to ComponentRuntimeMain. DefaultMainRuntimeComponent is then
            // reached only if that value was also null.
            return _selectedRuntime ?? _adxSol.DefaultMainRuntimeComponent;
        }
        #endregion

        #region Evénements controles
        /// <summary>
        /// Attached only after the first fill in ShowFoldersInfos. Every later change of folder
        /// reloads the backup, origin and history choices from the server.
        /// </summary>
        private void CbFolderToImport_selectedIndexChanged(object sender, EventArgs e)
        {
            // View corresponding folders 
            UpdateComboboxes();
        }

        private void CbHistoryFolder_selectedIndexChanged(object sender, EventArgs e)
        {
            // With no history folder chosen, "import only history" is cleared and disabled. A
            // stale tick would otherwise reach BOnlyHisto and the batch command.
            if (string.IsNullOrEmpty(cbHistoryFolder.SelectedItem as string))
            {
                cbImportOnlyHistoricalFolder.Checked = false;
                cbImportOnlyHistoricalFolder.Enabled = false;
            }
            else
                cbImportOnlyHistoricalFolder.Enabled = true;
        }

        /// <summary>
        /// The help file comes back as a resource object. A null result does nothing.
        /// </summary>
        private void LinkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var helpObject = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig);
            helpObject?.ShowHelpTopic(new Button(), "CONSOLE/IMPORT.htm");
        }
        #endregion

        #region Methods

        /// <summary>
        /// Reloads, for the folder currently chosen, the backup folder list, the reference and copy
        /// origins and the history selection. It connects to the application server, checks
        /// APL.ini, lists subdirectories, reads PARAM.ini and falls back to the folders XML for
        /// history. A failure before the listing disables OK and skips the later steps.
        /// </summary>
        private void UpdateComboboxes()
        {
            // Every BeginUpdate is paired with an EndUpdate at the end, on every path. The history
            // combo is not cleared because it keeps the list built at load.
            cbSVGFolder.BeginUpdate();
            cbHistoryFolder.BeginUpdate();
            cbRefFolderOrigin.BeginUpdate();
            cbCopyFolderOrigin.BeginUpdate();
            // The target combos are not cleared. They hold the folder IDs from the XML, and only
            // their selection changes here.
            cbSVGFolder.Items.Clear();
            cbRefFolderOrigin.Items.Clear();
            cbCopyFolderOrigin.Items.Clear();

            // Uses the application server, like LoadFoldersXml, because the folder files live
            // under the application path.
            var serverCfg = ServerProvider.GetServer( _adxSol.ComponentApplication.ServerName, _cfgConfig);

            bool bConnect = _solutionCtrl.LoadServer(serverCfg, _cfgConfig);
            if (!bConnect)
            {
                _console.SetStatusText(_txtHelper.GetText("errCanConnect"));
                MessageBox.Show(_txtHelper.GetText("errCanConnect"), _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                btOk.Enabled = false;
            }
            else
            {
                _console.FastDialog.Alert(IConsoleAlertIcon.Wait, _txtHelper.GetText("msgLoadFoldersImp"));

                var sadClient = ClientBuilder.NewSadfsq(serverCfg, _cfgConfig);
                string strResu = sadClient.Connect();
                if (strResu != AdxServer.CST_RESPONSE_OK)
                {
                    _console.FastDialog.CloseAlert();
                    _console.SetStatusText(_txtHelper.GetText("errCanConnect"));
                    MessageBox.Show(_txtHelper.GetText("errCanConnect") + Config.LocalPlatformBr + strResu, _txtHelper.GetText("errCanConnect"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btOk.Enabled = false;
                }
                else
                {
                    // APL.ini must exist in the chosen folder. Otherwise it is treated as not a
                    // folder and OK is disabled.
                    string strPathName = _adxSol.ComponentApplication.Path + sadClient.PfSeparator + cbFolderToImport.Text + sadClient.PfSeparator + "APL.ini";
                    // Example: path /data/app, separator "/" and folder DEMO give
                    // /data/app/DEMO/APL.ini.
                    strResu = sadClient.IsFileExist(strPathName);
                    if (strResu != AdxServer.CST_RESPONSE_OK)
                    {
                        _console.FastDialog.CloseAlert();
                        _console.SetStatusText(_txtHelper.GetText("errCanConnect"));
                        // The message reuses the folder-case error text, followed by the checked
                        // path and the server response.
                        MessageBox.Show(_txtHelper.GetText("errFolderCase") + Config.LocalPlatformBr + strPathName + Config.LocalPlatformBr + strResu, _txtHelper.GetText("titImportFld"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        btOk.Enabled = false;
                    }
                    else
                    {
                        // Empty means no DOSHIS entry was read from PARAM.ini. In that case the
                        // history selection falls back to the folders XML below.
                        string strHistory = "";

                        // get sub folders in folder to import
                        string strResult;
                        string strError;
                        // The listing command depends on the platform reported by the Sadfsq
                        // client for the server, not on where the console runs.
                        if (sadClient.Platform == ConfigCST.CST_UNIX)
                        {
                            // The -F flag marks directories with a trailing '/', and grep keeps
                            // only those lines. Because of the long format, each kept line ends
                            // with the name.
                            string unixCp = "ls -lF1 \"" + _adxSol.ComponentApplication.Path + "/" + cbFolderToImport.Text + "\"| grep \"/\"";
                            strResu = sadClient.RunUnixCmd(unixCp, false, out strResult, out strError);
                        }
                        else
                        {
                            // dir /A:D /B prints bare directory names one per line, so each line
                            // is normally a single token.
                            strResu = sadClient.RunDosCmd("dir /A:D /B \"" + _adxSol.ComponentApplication.Path + "\\" + cbFolderToImport.Text + "\"", out strResult, out strError);
                        }

                        // On a listing error the message is shown, but parsing still goes on with
                        // whatever output came back.
                        if (strResu != AdxServer.CST_RESPONSE_OK || strError != "")
                        {
                            _console.FastDialog.CloseAlert();
                            string strMessage = string.Format(_txtHelper.GetText("errLoadFolders"), _adxSol.ComponentApplication?.Path, _adxSol.ComponentApplication?.ServerName);
                            _console.SetStatusText(strMessage);
                            MessageBox.Show(strMessage + Config.LocalPlatformBr + strResu + Config.LocalPlatformBr + strError, _txtHelper.GetText("msgLoadFoldersImp"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            btOk.Enabled = false;
                        }

                        // These names are never offered as backup folders. The match is made on
                        // the upper-cased name, so "svg" and "SVG" are treated alike.
                        var forbiddenFolders = new ArrayList(new[] { "ECR", "ETM", "FIL", "FILPLAT", "FILPLATFRA", "FILPLATSYS", "GRAPH", "ICO", "LIA", "LNK", "MBRI", "MCHI", "MENG", "MFRA", "MITA", "MPOR", "MSPA", "PIC", "REPORT", "SYS", "TRA", "TRT", "TXT" });

                        var sReader = new StringReader(strResult);
                        string line;

                        while ((line = sReader.ReadLine()) != null)
                        {
                            // Example: a long listing line ending in "SVG/" yields SVG. A line
                            // ending in "SAVE -> /mnt/save/" yields SAVE, the third token from the
                            // end. A bare "BACKUP" from dir yields BACKUP.
                            string[] words = line.Split();
                            // Each listing line is reduced to a folder name. A line with a single
                            // token is used whole. A line with "->" is a symbolic link, so the
                            // name is the third token from the end, before the arrow and its
                            // target. Otherwise the last token is the name. The trailing '/' that
                            // "ls -F" appends is stripped.
                            string item =
                                //fr: command return can be D----93 09/05/2019 17:29            RAW
                                words.Length == 1
                                    ? line.Trim().TrimEnd('/')
                                    : line.Contains("->")
                                        ? words[words.Length - 3].Trim().TrimEnd('/') // folders that have symbolic link
                                        : words[words.Length - 1].Trim().TrimEnd('/');

                            // Compared in upper case so that lower-case listings from Unix are
                            // filtered too.
                            if (forbiddenFolders.Contains(item.ToUpper()))
                                continue;

                            // Items are added in listing order, and no duplicate check is made
                            // here.
                            cbSVGFolder.Items.Add(item);
                            // A folder named SVG is preselected whatever its case. When several
                            // match, the last one listed wins.
                            if (item.ToUpper() == "SVG")
                                cbSVGFolder.SelectedItem = item;
                        }

                        // OK is re-enabled only when at least one backup folder candidate was
                        // found. Earlier failures in this method leave it disabled.
                        if (cbSVGFolder.Items.Count != 0)
                            btOk.Enabled = true;

                        // Get informations in PARAM.INI file, such as DOSREF, DOSCOP and DOSHIS.
                        strPathName = _adxSol.ComponentApplication.Path + sadClient.PfSeparator + cbFolderToImport.Text + sadClient.PfSeparator + "PARAM.ini";

                        // GetFile returns the raw file bytes in buffer. A failed read leaves both
                        // origins empty, and history falls back to the XML.
                        strResu = sadClient.GetFile(strPathName, out byte[] buffer);
                        if (strResu == AdxServer.CST_RESPONSE_OK)
                        {
                            // StreamReader detects the encoding from a byte-order mark and
                            // otherwise reads the bytes as UTF-8.
                            var stream = new StreamReader(new MemoryStream(buffer));
                            string localstrResult;
                            while ((localstrResult = stream.ReadLine()) != null)
                            {
                                localstrResult = localstrResult.Trim();
                                // The match is exact and case-sensitive. The value is read from
                                // the second line after the key, so the line right after the key
                                // is skipped. If the file ends early, ReadLine returns null and
                                // Trim throws.
                                if (0 == string.Compare(localstrResult, "DOSREF", false))
                                {
                                    // Example: for the lines DOSREF, then any line, then SEED, the
                                    // first read consumes the middle line and the second yields
                                    // SEED.
                                    localstrResult = stream.ReadLine().Trim();
                                    localstrResult = stream.ReadLine().Trim();
                                    // The origin combo was cleared above, so the added value
                                    // becomes its only item and is selected.
                                    cbRefFolderOrigin.SelectedIndex = cbRefFolderOrigin.Items.Add(localstrResult);
                                    // When the origin reference folder is not known to the
                                    // solution, the target falls back to the parent folder found
                                    // in the folders XML.
                                    if (cbRefFolderTarget.Items.Contains(localstrResult))
                                        cbRefFolderTarget.SelectedItem = localstrResult;
                                    else
                                        cbRefFolderTarget.SelectedItem = _strParentFolder;
                                }
                                else if (0 == string.Compare(localstrResult, "DOSCOP", false))
                                {
                                    // Uses the same layout as DOSREF: the value is two lines below
                                    // the key. The copy target falls back to the parent folder
                                    // when the value is unknown.
                                    localstrResult = stream.ReadLine().Trim();
                                    localstrResult = stream.ReadLine().Trim();
                                    cbCopyFolderOrigin.SelectedIndex = cbCopyFolderOrigin.Items.Add(localstrResult);
                                    if (cbCopyFolderTarget.Items.Contains(localstrResult))
                                        cbCopyFolderTarget.SelectedItem = localstrResult;
                                    else
                                        cbCopyFolderTarget.SelectedItem = _strParentFolder;
                                }
                                else if (0 == string.Compare(localstrResult, "DOSHIS", false))
                                {
                                    // Each match overwrites strHistory, so when the key repeats
                                    // the last value read is kept.
                                    localstrResult = stream.ReadLine().Trim();
                                    localstrResult = stream.ReadLine().Trim();
                                    strHistory = localstrResult;
                                }
                            }
                        }

                        // Fill the history field with the history information found in PARAM.INI file.
                        //   => no information in PARAM File, try find the information in infofolders.xml file
                        // If no information found in infofolders.xml, set '' for history field.
                        if (strHistory != "")
                        {
                            // Index 0 is the blank entry added in InitControls, so an unknown
                            // history name clears the selection. Since the history handler is
                            // already attached, that also clears and disables the history-only
                            // box.
                            if (cbHistoryFolder.Items.Contains(strHistory))
                                cbHistoryFolder.SelectedIndex = cbHistoryFolder.Items.IndexOf(strHistory);
                            else
                                cbHistoryFolder.SelectedIndex = 0;
                        }
                        else
                        {
                            string selectedFolder = cbFolderToImport.Text;
                            string historyFolder = "";
                            // The folder name is inserted into the XPath literal unescaped. Names
                            // come from the folder list, which holds directory names only.
                            string xpath = "/INFOFOLDERS/ACTUAL/FOLDER[ORIGINE='" + selectedFolder + "']";
                            // Example: for folder DEMO, this finds the FOLDER element under ACTUAL
                            // whose ORIGINE child holds DEMO. That element's ID attribute names
                            // the history folder.
                            XmlNode node = xmlFoldersDoc.SelectSingleNode(xpath);
                            if (node != null)
                            {
                                historyFolder = node.Attributes["ID"].InnerText;

                                if (cbHistoryFolder.Items.Contains(historyFolder))
                                    cbHistoryFolder.SelectedIndex = cbHistoryFolder.Items.IndexOf(historyFolder);
                                else
                                    cbHistoryFolder.SelectedIndex = 0;
                            }
                            else
                                cbHistoryFolder.SelectedIndex = 0;
                        }
                    }
                }

                // Reached on every path that created the client. The LoadServer failure branch
                // never creates one.
                sadClient.Close();

                _console.FastDialog.CloseAlert();
            }

            cbHistoryFolder.EndUpdate();
            cbSVGFolder.EndUpdate();
            cbRefFolderOrigin.EndUpdate();
            cbCopyFolderOrigin.EndUpdate();
        }

        /// <summary>
        /// Runs when the form first shows, after InitControls. It builds the helper, sets up the
        /// thread panel, loads all folder data from the server and finally reads the ORACLE limits.
        /// Each step leaves OK disabled on failure rather than closing the form.
        /// </summary>
        private void Frm_Load(object sender, System.EventArgs e)
        {
            cbDbImport.Visible = true;

            // The helper is built for the runtime selected at load time. Thread support, the
            // Oracle limits and the browse separator all come from it.
            var solutionHelper = new SolutionHelper(_adxSol, GetSelectedRuntime().ToXml(), _cfgConfig);
            _solutionHelper = solutionHelper;
            bool isOracleOrSqlServer = true;

            cbDbImport.Enabled = isOracleOrSqlServer;

            btBrowse.Visible = true;

            // The panel learns whether multi-threaded import is possible for the selected runtime.
            // MultiThreadMode and NumberOfThreads read the choice back from it.
            panelMaxThreads.Init(_txtHelper, _solutionHelper.CanImportMultiThreaded());

            // Load X3 folders from X3/ADMIN/INFOFOLDERS.XML ; read runtime folder ; fill all combobox
            LoadFoldersXml();

            // Get max tablespace size/ db_block_size off Oracle database
            ProcessMaxTablespace(solutionHelper);
        }

        /// <summary>
        /// For Oracle, the limits are kept only when both values are positive. Otherwise the -1
        /// defaults stay, and the oversize warning never shows.
        /// </summary>
        private void ProcessMaxTablespace(SolutionHelper solutionHelper)
        {
            // The comparison is exact and case-sensitive, unlike the upper-cased switch in
            // BtOk_Click.
            if (_adxSol.ComponentDatabase.Type == "ORACLE")
            {
                _console.FastDialog.Alert(IConsoleAlertIcon.Wait, "Loading Oracle parameters ...");
                labelMaxDataSize.Visible = true;
                labelDbBlockSize.Visible = true;

                // Returns the block size and sets maxData through the out parameter. Both values
                // must be positive for them to be kept.
                int dbBlockSize = solutionHelper.GetOracleDbBlockSize(_traceHelper, out int maxData);
                if (dbBlockSize > 0 && maxData > 0)
                {
                    _maxTableSpaceInMb = maxData;
                    _dbBlockSize = dbBlockSize;
                    // The custom format groups the digits with a space, for example 32767 gives
                    // "32 767 MB".
                    labelMaxDataSize.Text = "max size = " + maxData.ToString("00 000", System.Globalization.CultureInfo.InvariantCulture) + " MB";
                    // Example: 8192 formats as "8 192 KB" with the "0 000" pattern, and 16384
                    // gives "16 384 KB".
                    labelDbBlockSize.Text = "db_block_size = " + dbBlockSize.ToString("0 000", System.Globalization.CultureInfo.InvariantCulture) + " KB";
                }

                _console.FastDialog.CloseAlert();
            }
        }

        /// <summary>
        /// Until ProcessMaxTablespace stores a positive limit, _maxTableSpaceInMb is -1 and every
        /// change takes the hide branch. Only the data size is watched, because the index box has
        /// no ValueChanged handler.
        /// </summary>
        private void TextBoxDataSize_ValueChanged(object sender, EventArgs e)
        {
            // The warning shows only once a maximum is known. It hides again as soon as the value
            // is back within the limit.
            if(_maxTableSpaceInMb > 0 && this.textBoxDataSize.Value > _maxTableSpaceInMb)
            {
                // Example: a limit of 65535 formats as "65 535". The same string fills both
                // warning variants.
                string maxTablespace = _maxTableSpaceInMb.ToString("00 000", System.Globalization.CultureInfo.InvariantCulture);
                // Null when there is no database component. string.Format then prints it as empty
                // text.
                string orasId = _adxSol.ComponentDatabase?.GetStringValue("database.lornetro.orasid");

                
                // From runtime 96.2 onward, an oversized datafile is split instead of being
                // refused, so the text differs.
                if (_solutionHelper != null && _solutionHelper.GetRuntimeVersion() >= SolutionHelper.Runtime96_2)
                {
                    string tablespaceSize9_6_2 = "Maximum datafile size is {0} Mb on database '{1}'. ";
                    tablespaceSize9_6_2 += "In consequence, your datafile will be splitted in several datafiles around 16 GB";
                    // {0} receives the formatted limit and {1} the database key value read above.
                    labelWarningTableSpace.Text = string.Format(tablespaceSize9_6_2, maxTablespace, orasId);
                }
                else
                {
                    // The localised message gets the limit, the key value and the formatted block
                    // size as its arguments.
                    labelWarningTableSpace.Text = _txtHelper.GetText("tablespaceSizeExceeded", maxTablespace, orasId, _dbBlockSize.ToString("0 000", System.Globalization.CultureInfo.InvariantCulture));
                }

                if(!labelWarningTableSpace.Visible)
                    labelWarningTableSpace.Visible = true;
            }
            else
            {
                labelWarningTableSpace.Visible = false;
            }
        }

        /// <summary>
        /// Opens a Sadfsq client to the application server and hands it to ShowFoldersInfos, which
        /// does all the filling. The client is closed afterwards, whatever happened in that step.
        /// </summary>
        private void LoadFoldersXml()
        {
            // The folder data comes from the application server, not from the runtime server
            // checked at OK time.
            var serverCfg = ServerProvider.GetServer(_adxSol.ComponentApplication.ServerName, _cfgConfig);

            bool bConnect = _solutionCtrl.LoadServer(serverCfg, _cfgConfig);
            if (!bConnect)
            {
                _console.SetStatusText(_txtHelper.GetText("errCanConnect"));
                MessageBox.Show(_txtHelper.GetText("errCanConnect"), _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                btOk.Enabled = false;
                return;
            }

            var sadClient = ClientBuilder.NewSadfsq(serverCfg, _cfgConfig);
            string strResu = sadClient.Connect();
            if (strResu != AdxServer.CST_RESPONSE_OK)
            {
                _console.SetStatusText(_txtHelper.GetText("errCanConnect"));
                MessageBox.Show(_txtHelper.GetText("errCanConnect") + Config.LocalPlatformBr + strResu, _txtHelper.GetText("errCanConnect"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                btOk.Enabled = false;
            }
            else
            {
                // Fill RefFolder, CopyFolder and ActualFolder Target For Source.
                strResu = ShowFoldersInfos(sadClient);
            }

            sadClient.Close();
        }

        /// <summary>
        /// Reads the folders XML into xmlFoldersDoc and fills both target combos with its folder
        /// IDs. It then lists the directories on disk to fill the import and history combos,
        /// selects the first folder and attaches the change handlers. btOk.Enabled links the two
        /// halves: the listing runs only if no XML error disabled OK. Returns the last server
        /// response.
        /// </summary>
        private string ShowFoldersInfos(ISadFsq sadClient)
        {
            string strResu = AdxServer.CST_RESPONSE_OK;
            try
            {
                // The folders XML replaces the field's initial empty document only when it was
                // read. UpdateComboboxes queries that document later.
                XmlDocument xmlDoc = Comm.ConfigReadWriteHelper.ReadFoldersXml(_adxSol.ComponentApplication.Path, sadClient.GetHostName(), sadClient, true);
                if (xmlDoc != null)
                    xmlFoldersDoc = xmlDoc;
                else
                {
                    _console.FastDialog.CloseAlert();
                    string strMessage = string.Format(_txtHelper.GetText("errLoadFolders"), _adxSol.ComponentApplication?.Path, _adxSol.ComponentApplication?.ServerName);
                    _console.SetStatusText(strMessage);
                    MessageBox.Show(strMessage, _txtHelper.GetText("msgLoadFoldersImp"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btOk.Enabled = false;
                    return AdxServer.CST_RESPONSE_NOK;
                }
                //instead of getting data in solution file (xml origine), which be changed ,or in ADMIN.XML (old technology), which is not present on new runtime ==> all version.
                foreach (XmlNode node in xmlFoldersDoc.SelectNodes("/INFOFOLDERS/ACTUAL/FOLDER"))
                {
                    // Each FOLDER element under ACTUAL adds its ID to both target combos, so both
                    // lists hold the same names in XML order.
                    string file = node.Attributes["ID"].InnerText;
                    _lstFoldersRef.Add(file);
                    cbRefFolderTarget.Items.Add(file);
                    cbCopyFolderTarget.Items.Add(file);

                    // A folder with neither a MOTH1 nor a HIST attribute is taken as the parent
                    // folder. If several qualify, the last one read wins. Its language is the
                    // first entry of the semicolon-separated LANGS list.
                    if (node.Attributes["MOTH1"] == null && node.Attributes["HIST"] == null)
                    {
                        _strParentFolder = file;
                        // This throws when the parent node has no LANGS child. The catch below
                        // then reports a load failure and disables OK.
                        _strParentFolderLang = node.SelectSingleNode("./LANGS").InnerText.Split(';')[0];
                    }
                }
            }
            catch
            {
                // Any exception while reading or walking the XML lands here. strResu still holds
                // the OK response, so the message ends with that text.
                string strMessage = string.Format(_txtHelper.GetText("errLoadFolders"), _adxSol.ComponentApplication?.Path, _adxSol.ComponentApplication?.ServerName);
                _console.SetStatusText(strMessage);
                MessageBox.Show(strMessage + Config.LocalPlatformBr + strResu, _txtHelper.GetText("msgLoadFoldersImp"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                btOk.Enabled = false;
            }
            finally
            {
                // The finally also runs on the early NOK return above, so the alert is closed on
                // every path.
                _console.FastDialog.CloseAlert();
            }

            // Busy all LIST
            if (btOk.Enabled)
            {
                // Unix lists folders with a shell loop. Other platforms list them with PowerShell.
                // Both produce "./FOLDER/file" lines for ParseListOfFolders.
                if (sadClient.Platform == ConfigCST.CST_UNIX)
                {
                    strResu = GetListFolders(sadClient);
                }
                else
                {
                    strResu = ListOfFoldersPS1(sadClient, _adxSol.ComponentApplication.Path);
                }
                
                // An empty folder list disables OK, because there is nothing to import.
                if (cbFolderToImport.Items.Count == 0)
                {
                    _console.FastDialog.CloseAlert();
                    _console.SetStatusText(_txtHelper.GetText("errNoFoldersFound"));
                    MessageBox.Show(_txtHelper.GetText("errNoFoldersFound"), _txtHelper.GetText("msgLoadFoldersImp"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btOk.Enabled = false;
                }
                else
                {
                    // Both indexes are set before the handlers are attached, so no change event
                    // fires here. The combos are then filled once by the explicit UpdateComboboxes
                    // call.
                    cbFolderToImport.SelectedIndex = 0;// default: the first  folder 
                    // Index 0 is the blank entry, so history starts unselected until
                    // UpdateComboboxes picks one.
                    cbHistoryFolder.SelectedIndex = 0;

                    // The handlers are attached only after the first fill, so this method must not
                    // run twice. A second run would attach them again and fire each handler twice
                    // per change.
                    cbFolderToImport.SelectedIndexChanged += new EventHandler(this.CbFolderToImport_selectedIndexChanged);
                    cbHistoryFolder.SelectedIndexChanged += new EventHandler(this.CbHistoryFolder_selectedIndexChanged);

                    // This call is what first fills the backup and origin combos, because the
                    // handlers were not attached when the index was set.
                    UpdateComboboxes();
                }
            }
            
            return strResu;
        }

        /// <summary>
        /// Builds one PowerShell pipeline and runs it through RunPsCoreCommand on Unix or
        /// RunPsScriptCommand on other platforms. The output then goes to ParseListOfFolders with
        /// the separator chosen here.
        /// </summary>
        private string ListOfFoldersPS1(ISadFsq sadClient, string applicationFolder)
        {
            string wChar = "/";
            if (sadClient.Platform != ConfigCST.CST_UNIX)
            {
                wChar = "\\";
            }

            // For every directory under the application folder, every entry is printed as
            // ".\folder\entry". This matches the layout expected by ParseListOfFolders.
            string powerShellCommand = "Get-ChildItem -Directory \"" + applicationFolder + "\" | " +
                                        "ForEach-Object { $folderName = $_.Name; " +
                                        "Get-ChildItem -Path (\"" + applicationFolder + "\\$folderName\") | " +
                                        "ForEach-Object { $fileName = $_.Name; " +
                                        "Write-Output \".\\$folderName\\$fileName\" } }";

            string strResu;
            string strOut;
            string strError;
            if (sadClient.Platform == ConfigCST.CST_UNIX)
            {
                // Double quotes are escaped because the command is passed on as one quoted string.
                strResu = sadClient.RunPsCoreCommand(powerShellCommand.Replace("\"", "\\\""), out strOut, out strError);
            }
            else
            {
                // Example: an application folder D:\app holding DEMO\APL.ini produces the output
                // line .\DEMO\APL.ini.
                strResu = sadClient.RunPsScriptCommand(powerShellCommand.Replace("\"", "\\\""), out strOut, out strError);
            }

            // On error, the partial output is still parsed, so some folders may appear while OK is
            // disabled.
            if (strResu != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(strError))
            {
                _console.FastDialog.CloseAlert();
                string strMessage = string.Format(_txtHelper.GetText("errLoadFolders"), _adxSol.ComponentApplication.Path, _adxSol.ComponentApplication?.ServerName);
                _console.SetStatusText(strMessage);
                MessageBox.Show(strMessage + Config.LocalPlatformBr + strResu + Config.LocalPlatformBr + strError, _txtHelper.GetText("msgLoadFoldersImp"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                btOk.Enabled = false;
            }
            
            // strResu passes through ParseListOfFolders unchanged and becomes this method's
            // result.
            return ParseListOfFolders(sadClient, wChar, strResu, strOut);
        }

        /// <summary>
        /// Lists folder entries with a plain shell command: on Unix only the three marker entries
        /// of each directory, on Windows every entry of every directory. Errors are reported and OK
        /// is disabled, but the output is parsed either way.
        /// </summary>
        private string GetListFolders(ISadFsq sadClient)
        {
            string strResu;
            string strError = "";
            string strOut = "";

            string wChar = "/";
            if (sadClient.Platform == ConfigCST.CST_UNIX)
            {
                // Only PARAM.ini, APL.ini and FIL are listed per folder, which is enough to
                // classify it. Errors for missing entries are sent to /dev/null so they do not
                // fill strError.
                string nixCommand = "cd " + _adxSol.ComponentApplication.Path + " ; " +
                                    "for dir in $( ls -d *) ; do " +
                                    "ls -1d ./$dir/PARAM.ini ./$dir/APL.ini ./$dir/FIL 2>/dev/null  ; done";
                // Example: a DEMO directory holding all three entries yields ./DEMO/PARAM.ini,
                // ./DEMO/APL.ini and ./DEMO/FIL. A directory holding none yields nothing.
                strResu = sadClient.RunUnixCmd(nixCommand, false, out strOut, out strError);
            }
            else
            {
                // A backslash matches the .\name\entry lines echoed by the command below.
                wChar = "\\";
                // The doubled %% is batch-file syntax for the loop variables. %%~na keeps only the
                // directory name.
                strResu = sadClient.RunDosCmd(
                    "for /f \"delims==\" %%a IN ('dir /A:D /B \"" + _adxSol.ComponentApplication.Path +
                    "\"') do for /f %%b IN ('dir /B \"" + _adxSol.ComponentApplication.Path +
                    "\\%%~na\"') do echo .\\%%~na\\%%b", out strOut, out strError);
            }

            if (strResu != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(strError))
            {
                _console.FastDialog.CloseAlert();
                string strMessage = string.Format(_txtHelper.GetText("errLoadFolders"), _adxSol.ComponentApplication.Path, _adxSol.ComponentApplication?.ServerName);
                _console.SetStatusText(strMessage);
                MessageBox.Show(strMessage + Config.LocalPlatformBr + strResu + Config.LocalPlatformBr + strError, _txtHelper.GetText("msgLoadFoldersImp"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                btOk.Enabled = false;
            }

            return ParseListOfFolders(sadClient, wChar, strResu, strOut);
        }

        /// <summary>
        /// Classifies each directory named in the listing by which marker entries appear anywhere
        /// in the whole output. APL.ini, PARAM.ini and FIL make an importable folder, while APL.ini
        /// and FIL without PARAM.ini make a history folder. A few fixed names and the application
        /// type only preselect the reference and copy targets. Returns strResu unchanged.
        /// </summary>
        private string ParseListOfFolders(ISadFsq sadClient, string wChar, string strResu, string strOut)
        {
            var stream = new StringReader(strOut);
            string loopSr;
            int iCpt = 0;
            while ((loopSr = stream.ReadLine()) != null)
            {
                // Listing lines look like ".\FOLDER\file" or "./FOLDER/file", so token 1 is the
                // folder name. Lines without a separator give null and are skipped.
                string[] strTokens = loopSr.Split(wChar[0]);
                // Example: "./DEMO/APL.ini" split on '/' gives ".", "DEMO" and "APL.ini", so the
                // folder is DEMO. A line without the separator gives one token and null.
                string strFolder = strTokens.Length > 1 ? strTokens[1] : null;
                // Empty names and the X3_PUB directory are skipped without being classified.
                if (string.IsNullOrEmpty(strFolder) || strFolder == "X3_PUB")
                {
                    iCpt++;
                    continue;
                }
                // On force des dossiers a true en cas de pb
                if (strFolder == "X3" || strFolder == "ABELX3" || strFolder == "PAIE" || strFolder == "GX" || strFolder == "GEODE")
                {
                    cbRefFolderTarget.SelectedItem = strFolder;
                    cbCopyFolderTarget.SelectedItem = strFolder;
                }
                else if (strFolder == _adxSol.ComponentApplication.Type)
                {
                    cbRefFolderTarget.SelectedItem = strFolder;
                    cbCopyFolderTarget.SelectedItem = strFolder;
                }
                else if (strFolder == "PARAM" || strFolder == "APL")
                {
                    iCpt++;
                    continue;
                }
                else
                {
                    // Filter for folders by directory PARAM.ini, APL.ini and FIL
                    bool bApl = !(strOut.IndexOf("." + wChar + strFolder + wChar + "APL.ini") == -1);
                    // The search covers the whole output, not just this line. Example: output
                    // holding ./DEMO/APL.ini and ./DEMO/FIL but no ./DEMO/PARAM.ini makes DEMO a
                    // history folder.
                    bool bParam = !(strOut.IndexOf("." + wChar + strFolder + wChar + "PARAM.ini") == -1);
                    bool bFil = !(strOut.IndexOf("." + wChar + strFolder + wChar + "FIL") == -1);

                    // A folder with APL.ini, PARAM.ini and FIL is importable. One with APL.ini and
                    // FIL but no PARAM.ini is treated as a history folder.
                    if (bApl && bParam && bFil)
                    {
                        // Unix keeps the name's case. On Windows names are upper-cased, so
                        // different spellings collapse into one entry.
                        if (sadClient.Platform == ConfigCST.CST_UNIX)
                        {
                            // Every file of a folder produces a line, so the same folder is seen
                            // several times. The Contains check keeps each entry unique.
                            if (!cbFolderToImport.Items.Contains(strFolder))
                            {
                                cbFolderToImport.Items.Add(strFolder);
                            }
                        }
                        else if (!cbFolderToImport.Items.Contains(strFolder.ToUpper()))
                        {
                            cbFolderToImport.Items.Add(strFolder.ToUpper());
                        }
                    }

                    // Filter for history folders
                    if (bApl && !bParam && bFil)
                    {
                        // History folders follow the same case and uniqueness rules as the import
                        // list above.
                        if (sadClient.Platform == ConfigCST.CST_UNIX)
                        {
                            if (!cbHistoryFolder.Items.Contains(strFolder))
                            {
                                cbHistoryFolder.Items.Add(strFolder);
                            }
                        }
                        else if (!cbHistoryFolder.Items.Contains(strFolder.ToUpper()))
                        {
                            cbHistoryFolder.Items.Add(strFolder.ToUpper());
                        }
                    }
                }
                iCpt++;
            }

            return strResu;
        }

        #endregion


        #region Properties

        // Property required
        public string FolderToImport
        {
            get
            {
                return cbFolderToImport.Text;
            }
        }

        // Property required
        public string SvgFolderName
        {
            get
            {
                return cbSVGFolder.Text;
            }
        }

        // Property required
        public string SizeData
        {
            get
            {
                // The integer form carries no thousands separator even though the box shows one.
                // Example: a displayed grouped 1,500 returns "1500".
                return ((int)textBoxDataSize.Value).ToString();
            }
        }
        // Property required
        public string SizeIndex
        {
            get
            {
                // Uses the same conversion as SizeData, applied to the index box.
                return ((int)textBoxIndexSize.Value).ToString();
            }
        }

        // Property required
        public string UseFilesGroup
        {
            get
            {
                // "1" means without file groups and "2" means with them.
                if (!cbUsingFileGroup.Checked)
                    return "1";
                return "2";
            }
        }
        // Property optional
        public string AdxUser
        {
            get
            {
                return tbAdxUser.Text;
            }
        }
        // Property optional
        public string AdxPwd
        {
            get
            {
                return textBoxAdxPassword.Text;
            }
        }
        // Property optional
        public string ReferenceFolder
        {
            get
            {
                // Returns the target selection, not the origin value read from PARAM.ini.
                return cbRefFolderTarget.Text;
            }
        }
        // Property optional
        public string StrDosCop
        {
            get
            {
                // Like ReferenceFolder, this returns the copy target and not the PARAM.ini origin.
                return cbCopyFolderTarget.Text;
            }
        }
        // Propriete optionelle
        public bool BNoData
        {
            get
            {
                return cbImportStructureOnly.Checked;
            }
        }
        // Propriete optionelle
        public bool BOnlyHisto
        {
            get
            {
                // True only when the box is ticked and a history folder is chosen.
                return cbImportOnlyHistoricalFolder.Checked && !cbHistoryFolder.Text.Equals("");
            }
        }

        public string HistoryFolderName
        {
            get
            {
                // Empty when the blank first entry is selected, which BOnlyHisto and the batch
                // command treat as having no history folder.
                return cbHistoryFolder.Text;
            }
        }
        public bool DbImport
        {
            get
            {
                return cbDbImport.Checked;
            }
        }
        public bool InitialSizeFromSrf
        {
            get
            {
                return cbSizeFromSrf.Checked;
            }
        }
        public bool DoNotInitSupervisor
        {
            get
            {
                return cbNoInitSupervisor.Checked;
            }
        }

        public bool MultiThreadMode
        {
            get
            {
                // Both thread properties read the panel that Frm_Load initialised.
                return panelMaxThreads.MultiThreadsMode;
            }
        }

        public int NumberOfThreads
        {
            get
            {
                return panelMaxThreads.NumberOfThreads;
            }
        }

        #endregion

        private void LlBatchCommand_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The script is built from the control values at click time. Later changes in the
            // dialog need another click to be reflected.
            Clipboard.SetDataObject(GenerateImportBatchCommand());
            labelCopied.Text = _txtHelper.GetText("lblCopiedInClipboard");

            // If the label is already visible, it is hidden for half a second before showing
            // again, so a repeated copy visibly blinks. The sleep blocks the UI thread.
            if (labelCopied.Visible)
            {
                labelCopied.Visible = false;
                labelCopied.Refresh();
                System.Threading.Thread.Sleep(500);
            }

            labelCopied.Visible = true;
            labelCopied.Refresh();
        }

        /// <summary>
        /// Produces a multi-line launcher command that matches the dialog's choices. It starts with
        /// a comment header of instructions, then has one continued line per option group: solution
        /// info, folder options, account and log file. Passwords are replaced by fixed
        /// placeholders.
        /// </summary>
        private string GenerateImportBatchCommand()
        {
            var rm = GetSelectedRuntime();
            // The script syntax follows the system the console runs on, not the server platform.
            bool onWindow = SolutionHelper.IsConsoleRunningOnWindows();
            // The account section takes its user, host and port from the solution's admin server.
            var adxAdmin = ClientBuilder.NewAdxAdmin(ServerProvider.GetServer(_adxSol?.Server, _cfgConfig), _cfgConfig);

            // The launcher is expected next to the running executable.
            string launcherPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + Config.LocalPlatformSep + "LauncherSolution.exe";
            // The password is never written into the script. A placeholder is printed instead, for
            // the user to replace.
            string strPwd = "ENTER_THE_ACCOUNT_PASSWORD";
            string comment = (onWindow ? "REM" : "#");
            string byLine = onWindow ? "^" : "\\";
            // Example: on Windows the lines start with REM and end with ^. Elsewhere they start
            // with # and end with \, and the launcher is prefixed with mono.
            string monoCmd = (onWindow ? "" : "mono ");

            // Example: folder DEMO in solution SOL gives the header "Import DEMO folder, solution
            // SOL" after the comment marker.
            string command = comment + " Import " + FolderToImport + " folder, solution " + _adxSol.Name + " " + Config.LocalPlatformBr; 
            // When only history is imported, the header names the history folder instead.
            if (cbImportOnlyHistoricalFolder.Checked &&
                !string.IsNullOrEmpty(HistoryFolderName))
            {
                command = comment + " Import " + HistoryFolderName + " history folder, solution " + _adxSol.Name + " " + Config.LocalPlatformBr;
            }
            command += comment + " Please, replace the value '" + strPwd + "' by the '" + adxAdmin.GetUser() + "' password." + Config.LocalPlatformBr;
            command += comment + " " + Config.LocalPlatformBr;
            command += comment + " To crypt your password, please enter the command: " + Config.LocalPlatformBr;
            // The encryption hint uses the account password placeholder, so the user replaces the
            // same text in both places.
            command += comment + " " + monoCmd + "\"" + launcherPath + "\" -cryptpassphrase:" + strPwd + " -quiet -logfile:'encrypt.tra'" + Config.LocalPlatformBr;
            command += comment + " " + Config.LocalPlatformBr;

            command += comment + " " + monoCmd + "\"" + launcherPath + "\" ";
            command += " " + byLine + Config.LocalPlatformBr;

            // Every option line after the header starts with the comment marker, so pasting the
            // text runs nothing until the markers are removed.
            command += comment + " -solutioninfo:'name=" + _adxSol.Name + ";configpath=" + _adxSol.ConfigPath + ";servername=" + _adxSol.Server + ";' ";
            command += " " + byLine + Config.LocalPlatformBr;

            command += comment + " -folder:'";
            // Example: folder DEMO with backup folder SVG gives folder=DEMO;svg=SVG;.
            command += "folder=" + FolderToImport + ";" +
                    "svg=" + SvgFolderName + ";";

            // The histo and histonly keys are emitted only when a history folder is chosen.
            if (!string.IsNullOrEmpty(HistoryFolderName))
            {
                command += "histo=" + HistoryFolderName + ";";
                // histonly is 1 only when the history-only box is ticked. Otherwise it is written
                // as 0.
                command += $"histonly={(cbImportOnlyHistoricalFolder.Checked ? 1 : 0)};";
            }

            // usegrp mirrors the checkbox directly, and the data and index sizes are written
            // whatever its state.
            command += $"usegrp={(cbUsingFileGroup.Checked ? 1 : 0)};" +
                    $"data={SizeData};" +
                    $"index={SizeIndex};";

            command += $"usedbimport={(DbImport ? 1 : 0)};" +
                    $"originalsize={(InitialSizeFromSrf ? 1 : 0)};";

            command += "dosref=" + ReferenceFolder + ";" +
                    "doscop=" + StrDosCop + ";";

            // nodata is written only when the structure-only box is ticked, and then as 1.
            if (BNoData)
                command += $"nodata={(BNoData ? 1 : 0)};";

            // The user and password keys are added only when a password was typed, so the default
            // user name alone is never emitted.
            if (!string.IsNullOrEmpty(AdxPwd))
            {
                // The user's password gets a placeholder of its own, separate from the account
                // one.
                command += "x3user=" + AdxUser + ";" +
                                "x3pwd=ENTER_THE_USER_PASSWORD;";
            }

            // The runtime is named only when there is a choice, matching GetSelectedRuntime.
            if (_adxSol.ComponentRuntimeMains?.Count > 1)
            {
                // Example: runtime R1 on srv1 adds runtime=R1;runtimeservername=srv1;.
                command += "runtime=" + rm.Name + ";";
                command += "runtimeservername=" + rm.ServerName + ";";
            }

            if (MultiThreadMode)
            {
                // maxthreads is left out when the panel reports zero or fewer threads.
                command += $"multithreads={(MultiThreadMode ? 1 : 0)};";
                if(NumberOfThreads > 0)
                    command += $"maxthreads={NumberOfThreads};";
            }

            command += "' ";
            command += " " + byLine + Config.LocalPlatformBr;

            string hosts = "host=" + adxAdmin.GetHostName() + ";";
            // With several runtimes, one host entry is listed per runtime server in place of the
            // admin host.
            if (_adxSol.ComponentRuntimeMains?.Count > 1)
            {
                hosts = string.Empty;
                foreach (var item in _adxSol.ComponentRuntimeMains)
                {
                    // Example: runtimes on srv1 and srv2 give host=srv1;host=srv2;.
                    hosts += "host=" + item.ServerName + ";";
                }
            }
            command += comment + " -account:'" + hosts +
                                "user=" + adxAdmin.GetUser() + ";" +
                                "pass=" + strPwd + ";" +
                                "port=" + adxAdmin.GetPort() + ";' ";
            command += " " + byLine + Config.LocalPlatformBr;
            // The last line has no continuation character, which ends the command.
            command += comment + " -logfile:'importfolder.tra'";


            return command;
        }

        private void CbRuntime_Format(object sender, ListControlConvertEventArgs e)
        {
            var runtimeName = ((IAdxComponent)e.ListItem).Name;
            var port = ((IAdxComponent)e.ListItem).GetStringValue("runtime.adxd.adxport");
            // Example: runtime R1 with port 1801 shows as the shortened server name followed by "
            // / R1:1801".
            var shortServer = CAdxSolution.GetShortServername(((IAdxComponent)e.ListItem).ServerName);

            // Shown as "server / name:port", with the server name shortened.
            e.Value = shortServer + " / " + runtimeName + ":" + port;
        }

        /// <summary>
        /// Opens the remote folder browser in the runtime platform's path layout. On OK, it adds
        /// the returned path to the backup combo and selects it.
        /// </summary>
        private void BtBrowse_Click(object sender, EventArgs e)
        {
            // The separator follows the runtime platform, and Windows is assumed when the helper
            // is missing.
            var os = _solutionHelper != null && _solutionHelper.IsLinuxRuntimePlatform() ? "/" : "\\";
            var currentFolder = _adxSol.ComponentApplication.Path;
            // Example: path /data/app, folder DEMO and backup folder SVG on a Linux runtime give
            // /data/app/DEMO/SVG.
            var selectedPath = _adxSol.ComponentApplication.Path + os + FolderToImport + os + SvgFolderName;
            // An absolute backup path already chosen becomes both the start folder and the
            // selection.
            if (ParseHelper.IsAbsolutePath(cbSVGFolder.Text))
            {
                selectedPath = cbSVGFolder.Text;
                currentFolder = cbSVGFolder.Text;
            }
            
            // The browser gets the runtime selected now, which may differ from the one used to
            // build _solutionHelper at load.
            var frmRemoteFolder = new BrowseRemoteFolder(_adxSol, _cfgConfig, _solutionHelper, selectedPath, currentFolder, GetSelectedRuntime());
            if (frmRemoteFolder.ShowDialog() == DialogResult.OK)
            {
                var remotePath = frmRemoteFolder.SelectedPath;
                // The browsed path is added as a new entry even if it is already listed.
                var newIndex = cbSVGFolder.Items.Add(remotePath);
                cbSVGFolder.SelectedIndex = newIndex;
            }
        }

        #region Helper class
        /// <summary>
        /// Pairs a display text with a value. ToString returns the text, which a ComboBox shows
        /// when no DisplayMember is set.
        /// </summary>
        public class OptionItem
        {
            public OptionItem(string pstrText, string pstrValue)
            {
                this.StrText = pstrText;
                this.StrValue = pstrValue;
            }
            public string StrText { get; set; }
            public string StrValue { get; set; }
            public override string ToString()
            {
                return this.StrText;
            }
        }
        #endregion
    }

}
