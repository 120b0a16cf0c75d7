using System;
using System.Drawing;
using System.Windows.Forms;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;

namespace BeldeLix.Console.CommonControls
{
    /// <summary>
    /// Login dialog for an administration server: asks port, account and password, checks them by
    /// asking the server for its ADXDIR, and on success copies them into the server object.
    /// </summary>
    public class AdxAccountForm : Form
    {
        /// <summary>
        /// Used for text lookup, resource lookup, error tracing and building the client that checks
        /// the account.
        /// </summary>
        protected readonly Config _cfgConfig;
        protected readonly IText _txtHelper;

        protected Panel panel1;
        protected Label titleLabel;
        protected Label descriptionLabel;
        protected Label adminLabel;
        protected Label serverLabel;
        protected Label portLabel;
        protected TextBox portTextBox;
        protected Label accountlabel;
        protected TextBox userTextBox;
        protected Label pwdLabel;
        protected TextBox pwdTextBox;
        protected CheckBox savePwdCheckBox;
        protected Label resultLabel;
        protected Button btOk;
        protected Button btCancel;

        public AdxAccountForm(IServer pServer, Config pConfig)
        {
            AdxServer = pServer;
            _cfgConfig = pConfig;
            _txtHelper = ResourceHelper.GetText(pConfig);

            // Must run before the texts below are set, because the controls are created there.
            InitializeComponent();

            Text = _txtHelper.GetText("titAdxLogin");
            titleLabel.Text = _txtHelper.GetText("lblAdxLogin");
            adminLabel.Text = _txtHelper.GetText("lblServer");
            serverLabel.Text = pServer.GetHostName();
            portLabel.Text = _txtHelper.GetText("lblPort");
            accountlabel.Text = _txtHelper.GetText("lblUser");
            pwdLabel.Text = _txtHelper.GetText("lblPwd");
            savePwdCheckBox.Text = _txtHelper.GetText("lblSavePwd");
            btOk.Text = _txtHelper.GetText("btnOk");
            btCancel.Text = _txtHelper.GetText("btnCancel");
            resultLabel.Text = "";

            // Prefilled from the server object, which changes only after a successful check.
            portTextBox.Text = pServer.GetPort();
            userTextBox.Text = pServer.GetUser();
            pwdTextBox.Text = pServer.GetPwd();
        }

        /// <summary>
        /// The server whose account is edited.
        /// </summary>
        public IServer AdxServer { get; }

        /// <summary>
        /// True when the user asked to keep the password.
        /// </summary>
        public bool BSavePwd
        {
            // Read by the caller once the dialog closes; this form does not store the password
            // itself.
            get { return savePwdCheckBox.Checked; }
        }

        public void SetTitle(string pstrTitle)
        {
            titleLabel.Text = pstrTitle;
        }

        public void SetDescription(string pstrDescription)
        {
            descriptionLabel.Text = pstrDescription;
        }

        /// <summary>
        /// Checks the account against the server; on success it is copied into the server object
        /// and the dialog closes with OK.
        /// </summary>
        protected virtual void BtOk_Click(object sender, EventArgs e)
        {
            string ret;
            // The catch below turns every exception into a result, so the cursor is always
            // restored.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                using (IAdxdWhat adxWhat = ClientBuilder.NewAdxdWhat(AdxServer.GetHostName(), portTextBox.Text, userTextBox.Text, pwdTextBox.Text, _cfgConfig))
                {
                    ret = adxWhat.AskWhat(CommCST.CST_ADXDIR);
                }
            }
            catch (Exception exp)
            {
                _cfgConfig.MODULETRACE.Error(exp);
                // The error prefix sends exceptions down the same failure path as an error
                // reported by the server.
                ret = CommCST.CST_ERR_MESSAGE_PREFIX + "UNKNOW - " + exp.Message;
            }
            Cursor.Current = Cursors.Default;

