/*
 * Combines the connection, segment-listener and segment-sender contracts for a client connection.
 * Besides open and two end overloads, it manages segment listeners (push, pop, clear, count) and
 * exception listeners (push, set, clear, count), a logical-error listener, an activity tracer,
 * per-connection tracing and a remote protocol number, which is separate from
 * IConnection.setProtocolNum. It also exposes the client host name, the host name and address, the
 * port, and text for a description.
 */
using System.Text;
namespace evtarix.x3.comm.protocol.client {
	using com.lornetro.x3.comm.protocol;
	using ISegmentListner = com.lornetro.x3.comm.protocol.ISegmentListner;
	using ISegmentSender = com.lornetro.x3.comm.protocol.ISegmentSender;
	using IExceptionListner = com.lornetro.x3.comm.protocol.IExceptionListner;
	using StringBuilder = java.lang.StringBuilder;
	using InetAddress = java.net.InetAddress;
	using IKVM.Attributes;

	[Implements(new string[] { "evtarix.x3.comm.protocol.client.IConnection", "com.lornetro.x3.comm.protocol.ISegmentListner", "com.lornetro.x3.comm.protocol.ISegmentSender" })]
	public interface IConnClient : IConnection, ISegmentListner, ISegmentSender {
		// StringBuilder resolves through the namespace-level alias to java.lang.StringBuilder, not
		// System.Text.StringBuilder, so callers must pass the Java type.
		StringBuilder addDescrInSB(StringBuilder sb, string str);

		int getNbExceptionListners();

		int getNbSegmentListners();

		int getLengthOfDescr();

		int getRemoteProtocolNum();

		void setConnActivityTracer(IConnActivityTracer icat);

		void setRemoteProtocolNum(int i);

		bool hasSocket();

		void end(bool b);

		void setTraceThisConnection(bool b);

		void pushSegmentListner(ISegmentListner isl);

		void pushExceptionListner(IExceptionListner iel);

		// Of the members declared in this interface, only open declares CCommException;
		// listenSegment inherits it from ISegmentListner.
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		void open();

		void end();

		void razSegmentListeners();

		void razExceptionListeners();

		ISegmentListner popSegmentListner();

		void initLogicalWait();

		bool isConnectionRunning();

		void setExceptionListner(IExceptionListner iel);

		StringBuilder addDescrInSB(StringBuilder sb);

		string getCliHostname();

		string getHostHostname();

		InetAddress getHostInetAddresss();

		int getPort();

		void setLogicalErrorListner(ILogicalErrorListner ilel);
	}

}
