#nullable disable
namespace BeldeLix.Console.CommonControls
{
    partial class ClientCertificateForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            labelDescription = new System.Windows.Forms.Label();
            selectClientCertificate2 = new SelectClientCertificate();
            selectClientCertificate1 = new SelectClientCertificate();
            labelComment = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // labelDescription
            // 
            labelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            labelDescription.Location = new System.Drawing.Point(23, 15);
            labelDescription.Name = "labelDescription";
            labelDescription.Size = new System.Drawing.Size(617, 47);
            labelDescription.TabIndex = 2;
            labelDescription.Text = "You need the Root Certificate Authority (Root CA) and a client certificate to connect to AdxAdmin";
            // 
            // selectClientCertificate2
            // 
            selectClientCertificate2.Location = new System.Drawing.Point(46, 132);
            selectClientCertificate2.Name = "selectClientCertificate2";
            selectClientCertificate2.Size = new System.Drawing.Size(504, 43);
            selectClientCertificate2.TabIndex = 1;
            // 
            // selectClientCertificate1
            // 
            selectClientCertificate1.Location = new System.Drawing.Point(46, 73);
            selectClientCertificate1.Name = "selectClientCertificate1";
            selectClientCertificate1.Size = new System.Drawing.Size(504, 40);
            selectClientCertificate1.TabIndex = 0;
            // 
            // labelComment
            // 
            labelComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            labelComment.Location = new System.Drawing.Point(23, 209);
            labelComment.Name = "labelComment";
            labelComment.Size = new System.Drawing.Size(617, 47);
            labelComment.TabIndex = 3;
            labelComment.Text = "Add comment to explain mechanism";
            // 
            // ClientCertificateForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(labelComment);
            Controls.Add(labelDescription);
            Controls.Add(selectClientCertificate2);
            Controls.Add(selectClientCertificate1);
            Name = "ClientCertificateForm";
            Size = new System.Drawing.Size(640, 320);
            Load += ClientCertificateForm_Load;
            ResumeLayout(false);
        }

        private SelectClientCertificate selectClientCertificate1;
        private SelectClientCertificate selectClientCertificate2;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelComment;
    }
}
