/*
 * A wizard page that asks whether to transfer a second folder along with the chosen one, for that
 * folder's name and for a login and password, and shows a message line. The wizard fills and reads
 * the page's text boxes and message label directly. TransferHistoryFolder and FolderHistory report
 * the choice. Reinitialize resets every field, and the check box's CheckedChanged handler turns
 * the name box on or off.
 */
using System.Drawing;
using System.Windows.Forms;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Solution.Forms.Components
{
    /// <summary>
    /// Wizard page for the history folder that goes with the transferred folder: whether to
    /// transfer it, its name, and the login used on the source.
    /// </summary>
    public class WizardFrameHisto : WizardFrameBase
    {
        private CheckBox cbTransferHisto;
        private Label lbHisto;
        private TextBox tbHisto;
        private Label lbLogin;
        private TextBox tbLogin;
        private Label lbPassword;
        private TextBox tbPassword;
        private Label labelMesg;

        public WizardFrameHisto()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The controls must exist before their texts are set, so InitializeComponent runs first
        /// and Reinitialize runs last.
        /// </summary>
        public WizardFrameHisto(IAdxSolution solutionSrc, string folderSrc, SolutionCtrl solutionCtrl, Config pConfig)
            : base(solutionCtrl, pConfig)
        {
            InitializeComponent();
            SolutionSrc = solutionSrc;
            FolderSrc = folderSrc;
            cbTransferHisto.Text = _txtHelper.GetText("lblImportHistoFolder");
            lbHisto.Text = _txtHelper.GetText("lblHistoFolder");
            lbLogin.Text = _txtHelper.GetText("lblAdxUser");
            lbPassword.Text = _txtHelper.GetText("lblAdxPwd");
            Reinitialize();
        }

        /// <summary>
        /// Solution the folder comes from.
        /// </summary>
        public IAdxSolution SolutionSrc { get; set; }

        /// <summary>
        /// Folder whose history folder is chosen here.
        /// </summary>
        public string FolderSrc { get; set; }

        public bool TransferHistoryFolder
        {
            get { return cbTransferHisto.Checked; }
        }

        public string FolderHistory
        {
            get { return tbHisto.Text; }
        }

        public TextBox TbHisto
        {
            get { return tbHisto; }
        }

        public TextBox TbLogin
        {
            get { return tbLogin; }
        }

        public TextBox TbPassword
        {
            get { return tbPassword; }
        }

        public Label LabelMesg
        {
            get { return labelMesg; }
        }

        /// <summary>
        /// Clear the choice made for an earlier folder.
        /// </summary>
        public void Reinitialize()
        {
            // If the box was cleared on an earlier visit, checking it again raises CheckedChanged,
            // which enables the name box again.
            cbTransferHisto.Checked = true;
            tbHisto.Text = string.Empty;
            tbLogin.Text = string.Empty;
            tbPassword.Text = string.Empty;
            labelMesg.Text = string.Empty;
        }

        private void CbTransferHisto_CheckedChanged(object sender, System.EventArgs e)
        {
            // This only enables or disables the box, and FolderHistory still returns its text when
            // the box is unchecked.
            tbHisto.Enabled = cbTransferHisto.Checked;
        }

        /// <summary>
        /// The base constructor runs before this one and has already built panel1, so the controls
        /// go into it.
        /// </summary>
        private void InitializeComponent()
        {
            cbTransferHisto = new CheckBox();
            lbHisto = new Label();
            tbHisto = new TextBox();
            lbLogin = new Label();
            tbLogin = new TextBox();
            lbPassword = new Label();
            tbPassword = new TextBox();
            labelMesg = new Label();
            panel1.SuspendLayout();
            SuspendLayout();
            cbTransferHisto.Location = new Point(20, 20);
            cbTransferHisto.Size = new Size(400, 24);
            cbTransferHisto.Checked = true;
            cbTransferHisto.CheckedChanged += CbTransferHisto_CheckedChanged;
            lbHisto.Location = new Point(20, 60);
            lbHisto.Size = new Size(180, 20);
            tbHisto.Location = new Point(210, 58);
            tbHisto.Size = new Size(150, 20);
            tbHisto.MaxLength = 10;
            tbHisto.CharacterCasing = CharacterCasing.Upper;
            lbLogin.Location = new Point(20, 100);
            lbLogin.Size = new Size(180, 20);
            tbLogin.Location = new Point(210, 98);
            tbLogin.Size = new Size(150, 20);
            lbPassword.Location = new Point(20, 130);
            lbPassword.Size = new Size(180, 20);
            tbPassword.Location = new Point(210, 128);
            tbPassword.Size = new Size(150, 20);
            tbPassword.PasswordChar = '*';
            labelMesg.Location = new Point(20, 170);
            labelMesg.Size = new Size(540, 40);
            panel1.Controls.AddRange(new Control[] { cbTransferHisto, lbHisto, tbHisto, lbLogin, tbLogin, lbPassword, tbPassword, labelMesg });
            Name = "WizardFrameHisto";
            Size = new Size(590, 300);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
