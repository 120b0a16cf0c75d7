using System;
using System.Drawing;
using System.Windows.Forms;

namespace BeldeLix.Console.Modules
{
	/// <summary>
	/// Summary description for CMenuEntry.
	/// </summary>
	public class CMenuEntry : IMenuEntry
	{
		/// <summary>
		/// Set by a parent entry's Childs setter when this entry is assigned as one of its
		/// children.
		/// </summary>
		protected IMenuEntry _parent;
		protected IMenuEntry[] _childs;
		protected Icon _icon;
		protected bool _bchecked;
		protected bool _bSeparator;
		/// <summary>
		/// Entries start enabled and with empty text rather than null; the other fields start false
		/// or null.
		/// </summary>
		protected bool _bEnabled=true;
		protected string _strText="";

		/// <summary>
		/// Create a empty menu entry.
		/// </summary>
		public CMenuEntry()
		{
		}

		/// <summary>
		/// Create a menu entry with a known text for his text.
		/// </summary>
		/// <param name="pText">New menu entry's text.</param>
		public CMenuEntry(string pText)
		{
			Text=pText;
		}

		/// <summary>
		/// Create a menu entry with a known icon.
		/// </summary>
		/// <param name="pIcon">Menu entry's icon.</param>
		public CMenuEntry(Icon pIcon)
		{
			MenuEntryIcon=pIcon;
		}

		/// <summary>
		/// Create a menu entry with a known EventHandler for his Clicked event.
		/// </summary>
		/// <param name="pClickEventHandler">Entry's click event handler.</param>
		public CMenuEntry(EventHandler pClickEventHandler)
		{
			// Adding a null handler leaves Clicked without subscribers, so Click() then does
			// nothing.
			this.Clicked+=pClickEventHandler;
		}

		/// <summary>
		/// Create a menu entry with a known childs array.
		/// </summary>
		/// <param name="pChilds">Entry's child menu entries list.</param>
		public CMenuEntry(IMenuEntry[] pChilds)
		{
			Childs=pChilds;
		}

		/// <summary>
		/// Create a menu entry initialized with text and icon.
		/// </summary>
		/// <param name="pText">Menu entry's text.</param>
		/// <param name="pIcon">Menu entry's icon.</param>
		public CMenuEntry(string pText, Icon pIcon)
		{
			Text=pText;
			MenuEntryIcon=pIcon;
		}

		/// <summary>
		/// Create a menu entry initialized with text and a click event handler.
		/// </summary>
		/// <param name="pText">Menu entry's text.</param>
		/// <param name="pIcon">Menu entry's icon.</param>
		/// <param name="pClickEventHandler">Menu entry click event handler.</param>
		public CMenuEntry(string pText, Icon pIcon, EventHandler pClickEventHandler)
		{
			Text=pText;
			MenuEntryIcon=pIcon;
			this.Clicked+=pClickEventHandler;
		}

		/// <summary>
		/// Create a menu entry initialized with text and childs menu entries.
		/// </summary>
		/// <param name="pText">Menu entry's text.</param>
		/// <param name="pIcon">Menu entry's icon.</param>
		/// <param name="pChilds">Menu entry's child menu entries list.</param>
		public CMenuEntry(string pText, Icon pIcon, IMenuEntry[] pChilds)
		{
			Text=pText;
			MenuEntryIcon=pIcon;
			Childs=pChilds;
		}

		/// <summary>
		/// Create a menu entry initialized with text and click event handler.
		/// </summary>
		/// <param name="pText">Menu entry's text.</param>
		/// <param name="pClickEventHandler">Menu entry's click event handler.</param>
		public CMenuEntry(string pText, EventHandler pClickEventHandler)
		{
			Text=pText;
			this.Clicked+=pClickEventHandler;
		}

		/// <summary>
		/// Create a menu entry initialized with text, icon, click event handler and childs entries list.
		/// </summary>
		/// <param name="pText">Menu entry's text.</param>
		/// <param name="pIcon">Menu entry's icon.</param>
		/// <param name="pClickEventHandler">Menu entry's click event handler.</param>
		/// <param name="pChilds">Menu entry's child entries list.</param>
		public CMenuEntry(string pText, Icon pIcon, EventHandler pClickEventHandler, IMenuEntry[] pChilds)
		{
			Text=pText;
			MenuEntryIcon=pIcon;
			this.Clicked+=pClickEventHandler;
			Childs=pChilds;
		}

		/// <summary>
		/// Create a menu entry initialized with text, and childs entries list.
		/// </summary>
		/// <param name="pText">Menu entry's text.</param>
		/// <param name="pClickEventHandler">Menu entry's click event handler.</param>
		/// <param name="pChilds">Menu entry's child entries list.</param>
		public CMenuEntry(string pText, EventHandler pClickEventHandler, IMenuEntry[] pChilds)
		{
			Text=pText;
			this.Clicked+=pClickEventHandler;
			Childs=pChilds;
		}

