/*
 * Extends IConnClient with access to its CConnectionNodeCounteurs, a reset of those counters, an
 * update of their wait duration, and a check for a logical-error listener.
 */
namespace evtarix.x3.comm.protocol.client {
	using com.lornetro.x3.comm.protocol;
	using IKVM.Attributes;

	[Implements(new string[] { "evtarix.x3.comm.protocol.client.IConnClient" })]
	public interface IConnClientNode : IConnClient {
		CConnectionNodeCounteurs getCounters();

		void razCounters();

		void setCountersWaitDuration();

		bool hasLogicalErrorListner();
	}

}
