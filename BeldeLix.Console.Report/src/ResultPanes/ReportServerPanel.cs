/*
 * Shows one report server's configuration in an embedded parameter editor and sends configure and
 * unconfigure requests to that server. The constructor wires the editor to the controller's type
 * lookup, and Launch loads it from the server XML and sets its status. Configure and unconfigure
 * follow the same order: confirm with the user, resolve the server from the XML, test a
 * connection, run a ReportConfigurator inside a progress dialog, drop the cached config node, then
 * reload and refresh. The server XML document is shared state: these methods read it, and they
 * also add or remove cached nodes in it.
 */
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Report.Configurators;
using BeldeLix.Console.Report.Controller;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace BeldeLix.Console.Report.ResultPanes
{
  public class ReportServerPanel : ReportPanelBase
  {
    private AdxComposant adxComposant1;

    #region init

    /// <summary>
    /// Fills the editor only when Launch runs. The constructor just prepares the controls, the
    /// title and the change tracking.
    /// </summary>
    public ReportServerPanel(ModuleReportServer pmodReportServer, XmlDocument pxmlReportServer, string profileId, Config pConfig)
        : base(pmodReportServer, pxmlReportServer, profileId, pConfig)
    {
      InitializeComponent();
      // Has to run after InitializeComponent, because that is where adxComposant1 is created. The
      // delegate lets the editor ask the controller for each parameter's data type.
      this.adxComposant1.Init(new AdxComposant.GetDatatypeDelegate(this._reportCtrl.GetDatatypeForParam), _cfgConfig);

      this.MainTitle = _txtHelper.GetText("tbcConfig");
      if (!String.IsNullOrEmpty(this.ProfileId))
      {
        // Replaces the generic title when a profile is set. The null-coalescing keeps the title a
        // non-null string if no text is found for the key.
        this.MainTitle = _txtHelper.GetText("tbcConfigProfile", profileId) ?? "";
      }

      // Any edit in the editor marks the panel as modified through AdxComposant_ValueChanged.
      this.adxComposant1.ValueChanged += AdxComposant_ValueChanged;
    }

    private void InitializeComponent()
    {
      this.adxComposant1 = new AdxComposant();
      this.panel1.SuspendLayout();
      this.panelMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelMain
      // 
      this.panelMain.Controls.Add(this.adxComposant1);
      // 
      // adxComposant1
      // 
      this.adxComposant1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.adxComposant1.Location = new System.Drawing.Point(0, 0);
      this.adxComposant1.Name = "adxComposant1";
      this.adxComposant1.Size = new System.Drawing.Size(584, 436);
      this.adxComposant1.TabIndex = 0;
      this.adxComposant1.Title = "label1";
      // 
      // ReportServerPanel
      // 
      this.Name = "ReportServerPanel";
      this.panel1.ResumeLayout(false);
      this.panelMain.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    protected override void ConstructActionMenu()
    {
      CMenuEntry configure = new CMenuEntry(_txtHelper.GetText("btnConf"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "reportconfig16.ico", _cfgConfig));
      configure.Clicked += Configure_ButtonClick;

      CMenuEntry unconfigure = new CMenuEntry(_txtHelper.GetText("btnDeconf"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "reportdeconfig16.ico", _cfgConfig));
      unconfigure.Clicked += Unconfigure_ButtonClick;

      CMenuEntry sep = new CMenuEntry() { Separator = true };

      // This entry has no icon. Its label is the looked-up text plus a fixed English suffix.
      CMenuEntry generateConfigFilesForPrintServer = new CMenuEntry(_txtHelper.GetText("lblCopyCommandForBatchScript") + " to Configure PrintServer", new EventHandler(this.ConfigForBatchPrintServer_Click));

      CMenuEntry help = new CMenuEntry(_txtHelper.GetText("btnHelp"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), new EventHandler(HelpEdit));

      CMenuEntry refresh = new CMenuEntry(_txtHelper.GetText("btnRefresh"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), new EventHandler(Refresh_ButtonClick));

      // The same separator instance appears twice in the array.
      this._actionMenu = new CMenuEntry[] { configure, unconfigure, sep, generateConfigFilesForPrintServer, sep, refresh, help };

    }

    protected override void ContructActionToolBar()
    {
      CToolBarButton sep = new CToolBarButton() { Separator = true };

      CToolBarButton configure = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "reportconfig16.ico", _cfgConfig)) { ToolTipText = _txtHelper.GetText("tipConfigReport"), Text = _txtHelper.GetText("btnConfigReport") };
      configure.Clicked += new EventHandler(Configure_ButtonClick);

      CToolBarButton unconfigure = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "reportdeconfig16.ico", _cfgConfig)) { ToolTipText = _txtHelper.GetText("tipDeconfReport"), Text = _txtHelper.GetText("btnDeconfReport") };
      unconfigure.Clicked += Unconfigure_ButtonClick;

      CToolBarButton refresh = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), new EventHandler(Refresh_ButtonClick)) { Text = _txtHelper.GetText("btnRefresh"), ToolTipText = _txtHelper.GetText("tipRefreshScreen") };

      CToolBarButton helpb = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), new EventHandler(HelpEdit)) { Text = _txtHelper.GetText("btnHelp"), ToolTipText = _txtHelper.GetText("tipHelp") };

      CToolBarButton testbuttonsep = new CToolBarButton() { ToolTipText = _txtHelper.GetText("lblCopyCommandForBatchScript") + " to Configure PrintServer", Text = _txtHelper.GetText("lblCopyCommandForBatchScript") + " to Configure PrintServer" };
      testbuttonsep.Clicked += this.ConfigForBatchPrintServer_Click;

      // The batch print-server button is added to the toolbar only when Config.GDEBUG is set. The
      // action menu always includes its matching entry.
      if (Config.GDEBUG) this._actionToolBar = new CToolBarButton[] { unconfigure, configure, sep, testbuttonsep, sep, refresh, helpb };
      else this._actionToolBar = new CToolBarButton[] { unconfigure, configure, sep, refresh, helpb };
    }

    #endregion init construct
    protected override ReportScreenType ScreenType
    {
      get { return ReportScreenType.REPORT; }
    }

    /// <summary>
    /// Picks the status shown in the editor. The module install status is the default, and a named
    /// profile other than DEFAULT overrides it. For example, profile "Prod" reads
    /// "./module/report.profile.prod.status" and falls back to "idle" if that node is missing.
    /// </summary>
    private void SetComposantStatus()
    {
      // If the installstatus node is missing, status stays null.
      string status = _xmlReportServer.DocumentElement.SelectSingleNode("./module/component.report.installstatus")?.InnerText;

      string profileId = this.ProfileId;

      if (!String.IsNullOrEmpty(profileId) && profileId != "DEFAULT")
      {
        status = _xmlReportServer.DocumentElement.SelectSingleNode("./module/report.profile." + profileId.ToLower() + ".status")?.InnerText ?? "idle";
      }

      this.adxComposant1.SetStatus(status);
    }


    public override void Launch()
    {

      string profileId = ProfileId;
      if (!String.IsNullOrEmpty(profileId))
      {
        this.MainTitle = _txtHelper.GetText("tbcConfigProfile", profileId) ?? "";
      }

      // The status bar text and the wait alert stay up until the finally block clears them,
      // whether the load succeeds or fails.
      _reportScopePane.Console.SetStatusText(_txtHelper.GetText("msgReportDict"));

      _reportScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, _txtHelper.GetText("msgReportDict"));

      try
      {
        // The controller extracts the component values from the server XML. The editor then reads
        // its parameters under the /x3webadmin/reply/data path of that result.
        adxComposant1.LoadComponentFromXml(this._reportCtrl.GetXmlValueFromComponent(this._xmlReportServer), "/x3webadmin/reply/data");
        this.SetComposantStatus();
      }
      catch (Exception ex)
      {
        // Closes the wait alert before the modal error box so the alert does not cover it. The
        // finally block calls CloseAlert again.
        this._reportScopePane.Console.FastDialog.CloseAlert();
        String strmsg = _txtHelper.GetText("errLoadReportServer") + Config.LocalPlatformBr + ex.Message;
        _traceHelper.Error(strmsg);
        System.Windows.Forms.MessageBox.Show(strmsg, _txtHelper.GetText("msgLoadReportServer"), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        this._reportScopePane.Console.SetStatusText(String.Empty);
        this._reportScopePane.Console.FastDialog.CloseAlert();
      }
    }

    private void ConfigForBatchPrintServer_Click(object sender, EventArgs e)
    {
      // An empty or null path, for example when the directory picker is cancelled, means no files
      // are written.
      String fileDirectoryPath = UIHelper.SelectDestinationDirectory();
      if (!String.IsNullOrEmpty(fileDirectoryPath))
      {
        GenerateConfigFiles(fileDirectoryPath, _xmlReportServer);
      }
    }

    /// <summary>
    /// Works like ConfigForBatchPrintServer_Click, but writes reset files instead of config files.
    /// </summary>
    private void ResetForBatchPrintServer_Click(object sender, EventArgs e)
    {
      String fileDirectoryPath = UIHelper.SelectDestinationDirectory();
      if (!String.IsNullOrEmpty(fileDirectoryPath))
      {
        GenerateResetFiles(fileDirectoryPath, _xmlReportServer);
      }
    }

    /// <summary>
    /// Asks for confirmation, then builds a setconfig request holding one element per editor
    /// parameter, named after the parameter, with its current value as text.
    /// </summary>
    protected void Configure_ButtonClick(object sender, EventArgs e)
    {
      _traceHelper.Debug(MethodBase.GetCurrentMethod().Name);

      if (MessageBox.Show(_txtHelper.GetText("msgConfirmConfigPrint", this.ProfileId), _txtHelper.GetText("titConfirmAsk"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
          return;

      XmlDocument xmldoc = new XmlDocument();
      xmldoc.LoadXml(@"<x3webadmin><request id=""setconfig""><data/></request></x3webadmin>");

      XmlNode xmlnodedata = xmldoc.SelectSingleNode("/x3webadmin/request/data");
      // Parameter names become element names directly, so each name must be a valid XML element
      // name or CreateElement throws.
      foreach (string param in adxComposant1.GetParamsName())
      {
        // dont send this bloc we need this information only on web-component/installer side.
        if (param != "component.report.installstatus")
        {
          XmlNode xmlnodeparam = xmldoc.CreateElement(param);
          xmlnodeparam.InnerText = adxComposant1.GetValue(param);
          xmlnodedata.AppendChild(xmlnodeparam);
        }
      }

      // Finds the target server by the servername value in the module node of the server XML.
      IServer server = ServerProvider.GetServer(_xmlReportServer.DocumentElement.SelectSingleNode($"./{ReportCST.CST_TAG_MODULE}/component.report.servername").InnerText, _cfgConfig);

      if (this._reportCtrl.LoadServer(server, _cfgConfig))
      {
        string connectStatus;
        // This connection is only a reachability test. It is disposed before the configurator
        // runs.
        using (ISadFsq sadFsq = ClientBuilder.NewSadfsq(server, _cfgConfig))
        {
          connectStatus = sadFsq.Connect();
        }
        if (connectStatus != AdxServer.CST_RESPONSE_OK)
        {
          _reportScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
          System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + connectStatus, _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        else
        {
          // ShowDialog blocks until the configurator finishes inside the progress dialog.
          AdxFrmProgress dlgProgress = new AdxFrmProgress(new ReportConfigurator(_xmlReportServer, "setconfig", xmldoc, null, this._reportCtrl, _cfgConfig), _cfgConfig);
          dlgProgress.ShowDialog();

          // Copies the dialog's trace into the panel's own tracer only when that tracer is not the
          // global one.
          if (_traceHelper != Config.GLOBALTRACE)
            _traceHelper.Info("------------------------------------------------------------------\r\n" + dlgProgress.StrTrace);
          if (_xmlReportServer.DocumentElement.SelectSingleNode("./getconfig") != null)
          {
            // Removes the cached getconfig node so that the reload below reads the configuration
            // fresh.
            _xmlReportServer.DocumentElement.RemoveChild(_xmlReportServer.DocumentElement.SelectSingleNode("./getconfig"));
          }

          this._reportScopePane.LoadReportServer(_xmlReportServer);
          Refresh_ButtonClick(null, null);
        }
      }
    }

    /// <summary>
    /// Returns true whenever it cannot prove that nothing is published. That covers a server that
    /// cannot be loaded, a failed connection, and a failed reply. It returns false only when an OK
    /// reply lists zero solution nodes.
    /// </summary>
    protected bool ReportStillpublish()
    {
      bool stillpublish = true;
      IServer server = ServerProvider.GetServer(_xmlReportServer.DocumentElement.SelectSingleNode($"./{ReportCST.CST_TAG_MODULE}/component.report.servername").InnerText, _cfgConfig);

      if (this._reportCtrl.LoadServer(server, _cfgConfig))
      {
        using (ISadFsq sadFsq = ClientBuilder.NewSadfsq(server, _cfgConfig))
        {
          string connectStatus = sadFsq.Connect();
          if (connectStatus != AdxServer.CST_RESPONSE_OK)
          {
            _reportScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
            System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + connectStatus, _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return stillpublish;
          }

          _reportScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, _txtHelper.GetText("msgReportVerifPublish"));

          XmlDocument xdocReply;
          string replyStatus;
          // A getadxsols node already cached in the server XML is reused as the reply, and no
          // request is sent.
          if (_xmlReportServer.DocumentElement.SelectSingleNode($"./{ReportCST.CST_TAG_GETADXSOLS}") != null)
          {
            xdocReply = new XmlDocument();
            xdocReply.AppendChild(xdocReply.ImportNode(_xmlReportServer.DocumentElement.SelectSingleNode($"./{ReportCST.CST_TAG_GETADXSOLS}/{ReportCST.CST_TAG_X3WEBADMIN}"), true));
            replyStatus = "OK";
          }
          else if (_reportCtrl.IsPrintDirectMode(_xmlReportServer))
          {
            // In print direct mode the solutions are requested through PrintRequestDirectMode on
            // the open connection. Otherwise the request goes through the controller's
            // AdxAdminRequest.
            PrintRequestDirectMode req = new PrintRequestDirectMode(_xmlReportServer, sadFsq, _cfgConfig, _traceHelper);
            replyStatus = req.GetReply(PrintRequestDirectMode.ActionEnum.GetAdxSols, this._reportCtrl.GetXmlRequest(_xmlReportServer, ReportCST.CST_TAG_GETADXSOLS), out xdocReply, this._reportCtrl.ProfileId, true);
          }
          else
          {
            replyStatus = _reportCtrl.AdxAdminRequest(_xmlReportServer, sadFsq, this._reportCtrl.GetXmlRequest(_xmlReportServer, ReportCST.CST_TAG_GETADXSOLS), out xdocReply);
          }

          if (replyStatus == "OK")
          {
            // Caches the first OK reply under a getadxsols node, so later checks in this document
            // skip the network call.
            if (_xmlReportServer.DocumentElement.SelectSingleNode($"./{ReportCST.CST_TAG_GETADXSOLS}") == null)
            {
              XmlNode getadxsolnode = _xmlReportServer.CreateElement(ReportCST.CST_TAG_GETADXSOLS);
              getadxsolnode.AppendChild(_xmlReportServer.ImportNode(xdocReply.DocumentElement, true));
              _xmlReportServer.DocumentElement.AppendChild(getadxsolnode);
            }
            // For example, a reply whose data/solutions holds two solution nodes keeps
            // stillpublish true, while an empty solutions element sets it false.
            if (xdocReply.SelectNodes($"/{ReportCST.CST_TAG_X3WEBADMIN}/{ReportCST.CST_TAG_REPLY}/{ReportCST.CST_TAG_DATA}/{ReportCST.CST_TAG_SOLUTIONS}/{ReportCST.CST_TAG_SOLUTION}").Count == 0)
              stillpublish = false;
          }
          else
          {
            _reportScopePane.Console.FastDialog.CloseAlert();
            System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("errGetAdxSol") + Config.LocalPlatformBr + replyStatus, _txtHelper.GetText("errGetAdxSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          }

          _reportScopePane.Console.FastDialog.CloseAlert();
        }
      }
      return stillpublish;
    }

    /// <summary>
    /// Virtual, so derived panels can change how the reset is run.
    /// </summary>
    protected virtual void Unconfigure()
    {
      string name = _xmlReportServer.DocumentElement.SelectSingleNode($"./{ReportCST.CST_TAG_MODULE}")?.Attributes[ReportCST.CST_ATTRIBUTE_NAME]?.Value;
      string profileId = _reportCtrl.ProfileId;
      // Only Yes proceeds. No and Cancel both abandon the unconfigure.
      if (MessageBox.Show(_txtHelper.GetText("msgDeconfReport", profileId, name), _txtHelper.GetText("titWebDeconfProgress"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
        return;

      IServer server = ServerProvider.GetServer(_xmlReportServer.DocumentElement.SelectSingleNode($"./{ReportCST.CST_TAG_MODULE}/component.report.servername").InnerText, _cfgConfig);

      if (this._reportCtrl.LoadServer(server, _cfgConfig))
      {
        // This initial value is always overwritten by Connect before it is read.
        string connectStatus = AdxServer.CST_RESPONSE_NOK;
        using (ISadFsq sadFsq = ClientBuilder.NewSadfsq(server, _cfgConfig))
        {
          connectStatus = sadFsq.Connect();
        }
        if (connectStatus != AdxServer.CST_RESPONSE_OK)
        {
          _reportScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
          System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + connectStatus, _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        else
        {
          // Uses the controller's own resetcomponent request, not the editor values. It also sets
          // a distinct dialog title for the reset.
          AdxFrmProgress dlgProgress = new AdxFrmProgress(new ReportConfigurator(_xmlReportServer, "resetcomponent", _reportCtrl.GetXmlRequest(_xmlReportServer, "resetcomponent"), null, this._reportCtrl, _cfgConfig), _cfgConfig);
          dlgProgress.FormTitle = _txtHelper.GetText("titReportDeconfProgress");
          dlgProgress.ShowDialog();
          if (_traceHelper != Config.GLOBALTRACE)
            _traceHelper.Info("------------------------------------------------------------------\r\n" + dlgProgress.StrTrace);
          // Drops the cached getconfig node before the reload, as Configure does.
          if (_xmlReportServer.DocumentElement.SelectSingleNode($"./{ReportCST.CST_TAG_GETCONFIG}") != null)
          {
            _xmlReportServer.DocumentElement.RemoveChild(_xmlReportServer.DocumentElement.SelectSingleNode($"./{ReportCST.CST_TAG_GETCONFIG}"));
          }

          this._reportScopePane.LoadReportServer(_xmlReportServer);
          Refresh_ButtonClick(null, null);
        }
      }
    }

    protected void Unconfigure_ButtonClick(object sender, EventArgs e)
    {
      _traceHelper.Debug(MethodBase.GetCurrentMethod().Name);

      bool forceReset = false;
      // Force reset is on only when the module's force-reset key exists and its value equals
      // "true", ignoring case.
      if (_cfgConfig.ContainsKey(_cfgConfig.GetModuleParameter(ReportCST.CST_MODULE_REPORT_FORCERESET_ENABLED_KEY)) && _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ReportCST.CST_MODULE_REPORT_FORCERESET_ENABLED_KEY)).ToLower() == "true")
      {
        forceReset = true;
      }

      string profileId = this._reportCtrl.ProfileId;

      // Unconfigure is allowed only when this status is exactly "active". A null status or any
      // other value returns silently.
      string reportStatus = GetStatus(_xmlReportServer, profileId);

      // Unconfigure only allowed if profile is active.
      if (reportStatus != "active") return;

      // The non-short-circuit | evaluates IsPrintDirectMode even when forceReset is already true.
      if (this._reportCtrl.IsPrintDirectMode(_xmlReportServer) | forceReset)
      {
        // directmode and phpdirectmode unconfigure
        Unconfigure();
        return;
      }

      // stay in redirected mode
      if (ReportStillpublish())
      {
        System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("errReportStillPublish"), _txtHelper.GetText("titDeconfAbort"));
        return;
      }

      Unconfigure();
    }

    /// <summary>
    /// Unlike SetComposantStatus, this lowercases the module install status. The profile status is
    /// returned as stored, or null if its node is missing, so the caller's comparison with "active"
    /// is case-sensitive for profiles.
    /// </summary>
    private string GetStatus(XmlDocument xmlReportServer, string profileId)
    {
      // Throws if the installstatus node is missing, since InnerText is read without a null check.
      string status = xmlReportServer.DocumentElement.SelectSingleNode($"./{ReportCST.CST_TAG_MODULE}/component.report.installstatus")
                                   .InnerText.ToLower();
      if (!String.IsNullOrEmpty(profileId) && profileId != "DEFAULT")
      {
        status = xmlReportServer.DocumentElement.SelectSingleNode("./module/report.profile." + profileId.ToLower() + ".status")?.InnerText;
      }

      return status;
    }

    protected override void Refresh_ButtonClick(object sender, EventArgs e)
    {
      // Clears the config read/write cache before reloading, so that Load and Launch see fresh
      // values.
      ConfigReadWriteHelper.ResetCache();

      // Load and Launch run only when the scope pane reports that the server XML reloaded
      // successfully.
      if (_reportScopePane.LoadReportServer(_xmlReportServer))
      {
        Load();
        Launch();
      }
    }

    #region gestion des evenements

    protected virtual void AdxComposant_ValueChanged(object sender, PropertyChangedEventArgs e)
    {
      // Marks the panel as having unsaved edits. Nothing in this panel resets the flag.
      this.HasBeenModified = true;
    }

    #endregion gestion des evenements

    public void HelpEdit(object sender, EventArgs e)
    {
      // A missing help resource means nothing is shown. A new Button is passed as the host control
      // for the help topic.
      HelpObject help = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig);
      if (help != null)
      {
        help.ShowHelpTopic(new Button(), "CONSOLE/SRVEDIT.htm");
      }
    }
  }
}
