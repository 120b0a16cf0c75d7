/*
 * Runs the console's main window and the module host behind it. Main refuses a second running
 * copy, reads the "console" configuration, shows a splash screen and runs this form. The
 * constructor loads module types from the DLLs in the modules directory, initialises each one and
 * lists the survivors in the left panel. Activating a module swaps the module menu and tool bar.
 * SetModulePanel puts a result pane in the right panel once the current pane agrees to release,
 * then swaps the action menu and tool bar. Panes are accepted only after the form first becomes
 * visible; on closing it saves its size and splitter position, returns to the home pane and
 * unloads every module.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;

using log4net;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.AdxScreens;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Components;
using BeldeLix.Console.FormComponents;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources.Texts;

namespace BeldeLix.Console
    {
    /// <summary>
    /// Main window, and the IConsole that modules receive in ModuleInit; the static Instance holds
    /// the most recently constructed form.
    /// </summary>
    public class Frm_principal : ConsoleForm, IConsole
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Fields

        private System.ComponentModel.Container components = null;

        private readonly ConsoleMiniDialog           _fastMiniDialog;
        private readonly ConsoleMainStatusBar        _MainStatusBar;
        private readonly ConsoleMainMenu             _MainMenu;
        private readonly ConsoleMainToolBar          _MainToolBar;
        private readonly System.Windows.Forms.Panel  _leftPanel;
        private readonly System.Windows.Forms.Panel  _rightPanel;
        private readonly System.Windows.Forms.Splitter _Splitter;
        private readonly ConsoleActionToolBar        _ActionToolBar;

        /// <summary>
        /// Left-panel mode: Single shows one open module, Splitted shares the height among all
        /// active modules. CallModulesNoSplit and CallModulesSplit switch it.
        /// </summary>
        private ModulesPanelState _PanneauGaucheState = ModulesPanelState.Single;
        /// <summary>
        /// Keyed by the negated module Position. LoadModules fills it, InitModules removes the
        /// modules that fail, and the closing handler walks it to unload the rest.
        /// </summary>
        private SortedList        _lstModules;
        /// <summary>
        /// Module whose menu and tool bar are shown. It is null until the first ActivateModule, and
        /// RedrawLeftPanel and CallModulesNoSplit check for that.
        /// </summary>
        private IModule           _currentModule;
        /// <summary>
        /// Pane currently shown in the right panel. It must return true from Release before
        /// SetModulePanel replaces it.
        /// </summary>
        private IModuleResultPane _currentModuleResultPane;
        /// <summary>
        /// False until the first VisibleChanged adds the panels to the form. Until then
        /// SetModulePanel, SetModuleMenu, SetModuleToolBar and the resize redraw do nothing.
        /// </summary>
        private bool              _bLoaded;
        /// <summary>
        /// One-shot guard so the panels are added and the home pane shown only on the first
        /// visibility change.
        /// </summary>
        private bool              _bfirstVisible = true;

        #endregion  // Fields

        #region Properties

        /// <summary>
        /// EN: Current display screen
        /// FR: Ecran d'affichage courant
        /// </summary>
        public System.Windows.Forms.Screen CurrentScreen { get; private set; }

        /// <summary>
        /// EN: Singleton instance
        /// FR: Instance singleton
        /// </summary>
        public static Frm_principal Instance { get; set; }

        #endregion  // Properties

        #region Constructors

        /// <summary>
        /// EN: Default constructor, called within the public static void Main method                                                                                 <br />
        /// FR: Constructeur par défaut, appelé dans la methode principale de lancement "Main"
        /// </summary>
        public Frm_principal(Config pcfgConfig) : base(pcfgConfig)
        {
            // This form is handed to ServerProvider and stored in Instance before any menu, bar,
            // dialog or module is built below.
            ServerProvider.Init(this);
            Frm_principal.Instance = this;

            // Required pour Windows Form Designer support
            InitializeComponent();
            // Runs after InitializeComponent because that method sets a fixed default title, which
            // this call then replaces.
            this.InitializeLanguage();

            #region MainForm properties

            // Layout stays suspended while the menus, bars, panels and modules are built, and
            // resumes after InitModules.
            this.SuspendLayout();
            StartPosition            = FormStartPosition.CenterScreen;

            _MainMenu                = GetMainMenu();
            Menu                     = _MainMenu;
            _MainToolBar             = GetMainToolBar();
            _MainStatusBar           = GetMainStatusBar();
            _ActionToolBar           = GetActionToolBar();

            // The panels and bars built here are not yet children of the form;
            // Frm_principal_VisibleChanged adds them the first time the form becomes visible.
            _leftPanel               = new System.Windows.Forms.Panel
            {
                Dock                 = DockStyle.Left,
                BorderStyle          = BorderStyle.None,
                Size                 = new Size(240, 600)
            };

            _rightPanel              = new System.Windows.Forms.Panel
            {
                Dock                 = DockStyle.Fill,
                BorderStyle          = BorderStyle.Fixed3D,
                Size                 = new Size(600, 600)
            };

            // MinExtra keeps at least 600 pixels for the fill panel. MinSize 0 lets
            // CallModulesView collapse the left panel to zero width. The 260 set here is replaced
            // by the saved position a few lines below.
            _Splitter                = new System.Windows.Forms.Splitter
            {
                Dock                 = DockStyle.Left,
                BorderStyle          = BorderStyle.Fixed3D,
                MinSize              = 0,
                MinExtra             = 600,
                SplitPosition        = 260
            };

            _Splitter.SplitterMoved += new SplitterEventHandler(_Splitter_SplitterMoved);

            // Built before LoadModules and InitModules, so FastDialog already returns a dialog
            // while modules load and initialise.
            _fastMiniDialog = new ConsoleMiniDialog(this, _cfgModuleConfig);

            // LoadModules must come first: InitModules walks the list it builds, prunes it, sizes
            // the left panel and fades out the splash screen.
            LoadModules();
            InitModules();
             this.ResumeLayout(false);

            // The alert pane is closed and hidden once module start-up is over, whatever it showed
            // during loading.
            _fastMiniDialog.CloseAlert();
            _fastMiniDialog.Hide();

            // This handler is subscribed after Frm_principal_FormClosing, which
            // InitializeComponent wired earlier. Both handle FormClosing in subscription order, so
            // size and splitter position are saved before the home pane is restored and modules
            // are unloaded.
            FormClosing += new FormClosingEventHandler(Frm_principal_Closing);

            // The saved splitter position is applied after layout resumes; the saved size is
            // applied on Load, after the form's auto scaling, so it is not scaled again.
            _Splitter.SplitPosition  = SettingsHelper.Instance.SolutionMainSplitPosition;
            // Initial screen, taken from the control's current bounds; every VisibleChanged
            // refreshes it.
            this.CurrentScreen       = Screen.FromControl(this);

            #endregion  // MainForm properties
        }      
        #endregion // Constructors

        #region Events handlers

        /// <summary>
        /// EN: Main entry point of the application                                                                 <br />
        /// FR: Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
            {
            try
                {
                // Subscribed before any other start-up work. The handler shows the exception's
                // message and stack trace, then ends the process.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                #region Checking if .exe is running

                // The list of processes with this executable's name includes the current one, so a
                // count above 1 means another copy is running. That case warns and exits with code
                // 64 before any configuration is read.
                if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
                    {
                    MessageBox.Show("'Console.exe' already running !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Environment.Exit(64);
                    } 

                #endregion  // Checking if .exe is running

                // Visual styles must be enabled before the first window is created, which here is
                // the splash screen.
                Application.EnableVisualStyles();
                Application.DoEvents();

                // Any failure while reading the configuration, or in the form's constructor, ends
                // up in the catch below rather than in an unhandled crash.
                Config cfgConfig = Config.GetConfig("console");

                // Run blocks until the main form closes. The splash fades out during the
                // constructor, through InitModules.
                FrmSplashscreen.ShowSplash();
                Application.Run(new Frm_principal(cfgConfig));

                // Reached only after the main window has closed normally; it cleans up the
                // communication engine and exits with code 0.
                Comm.Client.SadFsq.CleanUpSadfsqEngine();
                Environment.Exit(0);
                }
            catch(Exception ex)
                {
                // By default the dialog title is the exception message and its body is the stack
                // trace.
                string strTitle   = ex.Message;
                string strMessage = ex.StackTrace;

                // A message containing any of these three fragments is shown as a framework
                // installation problem. The body then holds reboot and repair advice with the
                // stack trace appended, separated by double platform line breaks.
                if (ex.Message.IndexOf("Method not found",         StringComparison.CurrentCulture) >= 0
                ||  ex.Message.IndexOf("Méthode introuvable")                                       >= 0
                ||  ex.Message.IndexOf("System.Array.Empty()")                                      >= 0)
                    {
                    strMessage= "Please, reboot your station to finish installation of Microsoft .Net framework. "
                              + Config.LocalPlatformBr + Config.LocalPlatformBr;
                    strMessage= strMessage
                              + "If you still encounter an issue with .Net framework, "
                              + "install and launch the tool \"Microsoft .NET Framework Repair Tool\". "
                              + Config.LocalPlatformBr + Config.LocalPlatformBr;

                    strMessage += ex.StackTrace;
                    }

                MessageBox.Show(strMessage,strTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                }
            }

        /// <summary>
        /// On a secondary screen the form is placed by hand; on the primary screen WinForms
        /// centring is used. Example: screen bounds Left 1920, Right 3840, Bottom 1080 and an
        /// 800x600 form give left 1920 + (960 - 400) = 2480 and top 540 - 300 = 240.
        /// </summary>
        public void CenterToCurrentScreen(Form formToCenter)
            {
            if (this.CurrentScreen.Primary == false)
                {
                int left = CurrentScreen.Bounds.Left + ( (CurrentScreen.Bounds.Right  - CurrentScreen.Bounds.Left) /2 - formToCenter.Width /2);
                int top = CurrentScreen.Bounds.Bottom /2 - formToCenter.Height /2;
                formToCenter.StartPosition = FormStartPosition.Manual;
                formToCenter.Location = new System.Drawing.Point(left, top);
                }
            else
                formToCenter.StartPosition = FormStartPosition.CenterScreen;
            }

        /// <summary>
        /// Last-resort handler: the exception object is cast to Exception and its stack trace and
        /// message are shown, then the process exits with code 0.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
            {
            MessageBox.Show(((Exception)e.ExceptionObject).StackTrace, ((Exception)e.ExceptionObject).Message);
            Environment.Exit(0);
            } 
        #endregion // Events handlers

        #region Methods to build form

        /// <summary>
        /// EN: Translate the form title <br />
        /// FR: Traduit le titre de la forme
        /// </summary>
        protected void InitializeLanguage()
            {
            // Chargement langue
            IText textes = ResourceHelper.GetText(_cfgModuleConfig);

            this.SuspendLayout();
            // Title is the translated "frmConsole" text, " - " and the console version, followed
            // by a suffix for each active flag: DEBUG, LOCALMODE and RESTRICTED, in that order.
            this.Text   = textes.GetText("frmConsole")
                        + " - "
                        + _cfgModuleConfig.GetConsoleVersion()
                        + (Config.GDEBUG       ? " - DEBUG" : "")
                        + (Config.LocalMode    ? " -LOCALMODE" : "")
                        + (Config.RestrictedMode ? " -RESTRICTED" : "");

            this.ResumeLayout(false);
            }

        /// <summary>
        /// Sets a fixed default size, minimum size and title, and wires the Load, SizeChanged,
        /// VisibleChanged, Layout and FormClosing handlers. Frm_principal_Load later replaces this
        /// size with the saved one.
        /// </summary>
        private void InitializeComponent()
            { 
            this.SuspendLayout();

            #region Propriétés de la fenêtre

            this.AutoScaleBaseSize    = new System.Drawing.Size(5, 13);
            this.ClientSize           = new System.Drawing.Size(984,762);
            this.MinimumSize          = new System.Drawing.Size(800,600);
            this.Name                 = "Frm_principal";
            this.Text                 = "Configuration Console Northwind ERP";

            FormClosing              += new FormClosingEventHandler(Frm_principal_FormClosing);
            Load                     += new EventHandler(Frm_principal_Load);
            SizeChanged              += new EventHandler(Frm_principal_SizeChanged);
            VisibleChanged           += new EventHandler(Frm_principal_VisibleChanged);
            Layout                   += new LayoutEventHandler(Frm_principal_Layout);
            #endregion

            this.ResumeLayout(false);
            }

        /// <summary>
        /// These four factories each build one bar or menu around the shared module configuration.
        /// The constructor calls each of them once to fill the readonly fields.
        /// </summary>
        ConsoleMainMenu GetMainMenu()
            {
            return new ConsoleMainMenu(this, this._cfgModuleConfig);
            }

        ConsoleMainStatusBar GetMainStatusBar()
            {
            return new ConsoleMainStatusBar(this._cfgModuleConfig);
            }

        ConsoleMainToolBar GetMainToolBar()
            {
            return new ConsoleMainToolBar(this, this._cfgModuleConfig);
            }

        ConsoleActionToolBar GetActionToolBar()
            {
            return new ConsoleActionToolBar(this, this._cfgModuleConfig);
            }

        /// <summary>
        /// Turns module-supplied button descriptions into WinForms buttons for the main tool bar
        /// (Module) or the action tool bar (Action). A null array releases that bar's buttons
        /// instead, and the target bar is refreshed in both cases.
        /// </summary>
        private void SetConsoleToolBar(IToolBarButton[] pToolBar, ConsoleToolBarType pToolBarType)
            {
            if (pToolBar != null)
                {
                ArrayList arlButton = new ArrayList();

                foreach (IToolBarButton consoleToolBarButton in pToolBar)
                    {
                    ToolBarButton button = new ToolBarButton();

                    // A separator button takes only its style; icon, text and state are not
                    // copied.
                    if (consoleToolBarButton.IsSeparator())
                        {
                        button.Style = ToolBarButtonStyle.Separator;
                        }
                    else
                        {
                        // The icon is appended to the target bar's image list and the button
                        // points at the new last index. For example, with 5 images already present
                        // the new icon gets index 4 + 1 = 5. Each call appends again.
                        if (consoleToolBarButton.Icon != null)
                            {
                            if (pToolBarType == ConsoleToolBarType.Module)
                                {
                                _MainToolBar.ImageList.Images.Add(consoleToolBarButton.Icon?.ToBitmap());
                                button.ImageIndex = _MainToolBar.ImageList.Images.Count - 1;
                                }
                            else if(pToolBarType == ConsoleToolBarType.Action)
                                {
                                _ActionToolBar.ImageList.Images.Add(consoleToolBarButton.Icon?.ToBitmap());
                                button.ImageIndex = _ActionToolBar.ImageList.Images.Count - 1;
                                }
                            }

                        button.Enabled      = consoleToolBarButton.Enabled;
                        button.Pushed       = consoleToolBarButton.Pushed;
                        button.Style        = consoleToolBarButton.Style;
                        button.ToolTipText  = consoleToolBarButton.ToolTipText;
                        button.Text         = consoleToolBarButton.Text;
                        // Tag keeps the source IToolBarButton, so the WinForms button stays tied
                        // to the entry it was built from.
                        button.Tag          = consoleToolBarButton;
                        }

                    arlButton.Add(button);
                    }

                // The whole array is handed over in one call, so the bar receives the buttons in
                // the module's order.
                if (pToolBarType == ConsoleToolBarType.Module)
                    {
                    _MainToolBar.SetModuleToolBar((ToolBarButton[])arlButton.ToArray(typeof(ToolBarButton)));
                    }
                else if (pToolBarType == ConsoleToolBarType.Action)
                    {
                    _ActionToolBar.SetActionToolBar((ToolBarButton[])arlButton.ToArray(typeof(ToolBarButton)));
                    }
                }
            else
                {
                if (pToolBarType == ConsoleToolBarType.Module)
                    {
                    _MainToolBar.ReleaseModuleToolBar();
                    }
                else if (pToolBarType == ConsoleToolBarType.Action)
                    {
                    _ActionToolBar.ReleaseActionToolBar();
                    }
                }

            if (pToolBarType == ConsoleToolBarType.Module)
                {
                _MainToolBar.Update();
                }
            else if (pToolBarType == ConsoleToolBarType.Action)
                {
                _ActionToolBar.Update();
                }
            }

        /// <summary>
        /// Builds the module or action menus from menu entries. Existing menus of that type are
        /// released first, so a null array simply leaves them empty.
        /// </summary>
        private void SetConsoleMenu(IMenuEntry[] pMenu, ConsoleMenuType pMenuType)
            {
            if (pMenuType == ConsoleMenuType.Module)
                {
                _MainMenu.ReleaseModuleMenus();
                }
            else if (pMenuType == ConsoleMenuType.Action)
                {
                _MainMenu.ReleaseActionMenus();
                }

            if (pMenu != null)
                {
                List<MenuItem> menuItems = new List<MenuItem>();

                foreach (IMenuEntry menuEntry in pMenu)
                    {
                    RichMenuItem menu = new RichMenuItem();

                    if (menuEntry.IsSeparator())
                        {
                        // A "-" caption makes a WinForms menu item draw as a separator; separators
                        // copy no other property.
                        menu.Text = "-";
                        }
                    else
                        {
                        if (menuEntry.MenuEntryIcon != null)
                            {
                            menu.Icon = menuEntry.MenuEntryIcon.ToBitmap();
                            }

                        menu.Checked = menuEntry.Checked;
                        menu.Text = menuEntry.Text;
                        menu.Enabled = menuEntry.Enabled;
                        menu.Tag = menuEntry;

                        // The debug line is built only when debug logging is on, because the
                        // concatenation is costly; it logs whether the icon is null, not the icon
                        // itself.
                        if(log.IsDebugEnabled)
                            {
                            log.Debug("New Item menu: " + "RichMenuItem[" + "Checked=\"" + menu.Checked + "\"," + "Text=\"" + menu.Text + "\"," + "Enabled=\"" + menu.Enabled + "\"," + "icon=\"" + (menu.Icon == null) + "\"" + "]");
                            }

                        // Submenus are built by the recursive GetChildMenus, so entries nest to
                        // any depth.
                        MenuItem[] subMenus = GetChildMenus(menuEntry);

                        if (subMenus != null)
                            {
                            menu.MenuItems.AddRange(subMenus);
                            }
                        }

                    menuItems.Add(menu);
                    }

                if (pMenuType == ConsoleMenuType.Module)
                    {
                    _MainMenu.SetModuleMenus(menuItems.ToArray());
                    }
                else if (pMenuType == ConsoleMenuType.Action)
                    {
                    _MainMenu.SetActionMenus(menuItems.ToArray());
                    }
                }
            }

        /// <summary>
        /// Recursive counterpart of SetConsoleMenu for an entry's children. It returns null when
        /// Childs is null, so a leaf gets no submenu; an empty Childs yields an empty array.
        /// </summary>
        private MenuItem[] GetChildMenus(IMenuEntry pMenuEntry)
            {
            if (pMenuEntry.Childs != null)
                {
                List<MenuItem> menuItems = new List<MenuItem>();

                foreach (IMenuEntry menuEntry in pMenuEntry.Childs)
                    {
                    RichMenuItem menu = new RichMenuItem();

                    if (menuEntry.IsSeparator())
                        {
                        menu.Text = "-";
                        }
                    else
                        {
                        if (menuEntry.MenuEntryIcon != null)
                            {
                            menu.Icon = menuEntry.MenuEntryIcon.ToBitmap();
                            }

                        menu.Checked = menuEntry.Checked;
                        menu.Text    = menuEntry.Text;
                        menu.Enabled = menuEntry.Enabled;
                        menu.Tag     = menuEntry;

                        MenuItem[] subMenus = GetChildMenus(menuEntry);

                        if (subMenus != null)
                            {
                            menu.MenuItems.AddRange(subMenus);
                            }
                        }

                    menuItems.Add(menu);
                    }

                return menuItems.ToArray();
                }

            return null;
            } 
        #endregion // methode to build form

        #region Methods for menus

        public void CallPreference()
            {
            // Module tool bar is cleared first, then the configuration panel is offered to
            // SetModulePanel, which may refuse it if the current pane will not release.
            SetConsoleToolBar(null, ConsoleToolBarType.Module);
            SetModulePanel(new AdxConfigPanel(this, _cfgModuleConfig));
            }

        public void CallExit()
            {
            // Close raises FormClosing, whose handlers can still cancel the close.
            Close();
            }

        /// <summary>
        /// Recomputes module heights after a size or pane change. Every control of the left panel
        /// is cast to ConsoleModuleComp, so only such components may be added there.
        /// </summary>
        private void RedrawLeftPanel()
            {
            _leftPanel.SuspendLayout();

            if (_PanneauGaucheState == ModulesPanelState.Splitted)
                {
                // Split mode: each non-inactive module gets the share computed by
                // CalculateModHeightSplit, and inactive ones keep their header.
                int iModuleHeight = CalculateModHeightSplit();

                foreach (ConsoleModuleComp consoleMod in _leftPanel.Controls)
                    {
                    if (consoleMod.State != ConsoleModuleCompSate.Inactive)
                        {
                        consoleMod.SetModuleHeight(iModuleHeight);
                        }
                    }
                }
            else
                {
                foreach (ConsoleModuleComp consoleMod in _leftPanel.Controls)
                    {
                    if (_currentModule != null && consoleMod.ModuleName == _currentModule.ModuleName)
                        {
                        // Single mode: only the current module is resized, to the panel height
                        // less 24 pixels for every other module. Example: 600 pixels and 4 modules
                        // give 600 - 3 * 24 = 528.
                        consoleMod.SetModuleHeight(_leftPanel.Height - (24 * (_leftPanel.Controls.Count - 1)));
                        }
                    }
                }

            _leftPanel.ResumeLayout(true);
            _leftPanel.Invalidate(true);
            _leftPanel.Update();
            }

        /// <summary>
        /// Toggles the left panel through the MODULE_VIEW check mark, using the splitter position
        /// rather than visibility.
        /// </summary>
        public void CallModulesView()
            {
            MenuItem menu = _MainMenu.GetMenuItem(ConsoleMainMenuButtons.MODULE_VIEW);

            if (menu.Checked)
                {
                menu.Checked      = false;
                // Position 0 collapses the left panel, which the splitter's MinSize of 0 allows.
                _Splitter.SplitPosition = 0;
                }
            else
                {
                menu.Checked = true;
                // Reopening restores the saved position, not the width the user last dragged.
                _Splitter.SplitPosition = SettingsHelper.Instance.SolutionMainSplitPosition;
                }
            }

        /// <summary>
        /// Switches to single mode; if the panel is already Single, nothing changes.
        /// </summary>
        public void CallModulesNoSplit()
            {
            if (_PanneauGaucheState != ModulesPanelState.Single)
                {
                _leftPanel.SuspendLayout();

                // Tool bar pushed states and menu check marks are set together: MODULES pushed,
                // MODULES_SPLIT released, the MODULE_NOSPLIT item checked and MODULE_SPLIT
                // unchecked.
                ToolBarButton MenuNoSplit  = _MainToolBar.GetToolBarButton(ConsoleMainToolBarButtons.MODULES);
                ToolBarButton MenuSplit    = _MainToolBar.GetToolBarButton(ConsoleMainToolBarButtons.MODULES_SPLIT);
                MenuNoSplit.Pushed         = true;
                MenuSplit.Pushed           = false;

                MenuItem itemSplit         = _MainMenu.GetMenuItem(ConsoleMainMenuButtons.MODULE_NOSPLIT);
                MenuItem itemNoSplit       = _MainMenu.GetMenuItem(ConsoleMainMenuButtons.MODULE_SPLIT);
                itemSplit.Checked          = true;
                itemNoSplit.Checked        = false;

                // With a current module, that module is opened at the single-mode height and all
                // others are closed; without one, every module is closed.
                if (_currentModule != null)
                    {
                    foreach (ConsoleModuleComp consoleMod in _leftPanel.Controls)
                        {
                        if (consoleMod.ModuleName == _currentModule.ModuleName)
                            {
                            consoleMod.SetState(ConsoleModuleCompSate.Open);
                            consoleMod.SetModuleHeight(CalculateModHeightNoSplit());
                            }
                        else
                            {
                            consoleMod.SetState(ConsoleModuleCompSate.Close);
                            }
                        }
                    }
                else
                    {
                    Control.ControlCollection consoleMods = _leftPanel.Controls;

                    foreach (ConsoleModuleComp consoleMod in consoleMods)
                        {
                        consoleMod.SetState(ConsoleModuleCompSate.Close);
                        }
                    }

                _leftPanel.ResumeLayout(true);
                // State changes only after the components are updated, so RedrawLeftPanel and
                // ActivateModule see the new mode.
                _PanneauGaucheState = ModulesPanelState.Single;
                }
            }

        /// <summary>
        /// Switches to split mode; if already Splitted, nothing changes.
        /// </summary>
        public void CallModulesSplit()
            {
            if (_PanneauGaucheState != ModulesPanelState.Splitted)
                {
                _leftPanel.SuspendLayout();

                ToolBarButton tbbMenuNoSplit  = _MainToolBar.GetToolBarButton(ConsoleMainToolBarButtons.MODULES);
                ToolBarButton tbbMenuSplit    = _MainToolBar.GetToolBarButton(ConsoleMainToolBarButtons.MODULES_SPLIT);
                tbbMenuNoSplit.Pushed         = false;
                tbbMenuSplit.Pushed           = true;

                MenuItem itemSplit           = _MainMenu.GetMenuItem(ConsoleMainMenuButtons.MODULE_NOSPLIT);
                MenuItem itemNoSplit         = _MainMenu.GetMenuItem(ConsoleMainMenuButtons.MODULE_SPLIT);
                itemSplit.Checked            = false;
                itemNoSplit.Checked          = true;

                // Height is computed once before the loop, because the loop leaves inactive
                // components inactive and so does not change the count it uses.
                int iModuleHeight = CalculateModHeightSplit();

                foreach (ConsoleModuleComp consoleMod in _leftPanel.Controls)
                    {
                    if (consoleMod.State != ConsoleModuleCompSate.Inactive)
                        {
                        consoleMod.SetState(ConsoleModuleCompSate.Open);
                        consoleMod.SetModuleHeight(iModuleHeight);
                        }
                    else
                        {
                        consoleMod.SetState(ConsoleModuleCompSate.Inactive);
                        }
                    }

                _leftPanel.ResumeLayout(true);
                _PanneauGaucheState = ModulesPanelState.Splitted;
                }
            } 

        /// <summary>
        /// Opens the global trace file, trying the first editor silently and, only if that fails,
        /// the second with an error dialog.
        /// </summary>
        public void CallTraceGlobale()
            {
            if (!LaunchEditor(GetEditor(0), false))
                {
                LaunchEditor(GetEditor(1), true);
                }
            }

        /// <summary>
        /// Picks the editor for attempt 0 or 1. An editor configured under the module's editor key
        /// wins for both attempts. Otherwise entry 0 or 1 of the Windows or Unix list is used,
        /// depending on the local platform.
        /// </summary>
        private string GetEditor(int alternative)
            {
            List<string> alternatives = new List<string>{ "notepad++.exe", "notepad.exe" };
            List<string> unixalternatives = new List<string>{ "gedit", " xterm -e \"/bin/nano\""};

            string strEditor = "";

            if (_cfgModuleConfig.ContainsKey(_cfgModuleConfig.GetModuleParameter(ConfigCST.CST_MODULE_EDITOR_FILE_KEY)))
                    {
                    strEditor = _cfgModuleConfig.GetValue(_cfgModuleConfig.GetModuleParameter(ConfigCST.CST_MODULE_EDITOR_FILE_KEY));
                    }
                else
                    {
                    strEditor = Config.LocalPlatform == ConfigCST.CST_UNIX
                               ? unixalternatives[alternative]
                               : alternatives[alternative];
                    }

            return strEditor;
            }

        /// <summary>
        /// Starts the editor through the shell with the default global trace file as its argument.
        /// Any exception from Process.Start makes it return false, and the message is shown in a
        /// box or only logged at debug level.
        /// </summary>
        private bool LaunchEditor(string strEditor, bool showError)
            {
            bool result = true;
            string strDefaultGlobalLogFile = Config.DEFAULTGLOBALTRACEFILE;
            ProcessStartInfo startInfo = new ProcessStartInfo
                {
                ErrorDialog = false,
                FileName = strEditor,
                Arguments = strDefaultGlobalLogFile,
                UseShellExecute = true,
                WindowStyle = ProcessWindowStyle.Normal
                };

            try
                {
                Process.Start(startInfo);
                }
            catch (Exception exc)
                {
                result = false;
                string message = "Error while launching " + strEditor + " : " + exc.Message;
                if (showError)
                    {
                    MessageBox.Show(message);
                    }
                else
                    {
                    log.Debug(message);
                    }
                }
            return result;
            }

        public void CallAdxAdxminAccounts()
            {
            // Same order as CallPreference: module tool bar cleared, then the accounts panel
            // offered to SetModulePanel.
            SetConsoleToolBar(null, ConsoleToolBarType.Module);
            SetModulePanel(new AdxAdminsPanel(this, _cfgModuleConfig));
            }

        public void CallConsoleHelp()
            {
            // Both help calls fetch the console help resource, and do nothing when it is null; a
            // throwaway Button is passed as the control argument.
            HelpObject hlpHelp = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, ConsoleCST.CST_CONSOLE_HELP_RESSOURCE, _cfgModuleConfig);

            if (hlpHelp != null)
                {
                hlpHelp.ShowHelpTopic(new Button(), ConsoleCST.CST_CONSOLE_HELP_HOME_URL); 
                }
            }

        public void CallConsoleHelpOffline()
            {
            HelpObject hlpHelp = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, ConsoleCST.CST_CONSOLE_HELP_RESSOURCE, _cfgModuleConfig);

            if (hlpHelp != null)
                {
                hlpHelp.ShowHelpTopicOffline(new Button(), ConsoleCST.CST_CONSOLE_HELP_HOME_URL); 
                }
            }

        public void CallConsoleAbout()
            {
            Frm_about consoleAbout = new Frm_about(this._cfgModuleConfig);
            // Shown modally, so the main window is blocked until the about box closes.
            consoleAbout.ShowDialog();
            }

        /// <summary>
        /// Returns to the home pane. It returns false, leaving the tool bar as is, when the form is
        /// not loaded yet or the current pane refuses to release. The closing handler and
        /// UnloadModulePanel rely on this result.
        /// </summary>
        public bool CallResetHome()
            {
            if (SetModulePanel(new ConsoleHomePane(this._cfgModuleConfig)))
                {
                SetConsoleToolBar(null, ConsoleToolBarType.Module);
                return true;
                }
            else
                {
                return false;
                } 
            }

        #endregion // methods for menus

        #region methods for events handlers
        private void _Splitter_SplitterMoved ( object sender, SplitterEventArgs e )
            {
            }

        private void Frm_principal_Layout ( object sender, LayoutEventArgs e )
            {
            }

        private void Frm_principal_Load(object sender, EventArgs e)
            {             
            this.Size                = SettingsHelper.Instance.SolutionMainPanelSize;
            }

        /// <summary>
        /// EN: Calling the method to releases all resources used by FrmConsole       <br />
        /// FR: Appelle la méthode pour libérer toutes les ressources utilisées
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing)
                {
                if ( components != null )
                    {
                    components.Dispose();
                    }
                }

            base.Dispose( disposing );
            }

        /// <summary>
        /// Redraws only after the first visibility change and never while minimized, so heights are
        /// not recomputed from the minimized size.
        /// </summary>
        private void Frm_principal_SizeChanged(object sender, EventArgs e)
            {
            if (_bLoaded && _leftPanel != null && WindowState != FormWindowState.Minimized)
                {
                RedrawLeftPanel();
                }
            }

        /// <summary>
        /// Restoring the home pane first gives the current pane a chance to refuse. If it does, the
        /// close is cancelled and every module stays loaded. Otherwise each module in key order is
        /// unloaded and then terminated.
        /// </summary>
        private void Frm_principal_Closing ( object sender, CancelEventArgs e )
            {
            if (SetModulePanel(new ConsoleHomePane(this._cfgModuleConfig)))
                {
                SetConsoleToolBar(null, ConsoleToolBarType.Module);

                foreach (int iKey in _lstModules.Keys)
                    {
                    IModule consoleModule = (IModule)_lstModules[iKey];
                    consoleModule.ModuleUnload();
                    consoleModule.ModuleTerminate();
                    }
                }
            else
                {
                e.Cancel = true;
                }
            }

        private void Frm_principal_VisibleChanged(object sender, EventArgs e)
            {
            // First visibility only: _bLoaded is set and the panels and bars become children of
            // the form.
            if (_bfirstVisible)
                {
                _bfirstVisible = false;

                _bLoaded = true;
                // WinForms docks the last-added control first, so the status bar, tool bars, left
                // panel and splitter take their edges before the fill panel, which was added
                // first, gets what remains.
                Controls.AddRange(new System.Windows.Forms.Control[] { _rightPanel, _ActionToolBar, _Splitter,_leftPanel });
                this.Controls.Add(_MainToolBar);
                this.Controls.Add(_MainStatusBar);

                // The saved splitter position is applied again, now that the splitter sits in the
                // form's layout.
                _Splitter.SplitPosition         = SettingsHelper.Instance.SolutionMainSplitPosition;
                // Action tool bar starts hidden.
                _ActionToolBar.Visible          = false;
                _PanneauGaucheState             = ModulesPanelState.Single;
                CallModulesNoSplit();                       // Vue autonome
            
                // Works only because _bLoaded was set above; before that SetModulePanel rejects
                // every pane.
                SetModulePanel(new ConsoleHomePane(this._cfgModuleConfig));
                }

            // Refreshed on every visibility change, so CenterToCurrentScreen uses the screen the
            // window is on now.
            CurrentScreen = Screen.FromControl(this);
            }

        #endregion // methods for events handlers

        #region methods for screen treatment

        /// <summary>
        /// EN: Calling all modules to be initialized        <br />
        /// FR: Appelle tous les modules à initialiser
        /// </summary>
        public void InitModules()
            {
            if(log.IsInfoEnabled)
                {
                log.Info(MethodBase.GetCurrentMethod().Name);
                }

            // Failed keys are collected and removed after the loop, because a SortedList cannot be
            // changed while its keys are being enumerated.
            List<int> arlRemoveLst = new List<int>();

            foreach (int key in _lstModules.Keys)
                {
                IModule consoleModule = (IModule)_lstModules[key];

                if (consoleModule.ModuleInit(this))
                    {
                    if (consoleModule.ModuleScopePane != null && consoleModule.ModuleScopePane.ScopePaneLoad())
                        {
                        ConsoleModuleComp consoleModuleComp = new ConsoleModuleComp(this, consoleModule,this._cfgModuleConfig);

                        if (consoleModule.ModuleScopePane.ScopePaneInit(consoleModuleComp))
                            {
                            // Components are added in key order, which fixes their order in the
                            // left panel.
                            _leftPanel.Controls.Add(consoleModuleComp);
                            if(log.IsInfoEnabled)
                                {
                                log.Info("Module "+ consoleModule.ModuleName + " initialized with success");
                                }
                            }
                        else
                            {
                            if(log.IsWarnEnabled)
                                {
                                log.Warn("Module " + consoleModule.ModuleName + " ScopePane initialize cancelled, removing module");
                                }
                            consoleModule.ModuleUnload();
                            arlRemoveLst.Add(key);
                            }
                        }
                    else
                        {
                        if(log.IsWarnEnabled)
                            {
                            log.Warn("Module " + consoleModule.ModuleName + " ScopePane load failed, removing module");
                            }
                        consoleModule.ModuleUnload();
                        arlRemoveLst.Add(key);
                        }
                    }
                else
                    {
                    if(log.IsWarnEnabled)
                        {
                        log.Warn("Module " + consoleModule.ModuleName + " initialize cancelled, removing module");
                        }
                    consoleModule.ModuleUnload();
                    arlRemoveLst.Add(key);
                    }
                }

            foreach (int key in arlRemoveLst)
                {
                _lstModules.Remove(key);
                }

            // Heights are computed once all survivors are in the panel, then the splash screen
            // fades out.
            RedrawLeftPanel();
            FrmSplashscreen.Fadeout();
            } 

        /// <summary>
        /// EN: Call the loading of all modules    <br />
        /// FR: Appelle le chargement de tous les modules
        /// </summary>
        public void LoadModules()
            {
            if(log.IsInfoEnabled)
                {
                log.Info(MethodBase.GetCurrentMethod().Name);
                }

            // A fresh list replaces any previous one on each call.
            _lstModules                            = new SortedList();

            /// FR: Le répertoire par défaut contenant les modules
            string strModuleDirectory              = Config.DEFAULTCONFIGHOME + Config.LocalPlatformSep + ConfigCST.CST_DEFAULT_MODULES_DIRECTORY;

            try
                {
                // If the directory cannot be listed, the outer catch logs the failure and the list
                // stays empty.
                foreach (string strFile in Directory.GetFiles(strModuleDirectory))
                    {
                    // Comparison is on the lower-cased path, so ".DLL" files are loaded too.
                    if (strFile.ToLower().EndsWith(".dll"))
                        {
                        try
                            {
                            Assembly dllModules                      = null;
                            dllModules                               = Assembly.LoadFrom(strFile);

                            // Every exported, non-abstract type implementing IModule is created
                            // through its parameterless constructor, so one DLL can supply several
                            // modules.
                            foreach (Type exportedType in dllModules.GetExportedTypes())
                                {
                                if (exportedType.GetInterface(typeof(IModule).FullName) != null && !exportedType.IsAbstract)
                                    {
                                    IModule consoleModule            = (IModule)dllModules.CreateInstance(exportedType.FullName);

                                    // A module is kept only if ModuleLoad returns true and it has
                                    // both an icon and a name; its icon then appears on the splash
                                    // screen.
                                    if (consoleModule.ModuleLoad() && consoleModule.ModuleIcon != null && consoleModule.ModuleName != null)
                                        {
                                        if(log.IsInfoEnabled)
                                            {
                                            log.Info("Module " + strFile + " loaded with success");
                                            }
                                        FrmSplashscreen.AddIcon(consoleModule.ModuleIcon,consoleModule.ModuleName);
                                        // Negating Position makes the ascending SortedList hold
                                        // higher positions first. For example, positions 10 and 20
                                        // become keys -10 and -20, so the module at 20 comes
                                        // first. A duplicate position throws, which the per-file
                                        // catch logs, skipping that DLL's remaining types.
                                        _lstModules.Add(consoleModule.Position * -1, consoleModule);
                                        }
                                    else
                                        {
                                        log.Error("Module " + strFile + " loading cancelled");
                                        }
                                    }
                                }
                            }
                        catch (Exception e)
                            {
                            // Failures are logged per file, so one faulty DLL does not stop the
                            // others from loading.
                            log.Error("Could not load module "+strFile);
                            log.Error(e);
                            }
                        }
                    }

                }
            catch (Exception e)
                {
                log.Error("Could not load modules");
                log.Error(e);
                }
            }
        #endregion // methods for screen treatment

        #region methods for layout and module treatment

        // Calcule la hauteur d'un module console dans le panneau en fonction
        // des modules déjà minimisés et du nombre restant
        private int CalculateModHeightSplit()
            {
            int iOffset          = 0;
            int iHeight;

            foreach (ConsoleModuleComp consoleMod in _leftPanel.Controls)
                {
                if (consoleMod.State == ConsoleModuleCompSate.Inactive)
                    {
                    iOffset++;
                    }
                }

            int iEffectiveHeigth = _leftPanel.Height;
            int iNbModules       = _leftPanel.Controls.Count - iOffset;
                // Inactive modules keep only a 24-pixel header. The remaining height is divided by
                // the count of active modules. For example, a 600-pixel panel with 3 modules,
                // 1 of them inactive, gives (600 - 24) / 2 = 288 pixels each. With no active
                // module the height is 0.
                iHeight          = iNbModules > 0 ? (iEffectiveHeigth - (24 * iOffset)) / iNbModules : 0;

            return iHeight;
            }

        // Calcule la hauteur du module console ouvert dans le panneau en fonction
        // du nombre de modules fermés
        private int CalculateModHeightNoSplit()
            {
            int iHeight;

            // Single-mode height: the panel height less a 24-pixel header for each other module.
            // Example: 700 pixels and 3 modules give 700 - 2 * 24 = 652.
            iHeight              = _leftPanel.Height - (24 * (_leftPanel.Controls.Count - 1));

            return    iHeight;
            }

        /// <summary>
        /// Makes a module current and returns true in both branches. A module that is already
        /// current needs no work. In split mode its component only receives focus. In single mode
        /// it opens at full height and the previously current module closes. The module's menu and
        /// tool bar are then installed.
        /// </summary>
        public bool ActivateModule(IModule pModule)
            {
            bool resultFlag = false;

            if (_currentModule != pModule)
                {
                _leftPanel.SuspendLayout();

                if (_PanneauGaucheState == ModulesPanelState.Splitted)
                    {
                    foreach (ConsoleModuleComp consoleMod in _leftPanel.Controls)
                        {
                        if (consoleMod.ModuleName == pModule.ModuleName)
                            {
                            consoleMod.Focus();
                            }
                        }
                    }
                else
                    {
                    foreach (ConsoleModuleComp consoleMod in _leftPanel.Controls)
                        {
                        if (consoleMod.ModuleName == pModule.ModuleName)
                            {
                            consoleMod.SetState(ConsoleModuleCompSate.Open);
                            consoleMod.SetModuleHeight(CalculateModHeightNoSplit());
                            consoleMod.Focus();
                            }
                        else
                            {
                            if (_currentModule != null && consoleMod.ModuleName == _currentModule.ModuleName)
                                {
                                consoleMod.SetState(ConsoleModuleCompSate.Close);
                                }
                            }
                        }
                    }

                // Set before the menus are rebuilt, so later redraws size the new module.
                _currentModule = pModule;

                SetConsoleMenu(pModule.ModuleMenu, ConsoleMenuType.Module);
                SetConsoleToolBar(pModule.ModuleToolBar, ConsoleToolBarType.Module);
                _leftPanel.ResumeLayout(true);
                _leftPanel.Invalidate(true);
                _leftPanel.Update();

                resultFlag = true;
                }
            else
                {
                resultFlag = true;
                }

            return resultFlag;
            }

        /// <summary>
        /// Part of IConsole; it returns the result of going back to the home pane.
        /// </summary>
        public bool UnloadModulePanel()
            {
            return CallResetHome();
            }

        /// <summary>
        /// Central pane switch. It requires _bLoaded and that the current pane, if any, releases. A
        /// null argument clears the pane and returns home. Otherwise the new pane must Load before
        /// it replaces the right panel's contents and installs its action menu and tool bar; the
        /// left panel is then redrawn and the pane launched.
        /// </summary>
        public bool SetModulePanel(IModuleResultPane pModuleResult)
            {
            bool resultFlag = false;

            if (_bLoaded)
                {
                if (_currentModuleResultPane == null || _currentModuleResultPane.Release())
                    {
                    if (pModuleResult == null)
                        {
                        _currentModuleResultPane = null;
                        // This goes back through SetModulePanel with a new home pane, which has no
                        // current pane left to release.
                        CallResetHome();
                        resultFlag = true;
                        }
                    else  if (pModuleResult.Load())
                        {
                        _currentModuleResultPane = pModuleResult;

                        _rightPanel.SuspendLayout();
                        // The old pane's control is removed only after the new pane has loaded, so
                        // a failing Load leaves the old one in place.
                        _rightPanel.Controls.Clear();
                        pModuleResult.ResultPane.Dock = DockStyle.Fill;
                        _rightPanel.Controls.Add(pModuleResult.ResultPane as System.Windows.Forms.Control);

                        SetConsoleMenu(pModuleResult.ActionMenu, ConsoleMenuType.Action);
                        SetConsoleToolBar(pModuleResult.ActionToolBar, ConsoleToolBarType.Action);

                        pModuleResult.ResultPane.Invalidate(true);
                        _rightPanel.ResumeLayout(true);
                        _rightPanel.Invalidate(true);
                        _rightPanel.Update();

                        this.RedrawLeftPanel();
                        // Launched last, after the pane is docked, drawn and its action bars
                        // installed.
                        pModuleResult.Launch();

                        resultFlag = true;
                        }
                    }
                }

            return resultFlag;
            }
        #endregion // methods for layout and module treatment

        #region Implements Modules.IConsole

        /// <summary>
        /// Remplace le menu de l'application par le menu fourni
        /// </summary>
        public void SetModuleMenu(IMenuEntry[] value)
            {
            // Calls from modules before the first visibility change are dropped; the same holds
            // for SetModuleToolBar.
            if (_bLoaded)
                {
                this.SetConsoleMenu(value, ConsoleMenuType.Module);
                }
            }

        /// <summary>
        /// Affichage d'un message dans la barre de statut de l'application
        /// </summary>
        public void SetStatusText(string value)
            {
            // Status bar text; unlike the menu and tool bar setters this is not gated by _bLoaded.
            _MainStatusBar.ShowText(value);
            }

        /// <summary>
        /// Affichage d'un message dans la barre de statut de l'application
        /// </summary>
        public void SetRuntimeStatusText(IAdxSolution solution, IAdxComponent runtime)
            {
            // The status bar shows the given solution and runtime.
            _MainStatusBar.ShowRuntime(solution,runtime);
            }

        /// <summary>
        /// Remplace la barre d'outils du module par la barre d'outils fournie
        /// </summary>
        public void SetModuleToolBar(IToolBarButton[] val)
            {
            if (_bLoaded)
                {
                this.SetConsoleToolBar(val, ConsoleToolBarType.Module);
                }
            }

        /// <summary>
        /// The pane to display messages
        /// </summary>
        public IConsoleAlert FastDialog
            {
            get
                {
                // The mini dialog built in the constructor, so this is never null after
                // construction.
                return _fastMiniDialog;
                }
            }

        /// <summary>
        /// Network activity monitor pane
        /// </summary>
        public IConsoleNetActivityMonitor NetMonitor
            {
            get
                {
                // Network activity is reported through the main status bar itself.
                return _MainStatusBar;
                }
            }

        /// <summary>
        /// Indicates is module result has been changed(save modification in actions)
        /// </summary>
        public bool HasBeenModified
            {
            get
                {
                // Forwards to the pane currently in the right panel.
                return _currentModuleResultPane.HasBeenModified;
                }
            }
        #endregion

        #region UI event handlers

        /// <summary>
        /// Saves the window size and splitter position and writes the settings. It runs before
        /// Frm_principal_Closing because it was subscribed first, so the saved size is what
        /// Frm_principal_Load reads on the next start.
        /// </summary>
        private void Frm_principal_FormClosing(object sender, FormClosingEventArgs e)
            {
            /// définir la taille de la fenêtre
            SettingsHelper.Instance.SolutionMainPanelSize = new Size(this.Size.Width, this.Size.Height);

            /// définir la position de Splitter
            SettingsHelper.Instance.SolutionMainSplitPosition = _Splitter.SplitPosition;

            /// save all
            SettingsHelper.Instance.SaveSettings();
            } 
        #endregion
        } 
    }
