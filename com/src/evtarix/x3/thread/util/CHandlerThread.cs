/*
 * Runs queued requests on a background thread and collects their return values or failure causes
 * in a shared result list. Each request names a handler method by the name in its HandlerThread
 * annotation. addRequest appends to pRequests and notifies it; run takes the queue through
 * doExecute, which calls execute for each request and then notifies the tracker if one is set.
 * pRequests is both the queue and the monitor for wait and notify. When wait is false, the
 * constructor does not start the thread and addRequest queues nothing.
 */
using System.Runtime.CompilerServices;
using com.lornetro.testers.util;
using com.lornetro.tracecli;
using com.lornetro.util;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.lang.reflect;
using java.util;

namespace evtarix.x3.thread.util
{
	public class CHandlerThread : java.lang.Object, Runnable
	{
		protected internal CLockerBase pLock;

		[Signature("Ljava/util/List<Lcom/sage/x3/thread/util/IHandlerThreadRequest;>;")]
		internal List pRequests;

		[Signature("Ljava/util/List<Ljava/lang/Object;>;")]
		private List pResult;

		/// <summary>
		/// True until startPoolThread succeeds; run leaves its loop after a pass in which this is
		/// true.
		/// </summary>
		protected internal bool pStop;

		/// <summary>
		/// Decides whether the constructor starts the thread, whether addRequest queues, and
		/// whether run blocks on an empty queue.
		/// </summary>
		private bool wait;

		internal Thread pThread;

		internal com.lornetro.tracecli.ITracer pTracer;

		protected internal bool wIntrerupted;

		protected internal long wStartWait;

		protected internal bool wWakeUped;

		private ITracker tracker;

		private static CallerID callerId;

		public virtual ITracker getTracker()
		{
			return tracker;
		}

		public virtual void setTracker(ITracker tracker)
		{
			this.tracker = tracker;
		}

