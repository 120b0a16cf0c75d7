using System;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources;
using System.Drawing;
using System.Windows.Forms;

namespace BeldeLix.Console.Modules
{
	/// <summary>
	/// Base class for modules to implements.
	/// </summary>
	public abstract class CModule : IModule
	{
		/// <summary>
		/// Default module icon.
		/// </summary>
		public const string CST_DEFAULT_MODULE_ICON_FILENAME = "unknow32.ico";

		/// <summary>
		/// Position in the modules list order, lower is upper.
		/// </summary>
		public virtual int Position { get; set; } = 100;

		/// <summary>
		/// Create a module.
		/// </summary>
		public CModule()
		{
		}

		/// <summary>
		/// Selected name.
		/// 
		/// This is used to know whose module has been hold once the console has been restarted.
		/// </summary>
		public string SelectedIdName { get; set; }

		/// <summary>
		/// Get or set the module's icon.
		/// </summary>
		public virtual Icon ModuleIcon { get; set; }
		protected Icon _moduleIcon=null;

		/// <summary>
		/// Get or set name/id of the module.
		/// </summary>
		public virtual string ModuleName { get; set; }

		/// <summary>
		/// Get or set longer name/alternate description of the module.
		/// </summary>
		public virtual string ModuleText { get; set; }

		/// <summary>
		/// Get or set modules's menu hierarchy.
		/// </summary>
		public virtual IMenuEntry[] ModuleMenu
		{
			get
			{
				return this._moduleMenu;
			}
			set
			{
				this._moduleMenu = value;

				// Before ModuleInit sets the console, the menu is only stored and is not pushed
				// anywhere.
				if (this._console != null)
				{
					this._console.SetModuleMenu(this._moduleMenu);
				}
			}
		}
		protected IMenuEntry[] _moduleMenu=null;

		/// <summary>
		/// Get or set modules's toolbar.
		/// </summary>
		public virtual IToolBarButton[] ModuleToolBar
		{
			get
			{
				return this._moduleToolBar;
			}
			set
			{
				this._moduleToolBar = value;

				// Same rule as ModuleMenu: the toolbar is pushed to the console only once
				// ModuleInit has run.
				if (this._console != null)
				{
					this._console.SetModuleToolBar(this._moduleToolBar);
				}
			}
		}
		protected IToolBarButton[] _moduleToolBar=null;

		/// <summary>
		/// Get or set module's scope pane where configuration tree and/or object selection list are displayed.  Each module may overwrite it to have his one panel and behavior.
		/// </summary>
		public virtual IModuleScopePane ModuleScopePane { get; set; }
		protected IConsole _console = null;
		protected Config _moduleConfig = null;

		/// <summary>
		/// Initialize module with Console instance.
		/// </summary>
		/// <param name="pConsole">Console instance using this module.</param>
		public virtual bool ModuleInit(IConsole pConsole)
		{
			_console=pConsole;

			// A pane supplied by a derived module before init is kept. The default pane is linked
			// back to this module. If an override of ModuleScopePane returns a different type, the
			// cast fails in the empty catch and no link is made.
			if (null == this.ModuleScopePane)
			{
				this.ModuleScopePane = new CModuleScopePane();

				try
				{
					((CModuleScopePane)this.ModuleScopePane).Module = this;
				}
				catch {}
			}

			return true;
		}

		/// <summary>
		/// Load module configuration and resources.
		/// </summary>
		public virtual bool ModuleLoad()
		{
			// These fields required to continue the load
			// If they exist, then it is probably that this
			// method has been called before
			if (null != _moduleConfig && null != ModuleIcon)
			{
				// OK to return, we can't continue the load since
				// it was done at least once already
				return true;
			}

			// Check required fields
			if (string.IsNullOrEmpty(ModuleName))
			{
				// We can't continue without a primary key (name)
				return false;
			}

			bool bSuccess = true;

			try
			{
				// A config that is already present is kept, so a retry after a failed icon lookup
				// only repeats the icon step.
				if (null == _moduleConfig)
					_moduleConfig = Config.GetConfig(this.ModuleName);

				if (null == ModuleIcon)
				{
					// The default icon file is looked up through the module's own config. A null
					// result makes the load report failure, but the config stays assigned.
					ModuleIcon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, CST_DEFAULT_MODULE_ICON_FILENAME, _moduleConfig);

					if (null == ModuleIcon)
					{
						bSuccess = false;
					}
				}
			}
			catch (Exception e)
			{
				// Logs through the default config, which still works when _moduleConfig is null
				// because GetConfig threw.
				Config.GetConfig(ConfigCST.CST_DEFAULT_CONFIG).MODULETRACE.Error(
					"Could not load module " + ModuleName + " !");
				Config.GetConfig(ConfigCST.CST_DEFAULT_CONFIG).MODULETRACE.Error(e);
				bSuccess = false;
			}

			return bSuccess;
		}

		/// <summary>
		/// Unload unused module configuration and resources.
		/// </summary>
		public virtual bool ModuleUnload()
		{
			// The base module holds nothing to release, so it reports success and callers can
			// continue.
			return true;
		}

		/// <summary>
		/// Terminate module configuration and resources.
		/// </summary>
		public virtual bool ModuleTerminate()
		{
			return true;
		}

		/// <summary>
		/// Show about dialog.  Optional to implement.
		/// </summary>
		public virtual void ModuleAbout()
		{
		}

		/// <summary>
		/// Puts the file written at pFile + ".tmp" in the place of pFile, so a save that fails
		/// before this point leaves the old file as it was.
		/// </summary>
		protected static void ReplaceWithTempFile(string pFile)
		{
			if (System.IO.File.Exists(pFile))
			{
				System.IO.File.Replace(pFile + ".tmp", pFile, null);
			}
			else
			{
				System.IO.File.Move(pFile + ".tmp", pFile);
			}
		}
	}
}
