/*
 * Builds the tester's main window: a menu bar with File and Help menus, a toolbar of three icon
 * buttons at the top of a BorderLayout content pane, and a status label at the bottom. Each menu
 * item and the third button get a small nested listener class that only forwards the event to a
 * handler method on the frame. Those handlers end the process, open a centered modal About box,
 * start a fresh splash screen, or show a history dialog. Closing the window goes through
 * processWindowEvent, which ends the process the same way File > Exit does.
 */
using System;
using ikvm.@internal;
using ikvm.lang;
using java.awt;
using java.awt.image;
using java.awt.@event;
using java.io;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.border;
using com.lornetro.gui.dialog;
using com.lornetro.util;

namespace com.lornetro.testers.gui.splash
{
	[global::System.Serializable]
	public class CSplashTesterFrame : global::javax.swing.JFrame
	{
		/// <summary>
		/// Every component is created before jbInit, because jbInit only configures and wires
		/// existing fields. The tester and resources are stored for the About handler.
		/// </summary>
		public CSplashTesterFrame(global::com.lornetro.testers.gui.splash.CSplashTester aSplashTester, global::com.lornetro.testers.gui.splash.CSplashResource aResources)
		{
			this.jMenuBar1 = new global::javax.swing.JMenuBar();
			this.jMenuFile = new global::javax.swing.JMenu();
			this.jMenuFileExit = new global::javax.swing.JMenuItem();
			this.jMenuHelp = new global::javax.swing.JMenu();
			this.jMenuHelpAbout = new global::javax.swing.JMenuItem();
			this.jMenuHelpTestSplash = new global::javax.swing.JMenuItem();
			this.jToolBar = new global::javax.swing.JToolBar();
			this.jButton1 = new global::javax.swing.JButton();
			this.jButton2 = new global::javax.swing.JButton();
			this.jButton3 = new global::javax.swing.JButton();
			this.statusBar = new global::javax.swing.JLabel();
			this.borderLayout1 = new global::java.awt.BorderLayout();
			this.pSplashTester = aSplashTester;
			this.pResources = aResources;
			// Turns on window events, so processWindowEvent receives them even though no window
			// listener is registered.
			this.enableEvents(global::java.awt.AWTEvent.WINDOW_EVENT_MASK);
			try
			{
				this.jbInit();
			}
			catch (global::System.Exception ex)
			{
				// When the mapping gives null, the original exception is rethrown. Otherwise its
				// stack trace is printed and the constructor returns with the frame only partly
				// set up.
				global::java.lang.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (exception == null)
				{
					throw;
				}
				global::java.lang.Throwable.instancehelper_printStackTrace(exception);
			}
		}

		public virtual void jMenuFileExit_actionPerformed(global::java.awt.@event.ActionEvent e)
		{
			// Ends the whole process with status 0. The event argument is never read, which is why
			// processWindowEvent can pass null.
			global::java.lang.System.exit(0);
		}

		private void jbInit()
		{
			// Icons are looked up with getResource relative to this class, so the gif files must
			// sit in this class's package on the class path.
			this.image1 = new global::javax.swing.ImageIcon(global::ikvm.@internal.ClassLiteral<global::com.lornetro.testers.gui.splash.CSplashTesterFrame>.Value.getResource("openFile.gif"));
			this.image2 = new global::javax.swing.ImageIcon(global::ikvm.@internal.ClassLiteral<global::com.lornetro.testers.gui.splash.CSplashTesterFrame>.Value.getResource("closeFile.gif"));
			this.image3 = new global::javax.swing.ImageIcon(global::ikvm.@internal.ClassLiteral<global::com.lornetro.testers.gui.splash.CSplashTesterFrame>.Value.getResource("help.gif"));
			this.contentPane = (global::javax.swing.JPanel)this.getContentPane();
			this.contentPane.setLayout(this.borderLayout1);
			// CSplashTester.init keeps this fixed size because it validates rather than packs the
			// frame.
			this.setSize(new global::java.awt.Dimension(400, 300));
			this.setTitle("Splash Tester");
			// A single space rather than empty text keeps the label one line tall in the South
			// area.
			this.statusBar.setText(" ");
			this.jMenuFile.setText("File");
			this.jMenuFileExit.setText("Exit");
			this.jMenuFileExit.addActionListener(new global::com.lornetro.testers.gui.splash.CSplashTesterFrame.ExitActionListener(this));
			this.jMenuHelp.setText("Help");
			this.jMenuHelpAbout.setText("About");
			this.jMenuHelpAbout.addActionListener(new global::com.lornetro.testers.gui.splash.CSplashTesterFrame.AboutActionListener(this));
			this.jMenuHelpTestSplash.setText("Test splash");
			this.jMenuHelpTestSplash.addActionListener(new global::com.lornetro.testers.gui.splash.CSplashTesterFrame.TestSplashActionListener(this));
			this.jButton1.setIcon(this.image1);
			this.jButton1.setToolTipText("Open File");
			this.jButton2.setIcon(this.image2);
			this.jButton2.setToolTipText("Close File");
			this.jButton3.setIcon(this.image3);
			this.jButton3.addActionListener(new global::com.lornetro.testers.gui.splash.CSplashTesterFrame.HistoryActionListener(this));
			this.jButton3.setToolTipText("Help");
			this.jToolBar.add(this.jButton1);
			this.jToolBar.add(this.jButton2);
			this.jToolBar.add(this.jButton3);
			this.jMenuFile.add(this.jMenuFileExit);
			// Test splash is added before About, so it appears first in the Help menu.
			this.jMenuHelp.add(this.jMenuHelpTestSplash);
			this.jMenuHelp.add(this.jMenuHelpAbout);
			this.jMenuBar1.add(this.jMenuFile);
			this.jMenuBar1.add(this.jMenuHelp);
			this.setJMenuBar(this.jMenuBar1);
			// North and South are BorderLayout positions; the center area stays empty.
			this.contentPane.add(this.jToolBar, "North");
			this.contentPane.add(this.statusBar, "South");
		}

