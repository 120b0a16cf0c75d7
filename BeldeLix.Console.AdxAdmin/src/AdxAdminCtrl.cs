/*
 * Drives the actions behind the AdxAdmin menu and toolbar for one named server: it looks the
 * server up, connects an AdxAdmin client, then either shows a file or directory in the module
 * panel or deletes the server's tmp files. Each load method follows the same order: unload the
 * current panel, resolve and load the server, show a progress alert, connect, build a path from
 * the server's home directory and separator, set the new panel, and only then highlight the
 * matching menu and toolbar entry. A failed step ends the method. After the connect step, a
 * failure is shown in a message box. The highlight step relies on the order of entries built by
 * AdxAdminScopePane.InitMenu.
 */
using BeldeLix.Console.AdxAdmin.ResultPanes;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.ModulesCommons.ResultPanes;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;
using System;
using System.Reflection;
using System.Windows.Forms;
using static BeldeLix.Console.Comm.Client.AdxServer;

namespace BeldeLix.Console.AdxAdmin
{
    public class AdxAdminCtrl : ModuleCtrl
    {
        //-----------------------------------------------------------------------
        private readonly ModuleAdxAdmin _moduleAdxAdmin;
        private readonly AdxAdminScopePane _moduleAdxAdminScopePane;

        /// <summary>
        /// Fills the inherited console, config, trace and text fields that the methods below use;
        /// the console is taken from the scope pane, so the pane's Console must already be set.
        /// </summary>
        public AdxAdminCtrl(ModuleAdxAdmin pmoduleAdxAdmin, AdxAdminScopePane pmoduleAdxAdminScopePane, Config pcfgConfig) : base(pmoduleAdxAdmin, pmoduleAdxAdminScopePane, pcfgConfig)
        {
            _moduleAdxAdmin = pmoduleAdxAdmin;
            _moduleAdxAdminScopePane = pmoduleAdxAdminScopePane;
            this._console = pmoduleAdxAdminScopePane.Console;
            this._cfgConfig = pcfgConfig;
            this._traceHelper = _cfgConfig.MODULETRACE;
            this._textHelper = ResourceHelper.GetText(this._cfgConfig);
        }
        //-----------------------------------------------------------------------

        // ---------------------------------------------------------------------
        // Partie publique

        public void UpdateModuleMenuAndToolBar(AdxAdminScreenType pScreenType)
        {
            // Every toolbar button and menu entry is cleared first, so at most one screen stays
            // highlighted afterwards.
            IToolBarButton[] lbtnToolBar = _moduleAdxAdmin.ModuleToolBar;
            IMenuEntry[] lbtnModuleMenu;

            // On éteint tous les boutons du menu et de la barre d'outils
            foreach (IToolBarButton btnToolBars in lbtnToolBar)
            {
                btnToolBars.Pushed = false;
            }
            lbtnModuleMenu = _moduleAdxAdmin.ModuleMenu;
            foreach (IMenuEntry mnuModuleMenus in lbtnModuleMenu)
            {
                mnuModuleMenus.Checked = false;
            }
            // Indexes 0, 1 and 2 follow the order in which InitMenu adds the install,
            // list-of-solutions and tmp entries to both the toolbar and the first menu's Childs;
            // NONE matches no case, so everything stays cleared.
            switch (pScreenType)
            {
                case AdxAdminScreenType.EDITADXINSTALL:
                    lbtnToolBar[0].Pushed = true;            // Toolbar pour actions de type "EDITADXINSTALL"
                    lbtnModuleMenu[0].Childs[0].Checked = true;  // Menu pour actions de type "EDITADXINSTALL"
                    break;
                case AdxAdminScreenType.EDITLISTSOL:
                    lbtnToolBar[1].Pushed = true;            // Toolbar pour actions de type "EDITLISTSOL"
                    lbtnModuleMenu[0].Childs[1].Checked = true;  // Menu pour actions de type "EDITLISTSOL"
                    break;
                case AdxAdminScreenType.EDITTMPDIR:
                    lbtnToolBar[2].Pushed = true;            // Toolbar pour actions de type "EDITTMPDIR"
                    lbtnModuleMenu[0].Childs[2].Checked = true;  // Menu pour actions de type "EDITTMPDIR"
                    break;

            }
            // The modified arrays are written back through the module's setters.
            _moduleAdxAdmin.ModuleToolBar = lbtnToolBar;
            _moduleAdxAdmin.ModuleMenu = lbtnModuleMenu;
        }


