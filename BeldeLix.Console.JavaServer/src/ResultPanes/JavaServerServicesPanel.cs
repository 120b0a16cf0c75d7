/*
 * Lists the services of a Java server and lets the user start, stop or restart one. Launch
 * connects through a client built for the server named in the module XML, sends a getservices
 * request and adds one row per returned service node, keeping that node in the row's Tag.
 * Selecting a row reads the raw status from that node to decide which toolbar buttons are enabled.
 * A button click passes the row's Id column to LaunchCmd, which opens its own connection, sends a
 * start or stop request and closes it. Load clears the list and resets the buttons before the base
 * class loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using log4net;

namespace BeldeLix.Console.JavaServer.ResultPanes
{
	/// <summary>
	/// Result pane for the SERVICES screen; the text helper, configuration, module XML, controller,
	/// scope pane and the panelMain, panel1, labelMainTitle and icoSol controls all come from
	/// JavaServerPanelBase.
	/// </summary>
	internal class JavaServerServicesPanel : JavaServerPanelBase
	{
	    static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	    /// <summary>
	    /// Built and given an icon and tooltip, but never added to toolBar1 and hidden in the
	    /// constructor.
	    /// </summary>
	    private ToolBarButton btStartArgs;
	    private ToolBarButton btStart;
	    /// <summary>
	    /// Owns imageList1, which is created against this container.
	    /// </summary>
	    private System.ComponentModel.IContainer components;
	    private ImageList imageList1;
	    private ToolBarButton btRefresh;
	    /// <summary>
	    /// Separator that holds index 3 in toolBar1, between btRestart and btRefresh.
	    /// </summary>
	    private ToolBarButton toolBarButton1;
	    private ToolBarButton btRestart;
	    private ToolBarButton btStop;
	    private ToolBar toolBar1;
	    private ColumnHeader column4;
	    private ColumnHeader column3;
	    private ColumnHeader column2;
	    private ColumnHeader column1;
	    /// <summary>
	    /// One row per service, with columns label, id, state and description; each row's Tag holds
	    /// its service XmlNode.
	    /// </summary>
	    private ListView listView1;

	    public JavaServerServicesPanel(ModuleJavaServer pmodJavaServer, XmlDocument pxmlJavaServer,
	        Config pConfig) : base(pmodJavaServer, pxmlJavaServer, pConfig)
	    {
	        // Controls must exist before the localized texts and icons below are assigned to them.
	        InitializeComponent();

	        labelMainTitle.Text = _txtHelper.GetText("tbcAdminSvc");
	        icoSol.Image = ((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "services32.ico", _cfgConfig)).ToBitmap();
	        column1.Text = _txtHelper.GetText("hdrServices");
	        column2.Text = _txtHelper.GetText("hdrId");
	        column3.Text = _txtHelper.GetText("hdrState");
	        column4.Text = _txtHelper.GetText("hdrDescription");

	        // start16.ico is added twice so that index 1 exists for btStartArgs and the stop,
	        // restart and refresh icons land on indexes 2, 3 and 4 as assigned below.
	        imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "start16.ico", _cfgConfig));
	        imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "start16.ico", _cfgConfig));
	        imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "stop16.ico", _cfgConfig));
	        imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "restart16.ico", _cfgConfig));
	        imageList1.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig));

	        btStart.ImageIndex = 0;
	        btStartArgs.ImageIndex = 1;
	        btStop.ImageIndex = 2;
	        btRestart.ImageIndex = 3;
	        btRefresh.ImageIndex = 4;

	        string strWebappVers = _xmlJavaServer.DocumentElement.SelectSingleNode("./module/component.serverjava.version").InnerText;
            btStartArgs.Visible = false;

	        btStart.ToolTipText = _txtHelper.GetText("tipSvcStart");
	        btStartArgs.ToolTipText = _txtHelper.GetText("tipSvcStartArgs");
	        btStop.ToolTipText = _txtHelper.GetText("tipSvcStop");
	        btRestart.ToolTipText = _txtHelper.GetText("tipSvcRestart");
	        btRefresh.ToolTipText = _txtHelper.GetText("tipSvcActu");
	    }

	    /// <summary>
	    /// Builds no controls: InitializeComponent and the resource setup run only in the other
	    /// constructor.
	    /// </summary>
	    public JavaServerServicesPanel()
	    {
	    }

	    /// <summary>
	    /// toolBar1 takes btStart, btStop, btRestart, the separator and btRefresh in that order,
	    /// and ToolBar1ButtonClick depends on those positions; listView1 fills the rest of
	    /// panelMain.
	    /// </summary>
	    private void InitializeComponent()
	    {
	        this.components = new System.ComponentModel.Container();
	        this.toolBar1 = new System.Windows.Forms.ToolBar();
	        this.btStart = new System.Windows.Forms.ToolBarButton();
	        this.btStartArgs = new System.Windows.Forms.ToolBarButton();
	        this.btStop = new System.Windows.Forms.ToolBarButton();
	        this.btRestart = new System.Windows.Forms.ToolBarButton();
	        this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
	        this.btRefresh = new System.Windows.Forms.ToolBarButton();
	        this.imageList1 = new System.Windows.Forms.ImageList(this.components);
	        this.listView1 = new System.Windows.Forms.ListView();
	        this.column1 = new System.Windows.Forms.ColumnHeader();
	        this.column2 = new System.Windows.Forms.ColumnHeader();
	        this.column3 = new System.Windows.Forms.ColumnHeader();
	        this.column4 = new System.Windows.Forms.ColumnHeader();
	        this.panel1.SuspendLayout();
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
	        this.toolBar1.Size = new System.Drawing.Size(574, 28);
	        this.toolBar1.TabIndex = 0;
	        this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar1ButtonClick);
	        // 
	        // toolBarButton1
	        // 
	        this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
	        // 
	        // imageList1
	        // 
	        this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
	        this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
	        this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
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
	        this.listView1.MultiSelect = false;
	        this.listView1.Location = new System.Drawing.Point(3, 31);
	        this.listView1.Name = "listView1";
	        this.listView1.Size = new System.Drawing.Size(574, 398);
	        this.listView1.SmallImageList = this.imageList1;
	        this.listView1.TabIndex = 1;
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
	        // JavaServerServicesPanel
	        // 
	        this.Name = "JavaServerServicesPanel";
	        this.panel1.ResumeLayout(false);
	        this.panelMain.ResumeLayout(false);
	        this.panelMain.PerformLayout();
	        this.ResumeLayout(false);

	    }

		/// <summary>
		/// Adds no action menu entries for this screen.
		/// </summary>
		protected override void ConstructActionMenu()
		{
		}

		protected override JavaServerScreenType ScreenType
		{
			get
			{
				return JavaServerScreenType.SERVICES;
			}
	    }

        /// <summary>
        /// Start, stop and restart stay disabled until a row is selected, since they act on the
        /// selected service.
        /// </summary>
        public override bool Load()
        {
            this.listView1.Items.Clear();

            btStart.Enabled = false;
            btStop.Enabled = false;
            btRestart.Enabled = false;
            btRefresh.Enabled = true;
            
            return base.Load();
        }

	    /// <summary>
	    /// Returns without touching the list when LoadServer fails or the connection does not
	    /// answer with the OK constant.
	    /// </summary>
	    public override void Launch()
	    {
            IServer trgtServer = ServerProvider.GetServer(_xmlJavaServer.DocumentElement.SelectSingleNode("./module/component.serverjava.servername").InnerText, _cfgConfig);
            if (_javaserverCtrl.LoadServer(trgtServer, _cfgConfig) )
		    {
		        ISadFsq javaclient = ClientBuilder.NewSadfsq(trgtServer, _cfgConfig);
                string strResp = javaclient.Connect();
                if (strResp != AdxServer.CST_RESPONSE_OK)
                {
                    _javaserverScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
                    MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + strResp,
                        _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The info alert stays open during the request and is closed after the rows are
                // built or the error is shown.
                _javaserverScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgLoadJavaServerServices"));

                // RETRIEVE THE CONTENT
                XmlDocument xmlResult;
                strResp = _javaserverCtrl.AdxAdminRequest(_xmlJavaServer, javaclient, _javaserverCtrl.GetXmlRequest(_xmlJavaServer, "getservices"), out xmlResult);
                // The reply status is compared with the literal "OK"; anything else is shown to
                // the user in an error box and no rows are added.
                if (strResp == "OK")
                {
				    XmlNodeList nodeRows = xmlResult.SelectNodes("/x3webadmin/reply/data/services/service");
				    // An empty services list leaves the list view empty, since Load has already
				    // cleared it.
				    if (nodeRows.Count > 0)
				    {
				        foreach (XmlNode objNode in nodeRows)
				        {
				            string strLabel = "";
				            // Each service node needs an id attribute, a state child with a status
				            // attribute and a state/info child; a missing one throws
				            // NullReferenceException.
				            string strId = objNode.Attributes["id"].InnerText;
				            string strState = objNode.SelectSingleNode("./state").Attributes["status"].InnerText;
				            string strStateInfo = objNode.SelectSingleNode("./state/info").InnerText;
				            string strInfo = "";
				            // The configured language code, lowercased, is used as a child element
				            // name to pick the localized label and description.
				            string strLang = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(
				                    ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower();

				            // Status "run" shows the localized started text, "notmanaged" shows
				            // the server's own state info text, and every other status shows the
				            // localized stopped text.
				            if (strState == "run")
				            {
				                strState = _txtHelper.GetText("lblStateStart");
				            }
                            else if (strState == "notmanaged")
                            {
                                strState = strStateInfo;
                            }
                            else
                            {
				                strState = _txtHelper.GetText("lblStateStop");
				            }

				            // Fallback order is the configured language, then eng, then fra, then
				            // the label element itself; for example with language "ita" and a
				            // label holding only eng and fra children, the eng text is used.
				            if (objNode.SelectSingleNode("./label/" + strLang) != null)
				            {
				                strLabel = objNode.SelectSingleNode("./label/" + strLang).InnerText;
				            }
				            else if (objNode.SelectSingleNode("./label/eng") != null)
				            {
				                strLabel = objNode.SelectSingleNode("./label/eng").InnerText;
				            }
				            else if (objNode.SelectSingleNode("./label/fra") != null)
				            {
				                strLabel = objNode.SelectSingleNode("./label/fra").InnerText;
				            }
				            else if (objNode.SelectSingleNode("./label") != null)
				            {
				                // A label with no matching child yields the concatenated text of
				                // all its children, or its own text when it has none.
				                strLabel = objNode.SelectSingleNode("./label").InnerText;
				            }

				            if (objNode.SelectSingleNode("./info/" + strLang) != null)
				            {
				                strInfo = objNode.SelectSingleNode("./info/" + strLang).InnerText;
				            }
				            else if (objNode.SelectSingleNode("./info/eng") != null)
				            {
				                strInfo = objNode.SelectSingleNode("./info/eng").InnerText;
				            }
				            else if (objNode.SelectSingleNode("./info/fra") != null)
				            {
				                strInfo = objNode.SelectSingleNode("./info/fra").InnerText;
				            }
				            else if (objNode.SelectSingleNode("./info") != null)
				            {
				                strInfo = objNode.SelectSingleNode("./info").InnerText;
				            }
				            ListViewItem itemFonction = new ListViewItem(new [] { strLabel, strId, strState, strInfo } );
							// The node is kept so the selection handler can read the raw status
							// rather than the translated text in the state column.
							itemFonction.Tag = objNode;
							this.listView1.Items.Add(itemFonction);
				        }
				    }
                }
                else
                {
                    _javaserverScopePane.Console.FastDialog.CloseAlert();
					MessageBox.Show(_txtHelper.GetText("errLoadJavaServerServices") + Config.LocalPlatformBr + strResp,
						_txtHelper.GetText("errCommandLaunch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
                _javaserverScopePane.Console.FastDialog.CloseAlert();

                // CLOSE JAVA CONNECTS
                javaclient.Close();
		    }
	    }

        private void ListView1SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null SelectedItems makes the comparison false and falls to the branch that
            // disables every button.
            if (listView1.SelectedItems?.Count > 0)
			{
				XmlNode nodeItem = (XmlNode) listView1.SelectedItems[0].Tag;
				string strState = nodeItem.SelectSingleNode("./state").Attributes["status"].InnerText;
				btStart.Enabled = false;
				btStop.Enabled = false;
				btRestart.Enabled = false;
				btRefresh.Enabled = true;
				// "run" allows stop and restart; "notmanaged" and "unknow" allow nothing; any
				// other status allows only start. Refresh stays enabled in every case.
				switch (strState)
				{
				    case "run":
				        btStart.Enabled = false;
				        btStop.Enabled = true;
				        btRestart.Enabled = true;
				        break;
				    case "notmanaged":
				        btStart.Enabled = false;
				        btStop.Enabled = false;
				        btRestart.Enabled = false;
				        break;
				    case "unknow":
				        btStart.Enabled = false;
				        btStop.Enabled = false;
				        btRestart.Enabled = false;
				        break;
				    default:
				        btStart.Enabled = true;
				        btStop.Enabled = false;
				        btRestart.Enabled = false;
				        break;
				}
			}
			else
			{
				// With no selection even refresh is disabled.
				btStart.Enabled = false;
				btStop.Enabled = false;
				btRestart.Enabled = false;
				btRefresh.Enabled = false;
			}

        }

		/// <summary>
		/// Shows the SRVJAVA topic of the help file; if the help resource comes back null the
		/// null-conditional call does nothing.
		/// </summary>
		public void HelpJavaServer(Object sender, EventArgs e)
		{
			((HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig))?.ShowHelpTopic(new Button(), "CONSOLE/SRVJAVA.htm");
		}

        private void ToolBar1ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Every button, refresh included, acts only while a row is selected.
            if (listView1.SelectedItems != null && listView1.SelectedItems.Count > 0)
            {
                // Subitem 1 is the Id column filled from the service's id attribute.
                string strIdSvc = listView1.SelectedItems[0].SubItems[1].Text;
                // Positions follow toolBar1's button order: 0 start, 1 stop, 2 restart, 3
                // separator with no action, 4 refresh.
                switch (this.toolBar1.Buttons.IndexOf(e.Button))
                {
                    case 0:  //btStart
                        StartSvc(strIdSvc);
                        break;
                    case 1: //btStop
                        StopSvc(strIdSvc);
                        break;
                    case 2: //btRestart
                        // Start is sent only when the stop request returned true, so a failed stop
                        // leaves the service as it was.
                        if (StopSvc(strIdSvc))
                        {
                            StartSvc(strIdSvc);
                        }
                        break;
                    case 4: //btRefresh
                            Refresh_ButtonClick(null, null);
                            break;
                }

                // Runs after every button, so the list is refreshed once more after each start,
                // stop or restart.
                Refresh_ButtonClick(null, null); 
            }
        }


        /// <summary>
        /// Returns false when LoadServer fails, the connection is refused or the reply is not "OK",
        /// and true otherwise; each call opens and closes its own connection.
        /// </summary>
        public bool LaunchCmd(string pstrCommand, string pstrIdSvc, string pstrArgs)
        {
            bool bOk = true;
            if (log.IsInfoEnabled) log.Info(MethodBase.GetCurrentMethod().Name);
            IServer trgtServer = ServerProvider.GetServer(_xmlJavaServer.DocumentElement.SelectSingleNode("./module/component.serverjava.servername").InnerText, _cfgConfig);
            if (_javaserverCtrl.LoadServer(trgtServer, _cfgConfig) )
            {
                ISadFsq javaclient = ClientBuilder.NewSadfsq(trgtServer, _cfgConfig);
                string strResp = javaclient.Connect();
                if (strResp != AdxServer.CST_RESPONSE_OK)
                {
                    bOk = false;
                    _javaserverScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
                    MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + strResp, _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Any command other than "start" shows the stop message.
                    if (pstrCommand == "start")
                    {
                        _javaserverScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgCommandLaunchStart"));
                    }
                    else
                    {
                        _javaserverScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgCommandLaunchStop"));
                    }

                    XmlDocument xmlRequest = new XmlDocument();
                    // SecurityElement.Escape turns &, <, >, quote and apostrophe in the service id
                    // into entities so the id cannot break the request XML.
                    xmlRequest.LoadXml("<x3webadmin><request id=\"" + pstrCommand + "\"><data><services><service id=\"" + SecurityElement.Escape(pstrIdSvc) + "\"/></services></data></request></x3webadmin>");

                    XmlDocument xmlResult;
                    strResp = _javaserverCtrl.AdxAdminRequest(_xmlJavaServer, javaclient, xmlRequest, out xmlResult);
                    if (strResp != "OK")
                    {
                        bOk = false;
                        _javaserverScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(_txtHelper.GetText("errCommandLaunch") + Config.LocalPlatformBr + strResp, _txtHelper.GetText("errCommandLaunch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // The connection is closed only on this path, after a successful connect.
                    _javaserverScopePane.Console.FastDialog.CloseAlert();
                    // CLOSE JAVA CONNECTS
                    javaclient.Close();
                }
            }
            else
            {
                bOk = false;
            }

            return bOk;
        }

        public bool StartSvc(string pstrIdSvc)
        {
            return LaunchCmd("start", pstrIdSvc, null);
        }

        public bool StopSvc(string pstrIdSvc)
        {
            return LaunchCmd("stop", pstrIdSvc, null);
        }

        /// <summary>
        /// Asks the user for a start argument string and then sends a start command for the
        /// service.
        /// </summary>
        public bool StartSvcArgs(string pstrIdSvc)
        {
            bool bOk = true;
            string strTitle = _txtHelper.GetText("lblJavaServerArgs");
            string strTitleHelp = _txtHelper.GetText("msgJavaServerArgs");
            XmlDocument docArg = new XmlDocument();
            // The label and info elements start empty and get one child each, named after the
            // configured language code, for the edit form to read.
            docArg.LoadXml("<param id=\"webargs\"><label></label><info></info><value_current></value_current><value_init></value_init></param>");
            // INFO
            XmlNode nodelabel = docArg.CreateElement(_cfgConfig.GetValue(_cfgConfig.GetModuleParameter(
                    ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
            nodelabel.InnerText = strTitle;
            docArg.SelectSingleNode("/param/label").AppendChild(nodelabel);
            nodelabel = docArg.CreateElement(_cfgConfig.GetValue(_cfgConfig.GetModuleParameter(
                    ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
            nodelabel.InnerText = strTitleHelp;
            docArg.SelectSingleNode("/param/info").AppendChild(nodelabel);
            // TYPE
            XmlDocument docArgType = new XmlDocument();
            // Declares the edited value as a string datatype for EditValueForm.
            docArgType.LoadXml("<datatype id=\"string\"><type>A</type><format>K:250X</format></datatype>");

            EditValueForm frmValue = new EditValueForm(docArg.DocumentElement, docArgType.DocumentElement, "webargs", _cfgConfig);
            // Cancelling the dialog sends nothing and returns true.
            if (frmValue.ShowDialog() == DialogResult.OK)
            {
                bOk = LaunchCmd("start", pstrIdSvc, frmValue.StrValue);
            }
            return bOk;
        }
	}
}
