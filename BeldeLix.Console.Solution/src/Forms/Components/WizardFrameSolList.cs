using System.Drawing;
using System.Windows.Forms;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Solution.Forms.Components
{
    /// <summary>
    /// Wizard page listing the solutions known to the console, one of which the user picks.
    /// </summary>
    public class WizardFrameSolList : WizardFrameBase
    {
        private ListView lvSolutions;
        private ImageList imageList;

        public WizardFrameSolList()
        {
            InitializeComponent();
        }

        public WizardFrameSolList(SolutionCtrl solutionCtrl, Config pConfig) : base(solutionCtrl, pConfig)
        {
            InitializeComponent();
            // Indexes follow the order of Columns.Add in InitializeComponent. Columns 1 and 4 keep
            // their fixed headers.
            lvSolutions.Columns[0].Text = _txtHelper.GetText("hdrName");
            lvSolutions.Columns[2].Text = _txtHelper.GetText("hdrLabel");
            lvSolutions.Columns[3].Text = _txtHelper.GetText("lblServerName");
            LoadSolutionList();
        }

        /// <summary>
        /// The solution of the selected row, or null when no row is selected.
        /// </summary>
        public IAdxSolution SelectedSol
        {
            // MultiSelect is off, so at most one row is selected. A Tag that is not an
            // IAdxSolution also gives null.
            get { return lvSolutions.SelectedItems.Count > 0 ? lvSolutions.SelectedItems[0].Tag as IAdxSolution : null; }
        }

        /// <summary>
        /// Fill the list from the module's solutions, with the row and icon the controller builds.
        /// </summary>
        public void LoadSolutionList()
        {
            lvSolutions.BeginUpdate();
            lvSolutions.Items.Clear();
            // Images are cleared together with the rows, so image indexes start again at 0.
            imageList.Images.Clear();
            foreach (IAdxSolution sol in _solutionCtrl.ModuleSolution.GetSolutionList().SolutionsValues)
            {
                // Solutions for which the delegate returns false get no row.
                if (!_solutionCtrl.GetItemSolutionDelegate(sol, out ListViewItem item, out Icon icon, _cfgConfig))
                    continue;
                if (icon != null)
                {
                    imageList.Images.Add(icon);
                    // The icon just added is the last image. Rows without an icon keep the default
                    // index and show no image.
                    item.ImageIndex = imageList.Images.Count - 1;
                }
                item.Tag = sol;
                lvSolutions.Items.Add(item);
            }
            lvSolutions.EndUpdate();
        }

        private void InitializeComponent()
        {
            lvSolutions = new ListView();
            imageList = new ImageList();
            panel1.SuspendLayout();
            SuspendLayout();
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(16, 16);
            lvSolutions.Dock = DockStyle.Fill;
            lvSolutions.FullRowSelect = true;
            lvSolutions.HideSelection = false;
            lvSolutions.MultiSelect = false;
            lvSolutions.View = View.Details;
            lvSolutions.SmallImageList = imageList;
            lvSolutions.Columns.Add("Name", 120);
            lvSolutions.Columns.Add("Product", 120);
            lvSolutions.Columns.Add("Label", 150);
            lvSolutions.Columns.Add("Server", 120);
            lvSolutions.Columns.Add("Path", 200);
            lvSolutions.Name = "lvSolutions";
            panel1.Controls.Add(lvSolutions);
            Name = "WizardFrameSolList";
            Size = new Size(590, 300);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
