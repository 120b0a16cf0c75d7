/*
 * Represents a reply segment that carries one short as two binary bytes. It is built either empty
 * for reading, or from a value for writing. For writing, newByteArray splits the value high byte
 * first and hands the bytes to the CSegmentBinary base, and pShort keeps the value for trace
 * descriptions. Both describer methods report pShort under the BinShort label.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.protocol
{
	[Implements(new string[] { "com.lornetro.tracecli.ITraceDescriber" })]
	public class CSegmentReplyBinShort : CSegmentBinary, ITraceDescriber
	{
		// Only the value constructor assigns this, so a segment built for reading keeps 0 and
		// describes itself as 0.
		private short pShort;
		internal const string LABEL_REPLY_BIN = "BinShort";

		// Segment to read: complete once its two bytes have been added.
		public CSegmentReplyBinShort(ITracer aTracer, bool aTraceThisSegmentOn)
			: base(aTracer, aTraceThisSegmentOn, 2)
		{
		}

		// Segment to write: holds the given short, big-endian, and is complete at once.
		public CSegmentReplyBinShort(ITracer aTracer, bool aTraceThisSegmentOn, short aShort)
			: base(aTracer, aTraceThisSegmentOn, newByteArray(aShort))
		{
			pShort = aShort;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 134, 97, 67, 104, 110, 108
		})]
		private static byte[] newByteArray(short aShort)
		{
			// Widening sign-extends, and the masks keep the low 16 bits: -2 (0xFFFE) gives bytes
			// 0xFF then 0xFE, and 258 gives 0x01 then 0x02.
			int value = (int)aShort;
			return new byte[]
			{
				(byte)((value & 0xff00) >> 8),
				(byte)(value & 0xff)
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 130, 114, 105
		})]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "BinShort", (int)pShort);
			// The own label comes first, then the base class's description.
			base.addDescrInSB(aSB);
			return aSB;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 121, 66, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// Unlike addDescrInSB, this adds no base class description.
			aTB.appendDescr("BinShort", (int)pShort);
			return aTB;
		}
	}
}
