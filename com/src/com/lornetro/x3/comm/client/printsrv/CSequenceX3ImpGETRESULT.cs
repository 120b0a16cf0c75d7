/*
 * Runs the ORDER_X3IMP_GETRESULT exchange for one job. runSequence stores the job id, prepares a
 * CX3ImpReply for that order and gives it the caller's IBytesBuffer before starting the base
 * sequence. While that order is the one to send, doCurrentOrder sends a CX3ImpRequestGETRESULT
 * carrying the stored id. Over the same span, doCurrentReply reads replies with
 * readReplyX3ImpRequest. Any other order goes to the base class.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.client.printsrv
{
	internal class CSequenceX3ImpGETRESULT : CSequenceX3Imp
	{
		
		/// <summary>
		/// Job id put into each new request. Only runSequence sets it, and the value stays until
		/// the next call.
		/// </summary>
		private string pJobtId;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 162, 110 })]
		internal CSequenceX3ImpGETRESULT(global::com.lornetro.tracecli.ITracer aTracer, global::com.lornetro.x3.comm.util.ICommClient aCommClient, global::com.lornetro.x3.comm.protocol.ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout) : base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout)
		{
			GC.KeepAlive(this);
		}
		
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		{
			159, 130, 66, 181, 127, 5, 131, 169
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void doCurrentOrder()
		{
			// Only ORDER_X3IMP_GETRESULT is handled here; a fresh request is built only when
			// isNewOrderToSend is true.
			if (getOrderToSend() == ORDER_X3IMP_GETRESULT)
			{
				sendX3ImpRequest(!isNewOrderToSend() ? null : new CX3ImpRequestGETRESULT(pTracer, this, pJobtId));
			}
			else
			{
				base.doCurrentOrder();
			}
		}
		
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		{
			159, 126, 98, 181,
			139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int doCurrentReply(CSegment aSegment)
		{
			// Replies to the get-result order go to the generic reader; replies to any other order
			// go to the base.
			if (getOrderToSend() == ORDER_X3IMP_GETRESULT)
			{
				return readReplyX3ImpRequest(aSegment);
			}
			return base.doCurrentReply(aSegment);
		}
		
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		{
			159, 122, 162, 136, 188, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual CX3ImpReply runSequence(string aReportId, IBytesBuffer aBytesBuffer)
		{
			// This must be assigned before the base sequence runs, because doCurrentOrder reads it
			// when it builds the request.
			pJobtId = aReportId;
			CX3ImpReply.fr();
			CX3ImpReply b = new CX3ImpReply(pTracer, ORDER_X3IMP_GETRESULT, LIB_X3IMP_GETRESULT);
			// The caller's buffer is attached to the reply before the sequence starts.
			b.initValueBin(aBytesBuffer);
			return (CX3ImpReply)runSequence(ORDER_X3IMP_GETRESULT, b);
		}

		[HideFromJava]
		static CSequenceX3ImpGETRESULT()
		{
			CSequenceX3Imp.ew();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void fg()
		{
		}
	}
}
