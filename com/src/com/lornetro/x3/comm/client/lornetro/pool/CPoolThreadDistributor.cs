/*
 * Hands queued pool requests to pool entries on a dedicated thread. Callers enqueue with
 * addRequest; run() keeps peeking the oldest request and has the nested CEntriesScorrer score
 * every entry against that request's user, password and language. It then launches the request on
 * the best-scoring entry. When no entry qualifies and the pool reports itself unavailable, the
 * request is popped and answered with a failure; otherwise it stays at the head and the thread
 * waits before retrying. The queue, the launch counter and the scorer are shared between
 * addRequest and the run loop, so the constructor fills them all before starting the thread.
 */
using System;
namespace com.lornetro.x3.comm.client.lornetro.pool
{
	/// <summary>
	/// A pool thread whose run loop is the only consumer of pStack; each request leaves the queue
	/// either launched on an entry or answered with a failure status.
	/// </summary>
	[global::IKVM.Attributes.Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CPoolThreadDistributor : global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThread, global::com.lornetro.util.IDescriber, global::com.lornetro.tracecli.ITraceDescriber
	{
		// Declared but not read here; the constructor passes the same value as a literal to
		// setSleepDuration.
		internal const long DEFAULT_DISTRIB_SLEEP_DURATION = 2L;
		
		internal const string LABEL_QUEUE = "queue";
		
		internal const string LIB_METHOD_PUSHREQUEST = "pushRequest";
		
		internal const string LIB_METHOD_STARTDISTRIB = "startDistributor";
		
		internal const string LIB_NBLAUNCHING = "nbLaunching";
		
		// Entry collection owned by pPoolEntries; it is also handed to the scorer, which walks it
		// once per distribution attempt.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries pEntries;

		// Created once in the constructor and reused for every request, so its score list only
		// reflects the most recent getEntry call.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadDistributor.CEntriesScorrer pEntriesScorrer;

		
		// Running count of launches, incremented just before each one and passed to the entry as
		// its launch number, then appended to log lines; it is also reported when run() ends.
		internal int pNumLauching;
		
		// Parent pool entries, used for the logger, alias, state, availability check and the
		// father pool's action log.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries pPoolEntries;
		
		// Used as a FIFO despite its type: addRequest inserts at index 0 while peek and pop work
		// on the top, which is the last element, so the earliest added request is served first.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Ljava/util/Stack<Lcom/lornetro/x3/comm/client/lornetro/pool/CPoolRequest;>;")]
		private global::java.util.Stack pStack;
		
		// Stops the distributor thread, waiting up to DEFAULT_JOIN_DURATION for it, between the
		// start and end dispose traces.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 17, 98, 135, 141, 105 })]
		protected internal override void dispose()
		{
			base.traceStartDispose();
			killPoolThread(DEFAULT_JOIN_DURATION);
			base.endOfDispose();
			return;
		}
		
		// Every field the run loop reads (queue, entries, scorer) is set before startPoolThread,
		// because run() may begin on the new thread as soon as start returns; moving the start
		// earlier could let run() see null fields.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 41, 98, 235, 46, 232, 74, 236, 74, 136, 141, 137, 154, 135, 103 })]
		[global::IKVM.Attributes.Throws(new string[] { "com.lornetro.util.CException" })]
		internal CPoolThreadDistributor(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries aPoolEntries, string aId)
			: base((global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase)aPoolEntries, aId)
		{
			pNumLauching = 0;
			pStack = new global::java.util.Stack();
			pPoolEntries = aPoolEntries;
			pEntries = aPoolEntries.getEntries();
			setSleepDuration(2L);
			// The distributor is passed both as owner and as parent object of the scorer.
			pEntriesScorrer = new global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadDistributor.CEntriesScorrer(this, this, aId, pEntries);
			startPoolThread();
			this.traceEndConstructor();
			global::System.GC.KeepAlive(this);
		}
		
		// Adds the current queue length under the "queue" label to the parent description in the
		// trace buffer.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 32, 98, 105, 120 })]
		public override global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr("queue", pStack.size());
			return aTB;
		}
		
		// Queues a request at the tail of the FIFO and returns the queue length including it.
		// Example: with A and B already queued, adding C gives [C, B, A] and returns 3, and A is
		// still the first served.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 29, 162, 238, 69, 173, 112, 109, 109, 110, 105, 112, 173 })]
		internal virtual int addRequest(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest aRequest)
		{
			pStack.insertElementAt(aRequest, 0);
			int result = pStack.size();
			if (pTracer.traceLevelFilter(9))
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("pushRequest");
				cTraceBuffer.appendDescr("queue", result);
				aRequest.addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return result;
		}
		
		// Starts the distributor's thread at priority 4, one below Java's normal priority of 5.
		// Starting an already started thread raises IllegalThreadStateException, which is turned
		// into a start exception carrying the distributor id.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 200, 162, 112, 109, 109, 112, 173, 109, 190, 3, 98, 146 })]
		[global::IKVM.Attributes.Throws(new string[] { "com.lornetro.util.CException" })]
		internal override void startPoolThread()
		{
			if (pTracer.traceLevelFilter(9))
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("startDistributor");
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			try
			{
				pThread.setPriority(4);
				pThread.start();
			}
			catch (global::java.lang.IllegalThreadStateException)
			{
				throwStartException("error.pool.distrib.cant.start", getId());
			}
		}
		
		// Counts the launch, logs it, and hands the request to the entry with the new launch
		// number; the counter is bumped first, so the log line written by LogLaunchRequest carries
		// the same number the entry receives.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 247, 98, 207, 136, 112 })]
		[global::IKVM.Attributes.Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		private void launchRequest(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry aFoundEntry, global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest aRequest)
		{
			pNumLauching++;
			LogLaunchRequest(aRequest);
			aFoundEntry.launchRequest(pNumLauching, aRequest);
		}
		
		// Logs a failed launch under "LaunchError" with the request's log line, only when the
		// entries logger accepts error level.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 243, 98, 104, 105, 151 })]
		private void LogErrorLaunch(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest aRequest, global::System.Exception e)
		{
			global::com.lornetro.x3.comm.client.lornetro.pool.IPoolEntriesLogger entriesLogger = getEntriesLogger();
			if (entriesLogger.isErrorLoggable())
			{
				entriesLogger.logRequestError(this, "LaunchError", buildLogLine(aRequest), e);
			}
		}
		
		// Writes an info log line for the launch and, in debug tracing, dumps the scorer's last
		// scoring: the chosen index and every entry's score.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 240, 130, 104, 105, 148, 246, 70, 109, 109, 110, 112, 143 })]
		private void LogLaunchRequest(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest aRequest)
		{
			global::com.lornetro.x3.comm.client.lornetro.pool.IPoolEntriesLogger entriesLogger = getEntriesLogger();
			if (entriesLogger.isInfoLoggable())
			{
				entriesLogger.logRequestInfo(this, "Launch", buildLogLine(aRequest));
			}
			if (pTracer.isTraceDebugOn() && pEntriesScorrer != null)
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("EntriesScorrer");
				pEntriesScorrer.addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}
		
		// The logger comes from the parent pool entries on every call rather than being cached.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(515)]
		private global::com.lornetro.x3.comm.client.lornetro.pool.IPoolEntriesLogger getEntriesLogger()
		{
			return pPoolEntries.getEntriesLogger();
		}
		
		// Builds the log line from the request's own ';'-separated fields followed by ';' and the
		// current launch count, for example "...;7" for the seventh launch.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 22, 162, 103, 107, 106, 238, 69 })]
		private string buildLogLine(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest aRequest)
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			aRequest.addLogInfosInSB(stringBuilder, ';');
			stringBuilder.append(';');
			stringBuilder.append(pNumLauching);
			return stringBuilder.toString();
		}
		
		// Sizes the builder with getLengthOfDescr so the base description plus the queue field fit
		// before growing.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(816)]
		public override string toStringDescr()
		{
			return addDescrInSB(new global::java.lang.StringBuilder(getLengthOfDescr())).toString();
		}
		
		// Lets the run loop skip scoring and just sleep when nothing is queued.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(532)]
		internal virtual bool hasRequest()
		{
			return !pStack.empty();
		}
		
		// Reads the oldest request without removing it, so a request that finds no entry stays at
		// the head. Every peek restarts the reply's distribution timer and adds one distribution
		// cycle, so a request retried across five loop passes records five cycles.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 234, 130, 146, 204, 135 })]
		private global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest peekRequest()
		{
			global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest cPoolRequest = (global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest)pStack.peek();
			cPoolRequest.getPoolReply().timerStartDistribDuration();
			cPoolRequest.addOneDistributionCycle();
			return cPoolRequest;
		}
		
		// Removes the request that the last peek returned, because only the run loop consumes the
		// queue.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(675)]
		private global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest popRequest()
		{
			return (global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest)pStack.pop();
		}
		
		// Assigns the scored entry to the request and dispatches it. A non-local request is always
		// launched on the entry. A local get-entry request is launched only when it must change
		// the entry's context; otherwise it is answered OK at once. Any other local request type
		// raises a CCommException with code 13. Every exception from these branches is caught here
		// and turned into a NOTOK reply, so failures never reach the run loop.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
	    {
	        159, 7, 98, 110, 109, 109, 105, 112, 173, 136, 167, 232, 
	        71, 169, 174, 105, 169, 139, 104, 48, 134, 233, 69, 149, 
	        21, 199, byte.MaxValue, 0, 72, 227, 58, 99, 110, 167, 
	        138
	    })]
		[global::IKVM.Attributes.Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		private void launchRequest(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadDistributor.CEntryScore aEntryScore, global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest aRequest)
		{
			if (pTracer.isTraceDebugOn())
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("launchRequest");
				aEntryScore.addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			// The entry is marked used and attached to the request before any branch, so it stays
			// bound to the request even when the launch throws.
			global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry entry = aEntryScore.getPoolEntry();
			entry.setUsed();
			aRequest.setEntry(entry);
			try
			{
				if (!aRequest.isLocalRequest())
				{
					launchRequest(entry, aRequest);
				}
				else if (aRequest is global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequestGetEntry)
				{
					if (aRequest.mustChangeContextOfEntry())
					{
						launchRequest(entry, aRequest);
					}
					else
					{
						aRequest.getReply().setStatusOK(getPoolResources().getMessage("pool.found.entry"));
						// Releases whoever is waiting on the reply, since no launch will answer
						// it.
						aRequest.breakWaitingReply();
					}
				}
				else
				{
					string message = getPoolResources().getMessage("error.pool.distrib.unknown.request", new object[]
			  {
				  global::com.lornetro.util.CStringFacilities.getClasseName(global::java.lang.Object.instancehelper_getClass(this)),
				  aRequest.getSpgmId()
			  });
					int return_CODE_UNKNOWN_REQUEST = 13;
					throw new global::com.lornetro.x3.comm.util.CCommException(return_CODE_UNKNOWN_REQUEST, message);
				}
			}
			catch (global::System.Exception ex)
			{
				// Maps the caught exception before storing it as the NOTOK cause and logging it;
				// the waiter is released either way.
				global::System.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				aRequest.getReply().setStatusNOTOK(exception);
				aRequest.breakWaitingReply();
				LogErrorLaunch(aRequest, exception);
			}
		}
		
		// Fails a request that no entry could take while the pool is unavailable. The reply text
		// joins the generic "cannot distribute" message and a detail message with one space. The
		// detail is filled with the request's spgm id, the pool alias, its state string and the
		// current entry count.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
	    {
	        158, 227, 98, 178, 117, 125, 111, 241, 61, 231,
	        70, 112, 109, 109, 106, 105, 106, 105, 112, 205,
	        127, 10, 137
	    })]
		private void replyRequest(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest aRequest)
		{
			string message = getPoolResources().getMessage("error.cant.distribute");
			string unavailableMessage = getPoolResources().getMessage("error.pool.entries.unavailable", 
			  new object[]
			  {
				  aRequest.getSpgmId(),
				  pPoolEntries.getAlias(),
				  pPoolEntries.getStateInString(),
				  global::java.lang.String.valueOf(pPoolEntries.getEntries().size())
			  });
			if (pTracer.traceLevelFilter(9))
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("replyRequest");
				cTraceBuffer.append(' ');
				cTraceBuffer.append(message);
				cTraceBuffer.append(' ');
				cTraceBuffer.append(unavailableMessage);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			aRequest.getReply().setStatusNOTOK(new global::java.lang.StringBuilder().append(message).append(' ').append(unavailableMessage).toString());
			aRequest.breakWaitingReply();
		}
		
		// Reserves 32 extra characters over the base length for the queue field added by
		// addDescrInSB.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(525)]
		public override int getLengthOfDescr()
		{
			return base.getLengthOfDescr() + 32;
		}
		
		// Appends the queue length under "queue" after the base description.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 36, 162, 105, 119 })]
		public override global::java.lang.StringBuilder addDescrInSB(global::java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "queue", pStack.size());
			return aSB;
		}
		
		// Distribution loop, running while canContinue() allows. Each pass does one of four
		// things: it sleeps when the queue is empty, or it launches the oldest request on the
		// best-scored entry. When no entry scores and the pool is unavailable, it fails that
		// request with index -1. When no entry scores but the pool is still available, it sleeps
		// 100 and retries the same request. A mapped exception ends the loop and is traced and
		// logged. The end trace reports the launch count.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
	    {
	        158, 219, 130, 199, 122, 39, 135, 146, 163, 140,
	        112, 243, 71, 140, 211, 196, 104, 205, 105, 230,
	        70, 110, 104, 136, 136, 230, 69, 207, byte.MaxValue, 4,
	        73, 227, 58, 99, 148, 108, 104, 145, 119
	    })]
		public override void run()
		{
			base.run();
			string label = getPoolResources().getLabel("log.distributor.start", 
			  new object[]
			  {
				  pPoolEntries.getAlias()
			  });
			// Records the distributor start in the father pool's action log before any request is
			// handled.
			pPoolEntries.getFatherPool().logPoolAction(label);
			global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadDistributor.CEntryScore cEntryScore = null;
			try
			{
				while (canContinue())
				{
					if (pTracer.traceLevelFilter(10))
					{
						traceRunning(DEFAULT_TRACE_DELAY, toStringDescr());
					}
					if (hasRequest())
					{
						// Scores all entries for the oldest request; a null result means no entry
						// scored zero or more.
						cEntryScore = pEntriesScorrer.getEntry(peekRequest());
						if (cEntryScore != null)
						{
							// Pops only after a suitable entry is found, so the request that
							// leaves the queue is the one that was just peeked and scored.
							global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest cPoolRequest = popRequest();
							// The index stored is the one the traversal gave the entry, not its
							// position in the scorer's score list.
							cPoolRequest.setPoolEntryIdx(cEntryScore.getPoolEntryIdx());
							launchRequest(cEntryScore, cPoolRequest);
						}
						else if (!pPoolEntries.isAvailable())
						{
							global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest cPoolRequest2 = popRequest();
							cPoolRequest2.setPoolEntryIdx(-1);
							replyRequest(cPoolRequest2);
						}
						else
						{
							// The pool is still available, so the request is kept at the head;
							// requests queued behind it wait until it is placed or the pool
							// becomes unavailable.
							sleepTempo(100L);
						}
					}
					else
					{
						sleepTempo();
					}
				}
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception p = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				// Rethrows the original exception when the mapping yields no java.lang.Exception,
				// so only mapped exceptions are traced and logged here.
				if (p == null)
				{
					throw;
				}
				pTracer.trace(this, LIB_METHOD_RUN, p);
				string cantDistribLabel = getPoolResources().getLabel("log.pool.cant.distrib");
				pLogger.logLine(this, cantDistribLabel, p);
			}
			traceEndRunning(com.lornetro.util.CStringFacilities.toStringDescr("nbLaunching", pNumLauching));
		}

		// Picks an entry for one request by visiting every entry of pEntries and recording each
		// entry's score for the request's user, password and language. getEntry resets the state,
		// stores the credentials, runs the traversal and returns the first entry that reached the
		// highest score. The score list and best index stay until the next getEntry, so traces and
		// logs can read the last scoring.
		[global::IKVM.Attributes.ImplementsAttribute(new string[] { "com.lornetro.util.ITraverser" })]
		internal class CEntriesScorrer : global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase, global::com.lornetro.util.ITraverser
		{
			private const string LIB_IDXHIGHT = "IdxOfHigherScore";
			
			private const string LIB_NBSCORE = "nbScore";
			
			// Returned by getContext and set only through setContext.
			internal string pContext;
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries pEntries;

			// Best score seen in the current pass; starting at -1 means only entries scoring 0 or
			// more can be chosen.
			private int pHigherScore;
			
			// Position in pScores of the best entry, or -1 when none scored 0 or more.
			private int pIdxOfHigherScore;
			
			// Credentials of the request being scored, copied by setRequest before each traversal
			// and passed to every entry's getScore.
			internal string pLang;
			
			internal string pPassword;
			
			// One CEntryScore per visited entry, in traversal order; cleared at the start of each
			// getEntry.
			[global::IKVM.Attributes.Signature("Ljava/util/ArrayList<Lcom/lornetro/x3/comm/client/lornetro/pool/CPoolThreadDistributor$CEntryScore;>;")]
			private global::java.util.ArrayList pScores;
			
			internal string pUser;
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal CPoolThreadDistributor pDistributor;
			
			// Scores one entry and records it; the strict comparison keeps the first of equal
			// scores. Example: scores 3, 5, 5 in visit order give pHigherScore 5 and
			// pIdxOfHigherScore 1. It returns false after every entry.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 108, 130, 200, 250, 69, 155, 106, 104, 180 })]
			public virtual bool doWhenTraverse(object aValue, int aIdx)
			{
				global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry cPoolEntry = (global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry)aValue;
				int score = cPoolEntry.getScore(pUser, pPassword, pLang);
				pScores.add(new global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadDistributor.CEntryScore(pDistributor, score, cPoolEntry, aIdx));
				if (score > pHigherScore)
				{
					pHigherScore = score;
					pIdxOfHigherScore = pScores.size() - 1;
				}
				return false;
			}
			
			// Resets the scorer before a new pass so earlier entries and scores can't be returned
			// for the next request.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 91, 98, 108, 104, 104 })]
			internal virtual void razScorrer()
			{
				pScores.clear();
				pIdxOfHigherScore = -1;
				pHigherScore = -1;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 88, 130, 205, 109, 109 })]
			private void setRequest(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest aPoolRequest)
			{
				pUser = aPoolRequest.getUserId();
				pPassword = aPoolRequest.getUserPass();
				pLang = aPoolRequest.getLanguage();
			}
			
			// Traces the chosen index and count, followed by the score, index, id, free and error
			// flags of every scored entry.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 121, 98, 115, 109, 110, 99, 101, 121, 135 })]
			public override global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer aTB)
			{
				aTB.appendDescr("IdxOfHigherScore", pIdxOfHigherScore);
				int nbScore = pScores.size();
				aTB.appendDescr("nbScore", nbScore);
				int idx = 0;
				while (idx < nbScore)
				{
					((global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadDistributor.CEntryScore)pScores.get(idx)).addDescrInTB(aTB);
					idx++;
				}
				return aTB;
			}
			
			// Starts with no best entry and room for 20 scores; the list grows past that as
			// needed.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 125, 98, 104, 235, 44, 136, 232, 72, 238, 75, 105 })]
			internal CEntriesScorrer(CPoolThreadDistributor aDistributor, global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase aFather, string aId, global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries aEntries)
				: base(aFather, aId)
			{
				pDistributor = aDistributor;
				pHigherScore = -1;
				pIdxOfHigherScore = -1;
				pScores = new global::java.util.ArrayList(20);
				pEntries = aEntries;
				global::System.GC.KeepAlive(this);
			}
			
			// Appends the score count and then each score prefixed by aSep. Example with two
			// entries: "2;5;0;idA;true;false;3;1;idB;false;false".
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 116, 97, 67, 109, 105, 99, 101, 122, 135 })]
			public virtual global::java.lang.StringBuilder addLogInfosInSB(global::java.lang.StringBuilder aSB, char aSep)
			{
				int nbScore = pScores.size();
				aSB.append(nbScore);
				int idx = 0;
				while (idx < nbScore)
				{
					((global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadDistributor.CEntryScore)pScores.get(idx)).addLogInfosInSB(aSB, aSep);
					idx++;
				}
				return aSB;
			}
			
			// Drops all recorded scores and the list itself between the dispose traces.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 112, 130, 135, 108, 136, 105 })]
			protected internal override void dispose()
			{
				base.traceStartDispose();
				pScores.clear();
				pScores = null;
				base.endOfDispose();
				return;
			}
			
			// Ignores the traversal phase and scores the entry the same way at every call.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(165)]
			public virtual bool doWhenTraverse(object aValue, int aIdx, global::com.lornetro.util.ITraverser.When aWhen)
			{
				return doWhenTraverse(aValue, aIdx);
			}
			
			[global::IKVM.Attributes.LineNumberTable(169)]
			public virtual string getContext()
			{
				return pContext;
			}
			
			// Returns the highest-scoring entry for the request, or null when every entry scored
			// below 0 or there were no entries. The debug trace shows the full scoring before the
			// choice is returned.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 98, 130, 135, 200, 142, 110, 109, 109, 105, 112, 173, 106, 152 })]
			internal virtual global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadDistributor.CEntryScore getEntry(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest aPoolRequest)
			{
				razScorrer();
				setRequest(aPoolRequest);
				pEntries.traverseValuesStartRandom(this);
				if (pTracer.isTraceDebugOn())
				{
					global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName("getEntry");
					addDescrInTB(cTraceBuffer);
					pTracer.trace(this, 9, cTraceBuffer);
					pTracer.pushTraceBuffer(cTraceBuffer);
				}
				if (pIdxOfHigherScore > -1)
				{
					return (global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadDistributor.CEntryScore)pScores.get(pIdxOfHigherScore);
				}
				return null;
			}
			
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 90, 162, 104 })]
			public virtual void setContext(string pContext)
			{
				this.pContext = pContext;
			}
		}

		// Snapshot of one entry's score and traversal index taken during a scoring pass; isFree,
		// isOnError and getId read the entry live when called, so they can differ from its state
		// at scoring time.
		internal class CEntryScore : global::java.lang.Object
		{
			private const string LIB_ENTRYIDX = "poolEntry";
			
			private const string LIB_ISFREE = "isFree";
			
			private const string LIB_ISONERROR = "isOnError";
			
			private const string LIB_SCORE = "score";
			
			/// <summary>
			/// The scored entry; it is returned by getPoolEntry so launchRequest can bind it to the
			/// request.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry pPoolEntry;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private int pPoolEntryIdx;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private int pScore;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 73, 98, 115, 121, 115, 115 })]
			public virtual global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer aTB)
			{
				aTB.appendDescr("score", pScore);
				aTB.appendDescr("poolEntry", pPoolEntryIdx, getId());
				aTB.appendDescr("isFree", isFree());
				aTB.appendDescr("isOnError", isOnError());
				return aTB;
			}
			
			/// <summary>
			/// Appends score, index, id, free flag and error flag, each preceded by aSep, so the
			/// caller's count can be followed directly by entries.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 69, 97, 67, 105, 110, 105, 110, 105, 110, 105, 110, 105, 110 })]
			public virtual global::java.lang.StringBuilder addLogInfosInSB(global::java.lang.StringBuilder aSB, char aSep)
			{
				aSB.append(aSep);
				aSB.append(pScore);
				aSB.append(aSep);
				aSB.append(pPoolEntryIdx);
				aSB.append(aSep);
				aSB.append(getId());
				aSB.append(aSep);
				aSB.append(isFree());
				aSB.append(aSep);
				aSB.append(isOnError());
				return aSB;
			}
			
			/// <summary>
			/// The distributor reference is only stored.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 77, 98, 112, 104, 104, 105 })]
			public CEntryScore(CPoolThreadDistributor aDistributor, int aScore, global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry aPoolEntry, int aPoolEntryIdx)
			{
				pDistributor = aDistributor;
				pScore = aScore;
				pPoolEntry = aPoolEntry;
				pPoolEntryIdx = aPoolEntryIdx;
			}
			
			[global::IKVM.Attributes.LineNumberTable(320)]
			public virtual global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry getPoolEntry()
			{
				return pPoolEntry;
			}
			
			[global::IKVM.Attributes.LineNumberTable(327)]
			public virtual int getPoolEntryIdx()
			{
				return pPoolEntryIdx;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(313)]
			internal virtual string getId()
			{
				return pPoolEntry.getId();
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(344)]
			internal virtual bool isFree()
			{
				return pPoolEntry.isFree();
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(354)]
			internal virtual bool isOnError()
			{
				return pPoolEntry.isOnError();
			}
			
			[global::IKVM.Attributes.LineNumberTable(334)]
			public virtual int getScore()
			{
				return pScore;
			}
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal CPoolThreadDistributor pDistributor;
		}
	}
}