		/// <summary>
		/// Create a menu entry initialized with text and childs entries list.
		/// </summary>
		/// <param name="pText">Menu entry's text.</param>
		/// <param name="pChilds">Menu entry's child entries list.</param>
		public CMenuEntry(string pText, IMenuEntry[] pChilds)
		{
			Text=pText;
			Childs=pChilds;
		}

		/// <summary>
		/// Create a menu entry initialized with icon and click event handler.
		/// </summary>
		/// <param name="pIcon">Menu entry's icon.</param>
		/// <param name="pClickEventHandler">Menu entry's click event handler.</param>
		public CMenuEntry(Icon pIcon, EventHandler pClickEventHandler)
		{
			MenuEntryIcon=pIcon;
			this.Clicked+=pClickEventHandler;
		}

		/// <summary>
		/// Create a menu entry initialized with icon and childs entries list.
		/// </summary>
		/// <param name="pIcon">Menu entry's icon.</param>
		/// <param name="pChilds">Menu entry's child entries list.</param>
		public CMenuEntry(Icon pIcon, IMenuEntry[] pChilds)
		{
			MenuEntryIcon=pIcon;
			Childs=pChilds;
		}

		/// <summary>
		/// Create a menu entry initialized with click event handler and childs entries list.
		/// </summary>
		/// <param name="pClickEventHandler">Menu entry's click event handler.</param>
		/// <param name="pChilds">Menu entry's child entries list.</param>
		public CMenuEntry(EventHandler pClickEventHandler, IMenuEntry[] pChilds)
		{
			this.Clicked+=pClickEventHandler;
			Childs=pChilds;
		}

		/// <summary>
		/// Get or set entry's separator state.
		/// </summary>
		public virtual bool Separator
		{
			get{return _bSeparator;}
			set{_bSeparator=value;}
		}
		
		/// <summary>
		/// Get or set entry's parent entry.  May be null if entry has no parent.
		/// </summary>
		public virtual IMenuEntry Parent
		{
			get{return _parent;}
			set{_parent=value;}
		}

		/// <summary>
		/// Get or set entry's child entries list.  May be null if entry has no child.
		/// </summary>
		public virtual IMenuEntry[] Childs
		{
			get
			{
				return _childs;
			}
			set
			{
				// The caller's array is stored by reference, not copied, so later changes to its
				// slots show through here.
				_childs = value;
				// Assigning null drops the children but leaves their Parent pointing at this
				// entry.
				if (value != null)
				{
					// Only CMenuEntry children can be re-parented. Null slots and other IMenuEntry
					// implementations fall into the empty catch and keep their Parent unchanged.
					foreach (IMenuEntry _entry in _childs)
					{
						try
						{
							((CMenuEntry)_entry).Parent = this;
						}
						catch {}
					}
				}
			}
		}

		/// <summary>
		/// Get or set entry's icon.  May be null if entry has no icon.
		/// </summary>
		public virtual Icon MenuEntryIcon
		{
			get{return _icon;}
			set{_icon=value;}
		}

		/// <summary>
		/// Get or set entry's check state.
		/// </summary>
		public virtual bool Checked
		{
			get{return _bchecked;}
			set{_bchecked=value;}
		}

		/// <summary>
		/// Get or set entry's enabled state.
		/// </summary>
		public virtual bool Enabled
		{
			get{return _bEnabled;}
			set{_bEnabled=value;}
		}

		/// <summary>
		/// Get or set entry's text.
		/// </summary>
		public virtual string Text
		{
			get{return _strText;}
			// Null is accepted and replaces the empty-string default.
			set{_strText=value;}
		}

		/// <summary>
		/// Get or set entry's shortKey.
		/// </summary>
		public Shortcut ShortCut { get; set; }

		/// <summary>
		/// Indicate if the entry is a separator.
		/// </summary>
		/// <returns></returns>
		public virtual bool IsSeparator()
		{
            // Reads through the virtual property so that an override of Separator is honoured.
            return this.Separator;
		}

		/// <summary>
		/// Event triggered when entry is clicked.
		/// </summary>
		public event EventHandler Clicked;

		/// <summary>
		/// Manually trigger entry's clicked event.
		/// </summary>
		public virtual void Click()
		{
			// Raises the same event as a real click, synchronously on the calling thread.
			OnClicked(EventArgs.Empty);
		}

		/// <summary>
		/// Overridable method to trigger entry's clicked event method.
		/// </summary>
		/// <param name="e">Provide click event arguments.</param>
		protected virtual void OnClicked(EventArgs e)
		{
			// Invoke the delegate.
			if (Clicked != null)
				Clicked(this, e);
		}
	}
}
