/*
 * Runs a background loop that repeatedly takes one acknowledgement call from a shared list, hands
 * it to execOneAckCall, then sleeps for the inherited pause. startPoolSequence must be called to
 * attach the list and start the thread. run then loops until the inherited continue flag is
 * cleared by stopRunning or killPoolThread. dispose stops the loop, waits up to 5000 ms for the
 * thread, and detaches the list. Any exception ends the loop; it is traced before the end-of-run
 * trace.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using java.lang;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
namespace com.lornetro.x3.comm.client.lornetro.pool
{
	[Implements(new string[] {"com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber"})]
	internal abstract class CPoolSequence : CPoolThread, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		// Returns -1 when no list is attached (before startPoolSequence or after dispose),
		// otherwise the list size, so hasAckCall is false for both a missing and an empty list.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(92)]
		internal virtual int getNbAckCall()
		{
			int result;
			if (this.pAckCalls == null)
			{
				result = -1;
			}
			else
			{
				result = this.pAckCalls.size();
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(82)]
		internal virtual bool hasAckCall()
		{
			bool result;
			if (this.getNbAckCall() > 0)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
		// Returns null instead of touching the list when hasAckCall is false, so run can pass the
		// result straight to execOneAckCall on every pass.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(97)]
		internal virtual CPoolAckCall popAckCall()
		{
			CPoolAckCall result;
			if (!this.hasAckCall())
			{
				result = null;
			}
			else
			{
				result = this.pAckCalls.pop();
			}
			return result;
		}
		// In this class it only writes a level-9 trace with the method name and, when the call is
		// not null, its description; with an empty list it receives null on every loop pass.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 94, 66, 144, 109, 109, 105, 
			112, 175
		})]
		internal virtual void execOneAckCall(CPoolAckCall aAckCall)
		{
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_EXECONEACKCALL);
				if (aAckCall != null)
				{
					aAckCall.addDescrInTB(cTraceBuffer);
				}
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}
		// Priority 4 is one step below the Java normal priority of 5. Java throws
		// IllegalThreadStateException when a thread is started twice; that case becomes a
		// CCommException ERR_START_THREAD whose localized message carries this object's id.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 86, 98, 144, 109, 109, 112, 
			237, 70, 109, 254, 70, 227, 59, 
			130, 117, 39, 135, 143
		})]
		internal override void startPoolThread()
		{
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_STARTEXEC);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			try
			{
				this.pThread.setPriority(4);
				this.pThread.start();
				return;
			}
			catch (IllegalThreadStateException)
			{
				string message = getPoolResources().getMessage("error.pool.sequence.cant.start", new object[]
				{
					this.getId()
				});
				string extraDescription = message;
				throw new CCommException(CCommException.ERR_START_THREAD, extraDescription);
			}
		}
		// The 120000 ms defaults are overwritten at once by the two timeout arguments; the list
		// stays null until startPoolSequence attaches one.
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 125, 66, 235, 37, 232, 75, 
			237, 69, 237, 77, 137, 105
		})]
		internal CPoolSequence(CPoolObjectBase aFather, string aId, CPoolEntry aPoolEntry, long aTimeoutSequence, long aTimeout) : base(aFather, aId)
		{
			this.pAckCalls = null;
			this.pTimeoutSequence = 120000L;
			this.pTimeOutReply = 120000L;
			this.pTimeoutSequence = aTimeoutSequence;
			this.pTimeOutReply = aTimeout;
			GC.KeepAlive(this);
		}
		[LineNumberTable(new byte[]
		{
			159, 115, 98, 105, 114, 114, 115, 
			39, 134
		})]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "continue", this.canContinue());
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "isAlive", this.isAlive());
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "hasAckCall", java.lang.String.valueOf(this.hasAckCall()), (long)this.getNbAckCall());
			return aSB;
		}
		[LineNumberTable(new byte[]
		{
			159, 111, 130, 105, 115, 115, 126
		})]
		public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr("continue", this.canContinue());
			aTB.appendDescr("isAlive", this.isAlive());
			aTB.appendDescr("hasAckCall", java.lang.String.valueOf(this.hasAckCall()), this.getNbAckCall());
			return aTB;
		}
		// killPoolThread(5000) clears the continue flag and waits at most 5000 ms for run to leave
		// its loop; dropping the list afterwards makes getNbAckCall return -1.
		[LineNumberTable(new byte[]
		{
			159, 108, 162, 141, 104
		})]
		protected internal override void dispose()
		{
			base.killPoolThread(5000L);
			this.pAckCalls = null;
		}
		[LineNumberTable(new byte[]
		{
			159, 104, 98, 99, 199, 169, 141, 
			255, 6, 73, 227, 58, 130, 195, 
			227, 61, 131, 191, 17, 132, 211, 
			103
		})]
		public override void run()
		{
			// base.run records the start time first, so duration traces count from here. Each pass
			// checks the flag, pops at most one call and sleeps pSleepDuration (10 ms by default),
			// so an idle sequence polls about every 10 ms. A CCommException is kept as is. Any
			// other exception is wrapped as SEQ_ERROR, for example with the message
			// "NullPointerException thrown during the sequence.".
			CCommException ex = null;
			base.run();
			try
			{
				for (;;)
				{
					if (!this.canContinue())
					{
						break;
					}
					this.execOneAckCall(this.popAckCall());
					base.sleepTempo();
				}
			}
			catch (CCommException ex2)
			{
				ex = ex2;
			}
			catch (System.Exception ex6)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex6, ByteCodeHelper.MapFlags.None);
				ex = new CCommException(CCommException.SEQ_ERROR, e, java.lang.Object.instancehelper_getClass(e).getSimpleName() + " thrown during the sequence.");
			}
			if (ex != null)
			{
				this.pTracer.trace(this, "run", ex);
			}
			this.traceEndRunning();
		}
		// The list is attached before the thread starts, so run already finds it on its first
		// passes.
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 90, 162, 104, 105
		})]
		internal virtual void startPoolSequence(CPoolAckCalls aAckCalls)
		{
			this.pAckCalls = aAckCalls;
			this.startPoolThread();
		}
		private CPoolAckCalls pAckCalls;
		public const long TIME_MAX = 120000L;
		protected internal long pTimeoutSequence;
		protected internal long pTimeOutReply;
		internal const string LABEL_HASACKCALL = "hasAckCall";
		internal const string LIB_METHOD_EXECONEACKCALL = "execOneAckCall";
		internal const string LIB_METHOD_STARTEXEC = "startExecutor";
	}
}
