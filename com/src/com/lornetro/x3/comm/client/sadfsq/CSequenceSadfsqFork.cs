/*
 * Runs a remote command through the SADFSQ protocol, then reads its output back with the read loop
 * inherited from CSequenceSadfsqFileGet. runSequenceSadfsq builds a TOUP request from the command
 * line and starts at order 300. After that reply, doCurrentReply copies the number from the TOUP
 * request into the sequence with setNumFile. calcNextOrder then repeats SLBF reads, adding each
 * read length to pLenRead, until a read returns zero or fewer bytes, which selects SFER.
 */
using System;

using IKVM.Attributes;

using System.Runtime.CompilerServices;

using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;
using SourceFileAttribute = IKVM.Attributes.SourceFileAttribute;

namespace com.lornetro.x3.comm.client.sadfsq
{
	[Implements(new string[]{"java.lang.Runnable"})]
	internal class CSequenceSadfsqFork : CSequenceSadfsqFileGet, java.lang.Runnable
	{
		internal const int ORDER_SADFSQ_FORK = 300;
		internal const string LIB_SADFSQ_FORK = "SADFSQ_FORK";
		private CSadFsqRequestTOUP pSadFsqRequestTOUP;
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 132, 98, 117})]
		public CSequenceSadfsqFork(com.lornetro.tracecli.ITracer aTracer, com.lornetro.x3.comm.util.ICommClient aCommClient, com.lornetro.x3.comm.protocol.ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout, int aBufferSize) : base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout, ISadfsqActivityListner.NO_LISTNER, aBufferSize)
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {159, 109, 98, 117, 108})]
		protected internal virtual com.lornetro.x3.comm.util.CCommReply runSequenceSadfsq(com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE connectionMode, string aUSER, string aPASSWD, string aCommandLine)
		{
			pSadFsqRequestTOUP = new CSadFsqRequestTOUP(pTracer, this, aCommandLine);
			// A fixed size of 2048 is set; the read loop here never compares against it and ends
			// on an empty read instead.
			setFileSize(2048);
			return base.runSequence(connectionMode, aUSER, aPASSWD, ORDER_SADFSQ_FORK, LIB_SADFSQ_FORK);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 112, 98, 176, 135})]
		protected internal override string order2String(int aOrder)
		{
			switch (aOrder)
			{
			case ORDER_SADFSQ_FORK:
				return LIB_SADFSQ_FORK;
			default:
				return base.order2String(aOrder);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 130, 130, 137, 139, 137, 227, 69, 190, 167, 109, 112, 174, 146, 109, 109, 115, 115, 125, 111, 205, 163})]
		internal override int calcNextOrder(int aCurrentOrder)
		{
			if (hasLogicalError())
				return base.calcNextOrder(aCurrentOrder);
			if (!isCurrentOrderComplete())
				return aCurrentOrder;
			switch (aCurrentOrder)
			{
			case ORDER_SADFSQ_FORK:
			{
				// Once the command order completes, reading starts with SLBF.
				return ORDER_SADFSQ_SLBF;
			}
			case ORDER_SADFSQ_SLBF:
			{
				int readLength = base.getCurrentSadFsqRequestSLBF().getReadLength();
				pLenRead += readLength;
				// Example: reads of 2048, 512 and then 0 bytes leave pLenRead at 2560, and the
				// third read selects SFER; any positive read returns order 8.
				int nextOrder = readLength <= 0 ? ORDER_SADFSQ_SFER : 8;
				if (pTracer.traceLevelFilter((sbyte) 1))
				{
					com.lornetro.tracecli.CTraceBuffer buffer = pTracer.popTraceBuffer();
					buffer.appendMethodName("calcNextOrder");
					buffer.appendDescr("FileSize", getFileSize());
					buffer.appendDescr("LenRead", pLenRead);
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
		[LineNumberTable(new byte[] {159, 119, 130, 213, 120, 131, 169})]
		protected internal override void doCurrentOrder()
		{
			switch (getOrderToSend())
			{
			case ORDER_SADFSQ_FORK:
			{
				// Only a newly sent order passes the TOUP request; repeated passes hand null to
				// sendSadFsqRequest.
				sendSadFsqRequest((CSadFsqRequest) (!isNewOrderToSend() ? (object) null : (object) pSadFsqRequestTOUP));
				break;
			}
			default:
				base.doCurrentOrder();
				break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		[LineNumberTable(new byte[] {159, 115, 66, 181, 105, 114, 131})]
		protected internal override int doCurrentReply(com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			switch (getOrderToSend())
			{
			case ORDER_SADFSQ_FORK:
			{
				// The number is taken from the TOUP request only after its reply has been read.
				int reply = readReplySadFsqRequest(aSegment);
				setNumFile(pSadFsqRequestTOUP.getNumFile());
				return reply;
			}
			default:
				return base.doCurrentReply(aSegment);
			}
		}

		[LineNumberTable(new byte[] {159, 107, 66, 104})]
		protected internal virtual void setSadFsqRequestTOUP(CSadFsqRequestTOUP aSadFsqRequestTOUP)
		{
			// Replaces the request that runSequenceSadfsq builds; a value set before that method
			// runs is overwritten by it.
			pSadFsqRequestTOUP = aSadFsqRequestTOUP;
		}
	}
}
