/*
 * Builds a T_PAT request for a file descriptor in one of two binary layouts and decodes the reply
 * in three phases. Before each read, getWaitedLength advances pNumReply and returns how many bytes
 * to wait for. readReply then dispatches on that same counter, so the two must be called in that
 * order. Phase 0 reads a one-byte result, phase 1 a one-byte length kept in pReadLength, and phase
 * 2 that many bytes, which become the reply's value. A result byte with its high bit set instead
 * sets a logical error and skips setNotComplete.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;

namespace com.lornetro.x3.comm.client.sadfsq
{
	internal class CSadFsqRequestTPAT : CSadFsqRequest
{
	   /// <summary>
	   /// File whose descriptor is encoded in both request layouts and named in the success
	   /// message.
	   /// </summary>
	   private CSadFsqFile pSadFsqFile;
	   /// <summary>
	   /// Byte count of the phase-2 payload: 0 from construction, set by readReplyB, returned by
	   /// getWaitedLength for phase 2.
	   /// </summary>
	   private int pReadLength;
	   [MethodImpl(MethodImplOptions.NoInlining)]
       internal virtual int readReplyA(byte[] aBuffer)
       {
         // The high bit of the result byte marks a logical error, e.g. 0x81; values 0x00 to 0x7F
         // are stored as the result.
         if (((aBuffer[0] & 128) != 0))
         {
           setLogicalError();
         }
         else
         {
           setResult(aBuffer[0]);
           if (pTracer.traceLevelFilter(1))
           {
             // Borrows a trace buffer from the tracer and pushes it back once traced; the level
             // filter skips this work when level 1 is not traced.
             CTraceBuffer buffer = pTracer.popTraceBuffer();
             buffer.appendMethodName(@"readReplyA");
             buffer.appendDescr(@"Result", getResult());
             pTracer.trace(this, 1, buffer);
             pTracer.pushTraceBuffer(buffer);
           }
           
           // Only the success branch asks for more input, leading on to the length byte of phase
           // 1.
           setNotComplete();
         }
         return getStatus();
       }
	   
	   [MethodImpl(MethodImplOptions.NoInlining)]
       internal virtual int readReplyB(byte[] aBuffer)
       {
         // The sbyte cast makes bytes 0x80 to 0xFF negative, e.g. 200 becomes -56, so only 1 to
         // 127 announce a payload.
         pReadLength = (sbyte) aBuffer[0];
         if (pTracer.traceLevelFilter(9))
         {
           CTraceBuffer buffer = pTracer.popTraceBuffer();
           buffer.appendMethodName(@"readReplyB");
           buffer.appendDescr(@"ReadLength", pReadLength);
           pTracer.trace(this, 9, buffer);
           pTracer.pushTraceBuffer(buffer);
         }
         
         // A zero or negative length marks the request complete here instead of asking for a
         // phase-2 payload.
         if ((pReadLength > 0))
         {
           setNotComplete();
         }
         else
         {
           setComplete();
         }
         return getStatus();
       }
	   
       [MethodImpl(MethodImplOptions.NoInlining)]
       internal virtual int readReplyC(byte[] aBuffer)
       {
         if (pTracer.traceLevelFilter(9))
         {
           CTraceBuffer buffer = pTracer.popTraceBuffer();
           buffer.appendMethodName(@"readReplyC");
           buffer.appendDescr(@"AddedBufferLength", aBuffer.Length);
           pTracer.trace(this, 9, buffer);
           pTracer.pushTraceBuffer(buffer);
         }
         
         pSeq.getCommReply().getMessages().addMessageTechnic(CStringFacilities.sprintf(@"T_PAT (%s) request OK. ", pSadFsqFile.buildFileDescr()));
         pSeq.getCommReply().setStatusOK();
         // The whole phase-2 buffer is decoded with the platform default charset into the reply
         // value.
         pSeq.getCommReply().setValue(java.lang.String.newhelper(aBuffer));
         setComplete();
         return getStatus();
       }
	   
        [MethodImpl(MethodImplOptions.NoInlining)]
       internal override String toStringDescr()
       {
         java.lang.StringBuilder buffer = new java.lang.StringBuilder(64);
         buffer.append(base.toStringDescr());
         buffer.append(pSadFsqFile.toStringDescr());
         return buffer.toString();
       }
	   
	   [MethodImpl(MethodImplOptions.NoInlining)]
       internal CSadFsqRequestTPAT(ITracer aTracer, CSequenceSadfsq aSeq, CSadFsqFile aSadFsqFile) : base(aTracer, aSeq, 7)
       {
          pReadLength = 0;
          pSadFsqFile = aSadFsqFile;
       }
	   
	   [MethodImpl(MethodImplOptions.NoInlining)]
       internal override byte[] buildBuffer140B()
       {
         String str = pSadFsqFile.buildFileDescr();
         try
         {
           // size counts UTF-16 chars while fileDescrBuffer counts UTF-8 bytes; they differ for
           // non-ASCII text, e.g. "é" gives 1 char and 2 bytes.
           int size = str.Length;
           byte[] fileDescrBuffer = java.lang.String.instancehelper_getBytes(str, "UTF-8");
           // For a 2-byte ASCII descriptor, bufferLength is 8 and fullBufferLength 11; the short
           // fields below then hold 8, 4 and 2.
           int bufferLength = (6 + fileDescrBuffer.Length);
           int fullBufferLength = (3 + bufferLength);
           byte[] buffer = new byte[fullBufferLength];
           int index = 0;
           // Layout: byte 0 is 0, bytes 1-2 bufferLength, byte 3 the code 8, bytes 4-5 the
           // descriptor byte count plus 2, bytes 6-7 the char count, then the UTF-8 bytes.
           buffer[(index++)] = 0;
           index = CBytesFacilities.appendShortInBuffer(buffer, index, bufferLength);
           buffer[(index++)] = 8;
           index = CBytesFacilities.appendShortInBuffer(buffer, index, (fileDescrBuffer.Length + 2));
           index = CBytesFacilities.appendShortInBuffer(buffer, index, size);
           index = CBytesFacilities.appendBytesInBuffer(buffer, index, fileDescrBuffer);
           if (pTracer.traceLevelFilter(9))
           {
             CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
             cTraceBuffer.appendMethodName(@"buildBuffer140B");
             cTraceBuffer.appendDescr(@"Req[0]:0", 0);
             cTraceBuffer.appendDescr(@"Req[1]+1:Longueur a suivre", bufferLength);
             cTraceBuffer.appendDescr(@"Req[3]:T_PAT", 8);
             cTraceBuffer.appendDescr(@"Req[4]+1:sizeFileDDescr", fileDescrBuffer.Length);
             cTraceBuffer.appendDescr(@"Req[6]+1:nbCharFileDescr", size);
             cTraceBuffer.appendDescr(@"Req[8]+:FileDescr", new String[] {java.lang.String.newhelper(fileDescrBuffer, "UTF-8")});
             pTracer.trace(this, 9, cTraceBuffer);
             pTracer.pushTraceBuffer(cTraceBuffer);
           }
           return buffer;
         }
         catch (global::System.Exception e)
         {
           // Any failure while encoding or filling the buffer surfaces as CANT_SEND with the cause
           // kept.
           throw new CCommException(CCommException.CANT_SEND, e, @"Can't build buffer.");
         }
       }
	   
	   [MethodImpl(MethodImplOptions.NoInlining)]
       internal override byte[] buildBuffer130()
       {
         
         {
           // This layout uses the default charset, one-byte length fields and no try block, so
           // encoding failures propagate unwrapped.
           String str = pSadFsqFile.buildFileDescr();
           int size = java.lang.String.instancehelper_getBytes(str).Length;
           // One-byte lengths: the descriptor must stay short enough for 3 + size to fit in one
           // byte, e.g. 20 bytes give 23 and a 25-byte buffer.
           int bufferLength = (3 + size);
           int fullBufferLength = (2 + bufferLength);
           byte[] buffer = new byte[fullBufferLength];
           int index = 0;
           // Layout: byte 0 is 0, byte 1 bufferLength, byte 2 the code 10, byte 3 size, then the
           // descriptor bytes; e.g. 4 bytes give 7 and a 9-byte buffer.
           buffer[(index++)] = 0;
           index = CBytesFacilities.appendBytesInBuffer(buffer, index, CBytesFacilities.intToOneByte(bufferLength));
           buffer[(index++)] = 10;
           // Size is counted in the bytes of the default charset that follow.
           index = CBytesFacilities.appendBytesInBuffer(buffer, index, CBytesFacilities.intToOneByte(size));
           index = CBytesFacilities.appendBytesInBuffer(buffer, index, java.lang.String.instancehelper_getBytes(str));
           if (pTracer.traceLevelFilter(1))
           {
             CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
             cTraceBuffer.appendMethodName(@"buildBuffer130");
             cTraceBuffer.appendDescr(@"Req[0]:0", 0);
             cTraceBuffer.appendDescr(@"Req[1]:Longueur a suivre", bufferLength);
             cTraceBuffer.appendDescr(@"Req[2]:T_PAT", 8);
             cTraceBuffer.appendDescr(@"Req[3]+:FileDescr", new String[] {str});
             pTracer.trace(this, 1, cTraceBuffer);
             pTracer.pushTraceBuffer(cTraceBuffer);
           }
           return buffer;
         }
       }
       
       internal virtual CSadFsqFile getSadFsqFile()
       {
         return pSadFsqFile;
       }
       
	    [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int getWaitedLength()
        {
          // The counter moves before the switch, so the first call reaches case 0 only if
          // pNumReply starts at -1; readReply then reads the value set here.
          pNumReply++ ;
          switch (pNumReply)
          {
            
            case 0: 
              return 1;
            
            case 1: 
              return 1;
            
            case 2: 
              // Phase 2 waits for the length decoded by readReplyB.
              return pReadLength;
            
            default: 
              return base.getWaitedLength();
            
          }
        }
		
	    [MethodImpl(MethodImplOptions.NoInlining)]
         internal override int readReply(byte[] aBuffer)
         {
           switch (pNumReply)
           {
             
             case 0: 
               return readReplyA(aBuffer);
             
             case 1: 
               return readReplyB(aBuffer);
             
             case 2: 
               return readReplyC(aBuffer);
             
             default: 
               // Any phase past 2 is reported as a read error.
               throw new CCommException(CCommException.CANT_READ, new java.lang.StringBuilder().append(@"wrong NumReply=[").append(pNumReply).append(@"]").toString());
             
           }
         }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete]
        public override String toString()
        {
          return toStringDescr();
        }
	}
}
