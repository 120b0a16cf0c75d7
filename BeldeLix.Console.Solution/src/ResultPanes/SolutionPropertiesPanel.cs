/*
 * Shows a solution's properties in an embedded WizardFrameNewSol, where only the label and comment
 * can be edited, and saves them back to the server's solution list. Load rebuilds the frame and
 * clears the modified flag. Edits to the label or comment set the flag, and both Refresh and
 * Release ask for confirmation while it is set. Saving connects an admin client to the solution's
 * server, fetches the full solution list, changes the matching entry's label and comment, and
 * writes the whole list back. Only after that does it copy the values into the local solution and
 * reload the scope pane.
 */
using System.Windows.Forms;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Solution.Forms.Components;
using System;
using System.ComponentModel;
using System.Drawing;

namespace BeldeLix.Console.Solution.ResultPanes
{
    public class SolutionPropertiesPanel : SolutionPanelBase
    {
        /// <summary>
        /// Recreated by every Load. The save handler reads the label and comment from whichever
        /// instance is current.
        /// </summary>
        private WizardFrameNewSol wizardFrameNewSol1;
        /// <summary>
        /// True after any edit to the label or comment since the last Load or successful save.
        /// Refresh and Release check it before dropping edits.
        /// </summary>
        private bool _bModified;

        /// <summary>
        /// Not assigned by InitializeComponent here; Dispose disposes it only when it is non-null.
        /// </summary>
        private Container components;

        public SolutionPropertiesPanel(ModuleSolution pmodSolution, IAdxSolution padxSol, Config pConfig)
            : base(pmodSolution, padxSol, pConfig)
        {
            InitializeComponent();
        }

        public SolutionPropertiesPanel()
        {
            InitializeComponent();
        }

        #region "Component Designer generated code"

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Nothing is built up front; the frame is created in Load.
        /// </summary>
        private void InitializeComponent()
        {
        }

        #endregion

        #region Specific functions of Control Menu

        /// <summary>
        ///     Construction des menus de la vue actions
        /// </summary>
        protected override void ConstructActionMenu()
        {
            // Save is at index 0 and Refresh at index 2, with separators at 1 and 3. The handlers
            // attached below rely on this order.
            _actionMenu = new CMenuEntry[] { new CMenuEntry(_txtHelper.GetText("btnSave"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "save16.ico", _cfgConfig)),
                                             new CMenuEntry { Separator = true },
                                             new CMenuEntry(_txtHelper.GetText("btnRefresh"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig)),
                                             new CMenuEntry { Separator = (true) },
                                             new CMenuEntry(_txtHelper.GetText("btnHelp"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), HelpSolution) };
            ((CMenuEntry)_actionMenu[0]).Clicked += ClickMnuSave;
            ((CMenuEntry)_actionMenu[2]).Clicked += Refresh_ButtonClick;
        }

