using System.Drawing;
using System.Windows.Forms;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Solution.Forms.Components
{
    /// <summary>
    /// Wizard page (and properties panel part) with the name, label and comment of a solution.
    /// </summary>
    public class WizardFrameNewSol : WizardFrameBase
    {
        /// <summary>
        /// Public so that callers read and write the texts directly.
        /// </summary>
        public TextBox txtName;
        public TextBox txtLabel;
        public TextBox txtComment;
        private Label lbName;
        private Label lbLabel;
        private Label lbComment;

        public WizardFrameNewSol()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The comment starts empty.
        /// </summary>
        public WizardFrameNewSol(string name, string label, SolutionCtrl solutionCtrl, Config pConfig)
            : this(name, label, string.Empty, solutionCtrl, pConfig)
        {
        }

        public WizardFrameNewSol(string name, string label, string comment, SolutionCtrl solutionCtrl, Config pConfig)
            : base(solutionCtrl, pConfig)
        {
            InitializeComponent();
            lbName.Text = _txtHelper.GetText("hdrName");
            lbLabel.Text = _txtHelper.GetText("hdrLabel");
            lbComment.Text = _txtHelper.GetText("hdrComment");
            // Set after InitializeComponent, which creates the boxes.
            txtName.Text = name;
            txtLabel.Text = label;
            txtComment.Text = comment;
        }

        private void InitializeComponent()
        {
            lbName = new Label();
            txtName = new TextBox();
            lbLabel = new Label();
            txtLabel = new TextBox();
            lbComment = new Label();
            txtComment = new TextBox();
            panel1.SuspendLayout();
            SuspendLayout();
            lbName.Location = new Point(20, 20);
            lbName.Size = new Size(150, 20);
            txtName.Location = new Point(180, 18);
            txtName.Size = new Size(200, 20);
            txtName.Name = "txtName";
            lbLabel.Location = new Point(20, 55);
            lbLabel.Size = new Size(150, 20);
            txtLabel.Location = new Point(180, 53);
            txtLabel.Size = new Size(330, 20);
            txtLabel.Name = "txtLabel";
            lbComment.Location = new Point(20, 90);
            lbComment.Size = new Size(150, 20);
            txtComment.Location = new Point(180, 88);
            txtComment.Size = new Size(330, 120);
            txtComment.Multiline = true;
            txtComment.ScrollBars = ScrollBars.Vertical;
            txtComment.Name = "txtComment";
            panel1.Controls.AddRange(new Control[] { lbName, txtName, lbLabel, txtLabel, lbComment, txtComment });
            Name = "WizardFrameNewSol";
            Size = new Size(540, 281);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
