/*
 * Builds the T_ERR request, which carries only its type code, and reads back an error message in
 * two steps. getWaitedLength advances the shared pNumReply counter and picks the read size.
 * readReply then dispatches on the same counter. Step 0 reads two bytes and keeps the message
 * length from the second one; step 1 reads that many bytes as the message. The message is added as
 * an error to the sequence's sadfsq reply, whose status is then set to not OK whatever the text
 * says.
 */
using System;
using System.Text;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;

namespace com.lornetro.x3.comm.client.sadfsq
{

	using CBytesFacilities = com.lornetro.util.CBytesFacilities;
	using CCommException = com.lornetro.x3.comm.util.CCommException;

	/// <summary>
	/// 
	/// <ul>
	/// <ul>
	///   <li>
	///     Ligne <strong>0</strong> : EXA->SAD </br>
	///     <ul>
	///       <li>
	///         <strong>Pres - Abs -> Off-line OR Server process.</strong>
	///       </li>
	///     </ul>
	///   </li>
	///   <li>
	///     Ligne <strong>1</strong> : SAD->EXA </br>
	///     <ul>
	///       <li>
	///         <strong>Sans -> Client Sad Fsq.</strong>
	///       </li>
	///     </ul>
	///   </li>
	/// </ul>
	/// </ul>
	/// 
	/// <ul>
	/// <ul>
	///   <li>
	///     <strong>Request</strong></br>
	///     1) Longueur a suivre (1 bytes) : 01
	///     2) T_ERR              (1 byte)
	///   </li>
	///   <li>
	///     <strong>Reply</strong></br>
	///     1) longueur du message a suivre (1 bytes)) : 0xFF -> 255
	///     2) message
	///   </li>
	/// </ul>
	/// </ul>
	/// 
	/// </summary>
	internal class CSadFsqRequestTERR : CSadFsqRequest
	{

		/// <summary>
		/// Message length from the first reply, from 0 to 255, which sizes the second read. It
		/// stays 0 until readReplyA runs.
		/// </summary>
		private int pLenMess;

		/// <summary>
		/// Lecture en retour du nombre de byte a suivre
		/// </summary>
		internal virtual int readReplyA(byte[] aBuffer)
		{
			// Taken from the second of the two bytes read, unsigned, since the reply format gives
			// 0xFF as 255. The first byte is not examined.
			pLenMess = CBytesFacilities.unsignedByteToInt(aBuffer[1]);
			if (pTracer.traceLevelFilter(TRACE_READ_REP))
			{
				CTraceBuffer lTraceBuffer = pTracer.popTraceBuffer();
				lTraceBuffer.appendMethodName("readReplyA");
				lTraceBuffer.appendDescr("LenMess", pLenMess);
				pTracer.trace(this, TRACE_READ_REP, lTraceBuffer);
				pTracer.pushTraceBuffer(lTraceBuffer);
			}
			// Leaves the request not complete so the sequence performs the second read for the
			// message.
			setNotComplete();
			return getStatus();
		}

		/// <summary>
		/// Lecture en retour du message si erreur
		/// </summary>
		internal virtual int readReplyB(byte[] aBuffer)
		{
			// Decodes exactly pLenMess bytes from the start of the buffer with the platform
			// default encoding. A length of 0 gives an empty string, which is still recorded as an
			// error.
			string lMessage = Encoding.Default.GetString(aBuffer, 0, pLenMess);
			if (pTracer.traceLevelFilter(TRACE_READ_REP))
			{
				CTraceBuffer lTraceBuffer = pTracer.popTraceBuffer();
				lTraceBuffer.appendMethodName("readReplyB");
				lTraceBuffer.appendDescr("Mess", lMessage);
				pTracer.trace(this, TRACE_READ_REP, lTraceBuffer);
				pTracer.pushTraceBuffer(lTraceBuffer);
			}
			pSeq.getSadfsqReply().getMessages().addMessageError(lMessage);
			pSeq.getSadfsqReply().setStatusNOTOK();
			setComplete();
			return getStatus();
		}

