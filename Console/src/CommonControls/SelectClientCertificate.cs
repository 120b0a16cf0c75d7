/*
 * Lays out a caption label, a text box and a browse button in one row; the button opens a file
 * picker limited to existing .cert files and writes the chosen path into the text box.
 */
using System;
using System.Windows.Forms;

namespace BeldeLix.Console.CommonControls
{
    public partial class SelectClientCertificate : UserControl
    {
        public SelectClientCertificate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the caption's designer default of Client certificate; ClientCertificateForm
        /// calls this at load time.
        /// </summary>
        public void SetText(String label)
        {
            labelCertificate.Text = label;
        }

        private void ButtonCertificate_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                Filter = "cert files (*.cert)|*.cert",
                FilterIndex = 0,
                RestoreDirectory = true,
                AddExtension = true,
                CheckPathExists = true,
                CheckFileExists = true,
                DefaultExt = ".cert",
                ValidateNames = true,
                Multiselect = false,
            };

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string safeFileName = openFileDialog1.SafeFileName;

                // FileName is the full path, not just the name; any result other than OK leaves
                // the box's previous text unchanged.
                tbCertificate.Text = openFileDialog1.FileName;
            }
        }
    }
}
