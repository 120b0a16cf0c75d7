/*
 * Starts a small Swing test application behind a splash screen. main sets the cross-platform look
 * and feel, creates a CSplash and this waiter, hands both to a CTesterLoadThings for 10 calls with
 * 500 between them, and then calls init. init builds and centers the main frame, and only then
 * raises the ready flag. The frame becomes visible only when doWhenSpashEnded is called, and any
 * startup exception is shown in a message dialog instead of propagating.
 */
using System;
using ikvm.@internal;
using ikvm.lang;
using java.awt;
using java.lang;
using java.util;
using javax.swing;
using com.lornetro.gui.dialog;
using com.lornetro.gui.splash;
using com.lornetro.util;

namespace com.lornetro.testers.gui.splash
{
	public class CSplashTester : global::java.lang.Object, global::com.lornetro.gui.splash.ISplashWaiter
	{
		public CSplashTester()
		{
			// With packFrame false, init validates the frame and keeps the 400 by 300 size set in
			// jbInit, instead of packing it to its preferred size.
			this.packFrame = false;
			this.pSpashWaiterReady = false;
			this.frame = (global::com.lornetro.testers.gui.splash.CSplashTesterFrame)null;
			this.pResources = new global::com.lornetro.testers.gui.splash.CSplashResource("FRA");
		}

		/// <summary>
		/// Synchronized on this instance. After construction, this is the only write to
		/// pSpashWaiterReady.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		internal virtual void setSpashWaiterReady()
		{
			this.pSpashWaiterReady = true;
		}

		public virtual void init(global::com.lornetro.gui.splash.CSplash aSplash)
		{
			this.frame = new global::com.lornetro.testers.gui.splash.CSplashTesterFrame(this, this.pResources);
			if (this.packFrame)
			{
				this.frame.pack();
			}
			else
			{
				this.frame.validate();
			}
			global::java.awt.Dimension screenSize = global::java.awt.Toolkit.getDefaultToolkit().getScreenSize();
			global::java.awt.Dimension frameSize = this.frame.getSize();
			// Each dimension is clamped to the screen first, so the centering offsets below cannot
			// go negative.
			if (frameSize.height > screenSize.height)
			{
				frameSize.height = screenSize.height;
			}
			if (frameSize.width > screenSize.width)
			{
				frameSize.width = screenSize.width;
			}
			// Centers the frame: on a 1280 by 1024 screen, a 400 by 300 frame is placed at (440,
			// 362).
			this.frame.setLocation((screenSize.width - frameSize.width) / 2, (screenSize.height - frameSize.height) / 2);
			// Raised only after the frame exists and is placed, so a caller that sees true can
			// call doWhenSpashEnded without meeting a null frame.
			this.setSpashWaiterReady();
		}

		public virtual void doWhenSpashEnded()
		{
			this.frame.setVisible(true);
		}

		public virtual bool isSpashWaiterReady()
		{
			return this.pSpashWaiterReady;
		}

		public static void main(string[] args)
		{
			try
			{
				global::javax.swing.UIManager.setLookAndFeel(global::javax.swing.UIManager.getCrossPlatformLookAndFeelClassName());
				global::com.lornetro.gui.splash.CSplash cSplash = new global::com.lornetro.gui.splash.CSplash("FRA", APP_NAME, APP_VERSION, APP_AUTHOR, APP_AUTHOR_URL, APP_AUTHOR_EMAIL);
				global::com.lornetro.testers.gui.splash.CSplashTester cSplashTester = new global::com.lornetro.testers.gui.splash.CSplashTester();
				// Created before init, so the waiter it receives still reports not ready at this
				// point.
				new global::com.lornetro.testers.gui.splash.CTesterLoadThings(cSplashTester, cSplash, 10, 500L);
				cSplashTester.init(cSplash);
			}
			catch (global::System.Exception ex)
			{
				// The mapped exception is turned into text by CException.eInString and shown as
				// the dialog body.
				global::System.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				global::javax.swing.JOptionPane.showMessageDialog(null, global::com.lornetro.util.CException.eInString(exception), "X3Web - Error", global::javax.swing.JOptionPane.INFORMATION_MESSAGE);
			}
		}

		public const string VERSION = "X3WebJuliet";

		public const string BUILD_DATE = "Tuesday, 2008 january 01 at 12:00:00";

		public const string BUILD_NUM = "Juliet-2008,01,01-12:00:00";

		internal const string APP_NAME = "CSplashTester";

		internal const string APP_AUTHOR = "Example Software Lab";

		internal const string APP_AUTHOR_URL = "www.vendor.example";

		internal const string APP_AUTHOR_EMAIL = "info@vendor.example";

		internal const string APP_VERSION = "v160_000";

		internal const string APP_LAST_BUILD = "16w-2024,01,07-15:50:12";

		internal bool packFrame;

		/// <summary>
		/// False from construction until the end of init; read through isSpashWaiterReady.
		/// </summary>
		internal bool pSpashWaiterReady;

		private global::com.lornetro.testers.gui.splash.CSplashTesterFrame frame;

		private global::com.lornetro.testers.gui.splash.CSplashResource pResources;
	}
}
