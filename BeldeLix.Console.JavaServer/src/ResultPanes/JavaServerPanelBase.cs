/*
 * Base panel for the Java server screens that holds their shared state: the component XML
 * document, the scope pane and the controller taken from the module. The constructor reads the
 * root "name" attribute and the "version" node to fill the header, then asks the controller to
 * show the menu and toolbar for the current ScreenType. Release asks for confirmation when
 * HasBeenModified is set, and Load refreshes the version label before deferring to the base class.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

using log4net;
using log4net.Filter;
using log4net.Core;
using log4net.Appender;


using BeldeLix;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.ModulesCommons.ResultPanes;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.JavaServer.ResultPanes
{
    // ------------------------------------------------------------------------------------
    public class JavaServerPanelBase : ResultPanelBase
    {

        
        #region Fields
        /// <summary>
        /// Derived panels read this document and also change it, by adding and removing cached
        /// reply nodes such as "getconfig" and "getx3world".
        /// </summary>
        protected XmlDocument _xmlJavaServer;
        protected JavaServerScopePane _javaserverScopePane;
        protected JavaBridgeServerCtrl _javaserverCtrl;
        private System.ComponentModel.Container components;

        #endregion

        /// <summary>
        ///  Constructeur vide
        /// </summary>
        public JavaServerPanelBase()
        {//--------------------------------------------------------------------------------------
        }//--------------------------------------------------------------------------------------

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="pmodJavaServer"></param>
        /// <param name="pxmlJavaServer"></param>
        /// <param name="pConfig"></param>
        public JavaServerPanelBase(ModuleJavaServer pmodJavaServer, XmlDocument pxmlJavaServer, Config pConfig)
            : base(pmodJavaServer,pConfig)
        {//--------------------------------------------------------------------------------------
            this._traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": " + "[pmodJavaServer=\"" + pmodJavaServer + "\",pxmlJavaServer=\"" + pxmlJavaServer +"\",pConfig=\"" + pConfig + "\"]");
            this._xmlJavaServer = pxmlJavaServer;
            this.ModuleJavaServer = pmodJavaServer;
            // The module's scope pane must be a JavaServerScopePane, otherwise this cast throws
            // InvalidCastException; the controller is then taken from that pane.
            this._javaserverScopePane = (JavaServerScopePane)this.ModuleJavaServer.ModuleScopePane;
            this._javaserverCtrl = this._javaserverScopePane.JavaServerCtrl;

            InitializeComponent();
            this.SuspendLayout();

            // Icon Solution
            this.icoSol.Image = (Bitmap)((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "serverjava32.ico", this._cfgConfig)).ToBitmap();
            // The root element must carry a "name" attribute, otherwise reading InnerText throws a
            // NullReferenceException.
            this.labelRightTitle.Text = pxmlJavaServer.DocumentElement.Attributes["name"].InnerText;
            this.labelServerVersion.Text = "";
            String buildnumber = null;
            
            // The document must contain a "version" child under its root, because its text is read
            // without a null check here and again in Load.
            buildnumber = _xmlJavaServer.DocumentElement.SelectSingleNode("./version").InnerText;
            this.labelServerVersion.Text = buildnumber;

            this.ResumeLayout();
            this.Invalidate(true);

            // ScreenType is virtual, so this call uses a derived class's override before that
            // class's constructor body has run; overrides must not depend on fields the derived
            // constructor sets.
            this._javaserverCtrl.UpdateModuleMenuAndToolBar(this.ScreenType);
        }//--------------------------------------------------------------------------------------

        #region Dispose(bool disposing)
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {//--------------------------------------------------------------------------------------
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }//--------------------------------------------------------------------------------------
        #endregion

        #region InitializeComponent()
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion


        /// <summary>
        /// Réference le module (utilisé principalement pour les messages de log
        /// </summary>
        public virtual ModuleJavaServer ModuleJavaServer
        {//--------------------------------------------------------------------------------------
            get;
            set;
        }//--------------------------------------------------------------------------------------

        /// <summary>
        /// Type d'écran affiché
        /// </summary>
        protected virtual JavaServerScreenType ScreenType
        {
            get { return JavaServerScreenType.JAVASERVER; }
        }

        #region Release() : Arret du formulaire principal
        /// <summary>
        /// Returns true to let the screen be left. With pending edits, Yes discards them and
        /// returns true, while No returns false and redisplays this screen's menus and toolbar.
        /// </summary>
        public override bool Release()
        {//--------------------------------------------------------------------------------------

            this._traceHelper.Debug(MethodBase.GetCurrentMethod().Name);

            if (this.HasBeenModified)
            {
                if (MessageBox.Show(this._txtHelper.GetText("msgConfirmAsk"), _txtHelper.GetText("titConfirmAsk"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    return true;
                else
                {
                    // ReAfficher les menus
                    this._javaserverCtrl.UpdateModuleMenuAndToolBar(this.ScreenType);

                    return false;
                }
            }
            else
                return true;
        }
        #endregion Release() : Arret du formulaire principal

        /// <summary>
        /// The version label is read again from the shared document, so a Load that follows a
        /// reload of that document shows the current build number.
        /// </summary>
        public override bool Load()
        {//--------------------------------------------------------------------------------------

            this._traceHelper.Debug(MethodBase.GetCurrentMethod().Name);

            String buildnumber = _xmlJavaServer.DocumentElement.SelectSingleNode("./version").InnerText;
            this.labelServerVersion.Text = buildnumber;
            return base.Load();
        }
    }
}
