/*
 * Runs a one-order SADFSQ sequence that sends a TPAT request for one CSadFsqFile and reads its
 * reply. runSequence stores the file, builds the CSadFsqRequestTPAT and starts the base sequence
 * at order 312. The base then drives doCurrentOrder, doCurrentReply and calcNextOrder, which this
 * class overrides only for 312; every other order goes back to the base. Once TPAT completes
 * without a logical error, calcNextOrder moves on to order 9, which is left to the base. The
 * number and size fields start at -1 and change only through their traced setters.
 */
using System;

using IKVM.Attributes;

using System.Runtime.CompilerServices;

using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;
using SourceFileAttribute = IKVM.Attributes.SourceFileAttribute;

namespace com.lornetro.x3.comm.client.sadfsq
{
	[Implements(new string[]{"java.lang.Runnable"})]
	internal class CSequenceSadfsqFilePath : CSequenceSadfsq, java.lang.Runnable
	{
		// Order code this class adds on top of the base orders; order2String maps it to
		// LIB_SADFSQ_TPAT for traces.
		internal const int ORDER_SADFSQ_TPAT = 312;
		internal const string LIB_SADFSQ_TPAT = "SADFSQ_TPAT";
		private CSadFsqRequestTPAT pSadFsqRequestTPAT;
		private CSadFsqFile pSadFsqFile;
		private int pNumFile;
		private int pFileSize;
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 132, 130, 245, 51, 104, 232, 77})]
		public CSequenceSadfsqFilePath(com.lornetro.tracecli.ITracer aTracer, com.lornetro.x3.comm.util.ICommClient aCommClient, com.lornetro.x3.comm.protocol.ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout) : base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout, ISadfsqActivityListner.NO_LISTNER)
		{
			// -1 marks the number and size as not yet set, and getNumFile and getFileSize return
			// -1 until a setter runs.
			pNumFile = -1;
			pFileSize = -1;
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {159, 109, 130, 137, 149})]
		internal virtual com.lornetro.x3.comm.util.CCommReply runSequence(com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE connectionMode, string aUSER, string aPASSWD, CSadFsqFile aSadFsqFile)
		{
			// The file is stored before the base sequence starts so that getActivityLib can report
			// its path; while the field is null it shows "???".
			pSadFsqFile = aSadFsqFile;
			setSadFsqRequestTPAT(new CSadFsqRequestTPAT(pTracer, this, aSadFsqFile));
			return base.runSequence(connectionMode, aUSER, aPASSWD, ORDER_SADFSQ_TPAT, LIB_SADFSQ_TPAT);
		}

		[LineNumberTable(new byte[] {159, 98, 66, 104})]
		protected internal virtual void setSadFsqRequestTPAT(CSadFsqRequestTPAT aSadFsqRequestTPAT)
		{
			pSadFsqRequestTPAT = aSadFsqRequestTPAT;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(50)]
		internal override string getActivityLib()
		{
			return java.lang.String.format((string) "FilePath [%s]", new object[1]{pSadFsqFile == null ? (object) "???" : (object) pSadFsqFile.getCanonicalPath()});
		}

		[LineNumberTable(58)]
		internal override int getPercent()
		{
			// Progress is a constant 100 whatever state the sequence is in.
			return (sbyte) 100;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 126, 130, 105, 139, 105, 195, 112, 100})]
		internal override int calcNextOrder(int aCurrentOrder)
		{
			// On a logical error the base chooses the next order; an incomplete order is repeated
			// by returning the same code.
			if (hasLogicalError())
				return base.calcNextOrder(aCurrentOrder);
			if (!isCurrentOrderComplete())
				return aCurrentOrder;
			switch (aCurrentOrder)
			{
			case ORDER_SADFSQ_TPAT:
				// 9 is not an order this class handles, so doCurrentOrder and doCurrentReply pass
				// it to the base.
				return 9;
			default:
				return base.calcNextOrder(aCurrentOrder);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {159, 122, 162, 181, 120, 131, 169})]
		protected internal override void doCurrentOrder()
		{
			switch (getOrderToSend())
			{
			case ORDER_SADFSQ_TPAT:
				// The prepared request is passed only when the order is newly sent; on later
				// passes for the same order null is passed to sendSadFsqRequest.
				sendSadFsqRequest((CSadFsqRequest) (!isNewOrderToSend() ? null : pSadFsqRequestTPAT));
				break;
			default:
				base.doCurrentOrder();
				break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {159, 118, 66, 149, 139})]
		protected internal override int doCurrentReply(com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			switch (getOrderToSend())
			{
			case ORDER_SADFSQ_TPAT:
				return base.readReplySadFsqRequest(aSegment);
			default:
				return base.doCurrentReply(aSegment);
			}
		}

		[LineNumberTable(106)]
		protected internal virtual int getNumFile()
		{
			return pNumFile;
		}

		[LineNumberTable(111)]
		protected internal virtual int getFileSize()
		{
			return pFileSize;
		}

		[LineNumberTable(116)]
		protected internal virtual CSadFsqFile setSadFsqFile()
		{
			return pSadFsqFile;
		}

		[LineNumberTable(121)]
		protected internal virtual CSadFsqRequestTPAT getSadFsqRequestTPAT()
		{
			return pSadFsqRequestTPAT;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 111, 130, 112, 103})]
		protected internal override string order2String(int aOrder)
		{
			switch (aOrder)
			{
			case ORDER_SADFSQ_TPAT:
				return LIB_SADFSQ_TPAT;
			default:
				return base.order2String(aOrder);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 107, 162, 136, 112, 109, 109, 115, 112, 175})]
		protected internal virtual void setNumFile(int aNumFile)
		{
			pNumFile = aNumFile;
			// Tracing runs only when the level-9 filter allows it; the buffer is popped from the
			// tracer and pushed back after use.
			if (!pTracer.traceLevelFilter((sbyte) 9))
				return;
			com.lornetro.tracecli.CTraceBuffer buffer = pTracer.popTraceBuffer();
			buffer.appendMethodName("setNumFile");
			buffer.appendDescr("pNumFile", pNumFile);
			pTracer.trace(this, (sbyte) 9, buffer);
			pTracer.pushTraceBuffer(buffer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 103, 98, 136, 112, 109, 109, 115, 112, 175})]
		protected internal virtual void setFileSize(int aFileSize)
		{
			pFileSize = aFileSize;
			if (!pTracer.traceLevelFilter((sbyte) 9))
				return;
			com.lornetro.tracecli.CTraceBuffer buffer = pTracer.popTraceBuffer();
			buffer.appendMethodName("setFileSize");
			buffer.appendDescr("FileSize", pFileSize);
			pTracer.trace(this, (sbyte) 9, buffer);
			pTracer.pushTraceBuffer(buffer);
		}

		[LineNumberTable(new byte[] {159, 100, 162, 104})]
		protected internal virtual void setSadFsqFile(CSadFsqFile aSadFsqFile)
		{
			pSadFsqFile = aSadFsqFile;
		}
	}
}
