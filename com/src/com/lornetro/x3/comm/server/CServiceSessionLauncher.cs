/*
 * Moves an accepted socket from the connection server that read the launch segment to the target
 * service. The creator calls startLaunch, which starts this thread; if starting fails, it traces
 * the cause and rethrows it wrapped in a CCommException naming the service. run then ends the old
 * connection server and polls every 2 ms until its isAlive reports false. Only then does it call
 * launchSession with the socket, the daemon and the launch segment. A wait longer than 5000 ms, or
 * any exception from launchSession, is traced rather than thrown out of run.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.net;

namespace com.lornetro.x3.comm.server
{
	/// <summary>
	/// Background thread that hands a launch socket over to a service: it ends the connection
	/// server that read the launch segment, waits for it to stop, then launches the session in
	/// the target service on the same socket.
	/// </summary>
	public class CServiceSessionLauncher : Thread
	{
		internal const string LIB_METHOD_STARTLAUNCH = "startLaunch";

		internal const string LIB_LAUNCH_STARTED = " Thread of CServiceSessionLauncher is started.";

		internal const string LIB_DEATH_DURATION = "ConnServer death duration";

		internal const string LIB_METHOD_RUN = "run";

		private ITracer pTracer;

		/// <summary>
		/// The connection server that read the launch segment. run ends it and waits for it before
		/// handing the socket to the service.
		/// </summary>
		private CX3ConnServer pConnServerToDie;

		private CService pService;

		private Socket pSocket;

		private CConnDeamon pDeamon;

		private CSegmentLaunch pSegmentLaunch;

		/// <summary>
		/// Set when run begins and zero before that. getDeathDuration called earlier returns the
		/// current time in milliseconds, not a duration.
		/// </summary>
		private long pStartDeathTime;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CServiceSessionLauncher(ITracer aTracer, CX3ConnServer aConnServerToDie, CService aService, Socket aSocket, CConnDeamon aDeamon, CSegmentLaunch aSegmentLaunch)
		{
			pStartDeathTime = 0L;
			pTracer = aTracer;
			pConnServerToDie = aConnServerToDie;
			pService = aService;
			pSocket = aSocket;
			pDeamon = aDeamon;
			pSegmentLaunch = aSegmentLaunch;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		internal virtual void startLaunch()
		{
			try
			{
				this.start();
				if (pTracer.traceLevelFilter(10))
				{
					CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName(LIB_METHOD_STARTLAUNCH);
					cTraceBuffer.append(LIB_LAUNCH_STARTED);
					pTracer.trace(this, 9, cTraceBuffer);
					pTracer.pushTraceBuffer(cTraceBuffer);
				}
			}
			catch (global::System.Exception t)
			{
				// A null result means the mapped throwable is not a java.lang.Exception, so the
				// original is rethrown as is.
				Exception cause = ByteCodeHelper.MapException<Exception>(t, ByteCodeHelper.MapFlags.None);
				if (cause == null)
				{
					throw;
				}
				pTracer.trace(this, cause);
				string message = String.format("Unable to launch a session in the service [%s]. ", new object[1] { getServiceName() });
				throw new CCommException(CCommException.CANT_DECONNECT, cause, message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isDeathTooLong()
		{
			// Example: started at t=10000 ms and checked at t=15001 ms gives 5001 > 5000, so the
			// wait is abandoned. Exactly 5000 ms still counts as within the limit.
			return java.lang.System.currentTimeMillis() - pStartDeathTime > 5000;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual long getDeathDuration()
		{
			return java.lang.System.currentTimeMillis() - pStartDeathTime;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getServiceName()
		{
			return pService.getServiceKind().name();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void run()
		{
			pStartDeathTime = java.lang.System.currentTimeMillis();
			try
			{
				// The launch connection keeps the socket open when it ends (setDontCloseSocket), so
				// the session started below reads and writes on the same socket.
				pConnServerToDie.end();
				while (pConnServerToDie.isAlive())
				{
					// The time-out is checked only after each sleep, so the loop ends at the first
					// check past 5000 ms.
					Thread.sleep(2L);
					if (isDeathTooLong())
					{
						string mess = String.format("ConnServer death too long ( %s millisecs).", new object[1] { String.valueOf(getDeathDuration()) });
						// Thrown inside the try, so it lands in the catch below. The session is
						// not launched, and the time-out is only traced.
						throw new CCommException(CCommException.TIMEOUT, mess);
					}
				}
				pService.launchSession(pSocket, pDeamon, pSegmentLaunch);
			}
			catch (global::System.Exception t)
			{
				Exception cause = ByteCodeHelper.MapException<Exception>(t, ByteCodeHelper.MapFlags.None);
				if (cause == null)
				{
					throw;
				}
				// The failure is traced, not rethrown, and execution continues to the summary
				// trace below.
				pTracer.trace(this, LIB_METHOD_RUN, cause);
			}
			// The summary trace runs after a success and after a traced failure alike, recording
			// how long the old server took to stop.
			if (!pTracer.traceLevelFilter(9))
			{
				return;
			}
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName(LIB_METHOD_RUN);
			cTraceBuffer.appendDescr(LIB_DEATH_DURATION, getDeathDuration());
			pService.addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 9, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
	}
}
