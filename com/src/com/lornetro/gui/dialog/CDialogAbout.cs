namespace com.lornetro.gui.dialog
{
	using IKVM.Attributes;

	/// <summary>
	/// About box: the product title, its version, build date and build number, with a button that
	/// opens the author dialog and one that closes the box. Labels come from the dialog resources
	/// of the given locale; closing the box disposes it.
	/// </summary>
	[Implements(new string[] {"java.awt.event.ActionListener"})]
	[global::System.Serializable]
	public class CDialogAbout : javax.swing.JDialog, java.awt.@event.ActionListener
	{
		internal javax.swing.JPanel pPanelInfos;

		internal javax.swing.JPanel pPanelButton;

		internal javax.swing.JButton pBtnAuthor;

		internal javax.swing.JButton pBtnOk;

		// May be null; then the author button is never placed in the dialog.
		internal CDialogAuthor pDialogAuthor;

		public CDialogAbout(java.util.Locale aLocale, string aTitle, string aVersion, string aBuildDate, string aBuildNum, CDialogAuthor aDialogAuthor)
		{
			// Without a locale no resources are loaded, and every getText call returns its key.
			CResourcesDialog cResourcesDialog = (aLocale != null) ? new CResourcesDialog(aLocale) : null;
			this.pDialogAuthor = aDialogAuthor;
			this.pPanelInfos = new javax.swing.JPanel();
			this.pPanelButton = new javax.swing.JPanel();
			this.pBtnAuthor = new javax.swing.JButton();
			this.pBtnOk = new javax.swing.JButton();
			// Passing true reads a title resource rather than a label resource.
			this.setTitle(CDialogAbout.getText(cResourcesDialog, true, "dialog.about"));
			// Zero rows and one column: every added label gets its own row, whatever their number.
			this.pPanelInfos.setLayout(new java.awt.GridLayout(0, 1));
			this.pPanelInfos.add(new javax.swing.JLabel(aTitle));
			this.addInfo(cResourcesDialog, "about.version", aVersion);
			this.addInfo(cResourcesDialog, "about.builddate", aBuildDate);
			this.addInfo(cResourcesDialog, "about.buildnum", aBuildNum);
			this.pPanelInfos.add(new javax.swing.JLabel(CDialogAbout.getText(cResourcesDialog, false, "about.copyright")));
			this.pBtnAuthor.setText(CDialogAbout.getText(cResourcesDialog, true, "dialog.author"));
			this.pBtnAuthor.addActionListener((java.awt.@event.ActionListener) this);
			this.pBtnOk.setText(CDialogAbout.getText(cResourcesDialog, false, "btn.close"));
			this.pBtnOk.addActionListener((java.awt.@event.ActionListener) this);
			// FlowLayout(2) is FlowLayout.RIGHT, which aligns the buttons to the right.
			this.pPanelButton.setLayout(new java.awt.FlowLayout(2));
			// The author button still has its listener, but while it is not placed it cannot be
			// clicked, so the author branch of actionPerformed only runs with a dialog present.
			if (this.pDialogAuthor != null)
			{
				this.pPanelButton.add((java.awt.Component) this.pBtnAuthor, (object) null);
			}
			this.pPanelButton.add((java.awt.Component) this.pBtnOk, (object) null);
			this.getContentPane().setLayout(new java.awt.BorderLayout());
			// "Center" gives the labels all the remaining space; "South" keeps the buttons at the
			// bottom edge.
			this.getContentPane().add((java.awt.Component) this.pPanelInfos, (object) "Center");
			this.getContentPane().add((java.awt.Component) this.pPanelButton, (object) "South");
		}

		private void addInfo(CResourcesDialog aResources, string aKey, string aValue)
		{
			// Example: key "about.version" with value "1.2" gives the resource label, a space and
			// "1.2".
			this.pPanelInfos.add(new javax.swing.JLabel(CDialogAbout.getText(aResources, false, aKey) + " " + aValue));
		}

		// With no locale the key itself is the text, as in CDialogText.
		private static string getText(CResourcesDialog aResources, bool aTitle, string aKey)
		{
			if (aResources == null)
			{
				return aKey;
			}
			return aTitle ? aResources.getTitle(aKey) : aResources.getLabel(aKey);
		}

		internal virtual void cancel()
		{
			this.dispose();
		}

		protected internal override void processWindowEvent(java.awt.@event.WindowEvent e)
		{
			// The close box disposes the dialog through cancel before the base class handles the
			// event.
			if (e.getID() == java.awt.@event.WindowEvent.WINDOW_CLOSING)
			{
				this.cancel();
			}
			base.processWindowEvent(e);
		}

		public virtual void actionPerformed(java.awt.@event.ActionEvent e)
		{
			object source = ((java.util.EventObject) e).getSource();
			if (object.ReferenceEquals(source, this.pBtnOk))
			{
				this.cancel();
			}
			else if (object.ReferenceEquals(source, this.pBtnAuthor))
			{
				// pack sizes the author dialog to its content, which is then centred over this
				// box; as a modal dialog, setVisible blocks until it is closed.
				this.pDialogAuthor.pack();
				this.pDialogAuthor.setLocationRelativeTo((java.awt.Component) this);
				this.pDialogAuthor.setModal(true);
				((java.awt.Dialog) this.pDialogAuthor).setVisible(true);
			}
		}

		[HideFromJava]
		protected CDialogAbout(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
