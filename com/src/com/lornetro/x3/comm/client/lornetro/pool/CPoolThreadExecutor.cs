/*
 * Runs pooled requests on a dedicated pool thread. runExecutor binds an entry and a request, hands
 * over the request's ack calls and starts or wakes the thread. doExecute then sends those ack
 * calls one by one through the entry and writes the outcome into the request's reply.
 * pPoolRequest, pPoolEntry and pAckCalls are shared by doExecute and the trace and log helpers.
 * They are cleared after each run, so the same executor can serve a later request from its stack.
 */
using System;


using IKVM.Attributes;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	[com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[] { (byte)64, "Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;" })]
	public class CPoolThreadExecutor : CPoolThreadLock, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		internal const string LABEL_HASACKCALL = "hasAckCall";

		internal const string LIB_METHOD_BUILDACKCALLS = "buildAckCalls";

		internal const string LIB_METHOD_EXECONEACKCALL = "execOneAckCall";

		internal const string LIB_METHOD_STARTEXEC = "startExecutor";

		public const long TIME_MAX = 120000L;

		// Queue of calls consumed by popAckCall; null before the first sequence and after dispose.
		private CPoolAckCalls pAckCalls;

		internal CPoolEntry pPoolEntry;

		[com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[] { (byte)64, "Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;" })]
		
		private int pNbExec;

		internal CPoolRequest pPoolRequest;

		// Both constructors first set this to 120000 and then to 300000; pTimeoutSequence ends at
		// 600000 the same way.
		protected internal long pTimeOutReply;

		protected internal long pTimeoutSequence;

		[com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[] { (byte)64, "Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;" })]
		[LineNumberTable(136)]
		public virtual int getNbExecution()
		{
			return pNbExec;
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 162, 104, 136, 145,
			146, 105, 169
		})]
		[ThrowsAttribute(typeof(com.lornetro.util.CException))]
		public virtual void runExecutor(CPoolEntry aEntry, CPoolRequest aRequest)
		{
			// Entry and request are stored before startPoolSequence wakes the thread, so doExecute
			// finds them already set.
			pPoolEntry = aEntry;
			pPoolRequest = aRequest;
			pPoolRequest.getPoolReply().timerStartExecDuration();
			startPoolSequence(pPoolRequest.getAckCalls());
			// A stopped thread is started here; a thread that is already running is only woken by
			// startPoolSequence.
			if (isStop())
			{
				startPoolThread();
			}
		}

		[LineNumberTable(58)]
		private static string buildExcecutorId(CPoolObjectBase aFather, int aNumLauching)
		{
			// Example: father id "P1" and launch number 3 give "P1_T3".
			return new java.lang.StringBuilder().append(aFather.getId()).append("_T").append(aNumLauching).toString();
		}

		[LineNumberTable(new byte[]
		{
			159, 26, 66, 104, 105
		})]
		[ThrowsAttribute(typeof(com.lornetro.x3.comm.util.CCommException))]
		internal virtual void startPoolSequence(CPoolAckCalls aAckCalls)
		{
			pAckCalls = aAckCalls;
			braekWaiting();
		}

		[LineNumberTable(new byte[]
		{
			159, 24, 162, 105
		})]
		[ThrowsAttribute(typeof(com.lornetro.util.CException))]
		internal override void startPoolThread()
		{
			base.startPoolThread();
		}

		[LineNumberTable(new byte[]
		{
			159, 101, 162, 105, 104, 50, 
			134
		})]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			// The count is -1 when no ack call list is attached.
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "hasAckCall", java.lang.String.valueOf(hasAckCall()), (long)getNbAckCall());
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159, 97, 130, 105, 115, 38, 
			135
		})]
		public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr("hasAckCall", java.lang.String.valueOf(hasAckCall()), getNbAckCall());
			return aTB;
		}

		[LineNumberTable(274)]
		internal virtual bool hasAckCall()
		{
			return null != pAckCalls && pAckCalls.hasAckCall();
		}

		[LineNumberTable(266)]
		internal virtual int getNbAckCall()
		{
			// -1 means no list is attached, as distinct from 0 for an attached but empty list.
			return (null == pAckCalls) ? -1 : pAckCalls.size();
		}

		[LineNumberTable(248)]
		internal virtual CPoolEntry getEntry()
		{
			return pPoolEntry;
		}

		[LineNumberTable(new byte[]
		{
			159, 90, 66, 135, 141, 104, 104, 136,
			105
		})]
		protected internal override void dispose()
		{
			base.traceStartDispose();
			// The thread is stopped before the fields it reads are set to null.
			killPoolThread(DEFAULT_JOIN_DURATION);
			pAckCalls = null;
			pPoolEntry = null;
			pPoolRequest = null;
			base.endOfDispose();
		}

		[LineNumberTable(new byte[]
		{
			159, 69, 66, 143, 135, 227, 69, 163,
			140, 169, 104, 104, 100, 136, 201, 100,
			232, 71, 118, 255, 13, 76, 227, 60,
			99, 164, 3, 99, 181, 100, 147, 146,
			241, 71, 142, 99, 136, 101, 201, 115,
			110, 110, 111, 105, 38, 135, 144, 113,
			238, 71, 141, 140, 135, 103
		})]
		protected internal override void doExecute()
		{
			// Counts runs for getNbExecution, including runs that fail.
			pNbExec++;
			traceExecutor();
			com.lornetro.x3.comm.util.CCommException ex = null;
			// Stays -1 if the loop ends before any ack call is sent.
			int serverStatus = -1;

			try
			{
				while (true)
				{
					if (!canContinue())
					{
						break;
					}
					if (hasAckCall())
					{
						var ackCall = popAckCall();
						// hasAck tells whether more calls remain after this one. Only those
						// earlier calls get LaunchSub and ExecSubEnd log lines; the last call is
						// covered by ExecEnd. With three calls, the first two are logged as
						// sub-requests and the third is not.
						var hasAck = hasAckCall();

						if (hasAck)
						{
							logLaunchSubRequest(ackCall);
						}
						// Each call overwrites serverStatus, so the value kept is that of the last
						// call sent.
						serverStatus = execOneAckCall(ackCall);

						if (hasAck)
						{
							logSubRequestEnd(ackCall);
						}
					}
					// The loop ends once the queue is empty or the entry reports an error; calls
					// still queued are not sent.
					if (!hasAckCall() || getEntry().isOnError())
					{
						stopRunning();
					}
				}
			}
			catch (com.lornetro.x3.comm.util.CCommException x)
			{
				ex = x;
			}
			catch (Exception t)
			{
				// Exceptions other than CCommException are wrapped as a REPLY_KO CCommException
				// whose message names the request's spgm id.
				ex = buildUncachedError(t, pPoolRequest.getSpgmId());
			}
			if (ex != null)
			{
				pTracer.trace(this, LIB_METHOD_RUN, ex);
				pPoolRequest.getPoolReply().setStatusNOTOK(ex);
			}
			// The entry is freed whether or not the run failed.
			pPoolRequest.getEntry().setFree();
			var poolReply = pPoolRequest.getPoolReply();

			var statusKnown = poolReply.hasServerStatus();

			// A status already present on the reply takes precedence; the loop's status only fills
			// a missing one.
			if (!statusKnown)
			{
				poolReply.setServerStatus(serverStatus);
			}
			if (pTracer.traceLevelFilter(9))
			{
				var cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_RUN);
				cTraceBuffer.appendDescr("serverStatus", serverStatus);
				cTraceBuffer.appendDescr("abnormalServerStatus", CLornetroPoolReply.isServerStatusAbnormal(serverStatus));
				cTraceBuffer.appendDescr("mainReplyHasServerStatus", statusKnown);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			LogRequestEnd(pPoolRequest);
			// Called only after the reply's status and the logs are set, so the reply is complete
			// at this point.
			pPoolRequest.breakWaitingReply();
			traceEndRunning();
			// Clears request and entry so hasExecution turns false, and resets the continue flag
			// for the next run.
			razExecutionContext();
		}

		[LineNumberTable(480)]
		protected internal override bool hasExecution()
		{
			// True only while runExecutor or the request-bound constructor has bound both a
			// request and an entry.
			return null != pPoolRequest && null != pPoolEntry;
		}

		[LineNumberTable(new byte[]
		{
			159, 36, 162, 118, 159, 15
		})]
		private void traceExecutor()
		{
			if (null != pTracer && pTracer.isTraceDebugOn())
			{
				pTracer.trace(this, "Exec Request : Executor id=" + getId());
			}
		}

		[LineNumberTable(282)]
		internal virtual CPoolAckCall popAckCall()
		{
			CPoolAckCall result;
			if (!hasAckCall())
			{
				// Returns null on an empty or missing queue instead of popping.
				result = null;
			}
			else
			{
				result = pAckCalls.pop();
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 41, 130, 104, 105, 105, 45, 168
		})]
		private void logLaunchSubRequest(CPoolAckCall aPoolAckCall)
		{
			IPoolEntriesLogger entriesLogger = getEntriesLogger();
			if (entriesLogger.isInfoLoggable())
			{
				entriesLogger.logRequestInfo(this, "LaunchSub", aPoolAckCall.getPoolRequest().getLogInfos(';'));
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 85, 98, 112, 109, 109, 105, 112,
			205, 110, 38
		})]
		[ThrowsAttribute(typeof(com.lornetro.x3.comm.util.CCommException))]
		internal virtual int execOneAckCall(CPoolAckCall aAckCall)
		{
			if (pTracer.traceLevelFilter(9))
			{
				var cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("execOneAckCall");
				aAckCall.addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			// The returned int is the server status that doExecute records for the reply.
			return pPoolEntry.sendActionCallRemote(aAckCall.getPoolRequest(), aAckCall.getSpgmArgs());
		}

		[LineNumberTable(new byte[]
		{
			159, 37, 66, 104, 105, 106, 43, 136
		})]
		private void logSubRequestEnd(CPoolAckCall aPoolAckCall)
		{
			IPoolEntriesLogger entriesLogger = getEntriesLogger();
			if (entriesLogger.isInfoLoggable())
			{
				entriesLogger.logRequestInfo(this, "ExecSubEnd", buildLogLine(aPoolAckCall.getPoolRequest()));
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 93, 66, 136, 159, 1
		})]
		internal virtual com.lornetro.x3.comm.util.CCommException buildUncachedError(Exception e, string aSpgmId)
		{
			string str = com.lornetro.util.CException.eMiniInString(e);
			// The message comes from the pool resources, built with the spgm id and a short text
			// of the exception.
			string message = getPoolResources().getMessage("error.pool.exec.uncached", new object[]
			{
				aSpgmId,
				str
			});
			return new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.REPLY_KO, message);
		}

		[LineNumberTable(new byte[]
		{
			159, 33, 162, 104, 105, 118
		})]
		private void LogRequestEnd(CPoolRequest aRequest)
		{
			IPoolEntriesLogger entriesLogger = getEntriesLogger();
			if (entriesLogger.isInfoLoggable())
			{
				entriesLogger.logRequestInfo(this, "ExecEnd", buildLogLine(aRequest));
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 44, 130, 104, 104, 106
		})]
		private void razExecutionContext()
		{
			pPoolRequest = null;
			pPoolEntry = null;
			setContinue(true);
		}

		[LineNumberTable(258)]
		internal virtual IPoolEntriesLogger getEntriesLogger()
		{
			return getEntry().getEntriesLogger();
		}

		[LineNumberTable(new byte[]
		{
			159, 29, 66, 103, 107, 106, 112
		})]
		private string buildLogLine(CPoolRequest aRequest)
		{
			var stringBuilder = new java.lang.StringBuilder();
			aRequest.addLogInfosInSB(stringBuilder, ';');
			// The line is the request's fields, a ';', then the reply's fields, all separated by
			// ';'.
			stringBuilder.append(';');
			aRequest.getPoolReply().addLogInfosInSB(stringBuilder, ';');

			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[]
		{
			159, 117, 98, 242, 29, 232, 69, 136,
			232, 69, 232, 69, 237, 69, 237, 79,
			136, 145, 141, 141, 141, 135, 109
		})]
		[ThrowsAttribute(typeof(com.lornetro.x3.comm.util.CCommException))]
		[Obsolete]
		[java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
		internal CPoolThreadExecutor(CPoolObjectBase aFather, int aNumLauching, CPoolRequest aPoolRequest) : base(aFather, buildExcecutorId(aFather, aNumLauching), null)
		{
			pAckCalls = null;
			pPoolEntry = null;
			pNbExec = 0;
			pPoolRequest = null;
			pTimeOutReply = 120000L;
			pTimeoutSequence = 120000L;
			// This constructor binds the request and its entry at construction and hands over the
			// ack calls immediately.
			pPoolRequest = aPoolRequest;
			pPoolRequest.getPoolReply().timerStartExecDuration();
			pPoolEntry = aPoolRequest.getEntry();
			pTimeoutSequence = 600000L;
			pTimeOutReply = 300000L;
			base.traceEndConstructor();
			startPoolSequence(aPoolRequest.getAckCalls());
			GC.KeepAlive(this);
		}

		[LineNumberTable(new byte[]
		{
			159, 112, 130, 242, 8, 232, 69, 136,
			232, 69, 232, 69, 237, 69, 237, 101,
			141, 141, 167
		})]
		[ThrowsAttribute(typeof(com.lornetro.x3.comm.util.CCommException))]
		internal CPoolThreadExecutor(CPoolObjectBase aFather, int aNumLauching, com.lornetro.x3.comm.util.pool.CPoolStack aStack) : base(aFather, buildExcecutorId(aFather, aNumLauching), aStack)
		{
			pAckCalls = null;
			pPoolEntry = null;
			pNbExec = 0;
			pPoolRequest = null;
			pTimeOutReply = 120000L;
			pTimeoutSequence = 120000L;
			// This constructor leaves request and entry null until runExecutor binds them.
			pTimeoutSequence = 600000L;
			pTimeOutReply = 300000L;
			base.traceEndConstructor();
			GC.KeepAlive(this);
		}
	}
}
