/*
 * Shows and edits the settings of one web server component in a console result pane. Launch asks
 * the web controller for a parameter dictionary built from the server XML and loads it into the
 * embedded parameter editor. Edits raise ValueChanged, where parameters mapped to the encryptor
 * are re-encrypted using the remote user and host names. The configure and unconfigure actions are
 * wired to both the action menu and the toolbar. Each one confirms with the user, resolves the
 * server named in the module XML, tests the remote connection, runs a WebConfigurator in a
 * progress dialog, drops the cached getconfig node and reloads the pane. A separate handler writes
 * a batch file and an XML request into a chosen folder.
 */
#region Usings ................................................................

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using log4net;
using Microsoft.Win32;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;

#endregion Usings

namespace BeldeLix.Console.Webserver.ResultPanes
{
  public class WebServerPanel : WebServerPanelBase
  {
    #region Constants

    /// <summary>
    /// Value of a dictionary param's consolemapping element that marks the parameter as a password
    /// to be re-encrypted for the remote host in AdxComposant_ValueChanged.
    /// </summary>
    public static readonly String CST_MAPPING_ENCRYPTOR = "encryptor";
    private static readonly log4net.ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion Constants

    #region Variables

    private AdxComposant adxComposant1;
    /// <summary>
    /// Parameter dictionary returned by the controller in Launch. AdxComposant_ValueChanged looks
    /// parameters up in it by id, so it must be loaded before any edit event arrives.
    /// </summary>
    protected XmlDocument _xmlDictionnary;

    #endregion Variables

    #region Constructors

    public WebServerPanel(ModuleWebServer pmodWebServer, XmlDocument pxmlWebServer, Config pConfig)
      : base(pmodWebServer, pxmlWebServer, pConfig)
    {
      InitializeComponent();
      // The editor gets each parameter's data type from the web controller through this delegate.
      // Init therefore runs after InitializeComponent has created the control and before Launch
      // loads any data.
      this.adxComposant1.Init(new AdxComposant.GetDatatypeDelegate(this._webCtrl.GetDatatypeForParam), _cfgConfig);
      // Subscribed after Init, so only changes made once the editor is set up reach the handler.
      adxComposant1.ValueChanged += new PropertyChangedEventHandler(AdxComposant_ValueChanged);
      labelMainTitle.Text = _txtHelper.GetText("tbcConfig");
    }

    #endregion Constructors

    #region Methods

    #region Menus

    private void InitializeComponent()
    {
      this.adxComposant1 = new BeldeLix.Console.CommonControls.AdxComposant();
      this.panel1.SuspendLayout();
      this.panelMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelMain
      // 
      this.panelMain.Controls.Add(this.adxComposant1);
      this.adxComposant1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.adxComposant1.Location = new System.Drawing.Point(0, 0);
      this.adxComposant1.Name = "adxComposant1";
      this.adxComposant1.Size = new System.Drawing.Size(584, 436);
      this.adxComposant1.TabIndex = 0;
      this.adxComposant1.Title = "label1";
      // 
      // WebServerPanel
      // 
      this.Name = "WebServerPanel";
      this.panel1.ResumeLayout(false);
      this.panelMain.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    protected override void ConstructActionMenu()
    {
      var btnConfig = new CMenuEntry(_txtHelper.GetText("btnConf"), (Icon)Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "webconfig16.ico", _cfgConfig));
      btnConfig.Clicked += new EventHandler(Configure_ButtonClick);

      var btnUnconfig = new CMenuEntry(_txtHelper.GetText("btnDeconf"), (Icon)Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "webdeconfig16.ico", _cfgConfig));
      btnUnconfig.Clicked += new EventHandler(Unconfigure_ButtonClick);

      var cmSep1 = new CMenuEntry();
      cmSep1.Separator = true;

