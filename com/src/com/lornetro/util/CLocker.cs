/*
 * Coordinates a wait between threads through this object's monitor and the volatile flag
 * pMustWait. A caller arms the flag with prepareWaiting and blocks in startWaiting until notified
 * or timed out. Another thread releases it with breakWaitingReply, which clears the flag and
 * notifies. stopWaiting clears the flag only while the tracked thread is not parked, and
 * killThreadAfterWait calls it before joining that thread. Each step is traced at level 9 when a
 * tracer is set and debug tracing is on.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.util
{
	[Implements(new string[]
	{
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber"
	})]
	public class CLocker : java.lang.Object, IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		[LineNumberTable(new byte[]
		{
			159,
			126,
			66,
			105,
			104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CLocker(com.lornetro.tracecli.ITracer aTracer, java.lang.Thread aThread)
		{
			// aThread may be null. hasThread then reports false, and the thread-state checks are
			// skipped.
			this.pThread = aThread;
			this.pTracer = aTracer;
		}

		[LineNumberTable(new byte[]
		{
			159,
			79,
			98,
			104,
			153,
			109,
			109,
			117,
			116,
			112,
			173,
			100,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void stopWaiting()
		{
			// The thread state is sampled once, so the trace and the decision below see the same
			// value.
			int threadWaiting = this.isThreadWaiting() ? 1 : 0;
			if (this.pTracer != null && this.pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("stopWaiting");
				ctraceBuffer.appendDescr("MustWait", this.pMustWait);
				ctraceBuffer.appendDescr("ThreadWaiting", threadWaiting != 0, this.getThreadState());
				this.pTracer.trace(this, 9, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
			// If the tracked thread is in WAITING or TIMED_WAITING, the flag is left unchanged and
			// no notify is sent. With no tracked thread, isThreadWaiting is false, so the flag is
			// always cleared.
			if (threadWaiting == 0)
			{
				this.pMustWait = false;
				Thread.MemoryBarrier();
			}
		}

		[LineNumberTable(136)]
		public virtual int getLengthOfDescr()
		{
			// Initial StringBuilder capacity used by toStringDescr. It is only a size hint.
			return 64;
		}

		[LineNumberTable(new byte[]
		{
			159,
			121,
			66,
			114,
			116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "Thread", this.getKindOfThread());
			CStringFacilities.addInStringDescr(aSB, "MustWait", this.pMustWait);
			return aSB;
		}

		// NO_THREAD yields null, so a locker built this way tracks no thread until switchThread is
		// called.
		[LineNumberTable(new byte[]
		{
			159,
			124,
			130,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CLocker(com.lornetro.tracecli.ITracer aTracer) : this(aTracer, CLocker.NO_THREAD)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			118,
			66,
			124,
			117
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			aTB.appendDescr("Thread", new string[]
			{
				this.getKindOfThread()
			});
			aTB.appendDescr("MustWait", this.pMustWait);
			return aTB;
		}

		[LineNumberTable(new byte[]
		{
			159,
			116,
			162,
			104,
			153,
			109,
			109,
			117,
			116,
			112,
			141,
			111,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void breakWaitingReply()
		{
			bool threadWaiting = this.isThreadWaiting();
			if (this.pTracer != null && this.pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("breakWaitingReply");
				ctraceBuffer.appendDescr("Waiting started", this.pMustWait);
				ctraceBuffer.appendDescr("ThreadWaiting", threadWaiting, this.getThreadState());
				this.pTracer.trace(this, 9, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
			// Unlike stopWaiting, this clears the flag whatever the thread state and wakes one
			// thread waiting on this monitor. A thread that has not yet entered startWaiting will
			// then skip the wait, because the flag is false.
			this.pMustWait = false;
			Thread.MemoryBarrier();
			java.lang.Object.instancehelper_notify(this);
		}

		[LineNumberTable(new byte[]
		{
			159,
			104,
			98,
			150,
			109,
			109,
			112,
			237,
			69,
			150,
			103,
			254,
			77,
			230,
			54,
			130,
			150,
			109,
			109,
			124,
			111,
			205
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void killThreadAfterWait()
		{
			if (this.pTracer != null && this.pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("killThreadAfterWait");
				this.pTracer.trace(this, 9, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
			try
			{
				// Only a live tracked thread is handled: stopWaiting clears the flag if that
				// thread is not parked, then join blocks the caller until the thread ends. This
				// method is not synchronized, so no monitor is held during join.
				if (this.hasThread() && this.pThread.isAlive())
				{
					this.stopWaiting();
					this.pThread.join();
				}
			}
			catch (Exception ex)
			{
				// Only InterruptedException is absorbed, which ends the join early. It is traced
				// at level 1 when call tracing is on, and all other exceptions propagate.
				java.lang.InterruptedException mappedEx = ByteCodeHelper.MapException<java.lang.InterruptedException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				if (mappedEx == null)
				{
					throw;
				}
				if (this.pTracer != null && this.pTracer.isTraceCallsOn())
				{
					com.lornetro.tracecli.CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
					ctraceBuffer.appendMethodName("killThreadAfterWait");
					ctraceBuffer.appendDescr("Thread killed ! InterruptedException", new string[]
					{
						java.lang.Throwable.instancehelper_getMessage(mappedEx)
					});
					this.pTracer.trace(this, 1, ctraceBuffer);
					this.pTracer.pushTraceBuffer(ctraceBuffer);
				}
			}
		}

		[LineNumberTable(190)]
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual bool canContinue()
		{
			// Returns the raw flag: true after prepareWaiting, until breakWaitingReply or
			// stopWaiting clears it.
			return this.pMustWait;
		}

		[LineNumberTable(new byte[]
		{
			159,
			93,
			162,
			150,
			109,
			109,
			110,
			112,
			141,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void prepareWaiting()
		{
			if (this.pTracer != null && this.pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("prepareWaiting");
				ctraceBuffer.appendDescr("MustWait", true);
				this.pTracer.trace(this, 9, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
			// Must precede startWaiting. Otherwise startWaiting returns at once, because the flag
			// is false.
			this.pMustWait = true;
			Thread.MemoryBarrier();
		}

		[Throws(new string[]
		{
			"java.lang.InterruptedException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			88,
			130,
			150,
			109,
			109,
			117,
			112,
			141,
			139,
			138
		})]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void startWaiting(long aTimeOutReply)
		{
			if (this.pTracer != null && this.pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("startWaiting");
				ctraceBuffer.appendDescr("MustWait", this.pMustWait);
				this.pTracer.trace(this, 9, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
			// Waits once on this monitor for at most aTimeOutReply milliseconds, where 0 means no
			// limit under Object.wait rules. It returns after notify or timeout without consulting
			// the flag again, and an interrupt surfaces as InterruptedException.
			if (this.pMustWait)
			{
				java.lang.Object.instancehelper_wait(this, aTimeOutReply);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			74,
			98,
			104
		})]
		public virtual void switchThread(java.lang.Thread aThread)
		{
			// Not synchronized. Replaces the thread that stopWaiting, killThreadAfterWait and the
			// descriptions inspect.
			this.pThread = aThread;
		}

		[LineNumberTable(283)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			return this.addDescrInSB(new java.lang.StringBuilder(this.getLengthOfDescr())).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(126)]
		internal virtual string getKindOfThread()
		{
			// Returns the class name of the tracked thread, formatted by CStringFacilities, or
			// noThread when there is none.
			return this.hasThread() ? CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(this.pThread)) : "noThread";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(237)]
		private bool isThreadWaiting()
		{
			// Timed and untimed waits both count as waiting. BLOCKED, RUNNABLE and the other
			// states do not.
			return this.hasThread() && (this.pThread.getState() == java.lang.Thread.State.TIMED_WAITING || this.pThread.getState() == java.lang.Thread.State.WAITING);
		}

		[LineNumberTable(244)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getThreadState()
		{
			return this.hasThread() ? this.pThread.getState().name() : "NO_THREAD";
		}

		[LineNumberTable(144)]
		protected internal virtual bool hasThread()
		{
			return this.pThread != null;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static java.lang.Thread NO_THREAD
		{
			[HideFromJava]
			get
			{
				// sNoThread is null, so NO_THREAD stands for the absence of a thread.
				return CLocker.sNoThread;
			}
		}

		private const string LABEL_MUSTWAIT = "MustWait";

		private const string LABEL_NO_THREAD = "NO_THREAD";

		private const string LABEL_THREADWAITING = "ThreadWaiting";

		private const string LABEL_NOTHREAD = "noThread";

		private const string LABEL_THREAD = "Thread";

		private const string LIB_METHOD_BREAKWAITING = "breakWaitingReply";

		private const string LIB_METHOD_KILLAFTERWAIT = "killThreadAfterWait";

		private const string LIB_METHOD_PREPAREWAITING = "prepareWaiting";

		private const string LIB_METHOD_STARTWAITING = "startWaiting";

		private const string LIB_METHOD_STOPWAITING = "stopWaiting";

		private const string LIB_THREADKILLED = "Thread killed ! InterruptedException";

		private const string LIB_WAITING_STARTED = "Waiting started";

		internal static java.lang.Thread sNoThread = null;

		// Written under this object's monitor by prepareWaiting, stopWaiting and
		// breakWaitingReply. Being volatile, it is also visible to unsynchronized readers such as
		// addDescrInSB.
		private volatile bool pMustWait;

		private java.lang.Thread pThread;

		protected internal com.lornetro.tracecli.ITracer pTracer;
	}
}
