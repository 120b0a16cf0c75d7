/*
 * Uploads data to a remote SADFSQ file, taking it either from a local java.io.File or from a byte
 * array in memory. runSequence records the target, picks the source, builds a TOUF request opened
 * with mode "w" and starts the base sequence at ORDER_SADFSQ_TOUF. After TOUF completes,
 * calcNextOrder moves to SEBF orders. Each doCurrentOrder pass sizes the next chunk in
 * pSizeOfLastWrite, and each completed SEBF adds that chunk to pWritedLength until the file size
 * is reached, which leads to SFER. These two counters are shared across the calls and drive both
 * the chunking and getPercent.
 */
using System;

using IKVM.Attributes;

using System.Runtime.CompilerServices;

using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;
using SourceFileAttribute = IKVM.Attributes.SourceFileAttribute;

namespace com.lornetro.x3.comm.client.sadfsq
{
	internal class CSequenceSadfsqFilePut : CSequenceSadfsqFile
	{
		internal const string LIB_SADFSQ_SEBF  = "SADFSQ_S_EBF";
		internal const int    ORDER_SADFSQ_SEBF = 340;
		/// <summary>
		/// Data to send: the whole caller buffer in buffer mode, or the most recent chunk read from
		/// pFileToWrite in file mode.
		/// </summary>
		private byte[] pBufferToWrite;
		private global::java.io.File pFileToWrite;
		/// <summary>
		/// Byte count of the chunk in flight; doCurrentOrder sets it before the request is built,
		/// and calcNextOrder adds it to pWritedLength once the SEBF order completes.
		/// </summary>
		private int pSizeOfLastWrite;
		private int pWritedLength;
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 127, 130, 244, 34, 200, 200, 200, 232, 83})]
		public CSequenceSadfsqFilePut(com.lornetro.tracecli.ITracer aTracer, com.lornetro.x3.comm.util.ICommClient aCommClient, com.lornetro.x3.comm.protocol.ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout, ISadfsqActivityListner aActivityListner, int aBufferSize) : base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout, aActivityListner, aBufferSize)
		{
			pBufferToWrite = null;
			pFileToWrite = null;
			pSizeOfLastWrite = 0;
			pWritedLength = 0;
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {159, 80, 130, 137, 101, 139, 137, 154})]
		internal virtual com.lornetro.x3.comm.util.CCommReply runSequence(com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE connectionMode, string aUSER, string aPASSWD, CSadFsqFile aSadFsqFile, java.io.File aFileToWrite, byte[] aBuffer)
		{
			setSadFsqFile(aSadFsqFile);
			// A non-null file takes precedence and aBuffer is then ignored; either way the file
			// size is set from the chosen source.
			if (aFileToWrite != null)
			{
				setFileToWrite(aFileToWrite);
			}
			else
			{
				setBufferToWrite(aBuffer);
			}
			setSadFsqRequestTOUF(new CSadFsqRequestTOUF(pTracer, this, aSadFsqFile, (string) "w"));
			return base.runSequence(connectionMode, aUSER, aPASSWD, CSequenceSadfsqFile.ORDER_SADFSQ_TOUF, LIB_SADFSQ_TOUF);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 83, 162, 176, 135})]
		protected internal override string order2String(int aOrder)
		{
			switch (aOrder)
			{
			case ORDER_SADFSQ_SEBF:
				return LIB_SADFSQ_SEBF;
			default:
				return base.order2String(aOrder);
			}
		}

		[LineNumberTable((ushort) 227)]
		private bool hasFileToWrite()
		{
			return (global::System.Object)pFileToWrite != null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {159, 100, 66, 159, 10, 130})]
		private byte[] buildBufferToWrite(int aOffset, int aLength)
		{
			byte[] data;
			try
			{
				// Reads aLength bytes at aOffset from the local file. A Java exception becomes a
				// CCommException with CANT_ACCESS_FILE, and an exception with no Java mapping is
				// rethrown unchanged.
				data = com.lornetro.util.CFileFacilities.getFileData(pFileToWrite, aOffset, aLength);
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_ACCESS_FILE, e.getMessage());
			}
			return data;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {159, 107, 66, 137, 163, 131, 137, 219, 168})]
		private CSadFsqRequestSEBF buildRequestSEBF()
		{
			// When the order is not new, null is returned, so no request is built and no chunk is
			// read.
			if (!isNewOrderToSend())
				return (CSadFsqRequestSEBF) null;
			int sizeOfDataInSegment = 0;
			// In file mode the buffer holds only the current chunk, so the in-segment offset stays
			// 0. In buffer mode the buffer holds all the data, and pWritedLength gives the chunk's
			// offset inside it.
			if (hasFileToWrite())
			{
				pBufferToWrite = buildBufferToWrite(pWritedLength, pSizeOfLastWrite);
			}
			else
			{
				sizeOfDataInSegment = pWritedLength;
			}
			return new CSadFsqRequestSEBF(pTracer, (CSequenceSadfsq) this, getNumFile(), pBufferToWrite, sizeOfDataInSegment, pSizeOfLastWrite);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {159, 74, 66, 168, 255, 20, 69, 227, 61, 130, 180})]
		private void setFileToWrite(java.io.File aFileToWrite)
		{
			pFileToWrite = aFileToWrite;
			try
			{
				// The long size from CFileFacilities is narrowed to int through Long.intValue
				// before it is stored; read failures map to CANT_ACCESS_FILE as in
				// buildBufferToWrite.
				setFileSize(new java.lang.Long(com.lornetro.util.CFileFacilities.getFileSize(aFileToWrite)).intValue());
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_ACCESS_FILE, e.getMessage());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 76, 66, 104, 112})]
		private void setBufferToWrite(byte[] aBufferToWrite)
		{
			pBufferToWrite = aBufferToWrite;
			// A null buffer fails here when its Length is read, because no file was given either.
			setFileSize(pBufferToWrite.Length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(72)]
		internal override string getActivityLib()
		{
			return java.lang.String.format((string) "FilePut [%s]", new object[1]{(object) getSadFsqFile().getFileNameExt()});
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 122, 130, 127, 6})]
		internal override int getPercent()
		{
			// Multiplying as long keeps written*100 from overflowing int. For example, 4096
			// written of 10000 gives 409600 / 10000 = 40. An unset size (-1) yields the negated
			// product, and a size of 0 yields 0 instead of dividing by zero.
			long writedPercent = (long) pWritedLength * 100;
			int fileSize = getFileSize();
			long percent = (fileSize == -1) ? -writedPercent : (fileSize == 0) ? 0 : writedPercent / fileSize;
			return new java.lang.Float((float) percent).intValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 119, 130, 137, 139, 137, 195, 190, 199, 116, 184, 146, 109, 109, 115, 115, 125, 111, 205, 163})]
		internal override int calcNextOrder(int aCurrentOrder)
		{
			if (hasLogicalError())
				return base.calcNextOrder(aCurrentOrder);
			if (!isCurrentOrderComplete())
				return aCurrentOrder;
			switch (aCurrentOrder)
			{
			case ORDER_SADFSQ_TOUF:
			{
				return ORDER_SADFSQ_SEBF;
			}
			case ORDER_SADFSQ_SEBF:
			{
				// Example with size 10000 and buffer 4096: chunks of 4096, 4096 and 1808 bring
				// pWritedLength to 10000, which reaches the size and selects SFER; until then
				// order 8 is returned.
				pWritedLength += pSizeOfLastWrite;
				int nextOrder = pWritedLength >= getFileSize() ? ORDER_SADFSQ_SFER : 8;
				if (pTracer.traceLevelFilter((sbyte) 1))
				{
					com.lornetro.tracecli.CTraceBuffer buffer = pTracer.popTraceBuffer();
					buffer.appendMethodName("calcNextOrder");
					buffer.appendDescr("FileSize", getFileSize());
					buffer.appendDescr("WritedLength", pWritedLength);
					buffer.appendDescr("NextOrder", new string[]{order2String(nextOrder)});
					pTracer.trace(this, (sbyte) 1, buffer);
					pTracer.pushTraceBuffer(buffer);
				}
				return nextOrder;
			}
			default:
				return base.calcNextOrder(aCurrentOrder);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {159, 97, 98, 245, 69, 191, 0, 135, 109, 163, 169})]
		protected internal override void doCurrentOrder()
		{
			switch (getOrderToSend())
			{
			case ORDER_SADFSQ_SEBF:
			{
				// The chunk is capped by what is left, so the last chunk is the remainder and the
				// total never passes the file size. It must be set before buildRequestSEBF, which
				// reads it.
				pSizeOfLastWrite = global::System.Math.Min(getBufferSize(), getFileSize() - pWritedLength);
				callActivityListner();
				sendSadFsqRequest((CSadFsqRequest) buildRequestSEBF());
				break;
			}
			default:
				base.doCurrentOrder();
				break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {159, 91, 130, 181, 171})]
		protected internal override int doCurrentReply(com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			switch (getOrderToSend())
			{
			case ORDER_SADFSQ_SEBF:
			{
				return base.readReplySadFsqRequest(aSegment);
			}
			default:
				return base.doCurrentReply(aSegment);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort) 220)]
		protected internal virtual CSadFsqRequestSEBF getCurrentSadFsqRequestSEBF()
		{
			return (CSadFsqRequestSEBF) base.getCurrentSadFsqRequest();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort) 234)]
		internal override CSequenceSadfsqFile.Kind getKindOf()
		{
			return CSequenceSadfsqFile.Kind.FILEPUT;
		}
	}
}
