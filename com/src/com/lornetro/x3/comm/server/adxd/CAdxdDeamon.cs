/*
 * Listening daemon for the launch service, which registers itself both as the factory that wraps
 * each accepted socket and as the listener told of each accepted connection. For every socket,
 * newConnServer builds a CAdxdConnServer tied to the shared CAdxdService under the usage label
 * SrvAdxd. listenAcceptConn then starts that server.
 */
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol;

using System;
using System.Runtime.CompilerServices;

using java.net;

using IKVM.Attributes;

using ikvm.lang;

namespace com.lornetro.x3.comm.server.adxd
{
	[Implements(new string[] { "com.lornetro.x3.comm.protocol.IAcceptListner", "com.lornetro.x3.comm.protocol.IConnServerFactory" })]
	public class CAdxdDeamon : CConnDeamon, IAcceptListner, IConnServerFactory
	{
		internal const string LIB_METHOD_LA = "listenAcceptConn";

		internal const string LIB_METHOD_NCS = "newConnServer";

		internal const string LIB_SOCKET = "Socket";

		private CAdxdService pAdxdService;

		internal const string USAGE_ADXD = "SrvAdxd";

		[LineNumberTable(new byte[]
		{
			159, 134, 98, 111, 104, 104, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CAdxdDeamon(ITracer aTracer, CAdxdService aAdxdService)
			: base(aTracer, "SrvAdxd")
		{
			pAdxdService = aAdxdService;
			// Both registrations happen in the constructor, so they are in place before
			// startDeamon can be called.
			setConnServerFactory(this);
			addAcceptListner(this);
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 66, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void end()
		{
			base.end();
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 98, 109, 109, 112, 141, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public virtual void listenAcceptConn(CConnServer aServerConn)
		{
			CTraceBuffer cTraceBuffer = getTracer().popTraceBuffer();
			cTraceBuffer.appendMethodName("listenAcceptConn");
			getTracer().trace(this, 9, cTraceBuffer);
			getTracer().pushTraceBuffer(cTraceBuffer);
			// The accept is traced first, and the connection server is started afterwards.
			aServerConn.startServer();
		}

		[LineNumberTable(new byte[]
		{
			159, 126, 162, 110, 109, 109, 124, 112, 173
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public virtual CConnServer newConnServer(ITracer aTracer, Socket aSocket, CConnDeamon aDeamon)
		{
			// This is guarded so that the socket's toString is built only when debug tracing is
			// on.
			if (getTracer().isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = getTracer().popTraceBuffer();
				cTraceBuffer.appendMethodName("newConnServer");
				cTraceBuffer.appendDescr("Socket", new string[1] { aSocket.toString() });
				getTracer().trace(this, 9, cTraceBuffer);
				getTracer().pushTraceBuffer(cTraceBuffer);
			}
			// The usage label matches the one given to the base constructor, so the daemon and its
			// connection servers share one label.
			return new CAdxdConnServer(aTracer, aSocket, aDeamon, pAdxdService, "SrvAdxd");
		}

		[LineNumberTable(new byte[]
		{
			159, 122, 130, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void startDeamon(int aPort)
		{
			// When called from CAdxdService.startService, aPort is above 256 and is 16160 unless
			// another port was set.
			startServer(aPort);
		}
	}
}
