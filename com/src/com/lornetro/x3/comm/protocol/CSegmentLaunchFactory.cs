/*
 * Creates CSegmentLaunch instances for the connection reader, optionally tracing each creation
 * first. The CConnectionBuffer overload rejects a buffer holding fewer bytes than
 * SEGNLAUNCH_HEADER_BASE_SIZE with a LENGTH_ERROR before building anything.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.util;

namespace com.lornetro.x3.comm.protocol
{
	public class CSegmentLaunchFactory : CSegmentFactory
	{
		public CSegmentLaunchFactory(ITracer aTracer) : base(aTracer)
		{
            
		}
		
		public override CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, CConnectionBuffer aConnBuffer, int aSizeOfReadSeg, long aNumPreviousSeg)
		{
			
			if (aTraceThisConnOn)
			{
				traceNewSegment(aRemoteProtocolNum, aConnBuffer, aSizeOfReadSeg, aNumPreviousSeg);
			}
			
			if (aConnBuffer.getAvailableBytes() < CSegmentFactory.SEGNLAUNCH_HEADER_BASE_SIZE)
			{
				string message = CSegmentFactory.LIB_NOTENOUGHTBYTES_HL;
				throw new CCommException(CCommException.LENGTH_ERROR, message);
			}
			
			return new CSegmentLaunch(pTracer, aTraceThisConnOn);
		}

        /// <summary>
        /// Here no size is checked. Any exception, including one from available(), is rethrown as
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
				
				return new CSegmentLaunch(pTracer, aTraceThisConnOn);
			}
			catch (Exception ex)
			{
				throw new CCommException(CCommException.CANT_READ, ex);
			}
		}
	}
}