		public virtual void launch()
		{
			try
			{
				startPoolThread();
			}
			catch (System.Exception thrownException)
			{
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(thrownException, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				Throwable.instancehelper_printStackTrace(ex);
			}
		}

		public CHandlerThread(bool wait)
		{
			pRequests = null;
			pResult = null;
			pStop = true;
			this.wait = false;
			pTracer = null;
			wIntrerupted = false;
			wWakeUped = false;
			pRequests = new ArrayList();
			pResult = new ArrayList();
			pThread = new Thread(this);
			pTracer = CTracerNull.getInstance();
			// Assigned last, just before launch, so the started thread finds the lists, thread and
			// tracer already set.
			this.wait = wait;
			if (wait)
			{
				launch();
			}
		}

		public CHandlerThread()
			: this(false)
		{
		}

		[Throws(new string[] { "java.lang.Exception" })]
		public virtual void execute(IHandlerThreadRequest aRequest)
		{
			object handlerObject = aRequest.getHandlerObject();
			string method = aRequest.getMethod();
			object[] parameter = aRequest.getParameter();
			Class @class = java.lang.Object.instancehelper_getClass(handlerObject);
			Method[] methods = @class.getMethods(getCallerId());
			Method handlerMethod = null;
			// Takes the first public method whose HandlerThread name equals the request's method
			// string; methods without the annotation are skipped.
			for (int i = 0; i < methods.Length && handlerMethod == null; i++)
			{
				Method candidate = methods[i];
				HandlerThread handlerThread = (HandlerThread)candidate.getAnnotation(ikvm.@internal.ClassLiteral<HandlerThread>.Value);
				if (handlerThread != null && java.lang.String.instancehelper_equals(handlerThread.name(), method))
				{
					handlerMethod = candidate;
				}
			}
			// The handler runs only when a match was found, it declares at least one parameter,
			// and the request carries a non-null, non-empty argument array; otherwise nothing is
			// added to pResult.
			if (handlerMethod != null && handlerMethod.getParameterTypes().Length != 0 && parameter != null && parameter.Length != 0)
			{
				try
				{
					object returned = aRequest.invokeMethod(handlerMethod);
					// A null return adds nothing, so results do not pair one to one with requests.
					if (returned != null)
					{
						pResult.add(returned);
					}
				}
				catch (System.Exception thrownException)
				{
					java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(thrownException, ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					// On failure the exception's cause is stored instead of a value, so each
					// getResult entry's type must be checked.
					pResult.add(Throwable.instancehelper_getCause(ex));
				}
			}
		}

		[Throws(new string[] { "com.lornetro.util.CException" })]
		protected internal virtual void startPoolThread()
		{
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("start thread");
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			try
			{
				// pStop is cleared only after start succeeds; starting an already started thread
				// raises IllegalThreadStateException, reported as CException code -2.
				pThread.setPriority(4);
				pThread.start();
				pStop = false;
			}
			catch (IllegalThreadStateException)
			{
				throw new CException(-2, "can't start");
			}
		}

		public virtual void addRequest(IHandlerThreadRequest aRequest)
		{
			lock (pRequests)
			{
				// With wait false the request is neither queued nor signalled.
				if (wait)
				{
					pRequests.add(aRequest);
					pTracer.trace("thread notify");
					java.lang.Object.instancehelper_notify(pRequests);
				}
			}
		}

		[Signature("()Ljava/util/List<Ljava/lang/Object;>;")]
		public virtual List getResult()
		{
			return pResult;
		}

		public virtual void clear()
		{
			pResult.clear();
			pRequests.clear();
		}

		public virtual bool hasRequest()
		{
			return pRequests.size() != 0;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal virtual void setStop(bool aStop)
		{
			pStop = aStop;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal virtual bool isStop()
		{
			// Reports whether the queue is empty; it does not read pStop.
			return pRequests.size() == 0;
		}

		[Throws(new string[] { "java.lang.Exception" })]
		public virtual void join()
		{
			pThread.join();
		}

		public virtual void run()
		{
			pTracer.trace("thread launch");
			while (true)
			{
				if (hasExecution())
				{
					pTracer.trace("thread exec");
					doExecute();
					// After each batch the tracker's monitor is notified, so a thread waiting on
					// it learns the batch is done.
					if (tracker != null)
					{
						lock (tracker)
						{
							java.lang.Object.instancehelper_notify(tracker);
						}
					}
				}
				else
				{
					pTracer.trace("thread try wait");
					if (wait)
					{
						lock (pRequests)
						{
							// Rechecked under the lock so a request added after hasExecution
							// returned false still wakes this thread instead of being missed.
							if (pRequests.size() == 0)
							{
								try
								{
									pTracer.trace("thread wait");
									java.lang.Object.instancehelper_wait(pRequests);
								}
								catch (InterruptedException cause)
								{
									Throwable.instancehelper_printStackTrace(cause);
								}
							}
						}
					}
				}
				// Tested once per pass, so a stop takes effect only after the current batch or
				// wake-up.
				if (pStop)
				{
					break;
				}
			}
		}

		protected internal virtual void waitNextExecution()
		{
			// Afterwards wWakeUped is true after a normal return from pLock, wIntrerupted after an
			// interrupt, and neither after any other exception, which is printed.
			wIntrerupted = false;
			wWakeUped = false;
			wStartWait = java.lang.System.currentTimeMillis();
			try
			{
				pLock.prepareWaiting();
				pLock.startWaiting();
				wWakeUped = true;
			}
			catch (InterruptedException)
			{
				wIntrerupted = true;
			}
			catch (System.Exception thrownException)
			{
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(thrownException, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				Throwable.instancehelper_printStackTrace(ex);
			}
		}

		protected internal virtual bool hasExecution()
		{
			return pRequests.size() != 0;
		}

		/// <summary>
		/// Runs the queued requests in order. The first one that throws stops the rest, and the
		/// whole batch is still removed from the queue afterwards, so the remaining requests are
		/// discarded.
		/// </summary>
		private void doExecute()
		{
			bool failed = false;
			List list;
			lock (pRequests)
			{
				// The batch is copied under the lock so addRequest can append while it runs.
				list = new ArrayList(pRequests);
			}
			for (int i = 0; i < list.size() && !failed; i++)
			{
				try
				{
					execute((IHandlerThreadRequest)list.get(i));
				}
				catch (System.Exception thrownException)
				{
					java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(thrownException, ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					Throwable.instancehelper_printStackTrace(ex);
					pResult.add(Throwable.instancehelper_getCause(ex));
					failed = true;
				}
			}
			lock (pRequests)
			{
				// Removes only the copied batch from the front: with 3 copied and 2 added
				// meanwhile, entries 0 to 2 go and 2 remain for the next pass.
				pRequests.subList(0, list.size()).clear();
			}
		}

		internal static CallerID getCallerId()
		{
			// Created on first call and then reused as the caller identity for getMethods.
			if (callerId == null)
			{
				callerId = new CallerIdImpl();
			}
			return callerId;
		}

		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
