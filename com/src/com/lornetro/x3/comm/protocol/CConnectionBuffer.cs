/*
 * Keeps bytes in one array as an unread window that starts at the read offset and spans the
 * available byte count, so the write position is always their sum. A caller reserves room with
 * prepareToAddBytes, copies into getBuffer at getWriteOffset, then records the count with
 * addBytes; writeBytes does all three in that order. Readers fetch values relative to the read
 * offset and release them with unvalidUsedBytes, which either advances the window or, once it is
 * empty, rewinds it and replaces an enlarged array with a 4096-byte one. Steps can log through the
 * tracer while this buffer's trace flag is set.
 */
using System;


namespace com.lornetro.x3.comm.protocol
{
	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using CBytesFacilities = com.lornetro.util.CBytesFacilities;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using ITracer = com.lornetro.tracecli.ITracer;
	using StringBuilder = java.lang.StringBuilder;

	public class CConnectionBuffer : java.lang.Object
	{
		/// <summary>
		/// Labels used only to build the trace messages of this class.
		/// </summary>
		static CConnectionBuffer()
		{
			LIB_ALLBYTESUSED = " all bytes used";
			LIB_AVALAIBLEBYTES = "AvailableBytes";
			LIB_EXTENDBUFFERTO = "extend buffer to";
			LIB_KEEPBYTES = " keep bytes";
			LIB_METHOD_ADD = "addBytes";
			LIB_METHOD_PREP = "prepareToAddBytes";
			LIB_METHOD_UNVALID = "unvalidUsedBytes";
			LIB_NBBYTES = "NbBytes";
			LIB_NBBYTESUSED = "NbUsedBytes";
			LIB_READOFFSET = "ReadOffset";
			LIB_SHIFTLEFT = "shiftLeft";
		}

		/// <summary>
		/// Starts empty with a 4096-byte array and tracing enabled for this buffer.
		/// </summary>
		public CConnectionBuffer(ITracer aTracer)
		{
			BUFFSIZE = 4096;
			pAvailableBytes = 0;
			pFlagTraceThisBufferOn = true;
			pReadOffset = 0;
			pTracer = aTracer;
			initBuffer();
		}

		internal virtual bool hasAvailableBytes() => getAvailableBytes() > 0;

		/// <summary>
		/// Prepare le buffer pour l'ajout des bytes </summary>
		/// <param name="aLenToAdd"> longueur des bytes a ajouter
		///  </param>
		/// <exception cref="CCommException"> </exception>
		public virtual void prepareToAddBytes(int aLenToAdd)
		{
			// Room is made in two stages: first the consumed prefix is reclaimed by shifting the
			// unread bytes to index 0, and the array is replaced only if that is still not enough.
			// hasAvailableSpace needs strictly more free bytes than requested, so asking for
			// exactly the free space also lands here. Example: read offset 1000 with 3000 unread
			// gives write offset 4000 and 96 free; asking for 96 shifts, leaving write offset 3000
			// and 1096 free.
			if (!hasAvailableSpace(aLenToAdd))
			{
				if (pReadOffset > 0)
				{
					// The trace buffer is borrowed from the tracer and pushed back after the trace
					// call, so each pop is matched by a push.
					if (isTraceThisBufferOn() && pTracer.traceLevelFilter(10))
					{
						CTraceBuffer shiftTrace = pTracer.popTraceBuffer();
						shiftTrace.appendMethodName(LIB_METHOD_PREP);
						shiftTrace.appendDescr(LIB_SHIFTLEFT, pReadOffset);
						pTracer.trace(this, 9, shiftTrace);
						pTracer.pushTraceBuffer(shiftTrace);
					}
					// Source and destination overlap here; Array.Copy keeps the original bytes in
					// that case, so moving them left is correct.
					Array.Copy(pBuffer, pReadOffset, pBuffer, 0, pAvailableBytes);
					pReadOffset = 0;
				}
				if (!hasAvailableSpace(aLenToAdd))
				{
					// The new array holds exactly the unread bytes plus the request, with no spare
					// room; e.g. 4000 unread plus 200 requested gives 4200, filled completely by
					// the following write at offset 4000.
					int newLength = pAvailableBytes + aLenToAdd;
					var newBuffer = new byte[newLength];
					if (pAvailableBytes > 0)
						Array.Copy(pBuffer, pReadOffset, newBuffer, 0, pAvailableBytes);
					pBuffer = newBuffer;
					// Marks the array as oversized so unvalidUsedBytes swaps it for a fresh
					// 4096-byte one once every byte has been consumed.
					pExtended = true;
					pReadOffset = 0;
					if (isTraceThisBufferOn() && pTracer.traceLevelFilter(10))
					{
						CTraceBuffer extendTrace = pTracer.popTraceBuffer();
						extendTrace.appendMethodName(LIB_METHOD_PREP);
						extendTrace.appendDescr(LIB_EXTENDBUFFERTO, newLength);
						pTracer.trace(this, 9, extendTrace);
						pTracer.pushTraceBuffer(extendTrace);
					}
				}
			}
		}

