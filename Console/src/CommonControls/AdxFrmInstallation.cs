/*
 * Runs a two-step dialog. The first step collects host, port, user and password for an
 * administration server; the second connects and lists either components or solutions found there,
 * returning the chosen row's Tag through SelectedObject with DialogResult.OK. The _first flag
 * records which step is shown and decides what the Next button does and which titles GetTitles
 * writes. Every constructor chain ends in the Config constructor, which prepares the UI; then Init
 * either shows the credentials step or, when a stored server with host, port and user is known,
 * probes it and jumps straight to the list. The family, type and status filters and the optional
 * row delegates decide which rows appear, and subclasses hook in through the virtual
 * DisplayWarning, CheckAdxAdmin and GetTitles.
 */
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.CommonControls
{
    public class AdxFrmInstallation : Form
    {
		protected Config _cfgConfig;
		protected ITrace _traceHelper;
		protected IText _txtHelper;
		/// <summary>
		/// When true for a component search, the ViewAllTypes checkbox is shown on moving to the
		/// list step.
		/// </summary>
		protected bool _alltype;
		/// <summary>
		/// When true, components of any status are listed; when false, only those whose Status is
		/// ACTIVE.
		/// </summary>
		protected bool _active;
		/// <summary>
		/// Allowed component families; null means no family filter, and ContainsFamily then always
		/// reports no match.
		/// </summary>
		protected string[] _family;
		protected string _strServer;
		/// <summary>
		/// Allowed component types; null means no type filter.
		/// </summary>
		protected string[] _strType;
		protected Icon _smallIcon;
		/// <summary>
		/// Read only in the type constructor: if it is set, it replaces the default header image of
		/// a component search.
		/// </summary>
		protected Icon _largeIcon;
		
		/// <summary>
		/// When set, this delegate builds each row itself and can reject a component by returning
		/// false.
		/// </summary>
		protected GetItemComponentDelegate _compDelegate;
		protected GetItemSolutionDelegate _solDelegate;
		
		protected System.Windows.Forms.TextBox labelWarning;
		protected ClientAdxAdminForm clientAdxAdmin;
		private ClientCertificateForm clientCertificate;
		/// <summary>
		/// Set by CheckAdxAdmin from the probe connection, even when that connection fails.
		/// </summary>
		protected string _currentPlatform;
		private readonly System.ComponentModel.IContainer components;
		protected System.Windows.Forms.Button btnNext;
		protected System.Windows.Forms.Button btnCancel;
		protected System.Windows.Forms.Button btnBack;
		protected System.Windows.Forms.PictureBox pictureBox2;
		protected System.Windows.Forms.LinkLabel linkLabel1;
		protected System.Windows.Forms.Panel panel1;
		protected System.Windows.Forms.Panel panel2;
		protected System.Windows.Forms.Panel panelContainer;
		protected System.Windows.Forms.ListView listView1;
		protected System.Windows.Forms.PictureBox pictureBox1;
		protected System.Windows.Forms.Label titleDescription;
		protected System.Windows.Forms.Label title;
		protected System.Windows.Forms.PictureBox icon;
		protected System.Windows.Forms.Panel panelBackground;
		/// <summary>
		/// Filters saved when ViewAllTypes is checked and restored when it is unchecked.
		/// </summary>
		protected string[] _oldFamily;
		protected string[] _oldType;
		protected bool _bOldActive;
		
		public enum InstallationType
		{
			Solution,
			Component
		}
		/// <summary>
		/// A delegate returning true must give a non-null item; the form then sets its Tag and
		/// appends the icon, if any, to the small image list.
		/// </summary>
		public delegate bool GetItemComponentDelegate(IAdxComponent comp, out ListViewItem item, out Icon icon, Config config);
		public delegate bool GetItemSolutionDelegate(IAdxSolution adxsol, out ListViewItem item, out Icon icon, Config config);
		
		/// <summary>
		/// Holds the Tag of the accepted row, an IAdxComponent or IAdxSolution, and is set only
		/// when Next closes the dialog with OK.
		/// </summary>
		public object SelectedObject {get;set;}
		
		#region constructor
		/// <summary>
		/// Through this(), InitializeComponent has already run, so every designer control exists
		/// before it is configured here.
		/// </summary>
		public AdxFrmInstallation(Config pConfig) : this()
		{
			_cfgConfig =pConfig;
			_traceHelper = _cfgConfig.MODULETRACE;
			_txtHelper = ResourceHelper.GetText(_cfgConfig);
			// Row icons are appended to this list by both list-filling methods; without it,
			// SmallImageList would be null there.
			this.listView1.SmallImageList = new ImageList(){ColorDepth= System.Windows.Forms.ColorDepth.Depth32Bit, ImageSize= new Size(16,16)};
			Icon  = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "sageenterprise.ico", _cfgConfig);
			this.icon.BackColor = Color.Transparent;
			
			this.pictureBox2.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig)).ToBitmap();
			this.linkLabel1.Text = _txtHelper.GetText("mnuInfAide");
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkHelp_LinkClicked);
			this.listView1.Size = new Size(550,200);
			this.listView1.Anchor = AnchorStyles.Right|AnchorStyles.Top;
			
            this.btnNext.Text = _txtHelper.GetText("btnNext");
            this.btnCancel.Text = _txtHelper.GetText("btnCancel");
            this.btnBack.Text = _txtHelper.GetText("btnBack");
            
            this.title.Text = _txtHelper.GetText("titSrvChoice");
            this.titleDescription.Text = _txtHelper.GetText("lblCommInstall");
			panelBackground.BackColor = ConfigCST.ThemeBGColor;
			// The credentials control needs the same configuration the form uses.
			this.clientAdxAdmin.CfgConfig=_cfgConfig;
		}
		
		/// <summary>
		/// True while the credentials step is shown; ButtonNextClick uses it to choose between
		/// probing the server and accepting a selection.
		/// </summary>
		protected bool _first = true;
		protected InstallationType _instType = InstallationType.Component;
		/// <summary>
		/// Used by the designer and, through this(), by the Config constructor.
		/// </summary>
		public AdxFrmInstallation()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		/// <summary>
		/// Chains through the (type, server, config) constructor without the server, so its Init
		/// lists nothing; Init runs again here once the filters and delegate are set.
		/// </summary>
		public AdxFrmInstallation(InstallationType pInstType, string pServer, GetItemComponentDelegate pcompDelegate, string[] pFamily, string[] pstrType, bool pbAlltype, bool pbActive, Config pConfig) : this(pInstType, null, pConfig)
		{
			_strServer = pServer;
			_family = pFamily;
			_strType = pstrType;
			_alltype = pbAlltype;
			_active = pbActive;
			_compDelegate = pcompDelegate;
			Init();
		}
		/// <summary>
		/// Like the component constructor, it first chains with a null server, so the inner Init
		/// shows the credentials step; the second Init uses the real server and _solDelegate.
		/// </summary>
		public AdxFrmInstallation(InstallationType installType, GetItemSolutionDelegate pSolDelagate , string pstrServer, Config config):this(installType, null, config)
		{
			_strServer = pstrServer;
			_solDelegate = pSolDelagate;
			Init();
		}
		
		/// <summary>
		/// Title and header image depend on the type; when reached from the other constructors,
		/// pstrServer is null and Init only shows the credentials step.
		/// </summary>
		public AdxFrmInstallation(InstallationType installType, string pstrServer, Config config):this(config)
		{
			_instType = installType;
			_strServer = pstrServer;
			if (_instType == InstallationType.Component)
			{
				this.Text = _txtHelper.GetText("msgCompoSearch");
				if (_largeIcon != null)
				{
					icon.Image = _largeIcon.ToBitmap();
				}
				else
				{
					this.icon.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "findbinary32.ico", _cfgConfig)).ToBitmap();
				}
			}
			else
			{
				this.Text = _txtHelper.GetText("titImportSol");
				this.icon.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "ConsoleImport32.ico", _cfgConfig)).ToBitmap();
			}
			
			Init();
		}
		/// <summary>
		/// Has three outcomes. With no server name, it shows the credentials step; with a stored
		/// server lacking host, port or user, it shows the credentials step prefilled from that
		/// server; with all three present, it probes and, on success, shows the list.
		/// </summary>
		protected void Init()
		{
			if (!string.IsNullOrEmpty(_strServer))
			{
				IServer server = ServerProvider.GetServer(_strServer, _cfgConfig);
				clientAdxAdmin.Hostname = server.GetHostName();
				clientAdxAdmin.Port = server.GetPort();
				clientAdxAdmin.User = server.GetUser();
				clientAdxAdmin.Password = server.GetPwd();
				// Limits the server combo to this one host, so a known server cannot be swapped
				// for a new one here.
				clientAdxAdmin.NewItemEnabled = false;
				clientAdxAdmin.ComboServerNames.Items.Clear();
				clientAdxAdmin.ComboServerNames.Items.Add(server.GetHostName());
				if (!string.IsNullOrEmpty(server.GetHostName()) && !string.IsNullOrEmpty(server.GetPort()) && !string.IsNullOrEmpty(server.GetUser()))
				{
					// The credentials step makes the list columns, and it stays shown if the probe
					// fails.
					FirstFormAdxAdmin();
					string strCnx;
					// This probe connection is closed right after Connect; SecondFormList opens
					// its own.
					IAdxAdmin sadFsq = ClientBuilder.NewAdxAdmin(server.GetHostName(),server.GetPort(),server.GetUser(),server.GetPwd(), _cfgConfig);
					using (sadFsq)
					{
						
						strCnx = sadFsq.Connect();
						
					}
					if (strCnx != AdxServer.CST_RESPONSE_OK)
					{
						ShowConnectionError(strCnx);
						return;
					}
					clientAdxAdmin.Hostname=sadFsq.GetHostName();
					// Cleared before GetTitles so the header shows the list-step text.
					_first = false;
					GetTitles();
					SecondFormList();
				}
				else
				{
					FirstFormAdxAdmin();
				}
			}
			else
			{
				FirstFormAdxAdmin();
			}
		}
		#endregion constructor
		
		#region FirstForm AdxAdmin
		/// <summary>
		/// Resets to the credentials step, and both Init and the Back button use it. The columns
		/// are rebuilt for the current type and must match the value order of the default rows
		/// built in SecondFormComponent (seven values) and SecondFormOtherComponent (five).
		/// </summary>
		public void FirstFormAdxAdmin()
		{
			this.SuspendLayout();
			this.listView1.BeginUpdate();
			clientCertificate.Visible = false;
			this.listView1.Visible = false;
			
			this.listView1.Items.Clear();
			this.listView1.Columns.Clear();
			if (_instType == InstallationType.Component)
			{
				listView1.Items.Add(string.Format( _txtHelper.GetText("msgLoadAdxInstall"),"AdxAdmin"));
				listView1.Columns.Add(_txtHelper.GetText("hdrName"), 120, HorizontalAlignment.Left);
				listView1.Columns.Add(_txtHelper.GetText("hdrFamily"), 90, HorizontalAlignment.Left);
				listView1.Columns.Add(_txtHelper.GetText("hdrType"), 60, HorizontalAlignment.Left);
				// Width 0 hides the server column while each row still carries the host name.
				listView1.Columns.Add(_txtHelper.GetText("hdrServer"), 0, HorizontalAlignment.Left);
				listView1.Columns.Add(_txtHelper.GetText("hdrVersion"), 60, HorizontalAlignment.Left);
				listView1.Columns.Add(_txtHelper.GetText("hdrPath"), 130, HorizontalAlignment.Left);
				listView1.Columns.Add(_txtHelper.GetText("hdrStatus"), 60, HorizontalAlignment.Left);
			}
			else
			{
				listView1.Items.Add(_txtHelper.GetText("msgLoadSolList"));
				listView1.Columns.Add(_txtHelper.GetText("hdrName"), 120, HorizontalAlignment.Left);
				listView1.Columns.Add(_txtHelper.GetText("hdrProduct"), 70, HorizontalAlignment.Left);
				listView1.Columns.Add(_txtHelper.GetText("hdrLabel"), 150, HorizontalAlignment.Left);
				listView1.Columns.Add(_txtHelper.GetText("hdrServer"), 0, HorizontalAlignment.Left);
				listView1.Columns.Add(_txtHelper.GetText("hdrFolders"), 160, HorizontalAlignment.Left);
			}
			
			clientAdxAdmin.ViewAllTypes.Visible = false;
			btnBack.Visible = false;
			clientAdxAdmin.Visible = true;
			// Back to true, so the next Next click probes the server again.
			_first = true;
			GetTitles();
			this.listView1.EndUpdate();
			this.ResumeLayout(false);
			
			// Invalidate plus Update repaints at once instead of waiting for the message loop.
			this.Invalidate(true);
			this.Update();
		}
		/// <summary>
		/// Swaps the credentials panel for the certificate panel and clears _first, so a Next click
		/// from here takes the selection branch.
		/// </summary>
		public void CertificateForm()
		{
			this.SuspendLayout();
			_first = false;
			clientAdxAdmin.Visible = false;
			clientCertificate.Visible = true;
			btnBack.Visible = true;
			this.ResumeLayout(false);
			
			this.Invalidate(true);
			this.Update();
		}
		#endregion FirstForm AdxAdmin
		
		#region SecondForm List
		/// <summary>
		/// Shows the list step with a loading row, then opens a fresh connection using the host,
		/// port, user and password in the credentials control and fills the list for the current
		/// type.
		/// </summary>
		public void SecondFormList()
		{
			this.SuspendLayout();
			this.listView1.BeginUpdate();
			clientAdxAdmin.Visible = false;
			clientCertificate.Visible = false;
			// Next stays disabled until a fill succeeds, so a failed connection cannot be
			// confirmed.
			btnNext.Enabled = false;
			btnBack.Visible = true;
				this.listView1.Visible = true;
				this.listView1.Items.Clear();
				if (_instType == InstallationType.Component)
				{
					listView1.Items.Add(string.Format( _txtHelper.GetText("msgLoadAdxInstall"),"AdxAdmin"));
				}
				else
				{
					listView1.Items.Add(_txtHelper.GetText("msgLoadSolList"));
				}
				this.listView1.EndUpdate();
				this.ResumeLayout(false);
				
				// The paint is forced now because Connect below blocks the UI thread; otherwise
				// the loading row would not appear.
				this.Invalidate(true);
				this.Update();
				_first = false;
				IAdxAdmin adxAdmin = ClientBuilder.NewAdxAdmin(clientAdxAdmin.Hostname, clientAdxAdmin.Port, clientAdxAdmin.User, clientAdxAdmin.Password, _cfgConfig);
				string cr = adxAdmin.Connect();
				if  (cr != AdxServer.CST_RESPONSE_OK)
				{
					ShowConnectionError(cr);
					// On failure the list is left empty and Next stays disabled.
					listView1.Items.Clear();
				}
				else
				{
					
					if (_instType == InstallationType.Component)
					{
						SecondFormComponent(adxAdmin);
					}
					else
					{
						SecondFormOtherComponent(adxAdmin);
					}
				}
				// The connection is released after either outcome.
				adxAdmin.Dispose();
		}
		/// <summary>
		/// Asks the server for its solutions. On an error it shows the host and response code and
		/// leaves the list empty; otherwise it builds one row per solution and returns the response
		/// code.
		/// </summary>
		string SecondFormOtherComponent(IAdxAdmin adxAdmin)
		{
			string cr;
			CAdxSolutionList listSol;
			cr=adxAdmin.GetListSolutions(out listSol);
			if  (cr != AdxServer.CST_RESPONSE_OK)
			{
				SolutionHelper.ShowError(_txtHelper.GetText("errLoadSolList") + Config.LocalPlatformBr+ clientAdxAdmin.Hostname + Config.LocalPlatformBr + cr, _txtHelper.GetText("msgLoadSolution"), _traceHelper);
				listView1.Items.Clear();
			}
			else
			{
				listView1.Items.Clear();
				foreach(IAdxSolution adxsol in listSol.Values)
				{
					// Each solution is stamped with the control's host name before the delegate or
					// the default row reads it.
					adxsol.Server = clientAdxAdmin.Hostname;
					ListViewItem item = null;
					Icon icon = null;
					if (_solDelegate != null)
					{
						if (_solDelegate(adxsol, out item, out icon, _cfgConfig))
						{
							item.Tag = adxsol;
							if (icon != null)
							{
								// Images.Add returns the index of the appended image, so each
								// refresh adds new images and never reuses older ones.
								item.ImageIndex =listView1.SmallImageList.Images.Add(icon.ToBitmap(), Color.Transparent);
							}
							listView1.Items.Add(item);
						}
					}
					else
					{
						// Column order matches the solution headers: name, product, label, hidden
						// server, folders.
						item = new ListViewItem( new string[] {adxsol.Name, adxsol.Type, adxsol.Label,clientAdxAdmin.Hostname, adxsol.ConfigPath})
						{
							Tag =adxsol
						};
						listView1.Items.Add(item);
					}
				}
				btnNext.Enabled = true;
			}
			return cr;
		}
		/// <summary>
		/// Holds the cached component list from the last successful GetAdxInstall; it survives Back
		/// and filter toggles, so a refresh can reuse it without a server call.
		/// </summary>
		public CAdxComponentList CAdxComponentList{get;private set;}
		
		/// <summary>
		/// Returns true when the cached list has a component whose family is allowed and whose
		/// ServerName is a case-insensitive prefix of the connected host name; for example,
		/// ServerName "srv" matches host "SRV.local". It returns false when the filter or the cache
		/// is null.
		/// </summary>
		bool ContainsFamily(CAdxComponentList list, IAdxAdmin adadmin)
		{
			bool found = false;
			ArrayList family = new ArrayList();
			if (_family != null)
			{
				family.AddRange(_family);
			}
			if (CAdxComponentList != null && _family != null)
			{
				foreach(IAdxComponent adxCompo in CAdxComponentList)
				{
					found =family.Contains(adxCompo.Family) && adadmin.GetHostName().StartsWith(adxCompo.ServerName, System.StringComparison.OrdinalIgnoreCase);
					if (found)
						break;
				}
			}
			return found;
		}
		/// <summary>
		/// Fetches the install list only when nothing is cached or the cache has no allowed-family
		/// component from this host; otherwise it lists from the cache. On a fetch error the
		/// earlier cache, if any, is still listed.
		/// </summary>
		string SecondFormComponent(IAdxAdmin adxAdmin)
		{
			string cr = AdxServer.CST_RESPONSE_OK;
			if (CAdxComponentList == null || !ContainsFamily(CAdxComponentList, adxAdmin))
			{
				CAdxInstall adxinstall;
				cr = adxAdmin.GetAdxInstall(out adxinstall);
				if  (cr != AdxServer.CST_RESPONSE_OK)
				{
					SolutionHelper.ShowError( _txtHelper.GetText("errCanGetAdxInstall") + Config.LocalPlatformBr + clientAdxAdmin.Hostname + Config.LocalPlatformBr + cr,
					                         	  string.Format( _txtHelper.GetText("msgLoadAdxInstall"),adxAdmin.GetHostName() + ":" + adxAdmin.GetPort()),
					                         	  _traceHelper);
				}
				else
				{
					CAdxComponentList = adxinstall.Components;
				}
			}
			listView1.Items.Clear();
			if (CAdxComponentList != null)
			{
				ArrayList families = new ArrayList();
				if (_family != null)
				{
					families.AddRange(_family);
				}
				ArrayList types = new ArrayList();
				if (_strType != null)
				{
					types.AddRange(_strType);
				}
				listView1.Items.Clear();
				foreach(IAdxComponent adxCompo in CAdxComponentList)
				{
					// A row passes when each filter is null or contains the value, and either
					// _active is true or the status is ACTIVE. For example, with _active false, a
					// component of an allowed family and type but non-active status is skipped.
					if ((_family == null || families.Contains(adxCompo.Family)) &&
					    (_strType == null || types.Contains(adxCompo.Type )) &&
					    (_active || adxCompo.Status == CAdxComponentStatus.ACTIVE ) )
					{
						
						// Overwrites ServerName on the cached component, so later ContainsFamily
						// checks compare against this host.
						adxCompo.ServerName= clientAdxAdmin.Hostname;
						ListViewItem item = null;
						Icon icon = null;
						if (_compDelegate != null)
						{
							if (_compDelegate(adxCompo, out item, out icon, _cfgConfig))
							{
								item.Tag = adxCompo;
								if (icon != null)
								{
									item.ImageIndex =listView1.SmallImageList.Images.Add(icon.ToBitmap(), Color.Transparent);
								}
								listView1.Items.Add(item);
							}
						}
						else
						{
							// The seventh value is read under the key "component.<family in lower
							// case>.installstatus".
							item = new ListViewItem(new string[] { 
							                        	adxCompo.Name, 
							                        	adxCompo.Family, 
							                        	adxCompo.Type, 
							                        	clientAdxAdmin.Hostname,
							                        	adxCompo.Version, 
							                        	adxCompo.Path,
							                        	adxCompo.GetStringValue("component." + adxCompo.Family.ToLower() + ".installstatus")})
							{
								Tag = adxCompo
							};
							listView1.Items.Add(item);
						}
					}
				}
				// A single remaining row is preselected so that Next accepts it directly.
				if (listView1.Items?.Count == 1)
				{
					listView1.Items[0].Selected = true;
				}
				// Enabled even when the filters leave no rows; Next then only asks the user to
				// select one.
				btnNext.Enabled = true;
			}
			// Runs after every component fill, including a failed fetch.
			DisplayWarning();
			return cr;
		}
		#endregion SecondForm List

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.title = new System.Windows.Forms.Label();
			this.titleDescription = new System.Windows.Forms.Label();
			this.panelBackground = new System.Windows.Forms.Panel();
			this.icon = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.btnBack = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.labelWarning = new System.Windows.Forms.TextBox();
			this.clientAdxAdmin = new BeldeLix.Console.CommonControls.ClientAdxAdminForm();
			this.clientCertificate = new BeldeLix.Console.CommonControls.ClientCertificateForm();
			this.panelContainer = new System.Windows.Forms.Panel();
			this.panelBackground.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.icon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.panel2.SuspendLayout();
			this.panelContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// title
			// 
			this.title.BackColor = System.Drawing.Color.Transparent;
			this.title.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.title.ForeColor = System.Drawing.Color.White;
			this.title.Location = new System.Drawing.Point(64, 14);
			this.title.Name = "title";
			this.title.Size = new System.Drawing.Size(508, 20);
			this.title.TabIndex = 2;
			this.title.Text = "label1";
			// 
			// titleDescription
			// 
			this.titleDescription.BackColor = System.Drawing.Color.Transparent;
			this.titleDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleDescription.ForeColor = System.Drawing.Color.White;
			this.titleDescription.Location = new System.Drawing.Point(62, 34);
			this.titleDescription.Name = "titleDescription";
			this.titleDescription.Size = new System.Drawing.Size(510, 32);
			this.titleDescription.TabIndex = 3;
			this.titleDescription.Text = "label2";
			// 
			// panelBackground
			// 
			this.panelBackground.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(46)))), ((int)(((byte)(98)))));
			this.panelBackground.Controls.Add(this.icon);
			this.panelBackground.Controls.Add(this.title);
			this.panelBackground.Controls.Add(this.titleDescription);
			this.panelBackground.Controls.Add(this.pictureBox1);
			this.panelBackground.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelBackground.Location = new System.Drawing.Point(0, 0);
			this.panelBackground.Name = "panelBackground";
			this.panelBackground.Size = new System.Drawing.Size(584, 72);
			this.panelBackground.TabIndex = 16;
			// 
			// icon
			// 
			this.icon.BackColor = System.Drawing.Color.Transparent;
			this.icon.Location = new System.Drawing.Point(16, 16);
			this.icon.Name = "icon";
			this.icon.Size = new System.Drawing.Size(32, 32);
			this.icon.TabIndex = 1;
			this.icon.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Right;
			this.pictureBox1.Location = new System.Drawing.Point(184, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(400, 72);
			this.pictureBox1.TabIndex = 4;
			this.pictureBox1.TabStop = false;
			// 
			// listView1
			// 
			this.listView1.FullRowSelect = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(16, 32);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(0, 123);
			this.listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listView1.TabIndex = 23;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.Visible = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.linkLabel1);
			this.panel1.Controls.Add(this.pictureBox2);
			this.panel1.Controls.Add(this.btnBack);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnNext);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 381);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(584, 43);
			this.panel1.TabIndex = 24;
			// 
			// linkLabel1
			// 
			this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
			this.linkLabel1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.linkLabel1.Location = new System.Drawing.Point(36, 12);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(120, 22);
			this.linkLabel1.TabIndex = 4;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "linkHelp";
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox2.Location = new System.Drawing.Point(8, 12);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(15, 17);
			this.pictureBox2.TabIndex = 3;
			this.pictureBox2.TabStop = false;
			// 
			// btnBack
			// 
			this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBack.Location = new System.Drawing.Point(317, 7);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(80, 24);
			this.btnBack.TabIndex = 2;
			this.btnBack.Text = "Back";
			this.btnBack.Click += new System.EventHandler(this.ButtonBackClick);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(492, 7);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			// 
			// btnNext
			// 
			this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnNext.Location = new System.Drawing.Point(405, 7);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(80, 24);
			this.btnNext.TabIndex = 0;
			this.btnNext.Text = "Next";
			this.btnNext.Click += new System.EventHandler(this.ButtonNextClick);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.labelWarning);
			this.panel2.Controls.Add(this.listView1);
			this.panel2.Controls.Add(this.clientAdxAdmin);
			this.panel2.Controls.Add(this.clientCertificate);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(584, 309);
			this.panel2.TabIndex = 24;
			// 
			// labelWarning
			// 
			this.labelWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelWarning.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.labelWarning.Location = new System.Drawing.Point(12, 256);
			this.labelWarning.Multiline = true;
			this.labelWarning.Name = "labelWarning";
			this.labelWarning.ReadOnly = true;
			this.labelWarning.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.labelWarning.Size = new System.Drawing.Size(560, 46);
			this.labelWarning.TabIndex = 24;
			this.labelWarning.Text = "-";
			this.labelWarning.Visible = false;
			// 
			// clientAdxAdmin
			// 
			this.clientAdxAdmin.CfgConfig = null;
			this.clientAdxAdmin.Hostname = "";
			this.clientAdxAdmin.Location = new System.Drawing.Point(0, 0);
			this.clientAdxAdmin.Name = "clientAdxAdmin";
			this.clientAdxAdmin.NewItemEnabled = true;
			this.clientAdxAdmin.Password = "";
			this.clientAdxAdmin.Port = "";
			this.clientAdxAdmin.ServerName = "ServerName";
			this.clientAdxAdmin.Size = new System.Drawing.Size(584, 300);
			this.clientAdxAdmin.TabIndex = 26;
			this.clientAdxAdmin.User = "";
			// 
			// clientCertificate
			// 
			this.clientCertificate.Location = new System.Drawing.Point(0, 3);
			this.clientCertificate.Name = "clientCertificate";
			this.clientCertificate.Size = new System.Drawing.Size(584, 280);
			this.clientCertificate.TabIndex = 25;
			this.clientCertificate.Visible = false;
			// 
			// panelContainer
			// 
			this.panelContainer.Controls.Add(this.panel2);
			this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelContainer.Location = new System.Drawing.Point(0, 72);
			this.panelContainer.Name = "panelContainer";
			this.panelContainer.Size = new System.Drawing.Size(584, 309);
			this.panelContainer.TabIndex = 24;
			// 
			// AdxFrmInstallation
			// 
			this.AcceptButton = this.btnNext;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(584, 424);
			this.Controls.Add(this.panelContainer);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panelBackground);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdxFrmInstallation";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "AdxFrmInstallation";
			this.panelBackground.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.icon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panelContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#region control event
		/// <summary>
		/// Returns to the credentials step; the cached component list is kept.
		/// </summary>
		protected virtual void ButtonBackClick(object sender, EventArgs e)
		{
			FirstFormAdxAdmin();
		}
		/// <summary>
		/// On the credentials step, it validates the server, stores it and moves to the list. On
		/// the list step, it accepts the selected row, or the only row if exactly one exists, and
		/// setting DialogResult closes the modal dialog.
		/// </summary>
		protected virtual void ButtonNextClick(object sender, EventArgs e)
		{
			if (_first)
			{
				if (CheckAdxAdmin())
				{
					// The server is stored before listing, so a later Init through
					// ServerProvider.GetServer can skip the credentials step.
					ServerProvider.SetServer(new Server(clientAdxAdmin.Hostname, clientAdxAdmin.Port, clientAdxAdmin.User, clientAdxAdmin.Password, _cfgConfig), _cfgConfig);
					_first = false;
					this.SuspendLayout();
					if (_instType == InstallationType.Component && _alltype)
					{
						clientAdxAdmin.ViewAllTypes.Visible  = true;
					}
					GetTitles();
					this.ResumeLayout(false);
					SecondFormList();
				}
			}
			else
			{
				if (listView1.SelectedIndices.Count > 0)
				{
					SelectedObject=listView1.SelectedItems[0].Tag;
					DialogResult = DialogResult.OK;
				}
				else if (listView1.Items.Count == 1)
				{
					SelectedObject=listView1.Items[0].Tag;
					DialogResult = DialogResult.OK;
				}
				else
				{
					if (_instType == InstallationType.Component)
					{
						MessageBox.Show(_txtHelper.GetText("msgSelectConfCompo"), _txtHelper.GetText("titCompoChoice"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show(_txtHelper.GetText("msgSelectSolution"), _txtHelper.GetText("titSolChoice"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
		}
		/// <summary>
		/// Empty hook for subclasses; labelWarning stays hidden unless an override shows it.
		/// </summary>
		protected virtual void DisplayWarning()
		{
			
		}
		/// <summary>
		/// Requires host, port and user, though the password may be empty. On success it replaces
		/// the typed host with the name reported by the server, which SecondFormList then connects
		/// to.
		/// </summary>
		protected virtual bool CheckAdxAdmin()
		{
			if (!string.IsNullOrEmpty(clientAdxAdmin.Hostname) && !string.IsNullOrEmpty(clientAdxAdmin.Port) && !string.IsNullOrEmpty(clientAdxAdmin.User))
			{
				string cr;
				using (var sadFsq = ClientBuilder.NewSadfsq(clientAdxAdmin.Hostname,clientAdxAdmin.Port,clientAdxAdmin.User,clientAdxAdmin.Password, _cfgConfig))
				{
					
					cr = sadFsq.Connect();
					_currentPlatform = sadFsq.Platform;
					if (cr != AdxServer.CST_RESPONSE_OK)
					{
						ShowConnectionError(cr);
						return false;
					}
					clientAdxAdmin.Hostname=sadFsq.GetHostName();
					return true;
				}
			}
			else
			{
				MessageBox.Show(_txtHelper.GetText("msgLoginrequired"), 
				                      	_txtHelper.GetText("errConnectEchec"),
				                      	MessageBoxButtons.OK, 
				                      	MessageBoxIcon.Error);
			}
			return false;
		}
		
		/// <summary>
		/// Sets the header text, the server label and the Next caption by step and type; on the
		/// list step Next reads OK.
		/// </summary>
		protected virtual void GetTitles()
		{
			if (_first)
			{
				this.title.Text = _txtHelper.GetText("titSrvChoice");
				this.titleDescription.Text = _txtHelper.GetText("msgSrvChoice");
				this.clientAdxAdmin.ServerName = _txtHelper.GetText("lblServerName");
				this.btnNext.Text = _txtHelper.GetText("btnNext");
			}
			else
			{
				if (_instType == InstallationType.Component)
				{
					this.title.Text = _txtHelper.GetText("titCompoChoice");
					this.titleDescription.Text = _txtHelper.GetText("msgSelectConfCompo");
					this.clientAdxAdmin.ServerName = _txtHelper.GetText("lblInstallFounded");
				}
				else
				{
					this.title.Text = _txtHelper.GetText("titSolChoice");
					this.titleDescription.Text = _txtHelper.GetText("msgSelectSolution");
					this.clientAdxAdmin.ServerName = _txtHelper.GetText("lblSolFounded");
				}
				this.btnNext.Text = _txtHelper.GetText("btnOk");
			}
		}
		/// <summary>
		/// A typed name not in the combo becomes the host and focus moves to the password;
		/// otherwise the host is cleared. Port and user come from this form's config first, then
		/// from Config.GetConfig().
		/// </summary>
		protected void ButtonNewClick(object sender, EventArgs e)
		{
			if (!clientAdxAdmin.ComboServerNames.Items.Contains(clientAdxAdmin.ComboServerNames.Text))
			{
				clientAdxAdmin.Hostname = clientAdxAdmin.ComboServerNames.Text;
				clientAdxAdmin.FocusPassword();
			}
			else
			{
				clientAdxAdmin.Hostname ="";
				clientAdxAdmin.FocusHostname();
			}
			if (_cfgConfig.ContainsKey(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_ADXD_PORT)))
			{
				clientAdxAdmin.Port = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_ADXD_PORT));
			}
			else if (Config.GetConfig().ContainsKey(Config.GetConfig().GetModuleParameter(ConfigCST.CST_MODULE_ADXD_PORT)))
			{
				clientAdxAdmin.Port = Config.GetConfig().GetValue(Config.GetConfig().GetModuleParameter(ConfigCST.CST_MODULE_ADXD_PORT));
			}
			if (_cfgConfig.ContainsKey(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_ADXD_USER)))
			{
				clientAdxAdmin.User = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_ADXD_USER));
			}
			else if (Config.GetConfig().ContainsKey(Config.GetConfig().GetModuleParameter(ConfigCST.CST_MODULE_ADXD_USER)))
			{
				clientAdxAdmin.User = Config.GetConfig().GetValue(Config.GetConfig().GetModuleParameter(ConfigCST.CST_MODULE_ADXD_USER));
			}
			clientAdxAdmin.Password="";
			// Unchecked here, so a new server starts with the saved filters.
			clientAdxAdmin.ViewAllTypes.Checked=false;
		}
		
		/// <summary>
		/// Does nothing when the help resource comes back null.
		/// </summary>
		void LinkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			((HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig))?.ShowHelpTopic(new Button(), "CONSOLE/ANXINST.htm");
		}
		
		/// <summary>
		/// Checking the box saves the filters and lists every family, type and status; unchecking
		/// restores them. Either way the list is rebuilt over a new connection, and with a null
		/// family filter the install list is fetched again.
		/// </summary>
		protected void CbViewAllTypesCheckedChanged(object sender, EventArgs e)
		{
			if (clientAdxAdmin.ViewAllTypes.Checked)
			{
				_oldFamily = _family;
				_oldType = _strType;
				_bOldActive = _active;
				_family = null;
				_strType = null;
				_active =true;
			}
			else
			{
				_family = _oldFamily;
				_strType = _oldType;
				_active = _bOldActive;
			}
			SecondFormList();
		}
		
		/// <summary>
		/// Maps known connection codes to localized messages; any other code is appended to the
		/// generic message.
		/// </summary>
		protected void ShowConnectionError(string pstrError)
		{
			switch(pstrError)
			{
				case "ERR_CANT_OPEN_SERVER":
				case "ERR_CANT_OPEN":
					SolutionHelper.ShowError(_txtHelper.GetText("errCantOpenServer"), _txtHelper.GetText("errConnectEchec"), _traceHelper);
					break;
				case "ERR_CANT_OPEN_SOCKET":
					SolutionHelper.ShowError(_txtHelper.GetText("errCantOpenSocket"), _txtHelper.GetText("errConnectEchec"), _traceHelper);
					break;
				case "ERR_CANT_LAUNCH":
					SolutionHelper.ShowError(_txtHelper.GetText("errUserOrPwdIncorrect"), _txtHelper.GetText("errConnectEchec"), _traceHelper);
					break;
				default :
					SolutionHelper.ShowError(_txtHelper.GetText("errUnknow")+" : "+pstrError, _txtHelper.GetText("errConnectEchec"), _traceHelper);
					break;
			}
		}
		#endregion control event
	}
}
