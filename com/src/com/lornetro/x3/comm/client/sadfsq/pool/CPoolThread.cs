/*
 * Wraps a daemon java.lang.Thread whose Runnable is this object, named from the concrete class,
 * the pool id and a nanoTime stamp. The base run only records the start time and traces.
 * Subclasses supply startPoolThread and their own work, and can poll canContinue, sleep by a
 * configurable tempo and emit throttled running traces. Shutdown goes through killPoolThread,
 * which clears the volatile continue flag and then joins the thread for a bounded time. String and
 * trace-buffer descriptions extend the base description with the continue flag and the thread's
 * liveness.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using java.lang;
namespace com.lornetro.x3.comm.client.sadfsq.pool
{
	public abstract class CPoolThread : CPoolObjectBase, IDescriber, ITraceDescriber, Runnable
	{
		// Static-initialiser trigger called by the generated code of other classes.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void ho()
		{
		}

		/// <summary>
		/// Appends the base description first, then the continue flag and liveness, and returns the
		/// same buffer so calls can chain.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 95, 98, 105, 115, 115 })]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr("continue", canContinue());
			aTB.appendDescr("isAlive", isAlive());
			return aTB;
		}

		[HideFromJava(HideFromJavaFlags.Code | HideFromJavaFlags.StubCode | HideFromJavaFlags.Dynamic)]
		public const string ATTR_ID = "id";

		[LineNumberTable(new byte[] { 159, 110, 130, 235, 18, 239, 69, 233, 69, 234, 69, 233, 96, 141, 109, 116 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CPoolThread(CPoolObjectBase aFather, string aId)
			: base(aFather, aId)
		{
			// The flag is set before the thread object exists, so the thread sees true once
			// started; the barrier orders this write before the remaining setup.
			pContinue = true;
			System.Threading.Thread.MemoryBarrier();
			pLastTraceRunnibng = 0L;
			pSleepDuration = DEFAULT_SLEEP_DURATION;
			pStartRunning = 0L;
			// The thread is only created here, not started; as a daemon it does not keep the
			// process alive on its own.
			pThread = new Thread(this);
			pThread.setDaemon(true);
			pThread.setName(buildThreadName());
		}

		[LineNumberTable(new byte[] { 159, 107, 162, 103, 109, 106, 110, 106, 110, 106, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string buildThreadName()
		{
			// For a subclass named CPoolThreadReader with id P1, this gives
			// X3_PoolSadfq_Reader_P1_ followed by the nanoTime value.
			StringBuilder threadName = new StringBuilder();
			threadName.append("X3_PoolSadfq");
			threadName.append('_');
			threadName.append(getThreadWhat());
			threadName.append('_');
			threadName.append(getId());
			threadName.append('_');
			threadName.append(java.lang.System.nanoTime());
			return threadName.toString();
		}

		[LineNumberTable(new byte[] { 159, 103, 162, 109, 127, 2, 114 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getThreadWhat()
		{
			string what = java.lang.Object.instancehelper_getClass(this).getSimpleName();
			// Substring drops as many leading characters as the prefix has, so CPoolThreadReader
			// becomes Reader, while a name equal to CPoolThread is kept whole because it is not
			// longer.
			if (java.lang.String.instancehelper_indexOf(what, "CPoolThread") > -1 && what.Length > "CPoolThread".Length)
			{
				what = what.Substring("CPoolThread".Length);
			}
			return what;
		}

		[LineNumberTable(202)]
		internal virtual bool canContinue()
		{
			return pContinue;
		}

		[LineNumberTable(264)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isAlive()
		{
			return pThread.isAlive();
		}

		[LineNumberTable(234)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual long getRunningDuration()
		{
			// Zero until run has stored the start time; afterwards elapsed milliseconds, e.g.
			// start 1000 and now 4500 gives 3500.
			return (pStartRunning != 0L) ? (java.lang.System.currentTimeMillis() - pStartRunning) : 0L;
		}

		[LineNumberTable(new byte[] { 159, 46, 66, 175, 152, 109, 109, 105, 112, 175 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void stopRunning()
		{
			// Only clears the flag: the thread is neither interrupted nor waited for here. The
			// tracer is null-checked in this method.
			pContinue = false;
			System.Threading.Thread.MemoryBarrier();
			if (pTracer != null && pTracer.traceLevelFilter(9))
			{
				CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("stopRunning");
				addDescrInTB(ctraceBuffer);
				pTracer.trace(this, 9, ctraceBuffer);
				pTracer.pushTraceBuffer(ctraceBuffer);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 74, 162, 144, 109, 109, 109, 110, 112, 237,
			69, 255, 0, 70, 227, 59, 162, 179
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void joinThread(long aTimeOut)
		{
			// pTracer is dereferenced directly here, so it must be set before this is called.
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("joinThread");
				ctraceBuffer.append(" wait the death of the tread.");
				ctraceBuffer.appendDescr("timeout", aTimeOut);
				pTracer.trace(this, 9, ctraceBuffer);
				pTracer.pushTraceBuffer(ctraceBuffer);
			}
			try
			{
				// Waits at most aTimeOut milliseconds, and zero waits without limit per
				// Thread.join. An interrupt is traced and swallowed, so the caller cannot tell
				// whether the thread ended.
				pThread.join(aTimeOut);
			}
			catch (InterruptedException ex)
			{
				pTracer.trace(this, "joinThread", ex);
			}
		}

		[LineNumberTable(new byte[] { 159, 35, 130, 144, 109, 109, 105, 112, 175 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void traceBeginRunning()
		{
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("run");
				addDescrInTB(ctraceBuffer);
				pTracer.trace(this, 9, ctraceBuffer);
				pTracer.pushTraceBuffer(ctraceBuffer);
			}
		}

		[LineNumberTable(new byte[] { 159, 51, 66, 190, 3, 162 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void sleepTempo(long aTempo)
		{
			try
			{
				// Any exception, including an interrupt, is ignored, so a calling loop simply
				// carries on.
				Thread.sleep(aTempo);
			}
			catch (Exception)
			{
			}
		}

		[LineNumberTable(224)]
		public override int getLengthOfDescr()
		{
			// Initial capacity of the StringBuilder that toStringDescr fills.
			return 128;
		}

		[LineNumberTable(new byte[] { 159, 99, 130, 105, 114, 114 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			CStringFacilities.addInStringDescr(aSB, "continue", canContinue());
			CStringFacilities.addInStringDescr(aSB, "isAlive", isAlive());
			return aSB;
		}

		[LineNumberTable(new byte[] { 159, 28, 98, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void traceEndRunning(string aComplement)
		{
			traceRunning(" EndRunning", aComplement);
		}

		[LineNumberTable(new byte[]
		{
			159, 19, 98, 145, 109, 109, 105, 124, 132, 137,
			112, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceRunning(string aLibWhen, string aComplement)
		{
			// Gated on debug tracing as a whole, while the other trace methods check level 9; the
			// duration text comes from getRunningDuration.
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("run");
				ctraceBuffer.append(aLibWhen);
				ctraceBuffer.appendDescr("runnigDuration", new string[]
				{
					getRunningDurationJJHHMMSSmmm()
				});
				if (aComplement != null)
				{
					ctraceBuffer.append(aComplement);
				}
				pTracer.trace(this, 9, ctraceBuffer);
				pTracer.pushTraceBuffer(ctraceBuffer);
			}
		}

		[LineNumberTable(new byte[] { 159, 23, 98, 159, 8, 140, 143 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void traceRunning(long aDelay, string aComplement)
		{
			// Throttled: traces only when the thread module is enabled, aDelay is positive and
			// more than aDelay ms have passed. With aDelay 20000 and the last trace at 10000, a
			// call at 25000 is skipped and one at 30001 traces and resets the stamp; the stamp
			// starts at 0, so the first call traces.
			if (pTracer.traceModuleFilter("thread") && aDelay > 0L && java.lang.System.currentTimeMillis() - pLastTraceRunnibng > aDelay)
			{
				pLastTraceRunnibng = java.lang.System.currentTimeMillis();
				traceRunning(" Running", aComplement);
			}
		}

		[LineNumberTable(244)]
		internal virtual string getRunningDurationJJHHMMSSmmm()
		{
			return CStringFacilities.time2StringJJJHHMMSSmmm(getRunningDuration());
		}

		[LineNumberTable(new byte[] { 159, 112, 98, 112 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CPoolThread(CPoolObjectBase aFather)
			: this(aFather, ((CObject)aFather).getId())
		{
		}

		[LineNumberTable(212)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual CPoolEntries getFatherPoolEntries()
		{
			// The cast assumes the father is a CPoolEntries; any other father type makes it throw.
			return (CPoolEntries)getFatherBase();
		}

		[LineNumberTable(254)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool hasFatherPoolEntries()
		{
			return hasFather();
		}

		[LineNumberTable(new byte[]
		{
			159, 67, 162, 144, 109, 109, 115, 112, 237, 69,
			137, 103, 170
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void killPoolThread(long aTimeOut)
		{
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("killPoolThread");
				ctraceBuffer.appendDescr("isAlive", isAlive());
				pTracer.trace(this, 9, ctraceBuffer);
				pTracer.pushTraceBuffer(ctraceBuffer);
			}
			// Only a live thread is stopped and joined; a thread never started or already ended is
			// left as it is.
			if (isAlive())
			{
				stopRunning();
				joinThread(aTimeOut);
			}
		}

		[LineNumberTable(new byte[] { 159, 60, 162, 140, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void run()
		{
			// Stores the start time that getRunningDuration measures from.
			pStartRunning = java.lang.System.currentTimeMillis();
			traceBeginRunning();
		}

		[LineNumberTable(new byte[] { 159, 57, 162, 104 })]
		internal virtual void setSleepDuration(long aSleepDuration)
		{
			// Read by the parameterless sleepTempo; the constructor sets it to
			// DEFAULT_SLEEP_DURATION, 10 ms.
			pSleepDuration = aSleepDuration;
		}

		[LineNumberTable(new byte[] { 159, 54, 66, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void sleepTempo()
		{
			sleepTempo(pSleepDuration);
		}

		internal abstract void startPoolThread();

		[LineNumberTable(407)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void throwStartException(string aMessKey, string aValue)
		{
			// The message is resolved from the pool resources with aValue as its only argument;
			// this method always throws and never returns normally.
			int id = 53;
			string localValue = getPoolResources().getMessage(aMessKey, new object[] { aValue });
			throw new CCommException(id, localValue);
		}

		[LineNumberTable(420)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toStringDescr()
		{
			// Sizes the builder with getLengthOfDescr and fills it through addDescrInSB, so
			// overrides of either shape the result.
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}

		[LineNumberTable(new byte[] { 159, 31, 162, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void traceEndRunning()
		{
			// Passing null skips the complement text in traceRunning.
			traceEndRunning(null);
		}

		[LineNumberTable(new byte[] { 159, 26, 162, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void traceRunning(long aDelay)
		{
			traceRunning(aDelay, null);
		}

		private const string THREAD_NAME_PREFIXE = "X3_PoolSadfq";
		private const string CLASSENAME_PREFIXE = "CPoolThread";
		internal const string TRACE_MODULE_THREAD = "thread";
		internal const string LABEL_CONTINUE = "continue";
		internal const string LABEL_ID = "Id";
		internal const string LABEL_ISALIVE = "isAlive";
		internal const string LIB_DURATION = "duration";
		internal const string LIB_THREADKILLED = "Thread killed ! InterruptedException";
		internal const string LIB_RUNNING = " Running";
		internal const string LIB_ENDRUNNING = " EndRunning";
		internal const string LIB_ISALIVE = "isAlive";
		internal const string LIB_METHOD_RUN = "run";
		internal const string LIB_METHOD_JOIN = "joinThread";
		internal const string LIB_METHOD_STOPUNNIG = "stopRunning";
		internal const string LIB_METHOD_KILLPOOLTHREAD = "killPoolThread";
		internal const string LIB_RUNNINGDURATION = "runnigDuration";
		internal const string LIB_TIMEOUT = "timeout";
		internal const string LIB_WAITDEATH = " wait the death of the tread.";
		internal long pStartRunning;
		internal long pSleepDuration;
		/// <summary>
		/// Volatile so that a clear made by the stopping thread is seen by the running thread.
		/// </summary>
		internal volatile bool pContinue;
		internal Thread pThread;
		/// <summary>
		/// Time in ms of the last throttled running trace; 0 until the first one.
		/// </summary>
		internal long pLastTraceRunnibng;
		internal const long DEFAULT_TRACE_DELAY = 20000L;
		internal const long DEFAULT_SLEEP_DURATION = 10L;
		internal const long DEFAULT_JOIN_DURATION = 5000L;
	}
}
