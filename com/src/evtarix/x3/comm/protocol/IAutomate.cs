/*
 * Declares a state holder linked to an IConnection and an ICommClient. It accepts segments to
 * write, collects exceptions in a list that can be checked and reset, reports its State, and
 * changes state by string, which may throw CCommException. releaseRefs drops what it holds.
 */
using System;
namespace evtarix.x3.comm.protocol {
	using CSegment = com.lornetro.x3.comm.protocol.CSegment;
	using IConnection = evtarix.x3.comm.protocol.client.IConnection;
	using ICommClient = com.lornetro.x3.comm.util.ICommClient;
	using List = java.util.List;
	using Exception = java.lang.Exception;
	using IKVM.Attributes;

	public interface IAutomate {
		IConnection getConnection();

		void askWriteSegment(CSegment cs);

		bool isHasException();

		[Signature("()Ljava/util/List<Ljava/lang/Exception;>;")]
		List getListException();

		void resetException();

		void setConnection(IConnection ic);

		void releaseRefs();

		State getState();

		/// <summary>
		/// Exception here resolves through the using alias to java.lang.Exception, not
		/// System.Exception, which matches the element type of the list from getListException.
		/// </summary>
		void addException(Exception e);

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		void changeState(string str);

		ICommClient getCommClient();

		int getProtocolNum();

		bool isTraceOn();

		void setWaitState();
	}

}
