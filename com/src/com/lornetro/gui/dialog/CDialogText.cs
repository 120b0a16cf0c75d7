/*
 * Shows a block of plain text in a scrollable, read-only dialog with a single close button. The
 * static show overloads build a dialog and hand it to showModal, which fills the text through
 * setContent. execModal then sizes the dialog to the parent frame and blocks in setVisible until
 * the dialog is disposed. The button, through actionPerformed, and the window's close box, through
 * processWindowEvent, both end in cancel, which disposes the dialog and so releases the blocked
 * caller. Titles and button labels come from the caller first, then from CResourcesDialog when a
 * locale is given, and otherwise fall back to the raw resource key strings.
 */
namespace com.lornetro.gui.dialog
{
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	
	[Implements(new string[] {"java.awt.event.ActionListener"})]
	[global::System.Serializable]
	public class CDialogText : javax.swing.JDialog, java.awt.@event.ActionListener
	{
		// Scroll pane placed in the center of the content pane; its viewport shows the text pane.
		internal javax.swing.JScrollPane pScrollPaneText;
		
		internal javax.swing.JPanel pPanelText;
		
		// Receives the displayed text; either supplied by the caller or created by the private
		// constructor.
		internal CScrollableTextPane pScrollableTextPane;
		
		internal java.awt.BorderLayout pBorderLayoutMain;
		
		internal javax.swing.JPanel pPanelButton;
		
		// The only button; the text jbInit gives it is a placeholder that the public constructor
		// replaces.
		internal javax.swing.JButton pBtnOk;
		
		internal java.awt.FlowLayout pFlowLayoutButton;
		
		// Wires the components together once. The button reports to this dialog's actionPerformed,
		// and the button row is right-aligned (FlowLayout alignment 2 is RIGHT) along the south
		// edge. The read-only text pane sits in the scroll pane's viewport in the center. This
		// must run after every field has been constructed, which the private constructor ensures.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 119, 98, 113, 141, 114, 115, 173, 141, 115, 177, 184, 114, 119, 121})]
		[Throws(new string[] {"java.lang.Exception"})]
		private void jbInit()
		{
			this.pBtnOk.setText("btn.close");
			this.pBtnOk.addActionListener((java.awt.@event.ActionListener) this);
			this.pPanelButton.setLayout((java.awt.LayoutManager) this.pFlowLayoutButton);
			this.pPanelButton.add((java.awt.Component) this.pBtnOk, (object) null);
			this.pFlowLayoutButton.setAlignment(2);
			// Read-only, so the dialog only displays text.
			this.pScrollableTextPane.setEditable(false);
			this.pPanelText.add((java.awt.Component) this.pScrollableTextPane);
			this.pPanelText.setBackground(java.awt.Color.white);
			this.pScrollPaneText.getViewport().add((java.awt.Component) this.pScrollableTextPane, (object) null);
			this.getContentPane().setLayout((java.awt.LayoutManager) this.pBorderLayoutMain);
			this.getContentPane().add((java.awt.Component) this.pScrollPaneText, (object) "Center");
			this.getContentPane().add((java.awt.Component) this.pPanelButton, (object) "South");
		}
		
