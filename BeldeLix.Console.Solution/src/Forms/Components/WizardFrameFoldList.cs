using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Solution.Forms.Components
{
    /// <summary>
    /// Wizard page (and folders panel list) showing the folders of an INFOFOLDERS document,
    /// one row per /INFOFOLDERS/ACTUAL/FOLDER node.
    /// </summary>
    public class WizardFrameFoldList : WizardFrameBase
    {
        private ListView lvFolders;
        private XmlDocument _xmlFolders;

        public WizardFrameFoldList()
        {
            InitializeComponent();
        }

        public WizardFrameFoldList(SolutionCtrl solutionCtrl, Config pConfig) : base(solutionCtrl, pConfig)
        {
            InitializeComponent();
            SetHeaders();
        }

        public override void SetConfig(SolutionCtrl solutionCtrl, Config pConfig)
        {
            base.SetConfig(solutionCtrl, pConfig);
            SetHeaders();
        }

        private void SetHeaders()
        {
            lvFolders.Columns[0].Text = _txtHelper.GetText("hdrFolder");
        }

        /// <summary>
        /// Show the folders of the document; a null document leaves the list empty.
        /// </summary>
        public void LoadFolderList(XmlDocument xmlFolders)
        {
            _xmlFolders = xmlFolders;
            lvFolders.BeginUpdate();
            lvFolders.Items.Clear();
            if (xmlFolders != null)
            {
                foreach (XmlNode folder in xmlFolders.SelectNodes("/INFOFOLDERS/ACTUAL/FOLDER"))
                {
                    string id = folder.Attributes["ID"]?.InnerText;
                    if (string.IsNullOrEmpty(id))
                        continue;
                    ListViewItem item = new ListViewItem(new[]
                    {
                        id,
                        folder.SelectSingleNode("./ORIGINE")?.InnerText ?? "",
                        folder.SelectSingleNode("./VERSION")?.InnerText ?? "",
                        folder.SelectSingleNode("./RELEASE")?.InnerText ?? "",
                        folder.SelectSingleNode("./PATCH")?.InnerText ?? "",
                        folder.SelectSingleNode("./UPDATE")?.InnerText ?? "",
                        folder.SelectSingleNode("./LANGS")?.InnerText ?? ""
                    }) { Tag = folder };
                    lvFolders.Items.Add(item);
                }
            }
            lvFolders.EndUpdate();
        }

        /// <summary>
        /// Empty the list while the folders are being read again.
        /// </summary>
        public void LoadWaitFolderList()
        {
            _xmlFolders = null;
            lvFolders.Items.Clear();
        }

        /// <summary>
        /// Name of the selected folder, or null when none is selected. With mainFolderOnly, a
        /// selected history folder (HIST='1') counts as no selection.
        /// </summary>
        public string GetSelectedFolder(bool mainFolderOnly)
        {
            if (lvFolders.SelectedItems.Count == 0)
                return null;
            XmlNode folder = (XmlNode)lvFolders.SelectedItems[0].Tag;
            if (mainFolderOnly && folder.Attributes["HIST"]?.InnerText == "1")
                return null;
            return folder.Attributes["ID"].InnerText;
        }

        /// <summary>
        /// The history folder of the selected folder: the FOLDER with HIST='1' whose ORIGINE is
        /// the selected folder, or null.
        /// </summary>
        public string SelectedFolderHisto
        {
            get
            {
                string folder = GetSelectedFolder(true);
                if (folder == null || _xmlFolders == null)
                    return null;
                foreach (XmlNode histo in _xmlFolders.SelectNodes("/INFOFOLDERS/ACTUAL/FOLDER[@HIST='1']"))
                {
                    if (histo.SelectSingleNode("./ORIGINE")?.InnerText == folder)
                        return histo.Attributes["ID"]?.InnerText;
                }
                return null;
            }
        }

        private void InitializeComponent()
        {
            lvFolders = new ListView();
            panel1.SuspendLayout();
            SuspendLayout();
            lvFolders.Dock = DockStyle.Fill;
            lvFolders.FullRowSelect = true;
            lvFolders.HideSelection = false;
            lvFolders.MultiSelect = false;
            lvFolders.View = View.Details;
            lvFolders.Columns.Add("Folder", 100);
            lvFolders.Columns.Add("Origin", 90);
            lvFolders.Columns.Add("Version", 70);
            lvFolders.Columns.Add("Release", 70);
            lvFolders.Columns.Add("Patch", 60);
            lvFolders.Columns.Add("Update", 100);
            lvFolders.Columns.Add("Languages", 90);
            lvFolders.Name = "lvFolders";
            panel1.Controls.Add(lvFolders);
            Name = "WizardFrameFoldList";
            Size = new Size(590, 300);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
