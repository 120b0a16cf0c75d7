/*
 * Shows one documentation server's parameters in an embedded AdxComposant and offers actions to
 * configure, unconfigure, expand, compress, open or web-test that documentation. The constructor
 * builds the layout, counts any edit in the component as a modification, and builds the action
 * menu and toolbar, whose expand and compress entries depend on the server XML. Load fills the
 * component's title and icon and fetches its value dictionary from the controller; Launch then
 * displays that dictionary, so it relies on Load having run first. Every configurator action sends
 * the component's current values to a DocConfigurator shown in a progress dialog, then reloads the
 * scope pane node, clears the modified flag and asks the controller to rebuild this pane.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Collections;
using System.IO;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Documentation.Forms;
using BeldeLix.Console.Documentation.Configurators;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using System.ComponentModel;

namespace BeldeLix.Console.Documentation.ResultPanes
{
	/// <summary>
	/// Description résumée de DocumentationServerPanel.
	/// </summary>
	public partial class DocumentationServerPanel : DocumentationPanelBase
	{
				/// <summary>
				/// Value dictionary fetched from the controller in Load and displayed by Launch
				/// from its "/repository" node; it stays null until a fetch succeeds.
				/// </summary>
				private XmlDocument _xmlDict;

				/// <summary>
				/// Calls neither InitializeComponent nor the menu builders, so adxComposant1 and
				/// the action arrays stay unset with this constructor.
				/// </summary>
				public DocumentationServerPanel()
				{
				}



				/// <summary>
				/// The order matters: InitializeComponent creates adxComposant1, which must exist
				/// before its event is wired. The menu and toolbar are built last because they read
				/// the server XML.
				/// </summary>
				public DocumentationServerPanel(ModuleDocumentation pmodDocumentation,XmlDocument pxmlDocumentation,Config pConfig)
								:base(pmodDocumentation,pxmlDocumentation,pConfig)
				{

              // Environnement graphique
              InitializeComponent();

              // The main title is a localized text looked up by key, not the server name; the
              // server name goes into the component's own title in Load.
              this.labelMainTitle.Text = this._txtHelper.GetText("tbcConfig");

              // Any property change in the component sets HasBeenModified. Load and every
              // completed action reset it to false.
              adxComposant1.ValueChanged += new System.ComponentModel.PropertyChangedEventHandler(this.AdxComposant_ValueChanged);

							// Création du menu
							this.ConstructActionMenu();

							// Création tool bar
							this.ContructActionToolBar();

				}

        #region Designer Layout

        /// <summary>
        /// Creates the component and docks it to fill panelMain. Layout is suspended on panel1,
        /// panelMain and the panel itself around these changes and resumed without a forced layout
        /// pass.
        /// </summary>
        private void InitializeComponent()
        {
          this.adxComposant1 = new AdxComposant();
          panel1.SuspendLayout();
          panelMain.SuspendLayout();
          this.SuspendLayout();
          // 
          // adxComposant1
          // 
          this.panelMain.Controls.Add((System.Windows.Forms.Control)this.adxComposant1);
          this.adxComposant1.Dock = System.Windows.Forms.DockStyle.Fill;
          this.adxComposant1.Location = new System.Drawing.Point(0, 0);
          this.adxComposant1.Name = "adxComposant1";
          this.adxComposant1.Size = new System.Drawing.Size(584, 436);
          this.adxComposant1.TabIndex = 0;
          this.adxComposant1.Title = "label1";
          // 
          // DocumentationPanel
          // 
          this.Name = "DocumentationPanel";
          panel1.ResumeLayout(false);
          panelMain.ResumeLayout(false);
          this.ResumeLayout(false);
        }

        #endregion

        #region Construction des menus d'actions

				/// <summary>
				/// Création des menus d'actions
				/// Action configuration
				/// Action unconfiguration
				/// Action décompacter
				/// Action Vérifier accès doc
				/// Action Rafraichir
				/// </summary>
				protected override void ConstructActionMenu()
				{
					// Resulting menu order: configure, unconfigure, separator, optional expand and
					// compress, open, web test, separator, refresh, help. The toolbar below
					// follows the same order.
					ArrayList menuArray=new ArrayList();

					// Création du menu d'action configure
					CMenuEntry menuConfigure= new CMenuEntry(this._txtHelper.GetText("btnConf"),(Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"docconfig16.ico",this._cfgConfig));
					// The menu and toolbar entries share the same click handlers, so both paths
					// behave the same.
					menuConfigure.Clicked+=new EventHandler(ButtonConfigure_Click);
					menuArray.Add(menuConfigure);

					// Création du menu d'action unconfigure
					CMenuEntry menuDeconfigure= new CMenuEntry(this._txtHelper.GetText("btnDeconf"),(Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"docdeconfig16.ico",this._cfgConfig));
					menuDeconfigure.Clicked+=new EventHandler(ButtonUnConfigure_Click);
					menuArray.Add(menuDeconfigure);

					// Séparateur
					CMenuEntry sep=new CMenuEntry();
					// A separator entry has no text, icon or handler; only the Separator flag
					// marks it.
					sep.Separator=true;
					menuArray.Add(sep);

					// Action décompacter
          if (this._xmlDocServer != null && string.Compare(this._xmlDocServer.DocumentElement.SelectSingleNode("./module/component.doc.platform").InnerText, ConfigCST.CST_UNIX, true) != 0) 
          {
            // Reached only when the server XML is loaded and its module platform differs from
            // ConfigCST.CST_UNIX, compared case-insensitively. A Unix server therefore gets
            // neither expand nor compress.
            CMenuEntry menuExpand= new CMenuEntry(this._txtHelper.GetText("btnDocExpand"),(Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"docexpand32.ico",this._cfgConfig));
            menuExpand.Clicked+=new EventHandler(ButtonExpand_Click);
            menuArray.Add(menuExpand);

            // The compress entry is added only when doc.files.bexpanded in the server XML matches
            // bool.TrueString ignoring case, so "true" and "TRUE" both qualify. The flag is read
            // once at construction and is not re-read here after an expand.
            if (string.Compare(this._xmlDocServer.DocumentElement.SelectSingleNode("./module/doc.files.bexpanded").InnerText, bool.TrueString, true) == 0)
            {
              // Action compacter
              CMenuEntry menuCompress= new CMenuEntry(this._txtHelper.GetText("btnDocCompress"),(Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"doccompress32.ico",this._cfgConfig));
              menuCompress.Clicked+=new EventHandler(ButtonCompress_Click);
              menuArray.Add(menuCompress);
            }
          }

					// Action Ouvrir doc
					CMenuEntry menuOpenDoc= new CMenuEntry(this._txtHelper.GetText("btnDocTestCli"),(Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"doctestcli32.ico",this._cfgConfig));
					menuOpenDoc.Clicked+=new EventHandler(DocTestCli_Click);
					menuArray.Add(menuOpenDoc);

					// Action test doc web
					CMenuEntry menuTestDoc= new CMenuEntry(this._txtHelper.GetText("btnDocTestWeb"),(Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"doctestweb32.ico",this._cfgConfig));
					menuTestDoc.Clicked+=new EventHandler(DocTestWeb_Click);
					menuArray.Add(menuTestDoc);

          // Séparateur
          CMenuEntry sep2=new CMenuEntry();
          sep2.Separator=true;
          menuArray.Add(sep2);

					// Action rafaichir
					CMenuEntry menuRefresh= new CMenuEntry(this._txtHelper.GetText("btnRefresh"),(Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"refresh16.ico",this._cfgConfig),new EventHandler( this.Refresh_ButtonClick ));
					menuArray.Add(menuRefresh);

          // Aide
          CMenuEntry menuHelp= new CMenuEntry(this._txtHelper.GetText("btnHelp"),(Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"help16.ico",this._cfgConfig),new EventHandler( this.HelpDoc ));
          menuArray.Add(menuHelp);


          // Converts the untyped list into the CMenuEntry array kept in _actionMenu.
          this._actionMenu=(CMenuEntry[])menuArray.ToArray(typeof(CMenuEntry));

				}

				/// <summary>
				/// Création de la toolbar
				/// </summary>
				protected override void ContructActionToolBar()
				{
					// Builds the toolbar with the same entries, conditions and handlers as the
					// menu. Each button also gets a localized caption and tooltip.
					ArrayList tlbArray=new ArrayList();

					// Action configurer
					CToolBarButton btnConfigure=new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"docconfig16.ico",this._cfgConfig));
					btnConfigure.Clicked+=new EventHandler(ButtonConfigure_Click);
					btnConfigure.ToolTipText=this._txtHelper.GetText("tipConfigDocumentation");
          btnConfigure.Text=this._txtHelper.GetText("btnConfigDocumentation");
					tlbArray.Add(btnConfigure);

					// Action deconfigurer
					CToolBarButton btnDeconfigure=new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"docdeconfig16.ico",this._cfgConfig));
					btnDeconfigure.Clicked+=new EventHandler(ButtonUnConfigure_Click);
					btnDeconfigure.ToolTipText=this._txtHelper.GetText("tipDeconfDocumentation");
          btnDeconfigure.Text=this._txtHelper.GetText("btnDeconfDocumentation");
					tlbArray.Add(btnDeconfigure);

					// Séparateur
					CToolBarButton sep1=new CToolBarButton();
					sep1.Separator=true;
					tlbArray.Add(sep1);

          // Action décompacter
          if (this._xmlDocServer != null && string.Compare(this._xmlDocServer.DocumentElement.SelectSingleNode("./module/component.doc.platform").InnerText, ConfigCST.CST_UNIX, true) != 0) 
          {
            // Shown under the same platform test as the menu's expand entry, so a Unix server gets
            // no expand or compress button.
            CToolBarButton btnExpand= new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"docexpand32.ico",this._cfgConfig));
            btnExpand.Clicked+=new EventHandler(ButtonExpand_Click);
            btnExpand.ToolTipText=this._txtHelper.GetText("tipExpandDoc");
            btnExpand.Text=this._txtHelper.GetText("btnDocExpand");
            tlbArray.Add(btnExpand);

            // Same case-insensitive bexpanded test as the menu, evaluated only once when the
            // toolbar is built.
            if (string.Compare(this._xmlDocServer.DocumentElement.SelectSingleNode("./module/doc.files.bexpanded").InnerText, bool.TrueString, true) == 0)
            {
              // Action compacter
              CToolBarButton btnCompress= new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"doccompress32.ico",this._cfgConfig));
              btnCompress.Clicked+=new EventHandler(ButtonCompress_Click);
              btnCompress.ToolTipText=this._txtHelper.GetText("tipDocCompress");
              btnCompress.Text=this._txtHelper.GetText("btnDocCompress");
              tlbArray.Add(btnCompress);

            }
          }

          // Action Ouvrir
          CToolBarButton btnTestDocCli= new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"doctestcli32.ico",this._cfgConfig));
					btnTestDocCli.Clicked+=new EventHandler(DocTestCli_Click);
					btnTestDocCli.ToolTipText=this._txtHelper.GetText("tipDocClientTest");
          btnTestDocCli.Text=this._txtHelper.GetText("btnDocClientTest");
					tlbArray.Add(btnTestDocCli);

					// Action test web
          CToolBarButton btnTestDocWeb= new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"doctestweb32.ico",this._cfgConfig));
					btnTestDocWeb.Clicked+=new EventHandler(DocTestWeb_Click);
					btnTestDocWeb.ToolTipText=this._txtHelper.GetText("tipDocWebTest");
          btnTestDocWeb.Text=this._txtHelper.GetText("btnDocWebTest");
					tlbArray.Add(btnTestDocWeb);

          // Séparateur
          CToolBarButton sep2=new CToolBarButton();
          sep2.Separator=true;
          tlbArray.Add(sep2);

					// Action rafraichir
					CToolBarButton btnRefresh= new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"refresh16.ico",this._cfgConfig),new EventHandler( this.Refresh_ButtonClick));
					btnRefresh.Text=this._txtHelper.GetText("btnRefresh");
					btnRefresh.ToolTipText=this._txtHelper.GetText("tipRefreshScreen");
					tlbArray.Add(btnRefresh);


          // Action Help
          CToolBarButton btnHelp= new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"help16.ico",this._cfgConfig),new EventHandler(this.HelpDoc));
          btnHelp.Text=this._txtHelper.GetText("btnHelp");
          btnHelp.ToolTipText=this._txtHelper.GetText("tipHelp");
          tlbArray.Add(btnHelp);




					// Affectation à la proprieté
					this._actionToolBar=(CToolBarButton[])tlbArray.ToArray(typeof(CToolBarButton));


				}


        /// <summary>
        /// Désignation du type de l'écran
        /// Permet la gestion des menus/raccourcis/toolbars communs potentiellement sur plusieurs écrans
        /// </summary>
        protected override DocumentationScreenType ScreenType
        {
          // Identifies this screen as the documentation screen for menus, shortcuts and toolbars
          // shared between screens.
          get{return DocumentationScreenType.DOCUMENTATION;}
        }


        #endregion

				#region load et launch DocumentationPanelBase

        /// <summary>
        /// Méthode standard délégué au controleur
        /// </summary>
				public override bool Load()
				{
				  // Chargement des informations du serveur, ici il n'y a que compacté / expandé
          this.adxComposant1.Init(new AdxComposant.GetDatatypeDelegate(this._documentationCtrl.GetDatatypeForParamDoc),this._cfgConfig);
          // Title example: with the localized label "Server" and servername "SRV1", the component
          // shows "Server SRV1".
          this.adxComposant1.Title=this._txtHelper.GetText("lblDocumentationSrvOn") + " " + this._xmlDocServer.DocumentElement.SelectSingleNode("./servername").InnerText;
          // The component's icon reflects the module's install status, converted by
          // ModuleCtrl.ConvertStatus before the icon lookup.
          this.adxComposant1.Icon = BeldeLix.Console.ModulesCommons.ModuleCtrl.GetComponentIco("DOC", "", BeldeLix.Console.ModulesCommons.ModuleCtrl.ConvertStatus(_xmlDocServer.DocumentElement.SelectSingleNode("./module/component.doc.installstatus").InnerText), this._cfgConfig);

          // Cleared so that a freshly loaded pane counts as unmodified.
          this.HasBeenModified = false;
          try
          {
            // A failure is caught below and leaves _xmlDict at its previous value, so the null
            // test after the catch returns false only if no earlier fetch succeeded.
            this._xmlDict = this._documentationCtrl.GetXmlValueFromComponent(this._xmlDocServer);
          }
          catch(Exception ex)
          {
            // The console's fast dialog is closed before the error box so the two do not overlap.
            this._documentationScopePane.Console.FastDialog.CloseAlert();
            MessageBox.Show(_txtHelper.GetText("errLoadDocumentation") + "\r\n" + ex.Message,_txtHelper.GetText("msgLoadDocumentation"),MessageBoxButtons.OK,MessageBoxIcon.Error);
          }
          if (this._xmlDict == null) {return false;}

          return true;
				}


        /// <summary>
        /// Méthode standard délégué au controleur
        /// Affichage du composant ADX
        /// </summary>
				public override void Launch()
				{
          // Displays the dictionary from its "/repository" node. This depends on Load having set
          // _xmlDict.
          this.adxComposant1.LoadComponentFromXml(this._xmlDict, "/repository");
				}




        /// <summary>
        /// Méthode standard délégué au controleur
        /// Rafraichissement
        /// </summary>
				protected override void Refresh_ButtonClick(object sender,EventArgs e)
				{
					// Refreshing only asks the controller to rebuild the result pane for this
					// server; no field of this panel changes here.
					this._documentationCtrl.LoadDocumentationServerResultPane(this._xmlDocServer);
				}

        #endregion

				#region Gestion des boutons des menus/toolbar

        /// <summary>
        /// Action relative à la configuration de la documentation
        /// </summary>
        protected virtual void ButtonConfigure_Click(object sender,EventArgs e)
        {
          // Nothing happens unless the user confirms and ConfigVerifDoc accepts the access path.
          if (MessageBox.Show(this._txtHelper.GetText("msgConfirmConfig"),this._txtHelper.GetText("titConfirmAsk"),MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
          {
            if (this.ConfigVerifDoc())
            {
              AdxFrmProgress frm;
              // Runs in "config" mode on a document built from the component's current, possibly
              // unsaved values. ShowDialog blocks until the progress form closes.
              frm = new AdxFrmProgress(new DocConfigurator(this.GetUpdatedDocumentation(),"config",null,this._documentationCtrl, this._cfgConfig),this._cfgConfig);
              frm.ShowDialog();
              // The configurator trace is written only when this panel's trace helper is not the
              // global trace object.
              if (this._traceHelper != Config.GLOBALTRACE) {this._traceHelper.Info("------------------------------------------------------------------\r\n" + frm.StrTrace);}

              // Recherche du node à modifier
              this._documentationScopePane.LoadDocumentationServer(this._xmlDocServer);
              // The flag is cleared after the scope pane reload and before the refresh, because
              // the values just applied are now the saved state.
              this.HasBeenModified=false;
              this.Refresh_ButtonClick(null,null);

            }
          }
        }

        /// <summary>
        /// Action relative à la unconfiguration de la documentation
        /// </summary>
        protected virtual void Unconfigure()
        {
          // Same flow as configure but in "unconfig" mode and without the access-path check. The
          // trace separator here uses Config.LocalPlatformBr instead of a fixed CRLF.
          if (MessageBox.Show(this._txtHelper.GetText("msgConfirmUnConfig"),this._txtHelper.GetText("titConfirmAsk"),MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
          {
            AdxFrmProgress frm= new AdxFrmProgress(new DocConfigurator(this.GetUpdatedDocumentation(),"unconfig",null,this._documentationCtrl, this._cfgConfig),this._cfgConfig);
            frm.ShowDialog();
            if (this._traceHelper!=Config.GLOBALTRACE) {this._traceHelper.Info("------------------------------------------------------------------" + Config.LocalPlatformBr + frm.StrTrace);}

            // Recherche du node à modifier
            this._documentationScopePane.LoadDocumentationServer(this._xmlDocServer);
            this.HasBeenModified=false;
            this.Refresh_ButtonClick(null,null);

          }
        }
        /// <summary>
        /// Decision: nothing happens unless the install status is "active". With force reset
        /// enabled, unconfigure runs directly. Without it, unconfigure runs only when
        /// DocStillPublish returns false; otherwise an error is shown.
        /// </summary>
        protected virtual void ButtonUnConfigure_Click(object sender,EventArgs e)
        {
          // Stays false unless the module parameter for the force-reset key is present in the
          // configuration and its value is "true", ignoring case.
          bool bForceResetEnabled = false;

          // check force component reset passed in argument
          if (this._cfgConfig.ContainsKey(_cfgConfig.GetModuleParameter(DocumentationCST.CST_MODULE_DOC_FORCERESET_ENABLED_KEY)) && _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(DocumentationCST.CST_MODULE_DOC_FORCERESET_ENABLED_KEY)).ToLower() == "true")
          {
            bForceResetEnabled = true;
          }

          // Check desinstall state
          if (this._xmlDocServer.DocumentElement.SelectSingleNode("./module/component.doc.installstatus").InnerText.ToLower()=="active")
          {
            // Reset forcé
            if (bForceResetEnabled)
            {
              this.Unconfigure();
            }
            else
            {
              // DocStillPublish returns true on connection or read failures as well, so such
              // failures also block the unconfigure.
              if (this.DocStillPublish())
              {
                MessageBox.Show(this._txtHelper.GetText("errDocStillPubs"),this._txtHelper.GetText("titConfAbort"),MessageBoxButtons.OK,MessageBoxIcon.Error);
              }
              else
              {
                this.Unconfigure();
              }
            }
          }
        }


        /// <summary>
        /// Action relatif à la compression de la documentation
        /// </summary>
        protected virtual void ButtonCompress_Click(object sender,EventArgs e)
        {
          // Checks the component's live value rather than the server XML flag used to show this
          // button, so a value edited in the pane decides the outcome.
          if (this.adxComposant1.GetValue("doc.files.bexpanded").ToLower() == "true")
          {
            AdxFrmProgress frm= new AdxFrmProgress(new DocConfigurator(this.GetUpdatedDocumentation(),"compress",null,this._documentationCtrl, this._cfgConfig),this._cfgConfig);
            frm.FormTitle = this._txtHelper.GetText("titDocCompress");
            frm.ShowDialog();
            if (this._traceHelper!=Config.GLOBALTRACE) {this._traceHelper.Info("------------------------------------------------------------------\r\n" + frm.StrTrace);}

            // Recherche du node à modifier
            this._documentationScopePane.LoadDocumentationServer(this._xmlDocServer);
            this.HasBeenModified=false;
            this.Refresh_ButtonClick(null,null);

          }
          else
          {
             // Only informs the user; no configurator runs when the documentation is not expanded.
             MessageBox.Show(this._txtHelper.GetText("msgDocNotExpanded"),this._txtHelper.GetText("titDocCompress"),MessageBoxButtons.OK,MessageBoxIcon.Information);
          }
        }


        /// <summary>
        /// Action relatif à l'expansion de la documentation
        /// </summary>
        protected virtual void ButtonExpand_Click(object sender,EventArgs e)
        {
            // Unlike compress, expand runs in "expand" mode with no check of the current bexpanded
            // value.
            AdxFrmProgress frm= new AdxFrmProgress(new DocConfigurator(this.GetUpdatedDocumentation(),"expand",null,this._documentationCtrl, this._cfgConfig),this._cfgConfig);
            frm.FormTitle = this._txtHelper.GetText("titDocExpand");
            frm.ShowDialog();
            if (this._traceHelper!=Config.GLOBALTRACE) {this._traceHelper.Info("------------------------------------------------------------------\r\n" + frm.StrTrace);}

            // Recherche du node à modifier
            this._documentationScopePane.LoadDocumentationServer(this._xmlDocServer);
            this.HasBeenModified=false;
            this.Refresh_ButtonClick(null,null);

        }



        /// <summary>
        /// Action relatif test client de la documentation
        /// </summary>
        protected virtual void DocTestCli_Click(object sender, EventArgs e)
        {
          // All four values come from the component as currently edited, not from the saved server
          // XML.
          string type=this.adxComposant1.GetValue("doc.files.clientuse");
          string path=this.adxComposant1.GetValue("doc.files.accesspath");
          // The language list is split on semicolons, so "FRA;ENG" offers two choices in
          // FrmLangAsk.
          string[] language=this.adxComposant1.GetValue("doc.files.language").Split(';');
          string chmFilename=this.adxComposant1.GetValue("doc.files.chm");

          // The test opens only when an access path has been entered; a blank or whitespace-only
          // path shows a warning instead.
          if (path!=null && path.Trim()!="")
          {
            FrmLangAsk frmLang=new FrmLangAsk(language, this._cfgConfig);
            if (frmLang.ShowDialog()==DialogResult.OK)
            {
              string lang=frmLang.GetValue();
              ProcessStartInfo info=new ProcessStartInfo();
              // With ErrorDialog false, no system error dialog is shown if the process fails to
              // start.
              info.ErrorDialog=false;
              // This default is replaced in both branches below.
              info.FileName="IEXPLORE.EXE";

              // Only the exact, case-sensitive value "html" selects the browser; any other value
              // opens the chm file through Explorer.
              if (type=="html")
              {
                info.FileName="IEXPLORE.EXE";
                // For example, path "P" and language "ENG" give the quoted argument
                // "P/ENG/index.htm".
                info.Arguments=QuoteArgument(path + "/" + lang + "/" + "index.htm");
              }
              else
              {
                info.FileName="EXPLORER.EXE";
                // The chm path uses backslashes: path "P", language "ENG" and chm file "doc.chm"
                // give "P\ENG\doc.chm".
                info.Arguments=QuoteArgument(path + @"\" + lang + @"\" + chmFilename);
              }

              // Shell execution lets the executable names resolve without a full path.
              info.UseShellExecute=true;
              info.WindowStyle=ProcessWindowStyle.Normal;
              Process.Start(info);
            }
          }
          else
          {
            MessageBox.Show(this._txtHelper.GetText("errPathDocTest"),this._txtHelper.GetText("titTestAbort"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
          }
        }


        /// <summary>
        /// Action relatif test web de la documentation
        /// </summary>
        protected virtual void DocTestWeb_Click(object sender, EventArgs e)
        {
          string type=this.adxComposant1.GetValue("doc.files.clientuse");
          // Same flow as the client test, but the base comes from the client web access URL and
          // the browser always opens it.
          string path=this.adxComposant1.GetValue("doc.files.clientwebaccessurl");
          string[] language=this.adxComposant1.GetValue("doc.files.language").Split(';');
          string chmFilename=this.adxComposant1.GetValue("doc.files.chm");

          if (path!=null && path.Trim()!="")
          {
            FrmLangAsk frmLang=new FrmLangAsk(language, this._cfgConfig);
            if (frmLang.ShowDialog()==DialogResult.OK)
            {
              string lang=frmLang.GetValue();
              ProcessStartInfo info=new ProcessStartInfo();
              info.ErrorDialog=false;
              info.FileName="IEXPLORE.EXE";

              // Both cases join with forward slashes: base "B" and language "ENG" give
              // "B/ENG/index.htm" for html, or "B/ENG/" plus the chm name otherwise.
              if (type=="html")
                info.Arguments=QuoteArgument(path + "/" + lang + "/" + "index.htm");
              else
                info.Arguments=QuoteArgument(path + "/" + lang + "/" + chmFilename);

              info.UseShellExecute=true;
              info.WindowStyle=ProcessWindowStyle.Normal;
              Process.Start(info);
            }
          }
          else
          {
            MessageBox.Show(this._txtHelper.GetText("errPathDocTest"),this._txtHelper.GetText("titTestAbort"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
          }
        }

        #endregion

        #region Divers methodes de la class

        /// <summary>
        /// Encadre un argument de ligne de commande par des guillemets
        /// </summary>
        private static string QuoteArgument(string value)
        {
          // Embedded double quotes are removed rather than escaped before the value is wrapped, so
          // a"b becomes "ab". An empty value yields a pair of quotes.
          return "\"" + value.Replace("\"", "") + "\"";
        }

        /// <summary>
        /// Méthode de vérification de la conf de la documentation avant configuration
        /// </summary>
        protected virtual bool ConfigVerifDoc()
        {
          // Acces doc obligatoire
          string path=this.adxComposant1.GetValue("doc.files.accesspath");
          // Null, empty or whitespace-only paths all fail the check, and configuration stops after
          // the error box.
          if (path == null || path.Trim()=="")
          {
            MessageBox.Show(this._txtHelper.GetText("errPathDoc"),this._txtHelper.GetText("titConfAbort"),MessageBoxButtons.OK,MessageBoxIcon.Error);
            return false;
          }

          return true;
        }


				/// <summary>
				/// Vérification auprès du serveur si la doc est toujours publiée
				/// </summary>
				protected virtual bool DocStillPublish()
        {
          // Starts at true, meaning still published. It becomes false only when the publish file
          // is absent, or when it parses and has no /solutions/solution node. A failed server
          // load, connection or read keeps it true.
          bool bRep=true;
          // The server is looked up by the servername recorded in the server XML.
          IServer server=ServerProvider.GetServer(this._xmlDocServer.DocumentElement.SelectSingleNode("./servername").InnerText,this._cfgConfig);


          // When the controller cannot load the server, no connection is attempted and the method
          // returns true.
          if (this._documentationCtrl.LoadServer(server,this._cfgConfig))
          {

            // Crée un client en fonction du server
            ISadFsq cltClient=ClientBuilder.NewSadfsq(server,this._cfgConfig);

            // Any response other than CST_RESPONSE_OK is shown with the returned status text, and
            // the client is not closed afterwards.
            string Status = cltClient.Connect();
            if (Status != AdxServer.CST_RESPONSE_OK)
            {
              _documentationScopePane.Console.SetStatusText(this._txtHelper.GetText("errConnectEchec"));
              MessageBox.Show(this._txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + Status,this._txtHelper.GetText("errConnectEchec"),MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            else
            {

              // Construction rep publication
              string fullName=this._xmlDocServer.DocumentElement.SelectSingleNode("./module/component.doc.path").InnerText;
              // The publish file path is the module's component.doc.path, then the server's own
              // path separator, then the publish file name constant.
              fullName = fullName + cltClient.PfSeparator + DocumentationCtrl.CST_PUBLISH_FILENAME;

              // Test existance Fich dictionnaire
              if (cltClient.IsFileExist(fullName) == AdxServer.CST_RESPONSE_OK)
              {

                // Filled by GetFile through its out parameter.
                byte[] item;

                // After a failed GetFile an error is shown, but execution still continues into the
                // parse below.
                Status = cltClient.GetFile(fullName,out item);

                if (Status != AdxServer.CST_RESPONSE_OK)
                {

                  // Status bar and message box report the same localized error.
                  this._documentationScopePane.Console.SetStatusText(this._txtHelper.GetText("errVerifDocPubs"));
                  MessageBox.Show(this._txtHelper.GetText("errVerifDocPubs") + Config.LocalPlatformBr + Status ,this._txtHelper.GetText("titConfAbort"),MessageBoxButtons.OK,MessageBoxIcon.Error);
                }

                // Any exception from building the stream or parsing the XML is caught below,
                // reported, and leaves bRep true.
                try
                {
                  XmlDocument xmlPubDoc=new XmlDocument();
                  // With the resolver set to null, no external resources are fetched while the
                  // downloaded XML is loaded.
                  xmlPubDoc.XmlResolver=null;
                  using (StreamReader stream=new StreamReader(new MemoryStream(item)))
                  {
                    xmlPubDoc.LoadXml(stream.ReadToEnd());
                  }

                  // Test existance software --> Indicatif de prod
                  if (xmlPubDoc.SelectNodes("/solutions/solution").Count == 0)
                  {
                    bRep=false;
                  }

                }
                catch(Exception e)
                {
                  this._documentationScopePane.Console.SetStatusText(this._txtHelper.GetText("errVerifDocPubs"));
                  MessageBox.Show(this._txtHelper.GetText("errVerifDocPubs") + Config.LocalPlatformBr + e.Message,this._txtHelper.GetText("titConfAbort"),MessageBoxButtons.OK,MessageBoxIcon.Error);
                }

              }
              else
              {
                // A missing publish file also counts as not published, which allows the
                // unconfigure.
                bRep=false;
              }

              ((IAdxServer)cltClient).Close();

            }
          }
          return bRep;
        }


        /// <summary>
        /// Interception de la modification du composant
        /// </summary>
				protected virtual void AdxComposant_ValueChanged(object sender,System.ComponentModel.PropertyChangedEventArgs e)
				{
					// Marks pending edits. Load and the configurator actions reset the flag.
					this.HasBeenModified=true;
				}

        /// <summary>
        /// Retourne la documentation mise à jour
        /// </summary>
        protected virtual XmlDocument GetUpdatedDocumentation()
        {
          // Chargement de la documentation modifiée
          XmlDocument updatedDoc = new XmlDocument();
          // The result has a <module> root that receives the server module's attributes but none
          // of its child elements.
          updatedDoc.LoadXml("<module/>");
          XmlNode node=updatedDoc.DocumentElement;

          // Ajout des attributs de document
          foreach(XmlAttribute attr in _xmlDocServer.DocumentElement.SelectSingleNode("./module").Attributes)
          {
            // Each attribute is recreated in the new document instead of being appended directly,
            // because the original belongs to a different XmlDocument.
            XmlAttribute newAttr=updatedDoc.CreateAttribute(attr.Name);
            newAttr.InnerText=attr.InnerText;
            node.Attributes.Append(newAttr);
          }

          // Ajout des parametres de documentation
          foreach(string key in adxComposant1.GetParamsName())
          {
            // One element per component parameter: key doc.files.accesspath with value V gives
            // <doc.files.accesspath>V</doc.files.accesspath>. CreateElement throws if a key is not
            // a valid XML name.
            XmlNode rep=updatedDoc.CreateElement(key);
            rep.InnerText=this.adxComposant1.GetValue(key);
            node.AppendChild(rep);
          }
          return updatedDoc;
        }
    /// <summary>
    /// The help resource is cast to HelpObject, and ?. skips the topic call when the resource
    /// lookup returns null.
    /// </summary>
    public void HelpDoc(object sender, EventArgs e)
    {
      //on utilise un bouton pour que l'on retourne bien sur le topic en cliquant depuis l'aide
      ((HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", this._cfgConfig))?.ShowHelpTopic(new Button(), "CONSOLE/SRVDOC.htm");
    }

        #endregion
				}

}
