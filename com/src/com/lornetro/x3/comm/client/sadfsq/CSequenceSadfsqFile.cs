using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;

namespace com.lornetro.x3.comm.client.sadfsq
{
	/// <summary>
	/// Root of the sequences working on one remote file: it holds the file, its number once opened
	/// (TOUF), its size and the transfer buffer size, and runs the open (TOUF) and close (SFER)
	/// orders shared by the get, put and info sequences.
	/// </summary>
	public abstract partial class CSequenceSadfsqFile : CSequenceSadfsq
	{
		public const int ORDER_SADFSQ_TOUF = 310;

		public const string LIB_SADFSQ_TOUF = "SADFSQ_TOUF";

		public const int ORDER_SADFSQ_SFER = 311;

		public const string LIB_SADFSQ_SFER = "SADFSQ_SFER";

		private CSadFsqFile pSadFsqFile;

		private CSadFsqRequestTOUF pSadFsqRequestTOUF;

		private int pNumFile;

		private int pFileSize;

		private int pBufferSize;

		private string pTempFilePath;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CSequenceSadfsqFile(ITracer aTracer, ICommClient aCommClient, ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout, ISadfsqActivityListner aActivityListner, int aBufferSize)
			: base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout, aActivityListner)
		{
			// -1 marks "not yet known" for the file number and the size until a reply or the
			// caller sets them.
			pNumFile = -1;
			pFileSize = -1;
			pBufferSize = aBufferSize;
			pTempFilePath = null;
			GC.KeepAlive(this);
		}

		internal abstract Kind getKindOf();

		/// <summary>
		/// Builds the reply of the sequence; when a local destination path was given, the reply
		/// writes the received data into that file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		protected internal override CCommReply runSequence(CCommConfig.SECURITY_MODE connectionMode, string aUSER, string aPASSWD, int aOrderAfterLaunch, string aLib)
		{
			CSadfsqReply cSadfsqReply = new CSadfsqReply(aOrderAfterLaunch, aLib);
			if (pTempFilePath != null)
			{
				cSadfsqReply.setTempFile(new java.io.File(pTempFilePath));
			}
			return runSequence(connectionMode, aUSER, aPASSWD, aOrderAfterLaunch, cSadfsqReply);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		protected internal override void doCurrentOrder()
		{
			int orderToSend = getOrderToSend();
			if (orderToSend == ORDER_SADFSQ_TOUF)
			{
				sendSadFsqRequest(isNewOrderToSend() ? pSadFsqRequestTOUF : null);
			}
			else if (orderToSend == ORDER_SADFSQ_SFER)
			{
				sendSadFsqRequest(isNewOrderToSend() ? new CSadFsqRequestSFER(pTracer, this, getNumFile()) : null);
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
			int orderToSend = getOrderToSend();
			if (orderToSend == ORDER_SADFSQ_TOUF)
			{
				int nextOrder = readReplySadFsqRequest(aSegment);
				// The file number given by the open reply is used by every later read, write and
				// close request.
				if (pSadFsqRequestTOUF.isComplete())
				{
					setNumFile(pSadFsqRequestTOUF.getNumFile());
				}
				return nextOrder;
			}
			if (orderToSend == ORDER_SADFSQ_SFER)
			{
				return readReplySadFsqRequest(aSegment);
			}
			return base.doCurrentReply(aSegment);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string order2String(int aOrder)
		{
			if (aOrder == ORDER_SADFSQ_TOUF)
			{
				return LIB_SADFSQ_TOUF;
			}
			if (aOrder == ORDER_SADFSQ_SFER)
			{
				return LIB_SADFSQ_SFER;
			}
			return base.order2String(aOrder);
		}

		protected internal virtual CSadFsqFile getSadFsqFile()
		{
			return pSadFsqFile;
		}

		protected internal virtual void setSadFsqFile(CSadFsqFile aSadFsqFile)
		{
			pSadFsqFile = aSadFsqFile;
		}

		protected internal virtual CSadFsqRequestTOUF getSadFsqRequestTOUF()
		{
			return pSadFsqRequestTOUF;
		}

		protected internal virtual void setSadFsqRequestTOUF(CSadFsqRequestTOUF aSadFsqRequestTOUF)
		{
			pSadFsqRequestTOUF = aSadFsqRequestTOUF;
		}

		protected internal virtual int getNumFile()
		{
			return pNumFile;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void setNumFile(int aNumFile)
		{
			pNumFile = aNumFile;
			if (!pTracer.traceLevelFilter(9))
			{
				return;
			}
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName("setNumFile");
			cTraceBuffer.appendDescr("pNumFile", pNumFile);
			pTracer.trace(this, 9, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}

		protected internal virtual int getFileSize()
		{
			return pFileSize;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void setFileSize(int aFileSize)
		{
			pFileSize = aFileSize;
			if (!pTracer.traceLevelFilter(9))
			{
				return;
			}
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName("setFileSize");
			cTraceBuffer.appendDescr("FileSize", pFileSize);
			pTracer.trace(this, 9, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}

		protected internal virtual bool isEmptyFile()
		{
			return pFileSize == 0;
		}

		protected internal virtual int getBufferSize()
		{
			return pBufferSize;
		}

		protected internal virtual void setTempFilePath(string aTempFilePath)
		{
			pTempFilePath = aTempFilePath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool hasTempFile()
		{
			return getSadfsqReply().hasTempFile();
		}
	}
}
