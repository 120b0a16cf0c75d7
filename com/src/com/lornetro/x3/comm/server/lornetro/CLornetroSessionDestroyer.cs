/*
 * Destroys one session on its own thread and waits for that session's connection server to stop.
 * startDestroy lowers the thread priority, starts the thread and wraps any start failure in a
 * CCommException. run asks the service to destroy the session by id, then polls the connection
 * server every 2 ms until it is no longer alive or more than 5000 ms have passed. Failures,
 * including that timeout, are traced rather than propagated, and the elapsed time is traced at the
 * end along with the service's description.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.lornetro.x3.comm.server.lornetro;

public class CLornetroSessionDestroyer : Thread
{
	private ITracer pTracer;

	private string pSessionId;

	private CX3ConnServer pConnServerToDie;

	private CService pService;

	internal const string LIB_DEATH_DURATION = "LornetroConnServer death duration";

	internal const string LIB_METHOD_STARTDESTROY = "startDestroy";

	internal const string LIB_LAUNCH_SATRTED = " Thread of CLornetroSessionDestroyer is started.";

	internal const string LIB_METHOD_RUN = "run";

	/// <summary>
	/// Millisecond timestamp at which waiting started. It is 0 until run sets it, so durations read
	/// before that are measured from the epoch.
	/// </summary>
	private long pStartDeathTime;

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 134, 130, 233, 70, 233, 59, 104,
		104, 104, 105
	})]
	internal CLornetroSessionDestroyer(ITracer aTracer, CX3ConnServer aConnServerToDie, CService aService, string aSessionId)
	{
		pStartDeathTime = 0L;
		pTracer = aTracer;
		pConnServerToDie = aConnServerToDie;
		pService = aService;
		pSessionId = aSessionId;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 115, 66, 104, 135, 144, 109, 109,
		109, 112, 255, 5, 73, 227, 58, 130,
		110, 155, 144
	})]
	[Throws(new string[]
	{
		"java.lang.Exception"
	})]
	internal virtual void startDestroy()
	{
		try
		{
			// Java priority 4 is one below the normal priority of 5, so this thread runs below
			// normal-priority threads.
			this.setPriority(4);
			this.start();
			if (pTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("startDestroy");
				cTraceBuffer.append(" Thread of CLornetroSessionDestroyer is started.");
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}
		catch (global::System.Exception t)
		{
			Exception cause = ByteCodeHelper.MapException<Exception>(t, ByteCodeHelper.MapFlags.None);
			if (cause == null)
			{
				throw;
			}
			pTracer.trace(this, cause);
			string message = String.format("Unable to destroy a session in the service [%s]. ", new object[1] { getServiceName() });
			throw new CCommException(CCommException.CANT_DECONNECT, cause, message);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] { 159, 127, 130, 108 })]
	internal virtual void startDeathWaiting()
	{
		pStartDeathTime = java.lang.System.currentTimeMillis();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(47)]
	private bool isDeathTooLong()
	{
		// Example: waiting started at 10000 ms. At 15001 the difference is 5001, which exceeds
		// 5000 and ends the wait; a difference of exactly 5000 does not.
		return java.lang.System.currentTimeMillis() - pStartDeathTime > 5000;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(55)]
	internal virtual long getDeathDuration()
	{
		return java.lang.System.currentTimeMillis() - pStartDeathTime;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(134)]
	private string getServiceName()
	{
		return pService.getServiceKind().name();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 125, 130, 199, 146, 142, 104, 137,
		127, 1, 255, 4, 72, 227, 61, 130,
		179, 144, 109, 109, 115, 142, 112, 141
	})]
	public override void run()
	{
		// The timer starts before destroySession, so the reported duration covers the destroy call
		// as well as the polling.
		startDeathWaiting();
		try
		{
			pService.destroySession(pSessionId);
			while (true)
			{
				if (!pConnServerToDie.isAlive())
				{
					break;
				}
				Thread.sleep(2L);
				if (isDeathTooLong())
				{
					string mess = String.format("LornetroConnServer death too long ( %s millisecs).", new object[1] { String.valueOf(getDeathDuration()) });
					// This exception only reaches the catch below, which traces it; run does not
					// rethrow it.
					throw new CCommException(CCommException.TIMEOUT, mess);
				}
			}
		}
		catch (global::System.Exception t)
		{
			Exception cause = ByteCodeHelper.MapException<Exception>(t, ByteCodeHelper.MapFlags.None);
			if (cause == null)
			{
				throw;
			}
			pTracer.trace(this, "run", cause);
		}
		// The summary is built only when level 9 passes the filter, and it is reached after either
		// a normal end or a traced failure.
		if (!pTracer.traceLevelFilter(9))
		{
			return;
		}
		CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
		cTraceBuffer.appendMethodName("run");
		cTraceBuffer.appendDescr("LornetroConnServer death duration", getDeathDuration());
		pService.addDescrInTB(cTraceBuffer);
		pTracer.trace(this, 9, cTraceBuffer);
		pTracer.pushTraceBuffer(cTraceBuffer);
	}
}
