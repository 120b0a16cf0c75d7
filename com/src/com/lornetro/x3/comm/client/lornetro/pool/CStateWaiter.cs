/*
 * Blocks the caller until a pool enters one of a set of wanted states or reports itself
 * unavailable. execWaiting sleeps before each check and throws a CException once the elapsed time
 * exceeds the maximum. The exception message comes from the pool's resources and names the wanted
 * states, the pool alias and the limit in seconds. A single wanted state is wrapped into a
 * one-element array, so both constructors share one matching path.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;
using java.lang;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	[SourceFile("CPoolEntries.java")]
	internal class CStateWaiter : Object
	{
		/// <summary>
		/// Stays -1 until execWaiting ends without throwing, so it keeps -1 after a timeout.
		/// </summary>
		private long pDuration;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CPoolEntries pPoolEntries;

		/// <summary>
		/// Poll interval in milliseconds, set to 100 by the constructor. It is internal, so it can
		/// be changed before execWaiting runs.
		/// </summary>
		internal long pSleepTime;

		/// <summary>
		/// Limit in milliseconds; it is compared with currentTimeMillis differences and divided by
		/// 1000 for the message.
		/// </summary>
		internal long pTimeWaitMax;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ITracer pTracer;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int[] pWantedStates;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 157, 132, 66, 113 })]
		internal CStateWaiter(CPoolEntries aPoolEntries, int aWantedState, long aTimeWaitMax)
			: this(aPoolEntries, buildStateArray(aWantedState), aTimeWaitMax)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.util.CException" })]
		[LineNumberTable(new byte[]
		{
			157, 117, 66, 103, 99, 100, 238, 70, 122, 141,
			115, 178, 174, 112, 109, 109, 115, 115, 112, 175
		})]
		internal virtual void execWaiting()
		{
			long startTime = java.lang.System.currentTimeMillis();
			while (true)
			{
				// The first sleep comes before the first check, so even a pool already in a wanted
				// state costs one interval. An interrupted sleep only shortens the interval,
				// because its result is not checked.
				this.sleep(this.pSleepTime);
				// An unavailable pool ends the wait normally, in the same way as reaching a wanted
				// state.
				if (this.isWantedState(this.pPoolEntries.getState()) || this.pPoolEntries.isUnAvailable())
				{
					break;
				}

				// The limit is tested only after the state check, so the wait can overrun it by
				// about one interval. With a 250 ms limit and 100 ms sleeps, it throws at about
				// 300 ms unless that check succeeds.
				if (java.lang.System.currentTimeMillis() - startTime > this.pTimeWaitMax)
				{
					string message = this.buildMessTooLong();
					throw new CException(message);
				}
			}

			this.pDuration = java.lang.System.currentTimeMillis() - startTime;
			if (this.pTracer.traceLevelFilter(9))
			{
				// The trace buffer is borrowed from the tracer and pushed back after tracing.
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("execWaiting");
				cTraceBuffer.appendDescr("duration", this.pDuration);
				cTraceBuffer.appendDescr("timeWaitMax", this.pTimeWaitMax);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[LineNumberTable(2182)]
		internal virtual long getDuration()
		{
			return this.pDuration;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 157, 130, 130, 233, 30, 201, 234, 95, 104, 114, 104, 136 })]
		internal CStateWaiter(CPoolEntries aPoolEntries, int[] aWantedStates, long aTimeWaitMax)
		{
			this.pDuration = -1L;
			this.pSleepTime = 100L;
			this.pPoolEntries = aPoolEntries;
			this.pTracer = this.pPoolEntries.getTracer();
			this.pWantedStates = aWantedStates;
			this.pTimeWaitMax = aTimeWaitMax;
		}

		[LineNumberTable(new byte[] { 157, 140, 162, 104, 101 })]
		private static int[] buildStateArray(int aWantedState)
		{
			return new int[1] { aWantedState };
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 157, 126, 66, 103, 105, 99, 101, 101, 138, 123, 135 })]
		private string buildMessStates()
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Joins the action labels with bare commas, so wanted states {2, 5} give
			// "label2,label5".
			int length = this.pWantedStates.Length;
			int i = 0;
			while (true)
			{
				if (i >= length)
				{
					break;
				}

				if (i > 0)
				{
					stringBuilder.append(',');
				}

				stringBuilder.append(this.pPoolEntries.wantedStateToActionLabel(this.pWantedStates[i]));
				i++;
			}

			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 157, 102, 130, 135, 120, 226, 72 })]
		private bool sleep(long aSleepTime)
		{
			try
			{
				Thread.sleep(aSleepTime);
				return true;
			}
			catch (InterruptedException)
			{
			}
			return false;
		}

		[LineNumberTable(new byte[] { 157, 106, 66, 105, 99, 101, 108, 131, 135 })]
		private bool isWantedState(int aCurrentState)
		{
			// An empty wanted-state array never matches, so only unavailability or a timeout ends
			// the wait.
			int length = this.pWantedStates.Length;
			int i = 0;
			while (true)
			{
				if (i >= length)
				{
					break;
				}

				if (this.pWantedStates[i] == aCurrentState)
				{
					return true;
				}

				i++;
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 157, 121, 66, 232, 69, 109, 116 })]
		private string buildMessTooLong()
		{
			string states = this.buildMessStates();
			string aliasSecure = this.pPoolEntries.getAliasSecure();
			// Integer division truncates, so 2500 ms shows as "2" and any limit under 1000 ms as
			// "0".
			string maxSecs = String.valueOf(this.pTimeWaitMax / 1000L);
			return this.pPoolEntries.getPoolResources().getMessage("error.pool.action.too.long", new object[] { states, aliasSecure, maxSecs });
		}
	}
}
