using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.server.adxd;
using com.lornetro.x3.comm.server.adxwhat;
using com.lornetro.x3.comm.server.lornetro;
using IKVM.Attributes;
using java.lang;

namespace com.lornetro.x3.comm.server
{
	/// <summary>
	/// Holds the services of a server runtime: the launch daemon service listening on its port,
	/// and the info and session services it hands the accepted sockets to.
	/// </summary>
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CX3Runtime : java.lang.Object, IDescriber, ITraceDescriber
	{
		internal const string LIB_METHOD_LAUNCH = "launchServices";

		internal const string LIB_METHOD_END = "endServices";

		private ITracer pTracer;

		private CAdxdService pAdxdService;

		private CAdxWhatService pAdxWhatService;

		private CLornetroService pLornetroService;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public CX3Runtime(ITracer aTracer)
			: this(aTracer, CAdxdService.KDEFAULT_PORT)
		{
		}

		/// <param name="aPort">port of the launch daemon</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public CX3Runtime(ITracer aTracer, int aPort)
		{
			pTracer = aTracer;
			pLornetroService = new CLornetroService(aTracer, this);
			pAdxWhatService = new CAdxWhatService(aTracer, this);
			pAdxdService = new CAdxdService(aTracer, this, aPort);
		}

		public virtual CLornetroService getLornetroService()
		{
			return pLornetroService;
		}

		public virtual CAdxWhatService getAdxWhatService()
		{
			return pAdxWhatService;
		}

		/// <summary>
		/// Starts the target services first and the launch daemon last, so no socket is accepted
		/// before the services it is handed to are running.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public virtual void launchServices()
		{
			traceServices(LIB_METHOD_LAUNCH);
			pLornetroService.startService();
			pAdxWhatService.startService();
			pAdxdService.startService();
		}

		/// <summary>
		/// Stops the launch daemon first, so no new session arrives while the services end.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public virtual void endServices()
		{
			traceServices(LIB_METHOD_END);
			pAdxdService.endService();
			pAdxWhatService.endService();
			pLornetroService.endService();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceServices(string aMethodName)
		{
			if (!pTracer.traceLevelFilter(9))
			{
				return;
			}
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName(aMethodName);
			addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 9, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}

		public virtual int getLengthOfDescr()
		{
			return 1024;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			pAdxdService.addDescrInSB(aSB);
			aSB.append('\n');
			pAdxWhatService.addDescrInSB(aSB);
			aSB.append('\n');
			pLornetroService.addDescrInSB(aSB);
			return aSB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			pAdxdService.addDescrInTB(aTB);
			pAdxWhatService.addDescrInTB(aTB);
			pLornetroService.addDescrInTB(aTB);
			return aTB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}
	}
}
