/*
 * Presents the configured servers as scope elements and keeps the module's menu and toolbars in
 * step with the current selection. CreateElements builds one element per cached server name,
 * sorted, with the name stored in its Tag and its select and double-click events wired to the same
 * handler. Selecting an element stores it and rebuilds the menu through InitMenu, which offers the
 * server actions only while an element is selected. Setting Module triggers the same rebuild, so
 * the config and text helper must be set in the constructor first. The action handlers read the
 * selected server name back from the Tag and pass it to AdxAdminCtrl, which must be assigned
 * before any of them fire.
 */
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using static BeldeLix.Console.Comm.Client.AdxServer;



namespace BeldeLix.Console.AdxAdmin
{
    public class AdxAdminScopePane : CModuleScopePane
    {
        private readonly Config _cfgConfig;
        private readonly IText _textHelper;

        private readonly ITrace _traceHelper;

        /// <summary>
        /// Maps each server name to its scope element; CreateElements replaces it as a whole on
        /// each call.
        /// </summary>
        private SortedList _lstAdxAdminElements = new SortedList();

        public AdxAdminScopePane(Config pConfig)
        {
            this._cfgConfig = pConfig;
            this._textHelper = ResourceHelper.GetText(this._cfgConfig);
            this._traceHelper = pConfig.MODULETRACE;
        }

        public override IModule Module
        {
            get => base.Module;
            // Rebuilding right after assignment gives the menu the module's text as its top entry.
            set
            {
                base.Module = value;
                this.InitMenu();
            }
        }

        public ModuleAdxAdmin ModuleAdxAdmin
        {
            // Throws InvalidCastException if Module holds another kind of module.
            get => (ModuleAdxAdmin)Module;
            set => Module = value;
        }

        /// <summary>
        /// Assigned by ModuleAdxAdmin.ModuleInit after construction; the click handlers call it
        /// without a null check.
        /// </summary>
        public virtual AdxAdminCtrl AdxAdminCtrl { get; set; }

        /// <summary>
        /// Builds two layouts. With a selected element, the menu holds install edit,
        /// list-of-solutions edit, tmp edit, tmp reset, a separator and refresh, and the toolbar
        /// holds the three edit buttons in that order, which UpdateModuleMenuAndToolBar indexes as
        /// 0, 1 and 2. Without one, only refresh is offered.
        /// </summary>
        public void InitMenu()
        {
            var ltlbbtnRefresh = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), RefreshAdxAdmin)
            {
                ToolTipText = _textHelper.GetText("tipRefreshAdxAdmin")
            };
            var ltlbbtnSeparator = new CToolBarButton()
            {
                Separator = true
            };
            var lmnuAdxAdminNew = new CMenuEntry(_textHelper.GetText("mnuNewAdxAdmin"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "deladxadmin16.ico", _cfgConfig), NewAdxAdmin);
            var lmnuAdxAdminDelete = new CMenuEntry(_textHelper.GetText("mnuSupprAdxAdmin"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "deladxadmin16.ico", _cfgConfig), DelAdxAdmin);
            var lmnuSeparator = new CMenuEntry()
            {
                Separator = true
            };
            var lmnuAdxAdminRefresh = new CMenuEntry(_textHelper.GetText("mnuRefreshAdxAdmin"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "refresh16.ico", _cfgConfig), RefreshAdxAdmin);

            // The module's menu is a single top entry whose Childs are replaced below depending on
            // the selection.
            var lmnuAdxAdmin = new CMenuEntry(_module.ModuleText, new CMenuEntry[]
                                                {
                                                lmnuAdxAdminNew,
                                                lmnuAdxAdminDelete,
                                                lmnuSeparator,
                                                lmnuAdxAdminRefresh, });

            if (GetSelectedElement() != null)
            {
                CMenuEntry lmnuAdxAdminInstallEdit, lmnuAdxLisSolEdit, lmnuAdxTmpEdit, lmnuAdxCertificatShow,
                    lmnuAdxTmpReset, lmnuAdxSeparator;
                CToolBarButton ltlbbtnAdxInstallEdit, ltlbbtnAdxLisSolEdit, ltlbbtnAdxTmpEdit;
                this.GetSelectedElement();
                {
                    lmnuAdxAdminInstallEdit = new CMenuEntry(_textHelper.GetText("mnuAdxInstallEdit"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "modadx32.ico", _cfgConfig), this.MenuAdxInstallEdit_Clicked);
                    ltlbbtnAdxInstallEdit = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "modadx32.ico", _cfgConfig), this.MenuAdxInstallEdit_Clicked)
                    {
                        ToolTipText = this._textHelper.GetText("tbcAdxInstallEdit"),
                        Text = this._textHelper.GetText("btnAdxInstallEdit")
                    };

