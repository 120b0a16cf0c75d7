/*
 * Shows a modal dialog for editing one configuration parameter described by two XML nodes. The
 * parameter node supplies the label, the help text and the current value. The data-type node
 * supplies the type code, casing, allowed-character pattern, format, limits and options. The
 * constructor localises texts and picks the label language, and the Load event calls InitInput,
 * which shows the one input control that matches the type and builds the syntax help. Key-press
 * handlers filter or recase characters as they are typed; ValidateInput checks the whole value and
 * sets DialogResult, and BtOk_Click then takes the final value from the control in use.
 */
#region library
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;
using System;
using System.Drawing;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
#endregion

namespace BeldeLix.Console.CommonControls
{
    /// <summary>
    /// modale window that display the input panel
    /// </summary>
    public class EditValueForm : Form
    {
        #region attributs -----------------------------------------------------

        /// <summary>
        /// instance of config
        /// </summary>
        private readonly Config _cfgConfig;

        /// <summary>
        /// instance of tracehelper
        /// </summary>
        private readonly ITrace _traceHelper;

        /// <summary>
        /// instance of texthelper
        /// </summary>
        private readonly IText _txtHelper;

        /// <summary>
        /// Parameter identifier, shown in the window title; TestConnectionBtVisible and
        /// BtTestConnection_Click also use it to decide which database login a password belongs to.
        /// </summary>
        private readonly string _parameterId;

        /// <summary>
        /// Language code used for the label and info lookups. It starts as the module language and
        /// may be replaced by "eng" or "fra" when the parameter node has no label in that language.
        /// </summary>
        private readonly string _strLangDef;
        /// <summary>
        /// Module language, lowercased and never replaced, tried first when option texts are chosen
        /// in InitInput.
        /// </summary>
        private readonly string _strLangModule;

        /// <summary>
        /// Type code read from the data-type node by InitInput. The code handles "A", "L", "M",
        /// "ME", "DP" and "LP"; any other value shows no input control.
        /// </summary>
        private string strType;

        /// <summary>
        /// When its value is "StrongPassword", ValidateInput applies RespectComplexityRequirements
        /// to masked text.
        /// </summary>
        private string option1;
        /// <summary>
        /// Bounds read only for type "L"; they stay null for other types, and a null bound is not
        /// checked.
        /// </summary>
        private string strMax;
        private string strMin;
        /// <summary>
        /// Casing rule read from the data-type node. InitInput compares it without regard to case,
        /// but TbValeur_Keypress compares it exactly against "upper" and "lower".
        /// </summary>
        private string strCasing;
        /// <summary>
        /// Length text cut from the format string. It is shown in the syntax help and is parsed
        /// into a MaxLength.
        /// </summary>
        private string strMaxLength;
        /// <summary>
        /// Allowed-character pattern from the "like" node. A null value turns off every per-key
        /// check and every whole-text check.
        /// </summary>
        private string strLikeCar;
        /// <summary>
        /// Characters taken from the part of the format before the colon; the first one becomes the
        /// textbox mask.
        /// </summary>
        private string strPwdcar;
        private string strFormat;

        /// <summary>
        /// string value of parameter to modify
        /// </summary>
        private string _strValue;

        /// <summary>
        /// Parameter node; the code reads "label", "info" and "value_current" under it.
        /// </summary>
        private readonly XmlNode _nodeParam;

        /// <summary>
        /// Data-type node; the code reads "type", "option1", "casing", "like", "format", "min",
        /// "max" and "option" under it.
        /// </summary>
        private readonly XmlNode _nodeDataType;

        /// <summary>
        /// A PasswordChar of '\0' means the textbox does not mask its text.
        /// </summary>
        private const char NO_PASSWORD_CHAR = '\0';

        /// <summary>
        /// Mask saved while the view button is held down, so that it can be put back on release.
        /// </summary>
        private char passwordChar;

        #endregion


        #region "P U B L I C  p r o p e r t y"

        /// <summary>
        /// return the value of the parameter
        /// </summary>
        public string StrValue
        {
            // Returns the value stored by ValidateInput or BtOk_Click, with surrounding whitespace
            // trimmed; callers read it after the dialog closes.
            get { return _strValue.Trim(); }
        }

        #endregion

        #region constructor/destructor
        /// <summary>
        /// constructor
        /// </summary>
        public EditValueForm()
        {
            // Builds every control first, so the parameterised constructors, which chain to this
            // one, can set up controls that already exist.
            InitializeComponent();
        }


        /// <summary>
        /// Window heights used when the syntax panel is collapsed and expanded;
        /// ExpandInputExplanation switches between them.
        /// </summary>
        private readonly int FormMinHeight = 240;
        private readonly int FormMaxHeight = 370;
        /// <summary>
        /// constructor
        /// </summary>
        public EditValueForm( XmlNode xmlNodeParam, XmlNode xmlNodeDataType, string pstrId, Config config) : this(xmlNodeParam, xmlNodeDataType, pstrId, null, config)
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        public EditValueForm(XmlNode xmlNodeParam, XmlNode xmlNodeDataType, string pstrId, string iconFileName, Config config) : this()
        {
            // Runs after InitializeComponent through the this() chain, so every designer control
            // is already built.
            _parameterId = pstrId;
            _cfgConfig = config;
            _traceHelper = _cfgConfig.MODULETRACE;
            _txtHelper = ResourceHelper.GetText(_cfgConfig);

            _nodeParam = xmlNodeParam;
            _nodeDataType = xmlNodeDataType;

            // The form icon and the fallback header icon are loaded by file name through
            // ResourceHelper and cast to Icon.
            Icon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "sageenterprise.ico", _cfgConfig);

