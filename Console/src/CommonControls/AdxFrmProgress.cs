/*
 * Runs one or more configurators one after another, each on its own worker thread, and shows their
 * progress as a merged step list, a progress bar, a state label and a coloured trace log. Load
 * subscribes to every configurator's trace and progress events and starts the first one through
 * Launchthread. A monitor thread joins each worker, then either starts the next configurator or
 * marshals EndThread onto the UI thread. Worker-side events reach the controls only through Invoke
 * calls to UpdateProgress and AddDetailsMessageLog. _nCurrConfiguratorIndex is shared by these
 * paths: once it passes the last index, GetGlobalProgress stamps an end time, and UpdateProgress
 * turns that end time into the final error, warning or success display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.CommonControls
{
    /// <summary>
    /// Classe représentant l'écran de progression de la trace lors de l'installation d'un produit.
    /// </summary>
    public class AdxFrmProgress : System.Windows.Forms.Form
    {

        #region ATTRIBUTES

        /// <summary>
        /// Nom du ControlBox pour l'affichage de la progression sur les actualisations
        /// </summary>
        public const string CST_STR_STATE_RUN = "run";
        /// <summary>
        /// Nom d'un ControlBox d'une progression passée avec succès
        /// </summary>
        public const string CST_STR_STATE_OK = "ok";
        /// <summary>
        /// Nom d'un ControlBox d'une progression échouée
        /// </summary>
        public const string CST_STR_STATE_KO = "ko";
        /// <summary>
        /// Nom d'un ControlBox d'une progression en attente
        /// </summary>
        public const string CST_STR_STATE_WAIT = "wait";
        /// <summary>
        /// Nom d'un ControlBox d'une progression passée avec alerte
        /// </summary>
        public const string CST_STR_STATE_WARN = "warn";

        /// <summary>
        /// Wrapper sur le fichier de configuration.
        /// </summary>
        private readonly Config _cfgConfig;
        /// <summary>
        /// Helper sur les fichiers de trace.
        /// </summary>
        private readonly ITrace _traceHelper;
        /// <summary>
        /// Helper permettant de traduire les messages.
        /// </summary>
        private readonly IText _txtHelper;

        #endregion

        private System.ComponentModel.IContainer components;

        private PictureBox pictureBox1;
        private PictureBox picState;
        private Label lblState;
        private Button btDetail;
        private ImageList imageList1;
        private RichTextBox textBoxDetailsMessage;
        private TextBox textBox1;
        private TabPage tabPage3;
        private TabPage tabPage2;
        private ColumnHeader columnStatus;
        private ColumnHeader columnAction;
        private ListView listView1;
        private TabPage tabPage1;
        private TabControl tabControl1;
        private ProgressBar progressBar1;
        private Button btCancel;
        private LinkLabel linkLabel1;
        private PictureBox pictHelp;
        private GroupBox groupBox1;
        private Label description;
        private Label titre;
        private PictureBox icone;
        private Panel panelfond;

        #region PROPERTIES

        /// <summary>
        /// Affecter le titre principal du formulaire.
        /// </summary>
        public string FormTitle
        {
            get { return _strTitre; }
            set
            {
                // Keeps the backing field and the header label in step. The getter returns the
                // last value set here, not the label text, which the configuration constructor
                // clears to "".
                _strTitre = value;
                titre.Text = _strTitre;
            }
        }

        /// <summary>
        /// Get the content of the RichTextBox
        /// </summary>
        public string StrTrace => textBoxDetailsMessage.Text.Replace("\n", "\r\n");
        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Initialize a new instance of the Form of displaying the progress of the trace during installation
        /// of a product with several configurators.
        /// </summary>
        /// <param name="pConfigurator">Array of configurator</param>
        /// <param name="config">Configuration file client wrapper</param>
        public AdxFrmProgress(IAdxConfigurator[] pConfigurator, Config config): this(config)
        {
            // The array is stored as given; AdxFrmProgressLoad reads element 0, so an empty array
            // throws IndexOutOfRangeException on load.
            _lstConfigurator = pConfigurator;
        }

        /// <summary>
        /// Initialize a new instance of the Form of displaying the progress of the trace during installation
        /// of a product.
        /// </summary>
        /// <param name="pConfigurator">Configurator</param>
        /// <param name="pConfig">Configuration file client wrapper</param>
        public AdxFrmProgress(IAdxConfigurator pConfigurator, Config pConfig) : this(pConfig)
        {
            // Wraps the single configurator in a one-element array so that Load, GetGlobalProgress
            // and the monitor thread all work on one code path.
            _lstConfigurator = new[] { pConfigurator };
        }

        /// <summary>
        /// Initialize a new instance of the Form of displaying the progress of the trace during installation
        /// of a product.
        /// </summary>
        /// <param name="pConfigurator1">Configurator 1</param>
        /// <param name="pConfigurator2">Configurator 2</param>
        /// <param name="pConfig">Configuration file client wrapper</param>
        public AdxFrmProgress(IAdxConfigurator pConfigurator1, IAdxConfigurator pConfigurator2, Config pConfig) : this(pConfig)
        {
            // The order of the array is the order of execution: the second configurator starts
            // only after the first ends with no step left in wait, ko or run.
            _lstConfigurator = new[] { pConfigurator1, pConfigurator2 };
        }

        /// <summary>
        /// Initialization of progress screen
        /// </summary>
        /// <param name="pConfig">Configuration file client wrapper</param>
        public AdxFrmProgress(Config pConfig):this()
        {
            // Assigned before any resource lookup below, because every ResourceHelper call takes
            // this config.
            _cfgConfig = pConfig;
            _traceHelper = _cfgConfig.MODULETRACE;
            _txtHelper = ResourceHelper.GetText(_cfgConfig);

            // Batches the layout changes below; it is matched by ResumeLayout(false) further down.
            SuspendLayout();

            // The cast assumes the ICON resource type yields an Icon; ToBitmap converts the icons
            // for the PictureBox controls that need an Image.
            Icon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "sageenterprise.ico", _cfgConfig);
            icone.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "install32.ico", _cfgConfig)).ToBitmap();
            pictHelp.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig)).ToBitmap();
            icone.BackColor = System.Drawing.Color.Transparent;

            //libellés
            Text = _txtHelper.GetText("titProgress");
            // Clears the designer placeholder texts ("label1", "label2"). Real values come later
            // through FormTitle.
            titre.Text = "";
            description.Text = "";
            linkLabel1.Text = _txtHelper.GetText("mnuInfAide");
            linkLabel1.LinkClicked += LinkLabel1_LinkClicked;
            // The " >>" suffix is appended to the translated label text.
            btDetail.Text = _txtHelper.GetText("btnDetail") + " >>";
            btCancel.Text = _txtHelper.GetText("btnCancel");
            columnAction.Text = _txtHelper.GetText("hdrAction");
            columnStatus.Text = _txtHelper.GetText("hdrStatus");

            //icones
            imageList1.ImageSize = new Size(CST_IMG_SIZE, CST_IMG_SIZE);
            // The order of Add fixes the indices: 0 progress, 1 paramfiles, 2 trace, 3 install, 4
            // warning, 5 error, 6 check, 7 step. CST_IMG_INDEX_WARNING/ERROR/OK/PROGRESS (4–7)
            // depend on these positions, so a new icon must go at the end.
            imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "progress.ico", _cfgConfig));
            imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "paramfiles.ico", _cfgConfig));
            imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "trace16.ico", _cfgConfig));
            imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "install16.ico", _cfgConfig));
            imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "warning16.ico", _cfgConfig));
            imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "error16.ico", _cfgConfig));
            imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "check16.ico", _cfgConfig));
            imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "step16.ico", _cfgConfig));

            //surcharges locales
            tabPage1.Text = _txtHelper.GetText("tbcProgress");
            tabPage2.Text = _txtHelper.GetText("tbcParam");
            tabPage3.Text = _txtHelper.GetText("tbcTrace");
            lblState.Text = _txtHelper.GetText("lblStartProgress");
            // Index 3 is the install icon, shown as the initial state before any step reports
            // progress.
            picState.Image = imageList1.Images[3];

            // ResumeLayout(false) applies the batched changes without an immediate layout pass.
            // Invalidate(true) and Update then repaint the form and its children synchronously.
            ResumeLayout(false);
            Invalidate(true);
            Update();

            // Runs after layout and replaces the designer's fixed header colour with the theme
            // colour.
            panelfond.BackColor = ConfigCST.ThemeBGColor;
        }

        /// <summary>
        /// EndThread and UpdateProgress also call this handler directly with null arguments, so it
        /// must not use sender or e.
        /// </summary>
        private void BtDetailClick(object sender, EventArgs e)
        {
            ShowDetails();
        }

        /// <summary>
        /// Display/Hide the details group.
        /// </summary>
        private void ShowDetails()
        {
            // Toggles on the height alone. At 600 px the form collapses to HEIGHT_MIN (210); at
            // 210 it expands. Collapsing only shrinks the form: groupBox1 and tabControl1 keep
            // Visible = true and are just clipped.
            if (Height > HEIGHT_MIN)
            {
                Size = new Size(Width, HEIGHT_MIN);
            }
            else
            {
                groupBox1.Visible = true;
                tabControl1.Visible = true;
                // The expanded height is the saved height, but at least HEIGHT_EXPANDED. A saved
                // 450 gives 600; a saved 700 gives 700.
                Size = new Size(Width, SettingsHelper.Instance.AdxFrmProgressSize.Height < HEIGHT_EXPANDED ? HEIGHT_EXPANDED : SettingsHelper.Instance.AdxFrmProgressSize.Height);
            }
            // Repaints at once so the change shows even while the UI thread is busy inside the
            // caller.
            Refresh();
        }

        /// <summary>
        /// Event handler called when the form is resized
        /// </summary>
        private void AdxFrmProgress_SizeChanged(object sender, EventArgs e)
        {
            // Only heights above HEIGHT_EXPANDED are saved, so collapsing to 210 keeps the stored
            // expanded size (for example, 700). AdxFrmProgress_FormClosing, however, saves
            // whatever size the form has when it closes.
            if (this.Height > HEIGHT_EXPANDED)
            {
                SettingsHelper.Instance.AdxFrmProgressSize = (Size)this.Size;
            }
        }
        #endregion

        #region ATTRIBUTES
        /// <summary>
        /// The form title.
        /// </summary>
        private string _strTitre = "";
        /// <summary>
        /// The minimum height of the form. 
        /// </summary>
        private readonly int HEIGHT_MIN = 210;
        /// <summary>
        /// The height of the form displaying the details. 
        /// </summary>
        private readonly int HEIGHT_EXPANDED = 600;
        /// <summary>
        /// Icons size.
        /// </summary>
        const int CST_IMG_SIZE = 16;
        /// <summary>
        /// Index of the warning icon.
        /// </summary>
        private const int CST_IMG_INDEX_WARNING = 4;
        /// <summary>
        /// Index of the error icon.
        /// </summary>
        private const int CST_IMG_INDEX_ERROR = 5;
        /// <summary>
        /// Index of the success icon.
        /// </summary>
        private const int CST_IMG_INDEX_OK = 6;
        /// <summary>
        /// Index of the running step icon.
        /// </summary>
        private const int CST_IMG_INDEX_PROGRESS = 7;
        /// <summary>
        /// Template of the global progress document.
        /// </summary>
        private const string CST_GLOBALPROGRESS_TEMPLATE = "<progress><header><title/><endtime/></header></progress>";
        /// <summary>
        /// XPath of the steps in a progress document.
        /// </summary>
        private const string CST_STEP_XPATH = "/progress/step";
        /// <summary>
        /// XPath of the steps in a progress document.
        /// </summary>
        private const string CST_PROGRESS_NODE = "/progress/step";
        /// <summary>
        /// XPath of the end time in a progress document.
        /// </summary>
        private const string CST_ENDTIME_XPATH = "/progress/header/endtime";
        /// <summary>
        /// XPath of the task of a step.
        /// </summary>
        private const string CST_TASK_NODE = "./task";
        /// <summary>
        /// XPath of the status of a step.
        /// </summary>
        private const string CST_STATUS_NODE = "./status";
        /// <summary>
        /// Pause before the end treatment, in milliseconds.
        /// </summary>
        private const int CST_STARTTIMEOUT = 1000;
        /// <summary>
        /// Maximum value of the progress bar.
        /// </summary>
        private const int CST_MAX_PERCENT = 100;
        /// <summary>
        /// Prefix of an http link.
        /// </summary>
        private const string CST_HTTP = "http://";
        /// <summary>
        /// Prefix of a file link.
        /// </summary>
        private const string CST_FILE = "file://";
        /// <summary>
        /// Separator in a link.
        /// </summary>
        private const char CST_STR_SL_CHAR = '/';
        /// <summary>
        /// Configuration.
        /// </summary>
        private readonly IAdxConfigurator[] _lstConfigurator;
        /// <summary>
        /// Current configuration.
        /// </summary>
        private IAdxConfigurator _currconfigurator;
        /// <summary>
        /// index of last processed configuration.
        /// </summary>
        private int _nCurrConfiguratorIndex;
        /// <summary>
        /// Thread running the current configurator.
        /// </summary>
        private Thread _configuratorThread;
        /// <summary>
        /// The treatment is ended.
        /// </summary>
        private bool bEnded;
        /// <summary>
        /// The console is running on a Windows platform ?
        /// </summary>
        private bool runningOnWindows = true;
        #endregion


        #region CONSTRUCTORS
        /// <summary>
        /// Initialize a new instance of the Form.
        /// </summary>
        public AdxFrmProgress()
        {
            // Every other constructor chains here first, so all designer controls exist before
            // they are given texts, icons and images.
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components owns imageList1 (created with this.components), so disposing it releases
            // the image list together with the form.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Code généré par le Concepteur Windows Form
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.icone = new PictureBox();
            this.titre = new Label();
            this.description = new Label();
            this.groupBox1 = new GroupBox();
            this.pictHelp = new PictureBox();
            this.linkLabel1 = new LinkLabel();
            this.btDetail = new Button();
            this.btCancel = new Button();
            this.panelfond = new Panel();
            this.pictureBox1 = new PictureBox();
            this.progressBar1 = new ProgressBar();
            this.lblState = new Label();
            this.imageList1 = new ImageList(this.components);
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.listView1 = new ListView();
            this.columnAction = new ColumnHeader();
            this.columnStatus = new ColumnHeader();
            this.tabPage2 = new TabPage();
            this.textBox1 = new TextBox();
            this.tabPage3 = new TabPage();
            this.textBoxDetailsMessage = new RichTextBox();
            this.picState = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.icone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictHelp)).BeginInit();
            this.panelfond.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picState)).BeginInit();
            this.SuspendLayout();
            // 
            // icone
            // 
            this.icone.BackColor = System.Drawing.Color.Transparent;
            this.icone.Location = new System.Drawing.Point(16, 16);
            this.icone.Name = "icone";
            this.icone.Size = new System.Drawing.Size(32, 32);
            this.icone.TabIndex = 1;
            this.icone.TabStop = false;
            // 
            // titre
            // 
            this.titre.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.titre.BackColor = System.Drawing.Color.Transparent;
            this.titre.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.titre.ForeColor = System.Drawing.Color.White;
            this.titre.Location = new System.Drawing.Point(64, 14);
            this.titre.Name = "titre";
            this.titre.Size = new System.Drawing.Size(713, 16);
            this.titre.TabIndex = 2;
            this.titre.Text = "label1";
            // 
            // description
            // 
            this.description.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.description.BackColor = System.Drawing.Color.Transparent;
            this.description.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.description.ForeColor = System.Drawing.Color.White;
            this.description.Location = new System.Drawing.Point(62, 34);
            this.description.Name = "description";
            this.description.Size = new System.Drawing.Size(715, 32);
            this.description.TabIndex = 3;
            this.description.Text = "label2";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(0, 175);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(764, 22);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            // 
            // pictHelp
            // 
            this.pictHelp.Location = new System.Drawing.Point(8, 140);
            this.pictHelp.Name = "pictHelp";
            this.pictHelp.Size = new System.Drawing.Size(16, 16);
            this.pictHelp.TabIndex = 9;
            this.pictHelp.TabStop = false;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
            this.linkLabel1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.linkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel1.Location = new System.Drawing.Point(32, 140);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(500, 16);
            this.linkLabel1.TabIndex = 10;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "linkLabel1";
            // 
            // btDetail
            // 
            this.btDetail.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.btDetail.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btDetail.Location = new System.Drawing.Point(601, 140);
            this.btDetail.Name = "btDetail";
            this.btDetail.Size = new System.Drawing.Size(85, 24);
            this.btDetail.TabIndex = 11;
            this.btDetail.Text = "Details";
            this.btDetail.Click += new System.EventHandler(this.BtDetailClick);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btCancel.Location = new System.Drawing.Point(692, 140);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(85, 24);
            this.btCancel.TabIndex = 12;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.BtCancelClick);
            // 
            // panelfond
            // 
            this.panelfond.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.panelfond.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(55)))), ((int)(((byte)(118)))));
            this.panelfond.Controls.Add(this.icone);
            this.panelfond.Controls.Add(this.description);
            this.panelfond.Controls.Add(this.titre);
            this.panelfond.Controls.Add(this.pictureBox1);
            this.panelfond.Location = new System.Drawing.Point(0, 0);
            this.panelfond.Name = "panelfond";
            this.panelfond.Size = new System.Drawing.Size(782, 72);
            this.panelfond.TabIndex = 16;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Location = new System.Drawing.Point(164, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(618, 72);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.progressBar1.Location = new System.Drawing.Point(8, 110);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(770, 20);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 17;
            // 
            // lblState
            // 
            this.lblState.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lblState.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblState.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblState.ImageList = this.imageList1;
            this.lblState.Location = new System.Drawing.Point(27, 80);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(729, 21);
            this.lblState.TabIndex = 18;
            this.lblState.Text = "label1";
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.Location = new System.Drawing.Point(0, 184);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(10);
            this.tabControl1.MinimumSize = new System.Drawing.Size(300, 200);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(782, 378);
            this.tabControl1.TabIndex = 19;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.listView1);
            this.tabPage1.Location = new System.Drawing.Point(4, 29);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(774, 345);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnAction,
            this.columnStatus});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(774, 345);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnAction
            // 
            this.columnAction.Width = 300;
            // 
            // columnStatus
            // 
            this.columnStatus.Width = 140;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.textBox1);
            this.tabPage2.Location = new System.Drawing.Point(4, 29);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(774, 345);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Info;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(774, 345);
            this.textBox1.TabIndex = 0;
            this.textBox1.WordWrap = false;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.textBoxDetailsMessage);
            this.tabPage3.Location = new System.Drawing.Point(4, 29);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(774, 345);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "tabPage3";
            // 
            // textBoxDetailsMessage
            // 
            this.textBoxDetailsMessage.BackColor = System.Drawing.SystemColors.Info;
            this.textBoxDetailsMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxDetailsMessage.Location = new System.Drawing.Point(0, 0);
            this.textBoxDetailsMessage.Name = "textBoxDetailsMessage";
            this.textBoxDetailsMessage.ReadOnly = true;
            this.textBoxDetailsMessage.Size = new System.Drawing.Size(774, 345);
            this.textBoxDetailsMessage.TabIndex = 1;
            this.textBoxDetailsMessage.Text = "";
            this.textBoxDetailsMessage.WordWrap = false;
            this.textBoxDetailsMessage.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.TbDetails_LinkClicked);
            this.textBoxDetailsMessage.SelectionChanged += new System.EventHandler(this.TextBoxMessage_SelectionChanged);
            // 
            // picState
            // 
            this.picState.Location = new System.Drawing.Point(8, 81);
            this.picState.Name = "picState";
            this.picState.Size = new System.Drawing.Size(16, 16);
            this.picState.TabIndex = 20;
            this.picState.TabStop = false;
            // 
            // AdxFrmProgress
            // 
            this.AcceptButton = this.btDetail;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.picState);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btDetail);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.pictHelp);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panelfond);
            this.MinimumSize = new System.Drawing.Size(600, 210);
            this.Name = "AdxFrmProgress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Frm_ImpFold";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.AdxFrmProgressFormClosing);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdxFrmProgress_FormClosing);
            this.Load += new System.EventHandler(this.AdxFrmProgressLoad);
            this.SizeChanged += new System.EventHandler(this.AdxFrmProgress_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.icone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictHelp)).EndInit();
            this.panelfond.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picState)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Event handler on the click on cancel button
        /// </summary>
        private void BtCancelClick(object sender, EventArgs e)
        {
            // The Cancel button also becomes the Close button after EndThread, so the same handler
            // serves both purposes.
            CancelProcess();
        }

        /// <summary>
        /// Cancel the process.
        /// </summary>
        private void CancelProcess()
        {
            // There are three cases. With no worker, or with a worker that has already finished,
            // the form closes with Cancel. With a live worker, the user is asked first. The
            // monitor thread sets the field to null after Join, so once the work is done the null
            // branch applies.
            if (_configuratorThread != null)
            {
                if (_configuratorThread.IsAlive)
                {
                    // MessageBoxDefaultButton.Button2 makes "No" the default, so pressing Enter
                    // does not abort the run.
                    if (MessageBox.Show(_txtHelper.GetText("msgCancelAsk"),
                            _txtHelper.GetText("titConfirmAsk"), MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // Aborting ends the worker, which releases the Join in
                        // MonitorConfiguratorThread. That thread then checks the configurator's
                        // XmlProgress, normally finds unfinished steps, and routes to EndThread.
                        _configuratorThread.Abort();
                    }
                }
                else
                {
                    // On a modal form, setting DialogResult closes the form with that result.
                    DialogResult = DialogResult.Cancel;
                }
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Event handler on the form loading.
        /// </summary>
        private void AdxFrmProgressLoad(object sender, EventArgs e)
        {
            // Restores the size saved by the SizeChanged and FormClosing handlers.
            Size = SettingsHelper.Instance.AdxFrmProgressSize;
            // This flag selects the trace-writing path in AddDetailsMessageLog and gates the caret
            // handling in UpdateProgress and TextBoxMessage_SelectionChanged.
            runningOnWindows = SolutionHelper.IsConsoleRunningOnWindows();

            // The trace tab is not shown yet, so the details box has no handle. Mono runs an Invoke on
            // a control without a handle on the caller's thread, so the handle is made here.
            _ = textBoxDetailsMessage.Handle;

            // Collects every configurator's parameters, one block each, separated by CRLF, for the
            // parameters tab.
            var strParam = "";
            foreach (var configurator in _lstConfigurator)
            {
                strParam += configurator.ConfiguratorParameters + "\r\n";
                // These events fire on worker threads. MonitorConfigurationTrace and
                // Monitorprogress marshal them to the UI thread with Invoke.
                configurator.ConfiguratorTrace.TraceWrited += MonitorConfigurationTrace;
                configurator.ProgressChanged += Monitorprogress;
            }
            // Removes each match running from "CRYPT" (any case) to the end of its line, newline
            // included, before the text is shown. Example: "user=a\r\nPWD_CRYPT=x\r\nport=1\r\n"
            // becomes "user=a\r\nPWD_port=1\r\n".
            var regPassword = new Regex(@"CRYPT.*\n", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            textBox1.Text = regPassword.Replace(strParam, "");

            // The first paint happens before any configurator starts: configurators without
            // XmlProgress appear as one "waiting" line each.
            UpdateProgress();

            // The index starts at 0. MonitorConfiguratorThread advances it, and GetGlobalProgress
            // and EndThread read it to detect the end.
            _nCurrConfiguratorIndex = 0;
            _currconfigurator = _lstConfigurator[0];
            Launchthread(_currconfigurator);
        }

        /// <summary>
        /// Launch a configurator in a separate thread.
        /// </summary>
        /// <param name="configurator">The configurator to launch.</param>
        private void Launchthread(IAdxConfigurator configurator)
        {
            //lancement des actions preegables
            var retour = configurator.LaunchPreAction(null);
            // Pre-actions run synchronously on the caller's thread, which is the UI thread for the
            // first configurator and a monitor thread for later ones. On failure, no worker or
            // monitor thread is started.
            if(!retour)
            {
                _traceHelper.Error("Prerequired actions failed");
                // InvokeRequired is true when called from a monitor thread. CancelProcess shows
                // dialogs and sets DialogResult, so it must run on the UI thread.
                if (InvokeRequired)
                {
                    // Here _configuratorThread has already been set to null by the monitor, so
                    // CancelProcess takes its null branch and closes the form with Cancel.
                    Invoke((MethodInvoker)CancelProcess);
                }
                else
                {
                    CancelProcess();
                }
                // Returning here means neither EndThread nor the final progress update runs for
                // this failure.
                return;
            }

            //lancement du configurateur
            _configuratorThread = new Thread(configurator.LaunchConfigurator);
            // The worker's reference is stored before the monitor starts, because
            // MonitorConfiguratorThread joins this field.
            _configuratorThread.Start();

            //Surveillance du thread de l'installateur pour gérer les actions post-configuration.
            var threadmonitoring = new Thread(MonitorConfiguratorThread);
            // Each configurator gets its own monitor thread. When it starts the next configurator,
            // the monitor calls Launchthread again, which creates the next monitor.
            threadmonitoring.Start();
        }

        /// <summary>
        /// Get the global progress of all configurator.
        /// </summary>
        /// <returns>The global progress.</returns>
        private XmlDocument GetGlobalProgress()
        {
            // The template holds an empty endtime. UpdateProgress shows the final state only once
            // GetGlobalProgress fills it in.
            var retval = new XmlDocument();
            retval.LoadXml(CST_GLOBALPROGRESS_TEMPLATE);

            foreach (var configurator in _lstConfigurator)
            {
                // XmlProgress is null until a configurator reports; a placeholder step with status
                // wait stands in for it.
                if (configurator.XmlProgress != null)
                {
                    // Steps are deep-imported because nodes owned by another XmlDocument cannot be
                    // appended directly. Configurator order is kept, so steps appear in execution
                    // order.
                    var xmlsteps = configurator.XmlProgress.SelectNodes(CST_STEP_XPATH);
                    foreach (XmlNode xmlstep in xmlsteps)
                    {
                        retval.DocumentElement?.AppendChild(retval.ImportNode(xmlstep, true));
                    }
                }
                else
                {
                    var xmlstep = new XmlDocument();
                    // Builds one <step> with the translated waiting text as its task and
                    // CST_STR_STATE_WAIT as its status. Its DocumentElement is then imported like
                    // a real step.
                    xmlstep.LoadXml("<step>" +
                                                "<task>" + _txtHelper.GetText("msgWaitingForSteps") + "</task>" +
                                                "<status>" + CST_STR_STATE_WAIT + "</status>" +
                                           "</step>");
                    retval.DocumentElement?.AppendChild(retval.ImportNode(xmlstep.DocumentElement, true));
                }
            }

            // The index passes the last valid index only after the last configurator is done or
            // EndThread forces it to Length. With 2 configurators, index 2 > 1, so the end time is
            // stamped.
            if(_nCurrConfiguratorIndex > _lstConfigurator.Length - 1)
            {
                var xmlendtime = retval.SelectSingleNode(CST_ENDTIME_XPATH);
                // The non-empty endtime is the signal UpdateProgress tests to switch from running
                // display to final display.
                xmlendtime.InnerText = DateTime.Now.ToShortTimeString();
            }

            return retval;
        }

        /// <summary>
        /// Check that there are no errors in the progress step.
        /// </summary>
        /// <param name="pxmlProgress"></param>
        /// <returns></returns>
        private bool VerifxmlProgressErrorInStep(XmlDocument pxmlProgress)
        {
            // Returns true when at least one step is wait, ko or run, meaning there is an error or
            // unfinished work, not when the steps are clean.
            return VerifxmlProgressInStep(pxmlProgress, true);
        }

        /// <summary>
        /// Check that there are not warnings in the progress step.
        /// </summary>
        /// <param name="pxmlProgress"></param>
        /// <returns></returns>
        private bool VerifxmlProgressWarningInStep(XmlDocument pxmlProgress)
        {
            // Returns true when at least one step has status warn.
            return VerifxmlProgressInStep(pxmlProgress, false);
        }

        /// <summary>
        /// Check that there are no errors and warnings in the progress step.
        /// </summary>
        /// <param name="pxmlProgress">The progress to check</param>
        /// <param name="checkError">Check the Error or the Warning</param>
        /// <returns></returns>
        private bool VerifxmlProgressInStep(XmlDocument pxmlProgress, bool checkError)
        {
            // Unfinished steps (wait, run) count as errors just like ko. Statuses ok, and any
            // unknown value, set neither flag.
            bool retval = false;
            bool retvalwarn = false;

            //On vérifie que les étapes traitées sont OK
            foreach (XmlNode xmlStep in pxmlProgress.SelectNodes(CST_PROGRESS_NODE))
            {
                // Assumes every step has a status child; a step without one raises
                // NullReferenceException here.
                var strState = xmlStep.SelectSingleNode(CST_STATUS_NODE).InnerText;
                switch (strState)
                {
                    case CST_STR_STATE_WAIT:
                        retval = true;
                        break;
                    case CST_STR_STATE_KO:
                        retval = true;
                        break;
                    case CST_STR_STATE_RUN:
                        retval = true;
                        break;
                    case CST_STR_STATE_WARN:
                        retvalwarn = true;
                        break;
                }
            }

            // Both flags are computed in one pass; the argument only chooses which one is
            // returned.
            if (checkError)
            {
                return retval;
            }
            return retvalwarn;
        }

        /// <summary>
        /// Monitoring the progress of configuration in its own Thread.
        /// </summary>
        private void MonitorConfiguratorThread()
        {
            // Blocks this monitor thread, not the UI, until the worker ends normally or by Abort.
            _configuratorThread.Join();
            // Clearing the field lets AdxFrmProgressFormClosing allow closing, and makes
            // CancelProcess take its close branch.
            _configuratorThread = null;

            // Covers the case where the index already marks every configurator as processed; the
            // form is then only finalised.
            if (_nCurrConfiguratorIndex == _lstConfigurator.Length)
            {
                Invoke(new endThreadDelegate(EndThread));
            }
            else
            {
                // The chain continues only if the finished configurator reported progress and none
                // of its steps is wait, ko or run.
                if (_currconfigurator.XmlProgress != null && !VerifxmlProgressErrorInStep(_currconfigurator.XmlProgress))
                {
                    // If more configurators remain, the index is advanced and the next one starts
                    // from this monitor thread.
                    if (_nCurrConfiguratorIndex < _lstConfigurator.Length - 1)
                    {
                        _nCurrConfiguratorIndex++;
                        _currconfigurator = _lstConfigurator[_nCurrConfiguratorIndex];
                        Launchthread(_currconfigurator);
                    }
                    else
                    {
                        // Moving the index past the end makes GetGlobalProgress stamp the end
                        // time, so the UpdateProgress call just below shows the final state.
                        _nCurrConfiguratorIndex++;
                        // Invoke is synchronous, so the final list is drawn before EndThread runs.
                        Invoke(new updateProgressDelegate(UpdateProgress));
                        Invoke(new endThreadDelegate(EndThread));
                    }
                }
                else
                {
                    // On error or missing progress, the index is not advanced here; EndThread sets
                    // it to Length itself.
                    Invoke(new endThreadDelegate(EndThread));
                }
            }
        }

        /// <summary>
        /// Managment when the configurator is ended.
        /// </summary>
        private void EndThread()
        {
            // From now on the same button closes the form instead of cancelling the run.
            btCancel.Text = _txtHelper.GetText("btnClose");
            btCancel.DialogResult = DialogResult.Cancel;

            // EndThread is invoked on the UI thread, so this blocks the UI for CST_STARTTIMEOUT
            // (1000 ms) before the final checks.
            Thread.Sleep(CST_STARTTIMEOUT);

            //Erreur sur la lecture des actions
            if (GetGlobalProgress().SelectNodes(CST_PROGRESS_NODE).Count == 0)
            {
                // No step at all means no progress could be read; the trace tab (index 2) is
                // opened to show why.
                MessageBox.Show(_txtHelper.GetText("errLoadProgressFile"), _txtHelper.GetText("lblMessage"));
                if (!groupBox1.Visible)
                {
                    BtDetailClick(null, null);
                }
                tabControl1.SelectedIndex = 2;
                return;
            }

            //Erreur remontées depuis le thread du configurateur
            if (_currconfigurator.XmlProgress == null || VerifxmlProgressErrorInStep(_currconfigurator.XmlProgress))
            {
                // Forcing the index to Length makes GetGlobalProgress stamp the end time, so
                // UpdateProgress shows the final error state.
                _nCurrConfiguratorIndex = _lstConfigurator.Length;
                UpdateProgress();

                // Set after UpdateProgress so the error icon and message replace whatever running
                // step it last displayed.
                picState.Image = imageList1.Images[CST_IMG_INDEX_ERROR];
                lblState.Text = _txtHelper.GetText("errProgressShowTrace");
                if (!groupBox1.Visible)
                {
                    BtDetailClick(null, null);
                }
                // Tab 0 is the step list, where the failing (ko) or unfinished steps are visible.
                tabControl1.SelectedIndex = 0;
                return;
            }

            //Pas d'erreur mais des warnings
            UpdateProgress();
            // Only the configurator that ran last is checked for warnings and listed in the
            // dialog.
            if (VerifxmlProgressWarningInStep(_currconfigurator.XmlProgress))
            {
                if (!groupBox1.Visible)
                {
                    BtDetailClick(null, null);
                }
                tabControl1.SelectedIndex = 2;

                // Builds one "- task" line per warn step. Steps "Copy" and "Register" give "-
                // Copy\r\n- Register\r\n".
                var strWarnings = "";
                foreach (XmlNode xmlStep in _currconfigurator.XmlProgress.SelectNodes(CST_PROGRESS_NODE))
                {
                    var strTask = xmlStep.SelectSingleNode(CST_TASK_NODE)?.InnerText;
                    var strState = xmlStep.SelectSingleNode(CST_STATUS_NODE)?.InnerText;
                    if (strState != null && strState.Equals(CST_STR_STATE_WARN))
                    {
                        strWarnings += "- " + strTask + "\r\n";
                    }
                }

                // The warning list is passed as an argument to the translated "msgEndWarnings"
                // text.
                var strMessage = _txtHelper.GetText("msgEndWarnings", strWarnings);
                // The using block disposes the message form once its modal dialog is closed.
                using (DescriptionUserMessage frmMessDesc = new DescriptionUserMessage())
                {
                    frmMessDesc.SetTextButton(_txtHelper.GetText("msgEndImAware"));
                    frmMessDesc.SetMessage(_txtHelper.GetText("lblWarning"), strMessage, _cfgConfig);
                    frmMessDesc.ShowDialog();
                }
            }
            else
            {
                // Reached when there is no error and no warning in the last configurator's steps.
                MessageBox.Show(_txtHelper.GetText("msgEndConfig"), _txtHelper.GetText("lblMessage"),
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Event handler on the loading closing
        /// </summary>
        private void AdxFrmProgressFormClosing(object sender, CancelEventArgs e)
        {
            // Closing is refused while a worker is registered, that is, from its start until the
            // monitor clears the field after Join.
            if (_configuratorThread != null)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Events handler on the configurator trace.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="arg">Trace.</param>
        private void MonitorConfigurationTrace(object sender, TraceWriteEventArgs arg)
        {
            // Invoke is synchronous, so the worker waits until the line is appended. It depends on
            // the box's handle being created in Load.
            textBoxDetailsMessage.Invoke
                (new textBoxMessageUpdateDelegate(AddDetailsMessageLog), arg.StrMessage);
        }

        /// <summary>
        /// Add a text in the Details field.
        /// </summary>
        /// <param name="strMessage">The text to add in the Details field.</param>
        private void AddDetailsMessageLog(string strMessage)
        {
            // The font and colour set here apply to the text inserted next at the caret.
            textBoxDetailsMessage.SelectionFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            // The checks are case-sensitive and run in order, so a message containing both "ERROR"
            // and "WARN" is shown red.
            if (strMessage.Contains("ERROR"))
            {
                textBoxDetailsMessage.SelectionColor = Color.Red;
            }
            else if (strMessage.Contains("FATAL"))
            {
                textBoxDetailsMessage.SelectionColor = Color.BlueViolet;
            }
            else if (strMessage.Contains("WARN"))
            {
                textBoxDetailsMessage.SelectionColor = ColorTranslator.FromHtml("#ff8102");
            }
            else
            {
                textBoxDetailsMessage.SelectionColor = Color.Black;
            }
            // On Windows, TextBoxMessage_SelectionChanged keeps the caret at the end with an empty
            // selection, so setting SelectedText appends instead of replacing text.
            if (runningOnWindows)
            {
                textBoxDetailsMessage.SelectedText = Config.LocalPlatformBr + strMessage;
                textBoxDetailsMessage.ScrollToCaret();
            }
            else
            {
                // On other platforms, the append is queued with BeginInvoke and only happens if
                // the form's handle exists; otherwise the message is not shown.
                if (this.IsHandleCreated)
                {
                    textBoxDetailsMessage.BeginInvoke((MethodInvoker)delegate {
                        textBoxDetailsMessage.AppendText(Config.LocalPlatformBr + strMessage);
                    });
                }
            }
        }

        /// <summary>
        /// Event handler on the configurator progress
        /// </summary>
        private void Monitorprogress(object sender,  EventArgs e)
        {
            // Raised on a worker thread; the list is rebuilt on the UI thread through a
            // synchronous Invoke.
            listView1.Invoke(new updateProgressDelegate(UpdateProgress));
        }

        /// <summary>
        /// Update progress monitoring
        /// </summary>
        private void UpdateProgress()
        {
            // Every failure inside is logged at Info level and not rethrown, so a bad progress
            // document never stops the run.
            try
            {
                listView1.BeginUpdate();

                // The list is rebuilt from scratch on each call from the merged document, so item
                // order always follows GetGlobalProgress.
                listView1.Items.Clear();

                // GetGlobalProgress always returns a new document, so this test always passes.
                XmlDocument xmlprogress = GetGlobalProgress();

                if (xmlprogress != null)
                {
                    //lecture des étapes
                    var xmlsteps = xmlprogress.SelectNodes(CST_PROGRESS_NODE);

                    // controlErrorBox is set by ko and by run, so a step still running at the end
                    // counts as an error.
                    bool controlErrorBox = false, controlWarningBox = false;
                    // ok, warn and unknown statuses count as completed for the progress bar; wait,
                    // ko and run do not.
                    int nProgressStep = 0;
                    foreach (XmlNode xmlstep in xmlsteps)
                    {
                        // Assumes each step has both task and status children; otherwise the catch
                        // below logs the exception.
                        var strsteptask = xmlstep.SelectSingleNode(CST_TASK_NODE).InnerText;
                        var strstepstate = xmlstep.SelectSingleNode(CST_STATUS_NODE).InnerText;

                        ListViewItem lsItem = null;

                        switch (strstepstate)
                        {
                            case CST_STR_STATE_WAIT:
                                // No image index is given, so waiting steps show no icon.
                                lsItem = new ListViewItem(new string[] {strsteptask, _txtHelper.GetText("lblWait") });
                                break;
                            case CST_STR_STATE_OK:
                                lsItem = new ListViewItem(new string[] { strsteptask, _txtHelper.GetText("lblSuccess") },
                                                           CST_IMG_INDEX_OK);
                                nProgressStep++;
                                break;
                            case CST_STR_STATE_KO:
                                lsItem = new ListViewItem(new string[] { strsteptask, _txtHelper.GetText("lblError") },
                                                           CST_IMG_INDEX_ERROR);
                                controlErrorBox = true;
                                break;
                            case CST_STR_STATE_WARN:
                                lsItem = new ListViewItem(new string[] { strsteptask, _txtHelper.GetText("lblWarning") }, 
                                                           CST_IMG_INDEX_WARNING);
                                nProgressStep++;
                                controlWarningBox = true;
                                break;
                            case CST_STR_STATE_RUN:
                                // The state label follows the running step; if several steps are
                                // running, the last one in document order wins.
                                controlErrorBox = true;
                                lsItem = new ListViewItem(new string[] { strsteptask, _txtHelper.GetText("lblRunning") },
                                                           CST_IMG_INDEX_PROGRESS);
                                picState.Image = imageList1.Images[CST_IMG_INDEX_PROGRESS];
                                lblState.Text = strsteptask;
                                break;
                            default:
                                // An unknown status is logged, shown as a warning with its raw
                                // value, and counted as completed.
                                _traceHelper.Info(strstepstate);
                                lsItem = new ListViewItem(new string[] { strsteptask, _txtHelper.GetText("lblUnknow") + " " + strstepstate },
                                                           CST_IMG_INDEX_WARNING);
                                nProgressStep++;
                                controlWarningBox = true;
                                break;
                        }
                        listView1.Items.Add(lsItem);
                    }
                    try
                    {
                        // The multiplication comes first to avoid integer truncation: 3 of 4 steps
                        // gives 100*3/4 = 75. Zero steps throws DivideByZeroException, which is
                        // swallowed, leaving the bar unchanged.
                        progressBar1.Value = CST_MAX_PERCENT * nProgressStep / xmlsteps.Count;
                    }
                    catch { /* Nothing */ }

                    //Etat final
                    if (xmlprogress.SelectSingleNode(CST_ENDTIME_XPATH) != null 
                        && !string.IsNullOrEmpty(xmlprogress.SelectSingleNode(CST_ENDTIME_XPATH).InnerText)
                       )
                    {
                        // The final state has a fixed precedence: error, then warning, then
                        // success.
                        if (controlErrorBox)
                        {
                            picState.Image = imageList1.Images[CST_IMG_INDEX_ERROR];
                            lblState.Text = _txtHelper.GetText("errProgressShowTrace");
                        }
                        else if(controlWarningBox)
                        {
                            picState.Image = imageList1.Images[CST_IMG_INDEX_WARNING];
                            lblState.Text = _txtHelper.GetText("wngProgressShowTrace");
                        }
                        else
                        {
                            picState.Image = imageList1.Images[CST_IMG_INDEX_OK];
                            lblState.Text = _txtHelper.GetText("msgEndConfig");
                        }
                        // Once ended, TextBoxMessage_SelectionChanged stops moving the caret, so
                        // the user can select text in the trace.
                        bEnded = true;

                        // The non-short-circuit | evaluates both flags, with the same result as
                        // ||.
                        if (controlErrorBox|controlWarningBox)
                        {
                            if (!groupBox1.Visible)
                            {
                                BtDetailClick(null, null);
                            }
                            tabControl1.SelectedIndex = 0;
                        }
                    }
                }
                //Scroller en bas pour afficher le dernier message log
                if (runningOnWindows)
                {
                    // Moves the caret to the end so the newest trace line is visible.
                    textBoxDetailsMessage.SelectionStart = textBoxDetailsMessage.Text.Length;
                    textBoxDetailsMessage.ScrollToCaret();
                }
                listView1.EndUpdate();

                // Invalidate and the Update calls force a synchronous repaint, even while the UI
                // thread is busy inside an Invoke from a worker.
                Invalidate(true);
                Update();
                Update();
                Update();
            }
            catch (Exception ex)
            {
                // Only the message and stack trace are logged; the list may be left partly filled.
                _traceHelper.Info(ex.Message);
                _traceHelper.Info(ex.StackTrace);
            }
        }

        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var hlpHelper = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP,
                                                                    "ADX_Help_Install.chm", _cfgConfig);
            // A new Button serves as the help call's parent control; the topic path is fixed.
            hlpHelper.ShowHelpTopic(new Button(), "CONSOLE/ANXCONF.htm");
        }

        /// <summary>
        /// Login on the server using the window.
        /// </summary>
        public virtual bool LoadServer(IServer server, bool pbSave,
                                       string pstrTitle, string description, Config pConfig)
        {
            // Logs the method name with the server's string form and the config name.
            _traceHelper.Debug($"{System.Reflection.MethodBase.GetCurrentMethod().Name}: " +
                               $"[psrv=\"{server}\",pConfig=\"{pConfig.CONFIGNAME}\"]");

            ServerProvider.GetServer(server.GetHostName(), _cfgConfig);
            // The account form is shown only when the port, user or password is missing; otherwise
            // the method returns true without prompting.
            if (string.IsNullOrEmpty(server.GetPort()) || string.IsNullOrEmpty(server.GetUser()) ||
                string.IsNullOrEmpty(server.GetPwd()))
            {
                var frmAccount = new AdxAccountForm(server, pConfig);
                if (pstrTitle != null)
                {
                    frmAccount.SetTitle(pstrTitle);
                }
                if (description != null)
                {
                    frmAccount.SetDescription(description);
                }

                // Cancelling the account form returns false, and callers such as
                // TbDetails_LinkClicked then stop.
                if (frmAccount.ShowDialog() == DialogResult.OK)
                {
                    // The password is saved only when the caller allows it and the user ticked the
                    // save option on the form.
                    if (pbSave && frmAccount.BSavePwd)
                    {
                        ServerProvider.SetServer(server, pConfig);
                    }
                    else
                    {
                        // SetServer receives the server with an empty password. The value is then
                        // restored on the in-memory object, so the current session can still
                        // connect.
                        var password = server.GetPwd();
                        server.SetPwd("");
                        ServerProvider.SetServer(server, pConfig);
                        server.SetPwd(password);
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Event handler on the click on the linktext in the details text.
        /// </summary>
        private void TbDetails_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // By default, server and path both hold the whole link text; only the file/error-page
            // case below splits it.
            var linkedValue = e.LinkText;
            var server = linkedValue;
            var path = linkedValue;

            //Cas d'un lien standard.
            if (linkedValue.StartsWith(CST_HTTP))
            {
                System.Diagnostics.Process.Start(linkedValue);
                return;
            }

            //Cas d'un lien sur une page d'erreur.
            if (linkedValue.StartsWith(CST_HTTP, StringComparison.InvariantCultureIgnoreCase) ||
                linkedValue.StartsWith(CST_FILE, StringComparison.InvariantCultureIgnoreCase))
            {
                server = linkedValue.Substring(CST_HTTP.Length, linkedValue.IndexOf(CST_STR_SL_CHAR, CST_HTTP.Length) - CST_HTTP.Length);
                path = linkedValue.Substring(linkedValue.IndexOf(CST_STR_SL_CHAR, CST_HTTP.Length) + 1);
            }

            //Chargement du fichier.
            var localfile = ResourceHelper.GetTempDirectory(_cfgConfig) + Config.LocalPlatformSep;
            // The server is looked up by host name. LoadServer then asks for missing credentials
            // and aborts silently on cancel.
            var oserver = ServerProvider.GetServer(server, _cfgConfig);
            if (LoadServer(oserver, true, null, null, _cfgConfig))
            {
                // The client is released in the finally block below, on every path through the
                // try.
                var adxfSadFsq = ClientBuilder.NewSadfsq(oserver, _cfgConfig);

                try
                {
                    // Only a CST_RESPONSE_OK connection proceeds; any other reply leads to the
                    // connection error message.
                    if (adxfSadFsq.Connect() == AdxServer.CST_RESPONSE_OK)
                    {
                        // Appends the remote path from its last remote separator onward to the
                        // local temp directory, which gives the download target.
                        localfile += path.Substring(path.LastIndexOf(adxfSadFsq.PfSeparator, StringComparison.InvariantCulture));
                        // The connection is closed right after the download, before the result is
                        // checked.
                        var result = adxfSadFsq.GetFile(path, localfile);
                        adxfSadFsq.Close();

                        if (result != AdxServer.CST_RESPONSE_OK)
                        {
                            MessageBox.Show(_txtHelper.GetText("errLoadFile") + Config.LocalPlatformBr + path + Config.LocalPlatformBr + result,
                                               _txtHelper.GetText("msgLoadFile"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }

                        //Affichage avec un editeur.
                        var startInfo = new System.Diagnostics.ProcessStartInfo();
                        var strExecutable = "";
                        // The configured editor is used if its key exists. Otherwise gedit is used
                        // on Unix and notepad.exe elsewhere.
                        if (_cfgConfig.ContainsKey(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_EDITOR_FILE_KEY)))
                        {
                            strExecutable = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_EDITOR_FILE_KEY));
                        }
                        else
                        {
                            if (Config.LocalPlatform == ConfigCST.CST_UNIX)
                            {
                                strExecutable = "gedit";
                            }
                            else
                            {
                                strExecutable = "notepad.exe";
                            }
                        }

                        startInfo.ErrorDialog = false;
                        startInfo.FileName = strExecutable;
                        // Quotes in the path are stripped and the path is wrapped in quotes, so a
                        // path with spaces reaches the editor as one argument.
                        startInfo.Arguments = "\"" + localfile.Replace("\"", "") + "\"";
                        startInfo.UseShellExecute = true;
                        startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                        System.Diagnostics.Process.Start(startInfo);
                    }
                    else
                    {
                        MessageBox.Show(_txtHelper.GetText("errConnectAdxAdmin"),
                                       _txtHelper.GetText("msgLoadFile"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                finally
                {
                    // Dispose runs even when the download or the editor launch throws.
                    adxfSadFsq.Dispose();
                }
            }
        }

        /// <summary>
        /// Event handler when the selection changed in the Details text field.
        /// </summary>
        private void TextBoxMessage_SelectionChanged(object sender, EventArgs e)
        {
            // While the run is active on Windows, any user selection is cancelled and the caret
            // moved to the end, so AddDetailsMessageLog's SelectedText always appends.
            if (!bEnded && runningOnWindows)
            {
                textBoxDetailsMessage.DeselectAll();
                textBoxDetailsMessage.SelectionStart = textBoxDetailsMessage.Text.Length;
            }
        }

        /// <summary>
        /// Event handler on the form closing.
        /// </summary>
        private void AdxFrmProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The size is saved on every close, including a collapsed 210 px height, unlike the
            // SizeChanged handler.
            SettingsHelper.Instance.AdxFrmProgressSize = Size;
            SettingsHelper.Instance.SaveSettings();
        }
        /// <summary>
        /// Delegate for the end of the thread in another thread.
        /// </summary>
        private delegate void endThreadDelegate();

        /// <summary>
        /// Delegate to update the details text field.
        /// </summary>
        /// <param name="strMessage">The text to add</param>
        private delegate void textBoxMessageUpdateDelegate(string strMessage);
        /// <summary>
        /// Delegate to update the progress in another thread.
        /// </summary>
        private delegate void updateProgressDelegate();

    }
}
