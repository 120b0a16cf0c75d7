#pragma warning disable 1591

namespace com.lornetro.x3.comm.client.sadfsq
{
	using CSequenceAdxd = com.lornetro.x3.comm.util.CSequenceAdxd;
	using ITracer = com.lornetro.tracecli.ITracer;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using CCommConfig = com.lornetro.x3.comm.util.CCommConfig;
	using CCommException = com.lornetro.x3.comm.util.CCommException;
	using ICommClient = com.lornetro.x3.comm.util.ICommClient;
	using CCommReply = com.lornetro.x3.comm.util.CCommReply;
	using CSegment = com.lornetro.x3.comm.protocol.CSegment;
	using CSegmentBinary = com.lornetro.x3.comm.protocol.CSegmentBinary;
	using ISegmentSender = com.lornetro.x3.comm.protocol.ISegmentSender;

	/// <summary>
	/// This class is the root class of all sadfsq sequence.
	/// In order to be abel to run a sequence it needs to overrides the following methods:
	/// doCurrentOrder()
	/// doCurrentReply()
	/// order2String()
	/// At the end of these method you need to generate the next order.
	/// 
	/// So by defaut it will run the connect sequence.
	/// 
	/// Example of binaries sadfsq preparation :
	/// objectData is an object you know how to write
	/// oStream is a BinaryOutputStream
	///  
	///        oObject.writeTo(oStream);
	/// traceBuff is an object you know how to write
	/// trace is a flag wich is true if you want binary trace send by server
	/// 		lStream.writeBool(trace) ;
	/// 		if (trace) {
	/// 			traceBuff.writeTo(oStream);
	/// 		}
	///  
	/// To have a good comportement of the sadfsq session :
	/// The protapt time out window will be increase by step of what was send and has been receive.
	/// put the CSadFsqRequest.ACK flag for sadfsq between 2 ack send or arrive.
	/// put the CSadFsqRequest.GROUPACK flag when you choose.
	/// </summary>
	public abstract class CSequenceSadfsq : CSequenceAdxd
	{

		public const int ORDER_SADFSQ_LAUNCH_SERVER = 100;
		public const string LIB_SADFSQ_LAUNCH_SERVER = "SADFSQ_LAUNCH_SERVER";

		public const int ORDER_SADFSQ_STOP_SERVER = 109;
		public const string LIB_SADFSQ_STOP_SERVER = "SADFSQ_STOP_SERVER";


		internal const int ORDER_SADFSQ_GETERR = 301;
		internal const string LIB_SADFSQ_GETERR = "SADFSQ_GETERR";

		private CSadFsqRequest pCurrentSadFsqRequest;
		private bool pHasLogicalError;
		private bool pCurrentOrderComplete;
		private ISadfsqActivityListner pActivityListner;
		private int pTranferedSize;


		/// <summary>
		/// CSequenceSadfsq
		/// To run a sequence specifies aTimeoutSequence MUST BE lower than aTimeout (of connection)
		/// </summary>
		/// <param name="aTracer"> : tracer define in AdxcClient </param>
		/// <param name="aCommClient"> : the session client </param>
		/// <param name="aSegmentSender"> : the initialised comm connection </param>
		/// <param name="aTimeoutSequence"> : the timeout to used between seg </param>
		/// <param name="aTimeout"> : the timeout for the sequence </param>
		/// <param name="aActivityListner"> : An object to listen the activity (%) </param>
		public CSequenceSadfsq(ITracer aTracer, ICommClient aCommClient, ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout, ISadfsqActivityListner aActivityListner) : base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout)
		{
			// A new sequence starts with no error, no order complete and nothing transferred.
			pHasLogicalError = false;
			pCurrentOrderComplete = false;
			pTranferedSize = 0;
			this.setActivityListner(aActivityListner);
		}

		/// <returns> response buffer </returns>
		internal virtual CSadfsqReply getSadfsqReply()
		{
			return (CSadfsqReply)getCommReply();
		}

