/*
 * Creates binary segments for a connection, and traces the request first when tracing is on for
 * that connection. Both overloads build a CSegmentBinary and pass it the caller's expected segment
 * size, not the number of bytes the source holds right now. The stream overload wraps any mapped
 * Java exception raised while tracing or building in a CCommException with CANT_READ.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;

namespace com.lornetro.x3.comm.protocol
{
	public class CSegmentBinaryFactory : CSegmentFactory
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void jh()
		{
		}

		[LineNumberTable(new byte[] { 159, 138, 66, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CSegmentBinaryFactory(ITracer aTracer) : base(aTracer)
		{
		}

		[LineNumberTable(new byte[] { 159, 136, 97, 67, 100, 173 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public override CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, CConnectionBuffer aConnBuffer, int aSizeOfReadSeg, long aNumPreviousSeg)
		{
			if (aTraceThisConnOn)
			{
				// Tracing runs only for connections flagged for it, and the segment gets the same
				// flag, so its own trace output follows the connection's setting.
				traceNewSegment(aRemoteProtocolNum, aConnBuffer, aSizeOfReadSeg, aNumPreviousSeg);
			}
			// The size given to the segment is aSizeOfReadSeg. For example, 512 is passed even
			// when the buffer currently reports only 100 available bytes.
			return new CSegmentBinary(pTracer, aTraceThisConnOn, aSizeOfReadSeg);
		}

		[LineNumberTable(new byte[] { 159, 133, 97, 67, 100, 142, 127, 11, 98 })]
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
				return new CSegmentBinary(pTracer, aTraceThisConnOn, aSizeOfReadSeg);
			}
			catch (System.Exception caught)
			{
				// MapException returns the Java form of the caught exception. A null result means
				// it has no Java counterpart, so the original is rethrown unchanged.
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(caught, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				throw new CCommException(CCommException.CANT_READ, ex);
			}
		}

		[HideFromJava]
		static CSegmentBinaryFactory()
		{
			CSegmentFactory.ji();
		}
	}
}