                    lmnuAdxLisSolEdit = new CMenuEntry(_textHelper.GetText("mnuAdxLstSolEdit"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "lstsol32.ico", _cfgConfig), this.MenuAdxLstSolsEdit_Clicked);
                    ltlbbtnAdxLisSolEdit = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "lstsol32.ico", _cfgConfig), this.MenuAdxLstSolsEdit_Clicked)
                    {
                        ToolTipText = this._textHelper.GetText("tbcAdxLstSolEdit"),
                        Text = this._textHelper.GetText("btnAdxLstSolEdit")
                    };

                    lmnuAdxTmpEdit = new CMenuEntry(_textHelper.GetText("mnuAdxTmpEdit"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "dirfileview24.ico", _cfgConfig), this.MenuAdxTmpEdit_Clicked);
                    ltlbbtnAdxTmpEdit = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "dirfileview24.ico", _cfgConfig), this.MenuAdxTmpEdit_Clicked)
                    {
                        ToolTipText = this._textHelper.GetText("tbcAdxTmpEdit"),
                        Text = this._textHelper.GetText("btnAdxTmpEdit")
                    };
                    lmnuAdxCertificatShow = new CMenuEntry(_textHelper.GetText("mnuCertificate"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "dirfileview24.ico", _cfgConfig), this.MenuAdxCertificate_Clicked);
                    var ltlbbtnAdxCertificatShow = new CToolBarButton((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "dirfileview24.ico", _cfgConfig), this.MenuAdxCertificate_Clicked)
                    {
                        ToolTipText = this._textHelper.GetText("tbcCertificate"),
                        Text = this._textHelper.GetText("btnCertificate")
                    };
                    lmnuAdxTmpReset = new CMenuEntry(_textHelper.GetText("mnuAdxTmpReset"), (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "deldirfiles24.ico", _cfgConfig), this.MenuAdxTmpReset_Clicked);
                    lmnuAdxSeparator = new CMenuEntry { Separator = true };
                    // Tmp edit is the third child, matching index 2 used when highlighting the
                    // EDITTMPDIR screen.
                    lmnuAdxAdmin.Childs = new CMenuEntry[]
                        {
                        lmnuAdxAdminInstallEdit,
                        lmnuAdxLisSolEdit,
                        lmnuAdxTmpEdit,
                        lmnuAdxTmpReset,
                        lmnuAdxSeparator,
                        lmnuAdxAdminRefresh,
                        };
                    this.ModuleAdxAdmin.ModuleToolBar = new CToolBarButton[]
                         {
                        ltlbbtnAdxInstallEdit,
                        ltlbbtnAdxLisSolEdit,
                        ltlbbtnAdxTmpEdit
                         };
                }
            }
            else
            {
                // With nothing selected there is no server to act on, so only refresh is kept.
                lmnuAdxAdmin.Childs = new CMenuEntry[]
                {
                lmnuAdxAdminRefresh,
                };
                this.ModuleAdxAdmin.ModuleToolBar = new CToolBarButton[]
                {
                        ltlbbtnRefresh,
                         ltlbbtnSeparator
                 };
            }
            // The small scope toolbar always shows refresh and a separator, whatever the
            // selection.
            ScopeSmallToolBar = new CToolBarButton[] { ltlbbtnRefresh, ltlbbtnSeparator };
            ModuleAdxAdmin.ModuleMenu = new CMenuEntry[] { lmnuAdxAdmin };
            // The action toolbar is set after the branches so it shows whichever toolbar was just
            // built.
            ActionToolBar = ModuleAdxAdmin.ModuleToolBar;
        }

        /// <summary>
        /// Rebuilds the element list from the cached server names; each element's Tag holds its
        /// server name as a string, which every handler casts back.
        /// </summary>
        public void CreateElements()
        {
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name);
            var seElem = GetSelectedElement();

            ArrayList lArrAdxAccount = new ArrayList(ServerProvider.GetCachedServerNameList(_cfgConfig));
            // Sorting with the default comparer puts the elements in alphabetical order before
            // they are added.
            lArrAdxAccount.Sort();
            ArrayList lArrElem = new ArrayList();
            SortedList lLstAdxAccount = new SortedList();

            foreach (string strAdxAccount in lArrAdxAccount)
            {
                Icon iscIcone;
                CModuleScopeElement lseElement;
                iscIcone = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "adm16.ico", _cfgConfig);
                lseElement = new CModuleScopeElement(strAdxAccount, iscIcone);
                lseElement.Select += Elem_Select;
                lseElement.DoubleClick += Elem_DoubleClick;
                lseElement.Tag = strAdxAccount;
                // SortedList.Add throws ArgumentException on a duplicate key, so two identical
                // cached names would stop the rebuild here.
                lLstAdxAccount.Add(strAdxAccount, lseElement);
                lArrElem.Add(lseElement);
            }
            _lstAdxAdminElements.Clear();
            _lstAdxAdminElements = lLstAdxAccount;
            // Elements receives the elements in the same sorted order as the names.
            Elements = (CModuleScopeElement[])lArrElem.ToArray(typeof(CModuleScopeElement));
        }

        public void NewAdxAdmin(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only clears the module panel when an element is selected; no server entry is removed
        /// here.
        /// </summary>
        public void DelAdxAdmin(object sender, EventArgs e)
        {
            if (GetSelectedElement() != null)
            {
                _console.SetModulePanel(null);
            }
        }

        public void RefreshAdxAdmin(object sender, EventArgs e)
        {
            // Refresh rebuilds the elements from the server name cache.
            CreateElements();
            if (SelectedElement != null)
            {
                string strServer = (string)GetSelectedElement().Tag;
            }
        }

        public void HelpAdxAdmin(object sender, EventArgs e)
        {
            // If the help resource is missing or not a HelpObject, the pattern match fails and
            // nothing is shown.
            if (ResourceHelper.GetResource(ResourceTypes.HELP, ModuleAdxAdmin.CST_HELP_FILE, _cfgConfig) is HelpObject helpObject)
            {
                helpObject.ShowHelpTopic(new Button(), @"CONSOLE/INDEX.htm");
            }
        }

        // ------------------------------ --------------------------------------
        // Evenements
        private void Elem_DoubleClick(object sender, EventArgs e)
        {
            // A double-click is handled exactly like a selection.
            Elem_DoubleClicked((IModuleScopeElement)sender);
        }

        private void Elem_DoubleClicked(IModuleScopeElement pElem)
        {
            this.Elem_Selectionned(pElem);
        }

        /// <summary>
        /// The CancelEventArgs is not inspected, so a selection is never cancelled here.
        /// </summary>
        private void Elem_Select(object sender, CancelEventArgs e)
        {
            this.Elem_Selectionned((IModuleScopeElement)sender);
        }

        private void Elem_Selectionned(IModuleScopeElement pElem)
        {
            // The selection must be stored before InitMenu, because InitMenu decides the layout
            // from GetSelectedElement.
            this.SelectedElement = pElem;
            this.InitMenu();
        }

        /// <summary>
        /// This and the handlers below do nothing when no element is selected; otherwise they pass
        /// the selected server name to the controller.
        /// </summary>
        private void MenuAdxInstallEdit_Clicked(object sender, EventArgs e)
        {
            if (GetSelectedElement() != null)
            {
                string strAdxAdmin = (string)GetSelectedElement().Tag;
                this.AdxAdminCtrl.LoadAdxInstallEditResultPane(strAdxAdmin);
            }
        }

        private void MenuAdxLstSolsEdit_Clicked(object sender, EventArgs e)
        {
            if (GetSelectedElement() != null)
            {
                string strAdxAdmin = (string)GetSelectedElement().Tag;
                this.AdxAdminCtrl.LoadAdxLstSolsEditResultPane(strAdxAdmin);
            }
        }

        private void MenuAdxTmpEdit_Clicked(object sender, EventArgs e)
        {
            if (GetSelectedElement() != null)
            {
                string strAdxAdmin = (string)GetSelectedElement().Tag;
                this.AdxAdminCtrl.LoadAdxTmpEditResultPane(strAdxAdmin);
            }
        }

        private void MenuAdxCertificate_Clicked(object sender, EventArgs e)
        {
            if (GetSelectedElement() != null)
            {
                string lstrAdxAdmin = (string)GetSelectedElement().Tag;
                this.AdxAdminCtrl.LoadAdxTmpEditResultPane(lstrAdxAdmin);
            }
        }

        private void MenuAdxTmpReset_Clicked(object sender, EventArgs e)
        {
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name);

            if (GetSelectedElement() != null)
            {
                string strAdxAdmin = (string)GetSelectedElement().Tag;
                // The controller clears the panel and highlights before deleting the tmp files.
                this.AdxAdminCtrl.LoadAdxTmpDirResetResultPane(strAdxAdmin);
            }
        }
    }
}