        /// <summary>
        /// Opens the server's adxinstalls.xml in a FileEditorPanel and highlights entry 0 when the
        /// panel is accepted.
        /// </summary>
        public void LoadAdxInstallEditResultPane(string pstrServer)
        {
            _traceHelper.Debug($"{MethodBase.GetCurrentMethod().Name}: [pstrServer=\"{pstrServer}\"]");
            // If the current module panel is not unloaded, the method stops before touching the
            // server.
            if (!_console.UnloadModulePanel())
            {
                return;
            }

            IServer lserServeur;
            lserServeur = ServerProvider.GetServer(pstrServer, _cfgConfig);
            // LoadServer comes from ModuleCtrl; when it returns false, nothing is shown and no
            // connection is opened.
            if (!LoadServer(lserServeur, _cfgConfig))
            {
                return;
            }
            // The alert stays up during the connection attempt and is closed before any error box
            // is shown.
            _moduleAdxAdminScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info,_textHelper.GetText("msgLoadFile"));
            // The using block disposes the client on every exit, including the early return after
            // a failed connect.
            using (IAdxAdmin ladxAdm = ClientBuilder.NewAdxAdmin(lserServeur.GetHostName(), lserServeur.GetPort(), lserServeur.GetUser(), lserServeur.GetPwd(), _cfgConfig))
            {
                string strConnectResult = ladxAdm.Connect();

                // Connect returns CST_RESPONSE_OK on success; any other text is treated as the
                // error message and appended to the dialog.
                if (strConnectResult != CST_RESPONSE_OK)
                {
                    _moduleAdxAdminScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(_textHelper.GetText("errCanConnect") + Config.LocalPlatformBr + strConnectResult, _textHelper.GetText("msgLoadFile"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // With a home directory of /opt/adxadmin and separator /, this gives
                // /opt/adxadmin/inst/adxinstalls.xml.
                string strFilePath = ladxAdm.AdxAdminHomeDir + ladxAdm.PfSeparator + "inst" + ladxAdm.PfSeparator + "adxinstalls.xml";

                // The menu and toolbar are only updated if the console accepts the new panel.
                if (_moduleAdxAdminScopePane.Console.SetModulePanel(new FileEditorPanel(_moduleAdxAdmin, strFilePath, lserServeur, _cfgConfig)))
                {
                    UpdateModuleMenuAndToolBar(AdxAdminScreenType.EDITADXINSTALL);
                }
            }
        }


        /// <summary>
        /// Same sequence as LoadAdxInstallEditResultPane, but edits listsolutions.xml and
        /// highlights entry 1.
        /// </summary>
        public void LoadAdxLstSolsEditResultPane(string pstrServer)
        {
            _traceHelper.Debug($"{MethodBase.GetCurrentMethod().Name}: [pstrServer=\"{pstrServer}\"]");
            if (!_console.UnloadModulePanel())
            {
                return;
            }

            IServer lserServeur;
            lserServeur = ServerProvider.GetServer(pstrServer, _cfgConfig);
            if (!LoadServer(lserServeur, _cfgConfig))
            {
                return;
            }
            _moduleAdxAdminScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _textHelper.GetText("msgLoadFile"));
            using (IAdxAdmin ladxAdm = ClientBuilder.NewAdxAdmin(lserServeur.GetHostName(), lserServeur.GetPort(), lserServeur.GetUser(), lserServeur.GetPwd(), _cfgConfig))
            {
                string strConnectResult = ladxAdm.Connect();

                if (strConnectResult != CST_RESPONSE_OK)
                {
                    _moduleAdxAdminScopePane.Console.FastDialog.CloseAlert();

                    MessageBox.Show(_textHelper.GetText("errCanConnect") + Config.LocalPlatformBr + strConnectResult, _textHelper.GetText("msgLoadFile"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                string strFilePath = ladxAdm.AdxAdminHomeDir + ladxAdm.PfSeparator + "inst" + ladxAdm.PfSeparator + "listsolutions.xml";

                if (_moduleAdxAdminScopePane.Console.SetModulePanel(new FileEditorPanel(_moduleAdxAdmin, strFilePath, lserServeur, _cfgConfig)))
                {
                    UpdateModuleMenuAndToolBar(AdxAdminScreenType.EDITLISTSOL);
                }
            }
        }

        /// <summary>
        /// Same sequence, but shows the tmp directory in a DirectoryFileViewer and highlights entry
        /// 2.
        /// </summary>
        public void LoadAdxTmpEditResultPane(string pstrServer)
        {
            _traceHelper.Debug($"{MethodBase.GetCurrentMethod().Name}: [pstrServer=\"{pstrServer}\"]");
            if (!_console.UnloadModulePanel())
            {
                return;
            }

            IServer lserServeur;
            lserServeur = ServerProvider.GetServer(pstrServer, _cfgConfig);
            if (!LoadServer(lserServeur, _cfgConfig))
            {
                return;
            }

            _moduleAdxAdminScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _textHelper.GetText("msgLoadFile"));

            using (IAdxAdmin ladxAdm = ClientBuilder.NewAdxAdmin(lserServeur.GetHostName(), lserServeur.GetPort(), lserServeur.GetUser(), lserServeur.GetPwd(), _cfgConfig))
            {
                string strConnectResult = ladxAdm.Connect();

                if (strConnectResult != CST_RESPONSE_OK)
                {
                    _moduleAdxAdminScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(_textHelper.GetText("errCanConnect") + Config.LocalPlatformBr + strConnectResult, _textHelper.GetText("msgLoadFile"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                string strDirPath = ladxAdm.AdxAdminHomeDir + ladxAdm.PfSeparator + "tmp";

                if (_moduleAdxAdminScopePane.Console.SetModulePanel(new DirectoryFileViewer(_moduleAdxAdmin, strDirPath, lserServeur, _cfgConfig)))
                {
                    UpdateModuleMenuAndToolBar(AdxAdminScreenType.EDITTMPDIR);
                }
            }
        }

        /// <summary>
        /// Clears the panel and all highlights first, so no editor stays on screen while files are
        /// being deleted.
        /// </summary>
        public void LoadAdxTmpDirResetResultPane(string pstrServer)
        {
            if (!_console.UnloadModulePanel())
            {
                return;
            }
            UpdateModuleMenuAndToolBar(AdxAdminScreenType.NONE);

            ResetAdxAdminTmpDir(pstrServer);
        }

        /// <summary>
        /// Returns true only when the delete command answered CST_RESPONSE_OK with empty stderr; a
        /// missing server or a failed connection gives false.
        /// </summary>
        public bool ResetAdxAdminTmpDir(string pstrServer)
        {
            _traceHelper.Debug($"{MethodBase.GetCurrentMethod().Name}: [pstrServer=\"{pstrServer}\"]");

            IServer lserServeur;
            lserServeur = ServerProvider.GetServer(pstrServer, _cfgConfig);
            bool lbolCrOk = false;

            if (!LoadServer(lserServeur, _cfgConfig))
            {
                return false;
            }

            _moduleAdxAdminScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _textHelper.GetText("msgDelFiles"));
            IAdxAdmin ladxAdm = ClientBuilder.NewAdxAdmin(lserServeur.GetHostName(), lserServeur.GetPort(), lserServeur.GetUser(), lserServeur.GetPwd(), _cfgConfig);

            string strConnectResult = ladxAdm.Connect();

            if (strConnectResult != CST_RESPONSE_OK)
            {
                _moduleAdxAdminScopePane.Console.FastDialog.CloseAlert();
                // On a failed connection no command is run and the result stays false.
                MessageBox.Show(_textHelper.GetText("errCanConnect") + "\r\n" + strConnectResult, _textHelper.GetText("msgLoadFile"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                string lstrCmd;
                string lstrCmdRep;
                string lstrStdErr;
                string lstrDir;
                // Any platform value other than CST_UNIX is handled as Windows.
                if (ladxAdm.Platform == ConfigCST.CST_UNIX)
                {
                    lstrDir = ladxAdm.AdxAdminHomeDir + "/tmp";
                    lstrCmd = "rm -rf '" + lstrDir.Replace("'", "'\\''") + "'/*";
                }
                else
                {
                    lstrDir = ladxAdm.AdxAdminHomeDir + "\\tmp";
                    // del with /F /S /Q removes files, read-only ones included, in the directory
                    // and its subdirectories without prompting.
                    lstrCmd = "del /F /S /Q \"" + lstrDir + "\"";
                }

                // Standard output is discarded; only the response code and stderr decide success.
                lstrCmdRep = ladxAdm.AdxSadfsqCli.RunCmd(lstrCmd, out _, out lstrStdErr);

                // Any stderr text counts as a failure even when the response is OK.
                if (lstrCmdRep != CST_RESPONSE_OK || lstrStdErr != "")
                {
                    _traceHelper.Error(_textHelper.GetText("errDelFiles") + " - " + lstrDir);
                    _traceHelper.Error(lstrCmdRep);
                    _traceHelper.Error(lstrStdErr);

                    _moduleAdxAdminScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(_textHelper.GetText("errDelFiles") + Config.LocalPlatformBr + lstrCmdRep + Config.LocalPlatformBr + lstrStdErr, _textHelper.GetText("msgDelFiles"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    lbolCrOk = true;
                    _moduleAdxAdminScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(_textHelper.GetText("msgDelFilesOk"), _textHelper.GetText("msgDelFiles"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                ladxAdm.Close();
            }
            return lbolCrOk;
        }
    }
}
