namespace BeldeLix.Console.Components
{
	#region "Using"
	using BeldeLix.Console.Modules;
	using BeldeLix.Console.Resources;
	using BeldeLix.Console.Resources.Configuration;
	using BeldeLix.Console.Resources.Texts;
	using BeldeLix.Console.Traces;
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using BeldeLix.Console.CommonControls;
	#endregion

	#region "ConsoleMainMenu"
	/// <summary>Extension for menu control</summary>
	public class ConsoleMainMenu : MainMenu
	{
		#region "Members"
		/// <summary>
		/// Every handler below forwards to this form, so a null parent fails only on the first
		/// click or module menu load, not here.
		/// </summary>
		private readonly Frm_principal _formParent;
		private readonly ITrace _traceHelper;
		private readonly Config _cfgConfig;
		/// <summary>
		/// Maps ConsoleMainMenuButtons to menu items. The ACTION key is added and removed at run
		/// time, so a second Add for the same key throws.
		/// </summary>
		private readonly Hashtable _tblMenuItems = new Hashtable();
		/// <summary>
		/// Null when no module menus are loaded; ReleaseModuleMenus checks this before removing
		/// anything.
		/// </summary>
		private MenuItem[] _moduleMenus;
		private readonly RichMenuItem mnuNoSplit = new RichMenuItem();
		private readonly RichMenuItem mnuSplit = new RichMenuItem();
		#endregion

