using System;
using System.Collections;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using log4net;
using System.Reflection;

using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Traces;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.CommonControls;

namespace BeldeLix.Console.Documentation
{

	///<summary>
	/// Classe de la zone de scope de la solution Documentation
	///</summary>
    public class DocumentationScopePane : CModuleScopePane
	{
        // Variable qui va permettre de gérer les traces
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Configuration passed to every resource and text lookup and to the server helpers; it is
        /// fixed at construction.
        /// </summary>
        private readonly Config _cfgConfig;
        private readonly IText _consoleTextHelper;
        private readonly ITrace _consoleTraceHelper;

        // List des éléments Documentation Server
        private SortedList _lstDocumentationElements = new SortedList();


        #region Constructeur

        ///<summary>
        /// Constructeur de la liste des éléments 
        ///</summary>
        public DocumentationScopePane(Config pConfig)
        {
            // The text helper and trace helper both come from this config, so it must be set
            // before they are read.
            _cfgConfig = pConfig;
            _consoleTextHelper = ResourceHelper.GetText(_cfgConfig);
            _consoleTraceHelper = pConfig.MODULETRACE;
        }
        #endregion

        #region Méthodes

        #region " Propriétés "

        #region Module
        ///<summary>
        /// Propriété définissant le module associé
        /// <br>Renvoi l'IModule associé</br>
        ///</summary>
        public override IModule Module
        {
            // Getter only forwards to the base; the override exists for the setter.
            get
            {
                return base.Module;
            }
            set
            {
                // The base module must be assigned before InitMenu, because InitMenu reads
                // _module.ModuleText and writes the menu and toolbars through ModuleDocumentation.
                base.Module = value;
                // Every module assignment rebuilds menus and toolbars for the current selection.
                InitMenu();
            }
        }
        #endregion

        #region ModuleDocumentation
        ///<summary>
        /// Propriété retournant la solution associée
        /// <br>Renvoi le module associé</br>
        ///</summary>
        public ModuleDocumentation ModuleDocumentation
        {
            get
            {
                // Direct cast: a module of any other type makes this getter throw
                // InvalidCastException, and every member that goes through ModuleDocumentation
                // fails with it.
                return (ModuleDocumentation)Module;
            }
            set
            {
                // Goes through Module so the setter also runs InitMenu.
                Module = value;
            }
        }
        #endregion

        #region DocumentationCtrl
        ///<summary>
        /// Propriété définissant le contrôleur
        /// <br>Renvoi le contrôleur associé</br>
        ///</summary>
        public virtual DocumentationCtrl DocumentationCtrl { get; set; }
        #endregion

        #endregion " Propriétés "

        #region " Méthodes console"

        #region InitMenu
        ///<summary>
        /// Méthode de création des menus
        ///</summary>
        public void InitMenu()
        {
            // -----------------------------------------
            // Nouveaux menus de la Console Documentation
            // -----------------------------------------

            // ToolBar en haut
            // Bouton Nouveau
            CToolBarButton tnewBtn = new CToolBarButton(
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "doc16new.ico", _cfgConfig),
                new EventHandler(NewDoc))
            {
                ToolTipText = _consoleTextHelper.GetText("tipAddDoc"),
                Text = _consoleTextHelper.GetText("btnAddDoc")
            };

            // Bouton Delete
            CToolBarButton tdeleteBtn = new CToolBarButton(
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "doc16del.ico", _cfgConfig),
                new EventHandler(DelDoc))
            {
                ToolTipText = _consoleTextHelper.GetText("tipDelDoc"),
                Text = _consoleTextHelper.GetText("btnDelDoc")
            };

