/*
 * Provides the shared base for pool workers that each own one daemon Java thread running this
 * object as its Runnable. The constructor creates and names the thread. A subclass starts it
 * through startPoolThread, and its run override calls this run first to record the start time. The
 * worker loop polls canContinue. stopRunning or killPoolThread clear that flag from another thread
 * through synchronized accessors. killPoolThread then waits a bounded time for the thread to end.
 * The remaining members write debug traces, including a rate-limited "Running" trace and an
 * "EndRunning" trace that report the elapsed running time.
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
	[Implements(new string[]
	{
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber",
		"java.lang.Runnable"
	})]
	public abstract class CPoolThread : CPoolObjectBase, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber, Runnable
	{
		// Static-initialiser trigger called by the generated code of other classes.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void eg()
		{
		}

		// Appends the continue flag and whether the thread is alive after the base description;
		// the concatenated key is just "isAlive".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 108, 130, 105, 115, 115
		})]
		public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr("continue", this.canContinue());
			aTB.appendDescr(new java.lang.StringBuilder().append("").append("isAlive").toString(), this.isAlive());
			return aTB;
		}
		// The thread is only created here, not started. Daemon mode keeps it from holding the JVM
		// open. The name is built last, after the base constructor has set the id it uses.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 116, 66, 235, 35, 168, 169, 
			170, 233, 85, 173, 109, 114
		})]
		protected internal CPoolThread(CPoolObjectBase aFather, string aId) : base(aFather, aId)
		{
			this.pContinue = true;
			this.pLastTraceRunnibng = 0L;
			this.pSleepDuration = 10L;
			this.pStartRunning = 0L;
			this.pThread = new java.lang.Thread(this);
			this.pThread.setDaemon(true);
			this.pThread.setName(this.buildThreadName());
			GC.KeepAlive(this);
		}
		// For a class named CPoolSequence with id "A", the name is
		// "X3_PoolLornetro_CPoolSequence_A_" followed by System.nanoTime(); that suffix makes
		// instances created at different moments get different names.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 105, 162, 103, 109, 106, 110, 
			106, 110, 106, 109
		})]
		protected internal virtual string buildThreadName()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			stringBuilder.append("X3_PoolLornetro");
			stringBuilder.append('_');
			stringBuilder.append(this.getThreadWhat());
			stringBuilder.append('_');
			stringBuilder.append(this.getId());
			stringBuilder.append('_');
			stringBuilder.append(java.lang.System.nanoTime());
			return stringBuilder.toString();
		}
		// Synchronized together with setContinue, so a stop requested from another thread is seen
		// by the worker loop on its next check.
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(168)]
		protected internal virtual bool canContinue()
		{
			return this.pContinue;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(231)]
		internal virtual bool isAlive()
		{
			return this.pThread.isAlive();
		}
		// A class name containing "CPoolThread" and longer than it loses its first 11 characters,
		// e.g. "CPoolThreadXyz" gives "Xyz"; "CPoolSequence" does not contain it and is kept
		// whole.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 90, 130, 109, 112, 114, 146
		})]
		private string getThreadWhat()
		{
			string what = java.lang.Object.instancehelper_getClass(this).getSimpleName();
			if (what.IndexOf("CPoolThread", StringComparison.Ordinal) > -1 && what.Length > "CPoolThread".Length)
			{
				what = what.Substring("CPoolThread".Length);
			}
			return what;
		}
		// Zero means run has not yet recorded a start; otherwise it returns milliseconds elapsed
		// since run began.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(193)]
		internal virtual long getRunningDuration()
		{
			long result;
			if (this.pStartRunning == 0L)
			{
				result = 0L;
			}
			else
			{
				result = java.lang.System.currentTimeMillis() - this.pStartRunning;
			}
			return result;
		}
		// Only clears the flag; the loop ends at its next check, after any current call and sleep,
		// so callers that must wait use joinThread.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 57, 130, 136, 110, 109, 109, 
			105, 112, 143
		})]
		protected internal virtual void stopRunning()
		{
			this.setContinue(false);
			if (this.pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("stopRunning");
				this.addDescrInTB(cTraceBuffer);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}
		// Java join with a positive timeout returns once that time has passed, even if the thread
		// still runs, and a timeout of 0 waits without limit. An interruption while waiting is
		// traced, not rethrown, so the caller cannot tell it from a normal return.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 82, 98, 112, 109, 109, 109, 
			110, 112, 205, 255, 0, 69, 227, 
			60, 130, 179
		})]
		internal virtual void joinThread(long aTimeOut)
		{
			if (this.pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("joinThread");
				cTraceBuffer.append(" wait the death of the tread.");
				cTraceBuffer.appendDescr(new java.lang.StringBuilder().append("").append("timeout").toString(), aTimeOut);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			try
			{
				this.pThread.join(aTimeOut);
				return;
			}
			catch (InterruptedException ex)
			{
				this.pTracer.trace(this, "joinThread", ex);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 47, 130, 110, 109, 109, 105, 
			112, 143
		})]
		internal virtual void traceBeginRunning()
		{
			if (this.pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("run");
				this.addDescrInTB(cTraceBuffer);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}
		// Any exception that maps to a java.lang.Exception, including an interruption, is
		// swallowed, so the sleep simply ends early. Only when the mapping yields null is the
		// original exception rethrown.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 62, 162, 158, 35, 130
		})]
		internal virtual void sleepTempo(long aTempo)
		{
			try
			{
				java.lang.Thread.sleep(aTempo);
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 68, 129, 67, 104
		})]
		protected internal virtual void setContinue(bool aContinue)
		{
			this.pContinue = aContinue;
		}
		// Used by toStringDescr as the starting capacity of its builder; longer descriptions still
		// fit because the builder grows.
		[LineNumberTable(186)]
		public override int getLengthOfDescr()
		{
			return 128;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 112, 98, 105, 114, 114
		})]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "continue", this.canContinue());
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "isAlive", this.isAlive());
			return aSB;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(374)]
		public override string toStringDescr()
		{
			StringBuilder sb = new StringBuilder(this.getLengthOfDescr());
			return this.addDescrInSB(sb).toString();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 43, 66, 106
		})]
		protected internal virtual void traceEndRunning()
		{
			this.traceEndRunning(null);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 39, 130, 107
		})]
		protected internal virtual void traceRunning(long aDelay)
		{
			this.traceRunning(aDelay, null);
		}
		// Writes the " EndRunning" trace without the rate limit, so the end of a run is traced
		// whenever debug tracing is on.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 41, 98, 111
		})]
		protected internal virtual void traceEndRunning(string aComplement)
		{
			this.traceRunning(" EndRunning", aComplement);
		}
		// The buffer is taken from the tracer's pool and pushed back after the trace. The duration
		// is formatted by time2StringJJJHHMMSSmmm. A null complement is simply left out.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 33, 162, 113, 109, 109, 105, 
			124, 100, 137, 112, 143
		})]
		private void traceRunning(string aLibWhen, string aComplement)
		{
			if (this.pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("run");
				cTraceBuffer.append(aLibWhen);
				cTraceBuffer.appendDescr("runnigDuration", new string[]
				{
					this.getRunningDurationJJHHMMSSmmm()
				});
				if (aComplement != null)
				{
					cTraceBuffer.append(aComplement);
				}
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}
		// Traces only when the "thread" module filter is on, aDelay is positive and more than
		// aDelay ms have passed since the last trace. With aDelay 20000 and a trace at t=0, a call
		// at t=15000 is skipped and one at t=20001 traces and resets the timestamp. The first call
		// traces at once because the timestamp starts at 0.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 36, 66, 120, 112, 140, 143
		})]
		protected internal virtual void traceRunning(long aDelay, string aComplement)
		{
			if (this.pTracer.traceModuleFilter("thread") && aDelay > 0L && java.lang.System.currentTimeMillis() - this.pLastTraceRunnibng > aDelay)
			{
				this.pLastTraceRunnibng = java.lang.System.currentTimeMillis();
				this.traceRunning(" Running", aComplement);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(200)]
		internal virtual string getRunningDurationJJHHMMSSmmm()
		{
			return com.lornetro.util.CStringFacilities.time2StringJJJHHMMSSmmm(this.getRunningDuration());
		}
		// Reuses the father's id as this thread's id; the father must not be null because its
		// getId is called.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 119, 130, 110
		})]
		protected internal CPoolThread(CPoolObjectBase aFather) : this(aFather, ((com.lornetro.util.CObject)aFather).getId())
		{
			GC.KeepAlive(this);
		}
		// The cast throws InvalidCastException when the father is some other CPoolObjectBase, so
		// callers may check the father's type first.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(176)]
		protected internal virtual com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries getFatherPoolEntries()
		{
			return (com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries)this.getFatherBase();
		}
		// Checks only that a father exists, not that it is a CPoolEntries.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(222)]
		internal virtual bool hasFatherPoolEntries()
		{
			return this.hasFather();
		}
		// A thread that was never started or has already ended is not alive, so nothing is stopped
		// or joined; otherwise the flag is cleared first, and the join then waits at most aTimeOut
		// ms.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 77, 162, 110, 109, 109, 115, 
			112, 237, 69, 105, 103, 170
		})]
		internal virtual void killPoolThread(long aTimeOut)
		{
			if (this.pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("killPoolThread");
				cTraceBuffer.appendDescr(new java.lang.StringBuilder().append("").append("isAlive").toString(), this.isAlive());
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			if (this.isAlive())
			{
				this.stopRunning();
				this.joinThread(aTimeOut);
			}
		}
		// Subclass run overrides call this first; pStartRunning set here is what
		// getRunningDuration and the running traces measure from.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 71, 162, 140, 105
		})]
		public virtual void run()
		{
			this.pStartRunning = java.lang.System.currentTimeMillis();
			this.traceBeginRunning();
		}
		[LineNumberTable(new byte[]
		{
			159, 66, 98, 104
		})]
		internal virtual void setSleepDuration(long aSleepDuration)
		{
			this.pSleepDuration = aSleepDuration;
		}
		// Sleeps for pSleepDuration, which is 10 ms unless setSleepDuration changed it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 64, 98, 111
		})]
		internal virtual void sleepTempo()
		{
			this.sleepTempo(this.pSleepDuration);
		}
		[Throws(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[Modifiers(Modifiers.Abstract)]
		internal abstract void startPoolThread();
		// Always throws: a CCommException with error code 53 and the localized message for
		// aMessKey filled with aValue.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[LineNumberTable(361)]
		internal virtual void throwStartException(string aMessKey, string aValue)
		{
			int error = 53;
			string message = getPoolResources().getMessage(aMessKey, new object[]
			{
				aValue
			});
			throw new CCommException(error, message);
		}
		internal const long DEFAULT_SLEEP_DURATION = 10L;
		internal const long DEFAULT_JOIN_DURATION = 5000L;
		internal const string LABEL_CONTINUE = "continue";
		internal const string LABEL_ID = "Id";
		internal const string LABEL_ISALIVE = "isAlive";
		internal const long DEFAULT_TRACE_DELAY = 20000L;
		internal const string LIB_DURATION = "duration";
		internal const string TRACE_MODULE_THREAD = "thread";
		private const string THREAD_NAME_PREFIXE = "X3_PoolLornetro";
		internal const string LIB_ENDRUNNING = " EndRunning";
		internal const string LIB_RUNNING = " Running";
		internal const string LIB_RUNNINGDURATION = "runnigDuration";
		internal const string LIB_TIMEOUT = "timeout";
		internal const string LIB_WAITDEATH = " wait the death of the tread.";
		internal const string LIB_THREADKILLED = "Thread killed ! InterruptedException";
		internal const string LIB_ISALIVE = "isAlive";
		internal const string LIB_MODULENAME = "CPoolThread";
		internal const string LIB_METHOD_JOIN = "joinThread";
		internal const string LIB_METHOD_KILLPOOLTHREAD = "killPoolThread";
		internal const string LIB_METHOD_RUN = "run";
		internal const string LIB_METHOD_STOPUNNIG = "stopRunning";
		private const string CLASSENAME_PREFIXE = "CPoolThread";
		// Created in the constructor and never replaced, so a stopped thread cannot be started
		// again with this object.
		protected internal java.lang.Thread pThread;
		// Read and written only through the synchronized canContinue and setContinue, which are
		// shared by the worker thread and the thread that stops it.
		private bool pContinue;
		internal long pSleepDuration;
		// 0 until run executes; getRunningDuration treats 0 as "not started".
		internal long pStartRunning;
		// Time of the last rate-limited " Running" trace, in milliseconds since the epoch; starts
		// at 0.
		internal long pLastTraceRunnibng;
	}
}
