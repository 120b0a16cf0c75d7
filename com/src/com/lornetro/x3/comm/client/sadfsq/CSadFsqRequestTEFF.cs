/*
 * Builds the T_EFF request, which carries one file descriptor taken from the CSadFsqFile given at
 * construction, and reads its single reply byte. The sequence first calls getWaitedLength to learn
 * how many bytes to read, then passes those bytes to readReply. Both methods share the pNumReply
 * counter, so each readReply must be preceded by a getWaitedLength call. buildBuffer140B writes
 * two-byte length fields, UTF-8 bytes and an extra character count; buildBuffer130 uses the
 * platform default encoding and sends no character count. A reply byte with the high bit clear
 * records an OK status and a technical message on the sequence's comm reply.
 */
using System;
using System.Text;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;

namespace com.lornetro.x3.comm.client.sadfsq
{

	using CBytesFacilities = com.lornetro.util.CBytesFacilities;
	using CStringFacilities = com.lornetro.util.CStringFacilities;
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
	///         <strong>Iso-8859-1 -> UTF-8 .</strong>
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
	///     1) Longueur a suivre (2 bytes)</br>
	///     2) T_EFF             (1 byte)</br>
	///     3) Taille en byte du FileDescr (2 bytes)</br>
	///     4) Taille en char du FileDescr (2 bytes)</br>
	///     5) FileDescr</br>
	///   </li>
	///   <li>
	///     <strong>Reply</strong></br>
	///     1) code reponse ( -1 nok, 0 ok)
	///   </li>
	/// </ul>
	/// </ul>
	/// 
	/// </summary>
	internal class CSadFsqRequestTEFF : CSadFsqRequest
	{

		/// <summary>
		/// Source of the descriptor. buildFileDescr is called again by each buffer builder and by
		/// the OK message; the result is not cached.
		/// </summary>
		private readonly CSadFsqFile pSadFsqFile;

		internal virtual int readReplyA(byte[] aBuffer)
		{
			// A set high bit means the server sent a negative code, such as the -1 the reply
			// format uses for failure. In that case only a logical error is recorded, with no
			// reply status and no message.
			if ((aBuffer[0] & 128) != 0)
			{
				setLogicalError();
			}
			else
			{
				// Only codes 0 to 127 reach this point, so the stored result is never negative.
				setResult(aBuffer[0]);
				if (pTracer.traceLevelFilter(1))
				{
					CTraceBuffer lTraceBuffer = pTracer.popTraceBuffer();

					lTraceBuffer.appendMethodName("readReplyA");
					lTraceBuffer.appendDescr("Result", getResult());
					pTracer.trace(this, 1, lTraceBuffer);
					pTracer.pushTraceBuffer(lTraceBuffer);
				}
				// Success is reported on the comm reply, not on the sadfsq reply that the T_ERR
				// request writes to.
				pSeq.getCommReply().getMessages().addMessageTechnic(CStringFacilities.sprintf("T_EFF (%s) request OK. ", pSadFsqFile.buildFileDescr()));
				pSeq.getCommReply().setStatusOK();
				setComplete();
			}
			return getStatus();
		}

		/// <returns> la chaine de diagnostique </returns>
		internal override string toStringDescr()
		{
			java.lang.StringBuilder lStringBuilder = new java.lang.StringBuilder(64);

			// Appends the file's own description after the base request description.
			lStringBuilder.append(base.toStringDescr());
			lStringBuilder.append(pSadFsqFile.toStringDescr());
			return lStringBuilder.ToString();
		}

		internal CSadFsqRequestTEFF(ITracer aTracer, CSequenceSadfsq aSeq, CSadFsqFile aSadFsqFile) : base(aTracer, aSeq, 7)
		{
			pSadFsqFile = aSadFsqFile;
		}

