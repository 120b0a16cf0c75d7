using System.Drawing;
using System.Windows.Forms;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Solution.Forms.Components
{
    /// <summary>
    /// Wizard page asking how the database of a new solution is given: picked among the
    /// database components the console reads from the hosts, or typed by hand.
    /// </summary>
    public class WizardFrameDBAsk : WizardFrameBase
    {
        private Label lbAsk;
        private RadioButton radioConsoleConfiguration;
        private RadioButton radioManualConfiguration;
        private bool _first = true;

        public WizardFrameDBAsk()
        {
            InitializeComponent();
        }

        public WizardFrameDBAsk(SolutionCtrl solutionCtrl, Config pConfig) : base(solutionCtrl, pConfig)
        {
            InitializeComponent();
            lbAsk.Text = _txtHelper.GetText("lblDatabaseAsk");
            radioConsoleConfiguration.Text = _txtHelper.GetText("radDatabaseConsole");
            radioManualConfiguration.Text = _txtHelper.GetText("radDatabaseManual");
        }

        /// <summary>
        /// True the first time it is read only, so the wizard presets the choice once and keeps
        /// the user's choice on later visits.
        /// </summary>
        public bool First
        {
            get
            {
                bool first = _first;
                _first = false;
                return first;
            }
        }

        /// <summary>
        /// Checked when the database is chosen among the known database components.
        /// </summary>
        public RadioButton RadioConsoleConfiguration
        {
            get { return radioConsoleConfiguration; }
        }

        private void InitializeComponent()
        {
            lbAsk = new Label();
            radioConsoleConfiguration = new RadioButton();
            radioManualConfiguration = new RadioButton();
            panel1.SuspendLayout();
            SuspendLayout();
            lbAsk.Location = new Point(20, 20);
            lbAsk.Size = new Size(540, 40);
            radioConsoleConfiguration.Location = new Point(40, 75);
            radioConsoleConfiguration.Size = new Size(500, 24);
            radioConsoleConfiguration.Name = "radioConsoleConfiguration";
            radioManualConfiguration.Location = new Point(40, 110);
            radioManualConfiguration.Size = new Size(500, 24);
            radioManualConfiguration.Name = "radioManualConfiguration";
            radioManualConfiguration.Checked = true;
            panel1.Controls.AddRange(new Control[] { lbAsk, radioConsoleConfiguration, radioManualConfiguration });
            Name = "WizardFrameDBAsk";
            Size = new Size(590, 300);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
