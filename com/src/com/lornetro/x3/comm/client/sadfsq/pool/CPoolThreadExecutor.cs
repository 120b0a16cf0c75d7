/*
 * Runs one pool request on a dedicated thread. The constructor stores the request and its entry,
 * starts the reply's exec-duration timer, sets the timeouts and starts the thread. run calls
 * execOneRequestl while canContinue holds; that method asks the entry to process the request and
 * returns the server status. Any failure becomes a CCommException that marks the reply as not OK.
 * Afterwards run frees the entry and releases whoever waits on the reply; dispose stops the thread
 * and drops both references.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.client.sadfsq;
using com.lornetro.x3.comm.util;
using java.lang;


namespace com.lornetro.x3.comm.client.sadfsq.pool
{
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CPoolThreadExecutor : CPoolThread, IDescriber, ITraceDescriber
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void PoolThreadExecutor()
		{
		}

		internal const string LIB_METHOD_EXECONEREQUEST = "execOneRequest";
		internal const string LIB_METHOD_STARTEXEC = "startExecutor";

		// The thread id is the father's id, '_' and the launch number, so father "P1" with launch
		// 3 gives "P1_3".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTableAttribute(new byte[] { 159, 123, 66, 241, 50, 237, 69, 237, 75, 136, 145, 141, 141, 141, 135, 105 })]
		internal CPoolThreadExecutor(CPoolObjectBase aFather, int aNumLauching, CPoolRequest aPoolRequest)
			: base(aFather, CPoolThreadExecutor.buildExcecutorId(aFather, aNumLauching))
		{
			pTimeOutReply = TIME_MAX;
			pTimeoutSequence = TIME_MAX;
			pPoolRequest = aPoolRequest;
			// The timer starts before the thread does, so the measured duration includes thread
			// startup.
			pPoolRequest.getSadfsqPoolReply().timerStartExecDuration();
			pPoolEntry = aPoolRequest.getEntry();
			// These values replace the TIME_MAX defaults assigned just above: 600000 for the
			// sequence and 300000 for the reply.
			pTimeoutSequence = 600000L;
			pTimeOutReply = 300000L;
			traceEndConstructor();
			// Called last so that run, on the new thread, finds pPoolRequest and pPoolEntry
			// already set.
			startPoolThread();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTableAttribute(43)]
		private static string buildExcecutorId(CPoolObjectBase aFather, int aNumLauching)
		{
			return new java.lang.StringBuilder().append(aFather.getId()).append('_').append(aNumLauching).toString();
		}

		public const long TIME_MAX = 120000L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTableAttribute(new byte[] { 159, 74, 98, 144, 109, 109, 112, 237, 70, 109, 254, 70, 227, 60, 130, 127, 2, 143 })]
		internal override void startPoolThread()
		{
			// Traces only at level 9; the buffer is borrowed from the tracer and pushed back after
			// use.
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName(LIB_METHOD_STARTEXEC);
				pTracer.trace(this, 9, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
			try
			{
				// Priority 4 is set before start. A thread that cannot be started is reported as
				// ERR_START_THREAD with a message naming this id.
				pThread.setPriority(4);
				pThread.start();
			}
			catch (IllegalThreadStateException)
			{
				string message = getPoolResources().getMessage("error.pool.sequence.cant.start", new object[] { getId() });
				throw new CCommException(CCommException.ERR_START_THREAD, message);
			}
		}

		[LineNumberTableAttribute(181)]
		internal virtual CPoolRequest getPoolRequest()
		{
			return pPoolRequest;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTableAttribute(new byte[] { 159, 103, 66, 144, 109, 109, 110, 112, 205, 147 })]
		internal virtual int execOneRequestl()
		{
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName(LIB_METHOD_EXECONEREQUEST);
				getPoolRequest().addDescrInTB(traceBuffer);
				pTracer.trace(this, 9, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
			// The entry processes the request; only the status is kept, and run holds the value
			// from the latest call.
			CSadfsqReply reply = pPoolEntry.askSadfsq(getPoolRequest());
			return reply.getStatus();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTableAttribute(new byte[] { 159, 111, 66, 136, 127, 1 })]
		internal virtual CCommException buildUncachedError(System.Exception e, string aSpgmId)
		{
			// The message combines the given id with a short text of the exception and is returned
			// with the REPLY_KO code, not thrown.
			string errorText = CException.eMiniInString(e);
			string message = getPoolResources().getMessage("error.pool.exec.uncached", new object[] { aSpgmId, errorText });
			return new CCommException(CCommException.REPLY_KO, message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTableAttribute(new byte[] { 159, 117, 66, 105 })]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			return aSB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTableAttribute(new byte[] { 159, 115, 162, 105 })]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			return aTB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTableAttribute(new byte[] { 159, 109, 162, 135, 141, 104, 136, 105 })]
		internal override void dispose()
		{
			// The thread is killed before the fields are cleared because run reads pPoolRequest
			// and pPoolEntry.
			base.traceStartDispose();
			killPoolThread(DEFAULT_JOIN_DURATION);
			pPoolEntry = null;
			pPoolRequest = null;
			base.endOfDispose();
		}

		[LineNumberTableAttribute(177)]
		internal virtual CPoolEntry getEntry()
		{
			return pPoolEntry;
		}

		[HideFromJava]
		static CPoolThreadExecutor()
		{
			CPoolThread.ho();
		}

		protected internal long pTimeOutReply;

		protected internal long pTimeoutSequence;

		internal CPoolRequest pPoolRequest;

		internal CPoolEntry pPoolEntry;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTableAttribute(new byte[] { 159, 94, 66, 195, 99, 199, 201, 168, 255, 6, 75, 227, 57, 131, 228, 69, 227, 61, 131, 186, 132, 147, 242, 73, 142, 138, 133, 201, 147, 110, 110, 111, 116, 112, 113, 206, 145, 140, 103 })]
		public override void run()
		{
			CCommException error = null;
			// Stays -1 when no request completes, and that -1 is what the reply receives if it has
			// no server status yet.
			int serverStatus = -1;
			base.run();
			try
			{
				while (canContinue())
				{
					serverStatus = execOneRequestl();
					stopRunning();
				}
			}
			catch (CCommException e)
			{
				error = e;
			}
			catch (System.Exception e)
			{
				// Non-CCommException failures are mapped, then wrapped with the request's order id
				// as their identifier.
				System.Exception mapped = ByteCodeHelper.MapException<System.Exception>(e, ByteCodeHelper.MapFlags.None);
				error = buildUncachedError(mapped, java.lang.String.valueOf(pPoolRequest.getOrderId()));
			}
			if (error != null)
			{
				pTracer.trace(this, LIB_METHOD_RUN, error);
				// Marks the reply not OK, but the server status below is still filled in.
				pPoolRequest.getSadfsqPoolReply().setStatusNOTOK(error);
			}
			CSadfsqPoolReply poolReply = pPoolRequest.getSadfsqPoolReply();
			bool hasServerStatus = poolReply.hasServerStatus();
			// An existing server status on the reply is never overwritten.
			if (!hasServerStatus)
			{
				poolReply.setServerStatus(serverStatus);
			}
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName(LIB_METHOD_RUN);
				traceBuffer.appendDescr("serverStatus", serverStatus);
				traceBuffer.appendDescr("abnormalServerStatus", CSadfsqPoolReply.isServerStatusAbnormal(serverStatus));
				traceBuffer.appendDescr("mainReplyHasServerStatus", hasServerStatus);
				pTracer.trace(this, 9, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
			// The entry is freed before the waiting caller is released, so it is available again
			// once that caller resumes.
			pPoolRequest.getEntry().setFree();
			pPoolRequest.breakWaitingReply();
			traceEndRunning();
		}
	}
}
