using System;
using System.Windows.Forms;

namespace BeldeLix.Console.CommonControls
{
    /// <summary>
    /// Input the parameters for a client certificate: a root CA, and a certificate (signed by the root CA).
    /// And eventaully some special comments.
    /// </summary>
    public partial class ClientCertificateForm : UserControl
    {
        public ClientCertificateForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Labels are set on Load, on the UI thread, rather than in the constructor; they replace
        /// the designer's default caption.
        /// </summary>
        private void ClientCertificateForm_Load(object sender, EventArgs e)
        {
            // Initialize on the UI thread
            selectClientCertificate1.SetText("RootCA certificate");
            selectClientCertificate2.SetText("Client certificate");
        }
    }
}