            // ToolBar en bas
            // Bouton Nouveau
            CToolBarButton tnewBtnBig = new CToolBarButton(
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "docsrv32new.ico", _cfgConfig),
                new EventHandler(NewDoc))
            {
                ToolTipText = _consoleTextHelper.GetText("tipAddDoc"),
                Text = _consoleTextHelper.GetText("btnAddDoc")
            };

            // Bouton Delete
            CToolBarButton tdeleteBtnBig = new CToolBarButton(
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "docsrv32del.ico", _cfgConfig),
                new EventHandler(DelDoc))
            {
                ToolTipText = _consoleTextHelper.GetText("tipDelDoc"),
                Text = _consoleTextHelper.GetText("btnDelDoc")
            };

            // Separator
            CToolBarButton tSeparator = new CToolBarButton
                                        {
                                            Separator = true
                                        };

            // Bouton Rafraichir la Solution List
            CToolBarButton tRefreshBtnBig = new CToolBarButton(
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig),
                RefreshDoc)
            {
                ToolTipText = _consoleTextHelper.GetText("tipRefreshDoc")
            };

            // Bouton Help Documentation
            CToolBarButton thelpDocBtnBig = new CToolBarButton(
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig),
                new EventHandler(HelpDoc))
            {
                ToolTipText = _consoleTextHelper.GetText("tipHelpDoc")
            };
            
            // Menu principal
            //    Menu Nouveau
            CMenuEntry menuNewDoc = new CMenuEntry(
                _consoleTextHelper.GetText("mnuNewDoc"),
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "doc16new.ico", _cfgConfig),
                new EventHandler(NewDoc));
            
            // Menu Supprimer
            CMenuEntry menuDeleteDoc = new CMenuEntry(
                _consoleTextHelper.GetText("mnuSupprDoc"),
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "doc16del.ico", _cfgConfig),
                new EventHandler(DelDoc));

            // Menu Separator
            CMenuEntry menuSeparator = new CMenuEntry
                                       {
                                           Separator = true
                                       };

            // Menu Rafraichir 
            CMenuEntry menuRefreshSLDoc = new CMenuEntry
                                          (_consoleTextHelper.GetText("mnuRefreshDoc"),
                                           (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig),
                                           new EventHandler(RefreshDoc));

            // Combinaison de menu et Association aux menus
            // Menu Outils + Item
            CMenuEntry menuOutilsUp = new CMenuEntry(_module.ModuleText, 
                                                     new IMenuEntry[] { menuNewDoc, menuDeleteDoc, menuSeparator, menuRefreshSLDoc });

            // Affiche uniquement le ToolBar quand un élement du Scope est selectionné
            // Pas besoin d'afficher se ToolBar quand on rafraichit le menu ou qu'on ajoute un nouveau serveur de doc.
            if (GetSelectedElement() != null)
            {
                // Menu Documentation Sera
                CMenuEntry menuDocSer = new CMenuEntry
                                        (_consoleTextHelper.GetText("mnuAffDocumentationServer"),
                                         (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "docsrv16.ico", _cfgConfig),
                                         new EventHandler(menuDocumentationServer_Clicked));

                //Menu Gestion Documentation Sera
                CToolBarButton menuDocSerBigToolBar = new CToolBarButton(
                    (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "docsrv32.ico", _cfgConfig),
                    new EventHandler(menuDocumentationServer_Clicked))
                {
                    ToolTipText = _consoleTextHelper.GetText("tbcConfig"),
                    Text = _consoleTextHelper.GetText("btnConfig")
                };

                // Menu Publications Documentation 
                CMenuEntry menuPubli = new CMenuEntry
                                       (_consoleTextHelper.GetText("mnuAffDocPublications"),
                                        (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "doclink16.ico", _cfgConfig),
                                        new EventHandler(menuPublications_Clicked));

                //Menu publicatiosn
                CToolBarButton menuPubliBigToolBar = new CToolBarButton(
                    (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "doclink24.ico", _cfgConfig),
                    new EventHandler(menuPublications_Clicked))
                {
                    ToolTipText = _consoleTextHelper.GetText("tbcPublications"),
                    Text = _consoleTextHelper.GetText("btnPublications")
                };

                // Menu Séparator Documentation Sera
                CMenuEntry menuSepDocSer = new CMenuEntry
                                           {
                                               Separator = true
                                           };

                menuOutilsUp.Childs = new IMenuEntry[]
                                      {
                                          menuNewDoc,
                                          menuDeleteDoc,
                                          menuSeparator,
                                          menuDocSer,
                                          menuPubli,
                                          menuSepDocSer,
                                          menuRefreshSLDoc
                                      };

                // With a selection the large toolbar shows the server and publications buttons
                // instead of Refresh and Help. RefreshDoc finds the pushed button by comparing its
                // Text with the "btnConfig" and "btnPublications" texts, so those Text values must
                // stay equal to the looked-up strings.
                ModuleDocumentation.ModuleToolBar = new IToolBarButton[]{ 
                                                                            tnewBtnBig, 
                                                                            tdeleteBtnBig, 
                                                                            tSeparator,
                                                                            menuDocSerBigToolBar,
                                                                            menuPubliBigToolBar
                                                                        };
            }
            else // Pour les autres, on affiche uniquement les boutons nécessaires
            {
                // No selection: the menu keeps only New, Delete, separator and Refresh.
                menuOutilsUp.Childs = new IMenuEntry[]
                                      {
                                          menuNewDoc,
                                          menuDeleteDoc,
                                          menuSeparator,
                                          menuRefreshSLDoc
                                      };

                // The same tSeparator instance is placed twice in this array and once more in the
                // small toolbar, so any state set on it is shared by every position.
                ModuleDocumentation.ModuleToolBar = new IToolBarButton[]{ 
                                                                            tnewBtnBig, 
                                                                            tdeleteBtnBig, 
                                                                            tSeparator,
                                                                            tRefreshBtnBig,
                                                                            tSeparator,
                                                                            thelpDocBtnBig
                                                                        };
            }

            // Donnée des différents bouton au ToolBar en haut au Scope
            ScopeSmallToolBar = new IToolBarButton[]
                                {
                                    tnewBtn, tdeleteBtn, tSeparator, 
                                    tRefreshBtnBig, tSeparator, thelpDocBtnBig
                                };

            // Attribution du menu de la Documentation
            ModuleDocumentation.ModuleMenu = new IMenuEntry[] { menuOutilsUp };
        }
        #endregion

        #region CreateElements
        ///<summary>
        /// Méthode de création des documentations
        ///</summary>
        public void CreateElements()
        {
            // Variables
            SortedList ldsDocSer = ModuleDocumentation.GetDocumentationServerList();
            // Insertion order of the server list, later used for Elements; the sorted copy is kept
            // for lookups by server name.
            ArrayList lstElements = new ArrayList();
            // Keyed by the "name" attribute. SortedList.Add throws ArgumentException on a
            // duplicate key, so two entries with the same name attribute stop the rebuild before
            // Elements is assigned.
            SortedList lstSortedElements = new SortedList();

            // Création de la liste des servers de documentation
            foreach (DictionaryEntry de in ldsDocSer)
            {
                // Each value in the server list is expected to be an XmlDocument whose root has a
                // name attribute and label and servername children; a missing node gives a
                // NullReferenceException on InnerText.
                XmlDocument _xmlServers = (XmlDocument)de.Value;
                // Root element, read for the name attribute and the label and servername children.
                XmlElement _xmlDocumentation = _xmlServers.DocumentElement;

                // Définition de paramètres des différents serveurs de documentation
                // Récupération du nom du Document
                string _sDocImportName = _xmlDocumentation.Attributes["name"].InnerText;
                // Récupération du label du Document
                string _sImportLabel = _xmlDocumentation.SelectSingleNode("./label").InnerText;
                // Récupération du nom du Serveur pour le Label du DocImport
                string _sServerName1 = _xmlDocumentation.SelectSingleNode("./servername").InnerText;
                // Complete le server avec le full server name
                string _sServerName = Server.GetFullHostName(_sServerName1, _cfgConfig);
                // Sélection du type d'icône à mettre au Serveur de documentation
                Icon _docServerIcone = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "docsrv16.ico", _cfgConfig);


                //Gestion du nom du Serveur de documentation
                //On récupére le label du serveur de documentation s'il existe 
                //else on récupére le nom
                string _sImportName = "[ID : " + _sDocImportName + "]";
                // A non-empty label is shown as "label [ID : name]". Without a label the text is
                // "name <motOn> fullhost [ID : name]", for example with name DOC1 on host
                // srv.example: "DOC1 <motOn> srv.example [ID : DOC1]".
                if (!string.IsNullOrEmpty(_sImportLabel))
                {
                    _sImportName = _sImportLabel + " " + _sImportName;
                }
                else
                {
                    _sImportName = _sDocImportName + " " + 
                                   _consoleTextHelper.GetText("motOn") +
                                   " " + _sServerName + " " +  _sImportName;
                }
                    
                // Création de l'élément du Scope de la console Documentation
                CModuleScopeElement _msElement = 
                    new CModuleScopeElement(_sImportName, _docServerIcone);

                // Défini la gestion des évènements pour l'élément
                _msElement.Select += elem_Select;
                // Double-click both selects and opens the server settings pane.
                _msElement.DoubleClick += elem_DoubleClick;
                // Sauvegarde du doc ds le TAG de l'élément
                XmlDocument _xmlTag = new XmlDocument();
                // The tag gets a parsed copy of the server XML, so changes made through the
                // element do not reach the document held in the module list.
                _xmlTag.LoadXml(_xmlServers.OuterXml);
                _msElement.Tag = _xmlTag;

                // Ajout de l'élément en fin de liste
                lstSortedElements.Add(_sDocImportName, _msElement);
                lstElements.Add(_msElement);
            }

            // Maj des elements de la console Documentation
            _lstDocumentationElements.Clear();
            // The old list is cleared and then replaced by the new one. Other members read
            // _lstDocumentationElements, so the new list must be complete before this swap.
            _lstDocumentationElements = lstSortedElements;
            // Elements follows the order of the module's list, not the name order of
            // _lstDocumentationElements.
            Elements = (CModuleScopeElement[])lstElements.ToArray(typeof(CModuleScopeElement));
        }
        #endregion

        #region NewDoc
        ///<summary>
        /// Méthode d'évènement (Clic) pour la création d'un nouveau server de documentation
        ///</summary>
        public void NewDoc(Object sender, EventArgs e)
        {
            // Loggin
            log.Debug(MethodBase.GetCurrentMethod().Name);

            // Appel fereter pour remplir la liste des documentations
            AdxFrmInstallation frmDocSer = new AdxFrmInstallation(
                        AdxFrmInstallation.InstallationType.Component,
                        (string)null,
                        DocumentationCtrl.GetItemComponentDelegate,
                        new[] { "DOC" },
                        (string[])null,
                        false,
                        true, // Les serveurs sont filtré en fonction des paramètres du server
                        _cfgConfig);


            // Ouverture de la forme avec gestion du bouton OK
            if (frmDocSer.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Cast of the dialog's selected object; the dialog was opened filtered on the
                // "DOC" component type.
                IAdxComponent _sadSolution = (IAdxComponent)frmDocSer.SelectedObject;
                // Vérifie que le nom du serveur de documentation selectionné n'est pas dejà utilisé
                if (!ModuleDocumentation.GetDocumentationServerList().Contains(_sadSolution.Name) ||
                    MessageBox.Show(_consoleTextHelper.GetText("errDocIdentifiantExist"),
                           _consoleTextHelper.GetText("titImportDoc"),
                           MessageBoxButtons.YesNo,
                           MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Récupération des paramètres du serveur de documentation
                    string _sImportName = _sadSolution.Name;
                    // Name and type are escaped into the XML text, as are the path and server
                    // name, so a quote, '<' or '&' in them stays valid XML.
                    string _sImportType = _sadSolution.Type;
                    // A new server always starts with an empty label and comment, so its display
                    // name uses the "on server" form.
                    string _sImportLabel = "";
                    // The component path becomes configpath. LoadDocumentationServer reads
                    // "./module/component.doc.path" instead, and this document has no module
                    // element.
                    string _sConfigPath = _sadSolution.GetStringValue("component.doc.path");
                    // Saved as an empty comment element.
                    string _sComment = "";
                    // Récupération du nom du serveur complet qui héberge le serveur de documentation
                    string _sServerName = Server.GetFullHostName(_sadSolution.ServerName, _cfgConfig);

                    //Création du document du Serveur de doc
                    string _sDocImport =
                        "<documentation name=\"" + System.Security.SecurityElement.Escape(_sImportName) + "\" type=\"" + System.Security.SecurityElement.Escape(_sImportType) + "\">" +
                            "<label>" + System.Security.SecurityElement.Escape(_sImportLabel) + "</label>" +
                            "<comment>" + System.Security.SecurityElement.Escape(_sComment) + "</comment>" +
                            "<configpath>" + System.Security.SecurityElement.Escape(_sConfigPath) + "</configpath>" +
                            "<servername>" + System.Security.SecurityElement.Escape(_sServerName) + "</servername>" +
                        "</documentation>";
                    
                    // Sauvegarde de la documentation
                    XmlDocument _xmlDocServer = new XmlDocument();
                    // Parsing happens before the list is changed, so a malformed string throws
                    // before any save.
                    _xmlDocServer.LoadXml(_sDocImport);
                    // Remove before Add replaces an existing entry after the user confirmed
                    // overwriting it; SortedList.Add alone would throw on the duplicate key.
                    ModuleDocumentation.GetDocumentationServerList().Remove(_sadSolution.Name);
                    // This stores the module's own document instance, while the element tag below
                    // gets a separate copy.
                    ModuleDocumentation.GetDocumentationServerList().Add(_sadSolution.Name, _xmlDocServer);
                    // The change is saved at once, before the scope view is updated.
                    ModuleDocumentation.SaveDocumentations();

                    // Maj de la console pour le nouveau serveur de documentation
                    _lstDocumentationElements.Remove(_sadSolution.Name);

                    // Display text is always "name <motOn> fullhost [ID : name]", the same as
                    // CreateElements gives an entry without a label.
                    string _sImportName1 = "[ID : " + _sadSolution.Name + "]";
                    _sImportName1 = _sImportName + " " + _consoleTextHelper.GetText("motOn") +
                                    " " + _sServerName + " " + _sImportName1;

                    // Création de l'élément du Scope de la console Documentation
                    CModuleScopeElement _msElement =
                        new CModuleScopeElement
                            (_sImportName1,(Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "docsrv16.ico", _cfgConfig));

                    // Défini la gestion des évènements pour l'élément
                    _msElement.Select += elem_Select;
                    // The same handlers as the elements built by CreateElements.
                    _msElement.DoubleClick += elem_DoubleClick;
                    // Sauvegarde du doc ds le TAG de l'élément
                    XmlDocument _xmlTag = new XmlDocument();
                    // The tag holds a copy, as in CreateElements.
                    _xmlTag.LoadXml(_xmlDocServer.OuterXml);
                    _msElement.Tag = _xmlTag;

                    // Ajout de l'élément en fin de liste
                    _lstDocumentationElements.Add(_sadSolution.Name, _msElement);

                    // Création des éléments modir
                    CModuleScopeElement[] lstElements = 
                        new CModuleScopeElement[_lstDocumentationElements.Values.Count];
                    // Elements is rebuilt in name order from the sorted list, which can differ
                    // from the order CreateElements gives.
                    _lstDocumentationElements.Values.CopyTo(lstElements, 0);

                    // Maj des éléments affichant la list des solutions
                    elem_DoubleClicked(_msElement);
                    // The new element is selected and its settings pane is loaded before the
                    // element array is replaced.
                    Elements = lstElements;
                }
            }
        }
        #endregion

        #region DelDoc
        ///<summary>
        /// Méthode d'évènement (Clic) pour la suppression d'un server de documentation
        ///</summary>
        public void DelDoc(Object sender, EventArgs e)
        {
            // Récupération de l'élément sélectionné
            IModuleScopeElement _parentElement;
            // Nothing is deleted unless an element is selected and the console accepts clearing
            // its panel; if SetModulePanel returns false, nothing changes.
            _parentElement = GetSelectedElement();
            if (_parentElement != null &&
                _console.SetModulePanel(null))
            {
                // Récupération du documentation 
                string _sDocSerProj = ((XmlDocument)_parentElement.Tag).DocumentElement.Attributes["name"].InnerText;

                // Removal by the name attribute from the selected element's tag. An element whose
                // tag is not a server document, or whose root has no name attribute, throws here.
                ModuleDocumentation.GetDocumentationServerList().Remove(_sDocSerProj);
                // The deletion is saved before the view is updated.
                ModuleDocumentation.SaveDocumentations();

                // Maj de la list Documentation Server
                _lstDocumentationElements.Remove(_sDocSerProj);
                // Remaining elements in name order.
                CModuleScopeElement[] _lstElements = new CModuleScopeElement[_lstDocumentationElements.Values.Count];
                _lstDocumentationElements.Values.CopyTo(_lstElements, 0);


                // Suppression de l'élément courant
                SelectedElement = null;

                // The selection is cleared before Elements is replaced, so it never points at the
                // removed element.
                Elements = _lstElements;

            }
        }
        #endregion

        #region RefreshDoc
        ///<summary>
        /// Méthode d'évènement pour rafraichir la liste des servers de documentation
        ///</summary>
        public void RefreshDoc(Object sender, EventArgs e)
        {
            // Modif du model
            ((ModuleDocumentation)Module).LoadDocumentations();
            // Création des éléments Doc Server
            CreateElements();

            // Refresh du panel courant affiché dans la console si le scope est selectionné
            if (SelectedElement != null)
            {
                // The pane shown for the selected element is reloaded; the first pushed button
                // whose Text matches decides which pane.
                XmlDocument _xmlDocServer = (XmlDocument)GetSelectedElement().Tag;

                // Without a selection this toolbar holds Refresh and Help, neither of which
                // matches the two texts, so nothing reloads.
                foreach (IToolBarButton item in ModuleDocumentation.ModuleToolBar)
                {
                    // Sélection d'un des boutons 
                    //Bouton Serveur de doc
                    if (item.Pushed)
                    {
                        // Comparison against the localized texts given to the buttons in InitMenu.
                        if (item.Text == _consoleTextHelper.GetText("btnConfig"))
                        {
                            // Server settings pane from the selected element's tag.
                            DocumentationCtrl.LoadDocumentationServerResultPane(_xmlDocServer);
                        }
                        //bouton publications
                        else if (item.Text == _consoleTextHelper.GetText("btnPublications"))
                        {
                            // Publications pane from the same tag.
                            DocumentationCtrl.LoadDocsPublicationsResultPane(_xmlDocServer);
                        }
                    }
                }
            }
        }
        #endregion

        #region HelpDoc
        ///<summary>
        /// Méthode d'évènement pour afficher l'aide sur la documentation
        ///</summary>
        public void HelpDoc(Object sender, EventArgs e)
        {
            // Récupération du fichier d'aide en fonction de la langue et OS (Win ou Linux)
            HelpObject _solHelper = (HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig);
            // A null help resource is ignored silently.
            if (_solHelper != null)
            {
                // A new Button is only the parent control for the help call.
                _solHelper.ShowHelpTopic(new Button(), "CONSOLE/SRVDOC.htm");
            }
        }
        #endregion

        #region Gestion des évènements
        /// <summary>
        /// No action without a selection; the selected element's tag is read as the server
        /// document.
        /// </summary>
        private void menuDocumentationServer_Clicked(object sender, EventArgs e)
        {
            if (GetSelectedElement() != null) //Si l'élément Doc Server est selectionné
            {
                // Solution child elements also carry the server document as their tag, so this
                // works for them too.
                XmlDocument _xmlDocServer = (XmlDocument)GetSelectedElement().Tag;
                // Same load that double-clicking a server element does.
                DocumentationCtrl.LoadDocumentationServerResultPane(_xmlDocServer);
            }
            
        }

        /// <summary>
        /// Same guard as the settings handler, but opens the publications pane.
        /// </summary>
        private void menuPublications_Clicked(object sender, EventArgs e)
        {
            if (GetSelectedElement() != null) //Si l'élément Doc Server est selectionné
            {
                XmlDocument _xmlDocServer = (XmlDocument)GetSelectedElement().Tag;
                // Publications pane for the server in the selected tag.
                DocumentationCtrl.LoadDocsPublicationsResultPane(_xmlDocServer);
            }
        }
        #endregion " Méthodes console"

        // Ajout delegue vers le loadServer
        #region LoadDocumentationServer
        public bool LoadDocumentationServer(XmlDocument pxmlDocServer)
        {
            // Controle du chargement du XML du serveur de documentation
            if (DocumentationCtrl.LoadDocumentation(pxmlDocServer))
            {
                //on recupere l'objet serveur
                IServer server = ServerProvider.GetServer(pxmlDocServer.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
                // 35853 - Nom du serveur documentation pas toujours le nom du serveur exe associé
                // intègre le load server
                if (DocumentationCtrl.LoadServer(server, _cfgConfig))
                {
                    // on recupere le sadfsq en fonction de son meaning
                    ISadFsq cl_fst = ClientBuilder.NewSadfsq(server, _cfgConfig);

                    // Login sur le serveur
                    string response = cl_fst.Connect();

                    // Publications are read only after a successful connect; on any other response
                    // the method still returns true, with no message and no Close call.
                    if (response == AdxServer.CST_RESPONSE_OK)
                    {
                        //Modif 30147 -Message dans la liste des publications
                        // + 31837 - pas le bon ancien libellé
                        Console.FastDialog.Alert(IConsoleAlertIcon.Info, _consoleTextHelper.GetText("msgLoadDocPubs"));

                        // Définition du path pour les publications
                        string _sPubFile = pxmlDocServer.DocumentElement.SelectSingleNode("./module/component.doc.path").InnerText;
                        // Publication file path is the component doc path plus the server's
                        // separator and the fixed publish file name.
                        _sPubFile = _sPubFile + cl_fst.PfSeparator +
                                    DocumentationCtrl.CST_PUBLISH_FILENAME;

                        // Test de l'existence du fichier de publication
                        if (((ISadFsq)cl_fst).IsFileExist(_sPubFile) == AdxServer.CST_RESPONSE_OK)
                        {
                            // Get du fichier des publications
                            byte[] _tbRecup;
                            // The file content is returned in _tbRecup; it is used only when the
                            // response is OK.
                            response = ((ISadFsq)cl_fst).GetFile(_sPubFile, out _tbRecup);

                            // Vérification de la validité du Get
                            if (response != AdxServer.CST_RESPONSE_OK)
                            {
                                // A failed read is reported in the status bar and a message box;
                                // the scope tree is left as it was.
                                Console.SetStatusText(_consoleTextHelper.GetText("errGetDocPubs"));
                                // The loading alert is closed before the modal box so it is not
                                // left over the error.
                                Console.FastDialog.CloseAlert();
                                MessageBox.Show
                                (_consoleTextHelper.GetText("errGetDocPubs") + Config.LocalPlatformBr +
                                 response,
                                _consoleTextHelper.GetText("titGetDocPubs"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                // Quand il n'y a aucune publication, on affiche qd meme le server doc
                                //Modif 33118
                                try
                                {
                                    // Création du document des publications
                                    XmlDocument _xmlPub = new XmlDocument();
                                    // Chargement du fichier des publications
                                    System.IO.StreamReader _isr = new System.IO.StreamReader(new System.IO.MemoryStream(_tbRecup));
                                    // StreamReader uses its default UTF-8 detection on the raw
                                    // bytes.
                                    string _sPubFileContent = _isr.ReadToEnd();
                                    // Close is skipped if ReadToEnd throws; the catch below does
                                    // not close the reader.
                                    _isr.Close();

                                    // Malformed XML drops to the catch, which reports
                                    // errLoadDocPubs; the tree is left unchanged.
                                    _xmlPub.LoadXml(_sPubFileContent);

                                    // Définition de la liste des nodes soutions
                                    XmlNodeList _lstSolutionsNode = _xmlPub.SelectNodes("/solutions/solution");
                                    // Récupération de l'élément de la console correspondant à la documentation en cours
                                    CModuleScopeElement _elemDoc = (CModuleScopeElement)_lstDocumentationElements[pxmlDocServer.DocumentElement.Attributes["name"].InnerText];

                                    // S'il y a au moins une solution sauvegardée
                                    if (_lstSolutionsNode.Count > 0)
                                    {
                                        // Création de l'objet de list des solutions
                                        CAdxSolutionList lsnsCurrentSct = ModuleCtrl.getSolutionListDelegate();

                                        // Création de la liste d'élement et affichage de ses derniers
                                        ArrayList lstElements = new ArrayList();
                                        // Each solution node is parsed again as its own document
                                        // for FromXmlDef.
                                        foreach (XmlNode _xmlInNode in _lstSolutionsNode)
                                        {
                                            // Chargement du node en XML
                                            XmlDocument _xmlSolution = new XmlDocument();
                                            // A standalone copy lets FromXmlDef treat the node as
                                            // a document root.
                                            _xmlSolution.LoadXml(_xmlInNode.OuterXml);

                                            // Récupération du type de la solution
                                            IAdxSolution _adxSolution = CAdxSolutionFactory.GetAdxSolutionFromType(
                                                _xmlInNode.Attributes["type"].InnerText, true, _cfgConfig);

                                            //Chargement des paramètres de la solution
                                            _adxSolution.FromXmlDef(_xmlSolution);


                                            //Gestion du nom de la solution
                                            string _sSlvName = "[ID : " + _adxSolution.Name + "]";
                                            // Label shown before the ID when present; otherwise
                                            // only "[ID : name]".
                                            if (!string.IsNullOrEmpty(_adxSolution.Label))
                                            {
                                                _sSlvName = _adxSolution.Label + " " + _sSlvName;
                                            }

                                            // Création de l'élément de la console
                                            CModuleScopeElement _csme =
                                                new CModuleScopeElement(_sSlvName);
                                            // Gestion des évènements pour l'élément
                                            _csme.Select += elemFold_Select;
                                            // Child elements use the folder handlers, so a
                                            // double-click opens publications, not settings.
                                            _csme.DoubleClick += elemFold_DoubleClick;
                                            // Stockage du document du serveur de documentation
                                            _csme.Tag = pxmlDocServer;

                                            // Changement d'icone selon le type d'object
                                            if (lsnsCurrentSct.Contains(_adxSolution.Name)
                                                    && ((IAdxSolution) lsnsCurrentSct[_adxSolution.Name]).Server ==
                                                    _adxSolution.Server)
                                            {
                                                // The product icon is used only when a local
                                                // solution has the same name on the same server;
                                                // otherwise the element gets the locked icon.
                                                _csme.ElementIcon = ModuleCtrl.GetProductIcon(_adxSolution.Type,
                                                                                              true, _cfgConfig);
                                            }
                                            else // La solution courante n'existe pas en localhost
                                            {
                                                // Also used when the name matches locally but the
                                                // server differs.
                                                _csme.ElementIcon =
                                                    (Icon)
                                                    ResourceHelper.GetResource(ResourceTypes.ICON,
                                                                                 "appliverrou16.ico", _cfgConfig);
                                            }

                                            // Ajout de l'élément en fin de liste
                                            lstElements.Add(_csme);
                                        }

                                        // Chargement de l'élément
                                        _elemDoc.Childs = (CModuleScopeElement[])lstElements.ToArray(typeof(CModuleScopeElement));
                                        // The server node is expanded so the loaded solutions are
                                        // visible.
                                        _elemDoc.Expanded = true;

                                        // Création des éléments modir
                                        CModuleScopeElement[] _lstElements =
                                            new CModuleScopeElement[_lstDocumentationElements.Values.Count];
                                        // Elements is rebuilt from the sorted list so the tree
                                        // picks up the new children.
                                        _lstDocumentationElements.Values.CopyTo(_lstElements, 0);

                                        // Affichage de l'élément doc sélectionné
                                        SelectedElement = _elemDoc;
                                        // SelectedElement is set both before and after Elements is
                                        // replaced, so the selection is applied again after the
                                        // rebuild.
                                        Elements = _lstElements;

                                        // Affichage de l'élément doc sélectionné
                                        SelectedElement = _elemDoc;
                                    }
                                    else // Dans le cas de 0 solution, affichage de la Doc
                                    {
                                        // Old children are cleared so a server that now has no
                                        // publication shows no stale solutions.
                                        _elemDoc.Childs = null;

                                        // Affichage de l'élément doc sélectionné
                                        SelectedElement = _elemDoc;

                                        // Création des éléments modir
                                        ArrayList _arrElement = new ArrayList(_lstDocumentationElements.Values);
                                        // Same sorted order as the non-empty case.
                                        Elements = (CModuleScopeElement[])_arrElement.ToArray(typeof(CModuleScopeElement));
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Any failure while parsing or building elements is reported
                                    // here; nothing is rethrown and the method still returns true.
                                    Console.FastDialog.CloseAlert();
                                    Console.SetStatusText(_consoleTextHelper.GetText("errLoadDocPubs"));
                                    MessageBox.Show
                                    (_consoleTextHelper.GetText("errLoadDocPubs") + Config.LocalPlatformBr + e.Message,
                                     _consoleTextHelper.GetText("titGetDocPubs"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                        // Déconnection du serveur
                        cl_fst.Close();
                        Console.FastDialog.CloseAlert();

                    }
                }
            }
            else
            {
                // False only when the server document fails to load; every later failure still
                // gives true.
                return false;
            }
            // True also when LoadServer fails or the publication file is missing.
            return true;
        }
        #endregion

        // Ajout des méthodes de selection pour gérer les folders Doc

        #region Gestion des évènements Doc Server Folder
        private void elemFold_DoubleClick(Object sender, EventArgs e)
        {
            // On passe en parametre l'element sur le quel l'utilisateur vient de double cliquer
            elemFold_DoubleClicked((IModuleScopeElement)sender);
        }

        /// <summary>
        /// Select first so the menus match the element, then show publications from the server
        /// document in the tag.
        /// </summary>
        private void elemFold_DoubleClicked(IModuleScopeElement pElem)
        {
            elem_Selectionned(pElem);
            //31949 - appelle la méthode de LoadDocPublication reference anciennes
            DocumentationCtrl.LoadDocsPublicationsResultPane((XmlDocument)pElem.Tag);
        }

        /// <summary>
        /// Cancel arguments are not used, so a selection is never refused.
        /// </summary>
        private void elemFold_Select(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            elemFold_Selectionned((IModuleScopeElement)sender);
        }

        /// <summary>
        /// Same as elem_Selectionned; kept separate for folder elements.
        /// </summary>
        private void elemFold_Selectionned(IModuleScopeElement pElem)
        {
            SelectedElement = pElem;

            //mettre a jour le contenu des menus
            // Affichage des des sous menus du menu principal quand un  élement est selectionné
            InitMenu();
        }
        #endregion

        #region Gestion des évènements Doc Server Element
        /// <summary>
        /// Handler for server elements only; solution children use elemFold_DoubleClick.
        /// </summary>
        private void elem_DoubleClick(Object sender, EventArgs e)
        {
            // On passe en parametre l'element sur le quel l'utilisateur vient de double cliquer
            elem_DoubleClicked((IModuleScopeElement)sender);
        }

        /// <summary>
        /// Selection and menu rebuild happen before the settings pane is loaded.
        /// </summary>
        private void elem_DoubleClicked(IModuleScopeElement pElem)
        {
            elem_Selectionned(pElem);
            DocumentationCtrl.LoadDocumentationServerResultPane((XmlDocument)pElem.Tag);
        }

        /// <summary>
        /// As for folders, the cancel argument is ignored.
        /// </summary>
        private void elem_Select(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            elem_Selectionned((IModuleScopeElement)sender);
        }

        /// <summary>
        /// Every selection rebuilds the menus and toolbars, because InitMenu branches on whether an
        /// element is selected.
        /// </summary>
        private void elem_Selectionned(IModuleScopeElement pElem)
        {
            SelectedElement = pElem;

            //mettre a jour le contenu des menus
            // Affichage des des sous menus du menu principal quand un  élement est selectionné
            InitMenu();
        }
        #endregion
        #endregion

        #endregion

    }
}
