/*
 * Provides a user control that switches multithreaded operation on or off and sets how many
 * threads to use. Init loads the texts and the default count, then aligns the count panel and
 * warning label with the check box. After that, the CheckedChanged handler keeps them aligned and
 * updates the stored mode. Callers read MultiThreadsMode and NumberOfThreads, and the latter gives
 * 0 whenever the count box is disabled.
 */
using System;
using System.Windows.Forms;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Comm;
using System.ComponentModel;

namespace BeldeLix.Console.Solution.Forms
{
    public class MaxNumberThreads : UserControl
    {
        private IText _txtHelper;

        /// <summary>
        /// Mirrors the check box: Init and the CheckedChanged handler set it, and MultiThreadsMode
        /// returns it.
        /// </summary>
        private bool multiThreadMode;
        public MaxNumberThreads()
        {
            //
            // Requis pour la prise en charge du Concepteur Windows Forms
            //
            InitializeComponent();
        }

        /// <summary>
        /// Sets the texts and the default number of threads;
        /// the control is shown and enabled according to multiThreadMode.
        /// </summary>
        /// <param name="txtHelper"></param>
        /// <param name="multiThreadMode"></param>
        public void Init(IText txtHelper, bool multiThreadMode)
        {
            _txtHelper = txtHelper;

            cbMultiThreadsMode.Text = _txtHelper.GetText("maxNumberOfThreads");
            labelMaxParallelizedTables.Text = _txtHelper.GetText("parallelizedTableOperations");
            labelDescription.Text = _txtHelper.GetText("maxNumberOfThreadsWarning");
            // The up-down box accepts only 1 to 24, as set in InitializeComponent, so the default
            // must lie in that range or the assignment throws.
            upDownThreads.Value = SolutionHelper.DefaultMaxMultiThreads;

            panelMaxThreads.Enabled = cbMultiThreadsMode.Checked;
            panelMaxThreads.Visible = cbMultiThreadsMode.Checked;
            labelDescription.Enabled = cbMultiThreadsMode.Checked;
            labelDescription.Visible = cbMultiThreadsMode.Checked;

            // Inside Init the parameter hides this field: the field takes the check box state,
            // while Visible and Enabled below use the parameter value.
            this.multiThreadMode = cbMultiThreadsMode.Checked;
            Visible = multiThreadMode;
            Enabled = multiThreadMode;
        }

        public int NumberOfThreads
        {
            // A control reports Enabled as false when its parent panel is disabled, so an
            // unchecked box or a disabled control gives 0; checked with a value of 8 gives 8.
            get { return upDownThreads.Enabled ? (int) upDownThreads.Value : 0; }
        }

        public bool MultiThreadsMode
        {
            get { return multiThreadMode; }
        }


        private void MaxNumberThreads_Load(object sender, EventArgs e)
        {
        }

        private void cbNumberOfThreads_CheckedChanged(object sender, EventArgs e)
        {
            panelMaxThreads.Enabled = cbMultiThreadsMode.Checked;
            panelMaxThreads.Visible = cbMultiThreadsMode.Checked;

            labelDescription.Enabled = cbMultiThreadsMode.Checked;
            labelDescription.Visible = cbMultiThreadsMode.Checked;

            multiThreadMode = cbMultiThreadsMode.Checked;
        }

        #region Visual Studio code
        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode dans l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.upDownThreads = new System.Windows.Forms.NumericUpDown();
            this.labelMaxParallelizedTables = new System.Windows.Forms.Label();
            this.panelMaxThreads = new System.Windows.Forms.Panel();
            this.cbMultiThreadsMode = new System.Windows.Forms.CheckBox();
            this.labelDescription = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.upDownThreads)).BeginInit();
            this.panelMaxThreads.SuspendLayout();
            this.SuspendLayout();
            // 
            // upDownThreads
            // 
            this.upDownThreads.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownThreads.Location = new System.Drawing.Point(12, 2);
            this.upDownThreads.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.upDownThreads.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.upDownThreads.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDownThreads.Name = "upDownThreads";
            this.upDownThreads.Size = new System.Drawing.Size(86, 26);
            this.upDownThreads.TabIndex = 10;
            this.upDownThreads.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.upDownThreads.ThousandsSeparator = true;
            this.upDownThreads.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // labelMaxParallelizedTables
            // 
            this.labelMaxParallelizedTables.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMaxParallelizedTables.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelMaxParallelizedTables.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMaxParallelizedTables.Location = new System.Drawing.Point(106, 3);
            this.labelMaxParallelizedTables.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMaxParallelizedTables.Name = "labelMaxParallelizedTables";
            this.labelMaxParallelizedTables.Size = new System.Drawing.Size(265, 37);
            this.labelMaxParallelizedTables.TabIndex = 20;
            this.labelMaxParallelizedTables.Text = "parallelized table operations";
            // 
            // panelMaxThreads
            // 
            this.panelMaxThreads.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMaxThreads.Controls.Add(this.upDownThreads);
            this.panelMaxThreads.Controls.Add(this.labelMaxParallelizedTables);
            this.panelMaxThreads.Location = new System.Drawing.Point(279, 9);
            this.panelMaxThreads.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelMaxThreads.Name = "panelMaxThreads";
            this.panelMaxThreads.Size = new System.Drawing.Size(375, 32);
            this.panelMaxThreads.TabIndex = 23;
            // 
            // cbMultiThreadsMode
            // 
            this.cbMultiThreadsMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMultiThreadsMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbMultiThreadsMode.Location = new System.Drawing.Point(4, 5);
            this.cbMultiThreadsMode.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbMultiThreadsMode.Name = "cbMultiThreadsMode";
            this.cbMultiThreadsMode.Size = new System.Drawing.Size(310, 42);
            this.cbMultiThreadsMode.TabIndex = 22;
            this.cbMultiThreadsMode.Text = "Activate multithreads ";
            this.cbMultiThreadsMode.CheckedChanged += new System.EventHandler(this.cbNumberOfThreads_CheckedChanged);
            // 
            // labelDescription
            // 
            this.labelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelDescription.Location = new System.Drawing.Point(30, 46);
            this.labelDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(638, 49);
            this.labelDescription.TabIndex = 21;
            this.labelDescription.Text = "Enter the value \'4\' of the solution is in production and you don\'t load the serve" +
    "r";
            // 
            // MaxNumberThreads
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.panelMaxThreads);
            this.Controls.Add(this.cbMultiThreadsMode);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "MaxNumberThreads";
            this.Size = new System.Drawing.Size(668, 95);
            this.Load += new System.EventHandler(this.MaxNumberThreads_Load);
            ((System.ComponentModel.ISupportInitialize)(this.upDownThreads)).EndInit();
            this.panelMaxThreads.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private NumericUpDown upDownThreads;
        private Label labelMaxParallelizedTables;
        private Panel panelMaxThreads;
        private CheckBox cbMultiThreadsMode;
        private Label labelDescription;
        #endregion
    }
}