		// Resolves the title and button label. Explicit values win; missing ones are looked up in
		// CResourcesDialog only if a locale is given; anything still null falls back to the key
		// string itself. For example, (null, "Log", null, pane) does no lookup and yields the
		// title "Log" and the button text "btn.close".
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 124, 130, 139, 138, 104, 100, 110, 100, 142, 114, 153})]
		public CDialogText(java.util.Locale aLocale, string aTitle, string aButtonLabel, CScrollableTextPane aScrollableTextPane)
			: this(aScrollableTextPane)
		{
			// The resource bundle is loaded only when there is a locale and at least one value
			// left to fill.
			if (aLocale != null && (aTitle == null || aButtonLabel == null))
			{
				CResourcesDialog cResourcesDialog = new CResourcesDialog(aLocale);
				if (aTitle == null)
				{
					aTitle = cResourcesDialog.getTitle("dialog.text");
				}
				if (aButtonLabel == null)
				{
					aButtonLabel = cResourcesDialog.getLabel("btn.close");
				}
			}
			this.setTitle((aTitle != null) ? aTitle : "dialog.text");
			this.pBtnOk.setText((aButtonLabel != null) ? aButtonLabel : "btn.close");
		}
		
		// Creates every component before jbInit uses them, and replaces a null text pane with a
		// new one. If jbInit throws a Java exception, the exception is printed rather than
		// propagated, so the dialog is still returned but may be only partly wired.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 132, 66, 233, 46, 140, 204, 140, 140, 140, 236, 71, 178, 254, 69, 227, 61, 130, 167})]
		private CDialogText(CScrollableTextPane aScrollableTextPane)
		{
			this.pScrollPaneText = new javax.swing.JScrollPane();
			this.pPanelText = new javax.swing.JPanel();
			this.pBorderLayoutMain = new java.awt.BorderLayout();
			this.pPanelButton = new javax.swing.JPanel();
			this.pBtnOk = new javax.swing.JButton();
			this.pFlowLayoutButton = new java.awt.FlowLayout();
			this.pScrollableTextPane = ((aScrollableTextPane != null) ? aScrollableTextPane : new CScrollableTextPane());
			java.lang.Exception e;
			try
			{
				this.jbInit();
				return;
			}
			catch (global::System.Exception ex)
			{
				// Maps the caught .NET exception to a java.lang.Exception; a null result means it
				// is not one, and it is rethrown unchanged.
				java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				e = mapped;
			}
			e.printStackTrace();
		}
		
		// The title is taken as given; the button label comes from resources or its fallback, and
		// a fresh text pane is used.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 127, 130, 109})]
		public CDialogText(java.util.Locale aLocale, string aTitle)
			: this(aLocale, aTitle, null, null)
		{
		}
		
		// Fills the dialog before showing it, because execModal blocks until the dialog is closed.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 107, 66, 104, 106})]
		protected internal static void showModal(javax.swing.JFrame aFrame, CDialogText aDialog, string aText)
		{
			aDialog.setContent(aText);
			CDialogText.execModal(aFrame, aDialog);
		}
		
		// Passes no locale, so no resource lookup happens and null arguments fall back to the key
		// strings.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 125, 66, 109})]
		public CDialogText(string aTitle, string aButtonLabel)
			: this((java.util.Locale) null, aTitle, aButtonLabel, null)
		{
		}
		
		// Splits the content on newlines and appends each piece in the "normal" style.
		// StringTokenizer skips empty tokens, so "a\n\nb" appends only "a" and "b" and blank lines
		// are dropped. The text is appended to whatever the pane already holds.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 113, 130, 109, 137, 153})]
		protected internal virtual void setContent(string aContent)
		{
			java.util.StringTokenizer stringTokenizer = new java.util.StringTokenizer(aContent, "\n");
			while (stringTokenizer.hasMoreTokens())
			{
				this.pScrollableTextPane.appendText(stringTokenizer.nextToken(), "normal");
			}
		}
		
		// Sizes the dialog to the frame's bounds shrunk by 20 pixels on each side. A frame at
		// (100,100) measuring 800x600 gives (120,120) measuring 760x560. aFrame must be non-null,
		// since its bounds are read.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 105, 130, 104, 107, 107})]
		protected internal static void execModal(javax.swing.JFrame aFrame, CDialogText aDialog)
		{
			java.awt.Rectangle bounds = ((java.awt.Component) aFrame).getBounds();
			bounds.grow(-20, -20);
			CDialogText.execModal(aFrame, bounds, aDialog);
		}
		
		// Applies the given rectangle as the final position and size, and makes the dialog modal
		// before showing it. As a result, setVisible(true) blocks the calling thread until the
		// dialog is hidden or disposed.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 101, 66, 104, 104, 232, 69, 106})]
		protected internal static void execModal(javax.swing.JFrame aFrame, java.awt.Rectangle aRect, CDialogText aDialog)
		{
			((java.awt.Window) aDialog).setLocationRelativeTo((java.awt.Component) aFrame);
			((java.awt.Window) aDialog).setBounds(aRect);
			((java.awt.Dialog) aDialog).setModal(true);
			((java.awt.Dialog) aDialog).setVisible(true);
		}
		
		// Disposing ends the blocking setVisible call made in execModal.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 95, 130, 105})]
		internal virtual void cancel()
		{
			this.dispose();
		}
		
		// Locale only: both the title and the button label come from resources, or else from the
		// key strings.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 128, 66, 109})]
		public CDialogText(java.util.Locale aLocale)
			: this(aLocale, null, null, null)
		{
		}
		
		// One-call entry point: builds a locale-aware dialog, fills it with aText and blocks until
		// it is closed.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 110, 66, 113})]
		public static void show(javax.swing.JFrame aFrame, java.util.Locale aLocale, string aTitle, string aText)
		{
			CDialogText.showModal(aFrame, new CDialogText(aLocale, aTitle), aText);
		}
		
		// Same flow, but with explicit labels and no resource lookup.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 109, 130, 113})]
		public static void show(javax.swing.JFrame aFrame, string aTitle, string aButtonLabel, string aText)
		{
			CDialogText.showModal(aFrame, new CDialogText(aTitle, aButtonLabel), aText);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 97, 66, 142, 135, 106})]
		protected internal override void processWindowEvent(java.awt.@event.WindowEvent e)
		{
			// The dialog is disposed before the base handling runs.
			if (e.getID() == java.awt.@event.WindowEvent.WINDOW_CLOSING)
			{
				// Closing the window takes the same path as the close button.
				this.cancel();
			}
			base.processWindowEvent(e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 93, 66, 143, 137})]
		public virtual void actionPerformed(java.awt.@event.ActionEvent e)
		{
			// Only events whose source is the close button close the dialog; jbInit registers this
			// listener on that button alone.
			if (object.ReferenceEquals(((java.util.EventObject) e).getSource(), this.pBtnOk))
			{
				this.cancel();
			}
		}
		
		// Used by .NET serialization; state is restored through the base class only.
		[HideFromJava]
		protected CDialogText(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		
		private const long serialVersionUID = 3256445806692348210L;
	}
}
