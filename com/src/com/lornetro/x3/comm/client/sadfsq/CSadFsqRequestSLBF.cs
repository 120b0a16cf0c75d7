/*
 * Builds and parses a buffered read of a numbered file. The request frame carries the number of
 * bytes wanted, and the reply arrives in three pieces: a one-byte status, a four-byte length, then
 * that many data bytes. getWaitedLength advances pNumReply and returns the size of the next piece,
 * and readReply dispatches on the same counter to readReplyA, readReplyB or readReplyC. A good
 * status, and a positive length, leave the request incomplete so the next piece is read.
 * readReplyC appends the data to the sequence's reply, adds to the transferred size, notifies the
 * activity listener and sets the reply status to OK.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using java.lang;
using System;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.client.sadfsq
{
	public class CSadFsqRequestSLBF : CSadFsqRequest
	{
		private int pNumFile;

		private int pLenToRead;

		/// <summary>
		/// This is the length announced in the second reply piece. It sets the size of the third
		/// read.
		/// </summary>
		private int pReadLength;

		/// <summary>
		/// Copied from the sequence at construction. In this class it is used only in trace output.
		/// </summary>
		private bool pHasTempFile;

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal virtual int readReplyA(byte[] aBuffer)
		{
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
				// The status is accepted, but the length and data pieces are still to come.
				setNotComplete();
			}
			return getStatus();
		}

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal virtual int readReplyB(byte[] aBuffer)
		{
			// Decodes the four-byte piece that getWaitedLength requested in case 1.
			pReadLength = CBytesFacilities.bytesToInt(aBuffer);
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("readReplyB");
				cTraceBuffer.appendDescr("ReadLength", pReadLength);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			// A zero or negative length ends the request here. No data is read, and no OK status
			// or technical message is set on the reply.
			if (pReadLength > 0)
			{
				setNotComplete();
			}
			else
			{
				setComplete();
			}
			return getStatus();
		}

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal virtual int readReplyC(byte[] aBuffer)
		{
			// The cast requires the sequence's reply to be a CSadfsqReply. The whole data piece is
			// appended as one binary value and counted in the sequence's transferred size.
			CSadfsqReply cSadfsqReply = (CSadfsqReply)pSeq.getCommReply();
			cSadfsqReply.addBinValue(aBuffer);
			pSeq.addToTranferedSize(aBuffer.Length);
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("readReplyC");
				cTraceBuffer.appendDescr("HasTempFile", pHasTempFile);
				cTraceBuffer.appendDescr("AddedBufferLength", aBuffer.Length);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			pSeq.callActivityListner();
			pSeq.getCommReply().getMessages().addMessageTechnic(CStringFacilities.sprintf("S_LBF request OK. ReadLength=[%s]", java.lang.String.valueOf(pReadLength)));
			pSeq.getCommReply().setStatusOK();
			setComplete();
			return getStatus();
		}

		internal override string toStringDescr()
		{
			StringBuilder stringBuilder = new StringBuilder(32).append(base.toStringDescr());
			CStringFacilities.addInStringDescr(stringBuilder, "NumFile", pNumFile);
			CStringFacilities.addInStringDescr(stringBuilder, "BufferSize", pLenToRead);
			return stringBuilder.toString();
		}

		internal CSadFsqRequestSLBF(ITracer aTracer, CSequenceSadfsqFile aSeq, int aNumFile, int aLenToRead)
			: base(aTracer, aSeq, 5)
		{
			pReadLength = 0;
			pHasTempFile = aSeq.hasTempFile();
			pNumFile = aNumFile;
			pLenToRead = aLenToRead;
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				cTraceBuffer.appendDescr("NumFile", pNumFile);
				cTraceBuffer.appendDescr("LenToRead", pLenToRead);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		internal override byte[] buildBuffer140B()
		{
			int followLength = 5;
			// Eight bytes: file number, two-byte follow length 5, command 5, four-byte requested
			// length. The frame carries no payload.
			int bufferLength = 3 + followLength;
			byte[] buffer = new byte[bufferLength];
			int pos = 0;
			pos = CBytesFacilities.appendByteInBuffer(buffer, pos, pNumFile);
			pos = CBytesFacilities.appendShortInBuffer(buffer, pos, followLength);
			buffer[pos++] = 5;
			pos = CBytesFacilities.appendIntInBuffer(buffer, pos, pLenToRead);
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("buildBuffer140B");
				cTraceBuffer.appendDescr("Req[0]:NumFile", pNumFile);
				cTraceBuffer.appendDescr("Req[1]+1:Longueur a suivre", followLength);
				cTraceBuffer.appendDescr("Req[3]:S_LBF", 5);
				cTraceBuffer.appendDescr("Req[4]+:LenToRead", pLenToRead);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return buffer;
		}

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal override byte[] buildBuffer130()
		{
			int followLength = 5;
			// Seven bytes, because the follow length is a single byte here.
			int bufferLength = 2 + followLength;
			byte[] buffer = new byte[bufferLength];
			int pos = 0;
			pos = CBytesFacilities.appendByteInBuffer(buffer, pos, pNumFile);
			pos = CBytesFacilities.appendByteInBuffer(buffer, pos, followLength);
			buffer[pos++] = 5;
			pos = CBytesFacilities.appendIntInBuffer(buffer, pos, pLenToRead);
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("buildBuffer130");
				cTraceBuffer.appendDescr("Req[0]:NumFile", pNumFile);
				cTraceBuffer.appendDescr("Req[1]:Longueur a suivre", followLength);
				cTraceBuffer.appendDescr("Req[2]:S_LBF", 5);
				cTraceBuffer.appendDescr("Req[3]+:LenToRead", pLenToRead);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return buffer;
		}

		internal virtual int getReadLength()
		{
			return pReadLength;
		}

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int getWaitedLength()
		{
			// Starting from -1, successive calls return 1, 4, then pReadLength, and a fourth call
			// goes to the base length. The third size is only known after readReplyB has run.
			pNumReply++;
			switch (pNumReply)
			{
			case 0:
				return 1;
			case 1:
				return 4;
			case 2:
				return pReadLength;
			default:
				return base.getWaitedLength();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal override int readReply(byte[] aBuffer)
		{
			// Must follow getWaitedLength for the same piece, since both use pNumReply. A counter
			// outside 0 to 2 throws CCommException with CANT_READ.
			switch (pNumReply)
			{
			case 0:
				return readReplyA(aBuffer);
			case 1:
				return readReplyB(aBuffer);
			case 2:
				return readReplyC(aBuffer);
			default:
			{
				string message = new StringBuilder().append("wrong NumReply=[").append(pNumReply).append("]")
					.toString();
				throw new CCommException(CCommException.CANT_READ, message);
			}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public override string toString()
		{
			return toStringDescr();
		}
	}
}
