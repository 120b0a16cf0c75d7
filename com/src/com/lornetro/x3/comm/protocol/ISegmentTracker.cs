/*
 * Declares a pair of callbacks, one per direction, that each receive a CSegment.
 */
namespace com.lornetro.x3.comm.protocol {
	using com.lornetro.util;
	using IKVM.Attributes;

	public interface ISegmentTracker {
		void doMessageOut(CSegment aSegment);

		void doMessageIn(CSegment aSegment);
	}

}
