/*
 * Creates binary segments where the stream data begins with a 4-byte size prefix. The
 * connection-buffer overload behaves like the plain binary factory and sizes the segment from
 * aSizeOfReadSeg. The stream overload first consumes the 4-byte prefix and decodes it with
 * CBytesFacilities.bytesToInt. It then sizes the segment from that value and ignores
 * aSizeOfReadSeg.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using evtarix.x3.comm.protocol;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;

namespace com.lornetro.x3.comm.protocol
{
	public class CSegmentFusionFactory : CSegmentFactory
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void jk()
		{
		}

		[LineNumberTable(new byte[] { 159, 139, 130, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CSegmentFusionFactory(ITracer aTracer) : base(aTracer)
		{
		}

		[LineNumberTable(new byte[] { 159, 136, 97, 67, 100, 173 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, CConnectionBuffer aConnBuffer, int aSizeOfReadSeg, long aNumPreviousSeg)
		{
			if (aTraceThisConnOn)
			{
				traceNewSegment(aRemoteProtocolNum, aConnBuffer, aSizeOfReadSeg, aNumPreviousSeg);
			}
			return new CSegmentBinary(pTracer, aTraceThisConnOn, aSizeOfReadSeg);
		}

		[LineNumberTable(new byte[] { 159, 133, 65, 67, 100, 174, 105, 137, 111, 136, 127, 3, 99 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public override CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, InputStream aConnBuffer, int aSizeOfReadSeg)
		{
			try
			{
				if (aTraceThisConnOn)
				{
					traceNewSegment(aRemoteProtocolNum, checked(aConnBuffer.available()));
				}
				// The prefix is consumed from the stream, so the stream is left at the segment
				// body. A stream that ends before 4 bytes fails with EOFException, which comes out
				// as CCommException.
				byte[] sizeBytes = CSegmentFactory.readByte(aConnBuffer, 4);
				int segmentSize = CBytesFacilities.bytesToInt(sizeBytes, 0);
				// A negative decoded size is refused before any segment is built. The IOException
				// is turned into CCommException with CANT_READ below.
				if (segmentSize < 0)
				{
					throw new IOException(new java.lang.StringBuilder().append("Invalid segment size: ").append(segmentSize).toString());
				}
				CSegment cSegment = new CSegmentBinary(pTracer, aTraceThisConnOn, segmentSize);
				// Only this path sets ready state 1 on the new segment. The other overload returns
				// the segment in whatever state its constructor leaves.
				cSegment.setReadyState(1);
				return cSegment;
			}
			catch (System.Exception caught)
			{
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(caught, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				throw new CCommException(CCommException.CANT_READ, ex);
			}
        }

		[HideFromJava]
		static CSegmentFusionFactory()
		{
			CSegmentFactory.ji();
		}
	}
}
