/*
 * Runs a background thread that keeps a connection pool's entries in line with a requested state.
 * Callers on other threads set a future state (start, stop or lock) through synchronized setters.
 * On each pass, the run loop first expires unused entries and purges entries in error. It then
 * applies any pending state change by clearing or filling the entry list, and adds one entry at a
 * time while the pool is started but short of its initial size. Failed opens are counted against a
 * configured limit. When the limit is reached the supervisor stops itself and, if auto-start is
 * on, starts a timer after which it restarts.
 */
namespace com.lornetro.x3.comm.client.lornetro.pool
{
	using IKVM.Attributes;
	using System.Runtime.CompilerServices;
	using com.lornetro.tracecli;

	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CPoolThreadSupervisor : CPoolThread, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		internal const string LABEL_HAS_ENOUGH_ENTRIES = "hasEnoughtEntries";
		internal const string LABEL_HAS_STATE_MODIFIED = "hasStateModified";
		internal const string LABEL_STATE = "state";
		internal const string LIB_CANT_ADD_NEWENTRY = " CANT ADD NEWENTRY";
		internal const string LIB_INE = "initialNbEntries";
		internal const string LIB_METHOD_ADDNEW = "addNewEntry";
		internal const string LIB_METHOD_IAE = "initAllEntries";
		internal const string LIB_METHOD_IOE = "initOneEntry";
		internal const string LIB_METHOD_SSTMTO = "setStateStoppedTooManyTryToOpen";
		internal const string LIB_METHOD_STARTSUPERV = "startSupervisor";
		internal const string LIB_NBENTRIES = "NbEntries";
		internal const string LIB_NEW_ENTRY = "newEntry";
		internal const string LIB_NEWENTRY_ADDED = " NEW ENTRY ADDED";
		internal const string LIB_NMTTO = "nbMaxTryToOpen";
		internal const string LIB_NTTO = "nbTryToOpen";

		// Sentinel meaning no retry delay is running; the static constructor sets it to -1, and
		// pStartDelayBeforeRetryOpen holds either this or a start time in milliseconds.
		internal static long NODELAY;

		private CPoolEntries.CEntries pEntries;
		private CPoolEntriesDef pEntriesDef;
		// State requested by callers; run() copies it into pKnownState when the two differ, so a
		// request takes effect on the loop's next pass.
		private int pFutureState;
		// Last index handed to a new entry; pre-incremented, so the first entry gets 1 and failed
		// opens also use up an index.
		private int pIdxEntry;
		// State last applied by run(); isStarted() tests it for 2 and isStopped() for 4.
		private int pKnownState;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private long pMaxDelayBeforeRetryOpen;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int pMaxTryToOpen;

		private long pMaxUnuseTime;
		private CMemoReplyMessages pMemoReplyMessages;
		// Failed opens since the last raz(); compared with pMaxTryToOpen to decide when to give
		// up.
		private int pNbTryToOpen;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CPoolEntries pPoolEntries;

