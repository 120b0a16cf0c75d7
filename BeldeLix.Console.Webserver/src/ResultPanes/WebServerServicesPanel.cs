/*
 * Shows a web server's services in a list view and lets the user start, stop or restart them.
 * Launch finds the server named in the module XML, connects, sends a "getservices" request and
 * turns each returned service node into a row through BuildNodeLine; it keeps the node in the
 * row's Tag. When the selection changes, the status is read back from that Tag to enable the
 * toolbar buttons. A toolbar click maps the button's position to an action, runs it through
 * StartSvc or StopSvc (both go through LaunchCmd) for each selected service, then calls
 * Refresh_ButtonClick. Load clears the rows and resets the buttons before deferring to the base
 * class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using log4net;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;

namespace BeldeLix.Console.Webserver.ResultPanes
{
    /// <summary>
    /// Result pane for the SERVICES screen, built on the shared web server panel base whose fields
    /// (_txtHelper, _cfgConfig, _webCtrl, _xmlWebServer, _webScopePane) it uses throughout.
    /// </summary>
    public class WebServerServicesPanel : WebServerPanelBase
    {
        #region Constantes

        /// <summary>
        /// Logger de WebServerServicesPanel
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Constantes

        #region Attributs

        /// <summary>
        /// Hidden button that is never added to toolBar1, so it takes no part in the index-based
        /// dispatch in ToolBar1ButtonClick.
        /// </summary>
        private ToolBarButton btStartArgs;
        private ToolBarButton btStart;
        private IContainer components;
        /// <summary>
        /// Shared by the toolbar and the list view; the constructor fills it in the exact order the
        /// ImageIndex values expect.
        /// </summary>
        private ImageList imageList1;
        private ToolBarButton btRefresh;
        /// <summary>
        /// Separator at toolbar index 3; it keeps the refresh button at index 4.
        /// </summary>
        private ToolBarButton toolBarButton1;
        private ToolBarButton btRestart;
        private ToolBarButton btStop;
        private ToolBar toolBar1;
        private ColumnHeader column4;
        private ColumnHeader column3;
        private ColumnHeader column2;
        private ColumnHeader column1;
        private ListView listView1;

        #endregion Attributs

        #region Constructeurs

        /// <summary>
        /// Builds the controls, then sets the title, icon, column headers and tooltips from
        /// localized text keys and icon resources read through the configuration.
        /// </summary>
        public WebServerServicesPanel(ModuleWebServer pmodWebServer, XmlDocument pxmlWebServer, Config pConfig)
            : base(pmodWebServer, pxmlWebServer, pConfig)
        {
            this.InitializeComponent();
            this.labelMainTitle.Text = this._txtHelper.GetText("tbcAdminSvc");
            this.icoSol.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "services32.ico", this._cfgConfig)).ToBitmap();
            this.column1.Text = this._txtHelper.GetText("hdrServices");
            this.column2.Text = this._txtHelper.GetText("hdrId");
            this.column3.Text = this._txtHelper.GetText("hdrState");
            this.column4.Text = this._txtHelper.GetText("hdrDescription");

            // The start icon is added twice so that index 0 (btStart) and index 1 (btStartArgs)
            // each have an image; the later icons then fall at indices 2, 3 and 4.
            this.imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "start16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "start16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "stop16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "restart16.ico", this._cfgConfig));
            this.imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", this._cfgConfig));

            this.btStart.ImageIndex = 0;
            this.btStartArgs.ImageIndex = 1;
            this.btStop.ImageIndex = 2;
            this.btRestart.ImageIndex = 3;
            this.btRefresh.ImageIndex = 4;

            this.btStartArgs.Visible = false;

            this.btStart.ToolTipText = this._txtHelper.GetText("tipSvcStart");
            this.btStartArgs.ToolTipText = this._txtHelper.GetText("tipSvcStartArgs");
            this.btStop.ToolTipText = this._txtHelper.GetText("tipSvcStop");
            this.btRestart.ToolTipText = this._txtHelper.GetText("tipSvcRestart");
            this.btRefresh.ToolTipText = this._txtHelper.GetText("tipSvcActu");
        }

        /// <summary>
        /// Skips InitializeComponent, so this instance has no controls created.
        /// </summary>
        public WebServerServicesPanel() { }

        #endregion Constructeurs

        #region Methodes

        /// <summary>
        /// Designer layout. The order of toolBar1.Buttons sets the indices that ToolBar1ButtonClick
        /// switches on: 0 start, 1 stop, 2 restart, 3 separator, 4 refresh.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.btStart = new System.Windows.Forms.ToolBarButton();
            this.btStop = new System.Windows.Forms.ToolBarButton();
            this.btRestart = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.btRefresh = new System.Windows.Forms.ToolBarButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btStartArgs = new System.Windows.Forms.ToolBarButton();
            this.listView1 = new System.Windows.Forms.ListView();
            this.column1 = new System.Windows.Forms.ColumnHeader();
            this.column2 = new System.Windows.Forms.ColumnHeader();
            this.column3 = new System.Windows.Forms.ColumnHeader();
            this.column4 = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icoSol)).BeginInit();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.listView1);
            this.panelMain.Controls.Add(this.toolBar1);
            // 
            // toolBar1
            // 
            this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.btStart,
            this.btStop,
            this.btRestart,
            this.toolBarButton1,
            this.btRefresh});
            this.toolBar1.ButtonSize = new System.Drawing.Size(24, 24);
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.Location = new System.Drawing.Point(3, 3);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(674, 49);
            this.toolBar1.TabIndex = 0;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar1ButtonClick);
            // 
            // btStart
            // 
            this.btStart.Name = "btStart";
            this.btStart.Text = "Start.";
            // 
            // btStop
            // 
            this.btStop.Name = "btStop";
            this.btStop.Text = "Stop";
            // 
            // btRestart
            // 
            this.btRestart.Name = "btRestart";
            this.btRestart.Text = "Restart";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Name = "toolBarButton1";
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // btRefresh
            // 
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.Text = "Refresh";
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btStartArgs
            // 
            this.btStartArgs.Name = "btStartArgs";
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.column1,
            this.column2,
            this.column3,
            this.column4});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(3, 52);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(674, 377);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.ListView1SelectedIndexChanged);
            // 
            // column1
            // 
            this.column1.Width = 171;
            // 
            // column2
            // 
            this.column2.Width = 57;
            // 
            // column3
            // 
            this.column3.Width = 101;
            // 
            // column4
            // 
            this.column4.Width = 434;
            // 
            // WebServerServicesPanel
            // 
            this.Name = "WebServerServicesPanel";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.icoSol)).EndInit();
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// This screen adds no entries to the action menu.
        /// </summary>
        protected override void ConstructActionMenu()
        {
        }

        /// <summary>
        /// Type de l'ecran (Accueil, credentials,...)
        /// </summary>
        protected override WebServerScreenType ScreenType
        {
            get { return WebServerScreenType.SERVICES; }
        }

        /// <summary>
        /// Empties the list and disables every action except refresh until a row is selected, then
        /// returns whatever base.Load returns.
        /// </summary>
        public override bool Load()
        {
            this.listView1.Items.Clear();
            this.btStart.Enabled = false;
            this.btStop.Enabled = false;
            this.btRestart.Enabled = false;
            this.btRefresh.Enabled = true;

            return base.Load();
        }

        public override void Launch()
        {
            // The target server is named by the text of the module/component.web.servername node
            // in the web server XML.
            IServer serverconsole = ServerProvider.GetServer(this._xmlWebServer.DocumentElement.SelectSingleNode("./module/component.web.servername").InnerText, this._cfgConfig);
            // When the server cannot be loaded nothing is shown and the list stays as Load left
            // it.
            if (this._webCtrl.LoadServer(serverconsole, this._cfgConfig))
            {
                // The using block disposes the connection on every path out of this block,
                // including the early return.
                using (ISadFsq adxCnx = ClientBuilder.NewSadfsq(serverconsole, this._cfgConfig))
                {
                    string result = adxCnx.Connect();
                    // A failed connection sets the status text and shows the server's reply, then
                    // returns before any progress alert is opened.
                    if (result != AdxServer.CST_RESPONSE_OK)
                    {
                        this._webScopePane.Console.SetStatusText(this._txtHelper.GetText("errConnectEchec"));
                        MessageBox.Show(this._txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + result, this._txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // execution de la commande
                    this._webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, this._txtHelper.GetText("msgLoadWebServices"));
                    XmlDocument xmlReply;
                    // The request is built from the "getservices" template; success is the literal
                    // reply "OK", not the connection constant used above.
                    result = this._webCtrl.AdxAdminRequest(this._xmlWebServer, adxCnx, this._webCtrl.GetXmlRequest(this._xmlWebServer, "getservices"), out xmlReply);
                    if (result == "OK")
                    {
                        // construction des lignes
                        XmlNodeList listnodes = xmlReply.SelectNodes("/x3webadmin/reply/data/services/service");
                        // Rows are only appended here, so an empty services list leaves the view
                        // empty, and earlier rows are cleared by Load rather than by this method.
                        if (listnodes.Count > 0)
                        {
                            foreach (XmlNode node in listnodes)
                            {
                                ListViewItem lvi = this.BuildNodeLine(node);
                                this.listView1.Items.Add(lvi);
                            }
                        }
                    }
                    else
                    {
                        // Closes the progress alert before the modal error box opens; the close
                        // after the if/else runs on both paths.
                        this._webScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(this._txtHelper.GetText("errLoadWebServices") + Config.LocalPlatformBr + result, this._txtHelper.GetText("errCommandLaunch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    this._webScopePane.Console.FastDialog.CloseAlert();
                }
            }
        }

        /// <summary>
        /// Construit l'affiche d'une ligne
        /// </summary>
        private ListViewItem BuildNodeLine(XmlNode node)
        {
            // Produces the four cells in column order: label, id, state text and description.
            string label = "";
            string id = node.Attributes["id"].InnerText;
            string state = node.SelectSingleNode("./state").Attributes["status"].InnerText;
            // servicename is optional; the null-conditional leaves it null when the attribute is
            // absent.
            string servicename = node.SelectSingleNode("./state").Attributes["servicename"]?.InnerText;
            string statetext = node.SelectSingleNode("./state/info").InnerText;
            string description = "";
            // The configured resource language, lower-cased, is used as an element name under
            // label and info; for example a value "ENG" looks up ./label/eng.
            string serverlang = this._cfgConfig.GetValue(this._cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower();

            // Maps the raw status to display text: "run" and "stop" use localized labels,
            // "notmanaged" shows the server's own state/info text, and any other value shows the
            // unknown-state label.
            if (state == "run")
                state = this._txtHelper.GetText("lblStateStart");
            else if (state == "notmanaged")
                state = statetext;
            else if (state == "stop")
                state = this._txtHelper.GetText("lblStateStop");
            else
                state = this._txtHelper.GetText("lblStateUnknow");

            // Label lookup order is the console language, then eng, then fra.
            if (node.SelectSingleNode("./label/" + serverlang) != null)
                label = node.SelectSingleNode("./label/" + serverlang).InnerText;
            else if (node.SelectSingleNode("./label/eng") != null)
                label = node.SelectSingleNode("./label/eng").InnerText;
            else if (node.SelectSingleNode("./label/fra") != null)
                label = node.SelectSingleNode("./label/fra").InnerText;
            else
                label = node.SelectSingleNode("./label/" + serverlang).InnerText;

            // The description follows the same fallback order as the label.
            if (node.SelectSingleNode("./info/" + serverlang) != null)
                description = node.SelectSingleNode("./info/" + serverlang).InnerText;
            else if (node.SelectSingleNode("./info/eng") != null)
                description = node.SelectSingleNode("./info/eng").InnerText;
            else if (node.SelectSingleNode("./info/fra") != null)
                description = node.SelectSingleNode("./info/fra").InnerText;
            else
                description = node.SelectSingleNode("./info/" + serverlang).InnerText;

            // A non-empty servicename attribute replaces the localized description in the last
            // column.
            if(!string.IsNullOrEmpty(servicename))
            {
                description = servicename;
            }

            ListViewItem lvi = new ListViewItem(new string[] { label, id, state, description });
            // The raw node is kept so the selection and click handlers can read the untranslated
            // status attribute.
            lvi.Tag = node;
            return lvi;
        }

        /// <summary>
        /// Sets the buttons from the selection: one row uses its raw status, several rows enable
        /// everything (the click handler filters each item), and none leaves only refresh.
        /// </summary>
        private void ListView1SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listView1.SelectedItems?.Count == 1)
            {
                // Reads the raw status, not the translated cell text, so the switch below compares
                // the server's own values.
                string state = ((XmlNode)this.listView1.SelectedItems[0].Tag).SelectSingleNode("./state").Attributes["status"].InnerText;
                this.btStart.Enabled = false;
                this.btStop.Enabled = false;
                this.btRestart.Enabled = false;
                // All actions are reset first; the switch then turns on only those the status
                // allows.
                this.btRefresh.Enabled = true;
                switch (state)
                {
                    // A running service can be stopped or restarted but not started again.
                    case "run":
                        this.btStart.Enabled = false;
                        this.btStop.Enabled = true;
                        this.btRestart.Enabled = true;
                        break;
                    case "notmanaged":
                        this.btStart.Enabled = false;
                        this.btStop.Enabled = false;
                        this.btRestart.Enabled = false;
                        break;
                    // Only the literal "unknow" disables everything; other unrecognized statuses
                    // fall to the default case.
                    case "unknow":
                        this.btStart.Enabled = false;
                        this.btStop.Enabled = false;
                        this.btRestart.Enabled = false;
                        break;
                    // Any other status, such as "stop", allows only Start.
                    default:
                        this.btStart.Enabled = true;
                        this.btStop.Enabled = false;
                        this.btRestart.Enabled = false;
                        break;
                }
            }
            else if (this.listView1.SelectedItems?.Count > 1)
            {
                this.btStart.Enabled = true;
                this.btStop.Enabled = true;
                this.btRestart.Enabled = true;
                this.btRefresh.Enabled = true;
            }
            else
            {
                this.btStart.Enabled = false;
                this.btStop.Enabled = false;
                this.btRestart.Enabled = false;
                this.btRefresh.Enabled = true;
            }
        }

        /// <summary>
        /// Affiche l'aide
        /// </summary>
        public void HelpWeb(object sender, EventArgs e)
        {
            ((HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", this._cfgConfig)).ShowHelpTopic(new Button(), "CONSOLE/SRVWEB.htm");
        }

        /// <summary>
        /// Runs the clicked action on the selection, then calls Refresh_ButtonClick; with nothing
        /// selected only the refresh button does anything.
        /// </summary>
        private void ToolBar1ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (this.listView1.SelectedItems != null && this.listView1.SelectedItems.Count == 1)
            {
                // The service id is taken from the second cell, which BuildNodeLine fills from the
                // node's id attribute.
                string idservice = this.listView1.SelectedItems[0].SubItems[1].Text;
                switch (this.toolBar1.Buttons.IndexOf(e.Button))
                {
                    case 0: // START
                        this.StartSvc(idservice);
                        break;
                    case 1: // STOP
                        this.StopSvc(idservice);
                        break;
                    case 2: // RESTART
                        // Restart starts the service again only if the stop request returned true.
                        if (this.StopSvc(idservice))
                        {
                            this.StartSvc(idservice);
                        }
                        break;
                    case 3: // rien
                        break;
                    case 4: // REFRESH
                        break;
                }

                // Called after any button on a single selection, including refresh, whose own case
                // does nothing.
                this.Refresh_ButtonClick(null, null);
            }
            else if (this.listView1.SelectedItems?.Count > 1)
            {
                foreach (ListViewItem item in this.listView1.SelectedItems)
                {
                    string idservice = item.SubItems[1].Text;
                    // With several rows the buttons are all enabled, so each item's raw status
                    // decides here whether the action applies to it.
                    string state = ((XmlNode)item.Tag).SelectSingleNode("./state").Attributes["status"].InnerText;

                    switch (this.toolBar1.Buttons.IndexOf(e.Button))
                    {
                        case 0: // START
                            // Start skips services that are running, not managed or in the
                            // "unknow" state.
                            if ((state != "run") && (state != "notmanaged") && (state != "unknow"))
                            {
                                this.StartSvc(idservice);
                            }
                            break;
                        case 1: // STOP
                            if (state == "run")
                            {
                                this.StopSvc(idservice);
                            }
                            break;
                        case 2: // RESTART
                            // A running service is stopped, then started if the stop succeeded; a
                            // startable stopped service is just started.
                            if (state == "run")
                            {
                                if (this.StopSvc(idservice))
                                {
                                    this.StartSvc(idservice);
                                }
                            }
                            else if ((state != "run") && (state != "notmanaged") && (state != "unknow"))
                            {
                                this.StartSvc(idservice);
                            }
                            break;
                        case 3: // rien
                            break;
                        case 4: // REFRESH
                            break;
                    }
                }

                // A single call after the loop, not one per service.
                this.Refresh_ButtonClick(null, null);
            }
            else if (e.Button == this.btRefresh)
            {
                this.Refresh_ButtonClick(null, null);
            }
        }

        /// <summary>
        /// Sends one command for one service over a fresh connection and returns false if the
        /// server cannot be loaded, the connection fails or the reply is not "OK"; true otherwise.
        /// Each failure also shows a message box.
        /// </summary>
        public bool LaunchCmd(string pstrCommand, string pstrIdSvc, string pstrArgs)
        {
            // construit la requete de demarrage des services
            bool result = true;
            // Resolves the server the same way Launch does.
            IServer serverconsole = ServerProvider.GetServer(this._xmlWebServer.DocumentElement.SelectSingleNode("./module/component.web.servername").InnerText, this._cfgConfig);
            if (this._webCtrl.LoadServer(serverconsole, this._cfgConfig))
            {
                ISadFsq adxCnx = ClientBuilder.NewSadfsq(serverconsole, this._cfgConfig);
                string resultcnx = adxCnx.Connect();
                if (resultcnx != AdxServer.CST_RESPONSE_OK)
                {
                    result = false;
                    this._webScopePane.Console.SetStatusText(this._txtHelper.GetText("errConnectEchec"));
                    MessageBox.Show(this._txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + resultcnx, this._txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // execution de la commande
                    if (pstrCommand == "start")
                        this._webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, this._txtHelper.GetText("msgCommandLaunchStart"));
                    else
                        this._webScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, this._txtHelper.GetText("msgCommandLaunchStop"));
                    XmlDocument xmlRequest = new XmlDocument();
                    // SecurityElement.Escape turns quotes, ampersands and angle brackets into
                    // entities so the command and id stay inside their attribute values; for
                    // example an id a"b is written as a&quot;b.
                    xmlRequest.LoadXml("<x3webadmin><request id=\"" + SecurityElement.Escape(pstrCommand) + "\"><data><services><service id=\"" + SecurityElement.Escape(pstrIdSvc) + "\"/></services></data></request></x3webadmin>");
                    XmlDocument xmlReply = null;
                    resultcnx = this._webCtrl.AdxAdminRequest(this._xmlWebServer, adxCnx, xmlRequest, out xmlReply);
                    if (resultcnx != "OK")
                    {
                        result = false;
                        this._webScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(this._txtHelper.GetText("errCommandLaunch") + Config.LocalPlatformBr + resultcnx, this._txtHelper.GetText("errCommandLaunch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // This close runs whether or not the request succeeded; the connection is then
                    // closed explicitly because it is not in a using block.
                    this._webScopePane.Console.FastDialog.CloseAlert();
                    adxCnx.Close();
                }
            }
            else
                result = false;
            return result;
        }

        /// <summary>
        /// Sends a start command with no arguments; the result tells restart whether to go on.
        /// </summary>
        public bool StartSvc(string pstrIdSvc)
        {
            return this.LaunchCmd("start", pstrIdSvc, null);
        }

        /// <summary>
        /// Sends a stop command; restart starts the service only when this returns true.
        /// </summary>
        public bool StopSvc(string pstrIdSvc)
        {
            return this.LaunchCmd("stop", pstrIdSvc, null);
        }

        #endregion Methodes
    }
}
