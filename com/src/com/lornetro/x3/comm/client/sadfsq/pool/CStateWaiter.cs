/*
 * Blocks the calling thread, polling every pSleepTime milliseconds, until a CPoolEntries object
 * reaches one of a set of wanted states or reports itself unavailable. If the wait runs past
 * pTimeWaitMax, execWaiting throws a CException carrying a resource message. On success it stores
 * the elapsed time for getDuration and traces it at level 9. pSleepTime and pTimeWaitMax are
 * internal fields, so they can be changed between construction and execWaiting.
 */
namespace com.lornetro.x3.comm.client.sadfsq.pool
{
	using IKVM.Attributes;

	using CException = com.lornetro.util.CException;
	using CObject = com.lornetro.util.CObject;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using ITracer = com.lornetro.tracecli.ITracer;

	internal class CStateWaiter : java.lang.Object
	{
		private long pDuration;
		private CPoolEntries pPoolEntries;

		internal long pSleepTime;

		internal long pTimeWaitMax;

		private ITracer pTracer;

		private int[] pWantedStates;

		internal CStateWaiter(CPoolEntries aPoolEntries, int[] aWantedStates, long aTimeWaitMax)
		{
			// Stays -1 until a wait succeeds; a timeout leaves it unchanged.
			this.pDuration = -1L;
			this.pSleepTime = 100L;
			this.pPoolEntries = aPoolEntries;
			this.pTracer = ((CObject) this.pPoolEntries).getTracer();
			this.pWantedStates = aWantedStates;
			this.pTimeWaitMax = aTimeWaitMax;
		}

		[Throws(new string[]
		{
			"com.lornetro.util.CException"
		})]
		internal virtual void execWaiting()
		{
			long startTime = java.lang.System.currentTimeMillis();
			bool waiting = true;
			while (waiting)
			{
				// The sleep comes before the first check, so even a state that is already wanted
				// costs one sleep. An interrupted sleep is ignored and the loop simply polls
				// again.
				this.sleep(this.pSleepTime);
				// Unavailability also ends the wait without an error, so the caller has to check
				// the state itself afterwards.
				waiting = !this.isWantedState(this.pPoolEntries.getState()) && !this.pPoolEntries.isUnAvailable();
				// The timeout is tested only while still waiting, so a poll that finds the state
				// wins even past the limit. With a 1000 ms maximum and 100 ms sleeps, the
				// exception comes at about the eleventh poll.
				if (waiting && java.lang.System.currentTimeMillis() - startTime > this.pTimeWaitMax)
				{
					string message = this.buildMessTooLong();
					throw new CException(message);
				}
			}

			this.pDuration = java.lang.System.currentTimeMillis() - startTime;
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("execWaiting");
				traceBuffer.appendDescr("duration", this.pDuration);
				traceBuffer.appendDescr("timeWaitMax", this.pTimeWaitMax);
				this.pTracer.trace(this, 9, traceBuffer);
				this.pTracer.pushTraceBuffer(traceBuffer);
			}
		}

		internal virtual long getDuration()
		{
			return this.pDuration;
		}


		internal CStateWaiter(CPoolEntries aPoolEntries, int aWantedState, long aTimeWaitMax)
			: this(aPoolEntries, buildStateArray(aWantedState), aTimeWaitMax)
		{
		}


		private static int[] buildStateArray(int aWantedState)
		{
			int[] array = new int[]
			{
				aWantedState
			};
			return array;
		}

		private string buildMessStates()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			int count = this.pWantedStates.Length;
			for (int i = 0; i < count; i++)
			{
				if (i > 0)
				{
					stringBuilder.append(',');
				}
				stringBuilder.append(this.pPoolEntries.wantedStateToActionLabel(this.pWantedStates[i]));
			}
			return stringBuilder.toString();
		}

		private bool sleep(long aSleepTime)
		{
			try
			{
				java.lang.Thread.sleep(aSleepTime);
				return true;
			}
			catch (java.lang.InterruptedException)
			{
				return false;
			}
		}

		private bool isWantedState(int aCurrentState)
		{
			int count = this.pWantedStates.Length;
			for (int i = 0; i < count; i++)
			{
				if (this.pWantedStates[i] == aCurrentState)
				{
					return true;
				}
			}
			return false;
		}

		private string buildMessTooLong()
		{
			string messStates = this.buildMessStates();
			string id = ((CObject) this.pPoolEntries).getId();
			// Converts to whole seconds by integer division, for example 2500 ms gives 2.
			string val = java.lang.String.valueOf(this.pTimeWaitMax / 1000L);
			return this.pPoolEntries.getPoolResources().getMessage("error.pool.action.too.long", new object[]
			{
				messStates,
				id,
				val
			});
		}
	}
}