		/// <summary>
		/// Builds the same window but leaves pSplashTester and pResources null, so the About
		/// handler passes nulls on.
		/// </summary>
		public CSplashTesterFrame()
		{
			this.jMenuBar1 = new global::javax.swing.JMenuBar();
			this.jMenuFile = new global::javax.swing.JMenu();
			this.jMenuFileExit = new global::javax.swing.JMenuItem();
			this.jMenuHelp = new global::javax.swing.JMenu();
			this.jMenuHelpAbout = new global::javax.swing.JMenuItem();
			this.jMenuHelpTestSplash = new global::javax.swing.JMenuItem();
			this.jToolBar = new global::javax.swing.JToolBar();
			this.jButton1 = new global::javax.swing.JButton();
			this.jButton2 = new global::javax.swing.JButton();
			this.jButton3 = new global::javax.swing.JButton();
			this.statusBar = new global::javax.swing.JLabel();
			this.borderLayout1 = new global::java.awt.BorderLayout();
			this.enableEvents(global::java.awt.AWTEvent.WINDOW_EVENT_MASK);
			try
			{
				this.jbInit();
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (exception == null)
				{
					throw;
				}
				global::java.lang.Throwable.instancehelper_printStackTrace(exception);
			}
		}

		public virtual void jMenuHelpAbout_actionPerformed(global::java.awt.@event.ActionEvent e)
		{
			// The About box packs itself in its constructor, so its preferred size is already
			// known here for centering.
			global::com.lornetro.testers.gui.splash.CSplashTesterFrame_AboutBox cSplashTesterFrame_AboutBox = new global::com.lornetro.testers.gui.splash.CSplashTesterFrame_AboutBox(this.pSplashTester, this.pResources);
			global::java.awt.Dimension preferredSize = cSplashTesterFrame_AboutBox.getPreferredSize();
			global::java.awt.Dimension size = this.getSize();
			global::java.awt.Point location = this.getLocation();
			// Centers the box over this frame: a 300 by 200 box over a 400 by 300 frame at (440,
			// 362) lands at (490, 412).
			cSplashTesterFrame_AboutBox.setLocation((size.width - preferredSize.width) / 2 + location.x, (size.height - preferredSize.height) / 2 + location.y);
			// Because the box is modal, setVisible blocks this handler until the box is closed.
			cSplashTesterFrame_AboutBox.setModal(true);
			cSplashTesterFrame_AboutBox.setVisible(true);
		}

		public virtual void jMenuHelpTestSplash_actionPerformed(global::java.awt.@event.ActionEvent e)
		{
			// The unqualified names resolve to this class's own constants, not CSplashTester's. No
			// load object is attached to this splash before it starts.
			global::com.lornetro.gui.splash.CSplash cSplash = new global::com.lornetro.gui.splash.CSplash("FRA", APP_NAME, APP_VERSION, APP_AUTHOR, APP_AUTHOR_URL, APP_AUTHOR_EMAIL);
			cSplash.start();
		}

		protected override void processWindowEvent(global::java.awt.@event.WindowEvent e)
		{
			base.processWindowEvent(e);
			// The base handler runs first, then the whole application exits.
			if (e.getID() == global::java.awt.@event.WindowEvent.WINDOW_CLOSING)
			{
				this.jMenuFileExit_actionPerformed((global::java.awt.@event.ActionEvent)null);
			}
		}

		internal virtual void jButton3_actionPerformed(global::java.awt.@event.ActionEvent e)
		{
			// A new CHistory is built on every click for the named properties file.
			global::com.lornetro.util.CHistory cHistory = new global::com.lornetro.util.CHistory(this, "splashhistory.xml.properties");
			global::com.lornetro.gui.dialog.CDialogHistory.show((global::javax.swing.JFrame)this, global::java.util.Locale.FRENCH, "History of SplashTesterFrame", cHistory);
		}