		internal virtual byte[] getBuffer() => pBuffer;

		/// <summary>
		/// Next free index; e.g. read offset 100 with 50 unread bytes gives 150.
		/// </summary>
		internal virtual int getWriteOffset() => getReadOffset() + getAvailableBytes();

		/// <summary>
		/// Only raises the count; the caller must already have copied aNbBytes into getBuffer at
		/// getWriteOffset after calling prepareToAddBytes for at least that length.
		/// </summary>
		internal virtual void addBytes(int aNbBytes)
		{
			pAvailableBytes += aNbBytes;
			if (isTraceThisBufferOn() && pTracer.traceLevelFilter(10))
			{
				CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName(LIB_METHOD_ADD);
				traceBuffer.appendDescr(LIB_NBBYTES, aNbBytes);
				traceBuffer.appendDescr(LIB_READOFFSET, pReadOffset);
				traceBuffer.appendDescr(LIB_AVALAIBLEBYTES, pAvailableBytes);
				pTracer.trace(this, 9, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
		}

		/// <summary>
		/// Invalide des bytes deja utilises </summary>
		/// <param name="aNbUsedBytes">
		///  </param>
		/// <exception cref="CCommException"> </exception>
		public virtual void unvalidUsedBytes(int aNbUsedBytes)
		{
			// Consumed bytes are dropped from the front of the window. When none remain the offset
			// returns to 0 so the next write starts at the array's beginning; otherwise it moves
			// past them, e.g. offset 0 with 300 unread and 100 used gives offset 100 with 200
			// left.
			pAvailableBytes -= aNbUsedBytes;
			if (pAvailableBytes == 0)
			{
				pReadOffset = 0;
				if (isTraceThisBufferOn() && pTracer.traceLevelFilter(10))
				{
					CTraceBuffer allUsedTrace = pTracer.popTraceBuffer();
					allUsedTrace.appendMethodName(LIB_METHOD_UNVALID);
					allUsedTrace.append(LIB_ALLBYTESUSED);
					allUsedTrace.appendDescr(LIB_NBBYTESUSED, aNbUsedBytes);
					allUsedTrace.appendDescr(LIB_READOFFSET, pReadOffset);
					pTracer.trace(this, 9, allUsedTrace);
					pTracer.pushTraceBuffer(allUsedTrace);
				}
				if (pExtended)
				{
					if (isTraceThisBufferOn() && pTracer.traceLevelFilter(9))
					{
						pTracer.trace(this, 9, ".unvalidUsedBytes\t reinit extended buffer");
					}
					// No unread bytes remain, so the enlarged array can be dropped without losing
					// data; initBuffer also clears the extended flag.
					initBuffer();
				}
			}
			else
			{
				pReadOffset += aNbUsedBytes;
				if (isTraceThisBufferOn() && pTracer.traceLevelFilter(10))
				{
					CTraceBuffer keepTrace = pTracer.popTraceBuffer();
					keepTrace.appendMethodName(LIB_METHOD_UNVALID);
					keepTrace.append(LIB_KEEPBYTES);
					keepTrace.appendDescr(LIB_NBBYTESUSED, aNbUsedBytes);
					keepTrace.appendDescr(LIB_READOFFSET, pReadOffset);
					pTracer.trace(this, 9, keepTrace);
					pTracer.pushTraceBuffer(keepTrace);
				}
			}
		}

		internal virtual void setTraceThisBufferOn(bool aFlag)
		{
			pFlagTraceThisBufferOn = aFlag;
		}

		/// <summary>
		/// Ajoute les bytes d'un buffer aux dernieres donnees du buffer </summary>
		/// <param name="aBuffer">
		///  </param>
		/// <exception cref="CCommException"> </exception>
		public virtual void writeBytes(byte[] aBuffer)
		{
			int length = aBuffer.Length;
			// Preparation comes first because it may shift the data or swap the array, which
			// changes what getBuffer and getWriteOffset return on the next line.
			prepareToAddBytes(length);
			Array.Copy(aBuffer, 0, getBuffer(), getWriteOffset(), length);
			addBytes(length);
		}

		public virtual string toStringDescr() => addInStringDescr(new StringBuilder(128)).toString();

		private void initBuffer()
		{
			pBuffer = new byte[4096];
			pExtended = false;
		}

		internal virtual bool isTraceThisBufferOn() => pFlagTraceThisBufferOn;

		internal virtual int getReadOffset() => pReadOffset;

		internal virtual int getAvailableBytes() => pAvailableBytes;

		/// <summary>
		/// Free bytes after the write offset, counted from the fixed size of 4096 rather than from
		/// the current array length.
		/// </summary>
		internal virtual int getAvailableSpace() => 4096 - getWriteOffset();

		/// <summary>
		/// Strict comparison: with 96 bytes free, a request for 96 reports no space.
		/// </summary>
		internal virtual bool hasAvailableSpace(int aLen) => getAvailableSpace() > aLen;

		/// <summary>
		/// Rajoute le resumer du buffer a partir du StingBuilder donne en arg.
		/// Utilise lors d'un appel toString...
		/// </summary>
		private StringBuilder addInStringDescr(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "Offset", getReadOffset());
			CStringFacilities.addInStringDescr(aSB, "Length", getAvailableBytes());
			return aSB;
		}

		/// <summary>
		/// Renvoi un dump en hexadecimal du contenu du buffer disponible 
		/// </summary>
		internal virtual string dumpAvailableBytes()
		{
			// Covers only the unread window from the read offset, not the consumed prefix or the
			// free tail, converting one byte at a time.
			var dump = new StringBuilder(pAvailableBytes + 128);
			int index = pReadOffset;
			int end = pReadOffset + pAvailableBytes;
			while (index < end)
			{
				CBytesFacilities.addByte2HexaInSB(dump, pBuffer[index]);
				++index;
			}
			return dump.toString();
		}

		/// <summary>
		/// These readers take offsets relative to the read offset, so offset 0 is the first unread
		/// byte.
		/// </summary>
		internal virtual byte getByteAfterReadOffset(int aOffset) => pBuffer[pReadOffset + aOffset];

		internal virtual int getIntAfterReadOffset(int aOffset) => CBytesFacilities.bytesToInt(pBuffer, pReadOffset + aOffset);

		internal virtual int getShortAfterReadOffset(int aOffset) => CBytesFacilities.bytesToShort(pBuffer, pReadOffset + aOffset);

		/// <summary>
		/// How many bytes of aLen exceed the free space; e.g. aLen 200 with 96 free gives 104.
		/// </summary>
		internal virtual int getUnavailableSpace(int aLen) => aLen - getAvailableSpace();

		/// <summary>
		/// True while at least one byte is free after the write offset.
		/// </summary>
		internal virtual bool hasAvailableSpace() => hasAvailableSpace(0);

		/// <summary>
		/// Determine le nb de de bytes que l'on peut lire : alenToRead ou pAvailableBytes
		/// Si ala.. renvoi pAvail...
		/// Si pAvail... renvoi alen...
		/// </summary>
		internal virtual int limitLenToRead(int aLenToRead)
		{
			// Caps a read length at the unread byte count; e.g. asking for 500 with 120 unread
			// gives 120.
			if (aLenToRead > pAvailableBytes)
			{
				return pAvailableBytes;
			}
			return aLenToRead;
		}

		internal virtual void setTraceThisBufferOff() => setTraceThisBufferOn(false);

		internal virtual void setTraceThisBufferOn() => setTraceThisBufferOn(true);

		public virtual void unvalidBuffer()
		{
			// Discards every unread byte but keeps the current array and its extended flag.
			pReadOffset = 0;
			pAvailableBytes = 0;
		}

		private static string LIB_ALLBYTESUSED;

		private static string LIB_AVALAIBLEBYTES;

		private static string LIB_EXTENDBUFFERTO;

		private static string LIB_KEEPBYTES;

		private static string LIB_METHOD_ADD;

		private static string LIB_METHOD_PREP;

		private static string LIB_METHOD_UNVALID;

		private static string LIB_NBBYTES;

		private static string LIB_NBBYTESUSED;

		private static string LIB_READOFFSET;

		private static string LIB_SHIFTLEFT;

		/// <summary>
		/// Taille du buffer interne
		/// </summary>
		private readonly int BUFFSIZE;

		/// <summary>
		/// Count of unread bytes starting at pReadOffset; zero means the buffer is empty.
		/// </summary>
		private int pAvailableBytes;

		private byte[] pBuffer;

		private bool pExtended;

		/// <summary>
		/// Flag de trace indiquant si le buffer est traces ou non 
		/// </summary>
		private bool pFlagTraceThisBufferOn;

		/// <summary>
		/// Offset de lecture/ecriture des packets 
		/// </summary>
		private int pReadOffset;

		/// <summary>
		/// Tracer pour le debogage des differents class.
		/// </summary>
		private readonly ITracer pTracer;
	}

}