		private long pStartDelayBeforeRetryOpen;
		// Count of consecutive loop passes in which purgeOnErrorEntries removed at least one
		// entry; a pass with no purge resets it to 0.
		private int pStateFailed;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient typeClient;

		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		public static void ep()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 49, 98, 135, 141, 
			104, 136, 105
		})]
		protected internal override void dispose()
		{
			// Stops the worker thread with the default join duration before clearing the
			// references that run() reads.
			traceStartDispose();
			killPoolThread(DEFAULT_JOIN_DURATION);
			pEntriesDef = null;
			pEntries = null;
			endOfDispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized), LineNumberTable(new byte[]
		{
			159, 22, 66, 105, 118, 
			6
		})]
		internal virtual long getStartPendingDelay()
		{
			// Remaining wait before an auto-restart; e.g. a 30000 ms delay started 12000 ms ago
			// gives 18000, and the result goes negative once the delay has passed.
			return !hasStartDelayBeforeRetryOpen() ? NODELAY : pMaxDelayBeforeRetryOpen - (java.lang.System.currentTimeMillis() - pStartDelayBeforeRetryOpen);
		}

		[MethodImpl(MethodImplOptions.Synchronized), LineNumberTable(513)]
		internal virtual bool hasStartDelayBeforeRetryOpen()
		{
			return pStartDelayBeforeRetryOpen != NODELAY;
		}

		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		}), LineNumberTable(new byte[]
		{
			159, 92, 130, 235, 13, 
			136, 168, 232, 76, 233, 
			70, 232, 69, 232, 75, 
			140, 232, 76, 104, 104, 
			141, 205, 119, 216, 115, 
			107, 151, 167, 135, 103
		})]
		internal CPoolThreadSupervisor(CPoolEntries aPoolEntries, string aId, evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient aType)
			: base((CPoolObjectBase)aPoolEntries, aId)
		{
			// Initial requested state is 4 while the known state is 0, so the first pass of run()
			// sees a change and applies state 4.
			pFutureState = 4;
			pIdxEntry = 0;
			pKnownState = 0;
			pMaxUnuseTime = -1L;
			pMemoReplyMessages = null;
			pNbTryToOpen = 0;
			// Every field run() reads is set before startPoolThread() below, because the thread
			// begins running during construction.
			pStartDelayBeforeRetryOpen = NODELAY;
			pStateFailed = 0;
			pPoolEntries = aPoolEntries;
			typeClient = aType;
			pEntriesDef = aPoolEntries.getEntriesDef();
			pEntries = aPoolEntries.getEntries();
			pMaxTryToOpen = pPoolEntries.getConfig().getNbTryOpen();
			pMaxDelayBeforeRetryOpen = pPoolEntries.getConfig().getRetryDelayOpen();
			pMaxUnuseTime = pEntriesDef.getMaxUnuseTime();
			// A definition value of zero or less falls back to the pool configuration; if the
			// final value is -1, doSuicideEntries skips expiry.
			if (pMaxUnuseTime <= 0L)
			{
				pMaxUnuseTime = pPoolEntries.getConfig().getMaxUnuseTime();
			}
			logMaxUnuseTime();
			startPoolThread();
			traceEndConstructor();
			System.GC.KeepAlive(this);
		}

		[LineNumberTable(new byte[]
		{
			158, 218, 130, 108
		})]
		internal virtual void razStartDelayBeforeRetryOpen()
		{
			pStartDelayBeforeRetryOpen = NODELAY;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			158, 181, 130, 107
		})]
		internal virtual void setStateLocked()
		{
			// Requests state 22; run() publishes it to the pool, but neither clears nor fills
			// entries for it.
			setFutureState(22);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			158, 177, 66, 106
		})]
		internal virtual void setStateStarted()
		{
			setStateStart(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			158, 176, 162, 106
		})]
		internal virtual void setStateStopped()
		{
			setStateStart(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			158, 170, 162, 106
		})]
		internal virtual void setStateUnlocked()
		{
			setFutureState(2);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			158, 244, 130, 109, 127, 
			10
		})]
		private void logMaxUnuseTime()
		{
			com.lornetro.util.IFormatedLog logger = pEntries.getLogger();
			logger.logLine(this, new java.lang.StringBuilder().append("ThreadSupervisor. Max unuse time : ").append(pMaxUnuseTime).toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		}), LineNumberTable(new byte[]
		{
			158, 163, 98, 112, 109, 
			109, 112, 205, 109, 254, 
			69, 227, 60, 98, 117, 
			39, 135, 143
		})]
		internal override void startPoolThread()
		{
			CTraceBuffer buffer;
			if (pTracer.traceLevelFilter(9))
			{
				buffer = pTracer.popTraceBuffer();
				buffer.appendMethodName("startSupervisor");
				pTracer.trace(this, 9, buffer);
				pTracer.pushTraceBuffer(buffer);
			}
			try
			{
				// Priority is set before start(), which throws IllegalThreadStateException if the
				// thread was already started; that case is rethrown as a CCommException with
				// ERR_START_THREAD and the supervisor id in the message.
				pThread.setPriority(4);
				pThread.start();
			}
			catch (java.lang.IllegalThreadStateException validationException)
			{
				string message = getPoolResources().getMessage("error.pool.distrib.cant.start", new object[]
				{
					getId()
				});
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.ERR_START_THREAD, message, validationException);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(489)]
		internal virtual string getStateInString()
		{
			return pPoolEntries.stateToString(pKnownState);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(496)]
		private bool hasEnoughtEntries()
		{
			// The initial entry count from the definition is the target size; the pool counts as
			// filled once it has at least that many entries.
			return getNbEntries() >= pEntriesDef.getInitialNbEntries();
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(433)]
		private int getNbEntries()
		{
			return pEntries.size();
		}

		[MethodImpl(MethodImplOptions.Synchronized), LineNumberTable(521)]
		private bool hasStateModified()
		{
			// Synchronized so a state written by a caller thread is seen by the run loop.
			return pKnownState != pFutureState;
		}

		[LineNumberTable(new byte[]
		{
			159, 25, 98, 111
		})]
		private int getNewEntryIdx()
		{
			pIdxEntry++;
			return pIdxEntry;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 53, 130, 105, 140, 
			110
		})]
		private void appendMemoReplyMessages(string aReplyMessages)
		{
			if (!hasMemoReplyMessages())
			{
				// The message store is created lazily and kept across failures until raz() drops
				// it, so the stop log can show every reply gathered in one series of tries.
				pMemoReplyMessages = new CMemoReplyMessages();
			}
			pMemoReplyMessages.add(aReplyMessages);
		}

		[LineNumberTable(new byte[]
		{
			159, 56, 98, 111
		})]
		private void addOneTryToOpen()
		{
			pNbTryToOpen++;
		}

		[LineNumberTable(505)]
		private bool hasMemoReplyMessages()
		{
			return pMemoReplyMessages != null;
		}

		[LineNumberTable(398)]
		private int getCurrentTryToOpen()
		{
			return pNbTryToOpen;
		}

		[LineNumberTable(440)]
		private int getNbMaxTryToOpen()
		{
			return pMaxTryToOpen;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(413)]
		private int getInitialNbEntries()
		{
			return pEntriesDef.getInitialNbEntries();
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			158, 226, 162, 199, 231, 
			69, 105
		})]
		private void raz()
		{
			// Resets the try counter, gathered replies and the retry timer, so each start gets the
			// full budget of open attempts.
			razNbTryToOpen();
			razMemoReplyMessages();
			razStartDelayBeforeRetryOpen();
		}

		[LineNumberTable(530)]
		private bool hasTooManyTryToOpen()
		{
			// With a limit of 3 this turns true after the third failure; a limit of 0 is true at
			// once, so no entry is opened.
			return pNbTryToOpen >= pMaxTryToOpen;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 2, 162, 168, 115, 
			109, 109, 110, 115, 115, 
			115, 112, 205, 105, 231, 
			69, 135, 238, 69, 100, 
			143
		})]
		private void initOneEntry()
		{
			// On success the caller returns at once so the next entry is tried without waiting; on
			// failure it waits 2000 ms unless the try limit is reached.
			int tryMoreQuickly = addNewEntry() ? 1 : 0;
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer buffer = pTracer.popTraceBuffer();
				buffer.appendMethodName("initOneEntry");
				buffer.appendDescr("newEntry", tryMoreQuickly != 0);
				buffer.appendDescr("NbEntries", getNbEntries());
				buffer.appendDescr("nbTryToOpen", getCurrentTryToOpen());
				buffer.appendDescr("nbMaxTryToOpen", getNbMaxTryToOpen());
				pTracer.trace(this, 9, buffer);
				pTracer.pushTraceBuffer(buffer);
			}
			if (hasTooManyTryToOpen())
			{
				// Reaching the limit logs the stop, requests state 4, possibly starts the
				// auto-restart timer, and marks the pool unavailable; no sleep follows in this
				// case.
				logStopTryToOpen();
				setStateStoppedTooManyTryToOpen();
				pPoolEntries.setStateUnavailable();
			}
			else
			{
				if (tryMoreQuickly == 0)
				{
					sleepTempo(2000L);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 71, 162, 112, 109, 
			109, 112, 237, 72, 120, 
			146, 108, 174, 112, 109, 
			109, 109, 115, 105, 112, 
			205, 163, 112, 109, 109, 
			109, 105, 112, 205, 105, 
			141, 103, 99, 103
		})]
		private bool addNewEntry()
		{
			CTraceBuffer buffer;
			if (pTracer.traceLevelFilter(9))
			{
				buffer = pTracer.popTraceBuffer();
				buffer.appendMethodName("addNewEntry");
				pTracer.trace(this, 9, buffer);
				pTracer.pushTraceBuffer(buffer);
			}
			// The index is taken before opening, so a failed entry also consumes one.
			CPoolEntry newEntry = new CPoolEntry(pPoolEntries, getNewEntryIdx(), pPoolEntries.getPoolExecutor(), typeClient);
			if (newEntry.open())
			{
				// Only an entry that opened is added to the list, and only failures count toward
				// the try limit.
				pEntries.add(newEntry);
				if (pTracer.traceLevelFilter(9))
				{
					CTraceBuffer addedBuffer = pTracer.popTraceBuffer();
					addedBuffer.appendMethodName("addNewEntry");
					addedBuffer.append(" NEW ENTRY ADDED");
					addedBuffer.appendDescr("NbEntries", getNbEntries());
					addedBuffer.appendDescr((com.lornetro.tracecli.ITraceDescriber)newEntry);
					pTracer.trace(this, 9, addedBuffer);
					pTracer.pushTraceBuffer(addedBuffer);
				}
				return true;
			}
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer refusedBuffer = pTracer.popTraceBuffer();
				refusedBuffer.appendMethodName("addNewEntry");
				refusedBuffer.append(" CANT ADD NEWENTRY");
				refusedBuffer.appendDescr((com.lornetro.tracecli.ITraceDescriber)newEntry);
				pTracer.trace(this, 9, refusedBuffer);
				pTracer.pushTraceBuffer(refusedBuffer);
			}
			// Reply messages are copied out of the failed entry before it is disposed, to be shown
			// later in the stop log.
			if (newEntry.hasMemoReplyMessages())
			{
				appendMemoReplyMessages(newEntry.getMemoReplyMessages());
			}
			newEntry.dispose();
			newEntry = null;
			addOneTryToOpen();
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			158, 236, 66, 135, 153, 
			103, 118, 48, 140, 106, 
			248, 69, 105, 106, 120, 
			181, 123
		})]
		private void logStopTryToOpen()
		{
			// Builds two texts: a file log line from addLogLinInSB and a console text with the try
			// count, the limit and, if any were gathered, the reply messages on extra lines.
			java.lang.StringBuilder logLine = new java.lang.StringBuilder();
			addLogLinInSB(logLine, getPoolResources().getLabel("log.superv.stop.try.open"));
			java.lang.StringBuilder ConsoleLog = new java.lang.StringBuilder();
			ConsoleLog.append(getPoolResources().getMessage("pool.superv.stop.try.open", new object[]
			{
				getCurrentTryToOpenInStr(),
				getNbMaxTryToOpenInStr()
			}));
			ConsoleLog.append('\n');
			ConsoleLog.append(getPoolResources().getMessage("pool.superv.stop.try.open.2"));
			if (hasMemoReplyMessages())
			{
				ConsoleLog.append('\n');
				ConsoleLog.append(getPoolResources().getMessage("pool.superv.stop.try.open.3"));
				ConsoleLog.append('\n').append(getMemoReplyMessages());
			}
			pLogger.logErr(this, logLine.toString(), ConsoleLog.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			158, 174, 162, 103, 110, 
			103, 112, 109, 109, 112, 
			175
		})]
		internal virtual void setStateStoppedTooManyTryToOpen()
		{
			setStateStopped();
			// The retry timer is started only when the pool auto-starts; otherwise the supervisor
			// stays stopped until a caller requests a start again.
			if (pPoolEntries.isAutoStart())
			{
				setStartDelayBeforeRetryOpen();
				if (pTracer.traceLevelFilter(9))
				{
					CTraceBuffer buffer = pTracer.popTraceBuffer();
					buffer.appendMethodName("setStateStoppedTooManyTryToOpen");
					pTracer.trace(this, 9, buffer);
					pTracer.pushTraceBuffer(buffer);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 76, 162, 105, 106, 
			234, 69, 115, 106, 109, 
			152
		})]
		private java.lang.StringBuilder addLogLinInSB(java.lang.StringBuilder aLine, string aLogLabel)
		{
			// Produces label, space, quoted alias, '§', then the context description; for label L
			// and alias A that is L "A"§ followed by the description.
			aLine.append(aLogLabel);
			aLine.append(' ');
			aLine.append('"');
			aLine.append(pPoolEntries.getAlias());
			aLine.append('"');
			aLine.append('§');
			aLine.append(pPoolEntries.getContext().toStringDescr());
			return aLine;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(405)]
		private string getCurrentTryToOpenInStr()
		{
			return java.lang.String.valueOf(getCurrentTryToOpen());
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(447)]
		private string getNbMaxTryToOpenInStr()
		{
			return java.lang.String.valueOf(getNbMaxTryToOpen());
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(425)]
		private string getMemoReplyMessages()
		{
			// Returns an empty string when no messages were gathered.
			return !hasMemoReplyMessages() ? "" : pMemoReplyMessages.getMessages();
		}

		[LineNumberTable(new byte[]
		{
			158, 220, 130, 104
		})]
		private void razNbTryToOpen()
		{
			pNbTryToOpen = 0;
		}

		[LineNumberTable(new byte[]
		{
			158, 222, 162, 104
		})]
		private void razMemoReplyMessages()
		{
			pMemoReplyMessages = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 45, 66, 139, 148
		})]
		private void doSuicideEntries()
		{
			// -1 turns off expiry of unused entries.
			if (pMaxUnuseTime != -1)
			{
				pEntries.doSuicideUnUseEntry(pMaxUnuseTime);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			158, 229, 98, 109, 101, 
			145, 136
		})]
		private int purgeOnErrorEntries()
		{
			// Example: purges of 2, 1 and 0 entries in three passes leave pStateFailed at 1, then
			// 2, then 0.
			int nbEntriesPurged = pEntries.purgeOnErrorEntries();
			if (nbEntriesPurged > 0)
			{
				pStateFailed++;
			}
			else
			{
				pStateFailed = 0;
			}
			return nbEntriesPurged;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			158, 241, 98, 101, 135, 
			153, 135, 141, 187
		})]
		private void logPurgeOnErrorEntries(int aNbEntriesPurged)
		{
			if (aNbEntriesPurged > 0)
			{
				string logLabel = getPoolResources().getLabel("log.purge.entries.on.error");
				java.lang.StringBuilder logLine = new java.lang.StringBuilder();
				addLogLinInSB(logLine, logLabel);
				java.lang.StringBuilder consoleLog = new java.lang.StringBuilder();
				com.lornetro.util.CStringFacilities.addInStringDescr(consoleLog, "NbEntriesDestroyed", aNbEntriesPurged);
				pLogger.logLine(this, logLine.toString(), consoleLog.toString());
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized), LineNumberTable(new byte[]
		{
			158, 187, 162, 104
		})]
		private void setKnownState(int aState)
		{
			pKnownState = aState;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			158, 216, 130, 112, 109, 
			109, 115, 112, 205, 110
		})]
		private void removeAllEntries()
		{
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer buffer = pTracer.popTraceBuffer();
				buffer.appendMethodName("removeAllEntries");
				buffer.appendDescr("nbEntries", getNbEntries());
				pTracer.trace(this, 9, buffer);
				pTracer.pushTraceBuffer(buffer);
			}
			// Disposes the whole entry list rather than removing entries one by one.
			pEntries.dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 9, 162, 112, 109, 
			109, 115, 112, 237, 72, 
			135, 113, 137
		})]
		private void initAllEntries()
		{
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer buffer = pTracer.popTraceBuffer();
				buffer.appendMethodName("initAllEntries");
				buffer.appendDescr("initialNbEntries", getInitialNbEntries());
				pTracer.trace(this, 9, buffer);
				pTracer.pushTraceBuffer(buffer);
			}
			// raz() runs first so attempts left over from an earlier failed start do not count
			// here.
			raz();
			// Adds entries until the initial count is reached or the try limit is hit; each failed
			// open sleeps 2000 ms inside initOneEntry, so with a limit of 3 and all opens failing
			// there are three tries and two waits.
			while (true)
			{
				if (!hasEnoughtEntries())
				{
					if (!hasTooManyTryToOpen())
					{
						initOneEntry();
						continue;
					}
					break;
				}
				break;
			}
		}

		[LineNumberTable(605)]
		private bool isStarted()
		{
			return pKnownState == 2;
		}

		[LineNumberTable(614)]
		private bool isStopped()
		{
			return pKnownState == 4;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized), LineNumberTable(new byte[]
		{
			158, 248, 66, 105, 57
		})]
		private bool isDelayBeforeRetryOpenExpired()
		{
			// Uses a strict comparison, so the delay counts as expired only after more than
			// pMaxDelayBeforeRetryOpen ms have passed; it is never expired while no timer is
			// running.
			return hasStartDelayBeforeRetryOpen() && java.lang.System.currentTimeMillis() - pStartDelayBeforeRetryOpen > pMaxDelayBeforeRetryOpen;
		}

		[MethodImpl(MethodImplOptions.Synchronized), LineNumberTable(new byte[]
		{
			158, 183, 162, 104
		})]
		internal virtual void setStartDelayBeforeRetryOpen(long aStartTime)
		{
			pStartDelayBeforeRetryOpen = aStartTime;
		}

		[MethodImpl(MethodImplOptions.Synchronized), LineNumberTable(new byte[]
		{
			158, 188, 66, 104
		})]
		private void setFutureState(int aState)
		{
			pFutureState = aState;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			158, 179, 97, 67, 112
		})]
		internal virtual void setStateStart(bool aStartState)
		{
			// True maps to 2 (started) and false to 4 (stopped); the change is applied on the next
			// pass of run().
			int state = (!aStartState) ? 4 : 2;
			setFutureState(state);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized), LineNumberTable(new byte[]
		{
			158, 185, 162, 110
		})]
		internal virtual void setStartDelayBeforeRetryOpen()
		{
			setStartDelayBeforeRetryOpen(java.lang.System.currentTimeMillis());
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 83, 66, 105, 104, 
			38, 134, 104, 50, 134, 
			104, 38, 134
		})]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "state", getStateInString());
			// The flag is written together with the current entry count, so the description shows
			// how far the pool is from its target.
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "hasEnoughtEntries", java.lang.String.valueOf(hasEnoughtEntries()), (long)getNbEntries());
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "hasStateModified", hasStateModified());
			return aSB;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 79, 98, 105, 124, 
			115, 115
		})]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr("state", new string[] { getStateInString() });
			aTB.appendDescr(LABEL_CONTINUE, canContinue());
			aTB.appendDescr("isAlive", isAlive());
			return aTB;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			158, 211, 98, 199, 122, 
			39, 135, 178, 140, 112, 
			243, 73, 231, 72, 237, 
			69, 108, 173, 115, 109, 
			109, 124, 112, 39, 135, 
			112, 205, 106, 105, 106, 
			231, 70, 242, 70, 121, 
			137, 118, 105, 199, 252, 
			73, 227, 58, 98, 115, 
			103, 115, 176, 103
		})]
		public override void run()
		{
			// The inherited run() is called before the loop; the supervisor start is then recorded
			// through the father pool.
			base.run();
			string startMessage = getPoolResources().getLabel("log.supervisor.start", new object[] { pPoolEntries.getAlias() });
			pPoolEntries.getFatherPool().logPoolAction(startMessage);
			try
			{
				while (true)
				{
					if (!canContinue())
					{
						break;
					}
					if (pTracer.traceLevelFilter(10))
					{
						traceRunning(DEFAULT_TRACE_DELAY, toStringDescr());
					}
					// Expiry and the error purge run on every pass, whatever the state.
					doSuicideEntries();
					logPurgeOnErrorEntries(purgeOnErrorEntries());
					if (hasStateModified())
					{
						// The requested state is applied before the pool is told, so
						// pPoolEntries.setState receives the state this pass acted on.
						setKnownState(pFutureState);
						if (pTracer.traceLevelFilter(9))
						{
							CTraceBuffer buffer = pTracer.popTraceBuffer();
							buffer.appendMethodName(LIB_METHOD_RUN);
							buffer.appendDescr("state", new string[] { getStateInString() });
							buffer.appendDescr(LIB_RUNNINGDURATION, new string[] { getRunningDurationJJHHMMSSmmm() });
							pTracer.trace(this, 9, buffer);
							pTracer.pushTraceBuffer(buffer);
						}
						// Stopping disposes every entry; starting calls initAllEntries, which
						// fills the pool. If it hits the try limit, state 4 is requested, but
						// state 2 is still published for this pass and the entries are cleared on
						// the next one.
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
					// While started, at most one entry is added per pass. When stopped after too
					// many failures with auto-start on, a start is requested once the retry delay
					// has expired; a manual stop sets no timer and so never restarts on its own.
					if (isStarted() && !hasEnoughtEntries() && !hasTooManyTryToOpen())
					{
						initOneEntry();
					}
					else if (isStopped() && pPoolEntries.isAutoStart() && isDelayBeforeRetryOpenExpired())
					{
						setStateStarted();
					}
					sleepTempo();
				}
			}
			catch (System.Exception e)
			{
				pTracer.trace(this, LIB_METHOD_RUN, e);
				java.lang.Throwable.instancehelper_printStackTrace(e);
				string logLabel = getPoolResources().getLabel("log.pool.cant.supervis");
				pLogger.logLine(this, logLabel, e);
			}
			traceEndRunning();
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			158, 168, 162, 106, 107, 
			107, 104, 99, 143
		})]
		internal virtual void sleepTempoIntelligent()
		{
			if (pStateFailed > 0)
			{
				// The wait grows with consecutive failing passes in steps of ten; e.g.
				// pStateFailed 25 gives 2 times pSleepDuration.
				int num = pStateFailed / 10;
				long duration = (long)num * pSleepDuration;
				sleepTempo(duration);
			}
			else
			{
				sleepTempo(pSleepDuration);
			}
		}

		[LineNumberTable(138)]
		static CPoolThreadSupervisor()
		{
			CPoolThread.eg();
			NODELAY = -1L;
		}
	}
}