		protected internal override void doCurrentOrder()
		{
			if (this.getOrderToSend() == ORDER_SADFSQ_GETERR)
			{
				// A fresh TERR request is built only when a new order starts; on a repeat of the
				// same order null is passed and the request already held is reused.
				sendSadFsqRequest(this.isNewOrderToSend() ? new CSadFsqRequestTERR(pTracer, this) : null);
			}
			else
			{
				base.doCurrentOrder();
			}
		}

		protected internal override int doCurrentReply(CSegment aSegment)
		{
			if (this.getOrderToSend() == ORDER_SADFSQ_GETERR)
			{
				return readReplySadFsqRequest(aSegment);
			}
			else
			{
				return base.doCurrentReply(aSegment);
			}
		}

		protected internal virtual void addToTranferedSize(int aTranferedSize)
		{
			// This replaces the stored size rather than adding to it; callers pass the running
			// total.
			pTranferedSize = aTranferedSize;
		}

		/// <returns> Buffer readed by the first segment received
		///  </returns>
		/// <exception cref="CCommException"> if error </exception>
		protected internal virtual CCommReply runSequence(CCommConfig.SECURITY_MODE connectionMode, string aUSER, string aPASSWD, int aOrderAfterLaunch, string aLib)
		{
			var lReply = new CSadfsqReply(aOrderAfterLaunch, aLib);
			return this.runSequence(connectionMode, aUSER, aPASSWD, aOrderAfterLaunch, lReply);
		}

		/// <returns> Buffer readed by the first segment received
		///  </returns>
		/// <exception cref="CCommException"> if error </exception>
		protected internal virtual CCommReply runSequence(CCommConfig.SECURITY_MODE connectionMode, string aUSER, string aPASSWD, int aOrderAfterLaunch, CSadfsqReply aReply)
		{
			// The launch id depends on the security mode: oo gives 106, op gives 206, oq gives the
			// secure id, and any other mode gives 6.
			int lLaunchServer = 6;
			if (connectionMode == CCommConfig.SECURITY_MODE.oo)
			{
				lLaunchServer = 106;
			}
			else if (connectionMode == CCommConfig.SECURITY_MODE.op)
			{
				lLaunchServer = 206;
			}
			else if (connectionMode == CCommConfig.SECURITY_MODE.oq)
			{
				lLaunchServer = SERVER_SADFSQ_SECURE_ID_SYRACUSE;
			}
			else
			{
				lLaunchServer = 6;
			}
			return base.runSequence(lLaunchServer, aUSER, aPASSWD, aOrderAfterLaunch, aReply);
		}

		internal virtual bool hasActivityListner()
		{
			return pActivityListner != null;
		}

		internal virtual ISadfsqActivityListner getActivityListner()
		{
			return pActivityListner;
		}

		internal virtual void callActivityListner()
		{
			if (hasActivityListner())
			{
				// The listener gets the subclass's label and percentage; nothing happens when no
				// listener is set.
				getActivityListner().listenActivity(getActivityLib(), getPercent());
			}
		}

		/// <returns> the activity lib </returns>
		internal abstract string getActivityLib();

		/// <returns> the current percentage </returns>
		internal abstract int getPercent();

		internal virtual void setActivityListner(ISadfsqActivityListner aActivityListner)
		{
			pActivityListner = aActivityListner;
		}

		internal virtual bool hasLogicalError()
		{
			return pHasLogicalError;
		}

		internal virtual bool isCurrentOrderComplete()
		{
			return pCurrentOrderComplete;
		}

