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
		
		/// <summary>
		/// Unlike the launch factory, there is no minimum-byte check, because a line has no fixed
		/// header.
		/// </summary>
		public override CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, CConnectionBuffer aConnBuffer, int aSizeOfReadSeg, long aNumPreviousSeg)
		{
			int traceThisConnOn = (aTraceThisConnOn ? 1 : 0);
			
			if (traceThisConnOn != 0)
			{
				traceNewSegment(aRemoteProtocolNum, aConnBuffer, aSizeOfReadSeg, aNumPreviousSeg);
			}

			// Tracing for the new line follows the connection's trace flag.
			return new CSegmentLine(pTracer, (traceThisConnOn != 0));
		}

        public override CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, java.io.InputStream aConnBuffer, int aSizeOfReadSeg)
		{
			int traceThisConnOn = (aTraceThisConnOn ? 1 : 0);
			
			try
			{
				if (traceThisConnOn != 0)
				{
					// available() may throw. The failure is rethrown as a CCommException.
					traceNewSegment(aRemoteProtocolNum, aConnBuffer.available());
				}

				return new CSegmentLine(pTracer, (traceThisConnOn != 0));
			}
			catch (Exception ex)
			{
				throw new CCommException(5, ex);
			}
		}
	}
}
