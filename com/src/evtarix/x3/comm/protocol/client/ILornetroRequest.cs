/*
 * Declares a request that is also a segment listener, an exception listener and a describer.
 * Because it implements ISegmentListner and IExceptionListner, it can be passed to
 * IConnClient.pushSegmentListner or pushExceptionListner. Its own members cover sending an action,
 * waiting on an IConnClient for the end of the response, reading the outcome as a CLornetroReply
 * or a CCommReply with a total duration, silent and quit flags, and releasing references.
 * sendAction and waitEndResponse may throw CCommException.
 */
namespace evtarix.x3.comm.protocol.client {
	using CSegment = com.lornetro.x3.comm.protocol.CSegment;
	using ISegmentListner = com.lornetro.x3.comm.protocol.ISegmentListner;
	using IExceptionListner = com.lornetro.x3.comm.protocol.IExceptionListner;
	using IDescriber = com.lornetro.util.IDescriber;
	using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;
	using CTraceTimer = com.lornetro.tracecli.CTraceTimer;
	using CCommException = com.lornetro.x3.comm.util.CCommException;
	using CCommReply = com.lornetro.x3.comm.util.CCommReply;
	using CLornetroReply = com.lornetro.x3.comm.client.lornetro.CLornetroReply;
	using DeprecatedAttribute = java.lang.DeprecatedAttribute;
	using IKVM.Attributes;

	[Implements(new string[] { "com.lornetro.x3.comm.protocol.ISegmentListner", "com.lornetro.x3.comm.protocol.IExceptionListner", "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public interface ILornetroRequest : ISegmentListner, IExceptionListner, IDescriber, ITraceDescriber {
		CLornetroReply getLornetroReply();

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		void waitEndResponse(IConnClient icc);

		void setTimeWaitMini();

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		void sendAction(bool b);

		void setSilentRequest(bool b);

		bool isActionToQuit();

		string getActionIdInString();

		CCommReply getReply();

		long getTotalDuration();

		void releaseRefs();
	}

}