		internal override byte[] buildBuffer140B()
		{
			string lFileDescr = pSadFsqFile.buildFileDescr();
			try
			{
				// Counts UTF-16 chars, not bytes. For a descriptor "é" this is 1 while the UTF-8
				// form below is 2 bytes, and both numbers are sent.
				int lSizeInChar = lFileDescr.Length;
				byte[] lSADFileDescrAscii = Encoding.UTF8.GetBytes(lFileDescr);
				// Covers the type byte, two two-byte size fields, the descriptor and one more
				// byte. With "AB" it is 8 and the buffer is 11 bytes, but the fields below fill
				// only 10, so the last byte stays zero.
				int lInternalLen = 6 + lSADFileDescrAscii.Length;
				int lExternalLen = 3 + lInternalLen;
				byte[] lBuffer = new byte[lExternalLen];
				int lOffset = 0;

				lBuffer[lOffset] = (byte)0x00;
				lOffset = lOffset + 1;
				lOffset = CBytesFacilities.appendShortInBuffer(lBuffer, lOffset, lInternalLen);
				lBuffer[lOffset] = (byte)T_EFF;
				lOffset = lOffset + 1;
				// Sends the encoded length plus 2, so "AB" gives 4, while the trace below logs the
				// bare length 2.
				lOffset = CBytesFacilities.appendShortInBuffer(lBuffer, lOffset, lSADFileDescrAscii.Length + 2);
				lOffset = CBytesFacilities.appendShortInBuffer(lBuffer, lOffset, lSizeInChar);
				lOffset = CBytesFacilities.appendBytesInBuffer(lBuffer, lOffset, lSADFileDescrAscii);
				if (pTracer.traceLevelFilter(TRACE_BUILD_BUFFER))
				{
					CTraceBuffer lTraceBuffer = pTracer.popTraceBuffer();
					lTraceBuffer.appendMethodName("buildBuffer140B");
					lTraceBuffer.appendDescr("Req[0]:0", SAD_NULL);
					lTraceBuffer.appendDescr("Req[1]+1:Longueur a suivre", lInternalLen);
					lTraceBuffer.appendDescr("Req[3]:T_EFF", T_EFF);
					lTraceBuffer.appendDescr("Req[4]+1:sizeFileDDescr", lSADFileDescrAscii.Length);
					lTraceBuffer.appendDescr("Req[6]+1:nbCharFileDescr", lSizeInChar);
					lTraceBuffer.appendDescr("Req[8]+:FileDescr", Encoding.UTF8.GetString(lSADFileDescrAscii));
					pTracer.trace(this, TRACE_BUILD_BUFFER, lTraceBuffer);
					pTracer.pushTraceBuffer(lTraceBuffer);
				}
				return lBuffer;
			}
			catch (Exception e)
			{
				// Any exception raised while building is rethrown as CANT_SEND, with the original
				// kept as its cause.
				throw new CCommException(CCommException.CANT_SEND, e, "Can't build buffer.");
			}
		}

		internal override byte[] buildBuffer130()
		{
			string lFileDescr = pSadFsqFile.buildFileDescr();
			// This layout has no try/catch, so exceptions here reach the caller unwrapped.
			byte[] lFileDescrBytes = Encoding.Default.GetBytes(lFileDescr);
			// Counts the Encoding.Default bytes, which may exceed the char count.
			int lExternalLen = 3 + lFileDescrBytes.Length;
			// Two bytes beyond the external length. A 2-byte descriptor gives an external length
			// of 5 and a 7-byte buffer.
			int lBufferLength = 2 + lExternalLen;
			byte[] lBuffer = new byte[lBufferLength];
			int lOffset = 0;

			lBuffer[lOffset] = (byte)0x00;
			lOffset = lOffset + 1;
			lOffset = CBytesFacilities.appendBytesInBuffer(lBuffer, lOffset, CBytesFacilities.intToOneByte(lExternalLen));
			lBuffer[lOffset] = (byte)T_EFF;
			lOffset = lOffset + 1;
			// Only the descriptor's byte length is sent here, with no character count.
			lOffset = CBytesFacilities.appendBytesInBuffer(lBuffer, lOffset, CBytesFacilities.intToOneByte(lFileDescrBytes.Length));
			lOffset = CBytesFacilities.appendBytesInBuffer(lBuffer, lOffset, lFileDescrBytes);
			if (pTracer.traceLevelFilter(1))
			{
				CTraceBuffer lTraceBuffer = pTracer.popTraceBuffer();
				lTraceBuffer.appendMethodName("buildBuffer130");
				lTraceBuffer.appendDescr("Req[0]:0", SAD_NULL);
				lTraceBuffer.appendDescr("Req[1]:Longueur a suivre", lExternalLen);
				lTraceBuffer.appendDescr("Req[2]:T_EFF", T_EFF);
				// Logs the descriptor string, not its encoded bytes.
				lTraceBuffer.appendDescr("Req[3]+:FileDescr", lFileDescr);
				pTracer.trace(this, 1, lTraceBuffer);
				pTracer.pushTraceBuffer(lTraceBuffer);
			}
			return lBuffer;
		}

		/// <returns> CSadFsqFile </returns>
		internal virtual CSadFsqFile getSadFsqFile()
		{
			return pSadFsqFile;
		}

		internal override int getWaitedLength()
		{
			// The counter must move from -1 to 0 here to request the single one-byte reply. Any
			// later call falls back to the base class length.
			pNumReply++;
			if (pNumReply == 0)
			{
				return 1;
			}
			return base.getWaitedLength();
		}
		internal override int readReply(byte[] aBuffer)
		{
			// Only reply step 0 is valid. Any other counter value means getWaitedLength ran an
			// unexpected number of times, and the read fails with CANT_READ.
			if (pNumReply == 0)
			{
				return readReplyA(aBuffer);
			}
			throw new CCommException(CCommException.CANT_READ, "wrong NumReply=[" + pNumReply + "]");
		}

		[Obsolete]
		public override string ToString()
		{
			return toStringDescr();
		}
	}

}
