using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BeldeLix.Console.Modules
{
	/// <summary>
	/// Summary description for CToolBarButton.
	/// </summary>
	public class CToolBarButton:IToolBarButton
	{
		/// <summary>
		/// Create an empty ToolBar button.
		/// </summary>
		public CToolBarButton()
		{
		}

		/// <summary>
		/// Create a ToolBar button with a known EventHandler for his Redrawing event.
		/// </summary>
		/// <param name="redrawEventHandler">ToolBar button's redraw event handler.</param>
		public CToolBarButton(EventHandler redrawEventHandler)
		{
			// A null handler leaves Redrawing without subscribers, so Redraw() then does nothing.
			this.Redrawing+=redrawEventHandler;
		}

		/// <summary>
		/// Create a ToolBar button initialized with icon.
		/// </summary>
		/// <param name="pIcon">ToolBar button's icon.</param>
		public CToolBarButton(Icon pIcon)
		{
			this.Icon=pIcon;
		}

		/// <summary>
		/// Create a ToolBar button initialized with icon and click event handler.
		/// </summary>
		/// <param name="pIcon">ToolBar button's icon.</param>
		/// <param name="pClickEventHandler">ToolBar button's click event handler.</param>
		public CToolBarButton(Icon pIcon, EventHandler pClickEventHandler)
		{
			this.Icon=pIcon;
			// A null handler leaves Clicked without subscribers.
			this.Clicked+=pClickEventHandler;
		}

		/// <summary>
		/// Get or set toolbar button's enabled state.
		/// </summary>
		public virtual bool Enabled { get; set; } = true;

		/// <summary>
		/// Get or set toolbar button's separator state.
		/// </summary>
		public virtual bool Separator { get; set; }

		/// <summary>
		/// Get or set toolbar button's 'pushed' state for multidisplay button.
		/// </summary>
		public virtual bool Pushed { get; set; }

		/// <summary>
		/// Get or set operationnal use data.  This may contain a configuration key to get the button' tooltip.
		/// </summary>
		public virtual object Tag { get; set; }

		/// <summary>
		/// Get or set toolbar button's tooltip text.
		/// </summary>
		public virtual string ToolTipText { get; set; } = string.Empty;

		/// <summary>
		/// Get or set toolbar button's icon.
		/// </summary>
		public virtual Icon Icon { get; set; }

		/// <summary>
		/// Get or set toolbar button's style : push, check, multistate...
		/// </summary>
		public virtual ToolBarButtonStyle Style
		{
			get{return this._buttonStyle;}
			set{this._buttonStyle=value;}
		}
		/// <summary>
		/// New buttons are plain push buttons until Style is changed.
		/// </summary>
		protected ToolBarButtonStyle _buttonStyle = ToolBarButtonStyle.PushButton;

		/// <summary>
		/// Get or set toolbar button's text.
		/// </summary>
		public virtual string Text { get; set; } = string.Empty;

        /// <summary>
		/// Get or set toolbar button's shortKey.
		/// </summary>
        public Keys ShortCut { get; set; }

        /// <summary>
        /// Refresh the toolbar button.
        /// </summary>
        public void Refresh()
        {
        }

		/// <summary>
		/// Indicate if the toolbar button is a separator.
		/// </summary>
		/// <returns></returns>
		public virtual bool IsSeparator()
		{
			// Reads the virtual Separator so that overrides are honoured.
			return Separator;
		}

		/// <summary>
		/// Event triggered when the button must be redraw.
		/// </summary>
		public event EventHandler Redrawing ;

		/// <summary>
		/// Event triggered when the button has been clicked.
		/// </summary>
		public event EventHandler Clicked ;

		/// <summary>
		/// Manually trigger toolbar button redrawing.
		/// </summary>
		public virtual void Redraw()
		{
			// Only raises Redrawing; any actual drawing is left to the handlers.
			OnRedraw(EventArgs.Empty);
		}

		/// <summary>
		/// Manually trigger toolbar button click.
		/// </summary>
		public virtual void Click()
		{
			// Raises the same event as a user click, synchronously on the caller's thread.
			OnClicked(EventArgs.Empty);
		}

		/// <summary>
		/// Overridable method to trigger redrawing event.
		/// </summary>
		/// <param name="e">Provide button redrawing arguments.</param>
		protected virtual void OnRedraw(EventArgs e)
		{
			// Invoke the delegate.
			if (Redrawing != null)
			{
				Redrawing(this, e);
			}
		}

		/// <summary>
		/// Overridable method to trigger clicked event.
		/// </summary>
		/// <param name="e">Provide button click arguments.</param>
		protected virtual void OnClicked(EventArgs e)
		{
			// Invoke the delegate.
			if (Clicked != null)
				Clicked(this, e);
		}
		/// <summary>
		/// Null by default, so callers must test for null before iterating. No Parent link is set
		/// on these children.
		/// </summary>
		public virtual List<CToolBarButton> Childs { get; set; } = null;
	}
}
