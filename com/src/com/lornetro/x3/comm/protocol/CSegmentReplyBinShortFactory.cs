/*
 * Builds CSegmentReplyBinShort segments for two-byte binary replies, from either a
 * CConnectionBuffer or a java.io.InputStream source. Neither overload checks how many bytes are
 * present or consumes any. Each traces the request when the connection's tracing is on, then
 * returns an empty segment that takes only the tracer and the trace flag.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.protocol
{
	public class CSegmentReplyBinShortFactory : CSegmentFactory
	{
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 130, 106
		})]
		public CSegmentReplyBinShortFactory(com.lornetro.tracecli.ITracer aTracer) : base(aTracer)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 161, 67, 100, 173
		})]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public override CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, CConnectionBuffer aConnBuffer, int aSizeOfReadSeg, long aNumPreviousSeg)
		{
			if (aTraceThisConnOn)
			{
				// The buffer, the read size and the count of earlier segments feed only this
				// trace.
				traceNewSegment(aRemoteProtocolNum, aConnBuffer, aSizeOfReadSeg, aNumPreviousSeg);
			}
			return new CSegmentReplyBinShort(pTracer, aTraceThisConnOn);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 161, 67, 100, 174, 127, 9, 98
		})]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public override CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, java.io.InputStream aConnBuffer, int aSizeOfReadSeg)
		{
			try
			{
				if (aTraceThisConnOn)
				{
					// available() is queried only for tracing, so with tracing off nothing is
					// asked of the stream.
					traceNewSegment(aRemoteProtocolNum, aConnBuffer.available());
				}
				return new CSegmentReplyBinShort(pTracer, aTraceThisConnOn);
			}
			catch (java.lang.Exception ex)
			{
				// Exceptions from the stream, such as from available(), are rethrown as a
				// CCommException with CANT_READ, keeping the cause.
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_READ, ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void jq()
		{
		}

		[HideFromJava]
		static CSegmentReplyBinShortFactory()
		{
			CSegmentFactory.ji();
		}
	}
}
