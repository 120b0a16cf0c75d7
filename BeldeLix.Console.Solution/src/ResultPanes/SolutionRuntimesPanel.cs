/*
 * Shows the RUNTIME components of a solution in a list, fills in each row's live state and
 * version, and lets the user edit, start, stop, add, configure, drop and inspect those runtimes.
 * Load builds one row per runtime with placeholder text, then Launch asks each runtime's server
 * for its install data and starts one background ItemUpdater per row, which writes state and
 * version back on the UI thread. Activating a row loads that runtime's XML into xmlComp and builds
 * an editor in compRuntime. Start, stop, configure, delete and the file-editing actions depend on
 * that loaded state, and edits set HasBeenModified until saved or discarded.
 */
using System;
using System.Xml;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using log4net;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.ModulesCommons.ResultPanes;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Solution.Configurators;
using BeldeLix.Console.Solution.Forms;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.Solution.ResultPanes
{
	/// <summary>
	/// Description résumée de SolutionRuntimesPanel.
	/// </summary>	
	public class SolutionRuntimesPanel : SolutionPanelBase
	{
		#region Déclarations et initialisations
			private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

			/// <summary>
			/// Parameter editor for the runtime last activated in the list. It is rebuilt on each
			/// activation and stays null until the first one. GetUpdatedRuntimeComponent returns
			/// null while it is null, so saving, configuring and dropping need an activated row
			/// first.
			/// </summary>
			private AdxComposant compRuntime;

			/// <summary>
			/// XML of the activated runtime, reset to null by Load and at the start of each
			/// activation. Toolbar commands, deletion and the file-editing menus return early while
			/// it is null.
			/// </summary>
			private System.Xml.XmlDocument xmlComp;
			private System.ComponentModel.IContainer components;
			private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
			private System.Windows.Forms.ToolBar toolBar1;
			private System.Windows.Forms.ToolBarButton btRunStart;
			private System.Windows.Forms.ToolBarButton btRunStop;
			private System.Windows.Forms.ToolBarButton btRunRestart;
			private System.Windows.Forms.ToolBarButton toolBarButton1;
			private System.Windows.Forms.ToolBarButton btRunUsers;
			private System.Windows.Forms.ToolBarButton toolBarButton2;
			private System.Windows.Forms.ToolBarButton btRunRefresh;
			private System.Windows.Forms.ToolBarButton toolBarButton3;
			private System.Windows.Forms.ToolBarButton btRunHelp;
			private System.Windows.Forms.Panel panel3;
			private System.Windows.Forms.ColumnHeader columnHeader1;
			private System.Windows.Forms.ColumnHeader columnHeader2;
			private System.Windows.Forms.ColumnHeader columnHeader3;
			private System.Windows.Forms.ColumnHeader columnHeader4;
			private System.Windows.Forms.ColumnHeader columnHeader5;
			private System.Windows.Forms.ColumnHeader columnHeader6;
			private System.Windows.Forms.ColumnHeader columnHeader7;
			private System.Windows.Forms.ColumnHeader columnHeader8;
			private System.Windows.Forms.Panel panelMainRuntime;
			private System.Windows.Forms.Splitter splitter1;
			private System.Windows.Forms.ListView lvRuntimes;

		#endregion
		
		/// <summary>
		/// Kept by ContructActionToolBar so RefreshButtonControl can enable or disable the save
		/// button; it is null until that method has run.
		/// </summary>
		private CToolBarButton _buttonSave;
		/// <summary>
		/// Component of the currently selected row, or null with no selection; it drives the save
		/// button state and the XML passed to SolutionHelper in MnuEditAdCrap_Click.
		/// </summary>
		private IAdxComponent _selectedCompRuntime;
		
		public SolutionRuntimesPanel(ModuleSolution pmodSolution, IAdxSolution padxSol, Config pConfig) : base(pmodSolution, padxSol, pConfig)
		{
			//
			// Requis pour la prise en charge du concepteur Windows Form
			//
			this.InitializeComponent();
			// Images are added in the same order as the ImageIndex values set just below (start 0
			// through help 5), so adding, removing or reordering an icon here shifts every
			// button's picture.
			toolBar1.ImageList = new System.Windows.Forms.ImageList();
			toolBar1.ImageList.ColorDepth = ColorDepth.Depth32Bit;
			toolBar1.ImageList.ImageSize = new Size(16, 16);
			toolBar1.ImageList.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "start16.ico", _cfgConfig));
			toolBar1.ImageList.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "stop16.ico", _cfgConfig));
			toolBar1.ImageList.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "restart16.ico", _cfgConfig));
			toolBar1.ImageList.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "users16.ico", _cfgConfig));
			toolBar1.ImageList.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig));
			toolBar1.ImageList.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig));
			btRunStart.ImageIndex = 0;
			btRunStop.ImageIndex = 1;
			btRunRestart.ImageIndex = 2;
			btRunUsers.ImageIndex = 3;
			btRunRefresh.ImageIndex = 4;
			btRunHelp.ImageIndex = 5;
			// Only the four runtime-action buttons get localized tooltips; Refresh and Help keep
			// their designer text.
			btRunStart.ToolTipText = _txtHelper.GetText("tipRunStart");
			btRunStop.ToolTipText = _txtHelper.GetText("tipRunStop");
			btRunRestart.ToolTipText = _txtHelper.GetText("tipRunReStart");
			btRunUsers.ToolTipText = _txtHelper.GetText("tipRunUsers");
			toolBar1.Invalidate(true);
			toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(this.ToolBar1_ButtonClick);
			// Column order is relied on everywhere by index: 0 name, 1 server, 2 port, 3 path, 4
			// state, 5 type, 6 install status, 7 version. Moving a column means updating every
			// SubItems[n] access in this class and in ItemUpdater.
			columnHeader1.Text = _txtHelper.GetText("hdrName");
			columnHeader2.Text = _txtHelper.GetText("hdrServer");
			columnHeader3.Text = _txtHelper.GetText("hdrPort");
			columnHeader4.Text = _txtHelper.GetText("hdrPath");
			columnHeader5.Text = _txtHelper.GetText("hdrState");
			columnHeader6.Text = _txtHelper.GetText("hdrType");
			columnHeader7.Text = _txtHelper.GetText("hdrStatus");
			columnHeader8.Text = _txtHelper.GetText("hdrTechVersion");
			lvRuntimes.MultiSelect = false;
			lvRuntimes.FullRowSelect = true;
			lvRuntimes.HideSelection = false;
			lvRuntimes.SmallImageList = new ImageList();
			lvRuntimes.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
			lvRuntimes.SmallImageList.ImageSize = new Size(16, 16);
			// The splitter and the editor panel stay hidden until a row is activated and its XML
			// loads; several handlers test panelMainRuntime.Visible as the sign that a runtime is
			// loaded.
			splitter1.Visible = false;
			panelMainRuntime.Visible = false;
			labelMainTitle.Text = _txtHelper.GetText("tbcRuntimes");
			//
			// Bitmap de la topolgie
			//
			icoSol.Image = ((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "services32.ico", _cfgConfig)).ToBitmap();
			// The list shares the panel's own context menu, so right-clicking a row shows the same
			// entries as the rest of the panel.
			lvRuntimes.ContextMenuStrip = this.ContextMenuStrip;
		}


		#region Composants Windows Form

		/// <summary>
		/// Méthode pour prendre en charge le concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.btRunStart = new System.Windows.Forms.ToolBarButton();
			this.btRunStop = new System.Windows.Forms.ToolBarButton();
			this.btRunRestart = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.btRunUsers = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.btRunRefresh = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.btRunHelp = new System.Windows.Forms.ToolBarButton();
			this.panel3 = new System.Windows.Forms.Panel();
			this.lvRuntimes = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelMainRuntime = new System.Windows.Forms.Panel();
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.icoSol)).BeginInit();
			this.panelMain.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Size = new System.Drawing.Size(1000, 500);
			// 
			// labelRightTitle
			// 
			this.labelRightTitle.Size = new System.Drawing.Size(1550, 16);
			// 
			// labelServerVersion
			// 
			this.labelServerVersion.Size = new System.Drawing.Size(1460, 16);
			// 
			// panelMain
			// 
			this.panelMain.AutoScroll = true;
			this.panelMain.Controls.Add(this.panel3);
			this.panelMain.Controls.Add(this.toolBar1);
			this.panelMain.Size = new System.Drawing.Size(1000, 436);
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.btRunStart,
            this.btRunStop,
            this.btRunRestart,
            this.toolBarButton1,
            this.btRunUsers,
            this.toolBarButton2,
            this.btRunRefresh,
            this.toolBarButton3,
            this.btRunHelp});
			this.toolBar1.ButtonSize = new System.Drawing.Size(16, 16);
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.Location = new System.Drawing.Point(3, 3);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(990, 42);
			this.toolBar1.TabIndex = 0;
			// 
			// btRunStart
			// 
			this.btRunStart.Name = "btRunStart";
			this.btRunStart.Text = "Start";
			// 
			// btRunStop
			// 
			this.btRunStop.Name = "btRunStop";
			this.btRunStop.Text = "Stop";
			// 
			// btRunRestart
			// 
			this.btRunRestart.Name = "btRunRestart";
			this.btRunRestart.Text = "Restart";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Name = "toolBarButton1";
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btRunUsers
			// 
			this.btRunUsers.Name = "btRunUsers";
			this.btRunUsers.Text = "Connected users";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Name = "toolBarButton2";
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btRunRefresh
			// 
			this.btRunRefresh.Name = "btRunRefresh";
			this.btRunRefresh.Text = "Refresh";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Name = "toolBarButton3";
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btRunHelp
			// 
			this.btRunHelp.Name = "btRunHelp";
			this.btRunHelp.Text = "Help";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.lvRuntimes);
			this.panel3.Controls.Add(this.splitter1);
			this.panel3.Controls.Add(this.panelMainRuntime);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(3, 45);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(990, 384);
			this.panel3.TabIndex = 1;
			// 
			// lvRuntimes
			// 
			this.lvRuntimes.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.lvRuntimes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
			this.lvRuntimes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvRuntimes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lvRuntimes.FullRowSelect = true;
			this.lvRuntimes.GridLines = true;
			this.lvRuntimes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvRuntimes.HideSelection = false;
			this.lvRuntimes.Location = new System.Drawing.Point(0, 0);
			this.lvRuntimes.MultiSelect = false;
			this.lvRuntimes.Name = "lvRuntimes";
			this.lvRuntimes.Size = new System.Drawing.Size(990, 181);
			this.lvRuntimes.TabIndex = 0;
			this.lvRuntimes.UseCompatibleStateImageBehavior = false;
			this.lvRuntimes.View = System.Windows.Forms.View.Details;
			this.lvRuntimes.ItemActivate += new System.EventHandler(this.LvRuntimes_ItemActivate);
			this.lvRuntimes.SelectedIndexChanged += new System.EventHandler(this.LvRuntimes_SelectedItemChange);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Width = 100;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Width = 100;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Width = 120;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Width = 220;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 181);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(990, 3);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// panelMainRuntime
			// 
			this.panelMainRuntime.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelMainRuntime.Location = new System.Drawing.Point(0, 184);
			this.panelMainRuntime.Name = "panelMainRuntime";
			this.panelMainRuntime.Size = new System.Drawing.Size(990, 200);
			this.panelMainRuntime.TabIndex = 1;
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
			this.copyToolStripMenuItem.Text = "Copy";
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
			// 
			// SolutionRuntimesPanel
			// 
			this.Name = "SolutionRuntimesPanel";
			this.Size = new System.Drawing.Size(1000, 500);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.icoSol)).EndInit();
			this.panelMain.ResumeLayout(false);
			this.panelMain.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Public base ActionMenu property in order to create a new Menu on double-click on treeview
		/// </summary>
		protected override void ConstructActionMenu()
		{
			// Builds the menu entries on each call; the volume and sandbox entries depend on the
			// version of the main runtime of the solution selected in the scope pane.
			List<CMenuEntry> listMenues = new List<CMenuEntry>();

			CMenuEntry mnuEnt = new CMenuEntry(this._txtHelper.GetText("mnuAddRuntime"), (Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "runtime16new.ico", _cfgConfig));
			mnuEnt.Clicked += new EventHandler(AddRuntime_Click);
			listMenues.Add(mnuEnt);
			
			mnuEnt = new CMenuEntry(this._txtHelper.GetText("mnuConfigureRuntime"), (Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "runtime16link.ico", _cfgConfig));
			mnuEnt.Clicked += new EventHandler(ConfigRuntime_Click);
			listMenues.Add(mnuEnt);
			
			mnuEnt = new CMenuEntry(this._txtHelper.GetText("mnuUnConfigureRuntime"), (Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "runtime16del.ico", _cfgConfig));
			mnuEnt.Clicked += new EventHandler(DeleteRuntime_Click);
			listMenues.Add(mnuEnt);
			
			// The same separator instance is added to the list twice, here and after the
			// temporary-directory entry.
			CMenuEntry centSep = new CMenuEntry();
			centSep.Separator = true;
			listMenues.Add(centSep);
			
			// With no selected element, or a Tag that is not an IAdxSolution, sol is null and both
			// flags stay false, so only the sandbox entry is offered.
			IAdxSolution sol = this._scopePane?.SelectedElement?.Tag as IAdxSolution;
			bool adxVol = false;
			bool sandBox = false;

            if (sol != null)
            {
				var version = sol.ComponentRuntimeMain.Version;
				// Prefix tests on the version string. For example, "V16..." sets adxVol, "V17..."
				// sets sandBox, and "V12..." sets neither.
				adxVol = version.StartsWith("V6") || version.StartsWith("16") || version.StartsWith("V16");
				sandBox = version.StartsWith("V17");
			}
			
            // With a "V17" version both entries appear, because sandBox passes this test and
            // adxVol stays false for the next one. A "V16" version gets only the volume entry, and
            // any other version gets only the sandbox entry.
            if (adxVol || sandBox)
            {
				mnuEnt = new CMenuEntry(this._txtHelper.GetText("mnuEditAdxVolume"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "runtimeadxvolumes32.ico", _cfgConfig));
				mnuEnt.Clicked += new EventHandler(AdxVolume_Click);
				listMenues.Add(mnuEnt);
			}

            if (!adxVol)
            { 
				mnuEnt = new CMenuEntry(this._txtHelper.GetText("mnuEditSandBox"), (Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "runtimeadxvolumes32.ico", _cfgConfig));
				mnuEnt.Clicked += new EventHandler(AdxSandBox_Click);
				listMenues.Add(mnuEnt);
			}

			mnuEnt = new CMenuEntry(this._txtHelper.GetText("mnuEditEnv"), (Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "bat16.ico", _cfgConfig));
			mnuEnt.Clicked += new EventHandler(MnuEditEnv_Click);
			listMenues.Add(mnuEnt);
			
			mnuEnt = new CMenuEntry(this._txtHelper.GetText("mnuEditAdCrap"), (Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "bat16.ico", _cfgConfig));
			mnuEnt.Clicked += new EventHandler(MnuEditAdCrap_Click);
			listMenues.Add(mnuEnt);
			
			mnuEnt = new CMenuEntry(this._txtHelper.GetText("mnuEditTmpDir"), (Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "tree16.ico", _cfgConfig));
			mnuEnt.Clicked += new EventHandler(MnuEditTmpDir_Click);
			listMenues.Add(mnuEnt);			
			
			listMenues.Add(centSep);
			
			CMenuEntry mnuEntRefresh = new CMenuEntry(this._txtHelper.GetText("btnRefresh"), (Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig));
			mnuEntRefresh.Clicked += new EventHandler(Refresh_ButtonClick);
			listMenues.Add(mnuEntRefresh);

			CMenuEntry mnuEntHelp = new CMenuEntry(this._txtHelper.GetText("btnHelp"), (Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig));
			mnuEntHelp.Clicked += new EventHandler(HelpSolution);
			listMenues.Add(mnuEntHelp);
			
			this._actionMenu = listMenues.ToArray();
		}

		/// <summary>
		/// True whenever a runtime row is selected, whatever its status.
		/// </summary>
		private bool CanSaveAdxInstall
		{
			get
			{
				var comp = this._selectedCompRuntime;
				if (comp == null)
				{
					return false;
				}
				
				var status = comp.Status;
				return true;
			}
		}

		/// <summary>
		/// Requires ContructActionToolBar to have run, since it dereferences _buttonSave; it is
		/// called on every selection change.
		/// </summary>
		private void RefreshButtonControl()
		{
			this._buttonSave.Enabled = this.CanSaveAdxInstall;

			this._buttonSave.Redraw();
			this._buttonSave.Refresh();
		}

		/// <summary>
		/// Construct menues and actions buttons
		/// Public base ActionMenu property in order to create a new Menu on double-click on treeview
		/// </summary>
		protected override void ContructActionToolBar()
		{
			// Builds the panel's action toolbar and keeps the save button for later enabling.
			CToolBarButton saveButton = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "save16.ico", _cfgConfig));
			saveButton.ToolTipText = _txtHelper.GetText("tipSaveSolution");
			saveButton.Text = _txtHelper.GetText("btnSaveSolution");
			saveButton.Clicked                    += new System.EventHandler(this.Save_ButtonClick);

			this._buttonSave = saveButton;

			CToolBarButton cadd = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "runtime16new.ico", _cfgConfig));
			cadd.Clicked                    += new System.EventHandler(this.AddRuntime_Click);
			cadd.ToolTipText = _txtHelper.GetText("tipAddRuntime");
			cadd.Text = _txtHelper.GetText("btnAddRuntime");
			
			CToolBarButton cconfig = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "runtime16link.ico", _cfgConfig));
			cconfig.ToolTipText = _txtHelper.GetText("tipConfigureRuntime");
			cconfig.Text = _txtHelper.GetText("btnConfigureRuntime");
			cconfig.Clicked                    += new System.EventHandler(this.ConfigRuntime_Click);
			
			CToolBarButton cdel = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "runtime16del.ico", _cfgConfig));
			cdel.ToolTipText = _txtHelper.GetText("tipDeconfigureRuntime");
			cdel.Text = _txtHelper.GetText("btnDeconfigureRuntime");
			cdel.Clicked                    += new System.EventHandler(this.DeleteRuntime_Click);

			CToolBarButton csep = new CToolBarButton();
			csep.Separator = true;
			
			// Unlike ConstructActionMenu, this expects the scope pane's selected element Tag to be
			// an IAdxSolution that has a main runtime.
			string version = ((IAdxSolution) this._scopePane.SelectedElement.Tag).ComponentRuntimeMain.Version;
			// The toolbar gets one button only: volume editing for "V6", "16" or "V16" versions,
			// and sandbox editing for every other version, "V17" included.
			bool adxVol = version.StartsWith("V6") || version.StartsWith("16") || version.StartsWith("V16");
			CToolBarButton centVol = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "runtimeadxvolumes32.ico", _cfgConfig));
			if (adxVol)
			{ 
				centVol.ToolTipText = _txtHelper.GetText("tipEditAdxVolume");
				centVol.Text = _txtHelper.GetText("btnEditAdxVolume");
				centVol.Clicked                    += new System.EventHandler(this.AdxVolume_Click);
			}
			else
			{
				centVol.ToolTipText = _txtHelper.GetText("tipEditSandBox");
				centVol.Text = _txtHelper.GetText("btnEditSandBox");
				centVol.Clicked                    += new System.EventHandler(this.AdxSandBox_Click);
			}

			//
			// Tip command for batch script
			//
			CToolBarButton cTipNohup = new CToolBarButton();
			cTipNohup.Text = _txtHelper.GetText("lblCopyCommandForBatchScript") + " to Configure Runtime";
			cTipNohup.ToolTipText = _txtHelper.GetText("lblCopyCommandForBatchScript") + ": Configure Runtime";
			cTipNohup.Clicked += new EventHandler(AdxCopyForBatchRuntime_Click);

			CToolBarButton cettri = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), new System.EventHandler(this.Refresh_ButtonClick));
			cettri.Text = _txtHelper.GetText("btnRefresh");
			cettri.ToolTipText = _txtHelper.GetText("tipRefreshScreen");
			
			CToolBarButton rettri = new CToolBarButton((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), new System.EventHandler(this.HelpSolution));
			rettri.Text = _txtHelper.GetText("btnHelp");
			rettri.ToolTipText = _txtHelper.GetText("tipHelp");
			
			
			// In debug configuration the batch-command copy button is added between refresh and
			// help. The same csep instance is placed at several positions in the array.
			if (Config.GDEBUG)
			{
				_actionToolBar = new CToolBarButton[] {saveButton, cadd, cconfig, cdel, csep, centVol, csep, cettri, csep, cTipNohup, csep, rettri};
			}
			else
			{
				_actionToolBar = new CToolBarButton[] {saveButton, cadd, cconfig, cdel, csep, centVol, csep, cettri, csep, rettri};
			}
		}
		
		
		
		protected override SolutionScreenType ScreenType
		{
			get
			{
				// Identifies this panel to the base class as the runtimes screen.
				return SolutionScreenType.RUNTIMES;
			}
		}
		
		protected void Save_ButtonClick(object sender, EventArgs e)
		{
			// Merges the selected row's component with the editor's current values; null when no
			// row is resolvable or no runtime has been activated, in which case nothing is saved.
			BeldeLix.Console.AdxComponents.IAdxComponent runtimeComp = this.GetUpdatedRuntimeComponent();
			if (runtimeComp == null)
			{
				return;
			}
			_solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, this._txtHelper.GetText("msgSaveAdxInstallComps"));
			// An ACTIVE runtime whose editor reports changes is stored as IDLE. IDLE rows are
			// painted with the update colour, and the toolbar refuses start, stop and restart on
			// IDLE runtimes.
			if (runtimeComp.Status == CAdxComponentStatus.ACTIVE && this.compRuntime.Changed)
			{
				runtimeComp.Status = CAdxComponentStatus.IDLE; 
			}
			_solutionCtrl.UpdateAdxInstalls(runtimeComp);
			_solutionScopePane.Console.FastDialog.CloseAlert();
			this.HasBeenModified = false;
		}

		/// <summary>
		/// Rebuilds the rows from the solution's components without contacting any server; state
		/// and version columns show the wait text until Launch or an ItemUpdater replaces them.
		/// Returns true in every case.
		/// </summary>
		public override bool Load()
		{
			this.panel3.SuspendLayout();
			this.lvRuntimes.Items.Clear();
			this.panelMainRuntime.Visible = false;
			this.splitter1.Visible = false;
			this.xmlComp = null;
			// Uses _actionToolBar as built by ContructActionToolBar, with the copy entry added
			// alongside it.
			this.SetActionToolBar(new ToolStripItem[]{this.copyToolStripMenuItem}, _actionToolBar);
			foreach (IAdxComponent comp in _adxSolution.Components)
			{
				if (comp.Family == "RUNTIME")
				{
					// Each row's icon is appended to the shared image list and the row points at
					// the last index. For example, with two runtimes the rows get indexes 0 and 1.
					this.lvRuntimes.SmallImageList.Images.Add(ModuleCtrl.GetComponentIco(comp, _cfgConfig));

					// Only components whose Family is exactly "RUNTIME" are listed. The Tag holds
					// the solution's component object, which later handlers read back through
					// GetSelectedRuntimeGrid.
					var itm = new ListViewItem(new string[] {comp.Name, comp.ServerName, comp.GetStringValue("runtime.adxd.adxport"), comp.Path, _txtHelper.GetText("lblPleaseWait"), comp.Type, comp.GetStringValue("component.runtime.installstatus"), _txtHelper.GetText("lblPleaseWait")}, (this.lvRuntimes.SmallImageList.Images.Count - 1));
					itm.Tag = comp;
					
					this.lvRuntimes.Items.Add(itm);
				}
			}
			this.panel3.ResumeLayout(true);
			UIHelper.AutoResizeColumns(this.lvRuntimes);
			HasBeenModified = false;
			return true;
		}

		/// <summary>
		/// Runs on the UI thread and contacts each row's server in turn. Per row: load the server,
		/// connect to its admin service, fetch the install description, find the matching
		/// component, refresh the row, then start an ItemUpdater for state and version.
		/// </summary>
		public override void Launch()
		{
			_solutionScopePane.Console.SetStatusText(this._txtHelper.GetText("msgLoadFull"));
			_solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, _txtHelper.GetText("msgLoadFull"));

			foreach (ListViewItem itm in this.lvRuntimes.Items)
			{
				var itmComp = (IAdxComponent) itm.Tag;

				var srvAdx = ServerProvider.GetServer(itmComp.ServerName, _cfgConfig);
				if (!this._solutionCtrl.LoadServer(srvAdx, _cfgConfig))
				{
					// Any failure marks the row red and moves on to the next row, so one
					// unreachable server does not stop the others from loading.
					this.ErrCanGetRuntimeVersion(itm);
					continue;
				}

				var adxInstall = (CAdxInstall) null;
				// The admin client is disposed at the end of the using block before the row is
				// updated; adxInstall stays available after it.
				using (var ws = ClientBuilder.NewAdxAdmin(srvAdx.GetHostName(), srvAdx.GetPort(), srvAdx.GetUser(), srvAdx.GetPwd(), _cfgConfig))
				{
                    if (ws.Connect() != AdxServer.CST_RESPONSE_OK)
                    {
						this.ErrCanGetRuntimeVersion(itm);
						continue;
					}

					if (ws.GetAdxInstall(out adxInstall) != AdxServer.CST_RESPONSE_OK)
					{
						this.ErrCanGetRuntimeVersion(itm);
						continue;
					}
                }

				var adxInstallComponent = (IAdxComponent) null;
				// A component matches on Name, Type and Family together; if several match, the
				// last one wins because the loop does not break.
				foreach (IAdxComponent comp in adxInstall.Components)
				{
					if (comp.Name == itmComp.Name 
						&& comp.Type == itmComp.Type 
						&& comp.Family == itmComp.Family)
					{
						adxInstallComponent = comp;
                    }
                }

				if (adxInstallComponent == null)
				{
					this.ErrCanGetRuntimeVersion(itm);
					continue;
				}

				// A fresh icon reflecting the live status is appended to the image list and the
				// row is pointed at it.
				this.lvRuntimes.SmallImageList.Images.Add(ModuleCtrl.GetComponentIco("RUNTIME", itmComp.Type, adxInstallComponent.Status, _cfgConfig));
				itm.ImageIndex = (this.lvRuntimes.SmallImageList.Images.Count - 1);

				// IDLE status from the server paints the row with the update colour, as selection
				// does.
				if (adxInstallComponent.Status == CAdxComponentStatus.IDLE)
				{
					itm.BackColor = ConfigCST.UpdateColor;
				}

				itm.SubItems[0].Text = itmComp.Name;
				itm.SubItems[1].Text = itmComp.ServerName;

				var port = adxInstallComponent.GetStringValue("runtime.adxd.adxport");

				// When the install does not report a port, the row falls back to the main
				// runtime's port from the solution. Column 2 then feeds the port used by start,
				// stop and ItemUpdater.
				if (port != null)
				{
					itm.SubItems[2].Text = port;
				}
				else
				{
					itm.SubItems[2].Text = _adxSolution.ComponentRuntimeMain.GetStringValue("runtime.adxd.adxport");
				}

				itm.SubItems[3].Text = adxInstallComponent.Path;
				itm.SubItems[4].Text = _txtHelper.GetText("lblPleaseWait");
				itm.SubItems[5].Text = itmComp.Type;
				itm.SubItems[6].Text = adxInstallComponent.GetStringValue("component.runtime.installstatus");
				itm.SubItems[7].Text = _txtHelper.GetText("lblPleaseWait");
					
				// One background thread per row, so slow servers do not block the list.
				// IsBackground lets the application exit while probes are still running.
				Thread th = new Thread(new ItemUpdater(itm, _solutionCtrl, _solutionScopePane, _cfgConfig).Update);
				th.IsBackground = true;
				th.Start();
			}
			this.lvRuntimes.Invalidate(true);
			this.lvRuntimes.PerformLayout();
			_solutionScopePane.Console.FastDialog.CloseAlert();
		}

		/// <summary>
		/// Shared error marking: state becomes unknown, status shows the not-found message, and the
		/// row turns white on red. This leaves colours that later updates in this class do not
		/// reset.
		/// </summary>
		private void ErrCanGetRuntimeVersion(ListViewItem lvCurrent)
		{
			_solutionScopePane.Console.SetStatusText(this._txtHelper.GetText("errCanGetRuntimeVersion"));
			lvCurrent.SubItems[4].Text = _txtHelper.GetText("lblUnknow");
			lvCurrent.SubItems[6].Text = this._txtHelper.GetText("errCompNotFoundAdxInstall");
            lvCurrent.BackColor = System.Drawing.Color.Red;
            lvCurrent.ForeColor = System.Drawing.Color.White;
		}
		
		/// <summary>
		/// Buttons are identified by position in toolBar1.Buttons: 0 start, 1 stop, 2 restart, 4
		/// users, 6 refresh, 8 help. Positions 3, 5 and 7 are separators, so inserting a button
		/// changes every case here.
		/// </summary>
		protected void ToolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{

			if (this.toolBar1.Buttons.IndexOf(e.Button) < 5)
			{
				if (lvRuntimes.SelectedItems.Count > 0) 
				{
					ListViewItem lvCurrent = this.lvRuntimes.SelectedItems[0];

					IAdxComponent compRuntime = this.GetSelectedRuntimeGrid();
					// Runtime actions do nothing on an IDLE runtime or before any row has been
					// activated, since StartService and StopService read the activated runtime's
					// XML.
					if ((compRuntime != null && compRuntime.Status == CAdxComponentStatus.IDLE) || this.xmlComp == null)
					{
						return;
					}
					switch (this.toolBar1.Buttons.IndexOf(e.Button)) {
						case  0 : this.StartService(this.xmlComp, lvCurrent);
							break;
						case  1 : this.StopService(this.xmlComp, lvCurrent, true);
							break;
						// Restart stops without a confirmation box and starts only if the stop
						// succeeded. StopService returns true at once for a runtime that is
						// already stopped, so restart then simply starts it.
						case  2 : if (this.StopService(this.xmlComp, lvCurrent, false))
									this.StartService(this.xmlComp, lvCurrent);
							break;
						// The users window is opened read-only for the selected runtime, and its
						// return value is ignored here.
						case  4 : this._solutionCtrl.ShowUsers(compRuntime, this._adxSolution, false);
							break;
					}
				}
			} 
			else 
			{
				switch (this.toolBar1.Buttons.IndexOf(e.Button)) 
				{
					case  6 : 
						// Refresh reloads rows first and then queries servers again, in the order
						// Launch needs.
						this.Load();
						this.Launch();
						break;
					case 8: 
						this.HelpSolution(sender, e);
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Checks the runtime port and then the server's own port before starting. It returns true
		/// only if the start command reports OK and the runtime port then answers.
		/// </summary>
		public bool StartService(XmlDocument xmlRuntime, ListViewItem pItem)
		{			
			string strMsgError = "";
			IServer srvAdx = ServerProvider.GetServer(pItem.SubItems[1].Text, _cfgConfig);
			if (!this._solutionCtrl.LoadServer(srvAdx, _cfgConfig))
			{
				return false;
			}
			_solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, this._txtHelper.GetText("msgCommandLaunchStart"));
			
			string svrPort = srvAdx.GetPort();
			// The port is switched temporarily to the runtime's port from column 2 to test whether
			// the runtime already listens. If it does, the method stops with a status message and
			// returns false.
			srvAdx.SetPort(pItem.SubItems[2].Text);
			if (this._solutionCtrl.IsRuntimeStarted(srvAdx, _cfgConfig))
			{
				_solutionScopePane.Console.SetStatusText(this._txtHelper.GetText("msgRuntimeStart"));
				_solutionScopePane.Console.FastDialog.CloseAlert();
				return false;
			} 
			_solutionScopePane.Console.SetStatusText(this._txtHelper.GetText("msgRuntimeStop"));
			// The server's original port is restored to check that the admin service answers; the
			// start command is sent through that connection.
			srvAdx.SetPort(svrPort);
			if (!this._solutionCtrl.IsRuntimeStarted(srvAdx, _cfgConfig))
			{
				_solutionScopePane.Console.FastDialog.CloseAlert();
				MessageBox.Show(this._txtHelper.GetText("errCantOpenSocket"), this._txtHelper.GetText("errCantOpenServer"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				this._traceHelper.Error(this._txtHelper.GetText("msgRuntimeStart") + Config.LocalPlatformBr + this._txtHelper.GetText("errCantOpenSocket") + " - " + srvAdx.GetHostName() + " - " + srvAdx.GetPort());
			    return false;
			} 
			_solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, this._txtHelper.GetText("msgCommandLaunchStart"));
			
			RuntimeHelper runtimeCfgHelper = new RuntimeHelper(new MonitoredMemoryTrace(), this._solutionCtrl, _cfgConfig);
			runtimeCfgHelper.AdxAdmAdxInstall = ClientBuilder.NewAdxAdmin(srvAdx.GetHostName(), srvAdx.GetPort(), srvAdx.GetUser(), srvAdx.GetPwd(), _cfgConfig);
			// The component comes from the grid selection, or from the only row if nothing is
			// selected, not from pItem; the two normally match.
			var runtimeComp = this.GetSelectedRuntimeGrid();
			runtimeCfgHelper.AdxRuntimeName = runtimeComp.Name;
			runtimeCfgHelper.AdxRuntimeHostname = runtimeComp.ServerName;

			strMsgError = runtimeCfgHelper.StartRuntime(runtimeComp, srvAdx, out var command, out var strOut);

			_solutionScopePane.Console.FastDialog.CloseAlert();
			// Success needs both an OK code and blank output. An OK code with any output text is
			// reported in the error box and written to the trace.
			if (strMsgError == AdxServer.CST_RESPONSE_OK  && strOut.Trim() == "")
			{
				System.Windows.Forms.MessageBox.Show(strMsgError + Config.LocalPlatformBr + command + Config.LocalPlatformBr + strOut, this._txtHelper.GetText("tipSvcStart"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else 
			{
				MessageBox.Show(this._txtHelper.GetText("errCommandLaunch") + Config.LocalPlatformBr + command + Config.LocalPlatformBr + strOut + Config.LocalPlatformBr +
					strMsgError, this._txtHelper.GetText("tipSvcStart"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				this._traceHelper.Error(this._txtHelper.GetText("errCommandLaunch") + Config.LocalPlatformBr + command + Config.LocalPlatformBr + strOut + Config.LocalPlatformBr +
					strMsgError);
			}
			// A new ItemUpdater refreshes the row's state and version in the background after the
			// command.
			var itemUpdt = new ItemUpdater(pItem, _solutionCtrl, _solutionScopePane, _cfgConfig);
			Thread th = new Thread(new ThreadStart(itemUpdt.Update));
			th.IsBackground = true;
			th.Start();
			// Switches to the runtime port again so the return value reflects whether the runtime
			// itself now answers.
			srvAdx.SetPort(pItem.SubItems[2].Text);
			return strMsgError == AdxServer.CST_RESPONSE_OK && this._solutionCtrl.IsRuntimeStarted(srvAdx, _cfgConfig);
		}

		/// <summary>
		/// Mirrors StartService for stopping. It returns true early when the runtime port does not
		/// answer. When users are connected or cannot be listed, it asks before stopping.
		/// showConfirmation only governs the success box, so restart passes false.
		/// </summary>
		public bool StopService(XmlDocument xmlRuntime, ListViewItem pItem, bool showConfirmation)
		{
			IServer srvAdx = ServerProvider.GetServer(pItem.SubItems[1].Text, _cfgConfig);
			if (!this._solutionCtrl.LoadServer(srvAdx, _cfgConfig))
			{
				return false;
			}
			_solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, this._txtHelper.GetText("msgCommandLaunchStop"));
			
			string svrPort = srvAdx.GetPort();

			srvAdx.SetPort(pItem.SubItems[2].Text);
			if (!this._solutionCtrl.IsRuntimeStarted(srvAdx, _cfgConfig))
			{
				_solutionScopePane.Console.SetStatusText(this._txtHelper.GetText("msgRuntimeStop"));
				_solutionScopePane.Console.FastDialog.CloseAlert();
				return true;
			}
            _solutionScopePane.Console.SetStatusText(this._txtHelper.GetText("msgRuntimeStart"));
			srvAdx.SetPort(svrPort);
			if (!this._solutionCtrl.IsRuntimeStarted(srvAdx, _cfgConfig))
			{
				_solutionScopePane.Console.FastDialog.CloseAlert();
				MessageBox.Show(this._txtHelper.GetText("errCantOpenSocket"), this._txtHelper.GetText("errCantOpenServer"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				this._traceHelper.Error(this._txtHelper.GetText("errCantOpenSocket") + " - " + srvAdx.GetHostName() + " - " + srvAdx.GetPort());
			    return false;
			} 

			// Server name, path and port for the sessions window are read from the activated
			// runtime's XML. The server name uses the current value, while path and port use the
			// init values. A missing node throws here.
			string svrAdxServer = xmlRuntime.SelectSingleNode("/repository/params/param[@id='component.runtime.servername']/value_current").InnerText;
			string svrAdxPath   = xmlRuntime.SelectSingleNode("/repository/params/param[@id='component.runtime.path']/value_init").InnerText;
			string svrAdxPort   = xmlRuntime.SelectSingleNode("/repository/params/param[@id='runtime.adxd.adxport']/value_init").InnerText.Trim();
			
			// Session checking is skipped when the application component's Type is "BI".
			if (this._adxSolution.ComponentApplication.Type != "BI")
			{
				Frm_Sessions frmSession = new Frm_Sessions(this._adxSolution, svrAdxServer, svrAdxPort, svrAdxPath, 
					this._solutionCtrl, null, _cfgConfig);
				frmSession.LoadListUsers();
				// NbUsers of -1 means the user list could not be read. The user confirms stopping
				// anyway, and No aborts with false.
				if (frmSession.NbUsers == -1)
				{
					_solutionScopePane.Console.FastDialog.CloseAlert();
					if (System.Windows.Forms.MessageBox.Show(this._txtHelper.GetText("errLstUsersVerif"), this._txtHelper.GetText("tipLstUserConnect"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
					{
						return false;
					}
				} 
				else if (frmSession.NbUsers > 0)
				{
					_solutionScopePane.Console.FastDialog.CloseAlert();
					if (System.Windows.Forms.MessageBox.Show(this._txtHelper.GetText("msgUsersStillConnected"), this._txtHelper.GetText("tipLstUserConnect"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
					{
						return false;
					}
				}
			}

			_solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, this._txtHelper.GetText("msgCommandLaunchStop"));
			RuntimeHelper runtimeCfgHelper = new RuntimeHelper(new MonitoredMemoryTrace(), this._solutionCtrl, _cfgConfig);
			runtimeCfgHelper.AdxAdmAdxInstall = ClientBuilder.NewAdxAdmin(srvAdx.GetHostName(), srvAdx.GetPort(), srvAdx.GetUser(), srvAdx.GetPwd(), _cfgConfig);
			var runtimeComp = this.GetSelectedRuntimeGrid();
			runtimeCfgHelper.AdxRuntimeName = runtimeComp.Name;
			runtimeCfgHelper.AdxRuntimeHostname = runtimeComp.ServerName;

			var strMsgError = runtimeCfgHelper.StopRuntime(runtimeComp, srvAdx, out var command, out var strOut);

			_solutionScopePane.Console.FastDialog.CloseAlert();
			if (strMsgError == AdxServer.CST_RESPONSE_OK) 
			{
				// A success box appears only when the returned command text is non-blank and
				// confirmation was requested.
				if (command.Trim() != "")
				{	 
					log.Debug("Runtime service " + srvAdx.GetHostName() + ":" + srvAdx.GetPort() + " stopped.");
					if (showConfirmation)
					{
						System.Windows.Forms.MessageBox.Show(command, this._txtHelper.GetText("tipSvcStop"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			else 
			{
				var strCumulMsgError = strOut;
				// When the output mentions "Operation not permitted", an explanation naming the
				// connecting user is put in front of the output. A null output skips this, since
				// the lifted comparison is false.
				if (strOut?.IndexOf("Operation not permitted") >= 0)
				{
					strCumulMsgError = "User '" + srvAdx.GetUser() + "' doesn't have rights to stop the service 'adxd'. "
						+ Config.LocalPlatformBr + "The service is probably running as another user. " + Config.LocalPlatformBr + strCumulMsgError;
				}
				var msgToDisplay = this._txtHelper.GetText("errCommandLaunch") + Config.LocalPlatformBr +
					command + Config.LocalPlatformBr + strCumulMsgError + Config.LocalPlatformBr + strMsgError;
			
				log.Debug(msgToDisplay);
				
				MessageBox.Show(msgToDisplay, this._txtHelper.GetText("errUnknow"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			ItemUpdater itemUpdt = new ItemUpdater(pItem, _solutionCtrl, _solutionScopePane, _cfgConfig);
			Thread th = new Thread(new ThreadStart(itemUpdt.Update));
			th.IsBackground = true;
			th.Start();
			srvAdx.SetPort(pItem.SubItems[2].Text);
			// True only for an OK code when the runtime port no longer answers, checked after the
			// port is switched back to column 2.
			return strMsgError == AdxServer.CST_RESPONSE_OK && !this._solutionCtrl.IsRuntimeStarted(srvAdx, _cfgConfig);
		}
		
		/// <summary>
		/// Keeps _selectedCompRuntime and the save button in step with the selection. An IDLE
		/// status in column 6 also repaints the selected row with the update colour.
		/// </summary>
		private void LvRuntimes_SelectedItemChange(object sender, EventArgs e)
		{
			var selItem = this.lvRuntimes.SelectedItems;

			if (selItem.Count > 0)
			{
				var lviSelected = selItem[0];

				if (ModuleCtrl.ConvertStatus(lviSelected.SubItems[6].Text.ToUpper()) == CAdxComponentStatus.IDLE)
				{
					lviSelected.BackColor = ConfigCST.UpdateColor;
				}

				this._selectedCompRuntime = lviSelected.Tag as IAdxComponent;
				this.RefreshButtonControl();
			}
			else
            {
				this._selectedCompRuntime = null;
				this.RefreshButtonControl();
			}
		}

		/// <summary>
		/// Activation loads the row's XML and rebuilds the editor. Unsaved edits must be confirmed
		/// first, and anything but Yes keeps the current editor.
		/// </summary>
		private void LvRuntimes_ItemActivate(object sender, EventArgs e)
		{
			if (this.HasBeenModified && System.Windows.Forms.MessageBox.Show(this._txtHelper.GetText("msgConfirmAsk"), this._txtHelper.GetText("titConfirmAsk"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			
			// State is reset before loading, so a failed load leaves xmlComp null and the
			// editor-dependent actions disabled.
			this.xmlComp = null;
			HasBeenModified = false;
			ListViewItem lvCurrent = this.lvRuntimes.SelectedItems[0];
			
			try
			{
				// On success the please-wait alert is closed; on an exception the row is marked
				// red and the error is traced and shown.
				xmlComp = this._solutionCtrl.GetXmlValueFromComponent((IAdxComponent) lvCurrent.Tag, this._adxSolution);
				_solutionScopePane.Console.FastDialog.CloseAlert();
			}
			catch(Exception ex)
			{
				_solutionScopePane.Console.FastDialog.CloseAlert();
				lvCurrent.SubItems[4].Text = this._txtHelper.GetText("lblUnknow");
				lvCurrent.SubItems[6].Text = this._txtHelper.GetText("errCompNotFoundAdxInstall");
				lvCurrent.BackColor = System.Drawing.Color.Red;
				lvCurrent.ForeColor = System.Drawing.Color.White;
				_solutionScopePane.Console.FastDialog.CloseAlert();
				var msg = $"{_txtHelper.GetText("errLoadRuntime")}{Config.LocalPlatformBr}{ex.Message}";
				_traceHelper.Error(msg);
				System.Windows.Forms.MessageBox.Show(msg, this._txtHelper.GetText("msgLoadRuntime"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			if (xmlComp != null)
			{
				panelMainRuntime.SuspendLayout();
				// The panel is given a 200-pixel height only when it is first shown, so a height
				// set by the user with the splitter survives later activations.
				if (!panelMainRuntime.Visible)
				{
            		panelMainRuntime.Height = 200;
					panelMainRuntime.Visible = true;

				}
				// The previous editor is removed and replaced, and compRuntime then points to the
				// new one.
				panelMainRuntime.Controls.Clear();
            	compRuntime = new AdxComposant(_cfgConfig, this._adxSolution);
				compRuntime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            	compRuntime.Location = new System.Drawing.Point(3, 3);
            	compRuntime.Name = "adxCompRuntime";
            	compRuntime.Size = new System.Drawing.Size(base.Size.Width - 8, 210);
				compRuntime.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            	compRuntime.TabIndex = 0;
            	panelMainRuntime.Controls.Add(compRuntime);
				// An "ORACLE" database gets the Oracle datatype lookup; every other database type
				// gets the SQL one.
				if (this._adxSolution.ComponentDatabase.Type == "ORACLE")
				{
					this.compRuntime.Init(new AdxComposant.GetDatatypeDelegate(this._solutionCtrl.GetDatatypeForParamOra), _cfgConfig);
				}	
				else 
				{
					this.compRuntime.Init(new AdxComposant.GetDatatypeDelegate(this._solutionCtrl.GetDatatypeForParamSQL), _cfgConfig);
				}
				// The icon and title come from the row's type, install status and server columns,
				// not from the XML.
				this.compRuntime.Icon = ModuleCtrl.GetComponentIco("RUNTIME", lvCurrent.SubItems[5].Text, ModuleCtrl.ConvertStatus(lvCurrent.SubItems[6].Text.ToUpper()), _cfgConfig);
				this.compRuntime.Title = ModuleCtrl.GetComponentTitle("RUNTIME", lvCurrent.SubItems[5].Text, lvCurrent.SubItems[1].Text, _cfgConfig);
				this.compRuntime.LoadComponentFromXml(this.xmlComp, "/repository");
				// The handler is attached after loading, so values set while loading do not count
				// as user edits.
				this.compRuntime.ValueChanged += this.AdxComposant_ValueChanged;
				panelMainRuntime.ResumeLayout();
				splitter1.Visible = true;
			}
		}

		/// <summary>
		/// Any edit in the runtime editor marks the panel as modified; Save_ButtonClick and Load
		/// clear it.
		/// </summary>
		protected virtual void AdxComposant_ValueChanged(object sender, PropertyChangedEventArgs e)
		{
			HasBeenModified = true;
		}

		/// <summary>
		/// Opens the install dialog for a new RUNTIME component, applies host checks, then adds the
		/// component and saves the solution.
		/// </summary>
		protected virtual void AddRuntime_Click(object sender, EventArgs e)
		{
			if (this.HasBeenModified && System.Windows.Forms.MessageBox.Show(this._txtHelper.GetText("msgConfirmAsk"), this._txtHelper.GetText("titAddRuntime"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			
			string[] allowedTypes = new[] {"TEST", "FULL", "MAIN"};
			// MAIN is offered unless the main runtime has a non-empty version for which
			// SolutionHelper.HasSqlCmd is false. With no main version, all three types are
			// allowed.
			if (!string.IsNullOrEmpty(_adxSolution.ComponentRuntimeMain?.Version)
				&& !SolutionHelper.HasSqlCmd(_adxSolution.ComponentRuntimeMain?.Version))
			{
				allowedTypes = new[] {"TEST", "FULL"};
			}

			AdxFrmInstallation frmInstall = new AdxFrmInstallation(AdxFrmInstallation.InstallationType.Component, null,
				new AdxFrmInstallation.GetItemComponentDelegate(this._solutionCtrl.GetItemComponentDelegate),
				new string[] {"RUNTIME"}, allowedTypes,
				false, false, _cfgConfig);
			if (frmInstall.ShowDialog() == DialogResult.OK)
			{
				bool proceed = true;
				IAdxComponent comp = (IAdxComponent) frmInstall.SelectedObject;
				// A TEST runtime must resolve to the same full host name as the main runtime,
				// otherwise it is refused.
				if (comp.Type == "TEST")
				{
					// check the test env is on the same host
					var testHost = Server.GetFullHostName(comp.ServerName, _cfgConfig);
					var mainHost = Server.GetFullHostName(_adxSolution.ComponentRuntimeMain.ServerName,
						_cfgConfig);
					if (testHost != mainHost)
					{
						System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("errDistantTest"),
							_txtHelper.GetText("titVerifAdxParams"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						proceed = false;
					}
				}

				// verify the MAIN topology
				if (proceed && Server.GetFullHostName(comp.ServerName, _cfgConfig) ==
					Server.GetFullHostName(_adxSolution.ComponentRuntimeMain.ServerName, _cfgConfig))
				{
					if (System.Windows.Forms.MessageBox.Show(
							"Warning: the additional Runtime '" + comp.Name +
							"' is running on the same host than the current MAIN Runtime '" +
							_adxSolution.Name + "' : " +
							Server.GetFullHostName(comp.ServerName, _cfgConfig) + ". " + Config.LocalPlatformBr +
							" Do you confim ? ", "", System.Windows.Forms.MessageBoxButtons.YesNo,
							System.Windows.Forms.MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.Yes)
					{
						proceed = false;
					}
				}

				if (proceed)
				{
					// The component is added to the solution in memory before saving;
					// RefreshSolution then rebuilds the view.
					_adxSolution.Components.Add(comp);
					this._traceHelper.Debug(
						"Saving solution with new component " + comp.Name + "." + comp.Type + "." + comp.Version);
					_solutionCtrl.SaveSolution(this._adxSolution, comp.Name, true, _cfgConfig);
					RefreshSolution();
				}
			}
		}

		/// <summary>
		/// Configuration needs an activated runtime, since the configurator receives the
		/// editor-merged component from GetUpdatedRuntimeComponent.
		/// </summary>
		protected virtual void ConfigRuntime_Click(object sender, EventArgs e)
		{
			if (!panelMainRuntime.Visible)
			{
				return;
			}
			
			int action = 0;
			_solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, this._txtHelper.GetText("lblPleaseWait"));
			// This local shadows the editor field of the same name and holds the grid component.
			var compRuntime = this.GetSelectedRuntimeGrid();
			if (compRuntime == null)
			{
				_solutionScopePane.Console.FastDialog.CloseAlert();
				return;
			}
			// Only an ACTIVE runtime with connected users opens the users window. Its result
			// decides the next step: 0 or 2 carry on (2 adds a warning and uses the warning icon),
			// and any other value ends the method silently.
			if (compRuntime.Status == CAdxComponentStatus.ACTIVE)
			{
				if (_solutionCtrl.IsUserConnected(compRuntime, _adxSolution))
				{
					_solutionScopePane.Console.FastDialog.CloseAlert();
					action = _solutionCtrl.ShowUsers(compRuntime, this._adxSolution, true);
				}
			}
			string strConfirmMsg = this._txtHelper.GetText("msgConfirmConfig") + Config.LocalPlatformBr + " " + compRuntime.Name + " (" + compRuntime.Type + " - " + compRuntime.ServerName + ")";
			if (action == 2)
			{
				strConfirmMsg += Config.LocalPlatformBr + this._txtHelper.GetText("msgWarningUsersStillConnected", compRuntime.Name, compRuntime.ServerName);
			}
			_solutionScopePane.Console.FastDialog.CloseAlert();
			if (action == 0 || action == 2)
			{
				if (System.Windows.Forms.MessageBox.Show(strConfirmMsg, this._txtHelper.GetText("titConfirmAsk"), System.Windows.Forms.MessageBoxButtons.YesNo, action == 2?System.Windows.Forms.MessageBoxIcon.Warning:System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
				{
					_solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, this._txtHelper.GetText("titVerifAdxParams")); 
					if (this.VerifRuntimeParams())
					{
						try
						{
							BeldeLix.Console.AdxComponents.IAdxComponent runtimeComp = this.GetUpdatedRuntimeComponent();
							BeldeLix.Console.AdxComponents.IAdxComponent compApplicationXml = this._adxSolution.ComponentApplication;
							string svrRuntimeName = compRuntime.Name;
							string svrRuntimeServername = compRuntime.ServerName;
							// The configurator gets one action named from the runtime type, for
							// example "/FULL" for a FULL runtime.
							string [] configAction = new string[] {"/" + compRuntime.Type};
							AdxFrmProgress frmProgress = new AdxFrmProgress(new RuntimeConfigurator(_adxSolution, runtimeComp.ToXml(), compApplicationXml.ToXml(), configAction, this._solutionCtrl, _cfgConfig), _cfgConfig);
							frmProgress.FormTitle = this._txtHelper.GetText("msgConfigOf") + " " + svrRuntimeName + " " + this._txtHelper.GetText("motOn") + " " + svrRuntimeServername;
							frmProgress.ShowDialog();
							_solutionScopePane.Console.FastDialog.CloseAlert();
							
							// The progress trace is copied into this panel's trace only when it
							// differs from the global trace.
							if (this._traceHelper != Config.GLOBALTRACE)
							{
								this._traceHelper.Info("------------------------------------------------------------------" + Config.LocalPlatformBr + frmProgress.StrTrace);
							}
						}
						catch (Exception ex)
						{
							MessageBox.Show(this._txtHelper.GetText("errProgressEchec") + Config.LocalPlatformBr + ex.Message, this._txtHelper.GetText("titProgress"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							this._traceHelper.Error(this._txtHelper.GetText("titAdxConfiguration") + Config.LocalPlatformBr + this._txtHelper.GetText("errProgressEchec") + "\r\n" + ex.Message);
						}	
						// Runs after a verified configuration whether it succeeded or threw; a
						// failed verification skips the refresh.
						this.RefreshSolution();
					}
				}
			}
		}

		/// <summary>
		/// Unconfigures the selected runtime. MAIN runtimes have their own rules. IDLE runtimes are
		/// only removed from the solution, and others are dropped on their server after user and
		/// TEST checks.
		/// </summary>
		protected void DeleteRuntime_Click(object sender, EventArgs e)
		{
			if (!panelMainRuntime.Visible  || xmlComp == null)
			{
				return;
			}
			var compRuntime = this.GetSelectedRuntimeGrid();

			if (MessageBox.Show(this._txtHelper.GetText("msgConfirmUnConfig"), this._txtHelper.GetText("titConfirmAsk"), 
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				if (compRuntime.Type == "MAIN")
				{
					var listMainRuntimes = this._adxSolution.ComponentRuntimeMains;
					// Blocks removal of the last MAIN when it sits on the solution's server. With
					// a null list the lifted comparison is false, so nothing is blocked and the
					// later branch removes it.
					if (listMainRuntimes?.Count <= 1 && compRuntime.ServerName.Equals(this._adxSolution.Server, StringComparison.CurrentCultureIgnoreCase))
					{
						MessageBox.Show(this._txtHelper.GetText("errDeconfMainOnly"), this._txtHelper.GetText("titDeconfAbort"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					if (MessageBox.Show("Confirm the deletion of this MAIN " + compRuntime.Name + ", server " + compRuntime.ServerName + " ? ", 
						this._txtHelper.GetText("titDeconfAbort"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					{ 
						return;
					}
					// With several MAIN runtimes this one is dropped on its server; otherwise it
					// is only removed from the solution. In both cases the method returns without
					// the checks below.
					if (listMainRuntimes?.Count > 1)
					{
						this.DropRuntime(compRuntime, true);
					}
					else 
					{
						this.RemoveRuntime(compRuntime);
					}
					return;
				}
				// An IDLE runtime is only taken out of the solution and saved; nothing runs on its
				// server.
				if (compRuntime.Status == CAdxComponentStatus.IDLE)
				{
					this.RemoveRuntime(compRuntime);
				}
				else
				{
					int action = 0;
					if (_solutionCtrl.IsUserConnected(compRuntime, this._adxSolution))
					{
						action = _solutionCtrl.ShowUsers(compRuntime, this._adxSolution, true);
					}
					if (action == 0 || action == 2)
					{ 
						bool allStop = true;
						// Before dropping a TEST runtime, every FULL row whose column 2 (the port
						// column) equals the selected row's is inspected. A state other than the
						// stopped text blocks the drop, and each blocking row shows its own
						// message.
						if (compRuntime.Type == "TEST")
						{
							string svrRuntimeServername = lvRuntimes.SelectedItems[0].SubItems[2].Text;
							foreach (ListViewItem lvItem in lvRuntimes.Items)
							{
								string svrRuntimeServernameL = lvItem.SubItems[2].Text;
								if (lvItem.SubItems[5].Text == "FULL" && svrRuntimeServernameL == svrRuntimeServername)
								{
									if (lvItem.SubItems[4].Text == this._txtHelper.GetText("lblStateStart"))
									{
										allStop = false;
										MessageBox.Show(this._txtHelper.GetText("msgDeconfRuntimeTest"), 
											this._txtHelper.GetText("titDeconfAbort"), MessageBoxButtons.OK, 
											MessageBoxIcon.Stop);
									}
									else if (lvItem.SubItems[4].Text != this._txtHelper.GetText("lblStateStop"))
									{
										allStop = false;
										MessageBox.Show(this._txtHelper.GetText("msgDeconfRuntimeTest"), 
											this._txtHelper.GetText("titDeconfAbort"), MessageBoxButtons.OK, 
											MessageBoxIcon.Stop);
									}
								}
							}
						}
						// With allStop false DropRuntime shows no question and does nothing, so a
						// blocked TEST drop ends here.
						this.DropRuntime(compRuntime, allStop);
					}
				}
			}
		}

		/// <summary>
		/// Runs the configurator with the type and "/drop" actions, for example "/TEST" and
		/// "/drop". It proceeds only when bAllRuntimesStop is true and the user picks Yes; No and
		/// Cancel both end it.
		/// </summary>
		private void DropRuntime(IAdxComponent compRuntime, bool bAllRuntimesStop)
		{
			// Merges grid and editor values, so the runtime must have been activated first.
			BeldeLix.Console.AdxComponents.IAdxComponent runtimeComp = this.GetUpdatedRuntimeComponent();
			BeldeLix.Console.AdxComponents.IAdxComponent compApplicationXml = this._adxSolution.ComponentApplication;
			string svrRuntimeName = compRuntime.Name;
			string svrRuntimeServername = compRuntime.ServerName;

			if (bAllRuntimesStop && System.Windows.Forms.MessageBox.Show(this._txtHelper.GetText("msgAskDeconfRuntime"), this._txtHelper.GetText("btnDeconf"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					string [] configAction = new string[] {"/" + compRuntime.Type, "/drop"};
					AdxFrmProgress frmProgress = new AdxFrmProgress(new RuntimeConfigurator(_adxSolution, runtimeComp.ToXml(), compApplicationXml.ToXml(), configAction, this._solutionCtrl, _cfgConfig), _cfgConfig);
					frmProgress.FormTitle = this._txtHelper.GetText("lblDeconfOf") + " " + svrRuntimeName + " " + this._txtHelper.GetText("motOn") + " " + svrRuntimeServername;
					frmProgress.ShowDialog();
					
					if (this._traceHelper != Config.GLOBALTRACE)
					{
						this._traceHelper.Info("------------------------------------------------------------------" + Config.LocalPlatformBr + frmProgress.StrTrace);
					}
				}
				catch (Exception ex)
				{
					this._traceHelper.Error(this._txtHelper.GetText("titAdxConfiguration") + Config.LocalPlatformBr + this._txtHelper.GetText("errProgressEchec") + Config.LocalPlatformBr + ex.Message);
					MessageBox.Show(this._txtHelper.GetText("errProgressEchec") + Config.LocalPlatformBr + ex.Message, this._txtHelper.GetText("titProgress"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}	

				// Refreshes after an attempt whether it succeeded or threw.
				RefreshSolution();
			}
		}

		/// <summary>
		/// Removes the component from the solution, saves, and reloads the list through the refresh
		/// handler.
		/// </summary>
		private void RemoveRuntime(BeldeLix.Console.AdxComponents.IAdxComponent compRuntime)
		{
			this._adxSolution.Components.Remove(compRuntime);
			this._solutionCtrl.SaveSolution(this._adxSolution, compRuntime.Name, true, _cfgConfig);
			Refresh_ButtonClick(null, null);
		}
		
		protected void AdxSandBox_Click(object sender, EventArgs e)
		{
			if (!panelMainRuntime.Visible || xmlComp == null)
			{
				return;
			}
			
			var compRuntime = this.GetSelectedRuntimeGrid();
			string codeIdeCompile = "cpp";
			// The platform parameter picks the separator; any value other than the Unix constant
			// gives a backslash path.
			string pathSeparator = compRuntime.GetStringValue("component.runtime.platform") == ConfigCST.CST_UNIX ? "/" : "\\";
			string path = compRuntime.Path + pathSeparator + "cfg" + pathSeparator + "configRuntime.json";

			IServer srvAdx = ServerProvider.GetServer(compRuntime.ServerName, _cfgConfig);
			if (!this._solutionCtrl.LoadServer(srvAdx, _cfgConfig))
			{
				return;
			}

			// Replaces the console's module panel with an editor for the runtime's
			// configRuntime.json under cfg.
			_solutionScopePane.Console.SetModulePanel(new FileEditorPanel(this._modSolution, path, codeIdeCompile,
				srvAdx, _cfgConfig));
		}

		/// <summary>
		/// Resolves the runtime to act on: the first selected row, or the single row when there is
		/// exactly one and nothing is selected. For example, with no selection and three rows, it
		/// returns null.
		/// </summary>
		private IAdxComponent GetSelectedRuntimeGrid()
		{
			IAdxComponent compComponent = null;
			if (lvRuntimes.SelectedItems.Count == 0 && lvRuntimes.Items.Count == 1)
			{
				compComponent = (IAdxComponent) lvRuntimes.Items[0].Tag;
			}
			else if (lvRuntimes.SelectedItems.Count > 0)
			{
				compComponent = (IAdxComponent) lvRuntimes.SelectedItems[0].Tag;
			}
			return compComponent;
		}

		/// <summary>
		/// Edits the adxvolumes file under the main runtime's path through a file-service client on
		/// the application server. It does not use the selected row.
		/// </summary>
		protected void AdxVolume_Click(object sender, EventArgs e)
		{
			IServer srvAdx = ServerProvider.GetServer(_adxSolution.ComponentApplication.ServerName, _cfgConfig);
			if (!this._solutionCtrl.LoadServer(srvAdx, _cfgConfig))
			{
				_solutionScopePane.Console.SetStatusText(this._txtHelper.GetText("errCanConnect"));
				return;
			}
			using (ISadFsq adxFSrv = ClientBuilder.NewSadfsq(srvAdx, _cfgConfig))
			{
				var strMsgError = adxFSrv.Connect();
				if (strMsgError != AdxServer.CST_RESPONSE_OK)
				{
					_solutionScopePane.Console.SetStatusText(this._txtHelper.GetText("errCanConnect"));
					System.Windows.Forms.MessageBox.Show(this._txtHelper.GetText("errCanConnect") + Config.LocalPlatformBr + strMsgError, this._txtHelper.GetText("titDlgAdxvolumes"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}
				string filePathReading = this._adxSolution.ComponentRuntimeMain.Path;
				filePathReading += adxFSrv.PfSeparator + "adxvolumes";
				strMsgError = adxFSrv.ReadFile(filePathReading, out var strOut);
				if (strMsgError != AdxServer.CST_RESPONSE_OK)
				{
					_solutionScopePane.Console.SetStatusText(this._txtHelper.GetText("errLoadAdxVolume"));
					MessageBox.Show(this._txtHelper.GetText("errLoadAdxVolume") + Config.LocalPlatformBr + strMsgError, this._txtHelper.GetText("titDlgAdxvolumes"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				Frm_AdxVol frmAdxVol = new Frm_AdxVol(this._adxSolution, this._solutionCtrl, _cfgConfig);
				// Line endings are normalised to CRLF for the edit box. For example, "a\rb\r\nc"
				// becomes "a\nb\nc" and then "a\r\nb\r\nc".
				frmAdxVol.AdxVolumeText = strOut.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");
				if (frmAdxVol.ShowDialog() == DialogResult.OK)
				{
					// Only CRLF pairs are turned back into LF before the file is written to the
					// server.
					strOut = frmAdxVol.AdxVolumeText.Replace("\r\n", "\n");
					strMsgError = adxFSrv.PutFile(filePathReading, strOut);
					if (strMsgError != AdxServer.CST_RESPONSE_OK)
					{
						_solutionScopePane.Console.SetStatusText(this._txtHelper.GetText("errPutAdxVolume"));
						MessageBox.Show(this._txtHelper.GetText("errPutAdxVolume") + Config.LocalPlatformBr + strMsgError, this._txtHelper.GetText("titDlgAdxvolumes"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		/// <summary>
		/// Passes the selected runtime, possibly null, to the base helper that handles batch-file
		/// commands.
		/// </summary>
		private void AdxCopyForBatchRuntime_Click(object sender, EventArgs e)
		{
			var compRuntime = this.GetSelectedRuntimeGrid();
			ManageRuntimeBatchFiles(compRuntime);
		}

		/// <summary>
		/// Opens a directory viewer on the runtime's ebin folder, choosing the separator by
		/// platform.
		/// </summary>
		protected void MnuEditTmpDir_Click(object sender, EventArgs e)
		{
			if (!panelMainRuntime.Visible || xmlComp == null)
			{
				return;
			}
			var compRuntime = this.GetSelectedRuntimeGrid();
			string startUpDir = compRuntime.Path;
			if (compRuntime.GetStringValue("component.runtime.platform") == ConfigCST.CST_UNIX)
			{
				startUpDir += "/ebin";
			}
			else
			{
				startUpDir += "\\ebin";
			}

			IServer srvAdx = ServerProvider.GetServer(compRuntime.ServerName, _cfgConfig);
			if (!this._solutionCtrl.LoadServer(srvAdx, _cfgConfig))
			{
				return;
			}

			_solutionScopePane.Console.SetModulePanel(new DirectoryFileViewer(this._modSolution, startUpDir, srvAdx, _cfgConfig));
		}

		/// <summary>
		/// Opens the runtime's environment script in the editor: .profile in sh mode on Unix, and
		/// bin\env.bat in bat mode otherwise.
		/// </summary>
		protected void MnuEditEnv_Click(object sender, EventArgs e)
		{
			if (!panelMainRuntime.Visible || this.xmlComp == null)
			{
				return;
			}
			var compRuntime = this.GetSelectedRuntimeGrid();
			string path = compRuntime.Path;
			string codeIdeCompile;
			if (compRuntime.GetStringValue("component.runtime.platform") == ConfigCST.CST_UNIX)
			{
				path += "/.profile";
				codeIdeCompile = "sh";
			}
			else
			{
				path += "\\bin\\env.bat";
				codeIdeCompile = "bat";
			}
            
			IServer srvAdx = ServerProvider.GetServer(compRuntime.ServerName, _cfgConfig);
			if (!this._solutionCtrl.LoadServer(srvAdx, this._cfgConfig))
			{
				return;
			}

			_solutionScopePane.Console.SetModulePanel(new FileEditorPanel(this._modSolution, path, codeIdeCompile, srvAdx, this._cfgConfig));
		}

		/// <summary>
		/// Opens the local adcrap script for the runtime. If it is missing, the user can create it
		/// from the standard script by running a copy command on the server, or open the empty path
		/// directly.
		/// </summary>
		protected void MnuEditAdCrap_Click(object sender, EventArgs e)
		{
			if (!panelMainRuntime.Visible || xmlComp == null)
			{
				return;
			}

			var solHelper = new SolutionHelper(this._adxSolution, this._selectedCompRuntime?.ToXml(), _cfgConfig);
			IAdxComponent compRuntime = this.GetSelectedRuntimeGrid();
			string path = compRuntime.Path;
			string codeIdeCompile;
			if (compRuntime.GetStringValue("component.runtime.platform") == ConfigCST.CST_UNIX)
			{
				path += "/ebin/adcrap.local";
				codeIdeCompile = "sh";
			}
			else
			{
				// On Windows the file depends on the database type; "AZUREPOOL" and "SQLSERVER"
				// share the same file. An unknown type is traced, and path then stays at the
				// runtime root.
				switch (this._adxSolution.ComponentDatabase.Type?.ToUpper())
				{
					case "ORACLE":
						path += "\\ebin\\adcrapora_local.bat";
						break;
					case "AZUREPOOL":
					case "SQLSERVER":
						path += "\\ebin\\adcrapss7_local.bat";
						break;
					default:
						this._traceHelper.Error("Unknown database type : " + this._adxSolution.ComponentDatabase.Type + ". (LibAdm.MnuEditAdCrap_Click)");
						break;
				}

				codeIdeCompile = "bat";
			}

			IServer srvAdx = ServerProvider.GetServer(compRuntime.ServerName, this._cfgConfig);
			if (!this._solutionCtrl.LoadServer(srvAdx, _cfgConfig))
			{
				return;
			}

			_solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, this._txtHelper.GetText("msgLoadFile"));
			using (ISadFsq adxFSrv = ClientBuilder.NewSadfsq(srvAdx, _cfgConfig))
			{
				var strMsgError = adxFSrv.Connect();
				if (strMsgError != AdxServer.CST_RESPONSE_OK)
				{
					_solutionScopePane.Console.FastDialog.CloseAlert();
					System.Windows.Forms.MessageBox.Show(this._txtHelper.GetText("errCanConnect") + "\r\n" + strMsgError, this._txtHelper.GetText("msgLoadFile"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}
				strMsgError = adxFSrv.IsFileExist(path);
				if (strMsgError != AdxServer.CST_RESPONSE_OK)
				{
					_solutionScopePane.Console.FastDialog.CloseAlert();
					// File not found, copy adcrap.std to adcrap.local
					System.Windows.Forms.DialogResult txt = System.Windows.Forms.MessageBox.Show(this._txtHelper.GetText("askCreateAdCrap"), this._txtHelper.GetText("msgLoadFile"), System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);
					// Cancel stops, No opens the editor on the missing file, and Yes copies the
					// standard script first.
					if (txt == System.Windows.Forms.DialogResult.Cancel)
					{
						return;
					}
					if (txt == System.Windows.Forms.DialogResult.No)
					{
						_solutionScopePane.Console.SetModulePanel(new FileEditorPanel(this._modSolution, path, codeIdeCompile, srvAdx, this._cfgConfig));
					}
					else if (txt == System.Windows.Forms.DialogResult.Yes)
					{
						string command = string.Empty;
						_solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Info, this._txtHelper.GetText("msgLoadFile"));
						if (compRuntime.GetStringValue("component.runtime.platform") == ConfigCST.CST_UNIX)
						{
							command = "cp " + compRuntime.Path + "/ebin/adcrap.std " + path;
						}
						else 
						{
							switch (this._adxSolution.ComponentDatabase.Type?.ToUpper())
							{
								case "ORACLE":
									command = "copy " + compRuntime.Path + "\\ebin\\adcrapora_std.bat " + path;
									break;
								case "AZUREPOOL":
								case "SQLSERVER":
									var serverVersion = solHelper.GetDataBaseServerVersion();
									// SQL Server majors 10 to 16 are accepted, and any other major
									// stops with a configuration error.
									switch (serverVersion.Major)
									{
										case 10:
										case 11:
										case 12:
										case 13:
										case 14:
										case 15:
										case 16:
											// When login and password variables exist, the generic
											// standard script is copied. Otherwise a
											// version-specific one is preferred, for example
											// adcrapss7_std15.bat for major 15, with a fallback to
											// the generic script if that file is missing.
											if (solHelper.HasLoginPasswordVariables())
											{
												command = "copy " + compRuntime.Path + "\\ebin\\adcrapss7_std.bat " + path;
											}
											else
											{
												var pathToAdCrapWithVersion = $"{compRuntime.Path}\\ebin\\adcrapss7_std{serverVersion.Major}.bat";
												command = "copy " + pathToAdCrapWithVersion + " " + path;
												strMsgError = adxFSrv.IsFileExist(pathToAdCrapWithVersion);
												if (strMsgError != AdxServer.CST_RESPONSE_OK)
												{
													command = "copy " + compRuntime.Path + "\\ebin\\adcrapss7_std.bat " + path;
                                                }
											}
											break;
										default:
											_solutionScopePane.Console.FastDialog.CloseAlert();
											System.Windows.Forms.MessageBox.Show(this._txtHelper.GetText("errDBMustConfigure"), this._txtHelper.GetText("msgLoadFile"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
											return;
									}

									break;
								default:
									this._traceHelper.Error("Unknown database type : " + this._adxSolution.ComponentDatabase.Type + ". (LibAdm.MnuEditAdCrap_Click)");
									break;
							}
						}
						// Any error code or any text on standard error counts as a failure, and
						// the editor is not opened.
						strMsgError = adxFSrv.RunCmd(command, out var strOut, out var strErr);
						if (strMsgError != AdxServer.CST_RESPONSE_OK || strErr != "")
						{
							_solutionScopePane.Console.FastDialog.CloseAlert();
							System.Windows.Forms.MessageBox.Show(this._txtHelper.GetText("errLoadFile") + "\r\n" + strMsgError + "\r\n" + strErr, this._txtHelper.GetText("msgLoadFile"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
							return;
						}
						_solutionScopePane.Console.SetModulePanel(new FileEditorPanel(this._modSolution, path, codeIdeCompile, srvAdx, this._cfgConfig));
					}
				}
				else 
                {
					_solutionScopePane.Console.SetModulePanel(new FileEditorPanel(this._modSolution, path, codeIdeCompile, srvAdx, this._cfgConfig));
				}
			}
		}

		/// <summary>
		/// Opens the installation help topic when the help resource loads; nothing happens if it is
		/// null.
		/// </summary>
		public void HelpSolution(object sender, EventArgs e)
		{
			HelpObject chm = (HelpObject) ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig);
			if (chm != null)
				chm.ShowHelpTopic(new Button (), "CONSOLE/PROC.htm");
		}
		
		/// <summary>
		/// Verifies the editor-merged runtime's parameters against its server, using the port from
		/// those values. It returns false when the server cannot be loaded or verification reports
		/// anything but OK.
		/// </summary>
		protected bool VerifRuntimeParams()
		{
			BeldeLix.Console.AdxComponents.IAdxComponent compRuntime = this.GetUpdatedRuntimeComponent();
			IServer srvAdx = ServerProvider.GetServer(compRuntime.ServerName, this._cfgConfig);
			if (!this._solutionCtrl.LoadServer(srvAdx, this._cfgConfig))
			{
				return false;
			}
			string adxPort = compRuntime.GetStringValue("runtime.adxd.adxport");
			string strVerif = this._solutionCtrl.VerifRuntime(this._adxSolution, adxPort, compRuntime, srvAdx);
			if (strVerif != AdxServer.CST_RESPONSE_OK)
			{
				_solutionScopePane.Console.FastDialog.CloseAlert();
				MessageBox.Show(strVerif, this._txtHelper.GetText("titVerifAdxParams"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds a new RUNTIME component from the grid component's XML and overlays every
		/// parameter from the editor. The solution's own object stays unchanged. It returns null
		/// without a resolvable row or an activated editor.
		/// </summary>
		protected virtual AdxComponents.IAdxComponent GetUpdatedRuntimeComponent()
		{
            var svrRuntimeGrid = this.GetSelectedRuntimeGrid();
            if (svrRuntimeGrid == null || compRuntime == null)
			{
				return null;
			}
			
			IAdxComponent xmldoccomp = (IAdxComponent) CAdxComponentFactory.GetAdxComponentFromType("RUNTIME", true, _cfgConfig);
			xmldoccomp.FromXml(svrRuntimeGrid.ToXml());
			foreach (string idparam in compRuntime.GetParamsName())
			{
				xmldoccomp.SetOrAdd(idparam, compRuntime.GetValue(idparam));
			}
			return xmldoccomp;
		}
		
		/// <summary>
		/// Copies name, server, path, status and type separated by two spaces, then the version
		/// after a single space.
		/// </summary>
		private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var compRuntime = this.GetSelectedRuntimeGrid();
			if (compRuntime == null)
			{
				return;
			}
			Clipboard.SetDataObject(compRuntime.Name + "  " + compRuntime.ServerName + "  " + compRuntime.Path + "  " + compRuntime.Status + "  " + compRuntime.Type + " " + compRuntime.Version);
		}

		/// <summary>
		/// Computes one row's state and version off the UI thread and writes them back through the
		/// list view's Invoke. Exceptions from Invoke are caught and ignored.
		/// </summary>
		public class ItemUpdater
		{
			private readonly Config _cfgConfig;
			private readonly SolutionCtrl _solutionCtrl;
			private readonly SolutionScopePane _solutionScopePane;
			private readonly IText _txtHelper;
			private string _txtEtat = "";
			private string _txtVersion = "";

			public ItemUpdater(ListViewItem plvItem, SolutionCtrl psolutionCtrl, SolutionScopePane psolutionScopePane,
				Config pConfig)
			{
				this.LvItem = plvItem;
				this._cfgConfig = pConfig;
				this._solutionCtrl = psolutionCtrl;
				this._solutionScopePane = psolutionScopePane;
				this._txtHelper = ResourceHelper.GetText(_cfgConfig);
				// The constructor runs on the calling thread and resets the state and version
				// columns to the wait text before Update starts.
				plvItem.SubItems[4].Text = this._txtHelper.GetText("lblPleaseWait");
				plvItem.SubItems[7].Text = this._txtHelper.GetText("lblPleaseWait");
			}

			public ListViewItem LvItem { get; set; }

			public void Update()
			{
				// Server and port are read from the row's columns 1 and 2 on the background thread
				// when Update begins.
				string svrName = this.LvItem.SubItems[1].Text;
				string svrPort = this.LvItem.SubItems[2].Text;
				IServer srvAdx = ServerProvider.GetServer(svrName, _cfgConfig);
				if (!this._solutionCtrl.LoadServer(srvAdx, _cfgConfig))
				{
					this._txtEtat = ResourceHelper.GetText(_cfgConfig).GetText("lblStateUnknow");
					this._txtVersion = "???";
				}
				else if (((IAdxComponent) this.LvItem.Tag).Status != CAdxComponentStatus.IDLE)
				{
					// With no port there is nothing to probe. The unknown state computed here is
					// shown in columns 4 and 7 before the method returns.
					if (string.IsNullOrEmpty(svrPort))
					{
						this._txtEtat = ResourceHelper.GetText(_cfgConfig).GetText("lblStateUnknow");
						this._txtVersion = "???";
						try
						{
							LvItem.ListView.Invoke(new myMethodDelegate(UpdateTexts));
						}
						catch (Exception )
						{}
                        return;
					}
					srvAdx.SetPort(svrPort);
					using (var ws = ClientBuilder.NewAdxdWhat(srvAdx.GetHostName(), srvAdx.GetPort(), srvAdx.GetUser(), srvAdx.GetPwd(), _cfgConfig))
					{
						var svcResponse = ws.AskWhat(CommCST.CST_ADXDIR);
						// Error replies are mapped to states. A cannot-launch reply still counts
						// as started because the listener answered, cannot-open replies count as
						// stopped, and any other error shows the unknown-error text.
						if (svcResponse.StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX))
						{
							switch (svcResponse)
							{
								case "ERR_CANT_LAUNCH":
									this._txtEtat = ResourceHelper.GetText(_cfgConfig).GetText("lblStateStart");
									break;
								case "ERR_CANT_OPEN_SERVER":
								case "ERR_CANT_OPEN":
									this._txtEtat = ResourceHelper.GetText(_cfgConfig).GetText("lblStateStop");
									break;
								default:
									this._txtEtat = ResourceHelper.GetText(_cfgConfig).GetText("errUnknow");
									break;
							}
						}
						else
						{
							this._txtEtat = ResourceHelper.GetText(_cfgConfig).GetText("lblStateStart");
						}
						// The version is asked for whatever the probe said, and "???" is shown
						// when it cannot be obtained.
						if (this._solutionCtrl.GetRuntimeVersion((IAdxComponent) this.LvItem.Tag, out var txtVersion, true, _cfgConfig))
						{
							this._txtVersion = txtVersion;
						}
						else
						{
							this._txtVersion = "???";
						}
					}
				}
				else
				{
					this._txtEtat = ResourceHelper.GetText(_cfgConfig).GetText("lblIdle");
					if (this._solutionCtrl.GetRuntimeVersion((IAdxComponent) this.LvItem.Tag, out var txtVersion, true, _cfgConfig))
					{
						this._txtVersion = txtVersion;
					}
					else
					{
						this._txtVersion = "???";
					}
				}

				try
				{
					// UpdateTexts must run on the list view's thread; Invoke blocks this
					// background thread until it has run.
					LvItem.ListView.Invoke(new myMethodDelegate(UpdateTexts));
				}
				catch (Exception )
				{}
			}

			public delegate void myMethodDelegate();

			public void UpdateTexts()
			{
				LvItem.SubItems[4].Text = _txtEtat;
				LvItem.SubItems[7].Text = _txtVersion;
			}
		}
	}
}
