/*
 * Builds and parses a one-command close request for a numbered file. buildBuffer140B or
 * buildBuffer130 produces the frame, getWaitedLength asks for one status byte, and readReply
 * records that byte and marks the request complete. Unlike the other requests, readReply does not
 * check pNumReply, so whatever buffer it is given is read as the status byte.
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
	internal class CSadFsqRequestSFER : CSadFsqRequest
	{
		private int pNumFile;

		internal override string toStringDescr()
		{
			StringBuilder stringBuilder = new StringBuilder(32).append(base.toStringDescr());
			CStringFacilities.addInStringDescr(stringBuilder, "NumFile", pNumFile);
			return stringBuilder.toString();
		}

		internal CSadFsqRequestSFER(ITracer aTracer, CSequenceSadfsq aSeq, int aNumFile)
			: base(aTracer, aSeq, 1)
		{
			pNumFile = aNumFile;
		}

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal override byte[] buildBuffer140B()
		{
			int followLength = 1;
			// The frame is the file number, a two-byte follow length of 1, then command byte 1,
			// four bytes in all.
			int bufferLength = 3 + followLength;
			byte[] buffer = new byte[bufferLength];
			int pos = 0;
			pos = CBytesFacilities.appendByteInBuffer(buffer, pos, pNumFile);
			pos = CBytesFacilities.appendShortInBuffer(buffer, pos, followLength);
			buffer[pos++] = 1;
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("buildBuffer140B");
				cTraceBuffer.appendDescr("Req[0]:NumFile", pNumFile);
				cTraceBuffer.appendDescr("Req[1]+1:Longueur a suivre", followLength);
				cTraceBuffer.appendDescr("Req[3]:S_FER", 1);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return buffer;
		}

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override byte[] buildBuffer130()
		{
			int followLength = 1;
			// Three bytes: the file number, a one-byte follow length, then command byte 1.
			int bufferLength = 2 + followLength;
			byte[] buffer = new byte[bufferLength];
			int pos = 0;
			pos = CBytesFacilities.appendBytesInBuffer(buffer, pos, CBytesFacilities.intToOneByte(pNumFile));
			pos = CBytesFacilities.appendBytesInBuffer(buffer, pos, CBytesFacilities.intToOneByte(followLength));
			buffer[pos++] = 1;
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("buildBuffer130");
				cTraceBuffer.appendDescr("Req[0]:NumFile", pNumFile);
				cTraceBuffer.appendDescr("Req[1]:Longueur a suivre", followLength);
				cTraceBuffer.appendDescr("Req[2]:S_FER", 1);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return buffer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal override int getWaitedLength()
		{
			// The counter is incremented first, so the one-byte length is returned only when the
			// counter was -1 before this call. Otherwise the base length is used.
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
			// A status byte with bit 7 set becomes a logical error. Otherwise the byte is stored
			// as the result and shown in the technical message.
			if ((aBuffer[0] & 128) != 0)
			{
				setLogicalError();
			}
			else
			{
				setResult(aBuffer[0]);
				pSeq.getCommReply().getMessages().addMessageTechnic(CStringFacilities.sprintf("S_FER request OK. file closed [%s]", getResultInString()));
				pSeq.getCommReply().setStatusOK();
				setComplete();
			}
			return getStatus();
		}

		[Obsolete]
		public override string toString()
		{
			return toStringDescr();
		}
	}
}
