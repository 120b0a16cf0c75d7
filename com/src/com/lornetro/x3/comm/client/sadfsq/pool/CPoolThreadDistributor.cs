/*
 * Runs a background pool thread that takes queued requests and hands each to the pool entry with
 * the highest current score. Callers queue requests through addRequest, and the run loop inspects
 * the oldest one. CEntriesScorrer then rebuilds a list of CEntryScore snapshots from the shared
 * entries collection and returns the best one, or null. If an entry is found, the request is
 * popped and launched there. If none is found and the pool is unavailable, the request is popped
 * and answered with an error; otherwise the loop sleeps and retries the same request.
 */
namespace com.lornetro.x3.comm.client.sadfsq.pool
{
	
	using CLocker = com.lornetro.util.CLocker;
	using CObject = com.lornetro.util.CObject;
	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using IDescriber = com.lornetro.util.IDescriber;
	using ITraverser = com.lornetro.util.ITraverser;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;
	
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	
	/// <summary> Class implements get & distribute runnable served as a pool object</summary>
	public class CPoolThreadDistributor:CPoolThread, IDescriber, ITraceDescriber
	{
		/// <summary>
		/// Requests are inserted at index 0 and peek/pop read the top, so they leave in arrival
		/// order: pushing A then B gives [B, A], and A is served first.
		/// </summary>
		[Signature("Ljava/util/Stack<Lcom/lornetro/x3/comm/client/sadfsq/pool/CPoolRequest;>;")]
		private java.util.Stack pStack;
		/// <summary>
		/// Entries collection taken once from the pool in the constructor and given to the scorer
		/// for every traversal.
		/// </summary>
		private CPoolEntries.CEntries pEntries;
		private CEntriesScorrer pEntriesScorrer;
		
		/// <summary>
		/// Launch counter; it is incremented before each launch attempt, passed to the entry as the
		/// launch number, and reported when the loop ends.
		/// </summary>
		internal int pNumLauching;
		private CPoolEntries pPoolEntries;
		
		/// <summary>
		/// Idle sleep passed to setSleepDuration, used when the queue is empty.
		/// </summary>
		internal const long DEFAULT_DISTRIB_SLEEP_DURATION = 2L;
		
		internal const System.String LABEL_QUEUE = "queue";
		
		internal const System.String LIB_METHOD_PUSHREQUEST = "pushRequest";
		internal const System.String LIB_METHOD_STARTDISTRIB = "startDistributor";
		internal const System.String LIB_NBLAUNCHING = "nbLaunching";
		
		/// <summary>
		/// Stops the thread, waiting up to the default join duration, between the start and end
		/// dispose traces.
		/// </summary>
		internal override void  dispose()
		{
			traceStartDispose();
			killPoolThread(CPoolThread.DEFAULT_JOIN_DURATION);
			endOfDispose();
		}
		
		/// <summary> Constructor</summary>
		/// <exception cref="com.lornetro.x3.comm.util.CCommException">
		/// If initialisation encounters any problem
		/// (impossible to start thread)</exception>
		internal CPoolThreadDistributor(CPoolEntries aPoolEntries, System.String aId):base(aPoolEntries, aId)
		{
			// Queue, entries and scorer must all exist before startPoolThread, because the new
			// thread reads them as soon as it runs.
			pStack = new java.util.Stack();
			pPoolEntries = aPoolEntries;
			pEntries = aPoolEntries.getEntries();
			
			setSleepDuration(DEFAULT_DISTRIB_SLEEP_DURATION);
			//Create the entries scorrer
			pEntriesScorrer = new CEntriesScorrer(this, this, aId, pEntries);
			startPoolThread();
			traceEndConstructor();
		}
		
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			// Reports the current queue length.
			aTB.appendDescr(LABEL_QUEUE, pStack.size());
			return aTB;
		}
		
