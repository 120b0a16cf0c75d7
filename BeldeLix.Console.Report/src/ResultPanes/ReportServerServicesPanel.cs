/*
 * Shows the services of one report server in a list and lets the user start a service, start it
 * with arguments, stop it or restart it. Launch connects to the server named in the module XML,
 * sends a "getservices" request and adds one row per returned service element, with that element
 * kept in the row's Tag. Selecting a row enables toolbar buttons according to the element's raw
 * status, and a toolbar click resolves a service id and sends a start or stop request through
 * LaunchCmd. Load clears the list, and Launch only appends rows, so Load has to run before Launch.
 */
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Report.Controller;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace BeldeLix.Console.Report.ResultPanes
{
	/// <summary>
	/// Description résumée de ReportServerServicesPanel.
	/// </summary>
	public class ReportServerServicesPanel: ReportPanelBase
	{
		private System.Windows.Forms.ToolBarButton btStartArgs;
		private System.Windows.Forms.ToolBarButton btStart;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Used as the toolbar's ImageList and as the list's SmallImageList; the constructor fills
		/// it, and the button ImageIndex values depend on the order of those additions.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton btRefresh;
		/// <summary>
		/// This separator sits at toolbar position 4, so the refresh button is at position 5, and
		/// ToolBar1ButtonClick dispatches on those positions.
		/// </summary>
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton btRestart;
		private System.Windows.Forms.ToolBarButton btStop;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ColumnHeader column5;
		private System.Windows.Forms.ColumnHeader column4;
		private System.Windows.Forms.ColumnHeader column3;
		private System.Windows.Forms.ColumnHeader column2;
		private System.Windows.Forms.ColumnHeader column1;
		private System.Windows.Forms.ListView listViewServices;
		
		/// <summary>
		/// InitializeComponent must run first, because every localized text and icon below is
		/// assigned to controls it creates.
		/// </summary>
		public ReportServerServicesPanel(ModuleReportServer pmodReportServer, XmlDocument pxmlReportServer, String profileId, Config pConfig): base(pmodReportServer, pxmlReportServer, profileId, pConfig)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			
			labelMainTitle.Text     =     _txtHelper.GetText("tbcAdminSvc");
			icoSol.Image            =     (System.Drawing.Bitmap)  ((System.Drawing.Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "services32.ico", _cfgConfig)).ToBitmap();
			
			column1.Text = _txtHelper.GetText("hdrServices");
			column2.Text = _txtHelper.GetText("hdrId");
			column3.Text = _txtHelper.GetText("hdrState");
			column4.Text = _txtHelper.GetText("hdrDescription");
			column5.Text = _txtHelper.GetText("hdrUser");

			// The add order sets the icon indices: start 0, start with args 1, stop 2, restart 3,
			// refresh 4. The ImageIndex assignments that follow rely on this order.
			imageList1.Images.Add((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "start16.ico", _cfgConfig));
			imageList1.Images.Add((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "startargs16.ico", _cfgConfig));
			imageList1.Images.Add((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "stop16.ico", _cfgConfig));
			imageList1.Images.Add((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "restart16.ico", _cfgConfig));
			imageList1.Images.Add((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig));

			btStart.ImageIndex     =     0;
			btStartArgs.ImageIndex =     1;
			btStop.ImageIndex      =     2;
			btRestart.ImageIndex   =     3;
			btRefresh.ImageIndex   =     4;
			
			btStart.ToolTipText    =     _txtHelper.GetText("tipSvcStart");
			btStartArgs.ToolTipText=     _txtHelper.GetText("tipSvcStartArgs");
			btStop.ToolTipText     =     _txtHelper.GetText("tipSvcStop");
			btRestart.ToolTipText  =     _txtHelper.GetText("tipSvcRestart");
			btRefresh.ToolTipText  =     _txtHelper.GetText("tipSvcActu");

			// Only these three buttons get localized captions; btStartArgs and btRefresh keep the
			// captions set in InitializeComponent.
			btStart.Text           =     _txtHelper.GetText("lblStart");
			btRestart.Text         =     _txtHelper.GetText("tipRunReStart");
			btStop.Text            =     _txtHelper.GetText("tipRunStop");
		}
		
		/// <summary>
		/// This constructor does not call InitializeComponent, so every control field stays null on
		/// an instance built this way.
		/// </summary>
		public ReportServerServicesPanel()
		{
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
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
			this.listViewServices = new System.Windows.Forms.ListView();
			this.column1 = new System.Windows.Forms.ColumnHeader();
			this.column2 = new System.Windows.Forms.ColumnHeader();
			this.column3 = new System.Windows.Forms.ColumnHeader();
			this.column4 = new System.Windows.Forms.ColumnHeader();
			this.column5 = new System.Windows.Forms.ColumnHeader();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.icoSol)).BeginInit();
			this.panelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Size = new System.Drawing.Size(700, 500);
			// 
			// labelRightTitle
			// 
			this.labelRightTitle.Size = new System.Drawing.Size(350, 16);
			// 
			// labelServerVersion
			// 
			this.labelServerVersion.Size = new System.Drawing.Size(260, 16);
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.listViewServices);
			this.panelMain.Controls.Add(this.toolBar1);
			this.panelMain.Size = new System.Drawing.Size(684, 436);
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.btStart,
            this.btStartArgs,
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
			this.toolBar1.Size = new System.Drawing.Size(674, 42);
			this.toolBar1.TabIndex = 0;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar1ButtonClick);
			// 
			// btStart
			// 
			this.btStart.Name = "btStart";
			this.btStart.Text = "Start";
			// 
			// btStartArgs
			// 
			this.btStartArgs.Name = "btStartArgs";
			this.btStartArgs.Text = "Start with args";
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
			// listView1
			// 
			this.listViewServices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.column1,
            this.column2,
            this.column3,
            this.column4,
            this.column5});
			this.listViewServices.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewServices.FullRowSelect = true;
			this.listViewServices.GridLines = true;
			this.listViewServices.Location = new System.Drawing.Point(3, 45);
			this.listViewServices.MultiSelect = false;
			this.listViewServices.Name = "listView1";
			this.listViewServices.Size = new System.Drawing.Size(674, 384);
			this.listViewServices.SmallImageList = this.imageList1;
			this.listViewServices.TabIndex = 1;
			this.listViewServices.UseCompatibleStateImageBehavior = false;
			this.listViewServices.View = System.Windows.Forms.View.Details;
			this.listViewServices.SelectedIndexChanged += new System.EventHandler(this.ListView1SelectedIndexChanged);
			// 
			// column1
			// 
			this.column1.Width = 250;
			// 
			// column2
			// 
			this.column2.Width = 160;
			// 
			// column3
			// 
			this.column3.Width = 60;
			// 
			// column4
			// 
			this.column4.Width = 140;
			// 
			// column5
			// 
			this.column5.Width = 160;
			// 
			// ReportServerServicesPanel
			// 
			this.Name = "ReportServerServicesPanel";
			this.Size = new System.Drawing.Size(700, 500);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.icoSol)).EndInit();
			this.panelMain.ResumeLayout(false);
			this.panelMain.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Left empty, so this panel adds no action menu entries and its actions are reached only
		/// through the toolbar.
		/// </summary>
		protected override void ConstructActionMenu()
		{
		}

		protected override ReportScreenType ScreenType
		{
			get { return ReportScreenType.SERVICES; }
		}
		
		/// <summary>
		/// Clears the rows and leaves only refresh enabled, so no action can target a stale row
		/// until a new selection is made. The result comes from base.Load.
		/// </summary>
		public override bool Load()
		{
			this.listViewServices.Items.Clear();
			this.btStart.Enabled = false;
			this.btStartArgs.Enabled = false;
			this.btStop.Enabled = false;
			this.btRestart.Enabled = false;
			this.btRefresh.Enabled = true;
			return base.Load();
		}
		
		/// <summary>
		/// Returns silently if LoadServer fails. On a failed connect it sets the status text,
		/// traces the error, shows a message box and returns, without touching the list.
		/// </summary>
		public override void Launch()
		{
			IServer ptrServer = ServerProvider.GetServer(this._xmlReportServer.DocumentElement.SelectSingleNode("./module/component.report.servername").InnerText, this._cfgConfig);
			if (!_reportCtrl.LoadServer(ptrServer, this._cfgConfig))
			{
				return;
			}
			// The using block disposes the connection on every exit path, including the early
			// return after a failed connect.
			using (ISadFsq pServer = ClientBuilder.NewSadfsq(ptrServer, this._cfgConfig))
			{
				String strReply = ((IFSServer)pServer).Connect();
				if (strReply != AdxServer.CST_RESPONSE_OK)
				{
					String strMessage = this._txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + strReply;
					this._reportScopePane.Console.SetStatusText(this._txtHelper.GetText("errConnectEchec"));
						_traceHelper.Error(strMessage as Object);
					System.Windows.Forms.MessageBox.Show(strMessage, this._txtHelper.GetText("errConnectEchec"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}
				// This progress alert stays open while the request runs and is closed after the
				// reply is handled, whether it succeeded or failed.
				this._reportScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, this._txtHelper.GetText("msgLoadReportServices"));

				XmlDocument docReply;
				//Analyse que doit-on faire? Requete en direct ou print proxy
				if (_reportCtrl.IsPrintDirectMode(this._xmlReportServer))
				{
					PrintRequestDirectMode printReq = new PrintRequestDirectMode(this._xmlReportServer, pServer, _cfgConfig, this._traceHelper);
					strReply = printReq.GetReply(PrintRequestDirectMode.ActionEnum.GetServices, _reportCtrl.GetXmlRequest(this._xmlReportServer, "getservices"), out docReply, _reportCtrl.ProfileId, true);
				}
				else
				{
					strReply = this._reportCtrl.AdxAdminRequest(this._xmlReportServer, pServer, this._reportCtrl.GetXmlRequest(this._xmlReportServer, "getservices"), out docReply);
				}

				// A reply string of exactly "OK" is the only case in which docReply is read. Any
				// other reply is shown to the user after the localized load-error text.
				if (strReply == "OK")
				{
					// Each matching service element becomes one row, in document order. An empty
					// result leaves the list as Load left it.
					XmlNodeList xmlNodesSvc = docReply.SelectNodes("/x3webadmin/reply/data/services/service");
					if (xmlNodesSvc.Count > 0)
					{
						foreach (XmlNode xmlNodeSvc in xmlNodesSvc)
						{
							System.Windows.Forms.ListViewItem lvi = BuildViewItem(xmlNodeSvc);
							this.listViewServices.Items.Add(lvi);
						}
					}
				}
				else
				{
					// Closing the alert here means it is gone before the modal message box
					// appears.
					this._reportScopePane.Console.FastDialog.CloseAlert();
					System.Windows.Forms.MessageBox.Show(this._txtHelper.GetText("errLoadReportServices") + Config.LocalPlatformBr + strReply, this._txtHelper.GetText("errCommandLaunch"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				this._reportScopePane.Console.FastDialog.CloseAlert();
			}
		}

		/// <summary>
		/// Expects an "id" attribute and a state child with a "status" attribute; without them the
		/// dereference throws. The columns are filled in header order: name, id, state,
		/// description, user. The name is "fullname" plus ": port" when a port exists, so "Print"
		/// with port "1890" gives "Print: 1890".
		/// </summary>
		private System.Windows.Forms.ListViewItem BuildViewItem(System.Xml.XmlNode node)
        {
			String strIdService = node.Attributes["id"].InnerText;
			String strState = node.SelectSingleNode("./state").Attributes["status"].InnerText;
			String strServiceName = node.Attributes["fullname"] == null ? null : node.Attributes["fullname"].InnerText; 
			String strServiceInfo = String.Empty;
			String strPort     = node.SelectSingleNode("./port") == null? null : node.SelectSingleNode("./port").InnerText;
			String strUserAdx  = node.SelectSingleNode("./user") == null? null : node.SelectSingleNode("./user").InnerText;

			// The configured language code, lowercased, is used as the child element name under
			// info and label.
			String strValLangue = this._cfgConfig.GetValue(this._cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower();
			// Only "run" shows the started label. Every other status, including "notmanaged",
			// shows the stopped label, while the selection handler still sees the raw status.
			if (strState == "run")
			{
				strState = this._txtHelper.GetText("lblStateStart");
			}
			else
			{
				strState = this._txtHelper.GetText("lblStateStop");
			}
			if (node.SelectSingleNode("./info/" + strValLangue) != null)
			{
				strServiceInfo = node.SelectSingleNode("./info/" + strValLangue).InnerText;
			}
			// The description falls back from the current language to eng, then to fra. With
			// language "ger" and only eng present, eng is used. If eng exists but is empty, its
			// empty text is taken and fra is not tried, because the branches are exclusive.
			if (string.IsNullOrEmpty(strServiceInfo) && node.SelectSingleNode("./info/eng") != null)
			{
				strServiceInfo = node.SelectSingleNode("./info/eng").InnerText;
			}
			else if (string.IsNullOrEmpty(strServiceInfo) && node.SelectSingleNode("./info/fra") != null)
			{
				strServiceInfo = node.SelectSingleNode("./info/fra").InnerText;
			}
			else if (node.SelectSingleNode("./info/" + strValLangue) != null)
			{
				strServiceInfo = node.SelectSingleNode("./info/" + strValLangue).InnerText; //Au pire n'output une chaine vide
			}
			// Label text is used only when "fullname" is missing or empty, and there is no
			// fallback to another language. A missing name concatenates as empty, so a port alone
			// gives ": 1890".
			if (string.IsNullOrEmpty(strServiceName) && node.SelectSingleNode("./label/" + strValLangue) != null)
			{
				strServiceName = node.SelectSingleNode("./label/" + strValLangue).InnerText;
			}
			return new System.Windows.Forms.ListViewItem(new string[] { strServiceName + (string.IsNullOrEmpty(strPort) ? string.Empty : ": " + strPort), strIdService, strState, strServiceInfo, strUserAdx }) { Tag = node };
        }

		/// <summary>
		/// Reads the raw status from the element in Tag, not the localized column text. It first
		/// disables every action, then enables by status: "run" enables stop and restart;
		/// "notmanaged" and "unknow" enable none; any other value enables start and start with
		/// args. With no selection even refresh is disabled.
		/// </summary>
		private void ListView1SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.listViewServices.SelectedItems != null && this.listViewServices.SelectedItems.Count > 0)
			{
				String strState = ((System.Xml.XmlNode)this.listViewServices.SelectedItems[0].Tag).SelectSingleNode("./state").Attributes["status"].InnerText;
				this.btStart.Enabled = false;
				this.btStartArgs.Enabled = false;
				this.btStop.Enabled = false;
				this.btRestart.Enabled = false;
				this.btRefresh.Enabled = true;
				switch (strState)
				{
					case "run":
						this.btStart.Enabled = false;
						this.btStop.Enabled = true;
						this.btRestart.Enabled = true;
						break;
					case "notmanaged":    //Service cliqué mais non géré
						this.btStart.Enabled = false;
						this.btStop.Enabled = false;
						this.btRestart.Enabled = false;
						break;
					case "unknow":        //Service cliqué mais inconnu
						this.btStart.Enabled = false;
						this.btStop.Enabled = false;
						this.btRestart.Enabled = false;
						break;
					default:              //stop ou autre
						this.btStart.Enabled = true;
						this.btStartArgs.Enabled = true;
						this.btStop.Enabled = false;
						this.btRestart.Enabled = false;
						break;
				}
			}
			else
			{
				this.btStart.Enabled = false;
				this.btStartArgs.Enabled = false;
				this.btStop.Enabled = false;
				this.btRestart.Enabled = false;
				this.btRefresh.Enabled = false;
			}
		}

		/// <summary>
		/// The id comes from the second column of the selected row. With no selection and exactly
		/// one row, that row's id is used; with no selection and three rows, the result is null.
		/// </summary>
		private String GetSelectedId()
		{
			String strIdSvc = null;
			if (this.listViewServices.SelectedItems != null && this.listViewServices.SelectedItems.Count > 0)
			{
				strIdSvc = this.listViewServices.SelectedItems[0].SubItems[1].Text;
			}
			else if (this.listViewServices.SelectedItems == null || this.listViewServices.SelectedItems?.Count == 0)
			{
				if (this.listViewServices.Items?.Count == 1)
				{
					strIdSvc = this.listViewServices.Items[0].SubItems[1].Text;
				}
			}
			return strIdSvc;
		}

		/// <summary>
		/// Actions are chosen by button position, so reordering toolbar buttons changes which
		/// command runs. When no id resolves, only position 5 (refresh) does anything.
		/// </summary>
		private void ToolBar1ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			String strIdSvc = GetSelectedId();
			if (!string.IsNullOrEmpty(strIdSvc))
			{
				switch (this.toolBar1.Buttons.IndexOf(e.Button))
				{
					case 0:		//démarrer
						StartSvc(strIdSvc);
						break;
					case 1:		//démarrer avec args
						StartSvcArgs(strIdSvc);
						break;
					case 2:		//arreter
						StopSvc(strIdSvc);
						break;
					case 3:		//relancer
						// Restart is a stop followed by a start, and the start is sent only if
						// LaunchCmd reported success for the stop. Each call opens its own
						// connection.
						if (StopSvc(strIdSvc))
						{
							StartSvc(strIdSvc);
						}
						break;
				}
				// Runs after every click that had an id, even if the command failed or the
				// arguments dialog was cancelled.
				this.Refresh_ButtonClick(null, null);
			}
			else
			{
				if (this.toolBar1.Buttons.IndexOf(e.Button) == 5)
				{
					this.Refresh_ButtonClick(null, null);
				}
			}
		}

		/// <summary>
		/// Returns false when LoadServer fails, the connect fails or the reply is not exactly "OK";
		/// otherwise it returns true. For ("start", "svc1", null), the request gets id="start" and
		/// the service gets id="svc1" params="", because null values become empty strings.
		/// </summary>
		public bool LaunchCmd(String pstrCommand, String pstrIdSvc, String pstrArgs)
		{
			bool bOk = true;

			IServer ptrServer = ServerProvider.GetServer(this._xmlReportServer.DocumentElement.SelectSingleNode("./module/component.report.servername").InnerText, this._cfgConfig);
			if (!_reportCtrl.LoadServer(ptrServer, this._cfgConfig))
			{
				return false;
			}
			using (ISadFsq pServer = ClientBuilder.NewSadfsq(ptrServer, this._cfgConfig))
			{
				String strReply = ((IFSServer)pServer).Connect();
				if (strReply != AdxServer.CST_RESPONSE_OK)
				{
					bOk = false;
					this._reportScopePane.Console.SetStatusText(this._txtHelper.GetText("errConnectEchec"));
					System.Windows.Forms.MessageBox.Show(this._txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + strReply, this._txtHelper.GetText("errConnectEchec"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return bOk;
				}

				// "start" selects the start message; any other command, including "stop", gets the
				// stop message.
				this._reportScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, (pstrCommand == "start" ? this._txtHelper.GetText("msgCommandLaunchStart") : this._txtHelper.GetText("msgCommandLaunchStop")));

				XmlDocument reqCommand = new XmlDocument();
				reqCommand.LoadXml("<x3webadmin><request><data><services><service/></services></data></request></x3webadmin>");
				((XmlElement)reqCommand.SelectSingleNode("/x3webadmin/request")).SetAttribute("id", pstrCommand ?? String.Empty);
				XmlElement elemService = (XmlElement)reqCommand.SelectSingleNode("/x3webadmin/request/data/services/service");
				elemService.SetAttribute("id", pstrIdSvc ?? String.Empty);
				elemService.SetAttribute("params", pstrArgs ?? String.Empty);

				//Analyse que doit-on faire? Requete en direct ou print proxy
				if (_reportCtrl.IsPrintDirectMode(this._xmlReportServer))
				{
					PrintRequestDirectMode printReq = new PrintRequestDirectMode(this._xmlReportServer, pServer, _cfgConfig, this._traceHelper);
					XmlDocument docReply;
					// The reply document is not read; only the reply string decides the outcome.
					strReply = printReq.GetReply(PrintRequestDirectMode.ActionEnum.StartStopService, reqCommand, out docReply, this._reportCtrl.ProfileId, true);
				}
				else
				{
					XmlDocument reply;
					strReply = this._reportCtrl.AdxAdminRequest(this._xmlReportServer, pServer, reqCommand, out reply);
				}

				if (strReply != "OK")
				{
					bOk = false;
					this._reportScopePane.Console.FastDialog.CloseAlert();
					System.Windows.Forms.MessageBox.Show(this._txtHelper.GetText("errCommandLaunch") + Config.LocalPlatformBr + strReply, this._txtHelper.GetText("errCommandLaunch"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
				this._reportScopePane.Console.FastDialog.CloseAlert();
			}
			return bOk;
		}
		
		/// <summary>
		/// Sends the "start" command with no arguments, so the request carries an empty params
		/// attribute.
		/// </summary>
		public bool StartSvc(String pstrIdSvc)
		{
			return LaunchCmd("start", pstrIdSvc, null);
		}
		
		/// <summary>
		/// Sends the "stop" command; ToolBar1ButtonClick uses its result to decide whether a
		/// restart continues with a start.
		/// </summary>
		public bool StopSvc(String pstrIdSvc)
		{
			return LaunchCmd("stop", pstrIdSvc, null);
		}
		
		/// <summary>
		/// Asks for an argument string in an EditValueForm. On OK it sends "start" with the entered
		/// value and returns that result. On cancel nothing is sent and true is returned, because
		/// bOk is never changed.
		/// </summary>
		public bool StartSvcArgs(String pstrIdSvc)
		{
			bool bOk = true;

			String strLabel = this._txtHelper.GetText("lblReportArgs");
			String strInfo = this._txtHelper.GetText("msgReportArgs");

			XmlDocument docParam = new XmlDocument();
			docParam.LoadXml("<param id=\"reportargs\"><label></label><info></info><value_current></value_current><value_init></value_init></param>");

			// Label and info texts go under an element named after the lowercased language code,
			// the same naming that BuildViewItem reads back from service elements.
			XmlNode nodeLabel = docParam.CreateElement(this._cfgConfig.GetValue(this._cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
			nodeLabel.InnerText = strLabel;
			docParam.SelectSingleNode("/param/label").AppendChild(nodeLabel);
			
			XmlNode nodeInfo = docParam.CreateElement(this._cfgConfig.GetValue(this._cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
			nodeInfo.InnerText = strInfo;
			docParam.SelectSingleNode("/param/info").AppendChild(nodeInfo);

			XmlDocument docParamType = new XmlDocument();
			// The datatype element is passed to EditValueForm unchanged, together with the param
			// element and the "reportargs" id.
			docParamType.LoadXml("<datatype id=\"string\"><type>A</type><format>K:250X</format></datatype>");
			EditValueForm editHelp = new EditValueForm(docParam.DocumentElement, docParamType.DocumentElement, "reportargs", this._cfgConfig);

			if (editHelp.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				return LaunchCmd("start", pstrIdSvc, editHelp.StrValue);
			}

			return bOk;
		}
	}
}
