/*
 * Declares a communication client: accessors for its automate, configuration, connection, tracer
 * and client type; queries on connection state, end requests and protocol version; segment and
 * exception callbacks; and a request/reply exchange built from setCurrentRequest, writeSegment,
 * waitForReply and notifyReceiveReply.
 */
using System;
namespace com.lornetro.x3.comm.util {
	using CSegment = com.lornetro.x3.comm.protocol.CSegment;
	using IConnClient = evtarix.x3.comm.protocol.client.IConnClient;
	using ITracer = com.lornetro.tracecli.ITracer;
	using IAutomate = evtarix.x3.comm.protocol.IAutomate;
	using ETypeClient = evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient;
	using IKVM.Attributes;

	public interface ICommClient {
		void closeHangUp();

		IAutomate getAutomate();

		CCommConfig getCommConfig();

		IConnClient getConnClient();

		int getRemoteProtocolNum();

		string getRemoteProtocolNumSrv();

		ITracer getTracer();

		ETypeClient getTypeClient();

		bool isServerConnected();

		bool isVersionGreaterOrEqualThan(int aVersion);

		bool isWantEnd();

		/// <summary>
		/// Has the same signature as IExceptionListner.listenException, and the next method matches
		/// ISegmentListner.listenSegment, yet this interface extends neither listener interface.
		/// </summary>
		bool listenException(Exception t);

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		bool listenSegment(CSegment aSegment);

		bool mustTraceThisCommCli();

		void noBlockEnd();

		void notifyReceiveReply();

		void setCurrentRequest(CCommRequestSeg ccrs);

		void setServerNotConnected();

		void setWantEnd(bool aWantEnd);

		void waitForReply();

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		void writeSegment(CSegment aSegment, bool askWaitForReply);
	}

}