            // A null reply counts as a failure. On failure the server object is left unchanged and
            // the dialog stays open.
            if (ret == null || ret.StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX))
            {
                // A missing icon leaves the label without an image.
                resultLabel.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "error16.ico", _cfgConfig))?.ToBitmap();
                resultLabel.Text = _txtHelper.GetText("errConnectEchec");
                MessageBox.Show(_txtHelper.GetText("errConnectEchec") + " : " + ret, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The values typed are copied only after the server has accepted them.
            AdxServer.SetPort(portTextBox.Text);
            AdxServer.SetUser(userTextBox.Text);
            AdxServer.SetPwd(pwdTextBox.Text);
            resultLabel.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "check16.ico", _cfgConfig))?.ToBitmap();
            resultLabel.Text = _txtHelper.GetText("msgTitConnectOk");
            // btOk has no DialogResult of its own, so only this line closes the dialog with OK.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            panel1 = new Panel();
            titleLabel = new Label();
            descriptionLabel = new Label();
            adminLabel = new Label();
            serverLabel = new Label();
            portLabel = new Label();
            portTextBox = new TextBox();
            accountlabel = new Label();
            userTextBox = new TextBox();
            pwdLabel = new Label();
            pwdTextBox = new TextBox();
            savePwdCheckBox = new CheckBox();
            resultLabel = new Label();
            btOk = new Button();
            btCancel = new Button();

            SuspendLayout();

            panel1.Dock = DockStyle.Top;
            panel1.Height = 56;
            panel1.BackColor = SystemColors.Window;
            panel1.Controls.Add(descriptionLabel);
            panel1.Controls.Add(titleLabel);

            titleLabel.Location = new Point(12, 8);
            titleLabel.Size = new Size(380, 18);
            titleLabel.Font = new Font(Font, FontStyle.Bold);
            titleLabel.BackColor = Color.Transparent;

            descriptionLabel.Location = new Point(12, 28);
            descriptionLabel.Size = new Size(380, 26);
            descriptionLabel.BackColor = Color.Transparent;

            adminLabel.Location = new Point(12, 70);
            adminLabel.Size = new Size(110, 20);
            serverLabel.Location = new Point(130, 70);
            serverLabel.Size = new Size(260, 20);

            portLabel.Location = new Point(12, 98);
            portLabel.Size = new Size(110, 20);
            portTextBox.Location = new Point(130, 96);
            portTextBox.Size = new Size(80, 20);

            accountlabel.Location = new Point(12, 126);
            accountlabel.Size = new Size(110, 20);
            userTextBox.Location = new Point(130, 124);
            userTextBox.Size = new Size(260, 20);

            pwdLabel.Location = new Point(12, 154);
            pwdLabel.Size = new Size(110, 20);
            pwdTextBox.Location = new Point(130, 152);
            pwdTextBox.Size = new Size(260, 20);
            pwdTextBox.UseSystemPasswordChar = true;

            savePwdCheckBox.Location = new Point(130, 178);
            savePwdCheckBox.Size = new Size(260, 20);

            resultLabel.Location = new Point(12, 204);
            resultLabel.Size = new Size(380, 20);
            resultLabel.ImageAlign = ContentAlignment.MiddleLeft;
            resultLabel.TextAlign = ContentAlignment.MiddleCenter;

            btOk.Location = new Point(234, 232);
            btOk.Size = new Size(75, 24);
            btOk.Click += BtOk_Click;

            btCancel.Location = new Point(317, 232);
            btCancel.Size = new Size(75, 24);
            btCancel.DialogResult = DialogResult.Cancel;

            ClientSize = new Size(404, 266);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = btOk;
            CancelButton = btCancel;

            Controls.AddRange(new Control[] { panel1, adminLabel, serverLabel, portLabel, portTextBox, accountlabel, userTextBox,
                                              pwdLabel, pwdTextBox, savePwdCheckBox, resultLabel, btOk, btCancel });
            ResumeLayout(false);
        }
    }
}
