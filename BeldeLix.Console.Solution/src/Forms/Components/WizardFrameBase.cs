using System.Windows.Forms;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.Solution.Forms.Components
{
    /// <summary>
    /// Base of the wizard pages: a user control whose panel1 fills it and holds the page's
    /// controls, with the solution controller, configuration, texts and trace of the wizard.
    /// </summary>
    public class WizardFrameBase : UserControl
    {
        protected SolutionCtrl _solutionCtrl;
        protected Config _cfgConfig;
        protected IText _txtHelper;
        protected ITrace _traceHelper;

        protected Panel panel1;
        protected ToolTip toolTip1;
        private System.ComponentModel.IContainer baseComponents;

        /// <summary>
        /// Designer constructor: builds the panel only; no texts or controller are set.
        /// </summary>
        public WizardFrameBase()
        {
            InitializeBase();
        }

        public WizardFrameBase(SolutionCtrl solutionCtrl, Config pConfig)
        {
            _solutionCtrl = solutionCtrl;
            _cfgConfig = pConfig;
            _txtHelper = ResourceHelper.GetText(pConfig);
            _traceHelper = pConfig.MODULETRACE;
            InitializeBase();
        }

        /// <summary>
        /// Set the controller and configuration of a page built by the designer constructor.
        /// </summary>
        public virtual void SetConfig(SolutionCtrl solutionCtrl, Config pConfig)
        {
            _solutionCtrl = solutionCtrl;
            _cfgConfig = pConfig;
            _txtHelper = ResourceHelper.GetText(pConfig);
            _traceHelper = pConfig.MODULETRACE;
        }

        /// <summary>
        /// Tells whether the page may be left with Next; a page with checks overrides it.
        /// </summary>
        public virtual bool IsValid()
        {
            return true;
        }

        private void InitializeBase()
        {
            baseComponents = new System.ComponentModel.Container();
            toolTip1 = new ToolTip(baseComponents);
            panel1 = new Panel();
            SuspendLayout();
            panel1.Dock = DockStyle.Fill;
            panel1.Name = "panel1";
            Controls.Add(panel1);
            Name = "WizardFrameBase";
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                baseComponents?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
