/*
 * Shows the parameters of a business objects server in an editable AdxComposant and runs configure
 * and unconfigure jobs on that server. Load first sets up the control and fetches the parameter
 * document from the controller, and Launch then fills the control from it, so Launch needs a prior
 * successful Load. The menu and toolbar start the same handlers; before each job,
 * GetUpdatedBusinessObject gathers the values currently in the control into a fresh XML document,
 * the component version picks the configurator class, and the job runs inside a progress dialog.
 * After a job the scope pane reloads the server and the screen is refreshed. Unconfiguring is
 * allowed only for an active install, and, unless a force-reset setting is on, only when no
 * solution is found in the server's publish file.
 */
#region Using directives
	using System;
	using System.Reflection;
	using System.Collections;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml;
	using System.Xml.XPath;
	using System.IO;
	//
	using log4net;
	using BeldeLix.Console.ModulesCommons;
	using BeldeLix.Console.AdxComponents;
	using BeldeLix.Console.CommonControls;
	using BeldeLix.Console.Resources;
	using BeldeLix.Console.Resources.Configuration;
	using BeldeLix.Console.Resources.Help;
	using BeldeLix.Console.Comm;
	using BeldeLix.Console.Comm.Client;
	using BeldeLix.Console.Configuration;
	using BeldeLix.Console.Modules;
	using BeldeLix.Console.BusObj.Configurators;
#endregion


namespace BeldeLix.Console.BusObj.ResultPanes {
	/// <summary>
	/// Result pane of a business objects server, showing its parameters in a <see cref="AdxComposant"/>
	/// </summary>
	public class BusObjServerPanel : BusObjPanelBase {
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Parameter document produced by Load and read by Launch; it stays null if Load failed.
		/// </summary>
		private XmlDocument _xmlDict=null;
		#region construction
		/// <summary>
		/// Empty constructor for builder
		/// </summary>
		public BusObjServerPanel()	{
		}
		public BusObjServerPanel(ModuleBusObj pmodBusObj, XmlDocument pxmlBusObj, Config pConfig) : base(pmodBusObj, pxmlBusObj, pConfig) {
			if (log.IsDebugEnabled) {
				log.Debug(MethodInfo.GetCurrentMethod().Name + ": " +  "[pmodBusObj=\""+pmodBusObj+"\",pxmlBusObj=\""+pxmlBusObj+"\",pConfig=\""+pConfig+"\"]");
			};
			// The composant is created in InitializeComponent, so it must run before the
			// ValueChanged handler is attached below.
			this.InitializeComponent();
			// update labels
			this.labelMainTitle.Text = _txtHelper.GetText("tbcConfig");
			this.obdelixComposant1.ValueChanged += new System.ComponentModel.PropertyChangedEventHandler(this.ObdelixComposant_ValueChanged);
			this.ConstructActionMenu();
			this.ContructActionToolBar();
			return;
		}

		/// <summary>
		///	Method for creating the AdxComposant of the pane
		/// </summary>
		private void InitializeComponent() {
			this.obdelixComposant1 = new BeldeLix.Console.CommonControls.AdxComposant();
			this.panel1.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.obdelixComposant1);
			this.obdelixComposant1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.obdelixComposant1.Location = new System.Drawing.Point(0, 0);
			this.obdelixComposant1.Name = "obdelixComposant1";
			this.obdelixComposant1.Size = new System.Drawing.Size(584, 436);
			this.obdelixComposant1.TabIndex = 0;
			this.obdelixComposant1.Title = "label1";
			// 
			// BusObjPanel
			// 

