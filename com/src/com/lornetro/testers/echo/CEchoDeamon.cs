/*
 * Runs the echo daemon. The constructor registers this object with CConnDeamon as both the
 * connection-server factory and the accept listener, so newConnServer wraps each socket it
 * receives in a CEchoServer and listenAcceptConn starts a server passed to it.
 */
using java.net;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;

namespace com.lornetro.testers.echo {
	public class CEchoDeamon : CConnDeamon, IAcceptListner, IConnServerFactory {
		internal CEchoDeamon(ITracer aTracer)
			: base(aTracer, "DaemonEcho") {
			setConnServerFactory(this);
			addAcceptListner(this);
		}

		internal virtual void startDeamon(int aPort) {
			startServer(aPort);
		}

		public override void end() {
			base.end();
		}

		internal const string LIB_METHOD_LA = "listenAcceptConn";
		public virtual void listenAcceptConn(CConnServer aServerConn) {
			// Each trace borrows a buffer from the tracer and must push it back once the level-9
			// trace is written.
			CTraceBuffer loc_tb = getTracer().popTraceBuffer();
			loc_tb.appendMethodName(LIB_METHOD_LA);
			getTracer().trace(this, 9, loc_tb);
			getTracer().pushTraceBuffer(loc_tb);

			aServerConn.startServer();
		}
		internal const string LIB_METHOD_NCS = "newConnServer";
		internal const string LIB_SOCKET = "Socket";
		public virtual CConnServer newConnServer(ITracer aTracer, Socket aSocket, CConnDeamon aDeamon) {
			CTraceBuffer loc_tb = getTracer().popTraceBuffer();
			loc_tb.appendMethodName(LIB_METHOD_NCS);
			loc_tb.appendDescr(LIB_SOCKET, aSocket.toString());
			getTracer().trace(this, 9, loc_tb);
			getTracer().pushTraceBuffer(loc_tb);

			return new CEchoServer(aTracer, ESegmentKind.kf, aSocket, aDeamon);
		}
	}
}
