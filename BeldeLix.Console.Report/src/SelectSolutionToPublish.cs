using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;

namespace BeldeLix.Console.Report
{
    /// <summary>
    /// Chooses the console solution to publish on a print server in direct mode, and the profile
    /// of the print server (from its adxeditionserverconfig.xml) it is published for.
    /// </summary>
    public class SelectSolutionToPublish : Form
    {
        private readonly Config _cfgConfig;
        private readonly IText _txtHelper;
        private readonly ComboBox comboProfiles;
        private readonly ListView listViewSolutions;
        private XmlDocument _xmlReportServer;

        public string SelectedProfile { get; private set; }
        public IAdxSolution SelectedSolution { get; private set; }

        /// <summary>
        /// The report server the solution is published on; its name is shown in the title.
        /// </summary>
        public XmlDocument XmlReportServer
        {
            get { return _xmlReportServer; }
            set
            {
                _xmlReportServer = value;
                string name = _xmlReportServer?.DocumentElement?.Attributes["name"]?.Value;
                if (!string.IsNullOrEmpty(name))
                    Text = "Publication - " + name;
            }
        }

        public SelectSolutionToPublish(CAdxSolutionList plstSols, AdxEditionServerConfigXml.RootObject pServerConfig, Config pConfig)
        {
            _cfgConfig = pConfig;
            _txtHelper = ResourceHelper.GetText(_cfgConfig);

            Text = "Publication";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(460, 330);

            var labelProfile = new Label { Text = "Profile:", Left = 12, Top = 15, AutoSize = true };
            comboProfiles = new ComboBox { Left = 80, Top = 12, Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
            listViewSolutions = new ListView
            {
                Left = 12, Top = 45, Width = 436, Height = 235, View = View.Details, FullRowSelect = true,
                MultiSelect = false, HideSelection = false, Sorting = SortOrder.Ascending
            };
            listViewSolutions.Columns.Add("Solution", 150);
            listViewSolutions.Columns.Add("Label", 270);
            var ok = new Button { Text = _txtHelper.GetText("btnOk"), Left = 292, Top = 292 };
            var cancel = new Button { Text = _txtHelper.GetText("btnCancel"), Left = 373, Top = 292, DialogResult = DialogResult.Cancel };
            ok.Click += ButtonOk_Click;
            listViewSolutions.DoubleClick += ButtonOk_Click;
            Controls.AddRange(new Control[] { labelProfile, comboProfiles, listViewSolutions, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;

            if (pServerConfig?.AdxSrvImp?.Config != null)
            {
                foreach (var profile in pServerConfig.AdxSrvImp.Config)
                {
                    if (!string.IsNullOrEmpty(profile.Id) && !comboProfiles.Items.Contains(profile.Id))
                        comboProfiles.Items.Add(profile.Id);
                }
            }
            if (!comboProfiles.Items.Contains("DEFAULT"))
                comboProfiles.Items.Insert(0, "DEFAULT");
            comboProfiles.SelectedItem = "DEFAULT";

            if (plstSols != null)
            {
                foreach (IAdxSolution solution in plstSols.SolutionsValues)
                {
                    var item = new ListViewItem(new string[] { solution.Name, solution.Label }) { Tag = solution };
                    listViewSolutions.Items.Add(item);
                }
            }
        }

        private void ButtonOk_Click(object sender, System.EventArgs e)
        {
            if (listViewSolutions.SelectedItems.Count == 0 || comboProfiles.SelectedItem == null)
                return;
            SelectedSolution = (IAdxSolution)listViewSolutions.SelectedItems[0].Tag;
            SelectedProfile = (string)comboProfiles.SelectedItem;
            DialogResult = DialogResult.OK;
        }
    }
}
