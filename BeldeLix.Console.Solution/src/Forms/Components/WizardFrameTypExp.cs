/*
 * Wizard page where the user chooses how a solution's data is exported: as SVG folders copied from
 * the solution's volumes, or through the database engine's own export using an administrator
 * login. The constructor stores the destination solution first. Assigning AdxSolSrc then pre-fills
 * the login from SolutionHelper and enables or disables the database option. That depends on
 * whether both solutions use the same engine and, for Oracle, on whether the database servers
 * match and the export executable is found. Before the wizard moves on, callers use CheckSVG to
 * confirm the target folders with the user on the server, or CheckSGBDUser to test the admin
 * credentials by running a small script remotely. Each check builds its own server client, shows a
 * progress alert and closes it before any message box; the read-only properties at the end expose
 * the resulting choices.
 */
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace BeldeLix.Console.Solution.Forms.Components
{
    /// <summary>
    /// Derives from WizardFrameBase; _solutionCtrl, _cfgConfig, _txtHelper, _traceHelper and panel1
    /// are not declared in this class, which is not partial, so they come from that base.
    /// </summary>
    public class WizardFrameTypExp : WizardFrameBase
    {

        #region variables internes

        /// <summary>
        /// Solution sur laquelle on travaille
        /// </summary>
        private AdxComponents.IAdxSolution _AdxSolSrc;
        /// <summary>
        /// A solution with a different Name re-runs all the setup below. A solution with the same
        /// Name as the current one changes nothing, not even the stored reference. _AdxSolDest must
        /// already be set, because the setter compares database types with it.
        /// </summary>
        public AdxComponents.IAdxSolution AdxSolSrc
        {
            get { return this._AdxSolSrc; }
            set
            {
                // Seulement si la solution est nulle ou est différente de celle déjà sélectionné
                if (_AdxSolSrc == null || _AdxSolSrc.Name != value.Name)
                {
                    _AdxSolSrc = value;
                    // Renseigne le user de la base pour l'export standard (Login par défaut pour Oracle)
                    SolutionHelper pSolHelper = GetSolutionHelper();
                    // The match is case-sensitive here; any other database type leaves the login
                    // and password boxes as they were.
                    switch (_AdxSolSrc.ComponentDatabase.Type)
                    {
                        case "ORACLE":
                            tbLogin.Text = pSolHelper.GetOracleSystemLogin();
                            tbPassword.Text = pSolHelper.GetOracleSystemPwd();
                            break;
                        case "AZUREPOOL":
                        case "SQLSERVER":
                            tbLogin.Text = pSolHelper.GetSqlServerLogin();
                            tbPassword.Text = pSolHelper.GetSqlServerPassword();
                            break;
                    }

                    // On souhaite copier les SVG de la solution (l'utilisateur peut malgré tout changer)
                    if (_AdxSolSrc.ComponentDatabase.Type != _AdxSolDest.ComponentDatabase.Type)
                    {
                        // Avec des SGBD différents, pas possible d'utiliser SQLServer ou Oracle
                        this.radioSVGFormat.Checked = true;
                        // Unchecking is done explicitly as well as checking the SVG option, then
                        // the database option is disabled so the user cannot pick it again for
                        // this pair of solutions.
                        this.radioUseDbImport.Checked = false;
                        // Ne peut plus choisir l'option UseDbImport
                        this.radioUseDbImport.Enabled = false;
                        cbSVGNoData.Enabled = true;
                    }
                    else
                    {
                        // With the same engine the database option is re-enabled, since a
                        // previously assigned solution may have disabled it; the current selection
                        // is left as it is.
                        this.radioUseDbImport.Enabled = true;
                        cbSVGNoData.Enabled = true;
                    }


                    // Pour Oracle, sécurités
                    if (_AdxSolSrc.ComponentDatabase.Type == "ORACLE" && _AdxSolSrc.ComponentDatabase.Type == _AdxSolDest.ComponentDatabase.Type)
                    {
                        // On n'autorise pas non plus la copie depuis un serveur distant
                        if (_AdxSolSrc.ComponentDatabase.ServerName != _AdxSolSrc.ComponentRuntimeMain.ServerName || _AdxSolDest.ComponentDatabase.ServerName != _AdxSolDest.ComponentRuntimeMain.ServerName)
                        {
                            // Sélectionne l'option par défaut
                            this.radioSVGFormat.Checked = true;
                            this.radioUseDbImport.Checked = false;
                            // Ne peut plus choisir l'option UseDbImport
                            this.radioUseDbImport.Enabled = false;
                            cbSVGNoData.Enabled = true;
                        }

                        // Les exécutables 'exp' doivent être présents
                        if (!CheckExpSolution(_AdxSolSrc))
                        {
                            // Sélectionne l'option par défaut
                            this.radioSVGFormat.Checked = true;
                            this.radioUseDbImport.Checked = false;
                            // Ne peut plus choisir l'option UseDbImport
                            this.radioUseDbImport.Enabled = false;
                            cbSVGNoData.Enabled = true;
                        }
                        if (!CheckExpSolution(_AdxSolDest))
                        {
                            // Sélectionne l'option par défaut
                            this.radioSVGFormat.Checked = true;
                            this.radioUseDbImport.Checked = false;
                            // Ne peut plus choisir l'option UseDbImport
                            this.radioUseDbImport.Enabled = false;
                            cbSVGNoData.Enabled = true;
                        }

                        // CheckExpSolution opens a progress alert once it reaches a server; it is
                        // closed here after both checks, since a successful check returns without
                        // closing it.
                        _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                    }
                }
            }
        }

        /// <summary>
        /// Solution de destination
        /// </summary>
        private AdxComponents.IAdxSolution _AdxSolDest;

        #endregion

        /// <summary>
        /// A fresh helper per call, built on the source solution with no XML document, so it always
        /// reflects the current _AdxSolSrc. The setter, CheckExpSolution and both database checks
        /// obtain their logins and command paths through it.
        /// </summary>
        private SolutionHelper GetSolutionHelper()
        {
            XmlDocument xmlSolution = null;
            return new SolutionHelper(_AdxSolSrc, xmlSolution, _cfgConfig);
        }

        // Vérifie que l'exécutable d'export Oracle est présent sur le serveur de la solution
        private bool CheckExpSolution(AdxComponents.IAdxSolution pAdxSol)
        {
            ISadFsq sadCli = null;
            // The server is looked up by the application component's server name, and the file
            // check below runs on that server.
            IServer server = ServerProvider.GetServer(pAdxSol.ComponentApplication.ServerName, _cfgConfig);

            // If the server cannot be loaded the check fails at once, which makes the setter fall
            // back to the SVG option.
            if (_solutionCtrl.LoadServer(server, _cfgConfig))
                sadCli = ClientBuilder.NewSadfsq(server, _cfgConfig);
            else
                return false;

            if (sadCli != null)
            {
                _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgCheckFolders"));

                // On a failed connection the alert is closed before the error box is shown, and
                // false disables the database option in the setter.
                if (sadCli.Connect() != AdxServer.CST_RESPONSE_OK)
                {
                    _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(_txtHelper.GetText("errCanConnect"), _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                string strExpPath = "";
                // The runtime's ODBC database home wins when the key exists and is non-empty;
                // otherwise the database component's software home is used.
                if (pAdxSol.ComponentRuntimeMain.ContainsKey("runtime.odbc.dbhome") && !string.IsNullOrEmpty(pAdxSol.ComponentRuntimeMain.GetStringValue("runtime.odbc.dbhome")))
                    strExpPath = pAdxSol.ComponentRuntimeMain.GetStringValue("runtime.odbc.dbhome");
                else
                    strExpPath = pAdxSol.ComponentDatabase.GetStringValue("database.software.dbhome");

                // A remote database component looks for exp, a local one for expdp. A home
                // starting with '/' is treated as Unix (forward slashes, no extension), anything
                // else as Windows. Example: '/u01/ora' with a remote component gives
                // '/u01/ora/bin/exp'; 'D:\ora' with a local one gives 'D:\ora\bin\expdp.exe'.
                if (GetSolutionHelper().IsRemoteDatabaseComponent())
                    strExpPath += strExpPath.StartsWith("/") ? "/bin/exp" : "\\bin\\exp.exe";
                else
                    strExpPath += strExpPath.StartsWith("/") ? "/bin/expdp" : "\\bin\\expdp.exe";

                _traceHelper.Debug("'exp' path built : " + strExpPath);
                // True only when the client reports the file as existing on the server.
                return sadCli.IsFileExist(strExpPath) == AdxServer.CST_RESPONSE_OK;
            }
            // Reached only when the client builder returned no client.
            return false;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        public WizardFrameTypExp(AdxComponents.IAdxSolution _padxSolDest, SolutionCtrl psolutionCtrl, BeldeLix.Console.Resources.Configuration.Config pConfig) : base(psolutionCtrl, pConfig)
        {
            // Controls must exist before their captions are set below.
            InitializeComponent();

            // Stored before any AdxSolSrc assignment, which compares the source database type
            // against this one.
            _AdxSolDest = _padxSolDest;


            radioSVGFormat.Text = _txtHelper.GetText("radSolExpSVP");
            radioUseDbImport.Text = _txtHelper.GetText("radSolExpSGBD");

            labelLogin.Text = _txtHelper.GetText("msgSGBDAdminUser");
            labelNativeBcp.Text = _txtHelper.GetText("cbExportWithBcp");

            // For an Oracle destination the database option's caption and tooltip refer to the
            // Oracle export instead of bulk copy; other types keep the bulk-copy caption and get
            // no tooltip.
            if (_AdxSolDest.ComponentDatabase.Type == "ORACLE")
            {
                labelNativeBcp.Text = _txtHelper.GetText("cbExportWithExp");
                toolTip1.SetToolTip(this.labelNativeBcp, _txtHelper.GetText("cbExportWithExpTooltip"));
            }
            labelProvidePassword.Text = _txtHelper.GetText("msgSGBDNeedAdmin");
            labelPassword.Text = _txtHelper.GetText("msgSGBDAdminPWD");
            labelFolderSVG.Text = _txtHelper.GetText("lblSVGFolder");
            cbSVGNoData.Text = _txtHelper.GetText("lblSVGNoData2");
            // Puts the radio buttons, folder name and credentials back to their defaults and
            // brings panel state in line with them.
            Reinitialize();
            pictureBox1.Image = (Image)ResourceHelper.GetResource(ResourceTypes.IMAGE, "wizard.png", _cfgConfig);

        }

        /// <summary>
        /// Builds the controls only; _AdxSolDest stays null and captions keep their designer
        /// values.
        /// </summary>
        public WizardFrameTypExp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base class then runs its own
            // cleanup.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// panelUseDbImport holds the login and password fields and panelSVG the folder fields;
        /// UpdatePanels enables each one from its radio button.
        /// </summary>
        private System.Windows.Forms.Panel panelUseDbImport;
        private System.Windows.Forms.Panel panelSVG;
        private System.Windows.Forms.Label labelNativeBcp;
        private PictureBox pictureBox1;
        private RadioButton radioSVGFormat;
        private RadioButton radioUseDbImport;
        private Label labelLogin;
        private Label labelProvidePassword;
        private Label labelPassword;
        private Label labelFolderSVG;
        private TextBox tbLogin;
        private TextBox tbPassword;
        private TextBox tbFolderSVG;
        private CheckBox cbSVGNoData;


        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Both radio buttons are added directly to panel1, so WinForms treats them as one group
        /// and checking one unchecks the other; radioSVGFormat starts checked. tbFolderSVG
        /// upper-cases what is typed and accepts at most 16 characters, and tbPassword masks its
        /// text.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioSVGFormat = new System.Windows.Forms.RadioButton();
            this.radioUseDbImport = new System.Windows.Forms.RadioButton();
            this.labelProvidePassword = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelLogin = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.tbLogin = new System.Windows.Forms.TextBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.tbFolderSVG = new System.Windows.Forms.TextBox();
            this.labelFolderSVG = new System.Windows.Forms.Label();
            this.cbSVGNoData = new System.Windows.Forms.CheckBox();
            this.panelUseDbImport = new System.Windows.Forms.Panel();
            this.labelNativeBcp = new System.Windows.Forms.Label();
            this.panelSVG = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelUseDbImport.SuspendLayout();
            this.panelSVG.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelSVG);
            this.panel1.Controls.Add(this.panelUseDbImport);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.radioSVGFormat);
            this.panel1.Controls.Add(this.radioUseDbImport);
            this.panel1.Size = new System.Drawing.Size(590, 300);

            // 
            // radioSVGFormat
            // 
            this.radioSVGFormat.Checked = true;
            this.radioSVGFormat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioSVGFormat.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
            this.radioSVGFormat.Location = new System.Drawing.Point(205, 15);
            this.radioSVGFormat.Name = "radioSVGFormat";
            this.radioSVGFormat.Size = new System.Drawing.Size(312, 20);
            this.radioSVGFormat.TabIndex = 1;
            this.radioSVGFormat.TabStop = true;
            this.radioSVGFormat.Text = "SVGFormat";
            this.radioSVGFormat.CheckedChanged += new System.EventHandler(this.SvgFormat_CheckedChanged);
            // 
            // radioUseDbImport
            // 
            this.radioUseDbImport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioUseDbImport.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
            this.radioUseDbImport.Location = new System.Drawing.Point(205, 100);
            this.radioUseDbImport.Name = "radioUseDbImport";
            this.radioUseDbImport.Size = new System.Drawing.Size(309, 20);
            this.radioUseDbImport.TabIndex = 2;
            this.radioUseDbImport.Text = "UseDbImport";
            this.radioUseDbImport.CheckedChanged += new System.EventHandler(this.UseDbImport_CheckedChanged);
            // 
            // labelProvidePassword
            // 
            this.labelProvidePassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelProvidePassword.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelProvidePassword.Location = new System.Drawing.Point(1, 25);
            this.labelProvidePassword.Name = "labelProvidePassword";
            this.labelProvidePassword.Size = new System.Drawing.Size(329, 36); //never shrink more than 30
            this.labelProvidePassword.TabIndex = 4;
            this.labelProvidePassword.Text = "lbInputPwdDescription";
            //
            // pictureBox1
            //
            this.pictureBox1.Location = new System.Drawing.Point(16, 16);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(170, 240);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // labelLogin
            // 
            this.labelLogin.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelLogin.Location = new System.Drawing.Point(3, 64);
            this.labelLogin.Name = "labelLogin";
            this.labelLogin.Size = new System.Drawing.Size(120, 20);
            this.labelLogin.TabIndex = 5;
            this.labelLogin.Text = "Login";
            // 
            // labelPassword
            // 
            this.labelPassword.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelPassword.Location = new System.Drawing.Point(3, 89);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(120, 20);
            this.labelPassword.TabIndex = 6;
            this.labelPassword.Text = "Password";
            // 
            // tbLogin
            // 
            this.tbLogin.Location = new System.Drawing.Point(128, 64);
            this.tbLogin.Name = "tbLogin";
            this.tbLogin.Size = new System.Drawing.Size(150, 26);
            this.tbLogin.TabIndex = 7;
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(128, 89);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(150, 26);
            this.tbPassword.TabIndex = 8;
            this.tbPassword.UseSystemPasswordChar = true;
            // 
            // tbFolderSVG
            // 
            this.tbFolderSVG.CharacterCasing = CharacterCasing.Upper;
            this.tbFolderSVG.Location = new System.Drawing.Point(126, 3);
            this.tbFolderSVG.MaxLength = 16;
            this.tbFolderSVG.Name = "tbFolderSVG";
            this.tbFolderSVG.Size = new System.Drawing.Size(150, 26);
            this.tbFolderSVG.TabIndex = 9;
            this.tbFolderSVG.Text = "SVG";
            // 
            // labelFolderSVG
            // 
            this.labelFolderSVG.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelFolderSVG.Location = new System.Drawing.Point(1, 3);
            this.labelFolderSVG.Name = "labelFolderSVG";
            this.labelFolderSVG.Size = new System.Drawing.Size(120, 20);
            this.labelFolderSVG.TabIndex = 10;
            this.labelFolderSVG.Text = "FolderSVG";
            this.labelFolderSVG.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbSVGNoData
            // 
            this.cbSVGNoData.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbSVGNoData.Location = new System.Drawing.Point(1, 28);
            this.cbSVGNoData.Name = "cbSVGNoData";
            this.cbSVGNoData.Size = new System.Drawing.Size(275, 28);
            this.cbSVGNoData.TabIndex = 11;
            this.cbSVGNoData.Text = "cbDataStuctureOnly";
            this.cbSVGNoData.UseVisualStyleBackColor = true;
            //
            // Panel UseDbImport
            // 
            this.panelUseDbImport.Controls.Add(this.labelNativeBcp);
            this.panelUseDbImport.Controls.Add(this.labelProvidePassword);
            this.panelUseDbImport.Controls.Add(this.labelLogin);
            this.panelUseDbImport.Controls.Add(this.labelPassword);
            this.panelUseDbImport.Controls.Add(this.tbLogin);
            this.panelUseDbImport.Controls.Add(this.tbPassword);
            this.panelUseDbImport.Location = new System.Drawing.Point(205, 126);
            this.panelUseDbImport.Name = "panelUseDbImport";
            this.panelUseDbImport.Size = new System.Drawing.Size(332, 121);
            this.panelUseDbImport.TabIndex = 12;
            // 
            // labelNativeBcp
            // 
            this.labelNativeBcp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelNativeBcp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelNativeBcp.Location = new System.Drawing.Point(1, 0);
            this.labelNativeBcp.Name = "labelNativeBcp";
            this.labelNativeBcp.Size = new System.Drawing.Size(329, 25); //never shrink more than 30
            this.labelNativeBcp.TabIndex = 9;
            this.labelNativeBcp.Text = "UseBcpBulkCopy";
            //
            // panelSVG
            //
            this.panelSVG.Controls.Add(this.tbFolderSVG);
            this.panelSVG.Controls.Add(this.labelFolderSVG);
            this.panelSVG.Controls.Add(this.cbSVGNoData);
            this.panelSVG.Location = new System.Drawing.Point(205, 34);
            this.panelSVG.Name = "panelSVG";
            this.panelSVG.Size = new System.Drawing.Size(332, 60);
            this.panelSVG.TabIndex = 13;
            // 
            // WizardFrameTypExp
            // 
            this.Name = "WizardFrameTypExp";
            this.Size = new System.Drawing.Size(590, 300);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelUseDbImport.ResumeLayout(false);
            this.panelUseDbImport.PerformLayout();
            this.panelSVG.ResumeLayout(false);
            this.panelSVG.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Only the folder box and checkbox are toggled here, not panelSVG itself. Because the
        /// radios are exclusive, every switch also raises UseDbImport_CheckedChanged, which updates
        /// both panels.
        /// </summary>
        private void SvgFormat_CheckedChanged(object sender, EventArgs e)
        {
            tbFolderSVG.Enabled = this.radioSVGFormat.Checked;
            cbSVGNoData.Enabled = this.radioSVGFormat.Checked;
        }

        private void UseDbImport_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePanels();
        }

        /// <summary>
        /// Each panel follows its own radio button. Reinitialize calls this directly because
        /// setting Checked to a value it already has raises no CheckedChanged event.
        /// </summary>
        private void UpdatePanels()
        {
            this.panelUseDbImport.Enabled = radioUseDbImport.Checked;
            this.panelSVG.Enabled = this.radioSVGFormat.Checked;
        }

        #endregion

        /// <summary>
        /// True when the SVG copy is the selected export mode.
        /// </summary>
        public bool FormatSVG
        {
            get
            {
                return this.radioSVGFormat.Checked;
            }
        }

        

        /// <summary>
        /// Credentials are cleared here, so calling this after AdxSolSrc has been assigned also
        /// erases the pre-filled login and password.
        /// </summary>
        public void Reinitialize()
        {
            this.radioSVGFormat.Checked = true;
            this.radioUseDbImport.Checked = false;
            this.tbFolderSVG.Text = "SVG";
            this.tbLogin.Text = "";
            this.tbPassword.Text = "";
            UpdatePanels();

        }
        
        
        // retourne true si les dossiers SVG ont été validés par l'utilisateur, false sinon
        public bool CheckSVG(AdxComponents.IAdxSolution pAdxSol, string pStrFolder, string pStrFolderHisto)
        {
            // Stays false unless the version-specific check sets it through its ref argument.
            bool breturn = false;
            // Versions beginning with 'V16' or 'V6' read the volume list from the adxvolumes text
            // file; any other version reads configRuntime.json.
            bool bAdxVolume = pAdxSol.ComponentApplication.Version.StartsWith("V16") || pAdxSol.ComponentApplication.Version.StartsWith("V6");

            ISadFsq sadCli = null;
            IServer server = ServerProvider.GetServer(pAdxSol.ComponentApplication.ServerName, _cfgConfig);
            
            // If the server cannot be loaded or no client is built, the method returns false
            // without showing any message.
            if (_solutionCtrl.LoadServer(server, _cfgConfig))
            {
                sadCli = ClientBuilder.NewSadfsq(server,  _cfgConfig);

            }
            if (sadCli != null)
            {
                _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgCheckFolders"));

                if (sadCli.Connect() != AdxServer.CST_RESPONSE_OK)
                {
                    _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(_txtHelper.GetText("errCanConnect"), _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else
                {
                    // on vérifie l'existence des SVG seulement si on en fait la copie !
                    if (this.radioSVGFormat.Checked)
                    {
                        string StrAdxDir = pAdxSol.ComponentRuntimeMain.Path;
                        bool bHisto = false;
                        // An empty history folder name means there is nothing to confirm for it,
                        // so it counts as already accepted. Example: pStrFolderHisto "" with the
                        // main folder found and confirmed gives true.
                        if (string.IsNullOrEmpty(pStrFolderHisto))
                            bHisto = true;

                        if (bAdxVolume)
                        {
                            // Only the ref flags matter; the returned response string is not used
                            // by this caller.
                            CheckSVGV6(pStrFolder, pStrFolderHisto, ref breturn, sadCli, StrAdxDir, ref bHisto);

                        }
                        else
                        {
                            CheckSVGNewVersion(pStrFolder, pStrFolderHisto, ref breturn, sadCli, StrAdxDir, ref bHisto);
                        }
                    }
                    // Reached after any successful connection; with the database option selected
                    // no folder check runs and the method returns false.
                    sadCli.Close();
                    _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                }
            }

            return breturn;
        }

        /// <summary>
        /// Walks the sandbox directories listed in the runtime's configRuntime.json. On the first
        /// one that holds pStrFolder, it asks the user to confirm the SVG subfolder under it, and
        /// it handles the history folder the same way, independently. Answering No to either
        /// question stops the scan and leaves the unconfirmed flag false. Returns the last client
        /// response string.
        /// </summary>
        private string CheckSVGNewVersion(string pStrFolder, string pStrFolderHisto, ref bool breturn, ISadFsq sadCli, string strAdxDir, ref bool bHisto)
        {
            bool bfolderok = false;
            string strresult;
            // Example: runtime path '/x/runtime' with a '/' separator reads
            // '/x/runtime/cfg/configRuntime.json'.
            string strfile = strAdxDir + sadCli.PfSeparator + "cfg" + sadCli.PfSeparator + "configRuntime.json";
            string strcontenu;

            strresult = sadCli.ReadFile(strfile, out strcontenu, AdxServer.ENCODING_UTF_8);
            // On a read failure breturn is not touched and the error response is returned to the
            // caller.
            if (strresult != AdxServer.CST_RESPONSE_OK)
            {
                _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                MessageBox.Show(_txtHelper.GetText("errLoadAdxVolume") + Config.LocalPlatformBr + strresult, _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // On parcourt les segments enregistré dans le fichier json
                Newtonsoft.Json.Linq.JObject objItems = Newtonsoft.Json.Linq.JObject.Parse(strcontenu);
                Newtonsoft.Json.Linq.JArray t = (Newtonsoft.Json.Linq.JArray)objItems["sandbox"]["directories"];
                for (int i = 0; i < t.Count; i++)
                {
                    // Only entries whose volume value starts with a non-digit character are
                    // examined; entries with no volume, or whose volume starts with a digit, are
                    // passed over.
                    if (objItems["sandbox"]["directories"][i]["volume"] != null && !char.IsDigit((string)objItems["sandbox"]["directories"][i]["volume"], 0))
                    {
                        // On ignore les segments réservés V6 ou V12
                        string strslash;
                        string strproj;
                        string strprojrenamed;
                        string strprojSVG;
                        string strprojHistoSVG;
                        // The entry's path is the base directory, and the main folder, the history
                        // folder and their SVG subfolders are built under it with the client's
                        // separator. Example: path '/data', folders 'P' and 'H' and SVG name 'SVG'
                        // give '/data/P/SVG' and '/data/H/SVG' with a '/' separator.
                        string strstrip = (string)objItems["sandbox"]["directories"][i]["path"];

                        // The alert is shown again for each entry because the question boxes below
                        // close it.
                        _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgCheckFolders"));
                        strslash = strstrip;
                        strproj = strslash + sadCli.PfSeparator + pStrFolder;
                        strprojrenamed = strslash + sadCli.PfSeparator + pStrFolderHisto;
                        strprojSVG = strslash + sadCli.PfSeparator + pStrFolder + sadCli.PfSeparator + this.tbFolderSVG.Text;
                        strprojHistoSVG = strslash + sadCli.PfSeparator + pStrFolderHisto + sadCli.PfSeparator + this.tbFolderSVG.Text;


                        // Once the main folder is confirmed on one directory it is not checked on
                        // later ones, so only its first occurrence is offered to the user.
                        if (bfolderok == false)
                        {
                            strresult = sadCli.IsFileExist(strproj);
                            // A directory without the folder is skipped silently; the question
                            // asked differs only in saying whether the SVG subfolder already
                            // exists.
                            if (strresult == AdxServer.CST_RESPONSE_OK)
                            {
                                strresult = sadCli.IsFileExist(strprojSVG);
                                string strmess;
                                if (strresult == AdxServer.CST_RESPONSE_OK)
                                    strmess = _txtHelper.GetText("askFolderExistExp").Replace("$0", strprojSVG);
                                else
                                    strmess = _txtHelper.GetText("askFolderNotExistExp").Replace("$0", strprojSVG);

                                _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                                // break leaves the whole for loop, so after a No the history
                                // folder is not asked about on this or any later directory.
                                if (MessageBox.Show(strmess, _txtHelper.GetText("titVerifFolderExp"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                                    break;

                                bfolderok = true;
                            }
                        }

                        // Skipped from the start when no history folder name was given, because
                        // CheckSVG then passes bHisto as true.
                        if (bHisto == false)
                        {
                            strresult = sadCli.IsFileExist(strprojrenamed);
                            if (strresult == AdxServer.CST_RESPONSE_OK)
                            {
                                strresult = sadCli.IsFileExist(strprojHistoSVG);
                                string strmess;
                                if (strresult == AdxServer.CST_RESPONSE_OK)
                                    strmess = _txtHelper.GetText("askFolderExistExp").Replace("$0", strprojHistoSVG);
                                else
                                    strmess = _txtHelper.GetText("askFolderNotExistExp").Replace("$0", strprojHistoSVG);

                                _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                                if (MessageBox.Show(strmess, _txtHelper.GetText("titVerifFolderExp"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                                    break;

                                bHisto = true;
                            }
                        }

                    }
                }

                // Both folders must be confirmed; if no directory holds the main folder, the
                // result is false even if the history folder was accepted.
                breturn = bfolderok & bHisto;
            }

            return strresult;
        }

        /// <summary>
        /// Same confirmation rules as CheckSVGNewVersion, but the directories come from the
        /// runtime's adxvolumes file, read as ISO-8859-1 with one volume per line. Returns the last
        /// client response string.
        /// </summary>
        private string CheckSVGV6(string pStrFolder, string pStrFolderHisto, ref bool breturn, ISadFsq sadCli, string strAdxDir, ref bool bHisto)
        {
            bool bfolderok = false;
            string strresult;
            string strstrip;
            string strslash;
            string strproj;
            string strprojrenamed;
            string strprojSVG;
            string strprojHistoSVG;
            string strfile = strAdxDir;
            string strcontenu;

            strfile = strfile + sadCli.PfSeparator + "adxvolumes";
            strresult = sadCli.ReadFile(strfile, out strcontenu, AdxServer.ENCODING_ISO_8859_1);
            if (strresult != AdxServer.CST_RESPONSE_OK)
            {
                _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                MessageBox.Show(_txtHelper.GetText("errLoadAdxVolume") + Config.LocalPlatformBr + strresult, _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                StringReader objFichTemp = new StringReader(strcontenu);

                // The loop runs while Peek returns a positive character code. The alert is
                // re-shown for every line because the question boxes close it.
                while (objFichTemp.Peek() > 0)
                {
                    _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgCheckFolders"));
                    string lignedonnees = objFichTemp.ReadLine().Trim();

                    // Blank lines, one-character lines and lines starting with '#' are ignored.
                    if (lignedonnees.Length >= 2 && !lignedonnees.Trim().StartsWith("#"))
                    {
                        //on saute les 2 premiers caractères '1 '
                        strstrip = lignedonnees.Substring(2);
                        // Example: the line '1 /data/vol' becomes '/data/vol' once its first two
                        // characters are dropped.
                        strslash = strstrip;
                        strproj = strslash + sadCli.PfSeparator + pStrFolder;
                        strprojrenamed = strslash + sadCli.PfSeparator + pStrFolderHisto;
                        strprojSVG = strslash + sadCli.PfSeparator + pStrFolder + sadCli.PfSeparator + this.tbFolderSVG.Text;
                        strprojHistoSVG = strslash + sadCli.PfSeparator + pStrFolderHisto + sadCli.PfSeparator + this.tbFolderSVG.Text;
                        //si le répertoire proj existe on savegarde le chemin
                        if (bfolderok == false)
                        {
                            strresult = sadCli.IsFileExist(strproj);
                            if (strresult == AdxServer.CST_RESPONSE_OK)
                            {
                                strresult = sadCli.IsFileExist(strprojSVG);
                                string strmess;
                                if (strresult == AdxServer.CST_RESPONSE_OK)
                                    strmess = _txtHelper.GetText("askFolderExistExp").Replace("$0", strprojSVG);
                                else
                                    strmess = _txtHelper.GetText("askFolderNotExistExp").Replace("$0", strprojSVG);

                                _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                                // A No answer here ends the scan of the whole file, so the history
                                // folder is not asked about either.
                                if (MessageBox.Show(strmess, _txtHelper.GetText("titVerifFolderExp"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                                    break;
                                bfolderok = true;
                            }
                        }

                        if (bHisto == false)
                        {
                            strresult = sadCli.IsFileExist(strprojrenamed);
                            if (strresult == AdxServer.CST_RESPONSE_OK)
                            {
                                strresult = sadCli.IsFileExist(strprojHistoSVG);
                                string strmess;
                                if (strresult == AdxServer.CST_RESPONSE_OK)
                                    strmess = _txtHelper.GetText("askFolderExistExp").Replace("$0", strprojHistoSVG);
                                else
                                    strmess = _txtHelper.GetText("askFolderNotExistExp").Replace("$0", strprojHistoSVG);

                                _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                                if (MessageBox.Show(strmess, _txtHelper.GetText("titVerifFolderExp"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                                    break;
                                bHisto = true;
                            }
                        }




                    }
                }
                // As in the JSON variant, both the main folder and the history folder must end up
                // confirmed.
                breturn = bfolderok & bHisto;
            }

            return strresult;
        }

        /// <summary>
        /// Connects to pAdxSol's application server, but picks the test from _AdxSolSrc's database
        /// type and uses the login and password boxes.
        /// </summary>
        public bool CheckSGBDUser(AdxComponents.IAdxSolution pAdxSol, string pStrFolder, string pStrFolderHisto)
        {
            // Returns false unless the chosen database check sets it to true.
            bool bResult = false;

            ISadFsq sadCli = null;
            IServer server = ServerProvider.GetServer(pAdxSol.ComponentApplication.ServerName, _cfgConfig);

            if (_solutionCtrl.LoadServer(server, _cfgConfig))
                sadCli = ClientBuilder.NewSadfsq(server, _cfgConfig);

            if (sadCli != null)
            {
                _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgCheckUser"));

                string strResu = sadCli.Connect();
                if (strResu != AdxServer.CST_RESPONSE_OK)
                {
                    _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(_txtHelper.GetText("errCanConnect"), _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else
                {

                    // The type is upper-cased here, so 'oracle' also matches, and a null type
                    // falls to the default branch.
                    switch (_AdxSolSrc.ComponentDatabase.Type?.ToUpper())
                    {
                        case "ORACLE":
                            CheckSGBDOracle(ref bResult, sadCli, ref strResu, sadCli.PfSeparator);
                            break;
                        case "AZUREPOOL":
                        case "SQLSERVER":
                            strResu = CheckSGBDSQLServer(ref bResult, sadCli, sadCli.PfSeparator);
                            break;
                        default:
                            // Unknown types are only traced, leaving the result false; the client
                            // is still closed below.
                            _traceHelper.Error("Unknown database type  " + _AdxSolSrc.ComponentDatabase.Type + ". (LibAdm.ReadSolutionXML)");
                            break;
                    }
                    sadCli.Close();
                    _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                }
            }
            return bResult;
        }

        // Protège une valeur passée en argument de la ligne de commande
        private static string QuoteCmdArg(string pValue, bool pUnix)
        {
            // Null is treated as empty, so it quotes to '' or "".
            if (pValue == null)
                pValue = "";
            // Unix: wraps the value in single quotes and turns each embedded quote into a close,
            // escaped quote and reopen. Example: it's becomes 'it'\''s'.
            if (pUnix)
                return "'" + pValue.Replace("'", "'\\''") + "'";
            // Windows: wraps the value in double quotes, doubling embedded quotes and percent
            // signs. Example: a%b"c becomes "a%%b""c".
            return "\"" + pValue.Replace("%", "%%").Replace("\"", "\"\"") + "\"";
        }

        // Masque une valeur secrète dans une commande avant de la tracer
        private static string HideSecret(string pStrCommand, string pStrSecret)
        {
            if (string.IsNullOrEmpty(pStrSecret))
                return pStrCommand;
            // Callers pass the exact quoted text they put into the command, so the replacement
            // matches what was built.
            return pStrCommand.Replace(pStrSecret, "<hidden>");
        }

        /// <summary>
        /// Writes a T-SQL script that prints an OK or ERROR line depending on whether the current
        /// user belongs to db_backupoperator, db_owner or sysadmin. It moves the script to the
        /// server's temp folder, runs it with sqlcmd using the login boxes, and searches the log
        /// for those two lines. Sets breturn only on the OK line and returns the last client
        /// response.
        /// </summary>
        private string CheckSGBDSQLServer(ref bool breturn, ISadFsq sadCli, string strPlatformSep)
        {
            SolutionHelper pSolHelper = GetSolutionHelper();
            string strCtrUser;
            string strCtrl = "IF IS_MEMBER ('db_backupoperator') = 1 OR IS_MEMBER ('db_owner') = 1 OR IS_MEMBER ('sysadmin') = 1\r\n";
            strCtrl = strCtrl + "    print 'OK : Current user can backup database'\r\n";
            strCtrl = strCtrl + "ELSE\r\n";
            strCtrl = strCtrl + "print 'ERROR: Current user cannot backup database'\r\n";
            strCtrl = strCtrl + "go\r\n";
            strCtrl = strCtrl + "exit\r\n";
            string strlocalfilename = ResourceHelper.GetTempDirectory(_cfgConfig) + Config.LocalPlatformSep + "userveri.sql";
            string strfilename = sadCli.AdxDirTmp + strPlatformSep + "userveri";
            string strresult;
            string strmessout;
            string strmesserr;

            // The script is written locally in ASCII and then moved to the server under the same
            // base name with a .sql extension.
            File.AppendAllText(strlocalfilename, strCtrl, Encoding.ASCII);

            strresult = sadCli.MoveFile(strlocalfilename, strfilename + ".sql");
            if (strresult != AdxServer.CST_RESPONSE_OK)
            {
                _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                MessageBox.Show(_txtHelper.GetText("errPutSqlFile"), _txtHelper.GetText("titVerifUser"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // -->Launch script with sqlcmd:
                if (sadCli.Platform == ConfigCST.CST_UNIX)
                {
                    strCtrUser = ". " + _AdxSolSrc.ComponentRuntimeMain.Path + "/.profile\n";
                    strCtrUser = strCtrUser + "\"" + pSolHelper.GetSqlCmdPath() + "\" ";
                }
                else
                {
                    strCtrUser = "Call " + _AdxSolSrc.ComponentRuntimeMain.Path + "\\bin\\env.bat\r\n";
                    strCtrUser = strCtrUser + "\"" + pSolHelper.GetSqlCmdPath() + ".exe\" ";

                }
                // With HasSqlCmd the server is named through the instance string with -S;
                // otherwise -D with the DATASOURCE variable is passed. The database always comes
                // from SQLS7_SID.
                if (pSolHelper.HasSqlCmd())
                {
                    strCtrUser = strCtrUser + " -S " + pSolHelper.GetSqlInstanceString() + " ";
                }
                else
                {
                    strCtrUser += sadCli.Platform == ConfigCST.CST_UNIX ? " -D ${DATASOURCE}  " : " -D %DATASOURCE%  ";
                }
                strCtrUser += sadCli.Platform == ConfigCST.CST_UNIX ? " -d ${SQLS7_SID} " : " -d %SQLS7_SID% ";


                // Login and password are quoted for the target platform; the quoted password is
                // kept so it can be masked in the trace below.
                string strQuotedPwd = QuoteCmdArg(this.tbPassword.Text, sadCli.Platform == ConfigCST.CST_UNIX);
                strCtrUser = strCtrUser + " -U " + QuoteCmdArg(this.tbLogin.Text, sadCli.Platform == ConfigCST.CST_UNIX) + " -i " + strfilename + ".sql -o " + strfilename + ".log -P " + strQuotedPwd;

                // Client command logging is off only for this RunCmd so the command holding the
                // password is not logged, then turned back on.
                sadCli.LogCommandDebug = false;
                strresult = sadCli.RunCmd(strCtrUser, out strmessout, out strmesserr);
                sadCli.LogCommandDebug = true;
                // The script is deleted whether or not the run succeeded.
                sadCli.DelFile(strfilename + ".sql");
                // Any text on stderr counts as a failure even when the response is OK.
                if (strresult != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(strmesserr))
                {
                    _traceHelper.Debug("An error occured while launched command: " + HideSecret(strCtrUser, strQuotedPwd) + "  Error: " + strmesserr + "  (in CheckSGBDSQLServer)");
                    _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(_txtHelper.GetText("errLaunchSqlFile") + Config.LocalPlatformBr + strresult + Config.LocalPlatformBr + strmesserr, _txtHelper.GetText("titVerifUser"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Read result file
                    string strcontenu;
                    // The log is read as CP850 and deleted right after the read, whatever its
                    // outcome.
                    strresult = sadCli.ReadFile(strfilename + ".log", out strcontenu, "CP850");
                    sadCli.DelFile(strfilename + ".log");
                    if (strresult != AdxServer.CST_RESPONSE_OK)
                    {
                        _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(_txtHelper.GetText("errReadSqlResult") + Config.LocalPlatformBr + strresult, _txtHelper.GetText("titVerifUser"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Search the check result in result file
                        StringReader objFichTemp = new StringReader(strcontenu.Replace(">", "\r\n"));

                        bool bok = false;
                        while (objFichTemp.Peek() > -1)
                        {
                            string lignedonnees = objFichTemp.ReadLine().Trim();
                            if (lignedonnees.StartsWith("OK : Current user can backup database"))
                            {
                                breturn = true;
                                bok = true;
                                break;
                            }
                            if (lignedonnees.StartsWith("ERROR: Current user cannot backup database"))
                            {
                                bok = true;
                                _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                                MessageBox.Show(_txtHelper.GetText("errCheckUser") + "\r\nERROR: Current user cannot backup database", _txtHelper.GetText("titVerifUser"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                        }
                        // Neither marker was found, so the log path and its full content are shown
                        // in the error box.
                        if (!bok)
                        {
                            _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                            MessageBox.Show(_txtHelper.GetText("errCheckUser") + Config.LocalPlatformBr + strfilename + ".log" + Config.LocalPlatformBr + strcontenu, _txtHelper.GetText("titVerifUser"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                    }
                }
            }

            return strresult;
        }

        /// <summary>
        /// Replaces the login box with the Oracle system login and writes a one-word exit script to
        /// the server. It then runs sqlplus silently with login/password; success means no error
        /// response, no stderr text and no ORA- or SP2- text in the output. The outcome comes back
        /// through breturn and strresult.
        /// </summary>
        private void CheckSGBDOracle(ref bool breturn, ISadFsq sadCli, ref string strresult, string platformSep)
        {
            SolutionHelper pSolHelper = GetSolutionHelper();
            // Utilise le login système Oracle
             this.tbLogin.Text = pSolHelper.GetOracleSystemLogin();

            // Vérification de la connexion du User dans Oracle
             strresult = sadCli.PutFile(sadCli.AdxDirTmp + platformSep + "exit.sql", "exit", AdxServer.ENCODING_ISO_8859_1);

             if (strresult != AdxServer.CST_RESPONSE_OK)
             {
                 _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                 MessageBox.Show(_txtHelper.GetText("errPutSqlFile"), _txtHelper.GetText("titVerifUser"), MessageBoxButtons.OK, MessageBoxIcon.Error);
             }
             else
             {
                 // --> Exécute le script avec sqlplus:
                 string strCtrUser;
                 string strConnect;
                 if (sadCli.Platform == ConfigCST.CST_UNIX)
                 {
                     // Login and password are joined with '/' and quoted as a single argument.
                     // Example on Unix: login u and password p give 'u/p'.
                     strConnect = QuoteCmdArg(this.tbLogin.Text + "/" + this.tbPassword.Text, true);
                     strCtrUser = ". " + _AdxSolSrc.ComponentRuntimeMain.Path + "/.profile\n";
                     strCtrUser = strCtrUser + "$ORACLE_HOME/bin/sqlplus -S " + strConnect + " @" + sadCli.AdxDirTmp + platformSep + "exit.sql";
                 }
                 else
                 {
                     strConnect = QuoteCmdArg(this.tbLogin.Text + "/" + this.tbPassword.Text, false);
                     strCtrUser = "Call " + _AdxSolSrc.ComponentRuntimeMain.Path + "\\bin\\env.bat\r\n";
                     strCtrUser = strCtrUser + "%ORACLE_HOME%\\bin\\sqlplus -S " + strConnect + " @" + sadCli.AdxDirTmp + platformSep + "exit.sql";
                 }

                 string strmesserr;
                 string strmessout;
                 // Command logging is off during the run so the connect string is not logged by
                 // the client.
                 sadCli.LogCommandDebug = false;
                 strresult = sadCli.RunCmd(strCtrUser, out strmessout, out strmesserr);
                 sadCli.LogCommandDebug = true;
                 // Traced only in debug mode, with the quoted connect string masked.
                 if (Config.GDEBUG)
                      _traceHelper.Debug("Command:\n" + HideSecret(strCtrUser, strConnect));
     

                 if (strresult != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(strmesserr))
                 {
                     _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                     MessageBox.Show(_txtHelper.GetText("errLaunchSqlFile") + Config.LocalPlatformBr + strresult + Config.LocalPlatformBr + strmesserr, _txtHelper.GetText("titVerifUser"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                 }
                 else
                 {
                     // Even after a clean run, any ORA- or SP2- text in the output counts as a
                     // failed check and is shown to the user.
                     if (strmessout.IndexOf("ORA-") > -1 || strmessout.IndexOf("SP2-") > -1)
                     {
                         _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                         MessageBox.Show(_txtHelper.GetText("errCheckUser") + Config.LocalPlatformBr + strmessout, _txtHelper.GetText("titVerifUser"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     else
                     {
                             breturn = true;

                     }
                 }
             }
        }



        /// <summary>
        /// Read-only views of the page's current choices. TbLogin reflects any login pre-filled by
        /// AdxSolSrc or replaced by the Oracle check, and TbPassword returns the password as typed.
        /// </summary>
        public string FolderSVG { get { return this.tbFolderSVG.Text; } }
        public bool SVGNoData { get { return this.cbSVGNoData.Checked; } }
        public bool UseDBImp { get { return this.radioUseDbImport.Checked; } }
        public string TbLogin { get { return this.tbLogin.Text; } }
        public string TbPassword { get { return this.tbPassword.Text; } }
        /// <summary>
        /// Exposes the radio button control itself rather than its state, so callers can change it
        /// or subscribe to its events directly.
        /// </summary>
        public RadioButton RadioSvgFormat { get { return this.radioSVGFormat; } }
    }
}
