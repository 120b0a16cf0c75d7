/*
 * Shows the user sessions connected to one runtime port in a dialog and counts them in NbUsers.
 * The full constructor applies localized texts and handlers. LoadListUsers, called by a caller or
 * by the refresh button, clears the list, loads the server and opens a remote command client. It
 * then runs an adm_ps database script when the application version is known with a major below 130
 * and the script exists, and otherwise falls back to psadx -nfpx. Both routes close the client and
 * end the list update begun in LoadListUsers; on success they parse the command output line by
 * line into rows and write the count, and on failure they write the error. NbUsers stays -1 until
 * a run reaches the parsing step, and the folder overload trims the loaded rows afterwards.
 */
namespace BeldeLix.Console.Solution.Forms {

    #region Imports

    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using BeldeLix.Console.Comm.Client;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Reflection;
    using BeldeLix.Console.Resources;
    using BeldeLix.Console.Resources.Help;
    using BeldeLix.Console.Traces;
    using BeldeLix.Console.Resources.Texts;
    using BeldeLix.Console.Resources.Configuration;
    using BeldeLix.Console.AdxComponents;
    using BeldeLix.Console.Comm;
    using BeldeLix.Console.CommonControls;

    #endregion

    #region Class Frm_Sessions

    /// <summary>
    /// Dialog whose btCancel and Escape key close it with Cancel and whose continue button closes
    /// it with Yes. btOk is also the AcceptButton but carries no DialogResult, so it and the Enter
    /// key only reload the list.
    /// </summary>
    public class Frm_Sessions : Form {
        private readonly Config _cfgConfig;
        private readonly ITrace _traceHelper;
        private readonly IText _txtHelper;
        /// <summary>
        /// Port that every listed session must match; LoadListUsers stops at once when it is null
        /// or empty.
        /// </summary>
        private readonly string _strPort;
        private readonly string _strPath;
        /// <summary>
        /// Compared, as a full host name, with the main runtime server's host; a difference turns
        /// on the full mode that drops the rows the parsers classify as local.
        /// </summary>
        private readonly string _strServer;
        /// <summary>
        /// Only its XML form is used, handed to SolutionHelper; a null component passes a null XML
        /// argument.
        /// </summary>
        private readonly IAdxComponent _compRuntime;
        /// <summary>
        /// Asked to load the server before any remote command is run; a failed load ends the
        /// reload.
        /// </summary>
        private readonly SolutionCtrl _solutionCtrl;
        private Button btForceContinue;
        private readonly IAdxSolution _adxsolution;
        private System.ComponentModel.IContainer components;
        private ColumnHeader columnHeaderLogin;
        private ColumnHeader columnHeaderFolder;
        private ColumnHeader columnHeaderUser;
        private ColumnHeader columnHeaderPort;
        private ColumnHeader columnHeaderID;
        private ListView listView1;
        private TextBox tbUserMessage;
        private Button btOk;
        private Button btCancel;
        private LinkLabel linkLabel1;
        private PictureBox pictHelp;
        private GroupBox groupBox1;
        private Label description;
        private Label titre;
        private PictureBox icone;
        private Panel panelfond;
        /// <summary>
        /// Holds -1 until a load reaches the grid-filling step, which resets it to 0 and counts
        /// each added row. LoadListUsers sets it back to -1 first, so a failed load leaves -1. The
        /// folder overload decrements it for each removed row, and the continue button overwrites
        /// it.
        /// </summary>
        public int NbUsers { get; set; } = -1;

        #region Constructor

        /// <summary>
        /// Only builds the controls. The dependency fields stay null and btOk gets no Click
        /// handler, so loading the list relies on the other constructor.
        /// </summary>
        public Frm_Sessions() {
            InitializeComponent();
        }
        
        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent has created every control
        /// before images, texts and handlers are applied to them.
        /// </summary>
        public Frm_Sessions(IAdxSolution padxSol, string pstrServer, string pstrPort, string pstrPath, SolutionCtrl pSolutionCtrl,
            IAdxComponent pCompRuntime, Config pConfig) : this() {
            
            _adxsolution = padxSol;
            _strPort = pstrPort;
            _strPath = pstrPath;
            _strServer = pstrServer;
            _solutionCtrl = pSolutionCtrl;
            _compRuntime = pCompRuntime;
            _cfgConfig = pConfig;
            // Both the trace helper and the text helper come from the config, so pConfig must not
            // be null.
            _traceHelper = _cfgConfig.MODULETRACE;
            _txtHelper = ResourceHelper.GetText(_cfgConfig);

            // Set the icon of the form
            this.Icon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "sageenterprise.ico", _cfgConfig);

