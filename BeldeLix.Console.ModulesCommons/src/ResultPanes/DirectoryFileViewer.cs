/*
 * Lists the regular files of one server directory and lets the user open one in a Scintilla editor
 * and write it back. Launch opens a client connection, runs a platform-specific listing command
 * (ls on Unix, dir otherwise) and fills the list view; each item's Tag holds the full remote path
 * and its icon index comes from the file extension. Selecting an item calls LoadFile, which
 * downloads the file to a temporary copy, rebuilds the editor and shows the text with CRLF line
 * endings. ClickMnuSave sends the editor text back to the path kept in _strFile. HasBeenModified
 * and a trailing "*" on labelServerVersion mark unsaved edits, and Release, Refresh and selection
 * changes ask before dropping them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using log4net;

using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;


using Scintilla;
using Scintilla.Configuration.SciTE;
using Scintilla.Printing;

namespace BeldeLix.Console.ModulesCommons.ResultPanes
{
	/// <summary>
	/// Lists the files of a server directory and edits them.
	/// </summary>
	public class DirectoryFileViewer : ResultPanelBase
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Directory passed to the listing command; it is also the prefix of every list item's Tag.
		/// </summary>
		private string _strDirectory;

		/// <summary>
		/// Full remote path of the file shown in the editor. LoadFile sets it only after a
		/// successful read, Launch empties it, and ClickMnuSave writes to it.
		/// </summary>
		private string _strFile;
		/// <summary>
		/// Name part of _strFile after the last separator, shown in labelServerVersion with "*"
		/// appended once an edit is made.
		/// </summary>
		private string _strFilename;
		/// <summary>
		/// Server description handed to ClientBuilder; Launch, LoadFile and ClickMnuSave each open
		/// their own connection from it and close it when done.
		/// </summary>
		private IServer _serveur;

		/// <summary>
		/// Print document bound to the current editor control; it is recreated whenever LoadFile
		/// replaces the editor.
		/// </summary>
		Scintilla.Printing.PrintDocument printDocument;
		Scintilla.Printing.PageSettings pageSettings;
		private Scintilla.Configuration.ScintillaConfig scintillaConfig;
		/// <summary>
		/// SciTE settings loaded from global.properties; LoadFile uses them to map a file extension
		/// to an editor language, and they stay null if the file is absent.
		/// </summary>
		private SciTEProperties properties;
		private System.ComponentModel.Container components;
    	private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Receives the same normalized text as the editor on each load and shares its key-press
		/// handler.
		/// </summary>
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ImageList imglist1;
		private System.Windows.Forms.ImageList imglist2;
		private Scintilla.ScintillaControl scintillaEditor;

    public DirectoryFileViewer(IModule pmodule, string pstrDirectory, IServer pServer, Config pConfig):
    base(pmodule, pConfig)
		{
			// Fields are set before InitializeComponent, and the titles and images are set only
			// after it, because they need the controls it creates.
			_strDirectory = pstrDirectory;
			_serveur = pServer;
			InitializeComponent();

			// Set custom client area components
			labelMainTitle.Text = _txtHelper.GetText("tbcDirEditorPanel");
			labelRightTitle.Text = pstrDirectory;
			icoSol.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"tree32.ico", _cfgConfig)).ToBitmap();
			// The order of these Add calls fixes the icon indices used in Launch: 0 shell, 1 plain
			// text, 2 sql, 3 bat/cmd, 4 log, 5 tra, 6 ora, 7 reg.
			imglist2.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"shell16.ico", _cfgConfig));
			imglist2.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"txt16.ico", _cfgConfig));
			imglist2.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"sql16.ico", _cfgConfig));
			imglist2.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"bat16.ico", _cfgConfig));
			imglist2.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"traces16.ico", _cfgConfig));
			imglist2.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"trace16.ico", _cfgConfig));
			imglist2.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"ora32.ico", _cfgConfig));
			imglist2.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"reg16.ico", _cfgConfig));

			FileInfo currentApp = new FileInfo(Application.ExecutablePath);
			// Settings file sought under resources/SCi/Configuration beside the executable; if it
			// is missing, scintillaConfig stays null and the editor gets a null configuration.
			FileInfo file = new FileInfo( currentApp.Directory.FullName + Config.LocalPlatformSep + "resources" + Config.LocalPlatformSep + "SCi" + Config.LocalPlatformSep + "Configuration" + Config.LocalPlatformSep + "global.properties" );
			if (file.Exists)
			{
				properties = new SciTEProperties();
				properties.Load(file);
				scintillaConfig = new Scintilla.Configuration.ScintillaConfig(properties);
			}
			this.scintillaEditor.SmartIndentingEnabled = true;
			this.scintillaEditor.Configuration = scintillaConfig;
			printDocument = new Scintilla.Printing.PrintDocument(scintillaEditor);
			printDocument.DefaultPageSettings = pageSettings = new Scintilla.Printing.PageSettings();
		}

		/// <summary>
		/// Builds only the controls; directory, server and editor settings stay unset.
		/// </summary>
		public DirectoryFileViewer()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Disposing components also disposes the two image lists, which were created with that
		/// container.
		/// </summary>
		protected override void  Dispose(bool disposing)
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Lays out the list docked left, a splitter, and panel4 filling the rest with label4 on
		/// top and the editor below; the editor is built with the SciLexer library path taken from
		/// _cfgConfig, and both text controls report key presses to TextBox1_Keypress.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.listView1 = new System.Windows.Forms.ListView();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel4 = new System.Windows.Forms.Panel();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.imglist1 = new System.Windows.Forms.ImageList(this.components);
			this.imglist2 = new System.Windows.Forms.ImageList(this.components);
			this.scintillaEditor = new Scintilla.ScintillaControl(ResourceHelper.GetSciLexerDllPath(_cfgConfig));
			this.panel1.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelMain
			// 
			this.panelMain.AutoScroll = true;
			this.panelMain.BorderStyle = BorderStyle.Fixed3D;
			this.panelMain.DockPadding.All = 3;
			this.panelMain.Controls.Add(this.panel4);
			this.panelMain.Controls.Add(this.splitter1);
			this.panelMain.Controls.Add(this.listView1);
			
			// 
			// listView1
			// 
			this.listView1.BorderStyle = BorderStyle.None;
			this.listView1.Dock = DockStyle.Left;
			this.listView1.FullRowSelect = true;
			this.listView1.HideSelection = false;
			this.listView1.MultiSelect = false;
			this.listView1.Location = new Point(10, 10);
			this.listView1.Name = "listView1";
			this.listView1.SelectedIndexChanged += new System.EventHandler(Listview_SelectedIndexChange);
			this.listView1.Size = new Size(212, 320);
			this.listView1.SmallImageList = imglist2;
			this.listView1.Sorting = SortOrder.Ascending;
			this.listView1.TabIndex = 1;
			this.listView1.View = View.List;
			// 
			// splitter1
			// 
			this.splitter1.BorderStyle = BorderStyle.Fixed3D;
			this.splitter1.Dock = DockStyle.Left;
			this.splitter1.Location = new Point(212, 0);
			this.splitter1.MinSize = 212;
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new Size(3, 432);
			this.splitter1.TabIndex = 0;
			this.splitter1.TabStop = false;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.scintillaEditor);
			this.panel4.Controls.Add(this.label4);
			this.panel4.Dock = DockStyle.Fill;
			this.panel4.Location = new Point(215, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new Size(365, 432);
			this.panel4.TabIndex = 1;
			// 
			// textBox1
			// 
			this.textBox1.AcceptsReturn = true;
			this.textBox1.AcceptsTab = true;
			this.textBox1.BorderStyle = BorderStyle.None;
			this.textBox1.Dock = DockStyle.Fill;
			this.textBox1.Location = new Point(0, 40);
			this.textBox1.WordWrap = false;
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.Enabled = false;
			this.textBox1.KeyPress += new KeyPressEventHandler(TextBox1_Keypress);
			this.textBox1.ScrollBars = ScrollBars.Both;
			this.textBox1.Size = new Size(365, 392);
			this.textBox1.TabIndex = 1;
			// 
			// scintillaEditor
			// 
			this.scintillaEditor.Configuration = null;
			this.scintillaEditor.ConfigurationLanguage = null;
			this.scintillaEditor.Dock = DockStyle.Fill;
			this.scintillaEditor.LegacyConfiguration = null;
			this.scintillaEditor.Location = new Point(0, 24);
			this.scintillaEditor.Name = "scintillaEditor";
			this.scintillaEditor.Size = new Size(776, 493);
			this.scintillaEditor.SmartIndentingEnabled = false;
			this.scintillaEditor.KeyPress += new KeyPressEventHandler(TextBox1_Keypress);
			this.scintillaEditor.TabIndex = 1;
			// 
			// label4
			// 
			this.label4.BackColor = SystemColors.ControlDark;
			this.label4.Dock = DockStyle.Top;
			this.label4.ImageAlign = ContentAlignment.MiddleLeft;
			this.label4.ImageList = imglist1;
			this.label4.FlatStyle = FlatStyle.System;
			this.label4.Location = new Point(0, 0);
			this.label4.Name = "label4";
			this.label4.Size = new Size(365, 40);
			this.label4.TabIndex = 0;
			this.label4.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// imglist1
			// 
			this.imglist1.ColorDepth = ColorDepth.Depth32Bit;
			this.imglist1.ImageSize = new Size(32, 32);
			this.imglist1.TransparentColor = Color.Transparent;
			// 
			// imglist2
			// 
			this.imglist2.ColorDepth = ColorDepth.Depth32Bit;
			this.imglist2.ImageSize = new Size(16, 16);
			this.imglist2.TransparentColor = Color.Transparent;
			// 
			// SolutionSqlScriptsPanel
			// 
			this.Name = "SolutionSqlScriptsPanel";
			this.panel1.ResumeLayout(false);
			this.panelMain.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Overridable methods
		/// <summary>
		/// Resets the view and clears the modified flag without asking; callers that must protect
		/// edits check HasBeenModified first.
		/// </summary>
		public override bool Load()
		{
			this.textBox1.Clear();
			this.scintillaEditor.Clear();
			this.labelServerVersion.Text = "";
			this.listView1.Items.Clear();
			this.HasBeenModified = false;
			return true;
		}

		public override void Launch()
		{
			_scopePane.Console.FastDialog.Alert( IConsoleAlertIcon.Info,  _txtHelper.GetText( "msgLoadFile" ) );
			// A fresh client per listing; it is closed at the end of the method, on both the
			// success and the error path.
			ISadFsq server = ClientBuilder.NewSadfsq(_serveur, _cfgConfig);
			string resultCnx = server.Connect();
			// On a failed connect the method returns before touching the list, so the previous
			// items stay visible.
			if (resultCnx != AdxServer.CST_RESPONSE_OK)
			{
				_scopePane.Console.FastDialog.CloseAlert();
				_scopePane.Console.SetStatusText( _txtHelper.GetText( "errCanConnect" ) );
				MessageBox.Show(_txtHelper.GetText( "errCanConnect" ) + Config.LocalPlatformBr + resultCnx, 
					_txtHelper.GetText( "msgLoadScriptFile" ), 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return ;
			}

			_scopePane.Console.FastDialog.Alert( IConsoleAlertIcon.Info, _txtHelper.GetText( "msgLoadFiles" ) );

			// With _strFile emptied, no file counts as open until the next LoadFile succeeds.
			textBox1.Text = "";
			scintillaEditor.Text = "";
			textBox1.Enabled = false;
			HasBeenModified = false;
			_strFile = "";

			string resultTraces = "";
			string resString = "";
			string separator = "";

			// BeginUpdate is matched by EndUpdate further down, which runs whether or not the
			// listing succeeded.
			this.listView1.BeginUpdate();
			this.listView1.Items.Clear();
			if (server.Platform == ConfigCST.CST_UNIX)
			{
				// ls -F appends "/" to directories, so grep -v drops them; the markers it adds to
				// other names are removed in the loop below.
				resultCnx = server.RunUnixCmd( "ls -F \"" +_strDirectory+"\"| grep -v \"/\"", false, out resultTraces, out resString);
				separator = "/";
			}
			else
			{
				// /A:-D excludes directories and /B prints bare names, one per line.
				resultCnx = server.RunDosCmd("dir /A:-D /B \"" + _strDirectory + "\"", out resultTraces, out resString);
				separator = @"\";
			}
			// Any text on the error output counts as failure even when the command itself returned
			// OK.
			if (resultCnx != AdxServer.CST_RESPONSE_OK || resString != "")
			{
				_scopePane.Console.FastDialog.CloseAlert();
				string msgerror = String.Format( _txtHelper.GetText( "errLoadFolders" ), "", server?.GetHostName());
				_scopePane.Console.SetStatusText(msgerror);
				MessageBox.Show(msgerror + Config.LocalPlatformBr + resultCnx+ Config.LocalPlatformBr + resString,
					_txtHelper.GetText( "msgLoadFiles" ), 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				StringReader sr = new StringReader(resultTraces);
				string szLine;
				while ((szLine = sr.ReadLine()) != null)
				{
					// Strips the ls -F markers for executables and links, e.g. "run.sh*" becomes
					// "run.sh" and "current@" becomes "current".
					string szPath = szLine.Trim().TrimEnd(new char[]{'*'}).TrimEnd(new char[]{'@'});
					// Names that still end in "|" are pipe entries from ls -F and are not listed.
					if (szPath.EndsWith("|"))
					{
						continue;
					}
					ListViewItem item;
					// The text after the last dot picks the icon, e.g. "backup.sql" gives "SQL"
					// and icon 2; a name without a dot is compared whole and falls to the default
					// icon 1.
					string[] tabtxt = szPath.Split(new char[]{'.'});
					switch(tabtxt[tabtxt.Length-1].ToUpper())
					{
						case "SH":
							item = new ListViewItem(szPath, 0);
							break;
						case "ORA":
							item = new ListViewItem(szPath, 6);
							break;
						case "REG":
							item = new ListViewItem(szPath, 7);
							break;
						case "SQL":
							item = new ListViewItem(szPath, 2);
							break;
						case "CMD":
							item = new ListViewItem(szPath, 3);
							break;
						case "BAT":
							item = new ListViewItem(szPath, 3);
							break;
						case "LOG":
							item = new ListViewItem(szPath, 4);
							break;
						case "TRA":
							item = new ListViewItem(szPath, 5);
							break;
						default:
							item = new ListViewItem(szPath, 1);
							break;
					}
					// E.g. "/opt/app" + "/" + "run.sh" gives "/opt/app/run.sh", the path LoadFile
					// later downloads.
					item.Tag = _strDirectory+separator+szPath;
					this.listView1.Items.Add(item);
				}
			}
			this.listView1.Sort();
			this.listView1.EndUpdate();
			server.Close();
			_scopePane.Console.FastDialog.CloseAlert();
		}

		/// <summary>
		/// Returns true when nothing is modified or the user agrees to discard the edits; false
		/// keeps the panel open.
		/// </summary>
		public override  bool Release()
		{
			if (HasBeenModified)
			{
				if (MessageBox.Show( _txtHelper.GetText( "msgConfirmAsk" ),
					_txtHelper.GetText( "titConfirmAsk" ), 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Menu order is Save, separator, Refresh, Help; the toolbar below follows the same order
		/// and handlers.
		/// </summary>
		protected override void ConstructActionMenu()
		{
			CMenuEntry mnuButtonSave = new CMenuEntry(_txtHelper.GetText( "btnSave" ), 
				(Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"save16.ico", _cfgConfig));
			mnuButtonSave.Clicked += new EventHandler(ClickMnuSave);
			CMenuEntry separator = new CMenuEntry();
			separator.Separator = true;
			CMenuEntry mnuButtonRefresh = new CMenuEntry(_txtHelper.GetText( "btnRefresh" ), 
				(Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"refresh16.ico", _cfgConfig));
			mnuButtonRefresh.Clicked += new EventHandler(Refresh_ButtonClick);
			CMenuEntry mnuAide = new CMenuEntry( _txtHelper.GetText( "btnHelp" ), 
				(Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"help16.ico", _cfgConfig), 
				new EventHandler (HelpClick));
			_actionMenu = new CMenuEntry[4]{mnuButtonSave, separator, mnuButtonRefresh, mnuAide};
		}

		protected override void ContructActionToolBar()
		{
			CToolBarButton toolMenuButtonSave = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"save16.ico", _cfgConfig));
			toolMenuButtonSave.Clicked += new EventHandler(ClickMnuSave);
			toolMenuButtonSave.ToolTipText = _txtHelper.GetText( "tipSave" );
			toolMenuButtonSave.Text = _txtHelper.GetText( "btnSave" );
			CToolBarButton separator = new CToolBarButton ();
			separator.Separator = true;
			CToolBarButton toolMenuButtonRefresh = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"refresh16.ico", _cfgConfig));
			toolMenuButtonRefresh.ToolTipText = _txtHelper.GetText( "tipRefreshSolution" );
			toolMenuButtonRefresh.Clicked += new EventHandler(Refresh_ButtonClick);
			CToolBarButton toolMenuButtonHelp = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, @"help16.ico", _cfgConfig), new EventHandler(HelpClick) );
			toolMenuButtonHelp.ToolTipText = _txtHelper.GetText( "tipHelp" );
			_actionToolBar = new CToolBarButton[4]{toolMenuButtonSave, separator, toolMenuButtonRefresh, toolMenuButtonHelp};
		}

		protected CommonScreenType ScreenType
		{
				get
				{
						return CommonScreenType.DIRECTORYFILEVIEWER;
				}
		}
		#endregion

		#region Methodes evenementielles
		/// <summary>
		/// Load clears HasBeenModified before Launch re-lists; answering No leaves the list and the
		/// editor as they are.
		/// </summary>
		protected override void Refresh_ButtonClick(object sender, System.EventArgs e)
		{
			if (HasBeenModified)
			{
				if (MessageBox.Show( _txtHelper.GetText( "msgConfirmAsk" ),
					_txtHelper.GetText( "titConfirmAsk" ), 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Load();
					Launch();
				}
			}
			else
			{
				Load();
				Launch();
			}
		}

		protected virtual void HelpClick(object sender, System.EventArgs e)
		{
			// Help is shown only when the help resource can be found.
			HelpObject help = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, @"ADX_Help_Install.chm", _cfgConfig);
			if (help != null)
			{
				help.ShowHelpTopic(new Button(), @"CONSOLE/INDEX.htm");
			}
		}

		/// <summary>
		/// Downloads the file to a temporary copy, reads it, and shows it in a newly built editor;
		/// all errors are reported in message boxes rather than thrown.
		/// </summary>
		private void LoadFile(string pstrFile)
		{
			_scopePane.Console.FastDialog.Alert( IConsoleAlertIcon.Info, _txtHelper.GetText( "msgLoadFile" ) );
			ISadFsq server = ClientBuilder.NewSadfsq(_serveur, _cfgConfig);
			string temp = server.Connect();
			if (temp != AdxServer.CST_RESPONSE_OK)
			{
				_scopePane.Console.FastDialog.CloseAlert();
				_scopePane.Console.SetStatusText( _txtHelper.GetText( "errCanConnect" ) );
				MessageBox.Show(_txtHelper.GetText( "errCanConnect" ) + Config.LocalPlatformBr + temp, 
					_txtHelper.GetText( "msgLoadFile" ), 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				string result = null;
				// The temporary copy gets a random number as its name, e.g. "123456.dat" in the
				// temp directory, and is deleted after reading whether or not the read succeeds.
				string pathcopy = ResourceHelper.GetTempDirectory(_cfgConfig) + Config.LocalPlatformSep + Convert.ToString(Config.RANDOM_GENERATOR.Next()) + ".dat";
				temp = server.GetFile( pstrFile, pathcopy );
				if ( temp == AdxServer.CST_RESPONSE_OK )
				{
					try
					{
						// The using block closes the reader before File.Delete runs further down.
						using (StreamReader reader = new StreamReader( pathcopy ))
						{
							result = reader.ReadToEnd();
							// Default empty file scintilla control
							this.scintillaEditor = new Scintilla.ScintillaControl(ResourceHelper.GetSciLexerDllPath(_cfgConfig));
							this.scintillaEditor.Configuration = null;
							this.scintillaEditor.ConfigurationLanguage = null;
							this.scintillaEditor.Dock = DockStyle.Fill;
							this.scintillaEditor.LegacyConfiguration = null;
							this.scintillaEditor.Location = new Point(0, 24);
							this.scintillaEditor.Name = "scintillaEditor";
							this.scintillaEditor.Size = new Size(776, 493);
							this.scintillaEditor.SmartIndentingEnabled = false;
							this.scintillaEditor.KeyPress += new KeyPressEventHandler(TextBox1_Keypress);
							this.scintillaEditor.TabIndex = 1;
							// SCiTE
							FileInfo currentApp = new FileInfo(Application.ExecutablePath);
							FileInfo file = new FileInfo( currentApp.Directory.FullName + Config.LocalPlatformSep + "resources" + Config.LocalPlatformSep + "SCi" + Config.LocalPlatformSep + "Configuration" + Config.LocalPlatformSep + "global.properties" );
							if (file.Exists)
							{
								properties = new SciTEProperties();
								properties.Load(file);
								scintillaConfig = new Scintilla.Configuration.ScintillaConfig(properties);
							}
							this.scintillaEditor.SmartIndentingEnabled = true;
							this.scintillaEditor.Configuration = scintillaConfig;
							// Printing
							printDocument = new Scintilla.Printing.PrintDocument(scintillaEditor);
							printDocument.DefaultPageSettings = pageSettings = new Scintilla.Printing.PageSettings();

							// Controls are re-added in the same order as in InitializeComponent,
							// which docking uses to put label4 on top and the editor below it.
							this.panel4.SuspendLayout();
							this.panel4.Controls.Clear();
							this.panel4.Controls.Add(this.scintillaEditor);
							this.panel4.Controls.Add(this.label4);
							this.panel4.ResumeLayout(true);

							// Line endings are brought to CRLF for display: "a\r\nb" becomes "a\nb",
							// then "a\r\nb"; Unix "a\nb" ends the same way, and blank lines are kept.
							this.textBox1.Text = result.Replace("\r\n","\n").Replace("\r","\n").Replace("\n", "\r\n"); // Allow unix only files
							this.scintillaEditor.Text = result.Replace("\r\n","\n").Replace("\r","\n").Replace("\n", "\r\n");
							this.textBox1.Enabled = true;
							// Set only after the text is shown, so a failed load leaves the save
							// target unchanged.
							_strFile = pstrFile;
							string ext =  null;
							// A leading "/" marks a Unix path: "/opt/app/run.sh" gives "run.sh";
							// otherwise the text after the last backslash is taken, and a path
							// without one is kept whole.
							if (pstrFile.StartsWith("/"))
							{
								_strFilename = pstrFile.Substring(pstrFile.LastIndexOf("/") + 1);
							}
							else
							{
								_strFilename = pstrFile.Substring(pstrFile.LastIndexOf(@"\") + 1);
							}

							labelServerVersion.Text = _strFilename;
							// IndexOf > 0 means a name with only a leading dot, such as
							// ".profile", gets no language; "a.b.SQL" gives the extension "sql".
							if (_strFilename.IndexOf(".") > 0)
							{
								ext = _strFilename.Substring(_strFilename.LastIndexOf(".") + 1).ToLower(); 
								string language = properties.GetLanguageFromExtension(ext);
								// With no matching language the editor keeps its default settings.
								if (language != null)
								{
									this.scintillaEditor.ConfigurationLanguage = language;
								}
							}
						}
					}
					catch (Exception ex)
					{
						// Failures while reading or building the editor land here; the temporary
						// copy is still deleted afterwards.
						_scopePane.Console.FastDialog.CloseAlert();
						_scopePane.Console.SetStatusText( _txtHelper.GetText( "errLoadFile" ) );
						MessageBox.Show(_txtHelper.GetText( "errLoadFile" ) + Config.LocalPlatformBr + ex.Message, 
							_txtHelper.GetText( "msgLoadFile" ), 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					try
					{
						File.Delete( pathcopy );
					}
					catch (Exception ex)
					{
						// A failed delete is only logged, so the load still counts as done.
						_cfgConfig.MODULETRACE.Error( ex );
					}
				}
				else
				{
					_scopePane.Console.FastDialog.CloseAlert();
					_scopePane.Console.SetStatusText( _txtHelper.GetText( "errLoadFile" ) );
					MessageBox.Show(_txtHelper.GetText( "errLoadFile" ) + Config.LocalPlatformBr + pstrFile + Config.LocalPlatformBr + temp, 
						_txtHelper.GetText( "msgLoadFile" ), 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			server.Close();
			_scopePane.Console.FastDialog.CloseAlert();
		}

		/// <summary>
		/// Writes the editor text to _strFile over a client connection that the using block
		/// disposes.
		/// </summary>
		public void ClickMnuSave(object sender, System.EventArgs e)
		{
			_scopePane.Console.FastDialog.Alert( IConsoleAlertIcon.Info, _txtHelper.GetText( "msgSaveFile" ) );
			using (ISadFsq server = ClientBuilder.NewSadfsq(_serveur, _cfgConfig))
			{
				string temp = server.Connect();
				if (temp != AdxServer.CST_RESPONSE_OK)
				{
					_scopePane.Console.FastDialog.CloseAlert();
					_scopePane.Console.SetStatusText( _txtHelper.GetText( "errCanConnect" ) );
					MessageBox.Show(_txtHelper.GetText( "errCanConnect" ) + Config.LocalPlatformBr + temp, 
						_txtHelper.GetText( "msgLoadScriptFile" ), 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					if (server.Platform == ConfigCST.CST_UNIX )
					{
						// Reverses the CRLF normalization done at load time for Unix servers, e.g.
						// "a\r\nb" is sent as "a\nb"; other platforms get the text as shown.
						temp = server.PutFile( _strFile, this.scintillaEditor.Text.Replace("\r\n", "\n") );
					}
					else
					{
						temp = server.PutFile( _strFile, this.scintillaEditor.Text );
					}
					if (temp == AdxServer.CST_RESPONSE_OK)
					{
						// Resetting the label removes the "*" that marked the unsaved edits.
						labelServerVersion.Text = _strFilename;
						HasBeenModified = false;
					}
					else
					{
						_scopePane.Console.FastDialog.CloseAlert();
						_scopePane.Console.SetStatusText( _txtHelper.GetText( "errLoadFile" ) );
						MessageBox.Show(_txtHelper.GetText( "errLoadFile" ) + Config.LocalPlatformBr + _strFile + Config.LocalPlatformBr + temp, 
							_txtHelper.GetText( "msgLoadScriptFile" ), 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			_scopePane.Console.FastDialog.CloseAlert();
		}

		/// <summary>
		/// Marks the text as modified and appends "*" once, e.g. "run.sh" becomes "run.sh*".
		/// </summary>
		protected virtual void TextBox1_Keypress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			HasBeenModified = true;
			if (labelServerVersion.Text.EndsWith("*") == false)
			{
				labelServerVersion.Text = _strFilename + "*";
			}
		}

		protected virtual void Listview_SelectedIndexChange(object sender, System.EventArgs e)
		{
			try
			{
				// SelectedItems[0] throws when the selection becomes empty, and the empty catch
				// below ignores that case.
				string selectedFile = (string)listView1.SelectedItems[0].Tag;

				if (HasBeenModified)
				{
					if (MessageBox.Show( _txtHelper.GetText( "msgConfirmAsk" ),
						_txtHelper.GetText( "titConfirmAsk" ), 
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// The flag is cleared before loading because LoadFile itself does not
						// reset it; answering No keeps the old text and its modified state.
						HasBeenModified = false;
						LoadFile(selectedFile);
					}
				}
				else
				{
					LoadFile(selectedFile);
				}
			}
			catch 
			{
			}
		}
		#endregion
	}
}
