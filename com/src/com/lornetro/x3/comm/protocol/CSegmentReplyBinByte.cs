/*
 * A binary segment of exactly one byte, created either empty for reading or holding a given byte;
 * its descriptions show that byte as a signed integer.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using evtarix.x3.comm.protocol;
using com.lornetro.util;
using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.protocol
{
	
	[Implements(new System.String[]{"com.lornetro.tracecli.ITraceDescriber"})]
	public class CSegmentReplyBinByte:CSegmentBinary,ITraceDescriber
	{
        internal const string LABEL_REPLY_BIN = "BinByte";
		// Byte shown in descriptions; only the byte-taking constructor sets it.
		private byte pByte;

		// Segment to read: complete once its one byte has been added.
		public CSegmentReplyBinByte(ITracer aTracer, bool aTraceThisSegmentOn)
			: base(aTracer, aTraceThisSegmentOn, 1)
		{
		}

		// Segment to write: holds the given byte and is complete at once.
		public CSegmentReplyBinByte(ITracer aTracer, bool aTraceThisSegmentOn, byte aByte)
			: base(aTracer, aTraceThisSegmentOn, newByteArray(aByte))
		{
			pByte = aByte;
		}

        // Casting to sbyte and back keeps the bit pattern, so 200 becomes -56 and returns to 200
        // in the one-element array.
        [LineNumberTable(new byte[]{159, 134, 97, 68, 104, 101})]
        private static byte[] newByteArray(byte aByte)
		{
			int b = (sbyte) aByte;
            return new byte[]{
                (byte) b
            };
		}
		
		[LineNumberTable(new byte[]{159, 124, 66, 115, 105}), MethodImpl(MethodImplOptions.NoInlining)]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			// Written as a signed value, so a byte of 0xF0 shows as -16.
			CStringFacilities.addInStringDescr(aSB, CSegmentReplyBinByte.LABEL_REPLY_BIN, (int) (sbyte) pByte);
			base.addDescrInSB(aSB);
			return aSB;
		}
		
		[LineNumberTable(new byte[]{159, 122, 130, 116, 105}), MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(CSegmentReplyBinByte.LABEL_REPLY_BIN, (int) (sbyte) pByte);
			base.addDescrInTB(aTB);
			return aTB;
		}
	}
}
