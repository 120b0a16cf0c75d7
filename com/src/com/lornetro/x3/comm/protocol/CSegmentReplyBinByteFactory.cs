/*
 * Builds CSegmentReplyBinByte segments for binary byte replies, from either a CConnectionBuffer or
 * a java.io.InputStream source. Neither overload reads or consumes bytes from its source. Each
 * traces the request when tracing is on for the connection, then returns a new segment built only
 * from the tracer and the trace flag.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.protocol
{
	public class CSegmentReplyBinByteFactory : CSegmentFactory
	{
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 138, 66, 106
		})]
		public CSegmentReplyBinByteFactory(com.lornetro.tracecli.ITracer aTracer) : base(aTracer)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		{
			159, 136, 97, 67, 100, 173
		})]
		public override CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, CConnectionBuffer aConnBuffer, int aSizeOfReadSeg, long aNumPreviousSeg)
		{
			if (aTraceThisConnOn)
			{
				// Only the trace uses the connection buffer, the read size and the count of
				// earlier segments.
				traceNewSegment(aRemoteProtocolNum, aConnBuffer, aSizeOfReadSeg, aNumPreviousSeg);
			}
			return new CSegmentReplyBinByte(pTracer, aTraceThisConnOn);
		}

		[HideFromJava]
		static CSegmentReplyBinByteFactory()
		{
			CSegmentFactory.ji();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 65, 67, 100, 174, 127, 9, 98
		})]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public override CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, java.io.InputStream aConnBuffer, int aSizeOfReadSeg)
		{
			try
			{
				if (aTraceThisConnOn)
				{
					// available() is called only for the trace, so no source is queried when
					// tracing is off.
					traceNewSegment(aRemoteProtocolNum, aConnBuffer.available());
				}
				return new CSegmentReplyBinByte(pTracer, aTraceThisConnOn);
			}
			catch (java.lang.Exception ex)
			{
				// Any Java exception raised here, including one from available(), reaches callers
				// as a CCommException with the CANT_READ code.
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_READ, ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void jp()
		{
		}
	}
}
