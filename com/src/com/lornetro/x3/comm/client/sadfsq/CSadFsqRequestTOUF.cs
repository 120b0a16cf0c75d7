/*
 * Builds a sequential-file open request and reads back the file number the server assigns. The
 * constructor stores a file object and an open mode. One of two buffer builders then encodes them:
 * buildBuffer140B writes two-byte lengths and UTF-8 text, and buildBuffer130 writes one-byte
 * lengths and default-charset bytes. Both put a zero byte, the length of the data that follows,
 * and request code 2 first. On success readReply stores the file number, puts it in the sequence
 * reply as its value and marks the request complete.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
namespace com.lornetro.x3.comm.client.sadfsq
{
	
	
	public class CSadFsqRequestTOUF:CSadFsqRequest
	{
		/// <summary>
		/// The 2 handed to the base is the same value written as the request code byte in both
		/// buffer formats.
		/// </summary>
		internal CSadFsqRequestTOUF(ITracer aTracer, CSequenceSadfsq aSeq, CSadFsqFile aSadFsqFile, System.String aOpenMode):base(aTracer, aSeq, 2)
		{
			pSadFsqFile = aSadFsqFile;
			pOpenMode = aOpenMode;
		}
		public override System.String  toString()
		{
			return toStringDescr();
		}
		internal override System.String  toStringDescr()
		{
			// Adds the file's own description and the current file number to the base description,
			// so the number reads 0 before a reply arrives.
			java.lang.StringBuilder sb = new java.lang.StringBuilder(64);
			sb.append(base.toStringDescr());
			sb.append(pSadFsqFile.toStringDescr());
			CStringFacilities.addInStringDescr(sb, "NumFile", pNumFile);
			return sb.toString();
		}
		/// <summary>
		/// Layout: byte 0 is zero, then a two-byte length of the following data, the code byte 2,
		/// then two blocks (descriptor, then open mode), each a two-byte size, a two-byte character
		/// count and the UTF-8 bytes.
		/// </summary>
		internal override byte[] buildBuffer140B()
		{
			System.String lFileDescr = pSadFsqFile.buildFileDescr();
			try 
			{
				int lLenFileDescr = java.lang.String.instancehelper_length(lFileDescr);
				byte[] lFileDescrBB = java.lang.String.instancehelper_getBytes(lFileDescr, "UTF-8");
				int lLenFileMode = java.lang.String.instancehelper_length(pOpenMode);
				byte[] lOpenModeBB = java.lang.String.instancehelper_getBytes(pOpenMode, "UTF-8");
				// Nine bytes beyond the text: the code byte plus four two-byte fields. Example:
				// descriptor "abc" and mode "rw" give 9+3+2 = 14, and adding the zero byte and the
				// two-byte length makes a 17-byte array.
				int lLenOfFollowingData = 9 + lFileDescrBB.Length + lOpenModeBB.Length;
				int lTotalLength = 3 + lLenOfFollowingData;
				byte[] lRequest = new byte[lTotalLength];
				int lIdxBuffer = 0;
				lRequest[lIdxBuffer++] = 0;
				lIdxBuffer = CBytesFacilities.appendShortInBuffer(lRequest, lIdxBuffer, lLenOfFollowingData);
				lRequest[lIdxBuffer++] = 2;
				// The size field holds the UTF-8 byte count plus 2 and is followed by the
				// character count; the two counts differ for non-ASCII text.
				lIdxBuffer = CBytesFacilities.appendShortInBuffer(lRequest, lIdxBuffer, lFileDescrBB.Length + 2);
				lIdxBuffer = CBytesFacilities.appendShortInBuffer(lRequest, lIdxBuffer, lLenFileDescr);
				lIdxBuffer = CBytesFacilities.appendBytesInBuffer(lRequest, lIdxBuffer, lFileDescrBB);
				lIdxBuffer = CBytesFacilities.appendShortInBuffer(lRequest, lIdxBuffer, lOpenModeBB.Length + 2);
				lIdxBuffer = CBytesFacilities.appendShortInBuffer(lRequest, lIdxBuffer, lLenFileMode);
				lIdxBuffer = CBytesFacilities.appendBytesInBuffer(lRequest, lIdxBuffer, lOpenModeBB);
				if (pTracer.traceLevelFilter(9))
				{
					CTraceBuffer lTr = pTracer.popTraceBuffer();
						lTr.appendMethodName("buildBuffer140B");
						lTr.appendDescr("Req[0]:0", 0);
						lTr.appendDescr("Req[1]+1:Longueur a suivre", lLenOfFollowingData);
						lTr.appendDescr("Req[3]:T_OUF", 2);
						lTr.appendDescr("Req[4]+1:sizeFileDDescr", lFileDescrBB.Length);
						lTr.appendDescr("Req[6]+1:nbCharFileDescr", lLenFileDescr);
						lTr.appendDescr("Req[7]+:FileDescr", new System.String[]{ java.lang.String.newhelper(lFileDescrBB, "UTF-8")});
						lTr.appendDescr("Req[n]+1:sizeFileMode", lOpenModeBB.Length);
						lTr.appendDescr("Req[n+2]+1:nbCharFileMode", lLenFileMode);
						lTr.appendDescr("Req[n+4]+:OpenMode", new System.String[]{ java.lang.String.newhelper(lOpenModeBB, "UTF-8")});
						pTracer.trace(this, 9, lTr);
						pTracer.pushTraceBuffer(lTr);
				}
				return lRequest;
			}
			catch (System.Exception ex)
			{
				// Any failure while encoding, such as an unknown charset name, is rethrown as a
				// CANT_SEND communication error that carries the cause.
				System.String lMessage = "Can't build buffer.";
				throw new CCommException(CCommException.CANT_SEND, ex, lMessage);
			}
		  }
		
		internal override int getWaitedLength()
		{
			// The counter is incremented before the test, so a one-byte reply is expected only on
			// the call where it reaches zero; otherwise the base decides the length.
			pNumReply++;
			if (pNumReply == 0)
			{
				return 1;
			}
			return base.getWaitedLength();
		}
		
		internal override byte[] buildBuffer130()
		{
			System.String lFileDescr = pSadFsqFile.buildFileDescr();
			int lLenFileDescr = java.lang.String.instancehelper_getBytes(lFileDescr).Length;
			int lLenFileMode = java.lang.String.instancehelper_length(pOpenMode);
			// The older format counts only the code byte and two one-byte lengths, 3 bytes, on top
			// of the raw text. Each length must fit in one byte; the descriptor is counted in the
			// bytes of the default charset.
			int lLenOfFollowingData = 3 + lLenFileDescr + lLenFileMode;
			// Example: descriptor "abc" and mode "r" give 3+3+1 = 7 following bytes and a 9-byte
			// array whose second byte is 7.
			int lTotalLength = 2 + lLenOfFollowingData;
			byte[] lRequest = new byte[lTotalLength];
			
			int lIdxBuffer = 0;
			
			lRequest[lIdxBuffer++] = 0;
			lIdxBuffer = CBytesFacilities.appendBytesInBuffer(lRequest, lIdxBuffer, CBytesFacilities.intToOneByte(lLenOfFollowingData));
			lRequest[lIdxBuffer++] = 2;
			lIdxBuffer = CBytesFacilities.appendBytesInBuffer(lRequest, lIdxBuffer, CBytesFacilities.intToOneByte(lLenFileDescr));
			lIdxBuffer = CBytesFacilities.appendBytesInBuffer(lRequest, lIdxBuffer, java.lang.String.instancehelper_getBytes(lFileDescr));
			lIdxBuffer = CBytesFacilities.appendBytesInBuffer(lRequest, lIdxBuffer, CBytesFacilities.intToOneByte(lLenFileMode));
			lIdxBuffer = CBytesFacilities.appendBytesInBuffer(lRequest, lIdxBuffer, java.lang.String.instancehelper_getBytes(pOpenMode));
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer lTr = pTracer.popTraceBuffer();
					lTr.appendMethodName("buildBuffer130");
					lTr.appendDescr("Req[0]:0", 0);
					lTr.appendDescr("Req[1]:Longueur a suivre", lLenOfFollowingData);
					lTr.appendDescr("Req[2]:T_OUF", 2);
					lTr.appendDescr("Req[3]:LenFileDescr", lLenFileDescr);
					lTr.appendDescr("Req+4:FileDescr", new System.String[]{ lFileDescr});
					lTr.appendDescr("Req[Req[3]+4]:LenFileMode", lLenFileMode);
					lTr.appendDescr("Req+(Re[3]+5):OpenMode", new System.String[]{ pOpenMode});
					pTracer.trace(this, 9, lTr);
					pTracer.pushTraceBuffer(lTr);
			}
			return lRequest;
		}
		
		internal override int readReply(byte[] aBuffer)
		{
			// A set high bit in the first reply byte marks a server-side error, and that byte is
			// handed to setLogicalError; the reply value is left unset.
			if ((aBuffer[0] & 0x0080) != 0)
			{
				setLogicalError(aBuffer[0]);
			}
			else
			{
				// With the high bit clear the byte is in the range 0 to 127 and is kept as the
				// file number.
				pNumFile = new java.lang.Byte(aBuffer[0]).intValue();
				if (pTracer.traceLevelFilter(9))
				{
					CTraceBuffer lTr = pTracer.popTraceBuffer();
						lTr.appendMethodName("readReply");
						lTr.appendDescr("NumFile", pNumFile);
						pTracer.trace(this, 9, lTr);
						pTracer.pushTraceBuffer(lTr);
				}
				pSeq.getCommReply().getMessages().addMessageTechnic(CStringFacilities.sprintf("T_OUF (%s) request OK. file_num (%s)", pSadFsqFile.buildFileDescr(), "" + pNumFile));
				pSeq.getCommReply().setStatusOK();
				// The file number goes to the sequence reply as a decimal string, after the status
				// has been set to OK.
				pSeq.getCommReply().setValue("" + pNumFile);
				setComplete();
			}
			return getStatus();
		}
		
		internal virtual int getNumFile()
		{
			return pNumFile;
		}
		
		internal virtual CSadFsqFile getSadFsqFile()
		{
			return pSadFsqFile;
		}
		/// <summary>
		/// Open-mode texts sent as they stand; the TOUP request also reads MODE_READ.
		/// </summary>
		internal const System.String MODE_READ = "r";
		internal const System.String MODE_READ_WRITE = "rw";
		internal const System.String MODE_WRITE = "w";
		private CSadFsqFile pSadFsqFile = null;
		private System.String pOpenMode = null;
		/// <summary>
		/// Stays 0 until a successful reply has been read.
		/// </summary>
		private int pNumFile = 0;
	}
}
