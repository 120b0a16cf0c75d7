/*
 * Builds a T_PRM request that asks for one piece of information about a file, chosen by an info
 * id, and decodes a single five-byte reply. The id travels as one byte in both request layouts,
 * and infoIdToString turns it into a label for traces and the success message. getWaitedLength
 * advances pNumReply and asks for 5 bytes in phase 0, and readReply accepts only that phase, so
 * the request succeeds or fails in one read. On success the integer after the result byte becomes
 * both pInfo and the reply's value as decimal text.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;

namespace com.lornetro.x3.comm.client.sadfsq
{
  /// <summary> Class de requete du protocole binaire
	/// pour une requete T_PRM 
	/// </summary>
	public  class CSadFsqRequestTPRM:CSadFsqRequest
	{
		  /// <summary>
		  /// Info ids known to infoIdToString; any other id is still sent but labelled "???".
		  /// </summary>
		  internal const int INFO_SIZE = 8;
		  internal const System.String LIB_INFO_SIZE = "SIZE";
		  internal const int INFO_STAMP = 10;
		  internal const System.String LIB_INFO_STAMP = "STAMP";
		  private CSadFsqFile pSadFsqFile;
		  /// <summary>
		  /// Info id chosen at construction and written into both request layouts.
		  /// </summary>
		  private int pInfoId;
		  /// <summary>
		  /// Integer decoded from the reply; 0 until readReplyA succeeds.
		  /// </summary>
		  private int pInfo;
        /// <summary>
        /// The new modifier marks these as hiding any same-named inherited constants, so code
        /// reaching them through this class sees these values.
        /// </summary>
        public new const System.String LIB_T_EFF = "T_EFF";
        public new const System.String LIB_T_ERR = "T_ERR";
        public new const System.String LIB_T_INI = "T_INI";
        public new const System.String LIB_T_KUS = "T_KUS";
        public new const System.String LIB_T_OUF = "T_OUF";
        public new const System.String LIB_T_OUP = "T_OUP";
        public new const System.String LIB_T_OUS = "T_OUS";
        public new const System.String LIB_T_PAT = "T_PAT";
        public new const System.String LIB_T_PRM = "T_PRM";
        public new const byte S_DPL = 12;
        public new const byte S_EBF = 8;
        public new const byte S_ECH = 9;
        public new const byte S_FER = 1;
        public new const byte S_LBF = 5;
        public new const byte S_LCK = 13;
        public new const byte S_POS = 4;
        public new const byte S_TFF = 3;
        public new const byte S_VID = 2;
        public new const byte T_EFF = 10;
        public new const byte T_ERR = 6;
        public new const byte T_INI = 1;
        public new const byte T_KUS = 15;
        public new const byte T_OUF = 2;
        public new const byte T_OUP = 4;
        public new const byte T_OUS = 3;
        public new const byte T_PAT = 8;
        public new const byte T_PRM = 7;

		internal static System.String infoIdToString(int aInfoId)
		{
			// For example, 8 gives "SIZE", 10 gives "STAMP" and 7 gives "???".
			switch (aInfoId)
			{
				
			case INFO_SIZE: 
				return LIB_INFO_SIZE;
				
			case INFO_STAMP: 
				return LIB_INFO_STAMP;
				
			default: 
				return "???";
				
			}
		}


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual int readReplyA(byte[] aBuffer)
        {
            if (((aBuffer[0] & 128) != 0))
            {
                // The failing result byte is passed to setLogicalError; no integer is decoded, and
                // this branch sets no reply value and no completion.
                setLogicalError(aBuffer[0]);
            }
            else
            {
                setResult(aBuffer[0]);
                // The five bytes awaited in phase 0 leave four after the result byte, read from
                // offset 1 by bytesToInt.
                pInfo = com.lornetro.util.CBytesFacilities.bytesToInt(aBuffer, 1);
                if (base.pTracer.traceLevelFilter(1))
                {
                    com.lornetro.tracecli.CTraceBuffer buffer = base.pTracer.popTraceBuffer();
                    buffer.appendMethodName("readReplyA");
                    buffer.appendDescr("Result", getResult());
                    buffer.appendDescr(this.infoIdToString(), this.pInfo);
                    base.pTracer.trace(this, 1, buffer);
                    base.pTracer.pushTraceBuffer(buffer);
                }
                base.pSeq.getCommReply().getMessages().addMessageTechnic(com.lornetro.util.CStringFacilities.sprintf("T_PRM (%s) request OK. info:%s=(%s)", this.pSadFsqFile.buildFileDescr(), this.infoIdToString(), java.lang.String.valueOf(this.pInfo)));
                base.pSeq.getCommReply().setStatusOK();
                // The value is the decimal text of pInfo, e.g. 1024 gives "1024"; setComplete
                // follows because no further phase exists.
                base.pSeq.getCommReply().setValue(java.lang.String.valueOf(this.pInfo));
                setComplete();
            }
            return getStatus();
        }
		
		/// <summary>
		/// Label of this request's own id, used in traces and in the success message.
		/// </summary>
		internal virtual System.String infoIdToString()
		{
			return infoIdToString(pInfoId);
		}
		
		internal override System.String toStringDescr()
		{
			java.lang.StringBuilder buffer = new java.lang.StringBuilder(64);
			buffer.append(base.toStringDescr());
			buffer.append(pSadFsqFile.toStringDescr());
			return buffer.toString();
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal CSadFsqRequestTPRM(ITracer aTracer, CSequenceSadfsq aSeq, CSadFsqFile aSadFsqFile, int aInfoId)
            : base(aTracer, aSeq, 7)
        {
            this.pInfoId = aInfoId;
            this.pSadFsqFile = aSadFsqFile;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override byte[] buildBuffer140B()
        {
            string descr = pSadFsqFile.buildFileDescr();
            try
            {
                // size counts UTF-16 chars while fileDescrBuffer counts UTF-8 bytes; they differ
                // for non-ASCII text.
                var size = java.lang.String.instancehelper_length(descr);
                var fileDescrBuffer = java.lang.String.instancehelper_getBytes(descr, "UTF-8");
                // length counts every byte after the two-byte length field (code, info id, two
                // shorts and the descriptor); e.g. a 3-byte descriptor gives 9 and a 12-byte
                // buffer, filled exactly.
                var length = 6 + fileDescrBuffer.Length;
                var bufferLength = 3 + length;
                var buffer = new byte[bufferLength];
                var index = 0;
                // Layout: byte 0 is 0, bytes 1-2 length, byte 3 the code 7, byte 4 the info id,
                // bytes 5-6 the descriptor byte count plus 2, bytes 7-8 the char count, and from
                // byte 9 the UTF-8 descriptor.
                buffer[index++] = 0;
                index = com.lornetro.util.CBytesFacilities.appendShortInBuffer(buffer, index, length);
                buffer[index++] = 7;
                index = com.lornetro.util.CBytesFacilities.appendByteInBuffer(buffer, index, pInfoId);
                index = com.lornetro.util.CBytesFacilities.appendShortInBuffer(buffer, index, fileDescrBuffer.Length + 2);
                index = com.lornetro.util.CBytesFacilities.appendShortInBuffer(buffer, index, size);
                index = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(buffer, index, fileDescrBuffer);
                if (pTracer.traceLevelFilter(9))
                {
                    CTraceBuffer tracebuff = pTracer.popTraceBuffer();
                    tracebuff.appendMethodName("buildBuffer140B");
                    tracebuff.appendDescr("Req[0]:0", 0);
                    tracebuff.appendDescr("Req[1]+1:Longueur a suivre", length);
                    tracebuff.appendDescr("Req[3]:T_PRM", 7);
                    tracebuff.appendDescr("Req[4]:infoId", new String[] { infoIdToString(pInfoId) });
                    tracebuff.appendDescr("Req[5]+1:sizeFileDDescr", fileDescrBuffer.Length);
                    tracebuff.appendDescr("Req[7]+1:nbCharFileDescr", size);
                    tracebuff.appendDescr("Req[9]+:FileDescr", new String[] { java.lang.String.newhelper(fileDescrBuffer, "UTF-8") });
                    pTracer.trace(this, 9, tracebuff);
                    pTracer.pushTraceBuffer(tracebuff);
                }
                return buffer;
            }
            catch (global::System.Exception e)
            {
                // Any failure while encoding or filling the buffer surfaces as CANT_SEND with the
                // cause kept.
                throw new CCommException(CCommException.CANT_SEND, e, "Can't build buffer.");
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override byte[] buildBuffer130()
        {
            // This layout uses the default charset, one-byte fields and no try block, so encoding
            // failures propagate unwrapped.
            string fileDescr = pSadFsqFile.buildFileDescr();
            var length = java.lang.String.instancehelper_getBytes(fileDescr).Length;
            // One-byte length: 3 + descriptor bytes must fit in one byte, e.g. 30 bytes give 33 and
            // a 35-byte buffer, although four fixed bytes follow the length byte.
            var bufferLength = 3 + length;
            var fullBufferLength = 2 + bufferLength;
            var buffer = new byte[fullBufferLength];
            var index = 0;
            // Layout: byte 0 is 0, byte 1 bufferLength, byte 2 the code 7, byte 3 the info id,
            // byte 4 the descriptor byte count, and from byte 5 the descriptor; e.g. 4 bytes give
            // 7 and a 9-byte buffer filled to the end.
            buffer[index++] = 0;
            index = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(buffer, index, CBytesFacilities.intToOneByte(bufferLength));
            buffer[index++] = 7;
            index = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(buffer, index, com.lornetro.util.CBytesFacilities.intToOneByte(pInfoId));
            index = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(buffer, index, com.lornetro.util.CBytesFacilities.intToOneByte(length));
            index = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(buffer, index, java.lang.String.instancehelper_getBytes(fileDescr));
            if (pTracer.traceLevelFilter(1))
            {
                CTraceBuffer tracebuff = pTracer.popTraceBuffer();
                tracebuff.appendMethodName("buildBuffer130");
                tracebuff.appendDescr("Req[0]:0", 0);
                tracebuff.appendDescr("Req[1]:Longueur a suivre", bufferLength);
                tracebuff.appendDescr("Req[2]:T_PRM", 7);
                tracebuff.appendDescr("Req[3]:option", pInfoId);
                tracebuff.appendDescr("Req[5]+:FileDescr", new String[] { fileDescr });
                pTracer.trace(this, 1, tracebuff);
                pTracer.pushTraceBuffer(tracebuff);
            }
            return buffer;
        }

        internal virtual int getInfo()
        {
            return pInfo;
        }
		
		internal virtual int getInfoId()
		{
			return pInfoId;
		}
		
		internal virtual CSadFsqFile getSadFsqFile()
		{
			return pSadFsqFile;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override int getWaitedLength()
        {
            // The counter moves before the test, so 5 bytes (a result byte plus four integer
            // bytes) are asked for only on the call that brings pNumReply to 0; later calls defer
            // to the base.
            pNumReply++;
            if ((pNumReply == 0))
            {
               return 5;
            }
            return base.getWaitedLength();
        }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override int readReply(byte[] aBuffer)
		{
			// Any phase but 0 throws CANT_READ, since this reply has only one part.
			if ((pNumReply == 0))
			{
				return readReplyA(aBuffer);
			}
			else
			{
				System.String exceptionMessage = new java.lang.StringBuilder().append("wrong NumReply=[").append(pNumReply).append("]").toString();
				throw new CCommException(CCommException.CANT_READ, exceptionMessage);
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Obsolete()]
		public override System.String toString()
		{
			return toStringDescr();
		}
	}
}
