/*
 * Runs a two-page dialog for copying a folder. The first page is a WizardFrameCopy and the second
 * a WizardFrameTypImp, and each is swapped into the inherited panelContainer in turn. The
 * _stepIndex field records which page is shown, and the overridden Back and Next handlers read it
 * to change page or, from page two, to close with DialogResult.OK. Moving forward runs the first
 * page's validation and copies its target folder into the second page's locked folder-name box.
 * After the dialog closes, callers read the read-only properties, which pass through the current
 * values of the two frames.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BeldeLix.Console.Solution.Forms.Components;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Solution.Forms
{
    /// <summary>
    /// Description résumée de CopyWizard.
    /// </summary>
    class CopyWizard : AdxFrmInstallation
    {
        /// <summary>
        /// Solution passed to both frames; the second frame also receives it as its source
        /// solution.
        /// </summary>
        private readonly IAdxSolution _adxSol;
        private readonly SolutionCtrl _solutionCtrl;

        /// <summary>
        /// Both frames are built once in the parameterized constructor and then reused, so values
        /// typed on either page survive moving Back and Next; the parameterless constructor leaves
        /// them null.
        /// </summary>
        public WizardFrameCopy wizard0;
        public WizardFrameTypImp wizard1;

        /// <summary>
        /// Holds 1 while the first frame is shown and 2 while the second is; only SetStep1 and
        /// SetStep2 change it, and both button handlers switch on it.
        /// </summary>
        protected int _stepIndex = 1;

        #region Constructeur

        //constructeur par défaut pour reglages design
        public CopyWizard()
        {
            //
            // Requis pour la prise en charge du Concepteur Windows Forms
            //

            InitializeComponent();
        }

        //constructeur normal;
        public CopyWizard(IAdxSolution pAdxSol, SolutionCtrl pSolutionCtrl, Config pConfig)
            : base(pConfig)
        {
            _stepIndex = 1;

            _adxSol = pAdxSol;
            _solutionCtrl = pSolutionCtrl;

            _cfgConfig = pConfig;

            // The text helper must be set before Text, GetTitles and the step methods run, since
            // all of them look up their labels through it.
            _traceHelper = _cfgConfig.MODULETRACE;
            _txtHelper = BeldeLix.Console.Resources.ResourceHelper.GetText(_cfgConfig);
            Text = _txtHelper.GetText("titCopyFolder");

            #region Resources
            // Replaces the inherited header icon with the copy-folder icon, loaded from the
            // resources and converted to a bitmap.
            icon.Image = ((System.Drawing.Icon)(global::BeldeLix.Console.Resources.ResourceHelper.GetResource(
                          global::BeldeLix.Console.Resources.ResourceTypes.ICON, "copyfld32.ico", _cfgConfig))).ToBitmap();
            #endregion

            _alltype = false;
            _active = false;

            _compDelegate = _solutionCtrl.GetItemComponentDelegate;
            _instType = InstallationType.Component;

            //********************* Etape 1 : Choix Répertoire
            wizard0 = new WizardFrameCopy(_adxSol, _solutionCtrl, _cfgConfig)
                      {
                          Location = new System.Drawing.Point(0, 0),

                      };

            //********************* Etape 2 : Paramètres de Copie
            wizard1 = new WizardFrameTypImp(_adxSol, _solutionCtrl, _cfgConfig, false)
                      {
                          AdxSolSrc = _adxSol,
                          Location = new System.Drawing.Point(0, 0),

                      };
            // The folder name on the second page is not editable, because SetStep2 fills it from
            // the first page's TargetFolder each time the user moves forward.
            wizard1.CbFolderNewName.Enabled = false;
            wizard1.TbFolderName.Enabled = false;

            SetStep1();

        }
        #endregion

        /// <summary>
        /// Both steps call this, so the header keeps the same copy-folder title and message on
        /// either page.
        /// </summary>
        protected override void GetTitles()
        {
            title.Text = _txtHelper.GetText("titCopyFolder");
            titleDescription.Text = _txtHelper.GetText("msgCopyFolder");
        }

        public List<string> ExistingFolders { get; set; }

        /// <summary>
        /// Etape 1
        /// </summary>

        private void SetStep1()
        {
            _stepIndex = 1;
            SuspendLayout();
            panelContainer.SuspendLayout();

            // Clearing the container removes whichever frame was shown without disposing it, so
            // the frame can be added back later with its state intact.
            panelContainer.Controls.Clear();

            GetTitles();

            btnNext.Text = _txtHelper.GetText("btnNext");

            /////// code pour page 1
            wizard0.Dock = DockStyle.Fill;
            // Layout is suspended at this point, so the frame is sized to the container directly
            // until docking takes effect on resume.
            wizard0.Size = panelContainer.Size;
            wizard0.Invalidate(true);
            panelContainer.Controls.Add(wizard0);

            panelContainer.ResumeLayout(false);
            // There is no earlier page, so Back is hidden here; ButtonBackClick also ignores
            // clicks when not on step 2.
            btnBack.Visible = false;
            ResumeLayout(false);
            Update();

        }


        /// <summary>
        /// Etape 2.
        /// </summary>
        private void SetStep2()
        {
            // When the first page rejects its input nothing changes: _stepIndex stays 1 and the
            // first frame remains, so the next click validates again.
            if (!wizard0.IsValid())
                return;

            //on met a jour les parametres en fonction des choix de wizard0
            wizard1.TbFolderName.Text = wizard0.TargetFolder; //nom du dossier
            wizard1.TbFolderName.Enabled = false;

            _stepIndex = 2;
            SuspendLayout();
            panelContainer.SuspendLayout();

            panelContainer.Controls.Clear();

            GetTitles();

            // On the last page Next reads as OK, and a click with _stepIndex 2 sets DialogResult
            // to OK, which closes a form shown modally.
            btnNext.Text = _txtHelper.GetText("btnOk");


            /////// code pour page 2

            wizard1.Dock = DockStyle.Fill;
            wizard1.Size = panelContainer.Size;
            wizard1.Invalidate(true);
            panelContainer.Controls.Add(wizard1);

            panelContainer.ResumeLayout(false);
            btnBack.Visible = true;
            ResumeLayout(false);
            Update();
        }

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

        #region Code généré par le Concepteur Windows Forms
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon)).BeginInit();
            this.panelBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelWarning
            // 
            this.labelWarning.Location = new System.Drawing.Point(12, 235);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 360);
            this.panel1.Size = new System.Drawing.Size(584, 42);
            // 
            // panel2
            // 
            this.panel2.Size = new System.Drawing.Size(584, 288);
            // 
            // panelContainer
            // 
            this.panelContainer.Size = new System.Drawing.Size(584, 288);
            // 
            // CopyWizard
            // 
            this.ClientSize = new System.Drawing.Size(584, 402);
            this.Name = "CopyWizard";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panelContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon)).EndInit();
            this.panelBackground.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion



        #region Properties

        protected override void ButtonBackClick(object sender, EventArgs e)
        {
            if (_stepIndex == 2)
                SetStep1();
        }

        protected override void ButtonNextClick(object sender, EventArgs e)
        {
            // Step 1 moves to step 2, subject to validation; step 2 ends the dialog; any other
            // value does nothing.
            switch (_stepIndex)
            {
                case 1:
                    SetStep2();
                    break;
                case 2:
                    DialogResult = DialogResult.OK;
                    break;
            }
        }

        //***********************TBDATA
        public string SizeData
        {
            get
            {
                return wizard1.TbSizeData;
            }
        }

        //***********************TBINDX
        public string SizeIndex
        {
            get
            {
                return wizard1.TbSizeIndex;
            }
        }

        //***********************CHECKSQLFILEGRP
        public string StrSqlOtherFileGrp
        {
            get
            {
                // Maps the group check box to a code string: unchecked gives "1", checked gives
                // "2".
                if (!wizard1.CbUseGroup)
                    return "1";
                return "2";
            }
        }

        //***********************CHECKNATIVE
        public bool NativeDump
        {
            get
            {
                // Unlike the other properties, this value comes from the first page's frame.
                return wizard0.CbNativeDump;
            }
        }

        //***********************TBUSER
        public string AdxUser
        {
            get
            {
                return wizard1.TbUser;
            }
        }

        //***********************TBPASSWORD
        public string AdxPwd
        {
            get
            {
                return wizard1.TbPassword;
            }
        }

        //***********************OPTREFERENCIAL
        public string DosRef
        {
            get
            {
                return wizard1.CbDosRef;
            }
        }
        //***********************OPTFOLDERCOPY
        public string StrDosCop
        {
            get
            {
                return wizard1.CbCopyFolder;
            }
        }

        //***********************OPTMULTITHREAD
        public bool MultiThreadMode
        {
            get { return wizard1.MultiThreads; }
        }

        public int MaxThreads
        {
            get { return wizard1.MaxNumberThreads; }
        }
        #endregion
    }
}
