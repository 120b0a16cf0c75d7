/*
 * Shows a file from a remote server in a Scintilla editor pane, tracks unsaved edits, and writes
 * the edited text back to that server. The constructor works out the display name and icon from
 * the path and builds the editor configuration from a local global.properties file. Load downloads
 * the file into a temporary copy, puts its text in the editor and picks the syntax language from
 * the extension, using the properties the constructor loaded. HasBeenModified and the trailing "*"
 * on labelRightTitle are shared state: the key-press handler sets them, Load and a successful save
 * clear them, and Release and refresh ask before dropping edits. For adxinstalls.xml, values after
 * CRYPT: are masked with asterisks and Save is left out of the menu and toolbar.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;



using log4net;

using BeldeLix.Console.Modules;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Resources.Help;

namespace BeldeLix.Console.ModulesCommons.ResultPanes
{
    public class FileEditorPanel : ResultPanelBase, IModuleResultPane
    {
        private Scintilla.ScintillaControl scintillaEditor;
        /// <summary>
        /// Full remote path as passed in; Load downloads it and ClickMnuSave writes to it.
        /// </summary>
        private String _strFile;
        /// <summary>
        /// Last path segment of _strFile, used for the title, the icon, the language lookup and the
        /// adxinstalls.xml checks.
        /// </summary>
        private String _strFilename;
        private IServer _serveur;
        /// <summary>
        /// When not null, Load uses it instead of the filename's extension to choose the syntax
        /// language.
        /// </summary>
        private String _strForcedExt;
        private readonly Scintilla.Printing.PrintDocument printDocument;
        private readonly Scintilla.Printing.PageSettings pageSettings;
        private readonly Scintilla.Configuration.ScintillaConfig scintillaConfig;
        /// <summary>
        /// Stays null when global.properties is missing; Load uses it to map an extension to a
        /// configured language.
        /// </summary>
        private Scintilla.Configuration.SciTE.SciTEProperties properties;

        public TextBox textBox1;

        private System.ComponentModel.Container components = null;

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        public FileEditorPanel(IModule pmodule, String pstrFile, String pstrForcedExt, IServer pServer, Config pConfig)
            : this(pmodule, pstrFile, pServer, pConfig)
        {
            _strForcedExt = pstrForcedExt;
        }

        /// <summary>
        /// The base constructor runs first, so _cfgConfig is already available when
        /// InitializeComponent creates the editor from the lexer DLL path.
        /// </summary>
        public FileEditorPanel(IModule pmodule, string pstrFile, IServer pServer, Config pConfig)
            : base(pmodule, pConfig)
        {
            _strFile = pstrFile;
            _serveur = pServer;

            // Keeps the text after the last separator, e.g. "/u01/app/adxinstalls.xml" gives
            // "adxinstalls.xml"; with no separator LastIndexOf returns -1, so the whole string is
            // kept.
            if (pServer.Platform == ConfigCST.CST_UNIX)
                _strFilename = _strFile.Substring(_strFile.LastIndexOf("/") + 1);
            else if (pServer.Platform == ConfigCST.CST_UNIX)
                _strFilename = _strFile.Substring(_strFile.LastIndexOf("\\") + 1);
            else
            {
                // On other platforms the separator is guessed from the first character:
                // "C:\data\run.log" has no leading slash, so the backslash branch gives "run.log".
                if (_strFile.StartsWith("/"))
                    _strFilename = _strFile.Substring(_strFile.LastIndexOf("/") + 1);
                else
                    _strFilename = _strFile.Substring(_strFile.LastIndexOf("\\") + 1);
            }

            // Must run before the label and icon assignments below, since it creates the editor
            // and lays out the panels they belong to.
            InitializeComponent();
            this.labelMainTitle.Text = _txtHelper.GetText("tbcFileEditorPanel");
            this.labelRightTitle.Text = _strFilename;
            // Icon
            if (this._strFilename.ToLower().EndsWith(".xml"))
                this.icoSol.Image = ((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "xml32.ico", _cfgConfig)).ToBitmap();
            else if (this._strFilename.ToLower().EndsWith(".bat") || this._strFilename.ToLower().EndsWith(".cmd"))
                this.icoSol.Image = ((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "bat32.ico", _cfgConfig)).ToBitmap();
            else if (_strFilename.ToLower().EndsWith(".log") || _strFilename.ToLower().EndsWith(".tra"))
                this.icoSol.Image = ((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "traces32.ico", _cfgConfig)).ToBitmap();
            else
                this.icoSol.Image = ((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "txt32.ico", _cfgConfig)).ToBitmap();

            FileInfo executable = new FileInfo(System.Windows.Forms.Application.ExecutablePath);
            // Builds <executable folder>/resources/SCi/Configuration/global.properties with the
            // local separator; if the file does not exist, properties and scintillaConfig stay
            // null and the editor gets a null configuration.
            string filePropertiesPath = executable.Directory.FullName + Config.LocalPlatformSep + "resources" + Config.LocalPlatformSep + "SCi" + Config.LocalPlatformSep + "Configuration" + Config.LocalPlatformSep + "global.properties";
            FileInfo fileProperties = new FileInfo(filePropertiesPath);
            if (fileProperties.Exists) {
                properties = new Scintilla.Configuration.SciTE.SciTEProperties();
                properties.Load(fileProperties);
                scintillaConfig = new Scintilla.Configuration.ScintillaConfig(properties);
            }

            // Overrides the false value set in InitializeComponent, once the configuration is
            // known.
            this.scintillaEditor.SmartIndentingEnabled = true;
            this.scintillaEditor.Configuration = scintillaConfig;
            // The page settings object is stored in pageSettings and also made the print
            // document's default, so both refer to the same instance.
            printDocument = new Scintilla.Printing.PrintDocument(this.scintillaEditor)
            {
                DefaultPageSettings = (this.pageSettings = new Scintilla.Printing.PageSettings())
            };
        }

        public FileEditorPanel() : base()
        {
            InitializeComponent();
        }

        #region Construction et release
        /// <summary>
        /// Puts only the Scintilla editor into panelMain after clearing it; layout is suspended
        /// while controls are configured and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.scintillaEditor = new Scintilla.ScintillaControl(ResourceHelper.GetSciLexerDllPath(_cfgConfig));
            this.panel1.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelMain.AutoScroll = true;
            this.panelMain.DockPadding.All = 3;
            this.panelMain.Controls.Clear();
            this.panelMain.Controls.Add(this.scintillaEditor);

            // textBox1
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Name = "wizardFrameNewSol1";
            this.textBox1.Size = new System.Drawing.Size(474, 281);
            this.textBox1.TabIndex = 0;
            this.textBox1.Multiline = true;
            this.textBox1.AcceptsReturn = true;
            this.textBox1.ScrollBars = ScrollBars.Both;
            this.textBox1.AcceptsTab = true;
            this.textBox1.WordWrap = false;
            this.textBox1.Dock = DockStyle.Fill;
            // 
            // scintillaEditor
            // 
            this.scintillaEditor.Configuration = null;
            this.scintillaEditor.ConfigurationLanguage = null;
            this.scintillaEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scintillaEditor.LegacyConfiguration = null;
            this.scintillaEditor.Location = new System.Drawing.Point(0, 24);
            this.scintillaEditor.Name = "scintillaEditor";
            this.scintillaEditor.Size = new System.Drawing.Size(776, 493);
            this.scintillaEditor.SmartIndentingEnabled = false;
            this.scintillaEditor.KeyPress += new KeyPressEventHandler(TextBox1_Keypress);
            this.scintillaEditor.TabIndex = 1;
            // 
            // SolutionPropertiesPanel
            // 
            this.Name = "SolutionPropertiesPanel";
            panel1.ResumeLayout(false);
            panelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// components is only disposed when the method is called from Dispose() rather than from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
        /// Always returns true, whether or not the connection, download or read succeeded; failures
        /// are reported to the user through the status text and a message box instead.
        /// </summary>
        public override bool Load()
        {


            // Reset before loading so that the text assignments below do not leave the pane
            // flagged as edited.
            HasBeenModified = false;
            _scopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, _txtHelper.GetText("msgLoadFile"));


            // Opens a new server file connection on each load; it is closed after both the success
            // and failure branches.
            ISadFsq fs = ClientBuilder.NewSadfsq(_serveur, _cfgConfig);
            string strResult = fs.Connect();
            if (strResult != AdxServer.CST_RESPONSE_OK)
            {
                _scopePane.Console.FastDialog.CloseAlert();
                _scopePane.Console.SetStatusText(_txtHelper.GetText("errCanConnect"));
                MessageBox.Show(_txtHelper.GetText("errCanConnect") + Config.LocalPlatformBr + strResult
                    , _txtHelper.GetText("msgLoadScriptFile")
                    , MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Récupération du fichier
                string strTmpFile = ResourceHelper.GetTempDirectory(_cfgConfig) + Config.LocalPlatformSep +
                            Convert.ToString(Config.RANDOM_GENERATOR.Next()) + ".dat";
                // The download goes to a temporary "<random number>.dat" file in the configured
                // temp directory, which is read and then deleted.
                string strFileContent;
                strResult = fs.GetFile(_strFile, strTmpFile);
                if (strResult == AdxServer.CST_RESPONSE_OK)
                {
                    // Lecture du fichier temporaire qui en résulte
                    try
                    {

                        // The reader is closed when the using block ends, before File.Delete runs,
                        // so the temporary file is no longer open when it is removed.
                        using (StreamReader sr = new StreamReader(strTmpFile))
                        {
                            strFileContent = sr.ReadToEnd();
                            // Normalises line endings to CRLF: CRLF becomes LF first, then lone
                            // CR becomes LF, then LF becomes CRLF, so blank lines are kept:
                            // "a\r\n\r\nb" stays "a\r\n\r\nb".
                            textBox1.Text = strFileContent.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");
                            this.textBox1.Enabled = true;

                            this.scintillaEditor.Text = strFileContent.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");
                            HasBeenModified = false;
                            this.labelRightTitle.Text = _strFilename;

                            // The mask is applied only for this exact filename, and only to the
                            // editor's text.
                            if (_strFilename == "adxinstalls.xml")
                            {
                                // Masquage des passwords
                                string content = this.scintillaEditor.Text;
                                // The lookbehind and lookahead keep "CRYPT:" and "<" out of the
                                // match, and the greedy .* stops at the last "<" on the same line:
                                // "<pwd>CRYPT:abc</pwd>" becomes "<pwd>CRYPT:" followed by 50
                                // asterisks and "</pwd>", and the next line removes the "CRYPT:"
                                // prefix.
                                String pattern = "(?<=CRYPT:)(.*)(?=<)";
                                string replacement = new string('*', 50);
                                content = System.Text.RegularExpressions.Regex.Replace(content, pattern, replacement);
                                this.scintillaEditor.Text = content.Replace("CRYPT:", "");
                                // The menu and toolbar are rebuilt here, and for this filename
                                // both leave out Save.
                                ConstructActionMenu();
                                ContructActionToolBar();
                            }

                            // Read language
                            string language = null;
                            // A forced extension takes priority over the filename; when the
                            // properties map it to no language, ConfigurationLanguage keeps its
                            // previous value.
                            if (this._strForcedExt != null)
                            {
                                language = this._strForcedExt;
                                string configLanguage = properties.GetLanguageFromExtension(language);
                                if (configLanguage != null)
                                {
                                    this.scintillaEditor.ConfigurationLanguage = configLanguage;
                                }
                            }
                            else if (_strFilename.IndexOf(".") > 0) {
                                language = _strFilename.Substring(_strFilename.LastIndexOf(".") + 1).ToLower();
                                string configLanguage = properties.GetLanguageFromExtension(language);
                                if (configLanguage != null) {
                                    this.scintillaEditor.ConfigurationLanguage = configLanguage;
                                }
                            }
                        }
                        File.Delete(strTmpFile);



                    }
                    catch (Exception e)
                    {
                        _cfgConfig.MODULETRACE.Error(e);
                        _scopePane.Console.FastDialog.CloseAlert();
                        _scopePane.Console.SetStatusText(_txtHelper.GetText("errLoadFile"));
                        MessageBox.Show(_txtHelper.GetText("errLoadFile") + Config.LocalPlatformBr + this._strFile
                            + Config.LocalPlatformBr + e.Message
                            , _txtHelper.GetText("msgLoadScriptFile")
                            , MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
                else
                {
                    _scopePane.Console.FastDialog.CloseAlert();
                    _scopePane.Console.SetStatusText(_txtHelper.GetText("errLoadFile"));
                    MessageBox.Show(_txtHelper.GetText("errLoadFile") + Config.LocalPlatformBr + this._strFile
                        + Config.LocalPlatformBr + strResult
                        , _txtHelper.GetText("msgLoadScriptFile")
                        , MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            fs.Close();

            // Closes the wait alert on every path; in the error branches it was already closed
            // before the message box.
            _scopePane.Console.FastDialog.CloseAlert();
            return true;
        }

        public override void Launch()
        {
        }

        /// <summary>
        /// Returns true when the pane may be released: at once if nothing was edited, otherwise
        /// only when the user answers Yes to the confirmation.
        /// </summary>
        public override bool Release()
        {
            if (this.HasBeenModified)
            {
                return (MessageBox.Show(_txtHelper.GetText("msgConfirmAsk")
                , _txtHelper.GetText("titConfirmAsk")
                , MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                == DialogResult.Yes);
            }
            else
                return true;
        }
        #endregion

        #region Menus
        protected override void ConstructActionMenu()
        {
            CMenuEntry menuitemSave;
            menuitemSave = new CMenuEntry(_txtHelper.GetText("btnSave"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "save16.ico", _cfgConfig));
            menuitemSave.Clicked += new System.EventHandler(this.ClickMnuSave);
            // Ctrl+S triggers the same save handler as the menu entry.
            menuitemSave.ShortCut = Shortcut.CtrlS;

            CMenuEntry mitBarre1 = new CMenuEntry();
            mitBarre1.Separator = true;

            CMenuEntry menuitemRefresh;
            menuitemRefresh = new CMenuEntry(_txtHelper.GetText("btnRefresh"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig));
            menuitemRefresh.Clicked += new System.EventHandler(this.Refresh_ButtonClick);

            CMenuEntry menuitemHelp;
            menuitemHelp = new CMenuEntry(_txtHelper.GetText("btnHelp"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), new System.EventHandler(this.HelpClick));

            // For adxinstalls.xml the Save entry and its separator are left out of the menu.
            if (this._strFilename == "adxinstalls.xml")
            {
                _actionMenu = new IMenuEntry[] { menuitemRefresh, 
                                    menuitemHelp
                };
            }
            else
            {
                _actionMenu = new IMenuEntry[] { menuitemSave, 
                                    mitBarre1,
                                    menuitemRefresh,
                                    menuitemHelp
                };
            }
        }

        /// <summary>
        /// Builds the same choice as the menu; the Save button is also disabled for adxinstalls.xml
        /// even though it is not in that toolbar.
        /// </summary>
        protected override void ContructActionToolBar()
        {
            CToolBarButton toolBarButtonSave;
            toolBarButtonSave = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "save16.ico", _cfgConfig));
            toolBarButtonSave.Clicked += new System.EventHandler(this.ClickMnuSave);
            toolBarButtonSave.ToolTipText = _txtHelper.GetText("tipSave");
            toolBarButtonSave.Text = _txtHelper.GetText("btnSave");
            toolBarButtonSave.ShortCut = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;

            CToolBarButton toolBarSeparator = new CToolBarButton();
            toolBarSeparator.Separator = true;

            CToolBarButton toolBarButtonRefresh;
            toolBarButtonRefresh = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig));
            toolBarButtonRefresh.ToolTipText = _txtHelper.GetText("tipRefreshSolution");
            toolBarButtonRefresh.Clicked += new System.EventHandler(this.Refresh_ButtonClick);

            CToolBarButton toolBarButtonHelp;
            toolBarButtonHelp = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), new System.EventHandler(this.HelpClick));
            toolBarButtonHelp.ToolTipText = _txtHelper.GetText("tipHelp");

            if (this._strFilename == "adxinstalls.xml")
            {
                toolBarButtonSave.Enabled = false;
                _actionToolBar = new IToolBarButton[] { toolBarButtonRefresh 
                                            , toolBarButtonHelp
                };
            }
            else
            {
                _actionToolBar = new IToolBarButton[] { toolBarButtonSave
                                            , toolBarSeparator
                                            , toolBarButtonRefresh 
                                            , toolBarButtonHelp
                };
            }
        }
        #endregion

        #region Actions
        /// <summary>
        /// Identifies this pane as the file editor screen type.
        /// </summary>
        protected CommonScreenType ScreenType
        {
            get { return CommonScreenType.FILEEDITOR; }
        }

        /// <summary>
        /// Reloading replaces the editor text and clears HasBeenModified, so unsaved edits are
        /// discarded only after the user confirms.
        /// </summary>
        protected override void Refresh_ButtonClick(object sender, System.EventArgs e)
        {
            if (this.HasBeenModified)
            {
                if (MessageBox.Show(_txtHelper.GetText("msgConfirmAsk")
                    , _txtHelper.GetText("titConfirmAsk")
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.Yes)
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

        protected virtual void HelpClick(object sender, System.EventArgs e)
        {
            // When the help resource cannot be obtained, nothing is shown; otherwise the console
            // index topic opens with a new Button as its parent control.
            HelpObject helpObject = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig);
            if (helpObject != null)
            {
                helpObject.ShowHelpTopic(new Button(), "CONSOLE/INDEX.htm");
            }
        }

        /// <summary>
        /// Writes the editor text back to the same remote path; the connection is disposed at the
        /// end of the using block.
        /// </summary>
        public void ClickMnuSave(object sender, System.EventArgs e)
        {
            _scopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, _txtHelper.GetText("msgSaveFile"));

            using (ISadFsq fs = ClientBuilder.NewSadfsq(_serveur, _cfgConfig))
            {
                string strResult = fs.Connect();
                if (strResult != AdxServer.CST_RESPONSE_OK)
                {
                    _scopePane.Console.FastDialog.CloseAlert();
                    _scopePane.Console.SetStatusText(_txtHelper.GetText("errCanConnect"));
                    MessageBox.Show(_txtHelper.GetText("errCanConnect") + Config.LocalPlatformBr + strResult
                        , _txtHelper.GetText("msgLoadScriptFile")
                        , MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Stockage
                    if(fs.Platform == ConfigCST.CST_UNIX)
                        strResult = fs.PutFile(this._strFile, this.scintillaEditor.Text.ToString().Replace("\r\n", "\n"));
                    else
                        strResult = fs.PutFile(this._strFile, this.scintillaEditor.Text.ToString());

                    // Only a successful write removes the "*" from the title and clears the
                    // modified flag, so a failed save still prompts on release or refresh.
                    if (strResult == AdxServer.CST_RESPONSE_OK)
                    {
                        this.labelRightTitle.Text = _strFilename;
                        HasBeenModified = false;
                    }
                    else
                    {
                        _scopePane.Console.FastDialog.CloseAlert();
                        _scopePane.Console.SetStatusText(_txtHelper.GetText("errLoadFile"));
                        MessageBox.Show(_txtHelper.GetText("errLoadFile") + Config.LocalPlatformBr + this._strFile
                            + Config.LocalPlatformBr + strResult
                            , _txtHelper.GetText("msgLoadScriptFile")
                            , MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            _scopePane.Console.FastDialog.CloseAlert();
        }

        /// <summary>
        /// Appends a single "*" to the title; the EndsWith check stops repeated key presses from
        /// adding more.
        /// </summary>
        private void TextBox1_Keypress(object sender, KeyPressEventArgs e)
        {
            this.HasBeenModified = true;
            if (!this.labelRightTitle.Text.EndsWith("*"))
            {
                this.labelRightTitle.Text = _strFilename + "*";
            }
        }




        #endregion

    }
}
