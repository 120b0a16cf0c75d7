/*
 * Shows and edits the configuration parameters of one Java server component, and lets the user
 * configure it, unconfigure it, refresh it or open help from both the action menu and the toolbar.
 * Launch fills the parameter control from the controller's reply XML. Configure sends the edited
 * values as a "setconfig" request, and Unconfigure sends a "resetcomponent" request. Both first
 * test the server connection and run the request in a modal progress dialog. Afterwards they drop
 * the cached "getconfig" node from the shared _xmlJavaServer document and reload the screen.
 * Unconfigure runs only for an "active" component, and only when no solution is still published
 * unless force reset is enabled.
 */
using System;
using System.Drawing;
using System.Text;

using System.Windows.Forms;
using System.Xml;
using System.Reflection;

using log4net;
using log4net.Filter;
using log4net.Core;
using log4net.Appender;


using BeldeLix;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.ModulesCommons.ResultPanes;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.JavaServer.Configurators;

namespace BeldeLix.Console.JavaServer.ResultPanes
{
    public class JavaServerPanel : JavaServerPanelBase 
    {//--------------------------------------------------------------------------------------

        // 1 - Variables
        //--------------
        #region Champs de classe
        private AdxComposant adxComposant1;
        #endregion
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // 2 - Constructeurs
        //------------------
        #region JavaServerPanel(ModuleJavaServer pmodJavaServer, 
        /// <summary>
        ///  Contructeur de JavaServerPanel
        /// </summary>
        /// <param name="pmodJavaServer"></param>
        /// <param name="pxmlJavaServer"></param>
        /// <param name="pConfig"></param>
        public JavaServerPanel(ModuleJavaServer pmodJavaServer, XmlDocument pxmlJavaServer, Config pConfig) : base(pmodJavaServer, pxmlJavaServer, pConfig)
        {//--------------------------------------------------------------------------------------
            // InitializeComponent has to run first because it creates adxComposant1, which the
            // next lines configure and subscribe to.
            InitializeComponent();
            // The control receives the controller's GetDatatypeForParam as a delegate, so it looks
            // up each parameter's data type through the controller rather than deciding it itself.
            this.adxComposant1.Init(new AdxComposant.GetDatatypeDelegate(this._javaserverCtrl.GetDatatypeForParam), this._cfgConfig);

            this.labelMainTitle.Text = this._txtHelper.GetText("tbcConfig");
            // The handler is attached only after Init, and every later edit marks the panel as
            // modified, which makes the base Release ask for confirmation before the screen is
            // left.
            this.adxComposant1.ValueChanged += new System.ComponentModel.PropertyChangedEventHandler(this.AdxComposant_ValueChanged);

        }//--------------------------------------------------------------------------------------
        #endregion


        #region InitializeComponent()
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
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
            // JavaServerPanel
            // 
            this.Name = "JavaServerPanel";
            this.panel1.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region ConstructActionMenu()
        /// <summary>
        /// Construit les menus d'actions de ce module
        /// </summary>
        protected override void ConstructActionMenu()
        {//--------------------------------------------------------------------------------------
            // The order of the entries in the saved array is the order shown in the menu; the
            // configure, unconfigure, refresh and help entries use the same handlers as the
            // toolbar buttons.
            CMenuEntry menuSeparator;
            // Create Java server conf menu
            CMenuEntry menuJavaServer = new CMenuEntry(_txtHelper.GetText("btnConf"),
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "serverjavaconfig16.ico", this._cfgConfig));
            menuJavaServer.Clicked += new System.EventHandler(Configure_ButtonClick);

            // Create Java server deconf menu
            CMenuEntry menuJavaServerdecnof = new CMenuEntry(_txtHelper.GetText("btnDeconf"),
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "serverjavadeconfig16.ico", this._cfgConfig));
            menuJavaServerdecnof.Clicked += new System.EventHandler(Unconfigure_ButtonClick);

            // Create a separator
            menuSeparator = new CMenuEntry();
            menuSeparator.Separator = true;

            // Create Help menu
            CMenuEntry menuHelp = new CMenuEntry(_txtHelper.GetText("btnHelp"),
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", this._cfgConfig),
                new EventHandler(HelpJavaServer));

