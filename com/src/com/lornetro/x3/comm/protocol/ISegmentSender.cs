/*
 * Contract for a segment endpoint that writes segments, which may throw CCommException. It also
 * adds and removes segment and exception listeners, locks and unlocks segment reading, and sets
 * which segment kind is read next. SEGBIN and SEGNODE are shorthand for the two ESegmentKind
 * values.
 */
using com.lornetro.x3.comm.util;
using java.net;

namespace com.lornetro.x3.comm.protocol
{
	public interface ISegmentSender
	{
		public static readonly ESegmentKind SEGBIN = com.lornetro.x3.comm.protocol.ESegmentKind.SEGBIN;

		public static readonly ESegmentKind SEGNODE = com.lornetro.x3.comm.protocol.ESegmentKind.SEGNODE;

		[IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		void writeSegment(CSegment aSegment);

		void removeSegmentListner(ISegmentListner isl);

		void removeExceptionListner(IExceptionListner iel);

		void unlockSegmentReading();

		void addSegmentListner(ISegmentListner isl);

		void addExceptionListner(IExceptionListner iel);

		void lockSegmentReading();

		/// <summary>
		/// This overload also takes a size; the one-argument form below takes only the kind.
		/// </summary>
		void setKindOfReadSeg(ESegmentKind aKindOfReadSeg, int aCompleteSize);

		bool mustTraceThisConnection();

		void setKindOfReadSeg(ESegmentKind aKindOfReadSeg);

		[IKVM.Attributes.HideFromJavaAttribute]
		public static class __Fields
		{
			public readonly static com.lornetro.x3.comm.protocol.ESegmentKind SEGBIN = com.lornetro.x3.comm.protocol.ISegmentSender.SEGBIN;

			public readonly static com.lornetro.x3.comm.protocol.ESegmentKind SEGNODE = com.lornetro.x3.comm.protocol.ISegmentSender.SEGNODE;
		}
	}
}
