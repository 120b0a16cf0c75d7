/*
 * Gives the tester an About box built from the shared CDialogAbout, filled with the resources'
 * locale and title, fixed version and build strings, and an author panel.
 */
using System;
using ikvm.@internal;
using ikvm.lang;
using java.awt;
using java.awt.@event;
using java.lang;
using javax.swing;
using javax.swing.border;
using com.lornetro.gui.dialog;

namespace com.lornetro.testers.gui.splash
{
	[global::System.Serializable]
	public class CSplashTesterFrame_AboutBox : global::com.lornetro.gui.dialog.CDialogAbout
	{
		public CSplashTesterFrame_AboutBox(global::com.lornetro.testers.gui.splash.CSplashTester aTraceServer, global::com.lornetro.testers.gui.splash.CSplashResource aResources) : base(aResources.getCurrentLocale(), aResources.getTitle("mainframe"), "X3WebJuliet", "Tuesday, 2008 january 01 at 12:00:00", "Juliet-2008,01,01-12:00:00", new global::com.lornetro.testers.gui.splash.CDialogAuthorOG(aResources))
		{
			// Packing here sets the preferred size that jMenuHelpAbout_actionPerformed reads to
			// center the box.
			this.pack();
		}

		private const long serialVersionUID = 3256718472808707637L;
	}
}
