/*
 * Builds a request that sends a command line in the slot where the TOUF request puts a file
 * descriptor, always with the read mode "r", and reads back a file number. Both buffer builders
 * use the same layouts as TOUF. They write request code 4, while the constructor passes 6 to the
 * base. On a successful reply the first byte becomes the file number, the sequence reply gets it
 * as its value, and the request is marked complete.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;

namespace com.lornetro.x3.comm.client.sadfsq
{
	
	
	internal class CSadFsqRequestTOUP:CSadFsqRequest
	{
		/// <summary>
		/// The 6 given to the base is not the code byte: both builders write 4 into the buffer.
		/// </summary>
		internal CSadFsqRequestTOUP(ITracer aTracer, CSequenceSadfsq aSeq, System.String aCommandLine):base(aTracer, aSeq, 6)
		{
			pCommandLine = aCommandLine;
			// The mode is fixed to the read mode; no constructor argument can change it.
			pOpenMode = CSadFsqRequestTOUF.MODE_READ;
		}
		public override System.String  toString()
		{
			return toStringDescr();
		}
		internal override System.String  toStringDescr()
		{
			// Unlike TOUF, the command line and the file number are left out of the description.
			return base.toStringDescr();
		}
		internal override byte[] buildBuffer140B()
		{
			try 
			{
				int lLenFileDescr = java.lang.String.instancehelper_length(pCommandLine);
				byte[] lFileDescrBB = java.lang.String.instancehelper_getBytes(pCommandLine, "UTF-8");
				int lLenOpenMode = java.lang.String.instancehelper_length(pOpenMode);
				byte[] lOpenModeBB = java.lang.String.instancehelper_getBytes(pOpenMode, "UTF-8");
				
				// Nine bytes cover the code byte and four two-byte fields. Example: a command line
				// of 10 ASCII characters with mode "r" gives 9+10+1 = 20, and a 23-byte array.
				int lLenOfFollowingData = 9 + lFileDescrBB.Length + lOpenModeBB.Length;
				int lTotalLength = 3 + lLenOfFollowingData;
				byte[] lRequest = new byte[lTotalLength];
				int lIdxBuffer = 0;
				lRequest[lIdxBuffer++] = 0;
				lIdxBuffer = CBytesFacilities.appendShortInBuffer(lRequest, lIdxBuffer, lLenOfFollowingData);
				lRequest[lIdxBuffer++] = 4;
				// As in TOUF, each block's size is its UTF-8 byte count plus 2, followed by its
				// character count.
				lIdxBuffer = CBytesFacilities.appendShortInBuffer(lRequest, lIdxBuffer, lFileDescrBB.Length + 2);
				lIdxBuffer = CBytesFacilities.appendShortInBuffer(lRequest, lIdxBuffer, lLenFileDescr);
				lIdxBuffer = CBytesFacilities.appendBytesInBuffer(lRequest, lIdxBuffer, lFileDescrBB);
				lIdxBuffer = CBytesFacilities.appendShortInBuffer(lRequest, lIdxBuffer, lOpenModeBB.Length + 2);
				lIdxBuffer = CBytesFacilities.appendShortInBuffer(lRequest, lIdxBuffer, lLenOpenMode);
				lIdxBuffer = CBytesFacilities.appendBytesInBuffer(lRequest, lIdxBuffer, lOpenModeBB);
				if (pTracer.traceLevelFilter(9))
				{
					CTraceBuffer lTr = pTracer.popTraceBuffer();
						lTr.appendMethodName("buildBuffer140B");
						lTr.appendDescr("Req[0]:0", 0);
						lTr.appendDescr("Req[1]+1:Longueur a suivre", lLenOfFollowingData);
						lTr.appendDescr("Req[3]:T_OUP", 4);
						lTr.appendDescr("Req[4]+1:sizeFileDDescr", lFileDescrBB.Length);
						lTr.appendDescr("Req[6]+1:nbCharFileDescr", lLenFileDescr);
						lTr.appendDescr("Req[7]+:FileDescr", new System.String[]{ java.lang.String.newhelper(lFileDescrBB, "UTF-8")});
						lTr.appendDescr("Req[n]+1:sizeFileMode", lOpenModeBB.Length);
						lTr.appendDescr("Req[n+2]+1:nbCharFileMode", lLenOpenMode);
						lTr.appendDescr("Req[n+4]+:OpenMode", new System.String[]{ java.lang.String.newhelper(lOpenModeBB, "UTF-8")}); 
						pTracer.trace(this, 9, lTr);
						pTracer.pushTraceBuffer(lTr);
				}
				return lRequest;
			}
			catch (System.Exception ex)
			{
				// Encoding failures are rethrown as a CANT_SEND communication error that carries
				// the cause.
				System.String lMessage = "Can't build buffer.";
				throw new CCommException(CCommException.CANT_SEND, ex, lMessage);
			}
		  }
		
		internal override int getWaitedLength()
		{
			// Incremented before the test; only the call that brings the counter to zero expects a
			// single byte, and later calls use the base length.
			pNumReply++;
			if (pNumReply == 0)
			{
				return 1;
			}
			return base.getWaitedLength();
		}
		
		internal override byte[] buildBuffer130()
		{
			// The command line length is the byte count in the default charset, while the mode
			// length is a character count read from the shared constant rather than pOpenMode.
			int lLenFileDescr = java.lang.String.instancehelper_getBytes(pCommandLine).Length;
			int lLenOpenMode = java.lang.String.instancehelper_length(CSadFsqRequestTOUF.MODE_READ);
			// One-byte lengths limit the whole following data to what a single byte can hold. The
			// command line is counted in the bytes of the default charset.
			int lLenOfFollowingData = 3 + lLenFileDescr + lLenOpenMode;
			// Example: a 10-byte command line with "r" gives 3+10+1 = 14 following bytes and a
			// 16-byte array.
			int lTotalLength = 2 + lLenOfFollowingData;
			byte[] lRequest = new byte[lTotalLength];
			
			int lIdxBuffer = 0;
			
			lRequest[lIdxBuffer++] = 0;
			lIdxBuffer = CBytesFacilities.appendBytesInBuffer(lRequest, lIdxBuffer, CBytesFacilities.intToOneByte(lLenOfFollowingData));
			lRequest[lIdxBuffer++] = 4;
			lIdxBuffer = CBytesFacilities.appendBytesInBuffer(lRequest, lIdxBuffer, CBytesFacilities.intToOneByte(lLenFileDescr));
			lIdxBuffer = CBytesFacilities.appendBytesInBuffer(lRequest, lIdxBuffer, java.lang.String.instancehelper_getBytes(pCommandLine));
			lIdxBuffer = CBytesFacilities.appendBytesInBuffer(lRequest, lIdxBuffer, CBytesFacilities.intToOneByte(lLenOpenMode));
			lIdxBuffer = CBytesFacilities.appendBytesInBuffer(lRequest, lIdxBuffer, java.lang.String.instancehelper_getBytes(CSadFsqRequestTOUF.MODE_READ));
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer lTr = pTracer.popTraceBuffer();
					lTr.appendMethodName("buildBuffer130");
					lTr.appendDescr("Req[0]:0", 0);
					lTr.appendDescr("Req[1]:Longueur a suivre", lLenOfFollowingData);
					lTr.appendDescr("Req[2]:T_OUP", 4);
					lTr.appendDescr("Req[3]:LenFileDescr", lLenFileDescr);
					lTr.appendDescr("Req+4:FileDescr", new System.String[]{ pCommandLine});
					lTr.appendDescr("Req[Req[3]+4]:LenFileMode", lLenOpenMode);
					lTr.appendDescr("Req+(Re[3]+5):OpenMode", new System.String[]{ CSadFsqRequestTOUF.MODE_READ});
					pTracer.trace(this, 9, lTr);
					pTracer.pushTraceBuffer(lTr);
			}
			return lRequest;
		}
		
		internal override int readReply(byte[] aBuffer)
		{
			// A set high bit means the server refused the request; unlike TOUF, the error byte
			// itself is not passed to setLogicalError.
			if ((aBuffer[0] & 0x0080) != 0)
			{
				setLogicalError();
			}
			else
			{
				// The clear high bit keeps the value between 0 and 127.
				pNumFile = new java.lang.Byte(aBuffer[0]).intValue();
				if (pTracer.traceLevelFilter(9))
				{
					CTraceBuffer lTr = pTracer.popTraceBuffer();
						lTr.appendMethodName("readReply");
						lTr.appendDescr("NumFile", pNumFile);
						pTracer.trace(this, 9, lTr);
						pTracer.pushTraceBuffer(lTr);
				}
				pSeq.getCommReply().getMessages().addMessageTechnic(CStringFacilities.sprintf("T_OUP (%s) request OK. file_num (%s)", pCommandLine, "" + pNumFile));
				pSeq.getCommReply().setStatusOK();
				// Reported as a decimal string after the status is set to OK, then the request is
				// marked complete.
				pSeq.getCommReply().setValue("" + pNumFile);
				setComplete();
			}
			return getStatus();
		}
		
		internal virtual int getNumFile()
		{
			return pNumFile;
		}
		
		private System.String pCommandLine = null;
		private System.String pOpenMode = null;
		/// <summary>
		/// Holds 0 until readReply succeeds; getNumFile returns it as it stands.
		/// </summary>
		private int pNumFile = 0;
	}
}
