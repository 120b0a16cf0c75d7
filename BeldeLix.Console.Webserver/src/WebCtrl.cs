/*
 * Controls the console's web server module. It keeps the module's toolbar and menu in step with
 * the active screen and loads a web server's XML description, adding a version element when none
 * is present. It swaps the console's result panel, fills a web services parameter dictionary with
 * current values, and builds a new web solution document from another server's solution.xml and
 * folders file. The result-pane loaders first ask the console to unload its current panel and stop
 * if that is refused. CreateNewNodeSolution fetches files over a file-service client, then fills a
 * fixed XML skeleton through static Load* helpers called in a set order.
 */
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Webserver.ResultPanes;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace BeldeLix.Console.Webserver {
    /// <summary>
    /// Module controller class
    /// </summary>
    public class WebCtrl : ModuleCtrl
    #region ========== MEMBERS ==========
    {

        #region ========== Log4Net ==========
        /// <summary>Log4net (Messages logging)</summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Log4Net 

        /// <summary>
        /// Typed reference to the module passed to the constructor; the toolbar and menu updates
        /// and the new result panels all go through it.
        /// </summary>
        private ModuleWebServer _moduleWebServer = null;
        /// <summary>
        /// Typed reference to the scope pane. It supplies the console window, and the result-pane
        /// loaders call its LoadWebServer when the document has no module node.
        /// </summary>
        private WebScopePane _moduleWebScopePane = null;
    #endregion MEMBERS

#region ========== INIT & CLOSE ==========

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pmoduleWebServer">Module</param>
        /// <param name="pmoduleWebScopePane">Scope pane</param>
        /// <param name="pcfgConfig">Configuration</param>
        public WebCtrl(ModuleWebServer pmoduleWebServer, WebScopePane pmoduleWebScopePane, Config pcfgConfig)
            : base(pmoduleWebServer, pmoduleWebScopePane, pcfgConfig) {

            // Références croisées vers le module et le contrôleur
            _moduleWebServer=pmoduleWebServer;
            // Both arguments are also handed to the base constructor; keeping them here in their
            // concrete types gives access to members such as ModuleToolBar and LoadWebServer.
            _moduleWebScopePane=pmoduleWebScopePane;

            //Référencements
            this._console=pmoduleWebScopePane.Console;    // Fenêtre de la console
            // Initialisations
            this._cfgConfig=pcfgConfig;   // Config
            // Trace helper taken from the configuration and used for the Debug and Error traces in
            // this class.
            this._traceHelper=_cfgConfig.MODULETRACE;           // Gestion des traces
            // Text helper that resolves message keys such as "msgLoadWebServerVersion" into
            // display text for alerts and message boxes.
            this._textHelper=ResourceHelper.GetText(_cfgConfig);    // Gestion des messages
        }
#endregion  INIT & CLOSE

#region  ========== INTERFACE ==========

        /// <summary>
        /// Mettre à jour le menu et la barre d'outils en fonction 
        /// du type de l'écran actif.        
        /// </summary>
        /// <param name="pScreenType"></param>
        public void UpdateModuleMenuAndToolBar(WebServerScreenType pScreenType) {
            // Effacer l'état pressé d'origine dans la barre d'outil
            IToolBarButton[] tbButton = _moduleWebServer.ModuleToolBar;
            // Clears every toolbar button first, so that only the one matching the new screen
            // stays pushed afterwards.
            foreach(IToolBarButton button in tbButton){
                button.Pushed=false;
            }

            // Effacer l'état coché d'origine dans le menu
            IMenuEntry[] menuModule = _moduleWebServer.ModuleMenu;
            // Clears every module menu entry the same way before the matching child entry is
            // checked below.
            foreach(IMenuEntry mi in menuModule){
                mi.Checked=false;
            }

            // Each screen type maps to one toolbar index and the same child index of the first
            // menu entry. For example, SERVICES pushes tbButton[4] and checks
            // menuModule[0].Childs[4]. A screen type not listed here leaves all buttons and
            // entries cleared. Both arrays need at least seven entries for the indices used.
            switch(pScreenType){
                case WebServerScreenType.WEBSERVER:
                    tbButton[3].Pushed=true;
                    menuModule[0].Childs[3].Checked=true;
                    break;
                case WebServerScreenType.SERVICES:
                    tbButton[4].Pushed=true;
                    menuModule[0].Childs[4].Checked=true;
                    break;
                case WebServerScreenType.FOLDERS:
                    tbButton[5].Pushed=true;
                    menuModule[0].Childs[5].Checked=true;
                    break;
                case WebServerScreenType.WEBSERVICES:
                    tbButton[6].Pushed = true;
                    menuModule[0].Childs[6].Checked = true;
                    break;
            }
            // The changed arrays are assigned back through the module's properties once all
            // changes are made.
            _moduleWebServer.ModuleToolBar=tbButton;
            _moduleWebServer.ModuleMenu=menuModule;
        }

        /// <summary>
        /// Charger un serveur Web à partir d'un document xml
        /// </summary>
        /// <param name="pxmlWebServer">document xml</param>
        /// <returns>true si il n'y a pas d'erreurs, false sinon</returns>
        public bool LoadWebServer(XmlDocument pxmlWebServer) {
            // Traces the method name with the document; concatenating an XmlDocument gives its
            // type name, not its content.
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name+": "+"[pxmlWebServer=\""+pxmlWebServer+"\"]");
            // Delegates to LoadServer below, which adds the version lookup on top of the base
            // loading.
            return (LoadServer(pxmlWebServer));
        }
        /// <summary>
        /// Loading a Server from xml document
        /// </summary>
        /// <param name="pxmlServer">xml document</param>
        /// <returns>true is no error, else false</returns>
        public override bool LoadServer(XmlDocument pxmlServer) {
            // Call super
            if(base.LoadServer(pxmlServer)) {
                // Alerte
                this._console.FastDialog.Alert(
                    IConsoleAlertIcon.Info, _textHelper.GetText("msgLoadWebServerVersion"));

                //Query installed version
                XmlDocument xmlWebServerComponent = new XmlDocument();
                // Copies the ./module element into its own document to build the component used
                // for the version query. A server document without a module element fails here
                // with a NullReferenceException.
                xmlWebServerComponent.LoadXml(pxmlServer.DocumentElement.SelectSingleNode("./module").OuterXml);
                CAdxComponent sageWebServerComponent = new CAdxComponent(xmlWebServerComponent, this._cfgConfig);
                // Filled either from an existing version element or by the out parameter of
                // GetWebServerVersion.
                string infoWebsServer = "";
                // A version element already in the document is reused, so the remote version query
                // is skipped on later loads of the same document.
                if(pxmlServer.DocumentElement.SelectSingleNode("./version") != null)
                {
                    // Uses the stored version text as it is, without re-querying the server.
                    infoWebsServer = pxmlServer.DocumentElement.SelectSingleNode("./version").InnerText;
                }
                else {
                    // Queries the web server's version. On failure the info alert is closed, an
                    // error box is shown and the load reports false, even though the base load
                    // succeeded.
                    if(base.GetWebServerVersion(sageWebServerComponent, out infoWebsServer, true, _cfgConfig) == false) {
                        // Fermer alerte
                        this._console.FastDialog.CloseAlert();
                        // Message d'erreur
                        MessageBox.Show(_textHelper.GetText("errCanGetWebServerVersion"),
                           _textHelper.GetText("msgLoadWebServerVersion"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Retourner false;
                        return false ;
                    }
                    //Suppress already existing version tag
                    if(pxmlServer.DocumentElement.SelectSingleNode("./version") != null) {
                        // Removes any version element before a fresh one is appended, so the
                        // document never holds two.
                        pxmlServer.DocumentElement.RemoveChild(pxmlServer.DocumentElement.SelectSingleNode("./version"));
                    }

                    //Create version tag
                    XmlNode nodeInfoWebServ = pxmlServer.CreateElement("version");
                    // Stores the queried version in the caller's document. This changes pxmlServer
                    // in place, so the next LoadServer on it takes the branch that reads
                    // ./version.
                    nodeInfoWebServ.InnerText = infoWebsServer ;
                    pxmlServer.DocumentElement.AppendChild(nodeInfoWebServ);
                }
            }
            // Sinon retourner false
            else return false;
            // pas d'erreurs : retourner true
            return true;
        }

        /// <summary>
        /// Charger la fiche sommaire d'un serveur web
        /// </summary>
        /// <param name="pxmlWebServer">wxmlWebServer</param>
        public void LoadWebServerResultPane(XmlDocument pxmlWebServer){
            // UnloadModulePanel returning false means the current panel refused to close, so
            // nothing is loaded.
            if(!_console.UnloadModulePanel()) return; // annulé
            // charger en mm temps le serveur web pour que l'appli GUI puisse acceder aux infos liés a celui ci (login/mp)
            if(_moduleWebScopePane.LoadWebServer(pxmlWebServer)){ 
                // The summary panel is shown only when the scope pane loaded the server. Unlike
                // the other three loaders, this one always reloads the server, even if the
                // document already has a module node.
                _console.SetModulePanel(new WebServerPanel(this._moduleWebServer, pxmlWebServer, _cfgConfig));
            }
        }
        /// <summary>
        /// Charger la fiche services d'un serveur web
        /// </summary>
        /// <param name="pxmlWebServer">wxmlWebServer</param>
        public void LoadServicesResultPane(XmlDocument pxmlWebServer){
            // Cancelled when the current panel cannot be unloaded.
            if(!_console.UnloadModulePanel()) return; // annulé
            // The || short-circuits: a document that already has a module element is used
            // directly, and the scope pane's LoadWebServer runs only when that element is missing.
            if(
                pxmlWebServer.DocumentElement.SelectSingleNode("./module")!=null 
                || 
                _moduleWebScopePane.LoadWebServer(pxmlWebServer)
            ){ 
                // The services panel receives the same document that was checked or loaded above.
                _console.SetModulePanel(
                    new WebServerServicesPanel(this._moduleWebServer, pxmlWebServer, _cfgConfig));
            }
        }

        /// <summary>
        /// Loads the folders result pane.
        /// </summary>
        /// <param name="pxmlWebServer">wxmlWebServer.</param>
        public void LoadFoldersResultPane(XmlDocument pxmlWebServer)
        {
            // Same unload-then-load pattern as the services pane; returns early if the current
            // panel refuses to close.
            if (!_console.UnloadModulePanel()) return; // cancelled

            // First load the Web Server in order that GUI interface can access to web server information (login/mp)
            if (pxmlWebServer.DocumentElement.SelectSingleNode("./module") != null ||
                _moduleWebScopePane.LoadWebServer(pxmlWebServer))
            {
                // Reached when the document already has a module element or the scope pane loaded
                // it successfully.
                _console.SetModulePanel(new WebServerFoldersPanel(this._moduleWebServer, pxmlWebServer, _cfgConfig));
            }
        }

        /// <summary>
        /// Loads the web services result pane.
        /// </summary>
        /// <param name="pxmlWebServer">The PXML web server.</param>
        public void loadWebServicesResultPane(XmlDocument pxmlWebServer)
        {
            // Cancelled when the console keeps its current panel.
            if (!_console.UnloadModulePanel()) return; // cancelled

            // A module element in the document counts as already loaded; otherwise the scope pane
            // loads it, and a false result leaves the console with no panel set.
            if (pxmlWebServer.DocumentElement.SelectSingleNode("./module") != null ||
                _moduleWebScopePane.LoadWebServer(pxmlWebServer))
            {
                // Shows the web services panel for the same document.
                _console.SetModulePanel(new WebServerWebServicesPanel(this._moduleWebServer, pxmlWebServer, _cfgConfig));
            }
        }

        /// <summary>
        /// Lit un dictionnaire des service web
        /// </summary>
        /// <param name="pxmlDictionnary">Document xml du dictionnaire</param>
        /// <param name="pxmlComponentValues">Noeud xml des valeurs des paramètres</param>
        /// <returns>Le dictionnaire complété des valeurs</returns>
        public virtual XmlDocument GetXmlValueFromComponent(XmlDocument pxmlDictionnary, XmlNode pxmlComponentValues)
        {
            // Concatenating the XmlDocument and XmlNode writes their type names into the trace,
            // not their XML.
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": " + "[pxmlDictionnary=\"" + pxmlDictionnary + "\",pxmlComponentValues=\"" + pxmlComponentValues + "\"]");
            // Remains null only if an exception is thrown, and in that case the method throws
            // instead of returning.
            XmlDocument valueDictXml = null;
            try
            {
                // Only param elements at this fixed path are processed; a dictionary with another
                // root or layout yields an empty list and is returned unchanged.
                XmlNodeList lstNodesDictionary = pxmlDictionnary.SelectNodes("/x3webadmin/reply/data/params/param");
                // These four tags are derived by this method. Any copies already in a param are
                // removed first and then rebuilt, so each param ends with exactly one of each.
                string[] avoidedTags = new string[] { "value_current", "value_init", "changed", "updated" };
                foreach (XmlNode nodeParam in lstNodesDictionary)
                {
                    // The param's id attribute names the child of pxmlComponentValues that holds
                    // its value. A param without an id throws here, and the outer catch wraps the
                    // error.
                    string componentCode = nodeParam.Attributes["id"].Value;
                    _traceHelper.Debug("Checking unwanted value \""
                                        + nodeParam.Name + "\" in report dictionary !");
                    // remove not wanted tag
                    foreach (string tagName in avoidedTags)
                    {
                        // Looks for a leftover derived tag directly under the param.
                        XmlNode xmlNode = nodeParam.SelectSingleNode("./" + tagName);
                        if (xmlNode != null)
                        {
                            // A leftover tag is logged to log4net and to the user trace before it
                            // is removed.
                            if (log.IsErrorEnabled) log.Error("Deleting unwanted value \""
                                        + xmlNode.Name + "\" in dictionary ");
                            // trace l'erreur utilisateur
                            _traceHelper.Error(
                                    string.Format(_textHelper.GetText("Noeud {0} non valide dans le fichier dictionnaire")
                                    ,xmlNode.Name ));

                            // Removing the tag here means the second loop appends onto a param
                            // that holds none of the four tags.
                            nodeParam.RemoveChild(xmlNode);
                        }
                    }
                    // Second pass: one new element per tag name is created and appended to the
                    // param, in the order of avoidedTags.
                    _traceHelper.Debug(
                        string.Format("Adding current value \"{0}\" in dictionary",
                        nodeParam.Name));
                    // add tag current value
                    foreach (string tagName in avoidedTags)
                    {
                        // Each element is created by the dictionary document, so it can be
                        // appended to nodeParam.
                        XmlNode xmlNode = pxmlDictionnary.CreateElement(tagName);
                        // Ends up null when the component values have no child named after the
                        // code, because of the ?. on the lookup.
                        string currentValue = "";
                        try
                        {
                            // The lookup is repeated for each of the four tags, so the value is
                            // read four times per param.
                            currentValue = pxmlComponentValues.SelectSingleNode("./" + componentCode)?.InnerText;
                        }
                        catch (Exception)
                        {
                            // If the lookup throws, an empty element named after the code is
                            // appended to the component values, and currentValue keeps its initial
                            // empty string.
                            XmlElement xmlNewVal = pxmlComponentValues.OwnerDocument.CreateElement(componentCode);
                            xmlNewVal.InnerText = "";
                            pxmlComponentValues.AppendChild(xmlNewVal);
                        }
                        // currentValueInMachine starts as a copy of currentValue; both feed the
                        // comparisons below.
                        string currentValueInMachine = currentValue;
                        string defaultValue = "";
                        // The default comes from the param's default element, or else from
                        // valueinit; with neither present it stays empty.
                        if (nodeParam.SelectSingleNode("./default") != null) defaultValue = nodeParam.SelectSingleNode("./default").InnerText;
                        else if (nodeParam.SelectSingleNode("./valueinit") != null) defaultValue = nodeParam.SelectSingleNode("./valueinit").InnerText;
                        // Sets the text of the new element according to the tag being built. For
                        // example, with an empty current value and a default of "80",
                        // value_current becomes "80", value_init is empty, changed is True and
                        // updated is False.
                        switch (tagName)
                        {
                            case "value_current":
                                // Covers both an empty string and a missing component value
                                // (null).
                                if (currentValueInMachine == "" || currentValueInMachine == null)
                                {
                                    // With no current value and a non-empty default, value_current
                                    // takes the default; the break leaves the switch before the
                                    // assignment below.
                                    if (currentValue == currentValueInMachine && defaultValue != "")
                                    {
                                        xmlNode.InnerText = defaultValue;
                                        break;
                                    }
                                }
                                // Otherwise value_current is the current value as read. A null
                                // value assigns an empty text.
                                xmlNode.InnerText = currentValueInMachine;
                                break;
                            case "value_init":
                                // value_init records the value read from the component, before any
                                // default is applied.
                                xmlNode.InnerText = currentValue;
                                break;
                            case "changed":
                                // changed is True only when the current value is the empty string
                                // and a default exists, that is, when value_current was filled
                                // from the default. A null value gives False here.
                                if (currentValueInMachine == "" && currentValue == currentValueInMachine && defaultValue != "")
                                {
                                    xmlNode.InnerText = bool.TrueString;
                                }
                                else
                                {
                                    xmlNode.InnerText = bool.FalseString;
                                }
                                break;
                            case "updated":
                                // updated is False while the two values are equal and True only
                                // when they differ.
                                if (currentValue == currentValueInMachine)
                                {
                                    xmlNode.InnerText = bool.FalseString;
                                }
                                else
                                {
                                    xmlNode.InnerText = bool.TrueString;
                                }
                                break;
                        }
                        // Appends the derived element to the param, after all of its existing
                        // children.
                        nodeParam.AppendChild(xmlNode);
                    }
                }
                // The same document that was passed in is returned, now with its param elements
                // changed in place.
                valueDictXml = pxmlDictionnary;
            }
            catch (Exception e)
            {
                // Any failure in the loop is traced for the user and logged with its exception.
                _traceHelper.Error(_textHelper.GetText("errLoadWebServicesDict"));
                if (log.IsErrorEnabled) log.Error("Error loading webservices dictionary !", e);
                // The error is rethrown as an ApplicationException that keeps the original as its
                // inner exception, so callers must catch it.
                throw new System.ApplicationException(
                        _textHelper.GetText("errLoadDict") + "\r\n" + e.Message, e);
            }

            return valueDictXml;
        }

        /// <summary>
        /// create a new server xml node from a solution.xml of another server
        /// </summary>
        /// <param name="pxmlServer">web server xml document</param>
        /// <param name="pAdxSol">solution to publish</param>
        public XmlDocument CreateNewNodeSolution(XmlDocument pxmlServer, IAdxSolution pAdxSol)
        {
            // Stays null on every error path; only a full pass through the Load* helpers returns a
            // document.
            XmlDocument retDoc = null;
            try
            {
                // Resolves the server that hosts the solution. Its host, port and credentials are
                // used below to open the file-service client.
                BeldeLix.Console.Comm.Client.IServer serverFile = BeldeLix.Console.Comm.ServerProvider.GetServer(pAdxSol.Server, this._cfgConfig);
                // Closes any alert left open before loading the server.
                this._moduleWebScopePane.Console.FastDialog.CloseAlert();

                //Chargement de la solution original
                if (!this.LoadServer(serverFile, _cfgConfig))
                {
                    this._moduleWebScopePane.Console.FastDialog.CloseAlert();
                    return null;
                }

                //Alerte
                this._moduleWebScopePane.Console.FastDialog.Alert(
                    IConsoleAlertIcon.Wait, _textHelper.GetText("msgUpdateSolution") + "(" + pAdxSol.Name + ")");

                //Chargement de la solution original version XML
                XmlDocument xmlSolOrigin = new XmlDocument();
                // Stays an empty document if neither folders branch below replaces or fills it.
                XmlDocument xmlSolImport = new XmlDocument();
                // The using block disposes the file-service client once solution.xml and the
                // folders file have been read, including on early returns.
                using (ISadFsq fsClient = ClientBuilder.NewSadfsq(serverFile.GetHostName(), serverFile.GetPort(), serverFile.GetUser(), serverFile.GetPwd(), this._cfgConfig))
                {
                    // Connect returns a status string; only AdxServer.CST_RESPONSE_OK counts as
                    // success.
                    string retLoadExecFsq = fsClient.Connect();

                    // Any other connect status closes the alert, shows a connection error and
                    // abandons the publication.
                    if (retLoadExecFsq != AdxServer.CST_RESPONSE_OK)
                    {
                        this._moduleWebScopePane.Console.FastDialog.CloseAlert();
                        System.Windows.Forms.MessageBox.Show(this._textHelper.GetText("errCantConnect"), this._textHelper.GetText("errCantConnect"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                    byte[] binWebSolutionFile;
                    // Reads solution.xml from the solution's configuration directory, joined with
                    // the client's path separator.
                    retLoadExecFsq = fsClient.GetFile(pAdxSol.ConfigPath + fsClient.PfSeparator + "solution.xml", out binWebSolutionFile);
                    // check return
                    if (retLoadExecFsq != BeldeLix.Console.Comm.Client.AdxServer.CST_RESPONSE_OK)
                    {
                        this._moduleWebScopePane.Console.FastDialog.CloseAlert();
                        // The error box appends the raw status returned by GetFile after the
                        // localized message.
                        MessageBox.Show(this._textHelper.GetText("errCanGetSolution") + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformBr + retLoadExecFsq, this._textHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                    // Decodes the bytes with StreamReader's default encoding detection (UTF-8
                    // unless a byte order mark says otherwise).
                    StreamReader stringReader = new StreamReader(new MemoryStream(binWebSolutionFile));
                    string strWebSolutionFile = stringReader.ReadToEnd();
                    stringReader.Close();
                    // xmlSolOrigin keeps the raw solution document; the Load* helpers below read
                    // its module elements.
                    xmlSolOrigin.LoadXml(strWebSolutionFile);
                    CAdxSolution adxSolComp = new CAdxSolution(this._cfgConfig);
                    adxSolComp.FromXml(xmlSolOrigin);
                    // The solution's application component must be ACTIVE before it can be
                    // published.
                    if (adxSolComp.ComponentApplication.Status != CAdxComponentStatus.ACTIVE)
                    {
                        this._moduleWebScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(this._textHelper.GetText("errSolMustConfigure"), this._textHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                    // An application without an HTTP alias cannot be published, because
                    // LoadHttpApplication copies that alias into the http element.
                    if (string.IsNullOrEmpty(adxSolComp.ComponentApplication.GetStringValue("application.http.alias")))
                    {
                        this._moduleWebScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(this._textHelper.GetText("errWebHttpAppli"), this._textHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                    //Chargement du fichier de configuration des dossiers
                    if (Config.GDEBUG)
                    {
                        // With Config.GDEBUG set, the folders document is read through
                        // ConfigReadWriteHelper instead of fetching FOLDERS.xml directly; a null
                        // result stops the publication.
                        xmlSolImport = ConfigReadWriteHelper.ReadFoldersXml(pAdxSol.ConfigPath, fsClient.GetHostName(), fsClient, true);
                        if (xmlSolImport == null)
                        {
                            this._moduleWebScopePane.Console.FastDialog.CloseAlert();
                            MessageBox.Show(this._textHelper.GetText("errGetFolders"), this._textHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return null;
                        }
                    }
                    else
                    {
                        byte[] binFoldersFile = null;
                        // Otherwise FOLDERS.xml is fetched from the same configuration directory
                        // as solution.xml.
                        retLoadExecFsq = fsClient.GetFile(pAdxSol.ConfigPath + fsClient.PfSeparator + "FOLDERS.xml", out binFoldersFile);
                        if (retLoadExecFsq != BeldeLix.Console.Comm.Client.AdxServer.CST_RESPONSE_OK)
                        {
                            this._moduleWebScopePane.Console.FastDialog.CloseAlert();
                            MessageBox.Show(this._textHelper.GetText("errGetFolders"), this._textHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return null;
                        }
                        // The using block closes the reader and its stream once the folders text
                        // is parsed into xmlSolImport.
                        using (StreamReader reader = new StreamReader(new MemoryStream(binFoldersFile)))
                        {
                            string foldersFileStr = reader.ReadToEnd();
                            xmlSolImport.LoadXml(foldersFileStr);
                        }
                    }
                }

                //Creation du fichier de solution : web
                retDoc = new XmlDocument();
                // Fixed skeleton: empty id and product attributes, empty dossiers and connexions
                // containers, and an http element whose attributes LoadHttpApplication fills in.
                retDoc.LoadXml("<solution id=\"\" product=\"\">" +
                            "<dossiers/>" +
                            "<connexions/>" +
                            "<http filepath=\"\" hostname=\"\" hostnamepublic=\"\"" +
                            " httpalias=\"\" networkpath=\"\" portnum=\"\" portpublicof=\"\" />" +
            "</solution>");
                // The solution id in the new document is the published solution's name.
                retDoc.DocumentElement.Attributes["id"].InnerText = pAdxSol.Name;
                // The types GEO, INN and ABE are written as the product themselves; any other type
                // becomes "ADX". For example, a type of "GEO" gives product="GEO".
                if (pAdxSol.Type != "GEO" && pAdxSol.Type != "INN" && pAdxSol.Type != "ABE") retDoc.DocumentElement.Attributes["product"].InnerText = "ADX";
                else retDoc.DocumentElement.Attributes["product"].InnerText = pAdxSol.Type;


                //Chargement des dossiers
                LoadFolders(retDoc, xmlSolImport);

                //Chargement des connexions
                this.LoadRuntime(pAdxSol, retDoc, xmlSolOrigin);

                //Chargement des connexions des serveurs d'objets métier
                LoadBusinessObject(pxmlServer, retDoc, xmlSolOrigin);

                //Chargement des connexions des serveurs état
                LoadPrintServerReport(retDoc, xmlSolOrigin);

                //Chargement des connexions des serveurs documents
                LoadDocumentation(retDoc, xmlSolOrigin);

                //Chargement du répertoire : HTTP
                LoadHttpApplication(retDoc, xmlSolOrigin);
            }
            catch (Exception error)
            {
                // Any exception, including a missing node in one of the helpers, closes the alert,
                // shows the message and returns null.
                this._moduleWebScopePane.Console.FastDialog.CloseAlert();
                MessageBox.Show(this._textHelper.GetText("errUnknow") + "\r\n" + error.Message, this._textHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            finally
            {
                // Runs on every exit from the try, including the early returns, so the alert is
                // closed whatever the outcome.
                this._moduleWebScopePane.Console.FastDialog.CloseAlert();
            }
            // The new solution document; pxmlServer itself is not modified by this method.
            return retDoc;
        }



        /// <summary>
        /// load solution folders
        /// </summary>
        /// <param name="xmlSolImp">solution xml import</param>
        /// <param name="xmlFold">folders xml</param>
        static void LoadFolders(XmlDocument xmlSolImp, XmlDocument xmlFold)
        {            
            // Copies versolsup from the folders root onto the new solution's root element, when
            // the folders root has that attribute.
            if (xmlFold.DocumentElement.Attributes["versolsup"] != null)
            {
                XmlAttribute attrLog = xmlSolImp.CreateAttribute("versolsup");
                attrLog.InnerText = xmlFold.DocumentElement.Attributes["versolsup"].InnerText;
                xmlSolImp.DocumentElement.Attributes.Append(attrLog);
            }
            
            // Only FOLDER elements under /INFOFOLDERS/ACTUAL are read.
            XmlNodeList lstFolders = xmlFold.SelectNodes("/INFOFOLDERS/ACTUAL/FOLDER");
            string foldersID = "";
            foreach (XmlNode nodeFold in lstFolders)
            {
                // Builds a space-separated list of folder IDs, for example " A B" after folders A
                // and B.
                foldersID = foldersID + " " + nodeFold.Attributes["ID"].InnerText;
                XmlNode nodeDossier = xmlSolImp.CreateElement("dossier");
                XmlAttribute attrID = xmlSolImp.CreateAttribute("id");
                // Each dossier takes the folder's ID and is created with coche="no".
                attrID.InnerText = nodeFold.Attributes["ID"].InnerText;
                nodeDossier.Attributes.Append(attrID);
                XmlAttribute attrCoche = xmlSolImp.CreateAttribute("coche");
                attrCoche.InnerText = "no";
                nodeDossier.Attributes.Append(attrCoche);
                // archiveof is added only for folders that have an ORIGINE child, and takes that
                // child's text.
                if (nodeFold.SelectSingleNode("./ORIGINE") != null)
                {
                    string archiveOf = nodeFold.SelectSingleNode("./ORIGINE").InnerText;
                    XmlAttribute attrArchOf = xmlSolImp.CreateAttribute("archiveof");
                    attrArchOf.InnerText = archiveOf;
                    nodeDossier.Attributes.Append(attrArchOf);
                }
                // The LANGS text is spliced into markup through InnerXml, so it is parsed as XML
                // rather than escaped. A folder without LANGS throws here.
                nodeDossier.InnerXml = "<langs>" + nodeFold.SelectSingleNode("./LANGS").InnerText + "</langs>";
                // Dossiers are appended in the same order as the FOLDER elements.
                xmlSolImp.SelectSingleNode("/solution/dossiers").AppendChild(nodeDossier);
            }
        }

        /// <summary>
        /// load connection application http
        /// </summary>
        /// <param name="xmlSolImp">solution xml import</param>
        /// <param name="xmlSol">solution xml</param>
        static void LoadHttpApplication(XmlDocument xmlSolImp, XmlDocument xmlSol)
        {
            // The APPLICATION module is required; if it is missing, nodeAppli is null and the next
            // line throws.
            XmlNode nodeAppli = xmlSol.SelectSingleNode("/solution/module[@family='APPLICATION']");
            // The platform comparison ignores case. For example, a platform of "unix" with path
            // "/opt/app" gives filepath "/opt/app/X3_PUB"; any other platform joins with a
            // backslash.
            if (string.Compare(nodeAppli.SelectSingleNode("./component.application.platform").InnerText, "UNIX", true) == 0)
            {
                xmlSolImp.SelectSingleNode("/solution/http").Attributes["filepath"].InnerText = nodeAppli.SelectSingleNode("./component.application.path").InnerText + "/X3_PUB";
            }
            else
            {
                xmlSolImp.SelectSingleNode("/solution/http").Attributes["filepath"].InnerText = nodeAppli.SelectSingleNode("./component.application.path").InnerText + "\\X3_PUB";
            }
            // hostname, httpalias and portnum are always copied, so the servername, alias and port
            // children must all exist.
            xmlSolImp.SelectSingleNode("/solution/http").Attributes["hostname"].InnerText = nodeAppli.SelectSingleNode("./component.application.servername").InnerText;
            // hostnamepublic, networkpath and portpublicof are written only when the uncx3pubpath
            // child exists; otherwise they keep the skeleton's empty values.
            if (nodeAppli.SelectSingleNode("./application.http.uncx3pubpath") != null)
            {
                xmlSolImp.SelectSingleNode("/solution/http").Attributes["hostnamepublic"].InnerText = nodeAppli.SelectSingleNode("./application.http.hostnamepublic").InnerText;
            }
            xmlSolImp.SelectSingleNode("/solution/http").Attributes["httpalias"].InnerText = nodeAppli.SelectSingleNode("./application.http.alias").InnerText;
            if (nodeAppli.SelectSingleNode("./application.http.uncx3pubpath") != null)
            {
                xmlSolImp.SelectSingleNode("/solution/http").Attributes["networkpath"].InnerText = nodeAppli.SelectSingleNode("./application.http.uncx3pubpath").InnerText;
            }
            xmlSolImp.SelectSingleNode("/solution/http").Attributes["portnum"].InnerText = nodeAppli.SelectSingleNode("./application.http.port").InnerText;
            if (nodeAppli.SelectSingleNode("./application.http.uncx3pubpath") != null)
            {
                xmlSolImp.SelectSingleNode("/solution/http").Attributes["portpublicof"].InnerText = nodeAppli.SelectSingleNode("./application.http.portpublic").InnerText;
            }
        }

        /// <summary>
        /// load documentation solution file url 
        /// </summary>
        /// <param name="xmlSolImp">solution xml import</param>
        /// <param name="xmlSol">solution xml</param>
        static void LoadDocumentation(XmlDocument xmlSolImp, XmlDocument xmlSol)
        {
            // Each DOC module becomes one doc element appended under /solution.
            XmlNodeList nodesDoc = xmlSol.SelectNodes("/solution/module[@family='DOC']");
            XmlDocument docCreate = new XmlDocument();
            // Template for every doc element; ImportNode makes a new copy owned by xmlSolImp on
            // each use.
            docCreate.LoadXml("<doc id=\"\" url=\"\" urlpublic=\"\"  selected=\"no\" />");
            foreach (XmlNode nodeDoc in nodesDoc)
            {
                XmlNode docImport = xmlSolImp.ImportNode(docCreate.DocumentElement, true);
                // Every DOC module must have a name attribute, which becomes the doc id.
                docImport.Attributes["id"].InnerText = nodeDoc.Attributes["name"].InnerText;
                if (nodeDoc.SelectSingleNode("./doc.files.accesspath") != null)
                {
                    // accesspath sets url first; clientwebaccessurl, when present, overwrites it
                    // below, so the client web URL takes precedence.
                    docImport.Attributes["url"].InnerText = nodeDoc.SelectSingleNode("./doc.files.accesspath").InnerText;
                }
                if (nodeDoc.SelectSingleNode("./doc.files.accesspathpublic") != null)
                {
                    // urlpublic follows the same order: accesspathpublic first, then
                    // clientwebaccessurlpublic overwriting it when present.
                    docImport.Attributes["urlpublic"].InnerText = nodeDoc.SelectSingleNode("./doc.files.accesspathpublic").InnerText;
                }
                if (nodeDoc.SelectSingleNode("./doc.files.clientwebaccessurl") != null)
                {
                    docImport.Attributes["url"].InnerText = nodeDoc.SelectSingleNode("./doc.files.clientwebaccessurl").InnerText;
                }
                if (nodeDoc.SelectSingleNode("./doc.files.clientwebaccessurlpublic") != null)
                {
                    docImport.Attributes["urlpublic"].InnerText = nodeDoc.SelectSingleNode("./doc.files.clientwebaccessurlpublic").InnerText;
                }
                xmlSolImp.SelectSingleNode("/solution").AppendChild(docImport);
            }
            // One blank doc element with selected="no" is always appended after the real ones,
            // even when there are none.
            XmlNode activeDocDoc = xmlSolImp.ImportNode(docCreate.DocumentElement, true);
            xmlSolImp.SelectSingleNode("/solution").AppendChild(activeDocDoc);
        }

        /// <summary>
        /// load runtime connection
        /// </summary>
        /// <param name="pAdxSol">solution compoenent</param>
        /// <param name="xmlSolImp">solution xml import</param>
        /// <param name="xmlSol">solution xml</param>
        void LoadRuntime(IAdxSolution pAdxSol, XmlDocument xmlSolImp, XmlDocument xmlSol)
        {
            // Only RUNTIME modules whose installstatus equals "active" (ignoring case) become
            // connexion elements.
            XmlNodeList nodesRun = xmlSol.SelectNodes("/solution/module[@family='RUNTIME']");
            foreach (XmlNode nodeRun in nodesRun)
            {
                if (string.Compare(nodeRun.SelectSingleNode("./component.runtime.installstatus").InnerText, "active", true) == 0)
                {
                    XmlNode hostRunImp = xmlSolImp.CreateElement("connexion");
                    XmlNode nodeHost = xmlSolImp.CreateElement("host");
                    XmlNode nodePortHost = xmlSolImp.CreateElement("port");

                    XmlAttribute attrId = xmlSolImp.CreateAttribute("id");
                    XmlAttribute attrPassword = xmlSolImp.CreateAttribute("pass");
                    XmlAttribute attrUser = xmlSolImp.CreateAttribute("user");
                    XmlAttribute attrIdHost = xmlSolImp.CreateAttribute("id");
                    XmlAttribute attrIdPortHost = xmlSolImp.CreateAttribute("id");
                    // The port comes from adxport and the host from GetFullHostName applied to
                    // servername.
                    attrIdPortHost.InnerText = nodeRun.SelectSingleNode("./runtime.adxd.adxport").InnerText;
                    attrIdHost.InnerText = BeldeLix.Console.Comm.Client.Server.GetFullHostName(nodeRun.SelectSingleNode("./component.runtime.servername").InnerText, this._cfgConfig);
                    // The connexion id is the solution name, host and port joined by underscores.
                    // For example, solution "S", host H and port 1801 give "S_H_1801".
                    attrId.InnerText = pAdxSol.Name + "_" + attrIdHost.InnerText + "_" + attrIdPortHost.InnerText;
                    nodeHost.Attributes.Append(attrIdHost);
                    nodePortHost.Attributes.Append(attrIdPortHost);
                    hostRunImp.AppendChild(nodeHost);
                    hostRunImp.AppendChild(nodePortHost);
                    hostRunImp.Attributes.Append(attrId);
                    // pass and user are added as empty attributes; nothing here fills them.
                    hostRunImp.Attributes.Append(attrPassword);
                    hostRunImp.Attributes.Append(attrUser);
                    // Only the runtime of type MAIN is flagged applisrv="yes"; every RUNTIME
                    // module must have a type attribute.
                    if (nodeRun.Attributes["type"].InnerText == "MAIN")
                    {
                        XmlAttribute attrAppliSrv = xmlSolImp.CreateAttribute("applisrv");
                        attrAppliSrv.InnerText = "yes";
                        hostRunImp.Attributes.Append(attrAppliSrv);
                    }

                    // Appended under connexions in the order the RUNTIME modules appear.
                    xmlSolImp.SelectSingleNode("/solution/connexions").AppendChild(hostRunImp);
                }
            }
        }


        /// <summary>
        /// Loads the business object.
        /// </summary>
        /// <param name="pxmlServer">The y2 PXML server.</param>
        /// <param name="xmlSolImp">The XML sol imp.</param>
        /// <param name="xmlSol">The XML sol.</param>
        static void LoadBusinessObject(XmlDocument pxmlServer, XmlDocument xmlSolImp, XmlDocument xmlSol)
        {
            // Read from the web server's module element; that node must exist even though the
            // value is not used later in this method.
            string sModelVersion = pxmlServer.DocumentElement.SelectSingleNode("./module/component.web.version").InnerText;
            XmlNodeList nodesBus = xmlSol.SelectNodes("/solution/module[@family='BUSOBJ']");
            XmlDocument docCreate = new XmlDocument();
            // Template for each boserver element; every copy gets on="yes" and the fixed contexte
            // "/businessobjects/".
            docCreate.LoadXml("<boserver on=\"\" hostname=\"\" hostnamepublic=\"\" port=\"\" contexte=\"\" version=\"\" />");
            foreach (XmlNode nodeBus in nodesBus)
            {
                XmlNode docImport = xmlSolImp.ImportNode(docCreate.DocumentElement, true);
                docImport.Attributes["on"].InnerText = "yes";
                if (nodeBus.SelectSingleNode("./component.busobj.servername") != null)
                {
                    docImport.Attributes["hostname"].InnerText = nodeBus.SelectSingleNode("./component.busobj.servername").InnerText;
                    // hostnamepublic defaults to the same server name as hostname.
                    docImport.Attributes["hostnamepublic"].InnerText = nodeBus.SelectSingleNode("./component.busobj.servername").InnerText; //par défaut
                }
                if (nodeBus.SelectSingleNode("./busobj.tomcat.port") != null)
                {
                    docImport.Attributes["port"].InnerText = nodeBus.SelectSingleNode("./busobj.tomcat.port").InnerText;
                }
                docImport.Attributes["contexte"].InnerText = "/businessobjects/";
                if (nodeBus.SelectSingleNode("./busobj.cms.version") != null)
                {
                    // version is copied from the CMS version when present; otherwise it stays
                    // empty.
                    docImport.Attributes["version"].InnerText = nodeBus.SelectSingleNode("./busobj.cms.version").InnerText;
                }
                xmlSolImp.SelectSingleNode("/solution").AppendChild(docImport);
            }
            // A blank boserver is appended only when there are no BUSOBJ modules, unlike the doc
            // and printserver helpers, which always add a trailing blank element.
            if (nodesBus.Count == 0)
            {
                XmlNode activeBus = xmlSolImp.ImportNode(docCreate.DocumentElement, true);
                xmlSolImp.SelectSingleNode("/solution").AppendChild(activeBus);
            }
        }

        /// <summary>
        /// load document service connection
        /// </summary>        
        /// <param name="xmlSolImp">solution xml import</param>
        /// <param name="xmlSol">solution xml</param>
        static void LoadPrintServerReport(XmlDocument xmlSolImp, XmlDocument xmlSol)
        {
            // Each REPORT module becomes one printserver element with selected="no".
            XmlNodeList nodesRep = xmlSol.SelectNodes("/solution/module[@family='REPORT']");
            XmlDocument docCreate = new XmlDocument();
            docCreate.LoadXml("<printserver id=\"\" hostname=\"\" hostnamepublic=\"\" portnum=\"\" portpublicof=\"\" selected=\"no\" />");
            foreach (XmlNode nodeRep in nodesRep)
            {
                XmlNode docImport = xmlSolImp.ImportNode(docCreate.DocumentElement, true);
                // Each REPORT module must have a name attribute, which becomes the printserver id.
                docImport.Attributes["id"].InnerText = nodeRep.Attributes["name"].InnerText;
                // Each of the four values below is copied only when its child exists; otherwise
                // the template's empty value stays.
                if (nodeRep.SelectSingleNode("./component.report.servername") != null)
                {
                    docImport.Attributes["hostname"].InnerText = nodeRep.SelectSingleNode("./component.report.servername").InnerText;
                }
                if (nodeRep.SelectSingleNode("./report.service.publichost") != null)
                {
                    docImport.Attributes["hostnamepublic"].InnerText = nodeRep.SelectSingleNode("./report.service.publichost").InnerText;
                }
                if (nodeRep.SelectSingleNode("./report.service.printport") != null)
                {
                    docImport.Attributes["portnum"].InnerText = nodeRep.SelectSingleNode("./report.service.printport").InnerText;
                }
                if (nodeRep.SelectSingleNode("./report.service.publicprintport") != null)
                {
                    docImport.Attributes["portpublicof"].InnerText = nodeRep.SelectSingleNode("./report.service.publicprintport").InnerText;
                }
                xmlSolImp.SelectSingleNode("/solution").AppendChild(docImport);
            }
            // One blank printserver is always appended after the real ones, even when there are
            // none.
            XmlNode activeRep = xmlSolImp.ImportNode(docCreate.DocumentElement, true);
            xmlSolImp.SelectSingleNode("/solution").AppendChild(activeRep);
        }
        #endregion  INTERFACE
    }
}