        /// <summary>
        ///     Construction des menus de la barre des actions
        /// </summary>
        protected override void ContructActionToolBar()
        {
            // Same order as the action menu: save at 0 and refresh at 2, which the handler indexes
            // below depend on.
            _actionToolBar =
                new[]
                    {
                        new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"save16.ico",_cfgConfig)) { Text = _txtHelper.GetText("btnSave"), ToolTipText = _txtHelper.GetText("tipSave") },
                        new CToolBarButton { Separator = true },
                        new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig)) { Text = _txtHelper.GetText("btnRefresh"), ToolTipText = _txtHelper.GetText("tipRefreshSolution") },
                        new CToolBarButton { Separator = true },
                        new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig),HelpSolution) { Text = _txtHelper.GetText("btnHelp"), ToolTipText = _txtHelper.GetText("tipHelp") }
                    };
            ((CToolBarButton)_actionToolBar[0]).Clicked += ClickMnuSave;
            ((CToolBarButton)_actionToolBar[2]).Clicked += Refresh_ButtonClick;
        }

        #endregion

        #region Abstract methods implementation

        /// <summary>
        ///     Type d'écran
        /// </summary>
        protected override SolutionScreenType ScreenType => SolutionScreenType.PROPERTIES;

        /// <summary>
        ///     Rafraichissement de l'interface
        /// </summary>
        protected override void Refresh_ButtonClick(object sender, EventArgs e)
        {
            // With unsaved edits, the reload happens only if the user answers Yes. Answering No
            // keeps the edits and the current frame.
            if (_bModified)
            {
                if (MessageBox.Show(_txtHelper.GetText("msgConfirmAsk"), _txtHelper.GetText("titConfirmAsk"),
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Load();
                    Launch();
                }
            }
            else
            {
                Load();
                Launch();
            }
        }

        #endregion

        #region Specific CadConfigPanel functions

        /// <summary>
        ///     Chargement de l'interface
        /// </summary>
        public override bool Load()
        {
            // Cleared before the new frame exists. The TextChanged handlers are attached only
            // after the frame is built with the solution's values, so that initial text does not
            // mark the pane modified.
            _bModified = false;
            labelMainTitle.Text = _txtHelper.GetText("tbcProperties");
            icoSol.Image =
                ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "install32.ico", _cfgConfig)).ToBitmap();

            wizardFrameNewSol1 = new WizardFrameNewSol(_adxSolution.Name, _adxSolution.Label, _adxSolution.Comment, _solutionCtrl, _cfgConfig);
            panel1.SuspendLayout();
            panelMain.SuspendLayout();
            SuspendLayout();

            panelMain.BorderStyle = BorderStyle.Fixed3D;
            panelMain.AutoScroll = true;
            panelMain.DockPadding.All = 3;
            // Removes the previous frame before adding the new one, so repeated loads do not stack
            // frames.
            panelMain.Controls.Clear();
           
           

            panelMain.Controls.Add(wizardFrameNewSol1);
            wizardFrameNewSol1.Location = new Point(0, 0);
            wizardFrameNewSol1.Name = "wizardFrameNewSol1";
            wizardFrameNewSol1.Size = new Size(540, 281);
            wizardFrameNewSol1.TabIndex = 0;
            wizardFrameNewSol1.txtLabel.TextChanged += txtName_TextChanged;
            wizardFrameNewSol1.txtComment.TextChanged += txtName_TextChanged;
            // The name stays read-only. The save finds the solution by _adxSolution.Name and
            // writes only the label and comment.
            wizardFrameNewSol1.txtName.Enabled = false;

            Name = "SolutionPropertiesPanel";
            panel1.ResumeLayout(false);
            panelMain.ResumeLayout(false);
            ResumeLayout(false);

            return true;
        }

        public override void Launch()
        {
        }

        public override bool Release()
        {
            // Returns false, keeping the pane open, only when there are unsaved edits and the user
            // answers No.
            if (_bModified)
            {
                if (MessageBox.Show(_txtHelper.GetText("msgConfirmAsk"), _txtHelper.GetText("titConfirmAsk"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        #endregion

        #region Button or Utilities Events

        /// <summary>
        ///     Sauvegarde les modifications de la solution
        /// </summary>
        public void ClickMnuSave(object sender, EventArgs e)
        {
            // When the server cannot be loaded, the method ends without showing any message.
            IServer server = ServerProvider.GetServer(_adxSolution.Server, _cfgConfig);
            if (_solutionCtrl.LoadServer(server, _cfgConfig))
            {
                // A wait alert stays up during the save. Each outcome after this point closes it
                // before showing a message or finishing.
                _modSolution.ModuleScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, _txtHelper.GetText("msgSaveSolution"));
                var clientAdmin = ClientBuilder.NewAdxAdmin(server.GetHostName(), server.GetPort(), server.GetUser(), server.GetPwd(), _cfgConfig);
                string sRes = clientAdmin.Connect();
                if (sRes != AdxServer.CST_RESPONSE_OK)
                {
                    _modSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(_txtHelper.GetText("errConnectAdxAdmin") + Config.LocalPlatformBr + sRes,
                                    _txtHelper.GetText("msgLoadSolList"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                CAdxSolutionList listSol;
                // The whole list is fetched so that it can be written back in one call with only
                // this solution changed.
                sRes = clientAdmin.GetListSolutions(out listSol);
                if (sRes != AdxServer.CST_RESPONSE_OK)
                {
                    _modSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(_txtHelper.GetText("errCanGetListSolution") + Config.LocalPlatformBr + sRes,
                                    _txtHelper.GetText("msgLoadSolList"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!listSol.Contains(_adxSolution.Name))
                {
                    _modSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(_txtHelper.GetText("errCanGetSolution"), _txtHelper.GetText("msgLoadSolList"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // The label and comment are first set on the server list's copy. The local
                    // _adxSolution changes only after that list is saved, so a failed save leaves
                    // the local values and the modified flag as they were.
                    var newSolution = (IAdxSolution)listSol[_adxSolution.Name];
                    newSolution.Label = wizardFrameNewSol1.txtLabel.Text;
                    newSolution.Comment = wizardFrameNewSol1.txtComment.Text;

                    sRes = clientAdmin.SetSaveListSolutions(listSol);
                    if (sRes != AdxServer.CST_RESPONSE_OK)
                    {
                        _modSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(_txtHelper.GetText("errSaveSolutionList") + Config.LocalPlatformBr + sRes,
                                        _txtHelper.GetText("msgLoadSolList"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _modSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                        _adxSolution.Label = newSolution.Label;
                        _adxSolution.Comment = newSolution.Comment;
                        // Saves the solutions locally, then reloads the scope pane with the
                        // updated solution. Clearing the flag afterwards stops Refresh and Release
                        // from prompting.
                        _modSolution.SaveSolutions();
                        _solutionScopePane.LoadSolution(_adxSolution);
                        _bModified = false;
                    }
                }
                // Reached after each outcome except a failed Connect, which returned earlier.
                clientAdmin.Close();
            }
        }

        /// <summary>
        ///     Modified component
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // Shared by the label and comment boxes. Any text change, even one that restores the
            // old value, marks the pane modified.
            _bModified = true;
        }

        /// <summary>
        ///     Aide de la solution
        /// </summary>
        public void HelpSolution(object sender, EventArgs e)
        {
            // Opens the same help topic as the maintenance pane. Nothing is shown when the help
            // resource comes back null.
            HelpObject helpConnect = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig);
            helpConnect?.ShowHelpTopic(new Button(), "CONSOLE/INDEX.htm");
        }

        #endregion
    }
}
