/*
 * Base result pane for one Business Objects server, built from that server's XML document. The
 * full constructor gets the scope pane from the module's ModuleScopePane and the controller from
 * that scope pane, so the module must have set both first, as ModuleInit does. It then fills the
 * title from the XML and asks the controller to set menus and toolbar for ScreenType, which
 * subclasses may override. Release lets the user keep a modified pane instead of leaving it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;

using log4net;

using BeldeLix.Console.BusObj;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons.ResultPanes;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;


namespace BeldeLix.Console.BusObj.ResultPanes
{
    /// <summary>
    /// Result Pane for business objects servers
    /// </summary>
    public class BusObjPanelBase : ResultPanelBase
    {
		#region IDisposable Members

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are disposed only on an explicit Dispose; the base class is
            // disposed in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
		#endregion
        #region constructors

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Panel constructor
        /// </summary>
        public BusObjPanelBase()
        {
            // Builds only the designer layout, leaving the module, XML, scope pane and controller
            // unset.
            InitializeComponent();
        }
        public BusObjPanelBase(ModuleBusObj pmodBusObj, XmlDocument pxmlBusObj, Config pConfig):base((IModule)pmodBusObj,pConfig)
        {
            this._xmlBusObjServer = pxmlBusObj;
            this.ModuleBusObj = pmodBusObj;
            // Throws InvalidCastException if the module's scope pane is not a BusObjScopePane.
            _busobjScopePane = (BusObjScopePane)ModuleBusObj.ModuleScopePane;
            _busobjCtrl = _busobjScopePane.BusObjCtrl;

            #region graphic update

            InitializeComponent();
            // Layout is suspended so the icon and label updates are applied together at
            // ResumeLayout.
            this.SuspendLayout();
            // The icon resource must exist, because ToBitmap is called on the lookup result
            // without a null check.
            this.icoSol.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "bo32.ico", this._cfgConfig)).ToBitmap();
            // The title is the root's name attribute, the same value LoadBusObjs uses as the
            // server's key in the sorted list.
            this.labelRightTitle.Text = this._xmlBusObjServer.DocumentElement.Attributes["name"].InnerText;
            this.labelServerVersion.Text="";


            this.ResumeLayout();
            this.Invalidate(true);

            #endregion graphic update

            // Update toolbar and menubar
            _busobjCtrl.UpdateModuleMenuAndToolBar(this.ScreenType);

        }
        #endregion constructors

        #region events
        #endregion events

        #region ModuleBusObj
        public virtual ModuleBusObj ModuleBusObj { get; set; }
        #endregion ModuleBusObj

        #region screen specific
        /// <summary>
        /// Subclasses override this so the constructor and Release request the menu and toolbar
        /// state for their own screen.
        /// </summary>
        protected virtual BusObjScreenType ScreenType
        {
            get { return BusObjScreenType.BUSOBJ; }
        }

        #endregion screen specific
        #region internal variables

        /// <summary>All objects description XML</summary>
        protected XmlDocument _xmlBusObjServer;

        protected BusObjScopePane _busobjScopePane;
        protected BusObjCtrl _busobjCtrl;
        #endregion internal variables

        #region Designer variables

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion Designer variables
        #region IResultPane override
        /// <summary>
        /// Releases the pane, asking for confirmation when it has been modified
        /// </summary>
        public override bool Release()
        {
            if (log.IsInfoEnabled)
            {
                log.Info(MethodBase.GetCurrentMethod().Name);
            }

            // An unmodified pane is released without asking.
            if (this.HasBeenModified)
            {
                // Ask for confirmation
                DialogResult ret = MessageBox.Show(_txtHelper.GetText("msgConfirmAsk"), _txtHelper.GetText("titConfirmAsk"),
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Yes releases the pane and drops its changes; No reapplies this pane's menubar
                // and toolbar, then returns false so the pane stays open.
                if (ret == DialogResult.Yes)
                {
                    return true;
                }
                else
                {
                    // Reset menubar and toolbar
                    _busobjCtrl.UpdateModuleMenuAndToolBar(this.ScreenType);
                    return false; // go back
                }
            }
            return true;
        }
        #endregion IResultPane override
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
           }

        #endregion Component Designer generated code

    }
}