		/// <summary>
		/// Serialization id for this Serializable frame.
		/// </summary>
		private const long serialVersionUID = 3257848800726169905L;

		internal global::javax.swing.JPanel contentPane;

		internal global::javax.swing.JMenuBar jMenuBar1;

		internal global::javax.swing.JMenu jMenuFile;

		internal global::javax.swing.JMenuItem jMenuFileExit;

		internal global::javax.swing.JMenu jMenuHelp;

		internal global::javax.swing.JMenuItem jMenuHelpAbout;

		internal global::javax.swing.JMenuItem jMenuHelpTestSplash;

		internal global::javax.swing.JToolBar jToolBar;

		internal global::javax.swing.JButton jButton1;

		internal global::javax.swing.JButton jButton2;

		internal global::javax.swing.JButton jButton3;

		internal global::javax.swing.ImageIcon image1;

		internal global::javax.swing.ImageIcon image2;

		internal global::javax.swing.ImageIcon image3;

		internal global::javax.swing.JLabel statusBar;

		internal global::java.awt.BorderLayout borderLayout1;

		/// <summary>
		/// Set only by the two-argument constructor and handed on to the About box.
		/// </summary>
		internal global::com.lornetro.testers.gui.splash.CSplashTester pSplashTester;

		internal global::com.lornetro.testers.gui.splash.CSplashResource pResources;

		/// <summary>
		/// APP_NAME through APP_VERSION below are the details the Test splash handler passes to
		/// CSplash.
		/// </summary>
		internal const string APP_NAME = "Trace Serveur";

		internal const string APP_AUTHOR = "Example Software Group";

		internal const string APP_AUTHOR_URL = "www.vendorgroup.example";

		internal const string APP_AUTHOR_EMAIL = "info@vendorgroup.example";

		internal const string APP_VERSION = "v140_003";

		internal const string APP_LAST_BUILD = "140-2003,06,12-08:46:29";

		/// <summary>
		/// Forwards File &gt; Exit to jMenuFileExit_actionPerformed. The frame reference is its
		/// only state.
		/// </summary>
		internal class ExitActionListener : global::java.lang.Object, global::java.awt.@event.ActionListener, global::java.util.EventListener
		{
			internal ExitActionListener(global::com.lornetro.testers.gui.splash.CSplashTesterFrame aPackage)
			{
				this.pFrame = aPackage;
			}

			public virtual void actionPerformed(global::java.awt.@event.ActionEvent e)
			{
				this.pFrame.jMenuFileExit_actionPerformed(e);
			}

			internal global::com.lornetro.testers.gui.splash.CSplashTesterFrame pFrame;
		}

		/// <summary>
		/// Forwards Help &gt; About to jMenuHelpAbout_actionPerformed.
		/// </summary>
		internal class AboutActionListener : global::java.lang.Object, global::java.awt.@event.ActionListener, global::java.util.EventListener
		{
			internal AboutActionListener(global::com.lornetro.testers.gui.splash.CSplashTesterFrame aPackage)
			{
				this.pFrame = aPackage;
			}

			public virtual void actionPerformed(global::java.awt.@event.ActionEvent e)
			{
				this.pFrame.jMenuHelpAbout_actionPerformed(e);
			}

			internal global::com.lornetro.testers.gui.splash.CSplashTesterFrame pFrame;
		}

		/// <summary>
		/// Forwards Help &gt; Test splash to jMenuHelpTestSplash_actionPerformed.
		/// </summary>
		internal class TestSplashActionListener : global::java.lang.Object, global::java.awt.@event.ActionListener, global::java.util.EventListener
		{
			internal TestSplashActionListener(global::com.lornetro.testers.gui.splash.CSplashTesterFrame aPackage)
			{
				this.pFrame = aPackage;
			}

			public virtual void actionPerformed(global::java.awt.@event.ActionEvent e)
			{
				this.pFrame.jMenuHelpTestSplash_actionPerformed(e);
			}

			internal global::com.lornetro.testers.gui.splash.CSplashTesterFrame pFrame;
		}

		/// <summary>
		/// Forwards clicks on the third toolbar button to jButton3_actionPerformed.
		/// </summary>
		internal class HistoryActionListener : global::java.lang.Object, global::java.awt.@event.ActionListener, global::java.util.EventListener
		{
			internal HistoryActionListener(global::com.lornetro.testers.gui.splash.CSplashTesterFrame aPackage)
			{
				this.pFrame = aPackage;
			}

			public virtual void actionPerformed(global::java.awt.@event.ActionEvent e)
			{
				this.pFrame.jButton3_actionPerformed(e);
			}

			internal global::com.lornetro.testers.gui.splash.CSplashTesterFrame pFrame;
		}
	}
}