			this.Name = "BusObjPanel";
			this.panel1.ResumeLayout(false);
			this.panelMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Menu order is configure, unconfigure, separator, refresh, help; the toolbar below uses
		/// the same handlers in the same order.
		/// </summary>
		protected override void ConstructActionMenu() 
		{
			ArrayList lst = new ArrayList();
			CMenuEntry mEnt = new CMenuEntry(_txtHelper.GetText("btnConf"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"boconfigure16.ico",_cfgConfig));
			mEnt.Clicked += new EventHandler(this.ButtonConfigure_Click);
			lst.Add(mEnt);
			mEnt = new CMenuEntry(_txtHelper.GetText("btnDeconf"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"bounconfigure16.ico", _cfgConfig));
			mEnt.Clicked += new EventHandler(this.ButtonUnConfigure_Click);
			lst.Add(mEnt);
			// add separator
			mEnt = new CMenuEntry();
			mEnt.Separator = true;
			lst.Add(mEnt);
			// others
			mEnt=new CMenuEntry(_txtHelper.GetText("btnRefresh"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"refresh16.ico", _cfgConfig), new EventHandler(Refresh_ButtonClick));
			lst.Add(mEnt);

			mEnt=new CMenuEntry(_txtHelper.GetText("btnHelp"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"help16.ico", _cfgConfig), new EventHandler(this.HelpBusObj));
			lst.Add(mEnt);
			// ToArray with typeof(CMenuEntry) gives a CMenuEntry array, which array covariance
			// lets the code cast to IMenuEntry[].
			this._actionMenu=(IMenuEntry[])lst.ToArray(typeof(CMenuEntry));
			return;
		}

		protected override void ContructActionToolBar() 
		{
			ArrayList lst = new ArrayList();
			CToolBarButton tbBut = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"boconfigure16.ico", _cfgConfig));
			tbBut.Clicked += new EventHandler(this.ButtonConfigure_Click);
			tbBut.ToolTipText=_txtHelper.GetText("tipConfigBusObj");
			tbBut.Text=_txtHelper.GetText("btnConfigBusObj");
			lst.Add(tbBut);