		/// <returns> la chaine de diagnostique </returns>
		internal override string toStringDescr()
		{
			return base.toStringDescr();
		}

		internal CSadFsqRequestTERR(ITracer aTracer, CSequenceSadfsq aSeq) : base(aTracer, aSeq, T_ERR)
		{
			pLenMess = 0;
		}

		internal override byte[] buildBuffer140B()
		{
			// The request holds just the type code: an internal length of 1 and a 4-byte buffer
			// (zero byte, two-byte length, T_ERR).
			int lInternalLength = 1;
			int lExternalLength = 3 + lInternalLength;
			byte[] lBuffer = new byte[lExternalLength];
			int lOffset = 0;

			lBuffer[lOffset] = (byte)0x00;
			lOffset = lOffset + 1;
			lOffset = CBytesFacilities.appendShortInBuffer(lBuffer, lOffset, lInternalLength);
			lBuffer[lOffset] = (byte)T_ERR;
			lOffset = lOffset + 1;
			if (pTracer.traceLevelFilter(TRACE_BUILD_BUFFER))
			{
				CTraceBuffer lTraceBuffer = pTracer.popTraceBuffer();
				lTraceBuffer.appendMethodName("buildBuffer140");
				lTraceBuffer.appendDescr("Req[0]:0", SAD_NULL);
				lTraceBuffer.appendDescr("Req[1]+1:Longueur a suivre", lInternalLength);
				lTraceBuffer.appendDescr("Req[3]:T_ERR", T_ERR);
				pTracer.trace(this, TRACE_BUILD_BUFFER, lTraceBuffer);
				pTracer.pushTraceBuffer(lTraceBuffer);
			}
			return lBuffer;
		}

		internal override byte[] buildBuffer130()
		{
			// Same content with a one-byte length field, 3 bytes in all.
			int lInternalLength = 1;
			int lExternalLength = 2 + lInternalLength;
			byte[] lBuffer = new byte[lExternalLength];
			int lOffset = 0;

			lBuffer[lOffset] = (byte)0x00;
			lOffset = lOffset + 1;
			lOffset = CBytesFacilities.appendByteInBuffer(lBuffer, lOffset, lInternalLength);
			lBuffer[lOffset] = (byte)T_ERR;
			lOffset = lOffset + 1;
			if (pTracer.traceLevelFilter(TRACE_BUILD_BUFFER))
			{
				CTraceBuffer lTraceBuffer = pTracer.popTraceBuffer();
				lTraceBuffer.appendMethodName("buildBuffer130");
				lTraceBuffer.appendDescr("Req[0]:0", SAD_NULL);
				lTraceBuffer.appendDescr("Req[1]+1:Longueur a suivre", lInternalLength);
				lTraceBuffer.appendDescr("Req[3]:T_ERR", T_ERR);
				pTracer.trace(this, TRACE_BUILD_BUFFER, lTraceBuffer);
				pTracer.pushTraceBuffer(lTraceBuffer);
			}
			return lBuffer;
		}

		internal override int getWaitedLength()
		{
			// Must run before each readReply. The counter reaching 0 requests two bytes, reaching
			// 1 requests the announced message length, and any later value falls back to the base
			// class.
			pNumReply++;
			switch (pNumReply)
			{
				case 0:
					return 2;

				case 1:
					return pLenMess;

				default:
					return base.getWaitedLength();
			}
		}
		internal override int readReply(byte[] aBuffer)
		{
			// Dispatches on the counter set by getWaitedLength; a third read throws CANT_READ.
			switch (pNumReply)
			{
				case 0:
					return readReplyA(aBuffer);

				case 1:
					return readReplyB(aBuffer);

				default:
					throw new CCommException(CCommException.CANT_READ, "wrong NumReply=[" + pNumReply + "]");
			}
		}

		[Obsolete]
		public override string ToString()
		{
			return toStringDescr();
		}
	}

}