            // Create Refresh menu
            CMenuEntry menuRefresh = new CMenuEntry(_txtHelper.GetText("btnRefresh"),
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", this._cfgConfig),
                new EventHandler(Refresh_ButtonClick));

            // Save this action menu
            this._actionMenu = new CMenuEntry[] {
				menuJavaServer,
                menuJavaServerdecnof,
                menuSeparator,
                menuRefresh,
				menuHelp
			};
        }//--------------------------------------------------------------------------------------
        #endregion ConstructActionMenu()
        #region ContructActionToolBar()
        /// <summary>
        /// Construit les outils d'actions de ce module
        /// </summary>
        protected override void ContructActionToolBar()
        {//--------------------------------------------------------------------------------------
            // Create Java server conf button
            CToolBarButton buttonJavaServer = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "serverjavaconfig16.ico", this._cfgConfig));
            buttonJavaServer.ToolTipText = _txtHelper.GetText("tipConfigJavaServer");
            buttonJavaServer.Text = _txtHelper.GetText("btnConfigJavaServer");
            // The toolbar buttons are wired to the same handlers as the menu entries, so both
            // paths trigger identical behaviour.
            buttonJavaServer.Clicked += new EventHandler(Configure_ButtonClick);

            // Create Java server deconf
            CToolBarButton buttonJavaServerdeconf = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "serverjavadeconfig16.ico", this._cfgConfig));
            buttonJavaServerdeconf.ToolTipText = _txtHelper.GetText("tipDeconfJavaServer");
            buttonJavaServerdeconf.Text = _txtHelper.GetText("btnDeconfJavaServer");
            buttonJavaServerdeconf.Clicked += new EventHandler(Unconfigure_ButtonClick);

            // Create a separator
            CToolBarButton toolbarSeparator = new CToolBarButton();
            toolbarSeparator.Separator = true;

            // Create Refresh button
            CToolBarButton buttonRefresh = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", this._cfgConfig),
                new EventHandler(Refresh_ButtonClick));
            buttonRefresh.ToolTipText = _txtHelper.GetText("tipRefreshScreen");

            // Create Help button
            CToolBarButton buttonHelp = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", this._cfgConfig),
                new EventHandler(HelpJavaServer));
            buttonHelp.ToolTipText = _txtHelper.GetText("tipHelp");
           
            // Save this action toolbar
            this._actionToolBar = new CToolBarButton[] {
				buttonJavaServer,
                buttonJavaServerdeconf,
				toolbarSeparator,
                buttonRefresh,
				buttonHelp
			};
        }//--------------------------------------------------------------------------------------
        #endregion ContructActionToolBar()

        /// <summary>
        /// Determine le type de panel en cours d'affichage
        /// </summary>
        protected override JavaServerScreenType ScreenType
        {
            // This value is what the base constructor and Release pass to the controller's
            // UpdateModuleMenuAndToolBar.
            get { return JavaServerScreenType.JAVASERVER; }
        }

        /// <summary>
        /// Loads the current parameter values into the control, with an info alert shown while the
        /// request runs.
        /// </summary>
        public override void Launch()
        {//--------------------------------------------------------------------------------------

            // Display the wait status
            this._javaserverScopePane.Console.SetStatusText(_txtHelper.GetText("msgJavaServerDict"));
            this._javaserverScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgJavaServerDict"));
            try
            {
                // The controller builds the component XML from _xmlJavaServer, and the control
                // reads the parameters found under the /x3webadmin/reply/data node of that XML.
                this.adxComposant1.LoadComponentFromXml(this._javaserverCtrl.GetXmlValueFromComponent(this._xmlJavaServer), "/x3webadmin/reply/data");
            }
            catch (Exception ex)
            {
                // The alert is closed before the error box so it does not stay displayed over it;
                // the finally block closes it again on every path, including success.
                this._javaserverScopePane.Console.FastDialog.CloseAlert();
                MessageBox.Show(
                    _txtHelper.GetText("errLoadJavaServer") + Config.LocalPlatformBr + ex.Message,
                    _txtHelper.GetText("msgLoadJavaServer"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                this._javaserverScopePane.Console.FastDialog.CloseAlert();
            }

        }

        /// <summary>
        /// Lance la configuration du serveur
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Configure_ButtonClick(object sender, EventArgs e)
        { //-------------------------------------------------------------------------

            // Nothing happens unless the user answers Yes.
            if (MessageBox.Show(_txtHelper.GetText("msgConfirmConfig"), _txtHelper.GetText("titConfirmAsk"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {

                // Create Configuration XML and add param on it
                XmlDocument xmlDocumentRequest = new XmlDocument();
                // Each parameter becomes a child element of data named after the parameter,
                // holding its current value as text; for example a parameter p with value v is
                // added as <p>v</p>.
                xmlDocumentRequest.LoadXml("<x3webadmin><request id=\"setconfig\"><data/></request></x3webadmin>");
                XmlNode xmlNodeData = xmlDocumentRequest.SelectSingleNode("/x3webadmin/request/data");

                foreach (string item in this.adxComposant1.GetParamsName())
                {
                    // The install status parameter is left out of the request; every other
                    // parameter name returned by the control is sent.
                    if (item != "component.serverjava.installstatus")
                    {
                        XmlNode xmlDataNodes = xmlDocumentRequest.CreateElement(item);
                        xmlDataNodes.InnerText = this.adxComposant1.GetValue(item);
                        xmlNodeData.AppendChild(xmlDataNodes);
                    }
                }


                // Call configure windows
                IServer server = ServerProvider.GetServer(_xmlJavaServer.DocumentElement.SelectSingleNode("./module/component.serverjava.servername").InnerText, this._cfgConfig);
                if (this._javaserverCtrl.LoadServer(server, this._cfgConfig))
                {
                    // Check if JavaServer is active
                    string answerServer;
                    // The connection is opened only to test that the server answers, and the using
                    // block disposes it right after Connect.
                    using (ISadFsq sadFsq = ClientBuilder.NewSadfsq(server, this._cfgConfig))
                    {
                        answerServer = sadFsq.Connect();
                    }
                    // Any answer other than the OK constant stops the configuration, and the raw
                    // answer text is appended to the error message.
                    if (answerServer != AdxServer.CST_RESPONSE_OK)
                    {
                        _javaserverScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
                        MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + answerServer,
                            _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }


                    // ShowDialog is modal, so the configurator's "setconfig" run completes before
                    // the trace is read and the screen is reloaded.
                    AdxFrmProgress configProgress = new AdxFrmProgress(new JavaServerConfigurator(this._xmlJavaServer, "setconfig", xmlDocumentRequest, null, this._javaserverCtrl, _cfgConfig), _cfgConfig);
                    configProgress.FormTitle = _txtHelper.GetText("titJavaServerConfProgress");
                    configProgress.ShowDialog();

                    // The progress trace is copied only when this panel has its own trace helper;
                    // the test compares references with the global trace object, not their
                    // contents.
                    if (!ReferenceEquals(_traceHelper, Config.GLOBALTRACE))
                    {
                        StringBuilder trace = new StringBuilder();
                        trace.Append("------------------------------------------------------------------" + Config.LocalPlatformBr);
                        trace.Append(configProgress.StrTrace);
                        _traceHelper.Info(trace.ToString());
                    }
                    // The cached "getconfig" reply is removed so that the following reload has to
                    // fetch the configuration again instead of showing the values from before the
                    // change.
                    if (this._xmlJavaServer.DocumentElement.SelectSingleNode("./getconfig") != null)
                        this._xmlJavaServer.DocumentElement.RemoveChild(this._xmlJavaServer.DocumentElement.SelectSingleNode("./getconfig"));

                    // LoadJavaServer runs here and once more inside Refresh_ButtonClick, which
                    // then calls Load and Launch to refresh the version label and the parameters.
                    this._javaserverScopePane.LoadJavaServer(this._xmlJavaServer);
                    this.Refresh_ButtonClick(null, null);

                }
                
            }
        }//-------------------------------------------------------------------------

        /// <summary>
        /// Permet de savoir si le serve win est encore publié
        /// </summary>
        /// <returns></returns>
        protected bool JavaServerStillpublish()
        {
            // The result starts as true and stays true when the server cannot be loaded, the
            // connection fails or the solution request fails. It becomes false only when the reply
            // lists zero solutions, so the caller aborts unconfiguration unless the solution list
            // is confirmed empty.
            bool isUnpublish = true;

            IServer server = ServerProvider.GetServer(_xmlJavaServer.DocumentElement.SelectSingleNode("./module/component.serverjava.servername").InnerText, this._cfgConfig);
            if (this._javaserverCtrl.LoadServer(server, this._cfgConfig))
            {
                // Check if JavaServer is active
                ISadFsq sadFsq = ClientBuilder.NewSadfsq(server, this._cfgConfig);
                string answerServer = sadFsq.Connect();
                if (answerServer != AdxServer.CST_RESPONSE_OK)
                {
                    _javaserverScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
                    MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + answerServer,
                        _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return isUnpublish;
                }
                _javaserverScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgJavaServerVerifPublish"));

                // Load ADXSOL list of the component
                XmlDocument xmlReplyAdxSol;
                // An earlier reply cached under "getx3world" is reused by importing it into a new
                // document, so the same XPath query below works for both the cached and the fresh
                // case.
                if (this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world") != null)
                {
                    xmlReplyAdxSol = new XmlDocument();
                    xmlReplyAdxSol.AppendChild(xmlReplyAdxSol.ImportNode(this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world/x3webadmin"), true));
                    answerServer = "OK";
                }
                else
                    answerServer = this._javaserverCtrl.AdxAdminRequest(this._xmlJavaServer, sadFsq, this._javaserverCtrl.GetXmlRequest(this._xmlJavaServer, "getx3world"), out xmlReplyAdxSol);
                // The string "OK" is compared here, which is the value forced above for the cached
                // case.
                if (answerServer == "OK")
                {
                    // A freshly fetched reply is stored under a new "getx3world" node of the
                    // shared document, so later checks skip the server request.
                    if (this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world") == null)
                    {
                        XmlNode nodegetx3world = this._xmlJavaServer.CreateElement("getx3world");
                        nodegetx3world.AppendChild(this._xmlJavaServer.ImportNode(xmlReplyAdxSol.DocumentElement, true));
                        this._xmlJavaServer.DocumentElement.AppendChild(nodegetx3world);
                    }
                    // Vérifier le résultat de la sollicitation.
                    if (xmlReplyAdxSol.SelectNodes("/x3webadmin/reply/data/solutions/solution").Count == 0)
                        isUnpublish = false;
                }
                else
                {
                    this._javaserverScopePane.Console.FastDialog.CloseAlert();
                    MessageBox.Show(_txtHelper.GetText("errGetAdxSol") + Config.LocalPlatformBr + answerServer,
                        _txtHelper.GetText("msgJavaServerVerifPublish"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // close socket
                this._javaserverScopePane.Console.FastDialog.CloseAlert();
                sadFsq.Close();
            }
            return isUnpublish;
        }

        /// <summary>
        /// Suppresion du serveur win
        /// </summary>
        protected void Unconfigure()
        { //-------------------------------------------------------------------------

            // Only Yes continues; No and Cancel both leave without doing anything.
            if (MessageBox.Show(_txtHelper.GetText("msgDeconfJavaServer"), _txtHelper.GetText("titJavaServerDeconfProgress"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Call configure windows
                IServer server = ServerProvider.GetServer(_xmlJavaServer.DocumentElement.SelectSingleNode("./module/component.serverjava.servername").InnerText, this._cfgConfig);
                if (this._javaserverCtrl.LoadServer(server, this._cfgConfig))
                {
                    // Check if JavaServer is active
                    ISadFsq sadFsq = ClientBuilder.NewSadfsq(server, this._cfgConfig);
                    string answerServer = sadFsq.Connect();
                    // The connection is closed at once because it is used only to test that the
                    // server answers before the reset is run.
                    sadFsq.Close();
                    if (answerServer != AdxServer.CST_RESPONSE_OK)
                    {
                        _javaserverScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
                        MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + answerServer,
                            _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The controller builds the "resetcomponent" request from the component XML,
                    // and the configurator runs it inside the modal progress dialog.
                    AdxFrmProgress configProgress = new AdxFrmProgress(new JavaServerConfigurator(this._xmlJavaServer, "resetcomponent", this._javaserverCtrl.GetXmlRequest(this._xmlJavaServer, "resetcomponent"), null, this._javaserverCtrl, _cfgConfig), _cfgConfig);
                    configProgress.FormTitle = _txtHelper.GetText("titJavaServerDeconfProgress");
                    configProgress.ShowDialog();

                    if (!ReferenceEquals(_traceHelper, Config.GLOBALTRACE))
                    {
                        StringBuilder trace = new StringBuilder();
                        trace.Append("------------------------------------------------------------------\r\n");
                        trace.Append(configProgress.StrTrace);
                        _traceHelper.Info(trace.ToString());
                    }
                    // As after configuration, the cached "getconfig" node is dropped before
                    // reloading so that the reset state is fetched from the server.
                    if (this._xmlJavaServer.DocumentElement.SelectSingleNode("./getconfig") != null)
                        this._xmlJavaServer.DocumentElement.RemoveChild(this._xmlJavaServer.DocumentElement.SelectSingleNode("./getconfig"));

                    this._javaserverScopePane.LoadJavaServer(this._xmlJavaServer);
                    this.Refresh_ButtonClick(null, null);

                }
            }
        }//-------------------------------------------------------------------------

        /// <summary>
        /// Démarre une procédure de désintallation
        /// </summary>
        protected void Unconfigure_ButtonClick(object sender, EventArgs e)
        { //-------------------------------------------------------------------------

            // Force reset is on only when the module parameter key exists and its value equals
            // "true" ignoring case; for example "True" enables it, while "yes" or a missing key
            // leaves it off.
            bool forceReset = false;
            if (_cfgConfig.ContainsKey(_cfgConfig.GetModuleParameter(JavaServerCST.CST_MODULE_JAVASERVER_FORCERESET_ENABLED_KEY))
                && _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(JavaServerCST.CST_MODULE_JAVASERVER_FORCERESET_ENABLED_KEY)).ToLower() == "true")
                forceReset = true;


            // Unconfiguration is offered only when the install status text is "active", ignoring
            // case; any other status returns without a message.
            if (this._xmlJavaServer.DocumentElement.SelectSingleNode("./module/component.serverjava.installstatus").InnerText.ToLower() != "active")
                return;

            // Force reset skips the published-solution check and goes straight to the reset
            // confirmation.
            if (forceReset)
            {
                this.Unconfigure();
                return;
            }

            // A true result also covers connection and request failures, so unconfiguration goes
            // ahead only when the server reported an empty solution list.
            if (this.JavaServerStillpublish())
            {
                MessageBox.Show(_txtHelper.GetText("errJavaServerStillPublish"), _txtHelper.GetText("titDeconfAbort"));
                return;
            }
            else
                this.Unconfigure();

        }

        /// <summary>
        /// Surchage de la méthode RefreshScreen de ResultPanelBase
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Refresh_ButtonClick(object sender, EventArgs e)
        {//-----------------------------------------------------------------------------------------
            // The screen is redrawn only when LoadJavaServer reports success. Load then refreshes
            // the version label and Launch reloads the parameter values.
            if (this._javaserverScopePane.LoadJavaServer(this._xmlJavaServer))
            {
                this.Load();
                this.Launch();
            }
        }//-----------------------------------------------------------------------------------------

        /// <summary>
        /// Aide contextuel du panel en cours
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void HelpJavaServer(object sender, EventArgs e)
        {//--------------------------------------------------------------------------------------
            // When the help resource cannot be found, the call returns null and nothing is shown.
            HelpObject helpObject = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", this._cfgConfig);
            if (helpObject != null)
            {
                Button btn = new Button();
                // A new Button is created only to pass ShowHelpTopic a control argument together
                // with the topic path.
                helpObject.ShowHelpTopic(btn, "CONSOLE/SRVJAVA.htm");
            }
        }//--------------------------------------------------------------------------------------

        #region AdxComposant_ValueChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        protected virtual void AdxComposant_ValueChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The flag is read by the base Release to decide whether to ask before leaving the
            // screen.
            base.HasBeenModified = true;
        }
        #endregion
    }
}
