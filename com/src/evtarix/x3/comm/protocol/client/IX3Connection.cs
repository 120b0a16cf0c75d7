/*
 * Extends IConnection with a connect step that may throw CCommException and a method that hands
 * over a CSegment to be written.
 */
namespace evtarix.x3.comm.protocol.client {
	using CSegment = com.lornetro.x3.comm.protocol.CSegment;
	using com.lornetro.x3.comm.util;
	using IKVM.Attributes;

	[Implements(new string[] { "evtarix.x3.comm.protocol.client.IConnection" })]
	public interface IX3Connection : IConnection {
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		void connect();

		void addSegmentToWrite(CSegment cs);
	}

}
