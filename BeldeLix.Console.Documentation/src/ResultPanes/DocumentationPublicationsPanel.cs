/*
 * Shows the documentation publications of one server and lets the user publish or unpublish
 * solutions. Launch connects to the server named in the server XML, reads the publish file from
 * the documentation path and adds one list row per solution found there. A row counts as unlocked
 * only when the same solution name is in the solution list on the same full host name. The add and
 * delete actions, on both menu and toolbar, run a DocConfigurator in a progress dialog, then
 * reload the server and refresh. Load clears the list and accepts the screen only if the DOC
 * component is active.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using BeldeLix.Console.Resources;
using BeldeLix.Console.Documentation.Configurators;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.ModulesCommons.Forms;

namespace BeldeLix.Console.Documentation.ResultPanes
{
	public class DocumentationPublicationsPanel : DocumentationPanelBase
	{
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Index 0 is the lock icon added by the full constructor; Launch appends one product icon
        /// per unlocked row, so indexes above 0 belong to single rows.
        /// </summary>
        private ImageList imageList1;
        /// <summary>
        /// Each row's Tag holds its IAdxSolution, and the third column holds the localized yes/no
        /// lock text that ButtonDel_Click compares against.
        /// </summary>
        private ListView listView1;

        /// <summary>
        /// Designer-only path: no localized texts, button image or lock icon are set, so the image
        /// list starts empty.
        /// </summary>
        public DocumentationPublicationsPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public DocumentationPublicationsPanel(ModuleDocumentation pmodDocumentation,
				XmlDocument pxmlDocumentation,Config pConfig)
			: base (pmodDocumentation,pxmlDocumentation, pConfig)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			//
			// Initialisation libellé de champ
			//
			labelMainTitle.Text = _txtHelper.GetText("tbcPublications");

			//
			// Init boutons
			//
			icoSol.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"doclink24.ico",_cfgConfig)).ToBitmap();

			//
			// Init Icônes
			//
			listView1.SmallImageList.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"appliverrou16.ico",_cfgConfig));

			//
			// Init Libellé entête colonnes
			//
			columnHeader1.Text = _txtHelper.GetText("hdrIdSolution");
			columnHeader2.Text = _txtHelper.GetText("hdrLabelSolution");
			// The third column shows the lock state, written as the localized "motYes" or "motNo"
			// text by Launch.
			columnHeader4.Text = _txtHelper.GetText("hdrLocked");
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4});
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
            // DocumentationPublicationsPanel
            // 
            this.Name = "DocumentationPublicationsPanel";
            this.panel1.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#region Actions onglet
		/// <summary>
		/// Add and delete entries share their handlers with the toolbar buttons, so both surfaces
		/// trigger the same publish and unpublish flows.
		/// </summary>
		protected override void ConstructActionMenu()
		{
			CMenuEntry matmenuActionAdd = new CMenuEntry(_txtHelper.GetText("tipAddPublish"),(Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"applinew16.ico",_cfgConfig));
			matmenuActionAdd.Clicked += new System.EventHandler(ButtonAdd_Click);

			CMenuEntry matmenuActionDel = new CMenuEntry(_txtHelper.GetText("tipDelPublish"),(Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"applidel16.ico",_cfgConfig));			
			matmenuActionDel.Clicked += new System.EventHandler(ButtonDel_Click);

			CMenuEntry matmenuSep = new CMenuEntry();
			matmenuSep.Separator = true;

			CMenuEntry matmenuHelp = new CMenuEntry(_txtHelper.GetText("btnHelp"),
				(Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"help16.ico",_cfgConfig),
				new EventHandler(HelpDoc));

			CMenuEntry matmenuRefresh = new CMenuEntry(_txtHelper.GetText("btnRefresh"),
				(Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"refresh16.ico",_cfgConfig),
				new EventHandler(base.Refresh_ButtonClick));

			_actionMenu =new IMenuEntry[]
			{	matmenuActionAdd,
				matmenuActionDel,
				matmenuSep,
				matmenuRefresh,
				matmenuHelp
			};
		}
		/// <summary>
		/// Mirrors the action menu: same icons, same handlers and the same order of add, delete,
		/// separator, refresh and help.
		/// </summary>
		protected override void ContructActionToolBar()
		{
			CToolBarButton matoolbar = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,
							   "applinew16.ico",_cfgConfig));
			matoolbar.Clicked+= new System.EventHandler(ButtonAdd_Click);
			matoolbar.ToolTipText = _txtHelper.GetText("tipAddPublish");
			matoolbar.Text = _txtHelper.GetText("btnAddPublish");
			
			CToolBarButton matoolbarDel = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,
				"applidel16.ico",_cfgConfig));
			matoolbarDel.Clicked+= new System.EventHandler(ButtonDel_Click);
			matoolbarDel.ToolTipText = _txtHelper.GetText("tipDelPublish");
			matoolbarDel.Text = _txtHelper.GetText("btnUnpublish");

			CToolBarButton matoolbarSep = new CToolBarButton();
			matoolbarSep.Separator = true;

			CToolBarButton matoolbarRefresh = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,
				"refresh16.ico",_cfgConfig),
				new System.EventHandler(base.Refresh_ButtonClick));
			matoolbarRefresh.Text = _txtHelper.GetText("btnRefresh");
			matoolbarRefresh.ToolTipText = _txtHelper.GetText("tipRefreshScreen");
			
			CToolBarButton matoolbarHelp = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,
				"help16.ico",_cfgConfig),
				new System.EventHandler(HelpDoc));
			matoolbarHelp.Text = _txtHelper.GetText("btnHelp");
			matoolbarHelp.ToolTipText = _txtHelper.GetText("tipHelp");

			_actionToolBar = new IToolBarButton[]
			{	matoolbar,
				matoolbarDel,
				matoolbarSep,
				matoolbarRefresh,
				matoolbarHelp
			};
		}
		#endregion
		#region Abstract members
		protected override DocumentationScreenType ScreenType
		{
			get
			{
				return DocumentationScreenType.PUBLICATIONS;
			}
		}
		#endregion
		#region Méthodes surchargées
		/// <summary>
		/// Appends rows to listView1 without clearing it; clearing happens in Load.
		/// </summary>
		public override void Launch()
		{
			IServer mServer;
			
			// The server XML must contain a servername element under its root, otherwise InnerText
			// is read on null and throws before any connection.
			mServer = ServerProvider.GetServer(_xmlDocServer.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);

			// If the server cannot be loaded, the method returns with no message and no rows.
			if (_documentationCtrl.LoadServer(mServer, _cfgConfig))
			{
				ISadFsq mSadfsq = ClientBuilder.NewSadfsq(mServer, _cfgConfig);
				string sstrResult = mSadfsq.Connect();

				// A failed connect shows the error in the status bar and a message box, then
				// returns before the wait alert is opened.
				if (sstrResult != AdxServer.CST_RESPONSE_OK)
				{
					_documentationScopePane.Console.SetStatusText(_txtHelper.GetText("errConnectEchec"));
					MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + sstrResult, _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
				else
				{
					// The wait alert stays up while the publish file is read and is closed at the
					// end of this branch.
					_documentationScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait,_txtHelper.GetText("msgLoadDocPubs"));
					string sstrFilePath;
					sstrFilePath = _xmlDocServer.DocumentElement.SelectSingleNode("./module/component." +
						"doc.path").InnerText;
					// The remote path joins the configured doc path and the publish file name with
					// the server's own separator, e.g. "D:\doc" + "\" + the file name.
					sstrFilePath = sstrFilePath +
					                      mSadfsq.PfSeparator + DocumentationCtrl.CST_PUBLISH_FILENAME;

					//
					// Lecture du répertoire Publish sur le serveur d'arrivé
					// Remplissage de la liste des solutions publiées à partir du fichier publish.xml
					//
					if (mSadfsq.IsFileExist(sstrFilePath) == AdxServer.CST_RESPONSE_OK)
					{
						byte[]  tabData;
						sstrResult = mSadfsq.GetFile(sstrFilePath,out tabData);
						if (sstrResult != AdxServer.CST_RESPONSE_OK)
						{
							_documentationScopePane.Console.SetStatusText(_txtHelper.GetText("errGetDocPubs"));
							_documentationScopePane.Console.FastDialog.CloseAlert();
							MessageBox.Show(_txtHelper.GetText("errGetDocPubs") + Config.LocalPlatformBr + sstrResult, _txtHelper.GetText("titGetDocPubs"),MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						else
						{
							try
							{												
								XmlDocument myXmlDocument = new XmlDocument();
								// StreamReader decodes the bytes as UTF-8 unless a byte-order mark
								// says otherwise.
								MemoryStream ms = new MemoryStream(tabData);
								StreamReader reader = new StreamReader(ms);
								myXmlDocument.LoadXml(reader.ReadToEnd()); 
                                reader.Close();
								// Only solution elements directly under a solutions root are read;
								// any other content is ignored.
								XmlNodeList solList = myXmlDocument.SelectNodes("/solutions/solution");
								if(solList.Count > 0)
								{
									// This list of known solutions decides, per row, whether the
									// publication is locked.
									CAdxSolutionList codeToolsList = ModuleCtrl.getSolutionListDelegate();
									foreach (XmlNode infoSol in solList)
									{
										XmlDocument mXmlInfoSol = new XmlDocument();
										// Each solution node is reloaded as its own document so
										// FromXmlDef sees it as the root element.
										mXmlInfoSol.LoadXml(infoSol.OuterXml);
										// Every solution element needs a type attribute; a missing
										// one throws, the catch below reports it, and rows added
										// before it stay in the list.
										IAdxSolution mAdxSol = CAdxSolutionFactory.GetAdxSolutionFromType(infoSol.Attributes["type"].InnerText,true, _cfgConfig);
										mAdxSol.FromXmlDef(mXmlInfoSol);
										string sstrLabel = "[ID : " + mAdxSol.Name + "]";
										if((mAdxSol.Label != null) && (mAdxSol.Label != ""))
										{
											sstrLabel = mAdxSol.Label + " " + sstrLabel;
										}
										// Locked rows keep index 0, the lock icon.
										int lgIconIndex = 0;
										// Example: solution "X" published from host A is unlocked
										// only if the known list also has "X" and its server
										// resolves to the same full host name A; "X" on host B, or
										// no "X" at all, gives a locked row.
										if (codeToolsList.Contains(mAdxSol.Name) &&
                                            Server.GetFullHostName(((IAdxSolution)codeToolsList[mAdxSol.Name]).Server, _cfgConfig) ==
                                            Server.GetFullHostName(mAdxSol.Server, _cfgConfig))
										{
											// Unlocked rows get the product icon and the label
											// from the known solution list, with "motNo" in the
											// lock column.
											lgIconIndex = listView1.SmallImageList.Images.Add(ModuleCtrl.GetProductIcon(mAdxSol.Type, true, _cfgConfig).ToBitmap(),Color.Transparent);
											ListViewItem myListItem = new ListViewItem(new string[]{mAdxSol.Name,((IAdxSolution)codeToolsList[mAdxSol.Name]).Label,_txtHelper.GetText("motNo")}, lgIconIndex);
											myListItem.Tag = mAdxSol;
											listView1.Items.Add(myListItem);
										}
										else
										{
											// Locked rows show the label stored in the publish
											// file and "motYes".
											ListViewItem myListItem = new ListViewItem(new string[]{mAdxSol.Name,mAdxSol.Label,_txtHelper.GetText("motYes")},lgIconIndex);
											myListItem.Tag = mAdxSol;
											listView1.Items.Add(myListItem);
										}
									}
								}

							}
							catch(Exception bug)
							{
								// A parse or build failure leaves the rows already added and only
								// reports the exception message.
								_documentationScopePane.Console.FastDialog.CloseAlert();
								_documentationScopePane.Console.SetStatusText(_txtHelper.GetText("errLoadDocPubs"));
								MessageBox.Show(_txtHelper.GetText("errLoadDocPubs") +
									Config.LocalPlatformBr + bug.Message, _txtHelper.GetText("titGetDocPubs"),MessageBoxButtons.OK,MessageBoxIcon.Error);
							}

						}

					}
					
					// The connection is closed after the file was read, failed to read or was
					// absent.
					mSadfsq.Close();
					_documentationScopePane.Console.FastDialog.CloseAlert();
				}
			}
		}

		public override bool Load()
		{			
			//
			// Initialisation
			//
			listView1.Items.Clear();			
			// Clearing the list and the modified flag gives Launch an empty list to fill.
			base.HasBeenModified = false;
			XmlDocument mAdx = new XmlDocument();
			// Only the module element of the server XML is handed to the DOC component factory.
			mAdx.LoadXml(_xmlDocServer.DocumentElement.SelectSingleNode("./" + "module").OuterXml);
			IAdxComponent docComponent = CAdxComponentFactory.GetAdxComponentFromType("DOC",true, _cfgConfig);
			// FromXml returns the component to use, so its result replaces the factory instance.
			docComponent = docComponent.FromXml(mAdx);
			// Any status other than ACTIVE means the documentation server is not configured and
			// the screen refuses to load.
			if (docComponent.Status != CAdxComponentStatus.ACTIVE)
			{
				MessageBox.Show(_txtHelper.GetText("msgDocServerNeedConfig"), _txtHelper.GetText("msgLoadDocPubs"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			return true;

		}
		#endregion
		#region Membres
		/// <summary>
		/// Vérification de l'intégrit&eacute; de la solution s&eacute;lectionn&eacute;e.
		/// </summary>
		/// <param name="pAdxSol">Solution &agrave; v&eacute;rifier</param>
		public bool VerifSolution (IAdxSolution pAdxSol)
		{
			// Returns true only if the solution's server loads, the connection succeeds, its
			// solution.xml can be read and it has no DOC module; every failure path and any
			// exception close the alert, report the problem and return false.
			try
			{
				IServer mServer = ServerProvider.GetServer(pAdxSol.Server,_cfgConfig);
				// Any alert left over from earlier is closed before this check opens its own.
				_documentationScopePane.Console.FastDialog.CloseAlert();
				if (!_documentationCtrl.LoadServer(mServer, _cfgConfig)) {
					_documentationScopePane.Console.FastDialog.CloseAlert();
					return false;
				}
				else
				{

					_documentationScopePane.Console.FastDialog.Alert (IConsoleAlertIcon.Info,_txtHelper.GetText("msgUpdateSolution") + "(" + pAdxSol.Name + ")");
					// The connection uses the host, port, user and password of the solution's
					// server and is disposed by the using block on every return.
					using (ISadFsq mSadfsq = ClientBuilder.NewSadfsq(mServer.GetHostName(),mServer.GetPort(),mServer.GetUser(),mServer.GetPwd(),_cfgConfig))
					{
						string sstrResult = mSadfsq.Connect();
						if (sstrResult != AdxServer.CST_RESPONSE_OK)
						{
							_documentationScopePane.Console.FastDialog.CloseAlert();
							MessageBox.Show(_txtHelper.GetText("errCantConnect"), _txtHelper.GetText("errCantConnect"), MessageBoxButtons.OK,MessageBoxIcon.Error);
							return false;
						}
						else
						{
							byte[] tabData;
							// solution.xml is read from the solution's configuration directory,
							// joined with the server's separator.
							string sstrFilePath = pAdxSol.ConfigPath + mSadfsq.PfSeparator + "solution.xml";							
							sstrResult = mSadfsq.GetFile(sstrFilePath,out tabData);
							if (sstrResult != AdxServer.CST_RESPONSE_OK)
							{
								_documentationScopePane.Console.FastDialog.CloseAlert();
								MessageBox.Show(_txtHelper.GetText("errCanGetSolution") + Config.LocalPlatformBr + sstrResult, _txtHelper.GetText("titPubSol"),MessageBoxButtons.OK,MessageBoxIcon.Error);
								return false;
							}
							{
								MemoryStream ms = new MemoryStream(tabData);
								StreamReader reader = new StreamReader(ms);
								string sstrSolInfo = reader.ReadToEnd();
                                reader.Close();
								XmlDocument myXmlDocument = new XmlDocument();
								myXmlDocument.LoadXml(sstrSolInfo);
								CAdxSolution mAdxSol = new CAdxSolution(_cfgConfig);
								mAdxSol.FromXml(myXmlDocument);
								//
								// Contrôle fonctionnel
								//
								if(myXmlDocument.SelectSingleNode("/solution/module[@family='DOC']") != null)
								{
									_documentationScopePane.Console.FastDialog.CloseAlert();
									MessageBox.Show(_txtHelper.GetText("errSolDejaDocPub"),_txtHelper.GetText("titPubSol"),MessageBoxButtons.OK,MessageBoxIcon.Error);
									return false;
								}


							}
						}
					}
				}				
			}
			catch(Exception bug)
			{
				_documentationScopePane.Console.FastDialog.CloseAlert();
				MessageBox.Show(_txtHelper.GetText("errUnknow") + Config.LocalPlatformBr + bug.Message, _txtHelper.GetText("titPubSol"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			// Reached only when no check failed, so the info alert opened above is closed here.
			_documentationScopePane.Console.FastDialog.CloseAlert();
			return true;
		}
		#endregion
		#region Handler
		/// <summary>
		/// Demande de publication d'une solution de développement. Affiche les solutions de développement du serveur
		/// courant. Vérifie éventuellement si la solution n'a pas été déjà publiée sur le serveur d'arrivée.
		/// Si dispo, affiche le form de transfert.
		/// </summary>
		protected virtual void ButtonAdd_Click(object sender, EventArgs e)
		{
			// The dialog lists the known solutions; nothing happens unless the user confirms with
			// OK.
			CAdxSolutionList ctoolsList = ModuleCtrl.getSolutionListDelegate();
			FrmLstSol mfrmToolsList= new FrmLstSol(ctoolsList,_cfgConfig);
			if (mfrmToolsList.ShowDialog() == DialogResult.OK)
			{
				//
				// Vérification de la non duplication de la solution
				//
				IAdxSolution selSol = mfrmToolsList.SelectedSolution;
				ListViewItem doublon = null;
				//
				// On recherche si la solution à publier n'est pas déjà publiée
				//
				foreach (ListViewItem itPub in listView1.Items)
				{
					// Duplicates are found by exact, case-sensitive comparison of the ID column
					// with the solution name; the first match warns and stops the search.
					if (itPub.SubItems[0].Text == selSol.Name)
					{
						doublon = itPub;
						MessageBox.Show(_txtHelper.GetText("msgAlreadyPublishedSol"), _txtHelper.GetText("titPublication"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
						break;
					}
				}
				//
				// Si pas de doublon, on tente la publication
				//
				if (doublon == null)
				{
					// The remote check runs only when the solution is not already listed.
					if (VerifSolution(selSol))
					{

						//
						// lancement de la transaction
						//						
						XmlDocument myXmlAdxXML = new XmlDocument();
						// The configurator gets its own copy of the module element, not the shared
						// server XML.
						myXmlAdxXML.LoadXml(_xmlDocServer.DocumentElement.SelectSingleNode("./" + "module").OuterXml);
						// The "publish" action string selects the publishing transaction in
						// DocConfigurator, shown through the progress dialog.
						AdxFrmProgress mFrmProgress = new AdxFrmProgress(new DocConfigurator(myXmlAdxXML,"publish",selSol,_documentationCtrl,_cfgConfig),_cfgConfig);
						mFrmProgress.FormTitle   = _txtHelper.GetText("tipPublish");
						mFrmProgress.ShowDialog();
						//
						// Log de la tache
						//
						if (_traceHelper != Config.GLOBALTRACE)
						{
							_traceHelper.Info("------------------------------------------------------------------\r\n" + mFrmProgress.StrTrace);
						}

						// Reload and refresh run whatever the progress dialog returned, so the
						// list reflects the server state after the attempt.
						_documentationScopePane.LoadDocumentationServer(_xmlDocServer);							
						base.Refresh_ButtonClick(null, null);						
					}					
				}

			}
		}
		/// <summary>
		/// On demande la dépublication d'une solution. Affichage du form de transfert si toutes les verifs sont ok.
		/// </summary>
		protected virtual void ButtonDel_Click(object sender, EventArgs e)
		{			
			// MultiSelect is off, so index 0 is the only selected row; with no selection the click
			// does nothing.
			if ((listView1.SelectedItems != null) && (listView1.SelectedItems.Count > 0))
			{
				// Only rows whose lock text equals the localized "motNo" written by Launch can be
				// unpublished; the comparison relies on both using the same text helper.
				if (listView1.SelectedItems[0].SubItems[2].Text == _txtHelper.GetText("motNo"))
				{
					// The Tag was set by Launch to the solution built from the publish file.
					IAdxSolution mAdxSol = (IAdxSolution)listView1.SelectedItems[0].Tag;

					// The Yes/No dialog must return Yes before the unpublish transaction starts.
					if (MessageBox.Show(_txtHelper.GetText("msgUnpubAsk") + _txtHelper.GetText("motYes") + " / " +
						_txtHelper.GetText("motNo") + " ?",_txtHelper.GetText("titUnpubSol"), MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
					{
						//
						// lancement de la transaction
						//
                        XmlDocument myXmlAdxXML = new XmlDocument();
                        myXmlAdxXML.LoadXml(_xmlDocServer.DocumentElement.SelectSingleNode("./" + "module").OuterXml);
						// Same flow as publishing, with the "unpublish" action and the solution
						// from the selected row.
						AdxFrmProgress mFrmProgress = new AdxFrmProgress(new DocConfigurator(myXmlAdxXML,"unpublish",mAdxSol,_documentationCtrl,_cfgConfig),_cfgConfig);
						mFrmProgress.FormTitle   = _txtHelper.GetText("tipUnpublish");
						mFrmProgress.ShowDialog();
						//
						// Log de la tache
						//
						if (_traceHelper != Config.GLOBALTRACE)
						{
							// Logged in the same format as the publish trace.
							_traceHelper.Info("------------------------------------------------------------------\r\n" + mFrmProgress.StrTrace);
						}

						_documentationScopePane.LoadDocumentationServer(_xmlDocServer);
						base.Refresh_ButtonClick(null, null);
					}
				}
				else
				{
					// Locked rows, shown with "motYes", are refused with a warning.
					MessageBox.Show( _txtHelper.GetText("msgLockedSol"),
						_txtHelper.GetText("titUnpubSol"), MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}

					
			}

		}
		/// <summary>
		/// Affiche l'aide concernant la publication de la documentation
		/// </summary>
		public void HelpDoc (object sender, EventArgs e)
		{
			// If the help resource cannot be found, GetResource's null result means no help is
			// shown.
			HelpObject mHelpObj = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP,"ADX_Help_Install.chm",_cfgConfig);
			if (mHelpObj != null) mHelpObj.ShowHelpTopic(new Button(),"CONSOLE/SRVDOC.htm");
		}
		#endregion
	}
}
