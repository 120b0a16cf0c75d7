/*
 * Walks the user through creating a solution as numbered wizard steps on an installation-form
 * base. The user first picks an application component, with a certificate step when secured mode
 * is checked, then a main runtime. Next comes either an existing database component from a list or
 * a manually described database, and finally a name, label and comment. _stepIndex records the
 * current step: ButtonNextClick and ButtonBackClick branch on it, swap the control shown in
 * panelContainer and call GetTitles to relabel. The chosen components are kept in
 * _compApplication, _compRuntimeMain and _compDatabase. After the name is checked against the
 * local and server lists, SaveSolution combines them into a solution.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Solution.Forms.Components;

namespace BeldeLix.Console.Solution.Forms
{
    public class NewSolutionWizard : AdxFrmInstallation
    {
        /// <summary>
        /// Supplies component lookup, the local solution list, server loading and saving. Only the
        /// two-argument constructor sets it.
        /// </summary>
        protected SolutionCtrl _solCtrl;
        /// <summary>
        /// Selections made along the way: the application comes from step 1's list and the runtime
        /// from step 3. The database comes from step 5's list or from the builders used at step 7.
        /// SetStep9 and SaveSolution read all three.
        /// </summary>
        protected IAdxComponent _compApplication;
        protected IAdxComponent _compRuntimeMain;
        protected IAdxComponent _compDatabase;
        /// <summary>
        /// Created once in the constructor and reused, so its First flag and radio state persist
        /// while the user moves back and forth. wizardFrameDbType is rebuilt on each entry to step
        /// 7, and wizardFrame3 on each entry to step 9.
        /// </summary>
        protected WizardFrameDBAsk wizardFrameDb;
        protected WizardFrameDBType wizardFrameDbType;
        protected WizardFrameNewSol wizardFrame3;
        /// <summary>
        /// Current step; the values used are 1, 2, 3, 4, 5, 7 and 9. Step 1 covers both the first
        /// form and the application list, and step 5 both the first form and the database list. The
        /// _first flag from the base form tells them apart.
        /// </summary>
        protected int _stepIndex = 1;
        private IContainer components;

        #region Constants
        /// <summary>
        /// Labels that the database-type choice is compared against. AZUREPOOLLABEL is the
        /// upper-case form of AzurePoolLabel, so the upper-cased comparison in StepIndex7 can match
        /// that label.
        /// </summary>
        public const string PostgreSQLLabel  = "PostgreSQL";
        public const string AzurePoolLabel   = "ElasticPools on Azure";
        public const string AZUREPOOLLABEL   = "ELASTICPOOLS ON AZURE";
        #endregion

        /// <summary>
        /// Order matters here: _cfgConfig and _txtHelper must be set before SetStep0 and the title
        /// text, and _solCtrl before wizardFrameDb is built. Layout is suspended across the whole
        /// setup and released with ResumeLayout(false), so no intermediate layout pass runs.
        /// </summary>
        public NewSolutionWizard(SolutionCtrl pSolCtrl,Config pConfig) : base(pConfig)
        {
            _stepIndex = 1;
            _cfgConfig = pConfig;
            _traceHelper = _cfgConfig.MODULETRACE;
            _txtHelper = ResourceHelper.GetText(_cfgConfig);
            _solCtrl = pSolCtrl;

            wizardFrameDb = new WizardFrameDBAsk(_solCtrl, _cfgConfig);
            SuspendLayout();

            SetStep0();
            Text = _txtHelper.GetText("titNewSolution");
            icon.Image = ((Icon) (ResourceHelper.GetResource(ResourceTypes.ICON, "solution32new.ico", _cfgConfig))).ToBitmap();
            _alltype = false;
            _active = false;
            _compDelegate = _solCtrl.GetItemComponentDelegate;
            _instType = InstallationType.Component;
            // The reuse setting is compared after upper-casing, so true, on or yes in any case
            // sets _active. A null value or any other text leaves _active false.
            string gPrjAdxSecureMode = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_APPLICATION_REUSE_ENABLED_KEY));
            if(gPrjAdxSecureMode != null)
                gPrjAdxSecureMode = gPrjAdxSecureMode.ToUpper();
            if (gPrjAdxSecureMode == "TRUE" ||
                gPrjAdxSecureMode == "ON" ||
                gPrjAdxSecureMode == "YES")
            {
                _active = true;
            }

            ResumeLayout(false);
        }

        /// <summary>
        /// Only builds the designer layout. _solCtrl, _cfgConfig and wizardFrameDb stay null, so
        /// the step methods depend on the two-argument constructor.
        /// </summary>
        public NewSolutionWizard()
        {
            InitializeComponent();
        }

        ///<summary>
        /// Clean up any resources being used.
        ///</summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true; the base form then releases its
            // own resources.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only adjusts sizes and positions of controls inherited from the base form. The client
        /// area is 584 by 362 and panel1 starts at y 319, leaving a 43-pixel strip at the bottom.
        /// panelContainer and panel2 share the 584 by 247 size, which the frames swapped in later
        /// copy.
        /// </summary>
        private void InitializeComponent()
        {
            ((ISupportInitialize)(pictureBox2)).BeginInit();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            panelContainer.SuspendLayout();
            ((ISupportInitialize)(pictureBox1)).BeginInit();
            ((ISupportInitialize)(icon)).BeginInit();
            panelBackground.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Location = new System.Drawing.Point(0, 319);
            // 
            // panel2
            // 
            panel2.Size = new System.Drawing.Size(584, 247);
            panelContainer.Size = new System.Drawing.Size(584, 247);
            titleDescription.Size = new System.Drawing.Size(423, 32);
            title.Size = new System.Drawing.Size(376, 20);
            ClientSize = new System.Drawing.Size(584, 362);
            Name = "NewSolutionWizard";
            ((ISupportInitialize)(pictureBox2)).EndInit();
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panelContainer.ResumeLayout(false);
            ((ISupportInitialize)(pictureBox1)).EndInit();
            ((ISupportInitialize)(icon)).EndInit();
            panelBackground.ResumeLayout(false);
            ResumeLayout(false);
        }

        #region Méthodes privées

        /// <summary>
        /// Resets to the APPLICATION family with no type filter (_strType null) and step 1, then
        /// shows the form built by FirstFormAdxAdmin.
        /// </summary>
        void SetStep0()
        {
            SuspendLayout();
            _family = new[] { "APPLICATION" };
            _strType = null;
            _stepIndex = 1;
            FirstFormAdxAdmin();
            panelContainer.ResumeLayout(false);
            ResumeLayout(false);
        }
        /// <summary>
        /// Reached only from the first form of step 1 when secured mode is checked. CertificateForm
        /// fills the panel, and Next from here goes to SetStep2Application.
        /// </summary>
        void SetStep1Certificate()
        {
            SuspendLayout();
            _stepIndex = 2;
            CertificateForm();
            panelContainer.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Sets _stepIndex back to 1 rather than 2, because step 1 with _first false is handled as
        /// the application list by both Next and Back. SecondFormList shows the APPLICATION family.
        /// </summary>
        void SetStep2Application()
        {
            SuspendLayout();
            _family = new[] { "APPLICATION" };
            _strType = null;
            _stepIndex = 1;
            SecondFormList();
            panelContainer.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Filters to RUNTIME components of type MAIN. GetTitles runs before SecondFormList so the
        /// step 3 texts are in place when the list is shown.
        /// </summary>
        void SetStep3Runtime()
        {
            SuspendLayout();
            _family = new[] { "RUNTIME" };
            _strType = new[] { "MAIN" };
            _stepIndex = 3;
            SuspendLayout();
            GetTitles();
            ResumeLayout(false);
            SecondFormList();
            
            panelContainer.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Replaces panel2 with the database question frame, sized to the container.
        /// </summary>
        void SetStep4()
        {
            _stepIndex = 4;
            SuspendLayout();
            panelContainer.SuspendLayout();
            GetTitles();
            wizardFrameDb.Size = panelContainer.Size;
            // Only while wizardFrameDb reports First is the console-configuration radio preset:
            // checked when CAdxComponentList holds at least one DATABASE component. For example,
            // one APPLICATION and one DATABASE entry gives checked; no DATABASE entry gives
            // unchecked. Otherwise the user's earlier choice is kept.
            if (wizardFrameDb.First)
            {
                List<CAdxComponent> components = new List<CAdxComponent>();
                if (CAdxComponentList != null)
                    foreach (CAdxComponent c in CAdxComponentList)
                        if (c.Family == "DATABASE")
                            components.Add(c);
                wizardFrameDb.RadioConsoleConfiguration.Checked = components.Count > 0;
            }
            panelContainer.Controls.Remove(panel2);
            panelContainer.Controls.Add(wizardFrameDb);
            panelContainer.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Entered from step 4 when console configuration is chosen. Puts panel2 back in place of
        /// wizardFrameDb, sized to the container, and reuses FirstFormAdxAdmin with the DATABASE
        /// family. _active is forced true here; Back from the first form of step 5 sets it false
        /// again.
        /// </summary>
        public void SetStep5Database()
        {
            SuspendLayout();
            panelContainer.SuspendLayout();
            panel2.Size = panelContainer.Size;
            panelContainer.Controls.Remove(wizardFrameDb);
            panelContainer.Controls.Add(panel2);
            _family = new[] { "DATABASE" };
            _strType = null;
            _active = true;
            _stepIndex = 5;
            FirstFormAdxAdmin();
            btnBack.Visible = true;
            panelContainer.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Builds a fresh manual database frame from the chosen application, runtime and current
        /// platform, so changed selections show on every visit. Only step 4 calls this, so
        /// wizardFrameDb is the control being replaced.
        /// </summary>
        public void SetStep7()
        {
            _stepIndex = 7;
            SuspendLayout();
            panelContainer.SuspendLayout();
            GetTitles();
            wizardFrameDbType = new WizardFrameDBType(_compApplication, _compRuntimeMain, _currentPlatform, _solCtrl, _cfgConfig)
            {
                Size = panelContainer.Size
            };
            panelContainer.Controls.Remove(wizardFrameDb);
            panelContainer.Controls.Add(wizardFrameDbType);
            panelContainer.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// The control to remove depends on how _compDatabase was obtained. The step 7 builders
        /// store manualconf True, so wizardFrameDbType is showing; StepIndex5 stores False after a
        /// list pick, so panel2 is showing. _compDatabase must be set before this is called.
        /// </summary>
        void SetStep9()
        {
            _stepIndex = 9;
            bool bManualConf = _compDatabase.GetBoolValue("component.database.manualconf");
            SuspendLayout();
            panelContainer.SuspendLayout();
            GetTitles();
            if (bManualConf)
                panelContainer.Controls.Remove(wizardFrameDbType);
            else
                panelContainer.Controls.Remove(panel2);

            // Combines the label for the application type, the word for "on" and the application's
            // server, then hands it with the application name to the final frame.
            string strProductLabel = ModuleCtrl.GetProductLabel(_compApplication.Type, _cfgConfig) + " " + _txtHelper.GetText("motOn") + " " + _compApplication.ServerName;
            wizardFrame3 = new WizardFrameNewSol(_compApplication.Name, strProductLabel, _solCtrl, _cfgConfig)
            {
                Size = panelContainer.Size
            };
            panelContainer.Controls.Add(wizardFrame3);
            panelContainer.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
        #region Méthodes protégées
        /// <summary>
        /// Sets the header texts for each step. Step 2 has no branch, so the certificate step keeps
        /// the texts already shown. Steps 1 and 5 choose different descriptions and server labels
        /// for the first form and the list, and only step 9 turns Next into OK.
        /// </summary>
        protected override void GetTitles()
        {
            if (_stepIndex == 1)
            {
                if (_first)
                {
                    title.Text = _txtHelper.GetText("titNewSolution");
                    titleDescription.Text = _txtHelper.GetText("msgNewSolutionStep1");
                    clientAdxAdmin.ServerName = _txtHelper.GetText("lblServerName");
                    btnNext.Text = _txtHelper.GetText("btnNext");
                }
                else
                {
                    title.Text = _txtHelper.GetText("titNewSolution");
                    titleDescription.Text = _txtHelper.GetText("msgNewSolutionStep2");
                    clientAdxAdmin.ServerName = _txtHelper.GetText("lblInstallFounded");
                    btnNext.Text = _txtHelper.GetText("btnNext");
                }
            }
            else if (_stepIndex == 3)
            {
                title.Text = _txtHelper.GetText("titNewSolution");
                titleDescription.Text = _txtHelper.GetText("msgNewSolutionStep3");
                clientAdxAdmin.ServerName = _txtHelper.GetText("lblInstallFounded");
                btnNext.Text = _txtHelper.GetText("btnNext");
            }
            else if (_stepIndex == 4)
            {
                title.Text = _txtHelper.GetText("titNewSolution");
                titleDescription.Text = _txtHelper.GetText("msgNewSolutionStep4");
                btnNext.Text = _txtHelper.GetText("btnNext");
            }
            else if (_stepIndex == 5)
            {
                if (_first)
                {
                    title.Text = _txtHelper.GetText("titNewSolution");
                    titleDescription.Text = _txtHelper.GetText("msgNewSolutionStep5");
                    btnNext.Text = _txtHelper.GetText("btnNext");
                    clientAdxAdmin.ServerName = _txtHelper.GetText("lblServerName");
                }
                else
                {
                    title.Text = _txtHelper.GetText("titNewSolution");
                    titleDescription.Text = _txtHelper.GetText("msgNewSolutionStep6");
                    btnNext.Text = _txtHelper.GetText("btnNext");
                    clientAdxAdmin.ServerName = _txtHelper.GetText("lblInstallFounded");
                }
            }
            else if (_stepIndex == 7)
            {
                title.Text = _txtHelper.GetText("titNewSolution");
                titleDescription.Text = _txtHelper.GetText("msgNewSolutionStep7");
                btnNext.Text = _txtHelper.GetText("btnNext");
            }
            else if (_stepIndex == 9)
            {
                title.Text = _txtHelper.GetText("titNewSolution");
                titleDescription.Text = _txtHelper.GetText("msgNewSolutionStep9");
                btnNext.Text = _txtHelper.GetText("btnOk");
            }
        }

        /// <summary>
        /// Reverses each step's Next: each branch returns to the previous step's index and restores
        /// the control that step showed in panelContainer.
        /// </summary>
        protected override void ButtonBackClick(object sender, EventArgs e)
        {
            // On step 1, Back only rebuilds the form shown by FirstFormAdxAdmin, whichever phase
            // was displayed.
            if (_stepIndex == 1)
            {
                FirstFormAdxAdmin();
            }
            else if (_stepIndex == 2)
            {
                _stepIndex = 1;
                FirstFormAdxAdmin();
            }
            else if (_stepIndex == 3)
            {
                // Back from the runtime list returns to the application list, which is step 1 with
                // the APPLICATION family.
                _family = new[] { "APPLICATION" };
                _strType = null;
                _stepIndex = 1;
                SuspendLayout();
                GetTitles();
                ResumeLayout(false);
                SecondFormList();
            }
            else if (_stepIndex == 4)
            {
                // panel2 must be back in the container before SetStep3Runtime, because the runtime
                // list lives in panel2 while wizardFrameDb occupied the container.
                _stepIndex = 3;
                SuspendLayout();
                panelContainer.SuspendLayout();
                GetTitles();
                panel2.Size = panelContainer.Size;
                panelContainer.Controls.Remove(wizardFrameDb);
                panelContainer.Controls.Add(panel2);
                panelContainer.ResumeLayout(false);
                ResumeLayout(false);
                SetStep3Runtime();
            }
            else if (_stepIndex == 5)
            {
                // From the first form of step 5, the user returns to the step 4 question and the
                // _active flag forced by SetStep5Database is cleared. From the database list, the
                // first form is shown again with Back kept visible.
                if (_first)
                {
                    _active = false;
                    SetStep4();
                }
                else
                {
                    SuspendLayout();
                    FirstFormAdxAdmin();
                    btnBack.Visible = true;
                    ResumeLayout(false);
                }
            }
            else if (_stepIndex == 7)
            {
                // panel2 is added briefly, then SetStep4 removes it again and adds wizardFrameDb,
                // so the database question frame ends up on screen.
                _stepIndex = 4;
                SuspendLayout();
                panelContainer.SuspendLayout();
                GetTitles();
                panel2.Size = panelContainer.Size;
                panelContainer.Controls.Remove(wizardFrameDbType);
                panelContainer.Controls.Add(panel2);
                panelContainer.ResumeLayout(false);
                ResumeLayout(false);
                SetStep4();
            }
            else if (_stepIndex == 9)
            {
                // The same manualconf flag that SetStep9 used decides the target. True returns to
                // the manual frame (step 7), reused as is so its entries survive; false returns to
                // the database list in panel2 (step 5).
                bool bManualConf = _compDatabase.GetBoolValue("component.database.manualconf");
                SuspendLayout();
                panelContainer.SuspendLayout();
                panelContainer.Controls.Remove(wizardFrame3);
                if (bManualConf)
                {
                    _stepIndex = 7;
                    wizardFrameDbType.Size = panelContainer.Size;
                    panelContainer.Controls.Add(wizardFrameDbType);
                }
                else
                {
                    _stepIndex = 5;
                    panel2.Size = panelContainer.Size;
                    panelContainer.Controls.Add(panel2);
                }
                GetTitles();
                panelContainer.ResumeLayout(false);
                ResumeLayout(false);
            }
        }

        /// <summary>
        /// Advances according to _stepIndex. Steps that need a list selection stay put and show a
        /// message when nothing is selected.
        /// </summary>
        protected override void ButtonNextClick(object sender, EventArgs e)
        {
            if (_stepIndex == 1)
            {
                if (_first)
                {
                    // On the first form, a checked secured mode inserts the certificate step;
                    // otherwise the base form handles Next.
                    if(clientAdxAdmin.SecuredMode.Checked)
                    {
                        SetStep1Certificate();
                    }
                    else
                    {
                        base.ButtonNextClick(sender, e);
                    }
                }
                else
                {
                    // The selected item's Tag holds the component; only the first selected item is
                    // used.
                    if(listView1.SelectedIndices.Count>0)
                    {
                        _compApplication = (IAdxComponent) listView1.SelectedItems[0].Tag;
                        SetStep3Runtime();
                    }
                    else
                        MessageBox.Show(_txtHelper.GetText("msgSelectConfCompo"), _txtHelper.GetText("titCompoChoice"));
                }
            }
            else if (_stepIndex == 2)
            {
                SetStep2Application();
            }
            else if (_stepIndex == 3)
            {
                if (listView1.SelectedIndices.Count > 0)
                {
                    _compRuntimeMain = (IAdxComponent) listView1.SelectedItems[0].Tag;
                    SetStep4();
                }
                else
                    MessageBox.Show(_txtHelper.GetText("msgSelectConfCompo"), _txtHelper.GetText("titCompoChoice"));
            }
            else if (_stepIndex == 4)
            {
                // Console configuration leads to the list of configured databases (step 5);
                // otherwise the manual database description (step 7).
                if (wizardFrameDb.RadioConsoleConfiguration.Checked)
                {
                    SetStep5Database();
                }
                else
                {
                    SetStep7();
                }
            }
            else if (_stepIndex == 5)
            {
                StepIndex5(sender, e);
            }
            else if (_stepIndex == 7)
            {
                StepIndex7();
            }
            else if (_stepIndex == 9)
            {
                StepIndex9SolutionDescription();
            }
        }
        #endregion

        #region Méthodes privées
        /// <summary>
        /// On the first form the base class handles Next. From the list, the chosen database is
        /// marked as not manually configured and given the application's product code, then step 9
        /// follows. SetStep9 and Back from step 9 later read the manualconf False written here.
        /// </summary>
        private void StepIndex5(object sender, EventArgs e)
        {
            if (_first)
            {
                base.ButtonNextClick(sender, e);
            }
            else
            {
                if (listView1.SelectedIndices.Count > 0)
                {
                    _compDatabase = (IAdxComponent)listView1.SelectedItems[0].Tag;
                    _compDatabase.SetOrAdd("component.database.manualconf", Boolean.FalseString);
                    SetProductNameInDbComponent(_compDatabase, _compApplication);
                    SetStep9();
                }
                else
                {
                    MessageBox.Show(_txtHelper.GetText("msgSelectConfCompo"), _txtHelper.GetText("titCompoChoice"));
                }
            }
        }

        /// <summary>
        /// Validates the manual database frame, then builds _compDatabase. Checks do not stop at
        /// the first failure: each failing check shows its own message box and clears isOk, so one
        /// click can show several errors. Step 9 is reached only when all checks pass.
        /// </summary>
        private void StepIndex7()
        {
            bool isOk = true;

            // The choice is upper-cased first, so "AzurePool" and "azurepool" both reach the Azure
            // branch. A null choice makes the expression null and falls to default.
            switch (wizardFrameDbType.CbTypeDB?.ToUpper())
            {
                case AZUREPOOLLABEL:
                case AzurePoolLabel:
                case "AZUREPOOL":
                    // Azure pools need a non-blank pool name and ODBC tools path; whitespace alone
                    // counts as blank because of Trim.
                    if (String.IsNullOrEmpty(wizardFrameDbType.ElasticPoolName?.Trim()))
                    {
                        MessageBox.Show(_txtHelper.GetText("errElasticPoolName"), _txtHelper.GetText("titElasticPoolName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        isOk = false;
                    }

                    if (string.IsNullOrEmpty(wizardFrameDbType.ODBCToolsPath?.Trim()))
                    {
                        MessageBox.Show(_txtHelper.GetText("errSqlODBCToolsRequired"), "ODBC tools path", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        isOk = false;
                    }
                    break;

                case "SQLSERVER":
                    // The DBMS home is required only when SolutionHelper.HasSqlCmd returns false
                    // for the runtime's version. The database file path, after TrimPath, is always
                    // required.
                    bool sqlcmdStayAdmin = !SolutionHelper.HasSqlCmd(_compRuntimeMain.GetStringValue("component.runtime.version"));

                    if (String.IsNullOrEmpty(wizardFrameDbType.TbSGBDHome) && sqlcmdStayAdmin)
                    {
                        MessageBox.Show(_txtHelper.GetText("errSGBDPathRequire"), _txtHelper.GetText("titNewSolution"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        isOk = false;
                    }

                    if (string.IsNullOrEmpty(wizardFrameDbType.TrimPath(wizardFrameDbType.TbDatabasePath)))
                    {
                        MessageBox.Show(_txtHelper.GetText("errDataBaseFilesPathRequire"), _txtHelper.GetText("titNewSolution"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        isOk = false;
                    }
                    break;

                // PostgreSQL needs no path checks; only the server-name check below applies.
                case PostgreSQLLabel:
                case "POSTGRESQL":
                    break;

                // Any other type, Oracle included, needs both the DBMS home and the database file
                // path.
                default:
                    if (String.IsNullOrEmpty(wizardFrameDbType.TbSGBDHome))
                    {
                        MessageBox.Show(_txtHelper.GetText("errSGBDPathRequire"), _txtHelper.GetText("titNewSolution"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        isOk = false;
                    }

                    if (string.IsNullOrEmpty(wizardFrameDbType.TrimPath(wizardFrameDbType.TbDatabasePath)))
                    {
                        MessageBox.Show(_txtHelper.GetText("errDataBaseFilesPathRequire"), _txtHelper.GetText("titNewSolution"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        isOk = false;
                    }
                    break;
            }

            // A UNIX runtime is marked to install its service. This runs before the validation
            // result is used, so it happens even when the step does not advance.
            if (_compRuntimeMain.GetStringValue("component.runtime.platform") == "UNIX")
            {
                _compRuntimeMain.SetOrAdd("runtime.adxd.installservice", "true");
            }

            // The server name is required for every database type.
            if (String.IsNullOrEmpty(wizardFrameDbType.TbServer))
            {
                MessageBox.Show(_txtHelper.GetText("errServerNameRequire"), _txtHelper.GetText("titNewSolution"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                isOk = false;
            }

            if (isOk)
            {
                // This switch compares the text as typed, without upper-casing. Only the exact
                // spellings listed pick Azure, PostgreSQL or Oracle; anything else, null included,
                // builds a SQL Server component.
                switch (wizardFrameDbType.CbTypeDB)
                {
                    case AZUREPOOLLABEL:
                    case AzurePoolLabel:
                    case "AZUREPOOL":
                        _compDatabase = GetComponentSQLServerAzure();
                        break;

                    case PostgreSQLLabel:
                    case "POSTGRESQL":
                        _compDatabase = GetComponentPostgreSQL();
                        break;

                    case "ORACLE":
                        _compDatabase = GetComponentOracleDictionary();
                        break;

                    case "SQLSERVER":
                    case "SQLServer":
                    default:
                        _compDatabase = GetComponentSQLServerDictionary();
                        break;
                }

                SetStep9();
            }
        }

        /// <summary>
        /// Final step: the name must not be empty. If the name is already in the local solution
        /// list, the user must confirm unless the force-import setting is ON, TRUE or YES. The ||
        /// chain is evaluated left to right, so the question is asked only when the name exists and
        /// the setting is off.
        /// </summary>
        private void StepIndex9SolutionDescription()
        {
            string strUpper = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_SOLUTION_FORCEIMPORT_ENABLED_KEY));
            if (strUpper != null)
                strUpper = strUpper.ToUpper();
            if (wizardFrame3.txtName.Text == "")
                MessageBox.Show(_txtHelper.GetText("errSolutionName"), _txtHelper.GetText("titNewSolution"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (!_solCtrl.ModuleSolution.GetSolutionList().Contains(wizardFrame3.txtName.Text) || strUpper == "ON" || strUpper == "TRUE" ||
                     strUpper == "YES" ||
                     MessageBox.Show(_txtHelper.GetText("errIdentifiantExist"), _txtHelper.GetText("titNewSolution"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The server comes from the application component. If _solCtrl cannot load it, the
                // step stops before any admin connection is made.
                IServer srvServer = ServerProvider.GetServer(_compApplication.ServerName, _cfgConfig);
                
                if (!_solCtrl.LoadServer(srvServer, _cfgConfig))
                {
                    MessageBox.Show(_txtHelper.GetText("errCantVerifySolutionList"), _txtHelper.GetText("titNewSolution"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                // A separate admin client opened with the server's host, port and credentials is
                // used for one list request. It is closed before the response is checked, so both
                // response outcomes leave it closed.
                IAdxAdmin adxAdmin = ClientBuilder.NewAdxAdmin(srvServer.GetHostName(), srvServer.GetPort(), srvServer.GetUser(), srvServer.GetPwd(), _cfgConfig);
                CAdxSolutionList liste;
                string response = adxAdmin.GetListSolutions(out liste);
                adxAdmin.Close();
                if (response != AdxServer.CST_RESPONSE_OK)
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(_txtHelper.GetText("errCanGetListSolution") + Config.LocalPlatformBr + response, _txtHelper.GetText("titNewSolution"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The server-side duplicate check is an exact, case-sensitive name match. The
                // force-create setting, read the same way as force-import, skips the second
                // confirmation.
                bool exist = false;
                foreach (IAdxSolution solution in liste.Values)
                {
                    if (solution.Name == wizardFrame3.txtName.Text)
                    {
                        exist = true;
                        break;
                    }
                }
                strUpper = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_SOLUTION_FORCECREATE_ENABLED_KEY));
                if(strUpper != null) { strUpper = strUpper.ToUpper(); }
                if (!exist || strUpper == "ON" || strUpper == "TRUE" ||
                     strUpper == "YES" ||
                    MessageBox.Show(_txtHelper.GetText("errIdentifiantExistServer"), _txtHelper.GetText("titNewSolution"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Setting DialogResult to OK closes a form shown modally. If the save fails,
                    // the wizard stays on step 9 and the cursor is reset.
                    if (SaveSolution())
                    {
                        Cursor.Current = Cursors.Default;
                        DialogResult = DialogResult.OK;
                    }
                }
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Derives the product code stored as component.application.type on the database component.
        /// Returns without change when either component is null.
        /// </summary>
        private void SetProductNameInDbComponent(IAdxComponent compDatabase, IAdxComponent compApplication)
        {
            if(compDatabase == null || compApplication == null)
                return;
            string dbApplicationType = compApplication.GetStringValue("application.folders.flddirmain");
            if(!String.IsNullOrEmpty(dbApplicationType))
            {
                // Keeps the last path segment: "/opt/app/SEED" gives "SEED". If the path contains
                // any "/", only "/" is searched, so "a/b\c" gives "b\c". A trailing separator
                // leaves an empty string, which then falls back to the type mapping below.
                if(dbApplicationType?.IndexOf("/")>=0)
                {
                    dbApplicationType = dbApplicationType.Substring(dbApplicationType.LastIndexOf("/") + 1);
                }
                else if (dbApplicationType?.IndexOf(@"\")>=0)
                {
                    dbApplicationType = dbApplicationType.Substring(dbApplicationType.LastIndexOf(@"\") + 1);
                }
            }
            // Fallback when the folder setting is empty or gives nothing: GEO maps to GX, ABE to
            // ABELX3, INN to PAIE, and every other type, ADX and X3 included, to X3.
            if(String.IsNullOrEmpty(dbApplicationType))
            {
                switch (compApplication.Type)
                {
                    case "GEO":
                        dbApplicationType = "GX";
                        break;
                    case "ABE":
                        dbApplicationType = "ABELX3";
                        break;
                    case "INN":
                        dbApplicationType = "PAIE";
                        break;
                    case "ADX":
                    case "X3":
                        dbApplicationType = "X3";
                        break;
                    default:
                        dbApplicationType = "X3";
                        break;
                }
            }
            _traceHelper.Debug("SetProductNameInDbComponent "
                + "'component.application.type'=" + dbApplicationType
                + "  application.folders.flddirmain=" + compApplication.GetStringValue("application.folders.flddirmain")
                + "  compApplication.Type=" + compApplication.Type
                + " ");
            // StepIndex5 and the Oracle and SQL Server builders all call this method, so their
            // database components carry the same product code.
            compDatabase.SetOrAdd("component.application.type", dbApplicationType );
        }

        /// <summary>
        /// Builds a solution object for the application type and fills it from the final frame's
        /// fields and the three chosen components. SelectedObject is set only when
        /// _solCtrl.SaveSolution reports success. On failure false is returned and SelectedObject
        /// is left as it was.
        /// </summary>
        public bool SaveSolution()
        {
            IAdxSolution solution = CAdxSolutionFactory.GetAdxSolutionFromType(_compApplication.Type, true, _cfgConfig);
            solution.Name = wizardFrame3.txtName.Text;
            solution.Label = wizardFrame3.txtLabel.Text;
            solution.Comment = wizardFrame3.txtComment.Text;
            solution.Type = _compApplication.Type;
            solution.Server = _compApplication.ServerName;
            solution.ConfigPath = _compApplication.Path;
            solution.ComponentApplication = _compApplication;
            solution.ComponentDatabase = _compDatabase;
            solution.ComponentRuntimeMain = _compRuntimeMain;
            bool result = _solCtrl.SaveSolution(solution, null, true, _cfgConfig);
            if (result)
            {
                SelectedObject = solution as IAdxSolution;
                return true;
            }
            return result;
        }

        /// <summary>
        /// Hides the warning first, so it is visible only in the case below. At step 5's list, the
        /// warning is shown with the info color, along with a message box, when any listed
        /// component is ORACLE on the UNIX platform. The box appears on every call that finds one.
        /// </summary>
        protected override void DisplayWarning()
        {
            labelWarning.Visible = false;
            labelWarning.BackColor = SystemColors.Control;
            if (_stepIndex == 5 && !_first)
            {
                // Initialization
                bool bOracleUnixFound = false;
                foreach (ListViewItem item in listView1.Items)
                {
                    if (((item.Tag as IAdxComponent)?.Type) == "ORACLE")
                    {
                        if (((item.Tag as IAdxComponent)?.GetStringValue("component.database.platform")) == ConfigCST.CST_UNIX)
                        {
                            bOracleUnixFound = true;
                        }
                    }
                }
                if (bOracleUnixFound)
                {
                    labelWarning.Visible = true;
                    labelWarning.BackColor = SystemColors.Info;
                    labelWarning.Text = _txtHelper.GetText("wngOracleManualConfigurationPrefered")?.Trim();
                    labelWarning.Refresh();
                    MessageBox.Show(_txtHelper.GetText("wngOracleManualConfigurationPrefered")?.Trim(), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        /// <summary>
        /// Builds a manually configured ORACLE database component from the manual frame. Folder
        /// paths are joined with "/" when the chosen OS is UNIX and with "\" otherwise, so path
        /// "/u01/db" on UNIX gives "/u01/db/traces", "/u01/db/index" and so on. The sys, tmp and
        /// undo entries all share the "system" subfolder.
        /// </summary>
        IAdxComponent GetComponentOracleDictionary()
        {
            string server = wizardFrameDbType.TbServer;
            string os = wizardFrameDbType.CbTypeOS;
            string orahome = wizardFrameDbType.TrimPath(wizardFrameDbType.TbSGBDHome);
            string orapath = wizardFrameDbType.TrimPath(wizardFrameDbType.TbDatabasePath);
            string dbver = wizardFrameDbType.CbDBVer;

            string oraSep = (os == ConfigCST.CST_UNIX ? "/" : @"\");

            IAdxComponent component = CAdxComponentFactory.GetAdxComponentFromType("DATABASE", true, _cfgConfig);
            component.Name = _compApplication.Name + "_DATABASE";
            component.Family = "DATABASE";
            component.Type = "ORACLE";
            // ToLower is called on the server text; StepIndex7 has already required it to be
            // non-empty before any builder runs.
            component.ServerName = server.ToLower();
            component.Version = _compApplication.Version;
            component.Status = CAdxComponentStatus.IDLE;
            SetProductNameInDbComponent(component, _compApplication);
            component.Add("component.database.path", orapath);
            component.Add("component.database.platform", os);
            component.Add("component.database.manualconf", Boolean.TrueString);
            // dbsver starts at 1 and only 12cR2 changes it, to 2. A version text not listed below
            // adds no dbver key. For example, "10g" gives 10, "11gR1" and "11g" give 11, "12c" and
            // "12cR1" give 12 with sub-version 1, and "19c" gives 19.
            component.Add("database.software.dbsver", "1");
            if (dbver == "10g")
            {
                component.Add("database.software.dbver", "10");
            }
            else if (dbver == "9i")
            {
                component.Add("database.software.dbver", "9");
            }
            else if (dbver == "11gR1")
            {
                component.Add("database.software.dbver", "11");
                component.Set("database.software.dbsver", "1");
            }
            else if (dbver == "11g")
            {
                component.Add("database.software.dbver", "11");
            }
            else if (dbver == "12c" || dbver == "12cR1")
            {
                component.Add("database.software.dbver", "12");
                component.Set("database.software.dbsver", "1");
            }
            else if (dbver == "12cR2")
            {
                component.Add("database.software.dbver", "12");
                component.Set("database.software.dbsver", "2");
            }
            else if (dbver == "19" || dbver == "19c")
            {
                component.Add("database.software.dbver", "19");
            }
            component.Add("database.software.dbhome", orahome);
            component.Add("database.lornetro.dbdirtra", orapath + oraSep + "traces");
            component.Add("database.lornetro.oradiridx", orapath + oraSep + "index");
            component.Add("database.lornetro.oradirdat", orapath + oraSep + "data");
            component.Add("database.lornetro.oradirlog1", orapath + oraSep + "log1");
            component.Add("database.lornetro.oradirlog2", orapath + oraSep + "log2");
            component.Add("database.lornetro.oradirscr", orapath + oraSep + "scripts");
            component.Add("database.lornetro.oradirsys", orapath + oraSep + "system");
            component.Add("database.lornetro.oradirtmp", orapath + oraSep + "system");
            component.Add("database.lornetro.oradirundo", orapath + oraSep + "system");
            component.Add("database.lornetro.oradirdmp", orapath + oraSep + "dump");
            return component;
        }

        /// <summary>
        /// SQL Server counterpart of the Oracle builder. The separator comes from
        /// SolutionHelper.IsLinux on the OS choice, and the version text goes through
        /// RequirementHelper to get the stored major number.
        /// </summary>
        public IAdxComponent GetComponentSQLServerDictionary()
        {
            string server = wizardFrameDbType.TbServer;
            string os = wizardFrameDbType.CbTypeOS;
            string sqlhome = wizardFrameDbType.TbSGBDHome;
            string odbc = wizardFrameDbType.TrimPath(wizardFrameDbType.ODBCToolsPath);
            string path = wizardFrameDbType.TrimPath(wizardFrameDbType.TbDatabasePath);
            string dbver = wizardFrameDbType.CbDBVer;

            string sep = SolutionHelper.IsLinux(os) ? "/" : @"\";

            IAdxComponent component = CAdxComponentFactory.GetAdxComponentFromType("DATABASE", true, _cfgConfig);
            // sqlbase takes the application name in lower case when the new component has no name
            // yet; if the factory already named it, the key holds an empty string. The key is
            // added before Name is overwritten below.
            string sqlBase = component.Name?.ToLower();
            sqlBase = String.IsNullOrEmpty(sqlBase) ? _compApplication.Name?.ToLower() : String.Empty;

            component.Add("database.lornetro.sqlbase", sqlBase);
            component.Name = _compApplication.Name + "_DATABASE";
            component.Family = "DATABASE";
            component.Type = "SQLSERVER";
            component.ServerName = server.ToLower();
            component.Version = _compApplication.Version;
            component.Status = CAdxComponentStatus.IDLE;
            component.Add("component.database.path", path);
            component.Add("component.database.platform", os);
            component.Add("component.database.manualconf", Boolean.TrueString);
            SetProductNameInDbComponent(component, _compApplication);

            int sqlVersionUnknown = -1;
            // TryParse overwrites the -1 initial value, so a non-numeric text such as "" leaves 0
            // and GetInternalSQLVersion receives 0. When that call returns null, the error is
            // traced and no dbver key is added.
            int.TryParse(dbver, out sqlVersionUnknown);
            Version sqlVersion = RequirementHelper.GetInternalSQLVersion(sqlVersionUnknown);
            if (sqlVersion == null)
            {
                _traceHelper.Error("Cannot find SqlServer Version: parseInt(" + dbver + ")");
            }
            else
            {
                component.Add("database.software.dbver", sqlVersion.Major.ToString());
            }

            component.Add("database.software.dbsver", "0");
            component.Add("database.software.dbhome", sqlhome);
            component.Add("database.software.sqlodbctools", odbc);
            // The data, log, script and trace folders all sit under the database path, for example
            // "D:\db" on Windows gives "D:\db\data" and "D:\db\logs".
            component.Add("database.lornetro.dbdirtra", path + sep + "traces");
            component.Add("database.lornetro.sqldirdat", path + sep + "data");
            component.Add("database.lornetro.sqldirlog", path + sep + "logs");
            component.Add("database.lornetro.sqldirscr", path + sep + "scripts");
            return component;
        }

        /// <summary>
        /// Azure elastic pool variant. It stores the pool name and the parsed version number
        /// directly, without RequirementHelper, and adds no folder keys beyond
        /// component.database.path. SetProductNameInDbComponent is not called, so no
        /// component.application.type key is set.
        /// </summary>
        private IAdxComponent GetComponentSQLServerAzure()
        {
            string server = wizardFrameDbType.TbServer;
            string os = wizardFrameDbType.CbTypeOS;
            string sqlhome = wizardFrameDbType.TbSGBDHome;
            string odbc = wizardFrameDbType.TrimPath(wizardFrameDbType.ODBCToolsPath);
            string path = wizardFrameDbType.TrimPath(wizardFrameDbType.TbDatabasePath);
            string dbver = wizardFrameDbType.CbDBVer;
            string elasticPoolName = wizardFrameDbType.ElasticPoolName;

            IAdxComponent component = CAdxComponentFactory.GetAdxComponentFromType("DATABASE", true, _cfgConfig);

            string sqlBase = component.Name?.ToLower();
            sqlBase = String.IsNullOrEmpty(sqlBase) ? _compApplication.Name?.ToLower() : String.Empty;

            component.Add("database.lornetro.sqlbase", sqlBase);
            component.Name = _compApplication.Name + "_DATABASE";
            component.Family = "DATABASE";
            component.Type = "AZUREPOOL";
            component.ServerName = server.ToLower();
            component.Version = _compApplication.Version;

            component.Status = CAdxComponentStatus.IDLE;
            component.Add("component.database.elasticpoolname", elasticPoolName);
            
            component.Add("component.database.path", path);
            component.Add("component.database.platform", os);
            component.Add("component.database.manualconf", Boolean.TrueString);

            int dbverInt;
            if (!int.TryParse(dbver, out dbverInt))
            {
                _traceHelper.Error("Cannot find SqlServer Version: parseInt(" + dbver + ")");
            }
            else
            {
                component.Add("database.software.dbver", dbverInt.ToString());
            }

            component.Add("database.software.dbsver", "0");
            component.Add("database.software.dbhome", sqlhome);
            component.Add("database.software.sqlodbctools", odbc);

            return component;
        }

        /// <summary>
        /// PostgreSQL variant with only name, server, platform, sqlbase and the manual flag; it
        /// adds no version, home or folder keys.
        /// </summary>
        private IAdxComponent GetComponentPostgreSQL()
        {
            string os = wizardFrameDbType.CbTypeOS;
            string server = wizardFrameDbType.TbServer;

            IAdxComponent component = CAdxComponentFactory.GetAdxComponentFromType("DATABASE", true, _cfgConfig);
            string sqlBase = component.Name?.ToLower();
            sqlBase = String.IsNullOrEmpty(sqlBase) ? _compApplication.Name?.ToLower() : String.Empty;
            component.Add("database.lornetro.sqlbase", sqlBase);
            component.Name = _compApplication.Name + "_DATABASE";
            component.Family = "DATABASE";
            component.Type = "POSTGRESQL";
            component.ServerName = server.ToLower();
            component.Status = CAdxComponentStatus.IDLE;
            component.Add("component.database.platform", os);
            component.Add("component.database.manualconf", Boolean.TrueString);
            return component;
        }
        #endregion
    }
}
