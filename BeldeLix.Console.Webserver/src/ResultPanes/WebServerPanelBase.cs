/*
 * Base pane for web server screens. It keeps the server XML, the module, the scope pane and the
 * web controller that subclasses share. It fills the header icon, name and version from the XML,
 * then asks the controller to redraw the menus for the subclass's ScreenType. Release guards
 * against losing unsaved edits, and Load refreshes the version label before the base load runs.
 */
#region Usings ................................................................

using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using log4net;
using Microsoft.Win32;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.ModulesCommons.ResultPanes;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;

#endregion Usings

namespace BeldeLix.Console.Webserver.ResultPanes
{
  public class WebServerPanelBase : ResultPanelBase
  {
    #region Constructors

    public WebServerPanelBase()
    {
    }

    /// <summary>
    /// The XML root must carry a name attribute and a version child, and the module's scope pane
    /// must be a WebScopePane for the cast. ScreenType is virtual and read at the end of this
    /// constructor, so a subclass override runs before that subclass's own constructor body.
    /// </summary>
    public WebServerPanelBase(ModuleWebServer pmodWebServer, XmlDocument pxmlWebServer, Config pConfig)
      : base(pmodWebServer, pConfig)
    {
      _xmlWebServer = pxmlWebServer;
      _modWebServer = pmodWebServer;
      _webScopePane = (WebScopePane)_modWebServer.ModuleScopePane;
      _webCtrl = _webScopePane.WebCtrl;

      InitializeComponent();
      SuspendLayout();

      icoSol.Image = ((Icon)Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "web32.ico", _cfgConfig)).ToBitmap();
      labelRightTitle.Text = pxmlWebServer.DocumentElement.Attributes["name"].InnerText;
      labelServerVersion.Text = "";
      String strResult = null;
      strResult = _xmlWebServer.DocumentElement.SelectSingleNode("./version").InnerText;
      labelServerVersion.Text = strResult;

      ResumeLayout();
      Invalidate(true);
      //
      // A appeler pour redessiner les menus
      //
      _webCtrl.UpdateModuleMenuAndToolBar(this.ScreenType);
    }

    #endregion Constructors

    #region Variables

    /// <summary>
    /// Server description XML. Subclasses cache request replies such as getconfig and getx3world as
    /// children of its root.
    /// </summary>
    protected XmlDocument _xmlWebServer;

    protected ModuleWebServer _modWebServer;
    protected WebScopePane _webScopePane;
    protected WebCtrl _webCtrl;
    private static readonly log4net.ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion Variables

    #region Properties

    public virtual ModuleWebServer ModuleWebServer
    {
      get { return _modWebServer; }
      set { _modWebServer = value; }
    }

    protected virtual WebServerScreenType ScreenType
    {
      get { return WebServerScreenType.WEBSERVER; }
    }

    private System.ComponentModel.Container components = null;
    private ContextMenuStrip contextMenuStrip;

    protected ContextMenuStrip ContextualMenuStrip
    {
      get { return contextMenuStrip; }
    }

    #endregion Properties

    #region Methods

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

    private void InitializeComponent()
    {
      this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.icoSol)).BeginInit();
      this.SuspendLayout();
      // 
      // contextMenuStrip
      // 
      this.contextMenuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
      this.contextMenuStrip.Name = "contextMenuStrip1";
      this.contextMenuStrip.Size = new System.Drawing.Size(241, 37);
      this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
      // 
      // WebServerPanelBase
      // 
      this.Name = "WebServerPanelBase";
      this.Controls.SetChildIndex(this.panel1, 0);
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.icoSol)).EndInit();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Returns true, allowing the pane to be left, when nothing was modified or the user confirms.
    /// On No the menus are redrawn for this screen and false keeps the pane open.
    /// </summary>
    public override Boolean Release()
    {
      if (base.HasBeenModified)
      {
        if (MessageBox.Show(_txtHelper.GetText("msgConfirmAsk"), _txtHelper.GetText("titConfirmAsk"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
          return true;
        }
        else
        {
          _webCtrl.UpdateModuleMenuAndToolBar(this.ScreenType);
          return false;
        }
      }
      else
        return true;
    }

    /// <summary>
    /// The version is read again because the XML may have been reloaded since the constructor ran.
    /// </summary>
    public override Boolean Load()
    {
      String strVersion = _xmlWebServer.DocumentElement.SelectSingleNode("./version").InnerText;
      labelServerVersion.Text = strVersion;

      return base.Load();
    }

    #endregion Methods
    /// <summary>
    /// Empty hook that subclasses can override to fill the context menu before it opens.
    /// </summary>
    protected virtual void contextMenuStrip_Opening(object sender, CancelEventArgs e)
    {

    }
  }
}
