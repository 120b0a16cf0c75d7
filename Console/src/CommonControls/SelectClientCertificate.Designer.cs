#nullable disable
namespace BeldeLix.Console.CommonControls
{
    partial class SelectClientCertificate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            tbCertificate = new System.Windows.Forms.TextBox();
            btBrowseCert = new System.Windows.Forms.Button();
            labelCertificate = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // tbCertificate
            // 
            tbCertificate.Location = new System.Drawing.Point(100, 1);
            tbCertificate.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            tbCertificate.Name = "tbCertificate";
            tbCertificate.Size = new System.Drawing.Size(180, 20);
            tbCertificate.TabIndex = 10;
            // 
            // btBrowseCert
            // 
            btBrowseCert.Location = new System.Drawing.Point(283, 1);
            btBrowseCert.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            btBrowseCert.Name = "btBrowseCert";
            btBrowseCert.Size = new System.Drawing.Size(39, 20);
            btBrowseCert.TabIndex = 9;
            btBrowseCert.Text = "...";
            btBrowseCert.UseVisualStyleBackColor = true;
            btBrowseCert.Click += ButtonCertificate_Click;
            // 
            // labelCertificate
            // 
            labelCertificate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            labelCertificate.Location = new System.Drawing.Point(1, 3);
            labelCertificate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            labelCertificate.Name = "labelCertificate";
            labelCertificate.Size = new System.Drawing.Size(95, 14);
            labelCertificate.TabIndex = 8;
            labelCertificate.Text = "Client certificate";
            labelCertificate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SelectClientCertificate
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tbCertificate);
            Controls.Add(btBrowseCert);
            Controls.Add(labelCertificate);
            Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            Name = "SelectClientCertificate";
            Size = new System.Drawing.Size(333, 25);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
        protected System.Windows.Forms.TextBox tbCertificate;
        private System.Windows.Forms.Button btBrowseCert;
        protected System.Windows.Forms.Label labelCertificate;
    }
}
