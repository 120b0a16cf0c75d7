/*
 * Keeps a pool topped up with open entries on a dedicated supervisor thread, and applies
 * start/stop requests made from other threads. Callers only record a wanted state with
 * setStateStart, setStateStarted, setStateStopped or setStateUnlocked. Each pass of run purges
 * entries in error and compares the wanted state with the applied one. On a change it either
 * disposes every entry or opens entries until the initial count is reached, then reports the state
 * to the pool. Repeated open failures are counted, and too many of them log an error, request a
 * stop and mark the pool unavailable.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using System;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.client.sadfsq.pool
{
	public class CPoolThreadSupervisor : CPoolThread, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		public static void hu()
		{
		}

		/// <summary>
		/// Stops the thread before dropping the entry list, so the loop is not left working on a
		/// list this object has released.
		/// </summary>
		internal override void dispose()
		{
			traceStartDispose();
			killPoolThread(CPoolThread.DEFAULT_JOIN_DURATION);
			pEntries = null;
			endOfDispose();
		}

		/// <summary>
		/// All fields are set before startPoolThread, because run reads them as soon as the thread
		/// starts. Applied state 4 (stopped) differs from wanted state 2 (started), so the first
		/// pass of run opens the initial entries.
		/// </summary>
		internal CPoolThreadSupervisor(CPoolEntries aPoolEntries, string aId) : base(aPoolEntries, aId)
		{
			pFutureState = 2;
			pIdxEntry = 0;
			pKnownState = 4;
			pMaxTryToOpen = 5;
			pMemoReplyMessages = null;
			pNbTryToOpen = 0;
			pPoolEntries = aPoolEntries;
			pEntries = aPoolEntries.getEntries();
			startPoolThread();
			traceEndConstructor();
		}

		internal virtual void setStateStarted()
		{
			setStateStart(true);
		}

		internal virtual void setStateStopped()
		{
			setStateStart(false);
		}

		/// <summary>
		/// Starting a thread that was already started raises IllegalThreadStateException, which is
		/// rethrown as a CCommException carrying ERR_START_THREAD and this supervisor's id.
		/// </summary>
		internal override void startPoolThread()
		{
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("startSupervisor");
				pTracer.trace(this, 9, ctraceBuffer);
				pTracer.pushTraceBuffer(ctraceBuffer);
			}
			try
			{
				pThread.setPriority(4);
				pThread.start();
			}
			catch (IllegalThreadStateException)
			{
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.ERR_START_THREAD, getPoolResources().getMessage("error.pool.distrib.cant.start", new object[]
				{
					getId()
				}));
			}
		}

		internal virtual string getStateInString()
		{
			return pPoolEntries.stateToString(pKnownState);
		}

		/// <summary>
		/// Returns "true" or "false", or an empty string when a Java exception is raised while
		/// counting, so a description can still be built. Any other exception is rethrown.
		/// </summary>
		private string hasEnoughtEntriesSecure()
		{
			string result;
			try
			{
				result = java.lang.String.valueOf(hasEnoughtEntries());
			}
			catch (global::System.Exception ex)
			{
				java.lang.Exception ex2;
				if ((ex2 = (ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None) as java.lang.Exception)) == null)
				{
					throw;
				}
				result = "";
			}
			return result;
		}

		private int getNbEntries()
		{
			return pEntries.size();
		}

		/// <summary>
		/// Synchronized with setFutureState and setKnownState, because the wanted state is written
		/// by other threads while the supervisor thread reads it.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		private bool hasStateModified()
		{
			return pKnownState != pFutureState;
		}

		/// <summary>
		/// Increments before returning, so the first entry created gets index 1 and later ones 2, 3
		/// and so on.
		/// </summary>
		private int getNewEntryIdx()
		{
			pIdxEntry++;
			return pIdxEntry;
		}

		/// <summary>
		/// Collects failure replies from entries that could not open, with a dashed separator line
		/// between batches. For "a" then "b" the buffer holds "\na\n----------\nb".
		/// </summary>
		private void appendMemoReplyMessages(string aReplyMessages)
		{
			if (!hasMemoReplyMessages())
			{
				pMemoReplyMessages = new StringBuilder();
			}
			else
			{
				pMemoReplyMessages.append("\n----------");
			}
			pMemoReplyMessages.append('\n').append(aReplyMessages);
		}

		private void addOneTryToOpen()
		{
			pNbTryToOpen++;
		}

		private bool hasMemoReplyMessages()
		{
			return pMemoReplyMessages != null;
		}

		private int getCurrentTryToOpen()
		{
			return pNbTryToOpen;
		}

		private int getNbMaxTryToOpen()
		{
			return pMaxTryToOpen;
		}

		private bool hasEnoughtEntries()
		{
			return getNbEntries() >= pPoolEntries.getInitialNbEntries();
		}

		private int getInitialNbEntries()
		{
			return pPoolEntries.getInitialNbEntries();
		}

		private void razNbTryToOpen()
		{
			pNbTryToOpen = 0;
			razMemoReplyMessages();
		}

		/// <summary>
		/// Strictly greater, so with a limit of 5 the supervisor gives up only after the sixth
		/// failed open since the last reset.
		/// </summary>
		private bool hasTooManyTryToOpen()
		{
			return pNbTryToOpen > pMaxTryToOpen;
		}

		/// <summary>
		/// Makes one attempt to open an entry. After a failure it waits 2000 ms so a failing target
		/// is not retried at loop speed. When the limit is passed it only records a stop request,
		/// and the next pass of run applies it and disposes the entries.
		/// </summary>
		private void initOneEntry()
		{
			if (!addNewEntry())
			{
				sleepTempo(2000L);
			}
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("initOneEntry");
				ctraceBuffer.appendDescr("nbEntries", getNbEntries());
				ctraceBuffer.appendDescr("nbTryToOpen", getCurrentTryToOpen());
				ctraceBuffer.appendDescr("nbMaxTryToOpen", getNbMaxTryToOpen());
				pTracer.trace(this, 9, ctraceBuffer);
				pTracer.pushTraceBuffer(ctraceBuffer);
			}
			if (hasTooManyTryToOpen())
			{
				logStopTryToOpen();
				setStateStopped();
				pPoolEntries.setStateUnavailable();
			}
		}

		/// <summary>
		/// An entry joins the list only if open succeeds. Otherwise its reply messages are kept for
		/// the stop log, the entry is disposed and the failure counter goes up.
		/// </summary>
		private bool addNewEntry()
		{
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("addNewEntry");
				pTracer.trace(this, 9, ctraceBuffer);
				pTracer.pushTraceBuffer(ctraceBuffer);
			}
			CPoolEntry.hl();
			CPoolEntry cpoolEntry = new CPoolEntry(pPoolEntries, getNewEntryIdx());
			if (cpoolEntry.open())
			{
				pEntries.add(cpoolEntry);
				if (pTracer.traceLevelFilter(9))
				{
					com.lornetro.tracecli.CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
					ctraceBuffer.appendMethodName("addNewEntry");
					ctraceBuffer.append(" NEW ENTRY ADDED");
					ctraceBuffer.appendDescr("NbEntries", getNbEntries());
					ctraceBuffer.appendDescr(cpoolEntry);
					pTracer.trace(this, 9, ctraceBuffer);
					pTracer.pushTraceBuffer(ctraceBuffer);
				}
				return true;
			}
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("addNewEntry");
				ctraceBuffer.append(" CANT ADD NEWENTRY");
				ctraceBuffer.appendDescr(cpoolEntry);
				pTracer.trace(this, 9, ctraceBuffer);
				pTracer.pushTraceBuffer(ctraceBuffer);
			}
			if (cpoolEntry.hasMemoReplyMessages())
			{
				appendMemoReplyMessages(cpoolEntry.getMemoReplyMessages());
			}
			cpoolEntry.dispose();
			cpoolEntry = null;
			addOneTryToOpen();
			return false;
		}

		/// <summary>
		/// Builds the error log from the count reached, the limit and, if present, the collected
		/// reply messages, so the log shows why the opens failed.
		/// </summary>
		private void logStopTryToOpen()
		{
			StringBuilder stringBuilder = new StringBuilder();
			addLogLinInSB(stringBuilder, getPoolResources().getLabel("log.superv.stop.try.open"));
			StringBuilder stringBuilder2 = new StringBuilder();
			stringBuilder2.append(getPoolResources().getMessage("pool.superv.stop.try.open", new object[]
			{
				getCurrentTryToOpenInStr(),
				getNbMaxTryToOpenInStr()
			}));
			stringBuilder2.append('\n');
			stringBuilder2.append(getPoolResources().getMessage("pool.superv.stop.try.open.2"));
			if (hasMemoReplyMessages())
			{
				stringBuilder2.append('\n');
				stringBuilder2.append(getPoolResources().getMessage("pool.superv.stop.try.open.3"));
				stringBuilder2.append('\n').append(getMemoReplyMessages());
			}
			pLogger.logErr(this, stringBuilder.toString(), stringBuilder2.toString());
		}

		/// <summary>
		/// Writes the label, a space, the pool id in quotes, a '§' and the pool description. Label
		/// L and id P give: L "P"§ followed by the description.
		/// </summary>
		private StringBuilder addLogLinInSB(StringBuilder aLine, string aLogLabel)
		{
			aLine.append(aLogLabel);
			aLine.append(' ');
			aLine.append('"');
			aLine.append(pPoolEntries.getId());
			aLine.append('"');
			aLine.append('§');
			aLine.append(pPoolEntries.toStringDescr());
			return aLine;
		}

		private string getCurrentTryToOpenInStr()
		{
			return java.lang.String.valueOf(getCurrentTryToOpen());
		}

		private string getNbMaxTryToOpenInStr()
		{
			return java.lang.String.valueOf(getNbMaxTryToOpen());
		}

		/// <summary>
		/// Returns an empty string both when no buffer exists and when the buffer is empty.
		/// </summary>
		private string getMemoReplyMessages()
		{
			if (!hasMemoReplyMessages() || pMemoReplyMessages.length() <= 0)
			{
				return "";
			}
			return pMemoReplyMessages.toString();
		}

		private void razMemoReplyMessages()
		{
			pMemoReplyMessages = null;
		}

		private int purgeOnErrorEntries()
		{
			return pEntries.purgeOnErrorEntries();
		}

		/// <summary>
		/// Logs nothing when no entry was purged, so quiet passes leave no line in the log.
		/// </summary>
		private void logPurgeOnErrorEntries(int aNbEntriesPurged)
		{
			if (aNbEntriesPurged > 0)
			{
				StringBuilder stringBuilder = new StringBuilder();
				addLogLinInSB(stringBuilder, getPoolResources().getLabel("log.purge.entries.on.error"));
				StringBuilder stringBuilder2 = new StringBuilder();
				com.lornetro.util.CStringFacilities.addInStringDescr(stringBuilder2, "NbEntriesDestroyed", aNbEntriesPurged);
				pLogger.logLine(this, stringBuilder.toString(), stringBuilder2.toString());
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void setKnownState(int aState)
		{
			pKnownState = aState;
		}

		private void removeAllEntries()
		{
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("removeAllEntries");
				ctraceBuffer.appendDescr("nbEntries", getNbEntries());
				pTracer.trace(this, 9, ctraceBuffer);
				pTracer.pushTraceBuffer(ctraceBuffer);
			}
			pEntries.dispose();
		}

		/// <summary>
		/// Resets the failure counter and the reply messages first, so failures from an earlier
		/// start do not count against this one. It then loops until the initial count is reached or
		/// the limit is passed.
		/// </summary>
		private void initAllEntries()
		{
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("initAllEntries");
				ctraceBuffer.appendDescr("initialNbEntries", getInitialNbEntries());
				pTracer.trace(this, 9, ctraceBuffer);
				pTracer.pushTraceBuffer(ctraceBuffer);
			}
			razNbTryToOpen();
			while (!hasEnoughtEntries() && !hasTooManyTryToOpen())
			{
				initOneEntry();
			}
		}

		private bool isStarted()
		{
			return pKnownState == 2;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void setFutureState(int aState)
		{
			pFutureState = aState;
		}

		/// <summary>
		/// Maps true to state 2 (started) and false to state 4 (stopped). The change takes effect
		/// only on the next pass of run.
		/// </summary>
		internal virtual void setStateStart(bool aStartState)
		{
			int value = aStartState ? 1 : 0;
			setFutureState((value == 0) ? 4 : 2);
		}

		/// <summary>
		/// Uses the exception-safe helper for the entry check, so building a description does not
		/// fail if counting the entries throws.
		/// </summary>
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "state", getStateInString());
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "hasEnoughtEntries", java.lang.String.valueOf(hasEnoughtEntriesSecure()), (long)getNbEntries());
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "hasStateModified", hasStateModified());
			return aSB;
		}

		public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr("state", new string[]
			{
				getStateInString()
			});
			aTB.appendDescr(LABEL_CONTINUE, canContinue());
			aTB.appendDescr("isAlive", isAlive());
			return aTB;
		}

		/// <summary>
		/// Each pass purges entries in error and applies any pending state change. It opens at most
		/// one missing entry while started and then sleeps, which keeps the pool topped up
		/// gradually.
		/// </summary>
		public override void run()
		{
			base.run();
			try
			{
				while (canContinue())
				{
					if (pTracer.traceLevelFilter(10))
					{
						traceRunning(DEFAULT_TRACE_DELAY, toStringDescr());
					}
					logPurgeOnErrorEntries(purgeOnErrorEntries());
					if (hasStateModified())
					{
						// The applied state is copied from the wanted one before acting on it. A
						// request made during the following work leaves the two values different,
						// and the next pass picks it up.
						setKnownState(pFutureState);
						if (pTracer.traceLevelFilter(9))
						{
							com.lornetro.tracecli.CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
							ctraceBuffer.appendMethodName("run");
							ctraceBuffer.appendDescr("state", new string[]
							{
								getStateInString()
							});
							ctraceBuffer.appendDescr("runningDuration", new string[]
							{
								getRunningDurationJJHHMMSSmmm()
							});
							pTracer.trace(this, 9, ctraceBuffer);
							pTracer.pushTraceBuffer(ctraceBuffer);
						}
						// States other than 2 and 4 cause no entry work but are still passed to
						// the pool.
						if (pKnownState == 4)
						{
							removeAllEntries();
						}
						else if (pKnownState == 2)
						{
							initAllEntries();
						}
						pPoolEntries.setState(pKnownState);
					}
					// Between state changes this refills entries lost to the purge, one per pass.
					// Once the failure limit is passed it stops, until a new start resets the
					// counter.
					if (isStarted() && !hasEnoughtEntries() && !hasTooManyTryToOpen())
					{
						initOneEntry();
					}
					sleepTempo();
				}
			}
			catch (global::System.Exception ex)
			{
				// Any exception ends the loop. Java exceptions are traced and logged, and the end
				// of running is traced in every case.
				java.lang.Exception ex2;
				if ((ex2 = (ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None) as java.lang.Exception)) != null)
				{
					java.lang.Exception ex3 = ex2;
					pTracer.trace(this, "run", ex3);
					string label = getPoolResources().getLabel("log.pool.cant.supervis");
					pLogger.logLine(this, label, ex3);
				}
			}
			traceEndRunning();
		}

		/// <summary>
		/// Requests the same started state as setStateStarted.
		/// </summary>
		internal virtual void setStateUnlocked()
		{
			setFutureState(2);
		}

		static CPoolThreadSupervisor()
		{
			CPoolThread.ho();
		}

		internal const string LABEL_HAS_ENOUGH_ENTRIES = "hasEnoughtEntries";

		internal const string LABEL_HAS_STATE_MODIFIED = "hasStateModified";

		internal const string LABEL_STATE = "state";

		internal const string LIB_CANT_ADD_NEWENTRY = " CANT ADD NEWENTRY";

		internal const string LIB_METHOD_ADDNEW = "addNewEntry";

		internal const string LIB_METHOD_STARTSUPERV = "startSupervisor";

		internal const string LIB_NBENTRIES = "NbEntries";

		internal const string LIB_NEWENTRY_ADDED = " NEW ENTRY ADDED";

		internal const int MAX_TRY_TO_OPEN = 5;

		/// <summary>
		/// The pool's entry list. It is cleared by dispose, after which counting entries is no
		/// longer possible.
		/// </summary>
		private CPoolEntries.CEntries pEntries;

		/// <summary>
		/// State requested by other threads, with 2 for started and 4 for stopped. It is read and
		/// written through synchronized accessors.
		/// </summary>
		private int pFutureState;

		private int pIdxEntry;

		/// <summary>
		/// State last applied by run, and reported through getStateInString and isStarted.
		/// </summary>
		private int pKnownState;

		private int pMaxTryToOpen;

		/// <summary>
		/// Null until the first failed open leaves reply messages, and reset to null with the
		/// failure counter.
		/// </summary>
		private StringBuilder pMemoReplyMessages;

		/// <summary>
		/// Failed opens since the last reset, compared with pMaxTryToOpen.
		/// </summary>
		private int pNbTryToOpen;

		private CPoolEntries pPoolEntries;
	}
}
