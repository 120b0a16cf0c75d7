/*
 * Drives a request/reply conversation on a dedicated daemon thread, one order at a time, while the
 * calling thread blocks until the conversation finishes or times out. The caller's runSequence
 * sets the first order, arms the sequence locker, starts the thread and waits on that locker. On
 * each pass, the thread's run loop arms the reply locker, performs the current order through
 * doCurrentOrder, waits until breakWaitingReply releases it, and then promotes the order staged by
 * setNextOrderToSend. An exception on the thread is kept in pRunningException and stops the loop;
 * the thread then wakes the caller, drops its references and reports to CSequenceCleaner. The
 * caller joins the thread and turns a stored exception, a timeout or a final order other than END
 * into a CCommException.
 */
using System.Runtime.CompilerServices;
using com.lornetro.testers.util;
using com.lornetro.tracecli;
using com.lornetro.util;
using java.lang;
namespace com.lornetro.x3.comm.util
{
	/// <summary>
	/// Each instance runs once: startSequence calls start(), and a second start of the same thread
	/// raises IllegalThreadStateException, which is reported as SEQ_ERROR.
	/// </summary>
	public class CSequence : Thread
	{
		/// <summary>
		/// Labels printed by order2String for the two known order codes; any other code prints as
		/// UNKNOWN(n), e.g. 0 gives "UNKNOWN(0)".
		/// </summary>
		public const string LIB_ORDER_END = "END";
		public const string LIB_ORDER_SAME_ORDER = "ORDER_SAME_ORDER";
		protected internal const string LIB_ORDER_UNKNOWN = "UNKNOWN";
		/// <summary>
		/// The class compares against the literals 9 and 8. Order 9 ends the conversation and
		/// expects no reply; order 8 repeats the current order without changing pOrderToSend.
		/// </summary>
		public const int ORDER_END = 9;
		public const int ORDER_SAME_ORDER = 8;
		protected internal const int ORDER_UNKNOWN = 0;
		/// <summary>
		/// Same value as the two timeout field defaults below, which the constructor always
		/// overwrites with its arguments.
		/// </summary>
		public const long TIME_MAX = 120000L;
		private const string THREAD_NAME_PREFIXE = "X3_";
		protected internal ICommClient pCommClient;
		protected internal CCommReply pCommReply = null;
		/// <summary>
		/// Loop flag of run, written both by the caller through end() and by the sequence thread,
		/// hence volatile.
		/// </summary>
		private volatile bool pContinue = true;
		/// <summary>
		/// True when the last setOrderToSend changed the order or asked for ORDER_SAME_ORDER; read
		/// through isNewOrderToSend.
		/// </summary>
		private volatile bool pIsNewOrderToSend;
		protected internal ISequenceLauncher pLauncher = null;
		/// <summary>
		/// Order staged by setNextOrderToSend and promoted after each completed step; stays 0 until
		/// something sets it.
		/// </summary>
		private volatile int pNexOrderToSend = 0;
		private volatile int pOrderToSend = 0;
		/// <summary>
		/// Pairs waitReply with breakWaitingReply within one step of the run loop.
		/// </summary>
		private CLockerBase pReplyLocker;
		/// <summary>
		/// First failure recorded on the sequence thread; its presence ends the run loop, and
		/// runSequence rethrows it to the caller.
		/// </summary>
		private CCommException pRunningException = null;
		/// <summary>
		/// Pairs the caller's waitSequence with breakWaitingSequence at thread exit.
		/// </summary>
		private CLockerBase pSequenceLocker;
		protected internal long pTimeOutReply = 120000L;
		protected internal long pTimeoutSequence = 120000L;
		protected internal ITracer pTracer;

		/// <summary>
		/// Example: a subclass CFoo at nanoTime 12345 gives "X3_CFoo_12345"; the nano time makes
		/// names of successive instances differ.
		/// </summary>
		private static string buildSequenceName(java.lang.Class aClass)
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			stringBuilder.append(CSequence.THREAD_NAME_PREFIXE);
			stringBuilder.append(aClass.getSimpleName());
			stringBuilder.append('_');
			stringBuilder.append(java.lang.System.nanoTime());
			return stringBuilder.toString();
		}

		public CSequence(ITracer aTracer, ICommClient aCommClient, ISequenceLauncher aLauncher, long aTimeoutSequence, long aTimeout)
		{
			base.setDaemon(true);
			base.setName(buildSequenceName(Object.instancehelper_getClass(this)));
			// Registration with the cleaner happens before the tracer, client and lockers are
			// assigned.
			CSequenceCleaner.instanciateSeq(this);
			pTracer = aTracer;
			pCommClient = aCommClient;
			pLauncher = aLauncher;
			pReplyLocker = new CLockerBase(pTracer);
			pSequenceLocker = new CLockerBase(pTracer);
			pTimeoutSequence = aTimeoutSequence;
			pTimeOutReply = aTimeout;
		}

