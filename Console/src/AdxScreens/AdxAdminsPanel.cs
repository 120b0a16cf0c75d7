/*
 * Shows the configured administration-server accounts in a list, lets the user edit, clear,
 * import, export and save them, and checks each server's state in the background. Launch refills
 * the list from ServerProvider's cache and queues one unstarted ItemUpdater thread per row. The
 * AllThreadsLauncher thread, started by the constructor, dequeues those threads and starts them,
 * pausing while the shared NbThreads counter is above CST_MAX_THREADS. Each ItemUpdater queries
 * its server off the UI thread, hands its result back through ListView.Invoke and decrements the
 * counter. Row edits only change the list and set _hasModif; they reach ServerProvider only
 * through SaveAdxAdminsAccounts, and cancelling or releasing asks before they are discarded.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.CommonControls;

namespace BeldeLix.Console.AdxScreens
{
	/// <summary>
	/// Implements IModuleResultPane: it returns itself as ResultPane and builds fresh menu and
	/// toolbar entries each time ActionMenu or ActionToolBar is read.
	/// </summary>
	public class AdxAdminsPanel : UserControl, IModuleResultPane
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Config _cfgConfig;
		private IConsole _Console;
	    /// <summary>
	    /// Set once a row has been deleted, cleared or edited and not yet saved.
	    /// SaveAdxAdminsAccounts and Load reset it. CancelChangesReload and Release ask for
	    /// confirmation only while it is set.
	    /// </summary>
	    private bool _hasModif = false;
		/// <summary>
		/// These are synchronized wrappers because the launcher thread reads the queue while
		/// UI-thread code enqueues into it and clears all three collections. _listThreads and
		/// _tblThreads get the same unstarted threads as the queue, with _tblThreads keyed by row.
		/// Only the queue is consumed, through the instance passed to AllThreadsLauncher.
		/// </summary>
		private ArrayList _listThreads = ArrayList.Synchronized(new ArrayList());
		private Hashtable _tblThreads = Hashtable.Synchronized(new Hashtable());
		private Queue _queuThreads = Queue.Synchronized(new Queue()); 
		
		private Panel panelTitre;
		private Panel panelBas;
		private ListView tblAdxAdmins;
		private bool _isReleased;

		/// <summary>
		/// Limit on counted status checks that AllThreadsLauncher tests before starting each queued
		/// thread.
		/// </summary>
		public const int CST_MAX_THREADS = 5;
		/// <summary>
		/// Shared count of running status checks. The launcher and CheckItem increment it,
		/// ItemUpdater.Update decrements it, and it is accessed from several threads through
		/// NbThreads.
		/// </summary>
		private Int32 _nbthreads = 0;
		/// <summary>
		/// Background polling thread that starts queued updater threads; Release aborts it.
		/// </summary>
		private Thread thLauncher;

	    /// <summary>
	    /// Constructeur.
	    /// </summary>
	    public AdxAdminsPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Builds the whole layout in code rather than in InitializeComponent, then starts the
		/// launcher thread. The list stays empty until Launch, Reload or an import fills it.
		/// </summary>
		public AdxAdminsPanel( IConsole pConsole, Config pConfig ): this()
	    {
	        _cfgConfig = pConfig;
	        _Console = pConsole;

	        IText textMsg = ResourceHelper.GetText( _cfgConfig );
	        panelTitre = new System.Windows.Forms.Panel();
	        panelTitre.Dock = System.Windows.Forms.DockStyle.Top;
	        panelTitre.Height = 64;
	        panelTitre.BorderStyle = System.Windows.Forms.BorderStyle.None;
	        panelTitre.BackColor = ConfigCST.ThemeBGColor;

	        panelBas = new System.Windows.Forms.Panel();
	        panelBas.Dock = System.Windows.Forms.DockStyle.Bottom;
	        panelBas.Height = 48;
	        panelBas.BorderStyle = System.Windows.Forms.BorderStyle.None;
	        panelBas.BackColor = ConfigCST.ThemeBGColor;

	        // The order in which icons are added sets the ImageIndex values used throughout: 0
	        // serverocc32 while a check is pending, 1 serverok32 on success, 2 serverko32 when the
	        // server cannot be opened, 3 serverwarn32 for missing credentials or other errors.
	        System.Windows.Forms.ImageList imgServers = new ImageList();
	        imgServers.ColorDepth = ColorDepth.Depth32Bit;
	        imgServers.ImageSize = new Size(16,16);
	        imgServers.Images.Add( (Icon)ResourceHelper.GetResource( ResourceTypes.ICON, "serverocc32.ico", _cfgConfig) );
	        imgServers.Images.Add( (Icon)ResourceHelper.GetResource( ResourceTypes.ICON, "serverok32.ico", _cfgConfig) );
	        imgServers.Images.Add( (Icon)ResourceHelper.GetResource( ResourceTypes.ICON, "serverko32.ico", _cfgConfig) );
	        imgServers.Images.Add( (Icon)ResourceHelper.GetResource( ResourceTypes.ICON, "serverwarn32.ico", _cfgConfig) );
			
	        tblAdxAdmins = new ListView();
	        tblAdxAdmins.View = View.Details;
	        tblAdxAdmins.GridLines = true;
	        tblAdxAdmins.MultiSelect = false;
	        tblAdxAdmins.FullRowSelect = true;
	        tblAdxAdmins.Scrollable = true;
	        tblAdxAdmins.Font = new Font(FontFamily.GenericSerif, 10);
	        tblAdxAdmins.AutoArrange = true;
	        // Sorts rows by their first-column text, on top of the name sort done in
	        // LoadAdxAdmins.
	        tblAdxAdmins.Sorting = SortOrder.Ascending;
	        // Every subitem index in the file follows this column order: 0 server, 1 port, 2 user,
	        // 3 password, 4 state, 5 path, 6 platform and, only under GDEBUG, 7 version.
	        tblAdxAdmins.Columns.Add( textMsg.GetText("hdrServer"), 150, HorizontalAlignment.Left);
			tblAdxAdmins.Columns.Add( textMsg.GetText("hdrPort"), 150, HorizontalAlignment.Left);
			tblAdxAdmins.Columns.Add( textMsg.GetText("hdrUser"), 150, HorizontalAlignment.Left);
			tblAdxAdmins.Columns.Add( textMsg.GetText("hdrPwd"), 150, HorizontalAlignment.Left);
	        tblAdxAdmins.Columns.Add( textMsg.GetText("hdrState"), 150, HorizontalAlignment.Left);
	        tblAdxAdmins.Columns.Add( textMsg.GetText("hdrPath"), 150, HorizontalAlignment.Left);
	        tblAdxAdmins.Columns.Add( textMsg.GetText("hdrPlatform"), 150, HorizontalAlignment.Left);
	        // LoadAdxAdmins always creates rows with eight subitems, but the version column only
	        // exists, and UpdateItem only writes it, when GDEBUG is set.
	        if (Config.GDEBUG)
	        {
				tblAdxAdmins.Columns.Add( textMsg.GetText("hdrVersion"), 150, HorizontalAlignment.Left);
	        }
	        tblAdxAdmins.Dock = DockStyle.Fill;
	        tblAdxAdmins.SmallImageList = imgServers;
	        // The handler attaches a context menu only while a row is selected.
	        tblAdxAdmins.SelectedIndexChanged += new EventHandler( TblAdxAdmins_SelectedIndexChanged );
	        tblAdxAdmins.Font = new Font(FontFamily.GenericSerif, 10);
		
	        // The Fill list is added before the docked panels. WinForms docks the last-added
	        // controls first, so the title and bottom panels claim their edges and the list takes
	        // the remaining space.
	        this.Controls.Add(tblAdxAdmins);
	        this.Controls.Add(panelBas);
	        this.Controls.Add(panelTitre);

	        PictureBox imgTitre = new System.Windows.Forms.PictureBox();
	        imgTitre.Size = new System.Drawing.Size(32, 32);
	        imgTitre.Location = new System.Drawing.Point(16, 16);
	        imgTitre.Image = ((Icon)ResourceHelper.GetResource( ResourceTypes.ICON, "adxadmin32.ico", _cfgConfig) ).ToBitmap();

	        Label lblTitre = new System.Windows.Forms.Label();
	        lblTitre.FlatStyle = System.Windows.Forms.FlatStyle.System;
	        lblTitre.Location = new System.Drawing.Point(60, 20);
	        lblTitre.Width = 350;
	        lblTitre.Text = textMsg.GetText("titAdxAdmin");
	        lblTitre.ForeColor = System.Drawing.Color.White;
	        lblTitre.Font = new System.Drawing.Font("Tahoma", 14.25F);

	        panelTitre.Controls.Add(imgTitre);
	        panelTitre.Controls.Add(lblTitre);

	        this.Dock = DockStyle.Fill;

			// lancement du thread de lancement des threads d'interrogation
	        AllThreadsLauncher avLauncher = new AllThreadsLauncher(this, _queuThreads, _cfgConfig );
	        // The launcher lives as long as the pane and polls _queuThreads. IsBackground keeps it
	        // from holding the process open.
	        thLauncher = new Thread(new ThreadStart(avLauncher.Launch));
	        thLauncher.IsBackground = true;
	        thLauncher.Start();
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region Propriétés
		/// <summary>
		/// The setter clamps at zero. If DellAllitems or Launch reset the count while checks were
		/// still running, each late decrement then turns 0 into 0 rather than -1.
		/// </summary>
		public Int32 NbThreads
		{
			set { _nbthreads = value; if(_nbthreads<0)_nbthreads=0; }
			get { return _nbthreads; }
		}
		#endregion
		
		#region Evènements de la liste
		/// <summary>
		/// With nothing selected there is no context menu, so a right-click shows nothing. A new
		/// menu is built on every selection change.
		/// </summary>
		private void TblAdxAdmins_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( tblAdxAdmins.SelectedItems.Count > 0 )
			{
				tblAdxAdmins.ContextMenu = GetMenuContext();
			}
			else
			{
				tblAdxAdmins.ContextMenu = null;
			}
		}
		#endregion
		
		#region Evènements de menu contextuel
		/// <summary>
		/// Every entry acts on the first selected row; MultiSelect is off, so that is the only
		/// selected row.
		/// </summary>
		public ContextMenu GetMenuContext()
		{
			IText textMsg = ResourceHelper.GetText( _cfgConfig );
			RichMenuItem mnuEditSelected = new RichMenuItem( textMsg.GetText("mnuEditSelected"), new EventHandler(ClickMnuEditSelected));
			RichMenuItem mnuSep2 =new RichMenuItem( "-" );
			RichMenuItem mnuDelSelected =new RichMenuItem( textMsg.GetText("mnuDelSeleted"), new EventHandler(ClickMnuDelSeleted) );
			RichMenuItem mnuDelSelectedUser =new RichMenuItem( textMsg.GetText("mnuDelSeletedUser"), new EventHandler(ClickMnuDelSeletedUser) );
			RichMenuItem mnuDelSelectedPassword =new RichMenuItem( textMsg.GetText("mnuDelSelectedPassword"), new EventHandler(ClickMnuDelSelectedPassword) );
			RichMenuItem mnuSep3 =new RichMenuItem( "-" );
			RichMenuItem mnuRefreshSelected = new RichMenuItem(textMsg.GetText("mnuActualiser"), new EventHandler(ClickMnuRefreshSelected));
			RichMenuItem mnuCancelSelected = new RichMenuItem(textMsg.GetText("mnuCancelSelected"), new EventHandler(ClickMnuCancelSelected));
			return new System.Windows.Forms.ContextMenu(new System.Windows.Forms.MenuItem[]{mnuEditSelected, mnuSep2, mnuDelSelected, mnuDelSelectedUser, mnuDelSelectedPassword, mnuSep3, mnuRefreshSelected, mnuCancelSelected });
		}
		#endregion
		
		#region Evènements de IModuleResultPane
		/// <summary>
		/// Builds thirteen entries: edit, a separator, three whole-list deletions, a separator,
		/// three selected-row deletions, a separator, then refresh, cancel and save.
		/// </summary>
		public IMenuEntry[] GetActionMenu()
		{
			IText textMsg = ResourceHelper.GetText( _cfgConfig );
			CMenuEntry mnuEditSelected = new CMenuEntry(textMsg.GetText("mnuEditSelected"), new EventHandler(ClickMnuEditSelected) );
			CMenuEntry mnuSep0 = new CMenuEntry();
			CMenuEntry mnuDel = new CMenuEntry( textMsg.GetText("mnuDelAll"), new EventHandler(ClickMnuDelAll) );
			CMenuEntry mnuDelUser = new CMenuEntry( textMsg.GetText("mnuDelAllUsers"), new EventHandler(ClickMnuDelAllUsers) );
			CMenuEntry mnuDelPwd = new CMenuEntry( textMsg.GetText("mnuDelAllPasswords"), new EventHandler(ClickMnuDelAllPasswords) );
			CMenuEntry mnuSep2 = new CMenuEntry();
			CMenuEntry mnuDelSelected = new CMenuEntry(textMsg.GetText("mnuDelSeleted"), new EventHandler(ClickMnuDelSeleted));
			CMenuEntry mnuDelSelectedUser = new CMenuEntry(textMsg.GetText("mnuDelSeletedUser"), new EventHandler(ClickMnuDelSeletedUser) );
			CMenuEntry mnuDelSelectedPassword = new CMenuEntry(textMsg.GetText("mnuDelSelectedPassword"), new EventHandler(ClickMnuDelSelectedPassword));
			CMenuEntry mnuSep3 = new CMenuEntry();
			CMenuEntry mnuRefresh = new CMenuEntry( textMsg.GetText("mnuActualiser"), (Icon)ResourceHelper.GetResource( ResourceTypes.ICON, "refresh16.ico", _cfgConfig ), new EventHandler(ClickMnuRefresh));
			CMenuEntry mnuCancel = new CMenuEntry( textMsg.GetText("mnuCancel"), (Icon)ResourceHelper.GetResource( ResourceTypes.ICON, "exit16.ico", _cfgConfig ), new EventHandler(ClickMnuCancel));
			CMenuEntry mnuSave = new CMenuEntry( textMsg.GetText("mnuSave"), (Icon)ResourceHelper.GetResource( ResourceTypes.ICON, "save16.ico", _cfgConfig ), new EventHandler(ClickMnuSave));

			mnuSep0.Separator = true;
			mnuSep2.Separator = true;
			mnuSep3.Separator = true;
			IMenuEntry[] mnuList = new IMenuEntry[13]{ mnuEditSelected, mnuSep0, mnuDel, mnuDelUser, mnuDelPwd, mnuSep2, mnuDelSelected, mnuDelSelectedUser, mnuDelSelectedPassword, mnuSep3,
														 mnuRefresh, mnuCancel, mnuSave };
			return mnuList;
		}
	
		/// <summary>
		/// Returns import, export, save and refresh buttons. The same separator instance appears
		/// twice, between export and save and between save and refresh.
		/// </summary>
		public IToolBarButton[] GetActionToolBar()
		{
			IText textMsg = ResourceHelper.GetText( _cfgConfig );
			CToolBarButton btnImport = new CToolBarButton( (Icon)ResourceHelper.GetResource( ResourceTypes.ICON, "import32.ico", _cfgConfig ), new EventHandler(ClickMnuImport));
			btnImport.ToolTipText = textMsg.GetText("tipImpAdxAdmin");
			btnImport.Text = textMsg.GetText("btnImpAdxAdmin");
			
			CToolBarButton btnExport = new CToolBarButton( (Icon)ResourceHelper.GetResource( ResourceTypes.ICON, "export32.ico", _cfgConfig ), new EventHandler(ClickMnuExport));
			btnExport.ToolTipText = textMsg.GetText("tipExpAdxAdmin");
			btnExport.Text = textMsg.GetText("btnExpAdxAdmin");
			
			CToolBarButton btnSep = new CToolBarButton();
			btnSep.Separator = true;
			
			CToolBarButton btnSave = new CToolBarButton( (Icon)ResourceHelper.GetResource( ResourceTypes.ICON, "save16.ico",_cfgConfig ), new EventHandler(ClickMnuSave));
			btnSave.Text = textMsg.GetText("btnSave");
			
			CToolBarButton btnCancel = new CToolBarButton( (Icon)ResourceHelper.GetResource( ResourceTypes.ICON, "exit16.ico", _cfgConfig ), new EventHandler(ClickMnuCancel));
			btnCancel.Text = textMsg.GetText("btnExit"); 
			
			CToolBarButton btnRefresh = new CToolBarButton( (Icon)ResourceHelper.GetResource( ResourceTypes.ICON, "refresh16.ico", _cfgConfig ), new EventHandler(ClickMnuRefresh));
			
			return new IToolBarButton[]{ btnImport, btnExport, btnSep, btnSave, btnSep, btnRefresh };
		}
	
		/// <summary>
		/// After a successful import the rows are rebuilt and Launch queues a check for each one;
		/// Launch itself calls LoadAdxAdmins again. _hasModif is left as it was.
		/// </summary>
		public void ClickMnuImport( object sender, EventArgs e )
		{
			IText textMsg = ResourceHelper.GetText( _cfgConfig );
			OpenFileDialog openFileDialog1 = new OpenFileDialog();

			openFileDialog1.InitialDirectory = @"c:\";
			openFileDialog1.Filter = "xml files (*.xml)|*.xml";
			openFileDialog1.FilterIndex = 0;
			openFileDialog1.RestoreDirectory = true;
			openFileDialog1.AddExtension = true;
			openFileDialog1.CheckPathExists = true;
			openFileDialog1.CheckFileExists = true;
			openFileDialog1.DefaultExt = ".xml";
			openFileDialog1.ValidateNames = true;
			openFileDialog1.Multiselect = false;

			if( openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// ServerProvider's boolean result decides which message is shown. The list is
				// refreshed only on success.
				if( ServerProvider.LoadAdxAccountsFile(openFileDialog1.FileName, _cfgConfig) == true )
				{
					MessageBox.Show( textMsg.GetText("msgImportSuccess"), "", MessageBoxButtons.OK, MessageBoxIcon.Information );
					LoadAdxAdmins();
				    Launch( );
				}
				else
				{
					MessageBox.Show( textMsg.GetText("msgImportFailure"), "", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}
		}
		
		/// <summary>
		/// Only the chosen file name is passed to ServerProvider.SaveAdxAccountsFile. The rows of
		/// this list are not handed over, so unsaved edits are not given to the export.
		/// </summary>
		public void ClickMnuExport( object sender, EventArgs e )
		{
			IText textMsg = ResourceHelper.GetText( _cfgConfig );
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();

			saveFileDialog1.OverwritePrompt = true;
			saveFileDialog1.AddExtension = true;
			saveFileDialog1.CheckPathExists = true;
			saveFileDialog1.CreatePrompt = true;
			saveFileDialog1.DefaultExt = ".xml";
			saveFileDialog1.ValidateNames = true;
			saveFileDialog1.Filter = "xml files (*.xml)|*.xml";
			saveFileDialog1.FilterIndex = 0;
			saveFileDialog1.RestoreDirectory = true;

			if( saveFileDialog1.ShowDialog() == DialogResult.OK )
			{
				if( ServerProvider.SaveAdxAccountsFile( saveFileDialog1.FileName ) == true )
				{
					MessageBox.Show( textMsg.GetText("msgExportSuccess"), "", MessageBoxButtons.OK, MessageBoxIcon.Information );
				}
				else
				{
					MessageBox.Show( textMsg.GetText("msgExportFailure"), "", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}
		}

		/// <summary>
		/// Re-checks only the selected row, starting its thread at once through CheckItem instead
		/// of queuing it.
		/// </summary>
		public void ClickMnuRefreshSelected( object sender, EventArgs e )
		{
			if( tblAdxAdmins.SelectedItems.Count > 0 )
			{
				CheckItem( tblAdxAdmins.SelectedItems[0] );
			}
		}
		
		/// <summary>
		/// Reloads without any prompt, so unsaved edits are dropped and _hasModif is cleared.
		/// </summary>
		public void ClickMnuRefresh( object sender, EventArgs e )
		{
			Reload();
		}
		
		public void ClickMnuEditSelected( object sender, EventArgs e )
		{
			if( tblAdxAdmins.SelectedItems.Count > 0 )
			{
				EditItem( tblAdxAdmins.SelectedItems[0] );
			}
		}

		/// <summary>
		/// Clears the list and the thread bookkeeping and marks the pane modified. ServerProvider
		/// is unchanged until a save.
		/// </summary>
		public void ClickMnuDelAll( object sender, EventArgs e )
		{
			DellAllitems();
		}
		
		/// <summary>
		/// Each DelUserItem call starts its own check thread immediately, so a list of n rows
		/// starts n threads here without going through the queue.
		/// </summary>
		public void ClickMnuDelAllUsers( object sender, EventArgs e )
		{
			foreach( ListViewItem lstViewItem in tblAdxAdmins.Items )
			{
				DelUserItem( lstViewItem );
			}
		}
		
		public void ClickMnuDelAllPasswords( object sender, EventArgs e )
		{
			foreach( ListViewItem lstViewItem in tblAdxAdmins.Items )
			{
				DelPasswordItem( lstViewItem );
			}
		}
		
		public void ClickMnuDelSeleted( object sender, EventArgs e )
		{
			if( tblAdxAdmins.SelectedItems.Count > 0 )
			{
				DelItem( tblAdxAdmins.SelectedItems[0] );
			}
		}
		
		public void ClickMnuDelSeletedUser( object sender, EventArgs e )
		{
			if( tblAdxAdmins.SelectedItems.Count > 0 )
			{
				DelUserItem( tblAdxAdmins.SelectedItems[0] );
			}
		}
		
		public void ClickMnuDelSelectedPassword( object sender, EventArgs e )
		{
			if( tblAdxAdmins.SelectedItems.Count > 0 )
			{
				DelPasswordItem( tblAdxAdmins.SelectedItems[0] );
			}
		}

		/// <summary>
		/// Prompts before discarding only when _hasModif is set.
		/// </summary>
		public void ClickMnuCancel( object sender, EventArgs e )
		{
			CancelChangesReload();
		}
		
		/// <summary>
		/// Restores the row from the Server in its Tag. That is the object set by LoadAdxAdmins, or
		/// the one written by the most recent save.
		/// </summary>
		public void ClickMnuCancelSelected( object sender, EventArgs e )
		{
			if( tblAdxAdmins.SelectedItems.Count > 0 )
			{
				ReloadItem( tblAdxAdmins.SelectedItems[0] );
			} 
		}
		
		public void ClickMnuSave( object sender, EventArgs e )
		{
			SaveAdxAdminsAccounts();
		}
		
		#endregion
		
		#region Gestion des données
		/// <summary>
		/// Rebuilds every account from the row text, including the password column hidden at zero
		/// width. It replaces each row's Tag with the new Server, writes the whole table through
		/// ServerProvider and reloads its accounts. State columns are not saved and no re-check is
		/// started.
		/// </summary>
		public void SaveAdxAdminsAccounts()
		{
			Hashtable tblAccounts = new Hashtable();

			foreach( ListViewItem item in tblAdxAdmins.Items )
			{
				String szServer = item.SubItems[0].Text;
				String szPort = item.SubItems[1].Text;
				String szUser = item.SubItems[2].Text;
				String szPwd = item.SubItems[3].Text;

				Server adxServer = new Server( szServer, szPort, szUser, szPwd, _cfgConfig );
				item.Tag = adxServer;

				// Accounts are keyed by server text. Two rows with the same server make
				// Hashtable.Add throw ArgumentException before SaveAdxAccountsFile is reached.
				tblAccounts.Add( szServer, adxServer );
			}

			ServerProvider.SaveAdxAccountsFile( tblAccounts ); 
			ServerProvider.ReloadAdxAccounts( _cfgConfig );

			_hasModif = false;
		}
		
		/// <summary>
		/// Declining the prompt leaves both the rows and _hasModif untouched.
		/// </summary>
		public void CancelChangesReload()
		{
			if( _hasModif == true )
			{
				IText textMsg = ResourceHelper.GetText( _cfgConfig );
				if( MessageBox.Show( textMsg.GetText("msgCancelAsk"), textMsg.GetText("lblWarning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 ) == DialogResult.Yes )
				{
					Reload();
				}
			}
			else
			{
				Reload();
			}
		}
		
		/// <summary>
		/// Load only clears _hasModif. The rows are rebuilt from the cache by LoadAdxAdmins inside
		/// Launch, which then queues one check per row.
		/// </summary>
		public void Reload()
		{
			Load();
		    Launch( );
		}

		/// <summary>
		/// Emptying the queue stops further checks from starting for the removed rows. Threads
		/// already running still finish and decrement the reset counter, and the clamp in NbThreads
		/// holds it at zero.
		/// </summary>
		public void DellAllitems()
		{
			tblAdxAdmins.Items.Clear();
			_listThreads.Clear();
			_queuThreads.Clear();
			_tblThreads.Clear();
			_nbthreads = 0;
			_hasModif = true;
		}
		
		/// <summary>
		/// If a check for this row reaches its Invoke after the removal, it finds ListView null;
		/// the exception is caught there and the counter is still decremented.
		/// </summary>
		public void DelItem( ListViewItem pItem )
		{
			tblAdxAdmins.Items.Remove( pItem );
			_hasModif = true;
		}
		
		/// <summary>
		/// Clearing user and password sends the re-check started below into the missing-credentials
		/// branch of Update, which gives icon 3 and the state "Unknown".
		/// </summary>
		public void DelUserItem( ListViewItem pItem )
		{
			pItem.ImageIndex = 0;
			pItem.SubItems[2].Text = "";
			pItem.SubItems[3].Text = "";
			_hasModif = true;
		    CheckItem( pItem );
		}
		
		/// <summary>
		/// An empty password alone is enough for Update to report "Unknown" with icon 3.
		/// </summary>
		public void DelPasswordItem( ListViewItem pItem )
		{
			pItem.ImageIndex = 0;
			pItem.SubItems[3].Text = "";
			_hasModif = true;
		    CheckItem( pItem );
		}
		
		/// <summary>
		/// The cast needs a concrete Server in Tag. Item text is the first subitem, so this also
		/// restores the server column.
		/// </summary>
		public void ReloadItem( ListViewItem pItem )
		{
			Server adxServer = (Server)pItem.Tag;
			pItem.ImageIndex = 0;
			pItem.Text = adxServer.GetHostName();
			pItem.SubItems[1].Text = adxServer.GetPort();
			pItem.SubItems[2].Text = adxServer.GetUser();
			pItem.SubItems[3].Text = adxServer.GetPwd();
		    CheckItem( pItem );
		}
		
		/// <summary>
		/// Marks the row as pending: icon 0, the running text, and empty path and platform. It then
		/// counts the thread in NbThreads and starts it at once instead of queuing it. The count is
		/// still raised, so the launcher holds back queued threads while such checks run.
		/// </summary>
		public void CheckItem( ListViewItem pItem )
		{
			pItem.ImageIndex = 0;
			IText textMsg = ResourceHelper.GetText( _cfgConfig );
			pItem.SubItems[4].Text = textMsg.GetText("lblRunning");
			pItem.SubItems[5].Text = "";
			pItem.SubItems[6].Text = "";

		    ItemUpdater itmUpdater = new ItemUpdater( this, pItem, _cfgConfig );
		    NbThreads++; 
		    new Thread( new ThreadStart(itmUpdater.Update) ){IsBackground = true}.Start();
		}

		/// <summary>
		/// AdxAccountForm gets a Server built from the row. When the dialog returns OK, the port,
		/// user and password are copied back; the server column is not. Cancelling leaves both the
		/// row and _hasModif unchanged.
		/// </summary>
		public void EditItem( ListViewItem pItem )
		{
			String szServer = pItem.SubItems[0].Text;
			String szPort = pItem.SubItems[1].Text;
			String szUser = pItem.SubItems[2].Text;
			String szPwd = pItem.SubItems[3].Text;
			
			Server adxServer = new Server( szServer, szPort, szUser, szPwd, _cfgConfig);

			AdxAccountForm formAdxAccount = new AdxAccountForm( adxServer, _cfgConfig );

			if( formAdxAccount.ShowDialog() == DialogResult.OK)
			{
				pItem.SubItems[1].Text = adxServer.GetPort();
				pItem.SubItems[2].Text = adxServer.GetUser();
				pItem.SubItems[3].Text = adxServer.GetPwd();

				_hasModif = true;

				CheckItem( pItem );
			}
		}

		/// <summary>
		/// Always returns true. It only resets _hasModif; reading the rows is done by
		/// LoadAdxAdmins.
		/// </summary>
		public bool Load()
		{
			_hasModif = false;
			return( true );
		}

		public System.Windows.Forms.Control ResultPane
		{
		    get	{	return( this ); 	}
		}

	    /// <summary>
	    /// Refills the list, drops any threads still queued from an earlier run and resets the
	    /// counter, then creates one unstarted ItemUpdater thread per row. The threads are only
	    /// queued here and AllThreadsLauncher starts them. Checks still running from an earlier
	    /// call are not stopped.
	    /// </summary>
	    public void Launch( )
	    {
	        LoadAdxAdmins();

	        _listThreads.Clear();
	        _tblThreads.Clear();
	        _queuThreads.Clear();

	        _nbthreads = 0;

	        foreach (ListViewItem pItem in tblAdxAdmins.Items)
	        {
	            ItemUpdater itmUpdater = new ItemUpdater( this, pItem, _cfgConfig );
	            Thread updaterThread = new Thread( new ThreadStart(itmUpdater.Update) ){IsBackground = true};
	            _listThreads.Add(updaterThread);
	            // Hashtable.Add cannot meet a duplicate key here, because the table was just
	            // cleared and each row is visited once.
	            _tblThreads.Add(pItem, updaterThread);
	            _queuThreads.Enqueue(updaterThread);
	        }
	    }
	
		/// <summary>
		/// Returns false and keeps the pane when there are unsaved edits and the user answers No.
		/// Otherwise it drops the queued threads and aborts the launcher, ignoring any failure of
		/// the abort. Checks already running are not stopped. SadFsq.CleanUpSadfsqEngine runs in
		/// both outcomes.
		/// </summary>
		public bool Release( )
		{
			bool bAction = true;

			if( _hasModif == true )
			{
				IText textMsg = ResourceHelper.GetText( _cfgConfig );
				if( MessageBox.Show( textMsg.GetText("msgCancelAsk"), textMsg.GetText("lblWarning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 ) == DialogResult.No )
				{
					bAction = false;
				}
			}

			if( bAction == true )
			{
				_listThreads.Clear();
				_queuThreads.Clear();
				_tblThreads.Clear();
				// A count of 15 is above CST_MAX_THREADS, so a launcher that has already dequeued
				// a thread stays in its sleep loop instead of starting it.
				_nbthreads = CST_MAX_THREADS*3;
				try{ thLauncher.Abort(); } catch {}
			}

		    SadFsq.CleanUpSadfsqEngine();

            return(bAction);
		}
		
		public IToolBarButton[] ActionToolBar
		{
			get { return( GetActionToolBar() ); }
		}
		
		public IMenuEntry[] ActionMenu
		{
			get	{	return( GetActionMenu() );	}
		}
		
		/// <summary>
		/// Reports the console's flag, not this pane's _hasModif.
		/// </summary>
		public bool HasBeenModified
		{
			get { return( _Console.HasBeenModified ); }
		}

		/// <summary>
		/// Server names from ServerProvider's cache are sorted, and each row gets eight subitems
		/// whatever GDEBUG is, the pending icon 0 and its IServer as Tag. BeginUpdate and EndUpdate
		/// suppress repainting while the rows are added.
		/// </summary>
		public void LoadAdxAdmins()
		{
			ICollection serverNames = ServerProvider.GetCachedServerNameList( _cfgConfig );

			IText textMsg = ResourceHelper.GetText( _cfgConfig );
			tblAdxAdmins.Items.Clear();
			
			ArrayList futuresList = new ArrayList( serverNames );            
			futuresList.Sort();
			tblAdxAdmins.BeginUpdate();

			foreach( String serverName in futuresList )
			{
				IServer adxServer = ServerProvider.GetServer( serverName, _cfgConfig );

				ListViewItem item = new ListViewItem( new String[] { adxServer.GetHostName(), adxServer.GetPort(), adxServer.GetUser(), adxServer.GetPwd(), textMsg.GetText("lblRunning"), "", "", "" } );
				item.ImageIndex = 0;
				item.Tag = adxServer;

				tblAdxAdmins.Items.Add( item );
			}
			// Shrinks the password column to zero width. Passwords stay in the row data, where
			// Update, EditItem and SaveAdxAdminsAccounts read them, but are not shown.
			tblAdxAdmins.Columns[3].Width = 0;
			tblAdxAdmins.EndUpdate();
			tblAdxAdmins.PerformLayout();
		}
		
		/// <summary>
		/// Only sets the console status text.
		/// </summary>
		public void LoadAdxAdminsBegin()
		{
			IText textMsg = ResourceHelper.GetText( _cfgConfig );
			_Console.SetStatusText( textMsg.GetText("msgLoadBegin") ) ;
		}
		
		/// <summary>
		/// Skipped once _isReleased is set. Otherwise it shows the end message and closes the
		/// console's FastDialog alert.
		/// </summary>
		public void LoadAdxAdminsEnd()
		{
		    if ( !_isReleased ) 
            { 
                IText textMsg = ResourceHelper.GetText( _cfgConfig );
                _Console.SetStatusText( textMsg.GetText("msgLoadEnd") ) ;
                _Console.FastDialog.CloseAlert(); 
		    }
		}
		#endregion

		#region Internal classes

        #region Item updater
        /// <summary>
        /// Status check for one row, run on its own thread. Update fills the fields below off the
        /// UI thread, and UpdateItem then copies them into the row on the UI thread.
        /// </summary>
        private class ItemUpdater
        {
            private ListViewItem _lstViewItem = null;
            private Config _cfgConfig = null;
            /// <summary>
            /// Starts at 3, the serverwarn32 icon, until Update chooses another.
            /// </summary>
            private int _nIdxImage = 3;
            private AdxAdminsPanel _adxAdmPanel = null;
            private string _adxDir = "";
            private string _platForm = "";
            private string _strState = "";
            private string _strVersion = "";

            public ItemUpdater(AdxAdminsPanel padxAdmPanel, ListViewItem plistViewItem, Config pConfig)
			{
				_lstViewItem = plistViewItem;
				_cfgConfig = pConfig;
                _adxAdmPanel = padxAdmPanel;
			}

			/// <summary>
			/// Mise à jour des valeurs
			/// </summary>
			public void UpdateItem()
			{
				// Touches ListViewItem properties, so it must run on the UI thread; Update reaches
				// it only through ListView.Invoke.
				_lstViewItem.ImageIndex = _nIdxImage;
				_lstViewItem.SubItems[5].Text = _adxDir;
				_lstViewItem.SubItems[6].Text = _platForm;
                _lstViewItem.SubItems[4].Text = _strState;

                if( Config.GDEBUG )
                {
                    _lstViewItem.SubItems[7].Text = _strVersion;
                }
			}

            /// <summary>
            /// Delegate type matching UpdateItem, so that UpdateItem can be passed to
            /// Control.Invoke.
            /// </summary>
            public delegate void updateItemDelegate();

			/// <summary>
			/// Thread de demande de l'état des serveurs d'administration.
			/// </summary>
			public void Update()
			{
                // A row removed from the list has a null ListView. The check is then skipped, but
                // the decrement at the end still runs.
                if( _lstViewItem.ListView != null )
                {
                    IText textMsg = ResourceHelper.GetText( _cfgConfig );

                    string szServer = _lstViewItem.SubItems[0].Text;
                    string usPort = _lstViewItem.SubItems[1].Text;
                    string szUser = _lstViewItem.SubItems[2].Text;
                    string szPwd = _lstViewItem.SubItems[3].Text;

                    // Pas de données renseignées...
                    if( string.IsNullOrEmpty( szUser ) || string.IsNullOrEmpty( szPwd ) || szPwd == "CRYPT:" )
                    {
                        // An empty user, an empty password, or a password equal to the literal
                        // "CRYPT:" means the server is never contacted.
                        _nIdxImage = 3;
                        _adxDir = "";
                        _platForm = "";
                        _strState = "Unknown";
                    }
                    else
                    {
                        IAdxdWhat adxAdmin = null;
                        string szDir = "";
                        string szPlatform = "";
                        string szVersion = "";
                        // On demande au serveur d'administration.
                        try
                        {
                            // Only ADXDIR is asked, and Platform comes from the same client. Any
                            // failure, including connecting, is logged and turned into an error
                            // text in szDir, so the classification below treats it like a server
                            // reply.
                            adxAdmin = ClientBuilder.NewAdxdWhat( szServer, usPort, szUser, szPwd, _cfgConfig );
                            szDir = adxAdmin.AskWhat( "ADXDIR" );
                            szPlatform = adxAdmin.Platform;
                        }
                        catch( Exception e )
                        {
                            _cfgConfig.MODULETRACE.Error( e );
                            szDir = CommCST.CST_ERR_MESSAGE_PREFIX + "UNKNOW - " + e.Message;
                        }
                        finally
                        {
                            // Close runs whether or not the query failed, as long as the client
                            // was created.
                            if( adxAdmin != null ) { adxAdmin.Close(); }
                        }

                        // Erreur remontée par le serveur..
                        if( szDir.StartsWith( "ERR" ) )
                        {
                            // Replies are matched by exact text. ERR_CANT_LAUNCH gives the
                            // user-or-password message with icon 3. ERR_CANT_OPEN and
                            // ERR_CANT_OPEN_SERVER give the stopped state with icon 2. Any other
                            // text starting with ERR gives the unknown-error message with icon 3.
                            if( szDir == "ERR_CANT_LAUNCH" )
                            {
                                _nIdxImage = 3;
                                _adxDir = "";
                                _platForm = "";
                                _strState = textMsg.GetText("errUserOrPwdIncorrect");
                            }
                            else if( szDir == "ERR_CANT_OPEN" || szDir == "ERR_CANT_OPEN_SERVER" )
                            {
                                _nIdxImage = 2;
                                _adxDir = "";
                                _platForm = "";
                                _strState = textMsg.GetText("lblStateStop");
                            }
                            else
                            {
                                _nIdxImage = 3;
                                _adxDir = "";
                                _platForm = "";
                                _strState = textMsg.GetText("errUnknow");
                            }
                        }
                        else
                        {
                            // Any reply not starting with ERR counts as success: icon 1, the
                            // trimmed directory as path, and the client's platform.
                            _nIdxImage = 1;
                            _adxDir = szDir.Trim();
                            _platForm = szPlatform;
                            _strState = textMsg.GetText("lblStateStart");
                            _strVersion = szVersion;
                        }
                    }

                    // Control.Invoke blocks until UpdateItem has run on the UI thread. Its
                    // exceptions are ignored, such as a null ListView when the row was removed
                    // meanwhile or a disposed list, so the decrement below still runs.
                    try { _lstViewItem.ListView.Invoke( new updateItemDelegate( UpdateItem ) ); }
                    catch( Exception ) {}
                }

				// Runs on every path, balancing the increment made by the launcher or by
				// CheckItem.
				_adxAdmPanel.NbThreads --;
			}
		}

        /// <summary>
        /// A single loop that starts every thread queued by Launch.
        /// </summary>
        private class AllThreadsLauncher
        {
            private Queue _queuThreads = null;
            private Config _cfgConfig = null;
            private AdxAdminsPanel _adxAdmPanel = null;

            public AllThreadsLauncher(AdxAdminsPanel padxAdmPanel, Queue pqueuThreads, Config pConfig)
            {
                _queuThreads = pqueuThreads;
                _cfgConfig = pConfig;
                _adxAdmPanel = padxAdmPanel;
            }

            /// <summary>
            /// Polls once a second while the queue is empty. Otherwise it dequeues one thread and
            /// sleeps in 3000 ms steps while NbThreads is above CST_MAX_THREADS, then starts the
            /// thread and counts it. Example: at a count of 6 it sleeps until a decrement brings it
            /// to 5, then starts the thread and the count is 6 again. The catch absorbs failures
            /// such as the queue being cleared between the Count check and Dequeue.
            /// </summary>
            public void Launch()
            {
                while(true)
                {
                    if( _queuThreads.Count > 0 )
                    {
                        try
                        {
                            Thread updaterThread = (Thread)_queuThreads.Dequeue();

                            // Pause entre les lancements de threads
                            while( AdxAdminsPanel.CST_MAX_THREADS < _adxAdmPanel.NbThreads )  { Thread.Sleep( 3000 ); }
                                
                            updaterThread.Start();
                            _adxAdmPanel.NbThreads++;
                        }
                        catch( Exception ) {}
                    }
                    else
                    {
                        Thread.Sleep( 1000 );
                    }
                }
            }
        } 
		
		#endregion
		#endregion
	}
}
