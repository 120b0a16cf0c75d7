/*
 * Builds and parses a file-write request. The constructor captures a file number and a slice of a
 * byte array. buildBuffer140B or buildBuffer130 frames that slice behind a small header, and
 * getWaitedLength and readReply then consume the single one-byte status reply. getWaitedLength
 * advances the pNumReply counter and readReply dispatches on that same counter, so for each reply
 * the two must be called in that order. A successful reply sets the sequence's reply status to OK,
 * adds a technical message with the written length and marks this request complete.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.client.sadfsq
{
	internal class CSadFsqRequestSEBF : CSadFsqRequest
	{
		private int pNumFile;

		/// <summary>
		/// The caller's array is stored as given, not copied. Only the slice that starts at
		/// pStartPos and is pLenToWrite bytes long is sent.
		/// </summary>
		private byte[] pBufferToWrite;

		private int pStartPos;

		private int pLenToWrite;

		internal CSadFsqRequestSEBF(ITracer aTracer, CSequenceSadfsq aSeq, int aNumFile, byte[] aBufferToWrite, int aStartPos, int aSize)
			: base(aTracer, aSeq, 5)
		{
			pNumFile = aNumFile;
			pBufferToWrite = aBufferToWrite;
			pStartPos = aStartPos;
			pLenToWrite = aSize;
			// The trace buffer is borrowed from the tracer and pushed back after tracing, and only
			// when level 9 tracing is enabled.
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				cTraceBuffer.appendDescr("NumFile", pNumFile);
				cTraceBuffer.appendDescr("StartPos", pStartPos);
				cTraceBuffer.appendDescr("LenToWrite", pLenToWrite);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		internal virtual int readReplyA(byte[] aBuffer)
		{
			// Bit 7 of the status byte flags a logical error. In that case no result is stored and
			// this method does not mark the request complete.
			if ((aBuffer[0] & 128) != 0)
			{
				setLogicalError();
			}
			else
			{
				setResult(aBuffer[0]);
				if (pTracer.traceLevelFilter(9))
				{
					CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName("readReplyA");
					cTraceBuffer.appendDescr("Result", getResult());
					pTracer.trace(this, 9, cTraceBuffer);
					pTracer.pushTraceBuffer(cTraceBuffer);
				}
				pSeq.getCommReply().getMessages().addMessageTechnic(CStringFacilities.sprintf("S_EBF request OK. WritedLength=[%s]", java.lang.String.valueOf(pLenToWrite)));
				pSeq.getCommReply().setStatusOK();
				setComplete();
			}
			return getStatus();
		}

		/// <summary>
		/// Sends the whole array, with start 0 and length aBufferToWrite.Length. A null array
		/// throws on .Length before the main constructor runs.
		/// </summary>
		internal CSadFsqRequestSEBF(ITracer aTracer, CSequenceSadfsq aSeq, int aNumFile, byte[] aBufferToWrite)
			: this(aTracer, aSeq, aNumFile, aBufferToWrite, 0, aBufferToWrite.Length)
		{
		}

		internal override byte[] buildBuffer140B()
		{
			// followLength counts the command byte plus the four-byte length field, not the data.
			// With pLenToWrite 10 the frame is 1 (file) + 2 (follow length) + 1 (command) + 4 + 10
			// = 18 bytes.
			int followLength = 5;
			int bufferLength = 3 + followLength + pLenToWrite;
			byte[] buffer = new byte[bufferLength];
			int pos = 0;
			pos = CBytesFacilities.appendByteInBuffer(buffer, pos, pNumFile);
			pos = CBytesFacilities.appendShortInBuffer(buffer, pos, followLength);
			buffer[pos++] = 8;
			pos = CBytesFacilities.appendIntInBuffer(buffer, pos, pLenToWrite);
			// The source array must hold at least pStartPos + pLenToWrite bytes. The copied data
			// fills the buffer to its end.
			ByteCodeHelper.arraycopy_primitive_1(pBufferToWrite, pStartPos, buffer, pos, pLenToWrite);
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("buildBuffer140B");
				cTraceBuffer.appendDescr("Req[0]:NumFile", pNumFile);
				cTraceBuffer.appendDescr("Req[1]+1:Longueur a suivre", followLength);
				cTraceBuffer.appendDescr("Req[3]:S_EBF", 8);
				cTraceBuffer.appendDescr("Req[4]+:LenToWrite", pLenToWrite);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return buffer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal override byte[] buildBuffer130()
		{
			int followLength = 5;
			// This is the same frame as buildBuffer140B, except the follow length is a single
			// byte. The header is therefore one byte shorter, so pLenToWrite 10 gives 17 bytes.
			int bufferLength = 2 + followLength + pLenToWrite;
			byte[] buffer = new byte[bufferLength];
			int pos = 0;
			pos = CBytesFacilities.appendByteInBuffer(buffer, pos, pNumFile);
			pos = CBytesFacilities.appendByteInBuffer(buffer, pos, followLength);
			buffer[pos++] = 8;
			pos = CBytesFacilities.appendIntInBuffer(buffer, pos, pLenToWrite);
			ByteCodeHelper.arraycopy_primitive_1(pBufferToWrite, pStartPos, buffer, pos, pLenToWrite);
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("buildBuffer130");
				cTraceBuffer.appendDescr("Req[0]:NumFile", pNumFile);
				cTraceBuffer.appendDescr("Req[1]:Longueur a suivre", followLength);
				cTraceBuffer.appendDescr("Req[2]:S_EBF", 8);
				cTraceBuffer.appendDescr("Req[3]+:LenToWrite", pLenToWrite);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return buffer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal override int getWaitedLength()
		{
			// The counter is incremented before the switch, so case 0 is reached only when it was
			// -1 before this call. Every later call falls back to the base length.
			pNumReply++;
			switch (pNumReply)
			{
			case 0:
				return 1;
			default:
				return base.getWaitedLength();
			}
		}

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int readReply(byte[] aBuffer)
		{
			// Only reply 0 is valid for this request. Any other counter value throws
			// CCommException with CANT_READ.
			switch (pNumReply)
			{
			case 0:
				return readReplyA(aBuffer);
			default:
			{
				string message = new StringBuilder().append("wrong NumReply=[").append(pNumReply).append("]")
					.toString();
				throw new CCommException(CCommException.CANT_READ, message);
			}
			}
		}

		internal override string toStringDescr()
		{
			StringBuilder stringBuilder = new StringBuilder(32).append(base.toStringDescr());
			CStringFacilities.addInStringDescr(stringBuilder, "NumFile", pNumFile);
			CStringFacilities.addInStringDescr(stringBuilder, "BufferSize", pLenToWrite);
			return stringBuilder.toString();
		}
	}
}
