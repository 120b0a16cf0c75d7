#region Using directives
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using BeldeLix.Console.Solution.Forms;
using BeldeLix.Console.Comm;
using BeldeLix.Console.ModulesCommons.ResultPanes;
using System.Text.RegularExpressions;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Solution;
using BeldeLix.Console.Solution.ResultPanes;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;
using System.Globalization;
#endregion

namespace BeldeLix.Console.Solution 
{
  /// <summary>
  /// <para>Title: SolutionCtrl</para>
  /// <para>Description: Module service class to the Solution module</para>
  /// </summary>
  public class SolutionCtrl : ModuleCtrl {

    #region Properties 


    /// <value>
    /// <para>ModuleSolutionScopePane</para>
    /// <para>Module</para>
    /// </value>
    private SolutionScopePane _moduleSolutionScopePane;

    /// <value>
    /// <para>ModuleSolution</para>
    /// <para>Module</para>
    /// </value>
    public ModuleSolution ModuleSolution { get; private set; }
    #endregion

    /// <summary>
    /// Constructor of <code>SolutionCtrl</code>
    /// </summary>
    /// <param name="pmoduleSolution"><para>pmoduleSolution</para><para>Local ModuleSolution</para></param>
    /// <param name="pmoduleSolutionScopePane"><para>pmoduleSolutionScopePane</para><para>Local ModuleSolutionScopePane</para></param>
    /// <param name="pcfgConfig"><para>pcfgConfig</para><para>La configuration</para></param>
    public SolutionCtrl(ModuleSolution pmoduleSolution, SolutionScopePane pmoduleSolutionScopePane, Config pcfgConfig) : base(pmoduleSolution, pmoduleSolutionScopePane, pcfgConfig) {
      ModuleSolution = pmoduleSolution;
      _moduleSolutionScopePane = pmoduleSolutionScopePane;
      _console = _moduleSolutionScopePane.Console;
      _cfgConfig = pcfgConfig;
      _traceHelper = _cfgConfig.MODULETRACE;
      _textHelper = ResourceHelper.GetText(_cfgConfig);
      ModuleCtrl.getSolutionListDelegate = new ModuleCtrl.GetSolutionList(ModuleSolution.GetSolutionList);
    }

    /// <summary>
    /// Supression de la solution du noeud de solution
    /// </summary>
    /// <param name="padxSol">Solution</param>
    /// <returns>Supression effectué</returns>
    public bool DelSolution(IAdxSolution padxSol) {
      _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": " + "[padxSol=\"" + padxSol + "\"]");

      // SetModulePanel(null) returning false means the current panel refused to close, so nothing
      // is deleted.
      if (_console.SetModulePanel(null)) {
        try {
          // A failure here is only logged. The scope pane is still rebuilt, and true is returned.
          ModuleSolution.DelSolution(padxSol);
        }
        catch (Exception e) {
          _traceHelper.Error(string.Format("Could not save Solutions : {0}", e));
        }
        _moduleSolutionScopePane.CreateElements();
        return true;
      }
      else {
        return false;
      }
    }

    /// <summary>
    /// Load solution from host
    /// </summary>
    /// <param name="padxSol">Solution</param>
    /// <returns>Opération effectuée</returns>
    public bool LoadSolution(IAdxSolution padxSol) {
      bool bNotRetreivedFlag;

      // This is captured before the solution is reloaded, because FromXml later replaces padxSol.
      // It records whether the version lookup below is needed.
      bNotRetreivedFlag = (padxSol.ComponentApplication == null || padxSol.ComponentDatabase == null || padxSol.ComponentRuntimeMain == null);
      _console.SetStatusText(_textHelper.GetText("msgLoadSolution"));
      _cfgConfig.MODULETRACE.Info(_textHelper.GetText("msgLoadSolution"));
      _cfgConfig.MODULETRACE.Info("[solution=\"" + padxSol.Name + "\",type=\"" + padxSol.Type + "\",server=\"" + padxSol.Server + "\",path=\"" + padxSol.ConfigPath + "\"]");

      IServer srvAdminX3 = ServerProvider.GetServer(padxSol.Server, _cfgConfig);
      if (!LoadServer(srvAdminX3, _cfgConfig)) {
        _console.SetStatusText(_textHelper.GetText("errCanGetSolution"));
        return false;
      }

      _console.FastDialog.Alert(IConsoleAlertIcon.Warning, _textHelper.GetText("msgLoadSolution"));

      CAdxSolutionList lstRawSol = null;
      string strResponse = "";
      using (IAdxAdmin AdxAdmin = ClientBuilder.NewAdxAdmin(srvAdminX3.GetHostName(), srvAdminX3.GetPort(), srvAdminX3.GetUser(), srvAdminX3.GetPwd(), _cfgConfig)) {
        strResponse = AdxAdmin.GetListSolutions(out lstRawSol);
        if (strResponse != AdxServer.CST_RESPONSE_OK) {
          _console.FastDialog.CloseAlert();
          SolutionHelper.ShowError(_textHelper.GetText("errCanGetListSolution") + Config.LocalPlatformBr + strResponse, _textHelper.GetText("msgLoadSolution"), _traceHelper);
          return false;
        }
      }

      IAdxSolution rawSol = null;
      //recherchez la solution raw chargé
      foreach (IAdxSolution rSol in lstRawSol.Values) {
        if (rSol.Name == padxSol.Name) {
          rawSol = rSol;
          break;
        }
      }

      //Recopy les propriété manquente sur la solution
      if (rawSol != null) {
        padxSol.Comment = rawSol.Comment;
        padxSol.ConfigPath = rawSol.ConfigPath;
        padxSol.Type = rawSol.Type;
        padxSol.Label = rawSol.Label;
        // raw has sometimes name without domain, the property Server must be set before assigning new hostnames
        padxSol.Server = Server.GetFullHostName(rawSol.Server, _cfgConfig);
        padxSol.Hostnames = rawSol.Hostnames;
        //sauve la solution chargé
        ModuleSolution.DelSolution(padxSol);
        ModuleSolution.GetSolutionList().Add(padxSol.Name, padxSol);
        ModuleSolution.SaveSolutions();
      }
      else {
        _console.FastDialog.CloseAlert();
        SolutionHelper.ShowError(_textHelper.GetText("errCanGetSolution") + Config.LocalPlatformBr + strResponse, _textHelper.GetText("msgLoadSolution"), _traceHelper);
        return false;
      }

      string strXmlSolFile = "";

      XmlDocument xmlSol = new XmlDocument();
      using (ISadFsq sadFsq = ClientBuilder.NewSadfsq(srvAdminX3, _cfgConfig)) {
        //Recuperer/Download du fichier distant "solution.xml" sur le client (section TEMP)
        strXmlSolFile = padxSol.ConfigPath + sadFsq.PfSeparator + "solution.xml";
        // A random file name in the temp folder keeps concurrent loads from overwriting each
        // other's copy. Two equal random numbers would still collide.
        string strLocalXmlSolFile = ResourceHelper.GetTempDirectory(_cfgConfig) + Config.LocalPlatformSep + Convert.ToString(Config.RANDOM_GENERATOR.Next()) + ".xml";
        if (sadFsq.GetFile(strXmlSolFile, strLocalXmlSolFile) != AdxServer.CST_RESPONSE_OK) {
          _console.FastDialog.CloseAlert();
          SolutionHelper.ShowError(_textHelper.GetText("errCanGetSolution") + Config.LocalPlatformBr + strXmlSolFile + Config.LocalPlatformBr + strResponse, _textHelper.GetText("msgLoadSolution"), _traceHelper);
          return false;
        }
        //Loading the XML content
        try {
          xmlSol.Load(strLocalXmlSolFile);
        }
        catch (Exception e) {
          _console.FastDialog.CloseAlert();
          SolutionHelper.ShowError(
            _textHelper.GetText("errInvalidXml") + "\n" +
            strXmlSolFile + "\n" + e.Message,
            _textHelper.GetText("msgLoadSolution"),
            _traceHelper
          );
          return false;
        }
        // The temporary copy is deleted only after a successful parse. If parsing fails, the
        // method returns first and the file stays in the temp folder.
        try {
          //Remove local downloaded XML content
          File.Delete(strLocalXmlSolFile);
        }
        catch (Exception e) {
          _cfgConfig.MODULETRACE.Error(e);
        }
      }

      //Remplassage du status de la solution et la platform de l'application
      padxSol = padxSol.FromXml(xmlSol);
      //Recopie les propriétés essentielles de la solution chargé
      padxSol.Comment = rawSol.Comment;
      padxSol.ConfigPath = rawSol.ConfigPath;
      padxSol.Type = rawSol.Type;
      padxSol.Label = rawSol.Label;
      // raw has sometimes name without domain, the property Server must be set before assigning new hostnames
      padxSol.Server = Server.GetFullHostName(rawSol.Server, _cfgConfig);

      //Si necessaire on lancer les recherches de mise à jour
      if (bNotRetreivedFlag) {
        // Track the version update by component
        string strUpdatedVersion = "";
        foreach (IAdxComponent c in padxSol.Components) {
          GetComponentVersion(c, out strUpdatedVersion, false, _cfgConfig);
        }
      }

      _console.FastDialog.CloseAlert();
      _console.SetStatusText(_textHelper.GetText("msgLoadEnd"));
      return true;
    }

    /// <summary>
    /// Save solution on host
    /// </summary>
    /// <param name="padxSolution">Solution</param>
    /// <returns>Opération effectué</returns>
    public bool SaveSolution(IAdxSolution padxSolution, string runtimeName, bool confirmOK, Config config) {

      IServer srvAdminX3 = ServerProvider.GetServer(padxSolution.Server, config);

      // When a runtime name is given, the solution is saved through that runtime's host rather
      // than the solution host. An unknown runtime name keeps the solution host.
      if (!string.IsNullOrEmpty(runtimeName)) {
        IAdxComponent compRuntime = padxSolution.GetComponentRuntimeMain(runtimeName);
        if (compRuntime != null) {
          srvAdminX3 = ServerProvider.GetServer(compRuntime.ServerName, config);
        }
      }

      // With confirmOK false (silent mode), the server is not loaded or prompted for, and no
      // dialog or cursor change is made on any path.
      if (confirmOK && !LoadServer(srvAdminX3, _cfgConfig)) {
        return false;
      }

      if (confirmOK) {
        ModuleSolution.ModuleScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Warning, _textHelper.GetText("msgSaveSolution"));
      }