		/// <exception cref="CCommException"> if error </exception>
		protected internal virtual void sendSadFsqRequest(CSadFsqRequest aSadFsqRequest)
		{
			// Read once up front so the request swap, the tracing and the write below all agree on
			// whether this is a new order.
			bool lNewOrderToSend = this.isNewOrderToSend();

			if (pTracer.traceLevelFilter(1))
			{
				var lTrace = pTracer.popTraceBuffer();
				lTrace.appendMethodName("sendSadFsqRequest");
				lTrace.appendDescr("NewOrderToSend", lNewOrderToSend);
				pTracer.trace(this, 1, lTrace);
				pTracer.pushTraceBuffer(lTrace);
			}

			byte[] lBuffer = null;
			if (lNewOrderToSend)
			{
				// The request is replaced only for a new order; otherwise the stored one is kept,
				// so on the first call a new order must be pending or the next line has no request
				// to read.
				pCurrentSadFsqRequest = aSadFsqRequest;
				lBuffer = pCurrentSadFsqRequest.buildBuffer();
			}
			// The expected reply length comes from the current request even when nothing is
			// written, so a repeated order keeps reading with the same size.
			int lTotalSize = pCurrentSadFsqRequest.getWaitedLength();

			if (pTracer.traceLevelFilter(1))
			{
				var lTrace = pTracer.popTraceBuffer();
				lTrace.appendMethodName("sendSadFsqRequest");
				lTrace.appendDescr("BufferLenToSend", lBuffer == null ? -1 : lBuffer.Length);
				lTrace.appendDescr("WaitedLength", lTotalSize);
				pTracer.trace(this, 1, lTrace);
				pTracer.pushTraceBuffer(lTrace);
			}

			// The binary read mode and size are set before the write so the reply is read with the
			// right length.
			pSender.setKindOfReadSeg(ISegmentSender.SEGBIN, lTotalSize);
			if (lBuffer != null)
			{
				// The request is only flagged as sent after a successful write; if the write
				// throws, it stays unsent.
				pSender.writeSegment(new CSegmentBinary(pTracer, pSender.mustTraceThisConnection(), lBuffer));
				pCurrentSadFsqRequest.setSent();
			}
			// Reading is unlocked on every call, including the ones with nothing to send, so a
			// continuing order can take its next segment.
			pSender.unlockSegmentReading();
		}

		/// <returns> the next order
		///  </returns>
		/// <exception cref="CCommException"> if error </exception>
		protected internal virtual int readReplySadFsqRequest(CSegment aSegment)
		{
			// The status read here decides the two flags below; any status other than 3, 4, 5 or 6
			// leaves both flags as they were, so the previous step's result carries over.
			int lStatus = pCurrentSadFsqRequest.readReply(aSegment.getStream());
			if (pTracer.traceLevelFilter(9))
			{
				var lTrace = pTracer.popTraceBuffer();
				lTrace.appendMethodName("readReplySadFsqRequest");
				lTrace.appendDescr("wStatus", new string[] { CSadFsqRequest.statusToString(lStatus) });
				pTracer.trace(this, 9, lTrace);
				pTracer.pushTraceBuffer(lTrace);
			}
			// Status 4 marks the order as finished with a logical error, which makes calcNextOrder
			// switch to the GETERR order to fetch the error detail.
			if (lStatus == 4)
			{
				pHasLogicalError = true;
				pCurrentOrderComplete = true;
			}
			else if (lStatus == 3)
			{
				pHasLogicalError = false;
				pCurrentOrderComplete = false;
			}
			else if (lStatus == 5)
			{
				pHasLogicalError = false;
				pCurrentOrderComplete = false;
			}
			else if (lStatus == 6)
			{
				pHasLogicalError = false;
				pCurrentOrderComplete = true;
			}
			return this.calcNextOrder(this.getOrderToSend());
		}

		/// <returns> the next order
		///  </returns>
		/// <exception cref="CCommException"> if error </exception>
		internal virtual int calcNextOrder(int aCurrentOrder)
		{
			// The error check comes first, so an errored order goes to GETERR even though it is
			// also flagged complete.
			if (this.hasLogicalError())
			{
				return ORDER_SADFSQ_GETERR;
			}
			else if (!this.isCurrentOrderComplete())
			{
				return aCurrentOrder;
			}
			else
			{
				return 9;
			}
		}

		protected internal override string order2String(int aOrder)
		{
			if (aOrder == ORDER_SADFSQ_GETERR)
			{
				return LIB_SADFSQ_GETERR;
			}
			return base.order2String(aOrder);
		}

		protected internal virtual int getTranferedSize()
		{
			return pTranferedSize;
		}

		protected internal virtual CSadFsqRequest getCurrentSadFsqRequest()
		{
			return pCurrentSadFsqRequest;
		}
	}

}