            panelBackground.BackColor = ConfigCST.ThemeBGColor;
            description.BackColor = ConfigCST.ThemeBGColor;
            // A null or empty icon name selects the default header image; any other name is loaded
            // as given.
            if (string.IsNullOrEmpty(iconFileName))
            {
                icone.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "importfld32.ico", _cfgConfig)).ToBitmap();
            }
            else
            {
                icone.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, iconFileName, _cfgConfig)).ToBitmap();
            }
            icone.BackColor = Color.Transparent;

            // The title bar shows the localised caption followed by the identifier in single
            // quotes.
            Text = _txtHelper.GetText("titEditParam") + " '" + pstrId + "'";
            title.BackColor = Color.Transparent;

            pictureBox1.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "info32.ico", _cfgConfig)).ToBitmap();
	
            showSyntaxCheckBox.Text = _txtHelper.GetText("tipSaisieSyntax");
            btnBrowse.Text = _txtHelper.GetText("btnBrowse");
            // Wired to Click, so ExpandInputExplanation reads the checkbox's current Checked state
            // each time the user toggles it.
            showSyntaxCheckBox.Click += new EventHandler(ShowSyntaxCheckBox_CheckedChanged);

            //could be changed by 'ExpandInputExplanation' function depending on 'syntaxCheckBox' value
            Height = FormMinHeight;

            // All three input controls share the same location at the top of the form, so they
            // start hidden and InitInput shows only the one that matches the type.
            comboBox1.Visible = false;
            tbValeur.Visible = false;
            btnBrowse.Visible = false;
            comboBox2.Visible = false;

            // AdxSolution can only be set after the constructor returns, and the textbox is still
            // empty, so this yields false. TbValeur_TextChanged recomputes it later.
            btTestConnection.Visible = TestConnectionBtVisible();

            btOk.Text = _txtHelper.GetText("btnOk");
            btCancel.Text = _txtHelper.GetText("btnCancel");
            btViewPassword.Text = _txtHelper.GetText("btnView");
            
            // Both language fields read the same configuration value; only _strLangDef is changed
            // by the fallback below.
            _strLangModule = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower();
            _strLangDef = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower();
          
            // Fallback order for the label: module language, then "eng", then "fra", then a
            // "label" node without a language. If only "fra" is missing as well, _strLangDef stays
            // "fra", and the info lookup uses that.
            var choiceLabel = "./label/" + _strLangDef;
            if (_nodeParam.SelectSingleNode(choiceLabel) == null)
            {
                _strLangDef = "eng";
                choiceLabel = "./label/" + _strLangDef;

                if (_nodeParam.SelectSingleNode(choiceLabel) == null)
                {
                    _strLangDef = "fra";
                    choiceLabel = "./label/" + _strLangDef;
                }

                // Checks whichever label path was chosen last, so a label found in "eng" keeps the
                // "eng" path.
                if (_nodeParam.SelectSingleNode(choiceLabel) == null)
                {
                    choiceLabel = "./label";
                }
            }

            // The null-conditional operators leave the title and the description empty when a node
            // is missing.
            title.Text = _nodeParam.SelectSingleNode(choiceLabel)?.InnerText?.Trim();
            description.Text = _nodeParam.SelectSingleNode("./info/" + _strLangDef)?.InnerText?.Trim();

            // InitInput is deferred to Load, so properties set on the form after construction,
            // such as AdxSolution, are in place when it sets the textbox text and so fires
            // TextChanged.
            Load += new EventHandler(FrmSaisir_Load);
            btnBrowse.Click += new EventHandler(BtnBrowse_click);

            // Filters and recases keys as they are typed in the textbox; ValidateInput checks the
            // whole text later.
            tbValeur.KeyPress += new KeyPressEventHandler(TbValeur_Keypress);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the designer container; the base class then disposes
            // the form and its controls.
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private System.Windows.Forms.Label lbUserMesg;
        private System.Windows.Forms.Button btViewPassword;
        private System.Windows.Forms.Button btTestConnection;
        private System.Windows.Forms.Label labelOKMesg;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelType;
        /// <summary>
        /// Editable list used for type "ME", so a typed value outside the options is allowed.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label labelRegexDescription;
        private System.Windows.Forms.Label labelTypeDesc;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox showSyntaxCheckBox;
        private System.Windows.Forms.Button btnBrowse;
        /// <summary>
        /// DropDownList used for type "M", so only one of the listed options can be chosen.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox2;
        /// <summary>
        /// Free-text input used for types "A", "L", "DP" and "LP".
        /// </summary>
        private System.Windows.Forms.TextBox tbValeur;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.RichTextBox description;
        private System.Windows.Forms.Label title;
        private System.Windows.Forms.PictureBox icone;
        private System.Windows.Forms.Panel panelBackground;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.title = new System.Windows.Forms.Label();
            this.description = new System.Windows.Forms.RichTextBox();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.panelBackground = new System.Windows.Forms.Panel();
            this.icone = new System.Windows.Forms.PictureBox();
            this.tbValeur = new System.Windows.Forms.TextBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.showSyntaxCheckBox = new System.Windows.Forms.CheckBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.labelTypeDesc = new System.Windows.Forms.Label();
            this.labelRegexDescription = new System.Windows.Forms.Label();
            this.panelType = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbUserMesg = new System.Windows.Forms.Label();
            this.btViewPassword = new System.Windows.Forms.Button();
            this.btTestConnection = new System.Windows.Forms.Button();
            this.labelOKMesg = new System.Windows.Forms.Label();
            this.panelBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icone)).BeginInit();
            this.panelType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // title
            // 
            this.title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.title.BackColor = System.Drawing.Color.Transparent;
            this.title.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.title.ForeColor = System.Drawing.Color.White;
            this.title.Location = new System.Drawing.Point(64, 12);
            this.title.Name = "title";
            this.title.Size = new System.Drawing.Size(576, 20);
            this.title.TabIndex = 2;
            this.title.Text = "label1";
            // 
            // description
            // 
            this.description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.description.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.description.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.description.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.description.ForeColor = System.Drawing.Color.White;
            this.description.Location = new System.Drawing.Point(62, 32);
            this.description.Name = "description";
            this.description.ReadOnly = true;
            this.description.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.description.Size = new System.Drawing.Size(578, 66);
            this.description.TabIndex = 3;
            this.description.Text = "labelDescription";
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btCancel.Location = new System.Drawing.Point(560, 134);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(80, 24);
            this.btCancel.TabIndex = 4;
            this.btCancel.Text = "Cancel";
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btOk.Location = new System.Drawing.Point(474, 134);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(80, 24);
            this.btOk.TabIndex = 3;
            this.btOk.Text = "OK";
            this.btOk.Click += new System.EventHandler(this.BtOk_Click);
            // 
            // panelBackground
            // 
            this.panelBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBackground.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.panelBackground.Controls.Add(this.description);
            this.panelBackground.Controls.Add(this.title);
            this.panelBackground.Controls.Add(this.icone);
            this.panelBackground.Location = new System.Drawing.Point(0, 0);
            this.panelBackground.Name = "panelBackground";
            this.panelBackground.Size = new System.Drawing.Size(644, 100);
            this.panelBackground.TabIndex = 0;
            // 
            // icone
            // 
            this.icone.BackColor = System.Drawing.Color.Transparent;
            this.icone.Location = new System.Drawing.Point(16, 16);
            this.icone.Name = "icone";
            this.icone.Size = new System.Drawing.Size(32, 32);
            this.icone.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.icone.TabIndex = 1;
            this.icone.TabStop = false;
            // 
            // tbValeur
            // 
            this.tbValeur.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbValeur.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbValeur.Location = new System.Drawing.Point(7, 102);
            this.tbValeur.Name = "tbValeur";
            this.tbValeur.Size = new System.Drawing.Size(625, 26);
            this.tbValeur.TabIndex = 0;
            this.tbValeur.TextChanged += new System.EventHandler(this.TbValeur_TextChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox1.Location = new System.Drawing.Point(7, 102);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(628, 28);
            this.comboBox1.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowse.Location = new System.Drawing.Point(537, 102);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(100, 21);
            this.btnBrowse.TabIndex = 19;
            this.btnBrowse.Text = "Browse";
            // 
            // showSyntaxCheckBox
            // 
            this.showSyntaxCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.showSyntaxCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.showSyntaxCheckBox.Location = new System.Drawing.Point(6, 134);
            this.showSyntaxCheckBox.Name = "showSyntaxCheckBox";
            this.showSyntaxCheckBox.Size = new System.Drawing.Size(241, 21);
            this.showSyntaxCheckBox.TabIndex = 2;
            this.showSyntaxCheckBox.Text = "Show syntax";
            // 
            // comboBox2
            // 
            this.comboBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox2.Location = new System.Drawing.Point(7, 102);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(625, 28);
            this.comboBox2.TabIndex = 24;
            // 
            // labelTypeDesc
            // 
            this.labelTypeDesc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelTypeDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTypeDesc.Location = new System.Drawing.Point(61, 7);
            this.labelTypeDesc.Name = "labelTypeDesc";
            this.labelTypeDesc.Size = new System.Drawing.Size(155, 78);
            this.labelTypeDesc.TabIndex = 22;
            this.labelTypeDesc.Text = "labelTypeDesc";
            // 
            // labelRegexDescription
            // 
            this.labelRegexDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRegexDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelRegexDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRegexDescription.Location = new System.Drawing.Point(224, 7);
            this.labelRegexDescription.Name = "labelRegexDescription";
            this.labelRegexDescription.Size = new System.Drawing.Size(420, 78);
            this.labelRegexDescription.TabIndex = 23;
            this.labelRegexDescription.Text = "label2";
            // 
            // panelType
            // 
            this.panelType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelType.Controls.Add(this.labelRegexDescription);
            this.panelType.Controls.Add(this.pictureBox1);
            this.panelType.Controls.Add(this.labelTypeDesc);
            this.panelType.Location = new System.Drawing.Point(0, 205);
            this.panelType.Name = "panelType";
            this.panelType.Size = new System.Drawing.Size(644, 121);
            this.panelType.TabIndex = 5;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(16, 16);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 21;
            this.pictureBox1.TabStop = false;
            // 
            // lbUserMesg
            // 
            this.lbUserMesg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbUserMesg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbUserMesg.ForeColor = System.Drawing.Color.Red;
            this.lbUserMesg.Location = new System.Drawing.Point(4, 162);
            this.lbUserMesg.Name = "lbUserMesg";
            this.lbUserMesg.Size = new System.Drawing.Size(571, 40);
            this.lbUserMesg.TabIndex = 24;
            this.lbUserMesg.Text = "User mesg";
            // 
            // btViewPassword
            // 
            this.btViewPassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btViewPassword.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btViewPassword.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btViewPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btViewPassword.Image = global::BeldeLix.Console.CommonControls.Properties.Resources.icon_eye;
            this.btViewPassword.Location = new System.Drawing.Point(573, 101);
            this.btViewPassword.Name = "btViewPassword";
            this.btViewPassword.Size = new System.Drawing.Size(60, 23);
            this.btViewPassword.TabIndex = 27;
            this.btViewPassword.Text = "View";
            this.btViewPassword.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btViewPassword.UseVisualStyleBackColor = true;
            this.btViewPassword.Visible = false;
            this.btViewPassword.MouseDown += BtViewPassword_MouseDown;
            this.btViewPassword.MouseUp += BtViewPassword_MouseUp;
            // 
            // btTestConnection
            // 
            this.btTestConnection.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btTestConnection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btTestConnection.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btTestConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btTestConnection.Image = global::BeldeLix.Console.CommonControls.Properties.Resources.icon_eye;
            this.btTestConnection.Location = new System.Drawing.Point(314, 134);
            this.btTestConnection.Name = "btTestConnection";
            this.btTestConnection.Size = new System.Drawing.Size(115, 24);
            this.btTestConnection.TabIndex = 28;
            this.btTestConnection.Text = "Test connection";
            this.btTestConnection.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btTestConnection.UseVisualStyleBackColor = true;
            this.btTestConnection.Visible = false;
            this.btTestConnection.Click += new System.EventHandler(this.BtTestConnection_Click);
            // 
            // labelOKMesg
            // 
            this.labelOKMesg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelOKMesg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOKMesg.ForeColor = System.Drawing.Color.Green;
            this.labelOKMesg.Location = new System.Drawing.Point(131, 138);
            this.labelOKMesg.Name = "labelOKMesg";
            this.labelOKMesg.Size = new System.Drawing.Size(116, 21);
            this.labelOKMesg.TabIndex = 29;
            this.labelOKMesg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // EditValueForm
            // 
            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(644, 331);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.labelOKMesg);
            this.Controls.Add(this.btTestConnection);
            this.Controls.Add(this.btViewPassword);
            this.Controls.Add(this.lbUserMesg);
            this.Controls.Add(this.panelType);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.showSyntaxCheckBox);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.tbValeur);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.panelBackground);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_Saisie";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Frm_ImpFold";
            this.panelBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.icone)).EndInit();
            this.panelType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region C O N T R O L  e v e n t  H A N D L E R ----------------------
        /// <summary>
        /// Once ValidateInput succeeds it has already set DialogResult, but the rest of this
        /// handler still runs. The value is then taken again from the control that fits the type,
        /// so the list types replace the hidden textbox text that ValidateInput stored.
        /// </summary>
        public void BtOk_Click(object sender, EventArgs e)
        {
            if (ValidateInput())
            {
                // TYPE FORM
                if (strType == "L")
                {
                    _strValue = tbValeur.Text;
                }
                else
                {
                    // TYPE FORM
                    if (strType == "A" || strType == "DP" || strType == "LP")
                    {
                        _strValue = tbValeur.Text;
                    }
                    // TYPE EDIT
                    else
                    {
                        // For "ME" a chosen option gives its value; otherwise the typed text is
                        // used, trimmed.
                        if (strType == "ME")
                        {
                            OptionItem option = (OptionItem)(comboBox1.SelectedItem);
                            if (option != null)
                            {
                                _strValue = option.StrValue;
                            }
                            else
                            {
                                _strValue = comboBox1.Text.Trim();
                            }
                        }
                        else if (strType == "M")
                        {
                            // For "M" the value of the selected option is used; with no selection
                            // the value becomes null.
                            OptionItem option = (OptionItem)(comboBox2.SelectedItem);
                            if (option != null)
                            {
                                _strValue = option.StrValue;
                            }
                            else
                            {
                                _strValue = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enter runs ValidateInput and swallows the key. Codes 3, 8 and 22 (Ctrl+C, Backspace and
        /// Ctrl+V) always pass unfiltered, so pasted text reaches only the whole-text checks.
        /// </summary>
        public void TbValeur_Keypress(object sender, KeyPressEventArgs e)
        {
            int keyChar = e.KeyChar;

            // number Enter
            if (keyChar == 13)
            {
                ValidateInput();
                e.Handled = true;
            }
            else
            {
                if (keyChar != 3 && keyChar != 8 && keyChar != 22)
                {
                    //code integer only
                    if (strType == "L")
                    {
                        // Only the characters '0' to '9' (codes 48 to 57) get through for type
                        // "L".
                        if (keyChar < 48 || keyChar > 57)
                        {
                            e.Handled = true;
                        }
                    }
                    //accept string only
                    else
                    {
                        //code integer or string
                        if (strType == "A" || strType == "DP" || strType == "LP")
                        {
                            // With "upper", a lowercase letter is turned into uppercase and skips
                            // the pattern check. Uppercase letters and non-letters are checked
                            // silently, without a message to the user.
                            if (strCasing == "upper")
                            {
                                if (Char.IsLetter(e.KeyChar) && !Char.IsUpper(e.KeyChar))
                                {
                                    e.KeyChar = Char.ToUpper(e.KeyChar);
                                }
                                else
                                {
                                    if (strLikeCar != null)
                                    {
                                        if (DoesItMatchRegexValue(Convert.ToString(e.KeyChar)) == false)
                                        {
                                            e.Handled = true;
                                        }
                                    }
                                }
                            }
                            else if (strCasing == "lower")
                            {
                                // With "lower", an uppercase letter is turned into lowercase;
                                // every other key goes through CheckRegEx, which can show a
                                // message.
                                if (Char.IsLetter(e.KeyChar) && !Char.IsLower(e.KeyChar))
                                {
                                    e.KeyChar = Char.ToLower(e.KeyChar);
                                }
                                else
                                {
                                    CheckRegEx(e);
                                }
                            }
                            else
                            {
                                // Any other casing value, including null or a differently
                                // capitalised one, checks every key through CheckRegEx.
                                CheckRegEx(e);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Blocks a key that fails the allowed pattern and shows the localised message formatted
        /// with that key. The message key itself is shown when no text is found, and the message is
        /// cleared after an accepted key.
        /// </summary>
        private void CheckRegEx(KeyPressEventArgs e)
        {
            if (strLikeCar != null)
            {
                if (DoesItMatchRegexValue(Convert.ToString(e.KeyChar)))
                {
                    SetUserMessage("");
                }
                else
                {
                    e.Handled = true;
                    var txt = _txtHelper.GetText("notAllowedCar");
                    SetUserMessage(string.IsNullOrEmpty(txt) ? "notAllowedCar" : string.Format(txt, e.KeyChar));
                }
            }
        }

        /// <summary>
        /// Counts non-overlapping matches of the rewritten pattern and requires exactly one per
        /// character. With the pattern "[A-Z]" and the text "AB1", there are 2 matches for 3
        /// characters, so the text is rejected.
        /// </summary>
        private bool DoesItMatchRegexValue(string strToCheck)
        {
            int nbRegExMatches = (Regex.Matches(strToCheck, EscapingChar(strLikeCar))).Count;
            return nbRegExMatches == strToCheck.Length;
        }

        private string EscapingChar(string regEx)
        {
            // A pattern that already contains an escaped slash or hyphen is used as it stands. Any
            // other pattern has its dots, backslashes and slashes rewritten in that order, and its
            // commas removed, before it is used as a regular expression.
            if (regEx.Contains(@"\/") || regEx.Contains(@"\-"))
            {
                return regEx;
            }
            return regEx.Replace(".", @"\.").Replace(@"\", @"\\").Replace("/", @"\/").Replace(@",", "");
        }

        private void SetUserMessage(string message)
        {
            // Labels treat '&' as a mnemonic marker, so it is doubled to show a literal ampersand.
            // Refresh repaints at once, even while the handler is still running.
            lbUserMesg.Text = message?.Replace("&", "&&");
            lbUserMesg.Refresh();
        }

        /// <summary>
        /// Opens a folder picker rooted at My Computer; only an OK result copies the chosen path
        /// into the textbox.
        /// </summary>
        public void BtnBrowse_click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowerDialog = new FolderBrowserDialog();
            try
            {
                folderBrowerDialog.RootFolder = Environment.SpecialFolder.MyComputer;
                folderBrowerDialog.ShowNewFolderButton = true;
                if (folderBrowerDialog.ShowDialog() == DialogResult.OK)
                {
                    tbValeur.Text = folderBrowerDialog.SelectedPath;
                }
            }
            finally
            {
                // The dialog is disposed in finally, so it is released even if ShowDialog throws.
                folderBrowerDialog.Dispose();
            }
        }
        #endregion


        /// <summary>
        /// Key filter for the editable list. Enter runs ValidateInput without marking the key
        /// handled. Other keys, except the copy, backspace and paste codes, must match the "like"
        /// pattern rewritten as in EscapingChar, but with no early return.
        /// </summary>
        public void ComboBox1_Keypress(object sender, KeyPressEventArgs e)
        {
            int keyChar = e.KeyChar;

            // number Enter
            if (keyChar == 13)
            {
                ValidateInput();
            }
            else
            {
                if (keyChar != 3 && keyChar != 8 && keyChar != 22)
                {
                    if (strLikeCar != null)
                    {
                        // IsMatch accepts the key when the single character matches anywhere in
                        // the pattern, unlike the count rule used for the textbox.
                        if (!Regex.IsMatch(Convert.ToString(e.KeyChar), strLikeCar.Replace(".", @"\.").Replace(@"\", @"\\").Replace("/", @"\/").Replace(",", "")))
                        {
                            e.Handled = true;
                        }
                    }
                }
            }
        }
        private void FrmSaisir_Load(object sender, EventArgs e)
        {
            // The type-specific setup runs only when the form loads, after the constructor and
            // after the caller has set any properties.
            InitInput();
        }

        /// <summary>
        /// Handles <see cref="CheckBox.CheckedChanged"/> event for <see cref="showSyntaxCheckBox"/>
        /// </summary>
        private void ShowSyntaxCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ExpandInputExplanation();
        }

        /// <summary>
        /// Expands or collapses input explanation section, depending on <see cref="showSyntaxCheckBox"/> state
        /// </summary>
        private void ExpandInputExplanation()
        {
            // Layout is suspended so that the height change and the panel visibility are applied
            // in one pass.
            SuspendLayout();
            if (showSyntaxCheckBox.Checked)
            {
                // Expanded, the form is 370 high and the syntax panel is visible; collapsed, it is
                // 240 high and the panel is hidden.
                Height = FormMaxHeight;
                panelType.Visible = true;
            }
            else
            {
                Height = FormMinHeight;
                panelType.Visible = false;
            }

            ResumeLayout(true);
        }

        /// <summary>
        /// load the control with the ini init type
        /// </summary>
        public void InitInput()
        {
            lbUserMesg.Text = string.Empty;
            
            // Both values are null when their nodes are missing; a null type matches no case, so
            // no input control is shown.
            strType = _nodeDataType.SelectSingleNode("type")?.InnerText;
            option1 = _nodeDataType.SelectSingleNode("option1")?.InnerText;
            switch (strType)
            {
                #region TYPE "A"
                case "A":
                    strCasing = _nodeDataType.SelectSingleNode("casing")?.InnerText;
                    // Case-insensitive compare: "Upper" and "UPPER" both set the textbox to
                    // uppercase all typed text.
                    if (string.Compare(strCasing, "lower", true) == 0)
                    {
                        tbValeur.CharacterCasing = CharacterCasing.Lower;
                    }
                    else if (string.Compare(strCasing, "upper", true) == 0)
                    {
                        tbValeur.CharacterCasing = CharacterCasing.Upper;
                    }
                    else
                    {
                        tbValeur.CharacterCasing = CharacterCasing.Normal;
                    }

                    strLikeCar = _nodeDataType.SelectSingleNode("like")?.InnerText;
                    strFormat = _nodeDataType.SelectSingleNode("format")?.InnerText;
                    // The format is expected as one character, a prefix, a colon, then a length
                    // and one closing character. For a format such as "(*:20)" this gives a
                    // password char of '*' and a MaxLength of 20. A missing or colon-less format
                    // leaves the default MaxLength.
                    string[] formatTab = null;
                    try
                    {
                        formatTab = strFormat.Split(':');
                        strMaxLength = formatTab[1].Substring(0, formatTab[1].Length - 1);
                        tbValeur.MaxLength = int.Parse(strMaxLength);
                    }
                    catch
                    {
                    }
                    try
                    {
                        // The format is parsed again in its own try so that a bad length cannot
                        // stop the mask from being set. Substring(1) drops the first character, so
                        // "(:20)" gives length 20 and no mask, while "(#x:8)" masks with '#'.
                        formatTab = strFormat.Split(':');
                        if (formatTab.Length > 0)
                        {
                            strPwdcar = formatTab[0].Substring(1);
                        }

                        if (!string.IsNullOrEmpty(strPwdcar))
                        {
                            tbValeur.PasswordChar = strPwdcar[0];
                        }

                    }
                    catch
                    {
                    }
                    
                    // Evaluated before the text is set; setting the text fires TextChanged, which
                    // evaluates both buttons again.
                    btViewPassword.Visible = PasswordViewBtVisible();
                    
                    tbValeur.Visible = true;
                    // A missing value_current node makes this cast and InnerText call throw.
                    tbValeur.Text = ((XmlNode)_nodeParam.SelectSingleNode("./value_current")).InnerText;
                    // Stored values with the "CRYPT:" prefix are decrypted only when the field is
                    // masked, so the user edits and sees (through the view button) the plain text.
                    if (tbValeur.Text.StartsWith("CRYPT:") && tbValeur.PasswordChar > '\0')
                    {
                        tbValeur.Text = AdxServer.DecryptPasswd(tbValeur.Text);
                    }
                    tbValeur.Focus();
                    // The whole current value is selected, so the first keystroke replaces it.
                    tbValeur.Select(0, tbValeur.Text.Length);
                    tbValeur.Focus();
                    break;
                #endregion

                #region TYPE "L"
                case "L":
                    // Min and max stay strings here; ValidateInput parses them when OK or Enter is
                    // used.
                    strMax = _nodeDataType.SelectSingleNode("max")?.InnerText;
                    strMin = _nodeDataType.SelectSingleNode("min")?.InnerText;
                    tbValeur.Visible = true;
                    tbValeur.Text = ((XmlNode)_nodeParam.SelectSingleNode("./value_current")).InnerText;
                    tbValeur.Focus();
                    tbValeur.Select(0, tbValeur.Text.Length);
                    break;
                #endregion

                #region TYPE "M"
                case "M":
                    comboBox2.Visible = true;
                    comboBox2.Focus();

                    // Options may be nested one level ("option/option") or listed directly; the
                    // nested form is tried first.
                    XmlNodeList opts = _nodeDataType.SelectNodes("./option/option");
                    if (opts.Count == 0)
                    {
                        opts = _nodeDataType.SelectNodes("./option");
                    }
                    if (opts.Count == 0)
                    {
                        // With no options there is nothing to choose, so OK is disabled.
                        btOk.Enabled = false;
                    }
                    foreach (XmlNode n in opts)
                    {
                        // The value attribute may be absent, giving a null value. The shown text
                        // comes from the first language found: module, then _strLangDef, then
                        // "eng", then "fra", else an empty string.
                        string optionValue = n.Attributes["value"]?.InnerText;
                        string optionText = "";
                        if (n.SelectSingleNode("./" + _strLangModule) != null)
                        {
                            optionText = n.SelectSingleNode("./" + _strLangModule).InnerText;
                        }
                        else if (n.SelectSingleNode("./" + _strLangDef) != null)
                        {
                            optionText = n.SelectSingleNode("./" + _strLangDef).InnerText;
                        }
                        else if (n.SelectSingleNode("./" + "eng") != null)
                        {
                            optionText = n.SelectSingleNode("./" + "eng").InnerText;
                        }
                        else if (n.SelectSingleNode("./" + "fra") != null)
                        {
                            optionText = n.SelectSingleNode("./" + "fra").InnerText;
                        }
                        OptionItem option = new OptionItem(optionText, optionValue);
                        comboBox2.Items.Add(option);
                        // The first option is always selected, then replaced by the first one
                        // whose value equals the trimmed current value. With options a, b, c and a
                        // current value "b", a is selected, then b, and c is skipped because a
                        // selection already exists.
                        if (_nodeParam.SelectSingleNode("./value_current").InnerText.Trim() == optionValue || (comboBox2.SelectedItem == null))
                        {
                            comboBox2.SelectedItem = option;
                        }
                    }
                    break;
                #endregion

                #region TYPE "ME"
                case "ME":
                    strCasing = _nodeDataType.SelectSingleNode("casing")?.InnerText;
                    strLikeCar = _nodeDataType.SelectSingleNode("like")?.InnerText;
                    try
                    {
                        // Only a non-empty format is parsed here, giving comboBox1 a length limit
                        // taken from the text between the colon and the last character.
                        strFormat = _nodeDataType.SelectSingleNode("format")?.InnerText;
                        if (!string.IsNullOrEmpty(strFormat))
                        {
                            string[] tab = strFormat.Split(':');
                            strMaxLength = tab[1].Substring(0, tab[1].Length - 1);
                            comboBox1.MaxLength = int.Parse(strMaxLength);
                        }
                    }
                    catch
                    {
                    }
                    
                    comboBox1.Visible = true;
                    comboBox1.Focus();

                    // Unlike type "M", only direct "option" children are read, and no option is
                    // selected; the current value is typed into the list below instead.
                    foreach (XmlNode n in _nodeDataType.SelectNodes("./option"))
                    {
                        string optionValue = n.Attributes["value"]?.InnerText;
                        string optionText = "";
                        if (n.SelectSingleNode("./" + _strLangModule) != null)
                        {
                            optionText = n.SelectSingleNode("./" + _strLangModule)?.InnerText;
                        }
                        else if (n.SelectSingleNode("./" + _strLangDef) != null)
                        {
                            optionText = n.SelectSingleNode("./" + _strLangDef)?.InnerText;
                        }
                        else if (n.SelectSingleNode("./" + "eng") != null)
                        {
                            optionText = n.SelectSingleNode("./" + "eng")?.InnerText;
                        }
                        else if (n.SelectSingleNode("./" + "fra") != null)
                        {
                            optionText = n.SelectSingleNode("./" + "fra")?.InnerText;
                        }
                        comboBox1.Items.Add(new OptionItem(optionText, optionValue));
                    }

                    // An empty current value leaves the edit part blank; otherwise the value is
                    // put in and fully selected, so typing replaces it.
                    string currValue = _nodeParam.SelectSingleNode("./value_current")?.InnerText.Trim();
                    if (currValue != "")
                    {
                        comboBox1.SelectedText = currValue;
                        comboBox1.Select(0, currValue.Length);
                    }
                    break;
                #endregion

                #region TYPE DP - FOLDER
                // Folder path typed freely into the textbox; the casing and pattern read here
                // drive TbValeur_Keypress.
                case "DP":
                    strCasing = _nodeDataType.SelectSingleNode("casing")?.InnerText;

                    strLikeCar = _nodeDataType.SelectSingleNode("like")?.InnerText;
                    try
                    {
                        strFormat = _nodeDataType.SelectSingleNode("format").InnerText;
                        formatTab = strFormat.Split(':');
                        strMaxLength = formatTab[1].Substring(0, formatTab[1].Length - 1);
                        comboBox1.MaxLength = int.Parse(strMaxLength);
                    }
                    catch
                    {
                    }

                    tbValeur.Visible = true;
                    tbValeur.Focus();
                    tbValeur.Text = ((XmlNode)_nodeParam.SelectSingleNode("./value_current")).InnerText;
                    tbValeur.Select(0, tbValeur.Text.Length);
                    tbValeur.Focus();
                    break;
                #endregion

                #region TYPE LP - FOLDER
                case "LP":
                    strCasing = _nodeDataType.SelectSingleNode("casing")?.InnerText;

                    strLikeCar = _nodeDataType.SelectSingleNode("like")?.InnerText;
                    try
                    {
                        strFormat = _nodeDataType.SelectSingleNode("format").InnerText;
                        formatTab = strFormat.Split(':');
                        strMaxLength = formatTab[1].Substring(0, formatTab[1].Length - 1);
                        comboBox1.MaxLength = int.Parse(strMaxLength);
                    }
                    catch
                    {
                    }

                    tbValeur.Visible = true;
                    tbValeur.Focus();
                    // The textbox is narrowed to make room for the browse button. With the
                    // designer sizes, 625 shrinks by 100 - 40 = 60, to 565.
                    tbValeur.Width -= (btnBrowse.Size.Width - 40);
                    tbValeur.Text = ((XmlNode)_nodeParam.SelectSingleNode("./value_current")).InnerText;
                    tbValeur.Select(0, tbValeur.Text.Length);
                    btnBrowse.Visible = true;
                    break;
                #endregion
                default:
                    break;
            }
            

            #region J'affiche la description du type

            // Two help texts are built: type and limits for labelTypeDesc, and pattern, casing and
            // masking for labelRegexDescription. Each line starts with a dot; lines are added only
            // for values that were read.
            string txtflags = "";
            string txtregex = "";

            txtflags = txtflags + "." + _txtHelper.GetText("tipType") + " " + strType + "\n\r";
            if (strMaxLength != null)
            {
                txtflags = txtflags + "." + _txtHelper.GetText("tipCarMax") + " " + strMaxLength + "\n\r";
            }
            if (strMin != null)
            {
                txtflags = txtflags + "." + _txtHelper.GetText("tipMin") + " " + strMin + "\n\r";
            }

            if (strMax != null)
            {
                txtflags = txtflags + "." + _txtHelper.GetText("tipMax") + " " + strMax + "\n\r";
            }

            if (strLikeCar != null)
            {
                // The pattern is shown in a label, so '&' is doubled to stay visible.
                txtregex = txtregex + "." + _txtHelper.GetText("tipAllowedCar") + " " + strLikeCar.Replace("&", "&&") + "\r\n";
            }

            if (strCasing != null)
            {
                txtregex = txtregex + "." + _txtHelper.GetText("tipCasse") + " " + strCasing + "\r\n";
            }

            // Masking is reported as yes whenever the format gave any mask characters, whatever
            // the type.
            if (!string.IsNullOrEmpty(strPwdcar))
            {
                txtregex = txtregex + "." + _txtHelper.GetText("tipCryptage") + " " + _txtHelper.GetText("motYes") + "\r\n";
            }
            else
            {
                txtregex = txtregex + "." + _txtHelper.GetText("tipCryptage") + " " + _txtHelper.GetText("motNo") + "\r\n";
            }

            labelTypeDesc.Text = txtflags;
            labelRegexDescription.Text = txtregex;

            // The tooltip on the syntax checkbox repeats both help texts; the ToolTip is disposed
            // only when SetToolTip throws.
            ToolTip tip = new ToolTip();
                        
            try
            {
                tip.SetToolTip(showSyntaxCheckBox, txtflags + txtregex);
            }
            catch
            {
                tip.Dispose();
            }
            
            #endregion
        }

        /// <summary>
        /// return true if input is correct (analyse the XSD information)
        /// </summary>
        /// <returns></returns>
        public bool ValidateInput()
        {
            // For "L", an empty text is accepted with DialogResult OK and no stored value.
            // Otherwise, when a bound exists, the text must parse as an int within the bounds:
            // with min "1" and max "10", "12" fails because 10 < 12. Without bounds any text is
            // stored.
            if (strType == "L")
            {
                if (!string.IsNullOrEmpty(tbValeur.Text))
                {
                    // With a min or max, a value above int.MaxValue or a pasted non-digit is
                    // rejected here, since the Ctrl+V paste key is let through.
                    int intValue = 0;
                    if ((strMin != null || strMax != null) && !int.TryParse(tbValeur.Text, out intValue))
                    {
                        return false;
                    }
                    if (strMin != null)
                    {
                        // Only digits 0-9 get past the key filter, so a typed minus sign cannot
                        // reach this point.
                        if (int.Parse(strMin) > intValue)
                        {
                            return false;
                        }
                    }

                    if (strMax != null)
                    {
                        if (int.Parse(strMax) < intValue)
                        {
                            return false;
                        }
                    }
                    _strValue = tbValeur.Text;
                    // Setting DialogResult on a form shown modally closes it once the current
                    // event has been handled.
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    DialogResult = DialogResult.OK;
                }
            }
            else
            {
                if (strType == "A")
                {
                    // For "A", the whole text must match the pattern one character at a time; a
                    // failure shows the message formatted with the pattern, and the dialog stays
                    // open.
                    if (strLikeCar != null)
                    {
                        if (!DoesItMatchRegexValue(tbValeur.Text))
                        {
                            var txt = _txtHelper.GetText("notAllowedCar");
                            SetUserMessage(string.IsNullOrEmpty(txt) ? "notAllowedCar" : string.Format(txt, strLikeCar));
                            return false;
                        }
                    }

                    // The complexity rule only applies to masked text. A failing password can
                    // still be kept if the user answers OK to the warning; Cancel keeps the dialog
                    // open.
                    if (!string.IsNullOrEmpty(option1) && option1.Equals("StrongPassword"))
                    {
                        if (tbValeur.PasswordChar != '\0')
                        {
                            if (!RespectComplexityRequirements(tbValeur.Text))
                            {
                                if (MessageBox.Show(_txtHelper.GetText("wngPasswordRespectComplexityRequirements"), "Complexity requirements", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                                {
                                    return false;
                                }
                            }
                        }
                    }

                    _strValue = tbValeur.Text;
                    DialogResult = DialogResult.OK;


                }
                else
                {
                    // "DP", "LP" and the list types store the textbox text here; for the list
                    // types, BtOk_Click then replaces it with the combo box value.
                    _strValue = tbValeur.Text;
                    DialogResult = DialogResult.OK;
                }
            }

            return true;
        }

        private void BtViewPassword_MouseDown(object sender, MouseEventArgs e)
        {
            // The mask is saved and removed while the button is held down, and MouseUp puts it
            // back.
            passwordChar = tbValeur.PasswordChar;
            tbValeur.PasswordChar = NO_PASSWORD_CHAR;
        }

        private void BtViewPassword_MouseUp(object sender, MouseEventArgs e)
        {
            tbValeur.PasswordChar = passwordChar;
        }

        /// <summary>
        /// True when the pattern matches at least once anywhere in the text.
        /// </summary>
        private bool DoesItMatchRegexValueAtLeast(string strToCheck, string regExpression)
        {
            int nbRegExMatches = Regex.Matches(strToCheck, regExpression).Count;
            return nbRegExMatches > 0;
        }

        /// <summary>
        /// Requires at least 8 characters plus an uppercase letter, a lowercase letter, a digit,
        /// and a character that is not a letter, digit, space, tab or line break. "Abcdef1!"
        /// passes; "abcdefg1!" fails because it has no uppercase letter.
        /// </summary>
        private bool RespectComplexityRequirements(string password)
        {
            bool passwordRespected = true;

            if (password?.Length < 8)
            {
                passwordRespected = false;
            }

            // Each pattern is a lookahead tried at every position, so it matches when the required
            // character appears anywhere in the text.
            var atLeastOneUpperCase = DoesItMatchRegexValueAtLeast(password, @"(?=.*[A-Z])");
            var atLeastOneLowerCase = DoesItMatchRegexValueAtLeast(password, @"(?=.*[a-z])");
            var atLeastOneNumber = DoesItMatchRegexValueAtLeast(password, @"(?=.*\d+.*)");
            var atLeastOneSpecialChar = DoesItMatchRegexValueAtLeast(password, "(?=.*[^a-zA-Z0-9\n\r\t ])");

            if (!atLeastOneUpperCase || !atLeastOneLowerCase || !atLeastOneNumber || !atLeastOneSpecialChar)
            {
                passwordRespected = false;
            }

            return passwordRespected;
        }

        private void TbValeur_TextChanged(object sender, EventArgs e)
        {
            // Both buttons depend on the current text, so they are re-evaluated on each change,
            // including the text InitInput sets.
            btViewPassword.Visible = PasswordViewBtVisible();
            btTestConnection.Visible = TestConnectionBtVisible();
        }

        /// <summary>
        /// Shown only when all of these hold: a solution with a database component is set, the text
        /// is masked and not empty, the parameter is one of four database password identifiers
        /// (compared ignoring case), a SQL tools location is known, a base name is set, and the
        /// database status reads "active".
        /// </summary>
        private bool TestConnectionBtVisible()
        {
            if (AdxSolution == null || AdxSolution.ComponentDatabase == null || tbValeur.PasswordChar == '\0' || string.IsNullOrEmpty(tbValeur.Text))
            {
                return false;
            }

            if (string.IsNullOrEmpty(_parameterId) || (!_parameterId.Equals("database.software.sqlfolderpwd", StringComparison.CurrentCultureIgnoreCase)
                && !_parameterId.Equals("database.software.sqlinternalpwd", StringComparison.CurrentCultureIgnoreCase)
                && !_parameterId.Equals("database.software.orainternalpwd", StringComparison.CurrentCultureIgnoreCase)
                && !_parameterId.Equals("database.software.sqlsystempwd", StringComparison.CurrentCultureIgnoreCase)))
            {
                return false;
            }
            // The database home is the default location. When the runtime version has sqlcmd, it
            // is replaced by the runtime ODBC tools setting, or failing that by the database ODBC
            // tools setting, even if both are empty.
            string sqlcmdPlace = AdxSolution.ComponentDatabase.GetStringValue("database.software.dbhome");
            if (SolutionHelper.HasSqlCmd(AdxSolution.DefaultMainRuntimeComponent?.GetStringValue("component.runtime.version")))
            {
                sqlcmdPlace = AdxSolution.DefaultMainRuntimeComponent?.GetStringValue("runtime.odbc.tools");
                if (string.IsNullOrEmpty(sqlcmdPlace))
                {
                    sqlcmdPlace = AdxSolution.ComponentDatabase?.GetStringValue("database.software.sqlodbctools")?.Trim();
                }
            }
          
            var fglbase = AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlbase");
            var dbActive = AdxSolution.ComponentDatabase.Status.ToString().Equals("active", StringComparison.InvariantCultureIgnoreCase);


            if (string.IsNullOrEmpty(sqlcmdPlace) || string.IsNullOrEmpty(fglbase) || !dbActive)
            {
                return false;
            }

            return true;
        }

        private bool PasswordViewBtVisible()
        {
            // Revealing is offered only for masked, non-empty text that does not start with
            // "CRYPT", so text still stored as ciphertext is never shown.
            return tbValeur.PasswordChar != '\0' && !string.IsNullOrEmpty(tbValeur.Text) && !tbValeur.Text.StartsWith("CRYPT");
        }

        /// <summary>
        /// Set by the caller after construction; while it is null, the test-connection button stays
        /// hidden and its click does nothing.
        /// </summary>
        public IAdxSolution AdxSolution { get; set; }

        private void BtTestConnection_Click(object sender, EventArgs e)
        {
            if (AdxSolution != null)
            {
                var helper = new SolutionHelper(AdxSolution, null, _cfgConfig);
                string user;

                // The login is chosen by an exact, case-sensitive match on the identifier. Any
                // other identifier uses the application type: "GEO" gives "GX", "INN" gives
                // "PAIE", and anything else gives "X3".
                switch (_parameterId)
                {
                    case "database.software.sqlinternalpwd":
                        user = helper.GetSqlServerLogin();
                        break;

                    case "database.software.orainternalpwd":
                        user = helper.GetOracleInternalLogin();
                        break;

                    case "database.software.sqlsystempwd":
                        user = helper.GetOracleSystemLogin();
                        break;

                    case "database.software.sqlfolderpwd":
                    default:
                        user = "X3";
                        switch (AdxSolution.ComponentApplication.Type)
                        {
                            case "GEO":
                                user = "GX";
                                break;
                            case "INN":
                                user = "PAIE";
                                break;
                            default:
                                user = "X3";
                                break;
                        }
                        break;
                }

                // The textbox text goes through DecryptPasswd before it is checked. "OK" is shown
                // in the green label; any other result goes in the red label followed by " : ".
                var connectionResult = helper.CheckPassword(user, AdxServer.DecryptPasswd(tbValeur.Text), out var stdOut, out var stdErr);
                if (connectionResult == "OK") 
                { labelOKMesg.Text = connectionResult; } 
                else
                { lbUserMesg.Text = connectionResult + " : "; }
               
                // Standard error is appended in both cases, to whatever the red label already
                // holds.
                lbUserMesg.Text += stdErr;
            }

        }

        #region outils fonctions

        /// <summary>
        /// Pairs the text shown in a combo box with the value that is stored; ToString supplies the
        /// shown text, and BtOk_Click reads StrValue.
        /// </summary>
        public class OptionItem
        {
            public OptionItem(string pstrText, string pstrValue)
            {
                StrText = pstrText;
                StrValue = pstrValue;
            }

            public string StrText { get; set; }

            public string StrValue { get; set; }

            override
                public string ToString()
            {
                return this.StrText;
            }
        }
        #endregion

    }
}
