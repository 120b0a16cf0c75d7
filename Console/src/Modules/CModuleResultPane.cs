using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace BeldeLix.Console.Modules
{
	/// <summary>
	/// Default result pane for modules.  A module may have many result pane to show various editors.
	/// </summary>
	public class CModuleResultPane : IModuleResultPane
	{
		/// <summary>
		/// Set result pane's action menu hierarchy.
		/// </summary>
		public virtual IMenuEntry[] ActionMenu
		{
			get
			{
				// The base pane has no action menu. The getter always returns null and the setter
				// discards the value, so a subclass must override both.
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Set result pane's action tollbar.
		/// </summary>
		public virtual IToolBarButton[] ActionToolBar
		{
			get
			{
				// As with ActionMenu: always null, and assignments are discarded.
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Get or set result pane's Windows.Forms.Control panel.
		/// </summary>
		public virtual Control ResultPane
		{
			get
			{
				return this._pane;
			}
			set
			{
				this._pane = value;
			}
		}
		private Control _pane = null;

		/// <summary>
		/// Indicate if the result pane has been modified.
		/// </summary>
		public bool HasBeenModified
		{
			get
			{
				// Always false, so the base pane never reports unsaved changes.
				return false;
			}
		}

		/// <summary>
		/// User ask for release current result pane.
		/// </summary>
		/// <returns>Has release operation been successful ?</returns>
		public virtual bool Release()
		{
			// Returns true without raising ReleaseEvent. A subclass that wants handlers to veto
			// must call OnRelease and check Cancel itself.
			return true;
		}

		/// <summary>
		/// User ask for load result pane.
		/// </summary>
		/// <returns>Has load operation been successful ?</returns>
		public virtual bool Load()
		{
			// Returns true without raising LoadEvent. A cancellable load must call OnLoad and test
			// Cancel.
			return true;
		}

		/// <summary>
		/// Launch result pane's action.  This method is used when user has maximize a result pane but want to keep the scope pane with actions list.  IModuleResultPane implementation may propage action activation to all scope pane's action ; each one call to the result pane « Launch() » action.
		/// </summary>
		public virtual void Launch()
		{
			// Unlike Load and Release, Launch does raise its event.
			OnLaunch(EventArgs.Empty);
		}

		/// <summary>
		/// Event triggered when result pane is closed.
		/// </summary>
		public event CancelEventHandler ReleaseEvent;

		/// <summary>
		/// Event triggered when result pane is opened.
		/// </summary>
		public event CancelEventHandler LoadEvent;

		/// <summary>
		/// Event triggered when scopup's Launch() command is invoked.
		/// </summary>
		public event EventHandler LaunchEvent;

		/// <summary>
		/// Overridable method to trigger release event.
		/// </summary>
		/// <param name="e">Provide release event arguments</param>
		protected virtual void OnRelease(CancelEventArgs e)
		{
			// Invoke the delegate.
			if (ReleaseEvent != null)
				ReleaseEvent(this, e);
		}

		/// <summary>
		/// Overridable method to trigger load event.
		/// </summary>
		/// <param name="e">Provide load event arguments</param>
		protected virtual void OnLoad(CancelEventArgs e)
		{
			// Invoke the delegate.
			if (LoadEvent != null)
				LoadEvent(this, e);
		}
		/// <summary>
		/// Overridable method to trigger launch event.
		/// </summary>
		/// <param name="e">Provide launch event arguments</param>
		protected virtual void OnLaunch(EventArgs e)
		{
			// Invoke the delegate.
			if (LaunchEvent != null)
				LaunchEvent(this, e);
		}
	}
}
