/*
 * Serves the five orders numbered 1000 to 1004 through one sequence class, with one request type
 * for each number. The two-argument runSequence builds a reply for any order number and label and
 * starts the base sequence there. The three-argument overload first stores an extra argument,
 * which only order 1001 puts into its request. doCurrentOrder picks the request type from the
 * order number, while doCurrentReply sends replies for all five orders to readReplyX3ImpRequest.
 * Any other number is handed to the base class.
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
	public class CSequenceX3ImpGetUi : CSequenceX3Imp
	{
		
		/// <summary>
		/// Extra argument used only by order 1001. The two-argument runSequence does not reset it,
		/// so a value from an earlier three-argument call stays in place.
		/// </summary>
		private string pArg;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void fi()
		{
		}
		
		/// <summary>
		/// Runs any order number. aOrderLib only labels the reply. The request itself is chosen
		/// later by number in doCurrentOrder, so a number outside 1000 to 1004 gets base handling.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 119, 162, 148
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		protected internal virtual CX3ImpReply runSequence(int aOrderId, string aOrderLib)
		{
			CX3ImpReply.fr();
			CX3ImpReply b = new CX3ImpReply(pTracer, aOrderId, aOrderLib);
			return (CX3ImpReply)runSequence(aOrderId, b);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 134, 98, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CSequenceX3ImpGetUi(ITracer aTracer, global::com.lornetro.x3.comm.util.ICommClient aCommClient, ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout) : base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout)
		{
			GC.KeepAlive(this);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 132, 162, 191,
			12, 126, 166, 126,
			166, 126, 163, 126,
			163, 127, 5, 163,
			169
		})]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void doCurrentOrder()
		{
			// Maps the current order number to its request type. In every case a new request is
			// built only when isNewOrderToSend is true, and null is passed otherwise.
			switch (getOrderToSend())
			{
			case 1000:
				sendX3ImpRequest(!isNewOrderToSend() ? null : new CX3ImpRequestGetUiPING(pTracer, this));
				break;
			case 1004:
				sendX3ImpRequest(!isNewOrderToSend() ? null : new CX3ImpRequestGetUiFILEVERS(pTracer, this));
				break;
			case 1003:
				sendX3ImpRequest(!isNewOrderToSend() ? null : new CX3ImpRequestGetUiVERS(pTracer, this));
				break;
			case 1002:
				sendX3ImpRequest(!isNewOrderToSend() ? null : new CX3ImpRequestGetUiCOMPUTERNAME(pTracer, this));
				break;
			case 1001:
				// Order 1001 is the only request that carries pArg.
				sendX3ImpRequest(!isNewOrderToSend() ? null : new CX3ImpRequestGetUiVERIFAPP(pTracer, this, pArg));
				break;
			default:
				base.doCurrentOrder();
				break;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 98, 255,
			9, 71, 139
		})]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int doCurrentReply(CSegment aSegment)
		{
			// All five order numbers share the generic reply reader; any other number falls
			// through to the base.
			switch (getOrderToSend())
			{
			case 1000:
			case 1001:
			case 1002:
			case 1003:
			case 1004:
				return readReplyX3ImpRequest(aSegment);
			default:
				return base.doCurrentReply(aSegment);
			}
		}

		/// <summary>
		/// Stores aArg, then delegates. Example: runSequence(1001, lib, arg) sets pArg to arg, and
		/// doCurrentOrder then sends a CX3ImpRequestGetUiVERIFAPP built with arg.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 115, 66, 136
		})]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual CX3ImpReply runSequence(int aOrder, string aOrderLib, string aArg)
		{
			pArg = aArg;
			return runSequence(aOrder, aOrderLib);
		}

		/// <summary>
		/// Runs CSequenceX3Imp.ew once, before this class is first used.
		/// </summary>
		[HideFromJava]
		static CSequenceX3ImpGetUi()
		{
			CSequenceX3Imp.ew();
		}

		/// <summary>
		/// This method and each callBase/stub pair after it forward unchanged to the base method of
		/// the same name.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>0|getCurrentX3ImpRequest", "()Lcom.lornetro.x3.comm.client.printsrv.CX3ImpRequest;")]
		protected internal CX3ImpRequest getCurrentX3ImpRequest()
		{
			return base.getCurrentX3ImpRequest();
		}

		[HideFromJava]
		protected internal CX3ImpRequest callBaseGetCurrentX3ImpRequest()
		{
			return base.getCurrentX3ImpRequest();
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>1|readReplyX3ImpRequest", "(Lcom.lornetro.x3.comm.protocol.CSegment;)I")]
		protected internal int readReplyX3ImpRequest(CSegment aP0)
		{
			return base.readReplyX3ImpRequest(aP0);
		}

		[HideFromJava]
		protected internal int callBaseReadReplyX3ImpRequest(CSegment aP0)
		{
			return base.readReplyX3ImpRequest(aP0);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>2|sendX3ImpRequest", "(Lcom.lornetro.x3.comm.client.printsrv.CX3ImpRequest;)V")]
		protected internal void sendX3ImpRequest(CX3ImpRequest aP0)
		{
			base.sendX3ImpRequest(aP0);
		}

		[HideFromJava]
		protected internal void callBaseSendX3ImpRequest(CX3ImpRequest aP0)
		{
			base.sendX3ImpRequest(aP0);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>3|mustWaitreply", "()Z")]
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
		[NameSig("<accessstub>4|order2String", "(I)Ljava.lang.String;")]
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
		/// Passes both strings through to the base runSequenceStart and returns its CCommReply
		/// unchanged.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>5|runSequenceStart", "(Ljava.lang.String;Ljava.lang.String;)Lcom.lornetro.x3.comm.util.CCommReply;")]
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