		protected internal virtual int getOrderToSend()
		{
			return pOrderToSend;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal virtual void setContinue(bool aOk)
		{
			pContinue = aOk;
		}

		protected internal virtual void setRunningException(CCommException aException)
		{
			pRunningException = aException;
		}

		public virtual bool isSequenceThreadAlive()
		{
			bool alive = base.isAlive();
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("isSequenceThreadAlive");
				cTraceBuffer.append(" test the live of the thread");
				cTraceBuffer.appendDescr("isAlive", alive);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return alive;
		}

		/// <summary>
		/// Waits at most aTimeOut ms. An interruption is only traced and never rethrown, so a join
		/// that timed out looks like a finished one unless isSequenceThreadAlive is checked.
		/// </summary>
		public virtual void joinSequenceThread(long aTimeOut)
		{
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("joinSequenceThread");
				cTraceBuffer.append(" wait the death of the tread");
				cTraceBuffer.appendDescr("TimeOut", aTimeOut);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			long start = java.lang.System.currentTimeMillis();
			InterruptedException interruption = null;
			try
			{
				join(aTimeOut);
			}
			catch (InterruptedException ex)
			{
				interruption = ex;
			}
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("joinSequenceThread");
				cTraceBuffer.appendDescr("duration", java.lang.System.currentTimeMillis() - start);
				cTraceBuffer.appendDescr("interupted", interruption != null);
				if (interruption != null)
				{
					cTraceBuffer.appendDescr("interuption", new string[1] { Throwable.instancehelper_getMessage(interruption) });
				}
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		protected internal virtual bool isCurrentOrder(int aOrder)
		{
			return pOrderToSend == aOrder;
		}

		private bool getContinue()
		{
			return pContinue;
		}

		protected internal virtual string order2String(int aOrder)
		{
			if (aOrder == 9)
			{
				return "END";
			}
			if (aOrder == 8)
			{
				return "ORDER_SAME_ORDER";
			}
			return new java.lang.StringBuilder().append("UNKNOWN(").append(aOrder).append(')')
				.toString();
		}

		protected internal virtual bool hasRunningException()
		{
			return pRunningException != null;
		}

		/// <summary>
		/// END is final and needs no reply; every other order waits for one.
		/// </summary>
		protected internal virtual bool mustWaitreply()
		{
			return !isCurrentOrder(9);
		}

		/// <summary>
		/// Called on the sequence thread before doCurrentOrder, so the reply locker is already
		/// armed when the order goes out.
		/// </summary>
		protected internal virtual void prepareWaitReply()
		{
			if (pTracer.traceLevelFilter(1))
			{
				pTracer.trace(this, 1, ".prepareWaitReply");
			}
			pReplyLocker.prepareWaiting();
		}

		/// <summary>
		/// The default step only recognizes END, which stops the loop. Any other order records a
		/// SEQ_ERROR and stops, so sending real orders depends on an override.
		/// </summary>
		protected internal virtual void doCurrentOrder()
		{
			if (getOrderToSend() == 9)
			{
				setContinue(false);
			}
			else
			{
				setRunningException(new CCommException(CCommException.SEQ_ERROR, new java.lang.StringBuilder().append("Unknown order=[").append(getOrderToSend())
					.append("]")
					.toString()));
				setContinue(false);
			}
		}

		protected internal virtual void waitReply()
		{
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("waitReply");
				cTraceBuffer.append(" Begin waiting.");
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			long start = java.lang.System.currentTimeMillis();
			try
			{
				pReplyLocker.startWaiting(pTimeOutReply);
			}
			catch (Exception ex)
			{
				throw new CCommException(CCommException.CANT_WAIT, Throwable.instancehelper_getMessage(ex));
			}
			finally
			{
				// Timeout is judged by elapsed wall time, not by how startWaiting returned. With
				// pTimeOutReply 120000, a release after 119999 ms passes, but one after 120000 ms
				// throws TIMEOUT. Because that throw is inside finally, it replaces a CANT_WAIT
				// thrown above.
				long duration = java.lang.System.currentTimeMillis() - start;
				bool timeOut = duration >= pTimeOutReply;
				if (pTracer.isTraceDebugOn())
				{
					CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName("waitReply");
					cTraceBuffer.append(" End waiting.");
					cTraceBuffer.appendDescr("Duration", duration);
					cTraceBuffer.appendDescr("MaxWaiting", pTimeOutReply);
					cTraceBuffer.appendDescr("TimeOut", timeOut);
					pTracer.trace(this, 9, cTraceBuffer);
					pTracer.pushTraceBuffer(cTraceBuffer);
				}
				if (timeOut)
				{
					throw new CCommException(CCommException.TIMEOUT, CStringFacilities.sprintf("The duration [%s] of the request [%s] is equal or longer than the timeout value [%s].", new string[3]
					{
						String.valueOf(duration),
						order2String(getOrderToSend()),
						String.valueOf(pTimeOutReply)
					}));
				}
			}
		}

		/// <summary>
		/// Runs after every completed step, including the one that handled END. The last value
		/// given to setNextOrderToSend therefore becomes the order that waitSequence checks, and it
		/// must be 9 for the caller to succeed.
		/// </summary>
		private void validNextOrderToSend()
		{
			setOrderToSend(pNexOrderToSend);
		}

		/// <summary>
		/// Releases the caller blocked in waitSequence; the null check covers a call after
		/// releaseRefs.
		/// </summary>
		internal virtual void breakWaitingSequence()
		{
			if (pTracer.isTraceCallsOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("breakWaitingSequence");
				pTracer.trace(this, 1, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			if (pSequenceLocker != null)
			{
				pSequenceLocker.breakWaiting();
			}
		}

		/// <summary>
		/// Runs at the end of run on the sequence thread. Afterwards pTracer is CTracerNull's
		/// instance, so later traces from the caller through this object go there. pCommReply is
		/// kept for the caller.
		/// </summary>
		protected internal virtual void releaseRefs()
		{
			if (pTracer.isTraceCallsOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("releaseRefs");
				pTracer.trace(this, 1, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			pLauncher = null;
			pCommClient = null;
			if (pReplyLocker != null)
			{
				pReplyLocker.releaseRefs();
				pReplyLocker = null;
			}
			if (pSequenceLocker != null)
			{
				pSequenceLocker.releaseRefs();
				pSequenceLocker = null;
			}
			pSequenceLocker = null;
			pTracer = CTracerNull.getInstance();
		}

		/// <summary>
		/// A short pause; an interruption simply ends it early.
		/// </summary>
		private void tempo(long aTempo)
		{
			try
			{
				Thread.sleep(aTempo);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Examples with current order 3: setting 8 marks a new order but keeps 3; setting 3 marks
		/// no new order; setting 9 marks a new order and stores 9.
		/// </summary>
		private void setOrderToSend(int aOrder)
		{
			pIsNewOrderToSend = pOrderToSend != aOrder || aOrder == 8;
			if (aOrder != 8)
			{
				pOrderToSend = aOrder;
			}
		}

		/// <summary>
		/// runSequence arms this before startSequence, so the locker is already prepared when the
		/// thread may call breakWaitingSequence.
		/// </summary>
		protected internal virtual void prepareWaitSequence()
		{
			if (pTracer.traceLevelFilter(1))
			{
				pTracer.trace(this, 1, ".prepareWaitSequence");
			}
			pSequenceLocker.prepareWaiting();
		}

		private void startSequence(CCommReply aCommReply)
		{
			pCommReply = aCommReply;
			// Clears a failure from an earlier run so the loop does not stop on its first pass.
			razRunningException();
			try
			{
				base.setPriority(4);
				start();
			}
			catch (IllegalThreadStateException ex)
			{
				throw new CCommException(CCommException.SEQ_ERROR, new java.lang.StringBuilder().append("Can't start thread [").append(Throwable.instancehelper_toString(ex))
					.append("]")
					.toString());
			}
		}

		/// <summary>
		/// Runs on the caller's thread and blocks on the sequence locker for up to pTimeoutSequence
		/// ms.
		/// </summary>
		protected internal virtual void waitSequence()
		{
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("waitSequence");
				cTraceBuffer.append(" Begin waiting.");
				cTraceBuffer.appendDescr("TimeoutSequence", pTimeoutSequence);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			long start = java.lang.System.currentTimeMillis();
			try
			{
				// A local copy is used because the sequence thread's releaseRefs can null the
				// field. When it is already null, the thread has finished and no wait happens.
				CLockerBase locker = pSequenceLocker;
				if (locker != null)
				{
					locker.startWaiting(pTimeoutSequence);
				}
			}
			catch (InterruptedException ex)
			{
				// An interrupted wait is reported as TIMEOUT with the elapsed time; the
				// interruption message is appended only when debug tracing is on.
				if (pTracer.isTraceDebugOn())
				{
					CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName("waitSequence");
					cTraceBuffer.append(" Exception : ");
					cTraceBuffer.appendDescr("Ex", new string[1] { Throwable.instancehelper_getMessage(ex) });
					pTracer.trace(this, 9, cTraceBuffer);
					pTracer.pushTraceBuffer(cTraceBuffer);
				}
				long elapsed = java.lang.System.currentTimeMillis() - start;
				string message = CStringFacilities.sprintf("The duration [%s] of the sequence [%s] is equal or longer than the timeout value [%s].", new string[3]
				{
					String.valueOf(elapsed),
					CStringFacilities.getClasseName(Object.instancehelper_getClass(this)),
					String.valueOf(pTimeoutSequence)
				});
				if (pTracer.isTraceDebugOn())
				{
					message = new java.lang.StringBuilder().append(message).append(" Exception: ")
						.append(Throwable.instancehelper_getMessage(ex))
						.toString();
				}
				throw new CCommException(CCommException.TIMEOUT, message);
			}
			finally
			{
				// end() runs whether the wait succeeded or failed, so the thread is told to stop
				// and joined for up to 5 s before this method returns or throws.
				end();
			}
			long duration = java.lang.System.currentTimeMillis() - start;
			// This flag only feeds the trace; the outcome is decided by the final order check
			// below.
			bool timeOut = duration >= pTimeoutSequence;
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("waitSequence");
				cTraceBuffer.append(" End waiting.");
				cTraceBuffer.appendDescr("Duration", duration);
				cTraceBuffer.appendDescr("MaxWaiting", pTimeoutSequence);
				cTraceBuffer.appendDescr("TimeOut", timeOut);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			pCommReply.setDuration(duration);
			// Success requires the final order to be END. For example, a thread that stopped on an
			// exception while order 3 was current yields NO_REPLY here, and runSequence attaches
			// it to the stored exception.
			if (pOrderToSend != 9)
			{
				throw new CCommException(CCommException.NO_REPLY, new java.lang.StringBuilder().append("Sequence not ended. CurrentOrder=[").append(order2String(pOrderToSend))
					.append("]  Duration=[")
					.append(duration)
					.append("]")
					.toString());
			}
		}

		protected internal virtual void razRunningException()
		{
			pRunningException = null;
		}

		/// <summary>
		/// Stops the loop and joins for up to 5000 ms. The loop only sees the flag at its next
		/// check, so a step blocked in waitReply can outlast this join.
		/// </summary>
		protected internal virtual void end()
		{
			if (pTracer.traceLevelFilter(1))
			{
				pTracer.trace(this, 1, ".end");
			}
			setContinue(false);
			if (isSequenceThreadAlive())
			{
				joinSequenceThread(5000L);
			}
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("end");
				cTraceBuffer.append(" after kill sequence thread");
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		public CSequence(ITracer aTracer, ICommClient aCommClient, long aTimeoutSequence, long aTimeout)
			: this(aTracer, aCommClient, null, aTimeoutSequence, aTimeout)
		{
		}

		/// <summary>
		/// Releases a waitReply that is in progress on the sequence thread.
		/// </summary>
		protected internal virtual void breakWaitingReply()
		{
			if (pTracer.isTraceCallsOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("breakWaitingReply");
				cTraceBuffer.append(" Notify the Sequence Thread.");
				pTracer.trace(this, 1, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			pReplyLocker.breakWaiting();
		}

		/// <summary>
		/// The base class has no reply handling, so any call raises SEQ_ERROR naming the current
		/// order.
		/// </summary>
		protected internal virtual int doCurrentReply()
		{
			throw new CCommException(CCommException.SEQ_ERROR, new java.lang.StringBuilder().append("Unknown order=[").append(getOrderToSend())
				.append("]")
				.toString());
		}

		public override void finalize()
		{
			CSequenceCleaner.finalizeSeq(this);
			base.finalize();
		}

		public virtual ICommClient getCommClient()
		{
			return pCommClient;
		}

		public virtual CCommReply getCommReply()
		{
			return pCommReply;
		}

		protected internal virtual ISequenceLauncher getLauncher()
		{
			return pLauncher;
		}

		protected internal virtual CCommException getRunningException()
		{
			return pRunningException;
		}

		protected internal virtual bool isNewOrderToSend()
		{
			return pIsNewOrderToSend;
		}

		protected internal virtual bool isWaitingReply()
		{
			return pReplyLocker.isWaiting();
		}

		public override void run()
		{
			CSequenceCleaner.startSeq(this);
			setContinue(true);
			while (getContinue())
			{
				try
				{
					if (pTracer.isTraceCallsOn())
					{
						CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
						cTraceBuffer.appendMethodName("run");
						cTraceBuffer.appendDescr("Order", new string[2]
						{
							order2String(getOrderToSend()),
							String.valueOf(getOrderToSend())
						});
						cTraceBuffer.appendDescr("NewOrder", pIsNewOrderToSend);
						cTraceBuffer.appendDescr("hasRunningException", hasRunningException());
						pTracer.trace(this, 1, cTraceBuffer);
						pTracer.pushTraceBuffer(cTraceBuffer);
					}
					// A stored exception ends the loop at the top of the next pass without running
					// another step.
					if (hasRunningException())
					{
						setContinue(false);
						continue;
					}
					bool waitForReply = mustWaitreply();
					if (waitForReply)
					{
						prepareWaitReply();
					}
					doCurrentOrder();
					if (waitForReply)
					{
						waitReply();
					}
					// Reached only when both the step and its wait succeeded. An exception skips
					// promotion, so pOrderToSend keeps the order that failed.
					validNextOrderToSend();
				}
				catch (CCommException ex)
				{
					setRunningException(ex);
					setContinue(false);
				}
				catch (System.Exception ex)
				{
					// Exceptions of any other type are wrapped as SEQ_ERROR naming their class, so
					// these catch paths leave a CCommException in pRunningException.
					setRunningException(new CCommException(CCommException.SEQ_ERROR, ex, new java.lang.StringBuilder().append(Object.instancehelper_getClass(ex).getSimpleName()).append(" thrown during the sequence.")
						.toString()));
					setContinue(false);
				}
			}
			// Exit order: wake the caller first, then drop references, notify the cleaner, and
			// pause 50 ms before the thread ends.
			breakWaitingSequence();
			releaseRefs();
			CSequenceCleaner.endSeq(this);
			tempo(50L);
		}

		/// <summary>
		/// Synchronous entry point, run on the caller's thread; it returns the reply only after the
		/// thread has finished with order END.
		/// </summary>
		protected internal virtual CCommReply runSequence(int aOrder, CCommReply aCommReply)
		{
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("runSequence");
				cTraceBuffer.appendDescr("FisrtOrder", new string[1] { order2String(aOrder) });
				cTraceBuffer.appendDescr("hasCommReply", aCommReply != null);
				pTracer.trace(this, 1, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			if (aCommReply == null)
			{
				throw new CCommException(CCommException.SEQ_ERROR, "No reply when start.");
			}
			setOrderToSend(aOrder);
			prepareWaitSequence();
			startSequence(aCommReply);
			try
			{
				waitSequence();
			}
			catch (CCommException ex)
			{
				// If the thread stored its own failure, that exception is thrown, with the waiting
				// failure attached through addComplement. Otherwise the waiting failure itself is
				// thrown.
				CCommException error = pRunningException;
				if (error != null)
				{
					error.addComplement(ex);
				}
				else
				{
					error = ex;
				}
				pTracer.trace(this, ".runSequence", error);
				throw error;
			}
			if (pRunningException != null)
			{
				pTracer.trace(this, ".runSequence:", pRunningException);
				throw pRunningException;
			}
			// Fallback reply with code 99 and an error message when no reply object remains.
			if (pCommReply == null)
			{
				pCommReply = new CCommReply(99, 0);
				pCommReply.getMessages().addMessageError("end of sequence. no reply !");
			}
			return pCommReply;
		}

		/// <summary>
		/// Asynchronous variant: the sequence locker is not armed and nothing waits, so the call
		/// returns once the thread has started. The launcher stays in pLauncher until releaseRefs
		/// clears it.
		/// </summary>
		protected internal virtual void runSequenceAsync(ISequenceLauncher aLauncher, int aOrder, CCommReply aAdxdReply)
		{
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("runSequenceAsync");
				cTraceBuffer.appendDescr("FisrtOrder", new string[1] { order2String(aOrder) });
				cTraceBuffer.append(aAdxdReply.toStringDescr());
				pTracer.trace(this, 1, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			pLauncher = aLauncher;
			setOrderToSend(aOrder);
			startSequence(aAdxdReply);
		}

		/// <summary>
		/// The order is only staged; validNextOrderToSend applies it after the current step
		/// succeeds. Passing 8 repeats the current order with isNewOrderToSend true.
		/// </summary>
		protected internal virtual void setNextOrderToSend(int aOrder)
		{
			pNexOrderToSend = aOrder;
		}
	}
}
