/*
 * Holds a raw byte segment whose length is fixed in advance. A reading segment is created with
 * only the expected size and filled by repeated addStream calls. Each call trims its chunk to the
 * bytes still missing and marks the segment complete once its size reaches that total. A writing
 * segment is built from a byte array and is complete at once. The XML view reports the expected
 * size and the current stream size, together with a dump of the bytes.
 */
using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.protocol
{
	public class CSegmentBinary : CSegment, evtarix.x3.comm.protocol.ISegmentComplete
	{
		internal const string LIB_COMPLETE_SIZE = "CompleteSize";

		internal int pCompleteSize;

		/// <summary>
		/// Segment to read: complete once aCompleteSize bytes have been added.
		/// </summary>
		public CSegmentBinary(ITracer aTracer, bool aTraceThisSegmentOn, int aCompleteSize)
			: base(aTracer, aTraceThisSegmentOn, ESegmentKind.SEGBIN)
		{
			pCompleteSize = aCompleteSize;
		}

		/// <summary>
		/// Segment to write: holds the given bytes and is complete at once.
		/// </summary>
		public CSegmentBinary(ITracer aTracer, bool aTraceThisSegmentOn, byte[] aStream)
			: base(aTracer, aTraceThisSegmentOn, ESegmentKind.SEGBIN)
		{
			pCompleteSize = aStream.Length;
			addStream(aStream, 0, aStream.Length);
		}

		public override byte[] getStream()
		{
			return pStream;
		}

		internal override int addStream(byte[] aStream, int aReadOffset, int aLenToRead)
		{
			// Example: with 100 expected and 90 already held, a chunk of 25 gives missing 10, so
			// only 10 bytes reach the base and the other 15 are not taken.
			int missing = pCompleteSize - getSize();
			if (aLenToRead > missing)
			{
				if (pTraceThisSegmentOn && pTracer.traceLevelFilter(10))
				{
					CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName("addStream");
					cTraceBuffer.append(LIB_INFO_LIMIT_READ);
					cTraceBuffer.appendDescr("CompleteSize", pCompleteSize);
					cTraceBuffer.appendDescr(LIB_LENGTH_TO_ADD, missing);
					cTraceBuffer.appendDescr(LIB_READ_OFFSET, aReadOffset);
					cTraceBuffer.appendDescr(LIB_LENGTH_TO_READ, aLenToRead);
					pTracer.trace(this, 9, cTraceBuffer);
					pTracer.pushTraceBuffer(cTraceBuffer);
				}
				aLenToRead = missing;
			}
			int result = base.addStream(aStream, aReadOffset, aLenToRead);
			// Recomputed after every add, so the segment turns complete exactly when the held size
			// equals the expected size.
			setReadyStateComplete(getSize() == pCompleteSize);
			return result;
		}

		public override java.lang.StringBuilder addXmlViewInSB(java.lang.StringBuilder aSB)
		{
			aSB.append('<');
			aSB.append("segbin");
			aSB.append(' ');
			aSB.append("sz");
			aSB.append('=');
			aSB.append('"');
			// The outer sz gives the expected size and the inner one the current stream size; the
			// two differ while reading is incomplete.
			aSB.append(pCompleteSize);
			aSB.append('"');
			aSB.append('>');
			aSB.append('<').append("dump");
			aSB.append(' ');
			aSB.append("sz");
			aSB.append('=');
			aSB.append('"');
			aSB.append(getStreamSize());
			aSB.append('"');
			aSB.append('>');
			aSB.append(dump());
			aSB.append('<').append('/').append("dump")
				.append('>');
			aSB.append('<').append('/').append("segbin")
				.append('>');
			return aSB;
		}

		public virtual int getCompleteSize2()
		{
			return pCompleteSize;
		}

		public override string getDescr()
		{
			return addDescrInSB(new java.lang.StringBuilder(128)).toString();
		}
	}
}