      var btnHelp = new CMenuEntry(_txtHelper.GetText("btnHelp"), (Icon)Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), new EventHandler(HelpWeb));
      var btnRefreshPoolPrintersFromWeb = new CMenuEntry(_txtHelper.GetText("btnRefresh"), (Icon)Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), new EventHandler(Refresh_ButtonClick));
      var gpbBatch = new CMenuEntry(_txtHelper.GetText("lblCopyCommandForBatchScript") + " to Configure WebServer", new EventHandler(ConfigForBatchJavaWebServer_Click));
      // The array order is the order the entries appear in: configure, unconfigure, a separator,
      // refresh, help.
      _actionMenu = new CMenuEntry[] { btnConfig, btnUnconfig, cmSep1, btnRefreshPoolPrintersFromWeb, btnHelp };
    }

    protected override void ContructActionToolBar()
    {
      #region Configure Web Server
      var btnConfigureWebServer = new CToolBarButton((Icon)Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "webconfig16.ico", _cfgConfig));
      btnConfigureWebServer.ToolTipText = _txtHelper.GetText("tipConfigWeb");
      btnConfigureWebServer.Text = _txtHelper.GetText("btnConfigWeb");
      btnConfigureWebServer.Clicked += new EventHandler(Configure_ButtonClick);
      #endregion

      #region Unconfigure Web Server
      var btnUnconfigureWebServer = new CToolBarButton((Icon)Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "webdeconfig16.ico", _cfgConfig));
      btnUnconfigureWebServer.ToolTipText = _txtHelper.GetText("tipDeconfWeb");
      btnUnconfigureWebServer.Text = _txtHelper.GetText("btnDeconfWeb");
      btnUnconfigureWebServer.Clicked += new EventHandler(Unconfigure_ButtonClick);
      #endregion

      #region Separator 1
      var tbtSep1 = new CToolBarButton();
      tbtSep1.Separator = true;
      #endregion

      #region Refresh WebServer screen
      var btnRefreshWebServerScreen = new CToolBarButton((Icon)Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), new EventHandler(Refresh_ButtonClick));
      btnRefreshWebServerScreen.Text = _txtHelper.GetText("btnRefresh");
      btnRefreshWebServerScreen.ToolTipText = _txtHelper.GetText("tipRefreshScreen");
      #endregion

      #region Help Web server screen
      var btnHelpOnWeb = new CToolBarButton((Icon)Resources.ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), new EventHandler(HelpWeb));
      btnHelpOnWeb.Text = _txtHelper.GetText("btnHelp");
      btnHelpOnWeb.ToolTipText = _txtHelper.GetText("tipHelp");
      #endregion
      var btnConfigForBatchJavaWebServer = new CToolBarButton((Icon)null, new EventHandler(ConfigForBatchJavaWebServer_Click));
      btnConfigForBatchJavaWebServer.Text = _txtHelper.GetText("lblCopyCommandForBatchScript") + " to publish JavaWebServer"; // Copy entire command into file for batch
      // Same five actions and order as the action menu, so menu and toolbar call the same
      // handlers.
      _actionToolBar = new CToolBarButton[] { btnConfigureWebServer, btnUnconfigureWebServer, tbtSep1, btnRefreshWebServerScreen, btnHelpOnWeb };
    }

    /// <summary>
    /// The base passes this value to UpdateModuleMenuAndToolBar to decide which menus and toolbar
    /// to draw.
    /// </summary>
    protected override WebServerScreenType ScreenType
    {
      get { return WebServerScreenType.WEBSERVER; }
    }

    #endregion Menus

    #region virtual

    /// <summary>
    /// Puts a status text and an info alert up while the dictionary is fetched, then fills the
    /// editor from the reply's /x3webadmin/reply/data node. A failure is reported in a message box
    /// instead of being thrown. The finally block clears the alert and the status line whatever the
    /// outcome.
    /// </summary>
    public override void Launch()
    {
      _webScopePane.Console.SetStatusText(_txtHelper.GetText("msgWebDict"));
      _webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgWebDict"));
      try
      {
        _xmlDictionnary = _webCtrl.GetXmlValueFromComponent(_xmlWebServer);
        adxComposant1.LoadComponentFromXml(_xmlDictionnary, "/x3webadmin/reply/data");
      }
      catch (Exception ex)
      {
        _webScopePane.Console.FastDialog.CloseAlert();
        MessageBox.Show(_txtHelper.GetText("errLoadWebServer") + Config.LocalPlatformBr + ex.Message, _txtHelper.GetText("msgLoadWebServer"), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        _webScopePane.Console.FastDialog.CloseAlert();
        _webScopePane.Console.SetStatusText("");
      }
    }

    #endregion virtual

    #region generate files

    /// <summary>
    /// Nothing is written when the directory picker returns a null or empty path.
    /// </summary>
    private void ConfigForBatchJavaWebServer_Click(object sender, EventArgs e)
    {
      String destinationDir = UIHelper.SelectDestinationDirectory();
      if (!string.IsNullOrEmpty(destinationDir))
        GenerateConfigFiles(destinationDir, _xmlWebServer);
    }

    /// <summary>
    /// Génération des fichiers en fonction de ses paramètres
    /// </summary>
    protected void GenerateConfigFiles(string destinationDir, XmlDocument xmlJavaWebServer)
    {
      // The remote client passed to the helpers is built for the server whose name
      // ConfigReadWriteHelper reads from the same XML. The files are produced for the setconfig
      // request with the bat action config.
      GenerateXmlFiles(destinationDir, xmlJavaWebServer, "config", "setconfig", ClientBuilder.NewSadfsq(ServerProvider.GetServer(ConfigReadWriteHelper.GetServerName(xmlJavaWebServer),_cfgConfig),_cfgConfig));
    }

    /// <summary>
    /// Both file names come from requestIdXml; for example, setconfig gives
    /// x3setconfigJavaWebServer.bat and x3setconfigJavaWebServer.xml inside destinationDir. Nothing
    /// is written if either file already exists and the user declines to overwrite it.
    /// </summary>
    private static void GenerateXmlFiles(string destinationDir, XmlDocument xmlJavaWebServer, string batAction, string requestIdXml, ISadFsq sadfsq)
    {
      string batfile = "x3" + requestIdXml + "JavaWebServer.bat";
      string xmlfile = "x3" + requestIdXml + "JavaWebServer.xml";
      string batfilepath = Path.Combine(destinationDir, batfile);
      string xmlfilepath = Path.Combine(destinationDir, xmlfile);

      if (ConfirmOK(batfilepath, xmlfilepath))
      {
        // The getrepository child holds an x3webadmin document as inner XML. It is parsed into its
        // own document so the helper can read the web admin settings from it.
        XmlNode node = xmlJavaWebServer.DocumentElement.SelectSingleNode("./getrepository");
        XmlDocument x3webadmin = new XmlDocument();
        x3webadmin.LoadXml(node.InnerXml);

        var x3Xml = ConfigReadWriteHelper.ReadWebAdminXml(x3webadmin);
        // The batch file is built first and refers to the XML file by name; the XML config is then
        // saved beside it in the same folder.
        ConfigReadWriteHelper.BuildAndSaveBat("LauncherWeb.exe", destinationDir, batfile, xmlfile, batAction, null, xmlJavaWebServer, x3Xml, sadfsq);
        ConfigReadWriteHelper.BuildAndSaveXmlConfig(destinationDir, xmlfile, requestIdXml, x3Xml);
      }
    }

    /// <summary>
    /// Returns true when neither file exists, or when at least one exists and the user answers Yes;
    /// a No answer gives false.
    /// </summary>
    private static bool ConfirmOK(string batfilepath, string xmlfilepath)
    {
      bool result = true;

      if (File.Exists(batfilepath) || File.Exists(xmlfilepath))
      {
        if (MessageBox.Show("Files " + batfilepath + " or/and " + xmlfilepath + " already exist. Do you want to overwrite them ?", batfilepath, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
          result = false;
      }
      return result;
    }
    #endregion generate files

    #region Configuration

    /// <summary>
    /// Asks for confirmation, then sends the editor's current values as a setconfig request.
    /// Afterwards the pane is reloaded so it shows what the server now reports.
    /// </summary>
    protected void Configure_ButtonClick(object sender, EventArgs e)
    {
      if (log.IsInfoEnabled) log.Info(MethodBase.GetCurrentMethod().Name);

      if (MessageBox.Show(_txtHelper.GetText("msgConfirmConfig"), _txtHelper.GetText("titConfirmAsk"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        var oSrvWeb = ServerProvider.GetServer(_xmlWebServer.DocumentElement.SelectSingleNode("./module/component.web.servername").InnerText, _cfgConfig);
        // A host name containing an underscore is refused before any request is built; for
        // example, web_srv1 stops here with an error box.
        if (oSrvWeb.GetHostName().IndexOf("_") != -1)
        {
          MessageBox.Show(_txtHelper.GetText("errWebserverName"), _txtHelper.GetText("lblWebSrvOn") + " " + oSrvWeb.GetHostName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }

        XmlDocument requestXml = new XmlDocument();
        // The request is filled with one child element of data per editor parameter. Each element
        // is named after the parameter and holds the edited value as text.
        requestXml.LoadXml(@"<x3webadmin><request id=""setconfig""><data/></request></x3webadmin>");
        XmlNode dataParam = requestXml.SelectSingleNode(@"/x3webadmin/request/data");
        foreach (string paramName in adxComposant1.GetParamsName())
        {
          // installstatus is left out of the request, so configuring never sends the install
          // status back to the server.
          if (paramName != "component.web.installstatus")
          {
            XmlNode paramXml = requestXml.CreateElement(paramName);
            paramXml.InnerText = adxComposant1.GetValue(paramName);
            dataParam.AppendChild(paramXml);
          }
        }

        // Both the server load and the connection test must succeed. Otherwise the method ends
        // here, and the only message comes from the connection test.
        if (_webCtrl.LoadServer(oSrvWeb, _cfgConfig))
        {
          ISadFsq sadClient = null;
          if (TestSadfsqConnection(oSrvWeb, ref sadClient))
          {
            // The progress form runs the WebConfigurator with the setconfig request and blocks
            // until it is closed.
            AdxFrmProgress frm = new AdxFrmProgress(new Webserver.Configurators.WebConfigurator(_xmlWebServer, "setconfig", requestXml, null, _webCtrl, _cfgConfig), _cfgConfig);
            frm.ShowDialog();
            // The progress trace is written only when this panel has its own trace helper rather
            // than the global one.
            if (this._traceHelper != Config.GLOBALTRACE) this._traceHelper.Info("------------------------------------------------------------------\r\n" + frm.StrTrace);
            // la reponse contient toute la conf, c'est plus simple de relire le xml
            if (this._xmlWebServer.DocumentElement.SelectSingleNode("./getconfig") != null) this._xmlWebServer.DocumentElement.RemoveChild(this._xmlWebServer.DocumentElement.SelectSingleNode("./getconfig"));
            // The cached getconfig node was removed just before, so this reload cannot reuse the
            // previous configuration reply.
            this._webScopePane.LoadWebServer(this._xmlWebServer);

            // Refresh reloads the server again and then runs Load and Launch, so the editor shows
            // the values the server now holds.
            this.Refresh_ButtonClick(null, null);
          }
        }
      }
    }

    /// <summary>
    /// Opens a new remote client for srvWeb and returns it through sadClient even when the connect
    /// reply is not AdxServer.CST_RESPONSE_OK. In that case the status bar and a message box show
    /// the reply, and false is returned.
    /// </summary>
    private Boolean TestSadfsqConnection(IServer srvWeb, ref ISadFsq sadClient)
    {
      ISadFsq client = ClientBuilder.NewSadfsq(srvWeb, _cfgConfig);
      string strResponse = client.Connect();

      bool isOk = true;
      if (strResponse != AdxServer.CST_RESPONSE_OK)
      {
        isOk = false;
        _webScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
        MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + strResponse, _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      sadClient = client;
      return isOk;
    }

    /// <summary>
    /// Returns whether unconfiguring must be refused because the server still publishes something.
    /// It uses the getx3world reply, cached in the XML or requested and then cached, and any listed
    /// solution keeps the result true. With no solution it checks the poolgetdef reply: zero
    /// admreply entries gives false, and anything else gives true. Server load, connection or
    /// request failures also leave true, so they block unconfiguring.
    /// </summary>
    protected Boolean WebStillpublish()
    {
      var isUnconfigurable = true;
      var oSrvWeb = ServerProvider.GetServer(_xmlWebServer.DocumentElement.SelectSingleNode("./module/component.web.servername").InnerText, _cfgConfig);
      if (_webCtrl.LoadServer(oSrvWeb, _cfgConfig))
      {
        ISadFsq sadClient = null;
        if (TestSadfsqConnection(oSrvWeb, ref sadClient))
        {
          string strResult = "OK";
          _webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgWebVerifPublish"));
          XmlDocument xmlReply;
          // A cached reply is copied into its own document so the same absolute XPath works for
          // cached and fresh replies.
          if (_xmlWebServer.DocumentElement.SelectSingleNode("./getx3world") != null)
          {
            xmlReply = new XmlDocument();
            xmlReply.AppendChild(xmlReply.ImportNode(_xmlWebServer.DocumentElement.SelectSingleNode("./getx3world/x3webadmin"), true));
            strResult = "OK";
          }
          else
            strResult = _webCtrl.AdxAdminRequest(_xmlWebServer, sadClient, _webCtrl.GetXmlRequest(_xmlWebServer, "getx3world"), out xmlReply);
          if (strResult == "OK")
          {
            // Only a freshly requested getx3world reply is stored; the poolgetdef reply is not
            // cached here.
            if (_xmlWebServer.DocumentElement.SelectSingleNode("./getx3world") == null)
            {
              XmlNode getx3world = _xmlWebServer.CreateElement("getx3world");
              getx3world.AppendChild(_xmlWebServer.ImportNode(xmlReply.DocumentElement, true));
              _xmlWebServer.DocumentElement.AppendChild(getx3world);
            }

            // Solutions are checked first; the pool definitions are consulted only when no
            // solution is listed.
            if (xmlReply.SelectNodes("/x3webadmin/reply/data/solutions/solution").Count == 0)
            {
              if (_xmlWebServer.DocumentElement.SelectSingleNode("./poolgetdef") != null)
              {
                xmlReply = new XmlDocument();
                xmlReply.AppendChild(xmlReply.ImportNode(_xmlWebServer.DocumentElement.SelectSingleNode("./poolgetdef/x3webadmin"), true));
                strResult = "OK";
              }
              else
                strResult = _webCtrl.AdxAdminRequest(_xmlWebServer, sadClient, _webCtrl.GetXmlRequest(_xmlWebServer, "poolgetdef"), out xmlReply);
              if (strResult == "OK")
              {
                if (xmlReply.SelectNodes("/x3webadmin/reply/data/admreply/entries").Count == 0)
                {
                  isUnconfigurable = false;
                }
              }
              else
              {
                _webScopePane.Console.FastDialog.CloseAlert();
                MessageBox.Show(_txtHelper.GetText("msgErrPoolFillWSSPool") + Config.LocalPlatformBr + strResult, _txtHelper.GetText("msgWebVerifPublish"), MessageBoxButtons.OK, MessageBoxIcon.Error);
              }
            }
          }
          else
          {
            _webScopePane.Console.FastDialog.CloseAlert();
            MessageBox.Show(_txtHelper.GetText("errGetAdxSol") + Config.LocalPlatformBr + strResult, _txtHelper.GetText("msgWebVerifPublish"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          _webScopePane.Console.FastDialog.CloseAlert();
          // The client is closed on this path only, that is, after a successful connection test.
          sadClient.Close();
        }
      }
      return isUnconfigurable;
    }

    /// <summary>
    /// Runs the resetcomponent request through WebConfigurator after a Yes answer; No and Cancel
    /// both abort. The reload steps afterwards are the same as in Configure_ButtonClick.
    /// </summary>
    protected void Unconfigure()
    {
      if (log.IsInfoEnabled) log.Info(MethodBase.GetCurrentMethod().Name);

      if (MessageBox.Show(_txtHelper.GetText("msgDeconfWeb"), _txtHelper.GetText("titWebDeconfProgress"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        var oSrvWeb = ServerProvider.GetServer(_xmlWebServer.DocumentElement.SelectSingleNode("./module/component.web.servername").InnerText, _cfgConfig);
        if (_webCtrl.LoadServer(oSrvWeb, _cfgConfig))
        {
          ISadFsq sadClient = null;
          if (TestSadfsqConnection(oSrvWeb, ref sadClient))
          {
            AdxFrmProgress frm = new AdxFrmProgress(new Webserver.Configurators.WebConfigurator(_xmlWebServer, "resetcomponent", _webCtrl.GetXmlRequest(_xmlWebServer, "resetcomponent"), null, _webCtrl, _cfgConfig), _cfgConfig);
            frm.FormTitle = _txtHelper.GetText("titWebDeconfProgress");
            frm.ShowDialog();
            if (this._traceHelper != Config.GLOBALTRACE) this._traceHelper.Info("------------------------------------------------------------------\r\n" + frm.StrTrace);
            // la reponse contient toute la conf, c'est plus simple de relire le xml
            if (this._xmlWebServer.DocumentElement.SelectSingleNode("./getconfig") != null) this._xmlWebServer.DocumentElement.RemoveChild(this._xmlWebServer.DocumentElement.SelectSingleNode("./getconfig"));
            this._webScopePane.LoadWebServer(this._xmlWebServer);

            this.Refresh_ButtonClick(null, null);
          }
        }
      }
    }

    /// <summary>
    /// Unconfiguring requires installstatus to be active, ignoring case. If the module's
    /// force-reset setting is the text true, ignoring case, the publication check is skipped.
    /// Otherwise WebStillpublish must return false first.
    /// </summary>
    protected void Unconfigure_ButtonClick(object sender, EventArgs e)
    {

      #region Forcereset
      var forceReset = false;
      // The key must exist and its value must be true, so a missing key means no forced reset.
      if (_cfgConfig.ContainsKey(_cfgConfig.GetModuleParameter(WebCST.CST_MODULE_WEB_FORCERESET_ENABLED_KEY)) && _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(WebCST.CST_MODULE_WEB_FORCERESET_ENABLED_KEY)).ToLower() == "true")
        forceReset = true;
      #endregion

      // Lower-cased before the comparison, so Active or ACTIVE both pass the check below.
      var installStatus = _xmlWebServer.DocumentElement.SelectSingleNode("./module/component.web.installstatus").InnerText.ToLower();

      if (!installStatus.Equals("active"))
      {
        MessageBox.Show("Cannot unconfigure component, because is '" + installStatus + "' (component.web.installstatus). ", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      if (forceReset)
      {
        Unconfigure();
      }
      else
      {
        if (WebStillpublish())
        {
          MessageBox.Show(_txtHelper.GetText("errWebStillPublish"), _txtHelper.GetText("titDeconfAbort"));
        }
        else
        {
          Unconfigure();
        }
      }
    }

    #endregion Configuration

    /// <summary>
    /// Load and Launch run only if the scope pane reloaded the server XML successfully, so the
    /// version label and the editor are refreshed together.
    /// </summary>
    protected override void Refresh_ButtonClick(object sender, EventArgs e)
    {
      if (_webScopePane.LoadWebServer(_xmlWebServer))
      {
        Load();
        Launch();
      }
    }

    #region Aide
    /// <summary>
    /// Afficher l'aide sur le serveur web
    /// </summary>
    public void HelpWeb(object sender, EventArgs e)
    {
      // Nothing is shown when the help resource cannot be found.
      HelpObject helpObject = (HelpObject)Resources.ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig);
      if (helpObject != null)
        helpObject.ShowHelpTopic(new Button(), "CONSOLE/SRVWEB.htm");
    }
    #endregion Aide

    #endregion Methods

    #region Events

    /// <summary>
    /// Each edit marks the panel as modified, which makes Release ask before leaving it. For a
    /// parameter whose dictionary entry maps to the encryptor, the current value is decrypted with
    /// AdxServer.DecryptPasswd. It is then re-encrypted with the remote user and host names, taken
    /// from whoami and hostname on the server. A failed server load or command empties the field; a
    /// failed connection test only shows its own error.
    /// </summary>
    protected virtual void AdxComposant_ValueChanged(Object sender, PropertyChangedEventArgs e)
    {
      this.HasBeenModified = true;

      // acccess to dictionnary
      XmlNode nodeWork = _xmlDictionnary.DocumentElement.SelectSingleNode("//param[@id=\"" + e.PropertyName + "\"]");

      // find logical mapping from dictionnary
      if (nodeWork.SelectSingleNode("./consolemapping") != null && nodeWork.SelectSingleNode("./consolemapping").InnerText.Equals(CST_MAPPING_ENCRYPTOR))
      {
        var oSrvWeb = ServerProvider.GetServer(_xmlWebServer.DocumentElement.SelectSingleNode("./module/component.web.servername").InnerText, _cfgConfig);
        if (_webCtrl.LoadServer(oSrvWeb, _cfgConfig))
        {
          ISadFsq sadClient = null;
          if (TestSadfsqConnection(oSrvWeb, ref sadClient))
          {
            string strUser, strComputerName;
            string strCommand;
            // The platform reported by the client decides which whoami path is run.
            if (sadClient.Platform == ConfigCST.CST_UNIX)
              strCommand = "/usr/bin/whoami";
            else
              strCommand = @"%systemRoot%\system32\whoami.exe";
            string strAnswer, strResult;
            string strReturnCode = sadClient.RunCmd(strCommand, out strAnswer, out strResult);
            if (strReturnCode != AdxServer.CST_RESPONSE_OK)
            {
              _webScopePane.Console.SetStatusText(_txtHelper.GetText("errUnknow"));
              MessageBox.Show(_txtHelper.GetText("errExaGetAdminPwd") + Config.LocalPlatformBr + strResult, _txtHelper.GetText("errUnknow"), MessageBoxButtons.OK, MessageBoxIcon.Error);
              adxComposant1.SetValue(e.PropertyName, "");
            }
            else
            {
              // Trimmed because the command output may include a trailing line break.
              strUser = strAnswer.Trim();
              strCommand = @"hostname";
              strReturnCode = sadClient.RunCmd(strCommand, out strAnswer, out strResult);
              if (strReturnCode != AdxServer.CST_RESPONSE_OK)
              {
                _webScopePane.Console.SetStatusText(_txtHelper.GetText("errUnknow"));
                MessageBox.Show(_txtHelper.GetText("errExaGetAdminPwd") + Config.LocalPlatformBr + strResult, _txtHelper.GetText("errUnknow"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                adxComposant1.SetValue(e.PropertyName, "");
              }
              else
              {
                strComputerName = strAnswer.Trim();
                // Both names are upper-cased before use; for example, answers svcweb and host1 are
                // passed as SVCWEB and HOST1.
                adxComposant1.SetValue(e.PropertyName, _modWebServer.WebCtrl.Encrypt(AdxServer.DecryptPasswd(adxComposant1.GetValue(e.PropertyName)), strUser.ToUpper(), strComputerName.ToUpper()));
              }
            }
          }
          // Closed whenever a client was created, whether or not its connection test succeeded.
          if (sadClient != null)
            sadClient.Close();
        }
        else
        {
          _webScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
          MessageBox.Show(_txtHelper.GetText("errConnectEchec"), _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          adxComposant1.SetValue(e.PropertyName, "");
        }
      }
    }

    #endregion Events
  }
}
