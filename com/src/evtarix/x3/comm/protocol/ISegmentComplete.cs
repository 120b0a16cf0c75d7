/*
 * Declares a single getter that returns a size as an int.
 */
namespace evtarix.x3.comm.protocol {
	using IKVM.Attributes;

	public interface ISegmentComplete {
		int getCompleteSize2();
	}

}
