/*
 * A Windows Forms user control that gives console result panes a shared header-and-content frame
 * and default behaviour for IModuleResultPane. The parameterless constructor only builds the
 * controls. The module constructor then stores the config, text and trace helpers, applies the
 * theme colour and a placeholder icon, and calls the menu and toolbar hooks last; ActionMenu and
 * ActionToolBar return what those hooks produce. A refresh runs from Refresh_ButtonClick through
 * RefreshSolution to Load and then Launch, while disabled functions show a message whose texts
 * come from the text helper.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;

using log4net;

namespace BeldeLix.Console.ModulesCommons.ResultPanes
{
    /// <summary>
    /// Shared frame for result panes: a header with icon and titles, panelMain for the content, and
    /// the action menu and toolbar that the console reads through IModuleResultPane.
    /// </summary>
    public class ResultPanelBase : UserControl, IModuleResultPane
    {
        /// <summary>
        /// Set only by the module constructor, so it stays null when a pane is built with the
        /// parameterless constructor alone.
        /// </summary>
        protected Config _cfgConfig;
        /// <summary>
        /// DisabledFonctionMessage reads its texts from this helper, so that path needs the module
        /// constructor to have run.
        /// </summary>
        protected IText _txtHelper;
        protected ITrace _traceHelper;

        /// <summary>
        /// Left null by the base class; an override of ConstructActionMenu is expected to fill it,
        /// and ActionMenu returns it as is.
        /// </summary>
        protected IMenuEntry[] _actionMenu;
        /// <summary>
        /// Left null by the base class; ContructActionToolBar overrides fill it for the
        /// ActionToolBar property.
        /// </summary>
        protected IToolBarButton[] _actionToolBar;

        protected IModule _module;
        protected IModuleScopePane _scopePane;

        /// <summary>
        /// Named after ResultPanelBase, because DeclaringType is taken here, so subclasses log
        /// under the base class name.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected Panel panel1;
        protected PictureBox icoSol;
        protected Label labelRightTitle;
        protected Label labelServerVersion;
        protected System.Windows.Forms.Panel panelMain;
        protected Label labelMainTitle;

        private System.ComponentModel.Container components = null;

        protected Label labelInformation;

        #region Construction et release
        public ResultPanelBase() : base()
        {
            // The module constructor chains here through this(), so every control exists before it
            // sets colours and texts.
            InitializeComponent();
        }

        /// <summary>
        /// The menu and toolbar hooks are virtual and are called at the end, before any subclass
        /// constructor body has run, so overrides there see subclass fields still unset.
        /// </summary>
        public ResultPanelBase(IModule pmodule, Config pConfig): this()
        {
            _cfgConfig = pConfig;
            _txtHelper = ResourceHelper.GetText(_cfgConfig);
            _traceHelper = pConfig.MODULETRACE;

            _module = pmodule;
            // pmodule must not be null, because its scope pane is read here.
            _scopePane = _module.ModuleScopePane;

            // Suspending layout lets the dock and colour changes below cost a single layout pass
            // at ResumeLayout.
            this.SuspendLayout();
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BackColor = ConfigCST.ThemeBGColor;

            this.panel1.BackColor = ConfigCST.ThemeBGColor;
            // The generic icon is a placeholder until a subclass sets a specific one.
            this.icoSol.Image = ((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "unknow32.ico", _cfgConfig)).ToBitmap();
            // The designer texts "labelModuleName" and "labelVersion" are cleared so they never
            // show until a subclass sets real titles.
            this.labelRightTitle.Text = "";
            labelServerVersion.Text = "";

            this.ResumeLayout();
            // Passing true also repaints child controls, so panel1 shows its new background.
            this.Invalidate(true);

            // The hooks run after the helpers and module are stored, so overrides can use
            // _txtHelper, _cfgConfig and _module.
            ConstructActionMenu();
            ContructActionToolBar();
        }
        #endregion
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
        /// Creates the controls only; the theme colour and texts are applied later by the
        /// constructor that takes a module.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.labelInformation = new Label();
            this.labelMainTitle = new Label();
            this.panelMain = new Panel();
            this.labelServerVersion = new Label();
            this.labelRightTitle = new Label();
            this.icoSol = new PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icoSol)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(57)))), ((int)(((byte)(70)))));
            this.panel1.Controls.Add(this.labelMainTitle);
            this.panel1.Controls.Add(this.labelInformation);
            this.panel1.Controls.Add(this.panelMain);
            this.panel1.Controls.Add(this.labelServerVersion);
            this.panel1.Controls.Add(this.labelRightTitle);
            this.panel1.Controls.Add(this.icoSol);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(700, 500);
            this.panel1.TabIndex = 0;
            // 
            // labelInformation
            // 
            this.labelInformation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInformation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInformation.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.labelInformation.Location = new System.Drawing.Point(400, 30);
            this.labelInformation.Name = "labelInformation";
            this.labelInformation.Size = new System.Drawing.Size(110, 18);
            this.labelInformation.TabIndex = 5;
            this.labelInformation.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // labelMainTitle
            // 
            this.labelMainTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelMainTitle.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMainTitle.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.labelMainTitle.Location = new System.Drawing.Point(54, 15);
            this.labelMainTitle.Name = "labelMainTitle";
            this.labelMainTitle.Size = new System.Drawing.Size(406, 32);
            this.labelMainTitle.TabIndex = 4;
            this.labelMainTitle.Text = "main label";
            // 
            // panelMain
            // 
            this.panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMain.BackColor = System.Drawing.SystemColors.Control;
            this.panelMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelMain.Location = new System.Drawing.Point(8, 56);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new System.Windows.Forms.Padding(3);
            this.panelMain.Size = new System.Drawing.Size(684, 436);
            this.panelMain.TabIndex = 3;
            // 
            // labelServerVersion
            // 
            this.labelServerVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelServerVersion.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelServerVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelServerVersion.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.labelServerVersion.Location = new System.Drawing.Point(424, 32);
            this.labelServerVersion.Name = "labelServerVersion";
            this.labelServerVersion.Size = new System.Drawing.Size(260, 16);
            this.labelServerVersion.TabIndex = 2;
            this.labelServerVersion.Text = "labelVersion";
            this.labelServerVersion.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // labelRightTitle
            // 
            this.labelRightTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRightTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelRightTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRightTitle.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.labelRightTitle.Location = new System.Drawing.Point(334, 16);
            this.labelRightTitle.Name = "labelRightTitle";
            this.labelRightTitle.Size = new System.Drawing.Size(350, 16);
            this.labelRightTitle.TabIndex = 1;
            this.labelRightTitle.Text = "labelModuleName";
            this.labelRightTitle.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // icoSol
            // 
            this.icoSol.BackColor = System.Drawing.Color.Transparent;
            this.icoSol.Location = new System.Drawing.Point(16, 16);
            this.icoSol.Name = "icoSol";
            this.icoSol.Size = new System.Drawing.Size(32, 32);
            this.icoSol.TabIndex = 0;
            this.icoSol.TabStop = false;
            // 
            // ResultPanelBase
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ResultPanelBase";
            this.Size = new System.Drawing.Size(700, 500);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.icoSol)).EndInit();
            this.ResumeLayout(false);

        }
        #region IModuleResultPane Membres

        public virtual IModule Module
        {
            get
            {
                return _module;
            }
            set
            {
                _module = value;
            }
        }

        public virtual IToolBarButton[] ActionToolBar
        {
            get
            {
                return _actionToolBar;
            }
        }

        /// <summary>
        /// The base version only logs. RefreshSolution calls Load and then Launch, so subclasses
        /// put their display work in Launch.
        /// </summary>
        public virtual void Launch()
        {
            log.Debug(MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// The base version has nothing to load and always reports success.
        /// </summary>
        public virtual bool Load()
        {
            return true;
        }

        /// <summary>
        /// Returning true allows the pane to be closed.
        /// </summary>
        public virtual bool Release()
        {
            return true;
        }

        public virtual Control ResultPane
        {
            get
            {
                // The pane hands itself to the console as the control to host.
                return this;
            }
        }

        public virtual IMenuEntry[] ActionMenu
        {
            get
            {
                return _actionMenu;
            }
        }

        /// <summary>
        /// Only subclasses can set it; Release and refresh use it to decide whether to ask for
        /// confirmation.
        /// </summary>
        public bool HasBeenModified { get; protected set; }

        #endregion

        #region méthodes protégées communes
        protected virtual void ConstructActionMenu()
        {

        }
        protected virtual void ContructActionToolBar()
        {

        }
        protected virtual void RefreshSolution()
        {
            // Load's result is not checked, so Launch runs whether Load returns true or false.
            Load();
            Launch();
        }

        /// <summary>
        /// Has the standard EventHandler signature, so it can be attached to a refresh button or
        /// menu entry.
        /// </summary>
        protected virtual void Refresh_ButtonClick(object sender, System.EventArgs e)
        {
            RefreshSolution();
        }
        /// <summary>
        /// Event handler that can be attached to menu entries or buttons for functions that are
        /// turned off, so clicking them shows a message.
        /// </summary>
        protected virtual void Disabled_Fonction(object sender, System.EventArgs e)
        {
            DisabledFonctionMessage();
        }

        protected virtual void DisabledFonctionMessage()
        {
            // Logs the method name followed by the disabled-function text at Info level.
            log.Info(MethodInfo.GetCurrentMethod().Name + " " + _txtHelper.GetText("msgFonctionDisabled"));
            // The box is modal and blocks until the user presses OK.
            System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("msgFonctionDisabled")
                , _txtHelper.GetText("titFonctionDisabled")
                , System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        #endregion
    }
}
