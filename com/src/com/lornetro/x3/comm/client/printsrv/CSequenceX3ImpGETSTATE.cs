/*
 * Runs the ORDER_X3IMP_GETSTATE exchange for one job. runSequence stores the job id in pJobId,
 * builds the matching reply and starts the base sequence. While that order is the one to send,
 * doCurrentOrder sends a CX3ImpRequestGETSTATE with that id, and doCurrentReply reads replies with
 * readReplyX3ImpRequest. Other orders fall back to the base class.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.client.printsrv
{
	internal class CSequenceX3ImpGETSTATE : CSequenceX3Imp
	{
		
		/// <summary>
		/// Job id for the request. Only runSequence sets it, so it keeps the id from the latest
		/// call.
		/// </summary>
		private string pJobId;
		
		[LineNumberTable(new byte[]
		{
			159, 133, 66, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CSequenceX3ImpGETSTATE(global::com.lornetro.tracecli.ITracer aTracer, global::com.lornetro.x3.comm.util.ICommClient aCommClient, global::com.lornetro.x3.comm.protocol.ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout) : base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout)
		{
			GC.KeepAlive(this);
		}
		
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		{
			159, 131, 98, 181,
			127, 5, 131, 169
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void doCurrentOrder()
		{
			// A new CX3ImpRequestGETSTATE is built only when isNewOrderToSend is true; otherwise
			// null is passed on.
			if (getOrderToSend() == ORDER_X3IMP_GETSTATE)
			{
				sendX3ImpRequest(!isNewOrderToSend() ? null : new CX3ImpRequestGETSTATE(pTracer, this, pJobId));
			}
			else
			{
				base.doCurrentOrder();
			}
		}
		
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		{
			159, 127, 130, 181,
			139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int doCurrentReply(CSegment aSegment)
		{
			// Only replies to the get-state order take the generic reader path.
			if (getOrderToSend() == ORDER_X3IMP_GETSTATE)
			{
				return readReplyX3ImpRequest(aSegment);
			}
			return base.doCurrentReply(aSegment);
		}
		
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		{
			159, 123, 66,
			136, 156
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual CX3ImpReply runSequence(string aReportId)
		{
			// This is assigned first, because doCurrentOrder needs it when the base sequence sends
			// the request.
			pJobId = aReportId;
			CX3ImpReply.fr();
			CX3ImpReply b = new CX3ImpReply(pTracer, ORDER_X3IMP_GETSTATE, LIB_X3IMP_GETSTATE);
			return (CX3ImpReply)runSequence(ORDER_X3IMP_GETSTATE, b);
		}
		
		[HideFromJava]
		static CSequenceX3ImpGETSTATE()
		{
			CSequenceX3Imp.ew();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void fh()
		{
		}
	}
}
