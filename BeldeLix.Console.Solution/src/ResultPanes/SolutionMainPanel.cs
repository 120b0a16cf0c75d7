namespace BeldeLix.Console.Solution.ResultPanes
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using BeldeLix.Console.AdxComponents;
    using BeldeLix.Console.Modules;
    using BeldeLix.Console.Resources;
    using BeldeLix.Console.Resources.Configuration;
    using BeldeLix.Console.Resources.Help;

    /// <summary>
    /// Result pane of a solution node: the solution's name, label and host, and one row per
    /// component (application, database, runtimes, ...) with its server, version and status.
    /// </summary>
    public class SolutionMainPanel : SolutionPanelBase
    {
        private Label labelTitle;
        private ListView lvComponents;

        public SolutionMainPanel(ModuleSolution pmodSolution, IAdxSolution padxSol, Config pConfig)
            : base(pmodSolution, padxSol, pConfig)
        {
            InitializeComponent();
            lvComponents.Columns[0].Text = _txtHelper.GetText("hdrName");
            labelMainTitle.Text = _txtHelper.GetText("tbcDataAppli");
        }

        public SolutionMainPanel()
        {
            InitializeComponent();
        }

        protected override void ConstructActionMenu()
        {
            _actionMenu = new CMenuEntry[]
                             {
                                 new CMenuEntry(_txtHelper.GetText("btnRefresh"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig)),
                                 new CMenuEntry { Separator = true },
                                 new CMenuEntry(_txtHelper.GetText("btnHelp"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), HelpSolution)
                             };
            ((CMenuEntry)_actionMenu[0]).Clicked += Refresh_ButtonClick;
        }

        protected override void ContructActionToolBar()
        {
            _actionToolBar = new CToolBarButton[]
                                {
                                    new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig)) { Text = _txtHelper.GetText("btnRefresh"), ToolTipText = _txtHelper.GetText("tipRefreshSolution") },
                                    new CToolBarButton { Separator = true },
                                    new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), HelpSolution) { Text = _txtHelper.GetText("btnHelp"), ToolTipText = _txtHelper.GetText("tipHelp") }
                                };
            ((CToolBarButton)_actionToolBar[0]).Clicked += Refresh_ButtonClick;
        }

        protected override SolutionScreenType ScreenType => SolutionScreenType.SOLUTION;

        protected override void Refresh_ButtonClick(object sender, EventArgs e)
        {
            Launch();
        }

        public override bool Load()
        {
            return true;
        }

        /// <summary>
        /// Fill the title and the component list from the solution.
        /// </summary>
        public override void Launch()
        {
            labelTitle.Text = _adxSolution.Name + " - " + _adxSolution.Label + " (" + _adxSolution.Server + ")";
            lvComponents.BeginUpdate();
            lvComponents.Items.Clear();
            foreach (IAdxComponent comp in _adxSolution.Components)
            {
                lvComponents.Items.Add(new ListViewItem(new[]
                {
                    comp.Name, comp.Family, comp.Type, comp.ServerName, comp.Version, comp.Status.ToString()
                }) { Tag = comp });
            }
            lvComponents.EndUpdate();
        }

        public override bool Release()
        {
            return true;
        }

        /// <summary>
        ///     Aide de la solution
        /// </summary>
        public void HelpSolution(object sender, EventArgs e)
        {
            HelpObject helpConnect = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig);
            helpConnect?.ShowHelpTopic(new Button(), "CONSOLE/INDEX.htm");
        }

        private void InitializeComponent()
        {
            labelTitle = new Label();
            lvComponents = new ListView();
            SuspendLayout();
            labelTitle.Dock = DockStyle.Top;
            labelTitle.Height = 32;
            labelTitle.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            lvComponents.Dock = DockStyle.Fill;
            lvComponents.FullRowSelect = true;
            lvComponents.View = View.Details;
            lvComponents.Columns.Add("Name", 150);
            lvComponents.Columns.Add("Family", 100);
            lvComponents.Columns.Add("Type", 80);
            lvComponents.Columns.Add("Server", 150);
            lvComponents.Columns.Add("Version", 100);
            lvComponents.Columns.Add("Status", 80);
            panelMain.Controls.Add(lvComponents);
            panelMain.Controls.Add(labelTitle);
            Name = "SolutionMainPanel";
            Size = new Size(580, 430);
            ResumeLayout(false);
        }
    }
}