            panelfond.BackgroundImage = (Image)ResourceHelper.GetResource(ResourceTypes.IMAGE, "dialog_background.png", _cfgConfig);
            // Icon resources are converted to bitmaps because PictureBox.Image takes an Image
            // rather than an Icon.
            icone.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "usrworld32.ico", _cfgConfig)).ToBitmap();
            pictHelp.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig)).ToBitmap();

            icone.BackColor = System.Drawing.Color.Transparent;

            this.Text = _txtHelper.GetText("tipLstUserConnect");

            titre.Text = _txtHelper.GetText("tipLstUserConnect");
            titre.BackColor = System.Drawing.Color.Transparent;
            description.Text = "";
            description.BackColor = System.Drawing.Color.Transparent;
            linkLabel1.Text = _txtHelper.GetText("mnuInfAide");
            linkLabel1.LinkClicked += LinkLabel1_LinkClicked;

            // btOk is relabeled as a refresh button and wired to the reload; because it is the
            // AcceptButton, Enter triggers the same reload.
            btOk.Text = _txtHelper.GetText("btnRefresh");
            btCancel.Text = _txtHelper.GetText("btnClose");
            btForceContinue.Text = _txtHelper.GetText("btForceContinue");

            columnHeaderID.Text = _txtHelper.GetText("hdrX3Session");
            columnHeaderPort.Text = _txtHelper.GetText("hdrPort");
            columnHeaderUser.Text = _txtHelper.GetText("hdrUser");//user
            columnHeaderFolder.Text = _txtHelper.GetText("hdrFolder");//dossier
            columnHeaderLogin.Text = _txtHelper.GetText("hdrLogin");//login
            btOk.Click += BtRefresh_Click;
        }
        #endregion
        /// <summary>
        /// Read only on the adm_ps route, to decide whether the continue button becomes visible;
        /// the psadx route never shows it.
        /// </summary>
        public bool ShowContinue { get; set; }

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Designer layout. btForceContinue starts hidden and gets its Click handler here. btCancel
        /// carries DialogResult.Cancel and is the CancelButton, so clicking it or pressing Escape
        /// closes the form.
        /// </summary>
        private void InitializeComponent() {
            icone = new PictureBox();
            titre = new Label();
            description = new Label();
            groupBox1 = new GroupBox();
            pictHelp = new PictureBox();
            linkLabel1 = new LinkLabel();
            btCancel = new Button();
            btOk = new Button();
            panelfond = new Panel();
            listView1 = new ListView();
            columnHeaderID = new ColumnHeader();
            columnHeaderPort = new ColumnHeader();
            columnHeaderUser = new ColumnHeader();
            columnHeaderFolder = new ColumnHeader();
            columnHeaderLogin = new ColumnHeader();
            tbUserMessage = new TextBox();
            btForceContinue = new Button();
            ((System.ComponentModel.ISupportInitialize)icone).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictHelp).BeginInit();
            panelfond.SuspendLayout();
            SuspendLayout();
            // 
            // icone
            // 
            icone.BackColor = System.Drawing.Color.Transparent;
            icone.Location = new System.Drawing.Point(16, 16);
            icone.Name = "icone";
            icone.Size = new System.Drawing.Size(32, 32);
            icone.SizeMode = PictureBoxSizeMode.StretchImage;
            icone.TabIndex = 1;
            icone.TabStop = false;
            // 
            // titre
            // 
            titre.BackColor = System.Drawing.Color.Transparent;
            titre.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            titre.ForeColor = System.Drawing.Color.White;
            titre.Location = new System.Drawing.Point(64, 14);
            titre.Name = "titre";
            titre.Size = new System.Drawing.Size(330, 16);
            titre.TabIndex = 2;
            titre.Text = "label1";
            // 
            // description
            // 
            description.BackColor = System.Drawing.Color.Transparent;
            description.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            description.ForeColor = System.Drawing.Color.White;
            description.Location = new System.Drawing.Point(62, 34);
            description.Name = "description";
            description.Size = new System.Drawing.Size(330, 32);
            description.TabIndex = 3;
            description.Text = "label2";
            // 
            // groupBox1
            // 
            groupBox1.FlatStyle = FlatStyle.System;
            groupBox1.Location = new System.Drawing.Point(0, 438);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(400, 3);
            groupBox1.TabIndex = 8;
            groupBox1.TabStop = false;
            // 
            // pictHelp
            // 
            pictHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            pictHelp.Location = new System.Drawing.Point(8, 514);
            pictHelp.Name = "pictHelp";
            pictHelp.Size = new System.Drawing.Size(16, 16);
            pictHelp.TabIndex = 9;
            pictHelp.TabStop = false;
            // 
            // linkLabel1
            // 
            linkLabel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            linkLabel1.BackColor = System.Drawing.Color.Transparent;
            linkLabel1.FlatStyle = FlatStyle.System;
            linkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            linkLabel1.Location = new System.Drawing.Point(32, 514);
            linkLabel1.Name = "linkLabel1";
            linkLabel1.Size = new System.Drawing.Size(136, 16);
            linkLabel1.TabIndex = 10;
            linkLabel1.TabStop = true;
            linkLabel1.Text = "linkLabel1";
            // 
            // btCancel
            // 
            btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.FlatStyle = FlatStyle.System;
            btCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btCancel.Location = new System.Drawing.Point(294, 508);
            btCancel.Name = "btCancel";
            btCancel.Size = new System.Drawing.Size(80, 24);
            btCancel.TabIndex = 11;
            btCancel.Text = "Cancel";
            // 
            // btOk
            // 
            btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btOk.FlatStyle = FlatStyle.System;
            btOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btOk.Location = new System.Drawing.Point(380, 508);
            btOk.Name = "btOk";
            btOk.Size = new System.Drawing.Size(80, 24);
            btOk.TabIndex = 12;
            btOk.Text = "OK";
            // 
            // panelfond
            // 
            panelfond.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelfond.Controls.Add(description);
            panelfond.Controls.Add(titre);
            panelfond.Controls.Add(icone);
            panelfond.Location = new System.Drawing.Point(0, 0);
            panelfond.Name = "panelfond";
            panelfond.Size = new System.Drawing.Size(483, 72);
            panelfond.TabIndex = 16;
            // 
            // listView1
            // 
            listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView1.Columns.AddRange(new ColumnHeader[] {
            columnHeaderID,
            columnHeaderPort,
            columnHeaderUser,
            columnHeaderFolder,
            columnHeaderLogin});
            listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            listView1.FullRowSelect = true;
            listView1.GridLines = true;
            listView1.Location = new System.Drawing.Point(0, 75);
            listView1.MultiSelect = false;
            listView1.Name = "listView1";
            listView1.Size = new System.Drawing.Size(484, 344);
            listView1.TabIndex = 18;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = View.Details;
            // 
            // columnHeaderID
            // 
            columnHeaderID.Width = 80;
            // 
            // columnHeaderUser
            // 
            columnHeaderUser.Width = 180;
            // 
            // columnHeaderFolder
            // 
            columnHeaderFolder.Width = 80;
            // 
            // columnHeaderLogin
            // 
            columnHeaderLogin.Width = 80;
            // 
            // tbUserMessage
            // 
            tbUserMessage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tbUserMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tbUserMessage.Location = new System.Drawing.Point(0, 425);
            tbUserMessage.Multiline = true;
            tbUserMessage.Name = "tbUserMessage";
            tbUserMessage.ReadOnly = true;
            tbUserMessage.ScrollBars = ScrollBars.Vertical;
            tbUserMessage.Size = new System.Drawing.Size(483, 70);
            tbUserMessage.TabIndex = 19;
            // 
            // btForceContinue
            // 
            btForceContinue.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btForceContinue.FlatStyle = FlatStyle.System;
            btForceContinue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btForceContinue.Location = new System.Drawing.Point(160, 508);
            btForceContinue.Name = "btForceContinue";
            btForceContinue.Size = new System.Drawing.Size(120, 24);
            btForceContinue.TabIndex = 20;
            btForceContinue.Text = "Continue";
            btForceContinue.Visible = false;
            btForceContinue.Click += BtForceContinue_Click;
            // 
            // Frm_Sessions
            // 
            AcceptButton = btOk;
            CancelButton = btCancel;
            ClientSize = new System.Drawing.Size(484, 542);
            Controls.Add(btForceContinue);
            Controls.Add(tbUserMessage);
            Controls.Add(listView1);
            Controls.Add(btOk);
            Controls.Add(btCancel);
            Controls.Add(linkLabel1);
            Controls.Add(pictHelp);
            Controls.Add(groupBox1);
            Controls.Add(panelfond);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Frm_Sessions";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Sessions";
            ((System.ComponentModel.ISupportInitialize)icone).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictHelp).EndInit();
            panelfond.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }
        /// <summary>
        /// Opens the console help topic when the help resource is found; a null resource does
        /// nothing.
        /// </summary>
        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            HelpObject theMessage = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig);
            theMessage?.ShowHelpTopic(new Button(), "CONSOLE/INDEX.htm");
        }

        /// <summary>
        /// Layout is suspended around the reload so the list and the message box are laid out once;
        /// the Boolean result of the reload is ignored here.
        /// </summary>
        private void BtRefresh_Click(object sender, EventArgs e) {
            this.SuspendLayout();
            LoadListUsers();
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Loads the full list, then keeps only the rows whose fourth column (the folder header)
        /// equals the trimmed folder. It returns false for a null or blank folder without touching
        /// the list or NbUsers, and false when the full load fails.
        /// </summary>
        public bool LoadListUsers(string pstrFolder) {
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": [Folder=\"" + pstrFolder + "\"]");
            if (string.IsNullOrEmpty(pstrFolder?.Trim()))
                return false;
            var pathFilter = pstrFolder.Trim();
            if (LoadListUsers()) {
                listView1.BeginUpdate();
                foreach (ListViewItem item in listView1.Items) {
                    // Example: with filter A, a row whose fourth cell reads "A " stays because the
                    // cell is trimmed, while a row reading B is removed and NbUsers drops by one.
                    // The comparison is case-sensitive.
                    if (!pathFilter.Equals(item.SubItems[3].Text.Trim())) {
                        listView1.Items.Remove(item);
                        NbUsers--;
                    }
                }
                listView1.EndUpdate();
                return true;
            } else {
                return false;
            }

        }
        /// <summary>
        /// Runs the full reload. It resets NbUsers and clears the list inside BeginUpdate, and
        /// every return path, here or in the two methods it hands off to, calls EndUpdate once.
        /// </summary>
        public bool LoadListUsers() {
            var solutionHelper = new SolutionHelper(_adxsolution, _compRuntime?.ToXml(), _cfgConfig);
            NbUsers = -1;
            listView1.BeginUpdate();
            listView1.Items.Clear();
            string strServerNameFile = Server.GetFullHostName(_strServer, _cfgConfig);
            string strPort = _strPort;
            bool bFull = false;
            // Without a port no row could be matched, so the load stops before contacting the
            // server.
            if (string.IsNullOrEmpty(strPort)) {
                tbUserMessage.Text = _txtHelper.GetText("errPortRequired");
                listView1.EndUpdate();
                return false;
            }
            // The main runtime's server, as a full host name, is where the command client connects
            // and what FillInGrid compares row hosts against.
            string serverName = Server.GetFullHostName(_adxsolution.ComponentRuntimeMain.ServerName, _cfgConfig);
            string pathRuntime = _adxsolution.ComponentRuntimeMain.Path;
            var adxServer = ServerProvider.GetServer(serverName, _cfgConfig);
            string adxProduct = "X3";
            // Maps four known application types to product codes, and unlisted types pass through
            // unchanged. The code is used to look up the application version and is passed on to
            // the adm_ps script.
            switch (_adxsolution.ComponentApplication.Type) {
                case "ADX":
                    adxProduct = "X3";
                    break;
                case "ABE":
                    adxProduct = "ABELX3";
                    break;
                case "INN":
                    adxProduct = "PAIE";
                    break;
                case "GEO":
                    adxProduct = "GX";
                    break;
                default:
                    adxProduct = _adxsolution.ComponentApplication.Type;
                    break;
            }
            // The port string is the filter both parsers apply to the output.
            string strRefFolder = strPort;
            // bFull is true when the form's server and the main runtime server resolve to
            // different host names.
            if (strServerNameFile != serverName) {
                bFull = true;
            }

            // This failure is reported before any client exists, so nothing needs closing.
            if (!_solutionCtrl.LoadServer(adxServer, _cfgConfig)) {
                tbUserMessage.Text = _txtHelper.GetText("errGetNbUsrConnected");
                listView1.EndUpdate();
                return false;
            }


            // The client is built from the credentials held by the loaded server. The connect
            // failure path below closes it, and each later route closes it after running its
            // command.
            var sadfsqClient = ClientBuilder.NewSadfsq(adxServer.GetHostName(), adxServer.GetPort(), adxServer.GetUser(), adxServer.GetPwd(), _cfgConfig);
            string connectResult = sadfsqClient.Connect();
            // Any reply other than the OK constant counts as a failure and is appended to the
            // message shown to the user.
            if (!AdxServer.CST_RESPONSE_OK.Equals(connectResult)) {
                tbUserMessage.Text = _txtHelper.GetText("errGetNbUsrConnected") + Config.LocalPlatformBr + connectResult;
                sadfsqClient.Close();
                listView1.EndUpdate();
                return false;
            }

            var appVer = solutionHelper.ApplicationVersion(adxProduct); //#58075 gestion seulement des environnements 7.5 et 8
            // adm_ps scripts are tried only for a known version with a major below 130, such as
            // 95.30; a null version or 130.x goes straight to psadx. A missing script or an
            // unknown database type also breaks out to psadx on the same open client.
            if (appVer != null && appVer.Major < 130) {
                // On Unix the script name is checked without an extension and with forward
                // slashes; the other branch checks the .bat name with backslashes.
                if (ConfigCST.CST_UNIX.Equals(sadfsqClient.Platform)) {
                    switch (_adxsolution.ComponentDatabase.Type?.ToUpper()) {
                        case "ORACLE":
                            //adm_ps file exists?
                            if (AdxServer.CST_RESPONSE_OK.Equals(sadfsqClient.IsFileExist(pathRuntime + "/ebin/adm_ps_ora"
                            )))
                            {
                                // The third argument is the product code and the sixth is the port
                                // string, so inside LoadListUserSessions pstrRefFolder holds the
                                // product code and pstrPort holds the port.
                                return LoadListUserSessions(sadfsqClient, pathRuntime, adxProduct, solutionHelper.GetOracleSystemLogin(), solutionHelper.GetOracleSystemPwd()
                                     , strRefFolder, bFull, appVer, solutionHelper);
                            }
                            break;
                        case "AZUREPOOL":
                        case "SQLSERVER":
                            //adm_ps file exists?
                            if (AdxServer.CST_RESPONSE_OK.Equals(sadfsqClient.IsFileExist(pathRuntime + "/ebin/adm_ps_sql"
                            )))
                            {
                                return LoadListUserSessions(sadfsqClient, pathRuntime, adxProduct, solutionHelper.GetSqlServerLogin(), solutionHelper.GetSqlServerPassword()
                                     , strRefFolder, bFull, appVer, solutionHelper);
                            }
                            break;
                        default:
                            // Only logged; control then falls through to the psadx route.
                            _traceHelper.Error("Unknown database type " + _adxsolution.ComponentDatabase.Type + ". (LibAdm.LoadListUsers)");
                            break;
                    }
                } else {
                    switch (_adxsolution.ComponentDatabase.Type?.ToUpper()) {
                        case "ORACLE":
                            //adm_ps file exists?
                            if (AdxServer.CST_RESPONSE_OK.Equals(sadfsqClient.IsFileExist(pathRuntime + "\\ebin\\adm_ps_ora.bat"
                            )))
                            {
                                return LoadListUserSessions(sadfsqClient, pathRuntime, adxProduct, solutionHelper.GetOracleSystemLogin(), solutionHelper.GetOracleSystemPwd()
                                     , strRefFolder, bFull, appVer, solutionHelper);
                            }
                            break;
                        case "AZUREPOOL":
                        case "SQLSERVER":
                            //adm_ps file exists?
                            if (AdxServer.CST_RESPONSE_OK.Equals(sadfsqClient.IsFileExist(pathRuntime + "\\ebin\\adm_ps_sql.bat"
                            )))
                            {
                                return LoadListUserSessions(sadfsqClient, pathRuntime, adxProduct, solutionHelper.GetSqlServerLogin(), solutionHelper.GetSqlServerPassword()
                                     , strRefFolder, bFull, appVer, solutionHelper);
                            }
                            break;
                        default:
                            _traceHelper.Error("Unknown database type " + _adxsolution.ComponentDatabase.Type + ". (LibAdm.LoadListUsers)");
                            break;
                    }
                }
            }

            return LoadListUsersPsAdx(sadfsqClient, pathRuntime, strRefFolder, bFull);
        }

        /// <summary>
        /// Runs the adm_ps script built for the client's platform and closes the client. It then
        /// either reports the failure in red or fills the grid from the semicolon-separated output.
        /// It relies on LoadListUsers having begun the list update.
        /// </summary>
        private bool LoadListUserSessions(ISadFsq psadfsqClient, string pathRuntime, string pstrRefFolder, string psqlSystemLogin, string sqlSystemPWd, string pstrPort, bool pbFull,
            Version applicationVersion, SolutionHelper solutionHelper) {
            btForceContinue.Visible = ShowContinue;
            string strOut;
            string strErr;
            string ret;
            if (ConfigCST.CST_UNIX.Equals(psadfsqClient.Platform)) {
                string cmd = GenAdmPsScriptUnix(pathRuntime, pstrRefFolder, psqlSystemLogin, sqlSystemPWd, solutionHelper);
                ret = psadfsqClient.RunUnixCmd(cmd, false, out strOut, out strErr);
            } else {
                string cmd = GenAdmPsScriptWindows(pathRuntime, pstrRefFolder, psqlSystemLogin, sqlSystemPWd, solutionHelper, applicationVersion);
                ret = psadfsqClient.RunDosCmd(cmd, out strOut, out strErr);
            }

            psadfsqClient.Close();

            // Resets the message colour so a red error from an earlier run does not tint this
            // run's count.
            tbUserMessage.ForeColor = System.Drawing.SystemColors.WindowText;
            // A run fails when the reply is not OK, stderr is not blank, or stdout contains Error
            // or Invalid column in any case, so a script that returns OK can still be treated as
            // failed.
            if (!AdxServer.CST_RESPONSE_OK.Equals(ret)
                || !string.IsNullOrEmpty(strErr?.Trim())
                || (!string.IsNullOrEmpty(strOut) && strOut?.IndexOf("Error", System.StringComparison.InvariantCultureIgnoreCase) >= 0)
                ||  (strOut?.IndexOf("Invalid column", System.StringComparison.InvariantCultureIgnoreCase) >= 0)
            ){
                var eMsg = _txtHelper.GetText("errGetNbUsrConnected") + Config.LocalPlatformBr + strErr;
                // A -s in stderr adds a hint naming the environment file the script sources:
                // .profile on Unix and bin/env.bat elsewhere.
                if (strErr.Contains("-s")) {
                    string envfile = pathRuntime + psadfsqClient.PfSeparator + " " +
                                     (ConfigCST.CST_UNIX.Equals(psadfsqClient.Platform)
                                         ? ".profile"
                                         : "bin" + psadfsqClient.PfSeparator + "env.bat");
                    eMsg += "There's probably an error in file " + envfile + ", or in the environment variables.";
                }

                if (strOut.IndexOf("Invalid column", StringComparison.InvariantCultureIgnoreCase) >= 0) {
                    eMsg += "Your application is probably not up to date. Please check you patches and Application version. ";
                }

                // Stdout is appended last so the whole script output reaches both the trace and
                // the message box.
                if (!string.IsNullOrEmpty(strOut)) {
                    eMsg += Config.LocalPlatformBr + strOut;
                }

                _traceHelper.Warning(eMsg);
                tbUserMessage.Text = eMsg;
                tbUserMessage.ForeColor = System.Drawing.Color.Red;
                // Refresh repaints the message at once instead of on the next paint cycle.
                tbUserMessage.Refresh();
                listView1.EndUpdate();
                return false;
            }

            // FillInGrid resets NbUsers to 0 and counts each row it adds.
            FillInGrid(pstrPort, pbFull, strOut, psadfsqClient);

            listView1.EndUpdate();
            if (NbUsers == -1) {
                NbUsers = 0;
            }
            tbUserMessage.Text = _txtHelper.GetText("lblNbUsrConnected") + " " + NbUsers;
            return true;
        }

        /// <summary>
        /// Builds a cmd batch that switches to the runtime path's drive, changes into that path,
        /// calls bin\env.bat, changes to tmp and runs the adm_ps script. The drive switch is needed
        /// because cd alone does not change the current drive; for example, the path D:\rt gives
        /// the first line D:.
        /// </summary>
        private string GenAdmPsScriptWindows(string pstrPathRuntime, string refFolder, string psqlSystemLogin, string pstrSqlSystemPWd, SolutionHelper solutionHelper,
            Version applicationVersion) {
            string retcmd = pstrPathRuntime.Substring(0, 1) + ":" + "\r\n"
                   + "cd " + pstrPathRuntime + "\r\n"
                   + "call " + pstrPathRuntime + "\\bin\\env.bat" + "\r\n"
                   + "cd tmp" + "\r\n"
                ;

            switch (_adxsolution.ComponentDatabase.Type?.ToUpper()) {
                case "ORACLE":
                    var adm_ps_ora = pstrPathRuntime + "\\ebin\\adm_ps_ora.bat";
                    var adm_ps_ora2 = adm_ps_ora;
                    // Versions from 90.23 on pick the "2" script: 90.23, 91.5 and 95.30 do, 90.22
                    // does not. A null version never picks it.
                    if (applicationVersion >= new Version(90, 23)) {
                        adm_ps_ora2 = pstrPathRuntime + "\\ebin\\adm_ps_ora2.bat";
                    }

                    // IF EXIST runs the 2 script when it exists and the plain one otherwise; below
                    // 90.23 both names are the same, so either branch runs the plain script.
                    retcmd += "IF EXIST \"" + adm_ps_ora2 + "\" (" + "\r\n";
                    // The arguments are refFolder, then the login only when
                    // HasLoginPasswordVariables is true, then the password. An omitted login
                    // leaves two adjacent spaces that the shell reads as one separator, so the
                    // password becomes the second argument.
                    retcmd += adm_ps_ora2 + " "
                        + refFolder + " "
                        + (solutionHelper.HasLoginPasswordVariables() ? psqlSystemLogin : string.Empty) + " "
                        + pstrSqlSystemPWd + "\r\n";
                    retcmd += ") ELSE (" + "\r\n";
                    retcmd += adm_ps_ora + " "
                        + refFolder + " "
                        + (solutionHelper.HasLoginPasswordVariables() ? psqlSystemLogin : string.Empty) + " "
                        + pstrSqlSystemPWd + "\r\n";
                    retcmd += ")" + "\r\n";
                    break;
                case "AZUREPOOL":
                case "SQLSERVER":
                    var adm_ps_sql = pstrPathRuntime + "\\ebin\\adm_ps_sql.bat";
                    var adm_ps_sql2 = adm_ps_sql;
                    if (applicationVersion >= new Version(90, 23)) {
                        adm_ps_sql2 = pstrPathRuntime + "\\ebin\\adm_ps_sql2.bat";
                    }

                    retcmd += "IF EXIST \"" + adm_ps_sql2 + "\" (" + "\r\n";
                    retcmd += adm_ps_sql2 + " "
                                  + refFolder + " "
                                  + (solutionHelper.HasLoginPasswordVariables() ? psqlSystemLogin : string.Empty) + " "
                                  + pstrSqlSystemPWd + "\r\n";
                    retcmd += ") ELSE (" + "\r\n";
                    retcmd += adm_ps_sql + " "
                              + refFolder + " "
                              + (solutionHelper.HasLoginPasswordVariables() ? psqlSystemLogin : string.Empty) + " "
                              + pstrSqlSystemPWd + "\r\n";
                    retcmd += ")" + "\r\n";
                    break;
                default:
                    // For an unknown type the error is logged and only the setup lines are
                    // returned.
                    _traceHelper.Error("Unknown database type  " + _adxsolution.ComponentDatabase.Type + ". (LibAdm.GenAdmPsScriptWindows)");
                    break;
            }

            return retcmd;
        }

        /// <summary>
        /// Unix counterpart: builds a sh script that changes to the runtime path, sources its
        /// .profile, changes to tmp and runs the adm_ps script. The script is chosen with the same
        /// 90.23 rule and gets the same argument layout as the Windows builder.
        /// </summary>
        private string GenAdmPsScriptUnix(string pstrPathRuntime, string refFolder, string psqlSystemLogin, string pstrSqlSystemPWd, SolutionHelper solutionHelper) {
            string retcmd = "#!/bin/sh" + "\n";
            retcmd += "cd " + pstrPathRuntime + "\n";
            retcmd += ". " + pstrPathRuntime + "/.profile " + "\n";
            retcmd += "cd tmp " + "\n";
            // The version is looked up again by refFolder, which here holds the product code, the
            // same key the caller used.
            var applicationVersion = solutionHelper.ApplicationVersion(refFolder);
            switch (_adxsolution.ComponentDatabase.Type?.ToUpper()) {
                case "ORACLE":
                    var adm_ps_ora = pstrPathRuntime + "/ebin/adm_ps_ora";
                    var adm_ps_ora2 = adm_ps_ora;
                    if (applicationVersion >= new Version(90, 23)) {
                        adm_ps_ora2 = pstrPathRuntime + "/ebin/adm_ps_ora2";
                    }

                    // The -f test falls back to the plain script when the 2 script is absent.
                    retcmd += "if [ -f \"" + adm_ps_ora2 + "\" ]; then " + "\n";
                    retcmd += adm_ps_ora2 + " "
                              + refFolder + " "
                              + (solutionHelper.HasLoginPasswordVariables() ? psqlSystemLogin : string.Empty) + " "
                              + pstrSqlSystemPWd + "\n";
                    retcmd += "else " + "\n";
                    retcmd += adm_ps_ora + " "
                              + refFolder + " "
                              + (solutionHelper.HasLoginPasswordVariables() ? psqlSystemLogin : string.Empty) + " "
                              + pstrSqlSystemPWd + "\n";
                    retcmd += "fi " + "\n";
                    break;
                case "AZUREPOOL":
                case "SQLSERVER":
                    var adm_ps_sql = pstrPathRuntime + "/ebin/adm_ps_sql";
                    var adm_ps_sql2 = adm_ps_sql;
                    if (applicationVersion >= new Version(90, 23)) {
                        adm_ps_sql2 = pstrPathRuntime + "/ebin/adm_ps_sql2";
                    }

                    retcmd += "if [ -f \"" + adm_ps_sql2 + "\" ]; then " + "\n";
                    retcmd += adm_ps_sql2 + " "
                                  + refFolder + " "
                                  + (solutionHelper.HasLoginPasswordVariables() ? psqlSystemLogin : string.Empty) + " "
                                  + pstrSqlSystemPWd + "\n";
                    retcmd += "else " + "\n";
                    retcmd += adm_ps_sql + " "
                              + refFolder + " "
                              + (solutionHelper.HasLoginPasswordVariables() ? psqlSystemLogin : string.Empty) + " "
                              + pstrSqlSystemPWd + "\n";
                    retcmd += "fi " + "\n";
                    break;
                // Unlike the Windows builder, this one logs nothing for an unknown type; the
                // script then only sets up the environment.
                default:
                    break;
            }

            return retcmd;
        }

        /// <summary>
        /// Parses adm_ps output. Each line has its whitespace collapsed, is split on semicolons and
        /// is skipped unless it has at least six fields. Off Unix only lines whose trimmed fifth
        /// field equals pstrPort are kept, while on Unix no port check applies. Each kept row is
        /// classified by the host in field 5.
        /// </summary>
        private void FillInGrid(string pstrPort, bool pbFull, string strOut, ISadFsq psadfsqClient) {
            StringReader strrOut = new StringReader(strOut);
            string strLocalOut;
            string serverName = Server.GetFullHostName(_adxsolution.ComponentRuntimeMain.ServerName, _cfgConfig);
            NbUsers = 0;

            #region fillInGrid
            while ((strLocalOut = strrOut.ReadLine()) != null) {
                strLocalOut = Regex.Replace(strLocalOut, @"\s+", " "); //pour ne pas gérer les espaces multiples en les remplaçant par un seul 
                var arrLocalOut = strLocalOut.Split(';');
                if (arrLocalOut.Length >= 6) {

                    //Afficher uniquement ce qui concerne le même port
                    if (!ConfigCST.CST_UNIX.Equals(psadfsqClient.Platform))
                    {
                        if (pstrPort.Equals(arrLocalOut[4].Trim())) {
                            //Récupération du nom du server et du port
                            string pathLocalOut = arrLocalOut[5];

                            // Fields 0, 4, 5, 1 and 3 are placed in that order under the columns
                            // ID, Port, User, Folder and Login, and field 2 is dropped. Example:
                            // 7;A;x;L;1801;h with port 1801 becomes the row 7, 1801, h, A, L.
                            string[] rowLocalOut = new[] { arrLocalOut[0], arrLocalOut[4], arrLocalOut[5], arrLocalOut[1], arrLocalOut[3] };

                            //compare the local server with the server from file
                            var serverLocalOut = Server.GetFullHostName(pathLocalOut, _cfgConfig);
                            //nbUsers in function of parameters
                            if (serverName.Equals(serverLocalOut)) {
                                ////if equal show if parameter show local 
                                if (!pbFull) {
                                    // When field 5 resolves to the runtime server's host, the row
                                    // is local: it is shown and counted only when bFull is false.
                                    NbUsers++;
                                    ListViewItem itemAdo = new ListViewItem(rowLocalOut);
                                    listView1.Items.Add(itemAdo);
                                }
                            } else {
                                //If not equal show always
                                NbUsers++;
                                // A row with any other host is always shown and counted.
                                ListViewItem itemAdo = new ListViewItem(rowLocalOut);
                                listView1.Items.Add(itemAdo);
                            }
                        }
                    } else {
                        //Récupération du nom du server et du port
                        string pathLocalOut = arrLocalOut[5];

                        // Same reordering and host rule as the branch above, without the port
                        // check.
                        string[] rowLocalOut = new[] { arrLocalOut[0], arrLocalOut[4], arrLocalOut[5], arrLocalOut[1], arrLocalOut[3] };

                        //compare the local server with the server from file
                        var serverLocalOut = Server.GetFullHostName(pathLocalOut, _cfgConfig);
                        //nbUsers in function of parameters
                        if (serverName.Equals(serverLocalOut)) {
                            ////if equal show if parameter show local 
                            if (!pbFull) {
                                NbUsers++;
                                ListViewItem itemAdo = new ListViewItem(rowLocalOut);
                                listView1.Items.Add(itemAdo);
                            }
                        } else {
                            //If not equal show always
                            NbUsers++;
                            ListViewItem itemAdo = new ListViewItem(rowLocalOut);
                            listView1.Items.Add(itemAdo);
                        }
                    }
                }
            }

            #endregion

        }
        /// <summary>
        /// Fallback listing: runs psadx -nfpx after the same environment setup the adm_ps scripts
        /// use, closes the client, then parses the space-separated table into rows. It relies on
        /// LoadListUsers having begun the list update.
        /// </summary>
        private bool LoadListUsersPsAdx(ISadFsq psadfsqClient, string pstrPathRuntime, string pstrPort, bool pbFull) {
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": " + $"[sadfsq=\"{psadfsqClient}\",Path=\"{pstrPathRuntime}\",Port=\"{pstrPort}\",Full=\"{pbFull}\"]");
            string cmd;
            string strOut;
            string strErr;
            string ret;
            if (ConfigCST.CST_UNIX.Equals(psadfsqClient.Platform)) {
                cmd = "cd " + pstrPathRuntime + "\n"
                      + ". " + pstrPathRuntime + "/.profile " + "\n"
                      + "cd tmp " + "\n"
                      + pstrPathRuntime + "/bin/psadx -nfpx";

                ret = psadfsqClient.RunUnixCmd(cmd, false, out strOut, out strErr);
            } else {
                cmd = pstrPathRuntime.Substring(0, 1) + ":" + "\r\n"
                   + "cd " + pstrPathRuntime + "\r\n"
                   + "call " + pstrPathRuntime + "\\bin\\env.bat " + "\r\n"
                   + "cd tmp " + "\r\n"
                   + pstrPathRuntime + "\\bin\\psadx.exe -nfpx";
                ret = psadfsqClient.RunDosCmd(cmd, out strOut, out strErr);
            }
            psadfsqClient.Close();
            // Any non-OK reply or non-blank stderr is a failure; the full command text is written
            // to the trace only at debug level.
            if (!AdxServer.CST_RESPONSE_OK.Equals(ret) || strErr.Trim() != "") {
                _traceHelper.Debug(_txtHelper.GetText("errGetNbUsrConnected") + "   Cmd: " + cmd + "   strErr: " + strErr);
                tbUserMessage.Text = _txtHelper.GetText("errGetNbUsrConnected") + strErr;
                listView1.EndUpdate();
                return false;
            }

            StringReader strrOut = new StringReader(strOut);
            // The first two output lines are skipped without being checked.
            strrOut.ReadLine();
            strrOut.ReadLine();
            string strLocalOut;
            NbUsers = 0;

            #region fillInGrid
            while ((strLocalOut = strrOut.ReadLine()) != null) {
                //  S1996     lornetro    15057   00:15:54   INFO     ./pm/pmsem/processus.pm block_id: 501186 Phase: 1 Action(90): ADMTSI7 
                //            0         1         2         3         4         5         6         7         8       
                //            012345678901234567890123456789012345678901234567890123456789012345678901234567890

                //Dans le cas d'un process SYRACUSE le pm n'existe pas donc pas dans le retour : Paramètre non renseigné en table
                //ss30069:00  501186 99999 etbstd            -        lornetro     INFO     ./pm/pmsem/processus.pm block:  501186 Phase: 1 Action(90): AAAA                                               

                strLocalOut = Regex.Replace(strLocalOut, @"\s+", " "); //pour ne pas gérer les espaces multiples en les remplaçant par un seul 
                // Lines are split on single spaces after collapsing. A line that began with
                // whitespace yields an empty first token, which moves every field one place to the
                // right.
                var arrLocalOut = strLocalOut.Split(' ');
                if (arrLocalOut.Length >= 6) {
                    //avec les Splits ci-dessus le PORT peut changer de place
                    if (arrLocalOut[1].StartsWith(pstrPort + ":")) {
                        // Token 1 must start with the port and a colon. With port 1801, 1801:p
                        // contains :p after position 0, so it is a local row shown only when bFull
                        // is false, while 1801:12 is always shown. Whole token arrays become the
                        // rows, so the columns show the first five tokens.
                        if (arrLocalOut[1].IndexOf(":p") > 0) {
                            if (!pbFull) {
                                NbUsers++;
                                var itemAdo = new ListViewItem(arrLocalOut);
                                listView1.Items.Add(itemAdo);
                            }
                        } else {
                            NbUsers++;
                            var itemAdo = new ListViewItem(arrLocalOut);
                            listView1.Items.Add(itemAdo);
                        }
                    }
                }
            }

            #endregion

            // Column widths are fitted to the psadx content; the adm_ps route does not resize
            // them.
            UIHelper.AutoResizeColumns(listView1);
            listView1.EndUpdate();
            if (NbUsers == -1) {
                NbUsers = 0;
            }
            tbUserMessage.Text = _txtHelper.GetText("lblNbUsrConnected") + " " + NbUsers;
            return true;
        }

        /// <summary>
        /// Overwrites NbUsers with 2 whatever the list holds and sets DialogResult to Yes, which
        /// closes the form when it is shown with ShowDialog.
        /// </summary>
        private void BtForceContinue_Click(object sender, EventArgs e) {
            NbUsers = 2;
            DialogResult = DialogResult.Yes;
        }
    }
    #endregion

}