      try {
        using (IAdxAdmin AdxAdmin = ClientBuilder.NewAdxAdmin(srvAdminX3.GetHostName(), srvAdminX3.GetPort(), srvAdminX3.GetUser(), srvAdminX3.GetPwd(), config)) {
          string strResponse;

          CAdxSolutionList lstSol;
          
          strResponse = AdxAdmin.GetListSolutions(out lstSol);
          if (strResponse != AdxServer.CST_RESPONSE_OK) {
            if (confirmOK) {
              Cursor.Current = Cursors.Default;
              SolutionHelper.ShowError(_textHelper.GetText("errCanGetListSolution") + Config.LocalPlatformBr + strResponse, _textHelper.GetText("msgSaveSolution"), _traceHelper);
            }
            return false;
          }

          // The solution files are written before the list is updated. If the list update fails,
          // the files are already saved, but the list does not contain the new entry.
          strResponse = SaveSolutionXmlAndJson(padxSolution, config);
          if (strResponse != AdxServer.CST_RESPONSE_OK) {
            if (confirmOK) {
              Cursor.Current = Cursors.Default;
              SolutionHelper.ShowError(_textHelper.GetText("errSaveSolution") + Config.LocalPlatformBr + strResponse, _textHelper.GetText("titNewSolution"), _traceHelper);
            }
            return false;
          }

          // A solution already in the list is replaced by name, so saving again never creates a
          // duplicate.
          if (lstSol.Contains(padxSolution.Name)) {
            lstSol[padxSolution.Name] = padxSolution;
          }
          else {
            lstSol.Add(padxSolution.Name, padxSolution);
          }

          strResponse = AdxAdmin.SetSaveListSolutions(lstSol);
          if (strResponse != AdxServer.CST_RESPONSE_OK) {
            if (confirmOK) {
              Cursor.Current = Cursors.Default;
              SolutionHelper.ShowError(_textHelper.GetText("errSaveSolutionList") + Config.LocalPlatformBr + strResponse, _textHelper.GetText("titNewSolution"), _traceHelper);
            }
            return false;
          }
        }
      }
      catch (Exception e) {
        if (Config.GDEBUG) {
          _traceHelper.Error(e.Message);
          _traceHelper.Error(e.StackTrace);
        }
        if (confirmOK) {
          ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
          Cursor.Current = Cursors.Default;
          SolutionHelper.ShowError(_textHelper.GetText("errSaveSolution") + Config.LocalPlatformBr + e.Message, _textHelper.GetText("titNewSolution"), _traceHelper);
        }
        return false;
      }
      finally {
        // This also runs after the early returns inside the try block, so the alert is closed on
        // every path in confirmOK mode.
        if (confirmOK) {
          Cursor.Current = Cursors.Default;
          ModuleSolution.ModuleScopePane.Console.FastDialog.CloseAlert();
        }
      }
      return true;
    }

    /// <summary>
    /// Contrôle la version de tous les paquetages de la solution.
    /// </summary>
    /// <param name="xmlFoldersDoc">Document contenant les informations des 
    /// paquetages de la solution.</param>
    /// <returns>Informations sur les erreurs rencontrées</returns>
    public string CheckFoldersVersion(XmlDocument xmlFoldersDoc) {
      Dictionary<string, Version> _dictionary = new Dictionary<string, Version>();
      XmlNodeList xmlNodeFolders = xmlFoldersDoc?.SelectNodes("/INFOFOLDERS/ACTUAL/FOLDER");
      if (xmlNodeFolders != null && xmlNodeFolders.Count > 0) {
        foreach (XmlNode xmlNode in xmlNodeFolders) {
          string strFolderId = xmlNode.Attributes["ID"]?.InnerText;
          Version strFolderVersion = ParseHelper.ExtractVersion(xmlNode.SelectSingleNode("VERSION")?.InnerText);
          // Folders with no ID or no parsable version are skipped. A duplicate ID makes Add throw,
          // and that exception reaches the caller.
          if (!string.IsNullOrEmpty(strFolderId) && strFolderVersion != null) {
            _dictionary.Add(strFolderId, strFolderVersion);
          }
        }
      }
      Version strVersion = null;
      string strFolder = null;
      string strInfoError = string.Empty;

      // Each folder is compared only with the one enumerated just before it, and only the major
      // and minor parts count. For example, 12.0 next to 12.0 passes, but 11.5 next to 12.0 adds
      // one warning line.
      foreach (KeyValuePair<string, Version> kv in _dictionary) {
        if (strVersion != null) {
          if (!(kv.Value.Major == strVersion.Major && kv.Value.Minor == strVersion.Minor)) {
            var strMessage = String.Format("WARNING: Folder {0} version ({1})  <>  {2} version ({3})", kv.Key,
                    kv.Value, strFolder, strVersion);
            strInfoError = strInfoError + (strMessage + Config.LocalPlatformBr);
            _cfgConfig.MODULETRACE.Warning(strMessage);
          }
        }
        strFolder = kv.Key;
        strVersion = kv.Value;
      }
      return strInfoError;
    }

    /// <summary>
    /// Charge la liste des dossiers depuis le chemin stocké dans le composant de la solution.
    /// </summary>
    /// <param name="pxmlFolder">Solution XML</param>
    /// <param name="pListView">ListView</param>
    /// <param name="pConfig">Configuration</param>
    /// <returns>Opération effectuée</returns>
    public bool LoadFoldersListInListView(XmlDocument pxmlFolder, ListView pListView, Config pConfig) {

      try {
        XmlNodeList xmlNodeFolders = pxmlFolder?.SelectNodes("/INFOFOLDERS/ACTUAL/FOLDER");

        if (xmlNodeFolders != null && xmlNodeFolders.Count > 0) {
          // If any folder has a NEWVER node, the multi-mission column layout is used for the whole
          // list. The layout assumes at least seven columns.
          if (pxmlFolder.SelectSingleNode("/INFOFOLDERS/ACTUAL/FOLDER/NEWVER") != null) {
            //Mode MultiMission, packetId et packetVersion concernent le packetId/packetVersion des TecOnPack précédemment installés,
            //on n'y voit pas la version précise (packetId/packetVersion trimmé), chose qui a paru suffisante pour l'installation puis la consultation.
            pListView.Columns[0].Text = _textHelper.GetText("hdrFolder");
            pListView.Columns[1].Text = _textHelper.GetText("hdrOrigine");
            pListView.Columns[2].Text = _textHelper.GetText("hdrProductUpdate");
            pListView.Columns[3].Text = _textHelper.GetText("hdrRelease");
            pListView.Columns[4].Text = _textHelper.GetText("hdrUpdate");
            pListView.Columns[5].Text = _textHelper.GetText("hdrLang");
            pListView.Columns[6].Text = "";
          }
          else {
            //Mode Lot BuildFolder
            pListView.Columns[0].Text = _textHelper.GetText("hdrFolder");
            pListView.Columns[1].Text = _textHelper.GetText("hdrOrigine");
            pListView.Columns[2].Text = _textHelper.GetText("hdrVersion");
            pListView.Columns[3].Text = _textHelper.GetText("hdrRelease");
            pListView.Columns[4].Text = _textHelper.GetText("hdrPatch");
            pListView.Columns[5].Text = _textHelper.GetText("hdrUpdate");
            pListView.Columns[6].Text = _textHelper.GetText("hdrLang");
          }

          foreach (XmlNode folderRoot in xmlNodeFolders) {
            // Any missing ID, UPDATE, LANGS or RELEASE node throws here. The catch below then logs
            // the error and returns false, leaving the items added so far in the list.
            string strFolderId = folderRoot.Attributes["ID"].InnerText;
            string strOrigine = "";
            string strUpdate = folderRoot.SelectSingleNode("./UPDATE").InnerText;
            string strLang = folderRoot.SelectSingleNode("./LANGS").InnerText;
            string strRelease = folderRoot.SelectSingleNode("./RELEASE").InnerText;
            string strNewVersion = null;
            string strVersion = null;
            string strPatch = null;

            int intImageIndex = 0;
            // Folders with an ORIGINE node get image index 1; all others get index 0.
            if (folderRoot.SelectSingleNode("./ORIGINE") != null) {
              strOrigine = folderRoot.SelectSingleNode("./ORIGINE").InnerText;
              intImageIndex = 1;
            }

            ListViewItem li = null;
            if (folderRoot.SelectSingleNode("./NEWVER") != null) {
              strNewVersion = folderRoot.SelectSingleNode("./NEWVER").InnerText;
              li = new ListViewItem(new string[] {strFolderId, strOrigine, strNewVersion, strRelease, strUpdate, strLang, ""}, intImageIndex);
            }
            else {
              strVersion = folderRoot.SelectSingleNode("./VERSION").InnerText;
              strPatch = folderRoot.SelectSingleNode("./PATCH").InnerText;
              li = new ListViewItem(new string[] {strFolderId, strOrigine, strVersion, strRelease, strPatch, strUpdate, strLang}, intImageIndex);
            }
            pListView.Items.Add(li);
          }
          pListView.Sort();

        }
        else {
          ListViewItem li = new ListViewItem(ResourceHelper.GetText(pConfig).GetText("lblNoFolders"));
          pListView.Items.Add(li);
        }
      }
      catch (Exception e) {
        _cfgConfig.MODULETRACE.Error(e);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Load folders descriptor from host
    /// </summary>
    /// <param name="psolAdx">Solution</param>
    /// <param name="pcfgConfig">Configuration</param>
    /// <returns>Document XML contenant les descripteurs des packages</returns>
    public XmlDocument LoadFoldersListFromAdxAdmin(IAdxSolution psolAdx, Config pcfgConfig) {
      _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": " + "[psolAdx=\"" + psolAdx + "\"]");

      //* Loading solution if needed
      if (!LoadSolution(psolAdx)) {
        return null;
      }

      //* Load local infoFolders.xml descriptor from Host
      XmlDocument xmlLocalInfoFolders = null;
      //Load local infofolders
      IAdxComponent compAppli = psolAdx.ComponentApplication;
      IText textHelper = ResourceHelper.GetText(pcfgConfig);

      // Folders are read only for an application component whose status is known. Otherwise null
      // is returned, as it is when loading fails.
      if (compAppli.Status != CAdxComponentStatus.UNKNOW) {
        _moduleSolutionScopePane.Console.SetStatusText(textHelper.GetText("msgLoadFolders"));

        //Get host parameters
        IServer srvAdminX3 = ServerProvider.GetServer(compAppli.ServerName, _cfgConfig);
        if (LoadServer(srvAdminX3, _cfgConfig)) {
          _moduleSolutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Warning, textHelper.GetText("msgLoadFolders"));

          // This client is not disposed in this method.
          ISadFsq clientSadfsq = ClientBuilder.NewSadfsq(srvAdminX3, _cfgConfig);
          if (clientSadfsq.Connect() == AdxServer.CST_RESPONSE_OK) {
            xmlLocalInfoFolders = ConfigReadWriteHelper.ReadFoldersXml(compAppli.GetStringValue("component.application.path"), clientSadfsq.GetHostName(), clientSadfsq, true);
            //if error occur by reading infoFolders.xml
            if (xmlLocalInfoFolders == null) {
              string strErrorMessage = string.Format(textHelper.GetText("errLoadFolders"),
                      compAppli?.GetStringValue("component.application.path"), compAppli?.ServerName);
              _cfgConfig.MODULETRACE.Error(strErrorMessage);
              //raise window alert in desktop mode only
              if (Traces.Trace.RunMode == Traces.Trace.RunningMode.UIMode) {
                MessageBox.Show(strErrorMessage, textHelper.GetText("msgLoadFolders"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
              }
            }
            else {
              _moduleSolutionScopePane.Console.SetStatusText(string.Empty);
            }
          }
          else {
            _moduleSolutionScopePane.Console.FastDialog.CloseAlert();
            string strErrorMessage = string.Format(textHelper.GetText("errLoadFolders"),
                    compAppli?.GetStringValue("component.application.path"), compAppli?.ServerName);
            _moduleSolutionScopePane.Console.SetStatusText(strErrorMessage);
            _traceHelper.Error(textHelper.GetText("msgLoadFolders"));
            //raise window alert in desktop mode only
            if (Traces.Trace.RunMode == Traces.Trace.RunningMode.UIMode) {
              MessageBox.Show(textHelper.GetText("errConnectAdxAdmin"), textHelper.GetText("msgLoadFolders"),
                      MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
          }
          _moduleSolutionScopePane.Console.FastDialog.CloseAlert();
        }
      }
      return xmlLocalInfoFolders;
    }

    /// <summary>
    /// Get adxSadfsq Server
    /// </summary>
    /// <param name="compAppliServerName">Component application server name</param>
    /// <returns>Adx admin</returns>
    public ISadFsq GetClientSadFsq(string compAppliServerName) {
      try {
        IText textHelper = ResourceHelper.GetText(_cfgConfig);
        IServer srvAdminX3 = ServerProvider.GetServer(compAppliServerName, _cfgConfig);
        // If LoadServer fails or Connect does not return OK, null is returned. The finally block
        // closes the alert on every path.
        if (LoadServer(srvAdminX3, _cfgConfig)) {
          _moduleSolutionScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Warning, textHelper.GetText("msgLoadFolders"));

          ISadFsq _sadfsq = ClientBuilder.NewSadfsq(srvAdminX3, _cfgConfig);
          if (_sadfsq.Connect() == AdxServer.CST_RESPONSE_OK) {
            return _sadfsq;
          }
        }
      }
      catch (Exception e) {
        _traceHelper.Error(e);
        MessageBox.Show(e.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally {
        _console.FastDialog.CloseAlert();
      }
      return null;
    }

    /// <summary>
    /// Update of the selection of the tree on the solunactivete tailbar buttonst
    /// </summary>
    /// <param name="pScreenType">Element of the tree</param>
    public void UpdateModuleMenuAndToolBar(SolutionScreenType pScreenType) {

      IToolBarButton[] _lstButtons;
      _lstButtons = ModuleSolution.ModuleToolBar;
      foreach (IToolBarButton currentButton in _lstButtons) {
        currentButton.Pushed = false;
      }

      IMenuEntry[] _lstMenus;
      _lstMenus = ModuleSolution.ModuleMenu;
      foreach (IMenuEntry currentMenu in _lstMenus) {
        currentMenu.Checked = false;
      }

      switch (pScreenType) {
        case SolutionScreenType.SOLUTION:
          // These indexes must follow the toolbar and menu order defined by ModuleSolution.
          // Reordering those entries moves the highlight to the wrong item.
          _lstButtons[4].Pushed = true;
          _lstMenus[0].Childs[4].Checked = true;
          break;
        case SolutionScreenType.RUNTIMES:
          _lstButtons[5].Pushed = true;
          _lstMenus[0].Childs[5].Checked = true;
          break;

        case SolutionScreenType.SYRACUSES:
          _lstButtons[7].Pushed = true;
          _lstMenus[0].Childs[7].Checked = true;
          break;

        case SolutionScreenType.SCRIPTS:
          _lstButtons[6].Pushed = true;
          _lstMenus[0].Childs[6].Checked = true;
          break;

        case SolutionScreenType.LINKED:
          _lstButtons[7].Pushed = true;
          _lstMenus[0].Childs[7].Checked = true;
          break;

        case SolutionScreenType.FOLDERS:
          _lstButtons[8].Pushed = true;
          _lstMenus[0].Childs[8].Checked = true;
          break;

      }

      // The arrays are assigned back to ModuleSolution after being edited in place.
      ModuleSolution.ModuleToolBar = _lstButtons;
      ModuleSolution.ModuleMenu = _lstMenus;
    }

    #region IHM method to load panes

    /// <summary>
    /// Charge la solution
    /// </summary>
    /// <param name="padxSol">Solution a charger</param>
    public void LoadSolutionResultPane(IAdxSolution padxSol) {
      // Every pane loader follows the same order: unload the current panel, load the solution,
      // then show the new panel. A refusal at either step leaves the console as it was.
      if (_console.UnloadModulePanel()) {
        if (_moduleSolutionScopePane.LoadSolution(padxSol)) {
          _console.SetModulePanel(new SolutionMainPanel(ModuleSolution, padxSol, _cfgConfig));
        }
      }
    }

    /// <summary>
    /// Charge les serveurs d'éxécution
    /// </summary>
    /// <param name="padxSol">Solution a charger</param>
    public void LoadRuntimesResultPane(IAdxSolution padxSol) {
      if (_console.UnloadModulePanel()) {
        if (_moduleSolutionScopePane.LoadSolution(padxSol)) {
          _console.SetModulePanel(new SolutionRuntimesPanel(ModuleSolution, padxSol, _cfgConfig));
        }
      }
    }


    public void LoadSyracusesResultPane(IAdxSolution padxSol)
    {
      if (_console.UnloadModulePanel())
      {
        if (_moduleSolutionScopePane.LoadSolution(padxSol))
        {
          _console.SetModulePanel(new SolutionSyracusesPanel(ModuleSolution, padxSol, _cfgConfig));
        }
      }
    }

    /// <summary>
    /// Charge les serveurs tiers d'éxécution
    /// </summary>
    /// <param name="padxSol">Solution a charger</param>
    public void LoadLinkedResultPane(IAdxSolution padxSol)
    {
      if (_console.UnloadModulePanel())
      {
        if (_moduleSolutionScopePane.LoadSolution(padxSol))
        {
          _console.SetModulePanel(new SolutionLinkedServersPanel(ModuleSolution, padxSol, _cfgConfig));
        }
      }
    }

    /// <summary>
    /// Charge les scripts sql
    /// </summary>
    /// <param name="padxSol">Solution a charger</param>
    public void LoadScriptsResultPane(IAdxSolution padxSol) {
      if (_console.UnloadModulePanel()) {
        if (_moduleSolutionScopePane.LoadSolution(padxSol)) {
          _console.SetModulePanel(new SolutionSqlScriptsPanel(ModuleSolution, padxSol, _cfgConfig));
        }
      }
    }

    /// <summary>
    /// Charge les dossiers de la solution
    /// </summary>
    /// <param name="padxSol">Solution a charger</param>
    public void LoadFoldersResultPane(IAdxSolution padxSol) {
      if (_console.UnloadModulePanel()) {
        if (_moduleSolutionScopePane.LoadSolution(padxSol)) {
          _console.SetModulePanel(new SolutionFoldersPanel(ModuleSolution, padxSol, _cfgConfig));
        }
      }
    }

    /// <summary>
    /// Charge les proriètés
    /// </summary>
    /// <param name="padxSol">Solution a charger</param>
    public void LoadPropertiesResultPane(IAdxSolution padxSol) {
      if (_console.UnloadModulePanel()) {
        if (_moduleSolutionScopePane.LoadSolution(padxSol)) {
          _console.SetModulePanel(new SolutionPropertiesPanel(ModuleSolution, padxSol, _cfgConfig));
        }
      }
    }

    /// <summary>
    /// Charge la maintenance
    /// </summary>
    /// <param name="padxSol">Solution a charger</param>
    public void LoadMaintenanceResultPane(IAdxSolution padxSol) {
      if (_console.UnloadModulePanel()) {
        if (_moduleSolutionScopePane.LoadSolution(padxSol)) {
          _console.SetModulePanel(new SolutionMaintenance(ModuleSolution, padxSol, _cfgConfig));
        }
      }
    }

    /// <summary>
    /// Charge l'éditeur de solution
    /// </summary>
    /// <param name="padxSol">Solution a charger</param>
    public void LoadSolEditorResultPane(IAdxSolution padxSol) {
      if (_console.UnloadModulePanel()) {
        if (_moduleSolutionScopePane.LoadSolution(padxSol)) {
          IServer srvAdxAdmin = ServerProvider.GetServer(padxSol.Server, _cfgConfig);

          // The separator follows the application platform, not the client's. The path uses "/"
          // for Unix and "\" otherwise.
          string strPathFich = padxSol.ConfigPath + (padxSol.ComponentApplication.GetStringValue("component.application.platform") == ConfigCST.CST_UNIX ? "/" : "\\") + "solution.xml";
          if (LoadServer(srvAdxAdmin, _cfgConfig)) {
            _console.SetModulePanel(new FileEditorPanel(ModuleSolution, strPathFich, srvAdxAdmin, _cfgConfig));
          }
        }
      }
    }

    #endregion

    #region IHM

    /// <summary>
    /// Get a dictionary id of the IAdxComponent in parameter
    /// Get the node from the XML parameter dialog (PARAM.xsl)
    /// Get the current installed value from host or from properties
    /// </summary>
    /// <param name="pComponent">Component to analyse</param>
    /// <param name="solution">Solution</param>
    /// <returns>Xml dictionary</returns>
    public XmlDocument GetXmlValueFromComponent(IAdxComponent pComponent, IAdxSolution solution) {
      XmlDocument retvalue = null;
      string strDictFileName = GetDictionaryFromComponent(pComponent);

      //load master dictionary
      string strPathDico = GetDictionaryFilePath(pComponent, solution, strDictFileName);

      //*load master dictionary

      XmlDocument xmlDocDico = new XmlDocument();

      try {
        _traceHelper.Debug("Loading dictionary file " + strPathDico + " for component [" + pComponent.Family + "," + pComponent.Type + "]");
        xmlDocDico.Load(strPathDico);

        //Get the current installed value from host or from properties
        IAdxComponent compAdxInst = null;
        bool bNotRetreivedFlag = false;

        CAdxInstall theAdxInstall = null;
        // A database component with no manualconf value, or a False one, gets an explicit False.
        // That way the check below and the dictionary always see the key.
        if (pComponent.Family == "DATABASE") {
          if (!pComponent.GetBoolValue("component.database.manualconf")) {
            pComponent.SetOrAdd("component.database.manualconf", bool.FalseString);
          }
        }
        // For a runtime or application component, this reads the database manualconf key from that
        // component. An absent key leads to the host lookup.
        if (!pComponent.GetBoolValue("component.database.manualconf")) {
          if (LoadAdxInstall(out theAdxInstall, ServerProvider.GetServer(pComponent.ServerName, _cfgConfig))) {
            foreach (IAdxComponent c in theAdxInstall.Components) {
              if (c.Name == pComponent.Name && c.Family == pComponent.Family && c.Type == pComponent.Type) {
                compAdxInst = c;
                break;
              }
            }
          }

          // If the component is not installed on the host yet, the requested component stands in
          // for the installed one. The flag then marks installstatus as unknown in
          // UpdateCurrentValues.
          if (compAdxInst == null) {
            //if not found, create a new one by copy
            bNotRetreivedFlag = true;
            compAdxInst = pComponent;
          }
        }
        else {
          compAdxInst = pComponent;
        }

        if (compAdxInst.Family == "DATABASE") {
          if (!compAdxInst.GetBoolValue("component.database.manualconf")) {
            compAdxInst.SetOrAdd("component.database.manualconf", bool.FalseString);
          }
        }

        XmlNodeList xmlnlParams = xmlDocDico.SelectNodes("/repository/params/param");

        string[] strTabValues = new string[] { "value_current", "value_init", "changed", "updated" };

        // Prepare DATABASE parameters ignored in manual conf mode
        List<string> setDicoDbSkipKeyConfManual = new List<string>() {
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORASID_KEY,
          SolutionCST.COMPONENT_DATABASE_SOFTWARE_ORAINTERNALPWD_KEY,
          SolutionCST.COMPONENT_DATABASE_SOFTWARE_SQLSYSTEMPWD_KEY,
          SolutionCST.COMPONENT_DATABASE_SOFTWARE_DBHOME_KEY,
          SolutionCST.COMPONENT_DATABASE_SOFTWARE_SQLODBCTOOLS_KEY,
          SolutionCST.COMPONENT_DATABASE_SOFTWARE_ORAPORT_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORADIRSCR_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORADIRDAT_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORADIRSYS_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORADIRTMP_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORADIRUNDO_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_DBDIRTRA_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORADIRIDX_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORADIRLOG1_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORADIRLOG2_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORADIRDMP_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORASIZSYS_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORASIZTMP_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORANBPROCESS_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORANBFILES_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORASIZUNDO_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_ORAUNDOTIMRET_KEY,
          SolutionCST.COMPONENT_DATABASE_SOFTWARE_SQLINTERNALLOGIN_KEY,
          SolutionCST.COMPONENT_DATABASE_SOFTWARE_SQLINTERNALPWD_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_SQLINSTANCE_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_SQLBASE_KEY,
          SolutionCST.COMPONENT_DATABASE_SOFTWARE_DBHOME_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_SQLDIRDAT_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_SQLODBC_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_SQLDIRSCR_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_DBDIRTRA_KEY,
          SolutionCST.COMPONENT_DATABASE_LORNETRO_SQLDIRLOG_KEY
        };
        // Remote database computed once, for performance
        bool remoteDatabase = compAdxInst.ServerName != solution.ComponentDatabase?.ServerName;
        // The first guess compares raw server names. It is then refined with fully qualified
        // names, and if name resolution throws, the raw comparison is kept.
        try {
          remoteDatabase = Server.GetFullHostName(compAdxInst.ServerName, _cfgConfig) != Server.GetFullHostName(solution.ComponentDatabase.ServerName, _cfgConfig);
        }
        catch (Exception e) {
          this._traceHelper.Error("Error in GetXmlValueFromComponent() - AdxServer.GetFullHostName(" + compAdxInst.ServerName + ") : " + e.Message);
        }

        foreach (XmlNode node in xmlnlParams) {
          string strParamName = node.Attributes["id"].Value;

          _traceHelper.Debug("Checking unwanted value \"" + node.Name + "\" in dictionary file \"" + strPathDico + "\" !");
          foreach (string strValueName in strTabValues) {
            // Value nodes left inside the dictionary file are removed before being rebuilt. Stale
            // value_current or updated entries would otherwise survive into the dialog.
            XmlNode nodeToDelete = node.SelectSingleNode("./" + strValueName);
            if (nodeToDelete != null) {
              _traceHelper.Error("Deleting unwanted value \"" + nodeToDelete.Name + "\" in dictionary file \"" + strPathDico + "\"");
              if (Config.GDEBUG) {
                _traceHelper.Error(string.Format(_textHelper.GetText("Noeud {0} non valide dans le fichier dictionnaire {1}"), nodeToDelete.Name, strPathDico));
              }
              node.RemoveChild(nodeToDelete);
            }
          }

          switch (compAdxInst.Family) {
            case SolutionCST.COMPONENT_RUNTIME_FAMILY:
              RuntimeParameters(pComponent, solution, xmlDocDico, compAdxInst, remoteDatabase, node, strParamName);
              break;
            case SolutionCST.COMPONENT_APPLICATION_FAMILY:
              ApplicationParameters(solution, compAdxInst, node, strParamName);
              break;
            case SolutionCST.COMPONENT_DATABASE_FAMILY:
              // In manual configuration mode, the listed database parameters are unlocked so the
              // user can edit them by hand. The list contains two entries twice, which has no
              // effect on Contains.
              if (compAdxInst.GetBoolValue(SolutionCST.COMPONENT_DATABASE_MANUALCONF_KEY) && setDicoDbSkipKeyConfManual.Contains(strParamName)) {
                node.SelectSingleNode("./locked").InnerText = bool.FalseString;
              }
              break;
          }

          _traceHelper.Debug(string.Format("Adding current value \"{1}\" in dictionary for component [" + pComponent.Family + "," + pComponent.Type + "]", strPathDico, node.Name));
          UpdateCurrentValues(pComponent, xmlDocDico, compAdxInst, bNotRetreivedFlag, strTabValues, node, strParamName);
        }

        retvalue = xmlDocDico;
      }
      catch (Exception e) {
        _traceHelper.Error(_textHelper.GetText("errLoadDict") + " : " + strPathDico);
        _traceHelper.Error(e.StackTrace ?? "");
        // Every loading failure is wrapped with the dictionary path. Callers get one exception
        // type, and the original error is kept as its inner exception.
        throw new System.ApplicationException(_textHelper.GetText("errLoadDict") + "[" + strPathDico + "]", e);
      }

      return retvalue;
    }


    private void ApplicationParameters(IAdxSolution solution, IAdxComponent compAdxInst, XmlNode node, string paramName) {
      if (paramName == "component.application.uncpath") {
        if (!string.IsNullOrEmpty(compAdxInst.GetStringValue("component.application.uncpath"))) {
          node.SelectSingleNode("./expert").InnerText = bool.FalseString;
        }
        else if (solution.ComponentRuntimeMains?.Count > 1) {
          node.SelectSingleNode("./expert").InnerText = bool.FalseString;
        }
      }
      if (paramName == "application.http.apachedir") {
        SolutionHelper helper = new SolutionHelper(solution, null, _cfgConfig);
        if (!string.IsNullOrEmpty(compAdxInst.GetStringValue("application.http.apachedir"))) {
          node.SelectSingleNode("./expert").InnerText = bool.FalseString;
          return;
        }
        if (!helper.UseApache(solution.ComponentApplication)) {
          node.SelectSingleNode("./expert").InnerText = bool.TrueString;
        }
      }
    }


    private void RuntimeParameters(IAdxComponent pComponent, IAdxSolution solution, XmlDocument xmlComponent, IAdxComponent compAdxInst, bool distantDatabase, XmlNode node, string paramName) {
      // Any version string starting with "V16", "16" or "V6" counts as the older runtime line.
      // Everything else, including an empty string, counts as newer. A null Version would throw
      // here.
      bool bBehindR096minor = pComponent.Version.StartsWith("V16") || pComponent.Version.StartsWith("16") || pComponent.Version.StartsWith("V6");

      SolutionHelper helper = null;
      // The helper exists only for the database component or a runtime, and only when the solution
      // has a main runtime. Every helper-based rule below is skipped when it is null.
      if (pComponent == solution.ComponentDatabase || (pComponent.Family == "RUNTIME")) {
        if (solution.ComponentRuntimeMain != null) {
          XmlDocument xmlRun = null;
          if ((pComponent.Family == "RUNTIME")) {
            xmlRun = pComponent.ToXml();
          }
          helper = new SolutionHelper(solution, xmlRun, _cfgConfig);
        }
      }

      if (paramName == "runtime.login.adxserviceusr") {
        // On newer runtimes the service user default is blanked, so the user must enter it. On
        // older runtimes the default is "root", but only for a Unix runtime path (one starting
        // with "/"); the Windows default is left untouched.
        if (!bBehindR096minor) {
          if (node.SelectSingleNode("./default") == null) {
            node.AppendChild(xmlComponent.CreateElement("default"));
          }
          node.SelectSingleNode("./default").InnerText = "";
        }
        else {
          if (node.SelectSingleNode("./default") == null) {
            node.AppendChild(xmlComponent.CreateElement("default"));
          }
          // On default value "root" only for Runtime Unix
          if (pComponent.Path.StartsWith("/")) {
            node.SelectSingleNode("./default").InnerText = "root";
          }
        }
      }

      if (paramName == "runtime.odbc.tools") {
        // The tools path stops being an expert-only field when the database is on another host or
        // a value is already stored. Oracle keeps it as expert so its version can still be
        // changed.
        if (distantDatabase || !string.IsNullOrEmpty(compAdxInst.GetStringValue("runtime.odbc.tools"))) {
          if (solution.ComponentDatabase.Type?.ToUpper() == "ORACLE") {
            //Keep expert field for Oracle remote database: the user can change database version
          }
          else if (solution.ComponentDatabase.Type?.ToUpper() == "AZUREPOOL" || solution.ComponentDatabase.Type?.ToUpper() == "SQLSERVER") {
            node.SelectSingleNode("./expert").InnerText = bool.FalseString;
          }
        }
      }

      if (paramName == "runtime.odbc.dbhome") {
        bool typeOracle = solution.ComponentDatabase.Type == "ORACLE";
        // The && binds tighter than the ||, so this reads as (newer runtime and Oracle) or (a
        // dbhome value is already stored).
        if (!bBehindR096minor && typeOracle || !string.IsNullOrEmpty(compAdxInst.GetStringValue("runtime.odbc.dbhome"))) {
          node.SelectSingleNode("./expert").InnerText = bool.FalseString;
        }
        // For a newer runtime on a remote Oracle database, forcedblink is forced to true in three
        // places: the dictionary default, pComponent and compAdxInst. All three must be set so the
        // dialog and both component copies agree.
        if (!bBehindR096minor && typeOracle && distantDatabase) {
          //force odbc with ODBC 18 times big subrequest query optimal time processing
          if (compAdxInst.GetBoolValue("runtime.odbc.forcedblink") || !solution.ComponentDatabase.GetBoolValue("component.database.manualconf")) {
            // The default node is created on demand. This assumes the forcedblink param node
            // itself exists in the dictionary; if it does not, the SelectSingleNode call below
            // returns null.
            if (xmlComponent.SelectSingleNode("/repository/params/param[@id='runtime.odbc.forcedblink']/default") == null) {
              xmlComponent.SelectSingleNode("/repository/params/param[@id='runtime.odbc.forcedblink']").AppendChild(xmlComponent.CreateElement("default"));
            }
            xmlComponent.SelectSingleNode("/repository/params/param[@id='runtime.odbc.forcedblink']/default").InnerText = "true";
            pComponent.Set("runtime.odbc.forcedblink", bool.TrueString);
            compAdxInst.Set("runtime.odbc.forcedblink", bool.TrueString);
          }
          // An instant client folder is searched on the runtime host only when no dbhome is stored
          // yet, or the stored value is blank after trimming. An existing value is never
          // overwritten.
          if (!compAdxInst.ContainsKey("runtime.odbc.dbhome") || string.IsNullOrEmpty(compAdxInst.GetStringValue("runtime.odbc.dbhome")?.Trim())) {
            using (ISadFsq sadfsqCli = ClientBuilder.NewSadfsq(ServerProvider.GetServer(pComponent.ServerName, _cfgConfig), _cfgConfig)) {
              sadfsqCli.Connect();
              string runtimePath = pComponent.Path;
              string dbVersion = solution.ComponentDatabase.GetStringValue("database.software.dbver");
              if (runtimePath.StartsWith("/")) {
                // On Unix, "ls -d -1" prints one full path per line, so the chosen line is already
                // absolute. On Windows, "dir /b" prints bare names, so the runtime path is put in
                // front of it below.
                sadfsqCli.RunUnixCmd("ls -d -1 \"" + runtimePath + "\"/instantclient*", false, out string stdOut, out string stdErr);
                runtimePath = GetBestInstantClient(stdOut, dbVersion);
              }
              else {
                sadfsqCli.RunDosCmd("dir /b \"" + runtimePath + "\" | findstr instantclient", out string stdOut, out string stdErr);
                // If no folder name is found, GetBestInstantClient returns null, and the result is
                // just the runtime path followed by a backslash.
                runtimePath = runtimePath + "\\" + GetBestInstantClient(stdOut, dbVersion);
              }
              pComponent.Set("runtime.odbc.dbhome", runtimePath);
              compAdxInst.Set("runtime.odbc.dbhome", runtimePath);
            }
          }
        }
        else if (!typeOracle) {
          if (distantDatabase && !SolutionHelper.HasSqlCmd(pComponent.Version)) {
            node.SelectSingleNode("./expert").InnerText = bool.FalseString;
          }
        }
      }

      // On a Windows runtime the installservice parameter is marked hidden and then detached from
      // the document. This happens while the caller is iterating the param node list it selected.
      if (helper != null && helper.IsWinRuntimePlatform() && paramName == "runtime.adxd.installservice") {
        node.SelectSingleNode("./hidden").InnerXml = bool.TrueString;
        node.ParentNode.RemoveChild(node);
      }

      if (helper != null && helper.IsLinuxRuntimePlatform() && paramName == "runtime.adxd.installservice") {
        // Only a runtime that is not installed yet (status Unknown) gets installservice defaulted
        // to true. This assumes the node already has a default child.
        if (pComponent.Status == CAdxComponentStatus.UNKNOW) {
          node.SelectSingleNode("./default").InnerText = bool.TrueString;
          pComponent.Set("runtime.adxd.installservice", bool.TrueString);
          compAdxInst.Set("runtime.adxd.installservice", bool.TrueString);
        }
      }

      if (helper != null) {
        // These three connection settings are shown only for SQLSERVER and hidden for every other
        // database type, AZUREPOOL included.
        HashSet<string> setDicoOdbcSkipKey = new HashSet<string>() { "runtime.connection.trustservercertificate", "runtime.connection.odbcencrypt", "runtime.connection.hostnameincert" };
        if (solution.ComponentDatabase.Type?.ToUpper() == "SQLSERVER") {
          if (setDicoOdbcSkipKey.Contains(paramName)) {
            node.SelectSingleNode("./hidden").InnerXml = bool.FalseString;
          }
        }
        else {
          if (setDicoOdbcSkipKey.Contains(paramName)) {
            node.SelectSingleNode("./hidden").InnerXml = bool.TrueString;
          }
        }
      }
    }

    private string GetBestInstantClient(string strOut, string dbVersion) {
      StringReader reader = new StringReader(strOut);

      string dirBestIc = null;
      string line;
      // A blank line leaves the last match unchanged. When no line contains dbVersion, the last
      // non-blank line wins. For example, with lines "instantclient_12_2" and "instantclient_19_8"
      // and a dbVersion of "12", the result is "instantclient_12_2"; with a dbVersion of "21", it
      // is "instantclient_19_8".
      while ((line = reader.ReadLine()) != null) {
        if (!string.IsNullOrEmpty(line)) {
          dirBestIc = line;
        }
        // Search a server installed database version 
        if (!string.IsNullOrEmpty(dbVersion) && line.IndexOf(dbVersion) >= 0) {
          dirBestIc = line;
          break;
        }
      }
      return dirBestIc;
    }

    /// <summary>
    /// Updates the current values XML dictionary based on the updated xmlComponent and the compAdxInst IAdxComponent.
    /// ex : call UpdateCurrentValues(pComponent, xmlDocDico, compAdxInst, bNotRetreivedFlag, strTabValues, node, SolutionCST.COMPONENT_DATABASE_SOFTWARE_DBHOME_KEY);
    /// </summary>
    /// <param name="pComponent">Component to analyse</param>
    /// <param name="xmlComponent">The xml dictionary to update</param>
    /// <param name="compAdxInst">The compAdxInst installed</param>
    /// <param name="bNotRetreivedFlag">booleen that alert if the comp has been retrieved</param>
    /// <param name="strTabValues"> a table of value</param>
    /// <param name="node">node absolute xpath node where to add current values</param>
    /// <param name="strKey"> the key to search into the properties to add the current value</param>
    private static void UpdateCurrentValues(IAdxComponent pComponent, XmlDocument xmlComponent, IAdxComponent compAdxInst, bool bNotRetreivedFlag, string[] strTabValues, XmlNode node, string strKey) {
      //pour chaque cellule...(params)
      foreach (string nodeValueName in strTabValues) {
        //creer ou ecraser les valeurs noeuds
        XmlNode xmlNodeValue;
        // exists ?
        if (node.SelectSingleNode("./" + nodeValueName) != null) {
          xmlNodeValue = node.SelectSingleNode("./" + nodeValueName);
        }
        else {
          xmlNodeValue = xmlComponent.CreateElement(nodeValueName);
        }
        //...on recupere la valeur courante
        string strValeur = pComponent.GetStringValue(strKey);
        string strValeurCourante = compAdxInst.GetStringValue(strKey);
        string strValeurInitiale = "";

        //ajuster les valeurs speciales
        if (strKey.EndsWith(".name")) {
          strValeur = pComponent.Name;
          strValeurCourante = strValeur;
        }
        if (strKey.EndsWith(".family")) {
          strValeur = pComponent.Family;
          strValeurCourante = strValeur;
        }
        if (strKey.EndsWith(".type")) {
          strValeur = pComponent.Type;
          strValeurCourante = strValeur;
        }
        // For servername, the current value copies the requested one, so "updated" never flags a
        // change of host.
        if (strKey.EndsWith(".servername")) {
          strValeurCourante = strValeur;
        }
        if (strKey.EndsWith(".manualconf")) {
          // In case database configuration is not defined. We impose False. For decision to make up the user.
          if (strValeur == null || strValeur == "") {
            strValeur = bool.FalseString;
          }
          strValeurCourante = strValeur;
        }
        // The single & evaluates both sides. When the component was not found on the host,
        // installstatus is forced to "UNKNOW" on both sides, so no default is read for it.
        if (strKey.EndsWith(".installstatus") & bNotRetreivedFlag) {
          strValeur = "UNKNOW";
          strValeurCourante = "UNKNOW";
        }
        // Defaut
        else if (node.SelectSingleNode("./default") != null) {
          strValeurInitiale = node.SelectSingleNode("./default").InnerText;
        }
        else if (node.SelectSingleNode("./valueinit") != null) {
          strValeurInitiale = node.SelectSingleNode("./valueinit").InnerText;
        }

        //Affectation des valeurs finales
        switch (nodeValueName) {
          case "value_current":
            // When the installed value is empty and equals the requested value, the dictionary
            // default (or valueinit) is shown instead, and "changed" below is set to True for the
            // same condition. The two cases must stay in step.
            if (string.IsNullOrEmpty(strValeurCourante) && strValeur == strValeurCourante && strValeurInitiale != "") {
              xmlNodeValue.InnerText = strValeurInitiale;
            }
            else {
              xmlNodeValue.InnerText = strValeurCourante;
            }
            break;
          case "value_init":
            xmlNodeValue.InnerText = strValeur;
            break;
          case "changed":
            xmlNodeValue.InnerText = string.IsNullOrEmpty(strValeurCourante) && strValeur == strValeurCourante && strValeurInitiale != ""
                    ? bool.TrueString
                    : bool.FalseString;
            break;
          case "updated":
            // Updated is True whenever the requested value differs from the installed one. A null
            // and an empty string count as different here.
            xmlNodeValue.InnerText = (strValeur == strValeurCourante ? bool.FalseString : bool.TrueString);
            break;
        }

        // append (no exists)
        if (node.SelectSingleNode("./" + nodeValueName) == null) {
          node.AppendChild(xmlNodeValue);
        }
      }
    }

    /// <summary>
    /// Get the absolute path of the dictionary from parameters attribute, solution type, runtime, and version of the application
    /// </summary>
    /// <param name="pComponent">Component to analyse</param>
    /// <param name="solution">Solution</param>
    /// <param name="dictFileName">File name</param>
    /// <returns>Absolute path</returns>
    private string GetDictionaryFilePath(IAdxComponent pComponent, IAdxSolution solution, string dictFileName) {
      _traceHelper.Debug("Determining dictionary directory name for component [" + pComponent.Family + ", " + pComponent.Type + "], dictFileName: " + dictFileName);
      string strDictDir;
      if (_cfgConfig.ContainsKey(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_DICTIONARY_DIRECTORY_KEY))) {
        strDictDir = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_DICTIONARY_DIRECTORY_KEY));
      }
      else {
        strDictDir = ResourceHelper.GetDefaultResourcesDirectory() + Config.LocalPlatformSep + ConfigCST.CST_DEFAULT_DICTIONARY_DIRECTORY;
      }

      string runtimeVersion = pComponent.Version;
      // For the database component and for runtimes, the folder is chosen by the raw runtime
      // version and not by the component's own version. This only happens when the solution has a
      // main runtime; otherwise pComponent.Version is used as it is.
      if (pComponent == solution.ComponentDatabase || (pComponent.Family == "RUNTIME")) {
        if (solution.ComponentRuntimeMain != null) {
          XmlDocument xmlRun = null;
          if ((pComponent.Family == "RUNTIME")) {
            xmlRun = pComponent.ToXml();
          }
          SolutionHelper helper = new SolutionHelper(solution, xmlRun, _cfgConfig);
          runtimeVersion = helper.GetRawRuntimeVersion();
        }
      }

      // Search exact match dictionnary
      string dictPath = strDictDir + Config.LocalPlatformSep + runtimeVersion + Config.LocalPlatformSep + dictFileName;
      _traceHelper.Debug("Search Dictionary file from " + runtimeVersion + " (1/3) : " + dictPath);
      // The lookup runs in up to three steps: the exact runtime version folder, then the major
      // version folder, then the nearest lower version folder. After that it falls back to the
      // dictionary root itself. Only the third step checks that the file exists before returning.
      if (!File.Exists(dictPath)) {
        // Search a fallback for Major version (Eg: V16X37V1 to V16*)
        string majorX3Version = ParseHelper.GetMajorX3Version(runtimeVersion);
        dictPath = strDictDir + Config.LocalPlatformSep + majorX3Version + Config.LocalPlatformSep + dictFileName;
        _traceHelper.Debug("Search Dictionary file from " + majorX3Version + "  (2/3) : " + dictPath);
        if (!File.Exists(dictPath)) {
          // Search a fallback for Version (Eg: V15900 / V15000)
          DirectoryInfo bestDict = BestDictionaryDir(strDictDir, majorX3Version);
          if (bestDict != null) {
            dictPath = strDictDir + Config.LocalPlatformSep + bestDict.Name + Config.LocalPlatformSep + dictFileName;
            _traceHelper.Debug("Best Dictionary file found for version " + majorX3Version + ": " + bestDict.Name + " (3/3) : " + dictPath);
          }
          else {
            // Not found. Search it in "xml\dictionary\"
            dictPath = strDictDir + Config.LocalPlatformSep + dictFileName;
          }
          // This is reached after the nearest-version or root fallback. A missing file here is
          // fatal, so GetXmlValueFromComponent never loads a path that does not exist.
          if (!File.Exists(dictPath)) {
            _traceHelper.Error(string.Format(_textHelper.GetText("Dictionary file \"{0}\" does not exist !"), dictPath));
            throw new System.ApplicationException(_textHelper.GetText("errLoadDict") + "[" + dictPath + "]");
          }
          _traceHelper.Debug("Dictionary file used [" + dictPath + "]. Component [" + pComponent.Family + ", " + pComponent.Type + "]");
        }
      }
      return dictPath;
    }

    /// <summary>
    /// Internal function to get the directory <code>DirectoryInfo</code> of the Best dictionary according the product version <code>majorVersion</code>
    /// Find a match in major versions V19B4 and version V19C0 for version V19B3, get V19B0
    /// Find a match in major versions V19B4 and version V19C0 and V16Z1 for version V19C0, get V19B0
    /// Find a match in major versions V19B4 and version V19C0 and V16Z1 for version V16Z3, get V16Z1
    /// </summary>
    /// <param name="dictDirectory">Root directory of the Xml Dictionnaries</param>
    /// <param name="majorVersion">Actual version like V15F36V31211</param>
    /// <returns>The best directory for this version (Eg: V15000) or null if Not Found</returns>
    internal static DirectoryInfo BestDictionaryDir(string dictDirectory, string majorVersion) {
      Dictionary<Version, DirectoryInfo> dictionaryVersions = new Dictionary<Version, DirectoryInfo>();
      // This throws if the dictionary root folder does not exist. The caller,
      // GetDictionaryFilePath, lets the exception propagate.
      foreach (DirectoryInfo dictSubDir in new DirectoryInfo(dictDirectory).GetDirectories()) {
        Version strDirVersion = ParseHelper.ExtractVersion(dictSubDir.Name);
        // Two folder names can parse to the same Version. Only the first one listed is kept, so a
        // duplicate never makes Dictionary.Add throw.
        if (strDirVersion != null && !dictionaryVersions.ContainsKey(strDirVersion)) {
          dictionaryVersions.Add(strDirVersion, dictSubDir);
        }
      }
      Version strVersion = ParseHelper.ExtractVersion(majorVersion);
      Version bestDictionaryVersion = null;

      foreach (KeyValuePair<Version, DirectoryInfo> kv in dictionaryVersions) {
        // Only versions strictly below the requested one are candidates, so a folder that matches
        // exactly is never picked here. For example, with folders V19B4, V19C0 and V16Z1 and a
        // request of V19C0, this returns V19B4 and not V19C0 itself.
        if (kv.Key < strVersion) {
          // Keeps the highest version among the lower candidates, so the nearest older dictionary
          // wins over older ones.
          if (bestDictionaryVersion == null || kv.Key > bestDictionaryVersion) {
            bestDictionaryVersion = kv.Key;
          }
        }
      }
      DirectoryInfo bestDirectory = null;
      if (bestDictionaryVersion != null) {
        bestDirectory = dictionaryVersions[bestDictionaryVersion];
      }

      return bestDirectory;
    }

    internal CAdxRequirements GetRequirements(string componentFamily, string componentType, IAdxSolution solution) {
      CAdxComponent component = new CAdxComponent(_cfgConfig) {
        Family = componentFamily,
        Type = componentType
      };

      return GetRequirements(solution, component);
    }

    internal CAdxRequirements GetRequirements(IAdxSolution solution, CAdxComponent component) {
      string strDictFileName = GetDictionaryFromComponent(component);

      //load master dictionary
      string strPathDico = GetDictionaryFilePath(component, solution, strDictFileName);

      XmlDocument xmlDocDico = new XmlDocument();
      // A missing or invalid dictionary gives null instead of throwing, unlike
      // GetXmlValueFromComponent.
      try {
        _traceHelper.Debug("Loading dictionary file " + strPathDico + " for component [" + component.Family + "," + component.Type + "]");
        xmlDocDico.Load(strPathDico);
        CAdxRequirements requirements = new CAdxRequirements();
        requirements.LoadRequirements(xmlDocDico);
        return requirements;
      }
      catch (Exception e) {
        _traceHelper.Debug("Error while loading Requirements: " + e.Message);
      }
      return null;
    }

    /// <summary>
    /// Get the name of the dictionary bound to the type of component in parameter
    /// </summary>
    /// <param name="pComponent">Component to analyse</param>
    /// <returns>dictionary file name</returns>
    internal string GetDictionaryFromComponent(IAdxComponent pComponent) {
      string strDictFileName = null;
      // An unknown family throws ArgumentException, so every supported family needs a case here.
      switch (pComponent.Family) {
        case SolutionCST.COMPONENT_APPLICATION_FAMILY:
          strDictFileName = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_DICTIONARY_APPLICATION_KEY));
          if (strDictFileName == null) {

            strDictFileName = SolutionCST.CST_DEFAULT_DICTIONARY_APPLICATION_FILE;
            _traceHelper.Debug("Using default dictionary file name for component [" + pComponent.Family + ", " + pComponent.Type + "] : " + strDictFileName);
          }
          break;
        case SolutionCST.COMPONENT_RUNTIME_FAMILY:
          strDictFileName = GetDictionaryRuntimeFromComponent(pComponent);
          break;
        case SolutionCST.COMPONENT_DATABASE_FAMILY:
          strDictFileName = GetDictionaryDatabaseFromComponent(pComponent);
          break;
          case SolutionCST.COMPONENT_SYRACUSE_FAMILY:
            strDictFileName = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_DICTIONARY_SYRACUSE_KEY));
            if (strDictFileName == null) {

                strDictFileName = SolutionCST.CST_DEFAULT_DICTIONARY_SYRACUSE_FILE;
                _traceHelper.Debug("Using default dictionary file name for component [" + pComponent.Family + ", " + pComponent.Type + "] : " + strDictFileName);
            }
          break;

        default:
          _traceHelper.Error(string.Format("Error in GetDictionaryFromComponent(pComponent) : {0}", pComponent));
          throw new ArgumentException(_textHelper.GetText("errLoadDict"));
      }

      return strDictFileName;
    }

    //Get the dictionary filename for Run time component, according to the type (MAIN, FULL, TEST)
    private string GetDictionaryRuntimeFromComponent(IAdxComponent pComponent) {
      string strDictFileName;
      switch (pComponent.Type) {
        case SolutionCST.COMPONENT_RUNTIME_TYPE_MAIN:
          strDictFileName = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_DICTIONARY_RUNTIME_MAIN_KEY));
          if (strDictFileName == null) {

            strDictFileName = SolutionCST.CST_DEFAULT_DICTIONARY_RUNTIME_MAIN_FILE;
            _traceHelper.Debug("Using default dictionary file name for component [" + pComponent.Family + ", " + pComponent.Type + "] : " + strDictFileName);
          }
          break;
        case SolutionCST.COMPONENT_RUNTIME_TYPE_FULL:
          strDictFileName = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_DICTIONARY_RUNTIME_FULL_KEY));
          if (strDictFileName == null) {

            strDictFileName = SolutionCST.CST_DEFAULT_DICTIONARY_RUNTIME_FULL_FILE;
            _traceHelper.Debug("Using default dictionary file name for component [" + pComponent.Family + ", " + pComponent.Type + "] : " + strDictFileName);
          }
          break;
        case SolutionCST.COMPONENT_RUNTIME_TYPE_TEST:
          strDictFileName = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_DICTIONARY_RUNTIME_TEST_KEY));
          if (strDictFileName == null) {

            strDictFileName = SolutionCST.CST_DEFAULT_DICTIONARY_RUNTIME_TEST_FILE;
            _traceHelper.Debug("Using default dictionary file name for component [" + pComponent.Family + ", " + pComponent.Type + "] : " + strDictFileName);
          }
          break;
        default:
          _traceHelper.Error(string.Format("Error in GetDictionaryFromComponent(pComponent) / RUNTIME : {0}", pComponent));
          throw new ArgumentException(_textHelper.GetText("errLoadDict"));
      }
      return strDictFileName;
    }

    //Get the dictionary filename for database component, according to the type (SQLSERVER, POSTGRE, ORACLE)
    private string GetDictionaryDatabaseFromComponent(IAdxComponent pComponent) {
      string strDictFileName;
      // The type is compared in upper case, so "oracle" and "ORACLE" pick the same dictionary. A
      // null type goes to the default case and throws.
      switch (pComponent.Type?.ToUpper()) {
        case SolutionCST.COMPONENT_DATABASE_TYPE_ORACLE:
          strDictFileName = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_DICTIONARY_SQLSERVER_KEY));
          if (strDictFileName == null) {

            strDictFileName = SolutionCST.CST_DEFAULT_DICTIONARY_ORACLE_FILE;
            _traceHelper.Debug("Using default dictionary file name for component [" + pComponent.Family + "," + pComponent.Type + "] : " + strDictFileName);
          }
          break;
        case SolutionCST.COMPONENT_DATABASE_TYPE_SQLSERVER:
          strDictFileName = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_DICTIONARY_SQLSERVER_KEY));
          if (strDictFileName == null) {

            strDictFileName = SolutionCST.CST_DEFAULT_DICTIONARY_SQLSERVER_FILE;
            _traceHelper.Debug("Using default dictionary file name for component [" + pComponent.Family + ", " + pComponent.Type + "] : " + strDictFileName);
          }
          break;
        case SolutionCST.COMPONENT_DATABASE_TYPE_AZUREPOOL:
          strDictFileName = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_DICTIONARY_SQLSERVER_AZURE_KEY));
          if (strDictFileName == null) {

            strDictFileName = SolutionCST.CST_DEFAULT_DICTIONARY_SQLSERVER_AZURE_FILE;
            _traceHelper.Debug("Using default dictionary file name for component [" + pComponent.Family + ", " + pComponent.Type + "] : " + strDictFileName);
          }
          break;
        case SolutionCST.COMPONENT_DATABASE_TYPE_POSTGRESQL:
          strDictFileName = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_DICTIONARY_POSTGRESQL_KEY));
          if (strDictFileName == null) {

            strDictFileName = SolutionCST.CST_DEFAULT_DICTIONARY_POSTGRESQL_FILE;
            _traceHelper.Debug("Using default dictionary file name for component [" + pComponent.Family + ", " + pComponent.Type + "] : " + strDictFileName);
          }
          break;
        default:
          _traceHelper.Error(string.Format("Error in GetDictionaryFromComponent(pComponent)  / DATABASE : {0}", pComponent));
          throw new ArgumentException(_textHelper.GetText("errLoadDict") + " DATABASE " + pComponent.Type?.ToUpper());
      }
      return strDictFileName;
    }

    /// <summary>
    /// Get IAdxComponent from specific XML content dictionary
    /// </summary>
    /// <param name="pxmldoc">XML document</param>
    /// <returns>IAdxComponent</returns>
    public IAdxComponent GetComponentFromXmlValue(XmlDocument pxmldoc) {
      XmlDocument moduleXml = new XmlDocument();
      moduleXml.LoadXml("<module name=\"\" type=\"UNKNOW\" family=\"\"/>"); 
      foreach (XmlNode param in pxmldoc.SelectNodes("/repository/params/param")) {
        XmlNode newNode = moduleXml.CreateElement(param.Attributes["id"].InnerText);
        moduleXml.DocumentElement.AppendChild(newNode);
        newNode.InnerText = param.SelectSingleNode("./value_current").InnerText;
        // An id of the form "component.<family>.name" supplies both the component name and its
        // family. For example, "component.runtime.name" gives the family "RUNTIME".
        if (param.Attributes["id"].InnerText.StartsWith("component.") && param.Attributes["id"].InnerText.EndsWith(".name")) {
          moduleXml.DocumentElement.Attributes["name"].InnerText = param.SelectSingleNode("./value_current").InnerText;
          moduleXml.DocumentElement.Attributes["family"].InnerText = param.Attributes["id"].InnerText.Split('.')[1].ToUpper();
        }
      }

      // If no such id exists, the family is still empty when the factory is called.
      IAdxComponent retComp = CAdxComponentFactory.GetAdxComponentFromType(moduleXml.DocumentElement.Attributes["family"].InnerText, true, _cfgConfig);
      retComp.FromXml(moduleXml);

      return retComp;
    }

    /// <summary>
    /// Check validity of component on Database Name :
    /// </summary>
    /// <param name="pxmlDocDico">Dictionary</param>
    /// <param name="pstrPrefix">Dictionary prefix</param>
    /// <returns>True if Database name isn't empty</returns>
    private bool IsDbManualConf(XmlDocument pxmlDocDico, string pstrPrefix) {
      // The value must be exactly "True" or "False", ignoring case. Anything else makes
      // Boolean.Parse throw, and the caller's catch then returns null.
      return Boolean.Parse(pxmlDocDico.SelectSingleNode(pstrPrefix + "/params/param[@id='component.database.manualconf']/value_current").InnerText);
    }

    /// <summary>
    /// Get Datatype for param list SQL Server.<para></para>
    /// - database.lornetro.sqlinstance (ME)Type List :<para></para>
    /// 	All Database servers : from actual platform (sql platform if remote)<para></para>
    /// - database.software.dbhome (ME)Type List :<para></para>
    /// 	All existing Third Party software path from actual platform (sql platform)<para></para>
    /// - database.software.sqlodbctools (ME)Type List :<para></para>
    /// 	All existing odbc drivers path from actual platform (sql platform)
    /// </summary>
    /// <param name="pxmlDocDico">Dictionary instance (updated directly)</param>
    /// <param name="pstrPrefix">Dictionary prefix</param>
    /// <param name="pxmlNodeParam">XML node value</param>
    /// <param name="pstrNodeId">XML node id</param>
    /// <param name="config">Configuration</param>
    public XmlNode GetDatatypeForParamSQL(XmlDocument pxmlDocDico, string pstrPrefix, XmlNode pxmlNodeParam, string pstrNodeId, Config config) {
      XmlNode newDataTypeNode = null;
      
      try
      {
        //select param id
        switch (pstrNodeId) {
          case "database.lornetro.sqlinstance":
            // In manual configuration mode, the plain data type from the dictionary is used.
            // Otherwise the choices are read live from the database host.
            if (IsDbManualConf(pxmlDocDico, pstrPrefix)) {
              newDataTypeNode = base.GetDatatypeForParam(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            }
            else {
              newDataTypeNode = GetDatatypeForParamSqlInstance(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            }

            break;
          case "database.software.dbhome":
            if (IsDbManualConf(pxmlDocDico, pstrPrefix)) {
              newDataTypeNode = base.GetDatatypeForParam(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            }
            else {
              newDataTypeNode = GetDatatypeForParamDbHomeSql(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            }

            break;
          case "database.software.sqlodbctools":
            if (IsDbManualConf(pxmlDocDico, pstrPrefix)) {
              newDataTypeNode = base.GetDatatypeForParam(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            }
            else {
              newDataTypeNode = GetDatatypeForParamSqlOdbctools(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            }
            break;

          case "runtime.odbc.tools":
            newDataTypeNode = GetDatatypeForParamSqlOdbctools(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            break;
          case "runtime.odbc.dbhome":
            newDataTypeNode = GetDatatypeForParamDbHomeSql(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            break;
          case "application.http.apachedir":
            newDataTypeNode = base.GetDatatypeForParamApachedir(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            break;
          case "component.application.uncpath":
            newDataTypeNode = GetDatatypeForParamUNC(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            break;
          case "runtime.powershell.path":
            newDataTypeNode = GetDatatypeForParamPowershell(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            break;
          default:
            newDataTypeNode = base.GetDatatypeForParam(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            break;
        }
      }
      catch (Exception e) {
        // Any failure only goes to the debug log and yields a null data type.
        _traceHelper.Debug(e);
      }

      return newDataTypeNode;
    }

    /// <summary>
    /// Get Datatype for param list PostgreSql.<para></para>
    /// - application.http.apachedir (ME)Type List :<para></para>
    /// – runtime.powershell.path (ME)Type List : <para></para>
    /// 	from the application's server<para></para>
    /// Others DataType from Parent
    /// </summary>
    /// <param name="pxmlDocDico">Dictionary instance (update directly)</param>
    /// <param name="pstrPrefix">Dictionary prefix</param>
    /// <param name="pxmlNodeParam">XML node value</param>
    /// <param name="pstrNodeId">XML node id</param>
    /// <param name="config">Configuration</param>
    /// <returns>DataType of XML node</returns>
    public XmlNode GetDatatypeForParamPostgreSQL(XmlDocument pxmlDocDico, string pstrPrefix, XmlNode pxmlNodeParam, string pstrNodeId, Config config) {

      XmlNode newDataTypeNode = null;

      try {
        //select param id
        switch (pstrNodeId) {
          case "component.application.uncpath":
            newDataTypeNode = GetDatatypeForParamUNC(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            break;
          case "application.http.apachedir":
            newDataTypeNode = base.GetDatatypeForParamApachedir(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            break;
          case "runtime.powershell.path":
            newDataTypeNode = GetDatatypeForParamPowershell(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            break;
          default:
            newDataTypeNode = base.GetDatatypeForParam(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            break;
        }
      }
      catch (Exception e) {
        _traceHelper.Debug(e);
      }

      return newDataTypeNode;
    }

    /// <summary>
    /// Get Datatype for param list Oracle.<para></para>
    /// - database.software.dbhome (ME)Type List : <para></para>
    /// 	All Oracle existing path from actual p=platform<para></para>
    /// - application.http.apachedir (ME)Type List :<para></para>
    /// – runtime.powershell.path (ME)Type List : <para></para>
    /// 	from the application's server<para></para>
    /// Others DataType from Parent
    /// </summary>
    /// <param name="pxmlDocDico">Dictionary instance (update directly)</param>
    /// <param name="pstrPrefix">Dictionary prefix</param>
    /// <param name="pxmlNodeParam">XML node value</param>
    /// <param name="pstrNodeId">XML node id</param>
    /// <param name="config">Configuration</param>
    /// <returns>DataType of XML node</returns>
    public XmlNode GetDatatypeForParamOra(XmlDocument pxmlDocDico, string pstrPrefix, XmlNode pxmlNodeParam, string pstrNodeId, Config config) {

      XmlNode newDataTypeNode = null;

      try {
        //select param id
        switch (pstrNodeId) {
          case "database.software.dbhome":
            // If Manual mode is choosen, then dbhome datatype for Manual mode
            if (!Boolean.Parse(pxmlDocDico.SelectSingleNode(pstrPrefix + "/params/param[@id='component.database.manualconf']/value_current").InnerText)) {
              newDataTypeNode = GetDatatypeForParamDbHomeOra(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            }
            else {
              // else dbhome datatype for choice ME
              newDataTypeNode = base.GetDatatypeForParam(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            }
            break;
          case "runtime.odbc.dbhome":
            newDataTypeNode = GetDatatypeForParamDbHomeOra(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            break;
          case "component.application.uncpath":
            newDataTypeNode = GetDatatypeForParamUNC(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            break;
          case "application.http.apachedir":
            newDataTypeNode = base.GetDatatypeForParamApachedir(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            break;
          case "runtime.powershell.path":
            newDataTypeNode = GetDatatypeForParamPowershell(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            break;
          default:
            newDataTypeNode = base.GetDatatypeForParam(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config);
            break;
        }
      }
      catch (Exception e) {
        _traceHelper.Debug(e);
      }

      return newDataTypeNode;
    }

    /// <summary>
    /// Get Datatype for param list ORACLE Software Dbhome.<para></para>
    /// - database.software.dbhome (ME)Type List :<para></para>
    /// 	All Oracle existing path from actual platform<para></para>
    /// - database.software.dbor32 (CB)Type List : N/A<para></para>
    /// 	
    /// </summary>
    /// <param name="pxmlDocDico">Dictionary instance (updated direectly)</param>
    /// <param name="pstrPrefix">Dictionary prefix</param>
    /// <param name="pxmlNodeParam">XML node value</param>
    /// <param name="pstrNodeId">XML node id</param>
    /// <param name="config">Configuration</param>
    /// <returns>DataType of XML node</returns>
    public XmlNode GetDatatypeForParamDbHomeOra(XmlDocument pxmlDocDico, string pstrPrefix, XmlNode pxmlNodeParam, string pstrNodeId, Config config) {

      XmlNode newDataTypeNode = null;

      IServer srvAdxAdmin = ServerProvider.GetServer(pxmlNodeParam.SelectSingleNode("./servername").InnerText, config);

      if (LoadServer(srvAdxAdmin, config)) {
        _console.FastDialog.Alert(IConsoleAlertIcon.Warning, _textHelper.GetText("msgLoadingChoices"));

        using (ISadFsq sqdfsq = ClientBuilder.NewSadfsq(srvAdxAdmin, config)) {
          string strResponse = sqdfsq.Connect();
          if (strResponse == AdxServer.CST_RESPONSE_OK) {
            // On Unix, no Oracle home list is built; the standard data type is returned.
            if (sqdfsq.Platform == ConfigCST.CST_UNIX) {
              newDataTypeNode = base.GetDatatypeForParam(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, config); // standard dataType
            }
            else {
              string strRet = "<datatype><type>ME</type>";
              Dictionary<string, string> tblDbHome = new Dictionary<string, string>();
              strResponse = OracleHomeList(sqdfsq, tblDbHome, config);
              if (strResponse != AdxServer.CST_RESPONSE_OK) {
                _traceHelper.Debug("Error when recovering the installation paths of the Oracle DBMS client : ORACLE_HOME value not found in Registry. " + strResponse);
              }

              // Instant client folders under the runtime path are offered only if they contain
              // bin\sqlplus.exe.
              if (pxmlDocDico.SelectSingleNode(pstrPrefix + "/params/param[@id='component.runtime.path']/value_current") != null) {
                string runtimePath = pxmlDocDico.SelectSingleNode(pstrPrefix + "/params/param[@id='component.runtime.path']/value_current").InnerText;
                sqdfsq.RunDosCmd("dir /b \"" + runtimePath + "\" | findstr instantclient", out string stdOut, out string stdErr);
                StringReader reader = new StringReader(stdOut);
                string line = string.Empty;
                while ((line = reader.ReadLine()) != null) {
                  string FullPathSqlPlus = runtimePath + "\\" + line + "\\bin\\sqlplus.exe";
                  if (sqdfsq.IsFileExist(FullPathSqlPlus) == AdxServer.CST_RESPONSE_OK) {
                    // Option values are joined into XML text without escaping, so a path
                    // containing characters such as & or " will make LoadXml throw.
                    strRet += "<option value=\"" + runtimePath + "\\" + line + "\"><" + _textHelper.GetLang().ToLower() + ">" + runtimePath + "\\" + line + "</" + _textHelper.GetLang().ToLower() + "></option>";
                  };
                }
              }

              //Process each database software installation
              foreach (string key in tblDbHome.Keys) {
                strRet += "<option value=\"" + tblDbHome[key] + "\"><" + _textHelper.GetLang().ToLower() + ">" + key + "</" + _textHelper.GetLang().ToLower() + "></option>";
              }
              XmlDocument xmlDocDataType = new XmlDocument();
              xmlDocDataType.LoadXml(strRet + "</datatype>");

              newDataTypeNode = xmlDocDataType.DocumentElement;
            }
            _console.FastDialog.CloseAlert();
          }
          else {
            _console.FastDialog.CloseAlert();
            System.Windows.Forms.MessageBox.Show(_textHelper.GetText("errCanGetDbHome") + Config.LocalPlatformBr + strResponse, _textHelper.GetText("errCanGetDbHome"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
      }
      else {
        _console.SetStatusText(_textHelper.GetText("errCanGetDbHome"));
      }
      return newDataTypeNode;
    }

    /// <summary>
    /// Get the actual ORACLE Software Dbhome.<para></para>
    /// - database.software.dbhome (ME)Type List :<para></para>
    /// 	All Oracle existing path from actual p=platform<para></para>
    /// - database.software.dbor32 (CB)Type List : N/A<para></para>
    /// 	
    /// </summary>
    /// <param name="pSadfsqCli">SadsfqCli client</param>
    /// <param name="ptblValues">DataTableXml decribing all path of ORACLE Software Dbhome</param>
    /// <param name="pConfig">Configuration</param>
    /// <returns>Opération effectué</returns>
    public string OracleHomeList(ISadFsq pSadfsqCli, Dictionary<string, string> ptblValues, Config pConfig) {
      List<string> repList = new List<string>();
      string strRet = GetRegistrySubKeys(pSadfsqCli, "SOFTWARE\\ORACLE", out repList);
      List<string> ORACLE_HOMES_COLLEC = null;
      List<string> ORACLE_HOME = null;
      if (strRet == AdxServer.CST_RESPONSE_OK) {
        foreach (string current in repList) {
          // Only registry subkeys named KEY_* or HOME* are read as Oracle homes.
          if (current.StartsWith("KEY_") || current.StartsWith("HOME")) {
            strRet = GetRegistryValue(pSadfsqCli, "SOFTWARE\\ORACLE\\" + current, "ORACLE_HOME_NAME", out ORACLE_HOMES_COLLEC);
            if (strRet == AdxServer.CST_RESPONSE_OK) {
              foreach (string key in ORACLE_HOMES_COLLEC) {
                strRet = GetRegistryValue(pSadfsqCli, "SOFTWARE\\ORACLE\\" + current, "ORACLE_HOME", out ORACLE_HOME);
                if (strRet == AdxServer.CST_RESPONSE_OK) {
                  foreach (string val in ORACLE_HOME) {
                    // A home name already present with a different path is stored under "name(1)".
                    // A third distinct path for the same name makes Add throw.
                    if (!ptblValues.ContainsKey(key)) {
                      ptblValues.Add(key, val);
                    }
                    else if (ptblValues[key] != val) {
                      ptblValues.Add(key + "(1)", val);
                    }
                  }
                }
                else {
                  // The first registry read that fails stops the scan and returns its error. The
                  // homes found so far stay in ptblValues.
                  return strRet;
                }
              }
            }
            else {
              return strRet;
            }
          }
        }
      }

      return strRet;
    }

    /// <summary>
    /// Get Datatype for param list UNC path from application's server<para/>
    /// - component.application.uncpath (ME)Type List :<para></para>
    /// 	UNC Path from the application's server
    /// </summary>
    /// <param name="pxmlDocDico">Dictionary instance (update directly)</param>
    /// <param name="pstrPrefix">Dictionary prefix</param>
    /// <param name="pxmlNodeParam">XML node value</param>
    /// <param name="pstrNodeId">XML node id</param>
    /// <param name="cfgConfig">Configuration</param>
    /// <returns>DataType</returns>
    public XmlNode GetDatatypeForParamUNC(XmlDocument pxmlDocDico, string pstrPrefix, XmlNode pxmlNodeParam, string pstrNodeId, Config cfgConfig) {

      string folderPath = pxmlDocDico?.SelectSingleNode(pstrPrefix + "/params/param[@id='component.application.path']/value_current")?.InnerText;

      _console.FastDialog.Alert(IConsoleAlertIcon.Warning, _textHelper.GetText("msgLoadingChoices"));
      String dataTypeXml = "<datatype><type>ME</type>";
      String nodeServerName = pxmlNodeParam.SelectSingleNode("./servername").InnerText;

      // GetClientSadFsq closes the alert raised above in its finally block. The alert closed at
      // the end of this method is not the same one.
      using (ISadFsq _sadfsq = GetClientSadFsq(nodeServerName)) {
        if (_sadfsq == null) {
          return null;
        }
        if (!String.IsNullOrEmpty(folderPath)) {
          SolutionHelper.IsItSymbolicLinkPath(folderPath, _sadfsq, out string isItSymLink);
          // A path is offered only when the application folder is a symbolic link, and the option
          // is its target. Otherwise the list is empty.
          if (isItSymLink.IndexOf("itssymlink") >= 0) {
            SolutionHelper.GetSymbolicLink(folderPath, _sadfsq, out isItSymLink);
            dataTypeXml = dataTypeXml + "<option value=\"" + isItSymLink + ("\"><" + _textHelper.GetLang().ToLower() + ">") + isItSymLink + ("</" + _textHelper.GetLang().ToLower() + "></option>");
          }
        }
      }

      XmlDocument xmlDocDataType = new XmlDocument();
      xmlDocDataType.LoadXml(dataTypeXml + "</datatype>");
      XmlElement newDataTypeNode = xmlDocDataType.DocumentElement;
      _console.FastDialog.CloseAlert();
      return newDataTypeNode;
    }

    /// <summary>
    /// Get Datatype for param list Powershell from the application's server <para></para>
    /// – runtime.powershell.path (ME)Type List : <para></para>
    /// 	from the application's server<para></para>
    /// Others DataType from Parent
    /// </summary>
    /// <param name="pxmlDocDico">Dictionary instance (update directly)</param>
    /// <param name="pstrPrefix">Dictionary prefix</param>
    /// <param name="pxmlNodeParam">XML node value</param>
    /// <param name="pstrNodeId">XML node id</param>
    /// <param name="cfgConfig">Configuration</param>
    /// <returns>DataType of XML node</returns>
    public XmlNode GetDatatypeForParamPowershell(XmlDocument pxmlDocDico, string pstrPrefix, XmlNode pxmlNodeParam, string pstrNodeId, Config cfgConfig) {
      String dataTypeXml = "<datatype><type>ME</type>";
      String nodeServerName = pxmlNodeParam.SelectSingleNode("./servername").InnerText;

      using (ISadFsq _sadfsq = GetClientSadFsq(nodeServerName)) {
        if (_sadfsq == null) {
          return null;
        }
        _console.FastDialog.Alert(IConsoleAlertIcon.Warning, _textHelper.GetText("msgLoadingChoices"));
        foreach (string nodeValue in GetPowershellPath(_sadfsq)) {
          dataTypeXml = dataTypeXml + "<option value=\"" + nodeValue + "\"><" + _textHelper.GetLang().ToLower() + ">" + nodeValue + "</" + _textHelper.GetLang().ToLower() + "></option>";
        }
      }

      XmlDocument xmlDocDataType = new XmlDocument();
      xmlDocDataType.LoadXml(dataTypeXml + "</datatype>");
      XmlElement newDataTypeNode = xmlDocDataType.DocumentElement;
      _console.FastDialog.CloseAlert();
      return newDataTypeNode;
    }

    private static List<string> GetPowershellPath(ISadFsq pSadfsqCli) {
      List<string> lstVersions = new List<string>();
      string cmd = "where pwsh";
      if (pSadfsqCli.Platform == ConfigCST.CST_UNIX) {
        cmd = "whereis pwsh";
      }
      // WHERE
      //      C:\Program Files\PowerShell\7\pwsh.exe
      // WHEREIS
      //      pwsh: /snap/bin/pwsh /opt/microsoft/powershell/7/pwsh /usr/lib/pwsh /etc/pwsh /usr/share/pwsh /usr/bin/pwsh
      if (pSadfsqCli.RunCmd(cmd, out string stdOut, out string stdErr) == AdxServer.CST_RESPONSE_OK && !string.IsNullOrEmpty(stdOut)) {
        // Each line of "where" output is one path. The "pwsh: " prefix from "whereis" is removed,
        // leaving the paths after it on that line.
        foreach (var path in stdOut.Split(new[] {"\r\n", "\n"}, StringSplitOptions.RemoveEmptyEntries)) {
          string line = path;
          if (line.StartsWith("pwsh: ")) {
            line = line.Substring("pwsh: ".Length);
          }

          lstVersions.Add(line);
        }
      } else {
        string bestPath = "C:\\Program Files\\PowerShell\\7\\pwsh.exe";
        if (pSadfsqCli.Platform == ConfigCST.CST_UNIX) {
          bestPath = "/usr/bin/pwsh";
        }

        if (pSadfsqCli.IsFileExistPs1(bestPath) == AdxServer.CST_RESPONSE_OK) {
          lstVersions.Add(bestPath);
        }
      }

      return lstVersions;
    }

    /// <summary>
    /// Get Datatype for param list Sql Odbctools folder<para></para>
    /// - runtime.odbc.tools (ME)Type List :
    /// The root folder mapped in the SGBD client connection editor (odbcad32) : 
    /// [Sql_Svr/InstClOdbc/Inst_ODBC/Sql_Odbctools/Sql_Odbctools_<mercuri_databasefor>odbc]
    ///
    /// - database.software.sqlodbctools (ME)Type List :
    /// The root folder mapped in the SGBD client connection editor (odbcad32) :
    /// [Sql_Svr/InstClOdbc/Inst_ODBC/Sql_Odbctools/Sql_Odbctools_<mercuri_databasefor>odbc]
    ///
    /// Others DataType from Parent
    /// </summary>
    /// <param name="pxmlDocDico">Dictionary instance (update directly)</param>
    /// <param name="pstrPrefix">Dictionary prefix</param>
    /// <param name="pxmlNodeParam">XML node value</param>
    /// <param name="pstrNodeId">XML node id</param>
    /// <param name="cfgConfig">Configuration</param>
    /// <returns>DataType of XML node</returns>
    public XmlNode GetDatatypeForParamSqlOdbctools(XmlDocument pxmlDocDico, string pstrPrefix, XmlNode pxmlNodeParam, string pstrNodeId, Config cfgConfig) {
      XmlNode newDataTypeNode = null;
      string nodeDbVersion = pxmlNodeParam.SelectSingleNode("./dbver")?.InnerText;
      // For the database tools parameter, a database version is required first; the user is shown
      // an error and null is returned.
      if (pstrNodeId.Equals("database.software.sqlodbctools", StringComparison.CurrentCultureIgnoreCase) && String.IsNullOrEmpty(nodeDbVersion)) {
        string strInfo = _textHelper.GetText("errSqlDbHomeFirstRequired");
        _traceHelper.Error(strInfo);
        System.Windows.Forms.MessageBox.Show(strInfo, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return null;
      }

      if (pstrNodeId.Equals("runtime.odbc.tools") && String.IsNullOrEmpty(nodeDbVersion)) {
        Version vDbhome = ParseHelper.GetVersionFromString(pxmlNodeParam.SelectSingleNode("./dbhome")?.InnerText);
        // A dbhome version with a major part above 100 is divided by ten to get the database
        // version. For example, 130 gives "13" and 150 gives "15". Values of 100 or below leave
        // the version empty.
        if (vDbhome != null && vDbhome.Major > 100) {
          int dbMajorVersion = vDbhome.Major / 10;
          nodeDbVersion = dbMajorVersion.ToString();
        }
      }

      string nodeServerName = pxmlNodeParam.SelectSingleNode("./servername").InnerText;
      using (ISadFsq _sadfsq = GetClientSadFsq(nodeServerName)) {
        if (_sadfsq == null) {
          return null;
        }
        _console.FastDialog.Alert(IConsoleAlertIcon.Warning, _textHelper.GetText("msgLoadingChoices"));
        string dataTypeXml = "<datatype><type>ME</type>";
        // Without a version, every ODBC tools folder found is offered. With a version, only the
        // single matching folder is offered.
        if (String.IsNullOrEmpty(nodeDbVersion)) {
          // runtime.odbc.tools : If "Database version" is not informed the choice the ODBC ToolPath is choosed by default
          foreach (string nodeValue in GetODBCToolsDirectory(_sadfsq)) {
            dataTypeXml += "<option value=\"" + nodeValue + "\"><" +
                          _textHelper.GetLang().ToLower() + ">" + nodeValue + "</" + _textHelper.GetLang().ToLower() + "></option>";
          }
        }
        else {
          // If "Database version" is informed the Odbc tool path is the Datatype choose by default
          string strServer = GetODBCToolsDirectory(nodeDbVersion, _sadfsq);
          dataTypeXml += "<option value=\"" + strServer + "\"><" + _textHelper.GetLang().ToLower() + ">" + strServer + "</" + _textHelper.GetLang().ToLower() + "></option>";
        }

        XmlDocument xmlDocDataType = new XmlDocument();
        xmlDocDataType.LoadXml(dataTypeXml + "</datatype>");
        newDataTypeNode = xmlDocDataType.DocumentElement;
        _console.FastDialog.CloseAlert();
        return newDataTypeNode;
      }
    }

    /// <summary>
    /// Get Datatype for param list Oracle & Sql Server.<para></para>
    /// - database.software.dbhome (ME)Type List :
    ///   All existing Third Party software path from actual platform<para></para>
    /// Others DataType from Parent
    /// </summary>
    /// <param name="pxmlDocDico">Dictionary instance (update directly)</param>
    /// <param name="pstrPrefix">Dictionary prefix</param>
    /// <param name="pxmlNodeParam">XML node value</param>
    /// <param name="pstrNodeId">XML node id</param>
    /// <param name="cfgConfig">Configuration</param>
    /// <returns>DataType of XML node</returns>
    public XmlNode GetDatatypeForParamDbHomeSql(XmlDocument pxmlDocDico, string pstrPrefix, XmlNode pxmlNodeParam, string pstrNodeId, Config cfgConfig) {

      XmlNode newDataTypeNode = null;

      string strNodeServerName = pxmlNodeParam.SelectSingleNode("./servername").InnerText;
      Version strDatabaseVersion = ParseHelper.ExtractVersion(pxmlNodeParam.SelectSingleNode("./version")?.InnerText);

      IServer aServer = ServerProvider.GetServer(strNodeServerName, cfgConfig);

      if (LoadServer(aServer, cfgConfig)) {
        _console.FastDialog.Alert(IConsoleAlertIcon.Warning, _textHelper.GetText("msgLoadingChoices"));

        using (ISadFsq AdxSadfsq = ClientBuilder.NewSadfsq(aServer, cfgConfig)) {
          string strResponse = AdxSadfsq.Connect();
          if (strResponse == AdxServer.CST_RESPONSE_OK) {
            string dataTypeXml = "<datatype><type>ME</type>"; ;
            System.Collections.Hashtable tblPath = new System.Collections.Hashtable();

            strResponse = SqlClientPath(AdxSadfsq, tblPath, cfgConfig, strDatabaseVersion);
            // If the listing fails, an error box is shown and null is returned. The alert is
            // closed in both branches.
            if (strResponse == AdxServer.CST_RESPONSE_OK) {
              //Process each database software installation
              foreach (string key in tblPath.Keys) {
                dataTypeXml += "<option value=\"" + tblPath[key] + "\"><" + _textHelper.GetLang().ToLower() + ">" + key + "</" + _textHelper.GetLang().ToLower() + "></option>";
              }
              XmlDocument xmlDocDataType = new XmlDocument();
              xmlDocDataType.LoadXml(dataTypeXml + "</datatype>");

              newDataTypeNode = xmlDocDataType.DocumentElement;
            }
            else {
              _console.FastDialog.CloseAlert();
              System.Windows.Forms.MessageBox.Show(_textHelper.GetText("errCanGetDbHomeSQL") + Config.LocalPlatformBr + strResponse, _textHelper.GetText("errCanGetDbHomeSQL"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            _console.FastDialog.CloseAlert();
          }
          else {
            _console.FastDialog.CloseAlert();
            System.Windows.Forms.MessageBox.Show(_textHelper.GetText("errCanGetDbHomeSQL") + Config.LocalPlatformBr + strResponse, _textHelper.GetText("errCanGetDbHomeSQL"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
      }
      else {
        _console.SetStatusText(_textHelper.GetText("errCanGetDbHomeSQL"));
      }
      return newDataTypeNode;
    }

    //Get the actual Sql Server Client connector path.
    /// <summary>
    /// Gets the Sql Server Client connector.
    /// </summary>
    /// <param name="pSadfsqCli">The SadsfqCli client adx.</param>
    /// <param name="destValues">Table filled with the client connector paths found</param>
    /// <param name="pConfig">The Console configuration.</param>
    /// <param name="runtimeVersion">Runtime version</param>
    /// <returns>The result of request ("OK").</returns>
    public string SqlClientPath(ISadFsq pSadfsqCli, System.Collections.Hashtable destValues, Config pConfig, Version runtimeVersion) {
      // Unix lists sqlservr locations. Windows reads the registry or the PATH, depending on
      // whether the runtime supports sqlcmd.
      if (pSadfsqCli.Platform == ConfigCST.CST_UNIX) {
        //Processus Sql-Linux (sql-tools path contains sqlservr executable)
        GetSqlClientPathUnix(pSadfsqCli, destValues);
      }
      else {
        // Platform le Windows ( alors appel [dir /S /B sqlcmd.exe] )
        if (SolutionHelper.HasSqlCmd(runtimeVersion)) {
          //Processus ODBC 13 Sans Configuration / Runtime >= 095.30
          //Get the database software installation path (Windows - Sql-Server client connector) - from each installed Sqlserver installation seek the client connector path
          foreach (Version version in RequirementHelper.GetSQLVersions().Values) {
            string strResponse = AddSqlClientPathWindows(pSadfsqCli, destValues, version, runtimeVersion);
            if (strResponse != AdxServer.CST_RESPONSE_OK) {
              return strResponse;
            }
          }
        }
        else {
          //Processus ODBC 10/11 avec Configuration SqlCmd
          AddOsqlPaths(pSadfsqCli, destValues, runtimeVersion);
        }
      }

      return AdxServer.CST_RESPONSE_OK;
    }

    private void GetSqlClientPathUnix(ISadFsq pSadfsqCli, Hashtable destValues) {
      string cmd = "whereis sqlservr";
      string stdOut;
      string stdErr;
      if (pSadfsqCli.RunCmd(cmd, out stdOut, out stdErr) == AdxServer.CST_RESPONSE_OK) {
        _traceHelper.Debug("Command '" + cmd + "' returned '" + stdOut + "'  (LibAdm.SqlClientPath)");
        string[] myPath = stdOut.Split(' ');
        foreach (string foundPath in myPath) {
          // This skips the "sqlservr:" label that whereis prints and keeps only paths ending in
          // sqlservr. The part before "/bin/" becomes the directory.
          if (!foundPath.StartsWith("sqlservr:", StringComparison.CurrentCultureIgnoreCase) && foundPath.EndsWith("sqlservr")) {
            string dir = foundPath;
            if (foundPath.IndexOf("/bin/") >= 0) {
              dir = foundPath.Substring(0, foundPath.LastIndexOf("/bin/"));
            }
            // Each entry is labelled "14.00 (dir)" using en-US formatting. Two paths that reduce
            // to the same directory make Hashtable.Add throw.
            destValues.Add(14.ToString("00.00", new CultureInfo("en-US")) + " (" + dir + ")", dir);
          }
        }
      }
      // If nothing is found, "/opt/mssql" is offered, so the list is never empty.
      if (destValues.Count == 0) {
        destValues.Add(14.ToString("00.00", new CultureInfo("en-US")) + " (/opt/mssql)", "/opt/mssql");
      }
    }

    private string AddSqlClientPathWindows(ISadFsq pSadfsqCli, Hashtable ptblValues, Version internalSQLVersion, Version runtimeVersion) {
      List<string> ClientInstallationPathList = new List<string> {};
      // The registry key uses the major version followed by a 0. For example, a major version of
      // 13 reads "...\Microsoft SQL Server\130\Tools\ClientSetup".
      string pstrSqlClientInstKey = string.Format("SOFTWARE\\Microsoft\\Microsoft SQL Server\\{0}0\\Tools\\ClientSetup", internalSQLVersion.Major);
      AdxReadRegistry(pSadfsqCli, ClientInstallationPathList, ("HKEY_LOCAL_MACHINE\\" + pstrSqlClientInstKey), "SQLPath");
      foreach (string val in ClientInstallationPathList) {
        if (!string.IsNullOrEmpty(val) && !ptblValues.ContainsKey(val)) {
          ptblValues.Add(val ?? "", val);
        }
      }

      return AdxServer.CST_RESPONSE_OK;
    }


    private void AddOsqlPaths(ISadFsq pSadfsqCli, Hashtable ptblValues, Version runtimeVersion) {
      string exeParams;

      if (SolutionHelper.HasSqlCmd(runtimeVersion)) {
        exeParams = "sqlcmd.exe";
      }
      else {
        exeParams = "osql.exe";
      }

      string cmd = "where " + exeParams;
      string stdErr = null;
      string stdOut = null;
      if (pSadfsqCli?.RunCmd(cmd, out stdOut, out stdErr) == AdxServer.CST_RESPONSE_OK) {
        // Out :
        // C:\Program Files (x86)\Microsoft SQL Server\Client SDK\ODBC\130\Tools\Binn\sqlcmd.exe
        if (!string.IsNullOrEmpty(stdOut) && string.IsNullOrEmpty(stdErr)) {
          StringReader strReader = new StringReader(stdOut);
          string line;
          while ((line = strReader.ReadLine()) != null) {
            string binpath = "\\Binn\\" + exeParams;
            // The path is cut just before "\Binn\<exe>", and any trailing backslash is removed.
            // For example, "C:\X\130\Tools\Binn\sqlcmd.exe" gives "C:\X\130\Tools".
            int pos = line.IndexOf(binpath, StringComparison.InvariantCultureIgnoreCase);
            if (!string.IsNullOrEmpty(line?.Trim()) && pos >= 1) {
              line = line.Substring(0, pos);
              if (line.EndsWith("\\")) {
                line = line.Substring(0, line.Length - 1);
              }
            }

            string pstrPathSQL = line ?? "";
            if (!string.IsNullOrEmpty(line?.Trim()) && !ptblValues.ContainsKey(pstrPathSQL)) {
              _traceHelper.Debug(exeParams + " path found in PATH variable : " + line);
              ptblValues.Add(pstrPathSQL, line);
            }
          }
        }
      }
    }

    /// <summary>
    /// Get Datatype for param list SqlSqlServer Instance list.<para></para>
    /// - database.lornetro.sqlinstance (ME)Type List :<para></para>
    /// 	All Database servers : from actual platform (sql platform if remote)<para></para>
    /// - database.software.dbhome (ME)Type List :<para></para>
    /// 	All existing Third Party software path from actual platform (sql platform)<para></para>
    /// - database.software.sqlodbctools (ME)Type List :<para></para>
    /// 	All existing odbc drivers path from actual platform (sql platform)
    ///
    /// All parameters from a database type SQL Server.
    /// </summary>
    /// <param name="pxmlDocDico">De Dictionary instance (update directly)</param>
    /// <param name="pstrPrefix">Dictionary prefix</param>
    /// <param name="pxmlNodeParam">XML node value</param>
    /// <param name="pstrNodeId">XML node id</param>
    /// <param name="config">Configuration</param>
    /// <returns>DataType of XML node</returns>
    public XmlNode GetDatatypeForParamSqlInstance(XmlDocument pxmlDocDico, string pstrPrefix, XmlNode pxmlNodeParam, string pstrNodeId, Config config) {

      XmlNode newDataTypeNode = null;

      IServer aServer = ServerProvider.GetServer(pxmlNodeParam.SelectSingleNode("./servername").InnerText, config);

      if (LoadServer(aServer, config)) {
        _console.FastDialog.Alert(IConsoleAlertIcon.Warning, _textHelper.GetText("msgLoadingChoices"));

        using (ISadFsq AdxSadfsq = ClientBuilder.NewSadfsq(aServer, config)) {
          string strResponse = AdxSadfsq.Connect();
          if (strResponse == AdxServer.CST_RESPONSE_OK) {
            if (AdxSadfsq.Platform == ConfigCST.CST_UNIX) {
              string dataTypeXml = "<datatype><type>ME</type>";
              List<string> arraySqlServerInstance = new List<string>();

              // On Unix, the default instance name is offered, plus the current value if it
              // differs. A null current value is also added as an option.
              arraySqlServerInstance.Add("MSSQLSERVER");
              string lastDb = pxmlNodeParam.SelectSingleNode("./value_current")?.InnerText;
              if (lastDb != "MSSQLSERVER") {
                arraySqlServerInstance.Add(lastDb);
              }
              foreach (string item in arraySqlServerInstance) {
                dataTypeXml += "<option value=\"" + item + "\"><" + _textHelper.GetLang().ToLower() + ">" + item + "</" + _textHelper.GetLang().ToLower() + "></option>";
              }
              XmlDocument xmlDocDataType = new XmlDocument();
              xmlDocDataType.LoadXml(dataTypeXml + "</datatype>");
              newDataTypeNode = xmlDocDataType.DocumentElement;
              _console.FastDialog.CloseAlert();
            }
            else {
              // The Windows list uses type M, unlike the ME lists used elsewhere.
              string dataTypeXml = "<datatype><type>M</type>";
              List<string> arraySqlServerInstance = new List<string>();
              strResponse = SQLInstanceList(AdxSadfsq, arraySqlServerInstance, config);
              if (strResponse == AdxServer.CST_RESPONSE_OK) {
                foreach (string item in arraySqlServerInstance) {
                  dataTypeXml += "<option value=\"" + item + "\"><" + _textHelper.GetLang().ToLower() + ">" + item + "</" + _textHelper.GetLang().ToLower() + "></option>";
                }
                XmlDocument xmlDocDataType = new XmlDocument();
                xmlDocDataType.LoadXml(dataTypeXml + "</datatype>");
                newDataTypeNode = xmlDocDataType.DocumentElement;
              }
              else {
                _console.FastDialog.CloseAlert();
                System.Windows.Forms.MessageBox.Show(_textHelper.GetText("errCanSQLInstanceList") + Config.LocalPlatformBr + strResponse, _textHelper.GetText("errCanSQLInstanceList"), MessageBoxButtons.OK, MessageBoxIcon.Error);
              }
            }
            _console.FastDialog.CloseAlert();
          }
          else {
            _console.FastDialog.CloseAlert();
            System.Windows.Forms.MessageBox.Show(_textHelper.GetText("errCanSQLInstanceList") + Config.LocalPlatformBr + strResponse, _textHelper.GetText("errCanSQLInstanceList"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
      }
      else {
        _console.SetStatusText(_textHelper.GetText("errCanSQLInstanceList"));
      }
      return newDataTypeNode;
    }

    /// <summary>
    /// Sql Server Instances<para></para>
    /// - database.lornetro.sqlinstance (ME)Type List :<para></para>
    /// 	All Database servers : from actual platform (sql platform if remote)
    /// </summary>
    /// <param name="pSadfsqCli">The SadsfqCli client adx.</param>
    /// <param name="plstInstance">List of SQL instances (updated directly)</param>
    /// <param name="pConfig">The Console configuration.</param>
    /// <returns>The result of request ("OK").</returns>
    public string SQLInstanceList(ISadFsq pSadfsqCli, List<string> plstInstance, Config pConfig) {
      {
        List<string> arraySqlServerInstance = new List<string>();
        bool enableDefaultMSSQLINstance = string.Equals(bool.TrueString, pConfig.GetValue(pConfig.GetModuleParameter(SolutionCST.CST_MODULE_DATABASE_MSSQLSERVER_ENABLED_KEY)));
        string strRet = GetRegistryValue(pSadfsqCli, "SOFTWARE\\Microsoft\\Microsoft SQL Server", "InstalledInstances", out arraySqlServerInstance);
        if (strRet == AdxServer.CST_RESPONSE_OK) {
          foreach (string nodeValue in arraySqlServerInstance) {
            // InstalledInstances can hold several names in one string. The values are split on
            // whitespace, blanks and duplicates are dropped, and MSSQLSERVER is kept only when the
            // configuration enables it.
            foreach (string val in nodeValue.Split()) {
              string instanceStr = val.Trim();
              if (instanceStr != "" && !plstInstance.Contains(instanceStr)) {
                if (enableDefaultMSSQLINstance || instanceStr != "MSSQLSERVER") {
                  plstInstance.Add(instanceStr);
                }
              }
            }
          }
        }

        return strRet;
      }
    }
    #endregion

    #region IHM

    /// <summary>
    /// Check if a runtime is started
    /// </summary>
    /// <param name="psrvRuntime">Running Host</param>
    /// <param name="pConfig">Configuration</param>
    /// <returns>State of the runtime</returns>
    public bool IsRuntimeStarted(IServer psrvRuntime, Config pConfig) {
      //Check if the runtime is running
      bool retRunStatus = true;
      using (IAdxdWhat adxdWhatCli = ClientBuilder.NewAdxdWhat(psrvRuntime.GetHostName(), psrvRuntime.GetPort(), psrvRuntime.GetUser(), psrvRuntime.GetPwd(), pConfig)) {
        // Since adxd protocol v1.3.0 (X3 build 151600) : an unknown error can occur if the Runtime is not started
        if (adxdWhatCli.AskWhat(CommCST.CST_ADXDIR).StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX)) {
          retRunStatus = false;
        }
        else {
          psrvRuntime.Platform = adxdWhatCli.Platform;
        }
      }
      return retRunStatus;
    }

    /// <summary>
    /// Check if any X3 client are connected
    /// On AdxSrv versions earlier then 151000
    /// </summary>
    /// <param name="pCompRuntime">Component runtime</param>
    /// <param name="pAdxSol">Solution</param>
    /// <returns>True on connecting users</returns>
    public bool IsUserConnected(IAdxComponent pCompRuntime, IAdxSolution pAdxSol) {
      string psrvRuntime = pCompRuntime.ServerName;
      string pstrRuntimePath = pCompRuntime.Path;
      string strPort = pCompRuntime.GetStringValue("runtime.adxd.adxport").Trim();

      Frm_Sessions frm_Sessions = new Frm_Sessions(pAdxSol, psrvRuntime, strPort, pstrRuntimePath, this, pCompRuntime, _cfgConfig);
      frm_Sessions.LoadListUsers();
      int nbUsers = frm_Sessions.NbUsers;
      frm_Sessions.Close();
      // A user count of -1 means the count could not be determined, and it is treated as users
      // being connected.
      return nbUsers > 0 || nbUsers == -1;
    }

    /// <summary>
    /// Show user frame
    /// </summary>
    /// <param name="pCompRuntime">Component runtime</param>
    /// <param name="pAdxSol">Solution</param>
    /// <param name="showForceContinue">Displayed Force button</param>
    /// <returns>True if users are connecting</returns>
    public int ShowUsers(IAdxComponent pCompRuntime, IAdxSolution pAdxSol, bool showForceContinue) {
      _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": [pCompRuntime=\"" + pCompRuntime + "\",pAdxSol=\"" + pAdxSol + "\"]");

      string psrvRuntime = pCompRuntime.ServerName;
      string pstrRuntimePath = pCompRuntime.Path;
      string strPort = pCompRuntime.GetStringValue("runtime.adxd.adxport").Trim();

      int retValue = 0;
      Frm_Sessions frm_Sessions = new Frm_Sessions(pAdxSol, psrvRuntime, strPort, pstrRuntimePath, this, pCompRuntime, _cfgConfig) {
        ShowContinue = showForceContinue
      };
      frm_Sessions.LoadListUsers();
      
      // The value before the dialog is 1 when users are connected and 0 otherwise. A Yes answer
      // changes it: 0 if no users remain, 2 otherwise, or the actual user count when the force
      // button was shown.
      retValue = frm_Sessions.NbUsers>0?1:0;
      DialogResult drt = frm_Sessions.ShowDialog();
      frm_Sessions.Close();
      if (drt == System.Windows.Forms.DialogResult.Yes) {
        //Forcer la continuation de l'opération
        retValue = (frm_Sessions.NbUsers == 0) ? 0 : 2;
        if(showForceContinue && frm_Sessions.NbUsers>0)
        {
          retValue = frm_Sessions.NbUsers;
         }
      }
      return retValue;
    }

    /// <summary>
    /// Check if users are connecting the folder to update
    /// </summary>
    /// <param name="pAdxSol">Solution</param>
    /// <param name="pstrFolder">Folder</param>
    /// <returns>True if users are connecting</returns>
    public bool IsUserConnectedFolder(IAdxSolution pAdxSol, String pstrFolder) {
      _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": [pstrFolder=\"" + pstrFolder + "\",pAdxSol=\"" + pAdxSol + "\"]");

      IAdxComponent runtimeMain = pAdxSol.ComponentRuntimeMain;
      String psrvRuntime = runtimeMain.ServerName;
      String strPort = runtimeMain.GetStringValue("runtime.adxd.adxport").Trim();

      Frm_Sessions frm_Sessions = new Frm_Sessions(pAdxSol, psrvRuntime, strPort, runtimeMain.Path, this, runtimeMain, _cfgConfig);
      frm_Sessions.LoadListUsers(pstrFolder);
      int nbUsers = frm_Sessions.NbUsers;
      frm_Sessions.Close();
      return nbUsers > 0 || nbUsers == -1;
    }

    /// <summary>
    /// Check if the new solution name isn't empty, don't start by space, don't contain several spaces
    /// (implicit or explicit spaces), and the name is in the range of the limit
    /// </summary>
    /// <param name="solutionNameForChecking">Solution name to check</param>
    /// <param name="pConfig">Config</param>
    /// <returns>True if Solution name is valid</returns>
    public bool CheckSolutionName(string solutionNameForChecking, Config pConfig) {
      bool validName = false;

      // Push warning following item problem
      if (!string.IsNullOrEmpty(solutionNameForChecking?.Trim())
      && (solutionNameForChecking.Trim() == solutionNameForChecking)) {
        // A valid name is at most 20 characters drawn only from A-Z, 0-9 and underscore, with no
        // surrounding spaces. The single backspace character is also accepted.
        if (solutionNameForChecking == "\b"
        || (solutionNameForChecking.Length <= 20 && !Regex.IsMatch(solutionNameForChecking, "[^A-Z0-9_]"))) {
          validName = true;
          _traceHelper.Debug("Solution name checking succeeded !");
        }
        else {
          _traceHelper.Warning("Solution name does not match or exceed maxlength !");
        }
      }
      else {
        _traceHelper.Warning("Solution name is null or contains (only) spaces !");
      }
      return validName;
    }

    /// <summary>
    /// Verifying runtime parameters
    /// </summary>
    /// <param name="pAdxSolution">Solution</param>
    /// <param name="pstrPort">Port</param>
    /// <param name="pcompRuntime">Runtime</param>
    /// <param name="psrvRun">Host</param>
    /// <returns>Result of checking (OK on good)</returns>
    public virtual string VerifRuntime(IAdxSolution pAdxSolution, string pstrPort, IAdxComponent pcompRuntime, IServer psrvRun) {
      string strRuntimeUserName = pcompRuntime.GetStringValue("runtime.login.adxserviceusr");
      string strRuntimeUserPwd = pcompRuntime.GetStringValue("runtime.login.adxservicepwd");

      SolutionHelper helper = new SolutionHelper(pAdxSolution, pcompRuntime.ToXml(), _cfgConfig);

      // On newer runtimes, localsystem and root are refused as the service user unless the
      // database is disconnected. This check runs before the empty-name check.
      if (!pcompRuntime.Version.StartsWith("V16") && !pcompRuntime.Version.StartsWith("16") && !pcompRuntime.Version.StartsWith("V6") && !helper.IsDisconnectedDatabase()) {
        //SaaS engines must be use with named system user (!= systemLocal)
        //except if the database is in a disconnected platform : in this case don't ask for Windows user
        if (strRuntimeUserName?.ToLower() == "localsystem" || strRuntimeUserName?.ToLower() == "root") {
          return _textHelper.GetText("titIncorrectSaisie") + Config.LocalPlatformBr + strRuntimeUserName;
        }
      }

      if (string.IsNullOrEmpty(strRuntimeUserName))
        return _textHelper.GetText("errUserNameRequire") + " (\"runtime.login.adxserviceusr\")";

      if (!helper.IsDisconnectedDatabase()) {
        // A password is required for any user other than localsystem, unless the database is
        // disconnected.
        if (strRuntimeUserName?.ToLower() != "localsystem") {
          if (string.IsNullOrEmpty(strRuntimeUserPwd)) {
            return _textHelper.GetText("errPwdRequire");
          }
        }
      }

      IAdxComponent db = null;
      if (pcompRuntime.Solution != null) {
        db = pcompRuntime.Solution.ComponentDatabase;
      }

      //UT: When pcompRuntime source is a component not attached to a solution
      if (db == null) {
        db = pAdxSolution?.ComponentDatabase;
      }

      switch (db?.Type) {
        case "AZUREPOOL":
        case "SQLSERVER":
          // With several main runtimes and a remote SQL Server or Azure database, the runtime
          // needs either a dbhome or an ODBC tools path, depending on whether sqlcmd is available.
          if(pAdxSolution.ComponentRuntimeMains?.Count > 1) {
            if (helper.IsRemoteDatabaseComponent()) {
              if (!helper.HasSqlCmd() && string.IsNullOrEmpty(pcompRuntime.GetStringValue("runtime.odbc.dbhome")))
                return _textHelper.GetText("errSGBDPathRequire") + " (\"runtime.odbc.dbhome\")";
              else if (helper.HasSqlCmd() && string.IsNullOrEmpty(pcompRuntime.GetStringValue("runtime.odbc.tools")))
                return string.Format(_textHelper.GetText("errRemoteODBCToolsRequired"), helper.GetDataBaseServerVersion(), pcompRuntime.ServerName);
            }
          }
          if (db.Type == "SQLSERVER" && helper.RuntimeSuperiorOrEqualsToR096()) {
            if (string.IsNullOrEmpty(pcompRuntime.GetStringValue("runtime.connection.odbcencrypt"))) {
              return  _textHelper.GetText("odbcencryptRequired");
            }
            if (string.IsNullOrEmpty(pcompRuntime.GetStringValue("runtime.connection.trustservercertificate"))) {
              return _textHelper.GetText("trustservercertificateRequired");
            }
          }
        break;
      }

      if (helper.RuntimeSuperiorOrEqualsToR095() && string.IsNullOrEmpty(pcompRuntime.GetStringValue("runtime.powershell.path"))) {
        return _textHelper.GetText("errPowershellPathRequired");
      }

      // If several main runtimes sit on different hosts and the application runs on WIN64, a UNC
      // path is required. Runtimes that all share one host, compared without regard to case, need
      // none.
      if (pAdxSolution.ComponentRuntimeMains?.Count > 1 && string.IsNullOrEmpty(helper.GetParameterValue("component.application.uncpath", pAdxSolution.ComponentApplication))) {
        bool fMultiRuntime = true;
        string lastRuntimeServer = string.Empty;
        foreach (IAdxComponent runtime in pAdxSolution.ComponentRuntimeMains) {
          if (string.IsNullOrEmpty(lastRuntimeServer)) {
            lastRuntimeServer = runtime.ServerName;
          }
          if (!lastRuntimeServer.Equals(runtime.ServerName, StringComparison.InvariantCultureIgnoreCase)) {
            fMultiRuntime = false;
            break;
          }
        }
        if (!fMultiRuntime) {
          if (pAdxSolution.ComponentApplication?.GetStringValue("component.application.platform") == "WIN64") {
            return _textHelper.GetText("lblUNCPathMandatory", pAdxSolution.ComponentApplication?.GetStringValue("component.application.path"));
          }
        }
      }

      if (pcompRuntime.GetBoolValue("runtime.odbc.forcedblink") && string.IsNullOrEmpty(pcompRuntime.GetStringValue("runtime.odbc.dbhome")))
        return _textHelper.GetText("errSGBDPathRequire");

      string strTrueAdxPort;


      strTrueAdxPort = pstrPort;
      

      string strRuntimeType = pcompRuntime.Type;
      if (strRuntimeType != "FULL" && string.IsNullOrEmpty(strTrueAdxPort)) {
        return _textHelper.GetText("errAdxPortRequired");
      }

      // A FULL runtime with no port reuses the port of the main runtime. A FULL runtime with a
      // different port is refused.
      if (strRuntimeType == "FULL") {
        string strAdxPortMainRuntime = pAdxSolution.ComponentRuntimeMain.GetStringValue("runtime.adxd.adxport");
        if (string.IsNullOrEmpty(pstrPort)) {
          strTrueAdxPort = strAdxPortMainRuntime;
          _traceHelper.Info(
            $"errAdxPortRequired{Config.LocalPlatformBr} In FULL type, you must use the same port than the MAIN runtime : {strAdxPortMainRuntime}.");
        }
        // Check same adx port for "full" with main.
        else if (pstrPort != strAdxPortMainRuntime) {
          var strMessage =
                  $"Pay attention, 'FULL' Runtime type must use the same port than the MAIN X3 Runtime ({strAdxPortMainRuntime}) to run.";
          _traceHelper.Error(strMessage);
          return strMessage;
        }
      }

      string strVerifRuntime = VerifRuntimePortAvailable(strTrueAdxPort, pcompRuntime, psrvRun);
      if (strVerifRuntime != AdxServer.CST_RESPONSE_OK) {
        return strVerifRuntime;
      }

      // The service account is checked by actually logging in to the admin server with it.
      // Localsystem is skipped.
      if (strRuntimeUserName.ToLower() != "localsystem") {
        using (IAdxAdmin AdxAdmin = ClientBuilder.NewAdxAdmin(psrvRun.GetHostName(), psrvRun.GetPort(), strRuntimeUserName, strRuntimeUserPwd, _cfgConfig)) {
          strVerifRuntime = AdxAdmin.Connect();
          if (strVerifRuntime != AdxServer.CST_RESPONSE_OK) {
            strVerifRuntime = _textHelper.GetText("errIncorrectUser") + Config.LocalPlatformBr + strRuntimeUserName;
            return strVerifRuntime;
          }
        }
      }

      return AdxServer.CST_RESPONSE_OK;
    }

    /// <summary>
    /// Verifying runtime port
    /// </summary>
    /// <param name="pstrPort">port</param>
    /// <param name="pcompRuntime">Component runtime</param>
    /// <param name="psrvRun">Host</param>
    /// <returns>Result of checking (OK on good)</returns>
    public string VerifRuntimePortAvailable(string pstrPort, IAdxComponent pcompRuntime, IServer psrvRun) {
      string strRuntimeType = pcompRuntime.Type;
      string strRuntimeName = pcompRuntime.Name;
      using (IAdxAdmin AdxAdmin = ClientBuilder.NewAdxAdmin(psrvRun.GetHostName(), psrvRun.GetPort(), psrvRun.GetUser(), psrvRun.GetPwd(), _cfgConfig)) {
        string strVerifRuntime = AdxAdmin.Connect();
        if (strVerifRuntime != AdxServer.CST_RESPONSE_OK) {
          return strVerifRuntime;
        }

        string strServicePath = "/etc/services";
        if (AdxAdmin.Platform != ConfigCST.CST_UNIX) {
          // On Windows, the services file is found under WINDIR; on Unix, /etc/services is read.
          strServicePath = AdxAdmin.AdxdWhatCli.AskWhat("WINDIR");
          strServicePath = strServicePath + "\\system32\\drivers\\etc\\Services";
        }

        //Port check, must be OK
        strVerifRuntime = AdxAdmin.AdxSadfsqCli.GetFile(strServicePath, out byte[] bufferXml);
        if (strVerifRuntime != AdxServer.CST_RESPONSE_OK) {
          return strVerifRuntime;
        }

        using (StreamReader sr = new StreamReader(new MemoryStream(bufferXml), true)) {
          string strLine;
          while ((strLine = sr.ReadLine()) != null) {
            strLine = strLine.Trim();

            string[] strTab = strLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // An uncommented services line matches when its second field is the port followed by
            // "/tcp", as in UpdateServicesFile. For example, a port of 1818 matches "1818/tcp" but
            // not "1818/udp". A line for the runtime's own name is ignored.
            if (strTab.Length > 1 && !strLine.StartsWith("#") && strTab[1].Trim() == pstrPort + "/tcp") {
              if (strTab[0].Trim() == strRuntimeName) {
                // Service alredy installed : just ignore
              }
              else {
                return string.Format(_textHelper.GetText("errPortExist"), pstrPort);
              }
            }
          }
        }

        //get list of declared X3 components (runtime installed)
        //list exist (adxinstalls.xml), always true : installed np
        if (AdxAdmin.AdxSadfsqCli.IsFileExist(AdxAdmin.AdxAdminHomeDir + AdxAdmin.PfSeparator + "inst" + AdxAdmin.PfSeparator + "adxinstalls.xml") == AdxServer.CST_RESPONSE_OK) {
          //load component list
          CAdxInstall ai;
          strVerifRuntime = AdxAdmin.GetAdxInstall(out ai);
          if (strVerifRuntime != AdxServer.CST_RESPONSE_OK) {
            return strVerifRuntime;
          }

          //Port bound to a runtime checking, for all X3 runtime components list, port must be non used
          foreach (IAdxComponent comp in ai.Components) {
            if (comp.Family == SolutionCST.COMPONENT_RUNTIME_FAMILY) {
              // A port used by any other runtime, differing by name or type, is reported together
              // with that component's details.
              if (comp.Name != strRuntimeName || comp.Type != strRuntimeType) {
                if (pstrPort == comp.GetStringValue("runtime.adxd.adxport")) {
                  return string.Format(_textHelper.GetText("errPortExist"), pstrPort)
                         + $"{Config.LocalPlatformBr} Component found : Runtime {comp.Name}, Type={comp.Type}, Status={comp.Status}, Port={comp.GetStringValue("runtime.adxd.adxport")}";
                }
              }
            }
          }
        }
      }
      return AdxServer.CST_RESPONSE_OK;
    }


    #region target/import solution
    /// <summary>
    /// Import depuis une solution cible au format XML en JJson simplifié.
    /// Modifie simplement les paramètres que l'utilisateur a défini dans la solution
    /// cible.
    /// La nouvelle solution résultante est ajoutée à la liste des solutions, ou mise
    /// à jour si cela a été demandé.
    ///
    /// Attention : Cette fonction effectue l'opération d'interface "SaveSolution"
    /// sur Admin.
    /// </summary>
    /// <param name="padxsolTargetSolution">Solution cible</param>
    /// <returns>Code erreur (synchro avec Console web)</returns>
    public int CreateSolutionFromTarget(IAdxSolution padxsolTargetSolution) {
      string strValue;

      //Controles préliminaires

      //1.Si la solution qui veut être créé à déja le même nom qu'une solution deja existante ==> Forcer la modification
      //  si le parametre l'autorise sinon exception
      if (ModuleSolution.CAdxSolutionList.Contains(padxsolTargetSolution.Name)) {
        // A name already known to the console is accepted only if force import is YES, ON or TRUE,
        // ignoring case.
        strValue = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_SOLUTION_FORCEIMPORT_ENABLED_KEY));
        if (strValue != null) {
          strValue = strValue.ToUpper();
        }

        var forceImport = "Solution already exists in Console !";

        if (strValue != "YES" && strValue != "ON" && strValue != "TRUE") {
          _traceHelper.Fatal(forceImport);
          return (int)InstallErrorsCST.CST_ERR_SOLUTIONNAME_EXIST;
        }

        _traceHelper.Warning(forceImport);
      }

      //Create cripped solution file
      CAdxSolution adxSolution = new CAdxSolution(padxsolTargetSolution.ToXmlDef(), _cfgConfig);
      //physical has removed during crypt
      foreach (IAdxComponent comp in padxsolTargetSolution.Components) {
        IAdxComponent adcCompRunning = null;
        // Try to use the component without checking if the manual configuration is not active. (false by default if not present).
        if (!comp.ContainsKey(SolutionCST.CST_COMPONENT_DATABASE_MANUALCONF_KEY) || !Boolean.Parse(comp.GetStringValue(SolutionCST.CST_COMPONENT_DATABASE_MANUALCONF_KEY))) {
          /**
           * Load installation from admin server for each component (Admin and X3 components)
           */
          string strCurrentFullPath = NullOrValue(comp.ServerName);
          if (strCurrentFullPath == null) {
            _traceHelper.Fatal("Solution main host not provided !" + "  Componant " + comp.Name);
            // This code is returned directly and does not come from InstallErrorsCST.
            return 69;
          }

          strCurrentFullPath = Server.GetFullHostName(strCurrentFullPath, _cfgConfig);
          IServer aServer = ServerProvider.GetServer(strCurrentFullPath, _cfgConfig);
          using (IAdxAdmin adxAdmin = ClientBuilder.NewAdxAdmin(aServer, _cfgConfig)) {
            //get installated components
            if (adxAdmin.Connect() != AdxServer.CST_RESPONSE_OK) {
              _traceHelper.Fatal("Could not connect to AdxAdmin, host " + aServer.GetHostName() + " !" + "  Componant " + comp.Name + " ");
              return (int)InstallErrorsCST.CST_ERR_ADMIN_CONNECT;
            }

            CAdxInstall ai;
            if (adxAdmin.GetAdxInstall(out ai) != AdxServer.CST_RESPONSE_OK) {
              _traceHelper.Fatal("Host not provided !" + "  Componant " + comp.Name);
              return (int)InstallErrorsCST.CST_ERR_ADMIN_CONNECT;
            }

            //recherche à cette position du composant {name,family,type} sur le serveur en question
            foreach (IAdxComponent compsol in ai.Components) {
              if (compsol.Name == comp.Name && compsol.Family == comp.Family && compsol.Type == comp.Type) {
                adcCompRunning = compsol;
                break;
              }
            }

            if (adcCompRunning == null) {
              _traceHelper.Fatal("Component not found on host !" + "  Componant " + comp.Name);
              return (int)InstallErrorsCST.CST_ERR_SOLUTION_UNVALID_CURRENT_COMPONENT;
            }

            // The stored server name is replaced with the name the admin server reports, so later
            // saves use that host.
            adcCompRunning.ServerName = adxAdmin.GetHostName();
          }
        }
        else //Manual mode
        {
          //Consider come component present on the host
          adcCompRunning = comp;
        }

        //Details de l'installation
        //component (DATAGase, App, Main Runtime)
        switch (adcCompRunning.Family) {
          case SolutionCST.COMPONENT_DATABASE_FAMILY:
            adxSolution.ComponentDatabase = adcCompRunning;
            break;
          case SolutionCST.COMPONENT_APPLICATION_FAMILY:
            strValue = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_APPLICATION_REUSE_ENABLED_KEY));
            if (strValue != null) {
              strValue = strValue.ToUpper();
            }

            // An application that is already installed can be reused only if the reuse setting
            // allows it. A runtime must always be uninstalled.
            if (adcCompRunning.Status != CAdxComponentStatus.UNKNOW) {
              if (strValue == "TRUE" || strValue == "ON" || strValue == "YES") {
                //application component is not IDLE overwrite mode enabled -  Componant comp.Name
                _traceHelper.Warning("Application component is not IDLE !" + "  Componant " + comp.Name + " ");
              }
              else {
                //application component is not IDLE overwrite mode disabled -  Componant comp.Name
                _traceHelper.Fatal("Application component is not IDLE !" + "  Componant " + comp.Name + " ");
                return (int)InstallErrorsCST.CST_ERR_SOLUTION_UNVALID_CURRENT_STATUS;
              }
            }

            adxSolution.ComponentApplication = adcCompRunning;
            break;
          case SolutionCST.COMPONENT_RUNTIME_FAMILY:
            if (adcCompRunning.Status != CAdxComponentStatus.UNKNOW) {
              //runtime component is not IDLE -  Componant comp.Name
              _traceHelper.Fatal("Runtime component is not IDLE !" + "  Componant " + comp.Name);
              return (int)InstallErrorsCST.CST_ERR_SOLUTION_UNVALID_CURRENT_STATUS;
            }

            if (adcCompRunning.Type == SolutionCST.COMPONENT_RUNTIME_TYPE_MAIN) {
              adxSolution.ComponentRuntimeMain = adcCompRunning;
            }
            else {
              adxSolution.Components.Add(adcCompRunning);
            }

            break;
          default:
            // Components of any other family are skipped and not logged as added.
            continue;
        }

        _traceHelper.Info("Component added to Solution : " + comp.Name);
      } //foreach (IAdxComponent comp in oTargetSolution.Components)

      return UpdateSolutions(padxsolTargetSolution, adxSolution);
    }

    /// <summary>
    /// update admin solutions
    /// </summary>
    /// <param name="padxsolTargetSolution"></param>
    /// <param name="adxSolution"></param>
    /// <returns></returns>
    private int UpdateSolutions(IAdxSolution padxsolTargetSolution, CAdxSolution adxSolution) {
      //2.Lancer le travail de mise à jour sur l'host concernat la solution resultat
      _traceHelper.Info("Updating solution file on host - " + adxSolution.Server);

      using (IAdxAdmin adxAdmin = ClientBuilder.NewAdxAdmin(ServerProvider.GetServer(Server.GetFullHostName(adxSolution.Server, _cfgConfig), _cfgConfig), _cfgConfig)) {
        if (adxAdmin.Connect() != AdxServer.CST_RESPONSE_OK) {
          _traceHelper.Fatal("Could not connect to host " + adxSolution.Server + " ! ");
          return (int)InstallErrorsCST.CST_ERR_ADMIN_CONNECT;
        }

        //3.Ajouter la solution résultante à la liste des solutions
        CAdxSolutionList sols;
        if (adxAdmin.GetListSolutions(out sols) != AdxServer.CST_RESPONSE_OK) {
          _traceHelper.Fatal("Could not get solution list from host " + adxSolution?.Server + " !");
          return (int)InstallErrorsCST.CST_ERR_ADMIN_CONNECT;
        }

        //Overwrite mode ? (already exists ?)
        if (sols.Contains(adxSolution.Name)) {
          //solution already exists -  Componant comp.Name
          string strValue = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_SOLUTION_FORCECREATE_ENABLED_KEY));
          if (strValue != null) {
            strValue = strValue.ToUpper();
          }

          if (strValue == "ON" || strValue == "TRUE" || strValue == "YES") {
            _traceHelper.Warning("Solution already exist on host ! overwriting mode on - " + adxSolution.Name);
            // Overwriting an existing solution on the host requires the force create setting. The
            // old entry is removed before the new one is added.
            sols.Remove(adxSolution.Name);
          }
          else {
            _traceHelper.Fatal("Solution '" + adxSolution.Name + "' already exists on host");
            return (int)InstallErrorsCST.CST_ERR_SOLUTION_UNVALID_CURRENT_STATUS;
          }
        }

        sols.Add(adxSolution.Name, adxSolution);

        // The list on the host is updated before the solution files are written, so a later save
        // failure leaves the list pointing at a solution whose files were not saved.
        if (adxAdmin.SetSaveListSolutions(sols) != AdxServer.CST_RESPONSE_OK) {
          _traceHelper.Fatal("Could not update solution list on host " + adxSolution.Server);
          return (int)InstallErrorsCST.CST_ERR_SOLUTION_UPDATE;
        }

        //4.Sauver la solution résultante sur le host
        if (!this.SaveSolution(adxSolution, null, false, _cfgConfig)) {
          _traceHelper.Fatal("Could not update solution file on host " + adxSolution.Server);
          return (int)InstallErrorsCST.CST_ERR_SOLUTION_UPDATE;
        }

        // add to list
        if (this.ModuleSolution.GetSolutionList().Contains(padxsolTargetSolution.Name)) {
          this.ModuleSolution.GetSolutionList().Remove(padxsolTargetSolution.Name);
        }

        // The local list is updated last, and only after both host updates have succeeded.
        this.ModuleSolution.GetSolutionList().Add(padxsolTargetSolution.Name, adxSolution);
        //save on client
        this.ModuleSolution.SaveSolutions();
      }
      return 0;
    }

    #endregion
    #endregion
  }
}