			tbBut = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"bounconfigure16.ico", _cfgConfig));
			tbBut.Clicked += new EventHandler(this.ButtonUnConfigure_Click);
			tbBut.ToolTipText=_txtHelper.GetText("tipDeconfBusObj");
			tbBut.Text=_txtHelper.GetText("btnDeconfBusObj");
			lst.Add(tbBut);

			tbBut = new CToolBarButton();
			tbBut.Separator=true;
			lst.Add(tbBut);
			tbBut = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"refresh16.ico", _cfgConfig), new EventHandler(Refresh_ButtonClick));
			tbBut.Text=_txtHelper.GetText("btnRefresh");
			tbBut.ToolTipText=_txtHelper.GetText("tipRefreshScreen");
			lst.Add(tbBut);

			tbBut = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"help16.ico", _cfgConfig), new EventHandler(HelpBusObj));
			tbBut.Text=_txtHelper.GetText("btnHelp");
			tbBut.ToolTipText=_txtHelper.GetText("tipHelp");
			lst.Add(tbBut);

			this._actionToolBar=(IToolBarButton[])lst.ToArray(typeof(CToolBarButton));
			return;
		}

		protected override BusObjScreenType ScreenType{
			get{return BusObjScreenType.BUSOBJ;}
		}

		public override bool Load() {
			// Init has to come before any value is loaded, since it gives the control the delegate
			// that resolves each parameter's data type.
			this.obdelixComposant1.Init(new BeldeLix.Console.CommonControls.AdxComposant.GetDatatypeDelegate(this._busobjCtrl.GetDatatypeForParam), this._cfgConfig);
			try {
				this._xmlDict=this._busobjCtrl.GetXmlValueFromComponent(this._xmlBusObjServer);
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message, _txtHelper.GetText("msgLoadBusObj"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				// On failure base.Load is not called and false is returned, so _xmlDict stays
				// unset.
				return false;
			}
			return base.Load();
		}

		public override void Launch() {
			this.obdelixComposant1.LoadComponentFromXml(this._xmlDict, "/repository");
		}

		protected virtual void ButtonConfigure_Click(object sender, System.EventArgs e) {
			if (log.IsInfoEnabled)
			{
				log.Info(MethodBase.GetCurrentMethod().Name);
			};
			if (MessageBox.Show(_txtHelper.GetText("msgConfirmConfig"), _txtHelper.GetText("titConfirmAsk"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
				// A failed pre-check ends the configuration with its own message and no progress
				// dialog.
				if (this.ConfigVerifBusObj()) {
					IAdxConfigurator c=null;
					// check version
					XmlDocument busobj=GetUpdatedBusinessObject();
					IAdxComponent comp=CAdxComponentFactory.GetAdxComponentFromType("BUSOBJ",true,_cfgConfig);
					comp.FromXml(busobj);
					// Version prefixes "V16", "16" and "V6" choose the V6 configurator; "V16"
					// needs its own test because it does not start with "V6". For example "16.2"
					// gives BusObjConfiguratorV6 and "V5.1" gives BusObjNewConfigurator.
					if (comp.Version.StartsWith("V16") || comp.Version.StartsWith("16") || comp.Version.StartsWith("V6")) {
						// The configurator gets a freshly built document, separate from the one
						// used only to read the version.
						c=new BusObjConfiguratorV6(GetUpdatedBusinessObject(),"config",null,this._busobjCtrl, _cfgConfig);
					}
					else {
						c=new BusObjNewConfigurator(GetUpdatedBusinessObject(),"config",null,this._busobjCtrl, _cfgConfig);
					}
					var frm= new AdxFrmProgress(c, _cfgConfig);
					frm.ShowDialog();
					// The progress trace is copied only when this pane has its own trace helper
					// rather than the global one.
					if (_traceHelper != Config.GLOBALTRACE) _traceHelper.Info("------------------------------------------------------------------\r\n" + frm.StrTrace);
					// Reloading the server in the scope pane, then refreshing, makes the screen
					// show the state left by the job.
					this._busobjScopePane.LoadBusObjServer(this._xmlBusObjServer);
					this.Refresh_ButtonClick(null, null);
				}
			}
			return;
		}

		/// <summary>
		/// Same sequence as configuring, run in "unconfig" mode, with no password or login
		/// pre-check.
		/// </summary>
		protected virtual void Unconfigure() {
			if (MessageBox.Show(_txtHelper.GetText("msgConfirmUnConfig"), _txtHelper.GetText("titConfirmAsk"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
				IAdxConfigurator c=null;
				// check version
				XmlDocument busobj=GetUpdatedBusinessObject();
				IAdxComponent comp=CAdxComponentFactory.GetAdxComponentFromType("BUSOBJ",true,_cfgConfig);
				comp.FromXml(busobj);
				if (comp.Version.StartsWith("V16") || comp.Version.StartsWith("16") || comp.Version.StartsWith("V6")) {
					c=new BusObjConfiguratorV6(GetUpdatedBusinessObject(),"unconfig",null,this._busobjCtrl, _cfgConfig);
				}
				else {
					c=new BusObjNewConfigurator(GetUpdatedBusinessObject(),"unconfig",null,this._busobjCtrl, _cfgConfig);
				}
				var frm= new AdxFrmProgress(c, _cfgConfig);
				frm.ShowDialog();
				if (_traceHelper != Config.GLOBALTRACE) _traceHelper.Info("------------------------------------------------------------------\r\n" + frm.StrTrace);

				this._busobjScopePane.LoadBusObjServer(this._xmlBusObjServer);
				this.Refresh_ButtonClick(null, null);
			}
		}

		protected virtual void ButtonUnConfigure_Click(object sender, System.EventArgs e) {
			bool forceReset=false;
			// Force reset is on only when the module key exists in the configuration and its value
			// is "true" in any letter case.
			if (_cfgConfig.ContainsKey(_cfgConfig.GetModuleParameter(BusObjCST.CST_MODULE_BUSOBJ_FORCERESET_ENABLED_KEY)) && _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(BusObjCST.CST_MODULE_BUSOBJ_FORCERESET_ENABLED_KEY)).ToLower()=="true") {
				forceReset=true;
			}
			// Nothing happens unless the stored install status reads "active" in any letter case.
			if (this._xmlBusObjServer.DocumentElement.SelectSingleNode("./module/component.busobj.installstatus").InnerText.ToLower()=="active") {
				if (forceReset) {
					this.Unconfigure();
				}
				else {
					// Without force reset, unconfiguring is refused while the publish check
					// returns true, including when that check could not finish.
					if (BusObjStillPublish()) {
						MessageBox.Show(_txtHelper.GetText("errBusObjStillPubs"), _txtHelper.GetText("titConfAbort"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else {
						this.Unconfigure();
					}
				}
			}
		}

		protected virtual bool ConfigVerifBusObj() {
			// check the login password length, then the login for busobj version <v16
			IAdxComponent comp=CAdxComponentFactory.GetAdxComponentFromType("BUSOBJ",true,_cfgConfig);
			comp.FromXml(GetUpdatedBusinessObject());
			// Components with a V6 or V16 version only get the password length check; older
			// versions also get the login test below.
			bool getX3=(comp.Version.StartsWith("V16") || comp.Version.StartsWith("16") || comp.Version.StartsWith("V6"));
			string Pwd=this.obdelixComposant1.GetValue("busobj.login.adminpwd");
			// Rejects a missing value and any trimmed value shorter than 12 characters: length 11
			// gives 11-6=5, below 6, while length 12 gives 6 and passes.
			if (Pwd==null || (Pwd.Trim().Length-6)<6) {
				MessageBox.Show(_txtHelper.GetText("errPwdLenBusObj"), _txtHelper.GetText("titConfAbort"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			if (!getX3) {
				// check user permission (administrator) 
				string user=this.obdelixComposant1.GetValue("busobj.login.adminusr");
				// An empty admin user falls back to "administrator".
				if (string.IsNullOrEmpty(user)) user="administrator";
				string pwd=Pwd;
				string uri="";
				try {
					uri="http://" + GetUpdatedBusinessObject().SelectSingleNode("/module/component.busobj.servername").InnerText.Trim() + ":" +
						GetUpdatedBusinessObject().SelectSingleNode("/module/busobj.rest.port").InnerText.Trim() +
						"/biprws/logon/long";
					// Logs on with the decrypted password and the "secEnterprise" auth value; the
					// reply is parsed as XML despite the variable name.
					string jsonResult=ModuleCtrl.HttpPost(uri, null, null, new string[] {"userName","password","auth"}, new string[] {user, AdxServer.DecryptPasswd(pwd),"secEnterprise"});
					XmlDocument xmlResult=new XmlDocument();														
					XmlNamespaceManager nsm=new XmlNamespaceManager(xmlResult.NameTable);
					nsm.AddNamespace("atom","http://www.w3.org/2005/Atom");
					nsm.AddNamespace("bip","http://www.sap.com/rws/bip");
					xmlResult.LoadXml(jsonResult);
					// If the reply has no logonToken attribute, reading InnerText throws and the
					// catch below reports the check as failed.
					string token=xmlResult.SelectSingleNode("//bip:attr[@name=\"logonToken\"]",nsm).InnerText;							
					// logoff
					uri="http://" + GetUpdatedBusinessObject().SelectSingleNode("/module/component.busobj.servername").InnerText.Trim() + ":" +
						GetUpdatedBusinessObject().SelectSingleNode("/module/busobj.rest.port").InnerText.Trim() +
						"/biprws/logoff";
					// Logs off right away, sending the token in double quotes in the
					// X-SAP-LogonToken header, since the session was opened only to test the
					// account.
					ModuleCtrl.HttpPost(uri, new string[] {"X-SAP-LogonToken"}, new string[] {"\"" + token + "\""});
				} 
				catch (Exception ex) {
					// Any failure in logon, parsing or logoff shows the last URI tried and stops
					// the configuration.
					MessageBox.Show(_txtHelper.GetText("errCheckUser") + Config.LocalPlatformBr + ex.Message + Config.LocalPlatformBr + uri, _txtHelper.GetText("titConfAbort"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Searches if the busobj server still has published solutions.
		/// </summary>
		/// <returns>True if some data exists in the repository, false otherwise.</returns>
		protected virtual bool BusObjStillPublish() {
			// Starts at true so that any step that cannot finish leaves unconfiguring blocked.
			bool retValue=true; // as long as we don't kown, we only allow users to go with specific forcing
			// load file and parse content to search 'solution' node tag
			// if solution node exists, some directories or query sites deployed
			IServer srv=ServerProvider.GetServer(_xmlBusObjServer.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
			// If the server cannot be loaded, the method returns true without trying to connect.
			if (_busobjCtrl.LoadServer(srv, _cfgConfig)) {
				// open connection to busobj server
				// get content of the publish file
				// analyse content
				ISadFsq CsFs=ClientBuilder.NewSadfsq(srv, _cfgConfig) as ISadFsq;
				string strRetCall=CsFs.Connect();
				// A failed connection shows the returned text and keeps the result true.
				if (strRetCall!=AdxServer.CST_RESPONSE_OK) {
					this._busobjScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
					MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + strRetCall, _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else {
					string strPublishPath=_xmlBusObjServer.DocumentElement.SelectSingleNode("./module/component.busobj.path").InnerText;
					// Publish file path is the component install path, the server's path separator
					// and the publish file name.
					strPublishPath=strPublishPath+CsFs.PfSeparator+BusObjCST.CST_PUBLISH_FILENAME;
					if (CsFs.IsFileExist(strPublishPath)==AdxServer.CST_RESPONSE_OK) {
						byte[] bBytes=null;
						strRetCall=CsFs.GetFile(strPublishPath, out bBytes);
						if (strRetCall!=AdxServer.CST_RESPONSE_OK) {
							this._busobjScopePane.Console.SetStatusText(_txtHelper.GetText("errVerifBusObjPubs"));
							MessageBox.Show(_txtHelper.GetText("errVerifBusObjPubs") + Config.LocalPlatformBr + strRetCall, _txtHelper.GetText("titConfAbort"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						// Only a publish file that parses and holds no
						// /boworld/data/solutions/solution node gives false; a parse error is
						// shown and leaves true.
						try {
							XmlDocument xmlPubDoc=new XmlDocument();							
							StreamReader sr=new StreamReader(new MemoryStream(bBytes));
							xmlPubDoc.LoadXml(sr.ReadToEnd());																				
							sr.Close();
							if (xmlPubDoc.SelectNodes("/boworld/data/solutions/solution").Count==0) {
								retValue=false; // nothing is publish
							}
						} 
						catch (Exception XpathErr) {
							this._busobjScopePane.Console.SetStatusText(_txtHelper.GetText("errVerifBusObjPubs"));
							MessageBox.Show(_txtHelper.GetText("errVerifBusObjPubs") + Config.LocalPlatformBr + XpathErr.Message, _txtHelper.GetText("titConfAbort"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					else {
						// No publish file on the server means nothing was published.
						retValue=false;
					}
					((IAdxServer)CsFs).Close();
				}
			}
			return retValue;
		}

		protected virtual void ObdelixComposant_ValueChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			// Any edit in the composant marks the pane as modified.
			this.HasBeenModified=true;
		}

		/// <summary>
		/// Builds a new module root holding the attributes of the stored module element and one
		/// child element per composant parameter with its current text, so unsaved edits are
		/// included but child elements of the stored module are not copied. For example, a
		/// parameter busobj.rest.port becomes /module/busobj.rest.port, the path read in
		/// ConfigVerifBusObj.
		/// </summary>
		protected virtual XmlDocument GetUpdatedBusinessObject() {
			// get the new values in adxcomposnat (missing attributes)
			XmlDocument xmlDoc=new XmlDocument();
			xmlDoc.LoadXml("<module/>");
			XmlNode docRoot=xmlDoc.DocumentElement;
			foreach(XmlAttribute attr in this._xmlBusObjServer.DocumentElement.SelectSingleNode("./module").Attributes) {
				XmlAttribute attr2=xmlDoc.CreateAttribute(attr.Name);
				attr2.InnerText=attr.InnerText;
				docRoot.Attributes.Append(attr2);
			}
			foreach(string paramName in this.obdelixComposant1.GetParamsName()) {
				XmlNode node=xmlDoc.CreateElement(paramName);
				node.InnerText=this.obdelixComposant1.GetValue(paramName);
				docRoot.AppendChild(node);
			}
			return xmlDoc;
		}

		#region actionmenu
		/// <summary>
		/// Launch the BusObj module helper file
		/// </summary>
		public void HelpBusObj(object sender, System.EventArgs e) {
			// Loads the module help file from resources and opens its server topic, with a new
			// Button as the parent control.
			HelpObject helper=(HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP,BusObjCST.CST_HELP_CHM,_cfgConfig);
			helper.ShowHelpTopic(new Button(), BusObjCST.CST_HELP_HTM_SERVER);
			return;
		}
		#endregion
		#region variables
		/// <summary>
		/// Created in InitializeComponent and filled by Load and Launch; its values feed
		/// GetUpdatedBusinessObject.
		/// </summary>
		private BeldeLix.Console.CommonControls.AdxComposant obdelixComposant1;
		#endregion
	}
}
