/*
 * Shows, edits and saves the script and trace files in a solution's database script and trace
 * directories on a remote server. Launch calls LoadFiles, which lists both directories through a
 * remote file-service client and fills the left list with files whose extensions it recognises.
 * Selecting an item calls LoadFile, which copies the file to a local temp file and shows it in the
 * Scintilla editor. A keypress sets the shared _bModified flag and adds an asterisk to the
 * selected item. Save writes the editor text back to the path in _strCurrentFile and reloads it,
 * while Refresh, selection changes and Release ask before discarding the change.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using Scintilla;
using Scintilla.Configuration;
using Scintilla.Configuration.SciTE;
using Scintilla.Printing;
using Scintilla.Legacy.Configuration;

namespace BeldeLix.Console.Solution.ResultPanes
{
  /// <summary>
  /// Panneau d'édition des scripts et traces de la base de données.
  /// </summary>
  public class SolutionSqlScriptsPanel : SolutionPanelBase
	{
    /// <summary>
    /// Set by the first keypress after a load and cleared by a successful save, a confirmed switch
    /// or LoadFiles; while it is set, the item that was selected at that keypress carries one
    /// trailing '*'.
    /// </summary>
    private bool _bModified = false;
    /// <summary>
    /// Remote path of the file in the editor, or empty when none is loaded; Save uses it as its
    /// target, and LoadFile sets it only after a successful read.
    /// </summary>
    private string _strCurrentFile = "";
    private readonly PrintDocument printDocument;
    private PageSettings pageSettings;

    /// <summary>
    /// Both stay null when global.properties is missing; the editor then gets a null configuration,
    /// and LoadFile skips language detection through its null-conditional call.
    /// </summary>
    private ScintillaConfig scintillaConfig;
    private SciTEProperties properties;

    /// <summary>
    /// Variable nécessaire au concepteur.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Panel panel5;
    private System.Windows.Forms.ListView listView1;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox textBox1;
    private System.Windows.Forms.Panel panel4;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Splitter splitter1;
    /// <summary>
    /// imglist1 holds 32x32 icons and imglist2 holds 16x16 icons; the constructor fills both, and
    /// the position of each image is the index the rest of the class uses.
    /// </summary>
    private System.Windows.Forms.ImageList imglist1;
    private System.Windows.Forms.ImageList imglist2;
    private Scintilla.ScintillaControl scintillaEditor;

    /// <summary>
    /// Fills the two image lists in a fixed order, sets the localised texts, then loads syntax
    /// highlighting from global.properties beside the executable when that file exists.
    /// </summary>
    public SolutionSqlScriptsPanel(ModuleSolution pmodSolution, IAdxSolution padxSol, Config pConfig) : 
      base( pmodSolution, padxSol, pConfig)
    {
      //
      // Requis pour la prise en charge du Concepteur Windows Forms
      //
      InitializeComponent();

      labelMainTitle.Text = _txtHelper.GetText("tbcScripts");

      // Order sets the indexes: label4 shows image 0 and pictureBox1 shows image 1.
      imglist1.Images.Add((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "txt32.ico", _cfgConfig));
      imglist1.Images.Add((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "warning32.ico", _cfgConfig));
      label4.ImageIndex = 0;
      pictureBox1.Image = imglist1.Images[1];

      // Add order is the image index that LoadFiles passes for each extension, e.g. .sh -> 0, .sql
      // -> 2, .tra -> 5, .ora -> 6, .reg -> 7; LoadFiles passes no extension index 1.
      imglist2.Images.Add((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "shell16.ico", _cfgConfig));
      imglist2.Images.Add((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "txt16.ico", _cfgConfig));
      imglist2.Images.Add((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "sql16.ico", _cfgConfig));
      imglist2.Images.Add((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "bat16.ico", _cfgConfig));
      imglist2.Images.Add((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "traces16.ico", _cfgConfig));
      imglist2.Images.Add((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "trace16.ico", _cfgConfig));
      imglist2.Images.Add((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "ora32.ico", _cfgConfig));
      imglist2.Images.Add((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "reg16.ico", _cfgConfig));

      label6.Text = _txtHelper.GetText("lblWarning");
      label5.Text = _txtHelper.GetText("wngModifScripts");

      icoSol.Image = ((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "dbfiles32.ico", _cfgConfig)).ToBitmap();

      // charger la configuration pour le syntaxique
      var pathapp = new FileInfo(Application.ExecutablePath);
      // Path is built from the executable's directory with backslash separators.
      var fic = new FileInfo(pathapp.Directory.FullName + @"\resources\SCi\Configuration\global.properties");
      if (fic.Exists)
      {
        properties = new SciTEProperties();
        properties.Load(fic);
        scintillaConfig = new ScintillaConfig(properties);
      }
      // Overrides the false value that InitializeComponent sets on the editor.
      scintillaEditor.SmartIndentingEnabled = true;

      // appliquer la configuration
      scintillaEditor.Configuration = scintillaConfig;

      // The print document wraps the editor, and its default page settings are also kept in
      // pageSettings.
      printDocument = new PrintDocument(scintillaEditor)
      {
        DefaultPageSettings = (pageSettings = new PageSettings())
      };
    }


    #region Generated code
    
    /// <summary>
    /// Méthode requise pour la prise en charge du Concepteur - ne modifiez pas
    /// le contenu de cette méthode avec l'éditeur de code.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      scintillaEditor = new ScintillaControl(ResourceHelper.GetSciLexerDllPath(_cfgConfig));
      panel3 = new System.Windows.Forms.Panel();
      listView1 = new System.Windows.Forms.ListView();
      panel5 = new System.Windows.Forms.Panel();
      label6 = new System.Windows.Forms.Label();
      pictureBox1 = new System.Windows.Forms.PictureBox();
      label5 = new System.Windows.Forms.Label();
      splitter1 = new System.Windows.Forms.Splitter();
      panel4 = new System.Windows.Forms.Panel();
      textBox1 = new System.Windows.Forms.TextBox();
      label4 = new System.Windows.Forms.Label();
      imglist1 = new System.Windows.Forms.ImageList(components);
      imglist2 = new System.Windows.Forms.ImageList(components);
      panel1.SuspendLayout();
      panelMain.SuspendLayout();
      panel3.SuspendLayout();
      panel5.SuspendLayout();
      panel4.SuspendLayout();
      SuspendLayout();
      // 
      // panelMain
      // 
      panelMain.AutoScroll = true;
      panelMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      panelMain.DockPadding.All = 3;
      panelMain.Controls.Add(panel4);
      panelMain.Controls.Add(splitter1);
      panelMain.Controls.Add(panel3);
      // 
      // panel3
      // 
      panel3.Controls.Add(listView1);
      panel3.Controls.Add(panel5);
      panel3.Dock = System.Windows.Forms.DockStyle.Left;
      panel3.Location = new System.Drawing.Point(0, 0);
      panel3.Name = "panel3";
      panel3.Size = new System.Drawing.Size(212, 432);
      panel3.TabIndex = 0;
      // 
      // listView1
      // 
      listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      listView1.Dock = System.Windows.Forms.DockStyle.Fill;
      listView1.FullRowSelect = true;
      listView1.HideSelection = false;
      listView1.MultiSelect = false;
      listView1.Location = new System.Drawing.Point(0, 0);
      listView1.Name = "listView1";
      listView1.SelectedIndexChanged += Listview_SelectedIndexChange;
      listView1.Size = new System.Drawing.Size(212, 320);
      listView1.SmallImageList = imglist2;
      listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
      listView1.TabIndex = 1;
      listView1.View = System.Windows.Forms.View.List;
      // 
      // panel5
      // 
      panel5.BackColor = System.Drawing.Color.White;
      panel5.Controls.Add(label6);
      panel5.Controls.Add(pictureBox1);
      panel5.Controls.Add(label5);
      panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
      panel5.Location = new System.Drawing.Point(0, 320);
      panel5.Name = "panel5";
      panel5.Size = new System.Drawing.Size(212, 112);
      panel5.TabIndex = 0;
      // 
      // label6
      // 
      label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      label6.Location = new System.Drawing.Point(56, 16);
      label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
      label6.Name = "label6";
      label6.Size = new System.Drawing.Size(126, 18);
      label6.TabIndex = 2;
      label6.Text = "label6";
      // 
      // pictureBox1
      // 
      pictureBox1.BackColor = System.Drawing.Color.Transparent;
      pictureBox1.Location = new System.Drawing.Point(8, 8);
      pictureBox1.Name = "pictureBox1";
      pictureBox1.Size = new System.Drawing.Size(32, 32);
      pictureBox1.TabIndex = 1;
      pictureBox1.TabStop = false;
      // 
      // label5
      // 
      label5.Location = new System.Drawing.Point(8, 56);
      label5.Name = "label5";
      label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
      label5.Size = new System.Drawing.Size(192, 46);
      label5.TabIndex = 0;
      label5.Text = "label5";
      // 
      // splitter1
      // 
      splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      splitter1.Location = new System.Drawing.Point(212, 0);
      splitter1.MinSize = 212;
      splitter1.Name = "splitter1";
      splitter1.Size = new System.Drawing.Size(3, 432);
      splitter1.TabIndex = 0;
      splitter1.TabStop = false;
      // 
      // panel4
      // 
      panel4.Controls.Add(scintillaEditor);
      panel4.Controls.Add(label4);
      panel4.Dock = System.Windows.Forms.DockStyle.Fill;
      panel4.Location = new System.Drawing.Point(215, 0);
      panel4.Name = "panel4";
      panel4.Size = new System.Drawing.Size(365, 432);
      panel4.TabIndex = 1;
      // 
      // textBox1
      // 
      textBox1.AcceptsReturn = true;
      textBox1.AcceptsTab = true;
      textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      textBox1.Location = new System.Drawing.Point(0, 40);
      textBox1.Multiline = true;
      textBox1.Name = "textBox1";
      textBox1.Enabled = false;
      textBox1.KeyPress += TextBox1_Keypress;
      textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      textBox1.Size = new System.Drawing.Size(365, 392);
      textBox1.TabIndex = 1;
      // 
      // scintillaEditor
      // 
      scintillaEditor.Configuration = null;
      scintillaEditor.ConfigurationLanguage = null;
      scintillaEditor.Dock = System.Windows.Forms.DockStyle.Fill;
      scintillaEditor.LegacyConfiguration = (Scintilla.Legacy.Configuration.Scintilla)null;
      scintillaEditor.Location = new System.Drawing.Point(0, 24);
      scintillaEditor.Name = "scintillaEditor";
      scintillaEditor.Size = new System.Drawing.Size(776, 493);
      scintillaEditor.SmartIndentingEnabled = false;
      scintillaEditor.KeyPress += TextBox1_Keypress;
      scintillaEditor.TabIndex = 1;
      // 
      // label4
      // 
      label4.BackColor = System.Drawing.SystemColors.ControlDark;
      label4.Dock = System.Windows.Forms.DockStyle.Top;
      label4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      label4.ImageList = imglist1;
      label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
      label4.Location = new System.Drawing.Point(0, 0);
      label4.Name = "label4";
      label4.Size = new System.Drawing.Size(365, 40);
      label4.TabIndex = 0;
      label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // imglist1
      // 
      imglist1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      imglist1.ImageSize = new System.Drawing.Size(32, 32);
      imglist1.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // imglist2
      // 
      imglist2.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      imglist2.ImageSize = new System.Drawing.Size(16, 16);
      imglist2.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // SolutionSqlScriptsPanel
      // 
      Name = "SolutionSqlScriptsPanel";
      panel1.ResumeLayout(false);
      panelMain.ResumeLayout(false);
      panel3.ResumeLayout(false);
      panel5.ResumeLayout(false);
      panel4.ResumeLayout(false);
      panel4.PerformLayout();
      ResumeLayout(false);

    }


    #endregion

    ///<summary>Chargement des informations</summary>
    public override bool Load()
    {
      // Does no work; the listing happens in Launch.
      return true;
    }

    ///<summary>Launch Scripts Panel</summary>
    public override void Launch()
    {
      // Each launch rebuilds the list from the server and clears the editor.
      LoadFiles();
    }

    ///<summary>Release du panel courant</summary>
    public override bool Release()
    {
      // Returns false only when there are unsaved edits and the user answers No; otherwise the
      // panel may be left.
      if (_bModified)
      {
        if (System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("msgConfirmAsk"), _txtHelper.GetText("titConfirmAsk"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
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

    #region "internal fucntions"

    /// <summary>
    /// Checks the server, opens a file-service client, copies the remote file to a temp file, shows
    /// its text in the editor and records the path. Each failure shows a message and leaves the
    /// editor and _strCurrentFile as they were.
    /// </summary>
    private void LoadFile(string pstrFile)
    {
      string sRet = "";
      string sFileTmp = "";

      IServer adxsrv = ServerProvider.GetServer(_adxSolution.ComponentDatabase.ServerName, _cfgConfig);
      if (!_solutionCtrl.LoadServer(adxsrv, _cfgConfig))
      {
        _solutionScopePane.Console.SetStatusText(_txtHelper.GetText("errCanConnect"));
        System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("errCanConnect"), _txtHelper.GetText("msgLoadScriptFile"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        return;
      }

      _solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, _txtHelper.GetText("msgLoadScriptFile"));

      ISadFsq adxSadFsq = ClientBuilder.NewSadfsq(adxsrv, _cfgConfig);

      sRet = adxSadFsq.Connect();
      if (sRet != AdxServer.CST_RESPONSE_OK)
      {
        _solutionScopePane.Console.FastDialog.CloseAlert();
        _solutionScopePane.Console.SetStatusText(_txtHelper.GetText("errCanConnect"));
        System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("errCanConnect") + Config.LocalPlatformBr + sRet, _txtHelper.GetText("msgLoadScriptFile"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
      }
      else
      {
        // Temp name is the temp directory, the platform separator, a random non-negative integer
        // and ".dat", e.g. "123456.dat".
        sFileTmp = ResourceHelper.GetTempDirectory(_cfgConfig) + Config.LocalPlatformSep + Convert.ToString(Config.RANDOM_GENERATOR.Next()) + ".dat";
        sRet = adxSadFsq.GetFile(pstrFile, sFileTmp);
        if (sRet == AdxServer.CST_RESPONSE_OK)
        {
          // The reader is disposed before File.Delete below, so the temp file is no longer held
          // open when it is deleted.
          using (StreamReader objRdr = new StreamReader(sFileTmp))
          {
            var strContent = objRdr.ReadToEnd();
            // Line endings are normalised before display: "\r\n" first becomes "\n", then lone "\r"
            // becomes "\n", then "\r\n", so CRLF, LF and lone CR files all reach the editor with CRLF endings.
            textBox1.Text = strContent.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");
            scintillaEditor.Text = strContent.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");
            textBox1.Enabled = true;
            scintillaEditor.Enabled = true;
            _strCurrentFile = pstrFile;
            string strNameFile = null;
            // Paths starting with "/" split on '/', all others on '\': "/u/scr/crdb.sql" ->
            // "crdb.sql", "D:\db\init.ora" -> "init.ora"; with no separator LastIndexOf gives -1
            // and the whole string is kept.
            if (pstrFile.StartsWith("/"))
              strNameFile = pstrFile.Substring(pstrFile.LastIndexOf("/") + 1);
            else
              strNameFile = pstrFile.Substring(pstrFile.LastIndexOf("\\") + 1);

            string extension = null;
            // A dot must follow at least one character, so ".profile" gets no extension; "a.b.sql"
            // gives "sql" from the last dot.
            if (strNameFile.IndexOf(".") > 0)
            {
              extension = strNameFile.Substring(strNameFile.LastIndexOf(".") + 1).ToLower();
              // With no properties or no match, the editor keeps its previous language.
              string language = properties?.GetLanguageFromExtension(extension);
              if (language != null)
              {
                scintillaEditor.ConfigurationLanguage = language;
              }
            }
          }
          // A failed delete is only written to the module trace; the loaded file stays shown.
          try
          {
            File.Delete(sFileTmp);
          }
          catch (Exception e)
          {
            _cfgConfig.MODULETRACE.Error(e);
          }
        }
        else
        {
          _solutionScopePane.Console.FastDialog.CloseAlert();
          _solutionScopePane.Console.SetStatusText(_txtHelper.GetText("errLoadFile"));
          System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("errLoadFile") + Config.LocalPlatformBr + pstrFile + Config.LocalPlatformBr + sRet, _txtHelper.GetText("msgLoadScriptFile"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
      }
      // Close runs on every path once a client exists; on error paths the alert was already closed
      // above.
      adxSadFsq.Close();

      _solutionScopePane.Console.FastDialog.CloseAlert();
    }

    /// <summary>
    /// Returns CST_RESPONSE_NOK when the server cannot be loaded, otherwise the Connect error or
    /// the PutFile result; Save_ButtonClick treats only CST_RESPONSE_OK as success.
    /// </summary>
    private string SaveFile(string pstrFile, string pstrContent)
    {
      IServer adxsrv = ServerProvider.GetServer(_adxSolution.ComponentDatabase.ServerName, _cfgConfig);
      if (!_solutionCtrl.LoadServer(adxsrv, _cfgConfig))
      {
        _solutionScopePane.Console.SetStatusText(_txtHelper.GetText("errCanConnect"));
        System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("errCanConnect"), _txtHelper.GetText("msgSaveScriptFile"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        return AdxServer.CST_RESPONSE_NOK;
      }
      _solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, _txtHelper.GetText("msgSaveScriptFile"));

      string sRet;
      // The using block disposes the client on the early return after a failed connect as well.
      using (ISadFsq adxSadFsq = ClientBuilder.NewSadfsq(adxsrv, _cfgConfig))
      {
        sRet = adxSadFsq.Connect();
        if (sRet != AdxServer.CST_RESPONSE_OK)
        {
          _solutionScopePane.Console.FastDialog.CloseAlert();
          _solutionScopePane.Console.SetStatusText(_txtHelper.GetText("errCanConnect"));
          System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("errCanConnect") + Config.LocalPlatformBr + sRet, _txtHelper.GetText("msgSaveScriptFile"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
          return sRet;
        }

        // The editor text uses CRLF, so on Unix it is turned into LF; other platforms receive
        // CRLF.
        if (adxSadFsq.Platform == ConfigCST.CST_UNIX)
          pstrContent = pstrContent.Replace("\r\n", "\n");

        // Content is written as ISO-8859-1.
        sRet = adxSadFsq.PutFile(pstrFile, pstrContent, AdxServer.ENCODING_ISO_8859_1);
        if (sRet != AdxServer.CST_RESPONSE_OK)
        {
          _solutionScopePane.Console.FastDialog.CloseAlert();
          _solutionScopePane.Console.SetStatusText(_txtHelper.GetText("errSaveFile"));
          System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("errSaveFile") + Config.LocalPlatformBr + pstrFile + Config.LocalPlatformBr + sRet, _txtHelper.GetText("msgSaveScriptFile"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
      }

      // On a connect failure the method returned above after closing the alert itself.
      _solutionScopePane.Console.FastDialog.CloseAlert();

      return sRet;
    }

    /// <summary>
    /// Wraps the value in single quotes and turns each embedded quote into '\'' (close, escaped
    /// quote, reopen), e.g. it's -&gt; 'it'\''s'; null or empty gives "".
    /// </summary>
    private static string QuoteUnixArg(string pstrValue)
    {
      return string.IsNullOrEmpty(pstrValue) ? "" : "'" + pstrValue.Replace("'", "'\\''") + "'";
    }

    /// <summary>
    /// Wraps the value in double quotes, e.g. C:\db scr -&gt; "C:\db scr"; null or empty gives "".
    /// </summary>
    private static string QuoteDosArg(string pstrValue)
    {
      return string.IsNullOrEmpty(pstrValue) ? "" : "\"" + pstrValue + "\"";
    }

    /// <summary>
    /// Works only when the manualconf key is absent or equals "False" ignoring case; otherwise it
    /// does nothing and the list and editor keep what they had.
    /// </summary>
    private void LoadFiles()
    {
      string sRet = "";
      string sPath = "";

      string strConstr;
      string strConInfo;

      if (_adxSolution.ComponentDatabase.ContainsKey("component.database.manualconf") == false ||
          String.Compare(_adxSolution.ComponentDatabase.GetStringValue("component.database.manualconf"), "False", StringComparison.OrdinalIgnoreCase) == 0)
      {
        IServer adxsrv = ServerProvider.GetServer(_adxSolution.ComponentDatabase.ServerName, _cfgConfig);
        if (!_solutionCtrl.LoadServer(adxsrv, _cfgConfig))
        {
          _solutionScopePane.Console.SetStatusText(_txtHelper.GetText("errCanConnect"));
          System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("errCanConnect"), _txtHelper.GetText("msgLoadScriptsFiles"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
          return;
        }

        _solutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, _txtHelper.GetText("msgLoadScriptsFiles"));

        ISadFsq adxSadFsq = ClientBuilder.NewSadfsq(adxsrv, _cfgConfig);

        sRet = adxSadFsq.Connect();
        if (sRet != AdxServer.CST_RESPONSE_OK)
        {
          _solutionScopePane.Console.FastDialog.CloseAlert();
          _solutionScopePane.Console.SetStatusText(_txtHelper.GetText("errCanConnect"));
          System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("errCanConnect") + Config.LocalPlatformBr + sRet, _txtHelper.GetText("msgLoadScriptsFiles"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
        else
        {
          // Recupère le contenu du fichier de conf
          if (_adxSolution.ComponentDatabase.Type == "ORACLE")
          {
            // ORACLE uses the oradirscr script directory and other types use sqldirscr; both use
            // dbdirtra for traces.
            strConstr = _adxSolution.ComponentDatabase.GetStringValue("database.lornetro.oradirscr");
            strConInfo = _adxSolution.ComponentDatabase.GetStringValue("database.lornetro.dbdirtra");
          }
          else
          {
            strConstr = _adxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqldirscr");
            strConInfo = _adxSolution.ComponentDatabase.GetStringValue("database.lornetro.dbdirtra");
          }

          // Editor and state are reset before listing, so no file from a previous listing can be
          // saved from the new one.
          textBox1.Text = "";
          scintillaEditor.Text = "";
          textBox1.Enabled = false;
          scintillaEditor.Enabled = false;
          _bModified = false;
          _strCurrentFile = "";
          // Paired with EndUpdate after sorting, so the list redraws once.
          listView1.BeginUpdate();
          listView1.Items.Clear();

          // Script directory first, then trace directory; sPath is reset on each pass and stored
          // in each item's Tag.
          var dirArr = new [] {strConstr, strConInfo};
          foreach (var strParm in dirArr)
          {
            string sErr = "";

            // On limite maintenant la recherche au répertoires strParm. C'est pour éviter de remonter les répertoires "secteurs"
            string fileListing = "";
            if (adxSadFsq.Platform == ConfigCST.CST_UNIX)
            {
              // ls -F marks directories with '/', which grep removes; the '*', '@' and '|' markers
              // it adds to other entries are handled below.
              sRet = adxSadFsq.RunUnixCmd("ls -F " + QuoteUnixArg(strParm) + "| grep -v \"/\"", false, out fileListing, out sErr);
              sPath = strParm + "/";
            }
            else
            {
              // /A:-D leaves out directories and /B gives bare names, one per line.
              sRet = adxSadFsq.RunDosCmd("dir /A:-D /B " + QuoteDosArg(strParm), out fileListing, out sErr);
              sPath = strParm + "\\";
            }

            // Any text on stderr counts as a failure even when the command returned OK.
            if (sRet != AdxServer.CST_RESPONSE_OK || sErr != "")
            {
              // A trace-directory error is not shown while the database component status is
              // UNKNOW; script-directory errors are always shown. In every failure case the pass
              // adds nothing and the loop goes on.
              if ((strParm != strConInfo) || (_adxSolution.ComponentDatabase.Status != CAdxComponentStatus.UNKNOW))
              {
                _solutionScopePane.Console.FastDialog.CloseAlert();
                string sDirectory = string.Format(_txtHelper.GetText("errLoadFolders"), this._adxSolution.ComponentApplication?.Path,
                                                this._adxSolution.ComponentApplication?.ServerName);
                _solutionScopePane.Console.SetStatusText(sDirectory);
                System.Windows.Forms.MessageBox.Show(sDirectory + Config.LocalPlatformBr + sRet +
                                                     Config.LocalPlatformBr + sErr + Config.LocalPlatformBr + strParm, _txtHelper.GetText("msgLoadScriptsFiles"),
                                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
              }
            }
            else
            {
              var fileReader = new StringReader(fileListing);
              string scriptfile;
              while ((scriptfile = fileReader.ReadLine()) != null)
              {
                // Removes ls -F markers, e.g. "start.sh*" -> "start.sh" and "link.sql@" ->
                // "link.sql".
                var trimmedFile = scriptfile.Trim().TrimEnd('*').TrimEnd('@');
                // Entries ending in '|' and names without a dot are skipped.
                if (!trimmedFile.EndsWith("|") && trimmedFile.IndexOf('.') != -1)
                {
                  var arrayFile = trimmedFile.Split(new[] { '.' });
                  // Only the last dot segment counts, compared in upper case: "backup.SQL" ->
                  // "SQL" -> image 2; extensions not listed here, such as .txt, are left out.
                  switch (arrayFile[arrayFile.Length - 1].ToUpper())
                  {
                    case "SH":
                      listView1.Items.Add(new ListViewItem(trimmedFile, 0) { Tag = sPath + trimmedFile });
                      break;
                    case "ORA":
                      listView1.Items.Add(new ListViewItem(trimmedFile, 6) { Tag = sPath + trimmedFile });
                      break;
                    case "SQL":
                      listView1.Items.Add(new ListViewItem(trimmedFile, 2) { Tag = sPath + trimmedFile });
                      break;
                    case "CMD":
                    case "BAT":
                      listView1.Items.Add(new ListViewItem(trimmedFile, 3) { Tag = sPath + trimmedFile });
                      break;
                    case "LOG":
                      listView1.Items.Add(new ListViewItem(trimmedFile, 4) { Tag = sPath + trimmedFile });
                      break;
                    case "REG":
                      listView1.Items.Add(new ListViewItem(trimmedFile, 7) { Tag = sPath + trimmedFile });
                      break;
                    case "TRA":
                      listView1.Items.Add(new ListViewItem(trimmedFile, 5) { Tag = sPath + trimmedFile });
                      break;
                  }
                }
              }
            }
          }

          // Sorts ascending, as set by the Sorting property.
          listView1.Sort();

          listView1.EndUpdate();
        }

        // Runs whether or not the connection succeeded.
        adxSadFsq.Close();

        _solutionScopePane.Console.FastDialog.CloseAlert();
      }
    }

    #endregion

    #region Protected Functions

    /// <summary>
    /// Save, a separator, Refresh and Help, using the same handlers as the toolbar.
    /// </summary>
    protected override void ConstructActionMenu()
    {
      CMenuEntry actSave = new CMenuEntry(_txtHelper.GetText("btnSave"), (System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "save16.ico", _cfgConfig));
      actSave.Clicked += Save_ButtonClick;
      CMenuEntry actSep1 = new CMenuEntry();
      actSep1.Separator = true;
      CMenuEntry actRefresh = new CMenuEntry(_txtHelper.GetText("btnRefresh"), (System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig));
      actRefresh.Clicked += Refresh_ButtonClick;
      CMenuEntry actHelp = new CMenuEntry(_txtHelper.GetText("btnHelp"), (System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), new EventHandler(HelpSolution));

      _actionMenu = new[] { actSave, actSep1, actRefresh, actHelp};
    }

    /// <summary>
    /// Same four entries and handlers as the action menu, with tooltips and text.
    /// </summary>
    protected override void ContructActionToolBar()
    {
      CToolBarButton tbbSave = new CToolBarButton((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "save16.ico", _cfgConfig));
      tbbSave.Clicked += Save_ButtonClick;
      tbbSave.ToolTipText = _txtHelper.GetText("tipScriptsSave");
      tbbSave.Text = _txtHelper.GetText("btnScriptsSave");
      CToolBarButton tbbSep1 = new CToolBarButton();
      tbbSep1.Separator = true;
      CToolBarButton tbbRefresh = new CToolBarButton((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig));
      tbbRefresh.Clicked += Refresh_ButtonClick;
      tbbRefresh.ToolTipText = _txtHelper.GetText("tipRefreshSolution");
      CToolBarButton tbbHelp = new CToolBarButton((System.Drawing.Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), new EventHandler(HelpSolution));
      tbbHelp.Text = _txtHelper.GetText("btnHelp");
      tbbHelp.ToolTipText = _txtHelper.GetText("tipHelp");

      _actionToolBar = new[] { tbbSave, tbbSep1, tbbRefresh, tbbHelp };
    }

    protected override SolutionScreenType ScreenType
    {
      get { return SolutionScreenType.SCRIPTS; }
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// Any key press, even one that leaves the text unchanged, counts as a change; only the first
    /// one adds the '*'. With no selected item, SelectedItems[0] throws, the catch ignores it and
    /// _bModified stays false.
    /// </summary>
    protected virtual void TextBox1_Keypress(object sender, KeyPressEventArgs e)
    {
      try
      {
        if (!_bModified)
        {
          listView1.SelectedItems[0].Text = listView1.SelectedItems[0].Text + "*";
          _bModified = true;
        }
      }
      catch { }
    }

    /// <summary>
    /// When nothing is selected SelectedItems[0] throws and the catch ignores the event. On No,
    /// nothing is loaded: the editor keeps the edited text and _strCurrentFile still names its
    /// file.
    /// </summary>
    protected virtual void Listview_SelectedIndexChange(object sender, EventArgs e)
    {
      try
      {
        string strFile = (string)listView1.SelectedItems[0].Tag;

        if (_bModified)
        {
          if (System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("msgConfirmAsk"), _txtHelper.GetText("titConfirmAsk"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
          {
            _bModified = false;
            // Strips the last character of any item containing '*'; the marker is only ever added
            // at the end.
            foreach (ListViewItem item in listView1.Items)
            {
              if (item.Text.IndexOf("*") != -1)
              {
                item.Text = item.Text.Substring(0, (item.Text.Length - 1));
              }
            }
            // Cleared first, so that if LoadFile fails no path remains for Save to write to.
            _strCurrentFile = "";
            LoadFile(strFile);
          }
        }
        else
        {
          LoadFile(strFile);
        }
      }
      catch { }
    }

    /// <summary>
    /// Does nothing unless there are edits; after a successful write it clears the markers and
    /// reloads the file, so the editor shows the stored text, e.g. with LF endings from a Unix
    /// server.
    /// </summary>
    protected void Save_ButtonClick(object sender, EventArgs e)
    {
      try
      {
        string strFile = _strCurrentFile;

        if (_bModified)
        {
          if (SaveFile(strFile, scintillaEditor.Text) == AdxServer.CST_RESPONSE_OK)
          {
            _bModified = false;
            foreach (ListViewItem item in listView1.Items)
            {
              if (item.Text.IndexOf("*") != -1)
              {
                item.Text = item.Text.Substring(0, (item.Text.Length - 1));
              }
            }
            _strCurrentFile = "";
            LoadFile(strFile);
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Load then Launch rebuild the list; LoadFiles itself clears _bModified and the editor. On No,
    /// nothing changes.
    /// </summary>
    protected override void Refresh_ButtonClick(object sender, EventArgs e)
    {
      if (_bModified)
      {
        if (System.Windows.Forms.MessageBox.Show(_txtHelper.GetText("msgConfirmAsk"), _txtHelper.GetText("titConfirmAsk"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
        {
          this.Load();
          this.Launch();
        }
      }
      else
      {
        this.Load();
        this.Launch();
      }
    }

    /// <summary>
    /// The help resource may be null, in which case nothing is shown; a new Button is passed to
    /// ShowHelpTopic as its control.
    /// </summary>
    public void HelpSolution(object sender, EventArgs e)
    {
      HelpObject ho = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, 
        @"ADX_Help_Install.chm", _cfgConfig);
      ho?.ShowHelpTopic(new Button(), @"CONSOLE/PROC.htm");
    }

    #endregion

  }
}
