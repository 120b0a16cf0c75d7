/*
 * Drives the Java server module's console views. It loads a server description held in an
 * XmlDocument, stores the server version inside that document, and replaces the console's module
 * panel with the server, services or publications view, while keeping the toolbar and menu
 * selection in step. LoadServer has to succeed, through the base controller and a remote version
 * query when needed, before the publications view reads the version node. Two builders fetch a
 * solution's configuration files from the remote host over an ISadFsq connection and turn them
 * into a solution XML node with an http child. In both builders, each failure path closes the
 * progress alert and returns null instead of propagating the exception.
 */
using System;
using System.Reflection;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Comm;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Modules;
using log4net;
using BeldeLix.Console.ModulesCommons;
using System.IO;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.JavaServer.ResultPanes;

namespace BeldeLix.Console.JavaServer
{
    /// <summary>
    /// Relies on members inherited from ModuleCtrl: _console, _cfgConfig, _traceHelper and
    /// _textHelper, the base LoadServer, and the LoadServer(IServer, Config) and
    /// GetWebServerVersion helpers used below.
    /// </summary>
    public class JavaBridgeServerCtrl : ModuleCtrl
    {
        /// <summary>
        /// One logger for the class, named after the declaring type. It is used for debug tracing
        /// of loads and for the JavaBridge version info line.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Module whose toolbar buttons and menu entries are toggled, and which every new result
        /// panel receives.
        /// </summary>
        private readonly ModuleJavaServer _moduleJavaServer;
        /// <summary>
        /// Scope pane that loads the server's header data and gives access to the console and its
        /// progress alert.
        /// </summary>
        private readonly JavaServerScopePane _moduleJavaServerScopePane;

        /// <summary>
        /// Contrôleur du module Java Server
        /// </summary>
        /// <param name="pmoduleJavaServer">Module</param>
        /// <param name="pmoduleJavaServerScopePane">Liste de en-tête</param>
        /// <param name="pcfgConfig">Configuration globale</param>
        public JavaBridgeServerCtrl(ModuleJavaServer pmoduleJavaServer, JavaServerScopePane pmoduleJavaServerScopePane, Config pcfgConfig) : base(pmoduleJavaServer, pmoduleJavaServerScopePane, pcfgConfig)
        {
            _moduleJavaServer = pmoduleJavaServer;
            _moduleJavaServerScopePane = pmoduleJavaServerScopePane;
            // The console is taken from the scope pane rather than passed in, so the scope pane
            // must expose its console when the controller is built.
            _console = pmoduleJavaServerScopePane.Console;
            _cfgConfig = pcfgConfig;

            // Trace helper used by the Load...ResultPane methods, separate from the static log4net
            // logger.
            _traceHelper = _cfgConfig.MODULETRACE;
            // Localized text lookup. Every alert and message box below gets its strings by key
            // through it.
            _textHelper = ResourceHelper.GetText(_cfgConfig);
        }

        /// <summary>
        /// fonction qui met à jour le menu et la barre d'outils du module Java Server pour indiquer le nouvel
        /// onglet chargé
        /// </summary>
        /// <param name="pScreenType">Vue à affecter (JAVA SERVER | SERVICE | PUBLICATIONS</param>
        public void UpdateModuleMenuAndToolBar(JavaServerScreenType pScreenType)
        {
            // Clears every button and menu entry first, so that at most one view ends up marked. A
            // screen type not handled by the switch leaves them all cleared.
            IToolBarButton[] myModuleToolBars = _moduleJavaServer.ModuleToolBar;
            foreach (IToolBarButton myModuleToolBar in myModuleToolBars)
                myModuleToolBar.Pushed = false;

            IMenuEntry[] myModuleMenus = _moduleJavaServer.ModuleMenu;
            foreach (IMenuEntry myModuleMenu in myModuleMenus)
                myModuleMenu.Checked = false;

            switch (pScreenType)
            {
                case JavaServerScreenType.JAVASERVER:
                    // The JAVASERVER, SERVICES and PUBLICATIONS views map to positions 3, 4 and 5
                    // in both the toolbar array and the first menu's children. These indices must
                    // follow any reordering of the module's toolbar or menu.
                    myModuleToolBars[3].Pushed = true;
                    myModuleMenus[0].Childs[3].Checked = true;
                    break;

                case JavaServerScreenType.SERVICES:
                    myModuleToolBars[4].Pushed = true;
                    myModuleMenus[0].Childs[4].Checked = true;
                    break;

                case JavaServerScreenType.PUBLICATIONS:
                    myModuleToolBars[5].Pushed = true;
                    myModuleMenus[0].Childs[5].Checked = true;
                    break;
            }

            _moduleJavaServer.ModuleToolBar = myModuleToolBars;
            _moduleJavaServer.ModuleMenu = myModuleMenus;
        }

