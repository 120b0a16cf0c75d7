/*
 * Runs one server action on its own daemon thread, tied to a session and to that session's
 * connection server. A caller stores the segment with launchAction, and start() then enters run().
 * run() registers the runner as a segment and exception listener, calls the subclass's timed
 * execAction, passes any exception to execOnRunError, and ends with close(). close() unregisters
 * the runner, detaches it from the session and restores the caller's tracer. Steps are paced
 * through a CLocker: nextStepPrepareWait arms it, nextStepWait blocks for up to the step timeout,
 * and nextStepRun, nextStepDontWait and stopRunner act on it from outside. Once stopRunner clears
 * pContinue, every later check inside nextStepWait throws an emergency-exit exception.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.protocol.defs;
using com.lornetro.x3.comm.server.lornetro;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.lornetro.x3.comm.server.lornetro
{
	/// <summary>
	/// Subclasses supply the timed execAction. The base listener callbacks return false for every
	/// segment and exception.
	/// </summary>
	[Implements(new string[]
	{
		"com.lornetro.x3.comm.server.lornetro.IActionRunner",
		"com.lornetro.x3.comm.protocol.ISegmentListner",
		"com.lornetro.x3.comm.protocol.IExceptionListner"
	})]
	public abstract class CRunnerAction : Thread, IActionRunner, IDescriber, ITraceDescriber, ISegmentListner, IListner, IExceptionListner
	{
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public abstract bool execAction(CSegmentAction aSegmentAction, CTraceTimer aTimeTotal);

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[System.Obsolete]
		[Deprecated]
		public abstract bool execAction(CSegmentAction aSegmentAction);
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			79,
			98,
			104,
			104,
			113,
			112,
			139
		})]
		private void initTracer(ITracer aTracer)
		{
			// Keeps the caller's tracer so destroyTracer can put it back. When debug tracing is on
			// and a trace client exists, a "RUNNER" channel replaces pTracer for the life of this
			// runner.
			this.pTracer = aTracer;
			this.pTracerRefSaved = aTracer;
			if (aTracer.isTraceDebugOn() && aTracer.hasTraceCli())
			{
				this.pTracer = aTracer.getTraceCli().newChanel(true, CRunnerAction.TRACER_NAME, 9);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			112,
			66,
			124,
			110
		})]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr("Id", new string[]
			{
				this.pId
			});
			this.pLocker.addDescrInTB(aTB);
			return aTB;
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			30,
			66,
			109,
			111
		})]
		private void unRegisterListners()
		{
			// Reverses registerListners. close() calls it once execAction has finished or failed.
			this.getLornetroConnServer().removeSegmentListner(this);
			this.getLornetroConnServer().removeExceptionListner(this);
		}


		[LineNumberTable(210)]
		internal virtual CSession getLornetroSession()
		{
			return this.pLornetroSession;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			108,
			130,
			123,
			118,
			141
		})]
		private void destroyTracer()
		{
			// Tests the current tracer, which is the channel if one was made. It destroys the
			// "RUNNER" channel and returns pTracer to the reference saved in initTracer.
			if (this.pTracer.isTraceDebugOn() && this.pTracer.hasTraceCli())
			{
				this.pTracer.getTraceCli().destroyChanel(CRunnerAction.TRACER_NAME);
				this.pTracer = this.pTracerRefSaved;
			}
		}
		
		[LineNumberTable(234)]
		private long getStepTimeOut()
		{
			return this.pStepTimeOut;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(241)]
		private long getStepTimeOutMargin()
		{
			// Integer arithmetic, 3% of the step timeout: with the default 5000 ms this gives
			// 5000*3/100 = 150 ms.
			return this.getStepTimeOut() * 3L / 100L;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			74,
			66,
			190,
			3,
			98,
			143
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		internal virtual bool launchAction()
		{
			try
			{
				this.start();
			}
			catch (System.Exception ex)
			{
				// A failure to start the thread that maps to a Java exception is wrapped as
				// CANT_EXEC_ACTION. If the mapping yields null, the original exception is rethrown
				// unchanged.
				Exception e = ByteCodeHelper.MapException<Exception>(ex, 0);
				if (e == null)
				{
					throw;
				}
				throw new CCommException(CCommException.CANT_EXEC_ACTION, e);
			}
			return true;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			28,
			66,
			105,
			142
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		private void verifyIfContinue()
		{
			// Reads the flag through the synchronized getter so a stopRunner call from another
			// thread is seen here.
			if (!this.getContinue())
			{
				throw new CCommException(CCommException.EMERGENCY_EXIT);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(266)]
		internal virtual bool isTimeOut(double aDuration)
		{
			// A wait counts as a timeout once it passes the timeout minus the margin. With the
			// defaults the limit is 5000 - 150 = 4850 ms: 4900 times out, and 4850 does not.
			return aDuration > (double)this.getStepTimeOut() - (double)this.getStepTimeOutMargin();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(203)]
		internal virtual CLornetroConnServer getLornetroConnServer()
		{
			return this.pLornetroSession.getLornetroConnServer();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			52,
			130,
			109,
			111
		})]
		private void registerListners()
		{
			// Registered before execAction is called and removed in close() after it ends, so
			// callbacks reach this runner only while it is running.
			this.getLornetroConnServer().pushSegmentListner(this);
			this.getLornetroConnServer().pushExceptionListner(this);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			96,
			130,
			105,
			171,
			174,
			112,
			174
		})]
		public virtual void execOnRunError(System.Exception e, CTraceTimer aTimeTotal, CSegmentAction aSegmentAction)
		{
			if (!(e is CCommException))
			{
				// Wrapping every other exception type as CANT_EXEC_ACTION makes the cast below
				// valid.
				e = new CCommException(CCommException.CANT_EXEC_ACTION, e);
			}
			this.pTracer.trace(this, e);
			// An emergency exit, which follows stopRunner, leaves the session in place. Every
			// other failure removes the session.
			if (!((CCommException)e).isWhy(CCommException.EMERGENCY_EXIT))
			{
				this.getLornetroSession().removeMeWhitoutError();
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			110,
			98,
			103,
			109,
			105
		})]
		private void close()
		{
			// Unregisters first so no more callbacks arrive, then clears the session's current
			// runner, and restores the tracer last.
			this.unRegisterListners();
			this.getLornetroSession().removeCurrentActionRunner();
			this.destroyTracer();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(227)]
		public virtual int getLengthOfDescr()
		{
			// Only a capacity hint for toStringDescr: 16 plus the id length, for example 26 for a
			// 10-character id, or 16 when the id is null. The StringBuilder grows if the locker
			// adds more.
			return (this.pId != null) ? (16 + String.instancehelper_length(this.pId)) : 16;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			116,
			130,
			114,
			110
		})]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "Id", this.pId);
			this.pLocker.addDescrInSB(aSB);
			return aSB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			35,
			130,
			113,
			109,
			109,
			123,
			120,
			103,
			100,
			137,
			112,
			143
		})]
		internal virtual void traceExecAction(string aMessage, CSegmentAction aSegmentAction)
		{
			if (this.pTracer.isTraceDebugOn())
			{
				// Borrows a buffer from the tracer and hands it back after tracing at level 9.
				CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("execAction");
				// Produces text such as "### EXEC_STEP_START_(CRunnerAckTerm)", followed by the
				// segment's description when one is given.
				ctraceBuffer.append("### ").append(aMessage).append('_').append('(').append(Object.instancehelper_getClass(this).getSimpleName()).append(')');
				if (aSegmentAction != null)
				{
					aSegmentAction.addDescrInTB(ctraceBuffer);
				}
				this.pTracer.trace(this, 9, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(217)]
		internal virtual bool getContinue()
		{
			// Synchronized, like stopRunner, so the flag cleared by stopRunner is visible to the
			// runner thread.
			return this.pContinue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(46)]
		internal static string buildId(int aSrvActionId)
		{
			return CDefAction.actionServerToString(aSrvActionId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			123,
			130,
			233,
			37,
			232,
			75,
			237,
			81,
			104,
			159,
			6,
			104,
			104,
			104,
			147,
			110,
			109,
			104,
			105,
			112,
			173,
			108,
			110
		})]
		internal CRunnerAction(ITracer aTracer, CSession aLornetroSession, string aId)
		{
			this.pContinue = true;
			// Same value as TIMEOUT. Subclasses can change it through setStepTimeOut.
			this.pStepTimeOut = 5000L;
			// A daemon thread does not keep the process alive if the runner is still blocked.
			this.setDaemon(true);
			// The nanoTime suffix tells apart the threads of runners created one after another.
			this.setName("X3_CRunnerAction_" + java.lang.System.nanoTime());
			// Must run before the CLocker is built, because the locker takes pTracer, which may be
			// the new channel.
			this.initTracer(aTracer);
			this.pLornetroSession = aLornetroSession;
			this.pId = aId;
			this.pLocker = new CLocker(this.pTracer, this);
			if (this.pTracer.isTraceDebugOn())
			{
				CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendConstructorName();
				this.addDescrInTB(ctraceBuffer);
				this.pTracer.trace(this, 9, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
			// The total timer starts at construction, so it also counts the time before start() is
			// called.
			this.pTimeTotalValue = new CTraceTimer();
			this.pTimeTotalValue.start();
		}

		[LineNumberTable(new byte[]
		{
			159,
			100,
			162,
			105,
			171,
			174,
			112,
			142
		})]
		[System.Obsolete]
		[Deprecated]
		public virtual void execOnRunError(System.Exception e)
		{
			// Deprecated overload with the same wrap, trace and session-removal rule as the timed
			// form.
			if (!(e is CCommException))
			{
				e = new CCommException(CCommException.CANT_EXEC_ACTION, e);
			}
			this.pTracer.trace(this, e);
			if (!((CCommException)e).isWhy(CCommException.EMERGENCY_EXIT))
			{
				this.getLornetroSession().removeMeWhitoutError();
			}
		}

		[LineNumberTable(249)]
		public virtual ITracer getTracer()
		{
			return this.pTracer;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			71,
			98,
			104
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		internal virtual bool launchAction(CSegmentAction aSegmentAction)
		{
			// Stored before start() so run() passes it to execAction.
			this.pSegmentAction = aSegmentAction;
			return this.launchAction();
		}

		[LineNumberTable(298)]
		public virtual bool listenException(System.Exception e)
		{
			return false;
		}

		[LineNumberTable(310)]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		public virtual bool listenSegment(CSegment aSegment)
		{
			return false;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			63,
			98,
			110
		})]
		internal virtual void nextStepDontWait()
		{
			this.pLocker.stopWaiting();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			61,
			66,
			110
		})]
		internal virtual void nextStepPrepareWait()
		{
			this.pLocker.prepareWaiting();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			60,
			162,
			110
		})]
		internal virtual void nextStepRun()
		{
			this.pLocker.breakWaitingReply();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			58,
			130,
			167,
			109,
			114,
			173,
			135,
			110,
			106,
			143,
			120,
			12,
			167,
			142
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		internal virtual void nextStepWait()
		{
			// Checked before the wait, so a runner that is already stopped never blocks.
			this.verifyIfContinue();
			this.pTracer.startTimer();
			// The tracer's timer measures only this wait, which is bounded by the step timeout.
			this.pLocker.startWaiting(this.getStepTimeOut());
			this.pTracer.stopTimer();
			// Checked again after waking, because stopRunner ends the wait through
			// breakWaitingReply.
			this.verifyIfContinue();
			double duration = (double)this.pTracer.getDuration();
			// Even a wait that ends early counts as a timeout if it ran past the limit. With a
			// 5000 ms timeout, a measured 4900 ms throws TIMEOUT, and the message reports 4900,
			// 5000 and 150.
			if (this.isTimeOut(duration))
			{
				string message = String.format("L'attente de [%d] millisecondes pour l'execution de l'etape suivante est superieures au timeout de [%d] millisecondes. La marge d'incertitude utilisee est de [%d] millisecondes.", new object[]
				{
					Long.valueOf((long)duration),
					Long.valueOf(this.getStepTimeOut()),
					Long.valueOf(this.getStepTimeOutMargin())
				});
				throw new CCommException(CCommException.TIMEOUT, message);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			49,
			130,
			167,
			191,
			7,
			3,
			98,
			148,
			103
		})]
		public override void run()
		{
			this.registerListners();
			try
			{
				// The total timer started in the constructor is passed along so the subclass can
				// measure the whole action.
				this.execAction(this.pSegmentAction, this.pTimeTotalValue);
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, 0);
				// Exceptions are handled here, not rethrown, so the thread ends normally and
				// close() still runs.
				this.execOnRunError(e, this.pTimeTotalValue, this.pSegmentAction);
			}
			this.close();
		}

		[LineNumberTable(new byte[]
		{
			159,
			45,
			66,
			104
		})]
		protected internal virtual void setStepTimeOut(long aStepTimeOut)
		{
			// The margin follows the new value: 10000 ms gives a 300 ms margin and a 9700 ms
			// limit.
			this.pStepTimeOut = aStepTimeOut;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159,
			44,
			162,
			136,
			110
		})]
		internal virtual void stopRunner()
		{
			// Clears the flag before waking the waiter, so the runner's check after waking throws
			// EMERGENCY_EXIT instead of going on to the next step.
			this.pContinue = false;
			this.pLocker.breakWaitingReply();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			41,
			162,
			114,
			40
		})]
		public virtual string toStringDescr()
		{
			// Presized with getLengthOfDescr and filled by addDescrInSB.
			return this.addDescrInSB(new StringBuilder(this.getLengthOfDescr())).toString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			39,
			162,
			111
		})]
		internal virtual void traceExecAction(CSegmentAction aSegmentAction)
		{
			this.traceExecAction("EXEC_STEP_START", aSegmentAction);
		}
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			37,
			130,
			107
		})]
		internal virtual void traceExecAction(string aMessage)
		{
			this.traceExecAction(aMessage, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(468)]
		public virtual string whichListnerAmI()
		{
			// The simple class name serves as this listener's label.
			return Object.instancehelper_getClass(this).getSimpleName();
		}
		

		// Subclasses may read the total timer but not replace it, because the setter is private.
		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		protected internal CTraceTimer pTimeTotal
		{
			
			[HideFromJava]
			get
			{
				return this.pTimeTotalValue;
			}
			
			[HideFromJava]
			private set
			{
				this.pTimeTotalValue = value;
			}
		}

		
		internal const string LABEL_ID = "Id";


		internal const string TRACER_NAME = "RUNNER";


		internal const string LIB_METHOD_EXECA = "execAction";


		internal const string LIB_EXECA_STEP_START = "EXEC_STEP_START";


		internal const string LIB_EXECA_STEP_STOP = "EXEC_STEP_STOP";


		internal const string LIB_EXECA_PREFIX = "### ";


		private const string THREAD_NAME_PREFIXE = "X3_CRunnerAction_";


		protected internal const long TIMEOUT = 5000L;


		protected internal const int TIMEOUT_PERCENT = 3;


		protected internal CSession pLornetroSession;


		// Starts true. Only stopRunner clears it, and it is read through the synchronized
		// getContinue.
		private bool pContinue;


		internal string pId;


		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CLocker pLocker;


		protected internal CSegmentAction pSegmentAction;


		// Step timeout in milliseconds, used by nextStepWait, isTimeOut and the margin.
		private long pStepTimeOut;


		protected internal ITracer pTracer;


		// The tracer passed to the constructor, which destroyTracer restores after removing the
		// channel.
		protected internal ITracer pTracerRefSaved;


		internal CTraceTimer pTimeTotalValue;
	}
}