		/// <summary> adding a request in the request queue </summary>
		/// <param name="aRequest">CPoolRequest
		/// The request to push in stack</param>
		/// <returns> An int with number of requests in stack queue
		/// 
		/// </returns>
		internal virtual int addRequest(CPoolRequest aRequest)
		{
			pStack.insertElementAt(aRequest, 0);
			// The count includes the request just inserted.
			int numRequests = pStack.size();
			
			// Tracing at level 9 borrows a buffer from the tracer and returns it after tracing.
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_PUSHREQUEST);
				cTraceBuffer.appendDescr(LABEL_QUEUE, numRequests);
				aRequest.addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			
			return numRequests;
		}
		
		internal override void  startPoolThread()
		{
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_STARTDISTRIB);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			try
			{
				// Priority is set before start; an IllegalThreadStateException from start is
				// turned into a start exception carrying this distributor's id.
				pThread.setPriority(4);
				//set priority at once
				pThread.start();
			}
			catch (java.lang.IllegalThreadStateException aEx)
			{
				throwStartException("error.pool.distrib.cant.start", getId());
			}
		}
		
		public override System.String toStringDescr()
		{
			// The StringBuilder capacity comes from getLengthOfDescr, so the description usually
			// fits without growing.
			java.lang.StringBuilder sb = new java.lang.StringBuilder(getLengthOfDescr());
			addDescrInSB(sb);
			return sb.toString();
		}
		
		/// <summary> gets if Distributor has request to dispatch</summary>
		/// <returns> true if the request queue isn't empty
		/// 
		/// </returns>
		internal virtual bool hasRequest()
		{
			// The run loop checks this before peeking, because peek on an empty java.util.Stack
			// throws.
			return (!pStack.empty());
		}
		
		/// <summary> peeks a request from the request queue</summary>
		/// <returns> CPoolRequest object
		/// 
		/// </returns>
		private CPoolRequest peekRequest()
		{
			// The request stays queued. Each peek restarts its distribution timer and adds one
			// distribution cycle, so a request retried three times records three cycles.
			CPoolRequest request = (CPoolRequest) pStack.peek();
			request.getSadfsqPoolReply().timerStartDistribDuration();
			request.addOneDistributionCycle();
			return request;
		}
		
		/// <summary> pops a request from the request queue</summary>
		/// <returns> CPoolRequest object
		/// 
		/// </returns>
		private CPoolRequest popRequest()
		{
			// Removes the same request peekRequest just returned, because only the run thread
			// takes requests off the queue.
			return (CPoolRequest) pStack.pop();
		}
		
		private void  launchRequest(CEntryScore aEntryScore, CPoolRequest aRequest)
		{
			
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("launchRequest");
				aEntryScore.addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			
			// The entry is marked used and attached to the request before launching, so it is
			// already recorded even if the launch fails.
			CPoolEntry entry = aEntryScore.getPoolEntry();
			//mark the entry as used
			entry.setUsed();
			//sets the entry for sort and future stats
			aRequest.setEntry(entry);
			//launch the request in an entry
			try
			{
				// The counter advances even when the launch throws. Any exception sets the reply
				// to NOT_OK and releases the waiting client, so it is not left blocked.
				pNumLauching++;
				entry.launchRequest(pNumLauching, aRequest);
			}
			catch (System.Exception aEx)
			{
				aRequest.getReply().setStatusNOTOK(aEx);
				aRequest.breakWaitingReply();
			}
		}
		
		/// <summary> reply a request : the waiting client thread must restart</summary>
		/// <param name="aRequest">CPoolRequest
		/// CPoolRequest to reply with error, NOT_OK
		/// </param>
		private void  replyRequest(CPoolRequest aRequest)
		{
			// The detail message is filled with the order label, pool id, pool state text and
			// current entry count.
			System.String errorMsg0 = getPoolResources().getMessage("error.cant.distribute");
			//the request can't be dispatched
			System.String errorMsg1 = getPoolResources().getMessage("error.pool.entries.unavailable", new System.Object[]{aRequest.getOrderLib(), pPoolEntries.getId(), pPoolEntries.getStateInString(), System.Convert.ToString(pPoolEntries.getEntries().size())});
			
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("replyRequest");
				cTraceBuffer.append(' ');
				cTraceBuffer.append(errorMsg0);
				cTraceBuffer.append(' ');
				cTraceBuffer.append(errorMsg1);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			
			// Both messages are joined with one space into the NOT_OK status, then the waiting
			// client is released.
			aRequest.getReply().setStatusNOTOK(errorMsg0 + ' ' + errorMsg1);
			aRequest.breakWaitingReply();
		}
		
		public override int getLengthOfDescr()
		{
			//CLASS_NAME + 2 charsParenthesis + super  + StackSize + colon + space + "queue" + "=" = 32
			return base.getLengthOfDescr() + 32;
		}
		
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			CStringFacilities.addInStringDescr(aSB, LABEL_QUEUE, pStack.size());
			return aSB;
		}
		
		/// <summary>
		/// Loops until canContinue fails. Any exception thrown inside the loop is traced and
		/// logged, and it ends the thread.
		/// </summary>
		public override void  run()
		{
			base.run();
			CEntryScore entryScore1 = null;
			try
			{
				CPoolRequest request1;
				CPoolRequest request2;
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
					
					if (hasRequest())
					{
						//search the best scored entry available
						//return null if nothing is available
						entryScore1 = pEntriesScorrer.getEntry(peekRequest());
						// An entry is available, so the request is removed and its index is set to
						// the entry's position in the entries collection.
						if (entryScore1 != null)
						{
							request1 = popRequest();
							request1.setPoolEntryIdx(entryScore1.getPoolEntryIdx());
							launchRequest(entryScore1, request1);
						}
						else
						{
							// No entry is free and the pool itself is unavailable, so the request
							// is removed with index -1 and answered with an error instead of
							// waiting.
							if (!pPoolEntries.isAvailable())
							{
								request2 = popRequest();
								request2.setPoolEntryIdx(- 1);
								replyRequest(request2);
							}
							else
							{
								// The pool is available but every entry scored too low, so the
								// request stays at the top and is scored again after 100 ms.
								sleepTempo(100L);
							}
						}
					}
					else
					{
						// Empty queue: sleep for the configured default duration.
						sleepTempo();
					}
				}
			}
			catch (System.Exception anEx)
			{
				pTracer.trace(this, LIB_METHOD_RUN, anEx);
				System.String message = getPoolResources().getLabel("log.pool.cant.distrib");
				pLogger.logLine(this, message, anEx);
			}
			
			// The final trace reports how many launches were attempted.
			traceEndRunning(CStringFacilities.toStringDescr(LIB_NBLAUNCHING, pNumLauching));
		}
		
		/// <summary>
		/// Scans the entries on every getEntry call and keeps the highest-scoring one.
		/// </summary>
		internal class CEntriesScorrer:CPoolObjectBase, ITraverser
		{
			internal CPoolThreadDistributor enclosingInstance;
			[Signature("Ljava/util/ArrayList<Lcom/lornetro/x3/comm/client/sadfsq/pool/CPoolThreadDistributor$CEntryScore;>;")]
			private System.Collections.ArrayList pScores;
			/// <summary>
			/// Starts at -1, so only entries scoring 0 or more can ever be chosen.
			/// </summary>
			private int pHigherScore;
			/// <summary>
			/// Position in pScores, not in the entries collection, and -1 when no entry qualified.
			/// </summary>
			private int pIdxOfHigherScore;
			private CPoolEntries.CEntries pEntries;
			
			private const System.String LIB_NBSCORE = "nbScore";
			private const System.String LIB_IDXHIGHT = "IdxOfHigherScore";
			
			/// <summary>
			/// Records every entry. The strict comparison keeps the first of equal scores: scores
			/// [3, 5, 5] give best index 1.
			/// </summary>
			public virtual bool doWhenTraverse(System.Object aValue, int aIdx)
			{
				CPoolEntry poolEntry = (CPoolEntry) aValue;
				int score = poolEntry.getScore();
				pScores.Add(new CEntryScore(enclosingInstance, score, poolEntry, aIdx));
				
				if (score > pHigherScore)
				{
					pHigherScore = score;
					pIdxOfHigherScore = pScores.Count - 1;
				}
				return false;
			}
			
			internal CEntriesScorrer(CPoolThreadDistributor enclosingInstance, CPoolObjectBase aFather, System.String aId, CPoolEntries.CEntries aEntries):base(aFather, aId)
			{
				this.enclosingInstance = enclosingInstance;
				pHigherScore = - 1;
				pIdxOfHigherScore = - 1;
				// Initial capacity 20; the list grows beyond that if there are more entries.
				pScores = new System.Collections.ArrayList(20);
				pEntries = aEntries;
			}
			
			/// <summary>
			/// Clears the scores and sentinels so each scan starts from scratch.
			/// </summary>
			internal virtual void  razScorrer()
			{
				pScores.Clear();
				pIdxOfHigherScore = - 1;
				pHigherScore = - 1;
			}
			
			internal override void  dispose()
			{
				traceStartDispose();
				pScores.Clear();
				pScores = null;
				endOfDispose();
			}
			
			/// <summary>
			/// Ignores the traversal phase and scores the entry in the same way.
			/// </summary>
			public virtual bool doWhenTraverse(System.Object aValue, int aIdx, ITraverser.When aWhen)
			{
				return doWhenTraverse(aValue, aIdx);
			}
			
			internal virtual CEntryScore getEntry(CPoolRequest aPoolRequest)
			{
				// The reset must come before the traversal, or scores from the previous scan would
				// stay in the list.
				razScorrer();
				pEntries.traverseChilds(this);
				
				if (pTracer.traceLevelFilter(9))
				{
					CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName("getEntry");
					addDescrInTB(cTraceBuffer);
					pTracer.trace(this, 9, cTraceBuffer);
					pTracer.pushTraceBuffer(cTraceBuffer);
				}
				
				// Returns the snapshot with the best score, or null when nothing scored 0 or more.
				if (pIdxOfHigherScore > - 1)
				{
					return (CEntryScore) pScores[pIdxOfHigherScore];
				}
				else
				{
					return null;
				}
			}
			
			/// <summary>
			/// Traces the chosen index, the number of scores and then every snapshot in order.
			/// </summary>
			public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
			{
				aTB.appendDescr(LIB_IDXHIGHT, pIdxOfHigherScore);
				int count = pScores.Count;
				aTB.appendDescr(LIB_NBSCORE, count);
				for (int i = 0; i < count; i++)
				{
					((CEntryScore) pScores[i]).addDescrInTB(aTB);
				}
				return aTB;
			}
		}
		
		/// <summary>
		/// Holds an entry's score as read during one scan, along with its position in the entries
		/// collection.
		/// </summary>
		internal class CEntryScore
		{
			/// <summary> Get the value of ref field pPoolEntry.</summary>
			public virtual CPoolEntry getPoolEntry()
			{
				return pPoolEntry;
			}
			/// <summary> Gets the value of ref field pPoolEntryIdx.</summary>
			public virtual int getPoolEntryIdx()
			{
				return pPoolEntryIdx;
			}
			/// <summary> Gets the value of ref field pScore.</summary>
			public virtual int getScore()
			{
				return pScore;
			}
			internal CPoolThreadDistributor enclosingInstance;
			private CPoolEntry pPoolEntry;
			private int pScore;
			private int pPoolEntryIdx;
			
			private const System.String LIB_SCORE = "score";
			private const System.String LIB_ENTRYIDX = "poolEntry";
			
			public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
			{
				aTB.appendDescr(LIB_SCORE, pScore);
				// Writes the entry's position together with its id.
				aTB.appendDescr(LIB_ENTRYIDX, pPoolEntryIdx, pPoolEntry.getId());
				return aTB;
			}
			
			public CEntryScore(CPoolThreadDistributor enclosingInstance, int aScore, CPoolEntry aPoolEntry, int aPoolEntryIdx)
			{
				this.enclosingInstance = enclosingInstance;
				pScore = aScore;
				pPoolEntry = aPoolEntry;
				pPoolEntryIdx = aPoolEntryIdx;
			}
		}
	}
}