        /// <summary>
        /// Fonction qui Charge la layout originale (ajouter des éléments à cette fonction si besoin)
        /// </summary>
        /// <param name="pxmlJavaServer">Serveur à charger</param>
        /// <returns>true si succès</returns>
        public bool LoadJavaServer(XmlDocument pxmlJavaServer)
        {
            // The guard means the debug message string is only built when debug output is enabled.
            if (log.IsDebugEnabled)
            {
                log.Debug(MethodBase.GetCurrentMethod().Name + ": " + "[pxmlJavaServer=\"" + pxmlJavaServer + "\"]");
            }

            // All loading work happens in the LoadServer override below.
            return LoadServer(pxmlJavaServer);
        }

        /// <summary>
        /// Returns false when the base load fails or the version cannot be read. Otherwise the
        /// server XML ends up with a version child, which LoadPublicationsResultPane later reads.
        /// </summary>
        public override bool LoadServer(XmlDocument pxmlServer)
        {
            if (base.LoadServer(pxmlServer))
            {
                _console.FastDialog.Alert(IConsoleAlertIcon.Info, _textHelper.GetText("msgLoadJavaServerVersion"));

                //Création d'un document AdxComponent pour Appeler la méthode qui récupère la version du serveur

                XmlDocument xmlAdxComponent = new XmlDocument();
                // Copies the server's module child into its own document to build the component
                // used for the version query. The server XML must contain a module child; without
                // one, OuterXml is read on null and throws.
                xmlAdxComponent.LoadXml(pxmlServer.DocumentElement.SelectSingleNode("./module").OuterXml);

                CAdxComponent adxComp = new CAdxComponent(xmlAdxComponent, _cfgConfig);

                string sTmp;

                // A version already stored in the XML is used as it is, so the remote query only
                // runs while the document has no version child.
                if (pxmlServer.DocumentElement.SelectSingleNode("./version") != null)
                {
                    sTmp = pxmlServer.DocumentElement.SelectSingleNode("./version").InnerText;
                }
                else
                {
                    // On failure, sTmp carries the error detail. The alert is closed first, then a
                    // modal error box shows the localized message followed by that detail.
                    if (!GetWebServerVersion(adxComp, out sTmp, true, _cfgConfig))
                    {
                        _console.FastDialog.CloseAlert();
                        MessageBox.Show(_textHelper.GetText("errCanGetJavaServerVersion") + Config.LocalPlatformBr + sTmp, _textHelper.GetText("msgLoadJavaServerVersion"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    if (pxmlServer.DocumentElement.SelectSingleNode("./version") != null)
                    {
                        pxmlServer.DocumentElement.RemoveChild(pxmlServer.DocumentElement.SelectSingleNode("./version"));
                    }

                    // Stores the fetched version in the caller's document, which is modified in
                    // place, so later loads and the publications view can read it.
                    XmlNode nodeVersion = pxmlServer.CreateElement("version");
                    nodeVersion.InnerText = sTmp;
                    pxmlServer.DocumentElement.AppendChild(nodeVersion);
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fonction qui Charge la vue de java Server (en-tête)
        /// </summary>
        /// <param name="pxmlJavaServer">XML du serveur à charger</param>
        public void LoadJavaServerResultPane(XmlDocument pxmlJavaServer)
        {
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": " + "[pxmlJavaServer=\"" + pxmlJavaServer + "\"]");

            // The && short-circuits: the scope pane is loaded only after the current module panel
            // unloads, and JavaServerPanel is set only if both succeed. Otherwise nothing new is
            // shown and no error is reported here.
            if (_console.UnloadModulePanel() && _moduleJavaServerScopePane.LoadJavaServer(pxmlJavaServer))
            {
                _console.SetModulePanel(new JavaServerPanel(_moduleJavaServer, pxmlJavaServer, _cfgConfig));
            }
        }

        /// <summary>
        /// Fonction qui Charge la vue des Services METAD du Java Server  (en-tête)
        /// </summary>
        /// <param name="pxmlJavaServer">XML du serveur à charger</param>
        public void LoadServicesResultPane(XmlDocument pxmlJavaServer)
        {
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": " + "[pxmlJavaServer=\"" + pxmlJavaServer + "\"]");

            if (_console.UnloadModulePanel())
            {
                // A document that already has a module child skips the scope-pane load. Otherwise
                // that load must succeed before the services panel is created.
                if (pxmlJavaServer.DocumentElement.SelectSingleNode("./module") != null || _moduleJavaServerScopePane.LoadJavaServer(pxmlJavaServer))
                {
                    _console.SetModulePanel(new JavaServerServicesPanel(_moduleJavaServer, pxmlJavaServer, _cfgConfig));
                }
            }
        }

        /// <summary>
        /// Fonction qui Charge la vue des publications du Java Server  (en-tête)
        /// </summary>
        /// <param name="pxmlJavaServer">XML du serveur à charger</param>
        public void LoadPublicationsResultPane(XmlDocument pxmlJavaServer)
        {
            if (_console.UnloadModulePanel())
            {
                // Same gate as the services view.
                if (pxmlJavaServer.DocumentElement.SelectSingleNode("./module") != null || _moduleJavaServerScopePane.LoadJavaServer(pxmlJavaServer))
                {
                    // Requires a version child in the XML, such as LoadServer writes; without one,
                    // InnerText is read on null and throws. A leading "JAV." is stripped, ignoring
                    // case, before the version is parsed.
                    string version = pxmlJavaServer.DocumentElement.SelectSingleNode("./version").InnerText;
                    Version jbversion = ParseHelper.ExtractVersion(version.StartsWith("JAV.",StringComparison.InvariantCultureIgnoreCase)? version.Substring(4):version);

                    // jbversion is null when the value could not be parsed. The raw value is
                    // logged alongside it in every case.
                    log.Info("JavaBridge version : " + (jbversion == null ? "Error while reading JavaBridge version" : jbversion.ToString()) + " (raw value: " + version + ")");

                    // && binds tighter than ||. The publications panel is used when the raw value
                    // does not start with "JAV." (case-sensitive here), or when the parsed major
                    // version is above 50 and below 110. For example, a parsed major of 60 selects
                    // publications, while 110 or 120 selects folders. A JAV. value that failed to
                    // parse also gets the folders panel, because both comparisons on null are
                    // false.
                    if (!version.StartsWith("JAV.") || jbversion?.Major > 50 && jbversion?.Major < 110)
                    {
                        _console.SetModulePanel(new JavaServerPublicationsPanel(_moduleJavaServer, pxmlJavaServer, _cfgConfig));
                    }
                    else
                    {
                        _console.SetModulePanel(new JavaServerFoldersPanel(_moduleJavaServer, pxmlJavaServer, _cfgConfig));
                    }
                }
            }
        }

        /// <summary>
        /// Fonction qui Crée le nouveau noeud de Solution pour le site Web à publier
        /// </summary>
        /// <param name="pxmlServer">XML du serveur</param>
        /// <param name="pAdxSol">Solution</param>
        /// <returns></returns>
        public XmlDocument CreateNewNodeSolution(XmlDocument pxmlServer, IAdxSolution pAdxSol)
        {
            // Stays null unless the whole build succeeds; the catch and every early return yield
            // null.
            XmlDocument newXmlFilter = null;

            try
            {
                // Resolves the solution's server, closes any open alert, then loads that server
                // through the inherited overload before any remote access.
                BeldeLix.Console.Comm.Client.IServer serv = ServerProvider.GetServer(pAdxSol.Server, _cfgConfig);
                _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();

                if (!LoadServer(serv, _cfgConfig))
                {
                    _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();
                    return null;
                }

                // The wait alert stays up during the remote work and is closed on every exit path
                // below.
                _moduleJavaServerScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, _textHelper.GetText("msgUpdateSolution") + "(" + pAdxSol.Name + ")");

                // The connection is disposed when the using block is left, including through the
                // early returns.
                using (ISadFsq sadfsq = ClientBuilder.NewSadfsq(serv.GetHostName(), serv.GetPort(), serv.GetUser(), serv.GetPwd(), _cfgConfig))
                {
                    string strResponse = sadfsq.Connect();

                    // Any response other than the OK constant aborts the build.
                    if (strResponse != AdxServer.CST_RESPONSE_OK)
                    {
                        _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(_textHelper.GetText("errCantConnect"), _textHelper.GetText("errCantConnect"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }

			        byte[] byXml;
                    // Reads solution.xml from the solution's configuration directory, joined with
                    // the separator reported by the remote connection. On failure, the server's
                    // response text is shown under the localized message.
                    strResponse = sadfsq.GetFile(pAdxSol.ConfigPath + sadfsq.PfSeparator + "solution.xml", out byXml);

                    if (strResponse != AdxServer.CST_RESPONSE_OK)
                    {
                        _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(_textHelper.GetText("errCanGetSolution") + Config.LocalPlatformBr + strResponse, _textHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }

                    // StreamReader(Stream) decodes as UTF-8 unless a byte order mark indicates
                    // another encoding.
                    StreamReader oStreamReader = new StreamReader(new MemoryStream(byXml));
                    string strXml = oStreamReader.ReadToEnd();
                    oStreamReader.Close();

                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(strXml);

                    
                    // A separate solution object is parsed only to validate the file. The
                    // application component must be ACTIVE and must define a non-empty http alias
                    // before anything is built.
                    CAdxSolution AdxSol = new CAdxSolution(_cfgConfig);
                    AdxSol.FromXml(xmlDoc);


                    if (AdxSol.ComponentApplication.Status != CAdxComponentStatus.ACTIVE)
                    {
                        _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(_textHelper.GetText("errSolMustConfigure"), _textHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }

                    if (AdxSol.ComponentApplication.GetStringValue("application.http.alias") == "")
                    {
                        _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(_textHelper.GetText("errWebHttpAppli"), _textHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }

                    // The caller's solution object is refreshed from the same file only after
                    // validation, so a rejected file leaves pAdxSol unchanged.
                    pAdxSol.FromXml(xmlDoc);

                    // ToXmlDef supplies the base document. The XPath queries below expect its root
                    // to be named solution, so that /solution/http finds the appended element.
                    newXmlFilter = pAdxSol.ToXmlDef();
                    XmlDocument newXmlDoc = new XmlDocument();
                    // Template http element whose attributes all start empty and are filled from
                    // the application module below. Attributes that are not filled stay empty
                    // strings.
                    newXmlDoc.LoadXml("<http filepath=\"\" hostname=\"\" hostnamepublic=\"\" httpalias=\"\" networkpath=\"\" portnum=\"\" portpublicof=\"\"/>");

                    newXmlFilter.DocumentElement.AppendChild(newXmlFilter.ImportNode(newXmlDoc.DocumentElement, true));

                    XmlAttribute xmlAttr = newXmlFilter.CreateAttribute("id");
                    xmlAttr.InnerText = pAdxSol.Name;
                    newXmlFilter.DocumentElement.Attributes.Append(xmlAttr);

                    // Queries the fetched solution.xml, not the filter document. A missing
                    // APPLICATION module, or any child read here without a null check, throws and
                    // ends in the generic error handler.
                    XmlNode nodeModAppli = xmlDoc.SelectSingleNode("/solution/module[@family='APPLICATION']");

                    // The publication path separator follows the application platform, compared
                    // ignoring case. For example, path /opt/app on UNIX gives /opt/app/X3_PUB, and
                    // D:\app on any other platform gives D:\app\X3_PUB.
                    if (string.Compare(nodeModAppli.SelectSingleNode("./component.application.platform").InnerText, "UNIX", true) == 0)
                    {
                        newXmlFilter.SelectSingleNode("/solution/http").Attributes["filepath"].InnerText = nodeModAppli.SelectSingleNode("./component.application.path").InnerText + "/X3_PUB";
                    }
                    else
                    {
                        newXmlFilter.SelectSingleNode("/solution/http").Attributes["filepath"].InnerText = nodeModAppli.SelectSingleNode("./component.application.path").InnerText + "\\X3_PUB";
                    }

                    newXmlFilter.SelectSingleNode("/solution/http").Attributes["hostname"].InnerText = nodeModAppli.SelectSingleNode("./component.application.servername").InnerText;

                    // hostnamepublic, networkpath and portpublicof are each filled only when the
                    // application module has an application.http.uncx3pubpath child; otherwise
                    // they stay empty.
                    if (nodeModAppli.SelectSingleNode("./application.http.uncx3pubpath") != null)
                    {
                        newXmlFilter.SelectSingleNode("/solution/http").Attributes["hostnamepublic"].InnerText = nodeModAppli.SelectSingleNode("./application.http.hostnamepublic").InnerText;
                    }


                    newXmlFilter.SelectSingleNode("/solution/http").Attributes["httpalias"].InnerText = nodeModAppli.SelectSingleNode("./application.http.alias").InnerText;

                    if (nodeModAppli.SelectSingleNode("./application.http.uncx3pubpath") != null)
                    {
                        newXmlFilter.SelectSingleNode("/solution/http").Attributes["networkpath"].InnerText = nodeModAppli.SelectSingleNode("./application.http.uncx3pubpath").InnerText;
                    }

                    newXmlFilter.SelectSingleNode("/solution/http").Attributes["portnum"].InnerText = nodeModAppli.SelectSingleNode("./application.http.port").InnerText;

                    if (nodeModAppli.SelectSingleNode("./application.http.uncx3pubpath") != null)
                    {
                        newXmlFilter.SelectSingleNode("/solution/http").Attributes["portpublicof"].InnerText = nodeModAppli.SelectSingleNode("./application.http.portpublic").InnerText;
                    }

                }
            }
            catch (Exception pExc)
            {
                _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();
                MessageBox.Show(_textHelper.GetText("errUnknow") + Config.LocalPlatformBr + pExc.Message, _textHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            
            // On the success path, the wait alert is closed and the filled document is returned.
            _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();
            return newXmlFilter;
        }

        /// <summary>
        /// Fonction qui Crée le nouveau noeud de Solution pour la solution à publier
        /// </summary>
        /// <param name="pxmlServer">XML du serveur</param>
        /// <param name="pAdxSol">Solution</param>
        /// <returns></returns>
        public XmlDocument CreateNewNodeSolution2(XmlDocument pxmlServer, IAdxSolution pAdxSol)
        {
            // Unlike CreateNewNodeSolution, this method builds the solution node from a fixed
            // skeleton and adds folder and runtime connection entries from FOLDERS.xml and
            // solution.xml. It only reads pAdxSol and never refreshes it.
            try
            {
                BeldeLix.Console.Comm.Client.IServer serv = ServerProvider.GetServer(pAdxSol.Server, _cfgConfig);
                _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();

                if (!LoadServer(serv, _cfgConfig))
                {
                    _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();
                    return null;
                }

                _moduleJavaServerScopePane.Console.FastDialog.Alert(IConsoleAlertIcon.Wait, _textHelper.GetText("msgUpdateSolution") + "(" + pAdxSol.Name + ")");

                // Both documents are filled inside the connection block and read after the
                // connection is closed.
                XmlDocument xmlFolders = new XmlDocument();
                XmlDocument xmlSol = new XmlDocument();

                using (ISadFsq sadfsq = ClientBuilder.NewSadfsq(serv.GetHostName(), serv.GetPort(), serv.GetUser(), serv.GetPwd(), _cfgConfig))
                {
                    string strResponse = sadfsq.Connect();

                    if (strResponse != AdxServer.CST_RESPONSE_OK)
                    {
                        _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(_textHelper.GetText("errCantConnect"), _textHelper.GetText("errCantConnect"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }

                    byte[] byXml;
                    strResponse = sadfsq.GetFile(pAdxSol.ConfigPath + sadfsq.PfSeparator + "solution.xml", out byXml);

                    if (strResponse != AdxServer.CST_RESPONSE_OK)
                    {
                        _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(_textHelper.GetText("errCanGetSolution") + Config.LocalPlatformBr + strResponse, _textHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }

                    // Disposing the reader here also closes the underlying memory stream.
                    using (StreamReader oStreamReader = new StreamReader(new MemoryStream(byXml)))
                    {
                        string strXml = oStreamReader.ReadToEnd();
                        xmlSol.LoadXml(strXml);
                    }

                    CAdxSolution AdxSol = new CAdxSolution(_cfgConfig);
                    AdxSol.FromXml(xmlSol);


                    if (AdxSol.ComponentApplication.Status != CAdxComponentStatus.ACTIVE)
                    {
                        _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(_textHelper.GetText("errSolMustConfigure"), _textHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }

                    if (AdxSol.ComponentApplication.GetStringValue("application.http.alias") == "")
                    {
                        _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(_textHelper.GetText("errWebHttpAppli"), _textHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }

                    byte[] byXml2;
                    // FOLDERS.xml is only requested after solution.xml passes validation. Its
                    // failure message, unlike the one for solution.xml, does not include the
                    // server response.
                    strResponse = sadfsq.GetFile(pAdxSol.ConfigPath + sadfsq.PfSeparator + "FOLDERS.xml", out byXml2);

                    if (strResponse != AdxServer.CST_RESPONSE_OK)
                    {
                        _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();
                        MessageBox.Show(_textHelper.GetText("errGetFolders"), _textHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }

                    using (StreamReader oStreamReader = new StreamReader(new MemoryStream(byXml2)))
                    {
                        string strXml = oStreamReader.ReadToEnd();
                        xmlFolders.LoadXml(strXml);
                    }
                }

                //Créer le document xml de la solution
                XmlDocument xmlFilter = new XmlDocument();
                // Skeleton with empty dossiers, connexions and http sections, each filled below. A
                // section with no matching source data stays empty.
                xmlFilter.LoadXml("<solution id=\"\" product=\"\"><dossiers/><connexions/><http filepath=\"\" hostname=\"\" hostnamepublic=\"\" httpalias=\"\" networkpath=\"\" portnum=\"\" portpublicof=\"\" /></solution>");
                
                //ID
                xmlFilter.DocumentElement.Attributes["id"].InnerText = pAdxSol.Name;


                //PRODUCT
                if (pAdxSol.Type != "GEO" && pAdxSol.Type != "INN" && pAdxSol.Type != "ABE") {
                    // The product is the solution type for GEO, INN and ABE, and ADX for any other
                    // type, including null.
                    xmlFilter.DocumentElement.Attributes["product"].InnerText = "ADX";
                } else {
                    xmlFilter.DocumentElement.Attributes["product"].InnerText = pAdxSol.Type;
                }

                //VERSOLSUP
                if (xmlFolders.DocumentElement.Attributes["versolsup"] != null)
                {
                    XmlAttribute xmlAttr = xmlFilter.CreateAttribute("versolsup");
                    xmlAttr.InnerText = xmlFolders.DocumentElement.Attributes["versolsup"].InnerText;
                    xmlFilter.DocumentElement.Attributes.Append(xmlAttr);
                }

                //DOSSIERS
                XmlNodeList nodeListDoss = xmlFolders.SelectNodes("/INFOFOLDERS/ACTUAL/FOLDER");
                string dossierPresent = "";

                foreach (XmlNode nodeDoss in nodeListDoss)
                {
                    dossierPresent = dossierPresent + " " + nodeDoss.Attributes["ID"].InnerText;

                    XmlNode xmlEle = xmlFilter.CreateElement("dossier");


                    XmlAttribute xmlAttrId = xmlFilter.CreateAttribute("id");
                    xmlAttrId.InnerText = nodeDoss.Attributes["ID"].InnerText;
                    xmlEle.Attributes.Append(xmlAttrId);

                    XmlAttribute xmlAttrCoche = xmlFilter.CreateAttribute("coche");
                    xmlAttrCoche.InnerText = "no";
                    xmlEle.Attributes.Append(xmlAttrCoche);

                    if (nodeDoss.SelectSingleNode("./ORIGINE") != null)
                    {
                        string archiveof = nodeDoss.SelectSingleNode("./ORIGINE").InnerText;
                        XmlAttribute xmlAttrArc = xmlFilter.CreateAttribute("archiveof");
                        xmlAttrArc.InnerText = archiveof;
                        xmlEle.Attributes.Append(xmlAttrArc);
                    }

                    // Setting InnerXml parses the string, so the LANGS text is read as XML
                    // content. A FOLDER without a LANGS child throws here.
                    xmlEle.InnerXml = "<langs>"+ nodeDoss.SelectSingleNode("./LANGS").InnerText +"</langs>";

                    xmlFilter.SelectSingleNode("/solution/dossiers").AppendChild(xmlEle);
                }
                
                //CONNEXIONS
                XmlNodeList nodeListRun = xmlSol.SelectNodes("/solution/module[@family='RUNTIME']");
                foreach (XmlNode nodeRun in nodeListRun)
                {
                    if (string.Compare(nodeRun.SelectSingleNode("./component.runtime.installstatus").InnerText, "active", true) == 0)
                    {
                        XmlNode xmlEle = xmlFilter.CreateElement("connexion");

                        XmlNode xmlEleHost = xmlFilter.CreateElement("host");
                        XmlNode xmlElePort = xmlFilter.CreateElement("port");

                        XmlAttribute xmlAttrId = xmlFilter.CreateAttribute("id");
                        XmlAttribute xmlAttrPass = xmlFilter.CreateAttribute("pass");
                        XmlAttribute xmlAttrUser = xmlFilter.CreateAttribute("user");
                        XmlAttribute xmlAttrHostId = xmlFilter.CreateAttribute("id");
                        XmlAttribute xmlAttrPortId = xmlFilter.CreateAttribute("id");

                        xmlAttrPortId.InnerText = nodeRun.SelectSingleNode("./runtime.adxd.adxport").InnerText;
                        xmlAttrHostId.InnerText = Server.GetFullHostName(nodeRun.SelectSingleNode("./component.runtime.servername").InnerText, _cfgConfig);
                        // The connection id joins the solution name, full host name and ADX port
                        // with underscores: solution SOL1, host H and port 1801 give SOL1_H_1801.
                        // The pass and user attributes are appended empty.
                        xmlAttrId.InnerText = pAdxSol.Name + "_" + xmlAttrHostId.InnerText + "_" + xmlAttrPortId.InnerText;

                        xmlEleHost.Attributes.Append(xmlAttrHostId);
                        xmlElePort.Attributes.Append(xmlAttrPortId);

                        xmlEle.AppendChild(xmlEleHost);
                        xmlEle.AppendChild(xmlElePort);

                        xmlEle.Attributes.Append(xmlAttrId);
                        xmlEle.Attributes.Append(xmlAttrPass);
                        xmlEle.Attributes.Append(xmlAttrUser);

                        // The MAIN runtime is flagged with applisrv set to yes. A runtime module
                        // without a type attribute throws here.
                        if (nodeRun.Attributes["type"].InnerText == "MAIN")
                        {
                            XmlAttribute xmlAttrAppSrv = xmlFilter.CreateAttribute("applisrv");
                            xmlAttrAppSrv.InnerText = "yes";
                            xmlEle.Attributes.Append(xmlAttrAppSrv);
                        }

                        xmlFilter.SelectSingleNode("/solution/connexions").AppendChild(xmlEle);
                    }
                }

                //HTTP
                XmlNode nodeModuleApplication = xmlSol.SelectSingleNode("/solution/module[@family='APPLICATION']");

                if (string.Compare(nodeModuleApplication.SelectSingleNode("./component.application.platform").InnerText, "UNIX", true) == 0)
                {
                    xmlFilter.SelectSingleNode("/solution/http").Attributes["filepath"].InnerText = nodeModuleApplication.SelectSingleNode("./component.application.path").InnerText + "/X3_PUB";
                }
                else
                {
                    xmlFilter.SelectSingleNode("/solution/http").Attributes["filepath"].InnerText = nodeModuleApplication.SelectSingleNode("./component.application.path").InnerText + "\\X3_PUB";
                }

                xmlFilter.SelectSingleNode("/solution/http").Attributes["hostname"].InnerText = nodeModuleApplication.SelectSingleNode("./component.application.servername").InnerText;

                if (nodeModuleApplication.SelectSingleNode("./application.http.uncx3pubpath") != null)
                {
                    xmlFilter.SelectSingleNode("/solution/http").Attributes["hostnamepublic"].InnerText = nodeModuleApplication.SelectSingleNode("./application.http.hostnamepublic").InnerText;
                }


                xmlFilter.SelectSingleNode("/solution/http").Attributes["httpalias"].InnerText = nodeModuleApplication.SelectSingleNode("./application.http.alias").InnerText;

                if (nodeModuleApplication.SelectSingleNode("./application.http.uncx3pubpath") != null)
                {
                    xmlFilter.SelectSingleNode("/solution/http").Attributes["networkpath"].InnerText = nodeModuleApplication.SelectSingleNode("./application.http.uncx3pubpath").InnerText;
                }

                xmlFilter.SelectSingleNode("/solution/http").Attributes["portnum"].InnerText = nodeModuleApplication.SelectSingleNode("./application.http.port").InnerText;

                if (nodeModuleApplication.SelectSingleNode("./application.http.uncx3pubpath") != null)
                {
                    xmlFilter.SelectSingleNode("/solution/http").Attributes["portpublicof"].InnerText = nodeModuleApplication.SelectSingleNode("./application.http.portpublic").InnerText;
                }
                
                _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();

                return xmlFilter;
                
            }
            catch (Exception pExc)
            {
                // Any exception from the remote calls or XML reads ends here with the generic
                // message and a null result.
                _moduleJavaServerScopePane.Console.FastDialog.CloseAlert();
                MessageBox.Show(_textHelper.GetText("errUnknow") + Config.LocalPlatformBr + pExc.Message, _textHelper.GetText("titPubSol"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }
    }
}
