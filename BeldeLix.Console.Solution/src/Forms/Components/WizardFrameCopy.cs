/*
 * Collects the settings for copying a folder into a destination solution: the target folder name,
 * an SVG folder picked through a remote browse dialog, an optional history folder, and whether
 * data is skipped or moved with a native dump. The constructor stores the destination solution and
 * then calls InitControls, which reads that solution's database type to choose the dump
 * description. The properties hand the control values to the parent wizard. IsValid checks the
 * target name against the parent CopyWizard's existing folders and the naming rules, and
 * Tbox_Keypress filters characters as they are typed.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Solution.Forms.Components {
	public partial class WizardFrameCopy : WizardFrameBase {
        /// <summary>
        /// AdxSolution in the target
        /// </summary>
        private readonly IAdxSolution _AdxSolDest;


        /// <summary>
        /// _AdxSolDest must be assigned before InitControls runs, because InitControls reads its
        /// ComponentDatabase.Type.
        /// </summary>
        public WizardFrameCopy(IAdxSolution adxSolDest, SolutionCtrl solutionCtrl, Config pConfig)
            :base(solutionCtrl, pConfig)
        {
            InitializeComponent();
            _AdxSolDest = adxSolDest;

            // NLS
            lbFolderNewName.Text = _txtHelper.GetText("lblFoldNewName");

            InitControls();
            pictureBox1.Image = (System.Drawing.Image)ResourceHelper.GetResource(ResourceTypes.IMAGE, "wizard.png", _cfgConfig);

        }

        /// <summary>
        /// Only builds the controls; no destination solution or localized texts are set, and
        /// InitControls is not called.
        /// </summary>
        public WizardFrameCopy() {
            InitializeComponent();
        }

        public void InitControls()
        {
            cbSVGNoData.Text = _txtHelper.GetText("ckbSVGNoData");
            cbNativeDumpExportImport.Text = _txtHelper.GetText("cbNativeDumpImportExport");
            labelFolderSVG.Text = _txtHelper.GetText("lblSVGFolder");
            chHistoryFolder.Text = _txtHelper.GetText("lblImportHistoFolder");
            // The history path box is editable only once a history folder has text; an empty value
            // leaves it disabled.
            tbHistoryFolder.Enabled = !string.IsNullOrEmpty(HistoryFolder);

            btBrowse.Visible = true;
            toolTip1.SetToolTip(btBrowse, _txtHelper.GetText("selectAnAbsolutePath"));
            // Database types other than the three listed leave the description label unchanged.
            switch (_AdxSolDest.ComponentDatabase.Type) {
                case "AZUREPOOL":
                case "SQLSERVER":
                    labelExportImportDescription.Text = _txtHelper.GetText("cbExportImportWithBcp");
                    break;
                case "ORACLE":
                    labelExportImportDescription.Text = _txtHelper.GetText("cbExportImportWithExpImp");
                    break;
            }
        }

        public string SVGFolder {
            get { return tbFolderSVG.Text; }
            set { tbFolderSVG.Text = value; }
        }

        public string FolderToCopy {
            get { return tbFolderToCopy.Text; }
            set { tbFolderToCopy.Text = value; }
        }
        public string HistoryFolder {
            get { return tbHistoryFolder.Text; }
            // A non-empty value both enables and ticks the checkbox; null or empty disables and
            // unticks it, so ImportHistoryFolder then returns false.
            set {
                tbHistoryFolder.Text = value;
                chHistoryFolder.Enabled =  !string.IsNullOrEmpty(value);
                chHistoryFolder.Checked =  !string.IsNullOrEmpty(value);
            }
        }

        public bool ImportHistoryFolder {
            get { return chHistoryFolder.Checked; }
        }
        public string TargetFolder {
            get { return tbFolderName.Text; }
            set { tbFolderName.Text = value; }
        }

        public bool CbNativeDump {
            get { return cbNativeDumpExportImport.Checked; }
            set { cbNativeDumpExportImport.Checked = value; }
        }

        public bool CbDoNotExportData {
            get { return cbSVGNoData.Checked; }
            set { cbSVGNoData.Checked = value; }
        }


        /// <summary>
        /// Control codes 3, 8 and 22 (copy, backspace, paste) pass through untouched, and Enter
        /// (13) is swallowed so it types nothing.
        /// </summary>
        public void Tbox_Keypress(object sender, KeyPressEventArgs e) {
            int keyascii = e.KeyChar;
            switch (keyascii) {
                case 3:
                case  8:
                case 22:
                    break;
                case 13:
                    e.Handled = true;
                    break;
                default:
                    var pattern = @"[A-Z,0-9]";
                    // After the replacements the pattern becomes "[A-Z0-9]" (only the comma is
                    // removed), so an uppercase letter or a digit is accepted, while a key such as
                    // 'a' or '-' is rejected and shows the error label.
                    if (!Regex.IsMatch(Convert.ToString(e.KeyChar), pattern.Replace(".", "\\.").Replace("\\", "\\\\").Replace("/", "\\/").Replace(",", ""))) {
                        e.Handled = true;
                        labelErrorMessages.Visible = true;
                        labelErrorMessages.Text = _txtHelper.GetText("allowedFolderName");
                    } else {
                        labelErrorMessages.Visible = false;
                    }
                    break;
            }
        }

        private void CbSVGNoData_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking "no data" unticks and disables native dump and disables its panel; unticking
            // re-enables them and ticks native dump again.
            cbNativeDumpExportImport.Checked = !cbSVGNoData.Checked;
            cbNativeDumpExportImport.Enabled = !cbSVGNoData.Checked;
            panelDump.Enabled = !cbSVGNoData.Checked;
        }
        /// <summary>
        /// The checks run in order: empty name, existing folder, reserved name, then character
        /// rules; the first failure returns false.
        /// </summary>
        public override bool IsValid() {
            var folders = (ParentForm as CopyWizard).ExistingFolders; 
            // La Valeur donnée dans TbNomSVG doit etre rentrée
            if (string.IsNullOrEmpty(TargetFolder.Trim()))
            {
                MessageBox.Show(_txtHelper.GetText("errFolderNameRequire"), _txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            // A name already in the existing folders passes only if the user answers Yes; a null
            // folder list skips this check. The comparison uses the trimmed name, while the
            // message shows the name as typed.
            if (folders != null && folders.Contains(TargetFolder.Trim()) && MessageBox.Show(_txtHelper.GetText("askFolderExist").Replace("$0", TargetFolder), _txtHelper.GetText("titVerifFolder"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return false;
            }

            // La Valeur donnée dans TbNomSVG ne doit pas etre une des valeurs suivantes
            if (TargetFolder.Trim() == "PARAM" || TargetFolder.Trim() == "APL")
            {
                MessageBox.Show(TargetFolder.Trim()  + " : " + _txtHelper.GetText("errFolderNameValid"), _txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            // La Valeur donnée dans TbNomSVG doivent etre en caracteres alphanumériques
            if (!ParseHelper.IsAbsolutePath(TargetFolder) && !Regex.IsMatch(TargetFolder, ParseHelper.X3FolderNameRegEx)
            )
            {
                // Absolute paths skip the name pattern; any other name must match
                // X3FolderNameRegEx, and a failure is reported in the inline label rather than a
                // message box.
                labelErrorMessages.Text = _txtHelper.GetText("allowedFolderName");
                labelErrorMessages.Visible = true;
                return false;
            }
            // Hides any error left from an earlier keypress or a failed check.
            labelErrorMessages.Visible = false;

            return true;
        }

        private void BtBrowse_Click(object sender, EventArgs e) {

            var sol = new SolutionHelper(_AdxSolDest, null, _cfgConfig);

            // The remote browser opens on the destination application path and uses the solution's
            // default runtime.
            var browseFolderDlg = new BrowseRemoteFolder(_AdxSolDest, _cfgConfig, sol, _AdxSolDest.ComponentApplication.Path, _AdxSolDest.ComponentApplication.Path, SolutionHelper.GetDefaultRuntime(_AdxSolDest));
            if (browseFolderDlg.ShowDialog() == DialogResult.OK) {
                // Casing is set back to normal before the text is assigned, so the selected path
                // keeps its own letter case.
                tbFolderSVG.CharacterCasing = CharacterCasing.Normal;
                tbFolderSVG.Text = browseFolderDlg.SelectedPath;

            }
        }
	}
}
