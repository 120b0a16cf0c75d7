/*
 * Runs the print server's binary orders as a loop of send and read steps. doCurrentOrder and
 * doCurrentReply handle only the error-fetch order themselves and pass every other order to the
 * base class. sendX3ImpRequest keeps the request of a new order, writes its buffer and prepares
 * the sender to read a binary reply of the request's expected length. readReplyX3ImpRequest gives
 * each reply part to that same request, turns the returned status into two flags, and
 * calcNextOrder picks the next order from those flags. A new order must be sent before any repeat,
 * because a repeat reuses the stored request.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;

namespace com.lornetro.x3.comm.client.printsrv
{
	/// <summary>
	/// Root of the print server sequences: it launches the print server through the daemon, then
	/// sends binary requests and reads their replies part by part. A reply flagged as a logical
	/// error is followed by the T_ERR order that fetches the error text.
	/// </summary>
	public class CSequenceX3Imp : CSequenceAdxd
	{
		public const int ORDER_X3IMP_LAUNCH_SERVER = 100;

		public const string LIB_X3IMP_LAUNCH_SERVER = "X3IMP_LAUNCH_SERVER";

		public const int ORDER_X3IMP_STOP_SERVER = 109;

		public const string LIB_X3IMP_STOP_SERVER = "X3IMP_STOP_SERVER";

		public const int ORDER_X3IMP_NEWREPORT = 1011;

		public const string LIB_X3IMP_NEWREPORT = "ORDER_X3IMP_NEWREPORT";

		public const int ORDER_X3IMP_GETSTATE = 1012;

		public const string LIB_X3IMP_GETSTATE = "ORDER_X3IMP_GETSTATE";

		public const int ORDER_X3IMP_GETRESULT = 1013;

		public const string LIB_X3IMP_GETRESULT = "ORDER_X3IMP_GETRESULT";

		internal const int ORDER_X3IMP_GETERR = 1020;

		internal const string LIB_X3IMP_GETERR = "ORDER_X3IMP_GETERR";

		/// <summary>
		/// Set only when a new order is sent and kept across repeats, so every part of one reply is
		/// read into the same request; null until the first new order.
		/// </summary>
		private CX3ImpRequest pCurrentX3ImpRequest;

		/// <summary>
		/// Written by readReplyX3ImpRequest and read by calcNextOrder, together with
		/// pCurrentOrderComplete; a status outside the four handled ones leaves both flags as the
		/// previous reply set them.
		/// </summary>
		private bool pHasLogicalError;

		private bool pCurrentOrderComplete;

		[HideFromJava]
		static CSequenceX3Imp()
		{
			CSequenceAdxd.ox();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ew()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CSequenceX3Imp(ITracer aTracer, ICommClient aCommClient, ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout)
			: base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout)
		{
			pCurrentX3ImpRequest = null;
			pHasLogicalError = false;
			pCurrentOrderComplete = false;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Launches the print server under the given account; the sequence ends with the launch.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		protected internal virtual CCommReply runSequenceStart(string aUSER, string aPASSWD)
		{
			// The reply built here is the object that getX3ImpReply later casts back from
			// getCommReply.
			CX3ImpReply cX3ImpReply = new CX3ImpReply(pTracer, ORDER_X3IMP_LAUNCH_SERVER, LIB_X3IMP_LAUNCH_SERVER);
			return runSequence(SERVER_X3IMP_ID, aUSER, aPASSWD, ORDER_END, cX3ImpReply);
		}

		internal virtual CX3ImpReply getX3ImpReply()
		{
			// The cast holds only when the sequence's reply was created as a CX3ImpReply, as
			// runSequenceStart does.
			return (CX3ImpReply)getCommReply();
		}

		protected internal virtual CX3ImpRequest getCurrentX3ImpRequest()
		{
			return pCurrentX3ImpRequest;
		}

		internal virtual bool hasLogicalError()
		{
			return pHasLogicalError;
		}

		internal virtual bool isCurrentOrderComplete()
		{
			return pCurrentOrderComplete;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		protected internal override void doCurrentOrder()
		{
			if (getOrderToSend() == ORDER_X3IMP_GETERR)
			{
				// On a repeat the argument is null, because sendX3ImpRequest ignores it and keeps
				// the stored request.
				sendX3ImpRequest(isNewOrderToSend() ? new CX3ImpRequestTERR(pTracer, this) : null);
			}
			else
			{
				base.doCurrentOrder();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		protected internal override int doCurrentReply(CSegment aSegment)
		{
			// Routes replies the same way doCurrentOrder routes orders, so T_ERR replies are read
			// by this class and all others by the base class.
			if (getOrderToSend() == ORDER_X3IMP_GETERR)
			{
				return readReplyX3ImpRequest(aSegment);
			}
			return base.doCurrentReply(aSegment);
		}

		/// <summary>
		/// Sends the request of a new order; on a repeated order (null request) nothing is written
		/// and the next part of the current request's reply is read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		protected internal virtual void sendX3ImpRequest(CX3ImpRequest aX3ImpRequest)
		{
			bool newOrderToSend = isNewOrderToSend();
			byte[] buffer = null;
			if (newOrderToSend)
			{
				pCurrentX3ImpRequest = aX3ImpRequest;
				buffer = pCurrentX3ImpRequest.buildBuffer();
			}
			// On a repeat this reads the request stored by an earlier new order, so the expected
			// length stays that of the request still being answered.
			int waitedLength = pCurrentX3ImpRequest.getWaitedLength();
			if (pTracer.traceLevelFilter(1))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("sendX3ImpRequest");
				cTraceBuffer.appendDescr("NewOrderToSend", newOrderToSend);
				cTraceBuffer.appendDescr("BufferLenToSend", (buffer == null) ? (-1) : buffer.Length);
				cTraceBuffer.appendDescr("WaitedLength", waitedLength);
				pTracer.trace(this, 1, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			// The read kind and length are set before the segment is written and before reading is
			// unlocked, so the reply is read as binary of the expected length.
			pSender.setKindOfReadSeg(ISegmentSender.SEGBIN, waitedLength);
			if (buffer != null)
			{
				pSender.writeSegment(new CSegmentBinary(pTracer, pSender.mustTraceThisConnection(), buffer));
				// The request is marked sent only after writeSegment has returned.
				pCurrentX3ImpRequest.setSent();
			}
			// Reading is unlocked on repeats too, so a further reply part can be read without
			// writing anything.
			pSender.unlockSegmentReading();
		}

		/// <returns>the next order</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		protected internal virtual int readReplyX3ImpRequest(CSegment aSegment)
		{
			int status = pCurrentX3ImpRequest.readReply(aSegment.getStream());
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("readReplyX3ImpRequest");
				cTraceBuffer.appendDescr("wStatus", new string[] { CCommRequestBin.statusToString(status) });
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			if (status == CCommRequestBin.STATUS_LOGICAL_ERROR)
			{
				pHasLogicalError = true;
				pCurrentOrderComplete = true;
			}
			else if (status == CCommRequestBin.STATUS_NOT_COMPLETE || status == CCommRequestBin.STATUS_RESEND)
			{
				pHasLogicalError = false;
				pCurrentOrderComplete = false;
			}
			else if (status == CCommRequestBin.STATUS_COMPLETE)
			{
				pHasLogicalError = false;
				pCurrentOrderComplete = true;
			}
			// Example: STATUS_NOT_COMPLETE on order 1013 clears both flags, so calcNextOrder
			// returns 1013 and the same order runs again to read more.
			return calcNextOrder(getOrderToSend());
		}

		/// <returns>the next order: T_ERR after a logical error (ended after it), the same order
		/// while its reply is incomplete, else the end</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int calcNextOrder(int aCurrentOrder)
		{
			if (hasLogicalError())
			{
				// Example: a logical error on 1012 gives 1020; a logical error on the 1020 reply
				// itself gives ORDER_END, so T_ERR is never sent twice in a row.
				return (aCurrentOrder == ORDER_X3IMP_GETERR) ? ORDER_END : ORDER_X3IMP_GETERR;
			}
			if (!isCurrentOrderComplete())
			{
				return aCurrentOrder;
			}
			return ORDER_END;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string order2String(int aOrder)
		{
			// Only the report, state, result and error orders are labelled here; 100, 109 and any
			// other code fall through to the base class.
			switch (aOrder)
			{
			case ORDER_X3IMP_NEWREPORT:
				return LIB_X3IMP_NEWREPORT;
			case ORDER_X3IMP_GETSTATE:
				return LIB_X3IMP_GETSTATE;
			case ORDER_X3IMP_GETRESULT:
				return LIB_X3IMP_GETRESULT;
			case ORDER_X3IMP_GETERR:
				return LIB_X3IMP_GETERR;
			default:
				return base.order2String(aOrder);
			}
		}
	}
}
