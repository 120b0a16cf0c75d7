using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using BeldeLix.Console;
using BeldeLix.Console.Components;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Comm.Client;

namespace BeldeLix.Console.AdxScreens
{
	/// <summary>
	/// Panneau d'affiche de l'outil de maintenance de l'installation
	/// </summary>
	public class AdxConfigPanel : System.Windows.Forms.UserControl, IModuleResultPane
	{
		private readonly Config _cfgConfig;
		private readonly IConsole _Console;
		private bool _hasModif;
        private readonly BeldeLix.Console.Resources.Texts.IText _txtHelper;
        private readonly BeldeLix.Console.Traces.ITrace _traceHelper;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel1;

		#region constructor
		public AdxConfigPanel()
		{
			// Cet appel est requis par le Concepteur Windows Form.
			InitializeComponent();
		}

		public AdxConfigPanel(IConsole pConsole, Config pConfig) : this()
		{
			_cfgConfig = pConfig;
			_Console = pConsole;
			_txtHelper = ResourceHelper.GetText(_cfgConfig);
			_traceHelper = pConfig.MODULETRACE;

			pictureBox1.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,
				"pref32.ico", _cfgConfig)).ToBitmap();
			
			label1.Text = _txtHelper.GetText("titPref");
		}
		#endregion

		#region InitializeComponent
			/// <summary>
			/// Designer Free Pattern to facilitate Subversion versionning
			/// </summary>
			private void InitializeComponent()
			{
                this.panel1 = new System.Windows.Forms.Panel();
                this.label1 = new System.Windows.Forms.Label();
                this.pictureBox1 = new System.Windows.Forms.PictureBox();
                this.panel2 = new System.Windows.Forms.Panel();
                this.tabControl1 = new System.Windows.Forms.TabControl();
                this.panel1.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
                this.SuspendLayout();
                // 
                // panel1
                // 
                this.panel1.BackColor = ConfigCST.ThemeBGColor;
                this.panel1.Controls.Add(this.label1);
                this.panel1.Controls.Add(this.pictureBox1);
                this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
                this.panel1.Location = new System.Drawing.Point(0, 0);
                this.panel1.Name = "panel1";
                this.panel1.Size = new System.Drawing.Size(1171, 64);
                this.panel1.TabIndex = 0;
                // 
                // label1
                // 
                this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
                this.label1.Font = new System.Drawing.Font("Tahoma", 14.25F);
                this.label1.ForeColor = System.Drawing.Color.White;
                this.label1.Location = new System.Drawing.Point(60, 20);
                this.label1.Name = "label1";
                this.label1.Size = new System.Drawing.Size(350, 26);
                this.label1.TabIndex = 1;
                this.label1.Text = "label1";
                // 
                // pictureBox1
                // 
                this.pictureBox1.Location = new System.Drawing.Point(16, 16);
                this.pictureBox1.Name = "pictureBox1";
                this.pictureBox1.Size = new System.Drawing.Size(32, 32);
                this.pictureBox1.TabIndex = 0;
                this.pictureBox1.TabStop = false;
                // 
                // panel2
                // 
                this.panel2.BackColor = ConfigCST.ThemeBGColor;
                this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
                this.panel2.Location = new System.Drawing.Point(0, 450);
                this.panel2.Name = "panel2";
                this.panel2.Size = new System.Drawing.Size(1171, 48);
                this.panel2.TabIndex = 1;
                // 
                // tabControl1
                // 
                this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.tabControl1.Location = new System.Drawing.Point(0, 64);
                this.tabControl1.Name = "tabControl1";
                this.tabControl1.SelectedIndex = 0;
                this.tabControl1.Size = new System.Drawing.Size(1171, 386);
                this.tabControl1.TabIndex = 2;
                // 
                // AdxConfigPanel
                // 
                this.BackColor = ConfigCST.ThemeBGColor;
                this.Controls.Add(this.tabControl1);
                this.Controls.Add(this.panel2);
                this.Controls.Add(this.panel1);
                this.Name = "AdxConfigPanel";
                this.Size = new System.Drawing.Size(1171, 498);
                this.panel1.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
                this.ResumeLayout(false);

			}
			#endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Definition of menu actions
		public IMenuEntry[] GetActionMenu()
		{
            BeldeLix.Console.Resources.Texts.IText txtHelper =ResourceHelper.GetText(_cfgConfig);

			CMenuEntry mnuSav = new CMenuEntry(txtHelper.GetText("mnuSave"), (Icon ) ResourceHelper
				.GetResource(ResourceTypes.ICON,
				"save16.ico", _cfgConfig), new EventHandler(ClickMnuSave));
			CMenuEntry mnuExit = new CMenuEntry(txtHelper.GetText("mnuCancel"), (Icon ) ResourceHelper.
				GetResource(ResourceTypes.ICON,
				"exit16.ico", _cfgConfig), new EventHandler(ClickMnuCancel));
			CMenuEntry mnuRefresh = new CMenuEntry(txtHelper.GetText("mnuActualiser"), (Icon ) ResourceHelper.
				GetResource(ResourceTypes.ICON,
				"refresh16.ico", _cfgConfig), new EventHandler(ClickMnuRefresh));

			return new IMenuEntry[] {mnuSav,mnuExit,mnuRefresh};
		}
		#endregion

		#region Definition of tool bar buttons
		public IToolBarButton[] GetActionToolBar()
		{
			CToolBarButton btnSav = new CToolBarButton((Icon ) ResourceHelper.GetResource(ResourceTypes.ICON,
				"save16.ico", _cfgConfig), new EventHandler(ClickMnuSave));
			btnSav.ToolTipText = _txtHelper.GetText("tipSave");
			btnSav.Text = _txtHelper.GetText("btnSave");

			CToolBarButton btnClose = new CToolBarButton((Icon ) ResourceHelper.
				GetResource(ResourceTypes.ICON,
				"exit16.ico", _cfgConfig), new EventHandler(ClickMnuCancel));
			btnClose.ToolTipText = _txtHelper.GetText("tipCancel");
			btnClose.Text = _txtHelper.GetText("btnCancel");

			CToolBarButton btnSep = new CToolBarButton();
			btnSep.Separator = true;

			CToolBarButton btnRefresh = new CToolBarButton((Icon ) ResourceHelper.
				GetResource(ResourceTypes.ICON,
				"refresh16.ico", _cfgConfig), new EventHandler(ClickMnuRefresh));
			btnRefresh.ToolTipText = _txtHelper.GetText("tipRefresh");

			return new IToolBarButton[] {btnSav, btnClose, btnSep, btnRefresh};
		}
		#endregion

		#region Actions
		/// <summary>
		/// Handles the menu's refresh click event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ClickMnuRefresh(Object sender, System.EventArgs e)
		{
			// Récupération de la configuration
			TabPage selectedTab = tabControl1.SelectedTab;
			// A trailing asterisk marks unsaved edits on this tab; without it there is nothing to
			// reload and the grid is left untouched.
			if (selectedTab.Text.EndsWith("*"))
			{

				// Asks the user to confirm discarding edits; answering No keeps the grid
				// unchanged.
				if (CheckHasModification())
				{
					// Récupération du nom de la configuration
					string configName = selectedTab.Text.TrimEnd('*');
					Config cfgConf = Config.GetConfig(configName);
					
					DataTable dataSous = (DataTable) selectedTab.Tag;
					// Load mode suspends constraint checks and events while the table is cleared
					// and refilled.
					dataSous.BeginLoadData();
					dataSous.Rows.Clear();
					// On ajoute les lignes, on se limite aux lignes commençant
					// par config.<nom de la config> ou config.default

					foreach (string key in cfgConf.Getkeys())
					{
						// Keys with the constant prefix are never shown in the grid.
						if (!key.StartsWith(ConfigCST.CST_CONSTANT_PREFIX))
						{ 
							// Only keys scoped to this configuration are listed, or every key
							// for the default configuration.
							if (key.StartsWith("config."+configName + ".") ||
								configName == ConfigCST.CST_DEFAULT_CONFIG)
							{
								DataRow dr = dataSous.NewRow();
								dr.ItemArray = new object[] {key, cfgConf.GetValue(key)};
								dataSous.Rows.Add(dr);
							}
						}
					}
					dataSous.EndLoadData();
					// On remet l'index sans le '*'
					selectedTab.Text = configName;
					// Recomputes the global flag from every tab, since other tabs may still carry
					// an asterisk.
					UpdateHasModif();
				}
			}
		}

		/// <summary>
		/// Handles the menu's cancel click event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ClickMnuCancel(Object sender, System.EventArgs e)
		{

			if (CheckHasModification())
			{
				// Passing null closes this panel in the console.
				_Console.SetModulePanel(null);
			}
			
		}

		/// <summary>
		/// Handles the menu's save click event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ClickMnuSave(Object sender, System.EventArgs e)
		{
			// Récupération de la configuration courante
			TabPage selectedTab = tabControl1.SelectedTab;
			// Saving does nothing unless the selected tab carries the unsaved marker.
			if (selectedTab.Text.EndsWith("*"))
			{
				// Récupération du nom de la configuration
				string configName = selectedTab.Text.TrimEnd('*');
				Config cfgConf = Config.GetConfig(configName);
				DataTable dataSous = (DataTable) selectedTab.Tag;
				// On commence par vérifier les paramètres pour pas qu'il y ait d'erreur
				foreach (DataRow row in dataSous.Rows)
				{
					// Every key must start with "config.<name>." or the whole save is aborted
					// before any value is written, so a bad row never leaves the configuration
					// half updated.
					if (!((string) row.ItemArray[0]).StartsWith("config."+cfgConf.CONFIGNAME+"."))
					{
						MessageBox.Show(_txtHelper.GetText("errIncorrectParam") + Config.LocalPlatformBr + (string) row.ItemArray[0],
							_txtHelper.GetText("tipSaveParams"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}

				// Keys written from the grid are remembered so that any configuration key absent
				// from the grid can be removed afterwards.
				ArrayList altrouve = new ArrayList();
				ArrayList aldelete = new ArrayList();
				foreach (DataRow dr in dataSous.Rows)
				{
					// Keys are trimmed before storing, so " config.a.b" and "config.a.b" end up as
					// the same entry.
					cfgConf.AddValue(((string) dr.ItemArray[0]).Trim(), (string) dr.ItemArray[1]);
					altrouve.Add(((string) dr.ItemArray[0]).Trim());
				}


				// On détruit les valeurs qui n'existent plus
				// On évite l'exception en parcourant la liste avec un tableau
				// on ne peut pas destuire dans une foreach
				foreach (string key in cfgConf.Getkeys())
				{
					// Any configuration key shown in the grid but no longer present there is
					// treated as dropped; keys hidden from display are kept.
					if (!altrouve.Contains(key) && !key.StartsWith(ConfigCST.CST_CONSTANT_PREFIX) &&
						(key.StartsWith("config."+configName + ".") || configName == ConfigCST.CST_DEFAULT_CONFIG))
					{
						aldelete.Add(key);
					}
				}
				foreach (string key in aldelete)
				{
					cfgConf.DelValue(key);
				}
	
				// Sauvegarde éventuelle de la configuration
				if (cfgConf.SaveConfig())
				{
					// Open connections are closed so they pick up the saved configuration.
					SadFsq.CleanUpSadfsqEngine();
					// On remet l'index sans le '*'
					selectedTab.Text = configName;
					UpdateHasModif();
				}

			}
		}
		#endregion

		#region Help
		#region HelpCalculation
		public void HelpConfig(Object sender, System.EventArgs e)
		{
			HelpObject theHelp = (HelpObject) ResourceHelper.GetResource(ResourceTypes.HELP,
				"ADX_Help_Install.chm", _cfgConfig);
			theHelp?.ShowHelpTopic(new Button(), "CONSOLE/INDEX.htm");
		}
		#endregion
		#endregion

		#region IModuleResultPane Interface
		IMenuEntry[] IModuleResultPane.ActionMenu
		{
			get{return GetActionMenu();}
		}

		IToolBarButton[] IModuleResultPane.ActionToolBar
		{
			get{return GetActionToolBar();}
		}

		Control IModuleResultPane.ResultPane
		{
			get{ return this;}
		}

		public bool HasBeenModified
		{
			get{return _hasModif;}
		}

		bool IModuleResultPane.Release()
		{
            _traceHelper.Debug(MethodInfo.GetCurrentMethod().Name);

			// Leaving is allowed straight away when nothing is modified; otherwise only a Yes
			// answer lets the panel go.
			if (_hasModif)
			{
				DialogResult dlgRes = MessageBox.Show(_txtHelper.GetText("msgConfirmAsk"), _txtHelper.GetText("titConfirmAsk"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dlgRes == DialogResult.Yes)
				{
					return (true);
				}
				else
				{
					return (false);
				}
			}
			else
			{
				return (true);
			}
		}

		/// <summary>
		/// Builds one tab per configuration name, each holding a grid bound to a DataTable stored
		/// in the tab's Tag for later refresh and save.
		/// </summary>
		bool IModuleResultPane.Load()
		{
			// initialisation des objets pour le datagrid
			ArrayList configNames = new ArrayList(Config.GetConfigKeys());
			foreach (var name in configNames)
			{
				TabPage myTabPage = new TabPage();
				myTabPage.Location = new System.Drawing.Point(4, 22);
				myTabPage.Name = (string) name;
				myTabPage.DockPadding.All = 3;
				myTabPage.Size = new System.Drawing.Size(640,262);
				myTabPage.TabIndex = 0;
				myTabPage.Text = (string) name;
				myTabPage.BorderStyle = BorderStyle.Fixed3D;

				DataGridView grid = new DataGridView();
				grid.BorderStyle = BorderStyle.Fixed3D;
				grid.DataError += grid_DataError;
				// Automatic column and header sizing is applied only when the local platform is
				// not Unix.
				if (Config.LocalPlatform != ConfigCST.CST_UNIX)
				{
					grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
					grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
				}
				grid.Location = new System.Drawing.Point(0, 0);
				grid.MultiSelect = false;
				grid.Name = "dataGridView1";
				grid.Size = new System.Drawing.Size(800,594);
				grid.TabIndex = 0;

				// Création des colonnes du tableau
				var myDataTable = new DataTable();
				// On force toutes les valeur à Case insensitive
				myDataTable.CaseSensitive = false;

				// The key column is unique and non-null, so a duplicate or empty key raises a grid
				// data error instead of being added.
				var keyColumn = new DataColumn
				{
					DataType = System.Type.GetType("System.String"),
					ColumnName = _txtHelper.GetText("hdrOneParam"),
					ReadOnly = false,
					Unique = true,
					AllowDBNull = false
				};
				var valueColumn = new DataColumn
				{
					DataType = System.Type.GetType("System.String"),
					ColumnName = _txtHelper.GetText("hdrValue"),
					ReadOnly = false,
					Unique = false,
					AllowDBNull = false
				};

				// Ajout des colonnes dans le tableau
				myDataTable.Columns.Add(keyColumn);
				myDataTable.Columns.Add(valueColumn);

				Config cfgConf = Config.GetConfig((string) name);

				// On ajoute les lignes, on se limite aux lignes commençant
				// par config.<nom de la config> ou config.default

				foreach (string key in cfgConf.Getkeys())
				{
                    if (!key.StartsWith(ConfigCST.CST_CONSTANT_PREFIX))
					{ 
						// Like refresh, this compares the configuration name, so every key of
						// the default configuration is listed.
						if (key.StartsWith("config."+ name + ".") ||
							 (string) name == ConfigCST.CST_DEFAULT_CONFIG)
						{
							var dr = myDataTable.NewRow();
							dr.ItemArray = new object[] {key, cfgConf.GetValue(key)};
							myDataTable.Rows.Add(dr);
						}
					}
				}


				// Association du dataset avec le grid
				grid.DataSource = myDataTable;

				myTabPage.Controls.Add(grid);
				tabControl1.Controls.Add(myTabPage);
				// The Tag is set after the page is added but before any change handler is
				// attached, so loading rows never marks the tab.
				myTabPage.Tag= myDataTable;
				
				// événements sur le datatable
				myDataTable.ColumnChanged += OnColumnChanged;
				myDataTable.RowChanged += OnRowChanged;
				myDataTable.RowDeleted += OnRowDeleted;
			}
			return true;
		}

		private void grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// Shows the failure reason, such as a duplicate key, instead of the grid's default
			// error dialog.
			MessageBox.Show(e.Exception.Message);
		}

		void IModuleResultPane.Launch()
		{
		}
		#endregion


		// "Rollback" permet de forcer le flag modifié lors du changement d'item dans le treeview
		// pour ne pas perdre une modification dans le datagrid
		// "change" est passé dans le flag afin de forcer le mis à jour du flag avant action sur le datagrid
		protected void OnColumnChanged(object sender, DataColumnChangeEventArgs args)
		{
				_hasModif = true;
				// On vérifie s'il y a une '*' sur l'onglet, s'il n'y en a pas on en ajoute une		
				TabPage selectedTab = tabControl1.SelectedTab;
				// Edits are always attributed to the selected tab, since only its grid can be
				// edited.
				if (!selectedTab.Text.EndsWith("*"))
				{
					selectedTab.Text = selectedTab.Text + "*";
				}
		}

		protected void OnRowChanged(object sender, DataRowChangeEventArgs args)
		{
			// Add, Delete, Change and Rollback all count as modifications; Commit and other
			// actions are ignored.
			if (args.Action == DataRowAction.Add || args.Action == DataRowAction.Delete ||
				args.Action == DataRowAction.Change || args.Action == DataRowAction.Rollback)
			{
				_hasModif = true;
				// On vérifie s'il y a une '*' sur l'onglet, s'il n'y en a pas on en ajoute une		
				TabPage selectedTab = tabControl1.SelectedTab;
				if (!selectedTab.Text.EndsWith("*"))
				{
					selectedTab.Text = selectedTab.Text + "*";
				}
			}

		}

		private void OnRowDeleted(object sender, DataRowChangeEventArgs args)
		{
			if (args.Action == DataRowAction.Add || args.Action == DataRowAction.Delete ||
				args.Action == DataRowAction.Change || args.Action == DataRowAction.Rollback)
			{
				_hasModif = true;
				// On vérifie s'il y a une '*' sur l'onglet, s'il n'y en a pas on en ajoute une		
				TabPage selectedTab = tabControl1.SelectedTab;
				if (!selectedTab.Text.EndsWith("*"))
				{
					selectedTab.Text = selectedTab.Text + "*";
				}
			}
		}

		/// <summary>
		/// Returns true when there are no edits or the user agrees to discard them, false only on
		/// an explicit No.
		/// </summary>
		public bool CheckHasModification()
		{
			bool bRep = true;
			if (_hasModif)
			{
                BeldeLix.Console.Resources.Texts.IText txtHelper= ResourceHelper.GetText(_cfgConfig);
				var answer = MessageBox.Show(txtHelper.GetText("msgCancelAsk"),
					txtHelper.GetText("lblWarning"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				if (answer == DialogResult.No)
				{
					bRep = false;
				}
			}
			return bRep;
		}

		/// <summary>
		/// Mis à jour du flag de modif
		/// </summary>
		public void UpdateHasModif()
		{
			_hasModif = false;
			// The flag is true as long as any tab, not just the selected one, still ends with an
			// asterisk.
			foreach (var tabplan in tabControl1.TabPages)
			{
				// On vérifie s'il y a des onglets modifié
				if (((TabPage) tabplan).Text.EndsWith("*"))
				{
						_hasModif = true;
				}
			}			
		}

	}
}
