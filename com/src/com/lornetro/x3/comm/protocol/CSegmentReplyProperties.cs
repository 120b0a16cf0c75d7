/*
 * Holds a reply segment made of a list of properties, filled by the caller for writing or loaded
 * from incoming bytes for reading. On the write side, getStream serialises the list on its first
 * call. getSerializedLength sums each property's length plus 5 for a closing marker, and serialise
 * writes the properties and then that marker. On the read side, addStream hands bytes to the
 * list's load, passes the consumed span to the base, and sets the ready state from whether the
 * list is complete.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using java;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.protocol
{
	[Implements(new string[] { "com.lornetro.tracecli.ITraceDescriber" })]
	public class CSegmentReplyProperties : CSegment, ITraceDescriber
	{
		// All constructors chain to the first one, so this list exists for every instance and
		// serves both directions.
		private CStructProperties pProperties;

		// Segment to write: starts with no property; they are added through addProperty or
		// addValue.
		public CSegmentReplyProperties(ITracer aTracer, bool aTraceThisSegmentOn)
			: base(aTracer, aTraceThisSegmentOn, ESegmentKind.SEGREPLY_PROPERTIES)
		{
			pProperties = new CStructProperties(aTracer, aTraceThisSegmentOn);
		}

		// Segment to write holding one property.
		public CSegmentReplyProperties(ITracer aTracer, bool aTraceThisSegmentOn, string aId, string aValue)
			: this(aTracer, aTraceThisSegmentOn)
		{
			addProperty(aId, aValue);
		}

		// Segment to read: the buffer is sized ahead to the length announced for the segment.
		public CSegmentReplyProperties(ITracer aTracer, bool aTraceThisSegmentOn, int aSegmentLength)
			: this(aTracer, aTraceThisSegmentOn)
		{
			initStream(aSegmentLength);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 111, 66, 127, 1
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addProperty(string aId, string aValue)
		{
			pProperties.add(new CStructProperty(pTracer, pTraceThisSegmentOn, aId, aValue));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 96, 162, 127, 0
		})]
		public virtual void addValue(string aValue)
		{
			pProperties.add(new CStructProperty(pTracer, pTraceThisSegmentOn, aValue));
		}

		[LineNumberTable(new byte[]
		{
			159, 83, 162, 141, 99, 109, 99, 133, 115, 111,
			167, 111, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void serialise()
		{
			// The buffer is sized before writing so that each property can write at a running
			// offset. Its size includes the 5 closing bytes.
			initStream(getSerializedLength());
			int offset = 0;
			int count = pProperties.size();
			for (int j = 0; j < count; j++)
			{
				CStructProperty cstructProperty = (CStructProperty)pProperties.get(j);
				// serialize returns the offset just past what it wrote, which becomes the next
				// property's start.
				offset = cstructProperty.serialize(getStream(), offset);
			}
			// Closing marker: one zero byte, then a zero int, 5 bytes in all, matching the +5
			// below. The factories stop measuring at an entry whose int after its first byte is
			// zero or less.
			offset = CBytesFacilities.appendByteInBuffer(getStream(), offset, 0);
			offset = CBytesFacilities.appendIntInBuffer(getStream(), offset, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 91, 98, 99, 109, 99, 133, 115, 106, 135
		})]
		private int getSerializedLength()
		{
			int length = 0;
			int count = pProperties.size();
			for (int j = 0; j < count; j++)
			{
				CStructProperty cstructProperty = (CStructProperty)pProperties.get(j);
				length += cstructProperty.getSerializedLength();
			}
			// Example: two properties of 12 and 20 bytes give 12 + 20 + 5 = 37.
			return length + 5;
		}

		[LineNumberTable(new byte[]
		{
			159, 86, 66, 105, 167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override byte[] getStream()
		{
			// The stream is serialised only once. Properties added after the first call are
			// missing from the returned bytes while hasStream stays true.
			if (!hasStream())
			{
				serialise();
			}
			return pStream;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 117, 66, 110, 105
		})]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			pProperties.addDescrInSB(aSB);
			base.addDescrInSB(aSB);
			return aSB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 114, 98, 110, 105
		})]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			pProperties.addDescrInTB(aTB);
			base.addDescrInTB(aTB);
			return aTB;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 108, 130, 131, 176, 133, 200, 139, 133, 158,
			109, 109, 120, 110, 110, 112, 173, 232, 70, 142,
			202, 168
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal override int addStream(byte[] aStream, int aOffset, int aLen)
		{
			int usedBytes = 0;
			// load returns the offset after the last byte it took, so the difference is the count
			// consumed from this chunk. Zero means none was used.
			int loadedOffset = pProperties.load(aStream, aOffset, aLen);
			int readBytes = loadedOffset - aOffset;
			bool hasReadBytes = readBytes > 0;
			if (hasReadBytes)
			{
				// Only the consumed span goes to the base. The return value tells the caller how
				// many bytes of the chunk this segment took.
				base.addStream(aStream, aOffset, readBytes);
				usedBytes += readBytes;
				bool traceDetails = pTraceThisSegmentOn && pTracer.traceLevelFilter(9);
				if (traceDetails)
				{
					CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
					ctraceBuffer.appendMethodName("addStream");
					ctraceBuffer.append((readBytes <= 0) ? NO_USED_BYTES_LIB : USED_BYTES_LIB);
					ctraceBuffer.appendDescr(NB_READ_BYTES_LIB, readBytes);
					pProperties.addDescrInTB(ctraceBuffer);
					pTracer.trace(this, 9, ctraceBuffer);
					pTracer.pushTraceBuffer(ctraceBuffer);
				}
				// Ready state 1 marks a segment that has started loading.
				setReadyState(1);
			}
			// State 2 is set once the list reports itself complete. Otherwise state 1 is set, even
			// when this call consumed nothing.
			bool isLoaded = pProperties.isLoaded();
			if (isLoaded)
			{
				setReadyState(2);
			}
			else
			{
				setReadyState(1);
			}
			return usedBytes;
		}
		
		[LineNumberTable(195)]
		public virtual CStructProperties getProperties()
		{
			return pProperties;
		}
	}
}
