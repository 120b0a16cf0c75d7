/*
 * Runs the ORDER_X3IMP_NEWREPORT exchange. runSequence stores a job id and a list of string
 * parameters, builds the matching reply and starts the base sequence at that order. While that
 * order is the one to send, doCurrentOrder sends a CX3ImpRequestNEWREPORT built from both stored
 * values. doCurrentReply reads the replies with readReplyX3ImpRequest. Other orders go to the base
 * class.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.client.printsrv
{
	internal class CSequenceX3ImpNEWREPORT : CSequenceX3Imp
	{
		
		/// <summary>
		/// Job id for the request, set only by runSequence.
		/// </summary>
		private string pJobId;
		
		[LineNumberTable(new byte[]
		{
			159, 132, 162, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CSequenceX3ImpNEWREPORT(ITracer aTracer, global::com.lornetro.x3.comm.util.ICommClient aCommClient, ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout) : base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout)
		{
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Parameter list for the request. The reference is stored as given, so changes the caller
		/// makes to the list before the request is built will be seen.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Ljava/lang/String;>;")]
		private java.util.ArrayList pParams;
		
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		{
			159, 129, 66, 181,
			127, 11, 163, 169
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void doCurrentOrder()
		{
			if (getOrderToSend() == ORDER_X3IMP_NEWREPORT)
			{
				// Both stored fields go into the request, so runSequence must set them before the
				// base sequence reaches this point.
				sendX3ImpRequest(!isNewOrderToSend() ? null : new CX3ImpRequestNEWREPORT(pTracer, this, pJobId, pParams));
			}
			else
			{
				base.doCurrentOrder();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 130, 181,
			139
		})]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		protected internal override int doCurrentReply(CSegment aSegment)
		{
			// Replies to the new-report order use the generic reader; all others go to the base.
			if (getOrderToSend() == ORDER_X3IMP_NEWREPORT)
			{
				return readReplyX3ImpRequest(aSegment);
			}
			return base.doCurrentReply(aSegment);
		}
		
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[Signature("(Ljava/lang/String;Ljava/util/ArrayList<Ljava/lang/String;>;)Lcom/lornetro/x3/comm/client/printsrv/CX3ImpReply;")]
		[LineNumberTable(new byte[]
		{
			159, 121, 66, 104,
			136, 156
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual CX3ImpReply runSequence(string aJobId, java.util.ArrayList aParams)
		{
			// Both fields are set before the reply is built and the sequence starts, because
			// doCurrentOrder reads them during the run.
			pJobId = aJobId;
			pParams = aParams;
			CX3ImpReply.fr();
			CX3ImpReply b = new CX3ImpReply(pTracer, ORDER_X3IMP_NEWREPORT, LIB_X3IMP_NEWREPORT);
			return (CX3ImpReply)runSequence(ORDER_X3IMP_NEWREPORT, b);
		}

		[HideFromJava]
		static CSequenceX3ImpNEWREPORT()
		{
			CSequenceX3Imp.ew();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void fp()
		{
		}
	}
}
