using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Solution.Forms.Components
{
    /// <summary>
    /// Last page of the copy and distant-folder wizards: the name of the new folder, the
    /// runtime of the target solution that runs the import, the login of the target's parent
    /// folder, the reference and copy folders, the database sizes and file group, and (for a
    /// copy inside the solution) the thread count.
    /// </summary>
    public class WizardFrameTypImp : WizardFrameBase
    {
        private readonly IAdxSolution _AdxSolDest;
        private readonly bool _remoteImport;
        private IAdxSolution _AdxSolSrc;
        /// <summary>
        /// The folder lists are read at most once per page instance.
        /// </summary>
        private bool _foldersLoaded;

        private CheckBox cbFolderNewName;
        private TextBox tbFolderName;
        private Label lbRuntime;
        private ComboBox cbRuntime;
        private Label lbUser;
        private TextBox tbUser;
        private Label lbPassword;
        private TextBox tbPassword;
        private Label lbDosRef;
        private ComboBox cbDosRef;
        private Label lbCopyFolder;
        private ComboBox cbCopyFolder;
        private Label lbSizeData;
        private TextBox tbSizeData;
        private Label lbSizeIndex;
        private TextBox tbSizeIndex;
        private CheckBox cbUseGroup;
        private MaxNumberThreads maxNumberThreads;

        public WizardFrameTypImp()
        {
            InitializeComponent();
        }

        /// <param name="adxSolDest">Solution that receives the folder.</param>
        /// <param name="remoteImport">True when the folder comes from another solution; the
        /// thread count is then not offered.</param>
        public WizardFrameTypImp(IAdxSolution adxSolDest, SolutionCtrl solutionCtrl, Config pConfig, bool remoteImport)
            : base(solutionCtrl, pConfig)
        {
            _AdxSolDest = adxSolDest;
            _remoteImport = remoteImport;
            InitializeComponent();

            cbFolderNewName.Text = _txtHelper.GetText("lblFoldNewName");
            lbUser.Text = _txtHelper.GetText("lblAdxUser");
            lbPassword.Text = _txtHelper.GetText("lblAdxPwd");
            lbDosRef.Text = _txtHelper.GetText("lblDosRef");
            lbCopyFolder.Text = _txtHelper.GetText("lblDosCop");
            lbSizeData.Text = _txtHelper.GetText("lblTablespaceData");
            lbSizeIndex.Text = _txtHelper.GetText("lblTablespaceIndex");
            cbUseGroup.Text = _txtHelper.GetText("ckbOtherFileGroup");

            // Sizes are Oracle tablespaces, the file group a SQL Server option.
            bool oracle = _AdxSolDest.ComponentDatabase?.Type == "ORACLE";
            // A solution without a database component is handled as non-Oracle.
            lbSizeIndex.Visible = tbSizeIndex.Visible = oracle;
            cbUseGroup.Visible = !oracle;
            if (!oracle)
                lbSizeData.Text = _txtHelper.GetText("lblSqlSizData");

            cbRuntime.Items.Clear();
            if (_AdxSolDest.ComponentRuntimeMains != null)
            {
                foreach (IAdxComponent runtime in _AdxSolDest.ComponentRuntimeMains)
                {
                    int index = cbRuntime.Items.Add(new RuntimeItem(runtime));
                    // Interface operands compare by reference, so only the same object as the
                    // default is preselected.
                    if (runtime == _AdxSolDest.DefaultMainRuntimeComponent)
                        cbRuntime.SelectedIndex = index;
                }
            }
            // Falls back to the first runtime. With no runtimes the index stays -1 and
            // GetDestSelectedRuntime returns null.
            if (cbRuntime.SelectedIndex < 0 && cbRuntime.Items.Count > 0)
                cbRuntime.SelectedIndex = 0;

            // The thread count is offered only for a copy inside the same solution.
            maxNumberThreads.Init(_txtHelper, !_remoteImport);
        }

        /// <summary>
        /// Solution the folder comes from.
        /// </summary>
        public IAdxSolution AdxSolSrc
        {
            get { return _AdxSolSrc; }
            set { _AdxSolSrc = value; }
        }

        /// <summary>
        /// Folder that is copied; the new name starts as this name.
        /// </summary>
        public string SourceFolder
        {
            // MaxLength does not limit text set in code, so this name can be longer than 10
            // characters until IsValid checks it.
            set { tbFolderName.Text = value; }
        }

        public CheckBox CbFolderNewName
        {
            get { return cbFolderNewName; }
        }

        public TextBox TbFolderName
        {
            get { return tbFolderName; }
        }

        public string TbUser
        {
            get { return tbUser.Text; }
        }

        public string TbPassword
        {
            get { return tbPassword.Text; }
        }

        public string TbSizeData
        {
            get { return tbSizeData.Text; }
        }

        public string TbSizeIndex
        {
            get { return tbSizeIndex.Text; }
        }

        public bool CbUseGroup
        {
            get { return cbUseGroup.Checked; }
        }

        public string CbDosRef
        {
            get { return cbDosRef.Text; }
        }

        public string CbCopyFolder
        {
            get { return cbCopyFolder.Text; }
        }

        public bool MultiThreads
        {
            // Always false for a remote import, whatever the thread control holds.
            get { return !_remoteImport && maxNumberThreads.MultiThreadsMode; }
        }

        public int MaxNumberThreads
        {
            // 0 whenever MultiThreads is false, e.g. for every remote import.
            get { return MultiThreads ? maxNumberThreads.NumberOfThreads : 0; }
        }

        /// <summary>
        /// The runtime of the target chosen to run the import, or null when none is listed.
        /// </summary>
        public IAdxComponent GetDestSelectedRuntime()
        {
            // Null when the list is empty.
            return (cbRuntime.SelectedItem as RuntimeItem)?.Runtime;
        }

        /// <summary>
        /// A new name, when asked for, must be 1 to 10 capital letters, digits or underscores;
        /// the login of the target folder is required.
        /// </summary>
        public override bool IsValid()
        {
            // Without a new name the text box is not checked at all.
            if (cbFolderNewName.Checked)
            {
                // Spaces at the ends are ignored, but not inside: " DEMO1 " passes as "DEMO1",
                // while "DEMO 1" fails the character test.
                string name = tbFolderName.Text.Trim();
                if (name.Length == 0)
                {
                    MessageBox.Show(_txtHelper.GetText("errFolderNameRequire"), _txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
                // Needed although MaxLength is 10, since SourceFolder can set a longer text.
                if (name.Length > 10)
                {
                    MessageBox.Show(_txtHelper.GetText("errFolderNameLen"), _txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
                // Any character outside capitals, digits and underscore fails, e.g. "AB-1".
                if (Regex.IsMatch(name, "[^A-Z0-9_]"))
                {
                    MessageBox.Show(name + " : " + _txtHelper.GetText("errFolderNameValid"), _txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
            }
            // Only the login is required; an empty password passes.
            if (tbUser.Text.Trim().Length == 0)
            {
                MessageBox.Show(_txtHelper.GetText("errUserNameRequire"), _txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The reference and copy folder lists are the folders of the target solution, read
        /// when the page is first shown.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The flag is set before loading, so a load that returns null is not retried on a
            // later show.
            if (!Visible || _foldersLoaded || _AdxSolDest == null || _solutionCtrl == null)
                return;
            _foldersLoaded = true;
            XmlDocument xmlFolders = _solutionCtrl.LoadFoldersListFromAdxAdmin(_AdxSolDest, _cfgConfig);
            // With no folder data both lists stay empty.
            if (xmlFolders == null)
                return;
            foreach (XmlNode node in xmlFolders.SelectNodes("/INFOFOLDERS/ACTUAL/FOLDER"))
            {
                string folder = node.Attributes["ID"]?.InnerText;
                // Entries without an ID, and history folders (HIST = 1), are not offered.
                if (string.IsNullOrEmpty(folder) || node.Attributes["HIST"]?.InnerText == "1")
                    continue;
                // Both lists get the same folders in the same order.
                cbDosRef.Items.Add(folder);
                cbCopyFolder.Items.Add(folder);
            }
        }

        private void CbFolderNewName_CheckedChanged(object sender, EventArgs e)
        {
            tbFolderName.Enabled = cbFolderNewName.Checked;
        }

        private sealed class RuntimeItem
        {
            public RuntimeItem(IAdxComponent runtime)
            {
                Runtime = runtime;
            }

            public IAdxComponent Runtime { get; }

            public override string ToString()
            {
                // Shown as name, then server in brackets.
                return Runtime.Name + " (" + Runtime.ServerName + ")";
            }
        }

        private void InitializeComponent()
        {
            cbFolderNewName = new CheckBox();
            tbFolderName = new TextBox();
            lbRuntime = new Label();
            cbRuntime = new ComboBox();
            lbUser = new Label();
            tbUser = new TextBox();
            lbPassword = new Label();
            tbPassword = new TextBox();
            lbDosRef = new Label();
            cbDosRef = new ComboBox();
            lbCopyFolder = new Label();
            cbCopyFolder = new ComboBox();
            lbSizeData = new Label();
            tbSizeData = new TextBox();
            lbSizeIndex = new Label();
            tbSizeIndex = new TextBox();
            cbUseGroup = new CheckBox();
            maxNumberThreads = new MaxNumberThreads();
            panel1.SuspendLayout();
            SuspendLayout();

            cbFolderNewName.Location = new Point(15, 10);
            cbFolderNewName.Size = new Size(200, 22);
            cbFolderNewName.CheckedChanged += CbFolderNewName_CheckedChanged;
            tbFolderName.Location = new Point(220, 10);
            tbFolderName.Size = new Size(120, 20);
            tbFolderName.MaxLength = 10;
            tbFolderName.CharacterCasing = CharacterCasing.Upper;
            tbFolderName.Enabled = false;

            lbRuntime.Text = "Runtime";
            lbRuntime.Location = new Point(15, 40);
            lbRuntime.Size = new Size(200, 20);
            cbRuntime.Location = new Point(220, 38);
            cbRuntime.Size = new Size(250, 21);
            cbRuntime.DropDownStyle = ComboBoxStyle.DropDownList;

            lbUser.Location = new Point(15, 70);
            lbUser.Size = new Size(200, 20);
            tbUser.Location = new Point(220, 68);
            tbUser.Size = new Size(120, 20);
            lbPassword.Location = new Point(15, 96);
            lbPassword.Size = new Size(200, 20);
            tbPassword.Location = new Point(220, 94);
            tbPassword.Size = new Size(120, 20);
            tbPassword.PasswordChar = '*';

            lbDosRef.Location = new Point(15, 126);
            lbDosRef.Size = new Size(200, 20);
            cbDosRef.Location = new Point(220, 124);
            cbDosRef.Size = new Size(120, 21);
            cbDosRef.DropDownStyle = ComboBoxStyle.DropDownList;
            lbCopyFolder.Location = new Point(15, 152);
            lbCopyFolder.Size = new Size(200, 20);
            cbCopyFolder.Location = new Point(220, 150);
            cbCopyFolder.Size = new Size(120, 21);
            cbCopyFolder.DropDownStyle = ComboBoxStyle.DropDownList;

            lbSizeData.Location = new Point(15, 182);
            lbSizeData.Size = new Size(200, 20);
            tbSizeData.Location = new Point(220, 180);
            tbSizeData.Size = new Size(80, 20);
            lbSizeIndex.Location = new Point(15, 208);
            lbSizeIndex.Size = new Size(200, 20);
            tbSizeIndex.Location = new Point(220, 206);
            tbSizeIndex.Size = new Size(80, 20);
            cbUseGroup.Location = new Point(320, 180);
            cbUseGroup.Size = new Size(250, 22);

            maxNumberThreads.Location = new Point(15, 234);
            maxNumberThreads.Size = new Size(560, 60);

            panel1.Controls.AddRange(new Control[]
            {
                cbFolderNewName, tbFolderName, lbRuntime, cbRuntime, lbUser, tbUser, lbPassword, tbPassword,
                lbDosRef, cbDosRef, lbCopyFolder, cbCopyFolder, lbSizeData, tbSizeData, lbSizeIndex, tbSizeIndex,
                cbUseGroup, maxNumberThreads
            });
            Name = "WizardFrameTypImp";
            Size = new Size(590, 300);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
