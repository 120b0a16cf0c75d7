/*
 * Front end of the launch service, which owns a CAdxdDeamon listening on a port and routes each
 * launch request to the Lornetro or AdxWhat service held by the CX3Runtime. startService opens the
 * daemon on the configured port, and endService ends it. Connection servers made by the daemon
 * call back into launchLornetroSession or launchAdxWhatSession. These trace the request and hand
 * the calling connection server, the socket, the daemon and the segment to a new
 * CServiceSessionLauncher for the chosen service.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.server.lornetro;
using com.lornetro.x3.comm.server.adxwhat;

using System.Runtime.CompilerServices;

using java.lang;
using java.net;

using IKVM.Attributes;

using ikvm.lang;

namespace com.lornetro.x3.comm.server.adxd
{
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CAdxdService : CService, IDescriber, ITraceDescriber
	{
		internal const int KDEFAULT_PORT = 16160;

		internal const string LIB_METHOD_LAS = "launchLornetroSession";

		internal const string LIB_PORT = "Port";

		// The daemon is created in the constructor with this service as its target, so the
		// connection servers it builds route their launch requests back here.
		private CAdxdDeamon pAdxDeamon;

		private int pPort;

		[LineNumberTable(new byte[]
		{
			159, 132, 162, 240, 54, 236, 75, 104, 120
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public CAdxdService(ITracer aTracer, CX3Runtime aServices, int aPort)
			: base(aTracer, aServices, EServiceKind.ADXD)
		{
			// The default is set first, so a port that setPort rejects leaves 16160 in place.
			pPort = 16160;
			setPort(aPort);
			pAdxDeamon = new CAdxdDeamon(getTracer(), this);
		}

		[LineNumberTable(new byte[]
		{
			159, 114, 66, 141, 109, 109, 106, 112, 141, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public virtual void launchLornetroSession(CAdxdConnServer aServerToDie, Socket aSocket, CConnDeamon aDeamon, CSegmentLaunch aSegmentLaunch)
		{
			// The target service is fetched from the runtime on each call instead of being kept in
			// a field.
			CLornetroService lornetroService = getServices().getLornetroService();
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName("launchLornetroSession");
			aSegmentLaunch.addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 9, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
			launchSessionInService(aServerToDie, lornetroService, aSocket, aDeamon, aSegmentLaunch);
		}

		[LineNumberTable(new byte[]
		{
			159, 110, 66, 141, 109, 109, 115, 106, 112, 141,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public virtual void launchAdxWhatSession(CAdxdConnServer aServerToDie, Socket aSocket, CConnDeamon aDeamon, CSegmentLaunch aSegmentLaunch)
		{
			CAdxWhatService adxWhatService = getServices().getAdxWhatService();
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			// This path records the method name launchLornetroSession in the trace too, so the two
			// launch paths share one label.
			cTraceBuffer.appendMethodName("launchLornetroSession");
			// This also records how many sessions the AdxWhat service reports as launched, read
			// before this launch is started.
			cTraceBuffer.appendDescr(LIB_NBLS, adxWhatService.getNbLaunchedSessions());
			aSegmentLaunch.addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 9, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
			launchSessionInService(aServerToDie, adxWhatService, aSocket, aDeamon, aSegmentLaunch);
		}

		[LineNumberTable(new byte[]
		{
			159, 99, 66, 105, 104
		})]
		internal virtual void setPort(int aPort)
		{
			// Ports of 256 or below are ignored and the current value stays. For example,
			// setPort(256) or setPort(80) keeps 16160, while setPort(20000) stores 20000.
			if (aPort > 256)
			{
				pPort = aPort;
			}
		}

		[LineNumberTable(104)]
		internal virtual int getPort()
		{
			return pPort;
		}

		[LineNumberTable(new byte[]
		{
			159, 102, 98, 153, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public virtual void launchSessionInService(CAdxdConnServer aServerToDie, CService aService, Socket aSocket, CConnDeamon aDeamon, CSegmentLaunch aSegmentLaunch)
		{
			// A new launcher is built for each request and started at once, and both launch paths
			// end here.
			CServiceSessionLauncher cServiceSessionLauncher = new CServiceSessionLauncher(pTracer, aServerToDie, aService, aSocket, aDeamon, aSegmentLaunch);
			cServiceSessionLauncher.startLaunch();
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 130, 105, 114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			CStringFacilities.addInStringDescr(aSB, "Port", getPort());
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159, 126, 98, 105, 115, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr("Port", getPort());
			// The trace description also carries the daemon's own description, whereas
			// addDescrInSB adds only the port.
			pAdxDeamon.addDescrInTB(aTB);
			return aTB;
		}

		[LineNumberTable(78)]
		[Throws(new string[] { "java.lang.Exception" })]
		public override void destroySession(string aId)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 130, 103, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public override void endService()
		{
			traceEndService();
			// Ending this service ends the daemon it created in its constructor.
			pAdxDeamon.end();
		}

		[LineNumberTable(96)]
		public override int getLengthOfDescr()
		{
			return 256;
		}

		// Left empty: launch requests for this service come in through launchLornetroSession and
		// launchAdxWhatSession instead.
		[LineNumberTable(149)]
		[Throws(new string[] { "java.lang.Exception" })]
		public override void launchSession(Socket aSocket, CConnDeamon aDeamon, CSegmentLaunch aSegmentLaunch)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 97, 98, 103, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public override void startService()
		{
			traceStartService();
			// The daemon listens on the port settled in the constructor by setPort.
			pAdxDeamon.startDeamon(getPort());
		}
	}
}
