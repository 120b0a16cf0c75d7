/*
 * Keeps a splash window updated from its own thread while other code reports progress. Producers
 * call the synchronized setProgress and setProgressText, and run reads both values through
 * synchronized getters every 200 ms and pushes them to the CSplashWindow. close clears the loop
 * flag and joins the thread, so when it returns normally the window has been closed and released.
 * The constructor creates the window and starts the thread immediately.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.lornetro.gui.splash
{
	public class CSplash : global::java.lang.Thread
	{
		/// <summary>
		/// Creates the window before start(), since run uses it from the first pass. Progress
		/// starts at 0 with no text.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 116, 98, 233, 22, 143, 136, 232, 103, 151, 104, 105})]
		public CSplash(string aLang, string aName, string aVersion, string aAuthor, string aWeb, string aMail, string aImagePath)
		{
			pContinue = true;
			System.Threading.Thread.MemoryBarrier();
			this.pProgressText = null;
			this.pProgressValue = 0;
			this.pSplashWindow = new CSplashWindow(aLang, aName, aVersion, aAuthor, aWeb, aMail, aImagePath);
			this.setPriority(Thread.NORM_PRIORITY);
			this.start();
		}
		
		/// <summary>
		/// Uses the default image file name.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 119, 66, 119})]
		public CSplash(string aLang, string aName, string aVersion, string aAuthor, string aWeb, string aMail)
			: this(aLang, aName, aVersion, aAuthor, aWeb, aMail, "SageSplash.png")
		{
		}
		
		/// <summary>
		/// Synchronized with the setters, so run reads values written under the same lock.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[LineNumberTable(146)]
		private int getProgressValue()
		{
			return this.pProgressValue;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[LineNumberTable(138)]
		private string getProgressText()
		{
			return this.pProgressText;
		}
		
		/// <summary>
		/// Signals the loop to stop, then waits for run to close the window; the wait can last up
		/// to one 200 ms sleep. If the wait is interrupted, the exception is swallowed and close
		/// returns early.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 112, 66, 175, 222, 3, 226, 70})]
		public virtual void close()
		{
			this.pContinue = false;
			System.Threading.Thread.MemoryBarrier();
			try
			{
				this.join();
			}
			catch (global::System.Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
			}
		}
		
		/// <summary>
		/// Fills author, web, mail and image from the class's default constants.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 123, 162, 127, 1})]
		public CSplash(string aLang, string aName, string aVersion)
			: this(aLang, aName, aVersion, "Sage X3", "www.vendor.example", "infos@vendor.example", "SageSplash.png")
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 102, 66, 139, 216, 223, 4, 3, 130, 227, 69, 108, 104})]
		public override void run()
		{
			while (this.pContinue)
			{
				this.pSplashWindow.setProgress(this.getProgressValue(), this.getProgressText());
				try
				{
					// Refresh interval; an interrupted sleep is ignored and the loop continues.
					Thread.sleep(200L);
				}
				catch (global::System.Exception ex)
				{
					Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
				}
			}
			// Runs once, after the loop exits; the field is cleared after the window is closed.
			this.pSplashWindow.close();
			this.pSplashWindow = null;
		}
		
		/// <summary>
		/// Changes only the value; the last text stays shown.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[] {159, 96, 66, 104})]
		public virtual void setProgress(int aProgressValue)
		{
			this.pProgressValue = aProgressValue;
		}
		
		/// <summary>
		/// Sets the value and the text in one locked step.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[] {159, 94, 98, 104, 104})]
		public virtual void setProgress(int aProgressValue, string aProgressText)
		{
			this.pProgressValue = aProgressValue;
			this.pProgressText = aProgressText;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[] {159, 92, 130, 104})]
		public virtual void setProgressText(string aProgressText)
		{
			this.pProgressText = aProgressText;
		}
		
		internal const string DEFAULT_AUTHOR = "Sage X3";
		
		internal const string DEFAULT_WEB = "www.vendor.example";
		
		internal const string DEFAULT_MAIL = "infos@vendor.example";
		
		internal const string DEFAULT_IMAGE = "SageSplash.png";
		
		/// <summary>
		/// Volatile loop flag, cleared by close.
		/// </summary>
		private volatile bool pContinue;
		
		private string pProgressText;
		
		private int pProgressValue;
		
		/// <summary>
		/// Used only by this thread's run loop; null once run ends.
		/// </summary>
		private CSplashWindow pSplashWindow;
	}
}