		#region "Constructor(s)"
		#region "ConsoleMainMenu(pformParent, pConfig)"
		/// <summary>Constructeur</summary>
		/// <param name="pformParent">Form parent</param>
		/// <param name="pConfig">Console configuration</param>
		public ConsoleMainMenu(Frm_principal pformParent, Config pConfig)
		{
			this._cfgConfig = pConfig;
			this._formParent = pformParent;
			_traceHelper = ResourceHelper.GetModuleTrace(_cfgConfig);
			IText txtHelper = ResourceHelper.GetText(_cfgConfig);
			RichMenuItem mnuConsole = new RichMenuItem();
			RichMenuItem mnuSettings = new RichMenuItem();
			RichMenuItem mnuSeparator = new RichMenuItem();
			RichMenuItem mnuExit = new RichMenuItem();
			RichMenuItem mnuViews = new RichMenuItem();
			RichMenuItem mnuModules = new RichMenuItem();
			RichMenuItem mnuTools = new RichMenuItem();
			RichMenuItem mnuTrace = new RichMenuItem();
			RichMenuItem mnuSeparator2 = new RichMenuItem();
			RichMenuItem mnuAdxAdxmin = new RichMenuItem();
			RichMenuItem mnuInfo = new RichMenuItem();
			RichMenuItem mnuHelp = new RichMenuItem();
			RichMenuItem mnuHelpOnline = new RichMenuItem();
			RichMenuItem mnuSeparator3 = new RichMenuItem();
			RichMenuItem mnuAbout = new RichMenuItem();
			// Main menus
			this.MenuItems.AddRange(new[] { mnuConsole, mnuViews, mnuTools, mnuInfo });
			// Mapping
			_tblMenuItems.Add(ConsoleMainMenuButtons.CONSOLE, mnuConsole);
			// Keys must be unique: Hashtable.Add throws on a duplicate, which would abort
			// construction of the whole menu.
			_tblMenuItems.Add(ConsoleMainMenuButtons.VIEW, mnuViews);
			_tblMenuItems.Add(ConsoleMainMenuButtons.TOOLS, mnuTools);
			_tblMenuItems.Add(ConsoleMainMenuButtons.HELP, mnuInfo);
			#region "Menu Console"
			// Menu console
			mnuConsole.Text = txtHelper.GetText("mnuCon");
			mnuConsole.Icon = null;
			mnuConsole.Index = 0;
			mnuConsole.OwnerDraw = true;
			mnuConsole.ShortcutText = "";
			// Menu console -> Childs
			mnuConsole.MenuItems.AddRange(new[] { mnuSettings, mnuSeparator, mnuExit });
			// Mapping
			_tblMenuItems.Add(ConsoleMainMenuButtons.SETTINGS, mnuSettings);
			// QUIT is mapped to mnuExit, so GetMenuItem(QUIT) and
			// AddClickHandler(QUIT) act on the exit item.
			_tblMenuItems.Add(ConsoleMainMenuButtons.QUIT, mnuExit);
			// Sous menu : préférences
			mnuSettings.Index = 0;
			mnuSettings.OwnerDraw = true;
			mnuSettings.ShortcutText = "";
			mnuSettings.Text = txtHelper.GetText("mnuConPref");
			mnuSettings.Icon = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "settings16.ico", pConfig)).ToBitmap();
			// Both ShortcutText and Shortcut are set. The text is only what the owner-drawn item
			// shows; Shortcut is what the key actually fires.
			mnuSettings.ShortcutText = "CTRL+P";
			mnuSettings.Shortcut = Shortcut.CtrlP;
			mnuSettings.Click += menuItemCallPreference_Click;
			// Séparateur
			mnuSeparator.Icon = null;
			mnuSeparator.Index = 1;
			mnuSeparator.OwnerDraw = true;
			mnuSeparator.ShortcutText = "";
			mnuSeparator.Text = "-";
			// Sous menu Quitter
			mnuExit.Index = 2;
			mnuExit.OwnerDraw = true;
			mnuExit.Click += menuItemExit_Click;
			mnuExit.Text = txtHelper.GetText("mnuConQuit");
			mnuExit.ShortcutText = "ALT+F4";
			mnuExit.Shortcut = Shortcut.AltF4;
			mnuExit.Icon = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "close16.ico", pConfig)).ToBitmap();
			#endregion
			#region "Menu View"
			// Menu View
			mnuViews.Icon = null;
			mnuViews.Index = 1;
			mnuViews.OwnerDraw = true;
			mnuViews.ShortcutText = "";
			mnuViews.Text = txtHelper.GetText("mnuAff");
			// Menu : afficher
			mnuViews.MenuItems.AddRange(new[] { mnuModules, mnuNoSplit, mnuSplit });
			// Mapping
			_tblMenuItems.Add(ConsoleMainMenuButtons.MODULE_VIEW, mnuModules);
			// Sous menu Affichage gauche
			mnuModules.Index = 0;
			mnuModules.OwnerDraw = true;
			mnuModules.ShortcutText = "";
			mnuModules.Text = txtHelper.GetText("mnuAffGauche");
			mnuModules.Shortcut = Shortcut.F3;
			mnuModules.ShortcutText = "F3";
			mnuModules.Click += menuItem12_Click;
			// The modules view starts checked. This class never clears Checked; only code outside
			// it could change it.
			mnuModules.Checked = true;
			// Sous menu Splitter masqué
			mnuNoSplit.Index = 1;
			mnuNoSplit.OwnerDraw = true;
			mnuNoSplit.ShortcutText = "";
			mnuNoSplit.Text = txtHelper.GetText("mnuModuleNoSplit");
			mnuNoSplit.Icon = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "gauche16.ico", pConfig)).ToBitmap();
			mnuNoSplit.Click += menuItem19_Click;
			mnuNoSplit.Checked = true;
			// Sous menu Splitter affiché
			mnuSplit.Index = 1;
			mnuSplit.OwnerDraw = true;
			mnuSplit.ShortcutText = "";
			mnuSplit.Text = txtHelper.GetText("mnuModuleSplit");
			mnuSplit.Icon = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "gauchesplit16.ico", pConfig)).ToBitmap();
			mnuSplit.Click += menuItem20_Click;
			// Both split entries start checked together; this class never sets either one alone.
			mnuSplit.Checked = true;
			// Mapping
			_tblMenuItems.Add(ConsoleMainMenuButtons.MODULE_NOSPLIT, mnuNoSplit);
			_tblMenuItems.Add(ConsoleMainMenuButtons.MODULE_SPLIT, mnuSplit);
			#endregion
			#region "Menu tools"
			// Menu Outils
			mnuTools.Icon = null;
			mnuTools.Index = 2;
			mnuTools.OwnerDraw = true;
			mnuTools.ShortcutText = "";
			mnuTools.Text = txtHelper.GetText("mnuOut");
			// Menu Outils
			mnuTools.MenuItems.AddRange(new[] { mnuTrace, mnuSeparator2, mnuAdxAdxmin });
			// Mapping
			_tblMenuItems.Add(ConsoleMainMenuButtons.GLOBALTRACE, mnuTrace);
			_tblMenuItems.Add(ConsoleMainMenuButtons.ACCOUNTS, mnuAdxAdxmin);
			// Outils Trace
			mnuTrace.Index = 0;
			mnuTrace.OwnerDraw = true;
			mnuTrace.ShortcutText = "F4";
			mnuTrace.Click += menuItemTrace_Click;
			mnuTrace.Text = txtHelper.GetText("mnuOpenGTrace");
			mnuTrace.Icon = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "trace16.ico", pConfig)).ToBitmap();
			mnuTrace.Shortcut = Shortcut.F4;
			// Separator
			mnuSeparator2.Icon = null;
			mnuSeparator2.Index = 1;
			mnuSeparator2.OwnerDraw = true;
			mnuSeparator2.ShortcutText = "";
			mnuSeparator2.Text = "-";
			// Menu Adxadmin
			mnuAdxAdxmin.Index = 2;
			mnuAdxAdxmin.OwnerDraw = true;
			mnuAdxAdxmin.ShortcutText = "";
			mnuAdxAdxmin.Text = txtHelper.GetText("mnuAdxAdmin");
			mnuAdxAdxmin.Icon = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "adxadmin16.ico", pConfig)).ToBitmap();
			mnuAdxAdxmin.Click += menuItemAdxAdxminAccounts_Click;
			#endregion
			#region "Menu Help"
			// Menu Information
			mnuInfo.Icon = null;
			mnuInfo.Index = 3;
			mnuInfo.OwnerDraw = true;
			mnuInfo.ShortcutText = "";
			mnuInfo.Text = txtHelper.GetText("mnuInf");
			// Menu Information -> Childs
			mnuInfo.MenuItems.AddRange(new[]{mnuHelp, mnuHelpOnline, mnuSeparator3, mnuAbout});
			// Mapping
			_tblMenuItems.Add(ConsoleMainMenuButtons.CONSOLE_HELP, mnuHelp);
			_tblMenuItems.Add(ConsoleMainMenuButtons.CONSOLE_HELPOFFLINE, mnuHelpOnline);
			_tblMenuItems.Add(ConsoleMainMenuButtons.CONSOLE_ABOUT, mnuAbout);
			// Aide
			mnuHelp.Index = 0;
			mnuHelp.OwnerDraw = true;
			mnuHelp.ShortcutText = "";
			mnuHelp.Text = txtHelper.GetText("mnuHelp");
			mnuHelp.Icon = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", pConfig)).ToBitmap();
			mnuHelp.ShortcutText = "F1";
			mnuHelp.Shortcut = Shortcut.F1;
			mnuHelp.Click += MenuItemHelp_Click;
			// Aide offline
			mnuHelpOnline.Index = 1;
			mnuHelpOnline.OwnerDraw = true;
			mnuHelpOnline.ShortcutText = "";
			mnuHelpOnline.Text = txtHelper.GetText("mnuHelpOffline");
			mnuHelpOnline.Icon = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "pdf16.ico", pConfig)).ToBitmap();
			mnuHelpOnline.ShortcutText = "F10";
			mnuHelpOnline.Shortcut = Shortcut.F10;
			mnuHelpOnline.Click += MenuItemHelpOffline_Click;
			// Separator
			mnuSeparator3.Icon = null;
			mnuSeparator3.Index = 2;
			mnuSeparator3.OwnerDraw = true;
			mnuSeparator3.ShortcutText = "";
			mnuSeparator3.Text = "-";
			// A propos de la console
			mnuAbout.Index = 3;
			mnuAbout.OwnerDraw = true;
			mnuAbout.ShortcutText = "";
			mnuAbout.Click += MenuItemAbout_Click;
			mnuAbout.Text = txtHelper.GetText("mnuInfApropos");
			mnuAbout.Icon = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "info16.ico", pConfig)).ToBitmap();
			#endregion
		}
		#endregion
		#endregion

		#region "AddClickHandler(pMenu, pHandler)"
		/// <summary>Add a handler for a menu</summary>
		/// <param name="pMenu">One of the entry</param>
		/// <param name="pHandler">the handler</param>
		/// <returns><c>true</c> if the handler was assigned, <c>false</c> otherwise</returns>
		public Boolean AddClickHandler(ConsoleMainMenuButtons pMenu, EventHandler pHandler)
		{
			Boolean blnResult = false;
			// Returns false for ACTION before SetActionMenus has been called, and after
			// ReleaseActionMenus has run.
			if (this._tblMenuItems.Contains(pMenu))
			{
				((MenuItem)this._tblMenuItems[pMenu]).Click += pHandler;
				blnResult = true;
			}
			return blnResult;
		}
		#endregion

		#region "GetMenuItem(pMenu)"
		/// <summary>Get the one of the menu of the MainMenu</summary>
		/// <param name="pMenu">Identifier of the menu</param>
		/// <returns><c>MenuItem</c> corresponding to the identifier, ou <c>null</c> if not found</returns>
		public MenuItem GetMenuItem(ConsoleMainMenuButtons pMenu)
		{
			MenuItem objReturn = null;
			if (this._tblMenuItems.Contains(pMenu))
			{
				objReturn = (MenuItem)this._tblMenuItems[pMenu];
			}
			return objReturn;
		}
		#endregion

		#region "Controls"
		#region "menuItemCallPreference_Click(pObjSender, pArgEvent)"
		/// <summary>Event handler for onClick event - preferences</summary>
		/// <param name="sender">Control wich send the event</param>
		/// <param name="e">Context</param>
		private void menuItemCallPreference_Click(Object sender, EventArgs e)
		{
			_formParent.CallPreference();
		}
		#endregion

		#region "menuItemExit_Click(pObjSender, pArgEvent)"
		/// <summary>Event handler for onClick event - exit</summary>
		/// <param name="sender">Control wich send the event</param>
		/// <param name="e">Context</param>
		private void menuItemExit_Click(Object sender, EventArgs e)
		{
			this._formParent.CallExit();
		}
		#endregion

		#region "menuItem12_Click(pObjSender, pArgEvent)"
		/// <summary>Event handler for onClick event - Modules view</summary>
		/// <param name="sender">Control wich send the event</param>
		/// <param name="e">Context</param>
		private void menuItem12_Click(Object sender, EventArgs e)
		{
			this._formParent.CallModulesView();
		}
		#endregion

		#region "menuItemTrace_Click(pObjSender, pArgEvent)"
		/// <summary>Event handler for onClick event - Global Trace</summary>
		/// <param name="sender">Control wich send the event</param>
		/// <param name="e">Context</param>
		private void menuItemTrace_Click(Object sender, EventArgs e)
		{
			this._formParent.CallTraceGlobale();
		}
		#endregion

		#region "menuItemAdxAdxminAccounts_Click(pObjSender, pArgEvent)"
		/// <summary>Event handler for onClick event - Accounts</summary>
		/// <param name="sender">Control wich send the event</param>
		/// <param name="e">Context</param>
		private void menuItemAdxAdxminAccounts_Click(Object sender, EventArgs e)
		{
			this._formParent.CallAdxAdxminAccounts();
		}
		#endregion

		#region "MenuItemHelp_Click(pObjSender, pArgEvent)"
		/// <summary>Event handler for onClick event - Online Help</summary>
		/// <param name="sender">Control wich send the event</param>
		/// <param name="e">Context</param>
		private void MenuItemHelp_Click(Object sender, EventArgs e)
		{
			this._formParent.CallConsoleHelp();
		}
		#endregion

		#region "MenuItemHelpOffline_Click(pObjSender, pArgEvent)"
		/// <summary>Event handler for onClick event - Offline Help</summary>
		/// <param name="sender">Control wich send the event</param>
		/// <param name="e">Context</param>
		private void MenuItemHelpOffline_Click(Object sender, EventArgs e)
		{
			this._formParent.CallConsoleHelpOffline();
		}
		#endregion

		#region "MenuItemAbout_Click(pObjSender, pArgEvent)"
		/// <summary>Event handler for onClick event - About</summary>
		/// <param name="sender">Control wich send the event</param>
		/// <param name="e">Context</param>
		private void MenuItemAbout_Click(Object sender, EventArgs e)
		{
			this._formParent.CallConsoleAbout();
		}
		#endregion

		#region "menuItem19_Click(pObjSender, pArgEvent)"
		/// <summary>Event handler for onClick event - No Split view</summary>
		/// <param name="sender">Control wich send the event</param>
		/// <param name="e">Context</param>
		private void menuItem19_Click(Object sender, EventArgs e)
		{
			this._formParent.CallModulesNoSplit();
		}
		#endregion

		#region "menuItem20_Click(pObjSender, pArgEvent)"
		/// <summary>Event handler for onClick event - Split view</summary>
		/// <param name="sender">Control wich send the event</param>
		/// <param name="e">Context</param>
		private void menuItem20_Click(Object sender, EventArgs e)
		{
			this._formParent.CallModulesSplit();
		}
		#endregion
		#endregion

		#region "Modules menus"
		#region "GetModuleMenus()"
		/// <summary>Get the menu array for Modules</summary>
		/// <seealso cref="SetModuleMenus"/>
		/// <returns>Array ou <c>null</c></returns>
		public MenuItem[] GetModuleMenus()
		{
			return _moduleMenus;
		}
		#endregion

		#region "ReleaseModuleMenus()"
		/// <summary>Release MenuItem array for Modules</summary>
		/// <seealso cref="SetModuleMenus"/>
		public void ReleaseModuleMenus()
		{
			if (this._moduleMenus != null)
			{
				this._formParent.SuspendLayout();
				foreach (MenuItem menuFils in this._moduleMenus)
				{
					// Only the module menus are removed. The fixed top menus and the Actions menu
					// stay.
					this.MenuItems.Remove(menuFils);
				}
				// Clear the reference before layout resumes so GetModuleMenus returns null from
				// this point on.
				this._moduleMenus = null;
				this._formParent.ResumeLayout();
				this._formParent.Invalidate(true);
				this._formParent.PerformLayout();
			}
		}
		#endregion

		#region "SetModuleMenus(ptblMenuItems)"
		/// <summary>Load some menus for modules</summary>
		/// <param name="ptblMenuItems">Menu list for show</param>
		/// <seealso cref="GetModuleMenus"/>
		/// <seealso cref="ReleaseModuleMenus"/>
		public void SetModuleMenus(MenuItem[] ptblMenuItems)
		{
			// The outer SuspendLayout stays in force while ReleaseModuleMenus suspends and resumes
			// layout again inside it.
			this._formParent.SuspendLayout();
			// Release first so the menus of the previous module never sit next to the new ones.
			// The new array must be non-null, or the foreach loop throws.
			this.ReleaseModuleMenus();
			this._moduleMenus = ptblMenuItems;
			foreach (MenuItem NouveauMenu in ptblMenuItems)
			{
				// VIEW is looked up again on each pass. Every insert lands just before Views, so
				// the menus appear in array order, between Console and Views. For example, given
				// [A, B]: Console, A, B, Views.
				int intIndex = this.MenuItems.IndexOf((MenuItem)_tblMenuItems[ConsoleMainMenuButtons.VIEW]);
				// Hooks every item and sub-item, so a click reaches the IMenuEntry stored in its
				// Tag.
				this.AddMenuHandler(NouveauMenu);
				this.MenuItems.Add(intIndex, NouveauMenu);
			}
			_formParent.ResumeLayout(false);
			_formParent.Invalidate(true);
			_formParent.PerformLayout();
		}
		#endregion
		#endregion

		#region "AddMenuHandler(pMenuItem)"
		/// <summary>Add interception for MenuItem construction</summary>
		/// <param name="pMenuItem">MenuItem parent</param>
		private void AddMenuHandler(MenuItem pMenuItem)
		{
			// Set shortcut properties for all refresh button
			new MenuItemHandler(pMenuItem, _cfgConfig);
			// Add handler for sub menus
			if (pMenuItem.MenuItems != null)
			{
				// Recursion goes through every nested level, so each descendant gets its own
				// MenuItemHandler.
				foreach (MenuItem menuFils in pMenuItem.MenuItems)
				{
					this.AddMenuHandler(menuFils);
				}
			}
		}
		#endregion

		#region "ActionMenus"
		/// <summary>Get external event handler</summary>
		public MenuItem[] ActionsMenus { get; private set; }

		#region "ReleaseActionMenus()"
		/// <summary>Release MenuItem arry for event handlers</summary>
		public void ReleaseActionMenus()
		{
			// Nothing happens when no Actions menu is loaded, so calling this twice is harmless.
			if (_tblMenuItems.ContainsKey(ConsoleMainMenuButtons.ACTION))
			{
				MenuItem menuRemove = (MenuItem)_tblMenuItems[ConsoleMainMenuButtons.ACTION];
				// The key must be removed here, because SetActionMenus later calls Add for the
				// same key and would throw otherwise.
				_tblMenuItems.Remove(ConsoleMainMenuButtons.ACTION);
				ActionsMenus = null;
				this.MenuItems.Remove(menuRemove);
				_formParent.PerformLayout();
			}
		}
		#endregion

		#region "SetActionMenus(ptblMenuItems)"
		/// <summary>Load external event handler</summary>
		/// <param name="ptblMenuItems">Menu list for show</param>
		public void SetActionMenus(MenuItem[] ptblMenuItems)
		{
			_formParent.SuspendLayout();
			IText txtHelper = ResourceHelper.GetText(_cfgConfig);
			// Release before the ACTION key is added again at 468, or Hashtable.Add throws.
			this.ReleaseActionMenus();
			this.ActionsMenus = ptblMenuItems;
			RichMenuItem menuActions = new RichMenuItem()
			{
				OwnerDraw = true,
				Text = txtHelper.GetText("mnuActions")
			};
			// Only the top-level action items are placed under one "Actions" menu; their sub-items
			// keep their own tree.
			menuActions.MenuItems.AddRange(this.ActionsMenus);
			foreach (MenuItem itemEvent in ptblMenuItems)
			{ this.AddMenuHandler(itemEvent); }
			_tblMenuItems.Add(ConsoleMainMenuButtons.ACTION, menuActions);
			// Looked up after the module menus were inserted, so Actions sits between the module
			// menus and Views.
			int intIndex = this.MenuItems.IndexOf((MenuItem)_tblMenuItems[ConsoleMainMenuButtons.VIEW]);
			this.MenuItems.Add(intIndex, menuActions);
			_formParent.ResumeLayout(false);
			_formParent.PerformLayout();
		}
		#endregion
		#endregion
		/// <summary>Forwards menu clicks to the module menu entry</summary>
		private class MenuItemHandler
		{
			#region "Members"
			private readonly MenuItem _menuItem;
			private readonly Config _cfgConfig;
			#endregion

			#region "Constructor(s)"
			/// <summary>Constructeur</summary>
			/// <param name="pMenuItem">menu</param>
			/// <param name="pConfig">Configuration</param>
			public MenuItemHandler(MenuItem pMenuItem, Config pConfig)
			{
				_cfgConfig = pConfig;
				_menuItem = pMenuItem;
				_menuItem.Click += new System.EventHandler(MenuItem_Click);
				// Any item whose text equals the localized refresh label gets the F5 key, matched
				// by text only.
				if (_menuItem.Text == ResourceHelper.GetText(_cfgConfig).GetText("btnRefresh"))
				{
					_menuItem.Shortcut = Shortcut.F5;
					_menuItem.ShowShortcut = true;
				}
			}
			#endregion
			/// <summary>
			/// Assumes the item is a RichMenuItem whose Tag holds an IMenuEntry. Any other item
			/// throws an InvalidCastException, and a null Tag throws a NullReferenceException.
			/// </summary>
			private void MenuItem_Click(Object sender, EventArgs e)
			{
				((IMenuEntry)((RichMenuItem)_menuItem).Tag).Click();
			}
		}
	}
	#endregion
}
