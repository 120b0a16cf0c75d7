/*
 * Shows the solutions published on a Java server in a list and lets the user publish or unpublish
 * one. Launch connects to the server and takes the getx3world reply, either from a copy cached
 * under the server XML or from a fresh admin request. It fills one row per solution, and each
 * row's Tag holds that solution's XmlDocument definition. The add and delete handlers rebuild the
 * full solution set from those Tags into a setx3world request and run it through
 * JavaServerConfigurator in a progress dialog. They then drop the cached reply and reload, so the
 * next Launch asks the server again.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml;

using log4net;

using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Modules;
using BeldeLix.Console.JavaServer;
using BeldeLix.Console.JavaServer.Configurators;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.ModulesCommons.Forms;
using BeldeLix.Console.AdxComponents;



namespace BeldeLix.Console.JavaServer.ResultPanes
{
	/// <summary>
	/// Panneau des publications du serveur Java.
	/// </summary>
	[CLSCompliant(false)]
	internal class JavaServerPublicationsPanel : JavaServerPanelBase
	{
		/// <summary>
		/// Logger for the declaring type, found by reflection; only the publish error path in
		/// ButtonAdd_Click writes to it.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Starts empty: the parameterized constructor adds the lock icon at index 0, and Launch
		/// appends one product icon per row whose solution is managed by this console.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// One row per published solution, with columns for id, label and locked state; each row's
		/// Tag is the XmlDocument the add and delete handlers copy into their requests.
		/// </summary>
		private System.Windows.Forms.ListView listView1;
      
      /// <summary>
      /// Constructor
      /// </summary>
      public JavaServerPublicationsPanel()
		{
			//
			// Requis pour la prise en charge du concepteur Windows Forms
			//
			InitializeComponent();
		}

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pmodJavaServer"></param>
      /// <param name="pxmlJavaServer"></param>
      /// <param name="pConfig"></param>
      public JavaServerPublicationsPanel(ModuleJavaServer pmodJavaServer, XmlDocument pxmlJavaServer, Config pConfig)
         :    base(pmodJavaServer, pxmlJavaServer, pConfig)
      {
			//
			// Requis pour la prise en charge du concepteur Windows Forms
			//
			InitializeComponent();

			// Texts, the title icon and column headers are set only in this constructor; the
			// parameterless one leaves them at designer values and adds no lock icon.
			this.labelMainTitle.Text = this._txtHelper.GetText("tbcPublications");
			this.icoSol.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "pub32.ico", this._cfgConfig)).ToBitmap();
			// This image gets index 0, which Launch uses for rows it shows as locked.
			this.listView1.SmallImageList.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "appliverrou16.ico", this._cfgConfig));

         this.columnHeader1.Text = this._txtHelper.GetText("hdrIdSolution");
         this.columnHeader2.Text = this._txtHelper.GetText("hdrLabelSolution");
         this.columnHeader4.Text = this._txtHelper.GetText("hdrLocked");
      }



		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.listView1 = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.listView1);
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
						{
							this.columnHeader1,
							this.columnHeader2,
							this.columnHeader4
						});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(3, 3);
            this.listView1.MultiSelect = false;
            this.listView1.HideSelection = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(574, 426);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 0;
            this.listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 123;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 226;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Width = 57;
            // 
            // JavaServerPublicationsPanel
            // 
            this.Name = "JavaServerPublicationsPanel";
            this.panel1.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion

      

      /// <summary>
      /// Construct action menu
      /// </summary>
      protected override void ConstructActionMenu()
      {
         // JavaServer actions
         CMenuEntry lAdd = new CMenuEntry(_txtHelper.GetText("tipAddPublish"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "applinew16.ico", _cfgConfig));
         lAdd.Clicked += new EventHandler(this.ButtonAdd_Click);
         CMenuEntry lDel = new CMenuEntry(_txtHelper.GetText("tipDelPublish"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "applidel16.ico", _cfgConfig));
         lDel.Clicked += new EventHandler(this.ButtonDel_Click);
         CMenuEntry lseparator = new CMenuEntry();
         lseparator.Separator = true;
         CMenuEntry lHelp = new CMenuEntry(_txtHelper.GetText("btnHelp"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), new System.EventHandler(HelpJavaServer));

         // Screen actions
         CMenuEntry lRefresh = new CMenuEntry(_txtHelper.GetText("btnRefresh"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), new EventHandler(this.Refresh_ButtonClick));

         // Menu order: add, delete, separator, refresh, help; the toolbar below has the same
         // entries in the same order.
         this._actionMenu = new IMenuEntry[]{lAdd, lDel, lseparator, lRefresh, lHelp};
      }

      /// <summary>
      /// Construct action toolbar
      /// </summary>
      protected override void ContructActionToolBar()
      {
         // Uses the same click handlers as the action menu, so the toolbar and the menu behave
         // alike.
         CToolBarButton lAdd = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "applinew16.ico", _cfgConfig));
         lAdd.Clicked += new EventHandler(this.ButtonAdd_Click);
         lAdd.ToolTipText = _txtHelper.GetText("tipAddPublish");
         lAdd.Text = _txtHelper.GetText("btnAddPublish");
         CToolBarButton lDel = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "applidel16.ico", _cfgConfig));
         lDel.Clicked += new EventHandler(this.ButtonDel_Click);
         lDel.ToolTipText = _txtHelper.GetText("tipDelPublish");
         lDel.Text = _txtHelper.GetText("btnUnpublish");

         // Screen actions
         CToolBarButton lseparator = new CToolBarButton();
         lseparator.Separator = true;
         CToolBarButton lRefresh = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), new System.EventHandler(this.Refresh_ButtonClick));
         lRefresh.ToolTipText = _txtHelper.GetText("tipRefreshScreen");
         CToolBarButton lHelp = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), new System.EventHandler(HelpJavaServer));
         lHelp.ToolTipText = _txtHelper.GetText("tipHelp");

         this._actionToolBar = new IToolBarButton[]{lAdd, lDel, lseparator, lRefresh, lHelp};
      }


      /// <summary>
      /// Screen Type property
      /// </summary>
      protected override JavaServerScreenType ScreenType
      {
         get
         {
            // Tells the base panel which Java server screen this pane is.
            return JavaServerScreenType.PUBLICATIONS;
         }
      }

      /// <summary>
      /// Launch method
      /// </summary>
      public override void Launch()
      {
         // The server is resolved from the servername element of the Java server XML.
         IServer iServer = ServerProvider.GetServer(_xmlJavaServer.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
         // If the server cannot be loaded, Launch does nothing and shows no message.
         if (_javaserverCtrl.LoadServer(iServer,_cfgConfig) == true)
         {
            ISadFsq iAdxServer = ClientBuilder.NewSadfsq(iServer, _cfgConfig);
            // Any reply other than CST_RESPONSE_OK stops Launch before the wait alert is shown, so
            // there is no alert to close here.
            string reply = iAdxServer.Connect();
            if (reply != AdxServer.CST_RESPONSE_OK)
            {
               _javaserverScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
               MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + reply,
                  _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
               return;
            }
            
            _javaserverScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait,_txtHelper.GetText("msgLoadJavaServerPubs"));
            XmlDocument lxmlWebResult = null;

            // A getx3world element means an earlier Launch cached the server reply; its x3webadmin
            // child is copied into a new document and used instead of a request.
            if (this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world") != null)
            {
               lxmlWebResult = new XmlDocument();
               lxmlWebResult.AppendChild(lxmlWebResult.ImportNode(_xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world/x3webadmin"), true));
               
               // Sets reply as the request path would on success, so both paths reach the same
               // branch below.
               reply = "OK";
            }
            else
            {
               // Asks the server for its published solutions; lxmlWebResult receives the
               // x3webadmin reply, and reply is "OK" on success.
               reply = _javaserverCtrl.AdxAdminRequest(_xmlJavaServer, iAdxServer, _javaserverCtrl.GetXmlRequest(_xmlJavaServer,"getx3world"), out lxmlWebResult);
            }
            if (reply == "OK")
            {
               // Caches a freshly fetched reply under a new getx3world element so that later
               // Launch calls skip the request; the add and delete handlers remove it again.
               if (this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world") == null)
               {
                  XmlNode lcloneNode = this._xmlJavaServer.CreateElement("getx3world");
                  lcloneNode.AppendChild(this._xmlJavaServer.ImportNode(lxmlWebResult.DocumentElement, true));
                  this._xmlJavaServer.DocumentElement.AppendChild(lcloneNode);
               }
               try
               {
                  // An empty list leaves the view empty without any message.
                  XmlNodeList solutionNodes = lxmlWebResult.SelectNodes("/x3webadmin/reply/data/solutions/solution");
                  if(solutionNodes.Count > 0)
                  {
                     // The console's own solution list, which decides whether a published solution
                     // is shown as locked.
                     CAdxSolutionList lipublishedDictionary = ModuleCtrl.getSolutionListDelegate();
                     foreach (XmlNode sd in solutionNodes)
                     {
                        XmlDocument ldef = new XmlDocument();
                        ldef.LoadXml(sd.OuterXml);
                        
                        // The solution object is built from the reply's type attribute; a solution
                        // element without that attribute throws, and the catch below reports it.
                        IAdxSolution lsol = CAdxSolutionFactory.GetAdxSolutionFromType(sd.Attributes["type"].InnerText, true, _cfgConfig);
                        lsol.FromXmlDef(ldef);
                        // The label is built for every solution, but no step below reads it.
                        string brand = "[ID : " + lsol.Name + "]";
                        if (lsol.Label != null && lsol.Label != "")
                           brand = lsol.Label + " " + brand;

                        // Image index 0 is the lock icon added by the constructor; the first
                        // branch replaces it with a product icon.
                        int lcol = 0;
                        // A row counts as unlocked only if the console knows a solution of the
                        // same name and both servers resolve to the same full host name. Example:
                        // a local "SOL1" on host A and a published "SOL1" whose server also
                        // resolves to A gives locked = No; if it resolves to host B, the row falls
                        // to the else branch and shows Yes.
                        if(lipublishedDictionary.Contains(lsol.Name) == true && Server.GetFullHostName(((IAdxSolution)lipublishedDictionary[lsol.Name]).Server, _cfgConfig) == Server.GetFullHostName(lsol.Server, _cfgConfig))
                        {
                           // Refresh solution if we connect to solution at the same server
                           XmlDocument lnewdef = _javaserverCtrl.CreateNewNodeSolution(_xmlJavaServer, lsol);
                           if(lnewdef != null)
                           {
                              lsol.FromXmlDef(lnewdef);
                              ldef = lnewdef;
                           }
                           // Each unlocked row adds another image to the shared list; rows reuse
                           // no images.
                           lcol = this.listView1.SmallImageList.Images.Add(ModuleCtrl.GetProductIcon(lsol.Type, true, _cfgConfig).ToBitmap(), System.Drawing.Color.Transparent);
			                  // The label comes from the console's local definition, not from the
			                  // server reply, and the locked column reads the localized "No".
			                  ListViewItem litem = new ListViewItem(new string[]{lsol.Name,((IAdxSolution)lipublishedDictionary[lsol.Name]).Label,_txtHelper.GetText("motNo")},lcol);
                           litem.Tag = ldef;
                           // A red row marks a managed solution whose refreshed definition could
                           // not be built; its Tag keeps the definition from the server reply.
                           if(lnewdef == null)
                              litem.BackColor = System.Drawing.Color.Red;
                           this.listView1.Items.Add(litem);
                        }
                        else
                        {
			                  // Solutions the console does not manage keep the lock icon and read
			                  // "Yes"; ButtonDel_Click refuses to unpublish them.
			                  ListViewItem litem = new ListViewItem(new string[]{lsol.Name,lsol.Label,_txtHelper.GetText("motYes")},lcol);
                           litem.Tag = ldef;
                           this.listView1.Items.Add(litem);
                        }
                     }
                  }
               }
               catch(Exception exp)
               {
                  // Closes the wait alert before the modal error box; the server connection is
                  // still closed after the catch.
                  _javaserverScopePane.Console.FastDialog.CloseAlert();								
                  MessageBox.Show(_txtHelper.GetText("errLoadPubs") + Config.LocalPlatformBr + exp.Message,
                  _txtHelper.GetText("errCommandLaunch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
               }
            }
            else
            {
               _javaserverScopePane.Console.FastDialog.CloseAlert();								
               MessageBox.Show(_txtHelper.GetText("errLoadPubs") + Config.LocalPlatformBr + reply,
                  _txtHelper.GetText("errCommandLaunch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached after both success and failure of the request, so the connection and the
            // wait alert are released either way.
            iAdxServer.Close();
            _javaserverScopePane.Console.FastDialog.CloseAlert();
         }
      }

      /// <summary>
      /// Load JavaServer
      /// </summary>
      /// <returns></returns>
      public override bool Load()
      {
         // Clears the rows before the status check, so an inactive server leaves the list empty.
         this.listView1.Items.Clear();
      	this.HasBeenModified = false;
         XmlDocument xmldef = new XmlDocument();
         // The module element of the Java server XML is parsed as a JAVASERVER component to read
         // its status.
         xmldef.LoadXml(this._xmlJavaServer.DocumentElement.SelectSingleNode("./module").OuterXml);
         var component = CAdxComponentFactory.GetAdxComponentFromType("JAVASERVER", true, _cfgConfig).FromXml(xmldef);
         // The module definition is read from the server XML. Only an ACTIVE Java server has its
         // publications loaded.
         if (component.Status != CAdxComponentStatus.ACTIVE)
         {
            // The base load still runs for an inactive server, but Load reports false after
            // showing the configuration message.
            base.Load();
            MessageBox.Show(_txtHelper.GetText("msgJavaServerNeedConfig"), _txtHelper.GetText("msgLoadJavaServerPubs"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
         }
			return base.Load();
      }

		//---------------------------------------------------------------------
		public bool VerifSolution(IAdxSolution pAdxSol)
		{
			// Accepts every solution, so the check in ButtonAdd_Click never blocks a publish.
			return true;
		}

      //---------------------------------------------------------------------
      #region EVENTS

      protected void ButtonAdd_Click(object sender, EventArgs e)
      {
			IAdxSolution sol;

         // The picker offers the console's local solutions; nothing happens unless it closes with
         // OK.
         FrmLstSol frmLstSol = new FrmLstSol(ModuleCtrl.getSolutionListDelegate(), _cfgConfig);
         if(frmLstSol.ShowDialog() == DialogResult.OK)
         {
            // construction de la commande à envoyer
            // on commence par récupérer les solutions dejà publiées
            XmlDocument xmlData= new XmlDocument();
            // The request must list every solution that stays published plus the new one, so the
            // current rows are copied in first.
            xmlData.LoadXml("<x3webadmin><request id=\"setx3world\"><data><solutions/></data></request></x3webadmin>");
                   
				sol = frmLstSol.SelectedSolution;
            // sip selectionée déjà publiée ?
            ListViewItem litem = null;
            // Rows are copied into the request until one with the selected name is found; that
            // match sets litem, warns the user and ends the loop, and no request is sent.
            foreach(ListViewItem lil in this.listView1.Items)
            {
               if(lil.SubItems[0].Text == sol.Name)
               {
                  litem = lil;
                  MessageBox.Show(_txtHelper.GetText("msgAlreadyPublishedSol"), _txtHelper.GetText("titPublication"),
                     MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  break;
               }
               else
               {
                  // The row Tag must be an XmlDocument; the root element of each row is imported
                  // as one solution entry.
                  XmlDocument dref = (XmlDocument)lil.Tag;
                  XmlNode clone = xmlData.ImportNode(dref.DocumentElement, true);
                  XmlNode nodes = xmlData.SelectSingleNode("/x3webadmin/request/data/solutions") ;
                  nodes.AppendChild(clone);
               }
            }

            // litem is null only when no row had the selected solution's name.
            if(litem == null && VerifSolution(sol))
            {
               // Construction de la nouvelle solution à publier
               XmlDocument xmlmodif = _javaserverCtrl.CreateNewNodeSolution(_xmlJavaServer, sol);

					// prise en compte de la nouvelle solution
					try
					{
						// The new solution's definition is appended after the existing ones; if
						// CreateNewNodeSolution returned null, this dereference throws and the
						// catch below shows the message.
						XmlNode clone = xmlData.ImportNode(xmlmodif.DocumentElement, true);
						XmlNode nodes = xmlData.SelectSingleNode("/x3webadmin/request/data/solutions") ;
						nodes.AppendChild(clone);

						// The configurator gets the full request and the action name "addx3world";
						// the dialog runs it and collects its trace in StrTrace.
						AdxFrmProgress fp = new AdxFrmProgress(new JavaServerConfigurator(this._xmlJavaServer, "addx3world", xmlData, sol, _javaserverCtrl, _cfgConfig), _cfgConfig);
						fp.FormTitle = _txtHelper.GetText("tipPublish");
						fp.ShowDialog();
						// The dialog's trace is written only when this panel has its own trace
						// helper rather than the global one.
						if (this._traceHelper != Config.GLOBALTRACE)
						{
							this._traceHelper.Info("------------------------------------------------------------------" + Config.LocalPlatformBr + fp.StrTrace);
						}
					}
					catch(Exception exp)
					{
						log.Error(exp.Message, exp);
						MessageBox.Show(exp.Message, _txtHelper.GetText("tipPublish"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}

               // Nettoie le XmlDocument  de la référence au dépôt
               if (this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world") != null)
               {
                  // Removing the cached reply makes the next Launch fetch the solution list from
                  // the server, so the new publication is shown.
                  this._xmlJavaServer.DocumentElement.RemoveChild(this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world"));
               }

               // mise à jour de la liste
               this._javaserverScopePane.LoadJavaServer(this._xmlJavaServer);
               // Runs after the scope pane has reloaded the updated server XML; the null sender
               // and args are passed directly.
               Refresh_ButtonClick(null, null);
            }
         }
      }

		//---------------------------------------------------------------------
      protected virtual void ButtonDel_Click(object sender, EventArgs e)
      {
         // Only the first selected row is used; MultiSelect is off in the designer code.
         if (this.listView1.SelectedItems != null && this.listView1.SelectedItems.Count > 0)
         {
            // Compares against the localized "No" written by Launch, so only solutions managed by
            // this console on the same host can be unpublished.
            if (this.listView1.SelectedItems[0].SubItems[2].Text == _txtHelper.GetText("motNo"))
            {
               XmlDocument xmlref = (XmlDocument)this.listView1.SelectedItems[0].Tag;
               // The name comes from the root "name" attribute of the row's Tag, and the loop
               // below compares it with the first column of each row.
               string solname = xmlref.DocumentElement.Attributes["name"].InnerText;

               if (MessageBox.Show(_txtHelper.GetText("msgUnpubAsk") + _txtHelper.GetText("motYes") + " / " + _txtHelper.GetText("motNo") +" ?", _txtHelper.GetText("titUnpubSol"), 
                  MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// construction de la commande à envoyer
						// on commence par récupérer les solutions qui ne sons pas à publier
                  XmlDocument xmlData = new XmlDocument();
                  // Unpublishing sends the full set minus the chosen solution: every row whose
                  // name differs from solname is copied in.
                  xmlData.LoadXml("<x3webadmin><request id=\"setx3world\"><data><solutions/></data></request></x3webadmin>");

                  foreach(ListViewItem lil in this.listView1.Items)
                  {
                     if(lil.SubItems[0].Text != solname)
                     {
                        XmlDocument dref = (XmlDocument)lil.Tag;
                        XmlNode clone = xmlData.ImportNode(dref.DocumentElement, true);
                        XmlNode nodes = xmlData.SelectSingleNode("/x3webadmin/request/data/solutions") ;
                        nodes.AppendChild(clone);
                     }
                  }
                  // The removed solution is rebuilt from its Tag so the configurator knows which
                  // solution the "delx3world" action concerns.
                  IAdxSolution sol = CAdxSolutionFactory.GetAdxSolutionFromType(xmlref.DocumentElement.Attributes["type"].InnerText, true, _cfgConfig);
                  sol.FromXmlDef(xmlref);
                  
                  AdxFrmProgress fp = new AdxFrmProgress(new JavaServerConfigurator(this._xmlJavaServer, "delx3world", xmlData, sol, _javaserverCtrl, _cfgConfig), _cfgConfig);
                  fp.FormTitle = _txtHelper.GetText("tipUnpublish");
                  fp.ShowDialog();
                  // As in ButtonAdd_Click, the trace goes only to a panel-specific trace helper,
                  // here with a fixed CRLF after the separator line.
                  if (this._traceHelper != Config.GLOBALTRACE)
                  {
                     this._traceHelper.Info("------------------------------------------------------------------\r\n" + fp.StrTrace);
                  }

						// Nettoie le XmlDocument  de la référence au dépôt
						if (this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world") != null)
						{
							// Drops the cached reply so that the reload after unpublishing queries
							// the server again.
							this._xmlJavaServer.DocumentElement.RemoveChild(this._xmlJavaServer.DocumentElement.SelectSingleNode("./getx3world"));
						}

						// Mise à jour de la liste
						this._javaserverScopePane.LoadJavaServer(this._xmlJavaServer);
						Refresh_ButtonClick(null, null);
               }
            }
            else
            {
               // Rows marked locked get this warning and no request is sent.
               MessageBox.Show(_txtHelper.GetText("msgLockedSol"), _txtHelper.GetText("titUnpubSol"), 
                  MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
         }

      }
	   
      /// <summary>
      /// Help JavaServer
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      public void HelpJavaServer(object sender, EventArgs e)
   	{
   		HelpObject help=(HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP,"ADX_Help_Install.chm",_cfgConfig);
   		// The help topic is shown only when the help resource is found; a null resource is ignored
   		// silently.
   		if (help != null )help.ShowHelpTopic(new Button(), "CONSOLE/SRVJAVA.htm");
   	}

		#endregion
   }
}
