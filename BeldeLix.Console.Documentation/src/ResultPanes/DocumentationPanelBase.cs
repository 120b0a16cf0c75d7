/*
 * Base result panel that shows one documentation entry, titled with the name attribute of its root
 * element. It must be built after the module's ModuleInit, because it reads the scope pane from
 * the module and the control from that pane. It updates the module's menu and toolbar for its
 * screen type when built, and again when a close with pending changes is refused. Derived panels
 * override ScreenType to get a different menu state.
 */
namespace BeldeLix.Console.Documentation.ResultPanes
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;
    using System.Reflection;

    using log4net;

    using BeldeLix.Console.Modules;
    using BeldeLix.Console.Resources;
    using BeldeLix.Console.Resources.Configuration;
    using BeldeLix.Console.ModulesCommons.ResultPanes;

    /// <summary>
    /// Module default result pane
    /// </summary>
    public class DocumentationPanelBase : ResultPanelBase
    {
        /// <summary>
        /// The log.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Variables

        /// <summary>
        /// Documentation module
        /// </summary>
        public virtual ModuleDocumentation ModuleDocumentation { get; set; }

        /// <summary>
        /// _xml document
        /// </summary>
        protected XmlDocument _xmlDocServer;

        /// <summary>
        /// _documentation scope pane
        /// </summary>
        protected DocumentationScopePane _documentationScopePane;

        /// <summary>
        /// _documentation ctrl
        /// </summary>
        protected DocumentationCtrl _documentationCtrl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        /// <summary>
        /// Screen type
        /// </summary>
        protected virtual DocumentationScreenType ScreenType
        {
            get
            {
                // The default screen type; derived panels override the property.
                return DocumentationScreenType.DOCUMENTATION;
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Constructor
        /// </summary>
        public DocumentationPanelBase()
        {
            // Parameterless form used by the designer; no module, document or control is set.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DocumentationPanelBase(ModuleDocumentation pmodDocumentation, XmlDocument pxmlDocumentation, Config pConfig)
            : base(pmodDocumentation, pConfig)
        {
            this._xmlDocServer = pxmlDocumentation;

            this.ModuleDocumentation = pmodDocumentation;
            // A null scope pane here would make reading DocumentationCtrl on the next line throw,
            // so the module must already be initialized.
            this._documentationScopePane = (DocumentationScopePane)ModuleDocumentation.ModuleScopePane;
            this._documentationCtrl = _documentationScopePane.DocumentationCtrl;

            //
            // For Windows Forms designer
            //
            InitializeComponent();
            // Layout is suspended while the icon and labels are set, then resumed once.
            this.SuspendLayout();

            this.icoSol.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "docsrv32.ico", _cfgConfig)).ToBitmap();

            // The title is the same name attribute the module uses as the entry's list key.
            this.labelRightTitle.Text = this._xmlDocServer.DocumentElement.Attributes["name"].InnerText;
            this.labelServerVersion.Text = "";

            this.ResumeLayout();
            this.Invalidate(true);

            // ScreenType is virtual, so a derived panel's override is used here even though the
            // derived constructor body has not run yet.
            this._documentationCtrl.UpdateModuleMenuAndToolBar(this.ScreenType);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only on an explicit dispose.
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
        /// Specifies whether the module can be closed.
        /// </summary>
        /// <returns>True if OK to be closed, false otherwise.</returns>
        public override bool Release()
        {
            log.Debug(MethodBase.GetCurrentMethod().Name);
            // Without pending changes, closing is allowed with no prompt.
            if (this.HasBeenModified)
            {
                if (MessageBox.Show(_txtHelper.GetText("msgConfirmAsk"),
                    _txtHelper.GetText("titConfirmAsk"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    return true;
                else
                {
                    // When the user refuses, the panel stays open and its menu and toolbar state
                    // is restored for this screen type.
                    this._documentationCtrl.UpdateModuleMenuAndToolBar(this.ScreenType);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Designer variable
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion
    }
}
