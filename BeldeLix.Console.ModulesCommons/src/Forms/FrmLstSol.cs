using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;

namespace BeldeLix.Console.ModulesCommons.Forms
{
    /// <summary>
    /// Modal window listing the solutions of the console, one row per solution with its icon and
    /// name, from which the user picks one.
    /// </summary>
    public class FrmLstSol : Form
    {
        protected readonly Config _cfgConfig;
        protected readonly IText _txtHelper;

        protected ListView listView1;
        protected ColumnHeader columnHeader1;
        protected ColumnHeader columnHeader2;
        protected Label titleLabel;
        protected Button btOk;
        protected Button btCancel;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="plstSols">list of solutions</param>
        /// <param name="pConfig">Object with the configuration</param>
        public FrmLstSol(CAdxSolutionList plstSols, Config pConfig)
        {
            _cfgConfig = pConfig;
            _txtHelper = ResourceHelper.GetText(pConfig);

            InitializeComponent();

            Text = _txtHelper.GetText("titSolChoice");
            Icon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "lstsol32.ico", _cfgConfig);
            titleLabel.Text = _txtHelper.GetText("msgSelectSolution");
            columnHeader1.Text = _txtHelper.GetText("hdrIdSolution");
            columnHeader2.Text = _txtHelper.GetText("hdrLabelSolution");
            btOk.Text = _txtHelper.GetText("btnOk");
            btCancel.Text = _txtHelper.GetText("btnCancel");

            if (plstSols != null)
            {
                LoadSolutions(plstSols.Values);
            }
        }

        /// <summary>
        /// The solution picked in the list, or null when none is selected.
        /// </summary>
        public IAdxSolution SelectedSolution
        {
            get
            {
                if (listView1.SelectedItems.Count > 0)
                {
                    return (IAdxSolution)listView1.SelectedItems[0].Tag;
                }
                return null;
            }
        }

        /// <summary>
        /// Fills the list with one row per solution, showing its product icon and name.
        /// </summary>
        protected virtual void LoadSolutions(ICollection pLstSol)
        {
            foreach (IAdxSolution solution in pLstSol)
            {
                int imgIdx = listView1.SmallImageList.Images.Add(ModuleCtrl.GetProductIcon(solution.Type, true, _cfgConfig).ToBitmap(), Color.Transparent);
                ListViewItem item = new ListViewItem(new string[] { solution.Name, solution.Label }, imgIdx);
                item.Tag = solution;
                listView1.Items.Add(item);
            }
            listView1.Sort();
        }

        private void BtOk_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(_txtHelper.GetText("msgSelectSolution"), _txtHelper.GetText("titSolChoice"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void ListView1_DoubleClick(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            listView1 = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            titleLabel = new Label();
            btOk = new Button();
            btCancel = new Button();

            SuspendLayout();

            titleLabel.Location = new Point(12, 9);
            titleLabel.Size = new Size(380, 20);

            listView1.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2 });
            columnHeader1.Width = 120;
            columnHeader2.Width = 250;
            listView1.Location = new Point(12, 32);
            listView1.Size = new Size(380, 220);
            listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView1.View = View.Details;
            listView1.FullRowSelect = true;
            listView1.HideSelection = false;
            listView1.MultiSelect = false;
            listView1.Sorting = SortOrder.Ascending;
            listView1.SmallImageList = new ImageList();
            listView1.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
            listView1.SmallImageList.ImageSize = new Size(16, 16);
            listView1.DoubleClick += ListView1_DoubleClick;

            btOk.Location = new Point(236, 262);
            btOk.Size = new Size(75, 24);
            btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btOk.Click += BtOk_Click;

            btCancel.Location = new Point(317, 262);
            btCancel.Size = new Size(75, 24);
            btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btCancel.DialogResult = DialogResult.Cancel;

            ClientSize = new Size(404, 296);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = btOk;
            CancelButton = btCancel;

            Controls.AddRange(new Control[] { titleLabel, listView1, btOk, btCancel });
            ResumeLayout(false);
        }
    }
}
