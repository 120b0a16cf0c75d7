/*
 * Session factory that creates a CLornetroSessionBridge for each incoming socket. At trace level 9
 * it first logs how many sessions existed beforehand.
 */
using com.lornetro.tracecli;
using com.lornetro.x3.comm.server.lornetro;
using com.lornetro.x3.comm.protocol;

namespace com.lornetro.testers.x3.servers
{
	public class CLornetroSessionFactory : java.lang.Object, ILornetroSessionFactory
	{
		internal const string LIB_METHOD_NEW = "newSession";
		internal const string LIB_NBSESSIONS_BEFORE = "NbSessionBefore";
		private ITracer pTracer;

		internal CLornetroSessionFactory(ITracer aTracer)
		{
			this.pTracer = aTracer;
		}

		public virtual CSession newSession(ITracer aTracer, CLornetroSessions aLornetroSessions, java.net.Socket aSocket, CConnDeamon aDeamon)
		{
			// The trace check uses the tracer given at construction. The new session receives the
			// tracer passed to this method, which may be a different one.
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("newSession");
				cTraceBuffer.appendDescr("NbSessionBefore", aLornetroSessions.size());
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return new CLornetroSessionBridge(aTracer, aLornetroSessions, aSocket, aDeamon);
		}
	}
}
