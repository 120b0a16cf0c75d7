/*
 * Runs loading work on a background thread while a splash is shown, then closes the splash and
 * notifies the waiter. run calls loadThing for indices 1 to pNbCall, pausing pTempoBetweenCalls
 * milliseconds after each pass. Once all calls are done, it keeps looping until the waiter reports
 * ready.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.lornetro.gui.splash
{
	public abstract class CLoadThings : global::java.lang.Thread
	{
		/// <summary>
		/// Called on the background thread with a 1-based index, once for each index up to pNbCall.
		/// </summary>
		public abstract void loadThing(int i);
		
		/// <summary>
		/// Starts the thread as its last step, so every field is set before run can read it. With
		/// aNbCall 0, loadThing is never called and the thread only waits; with aTempoBetweenCalls
		/// 0, there is no pause between passes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 131, 66, 233, 37, 239, 92, 104, 104, 104, 105, 104, 105})]
		public CLoadThings(ISplashWaiter aSplashWaiter, CSplash aSplash, int aNbCall, long aTempoBetweenCalls)
		{
			pContinue = true;
			System.Threading.Thread.MemoryBarrier();
			this.pSplashWaiter = aSplashWaiter;
			this.pSplash = aSplash;
			this.pNbCall = aNbCall;
			this.pTempoBetweenCalls = aTempoBetweenCalls;
			this.setPriority(Thread.NORM_PRIORITY);
			this.start();
		}
		
		/// <summary>
		/// One call to loadThing, with no pause between passes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 136, 66, 110})]
		public CLoadThings(ISplashWaiter aSplashWaiter, CSplash aSplash)
			: this(aSplashWaiter, aSplash, 1, 0L)
		{
		}
		
		/// <summary>
		/// No loadThing calls: the thread only pauses and polls the waiter.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 134, 130, 109})]
		public CLoadThings(ISplashWaiter aSplashWaiter, CSplash aSplash, long aTempoBetweenCalls)
			: this(aSplashWaiter, aSplash, 0, aTempoBetweenCalls)
		{
		}

		/// <summary>
		/// Example with pNbCall 3 and a tempo of 100: passes 1 to 3 call loadThing(1), (2) and (3),
		/// each followed by a 100 ms sleep. From pass 3 on, each pass asks the waiter whether it is
		/// ready, and the loop stops once it is. The splash is closed before doWhenSpashEnded runs.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 128, 130, 99, 110, 133, 154, 139, 191, 4, 35, 162, 109, byte.MaxValue, 5, 70, 108, 108})]
		public override void run()
		{
			int callIndex = 0;
			while (this.pContinue)
			{
				callIndex++;
				if (this.pNbCall > 0L && callIndex <= this.pNbCall)
				{
					this.loadThing(callIndex);
				}
				if (this.pTempoBetweenCalls > 0L)
				{
					try
					{
						// An interrupted sleep is caught and ignored, and the loop carries on.
						Thread.sleep(this.pTempoBetweenCalls);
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
				if (callIndex >= this.pNbCall)
				{
					// The loop continues only while the waiter is not ready.
					this.pContinue = !this.pSplashWaiter.isSpashWaiterReady();
					System.Threading.Thread.MemoryBarrier();
				}
			}
			this.pSplash.close();
			this.pSplashWaiter.doWhenSpashEnded();
		}

		/// <summary>
		/// Volatile flag read by the loop; in the code shown, only run clears it.
		/// </summary>
		private volatile bool pContinue;
		
		protected internal ISplashWaiter pSplashWaiter;
		
		protected internal CSplash pSplash;
		
		protected internal int pNbCall;
		
		protected internal long pTempoBetweenCalls;
	}
}
