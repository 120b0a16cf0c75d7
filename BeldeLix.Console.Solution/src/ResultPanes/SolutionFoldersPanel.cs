/*
 * Shows the folders of one solution and drives the folder actions: import, import from another
 * solution, copy, export, folder password change and a check that each folder holds its adxora or
 * adxodbc file. Load resets the panel, clears _xmlDoc, picks SelectedRuntime and returns false
 * when the application, database or runtime component is not ACTIVE. Launch then fills _xmlDoc
 * from the server, hands it to wizard1, shows any version warning in panInfo and starts a separate
 * thread that checks the folder files. The import, remote import, copy and export handlers stop
 * with a message while _xmlDoc is null and ask before going on when users are still connected to
 * an affected folder. They then build configurators whose string argument lists share one
 * positional layout. The configurators run inside an AdxFrmProgress dialog, and afterwards the
 * trace is written and RefreshSolution reloads the screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Solution.Configurators;
using BeldeLix.Console.Solution.Forms.Components;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Solution.Forms;

namespace BeldeLix.Console.Solution.ResultPanes
{
    /// <summary>
    /// Result pane for the folders screen; the title, icon and layout come from the base panel, and
    /// this class adds the folder list, the warning banner and the folder actions wired to the
    /// toolbar and menu.
    /// </summary>
    public class SolutionFoldersPanel : BeldeLix.Console.Solution.ResultPanes.SolutionPanelBase
    {
        /// <summary>
        /// Folder list returned by LoadFoldersListFromAdxAdmin in Launch; Load sets it back to
        /// null, and while it is null the action handlers refuse to run and GetFoldersList returns
        /// an empty list.
        /// </summary>
        private System.Xml.XmlDocument _xmlDoc;

        /// <summary>
        /// Warning banner docked at the top and hidden at start; it is made visible only when a
        /// version or folder-file warning is added through AddMessage.
        /// </summary>
        private AdxToolTip panInfo;
        private PictureBox icoClose8;
        private PictureBox icoInfo32;
        private Splitter splitter2;
        /// <summary>
        /// Fills the rest of panelMain, shows the folder list given in Launch and answers
        /// GetSelectedFolder and SelectedFolderHisto for the actions.
        /// </summary>
        private WizardFrameFoldList wizard1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The base constructor stores the module, solution and configuration used here as
        /// _solutionCtrl, _adxSolution and _cfgConfig; the title text and icon need
        /// InitializeComponent to run first.
        /// </summary>
        public SolutionFoldersPanel(ModuleSolution pmodSolution, IAdxSolution padxSol, Config pConfig) : base(pmodSolution, padxSol, pConfig)
        {
            InitializeComponent();
            labelMainTitle.Text = _txtHelper.GetText("tbcFolders");
            // The resource comes back as an Icon and is turned into a bitmap because the
            // PictureBox takes an Image; a missing resource would fail on the cast or on ToBitmap.
            icoSol.Image = (Image)((Icon)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "folders32.ico", _cfgConfig)).ToBitmap();
        }

        /// <summary>
        /// Designer layout: the new controls are created, layout of every container is suspended
        /// while their properties are set, and it is resumed at the end so the docking is computed
        /// once.
        /// </summary>
        private void InitializeComponent()
        {
            this.panInfo = new AdxToolTip();
            this.icoClose8 = new PictureBox();
            this.icoInfo32 = new PictureBox();
            this.wizard1 = new WizardFrameFoldList();
            this.splitter2 = new Splitter();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.icoSol).BeginInit();
            this.panelMain.SuspendLayout();
            this.panInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.icoClose8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.icoInfo32).BeginInit();
            this.SuspendLayout();
            // panelMain
            this.panelMain.AutoScroll = true;
            this.panelMain.Controls.Add(this.splitter2);
            this.panelMain.Controls.Add(this.wizard1);
            this.panelMain.Controls.Add(this.panInfo);
            // 
            // panInfo
            // 
            this.panInfo.BackColor = System.Drawing.SystemColors.Info;
            this.panInfo.BorderStyle = BorderStyle.Fixed3D;
            this.panInfo.Controls.Add(this.icoClose8);
            this.panInfo.Controls.Add(this.icoInfo32);
            this.panInfo.Dock = DockStyle.Top;
            this.panInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panInfo.Location = new System.Drawing.Point(3, 3);
            this.panInfo.Name = "panInfo";
            this.panInfo.Size = new System.Drawing.Size(574, 40);
            this.panInfo.TabIndex = 1;
            this.panInfo.Visible = false;
            // 
            // icoClose8
            // 
            this.icoClose8.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.icoClose8.Location = new System.Drawing.Point(554, 4);
            this.icoClose8.Name = "icoClose8";
            this.icoClose8.Size = new System.Drawing.Size(12, 12);
            this.icoClose8.TabIndex = 1;
            this.icoClose8.TabStop = false;
            // 
            // icoInfo32
            // 
            this.icoInfo32.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)));
            this.icoInfo32.Location = new System.Drawing.Point(8, 12);
            this.icoInfo32.Name = "icoInfo32";
            this.icoInfo32.Size = new System.Drawing.Size(32, 8);
            this.icoInfo32.TabIndex = 0;
            this.icoInfo32.TabStop = false;
            // 
            // wizard1
            // 
            this.wizard1.Dock = DockStyle.Fill;
            this.wizard1.Location = new System.Drawing.Point(3, 43);
            this.wizard1.Name = "wizard1";
            this.wizard1.Size = new System.Drawing.Size(574, 386);
            this.wizard1.TabIndex = 0;
            // 
            // splitter2
            // 
            this.splitter2.Dock = DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(3, 425);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(574, 4);
            this.splitter2.TabIndex = 11;
            this.splitter2.TabStop = false;
            this.splitter2.Visible = false;
            // 
            // SolutionFoldersPanel
            // 
            this.Name = "SolutionFoldersPanel";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.icoSol).EndInit();
            this.panelMain.ResumeLayout(false);
            this.panInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.icoClose8).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.icoInfo32).EndInit();
            this.ResumeLayout(false);

        }

        #region Methodes ModuleSolution

        /// <summary>
        /// Entry point once the panel is shown: the folder list is loaded and displayed first,
        /// because the version check and the file check both read _xmlDoc.
        /// </summary>
        public override void Launch()
        {
            _xmlDoc = _solutionCtrl.LoadFoldersListFromAdxAdmin(_adxSolution, _cfgConfig);
            wizard1.LoadFolderList(_xmlDoc);
            // The version warning runs on the calling thread, so its banner appears before the
            // slower file check begins.
            CheckFoldersVersionAndWarn();
            // The file check connects to the server and probes every folder, so it runs on its own
            // thread; a new Thread is a foreground thread by default and keeps the process alive
            // until it ends.
            System.Threading.Thread thdCheckFolders = new System.Threading.Thread(CheckFoldersOdbc);
            thdCheckFolders.Start();
        }

        /// <summary>
        /// CheckFoldersVersion returns the warning text for the loaded list; a null or empty result
        /// means nothing to report and the banner stays as it is.
        /// </summary>
        private void CheckFoldersVersionAndWarn()
        {
            //
            // Check folder version and inform
            string foldersVersion = _solutionCtrl.CheckFoldersVersion(_xmlDoc);
            if (!string.IsNullOrEmpty(foldersVersion))
            {
                panInfo.AddMessage(AdxToolTip.CST_NWARN, foldersVersion);
                // The splitter and the banner are shown together so the warning gets its own strip
                // above the folder list.
                UIHelper.UpdateVisible(splitter2, true);
                UIHelper.UpdateVisible(panInfo, true);
            }
        }

        /// <summary>
        /// Runs on the worker thread started by Launch: it gates on the runtime version, skips
        /// lists that are too long, connects once to the application server, probes each folder for
        /// its file and reports the joined result.
        /// </summary>
        private void CheckFoldersOdbc()
        {
            //
            // Check folder Odbc
            IAdxComponent processFromRuntime = SelectedRuntime;

            // Get version
            var version = new SolutionHelper(_adxSolution, processFromRuntime?.ToXml(), _cfgConfig).GetRuntimeVersion();
            // The check runs only for a runtime whose major version lies between 91 and 130
            // inclusive; for example 90 or 131 is skipped, as is a missing runtime or a version
            // that cannot be read, and each skip is only traced.
            if (processFromRuntime == null || version == null || version.Major < 91 || version.Major > 130 )
            {
                // The ?. keeps the trace line working when the version is null; String.Format then
                // prints an empty value.
                _traceHelper.Info(string.Format("Check folders adxora/adxodbc skipped: runtime {0}", version?.ToString()));
                return;
            }

            _traceHelper.Info(string.Format("Checking folders adxora/adxodbc. Runtime {0}", version));

            List<string> foldersList = GetFoldersList();

            // Upper bound on how many folders are probed in the background; with 11 folders the
            // whole check is skipped and the folder names are traced instead.
            const int TOO_MUCH_FOLDERS_TO_CHECK = 10;

            if (foldersList.Count > TOO_MUCH_FOLDERS_TO_CHECK)
            {
                _traceHelper.Info(string.Format("Checking folders adxora/adxodbc skipped : to much folders ({0}). Runtime {1}", string.Join(",", foldersList), version));
                return;
            }

            // Connect
            ISadFsq sadClient = ClientBuilder.NewSadfsq(ServerProvider.GetServer(_adxSolution.ComponentApplication.ServerName, _cfgConfig), _cfgConfig);
            String message = sadClient.Connect();
            // A failed connection is traced as an error and nothing is shown in the banner.
            if (message != Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Error("Cannot connect to " + _adxSolution.ComponentApplication.ServerName + " : " + message + "  (CheckFoldersOdbc())");
                return;
            }

            // Check each folder
            string checkMessage = "";
            // Each call appends a line to checkMessage for a missing file, so after the loop
            // checkMessage holds all failures; message only keeps the response for the last
            // folder.
            foreach (string folder in foldersList)
            {
                message = CheckFolder(sadClient, ref checkMessage, folder);
            }
            // An empty checkMessage is traced as success; otherwise the banner shows the collected
            // lines with the advice text.
            checkMessage = CheckFolderShowFriendlyMessage(processFromRuntime, version, foldersList, checkMessage);
        }

        /// <summary>
        /// Reads the ID attribute of every /INFOFOLDERS/ACTUAL/FOLDER node of _xmlDoc; it is also
        /// used by the copy action to tell the wizard which folder names already exist.
        /// </summary>
        private List<string> GetFoldersList()
        {
            // Get all folders.
            XmlNodeList folders = _xmlDoc?.SelectNodes("/INFOFOLDERS/ACTUAL/FOLDER");
            List<string> foldersList = new List<string>();
            if (folders != null && folders.Count > 0)
            {
                foreach (XmlNode folder in folders)
                {
                    // A FOLDER node without an ID attribute gives null here and is skipped along
                    // with an empty ID, so the list holds only non-empty names in document order.
                    string folderName = folder.Attributes["ID"]?.InnerText;
                    if (!string.IsNullOrEmpty(folderName))
                    {
                        foldersList.Add(folderName);
                    }
                }
            }

            return foldersList;
        }

        /// <summary>
        /// Shared by the background check and the single-folder check: a non-empty message gets the
        /// regeneration advice appended, is traced as an error and is shown in the banner; an empty
        /// one only traces the runtime name, version and folder list. The returned text is the one
        /// that was shown.
        /// </summary>
        private string CheckFolderShowFriendlyMessage(IAdxComponent processFromRuntime, Version runtimeVersion, List<string> folders, string message)
        {
            //
            // Inform user
            if (!string.IsNullOrEmpty(message))
            {
                // The advice is added after the collected lines, each part separated by the
                // platform line break from Config.
                message = message + Config.LocalPlatformBr + "This file is necessary to secure the folder’s access. You can regenerate this file using the feature 'Change folder password'" + Config.LocalPlatformBr;
                _traceHelper.Error(message);
                panInfo.AddMessage(AdxToolTip.CST_NWARN, message);
                UIHelper.UpdateVisible(splitter2, true);
                UIHelper.UpdateVisible(panInfo, true);
            }
            else
            {
                _traceHelper.Info(string.Format("Folders adxora/adxodbc checked: OK. Runtime {0} {1}. Folders {2}", processFromRuntime?.Name, runtimeVersion, string.Join(",", folders)));
            }

            return message;
        }

        /// <summary>
        /// Check if file adxodbc or adxora exists in the serevr folder
        /// </summary>
        /// <param name="sadClient"></param>
        /// <param name="message"></param>
        /// <param name="folder"></param>
        /// <returns></returns>
        private string CheckFolder(ISadFsq sadClient, ref string message, string folder)
        {
            string fichiersInServer;
            // The type comparison is case-sensitive, so only the exact string "ORACLE" selects
            // adxora.
            string fileWithPfSeparator = _adxSolution.ComponentApplication.Path + sadClient.PfSeparator + folder + sadClient.PfSeparator + (_adxSolution.ComponentDatabase.Type == "ORACLE" ? "adxora" : "adxodbc");
            // The @ before the variable name is only a verbatim identifier and refers to the same
            // local.
            fichiersInServer = sadClient.IsFileExist(@fileWithPfSeparator);
            if (fichiersInServer != AdxServer.CST_RESPONSE_OK)
            {
                string internalMessage = "File " + @fileWithPfSeparator + " doesn't seem to exist in folder " + folder + ". " + Config.LocalPlatformBr;
                _traceHelper.Error(internalMessage);
                message = message + internalMessage;
            }

            return fichiersInServer;
        }

        /// <summary>
        /// Runtime used by the status checks and the configurators; Load sets it from
        /// GetDefaultRuntime, and the worker thread and the handlers read it afterwards.
        /// </summary>
        private IAdxComponent SelectedRuntime { get; set; }

        /// <summary>
        /// Called before the panel is shown: it drops the previous folder list, empties the banner,
        /// gives wizard1 its controller and configuration, then picks the runtime. The result is
        /// false, after an error box, when the application, database or selected runtime is not
        /// ACTIVE.
        /// </summary>
        public override bool Load()
        {
            //
            // Init ui
            _xmlDoc = null;
            panInfo.NoMessages();
            wizard1.SetConfig(_solutionCtrl, _cfgConfig);
            SetActionToolBar(new ToolStripItem[0], _actionToolBar);
            // SelectedRuntime must be set before the status test below, which reads its Status.
            SelectedRuntime = GetDefaultRuntime();

            if (_adxSolution.ComponentApplication.Status != CAdxComponentStatus.ACTIVE ||
                _adxSolution.ComponentDatabase.Status != CAdxComponentStatus.ACTIVE ||
                SelectedRuntime.Status != CAdxComponentStatus.ACTIVE)
            {
                MessageBox.Show(_txtHelper.GetText("msgSolutionNeedConfig"), _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the context menu entries; each entry gets its caption from the text helper, its
        /// icon from the resources and a click handler.
        /// </summary>
        protected override void ConstructActionMenu()
        {
            //
            // Construct menu
            CMenuEntry menuImportFolder = new CMenuEntry(_txtHelper.GetText("btnImport"), (Icon)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "importfld16.ico", _cfgConfig));
            menuImportFolder.Clicked += new EventHandler(BtImportFolder_Click);

            CMenuEntry menuExportFolder = new CMenuEntry(_txtHelper.GetText("btnExportFld"), (Icon)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "exportfld16.ico", _cfgConfig));
            menuExportFolder.Clicked += new EventHandler(BtExport_Click);

            CMenuEntry menuCopyFolder = new CMenuEntry(_txtHelper.GetText("btnDupliFld"), (Icon)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "folders32.ico", _cfgConfig));
            menuCopyFolder.Clicked += new EventHandler(BtCopyFolder_Click);

            CMenuEntry menuDistImport = new CMenuEntry(_txtHelper.GetText("btnImpDistFld"), (Icon)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "pub16.ico", _cfgConfig));
            menuDistImport.Clicked += new EventHandler(BtImportRemoteFolder_Click);

            CMenuEntry menuEditPwdNDossier = new CMenuEntry(_txtHelper.GetText("btnPassFld"), (Icon)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "fldpass16.ico", _cfgConfig));
            menuEditPwdNDossier.Clicked += new EventHandler(BtPwd_Click);

            CMenuEntry separator = new CMenuEntry
            {
                Separator = true
            };

            // Help and refresh pass their handler to the constructor instead of subscribing to
            // Clicked afterwards.
            CMenuEntry menuHelp = new CMenuEntry(_txtHelper.GetText("btnHelp"), (Icon)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), new System.EventHandler(HelpSolution));
            CMenuEntry menuRefresh = new CMenuEntry(_txtHelper.GetText("btnRefresh"), (Icon)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), new EventHandler(Refresh_ButtonClick));

            // The menu holds import, remote import, a separator, refresh and help, in that order.
            _actionMenu = new IMenuEntry[] {menuImportFolder, menuDistImport, separator, menuRefresh, menuHelp};
        }

        /// <summary>
        /// Builds the toolbar buttons with localized caption and tooltip, each wired to the same
        /// handler as the matching menu entry where there is one.
        /// </summary>
        protected override void ContructActionToolBar()
        {
            //
            // Construct toolbar
            CToolBarButton btImportFld = new CToolBarButton((Icon)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "importfld16.ico", _cfgConfig));
            btImportFld.ToolTipText = _txtHelper.GetText("lblImportFld");
            btImportFld.Text = _txtHelper.GetText("btnImportFld");
            btImportFld.Clicked += new EventHandler(BtImportFolder_Click);

            CToolBarButton btExpoFld = new CToolBarButton((Icon)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "exportfld16.ico", _cfgConfig));
            btExpoFld.ToolTipText = _txtHelper.GetText("lblExportFld");
            btExpoFld.Text = _txtHelper.GetText("btnExportFld");
            btExpoFld.Clicked += new EventHandler(BtExport_Click);

            CToolBarButton btDupFld = new CToolBarButton((Icon)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "folders32.ico", _cfgConfig));
            btDupFld.ToolTipText = _txtHelper.GetText("lblDupliFld");
            btDupFld.Text = _txtHelper.GetText("btnDupliFld");
            btDupFld.Clicked += new EventHandler(BtCopyFolder_Click);

            CToolBarButton btImpoWFld = new CToolBarButton((Icon)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "pub16.ico", _cfgConfig));
            btImpoWFld.ToolTipText = _txtHelper.GetText("lblImpWFld");
            btImpoWFld.Text = _txtHelper.GetText("btnImpDistFld");
            btImpoWFld.Clicked += new EventHandler(BtImportRemoteFolder_Click);

            CToolBarButton separator = new CToolBarButton();
            separator.Separator = true;

            CToolBarButton btFldPass = new CToolBarButton((Icon)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "fldpass16.ico", _cfgConfig));
            btFldPass.ToolTipText = _txtHelper.GetText("lblPassFld");
            btFldPass.Text = _txtHelper.GetText("btnPassFld");
            btFldPass.Clicked += new EventHandler(BtPwd_Click);

            // The folder check button is created without an icon and gets its handler through the
            // constructor.
            CToolBarButton btCheckFolder = new CToolBarButton(null, new EventHandler(BtCheckFolder_Click));
            btCheckFolder.ToolTipText = _txtHelper.GetText("lblCheckFolderPassword");
            btCheckFolder.Text = _txtHelper.GetText("lblCheckPassword");

            CToolBarButton btRefresh = new CToolBarButton((Icon)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), new EventHandler(Refresh_ButtonClick));
            btRefresh.Text = _txtHelper.GetText("btnRefresh");
            btRefresh.ToolTipText = _txtHelper.GetText("tipRefreshScreen");

            CToolBarButton btHelpSolution = new CToolBarButton((Icon)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), new EventHandler(HelpSolution));
            btHelpSolution.Text = _txtHelper.GetText("btnHelp");
            btHelpSolution.ToolTipText = _txtHelper.GetText("tipHelp");

            // The toolbar order is import, export, copy, remote import, separator, password,
            // check, separator, refresh and help; the same separator object appears in both
            // separator positions.
            _actionToolBar = new IToolBarButton[] {btImportFld, btExpoFld, btDupFld, btImpoWFld, separator, btFldPass, btCheckFolder, separator, btRefresh, btHelpSolution};
        }

        /// <summary>
        /// Tells the base panel which solution screen this pane is.
        /// </summary>
        protected override SolutionScreenType ScreenType
        {
            get { return SolutionScreenType.FOLDERS; }
        }

        #endregion

        #region Methodes Menu
        /// <summary>
        /// Imports a folder into this solution. It needs a loaded folder list and an ACTIVE
        /// application, database and runtime. It then shows the import form, asks before
        /// overwriting a folder with connected users, builds the import arguments (plus a history
        /// view step when a history folder is named), runs them in a progress dialog and refreshes.
        /// </summary>
        protected void BtImportFolder_Click(System.Object sender, System.EventArgs e)
        {
            if (_xmlDoc == null)
            {
                // The localized text is a format string that takes the application path and server
                // name, both read with ?. so a missing application component leaves them empty.
                string msg = string.Format(_txtHelper.GetText("errLoadFolders"), _adxSolution.ComponentApplication?.Path, _adxSolution.ComponentApplication?.ServerName);
                MessageBox.Show(msg, _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if ((_adxSolution.ComponentApplication.Status == CAdxComponentStatus.ACTIVE) && (_adxSolution.ComponentDatabase.Status == CAdxComponentStatus.ACTIVE) && SelectedRuntime.Status == CAdxComponentStatus.ACTIVE)
            {
                // The form is created before the alert because the alert text already shows its
                // FolderToImport.
                Frm_ImportFolder frmImportFolder = new Frm_ImportFolder(_adxSolution, SelectedRuntime, _solutionCtrl, _scopePane.Console, _cfgConfig);

                //
                // Verification si dossier deja en utilisation
                _solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgCheckFolders") + " - " + frmImportFolder.FolderToImport);
                if (frmImportFolder.ShowDialog() == DialogResult.OK)
                {
                    // Case ovewrite folder
                    XmlNode folder = _xmlDoc.SelectSingleNode("/INFOFOLDERS/ACTUAL/FOLDER[@ID='" + frmImportFolder.FolderToImport + "']");
                    if (folder != null)
                    {
                        // When users are connected, the alert is closed before the Yes/No box so
                        // the two do not overlap; answering No leaves without importing.
                        if (_solutionCtrl.IsUserConnectedFolder(_adxSolution, frmImportFolder.FolderToImport))
                        {
                            _solutionScopePane.Console.FastDialog.CloseAlert();
                            if (MessageBox.Show(_txtHelper.GetText("lblImportFldName") + " " + frmImportFolder.FolderToImport + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformBr + _txtHelper.GetText("msgUsersStillConnected"), _txtHelper.GetText("tipLstUserConnect"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                return;
                            }
                        }
                    }

                    // Close and reopen because IsUserConnectedFolder is very slow
                    _solutionScopePane.Console.FastDialog.CloseAlert();

                    // Lancement de la progress bar
                    List<string> configArgs = new System.Collections.Generic.List<string>();
                    // Manual database configuration on the database component adds the /M switch
                    // ahead of /IMPFLD.
                    if (_adxSolution.ComponentDatabase.GetBoolValue("component.database.manualconf"))
                        configArgs.Add("/M");
                    configArgs.Add("/IMPFLD");
                    if (frmImportFolder.BNoData)
                        configArgs.Add("/NOSVGDATA");
                    if (frmImportFolder.DbImport)
                        configArgs.Add("/USEDBIMP");
                    if (frmImportFolder.InitialSizeFromSrf)
                        configArgs.Add("/ORIGINALSIZESRF");
                    if (frmImportFolder.DoNotInitSupervisor)
                        configArgs.Add("/NOSUPERV");
                    // /HISTO is added when a history folder name is given, and the same name fills
                    // the new history folder position further down.
                    if (!string.IsNullOrEmpty(frmImportFolder.HistoryFolderName))
                        configArgs.Add("/HISTO");

                    // FolderToImport is passed twice, once as the source folder and once as the
                    // new folder name, because the import keeps the folder's name.
                    configArgs.Add(frmImportFolder.FolderToImport); // CST_RESCONFIG_FOLDERSRC
                    configArgs.Add(frmImportFolder.SvgFolderName); // CST_RESCONFIG_SVGFOLDER
                    configArgs.Add(bool.FalseString); // CST_RESCONFIG_SVGDEPLEX
                    configArgs.Add(frmImportFolder.SizeData); // CST_RESCONFIG_DATASIZE
                    configArgs.Add(frmImportFolder.SizeIndex); // CST_RESCONFIG_INDEXSIZE
                    configArgs.Add(frmImportFolder.UseFilesGroup); // CST_RESCONFIG_SQLFILEGRP
                    configArgs.Add(frmImportFolder.AdxUser); // CST_RESCONFIG_DBUSR
                    configArgs.Add(frmImportFolder.AdxPwd); // CST_RESCONFIG_DBPWD
                    configArgs.Add(frmImportFolder.ReferenceFolder);
                    // CST_RESCONFIG_REFFOLDER
                    configArgs.Add(frmImportFolder.StrDosCop); // CST_RESCONFIG_DOSCOP
                    configArgs.Add(frmImportFolder.FolderToImport); // CST_RESCONFIG_NEWFFOLDERNAME
                    configArgs.Add(frmImportFolder.HistoryFolderName); // CST_RESCONFIG_NEWHISTOFOLDERNAME

                    configArgs.Add(bool.FalseString); // CST_RESCONFIG_REPAIR
                    configArgs.Add(frmImportFolder.BOnlyHisto.ToString()); // CST_RESCONFIG_ONLYHISTO
                    configArgs.Add(frmImportFolder.MultiThreadMode.ToString()); // CST_RESCONFIG_MULTITHREADMODE
                    configArgs.Add(frmImportFolder.NumberOfThreads.ToString()); // CST_RESCONFIG_MAXTHREADS

                    // A runtime chosen in the form takes precedence; otherwise the solution's main
                    // runtime is used.
                    IAdxComponent adxComponent = frmImportFolder.GetSelectedRuntime() ?? _adxSolution.ComponentRuntimeMain;
                    ApplicationConfigurator appCfgImp = new ApplicationConfigurator(_adxSolution, _adxSolution.ComponentApplication.ToXml(), adxComponent.ToXml(), configArgs.ToArray(), _solutionCtrl, _cfgConfig);

                    AdxFrmProgress appCfgView = null;

                    // With a history folder a second argument list is built for the /VIEW step,
                    // with the history folder as source and an empty new history name.
                    if (!string.IsNullOrEmpty(frmImportFolder.HistoryFolderName))
                    {
                        System.Collections.Generic.List<string> viewConfigArgs = new System.Collections.Generic.List<string>();
                        if (_adxSolution.ComponentDatabase.GetBoolValue("component.database.manualconf"))
                            viewConfigArgs.Add("/M");
                        viewConfigArgs.Add("/IMPFLD");
                        if (frmImportFolder.BNoData)
                            viewConfigArgs.Add("/NOSVGDATA");
                        if (frmImportFolder.DbImport)
                            viewConfigArgs.Add("/USEDBIMP");
                        viewConfigArgs.Add("/VIEW");
                        viewConfigArgs.Add(frmImportFolder.HistoryFolderName); // CST_RESCONFIG_FOLDERSRC
                        viewConfigArgs.Add(frmImportFolder.SvgFolderName); // CST_RESCONFIG_SVGFOLDER
                        viewConfigArgs.Add(bool.FalseString); // CST_RESCONFIG_SVGDEPLEX
                        viewConfigArgs.Add(frmImportFolder.SizeData); // CST_RESCONFIG_DATASIZE
                        viewConfigArgs.Add(frmImportFolder.SizeIndex); // CST_RESCONFIG_INDEXSIZE
                        viewConfigArgs.Add(frmImportFolder.UseFilesGroup); // CST_RESCONFIG_SQLFILEGRP
                        viewConfigArgs.Add(frmImportFolder.AdxUser); // CST_RESCONFIG_DBUSR
                        viewConfigArgs.Add(frmImportFolder.AdxPwd); // CST_RESCONFIG_DBPWD
                        viewConfigArgs.Add(frmImportFolder.ReferenceFolder);
                        // CST_RESCONFIG_REFFOLDER
                        viewConfigArgs.Add(frmImportFolder.StrDosCop); // CST_RESCONFIG_DOSCOP
                        viewConfigArgs.Add(frmImportFolder.FolderToImport); // CST_RESCONFIG_NEWFFOLDERNAME
                        viewConfigArgs.Add(""); // CST_RESCONFIG_NEWHISTOFOLDERNAME
                        viewConfigArgs.Add("false"); // CST_RESCONFIG_REPAIR
                        viewConfigArgs.Add(frmImportFolder.BOnlyHisto.ToString()); // CST_RESCONFIG_ONLYHISTO
                        viewConfigArgs.Add(frmImportFolder.MultiThreadMode.ToString()); // CST_RESCONFIG_MULTITHREADMODE
                        viewConfigArgs.Add(frmImportFolder.NumberOfThreads.ToString()); // CST_RESCONFIG_MAXTHREADS
                        string[] fldCfgView = viewConfigArgs.ToArray();
                        ApplicationConfigurator folderCfgView = new ApplicationConfigurator(_adxSolution, _adxSolution.ComponentApplication.ToXml(), adxComponent.ToXml(), fldCfgView, _solutionCtrl, _cfgConfig);
                        // With BOnlyHisto the progress dialog runs the view step alone; otherwise
                        // it runs the import first and the view step after it.
                        if (frmImportFolder.BOnlyHisto)
                            appCfgView = new AdxFrmProgress(folderCfgView, _cfgConfig);
                        else
                            appCfgView = new AdxFrmProgress(appCfgImp, folderCfgView, _cfgConfig);
                    }
                    else
                    {
                        // Without a history folder the progress dialog runs the import step alone.
                        appCfgView = new AdxFrmProgress(appCfgImp, _cfgConfig);
                    }

                    appCfgView.FormTitle = _txtHelper.GetText("titImpDossiers");
                    appCfgView.ShowDialog();
                    // The progress trace is appended to this panel's trace, under a dashed
                    // separator line, only when that trace is not the global one.
                    if (_traceHelper != Config.GLOBALTRACE)
                    {
                        _traceHelper.Info("------------------------------------------------------------------" + Config.LocalPlatformBr + appCfgView.StrTrace);
                    }

                    // Reloads the solution so the folder list shows the imported folder.
                    RefreshSolution();
                }
            }
            else
            {
                MessageBox.Show(_txtHelper.GetText("msgSolutionNeedConfig"), _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks the selected folder's file on demand: it gates on the runtime version, connects
        /// to the application server, runs CheckFolder for that one folder, shows any failure in
        /// the banner and, when the file is there, runs the password step and shows an OK box.
        /// </summary>
        private void BtCheckFolder_Click(object sender, EventArgs e)
        {
            IAdxComponent processFromRuntime = SelectedRuntime;

            // Get version
            var version = new SolutionHelper(_adxSolution, processFromRuntime?.ToXml(), _cfgConfig).GetRuntimeVersion();

            // Unlike the background check there is no upper version bound here; a runtime below
            // major 91, or a missing runtime or version, is only traced.
            if (processFromRuntime == null || version == null || version.Major < 91)
            {
                _traceHelper.Info(string.Format("Check folders adxora/adxodbc skipped: runtime {0}", version));
                return;
            }

            // The folder name comes from wizard1 and is passed on unchecked to the path built in
            // CheckFolder.
            string folderName = wizard1.GetSelectedFolder(true);
            string checkMessage = string.Empty;

            // Connect
            var sadClient = ClientBuilder.NewSadfsq(ServerProvider.GetServer(_adxSolution.ComponentApplication.ServerName, _cfgConfig), _cfgConfig);
            String message = sadClient.Connect();
            if (message != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Error("Cannot connect to " + _adxSolution.ComponentApplication.ServerName + " : " + message + "  (CheckFoldersOdbc())");
                return;
            }

            // Check each folder
            message = CheckFolder(sadClient, ref checkMessage, folderName);
            CheckFolderShowFriendlyMessage(processFromRuntime, version, new List<string>() { folderName }, checkMessage);

            // An empty checkMessage means CheckFolder found the file, so the password step and the
            // success box follow; a failure was already shown in the banner.
            if (string.IsNullOrEmpty(checkMessage))
            {
                // Second step of the check : Check folder password
                CheckFolderPassword();

                MessageBox.Show("Folder " + folderName + " checked: OK", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        private void CheckFolderPassword()
        {
        }
        /// <summary>
        /// Imports a folder from another solution into this one. After the same list and status
        /// checks as the local import, the wizard picks the source and destination, connected users
        /// are checked on both sides, and the run chains a folder configurator, an application
        /// configurator and, with history, a view configurator.
        /// </summary>
        protected void BtImportRemoteFolder_Click(System.Object sender, System.EventArgs e)
        {
            if (_xmlDoc == null)
            {
                string errLoadFolders = string.Format(_txtHelper.GetText("errLoadFolders"), _adxSolution.ComponentApplication?.Path, _adxSolution.ComponentApplication?.ServerName);
                MessageBox.Show(errLoadFolders, _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if ((_adxSolution.ComponentApplication.Status == CAdxComponentStatus.ACTIVE) && (_adxSolution.ComponentDatabase.Status == CAdxComponentStatus.ACTIVE) && SelectedRuntime.Status == CAdxComponentStatus.ACTIVE)
            {
                // The wizard gets this solution's folder list so it can offer and check
                // destination names.
                DistantFolderWizard dfolderWizard = new DistantFolderWizard(_adxSolution, _xmlDoc, _solutionCtrl, _cfgConfig);

                if (dfolderWizard.ShowDialog() == DialogResult.OK)
                {
                    //
                    // Check user connected on source folder
                    _solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgCheckFolders") + " - " + dfolderWizard.FolderSrc);
                    // The source folder belongs to the source solution, so connected users are
                    // looked up on SolAdxSrc rather than on this solution.
                    if (_solutionCtrl.IsUserConnectedFolder(dfolderWizard.SolAdxSrc, dfolderWizard.FolderSrc))
                    {
                        _solutionScopePane.Console.FastDialog.CloseAlert();
                        if (MessageBox.Show(_txtHelper.GetText("msgUsersStillConnected"), _txtHelper.GetText("tipLstUserConnect"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }
                    }

                    //
                    // Check user connected on destination folder
                    _solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgCheckFolders") + " - " + dfolderWizard.FolderDest);
                    // The destination is only checked for users when a folder with that ID already
                    // exists here, that is when it would be overwritten.
                    XmlNode folder = _xmlDoc.SelectSingleNode("/INFOFOLDERS/ACTUAL/FOLDER[@ID='" + dfolderWizard.FolderDest + "']");
                    if (folder != null)
                    {
                        if (_solutionCtrl.IsUserConnectedFolder(_adxSolution, dfolderWizard.FolderDest))
                        {
                            _solutionScopePane.Console.FastDialog.CloseAlert();
                            if (MessageBox.Show(_txtHelper.GetText("lblImportFldName") + " " + dfolderWizard.FolderDest + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformBr + _txtHelper.GetText("msgUsersStillConnected"), _txtHelper.GetText("tipLstUserConnect"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                return;
                            }
                        }
                    }

                    _solutionScopePane.Console.FastDialog.CloseAlert();

                    // Lancement de la progress bar
                    AdxFrmProgress appCfg = null;
                    ArrayList arParam = new System.Collections.ArrayList();

                    // Cas 1 --> nouveau dossier
                    string SVGDir = dfolderWizard.FolderSVG;
                    if (string.IsNullOrEmpty(SVGDir))
                    {
                        SVGDir = "SVG" + BeldeLix.Console.Resources.Configuration.Config.RANDOM_GENERATOR.Next().ToString().Substring(0, 5);
                    }

                    string folderDossier = dfolderWizard.FolderDest;
                    // History folder name for the destination: "H" plus the destination name, cut
                    // to 10 characters; destination "DEMOFOLDER1" gives "HDEMOFOLDER1", which is
                    // cut to "HDEMOFOLDE".
                    string vhs = "H" + dfolderWizard.FolderDest;
                    if (vhs.Length > 10)
                        vhs = vhs.Substring(0, 10);

                    IAdxComponent adxComponent = dfolderWizard.GetSelectedRuntime() ?? SelectedRuntime;
                    // The history name passed on is vhs when the destination differs from the
                    // source and a source history folder exists, otherwise the source history
                    // name; for source "DEMO", destination "TEST" and history "HDEMO" it is
                    // "HTEST", while destination "DEMO" keeps "HDEMO".
                    FolderConfigurator folderCfgImp = new FolderConfigurator(dfolderWizard.SolAdxSrc, dfolderWizard.SolAdxDest, adxComponent?.ToXml(), FolderConfigurator.CST_REMOTEIMPORT_OR_DUP_FOLDER, 
                        dfolderWizard.UseDBImport, dfolderWizard.SVGNodata, false, dfolderWizard.FolderSrc, dfolderWizard.FolderHistoSrc, folderDossier, 
                        folderDossier != dfolderWizard.FolderSrc && dfolderWizard.FolderHistoSrc != null ? vhs : dfolderWizard.FolderHistoSrc, SVGDir, true, 
                        dfolderWizard.MultiThreadsMode, dfolderWizard.MaxThreads,_cfgConfig);
                    arParam.Add(folderCfgImp);

                    // Same positional layout as the local import, with the destination as both
                    // source and new folder name, and the new history name chosen by the same rule
                    // as for the folder configurator.
                    System.Collections.Generic.List<string> configArgs = new System.Collections.Generic.List<string>();
                    if (_adxSolution.ComponentDatabase.GetBoolValue("component.database.manualconf"))
                        configArgs.Add("/M");
                    configArgs.Add("/IMPFLD");
                    if (dfolderWizard.SVGNodata)
                        configArgs.Add("/NOSVGDATA");
                    if (dfolderWizard.UseDBImport)
                        configArgs.Add("/USEDBIMP");
                    // /HISTO is added only for a non-empty source history name.
                    if (dfolderWizard.FolderHistoSrc != null && dfolderWizard.FolderHistoSrc != "")
                        configArgs.Add("/HISTO");
                    configArgs.Add(folderDossier);
                    // CST_RESCONFIG_FOLDERSRC
                    configArgs.Add(SVGDir);
                    // CST_RESCONFIG_SVGFOLDER
                    configArgs.Add("false");
                    // CST_RESCONFIG_SVGDEPLEX
                    configArgs.Add(dfolderWizard.SizeData);
                    // CST_RESCONFIG_DATASIZE
                    configArgs.Add(dfolderWizard.SizeIndex);
                    // CST_RESCONFIG_INDEXSIZE
                    configArgs.Add(dfolderWizard.UseSqlFileGroup);
                    // CST_RESCONFIG_SQLFILEGRP
                    configArgs.Add(dfolderWizard.AdxUser);
                    // CST_RESCONFIG_DBUSR
                    configArgs.Add(dfolderWizard.AdxPwd);
                    // CST_RESCONFIG_DBPWD
                    configArgs.Add(dfolderWizard.ReferenceFolder);
                    // CST_RESCONFIG_REFFOLDER
                    configArgs.Add(dfolderWizard.StrDosCop);
                    // CST_RESCONFIG_DOSCOP
                    configArgs.Add(folderDossier);
                    // CST_RESCONFIG_NEWFFOLDERNAME
                    configArgs.Add(folderDossier != dfolderWizard.FolderSrc && dfolderWizard.FolderHistoSrc != null ? vhs : dfolderWizard.FolderHistoSrc);
                    // CST_RESCONFIG_NEWHISTOFOLDERNAME
                    configArgs.Add("false"); // CST_RESCONFIG_REPAIR
                    configArgs.Add("false"); // CST_RESCONFIG_ONLYHISTO
                    configArgs.Add(dfolderWizard.MultiThreadsMode.ToString());
                    configArgs.Add(dfolderWizard.MaxThreads.ToString());
                    string[] fldCfgImp = configArgs.ToArray();
                    // Import step on this solution's application with the runtime chosen in the
                    // wizard, or SelectedRuntime when none was chosen.
                    ApplicationConfigurator appCfgImp = new ApplicationConfigurator(_adxSolution, _adxSolution.ComponentApplication.ToXml(), adxComponent.ToXml(), fldCfgImp, _solutionCtrl, _cfgConfig);


                    // With a source history folder a /VIEW step is added whose source is the
                    // destination history name from the same vhs rule; this step is built against
                    // SelectedRuntime, while the two import steps use adxComponent.
                    if (!string.IsNullOrEmpty(dfolderWizard.FolderHistoSrc))
                    {
                        System.Collections.Generic.List<string> viewConfigArgs = new System.Collections.Generic.List<string>();
                        if (_adxSolution.ComponentDatabase.GetBoolValue("component.database.manualconf"))
                            viewConfigArgs.Add("/M");
                        viewConfigArgs.Add("/IMPFLD");
                        if (dfolderWizard.SVGNodata)
                            viewConfigArgs.Add("/NOSVGDATA");
                        if (dfolderWizard.UseDBImport)
                            viewConfigArgs.Add("/USEDBIMP");
                        viewConfigArgs.Add("/VIEW");
                        viewConfigArgs.Add(folderDossier != dfolderWizard.FolderSrc && dfolderWizard.FolderHistoSrc != null ? vhs : dfolderWizard.FolderHistoSrc); // CST_RESCONFIG_FOLDERSRC
                        viewConfigArgs.Add(SVGDir);                                                                                                                // CST_RESCONFIG_SVGFOLDER
                        viewConfigArgs.Add("false"); // CST_RESCONFIG_SVGPLEX
                        viewConfigArgs.Add(dfolderWizard.SizeData); // CST_RESCONFIG_DATASIZE
                        viewConfigArgs.Add(dfolderWizard.SizeIndex); // CST_RESCONFIG_INDEXSIZE
                        viewConfigArgs.Add(dfolderWizard.UseSqlFileGroup); // CST_RESCONFIG_SQLFILEGRP
                        viewConfigArgs.Add(dfolderWizard.AdxUser); // CST_RESCONFIG_DBUSR
                        viewConfigArgs.Add(dfolderWizard.AdxPwd); // CST_RESCONFIG_DBPWD
                        viewConfigArgs.Add(dfolderWizard.ReferenceFolder); // CST_RESCONFIG_REFFOLDER
                        viewConfigArgs.Add(dfolderWizard.StrDosCop); // CST_RESCONFIG_DOSCOP
                        viewConfigArgs.Add(folderDossier); // CST_RESCONFIG_NEWFFOLDERNAME
                        viewConfigArgs.Add(""); // CST_RESCONFIG_NEWHISTOFOLDERNAME
                        viewConfigArgs.Add("false"); // CST_RESCONFIG_REPAIR
                        viewConfigArgs.Add("false"); // CST_RESCONFIG_ONLYHISTO
                        viewConfigArgs.Add(dfolderWizard.MultiThreadsMode.ToString());
                        viewConfigArgs.Add(dfolderWizard.MaxThreads.ToString());
                        string[] fldCfgView = viewConfigArgs.ToArray();
                        ApplicationConfigurator folderCfgView = new ApplicationConfigurator(_adxSolution, _adxSolution.ComponentApplication.ToXml(), SelectedRuntime.ToXml(), fldCfgView, _solutionCtrl, _cfgConfig);
                        // The three configurators run in array order: folder transfer, application
                        // import, then the history view.
                        appCfg = new AdxFrmProgress(new IAdxConfigurator[] { folderCfgImp, appCfgImp, folderCfgView }, _cfgConfig);
                    }
                    else
                        appCfg = new AdxFrmProgress(folderCfgImp, appCfgImp, _cfgConfig);

                    appCfg.FormTitle = _txtHelper.GetText("btnImpDistFld");
                    appCfg.ShowDialog();
                    if (_traceHelper != Config.GLOBALTRACE)
                    {
                        _traceHelper.Info("------------------------------------------------------------------" + Config.LocalPlatformBr + appCfg.StrTrace);
                    }

                    RefreshSolution();
                }
            }
            else
            {
                MessageBox.Show(_txtHelper.GetText("msgSolutionNeedConfig"), _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Duplicates the selected folder inside this solution. It refuses root folders, warns
        /// about connected users and picks native dump and purge flags from the database type. It
        /// then opens the copy wizard prefilled with a timestamped backup name and runs the copy,
        /// import and optional history view steps.
        /// </summary>
        protected void BtCopyFolder_Click(System.Object sender, System.EventArgs e)
        {
            IAdxComponent processFromRuntime = SelectedRuntime;
            // This message box shows the raw errLoadFolders text, without the path and server
            // formatting used by the other handlers.
            if (_xmlDoc == null)
            {
                MessageBox.Show(_txtHelper.GetText("errLoadFolders"), _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // When the application, database or runtime is not ACTIVE, or no folder is selected,
            // the method ends without any message.
            if (_adxSolution.ComponentApplication.Status == CAdxComponentStatus.ACTIVE && _adxSolution.ComponentDatabase.Status == CAdxComponentStatus.ACTIVE && processFromRuntime.Status == CAdxComponentStatus.ACTIVE &&
                wizard1.GetSelectedFolder(true) != null)
            {
                string folderName = wizard1.GetSelectedFolder(true);
                string folderHistoSourceName = wizard1.SelectedFolderHisto;
                // These folder names are refused for duplication with an error box.
                if (folderName == "X3" || folderName == "GX" || folderName == "ABELX3" || folderName == "PAYE" || folderName == "PAIE")
                {
                    MessageBox.Show(_txtHelper.GetText("errDupRootFolder"), _txtHelper.GetText("titVerifFolder"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Check folder in use
                _solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgCheckFolders") + " - " + folderName);
                if (_solutionCtrl.IsUserConnectedFolder(_adxSolution, folderName))
                {
                    _solutionScopePane.Console.FastDialog.CloseAlert();
                    if (MessageBox.Show(_txtHelper.GetText("msgUsersStillConnected"), _txtHelper.GetText("lblDupliFld") + " - " + folderName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        return;
                    }
                }

                _solutionScopePane.Console.FastDialog.CloseAlert();

                // Copie de dossier
                IServer server = ServerProvider.GetServer(_adxSolution.ComponentApplication.ServerName, _cfgConfig);
                // When the application server cannot be loaded, the folder choice message is shown
                // and nothing is copied.
                if (_solutionCtrl.LoadServer(server, _cfgConfig))
                {
                    bool bpurge = false;
                    bool bnativedump = false;
                    // The type is upper-cased first, so "sqlserver" matches too; a null type gives
                    // null and falls to the default branch, which only traces an error and leaves
                    // both flags false.
                    switch (_adxSolution.ComponentDatabase.Type?.ToUpper())
                    {
                        case "AZUREPOOL":
                        case "SQLSERVER":
                            {
                                bnativedump = true;
                                bpurge = true;
                            }
                            break;
                        case "ORACLE":
                            {
                                // For Oracle, native dump is used only when the database server
                                // major version is at least 10 and the database runs on the same
                                // server as the runtime, compared case-insensitively; version 9,
                                // or servers "DB1" and "APP1", leave both flags false.
                                if (new SolutionHelper(_adxSolution, processFromRuntime.ToXml(), _cfgConfig).GetDataBaseServerVersion().Major < 10 || string.Compare(_adxSolution.ComponentDatabase.ServerName, processFromRuntime.ServerName, true) != 0)
                                {
                                    break;
                                }

                                bnativedump = true;
                                bpurge = true;
                                break;
                            }
                        default:
                            {
                                _traceHelper.Error("Unknown database type " + _adxSolution.ComponentDatabase.Type + ". (LibAdm.BtDupFolder_Click)");
                                break;
                            }
                    }

                    // Lancement de la copie
                    string folderSVGName = "SVG" + System.DateTime.Now.ToString("yyyyMMddHHmm");
                    CopyWizard cpWizard = new CopyWizard(_adxSolution, _solutionCtrl, _cfgConfig);
                    // The wizard gets the current folder names from GetFoldersList so it can check
                    // the target name against them.
                    cpWizard.ExistingFolders = this.GetFoldersList();
                    cpWizard.wizard0.SVGFolder = folderSVGName;
                    cpWizard.wizard0.FolderToCopy = folderName;
                    cpWizard.wizard0.CbNativeDump = bnativedump;
                    cpWizard.wizard0.HistoryFolder = folderHistoSourceName;
                    cpWizard.wizard1.CbFolderNewName.Checked = true;
                    cpWizard.wizard1.SourceFolder = folderName;
                    if (cpWizard.ShowDialog() == DialogResult.OK)
                    {
                        ArrayList arParam = new ArrayList();
                        folderSVGName = cpWizard.wizard0.SVGFolder;
                        bnativedump = cpWizard.wizard0.CbNativeDump;
                        // A native dump implies no data export, whatever the wizard's checkbox
                        // says.
                        bool bnodata = cpWizard.wizard0.CbDoNotExportData || bnativedump;

                        AdxFrmProgress appCfg;
                        bool idt = cpWizard.wizard0.ImportHistoryFolder;
                        string folderDossier = cpWizard.wizard0.TargetFolder;
                        // The history folder is dropped unless the wizard asked to import it;
                        // later steps test for null or empty to leave history out.
                        if (!idt)
                            folderHistoSourceName = null;
                        IAdxComponent adxComponent = cpWizard.wizard1.GetDestSelectedRuntime() ?? processFromRuntime;
                        // The destination history name is "H" plus the new name typed in the
                        // wizard, cut to 10 characters, as in the remote import.
                        string vhs = "H" + cpWizard.wizard1.TbFolderName.Text;
                        if (vhs.Length > 10)
                            vhs = vhs.Substring(0, 10);
                        FolderConfigurator folderCfg = new FolderConfigurator(_adxSolution, _adxSolution, adxComponent?.ToXml(), FolderConfigurator.CST_REMOTEIMPORT_OR_DUP_FOLDER, 
                            bnativedump, bnodata, false, folderName, folderHistoSourceName, folderDossier, vhs, folderSVGName, true, cpWizard.MultiThreadMode, cpWizard.MaxThreads, _cfgConfig);
                        arParam.Add(folderCfg);

                        System.Collections.Generic.List<string> configArgs = new System.Collections.Generic.List<string>();
                        if (_adxSolution.ComponentDatabase.GetBoolValue("component.database.manualconf"))
                            configArgs.Add("/M");
                        configArgs.Add("/IMPFLD");

                        // Native dump adds both /NOSVGDATA and /USEDBIMP to the import arguments.
                        if (bnativedump)
                        {
                            configArgs.Add("/NOSVGDATA");
                            configArgs.Add("/USEDBIMP");
                        }

                        if (!string.IsNullOrEmpty(folderHistoSourceName))
                            configArgs.Add("/HISTO");

                        configArgs.Add(folderDossier); // CST_RESCONFIG_FOLDERSRC
                        configArgs.Add(folderSVGName); // CST_RESCONFIG_SVGFOLDER
                        configArgs.Add("false"); // CST_RESCONFIG_SVGPLEX
                        configArgs.Add(cpWizard.SizeData); // CST_RESCONFIG_DATASIZE
                        configArgs.Add(cpWizard.SizeIndex); // CST_RESCONFIG_INDEXSIZE
                        configArgs.Add(cpWizard.StrSqlOtherFileGrp); // CST_RESCONFIG_SQLFILEGRP
                        configArgs.Add(cpWizard.AdxUser); // CST_RESCONFIG_DBUSR
                        configArgs.Add(cpWizard.AdxPwd); // CST_RESCONFIG_DBPWD
                        configArgs.Add(cpWizard.DosRef); // CST_RESCONFIG_REFFOLDER
                        configArgs.Add(cpWizard.StrDosCop); // CST_RESCONFIG_DOSCOP
                        configArgs.Add(folderDossier); // CST_RESCONFIG_NEWFFOLDERNAME
                        // The new history folder position gets vhs only when a history folder is
                        // copied, otherwise an empty string.
                        configArgs.Add(!string.IsNullOrEmpty(folderHistoSourceName) ? vhs : ""); // CST_RESCONFIG_NEWHISTOFOLDERNAME
                        configArgs.Add("false"); // CST_RESCONFIG_REPAIR
                        configArgs.Add("false"); // CST_RESCONFIG_ONLYHISTO
                        configArgs.Add(cpWizard.MultiThreadMode.ToString());
                        configArgs.Add(cpWizard.MaxThreads.ToString());
                        string[] fldCfg = configArgs.ToArray();
                        ApplicationConfigurator appCfgImp = new ApplicationConfigurator(_adxSolution, _adxSolution.ComponentApplication.ToXml(), adxComponent?.ToXml(), fldCfg, _solutionCtrl, _cfgConfig);
                        // With history, the /VIEW step uses vhs as its source so it works on the
                        // copied history folder.
                        if (!string.IsNullOrEmpty(folderHistoSourceName))
                        {
                            System.Collections.Generic.List<string> viewConfigArgs = new System.Collections.Generic.List<string>();
                            if (_adxSolution.ComponentDatabase.GetBoolValue("component.database.manualconf"))
                                viewConfigArgs.Add("/M");
                            viewConfigArgs.Add("/IMPFLD");
                            if (bnativedump)
                            {
                                viewConfigArgs.Add("/NOSVGDATA");
                                viewConfigArgs.Add("/USEDBIMP");
                            }

                            viewConfigArgs.Add("/VIEW");
                            viewConfigArgs.Add(vhs); // CST_RESCONFIG_FOLDERSRC
                            viewConfigArgs.Add(folderSVGName); // CST_RESCONFIG_SVGFOLDER
                            viewConfigArgs.Add("false"); // CST_RESCONFIG_SVGPLEX
                            viewConfigArgs.Add(cpWizard.SizeData); // CST_RESCONFIG_DATASIZE
                            viewConfigArgs.Add(cpWizard.SizeIndex); // CST_RESCONFIG_INDEXSIZE
                            viewConfigArgs.Add(cpWizard.StrSqlOtherFileGrp); // CST_RESCONFIG_SQLFILEGRP
                            viewConfigArgs.Add(cpWizard.AdxUser); // CST_RESCONFIG_DBUSR
                            viewConfigArgs.Add(cpWizard.AdxPwd); // CST_RESCONFIG_DBPWD
                            viewConfigArgs.Add(cpWizard.DosRef); // CST_RESCONFIG_REFFOLDER
                            viewConfigArgs.Add(cpWizard.StrDosCop); // CST_RESCONFIG_DOSCOP
                            viewConfigArgs.Add(folderDossier); // CST_RESCONFIG_NEWFFOLDERNAME
                            viewConfigArgs.Add(""); // CST_RESCONFIG_NEWHISTOFOLDERNAME
                            viewConfigArgs.Add("false"); // CST_RESCONFIG_REPAIR
                            viewConfigArgs.Add("false"); // CST_RESCONFIG_ONLYHISTO
                            viewConfigArgs.Add(cpWizard.MultiThreadMode.ToString());
                            viewConfigArgs.Add(cpWizard.MaxThreads.ToString());
                            string[] fldCfgView = viewConfigArgs.ToArray();
                            ApplicationConfigurator folderCfgView = new ApplicationConfigurator(_adxSolution, _adxSolution.ComponentApplication.ToXml(), adxComponent?.ToXml(), fldCfgView, _solutionCtrl, _cfgConfig);
                            appCfg = new AdxFrmProgress(new IAdxConfigurator[] { folderCfg, appCfgImp, folderCfgView }, _cfgConfig);
                        }
                        else
                            appCfg = new AdxFrmProgress(folderCfg, appCfgImp, _cfgConfig);

                        appCfg.FormTitle = _txtHelper.GetText("titImpDossiers");
                        appCfg.ShowDialog();
                        if (_traceHelper != Config.GLOBALTRACE)
                        {
                            _traceHelper.Info("------------------------------------------------------------------" + Config.LocalPlatformBr + appCfg.StrTrace);
                        }

                        RefreshSolution();
                    }
                }
                else
                {
                    MessageBox.Show(_txtHelper.GetText("msgFolderChoice"), _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
        }

        /// <summary>
        /// Exports the selected folder to a backup directory on the runtime server. After
        /// connection and status checks it asks about the existing or new directory, shows a
        /// summary to confirm and runs a single export configurator.
        /// </summary>
        protected void BtExport_Click(System.Object sender, System.EventArgs e)
        {
            //
            // Check folders
            if (_xmlDoc == null)
            {
                string msg = string.Format(_txtHelper.GetText("errLoadFolders"), _adxSolution.ComponentApplication?.Path, _adxSolution.ComponentApplication?.ServerName);
                MessageBox.Show(msg, _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if ((_adxSolution.ComponentApplication.Status == CAdxComponentStatus.ACTIVE) && (_adxSolution.ComponentDatabase.Status == CAdxComponentStatus.ACTIVE) && SelectedRuntime.Status == CAdxComponentStatus.ACTIVE)
            {
                // The existence test passes true to GetSelectedFolder while the name below is read
                // with false.
                if (wizard1.GetSelectedFolder(true) != null)
                {
                    string folderName = wizard1.GetSelectedFolder(false);

                    //
                    // Check user connected on folder
                    _solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgCheckFolders") + " - " + folderName);
                    if (_solutionCtrl.IsUserConnectedFolder(_adxSolution, folderName))
                    {
                        _solutionScopePane.Console.FastDialog.CloseAlert();
                        if (MessageBox.Show(_txtHelper.GetText("msgUsersStillConnected"), _txtHelper.GetText("tipLstUserConnect"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }
                    }

                    _solutionScopePane.Console.FastDialog.CloseAlert();

                    //
                    // Show export window
                    bool bnodata = false;
                    bool useBcpUtilTrans = false;
                    bool isOriginalSizeFromSrf = false;
                    string SVGDir = "";
                    Frm_ExportFolder frmExportFolder = new Frm_ExportFolder(_adxSolution, SelectedRuntime, _cfgConfig, _solutionCtrl) { FolderToExport = folderName };
                    if (frmExportFolder.ShowDialog() == DialogResult.OK)
                    {
                        //
                        // Connect return
                        IAdxComponent runtimeMain = frmExportFolder.GetSelectedRuntime();
                        IServer serverRuntimeMain = ServerProvider.GetServer(runtimeMain.ServerName, _cfgConfig);
                        if (_solutionCtrl.LoadServer(serverRuntimeMain, _cfgConfig))
                        {
                            _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("titVerifFolder"));
                            ISadFsq sadClient = ClientBuilder.NewSadfsq(serverRuntimeMain, _cfgConfig);
                            // On a failed connection the alert is closed before the error box and
                            // the export stops.
                            if (sadClient.Connect() != AdxServer.CST_RESPONSE_OK)
                            {
                                _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                                MessageBox.Show(_txtHelper.GetText("errCanConnect"), _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            //
                            // Check existing folder
                            SVGDir = _adxSolution.ComponentApplication.Path + sadClient.PfSeparator + folderName + sadClient.PfSeparator + frmExportFolder.SvgFolderName;
                            if(ParseHelper.IsAbsolutePath(frmExportFolder.SvgFolderName))
                            {
                                SVGDir = frmExportFolder.SvgFolderName;
                            }

                            //
                            // Details traitements
                            bnodata = frmExportFolder.NoData;
                            // Database import implies no data, so bnodata is forced true and the
                            // "no data" line below is left out of the summary.
                            useBcpUtilTrans = frmExportFolder.DbImport;
                            if (useBcpUtilTrans)
                            {
                                bnodata = true;
                            }

                            isOriginalSizeFromSrf = frmExportFolder.OriginalSizeFromSrf;
                            bool deleteSvgFolder = frmExportFolder.DeleteSvgFolder;
                            // The alert is closed before either question, so the answer to whether
                            // the directory exists picks the text shown next.
                            string message = sadClient.IsFileExist(@SVGDir);
                            bool result = false;
                            _solutionCtrl.ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
                            if (message == AdxServer.CST_RESPONSE_OK)
                            {
                                //
                                // Folder already exists
                                if (MessageBox.Show(deleteSvgFolder ? _txtHelper.GetText("askFolderExist").Replace("$0", SVGDir) : _txtHelper.GetText("askFolderExistMerge").Replace("$0", SVGDir), _txtHelper.GetText("titVerifFolder"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    result = true;
                                }
                            }
                            else if (MessageBox.Show(_txtHelper.GetText("askFolderNotExist").Replace("$0", SVGDir), _txtHelper.GetText("titVerifFolder"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                result = true;
                            }

                            //
                            // Ask confirm
                            if (result)
                            {
                                //
                                // Config message
                                string strMessage = _txtHelper.GetText("msgConfirmConfig") + Config.LocalPlatformBr + _txtHelper.GetText("lblExportFld") + " : " + folderName + Config.LocalPlatformBr + _txtHelper.GetText("lblSVGFolder") + " : " + frmExportFolder.SvgFolderName;
                                if (bnodata && !useBcpUtilTrans)
                                    strMessage = strMessage + Config.LocalPlatformBr + _txtHelper.GetText("lblSVGNoData2");

                                if (useBcpUtilTrans)
                                {
                                    // The export tool line depends on the database type: the exact
                                    // "ORACLE" gets one text, every other type the other.
                                    if(_adxSolution.ComponentDatabase.Type == "ORACLE")
                                    {
                                        strMessage = strMessage + Config.LocalPlatformBr + _txtHelper.GetText("cbExportWithExp");
                                    }
                                    else
                                    {
                                        strMessage = strMessage + Config.LocalPlatformBr + _txtHelper.GetText("cbExportWithBcp");
                                    }
                                }

                                // The runtime line appears only when the solution has more than
                                // one main runtime; a null collection counts as not more than one.
                                if (_adxSolution.ComponentRuntimeMains?.Count > 1)
                                {
                                    strMessage = strMessage + Config.LocalPlatformBr + "Runtime : " + runtimeMain.Name + " - " + runtimeMain.ServerName;
                                }

                                if (MessageBox.Show(strMessage, _txtHelper.GetText("titExportDossiers"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                                {
                                    // The export configurator gets the backup name as typed in the
                                    // form, not the resolved SVGDir path, and no history folder.
                                    FolderConfigurator folderCfg = new FolderConfigurator(_adxSolution, _adxSolution, runtimeMain.ToXml(), FolderConfigurator.CST_EXPORT_FOLDER, useBcpUtilTrans, bnodata, isOriginalSizeFromSrf, folderName, null,
                                        frmExportFolder.SvgFolderName, deleteSvgFolder, frmExportFolder.MultiThreadMode, frmExportFolder.MaxThreads, _cfgConfig);
                                    AdxFrmProgress appCfg = new AdxFrmProgress(folderCfg, _cfgConfig);
                                    appCfg.FormTitle = _txtHelper.GetText("titExportDossiers");

                                    appCfg.ShowDialog();

                                    if (_traceHelper != Config.GLOBALTRACE)
                                    {
                                        _traceHelper.Info("------------------------------------------------------------------\r\n" + appCfg.StrTrace);
                                    }

                                    RefreshSolution();
                                }
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show(_txtHelper.GetText("msgFolderChoice"), _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else
            {
                MessageBox.Show(_txtHelper.GetText("msgSolutionNeedConfig"), _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Virtual so a derived panel can replace the password action; by default it starts
        /// ChangePassword.
        /// </summary>
        protected virtual void BtPwd_Click(System.Object sender, System.EventArgs e)
        {
            ChangePassword();
        }

        /// <summary>
        /// First part of the folder password change: after the list and status checks it builds the
        /// parameter and datatype documents used by the password prompts, asks for the current
        /// password and hands everything to ChangePasswordStep2.
        /// </summary>
        private void ChangePassword()
        {
            //
            // Check folders
            if (_xmlDoc == null)
            {
                MessageBox.Show(_txtHelper.GetText("errLoadFolders"), _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if ((_adxSolution.ComponentApplication.Status == CAdxComponentStatus.ACTIVE) && (_adxSolution.ComponentDatabase.Status == CAdxComponentStatus.ACTIVE) && SelectedRuntime.Status == CAdxComponentStatus.ACTIVE)
            {
                if (wizard1.GetSelectedFolder(true) != null)
                {
                    //
                    // Old folder password
                    string folderName = wizard1.GetSelectedFolder(true);
                    string strTitle = _txtHelper.GetText("lblPwdFolder");
                    string strMessage = _txtHelper.GetText("msgPwdFolder");
                    XmlDocument xmlParam = new XmlDocument();
                    // Template for the prompt: label and info elements that receive a child named
                    // after the language, plus empty value elements.
                    xmlParam.LoadXml("<param id=\"pwdfolder\"><label></label><info></info><value_current></value_current><value_init></value_init></param>");
                    // The child element name is the configured language code in lower case, so
                    // label and info text are stored per language.
                    XmlNode xmlXsllab = xmlParam.CreateElement(_cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
                    xmlXsllab.InnerText = strTitle;
                    xmlParam.SelectSingleNode("/param/label").AppendChild(xmlXsllab);
                    XmlNode xmlXslInfo = xmlParam.CreateElement(_cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
                    xmlXslInfo.InnerText = strMessage;
                    xmlParam.SelectSingleNode("/param/info").AppendChild(xmlXslInfo);
                    XmlDocument xmltype = new XmlDocument();
                    // The password datatype is taken from the database component's repository when
                    // it has one; otherwise a built-in datatype definition is used.
                    XmlNode xmldatatype = _solutionCtrl.GetXmlValueFromComponent(_adxSolution.ComponentDatabase, _adxSolution).SelectSingleNode("/repository/datatypes/datatype[@id='password']");
                    if (xmldatatype != null)
                    {
                        xmltype.LoadXml(xmldatatype.OuterXml);
                    }
                    else
                    {
                        xmltype.LoadXml("<datatype id=\"password\"><type>A</type><format>K*:250X</format><like>[a-z,A-Z, ,/,\\,_,0-9,:,.,-]</like></datatype>");
                    }

                    // The same label and info nodes are reused, so changing their text here turns
                    // the prompt into the request for the old password.
                    strTitle = _txtHelper.GetText("lblPwdFolderOld");
                    strMessage = _txtHelper.GetText("msgPwdFolderOld");
                    xmlXsllab.InnerText = strTitle;
                    xmlXslInfo.InnerText = strMessage;
                    BeldeLix.Console.CommonControls.EditValueForm frmPwdOld = new BeldeLix.Console.CommonControls.EditValueForm(xmlParam.DocumentElement, xmltype.DocumentElement, "PwdFolder", _cfgConfig);
                    if (frmPwdOld.ShowDialog() == DialogResult.OK)
                    {
                        string oldPwdFolder = frmPwdOld.StrValue;
                        // Only a confirmed prompt moves on; the old password is checked on the
                        // server before a new one is asked for.
                        ChangePasswordStep2(folderName, oldPwdFolder, xmlParam, xmltype);
                    }
                }
                else
                {
                    MessageBox.Show(_txtHelper.GetText("msgFolderChoice"), _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else
            {
                MessageBox.Show(_txtHelper.GetText("msgSolutionNeedConfig"), _txtHelper.GetText("msgLoadFolders"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Change folder password
        /// </summary>
        /// <param name="folderName"></param>
        /// <param name="oldPwdFolder"></param>
        /// <param name="xmlParam"></param>
        /// <param name="xmltype"></param>
        private void ChangePasswordStep2(string folderName, string oldPwdFolder, XmlDocument xmlParam, XmlDocument xmltype)
        {
            //
            // Pwd check
            SolutionHelper solutionHelper = new SolutionHelper(_adxSolution, SelectedRuntime.ToXml(), _cfgConfig);
            BeldeLix.Console.Comm.Client.IServer serverAppli = ServerProvider.GetServer(_adxSolution.ComponentApplication.ServerName, _cfgConfig);
            if (_solutionCtrl.LoadServer(serverAppli, _cfgConfig))
            {
                _solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgPwdCheck"));
                ISadFsq sadClient = ClientBuilder.NewSadfsq(serverAppli, _cfgConfig);
                if (sadClient.Connect() == AdxServer.CST_RESPONSE_OK)
                {
                    // Check
                    string message = solutionHelper.CheckPassword(folderName, oldPwdFolder, out string output, out string checkResult);
                    // The check fails when the server response is not OK or when checkResult holds
                    // any text; the box then shows output, checkResult and either the server
                    // message or CST_RESPONSE_NOK.
                    if (message != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(checkResult))
                    {
                        _solutionScopePane.Console.FastDialog.CloseAlert();
                        _solutionScopePane.Console.SetStatusText(_txtHelper.GetText("errPwdCheck"));
                        MessageBox.Show(_txtHelper.GetText("errPwdCheck") + Config.LocalPlatformBr + output.Trim() + Config.LocalPlatformBr + checkResult.Trim() + Config.LocalPlatformBr + (message != AdxServer.CST_RESPONSE_OK ? message : AdxServer.CST_RESPONSE_NOK), _txtHelper.GetText("msgPwdCheck"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _solutionScopePane.Console.FastDialog.CloseAlert();
                        // Setting InnerText on the label and info elements replaces the
                        // language-named children added in ChangePassword with plain text for the
                        // next prompts.
                        XmlNode labelNode = xmlParam.SelectSingleNode("/param/label");
                        XmlNode infoNode = xmlParam.SelectSingleNode("/param/info");
                        string strTitle = _txtHelper.GetText("lblPwdFolder");
                        string strMessage = _txtHelper.GetText("msgPwdFolder");
                        labelNode.InnerText = strTitle;
                        infoNode.InnerText = strMessage;
                        BeldeLix.Console.CommonControls.EditValueForm frmPwd = new BeldeLix.Console.CommonControls.EditValueForm(xmlParam.DocumentElement, xmltype.DocumentElement, "PwdFolder", _cfgConfig);
                        if (frmPwd.ShowDialog() == DialogResult.OK)
                        {
                            strTitle = _txtHelper.GetText("lblPwdFolderConfirm");
                            strMessage = _txtHelper.GetText("msgPwdFolderConfirm");
                            labelNode.InnerText = strTitle;
                            infoNode.InnerText = strMessage;
                            BeldeLix.Console.CommonControls.EditValueForm frmPwdVerif = new BeldeLix.Console.CommonControls.EditValueForm(xmlParam.DocumentElement, xmltype.DocumentElement, "PwdFolder", _cfgConfig);
                            if (frmPwdVerif.ShowDialog() == DialogResult.OK)
                            {
                                // The two entries are compared as exact, case-sensitive strings; a
                                // mismatch shows an error and nothing is changed.
                                if (frmPwd.StrValue == frmPwdVerif.StrValue)
                                {
                                    if (MessageBox.Show(_txtHelper.GetText("msgConfirmConfig"), _txtHelper.GetText("titPwdDossiers"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                    {
                                        // The configurator gets the folder name and the new
                                        // password; SelectedRuntime is read with ?., so its XML
                                        // may be null.
                                        AdxFrmProgress appCfg = new AdxFrmProgress(new FolderConfigurator(_adxSolution, SelectedRuntime?.ToXml(), folderName, frmPwd.StrValue, FolderConfigurator.CST_CHANGE_PASSWD_FOLDER, _cfgConfig), _cfgConfig);
                                        appCfg.FormTitle = _txtHelper.GetText("titPwdDossiers");

                                        appCfg.ShowDialog();

                                        if (_traceHelper != Config.GLOBALTRACE)
                                        {
                                            _traceHelper.Info("------------------------------------------------------------------" + Config.LocalPlatformSep + appCfg.StrTrace);
                                        }

                                        RefreshSolution();
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(_txtHelper.GetText("errConfirmPwd"), _txtHelper.GetText("titPwdDossiers"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                }
                else
                {
                    _solutionScopePane.Console.FastDialog.CloseAlert();
                    _solutionScopePane.Console.SetStatusText(_txtHelper.GetText("errPwdCheck"));
                    MessageBox.Show(_txtHelper.GetText("errConnectAdxAdmin"), _txtHelper.GetText("msgPwdCheck"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Reached on each path once the server loaded, so the alert is closed whether the
                // check passed, failed or the connection was refused.
                _solutionScopePane.Console.FastDialog.CloseAlert();
            }
        }



        /// <summary>
        /// Opens the installation help file at the import topic; when the resource lookup returns
        /// null, nothing is shown.
        /// </summary>
        public void HelpSolution(System.Object sender, System.EventArgs e)
        {
            HelpObject help = (HelpObject)BeldeLix.Console.Resources.ResourceHelper.GetResource(ResourceTypes.HELP, @"ADX_Help_Install.chm", _cfgConfig);
            help?.ShowHelpTopic(new Button(), @"CONSOLE/IMPORT.htm");
        }

        #endregion
    }
}
