using System;

using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.client.sadfsq
{
	/// <summary>
	/// Runs one delete request (T_EFF) for a file against the server and then hands over to the
	/// base sequence; getPercent always reports 100 since there is nothing to count.
	/// </summary>
	internal class CSequenceSadfsqFileDel : CSequenceSadfsq, java.lang.Runnable
	{
		internal const int ORDER_SADFSQ_TEFF = 313;
		internal const string LIB_SADFSQ_TEFF = "SADFSQ_TEFF";
		private CSadFsqRequestTEFF pSadFsqRequestTEFF;
		private CSadFsqFile pSadFsqFile;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CSequenceSadfsqFileDel(com.lornetro.tracecli.ITracer aTracer, com.lornetro.x3.comm.util.ICommClient aCommClient, com.lornetro.x3.comm.protocol.ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout) : base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout, ISadfsqActivityListner.NO_LISTNER)
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual com.lornetro.x3.comm.util.CCommReply runSequence(com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE connectionMode, string aUSER, string aPASSWD, CSadFsqFile aSadFsqFile)
		{
			// The file is kept so getActivityLib can name it; the request below is built from the
			// same file.
			pSadFsqFile = aSadFsqFile;
			pSadFsqRequestTEFF = new CSadFsqRequestTEFF(pTracer, this, aSadFsqFile);
			return base.runSequence(connectionMode, aUSER, aPASSWD, ORDER_SADFSQ_TEFF, LIB_SADFSQ_TEFF);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string getActivityLib()
		{
			return java.lang.String.format((string) "FileDel [%s]", new object[1]{pSadFsqFile == null ? (object) "???" : (object) pSadFsqFile.getCanonicalPath()});
		}

		internal override int getPercent()
		{
			return 100;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int calcNextOrder(int aCurrentOrder)
		{
			// A logical error always lets the base sequence pick the next order.
			if (hasLogicalError())
				return base.calcNextOrder(aCurrentOrder);
			// An unfinished order is repeated by returning it unchanged.
			if (!isCurrentOrderComplete())
				return aCurrentOrder;
			switch (aCurrentOrder)
			{
			case ORDER_SADFSQ_TEFF:
				// After the delete reply the sequence moves to order 9, which the base class
				// handles.
				return 9;
			default:
				return base.calcNextOrder(aCurrentOrder);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void doCurrentOrder()
		{
			switch (getOrderToSend())
			{
			case ORDER_SADFSQ_TEFF:
				// The request is sent only the first time the order is sent.
				sendSadFsqRequest((CSadFsqRequest) (!isNewOrderToSend() ? null : pSadFsqRequestTEFF));
				break;
			default:
				base.doCurrentOrder();
				break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int doCurrentReply(com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			switch (getOrderToSend())
			{
			case ORDER_SADFSQ_TEFF:
				return base.readReplySadFsqRequest(aSegment);
			default:
				return base.doCurrentReply(aSegment);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string order2String(int aOrder)
		{
			switch (aOrder)
			{
			case ORDER_SADFSQ_TEFF:
				return LIB_SADFSQ_TEFF;
			default:
				return base.order2String(aOrder);
			}
		}
	}
}
