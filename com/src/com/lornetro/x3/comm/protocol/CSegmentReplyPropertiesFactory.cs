/*
 * Measures an incoming properties reply before building its segment, so that
 * CSegmentReplyProperties is created with its exact length. Both newSegment overloads walk the
 * entries. Each entry is a 5-byte header, a byte followed by a length int, and then that many
 * value bytes. The first entry whose length is zero or less ends the list and counts as 5 bytes.
 * The buffer overload reads at offsets from the buffer's read position. The stream overload reads
 * ahead after mark and returns with reset. A shortfall makes throwNotEnougthBytes raise a
 * LENGTH_ERROR CCommException.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using ikvm.@internal;
using java;
using System;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.protocol
{
	public class CSegmentReplyPropertiesFactory : CSegmentFactory
	{
		internal const string LIB_SEGMENTSIZE = "SegmentSize";
		
		/// <summary>
		/// One entry header, and also the closing entry: the leading byte plus the length int.
		/// </summary>
		internal const int SEGREPLY_PROPERTIES_BASE_SIZE = 5;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		{
			159, 105, 130, 127, 5
		})]
		private void throwNotEnougthBytes(int aNbProperties, int aStreamLen)
		{
			// The message gives the number of entries reached and the bytes available.
			string message = java.lang.String.format(LIB_NOTENOUGHTBYTES_PR, new object[]
			{
				java.lang.Integer.valueOf(aNbProperties),
				java.lang.Integer.valueOf(aStreamLen)
			});
			throw new CCommException(CCommException.LENGTH_ERROR, message);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 119, 161, 67, 104, 131, 100, 238, 69, 133,
			169, 99, 100, 228, 69, 140, 167, 106, 165, 139,
			201, 132, 197, 127, 16, 99
		})]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public override CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, java.io.InputStream aConnBuffer, int aSizeOfReadSeg)
		{
			try
			{
				int availableBytes = aConnBuffer.available();
				int nbProperties = 0;
				if (aTraceThisConnOn)
				{
					traceNewSegment(aRemoteProtocolNum, aConnBuffer.available());
				}
				// Even an empty list needs its 5-byte closing entry.
				bool tooShort = availableBytes < 5;
				if (tooShort)
				{
					throwNotEnougthBytes(nbProperties, availableBytes);
				}
				bool hasMore = true;
				int segmentSize = 0;
				int valueLength = 0;
				// The read limit covers every available byte. reset returns the stream to the
				// segment start, so the segment later loads the same bytes.
				aConnBuffer.mark(availableBytes);
				do
				{
					// The leading byte is passed over and the int after it gives the entry's value
					// length; zero or less ends the list.
					valueLength = CBytesFacilities.bytesToInt(CSegmentFactory.readByte(aConnBuffer, 5), 1);
					hasMore = (valueLength > 0);
					// Example: entry lengths 3 then 0 give segmentSize 8, then 13, with two
					// entries counted.
					segmentSize += 5 + valueLength;
					nbProperties++;
					// Before the next header, 5 bytes must remain past this entry. In the example,
					// 12 available bytes fail after the first entry, since 12 - 8 < 5.
					bool missingBytes = hasMore && availableBytes - segmentSize < 5;
					if (missingBytes)
					{
						throwNotEnougthBytes(nbProperties, availableBytes);
					}
					if (hasMore)
					{
						// Skips the value so that the next read starts at the next header.
						CSegmentFactory.readByte(aConnBuffer, valueLength);
					}
				}
				while (hasMore);
				aConnBuffer.reset();
				int segmentLength = segmentSize;
				return new CSegmentReplyProperties(pTracer, aTraceThisConnOn, segmentLength);
			}
			catch (java.lang.Exception ex)
			{
				// Every exception in the walk is rethrown as CANT_READ with its cause attached.
				throw new CCommException(CCommException.CANT_READ, ex);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 66, 106
		})]
		public CSegmentReplyPropertiesFactory(ITracer aTracer) : base(aTracer)
		{
		}
		
		[LineNumberTable(new byte[]
		{
			159, 133, 161, 67, 104, 131, 100, 237, 69, 133,
			169, 112, 100, 228, 69, 141, 167, 106, 165, 139,
			201, 132, 133, 147, 110, 110, 112, 117, 174
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public override CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, CConnectionBuffer aConnBuffer, int aSizeOfReadSeg, long aNumPreviousSeg)
		{
			int availableBytes = aConnBuffer.getAvailableBytes();
			int nbProperties = 0;
			if (aTraceThisConnOn)
			{
				traceNewSegment(aRemoteProtocolNum, aConnBuffer, aSizeOfReadSeg, aNumPreviousSeg);
			}
			// Even an empty list needs its 5-byte closing entry.
			bool tooShort = availableBytes < 5;
			if (tooShort)
			{
				throwNotEnougthBytes(nbProperties, availableBytes);
			}
			bool hasMore = aConnBuffer.getIntAfterReadOffset(1) > 0;
			int segmentSize = 0;
			int valueLength = 0;
			do
			{
				// segmentSize is the current entry's start relative to the read offset, so +1
				// skips the entry's leading byte to reach its length.
				valueLength = aConnBuffer.getIntAfterReadOffset(segmentSize + 1);
				hasMore = valueLength > 0;
				segmentSize += 5 + valueLength;
				nbProperties++;
				// Same rule as the stream overload: with lengths 3 then 0, at least 13 bytes must
				// be available.
				bool missingBytes = hasMore && availableBytes - segmentSize < 5;
				if (missingBytes)
				{
					throwNotEnougthBytes(nbProperties, availableBytes);
				}
			}
			while (hasMore);
			int segmentLength = segmentSize;
			bool traceDetails = aTraceThisConnOn && pTracer.traceLevelFilter(9);
			if (traceDetails)
			{
				CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName(LIB_METHOD_NEWSEG);
				// Logs the total length measured for the segment, closing entry included.
				ctraceBuffer.appendDescr("SegmentSize", segmentLength);
				pTracer.trace(ClassLiteral<CFactoryOfSegment>.Value, 9, ctraceBuffer);
				pTracer.pushTraceBuffer(ctraceBuffer);
			}
			// The segment is built with that exact length, so its load matches the walk.
			return new CSegmentReplyProperties(pTracer, aTraceThisConnOn, segmentLength);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void jr()
		{
		}

		[HideFromJava]
		static CSegmentReplyPropertiesFactory()
		{
			CSegmentFactory.ji();
		}
	}
}
