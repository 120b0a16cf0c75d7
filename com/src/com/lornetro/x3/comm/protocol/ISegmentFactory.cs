/*
 * Declares two ways to build a CSegment: from a CConnectionBuffer plus a count of earlier
 * segments, or straight from an InputStream. Both also take a trace flag, the remote protocol
 * number and the segment size, and both may throw CCommException.
 */
namespace com.lornetro.x3.comm.protocol {
	using com.lornetro.x3.comm.util;
	using InputStream = java.io.InputStream;
	using IKVM.Attributes;

	public interface ISegmentFactory {
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, CConnectionBuffer aConnBuffer, int aSizeOfReadSeg, long aNumPreviousSeg);

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, InputStream aStream, int aSizeOfReadSeg);
	}

}
