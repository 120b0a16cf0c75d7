using System;
using System.Windows.Forms;
using BeldeLix.Console.Resources.Configuration;
using System.ComponentModel;

namespace BeldeLix.Console.Modules
{
	/// <summary>
	/// Base class for scopup items.
	/// </summary>
	public class CModuleScopeElement : IModuleScopeElement
	{
		/// <summary>
		/// Parent of the module's scope element or null.
		/// </summary>
		public IModuleScopeElement Parent { get; set; }

		/// <summary>
		/// Get or set childs TreeNodeCollection.
		/// </summary>
		public IModuleScopeElement[] Childs
		{
			get
			{
				return this._childsElements;
			}
			set
			{
				// The caller's array is stored by reference, without copying.
				this._childsElements = value;

				if (value != null)
				{
					// Only CModuleScopeElement children get this element as Parent. Null slots and
					// other IModuleScopeElement types fall into the empty catch unchanged.
					foreach (IModuleScopeElement _element in _childsElements)
					{
						try
						{
							((CModuleScopeElement)_element).Parent = this;
						}
						catch { }
					}
				}
			}
		}
		private IModuleScopeElement[] _childsElements = null;

		/// <summary>
		/// Get or set scope element's icon.
		/// </summary>
		public System.Drawing.Icon ElementIcon { get; set; }

		/// <summary>
		/// Get or set scope's element's text.
		/// </summary>
		public string ElementText { get; set; }

		/// <summary>
		/// Get or set scope element's tooltip.
		/// </summary>
		public string ToolTip { get; set; }

		/// <summary>
		/// Get or set scope element's expanded state.
		/// </summary>
		public bool Expanded { get; set; }

		/// <summary>
		/// Get or set manually user data for call backs.
		/// </summary>
		public object Tag { get; set; }

		/// <summary>
		/// Create a scope element with default settings.
		/// </summary>
		public CModuleScopeElement()
		{
		}

		/// <summary>
		/// Create a CModuleScopeElement instance with a mapped text to display.
		/// </summary>
		/// <param name="pText">Element item's text.</param>
		public CModuleScopeElement(string pText)
		{
			// The icon, children and tooltip stay null, and Expanded stays false.
			this.ElementText = pText;
		}

		/// <summary>
		/// Create a CModuleScopeElement instance with a mapped text and icon to display.
		/// </summary>
		/// <param name="pText">Element item's text.</param>
		/// <param name="pIcon">Element item's icon.</param>
		public CModuleScopeElement(string pText, System.Drawing.Icon pIcon)
		{
			this.ElementText = pText;
			this.ElementIcon = pIcon;
		}

		/// <summary>
		/// Create a CModuleScopeElement instance with a mapped text, icon and child items to display.
		/// </summary>
		/// <param name="pText">Element item's text.</param>
		/// <param name="pIcon">Element item's icon.</param>
		/// <param name="pChildsElements">Element item's childs element</param>
		public CModuleScopeElement(string pText, System.Drawing.Icon pIcon, IModuleScopeElement[] pChildsElements)
		{
			this.ElementText = pText;
			this.ElementIcon = pIcon;
			this.Childs = pChildsElements;
		}

		/// <summary>
		/// Collapse the element node holder.
		/// </summary>
		public bool ModuleScopeElementCollapse()
		{
			// Handlers run before the state changes, so they still see the old Expanded value.
			// With no subscribers Cancel stays false and the collapse always succeeds.
			CancelEventArgs args = new CancelEventArgs();
			this.OnCollapse(args);

			// Expanded changes only when no handler set Cancel. The return value is true exactly
			// when the element was collapsed.
			if (!args.Cancel)
				this.Expanded = false;

			return !args.Cancel;
		}
		
		/// <summary>
		/// Expand the element node.
		/// </summary>
		public bool ModuleScopeElementExpand()
		{
			CancelEventArgs args = new CancelEventArgs();
			// Same rule as collapse: any handler can veto by setting Cancel, and Expanded becomes
			// true only otherwise.
			this.OnExpand(args);

			if (!args.Cancel)
				this.Expanded = true;

			return !args.Cancel;
		}
		
		/// <summary>
		/// Select the element node.
		/// </summary>
		public bool ModuleScopeElementSelect()
		{
			CancelEventArgs args = new CancelEventArgs();
			// No selection state is kept here. The result only says whether every handler let the
			// selection proceed.
			this.OnSelect(args);

			return !args.Cancel;
		}

		/// <summary>
		/// User switch to another element.
		/// </summary>
		public void ModuleScopeElementUnSelected()
		{
			// Unselection and double-click are plain notifications and cannot be cancelled.
			this.OnUnSelected(EventArgs.Empty);
		}

		/// <summary>
		/// Duble click on the node.
		/// </summary>
		public void ModuleScopeElementDoubleClick()
		{
			this.OnDoubleClick(EventArgs.Empty);
		}

		/// <summary>
		/// Event triggered when the element must be collapsed.
		/// </summary>
		public event CancelEventHandler Collapse ;

		/// <summary>
		/// Event triggered when the element must be expanded.
		/// </summary>
		public event CancelEventHandler Expand ;

		/// <summary>
		/// Event triggered when the element is selected by the user.
		/// </summary>
		public event CancelEventHandler Select ;

		/// <summary>
		/// Event triggered when the element is not more selected by the user.
		/// </summary>
		public event EventHandler UnSelected ;

		/// <summary>
		/// Event triggered when the user "double-clicked" this element.
		/// </summary>
		public event EventHandler DoubleClick ;

		/// <summary>
		/// Method to trigger collapse event.
		/// </summary>
		/// <param name="e">Provide collapse arguments.</param>
		protected void OnCollapse(CancelEventArgs e)
		{
			// Invoke the delegate.
			if (Collapse != null)
				Collapse(this, e);
		}

		/// <summary>
		/// Method to trigger expand event.
		/// </summary>
		/// <param name="e">Provide expand arguments.</param>
		protected void OnExpand(CancelEventArgs e)
		{
			// Invoke the delegate.
			if (Expand != null)
				Expand(this, e);
		}

		/// <summary>
		/// Method to trigger select event.
		/// </summary>
		/// <param name="e">Provide select arguments.</param>
		protected void OnSelect(CancelEventArgs e)
		{
			// Invoke the delegate.
			if (Select != null)
				Select(this, e);
		}

		/// <summary>
		/// Method to trigger UnSelected event.
		/// </summary>
		/// <param name="e">Provide UnSelected arguments.</param>
		protected void OnUnSelected(EventArgs e)
		{
			// Invoke the delegate.
			if (UnSelected != null)
				UnSelected(this, e);
		}
		/// <summary>
		/// Method to trigger double click event.
		/// </summary>
		/// <param name="e">Provide double click arguments.</param>
		protected void OnDoubleClick(EventArgs e)
		{
			// Invoke the delegate.
			if (DoubleClick != null)
				DoubleClick(this, e);
		}
	}
}
