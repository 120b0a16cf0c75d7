/*
 * Creates CSegmentLine instances, optionally tracing the creation. It does no size check, since a
 * line's completeness is only known once addStream finds its line feed.
 */
using System;

using com.lornetro.tracecli;
using com.lornetro.x3.comm.util;

namespace com.lornetro.x3.comm.protocol
{
	public class CSegmentLineFactory : CSegmentFactory
	{
		public CSegmentLineFactory(ITracer aTracer) : base(aTracer)
		{
            
		}
		
		public override CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, CConnectionBuffer aConnBuffer, int aSizeOfReadSeg, long aNumPreviousSeg)
		{
			
			if (aTraceThisConnOn)
			{
				traceNewSegment(aRemoteProtocolNum, aConnBuffer, aSizeOfReadSeg, aNumPreviousSeg);
			}

			return new CSegmentLine(pTracer, aTraceThisConnOn);
		}

        /// <summary>
        /// Any exception, including one from available(), is rethrown as a CCommException with
        /// CANT_READ.
        /// </summary>
        public override CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, java.io.InputStream aConnBuffer, int aSizeOfReadSeg)
		{
			
			try
			{
				if (aTraceThisConnOn)
				{
					traceNewSegment(aRemoteProtocolNum, aConnBuffer.available());
				}

				return new CSegmentLine(pTracer, aTraceThisConnOn);
			}
			catch (Exception ex)
			{
				throw new CCommException(CCommException.CANT_READ, ex);
			}
		}
	}
}
