/*
 * Runs the order-109 exchange on top of CSequenceX3Imp. runSequence builds the reply object for
 * order 109, labelled LIB_X3IMP_STOP_SERVER, and starts the base sequence at 109. The overridden
 * hooks take over for that order: doCurrentOrder sends a CX3ImpRequestCLOSE, and calcNextOrder
 * moves from 109 to order 9 once it is complete. Every other order, and every error case, is
 * handed to the base class. The paired protected methods near the end pass their arguments and
 * results through to the base methods of the same name.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.client.printsrv
{
	public class CSequenceX3ImpCLOSE : CSequenceX3Imp
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ey()
		{
		}
		
		[LineNumberTable(new byte[] { 159, 135, 162, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CSequenceX3ImpCLOSE(global::com.lornetro.tracecli.ITracer aTracer, global::com.lornetro.x3.comm.util.ICommClient aCommClient, global::com.lornetro.x3.comm.protocol.ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout) : base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout)
		{
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Picks the order after aCurrentOrder in a fixed priority. A logical error defers to the
		/// base, an incomplete order is repeated, and a completed 109 leads to 9. Any other
		/// completed order is left to the base. Example: aCurrentOrder = 109, no error, complete,
		/// gives 9. The same case while incomplete gives 109 again.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 132, 98, 137, 139, 137, 195, 173, 
			132
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int calcNextOrder(int aCurrentOrder)
		{
			// This check runs first, so an error hands the choice to the base even while 109 is
			// still incomplete.
			if (hasLogicalError())
			{
				return base.calcNextOrder(aCurrentOrder);
			}
			if (!isCurrentOrderComplete())
			{
				// Returning the same number keeps the sequence on this order until
				// isCurrentOrderComplete reports true.
				return aCurrentOrder;
			}
			// The 109 to 9 step applies only after the error and completeness checks have both
			// passed.
			if (aCurrentOrder != 109)
			{
				return base.calcNextOrder(aCurrentOrder);
			}
			return 9;
		}
		
		/// <summary>
		/// Sends the request for order 109 and leaves every other order to the base implementation.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 126, 162, 210, 126, 131, 169
		})]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void doCurrentOrder()
		{
			if (getOrderToSend() == 109)
			{
				// A new CX3ImpRequestCLOSE is built only when isNewOrderToSend is true; otherwise
				// null is passed to sendX3ImpRequest.
				sendX3ImpRequest(!isNewOrderToSend() ? null : new CX3ImpRequestCLOSE(pTracer, this));
			}
			else
			{
				base.doCurrentOrder();
			}
		}
		
		/// <summary>
		/// Entry point for the order-109 exchange. It takes no arguments, because the request built
		/// in doCurrentOrder needs only the tracer and this sequence.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 121, 98,
			153
		})]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual CX3ImpReply runSequence()
		{
			CX3ImpReply.fr();
			CX3ImpReply b = new CX3ImpReply(pTracer, 109, LIB_X3IMP_STOP_SERVER);
			// The cast throws InvalidCastException if the base runSequence returns anything other
			// than a CX3ImpReply.
			return (CX3ImpReply)runSequence(109, b);
		}
		
		/// <summary>
		/// Runs CSequenceX3Imp.ew once, before this class is first used.
		/// </summary>
		[HideFromJava]
		static CSequenceX3ImpCLOSE()
		{
			CSequenceX3Imp.ew();
		}

		/// <summary>
		/// This method and each callBase/stub pair after it pass their arguments unchanged to the
		/// base method of the same name and return its result.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>0|doCurrentReply", "(Lcom.lornetro.x3.comm.protocol.CSegment;)I")]
		protected internal int doCurrentReply(global::com.lornetro.x3.comm.protocol.CSegment aP0)
		{
			return base.doCurrentReply(aP0);
		}

		[HideFromJava]
		protected internal int callBaseDoCurrentReply(global::com.lornetro.x3.comm.protocol.CSegment aP0)
		{
			return base.doCurrentReply(aP0);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>1|getCurrentX3ImpRequest", "()Lcom.lornetro.x3.comm.client.printsrv.CX3ImpRequest;")]
		protected internal global::com.lornetro.x3.comm.client.printsrv.CX3ImpRequest getCurrentX3ImpRequest()
		{
			return base.getCurrentX3ImpRequest();
		}

		[HideFromJava]
		protected internal global::com.lornetro.x3.comm.client.printsrv.CX3ImpRequest callBaseGetCurrentX3ImpRequest()
		{
			return base.getCurrentX3ImpRequest();
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>2|readReplyX3ImpRequest", "(Lcom.lornetro.x3.comm.protocol.CSegment;)I")]
		protected internal int readReplyX3ImpRequest(global::com.lornetro.x3.comm.protocol.CSegment aP0)
		{
			return base.readReplyX3ImpRequest(aP0);
		}

		[HideFromJava]
		protected internal int callBaseReadReplyX3ImpRequest(global::com.lornetro.x3.comm.protocol.CSegment aP0)
		{
			return base.readReplyX3ImpRequest(aP0);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>3|sendX3ImpRequest", "(Lcom.lornetro.x3.comm.client.printsrv.CX3ImpRequest;)V")]
		protected internal void sendX3ImpRequest(global::com.lornetro.x3.comm.client.printsrv.CX3ImpRequest aP0)
		{
			base.sendX3ImpRequest(aP0);
		}

		[HideFromJava]
		protected internal void callBaseSendX3ImpRequest(global::com.lornetro.x3.comm.client.printsrv.CX3ImpRequest aP0)
		{
			base.sendX3ImpRequest(aP0);
		}

		/// <summary>
		/// Both mustWaitreply variants return the base answer without adding any order-109 rule.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>4|mustWaitreply", "()Z")]
		protected internal bool mustWaitreply()
		{
			return base.mustWaitreply();
		}

		[HideFromJava]
		protected internal bool callBaseMustWaitreply()
		{
			return base.mustWaitreply();
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>5|order2String", "(I)Ljava.lang.String;")]
		protected internal string order2String(int aP0)
		{
			return base.order2String(aP0);
		}

		[HideFromJava]
		protected internal string callBaseOrder2String(int aP0)
		{
			return base.order2String(aP0);
		}

		/// <summary>
		/// Passes both strings untouched to the base runSequenceStart and returns its CCommReply as
		/// is.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>6|runSequenceStart", "(Ljava.lang.String;Ljava.lang.String;)Lcom.lornetro.x3.comm.util.CCommReply;")]
		protected internal global::com.lornetro.x3.comm.util.CCommReply runSequenceStart(string aP0, string aP1)
		{
			return base.runSequenceStart(aP0, aP1);
		}

		[HideFromJava]
		protected internal global::com.lornetro.x3.comm.util.CCommReply callBaseRunSequenceStart(string aP0, string aP1)
		{
			return base.runSequenceStart(aP0, aP1);
		}
	}
}
