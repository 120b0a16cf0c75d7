using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Solution.Forms;
using BeldeLix.Console.Traces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace BeldeLix.Console.Solution
{
    /// <summary>
    /// This class represents the Scope Pane of the solutions module. 
    /// </summary>
    public class SolutionScopePane : CModuleScopePane
    {

        #region Attributes

        /// <summary>
        /// The configuration reference
        /// </summary>
        private readonly Config _cfgConfig;

        /// <summary>
        /// The resource helper reference
        /// </summary>
        private readonly IText _consoleTextHelper;

        /// <summary>
        /// The trace helper reference
        /// </summary>
        private readonly ITrace _traceHelper;

        /// <summary>
        /// The list solution elements
        /// </summary>
        private SortedList _lstSolutionsElements = new SortedList();

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SolutionScopePane"/> class.
        /// </summary>
        /// <param name="pConfig">The p configuration.</param>
        public SolutionScopePane(Config pConfig)
        {
            // The text helper and trace helper both come from the configuration passed in, so that
            // configuration must be fully set up before this pane is built.
            _cfgConfig = pConfig;
            _consoleTextHelper = ResourceHelper.GetText(_cfgConfig);
            _traceHelper = pConfig.MODULETRACE;
        }
        #endregion

        #region Override and Special Methods
        /// <summary>
        /// Gets or sets the module.
        /// </summary>
        /// <value>The module.</value>
        public override IModule Module
        {
            get
            {
                return base.Module;
            }

            set
            {
                base.Module = value;
                // Setting the module rebuilds the menus at once, because InitMenu reads
                // Module.ModuleText and writes to ModuleSolution.
                InitMenu();
            }
        }

        /// <summary>
        /// Gets or sets the module solution.
        /// </summary>
        /// <value>The module solution.</value>
        public ModuleSolution ModuleSolution
        {
            // The cast assumes Module was set to a ModuleSolution. Any other module type makes
            // this getter throw InvalidCastException.
            get { return (ModuleSolution)Module; }
            set { Module = value; }
        }

        /// <summary>
        /// Gets or sets the solution control.
        /// </summary>
        /// <value>The solution control.</value>
        // ReSharper disable once InconsistentNaming
        public virtual SolutionCtrl SolutionCtrl { get; set; }

        /// <summary>
        /// Initializes the menu.
        /// </summary>
        public void InitMenu()
        {
            // The menu and toolbar are rebuilt from scratch on every call, so their contents
            // always match the current selection. The global actions come first.
            ArrayList lstTopEntries = new ArrayList();
            ArrayList lstTopToolBar = new ArrayList();
            // Gestion du menu global
            // New Solution
            var cmdNew = new CMenuEntry(_consoleTextHelper.GetText("mnuNewSolution"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "solution16new.ico", _cfgConfig), NewSolution); //$NON-NLS-1$ //$NON-NLS-2$
            // Import Solution
            var cmdImport = new CMenuEntry(_consoleTextHelper.GetText("mnuImportSolution"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "solution16import.ico", _cfgConfig), ImportSolution); //$NON-NLS-1$ //$NON-NLS-2$
            // Del solution
            var cmdDel = new CMenuEntry(_consoleTextHelper.GetText("mnuSupprSolution"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "solution16del.ico", _cfgConfig), DelSolution);   //$NON-NLS-1$ //$NON-NLS-2$
            // Separateur
            var cmdSep = new CMenuEntry { Separator = true };
            // Refresh  help
            var cmdRefresh = new CMenuEntry(_consoleTextHelper.GetText("mnuRefreshSolution"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), RefreshSolution); //$NON-NLS-1$ //$NON-NLS-2$
            // Help solution
            var cmdHelp = new CMenuEntry(Module.ModuleText);
            lstTopEntries.Add(cmdNew);
            lstTopEntries.Add(cmdImport);
            lstTopEntries.Add(cmdDel);
            lstTopEntries.Add(cmdSep);

            // Boutons D'actions - New/Import/Supr/Sep/Refresh
            // New
            CToolBarButton btnAdd = new CToolBarButton(
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "solution32new.ico", _cfgConfig), NewSolution)
            {
                ToolTipText = _consoleTextHelper.GetText("tipAddSolution"),
                Text = _consoleTextHelper.GetText("btnAddSolution")
            }; //$NON-NLS-1$ //$NON-NLS-2$

            // Import
            CToolBarButton btnImport = new CToolBarButton(
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "ConsoleImport32.ico", _cfgConfig), ImportSolution)
            {
                ToolTipText = _consoleTextHelper.GetText("tipImportSolution"),
                Text = _consoleTextHelper.GetText("btnImportSolution")
            }; //$NON-NLS-1$ //$NON-NLS-2$

            // Supr
            CToolBarButton btnDel = new CToolBarButton(
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "solution16del.ico", _cfgConfig), DelSolution)
            {
                ToolTipText = _consoleTextHelper.GetText("tipDelSolution"),
                Text = _consoleTextHelper.GetText("btnDelSolution")
            }; //$NON-NLS-1$ //$NON-NLS-2$

            // Sep
            CToolBarButton btnSep = new CToolBarButton { Separator = true };

            // Refresh
            CToolBarButton btnRefresh = new CToolBarButton(
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), RefreshSolution)
            {
                ToolTipText = _consoleTextHelper.GetText("tipRefreshSolution")
            }; //$NON-NLS-1$ //$NON-NLS-2$

            // Help
            CToolBarButton btnHelp = new CToolBarButton(
                (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig), HelpSolution)
            {
                ToolTipText = _consoleTextHelper.GetText("tipHelpSolution")
            }; //$NON-NLS-1$ //$NON-NLS-2$

            lstTopToolBar.Add(btnAdd);
            lstTopToolBar.Add(btnImport);
            lstTopToolBar.Add(btnDel);
            lstTopToolBar.Add(btnSep);

            // Gestion du menu de données applicatives
            if (GetSelectedElement() != null)
            {
                // Recuperation solution
                IAdxSolution adxSol = (IAdxSolution)GetSelectedElement().Tag;

                // Solution - Application
                // Menu - Solution
                var cmdSolutionAffichage = new CMenuEntry(_consoleTextHelper.GetText("mnuSolAff"), ModuleCtrl.GetProductIconSmall(adxSol.Type, _cfgConfig), MenuSolution_Clicked); //$NON-NLS-1$ //$NON-NLS-2$

                // Bouton - Solution
                var btnShowSol = new CToolBarButton(ModuleCtrl.GetProductIconLarge(adxSol.Type, _cfgConfig),
                    MenuSolution_Clicked)
                {
                    ToolTipText = _consoleTextHelper.GetText("tbcDataAppli"),
                    Text = _consoleTextHelper.GetText("btnDataAppli"),
                    Childs = new List<CToolBarButton>()
                }; //$NON-NLS-1$ //$NON-NLS-2$

                // SI en mode debug	&& 
                // Nouper tous les servers de la solutions si different du server princ
                if (Config.GDEBUG && adxSol != null && (adxSol.Hostnames?.Count ?? 0) >= 1)
                {
                    foreach (string hostname in adxSol.Hostnames)
                    {
                        if (!string.IsNullOrEmpty(hostname) &&
                            !hostname.Equals(adxSol.Server, StringComparison.InvariantCultureIgnoreCase))
                        {
                            var cmdSolutionHostname = new CMenuEntry(hostname, ModuleCtrl.GetProductIconSmall(adxSol.Type, _cfgConfig), MenuSolutionHostname_Clicked);

                            // Each host gets both a menu entry and a toolbar button. The button is
                            // also listed under the solution button's Childs.
                            lstTopEntries.Add(cmdSolutionHostname);

                            var scopeToolHostname = new CToolBarButton(ModuleCtrl.GetProductIconLarge(adxSol.Type, _cfgConfig),
                                MenuSolutionHostname_Clicked)
                            {
                                ToolTipText = hostname,
                                Text = hostname,
                                Tag = hostname
                            };

                            btnShowSol.Childs.Add(scopeToolHostname);
                            lstTopToolBar.Add(scopeToolHostname);
                        }
                    }
                }

                // Runtimes 
                // Menu Runtime
                var cmdRuntimeAffichage = new CMenuEntry(_consoleTextHelper.GetText("mnuAffRuns"), //$NON-NLS-1$ //$NON-NLS-2$
                    (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "services16.ico", _cfgConfig), MenuRuntimes_Clicked); //$NON-NLS-1$

                // Bouton Runtime
                var btnShowRuntime = new CToolBarButton(
                     (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "services32.ico", _cfgConfig), MenuRuntimes_Clicked)
                {
                    ToolTipText = _consoleTextHelper.GetText("tbcRuntimes"), Text = _consoleTextHelper.GetText("tbcRuntimes")
                }; //$NON-NLS-1$

                // Syracuse
                // Menu Syracuse
                new CMenuEntry(_consoleTextHelper.GetText("tbcSyracuses"), //$NON-NLS-1$ //$NON-NLS-2$
                    (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "syracuses.ico", _cfgConfig), MenuSyracuse_Clicked);

                // Bouton Syracuse
                var btnShowSyracuse = new CToolBarButton(
                     (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "syracuses.ico", _cfgConfig), MenuSyracuse_Clicked)
                {
                    ToolTipText = _consoleTextHelper.GetText("tbcSyracuses"),
                    Text = _consoleTextHelper.GetText("tbcSyracuses")
                };

                // Maintenance
                // Menu Maintenance
                var cmdMaintenanceAffichage = new CMenuEntry(_consoleTextHelper.GetText("tbcMaintenance"), //$NON-NLS-1$ //$NON-NLS-2$
                    (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "install32.ico", _cfgConfig), MenuMaintenance_Clicked);

                // Bouton Maintenance
                var btnShowMaintenance = new CToolBarButton(
                     (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "install32.ico", _cfgConfig), MenuMaintenance_Clicked)
                {
                    ToolTipText = _consoleTextHelper.GetText("tbcMaintenance"),
                    Text = _consoleTextHelper.GetText("tbcMaintenance")
                };

                // Script
                // Menu Script
                var cmdScriptAffichage = new CMenuEntry(_consoleTextHelper.GetText("mnuAffScripts"), //$NON-NLS-1$ //$NON-NLS-2$
                    (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "dbfiles16.ico", _cfgConfig), MenuScripts_Clicked);

                // Bouton Script
                var btnShowScript = new CToolBarButton(
                     (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "dbfiles32.ico", _cfgConfig), MenuScripts_Clicked)
                {
                    ToolTipText = _consoleTextHelper.GetText("tbcScripts"),
                    Text = _consoleTextHelper.GetText("tbcScripts")
                };

                lstTopEntries.Add(cmdSolutionAffichage);
                lstTopEntries.Add(cmdRuntimeAffichage);
                lstTopEntries.Add(cmdScriptAffichage);

                lstTopToolBar.Add(btnShowSol);
                lstTopToolBar.Add(btnShowRuntime);
                lstTopToolBar.Add(btnShowScript);

                // Solution d'intégration - Registre solution, Edition xml
                // Menu - Properties
                var cmdSolProperties = new CMenuEntry(_consoleTextHelper.GetText("mnuPropSol"), //$NON-NLS-1$ ;
                    (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "install16.ico", _cfgConfig), MenuProps_Clicked);

                // Menu - XML
                var cmdSolXmlEdit = new CMenuEntry(_consoleTextHelper.GetText("mnuEditSol"), //$NON-NLS-1$ ;
                    (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "xml16.ico", _cfgConfig), MenuEditSol_Clicked);

                // Le menu link et les dossiers ne sont pas affichés pour les soluctions de type programmation
                if (adxSol.Type != "BI")
                {
                    // Links (Liens vers boa et endpoint)
                    // Menu Links
                    var cmdLinkAffichage = new CMenuEntry(_consoleTextHelper.GetText("mnuAffLinks"), //$NON-NLS-1$ 
                        (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "serverlink16.ico", _cfgConfig), MenuLinks_Clicked);

                    // Bouton Links
                    var btnShowLinks = new CToolBarButton(
                        (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "serverlink32.ico", _cfgConfig), MenuLinks_Clicked)
                    {
                        ToolTipText = _consoleTextHelper.GetText("tbcLinkServer"),
                        Text = _consoleTextHelper.GetText("btnLinkServer")
                    };

                    // Foler
                    // Menu Links
                    var cmdFolderAffichage = new CMenuEntry(_consoleTextHelper.GetText("mnuAffFolders"), //$NON-NLS-1$ 
                        (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "lstfld16.ico", _cfgConfig), MenuFolders_Clicked);

                    // Bouton Links
                    var btnShowFolders = new CToolBarButton(
                        (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "folders32.ico", _cfgConfig), MenuFolders_Clicked)
                    {
                        ToolTipText = _consoleTextHelper.GetText("tbcFolders"),
                        Text = _consoleTextHelper.GetText("btnFolders")
                    };

                    lstTopEntries.Add(cmdLinkAffichage);
                    lstTopEntries.Add(cmdFolderAffichage);

                    lstTopToolBar.Add(btnShowLinks);
                    lstTopToolBar.Add(btnShowFolders);
                }

                // cmdSep is the same instance added at several positions in the list.
                lstTopEntries.Add(cmdSep);
                lstTopEntries.Add(cmdSolProperties);
                lstTopEntries.Add(cmdSolXmlEdit);
                lstTopEntries.Add(cmdMaintenanceAffichage);
                lstTopEntries.Add(cmdSep);
                lstTopEntries.Add(cmdRefresh);
            }
            // Autres cas
            else
            {
                lstTopEntries.Add(cmdRefresh);
                lstTopToolBar.Add(btnRefresh);
                lstTopToolBar.Add(btnSep);
                lstTopToolBar.Add(btnHelp);
            }
            // Menu complet
            // Recuperation actions de la toolbar
            ModuleSolution.ModuleToolBar = (CToolBarButton[])lstTopToolBar.ToArray(typeof(CToolBarButton));
            // Ajout de l'action contextuelle
            ScopeSmallToolBar = new[] { btnAdd, btnImport, btnDel, btnSep, btnRefresh, btnSep, btnHelp };
            // Menu contextuel
            cmdHelp.Childs = (CMenuEntry[])lstTopEntries.ToArray(typeof(CMenuEntry));
            // All entries are nested under one top menu that takes the module's text.
            ModuleSolution.ModuleMenu = new[] { cmdHelp };
            // Reaffichage de la toolbar
            ActionToolBar = ModuleSolution.ModuleToolBar;
        }

        /// <summary>
        /// Creates the elements.
        /// </summary>
        public void CreateElements()
        {
            // Liste des elements à conserver ou affiche apres le chgt
            // SOlutionElem, ShowSol, ShowRuntime, ShowScripts
            var lstNewSolutionsElements = new SortedList();

            // Recuperation de l'element seclectionné une fois la solution à ete mise a jours
            IModuleScopeElement lastSelectedElement = GetSelectedElement();
            IAdxSolution currentSolution = null;
            if (lastSelectedElement != null)
            {
                currentSolution = (IAdxSolution)lastSelectedElement.Tag;
            }
            foreach (IAdxSolution adxSol in ((ModuleSolution)Module).GetSolutionList().Values)
            {

                // Le scope element de base
                var optSolutionElem = GetStdElement(adxSol);

                // if the solution already exists (case of reload) : keep the object to avoid the problem the expanded state is not preserved
                if (_lstSolutionsElements.ContainsKey(adxSol.Name))
                {
                    CModuleScopeElement existingElem = (CModuleScopeElement)_lstSolutionsElements[adxSol.Name];
                    if (existingElem != null)
                    {
                        optSolutionElem.Expanded = existingElem.Expanded;
                    }
                }
                // If the previous selected solution is still in the list
                if (currentSolution != null && currentSolution.Name == adxSol.Name)
                {
                    SelectedElement = optSolutionElem;
                }
                // Adding actual element to a list for affect
                lstNewSolutionsElements.Add(adxSol.Name, optSolutionElem);
            }

            // The old list is cleared only after the new one is complete, so the Expanded lookups
            // above can still read the previous elements.
            _lstSolutionsElements.Clear();
            _lstSolutionsElements = lstNewSolutionsElements;

            // Add Element to Module for show in ScopeTree
            ArrayList lstActualSolutionsElement = new ArrayList(lstNewSolutionsElements.Values);
            // SortedList keeps its values ordered by solution name, so the tree lists solutions
            // alphabetically by ID, not in file order.
            Elements = (CModuleScopeElement[])lstActualSolutionsElement.ToArray(typeof(CModuleScopeElement));

        }

        /// <summary>
        /// Gets the standard element.
        /// </summary>
        /// <param name="padxSol">The padx sol.</param>
        /// <returns>CModuleScopeElement.</returns>
        public CModuleScopeElement GetStdElement(IAdxSolution padxSol)
        {
            string name = padxSol.Name;
            string type = padxSol.Type;
            string label = padxSol.Label;
            string host = padxSol.Server;

            // Manage the short dns name instead Full hostname
            if (!Server.IsValidDomainName(padxSol.Server))
            {
                host = Server.GetFullHostName(padxSol.Server, _cfgConfig);
            }
            padxSol.Server = host;

            // Recuperation de l'icone de base
            Icon ico = ModuleCtrl.GetProductIconSmall(type, _cfgConfig);
            // Recuperation du text
            string gText = string.Format("[ID : {0}]", name);//$NON-NLS-1$
            // With a label the text becomes "Label [ID : name]", for example "Prod [ID : X3PROD]".
            // Without one it is just "[ID : X3PROD]".
            if (!string.IsNullOrEmpty(label))
            {
                gText = label + " " + gText;
            }

            // Construction del elem
            CModuleScopeElement result = new CModuleScopeElement(gText, ico);
            // Every element built here opens the solution summary on double-click. Folder, runtime
            // and link nodes attach their own double-click handlers.
            result.Select += Elem_Select;
            result.DoubleClick += Elem_DoubleClick;

            // Ajout du pointeur vers element courrant
            result.Tag = padxSol;
            return result;
        }

        /// <summary>
        /// Handles the DoubleClick event of the ElemShowSolution control.
        /// </summary>
        /// <param name="pElem">The p elem.</param>
        private void Elem_DoubleClickedRuntime(IModuleScopeElement pElem)
        {
            // Selection du noeud
            Elem_Selectionned(pElem);

            // Recuperation solution courrante
            IAdxSolution adxSol = (IAdxSolution) pElem.Tag;

            // Ajout des datas
            SolutionCtrl.LoadRuntimesResultPane(adxSol);
        }

        /// <summary>
        /// Elems the show folder.
        /// </summary>
        /// <param name="pElem">The p elem.</param>
        private void Elem_DoubleClickedFolder(IModuleScopeElement pElem)
        {
            // Selection du noeud
            Elem_Selectionned(pElem);

            // Recuperation solution courrante
            IAdxSolution adxSol = (IAdxSolution)pElem.Tag;

            // Ajout des datas
            SolutionCtrl.LoadFoldersResultPane(adxSol);
        }

        /// <summary>
        /// Handles the DoubleClickLinked event of the Element control.
        /// </summary>
        /// <param name="pElem">The p elem.</param>
        private void Elem_DoubleClickedLinked(IModuleScopeElement pElem)
        {
            // Selection du noeud
            Elem_Selectionned(pElem);

            // Recuperation solution courrante
            IAdxSolution adxSol = (IAdxSolution)pElem.Tag;

            // Ajout des datas
            SolutionCtrl.LoadLinkedResultPane(adxSol);
        }

        /// <summary>
        /// Handles the <see cref="E:DoubleClickedFolder" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Elem_DoubleClickFolder(object sender, EventArgs e)
        {
            IModuleScopeElement pElem = (IModuleScopeElement)sender;
            Elem_DoubleClickedFolder(pElem);
        }

        /// <summary>
        /// Handles the <see cref="E:DoubleClickedLinked" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Elem_DoubleClickLinked(object sender, EventArgs e)
        {
            IModuleScopeElement pElem = (IModuleScopeElement)sender;
            Elem_DoubleClickedLinked(pElem);
        }

        /// <summary>
        /// Handles the DoubleClick event of the ElemShowRuntime control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Elem_DoubleClickRuntime(object sender, EventArgs e)
        {
            IModuleScopeElement pElem = (IModuleScopeElement)sender;
            Elem_DoubleClickedRuntime(pElem);
        }

        /// <summary>
        /// Handles the DoubleClick event of the Elem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Elem_DoubleClick(object sender, EventArgs e)
        {
            IModuleScopeElement pElem = (IModuleScopeElement)sender;
            Elem_DoubleClicked(pElem);
        }

        /// <summary>
        /// Handles the DoubleClick event of the Elem control.
        /// </summary>
        /// <param name="pElem">The element.</param>
        private void Elem_DoubleClicked(IModuleScopeElement pElem)
        {
            // Selection du noeud
            Elem_Selectionned(pElem);

            // Recuperation solution courrante
            IAdxSolution adxSol = (IAdxSolution)pElem.Tag;

            // Ajout des datas
            SolutionCtrl.LoadSolutionResultPane(adxSol);
        }

        /// <summary>
        /// Handles the Select event of the Elem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelEventArgs" /> instance containing the event data.</param>
        private void Elem_Select(object sender, CancelEventArgs e)
        {
            IModuleScopeElement optElem = (IModuleScopeElement)sender;
            // Selection du noeud
            Elem_Selectionned(optElem);
        }

        /// <summary>
        /// Elems the selectionned.
        /// </summary>
        /// <param name="pElem">The p elem.</param>
        private void Elem_Selectionned(IModuleScopeElement pElem)
        {
            // The selection is set before InitMenu runs, because InitMenu builds its entries from
            // GetSelectedElement.
            SelectedElement = pElem;
            InitMenu();
        }

        /// <summary>
        /// Loads the solution.
        /// </summary>
        /// <param name="padxSol">The padx sol.</param>
        /// <returns></returns>
        public bool LoadSolution(IAdxSolution padxSol)
        {
            _traceHelper.Debug($"{MethodBase.GetCurrentMethod().Name}: " + $"[padxSol=\"{padxSol}\"]");

            bool valret = SolutionCtrl.LoadSolution(padxSol);
            if (valret)
            {
                // The element is looked up by name, so the solution must already be in
                // _lstSolutionsElements, either from CreateElements, NewSolution or
                // ImportSolution.
                var cs = (CModuleScopeElement)_lstSolutionsElements[padxSol.Name];
                var targetElementChilds = new List<CModuleScopeElement>();

                // SelectedIdName is set only when the controller reports success.
                ModuleSolution.SelectedIdName = padxSol.Name;

                string elementText = $"[ID : {padxSol.Name}]";
                if (padxSol.Label != null && padxSol.Label != "")
                {
                    elementText = padxSol.Label + " " + elementText;
                }
                // The label is rebuilt here because the load may have changed Label, and the
                // element keeps the text it was created with.
                cs.ElementText = elementText;

                // Ajout des elements du scope tree - Bases de données
                AddDatabaseComponent(padxSol, targetElementChilds);
                // Ajout des elements du scope tree - Application
                AddApplicationComponent(padxSol, targetElementChilds);
                // Ajout des elements du scope tree - Runtimes
                // prepare la liste des runtimes à afficher.
                AddRuntimesComponents(padxSol, targetElementChilds);
                // traitement des test runtime
                AddTestRuntimes(padxSol, targetElementChilds);
                // Ajout des elements du scope tree - Syracuse
                AddSyracuseComponent(padxSol, targetElementChilds);
                // Ajout des elements du scope tree - Autres (Posteport, Ream,...)
                AddOtherComponents(padxSol, targetElementChilds);

                // Set and expand keeping childs items
                cs.Childs = targetElementChilds.ToArray();
                cs.Expanded = true;

                var lstActualSolutionElements = new CModuleScopeElement[_lstSolutionsElements.Values.Count];
                _lstSolutionsElements.Values.CopyTo(lstActualSolutionElements, 0);

                // The solution node is selected before Elements is reassigned, so the refreshed
                // tree comes back with this node as the current one.
                SelectedElement = cs;
                Elements = lstActualSolutionElements;

                // A comment made only of whitespace does not open a message box.
                if (!string.IsNullOrEmpty(padxSol.Comment?.Trim()))
                {
                    MessageBox.Show(padxSol.Comment, padxSol.Label, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            return valret;
        }

        /// <summary>
        /// Adds the database component.
        /// </summary>
        /// <param name="padxSol">The padx sol.</param>
        /// <param name="lstChildElem">The list child elem.</param>
        private void AddDatabaseComponent(IAdxSolution padxSol, List<CModuleScopeElement> lstChildElem)
        {
            // Creation des element de l'arbre de scope
            string gText = ServerProvider.GetServer(padxSol.ComponentDatabase.ServerName, _cfgConfig).GetHostName() + " - " + padxSol.ComponentDatabase.Name;
            Icon curIco = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "bd16.ico", _cfgConfig);
            CModuleScopeElement optElem = new CModuleScopeElement(gText, curIco);
            optElem.Select += Elem_Select;
            optElem.DoubleClick += Elem_DoubleClick;
            optElem.Tag = padxSol;
            lstChildElem.Add(optElem);
        }

        /// <summary>
        /// Adds the application components.
        /// </summary>
        /// <param name="padxSol">The padx sol.</param>
        /// <param name="lstChildElem">The list child elem.</param>
        private void AddApplicationComponent(IAdxSolution padxSol, List<CModuleScopeElement> lstChildElem)
        {
            // Label
            string gText = ServerProvider.GetServer(padxSol.ComponentApplication.ServerName, _cfgConfig).GetHostName() + " - " + padxSol.ComponentApplication.Name;
            // Icone
            Icon curIco = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "appli16.ico", _cfgConfig);
            // Construction de l'item
            CModuleScopeElement optElem = new CModuleScopeElement(gText, curIco);
            optElem.Select += Elem_Select;
            optElem.DoubleClick += Elem_DoubleClick;
            optElem.Tag = padxSol;
            // Gestion des dossiers de l'application
            optElem.Childs = LoadFoldersElements(padxSol);
            optElem.Expanded = true;
            lstChildElem.Add(optElem);
        }

        private void AddSyracuseComponent(IAdxSolution padxSol, List<CModuleScopeElement> lstChildElem)
        {
            // A solution without the web component simply has no node for it.
            if (padxSol.ComponentSyracuse == null)
            {
                return;
            }
            // Label
            string gText = ServerProvider.GetServer(padxSol.ComponentSyracuse.ServerName, _cfgConfig).GetHostName() + " - " + padxSol.ComponentSyracuse.Name;
            // Icone
            Icon curIco = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "syracuse.ico", _cfgConfig);
            // Construction de l'item
            CModuleScopeElement optElem = new CModuleScopeElement(gText, curIco);
            optElem.Select += Elem_Select;
            optElem.DoubleClick += Elem_DoubleClick;
            optElem.Tag = padxSol;
            lstChildElem.Add(optElem);
        }

        /// <summary>
        /// Adds the other components.
        /// </summary>
        /// <param name="padxSol">The padx sol.</param>
        /// <param name="lstChildElem">The list child elem.</param>
        private void AddOtherComponents(IAdxSolution padxSol, List<CModuleScopeElement> lstChildElem)
        {
            // Ajout des autres noeuds
            foreach (IAdxComponent curadxCp in padxSol.Components)
            {
                // Families already drawn by the dedicated methods are skipped, so each component
                // appears only once in the tree. The comparison is case-sensitive.
                List<string> families = new List<string> { "RUNTIME", "APPLICATION", "DATABASE", "SYRACUSE" };
                if (!families.Contains(curadxCp.Family))
                {
                    // Nom du server
                    string gText = ServerProvider.GetServer(curadxCp.ServerName, _cfgConfig).GetHostName();

                    // Nom du composant
                    gText = gText + " - " + curadxCp.Name;

                    // Special case for the report solution
                    if (curadxCp.Family == "REPORT")
                    {
                        // Nom du solution Report profile
                        gText = $"{gText} ({(string.IsNullOrEmpty(curadxCp.GetStringValue("report.service.adxsolsprof")) ? "DEFAULT" : curadxCp.GetStringValue("report.service.adxsolsprof"))} - {curadxCp.GetStringValue("report.service.printport")})";
                    }

                    // Nom du composant
                    Icon curIco = ModuleCtrl.GetComponentIco(curadxCp.Family, curadxCp.Type, CAdxComponentStatus.ACTIVE, _cfgConfig);

                    // Construction Element
                    CModuleScopeElement optElem = new CModuleScopeElement(gText, curIco);
                    optElem.Select += Elem_Select;
                    // These nodes open the links pane on double-click, not the solution summary.
                    optElem.DoubleClick += Elem_DoubleClickLinked;
                    optElem.Tag = padxSol;
                    lstChildElem.Add(optElem);
                }
            }
        }

        /// <summary>
        /// Adds the runtimes components.
        /// </summary>
        /// <param name="padxSol">The padx sol.</param>
        /// <param name="lstChildElem">The list child elem.</param>
        private void AddRuntimesComponents(IAdxSolution padxSol, List<CModuleScopeElement> lstChildElem)
        {
            string gText = ServerProvider.GetServer(padxSol.DefaultMainRuntimeComponent.ServerName, _cfgConfig).GetHostName();
            // FULL runtimes are grouped by the port of the default main runtime, not by the port
            // of the MAIN component found in the loop.
            string adxPort = padxSol.DefaultMainRuntimeComponent.GetStringValue("runtime.adxd.adxport");
            // This label is built only for the default element. That element never receives a Tag
            // or handlers and is never added to the list, so it shows nothing when no MAIN
            // component exists.
            gText = gText + " - " + padxSol.DefaultMainRuntimeComponent.Name + " (" + adxPort + ")";
            Icon curIco = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "main16.ico", _cfgConfig);

            // Recuperation du runtime principal
            CModuleScopeElement optRuntimeElem = new CModuleScopeElement(gText, curIco);

            // Recuperation des runtimes fulls
            List<CModuleScopeElement> fullElemActual = new List<CModuleScopeElement>();

            // Gestion de l'arbre de scope
            foreach (IAdxComponent curadxCp in padxSol.Components)
            {
                // Each MAIN component replaces optRuntimeElem. When there are several MAIN
                // components, only the last one receives the FULL children gathered in this loop.
                if (curadxCp.Type == "MAIN")
                {
                    // Recuperation du runtime principal
                    optRuntimeElem = new CModuleScopeElement(curadxCp.ServerName + " - " + curadxCp.Name + " (" + curadxCp.Type + " - " + curadxCp.GetStringValue("runtime.adxd.adxport") + ")", curIco);
                    optRuntimeElem.Tag = padxSol;
                    optRuntimeElem.Select += Elem_Select;
                    optRuntimeElem.DoubleClick += Elem_DoubleClickRuntime;
                    lstChildElem.Add(optRuntimeElem);

                    // Lecture des pre-requis
                    var prereq = SolutionCtrl.GetRequirements(curadxCp.Family, curadxCp.Type, padxSol);
                    // Requirements are loaded and stored on the component only for MAIN runtimes.
                    // TEST and FULL runtimes are not given any here.
                    curadxCp.Requirements = prereq;
                }
                // Recuperation des FULL si == ADXPORT du MAIN
                else if (curadxCp.Type == "FULL" && curadxCp.GetStringValue("runtime.adxd.adxport") == adxPort)
                {
                    // Ajout MAIN
                    string name = ServerProvider.GetServer(curadxCp.ServerName, _cfgConfig).GetHostName();
                    string port = curadxCp.GetStringValue("runtime.adxd.adxport");
                    name = name + " - " + curadxCp.Name + " (" + curadxCp.Type + " - " + port + ")";
                    Icon ico = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "runtime16.ico", _cfgConfig);
                    CModuleScopeElement optSolutionElem = new CModuleScopeElement(name, ico);
                    optSolutionElem.Select += Elem_Select;
                    optSolutionElem.DoubleClick += Elem_DoubleClickRuntime;
                    optSolutionElem.Tag = padxSol;
                    fullElemActual.Add(optSolutionElem);
                }
            }
            // Childs is set after the loop because FULL components may come before or after the
            // MAIN component in the list.
            optRuntimeElem.Childs = fullElemActual.ToArray();
            optRuntimeElem.Expanded = true;
        }

        /// <summary>
        /// Gère les runtimes de test
        /// </summary>
        /// <param name="padxSol">La solution d'intégration</param>
        /// <param name="lstChildElem">La liste des element imputé</param>
        private void AddTestRuntimes(IAdxSolution padxSol, List<CModuleScopeElement> lstChildElem)
        {
            // Recuperation des runtimes fulls
            // Ajout des MAIN
            foreach (IAdxComponent runtimeComponent in padxSol.Components)
            {
                if (runtimeComponent.Type == "TEST")
                {
                    string name = ServerProvider.GetServer(runtimeComponent.ServerName, _cfgConfig).GetHostName();
                    string port = runtimeComponent.GetStringValue("runtime.adxd.adxport");
                    name = name + " - " + runtimeComponent.Name + " (" + runtimeComponent.Type + " - " + port + ")";
                    Icon ico = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "test16.ico", _cfgConfig);
                    CModuleScopeElement optTestElem = new CModuleScopeElement(name, ico);
                    optTestElem.Select += Elem_Select;
                    optTestElem.DoubleClick += Elem_DoubleClickRuntime;
                    optTestElem.Tag = padxSol;
                    lstChildElem.Add(optTestElem);

                    // Recuperation des runtimes fulls
                    ArrayList fullElemActual = new ArrayList();
                    // The inner scan runs over all components for each TEST runtime. A FULL
                    // runtime whose port matches several TEST runtimes is shown under each of
                    // them.
                    foreach (IAdxComponent fullCmp in padxSol.Components)
                    {
                        // This match compares port strings only, with no check on server, so FULL
                        // runtimes on different hosts that share a port are grouped under the same
                        // TEST runtime.
                        if (fullCmp.Type == "FULL" && fullCmp.GetStringValue("runtime.adxd.adxport") == port)
                        {
                            string fullLabel = ServerProvider.GetServer(fullCmp.ServerName, _cfgConfig).GetHostName();
                            string fullPort = fullCmp.GetStringValue("runtime.adxd.adxport");
                            fullLabel = fullLabel + " - " + fullCmp.Name + " (" + fullPort + ")";

                            Icon fullIco = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "runtime16.ico", _cfgConfig);

                            CModuleScopeElement optFullElem = new CModuleScopeElement(fullLabel, fullIco);
                            optFullElem.Select += Elem_Select;
                            optFullElem.DoubleClick += Elem_DoubleClickRuntime;
                            optFullElem.Tag = padxSol;
                            fullElemActual.Add(optFullElem);
                        }
                    }
                    optTestElem.Childs = (CModuleScopeElement[])fullElemActual.ToArray(typeof(CModuleScopeElement));
                    optTestElem.Expanded = true;
                }
            }
        }

        /// <summary>
        /// Loads the folders elements from the folder update file FOLDERS.xml
        /// </summary>
        /// <param name="padxSol">IAdxSolution instance</param>
        /// <returns>Liste CModuleScopeElement[]</returns>
        public CModuleScopeElement[] LoadFoldersElements(IAdxSolution padxSol)
        {
            CModuleScopeElement[] foldersElements = null;

            IAdxComponent appli = padxSol.ComponentApplication;
            // When the application status is Unknown, the method returns null without contacting
            // the server. The caller assigns that null to Childs, which leaves the application
            // node with no folders.
            if (appli.Status == CAdxComponentStatus.UNKNOW)
            {
                return foldersElements;
            }

            // information on the console upper left corner
            Console.SetStatusText(_consoleTextHelper.GetText("msgLoadFolders"));

            // Get the server on which the dialog API need to be launched and build the console
            IServer svrFun = ServerProvider.GetServer(appli.ServerName, _cfgConfig);

            // initialize the server with Javaconsole to call the dialog API
            if (SolutionCtrl.LoadServer(svrFun, _cfgConfig))
            {
                // information on the right panel
                Console.FastDialog.Alert(IConsoleAlertIcon.Wait, _consoleTextHelper.GetText("msgLoadFolders"));
                // information on the trace
                _cfgConfig.MODULETRACE.Info(_consoleTextHelper.GetText("msgLoadFolders"));

                // Recupération du xml folder FOLDERS.xml sur le server de l'application
                using (ISadFsq sadFsq = ClientBuilder.NewSadfsq(svrFun, _cfgConfig))
                {
                    string remotlanteTorPath = appli.GetStringValue("component.application.path");
                    string remotlanteTorFile = remotlanteTorPath + sadFsq.PfSeparator + "FOLDERS.xml";
                    // Version du fichier
                    XmlDocument xmlDoc = ConfigReadWriteHelper.ReadFoldersXml(remotlanteTorPath, sadFsq.GetHostName(), sadFsq, true);
                    if (xmlDoc != null)
                    {
                        // A failure while building the tree is caught, traced and shown in the
                        // status bar, so one bad folders file does not stop the rest of the
                        // solution from loading. The method then returns null.
                        try
                        {
                            // Affichages
                            foldersElements = ShowFolders(padxSol, remotlanteTorFile, xmlDoc);
                        }
                        catch (Exception e)
                        {
                            var msgErr = string.Format(_consoleTextHelper.GetText("errLoadFolders"), remotlanteTorPath, sadFsq?.GetHostName());
                            _traceHelper.Debug(msgErr + Config.LocalPlatformBr + e.Message);
                            Console.SetStatusText(msgErr);
                        }
                    }
                    else
                    {
                        // Warning
                        var msgErr = string.Format(_consoleTextHelper.GetText("errLoadFolders"), remotlanteTorPath, sadFsq?.GetHostName());
                        _traceHelper.Debug(msgErr);
                        Console.SetStatusText(msgErr);
                    }
                }
                // The wait alert is closed here whether the XML was missing, parsed or failed,
                // because both the catch and the else branch fall through to this line.
                Console.FastDialog.CloseAlert();
            }
            return foldersElements;
        }

        private CModuleScopeElement[] ShowFolders(IAdxSolution padxSol, string remotlanteTorFile, XmlDocument xmlDoc)
        {
            CModuleScopeElement[] foldersElements;
            XmlNodeList folderNodes = xmlDoc.SelectNodes("/INFOFOLDERS/ACTUAL/FOLDER");
            var foldersVersionList = new Dictionary<string, Version>();
            // When the file holds no ACTUAL/FOLDER nodes, the else branch returns a single
            // placeholder node instead of an empty array, so the application node always shows at
            // least one child.
            if (folderNodes.Count > 0)
            {
                ArrayList masterFolderElements = new ArrayList();
                Hashtable hTMasterFolderElements = new Hashtable();
                foreach (XmlNode folderNode in folderNodes)
                {
                    string folderId = folderNode.Attributes["ID"].InnerText;
                    string folderOriginName = "";
                    string version = folderNode.SelectSingleNode("./VERSION")?.InnerText;
                    string release = folderNode.SelectSingleNode("./RELEASE")?.InnerText;
                    string patch = folderNode.SelectSingleNode("./PATCH")?.InnerText;
                    string update = folderNode.SelectSingleNode("./UPDATE")?.InnerText;
                    string lang = folderNode.SelectSingleNode("./LANGS")?.InnerText;

                    // Affect the folder version in the foldersVersionList table to compare them
                    Version currentFolderVersion = ParseHelper.ExtractVersion(version);
                    // A folder without an ID, or whose VERSION cannot be parsed into a Version, is
                    // left out of the version check but is still added to the tree below.
                    if (!string.IsNullOrEmpty(folderId) && currentFolderVersion != null)
                    {
                        foldersVersionList.Add(folderId, currentFolderVersion);
                    }

                    // isModif : 0 normal folder 1 modified folder
                    int isModif = 0;
                    // History folder : use the HIST attribute to check history
                    if (folderNode.Attributes["HIST"] != null)
                    {
                        if (folderNode.SelectSingleNode("./ORIGINE") != null)
                        {
                            folderOriginName = folderNode.SelectSingleNode("./ORIGINE").InnerText;
                            isModif = 1;
                        }
                        // The trace line has the same shape in all three branches, with mother and
                        // origin left empty when they do not apply, so the lines stay easy to
                        // compare.
                        _cfgConfig.MODULETRACE.Info($"[folder=\"{folderId}\",mother=\"\",origin=\"{folderOriginName}\",version=\"{version}\",release=\"{release}\",patch=\"{patch}\",update=\"{update}\",langs=\"{lang}\"]");
                    }
                    else if (folderNode.Attributes["MOTH1"] != null)
                    {
                        _cfgConfig.MODULETRACE.Info($"[folder=\"{folderId}\",mother=\"{folderNode.Attributes["MOTH1"].InnerText}\",origin=\"\",version=\"{version}\",release=\"{release}\",patch=\"{patch}\",update=\"{update}\",langs=\"{lang}\"]");
                        isModif = 0;
                    }
                    else
                    {
                        _cfgConfig.MODULETRACE.Info($"[folder=\"{folderId}\",mother=\"\",origin=\"\",version=\"{version}\",release=\"{release}\",patch=\"{patch}\",update=\"{update}\",langs=\"{lang}\"]");
                    }

                    CModuleScopeElement optSolutionElem = new CModuleScopeElement(folderId)
                    {
                        ElementIcon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, isModif == 0 ? "fld16.ico" : "hfld16.ico", _cfgConfig),
                        Tag = padxSol
                    };
                    optSolutionElem.DoubleClick += Elem_DoubleClickFolder;
                    // A repeated ID is reported here, before it is stored in the table.
                    if (hTMasterFolderElements.ContainsKey(folderId))
                    {
                        _cfgConfig.MODULETRACE.Warning($"Folder {folderId} already exists in {remotlanteTorFile}");
                    }
                    hTMasterFolderElements.Add(folderId, optSolutionElem);
                }
                // Mothers are linked in a second pass so that a child can name a mother that
                // appears later in the file. Every element must already be in the table before any
                // lookup runs.
                foreach (XmlNode folderNode in folderNodes)
                {
                    string gMother = "";
                    string folderId = folderNode.Attributes["ID"].InnerText;
                    // This lookup uses the same ID attribute as the first pass, so the first pass
                    // must have stored every ID before this loop starts.
                    CModuleScopeElement optSubFolderElem = (CModuleScopeElement)hTMasterFolderElements[folderId];
                    // History folder : use the HIST attribute to check history
                    if (folderNode.Attributes["HIST"] != null)
                    {
                        if (folderNode.SelectSingleNode("./ORIGINE") != null)
                        {
                            gMother = folderNode.SelectSingleNode("./ORIGINE").InnerText;
                        }
                    }
                    // Standard folder : use the MOTH1 attribute to check mother folder
                    else if (folderNode.Attributes["MOTH1"] != null)
                    {
                        gMother = folderNode.Attributes["MOTH1"].InnerText;
                    }

                    // This part is just for affichage of folder in mother folder
                    if (gMother != "")
                    {
                        CModuleScopeElement optSollFildMother = (CModuleScopeElement)hTMasterFolderElements[gMother];
                        // Childs is an array, so each new child rebuilds it from the old contents
                        // plus this element. Children keep their order of appearance in the file.
                        ArrayList elementsFolder = new ArrayList();
                        if (optSollFildMother.Childs != null)
                        {
                            elementsFolder.AddRange(optSollFildMother.Childs);
                        }
                        elementsFolder.Add(optSubFolderElem);
                        optSollFildMother.Childs = (CModuleScopeElement[])elementsFolder.ToArray(typeof(CModuleScopeElement));
                        // A mother that gets any child is shown expanded, so nested folders are
                        // visible as soon as the application node opens.
                        optSollFildMother.Expanded = true;
                    }
                    else
                    {
                        masterFolderElements.Add(optSubFolderElem);
                    }
                }

                CheckFolderVersion(foldersVersionList);
                foldersElements = (CModuleScopeElement[])masterFolderElements.ToArray(typeof(CModuleScopeElement));
            }
            else
            {
                // The placeholder carries the solution in Tag and handles double-click like a real
                // folder, so opening it still loads the folders pane.
                CModuleScopeElement optSolutionElem = new CModuleScopeElement(_consoleTextHelper.GetText("lblNoFolders"))
                {
                    Tag = padxSol
                };
                optSolutionElem.DoubleClick += Elem_DoubleClickFolder;
                foldersElements = new[] { optSolutionElem };
            }

            return foldersElements;
        }

        /// <summary>
        /// Verify that all folders has same version</summary>
        /// <param name="foldersVersionList">List of folders and version values</param>
        private void CheckFolderVersion(Dictionary<string, Version> foldersVersionList)
        {
            // An empty or single-entry table leaves this null for the whole loop, so no comparison
            // runs and nothing is logged.
            Version foldersMajorVersion = null;
            string lastFolder = null;
            // Each folder is compared with the folder listed just before it, not with the first
            // one. A run such as 12, 13, 13 therefore logs one warning, for the 12 to 13 step, and
            // never a second one for the last folder.
            foreach (KeyValuePair<string, Version> folderVersion in foldersVersionList)
            {
                if (foldersMajorVersion != null)
                {
                    // Only Major and MajorRevision are compared, so two folders whose versions
                    // differ only in Minor, Build or MinorRevision pass without a warning. For
                    // example, 12.0 and 12.1 match, while 12.0 and 13.0 log a warning.
                    if ((folderVersion.Value.Major != foldersMajorVersion.Major) || folderVersion.Value.MajorRevision != foldersMajorVersion.MajorRevision)
                    {
                        string message = $"WARNING: Folder {folderVersion.Key} version ({folderVersion.Value})  <>  {lastFolder} version ({foldersMajorVersion})";
                        _cfgConfig.MODULETRACE.Warning(message);
                    }
                }
                lastFolder = folderVersion.Key;
                foldersMajorVersion = folderVersion.Value;
            }
        }

        /// <summary>
        /// Menus the solution host name clicked.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void MenuSolutionHostname_Clicked(object sender, EventArgs e)
        {
            string hostName = null;

            // Only a toolbar button passes its host in Tag. A menu entry leaves hostName null, so
            // the solution keeps its current server.
            if (sender is CToolBarButton sourceBtn && sourceBtn.Tag != null)
            {
                hostName = sourceBtn.Tag as string;
            }

            // Recuperation de l'element seclectionné
            if (GetSelectedElement() != null)
            {
                // Recuperation solution courrante
                IAdxSolution adxSol = (IAdxSolution)GetSelectedElement().Tag;

                // remplace en mémoire le nom du serveur LORNETRO
                if (!string.IsNullOrEmpty(hostName))
                {
                    // The server is replaced only in memory on the selected solution. Nothing here
                    // saves it, but every later pane for that solution uses this host.
                    adxSol.Server = hostName;
                }

                // Ajout des datas
                SolutionCtrl.LoadSolutionResultPane(adxSol);
            }
        }

        /// <summary>
        /// Handles the Clicked event of the MenuSolution control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void MenuSolution_Clicked(object sender, EventArgs e)
        {
            // Recuperation de l'element seclectionné
            if (GetSelectedElement() != null)
            {
                // Recuperation solution courrante
                IAdxSolution adxSol = (IAdxSolution)GetSelectedElement().Tag;

                // Ajout des datas
                SolutionCtrl.LoadSolutionResultPane(adxSol);
            }
        }

        /// <summary>
        /// Handles the Clicked event of the MenuRuntimes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void MenuRuntimes_Clicked(object sender, EventArgs e)
        {
            // Recuperation de l'element seclectionné
            if (GetSelectedElement() != null)
            {
                // Recuperation solution courrante
                IAdxSolution adxSol = (IAdxSolution)GetSelectedElement().Tag;

                // Ajout des datas
                SolutionCtrl.LoadRuntimesResultPane(adxSol);
            }
        }

        /// <summary>
        /// Handles the Clicked event of the MenuSyracuses control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void MenuSyracuse_Clicked(object sender, EventArgs e)
        {
            // Recuperation de l'element seclectionné
            if (GetSelectedElement() != null)
            {
                // Recuperation solution courrante
                IAdxSolution adxSol = (IAdxSolution)GetSelectedElement().Tag;

                // Ajout des datas
                SolutionCtrl.LoadSyracusesResultPane(adxSol);
            }
        }

        /// <summary>
        /// Handles the Clicked event of the MenuScripts control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void MenuScripts_Clicked(object sender, EventArgs e)
        {
            // Unlike the other menu handlers, this one writes a trace line before it runs.
            _traceHelper.Debug($"{MethodBase.GetCurrentMethod().Name}");

            // Recuperation de l'element seclectionné
            if (GetSelectedElement() != null)
            {
                // Recuperation solution courrante
                IAdxSolution adxSol = (IAdxSolution)GetSelectedElement().Tag;

                // Ajout des datas
                SolutionCtrl.LoadScriptsResultPane(adxSol);
            }
        }

        /// <summary>
        /// Handles the Clicked event of the MenuLinks control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void MenuLinks_Clicked(object sender, EventArgs e)
        {
            // Recuperation de l'element seclectionné
            if (GetSelectedElement() != null)
            {
                // Recuperation solution courrante
                IAdxSolution adxSol = (IAdxSolution)GetSelectedElement().Tag;

                // Ajout des datas
                SolutionCtrl.LoadLinkedResultPane(adxSol);
            }
        }

        /// <summary>
        /// Handles the Clicked event of the MenuFolders control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void MenuFolders_Clicked(object sender, EventArgs e)
        {
            // Recuperation de l'element seclectionné
            if (GetSelectedElement() != null)
            {
                // Recuperation solution courrante
                IAdxSolution adxSol = (IAdxSolution)GetSelectedElement().Tag;

                // Ajout des datas
                SolutionCtrl.LoadFoldersResultPane(adxSol);
            }
        }

        /// <summary>
        /// Handles the Clicked event of the MenuMaintenance control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void MenuMaintenance_Clicked(object sender, EventArgs e)
        {
            // Recuperation de l'element seclectionné
            if (GetSelectedElement() != null)
            {
                // Recuperation solution courrante
                IAdxSolution adxSol = (IAdxSolution)GetSelectedElement().Tag;

                // Ajout des datas
                SolutionCtrl.LoadMaintenanceResultPane(adxSol);
            }
        }

        /// <summary>
        /// Handles the Clicked event of the MenuProps control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void MenuProps_Clicked(object sender, EventArgs e)
        {
            // Recuperation de l'element seclectionné
            if (GetSelectedElement() != null)
            {
                // Recuperation solution courrante
                IAdxSolution adxSol = (IAdxSolution)GetSelectedElement().Tag;

                // Ajout des datas
                SolutionCtrl.LoadPropertiesResultPane(adxSol);
            }
        }

        /// <summary>
        /// Handles the Clicked event of the MenuEditSol control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void MenuEditSol_Clicked(object sender, EventArgs e)
        {
            // Recuperation de l'element seclectionné
            if (GetSelectedElement() != null)
            {

                // Recuperation solution courrante
                IAdxSolution adxSol = (IAdxSolution)GetSelectedElement().Tag;

                // Ajout des datas
                SolutionCtrl.LoadSolEditorResultPane(adxSol);
            }
        }

        #endregion

        #region Gestion des events
        /// <summary>
        /// News the solution.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void NewSolution(object sender, EventArgs e)
        {
            NewSolutionWizard f = new NewSolutionWizard(SolutionCtrl,_cfgConfig);
            if (f.ShowDialog() == DialogResult.OK)
            {
                IAdxSolution item = (IAdxSolution)f.SelectedObject;

                // Creation de la solution par bonne methode
                IAdxSolution adxSolution = CAdxSolutionFactory.GetAdxSolutionFromType(item.Type, true, _cfgConfig);
                // The solution is copied through its XML definition into an object from the
                // factory for its type. The wizard's object is never stored.
                adxSolution.FromXmlDef(item.ToXmlDef());

                CModuleScopeElement optSolutionElem = GetStdElement(adxSolution);


                // A solution with the same name is replaced in both the solution list and the
                // element list, so the two stay keyed alike.
                if (ModuleSolution.GetSolutionList().Contains(adxSolution.Name))
                {
                    ModuleSolution.GetSolutionList().Remove(adxSolution.Name);
                    ModuleSolution.GetSolutionList().Add(adxSolution.Name, adxSolution);

                    _lstSolutionsElements.Remove(adxSolution.Name);
                    _lstSolutionsElements.Add(adxSolution.Name, optSolutionElem);
                }
                else
                {
                    // Ajout dans la liste des solutions
                    ModuleSolution.GetSolutionList().Add(adxSolution.Name, adxSolution);

                    // Ajout Dans la liste des elements
                    _lstSolutionsElements.Add(adxSolution.Name, optSolutionElem);
                }

                // Solutions are saved before the tree is updated, so the file already holds the
                // new solution when the summary loads.
                ModuleSolution.SaveSolutions();

                // Ajout Dans la liste des elements
                SelectedElement = optSolutionElem;

                // Gestion Actuels Element
                ArrayList lstActualsolutionsElement = new ArrayList(_lstSolutionsElements.Values);
                Elements = (CModuleScopeElement[])lstActualsolutionsElement.ToArray(typeof(CModuleScopeElement));

                // Recuperation des données summary
                Elem_DoubleClicked(optSolutionElem);
            }
        }

        /// <summary>
        /// Imports the solution.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        public void ImportSolution(object sender, EventArgs e)
        {
            BeldeLix.Console.CommonControls.AdxFrmInstallation f =
                new BeldeLix.Console.CommonControls.AdxFrmInstallation(
                    BeldeLix.Console.CommonControls.AdxFrmInstallation.InstallationType.Solution,
                    SolutionCtrl.GetItemSolutionDelegate,
                    null,_cfgConfig);
            if (f.ShowDialog() == DialogResult.OK)
            {
                IAdxSolution item = (IAdxSolution)f.SelectedObject;
                // Bug de duplication
                string forceimportkeyvalue = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_SOLUTION_FORCEIMPORT_ENABLED_KEY));
                if (forceimportkeyvalue != null)
                {
                    forceimportkeyvalue = forceimportkeyvalue.ToUpper();
                }

                // Confirmation d'import
                if (!ModuleSolution.GetSolutionList().Contains(item.Name) || forceimportkeyvalue == "ON" || forceimportkeyvalue == "TRUE" ||forceimportkeyvalue=="YES"
                    || MessageBox.Show(_consoleTextHelper.GetText("errIdentifiantExist"), _consoleTextHelper.GetText("titImportSol"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Remove on a key that is absent does nothing, so this pair replaces an
                    // existing solution or simply adds a new one.
                    ModuleSolution.GetSolutionList().Remove(item.Name);
                    ModuleSolution.GetSolutionList().Add(item.Name, item);
                    ModuleSolution.SaveSolutions();

                    // Ajout dans la liste des elements graphique
                    _lstSolutionsElements.Remove(item.Name);
                    string elementText = "[ID : " + item.Name + "]";
                    if (item.Label != null && item.Label != "")
                    {
                        elementText = item.Label + " " + elementText;
                    }
                    CModuleScopeElement optSolutionElem = new CModuleScopeElement(elementText, ModuleCtrl.GetProductIconSmall(item.Type, _cfgConfig));
                    optSolutionElem.Select += Elem_Select;
                    optSolutionElem.DoubleClick += Elem_DoubleClick;
                    optSolutionElem.Tag = item;
                    _lstSolutionsElements.Add(item.Name, optSolutionElem);

                    // Gestion Solution courrante
                    CModuleScopeElement[] lstActualSolutionElements = new CModuleScopeElement[_lstSolutionsElements.Values.Count];
                    _lstSolutionsElements.Values.CopyTo(lstActualSolutionElements, 0);

                    Elements = lstActualSolutionElements;

                    // Recuperation des données summary
                    Elem_DoubleClicked(optSolutionElem);
                }
            }
        }

        /// <summary>
        /// Supprimes la solution courrante
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        public void DelSolution(object sender, EventArgs e)
        {
            IModuleScopeElement optPtermCurrent = GetSelectedElement();
            if (optPtermCurrent != null)
            {
                IAdxSolution optPtermCurrentSol = (IAdxSolution)optPtermCurrent.Tag;

                // Mise a jours avec controle des elements graphiques
                SolutionCtrl.DelSolution(optPtermCurrentSol);
            }
        }
        /// <summary>
        /// Actualise la solution courrante
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        public void RefreshSolution(object sender, EventArgs e)
        {
            // Recharge des parametres depuis le fichier
            ((ModuleSolution)Module).LoadSolutions();

            // Construction des elements finaux
            CreateElements();
            // Recharge des infos actives
            if (SelectedElement != null)
            {
                // Recuperation solution courrante
                IAdxSolution currentSol = (IAdxSolution)GetSelectedElement().Tag;
                // Only panes whose toolbar button is pushed are reloaded. Buttons are matched by
                // their localized text, so they must keep the texts set in InitMenu.
                foreach (IToolBarButton toolbarButton in ModuleSolution.ModuleToolBar)
                {
                    if (toolbarButton.Pushed)
                    {
                        // Recharge dataappli
                        if (toolbarButton.Text == _consoleTextHelper.GetText("btnDataAppli"))
                        {
                            SolutionCtrl.LoadSolutionResultPane(currentSol);
                        }
                        // Recharge des runtimes
                        else if (toolbarButton.Text == _consoleTextHelper.GetText("tbcRuntimes"))
                        {
                            SolutionCtrl.LoadRuntimesResultPane(currentSol);
                        }
                        // Recharge serveur main
                        else if (toolbarButton.Text == _consoleTextHelper.GetText("btnLinkServer"))
                        {
                            SolutionCtrl.LoadLinkedResultPane(currentSol);

                        }
                        // Recharge des scripts
                        else if (toolbarButton.Text == _consoleTextHelper.GetText("tbcScripts"))
                        {
                            SolutionCtrl.LoadScriptsResultPane(currentSol);
                        }
                        // Recharge des folders
                        else if (toolbarButton.Text == _consoleTextHelper.GetText("btnFolders"))
                        {
                            SolutionCtrl.LoadFoldersResultPane(currentSol);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Help solution
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        public void HelpSolution(object sender, EventArgs e)
        {
            // Recuperation de la ref vers l'aide
            var optHelpHelperSellPanel = (Resources.Help.HelpObject)ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig);
            // Help opens only when the help resource is found. A new Button is created to serve as
            // the parent control for the help call.
            if (optHelpHelperSellPanel != null)
            {
                Button btnHelp = new Button();
                optHelpHelperSellPanel.ShowHelpTopic(btnHelp, "CONSOLE/SOLMINI.htm");
            }
        }
        #endregion
    }
}
