using System;
using System.Windows.Forms;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Modules
{
	/// <summary>
	/// Base class for scope pane.  It can maintain a element's selection state.
	/// </summary>
	public class CModuleScopePane : IModuleScopePane
	{
		/// <summary>
		/// Get or set the scope panel's selected element.
		/// </summary>
		public virtual IModuleScopeElement SelectedElement
		{
			get
			{
				// Reading goes through GetSelectedElement, which refreshes the cached value from
				// the container first.
				return GetSelectedElement();
			}
			set
			{
				// Without a container from ScopePaneInit the assignment is ignored, and the getter
				// keeps returning the cached value, null at first.
				if(_scopeContainer!=null)
				{
					_scopeContainer.SelectedElement=value;
				}
			}
		}

		/// <summary>
		/// Get or set the scope panel's module data list.
		/// </summary>
		public virtual IModuleScopeElement[] Elements
		{
			get
			{
				return _moduleElements;
			}
			set
			{
				// The local copy is always stored, but it reaches the container only if one is set
				// now. ScopePaneInit does not push values assigned earlier.
				_moduleElements = value;

				if(_scopeContainer!=null)
				{
					this._scopeContainer.Elements = Elements;
				}
			}
		}
		protected IModuleScopeElement[] _moduleElements = null;
		protected IModuleScopeElement _selectedElement = null;
		protected IToolBarButton[] _toolBarbuttons = null;
		protected IToolBarButton[] _actionBarbuttons = null;

		/// <summary>
		/// Initialize scope pane's container and overwrite defaults settings.
		/// </summary>
		/// <param name="pScopePaneContainer">Scope panel holder (even when the scope panel is shown in the result zone to create wizard).</param>
		public virtual bool ScopePaneInit(IModuleScopePane pScopePaneContainer)
		{
			// Only records the container; elements and toolbars assigned before this call are not
			// forwarded to it.
			this._scopeContainer=pScopePaneContainer;
			return true ;
		}

		/// <summary>
		/// Get or set the parent module using the scope panel.
		/// </summary>
		public virtual IModule Module
		{
			get
			{
				return this._module;
			}
			set
			{
				this._module = value;
			}
		}


		/// <summary>
		/// Get or set the Console instance.
		/// </summary>
		public virtual IConsole Console
		{
			get
			{
				return this._console;
			}
			set
			{
				this._console = value;
			}
		}

		/// <summary>
		/// Initialize scope pane after module loading.
		/// </summary>
		public virtual bool ScopePaneLoad()
		{
			if (null == _moduleConfig)
			{
				// Module must be set before this call; ModuleInit does that for the default pane.
				// The config is fetched once and then reused.
				_moduleConfig = Config.GetConfig(_module.ModuleName);
			}

			return true ;
		}
		/// <summary>
		/// Get or set the scope pane's selected scopup element if handled in the module pane.  If the scope pane is not hadled in the module pane, this element takes precednce its parent scop pane container.
		/// </summary>
		/// <returns></returns>
		public virtual IModuleScopeElement GetSelectedElement()
		{
			if(this._scopeContainer!=null)
			{
				// When a container exists, its selection overwrites the local cache on every read.
				this._selectedElement = this._scopeContainer.SelectedElement ;
			}

			return this._selectedElement ;
		}

		/// <summary>
		/// Destroy the scope panel.
		/// </summary>
		public virtual bool ScopePaneUnload()
		{
			return true ;
		}

		/// <summary>
		/// Terminate  the scope panel.
		/// </summary>
		public virtual bool ScopePaneTerminate()
		{
			return true ;
		}

		/// <summary>
		/// Get or set the scope pane's tool bar.  This tool bar act as is in the parent module's tool bar.  If the scope pane is not hadled in the module pane, these benhaviours takes precednce its parent scop pane container.
		/// </summary>
		public virtual IToolBarButton[] ScopeSmallToolBar
		{
			get
			{
				return this._toolBarbuttons ;
			}
			set
			{
                _toolBarbuttons = value;

				// Forwarded to the container only when one is set, like Elements.
				if(null != _scopeContainer)
				{
					_scopeContainer.ScopeSmallToolBar = null != _toolBarbuttons ? _toolBarbuttons : value;
				}
			}
		}

        /// <summary>
		/// Get or set the scope pane's action tool bar.  Serve to update scope pane or module's tool bar's to describe all actions avaible to result selection.  If the scope pane is not hadled in the module pane, these benhaviours takes precednce its parent scop pane container.
		/// </summary>
		public virtual IToolBarButton[] ActionToolBar
		{
			get
			{
				return this._actionBarbuttons ;
			}
			set
			{
                _actionBarbuttons = value;

                // Forwarded to the container only when one is set; values set earlier are not
                // replayed.
                if (null != _scopeContainer)
				{
					_scopeContainer.ActionToolBar = null != _actionBarbuttons ? _actionBarbuttons : value;
				}
			}
		}
		/// <summary>
		/// Parent modul using this CModuleScopePane instance.
		/// </summary>
		protected IModule _module = null ;

		/// <summary>
		/// Parent CModuleScopePane holder.
		/// </summary>
		protected IModuleScopePane _scopeContainer = null ;

		/// <summary>
		/// Console hosted this module.
		/// </summary>
		protected IConsole _console = null ;
        private Config _moduleConfig;
    }
}
